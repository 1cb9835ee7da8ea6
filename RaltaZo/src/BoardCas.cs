/*
 * Holds one board case record: its key, the link to a patient visit, scheduled times, a long run
 * of nullable milestone timestamps, and three child collections. Every scalar setter ignores an
 * equal value; otherwise it stores the value and calls OnPropertyChanged, which moves the
 * ChangeTracker to Modified unless the state is Added or Deleted, then raises PropertyChanged. The
 * PatientVisit setter and the CollectionChanged handlers on the child collections run fixup
 * methods. These keep both ends of each relationship pointing at each other and, while tracking is
 * enabled, record additions, removals and original values on the ChangeTracker. While
 * data-contract deserialization runs, IsDeserializing suppresses all fixup, and tracking is
 * switched on once deserialization finishes. A change to the Deleted state clears every navigation
 * property.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.EntityClient;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer write each object once and refer back
    /// to it. The case, its visit and its children point at each other, so the graph would
    /// otherwise loop. The KnownType entries let the related entity types appear as members of the
    /// serialized graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(BoardCase_Shifts))]
    [KnownType(typeof(BoardChecklist))]
    [KnownType(typeof(PatientVisit))]
    [KnownType(typeof(BoardSlotCas))]
    public class BoardCas: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key of the case. After tracking is enabled it may change only while the object is in the
        /// Added state.
        /// </summary>
        [DataMember]
        public System.Guid BoardCaseGUID
        {
            get { return _boardCaseGUID; }
            set
            {
                // Assigning the current value returns here, so re-setting the same key never
                // throws, even on a tracked Unchanged object.
                if (_boardCaseGUID != value)
                {
                    // Both conditions must hold to throw. With tracking off, any state allows the
                    // change. A new case that is tracked and still Added can also get a new GUID.
                    // A loaded case in the Unchanged state cannot.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BoardCaseGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _boardCaseGUID = value;
                    OnPropertyChanged("BoardCaseGUID");
                }
            }
        }
        private System.Guid _boardCaseGUID;
    
        /// <summary>
        /// Foreign key to the patient visit. It is kept consistent with the PatientVisit reference
        /// in both directions.
        /// </summary>
        [DataMember]
        public System.Guid PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // The value before the change is passed to the tracker before it is
                    // overwritten. This happens whether or not tracking is enabled.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    // Skipped while deserializing, so restoring this key cannot drop a
                    // PatientVisit reference that the serializer has already put back.
                    if (!IsDeserializing)
                    {
                        // A visit whose GUID differs from the new key is dropped. This keeps key
                        // and reference from disagreeing. Setting PatientVisit to null runs
                        // FixupPatientVisit, which removes this case from the old visit's
                        // BoardCases. That method does not touch PatientVisitGUID when the visit
                        // is null, so this does not loop.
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
        private System.Guid _patientVisitGUID;
    
        /// <summary>
        /// DateTime equality compares ticks only. Two times with the same ticks but a different
        /// Kind therefore count as equal, and neither marks the entity Modified nor raises an
        /// event.
        /// </summary>
        [DataMember]
        public System.DateTime ScheduleStart
        {
            get { return _scheduleStart; }
            set
            {
                // An equal value returns early. Re-assigning the same time is not a change, so the
                // tracker state stays as it was.
                if (_scheduleStart != value)
                {
                    _scheduleStart = value;
                    OnPropertyChanged("ScheduleStart");
                }
            }
        }
        private System.DateTime _scheduleStart;
    
        [DataMember]
        public System.DateTime ScheduleStop
        {
            get { return _scheduleStop; }
            set
            {
                if (_scheduleStop != value)
                {
                    _scheduleStop = value;
                    OnPropertyChanged("ScheduleStop");
                }
            }
        }
        private System.DateTime _scheduleStop;
    
        /// <summary>
        /// The != here is lifted over Nullable&lt;int&gt;. Null against null is equal and causes no
        /// event. Null against 5, or 5 against 6, is a change.
        /// </summary>
        [DataMember]
        public Nullable<int> SurgeonID
        {
            get { return _surgeonID; }
            set
            {
                if (_surgeonID != value)
                {
                    _surgeonID = value;
                    OnPropertyChanged("SurgeonID");
                }
            }
        }
        private Nullable<int> _surgeonID;
    
        /// <summary>
        /// String != compares text ordinally. A new string instance with the same characters is not
        /// a change, but null against an empty string is.
        /// </summary>
        [DataMember]
        public string CaseCode
        {
            get { return _caseCode; }
            set
            {
                if (_caseCode != value)
                {
                    _caseCode = value;
                    OnPropertyChanged("CaseCode");
                }
            }
        }
        private string _caseCode;
    
        [DataMember]
        public int LocationID
        {
            get { return _locationID; }
            set
            {
                if (_locationID != value)
                {
                    _locationID = value;
                    OnPropertyChanged("LocationID");
                }
            }
        }
        private int _locationID;
    
        [DataMember]
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }
        private string _notes;
    
        [DataMember]
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    _comments = value;
                    OnPropertyChanged("Comments");
                }
            }
        }
        private string _comments;
    
        [DataMember]
        public string PatientLocation
        {
            get { return _patientLocation; }
            set
            {
                if (_patientLocation != value)
                {
                    _patientLocation = value;
                    OnPropertyChanged("PatientLocation");
                }
            }
        }
        private string _patientLocation;
    
        /// <summary>
        /// The remaining nullable timestamps follow the same pattern. Null means the milestone has
        /// not been set. Going from null to a time, or from a time back to null, both count as
        /// changes.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> RegistrationStart
        {
            get { return _registrationStart; }
            set
            {
                if (_registrationStart != value)
                {
                    _registrationStart = value;
                    OnPropertyChanged("RegistrationStart");
                }
            }
        }
        private Nullable<System.DateTime> _registrationStart;
    
        [DataMember]
        public Nullable<System.DateTime> RegistrationStop
        {
            get { return _registrationStop; }
            set
            {
                if (_registrationStop != value)
                {
                    _registrationStop = value;
                    OnPropertyChanged("RegistrationStop");
                }
            }
        }
        private Nullable<System.DateTime> _registrationStop;
    
        [DataMember]
        public Nullable<System.DateTime> TurnoverStart
        {
            get { return _turnoverStart; }
            set
            {
                if (_turnoverStart != value)
                {
                    _turnoverStart = value;
                    OnPropertyChanged("TurnoverStart");
                }
            }
        }
        private Nullable<System.DateTime> _turnoverStart;
    
        [DataMember]
        public Nullable<System.DateTime> TurnoverStop
        {
            get { return _turnoverStop; }
            set
            {
                if (_turnoverStop != value)
                {
                    _turnoverStop = value;
                    OnPropertyChanged("TurnoverStop");
                }
            }
        }
        private Nullable<System.DateTime> _turnoverStop;
    
        [DataMember]
        public Nullable<System.DateTime> SetupStart
        {
            get { return _setupStart; }
            set
            {
                if (_setupStart != value)
                {
                    _setupStart = value;
                    OnPropertyChanged("SetupStart");
                }
            }
        }
        private Nullable<System.DateTime> _setupStart;
    
        [DataMember]
        public Nullable<System.DateTime> SetupStop
        {
            get { return _setupStop; }
            set
            {
                if (_setupStop != value)
                {
                    _setupStop = value;
                    OnPropertyChanged("SetupStop");
                }
            }
        }
        private Nullable<System.DateTime> _setupStop;
    
        [DataMember]
        public Nullable<System.DateTime> AnesStart
        {
            get { return _anesStart; }
            set
            {
                if (_anesStart != value)
                {
                    _anesStart = value;
                    OnPropertyChanged("AnesStart");
                }
            }
        }
        private Nullable<System.DateTime> _anesStart;
    
        [DataMember]
        public Nullable<System.DateTime> AnesReady
        {
            get { return _anesReady; }
            set
            {
                if (_anesReady != value)
                {
                    _anesReady = value;
                    OnPropertyChanged("AnesReady");
                }
            }
        }
        private Nullable<System.DateTime> _anesReady;
    
        [DataMember]
        public Nullable<System.DateTime> RNPreopStart
        {
            get { return _rNPreopStart; }
            set
            {
                if (_rNPreopStart != value)
                {
                    _rNPreopStart = value;
                    OnPropertyChanged("RNPreopStart");
                }
            }
        }
        private Nullable<System.DateTime> _rNPreopStart;
    
        [DataMember]
        public Nullable<System.DateTime> RNPreopReady
        {
            get { return _rNPreopReady; }
            set
            {
                if (_rNPreopReady != value)
                {
                    _rNPreopReady = value;
                    OnPropertyChanged("RNPreopReady");
                }
            }
        }
        private Nullable<System.DateTime> _rNPreopReady;
    
        [DataMember]
        public Nullable<System.DateTime> RoomReady
        {
            get { return _roomReady; }
            set
            {
                if (_roomReady != value)
                {
                    _roomReady = value;
                    OnPropertyChanged("RoomReady");
                }
            }
        }
        private Nullable<System.DateTime> _roomReady;
    
        [DataMember]
        public Nullable<System.DateTime> RoomStart
        {
            get { return _roomStart; }
            set
            {
                if (_roomStart != value)
                {
                    _roomStart = value;
                    OnPropertyChanged("RoomStart");
                }
            }
        }
        private Nullable<System.DateTime> _roomStart;
    
        [DataMember]
        public Nullable<System.DateTime> SurgicalStart
        {
            get { return _surgicalStart; }
            set
            {
                if (_surgicalStart != value)
                {
                    _surgicalStart = value;
                    OnPropertyChanged("SurgicalStart");
                }
            }
        }
        private Nullable<System.DateTime> _surgicalStart;
    
        [DataMember]
        public Nullable<System.DateTime> SurgicalStop
        {
            get { return _surgicalStop; }
            set
            {
                if (_surgicalStop != value)
                {
                    _surgicalStop = value;
                    OnPropertyChanged("SurgicalStop");
                }
            }
        }
        private Nullable<System.DateTime> _surgicalStop;
    
        [DataMember]
        public Nullable<System.DateTime> RoomStop
        {
            get { return _roomStop; }
            set
            {
                if (_roomStop != value)
                {
                    _roomStop = value;
                    OnPropertyChanged("RoomStop");
                }
            }
        }
        private Nullable<System.DateTime> _roomStop;
    
        [DataMember]
        public Nullable<System.DateTime> AnesStop
        {
            get { return _anesStop; }
            set
            {
                if (_anesStop != value)
                {
                    _anesStop = value;
                    OnPropertyChanged("AnesStop");
                }
            }
        }
        private Nullable<System.DateTime> _anesStop;
    
        [DataMember]
        public Nullable<System.DateTime> PACUHoldStart
        {
            get { return _pACUHoldStart; }
            set
            {
                if (_pACUHoldStart != value)
                {
                    _pACUHoldStart = value;
                    OnPropertyChanged("PACUHoldStart");
                }
            }
        }
        private Nullable<System.DateTime> _pACUHoldStart;
    
        [DataMember]
        public Nullable<System.DateTime> PACUStart
        {
            get { return _pACUStart; }
            set
            {
                if (_pACUStart != value)
                {
                    _pACUStart = value;
                    OnPropertyChanged("PACUStart");
                }
            }
        }
        private Nullable<System.DateTime> _pACUStart;
    
        [DataMember]
        public Nullable<System.DateTime> PACUStop
        {
            get { return _pACUStop; }
            set
            {
                if (_pACUStop != value)
                {
                    _pACUStop = value;
                    OnPropertyChanged("PACUStop");
                }
            }
        }
        private Nullable<System.DateTime> _pACUStop;
    
        [DataMember]
        public Nullable<System.DateTime> DischargeTime
        {
            get { return _dischargeTime; }
            set
            {
                if (_dischargeTime != value)
                {
                    _dischargeTime = value;
                    OnPropertyChanged("DischargeTime");
                }
            }
        }
        private Nullable<System.DateTime> _dischargeTime;
    
        [DataMember]
        public string DischargeTo
        {
            get { return _dischargeTo; }
            set
            {
                if (_dischargeTo != value)
                {
                    _dischargeTo = value;
                    OnPropertyChanged("DischargeTo");
                }
            }
        }
        private string _dischargeTo;
    
        /// <summary>
        /// ModifiedBy and LastModified are ordinary values. Nothing here fills them in
        /// automatically, and assigning them marks the entity Modified like any other scalar.
        /// </summary>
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
    
        /// <summary>
        /// Plain int status. A fresh instance holds 0 until it is assigned.
        /// </summary>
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
        /// The getter creates the collection lazily, with FixupBoardCase_Shifts attached. Callers
        /// never get null, and every Add or Remove on the collection runs the fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<BoardCase_Shifts> BoardCase_Shifts
        {
            get
            {
                if (_boardCase_Shifts == null)
                {
                    _boardCase_Shifts = new TrackableCollection<BoardCase_Shifts>();
                    _boardCase_Shifts.CollectionChanged += FixupBoardCase_Shifts;
                }
                return _boardCase_Shifts;
            }
            // Replacing the whole collection is refused while tracking is enabled. The fixup
            // handler is moved from the old collection to the new one, so the old collection no
            // longer updates this case. Items already in the new collection raise no
            // CollectionChanged, so their back-references are not set by this setter.
            set
            {
                if (!ReferenceEquals(_boardCase_Shifts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_boardCase_Shifts != null)
                    {
                        _boardCase_Shifts.CollectionChanged -= FixupBoardCase_Shifts;
                    }
                    _boardCase_Shifts = value;
                    if (_boardCase_Shifts != null)
                    {
                        _boardCase_Shifts.CollectionChanged += FixupBoardCase_Shifts;
                    }
                    // Uses OnNavigationPropertyChanged, so swapping a collection raises
                    // PropertyChanged without changing the tracker state.
                    OnNavigationPropertyChanged("BoardCase_Shifts");
                }
            }
        }
        private TrackableCollection<BoardCase_Shifts> _boardCase_Shifts;
    
        /// <summary>
        /// Same lazy creation and guarded replacement as BoardCase_Shifts, with
        /// FixupBoardChecklists as the handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<BoardChecklist> BoardChecklists
        {
            get
            {
                if (_boardChecklists == null)
                {
                    _boardChecklists = new TrackableCollection<BoardChecklist>();
                    _boardChecklists.CollectionChanged += FixupBoardChecklists;
                }
                return _boardChecklists;
            }
            set
            {
                if (!ReferenceEquals(_boardChecklists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_boardChecklists != null)
                    {
                        _boardChecklists.CollectionChanged -= FixupBoardChecklists;
                    }
                    _boardChecklists = value;
                    if (_boardChecklists != null)
                    {
                        _boardChecklists.CollectionChanged += FixupBoardChecklists;
                    }
                    OnNavigationPropertyChanged("BoardChecklists");
                }
            }
        }
        private TrackableCollection<BoardChecklist> _boardChecklists;
    
        /// <summary>
        /// Reference to the owning visit. The setter keeps the previous value so the fixup can
        /// detach this case from that visit's BoardCases.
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
        /// Like the other collections, but every slot case in it also has its HandleCascadeDelete
        /// subscribed to this case's ObjectStateChanging event. The setter moves those
        /// subscriptions from the old items to the new ones, together with the CollectionChanged
        /// handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<BoardSlotCas> BoardSlotCases
        {
            get
            {
                if (_boardSlotCases == null)
                {
                    _boardSlotCases = new TrackableCollection<BoardSlotCas>();
                    _boardSlotCases.CollectionChanged += FixupBoardSlotCases;
                }
                return _boardSlotCases;
            }
            set
            {
                if (!ReferenceEquals(_boardSlotCases, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_boardSlotCases != null)
                    {
                        _boardSlotCases.CollectionChanged -= FixupBoardSlotCases;
                        foreach (var item in _boardSlotCases)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _boardSlotCases = value;
                    if (_boardSlotCases != null)
                    {
                        _boardSlotCases.CollectionChanged += FixupBoardSlotCases;
                        foreach (var item in _boardSlotCases)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("BoardSlotCases");
                }
            }
        }
        private TrackableCollection<BoardSlotCas> _boardSlotCases;

        #endregion

        #region NotifyPropertyChanged

        /// <summary>
        /// Added and Deleted states are kept as they are. Any other state, such as Unchanged,
        /// becomes Modified. This runs even when tracking is disabled, and it touches
        /// ChangeTracker, which creates the tracker if none exists yet.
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
        /// A navigation change only raises the event. The relationship change itself is recorded by
        /// the fixup methods, not through the object's state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is implemented explicitly. Handlers must subscribe through an
        /// INotifyPropertyChanged reference, and they are stored in the private _propertyChanged
        /// event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Empties all three child collections. Setting PatientVisit to null goes through its
        /// setter, so FixupPatientVisit removes this case from the visit's BoardCases.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            BoardCase_Shifts.Clear();
            BoardChecklists.Clear();
            PatientVisit = null;
            BoardSlotCases.Clear();
        }

        /// <summary>
        /// Created lazily with HandleObjectStateChanging attached. Every scalar setter reads it, so
        /// touching any property creates a tracker. Assigning a new tracker moves the handler
        /// across. Assigning null unsubscribes, and the next read creates a fresh tracker.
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
        /// When this case's state is about to become Deleted, its navigation properties are
        /// cleared. It then no longer sits in its visit's collection or holds child items.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. While it is set,
        /// every fixup method and the reference check in PatientVisitGUID return early, so the
        /// serializer can restore both ends of each relationship as stored.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Once deserialization ends, fixup resumes and tracking is enabled. A deserialized case
        /// therefore records changes from its first edit onward.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }    

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps the visit side and the key in step with the PatientVisit reference, and records
        /// the original reference while tracking is enabled.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Detaches this case from the visit it was linked to before, if that visit still lists
            // it.
            if (previousValue != null && previousValue.BoardCases.Contains(this))
            {
                previousValue.BoardCases.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                // The Contains check avoids a duplicate entry when the visit already holds this
                // case, for example when the link was made from the visit's side first.
                if (!PatientVisit.BoardCases.Contains(this))
                {
                    PatientVisit.BoardCases.Add(this);
                }
                // Copies the key through the property, so its original value is recorded and
                // change events fire. The new key equals the visit's GUID, so the reference check
                // in the PatientVisitGUID setter leaves the reference in place.
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }

            // When the new reference is the one stored as the original, the entry is removed.
            // Changing A to B and back to A therefore leaves no recorded original for
            // PatientVisit. Any other change hands the previous reference to RecordOriginalValue.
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
                // A newly linked visit starts tracking too, so changes on either side of the link
                // are recorded.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// New shift items get this case as their BoardCas. While this case tracks, each new item
        /// is made to track and its addition is recorded. Removed items are unlinked and recorded
        /// as removals.
        /// </summary>
        private void FixupBoardCase_Shifts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (BoardCase_Shifts item in e.NewItems)
                {
                    item.BoardCas = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardCase_Shifts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (BoardCase_Shifts item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. An item that has
                    // already been moved to another case keeps its new owner.
                    if (ReferenceEquals(item.BoardCas, this))
                    {
                        item.BoardCas = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardCase_Shifts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupBoardCase_Shifts, for checklist items under the BoardChecklists
        /// collection name.
        /// </summary>
        private void FixupBoardChecklists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (BoardChecklist item in e.NewItems)
                {
                    item.BoardCas = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardChecklists", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (BoardChecklist item in e.OldItems)
                {
                    if (ReferenceEquals(item.BoardCas, this))
                    {
                        item.BoardCas = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardChecklists", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same linking and recording as the other collections, plus wiring each slot case's
        /// HandleCascadeDelete to this case's state-change event.
        /// </summary>
        private void FixupBoardSlotCases(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (BoardSlotCas item in e.NewItems)
                {
                    item.BoardCas = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardSlotCases", item);
                    }
                    // The subscription is made whether or not tracking is on, matching the
                    // unsubscription on removal. Adding the same item twice subscribes it twice.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (BoardSlotCas item in e.OldItems)
                {
                    if (ReferenceEquals(item.BoardCas, this))
                    {
                        item.BoardCas = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardSlotCases", item);
                        // Unlike shifts and checklists, which are only detached, a tracked slot
                        // case removed from this collection is marked deleted. One that is still
                        // Added is just dropped from the collection.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // The cascade handler is removed so that a later deletion of this case no
                    // longer reaches a slot case that has left the collection.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion

    }
}
