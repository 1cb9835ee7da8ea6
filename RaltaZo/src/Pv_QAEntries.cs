/*
 * Holds one serializable record that links a patient visit to a QA indicator. It keeps the scalar
 * foreign keys, the navigation references and the Pv_QAEntries collections on both related objects
 * consistent with each other. Scalar setters report through OnPropertyChanged, which also moves
 * the shared ObjectChangeTracker to Modified unless the entity is Added or Deleted. Assigning a
 * navigation property runs a fixup that moves this entry from the old parent's collection to the
 * new one, copies the parent's key into the foreign key and records the previous reference. Fixups
 * are skipped while a data-contract deserialization is running, and a move of the tracker to
 * Deleted clears both references.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    /// <summary>
    /// The KnownType attributes let the data-contract serializer resolve the related types, and
    /// IsReference=true writes each shared object once by reference, so the mutual references
    /// between this entry and its parents can round-trip without endless nesting.
    /// </summary>
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(QAIndicator))]
    [DataContract(IsReference=true)]
    public class Pv_QAEntries : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. Once tracking is enabled, setting a different value throws unless the state
        /// is Added, while assigning the value it already has is a no-op because the equality check
        /// comes first.
        /// </summary>
        [DataMember()]
        public System.Guid Pv_QAEntryGUID
        {
            get
            {
                return _pv_QAEntryGUID;
            }
            set
            {
                if (_pv_QAEntryGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pv_QAEntryGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pv_QAEntryGUID = value;
                    OnPropertyChanged("Pv_QAEntryGUID");
                }
            }
        }
        private System.Guid _pv_QAEntryGUID;
    
        [DataMember()]
        public System.Guid PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // The old key is passed to RecordOriginalValue before it is overwritten;
                    // unlike the primary key, this foreign key may change in any state.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // Keeps the key and the reference from disagreeing: with PatientVisit
                        // holding a visit whose GUID is A, setting this to B sets PatientVisit to
                        // null, and FixupPatientVisit then removes this entry from that visit's
                        // Pv_QAEntries. During deserialization the reference is left untouched.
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
        private System.Guid _patientVisitGUID;
    
        [DataMember()]
        public int QAIndicatorID
        {
            get
            {
                return _qAIndicatorID;
            }
            set
            {
                if (_qAIndicatorID != value)
                {
                    // Same pattern as PatientVisitGUID: record the old id, then drop a loaded
                    // QAIndicator whose QAIndicatorID no longer matches the new value.
                    ChangeTracker.RecordOriginalValue("QAIndicatorID", _qAIndicatorID);
                    if (!IsDeserializing)
                    {
                        if (QAIndicator != null && QAIndicator.QAIndicatorID != value)
                        {
                            QAIndicator = null;
                        }
                    }
                    _qAIndicatorID = value;
                    OnPropertyChanged("QAIndicatorID");
                }
            }
        }
        private int _qAIndicatorID;
    
        /// <summary>
        /// The remaining scalar properties have no key rules: a changed value is stored and
        /// reported through OnPropertyChanged, which also marks the entity Modified, while an equal
        /// value (string equality by content) does nothing.
        /// </summary>
        [DataMember()]
        public string ReportedBy
        {
            get
            {
                return _reportedBy;
            }
            set
            {
                if (_reportedBy != value)
                {
                    _reportedBy = value;
                    OnPropertyChanged("ReportedBy");
                }
            }
        }
        private string _reportedBy;
    
        [DataMember()]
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
    
        [DataMember()]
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
    
        [DataMember()]
        public System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in its Kind
                // counts as unchanged and raises no notification.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;
    
        [DataMember()]
        public int StatusId
        {
            get
            {
                return _statusId;
            }
            set
            {
                if (_statusId != value)
                {
                    _statusId = value;
                    OnPropertyChanged("StatusId");
                }
            }
        }
        private int _statusId;

        #endregion
        #region Navigation Properties
    
        [DataMember()]
        public PatientVisit PatientVisit
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                // Reference identity, not equality, decides whether anything changes. The old
                // reference is captured before the field is overwritten so FixupPatientVisit can
                // detach this entry from it.
                if (!object.ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    // Navigation changes do not touch the tracker state here; any move to Modified
                    // comes from the foreign-key setter that the fixup may call.
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;
    
        [DataMember()]
        public QAIndicator QAIndicator
        {
            get
            {
                return _qAIndicator;
            }
            set
            {
                if (!object.ReferenceEquals(_qAIndicator, value))
                {
                    var previousValue = _qAIndicator;
                    _qAIndicator = value;
                    FixupQAIndicator(previousValue);
                    OnNavigationPropertyChanged("QAIndicator");
                }
            }
        }
        private QAIndicator _qAIndicator;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept so that a new or deleted entity is not turned into
            // Modified; every other state becomes Modified before listeners are notified. Reading
            // ChangeTracker here creates a tracker if none exists yet.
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
            #region INotifyPropertyChanged
        /// <summary>
        /// The backing event is private and exposed only through the explicit
        /// INotifyPropertyChanged implementation, so subscribers must go through the interface.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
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

        #endregion
    
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first read and subscribed to
                // HandleObjectStateChanging, so the delete handling is wired even if no tracker
                // was ever assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The setter moves the subscription from the old tracker to the new one so only
                // the current tracker can trigger the delete handling; assigning null
                // unsubscribes, and the next read creates a fresh tracker.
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
    
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On a move to Deleted both references are set to null, and through the fixups this
            // entry is removed from its parents' collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Runs after _patientVisit already holds the new value; previousValue is the reference it
        /// replaced.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep each parent's Pv_QAEntries free of duplicates when the
            // entry is already present or absent.
            if (previousValue != null && previousValue.Pv_QAEntries.Contains(this))
            {
                previousValue.Pv_QAEntries.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pv_QAEntries.Contains(this))
                {
                    PatientVisit.Pv_QAEntries.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    // Goes through the PatientVisitGUID setter, which records the original key and
                    // marks the entity Modified; its reference check then sees a matching GUID and
                    // leaves PatientVisit in place.
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference returns to the value stored as original, that record is dropped
                // because nothing differs overall; otherwise previousValue is passed to
                // RecordOriginalValue. For example, if V1 was stored when V2 replaced it, setting
                // V1 again removes the stored entry.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // A newly attached parent whose tracker reports tracking disabled gets
                // StartTracking called on it.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPatientVisit for the indicator: detach from the old indicator's
        /// Pv_QAEntries, attach to the new one, copy its QAIndicatorID into the foreign key, and
        /// record or cancel the original reference.
        /// </summary>
        private void FixupQAIndicator(QAIndicator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_QAEntries.Contains(this))
            {
                previousValue.Pv_QAEntries.Remove(this);
            }
    
            if (QAIndicator != null)
            {
                if (!QAIndicator.Pv_QAEntries.Contains(this))
                {
                    QAIndicator.Pv_QAEntries.Add(this);
                }
                if (QAIndicatorID != QAIndicator.QAIndicatorID)
                {
                    QAIndicatorID = QAIndicator.QAIndicatorID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("QAIndicator")
                    && ChangeTracker.OriginalValues["QAIndicator"] == QAIndicator)
                {
                    ChangeTracker.OriginalValues.Remove("QAIndicator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("QAIndicator", previousValue);
                }
                if (QAIndicator != null && !QAIndicator.ChangeTracker.ChangeTrackingEnabled)
                {
                    QAIndicator.StartTracking();
                }
            }
        }

        #endregion
        #region Serialization Fixup callbacks

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; the fixups and the
        /// foreign-key setters check it to skip all cross-object updates while the serializer
        /// assigns members.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Clears the flag so later assignments run the fixups again, and switches tracking on
            // for the deserialized entity.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
        #region Cascade Delete Fixup callbacks
            
        /// <summary>
        /// Virtual so derived types can clear further references. Each null assignment runs its
        /// fixup, detaching this entry from the parent collection; PatientVisitGUID and
        /// QAIndicatorID keep their last values because the fixups copy keys only from a non-null
        /// parent.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.PatientVisit = null;
            this.QAIndicator = null;
        }

        #endregion
    }
}
