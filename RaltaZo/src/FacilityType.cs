/*
 * A facility type record that serializes through DataContract, raises PropertyChanged and keeps
 * its own edit state in an ObjectChangeTracker. Each scalar setter ignores an equal value;
 * otherwise it stores the value and calls OnPropertyChanged, which marks the tracker Modified
 * unless the object is Added or Deleted. The Facilities collection is wired to FixupFacilities,
 * which keeps each Facility's FacilityType pointing back here and records additions and removals
 * while tracking is on. Deserialization raises IsDeserializing so fixup is skipped while members
 * are filled, then enables tracking. Moving to Deleted clears Facilities through the tracker's
 * state-changing event.
 */
using System;

namespace RaltaZo
{
    #region Entities
    
    /// <summary>
    /// IsReference=true makes the serializer write each instance once and refer back to it, so the
    /// cycle of FacilityType to Facility and back can be serialized.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Facility))]
    public class FacilityType : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FacilityTypeID
        {
            get
            {
                return _facilityTypeID;
            }
            set
            {
                // The equality test runs first, so assigning the current key never throws, even on
                // a tracked object.
                if (_facilityTypeID != value)
                {
                    // The key is locked once tracking is on, unless the object is Added. For
                    // example, a tracked Unchanged object with ID 5 throws when set to 6, while a
                    // new Added object may change it freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'FacilityTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _facilityTypeID = value;
                    OnPropertyChanged("FacilityTypeID");
                }
            }
        }
        private int _facilityTypeID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares contents, so assigning an equal string with a different
                // reference does not mark the object Modified.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // Nullable comparison treats two nulls as equal but null and 0 as different, so
                // going from null to 0 raises a change.
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeSystem
        {
            get
            {
                return _codeSystem;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Code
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
        private string _code;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 StatusID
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
        private global::System.Int32 _statusID;

        #endregion

        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Facility> Facilities
        {
            get
            {
                // The collection is created on first read and subscribed to FixupFacilities at
                // once, so every item added to it gets its back-reference set.
                if (_facilities == null)
                {
                    _facilities = new TrackableCollection<Facility>();
                    _facilities.CollectionChanged += FixupFacilities;
                }
                return _facilities;
            }
            set
            {
                if (!ReferenceEquals(_facilities, value))
                {
                    // The whole collection can only be swapped while tracking is off. The handler
                    // is moved from the old collection to the new one so that only the live
                    // instance drives fixup.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_facilities != null)
                    {
                        _facilities.CollectionChanged -= FixupFacilities;
                    }
                    _facilities = value;
                    if (_facilities != null)
                    {
                        _facilities.CollectionChanged += FixupFacilities;
                    }
                    // Swapping the collection runs no fixup on the items already in it, and it
                    // does not mark the object Modified, because OnNavigationPropertyChanged
                    // leaves the state untouched.
                    OnNavigationPropertyChanged("Facilities");
                }
            }
        }
        private TrackableCollection<Facility> _facilities;

        #endregion
        #region ChangeTracking
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept as they are, and Unchanged or Modified becomes
            // Modified. A new object therefore stays an insert, and a deleted one stays a delete.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// A navigation change only notifies listeners; membership changes are recorded in the
        /// tracker by FixupFacilities instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is implemented explicitly, so subscribers must reach it through
        /// INotifyPropertyChanged.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first use and subscribed at once, so deletion always
                // reaches HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Setting a new tracker moves the subscription to it. Setting null is allowed, and
                // the next read then creates a fresh tracker.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the transition to Deleted is handled; every other state change passes through
            // without effect.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // The serializer calls this before members are filled and OnDeserializedMethod after,
            // so IsDeserializing is true for exactly that span.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is turned on only after the whole object has been read, so fields filled
            // during deserialization do not count as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // This is reached when the object is about to be Deleted. The getter creates an empty
            // collection first if none exists.
            Facilities.Clear();
        }

        private void FixupFacilities(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Return early so that filling the collection during deserialization neither rewrites
            // each Facility's FacilityType nor records additions in the tracker.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Facility item in e.NewItems)
                {
                    // Every added item is pointed at this object, whether or not tracking is on.
                    item.FacilityType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A facility added to a tracked owner starts tracking itself, so both
                        // sides of the relationship record their changes.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded under the name "Facilities" so the tracker can
                        // tell which collection gained the item.
                        ChangeTracker.RecordAdditionToCollectionProperties("Facilities", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Facility item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. A facility that
                    // was already given another FacilityType keeps that one.
                    if (ReferenceEquals(item.FacilityType, this))
                    {
                        item.FacilityType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded whether or not the back-reference was cleared,
                        // because membership in this collection did change.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Facilities", item);
                    }
                }
            }
        }

        #endregion
    
    }
    
    #endregion
    
}
