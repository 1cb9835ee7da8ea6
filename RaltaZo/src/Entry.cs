/*
 * Defines a serializable, self-change-tracking entity that keeps its scalar fields, foreign-key
 * ids and navigation references consistent with the objects on the other side of each
 * relationship. Scalar setters raise PropertyChanged and move the tracker's State to Modified.
 * Key-id setters record the old value and drop a reference whose id no longer matches. Reference
 * and collection setters route through Fixup methods that update the other side's Entries
 * collection or the child's Entry, copy keys and record original values or collection changes on
 * ChangeTracker. All fixups are suppressed while IsDeserializing is true. Deletion clears every
 * navigation property through the tracker's ObjectStateChanging event.
 */
namespace RaltaZo {
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so the cycle
    /// between an Entry and the parents or children that list it back is written once per object
    /// instead of recursing. The KnownType list lets those related types appear in the serialized
    /// graph.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(Doc_Entries))]
    [KnownTypeAttribute(typeof(DataType))]
    [KnownTypeAttribute(typeof(EntryType))]
    [KnownTypeAttribute(typeof(DocumentType))]
    [KnownTypeAttribute(typeof(DTTemplateMacroSetting))]
    [KnownTypeAttribute(typeof(EntrySet_Entries))]
    [KnownTypeAttribute(typeof(Pv_Entries))]
    [KnownTypeAttribute(typeof(EnumType))]
    [KnownTypeAttribute(typeof(Pt_Entries))]
    public class Entry : IObjectWithChangeTracker, INotifyPropertyChanged {
        #region Primitive Properties
        /// <summary>
        /// EntryID is the object's key, so it has no RecordOriginalValue call like the foreign-key
        /// ids below. It can only change while tracking is off or the object is still in the Added
        /// state.
        /// </summary>
        [DataMemberAttribute()]
        public int EntryID {
            get {
                return _entryID;
            }
            set {
                if (_entryID != value) {
                    // For example, a tracked object in the Modified state that gets EntryID 3
                    // changed to 4 throws here, while a fresh untracked object or an Added one
                    // accepts the new key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added) {
                        throw new InvalidOperationException("The property \'EntryID\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _entryID = value;
                    OnPropertyChanged("EntryID");
                }
            }
        }
        private int _entryID;
        
        [DataMemberAttribute()]
        public Nullable<int> DocumentTypeID {
            get {
                return _documentTypeID;
            }
            set {
                if (_documentTypeID != value) {
                    // The old id is recorded before anything else changes, so the tracker has the
                    // pre-change value even when the reference reset below re-enters this setter.
                    ChangeTracker.RecordOriginalValue("DocumentTypeID", _documentTypeID);
                    if (!IsDeserializing) {
                        // Lifted comparison on Nullable<int>, so setting the id to null also drops
                        // a loaded DocumentType. Trace with id 5 to 7: DocumentType is set to
                        // null, and FixupDocumentType nulls DocumentTypeID through this same
                        // setter (raising a change to null). Control returns here and
                        // _documentTypeID becomes 7, so listeners see DocumentTypeID,
                        // DocumentType, then DocumentTypeID again.
                        if (DocumentType != null && DocumentType.DocumentTypeID != value) {
                            DocumentType = null;
                        }
                    }
                    _documentTypeID = value;
                    OnPropertyChanged("DocumentTypeID");
                }
            }
        }
        private Nullable<int> _documentTypeID;
        
        [DataMemberAttribute()]
        public string Name {
            get {
                return _name;
            }
            set {
                // String != compares contents, so assigning an equal string raises no event and
                // leaves the tracker state alone; the same holds for every scalar setter below.
                if (_name != value) {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
        
        [DataMemberAttribute()]
        public string Description {
            get {
                return _description;
            }
            set {
                if (_description != value) {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
        
        [DataMemberAttribute()]
        public string DisplayText {
            get {
                return _displayText;
            }
            set {
                if (_displayText != value) {
                    _displayText = value;
                    OnPropertyChanged("DisplayText");
                }
            }
        }
        private string _displayText;
        
        [DataMemberAttribute()]
        public Nullable<int> EntryTypeID {
            get {
                return _entryTypeID;
            }
            set {
                if (_entryTypeID != value) {
                    // Same sequence as DocumentTypeID: record the old id, drop an EntryType whose
                    // key differs, then store the value. Dropping the reference briefly nulls this
                    // id through FixupEntryType before the new value is written.
                    ChangeTracker.RecordOriginalValue("EntryTypeID", _entryTypeID);
                    if (!IsDeserializing) {
                        if (EntryType != null && EntryType.EntryTypeID != value) {
                            EntryType = null;
                        }
                    }
                    _entryTypeID = value;
                    OnPropertyChanged("EntryTypeID");
                }
            }
        }
        private Nullable<int> _entryTypeID;
        
        [DataMemberAttribute()]
        public int DataTypeID {
            get {
                return _dataTypeID;
            }
            set {
                if (_dataTypeID != value) {
                    ChangeTracker.RecordOriginalValue("DataTypeID", _dataTypeID);
                    if (!IsDeserializing) {
                        // DataTypeID is a non-nullable int and FixupDataType has no branch that
                        // clears the key. So dropping the mismatched DataType here does not
                        // re-enter this setter: id 2 to 4 gives one DataType change and one
                        // DataTypeID change.
                        if (DataType != null && DataType.DataTypeID != value) {
                            DataType = null;
                        }
                    }
                    _dataTypeID = value;
                    OnPropertyChanged("DataTypeID");
                }
            }
        }
        private int _dataTypeID;
        
        [DataMemberAttribute()]
        public Nullable<int> EnumTypeID {
            get {
                return _enumTypeID;
            }
            set {
                if (_enumTypeID != value) {
                    // Same pattern as EntryTypeID. EnumTypeID is nullable, and a cleared EnumType
                    // resets it to null through FixupEnumType before the new value lands.
                    ChangeTracker.RecordOriginalValue("EnumTypeID", _enumTypeID);
                    if (!IsDeserializing) {
                        if (EnumType != null && EnumType.EnumTypeID != value) {
                            EnumType = null;
                        }
                    }
                    _enumTypeID = value;
                    OnPropertyChanged("EnumTypeID");
                }
            }
        }
        private Nullable<int> _enumTypeID;
        
        [DataMemberAttribute()]
        public string SNOMED {
            get {
                return _sNOMED;
            }
            set {
                if (_sNOMED != value) {
                    _sNOMED = value;
                    OnPropertyChanged("SNOMED");
                }
            }
        }
        private string _sNOMED;
        
        [DataMemberAttribute()]
        public string ICD10 {
            get {
                return _iCD10;
            }
            set {
                if (_iCD10 != value) {
                    _iCD10 = value;
                    OnPropertyChanged("ICD10");
                }
            }
        }
        private string _iCD10;
        
        [DataMemberAttribute()]
        public string CodeSystem {
            get {
                return _codeSystem;
            }
            set {
                if (_codeSystem != value) {
                    _codeSystem = value;
                    OnPropertyChanged("CodeSystem");
                }
            }
        }
        private string _codeSystem;
        
        [DataMemberAttribute()]
        public string Code {
            get {
                return _code;
            }
            set {
                if (_code != value) {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
        
        /// <summary>
        /// The bool flags below default to false on a new object and follow the plain scalar
        /// pattern: change check, store, OnPropertyChanged.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsQuality {
            get {
                return _isQuality;
            }
            set {
                if (_isQuality != value) {
                    _isQuality = value;
                    OnPropertyChanged("IsQuality");
                }
            }
        }
        private bool _isQuality;
        
        [DataMemberAttribute()]
        public bool IsBilling {
            get {
                return _isBilling;
            }
            set {
                if (_isBilling != value) {
                    _isBilling = value;
                    OnPropertyChanged("IsBilling");
                }
            }
        }
        private bool _isBilling;
        
        [DataMemberAttribute()]
        public bool IsTimeStamp {
            get {
                return _isTimeStamp;
            }
            set {
                if (_isTimeStamp != value) {
                    _isTimeStamp = value;
                    OnPropertyChanged("IsTimeStamp");
                }
            }
        }
        private bool _isTimeStamp;
        
        [DataMemberAttribute()]
        public bool IsUserSpecific {
            get {
                return _isUserSpecific;
            }
            set {
                if (_isUserSpecific != value) {
                    _isUserSpecific = value;
                    OnPropertyChanged("IsUserSpecific");
                }
            }
        }
        private bool _isUserSpecific;
        
        [DataMemberAttribute()]
        public bool RequireComment {
            get {
                return _requireComment;
            }
            set {
                if (_requireComment != value) {
                    _requireComment = value;
                    OnPropertyChanged("RequireComment");
                }
            }
        }
        private bool _requireComment;
        
        [DataMemberAttribute()]
        public string ModifiedBy {
            get {
                return _modifiedBy;
            }
            set {
                if (_modifiedBy != value) {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _modifiedBy;
        
        /// <summary>
        /// Nothing in this class sets LastModified or ModifiedBy automatically; callers must assign
        /// them. DateTime != compares ticks.
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime LastModified {
            get {
                return _lastModified;
            }
            set {
                if (_lastModified != value) {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;
        
        /// <summary>
        /// StatusID is a plain int with no navigation partner, so no original value is recorded and
        /// no reference is adjusted.
        /// </summary>
        [DataMemberAttribute()]
        public int StatusID {
            get {
                return _statusID;
            }
            set {
                if (_statusID != value) {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _statusID;

        #endregion

        #region Navigation Properties
        
        [DataMemberAttribute()]
        public DataType DataType {
            get {
                return _dataType;
            }
            set {
                // Reference equality, so assigning a different DataType instance that carries the
                // same key still counts as a change and runs the fixup.
                if (!ReferenceEquals(_dataType, value)) {
                    var previousValue = _dataType;
                    _dataType = value;
                    // The previous value is passed so the fixup can take this entry out of the old
                    // parent's Entries before adding it to the new one.
                    FixupDataType(previousValue);
                    // Navigation changes use OnNavigationPropertyChanged, which does not set the
                    // tracker state to Modified; they are recorded through OriginalValues in the
                    // fixup instead.
                    OnNavigationPropertyChanged("DataType");
                }
            }
        }
        private DataType _dataType;
        
        [DataMemberAttribute()]
        public TrackableCollection<Doc_Entries> Doc_Entries {
            get {
                // Lazily created on first read, so Doc_Entries never returns null, and the fixup
                // handler is attached right at creation so no addition is missed.
                if ((_doc_Entries == null)) {
                    _doc_Entries = new TrackableCollection<Doc_Entries>();
                    _doc_Entries.CollectionChanged += FixupDoc_Entries;
                }
                return _doc_Entries;
            }
            set {
                if (!ReferenceEquals(_doc_Entries, value)) {
                    // Swapping the whole collection is only allowed while tracking is off, since a
                    // replaced collection raises no per-item events and the tracker would miss
                    // those additions and removals.
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one so that events
                    // from the replaced collection no longer alter this entry.
                    if ((_doc_Entries != null)) {
                        _doc_Entries.CollectionChanged -= FixupDoc_Entries;
                    }
                    _doc_Entries = value;
                    if ((_doc_Entries != null)) {
                        _doc_Entries.CollectionChanged += FixupDoc_Entries;
                    }
                    OnNavigationPropertyChanged("Doc_Entries");
                }
            }
        }
        private TrackableCollection<Doc_Entries> _doc_Entries;
        
        [DataMemberAttribute()]
        public DocumentType DocumentType {
            get {
                return _documentType;
            }
            set {
                if (!ReferenceEquals(_documentType, value)) {
                    var previousValue = _documentType;
                    _documentType = value;
                    FixupDocumentType(previousValue);
                    OnNavigationPropertyChanged("DocumentType");
                }
            }
        }
        private DocumentType _documentType;
        
        [DataMemberAttribute()]
        public TrackableCollection<DTTemplateMacroSetting> DTTemplateMacroSettings {
            get {
                if ((_dTTemplateMacroSettings == null)) {
                    _dTTemplateMacroSettings = new TrackableCollection<DTTemplateMacroSetting>();
                    _dTTemplateMacroSettings.CollectionChanged += FixupDTTemplateMacroSettings;
                }
                return _dTTemplateMacroSettings;
            }
            set {
                if (!ReferenceEquals(_dTTemplateMacroSettings, value)) {
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_dTTemplateMacroSettings != null)) {
                        _dTTemplateMacroSettings.CollectionChanged -= FixupDTTemplateMacroSettings;
                        // Each setting in the outgoing collection is also unsubscribed from this
                        // entry's ObjectStateChanging, and each incoming one is subscribed. This
                        // keeps the HandleCascadeDelete subscriptions matched to the collection
                        // that currently belongs to this entry.
                        foreach (DTTemplateMacroSetting item in _dTTemplateMacroSettings) {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _dTTemplateMacroSettings = value;
                    if ((_dTTemplateMacroSettings != null)) {
                        _dTTemplateMacroSettings.CollectionChanged += FixupDTTemplateMacroSettings;
                        foreach (DTTemplateMacroSetting item in _dTTemplateMacroSettings) {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("DTTemplateMacroSettings");
                }
            }
        }
        private TrackableCollection<DTTemplateMacroSetting> _dTTemplateMacroSettings;
        
        [DataMemberAttribute()]
        public EntryType EntryType {
            get {
                return _entryType;
            }
            set {
                if (!ReferenceEquals(_entryType, value)) {
                    var previousValue = _entryType;
                    _entryType = value;
                    // Same flow as DataType; FixupEntryType also nulls EntryTypeID when the
                    // reference becomes null.
                    FixupEntryType(previousValue);
                    OnNavigationPropertyChanged("EntryType");
                }
            }
        }
        private EntryType _entryType;
        
        [DataMemberAttribute()]
        public EnumType EnumType {
            get {
                return _enumType;
            }
            set {
                if (!ReferenceEquals(_enumType, value)) {
                    var previousValue = _enumType;
                    _enumType = value;
                    // Same flow as DocumentType; a null EnumType also nulls EnumTypeID via the
                    // fixup.
                    FixupEnumType(previousValue);
                    OnNavigationPropertyChanged("EnumType");
                }
            }
        }
        private EnumType _enumType;
        
        [DataMemberAttribute()]
        public TrackableCollection<EntrySet_Entries> EntrySet_Entries {
            get {
                // Lazy creation with handler attached, as for Doc_Entries; EntrySet_Entries
                // additions and removals are only recorded and never cascade a delete.
                if ((_entrySet_Entries == null)) {
                    _entrySet_Entries = new TrackableCollection<EntrySet_Entries>();
                    _entrySet_Entries.CollectionChanged += FixupEntrySet_Entries;
                }
                return _entrySet_Entries;
            }
            set {
                if (!ReferenceEquals(_entrySet_Entries, value)) {
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_entrySet_Entries != null)) {
                        _entrySet_Entries.CollectionChanged -= FixupEntrySet_Entries;
                    }
                    _entrySet_Entries = value;
                    if ((_entrySet_Entries != null)) {
                        _entrySet_Entries.CollectionChanged += FixupEntrySet_Entries;
                    }
                    OnNavigationPropertyChanged("EntrySet_Entries");
                }
            }
        }
        private TrackableCollection<EntrySet_Entries> _entrySet_Entries;
        
        [DataMemberAttribute()]
        public TrackableCollection<Pt_Entries> Pt_Entries {
            get {
                // Same lazy pattern; Pt_Entries changes flow through FixupPt_Entries.
                if ((_pt_Entries == null)) {
                    _pt_Entries = new TrackableCollection<Pt_Entries>();
                    _pt_Entries.CollectionChanged += FixupPt_Entries;
                }
                return _pt_Entries;
            }
            set {
                if (!ReferenceEquals(_pt_Entries, value)) {
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_pt_Entries != null)) {
                        _pt_Entries.CollectionChanged -= FixupPt_Entries;
                    }
                    _pt_Entries = value;
                    if ((_pt_Entries != null)) {
                        _pt_Entries.CollectionChanged += FixupPt_Entries;
                    }
                    OnNavigationPropertyChanged("Pt_Entries");
                }
            }
        }
        private TrackableCollection<Pt_Entries> _pt_Entries;
        
        [DataMemberAttribute()]
        public TrackableCollection<Pv_Entries> Pv_Entries {
            get {
                // Same lazy pattern; Pv_Entries changes flow through FixupPv_Entries.
                if ((_pv_Entries == null)) {
                    _pv_Entries = new TrackableCollection<Pv_Entries>();
                    _pv_Entries.CollectionChanged += FixupPv_Entries;
                }
                return _pv_Entries;
            }
            set {
                if (!ReferenceEquals(_pv_Entries, value)) {
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_pv_Entries != null)) {
                        _pv_Entries.CollectionChanged -= FixupPv_Entries;
                    }
                    _pv_Entries = value;
                    if ((_pv_Entries != null)) {
                        _pv_Entries.CollectionChanged += FixupPv_Entries;
                    }
                    OnNavigationPropertyChanged("Pv_Entries");
                }
            }
        }
        private TrackableCollection<Pv_Entries> _pv_Entries;

        #endregion

        #region Change Tracking
        
        protected virtual void OnPropertyChanged(String propertyName) {
            // Added and Deleted are kept as they are: an edit to a new object must still insert,
            // and an edit to a deleted one must not revive it. Unchanged or Modified becomes
            // Modified. This check does not test ChangeTrackingEnabled.
            if ((ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)) {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null)) {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(String propertyName) {
            // Only notifies listeners; the tracker state is not moved to Modified for relationship
            // changes.
            if ((_propertyChanged != null)) {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Implemented explicitly over a private backing event, so subscribers must go through the
        /// INotifyPropertyChanged interface to attach.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            add {
                _propertyChanged += value;
            }
            remove {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                // Created on first access so the tracker is never null, and
                // HandleObjectStateChanging is wired at once so a later delete clears navigation
                // properties.
                if ((_changeTracker == null)) {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set {
                // The deletion handler is moved from the old tracker to the new one, so only the
                // current tracker's state changes affect this entry. The cascade-delete
                // subscriptions added for DTTemplateMacroSettings are not moved here.
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            // Only a change to Deleted triggers clearing; other state transitions are ignored.
            if (e.NewState == ObjectState.Deleted) {
                ClearNavigationProperties();
            }
        }
        
        /// <summary>
        /// True between OnDeserializing and OnDeserialized. Every fixup and the key-id setters
        /// check it so that a partly built graph is not rewritten while members are still being
        /// filled in.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context) {
            // Runs before any data member is set, so the fixups skip the reference and collection
            // assignments the serializer makes.
            IsDeserializing = true;
        }
        
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context) {
            IsDeserializing = false;
            // Tracking is turned on only after the whole object is in place. The getter creates a
            // tracker if none was serialized.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Association Fixup
        /// <summary>
        /// Clears the navigation properties when the entity is marked for deletion.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
            // Setting each reference to null runs its fixup, which removes this entry from that
            // parent's Entries and records the original reference while tracking is on. DataTypeID
            // keeps its last value because it cannot be null.
            DataType = null;
            Doc_Entries.Clear();
            DocumentType = null;
            // Clearing the collections relies on the collection's own change events to run the
            // Fixup handlers for the removed items.
            DTTemplateMacroSettings.Clear();
            EntryType = null;
            EnumType = null;
            EntrySet_Entries.Clear();
            Pt_Entries.Clear();
            Pv_Entries.Clear();
        }
        #endregion
        
        /// <summary>
        /// Synchronizes both ends of the DataType relationship after the reference changes, then
        /// updates the tracker's original values.
        /// </summary>
        private void FixupDataType(DataType previousValue) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                // The Contains checks keep the collections from getting duplicates and make the
                // two sides safe to re-enter when the parent's own fixup sets this reference back.
                if (previousValue.Entries.Contains(this)) {
                    previousValue.Entries.Remove(this);
                }
            }
            if ((DataType != null)) {
                if (!DataType.Entries.Contains(this)) {
                    DataType.Entries.Add(this);
                }
                // Copies the parent's key into the foreign key. The DataTypeID setter sees a
                // matching DataType.DataTypeID and so does not drop the reference again.
                DataTypeID = DataType.DataTypeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled) {
                // When the reference comes back to the recorded original, the entry is removed, so
                // the relationship counts as unchanged. Example: A to B records A; going back from
                // B to A finds the stored A equal to the current value and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("DataType")
                            && ((ChangeTracker.OriginalValues["DataType"] == DataType))) {
                    ChangeTracker.OriginalValues.Remove("DataType");
                }
                else {
                    ChangeTracker.RecordOriginalValue("DataType", previousValue);
                }
                // A newly attached parent that is not yet tracked gets StartTracking called, so
                // objects joined to a tracked entry are tracked as well.
                if (((DataType != null) 
                            && (DataType.ChangeTracker.ChangeTrackingEnabled == false))) {
                    DataType.StartTracking();
                }
            }
        }

        /// <summary>
        /// skipKeys lets a caller leave the foreign key alone when the reference becomes null.
        /// Every caller in this class uses the default false, so clearing DocumentType also clears
        /// DocumentTypeID.
        /// </summary>
        private void FixupDocumentType(DocumentType previousValue, bool skipKeys = false) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                if (previousValue.Entries.Contains(this)) {
                    previousValue.Entries.Remove(this);
                }
            }
            if ((DocumentType != null)) {
                if (!DocumentType.Entries.Contains(this)) {
                    DocumentType.Entries.Add(this);
                }
                DocumentTypeID = DocumentType.DocumentTypeID;
            }
            else if (!skipKeys) {
                // Goes through the DocumentTypeID setter, so the old id is recorded and
                // PropertyChanged fires for the key as well.
                DocumentTypeID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled) {
                if (ChangeTracker.OriginalValues.ContainsKey("DocumentType")
                            && ((ChangeTracker.OriginalValues["DocumentType"] == DocumentType))) {
                    ChangeTracker.OriginalValues.Remove("DocumentType");
                }
                else {
                    ChangeTracker.RecordOriginalValue("DocumentType", previousValue);
                }
                if (((DocumentType != null) 
                            && (DocumentType.ChangeTracker.ChangeTrackingEnabled == false))) {
                    DocumentType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupDocumentType for EntryType: detach from the old parent, attach to the
        /// new one, copy or clear EntryTypeID, then update OriginalValues and start tracking the
        /// new parent.
        /// </summary>
        private void FixupEntryType(EntryType previousValue, bool skipKeys = false) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                if (previousValue.Entries.Contains(this)) {
                    previousValue.Entries.Remove(this);
                }
            }
            if ((EntryType != null)) {
                if (!EntryType.Entries.Contains(this)) {
                    EntryType.Entries.Add(this);
                }
                EntryTypeID = EntryType.EntryTypeID;
            }
            else if (!skipKeys) {
                EntryTypeID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled) {
                if (ChangeTracker.OriginalValues.ContainsKey("EntryType")
                            && ((ChangeTracker.OriginalValues["EntryType"] == EntryType))) {
                    ChangeTracker.OriginalValues.Remove("EntryType");
                }
                else {
                    ChangeTracker.RecordOriginalValue("EntryType", previousValue);
                }
                if (((EntryType != null) 
                            && (EntryType.ChangeTracker.ChangeTrackingEnabled == false))) {
                    EntryType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for EnumType, with EnumTypeID cleared when the reference becomes null and
        /// skipKeys is false.
        /// </summary>
        private void FixupEnumType(EnumType previousValue, bool skipKeys = false) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                if (previousValue.Entries.Contains(this)) {
                    previousValue.Entries.Remove(this);
                }
            }
            if ((EnumType != null)) {
                if (!EnumType.Entries.Contains(this)) {
                    EnumType.Entries.Add(this);
                }
                EnumTypeID = EnumType.EnumTypeID;
            }
            else if (!skipKeys) {
                EnumTypeID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled) {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumType")
                            && ((ChangeTracker.OriginalValues["EnumType"] == EnumType))) {
                    ChangeTracker.OriginalValues.Remove("EnumType");
                }
                else {
                    ChangeTracker.RecordOriginalValue("EnumType", previousValue);
                }
                if (((EnumType != null) 
                            && (EnumType.ChangeTracker.ChangeTrackingEnabled == false))) {
                    EnumType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Keeps each Doc_Entries item's Entry pointing at this entry while it sits in the
        /// collection, and records additions and removals on the tracker only while tracking is on.
        /// </summary>
        private void FixupDoc_Entries(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (Doc_Entries item in e.NewItems) {
                    // Assigning Entry runs on every added item, even when it already points here;
                    // the item's own setter decides whether that counts as a change.
                    item.Entry = this;
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        // An untracked item joining a tracked entry gets StartTracking called
                        // before the addition is recorded, so the recorded item is already being
                        // tracked.
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Entries", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (Doc_Entries item in e.OldItems) {
                    // The item is only detached if it still points here. If it has already been
                    // moved to another Entry, which removes it from this collection, its new
                    // reference is left as it is.
                    if (ReferenceEquals(item.Entry, this)) {
                        item.Entry = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Entries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Like the other collection fixups, but this relationship also ties each setting's
        /// lifetime to this entry through HandleCascadeDelete and MarkAsDeleted.
        /// </summary>
        private void FixupDTTemplateMacroSettings(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (DTTemplateMacroSetting item in e.NewItems) {
                    item.Entry = this;
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DTTemplateMacroSettings", item);
                    }
                    // Subscribed whether or not tracking is on, so a later state change on this
                    // entry reaches each setting's HandleCascadeDelete handler.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
            if ((e.OldItems != null)) {
                foreach (DTTemplateMacroSetting item in e.OldItems) {
                    if (ReferenceEquals(item.Entry, this)) {
                        item.Entry = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DTTemplateMacroSettings", item);
                        // A setting removed from a tracked entry is marked deleted rather than
                        // left without a parent. An Added item is skipped because it was never
                        // stored and can simply be dropped.
                        if ((item.ChangeTracker.State != ObjectState.Added)) {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribing here matches the subscription made on addition, so a removed
                    // setting no longer reacts to this entry's state changes.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as Doc_Entries; removed EntrySet_Entries items are only
        /// detached and recorded, never marked deleted.
        /// </summary>
        private void FixupEntrySet_Entries(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (EntrySet_Entries item in e.NewItems) {
                    item.Entry = this;
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EntrySet_Entries", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (EntrySet_Entries item in e.OldItems) {
                    if (ReferenceEquals(item.Entry, this)) {
                        item.Entry = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EntrySet_Entries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling for Pt_Entries: set Entry on added items, start tracking them if needed,
        /// and detach removed items only if they still point here.
        /// </summary>
        private void FixupPt_Entries(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (Pt_Entries item in e.NewItems) {
                    item.Entry = this;
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Entries", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (Pt_Entries item in e.OldItems) {
                    if (ReferenceEquals(item.Entry, this)) {
                        item.Entry = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Entries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling for Pv_Entries. Removals are recorded on the tracker only while tracking
        /// is on and do not delete the item.
        /// </summary>
        private void FixupPv_Entries(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (Pv_Entries item in e.NewItems) {
                    item.Entry = this;
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Entries", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (Pv_Entries item in e.OldItems) {
                    if (ReferenceEquals(item.Entry, this)) {
                        item.Entry = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Entries", item);
                    }
                }
            }
        }
    }
}
