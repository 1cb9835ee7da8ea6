/*
 * Represents the eRx credentials record of a single User, in a one-to-one link where UserID is
 * both this record's key and its reference to the user. Setting User runs FixupUser, which clears
 * the old user's User_eRxCredentials if it pointed here, points the new user at this record,
 * copies the user's UserID and records the previous reference. A UserID that disagrees with the
 * attached User drops the reference. State changes go through the lazily created
 * ObjectChangeTracker, deserialization suspends fixup and then turns tracking on, and
 * HandleCascadeDelete lets a subscribing principal carry this record into Deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// KnownType allows User instances in the graph. IsReference keeps the mutual references
    /// between this record and its User as shared instances.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(User))]
    public class User_eRxCredentials : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    // UserID is the key here, so it follows the key rule: once the record is
                    // tracked and not Added, any change throws. That includes the copy FixupUser
                    // makes from a newly assigned User with a different UserID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'UserID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // During normal use, a UserID that differs from the attached User's clears
                        // the reference, and FixupUser then unhooks the old user's pointer to this
                        // record.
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public User User
        {
            get { return _user; }
            set
            {
                // Reassigning the same instance is a no-op.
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
            // Added and Deleted states survive a scalar edit. Any other state becomes Modified.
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
                // The tracker is created on first use, with its state-change handler attached.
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
            // A move to Deleted clears User, which through FixupUser unhooks the user's pointer to
            // this record.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Suppresses FixupUser while the serializer fills the object.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on once the object is complete.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a transition to Deleted cascades. Other state changes of the principal are
            // ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            User = null;
        }

        #endregion

        #region Association Fixup

        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The old user's pointer is cleared only if it still names this record, so a user that
            // has already been given other credentials keeps them.
            if (previousValue != null && ReferenceEquals(previousValue.User_eRxCredentials, this))
            {
                previousValue.User_eRxCredentials = null;
            }

            if (User != null)
            {
                // There is no membership check as with a collection; the new user's single
                // reference is simply set to this record.
                User.User_eRxCredentials = this;
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the stored original (for example, A to B and back to
                // A, with A stored), the entry is removed. Otherwise previousValue is passed to
                // RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                // Under tracking, a newly linked User that is not yet tracked starts tracking too.
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }

        #endregion
    }
}
