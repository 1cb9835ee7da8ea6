using System;
using System.ComponentModel;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// Serialized as a data contract with IsReference, so objects that point back at each other are
    /// written once as references instead of failing on the cycle. This covers Patient, the visit,
    /// and the Pv_Entries1/Pv_Entries2 pair.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(Entry))]
    [KnownType(typeof(EnumValue))]
    [KnownType(typeof(Pv_Entries))]
    public class Pv_Entries : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
        [DataMemberAttribute()]
        public global::System.Guid Pv_EntryGUID
        {
            get
            {
                return _pv_EntryGUID;
            }
            set
            {
                if (_pv_EntryGUID != value)
                {
                    // The key may change only while the entity is untracked or Added. Once it is
                    // Unchanged, Modified or Deleted, the change is rejected.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "Pv_EntryGUID" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // Pv_Entries2 shares this key, so a principal whose key no longer matches is
                    // dropped. This is skipped during deserialization, where members arrive in no
                    // fixed order and the navigation may be restored before the key.
                    if (!IsDeserializing && Pv_Entries2 != null && Pv_Entries2.Pv_EntryGUID != value)
                    {
                        Pv_Entries2 = null;
                    }
                    _pv_EntryGUID = value;
                    OnPropertyChanged("Pv_EntryGUID");
                }
            }
        }
        private global::System.Guid _pv_EntryGUID;
    
        [DataMemberAttribute()]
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
                    // The original key is captured before the navigation is cleared and the field
                    // is overwritten.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // During deserialization the key and the navigation may be set in either
                    // order, so a mismatch then is no reason to drop Patient.
                    if (!IsDeserializing)
                    {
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
        private global::System.Guid _patientGUID;
    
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
                        if (this.PatientVisit != null)
                        {
                            if (this.PatientVisit.PatientVisitGUID != value)
                            {
                                this.PatientVisit = null;
                            }
                        }
                    }
                    // This assignment must come after PatientVisit is cleared. Clearing runs
                    // FixupPatientVisit, which resets this key to null through this same setter,
                    // and only this outer assignment then stores the new value.
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private Nullable<global::System.Guid> _patientVisitGUID;
    
        [DataMemberAttribute()]
        public global::System.Int32 EntryID
        {
            get
            {
                return _entryID;
            }
            set
            {
                if (_entryID != value)
                {
                    ChangeTracker.RecordOriginalValue("EntryID", _entryID);
                    if (!IsDeserializing)
                    {
                        if (this.Entry != null && this.Entry.EntryID != value)
                        {
                            this.Entry = null;
                        }
                    }
                    // Clearing Entry above leaves EntryID as it was, because FixupEntry never
                    // resets this non-nullable key.
                    _entryID = value;
                    OnPropertyChanged("EntryID");
                }
            }
        }
        private global::System.Int32 _entryID;
    
        [DataMemberAttribute()]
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
                    // No original value is recorded for UserID; a change only moves the state to
                    // Modified through OnPropertyChanged.
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        private global::System.Int32 _userID;
    
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> ParentGUID
        {
            get
            {
                return _parentGUID;
            }
            set
            {
                if (_parentGUID != value)
                {
                    _parentGUID = value;
                    OnPropertyChanged("ParentGUID");
                }
            }
        }
        private Nullable<global::System.Guid> _parentGUID;
    
        [DataMemberAttribute()]
        public global::System.String StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                if (_stringValue != value)
                {
                    _stringValue = value;
                    OnPropertyChanged("StringValue");
                }
            }
        }
        private global::System.String _stringValue;
    
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateTimeValue
        {
            get
            {
                return _dateTimeValue;
            }
            set
            {
                if (_dateTimeValue != value)
                {
                    _dateTimeValue = value;
                    OnPropertyChanged("DateTimeValue");
                }
            }
        }
        private Nullable<global::System.DateTime> _dateTimeValue;
    
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> NumericValue
        {
            get
            {
                return _numericValue;
            }
            set
            {
                if (_numericValue != value)
                {
                    _numericValue = value;
                    OnPropertyChanged("NumericValue");
                }
            }
        }
        private Nullable<global::System.Decimal> _numericValue;
    
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> EnumValueID
        {
            get
            {
                return _enumValueID;
            }
            set
            {
                if (_enumValueID != value)
                {
                    ChangeTracker.RecordOriginalValue("EnumValueID", _enumValueID);
                    if (!IsDeserializing)
                    {
                        if (this.EnumValue != null)
                        {
                            if (this.EnumValue.EnumValueID != value)
                            {
                                this.EnumValue = null;
                            }
                        }
                    }
                    // The order is the same as for PatientVisitGUID. With EnumValue id 5, setting
                    // 7 first clears EnumValue, the fixup resets EnumValueID to null, and this
                    // line then stores 7.
                    _enumValueID = value;
                    OnPropertyChanged("EnumValueID");
                }
            }
        }
        private Nullable<global::System.Int32> _enumValueID;
    
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EntryStart
        {
            get
            {
                return _entryStart;
            }
            set
            {
                if (_entryStart != value)
                {
                    _entryStart = value;
                    OnPropertyChanged("EntryStart");
                }
            }
        }
        private Nullable<global::System.DateTime> _entryStart;
    
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EntryEnd
        {
            get
            {
                return _entryEnd;
            }
            set
            {
                if (_entryEnd != value)
                {
                    _entryEnd = value;
                    OnPropertyChanged("EntryEnd");
                }
            }
        }
        private Nullable<global::System.DateTime> _entryEnd;
    
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private global::System.String _description;
    
        [DataMemberAttribute()]
        public global::System.String Comment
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
        private global::System.String _comment;
    
        [DataMemberAttribute()]
        public global::System.String DeleteComment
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
        private global::System.String _deleteComment;
    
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

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Gets or sets the Entry.
        /// </summary>
        [DataMemberAttribute()]
        public Entry Entry
        {
            get
            {
                return _entry;
            }
            set
            {
                // ReferenceEquals is used rather than Equals, so a distinct but equal object still
                // counts as a change. When a fixup assigns the same instance back, the round trip
                // ends here.
                if (!ReferenceEquals(_entry, value))
                {
                    // The previous value is kept so the fixup can detach this entity from the old
                    // Entry's collection and record it as the original.
                    var previousValue = _entry;
                    _entry = value;
                    FixupEntry(previousValue);
                    OnNavigationPropertyChanged("Entry");
                }
            }
        }
        private Entry _entry;
    
        /// <summary>
        /// Gets or sets the EnumValue.
        /// </summary>
        [DataMemberAttribute()]
        public EnumValue EnumValue
        {
            get
            {
                return _enumValue;
            }
            set
            {
                if (!ReferenceEquals(_enumValue, value))
                {
                    var previousValue = _enumValue;
                    _enumValue = value;
                    FixupEnumValue(previousValue);
                    OnNavigationPropertyChanged("EnumValue");
                }
            }
        }
        private EnumValue _enumValue;
    
        /// <summary>
        /// Gets or sets the Patient.
        /// </summary>
        [DataMemberAttribute()]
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
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        /// <summary>
        /// Gets or sets the PatientVisit.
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
    
        /// <summary>
        /// Gets or sets the Pv_Entries1.
        /// </summary>
        [DataMemberAttribute()]
        public Pv_Entries Pv_Entries1
        {
            get
            {
                return _pv_Entries1;
            }
            set
            {
                if (!ReferenceEquals(_pv_Entries1, value))
                {
                    var previousValue = _pv_Entries1;
                    _pv_Entries1 = value;
                    FixupPv_Entries1(previousValue);
                    OnNavigationPropertyChanged("Pv_Entries1");
                }
            }
        }
        private Pv_Entries _pv_Entries1;
    
        /// <summary>
        /// Gets or sets the Pv_Entries2.
        /// </summary>
        [DataMemberAttribute()]
        public Pv_Entries Pv_Entries2
        {
            get
            {
                return _pv_Entries2;
            }
            set
            {
                if (!ReferenceEquals(_pv_Entries2, value))
                {
                    // Pv_Entries2 is the principal of an identifying relationship keyed by this
                    // entity's own Pv_EntryGUID. For a tracked, non-Added entity, a principal with
                    // another key would change that key, so it is refused here. This also means
                    // the key copy in FixupPv_Entries2 cannot throw. Null always passes, so
                    // ClearNavigationProperties works in any state.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && Pv_EntryGUID != value.Pv_EntryGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _pv_Entries2;
                    _pv_Entries2 = value;
                    FixupPv_Entries2(previousValue);
                    OnNavigationPropertyChanged("Pv_Entries2");
                }
            }
        }
        private Pv_Entries _pv_Entries2;

        #endregion
        #region Changed and INotifyPropertyChanged implementation

        /// <summary>
        /// Unchanged becomes Modified. Added and Deleted are kept, so a new row stays an insert and
        /// a deleted one stays a delete.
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
        /// Navigation changes raise the event without touching State; the foreign-key setters and
        /// the recorded originals carry that change.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// This is an explicit implementation over a private event, so handlers attach only through
        /// the INotifyPropertyChanged interface.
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
        /// The tracker is part of the data contract, so state and original values travel with the
        /// entity. The getter creates one lazily and never returns null.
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
                // The handler moves from the old tracker to the new one. Otherwise a replaced
                // tracker could still clear this entity's navigation properties.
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
        /// Entering Deleted detaches the entity from every related object, which takes it out of
        /// their collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// While this flag is set, setters skip navigation clearing and the Fixup methods return
        /// early, since members are restored in no fixed order.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is switched on after every deserialization, whatever it was before
            // serialization.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// The principal subscribes this handler to its own tracker in FixupPv_Entries1, so
        /// deleting the principal marks this dependent deleted too.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Each assignment runs its setter and fixup, so the entity leaves the related collections
        /// and originals are recorded. With tracking on, clearing Pv_Entries1 also marks a
        /// non-Added dependent deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.Entry = null;
            this.EnumValue = null;
            this.Patient = null;
            this.PatientVisit = null;
            this.Pv_Entries1 = null;
            this.Pv_Entries2 = null;
        }
    
        private void FixupEntry(Entry previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks stop duplicates when the other end's fixup has already added or
            // removed this entity.
            if (previousValue != null && previousValue.Pv_Entries.Contains(this))
            {
                previousValue.Pv_Entries.Remove(this);
            }
    
            if (Entry != null)
            {
                if (!Entry.Pv_Entries.Contains(this))
                {
                    Entry.Pv_Entries.Add(this);
                }
                // The foreign key follows the navigation. When Entry is null, EntryID is kept,
                // because this key is not nullable.
                if (EntryID != Entry.EntryID)
                {
                    EntryID = Entry.EntryID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the reference already recorded as original removes that record, so
                // an undone change leaves nothing pending. Any other change records the previous
                // value.
                if (ChangeTracker.OriginalValues.ContainsKey("Entry")
                    && (ChangeTracker.OriginalValues["Entry"] == Entry))
                {
                    ChangeTracker.OriginalValues.Remove("Entry");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Entry", previousValue);
                }
                // A newly related entity starts tracking, so its changes are captured together
                // with this one.
                if (Entry != null && !Entry.ChangeTracker.ChangeTrackingEnabled)
                {
                    Entry.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// With skipKeys true, EnumValueID is left alone when EnumValue is null. Every call shown
        /// uses the default, which resets it to null.
        /// </summary>
        private void FixupEnumValue(EnumValue previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_Entries.Contains(this))
            {
                previousValue.Pv_Entries.Remove(this);
            }
    
            if (EnumValue != null)
            {
                if (!EnumValue.Pv_Entries.Contains(this))
                {
                    EnumValue.Pv_Entries.Add(this);
                }
                if (EnumValueID != EnumValue.EnumValueID)
                {
                    EnumValueID = EnumValue.EnumValueID;
                }
            }
            else if (!skipKeys)
            {
                EnumValueID = default(global::System.Nullable<global::System.Int32>);
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumValue")
                    && (ChangeTracker.OriginalValues["EnumValue"] == EnumValue))
                {
                    ChangeTracker.OriginalValues.Remove("EnumValue");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumValue", previousValue);
                }
                if (EnumValue != null && !EnumValue.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumValue.StartTracking();
                }
            }
        }
    
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_Entries.Contains(this))
            {
                previousValue.Pv_Entries.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pv_Entries.Contains(this))
                {
                    Patient.Pv_Entries.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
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
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pv_Entries.Contains(this))
            {
                previousValue.Pv_Entries.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pv_Entries.Contains(this))
                {
                    PatientVisit.Pv_Entries.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            else if (!skipKeys)
            {
                PatientVisitGUID = default(global::System.Nullable<global::System.Guid>);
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
    
        private void FixupPv_Entries1(Pv_Entries previousValue)
        {
            if (previousValue != null)
            {
                // Cascade wiring runs before the deserialization check, so a graph read from a
                // stream still deletes the dependent with its principal.
                ChangeTracker.ObjectStateChanging -= previousValue.HandleCascadeDelete;
            }
    
            if (Pv_Entries1 != null)
            {
                ChangeTracker.ObjectStateChanging += Pv_Entries1.HandleCascadeDelete;
            }
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && ReferenceEquals(previousValue.Pv_Entries2, this))
            {
                previousValue.Pv_Entries2 = null;
            }
    
            if (Pv_Entries1 != null)
            {
                // Setting the back reference runs the dependent's FixupPv_Entries2, which copies
                // this Pv_EntryGUID into the dependent's key. The dependent's setter throws if the
                // dependent is tracked, not Added, and has a different key.
                Pv_Entries1.Pv_Entries2 = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pv_Entries1")
                    && (ChangeTracker.OriginalValues["Pv_Entries1"] == Pv_Entries1))
                {
                    ChangeTracker.OriginalValues.Remove("Pv_Entries1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pv_Entries1", previousValue);
                    // The replaced dependent shares this key, so it is marked deleted instead of
                    // being left behind. An Added one is only unlinked.
                    if (previousValue != null && previousValue.ChangeTracker.State != ObjectState.Added)
                    {
                        previousValue.MarkAsDeleted();
                    }
                }
                if (Pv_Entries1 != null && !Pv_Entries1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pv_Entries1.StartTracking();
                }
            }
        }
    
        private void FixupPv_Entries2(Pv_Entries previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.Pv_Entries1, this))
            {
                // This unlinks the old principal. Its FixupPv_Entries1 then runs with this entity
                // as the previous value and can mark it deleted.
                previousValue.Pv_Entries1 = null;
            }
    
            if (Pv_Entries2 != null)
            {
                // This makes this entity the principal's Pv_Entries1. When that principal's fixup
                // assigns this entity back, the ReferenceEquals guard here ends the call.
                Pv_Entries2.Pv_Entries1 = this;
                if (Pv_EntryGUID != Pv_Entries2.Pv_EntryGUID)
                {
                    Pv_EntryGUID = Pv_Entries2.Pv_EntryGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pv_Entries2")
                    && (ChangeTracker.OriginalValues["Pv_Entries2"] == Pv_Entries2))
                {
                    ChangeTracker.OriginalValues.Remove("Pv_Entries2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pv_Entries2", previousValue);
                }
                if (Pv_Entries2 != null && !Pv_Entries2.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pv_Entries2.StartTracking();
                }
            }
        }

        #endregion
    }
}
