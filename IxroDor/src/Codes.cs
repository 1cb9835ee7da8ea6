/*
 * Maps the code tables of the interface database to LINQ to SQL entity classes, one class per
 * table, each with an int key and a required ForeignCode. Eleven of the classes also hold
 * EntitySet collections of the Patient and Visit rows that point at them. Each set is built in the
 * constructor with an add callback and a remove callback, which set or clear the matching code
 * reference on the child, so that the set and the child agree in memory. The set properties'
 * setters go through Assign, so the set created in the constructor and its callbacks stay in
 * place. Every key comes from a SQL Server identity column except MaritalStatusID, which the
 * caller must supply, and the last six classes declare no associations.
 */
namespace IxroDor
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    // Code (lookup) tables of the interface database. Every row is found by ForeignCode, the code
    // as it arrives in HL7 (after the translation document's Map). The Patients and Visits sets
    // are the other ends of the associations that Patient and Visit declare.

    [Table(Name = "dbo.SexCodes")]
    public class SexCode
    {
        /// <summary>
        /// Holds the Patient rows linked to this code. After the constructor the field is only
        /// changed through Assign and never replaced, so the callbacks wired there stay in force
        /// for the object's lifetime.
        /// </summary>
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        /// <summary>
        /// LINQ to SQL runs this parameterless constructor both for new rows and for rows it
        /// materializes from queries, so neither set is ever null.
        /// </summary>
        public SexCode()
        {
            // The first delegate runs when an entity enters the set and the second when one leaves
            // it. Together they keep each child's SexCode pointing at this row or at nothing.
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        /// <summary>
        /// Identity key: the database assigns it on insert, and LINQ to SQL writes it back after
        /// SubmitChanges. A new SexCode that has not been submitted reads 0 until then.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int SexID { get; set; }

        /// <summary>
        /// The column is NOT NULL, so a row can't be stored while this is null.
        /// </summary>
        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        /// <summary>
        /// A plain int with no default in this mapping; if it is never set, 0 is stored.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        /// <summary>
        /// Stored exactly as given and read by nothing in this class; an unset value goes in as 0.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// ThisKey and OtherKey both name SexID, so a Patient belongs to this set when its SexID
        /// equals this row's SexID. By default the set is filled from the database on first use.
        /// </summary>
        [Association(Name = "SexCode_Patient", Storage = "_Patients", ThisKey = "SexID", OtherKey = "SexID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            // Assign replaces the contents of the existing set instead of replacing the field.
            // Children that leave pass through detach_Patients and children that arrive pass
            // through attach_Patients.
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "SexCode_Visit", Storage = "_Visits", ThisKey = "SexID", OtherKey = "SexID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Called by the set when a Patient is added. Setting the child's reference to this row
        /// means that either adding to Patients or setting the patient's SexCode links the two in
        /// memory.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.SexCode = this;
        }

        /// <summary>
        /// Called when a Patient leaves the set; clearing its reference stops it from keeping a
        /// stale link to this row.
        /// </summary>
        private void detach_Patients(Patient entity)
        {
            entity.SexCode = null;
        }

        /// <summary>
        /// The visit counterpart of attach_Patients, fired when a Visit is added to Visits.
        /// </summary>
        private void attach_Visits(Visit entity)
        {
            entity.SexCode = this;
        }

        /// <summary>
        /// Fired when a Visit is removed from Visits; the visit's SexCode becomes null.
        /// </summary>
        private void detach_Visits(Visit entity)
        {
            entity.SexCode = null;
        }
    }

    /// <summary>
    /// Same shape as SexCode, but carries an optional Description in place of SortOrder and
    /// StatusID.
    /// </summary>
    [Table(Name = "dbo.RaceCodes")]
    public class RaceCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public RaceCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        /// <summary>
        /// Identity key filled in by the database on insert; Patient and Visit rows match it
        /// through their own RaceID.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int RaceID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        /// <summary>
        /// Nullable VarChar(100), so rows may omit it; values longer than 100 characters do not fit
        /// the column.
        /// </summary>
        [Column(DbType = "VarChar(100)")]
        public string Description { get; set; }

        /// <summary>
        /// Joins this row's RaceID to the patient's RaceID.
        /// </summary>
        [Association(Name = "RaceCode_Patient", Storage = "_Patients", ThisKey = "RaceID", OtherKey = "RaceID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "RaceCode_Visit", Storage = "_Visits", ThisKey = "RaceID", OtherKey = "RaceID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Keeps Patient.RaceCode equal to the row whose set the patient was added to.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.RaceCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.RaceCode = null;
        }

        /// <summary>
        /// Gives the same back-reference to visits added to this row's Visits.
        /// </summary>
        private void attach_Visits(Visit entity)
        {
            entity.RaceCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.RaceCode = null;
        }
    }

    /// <summary>
    /// Same columns as SexCode, but its associations join to a child column with a different name,
    /// as marked below.
    /// </summary>
    [Table(Name = "dbo.LanguageCodes")]
    public class LanguageCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public LanguageCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        /// <summary>
        /// Identity key; a child links to it through PrimaryLanguageID, not through a LanguageID
        /// column.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int LanguageID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// A Patient belongs here when its PrimaryLanguageID equals this row's LanguageID. Renaming
        /// either key means changing ThisKey or OtherKey here as well as the association that
        /// Patient declares.
        /// </summary>
        [Association(Name = "LanguageCode_Patient", Storage = "_Patients", ThisKey = "LanguageID", OtherKey = "PrimaryLanguageID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        /// <summary>
        /// Visits use the same pairing, so a Visit's PrimaryLanguageID holds a LanguageID from this
        /// table.
        /// </summary>
        [Association(Name = "LanguageCode_Visit", Storage = "_Visits", ThisKey = "LanguageID", OtherKey = "PrimaryLanguageID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// The child property is still named LanguageCode, even though the foreign-key column is
        /// PrimaryLanguageID.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.LanguageCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.LanguageCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.LanguageCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.LanguageCode = null;
        }
    }

    /// <summary>
    /// This is the only code table whose key has no IsDbGenerated flag. LINQ to SQL therefore sends
    /// whatever MaritalStatusID holds at insert time: a new row left at 0 is stored with key 0, and
    /// a second such row collides on the primary key.
    /// </summary>
    [Table(Name = "dbo.MaritalStatusCodes")]
    public class MaritalStatusCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public MaritalStatusCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        // Not an identity: HL7Importer stores the code's single character as the patient's
        // MaritalStatusID (Convert.ToChar(ForeignCode)), so each row's ID is that character's value.
        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int MaritalStatusID { get; set; }

        /// <summary>
        /// Under the scheme described at MaritalStatusID, this value and the key must agree. For
        /// ForeignCode "M" the key is 77, the value of the character 'M'. A code longer than one
        /// character has no single character whose value the key could be.
        /// </summary>
        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        /// <summary>
        /// Joins on MaritalStatusID at both ends, so the patient's stored value must equal one of
        /// the hand-set keys of this table.
        /// </summary>
        [Association(Name = "MaritalStatusCode_Patient", Storage = "_Patients", ThisKey = "MaritalStatusID", OtherKey = "MaritalStatusID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "MaritalStatusCode_Visit", Storage = "_Visits", ThisKey = "MaritalStatusID", OtherKey = "MaritalStatusID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Keeps Patient.MaritalStatusCode pointing at the row whose set the patient joined.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.MaritalStatusCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.MaritalStatusCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.MaritalStatusCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.MaritalStatusCode = null;
        }
    }

    /// <summary>
    /// Holds only an identity key and a ForeignCode, plus the two child sets.
    /// </summary>
    [Table(Name = "dbo.ReligionCodes")]
    public class ReligionCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public ReligionCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ReligionID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        /// <summary>
        /// Joins the patient's ReligionID to this row's identity key.
        /// </summary>
        [Association(Name = "ReligionCode_Patient", Storage = "_Patients", ThisKey = "ReligionID", OtherKey = "ReligionID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "ReligionCode_Visit", Storage = "_Visits", ThisKey = "ReligionID", OtherKey = "ReligionID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Fired on add, so adding a patient to Patients also sets that patient's ReligionCode.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.ReligionCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.ReligionCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.ReligionCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.ReligionCode = null;
        }
    }

    /// <summary>
    /// Same shape as RaceCode, including a nullable Description.
    /// </summary>
    [Table(Name = "dbo.EthnicGroupCodes")]
    public class EthnicGroupCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public EthnicGroupCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int EthnicGroupID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "VarChar(100)")]
        public string Description { get; set; }

        /// <summary>
        /// Joins on EthnicGroupID at both ends.
        /// </summary>
        [Association(Name = "EthnicGroupCode_Patient", Storage = "_Patients", ThisKey = "EthnicGroupID", OtherKey = "EthnicGroupID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "EthnicGroupCode_Visit", Storage = "_Visits", ThisKey = "EthnicGroupID", OtherKey = "EthnicGroupID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Points the added patient's EthnicGroupCode at this row; the matching detach clears it.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.EthnicGroupCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.EthnicGroupCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.EthnicGroupCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.EthnicGroupCode = null;
        }
    }

    /// <summary>
    /// Holds only a Visits set: no association from this class reaches Patient, so this class
    /// offers no route from a nationality to its patients.
    /// </summary>
    [Table(Name = "dbo.NationalityCodes")]
    public class NationalityCode
    {
        /// <summary>
        /// The only child set in this class; the constructor wires it to attach_Visits and
        /// detach_Visits.
        /// </summary>
        private EntitySet<Visit> _Visits;

        public NationalityCode()
        {
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int NationalityID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// A Visit belongs here when its NationalityID equals this row's identity key.
        /// </summary>
        [Association(Name = "NationalityCode_Visit", Storage = "_Visits", ThisKey = "NationalityID", OtherKey = "NationalityID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        private void attach_Visits(Visit entity)
        {
            // Sets the added visit's NationalityCode so that the visit and this set agree.
            entity.NationalityCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.NationalityCode = null;
        }
    }

    /// <summary>
    /// Has both child sets, with SortOrder and StatusID like SexCode.
    /// </summary>
    [Table(Name = "dbo.PatientClassCodes")]
    public class PatientClassCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public PatientClassCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int PatientClassID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// Joins on PatientClassID; the same key links both patients and visits to this row.
        /// </summary>
        [Association(Name = "PatientClassCode_Patient", Storage = "_Patients", ThisKey = "PatientClassID", OtherKey = "PatientClassID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "PatientClassCode_Visit", Storage = "_Visits", ThisKey = "PatientClassID", OtherKey = "PatientClassID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Keeps Patient.PatientClassCode equal to the row holding the patient.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.PatientClassCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.PatientClassCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.PatientClassCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.PatientClassCode = null;
        }
    }

    /// <summary>
    /// Same shape as PatientClassCode, keyed by AdmissionTypeID.
    /// </summary>
    [Table(Name = "dbo.AdmissionTypeCodes")]
    public class AdmissionTypeCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public AdmissionTypeCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int AdmissionTypeID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// A Patient belongs here when its AdmissionTypeID equals this row's identity key.
        /// </summary>
        [Association(Name = "AdmissionTypeCode_Patient", Storage = "_Patients", ThisKey = "AdmissionTypeID", OtherKey = "AdmissionTypeID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "AdmissionTypeCode_Visit", Storage = "_Visits", ThisKey = "AdmissionTypeID", OtherKey = "AdmissionTypeID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Fired when a patient is added to Patients; the patient's AdmissionTypeCode is set to
        /// this row.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.AdmissionTypeCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.AdmissionTypeCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.AdmissionTypeCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.AdmissionTypeCode = null;
        }
    }

    /// <summary>
    /// Like NationalityCode, this class has only a Visits set and no association to Patient.
    /// </summary>
    [Table(Name = "dbo.HospitalServiceCodes")]
    public class HospitalServiceCode
    {
        private EntitySet<Visit> _Visits;

        public HospitalServiceCode()
        {
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int HospitalServiceID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// Joins the visit's HospitalServiceID to this row's identity key.
        /// </summary>
        [Association(Name = "HospitalServiceCode_Visit", Storage = "_Visits", ThisKey = "HospitalServiceID", OtherKey = "HospitalServiceID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Points the added visit's HospitalServiceCode at this row; removal clears it.
        /// </summary>
        private void attach_Visits(Visit entity)
        {
            entity.HospitalServiceCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.HospitalServiceCode = null;
        }
    }

    /// <summary>
    /// Has both child sets, with SortOrder and StatusID, keyed by PatientTypeID.
    /// </summary>
    [Table(Name = "dbo.PatientTypeCodes")]
    public class PatientTypeCode
    {
        private EntitySet<Patient> _Patients;
        private EntitySet<Visit> _Visits;

        public PatientTypeCode()
        {
            this._Patients = new EntitySet<Patient>(new Action<Patient>(this.attach_Patients), new Action<Patient>(this.detach_Patients));
            this._Visits = new EntitySet<Visit>(new Action<Visit>(this.attach_Visits), new Action<Visit>(this.detach_Visits));
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int PatientTypeID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }

        /// <summary>
        /// Joins on PatientTypeID at both ends.
        /// </summary>
        [Association(Name = "PatientTypeCode_Patient", Storage = "_Patients", ThisKey = "PatientTypeID", OtherKey = "PatientTypeID")]
        public EntitySet<Patient> Patients
        {
            get { return this._Patients; }
            set { this._Patients.Assign(value); }
        }

        [Association(Name = "PatientTypeCode_Visit", Storage = "_Visits", ThisKey = "PatientTypeID", OtherKey = "PatientTypeID")]
        public EntitySet<Visit> Visits
        {
            get { return this._Visits; }
            set { this._Visits.Assign(value); }
        }

        /// <summary>
        /// Keeps Patient.PatientTypeCode equal to the row holding the patient.
        /// </summary>
        private void attach_Patients(Patient entity)
        {
            entity.PatientTypeCode = this;
        }

        private void detach_Patients(Patient entity)
        {
            entity.PatientTypeCode = null;
        }

        private void attach_Visits(Visit entity)
        {
            entity.PatientTypeCode = this;
        }

        private void detach_Visits(Visit entity)
        {
            entity.PatientTypeCode = null;
        }
    }

    /// <summary>
    /// Declares no EntitySet and no association, so this mapping gives no navigation between these
    /// rows and any other entity. Any row that uses EncounterTypeID has to be matched on the key
    /// value itself.
    /// </summary>
    [Table(Name = "dbo.EncounterTypeCodes")]
    public class EncounterTypeCode
    {
        /// <summary>
        /// Identity key; 0 until the row has been inserted and read back.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int EncounterTypeID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }

    /// <summary>
    /// A lookup with only key and code, and no association in this mapping.
    /// </summary>
    [Table(Name = "dbo.RelationshipCodes")]
    public class RelationshipCode
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int RelationshipID { get; set; }

        /// <summary>
        /// NOT NULL like every ForeignCode here; rows are found by this value, not by the identity
        /// key.
        /// </summary>
        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }

    /// <summary>
    /// A key-and-code lookup with no child sets.
    /// </summary>
    [Table(Name = "dbo.DocumentCategoryCodes")]
    public class DocumentCategoryCode
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int DocumentCategoryID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }

    /// <summary>
    /// A key-and-code lookup shaped like DocumentCategoryCode, with no association between the two
    /// tables in this mapping.
    /// </summary>
    [Table(Name = "dbo.DocumentTypeCodes")]
    public class DocumentTypeCode
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int DocumentTypeID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }

    /// <summary>
    /// A key-and-code lookup with no association.
    /// </summary>
    [Table(Name = "dbo.EntryTypeCodes")]
    public class EntryTypeCode
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int EntryTypeID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }

    /// <summary>
    /// The last code table, with only EntryID and ForeignCode. It declares no link to
    /// EntryTypeCode.
    /// </summary>
    [Table(Name = "dbo.EntryCodes")]
    public class EntryCode
    {
        /// <summary>
        /// Identity key assigned by the database on insert.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int EntryID { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }
    }
}
