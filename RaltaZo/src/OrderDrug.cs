/*
 * Represents one drug line of an order as a self-tracking entity. It holds scalar values, foreign
 * keys and references to an Order, a Drug, a DrugForm, a DrugRoute, a DrugUnit, a DrugInterval and
 * a collection of OrderDrugIntervals. Scalar setters go through OnPropertyChanged, which marks the
 * tracker Modified, and foreign key setters also record the original value and drop a loaded
 * reference whose key no longer matches. Reference setters call a Fixup method that moves this
 * object between the related entities' OrderDrugs collections, copies the key and records the
 * original reference. While deserializing, fixups are suppressed; afterwards tracking is switched
 * on, and a change to Deleted clears every reference.
 */
#pragma warning disable 1591

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// The KnownType list lets DataContractSerializer handle the related entity types in the graph.
    /// IsReference=true serializes shared objects once and by reference, so cycles such as this
    /// object and its parent's OrderDrugs list can round-trip.
    /// </summary>
    [KnownType(typeof(DrugUnit))]
    [KnownType(typeof(DrugRoute))]
    [KnownType(typeof(Drug))]
    [KnownType(typeof(DrugInterval))]
    [KnownType(typeof(Order))]
    [KnownType(typeof(OrderDrugInterval))]
    [KnownType(typeof(DrugForm))]
    [DataContract(IsReference=true)]
    public class OrderDrug : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. The equality check comes first, so assigning the current value never
        /// throws, even on a tracked object.
        /// </summary>
        [DataMember]
        public int OrderDrugID
        {
            get { return _orderDrugID; }
            set
            {
                if (_orderDrugID != value)
                {
                    // A new key is accepted only while tracking is off or the object is still
                    // Added; a tracked, existing row cannot be re-keyed.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderDrugID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderDrugID = value;
                    OnPropertyChanged("OrderDrugID");
                }
            }
        }
        private int _orderDrugID;
    
        /// <summary>
        /// Foreign key to Order. It is non-nullable, so clearing the Order reference in FixupOrder
        /// leaves this value as it was.
        /// </summary>
        [DataMember]
        public int OrderID
        {
            get { return _orderID; }
            set
            {
                if (_orderID != value)
                {
                    // The old key is recorded before any change, so the tracker can report what
                    // the row held before this edit.
                    ChangeTracker.RecordOriginalValue("OrderID", _orderID);
                    // During deserialization the reference and the key may arrive in any order, so
                    // the consistency check is skipped until the graph is complete.
                    if (!IsDeserializing)
                    {
                        // A loaded Order whose key differs from the new value would contradict it,
                        // so the reference is dropped and the key wins.
                        if (Order != null && Order.OrderID != value)
                        {
                            Order = null;
                        }
                    }
                    _orderID = value;
                    OnPropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;
    
        /// <summary>
        /// Foreign key to Drug, handled like OrderID. It is also non-nullable, so setting Drug to
        /// null does not reset it.
        /// </summary>
        [DataMember]
        public long DrugID
        {
            get { return _drugID; }
            set
            {
                if (_drugID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugID", _drugID);
                    if (!IsDeserializing)
                    {
                        if (Drug != null && Drug.DrugID != value)
                        {
                            Drug = null;
                        }
                    }
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _drugID;
    
        /// <summary>
        /// Nullable foreign key. Nullable comparison treats null and null as equal, so assigning
        /// null twice raises no change.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugFormID
        {
            get { return _drugFormID; }
            set
            {
                if (_drugFormID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugFormID", _drugFormID);
                    if (!IsDeserializing)
                    {
                        // Worked case: the key is 5 and DrugForm has ID 5, then the key is set to
                        // 7. 5 differs from 7, so DrugForm becomes null. FixupDrugForm then sets
                        // DrugFormID to null through this same setter. Control then returns here,
                        // and the next line stores 7, so the final key is 7 with no reference
                        // loaded.
                        if (DrugForm != null && DrugForm.DrugFormID != value)
                        {
                            DrugForm = null;
                        }
                    }
                    _drugFormID = value;
                    OnPropertyChanged("DrugFormID");
                }
            }
        }
        private Nullable<int> _drugFormID;
    
        /// <summary>
        /// Nullable foreign key to DrugRoute. It follows the same drop-reference-on-mismatch rule
        /// as DrugFormID.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugRouteID
        {
            get { return _drugRouteID; }
            set
            {
                if (_drugRouteID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugRouteID", _drugRouteID);
                    if (!IsDeserializing)
                    {
                        if (DrugRoute != null && DrugRoute.DrugRouteID != value)
                        {
                            DrugRoute = null;
                        }
                    }
                    _drugRouteID = value;
                    OnPropertyChanged("DrugRouteID");
                }
            }
        }
        private Nullable<int> _drugRouteID;
    
        /// <summary>
        /// Nullable foreign key to DrugUnit. It follows the same rule as DrugFormID.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugUnitID
        {
            get { return _drugUnitID; }
            set
            {
                if (_drugUnitID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugUnitID", _drugUnitID);
                    if (!IsDeserializing)
                    {
                        if (DrugUnit != null && DrugUnit.DrugUnitID != value)
                        {
                            DrugUnit = null;
                        }
                    }
                    _drugUnitID = value;
                    OnPropertyChanged("DrugUnitID");
                }
            }
        }
        private Nullable<int> _drugUnitID;
    
        /// <summary>
        /// Nullable foreign key to DrugInterval. It follows the same rule as DrugFormID.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugIntervalID
        {
            get { return _drugIntervalID; }
            set
            {
                if (_drugIntervalID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugIntervalID", _drugIntervalID);
                    if (!IsDeserializing)
                    {
                        if (DrugInterval != null && DrugInterval.DrugIntervalID != value)
                        {
                            DrugInterval = null;
                        }
                    }
                    _drugIntervalID = value;
                    OnPropertyChanged("DrugIntervalID");
                }
            }
        }
        private Nullable<int> _drugIntervalID;
    
        /// <summary>
        /// This scalar and the ones below record no original value. A change only raises
        /// PropertyChanged and may move the tracker state to Modified.
        /// </summary>
        [DataMember]
        public Nullable<double> Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum != value)
                {
                    _minimum = value;
                    OnPropertyChanged("Minimum");
                }
            }
        }
        private Nullable<double> _minimum;
    
        [DataMember]
        public Nullable<double> Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum != value)
                {
                    _maximum = value;
                    OnPropertyChanged("Maximum");
                }
            }
        }
        private Nullable<double> _maximum;
    
        [DataMember]
        public Nullable<double> Limit
        {
            get { return _limit; }
            set
            {
                if (_limit != value)
                {
                    _limit = value;
                    OnPropertyChanged("Limit");
                }
            }
        }
        private Nullable<double> _limit;
    
        [DataMember]
        public Nullable<int> LimitTimeFrame
        {
            get { return _limitTimeFrame; }
            set
            {
                if (_limitTimeFrame != value)
                {
                    _limitTimeFrame = value;
                    OnPropertyChanged("LimitTimeFrame");
                }
            }
        }
        private Nullable<int> _limitTimeFrame;
    
        [DataMember]
        public Nullable<double> Increment
        {
            get { return _increment; }
            set
            {
                if (_increment != value)
                {
                    _increment = value;
                    OnPropertyChanged("Increment");
                }
            }
        }
        private Nullable<double> _increment;
    
        /// <summary>
        /// For strings the operator compares contents, so assigning an equal string built elsewhere
        /// is not counted as a change.
        /// </summary>
        [DataMember]
        public string DefaultSig
        {
            get { return _defaultSig; }
            set
            {
                if (_defaultSig != value)
                {
                    _defaultSig = value;
                    OnPropertyChanged("DefaultSig");
                }
            }
        }
        private string _defaultSig;
    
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
    
        /// <summary>
        /// DateTime equality compares the tick value, so assigning the same instant again is not a
        /// change.
        /// </summary>
        [DataMember]
        public System.DateTime LastModified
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
        private System.DateTime _lastModified;
    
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

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Reference setters compare by identity, not by key. A different instance with the same
        /// DrugFormID still counts as a change and runs the fixup.
        /// </summary>
        [DataMember]
        public DrugForm DrugForm
        {
            get { return _drugForm; }
            set
            {
                if (!ReferenceEquals(_drugForm, value))
                {
                    // The old reference must be kept before the field is overwritten, because the
                    // fixup needs it to detach this object from the old DrugForm's collection.
                    var previousValue = _drugForm;
                    _drugForm = value;
                    FixupDrugForm(previousValue);
                    OnNavigationPropertyChanged("DrugForm");
                }
            }
        }
        private DrugForm _drugForm;
    
        [DataMember]
        public DrugInterval DrugInterval
        {
            get { return _drugInterval; }
            set
            {
                if (!ReferenceEquals(_drugInterval, value))
                {
                    var previousValue = _drugInterval;
                    _drugInterval = value;
                    FixupDrugInterval(previousValue);
                    OnNavigationPropertyChanged("DrugInterval");
                }
            }
        }
        private DrugInterval _drugInterval;
    
        [DataMember]
        public DrugRoute DrugRoute
        {
            get { return _drugRoute; }
            set
            {
                if (!ReferenceEquals(_drugRoute, value))
                {
                    var previousValue = _drugRoute;
                    _drugRoute = value;
                    FixupDrugRoute(previousValue);
                    OnNavigationPropertyChanged("DrugRoute");
                }
            }
        }
        private DrugRoute _drugRoute;
    
        [DataMember]
        public DrugUnit DrugUnit
        {
            get { return _drugUnit; }
            set
            {
                if (!ReferenceEquals(_drugUnit, value))
                {
                    var previousValue = _drugUnit;
                    _drugUnit = value;
                    FixupDrugUnit(previousValue);
                    OnNavigationPropertyChanged("DrugUnit");
                }
            }
        }
        private DrugUnit _drugUnit;
    
        /// <summary>
        /// The collection is created on first read, so callers never get null. The fixup handler is
        /// attached at that point so later adds and removes are mirrored onto each item.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrderDrugInterval> OrderDrugIntervals
        {
            get
            {
                if (_orderDrugIntervals == null)
                {
                    // Lazy creation does not go through the setter, so it works while tracking is
                    // enabled.
                    _orderDrugIntervals = new TrackableCollection<OrderDrugInterval>();
                    _orderDrugIntervals.CollectionChanged += FixupOrderDrugIntervals;
                }
                return _orderDrugIntervals;
            }
            set
            {
                if (!ReferenceEquals(_orderDrugIntervals, value))
                {
                    // A whole collection can be swapped only while tracking is off. Once tracked,
                    // membership changes must go through the existing collection so each add and
                    // remove is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one. Without this,
                    // edits to the discarded collection would still rewrite items' OrderDrug
                    // references.
                    if (_orderDrugIntervals != null)
                    {
                        _orderDrugIntervals.CollectionChanged -= FixupOrderDrugIntervals;
                    }
                    _orderDrugIntervals = value;
                    if (_orderDrugIntervals != null)
                    {
                        _orderDrugIntervals.CollectionChanged += FixupOrderDrugIntervals;
                    }
                    OnNavigationPropertyChanged("OrderDrugIntervals");
                }
            }
        }
        private TrackableCollection<OrderDrugInterval> _orderDrugIntervals;
    
        /// <summary>
        /// Parent Order reference. It uses the same identity check and fixup pattern as the other
        /// single references.
        /// </summary>
        [DataMember]
        public Order Order
        {
            get { return _order; }
            set
            {
                if (!ReferenceEquals(_order, value))
                {
                    var previousValue = _order;
                    _order = value;
                    FixupOrder(previousValue);
                    OnNavigationPropertyChanged("Order");
                }
            }
        }
        private Order _order;
    
        [DataMember]
        public Drug Drug
        {
            get { return _drug; }
            set
            {
                if (!ReferenceEquals(_drug, value))
                {
                    var previousValue = _drug;
                    _drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _drug;

        #endregion
        #region ChangeTracking
        
        /// <summary>
        /// Raised only by scalar and key setters. Added and Deleted keep their state, so a new row
        /// stays an insert and a deleted one stays a delete. Any other state becomes Modified.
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
        /// Reference and collection changes use this path, which notifies listeners but leaves the
        /// tracker state alone. Any key change made by the fixup still marks the object through
        /// OnPropertyChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly, so subscribers must go through
        /// INotifyPropertyChanged. Its handlers are stored in the private _propertyChanged event
        /// below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Backing field for ChangeTracker. It stays null until first read or assignment.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is a DataMember, so its state and recorded original values travel with the
        /// entity when serialized.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on demand, so every setter above can use ChangeTracker without a null
                // check. The state-change handler is attached as soon as it exists.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the Deleted handler to the new instance. The old
                // tracker then no longer affects this object.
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
            // When the object turns Deleted, its references are cleared so it leaves every related
            // collection and no longer points at live entities.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only by the serialization callbacks. It lets setters and fixups tell a graph being
        /// read apart from user edits.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before members are read. From here until OnDeserializedMethod, fixups return at
            // once and key setters skip their reference checks.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Every object that finishes deserializing becomes tracked, even if it was not tracked
            // when it was written.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment runs its fixup, so this object is taken out of the related entities'
        /// OrderDrugs collections. Going through the getter, OrderDrugIntervals is created first if
        /// needed, and clearing it goes through the collection's own change notices.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugForm = null;
            DrugInterval = null;
            DrugRoute = null;
            DrugUnit = null;
            OrderDrugIntervals.Clear();
            Order = null;
            Drug = null;
        }

        #endregion

        public OrderDrug()
        {
        }

        /// <summary>
        /// Keeps this object, its DrugFormID and the DrugForm's OrderDrugs collection in step after
        /// the reference changes. With skipKeys true, a null reference leaves DrugFormID as it is
        /// instead of clearing it.
        /// </summary>
        private void FixupDrugForm(DrugForm previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            // The Contains test keeps the removal from repeating when the old DrugForm's
            // collection no longer holds this object.
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (DrugForm != null)
            {
                // Guarded to avoid adding this object twice to the same collection.
                if (!DrugForm.OrderDrugs.Contains(this))
                {
                    DrugForm.OrderDrugs.Add(this);
                }
                // Copying the key back through the setter finds a matching DrugForm, so the
                // reference is kept and only the key changes.
                DrugFormID = DrugForm.DrugFormID;
            }
            else if (!skipKeys)
            {
                DrugFormID = null;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original equals the new reference, the change has been undone, so
                // the entry is removed. Example: A becomes B and A is recorded, then B becomes A,
                // and the entry for A is dropped.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugForm")
                    && ChangeTracker.OriginalValues["DrugForm"] == DrugForm)
                {
                    ChangeTracker.OriginalValues.Remove("DrugForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugForm", previousValue);
                }
                // Linking to a tracked object starts tracking on the newly referenced DrugForm
                // too, so edits across the graph are recorded.
                if (DrugForm != null && !DrugForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugForm.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same fixup as FixupDrugForm, applied to DrugInterval, DrugIntervalID and the interval's
        /// OrderDrugs collection.
        /// </summary>
        private void FixupDrugInterval(DrugInterval previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (DrugInterval != null)
            {
                if (!DrugInterval.OrderDrugs.Contains(this))
                {
                    DrugInterval.OrderDrugs.Add(this);
                }
                DrugIntervalID = DrugInterval.DrugIntervalID;
            }
            else if (!skipKeys)
            {
                // Setting DrugInterval to null clears the key as well, unless skipKeys was passed
                // as true.
                DrugIntervalID = null;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugInterval")
                    && ChangeTracker.OriginalValues["DrugInterval"] == DrugInterval)
                {
                    ChangeTracker.OriginalValues.Remove("DrugInterval");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugInterval", previousValue);
                }
                if (DrugInterval != null && !DrugInterval.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugInterval.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same fixup as FixupDrugForm, applied to DrugRoute, DrugRouteID and the route's
        /// OrderDrugs collection.
        /// </summary>
        private void FixupDrugRoute(DrugRoute previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (DrugRoute != null)
            {
                if (!DrugRoute.OrderDrugs.Contains(this))
                {
                    DrugRoute.OrderDrugs.Add(this);
                }
                DrugRouteID = DrugRoute.DrugRouteID;
            }
            else if (!skipKeys)
            {
                DrugRouteID = null;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugRoute")
                    && ChangeTracker.OriginalValues["DrugRoute"] == DrugRoute)
                {
                    ChangeTracker.OriginalValues.Remove("DrugRoute");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugRoute", previousValue);
                }
                if (DrugRoute != null && !DrugRoute.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugRoute.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same fixup as FixupDrugForm, applied to DrugUnit, DrugUnitID and the unit's OrderDrugs
        /// collection.
        /// </summary>
        private void FixupDrugUnit(DrugUnit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (DrugUnit != null)
            {
                if (!DrugUnit.OrderDrugs.Contains(this))
                {
                    DrugUnit.OrderDrugs.Add(this);
                }
                DrugUnitID = DrugUnit.DrugUnitID;
            }
            else if (!skipKeys)
            {
                DrugUnitID = null;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugUnit")
                    && ChangeTracker.OriginalValues["DrugUnit"] == DrugUnit)
                {
                    ChangeTracker.OriginalValues.Remove("DrugUnit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugUnit", previousValue);
                }
                if (DrugUnit != null && !DrugUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugUnit.StartTracking();
                }
            }
        }

        /// <summary>
        /// Has no skipKeys option and no key-clearing branch. OrderID is an int, so setting Order
        /// to null keeps the last OrderID, for example 12, rather than clearing it.
        /// </summary>
        private void FixupOrder(Order previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (Order != null)
            {
                if (!Order.OrderDrugs.Contains(this))
                {
                    Order.OrderDrugs.Add(this);
                }
                // The key setter sees Order.OrderID equal to the new value, so it keeps the
                // reference it was just given.
                OrderID = Order.OrderID;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Order")
                    && ChangeTracker.OriginalValues["Order"] == Order)
                {
                    ChangeTracker.OriginalValues.Remove("Order");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Order", previousValue);
                }
                // Attaching to a tracked OrderDrug pulls the Order into tracking.
                if (Order != null && !Order.ChangeTracker.ChangeTrackingEnabled)
                {
                    Order.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same shape as FixupOrder. DrugID is a long and keeps its value when Drug is set to null.
        /// </summary>
        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.OrderDrugs.Contains(this))
            {
                previousValue.OrderDrugs.Remove(this);
            }
            
            if (Drug != null)
            {
                if (!Drug.OrderDrugs.Contains(this))
                {
                    Drug.OrderDrugs.Add(this);
                }
                DrugID = Drug.DrugID;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Drug")
                    && ChangeTracker.OriginalValues["Drug"] == Drug)
                {
                    ChangeTracker.OriginalValues.Remove("Drug");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Drug", previousValue);
                }
                if (Drug != null && !Drug.ChangeTracker.ChangeTrackingEnabled)
                {
                    Drug.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Handler for the OrderDrugIntervals collection. It keeps each child's OrderDrug reference
        /// in step with membership and records the adds and removes on this object's tracker.
        /// </summary>
        private void FixupOrderDrugIntervals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            // Each added item is pointed at this object. If it belonged to another OrderDrug,
            // setting its reference here moves it.
            if (e.NewItems != null)
            {
                foreach (OrderDrugInterval item in e.NewItems)
                {
                    item.OrderDrug = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child joining a tracked parent starts tracking first, so the addition
                        // and the child's own later edits are both recorded.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderDrugIntervals", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (OrderDrugInterval item in e.OldItems)
                {
                    // The reference is cleared only if the item still points here. If it has
                    // already been assigned to another OrderDrug, that newer link is left intact.
                    if (ReferenceEquals(item.OrderDrug, this))
                    {
                        item.OrderDrug = null;
                    }
                    // The removal is recorded only while tracking is on. Untracked removals leave
                    // the tracker's collection records untouched.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugIntervals", item);
                    }
                }
            }
        }

    }
}
