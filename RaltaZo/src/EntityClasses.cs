/*
 * Models two related records, Order and MaritalStatu, as data-contract objects that keep both ends
 * of their associations in step and report edits to a per-object ObjectChangeTracker. Every scalar
 * setter ignores an unchanged value, stores the new one and calls OnPropertyChanged. That method
 * marks the tracker Modified unless it is Added or Deleted, then raises PropertyChanged. Each
 * collection navigation property is created on first read and wired to a fixup handler: added
 * items are pointed back at the owner, removed ones are detached, and while tracking is enabled
 * each addition or removal is recorded. The deserialization callbacks set IsDeserializing for the
 * length of the load so fixups stay idle, then switch tracking on. A tracker moving to Deleted
 * clears the object's navigation properties.
 */
namespace RaltaZo
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderSets_Orders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderIndication))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderProperty))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Pt_Orders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderDrug))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.OrderType))]
    public class Order : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// OrderID is the key: once tracking is enabled it may change only while the tracker's
        /// state is Added, and any other state throws InvalidOperationException. Assigning the
        /// value it already holds skips the check, so that case never throws.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrderID
        {
            get
            {
                return _orderID;
            }
            set
            {
                if (_orderID != value)
                {
                    // An untracked order accepts any new key, and so does a tracked one in Added
                    // state; every other tracked state is refused.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property '" + "OrderID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // A key change counts as a scalar edit, so OnPropertyChanged moves any state
                    // other than Added or Deleted to Modified.
                    _orderID = value;
                    OnPropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;
    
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
    
        /// <summary>
        /// OrderTypeID is the ID side of the OrderType reference, and this setter keeps the two
        /// from disagreeing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrderTypeID
        {
            get
            {
                return _orderTypeID;
            }
            set
            {
                if (_orderTypeID != value)
                {
                    // The value before the edit goes to RecordOriginalValue ahead of the
                    // assignment, so the tracker receives the old ID rather than the new one.
                    this.ChangeTracker.RecordOriginalValue("OrderTypeID", _orderTypeID);
                    // While deserializing, the reference is left alone, so restoring OrderTypeID
                    // cannot null an OrderType that was already restored.
                    if (!IsDeserializing)
                    {
                        // Example: OrderType has OrderTypeID 3 and OrderTypeID is set to 5. The
                        // reference no longer matches and is nulled, and that assignment runs
                        // FixupOrderType, which removes this order from the old type's Orders.
                        // Setting 3 instead leaves the reference in place.
                        if (this.OrderType != null && this.OrderType.OrderTypeID != value)
                        {
                            this.OrderType = null;
                        }
                    }
                    // When the change comes from FixupOrderType copying OrderType.OrderTypeID, the
                    // IDs already match at the check above, so the reference survives and the two
                    // setters do not undo each other.
                    _orderTypeID = value;
                    OnPropertyChanged("OrderTypeID");
                }
            }
        }
        private int _orderTypeID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultSig
        {
            get
            {
                return _defaultSig;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RequireIndication
        {
            get
            {
                return _requireIndication;
            }
            set
            {
                if (_requireIndication != value)
                {
                    _requireIndication = value;
                    OnPropertyChanged("RequireIndication");
                }
            }
        }
        private int _requireIndication;
    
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
        /// Created on first read, so callers never get null. The getter attaches FixupOrderDrugs,
        /// so adding items to or removing them from the returned collection fixes up their Order
        /// side.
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
                // Reassigning the same instance does nothing. Swapping in another collection
                // throws InvalidOperationException once tracking is enabled, so it only works on
                // an untracked order.
                if (!global::System.Object.ReferenceEquals(_orderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to the
                    // discarded collection no longer touch this order. Items already in the
                    // assigned collection get no fixup; only later additions and removals reach
                    // FixupOrderDrugs. Null is accepted, and the next read then creates an empty
                    // collection.
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged -= FixupOrderDrugs;
                    }
                    _orderDrugs = value;
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged += FixupOrderDrugs;
                    }
                    // Only PropertyChanged is raised; swapping a collection leaves the tracker
                    // state as it was.
                    OnNavigationPropertyChanged("OrderDrugs");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.OrderDrug> _orderDrugs;
    
        /// <summary>
        /// Same lazy creation and swap rules as OrderDrugs, with FixupOrderIndications attached as
        /// the handler.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.OrderIndication> OrderIndications
        {
            get
            {
                if (_orderIndications == null)
                {
                    _orderIndications = new global::RaltaZo.TrackableCollection<global::RaltaZo.OrderIndication>();
                    _orderIndications.CollectionChanged += FixupOrderIndications;
                }
                return _orderIndications;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_orderIndications, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderIndications != null)
                    {
                        _orderIndications.CollectionChanged -= FixupOrderIndications;
                    }
                    _orderIndications = value;
                    if (_orderIndications != null)
                    {
                        _orderIndications.CollectionChanged += FixupOrderIndications;
                    }
                    OnNavigationPropertyChanged("OrderIndications");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.OrderIndication> _orderIndications;
    
        /// <summary>
        /// Same pattern again, with FixupOrderProperties as the handler.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.OrderProperty> OrderProperties
        {
            get
            {
                if (_orderProperties == null)
                {
                    _orderProperties = new global::RaltaZo.TrackableCollection<global::RaltaZo.OrderProperty>();
                    _orderProperties.CollectionChanged += FixupOrderProperties;
                }
                return _orderProperties;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_orderProperties, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderProperties != null)
                    {
                        _orderProperties.CollectionChanged -= FixupOrderProperties;
                    }
                    _orderProperties = value;
                    if (_orderProperties != null)
                    {
                        _orderProperties.CollectionChanged += FixupOrderProperties;
                    }
                    OnNavigationPropertyChanged("OrderProperties");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.OrderProperty> _orderProperties;
    
        /// <summary>
        /// OrderType is the single-valued end of an association whose other end is
        /// OrderType.Orders. The setter leaves the rest of the work to FixupOrderType.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.OrderType OrderType
        {
            get
            {
                return _orderType;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_orderType, value))
                {
                    // The old reference is kept before the field is overwritten, so FixupOrderType
                    // can remove this order from its Orders. The field is assigned first, so the
                    // fixup reads the new value. Assigning the same instance skips all of this.
                    var previousValue = _orderType;
                    _orderType = value;
                    FixupOrderType(previousValue);
                    OnNavigationPropertyChanged("OrderType");
                }
            }
        }
        private global::RaltaZo.OrderType _orderType;
    
        /// <summary>
        /// OrderSets_Orders and Pt_Orders below follow the same pattern, and their items are
        /// pointed back at this order through their Order property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.OrderSets_Orders> OrderSets_Orders
        {
            get
            {
                if (_orderSets_Orders == null)
                {
                    _orderSets_Orders = new global::RaltaZo.TrackableCollection<global::RaltaZo.OrderSets_Orders>();
                    _orderSets_Orders.CollectionChanged += FixupOrderSets_Orders;
                }
                return _orderSets_Orders;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_orderSets_Orders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderSets_Orders != null)
                    {
                        _orderSets_Orders.CollectionChanged -= FixupOrderSets_Orders;
                    }
                    _orderSets_Orders = value;
                    if (_orderSets_Orders != null)
                    {
                        _orderSets_Orders.CollectionChanged += FixupOrderSets_Orders;
                    }
                    OnNavigationPropertyChanged("OrderSets_Orders");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.OrderSets_Orders> _orderSets_Orders;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders> Pt_Orders
        {
            get
            {
                if (_pt_Orders == null)
                {
                    _pt_Orders = new global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders>();
                    _pt_Orders.CollectionChanged += FixupPt_Orders;
                }
                return _pt_Orders;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_pt_Orders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged -= FixupPt_Orders;
                    }
                    _pt_Orders = value;
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged += FixupPt_Orders;
                    }
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Pt_Orders> _pt_Orders;

        #endregion

        #region ChangeTracking
    
        #region Change Tracking Helpers
        /// <summary>
        /// Called by every scalar setter after its field changes. Added and Deleted are kept, so an
        /// edit never turns a new or deleted object into a merely modified one; every other state
        /// becomes Modified. Reading ChangeTracker here creates a tracker if none exists, and the
        /// state is set whether or not tracking is enabled.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Navigation changes raise PropertyChanged without touching the tracker state. Reference
        /// and collection changes are recorded through the fixup methods instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }    
        #endregion
    
        /// <summary>
        /// Implemented explicitly, so subscribers reach PropertyChanged only through an
        /// INotifyPropertyChanged reference. Add and remove forward to the private event, which the
        /// two change helpers raise only when it has handlers.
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
    
        /// <summary>
        /// The tracker is a data member, so its state travels with the order when it is serialized.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first read, so ChangeTracker never returns null, and the
                // Deleted handler is attached at that moment.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                        _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Assigning a tracker moves the ObjectStateChanging subscription from the old tracker
            // to the new one, so only the current tracker's move to Deleted clears navigation
            // properties. Assigning null detaches the handler, and the next read creates a fresh
            // tracker.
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
        /// Only a state change to Deleted has an effect here: it clears every navigation property
        /// of this order, so a deleted order no longer holds related objects.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only by the two deserialization callbacks. While it is true, every fixup method
        /// returns at once and the OrderTypeID setter leaves OrderType alone.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Invoked by the data-contract serializer before members are read, so property setters
        /// that run during the load skip association fixup.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Invoked after the members are read. Fixups resume and tracking is switched on, so a
        /// deserialized order starts out tracked. If a tracker arrived with the data, that tracker
        /// is the one enabled; otherwise the getter creates one.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clears the five collections and sets OrderType to null. The null goes through the
        /// setter, so FixupOrderType removes this order from the former type's Orders.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            OrderDrugs.Clear();
            OrderIndications.Clear();
            OrderProperties.Clear();
            OrderType = null;
            OrderSets_Orders.Clear();
            Pt_Orders.Clear();
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps OrderType, OrderTypeID, the other side's Orders collection and the tracker's
        /// original values consistent after OrderType changes. The whole method is skipped during
        /// deserialization.
        /// </summary>
        private void FixupOrderType(OrderType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            // The Contains checks keep this order from being removed when absent or added twice,
            // even when the other side has already made the change.
            if (previousValue != null && previousValue.Orders.Contains(this))
            {
                previousValue.Orders.Remove(this);
            }
            if (OrderType != null)
            {
                if (!OrderType.Orders.Contains(this))
                {
                    OrderType.Orders.Add(this);
                }
                // Copies the key through the OrderTypeID setter, which keeps the reference because
                // the IDs now match. Setting OrderType to null leaves OrderTypeID at its old
                // value.
                OrderTypeID = OrderType.OrderTypeID;
            }
            // Original values are kept only while this order is tracked.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: an order with type A is moved to B, so previousValue A is passed to
                // RecordOriginalValue. If it is later moved back to A while the stored OrderType
                // entry is A, the entry is removed because the reference again equals it. Any
                // other change records the previous reference.
                if (ChangeTracker.OriginalValues.ContainsKey("OrderType") && (ChangeTracker.OriginalValues["OrderType"] == this.OrderType))
                {
                    ChangeTracker.OriginalValues.Remove("OrderType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OrderType", previousValue);
                }
                // A newly referenced type that is not yet tracked starts tracking, so its changes
                // are recorded alongside this order's.
                if (OrderType != null && !OrderType.ChangeTracker.ChangeTrackingEnabled)
                {
                    OrderType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs on every change to OrderDrugs. Each added item is pointed at this order. When this
        /// order is tracked, an untracked item is made tracked and the addition is recorded under
        /// OrderDrugs. NewItems and OldItems may each be null and are checked before looping.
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
                    item.Order = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The item starts tracking before the addition is recorded, so both sides
                        // of the link are tracked together.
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
                    // A removed item loses its Order reference only if that reference still points
                    // here. An item already moved to another order keeps its new owner.
                    if (ReferenceEquals(item.Order, this))
                    {
                        item.Order = null;
                    }
                    // The removal is recorded even when the item's reference was left alone, since
                    // it did leave this collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugs", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupOrderDrugs: OrderIndication items get this order through their Order
        /// property, and while tracking is on, additions and removals are recorded under
        /// OrderIndications.
        /// </summary>
        private void FixupOrderIndications(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (OrderIndication item in e.NewItems)
                {
                    item.Order = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderIndications", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrderIndication item in e.OldItems)
                {
                    if (ReferenceEquals(item.Order, this))
                    {
                        item.Order = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderIndications", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for OrderProperty items, recorded under OrderProperties. The ReferenceEquals
        /// check again protects items already reassigned elsewhere.
        /// </summary>
        private void FixupOrderProperties(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (OrderProperty item in e.NewItems)
                {
                    item.Order = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderProperties", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrderProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.Order, this))
                    {
                        item.Order = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderProperties", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for OrderSets_Orders items, recorded under OrderSets_Orders. Untracked items
        /// added to a tracked order begin tracking.
        /// </summary>
        private void FixupOrderSets_Orders(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (OrderSets_Orders item in e.NewItems)
                {
                    item.Order = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderSets_Orders", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrderSets_Orders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Order, this))
                    {
                        item.Order = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderSets_Orders", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Pt_Orders items, recorded under Pt_Orders. Nothing runs while
        /// IsDeserializing is true, so items restored during a load are not recorded as additions.
        /// </summary>
        private void FixupPt_Orders(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_Orders item in e.NewItems)
                {
                    item.Order = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Orders", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Orders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Order, this))
                    {
                        item.Order = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders", item);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::RaltaZo.Patient))]
    public class MaritalStatu : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// MaritalStatusID is the key of a MaritalStatu and follows the OrderID rule: when tracking
        /// is enabled, a change outside the Added state throws InvalidOperationException. The
        /// record's only navigation property is Patients, and each Patient points back through its
        /// MaritalStatu property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MaritalStatusID
        {
            get
            {
                return _maritalStatusID;
            }
            set
            {
                if (_maritalStatusID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property '" + "MaritalStatusID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _maritalStatusID = value;
                    OnPropertyChanged("MaritalStatusID");
                }
            }
        }
        private int _maritalStatusID;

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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // SortOrder is nullable, so the static Equals comparison is used, and it treats
                // two nulls as equal. Null to null raises nothing, while null to 3 or 3 to null
                // counts as a change and runs OnPropertyChanged.
                if ((global::System.Nullable<int>.Equals(_sortOrder, value) != true))
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private global::System.Nullable<int> _sortOrder;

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
        /// Created on first read with FixupPatients attached. Replacing it throws once tracking is
        /// enabled, and items already in an assigned collection get no fixup.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.TrackableCollection<global::RaltaZo.Patient> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new global::RaltaZo.TrackableCollection<global::RaltaZo.Patient>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!global::System.Object.ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private global::RaltaZo.TrackableCollection<global::RaltaZo.Patient> _patients;

        #endregion

        #region ChangeTracking

        #region Change Tracking Helpers
        /// <summary>
        /// A MaritalStatu in Added or Deleted state keeps that state after a scalar edit; any other
        /// state becomes Modified before PropertyChanged is raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raising the event here leaves the state alone; changes to Patients are recorded by
        /// FixupPatients.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// The event is reachable only through INotifyPropertyChanged, and it forwards
        /// subscriptions to the private _propertyChanged event.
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

        /// <summary>
        /// The tracker is a data member created on first read. Assigning another tracker moves the
        /// Deleted handler to it, and assigning null leaves the next read to create a fresh one.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// A state change to Deleted clears Patients; other states are ignored.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the two deserialization callbacks, and while it is true FixupPatients
        /// returns without doing anything.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// After the load, fixup resumes and tracking is switched on, so a deserialized
        /// MaritalStatu starts out tracked.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Patients is the only navigation property, so it is the only one cleared when the record
        /// is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
        }
        #endregion

        #region Association Fixup

        /// <summary>
        /// Each added Patient gets this record through its MaritalStatu property. When this record
        /// is tracked, an untracked patient is made tracked and the addition is recorded under
        /// Patients. Removed patients are handled below.
        /// </summary>
        private void FixupPatients(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Patient item in e.NewItems)
                {
                    item.MaritalStatu = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient item in e.OldItems)
                {
                    // A removed patient is detached only if it still points here, so a patient
                    // already moved to another MaritalStatu keeps that link. The removal is
                    // recorded whenever tracking is on.
                    if (ReferenceEquals(item.MaritalStatu, this))
                    {
                        item.MaritalStatu = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
        #endregion
    }

    #endregion
    
}
