/*
 * Holds one record that points at a BoardStaffShift through BoardStaffShiftGUID, with the
 * BoardStaffShift reference as the matching navigation property. Assigning the reference runs
 * FixupBoardStaffShift, which moves this record from the old shift's BoardSlot_Shifts collection
 * to the new one, syncs the GUID and records the prior reference as an original value. Changing
 * the GUID to one the attached shift doesn't carry detaches that shift. OnPropertyChanged moves
 * the tracker to Modified for primitive edits. Between the OnDeserializing and OnDeserialized
 * callbacks, all fixup is suppressed, and tracking is enabled afterward.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(BoardStaffShift))]
    public class BoardSlot_Shifts : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int BoardSlot_ShiftsID
        {
            get { return _boardSlot_ShiftsID; }
            set
            {
                // Changing the key throws once tracking is enabled, unless the state is Added. An
                // untracked record, or one that is still Added, may take any ID, for example 0 to
                // 12.
                if (_boardSlot_ShiftsID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BoardSlot_ShiftsID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _boardSlot_ShiftsID = value;
                    OnPropertyChanged("BoardSlot_ShiftsID");
                }
            }
        }
        private int _boardSlot_ShiftsID;

        [DataMember]
        public System.Guid BoardStaffShiftGUID
        {
            get { return _boardStaffShiftGUID; }
            set
            {
                if (_boardStaffShiftGUID != value)
                {
                    // The previous GUID goes to RecordOriginalValue first, before any detaching or
                    // assignment happens.
                    ChangeTracker.RecordOriginalValue("BoardStaffShiftGUID", _boardStaffShiftGUID);
                    if (!IsDeserializing)
                    {
                        // When not deserializing, a shift whose own GUID differs from the new
                        // value is detached. Nulling BoardStaffShift triggers fixup, which removes
                        // this record from that shift's BoardSlot_Shifts.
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
        public BoardStaffShift BoardStaffShift
        {
            get { return _boardStaffShift; }
            set
            {
                // Only a different instance triggers fixup. The old reference is saved before
                // assignment so that FixupBoardStaffShift can unlink it.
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
            // A record that is Added or Deleted keeps its state when edited; any other state is
            // raised to Modified.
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
        /// Navigation changes notify listeners without altering State. A key change caused by fixup
        /// goes through OnPropertyChanged and marks the record.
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
                // The tracker is built on first read and subscribed to HandleObjectStateChanging,
                // so callers always get an instance from the getter.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The subscription is moved off the outgoing tracker and onto the incoming one.
                // Assigning null simply leaves the record with no subscription until the getter
                // creates a new tracker.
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
            // On a move to Deleted, the shift reference is nulled, and fixup then removes this
            // record from that shift's collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This flag makes the GUID setter and FixupBoardStaffShift skip their linking while
            // members are being populated.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is turned on only after population, so deserialized values don't count as
            // edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            BoardStaffShift = null;
        }

        #endregion

        #region Association Fixup

        private void FixupBoardStaffShift(BoardStaffShift previousValue)
        {
            // Fixup returns at once during deserialization, leaving the collections and key as
            // read.
            if (IsDeserializing)
            {
                return;
            }

            // Each Contains check stops a double add to the shift's collection and avoids a
            // removal when this record isn't present.
            if (previousValue != null && previousValue.BoardSlot_Shifts.Contains(this))
            {
                previousValue.BoardSlot_Shifts.Remove(this);
            }

            if (BoardStaffShift != null)
            {
                if (!BoardStaffShift.BoardSlot_Shifts.Contains(this))
                {
                    BoardStaffShift.BoardSlot_Shifts.Add(this);
                }
                // The GUID is synced through its setter, which records the original key and marks
                // this record Modified. When that setter re-checks, the GUID matches, so the
                // reference is kept.
                if (BoardStaffShiftGUID != BoardStaffShift.BoardStaffShiftGUID)
                {
                    BoardStaffShiftGUID = BoardStaffShift.BoardStaffShiftGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the stored original, the recorded change is undone
                // by removing the entry; otherwise the previous shift is stored. For example, X to
                // Y stores X, and Y back to X removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("BoardStaffShift")
                    && (ChangeTracker.OriginalValues["BoardStaffShift"] == BoardStaffShift))
                {
                    ChangeTracker.OriginalValues.Remove("BoardStaffShift");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("BoardStaffShift", previousValue);
                }
                // A shift that has just been attached and isn't tracked yet has StartTracking
                // called on it, so both ends are tracked.
                if (BoardStaffShift != null && !BoardStaffShift.ChangeTracker.ChangeTrackingEnabled)
                {
                    BoardStaffShift.StartTracking();
                }
            }
        }

        #endregion
    }
}
