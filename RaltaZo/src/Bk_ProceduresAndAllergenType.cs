#pragma warning disable 1591

namespace RaltaZo
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Bk_Procedure_Diagnoses)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Booking)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Staff)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Bk_Procedure_Codings))]
    public class Bk_Procedures: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Bk_ProcedureGUID
        {
            get
            {
                return _bk_ProcedureGUID;
            }
            set
            {
                if (_bk_ProcedureGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Bk_ProcedureGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _bk_ProcedureGUID = value;
                    OnPropertyChanged("Bk_ProcedureGUID");
                }
            }
        }
        private global::System.Guid _bk_ProcedureGUID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid BookingGUID
        {
            get
            {
                return _bookingGUID;
            }
            set
            {
                if (_bookingGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("BookingGUID", _bookingGUID);
                    if (!IsDeserializing)
                    {
                        if (Booking != null && Booking.BookingGUID != value)
                        {
                            Booking = null;
                        }
                    }
                    _bookingGUID = value;
                    OnPropertyChanged("BookingGUID");
                }
            }
        }
        private global::System.Guid _bookingGUID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PrimaryMDID
        {
            get
            {
                return _primaryMDID;
            }
            set
            {
                if (_primaryMDID != value)
                {
                    ChangeTracker.RecordOriginalValue("PrimaryMDID", _primaryMDID);
                    if (!IsDeserializing)
                    {
                        if (Staff != null && Staff.StaffID != value)
                        {
                            Staff = null;
                        }
                    }
                    _primaryMDID = value;
                    OnPropertyChanged("PrimaryMDID");
                }
            }
        }
        private int _primaryMDID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> FirstAssist
        {
            get
            {
                return _firstAssist;
            }
            set
            {
                if (_firstAssist != value)
                {
                    ChangeTracker.RecordOriginalValue("FirstAssist", _firstAssist);
                    if (!IsDeserializing)
                    {
                        if (Staff1 != null && Staff1.StaffID != value)
                        {
                            Staff1 = null;
                        }
                    }
                    _firstAssist = value;
                    OnPropertyChanged("FirstAssist");
                }
            }
        }
        private global::System.Nullable<int> _firstAssist;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SecondAssist
        {
            get
            {
                return _secondAssist;
            }
            set
            {
                if (_secondAssist != value)
                {
                    ChangeTracker.RecordOriginalValue("SecondAssist", _secondAssist);
                    if (!IsDeserializing)
                    {
                        if (Staff2 != null && Staff2.StaffID != value)
                        {
                            Staff2 = null;
                        }
                    }
                    _secondAssist = value;
                    OnPropertyChanged("SecondAssist");
                }
            }
        }
        private global::System.Nullable<int> _secondAssist;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Bk_Procedure_Codings> Bk_Procedure_Codings
        {
            get
            {
                if (_bk_Procedure_Codings == null)
                {
                    _bk_Procedure_Codings = new TrackableCollection<Bk_Procedure_Codings>();
                    _bk_Procedure_Codings.CollectionChanged += FixupBk_Procedure_Codings;
                }
                return _bk_Procedure_Codings;
            }
            set
            {
                if (!ReferenceEquals(_bk_Procedure_Codings, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_bk_Procedure_Codings != null)
                    {
                        _bk_Procedure_Codings.CollectionChanged -= FixupBk_Procedure_Codings;
                    }
                    _bk_Procedure_Codings = value;
                    if (_bk_Procedure_Codings != null)
                    {
                        _bk_Procedure_Codings.CollectionChanged += FixupBk_Procedure_Codings;
                    }
                    OnNavigationPropertyChanged("Bk_Procedure_Codings");
                }
            }
        }
        private TrackableCollection<Bk_Procedure_Codings> _bk_Procedure_Codings;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Bk_Procedure_Diagnoses> Bk_Procedure_Diagnoses
        {
            get
            {
                if (_bk_Procedure_Diagnoses == null)
                {
                    _bk_Procedure_Diagnoses = new TrackableCollection<Bk_Procedure_Diagnoses>();
                    _bk_Procedure_Diagnoses.CollectionChanged += FixupBk_Procedure_Diagnoses;
                }
                return _bk_Procedure_Diagnoses;
            }
            set
            {
                if (!ReferenceEquals(_bk_Procedure_Diagnoses, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_bk_Procedure_Diagnoses != null)
                    {
                        _bk_Procedure_Diagnoses.CollectionChanged -= FixupBk_Procedure_Diagnoses;
                    }
                    _bk_Procedure_Diagnoses = value;
                    if (_bk_Procedure_Diagnoses != null)
                    {
                        _bk_Procedure_Diagnoses.CollectionChanged += FixupBk_Procedure_Diagnoses;
                    }
                    OnNavigationPropertyChanged("Bk_Procedure_Diagnoses");
                }
            }
        }
        private TrackableCollection<Bk_Procedure_Diagnoses> _bk_Procedure_Diagnoses;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Booking Booking
        {
            get
            {
                return _booking;
            }
            set
            {
                if (!ReferenceEquals(_booking, value))
                {
                    var previousValue = _booking;
                    _booking = value;
                    FixupBooking(previousValue);
                    OnNavigationPropertyChanged("Booking");
                }
            }
        }
        private Booking _booking;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Staff Staff
        {
            get
            {
                return _staff;
            }
            set
            {
                if (!ReferenceEquals(_staff, value))
                {
                    var previousValue = _staff;
                    _staff = value;
                    FixupStaff(previousValue);
                    OnNavigationPropertyChanged("Staff");
                }
            }
        }
        private Staff _staff;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Staff Staff1
        {
            get
            {
                return _staff1;
            }
            set
            {
                if (!ReferenceEquals(_staff1, value))
                {
                    var previousValue = _staff1;
                    _staff1 = value;
                    FixupStaff1(previousValue);
                    OnNavigationPropertyChanged("Staff1");
                }
            }
        }
        private Staff _staff1;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Staff Staff2
        {
            get
            {
                return _staff2;
            }
            set
            {
                if (!ReferenceEquals(_staff2, value))
                {
                    var previousValue = _staff2;
                    _staff2 = value;
                    FixupStaff2(previousValue);
                    OnNavigationPropertyChanged("Staff2");
                }
            }
        }
        private Staff _staff2;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            global::System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            global::System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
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
    
        protected virtual void ClearNavigationProperties()
        {
            Bk_Procedure_Codings.Clear();
            Bk_Procedure_Diagnoses.Clear();
            Booking = null;
            Staff = null;
            Staff1 = null;
            Staff2 = null;
        }

        #endregion
        #region Association Fixup

        private void FixupBooking(Booking previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Bk_Procedures.Contains(this))
            {
                previousValue.Bk_Procedures.Remove(this);
            }
    
            if (Booking != null)
            {
                if (!Booking.Bk_Procedures.Contains(this))
                {
                    Booking.Bk_Procedures.Add(this);
                }
                if (BookingGUID != Booking.BookingGUID)
                {
                    BookingGUID = Booking.BookingGUID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Booking")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Booking"], Booking)))
                {
                    ChangeTracker.OriginalValues.Remove("Booking");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Booking", previousValue);
                }
                if (Booking != null && !Booking.ChangeTracker.ChangeTrackingEnabled)
                {
                    Booking.StartTracking();
                }
            }
        }
    
        private void FixupStaff(Staff previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Bk_Procedures.Contains(this))
            {
                previousValue.Bk_Procedures.Remove(this);
            }
    
            if (Staff != null)
            {
                if (!Staff.Bk_Procedures.Contains(this))
                {
                    Staff.Bk_Procedures.Add(this);
                }
                if (PrimaryMDID != Staff.StaffID)
                {
                    PrimaryMDID = Staff.StaffID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Staff")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Staff"], Staff)))
                {
                    ChangeTracker.OriginalValues.Remove("Staff");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff", previousValue);
                }
                if (Staff != null && !Staff.ChangeTracker.ChangeTrackingEnabled)
                {
                    Staff.StartTracking();
                }
            }
        }
    
        private void FixupStaff1(Staff previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Bk_Procedures1.Contains(this))
            {
                previousValue.Bk_Procedures1.Remove(this);
            }
    
            if (Staff1 != null)
            {
                if (!Staff1.Bk_Procedures1.Contains(this))
                {
                    Staff1.Bk_Procedures1.Add(this);
                }
                FirstAssist = Staff1.StaffID;
            }
            else if (!skipKeys)
            {
                FirstAssist = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Staff1")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Staff1"], Staff1)))
                {
                    ChangeTracker.OriginalValues.Remove("Staff1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff1", previousValue);
                }
                if (Staff1 != null && !Staff1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Staff1.StartTracking();
                }
            }
        }
    
        private void FixupStaff2(Staff previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Bk_Procedures2.Contains(this))
            {
                previousValue.Bk_Procedures2.Remove(this);
            }
    
            if (Staff2 != null)
            {
                if (!Staff2.Bk_Procedures2.Contains(this))
                {
                    Staff2.Bk_Procedures2.Add(this);
                }
                SecondAssist = Staff2.StaffID;
            }
            else if (!skipKeys)
            {
                SecondAssist = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Staff2")
                    && (ReferenceEquals(ChangeTracker.OriginalValues["Staff2"], Staff2)))
                {
                    ChangeTracker.OriginalValues.Remove("Staff2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff2", previousValue);
                }
                if (Staff2 != null && !Staff2.ChangeTracker.ChangeTrackingEnabled)
                {
                    Staff2.StartTracking();
                }
            }
        }
    
        private void FixupBk_Procedure_Codings(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Bk_Procedure_Codings item in e.NewItems)
                {
                    item.Bk_Procedures = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Bk_Procedure_Codings", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Bk_Procedure_Codings item in e.OldItems)
                {
                    if (ReferenceEquals(item.Bk_Procedures, this))
                    {
                        item.Bk_Procedures = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Bk_Procedure_Codings", item);
                    }
                }
            }
        }
    
        private void FixupBk_Procedure_Diagnoses(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Bk_Procedure_Diagnoses item in e.NewItems)
                {
                    item.Bk_Procedures = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Bk_Procedure_Diagnoses", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Bk_Procedure_Diagnoses item in e.OldItems)
                {
                    if (ReferenceEquals(item.Bk_Procedures, this))
                    {
                        item.Bk_Procedures = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Bk_Procedure_Diagnoses", item);
                    }
                }
            }
        }

        #endregion

    }
}
namespace RaltaZo
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Allergen))]
    public class AllergenType: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AllergenTypeID
        {
            get
            {
                return _allergenTypeID;
            }
            set
            {
                if (_allergenTypeID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'AllergenTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _allergenTypeID = value;
                    OnPropertyChanged("AllergenTypeID");
                }
            }
        }
        private int _allergenTypeID;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Allergen> Allergens
        {
            get
            {
                if (_allergens == null)
                {
                    _allergens = new TrackableCollection<Allergen>();
                    _allergens.CollectionChanged += FixupAllergens;
                }
                return _allergens;
            }
            set
            {
                if (!ReferenceEquals(_allergens, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_allergens != null)
                    {
                        _allergens.CollectionChanged -= FixupAllergens;
                    }
                    _allergens = value;
                    if (_allergens != null)
                    {
                        _allergens.CollectionChanged += FixupAllergens;
                    }
                    OnNavigationPropertyChanged("Allergens");
                }
            }
        }
        private TrackableCollection<Allergen> _allergens;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            global::System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            global::System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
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
    
        protected virtual void ClearNavigationProperties()
        {
            Allergens.Clear();
        }

        #endregion
        #region Association Fixup

        private void FixupAllergens(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Allergen item in e.NewItems)
                {
                    item.AllergenType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Allergens", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Allergen item in e.OldItems)
                {
                    if (ReferenceEquals(item.AllergenType, this))
                    {
                        item.AllergenType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Allergens", item);
                    }
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
