/*
 * Holds one coding entry for a patient visit as a serializable entity that tracks its own changes:
 * a code with up to four modifiers, its code system, source and sort order. Scalar setters notify
 * listeners and flag the entity Modified. Once tracked, the int key Pv_CodingImportID rejects
 * changes unless the entity is Added. PatientVisitGUID and the PatientVisit reference are kept in
 * step: a mismatched key drops the reference. Assigning a reference runs FixupPatientVisit, which
 * moves this entity between the visits' Pv_CodingImports collections, copies the GUID and records
 * the prior reference. Deserialization suspends that fixup, and tracking is enabled when it
 * completes.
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
    [KnownType(typeof(PatientVisit))]
    public class Pv_CodingImports: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Example: with tracking enabled and state Modified, assigning 12 over 11 throws.
        /// Assigning 11 again returns early, before the check.
        /// </summary>
        [DataMember]
        public int Pv_CodingImportID
        {
            get { return _pv_CodingImportID; }
            set
            {
                if (_pv_CodingImportID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pv_CodingImportID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pv_CodingImportID = value;
                    OnPropertyChanged("Pv_CodingImportID");
                }
            }
        }
        private int _pv_CodingImportID;
    
        /// <summary>
        /// Key of the related visit. It is non-nullable, so releasing PatientVisit never resets it.
        /// </summary>
        [DataMember]
        public global::System.Guid PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // The outgoing GUID reaches the tracker before the reference is touched.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // Example: PatientVisit is loaded with GUID A and the key is set to B. The
                        // reference becomes null and FixupPatientVisit removes this entity from
                        // A's collection. Only then is _patientVisitGUID set to B, leaving no
                        // reference until a visit with B is assigned.
                        if (PatientVisit != null && PatientVisit.PatientVisitGUID != value)
                        {
                            PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private global::System.Guid _patientVisitGUID;
    
        [DataMember]
        public global::System.DateTime DOS
        {
            get { return _dOS; }
            set
            {
                // DateTime equality compares ticks only, so a value differing only in Kind raises
                // no notification.
                if (_dOS != value)
                {
                    _dOS = value;
                    OnPropertyChanged("DOS");
                }
            }
        }
        private global::System.DateTime _dOS;
    
        /// <summary>
        /// Code and the four modifier slots are independent strings. None is validated or cleared
        /// when another changes.
        /// </summary>
        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
    
        [DataMember]
        public string Modifier1
        {
            get { return _modifier1; }
            set
            {
                if (_modifier1 != value)
                {
                    _modifier1 = value;
                    OnPropertyChanged("Modifier1");
                }
            }
        }
        private string _modifier1;
    
        [DataMember]
        public string Modifier2
        {
            get { return _modifier2; }
            set
            {
                if (_modifier2 != value)
                {
                    _modifier2 = value;
                    OnPropertyChanged("Modifier2");
                }
            }
        }
        private string _modifier2;
    
        [DataMember]
        public string Modifier3
        {
            get { return _modifier3; }
            set
            {
                if (_modifier3 != value)
                {
                    _modifier3 = value;
                    OnPropertyChanged("Modifier3");
                }
            }
        }
        private string _modifier3;
    
        [DataMember]
        public string Modifier4
        {
            get { return _modifier4; }
            set
            {
                if (_modifier4 != value)
                {
                    _modifier4 = value;
                    OnPropertyChanged("Modifier4");
                }
            }
        }
        private string _modifier4;
    
        [DataMember]
        public string CodeSystem
        {
            get { return _codeSystem; }
            set
            {
                if (_codeSystem != value)
                {
                    _codeSystem = value;
                    OnPropertyChanged("CodeSystem");
                }
            }
        }
        private string _codeSystem;
    
        [DataMember]
        public string Source
        {
            get { return _source; }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        private string _source;
    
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
    
        [DataMember]
        public Nullable<int> SortOrder
        {
            get { return _sortOrder; }
            set
            {
                // Lifted equality: null against a value counts as a change, while null against
                // null does nothing.
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Assigning a visit copies its PatientVisitGUID here and adds this entity to its
        /// Pv_CodingImports. It is compared by reference, so an equal but distinct instance still
        /// counts as a change.
        /// </summary>
        [DataMember]
        public PatientVisit PatientVisit
        {
            get { return _patientVisit; }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    // Captured before the overwrite, so the fixup can leave the old visit's
                    // collection and record the old reference.
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    // Notifies without flagging Modified. A resulting GUID change does that
                    // through OnPropertyChanged.
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so inserts and deletes keep
        /// their state through later edits.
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
        /// subscription from any old tracker to the new one.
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
        /// A move to Deleted clears PatientVisit, which removes this entity from the visit's
        /// collection while PatientVisitGUID keeps its value.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. The key setter and
        /// the fixup read it to leave incoming values as sent.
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
    
         protected virtual void ClearNavigationProperties()
        {
            PatientVisit = null;
        }

        #endregion
    
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Keeps PatientVisit, PatientVisitGUID and the Pv_CodingImports collections on the old and
        /// new visits in step. Clearing the reference does not reset the GUID.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue)
        {
            // Returns before touching collections or the key, so a graph being read is not
            // rewired.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make linking idempotent when the visit side has already added or
            // removed this entity.
            if (previousValue != null && previousValue.Pv_CodingImports.Contains(this))
            {
                previousValue.Pv_CodingImports.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pv_CodingImports.Contains(this))
                {
                    PatientVisit.Pv_CodingImports.Add(this);
                }
                // Runs the key setter. Because the reference already matches, that setter does not
                // null it again.
                PatientVisitGUID = PatientVisit.PatientVisitGUID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original equals the new reference, the change has been undone and
                // the entry is dropped. Example: visit A to B hands A to RecordOriginalValue; a
                // later B to A finds A stored and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // A linked visit whose tracking is off gets StartTracking, so it comes under
                // tracking along with this entity.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }

        #endregion
    }

    #endregion
}
