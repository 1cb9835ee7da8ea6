/*
 * Holds one booking record and keeps its scalar key fields, its single references to related
 * entities and its three child collections consistent with each other while reporting every change
 * to a per-instance change tracker. Setting a foreign-key scalar drops a loaded reference whose
 * own id no longer matches. Setting a reference runs a Fixup method that moves this booking
 * between the related entities' inverse Bookings collections and copies the referenced id back
 * into the scalar. Adding or removing child items runs a collection handler that points each
 * item's Booking back here. All fixups are suppressed while IsDeserializing is true;
 * OnDeserializedMethod then turns tracking on, and a move to the Deleted state clears every
 * navigation.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Specialized;

namespace RaltaZo
{
	/// <summary>
	/// IsReference = true makes DataContractSerializer keep object identity, so the cycles this
	/// class builds (a booking inside its Facility's Bookings, which points back to the booking)
	/// serialize once per object instead of looping; the KnownType list lets the serializer accept
	/// each related entity type found in the graph.
	/// </summary>
	[DataContractAttribute(IsReference = true)]
	[KnownType(typeof(Bk_Anesthetists))]
	[KnownType(typeof(Bk_ORStaffs))]
	[KnownType(typeof(Bk_Procedures))]
	[KnownType(typeof(BookingUrgency))]
	[KnownType(typeof(Facility))]
	[KnownType(typeof(Room))]
	[KnownType(typeof(Staff))]
	[KnownType(typeof(AdmissionType))]
	public class Booking : IObjectWithChangeTracker, INotifyPropertyChanged
	{
		#region Primitive Properties
		/// <summary>
		/// Primary key. Unlike the other scalars, it records no original value, because the setter
		/// refuses changes once the entity is tracked.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Guid BookingGUID
		{
			get
			{
				return _bookingGUID;
			}
			set
			{
				if (_bookingGUID != value)
				{
				    // A change is allowed only when tracking is off or the entity is in the Added
				    // state; for example, a tracked Unchanged or Modified booking throws here
				    // instead of altering its key.
				    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
				    {
				        throw new global::System.InvalidOperationException("The property 'BookingGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
				    }
				    _bookingGUID = value;
					OnPropertyChanged("BookingGUID");
				}
			}
		}
		private global::System.Guid _bookingGUID;

		[DataMemberAttribute()]
		public int FacilityID
		{
			get
			{
				return _facilityID;
			}
			set
			{
				if (_facilityID != value)
				{
					// The old id is recorded before the field is overwritten, so the tracker holds
					// the value the booking had when tracking began.
					ChangeTracker.RecordOriginalValue("FacilityID", _facilityID);
					// The mismatch check is skipped while deserializing, so restoring the id never
					// clears a Facility restored in the same pass.
					if (!IsDeserializing)
					{
						// Example: Facility is loaded with FacilityID 3 and FacilityID is set to
						// 5, so Facility becomes null. FixupFacility then removes this booking
						// from that facility's Bookings, and the field becomes 5. A matching id,
						// or no loaded Facility, leaves the reference alone.
						if (Facility != null && Facility.FacilityID != value)
						{
							Facility = null;
						}
					}
					_facilityID = value;
					OnPropertyChanged("FacilityID");
				}
			}
		}
		private int _facilityID;

		[DataMemberAttribute()]
		public global::System.Nullable<int> RoomID
		{
			get
			{
				return _roomID;
			}
			set
			{
				if (_roomID != value)
				{
					ChangeTracker.RecordOriginalValue("RoomID", _roomID);
					if (!IsDeserializing)
					{
						// Trace for RoomID going from 3 to 5 with a Room whose id is 3: Room =
						// null runs FixupRoom, which sets RoomID to null through this same setter;
						// that nested call records 3 and raises a RoomID change. Control then
						// returns here, and _roomID is overwritten with 5, so the final value is 5
						// after two change notifications.
						if (Room != null && Room.RoomID != value)
						{
							Room = null;
						}
					}
					_roomID = value;
					OnPropertyChanged("RoomID");
				}
			}
		}
		private global::System.Nullable<int> _roomID;

		/// <summary>
		/// No related reference and no original-value record, but OnPropertyChanged still moves a
		/// tracked Unchanged booking to Modified.
		/// </summary>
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
					_patientGUID = value;
					OnPropertyChanged("PatientGUID");
				}
			}
		}
		private global::System.Guid _patientGUID;

		/// <summary>
		/// Nullable, and not recorded in the tracker; the != comparison treats null and a value as
		/// different.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<global::System.Guid> PatientVisitGUID
		{
			get
			{
				return _patientVisitGUID;
			}
			set
			{
				if (_patientVisitGUID != value)
				{
					_patientVisitGUID = value;
					OnPropertyChanged("PatientVisitGUID");
				}
			}
		}
		private global::System.Nullable<global::System.Guid> _patientVisitGUID;

		[DataMemberAttribute()]
		public global::System.DateTime BookedOn
		{
			get
			{
				return _bookedOn;
			}
			set
			{
				if (_bookedOn != value)
				{
					_bookedOn = value;
					OnPropertyChanged("BookedOn");
				}
			}
		}
		private global::System.DateTime _bookedOn;

		/// <summary>
		/// Paired with the Staff1 reference (not Staff): FixupStaff1 writes Staff1.StaffID into
		/// this field, and a mismatching id here clears Staff1.
		/// </summary>
		[DataMemberAttribute()]
		public int RequestedBy
		{
			get
			{
				return _requestedBy;
			}
			set
			{
				if (_requestedBy != value)
				{
					ChangeTracker.RecordOriginalValue("RequestedBy", _requestedBy);
					if (!IsDeserializing)
					{
						if (Staff1 != null && Staff1.StaffID != value)
						{
							Staff1 = null;
						}
					}
					_requestedBy = value;
					OnPropertyChanged("RequestedBy");
				}
			}
		}
		private int _requestedBy;

		/// <summary>
		/// Paired with the Staff reference: FixupStaff writes Staff.StaffID into this field, and a
		/// mismatching id here clears Staff.
		/// </summary>
		[DataMemberAttribute()]
		public int RecordedBy
		{
			get
			{
				return _recordedBy;
			}
			set
			{
				if (_recordedBy != value)
				{
					ChangeTracker.RecordOriginalValue("RecordedBy", _recordedBy);
					if (!IsDeserializing)
					{
						if (Staff != null && Staff.StaffID != value)
						{
							Staff = null;
						}
					}
					_recordedBy = value;
					OnPropertyChanged("RecordedBy");
				}
			}
		}
		private int _recordedBy;

		[DataMemberAttribute()]
		public global::System.DateTime ScheduleStart
		{
			get
			{
				return _scheduleStart;
			}
			set
			{
				if (_scheduleStart != value)
				{
					_scheduleStart = value;
					OnPropertyChanged("ScheduleStart");
				}
			}
		}
		private global::System.DateTime _scheduleStart;

		/// <summary>
		/// Nullable and plain. Setting the same value, including null to null, raises no
		/// notification.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<int> Duration
		{
			get
			{
				return _duration;
			}
			set
			{
				if (_duration != value)
				{
					_duration = value;
					OnPropertyChanged("Duration");
				}
			}
		}
		private global::System.Nullable<int> _duration;

		/// <summary>
		/// Nullable key paired with AdmissionType; setting it to null while AdmissionType is loaded
		/// clears the reference, because a loaded id never equals null.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<int> AdmissionTypeID
		{
			get
			{
				return _admissionTypeID;
			}
			set
			{
				if (_admissionTypeID != value)
				{
					ChangeTracker.RecordOriginalValue("AdmissionTypeID", _admissionTypeID);
					if (!IsDeserializing)
					{
						if (AdmissionType != null && AdmissionType.AdmissionTypeID != value)
						{
							AdmissionType = null;
						}
					}
					_admissionTypeID = value;
					OnPropertyChanged("AdmissionTypeID");
				}
			}
		}
		private global::System.Nullable<int> _admissionTypeID;

		/// <summary>
		/// Has no reference property in this class, so it is only stored, notified and counted
		/// toward the Modified state.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<int> EncounterTypeID
		{
			get
			{
				return _encounterTypeID;
			}
			set
			{
				if (_encounterTypeID != value)
				{
					_encounterTypeID = value;
					OnPropertyChanged("EncounterTypeID");
				}
			}
		}
		private global::System.Nullable<int> _encounterTypeID;

		/// <summary>
		/// Nullable key paired with BookingUrgency, following the same record, drop-mismatch and
		/// notify steps as AdmissionTypeID.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<int> BookingUrgencyID
		{
			get
			{
				return _bookingUrgencyID;
			}
			set
			{
				if (_bookingUrgencyID != value)
				{
					ChangeTracker.RecordOriginalValue("BookingUrgencyID", _bookingUrgencyID);
					if (!IsDeserializing)
					{
						if (BookingUrgency != null && BookingUrgency.BookingUrgencyID != value)
						{
							BookingUrgency = null;
						}
					}
					_bookingUrgencyID = value;
					OnPropertyChanged("BookingUrgencyID");
				}
			}
		}
		private global::System.Nullable<int> _bookingUrgencyID;

		[DataMemberAttribute()]
		public global::System.Nullable<int> AnesthesiaTypeID
		{
			get
			{
				return _anesthesiaTypeID;
			}
			set
			{
				if (_anesthesiaTypeID != value)
				{
					_anesthesiaTypeID = value;
					OnPropertyChanged("AnesthesiaTypeID");
				}
			}
		}
		private global::System.Nullable<int> _anesthesiaTypeID;

		/// <summary>
		/// For strings, != compares contents, so assigning an equal but distinct string instance
		/// raises no notification.
		/// </summary>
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

		/// <summary>
		/// Nullable timestamp paired with CancellationReason; this class does not tie the two
		/// together.
		/// </summary>
		[DataMemberAttribute()]
		public global::System.Nullable<global::System.DateTime> Cancellation
		{
			get
			{
				return _cancellation;
			}
			set
			{
				if (_cancellation != value)
				{
					_cancellation = value;
					OnPropertyChanged("Cancellation");
				}
			}
		}
		private global::System.Nullable<global::System.DateTime> _cancellation;

		[DataMemberAttribute()]
		public global::System.String CancellationReason
		{
			get
			{
				return _cancellationReason;
			}
			set
			{
				if (_cancellationReason != value)
				{
					_cancellationReason = value;
					OnPropertyChanged("CancellationReason");
				}
			}
		}
		private global::System.String _cancellationReason;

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

		/// <summary>
		/// A plain int with no reference property; any change marks the booking Modified.
		/// </summary>
		[DataMemberAttribute()]
		public int StatusID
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
		private int _statusID;

		#endregion
		#region Navigation Properties

		/// <summary>
		/// Reference to the admission type; its id is mirrored in AdmissionTypeID, and this booking
		/// appears in AdmissionType.Bookings.
		/// </summary>
		[DataMemberAttribute()]
		public AdmissionType AdmissionType
		{
			get
			{
				return _admissionType;
			}
			set
			{
				// Comparison is by reference, so assigning an equal but distinct object still
				// counts as a change and runs the fixup.
				if (!ReferenceEquals(_admissionType, value))
				{
					// The old reference is captured before the field is overwritten, because the
					// fixup needs it to remove this booking from the old side's Bookings.
					var previousValue = _admissionType;
					_admissionType = value;
					FixupAdmissionType(previousValue);
					// Navigation changes only notify listeners; any state change comes from the
					// key scalar that the fixup writes.
					OnNavigationPropertyChanged("AdmissionType");
				}
			}
		}
		private AdmissionType _admissionType;

		[DataMemberAttribute()]
		public TrackableCollection<Bk_Anesthetists> Bk_Anesthetists
		{
			get
			{
				// Created on first read and hooked to FixupBk_Anesthetists right away, so every
				// later Add or Remove goes through the fixup; reading the property never returns
				// null.
				if (_bk_Anesthetists == null)
				{
					_bk_Anesthetists = new TrackableCollection<Bk_Anesthetists>();
					_bk_Anesthetists.CollectionChanged += FixupBk_Anesthetists;
				}
				return _bk_Anesthetists;
			}
			set
			{
				if (!ReferenceEquals(_bk_Anesthetists, value))
				{
				    // Replacing the whole collection is allowed only while tracking is off, for
				    // example during deserialization, since a swap would bypass the per-item
				    // addition and removal records.
				    if (ChangeTracker.ChangeTrackingEnabled)
				    {
				        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
				    }

					// The handler is moved from the old collection to the new one, so changes to a
					// detached collection no longer rewrite items' Booking references.
					if (_bk_Anesthetists != null)
					{
						_bk_Anesthetists.CollectionChanged -= FixupBk_Anesthetists;
					}
					_bk_Anesthetists = value;
					if (_bk_Anesthetists != null)
					{
						_bk_Anesthetists.CollectionChanged += FixupBk_Anesthetists;
					}
					OnNavigationPropertyChanged("Bk_Anesthetists");
				}
			}
		}
		private TrackableCollection<Bk_Anesthetists> _bk_Anesthetists;

		/// <summary>
		/// Child collection with the same lazy creation, replacement rule and handler wiring as
		/// Bk_Anesthetists, using FixupBk_ORStaffs.
		/// </summary>
		[DataMemberAttribute()]
		public TrackableCollection<Bk_ORStaffs> Bk_ORStaffs
		{
			get
			{
				if (_bk_ORStaffs == null)
				{
					_bk_ORStaffs = new TrackableCollection<Bk_ORStaffs>();
					_bk_ORStaffs.CollectionChanged += FixupBk_ORStaffs;
				}
				return _bk_ORStaffs;
			}
			set
			{
				if (!ReferenceEquals(_bk_ORStaffs, value))
				{
				    if (ChangeTracker.ChangeTrackingEnabled)
				    {
				        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
				    }

					if (_bk_ORStaffs != null)
					{
						_bk_ORStaffs.CollectionChanged -= FixupBk_ORStaffs;
					}
					_bk_ORStaffs = value;
					if (_bk_ORStaffs != null)
					{
						_bk_ORStaffs.CollectionChanged += FixupBk_ORStaffs;
					}
					OnNavigationPropertyChanged("Bk_ORStaffs");
				}
			}
		}
		private TrackableCollection<Bk_ORStaffs> _bk_ORStaffs;

		/// <summary>
		/// Child collection with the same lazy creation, replacement rule and handler wiring as
		/// Bk_Anesthetists, using FixupBk_Procedures.
		/// </summary>
		[DataMemberAttribute()]
		public TrackableCollection<Bk_Procedures> Bk_Procedures
		{
			get
			{
				if (_bk_Procedures == null)
				{
					_bk_Procedures = new TrackableCollection<Bk_Procedures>();
					_bk_Procedures.CollectionChanged += FixupBk_Procedures;
				}
				return _bk_Procedures;
			}
			set
			{
				if (!ReferenceEquals(_bk_Procedures, value))
				{
				    if (ChangeTracker.ChangeTrackingEnabled)
				    {
				        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
				    }

					if (_bk_Procedures != null)
					{
						_bk_Procedures.CollectionChanged -= FixupBk_Procedures;
					}
					_bk_Procedures = value;
					if (_bk_Procedures != null)
					{
						_bk_Procedures.CollectionChanged += FixupBk_Procedures;
					}
					OnNavigationPropertyChanged("Bk_Procedures");
				}
			}
		}
		private TrackableCollection<Bk_Procedures> _bk_Procedures;

		/// <summary>
		/// Reference mirrored in BookingUrgencyID; assigning it runs FixupBookingUrgency with the
		/// previous value.
		/// </summary>
		[DataMemberAttribute()]
		public BookingUrgency BookingUrgency
		{
			get
			{
				return _bookingUrgency;
			}
			set
			{
				if (!ReferenceEquals(_bookingUrgency, value))
				{
					var previousValue = _bookingUrgency;
					_bookingUrgency = value;
					FixupBookingUrgency(previousValue);
					OnNavigationPropertyChanged("BookingUrgency");
				}
			}
		}
		private BookingUrgency _bookingUrgency;

		/// <summary>
		/// Reference mirrored in the non-nullable FacilityID; clearing it does not reset FacilityID
		/// (see FixupFacility).
		/// </summary>
		[DataMemberAttribute()]
		public Facility Facility
		{
			get
			{
				return _facility;
			}
			set
			{
				if (!ReferenceEquals(_facility, value))
				{
					var previousValue = _facility;
					_facility = value;
					FixupFacility(previousValue);
					OnNavigationPropertyChanged("Facility");
				}
			}
		}
		private Facility _facility;

		/// <summary>
		/// Reference mirrored in the nullable RoomID; clearing it also sets RoomID to null.
		/// </summary>
		[DataMemberAttribute()]
		public Room Room
		{
			get
			{
				return _room;
			}
			set
			{
				if (!ReferenceEquals(_room, value))
				{
					var previousValue = _room;
					_room = value;
					FixupRoom(previousValue);
					OnNavigationPropertyChanged("Room");
				}
			}
		}
		private Room _room;

		/// <summary>
		/// Reference whose id is copied into RecordedBy, and whose inverse collection is
		/// Staff.Bookings.
		/// </summary>
		[DataMemberAttribute()]
		public Staff Staff
		{
			get
			{
				return _staff;
			}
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

		/// <summary>
		/// Second Staff reference, kept apart from Staff: its id goes into RequestedBy, and its
		/// inverse collection is Staff1.Bookings1.
		/// </summary>
		[DataMemberAttribute()]
		public Staff Staff1
		{
			get
			{
				return _staff1;
			}
			set
			{
				if (!ReferenceEquals(_staff1, value))
				{
					var previousValue = _staff1;
					_staff1 = value;
					FixupStaff1(previousValue);
					OnNavigationPropertyChanged("Staff1");
				}
			}
		}
		private Staff _staff1;

		#endregion

		#region ChangeTracking

		#region Change Tracking

		/// <summary>
		/// Called by every scalar setter after the field changes.
		/// </summary>
		protected virtual void OnPropertyChanged(String propertyName)
		{
		    // Only Unchanged or Modified become Modified; Added stays Added so the booking is
		    // still inserted, and Deleted stays Deleted so an edit does not undo a deletion.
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
		/// Raises PropertyChanged without touching ChangeTracker.State.
		/// </summary>
		protected virtual void OnNavigationPropertyChanged(String propertyName)
		{
		    if (_propertyChanged != null)
		    {
		        _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		    }
		}

		/// <summary>
		/// Implemented explicitly, so subscribers must reach it through INotifyPropertyChanged;
		/// both notify methods raise the private event behind it.
		/// </summary>
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
		    add { _propertyChanged += value; }
		    remove { _propertyChanged -= value; }
		}
		private event PropertyChangedEventHandler _propertyChanged;
		/// <summary>
		/// The ChangeTracker property is as an entity's facility to expose property value
		/// changes and state changes. You can subscribe to an entity's ObjectStateChanging 
		/// event and operate against the collection of ObjectStateChangeInfo object to get
		/// information about the state of the entity. 
		/// </summary>
		[DataMemberAttribute()]
		public ObjectChangeTracker ChangeTracker
		{
		    // Created lazily with HandleObjectStateChanging attached, so any access, including the
		    // first setter call, gets a tracker that clears navigations on deletion.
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
		        // Detaching from the old tracker before swapping keeps a replaced tracker from
		        // clearing this booking's navigations later.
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
		/// Called when the tracker's state is about to change; only a move to Deleted triggers the
		/// cleanup.
		/// </summary>
		private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
		{
		    if(e.NewState == ObjectState.Deleted)
		    {
		       ClearNavigationProperties();
		    }
		}

		/// <summary>
		/// This property, when overridden in a derived class, can be used to detect when CLR
		/// deserialization is in progress. This can be useful when the constructor is called 
		/// during deserialization but doesn't participate in the usual deserialization pattern and
		/// may also be being deserialized itself. It is used within the pattern implemented below
		/// for firing change notifications.
		/// </summary>
		protected bool IsDeserializing { get; private set; }

		/// <summary>
		/// Runs before the serializer fills any member, turning off every fixup and the
		/// key-mismatch checks in the setters.
		/// </summary>
		[OnDeserializing]
		public void OnDeserializingMethod(StreamingContext context)
		{
		    IsDeserializing = true;
		}

		[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context)
		{
		    // The flag is cleared before tracking is enabled, and after this point every edit is
		    // recorded.
		    IsDeserializing = false;
		    ChangeTracker.ChangeTrackingEnabled = true;
		}

		/// <summary>
		/// Setting each reference to null runs its fixup, which removes this booking from that
		/// entity's inverse collection. AdmissionTypeID, BookingUrgencyID and RoomID also become
		/// null, while FacilityID, RecordedBy and RequestedBy keep their values.
		/// </summary>
		protected virtual void ClearNavigationProperties()
		{
			AdmissionType = null;
			Bk_Anesthetists.Clear();
			Bk_ORStaffs.Clear();
			Bk_Procedures.Clear();
			BookingUrgency = null;
			Facility = null;
			Room = null;
			Staff = null;
			Staff1 = null;
		}

		/// <summary>
		/// skipKeys lets a caller clear the reference without nulling AdmissionTypeID; the property
		/// setter passes only previousValue, so the default false applies there.
		/// </summary>
		private void FixupAdmissionType(AdmissionType previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    // Leaving the old admission type first keeps this booking from appearing in two
		    // Bookings collections at once.
		    if (previousValue != null && previousValue.Bookings.Contains(this))
		    {
		        previousValue.Bookings.Remove(this);
		    }
		
		    if (AdmissionType != null)
		    {
		        // The Contains check stops a duplicate entry when the inverse side has already
		        // added this booking.
		        if (!AdmissionType.Bookings.Contains(this))
		        {
		            AdmissionType.Bookings.Add(this);
		        }
		        // Copying the id goes through the AdmissionTypeID setter, which records the
		        // original value and marks the booking Modified.
		        AdmissionTypeID = AdmissionType.AdmissionTypeID;
		    }
		    else if (!skipKeys)
		    {
		        AdmissionTypeID = null;
		    }
		
		    // Reference changes are recorded in the tracker only while tracking is enabled.
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        // If the recorded original (compared by reference) equals the current value, the
		        // reference has been set back, so the record is removed. For example, A to B
		        // records A, then B back to A removes it; otherwise previousValue is handed to
		        // RecordOriginalValue.
		        if (ChangeTracker.OriginalValues.ContainsKey("AdmissionType")
		            && ChangeTracker.OriginalValues["AdmissionType"] == AdmissionType)
		        {
		            ChangeTracker.OriginalValues.Remove("AdmissionType");
		        }
		        else
		        {
		            ChangeTracker.RecordOriginalValue("AdmissionType", previousValue);
		        }
		        // A newly attached admission type that is not yet tracked gets StartTracking
		        // called on it, so edits on both sides are recorded.
		        if (AdmissionType != null && !AdmissionType.ChangeTracker.ChangeTrackingEnabled)
		        {
		            AdmissionType.StartTracking();
		        }
		    }
		}

		/// <summary>
		/// Same steps as FixupAdmissionType, applied to BookingUrgency, its Bookings collection and
		/// BookingUrgencyID.
		/// </summary>
		private void FixupBookingUrgency(BookingUrgency previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (previousValue != null && previousValue.Bookings.Contains(this))
		    {
		        previousValue.Bookings.Remove(this);
		    }
		
		    if (BookingUrgency != null)
		    {
		        if (!BookingUrgency.Bookings.Contains(this))
		        {
		            BookingUrgency.Bookings.Add(this);
		        }
		        BookingUrgencyID = BookingUrgency.BookingUrgencyID;
		    }
		    else if (!skipKeys)
		    {
		        BookingUrgencyID = null;
		    }
		
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        if (ChangeTracker.OriginalValues.ContainsKey("BookingUrgency")
		            && ChangeTracker.OriginalValues["BookingUrgency"] == BookingUrgency)
		        {
		            ChangeTracker.OriginalValues.Remove("BookingUrgency");
		        }
		        else
		        {
		            ChangeTracker.RecordOriginalValue("BookingUrgency", previousValue);
		        }
		        if (BookingUrgency != null && !BookingUrgency.ChangeTracker.ChangeTrackingEnabled)
		        {
		            BookingUrgency.StartTracking();
		        }
		    }
		}

		/// <summary>
		/// There is no skipKeys and no null branch, because FacilityID is a non-nullable int. A
		/// null Facility leaves the id unchanged, while a non-null one overwrites it.
		/// </summary>
		private void FixupFacility(Facility previousValue)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (previousValue != null && previousValue.Bookings.Contains(this))
		    {
		        previousValue.Bookings.Remove(this);
		    }
		
		    if (Facility != null)
		    {
		        if (!Facility.Bookings.Contains(this))
		        {
		            Facility.Bookings.Add(this);
		        }
		        FacilityID = Facility.FacilityID;
		    }
		
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        if (ChangeTracker.OriginalValues.ContainsKey("Facility")
		            && ChangeTracker.OriginalValues["Facility"] == Facility)
		        {
		            ChangeTracker.OriginalValues.Remove("Facility");
		        }
		        else
		        {
		            ChangeTracker.RecordOriginalValue("Facility", previousValue);
		        }
		        if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
		        {
		            Facility.StartTracking();
		        }
		    }
		}

		/// <summary>
		/// Same steps as FixupAdmissionType for Room. The null branch is what nulls RoomID in the
		/// nested trace shown at the RoomID setter.
		/// </summary>
		private void FixupRoom(Room previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (previousValue != null && previousValue.Bookings.Contains(this))
		    {
		        previousValue.Bookings.Remove(this);
		    }
		
		    if (Room != null)
		    {
		        if (!Room.Bookings.Contains(this))
		        {
		            Room.Bookings.Add(this);
		        }
		        RoomID = Room.RoomID;
		    }
		    else if (!skipKeys)
		    {
		        RoomID = null;
		    }
		
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        if (ChangeTracker.OriginalValues.ContainsKey("Room")
		            && ChangeTracker.OriginalValues["Room"] == Room)
		        {
		            ChangeTracker.OriginalValues.Remove("Room");
		        }
		        else
		        {
		            ChangeTracker.RecordOriginalValue("Room", previousValue);
		        }
		        if (Room != null && !Room.ChangeTracker.ChangeTrackingEnabled)
		        {
		            Room.StartTracking();
		        }
		    }
		}

		/// <summary>
		/// Assigns Staff.StaffID to RecordedBy, and keeps this booking in Staff.Bookings; like
		/// FixupFacility, a null Staff leaves RecordedBy unchanged.
		/// </summary>
		private void FixupStaff(Staff previousValue)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (previousValue != null && previousValue.Bookings.Contains(this))
		    {
		        previousValue.Bookings.Remove(this);
		    }
		
		    if (Staff != null)
		    {
		        if (!Staff.Bookings.Contains(this))
		        {
		            Staff.Bookings.Add(this);
		        }
		        RecordedBy = Staff.StaffID;
		    }
		
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        if (ChangeTracker.OriginalValues.ContainsKey("Staff")
		            && ChangeTracker.OriginalValues["Staff"] == Staff)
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
		/// Assigns Staff1.StaffID to RequestedBy and uses Bookings1, so one Staff object can hold
		/// this booking in both of its collections when it fills both roles.
		/// </summary>
		private void FixupStaff1(Staff previousValue)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (previousValue != null && previousValue.Bookings1.Contains(this))
		    {
		        previousValue.Bookings1.Remove(this);
		    }
		
		    if (Staff1 != null)
		    {
		        if (!Staff1.Bookings1.Contains(this))
		        {
		            Staff1.Bookings1.Add(this);
		        }
		        RequestedBy = Staff1.StaffID;
		    }
		
		    if (ChangeTracker.ChangeTrackingEnabled)
		    {
		        if (ChangeTracker.OriginalValues.ContainsKey("Staff1")
		            && ChangeTracker.OriginalValues["Staff1"] == Staff1)
		        {
		            ChangeTracker.OriginalValues.Remove("Staff1");
		        }
		        else
		        {
		            ChangeTracker.RecordOriginalValue("Staff1", previousValue);
		        }
		        if (Staff1 != null && !Staff1.ChangeTracker.ChangeTrackingEnabled)
		        {
		            Staff1.StartTracking();
		        }
		    }
		}

		/// <summary>
		/// Handles Add and Remove on Bk_Anesthetists. The event args carry both item lists, so each
		/// list is processed when present, new items first and then old ones.
		/// </summary>
		private void FixupBk_Anesthetists(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (e.NewItems != null)
		    {
		        foreach (Bk_Anesthetists item in e.NewItems)
		        {
		            // Pointing the item back here keeps the child side consistent however it was
		            // added.
		            item.Booking = this;
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                if (!item.ChangeTracker.ChangeTrackingEnabled)
		                {
		                    item.StartTracking();
		                }
		                // The addition is recorded only after the item itself is tracked, so both
		                // ends of the link are in tracked state.
		                ChangeTracker.RecordAdditionToCollectionProperties("Bk_Anesthetists", item);
		            }
		        }
		    }
		    if (e.OldItems != null)
		    {
		        foreach (Bk_Anesthetists item in e.OldItems)
		        {
		            // An item is detached only if it still points here; an item already moved to
		            // another booking keeps its new Booking.
		            if (ReferenceEquals(item.Booking, this))
		            {
		                item.Booking = null;
		            }
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                ChangeTracker.RecordRemovalFromCollectionProperties("Bk_Anesthetists", item);
		            }
		        }
		    }
		}

		/// <summary>
		/// Same steps as FixupBk_Anesthetists for Bk_ORStaffs items, recorded under the name
		/// "Bk_ORStaffs".
		/// </summary>
		private void FixupBk_ORStaffs(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (e.NewItems != null)
		    {
		        foreach (Bk_ORStaffs item in e.NewItems)
		        {
		            item.Booking = this;
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                if (!item.ChangeTracker.ChangeTrackingEnabled)
		                {
		                    item.StartTracking();
		                }
		                ChangeTracker.RecordAdditionToCollectionProperties("Bk_ORStaffs", item);
		            }
		        }
		    }
		    if (e.OldItems != null)
		    {
		        foreach (Bk_ORStaffs item in e.OldItems)
		        {
		            if (ReferenceEquals(item.Booking, this))
		            {
		                item.Booking = null;
		            }
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                ChangeTracker.RecordRemovalFromCollectionProperties("Bk_ORStaffs", item);
		            }
		        }
		    }
		}

		/// <summary>
		/// Same steps as FixupBk_Anesthetists for Bk_Procedures items, recorded under the name
		/// "Bk_Procedures".
		/// </summary>
		private void FixupBk_Procedures(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (IsDeserializing)
		    {
		        return;
		    }
		
		    if (e.NewItems != null)
		    {
		        foreach (Bk_Procedures item in e.NewItems)
		        {
		            item.Booking = this;
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                if (!item.ChangeTracker.ChangeTrackingEnabled)
		                {
		                    item.StartTracking();
		                }
		                ChangeTracker.RecordAdditionToCollectionProperties("Bk_Procedures", item);
		            }
		        }
		    }
		    if (e.OldItems != null)
		    {
		        foreach (Bk_Procedures item in e.OldItems)
		        {
		            if (ReferenceEquals(item.Booking, this))
		            {
		                item.Booking = null;
		            }
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                ChangeTracker.RecordRemovalFromCollectionProperties("Bk_Procedures", item);
		            }
		        }
		    }
		}

		#endregion
		#endregion
	}
}
