/*
 * Holds a room entity that tracks its own changes and keeps two-way links with its bookings and
 * patient visits. Adding an item to Bookings or PatientVisits runs a fixup handler that points the
 * item's Room at this room. Once tracking is on, that handler also starts tracking the item and
 * passes the addition to this room's tracker; removals clear the back-reference and are passed on
 * the same way. When the tracker's state becomes Deleted, both collections are emptied item by
 * item, so each removal goes through the same fixup. Fixup is skipped while the serializer fills
 * the object, and tracking is switched on when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference lets the serializer keep shared references, so a booking that points back at
    /// this room is written once and restored as the same object instead of looping.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Booking))]
    [KnownType(typeof(PatientVisit))]
    public class Room : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int RoomID
        {
            get { return _roomID; }
            set
            {
                if (_roomID != value)
                {
                    // A tracked room may change its key only while Added. For example, an
                    // Unchanged room with RoomID 3 set to 4 throws here. Setting 3 to 3 never
                    // reaches this check because of the equality guard above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'RoomID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _roomID = value;
                    OnPropertyChanged("RoomID");
                }
            }
        }
        private int _roomID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Booking> Bookings
        {
            get
            {
                if (_bookings == null)
                {
                    // Created on first read and hooked to the fixup handler at once, so items
                    // added to a room that was never given a collection are still linked back.
                    _bookings = new TrackableCollection<Booking>();
                    _bookings.CollectionChanged += FixupBookings;
                }
                return _bookings;
            }
            set
            {
                if (!ReferenceEquals(_bookings, value))
                {
                    // Swapping the whole collection would skip per-item fixup and recording, so it
                    // is allowed only while tracking is off, such as while the room is being
                    // built.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_bookings != null)
                    {
                        // The handler moves from the old collection to the new one, so later edits
                        // to a collection this room no longer holds do not rewrite any item's
                        // Room.
                        _bookings.CollectionChanged -= FixupBookings;
                    }
                    _bookings = value;
                    if (_bookings != null)
                    {
                        _bookings.CollectionChanged += FixupBookings;
                    }
                    // The navigation variant raises PropertyChanged without marking the room
                    // Modified.
                    OnNavigationPropertyChanged("Bookings");
                }
            }
        }
        private TrackableCollection<Booking> _bookings;

        [DataMember]
        public TrackableCollection<PatientVisit> PatientVisits
        {
            get
            {
                if (_patientVisits == null)
                {
                    _patientVisits = new TrackableCollection<PatientVisit>();
                    _patientVisits.CollectionChanged += FixupPatientVisits;
                }
                return _patientVisits;
            }
            set
            {
                if (!ReferenceEquals(_patientVisits, value))
                {
                    // Same rule as for Bookings: the visits collection may only be replaced while
                    // tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged -= FixupPatientVisits;
                    }
                    _patientVisits = value;
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged += FixupPatientVisits;
                    }
                    OnNavigationPropertyChanged("PatientVisits");
                }
            }
        }
        private TrackableCollection<PatientVisit> _patientVisits;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Called by the primitive setters. Unchanged or Modified becomes Modified, while Added and
        /// Deleted are kept, so a new room whose RoomID is set before saving is still Added.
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

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Declared explicitly, so listeners subscribe through an INotifyPropertyChanged reference;
        /// OnPropertyChanged and OnNavigationPropertyChanged both raise the private backing event.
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
            get
            {
                // The tracker is created lazily and subscribed at once, so delete handling works
                // even for a room built without one.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker, as deserializing this data member can, moves the
                // state-changing subscription to the new instance. Assigning null leaves no
                // tracker, and the next read creates a fresh one.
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
            // Only a move to Deleted triggers cleanup. Both collections are emptied so the deleted
            // room stops holding its bookings and visits, and fixup clears each item's Room.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before members are filled, so the fixup handlers neither set back-references nor
            // record additions while the graph is rebuilt.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is turned on only here, after the members are restored, so edits made after
            // the room arrives are tracked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Runs on deletion and is virtual, so a subclass can clear further links.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Bookings.Clear();
            PatientVisits.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupBookings(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Returns early while the serializer fills the collection, leaving items' Room and the
            // tracker untouched.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Booking item in e.NewItems)
                {
                    // The back-reference is set first. If that assignment adds the booking to this
                    // room's Bookings again, TrackableCollection.InsertItem ignores the duplicate.
                    item.Room = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A booking joining a tracked room is tracked too, so its later edits are
                        // recorded; a booking already tracking is left as it is.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded only while tracking, so bookings added while building an
                        // untracked room leave no record.
                        ChangeTracker.RecordAdditionToCollectionProperties("Bookings", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Booking item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. A booking
                    // already moved to room B keeps B.
                    if (ReferenceEquals(item.Room, this))
                    {
                        item.Room = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded even when the booking's Room already pointed
                        // elsewhere.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Bookings", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as FixupBookings, applied to PatientVisits with the property name
        /// "PatientVisits".
        /// </summary>
        private void FixupPatientVisits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientVisit item in e.NewItems)
                {
                    item.Room = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientVisits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientVisit item in e.OldItems)
                {
                    // Leaves a visit that already belongs to another room pointing at that room.
                    if (ReferenceEquals(item.Room, this))
                    {
                        item.Room = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientVisits", item);
                    }
                }
            }
        }

        #endregion
    }
}
