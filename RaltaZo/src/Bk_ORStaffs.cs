/*
 * Links a Staff object to a Booking through the Bk_ORStaffs collections on both, holding the
 * link's own GUID key and the two foreign keys BookingGUID and StaffID. Each reference setter
 * stores the new parent and calls a fixup that removes this object from the old parent's
 * collection, adds it to the new one, copies the parent's key in and records the old reference
 * with the tracker. Each foreign-key setter goes the other way and drops a reference whose key no
 * longer matches. The tracker is created lazily and turned on after deserialization, and a move to
 * Deleted nulls both references.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// KnownType lets the serializer accept Booking and Staff in the navigation members;
    /// IsReference preserves shared instances and the cycles between parent and child.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Booking))]
    [KnownType(typeof(Staff))]
    public class Bk_ORStaffs : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Bk_ORStaffGUID
        {
            get { return _bk_ORStaffGUID; }
            set
            {
                if (_bk_ORStaffGUID != value)
                {
                    // Example: with tracking on and state Modified, changing the key throws; in
                    // state Added, or with tracking off, the new GUID is stored and reported.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Bk_ORStaffGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _bk_ORStaffGUID = value;
                    OnPropertyChanged("Bk_ORStaffGUID");
                }
            }
        }
        private System.Guid _bk_ORStaffGUID;

        [DataMember]
        public System.Guid BookingGUID
        {
            get { return _bookingGUID; }
            set
            {
                if (_bookingGUID != value)
                {
                    // The prior BookingGUID reaches the tracker before the field is overwritten.
                    ChangeTracker.RecordOriginalValue("BookingGUID", _bookingGUID);
                    if (!IsDeserializing)
                    {
                        // Skipped during deserialization so that reading the key cannot drop a
                        // reference already read; otherwise a mismatched Booking is set to null.
                        if (this.Booking != null && this.Booking.BookingGUID != value)
                        {
                            this.Booking = null;
                        }
                    }
                    _bookingGUID = value;
                    OnPropertyChanged("BookingGUID");
                }
            }
        }
        private System.Guid _bookingGUID;

        [DataMember]
        public int StaffID
        {
            get { return _staffID; }
            set
            {
                if (_staffID != value)
                {
                    ChangeTracker.RecordOriginalValue("StaffID", _staffID);
                    if (!IsDeserializing)
                    {
                        // Setting Staff to null here also takes this object out of that Staff's
                        // Bk_ORStaffs collection via FixupStaff.
                        if (this.Staff != null && this.Staff.StaffID != value)
                        {
                            this.Staff = null;
                        }
                    }
                    _staffID = value;
                    OnPropertyChanged("StaffID");
                }
            }
        }
        private int _staffID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Booking Booking
        {
            get { return _booking; }
            set
            {
                if (!ReferenceEquals(_booking, value))
                {
                    // The previous parent is kept so FixupBooking can remove this object from its
                    // collection after the field holds the new one.
                    var previousValue = _booking;
                    _booking = value;
                    FixupBooking(previousValue);
                    OnNavigationPropertyChanged("Booking");
                }
            }
        }
        private Booking _booking;

        [DataMember]
        public Staff Staff
        {
            get { return _staff; }
            set
            {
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

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A property change leaves Added and Deleted alone and otherwise sets Modified.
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
        /// No state change here; the tracked state follows from the foreign-key setter that the
        /// fixup calls when the keys differ.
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
        /// <summary>
        /// Backing delegate for the explicitly implemented PropertyChanged event; both notify
        /// methods check it for null before raising.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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
                // Swapping trackers moves the deletion subscription from the old tracker to the
                // new one; a null value leaves none until the getter creates a fresh tracker.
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
        /// Only the transition to Deleted is acted on; other state changes pass through.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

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
            // Turning tracking on here means key changes after deserialization are checked and
            // reference changes are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs its fixup, so clearing removes this object from both
            // parents' collections.
            Booking = null;
            Staff = null;
        }

        #endregion

        #region Association Fixup

        private void FixupBooking(Booking previousValue)
        {
            // No collection or key rewiring while the serializer is still filling in members.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Bk_ORStaffs.Contains(this))
            {
                previousValue.Bk_ORStaffs.Remove(this);
            }

            if (Booking != null)
            {
                if (!Booking.Bk_ORStaffs.Contains(this))
                {
                    Booking.Bk_ORStaffs.Add(this);
                }
                // Compared first so an equal key causes no setter call and no state change.
                if (BookingGUID != Booking.BookingGUID)
                {
                    BookingGUID = Booking.BookingGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: Booking goes from X to Y (X recorded), then back to X; the stored
                // original equals the current Booking, so the entry is removed and the reference
                // no longer counts as changed.
                if (ChangeTracker.OriginalValues.ContainsKey("Booking")
                    && (ChangeTracker.OriginalValues["Booking"] == Booking))
                {
                    ChangeTracker.OriginalValues.Remove("Booking");
                }
                else
                {
                    // Otherwise the reference being replaced, possibly null, is handed to
                    // RecordOriginalValue.
                    ChangeTracker.RecordOriginalValue("Booking", previousValue);
                }
                if (Booking != null && !Booking.ChangeTracker.ChangeTrackingEnabled)
                {
                    Booking.StartTracking();
                }
            }
        }

        private void FixupStaff(Staff previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Bk_ORStaffs.Contains(this))
            {
                previousValue.Bk_ORStaffs.Remove(this);
            }

            if (Staff != null)
            {
                if (!Staff.Bk_ORStaffs.Contains(this))
                {
                    Staff.Bk_ORStaffs.Add(this);
                }
                if (StaffID != Staff.StaffID)
                {
                    StaffID = Staff.StaffID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Staff")
                    && (ChangeTracker.OriginalValues["Staff"] == Staff))
                {
                    ChangeTracker.OriginalValues.Remove("Staff");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Staff", previousValue);
                }
                // A Staff that is attached here but not yet tracked begins tracking.
                if (Staff != null && !Staff.ChangeTracker.ChangeTrackingEnabled)
                {
                    Staff.StartTracking();
                }
            }
        }

        #endregion
    }
}
