/*
 * Holds one snapshot record, keyed by a Guid and linked to two parents. It points at a Document
 * through DocumentGUID and the Document reference, and at a User through UserID and the User
 * reference. Each pair is kept in step by its own path: setting a reference runs its Fixup method,
 * which moves this record between the parents' Doc_SnapShots collections, copies the parent's key
 * into the foreign-key property and notes the prior reference in ChangeTracker. Setting a foreign
 * key that disagrees with the linked parent's key drops that reference. Deserialization callbacks
 * suspend the fixups and turn tracking on once reading ends, and a move to Deleted clears both
 * links.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(User))]
    public class Doc_SnapShots : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Reading ChangeTracker here creates a tracker if none exists. The key can change freely
        /// before tracking is enabled or while the object is Added; any other change of value
        /// throws.
        /// </summary>
        [DataMember]
        public System.Guid Doc_SnapShotGUID
        {
            get { return _doc_SnapShotGUID; }
            set
            {
                if (_doc_SnapShotGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_SnapShotGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_SnapShotGUID = value;
                    OnPropertyChanged("Doc_SnapShotGUID");
                }
            }
        }
        private System.Guid _doc_SnapShotGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The old Guid is handed to RecordOriginalValue before the field is
                    // overwritten.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // A reference to a document with a different DocumentGUID is dropped
                        // first, and that fixup takes this record out of the document's
                        // Doc_SnapShots. This is skipped during deserialization because the
                        // reference may not be read in yet.
                        if (this.Document != null && this.Document.DocumentGUID != value)
                        {
                            this.Document = null;
                        }
                    }
                    _documentGUID = value;
                    OnPropertyChanged("DocumentGUID");
                }
            }
        }
        private System.Guid _documentGUID;

        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing)
                    {
                        // With User.UserID 3 and a new value of 5, User becomes null before
                        // _userID is set to 5, so the record leaves user 3's collection.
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
        public Document Document
        {
            get { return _document; }
            set
            {
                // Reference comparison: assigning the same instance does nothing, while a distinct
                // but equal Document still runs the fixup.
                if (!ReferenceEquals(_document, value))
                {
                    var previousValue = _document;
                    // The field is set before FixupDocument so the fixup reads the new document
                    // through Document and gets the old one as its argument.
                    _document = value;
                    FixupDocument(previousValue);
                    // Navigation changes do not set the Modified state themselves; the state
                    // changes only through the foreign-key setter called inside the fixup.
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
        private Document _document;

        [DataMember]
        public User User
        {
            get { return _user; }
            set
            {
                // Same handling as Document: the field is set first, then FixupUser gets the
                // previous user.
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
            // Added and Deleted states are kept as they are, so an edit never turns a new or
            // deleted object into a Modified one.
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

        /// <summary>
        /// Explicit interface implementation: handlers can only be attached through an
        /// INotifyPropertyChanged reference.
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
                // The getter never returns null; a tracker is created on first use and wired to
                // HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from a replaced tracker so its events no longer clear
                // this object's links. Null is accepted, and the next get creates a fresh tracker.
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
                // Runs as the tracker announces the move to Deleted, so the record leaves both
                // parents' collections.
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Stays true until OnDeserializedMethod runs. While it is true, the key setters keep
            // their references and both fixups return at once.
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
            // Each assignment runs its own fixup. With a null reference no foreign key is copied,
            // so DocumentGUID and UserID keep their last values.
            Document = null;
            User = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // During deserialization the collections and keys are being read in, so no fixup runs.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_SnapShots.Contains(this))
            {
                previousValue.Doc_SnapShots.Remove(this);
            }

            if (Document != null)
            {
                // The Contains check keeps a single entry for this record in the document's
                // collection.
                if (!Document.Doc_SnapShots.Contains(this))
                {
                    Document.Doc_SnapShots.Add(this);
                }
                if (DocumentGUID != Document.DocumentGUID)
                {
                    // Once DocumentGUID matches Document.DocumentGUID, the DocumentGUID setter's
                    // mismatch check finds nothing and keeps Document.
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original is the document now assigned, the change has been undone
                // and the entry is removed. Otherwise the previous document, which may be null, is
                // recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // A document that is linked to a tracked record is put under tracking too.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Mirrors FixupDocument for the User link and its Doc_SnapShots collection.
            if (previousValue != null && previousValue.Doc_SnapShots.Contains(this))
            {
                previousValue.Doc_SnapShots.Remove(this);
            }

            if (User != null)
            {
                if (!User.Doc_SnapShots.Contains(this))
                {
                    User.Doc_SnapShots.Add(this);
                }
                if (UserID != User.UserID)
                {
                    // Copying the key after the collection update leaves the UserID setter nothing
                    // to clear, because the numbers now match.
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // For example, once A has been stored for a move from user A to user B, moving
                // back to A removes the entry. A move on to C instead passes B to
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
                // A user that is linked to a tracked record is put under tracking too.
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }

        #endregion
    }
}
