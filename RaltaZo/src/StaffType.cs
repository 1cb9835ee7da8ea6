/*
 * Holds a staff type entity that keeps a two-way link with its staff members and tracks its own
 * changes. Items added to Staffs get their StaffType set to this object. Once tracking is on,
 * those items are also tracked and each addition is passed to this object's tracker. Removals
 * clear the back-reference only if it still points here. Setting the state to Deleted empties
 * Staffs item by item, so every removal goes through the same fixup. Fixup is skipped during
 * deserialization, and tracking starts afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Staff))]
    public class StaffType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int StaffTypeID
        {
            get { return _staffTypeID; }
            set
            {
                if (_staffTypeID != value)
                {
                    // A tracked, non-Added object keeps its key. For example, StaffTypeID 1
                    // changed to 5 on an Unchanged object throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'StaffTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _staffTypeID = value;
                    OnPropertyChanged("StaffTypeID");
                }
            }
        }
        private int _staffTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Staff> Staffs
        {
            get
            {
                if (_staffs == null)
                {
                    _staffs = new TrackableCollection<Staff>();
                    // Hooked to fixup as soon as the collection is created, so staff added through
                    // a lazily made collection still get their StaffType set.
                    _staffs.CollectionChanged += FixupStaffs;
                }
                return _staffs;
            }
            set
            {
                if (!ReferenceEquals(_staffs, value))
                {
                    // Replacing the collection would skip per-item fixup, so it throws once
                    // tracking is enabled.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_staffs != null)
                    {
                        // Moving the handler means the discarded collection no longer updates
                        // staff members' StaffType.
                        _staffs.CollectionChanged -= FixupStaffs;
                    }
                    _staffs = value;
                    if (_staffs != null)
                    {
                        _staffs.CollectionChanged += FixupStaffs;
                    }
                    // Raises PropertyChanged but leaves the state alone, so swapping the
                    // collection does not mark the object Modified.
                    OnNavigationPropertyChanged("Staffs");
                }
            }
        }
        private TrackableCollection<Staff> _staffs;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // An Added object stays Added and a Deleted one stays Deleted; otherwise any edit
            // gives Modified.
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
                if (_changeTracker == null)
                {
                    // The lazily created tracker is subscribed immediately, so deletion always
                    // reaches ClearNavigationProperties.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The subscription moves with the tracker; a null tracker is replaced by a fresh
                // one on the next read.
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
            // Deletion empties Staffs so that every staff member's StaffType pointing here is
            // cleared.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While true, FixupStaffs does nothing, so a rebuilt graph is not altered or recorded.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking begins only after the members are filled.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Clear removes items one by one through TrackableCollection, so each removal runs
            // FixupStaffs.
            Staffs.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupStaffs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Staff item in e.NewItems)
                {
                    // Set before recording. If this re-adds the member to Staffs, the duplicate
                    // check in InsertItem drops it.
                    item.StaffType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A member added to a tracked object starts tracking too; a member already
                        // tracking is left alone.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Staffs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Staff item in e.OldItems)
                {
                    // A member already moved to another staff type keeps that link; only a link
                    // pointing here is set to null.
                    if (ReferenceEquals(item.StaffType, this))
                    {
                        item.StaffType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Recorded whenever tracking is on, whether or not the back-reference was
                        // cleared.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Staffs", item);
                    }
                }
            }
        }

        #endregion
    }
}
