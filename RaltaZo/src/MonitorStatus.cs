/*
 * Represents a monitored status item as a self-tracking data-contract entity linked to one
 * MonitorCategory. Scalar setters notify listeners and move the tracker to Modified. Setting
 * MonitorCategory runs FixupMonitorCategory, which moves this item between categories'
 * MonitorStatuses collections, copies the category's ID into MonitorCategoryID and records the
 * previous reference. Between the deserializing and deserialized callbacks that fixup is skipped,
 * tracking starts afterwards, and a move to Deleted clears the category link.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference=true preserves object identity so the link back from MonitorCategory's
    /// MonitorStatuses can be serialized without looping.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(MonitorCategory))]
    public class MonitorStatus : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: with tracking enabled it may change only in the Added state, otherwise an
        /// InvalidOperationException is thrown and the value is kept.
        /// </summary>
        [DataMember]
        public global::System.Guid MonitorStatusGUID
        {
            get
            {
                return _monitorStatusGUID;
            }
            set
            {
                if (_monitorStatusGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property '" + "MonitorStatusGUID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _monitorStatusGUID = value;
                    OnPropertyChanged("MonitorStatusGUID");
                }
            }
        }
        private global::System.Guid _monitorStatusGUID;
    
        /// <summary>
        /// Foreign key to MonitorCategory. The old ID goes to RecordOriginalValue first; outside
        /// deserialization a category with a different ID is detached, which removes this item from
        /// that category's MonitorStatuses. FixupMonitorCategory never resets the ID when no
        /// category remains, so the new value is stored directly. Example: category 3 attached,
        /// value 5, so MonitorCategory becomes null and MonitorCategoryID ends as 5.
        /// </summary>
        [DataMember]
        public global::System.Int32 MonitorCategoryID
        {
            get
            {
                return _monitorCategoryID;
            }
            set
            {
                if (_monitorCategoryID != value)
                {
                    ChangeTracker.RecordOriginalValue("MonitorCategoryID", _monitorCategoryID);
                    if (!IsDeserializing && this.MonitorCategory != null && this.MonitorCategory.MonitorCategoryID != value)
                    {
                        this.MonitorCategory = null;
                    }
                    _monitorCategoryID = value;
                    OnPropertyChanged("MonitorCategoryID");
                }
            }
        }
        private global::System.Int32 _monitorCategoryID;
    
        /// <summary>
        /// Plain scalars skip unchanged values; otherwise they store the field and call
        /// OnPropertyChanged, which marks the object Modified unless it is Added or Deleted.
        /// </summary>
        [DataMember]
        public global::System.String ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                if (_itemName != value)
                {
                    _itemName = value;
                    OnPropertyChanged("ItemName");
                }
            }
        }
        private global::System.String _itemName;
    
        [DataMember]
        public global::System.String Description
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
        private global::System.String _description;
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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

        /// <summary>
        /// The new reference is stored before FixupMonitorCategory runs, so the nested
        /// MonitorCategoryID assignment sees a category whose ID matches and keeps it. Only a
        /// different instance counts as a change.
        /// </summary>
        [DataMember]
        public MonitorCategory MonitorCategory
        {
            get { return _monitorCategory; }
            set
            {
                if (!ReferenceEquals(_monitorCategory, value))
                {
                    var previousValue = _monitorCategory;
                    _monitorCategory = value;
                    FixupMonitorCategory(previousValue);
                    OnNavigationPropertyChanged("MonitorCategory");
                }
            }
        }
        private MonitorCategory _monitorCategory;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified; reading ChangeTracker here
        /// creates a tracker if none exists.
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
        /// Notifies listeners without touching the tracker state; the fixup records the reference
        /// change instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation, so handlers attach only through INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Lazily created and wired to HandleObjectStateChanging; the setter moves the handler from
        /// the old tracker to the new one, so only the current tracker can clear this object's
        /// link.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker; }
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
        /// Clears the category link before the object becomes Deleted.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Skipped during deserialization. Detaches this item from the previous category's
        /// MonitorStatuses, adds it once to the new one and copies its MonitorCategoryID; no branch
        /// resets MonitorCategoryID, so with a null category it keeps its last value.
        /// </summary>
        private void FixupMonitorCategory(MonitorCategory previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MonitorStatuses.Contains(this))
            {
                previousValue.MonitorStatuses.Remove(this);
            }
    
            if (MonitorCategory != null)
            {
                if (!MonitorCategory.MonitorStatuses.Contains(this))
                {
                    MonitorCategory.MonitorStatuses.Add(this);
                }
                MonitorCategoryID = MonitorCategory.MonitorCategoryID;
            }
            // Records the previous category as the original value, or removes the entry when the
            // category now assigned equals the recorded original, meaning the change was reverted.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MonitorCategory")
                    && (ChangeTracker.OriginalValues["MonitorCategory"] == MonitorCategory))
                {
                    ChangeTracker.OriginalValues.Remove("MonitorCategory");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MonitorCategory", previousValue);
                }
                // A newly attached category starts tracking too, keeping both ends of the link
                // tracked.
                if (MonitorCategory != null && !MonitorCategory.ChangeTracker.ChangeTrackingEnabled)
                {
                    MonitorCategory.StartTracking();
                }
            }
        }

        #endregion

        #region Serialization & Deserialization
        /// <summary>
        /// Set only while the serializer fills members; the fixup and the ID setter's detach step
        /// are skipped meanwhile.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "The cast is necessary when proxies are in use.")]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking begins only after all members are read, so later edits take the tracking
            // branches.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Runs on the move to Deleted; the fixup removes this item from its category's
        /// MonitorStatuses but leaves MonitorCategoryID set.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            MonitorCategory = null;
        }
        #endregion
    }
}
