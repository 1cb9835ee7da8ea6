/*
 * Records an authentication log entry with an IP address and a LastModified time, tied to one
 * Application and one User. Each link is held both as an integer foreign key and as an object
 * reference. Setting either reference runs its fixup, which moves this entry from the previous
 * parent's LogAuthentications to the new parent's and copies the parent's key into the matching ID
 * property. When tracking is on, the fixup also records or discards the previous reference as an
 * original value. Setting an ID that no longer matches the referenced parent's key drops that
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Application))]
    [KnownType(typeof(User))]
    public class LogAuthentication : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int LogAuthenticationID
        {
            get { return _logAuthenticationID; }
            set
            {
                if (_logAuthenticationID != value)
                {
                    // A tracked log entry can only receive a new key while Added; any other state
                    // makes the change throw.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'LogAuthenticationID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _logAuthenticationID = value;
                    OnPropertyChanged("LogAuthenticationID");
                }
            }
        }
        private int _logAuthenticationID;

        [DataMember]
        public int ApplicationID
        {
            get { return _applicationID; }
            set
            {
                if (_applicationID != value)
                {
                    // The prior ApplicationID goes to RecordOriginalValue before anything else
                    // changes.
                    ChangeTracker.RecordOriginalValue("ApplicationID", _applicationID);
                    // Skipped while deserializing, so reading the key cannot drop an Application
                    // reference read from the same stream.
                    if (!IsDeserializing)
                    {
                        // With an Application key of 2 and a new value of 5, Application is set to
                        // null first, which removes this entry from that application's
                        // LogAuthentications. The field then becomes 5.
                        if (this.Application != null && this.Application.ApplicationID != value)
                        {
                            this.Application = null;
                        }
                    }
                    _applicationID = value;
                    OnPropertyChanged("ApplicationID");
                }
            }
        }
        private int _applicationID;

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    // Same pattern for users: the previous UserID is passed to the tracker first.
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing)
                    {
                        // A User whose UserID differs from the new value is dropped, so the
                        // reference cannot contradict the key; equal keys keep it.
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
        public string IPAddress
        {
            get { return _iPAddress; }
            set
            {
                // Compared by string content, so an identical IP string leaves the state and
                // listeners untouched.
                if (_iPAddress != value)
                {
                    _iPAddress = value;
                    OnPropertyChanged("IPAddress");
                }
            }
        }
        private string _iPAddress;

        [DataMember]
        public System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                // DateTime inequality compares ticks and ignores Kind, so the same tick count with
                // a different Kind is not treated as a change.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Application Application
        {
            get { return _application; }
            set
            {
                // Reference check: a different Application object with the same key still triggers
                // FixupApplication.
                if (!ReferenceEquals(_application, value))
                {
                    var previousValue = _application;
                    // The field changes before the fixup runs, and the fixup receives the old
                    // application as its argument.
                    _application = value;
                    FixupApplication(previousValue);
                    // Reported to listeners only; navigation changes do not mark this entry
                    // Modified.
                    OnNavigationPropertyChanged("Application");
                }
            }
        }
        private Application _application;

        [DataMember]
        public User User
        {
            get { return _user; }
            set
            {
                // Works like Application: store the new user, run FixupUser with the old one, then
                // notify.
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

        #endregion

        #region ChangeTracking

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
                // Fires only for the move to Deleted, unlinking the entry from both parents.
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
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Each assignment runs its fixup, so the entry leaves both parents'
            // LogAuthentications, and the former references are recorded if tracking is on.
            Application = null;
            User = null;
        }

        #endregion

        #region Association Fixup

        private void FixupApplication(Application previousValue)
        {
            // During deserialization the parent collections and IDs are left as loaded.
            if (IsDeserializing)
            {
                return;
            }

            // Detaches from the old application only when that application actually lists this
            // entry.
            if (previousValue != null && previousValue.LogAuthentications.Contains(this))
            {
                previousValue.LogAuthentications.Remove(this);
            }

            if (Application != null)
            {
                if (!Application.LogAuthentications.Contains(this))
                {
                    Application.LogAuthentications.Add(this);
                }
                // Syncs the key through the ApplicationID setter. Because the keys then match,
                // that setter keeps the reference and marks the entry Modified unless it is Added
                // or Deleted.
                if (ApplicationID != Application.ApplicationID)
                {
                    ApplicationID = Application.ApplicationID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // An existing original Application equal to the new one means the reference is
                // back where it started, so the entry is dropped; otherwise the previous
                // application is recorded. If RecordOriginalValue kept A1 on a move to A2, moving
                // back to A1 removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Application")
                    && (ChangeTracker.OriginalValues["Application"] == Application))
                {
                    ChangeTracker.OriginalValues.Remove("Application");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Application", previousValue);
                }
                // A newly linked application whose tracking is off is passed to StartTracking.
                if (Application != null && !Application.ChangeTracker.ChangeTrackingEnabled)
                {
                    Application.StartTracking();
                }
            }
        }

        private void FixupUser(User previousValue)
        {
            // Mirrors FixupApplication for the User side; nothing is rewritten while loading.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.LogAuthentications.Contains(this))
            {
                previousValue.LogAuthentications.Remove(this);
            }

            if (User != null)
            {
                // The Contains check keeps the entry from appearing twice in the user's
                // LogAuthentications.
                if (!User.LogAuthentications.Contains(this))
                {
                    User.LogAuthentications.Add(this);
                }
                if (UserID != User.UserID)
                {
                    // Takes the user's key; for example, a user key of 9 with a UserID of 0 sets
                    // UserID to 9 through the setter, which records 0 as the original.
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same undo rule: a stored original User equal to the current one is removed;
                // otherwise the previous user is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    // Only users whose tracking is off are passed to StartTracking.
                    User.StartTracking();
                }
            }
        }

        #endregion
    }
}
