/*
 * A serializable entity that keeps its own record of changes through an ObjectChangeTracker.
 * Scalar setters raise PropertyChanged and mark the tracker Modified. Each of the three child
 * collections is created on first read and wired to a fixup handler. That handler points each
 * added or removed child's EnumType at this object, or clears it, and logs the change in the
 * tracker while tracking is on. During deserialization, fixup is suppressed and tracking is
 * switched on at the end. A move to the Deleted state clears all three collections.
 */
namespace RaltaZo
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept these element types inside the navigation
    /// collections. IsReference=true keeps object identity, so a child's EnumType back-reference to
    /// this object and any shared children serialize as references, not as duplicate copies.
    /// </summary>
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Entry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrderProperties_EnumTypes))]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class EnumType: IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. Assigning the same value is a no-op even on a tracked object. For example,
        /// on a tracked Unchanged entity, setting 5 over 5 passes silently, while setting 6 over 5
        /// throws.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EnumTypeID
        {
            get { return _enumTypeID; }
            set
            {
                if (_enumTypeID != value)
                {
                    // A key change is allowed only while tracking is off or the entity is still
                    // Added. Changing the key of a persisted row would break the tracker's
                    // identity for it.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'EnumTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _enumTypeID = value;
                    // Raised after the assignment, so listeners read the new value. It also moves
                    // the tracker to Modified unless the state is Added or Deleted.
                    OnPropertyChanged("EnumTypeID");
                }
            }
        }
        private int _enumTypeID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
            set
            {
                // String != compares by value, so assigning an equal string raises nothing and
                // leaves the tracker state alone. Null is accepted.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private int _sortOrder;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as unchanged and is not stored.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        /// The getter never returns null: it creates an empty collection on demand and subscribes
        /// FixupEntries to it. The setter is allowed only while tracking is off. It moves the
        /// handler from the old collection to the new one, so the old collection stops driving
        /// fixup.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Entry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new TrackableCollection<Entry>();
                    _entries.CollectionChanged += FixupEntries;
                }
                return _entries;
            }
            set
            {
                if (!ReferenceEquals(_entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_entries != null)
                    {
                        _entries.CollectionChanged -= FixupEntries;
                    }
                    // Items already inside the assigned collection raise no CollectionChanged, so
                    // FixupEntries does not run for them. Their back-references are left as they
                    // were. Assigning null is allowed, and the next read creates a fresh empty
                    // collection.
                    _entries = value;
                    if (_entries != null)
                    {
                        _entries.CollectionChanged += FixupEntries;
                    }
                    // Replacing a navigation collection does not mark the entity Modified.
                    // Relationship changes are recorded by the fixup handlers instead.
                    OnNavigationPropertyChanged("Entries");
                }
            }
        }
        private TrackableCollection<Entry> _entries;
    
        /// <summary>
        /// Follows the same lazy-creation and handler-swapping rules as Entries, with
        /// FixupEnumValues as the handler.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<EnumValue> EnumValues
        {
            get
            {
                if (_enumValues == null)
                {
                    _enumValues = new TrackableCollection<EnumValue>();
                    _enumValues.CollectionChanged += FixupEnumValues;
                }
                return _enumValues;
            }
            set
            {
                if (!ReferenceEquals(_enumValues, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_enumValues != null)
                    {
                        _enumValues.CollectionChanged -= FixupEnumValues;
                    }
                    _enumValues = value;
                    if (_enumValues != null)
                    {
                        _enumValues.CollectionChanged += FixupEnumValues;
                    }
                    OnNavigationPropertyChanged("EnumValues");
                }
            }
        }
        private TrackableCollection<EnumValue> _enumValues;
    
        /// <summary>
        /// Follows the same rules as Entries, with FixupOrderProperties_EnumTypes as the handler.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<OrderProperties_EnumTypes> OrderProperties_EnumTypes
        {
            get
            {
                if (_orderProperties_EnumTypes == null)
                {
                    _orderProperties_EnumTypes = new TrackableCollection<OrderProperties_EnumTypes>();
                    _orderProperties_EnumTypes.CollectionChanged += FixupOrderProperties_EnumTypes;
                }
                return _orderProperties_EnumTypes;
            }
            set
            {
                if (!ReferenceEquals(_orderProperties_EnumTypes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderProperties_EnumTypes != null)
                    {
                        _orderProperties_EnumTypes.CollectionChanged -= FixupOrderProperties_EnumTypes;
                    }
                    _orderProperties_EnumTypes = value;
                    if (_orderProperties_EnumTypes != null)
                    {
                        _orderProperties_EnumTypes.CollectionChanged += FixupOrderProperties_EnumTypes;
                    }
                    OnNavigationPropertyChanged("OrderProperties_EnumTypes");
                }
            }
        }
        private TrackableCollection<OrderProperties_EnumTypes> _orderProperties_EnumTypes;


        #endregion
        #region Change Tracking
    
        /// <summary>
        /// State rules for scalar changes: an Added entity stays Added, so its pending insert is
        /// kept, and a Deleted entity stays Deleted. Any other state becomes Modified. Reading
        /// ChangeTracker here creates a tracker if none exists yet.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so callers subscribe through an INotifyPropertyChanged
        /// reference. The handlers are stored in the private _propertyChanged event.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Serialized with the entity, so its state and recorded changes travel with it. The getter
        /// creates a tracker on first use. The setter moves the ObjectStateChanging subscription to
        /// the new tracker, and assigning null makes the next read create a fresh one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        /// <summary>
        /// Runs before the state change is applied. Once the entity is about to become Deleted, its
        /// collections are emptied so it no longer holds its children.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. The fixup handlers
        /// check it so that changes raised while members are being populated are ignored.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// The serializer calls this before any member is set. Without the flag, filling the
        /// collections would rewrite back-references and record additions for data that is only
        /// being loaded.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Every deserialized instance ends up tracking. From then on, key changes throw unless
            // the entity is Added, and collection setters throw.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Virtual, so derived entities can clear extra relationships. The last call is qualified
        /// with this, so the name resolves to the property and not to the type of the same name.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Entries.Clear();
            EnumValues.Clear();
            this.OrderProperties_EnumTypes.Clear();
        }


        #endregion
        #region Association Fixup
    
    /// <summary>
    /// For each added Entry, sets its EnumType to this object. If this object is tracking, it
    /// starts the child's tracker when needed and records the addition under the key "Entries".
    /// Removed entries are detached and logged as removals. When IsDeserializing is set, the
    /// handler returns immediately.
    /// </summary>
    private void FixupEntries(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (IsDeserializing)
        {
            return;
        }
    
        if (e.NewItems != null)
        {
            foreach (Entry item in e.NewItems)
            {
                item.EnumType = this;
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    // Starting the child's tracker here means its own later edits are captured
                    // from the moment it joins a tracked graph.
                    if (!item.ChangeTracker.ChangeTrackingEnabled)
                    {
                        item.StartTracking();
                    }
                    // The key string must match the name the tracker uses for this collection.
                    // Otherwise the addition is filed under a different property.
                    ChangeTracker.RecordAdditionToCollectionProperties("Entries", item);
                }
            }
        }
    
        if (e.OldItems != null)
        {
            foreach (Entry oldItem in e.OldItems)
            {
                // The back-reference is cleared only if it still points here. An entry that has
                // already been moved to another EnumType keeps its new parent.
                if (ReferenceEquals(oldItem.EnumType, this))
                {
                    oldItem.EnumType = null;
                }
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    // A removal is recorded even when the back-reference had already moved
                    // elsewhere, because the collection itself still changed.
                    ChangeTracker.RecordRemovalFromCollectionProperties("Entries", oldItem);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as FixupEntries for EnumValue children, logged under "EnumValues": set the
    /// back-reference, start tracking, record additions, and clear matching back-references on
    /// removal.
    /// </summary>
    private void FixupEnumValues(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (IsDeserializing)
        {
            return;
        }
    
        if (e.NewItems != null)
        {
            foreach (EnumValue item in e.NewItems)
            {
                item.EnumType = this;
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    if (!item.ChangeTracker.ChangeTrackingEnabled)
                    {
                        item.StartTracking();
                    }
                    ChangeTracker.RecordAdditionToCollectionProperties("EnumValues", item);
                }
            }
        }
    
        if (e.OldItems != null)
        {
            foreach (EnumValue oldItem in e.OldItems)
            {
                // The identity check keeps a value that has already been reassigned to another
                // EnumType from being orphaned.
                if (ReferenceEquals(oldItem.EnumType, this))
                {
                    oldItem.EnumType = null;
                }
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    ChangeTracker.RecordRemovalFromCollectionProperties("EnumValues", oldItem);
                }
            }
        }
    }
    
    /// <summary>
    /// Same steps as FixupEntries for OrderProperties_EnumTypes children, logged under the key
    /// "OrderProperties_EnumTypes". It is skipped entirely while deserializing.
    /// </summary>
    private void FixupOrderProperties_EnumTypes(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (IsDeserializing)
        {
            return;
        }
    
        if (e.NewItems != null)
        {
            foreach (OrderProperties_EnumTypes item in e.NewItems)
            {
                item.EnumType = this;
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    if (!item.ChangeTracker.ChangeTrackingEnabled)
                    {
                        item.StartTracking();
                    }
                    ChangeTracker.RecordAdditionToCollectionProperties("OrderProperties_EnumTypes", item);
                }
            }
        }
    
        if (e.OldItems != null)
        {
            foreach (OrderProperties_EnumTypes oldItem in e.OldItems)
            {
                // Only a back-reference that still points at this object is nulled, so a child
                // that moved to another parent is left untouched.
                if (ReferenceEquals(oldItem.EnumType, this))
                {
                    oldItem.EnumType = null;
                }
                if (ChangeTracker.ChangeTrackingEnabled)
                {
                    ChangeTracker.RecordRemovalFromCollectionProperties("OrderProperties_EnumTypes", oldItem);
                }
            }
        }
    }
        #endregion
    }
}
