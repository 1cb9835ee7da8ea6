/*
 * Represents a user-type record that owns a collection of User objects and keeps both ends of that
 * link, and the change record, consistent. Scalar edits go through the property setters, which
 * push a state change into the lazily created ObjectChangeTracker and raise PropertyChanged. Each
 * add or remove in Users raises CollectionChanged into FixupUsers, which points the User back at
 * this object and, when tracking is on, logs the edit. Deserialization suspends fixup through
 * IsDeserializing and turns tracking on at the end, and a tracker move to Deleted empties Users.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the serializer keep each object as one shared instance, so this object and
    /// the Users that point back at it serialize without endless recursion. KnownType lets User
    /// instances appear in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(User))]
    public class UserType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int UserTypeID
        {
            get { return _userTypeID; }
            set
            {
                if (_userTypeID != value)
                {
                    // A key may change freely while the object is untracked or in the Added state.
                    // Once it is tracked in any other state, such as right after deserialization,
                    // assigning a different value throws and the field keeps its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'UserTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _userTypeID = value;
                    OnPropertyChanged("UserTypeID");
                }
            }
        }
        private int _userTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<User> Users
        {
            get
            {
                // The collection is created on first read, so callers never get null. The fixup
                // handler is attached at the same moment, so every later add or remove through
                // this collection reaches FixupUsers.
                if (_users == null)
                {
                    _users = new TrackableCollection<User>();
                    _users.CollectionChanged += FixupUsers;
                }
                return _users;
            }
            set
            {
                if (!ReferenceEquals(_users, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because
                    // swapped-in items would never pass through FixupUsers or be recorded. When
                    // replacement is allowed, the handler moves from the old collection to the new
                    // one, so only the current collection drives fixup.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_users != null)
                    {
                        _users.CollectionChanged -= FixupUsers;
                    }
                    _users = value;
                    if (_users != null)
                    {
                        _users.CollectionChanged += FixupUsers;
                    }
                    OnNavigationPropertyChanged("Users");
                }
            }
        }
        private TrackableCollection<User> _users;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Any scalar change moves the object into Modified from any state other than Added or
            // Deleted. Those two states are kept, so a new row stays new and a deleted row stays
            // deleted.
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
        /// Navigation changes only notify listeners and leave the state alone. The fixup methods
        /// record them instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Declared explicitly, so subscribers must go through the INotifyPropertyChanged
        /// interface. Their handlers are stored on the private _propertyChanged event.
        /// </summary>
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
                // The tracker is created on first use by any member. The state-change handler is
                // hooked up here, and the setter moves it to whichever tracker is assigned,
                // including one the serializer supplies for this DataMember.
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
            // Only a transition to Deleted detaches the object, by clearing its Users collection.
            // Other state changes are ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, FixupUsers returns at once, so members filled in by the
            // serializer trigger no back-pointer updates or change records.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Every object comes out of deserialization with tracking on. From then on, key edits
            // throw and collection edits are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Users.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupUsers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (User item in e.NewItems)
                {
                    // Items that join a tracked collection are also brought under tracking before
                    // the addition is recorded, so both ends report their changes.
                    item.UserType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Users", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (User item in e.OldItems)
                {
                    // The reference check leaves an item alone if it already points at another
                    // UserType, so moving a User to a new owner does not undo its new link.
                    if (ReferenceEquals(item.UserType, this))
                    {
                        item.UserType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Users", item);
                    }
                }
            }
        }

        #endregion
    }
}
