/*
 * Holds an entry-set type and the EntrySet objects that use it, as a data-contract object that
 * tracks its own edits. Each scalar setter skips an unchanged value and otherwise calls
 * OnPropertyChanged, which marks the object Modified unless it is Added or Deleted. The EntrySets
 * collection is created on first read and watched by FixupEntrySets. That handler points each
 * added EntrySet back at this type, unlinks removed ones, and records both kinds of change when
 * tracking is on. The deserialization callbacks keep the handler idle while members are filled,
 * then enable tracking.
 */
namespace RaltaZo
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntrySet))]
    public class EntrySetType : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        private int _entrySetTypeID;
        private string _name;
        private string _description;
        private System.Nullable<int> _sortOrder;
        private string _modifiedBy;
        private System.DateTime _lastModified;
        private int _statusID;
        /// <summary>
        /// Backing collection for EntrySets; whenever it is set, FixupEntrySets is subscribed to
        /// its CollectionChanged event.
        /// </summary>
        private TrackableCollection<EntrySet> _entrySets;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntrySetTypeID
        {
            get
            {
                return _entrySetTypeID;
            }
            set
            {
                if (_entrySetTypeID != value)
                {
                    // With tracking enabled the key may change only in the Added state; any other
                    // tracked state throws and keeps the old key.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new System.InvalidOperationException("The property \'EntrySetTypeID\' is part of the object\'s key and cannot be changed. Ch"+
                                "anges to key properties can only be made when the object is not being tracked o"+
                                "r is in the Added state.");
                    }
                    _entrySetTypeID = value;
                    OnPropertyChanged("EntrySetTypeID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // The lifted comparison on nullable int treats null against a number as a change,
                // so clearing SortOrder raises the event.
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<EntrySet> EntrySets
        {
            // The collection is created lazily and subscribed at once, so every item added through
            // this property passes through FixupEntrySets.
            get
            {
                if ((_entrySets == null))
                {
                    _entrySets = new TrackableCollection<EntrySet>();
                    _entrySets.CollectionChanged += FixupEntrySets;
                }
                return _entrySets;
            }
            set
            {
                if ((!object.ReferenceEquals(_entrySets, value)))
                {
                    // Swapping the whole collection is refused while tracking is on, so tracked
                    // additions and removals always go through item-level notifications.
                    if ((ChangeTracker.ChangeTrackingEnabled))
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // detached collection no longer reach this object.
                    if ((_entrySets != null))
                    {
                        _entrySets.CollectionChanged -= FixupEntrySets;
                    }
                    _entrySets = value;
                    if ((_entrySets != null))
                    {
                        _entrySets.CollectionChanged += FixupEntrySets;
                    }
                    // Raises the event only; the state is left as it was.
                    OnNavigationPropertyChanged("EntrySets");
                }
            }
        }
    
    #region INotifyPropertyChanged
    
        /// <summary>
        /// Every scalar setter ends here. Any state other than Added or Deleted becomes Modified,
        /// and listeners are then notified. ChangeTracker is created when read, so it is never null
        /// here.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if ((ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit implementation over a private field, so subscription goes through
        /// INotifyPropertyChanged and the On methods can invoke the field directly.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
    
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    #endregion
    
    #region Change Tracking
    
        private ObjectChangeTracker _changeTracker;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            // Created lazily and wired to HandleObjectStateChanging at once, so the Deleted
            // handling is in place from the first use.
            get
            {
                if ((_changeTracker == null))
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // On replacement the handler moves to the new tracker; a null assignment leaves
                // nothing subscribed until the next read creates one.
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
    
        /// <summary>
        /// A move to Deleted empties EntrySets through ClearNavigationProperties.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if ((e.NewState == ObjectState.Deleted))
            {
                ClearNavigationProperties();
            }
        }
    #endregion
        /// <summary>
        /// True only between the two serialization callbacks; FixupEntrySets checks it and returns
        /// early meanwhile.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is enabled once all members are read, which also turns on the collection-setter
        /// guard and the key guard.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clear goes through the collection, so any change notification it raises reaches
        /// FixupEntrySets.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            EntrySets.Clear();
        }
    
        /// <summary>
        /// Called on every CollectionChanged of EntrySets. It walks NewItems and OldItems
        /// separately, so a single notification carrying both links the new items and unlinks the
        /// old ones.
        /// </summary>
        private void FixupEntrySets(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if ((e.NewItems != null))
            {
                foreach (EntrySet item in e.NewItems)
                {
                    // Each added item is pointed back at this type, so its own reference agrees
                    // with the collection now holding it.
                    item.EntrySetType = this;
                    if ((ChangeTracker.ChangeTrackingEnabled))
                    {
                        // An item that is not tracking yet is started before its addition is
                        // recorded.
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false))
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded under the EntrySets name only while this
                        // object's tracking is on.
                        ChangeTracker.RecordAdditionToCollectionProperties("EntrySets", item);
                    }
                }
            }
    
            if ((e.OldItems != null))
            {
                foreach (EntrySet item in e.OldItems)
                {
                    // The item is unlinked only if it still points here. An item already
                    // reassigned to another type keeps that reference.
                    if (ReferenceEquals(item.EntrySetType, this))
                    {
                        item.EntrySetType = null;
                    }
                    if ((ChangeTracker.ChangeTrackingEnabled))
                    {
                        // The removal is recorded only while tracking is on, matching the
                        // additions above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("EntrySets", item);
                    }
                }
            }
        }
    
    }
    
}
