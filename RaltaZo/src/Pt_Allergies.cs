/*
 * Represents one patient allergy record keyed by Pt_AllergyGUID, with foreign-key columns for
 * patient, allergen, severity and visit, a reference property for each, and a collection of
 * Pt_Allergy_Reactions. Each key and its reference are kept in step from both sides. Setting a key
 * drops a reference whose id no longer matches. Setting a reference runs a Fixup method that moves
 * this record between the related objects' Pt_Allergies collections and copies the related id into
 * the key. While tracking is on, the fixups record original references and start tracking related
 * objects, and IsDeserializing suppresses all fixups until OnDeserializedMethod enables tracking.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Each KnownType names a type reachable from this record's members so it can be read back;
    /// IsReference=true lets the related objects and their back-references to this record be
    /// written once each.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Pt_Allergy_Reactions))]
    [KnownType(typeof(Allergen))]
    [KnownType(typeof(AllergySeverity))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    public class Pt_Allergies: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid Pt_AllergyGUID
        {
            get { return _pt_AllergyGUID; }
            set
            {
                if (_pt_AllergyGUID != value)
                {
                    // Changing the GUID of a tracked record that is not Added throws; writing the
                    // current GUID again stops at the equality check above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_AllergyGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_AllergyGUID = value;
                    OnPropertyChanged("Pt_AllergyGUID");
                }
            }
        }
        private System.Guid _pt_AllergyGUID;
    
        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // The old key goes to RecordOriginalValue before any other step, and this call
                    // is made whether or not tracking is enabled.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // A loaded Patient whose PatientGUID differs from the new value is
                        // detached so key and reference never disagree. For example, with Patient
                        // holding GUID A, setting B runs Patient = null, whose FixupPatient
                        // removes this record from A's Pt_Allergies, and only then stores B.
                        // During deserialization the check is skipped and both are stored as they
                        // come.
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
        private System.Guid _patientGUID;
    
        [DataMember]
        public int AllergenID
        {
            get { return _allergenID; }
            set
            {
                if (_allergenID != value)
                {
                    ChangeTracker.RecordOriginalValue("AllergenID", _allergenID);
                    if (!IsDeserializing)
                    {
                        // Same detach rule for Allergen; FixupAllergen never writes AllergenID
                        // when the reference becomes null, so the id stored below is what remains.
                        if (this.Allergen != null && this.Allergen.AllergenID != value)
                        {
                            this.Allergen = null;
                        }
                    }
                    _allergenID = value;
                    OnPropertyChanged("AllergenID");
                }
            }
        }
        private int _allergenID;
    
        [DataMember]
        public string Description
        {
            get { return _description; }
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
    
        [DataMember]
        public Nullable<int> AllergySeverityID
        {
            get { return _allergySeverityID; }
            set
            {
                if (_allergySeverityID != value)
                {
                    ChangeTracker.RecordOriginalValue("AllergySeverityID", _allergySeverityID);
                    if (!IsDeserializing)
                    {
                        // Comparing with a Nullable<int> treats null as unequal to any loaded id,
                        // so setting null while a severity with id 3 is attached also detaches it.
                        // Detaching runs FixupAllergySeverity, which sets AllergySeverityID to
                        // null in a nested call that records 3 and raises PropertyChanged. This
                        // setter then stores the value it was given, for example 5, over that
                        // null.
                        if (this.AllergySeverity != null && this.AllergySeverity.AllergySeverityID != value)
                        {
                            this.AllergySeverity = null;
                        }
                    }
                    _allergySeverityID = value;
                    OnPropertyChanged("AllergySeverityID");
                }
            }
        }
        private Nullable<int> _allergySeverityID;
    
        [DataMember]
        public string AllergyStart
        {
            get { return _allergyStart; }
            set
            {
                if (_allergyStart != value)
                {
                    _allergyStart = value;
                    OnPropertyChanged("AllergyStart");
                }
            }
        }
        private string _allergyStart;
    
        [DataMember]
        public string AllergyEnd
        {
            get { return _allergyEnd; }
            set
            {
                if (_allergyEnd != value)
                {
                    _allergyEnd = value;
                    OnPropertyChanged("AllergyEnd");
                }
            }
        }
        private string _allergyEnd;
    
        [DataMember]
        public string ReportedBy
        {
            get { return _reportedBy; }
            set
            {
                if (_reportedBy != value)
                {
                    _reportedBy = value;
                    OnPropertyChanged("ReportedBy");
                }
            }
        }
        private string _reportedBy;
    
        [DataMember]
        public string Comment
        {
            get { return _comment; }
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
            get { return _deleteComment; }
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
    
        [DataMember]
        public Nullable<System.Guid> PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // As with the severity key, detaching a visit runs FixupPatientVisit,
                        // which briefly nulls PatientVisitGUID before the new value is stored
                        // below.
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
        private Nullable<System.Guid> _patientVisitGUID;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Allergen Allergen
        {
            get { return _allergen; }
            set
            {
                if (!ReferenceEquals(_allergen, value))
                {
                    // The field is updated before FixupAllergen runs, so the fixup sees the new
                    // reference through the property and the old one as its argument; assigning
                    // the reference already held returns at the ReferenceEquals check with no
                    // fixup.
                    var previousValue = _allergen;
                    _allergen = value;
                    FixupAllergen(previousValue);
                    OnNavigationPropertyChanged("Allergen");
                }
            }
        }
        private Allergen _allergen;
    
        [DataMember]
        public AllergySeverity AllergySeverity
        {
            get { return _allergySeverity; }
            set
            {
                if (!ReferenceEquals(_allergySeverity, value))
                {
                    var previousValue = _allergySeverity;
                    _allergySeverity = value;
                    FixupAllergySeverity(previousValue);
                    OnNavigationPropertyChanged("AllergySeverity");
                }
            }
        }
        private AllergySeverity _allergySeverity;
    
        [DataMember]
        public Patient Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        [DataMember]
        public TrackableCollection<Pt_Allergy_Reactions> Pt_Allergy_Reactions
        {
            get
            {
                // Created on first read and wired to FixupPt_Allergy_Reactions, so every reaction
                // added through it gets its back-reference and tracking records.
                if (_pt_Allergy_Reactions == null)
                {
                    _pt_Allergy_Reactions = new TrackableCollection<Pt_Allergy_Reactions>();
                    _pt_Allergy_Reactions.CollectionChanged += FixupPt_Allergy_Reactions;
                }
                return _pt_Allergy_Reactions;
            }
            set
            {
                if (!ReferenceEquals(_pt_Allergy_Reactions, value))
                {
                    // Swapping in a whole collection is refused while tracking, since its items
                    // would not pass through FixupPt_Allergy_Reactions; with tracking off, only
                    // the handler moves to the new collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Allergy_Reactions != null)
                    {
                        _pt_Allergy_Reactions.CollectionChanged -= FixupPt_Allergy_Reactions;
                    }
                    _pt_Allergy_Reactions = value;
                    if (_pt_Allergy_Reactions != null)
                    {
                        _pt_Allergy_Reactions.CollectionChanged += FixupPt_Allergy_Reactions;
                    }
                    OnNavigationPropertyChanged("Pt_Allergy_Reactions");
                }
            }
        }
        private TrackableCollection<Pt_Allergy_Reactions> _pt_Allergy_Reactions;
    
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

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Every primitive and foreign-key setter ends here. Any state other than Added or Deleted
        /// becomes Modified, so a key copied in by a fixup also marks the record Modified, and this
        /// happens whether or not tracking is enabled.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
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
        /// Reference and collection replacements notify listeners without touching the state; a key
        /// copied in by a fixup still reaches OnPropertyChanged through its own setter.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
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

        #endregion

        /// <summary>
        /// Created lazily and hooked to HandleObjectStateChanging in both the getter and the
        /// setter; because OnPropertyChanged reads it, the first property write creates a tracker
        /// if none was supplied.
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
        /// On a move to Deleted, ClearNavigationProperties takes this record out of the
        /// Pt_Allergies collections of its allergen, severity, patient and visit.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Moves this record from the old allergen's Pt_Allergies into the new one's and copies the
        /// allergen's id into AllergenID. The Contains checks keep the record from being removed or
        /// added twice when the other end has already done its part. AllergenID is a plain int, so
        /// clearing the reference leaves the last id in place.
        /// </summary>
        private void FixupAllergen(Allergen previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergies.Contains(this))
            {
                previousValue.Pt_Allergies.Remove(this);
            }
    
            if (Allergen != null)
            {
                if (!Allergen.Pt_Allergies.Contains(this))
                {
                    Allergen.Pt_Allergies.Add(this);
                }
                if (AllergenID != Allergen.AllergenID)
                {
                    AllergenID = Allergen.AllergenID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The original reference is kept once per change. If the entry under Allergen is
                // the reference now assigned, the change is a revert and the entry is dropped;
                // otherwise previousValue is recorded. For example, from A, setting B records A,
                // and setting A again finds A under Allergen and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Allergen")
                    && ChangeTracker.OriginalValues["Allergen"] == Allergen)
                {
                    ChangeTracker.OriginalValues.Remove("Allergen");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Allergen", previousValue);
                }
                // A newly attached allergen starts tracking as well, so its own changes are
                // recorded alongside this record's.
                if (Allergen != null && !Allergen.ChangeTracker.ChangeTrackingEnabled)
                {
                    Allergen.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Works like FixupAllergen, but the severity key is nullable. Unless skipKeys is set,
        /// clearing the reference also sets AllergySeverityID to null, which reenters that setter,
        /// records the old id and raises PropertyChanged.
        /// </summary>
        private void FixupAllergySeverity(AllergySeverity previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergies.Contains(this))
            {
                previousValue.Pt_Allergies.Remove(this);
            }
    
            if (AllergySeverity != null)
            {
                if (!AllergySeverity.Pt_Allergies.Contains(this))
                {
                    AllergySeverity.Pt_Allergies.Add(this);
                }
                // The id is copied through the AllergySeverityID setter. Since AllergySeverity
                // already matches the new id there, its detach check fails and the reference
                // stays.
                if (AllergySeverityID != AllergySeverity.AllergySeverityID)
                {
                    AllergySeverityID = AllergySeverity.AllergySeverityID;
                }
            }
            else if (!skipKeys)
            {
                AllergySeverityID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AllergySeverity")
                    && ChangeTracker.OriginalValues["AllergySeverity"] == AllergySeverity)
                {
                    ChangeTracker.OriginalValues.Remove("AllergySeverity");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AllergySeverity", previousValue);
                }
                if (AllergySeverity != null && !AllergySeverity.ChangeTracker.ChangeTrackingEnabled)
                {
                    AllergySeverity.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the patient; PatientGUID is a non-nullable Guid, so clearing Patient
        /// leaves the old GUID in place.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergies.Contains(this))
            {
                previousValue.Pt_Allergies.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Allergies.Contains(this))
                {
                    Patient.Pt_Allergies.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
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
        /// The visit link is optional. With skipKeys false, removing the visit sets
        /// PatientVisitGUID to null, while attaching one copies its PatientVisitGUID.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergies.Contains(this))
            {
                previousValue.Pt_Allergies.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Allergies.Contains(this))
                {
                    PatientVisit.Pt_Allergies.Add(this);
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
    
        /// <summary>
        /// Keeps each reaction's Pt_Allergies back-reference in step with membership here. An added
        /// reaction is pointed at this record, and a removed one is unlinked only if it still
        /// points here, so a reaction already moved to another allergy record keeps that link.
        /// </summary>
        private void FixupPt_Allergy_Reactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_Allergy_Reactions item in e.NewItems)
                {
                    item.Pt_Allergies = this;
                    // A tracked record starts tracking each untracked reaction it takes in before
                    // logging the addition under the Pt_Allergy_Reactions name.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Allergy_Reactions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pt_Allergy_Reactions item in e.OldItems)
                {
                    if (ReferenceEquals(item.Pt_Allergies, this))
                    {
                        item.Pt_Allergies = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Allergy_Reactions", item);
                    }
                }
            }
        }

        #endregion

        #region Serialization Methods
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While set, setters still store keys and references but skip the detach checks and
            // every Fixup method, so the graph read from the stream is not rearranged.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only after the flag is cleared; from then on the GUID key is locked
            // unless the record is Added, and the reactions collection cannot be replaced.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
    
        #region Private Helpers
    
        /// <summary>
        /// Each null assignment runs its fixup, which removes this record from the related object's
        /// Pt_Allergies. The severity and visit fixups also null their keys, while AllergenID and
        /// PatientGUID keep their last values because those fixups write a key only when a
        /// reference is present.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Allergen = null;
            AllergySeverity = null;
            Patient = null;
            Pt_Allergy_Reactions.Clear();
            PatientVisit = null;
        }

        #endregion

        #region Private Members
    
        /// <summary>
        /// Written only by the two serialization callbacks; derived classes may read it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        #endregion

    }
}
