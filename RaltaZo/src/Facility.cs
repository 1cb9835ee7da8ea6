/*
 * Represents a facility record that can be serialized as a data contract, raises property-change
 * events and keeps a change tracker up to date as its values and links change. Scalar setters skip
 * assignments that change nothing, raise PropertyChanged and move the tracker to Modified. The
 * Practice and FacilityType references go through Fixup methods that move this facility between
 * the old and new target's Facilities collections and copy the target's key into the matching ID.
 * Eight lazily created collections run handlers that point each added item at this facility and
 * log additions and removals. While deserializing, these side effects are suppressed, and tracking
 * is switched on once the object is complete.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer write each object once and refer back to
    /// it, which lets the two-way links, for example a Practice whose Facilities list holds this
    /// facility, round-trip without looping; the KnownType entries list the related types that may
    /// appear in the serialized graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Booking))]
    [KnownType(typeof(Department))]
    [KnownType(typeof(Practice))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(Pt_LabOrders))]
    [KnownType(typeof(Pt_RadiologyOrders))]
    [KnownType(typeof(FacilityType))]
    [KnownType(typeof(FileUpload))]
    [KnownType(typeof(Pt_Vaccinations))]
    public class Facility: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the data members; each setter below compares the new value with its
        /// field first, so assigning an equal value raises no event and leaves the tracker state
        /// alone.
        /// </summary>
        private int _facilityID;
        private int _practiceID;
        private string _name;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        /// <summary>
        /// Nullable keys: the != test treats null and null as equal, while null against 0 counts as
        /// a change.
        /// </summary>
        private Nullable<int> _stateID;
        private string _zIP;
        private Nullable<int> _countryID;
        private string _phone;
        private string _fax;
        private string _email;
        private string _securityCode;
        private string _portalDomain;
        private string _contactName;
        private string _contactEmail;
        private string _contactPhone;
        private string _modifiedBy;
        private System.DateTime _lastModified;
        private int _statusID;
        private string _nPI;
        private Nullable<int> _facilityTypeID;
        /// <summary>
        /// The collection fields stay null until their property getter is first read, which creates
        /// the collection and subscribes its Fixup handler.
        /// </summary>
        private TrackableCollection<Booking> _bookings;
        private TrackableCollection<Department> _departments;
        private Practice _practice;
        private TrackableCollection<Location> _locations;
        private TrackableCollection<Patient> _patients;
        private TrackableCollection<Pt_LabOrders> _pt_LabOrders;
        private TrackableCollection<Pt_RadiologyOrders> _pt_RadiologyOrders;
        private FacilityType _facilityType;
        private TrackableCollection<FileUpload> _fileUploads;
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations;
        [DataMember]
        public int FacilityID
        {
            get { return _facilityID; }
            set
            {
                // Only a real change to the key goes through the tracking check, so re-assigning
                // the same ID never throws.
                if (_facilityID != value)
                {
                    // The key may change only when tracking is off or the object is still Added;
                    // for example an object with tracking on in the Modified state that gets
                    // FacilityID changed from 5 to 6 throws, and the field keeps 5.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                   {
                        throw new System.InvalidOperationException("The property 'FacilityID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // The assignment comes after the guard, so a rejected change leaves the old
                    // key in place.
                    _facilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }
        [DataMember]
        public int PracticeID
        {
            get { return _practiceID; }
            set
            {
                if (_practiceID != value)
                {
                    // The old ID is handed to the tracker before the field is overwritten; after
                    // the assignment it would be lost.
                    ChangeTracker.RecordOriginalValue("PracticeID", _practiceID);
                    // While a stream is being read the reference and the ID are restored
                    // separately, so the consistency check below is skipped and neither one drops
                    // the other.
                    if (!IsDeserializing)
                    {
                        // A linked Practice whose own PracticeID differs from the new value no
                        // longer matches, so the reference is dropped; for example, with
                        // Practice.PracticeID 3, setting PracticeID to 7 sets Practice to null,
                        // which runs FixupPractice and takes this facility out of that practice's
                        // Facilities, and then 7 is stored. FixupPractice does not touch
                        // PracticeID when the reference becomes null, so the new value is not
                        // overwritten.
                        if (Practice != null && Practice.PracticeID != value)
                        {
                            Practice = null;
                        }
                    }
                    _practiceID = value;
                    OnPropertyChanged("PracticeID");
                }
            }
        }
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // For strings, != compares contents, so assigning an equal string held in a
                // different instance counts as no change.
                if (_name != value)
                {
                    _name = value;
                    // Every scalar change passes through OnPropertyChanged, which also updates the
                    // tracker state, so listeners and tracking stay in step.
                    OnPropertyChanged("Name");
                }
            }
        }
        [DataMember]
        public string AddressLine1
        {
            get { return _addressLine1; }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
        [DataMember]
        public string AddressLine2
        {
            get { return _addressLine2; }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
        [DataMember]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged("City");
                }
            }
        }
        [DataMember]
        public Nullable<int> StateID
        {
            get { return _stateID; }
            set
            {
                // Going from null to a value, from a value to null, or between two different
                // values each counts as a change; null to null does not.
                if (_stateID != value)
                {
                    _stateID = value;
                    OnPropertyChanged("StateID");
                }
            }
        }
        [DataMember]
        public string ZIP
        {
            get { return _zIP; }
            set
            {
                if (_zIP != value)
                {
                    _zIP = value;
                    OnPropertyChanged("ZIP");
                }
            }
        }
        [DataMember]
        public Nullable<int> CountryID
        {
            get { return _countryID; }
            set
            {
                if (_countryID != value)
                {
                    _countryID = value;
                    OnPropertyChanged("CountryID");
                }
            }
        }
        [DataMember]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    OnPropertyChanged("Phone");
                }
            }
        }
        [DataMember]
        public string Fax
        {
            get { return _fax; }
            set
            {
                if (_fax != value)
                {
                    _fax = value;
                    OnPropertyChanged("Fax");
                }
            }
        }
        [DataMember]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        /// <summary>
        /// Stored and serialized as given; the setter applies no format or length rule to this or
        /// any other string field.
        /// </summary>
        [DataMember]
        public string SecurityCode
        {
            get { return _securityCode; }
            set
            {
                if (_securityCode != value)
                {
                    _securityCode = value;
                    OnPropertyChanged("SecurityCode");
                }
            }
        }
        [DataMember]
        public string PortalDomain
        {
            get { return _portalDomain; }
            set
            {
                if (_portalDomain != value)
                {
                    _portalDomain = value;
                    OnPropertyChanged("PortalDomain");
                }
            }
        }
        [DataMember]
        public string ContactName
        {
            get { return _contactName; }
            set
            {
                if (_contactName != value)
                {
                    _contactName = value;
                    OnPropertyChanged("ContactName");
                }
            }
        }
        [DataMember]
        public string ContactEmail
        {
            get { return _contactEmail; }
            set
            {
                if (_contactEmail != value)
                {
                    _contactEmail = value;
                    OnPropertyChanged("ContactEmail");
                }
            }
        }
        [DataMember]
        public string ContactPhone
        {
            get { return _contactPhone; }
            set
            {
                if (_contactPhone != value)
                {
                    _contactPhone = value;
                    OnPropertyChanged("ContactPhone");
                }
            }
        }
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
        /// <summary>
        /// DateTime != compares the stored value, so a time equal to the current one changes
        /// nothing and raises no event.
        /// </summary>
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
        /// <summary>
        /// Unlike PracticeID and FacilityTypeID, this ID has no linked reference in this class, so
        /// the setter only stores and notifies.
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
        [DataMember]
        public string NPI
        {
            get { return _nPI; }
            set
            {
                if (_nPI != value)
                {
                    _nPI = value;
                    OnPropertyChanged("NPI");
                }
            }
        }
        [DataMember]
        public Nullable<int> FacilityTypeID
        {
            get { return _facilityTypeID; }
            set
            {
                if (_facilityTypeID != value)
                {
                    // The previous nullable key is recorded before any link is dropped or the
                    // field is overwritten.
                    ChangeTracker.RecordOriginalValue("FacilityTypeID", _facilityTypeID);
                    if (!IsDeserializing)
                    {
                        // Same rule as PracticeID, with one extra step. Setting FacilityTypeID to
                        // 9 while FacilityType.FacilityTypeID is 4 drops the reference;
                        // FixupFacilityType then sets FacilityTypeID to null through this same
                        // setter, and when control comes back here the outer call stores 9, so 9
                        // is the final value. Setting the key to null while a FacilityType is
                        // linked also drops the link, because 4 differs from null.
                        if (FacilityType != null && FacilityType.FacilityTypeID != value)
                        {
                            FacilityType = null;
                        }
                    }
                    _facilityTypeID = value;
                    OnPropertyChanged("FacilityTypeID");
                }
            }
        }
        /// <summary>
        /// The getter never returns null: the first read creates an empty collection and wires
        /// FixupBookings, so callers can add items without checking.
        /// </summary>
        [DataMember]
        public TrackableCollection<Booking> Bookings
        {
            get
            {
                if (_bookings == null)
                {
                    _bookings = new TrackableCollection<Booking>();
                    _bookings.CollectionChanged += FixupBookings;
                }
                return _bookings;
            }
            set
            {
                // Reference comparison: assigning the same instance again is a no-op, even with
                // tracking on.
                if (!ReferenceEquals(_bookings, value))
                {
                    // A collection may be swapped in only while tracking is off; with tracking on,
                    // any different instance, null included, throws.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_bookings != null)
                    {
                        // The handler is removed from the outgoing collection, so its later edits
                        // no longer write back to this facility or to its tracker.
                        _bookings.CollectionChanged -= FixupBookings;
                    }
                    _bookings = value;
                    if (_bookings != null)
                    {
                        // Items already present in the incoming collection pass through no
                        // handler; only later adds and removes get their Facility link set and
                        // recorded. Assigning null is allowed here, and the next read of the
                        // getter then creates a fresh empty collection.
                        _bookings.CollectionChanged += FixupBookings;
                    }
                    // Reports only a navigation change; the tracker state is not moved to Modified
                    // by this setter.
                    OnNavigationPropertyChanged("Bookings");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using FixupDepartments.
        /// </summary>
        [DataMember]
        public TrackableCollection<Department> Departments
        {
            get
            {
                if (_departments == null)
                {
                    _departments = new TrackableCollection<Department>();
                    _departments.CollectionChanged += FixupDepartments;
                }
                return _departments;
            }
            set
            {
                if (!ReferenceEquals(_departments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_departments != null)
                    {
                        _departments.CollectionChanged -= FixupDepartments;
                    }
                    _departments = value;
                    if (_departments != null)
                    {
                        _departments.CollectionChanged += FixupDepartments;
                    }
                    OnNavigationPropertyChanged("Departments");
                }
            }
        }
        [DataMember]
        public Practice Practice
        {
            get { return _practice; }
            set
            {
                // Only a different instance triggers the Fixup, so re-assigning the same Practice
                // leaves both sides and the tracker untouched.
                if (!ReferenceEquals(_practice, value))
                {
                    // The old reference is kept so FixupPractice can take this facility out of
                    // that practice's Facilities.
                    var previousValue = _practice;
                    _practice = value;
                    // The field is assigned before the Fixup runs, so when FixupPractice copies
                    // the key into PracticeID, that setter sees a matching Practice and keeps the
                    // reference.
                    FixupPractice(previousValue);
                    OnNavigationPropertyChanged("Practice");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using FixupLocations.
        /// </summary>
        [DataMember]
        public TrackableCollection<Location> Locations
        {
            get
            {
                if (_locations == null)
                {
                    _locations = new TrackableCollection<Location>();
                    _locations.CollectionChanged += FixupLocations;
                }
                return _locations;
            }
            set
            {
                if (!ReferenceEquals(_locations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_locations != null)
                    {
                        _locations.CollectionChanged -= FixupLocations;
                    }
                    _locations = value;
                    if (_locations != null)
                    {
                        _locations.CollectionChanged += FixupLocations;
                    }
                    OnNavigationPropertyChanged("Locations");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using FixupPatients.
        /// </summary>
        [DataMember]
        public TrackableCollection<Patient> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new TrackableCollection<Patient>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using FixupPt_LabOrders.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_LabOrders> Pt_LabOrders
        {
            get
            {
                if (_pt_LabOrders == null)
                {
                    _pt_LabOrders = new TrackableCollection<Pt_LabOrders>();
                    _pt_LabOrders.CollectionChanged += FixupPt_LabOrders;
                }
                return _pt_LabOrders;
            }
            set
            {
                if (!ReferenceEquals(_pt_LabOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_LabOrders != null)
                    {
                        _pt_LabOrders.CollectionChanged -= FixupPt_LabOrders;
                    }
                    _pt_LabOrders = value;
                    if (_pt_LabOrders != null)
                    {
                        _pt_LabOrders.CollectionChanged += FixupPt_LabOrders;
                    }
                    OnNavigationPropertyChanged("Pt_LabOrders");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using
        /// FixupPt_RadiologyOrders.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_RadiologyOrders> Pt_RadiologyOrders
        {
            get
            {
                if (_pt_RadiologyOrders == null)
                {
                    _pt_RadiologyOrders = new TrackableCollection<Pt_RadiologyOrders>();
                    _pt_RadiologyOrders.CollectionChanged += FixupPt_RadiologyOrders;
                }
                return _pt_RadiologyOrders;
            }
            set
            {
                if (!ReferenceEquals(_pt_RadiologyOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_RadiologyOrders != null)
                    {
                        _pt_RadiologyOrders.CollectionChanged -= FixupPt_RadiologyOrders;
                    }
                    _pt_RadiologyOrders = value;
                    if (_pt_RadiologyOrders != null)
                    {
                        _pt_RadiologyOrders.CollectionChanged += FixupPt_RadiologyOrders;
                    }
                    OnNavigationPropertyChanged("Pt_RadiologyOrders");
                }
            }
        }
        [DataMember]
        public FacilityType FacilityType
        {
            get { return _facilityType; }
            set
            {
                if (!ReferenceEquals(_facilityType, value))
                {
                    // As with Practice, the previous value is captured for FixupFacilityType, and
                    // the field is set first so the key copy in FixupFacilityType does not drop
                    // the new link.
                    var previousValue = _facilityType;
                    _facilityType = value;
                    FixupFacilityType(previousValue);
                    OnNavigationPropertyChanged("FacilityType");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using FixupFileUploads.
        /// </summary>
        [DataMember]
        public TrackableCollection<FileUpload> FileUploads
        {
            get
            {
                if (_fileUploads == null)
                {
                    _fileUploads = new TrackableCollection<FileUpload>();
                    _fileUploads.CollectionChanged += FixupFileUploads;
                }
                return _fileUploads;
            }
            set
            {
                if (!ReferenceEquals(_fileUploads, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_fileUploads != null)
                    {
                        _fileUploads.CollectionChanged -= FixupFileUploads;
                    }
                    _fileUploads = value;
                    if (_fileUploads != null)
                    {
                        _fileUploads.CollectionChanged += FixupFileUploads;
                    }
                    OnNavigationPropertyChanged("FileUploads");
                }
            }
        }
        /// <summary>
        /// Same lazy creation, swap rule and handler wiring as Bookings, using
        /// FixupPt_Vaccinations.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged -= FixupPt_Vaccinations;
                    }
                    _pt_Vaccinations = value;
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations");
                }
            }
        }
        /// <summary>
        /// Called by scalar setters. It moves the object to Modified unless the object is Added or
        /// Deleted, which keep their state, and it does this whether or not tracking is enabled. It
        /// then raises PropertyChanged if anyone is subscribed.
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
        /// Used by reference and collection setters; it only raises the event, because those
        /// changes are recorded through OriginalValues and the collection records in the Fixup
        /// methods rather than through the state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit interface implementation: subscribers must go through an INotifyPropertyChanged
        /// reference, and their handlers are stored on the private _propertyChanged event.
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
        /// <summary>
        /// The private backing event that OnPropertyChanged and OnNavigationPropertyChanged raise;
        /// it is null when no handler is attached.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first access, so every setter and Fixup can use ChangeTracker without a
            // null check; the new tracker gets HandleObjectStateChanging attached at once.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Replacing the tracker moves the state-change handler from the old instance to the
            // new one; assigning null leaves no tracker, and the next read of the getter creates a
            // fresh one.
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
        /// <summary>
        /// When the tracker reports a move to Deleted, every navigation link is cut, so a deleted
        /// facility no longer appears in related objects' collections and its collections are
        /// emptied.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; the key setters and
        /// Fixup methods check it to stay inert while fields arrive from the stream.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Raised before any member is read, so the Fixup logic is off for the whole restore.
            IsDeserializing = true;
        }
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Cleared first, so once tracking is switched on the following edits go through the
            // normal link and tracking logic.
            IsDeserializing = false;
            // A freshly deserialized object always ends up with tracking on; from then on,
            // replacing any collection property throws.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        /// <summary>
        /// Each collection is read through its getter, so a never-used collection is created empty
        /// before Clear; setting Practice and FacilityType to null runs FixupPractice and
        /// FixupFacilityType, which remove this facility from the former targets' Facilities, and
        /// the FacilityType path also nulls FacilityTypeID.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Bookings.Clear();
            Departments.Clear();
            Practice = null;
            Locations.Clear();
            Patients.Clear();
            Pt_LabOrders.Clear();
            Pt_RadiologyOrders.Clear();
            FacilityType = null;
            FileUploads.Clear();
            Pt_Vaccinations.Clear();
        }
        /// <summary>
        /// Keeps both sides of the Practice link in step after the field has changed: it moves this
        /// facility from the old practice's Facilities to the new one's, copies the key, and
        /// records the change for tracking.
        /// </summary>
        private void FixupPractice(Practice previousValue)
        {
            // During deserialization the inverse collections are restored from the stream
            // themselves, so no syncing is done here.
            if (IsDeserializing)
            {
                return;
            }
            // Removal happens only if the old practice still lists this facility, so a list that
            // is already out of date does not cause an error.
            if (previousValue != null && previousValue.Facilities.Contains(this))
            {
                previousValue.Facilities.Remove(this);
            }
            if (Practice != null)
            {
                // The Contains check prevents a duplicate entry when the practice already lists
                // this facility.
                if (!Practice.Facilities.Contains(this))
                {
                    Practice.Facilities.Add(this);
                }
                // PracticeID follows the new practice's key; when the reference becomes null this
                // branch is skipped and PracticeID keeps its last value.
                PracticeID = Practice.PracticeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the value already recorded as original, for example
                // Practice is set from A to B and then back to A, the entry is removed because
                // there is nothing to report; otherwise the previous value is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Practice")
                    && (ChangeTracker.OriginalValues["Practice"] == Practice))
                {
                    ChangeTracker.OriginalValues.Remove("Practice");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Practice", previousValue);
                }
                // A newly linked practice that is not yet tracked has StartTracking called on it,
                // so its edits get recorded along with this facility's.
                if (Practice != null && !Practice.ChangeTracker.ChangeTrackingEnabled)
                {
                    Practice.StartTracking();
                }
            }
        }
        /// <summary>
        /// Same steps as FixupPractice for FacilityType, except that the key is nullable and is
        /// cleared when the reference becomes null, unless skipKeys is true; within this class it
        /// is called only with the default false.
        /// </summary>
        private void FixupFacilityType(FacilityType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            // The facility is taken out of the old type's Facilities only if it is still listed
            // there.
            if (previousValue != null && previousValue.Facilities.Contains(this))
            {
                previousValue.Facilities.Remove(this);
            }
            if (FacilityType != null)
            {
                if (!FacilityType.Facilities.Contains(this))
                {
                    FacilityType.Facilities.Add(this);
                }
                // Copying the key runs the FacilityTypeID setter, which finds a matching
                // FacilityType and keeps the reference.
                FacilityTypeID = FacilityType.FacilityTypeID;
            }
            else if(!skipKeys)
            {
                // With the reference cleared and skipKeys false, the key is also set to null, so
                // FacilityTypeID never names a type that is no longer linked.
                FacilityTypeID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same original-value rule as for Practice: returning to the recorded value
                // deletes the entry, and any other change records the previous value.
                if (ChangeTracker.OriginalValues.ContainsKey("FacilityType")
                    && (ChangeTracker.OriginalValues["FacilityType"] == FacilityType))
                {
                    ChangeTracker.OriginalValues.Remove("FacilityType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FacilityType", previousValue);
                }
                // An untracked new FacilityType has StartTracking called on it.
                if (FacilityType != null && !FacilityType.ChangeTracker.ChangeTrackingEnabled)
                {
                    FacilityType.StartTracking();
                }
            }
        }
        /// <summary>
        /// Runs on every change to Bookings: each added booking gets its Facility pointed at this
        /// facility, and each removed booking loses that link; with tracking on, additions and
        /// removals are also recorded under "Bookings". The sender argument is not used.
        /// </summary>
        private void FixupBookings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            // NewItems and OldItems are each null when the change has no items of that kind, so
            // both checks are needed, and a replace supplies both lists.
            if (e.NewItems != null)
            {
                foreach (Booking item in e.NewItems)
                {
                    // Setting the booking's side of the link runs whatever logic Booking's
                    // Facility setter has; this handler only assigns it.
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An added booking that is not yet tracked is started before the addition
                        // is recorded, so its own later edits are tracked too.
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
                    // The back-reference is cleared only if it still points here; a booking
                    // already moved to another facility keeps its new link.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded whether or not the back-reference was cleared
                        // above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Bookings", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Department items, recorded under "Departments".
        /// </summary>
        private void FixupDepartments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Department item in e.NewItems)
                {
                    // The department's Facility is set to this facility even if it already
                    // belonged to another one.
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Departments", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Department item in e.OldItems)
                {
                    // Only a department still linked here is detached.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Departments", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Location items, recorded under "Locations".
        /// </summary>
        private void FixupLocations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Location item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Locations", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Location item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points to this facility.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Locations", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Patient items, recorded under "Patients".
        /// </summary>
        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Patient item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked patient is started before the addition is recorded.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient item in e.OldItems)
                {
                    // A patient already re-linked elsewhere is left alone.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Pt_LabOrders items, recorded under "Pt_LabOrders".
        /// </summary>
        private void FixupPt_LabOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_LabOrders item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_LabOrders", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_LabOrders item in e.OldItems)
                {
                    // The lab order's link is cleared only if it still points here; the removal is
                    // recorded either way while tracking is on.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_LabOrders", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Pt_RadiologyOrders items, recorded under
        /// "Pt_RadiologyOrders".
        /// </summary>
        private void FixupPt_RadiologyOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_RadiologyOrders item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_RadiologyOrders", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_RadiologyOrders item in e.OldItems)
                {
                    // Only a radiology order still linked to this facility has its link cleared.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_RadiologyOrders", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for FileUpload items, recorded under "FileUploads".
        /// </summary>
        private void FixupFileUploads(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (FileUpload item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FileUploads", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (FileUpload item in e.OldItems)
                {
                    // A file upload's link is cleared only if it still points to this facility.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FileUploads", item);
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as FixupBookings for Pt_Vaccinations items, recorded under
        /// "Pt_Vaccinations"; like the other handlers it does nothing while IsDeserializing is
        /// true.
        /// </summary>
        private void FixupPt_Vaccinations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.Facility = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    // A vaccination record already moved to another facility keeps its link; the
                    // removal is still recorded while tracking is on.
                    if (ReferenceEquals(item.Facility, this))
                    {
                        item.Facility = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }
    }
}
