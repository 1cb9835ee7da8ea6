#pragma warning disable 1591

namespace RaltaZo
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugInterval))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Patient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugRoute))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugUnit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PatientVisit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DrugForm))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Drug))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Pt_Medications: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        private global::System.Guid _pt_MedicationGUID;
        private global::System.Guid _patientGUID;
        private long _drugID;
        private global::System.Nullable<int> _drugFormID;
        private string _dose;
        private global::System.Nullable<int> _drugUnitID;
        private global::System.Nullable<int> _drugRouteID;
        private global::System.Nullable<int> _drugIntervalID;
        private string _pRN;
        private string _start;
        private string _stop;
        private string _last;
        private string _comment;
        private string _deleteComment;
        private string _modifiedBy;
        private global::System.DateTime _lastModified;
        private int _statusID;
        private global::System.Nullable<global::System.Guid> _patientVisitGUID;
    
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_MedicationGUID
        {
            get
            {
                return _pt_MedicationGUID;
            }
            set
            {
                if (_pt_MedicationGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Pt_MedicationGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_MedicationGUID = value;
                    OnPropertyChanged("Pt_MedicationGUID");
                }
            }
        }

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
                    if (!IsDeserializing && Patient != null && Patient.PatientGUID != value)
                    {
                        Patient = null;
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DrugID
        {
            get
            {
                return _drugID;
            }
            set
            {
                if (_drugID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugID", _drugID);
                    if (!IsDeserializing && Drug != null && Drug.DrugID != value)
                    {
                        Drug = null;
                    }
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DrugFormID
        {
            get
            {
                return _drugFormID;
            }
            set
            {
                if (_drugFormID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugFormID", _drugFormID);
                    if (!IsDeserializing)
                    {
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Dose
        {
            get
            {
                return _dose;
            }
            set
            {
                if (_dose != value)
                {
                    _dose = value;
                    OnPropertyChanged("Dose");
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DrugUnitID
        {
            get
            {
                return _drugUnitID;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DrugRouteID
        {
            get
            {
                return _drugRouteID;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DrugIntervalID
        {
            get
            {
                return _drugIntervalID;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Start
        {
            get
            {
                return _start;
            }
            set
            {
                if (_start != value)
                {
                    _start = value;
                    OnPropertyChanged("Start");
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Stop
        {
            get
            {
                return _stop;
            }
            set
            {
                if (_stop != value)
                {
                    _stop = value;
                    OnPropertyChanged("Stop");
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Last
        {
            get
            {
                return _last;
            }
            set
            {
                if (_last != value)
                {
                    _last = value;
                    OnPropertyChanged("Last");
                }
            }
        }
    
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
                        if (PatientVisit != null && PatientVisit.PatientVisitGUID != value)
                        {
                            PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DrugForm DrugForm
        {
            get
            {
                return _drugForm;
            }
            set
            {
                if (!object.ReferenceEquals(_drugForm, value))
                {
                    var previousValue = _drugForm;
                    _drugForm = value;
                    FixupDrugForm(previousValue);
                    OnNavigationPropertyChanged("DrugForm");
                }
            }
        }
        private DrugForm _drugForm;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DrugInterval DrugInterval
        {
            get
            {
                return _drugInterval;
            }
            set
            {
                if (!object.ReferenceEquals(_drugInterval, value))
                {
                    var previousValue = _drugInterval;
                    _drugInterval = value;
                    FixupDrugInterval(previousValue);
                    OnNavigationPropertyChanged("DrugInterval");
                }
            }
        }
        private DrugInterval _drugInterval;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DrugRoute DrugRoute
        {
            get
            {
                return _drugRoute;
            }
            set
            {
                if (!object.ReferenceEquals(_drugRoute, value))
                {
                    var previousValue = _drugRoute;
                    _drugRoute = value;
                    FixupDrugRoute(previousValue);
                    OnNavigationPropertyChanged("DrugRoute");
                }
            }
        }
        private DrugRoute _drugRoute;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DrugUnit DrugUnit
        {
            get
            {
                return _drugUnit;
            }
            set
            {
                if (!object.ReferenceEquals(_drugUnit, value))
                {
                    var previousValue = _drugUnit;
                    _drugUnit = value;
                    FixupDrugUnit(previousValue);
                    OnNavigationPropertyChanged("DrugUnit");
                }
            }
        }
        private DrugUnit _drugUnit;
    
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Drug Drug
        {
            get
            {
                return _drug;
            }
            set
            {
                if (!object.ReferenceEquals(_drug, value))
                {
                    var previousValue = _drug;
                    _drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _drug;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientVisit PatientVisit
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                if (!object.ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Occurs when a property value changes.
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
    
        /// <summary>
        /// A protected method called when a property is changed. If the current state is not Added or Deleted then the state is changed to Modified.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property.
        /// </param>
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
        /// A protected method called when a navigation property is changed.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property.
        /// </param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion
    
        #region ChangeTracking Methods
    
        /// <summary>
        /// The ChangeTracker property holds this instance's change tracker; it is created on first use
        /// and navigation properties are cleared when its state changes to Deleted.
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
        /// State change handling
        /// </summary>
        /// <param name="sender">
        /// ObjectChangeTracker
        /// </param>
        /// <param name="e">
        /// The <see cref="ObjectStateChangingEventArgs"/> instance containing the event data.
        /// </param>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        #endregion
    
        #region Complex Types
        #endregion

        #region Navigation Property Change Handling
    
        /// <summary>
        /// Gets a value indicating whether this instance is deserializing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is deserializing; otherwise, <c>false</c>.
        /// </value>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Called upon deserializing of the object.
        /// </summary>
        /// <param name="context">
        /// The streaming context.
        /// </param>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Called upon deserialized of the object.
        /// </summary>
        /// <param name="context">
        /// The streaming context.
        /// </param>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        /// <summary>
        /// Clear all of the relationship/navigation properties.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugForm = null;
            DrugInterval = null;
            DrugRoute = null;
            DrugUnit = null;
            Patient = null;
            Drug = null;
            PatientVisit = null;
        }
    
        /// <summary>
        /// This method is called when the target of the DrugForm navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related DrugForm instance.
        /// </param>
        /// <param name="skipKeys">
        /// A value indicating whether primitive key properties on this instance should be set.
        /// </param>
        private void FixupDrugForm(DrugForm previousValue, bool skipKeys=false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (DrugForm != null)
            {
                if (!DrugForm.Pt_Medications.Contains(this))
                {
                    DrugForm.Pt_Medications.Add(this);
                }
                DrugFormID = DrugForm.DrugFormID;
            }
            else if (!skipKeys)
            {
                DrugFormID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugForm")
                    && ChangeTracker.OriginalValues["DrugForm"] == DrugForm)
                {
                    ChangeTracker.OriginalValues.Remove("DrugForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugForm", previousValue);
                }
                if (DrugForm != null && !DrugForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugForm.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This method is called when the target of the DrugInterval navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related DrugInterval instance.
        /// </param>
        /// <param name="skipKeys">
        /// A value indicating whether primitive key properties on this instance should be set.
        /// </param>
        private void FixupDrugInterval(DrugInterval previousValue, bool skipKeys=false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (DrugInterval != null)
            {
                if (!DrugInterval.Pt_Medications.Contains(this))
                {
                    DrugInterval.Pt_Medications.Add(this);
                }
                DrugIntervalID = DrugInterval.DrugIntervalID;
            }
            else if (!skipKeys)
            {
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
        /// This method is called when the target of the DrugRoute navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related DrugRoute instance.
        /// </param>
        /// <param name="skipKeys">
        /// A value indicating whether primitive key properties on this instance should be set.
        /// </param>
        private void FixupDrugRoute(DrugRoute previousValue, bool skipKeys=false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (DrugRoute != null)
            {
                if (!DrugRoute.Pt_Medications.Contains(this))
                {
                    DrugRoute.Pt_Medications.Add(this);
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
        /// This method is called when the target of the DrugUnit navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related DrugUnit instance.
        /// </param>
        /// <param name="skipKeys">
        /// A value indicating whether primitive key properties on this instance should be set.
        /// </param>
        private void FixupDrugUnit(DrugUnit previousValue, bool skipKeys=false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (DrugUnit != null)
            {
                if (!DrugUnit.Pt_Medications.Contains(this))
                {
                    DrugUnit.Pt_Medications.Add(this);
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
        /// This method is called when the target of the Patient navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related Patient instance.
        /// </param>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (Patient != null)
            {
                if (!Patient.Pt_Medications.Contains(this))
                {
                    Patient.Pt_Medications.Add(this);
                }
                PatientGUID = Patient.PatientGUID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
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
    
        /// <summary>
        /// This method is called when the target of the Drug navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related Drug instance.
        /// </param>
        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (Drug != null)
            {
                if (!Drug.Pt_Medications.Contains(this))
                {
                    Drug.Pt_Medications.Add(this);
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
        /// This method is called when the target of the PatientVisit navigation property needs to be Fixed-up.
        /// </summary>
        /// <param name="previousValue">
        /// The previous related PatientVisit instance.
        /// </param>
        /// <param name="skipKeys">
        /// A value indicating whether primitive key properties on this instance should be set.
        /// </param>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys=false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.Pt_Medications.Contains(this))
            {
                previousValue.Pt_Medications.Remove(this);
            }
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Medications.Contains(this))
                {
                    PatientVisit.Pt_Medications.Add(this);
                }
                PatientVisitGUID = PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                PatientVisitGUID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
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

        #endregion

        #endregion

    }
}
