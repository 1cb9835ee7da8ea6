/*
 * Holds one record that refers to a BoardCas by BoardCaseGUID and keeps three things in step: that
 * key, the BoardCas reference and the principal's BoardSlotCases collection. Assigning BoardCas
 * runs FixupBoardCas, which moves this record from the old principal's collection to the new one,
 * copies the principal's GUID into the key and records the previous reference for the change
 * tracker. Assigning a GUID that the attached principal doesn't have drops the reference instead.
 * Primitive setters mark the record Modified through OnPropertyChanged. The deserialization
 * callbacks open a window in which all fixup is skipped, and tracking is switched on when it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(BoardCas))]
    public class BoardSlotCas : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int BoardSlotCasID
        {
            get { return _boardSlotCasID; }
            set
            {
                // Key guard. Once tracking is on, the ID can change only while the record is
                // Added. A tracked Modified record with ID 5 throws when set to 6, while an
                // untracked or Added one accepts the new ID.
                if (_boardSlotCasID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BoardSlotCasID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _boardSlotCasID = value;
                    OnPropertyChanged("BoardSlotCasID");
                }
            }
        }
        private int _boardSlotCasID;

        [DataMember]
        public System.Guid BoardCaseGUID
        {
            get { return _boardCaseGUID; }
            set
            {
                if (_boardCaseGUID != value)
                {
                    // The old GUID is passed to the tracker before the reference check or the
                    // assignment, so it is captured even when the reference is dropped below.
                    ChangeTracker.RecordOriginalValue("BoardCaseGUID", _boardCaseGUID);
                    if (!IsDeserializing)
                    {
                        // Outside deserialization, a GUID that no longer matches the attached
                        // BoardCas detaches it. Setting BoardCas to null runs FixupBoardCas, which
                        // removes this record from that principal's BoardSlotCases.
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public BoardCas BoardCas
        {
            get { return _boardCas; }
            set
            {
                // Comparing references makes assigning the same instance a no-op. previousValue is
                // taken before the field is overwritten because FixupBoardCas needs both the old
                // and the new principal.
                if (!ReferenceEquals(_boardCas, value))
                {
                    var previousValue = _boardCas;
                    _boardCas = value;
                    FixupBoardCas(previousValue);
                    OnNavigationPropertyChanged("BoardCas");
                }
            }
        }
        private BoardCas _boardCas;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left alone, so editing a new or deleted record doesn't turn it
            // into Modified. Every other state becomes Modified.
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
        /// A reference change raises PropertyChanged but leaves State as it is. The record becomes
        /// Modified only when fixup changes BoardCaseGUID through its setter.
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
                // The tracker is created lazily and wired to HandleObjectStateChanging, so the
                // getter never returns null.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler moves from the old tracker to the new one, so state changes on a
                // replaced tracker no longer reach this record. Null is accepted and leaves no
                // subscription.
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
            // Moving to Deleted clears the BoardCas reference, and the resulting fixup takes this
            // record out of the principal's collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before members are filled, so the GUID setter and FixupBoardCas skip their
            // association work while the graph is only partly built.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after all members are filled, so the values assigned during
            // deserialization aren't recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the move to Deleted is acted on; other state changes of the principal are
            // ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            BoardCas = null;
        }

        #endregion

        #region Association Fixup

        private void FixupBoardCas(BoardCas previousValue)
        {
            // While deserializing, the relationship stays exactly as read, with no collection or
            // key adjustment.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks keep the principal's collection free of duplicates and avoid
            // removing a record that isn't there.
            if (previousValue != null && previousValue.BoardSlotCases.Contains(this))
            {
                previousValue.BoardSlotCases.Remove(this);
            }

            if (BoardCas != null)
            {
                if (!BoardCas.BoardSlotCases.Contains(this))
                {
                    BoardCas.BoardSlotCases.Add(this);
                }
                // The GUID is copied through its setter, which records the old key and marks this
                // record Modified. The setter's mismatch check then finds equal GUIDs and keeps
                // the reference.
                if (BoardCaseGUID != BoardCas.BoardCaseGUID)
                {
                    BoardCaseGUID = BoardCas.BoardCaseGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference has been set back to the value already stored as its original,
                // the entry is removed because nothing has changed; otherwise previousValue is
                // recorded. For example, changing A to B records A, and changing B back to A
                // removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("BoardCas")
                    && (ChangeTracker.OriginalValues["BoardCas"] == BoardCas))
                {
                    ChangeTracker.OriginalValues.Remove("BoardCas");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("BoardCas", previousValue);
                }
                // A newly attached principal that isn't being tracked gets StartTracking called,
                // so both ends of the link are tracked.
                if (BoardCas != null && !BoardCas.ChangeTracker.ChangeTrackingEnabled)
                {
                    BoardCas.StartTracking();
                }
            }
        }

        #endregion
    }
}
