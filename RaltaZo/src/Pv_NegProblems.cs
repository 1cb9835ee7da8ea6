/*
 * Holds one record linking a patient, an optional patient visit and a problem, and keeps its key
 * values, its three navigation references and the parents' back-collections consistent while
 * reporting changes to an ObjectChangeTracker. Scalar key setters record the old value and drop a
 * loaded parent whose key no longer matches. Navigation setters hand off to a Fixup method that
 * moves this record between parent collections and copies the parent's key back. OnPropertyChanged
 * moves the tracker to Modified, while navigation changes only raise PropertyChanged. The
 * deserialization callbacks bracket a phase in which fixup and parent checks are skipped, and
 * tracking is switched on when that phase ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the data contract serializer keep object identity, so a parent that holds
    /// this record in its Pv_NegProblems collection and is also referenced back from it is written
    /// once rather than looping; the KnownType entries let the serializer resolve the related
    /// types.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(Problem))]
    public class Pv_NegProblems: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
   	
        /// <summary>
        /// Key of this record. Once tracking is on, the key may change only while the tracker state
        /// is Added; otherwise the setter throws before the field is touched, so a tracked, already
        /// existing record keeps its identity.
        /// </summary>
        [DataMember]
        public System.Guid Pv_NegProblemGUID
        {
            get { return _pv_NegProblemGUID; }
            set
            {
                // Assigning the current value is a no-op, so no event fires and the tracker state
                // is left as it is.
                if (_pv_NegProblemGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pv_NegProblemGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pv_NegProblemGUID = value;
                    OnPropertyChanged("Pv_NegProblemGUID");
                }
            }
        }
        private System.Guid _pv_NegProblemGUID;
    
        /// <summary>
        /// Foreign key to the patient. The old value is handed to the tracker first, then a loaded
        /// Patient whose own key differs is dropped, so the key and the reference never disagree
        /// after a direct key change.
        /// </summary>
        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // When FixupPatient copies Patient.PatientGUID into this property the two
                        // values already match, so this check leaves the reference it has just set
                        // in place.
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
        private System.Guid _patientGUID;
    
        /// <summary>
        /// Nullable foreign key to the visit, following the same pattern as PatientGUID; null means
        /// the record is tied to no visit.
        /// </summary>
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
        private Nullable<System.Guid> _patientVisitGUID;
    
        /// <summary>
        /// Integer key of the linked problem; a loaded Problem with a different ProblemID is
        /// dropped when this changes outside deserialization.
        /// </summary>
        [DataMember]
        public int ProblemID
        {
            get { return _problemID; }
            set
            {
                if (_problemID != value)
                {
                    ChangeTracker.RecordOriginalValue("ProblemID", _problemID);
                    if (!IsDeserializing)
                    {
                        if (Problem != null && Problem.ProblemID != value)
                        {
                            Problem = null;
                        }
                    }
                    _problemID = value;
                    OnPropertyChanged("ProblemID");
                }
            }
        }
        private int _problemID;
    
        /// <summary>
        /// From here to StatusID the setters only compare, store and call OnPropertyChanged; unlike
        /// the key properties, none of them records an original value.
        /// </summary>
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

        #endregion
        #region Navigation Properties
    
    	/// <summary>
    	/// A change is detected by reference, so assigning a distinct Patient instance with the
    	/// same key still runs fixup. The field is written before FixupPatient runs because the
    	/// fixup reads Patient for the new side and receives the old one only as its argument.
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
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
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
    
        [DataMember]
        public Problem Problem
        {
            get { return _problem; }
            set
            {
                if (!ReferenceEquals(_problem, value))
                {
                    var previousValue = _problem;
                    _problem = value;
                    FixupProblem(previousValue);
                    OnNavigationPropertyChanged("Problem");
                }
            }
        }
        private Problem _problem;

        #endregion

        #region State Management

        /// <summary>
        /// Any scalar change marks the record Modified unless it is Added or Deleted; those two
        /// states are kept so a new record is not turned into an update and a deleted one is not
        /// revived. Listeners are notified afterwards.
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
        /// Navigation changes raise PropertyChanged but leave the state alone; when fixup copies a
        /// differing key, that key setter is what marks the record Modified.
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
        /// INotifyPropertyChanged interface; both raisers read the private backing event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first access, so this getter never returns null, and the state-change
            // handler is wired at the same moment.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // The state-change subscription moves from the old tracker to the new one, so a
            // replaced tracker no longer triggers ClearNavigationProperties here; assigning null
            // leaves no tracker until the getter builds a fresh one.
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
    
        /// <summary>
        /// Entering Deleted detaches the record from its patient, visit and problem, and their
        /// fixups remove it from each parent's Pv_NegProblems collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; the key setters and
        /// fixup methods test it so partly restored objects are not rewired.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is enabled after each deserialized record, so from then on changing the key
            // throws unless the state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Only the references are cleared. The non-nullable PatientGUID and ProblemID keep their
        /// last values because their fixups have no branch for a null parent, while
        /// FixupPatientVisit sets PatientVisitGUID to null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            PatientVisit = null;
            Problem = null;
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps both ends of the patient link in step: removes this record from the previous
        /// patient's collection, adds it to the new one if absent, and copies the new patient's key
        /// into PatientGUID.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make removal and addition idempotent, so repeating fixup for the
            // same link never adds the record twice.
            if (previousValue != null && previousValue.Pv_NegProblems.Contains(this))
            {
                previousValue.Pv_NegProblems.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pv_NegProblems.Contains(this))
                {
                    Patient.Pv_NegProblems.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
            // Example: Patient changes from A to B, so the tracker records A as the original;
            // changing back to A finds the stored A equal to the current value and removes the
            // entry, so the link no longer counts as changed.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient") && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                // A newly attached patient that is not yet tracked is started, so its own later
                // changes are recorded as well.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPatient, except that clearing the visit also sets PatientVisitGUID to
        /// null unless skipKeys is true.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_NegProblems.Contains(this))
            {
                previousValue.Pv_NegProblems.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pv_NegProblems.Contains(this))
                {
                    PatientVisit.Pv_NegProblems.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            else if (!skipKeys)
            {
                // This runs the PatientVisitGUID setter with PatientVisit already null, so the
                // setter records the old key and marks the record Modified without calling back
                // into this method.
                PatientVisitGUID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit") && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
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
        /// Same steps as FixupPatient; ProblemID is an int, so setting Problem to null leaves the
        /// old ProblemID in place.
        /// </summary>
        private void FixupProblem(Problem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_NegProblems.Contains(this))
            {
                previousValue.Pv_NegProblems.Remove(this);
            }
    
            if (Problem != null)
            {
                if (!Problem.Pv_NegProblems.Contains(this))
                {
                    Problem.Pv_NegProblems.Add(this);
                }
                if (ProblemID != Problem.ProblemID)
                {
                    ProblemID = Problem.ProblemID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Problem") && (ChangeTracker.OriginalValues["Problem"] == Problem))
                {
                    ChangeTracker.OriginalValues.Remove("Problem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Problem", previousValue);
                }
                if (Problem != null && !Problem.ChangeTracker.ChangeTrackingEnabled)
                {
                    Problem.StartTracking();
                }
            }
        }

        #endregion
    }
}
