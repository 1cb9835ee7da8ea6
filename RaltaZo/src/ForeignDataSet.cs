/*
 * Represents one externally sourced record as a self-tracking entity that serializes as a data
 * contract. It keeps its links to a Patient, a PatientVisit and a collection of ForeignDataValue
 * items consistent on both sides. Scalar setters raise notifications through OnPropertyChanged,
 * which also moves the ChangeTracker to Modified. Navigation setters call a Fixup method that
 * updates the other side's ForeignDataSets collection, copies the related GUID into the foreign
 * key and records the old reference in the tracker. While IsDeserializing is set between the two
 * serialization callbacks, fixups are skipped, and tracking is switched on once deserialization
 * ends; a tracker moving to Deleted clears every navigation link.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference=true makes the data contract serializer preserve object identity, so the
    /// back-references between this set, its Patient, PatientVisit and values can be written
    /// without endless recursion; KnownType lists the related types that may appear in the graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(ForeignDataValue))]
    public class ForeignDataSet : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: once tracking is enabled it may change only while the object is in the
        /// Added state, and any other state throws before the field is touched. Assigning the
        /// current value is a no-op and raises nothing.
        /// </summary>
        [DataMember]
        public global::System.Int32 ForeignDataSetID
        {
            get
            {
                return _foreignDataSetID;
            }
            set
            {
                if (_foreignDataSetID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property '" + "ForeignDataSetID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _foreignDataSetID = value;
                    OnPropertyChanged("ForeignDataSetID");
                }
            }
        }
        private global::System.Int32 _foreignDataSetID;
    
        /// <summary>
        /// The plain scalar properties share one pattern: an unchanged value returns at once,
        /// otherwise the field is stored and OnPropertyChanged marks the object Modified (unless
        /// Added or Deleted) and notifies listeners.
        /// </summary>
        [DataMember]
        public global::System.String Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        private global::System.String _source;
    
        [DataMember]
        public global::System.String ForeignID
        {
            get
            {
                return _foreignID;
            }
            set
            {
                if (_foreignID != value)
                {
                    _foreignID = value;
                    OnPropertyChanged("ForeignID");
                }
            }
        }
        private global::System.String _foreignID;
    
        [DataMember]
        public global::System.String ForeignPatientID
        {
            get
            {
                return _foreignPatientID;
            }
            set
            {
                if (_foreignPatientID != value)
                {
                    _foreignPatientID = value;
                    OnPropertyChanged("ForeignPatientID");
                }
            }
        }
        private global::System.String _foreignPatientID;
    
        [DataMember]
        public global::System.String ForeignVisitID
        {
            get
            {
                return _foreignVisitID;
            }
            set
            {
                if (_foreignVisitID != value)
                {
                    _foreignVisitID = value;
                    OnPropertyChanged("ForeignVisitID");
                }
            }
        }
        private global::System.String _foreignVisitID;
    
        [DataMember]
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
    
        [DataMember]
        public global::System.String AccountID
        {
            get
            {
                return _accountID;
            }
            set
            {
                if (_accountID != value)
                {
                    _accountID = value;
                    OnPropertyChanged("AccountID");
                }
            }
        }
        private global::System.String _accountID;
    
        /// <summary>
        /// Nullable comparison treats two nulls as equal, so assigning null to an already null DOS
        /// raises no notification.
        /// </summary>
        [DataMember]
        public global::System.Nullable<global::System.DateTime> DOS
        {
            get
            {
                return _dOS;
            }
            set
            {
                if (_dOS != value)
                {
                    _dOS = value;
                    OnPropertyChanged("DOS");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _dOS;
    
        /// <summary>
        /// Foreign key to Patient. The old value goes to RecordOriginalValue before anything
        /// changes, and outside deserialization a Patient whose GUID differs from the new value is
        /// detached so key and reference cannot disagree.
        /// </summary>
        [DataMember]
        public global::System.Nullable<global::System.Guid> PatientGUID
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
                    // When FixupPatient calls this setter, _patient already holds the new Patient
                    // whose GUID equals value, so the reference is kept.
                    if (!IsDeserializing && this.Patient != null && this.Patient.PatientGUID != value)
                    {
                        // Clearing Patient runs FixupPatient, which with skipKeys false sets
                        // PatientGUID to null through this same setter; the assignment below then
                        // overwrites that null, which is why it must come after this step.
                        // Example: Patient has g1 and value is g2, so Patient becomes null, the
                        // nested call stores null, and _patientGUID ends as g2.
                        this.Patient = null;
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _patientGUID;
    
        /// <summary>
        /// Same rules as PatientGUID, applied to the PatientVisit reference and FixupPatientVisit.
        /// </summary>
        [DataMember]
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
                    if (!IsDeserializing && this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                    {
                        this.PatientVisit = null;
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _patientVisitGUID;
    
        [DataMember]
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
    
        [DataMember]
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
    
        [DataMember]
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

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Only a different instance counts as a change, since ReferenceEquals is used;
        /// FixupPatient then moves this set from the old Patient's ForeignDataSets to the new one's
        /// and updates PatientGUID.
        /// </summary>
        [DataMember]
        public Patient Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    // Stored before the fixup so FixupPatient and the nested PatientGUID setter
                    // both see the new reference.
                    _patient = value;
                    FixupPatient(previousValue);
                    // Navigation changes only notify listeners; the tracker state is not set to
                    // Modified here.
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        /// <summary>
        /// Mirrors Patient, using FixupPatientVisit and PatientVisitGUID.
        /// </summary>
        [DataMember]
        public PatientVisit PatientVisit
        {
            get { return _patientVisit; }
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
    
        /// <summary>
        /// Created lazily on first read, with FixupForeignDataValues hooked to CollectionChanged so
        /// adds and removes keep each item's ForeignDataSet back-reference in step.
        /// </summary>
        [DataMember]
        public TrackableCollection<ForeignDataValue> ForeignDataValues
        {
            get
            {
                if (_foreignDataValues == null)
                {
                    _foreignDataValues = new TrackableCollection<ForeignDataValue>();
                    _foreignDataValues.CollectionChanged += FixupForeignDataValues;
                }
                return _foreignDataValues;
            }
            set
            {
                if (!ReferenceEquals(_foreignDataValues, value))
                {
                    // Replacing the whole collection raises no CollectionChanged, so no per-item
                    // additions or removals would be recorded; it is therefore refused while
                    // tracking is on.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one, so the discarded
                    // collection no longer rewires items to this set.
                    if (_foreignDataValues != null)
                    {
                        _foreignDataValues.CollectionChanged -= FixupForeignDataValues;
                    }
                    _foreignDataValues = value;
                    if (_foreignDataValues != null)
                    {
                        _foreignDataValues.CollectionChanged += FixupForeignDataValues;
                    }
                    OnNavigationPropertyChanged("ForeignDataValues");
                }
            }
        }
        private TrackableCollection<ForeignDataValue> _foreignDataValues;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so a new object is still treated
        /// as added and a deleted one stays deleted. Reading ChangeTracker here creates a tracker
        /// if none exists.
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
        /// Raises the same event as OnPropertyChanged but leaves the tracker state alone; reference
        /// changes are recorded as original values by the Fixup methods instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly, so subscribers must go through INotifyPropertyChanged; both
        /// notify paths raise the private _propertyChanged event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Created lazily and wired to HandleObjectStateChanging. The setter unhooks the old
        /// tracker before hooking the new one, so a replaced tracker no longer clears this object's
        /// links; after setting null, the next read creates a fresh tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker; }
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
        /// Reacts before the state becomes Deleted by dropping all navigation links, so related
        /// objects stop referencing this one.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Skipped entirely during deserialization. The previous Patient loses this set from its
        /// ForeignDataSets, the new one gains it once (Contains prevents duplicates), and
        /// PatientGUID follows the new Patient; with no Patient it becomes null unless skipKeys is
        /// true.
        /// </summary>
        private void FixupPatient(Patient previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ForeignDataSets.Contains(this))
            {
                previousValue.ForeignDataSets.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.ForeignDataSets.Contains(this))
                {
                    Patient.ForeignDataSets.Add(this);
                }
                PatientGUID = Patient.PatientGUID;
            }
            else if (!skipKeys)
            {
                PatientGUID = null;
            }
            // With tracking on, the previous reference is recorded as the original Patient, unless
            // the recorded original is the Patient now assigned, meaning the change was undone, in
            // which case the entry is removed. Example: A to B records A; going back to A finds A
            // and removes the entry.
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
                // A newly attached Patient starts tracking as well, so both ends of the link are
                // tracked.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPatient for the PatientVisit link, PatientVisitGUID and the visit's
        /// ForeignDataSets.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ForeignDataSets.Contains(this))
            {
                previousValue.ForeignDataSets.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.ForeignDataSets.Contains(this))
                {
                    PatientVisit.ForeignDataSets.Add(this);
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
                    && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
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
    
        /// <summary>
        /// Runs on each CollectionChanged of ForeignDataValues and does nothing during
        /// deserialization. Added items are pointed back at this set and, when tracking is on here,
        /// start tracking themselves and are recorded as additions.
        /// </summary>
        private void FixupForeignDataValues(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ForeignDataValue item in e.NewItems)
                {
                    item.ForeignDataSet = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ForeignDataValues", item);
                    }
                }
            }
    
            // A removed item's back-reference is cleared only if it still points at this set, so
            // an item already moved to another set keeps its new owner; the removal is recorded
            // whenever tracking is on.
            if (e.OldItems != null)
            {
                foreach (ForeignDataValue item in e.OldItems)
                {
                    if (ReferenceEquals(item.ForeignDataSet, this))
                    {
                        item.ForeignDataSet = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ForeignDataValues", item);
                    }
                }
            }
        }

        #endregion

        #region Serialization & Deserialization
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; while set, the Fixup
        /// methods return early and the GUID setters keep navigation references, so the incoming
        /// graph is taken as it is.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "The cast is necessary when proxies are in use.")]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Enabled only after all members are read, so later edits go through the tracking
            // branches of the key setter and Fixup methods.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Runs when the tracker moves to Deleted. Setting each reference to null goes through its
        /// Fixup, which removes this set from the old collections and clears PatientGUID and
        /// PatientVisitGUID; Clear then empties ForeignDataValues, with FixupForeignDataValues
        /// handling the items the collection reports as removed.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            PatientVisit = null;
            ForeignDataValues.Clear();
        }
        #endregion
    }
}
