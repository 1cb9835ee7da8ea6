/*
 * Holds a serializable entity keyed by a Guid that refers to User four times. Each reference pairs
 * an integer foreign key (UserID, UserID1, UserID2, UserID3) with a navigation reference (User,
 * User1, User2, User3). All four pairs work the same way. Setting a reference moves this object
 * between the matching collections on the old and new user (Pt_Consents through Pt_Consents3),
 * copies that user's UserID into the paired key, and records the original reference. Setting a key
 * that disagrees with its reference drops the reference. The pairs share only the change tracker,
 * so one user may fill several slots, and deletion nulls all four.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(User))]
    public class Pt_Consents : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Pt_ConsentGUID
        {
            get { return _pt_ConsentGUID; }
            set
            {
                if (_pt_ConsentGUID != value)
                {
                    // The Guid key is fixed for a tracked consent unless it is Added. An untracked
                    // consent may change it freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_ConsentGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_ConsentGUID = value;
                    OnPropertyChanged("Pt_ConsentGUID");
                }
            }
        }
        private System.Guid _pt_ConsentGUID;

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    // The old value goes to the tracker before anything else, even during
                    // deserialization.
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing)
                    {
                        // A linked User with a different UserID is detached before the new number
                        // is stored. For example, User with UserID 4 and a value of 6 leaves User
                        // null, runs FixupUser to remove this consent from that user's
                        // Pt_Consents, and stores 6.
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
        public int UserID1
        {
            get { return _userID1; }
            set
            {
                if (_userID1 != value)
                {
                    // Only the paired reference is touched: changing UserID1 can null User1 but
                    // never affects User, User2 or User3.
                    ChangeTracker.RecordOriginalValue("UserID1", _userID1);
                    if (!IsDeserializing)
                    {
                        if (this.User1 != null && this.User1.UserID != value)
                        {
                            this.User1 = null;
                        }
                    }
                    _userID1 = value;
                    OnPropertyChanged("UserID1");
                }
            }
        }
        private int _userID1;

        [DataMember]
        public int UserID2
        {
            get { return _userID2; }
            set
            {
                if (_userID2 != value)
                {
                    ChangeTracker.RecordOriginalValue("UserID2", _userID2);
                    if (!IsDeserializing)
                    {
                        // Same check as the other slots, made against the UserID of the user held
                        // in User2.
                        if (this.User2 != null && this.User2.UserID != value)
                        {
                            this.User2 = null;
                        }
                    }
                    _userID2 = value;
                    OnPropertyChanged("UserID2");
                }
            }
        }
        private int _userID2;

        [DataMember]
        public int UserID3
        {
            get { return _userID3; }
            set
            {
                if (_userID3 != value)
                {
                    ChangeTracker.RecordOriginalValue("UserID3", _userID3);
                    if (!IsDeserializing)
                    {
                        // Same check against User3, with the old number recorded first.
                        if (this.User3 != null && this.User3.UserID != value)
                        {
                            this.User3 = null;
                        }
                    }
                    _userID3 = value;
                    OnPropertyChanged("UserID3");
                }
            }
        }
        private int _userID3;

        #endregion

        #region Navigation Properties

        [DataMember]
        public User User
        {
            get { return _user; }
            set
            {
                if (!ReferenceEquals(_user, value))
                {
                    // The previous user is captured and the field is assigned before FixupUser
                    // runs. The fixup therefore sees the new user through the property and the old
                    // one as previousValue.
                    var previousValue = _user;
                    _user = value;
                    FixupUser(previousValue);
                    OnNavigationPropertyChanged("User");
                }
            }
        }
        private User _user;

        [DataMember]
        public User User1
        {
            get { return _user1; }
            set
            {
                if (!ReferenceEquals(_user1, value))
                {
                    // User1 may hold the same user as User. FixupUser1 works on Pt_Consents1, so
                    // membership in each user-side collection is kept separately per slot.
                    var previousValue = _user1;
                    _user1 = value;
                    FixupUser1(previousValue);
                    OnNavigationPropertyChanged("User1");
                }
            }
        }
        private User _user1;

        [DataMember]
        public User User2
        {
            get { return _user2; }
            set
            {
                if (!ReferenceEquals(_user2, value))
                {
                    var previousValue = _user2;
                    _user2 = value;
                    FixupUser2(previousValue);
                    OnNavigationPropertyChanged("User2");
                }
            }
        }
        private User _user2;

        [DataMember]
        public User User3
        {
            get { return _user3; }
            set
            {
                if (!ReferenceEquals(_user3, value))
                {
                    var previousValue = _user3;
                    _user3 = value;
                    FixupUser3(previousValue);
                    OnNavigationPropertyChanged("User3");
                }
            }
        }
        private User _user3;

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
            // Each assignment runs its own fixup, removing this consent from the four user-side
            // collections in turn. UserID through UserID3 keep their numbers, because a fixup
            // copies a key only for a non-null user.
            User = null;
            User1 = null;
            User2 = null;
            User3 = null;
        }

        #endregion

        #region Association Fixup

        private void FixupUser(User previousValue)
        {
            // While the serializer is filling the object, none of the user collections or original
            // values are touched.
            if (IsDeserializing)
            {
                return;
            }

            // The old user loses this consent only if its Pt_Consents still lists it, and the new
            // user gains it only if absent. Repeated assignments therefore never add duplicates.
            if (previousValue != null && previousValue.Pt_Consents.Contains(this))
            {
                previousValue.Pt_Consents.Remove(this);
            }

            if (User != null)
            {
                if (!User.Pt_Consents.Contains(this))
                {
                    User.Pt_Consents.Add(this);
                }
                // The key is copied through the UserID setter, where User already matches, so User
                // is kept. Example: assigning a user whose UserID is 12 to a consent with UserID 0
                // sets UserID to 12 and marks the consent Modified unless it is Added or Deleted.
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the tracker's original "User" entry is the very user now assigned, the change
                // is treated as undone and the entry is removed. Otherwise the previous user is
                // recorded as the original.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                // With tracking on, a newly linked user that is not tracking yet is started, so it
                // is tracked alongside this consent.
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }

        private void FixupUser1(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The second slot uses the user's Pt_Consents1 collection and the "User1"
            // original-value entry, independent of the first slot.
            if (previousValue != null && previousValue.Pt_Consents1.Contains(this))
            {
                previousValue.Pt_Consents1.Remove(this);
            }

            if (User1 != null)
            {
                if (!User1.Pt_Consents1.Contains(this))
                {
                    User1.Pt_Consents1.Add(this);
                }
                // The key is synchronised through the UserID1 setter. A user with UserID 3 leaves
                // UserID1 at 3 and User1 unchanged.
                if (UserID1 != User1.UserID)
                {
                    UserID1 = User1.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // For example, with OriginalValues holding user A under "User1", setting User1
                // back to A removes that entry.
                if (ChangeTracker.OriginalValues.ContainsKey("User1")
                    && (ChangeTracker.OriginalValues["User1"] == User1))
                {
                    ChangeTracker.OriginalValues.Remove("User1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User1", previousValue);
                }
                if (User1 != null && !User1.ChangeTracker.ChangeTrackingEnabled)
                {
                    User1.StartTracking();
                }
            }
        }

        private void FixupUser2(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The third slot works the same way against Pt_Consents2, again adding or removing
            // only when membership actually differs.
            if (previousValue != null && previousValue.Pt_Consents2.Contains(this))
            {
                previousValue.Pt_Consents2.Remove(this);
            }

            if (User2 != null)
            {
                if (!User2.Pt_Consents2.Contains(this))
                {
                    User2.Pt_Consents2.Add(this);
                }
                // The key is copied through the UserID2 setter, which keeps User2 because the
                // numbers now agree.
                if (UserID2 != User2.UserID)
                {
                    UserID2 = User2.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // This undo check and recording uses the "User2" key, so the slots' original
                // values never overwrite one another.
                if (ChangeTracker.OriginalValues.ContainsKey("User2")
                    && (ChangeTracker.OriginalValues["User2"] == User2))
                {
                    ChangeTracker.OriginalValues.Remove("User2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User2", previousValue);
                }
                if (User2 != null && !User2.ChangeTracker.ChangeTrackingEnabled)
                {
                    User2.StartTracking();
                }
            }
        }

        private void FixupUser3(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The fourth slot repeats the pattern with Pt_Consents3 and the "User3" entry.
            if (previousValue != null && previousValue.Pt_Consents3.Contains(this))
            {
                previousValue.Pt_Consents3.Remove(this);
            }

            if (User3 != null)
            {
                if (!User3.Pt_Consents3.Contains(this))
                {
                    User3.Pt_Consents3.Add(this);
                }
                if (UserID3 != User3.UserID)
                {
                    // After this assignment, UserID3 equals User3.UserID whenever User3 is
                    // non-null at the end of a fixup outside deserialization.
                    UserID3 = User3.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User3")
                    && (ChangeTracker.OriginalValues["User3"] == User3))
                {
                    ChangeTracker.OriginalValues.Remove("User3");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User3", previousValue);
                }
                // Starting tracking on User3 happens only when this consent is tracked and the
                // user is not yet tracking.
                if (User3 != null && !User3.ChangeTracker.ChangeTrackingEnabled)
                {
                    User3.StartTracking();
                }
            }
        }

        #endregion
    }
}
