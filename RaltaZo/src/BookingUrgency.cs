/*
 * Holds the principal side of a one-to-many link to Booking: it owns a Bookings collection and
 * keeps each booking's BookingUrgency reference pointing back at it. FixupBookings handles every
 * CollectionChanged event. Added bookings are pointed at this record, started tracking and
 * recorded as additions. Removed bookings are un-pointed if they still refer here, then recorded
 * as removals. The collection can be replaced only while tracking is off. Deserialization suspends
 * fixup and turns tracking on when it ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Booking))]
    public class BookingUrgency : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int BookingUrgencyID
        {
            get { return _bookingUrgencyID; }
            set
            {
                if (_bookingUrgencyID != value)
                {
                    // Once tracked, the key may change only in the Added state; otherwise setting
                    // a different ID throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'BookingUrgencyID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _bookingUrgencyID = value;
                    OnPropertyChanged("BookingUrgencyID");
                }
            }
        }
        private int _bookingUrgencyID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Booking> Bookings
        {
            get
            {
                // Created lazily with FixupBookings attached, so every add or remove on the
                // collection is reflected on the bookings themselves.
                if (_bookings == null)
                {
                    _bookings = new TrackableCollection<Booking>();
                    _bookings.CollectionChanged += FixupBookings;
                }
                return _bookings;
            }
            set
            {
                if (!ReferenceEquals(_bookings, value))
                {
                    // Replacing the collection while tracked throws, because swapping the
                    // collection would bypass the per-item recording in FixupBookings. When
                    // tracking is off, the handler is moved from the old collection to the new
                    // one.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_bookings != null)
                    {
                        _bookings.CollectionChanged -= FixupBookings;
                    }
                    _bookings = value;
                    if (_bookings != null)
                    {
                        _bookings.CollectionChanged += FixupBookings;
                    }
                    OnNavigationPropertyChanged("Bookings");
                }
            }
        }
        private TrackableCollection<Booking> _bookings;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Primitive edits set Modified unless the record is Added or Deleted, which keep their
            // state.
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
        /// Replacing Bookings only notifies listeners; State is not changed here.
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
                // The tracker is created lazily and hooked to HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The state handler follows the tracker: it is detached from the old one and
                // attached to the new one if that isn't null.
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
            // When the record moves to Deleted, its Bookings collection is emptied.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While set, FixupBookings returns at once, so filling Bookings from the stream
            // doesn't rewrite references or record changes.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is enabled only after the whole object has been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Bookings.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupBookings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Booking item in e.NewItems)
                {
                    // Each new booking is pointed at this record, even if it already pointed at
                    // another urgency.
                    item.BookingUrgency = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked booking has StartTracking called before the addition is
                        // recorded, so the recorded item is tracked too.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Bookings", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Booking item in e.OldItems)
                {
                    // The booking's reference is cleared only if it still points here. A booking
                    // already moved to another urgency keeps that link.
                    if (ReferenceEquals(item.BookingUrgency, this))
                    {
                        item.BookingUrgency = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Bookings", item);
                    }
                }
            }
        }

        #endregion
    }
}
