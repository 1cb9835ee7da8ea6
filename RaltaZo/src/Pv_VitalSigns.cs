/*
 * Holds one serializable row linking a patient visit to a Pt_VitalSigns record, where both GUIDs
 * carry key rules, so each foreign key is also part of the row's identity. With tracking on and
 * the row not Added, both key setters refuse changes, and both navigation setters refuse a parent
 * whose GUID differs from the stored key. Assigning a parent runs a fixup that moves the row
 * between the parents' Pv_VitalSigns collections, copies the parent's GUID into the key and
 * records the old reference. A tracker move to Deleted clears both references, and
 * HandleCascadeDelete marks the row deleted when the event it is attached to reports Deleted.
 * Fixups are skipped while a data-contract deserialization runs.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(Pt_VitalSigns))]
    [DataContract(IsReference=true)]
    public class Pv_VitalSigns : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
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
                    // Key rule: with tracking on, a different value is accepted only in the Added
                    // state; unlike a plain foreign key, no original value is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientVisitGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // A loaded PatientVisit with another GUID is dropped so key and reference
                        // agree; for example, a visit with GUID A and a new key B leaves
                        // PatientVisit null and removes this row from that visit's Pv_VitalSigns.
                        // Skipped during deserialization.
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
                            this.PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private System.Guid _patientVisitGUID;
    
        [DataMember()]
        public System.Guid Pt_VitalSignsGUID
        {
            get
            {
                return _pt_VitalSignsGUID;
            }
            set
            {
                if (_pt_VitalSignsGUID != value)
                {
                    // Same key rule as PatientVisitGUID: throws for a tracked row that is not
                    // Added, and never records an original value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_VitalSignsGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // Drops a loaded Pt_VitalSigns whose GUID differs from the new key,
                        // outside deserialization only.
                        if (this.Pt_VitalSigns != null && this.Pt_VitalSigns.Pt_VitalSignsGUID != value)
                        {
                            this.Pt_VitalSigns = null;
                        }
                    }
                    _pt_VitalSignsGUID = value;
                    OnPropertyChanged("Pt_VitalSignsGUID");
                }
            }
        }
        private System.Guid _pt_VitalSignsGUID;
    
        /// <summary>
        /// These scalar properties have no key rules: a changed value is stored and reported
        /// through OnPropertyChanged, which also marks the row Modified; assigning an equal value
        /// does nothing.
        /// </summary>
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
                // DateTime equality compares ticks only, so a value differing only in Kind is
                // treated as unchanged.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;
    
        [DataMember()]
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
                if (!object.ReferenceEquals(_patientVisit, value))
                {
                    // Because the visit's GUID is part of this row's key, a tracked row not in
                    // Added may only point at a visit with the same GUID: with key A, a visit
                    // whose GUID is B throws, while another instance whose GUID is A passes. Null
                    // never fails this check, which ClearNavigationProperties relies on.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && PatientVisitGUID != value.PatientVisitGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _patientVisit;
                    // The field is set before the fixup runs so the fixup sees the new reference
                    // and receives the old one as previousValue.
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;
    
        [DataMember()]
        public Pt_VitalSigns Pt_VitalSigns
        {
            get
            {
                return _pt_VitalSigns;
            }
            set
            {
                if (!object.ReferenceEquals(_pt_VitalSigns, value))
                {
                    // Same identifying-relationship check as PatientVisit, comparing against
                    // Pt_VitalSignsGUID; null passes.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && Pt_VitalSignsGUID != value.Pt_VitalSignsGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _pt_VitalSigns;
                    _pt_VitalSigns = value;
                    FixupPt_VitalSigns(previousValue);
                    OnNavigationPropertyChanged("Pt_VitalSigns");
                }
            }
        }
        private Pt_VitalSigns _pt_VitalSigns;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; every other state becomes Modified before
            // listeners hear of the change. Reading ChangeTracker here creates a tracker if none
            // exists.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Navigation changes only notify listeners and leave the tracker state to the key setters.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
            #region INotifyPropertyChanged
        /// <summary>
        /// Private backing event, reachable only through the explicit INotifyPropertyChanged
        /// implementation.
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
                // Created on first read and subscribed to HandleObjectStateChanging, so delete
                // handling works even without an assigned tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Moves the subscription from the old tracker to the new one; assigning null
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
            // On a move to Deleted both references are set to null, which through the fixups
            // removes this row from its parents' collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Runs after _patientVisit holds the new value. For a tracked row not in Added the
        /// navigation setter has already ensured the GUIDs match, so the key copy below only
        /// happens for Added or untracked rows, where the key setter allows it.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep each visit's Pv_VitalSigns free of duplicates.
            if (previousValue != null && previousValue.Pv_VitalSigns.Contains(this))
            {
                previousValue.Pv_VitalSigns.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pv_VitalSigns.Contains(this))
                {
                    PatientVisit.Pv_VitalSigns.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the reference stored as original drops that record because nothing
                // differs overall; any other change passes previousValue to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // A newly attached visit whose tracker reports tracking disabled gets
                // StartTracking called on it.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupPatientVisit for the vital-signs parent: detach from the old Pv_VitalSigns,
        /// attach to the new one, copy its GUID into the key under the same Added-or-untracked
        /// rule, and record or cancel the original reference.
        /// </summary>
        private void FixupPt_VitalSigns(Pt_VitalSigns previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_VitalSigns.Contains(this))
            {
                previousValue.Pv_VitalSigns.Remove(this);
            }
    
            if (Pt_VitalSigns != null)
            {
                if (!Pt_VitalSigns.Pv_VitalSigns.Contains(this))
                {
                    Pt_VitalSigns.Pv_VitalSigns.Add(this);
                }
                if (Pt_VitalSignsGUID != Pt_VitalSigns.Pt_VitalSignsGUID)
                {
                    Pt_VitalSignsGUID = Pt_VitalSigns.Pt_VitalSignsGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_VitalSigns")
                    && ChangeTracker.OriginalValues["Pt_VitalSigns"] == Pt_VitalSigns)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_VitalSigns");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_VitalSigns", previousValue);
                }
                if (Pt_VitalSigns != null && !Pt_VitalSigns.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_VitalSigns.StartTracking();
                }
            }
        }

        #endregion
        #region Serialization Fixup callbacks

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; setters and fixups
        /// check it to skip all cross-object updates while the serializer assigns members.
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
            // Clears the flag so later assignments run the fixups again, then switches tracking on
            // for the deserialized row.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
        #region Cascade Delete Fixup callbacks
        
        /// <summary>
        /// Has the signature of an ObjectStateChanging handler; only a reported new state of
        /// Deleted calls MarkAsDeleted on this row, and every other state is ignored.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }
    
        /// <summary>
        /// Virtual so derived types can clear further references. Each null assignment passes the
        /// identifying-relationship checks and detaches this row from its parent's collection; the
        /// key GUIDs keep their values because the fixups copy keys only from a non-null parent.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.PatientVisit = null;
            this.Pt_VitalSigns = null;
        }

        #endregion
    }
}
