/*
 * Holds one staff shift on a board: its key, a start and stop time, up to five optional break
 * windows, a link to one Staff and one Role with their foreign-key IDs, and two child collections
 * of BoardCase_Shifts and BoardSlot_Shifts. Every scalar setter returns early on an unchanged
 * value, otherwise stores it and raises OnPropertyChanged, which also marks the shared
 * ObjectChangeTracker as Modified. Reference setters pass the old value to a Fixup method that
 * keeps both ends of the association and the ID in step and records original values. Collection
 * edits reach the same kind of fixup through CollectionChanged handlers. While deserializing,
 * every fixup is skipped, and change tracking is switched on once the object is complete.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so the shift, its
    /// Staff and Role, and the child items that point back to it can form cycles in one graph. The
    /// KnownType entries name the related types that can appear in that graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Staff))]
    [KnownType(typeof(BoardCase_Shifts))]
    [KnownType(typeof(BoardSlot_Shifts))]
    [KnownType(typeof(Role))]
    public class BoardStaffShift : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid BoardStaffShiftGUID
        {
            get { return _boardStaffShiftGUID; }
            set
            {
                // An equal value returns early, so no notification fires and a tracked object is
                // not marked Modified.
                if (_boardStaffShiftGUID != value)
                {
                    // Key guard: once tracking is on, the key may change only while the object is
                    // Added. For example, a loaded shift in Unchanged state throws here, while a
                    // new shift still in Added state may get a new GUID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BoardStaffShiftGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _boardStaffShiftGUID = value;
                    OnPropertyChanged("BoardStaffShiftGUID");
                }
            }
        }
        private System.Guid _boardStaffShiftGUID;
    
        [DataMember]
        public System.DateTime Start
        {
            get { return _start; }
            set
            {
                // Start and Stop are stored as given; nothing here checks that Start comes before
                // Stop or that breaks fall inside them.
                if (_start != value)
                {
                    _start = value;
                    OnPropertyChanged("Start");
                }
            }
        }
        private System.DateTime _start;
    
        [DataMember]
        public System.DateTime Stop
        {
            get { return _stop; }
            set
            {
                if (_stop != value)
                {
                    _stop = value;
                    OnPropertyChanged("Stop");
                }
            }
        }
        private System.DateTime _stop;
    
        [DataMember]
        public int StaffID
        {
            get { return _staffID; }
            set
            {
                if (_staffID != value)
                {
                    // The old ID is handed to the tracker before the field changes, so the value
                    // that was there before the edit is still on hand for that member.
                    ChangeTracker.RecordOriginalValue("StaffID", _staffID);
                    // A linked Staff with a different ID is dropped so the reference and the
                    // foreign key cannot disagree. FixupStaff sets StaffID to Staff.StaffID, so on
                    // that path the IDs are equal and the reference survives. The check is skipped
                    // while deserializing, so the ID and the reference can arrive in either order.
                    if (!IsDeserializing)
                    {
                        if (Staff != null && Staff.StaffID != value)
                        {
                            Staff = null;
                        }
                    }
                    _staffID = value;
                    OnPropertyChanged("StaffID");
                }
            }
        }
        private int _staffID;
    
        [DataMember]
        public int RoleID
        {
            get { return _roleID; }
            set
            {
                if (_roleID != value)
                {
                    // Same pattern as StaffID: record the old RoleID, then drop a linked Role
                    // whose RoleID no longer matches the new value.
                    ChangeTracker.RecordOriginalValue("RoleID", _roleID);
                    if (!IsDeserializing)
                    {
                        if (Role != null && Role.RoleID != value)
                        {
                            Role = null;
                        }
                    }
                    _roleID = value;
                    OnPropertyChanged("RoleID");
                }
            }
        }
        private int _roleID;
    
        /// <summary>
        /// Each break is an optional start and stop pair, with null meaning the time is not set.
        /// There is no check that a break's stop follows its start or lies within the shift.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> Break1Start
        {
            get { return _break1Start; }
            set
            {
                if (_break1Start != value)
                {
                    _break1Start = value;
                    OnPropertyChanged("Break1Start");
                }
            }
        }
        private Nullable<System.DateTime> _break1Start;
    
        [DataMember]
        public Nullable<System.DateTime> Break1Stop
        {
            get { return _break1Stop; }
            set
            {
                if (_break1Stop != value)
                {
                    _break1Stop = value;
                    OnPropertyChanged("Break1Stop");
                }
            }
        }
        private Nullable<System.DateTime> _break1Stop;
    
        [DataMember]
        public Nullable<System.DateTime> Break2Start
        {
            get { return _break2Start; }
            set
            {
                if (_break2Start != value)
                {
                    _break2Start = value;
                    OnPropertyChanged("Break2Start");
                }
            }
        }
        private Nullable<System.DateTime> _break2Start;
    
        [DataMember]
        public Nullable<System.DateTime> Break2Stop
        {
            get { return _break2Stop; }
            set
            {
                if (_break2Stop != value)
                {
                    _break2Stop = value;
                    OnPropertyChanged("Break2Stop");
                }
            }
        }
        private Nullable<System.DateTime> _break2Stop;
    
        [DataMember]
        public Nullable<System.DateTime> Break3Start
        {
            get { return _break3Start; }
            set
            {
                if (_break3Start != value)
                {
                    _break3Start = value;
                    OnPropertyChanged("Break3Start");
                }
            }
        }
        private Nullable<System.DateTime> _break3Start;
    
        [DataMember]
        public Nullable<System.DateTime> Break3Stop
        {
            get { return _break3Stop; }
            set
            {
                if (_break3Stop != value)
                {
                    _break3Stop = value;
                    OnPropertyChanged("Break3Stop");
                }
            }
        }
        private Nullable<System.DateTime> _break3Stop;
    
        [DataMember]
        public Nullable<System.DateTime> Break4Start
        {
            get { return _break4Start; }
            set
            {
                if (_break4Start != value)
                {
                    _break4Start = value;
                    OnPropertyChanged("Break4Start");
                }
            }
        }
        private Nullable<System.DateTime> _break4Start;
    
        [DataMember]
        public Nullable<System.DateTime> Break4Stop
        {
            get { return _break4Stop; }
            set
            {
                if (_break4Stop != value)
                {
                    _break4Stop = value;
                    OnPropertyChanged("Break4Stop");
                }
            }
        }
        private Nullable<System.DateTime> _break4Stop;
    
        [DataMember]
        public Nullable<System.DateTime> Break5Start
        {
            get { return _break5Start; }
            set
            {
                if (_break5Start != value)
                {
                    _break5Start = value;
                    OnPropertyChanged("Break5Start");
                }
            }
        }
        private Nullable<System.DateTime> _break5Start;
    
        [DataMember]
        public Nullable<System.DateTime> Break5Stop
        {
            get { return _break5Stop; }
            set
            {
                if (_break5Stop != value)
                {
                    _break5Stop = value;
                    OnPropertyChanged("Break5Stop");
                }
            }
        }
        private Nullable<System.DateTime> _break5Stop;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<BoardCase_Shifts> BoardCase_Shifts
        {
            get
            {
                // The collection is created on first read, and its fixup handler is attached at
                // the same time. Adds and removes made through this getter are therefore always
                // mirrored on the child items.
                if (_boardCase_Shifts == null)
                {
                    _boardCase_Shifts = new TrackableCollection<BoardCase_Shifts>();
                    _boardCase_Shifts.CollectionChanged += FixupBoardCase_Shifts;
                }
                return _boardCase_Shifts;
            }
            set
            {
                if (!ReferenceEquals(_boardCase_Shifts, value))
                {
                    // Replacing the whole collection is refused once tracking is on, because the
                    // swap itself would not be recorded as additions or removals. That covers
                    // every object that has gone through OnDeserializedMethod.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // collection that was swapped out no longer touch this shift.
                    if (_boardCase_Shifts != null)
                    {
                        _boardCase_Shifts.CollectionChanged -= FixupBoardCase_Shifts;
                    }
                    _boardCase_Shifts = value;
                    if (_boardCase_Shifts != null)
                    {
                        _boardCase_Shifts.CollectionChanged += FixupBoardCase_Shifts;
                    }
                    OnNavigationPropertyChanged("BoardCase_Shifts");
                }
            }
        }
        private TrackableCollection<BoardCase_Shifts> _boardCase_Shifts;
    
        [DataMember]
        public TrackableCollection<BoardSlot_Shifts> BoardSlot_Shifts
        {
            get
            {
                // Created on first read with FixupBoardSlot_Shifts attached, like
                // BoardCase_Shifts.
                if (_boardSlot_Shifts == null)
                {
                    _boardSlot_Shifts = new TrackableCollection<BoardSlot_Shifts>();
                    _boardSlot_Shifts.CollectionChanged += FixupBoardSlot_Shifts;
                }
                return _boardSlot_Shifts;
            }
            set
            {
                if (!ReferenceEquals(_boardSlot_Shifts, value))
                {
                    // As with BoardCase_Shifts, a whole-collection swap is only allowed while
                    // tracking is off, and the handler is moved to the new collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_boardSlot_Shifts != null)
                    {
                        _boardSlot_Shifts.CollectionChanged -= FixupBoardSlot_Shifts;
                    }
                    _boardSlot_Shifts = value;
                    if (_boardSlot_Shifts != null)
                    {
                        _boardSlot_Shifts.CollectionChanged += FixupBoardSlot_Shifts;
                    }
                    OnNavigationPropertyChanged("BoardSlot_Shifts");
                }
            }
        }
        private TrackableCollection<BoardSlot_Shifts> _boardSlot_Shifts;
    
        [DataMember]
        public Role Role
        {
            get { return _role; }
            set
            {
                // The field is stored before FixupRole runs so the fixup sees the new Role; the
                // previous value is passed along so it can be detached.
                if (!ReferenceEquals(_role, value))
                {
                    var previousValue = _role;
                    _role = value;
                    FixupRole(previousValue);
                    OnNavigationPropertyChanged("Role");
                }
            }
        }
        private Role _role;
    
        [DataMember]
        public Staff Staff
        {
            get { return _staff; }
            set
            {
                // Works like the Role setter: store the new reference, detach and attach through
                // FixupStaff, then notify without changing the tracker state.
                if (!ReferenceEquals(_staff, value))
                {
                    var previousValue = _staff;
                    _staff = value;
                    FixupStaff(previousValue);
                    OnNavigationPropertyChanged("Staff");
                }
            }
        }
        private Staff _staff;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// An Added object stays Added and a Deleted one stays Deleted; only other states become
        /// Modified. So a scalar edit on a new shift keeps it pending as an insert rather than
        /// turning it into an update.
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
        /// Raises the event without touching the tracker state; reference changes are recorded
        /// through original values in the fixup methods instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Explicit interface event, so handlers can only be attached through an
        /// INotifyPropertyChanged reference, not through the class type.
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

        #endregion

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first use, so any setter can call ChangeTracker without a null check;
                // a new tracker starts wired to HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The state-change handler is moved from the old tracker to the new one, so only
                // the current tracker can trigger ClearNavigationProperties.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Moving to Deleted clears every navigation property, so the related Staff, Role and
            // child items drop their links to this shift.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; while it is set, the
        /// ID setters keep their references and every fixup returns at once.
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
            // The flag is cleared before tracking is switched on, so later edits go through fixup
            // and are recorded. Every deserialized shift ends up tracked.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Clearing goes through the collections' change events and setting the references to
            // null goes through FixupRole and FixupStaff, so the other side of each association is
            // updated as well.
            BoardCase_Shifts.Clear();
            BoardSlot_Shifts.Clear();
            Role = null;
            Staff = null;
        }

        #endregion

        #region Association Fixup
    
        private void FixupRole(Role previousValue)
        {
            // Skipped while deserializing, because the serializer already rebuilds both ends of
            // the association itself.
            if (IsDeserializing)
            {
                return;
            }
            
            // Detach from the old Role's list first, so a shift moved from Role A to Role B does
            // not stay in both.
            if (previousValue != null && previousValue.BoardStaffShifts.Contains(this))
            {
                previousValue.BoardStaffShifts.Remove(this);
            }
    
            if (Role != null)
            {
                if (!Role.BoardStaffShifts.Contains(this))
                {
                    Role.BoardStaffShifts.Add(this);
                }
                // Syncing the ID runs through the RoleID setter, which records the old ID.
                // Example: moving from a Role with RoleID 3 to one with RoleID 5 records 3 and
                // stores 5. Setting Role to null leaves RoleID unchanged.
                if (RoleID != Role.RoleID)
                {
                    RoleID = Role.RoleID;
                }
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original Role equals the new one, the change has been undone and
                // the entry is removed. For example, going from A to B to A leaves no "Role"
                // original value. Any other change records the previous Role.
                if (ChangeTracker.OriginalValues.ContainsKey("Role") && (ChangeTracker.OriginalValues["Role"] == (object)Role))
                {
                    ChangeTracker.OriginalValues.Remove("Role");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Role", previousValue);
                }
                // An untracked Role is made to start tracking, so objects linked to a tracked
                // shift are tracked too.
                if (Role != null && !Role.ChangeTracker.ChangeTrackingEnabled)
                {
                    Role.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupRole for Staff: detach from the old Staff's BoardStaffShifts, attach to the
        /// new one, sync StaffID, then update the "Staff" original value.
        /// </summary>
        private void FixupStaff(Staff previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.BoardStaffShifts.Contains(this))
            {
                previousValue.BoardStaffShifts.Remove(this);
            }
    
            if (Staff != null)
            {
                if (!Staff.BoardStaffShifts.Contains(this))
                {
                    Staff.BoardStaffShifts.Add(this);
                }
                // Setting StaffID through its setter records the old ID. The setter keeps the
                // reference because Staff.StaffID now equals the new value.
                if (StaffID != Staff.StaffID)
                {
                    StaffID = Staff.StaffID;
                }
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Staff") && (ChangeTracker.OriginalValues["Staff"] == (object)Staff))
                {
                    ChangeTracker.OriginalValues.Remove("Staff");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff", previousValue);
                }
                if (Staff != null && !Staff.ChangeTracker.ChangeTrackingEnabled)
                {
                    Staff.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Keeps child items pointing back to this shift as the collection changes, and records
        /// each change when tracking is on.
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
                    // Each added item is pointed at this shift. A tracked parent makes an
                    // untracked item start tracking before the addition is recorded, so both sides
                    // are tracked.
                    item.BoardStaffShift = this;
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
                    // The back-reference is cleared only if it still points here. An item that was
                    // already moved to another shift keeps its new parent.
                    if (ReferenceEquals(item.BoardStaffShift, this))
                    {
                        item.BoardStaffShift = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardCase_Shifts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupBoardCase_Shifts, applied to BoardSlot_Shifts under the
        /// "BoardSlot_Shifts" collection name.
        /// </summary>
        private void FixupBoardSlot_Shifts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (BoardSlot_Shifts item in e.NewItems)
                {
                    item.BoardStaffShift = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardSlot_Shifts", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (BoardSlot_Shifts item in e.OldItems)
                {
                    // The same guard as for BoardCase_Shifts: a removed item's link is nulled only
                    // if it still refers to this shift.
                    if (ReferenceEquals(item.BoardStaffShift, this))
                    {
                        item.BoardStaffShift = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardSlot_Shifts", item);
                    }
                }
            }
        }
        #endregion
    }
}
