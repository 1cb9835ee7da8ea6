/*
 * Holds one procedure record for a patient as a serializable entity that tracks its own changes.
 * It keeps three references (patient, procedure, anesthesia type) consistent with their key values
 * and with the Pt_Procedures collections on the related objects. Scalar setters raise change
 * notification and flag the entity Modified through OnPropertyChanged, and key setters also drop a
 * reference whose key no longer matches. Navigation setters hand off to a Fixup method, which
 * moves this entity between collections, copies the related key and records the prior reference.
 * While data-contract deserialization runs, IsDeserializing suppresses that fixup, and tracking is
 * switched on only once deserialization ends.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Procedure))]
    [KnownType(typeof(AnesthesiaType))]
    [KnownType(typeof(Patient))]
    public class Pt_Procedures: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. Once tracking is enabled it may change only while the entity is Added. An
        /// unchanged value returns before that check, so reassigning the same GUID never throws.
        /// </summary>
        [DataMember]
        public global::System.Guid Pt_ProcedureGUID
        {
            get { return _pt_ProcedureGUID; }
            set
            {
                if (_pt_ProcedureGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_ProcedureGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_ProcedureGUID = value;
                    OnPropertyChanged("Pt_ProcedureGUID");
                }
            }
        }
        private global::System.Guid _pt_ProcedureGUID;
    
        /// <summary>
        /// Key of the related Patient. Because it is a non-nullable Guid, clearing the Patient
        /// reference leaves the old value in place instead of resetting it.
        /// </summary>
        [DataMember]
        public global::System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // The outgoing value goes to the tracker before anything else runs, including
                    // the nested setter calls that dropping the reference can trigger.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // A loaded Patient whose PatientGUID differs from the new key is released,
                        // so the reference and the key cannot disagree. This is skipped while
                        // deserializing, so incoming values are left as sent.
                        if (Patient != null && Patient.PatientGUID != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _patientGUID;
    
        [DataMember]
        public Nullable<int> ProcedureID
        {
            get { return _procedureID; }
            set
            {
                if (_procedureID != value)
                {
                    ChangeTracker.RecordOriginalValue("ProcedureID", _procedureID);
                    if (!IsDeserializing)
                    {
                        // Example: Procedure is loaded with ProcedureID 5 and the key is set to 7.
                        // Procedure = null runs FixupProcedure, which resets this key to null
                        // through a nested call. Control then returns here and _procedureID
                        // becomes 7, so listeners see two ProcedureID notifications.
                        if (Procedure != null && Procedure.ProcedureID != value)
                        {
                            Procedure = null;
                        }
                    }
                    _procedureID = value;
                    OnPropertyChanged("ProcedureID");
                }
            }
        }
        private Nullable<int> _procedureID;
    
        /// <summary>
        /// Plain scalar: the setter notifies and marks the entity Modified only when the new string
        /// differs. No key or reference bookkeeping is done.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        /// <summary>
        /// Held as a string; the setter does no parsing or format check.
        /// </summary>
        [DataMember]
        public string DateOfService
        {
            get { return _dateOfService; }
            set
            {
                if (_dateOfService != value)
                {
                    _dateOfService = value;
                    OnPropertyChanged("DateOfService");
                }
            }
        }
        private string _dateOfService;
    
        /// <summary>
        /// SiteID and LateralityID have no navigation property in this class, so setting them only
        /// notifies.
        /// </summary>
        [DataMember]
        public Nullable<int> SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    _siteID = value;
                    OnPropertyChanged("SiteID");
                }
            }
        }
        private Nullable<int> _siteID;
    
        /// <summary>
        /// Non-nullable, so a new instance reads 0 until assigned; StatusID behaves the same way.
        /// </summary>
        [DataMember]
        public int Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }
        private int _unit;
    
        [DataMember]
        public Nullable<int> LateralityID
        {
            get { return _lateralityID; }
            set
            {
                if (_lateralityID != value)
                {
                    _lateralityID = value;
                    OnPropertyChanged("LateralityID");
                }
            }
        }
        private Nullable<int> _lateralityID;
    
        [DataMember]
        public Nullable<int> AnesthesiaTypeID
        {
            get { return _anesthesiaTypeID; }
            set
            {
                if (_anesthesiaTypeID != value)
                {
                    // Same pattern as ProcedureID: record the old value, drop a mismatched
                    // AnesthesiaType unless deserializing, then store the new value and notify.
                    ChangeTracker.RecordOriginalValue("AnesthesiaTypeID", _anesthesiaTypeID);
                    if (!IsDeserializing)
                    {
                        if (AnesthesiaType != null && AnesthesiaType.AnesthesiaTypeID != value)
                        {
                            AnesthesiaType = null;
                        }
                    }
                    _anesthesiaTypeID = value;
                    OnPropertyChanged("AnesthesiaTypeID");
                }
            }
        }
        private Nullable<int> _anesthesiaTypeID;
    
        [DataMember]
        public bool NerveBlock
        {
            get { return _nerveBlock; }
            set
            {
                if (_nerveBlock != value)
                {
                    _nerveBlock = value;
                    OnPropertyChanged("NerveBlock");
                }
            }
        }
        private bool _nerveBlock;
    
        [DataMember]
        public string Attributes
        {
            get { return _attributes; }
            set
            {
                if (_attributes != value)
                {
                    _attributes = value;
                    OnPropertyChanged("Attributes");
                }
            }
        }
        private string _attributes;
    
        [DataMember]
        public string Comment
        {
            get { return _comment; }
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
    
        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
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
    
        [DataMember]
        public global::System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                // DateTime equality compares ticks only, so two values that differ only in Kind
                // count as equal and raise no notification.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _lastModified;
    
        [DataMember]
        public int StatusID
        {
            get { return _statusID; }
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

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Assigning a type also rewrites AnesthesiaTypeID and the type's Pt_Procedures collection
        /// through FixupAnesthesiaType.
        /// </summary>
        [DataMember]
        public AnesthesiaType AnesthesiaType
        {
            get { return _anesthesiaType; }
            set
            {
                // Compared by reference, so an equal but distinct instance still counts as a
                // change.
                if (!ReferenceEquals(_anesthesiaType, value))
                {
                    // The old reference is captured before the field is overwritten, because the
                    // fixup needs it to leave the old collection and to record it as the original
                    // value.
                    var previousValue = _anesthesiaType;
                    _anesthesiaType = value;
                    FixupAnesthesiaType(previousValue);
                    // Navigation changes notify without flagging Modified. Any accompanying key
                    // change does that through OnPropertyChanged.
                    OnNavigationPropertyChanged("AnesthesiaType");
                }
            }
        }
        private AnesthesiaType _anesthesiaType;
    
        /// <summary>
        /// Assigning a Patient copies its PatientGUID here and adds this entity to its
        /// Pt_Procedures. Assigning null leaves PatientGUID unchanged.
        /// </summary>
        [DataMember]
        public Patient Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        [DataMember]
        public Procedure Procedure
        {
            get { return _procedure; }
            set
            {
                if (!ReferenceEquals(_procedure, value))
                {
                    var previousValue = _procedure;
                    _procedure = value;
                    FixupProcedure(previousValue);
                    OnNavigationPropertyChanged("Procedure");
                }
            }
        }
        private Procedure _procedure;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so a new row keeps its Added
        /// state and a deleted row keeps its Deleted state through later edits.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface implementation: subscribers attach through INotifyPropertyChanged,
        /// and the backing event stays private.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion
    
        #region IObjectWithChangeTracker Members
    
        /// <summary>
        /// Created lazily on first read and subscribed to state changes. The setter moves that
        /// subscription from the old tracker to the new one, so a replaced tracker no longer drives
        /// this entity.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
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
        private ObjectChangeTracker _changeTracker;
    
        #endregion

        #region ChangeTracking Methods
    
        /// <summary>
        /// When the tracker announces a move to Deleted, all three references are cleared. This
        /// also removes this entity from each related collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Key setters and
        /// fixups read it to leave the incoming graph untouched.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on only after the whole object has been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
         /// <summary>
         /// Setting each reference to null runs its fixup. As a result AnesthesiaTypeID and
         /// ProcedureID fall back to null, while PatientGUID keeps its value.
         /// </summary>
         protected virtual void ClearNavigationProperties()
        {
            AnesthesiaType = null;
            Patient = null;
            Procedure = null;
        }

        #endregion
    
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Keeps AnesthesiaType, AnesthesiaTypeID and the Pt_Procedures collections on the old and
        /// new types in step. When skipKeys is true, clearing the reference leaves AnesthesiaTypeID
        /// as it was.
        /// </summary>
        private void FixupAnesthesiaType(AnesthesiaType previousValue, bool skipKeys = false)
        {
            // Returns before touching collections or keys, so a graph being read is not rewired.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make linking idempotent: if the other side already added or
            // removed this entity, there is no duplicate entry and no redundant removal.
            if (previousValue != null && previousValue.Pt_Procedures.Contains(this))
            {
                previousValue.Pt_Procedures.Remove(this);
            }
    
            if (AnesthesiaType != null)
            {
                if (!AnesthesiaType.Pt_Procedures.Contains(this))
                {
                    AnesthesiaType.Pt_Procedures.Add(this);
                }
                // This assignment runs the key setter. Because AnesthesiaType already matches the
                // key, that setter does not null the reference again.
                AnesthesiaTypeID = AnesthesiaType.AnesthesiaTypeID;
            }
            else if (!skipKeys)
            {
                AnesthesiaTypeID = default(Nullable<int>);
            }
    
            // If the stored original equals the new reference, the change has been undone and the
            // entry is dropped. Otherwise the previous reference goes to RecordOriginalValue.
            // Example: A to B hands A over; a later B to A finds A stored and removes it.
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
                // A newly linked type whose tracking is off gets StartTracking, so it comes under
                // tracking along with this entity.
                if (AnesthesiaType != null && !AnesthesiaType.ChangeTracker.ChangeTrackingEnabled)
                {
                    AnesthesiaType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAnesthesiaType, but with no skipKeys and no key reset when Patient
        /// becomes null, since PatientGUID is a non-nullable Guid.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Procedures.Contains(this))
            {
                previousValue.Pt_Procedures.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Procedures.Contains(this))
                {
                    Patient.Pt_Procedures.Add(this);
                }
                PatientGUID = Patient.PatientGUID;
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
    
        /// <summary>
        /// Mirrors FixupAnesthesiaType for Procedure and ProcedureID, including the skipKeys
        /// option.
        /// </summary>
        private void FixupProcedure(Procedure previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Procedures.Contains(this))
            {
                previousValue.Pt_Procedures.Remove(this);
            }
    
            if (Procedure != null)
            {
                if (!Procedure.Pt_Procedures.Contains(this))
                {
                    Procedure.Pt_Procedures.Add(this);
                }
                ProcedureID = Procedure.ProcedureID;
            }
            else if (!skipKeys)
            {
                // Reached when the reference is cleared. This nested ProcedureID assignment
                // produces the first of the two notifications in the key-mismatch case.
                ProcedureID = default(Nullable<int>);
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Procedure")
                    && (ChangeTracker.OriginalValues["Procedure"] == Procedure))
                {
                    ChangeTracker.OriginalValues.Remove("Procedure");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Procedure", previousValue);
                }
                if (Procedure != null && !Procedure.ChangeTracker.ChangeTrackingEnabled)
                {
                    Procedure.StartTracking();
                }
            }
        }

        #endregion
    }

    #endregion
}
