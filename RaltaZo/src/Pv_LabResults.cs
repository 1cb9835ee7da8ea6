/*
 * Holds an entity whose identity is the pair of a patient visit's GUID and a Pt_LabResults GUID,
 * plus a comment and audit fields, as a serializable object. Each navigation reference also
 * supplies part of the key. Once the entity is tracked and not Added, it refuses a new key value
 * or a principal whose key differs. The Fixup methods copy keys from newly assigned principals and
 * keep both principals' Pv_LabResults collections in step. IsDeserializing suspends fixup while a
 * graph is read, a change to Deleted clears both references, and HandleCascadeDelete marks this
 * entity deleted when the tracker it is attached to reports Deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference lets both principals and their Pv_LabResults collections refer back to this same
    /// instance when serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(Pt_LabResults))]

    public class Pv_LabResults : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// First half of the composite key. It follows the key rule below and records no original
        /// value, but it also detaches a mismatched PatientVisit.
        /// </summary>
        [DataMember]
        public System.Guid PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientVisitGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // When the change is allowed, a PatientVisit whose GUID differs is detached,
                    // and FixupPatientVisit leaves the key alone, so the assignment below stores
                    // the new value. Trace: an Added entity holding visit G1 and given G2 loses
                    // its PatientVisit reference and ends with PatientVisitGUID G2.
                    if (!IsDeserializing)
                    {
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
    
        [DataMember]
        public System.Guid Pt_LabResultGUID
        {
            get { return _pt_LabResultGUID; }
            set
            {
                if (_pt_LabResultGUID != value)
                {
                    // Second half of the key, under the same rule: it throws for a tracked entity
                    // in any state but Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_LabResultGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // Same detaching as for PatientVisit, so a Pt_LabResults whose key no
                        // longer matches is dropped before the new value is stored.
                        if (this.Pt_LabResults != null && this.Pt_LabResults.Pt_LabResultGUID != value)
                        {
                            this.Pt_LabResults = null;
                        }
                    }
                    _pt_LabResultGUID = value;
                    OnPropertyChanged("Pt_LabResultGUID");
                }
            }
        }
        private System.Guid _pt_LabResultGUID;
    
        [DataMember]
        public string Comment
        {
            get { return _comment; }
            set
            {
                // String inequality compares contents, so only a real text change, or null to
                // empty and back, marks the entity modified.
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
        public System.DateTime LastModified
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
        private System.DateTime _lastModified;
    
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
    
        [DataMember]
        public PatientVisit PatientVisit
        {
            get { return _patientVisit; }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    // For a tracked entity that is not Added, a principal can be swapped only for
                    // one whose key equals the current key, since the key may no longer change.
                    // Null always passes, which lets ClearNavigationProperties detach a deleted
                    // entity. Example: with key G1, assigning a visit with G1 succeeds, while one
                    // with G2 throws before any field changes.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && PatientVisitGUID != value.PatientVisitGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    // The fixup copies the principal's GUID into PatientVisitGUID. Outside the
                    // Added state the check above has already ensured the GUIDs match, so the key
                    // setter sees no change and does not throw.
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;
    
        [DataMember]
        public Pt_LabResults Pt_LabResults
        {
            get { return _pt_LabResults; }
            set
            {
                if (!ReferenceEquals(_pt_LabResults, value))
                {
                    // Same rule for the lab result principal: a tracked, non-Added entity accepts
                    // only a Pt_LabResults carrying the same Pt_LabResultGUID, or null.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && Pt_LabResultGUID != value.Pt_LabResultGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _pt_LabResults;
                    _pt_LabResults = value;
                    FixupPt_LabResults(previousValue);
                    OnNavigationPropertyChanged("Pt_LabResults");
                }
            }
        }
        private Pt_LabResults _pt_LabResults;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Scalar and key changes move an entity that is neither Added nor Deleted to Modified. A
        /// key set while Added therefore leaves the state Added.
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

        /// <summary>
        /// Reference changes notify without altering the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and subscribed to HandleObjectStateChanging. The setter below
                // moves that subscription when a tracker is replaced.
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
 
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) 
        { 
            // A change to Deleted detaches both principals, taking this entity out of their
            // Pv_LabResults collections.
            if (e.NewState == ObjectState.Deleted) 
            { 
                ClearNavigationProperties(); 
            } 
        } 

        #endregion

        #region Association Fixup

        /// <summary>
        /// Set only by the serializer callbacks below; while true, both Fixup methods return at
        /// once and the key setters leave references untouched.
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
            // From this point the entity is tracked, so the key setters and the principal checks
            // apply.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        // This entity type is the dependent end in at least one association that performs cascade deletes.
        // This event handler will process notifications that occur when the principal end is deleted.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a transition to Deleted is acted on; any other state change on the sending
            // tracker is ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        // This entity includes many-to-one navigation properties to principal entities in an association
        // that performs cascade deletes. For any dependent entity, the foreign key(s) for these
        // navigation properties are configured to represent the association's referential constraint.
        // If the object was deleted for any reason aside from the deletion of the principal entity, the
        // corresponding navigation properties on this entity should be cleared to ensure that the
        // relationships in the object graph are consistent.
        protected virtual void ClearNavigationProperties()
        {
            // Null passes the identifying-relationship checks in both setters, and neither Fixup
            // method has a branch that clears a key, so both GUIDs stay set.
            this.PatientVisit = null;
            this.Pt_LabResults = null;
        }

        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupPatientVisit(PatientVisit previousValue)
        {
            // Returning here keeps the restored collections and keys as read from the stream.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep this entity from being removed twice from the old visit's
            // collection or added twice to the new one.
            if (previousValue != null && previousValue.Pv_LabResults.Contains(this))
            {
                previousValue.Pv_LabResults.Remove(this);
            }

            if (this.PatientVisit != null)
            {
                if (!this.PatientVisit.Pv_LabResults.Contains(this)) 
                {
                    this.PatientVisit.Pv_LabResults.Add(this);
                }
                // For an Added entity this can change the key; for example, attaching a visit with
                // GUID G3 sets PatientVisitGUID to G3.
                PatientVisitGUID = this.PatientVisit.PatientVisitGUID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // An original PatientVisit equal to the current one means the change was undone,
                // so the entry is dropped; otherwise the prior reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == this.PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // A newly attached visit that is not tracking yet starts tracking along with this
                // entity.
                if (this.PatientVisit != null && !this.PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.PatientVisit.StartTracking();
                }
            }
        }
   
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupPt_LabResults(Pt_LabResults previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_LabResults.Contains(this))
            {
                previousValue.Pv_LabResults.Remove(this);
            }

            if (this.Pt_LabResults != null)
            {
                // Same collection bookkeeping for the lab result principal, guarded by Contains
                // against duplicates.
                if (!this.Pt_LabResults.Pv_LabResults.Contains(this)) 
                {
                    this.Pt_LabResults.Pv_LabResults.Add(this);
                }
                // Copies the lab result's GUID into the second half of the key; outside the Added
                // state the setter check has already made them equal.
                Pt_LabResultGUID = this.Pt_LabResults.Pt_LabResultGUID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Undoing a swap removes the stored original Pt_LabResults; any other change
                // records the prior reference.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_LabResults")
                    && ChangeTracker.OriginalValues["Pt_LabResults"] == this.Pt_LabResults)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_LabResults");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_LabResults", previousValue);
                }
                // An untracked lab result principal is told to start tracking once attached.
                if (this.Pt_LabResults != null && !this.Pt_LabResults.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Pt_LabResults.StartTracking();
                }
            }
        }

        #endregion

    }
}
