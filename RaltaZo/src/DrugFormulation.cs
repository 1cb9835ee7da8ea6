/*
 * Models one drug formulation as an entity that can be serialized through data contracts and that
 * tracks its own changes. Scalar setters skip unchanged values, record the original values of
 * foreign keys with the ChangeTracker, and raise PropertyChanged, which moves the tracker to
 * Modified unless the entity is Added or Deleted. Reference setters hand off to a Fixup method
 * that keeps both ends of an association in step: it moves this object between the related
 * entities' DrugFormulations collections, copies the related key into the matching ID property and
 * records the old reference. The FormularyDrugs collection works the other way round, setting each
 * item's back-reference as items are added or removed. During deserialization every fixup is
 * suspended so members can arrive in any order, and tracking is switched on once the object is
 * complete.
 */
namespace RaltaZo
{

    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
	using System.Collections.Specialized;
	using System.ComponentModel;
	
    /// <summary>
    /// IsReference makes the data contract serializer write each object once and refer back to it
    /// afterwards, so the two-way links between this entity and its related entities form cycles
    /// that still serialize; the KnownType list names the related types that may appear in the
    /// serialized graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Drug))]
    [KnownType(typeof(DrugInterval))]
    [KnownType(typeof(DrugRoute))]
    [KnownType(typeof(FormularyDrug))]
    [KnownType(typeof(DrugForm))]
    [KnownType(typeof(DrugUnit))]
	public class DrugFormulation : IObjectWithChangeTracker, INotifyPropertyChanged
	{
	    #region Primitive Properties
    
        /// <summary>
        /// Primary key. Once tracking is on, it may change only while the state is Added, so an
        /// entity that is loaded or already modified cannot be given a new key; with tracking off,
        /// any value is accepted.
        /// </summary>
        [DataMember]
        public long DrugFormulationID
        {
            get { return _drugFormulationID; }
            set
            {
                if (_drugFormulationID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DrugFormulationID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drugFormulationID = value;
                    OnPropertyChanged("DrugFormulationID");
                }
            }
        }
        private long _drugFormulationID;
    
        /// <summary>
        /// Foreign key for Drug. A new value that the attached Drug does not carry drops that
        /// reference first, so the key and the reference never disagree; during deserialization the
        /// reference is left alone because it may be filled in before or after this key.
        /// </summary>
        [DataMember]
        public long DrugID
        {
            get { return _drugID; }
            set
            {
                if (_drugID != value)
                {
                    // The old value is recorded before the field changes, so the tracker holds the
                    // value the entity had before this edit.
                    ChangeTracker.RecordOriginalValue("DrugID", _drugID);
                    if (!IsDeserializing)
                    {
                        if (Drug != null && Drug.DrugID != value)
                        {
                            // Setting Drug to null runs FixupDrug, which unlinks this from the old
                            // Drug's DrugFormulations but has no branch for a null Drug, so it
                            // does not touch DrugID; the new value is then stored below.
                            Drug = null;
                        }
                    }
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _drugID;
    
        /// <summary>
        /// Foreign key for DrugForm, nullable so the association is optional. Example: DrugForm
        /// carries DrugFormID 7 and this setter receives 9. DrugForm = null runs FixupDrugForm,
        /// which sets DrugFormID to null through this same setter; that nested call finds no
        /// DrugForm to clear and stores null. Control then returns here and the assignment below
        /// stores 9, so the end state is DrugFormID 9 with no DrugForm attached.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugFormID
        {
            get { return _drugFormID; }
            set
            {
                // The lifted comparison on Nullable treats null and null as equal, so assigning
                // null over null does nothing and records nothing.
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
        private Nullable<int> _drugFormID;
    
        /// <summary>
        /// Plain value with no association: no original value is recorded, but OnPropertyChanged
        /// still moves a tracked entity that is neither Added nor Deleted to Modified.
        /// </summary>
        [DataMember]
        public Nullable<decimal> DefaultDose
        {
            get { return _defaultDose; }
            set
            {
                if (_defaultDose != value)
                {
                    _defaultDose = value;
                    OnPropertyChanged("DefaultDose");
                }
            }
        }
        private Nullable<decimal> _defaultDose;
    
        /// <summary>
        /// Strength and StrengthUnitID are stored independently; StrengthUnitID is a bare number
        /// here, with no navigation property or fixup behind it, unlike UnitID.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Strength
        {
            get { return _strength; }
            set
            {
                if (_strength != value)
                {
                    _strength = value;
                    OnPropertyChanged("Strength");
                }
            }
        }
        private Nullable<decimal> _strength;
    
        [DataMember]
        public Nullable<int> StrengthUnitID
        {
            get { return _strengthUnitID; }
            set
            {
                if (_strengthUnitID != value)
                {
                    _strengthUnitID = value;
                    OnPropertyChanged("StrengthUnitID");
                }
            }
        }
        private Nullable<int> _strengthUnitID;
    
        /// <summary>
        /// Same pattern as DrugFormID: a value that differs from the key of the attached DrugRoute
        /// detaches that reference before the value is stored.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugRouteID
        {
            get { return _drugRouteID; }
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
        private Nullable<int> _drugRouteID;
    
        /// <summary>
        /// Foreign key for the DrugUnit reference. It is compared against DrugUnit.DrugUnitID, and
        /// FixupDrugUnit copies DrugUnitID into this property, because the two names differ.
        /// </summary>
        [DataMember]
        public Nullable<int> UnitID
        {
            get { return _unitID; }
            set
            {
                if (_unitID != value)
                {
                    ChangeTracker.RecordOriginalValue("UnitID", _unitID);
                    if (!IsDeserializing)
                    {
                        if (DrugUnit != null && DrugUnit.DrugUnitID != value)
                        {
                            DrugUnit = null;
                        }
                    }
                    _unitID = value;
                    OnPropertyChanged("UnitID");
                }
            }
        }
        private Nullable<int> _unitID;
    
        /// <summary>
        /// Foreign key for DrugInterval, kept in step with DrugInterval.DrugIntervalID in the same
        /// way as the other nullable keys.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugIntervalID
        {
            get { return _drugIntervalID; }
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
        private Nullable<int> _drugIntervalID;
    
        /// <summary>
        /// Nullable doubles use a lifted comparison, so NaN never equals itself: every assignment
        /// of NaN over NaN raises PropertyChanged and marks the entity Modified again.
        /// </summary>
        [DataMember]
        public Nullable<double> Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum != value)
                {
                    _minimum = value;
                    OnPropertyChanged("Minimum");
                }
            }
        }
        private Nullable<double> _minimum;
    
        [DataMember]
        public Nullable<double> Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum != value)
                {
                    _maximum = value;
                    OnPropertyChanged("Maximum");
                }
            }
        }
        private Nullable<double> _maximum;
    
        [DataMember]
        public Nullable<double> Increment
        {
            get { return _increment; }
            set
            {
                if (_increment != value)
                {
                    _increment = value;
                    OnPropertyChanged("Increment");
                }
            }
        }
        private Nullable<double> _increment;
    
        /// <summary>
        /// A bool cannot be null, so a new object starts as false and the first assignment of false
        /// raises nothing.
        /// </summary>
        [DataMember]
        public bool IsTimeBased
        {
            get { return _isTimeBased; }
            set
            {
                if (_isTimeBased != value)
                {
                    _isTimeBased = value;
                    OnPropertyChanged("IsTimeBased");
                }
            }
        }
        private bool _isTimeBased;
    
        [DataMember]
        public Nullable<int> DefaultDuration
        {
            get { return _defaultDuration; }
            set
            {
                if (_defaultDuration != value)
                {
                    _defaultDuration = value;
                    OnPropertyChanged("DefaultDuration");
                }
            }
        }
        private Nullable<int> _defaultDuration;
    
        /// <summary>
        /// Strings compare by value, so assigning an equal string from elsewhere raises nothing;
        /// null and the empty string count as different and do raise a change.
        /// </summary>
        [DataMember]
        public string FDBCode
        {
            get { return _fDBCode; }
            set
            {
                if (_fDBCode != value)
                {
                    _fDBCode = value;
                    OnPropertyChanged("FDBCode");
                }
            }
        }
        private string _fDBCode;
    
        [DataMember]
        public string Attributes
        {
            get { return _attributes; }
            set
            {
                if (_attributes != value)
                {
                    _attributes = value;
                    OnPropertyChanged("Attributes");
                }
            }
        }
        private string _attributes;
    
        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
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
    
        /// <summary>
        /// DateTime equality compares ticks only, so the same tick count with a different Kind
        /// counts as unchanged and is not stored.
        /// </summary>
        [DataMember]
        public System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;
    
        [DataMember]
        public int StatusID
        {
            get { return _statusID; }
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
        /// Reference setters compare by identity, so assigning a different instance with the same
        /// key still runs the fixup. The field is written before FixupDrugForm reads DrugForm, and
        /// previousValue is kept so the old side can be detached. Example: assigning a form whose
        /// DrugFormID is 7 removes this from the old form's DrugFormulations, adds it to the new
        /// one's and sets DrugFormID to 7; that key setter sees the form already carries 7 and
        /// keeps the reference.
        /// </summary>
        [DataMember]
        public DrugForm DrugForm
        {
            get { return _drugForm; }
            set
            {
                if (!ReferenceEquals(_drugForm, value))
                {
                    var previousValue = _drugForm;
                    _drugForm = value;
                    FixupDrugForm(previousValue);
                    // Listeners hear about the reference only after the collections and the key
                    // already agree with it.
                    OnNavigationPropertyChanged("DrugForm");
                }
            }
        }
        private DrugForm _drugForm;
    
        [DataMember]
        public DrugInterval DrugInterval
        {
            get { return _drugInterval; }
            set
            {
                if (!ReferenceEquals(_drugInterval, value))
                {
                    var previousValue = _drugInterval;
                    _drugInterval = value;
                    FixupDrugInterval(previousValue);
                    OnNavigationPropertyChanged("DrugInterval");
                }
            }
        }
        private DrugInterval _drugInterval;
    
        [DataMember]
        public DrugRoute DrugRoute
        {
            get { return _drugRoute; }
            set
            {
                if (!ReferenceEquals(_drugRoute, value))
                {
                    var previousValue = _drugRoute;
                    _drugRoute = value;
                    FixupDrugRoute(previousValue);
                    OnNavigationPropertyChanged("DrugRoute");
                }
            }
        }
        private DrugRoute _drugRoute;
    
        [DataMember]
        public DrugUnit DrugUnit
        {
            get { return _drugUnit; }
            set
            {
                if (!ReferenceEquals(_drugUnit, value))
                {
                    var previousValue = _drugUnit;
                    _drugUnit = value;
                    FixupDrugUnit(previousValue);
                    OnNavigationPropertyChanged("DrugUnit");
                }
            }
        }
        private DrugUnit _drugUnit;
    
        /// <summary>
        /// Created on first read and wired to FixupFormularyDrugs straight away, so every addition
        /// or removal updates the items' back-references.
        /// </summary>
        [DataMember]
        public TrackableCollection<FormularyDrug> FormularyDrugs
        {
            get
            {
                if (_formularyDrugs == null)
                {
                    _formularyDrugs = new TrackableCollection<FormularyDrug>();
                    _formularyDrugs.CollectionChanged += FixupFormularyDrugs;
                }
                return _formularyDrugs;
            }
            set
            {
                // Replacing the whole collection is refused while tracking is on. A swap moves the
                // handler from the old collection to the new one, but items already in the new
                // collection raise no event, so this assignment does not set their
                // DrugFormulation.
                if (!ReferenceEquals(_formularyDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_formularyDrugs != null)
                    {
                        _formularyDrugs.CollectionChanged -= FixupFormularyDrugs;
                    }
                    _formularyDrugs = value;
                    if (_formularyDrugs != null)
                    {
                        _formularyDrugs.CollectionChanged += FixupFormularyDrugs;
                    }
                    OnNavigationPropertyChanged("FormularyDrugs");
                }
            }
        }
        private TrackableCollection<FormularyDrug> _formularyDrugs;
    
        /// <summary>
        /// The one association whose key, DrugID, is a non-nullable long; clearing this reference
        /// leaves DrugID at its last value.
        /// </summary>
        [DataMember]
        public Drug Drug
        {
            get { return _drug; }
            set
            {
                if (!ReferenceEquals(_drug, value))
                {
                    var previousValue = _drug;
                    _drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _drug;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged
        /// <summary>
        /// Backing delegate for an explicitly implemented event, so PropertyChanged can only be
        /// reached through an INotifyPropertyChanged reference.
        /// </summary>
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
        
        /// <summary>
        /// Called by scalar setters. It marks the entity Modified unless it is Added or Deleted,
        /// states that must survive an edit, and then notifies listeners. The state is set even
        /// when ChangeTrackingEnabled is false.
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
        /// Navigation changes notify listeners but leave the object state alone; a key copied by a
        /// fixup goes through OnPropertyChanged, and that call marks the entity Modified. Assigning
        /// a different instance with the same key therefore changes no state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    
        #region ObjectState
        /// <summary>
        /// Created lazily, so readers never see null. Whichever way a tracker arrives,
        /// HandleObjectStateChanging is attached to it, and the setter moves that subscription from
        /// the replaced tracker to the new one.
        /// </summary>
        [DataMember]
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
        /// When the tracker moves to Deleted, every reference and the FormularyDrugs collection are
        /// cleared, and each fixup removes this from the related entity's DrugFormulations.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region Serialization
            /// <summary>
            /// Carries a value indicating whether the entity object is being deserialized.
            /// </summary>
            protected bool IsDeserializing { get; private set; }
    
            /// <summary>
            /// Set before any member is read, so while the graph is half built the key setters keep
            /// their references and the fixups return at once.
            /// </summary>
            [OnDeserializing]
            public void OnDeserializingMethod(StreamingContext context)
            {
                this.IsDeserializing = true;
            }
    
            /// <summary>
            /// Tracking starts only once the object is complete. From then on a key change throws
            /// unless the state is Added, and association changes are recorded.
            /// </summary>
            [OnDeserialized]
            public void OnDeserializedMethod(StreamingContext context)
            {
                this.IsDeserializing = false;
                this.ChangeTracker.ChangeTrackingEnabled = true;
            }
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Each assignment runs its own fixup: DrugFormID, DrugIntervalID, DrugRouteID and UnitID
        /// become null, while DrugID keeps its value. Clearing FormularyDrugs raises
        /// CollectionChanged, which FixupFormularyDrugs handles.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugForm = null;
            DrugInterval = null;
            DrugRoute = null;
            DrugUnit = null;
            FormularyDrugs.Clear();
            Drug = null;
        }
        
        /// <summary>
        /// skipKeys is false by default and at every call shown; when true, it would keep
        /// DrugFormID as it is when the reference is cleared.
        /// </summary>
        private void FixupDrugForm(DrugForm previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The previous form is detached first, so this entity sits in at most one form's
            // collection.
            if (previousValue != null && previousValue.DrugFormulations.Contains(this))
            {
                previousValue.DrugFormulations.Remove(this);
            }
    
            if (DrugForm != null)
            {
                // The Contains guard keeps duplicates out of DrugFormulations.
                if (!DrugForm.DrugFormulations.Contains(this))
                {
                    DrugForm.DrugFormulations.Add(this);
                }
                // The key is written only when it differs, so no original value is recorded and no
                // Modified state is set when nothing changed.
                if (DrugFormID != DrugForm.DrugFormID)
                {
                    DrugFormID = DrugForm.DrugFormID;
                }
            }
            else if (!skipKeys)
            {
                DrugFormID = null;
            }
    
            // If the reference now equals the recorded original, the change has been undone and
            // the entry is dropped; otherwise previousValue goes to RecordOriginalValue. Example:
            // loaded with form A, set to B, which records A; set back to A, which finds A by
            // reference and removes the entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugForm") 
                    && (ChangeTracker.OriginalValues["DrugForm"] == DrugForm))
                {
                    ChangeTracker.OriginalValues.Remove("DrugForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugForm", previousValue);
                }
                // A newly attached form that is not yet tracking has StartTracking called on it.
                if (DrugForm != null && !DrugForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugForm.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same steps as FixupDrugForm, applied to the DrugInterval association and its
        /// DrugIntervalID key.
        /// </summary>
        private void FixupDrugInterval(DrugInterval previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DrugFormulations.Contains(this))
            {
                previousValue.DrugFormulations.Remove(this);
            }
    
            if (DrugInterval != null)
            {
                if (!DrugInterval.DrugFormulations.Contains(this))
                {
                    DrugInterval.DrugFormulations.Add(this);
                }
                if (DrugIntervalID != DrugInterval.DrugIntervalID)
                {
                    DrugIntervalID = DrugInterval.DrugIntervalID;
                }
            }
            else if (!skipKeys)
            {
                DrugIntervalID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugInterval") 
                    && (ChangeTracker.OriginalValues["DrugInterval"] == DrugInterval))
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
        /// Same steps again, for DrugRoute and DrugRouteID.
        /// </summary>
        private void FixupDrugRoute(DrugRoute previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DrugFormulations.Contains(this))
            {
                previousValue.DrugFormulations.Remove(this);
            }
    
            if (DrugRoute != null)
            {
                if (!DrugRoute.DrugFormulations.Contains(this))
                {
                    DrugRoute.DrugFormulations.Add(this);
                }
                if (DrugRouteID != DrugRoute.DrugRouteID)
                {
                    DrugRouteID = DrugRoute.DrugRouteID;
                }
            }
            else if (!skipKeys)
            {
                DrugRouteID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugRoute") 
                    && (ChangeTracker.OriginalValues["DrugRoute"] == DrugRoute))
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
        /// Same steps for DrugUnit, except that the key copied is DrugUnit.DrugUnitID, which goes
        /// into UnitID.
        /// </summary>
        private void FixupDrugUnit(DrugUnit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DrugFormulations.Contains(this))
            {
                previousValue.DrugFormulations.Remove(this);
            }
    
            if (DrugUnit != null)
            {
                if (!DrugUnit.DrugFormulations.Contains(this))
                {
                    DrugUnit.DrugFormulations.Add(this);
                }
                if (UnitID != DrugUnit.DrugUnitID)
                {
                    UnitID = DrugUnit.DrugUnitID;
                }
            }
            else if (!skipKeys)
            {
                UnitID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugUnit") 
                    && (ChangeTracker.OriginalValues["DrugUnit"] == DrugUnit))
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
        /// Same steps but with no skipKeys and no null branch: DrugID cannot be null, so removing
        /// Drug leaves the last key in place.
        /// </summary>
        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DrugFormulations.Contains(this))
            {
                previousValue.DrugFormulations.Remove(this);
            }
    
            if (Drug != null)
            {
                if (!Drug.DrugFormulations.Contains(this))
                {
                    Drug.DrugFormulations.Add(this);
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
        
        /// <summary>
        /// Handles CollectionChanged on FormularyDrugs, keeping each item's DrugFormulation in step
        /// with membership; it does nothing during deserialization.
        /// </summary>
        private void FixupFormularyDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (FormularyDrug item in e.NewItems)
                {
                    // Points the item back at this formulation; the item starts tracking before
                    // its addition is recorded.
                    item.DrugFormulation = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FormularyDrugs", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (FormularyDrug item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item that
                    // has already moved to another formulation keeps its new owner.
                    if (ReferenceEquals(item.DrugFormulation, this))
                    {
                        item.DrugFormulation = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded whether or not the back-reference was cleared.
                        ChangeTracker.RecordRemovalFromCollectionProperties("FormularyDrugs", item);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
