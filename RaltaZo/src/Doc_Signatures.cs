/*
 * Holds one signature record tied to a document as a data-contract object that tracks its own
 * edits. Each scalar setter ignores an unchanged value and otherwise reports through
 * OnPropertyChanged, which marks the object Modified unless it is Added or Deleted. The Document
 * reference and the DocumentGUID key are kept in step. Assigning Document runs FixupDocument,
 * which moves this object between the documents' Doc_Signatures collections and copies the GUID
 * across. Writing a GUID that no longer matches the loaded Document drops that reference. The
 * deserialization callbacks pause this linking while members are filled, then switch change
 * tracking on.
 */
namespace RaltaZo
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Document))]
    public class Doc_Signatures : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        private System.Guid _doc_SignatureGUID;
        private System.Guid _documentGUID;
        private int _userID;
        private string _type;
        private System.Nullable<int> _roleID;
        private string _description;
        private string _comment;
        private string _dataSnapshot;
        private string _modifiedBy;
        private System.DateTime _lastModified;
        private int _statusID;
        /// <summary>
        /// Reference to the owning document; the setters keep it consistent with _documentGUID, or
        /// leave it null.
        /// </summary>
        private Document _document;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Doc_SignatureGUID
        {
            get
            {
                return _doc_SignatureGUID;
            }
            set
            {
                // The equality check turns a repeated assignment into a no-op, so no event fires
                // and the state does not move.
                if (_doc_SignatureGUID != value)
                {
                    // Once tracking is on, the key may change only while the object is Added. A
                    // tracked object in any other state throws here, and the field keeps its old
                    // value.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new System.InvalidOperationException("The property \'Doc_SignatureGUID\' is part of the object\'s key and cannot be changed. Ch"+
                                "anges to key properties can only be made when the object is not being tracked o"+
                                "r is in the Added state.");
                    }
                    _doc_SignatureGUID = value;
                    OnPropertyChanged("Doc_SignatureGUID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DocumentGUID
        {
            get
            {
                return _documentGUID;
            }
            set
            {
                // Besides skipping needless work, this check ends the chain started by
                // FixupDocument. That method writes Document.DocumentGUID back here, and the value
                // then already matches.
                if (_documentGUID != value)
                {
                    // The old GUID goes to the tracker before anything is overwritten, so the
                    // value passed is the one from before this write.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    // A loaded Document whose own GUID differs from the new value no longer fits.
                    // The reference is cleared, which runs FixupDocument and takes this object out
                    // of that document's collection. While deserializing the check is skipped,
                    // because the reference and the key are still being filled.
                    if ((!IsDeserializing
                                && (Document != null) 
                                && (Document.DocumentGUID != value)))
                    {
                        Document = null;
                    }
                    _documentGUID = value;
                    OnPropertyChanged("DocumentGUID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                if (_userID != value)
                {
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RoleID
        {
            get
            {
                return _roleID;
            }
            set
            {
                if (_roleID != value)
                {
                    _roleID = value;
                    OnPropertyChanged("RoleID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSnapshot
        {
            get
            {
                return _dataSnapshot;
            }
            set
            {
                if (_dataSnapshot != value)
                {
                    _dataSnapshot = value;
                    OnPropertyChanged("DataSnapshot");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Document Document
        {
            get
            {
                return _document;
            }
            set
            {
                // This compares by reference, so only a different Document object starts the fixup
                // and the navigation event.
                if ((!object.ReferenceEquals(_document, value)))
                {
                    // The old document is kept so FixupDocument can detach this object from it
                    // after the field already holds the new one.
                    var previousValue = _document;
                    _document = value;
                    FixupDocument(previousValue);
                    // This only raises the event and does not change the state. Any move to
                    // Modified comes from the DocumentGUID write inside FixupDocument, which
                    // happens only when the new Document is not null.
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
    
    #region INotifyPropertyChanged
    
        /// <summary>
        /// Every scalar setter ends here. Any state other than Added or Deleted becomes Modified,
        /// so an Added object is not demoted and a Deleted one is not revived. The ChangeTracker
        /// getter creates a tracker when needed, so the tracker here is never null.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if ((ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The interface event is implemented explicitly over a private field. Handlers attach only
        /// through an INotifyPropertyChanged reference, and both On methods can invoke the field
        /// directly.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
    
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    #endregion
    
    #region Change Tracking
    
        private ObjectChangeTracker _changeTracker;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            // The tracker is created lazily so every member can use ChangeTracker without a null
            // check. It is wired to HandleObjectStateChanging as soon as it exists.
            get
            {
                if ((_changeTracker == null))
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // When a tracker is replaced, the handler moves from the old tracker to the new
                // one, so the old tracker no longer reaches this object. After a null assignment
                // nothing is subscribed until the next read creates a fresh tracker.
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
    
        /// <summary>
        /// A move to Deleted cuts the Document link, which runs FixupDocument and removes this
        /// signature from that document's Doc_Signatures collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if ((e.NewState == ObjectState.Deleted))
            {
                ClearNavigationProperties();
            }
        }
    #endregion
        /// <summary>
        /// True between the two serialization callbacks. FixupDocument and the DocumentGUID check
        /// read it and do nothing of their own while the serializer sets members.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is switched on only after every member has been read. Tracking-dependent rules
        /// such as the key guard therefore apply from this point on.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Document = null;
        }
    
        /// <summary>
        /// Called by the Document setter after the new reference is stored. It brings the
        /// document's collection, the key and the tracker in line with that reference.
        /// </summary>
        private void FixupDocument(Document previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains guard leaves the old document's collection alone when it no longer
            // holds this object.
            if ((previousValue != null)
                        && previousValue.Doc_Signatures.Contains(this))
            {
                previousValue.Doc_Signatures.Remove(this);
            }
    
            if ((Document != null))
            {
                // The Contains check keeps the new document's collection from receiving this
                // object twice.
                if ((Document.Doc_Signatures.Contains(this) != true))
                {
                    Document.Doc_Signatures.Add(this);
                }
                // This goes through the DocumentGUID setter. Because the GUIDs now match, that
                // setter keeps the reference instead of clearing it.
                DocumentGUID = Document.DocumentGUID;
            }
    
            // With tracking on, the Document entry in OriginalValues is reconciled. If the stored
            // entry equals the new document, the link is back where it started and the entry is
            // dropped. Otherwise the previous document goes to RecordOriginalValue. For example,
            // moving from A to B passes A; if A is stored, moving back to A then removes the
            // entry.
            if ((ChangeTracker.ChangeTrackingEnabled))
            {
                if ((ChangeTracker.OriginalValues.ContainsKey("Document")
                            && (ChangeTracker.OriginalValues["Document"] == Document)))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // A linked document that is not tracking yet is started, so tracking spreads
                // across the link to the other end.
                if (((Document != null)
                            && (Document.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Document.StartTracking();
                }
            }
        }
    
    }
}
