namespace RaltaZo
{
    #region Entities
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Patient))]
    public class Pt_Accounts : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Pt_AccountID
        {
            get
            {
                return _pt_AccountID;
            }
            set
            {
                if (_pt_AccountID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Pt_AccountID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_AccountID = value;
                    OnPropertyChanged("Pt_AccountID");
                }
            }
        }
        private int _pt_AccountID;
    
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
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        private string _email;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }
        private string _password;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Salt
        {
            get
            {
                return _salt;
            }
            set
            {
                if (_salt != value)
                {
                    _salt = value;
                    OnPropertyChanged("Salt");
                }
            }
        }
        private string _salt;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastPasswordChanged
        {
            get
            {
                return _lastPasswordChanged;
            }
            set
            {
                if (_lastPasswordChanged != value)
                {
                    _lastPasswordChanged = value;
                    OnPropertyChanged("LastPasswordChanged");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _lastPasswordChanged;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequirePasswordChange
        {
            get
            {
                return _requirePasswordChange;
            }
            set
            {
                if (_requirePasswordChange != value)
                {
                    _requirePasswordChange = value;
                    OnPropertyChanged("RequirePasswordChange");
                }
            }
        }
        private bool _requirePasswordChange;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Expiration
        {
            get
            {
                return _expiration;
            }
            set
            {
                if (_expiration != value)
                {
                    _expiration = value;
                    OnPropertyChanged("Expiration");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _expiration;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string VerifyCode
        {
            get
            {
                return _verifyCode;
            }
            set
            {
                if (_verifyCode != value)
                {
                    _verifyCode = value;
                    OnPropertyChanged("VerifyCode");
                }
            }
        }
        private string _verifyCode;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastIP
        {
            get
            {
                return _lastIP;
            }
            set
            {
                if (_lastIP != value)
                {
                    _lastIP = value;
                    OnPropertyChanged("LastIP");
                }
            }
        }
        private string _lastIP;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastLogin
        {
            get
            {
                return _lastLogin;
            }
            set
            {
                if (_lastLogin != value)
                {
                    _lastLogin = value;
                    OnPropertyChanged("LastLogin");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _lastLogin;
    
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
        public Patient Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!object.ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;

        #endregion

        #region ChangeTracking
        
        #region INotifyPropertyChanged
        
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
        
        #region ChangeTracking Methods
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker { 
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
        private global::RaltaZo.ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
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

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// This method is called when the item is deleted
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
        }

        #endregion
        
        #region Association Fixup
        
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.Pt_Accounts.Contains(this))
            {
                previousValue.Pt_Accounts.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Accounts.Contains(this))
                {
                    Patient.Pt_Accounts.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient") 
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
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

        #endregion

        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PatientVisit))]
    public class PatientType : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PatientTypeID
        {
            get
            {
                return _patientTypeID;
            }
            set
            {
                if (_patientTypeID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'PatientTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _patientTypeID = value;
                    OnPropertyChanged("PatientTypeID");
                }
            }
        }
        private int _patientTypeID;
    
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
        public string CodeSource
        {
            get
            {
                return _codeSource;
            }
            set
            {
                if (_codeSource != value)
                {
                    _codeSource = value;
                    OnPropertyChanged("CodeSource");
                }
            }
        }
        private string _codeSource;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ForeignCode
        {
            get
            {
                return _foreignCode;
            }
            set
            {
                if (_foreignCode != value)
                {
                    _foreignCode = value;
                    OnPropertyChanged("ForeignCode");
                }
            }
        }
        private string _foreignCode;
    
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

        public TrackableCollection<PatientVisit> PatientVisits
        {
            get
            {
                if (_patientVisits == null)
                {
                    _patientVisits = new TrackableCollection<PatientVisit>();
                    _patientVisits.CollectionChanged += FixupPatientVisits;
                }
                return _patientVisits;
            }
            set
            {
                if (!object.ReferenceEquals(_patientVisits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged -= FixupPatientVisits;
                    }
                    _patientVisits = value;
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged += FixupPatientVisits;
                    }
                    OnNavigationPropertyChanged("PatientVisits");
                }
            }
        }
        private TrackableCollection<PatientVisit> _patientVisits;

        #endregion

        #region ChangeTracking
        
        #region INotifyPropertyChanged
        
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
        
        #region ChangeTracking Methods
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker { 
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
        private global::RaltaZo.ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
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

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// This method is called when the item is deleted
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            PatientVisits.Clear();
        }

        #endregion
        
        #region Association Fixup
        
        private void FixupPatientVisits(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (PatientVisit item in e.NewItems)
                {
                    item.PatientType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientVisits", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (PatientVisit item in e.OldItems)
                {
                    if (ReferenceEquals(item.PatientType, this))
                    {
                        item.PatientType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientVisits", item);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class OutMessage : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OutMessageID
        {
            get
            {
                return _outMessageID;
            }
            set
            {
                if (_outMessageID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'OutMessageID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _outMessageID = value;
                    OnPropertyChanged("OutMessageID");
                }
            }
        }
        private int _outMessageID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private string _type;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Created
        {
            get
            {
                return _created;
            }
            set
            {
                if (_created != value)
                {
                    _created = value;
                    OnPropertyChanged("Created");
                }
            }
        }
        private global::System.DateTime _created;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Sent
        {
            get
            {
                return _sent;
            }
            set
            {
                if (_sent != value)
                {
                    _sent = value;
                    OnPropertyChanged("Sent");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _sent;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Destination
        {
            get
            {
                return _destination;
            }
            set
            {
                if (_destination != value)
                {
                    _destination = value;
                    OnPropertyChanged("Destination");
                }
            }
        }
        private string _destination;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }
        private string _text;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ReturnMessage
        {
            get
            {
                return _returnMessage;
            }
            set
            {
                if (_returnMessage != value)
                {
                    _returnMessage = value;
                    OnPropertyChanged("ReturnMessage");
                }
            }
        }
        private string _returnMessage;
    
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
        #region ChangeTracking
        
        #region INotifyPropertyChanged
        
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
        
        #region ChangeTracking Methods
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::RaltaZo.ObjectChangeTracker ChangeTracker { 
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
        private global::RaltaZo.ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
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

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// This method is called when the item is deleted
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
        #endregion
    }

    #endregion
}
