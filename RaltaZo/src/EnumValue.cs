/*
 * Holds one coded value row: its key, its owning type, an optional parent value of the same class,
 * code columns, and collections of records that point back to it. Each scalar setter does nothing
 * when the value is unchanged; otherwise it raises PropertyChanged through OnPropertyChanged,
 * which also moves the tracker to Modified unless the object is Added or Deleted. Setting a single
 * reference runs a Fixup method that moves this object between the other side's collections and
 * copies the key into the matching ID. Adding or removing collection items fires handlers that set
 * or clear each item's back reference and log the change on the tracker. While deserializing, the
 * fixups and the ID-to-reference checks are skipped; OnDeserializedMethod then turns tracking on,
 * and moving the tracker to Deleted clears every link.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference=true makes the data contract serializer write each object once and refer to it
    /// afterwards. That is needed because the graph is cyclic: this value sits in its EnumType's
    /// EnumValues and in its parent's EnumValues1. The KnownType list names the related classes
    /// that can appear in that graph.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(EnumType))]
    [KnownTypeAttribute(typeof(Pv_Entries))]
    [KnownTypeAttribute(typeof(Pt_Vaccinations))]
    [KnownTypeAttribute(typeof(Doc_Entries))]
    [KnownTypeAttribute(typeof(EnumValue))]
    [KnownTypeAttribute(typeof(Pt_Entries))]
    public class EnumValue : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. Once tracking is on, a changed value is accepted only in the Added state.
        /// For example, a tracked object in the Modified state throws when EnumValueID goes from 5
        /// to 6, but a new Added object or an untracked one takes the change.
        /// </summary>
        [DataMemberAttribute()]
        public int EnumValueID
        {
            get
            {
                return _enumValueID;
            }
            set
            {
                // An equal value returns early, so no event fires and the tracker state is left as
                // it is.
                if (_enumValueID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'EnumValueID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _enumValueID = value;
                    OnPropertyChanged("EnumValueID");
                }
            }
        }
        private int _enumValueID;
    
        /// <summary>
        /// Foreign key that pairs with the EnumType reference; the setter keeps the two from
        /// disagreeing.
        /// </summary>
        [DataMemberAttribute()]
        public int EnumTypeID
        {
            get
            {
                return _enumTypeID;
            }
            set
            {
                if (_enumTypeID != value)
                {
                    // The old ID is handed to the tracker before it is overwritten, so the tracker
                    // still has the pre-change value.
                    ChangeTracker.RecordOriginalValue("EnumTypeID", _enumTypeID);
                    // During deserialization the reference and the ID can be set in either order,
                    // so the mismatch check is skipped there to avoid dropping a reference that
                    // has just been read.
                    if (!IsDeserializing)
                    {
                        // If the attached EnumType carries a different key, the reference is
                        // dropped. FixupEnumType then removes this object from that type's
                        // EnumValues. It leaves EnumTypeID alone when EnumType is null, so the new
                        // ID stored below is not overwritten.
                        if (this.EnumType != null && this.EnumType.EnumTypeID != value)
                        {
                            this.EnumType = null;
                        }
                    }
                    _enumTypeID = value;
                    OnPropertyChanged("EnumTypeID");
                }
            }
        }
        private int _enumTypeID;
    
        /// <summary>
        /// Plain scalar, like the code and audit columns below. A change only goes through
        /// OnPropertyChanged, and no original value is recorded. Strings compare by content here,
        /// so assigning an equal string raises nothing.
        /// </summary>
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [DataMemberAttribute()]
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
        private string _description;
    
        /// <summary>
        /// Nullable key of the parent value, paired with the EnumValue1 reference.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> ParentID
        {
            get
            {
                return _parentID;
            }
            set
            {
                if (_parentID != value)
                {
                    ChangeTracker.RecordOriginalValue("ParentID", _parentID);
                    if (!IsDeserializing)
                    {
                        // The int-to-nullable comparison is lifted, so assigning null always
                        // differs from the parent's key and drops the parent. Changing from 3 to 7
                        // while parent 3 is attached also drops it: its fixup first sets ParentID
                        // to null in a nested call, then the assignment below stores 7. As a
                        // result, listeners see two ParentID notifications.
                        if (EnumValue1 != null && EnumValue1.EnumValueID != value)
                        {
                            EnumValue1 = null;
                        }
                    }
                    _parentID = value;
                    OnPropertyChanged("ParentID");
                }
            }
        }
        private Nullable<int> _parentID;
    
        [DataMemberAttribute()]
        public string SNOMED
        {
            get
            {
                return _sNOMED;
            }
            set
            {
                if (_sNOMED != value)
                {
                    _sNOMED = value;
                    OnPropertyChanged("SNOMED");
                }
            }
        }
        private string _sNOMED;
    
        [DataMemberAttribute()]
        public string ICD10
        {
            get
            {
                return _iCD10;
            }
            set
            {
                if (_iCD10 != value)
                {
                    _iCD10 = value;
                    OnPropertyChanged("ICD10");
                }
            }
        }
        private string _iCD10;
    
        [DataMemberAttribute()]
        public string CodeSystem
        {
            get
            {
                return _codeSystem;
            }
            set
            {
                if (_codeSystem != value)
                {
                    _codeSystem = value;
                    OnPropertyChanged("CodeSystem");
                }
            }
        }
        private string _codeSystem;
    
        [DataMemberAttribute()]
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
    
        [DataMemberAttribute()]
        public int SortOrder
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
        private int _sortOrder;
    
        [DataMemberAttribute()]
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
        private string _modifiedBy;
    
        /// <summary>
        /// Stored as given; nothing in this class stamps it when other properties change.
        /// </summary>
        [DataMemberAttribute()]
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
        private System.DateTime _lastModified;
    
        [DataMemberAttribute()]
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
        private int _statusID;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The collection is created on first read and its change handler is attached at once, so
        /// callers never get null and every Add or Remove runs FixupDoc_Entries.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<Doc_Entries> Doc_Entries
        {
            get
            {
                if (_doc_Entries == null)
                {
                    _doc_Entries = new TrackableCollection<Doc_Entries>();
                    _doc_Entries.CollectionChanged += FixupDoc_Entries;
                }
                return _doc_Entries;
            }
            set
            {
                if (!ReferenceEquals(_doc_Entries, value))
                {
                    // Swapping the whole collection is refused while tracking is on, because the
                    // swap raises no CollectionChanged and the tracker would miss it.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so only the
                    // current collection drives fixups. Items already in a collection passed in
                    // here are not fixed up. Passing null is allowed, and the next read creates an
                    // empty collection.
                    if (_doc_Entries != null)
                    {
                        _doc_Entries.CollectionChanged -= FixupDoc_Entries;
                    }
                    _doc_Entries = value;
                    if (_doc_Entries != null)
                    {
                        _doc_Entries.CollectionChanged += FixupDoc_Entries;
                    }
                    // Navigation changes notify listeners but do not move the tracker state to
                    // Modified.
                    OnNavigationPropertyChanged("Doc_Entries");
                }
            }
        }
        private TrackableCollection<Doc_Entries> _doc_Entries;
    
        /// <summary>
        /// Owning type. The field is written before FixupEnumType runs, so the fixup sees the new
        /// value through EnumType and gets the old one as its argument.
        /// </summary>
        [DataMemberAttribute()]
        public EnumType EnumType
        {
            get
            {
                return _enumType;
            }
            set
            {
                if (!ReferenceEquals(_enumType, value))
                {
                    var previousValue = _enumType;
                    _enumType = value;
                    FixupEnumType(previousValue);
                    OnNavigationPropertyChanged("EnumType");
                }
            }
        }
        private EnumType _enumType;
    
        /// <summary>
        /// Children whose EnumValue1 is this object. The self-reference lets values form a tree
        /// through ParentID.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<EnumValue> EnumValues1
        {
            get
            {
                if (_enumValues1 == null)
                {
                    _enumValues1 = new TrackableCollection<EnumValue>();
                    _enumValues1.CollectionChanged += FixupEnumValues1;
                }
                return _enumValues1;
            }
            set
            {
                if (!ReferenceEquals(_enumValues1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_enumValues1 != null)
                    {
                        _enumValues1.CollectionChanged -= FixupEnumValues1;
                    }
                    _enumValues1 = value;
                    if (_enumValues1 != null)
                    {
                        _enumValues1.CollectionChanged += FixupEnumValues1;
                    }
                    OnNavigationPropertyChanged("EnumValues1");
                }
            }
        }
        private TrackableCollection<EnumValue> _enumValues1;
    
        /// <summary>
        /// Parent value of the same class. Its fixup keeps ParentID and the parent's EnumValues1 in
        /// step with this reference.
        /// </summary>
        [DataMemberAttribute()]
        public EnumValue EnumValue1
        {
            get
            {
                return _enumValue1;
            }
            set
            {
                if (!ReferenceEquals(_enumValue1, value))
                {
                    var previousValue = _enumValue1;
                    _enumValue1 = value;
                    FixupEnumValue1(previousValue);
                    OnNavigationPropertyChanged("EnumValue1");
                }
            }
        }
        private EnumValue _enumValue1;
    
        [DataMemberAttribute()]
        public TrackableCollection<Pt_Entries> Pt_Entries
        {
            get
            {
                if (_pt_Entries == null)
                {
                    _pt_Entries = new TrackableCollection<Pt_Entries>();
                    _pt_Entries.CollectionChanged += FixupPt_Entries;
                }
                return _pt_Entries;
            }
            set
            {
                if (!ReferenceEquals(_pt_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Entries != null)
                    {
                        _pt_Entries.CollectionChanged -= FixupPt_Entries;
                    }
                    _pt_Entries = value;
                    if (_pt_Entries != null)
                    {
                        _pt_Entries.CollectionChanged += FixupPt_Entries;
                    }
                    OnNavigationPropertyChanged("Pt_Entries");
                }
            }
        }
        private TrackableCollection<Pt_Entries> _pt_Entries;
    
        [DataMemberAttribute()]
        public TrackableCollection<Pv_Entries> Pv_Entries
        {
            get
            {
                if (_pv_Entries == null)
                {
                    _pv_Entries = new TrackableCollection<Pv_Entries>();
                    _pv_Entries.CollectionChanged += FixupPv_Entries;
                }
                return _pv_Entries;
            }
            set
            {
                if (!ReferenceEquals(_pv_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_Entries != null)
                    {
                        _pv_Entries.CollectionChanged -= FixupPv_Entries;
                    }
                    _pv_Entries = value;
                    if (_pv_Entries != null)
                    {
                        _pv_Entries.CollectionChanged += FixupPv_Entries;
                    }
                    OnNavigationPropertyChanged("Pv_Entries");
                }
            }
        }
        private TrackableCollection<Pv_Entries> _pv_Entries;
    
        /// <summary>
        /// Records linked through their EnumValue reference, as FixupPt_Vaccinations assigns.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged -= FixupPt_Vaccinations;
                    }
                    _pt_Vaccinations = value;
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations");
                }
            }
        }
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations;
    
        /// <summary>
        /// Second link from the same record class: items here have their EnumValue1, not EnumValue,
        /// pointed at this object.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations1
        {
            get
            {
                if (_pt_Vaccinations1 == null)
                {
                    _pt_Vaccinations1 = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations1.CollectionChanged += FixupPt_Vaccinations1;
                }
                return _pt_Vaccinations1;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations1 != null)
                    {
                        _pt_Vaccinations1.CollectionChanged -= FixupPt_Vaccinations1;
                    }
                    _pt_Vaccinations1 = value;
                    if (_pt_Vaccinations1 != null)
                    {
                        _pt_Vaccinations1.CollectionChanged += FixupPt_Vaccinations1;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations1");
                }
            }
        }
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations1;

        #endregion
        #region ChangeTracking
    
        #region Change Tracking Methods
        
        /// <summary>
        /// An Added object stays Added so it is still inserted, and a Deleted one stays Deleted.
        /// Any other state, including Unchanged, becomes Modified. Reading ChangeTracker here
        /// creates a tracker if none exists yet.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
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
        
        /// <summary>
        /// Unlike OnPropertyChanged, this leaves the tracker state untouched; the collection and
        /// reference changes are recorded through the fixups instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit interface implementation: subscribers must cast to INotifyPropertyChanged to
        /// attach, and handlers are stored on the private event below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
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
        
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion
    
        #region ChangeTracking
         
        /// <summary>
        /// Serialized with the entity. The setter moves the ObjectStateChanging subscription, so a
        /// tracker read back from the stream still triggers clean-up on delete. Setting null is
        /// allowed, and the next read creates a fresh tracker with the handler attached.
        /// </summary>
        [DataMemberAttribute()]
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// When the state is about to become Deleted, every link is cut. This removes the object
        /// from its parents' collections and clears back references on its dependents.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
            
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. The ID setters and
        /// every Fixup method check it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        /// <summary>
        /// The serializer calls this before any member is read, so the property setters that run
        /// during reading skip their fixups.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
            
        /// <summary>
        /// After reading finishes, the flag is cleared and tracking is switched on. Links restored
        /// from the stream were not fixed up, so both ends must have been in the serialized graph.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
            
        /// <summary>
        /// The references are cleared through their setters, so their fixups run and remove this
        /// object from the parent EnumType and parent EnumValue collections. Each collection getter
        /// creates an empty collection first if none exists.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Doc_Entries.Clear();
            this.EnumType = null;
            EnumValues1.Clear();
            this.EnumValue1 = null;
            Pt_Entries.Clear();
            Pv_Entries.Clear();
            Pt_Vaccinations.Clear();
            Pt_Vaccinations1.Clear();
        }

        #endregion
        #endregion

        #region Association Fixup
    
        private void FixupEnumType(EnumType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            // The Contains check is needed before removing this object from the previous type's
            // list.
            if (previousValue != null && previousValue.EnumValues.Contains(this))
            {
                previousValue.EnumValues.Remove(this);
            }
            if (EnumType != null)
            {
                // Adding only when absent keeps the list free of duplicates when the other side
                // has already inserted this object.
                if (!EnumType.EnumValues.Contains(this))
                {
                    EnumType.EnumValues.Add(this);
                }
                // The ID follows the reference. If the type has key 4 and EnumTypeID is 2,
                // EnumTypeID becomes 4. That setter finds EnumType.EnumTypeID equal to 4, so it
                // keeps the reference.
                if (EnumTypeID != EnumType.EnumTypeID)
                {
                    EnumTypeID = EnumType.EnumTypeID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the current reference, the change has been
                // undone, so the entry is removed. For example, going A to B records A; going back
                // to A finds A and deletes the entry. Otherwise the previous reference is
                // recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("EnumType")
                    && ChangeTracker.OriginalValues["EnumType"] == EnumType)
                {
                    ChangeTracker.OriginalValues.Remove("EnumType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumType", previousValue);
                }
                // A newly attached type that is not yet tracked is started, so edits made through
                // it are also tracked.
                if (EnumType != null && !EnumType.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupEnumType but for the parent value. With skipKeys true, a null parent
        /// leaves ParentID as it was instead of clearing it.
        /// </summary>
        private void FixupEnumValue1(EnumValue previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.EnumValues1.Contains(this))
            {
                previousValue.EnumValues1.Remove(this);
            }
            if (EnumValue1 != null)
            {
                if (!EnumValue1.EnumValues1.Contains(this))
                {
                    EnumValue1.EnumValues1.Add(this);
                }
                // ParentID is assigned unconditionally; the setter ignores an equal value. The
                // parent's EnumValueID is always a number, so the nullable key gets a value here.
                ParentID = EnumValue1.EnumValueID;
            }
            else if (!skipKeys)
            {
                // Clearing the parent reference also clears the key, which is how the nested
                // ParentID change in the ParentID setter comes about.
                ParentID = null;
            }
            // The original reference is recorded or cleared with the same revert rule as in
            // FixupEnumType.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumValue1")
                    && ChangeTracker.OriginalValues["EnumValue1"] == EnumValue1)
                {
                    ChangeTracker.OriginalValues.Remove("EnumValue1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumValue1", previousValue);
                }
                if (EnumValue1 != null && !EnumValue1.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumValue1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Handler for Doc_Entries changes. Each added item's EnumValue is pointed here, and each
        /// removed item is released.
        /// </summary>
        private void FixupDoc_Entries(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Doc_Entries item in e.NewItems)
                {
                    // The item's back reference is set for every added item, whether or not
                    // tracking is on.
                    item.EnumValue = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item is started before the addition is recorded, so the
                        // tracker logs an item that is itself tracked.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Entries", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Doc_Entries item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here. If an item was
                    // already moved to another value's collection, it keeps its new EnumValue when
                    // it is removed from this list.
                    if (ReferenceEquals(item.EnumValue, this))
                    {
                        item.EnumValue = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Entries", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupDoc_Entries, for child values. The item's EnumValue1 setter runs
        /// FixupEnumValue1 on the child, which adds it to this collection only if it is absent and
        /// copies this object's key into its ParentID.
        /// </summary>
        private void FixupEnumValues1(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (EnumValue item in e.NewItems)
                {
                    item.EnumValue1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EnumValues1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (EnumValue item in e.OldItems)
                {
                    // A child removed from this list keeps its parent if it has already been given
                    // a different one; otherwise its parent and ParentID are cleared.
                    if (ReferenceEquals(item.EnumValue1, this))
                    {
                        item.EnumValue1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EnumValues1", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Pt_Entries items, linked through their EnumValue reference and logged
        /// under the name "Pt_Entries".
        /// </summary>
        private void FixupPt_Entries(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_Entries item in e.NewItems)
                {
                    item.EnumValue = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Entries", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Entries item in e.OldItems)
                {
                    if (ReferenceEquals(item.EnumValue, this))
                    {
                        item.EnumValue = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Entries", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Pv_Entries items, linked through their EnumValue reference.
        /// </summary>
        private void FixupPv_Entries(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pv_Entries item in e.NewItems)
                {
                    item.EnumValue = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_Entries", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pv_Entries item in e.OldItems)
                {
                    if (ReferenceEquals(item.EnumValue, this))
                    {
                        item.EnumValue = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_Entries", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Pt_Vaccinations items, using their EnumValue reference.
        /// </summary>
        private void FixupPt_Vaccinations(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.EnumValue = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    if (ReferenceEquals(item.EnumValue, this))
                    {
                        item.EnumValue = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPt_Vaccinations but through the items' EnumValue1 reference and
        /// logged under "Pt_Vaccinations1". One vaccination record can appear in both collections,
        /// once per reference.
        /// </summary>
        private void FixupPt_Vaccinations1(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.EnumValue1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    // Only a reference still pointing here is cleared. An EnumValue link to this
                    // object on the same record is not affected.
                    if (ReferenceEquals(item.EnumValue1, this))
                    {
                        item.EnumValue1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations1", item);
                    }
                }
            }
        }

        #endregion
    
    }
}
