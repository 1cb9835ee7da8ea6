/*
 * Represents a drug record as a serializable entity that tracks its own changes and keeps both
 * ends of each relationship in step. Scalar setters raise change notification and move the
 * ChangeTracker to Modified. The key and foreign-key setters also record original values and drop
 * a navigation reference whose key no longer matches. Navigation setters and the CollectionChanged
 * handlers on child collections call Fixup methods, which update the opposite side, copy keys
 * across and start tracking on related objects. Serialization callbacks set IsDeserializing so
 * fixups stay idle while the graph is rebuilt, then switch tracking on. A static Search queries
 * the database for active drugs by description.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// The KnownType list lets DataContractSerializer resolve every related entity type reachable
    /// from a Drug graph. IsReference = true makes the serializer keep object identity, which
    /// cycles such as Drug1 and Drugs1 pointing back at each other rely on.
    /// </summary>
    [KnownType(typeof(Drug_DrugTypes))]
    [KnownType(typeof(DrugFormulation))]
    [KnownType(typeof(DrugNDC))]
    [KnownType(typeof(DrugType))]
    [KnownType(typeof(Drug))]
    [KnownType(typeof(OrderDrug))]
    [KnownType(typeof(Pt_DrugInteractionAlerts))]
    [KnownType(typeof(Pt_Medications))]
    [KnownType(typeof(Pt_OrderDrugs))]
    [DataContract(IsReference = true)]
    public  class Drug : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Primary key. A change is rejected once tracking is on, unless the object is still in the
        /// Added state, so a persisted or tracked row keeps its identity.
        /// </summary>
        [DataMember]
        public long DrugID
        {
            get { return _drugID; }
            set
            {
                if (_drugID != value)
                {
                    // Example: a drug loaded with tracking enabled and state Unchanged throws here
                    // on any new ID. A freshly Added drug, or one with tracking off, accepts the
                    // new value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DrugID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // The field is assigned before notification so handlers of PropertyChanged
                    // read the new ID.
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _drugID;

        /// <summary>
        /// The plain scalar properties share one pattern. An equal value is ignored. A different
        /// value is stored and passed to OnPropertyChanged, which marks the object Modified unless
        /// it is Added or Deleted. None of them record an original value.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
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

        [DataMember]
        public string Description
        {
            get { return _description; }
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

        [DataMember]
        public string Keywords
        {
            get { return _keywords; }
            set
            {
                if (_keywords != value)
                {
                    _keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }
        private string _keywords;

        /// <summary>
        /// Foreign key to the drug held in Drug1. FixupDrug1 copies Drug1.DrugID into this
        /// property, and this setter clears Drug1 when the key stops matching it.
        /// </summary>
        [DataMember]
        public Nullable<long> GenericID
        {
            get { return _genericID; }
            set
            {
                if (_genericID != value)
                {
                    // The old key is handed to the change tracker before anything else changes, so
                    // the value it receives is the one that was current on entry.
                    ChangeTracker.RecordOriginalValue("GenericID", _genericID);
                    // During deserialization, keys and navigation references arrive in arbitrary
                    // order, so no reconciliation is done until the graph is complete.
                    if (!IsDeserializing)
                    {
                        // Setting Drug1 to null runs FixupDrug1, which sets GenericID to null
                        // through this same setter. Example: Drug1.DrugID is 5 and the caller sets
                        // 7. The nested call moves 5 to null and returns. The line after this
                        // block then stores 7, so the caller's value wins because the navigation
                        // is cleared before the field is written.
                        if (Drug1 != null && Drug1.DrugID != value)
                        {
                            Drug1 = null;
                        }
                    }
                    _genericID = value;
                    OnPropertyChanged("GenericID");
                }
            }
        }
        private Nullable<long> _genericID;

        /// <summary>
        /// Foreign key to DrugType. It follows the same rules as GenericID: the original value is
        /// recorded, and a DrugType whose DrugTypeID no longer matches is detached.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugTypeID
        {
            get { return _drugTypeID; }
            set
            {
                if (_drugTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugTypeID", _drugTypeID);
                    if (!IsDeserializing)
                    {
                        // Detaching DrugType runs FixupDrugType, which nulls this key through a
                        // nested call. The assignment below then restores the requested value.
                        if (DrugType != null && DrugType.DrugTypeID != value)
                        {
                            DrugType = null;
                        }
                    }
                    _drugTypeID = value;
                    OnPropertyChanged("DrugTypeID");
                }
            }
        }
        private Nullable<int> _drugTypeID;

        [DataMember]
        public string RxNormCode
        {
            get { return _rxNormCode; }
            set
            {
                if (_rxNormCode != value)
                {
                    _rxNormCode = value;
                    OnPropertyChanged("RxNormCode");
                }
            }
        }
        private string _rxNormCode;

        [DataMember]
        public string FDBCode
        {
            get { return _fDBCode; }
            set
            {
                if (_fDBCode != value)
                {
                    _fDBCode = value;
                    OnPropertyChanged("FDBCode");
                }
            }
        }
        private string _fDBCode;

        [DataMember]
        public string CodeSystem
        {
            get { return _codeSystem; }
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

        [DataMember]
        public string Code
        {
            get { return _code; }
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

        [DataMember]
        public Nullable<int> SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;

        [DataMember]
        public string Attributes
        {
            get { return _attributes; }
            set
            {
                if (_attributes != value)
                {
                    _attributes = value;
                    OnPropertyChanged("Attributes");
                }
            }
        }
        private string _attributes;

        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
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

        [DataMember]
        public DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private DateTime _lastModified;

        /// <summary>
        /// Search only returns rows whose StatusID is greater than zero.
        /// </summary>
        [DataMember]
        public int StatusID
        {
            get { return _statusID; }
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

        [DataMember]
        public string BrandName
        {
            get { return _brandName; }
            set
            {
                if (_brandName != value)
                {
                    _brandName = value;
                    OnPropertyChanged("BrandName");
                }
            }
        }
        private string _brandName;

        [DataMember]
        public bool IsControlledSubstance
        {
            get { return _isControlledSubstance; }
            set
            {
                if (_isControlledSubstance != value)
                {
                    _isControlledSubstance = value;
                    OnPropertyChanged("IsControlledSubstance");
                }
            }
        }
        private bool _isControlledSubstance;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Each collection navigation uses the same lazy pattern. The first read creates an empty
        /// TrackableCollection and hooks its fixup handler, so items added through the getter
        /// always reach the handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<Drug_DrugTypes> Drug_DrugTypes
        {
            get
            {
                if (_drug_DrugTypes == null)
                {
                    _drug_DrugTypes = new TrackableCollection<Drug_DrugTypes>();
                    _drug_DrugTypes.CollectionChanged += FixupDrug_DrugTypes;
                }
                return _drug_DrugTypes;
            }
            set
            {
                if (!ReferenceEquals(_drug_DrugTypes, value))
                {
                    // The collection can only be swapped while tracking is off, as when the
                    // serializer assigns it. Once tracking is on, callers must add and remove
                    // items instead, so every change passes through the fixup handler.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so edits to a
                    // detached collection no longer affect this drug.
                    if (_drug_DrugTypes != null)
                    {
                        _drug_DrugTypes.CollectionChanged -= FixupDrug_DrugTypes;
                    }
                    _drug_DrugTypes = value;
                    if (_drug_DrugTypes != null)
                    {
                        _drug_DrugTypes.CollectionChanged += FixupDrug_DrugTypes;
                    }
                    OnNavigationPropertyChanged("Drug_DrugTypes");
                }
            }
        }
        private TrackableCollection<Drug_DrugTypes> _drug_DrugTypes;

        [DataMember]
        public TrackableCollection<DrugFormulation> DrugFormulations
        {
            get
            {
                if (_drugFormulations == null)
                {
                    _drugFormulations = new TrackableCollection<DrugFormulation>();
                    _drugFormulations.CollectionChanged += FixupDrugFormulations;
                }
                return _drugFormulations;
            }
            set
            {
                if (!ReferenceEquals(_drugFormulations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
        private TrackableCollection<DrugFormulation> _drugFormulations;

        [DataMember]
        public TrackableCollection<DrugNDC> DrugNDCs
        {
            get
            {
                if (_drugNDCs == null)
                {
                    _drugNDCs = new TrackableCollection<DrugNDC>();
                    _drugNDCs.CollectionChanged += FixupDrugNDCs;
                }
                return _drugNDCs;
            }
            set
            {
                if (!ReferenceEquals(_drugNDCs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private TrackableCollection<DrugNDC> _drugNDCs;

        /// <summary>
        /// Reference to the drug type. The field is set before FixupDrugType runs, so the fixup and
        /// any re-entrant calls from the other side already see the new reference.
        /// </summary>
        [DataMember]
        public DrugType DrugType
        {
            get { return _drugType; }
            set
            {
                if (!ReferenceEquals(_drugType, value))
                {
                    var previousValue = _drugType;
                    _drugType = value;
                    // The previous value is passed so FixupDrugType can remove this drug from the
                    // old type's Drugs collection.
                    FixupDrugType(previousValue);
                    OnNavigationPropertyChanged("DrugType");
                }
            }
        }
        private DrugType _drugType;

        /// <summary>
        /// Drugs whose Drug1 is this drug, the inverse side of the GenericID relationship.
        /// FixupDrugs1 keeps each member's Drug1 and GenericID pointing here.
        /// </summary>
        [DataMember]
        public TrackableCollection<Drug> Drugs1
        {
            get
            {
                if (_drugs1 == null)
                {
                    _drugs1 = new TrackableCollection<Drug>();
                    _drugs1.CollectionChanged += FixupDrugs1;
                }
                return _drugs1;
            }
            set
            {
                if (!ReferenceEquals(_drugs1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugs1 != null)
                    {
                        _drugs1.CollectionChanged -= FixupDrugs1;
                    }
                    _drugs1 = value;
                    if (_drugs1 != null)
                    {
                        _drugs1.CollectionChanged += FixupDrugs1;
                    }
                    OnNavigationPropertyChanged("Drugs1");
                }
            }
        }
        private TrackableCollection<Drug> _drugs1;

        /// <summary>
        /// The drug referenced by GenericID. Assigning it runs FixupDrug1, which adds this drug to
        /// the target's Drugs1 and copies the target's DrugID into GenericID.
        /// </summary>
        [DataMember]
        public Drug Drug1
        {
            get { return _drug1; }
            set
            {
                if (!ReferenceEquals(_drug1, value))
                {
                    var previousValue = _drug1;
                    _drug1 = value;
                    // Because _drug1 already holds the new value, when the previous owner's
                    // FixupDrugs1 sees this drug leave, its identity check fails and it does not
                    // null Drug1 a second time.
                    FixupDrug1(previousValue);
                    OnNavigationPropertyChanged("Drug1");
                }
            }
        }
        private Drug _drug1;

        [DataMember]
        public TrackableCollection<OrderDrug> OrderDrugs
        {
            get
            {
                if (_orderDrugs == null)
                {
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

        [DataMember]
        public TrackableCollection<Pt_DrugInteractionAlerts> Pt_DrugInteractionAlerts
        {
            get
            {
                if (_pt_DrugInteractionAlerts == null)
                {
                    _pt_DrugInteractionAlerts = new TrackableCollection<Pt_DrugInteractionAlerts>();
                    _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                }
                return _pt_DrugInteractionAlerts;
            }
            set
            {
                if (!ReferenceEquals(_pt_DrugInteractionAlerts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged -= FixupPt_DrugInteractionAlerts;
                    }
                    _pt_DrugInteractionAlerts = value;
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                    }
                    OnNavigationPropertyChanged("Pt_DrugInteractionAlerts");
                }
            }
        }
        private TrackableCollection<Pt_DrugInteractionAlerts> _pt_DrugInteractionAlerts;

        [DataMember]
        public TrackableCollection<Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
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

        [DataMember]
        public TrackableCollection<Pt_OrderDrugs> Pt_OrderDrugs
        {
            get
            {
                if (_pt_OrderDrugs == null)
                {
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

        /// <summary>
        /// Called by scalar setters. Added and Deleted states are kept because a new or deleted
        /// object must not be downgraded to a plain update.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The state is changed whether or not ChangeTrackingEnabled is set; only this check on
            // the current state decides it.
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
        /// Navigation changes only notify listeners. Their effect on state is recorded by the Fixup
        /// methods through original values and collection records.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface implementation. Listeners must subscribe through an
        /// INotifyPropertyChanged reference, and the private event holds the handlers.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Backing field for ChangeTracker. It is created lazily so every path that reads
        /// ChangeTracker gets a tracker with the state handler attached.
        /// </summary>
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The first access creates the tracker and subscribes HandleObjectStateChanging,
                // so a later move to Deleted clears the relationships.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // On replacement, the handler is unhooked from the old tracker and hooked to the new
            // one, so only the current tracker can trigger ClearNavigationProperties. A null
            // tracker is accepted; the next get then builds a new one.
            set
            {
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// When the object is about to become Deleted, all relationships are detached so no related
        /// object keeps referring to it.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks. Every Fixup method and
        /// the foreign-key setters check it to skip reconciliation on a partly built graph.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Called by the serializer before any member is read, so later setter calls see
        /// IsDeserializing already true.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Called after all members are read. Fixups are re-enabled and tracking is switched on, so
        /// later edits on the deserialized object are recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Clears every collection and nulls both references. Nulling DrugType and Drug1 runs their
        /// fixups, which remove this drug from the other side and set DrugTypeID and GenericID to
        /// null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Drug_DrugTypes.Clear();
            DrugFormulations.Clear();
            DrugNDCs.Clear();
            DrugType = null;
            Drugs1.Clear();
            Drug1 = null;
            OrderDrugs.Clear();
            Pt_DrugInteractionAlerts.Clear();
            Pt_Medications.Clear();
            Pt_OrderDrugs.Clear();
        }

        #endregion
        #region Association Fixup

        /// <summary>
        /// Keeps the DrugType side consistent after the DrugType reference changes. When skipKeys
        /// is true and the new reference is null, DrugTypeID is left untouched. Calls in this class
        /// use the default of false.
        /// </summary>
        private void FixupDrugType(DrugType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removes this drug from the old type's Drugs so it is not listed under two types. The
            // Contains check avoids a removal that would do nothing.
            if (previousValue != null && previousValue.Drugs.Contains(this))
            {
                previousValue.Drugs.Remove(this);
            }

            if (DrugType != null)
            {
                // The Contains check stops the Add from repeating when this call started from the
                // type's own collection handler, which already holds this drug.
                if (!DrugType.Drugs.Contains(this))
                {
                    DrugType.Drugs.Add(this);
                }

                // The key follows the reference. Example: assigning a DrugType with DrugTypeID 3
                // sets DrugTypeID to 3 through the setter, which leaves DrugType in place because
                // the IDs match.
                DrugTypeID = DrugType.DrugTypeID;
            }
            else if (!skipKeys)
            {
                // A null reference also nulls the key unless the caller asked to keep keys.
                DrugTypeID = null;
            }

            // Original-value bookkeeping only happens while tracking is on. Otherwise the
            // relationship change leaves no record.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original is the reference now assigned, the change has been
                // undone. Example: if A was recorded when switching to B, switching back to A
                // finds A stored and drops the entry. The comparison is by reference.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugType")
                    && (ChangeTracker.OriginalValues["DrugType"] == DrugType))
                {
                    ChangeTracker.OriginalValues.Remove("DrugType");
                }
                else
                {
                    // Otherwise the previous reference is passed to the tracker as the original
                    // for DrugType.
                    ChangeTracker.RecordOriginalValue("DrugType", previousValue);
                }
                // A related type that is not yet tracked starts tracking, so its own changes are
                // recorded alongside this drug's.
                if (DrugType != null && !DrugType.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same procedure as FixupDrugType, applied to Drug1, its inverse collection Drugs1 and the
        /// foreign key GenericID.
        /// </summary>
        private void FixupDrug1(Drug previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removing this drug from the old target's Drugs1 runs that target's FixupDrugs1.
            // There, the identity check fails because Drug1 already points elsewhere, so Drug1 is
            // not reset.
            if (previousValue != null && previousValue.Drugs1.Contains(this))
            {
                previousValue.Drugs1.Remove(this);
            }

            if (Drug1 != null)
            {
                // Adding this drug to the new target's Drugs1 runs the target's FixupDrugs1, which
                // sets this.Drug1 to the same reference. The setter ignores it, so the recursion
                // stops there.
                if (!Drug1.Drugs1.Contains(this))
                {
                    Drug1.Drugs1.Add(this);
                }

                // Example: Drug1 with DrugID 12 makes GenericID 12. The GenericID setter sees the
                // IDs match and keeps Drug1.
                GenericID = Drug1.DrugID;
            }
            else if (!skipKeys)
            {
                GenericID = null;
            }

            // Same original-value rule as for DrugType. Assigning back the recorded Drug1 removes
            // the entry, and any other change records the previous value.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Drug1")
                    && (ChangeTracker.OriginalValues["Drug1"] == Drug1))
                {
                    ChangeTracker.OriginalValues.Remove("Drug1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Drug1", previousValue);
                }
                if (Drug1 != null && !Drug1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Drug1.StartTracking();
                }
            }
        }

        /// <summary>
        /// Handles changes to the Drug_DrugTypes collection. Added items get this drug as their
        /// Drug and are recorded as additions. Removed items lose their Drug only if it still
        /// points here, and are recorded as removals.
        /// </summary>
        private void FixupDrug_DrugTypes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Drug_DrugTypes item in e.NewItems)
                {
                    // Setting the back-reference lets the item's own fixup complete the other
                    // side; any Add back into this collection is expected to be stopped by a
                    // Contains check on that side.
                    item.Drug = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An untracked item starts tracking before the addition is recorded,
                            // so the item's own edits are captured as well.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Drug_DrugTypes", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Drug_DrugTypes item in e.OldItems)
                {
                    // The item may already have been moved to another drug. In that case its new
                    // Drug is left alone and only the removal from this collection is recorded.
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Drug_DrugTypes", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to DrugFormulations and the
        /// item's Drug.
        /// </summary>
        private void FixupDrugFormulations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugFormulation item in e.NewItems)
                {
                    item.Drug = this;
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

            if (e.OldItems != null)
            {
                foreach (DrugFormulation item in e.OldItems)
                {
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugFormulations", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to DrugNDCs and the item's
        /// Drug.
        /// </summary>
        private void FixupDrugNDCs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugNDC item in e.NewItems)
                {
                    item.Drug = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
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
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugNDCs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles changes to Drugs1. The back-reference here is the item's Drug1, so assigning it
        /// also sets the item's GenericID to this drug's DrugID through FixupDrug1.
        /// </summary>
        private void FixupDrugs1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Drug item in e.NewItems)
                {
                    // Example: adding drug X to this.Drugs1 sets X.Drug1 to this. X's FixupDrug1
                    // finds X already in this.Drugs1, skips the Add, and sets X.GenericID to
                    // this.DrugID.
                    item.Drug1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Drugs1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Drug item in e.OldItems)
                {
                    // Clearing X.Drug1 runs X's FixupDrug1, which sets X.GenericID to null since
                    // the default skipKeys is false.
                    if (ReferenceEquals(item.Drug1, this))
                    {
                        item.Drug1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Drugs1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to OrderDrugs and the
        /// item's Drug.
        /// </summary>
        private void FixupOrderDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (OrderDrug item in e.NewItems)
                {
                    item.Drug = this;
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
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to Pt_DrugInteractionAlerts
        /// and the item's Drug.
        /// </summary>
        private void FixupPt_DrugInteractionAlerts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.NewItems)
                {
                    item.Drug = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.OldItems)
                {
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to Pt_Medications and the
        /// item's Drug.
        /// </summary>
        private void FixupPt_Medications(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Medications item in e.NewItems)
                {
                    item.Drug = this;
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
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupDrug_DrugTypes, applied to Pt_OrderDrugs and the
        /// item's Drug.
        /// </summary>
        private void FixupPt_OrderDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_OrderDrugs item in e.NewItems)
                {
                    item.Drug = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_OrderDrugs item in e.OldItems)
                {
                    if (ReferenceEquals(item.Drug, this))
                    {
                        item.Drug = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns drugs with StatusID above zero whose Description contains the given text, sorted
        /// by Description. Each call opens its own EMREntities context and disposes it before
        /// returning.
        /// </summary>
        public static Drug[] Search(string text)
        {
            using (EMREntities emrEntities = new EMREntities())
            {
                // ToArray runs the query while the context is still open. Returning the deferred
                // query would make it execute only after the using block had disposed the context.
                return emrEntities.Drugs.Where(o => o.StatusID > 0 && o.Description.Contains(text)).OrderBy(o => o.Description).ToArray();
            }            
        }
    }
}
