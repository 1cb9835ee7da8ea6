/*
 * Represents a user-to-role assignment linking one User to one Role, carrying IsDefault, StatusID
 * and the LastModified and ModifiedBy columns. Each side has a foreign key (UserID, RoleID) and a
 * reference (User, Role). Setting a reference runs its fixup method, which moves this record
 * between the old and new principal's Users_Roles collections, copies the principal's key and
 * records the previous reference. Setting a key that disagrees with the attached principal drops
 * that reference. All edits flow into the lazily created ObjectChangeTracker: deserialization
 * suspends fixup and then enables tracking, deletion clears both references, and
 * HandleCascadeDelete follows a principal into Deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// Both Role and User may appear in the serialized graph. IsReference preserves the cycles
    /// between this record and those principals.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Role))]
    [KnownType(typeof(User))]
    public class Users_Roles : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int Users_RoleID
        {
            get { return _users_RoleID; }
            set
            {
                if (_users_RoleID != value)
                {
                    // Users_RoleID is the key: it can change only while the record is untracked or
                    // Added, and otherwise a different value throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Users_RoleID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _users_RoleID = value;
                    OnPropertyChanged("Users_RoleID");
                }
            }
        }
        private int _users_RoleID;

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    // The old UserID goes to the tracker first. A value that differs from the
                    // attached User's UserID then detaches the User, and FixupUser removes this
                    // record from that user's Users_Roles collection.
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing)
                    {
                        if (this.User != null && this.User.UserID != value)
                        {
                            this.User = null;
                        }
                    }
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        private int _userID;

        [DataMember]
        public int RoleID
        {
            get { return _roleID; }
            set
            {
                if (_roleID != value)
                {
                    // RoleID follows the same pattern. For example, a RoleID of 5 while
                    // Role.RoleID is 2 sets Role to null, and FixupRole takes this record out of
                    // that role's collection. Neither step runs while deserializing.
                    ChangeTracker.RecordOriginalValue("RoleID", _roleID);
                    if (!IsDeserializing)
                    {
                        if (this.Role != null && this.Role.RoleID != value)
                        {
                            this.Role = null;
                        }
                    }
                    _roleID = value;
                    OnPropertyChanged("RoleID");
                }
            }
        }
        private int _roleID;

        [DataMember]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                // These plain columns raise a change only when the value differs, and unlike the
                // foreign keys they record no original value; they only move the state to
                // Modified.
                if (_isDefault != value)
                {
                    _isDefault = value;
                    OnPropertyChanged("IsDefault");
                }
            }
        }
        private bool _isDefault;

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
                // String inequality in C# compares contents, so assigning an equal but separate
                // string causes no change.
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
        public User User
        {
            get { return _user; }
            set
            {
                // Reassigning the same User does nothing. Otherwise the field is set before
                // FixupUser runs, so fixup sees the new value in User and the old one in
                // previousValue.
                if (!ReferenceEquals(_user, value))
                {
                    var previousValue = _user;
                    _user = value;
                    FixupUser(previousValue);
                    OnNavigationPropertyChanged("User");
                }
            }
        }
        private User _user;

        [DataMember]
        public Role Role
        {
            get { return _role; }
            set
            {
                // Same sequence for Role, using FixupRole.
                if (!ReferenceEquals(_role, value))
                {
                    var previousValue = _role;
                    _role = value;
                    FixupRole(previousValue);
                    OnNavigationPropertyChanged("Role");
                }
            }
        }
        private Role _role;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Scalar edits turn any state except Added or Deleted into Modified, so inserts and
            // deletes keep their meaning.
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
        /// Reference changes raise PropertyChanged without touching the state; the fixup methods
        /// log them as original values.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reachable only through the INotifyPropertyChanged interface.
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
                // The tracker is built on first access, and its handler is attached here or by the
                // setter.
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
            // Reacts only to a transition to Deleted.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Fixup is skipped while this is set.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Deserialized records start out tracked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only Deleted cascades; the principal's other state changes leave this record alone.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            // Each assignment runs its own fixup, so a deleted assignment leaves both the user's
            // and the role's Users_Roles collections. With tracking on, both previous references
            // are recorded.
            User = null;
            Role = null;
        }

        #endregion

        #region Association Fixup

        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks keep the record from being removed or added twice when the
            // collection already reflects the change.
            if (previousValue != null && previousValue.Users_Roles.Contains(this))
            {
                previousValue.Users_Roles.Remove(this);
            }

            if (User != null)
            {
                if (!User.Users_Roles.Contains(this))
                {
                    User.Users_Roles.Add(this);
                }
                // For example, a User with UserID 12 assigned to a record holding 4 sets UserID to
                // 12. The UserID setter then sees a match and keeps User.
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the stored original reference (A to B to A, with A stored) removes
                // the entry. Any other change passes previousValue to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                // A newly linked User that is not yet tracked starts tracking.
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }

        private void FixupRole(Role previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Same steps as FixupUser, applied to the Role side and its Users_Roles collection.
            if (previousValue != null && previousValue.Users_Roles.Contains(this))
            {
                previousValue.Users_Roles.Remove(this);
            }

            if (Role != null)
            {
                if (!Role.Users_Roles.Contains(this))
                {
                    Role.Users_Roles.Add(this);
                }
                // For example, a Role with RoleID 3 overwrites a RoleID of 1. The RoleID setter
                // then finds Role.RoleID equal to 3 and keeps Role.
                if (RoleID != Role.RoleID)
                {
                    RoleID = Role.RoleID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Restoring the original Role drops its entry; otherwise the previous Role is
                // recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Role")
                    && (ChangeTracker.OriginalValues["Role"] == Role))
                {
                    ChangeTracker.OriginalValues.Remove("Role");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Role", previousValue);
                }
                // An untracked Role that has just been linked is brought under tracking.
                if (Role != null && !Role.ChangeTracker.ChangeTrackingEnabled)
                {
                    Role.StartTracking();
                }
            }
        }

        #endregion
    }
}
