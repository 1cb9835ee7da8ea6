/*
 * Represents a data type row as a self-tracking entity that is serialized together with its change
 * tracker and its related Entry objects. The scalar key setter reports through OnPropertyChanged,
 * which moves the tracker to Modified. The Entries collection is watched by FixupEntries, which
 * keeps each Entry's DataType back-reference in step and records additions and removals while
 * tracking is on. Deserialization suspends that fixup and ends by enabling tracking, and a move to
 * Deleted clears Entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Entry))]
    public class DataType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DataTypeID
        {
            get { return _dataTypeID; }
            set
            {
                if (_dataTypeID != value)
                {
                    // Once the entity is tracked and not Added, its key is frozen and a change
                    // throws. An untracked or Added entity may take any value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DataTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _dataTypeID = value;
                    OnPropertyChanged("DataTypeID");
                }
            }
        }
        private int _dataTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Entry> Entries
        {
            get
            {
                // Because the collection is created with its handler attached on first read,
                // Entries never returns null and every later change to it runs FixupEntries.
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
                    // Once tracking is on, assigning any different reference, including null,
                    // throws. A collection can be replaced only before then.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves to the new collection, so the old one stops fixing up this
                    // entity. A null value leaves Entries to be recreated empty on the next read.
                    if (_entries != null)
                    {
                        _entries.CollectionChanged -= FixupEntries;
                    }
                    _entries = value;
                    if (_entries != null)
                    {
                        _entries.CollectionChanged += FixupEntries;
                    }
                    OnNavigationPropertyChanged("Entries");
                }
            }
        }
        private TrackableCollection<Entry> _entries;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept so the pending insert or delete is not turned into an
            // update. Any other state becomes Modified before listeners hear of the change.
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
        /// A collection swap only notifies listeners. Membership changes are recorded by
        /// FixupEntries rather than through the entity state.
        /// </summary>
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
                // A tracker created here gets the same state-change subscription as one assigned
                // through the setter, for example by the serializer.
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
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // From this point on, key changes on a non-Added entity and collection swaps throw,
            // and changes to Entries are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// This runs when the entity moves to Deleted, so a deleted data type is left holding no
        /// Entries.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Entries.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupEntries(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The serializer fills both ends of each link itself, so fixup waits until it
            // finishes.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Entry item in e.NewItems)
                {
                    // Each new item is pointed at this data type. When this entity is tracked, an
                    // untracked item is started so its own edits are recorded too, and then the
                    // addition is logged under Entries.
                    item.DataType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Entries", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Entry item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an Entry
                    // already moved to another DataType keeps its new owner.
                    if (ReferenceEquals(item.DataType, this))
                    {
                        item.DataType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Entries", item);
                    }
                }
            }
        }

        #endregion
    }
}
