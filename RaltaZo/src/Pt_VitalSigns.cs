/*
 * Holds one record of readings (SBP, DBP, MAP, HR, RR, Pulse, SpO2, Temperature and related
 * values) keyed by a GUID and linked to a Patient and to two child collections, Doc_VitalSigns and
 * Pv_VitalSigns. Each scalar setter writes its backing field only when the new value differs, then
 * calls OnPropertyChanged, which moves the ObjectChangeTracker to Modified unless it is Added or
 * Deleted and raises PropertyChanged. The Patient setter and the collections' CollectionChanged
 * handlers run fixup methods that keep both ends of each link consistent, copy the foreign key,
 * record original values and collection edits in the tracker, and start tracking on related
 * entities. While a serializer fills the object, IsDeserializing turns fixup off, and tracking is
 * switched on once deserialization ends. When the tracker moves to Deleted, the navigation
 * properties are cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true makes DataContractSerializer keep object identity, so the cycle formed by
    /// this entity, its Patient and that Patient's Pt_VitalSigns collection serializes as shared
    /// references rather than recursing; the KnownType entries let the serializer resolve the
    /// related entity types in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(Pv_VitalSigns))]
    [KnownType(typeof(Doc_VitalSigns))]
    public class Pt_VitalSigns : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: it can change freely while tracking is off or while the object is Added,
        /// but once a tracked object is Unchanged, Modified or Deleted any different value throws.
        /// </summary>
        [DataMember]
        public global::System.Guid Pt_VitalSignsGUID
        {
            get
            {
                return _pt_VitalSignsGUID;
            }
            set
            {
                if (_pt_VitalSignsGUID != value)
                {
                    // Assigning the current value never reaches this check, so re-setting the same
                    // key is always allowed.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_VitalSignsGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_VitalSignsGUID = value;
                    OnPropertyChanged("Pt_VitalSignsGUID");
                }
            }
        }
        private global::System.Guid _pt_VitalSignsGUID;
    
        /// <summary>
        /// Foreign key to Patient, kept consistent with the Patient navigation property in both
        /// directions.
        /// </summary>
        [DataMember]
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
                    // The pre-change key is handed to the tracker before the field is overwritten,
                    // so the tracker can see the value the object had before this edit.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // Skipped while deserializing so that a Patient read from the stream is not
                    // dropped by the key assignment that comes alongside it.
                    if (!IsDeserializing)
                    {
                        // Example: Patient has key A and the new value is B, so Patient is cleared
                        // and B is stored; when FixupPatient assigns Patient.PatientGUID (value
                        // A), the keys match and the reference is kept.
                        if (Patient != null && Patient.PatientGUID != value)
                        {
                            // Going through the Patient setter runs FixupPatient, which removes
                            // this entity from the old patient's Pt_VitalSigns and records the old
                            // Patient as an original value.
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _patientGUID;
    
        /// <summary>
        /// Nullable comparison uses lifted operators: null versus null counts as equal and null
        /// versus 5 as different, so re-assigning the same reading neither raises PropertyChanged
        /// nor marks the object Modified.
        /// </summary>
        [DataMember]
        public Nullable<int> SBP
        {
            get
            {
                return _sBP;
            }
            set
            {
                if (_sBP != value)
                {
                    _sBP = value;
                    OnPropertyChanged("SBP");
                }
            }
        }
        private Nullable<int> _sBP;
    
        [DataMember]
        public Nullable<int> DBP
        {
            get
            {
                return _dBP;
            }
            set
            {
                if (_dBP != value)
                {
                    _dBP = value;
                    OnPropertyChanged("DBP");
                }
            }
        }
        private Nullable<int> _dBP;
    
        [DataMember]
        public Nullable<int> MAP
        {
            get
            {
                return _mAP;
            }
            set
            {
                if (_mAP != value)
                {
                    _mAP = value;
                    OnPropertyChanged("MAP");
                }
            }
        }
        private Nullable<int> _mAP;
    
        [DataMember]
        public Nullable<int> HR
        {
            get
            {
                return _hR;
            }
            set
            {
                if (_hR != value)
                {
                    _hR = value;
                    OnPropertyChanged("HR");
                }
            }
        }
        private Nullable<int> _hR;
    
        [DataMember]
        public Nullable<int> RR
        {
            get
            {
                return _rR;
            }
            set
            {
                if (_rR != value)
                {
                    _rR = value;
                    OnPropertyChanged("RR");
                }
            }
        }
        private Nullable<int> _rR;
    
        [DataMember]
        public Nullable<int> Pulse
        {
            get
            {
                return _pulse;
            }
            set
            {
                if (_pulse != value)
                {
                    _pulse = value;
                    OnPropertyChanged("Pulse");
                }
            }
        }
        private Nullable<int> _pulse;
    
        /// <summary>
        /// String inequality compares contents, so assigning an equal string held in another
        /// instance changes nothing.
        /// </summary>
        [DataMember]
        public string Oxygen
        {
            get
            {
                return _oxygen;
            }
            set
            {
                if (_oxygen != value)
                {
                    _oxygen = value;
                    OnPropertyChanged("Oxygen");
                }
            }
        }
        private string _oxygen;
    
        [DataMember]
        public Nullable<int> SpO2
        {
            get
            {
                return _spO2;
            }
            set
            {
                if (_spO2 != value)
                {
                    _spO2 = value;
                    OnPropertyChanged("SpO2");
                }
            }
        }
        private Nullable<int> _spO2;
    
        /// <summary>
        /// Decimal equality ignores scale, so replacing 36.5 with 36.50 counts as no change and is
        /// not stored or reported.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                if (_temperature != value)
                {
                    _temperature = value;
                    OnPropertyChanged("Temperature");
                }
            }
        }
        private Nullable<decimal> _temperature;
    
        [DataMember]
        public Nullable<int> Pain
        {
            get
            {
                return _pain;
            }
            set
            {
                if (_pain != value)
                {
                    _pain = value;
                    OnPropertyChanged("Pain");
                }
            }
        }
        private Nullable<int> _pain;
    
        [DataMember]
        public Nullable<decimal> Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                }
            }
        }
        private Nullable<decimal> _height;
    
        [DataMember]
        public string HeightUnit
        {
            get
            {
                return _heightUnit;
            }
            set
            {
                if (_heightUnit != value)
                {
                    _heightUnit = value;
                    OnPropertyChanged("HeightUnit");
                }
            }
        }
        private string _heightUnit;
    
        [DataMember]
        public Nullable<decimal> Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                if (_weight != value)
                {
                    _weight = value;
                    OnPropertyChanged("Weight");
                }
            }
        }
        private Nullable<decimal> _weight;
    
        [DataMember]
        public string WeightUnit
        {
            get
            {
                return _weightUnit;
            }
            set
            {
                if (_weightUnit != value)
                {
                    _weightUnit = value;
                    OnPropertyChanged("WeightUnit");
                }
            }
        }
        private string _weightUnit;
    
        [DataMember]
        public Nullable<decimal> BMI
        {
            get
            {
                return _bMI;
            }
            set
            {
                if (_bMI != value)
                {
                    _bMI = value;
                    OnPropertyChanged("BMI");
                }
            }
        }
        private Nullable<decimal> _bMI;
    
        [DataMember]
        public string MeasuredBy
        {
            get
            {
                return _measuredBy;
            }
            set
            {
                if (_measuredBy != value)
                {
                    _measuredBy = value;
                    OnPropertyChanged("MeasuredBy");
                }
            }
        }
        private string _measuredBy;
    
        /// <summary>
        /// Nullable DateTime equality compares ticks only, so a value that differs only in
        /// DateTimeKind is treated as unchanged.
        /// </summary>
        [DataMember]
        public Nullable<global::System.DateTime> MeasuredAt
        {
            get
            {
                return _measuredAt;
            }
            set
            {
                if (_measuredAt != value)
                {
                    _measuredAt = value;
                    OnPropertyChanged("MeasuredAt");
                }
            }
        }
        private Nullable<global::System.DateTime> _measuredAt;
    
        [DataMember]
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
    
        [DataMember]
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
        private string _deleteComment;
    
        [DataMember]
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
    
        /// <summary>
        /// DateTime equality compares ticks only, so a value with the same ticks but another Kind
        /// is not stored.
        /// </summary>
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
    
        /// <summary>
        /// Non-nullable, so a fresh object holds 0 until assigned.
        /// </summary>
        [DataMember]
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
    
        /// <summary>
        /// Plain nullable key with no navigation property here, so unlike PatientGUID it gets no
        /// fixup.
        /// </summary>
        [DataMember]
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
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private Nullable<global::System.Guid> _patientVisitGUID;
    
        [DataMember]
        public Nullable<int> Source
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
        private Nullable<int> _source;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// Child collection created on first read, so it is never null from the getter; the same
        /// read subscribes FixupDoc_VitalSigns, which links every later addition or removal back to
        /// this entity.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_VitalSigns> Doc_VitalSigns
        {
            get
            {
                if (_doc_VitalSigns == null)
                {
                    _doc_VitalSigns = new TrackableCollection<Doc_VitalSigns>();
                    _doc_VitalSigns.CollectionChanged += FixupDoc_VitalSigns;
                }
                return _doc_VitalSigns;
            }
            set
            {
                if (!ReferenceEquals(_doc_VitalSigns, value))
                {
                    // The collection can be swapped only while tracking is off, for example before
                    // OnDeserializedMethod enables it.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The outgoing collection and its items are unhooked so that they no longer
                    // follow this object's fixup or cascade-delete events.
                    if (_doc_VitalSigns != null)
                    {
                        _doc_VitalSigns.CollectionChanged -= FixupDoc_VitalSigns;
                        foreach (var item in _doc_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_VitalSigns = value;
                    // Items already in the incoming collection raise no CollectionChanged, so they
                    // get the cascade-delete hook here but their back-reference is not set and no
                    // addition is recorded.
                    if (_doc_VitalSigns != null)
                    {
                        _doc_VitalSigns.CollectionChanged += FixupDoc_VitalSigns;
                        foreach (var item in _doc_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    // Replacing a whole collection notifies listeners without marking the object
                    // Modified.
                    OnNavigationPropertyChanged("Doc_VitalSigns");
                }
            }
        }
        private TrackableCollection<Doc_VitalSigns> _doc_VitalSigns;
    
        /// <summary>
        /// Reference to the parent Patient; assigning it runs FixupPatient, which also copies the
        /// key into PatientGUID.
        /// </summary>
        [DataMember]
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
                    // The field is written before FixupPatient runs because the fixup reads the
                    // new Patient through the property.
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        [DataMember]
        public TrackableCollection<Pv_VitalSigns> Pv_VitalSigns
        {
            get
            {
                if (_pv_VitalSigns == null)
                {
                    _pv_VitalSigns = new TrackableCollection<Pv_VitalSigns>();
                    _pv_VitalSigns.CollectionChanged += FixupPv_VitalSigns;
                }
                return _pv_VitalSigns;
            }
            set
            {
                if (!ReferenceEquals(_pv_VitalSigns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_VitalSigns != null)
                    {
                        _pv_VitalSigns.CollectionChanged -= FixupPv_VitalSigns;
                        foreach (var item in _pv_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _pv_VitalSigns = value;
                    if (_pv_VitalSigns != null)
                    {
                        _pv_VitalSigns.CollectionChanged += FixupPv_VitalSigns;
                        foreach (var item in _pv_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Pv_VitalSigns");
                }
            }
        }
        private TrackableCollection<Pv_VitalSigns> _pv_VitalSigns;

        #endregion

        #region ChangeTracking
        
        /// <summary>
        /// State rule: Added stays Added, Deleted stays Deleted, and Unchanged or Modified becomes
        /// Modified; reading ChangeTracker here creates a tracker if none exists yet.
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
        /// Navigation changes leave the state alone; they are recorded through original values and
        /// collection records in the fixup methods instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit interface implementation, so subscribers must go through an
        /// INotifyPropertyChanged reference to attach.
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
    
        /// <summary>
        /// Custom change tracking support.  
        /// Useful when knowing when an entity goes from Unmodified to Modified and vice versa
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first read and wired to HandleObjectStateChanging, so the deletion
            // handler is attached whichever path first touches the tracker.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // The subscription moves with the tracker, so only the current one drives
            // HandleObjectStateChanging; assigning null is allowed, and the next read then creates
            // a fresh tracker.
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
        /// A move to Deleted detaches this entity from its Patient and empties both child
        /// collections before the state changes.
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
        /// True only between the OnDeserializing and OnDeserialized callbacks; while it is set,
        /// every fixup method returns at once and PatientGUID does not clear Patient.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Runs before the serializer assigns any member, so the setters called during reading skip
        /// fixup.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// After all members are read, fixup is enabled again and tracking is turned on so that
        /// later edits are recorded; the links read from the stream are used as they stand, without
        /// fixup.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Reading each collection creates it if it is absent; setting Patient to null runs
        /// FixupPatient, and the collection handlers run for whatever the collections report as
        /// removed.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Doc_VitalSigns.Clear();
            Patient = null;
            Pv_VitalSigns.Clear();
        }

        /// <summary>
        /// Keeps both ends of the Patient link in step: it leaves the old patient's collection,
        /// joins the new one, copies the key, and records the original Patient for the tracker.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks mean that a call made when the other side is already consistent
            // adds or removes nothing there.
            if (previousValue != null && previousValue.Pt_VitalSigns.Contains(this))
            {
                previousValue.Pt_VitalSigns.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_VitalSigns.Contains(this))
                {
                    Patient.Pt_VitalSigns.Add(this);
                }
                // The PatientGUID setter sees that the new key matches Patient.PatientGUID, so it
                // keeps Patient and only records the old key and marks the object Modified.
                PatientGUID = Patient.PatientGUID;
            }
            // Example: with original patient P1, setting P2 records P1; setting P1 again finds the
            // stored entry equal to the current Patient and removes it, so no change is left
            // recorded.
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
                // A newly linked Patient begins tracking too, so its own edits are captured along
                // with this entity's edits.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs for each change to Doc_VitalSigns: new items get their back-reference set, tracking
        /// started and the addition recorded; removed items are unlinked, recorded as removed and
        /// marked deleted.
        /// </summary>
        private void FixupDoc_VitalSigns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // NewItems is null for pure removals, and OldItems is null for pure additions, so each
            // block runs only when that side of the change exists.
            if (e.NewItems != null)
            {
                foreach (Doc_VitalSigns item in e.NewItems)
                {
                    // Setting the item's back-reference makes both ends agree whether the add
                    // started from the collection or from the item.
                    item.Pt_VitalSigns = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_VitalSigns", item);
                    }
                    // The cascade-delete hook is attached whether or not tracking is on, so
                    // deleting this object always reaches its children.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_VitalSigns item in e.OldItems)
                {
                    // An item that has already moved to another parent keeps its new parent; only
                    // a reference that still points here is cleared.
                    if (ReferenceEquals(item.Pt_VitalSigns, this))
                    {
                        item.Pt_VitalSigns = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_VitalSigns", item);
                        // An item still in the Added state has never been persisted, so it is only
                        // dropped from the collection and not marked as deleted.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unhooking the cascade-delete handler stops a removed item from being deleted
                    // later when this object is deleted.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
        /// <summary>
        /// Same fixup as FixupDoc_VitalSigns, applied to Pv_VitalSigns items and recorded in the
        /// tracker under the name "Pv_VitalSigns".
        /// </summary>
        private void FixupPv_VitalSigns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_VitalSigns item in e.NewItems)
                {
                    item.Pt_VitalSigns = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_VitalSigns", item);
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pv_VitalSigns item in e.OldItems)
                {
                    if (ReferenceEquals(item.Pt_VitalSigns, this))
                    {
                        item.Pt_VitalSigns = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_VitalSigns", item);
                        // As with the other collection, an item still in the Added state leaves
                        // without being marked deleted.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion
    }
}
