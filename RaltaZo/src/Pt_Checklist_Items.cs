/*
 * Holds a serializable entity keyed by a Guid that belongs to one Pt_Checklists and one User. Each
 * link is held twice: as a foreign-key value (Pt_ChecklistGUID, UserID) and as a navigation
 * reference. Setting a reference stores it and then runs its fixup, which moves this item between
 * the old and new parent's Pt_Checklist_Items collections. The fixup also copies the parent's key
 * into the foreign-key value and records or cancels the original reference on the tracker. Setting
 * a foreign-key value that disagrees with the current reference drops that reference, and deletion
 * nulls both references.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Checklists))]
    [KnownType(typeof(User))]
    public class Pt_Checklist_Items : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Pt_Checklist_ItemGUID
        {
            get { return _pt_Checklist_ItemGUID; }
            set
            {
                if (_pt_Checklist_ItemGUID != value)
                {
                    // This key guard is the only key check. A tracked item that is not Added
                    // throws, while an untracked or Added one may change its Guid.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_Checklist_ItemGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_Checklist_ItemGUID = value;
                    OnPropertyChanged("Pt_Checklist_ItemGUID");
                }
            }
        }
        private System.Guid _pt_Checklist_ItemGUID;

        [DataMember]
        public System.Guid Pt_ChecklistGUID
        {
            get { return _pt_ChecklistGUID; }
            set
            {
                if (_pt_ChecklistGUID != value)
                {
                    // The previous Guid is handed to the tracker before the field is overwritten,
                    // and this happens even during deserialization.
                    ChangeTracker.RecordOriginalValue("Pt_ChecklistGUID", _pt_ChecklistGUID);
                    if (!IsDeserializing)
                    {
                        // A linked checklist whose key no longer matches is dropped. For example,
                        // if the checklist has Guid a and the new value is b, Pt_Checklists is set
                        // to null (its fixup removes this item from that checklist's collection),
                        // and then b is stored. A matching value keeps the reference.
                        if (this.Pt_Checklists != null && this.Pt_Checklists.Pt_ChecklistGUID != value)
                        {
                            this.Pt_Checklists = null;
                        }
                    }
                    _pt_ChecklistGUID = value;
                    OnPropertyChanged("Pt_ChecklistGUID");
                }
            }
        }
        private System.Guid _pt_ChecklistGUID;

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    // The previous number is recorded first, then a User whose UserID differs is
                    // detached. For example, a User with UserID 5 and a new value of 7 leaves User
                    // null and UserID set to 7.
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public Pt_Checklists Pt_Checklists
        {
            get { return _pt_Checklists; }
            set
            {
                if (!ReferenceEquals(_pt_Checklists, value))
                {
                    // The field is assigned before the fixup runs. The fixup therefore reads the
                    // new checklist through the property and receives the old one as
                    // previousValue.
                    var previousValue = _pt_Checklists;
                    _pt_Checklists = value;
                    FixupPt_Checklists(previousValue);
                    // Reassigning a navigation reference does not itself mark the item Modified.
                    // The state changes only through the foreign-key setter the fixup may call.
                    OnNavigationPropertyChanged("Pt_Checklists");
                }
            }
        }
        private Pt_Checklists _pt_Checklists;

        [DataMember]
        public User User
        {
            get { return _user; }
            set
            {
                if (!ReferenceEquals(_user, value))
                {
                    // The old user is captured before the field changes so that FixupUser can
                    // remove this item from that user's Pt_Checklist_Items.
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
            // Nulling both references runs each fixup, which takes this item out of both parents'
            // collections. Pt_ChecklistGUID and UserID keep their values, because the fixups copy
            // keys only when the new reference is non-null.
            Pt_Checklists = null;
            User = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Checklists(Pt_Checklists previousValue)
        {
            // During deserialization the references are kept as read, with no collection updates
            // and no original-value bookkeeping.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks stop the fixup from adding this item twice or removing it from a
            // collection that no longer holds it.
            if (previousValue != null && previousValue.Pt_Checklist_Items.Contains(this))
            {
                previousValue.Pt_Checklist_Items.Remove(this);
            }

            if (Pt_Checklists != null)
            {
                if (!Pt_Checklists.Pt_Checklist_Items.Contains(this))
                {
                    Pt_Checklists.Pt_Checklist_Items.Add(this);
                }
                // The key is copied through the Pt_ChecklistGUID setter, where the reference
                // already matches, so the reference survives. Example: linking a checklist with
                // Guid g sets Pt_ChecklistGUID to g and marks the item Modified unless it is Added
                // or Deleted.
                if (Pt_ChecklistGUID != Pt_Checklists.Pt_ChecklistGUID)
                {
                    Pt_ChecklistGUID = Pt_Checklists.Pt_ChecklistGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the tracker already holds an original reference and the new one is that same
                // object, the change counts as undone and the entry is removed; otherwise
                // previousValue is recorded. For example, with OriginalValues holding checklist A,
                // setting Pt_Checklists back to A drops the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_Checklists")
                    && (ChangeTracker.OriginalValues["Pt_Checklists"] == Pt_Checklists))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_Checklists");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_Checklists", previousValue);
                }
                // A newly linked checklist that is not yet tracked is started here, but only while
                // this item itself is tracked.
                if (Pt_Checklists != null && !Pt_Checklists.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_Checklists.StartTracking();
                }
            }
        }

        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Same pattern as the checklist fixup, applied to the user's Pt_Checklist_Items
            // collection.
            if (previousValue != null && previousValue.Pt_Checklist_Items.Contains(this))
            {
                previousValue.Pt_Checklist_Items.Remove(this);
            }

            if (User != null)
            {
                if (!User.Pt_Checklist_Items.Contains(this))
                {
                    User.Pt_Checklist_Items.Add(this);
                }
                // Copying through the UserID setter keeps User because the numbers then agree. A
                // User with UserID 9 leaves UserID at 9.
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning User to the object already stored as its original value erases the
                // "User" entry instead of recording another change.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                // The newly linked user is started only if it is not already tracking, so a
                // tracked user is not restarted.
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }

        #endregion
    }
}
