/*
 * Defines two serializable entities, EntrySet and DrugForm, that track their own changes. Each
 * scalar setter skips equal values, raises PropertyChanged, and moves the ObjectChangeTracker
 * state to Modified unless it is Added or Deleted. Relationships are kept consistent from this
 * side: CollectionChanged handlers on each child collection set the child's back-reference, and
 * when tracking is on they record additions and removals. EntrySet also holds a single
 * EntrySetType reference and its EntrySetTypeID key, which its reference fixup keeps in step.
 * During deserialization, IsDeserializing switches the fixups off, and the final callback turns
 * tracking on; a tracker moving to Deleted clears all navigation properties.
 */
namespace RaltaZo
{
        /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.EntrySet_Entries)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.EntrySetType))]
    public class EntrySet : global::RaltaZo.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. Once tracking is enabled, it may change only while the tracker state is
        /// Added. For example, a tracked entity in Modified or Unchanged state throws here, while a
        /// newly added one, or any untracked one, takes the new value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int EntrySetID
        {
            get
            {
                return _entrySetID;
            }
            set
            {
                // Assigning the value already held returns at once, so it raises no event and
                // leaves the tracker state untouched.
                if (_entrySetID != value)
                {
                // Both conditions must hold for the exception. With tracking off, which is the
                // case before deserialization ends or before tracking starts, the key can be set
                // freely.
                if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::RaltaZo.ObjectState.Added)
                {
                    throw new global::System.InvalidOperationException("The property 'EntrySetID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                }
                    _entrySetID = value;
                    // A permitted key change still goes through OnPropertyChanged, so an entity
                    // that is not Added or Deleted becomes Modified.
                    OnPropertyChanged("EntrySetID");
                }
            }
        }
        private int _entrySetID;
    
        /// <summary>
        /// Nullable&lt;Guid&gt; inequality is lifted: null compared with null is equal, so clearing
        /// an already-null value raises nothing, while null against any Guid counts as a change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> ApplicationGUID
        {
            get
            {
                return _applicationGUID;
            }
            set
            {
                if (_applicationGUID != value)
                {
                    _applicationGUID = value;
                    OnPropertyChanged("ApplicationGUID");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _applicationGUID;
    
        /// <summary>
        /// String inequality compares contents, so assigning an equal string held in a different
        /// instance is treated as no change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// Foreign key behind the EntrySetType reference. This setter and FixupEntrySetType
        /// together keep the key and the reference pointing at the same row.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> EntrySetTypeID
        {
            get
            {
                return _entrySetTypeID;
            }
            set
            {
                if (_entrySetTypeID != value)
                {
                    // The current key is passed to RecordOriginalValue before the field is
                    // overwritten, so the tracker is handed the old value and not the new one.
                    ChangeTracker.RecordOriginalValue("EntrySetTypeID", _entrySetTypeID);
                    // The reference is left alone while deserializing, because members are being
                    // restored one by one and clearing a just-restored reference would lose it.
                    if (!IsDeserializing)
                    {
                        // A reference whose own ID differs from the new key is dropped. Trace:
                        // EntrySetType has ID 5 and the key is set to 7. EntrySetType becomes
                        // null, and its fixup removes this entity from the old type's EntrySets.
                        // The fixup then sets EntrySetTypeID to null through this same setter, and
                        // the outer call goes on to store 7. The result is key 7 with no
                        // reference.
                        if (EntrySetType != null && EntrySetType.EntrySetTypeID != value)
                        {
                            EntrySetType = null;
                        }
                    }
                    // The field is stored after the reference fixup on purpose. That way the
                    // nested null assignment made by FixupEntrySetType is overwritten by the
                    // requested value.
                    _entrySetTypeID = value;
                    OnPropertyChanged("EntrySetTypeID");
                }
            }
        }
        private global::System.Nullable<int> _entrySetTypeID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SortOrder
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
        private global::System.Nullable<int> _sortOrder;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// DateTime inequality compares ticks only, so the same instant given with a different Kind
        /// is not seen as a change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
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
        private global::System.DateTime _lastModified;
    
        /// <summary>
        /// Plain int with the same guard, notification and state change as the other scalar
        /// properties.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// The collection is created on first read with FixupEntrySet_Entries already attached. So
        /// the getter never returns null, and every add or remove made through it reaches the
        /// fixup.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.EntrySet_Entries> EntrySet_Entries
        {
            get
            {
                if (_entrySet_Entries == null)
                {
                    _entrySet_Entries = new global::RaltaZo.TrackableCollection<global::RaltaZo.EntrySet_Entries>();
                    _entrySet_Entries.CollectionChanged += FixupEntrySet_Entries;
                }
                return _entrySet_Entries;
            }
            set
            {
                // Setting the same instance again does nothing. Swapping in a different collection
                // is refused while tracking is enabled, because items already in the new
                // collection never pass through the fixup and so would be neither linked nor
                // recorded.
                if (!ReferenceEquals(_entrySet_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved off the discarded collection, so later edits to it no
                    // longer change this entity.
                    if (_entrySet_Entries != null)
                    {
                        _entrySet_Entries.CollectionChanged -= FixupEntrySet_Entries;
                    }
                    _entrySet_Entries = value;
                    // Null is accepted, and the next read of the getter then creates a fresh empty
                    // collection.
                    if (_entrySet_Entries != null)
                    {
                        _entrySet_Entries.CollectionChanged += FixupEntrySet_Entries;
                    }
                    // Navigation changes raise PropertyChanged without setting the state to
                    // Modified; the fixups do the tracking work instead.
                    OnNavigationPropertyChanged("EntrySet_Entries");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.EntrySet_Entries> _entrySet_Entries;
    
        /// <summary>
        /// Single reference to the related EntrySetType. Every real change runs FixupEntrySetType
        /// with the replaced value, so the old type's EntrySets loses this entity and the new one
        /// gains it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.EntrySetType EntrySetType
        {
            get
            {
                return _entrySetType;
            }
            set
            {
                // The test is by reference, so assigning the same object again runs no fixup. This
                // also stops repeated fixups when the other side sets this property back to the
                // value it already holds.
                if (!ReferenceEquals(_entrySetType, value))
                {
                    // The old reference is captured before the field changes, because the fixup
                    // needs it to remove this entity from the old side.
                    var previousValue = _entrySetType;
                    _entrySetType = value;
                    FixupEntrySetType(previousValue);
                    OnNavigationPropertyChanged("EntrySetType");
                }
            }
        }
        private global::RaltaZo.EntrySetType _entrySetType;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Runs for every scalar change, whether or not tracking is enabled. Example: an Unchanged
        /// entity becomes Modified, while an Added entity stays Added and a Deleted one stays
        /// Deleted. The event is then raised with the property name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != global::RaltaZo.ObjectState.Added && ChangeTracker.State != global::RaltaZo.ObjectState.Deleted)
            {
                ChangeTracker.State = global::RaltaZo.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Used for reference and collection properties. It only notifies listeners, because the
        /// relationship bookkeeping is already done by the fixups.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface implementation over the private event, so subscribers attach through
        /// INotifyPropertyChanged.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private global::RaltaZo.ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is created on first access and always subscribed to
        /// HandleObjectStateChanging. Any setter that consults ChangeTracker therefore creates one
        /// if none exists.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new global::RaltaZo.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the replaced tracker stops its later state changes from
                // clearing this entity's relationships.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Null is allowed. The next read of the getter then builds a new tracker and
                // subscribes to it.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
    
        /// <summary>
        /// Only a change to Deleted matters here. Every other new state is ignored, and a deleted
        /// entity gives up all of its relationships.
        /// </summary>
        private void HandleObjectStateChanging(object sender, global::RaltaZo.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == global::RaltaZo.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region NavigationMethods
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. The fixups and the
        /// EntrySetTypeID setter test it to skip relationship work while members are being filled
        /// in.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// After all members are read, the flag is cleared and tracking is switched on. From then
        /// on, key changes are refused unless the state is Added, and fixups record original values
        /// and collection changes.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clearing the reference runs FixupEntrySetType. That removes this entity from the type's
        /// EntrySets and sets EntrySetTypeID to null, so the key does not keep pointing at the
        /// detached type.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            EntrySet_Entries.Clear();
            EntrySetType = null;
        }

        #endregion
    
        #region FixupMethods
    
        /// <summary>
        /// Brings the inverse collection, the key and the recorded original value in line with the
        /// new EntrySetType. The setter calls it without skipKeys, so a null reference also clears
        /// the key.
        /// </summary>
        private void FixupEntrySetType(EntrySetType previousValue, bool skipKeys = false)
        {
            // Skipped while deserializing, so restoring the reference neither edits the related
            // collection nor rewrites the key or original values.
            if (IsDeserializing)
            {
                return;
            }
    
            // This entity is removed from the old type only if it is actually listed there.
            if (previousValue != null && previousValue.EntrySets.Contains(this))
            {
                previousValue.EntrySets.Remove(this);
            }
    
            if (EntrySetType != null)
            {
                // The Contains check keeps this entity from appearing twice in the new type's
                // EntrySets when both sides get set.
                if (!EntrySetType.EntrySets.Contains(this))
                {
                    EntrySetType.EntrySets.Add(this);
                }
                // The key is copied from the new reference through the EntrySetTypeID setter.
                // Because the IDs now match, that setter keeps the reference and only records the
                // old key.
                EntrySetTypeID = EntrySetType.EntrySetTypeID;
            } 
            else if (!skipKeys)
            {
                // With no reference and skipKeys false, the key is cleared as well. A true
                // skipKeys would leave the key as it was.
                EntrySetTypeID = null;
            }
    
            // Original-value bookkeeping and the start of tracking on the related object happen
            // only when this entity is tracked.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original removes the entry. Example: changing A to B
                // records A; setting A again finds the stored A equal to the current A, so the
                // entry is removed and no reference change remains.
                if (ChangeTracker.OriginalValues.ContainsKey("EntrySetType") && ChangeTracker.OriginalValues["EntrySetType"] == EntrySetType)
                {
                    ChangeTracker.OriginalValues.Remove("EntrySetType");
                }
                else
                {
                    // In every other case, the replaced reference is passed to
                    // RecordOriginalValue.
                    ChangeTracker.RecordOriginalValue("EntrySetType", previousValue);
                }
                // A newly attached type whose tracker is not yet enabled gets StartTracking
                // called, so a tracked entity does not link to an untracked one.
                if (EntrySetType != null &&!EntrySetType.ChangeTracker.ChangeTrackingEnabled)
                {
                    EntrySetType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Handles CollectionChanged on EntrySet_Entries. An event that carries neither NewItems
        /// nor OldItems, such as a reset, changes nothing here.
        /// </summary>
        private void FixupEntrySet_Entries(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (EntrySet_Entries item in e.NewItems)
                {
                    // Each added item gets this entity as its back-reference, whether or not
                    // tracking is on.
                    item.EntrySet = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The item's tracking is started before the addition is recorded, so the
                        // recorded item is itself tracked.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EntrySet_Entries", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EntrySet_Entries item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. An item that has
                    // already moved to another EntrySet keeps its new owner.
                    if (ReferenceEquals(item.EntrySet, this))
                    {
                        item.EntrySet = null;
                    }
                    // The removal is recorded even when the back-reference had already moved
                    // elsewhere.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EntrySet_Entries", item);
                    }
                }
            }
        }

        #endregion
    
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.DrugFormulation)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.DrugNDC)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderDrug)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Medications)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_OrderDrugs))]
    public class DrugForm : global::RaltaZo.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key with the same rule as EntrySetID: once tracking is on, it changes only in
        /// the Added state, and otherwise it throws.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DrugFormID
        {
            get
            {
                return _drugFormID;
            }
            set
            {
                if (_drugFormID != value)
                {
                // An untracked DrugForm, for example one still being deserialized, can take any
                // key.
                if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::RaltaZo.ObjectState.Added)
                {
                    throw new global::System.InvalidOperationException("The property 'DrugFormID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                }
                    _drugFormID = value;
                    // A key change that is allowed still marks a non-Added, non-Deleted entity as
                    // Modified.
                    OnPropertyChanged("DrugFormID");
                }
            }
        }
        private int _drugFormID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// Like the other string properties, an equal value in a new string instance raises
        /// nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("Abbreviation");
                }
            }
        }
        private string _abbreviation;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SortOrder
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
        private global::System.Nullable<int> _sortOrder;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// Ticks-only DateTime comparison applies here too, so a change of Kind alone is not
        /// reported.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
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
        private global::System.DateTime _lastModified;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// The first of five child collections. Each one is created on first read with its own
        /// fixup handler attached, so additions always set the child's DrugForm.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.DrugFormulation> DrugFormulations
        {
            get
            {
                if (_drugFormulations == null)
                {
                    _drugFormulations = new global::RaltaZo.TrackableCollection<global::RaltaZo.DrugFormulation>();
                    _drugFormulations.CollectionChanged += FixupDrugFormulations;
                }
                return _drugFormulations;
            }
            set
            {
                // The collection can be replaced only with tracking off, because items already
                // present in a swapped-in collection bypass FixupDrugFormulations.
                if (!ReferenceEquals(_drugFormulations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves to the new collection, so the old one no longer drives
                    // changes on this entity.
                    if (_drugFormulations != null)
                    {
                        _drugFormulations.CollectionChanged -= FixupDrugFormulations;
                    }
                    _drugFormulations = value;
                    if (_drugFormulations != null)
                    {
                        _drugFormulations.CollectionChanged += FixupDrugFormulations;
                    }
                    OnNavigationPropertyChanged("DrugFormulations");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.DrugFormulation> _drugFormulations;
    
        /// <summary>
        /// Same lazy creation and handler wiring as the other collections, routed to FixupDrugNDCs.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.DrugNDC> DrugNDCs
        {
            get
            {
                if (_drugNDCs == null)
                {
                    _drugNDCs = new global::RaltaZo.TrackableCollection<global::RaltaZo.DrugNDC>();
                    _drugNDCs.CollectionChanged += FixupDrugNDCs;
                }
                return _drugNDCs;
            }
            set
            {
                // The same replacement rule applies: a different instance throws while tracking is
                // enabled, and the same instance is ignored.
                if (!ReferenceEquals(_drugNDCs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged -= FixupDrugNDCs;
                    }
                    _drugNDCs = value;
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged += FixupDrugNDCs;
                    }
                    OnNavigationPropertyChanged("DrugNDCs");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.DrugNDC> _drugNDCs;
    
        /// <summary>
        /// Children added here are routed to FixupOrderDrugs.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.OrderDrug> OrderDrugs
        {
            get
            {
                if (_orderDrugs == null)
                {
                    _orderDrugs = new global::RaltaZo.TrackableCollection<global::RaltaZo.OrderDrug>();
                    _orderDrugs.CollectionChanged += FixupOrderDrugs;
                }
                return _orderDrugs;
            }
            set
            {
                // The guard order matters: a same-instance assignment returns before the tracking
                // check, so it never throws.
                if (!ReferenceEquals(_orderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged -= FixupOrderDrugs;
                    }
                    _orderDrugs = value;
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged += FixupOrderDrugs;
                    }
                    OnNavigationPropertyChanged("OrderDrugs");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.OrderDrug> _orderDrugs;
    
        /// <summary>
        /// Children added here are routed to FixupPt_Medications.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
                    _pt_Medications = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications>();
                    _pt_Medications.CollectionChanged += FixupPt_Medications;
                }
                return _pt_Medications;
            }
            set
            {
                if (!ReferenceEquals(_pt_Medications, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged -= FixupPt_Medications;
                    }
                    // Setting null is allowed with tracking off, and the getter then makes a new
                    // empty collection on the next read.
                    _pt_Medications = value;
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged += FixupPt_Medications;
                    }
                    OnNavigationPropertyChanged("Pt_Medications");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Medications> _pt_Medications;
    
        /// <summary>
        /// Children added here are routed to FixupPt_OrderDrugs.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_OrderDrugs> Pt_OrderDrugs
        {
            get
            {
                if (_pt_OrderDrugs == null)
                {
                    _pt_OrderDrugs = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_OrderDrugs>();
                    _pt_OrderDrugs.CollectionChanged += FixupPt_OrderDrugs;
                }
                return _pt_OrderDrugs;
            }
            set
            {
                if (!ReferenceEquals(_pt_OrderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged -= FixupPt_OrderDrugs;
                    }
                    // The new collection's existing items are not passed to the fixup, so they are
                    // not linked back to this DrugForm by this assignment.
                    _pt_OrderDrugs = value;
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged += FixupPt_OrderDrugs;
                    }
                    OnNavigationPropertyChanged("Pt_OrderDrugs");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_OrderDrugs> _pt_OrderDrugs;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Same rule as in EntrySet: any scalar change moves the state to Modified unless it is
        /// Added or Deleted, even with tracking off.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != global::RaltaZo.ObjectState.Added && ChangeTracker.State != global::RaltaZo.ObjectState.Deleted)
            {
                ChangeTracker.State = global::RaltaZo.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Only raises the event, leaving the state unchanged for collection replacement.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private global::RaltaZo.ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Created on first access and subscribed to HandleObjectStateChanging; the setter moves
        /// the subscription to any tracker that replaces it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new global::RaltaZo.ObjectChangeTracker();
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
    
        /// <summary>
        /// On Deleted, all five child collections are emptied; other states leave relationships
        /// intact.
        /// </summary>
        private void HandleObjectStateChanging(object sender, global::RaltaZo.ObjectStateChangingEventArgs e)
        {
            if (e.NewState == global::RaltaZo.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region NavigationMethods
    
        /// <summary>
        /// Set only by the deserialization callbacks below. While it is true, the five fixups
        /// return immediately.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Turning tracking on here means a DrugForm that arrives through serialization rejects key
        /// changes from then on unless its state is Added.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// DrugForm has no single-valued reference, so clearing means emptying the five
        /// collections. What each Clear passes to its fixup depends on the event
        /// TrackableCollection raises.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugFormulations.Clear();
            DrugNDCs.Clear();
            OrderDrugs.Clear();
            Pt_Medications.Clear();
            Pt_OrderDrugs.Clear();
        }

        #endregion
    
        #region FixupMethods
    
        /// <summary>
        /// Links added formulations to this DrugForm and unlinks removed ones. Additions and
        /// removals are recorded only when this entity is tracked.
        /// </summary>
        private void FixupDrugFormulations(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (DrugFormulation item in e.NewItems)
                {
                    // The back-reference is set even with tracking off, so the child graph stays
                    // consistent before tracking begins.
                    item.DrugForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // This is recorded under the property name DrugFormulations, which must
                        // match the name of the collection property.
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugFormulations", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (DrugFormulation item in e.OldItems)
                {
                    // A removed formulation keeps its DrugForm if it has already been reassigned
                    // to another form.
                    if (ReferenceEquals(item.DrugForm, this))
                    {
                        item.DrugForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugFormulations", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern for DrugNDCs: set the back-reference, start the child's tracking if needed,
        /// and record under the name DrugNDCs.
        /// </summary>
        private void FixupDrugNDCs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (DrugNDC item in e.NewItems)
                {
                    item.DrugForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // StartTracking is called only for children whose tracker is still
                            // off, so an already tracked child is not restarted.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugNDCs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (DrugNDC item in e.OldItems)
                {
                    // The back-reference is cleared only when it still names this DrugForm.
                    if (ReferenceEquals(item.DrugForm, this))
                    {
                        item.DrugForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugNDCs", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern for OrderDrugs, with changes recorded under the name OrderDrugs.
        /// </summary>
        private void FixupOrderDrugs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrderDrug item in e.NewItems)
                {
                    item.DrugForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderDrugs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OrderDrug item in e.OldItems)
                {
                    // A child that already points at a different DrugForm is left alone, and only
                    // the removal is recorded.
                    if (ReferenceEquals(item.DrugForm, this))
                    {
                        item.DrugForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugs", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern for Pt_Medications. The loops cast each element to Pt_Medications, so any
        /// other object type in the event lists would throw InvalidCastException.
        /// </summary>
        private void FixupPt_Medications(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_Medications item in e.NewItems)
                {
                    item.DrugForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Medications", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pt_Medications item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugForm, this))
                    {
                        // Clearing the reference only when it still names this DrugForm avoids
                        // detaching an item that has already moved.
                        item.DrugForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern for Pt_OrderDrugs: additions set DrugForm to this entity, and removals
        /// clear it if it still points here.
        /// </summary>
        private void FixupPt_OrderDrugs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
    
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_OrderDrugs item in e.NewItems)
                {
                    item.DrugForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded only after StartTracking has run on an
                        // untracked child.
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pt_OrderDrugs item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugForm, this))
                    {
                        item.DrugForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded whether or not the child's back-reference was
                        // cleared above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
        }

        #endregion
    
    }
}
