#pragma warning disable 1591

namespace RaltaZo
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Room))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_Entries))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_LabResults))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_NegProblems))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_Procedures))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_QAEntries))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_VitalSigns))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Allergies))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Insurances))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_LabOrders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_Diagnoses))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_NextOfKins))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Orders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Problems))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_RadiologyOrders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_AnesthesiaStaffs))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Vaccinations))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_Supplys))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.AdmissionType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.AnesthesiaType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.BoardCas))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Medications))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Document))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.EncounterType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.ForeignDataSet))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.HospitalService))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.MU_Stage1))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.PatientClass))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Patient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.PatientType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Checklists))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pv_CodingImports))]
    public class PatientVisit : global::System.ComponentModel.INotifyPropertyChanged, global::RaltaZo.IObjectWithChangeTracker
    {
        /// <summary>
        /// Values of StatusID: 1 an active visit (A13 reopens to it), 3 a canceled one; 2 (closed,
        /// A03/A09) and 0 (removed) are set as plain numbers.
        /// </summary>
        public enum STATUS
        {
            /// <summary>
            /// Only 3 and 1 are named, so a cast such as (STATUS)2 still compiles and yields an
            /// unnamed value whose ToString() returns the digits. Nothing in this class converts
            /// StatusID to or from this enum; callers cast themselves.
            /// </summary>
            Cancel = 3,
            Active = 1
        }

        #region Primitive Properties
    
        // Primary key of the visit. Unlike the foreign keys below, its setter records no original
        // value, and it is guarded: once tracking is on, the key may change only while the object
        // is still in the Added state.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            set
            {
                // The equality test comes before the guard, so assigning the current GUID again to
                // a tracked visit in any state is a silent no-op rather than an exception.
                if (_patientVisitGUID != value)
                {
                    // Example: a tracked visit in the Modified state throws on a different GUID,
                    // while the same visit before tracking starts, or a tracked visit still in
                    // Added, accepts it. Reading ChangeTracker here creates a tracker if none
                    // exists yet.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::RaltaZo.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property '" + "PatientVisitGUID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _patientVisitGUID = value;
                    // For an Added visit OnPropertyChanged leaves the state at Added; for an
                    // untracked one it sets Modified as for any other field.
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private global::System.Guid _patientVisitGUID;
    
        // Foreign key to the owning Patient. The setter keeps it consistent with the Patient
        // reference: a key that no longer matches the loaded Patient drops that reference, but the
        // reverse never happens, since nothing here clears the key when Patient is dropped.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            set
            {
                if (_patientGUID != value)
                {
                    // Called before the field changes so RecordOriginalValue receives the value
                    // being replaced. It runs on every real change, whether the new key came from
                    // a caller or from FixupPatient copying it off a newly assigned Patient.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // During deserialization the key and reference are taken as stored, so no
                    // comparison is made that could drop a Patient reference whose key has not
                    // been read yet.
                    if (!IsDeserializing)
                    {
                        // Setting Patient to null runs FixupPatient, which removes this visit from
                        // that patient's PatientVisits but, unlike the other reference fixups,
                        // never resets the key. Example: Patient has GUID A and PatientGUID is set
                        // to B, so the reference becomes null and the field becomes B; set to A
                        // instead, the reference stays.
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _patientGUID = value;
                    // Raised after the field holds the new value, so a listener reading
                    // PatientGUID inside the event sees it; this also moves the tracker to
                    // Modified unless the visit is Added or Deleted.
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _patientGUID;
    
        // Plain text field with no link to any reference. Like every scalar setter here, the
        // string is compared with !=, which is a case-sensitive value comparison, so setting "X1"
        // when it already holds "X1" raises nothing and leaves the tracker alone, while "x1"
        // counts as a change and marks the visit Modified. No original value is recorded for it.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferenceID
        {
            get
            {
                return _referenceID;
            }
            set
            {
                if (_referenceID != value)
                {
                    _referenceID = value;
                    OnPropertyChanged("ReferenceID");
                }
            }
        }
        private string _referenceID;
    
        // Stored on the visit as given. Nothing in this class reads the linked Patient to fill or
        // check it, so keeping it in step with PatientGUID is up to callers.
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
        private string _mRN;
    
        // Free text with no validation or length limit in this class; null is accepted, and going
        // from null to any string, or back, counts as a change.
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
        private string _alternativeID;
    
        // Independent of the keys and references: setting it runs no fixup, only a PropertyChanged
        // event for "AccountID" and, unless the visit is Added or Deleted, a move to Modified.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountID
        {
            get
            {
                return _accountID;
            }
            set
            {
                if (_accountID != value)
                {
                    _accountID = value;
                    OnPropertyChanged("AccountID");
                }
            }
        }
        private string _accountID;
    
        // Nullable, with null meaning no value. The lifted != treats two nulls as equal and null
        // versus any time as different; two DateTime values compare by ticks only, so a value that
        // differs from the stored one just in Kind is taken as unchanged and raises nothing.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DeathDateTime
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
        private global::System.Nullable<global::System.DateTime> _deathDateTime;
    
        // An integer code kept as a plain nullable value. Unlike the ...TypeID fields it has no
        // matching reference, so there is no fixup and no RecordOriginalValue call. Nothing here
        // ties it to DeathDateTime; either can be set without the other.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DeathIndicatorID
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
        private global::System.Nullable<int> _deathIndicatorID;
    
        // Nullable foreign key for the PatientClass reference. The mismatch test below uses lifted
        // comparison, so assigning null while a PatientClass with any ID is loaded counts as a
        // mismatch and drops the reference, just as a different number does.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> PatientClassID
        {
            get
            {
                return _patientClassID;
            }
            set
            {
                if (_patientClassID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientClassID", _patientClassID);
                    if (!IsDeserializing)
                    {
                        // Trace with old ID 4, PatientClass 4 loaded and new value 7: 4 != 7, so
                        // PatientClass is set to null, and FixupPatientClass assigns
                        // PatientClassID = null, re-entering this setter. That inner call records
                        // 4 again, writes null and raises PropertyChanged. Control returns here,
                        // the field is overwritten with 7 and a second PropertyChanged is raised,
                        // so listeners see null before 7.
                        if (this.PatientClass != null && this.PatientClass.PatientClassID != value)
                        {
                            this.PatientClass = null;
                        }
                    }
                    // Must stay after the reference clearing above: the nested fixup has just
                    // written null, and this line is what restores the caller's value. Moved
                    // before the clearing, the key would end up null.
                    _patientClassID = value;
                    OnPropertyChanged("PatientClassID");
                }
            }
        }
        private global::System.Nullable<int> _patientClassID;
    
        // Current location text. PriorLocation and TemporaryLocation are separate fields, and
        // nothing here copies Location into PriorLocation when it changes or relates it to RoomID.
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
        private string _location;
    
        // Foreign key paired with AdmissionType. It follows the same steps as PatientClassID:
        // record the old key, drop a loaded AdmissionType whose ID differs, which makes
        // FixupAdmissionType write a transient null through this setter, then store the value.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> AdmissionTypeID
        {
            get
            {
                return _admissionTypeID;
            }
            set
            {
                if (_admissionTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("AdmissionTypeID", _admissionTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.AdmissionType != null && this.AdmissionType.AdmissionTypeID != value)
                        {
                            this.AdmissionType = null;
                        }
                    }
                    _admissionTypeID = value;
                    OnPropertyChanged("AdmissionTypeID");
                }
            }
        }
        private global::System.Nullable<int> _admissionTypeID;
    
        // Key for EncounterType. If the field already equals the value the outer test fails and
        // nothing happens, so assigning 2 while EncounterType 2 is loaded and the key is 2 keeps
        // the reference and raises no event.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> EncounterTypeID
        {
            get
            {
                return _encounterTypeID;
            }
            set
            {
                if (_encounterTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("EncounterTypeID", _encounterTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.EncounterType != null && this.EncounterType.EncounterTypeID != value)
                        {
                            this.EncounterType = null;
                        }
                    }
                    _encounterTypeID = value;
                    OnPropertyChanged("EncounterTypeID");
                }
            }
        }
        private global::System.Nullable<int> _encounterTypeID;
    
        // Plain text set only by callers; it is not derived from Location and not cleared when
        // Location changes.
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
        private string _priorLocation;
    
        // Text value stored as given, with no format or length check and no reference object
        // behind it; changing it marks the visit Modified.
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
        private string _attendingNPI;
    
        // Independent of ReferringMD: changing one neither clears nor updates the other, so the
        // two can disagree unless callers set both.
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
        private string _referringNPI;
    
        // Plain text, compared as a whole string; a change in letter case alone is a real change
        // and raises PropertyChanged.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReferringMD
        {
            get
            {
                return _referringMD;
            }
            set
            {
                if (_referringMD != value)
                {
                    _referringMD = value;
                    OnPropertyChanged("ReferringMD");
                }
            }
        }
        private string _referringMD;
    
        // Stored as given, like AttendingNPI and ReferringNPI; none of the three is checked
        // against the others.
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
        private string _consultingNPI;
    
        // Key for HospitalService. Trace with old key 5, HospitalService 5 loaded and null
        // assigned: 5 != null, so the reference is dropped, and FixupHospitalService writes null
        // through this setter (recording 5, raising PropertyChanged). Back here the field is set
        // to null again and a second PropertyChanged is raised with the same value.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> HospitalServiceID
        {
            get
            {
                return _hospitalServiceID;
            }
            set
            {
                if (_hospitalServiceID != value)
                {
                    ChangeTracker.RecordOriginalValue("HospitalServiceID", _hospitalServiceID);
                    if (!IsDeserializing)
                    {
                        if (this.HospitalService != null && this.HospitalService.HospitalServiceID != value)
                        {
                            this.HospitalService = null;
                        }
                    }
                    _hospitalServiceID = value;
                    OnPropertyChanged("HospitalServiceID");
                }
            }
        }
        private global::System.Nullable<int> _hospitalServiceID;
    
        // Plain text; not linked to Location or RoomID, and not cleared when either changes.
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
        private string _temporaryLocation;
    
        // Key for PatientType. ClearNavigationProperties sets PatientType to null, and the
        // resulting FixupPatientType call writes null here, so a deleted visit loses this key
        // together with the reference.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> PatientTypeID
        {
            get
            {
                return _patientTypeID;
            }
            set
            {
                if (_patientTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientTypeID", _patientTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.PatientType != null && this.PatientType.PatientTypeID != value)
                        {
                            this.PatientType = null;
                        }
                    }
                    _patientTypeID = value;
                    OnPropertyChanged("PatientTypeID");
                }
            }
        }
        private global::System.Nullable<int> _patientTypeID;
    
        // Key for AnesthesiaType only. It is not read when children are added to
        // Pv_AnesthesiaStaffs, and changing it has no effect on that collection.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> AnesthesiaTypeID
        {
            get
            {
                return _anesthesiaTypeID;
            }
            set
            {
                if (_anesthesiaTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("AnesthesiaTypeID", _anesthesiaTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.AnesthesiaType != null && this.AnesthesiaType.AnesthesiaTypeID != value)
                        {
                            this.AnesthesiaType = null;
                        }
                    }
                    _anesthesiaTypeID = value;
                    OnPropertyChanged("AnesthesiaTypeID");
                }
            }
        }
        private global::System.Nullable<int> _anesthesiaTypeID;
    
        // Three-valued: null, false and true are all distinct, so going from null to false is a
        // change that raises PropertyChanged and marks the visit Modified.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> VIPIndicator
        {
            get
            {
                return _vIPIndicator;
            }
            set
            {
                if (_vIPIndicator != value)
                {
                    _vIPIndicator = value;
                    OnPropertyChanged("VIPIndicator");
                }
            }
        }
        private global::System.Nullable<bool> _vIPIndicator;
    
        // Free text stored as given; no trimming or length check is done here.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
        private string _comment;
    
        // Text stored as given. This class does not parse it or derive any other field from it, so
        // the structured fields are not refreshed when it changes.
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
        private string _hL7;
    
        // Held as an unparsed string alongside HL7; the two are not compared or synchronized here.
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
        private string _rawData;
    
        // Non-nullable, so a visit never assigned a start holds DateTime.MinValue; the setter
        // treats that like any other value, and equality is by ticks, ignoring Kind.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Started
        {
            get
            {
                return _started;
            }
            set
            {
                if (_started != value)
                {
                    _started = value;
                    OnPropertyChanged("Started");
                }
            }
        }
        private global::System.DateTime _started;
    
        // Nullable; null means no check-in has been set. No ordering against Started is enforced
        // here.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CheckIn
        {
            get
            {
                return _checkIn;
            }
            set
            {
                if (_checkIn != value)
                {
                    _checkIn = value;
                    OnPropertyChanged("CheckIn");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _checkIn;
    
        // Free text; unrelated to the Comment field and to any reference's description.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        // Null while no end is set. Nothing here compares it with Started or updates StatusID when
        // it is filled.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Ended
        {
            get
            {
                return _ended;
            }
            set
            {
                if (_ended != value)
                {
                    _ended = value;
                    OnPropertyChanged("Ended");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _ended;
    
        // Not filled automatically: OnPropertyChanged only updates tracker state and raises
        // events, so callers set this and LastModified themselves, and each of those assignments
        // is itself a change.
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
        private string _modifiedBy;
    
        // Non-nullable; a visit never stamped holds DateTime.MinValue. Writing it marks the visit
        // Modified like any other scalar.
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
        private global::System.DateTime _lastModified;
    
        // Any int is accepted; it is not checked against STATUS. Example: assigning
        // (int)STATUS.Cancel stores 3 and marks the visit Modified unless it is Added or Deleted;
        // assigning 3 again raises nothing.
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
        private int _statusID;
    
        // Key for Room. Same pattern as the other nullable keys: a loaded Room with a different
        // ID, or any Room when null is assigned, is dropped, and FixupRoom's transient null write
        // comes before the final value.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> RoomID
        {
            get
            {
                return _roomID;
            }
            set
            {
                if (_roomID != value)
                {
                    ChangeTracker.RecordOriginalValue("RoomID", _roomID);
                    if (!IsDeserializing)
                    {
                        if (this.Room != null && this.Room.RoomID != value)
                        {
                            this.Room = null;
                        }
                    }
                    _roomID = value;
                    OnPropertyChanged("RoomID");
                }
            }
        }
        private global::System.Nullable<int> _roomID;

        #endregion

        #region Navigation Properties
    
        // Lookup reference paired with AdmissionTypeID. The test is by reference, so assigning a
        // different object with the same ID still counts as a change and runs the fixup, while
        // reassigning the same instance does nothing.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.AdmissionType AdmissionType
        {
            get
            {
                return _admissionType;
            }
            set
            {
                if (!object.ReferenceEquals(_admissionType, value))
                {
                    // The old reference is kept so FixupAdmissionType can detach from it; the
                    // field is written first because the fixup reads AdmissionType to attach to
                    // the new object and copy its key.
                    var previousValue = _admissionType;
                    _admissionType = value;
                    FixupAdmissionType(previousValue);
                    // Raises PropertyChanged only. Any state change comes from AdmissionTypeID
                    // being rewritten by the fixup, so assigning an object with the same ID leaves
                    // the state as it was.
                    OnNavigationPropertyChanged("AdmissionType");
                }
            }
        }
        private global::RaltaZo.AdmissionType _admissionType;
    
        // Lookup reference paired with AnesthesiaTypeID; FixupAnesthesiaType keeps the key, the
        // lookup's PatientVisits collection and the tracker's OriginalValues entry in step.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.AnesthesiaType AnesthesiaType
        {
            get
            {
                return _anesthesiaType;
            }
            set
            {
                if (!object.ReferenceEquals(_anesthesiaType, value))
                {
                    var previousValue = _anesthesiaType;
                    _anesthesiaType = value;
                    FixupAnesthesiaType(previousValue);
                    OnNavigationPropertyChanged("AnesthesiaType");
                }
            }
        }
        private global::RaltaZo.AnesthesiaType _anesthesiaType;
    
        // Child collection whose items point back through PatientVisit. The getter never returns
        // null; the setter is for swapping the instance while tracking is off, such as during
        // deserialization.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.BoardCas> BoardCases
        {
            get
            {
                // Created on first read and wired to FixupBoardCases at once, so every later Add
                // or Remove on it runs the fixup.
                if (_boardCases == null)
                {
                    _boardCases = new global::RaltaZo.TrackableCollection<global::RaltaZo.BoardCas>();
                    _boardCases.CollectionChanged += FixupBoardCases;
                }
                return _boardCases;
            }
            set
            {
                if (!object.ReferenceEquals(_boardCases, value))
                {
                    // The swap itself records no additions or removals, and it is refused once
                    // tracking is on; a tracked visit must change its items through the collection
                    // instead.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves with the collection: it is detached from the old instance
                    // so later changes there no longer touch this visit, then attached to the new
                    // one. Attaching does not run it for items already present, so their
                    // PatientVisit is not set here.
                    if (_boardCases != null)
                    {
                        _boardCases.CollectionChanged -= FixupBoardCases;
                    }
                    _boardCases = value;
                    if (_boardCases != null)
                    {
                        _boardCases.CollectionChanged += FixupBoardCases;
                    }
                    OnNavigationPropertyChanged("BoardCases");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.BoardCas> _boardCases;
    
        // Child collection handled by FixupDocuments; like the other collections it is created
        // empty on first read and can only be swapped while tracking is off.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Document> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new global::RaltaZo.TrackableCollection<global::RaltaZo.Document>();
                    _documents.CollectionChanged += FixupDocuments;
                }
                return _documents;
            }
            set
            {
                if (!object.ReferenceEquals(_documents, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_documents != null)
                    {
                        _documents.CollectionChanged -= FixupDocuments;
                    }
                    _documents = value;
                    if (_documents != null)
                    {
                        _documents.CollectionChanged += FixupDocuments;
                    }
                    OnNavigationPropertyChanged("Documents");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Document> _documents;
    
        // Lookup reference paired with EncounterTypeID; assigning null through here clears the key
        // as well, since the fixup is called without skipKeys.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.EncounterType EncounterType
        {
            get
            {
                return _encounterType;
            }
            set
            {
                if (!object.ReferenceEquals(_encounterType, value))
                {
                    var previousValue = _encounterType;
                    _encounterType = value;
                    FixupEncounterType(previousValue);
                    OnNavigationPropertyChanged("EncounterType");
                }
            }
        }
        private global::RaltaZo.EncounterType _encounterType;
    
        // Child collection handled by FixupForeignDataSets. Its children are only detached when
        // removed; there is no cascade subscription for them.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.ForeignDataSet> ForeignDataSets
        {
            get
            {
                if (_foreignDataSets == null)
                {
                    _foreignDataSets = new global::RaltaZo.TrackableCollection<global::RaltaZo.ForeignDataSet>();
                    _foreignDataSets.CollectionChanged += FixupForeignDataSets;
                }
                return _foreignDataSets;
            }
            set
            {
                if (!object.ReferenceEquals(_foreignDataSets, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.ForeignDataSet> _foreignDataSets;
    
        // Lookup reference paired with HospitalServiceID; the fixup adds this visit to the
        // service's PatientVisits and copies the service's ID into the key.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.HospitalService HospitalService
        {
            get
            {
                return _hospitalService;
            }
            set
            {
                if (!object.ReferenceEquals(_hospitalService, value))
                {
                    var previousValue = _hospitalService;
                    _hospitalService = value;
                    FixupHospitalService(previousValue);
                    OnNavigationPropertyChanged("HospitalService");
                }
            }
        }
        private global::RaltaZo.HospitalService _hospitalService;
    
        // A single dependent record rather than a lookup: there is no key property on this side,
        // and FixupMU_Stage1 sets the record's PatientVisit back reference instead of copying an
        // ID. Replacing it while tracking is on marks the old record deleted.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.MU_Stage1 MU_Stage1
        {
            get
            {
                return _mU_Stage1;
            }
            set
            {
                if (!object.ReferenceEquals(_mU_Stage1, value))
                {
                    var previousValue = _mU_Stage1;
                    _mU_Stage1 = value;
                    FixupMU_Stage1(previousValue);
                    OnNavigationPropertyChanged("MU_Stage1");
                }
            }
        }
        private global::RaltaZo.MU_Stage1 _mU_Stage1;
    
        // Lookup reference paired with PatientClassID; see the PatientClassID setter for how the
        // two stay consistent when either side is written.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.PatientClass PatientClass
        {
            get
            {
                return _patientClass;
            }
            set
            {
                if (!object.ReferenceEquals(_patientClass, value))
                {
                    var previousValue = _patientClass;
                    _patientClass = value;
                    FixupPatientClass(previousValue);
                    OnNavigationPropertyChanged("PatientClass");
                }
            }
        }
        private global::RaltaZo.PatientClass _patientClass;
    
        // Owning patient. PatientGUID is non-nullable, so clearing this reference leaves the key
        // in place; FixupPatient only writes the key when a patient is assigned.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.Patient Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!object.ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private global::RaltaZo.Patient _patient;
    
        // Lookup reference paired with PatientTypeID, maintained by FixupPatientType in the same
        // way as the other lookups.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.PatientType PatientType
        {
            get
            {
                return _patientType;
            }
            set
            {
                if (!object.ReferenceEquals(_patientType, value))
                {
                    var previousValue = _patientType;
                    _patientType = value;
                    FixupPatientType(previousValue);
                    OnNavigationPropertyChanged("PatientType");
                }
            }
        }
        private global::RaltaZo.PatientType _patientType;
    
        // Child collection of Pt_Checklists items; the property and the element type share the
        // name Pt_Checklists.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Checklists> Pt_Checklists
        {
            get
            {
                if (_pt_Checklists == null)
                {
                    _pt_Checklists = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Checklists>();
                    _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                }
                return _pt_Checklists;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Checklists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Checklists> _pt_Checklists;
    
        // Child collection handled by FixupPv_CodingImports; removed items are detached, not
        // deleted.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_CodingImports> Pv_CodingImports
        {
            get
            {
                if (_pv_CodingImports == null)
                {
                    _pv_CodingImports = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_CodingImports>();
                    _pv_CodingImports.CollectionChanged += FixupPv_CodingImports;
                }
                return _pv_CodingImports;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_CodingImports, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_CodingImports != null)
                    {
                        _pv_CodingImports.CollectionChanged -= FixupPv_CodingImports;
                    }
                    _pv_CodingImports = value;
                    if (_pv_CodingImports != null)
                    {
                        _pv_CodingImports.CollectionChanged += FixupPv_CodingImports;
                    }
                    OnNavigationPropertyChanged("Pv_CodingImports");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_CodingImports> _pv_CodingImports;
    
        // Child collection handled by FixupPv_Diagnoses. Replacing the instance while tracking is
        // off keeps its current items' back references as they are.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Diagnoses> Pv_Diagnoses
        {
            get
            {
                if (_pv_Diagnoses == null)
                {
                    _pv_Diagnoses = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Diagnoses>();
                    _pv_Diagnoses.CollectionChanged += FixupPv_Diagnoses;
                }
                return _pv_Diagnoses;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_Diagnoses, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_Diagnoses != null)
                    {
                        _pv_Diagnoses.CollectionChanged -= FixupPv_Diagnoses;
                    }
                    _pv_Diagnoses = value;
                    if (_pv_Diagnoses != null)
                    {
                        _pv_Diagnoses.CollectionChanged += FixupPv_Diagnoses;
                    }
                    OnNavigationPropertyChanged("Pv_Diagnoses");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Diagnoses> _pv_Diagnoses;
    
        // Child collection handled by FixupPv_Entries; items are plain children with no cascade
        // subscription.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Entries> Pv_Entries
        {
            get
            {
                if (_pv_Entries == null)
                {
                    _pv_Entries = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Entries>();
                    _pv_Entries.CollectionChanged += FixupPv_Entries;
                }
                return _pv_Entries;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Entries> _pv_Entries;
    
        // Child collection whose items are also subscribed to this visit's ObjectStateChanging
        // through their HandleCascadeDelete; a removal with tracking on marks a non-Added item
        // deleted.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_LabResults> Pv_LabResults
        {
            get
            {
                if (_pv_LabResults == null)
                {
                    _pv_LabResults = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_LabResults>();
                    _pv_LabResults.CollectionChanged += FixupPv_LabResults;
                }
                return _pv_LabResults;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_LabResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_LabResults != null)
                    {
                        _pv_LabResults.CollectionChanged -= FixupPv_LabResults;
                        // Each item in the outgoing collection has its HandleCascadeDelete removed
                        // from this visit's ObjectStateChanging event, mirroring the subscription
                        // made when it was added or assigned.
                        foreach (var item in _pv_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _pv_LabResults = value;
                    if (_pv_LabResults != null)
                    {
                        _pv_LabResults.CollectionChanged += FixupPv_LabResults;
                        // Items already in the incoming collection never pass through
                        // FixupPv_LabResults, so they are subscribed here directly; without this
                        // they would not receive this visit's state changes.
                        foreach (var item in _pv_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Pv_LabResults");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_LabResults> _pv_LabResults;
    
        // Child collection handled by FixupPv_NegProblems; detached on removal, never deleted by
        // this class.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_NegProblems> Pv_NegProblems
        {
            get
            {
                if (_pv_NegProblems == null)
                {
                    _pv_NegProblems = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_NegProblems>();
                    _pv_NegProblems.CollectionChanged += FixupPv_NegProblems;
                }
                return _pv_NegProblems;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_NegProblems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_NegProblems> _pv_NegProblems;
    
        // Child collection handled by FixupPv_Procedures; the plain detach-on-removal pattern
        // applies.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Procedures> Pv_Procedures
        {
            get
            {
                if (_pv_Procedures == null)
                {
                    _pv_Procedures = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Procedures>();
                    _pv_Procedures.CollectionChanged += FixupPv_Procedures;
                }
                return _pv_Procedures;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_Procedures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_Procedures != null)
                    {
                        _pv_Procedures.CollectionChanged -= FixupPv_Procedures;
                    }
                    _pv_Procedures = value;
                    if (_pv_Procedures != null)
                    {
                        _pv_Procedures.CollectionChanged += FixupPv_Procedures;
                    }
                    OnNavigationPropertyChanged("Pv_Procedures");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Procedures> _pv_Procedures;
    
        // Child collection handled by FixupPv_QAEntries; no cascade subscription for its items.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_QAEntries> Pv_QAEntries
        {
            get
            {
                if (_pv_QAEntries == null)
                {
                    _pv_QAEntries = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_QAEntries>();
                    _pv_QAEntries.CollectionChanged += FixupPv_QAEntries;
                }
                return _pv_QAEntries;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_QAEntries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_QAEntries != null)
                    {
                        _pv_QAEntries.CollectionChanged -= FixupPv_QAEntries;
                    }
                    _pv_QAEntries = value;
                    if (_pv_QAEntries != null)
                    {
                        _pv_QAEntries.CollectionChanged += FixupPv_QAEntries;
                    }
                    OnNavigationPropertyChanged("Pv_QAEntries");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_QAEntries> _pv_QAEntries;
    
        // Cascade collection like Pv_LabResults: every item's HandleCascadeDelete is subscribed to
        // this visit's ObjectStateChanging, both here for existing items and in FixupPv_VitalSigns
        // for added ones.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_VitalSigns> Pv_VitalSigns
        {
            get
            {
                if (_pv_VitalSigns == null)
                {
                    _pv_VitalSigns = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_VitalSigns>();
                    _pv_VitalSigns.CollectionChanged += FixupPv_VitalSigns;
                }
                return _pv_VitalSigns;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_VitalSigns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_VitalSigns != null)
                    {
                        _pv_VitalSigns.CollectionChanged -= FixupPv_VitalSigns;
                        // Unsubscribing before the field is replaced keeps old items from still
                        // receiving this visit's state events after they leave.
                        foreach (var item in _pv_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _pv_VitalSigns = value;
                    if (_pv_VitalSigns != null)
                    {
                        _pv_VitalSigns.CollectionChanged += FixupPv_VitalSigns;
                        foreach (var item in _pv_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Pv_VitalSigns");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_VitalSigns> _pv_VitalSigns;
    
        // Lookup reference paired with RoomID; the fixup moves this visit from the old room's
        // PatientVisits to the new room's.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.Room Room
        {
            get
            {
                return _room;
            }
            set
            {
                if (!object.ReferenceEquals(_room, value))
                {
                    var previousValue = _room;
                    _room = value;
                    FixupRoom(previousValue);
                    OnNavigationPropertyChanged("Room");
                }
            }
        }
        private global::RaltaZo.Room _room;
    
        // Child collection handled by FixupPt_Allergies; the items' back reference is
        // PatientVisit.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Allergies> Pt_Allergies
        {
            get
            {
                if (_pt_Allergies == null)
                {
                    _pt_Allergies = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Allergies>();
                    _pt_Allergies.CollectionChanged += FixupPt_Allergies;
                }
                return _pt_Allergies;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Allergies, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Allergies> _pt_Allergies;
    
        // Child collection handled by FixupPt_Insurances; removals are recorded, not deleted.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Insurances> Pt_Insurances
        {
            get
            {
                if (_pt_Insurances == null)
                {
                    _pt_Insurances = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Insurances>();
                    _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                }
                return _pt_Insurances;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Insurances, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Insurances> _pt_Insurances;
    
        // Child collection handled by FixupPt_LabOrders. It is separate from Pv_LabResults, and
        // nothing here links an order to a result.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_LabOrders> Pt_LabOrders
        {
            get
            {
                if (_pt_LabOrders == null)
                {
                    _pt_LabOrders = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_LabOrders>();
                    _pt_LabOrders.CollectionChanged += FixupPt_LabOrders;
                }
                return _pt_LabOrders;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_LabOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pt_LabOrders != null)
                    {
                        _pt_LabOrders.CollectionChanged -= FixupPt_LabOrders;
                    }
                    _pt_LabOrders = value;
                    if (_pt_LabOrders != null)
                    {
                        _pt_LabOrders.CollectionChanged += FixupPt_LabOrders;
                    }
                    OnNavigationPropertyChanged("Pt_LabOrders");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_LabOrders> _pt_LabOrders;
    
        // Child collection handled by FixupPt_Medications; plain detach on removal.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
                    _pt_Medications = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications>();
                    _pt_Medications.CollectionChanged += FixupPt_Medications;
                }
                return _pt_Medications;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Medications, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications> _pt_Medications;
    
        // Child collection handled by FixupPt_NextOfKins; plain detach on removal.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_NextOfKins> Pt_NextOfKins
        {
            get
            {
                if (_pt_NextOfKins == null)
                {
                    _pt_NextOfKins = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_NextOfKins>();
                    _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                }
                return _pt_NextOfKins;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_NextOfKins, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_NextOfKins> _pt_NextOfKins;
    
        // Child collection handled by FixupPt_Orders; unrelated in this class to Pt_LabOrders and
        // Pt_RadiologyOrders.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders> Pt_Orders
        {
            get
            {
                if (_pt_Orders == null)
                {
                    _pt_Orders = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders>();
                    _pt_Orders.CollectionChanged += FixupPt_Orders;
                }
                return _pt_Orders;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Orders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders> _pt_Orders;
    
        // Child collection handled by FixupPt_Problems; separate from Pv_NegProblems.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Problems> Pt_Problems
        {
            get
            {
                if (_pt_Problems == null)
                {
                    _pt_Problems = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Problems>();
                    _pt_Problems.CollectionChanged += FixupPt_Problems;
                }
                return _pt_Problems;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Problems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Problems> _pt_Problems;
    
        // Child collection handled by FixupPt_RadiologyOrders; plain detach on removal.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_RadiologyOrders> Pt_RadiologyOrders
        {
            get
            {
                if (_pt_RadiologyOrders == null)
                {
                    _pt_RadiologyOrders = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_RadiologyOrders>();
                    _pt_RadiologyOrders.CollectionChanged += FixupPt_RadiologyOrders;
                }
                return _pt_RadiologyOrders;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_RadiologyOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pt_RadiologyOrders != null)
                    {
                        _pt_RadiologyOrders.CollectionChanged -= FixupPt_RadiologyOrders;
                    }
                    _pt_RadiologyOrders = value;
                    if (_pt_RadiologyOrders != null)
                    {
                        _pt_RadiologyOrders.CollectionChanged += FixupPt_RadiologyOrders;
                    }
                    OnNavigationPropertyChanged("Pt_RadiologyOrders");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_RadiologyOrders> _pt_RadiologyOrders;
    
        // Third cascade collection, with the same subscription handling as Pv_LabResults and
        // Pv_VitalSigns. It is not tied to AnesthesiaTypeID.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_AnesthesiaStaffs> Pv_AnesthesiaStaffs
        {
            get
            {
                if (_pv_AnesthesiaStaffs == null)
                {
                    _pv_AnesthesiaStaffs = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_AnesthesiaStaffs>();
                    _pv_AnesthesiaStaffs.CollectionChanged += FixupPv_AnesthesiaStaffs;
                }
                return _pv_AnesthesiaStaffs;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_AnesthesiaStaffs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_AnesthesiaStaffs != null)
                    {
                        _pv_AnesthesiaStaffs.CollectionChanged -= FixupPv_AnesthesiaStaffs;
                        foreach (var item in _pv_AnesthesiaStaffs)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _pv_AnesthesiaStaffs = value;
                    if (_pv_AnesthesiaStaffs != null)
                    {
                        _pv_AnesthesiaStaffs.CollectionChanged += FixupPv_AnesthesiaStaffs;
                        foreach (var item in _pv_AnesthesiaStaffs)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Pv_AnesthesiaStaffs");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_AnesthesiaStaffs> _pv_AnesthesiaStaffs;
    
        // Child collection handled by FixupPt_Vaccinations; plain detach on removal.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_Vaccinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Vaccinations> _pt_Vaccinations;
    
        // Child collection handled by FixupPv_Supplys; plain detach on removal.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Supplys> Pv_Supplys
        {
            get
            {
                if (_pv_Supplys == null)
                {
                    _pv_Supplys = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Supplys>();
                    _pv_Supplys.CollectionChanged += FixupPv_Supplys;
                }
                return _pv_Supplys;
            }
            set
            {
                if (!object.ReferenceEquals(_pv_Supplys, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_pv_Supplys != null)
                    {
                        _pv_Supplys.CollectionChanged -= FixupPv_Supplys;
                    }
                    _pv_Supplys = value;
                    if (_pv_Supplys != null)
                    {
                        _pv_Supplys.CollectionChanged += FixupPv_Supplys;
                    }
                    OnNavigationPropertyChanged("Pv_Supplys");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pv_Supplys> _pv_Supplys;

        #endregion

        #region ChangeTracking
    
        // Shared by every scalar setter. The tracker state is updated before subscribers run, so a
        // handler reading ChangeTracker.State already sees Modified.
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left as they are: an Added object stays Added however many
            // fields change, and a Deleted one is not revived. Example: state Added, set Comment,
            // state stays Added; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Skipped when no one has subscribed through INotifyPropertyChanged.PropertyChanged.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        // Unlike OnPropertyChanged, this leaves ChangeTracker.State untouched; reference and
        // collection changes are recorded through OriginalValues and the collection recording
        // calls instead.
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        // Implemented explicitly, so subscribers must go through an INotifyPropertyChanged
        // reference; the accessors forward to the private _propertyChanged event that both
        // notifier methods invoke.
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
        // Single delegate list behind both notifier methods; not marked as a data member, so
        // subscriptions are not serialized.
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        // Backing field for ChangeTracker; null until first read or assignment.
        private global::RaltaZo.ObjectChangeTracker _changeTracker;
    
        // Created lazily with HandleObjectStateChanging attached, so the delete handling is wired
        // whether the tracker is built here or assigned through the setter.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new global::RaltaZo.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Replacing the tracker moves only this object's HandleObjectStateChanging
            // subscription; HandleCascadeDelete handlers added by the fixups and collection
            // setters stay on the previous tracker instance. Assigning null leaves the field null
            // until the next read creates a new tracker.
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
    
        // Reacts only to a change toward Deleted; other transitions are ignored. It runs when
        // ObjectStateChanging is raised, so the references are cleared as the visit is being
        // marked.
        private void HandleObjectStateChanging(object sender, global::RaltaZo.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == global::RaltaZo.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        ///
        /// Checks to see if ChangeTracking is currently in the process of deserializing.
        /// During deserialization, ChangeTracking should be disabled and all calls to set ChangeTracking
        /// will be ignored.
        /// The DataContractSerializer doesn't call a constructor when creating new instance of a class.
        /// Normally the OnDeserializing() event would indicate when deserialization starts but
        /// if a class has inheritance then OnDeserializing() is called multiple times once per constructor.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// This method is called at the beginning of deserialization.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Set at the start of reading so that setters and fixups skip cross-object work while
            // members are being filled.
            IsDeserializing = true;
        }
    
        /// <summary>
        /// This method is called at the end of deserialization.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Cleared before tracking is enabled, so the fixups run normally again by the time
            // tracking starts.
            IsDeserializing = false;
            // Tracking is switched on for every deserialized visit, whatever its setting was
            // before it was serialized.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// When the object is marked as deleted we want to null out all of the navigation properties and remove
        /// the entity from any collections.
        /// This is so we don't have orphaned references still hanging around.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each reference assigned null runs its fixup, which removes this visit from that
            // object's PatientVisits and, for the nullable keys, writes the key to null. The
            // Patient reference is cleared without touching PatientGUID.
            this.AdmissionType = null;
            this.AnesthesiaType = null;
            // Reading each collection property creates it if needed, so Clear() is never called on
            // null. What Clear does to the children depends on the CollectionChanged event it
            // raises; per-item removals would run the matching Fixup handler and detach each
            // child.
            BoardCases.Clear();
            Documents.Clear();
            this.EncounterType = null;
            ForeignDataSets.Clear();
            this.HospitalService = null;
            // Clearing MU_Stage1 runs FixupMU_Stage1, which, with tracking on, calls MarkAsDeleted
            // on the previous record unless that record is in the Added state.
            this.MU_Stage1 = null;
            this.PatientClass = null;
            // FixupPatient takes this visit out of the patient's PatientVisits and, with tracking
            // on, records the patient under "Patient" in OriginalValues.
            this.Patient = null;
            this.PatientType = null;
            this.Pt_Checklists.Clear();
            this.Pv_CodingImports.Clear();
            this.Pv_Diagnoses.Clear();
            this.Pv_Entries.Clear();
            // Pv_LabResults, Pv_VitalSigns and Pv_AnesthesiaStaffs are the collections whose
            // removal handlers call MarkAsDeleted on non-Added items with tracking on, so removals
            // reported for them go further than a detach.
            this.Pv_LabResults.Clear();
            this.Pv_NegProblems.Clear();
            this.Pv_Procedures.Clear();
            this.Pv_QAEntries.Clear();
            this.Pv_VitalSigns.Clear();
            this.Room = null;
            this.Pt_Allergies.Clear();
            this.Pt_Insurances.Clear();
            this.Pt_LabOrders.Clear();
            this.Pt_Medications.Clear();
            this.Pt_NextOfKins.Clear();
            this.Pt_Orders.Clear();
            this.Pt_Problems.Clear();
            this.Pt_RadiologyOrders.Clear();
            this.Pv_AnesthesiaStaffs.Clear();
            this.Pt_Vaccinations.Clear();
            this.Pv_Supplys.Clear();
        }

        #endregion

        #region Association Fixup
    
        // Keeps a lookup reference, its key and the lookup's PatientVisits collection in step
        // after the AdmissionType field has changed, then updates OriginalValues. previousValue is
        // the object replaced; skipKeys, when true, keeps the key as it was when the reference
        // becomes null.
        private void FixupAdmissionType(AdmissionType previousValue, bool skipKeys = false)
        {
            // Returns early while deserializing: the collections and keys on both sides are taken
            // as stored.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check lets the removal pass over a previous object whose collection no
            // longer holds this visit.
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (AdmissionType != null)
            {
                // Guarding with Contains keeps the visit from appearing twice if the other side
                // has already added it.
                if (!AdmissionType.PatientVisits.Contains(this))
                {
                    AdmissionType.PatientVisits.Add(this);
                }
                // Copies the key through the AdmissionTypeID setter; since the field already holds
                // the new object, that setter's mismatch test finds equal IDs and keeps the
                // reference. Example: new object with ID 3, old key 1, so the key becomes 3, 1 is
                // passed to RecordOriginalValue and the visit becomes Modified.
                AdmissionTypeID = AdmissionType.AdmissionTypeID;
            }
            else if (!skipKeys)
            {
                // With no reference the key is cleared unless skipKeys is true, in which case the
                // old ID is kept.
                AdmissionTypeID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If OriginalValues already holds the current object under "AdmissionType", the
                // property has been set back, so the entry is removed. Example: original A, set to
                // B, so RecordOriginalValue gets A; set back to A, the stored entry is A and is
                // dropped. Otherwise the replaced object is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("AdmissionType") 
                    && (ChangeTracker.OriginalValues["AdmissionType"] == AdmissionType))
                {
                    ChangeTracker.OriginalValues.Remove("AdmissionType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AdmissionType", previousValue);
                }
                // A newly attached AdmissionType that is not yet tracked has StartTracking called
                // on it, so objects joined to a tracked visit become tracked too; with tracking
                // off here, nothing is started.
                if (AdmissionType != null && !AdmissionType.ChangeTracker.ChangeTrackingEnabled)
                {
                    AdmissionType.StartTracking();
                }
            }
        }
    
        // Same steps as FixupAdmissionType for AnesthesiaType: detach from the old object's
        // PatientVisits, attach to the new one, copy or clear AnesthesiaTypeID, then maintain the
        // "AnesthesiaType" entry in OriginalValues.
        private void FixupAnesthesiaType(AnesthesiaType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (AnesthesiaType != null)
            {
                if (!AnesthesiaType.PatientVisits.Contains(this))
                {
                    AnesthesiaType.PatientVisits.Add(this);
                }
                // Writing the key re-enters the AnesthesiaTypeID setter, which records the old key
                // and marks the visit Modified when the ID actually changes.
                AnesthesiaTypeID = AnesthesiaType.AnesthesiaTypeID;
            }
            else if (!skipKeys)
            {
                AnesthesiaTypeID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AnesthesiaType") 
                    && (ChangeTracker.OriginalValues["AnesthesiaType"] == AnesthesiaType))
                {
                    ChangeTracker.OriginalValues.Remove("AnesthesiaType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AnesthesiaType", previousValue);
                }
                if (AnesthesiaType != null && !AnesthesiaType.ChangeTracker.ChangeTrackingEnabled)
                {
                    AnesthesiaType.StartTracking();
                }
            }
        }
    
        // Keeps EncounterType, EncounterTypeID and the lookup's PatientVisits consistent; all work
        // is skipped while deserializing.
        private void FixupEncounterType(EncounterType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (EncounterType != null)
            {
                if (!EncounterType.PatientVisits.Contains(this))
                {
                    EncounterType.PatientVisits.Add(this);
                }
                // Example: EncounterType with ID 2 replaces one with ID 5, so the visit leaves the
                // old PatientVisits, joins the new one, and the key goes from 5 to 2.
                EncounterTypeID = EncounterType.EncounterTypeID;
            }
            else if (!skipKeys)
            {
                EncounterTypeID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EncounterType") 
                    && (ChangeTracker.OriginalValues["EncounterType"] == EncounterType))
                {
                    ChangeTracker.OriginalValues.Remove("EncounterType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EncounterType", previousValue);
                }
                if (EncounterType != null && !EncounterType.ChangeTracker.ChangeTrackingEnabled)
                {
                    EncounterType.StartTracking();
                }
            }
        }
    
        // Keeps HospitalService, HospitalServiceID and the service's PatientVisits consistent, and
        // records the replaced service unless the assignment restores the original one.
        private void FixupHospitalService(HospitalService previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (HospitalService != null)
            {
                if (!HospitalService.PatientVisits.Contains(this))
                {
                    HospitalService.PatientVisits.Add(this);
                }
                HospitalServiceID = HospitalService.HospitalServiceID;
            }
            else if (!skipKeys)
            {
                HospitalServiceID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The entry is compared with the current reference after the assignment, so only a
                // return to the exact recorded value removes it; setting a third object records
                // the previous one again.
                if (ChangeTracker.OriginalValues.ContainsKey("HospitalService") 
                    && (ChangeTracker.OriginalValues["HospitalService"] == HospitalService))
                {
                    ChangeTracker.OriginalValues.Remove("HospitalService");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("HospitalService", previousValue);
                }
                if (HospitalService != null && !HospitalService.ChangeTracker.ChangeTrackingEnabled)
                {
                    HospitalService.StartTracking();
                }
            }
        }
    
        // Maintains the one-to-one link to the dependent MU_Stage1 record. It moves the cascade
        // subscription, sets or clears the record's PatientVisit, and, with tracking on, deletes a
        // replaced record that had been persisted, that is, any record not in the Added state.
        private void FixupMU_Stage1(MU_Stage1 previousValue)
        {
            // These subscription steps sit before the IsDeserializing check, so the record's
            // HandleCascadeDelete is attached to this visit's state events even while reading; it
            // is the only reference fixup here that does work during deserialization.
            if (previousValue != null)
            {
                ChangeTracker.ObjectStateChanging -= previousValue.HandleCascadeDelete;
            }
            if (MU_Stage1 != null)
            {
                ChangeTracker.ObjectStateChanging += MU_Stage1.HandleCascadeDelete;
            }
    
            if (IsDeserializing)
            {
                return;
            }
    
            // Breaks the old record's back reference only if it still points here, so a record
            // that has already been given to another visit keeps that link.
            if (previousValue != null && object.ReferenceEquals(previousValue.PatientVisit, this))
            {
                previousValue.PatientVisit = null;
            }
    
            if (MU_Stage1 != null)
            {
                // Sets the back reference on the new record; no key is copied on this side.
                MU_Stage1.PatientVisit = this;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MU_Stage1") 
                    && (ChangeTracker.OriginalValues["MU_Stage1"] == MU_Stage1))
                {
                    ChangeTracker.OriginalValues.Remove("MU_Stage1");
                }
                else
                {
                    // Replacing or clearing the record with tracking on deletes the old one:
                    // MarkAsDeleted is called unless it is still Added, in which case it is only
                    // detached. Restoring the original record removes the OriginalValues entry
                    // instead and deletes nothing.
                    ChangeTracker.RecordOriginalValue("MU_Stage1", previousValue);
                    if (previousValue != null && previousValue.ChangeTracker.State != ObjectState.Added)
                    {
                        previousValue.MarkAsDeleted();
                    }
                }
                if (MU_Stage1 != null && !MU_Stage1.ChangeTracker.ChangeTrackingEnabled)
                {
                    MU_Stage1.StartTracking();
                }
            }
        }
    
        // Keeps PatientClass, PatientClassID and the class's PatientVisits consistent; the key
        // write at the end is what produces the transient null described at the PatientClassID
        // setter.
        private void FixupPatientClass(PatientClass previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (PatientClass != null)
            {
                if (!PatientClass.PatientVisits.Contains(this))
                {
                    PatientClass.PatientVisits.Add(this);
                }
                PatientClassID = PatientClass.PatientClassID;
            }
            else if (!skipKeys)
            {
                // Reached when PatientClass was set to null, which includes a mismatch detected by
                // the PatientClassID setter; that setter then writes its own value over this null.
                PatientClassID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientClass") 
                    && (ChangeTracker.OriginalValues["PatientClass"] == PatientClass))
                {
                    ChangeTracker.OriginalValues.Remove("PatientClass");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientClass", previousValue);
                }
                if (PatientClass != null && !PatientClass.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientClass.StartTracking();
                }
            }
        }
    
        // Same shape as the other reference fixups but without skipKeys: PatientGUID is a
        // non-nullable Guid, so when Patient becomes null the key keeps its last value.
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.PatientVisits.Contains(this))
                {
                    Patient.PatientVisits.Add(this);
                }
                // A matching GUID leaves the key untouched. Example: Patient with GUID G is
                // assigned while PatientGUID is F, so the key becomes G, and the setter finds
                // Patient.PatientGUID equal to G and keeps the reference just set.
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient") 
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        // Keeps PatientType, PatientTypeID and the type's PatientVisits consistent, and starts
        // tracking on a newly attached type when this visit is tracked.
        private void FixupPatientType(PatientType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (PatientType != null)
            {
                if (!PatientType.PatientVisits.Contains(this))
                {
                    PatientType.PatientVisits.Add(this);
                }
                PatientTypeID = PatientType.PatientTypeID;
            }
            else if (!skipKeys)
            {
                PatientTypeID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientType") 
                    && (ChangeTracker.OriginalValues["PatientType"] == PatientType))
                {
                    ChangeTracker.OriginalValues.Remove("PatientType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientType", previousValue);
                }
                if (PatientType != null && !PatientType.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientType.StartTracking();
                }
            }
        }
    
        // Keeps Room, RoomID and the room's PatientVisits consistent. Moving a visit from room 10
        // to room 12 takes it out of room 10's collection, adds it to room 12's and sets RoomID to
        // 12.
        private void FixupRoom(Room previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientVisits.Contains(this))
            {
                previousValue.PatientVisits.Remove(this);
            }
    
            if (Room != null)
            {
                if (!Room.PatientVisits.Contains(this))
                {
                    Room.PatientVisits.Add(this);
                }
                RoomID = Room.RoomID;
            }
            else if (!skipKeys)
            {
                RoomID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Room") 
                    && (ChangeTracker.OriginalValues["Room"] == Room))
                {
                    ChangeTracker.OriginalValues.Remove("Room");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Room", previousValue);
                }
                if (Room != null && !Room.ChangeTracker.ChangeTrackingEnabled)
                {
                    Room.StartTracking();
                }
            }
        }
    
        // Handler for BoardCases.CollectionChanged. Added items are pointed at this visit and,
        // with tracking on, started and recorded as additions; removed items lose their back
        // reference if it points here and are recorded as removals. New items are handled before
        // old ones within one event.
        private void FixupBoardCases(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // The foreach casts each object in NewItems to BoardCas, so an item of another
                // type in the event throws InvalidCastException here.
                foreach (BoardCas item in e.NewItems)
                {
                    // The back reference is set for every added item, whether or not tracking is
                    // on.
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The literal "BoardCases" is how the tracker record names this property,
                        // so renaming the property means changing this string and the one used for
                        // removals.
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardCases", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (BoardCas item in e.OldItems)
                {
                    // Clears the back reference only when it still points here; a child already
                    // moved to another visit keeps its new link.
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded only with tracking on, and the child itself is not
                        // marked deleted for this collection.
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardCases", item);
                    }
                }
            }
        }
    
        // Handler for Documents.CollectionChanged: points added documents at this visit and
        // records them under "Documents" when tracking is on; removed ones are detached and
        // recorded, never deleted.
        private void FixupDocuments(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Document item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An untracked document joining a tracked visit has StartTracking
                            // called before its addition is recorded.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Documents", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Document item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Documents", item);
                    }
                }
            }
        }
    
        // Handler for ForeignDataSets.CollectionChanged; same detach-only handling as Documents,
        // recorded under "ForeignDataSets".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ForeignDataSets", item);
                    }
                }
            }
        }
    
        // Handler for Pt_Checklists.CollectionChanged; items are cast to Pt_Checklists and
        // recorded under the property name "Pt_Checklists".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists", item);
                    }
                }
            }
        }
    
        // Handler for Pv_CodingImports.CollectionChanged; added items are attached and, with
        // tracking on, started and recorded, while removed ones are detached and recorded.
        private void FixupPv_CodingImports(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_CodingImports item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_CodingImports", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_CodingImports item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_CodingImports", item);
                    }
                }
            }
        }
    
        // Handler for Pv_Diagnoses.CollectionChanged. Nothing is done while deserializing, so
        // diagnoses read from a stream keep whatever PatientVisit they were serialized with.
        private void FixupPv_Diagnoses(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_Diagnoses item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Diagnoses", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_Diagnoses item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Diagnoses", item);
                    }
                }
            }
        }
    
        // Handler for Pv_Entries.CollectionChanged; the plain attach and detach pattern, recorded
        // under "Pv_Entries".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Entries", item);
                    }
                }
            }
        }
    
        // Handler for Pv_LabResults.CollectionChanged. Besides the usual attach, detach and
        // recording, it subscribes each added result to this visit's ObjectStateChanging and, on
        // removal with tracking on, deletes any result that is not in the Added state.
        private void FixupPv_LabResults(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_LabResults item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_LabResults", item);
                    }
                    // Subscribed on every add, tracked or not, so the child receives this visit's
                    // ObjectStateChanging events. Adding the same child twice subscribes it twice,
                    // and each removal unsubscribes one.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_LabResults item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_LabResults", item);
                        // With tracking on, removing a result that is not Added marks it deleted
                        // rather than just detaching it. Example: a loaded result removed becomes
                        // Deleted; a result added in this session then removed is only detached.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribed whether or not tracking is on, matching the unconditional
                    // subscription on add.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
    
        // Handler for Pv_NegProblems.CollectionChanged; plain attach and detach, recorded under
        // "Pv_NegProblems".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_NegProblems", item);
                    }
                }
            }
        }
    
        // Handler for Pv_Procedures.CollectionChanged; removed procedures keep their tracker state
        // and are only detached.
        private void FixupPv_Procedures(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_Procedures item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Procedures", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_Procedures item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Procedures", item);
                    }
                }
            }
        }
    
        // Handler for Pv_QAEntries.CollectionChanged; plain attach and detach, recorded under
        // "Pv_QAEntries".
        private void FixupPv_QAEntries(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_QAEntries item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_QAEntries", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_QAEntries item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_QAEntries", item);
                    }
                }
            }
        }
    
        // Handler for Pv_VitalSigns.CollectionChanged, with the same cascade handling as
        // Pv_LabResults: subscribe on add, and on removal with tracking on, delete any item not in
        // the Added state, then unsubscribe.
        private void FixupPv_VitalSigns(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_VitalSigns item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_VitalSigns", item);
                    }
                    // Kept outside the tracking check so untracked visits still wire the child to
                    // their state events.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_VitalSigns item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_VitalSigns", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            // A vital-sign record removed from a tracked visit ends Deleted unless
                            // it was added in the same session.
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
    
        // Handler for Pt_Allergies.CollectionChanged; plain attach and detach, recorded under
        // "Pt_Allergies".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Allergies", item);
                    }
                }
            }
        }
    
        // Handler for Pt_Insurances.CollectionChanged; removed items are only detached and
        // recorded.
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Insurances", item);
                    }
                }
            }
        }
    
        // Handler for Pt_LabOrders.CollectionChanged; unlike Pv_LabResults there is no cascade
        // subscription and no deletion on removal.
        private void FixupPt_LabOrders(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_LabOrders item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_LabOrders", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pt_LabOrders item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_LabOrders", item);
                    }
                }
            }
        }
    
        // Handler for Pt_Medications.CollectionChanged; plain attach and detach, recorded under
        // "Pt_Medications".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }
    
        // Handler for Pt_NextOfKins.CollectionChanged; plain attach and detach, recorded under
        // "Pt_NextOfKins".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_NextOfKins", item);
                    }
                }
            }
        }
    
        // Handler for Pt_Orders.CollectionChanged; plain attach and detach, recorded under
        // "Pt_Orders".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders", item);
                    }
                }
            }
        }
    
        // Handler for Pt_Problems.CollectionChanged; plain attach and detach, recorded under
        // "Pt_Problems".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Problems", item);
                    }
                }
            }
        }
    
        // Handler for Pt_RadiologyOrders.CollectionChanged; plain attach and detach, recorded
        // under "Pt_RadiologyOrders".
        private void FixupPt_RadiologyOrders(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_RadiologyOrders item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_RadiologyOrders", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pt_RadiologyOrders item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_RadiologyOrders", item);
                    }
                }
            }
        }
    
        // Handler for Pv_AnesthesiaStaffs.CollectionChanged, the third cascade collection:
        // subscribe on add, and on removal with tracking on, delete any non-Added item, then
        // unsubscribe.
        private void FixupPv_AnesthesiaStaffs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_AnesthesiaStaffs item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_AnesthesiaStaffs", item);
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_AnesthesiaStaffs item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_AnesthesiaStaffs", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            // An anesthesia staff entry that was loaded or already saved becomes
                            // Deleted when removed from a tracked visit.
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
    
        // Handler for Pt_Vaccinations.CollectionChanged; plain attach and detach, recorded under
        // "Pt_Vaccinations".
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
                    item.PatientVisit = this;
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
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }
    
        // Handler for Pv_Supplys.CollectionChanged; plain attach and detach, recorded under
        // "Pv_Supplys", with no deletion on removal.
        private void FixupPv_Supplys(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_Supplys item in e.NewItems)
                {
                    item.PatientVisit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Supplys", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_Supplys item in e.OldItems)
                {
                    if (object.ReferenceEquals(item.PatientVisit, this))
                    {
                        item.PatientVisit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Supplys", item);
                    }
                }
            }
        }

        #endregion

    }

    #endregion

    #region Complex Types

    #endregion

}

#pragma warning restore 1591
