/*
 * Defines a drug preparation record whose scalar values and four related objects (NDC entry, unit,
 * patient, user) are kept consistent with each other and reported through INotifyPropertyChanged
 * and an ObjectChangeTracker. Setting a foreign key scalar first records its old value and drops a
 * related object whose key no longer matches. Setting a related object runs a Fixup method that
 * moves this record between the old and new object's DrugPreparations collections, copies the
 * related key into the scalar, and records the previous reference as an original value. Every
 * scalar change passes through OnPropertyChanged, which marks the tracker Modified unless it is
 * Added or Deleted. While IsDeserializing is true, the key-mismatch checks and all Fixup work are
 * skipped, and tracking is switched on only once deserialization ends.
 */
namespace RaltaZo {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(User))]
    [KnownType(typeof(DrugUnit))]
    [KnownType(typeof(DrugNDC))]
    public class DrugPreparation : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Guid DrugPreparationGUID
        {
            get
            {
                return _drugPreparationGUID;
            }
            set
            {
                // Assigning an equal value does nothing, so it neither throws nor marks the object
                // Modified. A real change to this key is allowed only when tracking is off or the
                // state is Added.
                if (_drugPreparationGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property \'DrugPreparationGUID\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drugPreparationGUID = value;
                    OnPropertyChanged("DrugPreparationGUID");
                }
            }
        }
        /// <summary>
        /// Holds Guid.Empty until a value is assigned.
        /// </summary>
        private global::System.Guid _drugPreparationGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Int32 UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                if (_userID != value)
                {
                    #region Foreign Key Property Changed
                    // The old value is recorded before the field is overwritten, so the tracker
                    // keeps the pre-change UserID.
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    // Example: User has UserID 5 and UserID is set to 7. User becomes null, and
                    // FixupUser removes this record from that user's collection. UserID is an int
                    // and is not cleared by FixupUser, so the field then becomes 7. This check is
                    // skipped while deserializing, so incoming values cannot clear each other.
                    if (!IsDeserializing && this.User != null && this.User.UserID != value)
                    {
                        this.User = null;
                    }
                    #endregion
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        private global::System.Int32 _userID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<global::System.Guid> PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            set
            {
                if (_patientGUID != value)
                {
                    #region Foreign Key Property Changed
                    // Both sides are Nullable<Guid>, so the lifted != treats null and null as
                    // equal and skips the whole block.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing && this.Patient != null && this.Patient.PatientGUID != value)
                    {
                        // Example: Patient has G1 and the value is G2. Clearing Patient runs
                        // FixupPatient with skipKeys false, which reenters this setter with null
                        // and briefly stores null. The outer setter then stores G2, so two change
                        // notifications are raised.
                        this.Patient = null;
                    }
                    #endregion
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private Nullable<global::System.Guid> _patientGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.String NDC
        {
            get
            {
                return _nDC;
            }
            set
            {
                // string != compares by value with ordinal rules, so a null to empty-string change
                // counts as a change.
                if (_nDC != value)
                {
                    #region Foreign Key Property Changed
                    ChangeTracker.RecordOriginalValue("NDC", _nDC);
                    if (!IsDeserializing && this.DrugNDC != null && this.DrugNDC.NDC != value)
                    {
                        // As with PatientGUID, clearing DrugNDC reenters this setter through
                        // FixupDrugNDC with null before the outer assignment stores the requested
                        // NDC.
                        this.DrugNDC = null;
                    }
                    #endregion
                    _nDC = value;
                    OnPropertyChanged("NDC");
                }
            }
        }
        private global::System.String _nDC;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Decimal Concentration
        {
            get
            {
                return _concentration;
            }
            set
            {
                // Decimal equality ignores scale, so setting 1.00m over 1.0m is ignored and does
                // not mark the object Modified.
                if (_concentration != value)
                {
                    // This value has no related object, so it skips RecordOriginalValue and only
                    // flows through OnPropertyChanged.
                    _concentration = value;
                    OnPropertyChanged("Concentration");
                }
            }
        }
        private global::System.Decimal _concentration;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Int32 UnitID
        {
            get
            {
                return _unitID;
            }
            set
            {
                if (_unitID != value)
                {
                    #region Foreign Key Property Changed
                    ChangeTracker.RecordOriginalValue("UnitID", _unitID);
                    // The match is checked against DrugUnit.DrugUnitID, not against a member named
                    // UnitID on the unit.
                    if (!IsDeserializing && this.DrugUnit != null && this.DrugUnit.DrugUnitID != value)
                    {
                        this.DrugUnit = null;
                    }
                    #endregion
                    _unitID = value;
                    OnPropertyChanged("UnitID");
                }
            }
        }
        private global::System.Int32 _unitID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.DateTime PreparedOn
        {
            get
            {
                return _preparedOn;
            }
            set
            {
                // DateTime equality compares ticks only, so changing just the Kind of an equal
                // instant is treated as no change.
                if (_preparedOn != value)
                {
                    _preparedOn = value;
                    OnPropertyChanged("PreparedOn");
                }
            }
        }
        private global::System.DateTime _preparedOn;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.DateTime Expiration
        {
            get
            {
                return _expiration;
            }
            set
            {
                // Same tick-only comparison as PreparedOn.
                if (_expiration != value)
                {
                    _expiration = value;
                    OnPropertyChanged("Expiration");
                }
            }
        }
        private global::System.DateTime _expiration;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.String ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                // Ordinal value comparison; casing differences count as a change.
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
        [DataMember()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                // Setting this raises OnPropertyChanged like any other scalar, so it also marks a
                // tracked object Modified.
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
        [DataMember()]
        public global::System.Int32 StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                // StatusID has no navigation property here, so a change only sets state and
                // notifies.
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private global::System.Int32 _statusID;

        #endregion
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public DrugNDC DrugNDC
        {
            get
            {
                return _drugNDC;
            }
            set
            {
                // Uses reference identity, so a different instance with the same key still
                // triggers fixup, and reassigning the same instance does nothing.
                if (!ReferenceEquals(_drugNDC, value))
                {
                    // The old reference is captured before the field changes so the fixup can
                    // unlink it, while the fixup reads the new reference through the property.
                    var previousValue = _drugNDC;
                    _drugNDC = value;
                    FixupDrugNDC(previousValue);
                    // This event does not change state itself; Modified comes from the key scalar
                    // that the fixup assigns when the key actually changes.
                    OnNavigationPropertyChanged("DrugNDC");
                }
            }
        }
        private DrugNDC _drugNDC;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public DrugUnit DrugUnit
        {
            get
            {
                return _drugUnit;
            }
            set
            {
                if (!ReferenceEquals(_drugUnit, value))
                {
                    var previousValue = _drugUnit;
                    _drugUnit = value;
                    // FixupDrugUnit has no skipKeys option because UnitID is a non-nullable int.
                    FixupDrugUnit(previousValue);
                    OnNavigationPropertyChanged("DrugUnit");
                }
            }
        }
        private DrugUnit _drugUnit;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
                    // FixupPatient may write PatientGUID here, which can reenter the PatientGUID
                    // setter.
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
                    // After this call UserID equals User.UserID when User is not null.
                    FixupUser(previousValue);
                    OnNavigationPropertyChanged("User");
                }
            }
        }
        private User _user;

        #endregion
        #region ChangeTracking
    
        #region ChangeTrackingMethods
        
        /// <summary>
        /// This method is called when a property that can be changed is set.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Reading ChangeTracker creates a tracker if none exists. Any state other than Added
            // or Deleted becomes Modified, so a new object stays Added and a deleted one stays
            // Deleted.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // With no subscribers, the state update above still happens.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// This method is called when a navigation property is set.  The 
        /// name of the nav property is passed in.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            // Navigation changes only notify listeners and leave the tracker state untouched.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// An explicit interface implementation, so handlers can only be attached through an
        /// INotifyPropertyChanged reference.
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
        /// <summary>
        /// Private backing event raised by both OnPropertyChanged and OnNavigationPropertyChanged.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion
        
        #region ChangeTracking

        /// <summary>
        /// This property gets a reference to the associated ObjectChangeTracker instance.
        /// Note: this property gets called by each of the actual property setters in this class.
        /// </summary>
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first read, so setters never meet a null tracker, and
                // the deletion handler is attached right away.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so only the current
                // tracker triggers ClearNavigationProperties. Assigning null is allowed, and the
                // next read creates a fresh tracker.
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
        /// This method is called when the value of the changetracker's state changes.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted reacts; other state changes are ignored.
            if(e.NewState == ObjectState.Deleted)
            {
                // Deleting this record unlinks it from every related object's collection.
                ClearNavigationProperties();
            }
        }
        
        /// <summary>
        /// Explicitly call an object's ClearNavigationProperties method in order to break cycles
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs its fixup. NDC and PatientGUID become null, while UnitID
            // and UserID keep their last int values. Each fixup also records the previous
            // reference if tracking is enabled.
            this.DrugNDC = null;
            this.DrugUnit = null;
            this.Patient = null;
            this.User = null;
        }

        #endregion
        
        #region Deserialization
        
        /// <summary>
        /// This property indicates whether or not the object is in the process of being deserialized.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// This method is called to indicate that this object is being deserialized.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before any member is filled in, so setters skip mismatch checks and fixups
            // during deserialization.
            this.IsDeserializing = true;
        }
        
        /// <summary>
        /// This method is called when deserialization of this object is complete.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Cleared before tracking is enabled, so later setter calls do full fixup work again.
            this.IsDeserializing = false;
            
            // Tracking is switched on for every deserialized instance, whatever its state was
            // before serializing.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        #endregion
        
    
        /// <summary>
        /// This method keeps the inverse navigation property and the foreign key in sync.
        /// A flag controls whether or not the foreign key is cleared when the reference is removed.
        /// </summary>
        private void FixupDrugNDC(DrugNDC previousValue, bool skipKeys = false)
        {
            // Links between objects arriving through deserialization are not adjusted here.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains check keeps the Remove call limited to collections that actually hold
            // this record.
            if (previousValue != null && previousValue.DrugPreparations.Contains(this))
            {
                previousValue.DrugPreparations.Remove(this);
            }
            if (DrugNDC != null)
            {
                // The Contains check keeps this record from being added twice to the new NDC
                // entry's collection.
                if (!DrugNDC.DrugPreparations.Contains(this))
                {
                    DrugNDC.DrugPreparations.Add(this);
                }
                // The NDC setter sees DrugNDC.NDC equal to the new value, so its mismatch check
                // keeps the reference it was just given.
                NDC = DrugNDC.NDC;
            }
            else if (!skipKeys)
            {
                // The setter calls this with the default skipKeys false, so clearing DrugNDC also
                // clears NDC.
                NDC = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: the reference changes from A to B, and A is recorded as the original.
                // Changing back from B to A finds the recorded A equal to the current value and
                // removes the entry, so no change remains.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugNDC")
                    && (ChangeTracker.OriginalValues["DrugNDC"] == DrugNDC))
                {
                    // Restore original value in case it was returned by an unchange
                    ChangeTracker.OriginalValues.Remove("DrugNDC");
                }
                else
                {
                    // Save original value
                    ChangeTracker.RecordOriginalValue("DrugNDC", previousValue);
                }
                // The newly linked NDC entry starts tracking too, so its own later changes are
                // recorded.
                if (DrugNDC != null && !DrugNDC.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugNDC.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This method keeps the inverse navigation property and the foreign key in sync.
        /// </summary>
        private void FixupDrugUnit(DrugUnit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Reassigning the unit moves this record out of the previous unit's collection.
            if (previousValue != null && previousValue.DrugPreparations.Contains(this))
            {
                previousValue.DrugPreparations.Remove(this);
            }
            if (DrugUnit != null)
            {
                if (!DrugUnit.DrugPreparations.Contains(this))
                {
                    DrugUnit.DrugPreparations.Add(this);
                }
                // There is no else branch: with DrugUnit null, UnitID keeps its value because an
                // int cannot be null.
                UnitID = DrugUnit.DrugUnitID;
            }

            // Original-value bookkeeping and starting tracking on the new unit follow the same
            // rules as FixupDrugNDC.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugUnit")
                    && (ChangeTracker.OriginalValues["DrugUnit"] == DrugUnit))
                {
                    // Restore original value in case it was returned by an unchange
                    ChangeTracker.OriginalValues.Remove("DrugUnit");
                }
                else
                {
                    // Save original value
                    ChangeTracker.RecordOriginalValue("DrugUnit", previousValue);
                }
                if (DrugUnit != null && !DrugUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugUnit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This method keeps the inverse navigation property and the foreign key in sync.
        /// A flag controls whether or not the foreign key is cleared when the reference is removed.
        /// </summary>
        private void FixupPatient(Patient previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Moves this record out of the previous patient's DrugPreparations if it is still
            // there.
            if (previousValue != null && previousValue.DrugPreparations.Contains(this))
            {
                previousValue.DrugPreparations.Remove(this);
            }
            if (Patient != null)
            {
                if (!Patient.DrugPreparations.Contains(this))
                {
                    Patient.DrugPreparations.Add(this);
                }
                // Copying the key reenters the PatientGUID setter, which keeps Patient because the
                // keys now match.
                PatientGUID = Patient.PatientGUID;
            }
            else if (!skipKeys)
            {
                // Clearing Patient sets PatientGUID to null unless skipKeys is passed as true.
                PatientGUID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A patient set back to its recorded original removes the entry instead of
                // recording it again.
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    // Restore original value in case it was returned by an unchange
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    // Save original value
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    // The linked patient begins tracking so its own edits are recorded.
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This method keeps the inverse navigation property and the foreign key in sync.
        /// </summary>
        private void FixupUser(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Moves this record out of the previous user's collection before linking the new one.
            if (previousValue != null && previousValue.DrugPreparations.Contains(this))
            {
                previousValue.DrugPreparations.Remove(this);
            }
            if (User != null)
            {
                if (!User.DrugPreparations.Contains(this))
                {
                    User.DrugPreparations.Add(this);
                }
                // UserID is an int and keeps its value when User becomes null.
                UserID = User.UserID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The same rule applies: returning to the recorded original user removes the
                // original-value entry.
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && (ChangeTracker.OriginalValues["User"] == User))
                {
                    // Restore original value in case it was returned by an unchange
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    // Save original value
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    // Starts tracking on the newly linked user if it is not tracking yet.
                    User.StartTracking();
                }
            }
        }

        #endregion
    
    }
}
