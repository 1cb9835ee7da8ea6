/*
 * Represents one stored application record: its licensing, version and password-policy values,
 * three single references (DirectoryService, Practice, Product) and eight child collections,
 * serialized by data contract with IsReference so that shared objects keep their identity across a
 * round trip. Every setter raises PropertyChanged. Scalar setters also move the object to Modified
 * through OnPropertyChanged unless it is Added or Deleted. Reference setters pass the replaced
 * value to a Fixup method, which keeps the parent's Applications collection, the foreign key and
 * the recorded original values in step; each collection's CollectionChanged handler sets or clears
 * the child's Application back-reference and records additions and removals. All fixup is
 * suppressed while IsDeserializing is true, tracking is switched on once deserialization ends,
 * moving to Deleted clears every navigation property, and GetApplication loads one record by key.
 */
namespace RaltaZo
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Linq;

    #endregion
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [KnownType(typeof(LogFailedAuthentication))]
    [KnownType(typeof(UserToken))]
    [KnownType(typeof(AppSetting))]
    [KnownType(typeof(Role))]
    [KnownType(typeof(DirectoryService))]
    [KnownType(typeof(Practice))]
    [KnownType(typeof(Product))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(LogAuthentication))]
    [KnownType(typeof(LogPatientAccess))]
    [KnownType(typeof(LogRecordAccess))]
    public class Application: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int ApplicationID
        {
            get { return _applicationID; }
            set
            {
                // Assigning the value already held does nothing, so it neither notifies nor marks
                // the object Modified.
                if (_applicationID != value)
                {
                    // Once tracking is on, the key may change only while the object is Added. For
                    // example, a deserialized record (OnDeserializedMethod switches tracking on)
                    // that is Unchanged with ApplicationID 5 throws when set to 6. Because the
                    // equality test runs first, reassigning 5 never throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ApplicationID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _applicationID = value;
                    // Unlike the foreign-key setters, the key records no original value; the
                    // change only notifies and updates the state.
                    OnPropertyChanged("ApplicationID");
                }
            }
        }
        private int _applicationID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int PracticeID
        {
            get { return _practiceID; }
            set
            {
                if (_practiceID != value)
                {
                    // The old key goes to the tracker before the field changes, so the value
                    // recorded is the one held until now.
                    ChangeTracker.RecordOriginalValue("PracticeID", _practiceID);
                    // While deserializing, the reference and the key are restored one after the
                    // other, so this consistency check is skipped rather than letting it discard a
                    // Practice that was just read.
                    if (!IsDeserializing)
                    {
                        // A Practice whose own PracticeID differs from the new key is dropped, so
                        // the reference and the key never disagree. Trace: with Practice holding
                        // ID 3, setting PracticeID to 7 sets Practice to null; its fixup removes
                        // this object from that practice's Applications and records the old
                        // reference; then the field becomes 7. When the new key equals
                        // Practice.PracticeID, as when FixupPractice copies it across, the
                        // reference is kept.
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
        private int _practiceID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int ProductID
        {
            get { return _productID; }
            set
            {
                if (_productID != value)
                {
                    // Same pattern as PracticeID: the old key is recorded first, then a Product
                    // whose ProductID differs from the new value is dropped, which through
                    // FixupProduct also takes this object out of that product's Applications.
                    ChangeTracker.RecordOriginalValue("ProductID", _productID);
                    // Skipped during deserialization so that restoring the key cannot clear a
                    // Product reference that is being restored alongside it.
                    if (!IsDeserializing)
                    {
                        if (Product != null && Product.ProductID != value)
                        {
                            Product = null;
                        }
                    }
                    _productID = value;
                    OnPropertyChanged("ProductID");
                }
            }
        }
        private int _productID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int DataVersion
        {
            get { return _dataVersion; }
            set
            {
                // Plain values like this one record no original value; their only tracking effect
                // is the move to Modified done by OnPropertyChanged.
                if (_dataVersion != value)
                {
                    _dataVersion = value;
                    OnPropertyChanged("DataVersion");
                }
            }
        }
        private int _dataVersion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public decimal ClientVersion
        {
            get { return _clientVersion; }
            set
            {
                // Decimal equality ignores scale, so with 1.0 stored, assigning 1.00 counts as no
                // change: the field keeps 1.0, nothing is raised and the state stays as it was.
                if (_clientVersion != value)
                {
                    _clientVersion = value;
                    OnPropertyChanged("ClientVersion");
                }
            }
        }
        private decimal _clientVersion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<decimal> MinimumClientVersionRequired
        {
            get { return _minimumClientVersionRequired; }
            set
            {
                // The lifted != treats two nulls as equal and null against any number as
                // different, so clearing a stored 2.5 to null notifies, while assigning null over
                // null does not.
                if (_minimumClientVersionRequired != value)
                {
                    _minimumClientVersionRequired = value;
                    OnPropertyChanged("MinimumClientVersionRequired");
                }
            }
        }
        private Nullable<decimal> _minimumClientVersionRequired;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public string InstallURL
        {
            get { return _installURL; }
            set
            {
                // Strings compare by content and case-sensitively, and null differs from the empty
                // string, so changing only the letter case of the address still notifies and marks
                // the object Modified.
                if (_installURL != value)
                {
                    _installURL = value;
                    OnPropertyChanged("InstallURL");
                }
            }
        }
        private string _installURL;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int LicenseCount
        {
            get { return _licenseCount; }
            set
            {
                // No range check happens here; zero and negative counts are stored as given.
                if (_licenseCount != value)
                {
                    _licenseCount = value;
                    OnPropertyChanged("LicenseCount");
                }
            }
        }
        private int _licenseCount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public System.DateTime SubscriptionStart
        {
            get { return _subscriptionStart; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so a value with the same
                // ticks but a different Kind is treated as unchanged and the stored Kind is kept.
                if (_subscriptionStart != value)
                {
                    _subscriptionStart = value;
                    OnPropertyChanged("SubscriptionStart");
                }
            }
        }
        private System.DateTime _subscriptionStart;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> Expiration
        {
            get { return _expiration; }
            set
            {
                // Null equals null and differs from any date; two dates compare by ticks, as for
                // SubscriptionStart.
                if (_expiration != value)
                {
                    _expiration = value;
                    OnPropertyChanged("Expiration");
                }
            }
        }
        private Nullable<System.DateTime> _expiration;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public string PasswordRequirement
        {
            get { return _passwordRequirement; }
            set
            {
                // Stored as given; this setter checks neither format nor length.
                if (_passwordRequirement != value)
                {
                    _passwordRequirement = value;
                    OnPropertyChanged("PasswordRequirement");
                }
            }
        }
        private string _passwordRequirement;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public string PasswordRequirement2
        {
            get { return _passwordRequirement2; }
            set
            {
                if (_passwordRequirement2 != value)
                {
                    _passwordRequirement2 = value;
                    OnPropertyChanged("PasswordRequirement2");
                }
            }
        }
        private string _passwordRequirement2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> DirectoryServiceID
        {
            get { return _directoryServiceID; }
            set
            {
                // Nullable key: a change from null to 4 or from 4 to null counts as a change, and
                // only then is anything recorded.
                if (_directoryServiceID != value)
                {
                    // The previous key, which may be null, is recorded before the reference is
                    // checked.
                    ChangeTracker.RecordOriginalValue("DirectoryServiceID", _directoryServiceID);
                    if (!IsDeserializing)
                    {
                        // Trace for 4 to 9 with a service of ID 4 attached: the reference is
                        // dropped, FixupDirectoryService then finds no service and, as skipKeys is
                        // false, sets DirectoryServiceID to null. That nested call still sees the
                        // field at 4, records 4 again, stores null and notifies. Control then
                        // returns here, and the next step stores 9. Setting the key to null
                        // follows the same path and ends at null.
                        if (DirectoryService != null && DirectoryService.DirectoryServiceID != value)
                        {
                            DirectoryService = null;
                        }
                    }
                    // This assignment runs after any nested one from the fixup above, so the
                    // caller's value is the one that remains.
                    _directoryServiceID = value;
                    OnPropertyChanged("DirectoryServiceID");
                }
            }
        }
        private Nullable<int> _directoryServiceID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> PreventPreviousPassword
        {
            get { return _preventPreviousPassword; }
            set
            {
                if (_preventPreviousPassword != value)
                {
                    // Zero, negative numbers and null are all stored as given; no range check is
                    // made.
                    _preventPreviousPassword = value;
                    OnPropertyChanged("PreventPreviousPassword");
                }
            }
        }
        private Nullable<int> _preventPreviousPassword;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> LockAfterFailedAttempts
        {
            get { return _lockAfterFailedAttempts; }
            set
            {
                // Like the other nullable settings, this only notifies and marks the object
                // Modified; nothing here reads the value.
                if (_lockAfterFailedAttempts != value)
                {
                    _lockAfterFailedAttempts = value;
                    OnPropertyChanged("LockAfterFailedAttempts");
                }
            }
        }
        private Nullable<int> _lockAfterFailedAttempts;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> MultipleLogins
        {
            get { return _multipleLogins; }
            set
            {
                if (_multipleLogins != value)
                {
                    _multipleLogins = value;
                    OnPropertyChanged("MultipleLogins");
                }
            }
        }
        private Nullable<int> _multipleLogins;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> InactivityTimeout
        {
            get { return _inactivityTimeout; }
            set
            {
                if (_inactivityTimeout != value)
                {
                    _inactivityTimeout = value;
                    OnPropertyChanged("InactivityTimeout");
                }
            }
        }
        private Nullable<int> _inactivityTimeout;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> EmergencyAccess
        {
            get { return _emergencyAccess; }
            set
            {
                if (_emergencyAccess != value)
                {
                    _emergencyAccess = value;
                    OnPropertyChanged("EmergencyAccess");
                }
            }
        }
        private Nullable<int> _emergencyAccess;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> FAR
        {
            get { return _fAR; }
            set
            {
                if (_fAR != value)
                {
                    _fAR = value;
                    OnPropertyChanged("FAR");
                }
            }
        }
        private Nullable<int> _fAR;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> MinimumPasswordAge
        {
            get { return _minimumPasswordAge; }
            set
            {
                if (_minimumPasswordAge != value)
                {
                    _minimumPasswordAge = value;
                    OnPropertyChanged("MinimumPasswordAge");
                }
            }
        }
        private Nullable<int> _minimumPasswordAge;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> MaximumPasswordAge
        {
            get { return _maximumPasswordAge; }
            set
            {
                if (_maximumPasswordAge != value)
                {
                    _maximumPasswordAge = value;
                    OnPropertyChanged("MaximumPasswordAge");
                }
            }
        }
        private Nullable<int> _maximumPasswordAge;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set
            {
                // Neither ModifiedBy nor LastModified is filled in automatically by this class;
                // both change only when a caller assigns them.
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _modifiedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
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
        private System.DateTime _lastModified;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int StatusID
        {
            get { return _statusID; }
            set
            {
                // A plain int here, not handled as a key: no original value is recorded and no
                // reference is checked.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public DirectoryService DirectoryService
        {
            get { return _directoryService; }
            set
            {
                // Identity decides, not equality: assigning a different instance that stands for
                // the same directory service still runs fixup and notifies.
                if (!ReferenceEquals(_directoryService, value))
                {
                    // The field is written before fixup, so FixupDirectoryService reads the new
                    // reference through the property while the old one is passed in to be
                    // detached. The order also protects the key: when fixup copies
                    // DirectoryServiceID across, the key setter already sees the new service with
                    // a matching ID and keeps the reference.
                    var previousValue = _directoryService;
                    _directoryService = value;
                    FixupDirectoryService(previousValue);
                    // Reference changes only notify and leave the tracking state alone; the change
                    // is captured instead by the original value recorded in fixup.
                    OnNavigationPropertyChanged("DirectoryService");
                }
            }
        }
        private DirectoryService _directoryService;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Practice Practice
        {
            get { return _practice; }
            set
            {
                // Same sequence as DirectoryService. FixupPractice copies the practice's ID into
                // PracticeID, but PracticeID cannot be null, so clearing Practice leaves the old
                // key value in place.
                if (!ReferenceEquals(_practice, value))
                {
                    var previousValue = _practice;
                    _practice = value;
                    FixupPractice(previousValue);
                    OnNavigationPropertyChanged("Practice");
                }
            }
        }
        private Practice _practice;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Product Product
        {
            get { return _product; }
            set
            {
                // Same sequence for Product; as with Practice, clearing it leaves ProductID
                // unchanged.
                if (!ReferenceEquals(_product, value))
                {
                    var previousValue = _product;
                    _product = value;
                    FixupProduct(previousValue);
                    OnNavigationPropertyChanged("Product");
                }
            }
        }
        private Product _product;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<AppSetting> AppSettings
        {
            get
            {
                // Created on first read with the fixup handler attached, so the getter never
                // returns null, and items added through it always get their back-reference set.
                if (_appSettings == null)
                {
                    _appSettings = new TrackableCollection<AppSetting>();
                    _appSettings.CollectionChanged += FixupAppSettings;
                }
                return _appSettings;
            }
            set
            {
                if (!ReferenceEquals(_appSettings, value))
                {
                    // Swapping in a whole collection raises no CollectionChanged for its items, so
                    // none would be recorded as additions. The swap is refused once tracking is
                    // on, which includes every object after deserialization.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one, so edits to a
                    // collection that was swapped out no longer touch this object. Items already
                    // in the new collection do not pass through FixupAppSettings, so their
                    // Application stays as it was.
                    if (_appSettings != null)
                    {
                        _appSettings.CollectionChanged -= FixupAppSettings;
                    }
                    _appSettings = value;
                    if (_appSettings != null)
                    {
                        _appSettings.CollectionChanged += FixupAppSettings;
                    }
                    OnNavigationPropertyChanged("AppSettings");
                }
            }
        }
        private TrackableCollection<AppSetting> _appSettings;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<Document> Documents
        {
            get
            {
                // Same lazy creation as AppSettings; FixupDocuments is attached before the
                // collection is handed out.
                if (_documents == null)
                {
                    _documents = new TrackableCollection<Document>();
                    _documents.CollectionChanged += FixupDocuments;
                }
                return _documents;
            }
            set
            {
                if (!ReferenceEquals(_documents, value))
                {
                    // Refused under tracking for the same reason as AppSettings: a replaced
                    // collection's items would never be recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves to the replacement; items it already holds get no
                    // back-reference fixup.
                    if (_documents != null)
                    {
                        _documents.CollectionChanged -= FixupDocuments;
                    }
                    _documents = value;
                    if (_documents != null)
                    {
                        _documents.CollectionChanged += FixupDocuments;
                    }
                    OnNavigationPropertyChanged("Documents");
                }
            }
        }
        private TrackableCollection<Document> _documents;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<LogAuthentication> LogAuthentications
        {
            get
            {
                // Created on first read and wired to FixupLogAuthentications, so callers can add
                // entries without checking for null.
                if (_logAuthentications == null)
                {
                    _logAuthentications = new TrackableCollection<LogAuthentication>();
                    _logAuthentications.CollectionChanged += FixupLogAuthentications;
                }
                return _logAuthentications;
            }
            set
            {
                if (!ReferenceEquals(_logAuthentications, value))
                {
                    // Whole-collection replacement is allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The old collection loses the handler and the new one gains it; existing
                    // items in the new one are not fixed up.
                    if (_logAuthentications != null)
                    {
                        _logAuthentications.CollectionChanged -= FixupLogAuthentications;
                    }
                    _logAuthentications = value;
                    if (_logAuthentications != null)
                    {
                        _logAuthentications.CollectionChanged += FixupLogAuthentications;
                    }
                    OnNavigationPropertyChanged("LogAuthentications");
                }
            }
        }
        private TrackableCollection<LogAuthentication> _logAuthentications;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<LogFailedAuthentication> LogFailedAuthentications
        {
            get
            {
                // Same lazy creation, with FixupLogFailedAuthentications attached.
                if (_logFailedAuthentications == null)
                {
                    _logFailedAuthentications = new TrackableCollection<LogFailedAuthentication>();
                    _logFailedAuthentications.CollectionChanged += FixupLogFailedAuthentications;
                }
                return _logFailedAuthentications;
            }
            set
            {
                if (!ReferenceEquals(_logFailedAuthentications, value))
                {
                    // Same tracking guard as the other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is detached before the field is replaced so the old collection
                    // stops updating this object.
                    if (_logFailedAuthentications != null)
                    {
                        _logFailedAuthentications.CollectionChanged -= FixupLogFailedAuthentications;
                    }
                    _logFailedAuthentications = value;
                    if (_logFailedAuthentications != null)
                    {
                        _logFailedAuthentications.CollectionChanged += FixupLogFailedAuthentications;
                    }
                    OnNavigationPropertyChanged("LogFailedAuthentications");
                }
            }
        }
        private TrackableCollection<LogFailedAuthentication> _logFailedAuthentications;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<LogPatientAccess> LogPatientAccesses
        {
            get
            {
                // Lazily created and wired to FixupLogPatientAccesses.
                if (_logPatientAccesses == null)
                {
                    _logPatientAccesses = new TrackableCollection<LogPatientAccess>();
                    _logPatientAccesses.CollectionChanged += FixupLogPatientAccesses;
                }
                return _logPatientAccesses;
            }
            set
            {
                if (!ReferenceEquals(_logPatientAccesses, value))
                {
                    // Replacement is blocked under tracking, so with tracking on, entries must be
                    // added or removed one by one.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves to the new collection, whose existing entries keep
                    // whatever Application they had.
                    if (_logPatientAccesses != null)
                    {
                        _logPatientAccesses.CollectionChanged -= FixupLogPatientAccesses;
                    }
                    _logPatientAccesses = value;
                    if (_logPatientAccesses != null)
                    {
                        _logPatientAccesses.CollectionChanged += FixupLogPatientAccesses;
                    }
                    OnNavigationPropertyChanged("LogPatientAccesses");
                }
            }
        }
        private TrackableCollection<LogPatientAccess> _logPatientAccesses;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<LogRecordAccess> LogRecordAccesses
        {
            get
            {
                // Lazily created and wired to FixupLogRecordAccesses.
                if (_logRecordAccesses == null)
                {
                    _logRecordAccesses = new TrackableCollection<LogRecordAccess>();
                    _logRecordAccesses.CollectionChanged += FixupLogRecordAccesses;
                }
                return _logRecordAccesses;
            }
            set
            {
                if (!ReferenceEquals(_logRecordAccesses, value))
                {
                    // Same tracking guard as the other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one.
                    if (_logRecordAccesses != null)
                    {
                        _logRecordAccesses.CollectionChanged -= FixupLogRecordAccesses;
                    }
                    _logRecordAccesses = value;
                    if (_logRecordAccesses != null)
                    {
                        _logRecordAccesses.CollectionChanged += FixupLogRecordAccesses;
                    }
                    OnNavigationPropertyChanged("LogRecordAccesses");
                }
            }
        }
        private TrackableCollection<LogRecordAccess> _logRecordAccesses;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<Role> Roles
        {
            get
            {
                // Lazily created and wired to FixupRoles, so ClearNavigationProperties and callers
                // can use it without a null check.
                if (_roles == null)
                {
                    _roles = new TrackableCollection<Role>();
                    _roles.CollectionChanged += FixupRoles;
                }
                return _roles;
            }
            set
            {
                if (!ReferenceEquals(_roles, value))
                {
                    // Same tracking guard as the other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves to the replacement; roles already in it are not fixed up.
                    if (_roles != null)
                    {
                        _roles.CollectionChanged -= FixupRoles;
                    }
                    _roles = value;
                    if (_roles != null)
                    {
                        _roles.CollectionChanged += FixupRoles;
                    }
                    OnNavigationPropertyChanged("Roles");
                }
            }
        }
        private TrackableCollection<Role> _roles;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public TrackableCollection<UserToken> UserTokens
        {
            get
            {
                // Lazily created and wired to FixupUserTokens.
                if (_userTokens == null)
                {
                    _userTokens = new TrackableCollection<UserToken>();
                    _userTokens.CollectionChanged += FixupUserTokens;
                }
                return _userTokens;
            }
            set
            {
                if (!ReferenceEquals(_userTokens, value))
                {
                    // Same tracking guard as the other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is moved so only the current collection drives FixupUserTokens.
                    if (_userTokens != null)
                    {
                        _userTokens.CollectionChanged -= FixupUserTokens;
                    }
                    _userTokens = value;
                    if (_userTokens != null)
                    {
                        _userTokens.CollectionChanged += FixupUserTokens;
                    }
                    OnNavigationPropertyChanged("UserTokens");
                }
            }
        }
        private TrackableCollection<UserToken> _userTokens;

        #endregion
        #region ChangeTracking
    
        #region Change Tracking Methods
    
        /// <summary>
        /// This method is called when a new value is set to a property
        /// </summary>
        /// <param name="propertyName">The name of the property whose value is being changed.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Any state other than Added or Deleted becomes Modified; a new object stays an insert
            // and a deleted one stays a delete, whatever its values. This runs even when
            // ChangeTrackingEnabled is false, and reading ChangeTracker creates a tracker if none
            // exists yet.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
                ChangeTracker.State = ObjectState.Modified;
            // With no subscriber, only the state change above takes effect.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// This method is called when a new value is set to a navigation property
        /// </summary>
        /// <param name="propertyName">The name of the navigation property that is being set.</param>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            // Unlike OnPropertyChanged, this leaves the tracking state untouched.
            if (_propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        
        #region INotifyPropertyChanged
    
        /// <summary>
        /// Private backing event. PropertyChanged is exposed only as an explicit
        /// INotifyPropertyChanged member, so subscribers must go through the interface.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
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
    
        #endregion
        #region IObjectWithChangeTracker
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on demand and wired to HandleObjectStateChanging, so any object,
                // including one built with new, has a tracker and reacts to being marked Deleted.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Because this is a DataMember, the serializer can assign a tracker here. The
                // Deleted handler moves from the old tracker to the new one, so only the current
                // tracker drives ClearNavigationProperties. Assigning null detaches it, and the
                // next read of the getter creates a fresh tracker.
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

        #endregion
        #region ChangeTracking Methods
    
        /// <summary>
        /// This method is called when an object's state is changing.
        /// </summary>
        /// <param name="sender">The object whose state is changing.</param>
        /// <param name="e">The event data.</param>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted triggers cleanup; every other transition is ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
        /// <summary>
        /// Gets whether or not the object is being deserialized
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Called during deserialization of the object
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before members are read, so every setter and fixup method skips its relationship
            // repair while the object graph is only partly built.
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Called after deserialization of the object
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Once all members are in place, fixup is allowed again and tracking is switched on.
            // From then on, key changes throw unless the object is Added, and the collections can
            // no longer be replaced.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Clears the navigation properties when the object is marked as Deleted
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // The three reference setters run their fixup, which removes this object from each
            // parent's Applications collection and records the old references while tracking is
            // on. The collection getters create any collection not yet present, so Clear never
            // meets null.
            DirectoryService = null;
            Practice = null;
            Product = null;
            AppSettings.Clear();
            Documents.Clear();
            LogAuthentications.Clear();
            LogFailedAuthentications.Clear();
            LogPatientAccesses.Clear();
            LogRecordAccesses.Clear();
            Roles.Clear();
            UserTokens.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the DirectoryService link consistent after the reference has
        /// changed. The optional skipKeys would leave DirectoryServiceID untouched when the
        /// reference is cleared; the property setter calls this without it, so clearing the
        /// reference clears the key.
        /// </summary>
        private void FixupDirectoryService(DirectoryService previousValue, bool skipKeys = false)
        {
            // No repair or recording is done while deserializing; restored members are taken as
            // they are.
            if (IsDeserializing)
            {
                return;
            }
            
            // The Contains check means removal is attempted only when the old parent actually
            // lists this object.
            if (previousValue != null && previousValue.Applications.Contains(this))
            {
                previousValue.Applications.Remove(this);
            }
            
            if (DirectoryService != null)
            {
                // Added only if absent, so the parent's collection never gets a duplicate entry
                // when it already holds this object.
                if (!DirectoryService.Applications.Contains(this))
                {
                    DirectoryService.Applications.Add(this);
                }
                // The copy goes through the DirectoryServiceID setter. Since the reference already
                // matches the new ID, that setter keeps it, and it records and notifies only if
                // the key actually changes.
                DirectoryServiceID = DirectoryService.DirectoryServiceID;
            }
            else if (!skipKeys)
            {
                // Clearing the reference nulls the key, which marks the object Modified through
                // OnPropertyChanged if the key was set.
                DirectoryServiceID = null;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference returns to the recorded original, the entry is removed so the
                // link no longer looks changed. Example: with original A, setting B passes A to
                // RecordOriginalValue; setting A again finds A stored and equal to the current
                // reference, so the entry is dropped.
                if (ChangeTracker.OriginalValues.ContainsKey("DirectoryService")
                    && ChangeTracker.OriginalValues["DirectoryService"] == DirectoryService)
                {
                    ChangeTracker.OriginalValues.Remove("DirectoryService");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DirectoryService", previousValue);
                }
                // A newly linked service that is not tracked yet starts tracking, so both ends of
                // the new link are tracked.
                if (DirectoryService != null && !DirectoryService.ChangeTracker.ChangeTrackingEnabled)
                {
                    DirectoryService.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupDirectoryService, but with no branch for a cleared reference:
        /// PracticeID is a non-nullable int, so it keeps its last value when Practice is set to
        /// null.
        /// </summary>
        private void FixupPractice(Practice previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            // The old practice gives up this object only if it still lists it.
            if (previousValue != null && previousValue.Applications.Contains(this))
            {
                previousValue.Applications.Remove(this);
            }
            
            if (Practice != null)
            {
                if (!Practice.Applications.Contains(this))
                {
                    Practice.Applications.Add(this);
                }
                // The PracticeID setter sees Practice already holding this ID, so the reference
                // survives the copy; if the ID is unchanged, nothing is recorded.
                PracticeID = Practice.PracticeID;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same original-value rule: a return to the original reference removes the entry,
                // and any other change records the replaced one.
                if (ChangeTracker.OriginalValues.ContainsKey("Practice")
                    && ChangeTracker.OriginalValues["Practice"] == Practice)
                {
                    ChangeTracker.OriginalValues.Remove("Practice");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Practice", previousValue);
                }
                if (Practice != null && !Practice.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A linked practice that is not yet tracked starts tracking here.
                    Practice.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirror of FixupPractice for Product; ProductID likewise stays unchanged when Product is
        /// cleared.
        /// </summary>
        private void FixupProduct(Product previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            // Detach from the previous product's Applications only when it is listed there.
            if (previousValue != null && previousValue.Applications.Contains(this))
            {
                previousValue.Applications.Remove(this);
            }
            
            if (Product != null)
            {
                if (!Product.Applications.Contains(this))
                {
                    Product.Applications.Add(this);
                }
                // Goes through the ProductID setter, which keeps the reference because the IDs now
                // match.
                ProductID = Product.ProductID;
            }
            
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the original product removes the recorded entry; otherwise the
                // replaced product is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Product")
                    && ChangeTracker.OriginalValues["Product"] == Product)
                {
                    ChangeTracker.OriginalValues.Remove("Product");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Product", previousValue);
                }
                if (Product != null && !Product.ChangeTracker.ChangeTrackingEnabled)
                {
                    Product.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs on every change to AppSettings and keeps each child's Application back-reference
        /// and the tracker's collection records in step. Added items are handled before removed
        /// ones, and each list is null-checked because an event may carry only one of them.
        /// </summary>
        private void FixupAppSettings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (AppSetting item in e.NewItems)
                {
                    // Sets the back-reference for each added setting, replacing any Application it
                    // pointed to before.
                    item.Application = this;
                    // With tracking on, an untracked child starts tracking before its addition is
                    // recorded, so both ends of the link are tracked.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppSettings", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (AppSetting item in e.OldItems)
                {
                    // A setting is cleared only if it still points here; one already moved to
                    // another application keeps its new owner.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded even when the back-reference had already moved
                        // elsewhere.
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppSettings", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to Documents.
        /// </summary>
        private void FixupDocuments(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (Document item in e.NewItems)
                {
                    // An added document is pointed at this application, whatever it referenced
                    // before.
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded under the collection name used by the tracker, which matches
                        // the property name.
                        ChangeTracker.RecordAdditionToCollectionProperties("Documents", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (Document item in e.OldItems)
                {
                    // The back-reference is cleared only when it still names this object.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Documents", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to LogAuthentications.
        /// </summary>
        private void FixupLogAuthentications(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (LogAuthentication item in e.NewItems)
                {
                    // Each added entry gets this object as its Application.
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogAuthentications", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (LogAuthentication item in e.OldItems)
                {
                    // Entries already reassigned elsewhere keep their new Application.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogAuthentications", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to LogFailedAuthentications.
        /// </summary>
        private void FixupLogFailedAuthentications(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (LogFailedAuthentication item in e.NewItems)
                {
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Untracked entries start tracking once they join a tracked
                            // application.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogFailedAuthentications", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (LogFailedAuthentication item in e.OldItems)
                {
                    // Only entries still pointing here have their Application cleared.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogFailedAuthentications", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to LogPatientAccesses.
        /// </summary>
        private void FixupLogPatientAccesses(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (LogPatientAccess item in e.NewItems)
                {
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded only while this object is tracked; with
                        // tracking off, just the back-reference is set.
                        ChangeTracker.RecordAdditionToCollectionProperties("LogPatientAccesses", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (LogPatientAccess item in e.OldItems)
                {
                    // Clearing is limited to entries whose Application is still this object.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogPatientAccesses", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to LogRecordAccesses.
        /// </summary>
        private void FixupLogRecordAccesses(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (LogRecordAccess item in e.NewItems)
                {
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded so the tracker lists this entry among the collection's
                        // additions.
                        ChangeTracker.RecordAdditionToCollectionProperties("LogRecordAccesses", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (LogRecordAccess item in e.OldItems)
                {
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Recorded as a removal whether or not the back-reference was cleared
                        // above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogRecordAccesses", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to Roles.
        /// </summary>
        private void FixupRoles(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (Role item in e.NewItems)
                {
                    // An added role is assigned to this application, replacing any earlier owner.
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Roles", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (Role item in e.OldItems)
                {
                    // A role already taken by another application is left with that owner.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Roles", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupAppSettings, applied to UserTokens.
        /// </summary>
        private void FixupUserTokens(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (UserToken item in e.NewItems)
                {
                    // Each added token is pointed at this application.
                    item.Application = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("UserTokens", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (UserToken item in e.OldItems)
                {
                    // Only tokens still referencing this object are detached.
                    if (ReferenceEquals(item.Application, this))
                    {
                        item.Application = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("UserTokens", item);
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Loads the application with the given id, including its settings and directory service.
        /// </summary>
        public static Application GetApplication(int appID)
        {
            // The context lives only for this call. The Include paths in the query are property
            // names given as strings, so renaming AppSettings or DirectoryService means changing
            // them too; otherwise the query fails when it runs.
            using (EMREntities context = new EMREntities())
            {
                // Only AppSettings and DirectoryService are loaded with the application, and the
                // other navigation properties are not filled by this query. The result is null when
                // no application has the given ID. The context is disposed on return, so the
                // returned entity is no longer attached to it.
                return context.Applications.Include("AppSettings").Include("DirectoryService").FirstOrDefault(o => o.ApplicationID == appID);
            }
        }

    }
}
