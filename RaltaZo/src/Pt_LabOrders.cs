/*
 * Holds one lab-order record as a serializable data-contract entity. Besides scalar fields it has
 * two foreign keys, FacilityID and PatientVisitGUID, their reference properties Facility and
 * PatientVisit, and two child collections, Doc_LabOrders and Pt_LabResults. Assigning a reference
 * runs a Fixup method that moves this order from the old parent's Pt_LabOrders list to the new
 * one, copies the parent's key into the matching key property and, while tracking, records the
 * prior reference. Assigning a key instead drops a loaded reference whose own key no longer
 * matches. The collection handlers set each child's Pt_LabOrders back-link and record additions
 * and removals. Doc_LabOrders children are also subscribed to this order's tracker state changes,
 * and removed ones are marked deleted.
 */
namespace RaltaZo
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(Facility))]
    
    [System.Runtime.Serialization.KnownType(typeof(PatientVisit))]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownType(typeof(Doc_LabOrders))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_LabResults))]
    public class Pt_LabOrders : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        
        private System.Guid _pt_LabOrderGUID;
        /// <summary>
        /// Non-nullable. FixupFacility writes it only when a Facility is assigned, so setting
        /// Facility to null leaves the last number in place.
        /// </summary>
        private int _facilityID;
        private string _mRN;
        private string _foreignOrderID;
        private string _code;
        private string _name;
        private string _abbreviation;
        private System.DateTime _orderDateTime;
        private string _specimenSource;
        private string _specimenCondition;
        private System.Nullable<System.DateTime> _specimenObtained;
        private System.Nullable<System.DateTime> _specimenReceived;
        private string _laboratoryLine1;
        private string _laboratoryLine2;
        private string _placedBy;
        private string _hL7Message;
        private string _note;
        private string _modifiedBy;
        private System.DateTime _lastModified;
        private int _statusID;
        /// <summary>
        /// Nullable, so an order may exist without a visit. FixupPatientVisit writes null here when
        /// the visit reference is cleared and skipKeys is false.
        /// </summary>
        private System.Nullable<System.Guid> _patientVisitGUID;
        /// <summary>
        /// Both child collections stay null until first read or assigned; their getters create them
        /// and subscribe the matching Fixup handler.
        /// </summary>
        private TrackableCollection<Doc_LabOrders> _doc_LabOrders;
        private Facility _facility;
        private TrackableCollection<Pt_LabResults> _pt_LabResults;
        private PatientVisit _patientVisit;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Pt_LabOrderGUID
        {
            get
            {
                return _pt_LabOrderGUID;
            }
            set
            {
                if (_pt_LabOrderGUID != value)
                {
                    // Key rule: while tracking is on, the key can change only in the Added state.
                    // For example, a tracked Modified order assigned a new value throws and keeps
                    // its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'Pt_LabOrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_LabOrderGUID = value;
                    OnPropertyChanged("Pt_LabOrderGUID");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FacilityID
        {
            get
            {
                return _facilityID;
            }
            set
            {
                if (_facilityID != value)
                {
                    // The pre-change value is handed to the tracker before anything else. Moving
                    // from 3 to 7 passes 3.
                    ChangeTracker.RecordOriginalValue("FacilityID", _facilityID);
                    // Outside deserialization, a loaded Facility whose own FacilityID differs from
                    // the new value is dropped, so reference and key cannot disagree. For example,
                    // Facility.FacilityID 3 with a new value of 7 sets Facility to null, which
                    // runs FixupFacility, while a new value of 3 keeps the reference.
                    if (!IsDeserializing)
                    {
                        if (this.Facility != null && this.Facility.FacilityID != value)
                        {
                            this.Facility = null;
                        }
                    }
                    _facilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MRN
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ForeignOrderID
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Abbreviation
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime OrderDateTime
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpecimenSource
        {
            get
            {
                return _specimenSource;
            }
            set
            {
                if (_specimenSource != value)
                {
                    _specimenSource = value;
                    OnPropertyChanged("SpecimenSource");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SpecimenCondition
        {
            get
            {
                return _specimenCondition;
            }
            set
            {
                if (_specimenCondition != value)
                {
                    _specimenCondition = value;
                    OnPropertyChanged("SpecimenCondition");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SpecimenObtained
        {
            get
            {
                return _specimenObtained;
            }
            set
            {
                if (_specimenObtained != value)
                {
                    _specimenObtained = value;
                    OnPropertyChanged("SpecimenObtained");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SpecimenReceived
        {
            get
            {
                return _specimenReceived;
            }
            set
            {
                if (_specimenReceived != value)
                {
                    _specimenReceived = value;
                    OnPropertyChanged("SpecimenReceived");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LaboratoryLine1
        {
            get
            {
                return _laboratoryLine1;
            }
            set
            {
                if (_laboratoryLine1 != value)
                {
                    _laboratoryLine1 = value;
                    OnPropertyChanged("LaboratoryLine1");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LaboratoryLine2
        {
            get
            {
                return _laboratoryLine2;
            }
            set
            {
                if (_laboratoryLine2 != value)
                {
                    _laboratoryLine2 = value;
                    OnPropertyChanged("LaboratoryLine2");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlacedBy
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HL7Message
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Note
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // As with FacilityID, the old value is passed to the tracker before the
                    // reference check and the assignment.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // Dropping the visit runs FixupPatientVisit, which with no visit sets
                        // PatientVisitGUID to null through this same setter. The outer assignment
                        // below then writes the new value, so listeners see two changes, first to
                        // null and then to the new key.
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Doc_LabOrders> Doc_LabOrders
        {
            get
            {
                if (_doc_LabOrders == null)
                {
                    _doc_LabOrders = new TrackableCollection<Doc_LabOrders>();
                    _doc_LabOrders.CollectionChanged += FixupDoc_LabOrders;
                }
                return _doc_LabOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_LabOrders, value))
                {
                    // Replacing the collection is refused while tracking is on, because this
                    // setter records no additions or removals for the swapped children.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_LabOrders != null)
                    {
                        _doc_LabOrders.CollectionChanged -= FixupDoc_LabOrders;
                        // Cascade subscriptions follow the collection. Each old child's
                        // HandleCascadeDelete is removed from this order's tracker and each new
                        // child's is added, mirroring what FixupDoc_LabOrders does for single adds
                        // and removals.
                        foreach (var doc_LabOrder in _doc_LabOrders)
                        {
                            ChangeTracker.ObjectStateChanging -= doc_LabOrder.HandleCascadeDelete;
                        }
                    }
                    _doc_LabOrders = value;
                    if (_doc_LabOrders != null)
                    {
                        _doc_LabOrders.CollectionChanged += FixupDoc_LabOrders;
                        foreach (var doc_LabOrder in _doc_LabOrders)
                        {
                            ChangeTracker.ObjectStateChanging += doc_LabOrder.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_LabOrders");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
                    // The old reference is captured before assignment because FixupFacility needs
                    // it to remove this order from the old facility's list. The notification below
                    // is raised only after that fixup has finished.
                    var previousValue = _facility;
                    _facility = value;
                    FixupFacility(previousValue);
                    OnNavigationPropertyChanged("Facility");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_LabResults> Pt_LabResults
        {
            get
            {
                if (_pt_LabResults == null)
                {
                    _pt_LabResults = new TrackableCollection<Pt_LabResults>();
                    _pt_LabResults.CollectionChanged += FixupPt_LabResults;
                }
                return _pt_LabResults;
            }
            set
            {
                if (!ReferenceEquals(_pt_LabResults, value))
                {
                    // Same rule as Doc_LabOrders. This setter moves only the handler subscription,
                    // not cascade handlers, because FixupPt_LabResults wires none.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_LabResults != null)
                    {
                        _pt_LabResults.CollectionChanged -= FixupPt_LabResults;
                    }
                    _pt_LabResults = value;
                    if (_pt_LabResults != null)
                    {
                        _pt_LabResults.CollectionChanged += FixupPt_LabResults;
                    }
                    OnNavigationPropertyChanged("Pt_LabResults");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Same order of steps as Facility: store the reference, run FixupPatientVisit
                    // with the old visit, then notify.
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept, and any other state becomes Modified. Key setters
            // also reach this method, so an Unchanged order whose FacilityID changes becomes
            // Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Used for references and collections, so a navigation change alone leaves
        /// ChangeTracker.State as it is.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit implementation: handlers can be attached only through an INotifyPropertyChanged
        /// reference, and both accessors store them on the private _propertyChanged event.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        private ObjectChangeTracker _changeTracker;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily and hooked to HandleObjectStateChanging, so every setter above
                // can rely on a tracker being present.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The state handler moves from the old tracker to the new one. Cascade handlers of
                // Doc_LabOrders children stay on whichever tracker they were added to.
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
            // Only a transition to Deleted reacts, by detaching all navigation properties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // Set before members are filled, so every Fixup method and the key setters' reference
            // checks are bypassed during loading.
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on only after loading, so edits made while members were filled
            // are not recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // The two reference assignments go through their setters and Fixup methods, which
            // remove this order from the Facility and PatientVisit lists. Clearing PatientVisit
            // also sets PatientVisitGUID to null, while FacilityID keeps its value.
            Doc_LabOrders.Clear();
            Facility = null;
            Pt_LabResults.Clear();
            PatientVisit = null;
        }

        // Facility
        private void FixupFacility(Facility previousValue)
        {
            // Returns at once while deserializing, so assigning Facility then only stores the
            // reference.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains guards keep at most one entry for this order in each list, even if the
            // fixup runs again for the same pair.
            if (previousValue != null && previousValue.Pt_LabOrders.Contains(this))
            {
                previousValue.Pt_LabOrders.Remove(this);
            }

            if (Facility != null)
            {
                if (!Facility.Pt_LabOrders.Contains(this))
                {
                    Facility.Pt_LabOrders.Add(this);
                }
                // Copies the parent's key; for example, a Facility with FacilityID 12 sets
                // FacilityID to 12. The FacilityID setter then sees that the reference already
                // matches and keeps it.
                FacilityID = Facility.FacilityID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the stored original, the change has been undone and
                // the stored entry is removed; otherwise previousValue is recorded. For example,
                // A→B records A, and a later B→A finds A stored and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Facility")
                    && ChangeTracker.OriginalValues["Facility"] == Facility)
                {
                    ChangeTracker.OriginalValues.Remove("Facility");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Facility", previousValue);
                }
                // A tracked order starts tracking on a newly assigned, untracked Facility.
                if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
                {
                    Facility.StartTracking();
                }
            }
        }

        // PatientVisit
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Pt_LabOrders.Contains(this))
            {
                previousValue.Pt_LabOrders.Remove(this);
            }

            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_LabOrders.Contains(this))
                {
                    PatientVisit.Pt_LabOrders.Add(this);
                }
                // Copies the visit's key, so reference and key agree after any non-null
                // assignment.
                PatientVisitGUID = PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                PatientVisitGUID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same undo rule as for Facility: returning to the recorded original visit removes
                // the stored entry rather than recording again.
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
                    // A tracked order starts tracking on a newly assigned, untracked visit.
                    PatientVisit.StartTracking();
                }
            }
        }

        private void FixupDoc_LabOrders(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_LabOrders item in e.NewItems)
                {
                    // Each added child gets this order as its back-link whether or not tracking is
                    // on.
                    item.Pt_LabOrders = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_LabOrders", item);
                    }
                    // Subscribed regardless of tracking, so every child currently in the
                    // collection has its HandleCascadeDelete called on this order's tracker state
                    // changes.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_LabOrders item in e.OldItems)
                {
                    // Clear the back-link only if it still points here, so a child already
                    // reassigned to another order keeps its new owner.
                    if (ReferenceEquals(item.Pt_LabOrders, this))
                    {
                        item.Pt_LabOrders = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_LabOrders", item);
                        // A removed child that is not Added is marked deleted; an Added child is
                        // only detached and recorded as removed.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribed even when tracking is off, so a removed child no longer follows
                    // this order's state changes.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        private void FixupPt_LabResults(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_LabResults item in e.NewItems)
                {
                    // Unlike Doc_LabOrders, results get no cascade handler, and removed ones below
                    // are only detached and recorded, never marked deleted.
                    item.Pt_LabOrders = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An untracked result joining a tracked order is started before its
                            // addition is recorded.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_LabResults", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_LabResults item in e.OldItems)
                {
                    // The same ownership check as for Doc_LabOrders: a result already moved to
                    // another order is left pointing at it.
                    if (ReferenceEquals(item.Pt_LabOrders, this))
                    {
                        item.Pt_LabOrders = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_LabResults", item);
                    }
                }
            }
        }
    }
}
