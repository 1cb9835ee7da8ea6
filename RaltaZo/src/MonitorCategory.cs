/*
 * Holds one monitor category row with its primitive columns and a collection of MonitorStatus
 * children, and keeps that in-memory graph consistent as it changes. Each primitive setter ignores
 * writes of the current value. Otherwise it stores the value and calls OnPropertyChanged, which
 * moves the ChangeTracker to Modified and raises PropertyChanged. Adding to or removing from
 * MonitorStatuses runs FixupMonitorStatuses, which sets or clears the child's back-reference and,
 * while tracking is enabled, records the change. The serialization callbacks bracket
 * deserialization with IsDeserializing so that fixups are skipped, then switch tracking on.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// IsReference=true writes each shared instance once and by reference, so the category and its
    /// statuses' back-references to it can appear in one message; KnownType lets MonitorStatus
    /// items be read back.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(MonitorStatus))]
    public class MonitorCategory: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int MonitorCategoryID
        {
            get { return _monitorCategoryID; }
            set
            {
                if (_monitorCategoryID != value)
                {
                    // The key may change only while tracking is off or the entity is still Added.
                    // For example, a tracked Unchanged category with ID 5 throws when set to 6,
                    // while setting 5 again stops at the equality check above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'MonitorCategoryID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _monitorCategoryID = value;
                    OnPropertyChanged("MonitorCategoryID");
                }
            }
        }
        private int _monitorCategoryID;
    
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
    
        [DataMember]
        public string Description
        {
            get { return _description; }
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
    
        [DataMember]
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
        public System.DateTime LastModifiedBy
        {
            get { return _lastModifiedBy; }
            set
            {
                if (_lastModifiedBy != value)
                {
                    _lastModifiedBy = value;
                    OnPropertyChanged("LastModifiedBy");
                }
            }
        }
        private System.DateTime _lastModifiedBy;
    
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
        /// The collection is created on first read and wired to FixupMonitorStatuses at that
        /// moment, so reading it never yields null and every later add or remove goes through the
        /// fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<MonitorStatus> MonitorStatuses
        {
            get
            {
                if (_monitorStatuses == null)
                {
                    _monitorStatuses = new TrackableCollection<MonitorStatus>();
                    _monitorStatuses.CollectionChanged += FixupMonitorStatuses;
                }
                return _monitorStatuses;
            }
            set
            {
                if (!ReferenceEquals(_monitorStatuses, value))
                {
                    // Replacing the whole collection is refused while tracking, because a swap
                    // would bypass the per-item records that FixupMonitorStatuses keeps; assigning
                    // the instance already held returns earlier at the ReferenceEquals check.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so a swapped-out
                    // collection no longer affects this category, and items already in the new
                    // collection get no fixup.
                    if (_monitorStatuses != null)
                    {
                        _monitorStatuses.CollectionChanged -= FixupMonitorStatuses;
                    }
                    _monitorStatuses = value;
                    if (_monitorStatuses != null)
                    {
                        _monitorStatuses.CollectionChanged += FixupMonitorStatuses;
                    }
                    OnNavigationPropertyChanged("MonitorStatuses");
                }
            }
        }
        private TrackableCollection<MonitorStatus> _monitorStatuses;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so a new row stays an insert and
        /// a deleted row stays a delete; the state is set whether or not ChangeTrackingEnabled is
        /// true.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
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
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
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

        #endregion

        /// <summary>
        /// The tracker is created on first access and its ObjectStateChanging event is hooked in
        /// both the getter and the setter, so whichever tracker is current, a move to Deleted
        /// reaches HandleObjectStateChanging; setting null unhooks it and the next read creates a
        /// fresh one.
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
    
        /// <summary>
        /// Before the category becomes Deleted it empties MonitorStatuses; any removal events the
        /// collection raises pass through FixupMonitorStatuses.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// During deserialization this returns at once, so the graph being rebuilt is not rewritten
        /// or recorded as edits.
        /// </summary>
        private void FixupMonitorStatuses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (MonitorStatus item in e.NewItems)
                {
                    item.MonitorCategory = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A tracked parent starts tracking any untracked child it takes in, so
                        // later edits to that child are recorded too, and then logs the addition
                        // under the MonitorStatuses name.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MonitorStatuses", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MonitorStatus item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so a status
                    // already moved to another category keeps its new parent.
                    if (ReferenceEquals(item.MonitorCategory, this))
                    {
                        item.MonitorCategory = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MonitorStatuses", item);
                    }
                }
            }
        }

        #endregion

        #region Serialization Methods
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // The flag is cleared before tracking starts so that later edits are fixed up again;
            // from then on, key changes throw unless the entity is Added, and replacing
            // MonitorStatuses throws.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
    
        #region Private Helpers
    
        protected virtual void ClearNavigationProperties()
        {
            MonitorStatuses.Clear();
        }

        #endregion

        #region Private Members
    
        protected bool IsDeserializing { get; private set; }

        #endregion

    }
}
