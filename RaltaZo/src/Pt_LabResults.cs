/*
 * Represents one lab result as a serializable entity with scalar fields, a link to a parent
 * Pt_LabOrders, and two child collections, Doc_LabResults and Pv_LabResults, and keeps both ends
 * of each link in step. Scalar setters raise PropertyChanged through OnPropertyChanged, which also
 * moves the tracker state to Modified unless the object is Added or Deleted. Setting Pt_LabOrders
 * runs FixupPt_LabOrders, which syncs the order's Pt_LabResults collection and the Pt_LabOrderGUID
 * foreign key. Collection change events on the two child collections set each child's
 * back-reference, record additions and removals, and hook cascade-delete handlers. While
 * DataContract deserialization runs, IsDeserializing suppresses these fixups; when it ends, change
 * tracking is switched on, and a later move to Deleted clears every navigation link.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true serializes a shared instance once and restores object identity, so the
    /// parent order and the children that point back at this result round-trip without endless
    /// cycles. The KnownType entries name the related types that can appear in the graph.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(Pt_LabOrders))]
    [KnownType(typeof(Pv_LabResults))]
    [KnownType(typeof(Doc_LabResults))]
    public class Pt_LabResults : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMemberAttribute()]
        public global::System.Guid Pt_LabResultGUID
        {
            get
            {
                return _pt_LabResultGUID;
            }
            set
            {
                // Equal values return early, so assigning the same GUID again neither throws nor
                // marks the object Modified.
                if (_pt_LabResultGUID != value)
                {
                    // The key may change freely while tracking is off or the object is Added.
                    // Otherwise the throw stops a tracked, existing row from taking a new
                    // identity.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_LabResultGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_LabResultGUID = value;
                    // OnPropertyChanged both notifies and adjusts tracker state, so a key change
                    // on an Added object leaves it Added.
                    OnPropertyChanged("Pt_LabResultGUID");
                }
            }
        }
        private global::System.Guid _pt_LabResultGUID;
    
        [DataMemberAttribute()]
        public global::System.Guid Pt_LabOrderGUID
        {
            get
            {
                return _pt_LabOrderGUID;
            }
            set
            {
                if (_pt_LabOrderGUID != value)
                {
                    // The old key is handed to the tracker before it is overwritten, so the value
                    // the row had before the change stays available.
                    ChangeTracker.RecordOriginalValue("Pt_LabOrderGUID", _pt_LabOrderGUID);
                    // This check is skipped while deserializing, so a Pt_LabOrders restored before
                    // this key is not dropped because of the order in which members arrive.
                    if (!IsDeserializing)
                    {
                        // If the attached order carries a different key, the link is cut so that
                        // object and key never disagree. For example, with an order of GUID A
                        // attached, setting the key to B nulls Pt_LabOrders, and FixupPt_LabOrders
                        // removes this result from A's collection.
                        if (Pt_LabOrders != null && Pt_LabOrders.Pt_LabOrderGUID != value)
                        {
                            Pt_LabOrders = null;
                        }
                    }
                    _pt_LabOrderGUID = value;
                    OnPropertyChanged("Pt_LabOrderGUID");
                }
            }
        }
        private global::System.Guid _pt_LabOrderGUID;
    
        [DataMemberAttribute()]
        public global::System.String ForeignResultID
        {
            get
            {
                return _foreignResultID;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises nothing and
                // leaves the state untouched.
                if (_foreignResultID != value)
                {
                    _foreignResultID = value;
                    OnPropertyChanged("ForeignResultID");
                }
            }
        }
        private global::System.String _foreignResultID;
    
        [DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private global::System.String _code;
    
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private global::System.String _name;
    
        [DataMemberAttribute()]
        public global::System.String abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("abbreviation");
                }
            }
        }
        private global::System.String _abbreviation;
    
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // The nullable comparison treats null and null as equal. Going from null to 5, or
                // from 5 to null, counts as a change.
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private global::System.Nullable<global::System.Int32> _sortOrder;
    
        [DataMemberAttribute()]
        public global::System.String ResultValue
        {
            get
            {
                return _resultValue;
            }
            set
            {
                if (_resultValue != value)
                {
                    _resultValue = value;
                    OnPropertyChanged("ResultValue");
                }
            }
        }
        private global::System.String _resultValue;
    
        [DataMemberAttribute()]
        public global::System.String Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    OnPropertyChanged("Unit");
                }
            }
        }
        private global::System.String _unit;
    
        [DataMemberAttribute()]
        public global::System.String ReferenceRange
        {
            get
            {
                return _referenceRange;
            }
            set
            {
                if (_referenceRange != value)
                {
                    _referenceRange = value;
                    OnPropertyChanged("ReferenceRange");
                }
            }
        }
        private global::System.String _referenceRange;
    
        [DataMemberAttribute()]
        public global::System.String AbnormalFlag
        {
            get
            {
                return _abnormalFlag;
            }
            set
            {
                if (_abnormalFlag != value)
                {
                    _abnormalFlag = value;
                    OnPropertyChanged("AbnormalFlag");
                }
            }
        }
        private global::System.String _abnormalFlag;
    
        [DataMemberAttribute()]
        public global::System.DateTime ResultDateTime
        {
            get
            {
                return _resultDateTime;
            }
            set
            {
                // DateTime != compares ticks only, so a value that differs only in Kind is seen as
                // unchanged and raises nothing.
                if (_resultDateTime != value)
                {
                    _resultDateTime = value;
                    OnPropertyChanged("ResultDateTime");
                }
            }
        }
        private global::System.DateTime _resultDateTime;
    
        [DataMemberAttribute()]
        public global::System.String ResultStatus
        {
            get
            {
                return _resultStatus;
            }
            set
            {
                if (_resultStatus != value)
                {
                    _resultStatus = value;
                    OnPropertyChanged("ResultStatus");
                }
            }
        }
        private global::System.String _resultStatus;
    
        [DataMemberAttribute()]
        public global::System.String ProducerID
        {
            get
            {
                return _producerID;
            }
            set
            {
                if (_producerID != value)
                {
                    _producerID = value;
                    OnPropertyChanged("ProducerID");
                }
            }
        }
        private global::System.String _producerID;
    
        [DataMemberAttribute()]
        public global::System.String HL7Message
        {
            get
            {
                return _hL7Message;
            }
            set
            {
                if (_hL7Message != value)
                {
                    _hL7Message = value;
                    OnPropertyChanged("HL7Message");
                }
            }
        }
        private global::System.String _hL7Message;
    
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }
        private global::System.String _note;
    
        [DataMemberAttribute()]
        public global::System.String ModifiedBy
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
        private global::System.String _modifiedBy;
    
        [DataMemberAttribute()]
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
    
        [DataMemberAttribute()]
        public global::System.Int32 StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                // StatusID follows the same pattern: only a different integer notifies and marks
                // the object Modified.
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private global::System.Int32 _statusID;

        #endregion
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public TrackableCollection<Doc_LabResults> Doc_LabResults
        {
            get
            {
                // The collection is created lazily on first read and hooked to
                // FixupDoc_LabResults, so the getter never returns null and every later Add or
                // Remove runs the fixup.
                if (_doc_LabResults == null)
                {
                    _doc_LabResults = new TrackableCollection<Doc_LabResults>();
                    _doc_LabResults.CollectionChanged += FixupDoc_LabResults;
                }
                return _doc_LabResults;
            }
            set
            {
                if (!ReferenceEquals(_doc_LabResults, value))
                {
                    // Replacing the whole collection is refused while tracking, because additions
                    // and removals are recorded only item by item through the CollectionChanged
                    // fixup.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The old collection's event and each item's cascade handler are unhooked
                    // first, so the old children stop reacting to this object's state changes.
                    if (_doc_LabResults != null)
                    {
                        _doc_LabResults.CollectionChanged -= FixupDoc_LabResults;
                        foreach (var item in _doc_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_LabResults = value;
                    // Items already in the new collection get cascade handlers but no
                    // back-reference and no tracking records, because no CollectionChanged event
                    // fires for items that were present at assignment.
                    if (_doc_LabResults != null)
                    {
                        _doc_LabResults.CollectionChanged += FixupDoc_LabResults;
                        foreach (var item in _doc_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    // OnNavigationPropertyChanged only notifies and leaves the tracker state as it
                    // was.
                    OnNavigationPropertyChanged("Doc_LabResults");
                }
            }
        }
        private TrackableCollection<Doc_LabResults> _doc_LabResults;
    
        [DataMemberAttribute()]
        public Pt_LabOrders Pt_LabOrders
        {
            get
            {
                return _pt_LabOrders;
            }
            set
            {
                // The comparison is by reference, so assigning the same instance does nothing,
                // while a distinct instance with an equal key still goes through fixup.
                if (!ReferenceEquals(_pt_LabOrders, value))
                {
                    // The old value is kept so FixupPt_LabOrders can unlink this result from the
                    // previous order after the field holds the new one.
                    var previousValue = _pt_LabOrders;
                    _pt_LabOrders = value;
                    FixupPt_LabOrders(previousValue);
                    OnNavigationPropertyChanged("Pt_LabOrders");
                }
            }
        }
        private Pt_LabOrders _pt_LabOrders;
    
        [DataMemberAttribute()]
        public TrackableCollection<Pv_LabResults> Pv_LabResults
        {
            get
            {
                // Like Doc_LabResults, this collection is created lazily and wired to its fixup,
                // so the getter never returns null.
                if (_pv_LabResults == null)
                {
                    _pv_LabResults = new TrackableCollection<Pv_LabResults>();
                    _pv_LabResults.CollectionChanged += FixupPv_LabResults;
                }
                return _pv_LabResults;
            }
            set
            {
                if (!ReferenceEquals(_pv_LabResults, value))
                {
                    // The same rule as for Doc_LabResults applies: swapping the collection is
                    // allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_LabResults != null)
                    {
                        _pv_LabResults.CollectionChanged -= FixupPv_LabResults;
                        foreach (var item in _pv_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _pv_LabResults = value;
                    if (_pv_LabResults != null)
                    {
                        _pv_LabResults.CollectionChanged += FixupPv_LabResults;
                        // Cascade handlers are attached to the items already in the new
                        // collection, mirroring the Doc_LabResults setter.
                        foreach (var item in _pv_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Pv_LabResults");
                }
            }
        }
        private TrackableCollection<Pv_LabResults> _pv_LabResults;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted objects keep their state. Any other state becomes Modified on the
            // first scalar change.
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
        /// This notifies without touching the tracker state, since relationship changes are
        /// recorded through original values and collection records in the fixup methods.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly, so subscribers can attach only through an
        /// INotifyPropertyChanged reference.
        /// </summary>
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
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on demand and subscribed at once, so
                // HandleObjectStateChanging sees state changes even if no tracker was ever
                // assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The Deleted handler moves from the old tracker to the new one, for example when
                // deserialization assigns the tracker through this setter.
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
            // Only the move to Deleted acts here. It clears all three navigation links, which also
            // detaches this result from its order through the Pt_LabOrders setter.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// This is true between the OnDeserializing and OnDeserialized callbacks. The fixup methods
        /// and the Pt_LabOrderGUID setter test it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This callback runs before member setters are called, so the fixups stay idle while
            // the graph is only partly built.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on only after all members are restored, so assigning them
            // during deserialization is not recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Pt_LabOrders = null goes through its setter and fixup, removing this result from the
            // order's Pt_LabResults collection.
            Doc_LabResults.Clear();
            Pt_LabOrders = null;
            Pv_LabResults.Clear();
        }

        #endregion
        #region Association Fixup
    
        private void FixupPt_LabOrders(Pt_LabOrders previousValue)
        {
            // During deserialization both ends of the link come from the stream, so nothing is
            // synced here.
            if (IsDeserializing)
            {
                return;
            }
    
            // This unlinks the result from the old order's collection so it is not listed under
            // two orders.
            if (previousValue != null && previousValue.Pt_LabResults.Contains(this))
            {
                previousValue.Pt_LabResults.Remove(this);
            }
    
            if (Pt_LabOrders != null)
            {
                // The Contains guard stops a duplicate entry when the order's collection already
                // holds this result.
                if (!Pt_LabOrders.Pt_LabResults.Contains(this))
                {
                    Pt_LabOrders.Pt_LabResults.Add(this);
                }
                // The order's key is copied so that object and GUID agree. It goes through the
                // Pt_LabOrderGUID setter, which records the old key and, since the keys now match,
                // leaves the link in place.
                if (Pt_LabOrderGUID != Pt_LabOrders.Pt_LabOrderGUID)
                {
                    Pt_LabOrderGUID = Pt_LabOrders.Pt_LabOrderGUID;
                }
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new value is the same instance as the recorded original, the change has
                // been undone (order A, then B, then A again), so the original entry is dropped.
                // Otherwise the previous order is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_LabOrders") 
                    && ChangeTracker.OriginalValues["Pt_LabOrders"] == Pt_LabOrders)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_LabOrders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_LabOrders", previousValue);
                }
                // A newly linked order that is not yet tracked starts tracking, so its own changes
                // are captured as well.
                if (Pt_LabOrders != null && !Pt_LabOrders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_LabOrders.StartTracking();
                }
            }
        }
    
        private void FixupDoc_LabResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // NewItems and OldItems are null when an event carries no items of that kind, hence
            // the two null checks.
            if (e.NewItems != null)
            {
                foreach (Doc_LabResults item in e.NewItems)
                {
                    // Each added child is pointed back here. For example, adding a Doc_LabResults
                    // that has no parent sets its Pt_LabResults to this object.
                    item.Pt_LabResults = this;
                    // An untracked child is started before its addition is recorded, so both sides
                    // are tracked when the record is made.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_LabResults", item);
                    }
                    // This is subscribed whether or not tracking is on, so children receive this
                    // object's state changes. It is matched by the unsubscription for removed
                    // items.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Doc_LabResults item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so a child
                    // already moved to another result keeps its new parent.
                    if (ReferenceEquals(item.Pt_LabResults, this))
                    {
                        item.Pt_LabResults = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_LabResults", item);
                        // Removed children that are not in the Added state are marked deleted.
                        // Added children are left as they are.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
    
        /// <summary>
        /// This follows the same steps as FixupDoc_LabResults, applied to the Pv_LabResults
        /// collection and its children's Pt_LabResults back-reference.
        /// </summary>
        private void FixupPv_LabResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_LabResults item in e.NewItems)
                {
                    // Setting the child's back-reference runs the child's own Pt_LabResults
                    // setter, which keeps the link consistent from the child's side.
                    item.Pt_LabResults = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_LabResults", item);
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_LabResults item in e.OldItems)
                {
                    // As for Doc_LabResults, a child that now points to a different result is not
                    // unlinked.
                    if (ReferenceEquals(item.Pt_LabResults, this))
                    {
                        item.Pt_LabResults = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_LabResults", item);
                        // A Pv_LabResults removed while tracking is marked deleted unless it is
                        // still Added; its removal is recorded either way.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // The cascade handler is removed, so a later deletion of this result no longer
                    // reaches the detached child.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion
    }
}
