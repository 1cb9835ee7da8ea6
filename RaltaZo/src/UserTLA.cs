/*
 * Holds a record with an ID key, a string Value, the audit fields LastModified and ModifiedBy, a
 * StatusID, and the collection of Users linked to it. Adding a User to Users sets that user's
 * UserTLA to this record. Removing a user clears its UserTLA if it still points here, and with
 * tracking on each change is also recorded on the ObjectChangeTracker. Setters mark the record
 * Modified and notify listeners, a switch to Deleted empties Users, and deserialization disables
 * the fixup until it enables tracking.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference lets this record and its users, which point back to it, serialize without
    /// looping.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(User))]
    public class UserTLA : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int ID
        {
            get { return _iD; }
            set
            {
                if (_iD != value)
                {
                    // ID is the key: it changes freely before tracking starts or while the record
                    // is Added. A tracked record in any other state throws on a new ID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _iD = value;
                    OnPropertyChanged("ID");
                }
            }
        }
        private int _iD;

        [DataMember]
        public string Value
        {
            get { return _value; }
            set
            {
                // String != compares contents, so assigning an equal string from elsewhere raises
                // no event and leaves the state alone. Going from null to null is likewise no
                // change.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
        private string _value;

        [DataMember]
        public System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;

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
        public int StatusID
        {
            get { return _statusID; }
            set
            {
                // StatusID has no navigation property in this class, so, unlike the foreign keys
                // with one in the other classes here, it records no original value and drops
                // nothing; it only marks the record Modified.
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

        [DataMember]
        public TrackableCollection<User> Users
        {
            get
            {
                // Created on first read with FixupUsers attached, so the getter never returns null
                // and every add or remove runs the fixup.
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
                    // Replacing the whole collection is refused once tracking is on. With tracking
                    // off, the handler moves to the new collection, but users already in it are
                    // not run through FixupUsers by this assignment.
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
            // Every setter here, key or not, goes through this method, so any real change moves
            // the state to Modified unless the record is Added or Deleted. Reading ChangeTracker
            // creates a tracker when none exists.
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
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The ObjectStateChanging subscription follows the tracker, so a replaced tracker
                // can no longer clear Users.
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
                // Deleting the record empties Users, and FixupUsers then clears each removed
                // user's UserTLA that still points here.
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this is set, FixupUsers returns at once, so users added during deserialization
            // are not linked back or recorded.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Clearing the flag and then enabling tracking leaves every deserialized record
            // tracked, with a tracker created here if none was read.
            IsDeserializing = false;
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
                    // An added user gets UserTLA set to this record even if it pointed at another
                    // one. When this record is tracking, an untracked user is started first and
                    // the addition is recorded under Users.
                    item.UserTLA = this;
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
                    // A user reassigned elsewhere may already point at another record when its
                    // removal arrives. Only a reference to this record is cleared, so that
                    // reassignment survives.
                    if (ReferenceEquals(item.UserTLA, this))
                    {
                        item.UserTLA = null;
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
