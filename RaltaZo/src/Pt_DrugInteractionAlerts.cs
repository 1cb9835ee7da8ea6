namespace RaltaZo
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Drug))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(User))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Patient))]
    public class Pt_DrugInteractionAlerts : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Pt_DrugInteractionAlertID
        {
            get
            {
                return _Pt_DrugInteractionAlertID;
            }
            set
            {
                if (_Pt_DrugInteractionAlertID != value)
                {
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new global::System.InvalidOperationException("The property \'Pt_DrugInteractionAlertID\' is part of the object\'s key and " +
                                "cannot be changed. Changes to key properties can only be made when the object" +
                                " is not being tracked or is in the Added state.");
                    }
                    _Pt_DrugInteractionAlertID = value;
                    OnPropertyChanged("Pt_DrugInteractionAlertID");
                }
            }
        }
        private int _Pt_DrugInteractionAlertID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientGUID
        {
            get
            {
                return _PatientGUID;
            }
            set
            {
                if (_PatientGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientGUID", _PatientGUID);
                    if (!IsDeserializing)
                    {
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _PatientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _PatientGUID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                if (_UserID != value)
                {
                    ChangeTracker.RecordOriginalValue("UserID", _UserID);
                    if (!IsDeserializing)
                    {
                        if (this.User != null && this.User.UserID != value)
                        {
                            this.User = null;
                        }
                    }
                    _UserID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        private int _UserID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DrugID
        {
            get
            {
                return _DrugID;
            }
            set
            {
                if (_DrugID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugID", _DrugID);
                    if (!IsDeserializing)
                    {
                        if (this.Drug != null && this.Drug.DrugID != value)
                        {
                            this.Drug = null;
                        }
                    }
                    _DrugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _DrugID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _Description;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> AlertLevel
        {
            get
            {
                return _AlertLevel;
            }
            set
            {
                if (_AlertLevel != value)
                {
                    _AlertLevel = value;
                    OnPropertyChanged("AlertLevel");
                }
            }
        }
        private global::System.Nullable<int> _AlertLevel;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AlertSeverity
        {
            get
            {
                return _AlertSeverity;
            }
            set
            {
                if (_AlertSeverity != value)
                {
                    _AlertSeverity = value;
                    OnPropertyChanged("AlertSeverity");
                }
            }
        }
        private string _AlertSeverity;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                if (_ModifiedBy != value)
                {
                    _ModifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _ModifiedBy;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _LastModified;
            }
            set
            {
                if (_LastModified != value)
                {
                    _LastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _LastModified;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _StatusID;
            }
            set
            {
                if (_StatusID != value)
                {
                    _StatusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _StatusID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Patient Patient
        {
            get
            {
                return _Patient;
            }
            set
            {
                if (!ReferenceEquals(_Patient, value))
                {
                    var previousValue = _Patient;
                    _Patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _Patient;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Drug Drug
        {
            get
            {
                return _Drug;
            }
            set
            {
                if (!ReferenceEquals(_Drug, value))
                {
                    var previousValue = _Drug;
                    _Drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _Drug;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public User User
        {
            get
            {
                return _User;
            }
            set
            {
                if (!ReferenceEquals(_User, value))
                {
                    var previousValue = _User;
                    _User = value;
                    FixupUser(previousValue);
                    OnNavigationPropertyChanged("User");
                }
            }
        }
        private User _User;

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {

            if ((ChangeTracker.State != ObjectState.Added) && (ChangeTracker.State != ObjectState.Deleted))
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

        private ObjectChangeTracker _changeTracker;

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
            Patient = null;
            Drug = null;
            User = null;
        }

        #endregion

        #region Associations

        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_DrugInteractionAlerts.Contains(this))
            {
                previousValue.Pt_DrugInteractionAlerts.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_DrugInteractionAlerts.Contains(this))
                {
                    Patient.Pt_DrugInteractionAlerts.Add(this);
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
    
        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_DrugInteractionAlerts.Contains(this))
            {
                previousValue.Pt_DrugInteractionAlerts.Remove(this);
            }
    
            if (Drug != null)
            {
                if (!Drug.Pt_DrugInteractionAlerts.Contains(this))
                {
                    Drug.Pt_DrugInteractionAlerts.Add(this);
                }
                if (DrugID != Drug.DrugID)
                {
                    DrugID = Drug.DrugID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Drug")
                    && (ChangeTracker.OriginalValues["Drug"] == Drug))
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
    
        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_DrugInteractionAlerts.Contains(this))
            {
                previousValue.Pt_DrugInteractionAlerts.Remove(this);
            }
    
            if (User != null)
            {
                if (!User.Pt_DrugInteractionAlerts.Contains(this))
                {
                    User.Pt_DrugInteractionAlerts.Add(this);
                }
                if (UserID != User.UserID)
                {
                    UserID = User.UserID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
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

        #endregion

    }
}
