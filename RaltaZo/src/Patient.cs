/*
 * Models one patient record as an object that tracks its own changes. Scalar properties hold
 * demographic, contact, location and bookkeeping values, reference properties point at single
 * lookup objects, and TrackableCollection properties hold child records. Each scalar setter that
 * sees a new value calls OnPropertyChanged, which sets the ObjectChangeTracker state to Modified
 * unless it is Added or Deleted, then raises PropertyChanged. Setting a reference runs its Fixup
 * method, which moves this patient between the old and new object's Patients lists, copies the key
 * into the ID property and records the previous reference; collection changes run handlers that
 * point each child's Patient back here and record the change. While IsDeserializing is true every
 * fixup returns at once, and OnDeserializedMethod switches tracking on afterwards.
 */
using System;
using System.Linq;

namespace RaltaZo
{
    // IsReference = true tells the data contract serializer to write each Patient once and refer
    // back to it by reference, so the two-way links between a patient, its lookup objects and its
    // children can round-trip without endless nesting. The KnownType list that follows names the
    // related types the serializer may meet while walking the graph; a new navigation type needs
    // an entry here or serializing a patient that holds one will fail.
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Allergies))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Problems))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Procedures))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Printouts))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_VitalSigns))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Entries))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Foreigns))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Vaccinations))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Country))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Document))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.DrugPreparation))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.EthnicGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Facility))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.ForeignDataSet))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Gender))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Language))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.MaritalStatu))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Nationality))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_NextOfKins))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Race))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Religion))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.USStateCode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.PatientVisit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Accounts))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Documents))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_DrugInteractionAlerts))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Guarantors))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Insurances))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Medications))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Orders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Checklists))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_Entries))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_NegProblems))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Races))]
    public class Patient : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        // Loads the patient whose PatientGUID equals id, or returns null when no row matches. The
        // context is created and disposed inside this call, so the result is handed back after its
        // context is gone, and the related data a caller can count on is what the Include paths
        // request.
        public static Patient GetPatient(Guid id)
        {
            // The using block disposes the context even if the query throws, so no connection
            // outlives the call.
            using (var context = new EMREntities())
            {
                // Each Include names a navigation path to load with the patient in the same query:
                // allergies, each allergy's Pt_Allergy_Reactions (the dotted path reaches one
                // level deeper), entries, medications and vital signs. Other collections such as
                // Pt_Orders or PatientVisits are not among these paths. The paths are plain
                // strings, so renaming a navigation property must be matched here by hand.
                // FirstOrDefault yields null on no match rather than throwing.
                return context.Patients.Include("Pt_Allergies")
                    .Include("Pt_Allergies.Pt_Allergy_Reactions")
                    .Include("Pt_Entries")
                    .Include("Pt_Medications")
                    .Include("Pt_VitalSigns")
                    .Where((o) => o.PatientGUID == id).FirstOrDefault();
            }
        }

        // Age as of the local clock at the moment of the call; the same patient can get a
        // different answer before and after midnight on a birthday.
        public int GetAge()
        {
            return GetAge(DateTime.Now);
        }

        // Counts whole years from DateOfBirth to dt using only the year, month and day parts; time
        // of day on either value is ignored. It starts from the year difference and takes one off
        // when dt falls before that year's birthday. Example: born on day 15 of month 6, and dt is
        // day 14 of month 6 thirty-four years later, gives 34, the months tie, 14 is less than 15,
        // so the result is 33; on day 15 it stays 34. A dt earlier than the birth year gives a
        // negative number.
        public int GetAge(DateTime dt)
        {
            // This first guess assumes the birthday has already passed in dt's year, so it may be
            // one year too high; the checks below correct that.
            int age = (dt.Year - this.DateOfBirth.Year);
            // A month earlier than the birth month means the birthday has not come yet in dt's
            // year, so the day is not needed.
            if (dt.Month < this.DateOfBirth.Month)
            {
                age--;
            }
            else if (dt.Month == this.DateOfBirth.Month)
            {
                // Only in the birth month itself does the day decide; reaching the same day number
                // counts as the birthday having passed.
                if (dt.Day < this.DateOfBirth.Day)
                {
                    age--;
                }
            }
            // A later month, or the same month on or after the birth day, leaves the year
            // difference as it is.
            return age;
        }

        #region Scalar Properties
    
        // Backing field for the key that GetPatient matches on; unlike the other key-like fields
        // it is never given to RecordOriginalValue.
        private global::System.Guid _patientGUID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            set
            {
                // The equality check means setting the same Guid again raises nothing, does not
                // throw and leaves the tracker state alone.
                if (_patientGUID != value)
                {
                    // The key may only change while tracking is off or while the tracker state is
                    // Added. Example: a patient loaded and then tracked is in Unchanged or
                    // Modified, so a new Guid throws here before the field is touched; a patient
                    // built in code with tracking off can be given any Guid.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _patientGUID = value;
                    // Goes through OnPropertyChanged, so on an object that is not Added or Deleted
                    // the state becomes Modified.
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
    
        // Key of the Facility reference; it is a non-nullable int, so there is no "no facility"
        // value and FixupFacility never clears it.
        private int _facilityID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FacilityID
        {
            get
            {
                return _facilityID;
            }
            set
            {
                if (_facilityID != value)
                {
                    // The old key is handed to the tracker before the field is overwritten, so
                    // RecordOriginalValue receives the value held before this change.
                    ChangeTracker.RecordOriginalValue("FacilityID", _facilityID);
                    // While deserializing, the reference and the key are filled from the stream,
                    // and this check is skipped so a Facility read from the stream is not dropped
                    // because the key has not been set yet.
                    if (!IsDeserializing)
                    {
                        // Keeps the reference and the key from disagreeing: a loaded Facility
                        // whose own FacilityID differs from the new key is detached. Example:
                        // Facility holds FacilityID 3 and the key is set to 5, so Facility becomes
                        // null (its fixup removes this patient from that Facility's Patients)
                        // before the field becomes 5. When the call comes from FixupFacility the
                        // values match and the reference stays.
                        if (this.Facility != null && this.Facility.FacilityID != value)
                        {
                            this.Facility = null;
                        }
                    }
                    // Assigned only after any detaching above, so Facility's fixup runs while the
                    // old key is still in place.
                    _facilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }
    
        // Plain text property: the setter compares with !=, which for strings compares contents,
        // so assigning equal text does nothing, while null, empty and any other text count as
        // different values and each reaches OnPropertyChanged. No format or length check happens
        // here.
        private string _mRN;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MRN
        {
            get
            {
                return _mRN;
            }
            set
            {
                if (_mRN != value)
                {
                    _mRN = value;
                    OnPropertyChanged("MRN");
                }
            }
        }
    
        // Second identifier kept next to MRN; nothing in this class ties the two together or
        // checks either one.
        private string _alternativeID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AlternativeID
        {
            get
            {
                return _alternativeID;
            }
            set
            {
                if (_alternativeID != value)
                {
                    _alternativeID = value;
                    OnPropertyChanged("AlternativeID");
                }
            }
        }
    
        // LastName, FirstName, MiddleName and MothersMaidenName follow the same pattern: stored as
        // given, no trimming or case change, and a change marks the tracker Modified unless the
        // state is Added or Deleted.
        private string _lastName;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
    
        private string _firstName;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
    
        private string _middleName;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    OnPropertyChanged("MiddleName");
                }
            }
        }
    
        private string _mothersMaidenName;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MothersMaidenName
        {
            get
            {
                return _mothersMaidenName;
            }
            set
            {
                if (_mothersMaidenName != value)
                {
                    _mothersMaidenName = value;
                    OnPropertyChanged("MothersMaidenName");
                }
            }
        }
    
        // Source for both GetAge overloads. Since DateTime equality includes the time part,
        // changing only the time of day counts as a change here and marks the tracker, though
        // GetAge ignores it.
        private global::System.DateTime _dateOfBirth;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime DateOfBirth
        {
            get
            {
                return _dateOfBirth;
            }
            set
            {
                if (_dateOfBirth != value)
                {
                    _dateOfBirth = value;
                    OnPropertyChanged("DateOfBirth");
                }
            }
        }
    
        // Non-nullable key of the Gender reference; like FacilityID, FixupGender copies into it
        // but never clears it.
        private int _genderID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int GenderID
        {
            get
            {
                return _genderID;
            }
            set
            {
                if (_genderID != value)
                {
                    ChangeTracker.RecordOriginalValue("GenderID", _genderID);
                    if (!IsDeserializing)
                    {
                        // A loaded Gender whose GenderID is not the new value is dropped so that
                        // Gender and GenderID cannot point at different rows.
                        if (this.Gender != null && this.Gender.GenderID != value)
                        {
                            this.Gender = null;
                        }
                    }
                    _genderID = value;
                    OnPropertyChanged("GenderID");
                }
            }
        }
    
        // Nullable key of the MaritalStatu reference; null stands for no value and
        // FixupMaritalStatu writes null here when the reference is removed.
        private Nullable<int> _maritalStatusID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> MaritalStatusID
        {
            get
            {
                return _maritalStatusID;
            }
            set
            {
                if (_maritalStatusID != value)
                {
                    ChangeTracker.RecordOriginalValue("MaritalStatusID", _maritalStatusID);
                    if (!IsDeserializing)
                    {
                        // The comparison mixes the reference's key with a nullable value, so it is
                        // lifted: setting MaritalStatusID to null while MaritalStatu is loaded
                        // compares unequal and drops the reference. Example: MaritalStatu holds 2
                        // and the key is set to null, so the reference is cleared first, then the
                        // field becomes null.
                        if (this.MaritalStatu != null && this.MaritalStatu.MaritalStatusID != value)
                        {
                            this.MaritalStatu = null;
                        }
                    }
                    _maritalStatusID = value;
                    OnPropertyChanged("MaritalStatusID");
                }
            }
        }
    
        // Key of the single Race reference. The Pt_Races collection further down is a separate
        // navigation property, and nothing here keeps RaceID and that collection in step.
        private Nullable<int> _raceID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> RaceID
        {
            get
            {
                return _raceID;
            }
            set
            {
                if (_raceID != value)
                {
                    ChangeTracker.RecordOriginalValue("RaceID", _raceID);
                    if (!IsDeserializing)
                    {
                        // Same rule as the other keys: a loaded Race whose RaceID differs from the
                        // new value, including a new value of null, is detached before the field
                        // changes.
                        if (this.Race != null && this.Race.RaceID != value)
                        {
                            this.Race = null;
                        }
                    }
                    _raceID = value;
                    OnPropertyChanged("RaceID");
                }
            }
        }
    
        // Key of the EthnicGroup reference, kept in step by the check below and by
        // FixupEthnicGroup.
        private Nullable<int> _ethnicGroupID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> EthnicGroupID
        {
            get
            {
                return _ethnicGroupID;
            }
            set
            {
                if (_ethnicGroupID != value)
                {
                    ChangeTracker.RecordOriginalValue("EthnicGroupID", _ethnicGroupID);
                    if (!IsDeserializing)
                    {
                        if (this.EthnicGroup != null && this.EthnicGroup.EthnicGroupID != value)
                        {
                            this.EthnicGroup = null;
                        }
                    }
                    _ethnicGroupID = value;
                    OnPropertyChanged("EthnicGroupID");
                }
            }
        }
    
        // Key of the Nationality reference; setting it to a value another Nationality object holds
        // does not load that object, it only drops a mismatched one.
        private Nullable<int> _nationalityID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> NationalityID
        {
            get
            {
                return _nationalityID;
            }
            set
            {
                if (_nationalityID != value)
                {
                    ChangeTracker.RecordOriginalValue("NationalityID", _nationalityID);
                    if (!IsDeserializing)
                    {
                        if (this.Nationality != null && this.Nationality.NationalityID != value)
                        {
                            this.Nationality = null;
                        }
                    }
                    _nationalityID = value;
                    OnPropertyChanged("NationalityID");
                }
            }
        }
    
        // The key's name differs from its reference: this value pairs with the Language property
        // and is compared with Language.LanguageID, and FixupLanguage writes into it.
        private Nullable<int> _primaryLanguageID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PrimaryLanguageID
        {
            get
            {
                return _primaryLanguageID;
            }
            set
            {
                if (_primaryLanguageID != value)
                {
                    ChangeTracker.RecordOriginalValue("PrimaryLanguageID", _primaryLanguageID);
                    if (!IsDeserializing)
                    {
                        // A change of the key alone never fetches the matching Language; after a
                        // mismatch the reference is simply null until something assigns a
                        // Language.
                        if (this.Language != null && this.Language.LanguageID != value)
                        {
                            this.Language = null;
                        }
                    }
                    _primaryLanguageID = value;
                    OnPropertyChanged("PrimaryLanguageID");
                }
            }
        }
    
        // Three-state flag: null, false and true are all distinct, so going from null to false
        // counts as a change and marks the tracker.
        private Nullable<bool> _requireInterpreter;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> RequireInterpreter
        {
            get
            {
                return _requireInterpreter;
            }
            set
            {
                if (_requireInterpreter != value)
                {
                    _requireInterpreter = value;
                    OnPropertyChanged("RequireInterpreter");
                }
            }
        }
    
        // Key of the Religion reference, handled like the other nullable keys.
        private Nullable<int> _religionID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ReligionID
        {
            get
            {
                return _religionID;
            }
            set
            {
                if (_religionID != value)
                {
                    ChangeTracker.RecordOriginalValue("ReligionID", _religionID);
                    if (!IsDeserializing)
                    {
                        if (this.Religion != null && this.Religion.ReligionID != value)
                        {
                            this.Religion = null;
                        }
                    }
                    _religionID = value;
                    OnPropertyChanged("ReligionID");
                }
            }
        }
    
        // AddressLine1, AddressLine2 and City are free text with no link to a lookup object, so no
        // reference clearing or original value is recorded for them.
        private string _addressLine1;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine1
        {
            get
            {
                return _addressLine1;
            }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
    
        private string _addressLine2;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine2
        {
            get
            {
                return _addressLine2;
            }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
    
        private string _city;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged("City");
                }
            }
        }
    
        // Key of the USStateCode reference; the key is named USStateID on both this class and
        // USStateCode, which the comparison below relies on.
        private Nullable<int> _uSStateID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> USStateID
        {
            get
            {
                return _uSStateID;
            }
            set
            {
                if (_uSStateID != value)
                {
                    ChangeTracker.RecordOriginalValue("USStateID", _uSStateID);
                    if (!IsDeserializing)
                    {
                        if (this.USStateCode != null && this.USStateCode.USStateID != value)
                        {
                            this.USStateCode = null;
                        }
                    }
                    _uSStateID = value;
                    OnPropertyChanged("USStateID");
                }
            }
        }
    
        // Stored as a string so leading zeros and any separators are kept exactly as given; no
        // format check happens here.
        private string _zIP;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ZIP
        {
            get
            {
                return _zIP;
            }
            set
            {
                if (_zIP != value)
                {
                    _zIP = value;
                    OnPropertyChanged("ZIP");
                }
            }
        }
    
        // Key of the Country reference; it and USStateID are set independently, so nothing here
        // checks that a state belongs to the country.
        private Nullable<int> _countryID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CountryID
        {
            get
            {
                return _countryID;
            }
            set
            {
                if (_countryID != value)
                {
                    ChangeTracker.RecordOriginalValue("CountryID", _countryID);
                    if (!IsDeserializing)
                    {
                        if (this.Country != null && this.Country.CountryID != value)
                        {
                            this.Country = null;
                        }
                    }
                    _countryID = value;
                    OnPropertyChanged("CountryID");
                }
            }
        }
    
        // Stored exactly as given; no address format is checked here.
        private string _email;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
    
        // PrimaryPhone, SecondaryPhone and BusinessPhone are independent strings; none is filled
        // from another.
        private string _primaryPhone;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimaryPhone
        {
            get
            {
                return _primaryPhone;
            }
            set
            {
                if (_primaryPhone != value)
                {
                    _primaryPhone = value;
                    OnPropertyChanged("PrimaryPhone");
                }
            }
        }
    
        private string _secondaryPhone;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondaryPhone
        {
            get
            {
                return _secondaryPhone;
            }
            set
            {
                if (_secondaryPhone != value)
                {
                    _secondaryPhone = value;
                    OnPropertyChanged("SecondaryPhone");
                }
            }
        }
    
        private string _businessPhone;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BusinessPhone
        {
            get
            {
                return _businessPhone;
            }
            set
            {
                if (_businessPhone != value)
                {
                    _businessPhone = value;
                    OnPropertyChanged("BusinessPhone");
                }
            }
        }
    
        // Held as a plain string like the other text fields, with no format check and no separate
        // handling in serialization.
        private string _sSN;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SSN
        {
            get
            {
                return _sSN;
            }
            set
            {
                if (_sSN != value)
                {
                    _sSN = value;
                    OnPropertyChanged("SSN");
                }
            }
        }
    
        // Nullable so that null can stand for no recorded value; nothing here relates it to
        // DeathIndicatorID or to GetAge.
        private Nullable<global::System.DateTime> _deathDateTime;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> DeathDateTime
        {
            get
            {
                return _deathDateTime;
            }
            set
            {
                if (_deathDateTime != value)
                {
                    _deathDateTime = value;
                    OnPropertyChanged("DeathDateTime");
                }
            }
        }
    
        // A nullable int with no paired reference property in this class, so unlike the other ID
        // fields it gets no reference check and no RecordOriginalValue call.
        private Nullable<int> _deathIndicatorID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> DeathIndicatorID
        {
            get
            {
                return _deathIndicatorID;
            }
            set
            {
                if (_deathIndicatorID != value)
                {
                    _deathIndicatorID = value;
                    OnPropertyChanged("DeathIndicatorID");
                }
            }
        }
    
        // Plain boolean with no other member reading it here; it is serialized like the other data
        // members.
        private bool _protected;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Protected
        {
            get
            {
                return _protected;
            }
            set
            {
                if (_protected != value)
                {
                    _protected = value;
                    OnPropertyChanged("Protected");
                }
            }
        }
    
        // Free text stored as given; no set of allowed values is enforced here.
        private string _confidentialCommunicationPreference;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfidentialCommunicationPreference
        {
            get
            {
                return _confidentialCommunicationPreference;
            }
            set
            {
                if (_confidentialCommunicationPreference != value)
                {
                    _confidentialCommunicationPreference = value;
                    OnPropertyChanged("ConfidentialCommunicationPreference");
                }
            }
        }
    
        // Location, PriorLocation and TemporaryLocation are set independently; changing Location
        // does not copy the old value into PriorLocation.
        private string _location;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                if (_location != value)
                {
                    _location = value;
                    OnPropertyChanged("Location");
                }
            }
        }
    
        private string _priorLocation;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PriorLocation
        {
            get
            {
                return _priorLocation;
            }
            set
            {
                if (_priorLocation != value)
                {
                    _priorLocation = value;
                    OnPropertyChanged("PriorLocation");
                }
            }
        }
    
        // AttendingNPI, ReferringNPI and ConsultingNPI are strings with no reference objects
        // behind them, so no key checks run on them.
        private string _attendingNPI;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AttendingNPI
        {
            get
            {
                return _attendingNPI;
            }
            set
            {
                if (_attendingNPI != value)
                {
                    _attendingNPI = value;
                    OnPropertyChanged("AttendingNPI");
                }
            }
        }
    
        private string _referringNPI;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferringNPI
        {
            get
            {
                return _referringNPI;
            }
            set
            {
                if (_referringNPI != value)
                {
                    _referringNPI = value;
                    OnPropertyChanged("ReferringNPI");
                }
            }
        }
    
        private string _consultingNPI;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConsultingNPI
        {
            get
            {
                return _consultingNPI;
            }
            set
            {
                if (_consultingNPI != value)
                {
                    _consultingNPI = value;
                    OnPropertyChanged("ConsultingNPI");
                }
            }
        }
    
        // Plain code string; nothing here checks it against a list.
        private string _serviceCode;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ServiceCode
        {
            get
            {
                return _serviceCode;
            }
            set
            {
                if (_serviceCode != value)
                {
                    _serviceCode = value;
                    OnPropertyChanged("ServiceCode");
                }
            }
        }
    
        private string _temporaryLocation;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemporaryLocation
        {
            get
            {
                return _temporaryLocation;
            }
            set
            {
                if (_temporaryLocation != value)
                {
                    _temporaryLocation = value;
                    OnPropertyChanged("TemporaryLocation");
                }
            }
        }
    
        // HL7 and RawData are free text stored as given and serialized with the rest; no parsing
        // happens in this class.
        private string _hL7;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HL7
        {
            get
            {
                return _hL7;
            }
            set
            {
                if (_hL7 != value)
                {
                    _hL7 = value;
                    OnPropertyChanged("HL7");
                }
            }
        }
    
        private string _rawData;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RawData
        {
            get
            {
                return _rawData;
            }
            set
            {
                if (_rawData != value)
                {
                    _rawData = value;
                    OnPropertyChanged("RawData");
                }
            }
        }
    
        // ModifiedBy and LastModified are not filled in by any setter or by OnPropertyChanged;
        // callers must set them when they change a record.
        private string _modifiedBy;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
    
        private global::System.DateTime _lastModified;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
    
        // Plain int with no reference property or key check in this class.
        private int _statusID;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }

        #endregion
    
        #region Navigation Properties
    
        // Reference to one Country; its key lives in CountryID, and its setter keeps both sides of
        // the relationship in step through FixupCountry.
        private Country _country;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Country Country
        {
            get
            {
                return _country;
            }
            set
            {
                // Reference comparison, so assigning the same object again does nothing. This
                // check also stops recursion if Country's Patients handler sets this property back
                // to the same object.
                if (!ReferenceEquals(_country, value))
                {
                    // The old reference is captured before the field changes so the fixup can
                    // remove this patient from the old country's Patients and record it as the
                    // original value.
                    var previousValue = _country;
                    _country = value;
                    // Runs after the field is set because FixupCountry reads Country to find the
                    // new side and copy its key.
                    FixupCountry(previousValue);
                    // Raises PropertyChanged without touching the tracker state; the state changes
                    // only if the fixup altered CountryID through its setter.
                    OnNavigationPropertyChanged("Country");
                }
            }
        }
    
        // Child collection; its CollectionChanged handler FixupDocuments sets each document's
        // Patient and records additions and removals.
        private TrackableCollection<Document> _documents;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Document> Documents
        {
            get
            {
                // Created on first read and hooked to FixupDocuments at once, so the getter never
                // returns null and items added to the new collection are fixed up. Setting the
                // property to null leaves it unhooked until the next read creates a fresh empty
                // one.
                if (_documents == null)
                {
                    _documents = new TrackableCollection<Document>();
                    _documents.CollectionChanged += FixupDocuments;
                }
                return _documents;
            }
            set
            {
                // Assigning the same collection instance is a no-op, so it never throws in that
                // case even with tracking on.
                if (!ReferenceEquals(_documents, value))
                {
                    // Swapping the whole collection is allowed only while tracking is off, because
                    // the swap raises no per-item events and would leave additions and removals
                    // unrecorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Unhooks the old collection so later changes to it no longer reach this
                    // patient's fixup.
                    if (_documents != null)
                    {
                        _documents.CollectionChanged -= FixupDocuments;
                    }
                    _documents = value;
                    // Hooks the new collection; items already in it are not passed to
                    // FixupDocuments, so their Patient is not set by this assignment.
                    if (_documents != null)
                    {
                        _documents.CollectionChanged += FixupDocuments;
                    }
                    OnNavigationPropertyChanged("Documents");
                }
            }
        }
    
        // Same pattern as Documents: lazily created, hooked to FixupDrugPreparations, replaceable
        // only with tracking off.
        private TrackableCollection<DrugPreparation> _drugPreparations;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DrugPreparation> DrugPreparations
        {
            get
            {
                if (_drugPreparations == null)
                {
                    _drugPreparations = new TrackableCollection<DrugPreparation>();
                    _drugPreparations.CollectionChanged += FixupDrugPreparations;
                }
                return _drugPreparations;
            }
            set
            {
                if (!ReferenceEquals(_drugPreparations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged -= FixupDrugPreparations;
                    }
                    _drugPreparations = value;
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged += FixupDrugPreparations;
                    }
                    OnNavigationPropertyChanged("DrugPreparations");
                }
            }
        }
    
        // Reference whose key is EthnicGroupID; FixupEthnicGroup keeps the key and the group's
        // Patients list in step.
        private EthnicGroup _ethnicGroup;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EthnicGroup EthnicGroup
        {
            get
            {
                return _ethnicGroup;
            }
            set
            {
                if (!ReferenceEquals(_ethnicGroup, value))
                {
                    var previousValue = _ethnicGroup;
                    _ethnicGroup = value;
                    FixupEthnicGroup(previousValue);
                    OnNavigationPropertyChanged("EthnicGroup");
                }
            }
        }
    
        // Reference whose key FacilityID is non-nullable, so setting this to null detaches the
        // patient from the old facility's Patients but leaves FacilityID as it was.
        private Facility _facility;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Facility Facility
        {
            get
            {
                return _facility;
            }
            set
            {
                if (!ReferenceEquals(_facility, value))
                {
                    var previousValue = _facility;
                    _facility = value;
                    FixupFacility(previousValue);
                    OnNavigationPropertyChanged("Facility");
                }
            }
        }
    
        // Child collection hooked to FixupForeignDataSets; follows the same swap and lazy creation
        // rules as Documents.
        private TrackableCollection<ForeignDataSet> _foreignDataSets;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<ForeignDataSet> ForeignDataSets
        {
            get
            {
                if (_foreignDataSets == null)
                {
                    _foreignDataSets = new TrackableCollection<ForeignDataSet>();
                    _foreignDataSets.CollectionChanged += FixupForeignDataSets;
                }
                return _foreignDataSets;
            }
            set
            {
                if (!ReferenceEquals(_foreignDataSets, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_foreignDataSets != null)
                    {
                        _foreignDataSets.CollectionChanged -= FixupForeignDataSets;
                    }
                    _foreignDataSets = value;
                    if (_foreignDataSets != null)
                    {
                        _foreignDataSets.CollectionChanged += FixupForeignDataSets;
                    }
                    OnNavigationPropertyChanged("ForeignDataSets");
                }
            }
        }
    
        // Reference whose key is GenderID; like Facility, removing it keeps the old key because
        // GenderID cannot be null.
        private Gender _gender;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Gender Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                if (!ReferenceEquals(_gender, value))
                {
                    var previousValue = _gender;
                    _gender = value;
                    FixupGender(previousValue);
                    OnNavigationPropertyChanged("Gender");
                }
            }
        }
    
        // Reference whose key is PrimaryLanguageID; the fixup copies Language.LanguageID into that
        // differently named field.
        private Language _language;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Language Language
        {
            get
            {
                return _language;
            }
            set
            {
                if (!ReferenceEquals(_language, value))
                {
                    var previousValue = _language;
                    _language = value;
                    FixupLanguage(previousValue);
                    OnNavigationPropertyChanged("Language");
                }
            }
        }
    
        // Reference whose key is MaritalStatusID; the type and property keep the name MaritalStatu
        // throughout, including the original-value entry.
        private MaritalStatu _maritalStatu;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MaritalStatu MaritalStatu
        {
            get
            {
                return _maritalStatu;
            }
            set
            {
                if (!ReferenceEquals(_maritalStatu, value))
                {
                    var previousValue = _maritalStatu;
                    _maritalStatu = value;
                    FixupMaritalStatu(previousValue);
                    OnNavigationPropertyChanged("MaritalStatu");
                }
            }
        }
    
        // Reference whose key is NationalityID; set to null, its fixup also sets NationalityID to
        // null.
        private Nationality _nationality;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nationality Nationality
        {
            get
            {
                return _nationality;
            }
            set
            {
                if (!ReferenceEquals(_nationality, value))
                {
                    var previousValue = _nationality;
                    _nationality = value;
                    FixupNationality(previousValue);
                    OnNavigationPropertyChanged("Nationality");
                }
            }
        }
    
        // Child collection hooked to FixupPt_NextOfKins; each added item gets this patient as its
        // Patient.
        private TrackableCollection<Pt_NextOfKins> _pt_NextOfKins;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_NextOfKins> Pt_NextOfKins
        {
            get
            {
                if (_pt_NextOfKins == null)
                {
                    _pt_NextOfKins = new TrackableCollection<Pt_NextOfKins>();
                    _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                }
                return _pt_NextOfKins;
            }
            set
            {
                if (!ReferenceEquals(_pt_NextOfKins, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_NextOfKins != null)
                    {
                        _pt_NextOfKins.CollectionChanged -= FixupPt_NextOfKins;
                    }
                    _pt_NextOfKins = value;
                    if (_pt_NextOfKins != null)
                    {
                        _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                    }
                    OnNavigationPropertyChanged("Pt_NextOfKins");
                }
            }
        }
    
        // Single Race reference paired with RaceID, separate from the Pt_Races collection below.
        private Race _race;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Race Race
        {
            get
            {
                return _race;
            }
            set
            {
                if (!ReferenceEquals(_race, value))
                {
                    var previousValue = _race;
                    _race = value;
                    FixupRace(previousValue);
                    OnNavigationPropertyChanged("Race");
                }
            }
        }
    
        // Reference whose key is ReligionID.
        private Religion _religion;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Religion Religion
        {
            get
            {
                return _religion;
            }
            set
            {
                if (!ReferenceEquals(_religion, value))
                {
                    var previousValue = _religion;
                    _religion = value;
                    FixupReligion(previousValue);
                    OnNavigationPropertyChanged("Religion");
                }
            }
        }
    
        // Reference whose key is USStateID; the fixup copies USStateCode.USStateID into it.
        private USStateCode _uSStateCode;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public USStateCode USStateCode
        {
            get
            {
                return _uSStateCode;
            }
            set
            {
                if (!ReferenceEquals(_uSStateCode, value))
                {
                    var previousValue = _uSStateCode;
                    _uSStateCode = value;
                    FixupUSStateCode(previousValue);
                    OnNavigationPropertyChanged("USStateCode");
                }
            }
        }
    
        // Child collection of visits hooked to FixupPatientVisits.
        private TrackableCollection<PatientVisit> _patientVisits;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<PatientVisit> PatientVisits
        {
            get
            {
                if (_patientVisits == null)
                {
                    _patientVisits = new TrackableCollection<PatientVisit>();
                    _patientVisits.CollectionChanged += FixupPatientVisits;
                }
                return _patientVisits;
            }
            set
            {
                if (!ReferenceEquals(_patientVisits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged -= FixupPatientVisits;
                    }
                    _patientVisits = value;
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged += FixupPatientVisits;
                    }
                    OnNavigationPropertyChanged("PatientVisits");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Accounts.
        private TrackableCollection<Pt_Accounts> _pt_Accounts;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Accounts> Pt_Accounts
        {
            get
            {
                if (_pt_Accounts == null)
                {
                    _pt_Accounts = new TrackableCollection<Pt_Accounts>();
                    _pt_Accounts.CollectionChanged += FixupPt_Accounts;
                }
                return _pt_Accounts;
            }
            set
            {
                if (!ReferenceEquals(_pt_Accounts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Accounts != null)
                    {
                        _pt_Accounts.CollectionChanged -= FixupPt_Accounts;
                    }
                    _pt_Accounts = value;
                    if (_pt_Accounts != null)
                    {
                        _pt_Accounts.CollectionChanged += FixupPt_Accounts;
                    }
                    OnNavigationPropertyChanged("Pt_Accounts");
                }
            }
        }
    
        // Child collection that GetPatient loads through the Pt_Allergies include path; handled by
        // FixupPt_Allergies.
        private TrackableCollection<Pt_Allergies> _pt_Allergies;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Allergies> Pt_Allergies
        {
            get
            {
                if (_pt_Allergies == null)
                {
                    _pt_Allergies = new TrackableCollection<Pt_Allergies>();
                    _pt_Allergies.CollectionChanged += FixupPt_Allergies;
                }
                return _pt_Allergies;
            }
            set
            {
                if (!ReferenceEquals(_pt_Allergies, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Allergies != null)
                    {
                        _pt_Allergies.CollectionChanged -= FixupPt_Allergies;
                    }
                    _pt_Allergies = value;
                    if (_pt_Allergies != null)
                    {
                        _pt_Allergies.CollectionChanged += FixupPt_Allergies;
                    }
                    OnNavigationPropertyChanged("Pt_Allergies");
                }
            }
        }
    
        // A second document collection, separate from Documents, with its own handler
        // FixupPt_Documents and its own name in the tracker records.
        private TrackableCollection<Pt_Documents> _pt_Documents;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Documents> Pt_Documents
        {
            get
            {
                if (_pt_Documents == null)
                {
                    _pt_Documents = new TrackableCollection<Pt_Documents>();
                    _pt_Documents.CollectionChanged += FixupPt_Documents;
                }
                return _pt_Documents;
            }
            set
            {
                if (!ReferenceEquals(_pt_Documents, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Documents != null)
                    {
                        _pt_Documents.CollectionChanged -= FixupPt_Documents;
                    }
                    _pt_Documents = value;
                    if (_pt_Documents != null)
                    {
                        _pt_Documents.CollectionChanged += FixupPt_Documents;
                    }
                    OnNavigationPropertyChanged("Pt_Documents");
                }
            }
        }
    
        // Child collection hooked to FixupPt_DrugInteractionAlerts.
        private TrackableCollection<Pt_DrugInteractionAlerts> _pt_DrugInteractionAlerts;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_DrugInteractionAlerts> Pt_DrugInteractionAlerts
        {
            get
            {
                if (_pt_DrugInteractionAlerts == null)
                {
                    _pt_DrugInteractionAlerts = new TrackableCollection<Pt_DrugInteractionAlerts>();
                    _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                }
                return _pt_DrugInteractionAlerts;
            }
            set
            {
                if (!ReferenceEquals(_pt_DrugInteractionAlerts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged -= FixupPt_DrugInteractionAlerts;
                    }
                    _pt_DrugInteractionAlerts = value;
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                    }
                    OnNavigationPropertyChanged("Pt_DrugInteractionAlerts");
                }
            }
        }
    
        // Child collection that GetPatient loads eagerly; FixupPt_Entries handles its changes.
        private TrackableCollection<Pt_Entries> _pt_Entries;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Entries> Pt_Entries
        {
            get
            {
                if (_pt_Entries == null)
                {
                    _pt_Entries = new TrackableCollection<Pt_Entries>();
                    _pt_Entries.CollectionChanged += FixupPt_Entries;
                }
                return _pt_Entries;
            }
            set
            {
                if (!ReferenceEquals(_pt_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Entries != null)
                    {
                        _pt_Entries.CollectionChanged -= FixupPt_Entries;
                    }
                    _pt_Entries = value;
                    if (_pt_Entries != null)
                    {
                        _pt_Entries.CollectionChanged += FixupPt_Entries;
                    }
                    OnNavigationPropertyChanged("Pt_Entries");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Foreigns, separate from ForeignDataSets.
        private TrackableCollection<Pt_Foreigns> _pt_Foreigns;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Foreigns> Pt_Foreigns
        {
            get
            {
                if (_pt_Foreigns == null)
                {
                    _pt_Foreigns = new TrackableCollection<Pt_Foreigns>();
                    _pt_Foreigns.CollectionChanged += FixupPt_Foreigns;
                }
                return _pt_Foreigns;
            }
            set
            {
                if (!ReferenceEquals(_pt_Foreigns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Foreigns != null)
                    {
                        _pt_Foreigns.CollectionChanged -= FixupPt_Foreigns;
                    }
                    _pt_Foreigns = value;
                    if (_pt_Foreigns != null)
                    {
                        _pt_Foreigns.CollectionChanged += FixupPt_Foreigns;
                    }
                    OnNavigationPropertyChanged("Pt_Foreigns");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Guarantors.
        private TrackableCollection<Pt_Guarantors> _pt_Guarantors;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Guarantors> Pt_Guarantors
        {
            get
            {
                if (_pt_Guarantors == null)
                {
                    _pt_Guarantors = new TrackableCollection<Pt_Guarantors>();
                    _pt_Guarantors.CollectionChanged += FixupPt_Guarantors;
                }
                return _pt_Guarantors;
            }
            set
            {
                if (!ReferenceEquals(_pt_Guarantors, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Guarantors != null)
                    {
                        _pt_Guarantors.CollectionChanged -= FixupPt_Guarantors;
                    }
                    _pt_Guarantors = value;
                    if (_pt_Guarantors != null)
                    {
                        _pt_Guarantors.CollectionChanged += FixupPt_Guarantors;
                    }
                    OnNavigationPropertyChanged("Pt_Guarantors");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Insurances.
        private TrackableCollection<Pt_Insurances> _pt_Insurances;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Insurances> Pt_Insurances
        {
            get
            {
                if (_pt_Insurances == null)
                {
                    _pt_Insurances = new TrackableCollection<Pt_Insurances>();
                    _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                }
                return _pt_Insurances;
            }
            set
            {
                if (!ReferenceEquals(_pt_Insurances, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged -= FixupPt_Insurances;
                    }
                    _pt_Insurances = value;
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                    }
                    OnNavigationPropertyChanged("Pt_Insurances");
                }
            }
        }
    
        // Child collection that GetPatient loads eagerly; handled by FixupPt_Medications.
        private TrackableCollection<Pt_Medications> _pt_Medications;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
                    _pt_Medications = new TrackableCollection<Pt_Medications>();
                    _pt_Medications.CollectionChanged += FixupPt_Medications;
                }
                return _pt_Medications;
            }
            set
            {
                if (!ReferenceEquals(_pt_Medications, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged -= FixupPt_Medications;
                    }
                    _pt_Medications = value;
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged += FixupPt_Medications;
                    }
                    OnNavigationPropertyChanged("Pt_Medications");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Orders; GetPatient does not include it.
        private TrackableCollection<Pt_Orders> _pt_Orders;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Orders> Pt_Orders
        {
            get
            {
                if (_pt_Orders == null)
                {
                    _pt_Orders = new TrackableCollection<Pt_Orders>();
                    _pt_Orders.CollectionChanged += FixupPt_Orders;
                }
                return _pt_Orders;
            }
            set
            {
                if (!ReferenceEquals(_pt_Orders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged -= FixupPt_Orders;
                    }
                    _pt_Orders = value;
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged += FixupPt_Orders;
                    }
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Printouts.
        private TrackableCollection<Pt_Printouts> _pt_Printouts;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Printouts> Pt_Printouts
        {
            get
            {
                if (_pt_Printouts == null)
                {
                    _pt_Printouts = new TrackableCollection<Pt_Printouts>();
                    _pt_Printouts.CollectionChanged += FixupPt_Printouts;
                }
                return _pt_Printouts;
            }
            set
            {
                if (!ReferenceEquals(_pt_Printouts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Printouts != null)
                    {
                        _pt_Printouts.CollectionChanged -= FixupPt_Printouts;
                    }
                    _pt_Printouts = value;
                    if (_pt_Printouts != null)
                    {
                        _pt_Printouts.CollectionChanged += FixupPt_Printouts;
                    }
                    OnNavigationPropertyChanged("Pt_Printouts");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Problems.
        private TrackableCollection<Pt_Problems> _pt_Problems;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Problems> Pt_Problems
        {
            get
            {
                if (_pt_Problems == null)
                {
                    _pt_Problems = new TrackableCollection<Pt_Problems>();
                    _pt_Problems.CollectionChanged += FixupPt_Problems;
                }
                return _pt_Problems;
            }
            set
            {
                if (!ReferenceEquals(_pt_Problems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Problems != null)
                    {
                        _pt_Problems.CollectionChanged -= FixupPt_Problems;
                    }
                    _pt_Problems = value;
                    if (_pt_Problems != null)
                    {
                        _pt_Problems.CollectionChanged += FixupPt_Problems;
                    }
                    OnNavigationPropertyChanged("Pt_Problems");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Procedures.
        private TrackableCollection<Pt_Procedures> _pt_Procedures;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Procedures> Pt_Procedures
        {
            get
            {
                if (_pt_Procedures == null)
                {
                    _pt_Procedures = new TrackableCollection<Pt_Procedures>();
                    _pt_Procedures.CollectionChanged += FixupPt_Procedures;
                }
                return _pt_Procedures;
            }
            set
            {
                if (!ReferenceEquals(_pt_Procedures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Procedures != null)
                    {
                        _pt_Procedures.CollectionChanged -= FixupPt_Procedures;
                    }
                    _pt_Procedures = value;
                    if (_pt_Procedures != null)
                    {
                        _pt_Procedures.CollectionChanged += FixupPt_Procedures;
                    }
                    OnNavigationPropertyChanged("Pt_Procedures");
                }
            }
        }
    
        // Child collection that GetPatient loads eagerly; handled by FixupPt_VitalSigns.
        private TrackableCollection<Pt_VitalSigns> _pt_VitalSigns;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_VitalSigns> Pt_VitalSigns
        {
            get
            {
                if (_pt_VitalSigns == null)
                {
                    _pt_VitalSigns = new TrackableCollection<Pt_VitalSigns>();
                    _pt_VitalSigns.CollectionChanged += FixupPt_VitalSigns;
                }
                return _pt_VitalSigns;
            }
            set
            {
                if (!ReferenceEquals(_pt_VitalSigns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_VitalSigns != null)
                    {
                        _pt_VitalSigns.CollectionChanged -= FixupPt_VitalSigns;
                    }
                    _pt_VitalSigns = value;
                    if (_pt_VitalSigns != null)
                    {
                        _pt_VitalSigns.CollectionChanged += FixupPt_VitalSigns;
                    }
                    OnNavigationPropertyChanged("Pt_VitalSigns");
                }
            }
        }
    
        // Child collection hooked to FixupPt_Checklists.
        private TrackableCollection<Pt_Checklists> _pt_Checklists;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Checklists> Pt_Checklists
        {
            get
            {
                if (_pt_Checklists == null)
                {
                    _pt_Checklists = new TrackableCollection<Pt_Checklists>();
                    _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                }
                return _pt_Checklists;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged -= FixupPt_Checklists;
                    }
                    _pt_Checklists = value;
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                    }
                    OnNavigationPropertyChanged("Pt_Checklists");
                }
            }
        }
    
        // Child collection hooked to FixupPv_Entries, distinct from Pt_Entries in both type and
        // tracker name.
        private TrackableCollection<Pv_Entries> _pv_Entries;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pv_Entries> Pv_Entries
        {
            get
            {
                if (_pv_Entries == null)
                {
                    _pv_Entries = new TrackableCollection<Pv_Entries>();
                    _pv_Entries.CollectionChanged += FixupPv_Entries;
                }
                return _pv_Entries;
            }
            set
            {
                if (!ReferenceEquals(_pv_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_Entries != null)
                    {
                        _pv_Entries.CollectionChanged -= FixupPv_Entries;
                    }
                    _pv_Entries = value;
                    if (_pv_Entries != null)
                    {
                        _pv_Entries.CollectionChanged += FixupPv_Entries;
                    }
                    OnNavigationPropertyChanged("Pv_Entries");
                }
            }
        }
    
        // Child collection hooked to FixupPv_NegProblems.
        private TrackableCollection<Pv_NegProblems> _pv_NegProblems;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pv_NegProblems> Pv_NegProblems
        {
            get
            {
                if (_pv_NegProblems == null)
                {
                    _pv_NegProblems = new TrackableCollection<Pv_NegProblems>();
                    _pv_NegProblems.CollectionChanged += FixupPv_NegProblems;
                }
                return _pv_NegProblems;
            }
            set
            {
                if (!ReferenceEquals(_pv_NegProblems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_NegProblems != null)
                    {
                        _pv_NegProblems.CollectionChanged -= FixupPv_NegProblems;
                    }
                    _pv_NegProblems = value;
                    if (_pv_NegProblems != null)
                    {
                        _pv_NegProblems.CollectionChanged += FixupPv_NegProblems;
                    }
                    OnNavigationPropertyChanged("Pv_NegProblems");
                }
            }
        }
    
        // Collection form of race data, hooked to FixupPt_Races, independent of the single Race
        // reference and RaceID.
        private TrackableCollection<Pt_Races> _pt_Races;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Races> Pt_Races
        {
            get
            {
                if (_pt_Races == null)
                {
                    _pt_Races = new TrackableCollection<Pt_Races>();
                    _pt_Races.CollectionChanged += FixupPt_Races;
                }
                return _pt_Races;
            }
            set
            {
                if (!ReferenceEquals(_pt_Races, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Races != null)
                    {
                        _pt_Races.CollectionChanged -= FixupPt_Races;
                    }
                    _pt_Races = value;
                    if (_pt_Races != null)
                    {
                        _pt_Races.CollectionChanged += FixupPt_Races;
                    }
                    OnNavigationPropertyChanged("Pt_Races");
                }
            }
        }
    
        // Last child collection, hooked to FixupPt_Vaccinations; it is also the last one emptied
        // by ClearNavigationProperties.
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged -= FixupPt_Vaccinations;
                    }
                    _pt_Vaccinations = value;
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations");
                }
            }
        }

        #endregion
    
        #region Change Tracking
    
        #region INotifyPropertyChanged

        // Called by every scalar setter after the new value is stored. Added and Deleted are left
        // alone so a new object stays Added and a deleted one stays Deleted; any other state,
        // including Unchanged, becomes Modified. This happens whether or not ChangeTrackingEnabled
        // is set, since no check of it is made here.
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Listeners are optional; with none attached only the state update above takes effect.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        // Used by navigation setters; it raises the same event but leaves the tracker state as it
        // is, so a reference or collection swap marks the object Modified only through any key
        // setter its fixup calls.
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        // Explicit interface event: handlers can attach only through an INotifyPropertyChanged
        // reference, and both add and remove are passed straight to the private event below.
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        // The handler list is not a data member, so listeners are not carried across serialization
        // and must be attached again on the copy.
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    
        #endregion
    
        #region ChangeTracking
    
        // Breaks every relationship this patient holds: each reference is set to null and each
        // collection emptied, so the fixups remove this patient from lookup objects' Patients
        // lists and clear Patient on children that still point here. HandleObjectStateChanging
        // calls it when the state is about to become Deleted.
        protected virtual void ClearNavigationProperties()
        {
            this.Country = null;
            Documents.Clear();
            DrugPreparations.Clear();
            this.EthnicGroup = null;
            // Facility and Gender have non-nullable keys, so after these two lines FacilityID and
            // GenderID keep their old values while the nullable keys such as CountryID are set to
            // null by their fixups.
            this.Facility = null;
            ForeignDataSets.Clear();
            this.Gender = null;
            this.Language = null;
            this.MaritalStatu = null;
            this.Nationality = null;
            this.Pt_NextOfKins.Clear();
            this.Race = null;
            this.Religion = null;
            this.USStateCode = null;
            // Reading each collection property creates it if it was never used, so clearing always
            // has a collection to work on; an empty one simply has nothing to detach.
            PatientVisits.Clear();
            this.Pt_Accounts.Clear();
            this.Pt_Allergies.Clear();
            this.Pt_Documents.Clear();
            this.Pt_DrugInteractionAlerts.Clear();
            this.Pt_Entries.Clear();
            this.Pt_Foreigns.Clear();
            this.Pt_Guarantors.Clear();
            this.Pt_Insurances.Clear();
            this.Pt_Medications.Clear();
            this.Pt_Orders.Clear();
            this.Pt_Printouts.Clear();
            this.Pt_Problems.Clear();
            this.Pt_Procedures.Clear();
            this.Pt_VitalSigns.Clear();
            this.Pt_Checklists.Clear();
            this.Pv_Entries.Clear();
            this.Pv_NegProblems.Clear();
            this.Pt_Races.Clear();
            this.Pt_Vaccinations.Clear();
        }
        // Holds this patient's state, original values and collection change records; it is a data
        // member, so the tracking data travels with the object through serialization.
        private ObjectChangeTracker _changeTracker;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first read and subscribed to state changes at once, so the Deleted
                // handling below is in place before any state change.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // A replacement tracker takes over the subscription: the old one is unhooked so its
            // state changes no longer clear this patient's navigation, and the new one is hooked.
            // Setting the same instance unhooks and rehooks it, leaving one subscription; setting
            // null drops it until the getter creates a fresh tracker.
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        // Reacts only to a move into Deleted, and runs before the state actually changes, so
        // relationships are broken while the object is not yet Deleted.
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        // True only between the OnDeserializing and OnDeserialized callbacks; every fixup and
        // every key setter's reference check reads it.
        protected bool IsDeserializing { get; private set; }

        // The serializer calls this before reading any member, so every property setter and
        // collection handler runs with fixups switched off while data arrives.
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }

        // The serializer calls this after all members are read. Fixups did not run during reading,
        // so the object graph stays exactly as serialized, and tracking is turned on from here.
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Because tracking starts only now, setting members during deserialization recorded no
            // original values and no collection changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        // Keeps the Country reference, the country's Patients list and CountryID in step. The
        // skipKeys flag, when true, stops CountryID from being set to null as the reference goes
        // away; every call shown here passes only previousValue, so the default false applies and
        // CountryID is set to null.
        private void FixupCountry(Country previousValue, bool skipKeys = false)
        {
            // During deserialization both sides of the relationship arrive from the stream, so
            // nothing is adjusted.
            if (IsDeserializing)
            {
                return;
            }

            // Contains before Remove avoids asking an old country to drop a patient it no longer
            // lists.
            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            // The Contains check stops the patient from being listed twice on the new country.
            if (Country != null)
            {
                if (!Country.Patients.Contains(this))
                {
                    Country.Patients.Add(this);
                }
                // This assignment goes through the CountryID setter; since Country.CountryID
                // equals the value, that setter keeps the reference and calls OnPropertyChanged
                // only if the key actually changed.
                CountryID = Country.CountryID;
            }
            else if(!skipKeys)
            {
                // With no country and skipKeys false, the key is cleared as well. Example: Country
                // set from an object holding 7 to null, so the patient leaves that object's
                // Patients and CountryID goes from 7 to null.
                CountryID = null;
            }

            // The reference bookkeeping and StartTracking below happen only once tracking is on;
            // with tracking off the fixup still updates the lists and the key.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the current reference, the change has been
                // undone. Example: Country goes from A to B (A recorded as original) and back to
                // A, so the entry for Country is removed instead of recording B.
                if (ChangeTracker.OriginalValues.ContainsKey("Country")
                    && ChangeTracker.OriginalValues["Country"] == Country)
                {
                    ChangeTracker.OriginalValues.Remove("Country");
                }
                else
                {
                    // Otherwise the reference held before this change is passed to the tracker
                    // under the property name.
                    ChangeTracker.RecordOriginalValue("Country", previousValue);
                }
                // A country newly linked to a tracked patient is made to track too, so its own
                // changes are recorded.
                if (Country != null && !Country.ChangeTracker.ChangeTrackingEnabled)
                {
                    Country.StartTracking();
                }
            }
        }
        // Runs for every change to Documents. New items are pointed at this patient and, with
        // tracking on, recorded as additions; removed items are released from this patient and,
        // with tracking on, recorded as removals. Both lists are read from the event, so a replace
        // event handles its incoming and outgoing items in one pass.
        private void FixupDocuments(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Suppressed during deserialization so incoming collections keep the links they were
            // serialized with.
            if (IsDeserializing)
            {
                return;
            }

            // NewItems is null for events that add nothing, such as a pure removal.
            if (e.NewItems != null)
            {
                foreach (Document item in e.NewItems)
                {
                    // Set whether or not tracking is on, so the child's own Patient reference
                    // matches this collection.
                    item.Patient = this;
                    // Only with tracking on is the child made to track and the addition recorded;
                    // with tracking off the link above is the only effect.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The name string is the key the tracker files the change under and must
                        // stay equal to the collection property's name.
                        ChangeTracker.RecordAdditionToCollectionProperties("Documents", item);
                    }
                }
            }
            // OldItems is null for events that remove nothing, such as a plain Add.
            if (e.OldItems != null)
            {
                foreach (Document item in e.OldItems)
                {
                    // A document already moved to another patient still points at that patient, so
                    // it is left alone; only one still pointing here has its Patient cleared.
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    // Recorded as a removal under the Documents name even when the item had
                    // already moved elsewhere.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Documents", item);
                    }
                }
            }
        }
        // Same per-item steps as FixupDocuments for DrugPreparations, with tracker records filed
        // under the DrugPreparations name.
        private void FixupDrugPreparations(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugPreparation item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugPreparations", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (DrugPreparation item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugPreparations", item);
                    }
                }
            }
        }
        // Same steps as FixupCountry for the ethnic group: detach from the old group, attach to
        // the new one, copy or clear EthnicGroupID, then adjust the recorded original.
        private void FixupEthnicGroup(EthnicGroup previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (EthnicGroup != null)
            {
                if (!EthnicGroup.Patients.Contains(this))
                {
                    EthnicGroup.Patients.Add(this);
                }
                EthnicGroupID = EthnicGroup.EthnicGroupID;
            }
            else if(!skipKeys)
            {
                // Reached when EthnicGroup has been set to null and skipKeys is false; the key
                // follows the reference to null.
                EthnicGroupID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A return to the reference recorded as original removes that record, so an undone
                // change leaves nothing behind.
                if (ChangeTracker.OriginalValues.ContainsKey("EthnicGroup")
                    && ChangeTracker.OriginalValues["EthnicGroup"] == EthnicGroup)
                {
                    ChangeTracker.OriginalValues.Remove("EthnicGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EthnicGroup", previousValue);
                }
                if (EthnicGroup != null && !EthnicGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    EthnicGroup.StartTracking();
                }
            }
        }
        // Like FixupCountry but with no skipKeys parameter and no branch for a null facility,
        // because FacilityID cannot hold null; removing the facility changes the lists and tracker
        // records but not the key.
        private void FixupFacility(Facility previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Facility != null)
            {
                if (!Facility.Patients.Contains(this))
                {
                    Facility.Patients.Add(this);
                }
                // Copies the facility's key through the FacilityID setter; since the values now
                // match, that setter keeps the Facility reference.
                FacilityID = Facility.FacilityID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Facility")
                    && ChangeTracker.OriginalValues["Facility"] == Facility)
                {
                    ChangeTracker.OriginalValues.Remove("Facility");
                }
                else
                {
                    // The old facility, null on first assignment, is passed to the tracker as the
                    // original value.
                    ChangeTracker.RecordOriginalValue("Facility", previousValue);
                }
                if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
                {
                    Facility.StartTracking();
                }
            }
        }
        // Handles ForeignDataSets changes with the same steps as FixupDocuments, filing tracker
        // records under the ForeignDataSets name.
        private void FixupForeignDataSets(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ForeignDataSet item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ForeignDataSets", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ForeignDataSet item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ForeignDataSets", item);
                    }
                }
            }
        }
        // Like FixupFacility: no skipKeys and no null branch, so clearing Gender leaves GenderID
        // unchanged while the old gender's Patients list loses this patient.
        private void FixupGender(Gender previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Gender != null)
            {
                if (!Gender.Patients.Contains(this))
                {
                    Gender.Patients.Add(this);
                }
                // Goes through the GenderID setter, which compares the new value with
                // Gender.GenderID and so keeps the reference.
                GenderID = Gender.GenderID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Gender")
                    && ChangeTracker.OriginalValues["Gender"] == Gender)
                {
                    ChangeTracker.OriginalValues.Remove("Gender");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Gender", previousValue);
                }
                if (Gender != null && !Gender.ChangeTracker.ChangeTrackingEnabled)
                {
                    Gender.StartTracking();
                }
            }
        }
        // Keeps the Language reference in step with PrimaryLanguageID, the one key in this class
        // whose name does not match its reference's key name.
        private void FixupLanguage(Language previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Language != null)
            {
                if (!Language.Patients.Contains(this))
                {
                    Language.Patients.Add(this);
                }
                // Copies LanguageID into PrimaryLanguageID; the PrimaryLanguageID setter then sees
                // Language.LanguageID equal to the value and keeps the reference.
                PrimaryLanguageID = Language.LanguageID;
            }
            else if(!skipKeys)
            {
                // Clearing the language clears PrimaryLanguageID too unless skipKeys is true.
                PrimaryLanguageID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Language")
                    && ChangeTracker.OriginalValues["Language"] == Language)
                {
                    ChangeTracker.OriginalValues.Remove("Language");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Language", previousValue);
                }
                if (Language != null && !Language.ChangeTracker.ChangeTrackingEnabled)
                {
                    Language.StartTracking();
                }
            }
        }
        // Keeps MaritalStatu, its Patients list and MaritalStatusID in step, with tracker records
        // under the MaritalStatu name.
        private void FixupMaritalStatu(MaritalStatu previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (MaritalStatu != null)
            {
                if (!MaritalStatu.Patients.Contains(this))
                {
                    MaritalStatu.Patients.Add(this);
                }
                MaritalStatusID = MaritalStatu.MaritalStatusID;
            }
            else if(!skipKeys)
            {
                // With the reference gone and skipKeys false, MaritalStatusID becomes null; its
                // setter then finds no reference to compare against.
                MaritalStatusID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MaritalStatu")
                    && ChangeTracker.OriginalValues["MaritalStatu"] == MaritalStatu)
                {
                    ChangeTracker.OriginalValues.Remove("MaritalStatu");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MaritalStatu", previousValue);
                }
                if (MaritalStatu != null && !MaritalStatu.ChangeTracker.ChangeTrackingEnabled)
                {
                    MaritalStatu.StartTracking();
                }
            }
        }
        // Same steps for Nationality and NationalityID.
        private void FixupNationality(Nationality previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Nationality != null)
            {
                if (!Nationality.Patients.Contains(this))
                {
                    Nationality.Patients.Add(this);
                }
                NationalityID = Nationality.NationalityID;
            }
            else if(!skipKeys)
            {
                NationalityID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Nationality")
                    && ChangeTracker.OriginalValues["Nationality"] == Nationality)
                {
                    ChangeTracker.OriginalValues.Remove("Nationality");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Nationality", previousValue);
                }
                // A newly linked nationality that is not yet tracking is started so its later
                // changes are recorded.
                if (Nationality != null && !Nationality.ChangeTracker.ChangeTrackingEnabled)
                {
                    Nationality.StartTracking();
                }
            }
        }
        // Handles Pt_NextOfKins changes: new items point at this patient, removed ones still
        // pointing here are released, and tracker records are filed under Pt_NextOfKins.
        private void FixupPt_NextOfKins(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_NextOfKins item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_NextOfKins", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_NextOfKins item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_NextOfKins", item);
                    }
                }
            }
        }
        // Same steps for the single Race reference and RaceID; the Pt_Races collection is not
        // touched here.
        private void FixupRace(Race previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Race != null)
            {
                if (!Race.Patients.Contains(this))
                {
                    Race.Patients.Add(this);
                }
                // Copies the race's key through the RaceID setter, which keeps the reference since
                // the values match.
                RaceID = Race.RaceID;
            }
            else if(!skipKeys)
            {
                RaceID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Race")
                    && ChangeTracker.OriginalValues["Race"] == Race)
                {
                    ChangeTracker.OriginalValues.Remove("Race");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Race", previousValue);
                }
                if (Race != null && !Race.ChangeTracker.ChangeTrackingEnabled)
                {
                    Race.StartTracking();
                }
            }
        }
        // Same steps for Religion and ReligionID.
        private void FixupReligion(Religion previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Religion != null)
            {
                if (!Religion.Patients.Contains(this))
                {
                    Religion.Patients.Add(this);
                }
                ReligionID = Religion.ReligionID;
            }
            else if(!skipKeys)
            {
                ReligionID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Religion")
                    && ChangeTracker.OriginalValues["Religion"] == Religion)
                {
                    ChangeTracker.OriginalValues.Remove("Religion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Religion", previousValue);
                }
                if (Religion != null && !Religion.ChangeTracker.ChangeTrackingEnabled)
                {
                    Religion.StartTracking();
                }
            }
        }
        // Same steps for USStateCode, copying its USStateID into the patient's USStateID or
        // clearing it.
        private void FixupUSStateCode(USStateCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (USStateCode != null)
            {
                if (!USStateCode.Patients.Contains(this))
                {
                    USStateCode.Patients.Add(this);
                }
                USStateID = USStateCode.USStateID;
            }
            else if(!skipKeys)
            {
                USStateID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("USStateCode")
                    && ChangeTracker.OriginalValues["USStateCode"] == USStateCode)
                {
                    ChangeTracker.OriginalValues.Remove("USStateCode");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("USStateCode", previousValue);
                }
                if (USStateCode != null && !USStateCode.ChangeTracker.ChangeTrackingEnabled)
                {
                    USStateCode.StartTracking();
                }
            }
        }
        // Handles PatientVisits changes; a visit moved to another patient before being removed
        // here keeps its new Patient because of the reference check on removal.
        private void FixupPatientVisits(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientVisit item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientVisits", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientVisit item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientVisits", item);
                    }
                }
            }
        }
        // Handles Pt_Accounts changes with the same steps, filing tracker records under
        // Pt_Accounts.
        private void FixupPt_Accounts(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Accounts item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Accounts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Accounts item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Accounts", item);
                    }
                }
            }
        }
        // Handles Pt_Allergies changes. Because fixups are off during deserialization, allergies
        // arriving in the stream are not recorded as additions.
        private void FixupPt_Allergies(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Allergies item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Allergies", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Allergies item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Allergies", item);
                    }
                }
            }
        }
        // Handles Pt_Documents changes, separate from FixupDocuments and filed under its own name.
        private void FixupPt_Documents(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Documents item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Documents", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Documents item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Documents", item);
                    }
                }
            }
        }
        // Handles Pt_DrugInteractionAlerts changes with the same add and remove steps.
        private void FixupPt_DrugInteractionAlerts(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }
        }
        // Handles Pt_Entries changes; each added entry is started tracking only if it is not
        // already.
        private void FixupPt_Entries(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Entries item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Entries", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Entries item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Entries", item);
                    }
                }
            }
        }
        // Handles Pt_Foreigns changes with the same steps as the other child collections.
        private void FixupPt_Foreigns(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Foreigns item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Foreigns", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Foreigns item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Foreigns", item);
                    }
                }
            }
        }
        // Handles Pt_Guarantors changes; removals are recorded whether or not the guarantor still
        // pointed here.
        private void FixupPt_Guarantors(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Guarantors item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Guarantors", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Guarantors item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Guarantors", item);
                    }
                }
            }
        }
        // Handles Pt_Insurances changes with the same steps.
        private void FixupPt_Insurances(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Insurances item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Insurances", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Insurances item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Insurances", item);
                    }
                }
            }
        }
        // Handles Pt_Medications changes; a medication added to a patient with tracking off gets
        // its Patient set but no tracker record.
        private void FixupPt_Medications(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Medications item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Medications", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Medications item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }
        // Handles Pt_Orders changes with the same steps.
        private void FixupPt_Orders(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Orders item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Orders", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Orders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders", item);
                    }
                }
            }
        }
        // Handles Pt_Printouts changes with the same steps.
        private void FixupPt_Printouts(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Printouts item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Printouts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Printouts item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Printouts", item);
                    }
                }
            }
        }
        // Handles Pt_Problems changes with the same steps.
        private void FixupPt_Problems(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Problems item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Problems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Problems item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Problems", item);
                    }
                }
            }
        }
        // Handles Pt_Procedures changes with the same steps.
        private void FixupPt_Procedures(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Procedures item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Procedures", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Procedures item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Procedures", item);
                    }
                }
            }
        }
        // Handles Pt_VitalSigns changes with the same steps.
        private void FixupPt_VitalSigns(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_VitalSigns item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_VitalSigns", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_VitalSigns item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_VitalSigns", item);
                    }
                }
            }
        }
        // Handles Pt_Checklists changes with the same steps.
        private void FixupPt_Checklists(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Checklists item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklists", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Checklists item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists", item);
                    }
                }
            }
        }
        // Handles Pv_Entries changes, filing records under Pv_Entries rather than Pt_Entries.
        private void FixupPv_Entries(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pv_Entries item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Entries", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pv_Entries item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Entries", item);
                    }
                }
            }
        }
        // Handles Pv_NegProblems changes with the same steps.
        private void FixupPv_NegProblems(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pv_NegProblems item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_NegProblems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pv_NegProblems item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_NegProblems", item);
                    }
                }
            }
        }
        // Handles Pt_Races changes; it sets each item's Patient and never touches Race or RaceID.
        private void FixupPt_Races(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Races item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Races", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Races item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Races", item);
                    }
                }
            }
        }
        // Handles Pt_Vaccinations changes, the last of the collection handlers, with the same add
        // and remove steps.
        private void FixupPt_Vaccinations(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    // Clearing only a Patient that still points here keeps a vaccination that was
                    // moved to another patient attached to that patient.
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }

        #endregion

        #endregion
    
    }
}
