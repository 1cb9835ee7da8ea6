using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo {
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(Doc_RadiologyOrders))]
    [KnownType(typeof(Facility))]
    [KnownType(typeof(Pt_RadiologyResults))]
    public class Pt_RadiologyOrders : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.Guid Pt_RadiologyOrderGUID
        {
            get
            {
                return _pt_RadiologyOrderGUID;
            }
            set
            {
                if (_pt_RadiologyOrderGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_RadiologyOrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_RadiologyOrderGUID = value;
                    OnPropertyChanged("Pt_RadiologyOrderGUID");
                }
            }
        }
        private global::System.Guid _pt_RadiologyOrderGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.Int32 FacilityID
        {
            get
            {
                return _facilityID;
            }
            set
            {
                if (_facilityID != value)
                {
                    ChangeTracker.RecordOriginalValue("FacilityID", _facilityID);
                    if (!IsDeserializing)
                    {
                        if (Facility != null && Facility.FacilityID != value)
                        {
                            Facility = null;
                        }
                    }
                    _facilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }
        private global::System.Int32 _facilityID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String MRN
        {
            get
            {
                return _mRN;
            }
            set
            {
                if (_mRN != value)
                {
                    _mRN = value;
                    OnPropertyChanged("MRN");
                }
            }
        }
        private global::System.String _mRN;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String ForeignOrderID
        {
            get
            {
                return _foreignOrderID;
            }
            set
            {
                if (_foreignOrderID != value)
                {
                    _foreignOrderID = value;
                    OnPropertyChanged("ForeignOrderID");
                }
            }
        }
        private global::System.String _foreignOrderID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String Code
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
        private global::System.String _code;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String Name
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
        private global::System.String _name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String Abbreviation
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
        private global::System.String _abbreviation;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.DateTime OrderDateTime
        {
            get
            {
                return _orderDateTime;
            }
            set
            {
                if (_orderDateTime != value)
                {
                    _orderDateTime = value;
                    OnPropertyChanged("OrderDateTime");
                }
            }
        }
        private global::System.DateTime _orderDateTime;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String PlacedBy
        {
            get
            {
                return _placedBy;
            }
            set
            {
                if (_placedBy != value)
                {
                    _placedBy = value;
                    OnPropertyChanged("PlacedBy");
                }
            }
        }
        private global::System.String _placedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String HL7Message
        {
            get
            {
                return _hL7Message;
            }
            set
            {
                if (_hL7Message != value)
                {
                    _hL7Message = value;
                    OnPropertyChanged("HL7Message");
                }
            }
        }
        private global::System.String _hL7Message;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }
        private global::System.String _note;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.String ModifiedBy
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
        private global::System.String _modifiedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public global::System.Int32 StatusID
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
        private global::System.Int32 _statusID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> PatientVisitGUID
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
        private Nullable<global::System.Guid> _patientVisitGUID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<Doc_RadiologyOrders> Doc_RadiologyOrders
        {
            get
            {
                if (_doc_RadiologyOrders == null)
                {
                    _doc_RadiologyOrders = new TrackableCollection<Doc_RadiologyOrders>();
                    _doc_RadiologyOrders.CollectionChanged += FixupDoc_RadiologyOrders;
                }
                return _doc_RadiologyOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_RadiologyOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_RadiologyOrders != null)
                    {
                        _doc_RadiologyOrders.CollectionChanged -= FixupDoc_RadiologyOrders;
                        foreach (var item in _doc_RadiologyOrders)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_RadiologyOrders = value;
                    if (_doc_RadiologyOrders != null)
                    {
                        _doc_RadiologyOrders.CollectionChanged += FixupDoc_RadiologyOrders;
                        foreach (var item in _doc_RadiologyOrders)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_RadiologyOrders");
                }
            }
        }
        private TrackableCollection<Doc_RadiologyOrders> _doc_RadiologyOrders;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public Facility Facility
        {
            get
            {
                return _facility;
            }
            set
            {
                if (!ReferenceEquals(_facility, value))
                {
                    var previousValue = _facility;
                    _facility = value;
                    FixupFacility(previousValue);
                    OnNavigationPropertyChanged("Facility");
                }
            }
        }
        private Facility _facility;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<Pt_RadiologyResults> Pt_RadiologyResults
        {
            get
            {
                if (_pt_RadiologyResults == null)
                {
                    _pt_RadiologyResults = new TrackableCollection<Pt_RadiologyResults>();
                    _pt_RadiologyResults.CollectionChanged += FixupPt_RadiologyResults;
                }
                return _pt_RadiologyResults;
            }
            set
            {
                if (!ReferenceEquals(_pt_RadiologyResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_RadiologyResults != null)
                    {
                        _pt_RadiologyResults.CollectionChanged -= FixupPt_RadiologyResults;
                    }
                    _pt_RadiologyResults = value;
                    if (_pt_RadiologyResults != null)
                    {
                        _pt_RadiologyResults.CollectionChanged += FixupPt_RadiologyResults;
                    }
                    OnNavigationPropertyChanged("Pt_RadiologyResults");
                }
            }
        }
        private TrackableCollection<Pt_RadiologyResults> _pt_RadiologyResults;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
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

        #endregion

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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members
    
        private event PropertyChangedEventHandler _propertyChanged;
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

        #endregion

        #region ChangeTracking

        protected virtual void ClearNavigationProperties()
        {
            Doc_RadiologyOrders.Clear();
            Facility = null;
            Pt_RadiologyResults.Clear();
            PatientVisit = null;
        }

        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// The ChangeTracker is used to track any changes made to the values of the instance when change tracking is enabled in the parent data context (the context that generated this entity).
        /// </summary>
        [DataMemberAttribute()]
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        private bool _isDeserializing;

        protected bool IsDeserializing
        {
            get
            {
                return _isDeserializing;
            }
        }

        /// <summary>
        /// This method is called when an instance of this class is deserialized.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            _isDeserializing = true;
        }

        /// <summary>
        /// This method is called after the instance of this class is deserialized.
        /// </summary>
        [OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            _isDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
        #region Association Fixup

        private void FixupFacility(Facility previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Pt_RadiologyOrders.Contains(this))
            {
                previousValue.Pt_RadiologyOrders.Remove(this);
            }

            if (Facility != null)
            {
                if (!Facility.Pt_RadiologyOrders.Contains(this))
                {
                    Facility.Pt_RadiologyOrders.Add(this);
                }
                if (FacilityID != Facility.FacilityID)
                {
                    FacilityID = Facility.FacilityID;
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Facility") && ChangeTracker.OriginalValues["Facility"] == Facility)
                {
                    ChangeTracker.OriginalValues.Remove("Facility");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Facility", previousValue);
                }
                if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
                {
                    Facility.StartTracking();
                }
            }
        }

        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Pt_RadiologyOrders.Contains(this))
            {
                previousValue.Pt_RadiologyOrders.Remove(this);
            }

            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_RadiologyOrders.Contains(this))
                {
                    PatientVisit.Pt_RadiologyOrders.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            else if (!skipKeys)
            {
                PatientVisitGUID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit") && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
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

        private void FixupDoc_RadiologyOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_RadiologyOrders item in e.NewItems)
                {
                    item.Pt_RadiologyOrders = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_RadiologyOrders", item);
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_RadiologyOrders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Pt_RadiologyOrders, this))
                    {
                        item.Pt_RadiologyOrders = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_RadiologyOrders", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }                        
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }


        private void FixupPt_RadiologyResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_RadiologyResults item in e.NewItems)
                {
                    item.Pt_RadiologyOrders = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_RadiologyResults", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_RadiologyResults item in e.OldItems)
                {
                    if (ReferenceEquals(item.Pt_RadiologyOrders, this))
                    {
                        item.Pt_RadiologyOrders = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_RadiologyResults", item);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}
