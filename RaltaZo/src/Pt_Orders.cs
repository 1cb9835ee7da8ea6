namespace RaltaZo
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PatientVisit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_Order_Properties))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(OrderUrgencyType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Patient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(OrderSet))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_OrderDrugs))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(User))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Order))]
    public class Pt_Orders: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_OrderGUID
        {
            get
            {
                return _pt_OrderGUID;
            }
            set
            {
                if (_pt_OrderGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Pt_OrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_OrderGUID = value;
                    OnPropertyChanged("Pt_OrderGUID");
                }
            }
        }
        private global::System.Guid _pt_OrderGUID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            set
            {
                if (_patientGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _patientGUID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            set
            {
                if (_patientVisitGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
                            this.PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _patientVisitGUID;
    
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
                    ChangeTracker.RecordOriginalValue("OrderID", _orderID);
                    if (!IsDeserializing)
                    {
                        if (this.Order != null && this.Order.OrderID != value)
                        {
                            this.Order = null;
                        }
                    }
                    _orderID = value;
                    OnPropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing)
                    {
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> OrderSetID
        {
            get
            {
                return _orderSetID;
            }
            set
            {
                if (_orderSetID != value)
                {
                    ChangeTracker.RecordOriginalValue("OrderSetID", _orderSetID);
                    if (!IsDeserializing)
                    {
                        if (this.OrderSet != null && this.OrderSet.OrderSetID != value)
                        {
                            this.OrderSet = null;
                        }
                    }
                    _orderSetID = value;
                    OnPropertyChanged("OrderSetID");
                }
            }
        }
        private global::System.Nullable<int> _orderSetID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime OrderStart
        {
            get
            {
                return _orderStart;
            }
            set
            {
                if (_orderStart != value)
                {
                    _orderStart = value;
                    OnPropertyChanged("OrderStart");
                }
            }
        }
        private global::System.DateTime _orderStart;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime OrderStop
        {
            get
            {
                return _orderStop;
            }
            set
            {
                if (_orderStop != value)
                {
                    _orderStop = value;
                    OnPropertyChanged("OrderStop");
                }
            }
        }
        private global::System.DateTime _orderStop;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrderUrgencyTypeID
        {
            get
            {
                return _orderUrgencyTypeID;
            }
            set
            {
                if (_orderUrgencyTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("OrderUrgencyTypeID", _orderUrgencyTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.OrderUrgencyType != null && this.OrderUrgencyType.OrderUrgencyTypeID != value)
                        {
                            this.OrderUrgencyType = null;
                        }
                    }
                    _orderUrgencyTypeID = value;
                    OnPropertyChanged("OrderUrgencyTypeID");
                }
            }
        }
        private int _orderUrgencyTypeID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Instructions
        {
            get
            {
                return _instructions;
            }
            set
            {
                if (_instructions != value)
                {
                    _instructions = value;
                    OnPropertyChanged("Instructions");
                }
            }
        }
        private string _instructions;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Indication
        {
            get
            {
                return _indication;
            }
            set
            {
                if (_indication != value)
                {
                    _indication = value;
                    OnPropertyChanged("Indication");
                }
            }
        }
        private string _indication;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOverride
        {
            get
            {
                return _isOverride;
            }
            set
            {
                if (_isOverride != value)
                {
                    _isOverride = value;
                    OnPropertyChanged("IsOverride");
                }
            }
        }
        private bool _isOverride;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OverrideReason
        {
            get
            {
                return _overrideReason;
            }
            set
            {
                if (_overrideReason != value)
                {
                    _overrideReason = value;
                    OnPropertyChanged("OverrideReason");
                }
            }
        }
        private string _overrideReason;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChoiceNumber
        {
            get
            {
                return _choiceNumber;
            }
            set
            {
                if (_choiceNumber != value)
                {
                    _choiceNumber = value;
                    OnPropertyChanged("ChoiceNumber");
                }
            }
        }
        private int _choiceNumber;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SignedBy
        {
            get
            {
                return _signedBy;
            }
            set
            {
                if (_signedBy != value)
                {
                    ChangeTracker.RecordOriginalValue("SignedBy", _signedBy);
                    if (!IsDeserializing)
                    {
                        if (this.User1 != null && this.User1.UserID != value)
                        {
                            this.User1 = null;
                        }
                    }
                    _signedBy = value;
                    OnPropertyChanged("SignedBy");
                }
            }
        }
        private global::System.Nullable<int> _signedBy;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private string _comment;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeleteComment
        {
            get
            {
                return _deleteComment;
            }
            set
            {
                if (_deleteComment != value)
                {
                    _deleteComment = value;
                    OnPropertyChanged("DeleteComment");
                }
            }
        }
        private string _deleteComment;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PRN
        {
            get
            {
                return _pRN;
            }
            set
            {
                if (_pRN != value)
                {
                    _pRN = value;
                    OnPropertyChanged("PRN");
                }
            }
        }
        private string _pRN;

        #endregion

        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Order Order
        {
            get
            {
                return _order;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OrderSet OrderSet
        {
            get
            {
                return _orderSet;
            }
            set
            {
                if (!ReferenceEquals(_orderSet, value))
                {
                    var previousValue = _orderSet;
                    _orderSet = value;
                    FixupOrderSet(previousValue);
                    OnNavigationPropertyChanged("OrderSet");
                }
            }
        }
        private OrderSet _orderSet;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OrderUrgencyType OrderUrgencyType
        {
            get
            {
                return _orderUrgencyType;
            }
            set
            {
                if (!ReferenceEquals(_orderUrgencyType, value))
                {
                    var previousValue = _orderUrgencyType;
                    _orderUrgencyType = value;
                    FixupOrderUrgencyType(previousValue);
                    OnNavigationPropertyChanged("OrderUrgencyType");
                }
            }
        }
        private OrderUrgencyType _orderUrgencyType;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Patient Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Order_Properties> Pt_Order_Properties
        {
            get
            {
                if (_pt_Order_Properties == null)
                {
                    _pt_Order_Properties = new TrackableCollection<Pt_Order_Properties>();
                    _pt_Order_Properties.CollectionChanged += FixupPt_Order_Properties;
                }
                return _pt_Order_Properties;
            }
            set
            {
                if (!ReferenceEquals(_pt_Order_Properties, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Order_Properties != null)
                    {
                        _pt_Order_Properties.CollectionChanged -= FixupPt_Order_Properties;
                    }
                    _pt_Order_Properties = value;
                    if (_pt_Order_Properties != null)
                    {
                        _pt_Order_Properties.CollectionChanged += FixupPt_Order_Properties;
                    }
                    OnNavigationPropertyChanged("Pt_Order_Properties");
                }
            }
        }
        private TrackableCollection<Pt_Order_Properties> _pt_Order_Properties;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Pt_OrderDrugs Pt_OrderDrugs
        {
            get
            {
                return _pt_OrderDrugs;
            }
            set
            {
                if (!ReferenceEquals(_pt_OrderDrugs, value))
                {
                    var previousValue = _pt_OrderDrugs;
                    _pt_OrderDrugs = value;
                    FixupPt_OrderDrugs(previousValue);
                    OnNavigationPropertyChanged("Pt_OrderDrugs");
                }
            }
        }
        private Pt_OrderDrugs _pt_OrderDrugs;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientVisit PatientVisit
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public User User
        {
            get
            {
                return _user;
            }
            set
            {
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public User User1
        {
            get
            {
                return _user1;
            }
            set
            {
                if (!ReferenceEquals(_user1, value))
                {
                    var previousValue = _user1;
                    _user1 = value;
                    FixupUser1(previousValue);
                    OnNavigationPropertyChanged("User1");
                }
            }
        }
        private User _user1;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Marks the entity as modified unless it is added or deleted, then raises PropertyChanged.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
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
        #endregion
        #region ChangeTracking
        /// <summary>
        /// The ObjectChangeTracker for this entity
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
        /// Handles the ObjectStateChanging event of the ChangeTracker.
        /// If the entity is set to Deleted, all of the navigation properties are cleared.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
        
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// This is used for cascade deletes
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Order = null;
            OrderSet = null;
            OrderUrgencyType = null;
            Patient = null;
            Pt_Order_Properties.Clear();
            Pt_OrderDrugs = null;
            PatientVisit = null;
            User = null;
            User1 = null;
        }

        #endregion

        #region Association Fixup
    
        private void FixupOrder(Order previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (Order != null)
            {
                if (!Order.Pt_Orders.Contains(this))
                {
                    Order.Pt_Orders.Add(this);
                }
                if (OrderID != Order.OrderID)
                {
                    OrderID = Order.OrderID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Order")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Order"], Order)))
                {
                    ChangeTracker.OriginalValues.Remove("Order");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Order", previousValue);
                }
                if (Order != null && !Order.ChangeTracker.ChangeTrackingEnabled)
                {
                    Order.StartTracking();
                }
            }
        }
    
        private void FixupOrderSet(OrderSet previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (OrderSet != null)
            {
                if (!OrderSet.Pt_Orders.Contains(this))
                {
                    OrderSet.Pt_Orders.Add(this);
                }
                OrderSetID = (global::System.Nullable<int>)OrderSet.OrderSetID;
            }
            else if (!skipKeys)
            {
                OrderSetID = default(global::System.Nullable<int>);
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OrderSet")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["OrderSet"], OrderSet)))
                {
                    ChangeTracker.OriginalValues.Remove("OrderSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OrderSet", previousValue);
                }
                if (OrderSet != null && !OrderSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    OrderSet.StartTracking();
                }
            }
        }
    
        private void FixupOrderUrgencyType(OrderUrgencyType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (OrderUrgencyType != null)
            {
                if (!OrderUrgencyType.Pt_Orders.Contains(this))
                {
                    OrderUrgencyType.Pt_Orders.Add(this);
                }
                if (OrderUrgencyTypeID != OrderUrgencyType.OrderUrgencyTypeID)
                {
                    OrderUrgencyTypeID = OrderUrgencyType.OrderUrgencyTypeID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OrderUrgencyType")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["OrderUrgencyType"], OrderUrgencyType)))
                {
                    ChangeTracker.OriginalValues.Remove("OrderUrgencyType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OrderUrgencyType", previousValue);
                }
                if (OrderUrgencyType != null && !OrderUrgencyType.ChangeTracker.ChangeTrackingEnabled)
                {
                    OrderUrgencyType.StartTracking();
                }
            }
        }
    
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Orders.Contains(this))
                {
                    Patient.Pt_Orders.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Patient"], Patient)))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        private void FixupPt_OrderDrugs(Pt_OrderDrugs previousValue)
        {
            if (previousValue != null)
            {
                 ChangeTracker.ObjectStateChanging -= previousValue.HandleCascadeDelete;
            }
            if (Pt_OrderDrugs != null)
            {
                 ChangeTracker.ObjectStateChanging += Pt_OrderDrugs.HandleCascadeDelete;
            }
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.Pt_Orders, this))
            {
                previousValue.Pt_Orders = null;
            }
    
            if (Pt_OrderDrugs != null)
            {
                Pt_OrderDrugs.Pt_Orders = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_OrderDrugs")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Pt_OrderDrugs"], Pt_OrderDrugs)))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_OrderDrugs");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_OrderDrugs", previousValue);
                    if (previousValue != null && previousValue.ChangeTracker.State != ObjectState.Added)
                    {
                        previousValue.MarkAsDeleted();
                    }
                }
                if (Pt_OrderDrugs != null && !Pt_OrderDrugs.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_OrderDrugs.StartTracking();
                }
            }
        }
    
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Orders.Contains(this))
                {
                    PatientVisit.Pt_Orders.Add(this);
                }
                PatientVisitGUID = (global::System.Nullable<global::System.Guid>)PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                PatientVisitGUID = default(global::System.Nullable<global::System.Guid>);
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["PatientVisit"], PatientVisit)))
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }
    
        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders.Contains(this))
            {
                previousValue.Pt_Orders.Remove(this);
            }
    
            if (User != null)
            {
                if (!User.Pt_Orders.Contains(this))
                {
                    User.Pt_Orders.Add(this);
                }
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["User"], User)))
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }
    
        private void FixupUser1(User previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Orders1.Contains(this))
            {
                previousValue.Pt_Orders1.Remove(this);
            }
    
            if (User1 != null)
            {
                if (!User1.Pt_Orders1.Contains(this))
                {
                    User1.Pt_Orders1.Add(this);
                }
                SignedBy = (global::System.Nullable<int>)User1.UserID;
            }
            else if (!skipKeys)
            {
                SignedBy = default(global::System.Nullable<int>);
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User1")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["User1"], User1)))
                {
                    ChangeTracker.OriginalValues.Remove("User1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User1", previousValue);
                }
                if (User1 != null && !User1.ChangeTracker.ChangeTrackingEnabled)
                {
                    User1.StartTracking();
                }
            }
        }
    
        private void FixupPt_Order_Properties(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_Order_Properties item in e.NewItems)
                {
                    item.Pt_Orders = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Order_Properties", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Order_Properties item in e.OldItems)
                {
                    if (ReferenceEquals(item.Pt_Orders, this))
                    {
                        item.Pt_Orders = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Order_Properties", item);
                    }
                }
            }
        }

        #endregion

    }
}
