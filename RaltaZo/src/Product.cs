/*
 * Holds one product record as a serializable data-contract entity that keeps an
 * ObjectChangeTracker and its Applications collection in step with edits. Each scalar setter does
 * nothing when the value is unchanged. Otherwise it goes through OnPropertyChanged, which moves
 * the tracker to Modified unless it is Added or Deleted, and then notifies listeners. The
 * Applications collection is created on first read and wired to FixupApplications. That handler
 * points each added Application back at this product and, while tracking is on, records additions
 * and removals. The deserialization callbacks set IsDeserializing so fixups are skipped while
 * loading, then switch tracking on when loading ends.
 */
namespace RaltaZo
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(Application))]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Product : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        
        private int _productID;
        private string _name;
        private string _description;
        private int _statusID;
        private System.Guid _gUID;
        /// <summary>
        /// Left null until Applications is first read or assigned; only the property subscribes
        /// FixupApplications, so code in this class should go through the property rather than the
        /// field.
        /// </summary>
        private TrackableCollection<Application> _applications;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductID
        {
            get
            {
                return _productID;
            }
            set
            {
                // The inequality guard makes assigning the same value a no-op: no notification
                // fires and the tracker state is not pushed to Modified.
                if (_productID != value)
                {
                    // Key rule: a tracked object may change its key only while Added. For example,
                    // a tracked Unchanged product set from 5 to 6 throws before the field is
                    // touched, while an untracked product or an Added one accepts the change.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ProductID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _productID = value;
                    OnPropertyChanged("ProductID");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid GUID
        {
            get
            {
                return _gUID;
            }
            set
            {
                if (_gUID != value)
                {
                    _gUID = value;
                    OnPropertyChanged("GUID");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Application> Applications
        {
            get
            {
                // Reading Applications therefore never returns null, and subscribing here is what
                // makes FixupApplications run for every later add or remove.
                if (_applications == null)
                {
                    _applications = new TrackableCollection<Application>();
                    _applications.CollectionChanged += FixupApplications;
                }
                return _applications;
            }
            set
            {
                if (!ReferenceEquals(_applications, value))
                {
                    // Swapping the whole collection is refused while tracking is on, because this
                    // setter records no additions or removals. Only edits made through the
                    // existing collection reach FixupApplications' bookkeeping.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_applications != null)
                    {
                        // Unhook the old collection first so later edits to it no longer fix up
                        // this product.
                        _applications.CollectionChanged -= FixupApplications;
                    }
                    _applications = value;
                    if (_applications != null)
                    {
                        _applications.CollectionChanged += FixupApplications;
                    }
                    // Navigation changes notify listeners but leave ChangeTracker.State untouched,
                    // unlike OnPropertyChanged.
                    OnNavigationPropertyChanged("Applications");
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept as they are. An Added object stays Added after further
            // edits, a Deleted one is not turned back into Modified, and any other state becomes
            // Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // With no subscribers only the state update above happens.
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
        /// Explicit interface implementation: handlers can be attached only through an
        /// INotifyPropertyChanged reference, and they are stored on the private _propertyChanged
        /// event.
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

        private ObjectChangeTracker _changeTracker;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on demand so every setter can rely on a tracker existing, and hooked to
                // HandleObjectStateChanging so a move to Deleted clears navigation properties.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The state handler moves from the old tracker to the new one. Assigning null
                // leaves no tracker until the next read of ChangeTracker creates a fresh one.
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
            // Only a transition to Deleted reacts; any other new state leaves the Applications
            // collection as it is.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // Set before the serializer fills members, so FixupApplications returns at once while
            // the collection is being populated.
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Once loading ends the object is tracked, so later collection edits are recorded and
            // key changes are guarded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Applications.Clear();
        }

        private void FixupApplications(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // While deserializing, back-links and tracker records for items are skipped entirely.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Application item in e.NewItems)
                {
                    // The back-reference is set whether or not tracking is on; tracking only
                    // decides whether the item is started and the addition recorded.
                    item.Product = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item joining a tracked product is started, so both sides
                        // end up tracked.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Applications", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Application item in e.OldItems)
                {
                    // Clear the back-reference only if it still points here, so an item already
                    // moved to another product keeps its new owner.
                    if (ReferenceEquals(item.Product, this))
                    {
                        item.Product = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Applications", item);
                    }
                }
            }
        }
    }
}
