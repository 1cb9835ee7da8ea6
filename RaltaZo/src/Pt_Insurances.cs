/*
 * Defines a patient insurance record that keeps its scalar foreign keys and its object references
 * to an insurance, a patient, two state codes and a visit in step, and reports every change to a
 * change tracker. Setting a key scalar drops a reference that no longer matches it, while setting
 * a reference runs a fixup method that moves this record between the related objects' collections,
 * copies the related key back and records the prior reference as an original value. Scalar changes
 * mark the record Modified through OnPropertyChanged, and a transition to Deleted clears all
 * references. While the DataContract serializer is filling the object, IsDeserializing suppresses
 * the fixups, and once deserialization finishes tracking is switched on.
 */
namespace RaltaZo
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the serializer write shared objects once and refer to them
    /// afterwards, so the cycles between this record and the collections of its related objects can
    /// round-trip; the KnownType list names the types reachable through the navigation properties.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Insurance))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(USStateCode))]
    [KnownType(typeof(PatientVisit))]
    public class Pt_Insurances : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private System.Guid _insuranceGUID;
        private System.Guid _patientGUID;

        [DataMember()]
        public System.Guid InsuranceGUID
        {
            get
            {
                return _insuranceGUID;
            }
            set
            {
                if (_insuranceGUID != value)
                {
                    // Once tracking is on, InsuranceGUID may change only while the record is
                    // Added, i.e. before it exists in the store; in any other tracked state the
                    // setter throws and the field keeps its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'InsuranceGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _insuranceGUID = value;
                    OnPropertyChanged("InsuranceGUID");
                }
            }
        }
    
        [DataMember()]
        public System.Guid PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            set
            {
                if (_patientGUID != value)
                {
                    // The old key is recorded before anything else, so the tracker keeps the value
                    // the store still holds even if clearing Patient below triggers further
                    // changes.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // During deserialization the key and the Patient reference may arrive in
                    // either order, so a mismatch there is not treated as a change of target.
                    if (!IsDeserializing)
                    {
                        // A key that no longer matches the loaded Patient makes that reference
                        // stale; setting it to null runs FixupPatient, which removes this record
                        // from the old patient's collection.
                        if (Patient != null && Patient.PatientGUID != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
    
        private int? _insuranceID;
        [DataMember()]
        public Nullable<int> InsuranceID
        {
            get
            {
                return _insuranceID;
            }
            set
            {
                if (_insuranceID != value)
                {
                    // Worked case: _insuranceID is 5, Insurance.InsuranceID is 5, and 7 is
                    // assigned. Insurance is set to null, FixupInsurance clears the key to null
                    // through this same setter (raising one change for null), then control returns
                    // here and the field becomes 7, raising a second change.
                    ChangeTracker.RecordOriginalValue("InsuranceID", _insuranceID);
                    if (!IsDeserializing)
                    {
                        if (Insurance != null && Insurance.InsuranceID != value)
                        {
                            Insurance = null;
                        }
                    }
                    _insuranceID = value;
                    OnPropertyChanged("InsuranceID");
                }
            }
        }
    
        private int? _insurancePlanID;
        [DataMember()]
        public Nullable<int> InsurancePlanID
        {
            get
            {
                return _insurancePlanID;
            }
            set
            {
                // Columns without a related reference follow a simpler pattern: compare, store,
                // then OnPropertyChanged, which both raises the event and marks the record
                // Modified; no original value is recorded here.
                if (_insurancePlanID != value)
                {
                    _insurancePlanID = value;
                    OnPropertyChanged("InsurancePlanID");
                }
            }
        }
    
        private int? _insuranceCompanyID;
        [DataMember()]
        public Nullable<int> InsuranceCompanyID
        {
            get
            {
                return _insuranceCompanyID;
            }
            set
            {
                if (_insuranceCompanyID != value)
                {
                    _insuranceCompanyID = value;
                    OnPropertyChanged("InsuranceCompanyID");
                }
            }
        }
    
        private string _insCompanyName;
        [DataMember()]
        public string InsCompanyName
        {
            get
            {
                return _insCompanyName;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string held in a
                // different instance raises no change.
                if (_insCompanyName != value)
                {
                    _insCompanyName = value;
                    OnPropertyChanged("InsCompanyName");
                }
            }
        }
    
        private string _insAddressLine1;
        [DataMember()]
        public string InsAddressLine1
        {
            get
            {
                return _insAddressLine1;
            }
            set
            {
                if (_insAddressLine1 != value)
                {
                    _insAddressLine1 = value;
                    OnPropertyChanged("InsAddressLine1");
                }
            }
        }
    
        private string _insAddressLine2;
        [DataMember()]
        public string InsAddressLine2
        {
            get
            {
                return _insAddressLine2;
            }
            set
            {
                if (_insAddressLine2 != value)
                {
                    _insAddressLine2 = value;
                    OnPropertyChanged("InsAddressLine2");
                }
            }
        }
    
        private string _insCity;
        [DataMember()]
        public string InsCity
        {
            get
            {
                return _insCity;
            }
            set
            {
                if (_insCity != value)
                {
                    _insCity = value;
                    OnPropertyChanged("InsCity");
                }
            }
        }
    
        private int? _insStateID;
        [DataMember()]
        public Nullable<int> InsStateID
        {
            get
            {
                return _insStateID;
            }
            set
            {
                if (_insStateID != value)
                {
                    // InsStateID is the key behind the USStateCode reference, whose state record
                    // lists this record in its Pt_Insurances collection.
                    ChangeTracker.RecordOriginalValue("InsStateID", _insStateID);
                    if (!IsDeserializing)
                    {
                        if (USStateCode != null && USStateCode.USStateID != value)
                        {
                            USStateCode = null;
                        }
                    }
                    _insStateID = value;
                    OnPropertyChanged("InsStateID");
                }
            }
        }
    
        private string _insZIP;
        [DataMember()]
        public string InsZIP
        {
            get
            {
                return _insZIP;
            }
            set
            {
                if (_insZIP != value)
                {
                    _insZIP = value;
                    OnPropertyChanged("InsZIP");
                }
            }
        }
    
        private string _insCoPhoneNumber;
        [DataMember()]
        public string InsCoPhoneNumber
        {
            get
            {
                return _insCoPhoneNumber;
            }
            set
            {
                if (_insCoPhoneNumber != value)
                {
                    _insCoPhoneNumber = value;
                    OnPropertyChanged("InsCoPhoneNumber");
                }
            }
        }
    
        private string _groupNumber;
        [DataMember()]
        public string GroupNumber
        {
            get
            {
                return _groupNumber;
            }
            set
            {
                if (_groupNumber != value)
                {
                    _groupNumber = value;
                    OnPropertyChanged("GroupNumber");
                }
            }
        }
    
        private string _groupName;
        [DataMember()]
        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    OnPropertyChanged("GroupName");
                }
            }
        }
    
        private int? _groupEmpID;
        [DataMember()]
        public Nullable<int> GroupEmpID
        {
            get
            {
                return _groupEmpID;
            }
            set
            {
                if (_groupEmpID != value)
                {
                    _groupEmpID = value;
                    OnPropertyChanged("GroupEmpID");
                }
            }
        }
    
        private string _groupEmpName;
        [DataMember()]
        public string GroupEmpName
        {
            get
            {
                return _groupEmpName;
            }
            set
            {
                if (_groupEmpName != value)
                {
                    _groupEmpName = value;
                    OnPropertyChanged("GroupEmpName");
                }
            }
        }
    
        private Nullable<System.DateTime> _effectiveDate;
        [DataMember()]
        public Nullable<System.DateTime> EffectiveDate
        {
            get
            {
                return _effectiveDate;
            }
            set
            {
                if (_effectiveDate != value)
                {
                    _effectiveDate = value;
                    OnPropertyChanged("EffectiveDate");
                }
            }
        }
    
        private Nullable<System.DateTime> _expirationDate;
        [DataMember()]
        public Nullable<System.DateTime> ExpirationDate
        {
            get
            {
                return _expirationDate;
            }
            set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    OnPropertyChanged("ExpirationDate");
                }
            }
        }
    
        private int? _planTypeID;
        [DataMember()]
        public Nullable<int> PlanTypeID
        {
            get
            {
                return _planTypeID;
            }
            set
            {
                if (_planTypeID != value)
                {
                    _planTypeID = value;
                    OnPropertyChanged("PlanTypeID");
                }
            }
        }
    
        private string _subscriber;
        [DataMember()]
        public string Subscriber
        {
            get
            {
                return _subscriber;
            }
            set
            {
                if (_subscriber != value)
                {
                    _subscriber = value;
                    OnPropertyChanged("Subscriber");
                }
            }
        }
    
        private int? _subscriberRelationshipID;
        [DataMember()]
        public Nullable<int> SubscriberRelationshipID
        {
            get
            {
                return _subscriberRelationshipID;
            }
            set
            {
                if (_subscriberRelationshipID != value)
                {
                    _subscriberRelationshipID = value;
                    OnPropertyChanged("SubscriberRelationshipID");
                }
            }
        }
    
        private string _subscriberRelationshipDesc;
        [DataMember()]
        public string SubscriberRelationshipDesc
        {
            get
            {
                return _subscriberRelationshipDesc;
            }
            set
            {
                if (_subscriberRelationshipDesc != value)
                {
                    _subscriberRelationshipDesc = value;
                    OnPropertyChanged("SubscriberRelationshipDesc");
                }
            }
        }
    
        private Nullable<System.DateTime> _subscriberDOB;
        [DataMember()]
        public Nullable<System.DateTime> SubscriberDOB
        {
            get
            {
                return _subscriberDOB;
            }
            set
            {
                if (_subscriberDOB != value)
                {
                    _subscriberDOB = value;
                    OnPropertyChanged("SubscriberDOB");
                }
            }
        }
    
        private string _subscriberAddressLine1;
        [DataMember()]
        public string SubscriberAddressLine1
        {
            get
            {
                return _subscriberAddressLine1;
            }
            set
            {
                if (_subscriberAddressLine1 != value)
                {
                    _subscriberAddressLine1 = value;
                    OnPropertyChanged("SubscriberAddressLine1");
                }
            }
        }
    
        private string _subscriberAddressLine2;
        [DataMember()]
        public string SubscriberAddressLine2
        {
            get
            {
                return _subscriberAddressLine2;
            }
            set
            {
                if (_subscriberAddressLine2 != value)
                {
                    _subscriberAddressLine2 = value;
                    OnPropertyChanged("SubscriberAddressLine2");
                }
            }
        }
    
        private string _subscriberCity;
        [DataMember()]
        public string SubscriberCity
        {
            get
            {
                return _subscriberCity;
            }
            set
            {
                if (_subscriberCity != value)
                {
                    _subscriberCity = value;
                    OnPropertyChanged("SubscriberCity");
                }
            }
        }
    
        private int? _subscriberStateID;
        [DataMember()]
        public Nullable<int> SubscriberStateID
        {
            get
            {
                return _subscriberStateID;
            }
            set
            {
                if (_subscriberStateID != value)
                {
                    // SubscriberStateID is the key behind USStateCode1; the matching state record
                    // holds this record in its Pt_Insurances1 collection rather than
                    // Pt_Insurances.
                    ChangeTracker.RecordOriginalValue("SubscriberStateID", _subscriberStateID);
                    if (!IsDeserializing)
                    {
                        if (USStateCode1 != null && USStateCode1.USStateID != value)
                        {
                            USStateCode1 = null;
                        }
                    }
                    _subscriberStateID = value;
                    OnPropertyChanged("SubscriberStateID");
                }
            }
        }
    
        private string _subscriberZIP;
        [DataMember()]
        public string SubscriberZIP
        {
            get
            {
                return _subscriberZIP;
            }
            set
            {
                if (_subscriberZIP != value)
                {
                    _subscriberZIP = value;
                    OnPropertyChanged("SubscriberZIP");
                }
            }
        }
    
        private string _subscriberSSN;
        [DataMember()]
        public string SubscriberSSN
        {
            get
            {
                return _subscriberSSN;
            }
            set
            {
                if (_subscriberSSN != value)
                {
                    _subscriberSSN = value;
                    OnPropertyChanged("SubscriberSSN");
                }
            }
        }
    
        private string _employer;
        [DataMember()]
        public string Employer
        {
            get
            {
                return _employer;
            }
            set
            {
                if (_employer != value)
                {
                    _employer = value;
                    OnPropertyChanged("Employer");
                }
            }
        }
    
        private Nullable<System.DateTime> _verificationDateTime;
        [DataMember()]
        public Nullable<System.DateTime> VerificationDateTime
        {
            get
            {
                return _verificationDateTime;
            }
            set
            {
                if (_verificationDateTime != value)
                {
                    _verificationDateTime = value;
                    OnPropertyChanged("VerificationDateTime");
                }
            }
        }
    
        private string _verificationBy;
        [DataMember()]
        public string VerificationBy
        {
            get
            {
                return _verificationBy;
            }
            set
            {
                if (_verificationBy != value)
                {
                    _verificationBy = value;
                    OnPropertyChanged("VerificationBy");
                }
            }
        }
    
        private string _policyNumber;
        [DataMember()]
        public string PolicyNumber
        {
            get
            {
                return _policyNumber;
            }
            set
            {
                if (_policyNumber != value)
                {
                    _policyNumber = value;
                    OnPropertyChanged("PolicyNumber");
                }
            }
        }
    
        private Nullable<decimal> _deductible;
        [DataMember()]
        public Nullable<decimal> Deductible
        {
            get
            {
                return _deductible;
            }
            set
            {
                if (_deductible != value)
                {
                    _deductible = value;
                    OnPropertyChanged("Deductible");
                }
            }
        }
    
        private string _authCode;
        [DataMember()]
        public string AuthCode
        {
            get
            {
                return _authCode;
            }
            set
            {
                if (_authCode != value)
                {
                    _authCode = value;
                    OnPropertyChanged("AuthCode");
                }
            }
        }
    
        private int _insOrder;
        [DataMember()]
        public int InsOrder
        {
            get
            {
                return _insOrder;
            }
            set
            {
                if (_insOrder != value)
                {
                    _insOrder = value;
                    OnPropertyChanged("InsOrder");
                }
            }
        }
    
        private string _comment;
        [DataMember()]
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
    
        private string _modifiedBy;
        [DataMember()]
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
    
        private System.DateTime _lastModified;
        [DataMember()]
        public System.DateTime LastModified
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
    
        private int _statusID;
        [DataMember()]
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
    
        private Nullable<System.Guid> _patientVisitGUID;
        [DataMember()]
        public Nullable<System.Guid> PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // Because the key is nullable, assigning null while PatientVisit is loaded
                    // makes the lifted comparison below true, so the visit reference is dropped as
                    // well.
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

        #region Navigation Properties
    
        private Insurance _insurance;
        [DataMember()]
        public Insurance Insurance
        {
            get
            {
                return _insurance;
            }
            set
            {
                // ReferenceEquals means reassigning the same instance does nothing, while a
                // different instance is treated as a new target even if it holds the same data.
                if(!ReferenceEquals(_insurance, value))
                {
                    // The field is written before the fixup runs because the fixup reads the
                    // property to find the new target and needs the previous value passed in to
                    // detach from the old one.
                    var previousValue = _insurance;
                    _insurance = value;
                    FixupInsurance(previousValue);
                    // Navigation changes only raise the event here; the record becomes Modified
                    // through the key setter called inside the fixup, not through this call.
                    OnNavigationPropertyChanged("Insurance");
                }
            }
        }
    
        private Patient _patient;
        [DataMember()]
        public Patient Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if(!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
    
        private USStateCode _uSStateCode;
        [DataMember()]
        public USStateCode USStateCode
        {
            get
            {
                return _uSStateCode;
            }
            set
            {
                if(!ReferenceEquals(_uSStateCode, value))
                {
                    var previousValue = _uSStateCode;
                    _uSStateCode = value;
                    FixupUSStateCode(previousValue);
                    OnNavigationPropertyChanged("USStateCode");
                }
            }
        }
    
        private USStateCode _uSStateCode1;
        [DataMember()]
        public USStateCode USStateCode1
        {
            get
            {
                return _uSStateCode1;
            }
            set
            {
                if(!ReferenceEquals(_uSStateCode1, value))
                {
                    var previousValue = _uSStateCode1;
                    _uSStateCode1 = value;
                    FixupUSStateCode1(previousValue);
                    OnNavigationPropertyChanged("USStateCode1");
                }
            }
        }
    
        private PatientVisit _patientVisit;
        [DataMember()]
        public PatientVisit PatientVisit
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                if(!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }

        #endregion

        #region ChangeTracking
        /// <summary>
        /// Added and Deleted are kept as they are, so a new record stays an insert and a deleted
        /// one stays a delete; any other state, Unchanged included, becomes Modified on the first
        /// scalar change.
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
        /// Unlike OnPropertyChanged, this leaves the tracker state untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The event is implemented explicitly, so subscribers must go through the
        /// INotifyPropertyChanged interface; handlers are kept in the private _propertyChanged
        /// field.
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is created lazily on first read, so every setter that touches ChangeTracker
        /// can rely on a non-null instance unless null was assigned explicitly.
        /// </summary>
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get 
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    // The handler is attached once at creation so that a later move to Deleted
                    // clears the navigation properties.
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the old tracker keeps a replaced tracker from still clearing
                // this record's references when its own state changes.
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
        /// Clearing references on deletion runs each fixup, which removes this record from the
        /// collections of the insurance, patient, state codes and visit.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the two serializer callbacks below; the key setters and all fixups
        /// consult it to leave the graph as the serializer builds it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is turned on only after the whole object is filled, so values set by the
            // serializer are not recorded as changes; from then on InsuranceGUID is locked unless
            // the record is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment goes through its property setter, so every reference runs its fixup and
        /// the nullable keys InsuranceID, InsStateID, SubscriberStateID and PatientVisitGUID are
        /// set to null as well.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Insurance = null;
            Patient = null;
            USStateCode = null;
            USStateCode1 = null;
            PatientVisit = null;
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the Insurance link consistent after the reference has changed:
        /// detach from the old insurance, attach to the new one, copy its key, and record the old
        /// reference for the tracker; skipKeys lets a caller keep InsuranceID when the reference
        /// becomes null.
        /// </summary>
        private void FixupInsurance(Insurance previousValue, bool skipKeys = false)
        {
            // While deserializing, the serializer restores both the reference and the collection
            // contents itself, so adding here would duplicate entries.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make detaching and attaching idempotent, so a collection that
            // already reflects the change is left as is.
            if (previousValue != null && previousValue.Pt_Insurances.Contains(this))
            {
                previousValue.Pt_Insurances.Remove(this);
            }
    
            if (Insurance != null)
            {
                if (!Insurance.Pt_Insurances.Contains(this))
                {
                    Insurance.Pt_Insurances.Add(this);
                }
                // The reference is already assigned, so the InsuranceID setter finds the IDs equal
                // and does not clear Insurance again, which avoids a loop between the two setters.
                InsuranceID = Insurance.InsuranceID;
            } 
            else if (!skipKeys)
            {
                // Clearing the key through its setter records the old ID and marks the record
                // Modified.
                InsuranceID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference returns to the value stored as original, the stored entry is
                // removed because nothing has changed; for example, with A recorded as original,
                // changing to B and back to A drops the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Insurance")
                    && ChangeTracker.OriginalValues["Insurance"] == Insurance)
                {
                    ChangeTracker.OriginalValues.Remove("Insurance");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Insurance", previousValue);
                }
                // Attaching an untracked insurance starts tracking on it too, so changes spread
                // through the graph along with this record.
                if (Insurance != null && !Insurance.ChangeTracker.ChangeTrackingEnabled)
                {
                    Insurance.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same sequence as FixupInsurance, except that when Patient becomes null PatientGUID keeps
        /// its value, since a Guid cannot hold null and there is no skipKeys parameter.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Insurances.Contains(this))
            {
                previousValue.Pt_Insurances.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Insurances.Contains(this))
                {
                    Patient.Pt_Insurances.Add(this);
                }
                // Copying the key makes a detached record take the new patient's GUID; the
                // PatientGUID setter sees a match and leaves Patient in place.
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
        /// Links the insurer's state: this record goes in USStateCode.Pt_Insurances and its ID is
        /// copied into InsStateID.
        /// </summary>
        private void FixupUSStateCode(USStateCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Insurances.Contains(this))
            {
                previousValue.Pt_Insurances.Remove(this);
            }
    
            if (USStateCode != null)
            {
                if (!USStateCode.Pt_Insurances.Contains(this))
                {
                    USStateCode.Pt_Insurances.Add(this);
                }
                InsStateID = USStateCode.USStateID;
            } 
            else if (!skipKeys)
            {
                InsStateID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("USStateCode")
                    && ChangeTracker.OriginalValues["USStateCode"] == USStateCode)
                {
                    ChangeTracker.OriginalValues.Remove("USStateCode");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("USStateCode", previousValue);
                }
                if (USStateCode != null && !USStateCode.ChangeTracker.ChangeTrackingEnabled)
                {
                    USStateCode.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Links the subscriber's state through the second collection, Pt_Insurances1, and copies
        /// the ID into SubscriberStateID, so one state record can hold this record in both
        /// collections at once.
        /// </summary>
        private void FixupUSStateCode1(USStateCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Insurances1.Contains(this))
            {
                previousValue.Pt_Insurances1.Remove(this);
            }
    
            if (USStateCode1 != null)
            {
                if (!USStateCode1.Pt_Insurances1.Contains(this))
                {
                    USStateCode1.Pt_Insurances1.Add(this);
                }
                SubscriberStateID = USStateCode1.USStateID;
            } 
            else if (!skipKeys)
            {
                SubscriberStateID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("USStateCode1")
                    && ChangeTracker.OriginalValues["USStateCode1"] == USStateCode1)
                {
                    ChangeTracker.OriginalValues.Remove("USStateCode1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("USStateCode1", previousValue);
                }
                if (USStateCode1 != null && !USStateCode1.ChangeTracker.ChangeTrackingEnabled)
                {
                    USStateCode1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same sequence for the visit; clearing the reference sets the nullable PatientVisitGUID
        /// to null unless skipKeys is true.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Insurances.Contains(this))
            {
                previousValue.Pt_Insurances.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Insurances.Contains(this))
                {
                    PatientVisit.Pt_Insurances.Add(this);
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
    }
}
