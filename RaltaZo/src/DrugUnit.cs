/*
 * Defines a data-contract entity for a drug unit record that tracks its own changes. It has
 * fourteen scalar properties, six child collections and an ObjectChangeTracker that is created on
 * demand. Every scalar setter ignores an unchanged value; otherwise it stores the value and calls
 * OnPropertyChanged, which moves the tracker state to Modified unless the object is Added or
 * Deleted, then raises PropertyChanged. Each child collection is created lazily and wired to a
 * fixup handler, which points added children back at this unit and records them, and detaches and
 * records children taken out. WCF deserialization turns the fixups off between the OnDeserializing
 * and OnDeserialized callbacks and enables change tracking at the end, and a state change to
 * Deleted empties all six collections.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    
    /// <summary>
    /// There are no comments for RaltaZo.DrugUnit in the schema.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugPreparation)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_OrderDrugs)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugNDC)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugFormulation)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(OrderDrug)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_Medications))]
    public class DrugUnit : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.DrugUnitID in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DrugUnitID
        {
            get
            {
                return _drugUnitID;
            }
            set
            {
                // Comparing first means that assigning the key its current value does nothing and
                // never throws, even on a tracked, unchanged object.
                if (_drugUnitID != value)
                {
                    // The key may change only while tracking is off or the object is still Added.
                    // Example: a unit loaded with DrugUnitID 5, tracking enabled and state
                    // Unchanged throws when set to 6, while a newly added unit can be renumbered
                    // freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DrugUnitID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drugUnitID = value;
                    // For an Added object the state stays Added, because OnPropertyChanged leaves
                    // Added and Deleted states as they are.
                    OnPropertyChanged("DrugUnitID");
                }
            }
        }
        private int _drugUnitID;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.Name in the schema.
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
                // String inequality compares contents, so assigning an equal string held in
                // another instance does nothing. Null and an empty string count as different, so
                // that change is recorded.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.Description in the schema.
        /// </summary>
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
        /// There are no comments for RaltaZo.DrugUnit.Abbreviation in the schema.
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
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.IsContinuous in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> IsContinuous
        {
            get
            {
                return _isContinuous;
            }
            set
            {
                // Nullable comparison treats two nulls as equal but null and false as different.
                // Moving from unset to false therefore marks the object Modified and notifies
                // listeners.
                if (_isContinuous != value)
                {
                    _isContinuous = value;
                    OnPropertyChanged("IsContinuous");
                }
            }
        }
        private Nullable<bool> _isContinuous;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.IsWeightBased in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<bool> IsWeightBased
        {
            get
            {
                return _isWeightBased;
            }
            set
            {
                // Same rule as IsContinuous: null, true and false are three distinct values, and
                // any move between them counts as a change.
                if (_isWeightBased != value)
                {
                    _isWeightBased = value;
                    OnPropertyChanged("IsWeightBased");
                }
            }
        }
        private Nullable<bool> _isWeightBased;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.CodeSystem in the schema.
        /// </summary>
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
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.Code in the schema.
        /// </summary>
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
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.ConversionReferenceID in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ConversionReferenceID
        {
            get
            {
                return _conversionReferenceID;
            }
            set
            {
                // Null and 0 are different here, so clearing the reference or setting it to 0 is
                // recorded as a change.
                if (_conversionReferenceID != value)
                {
                    _conversionReferenceID = value;
                    OnPropertyChanged("ConversionReferenceID");
                }
            }
        }
        private Nullable<int> _conversionReferenceID;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.ConversionFactor in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<double> ConversionFactor
        {
            get
            {
                return _conversionFactor;
            }
            set
            {
                // The lifted double comparison treats NaN as unequal to itself, so assigning NaN
                // over NaN still counts as a change and marks the object Modified.
                if (_conversionFactor != value)
                {
                    _conversionFactor = value;
                    OnPropertyChanged("ConversionFactor");
                }
            }
        }
        private Nullable<double> _conversionFactor;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.SortOrder in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // With the nullable comparison, null and 0 are distinct sort values, and switching
                // between them is recorded.
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.ModifiedBy in the schema.
        /// </summary>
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
        /// There are no comments for RaltaZo.DrugUnit.LastModified in the schema.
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
                // DateTime equality compares ticks and ignores Kind, so a change that alters only
                // the Kind of an otherwise identical time is not recorded.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _lastModified;
    
        /// <summary>
        /// There are no comments for RaltaZo.DrugUnit.StatusID in the schema.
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
                // Unlike DrugUnitID, this integer is not guarded while tracked, so any new value
                // is accepted and marks the object Modified.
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
        /// There are no comments for DrugFormulations in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DrugFormulation> DrugFormulations
        {
            get
            {
                // The collection is created on first read and hooked to its fixup handler before
                // it is returned, so children added through a fresh collection are linked back to
                // this unit. A null field therefore reads as an empty collection rather than null.
                if (_drugFormulations == null)
                {
                    _drugFormulations = new TrackableCollection<DrugFormulation>();
                    _drugFormulations.CollectionChanged += FixupDrugFormulations;
                }
                return _drugFormulations;
            }
            set
            {
                // Reassigning the same instance is ignored before the tracking check, so it never
                // throws.
                if (!ReferenceEquals(_drugFormulations, value))
                {
                    // Replacing the whole collection is refused while tracking is enabled, and
                    // that includes assigning null. Callers of a tracked unit must add and remove
                    // items instead.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugFormulations != null)
                    {
                        // The handler moves from the old collection to the new one, so later edits
                        // to the discarded collection no longer reach this unit.
                        _drugFormulations.CollectionChanged -= FixupDrugFormulations;
                    }
                    _drugFormulations = value;
                    if (_drugFormulations != null)
                    {
                        // Items already in the assigned collection do not pass through
                        // FixupDrugFormulations, because the handler reacts only to later
                        // CollectionChanged events. Their back-references and tracking stay as
                        // they were.
                        _drugFormulations.CollectionChanged += FixupDrugFormulations;
                    }
                    // Navigation changes raise PropertyChanged but, unlike scalar changes, leave
                    // the tracker state untouched.
                    OnNavigationPropertyChanged("DrugFormulations");
                }
            }
        }
        private TrackableCollection<DrugFormulation> _drugFormulations;
    
        /// <summary>
        /// There are no comments for DrugNDCs in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DrugNDC> DrugNDCs
        {
            get
            {
                if (_drugNDCs == null)
                {
                    // Hooking FixupDrugNDCs at creation is what makes a plain Add on this
                    // collection set the child's DrugUnit.
                    _drugNDCs = new TrackableCollection<DrugNDC>();
                    _drugNDCs.CollectionChanged += FixupDrugNDCs;
                }
                return _drugNDCs;
            }
            set
            {
                if (!ReferenceEquals(_drugNDCs, value))
                {
                    // Same guard as DrugFormulations: swapping collections is possible only while
                    // tracking is off, for example before StartTracking or during setup from
                    // deserialized data.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged -= FixupDrugNDCs;
                    }
                    // A null assignment is allowed while tracking is off; the next read then
                    // builds and hooks a new empty collection.
                    _drugNDCs = value;
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged += FixupDrugNDCs;
                    }
                    OnNavigationPropertyChanged("DrugNDCs");
                }
            }
        }
        private TrackableCollection<DrugNDC> _drugNDCs;
    
        /// <summary>
        /// There are no comments for DrugPreparations in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DrugPreparation> DrugPreparations
        {
            get
            {
                if (_drugPreparations == null)
                {
                    // The lazily built collection starts empty and hooked, so reading
                    // DrugPreparations on a new unit never yields null.
                    _drugPreparations = new TrackableCollection<DrugPreparation>();
                    _drugPreparations.CollectionChanged += FixupDrugPreparations;
                }
                return _drugPreparations;
            }
            set
            {
                if (!ReferenceEquals(_drugPreparations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged -= FixupDrugPreparations;
                    }
                    // Unhooking happens before the field changes, so FixupDrugPreparations ends up
                    // subscribed to the new collection and not to both.
                    _drugPreparations = value;
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged += FixupDrugPreparations;
                    }
                    OnNavigationPropertyChanged("DrugPreparations");
                }
            }
        }
        private TrackableCollection<DrugPreparation> _drugPreparations;
    
        /// <summary>
        /// There are no comments for OrderDrugs in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<OrderDrug> OrderDrugs
        {
            get
            {
                if (_orderDrugs == null)
                {
                    // OrderDrugs follows the same lazy creation; removals from this collection
                    // detach the order entry through FixupOrderDrugs.
                    _orderDrugs = new TrackableCollection<OrderDrug>();
                    _orderDrugs.CollectionChanged += FixupOrderDrugs;
                }
                return _orderDrugs;
            }
            set
            {
                if (!ReferenceEquals(_orderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged -= FixupOrderDrugs;
                    }
                    // Order matters: unhook the old collection, store the new one, then hook it.
                    // Otherwise the discarded collection would keep re-parenting its items onto
                    // this unit.
                    _orderDrugs = value;
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged += FixupOrderDrugs;
                    }
                    OnNavigationPropertyChanged("OrderDrugs");
                }
            }
        }
        private TrackableCollection<OrderDrug> _orderDrugs;
    
        /// <summary>
        /// There are no comments for Pt_Medications in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
                    // The property and its element type share the name Pt_Medications; the getter
                    // builds a TrackableCollection of that type on first use.
                    _pt_Medications = new TrackableCollection<Pt_Medications>();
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged -= FixupPt_Medications;
                    }
                    // As with the other collections, replacement is allowed only with tracking
                    // off, and items inside the new collection are not fixed up.
                    _pt_Medications = value;
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged += FixupPt_Medications;
                    }
                    OnNavigationPropertyChanged("Pt_Medications");
                }
            }
        }
        private TrackableCollection<Pt_Medications> _pt_Medications;
    
        /// <summary>
        /// There are no comments for Pt_OrderDrugs in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_OrderDrugs> Pt_OrderDrugs
        {
            get
            {
                if (_pt_OrderDrugs == null)
                {
                    // The last of the six lazily built collections; ClearNavigationProperties
                    // reads it too, so it exists after a deletion even if it was never touched
                    // before.
                    _pt_OrderDrugs = new TrackableCollection<Pt_OrderDrugs>();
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged -= FixupPt_OrderDrugs;
                    }
                    // Swapping detaches FixupPt_OrderDrugs from the old collection and reattaches
                    // it to the new one before listeners are told.
                    _pt_OrderDrugs = value;
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged += FixupPt_OrderDrugs;
                    }
                    OnNavigationPropertyChanged("Pt_OrderDrugs");
                }
            }
        }
        private TrackableCollection<Pt_OrderDrugs> _pt_OrderDrugs;

        #endregion
        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Property with notification raised whenever value changes
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept so that an insert stays an insert and a deletion is not
            // turned back into an update; any other state, such as Unchanged, becomes Modified.
            // This method does not check ChangeTrackingEnabled itself, and reading ChangeTracker
            // creates a tracker if none exists yet.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Listeners are read from the private backing event, which the explicit
            // INotifyPropertyChanged accessors add to and remove from.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Property with notification raised whenever Navigation Property changes
        /// </summary>
        /// <param name="propertyName">Name of the property changes</param>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            // No state change here, because adding or removing children is recorded by the fixup
            // handlers instead.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Explicit implementation, so code must subscribe through an INotifyPropertyChanged
        /// reference. Both notification methods raise this same private event.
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
    
        /// <summary>
        /// Gets or sets the change tracker; it is created on first access, since WCF de-serializes the object without calling any constructor.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Subscribing to ObjectStateChanging when the tracker is created is what lets a
                // later move to Deleted clear the child collections.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooking the old tracker stops it from clearing this unit's collections if it
                // changes state later. Assigning null is allowed, and the next read creates a
                // fresh tracker.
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
        /// Clears the navigation properties when the object's state is changing to Deleted.
        /// </summary>
        /// <param name="sender">Whose state is changing</param>
        /// <param name="e">State changing parameter</param>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the move to Deleted matters; moving to Added, Modified or Unchanged leaves the
            // collections alone.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
        /// <summary>
        /// Reports whether the object is being de-serialized by WCF.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        /// <summary>
        /// Implements on deserializing method to set the IsDeserializing to true when WCF calls it.
        /// </summary>
        /// <param name="context">Streaming Context</param>        
        [System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // While this flag is set, every fixup handler returns at once. Children placed into
            // the collections by the serializer are therefore neither re-parented nor recorded as
            // additions.
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Implements an on deserialized method to set the IsDeserializing to false as WCF calls it.
        /// </summary>
        /// <param name="context">Streaming Context</param>
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // The flag must drop before tracking is enabled, so that later collection edits are
            // fixed up and recorded normally.
            IsDeserializing = false;
            // Every object that comes through deserialization ends with tracking enabled. From
            // then on its key is read-only unless its state is Added, and its collections can no
            // longer be replaced.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// This method is called when an object is going to be deleted, it takes care of clearing the navigation properties to the object.
        /// </summary>     
        protected virtual void ClearNavigationProperties()
        {
            // Reading each property first creates any collection that is still null, so all six
            // exist afterwards. Each Clear raises CollectionChanged on a hooked collection, and
            // the fixup handler detaches and records whatever the event lists in OldItems.
            DrugFormulations.Clear();
            DrugNDCs.Clear();
            DrugPreparations.Clear();
            OrderDrugs.Clear();
            Pt_Medications.Clear();
            Pt_OrderDrugs.Clear();
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupDrugFormulations(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Returning early during deserialization leaves the back-references and tracker
            // entries exactly as they arrived.
            if (IsDeserializing)
            {
                return;
            }
            
            // NewItems is null for events that add nothing, such as a plain removal. A Replace
            // fills both lists, and this block runs before the removal block.
            if (e.NewItems != null)
            {
                foreach (DrugFormulation item in e.NewItems)
                {
                    // Setting the child's DrugUnit keeps both sides of the relation in step, so
                    // adding a formulation to this collection is enough to point it at this unit.
                    item.DrugUnit = this;
                    // When this unit is tracked, an untracked child is switched to tracking first,
                    // and the addition is then recorded under the string "DrugFormulations". That
                    // string must match the property name.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugFormulations", item);
                    }
                }
            }
            
            // Example: replacing formulation A with B at one index first points B at this unit in
            // the block above, then clears A's DrugUnit here if it still refers to this unit.
            if (e.OldItems != null)
            {
                foreach (DrugFormulation item in e.OldItems)
                {
                    // The back-reference is cleared only when it still points here, so a child
                    // that has already moved to another unit keeps its new parent.
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        item.DrugUnit = null;
                    }
                    // The removal is recorded whenever this unit is tracked, whatever the child's
                    // own tracking; unlike additions, no StartTracking call is made.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugFormulations", item);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupDrugNDCs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Skipped while deserializing, like every handler here, so serialized NDC links are
            // kept as they arrived.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (DrugNDC item in e.NewItems)
                {
                    // Adding an NDC entry to this collection sets its DrugUnit to this unit,
                    // replacing any earlier parent.
                    item.DrugUnit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child that is not yet tracked starts tracking before the addition is
                        // recorded, so its own later edits are captured as well.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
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
                    // An NDC entry that has already been pointed at a different unit is left
                    // linked to that unit.
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        item.DrugUnit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugNDCs", item);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupDrugPreparations(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // During deserialization preparations keep the DrugUnit they arrived with; no fixup
            // runs.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (DrugPreparation item in e.NewItems)
                {
                    // The loop casts each new item to DrugPreparation, matching the collection's
                    // element type, and points it at this unit.
                    item.DrugUnit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The recorded name "DrugPreparations" must match the property so the
                        // tracker entry lines up with this collection.
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugPreparations", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (DrugPreparation item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        // The back-reference is cleared only when it still refers to this unit.
                        item.DrugUnit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugPreparations", item);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupOrderDrugs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Order entries added while deserializing are left untouched, like the other
            // collections.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (OrderDrug item in e.NewItems)
                {
                    // Adding an order entry here also sets its DrugUnit to this unit.
                    item.DrugUnit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded as an addition to "OrderDrugs" only when this unit's tracking
                        // is enabled; otherwise only the back-reference is set.
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderDrugs", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (OrderDrug item in e.OldItems)
                {
                    // A removed order entry loses its DrugUnit only if it still points here.
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        item.DrugUnit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugs", item);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupPt_Medications(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Patient medication entries follow the same rule: nothing is fixed up while the unit
            // is being deserialized.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (Pt_Medications item in e.NewItems)
                {
                    // Adding a medication entry here sets its DrugUnit to this unit.
                    item.DrugUnit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Tracking starts on the child when needed, and then the addition to
                        // "Pt_Medications" is recorded.
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Medications", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (Pt_Medications item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        // The medication entry is detached only when its DrugUnit is this unit; a
                        // link to another unit stays.
                        item.DrugUnit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to fixup the navigation properties represented as foreign keys in the database.
        /// </summary>
        private void FixupPt_OrderDrugs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The last handler also returns at once during deserialization.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (Pt_OrderDrugs item in e.NewItems)
                {
                    // Adding a patient order entry sets its DrugUnit to this unit.
                    item.DrugUnit = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded under "Pt_OrderDrugs" after making sure the child is tracked.
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (Pt_OrderDrugs item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugUnit, this))
                    {
                        // Cleared only when the entry still points at this unit, so moving it to
                        // another unit first keeps that link.
                        item.DrugUnit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
        }

        #endregion
    }
}
