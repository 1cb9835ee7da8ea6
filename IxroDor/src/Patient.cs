/*
 * Maps a patient row of the dbo.Patients table as a LINQ to SQL entity and renders it as an HL7
 * version 2 PID segment. Every mapped property setter raises PropertyChanging before it writes a
 * field and PropertyChanged after, so the data context's change tracking sees each edit. Each
 * nullable lookup ID is paired with an EntityRef to its code entity, and the two are kept in step.
 * Visits and NextOfKins are child EntitySets whose attach and detach callbacks set the child's
 * Patient back-reference. Static helpers create a new patient with defaults, load a patient by
 * GUID, and find a likely duplicate, while GetPID and GetHL7PID build the segment and use private
 * phone formatting helpers.
 */
namespace IxroDor
{
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data;
    using IxroDor;

    /// <summary>
    /// To Create A New Patient Record
    /// </summary>
    [Table(Name = "dbo.Patients")]
    public class Patient : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// This one shared instance, with an empty property name, is passed by SendPropertyChanging
        /// for every change. A PropertyChanging listener therefore learns only that this object is
        /// about to change, not which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// These are backing fields named in each Column attribute's Storage setting. LINQ to SQL
        /// writes them directly when it materializes a row, so loading from the database raises no
        /// change notifications and runs no foreign-key guard.
        /// </summary>
        private Guid _PatientGUID;
        private string _MRN;
        private string _AlternativeID;
        private string _LastName;
        private string _FirstName;
        private string _MiddleName;
        private string _MothersMaidenName;
        private DateTime _DateOfBirth;
        /// <summary>
        /// SexID is a plain int because its column is Int NOT NULL, so it reads 0 until something
        /// sets it. The other lookup IDs are int? and may stay null.
        /// </summary>
        private int _SexID;
        private int? _RaceID;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _City;
        private string _State;
        private string _ZIP;
        private int? _CountryID;
        private string _Email;
        private string _PrimaryPhone;
        private string _SecondaryPhone;
        private string _BusinessPhone;
        private int? _PrimaryLanguageID;
        private int? _MaritalStatusID;
        private int? _ReligionID;
        private string _SSN;
        private int? _EthnicGroupID;
        private DateTime? _DeathDateTime;
        private int? _DeathIndicatorID;
        private int? _PatientClassID;
        private bool _Protected;
        private string _ConfidentialCommunicationPreference;
        private string _Location;
        private int? _AdmissionTypeID;
        private string _PriorLocation;
        private string _AttendingNPI;
        private string _ReferringNPI;
        private string _ConsultingNPI;
        private string _ServiceCode;
        private string _TemporaryLocation;
        private int? _PatientTypeID;
        private string _HL7;
        private string _RawData;
        private int _ModifiedBy;
        private DateTime _LastModified;
        private int _StatusID;
        /// <summary>
        /// These hold one-to-many children matched on PatientGUID. Each set is created in the
        /// constructor with callbacks that fix up the child's Patient reference.
        /// </summary>
        private EntitySet<Visit> _Visits;
        private EntitySet<NextOfKin> _NextOfKins;
        /// <summary>
        /// Each EntityRef holds the lookup entity for one foreign-key ID. Its
        /// HasLoadedOrAssignedValue flag is what the matching ID setter checks before it allows a
        /// raw key change.
        /// </summary>
        private EntityRef<AdmissionTypeCode> _AdmissionTypeCode;
        private EntityRef<EthnicGroupCode> _EthnicGroupCode;
        private EntityRef<LanguageCode> _LanguageCode;
        private EntityRef<MaritalStatusCode> _MaritalStatusCode;
        private EntityRef<PatientClassCode> _PatientClassCode;
        private EntityRef<PatientTypeCode> _PatientTypeCode;
        private EntityRef<RaceCode> _RaceCode;
        private EntityRef<ReligionCode> _ReligionCode;
        private EntityRef<SexCode> _SexCode;

        /// <summary>
        /// PropertyChanging fires before a field is written and PropertyChanged fires after, with
        /// the property name. Nothing is raised when a setter receives the value the field already
        /// holds.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The constructor wires both child sets to this object's attach and detach methods. Adding
        /// a Visit or NextOfKin to the collection then points the child at this patient, and
        /// removing it clears that link.
        /// </summary>
        public Patient()
        {
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
            this._NextOfKins = new EntitySet<NextOfKin>(new Action<NextOfKin>(this.attach_NextOfKins), new Action<NextOfKin>(this.detach_NextOfKins));
            // A default EntityRef has nothing loaded or assigned. Until a code entity is set or
            // loaded, the matching ID setters accept new values without throwing.
            this._AdmissionTypeCode = default(EntityRef<AdmissionTypeCode>);
            this._EthnicGroupCode = default(EntityRef<EthnicGroupCode>);
            this._LanguageCode = default(EntityRef<LanguageCode>);
            this._MaritalStatusCode = default(EntityRef<MaritalStatusCode>);
            this._PatientClassCode = default(EntityRef<PatientClassCode>);
            this._PatientTypeCode = default(EntityRef<PatientTypeCode>);
            this._RaceCode = default(EntityRef<RaceCode>);
            this._ReligionCode = default(EntityRef<ReligionCode>);
            this._SexCode = default(EntityRef<SexCode>);
        }

        /// <summary>
        /// Create a NewPatient Object with default values for Some fields.
        /// This is used for Creating a New PAtient. 
        /// </summary>
        /// <returns>New Patient</returns>
        public static Patient NewPatient()
        {
            Patient pat = new Patient();
            // The context is used only to read lookup rows. The new patient is never added to it,
            // so this method neither tracks nor inserts the patient, and the context is disposed
            // before the patient is returned.
            using(PlexusInterfaceDBDataContext db = new PlexusInterfaceDBDataContext())
            {
                var sexCodes = from o in db.SexCodes
                               where o.StatusID > 0
                               orderby o.SortOrder
                               select o;
                var patientClasses = from o in db.PatientClassCodes
                                     where o.StatusID > 0
                                     orderby o.SortOrder
                                     select o;
                var patientTypes = from o in db.PatientTypeCodes
                                   where o.StatusID > 0
                                   orderby o.SortOrder
                                   select o;
                var admissionTypes = from o in db.AdmissionTypeCodes
                                     where o.StatusID > 0
                                     orderby o.SortOrder
                                     select o;
                var languageCodes = from o in db.LanguageCodes
                                    where o.StatusID > 0
                                    orderby o.SortOrder
                                    select o;

                // The primary key is generated on the client, so the patient has its identity
                // before any insert.
                pat.PatientGUID = Guid.NewGuid();
                // Sex is the one lookup with no fallback. First throws when no SexCodes row has
                // StatusID above zero, because SexID is NOT NULL. It is assigned as an ID, since an
                // entity from this context cannot be added through another data context.
                pat.SexID = sexCodes.First().SexID;
                // This fixed 1 January 1950 gives the NOT NULL DateOfBirth column a value. MRN,
                // the name fields and ModifiedBy are left unset here.
                pat.DateOfBirth = new DateTime(1950, 01, 01);
                // Each optional lookup falls back to null when its table has no active row. For
                // example, if every PatientTypeCodes row has StatusID 0, Count() returns 0 and
                // PatientTypeID stays null. If some row is active, First() runs a second query for
                // it.
                pat.PatientClassID = (patientClasses.Count() > 0 ? patientClasses.First().PatientClassID : (int?)null);
                pat.PatientTypeID = (patientTypes.Count() > 0 ? patientTypes.First().PatientTypeID : (int?) null);
                pat.AdmissionTypeID = (admissionTypes.Count() > 0 ? admissionTypes.First().AdmissionTypeID : (int?)null);
                pat.PrimaryLanguageID = (languageCodes.Count() > 0 ? languageCodes.First().LanguageID : (int?)null);
                // StatusID 1 and the current local time are the starting status and modification
                // stamp. Both columns are NOT NULL.
                pat.StatusID = 1;
                pat.LastModified = DateTime.Now;
            }
            return pat;
        }

        /// <summary>
        /// Get the Patient from the DB with GUID paraemter
        /// </summary>
        public static Patient GetPatient(Guid guid)
        {
            PlexusInterfaceDBDataContext _db = new PlexusInterfaceDBDataContext();
            return _db.Patients.FirstOrDefault(o => o.PatientGUID == guid);
        }

        /// <summary>
        /// To find a match with the existing Old patients.
        /// </summary>
        public Patient FindMatch(Patient pt)
        {
            PlexusInterfaceDBDataContext _db = new PlexusInterfaceDBDataContext();
            // For the nullable columns, object.Equals lets LINQ to SQL treat two nulls as equal. A
            // plain == against a null parameter does not match them.
            var patients = _db.Patients.Where
                (
                    patient => patient.FirstName == pt.FirstName
                        && patient.LastName == pt.LastName
                        && object.Equals(patient.MiddleName, pt.MiddleName)
                        && patient.DateOfBirth == pt.DateOfBirth
                        && (object.Equals(patient.PrimaryPhone, pt.PrimaryPhone)
                            || object.Equals(patient.ZIP, pt.ZIP)
                            || object.Equals(patient.Email, pt.Email)
                            || object.Equals(patient.SSN, pt.SSN))
                );
            // Null comes back both when nothing matches and when the match is ambiguous. Count()
            // and First() each run the query separately.
            return (patients.Count() != 1) ? null : patients.First();
        }

        /// <summary>
        /// Convert the Patient PID Segment to an Array of Strings
        /// </summary>
        public String[] GetPID()
        {
            // Inside a field, components are split with '^'. Null address parts become "Unknown",
            // so a null City yields "...^Unknown^..." in the address element. A null PrimaryPhone
            // becomes "", and the phone element is then "^PRN^^^^^". With "123-456-7890",
            // filterPhoneNumber gives "(123)456-7890", and the helpers split that into "123" and
            // "4567890", giving "^PRN^^^^123^4567890".
            return new String[] {
                /* PID-1 SetID - PID */ "PID",
                /* PID-2 */                "",
                /* PID-3 Patient Id List */ "",
                /* PID-4 */ MRN + "^^^^MR",
                /* PID-5 Alternate Patient Id - PID */ MRN + "^^^^MR",
                /* PID-6 Patient Name */ LastName + "^" + FirstName + "^" + MiddleName,
                /* PID-7 Mother's Maiden Name */ "",
                /* PID-8 */ DateOfBirth.ToString("yyyyMMdd"),
                /* PID-9 */ this.SexCode.ForeignCode,
                /* PID-10 */ "",
                /* PID-11 Race HL70005*/ this.RaceCode!=null ? this.RaceCode.ForeignCode + "^" + this.RaceCode.Description + "^HL70005" : "",
                /* PID-11 Temporary Address - PID */ (AddressLine1 ?? "Unknown") + "^" + (AddressLine2 ?? "Unknown") + "^" + (City ?? "Unknown") + "^" + (State ?? "Unknown") + "^" + (ZIP ?? "Unknown") + "^^H^Home^HL70190^", 
                /* PID-13 Business Phone Number */ "",
                /* PID-14 Home Phone Number */  "^PRN^^^^" + getAreaCode(filterPhoneNumber(PrimaryPhone??"")) + "^" + getLoalPhone(filterPhoneNumber(PrimaryPhone??"")) ,
                /* PID-15 */ "",
                /* PID-16 */ "",
                /* PID-17 */ "",
                /* PID-18 */ "",
                /* PID-19 */ "",
                /* PID-20 */ "",
                /* PID-21 */ "",
                /* PID-22 */ "Mother",
                /* PID-23 Ethnic Group */ EthnicGroupID.HasValue ? this.EthnicGroupCode.ForeignCode + "^" + this.EthnicGroupCode.Description + "^HL70396" : ""
            };
        }

        /// <summary>
        /// The method expects the output of filterPhoneNumber and takes the three characters after
        /// the opening parenthesis, so "(123)456-7890" yields "123". Strings of 10 characters or
        /// fewer yield "". That covers every unformatted 10-digit number, since filterPhoneNumber
        /// formats those to 13 characters.
        /// </summary>
        public string getAreaCode(string phone)
        {
            if (phone.Length > 10)
            {
                return phone.Substring(1, 3);
            }
            return "";
        }

        /// <summary>
        /// The method is used beside getAreaCode on the same filtered string. An 11- or
        /// 12-character string gets an area code there but an empty local part here.
        /// </summary>
        public string getLoalPhone(string phone)
        {
            // Strings of 12 characters or fewer give an empty local part.
            if (phone.Length > 12)
            {
                // For "(123)456-7890" this joins "456" and "7890" into "4567890". Only inputs of
                // 13 characters or more pass the length check, so Substring(9, 4) always has
                // enough characters.
                return phone.Substring(5, 3) + phone.Substring(9, 4);
            }
            return "";
        }

        /// <summary>
        /// Convert the Patient PID Segment to a String
        /// </summary>
        public String GetHL7PID()
        {
            StringBuilder HL7 = new StringBuilder();
            // SexCode and RaceCode are read inside the using block, while the context is still
            // open to load them on demand.
            using (PlexusInterfaceDBDataContext _db = new PlexusInterfaceDBDataContext())
            {
                Patient p = _db.Patients.FirstOrDefault(o => o.PatientGUID == this.PatientGUID);
                // Null strings concatenate as empty, so a null MiddleName gives "Last^First^".
                // Unlike GetPID, this method does not substitute "Unknown" for missing address
                // parts, and it writes the race code without its description.
                HL7.Append("PID|||" + p.MRN + "||" + p.LastName + "^" + p.FirstName + "^" + p.MiddleName);
                HL7.Append("||" + p.DateOfBirth.ToString("yyyyMMdd") + "|" + p.SexCode.ForeignCode + "||" + (p.RaceCode != null ? p.RaceCode.ForeignCode : "") + "|");
                HL7.Append(p.AddressLine1 + "^");
                // The phone is passed to filterPhoneNumber only when it is non-null, because that
                // helper reads Length. A null phone leaves PID-13 empty.
                HL7.Append(p.AddressLine2 + "^" + p.City + "^" + p.State + "^" + p.ZIP + "||" + (p.PrimaryPhone == null ? "":filterPhoneNumber(p.PrimaryPhone)) + "|\n");

            }
            return HL7.ToString();
        }

        /// <summary>
        /// Strings of 7 characters or fewer come back unchanged. Longer strings lose their
        /// parentheses and hyphens. If exactly 10 characters remain, they are rebuilt as
        /// "(AAA)BBB-CCCC": "123-456-7890" becomes "1234567890", then "(1234567890", then
        /// "(123)4567890", and finally "(123)456-7890". Spaces and dots are kept, so "123.456.7890"
        /// is returned unchanged. Callers must pass a non-null string.
        /// </summary>
        private string filterPhoneNumber(string phone)
        {
            string filteredPhone = phone;
            if (filteredPhone.Length > 7)
            {
                filteredPhone = phone.Replace("(", "").Replace(")", "").Replace("-", "");
                if (filteredPhone.Length == 10)
                {
                    filteredPhone = filteredPhone.Insert(0, "(").Insert(4, ")").Insert(8, "-");
                }
            }
            return filteredPhone;
        }

        /// <summary>
        /// This is the primary key. Like every scalar setter below, it returns without raising
        /// anything when the value is unchanged. Otherwise it raises PropertyChanging, writes the
        /// field, then raises PropertyChanged.
        /// </summary>
        [Column(Storage = "_PatientGUID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid PatientGUID
        {
            get { return this._PatientGUID; }
            set
            {
                if (this._PatientGUID != value)
                {
                    this.SendPropertyChanging();
                    this._PatientGUID = value;
                    this.SendPropertyChanged("PatientGUID");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false marks this as a required column. NewPatient does not set it.
        /// </summary>
        [Column(Storage = "_MRN", DbType = "VarChar(12) NOT NULL", CanBeNull = false)]
        public string MRN
        {
            get { return this._MRN; }
            set
            {
                if (this._MRN != value)
                {
                    this.SendPropertyChanging();
                    this._MRN = value;
                    this.SendPropertyChanged("MRN");
                }
            }
        }

        [Column(Storage = "_AlternativeID", DbType = "VarChar(250)")]
        public string AlternativeID
        {
            get { return this._AlternativeID; }
            set
            {
                if (this._AlternativeID != value)
                {
                    this.SendPropertyChanging();
                    this._AlternativeID = value;
                    this.SendPropertyChanged("AlternativeID");
                }
            }
        }

        [Column(Storage = "_LastName", DbType = "VarChar(25)")]
        public string LastName
        {
            get { return this._LastName; }
            set
            {
                if (this._LastName != value)
                {
                    this.SendPropertyChanging();
                    this._LastName = value;
                    this.SendPropertyChanged("LastName");
                }
            }
        }

        [Column(Storage = "_FirstName", DbType = "VarChar(25)")]
        public string FirstName
        {
            get { return this._FirstName; }
            set
            {
                if (this._FirstName != value)
                {
                    this.SendPropertyChanging();
                    this._FirstName = value;
                    this.SendPropertyChanged("FirstName");
                }
            }
        }

        [Column(Storage = "_MiddleName", DbType = "VarChar(25)")]
        public string MiddleName
        {
            get { return this._MiddleName; }
            set
            {
                if (this._MiddleName != value)
                {
                    this.SendPropertyChanging();
                    this._MiddleName = value;
                    this.SendPropertyChanged("MiddleName");
                }
            }
        }

        [Column(Storage = "_MothersMaidenName", DbType = "VarChar(50)")]
        public string MothersMaidenName
        {
            get { return this._MothersMaidenName; }
            set
            {
                if (this._MothersMaidenName != value)
                {
                    this.SendPropertyChanging();
                    this._MothersMaidenName = value;
                    this.SendPropertyChanged("MothersMaidenName");
                }
            }
        }

        [Column(Storage = "_DateOfBirth", DbType = "DateTime NOT NULL")]
        public DateTime DateOfBirth
        {
            get { return this._DateOfBirth; }
            set
            {
                if (this._DateOfBirth != value)
                {
                    this.SendPropertyChanging();
                    this._DateOfBirth = value;
                    this.SendPropertyChanged("DateOfBirth");
                }
            }
        }

        /// <summary>
        /// Once SexCode has been loaded or assigned, a differing raw ID throws
        /// ForeignKeyReferenceAlreadyHasValueException, so the key must then be changed through the
        /// SexCode property. The same guard applies to RaceID, PrimaryLanguageID, MaritalStatusID,
        /// ReligionID, EthnicGroupID, PatientClassID, AdmissionTypeID and PatientTypeID.
        /// </summary>
        [Column(Storage = "_SexID", DbType = "Int NOT NULL")]
        public int SexID
        {
            get { return this._SexID; }
            set
            {
                if (this._SexID != value)
                {
                    if (this._SexCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._SexID = value;
                    this.SendPropertyChanged("SexID");
                }
            }
        }

        /// <summary>
        /// RaceID is a nullable key paired with RaceCode. Null means no race is recorded, and
        /// GetPID then leaves PID-10 empty.
        /// </summary>
        [Column(Storage = "_RaceID", DbType = "Int")]
        public int? RaceID
        {
            get { return this._RaceID; }
            set
            {
                if (this._RaceID != value)
                {
                    if (this._RaceCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._RaceID = value;
                    this.SendPropertyChanged("RaceID");
                }
            }
        }

        [Column(Storage = "_AddressLine1", DbType = "VarChar(50)")]
        public string AddressLine1
        {
            get { return this._AddressLine1; }
            set
            {
                if (this._AddressLine1 != value)
                {
                    this.SendPropertyChanging();
                    this._AddressLine1 = value;
                    this.SendPropertyChanged("AddressLine1");
                }
            }
        }

        [Column(Storage = "_AddressLine2", DbType = "VarChar(50)")]
        public string AddressLine2
        {
            get { return this._AddressLine2; }
            set
            {
                if (this._AddressLine2 != value)
                {
                    this.SendPropertyChanging();
                    this._AddressLine2 = value;
                    this.SendPropertyChanged("AddressLine2");
                }
            }
        }

        [Column(Storage = "_City", DbType = "VarChar(25)")]
        public string City
        {
            get { return this._City; }
            set
            {
                if (this._City != value)
                {
                    this.SendPropertyChanging();
                    this._City = value;
                    this.SendPropertyChanged("City");
                }
            }
        }

        [Column(Storage = "_State", DbType = "VarChar(50)")]
        public string State
        {
            get { return this._State; }
            set
            {
                if (this._State != value)
                {
                    this.SendPropertyChanging();
                    this._State = value;
                    this.SendPropertyChanged("State");
                }
            }
        }

        [Column(Storage = "_ZIP", DbType = "VarChar(10)")]
        public string ZIP
        {
            get { return this._ZIP; }
            set
            {
                if (this._ZIP != value)
                {
                    this.SendPropertyChanging();
                    this._ZIP = value;
                    this.SendPropertyChanged("ZIP");
                }
            }
        }

        /// <summary>
        /// CountryID has no association or EntityRef in this class, so its setter has no
        /// foreign-key guard and can be changed at any time.
        /// </summary>
        [Column(Storage = "_CountryID", DbType = "Int")]
        public int? CountryID
        {
            get { return this._CountryID; }
            set
            {
                if (this._CountryID != value)
                {
                    this.SendPropertyChanging();
                    this._CountryID = value;
                    this.SendPropertyChanged("CountryID");
                }
            }
        }

        [Column(Storage = "_Email", DbType = "VarChar(50)")]
        public string Email
        {
            get { return this._Email; }
            set
            {
                if (this._Email != value)
                {
                    this.SendPropertyChanging();
                    this._Email = value;
                    this.SendPropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// A number formatted by filterPhoneNumber, such as "(123)456-7890", is 13 characters and
        /// fits this 14-character column.
        /// </summary>
        [Column(Storage = "_PrimaryPhone", DbType = "VarChar(14)")]
        public string PrimaryPhone
        {
            get { return this._PrimaryPhone; }
            set
            {
                if (this._PrimaryPhone != value)
                {
                    this.SendPropertyChanging();
                    this._PrimaryPhone = value;
                    this.SendPropertyChanged("PrimaryPhone");
                }
            }
        }

        [Column(Storage = "_SecondaryPhone", DbType = "VarChar(14)")]
        public string SecondaryPhone
        {
            get { return this._SecondaryPhone; }
            set
            {
                if (this._SecondaryPhone != value)
                {
                    this.SendPropertyChanging();
                    this._SecondaryPhone = value;
                    this.SendPropertyChanged("SecondaryPhone");
                }
            }
        }

        [Column(Storage = "_BusinessPhone", DbType = "VarChar(14)")]
        public string BusinessPhone
        {
            get { return this._BusinessPhone; }
            set
            {
                if (this._BusinessPhone != value)
                {
                    this.SendPropertyChanging();
                    this._BusinessPhone = value;
                    this.SendPropertyChanged("BusinessPhone");
                }
            }
        }

        /// <summary>
        /// The column is PrimaryLanguageID, but the association pairs it with the LanguageID key on
        /// LanguageCode.
        /// </summary>
        [Column(Storage = "_PrimaryLanguageID", DbType = "Int")]
        public int? PrimaryLanguageID
        {
            get { return this._PrimaryLanguageID; }
            set
            {
                if (this._PrimaryLanguageID != value)
                {
                    if (this._LanguageCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PrimaryLanguageID = value;
                    this.SendPropertyChanged("PrimaryLanguageID");
                }
            }
        }

        [Column(Storage = "_MaritalStatusID", DbType = "Int")]
        public int? MaritalStatusID
        {
            get { return this._MaritalStatusID; }
            set
            {
                if (this._MaritalStatusID != value)
                {
                    if (this._MaritalStatusCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._MaritalStatusID = value;
                    this.SendPropertyChanged("MaritalStatusID");
                }
            }
        }

        [Column(Storage = "_ReligionID", DbType = "Int")]
        public int? ReligionID
        {
            get { return this._ReligionID; }
            set
            {
                if (this._ReligionID != value)
                {
                    if (this._ReligionCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ReligionID = value;
                    this.SendPropertyChanged("ReligionID");
                }
            }
        }

        [Column(Storage = "_SSN", DbType = "VarChar(11)")]
        public string SSN
        {
            get { return this._SSN; }
            set
            {
                if (this._SSN != value)
                {
                    this.SendPropertyChanging();
                    this._SSN = value;
                    this.SendPropertyChanged("SSN");
                }
            }
        }

        /// <summary>
        /// GetPID decides whether to emit PID-22 by checking this ID, not the EthnicGroupCode
        /// entity.
        /// </summary>
        [Column(Storage = "_EthnicGroupID", DbType = "Int")]
        public int? EthnicGroupID
        {
            get { return this._EthnicGroupID; }
            set
            {
                if (this._EthnicGroupID != value)
                {
                    if (this._EthnicGroupCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._EthnicGroupID = value;
                    this.SendPropertyChanged("EthnicGroupID");
                }
            }
        }

        [Column(Storage = "_DeathDateTime", DbType = "DateTime")]
        public DateTime? DeathDateTime
        {
            get { return this._DeathDateTime; }
            set
            {
                if (this._DeathDateTime != value)
                {
                    this.SendPropertyChanging();
                    this._DeathDateTime = value;
                    this.SendPropertyChanged("DeathDateTime");
                }
            }
        }

        /// <summary>
        /// Like CountryID, this ID has no paired EntityRef, so no exception guards its setter.
        /// </summary>
        [Column(Storage = "_DeathIndicatorID", DbType = "Int")]
        public int? DeathIndicatorID
        {
            get { return this._DeathIndicatorID; }
            set
            {
                if (this._DeathIndicatorID != value)
                {
                    this.SendPropertyChanging();
                    this._DeathIndicatorID = value;
                    this.SendPropertyChanged("DeathIndicatorID");
                }
            }
        }

        [Column(Storage = "_PatientClassID", DbType = "Int")]
        public int? PatientClassID
        {
            get { return this._PatientClassID; }
            set
            {
                if (this._PatientClassID != value)
                {
                    if (this._PatientClassCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PatientClassID = value;
                    this.SendPropertyChanged("PatientClassID");
                }
            }
        }

        /// <summary>
        /// This is a non-null bit, so a new object reads false until set.
        /// </summary>
        [Column(Storage = "_Protected", DbType = "Bit NOT NULL")]
        public bool Protected
        {
            get { return this._Protected; }
            set
            {
                if (this._Protected != value)
                {
                    this.SendPropertyChanging();
                    this._Protected = value;
                    this.SendPropertyChanged("Protected");
                }
            }
        }

        [Column(Storage = "_ConfidentialCommunicationPreference", DbType = "VarChar(50)")]
        public string ConfidentialCommunicationPreference
        {
            get { return this._ConfidentialCommunicationPreference; }
            set
            {
                if (this._ConfidentialCommunicationPreference != value)
                {
                    this.SendPropertyChanging();
                    this._ConfidentialCommunicationPreference = value;
                    this.SendPropertyChanged("ConfidentialCommunicationPreference");
                }
            }
        }

        [Column(Storage = "_Location", DbType = "VarChar(50)")]
        public string Location
        {
            get { return this._Location; }
            set
            {
                if (this._Location != value)
                {
                    this.SendPropertyChanging();
                    this._Location = value;
                    this.SendPropertyChanged("Location");
                }
            }
        }

        [Column(Storage = "_AdmissionTypeID", DbType = "Int")]
        public int? AdmissionTypeID
        {
            get { return this._AdmissionTypeID; }
            set
            {
                if (this._AdmissionTypeID != value)
                {
                    if (this._AdmissionTypeCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AdmissionTypeID = value;
                    this.SendPropertyChanged("AdmissionTypeID");
                }
            }
        }

        [Column(Storage = "_PriorLocation", DbType = "VarChar(50)")]
        public string PriorLocation
        {
            get { return this._PriorLocation; }
            set
            {
                if (this._PriorLocation != value)
                {
                    this.SendPropertyChanging();
                    this._PriorLocation = value;
                    this.SendPropertyChanged("PriorLocation");
                }
            }
        }

        [Column(Storage = "_AttendingNPI", DbType = "VarChar(10)")]
        public string AttendingNPI
        {
            get { return this._AttendingNPI; }
            set
            {
                if (this._AttendingNPI != value)
                {
                    this.SendPropertyChanging();
                    this._AttendingNPI = value;
                    this.SendPropertyChanged("AttendingNPI");
                }
            }
        }

        [Column(Storage = "_ReferringNPI", DbType = "VarChar(10)")]
        public string ReferringNPI
        {
            get { return this._ReferringNPI; }
            set
            {
                if (this._ReferringNPI != value)
                {
                    this.SendPropertyChanging();
                    this._ReferringNPI = value;
                    this.SendPropertyChanged("ReferringNPI");
                }
            }
        }

        [Column(Storage = "_ConsultingNPI", DbType = "VarChar(10)")]
        public string ConsultingNPI
        {
            get { return this._ConsultingNPI; }
            set
            {
                if (this._ConsultingNPI != value)
                {
                    this.SendPropertyChanging();
                    this._ConsultingNPI = value;
                    this.SendPropertyChanged("ConsultingNPI");
                }
            }
        }

        [Column(Storage = "_ServiceCode", DbType = "VarChar(3)")]
        public string ServiceCode
        {
            get { return this._ServiceCode; }
            set
            {
                if (this._ServiceCode != value)
                {
                    this.SendPropertyChanging();
                    this._ServiceCode = value;
                    this.SendPropertyChanged("ServiceCode");
                }
            }
        }

        [Column(Storage = "_TemporaryLocation", DbType = "VarChar(50)")]
        public string TemporaryLocation
        {
            get { return this._TemporaryLocation; }
            set
            {
                if (this._TemporaryLocation != value)
                {
                    this.SendPropertyChanging();
                    this._TemporaryLocation = value;
                    this.SendPropertyChanged("TemporaryLocation");
                }
            }
        }

        [Column(Storage = "_PatientTypeID", DbType = "Int")]
        public int? PatientTypeID
        {
            get { return this._PatientTypeID; }
            set
            {
                if (this._PatientTypeID != value)
                {
                    if (this._PatientTypeCode.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._PatientTypeID = value;
                    this.SendPropertyChanged("PatientTypeID");
                }
            }
        }

        /// <summary>
        /// HL7 and RawData are plain stored text columns. Neither GetPID nor GetHL7PID reads or
        /// writes them.
        /// </summary>
        [Column(Storage = "_HL7", DbType = "VarChar(MAX)")]
        public string HL7
        {
            get { return this._HL7; }
            set
            {
                if (this._HL7 != value)
                {
                    this.SendPropertyChanging();
                    this._HL7 = value;
                    this.SendPropertyChanged("HL7");
                }
            }
        }

        [Column(Storage = "_RawData", DbType = "VarChar(MAX)")]
        public string RawData
        {
            get { return this._RawData; }
            set
            {
                if (this._RawData != value)
                {
                    this.SendPropertyChanging();
                    this._RawData = value;
                    this.SendPropertyChanged("RawData");
                }
            }
        }

        /// <summary>
        /// NewPatient does not assign this NOT NULL column, so a patient from there holds 0.
        /// </summary>
        [Column(Storage = "_ModifiedBy", DbType = "Int NOT NULL")]
        public int ModifiedBy
        {
            get { return this._ModifiedBy; }
            set
            {
                if (this._ModifiedBy != value)
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [Column(Storage = "_LastModified", DbType = "DateTime NOT NULL")]
        public DateTime LastModified
        {
            get { return this._LastModified; }
            set
            {
                if (this._LastModified != value)
                {
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                }
            }
        }

        /// <summary>
        /// NewPatient sets this to 1. The lookup queries in NewPatient treat StatusID above zero as
        /// active for code rows.
        /// </summary>
        [Column(Storage = "_StatusID", DbType = "Int NOT NULL")]
        public int StatusID
        {
            get { return this._StatusID; }
            set
            {
                if (this._StatusID != value)
                {
                    this.SendPropertyChanging();
                    this._StatusID = value;
                    this.SendPropertyChanged("StatusID");
                }
            }
        }

        /// <summary>
        /// Assign copies the given items into the existing set rather than swapping the set object.
        /// The attach and detach callbacks wired in the constructor therefore still run for each
        /// item.
        /// </summary>
        [Association(Name = "Patient_Visit", Storage = "_Visits", ThisKey = "PatientGUID", OtherKey = "PatientGUID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// This is the same one-to-many pattern as Visits. Children are matched on PatientGUID and
        /// linked back through attach_NextOfKins.
        /// </summary>
        [Association(Name = "Patient_NextOfKin", Storage = "_NextOfKins", ThisKey = "PatientGUID", OtherKey = "PatientGUID")]
        public EntitySet<NextOfKin> NextOfKins
        {
            get { return this._NextOfKins; }
            set { this._NextOfKins.Assign(value); }
        }

        /// <summary>
        /// The body runs when the entity differs or nothing has been loaded yet. It drops this
        /// patient from the old code's Patients, stores the new entity, adds this patient to the
        /// new code's Patients, and copies the key. The key goes straight into _AdmissionTypeID,
        /// because the public ID setter would throw now that the reference is assigned. Assigning
        /// null sets the ID to null.
        /// </summary>
        [Association(Name = "AdmissionTypeCode_Patient", Storage = "_AdmissionTypeCode", ThisKey = "AdmissionTypeID", OtherKey = "AdmissionTypeID", IsForeignKey = true)]
        public AdmissionTypeCode AdmissionTypeCode
        {
            get { return this._AdmissionTypeCode.Entity; }
            set
            {
                AdmissionTypeCode previousValue = this._AdmissionTypeCode.Entity;
                if (previousValue != value || !this._AdmissionTypeCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // Entity is cleared before Remove. If Remove leads back into this setter
                        // with null, previousValue is then null and the reference counts as
                        // assigned, so the nested call does nothing.
                        this._AdmissionTypeCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._AdmissionTypeCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._AdmissionTypeID = value.AdmissionTypeID;
                    }
                    else
                    {
                        this._AdmissionTypeID = null;
                    }
                    this.SendPropertyChanged("AdmissionTypeCode");
                }
            }
        }

        /// <summary>
        /// This uses the same synchronization as AdmissionTypeCode, keeping _EthnicGroupID equal to
        /// the assigned entity's key, or null when the entity is null.
        /// </summary>
        [Association(Name = "EthnicGroupCode_Patient", Storage = "_EthnicGroupCode", ThisKey = "EthnicGroupID", OtherKey = "EthnicGroupID", IsForeignKey = true)]
        public EthnicGroupCode EthnicGroupCode
        {
            get { return this._EthnicGroupCode.Entity; }
            set
            {
                EthnicGroupCode previousValue = this._EthnicGroupCode.Entity;
                if (previousValue != value || !this._EthnicGroupCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._EthnicGroupCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._EthnicGroupCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._EthnicGroupID = value.EthnicGroupID;
                    }
                    else
                    {
                        this._EthnicGroupID = null;
                    }
                    this.SendPropertyChanged("EthnicGroupCode");
                }
            }
        }

        /// <summary>
        /// The setter copies LanguageCode's LanguageID into _PrimaryLanguageID. Setting null clears
        /// the language.
        /// </summary>
        [Association(Name = "LanguageCode_Patient", Storage = "_LanguageCode", ThisKey = "PrimaryLanguageID", OtherKey = "LanguageID", IsForeignKey = true)]
        public LanguageCode LanguageCode
        {
            get { return this._LanguageCode.Entity; }
            set
            {
                LanguageCode previousValue = this._LanguageCode.Entity;
                if (previousValue != value || !this._LanguageCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._LanguageCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._LanguageCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._PrimaryLanguageID = value.LanguageID;
                    }
                    else
                    {
                        this._PrimaryLanguageID = null;
                    }
                    this.SendPropertyChanged("LanguageCode");
                }
            }
        }

        /// <summary>
        /// This follows the same pattern for marital status. Assigning an entity fixes
        /// MaritalStatusID to its key and adds this patient to that code's Patients.
        /// </summary>
        [Association(Name = "MaritalStatusCode_Patient", Storage = "_MaritalStatusCode", ThisKey = "MaritalStatusID", OtherKey = "MaritalStatusID", IsForeignKey = true)]
        public MaritalStatusCode MaritalStatusCode
        {
            get { return this._MaritalStatusCode.Entity; }
            set
            {
                MaritalStatusCode previousValue = this._MaritalStatusCode.Entity;
                if (previousValue != value || !this._MaritalStatusCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._MaritalStatusCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._MaritalStatusCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._MaritalStatusID = value.MaritalStatusID;
                    }
                    else
                    {
                        this._MaritalStatusID = null;
                    }
                    this.SendPropertyChanged("MaritalStatusCode");
                }
            }
        }

        /// <summary>
        /// Assigning a PatientClassCode replaces the default class that NewPatient may have set by
        /// ID. This works only while no class entity has been loaded or assigned.
        /// </summary>
        [Association(Name = "PatientClassCode_Patient", Storage = "_PatientClassCode", ThisKey = "PatientClassID", OtherKey = "PatientClassID", IsForeignKey = true)]
        public PatientClassCode PatientClassCode
        {
            get { return this._PatientClassCode.Entity; }
            set
            {
                PatientClassCode previousValue = this._PatientClassCode.Entity;
                if (previousValue != value || !this._PatientClassCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._PatientClassCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._PatientClassCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._PatientClassID = value.PatientClassID;
                    }
                    else
                    {
                        this._PatientClassID = null;
                    }
                    this.SendPropertyChanged("PatientClassCode");
                }
            }
        }

        /// <summary>
        /// This follows the same pattern for patient type. A null entity sets _PatientTypeID to
        /// null.
        /// </summary>
        [Association(Name = "PatientTypeCode_Patient", Storage = "_PatientTypeCode", ThisKey = "PatientTypeID", OtherKey = "PatientTypeID", IsForeignKey = true)]
        public PatientTypeCode PatientTypeCode
        {
            get { return this._PatientTypeCode.Entity; }
            set
            {
                PatientTypeCode previousValue = this._PatientTypeCode.Entity;
                if (previousValue != value || !this._PatientTypeCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._PatientTypeCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._PatientTypeCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._PatientTypeID = value.PatientTypeID;
                    }
                    else
                    {
                        this._PatientTypeID = null;
                    }
                    this.SendPropertyChanged("PatientTypeCode");
                }
            }
        }

        /// <summary>
        /// GetPID and GetHL7PID read this reference and null-check it before emitting race data.
        /// </summary>
        [Association(Name = "RaceCode_Patient", Storage = "_RaceCode", ThisKey = "RaceID", OtherKey = "RaceID", IsForeignKey = true)]
        public RaceCode RaceCode
        {
            get { return this._RaceCode.Entity; }
            set
            {
                RaceCode previousValue = this._RaceCode.Entity;
                if (previousValue != value || !this._RaceCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._RaceCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._RaceCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._RaceID = value.RaceID;
                    }
                    else
                    {
                        this._RaceID = null;
                    }
                    this.SendPropertyChanged("RaceCode");
                }
            }
        }

        /// <summary>
        /// This follows the same pattern for religion, keeping _ReligionID in step with the
        /// assigned ReligionCode.
        /// </summary>
        [Association(Name = "ReligionCode_Patient", Storage = "_ReligionCode", ThisKey = "ReligionID", OtherKey = "ReligionID", IsForeignKey = true)]
        public ReligionCode ReligionCode
        {
            get { return this._ReligionCode.Entity; }
            set
            {
                ReligionCode previousValue = this._ReligionCode.Entity;
                if (previousValue != value || !this._ReligionCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ReligionCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._ReligionCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._ReligionID = value.ReligionID;
                    }
                    else
                    {
                        this._ReligionID = null;
                    }
                    this.SendPropertyChanged("ReligionCode");
                }
            }
        }

        /// <summary>
        /// Because SexID is non-nullable, assigning null here sets it to 0 rather than null. GetPID
        /// and GetHL7PID read ForeignCode from this reference with no null check.
        /// </summary>
        [Association(Name = "SexCode_Patient", Storage = "_SexCode", ThisKey = "SexID", OtherKey = "SexID", IsForeignKey = true)]
        public SexCode SexCode
        {
            get { return this._SexCode.Entity; }
            set
            {
                SexCode previousValue = this._SexCode.Entity;
                if (previousValue != value || !this._SexCode.HasLoadedOrAssignedValue)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._SexCode.Entity = null;
                        previousValue.Patients.Remove(this);
                    }
                    this._SexCode.Entity = value;
                    if (value != null)
                    {
                        value.Patients.Add(this);
                        this._SexID = value.SexID;
                    }
                    else
                    {
                        this._SexID = default(int);
                    }
                    this.SendPropertyChanged("SexCode");
                }
            }
        }

        /// <summary>
        /// Every setter and attach or detach callback calls this before it mutates anything,
        /// passing the shared empty-named args.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// This runs after the field is written, with a new args object carrying the property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The Visits EntitySet calls this when a Visit is added. It raises PropertyChanging on
        /// this patient, then sets the Visit's Patient to this, so both sides of the link agree.
        /// </summary>
        private void attach_Visits(Visit entity)
        {
            this.SendPropertyChanging();
            entity.Patient = this;
        }

        /// <summary>
        /// The Visits EntitySet calls this when a Visit is removed. It clears the Visit's Patient
        /// reference so the child no longer points here.
        /// </summary>
        private void detach_Visits(Visit entity)
        {
            this.SendPropertyChanging();
            entity.Patient = null;
        }

        /// <summary>
        /// This is the NextOfKins counterpart of attach_Visits. It links the added NextOfKin back
        /// to this patient.
        /// </summary>
        private void attach_NextOfKins(NextOfKin entity)
        {
            this.SendPropertyChanging();
            entity.Patient = this;
        }

        /// <summary>
        /// This is the NextOfKins counterpart of detach_Visits. It clears the removed NextOfKin's
        /// Patient reference.
        /// </summary>
        private void detach_NextOfKins(NextOfKin entity)
        {
            this.SendPropertyChanging();
            entity.Patient = null;
        }
    }
}
