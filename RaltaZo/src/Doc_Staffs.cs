/*
 * Holds one link between a document and a staff member, with a role, an optional start and stop,
 * and a sort order, as a data-contract object that tracks its own edits. Each scalar setter skips
 * an unchanged value and otherwise calls OnPropertyChanged, which marks the object Modified unless
 * it is Added or Deleted. There are two references, Document and Staff, each paired with a key,
 * DocumentGUID and StaffID. Each reference has its own fixup that moves this object between the
 * Doc_Staffs collections on either side and copies the key. Writing a key that no longer matches
 * the loaded reference clears that reference. The deserialization callbacks hold all this off
 * while members are filled, then enable tracking.
 */
namespace RaltaZo
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Document))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Staff))]
    public class Doc_Staffs : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        private System.Guid _doc_StaffGUID;
        private System.Guid _documentGUID;
        private int _staffID;
        private System.Nullable<int> _roleID;
        private System.Nullable<System.DateTime> _start;
        private System.Nullable<System.DateTime> _stop;
        private string _description;
        private System.Nullable<int> _sortOrder;
        private string _modifiedBy;
        private System.DateTime _lastModified;
        private int _statusID;
        /// <summary>
        /// Reference to the owning document; the setters keep it in step with _documentGUID.
        /// </summary>
        private Document _document;
        /// <summary>
        /// Reference to the linked staff member; the setters keep it in step with _staffID.
        /// </summary>
        private Staff _staff;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Doc_StaffGUID
        {
            get
            {
                return _doc_StaffGUID;
            }
            set
            {
                if (_doc_StaffGUID != value)
                {
                    // Once tracking is enabled, the key may change only in the Added state;
                    // otherwise this throws and the field is left as it was.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new System.InvalidOperationException("The property \'Doc_StaffGUID\' is part of the object\'s key and cannot be changed. Ch"+
                                "anges to key properties can only be made when the object is not being tracked o"+
                                "r is in the Added state.");
                    }
                    _doc_StaffGUID = value;
                    OnPropertyChanged("Doc_StaffGUID");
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
                // Besides skipping needless work, the inequality test ends the round trip from
                // FixupDocument, which writes the same GUID back through this setter.
                if (_documentGUID != value)
                {
                    // The old GUID is handed to the tracker first, while the field still holds it.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    // A Document whose GUID differs from the new key is detached. That runs
                    // FixupDocument, which takes this object out of the document's Doc_Staffs. The
                    // check is off during deserialization, when the reference and the key arrive
                    // separately.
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
        public int StaffID
        {
            get
            {
                return _staffID;
            }
            set
            {
                if (_staffID != value)
                {
                    // The previous StaffID is passed to the tracker before the field changes.
                    ChangeTracker.RecordOriginalValue("StaffID", _staffID);
                    // The loaded Staff is dropped only when its StaffID disagrees. For example,
                    // with a Staff whose StaffID is 7, writing 9 clears Staff and runs FixupStaff,
                    // while writing 7 is already stopped by the equality check above.
                    if ((!IsDeserializing
                                && (Staff != null) 
                                && (Staff.StaffID != value)))
                    {
                        Staff = null;
                    }
                    _staffID = value;
                    OnPropertyChanged("StaffID");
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
        public System.Nullable<System.DateTime> Start
        {
            get
            {
                return _start;
            }
            set
            {
                // The comparison on nullable DateTime is lifted. Two nulls count as equal, and
                // null against a date counts as different, so clearing Start still raises the
                // event. Stop behaves the same.
                if (_start != value)
                {
                    _start = value;
                    OnPropertyChanged("Start");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Stop
        {
            get
            {
                return _stop;
            }
            set
            {
                if (_stop != value)
                {
                    _stop = value;
                    OnPropertyChanged("Stop");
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
        public System.Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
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
                // Only a different object instance starts the fixup, because this is a reference
                // comparison.
                if ((!object.ReferenceEquals(_document, value)))
                {
                    // The outgoing document is kept so FixupDocument can remove this object from
                    // its collection once the field holds the new value.
                    var previousValue = _document;
                    _document = value;
                    FixupDocument(previousValue);
                    // This raises the event without touching the state. The state changes only
                    // when FixupDocument writes DocumentGUID, which happens for a non-null
                    // Document.
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Staff Staff
        {
            get
            {
                return _staff;
            }
            set
            {
                if ((!object.ReferenceEquals(_staff, value)))
                {
                    // Same pattern as Document: the old staff is kept for FixupStaff, and the new
                    // one is stored before the fixup runs.
                    var previousValue = _staff;
                    _staff = value;
                    FixupStaff(previousValue);
                    OnNavigationPropertyChanged("Staff");
                }
            }
        }
    
    #region INotifyPropertyChanged
    
        /// <summary>
        /// Called by every scalar setter. Any state other than Added or Deleted becomes Modified,
        /// so those two states survive later edits. ChangeTracker is created on first read, so it
        /// is never null here.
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
    
        /// <summary>
        /// Navigation changes only notify listeners; any state change comes from the key write made
        /// inside the fixup.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly on a private backing field, so subscribers must go
        /// through INotifyPropertyChanged, and the On methods can invoke it directly.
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
            // The tracker is created lazily and wired to HandleObjectStateChanging at once, so
            // every member can rely on it existing.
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
                // On replacement the handler is detached from the old tracker before the new one
                // is attached, so only the current tracker can trigger HandleObjectStateChanging.
                // A null assignment leaves nothing attached until the next read.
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
        /// A move to Deleted clears both links, so the deleted record leaves the Doc_Staffs
        /// collections of its document and its staff member.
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
        /// Set only between the two serialization callbacks. Both fixups and both key checks test
        /// it to stay idle meanwhile.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is enabled after every member has been read, so guards such as the key check
        /// apply from then on.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each null assignment runs its own fixup, so the document side and the staff side are
        /// each detached.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            Staff = null;
        }
    
        /// <summary>
        /// Runs after the Document setter has stored the new value. It updates both documents'
        /// collections, the key and the tracker.
        /// </summary>
        private void FixupDocument(Document previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains guard skips removal when the old document's collection no longer holds
            // this object.
            if ((previousValue != null)
                        && previousValue.Doc_Staffs.Contains(this))
            {
                previousValue.Doc_Staffs.Remove(this);
            }
    
            if ((Document != null))
            {
                // The Contains check keeps the object from being listed twice in the new
                // document's collection.
                if ((Document.Doc_Staffs.Contains(this) != true))
                {
                    Document.Doc_Staffs.Add(this);
                }
                // This routes through the DocumentGUID setter. The GUIDs now match, so that setter
                // leaves Document in place.
                DocumentGUID = Document.DocumentGUID;
            }
    
            // If the stored Document entry in OriginalValues equals the new document, the link has
            // returned to its start and the entry is removed. Otherwise the previous document goes
            // to RecordOriginalValue. For example, moving from A to B passes A; if A was stored,
            // going back to A drops the entry.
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
                // A document that is not tracking yet is started, so tracking reaches the far end
                // of the link.
                if (((Document != null)
                            && (Document.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Document.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupDocument for the staff side: it runs after the Staff setter stores the new
        /// value and keeps the collections, StaffID and the tracker consistent.
        /// </summary>
        private void FixupStaff(Staff previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The old staff's collection is touched only if it still holds this object.
            if ((previousValue != null)
                        && previousValue.Doc_Staffs.Contains(this))
            {
                previousValue.Doc_Staffs.Remove(this);
            }
    
            if ((Staff != null))
            {
                // The Contains test prevents a duplicate entry in the new staff member's
                // Doc_Staffs.
                if ((Staff.Doc_Staffs.Contains(this) != true))
                {
                    Staff.Doc_Staffs.Add(this);
                }
                // Writing through the StaffID setter marks the object Modified. Because
                // Staff.StaffID now equals the value, the setter does not clear Staff.
                StaffID = Staff.StaffID;
            }
    
            // The Staff entry in OriginalValues is handled as for Document. A new value equal to
            // the stored one removes the entry; otherwise the previous staff is passed to
            // RecordOriginalValue.
            if ((ChangeTracker.ChangeTrackingEnabled))
            {
                if ((ChangeTracker.OriginalValues.ContainsKey("Staff")
                            && (ChangeTracker.OriginalValues["Staff"] == Staff)))
                {
                    ChangeTracker.OriginalValues.Remove("Staff");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff", previousValue);
                }
                // A linked staff member that is not tracking yet is started, so tracking extends
                // along the link.
                if (((Staff != null)
                            && (Staff.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Staff.StartTracking();
                }
            }
        }
    
    }
}
