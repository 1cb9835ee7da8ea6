/*
 * Defines a serializable, change-tracked entity with an int key that links one BoardCas and one
 * BoardStaffShift through two Guid values and two object references. Each reference setter hands
 * over to its own fixup method, which moves this object between that side's BoardCase_Shifts
 * collections, copies the new object's Guid into the matching Guid property and notes the replaced
 * object in ChangeTracker. Each Guid setter drops its reference when the Guid stops matching, so
 * the two sides are kept in step independently. Primitive edits mark the tracker Modified unless
 * it is Added or Deleted, and a switch to Deleted clears both links. While IsDeserializing is
 * true, the Guid checks and both fixups are skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// Both KnownType entries let the serializer accept the two linked types in the navigation
    /// members; IsReference preserves shared references between them and this object.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(BoardCas))]
    [KnownType(typeof(BoardStaffShift))]
    public class BoardCase_Shifts : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int BoardCase_ShiftsID
        {
            get { return _boardCase_ShiftsID; }
            set
            {
                if (_boardCase_ShiftsID != value)
                {
                    // With tracking on, the key is fixed unless State is Added; with tracking off,
                    // any value is accepted.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BoardCase_ShiftsID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _boardCase_ShiftsID = value;
                    OnPropertyChanged("BoardCase_ShiftsID");
                }
            }
        }
        private int _boardCase_ShiftsID;

        [DataMember]
        public System.Guid BoardCaseGUID
        {
            get { return _boardCaseGUID; }
            set
            {
                if (_boardCaseGUID != value)
                {
                    // The current Guid is passed to the tracker before it is replaced.
                    ChangeTracker.RecordOriginalValue("BoardCaseGUID", _boardCaseGUID);
                    if (!IsDeserializing)
                    {
                        // Drops a BoardCas whose Guid differs from the new value; FixupBoardCas
                        // writes the matching Guid, so its own call here keeps the link.
                        if (this.BoardCas != null && this.BoardCas.BoardCaseGUID != value)
                        {
                            this.BoardCas = null;
                        }
                    }
                    _boardCaseGUID = value;
                    OnPropertyChanged("BoardCaseGUID");
                }
            }
        }
        private System.Guid _boardCaseGUID;

        [DataMember]
        public System.Guid BoardStaffShiftGUID
        {
            get { return _boardStaffShiftGUID; }
            set
            {
                if (_boardStaffShiftGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("BoardStaffShiftGUID", _boardStaffShiftGUID);
                    if (!IsDeserializing)
                    {
                        // Same rule for the staff shift side: a mismatch drops the reference, a
                        // match keeps it.
                        if (this.BoardStaffShift != null && this.BoardStaffShift.BoardStaffShiftGUID != value)
                        {
                            this.BoardStaffShift = null;
                        }
                    }
                    _boardStaffShiftGUID = value;
                    OnPropertyChanged("BoardStaffShiftGUID");
                }
            }
        }
        private System.Guid _boardStaffShiftGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public BoardCas BoardCas
        {
            get { return _boardCas; }
            set
            {
                // Reference comparison, so assigning the same BoardCas again changes nothing and
                // raises nothing.
                if (!ReferenceEquals(_boardCas, value))
                {
                    var previousValue = _boardCas;
                    _boardCas = value;
                    // The field is stored first, so the fixup reads the new value from the
                    // property and the old one from previousValue.
                    FixupBoardCas(previousValue);
                    OnNavigationPropertyChanged("BoardCas");
                }
            }
        }
        private BoardCas _boardCas;

        [DataMember]
        public BoardStaffShift BoardStaffShift
        {
            get { return _boardStaffShift; }
            set
            {
                // Reassigning the same shift object is a no-op, as on the BoardCas side.
                if (!ReferenceEquals(_boardStaffShift, value))
                {
                    var previousValue = _boardStaffShift;
                    _boardStaffShift = value;
                    FixupBoardStaffShift(previousValue);
                    OnNavigationPropertyChanged("BoardStaffShift");
                }
            }
        }
        private BoardStaffShift _boardStaffShift;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Any primitive edit turns other states into Modified, while Added and Deleted stay.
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
        /// Raises the event only; the state changes when a fixup writes a different Guid through
        /// its setter.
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
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and subscribed, so reading ChangeTracker never yields null.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The old tracker's handler is removed before replacing it so only the current
                // tracker's state changes reach this object; assigning null leaves the getter to
                // create a fresh one.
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
            // Entering Deleted clears both links, each through its fixup, so this object leaves
            // both collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only by the serialization callbacks; while true, the Guid setters keep their
        /// references and the fixups return at once.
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
            IsDeserializing = false;
            // Enabling tracking here means the key guard and the fixups' tracking steps apply only
            // after reading is done.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// The order matters only in that each assignment runs its own fixup; the two sides do not
        /// touch each other.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            BoardCas = null;
            BoardStaffShift = null;
        }

        #endregion

        #region Association Fixup

        private void FixupBoardCas(BoardCas previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Leave the previous case's collection before joining the new one; the Contains checks
            // prevent removing an absent entry or adding it twice.
            if (previousValue != null && previousValue.BoardCase_Shifts.Contains(this))
            {
                previousValue.BoardCase_Shifts.Remove(this);
            }

            if (BoardCas != null)
            {
                if (!BoardCas.BoardCase_Shifts.Contains(this))
                {
                    BoardCas.BoardCase_Shifts.Add(this);
                }
                // Example: switching from a case with Guid A to one with Guid B writes B here; the
                // setter records A, keeps the new case because it matches, and marks this
                // Modified; clearing the case leaves A in BoardCaseGUID.
                if (BoardCaseGUID != BoardCas.BoardCaseGUID)
                {
                    BoardCaseGUID = BoardCas.BoardCaseGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the case stored as original drops the entry; any other change
                // records the case being replaced.
                if (ChangeTracker.OriginalValues.ContainsKey("BoardCas")
                    && (ChangeTracker.OriginalValues["BoardCas"] == BoardCas))
                {
                    ChangeTracker.OriginalValues.Remove("BoardCas");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("BoardCas", previousValue);
                }
                // A linked case whose tracking is off gets StartTracking, so a tracked object does
                // not point at an untracked one.
                if (BoardCas != null && !BoardCas.ChangeTracker.ChangeTrackingEnabled)
                {
                    BoardCas.StartTracking();
                }
            }
        }

        private void FixupBoardStaffShift(BoardStaffShift previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Mirrors the case side: remove from the old shift's collection, then add to the new
            // one if not already there.
            if (previousValue != null && previousValue.BoardCase_Shifts.Contains(this))
            {
                previousValue.BoardCase_Shifts.Remove(this);
            }

            if (BoardStaffShift != null)
            {
                if (!BoardStaffShift.BoardCase_Shifts.Contains(this))
                {
                    BoardStaffShift.BoardCase_Shifts.Add(this);
                }
                // Example: shift Guid C replaced by D writes D here, recording C and keeping the
                // new shift; a null shift leaves C.
                if (BoardStaffShiftGUID != BoardStaffShift.BoardStaffShiftGUID)
                {
                    BoardStaffShiftGUID = BoardStaffShift.BoardStaffShiftGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the original shift removes its tracker entry; otherwise the
                // replaced shift is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("BoardStaffShift")
                    && (ChangeTracker.OriginalValues["BoardStaffShift"] == BoardStaffShift))
                {
                    ChangeTracker.OriginalValues.Remove("BoardStaffShift");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("BoardStaffShift", previousValue);
                }
                // A linked shift whose tracking is off has StartTracking called on it.
                if (BoardStaffShift != null && !BoardStaffShift.ChangeTracker.ChangeTrackingEnabled)
                {
                    BoardStaffShift.StartTracking();
                }
            }
        }

        #endregion
    }
}
