/*
 * Models a user account as a self-tracking entity and also holds the account's data-access and
 * login logic. Scalar setters raise change notifications. For the three foreign keys, they also
 * log original values and drop a related reference whose key no longer matches. Navigation
 * collections run fixup handlers that keep the related side's back reference, the tracker's logs
 * and cascade-delete subscriptions in step. Deserialization callbacks suspend fixup while a graph
 * is rebuilt, then switch tracking on. The static and instance methods each open their own
 * EMREntities context to create, save, soft-delete and authenticate users, hashing passwords with
 * a per-user salt kept in a UserTLA row whose ID equals UserID.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Security.Cryptography;
    
    #region Foreign Keys
    // KnownType lists each related entity type that can appear in a User graph, so
    // DataContractSerializer accepts those types when it reads one. IsReference=true on the
    // contract below makes the serializer write a shared object once and restore references and
    // cycles instead of duplicating them. An example of such a cycle is a user that also sits in
    // its own Practice.Users list.
    [System.Runtime.Serialization.KnownType(typeof(Doc_SnapShots))]
    [System.Runtime.Serialization.KnownType(typeof(Doc_SnapShotSignatures))]
    [System.Runtime.Serialization.KnownType(typeof(DrugPreparation))]
    [System.Runtime.Serialization.KnownType(typeof(LogAuthentication))]
    [System.Runtime.Serialization.KnownType(typeof(LogPassword))]
    [System.Runtime.Serialization.KnownType(typeof(LogPatientAccess))]
    [System.Runtime.Serialization.KnownType(typeof(LogRecordAccess))]
    [System.Runtime.Serialization.KnownType(typeof(Practice))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_Checklist_Items))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_Checklists))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_Consents))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_DrugInteractionAlerts))]
    [System.Runtime.Serialization.KnownType(typeof(Pt_Orders))]
    [System.Runtime.Serialization.KnownType(typeof(Pv_AnesthesiaStaffs))]
    [System.Runtime.Serialization.KnownType(typeof(QualityProvider))]
    [System.Runtime.Serialization.KnownType(typeof(User_eRxCredentials))]
    [System.Runtime.Serialization.KnownType(typeof(User_Fingerprints))]
    [System.Runtime.Serialization.KnownType(typeof(UserPassword))]
    [System.Runtime.Serialization.KnownType(typeof(Users_Roles))]
    [System.Runtime.Serialization.KnownType(typeof(UserTLA))]
    [System.Runtime.Serialization.KnownType(typeof(UserType))]
    [System.Runtime.Serialization.KnownType(typeof(UserToken))]
    #endregion
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class User : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                if (_userID != value)
                {
                    // Once tracking is on, the key can change only while the entity is in the
                    // Added state. A user that came through OnDeserializedMethod has tracking
                    // enabled, so assigning a new UserID to it in the Unchanged or Modified state
                    // throws here. With tracking off, or in the Added state, the new key is
                    // stored.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'UserID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _userID = value;
                    // Like every scalar change, this goes through OnPropertyChanged. That method
                    // leaves an Added or Deleted state as it is, so giving a new Added user its
                    // key does not turn it into Modified.
                    OnPropertyChanged("UserID");
                }
            }
        }
        private int _userID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PracticeID
        {
            get
            {
                return _practiceID;
            }
            set
            {
                if (_practiceID != value)
                {
                    // PracticeID is the key behind the Practice reference, so its value before the
                    // change is handed to the tracker first. The old value is therefore known even
                    // after the field is overwritten below.
                    ChangeTracker.RecordOriginalValue("PracticeID", _practiceID);
                    // Skipped while deserializing: the reference and the key are then restored
                    // from the stream as sent, and neither may overwrite the other.
                    if (!IsDeserializing)
                    {
                        // A loaded Practice whose own PracticeID differs from the new key is
                        // dropped. For example, with Practice.PracticeID 3 and a new value of 4,
                        // Practice becomes null through its setter, which also removes this user
                        // from that practice's Users. If the new key equals the loaded practice's
                        // key, the reference is kept.
                        if (this.Practice != null && this.Practice.PracticeID != value)
                        {
                            this.Practice = null;
                        }
                    }
                    _practiceID = value;
                    OnPropertyChanged("PracticeID");
                }
            }
        }
        private int _practiceID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                // The string != operator compares content. Assigning an equal string therefore
                // raises no notification and leaves the tracker state untouched. The same holds
                // for every string property below.
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }
        private string _userName;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        private string _email;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Passwd
        {
            get
            {
                return _passwd;
            }
            set
            {
                // Passwd holds the Base64 hash made by EncryptPassword, not the typed password.
                // CreateUser and ChangePassword write it, and Authenticate compares a freshly
                // computed hash against it. Setting it directly stores whatever string is given.
                if (_passwd != value)
                {
                    _passwd = value;
                    OnPropertyChanged("Passwd");
                }
            }
        }
        private string _passwd;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NPI
        {
            get
            {
                return _nPI;
            }
            set
            {
                if (_nPI != value)
                {
                    _nPI = value;
                    OnPropertyChanged("NPI");
                }
            }
        }
        private string _nPI;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ForeignID
        {
            get
            {
                return _foreignID;
            }
            set
            {
                if (_foreignID != value)
                {
                    _foreignID = value;
                    OnPropertyChanged("ForeignID");
                }
            }
        }
        private string _foreignID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SID
        {
            get
            {
                return _sID;
            }
            set
            {
                if (_sID != value)
                {
                    // SID is the key behind the UserTLA reference, so its prior value is logged
                    // before anything else happens.
                    ChangeTracker.RecordOriginalValue("SID", _sID);
                    if (!IsDeserializing)
                    {
                        // Trace of SID going from 5 to 7 while UserTLA.ID is 5. Setting UserTLA to
                        // null runs FixupUserTLA, which re-enters this setter with null (logging
                        // 5, storing null and notifying). Control then returns here, and _sID
                        // becomes 7 with a second notification.
                        if (this.UserTLA != null && this.UserTLA.ID != value)
                        {
                            this.UserTLA = null;
                        }
                    }
                    _sID = value;
                    OnPropertyChanged("SID");
                }
            }
        }
        private Nullable<int> _sID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        private string _firstName;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        private string _lastName;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    OnPropertyChanged("MiddleName");
                }
            }
        }
        private string _middleName;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _title;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    OnPropertyChanged("Phone");
                }
            }
        }
        private string _phone;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pager
        {
            get
            {
                return _pager;
            }
            set
            {
                if (_pager != value)
                {
                    _pager = value;
                    OnPropertyChanged("Pager");
                }
            }
        }
        private string _pager;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PagingSystemID
        {
            get
            {
                return _pagingSystemID;
            }
            set
            {
                // For Nullable<int>, != is lifted: null against null counts as equal and raises
                // nothing, while null against 0 counts as a change.
                if (_pagingSystemID != value)
                {
                    _pagingSystemID = value;
                    OnPropertyChanged("PagingSystemID");
                }
            }
        }
        private Nullable<int> _pagingSystemID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> Privilege
        {
            get
            {
                return _privilege;
            }
            set
            {
                if (_privilege != value)
                {
                    _privilege = value;
                    OnPropertyChanged("Privilege");
                }
            }
        }
        private Nullable<int> _privilege;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserTypeID
        {
            get
            {
                return _userTypeID;
            }
            set
            {
                if (_userTypeID != value)
                {
                    // UserTypeID follows the same rule as PracticeID. Its old value is logged, and
                    // a loaded UserType with a different UserTypeID is detached, unless a graph is
                    // being deserialized.
                    ChangeTracker.RecordOriginalValue("UserTypeID", _userTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.UserType != null && this.UserType.UserTypeID != value)
                        {
                            this.UserType = null;
                        }
                    }
                    _userTypeID = value;
                    OnPropertyChanged("UserTypeID");
                }
            }
        }
        private int _userTypeID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastPasswordChanged
        {
            get
            {
                return _lastPasswordChanged;
            }
            set
            {
                // DateTime comparison uses ticks only. Two values with the same ticks but a
                // different Kind count as equal here and raise no notification.
                if (_lastPasswordChanged != value)
                {
                    _lastPasswordChanged = value;
                    OnPropertyChanged("LastPasswordChanged");
                }
            }
        }
        private System.DateTime _lastPasswordChanged;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequirePasswordChange
        {
            get
            {
                return _requirePasswordChange;
            }
            set
            {
                if (_requirePasswordChange != value)
                {
                    _requirePasswordChange = value;
                    OnPropertyChanged("RequirePasswordChange");
                }
            }
        }
        private bool _requirePasswordChange;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTime> Expiration
        {
            get
            {
                return _expiration;
            }
            set
            {
                // Authenticate compares Expiration < DateTime.Now with a lifted operator. A null
                // Expiration makes that test false, so an account without an expiration date is
                // never refused for age.
                if (_expiration != value)
                {
                    _expiration = value;
                    OnPropertyChanged("Expiration");
                }
            }
        }
        private Nullable<System.DateTime> _expiration;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VerifyCode
        {
            get
            {
                return _verifyCode;
            }
            set
            {
                if (_verifyCode != value)
                {
                    _verifyCode = value;
                    OnPropertyChanged("VerifyCode");
                }
            }
        }
        private string _verifyCode;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> eRxExemption
        {
            get
            {
                return _eRxExemption;
            }
            set
            {
                if (_eRxExemption != value)
                {
                    _eRxExemption = value;
                    OnPropertyChanged("eRxExemption");
                }
            }
        }
        private Nullable<int> _eRxExemption;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IPScope
        {
            get
            {
                return _iPScope;
            }
            set
            {
                if (_iPScope != value)
                {
                    _iPScope = value;
                    OnPropertyChanged("IPScope");
                }
            }
        }
        private string _iPScope;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastIP
        {
            get
            {
                return _lastIP;
            }
            set
            {
                if (_lastIP != value)
                {
                    _lastIP = value;
                    OnPropertyChanged("LastIP");
                }
            }
        }
        private string _lastIP;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTime> LastLogin
        {
            get
            {
                return _lastLogin;
            }
            set
            {
                if (_lastLogin != value)
                {
                    _lastLogin = value;
                    OnPropertyChanged("LastLogin");
                }
            }
        }
        private Nullable<System.DateTime> _lastLogin;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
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
        private string _modifiedBy;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified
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
        private System.DateTime _lastModified;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                // Authenticate refuses a user whose StatusID is 0, the value Delete writes.
                // CreateUser and MatchLocalUserFromDirectoryService store 1 for new accounts.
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Doc_SnapShots> Doc_SnapShots
        {
            get
            {
                // The collection is created on first read and its fixup handler is attached at
                // that moment. Reading the property therefore never yields null, even after the
                // setter was given null, and ClearNavigationProperties relies on this.
                if (_doc_SnapShots == null)
                {
                    _doc_SnapShots = new TrackableCollection<Doc_SnapShots>();
                    _doc_SnapShots.CollectionChanged += FixupDoc_SnapShots;
                }
                return _doc_SnapShots;
            }
            set
            {
                if (!ReferenceEquals(_doc_SnapShots, value))
                {
                    // Replacing the whole collection is refused once tracking is on, because a
                    // swap would bypass the per-item addition and removal logs. With tracking off,
                    // items already inside the new collection get no fixup, since no
                    // CollectionChanged event fires for them.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one. Without this,
                    // edits to the discarded collection would still reach this user, and the new
                    // one would run no fixup.
                    if (_doc_SnapShots != null)
                    {
                        _doc_SnapShots.CollectionChanged -= FixupDoc_SnapShots;
                    }
                    _doc_SnapShots = value;
                    if (_doc_SnapShots != null)
                    {
                        _doc_SnapShots.CollectionChanged += FixupDoc_SnapShots;
                    }
                    // Navigation changes only notify listeners. Unlike OnPropertyChanged, they do
                    // not move the tracker state to Modified.
                    OnNavigationPropertyChanged("Doc_SnapShots");
                }
            }
        }
        private TrackableCollection<Doc_SnapShots> _doc_SnapShots;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Doc_SnapShotSignatures> Doc_SnapShotSignatures
        {
            get
            {
                if (_doc_SnapShotSignatures == null)
                {
                    _doc_SnapShotSignatures = new TrackableCollection<Doc_SnapShotSignatures>();
                    _doc_SnapShotSignatures.CollectionChanged += FixupDoc_SnapShotSignatures;
                }
                return _doc_SnapShotSignatures;
            }
            set
            {
                if (!ReferenceEquals(_doc_SnapShotSignatures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_SnapShotSignatures != null)
                    {
                        _doc_SnapShotSignatures.CollectionChanged -= FixupDoc_SnapShotSignatures;
                    }
                    _doc_SnapShotSignatures = value;
                    if (_doc_SnapShotSignatures != null)
                    {
                        _doc_SnapShotSignatures.CollectionChanged += FixupDoc_SnapShotSignatures;
                    }
                    OnNavigationPropertyChanged("Doc_SnapShotSignatures");
                }
            }
        }
        private TrackableCollection<Doc_SnapShotSignatures> _doc_SnapShotSignatures;
    
        // DrugPreparations follows the same lazy-create and handler-wiring pattern as
        // Doc_SnapShots. Each item added here gets this user as its User reference through
        // FixupDrugPreparations.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DrugPreparation> DrugPreparations
        {
            get
            {
                if (_drugPreparations == null)
                {
                    _drugPreparations = new TrackableCollection<DrugPreparation>();
                    _drugPreparations.CollectionChanged += FixupDrugPreparations;
                }
                return _drugPreparations;
            }
            set
            {
                if (!ReferenceEquals(_drugPreparations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged -= FixupDrugPreparations;
                    }
                    _drugPreparations = value;
                    if (_drugPreparations != null)
                    {
                        _drugPreparations.CollectionChanged += FixupDrugPreparations;
                    }
                    OnNavigationPropertyChanged("DrugPreparations");
                }
            }
        }
        private TrackableCollection<DrugPreparation> _drugPreparations;
    
        // LogAuthentications is a plain collection of login records. Adding to it sets each
        // record's User, while LogSuccessfulAuthentication writes new rows straight through its
        // own context without touching this collection.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<LogAuthentication> LogAuthentications
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<LogPassword> LogPasswords
        {
            get
            {
                if (_logPasswords == null)
                {
                    _logPasswords = new TrackableCollection<LogPassword>();
                    _logPasswords.CollectionChanged += FixupLogPasswords;
                }
                return _logPasswords;
            }
            set
            {
                if (!ReferenceEquals(_logPasswords, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_logPasswords != null)
                    {
                        _logPasswords.CollectionChanged -= FixupLogPasswords;
                    }
                    _logPasswords = value;
                    if (_logPasswords != null)
                    {
                        _logPasswords.CollectionChanged += FixupLogPasswords;
                    }
                    OnNavigationPropertyChanged("LogPasswords");
                }
            }
        }
        private TrackableCollection<LogPassword> _logPasswords;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<LogPatientAccess> LogPatientAccesses
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<LogRecordAccess> LogRecordAccesses
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Practice Practice
        {
            get
            {
                return _practice;
            }
            set
            {
                if (!ReferenceEquals(_practice, value))
                {
                    // The previous reference is kept before the field is overwritten, because
                    // FixupPractice needs both sides. It uses the old one to leave its Users list
                    // and the new one to join, copy the key and log the original.
                    var previousValue = _practice;
                    _practice = value;
                    FixupPractice(previousValue);
                    OnNavigationPropertyChanged("Practice");
                }
            }
        }
        private Practice _practice;
    
        // Pt_Checklist_Items is wired like the other dependent collections. Its fixup points each
        // added item's User at this user and clears it for removed items that still point here.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Checklist_Items> Pt_Checklist_Items
        {
            get
            {
                if (_pt_Checklist_Items == null)
                {
                    _pt_Checklist_Items = new TrackableCollection<Pt_Checklist_Items>();
                    _pt_Checklist_Items.CollectionChanged += FixupPt_Checklist_Items;
                }
                return _pt_Checklist_Items;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklist_Items, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Checklist_Items != null)
                    {
                        _pt_Checklist_Items.CollectionChanged -= FixupPt_Checklist_Items;
                    }
                    _pt_Checklist_Items = value;
                    if (_pt_Checklist_Items != null)
                    {
                        _pt_Checklist_Items.CollectionChanged += FixupPt_Checklist_Items;
                    }
                    OnNavigationPropertyChanged("Pt_Checklist_Items");
                }
            }
        }
        private TrackableCollection<Pt_Checklist_Items> _pt_Checklist_Items;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Checklists> Pt_Checklists
        {
            get
            {
                if (_pt_Checklists == null)
                {
                    _pt_Checklists = new TrackableCollection<Pt_Checklists>();
                    _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                }
                return _pt_Checklists;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged -= FixupPt_Checklists;
                    }
                    _pt_Checklists = value;
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                    }
                    OnNavigationPropertyChanged("Pt_Checklists");
                }
            }
        }
        private TrackableCollection<Pt_Checklists> _pt_Checklists;
    
        // Pt_Checklists is held in three collections. Each is paired with a different back
        // reference on the item: Pt_Checklists uses User, Pt_Checklists1 uses User1 and
        // Pt_Checklists2 uses User2, as their fixup handlers show.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Checklists> Pt_Checklists1
        {
            get
            {
                if (_pt_Checklists1 == null)
                {
                    _pt_Checklists1 = new TrackableCollection<Pt_Checklists>();
                    _pt_Checklists1.CollectionChanged += FixupPt_Checklists1;
                }
                return _pt_Checklists1;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklists1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Checklists1 != null)
                    {
                        _pt_Checklists1.CollectionChanged -= FixupPt_Checklists1;
                    }
                    _pt_Checklists1 = value;
                    if (_pt_Checklists1 != null)
                    {
                        _pt_Checklists1.CollectionChanged += FixupPt_Checklists1;
                    }
                    OnNavigationPropertyChanged("Pt_Checklists1");
                }
            }
        }
        private TrackableCollection<Pt_Checklists> _pt_Checklists1;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Checklists> Pt_Checklists2
        {
            get
            {
                if (_pt_Checklists2 == null)
                {
                    _pt_Checklists2 = new TrackableCollection<Pt_Checklists>();
                    _pt_Checklists2.CollectionChanged += FixupPt_Checklists2;
                }
                return _pt_Checklists2;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklists2, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Checklists2 != null)
                    {
                        _pt_Checklists2.CollectionChanged -= FixupPt_Checklists2;
                    }
                    _pt_Checklists2 = value;
                    if (_pt_Checklists2 != null)
                    {
                        _pt_Checklists2.CollectionChanged += FixupPt_Checklists2;
                    }
                    OnNavigationPropertyChanged("Pt_Checklists2");
                }
            }
        }
        private TrackableCollection<Pt_Checklists> _pt_Checklists2;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Consents> Pt_Consents
        {
            get
            {
                if (_pt_Consents == null)
                {
                    _pt_Consents = new TrackableCollection<Pt_Consents>();
                    _pt_Consents.CollectionChanged += FixupPt_Consents;
                }
                return _pt_Consents;
            }
            set
            {
                if (!ReferenceEquals(_pt_Consents, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Consents != null)
                    {
                        _pt_Consents.CollectionChanged -= FixupPt_Consents;
                    }
                    _pt_Consents = value;
                    if (_pt_Consents != null)
                    {
                        _pt_Consents.CollectionChanged += FixupPt_Consents;
                    }
                    OnNavigationPropertyChanged("Pt_Consents");
                }
            }
        }
        private TrackableCollection<Pt_Consents> _pt_Consents;
    
        // Pt_Consents likewise appears four times. Pt_Consents, Pt_Consents1, Pt_Consents2 and
        // Pt_Consents3 map to the item's User, User1, User2 and User3 respectively.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Consents> Pt_Consents1
        {
            get
            {
                if (_pt_Consents1 == null)
                {
                    _pt_Consents1 = new TrackableCollection<Pt_Consents>();
                    _pt_Consents1.CollectionChanged += FixupPt_Consents1;
                }
                return _pt_Consents1;
            }
            set
            {
                if (!ReferenceEquals(_pt_Consents1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Consents1 != null)
                    {
                        _pt_Consents1.CollectionChanged -= FixupPt_Consents1;
                    }
                    _pt_Consents1 = value;
                    if (_pt_Consents1 != null)
                    {
                        _pt_Consents1.CollectionChanged += FixupPt_Consents1;
                    }
                    OnNavigationPropertyChanged("Pt_Consents1");
                }
            }
        }
        private TrackableCollection<Pt_Consents> _pt_Consents1;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Consents> Pt_Consents2
        {
            get
            {
                if (_pt_Consents2 == null)
                {
                    _pt_Consents2 = new TrackableCollection<Pt_Consents>();
                    _pt_Consents2.CollectionChanged += FixupPt_Consents2;
                }
                return _pt_Consents2;
            }
            set
            {
                if (!ReferenceEquals(_pt_Consents2, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Consents2 != null)
                    {
                        _pt_Consents2.CollectionChanged -= FixupPt_Consents2;
                    }
                    _pt_Consents2 = value;
                    if (_pt_Consents2 != null)
                    {
                        _pt_Consents2.CollectionChanged += FixupPt_Consents2;
                    }
                    OnNavigationPropertyChanged("Pt_Consents2");
                }
            }
        }
        private TrackableCollection<Pt_Consents> _pt_Consents2;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Consents> Pt_Consents3
        {
            get
            {
                if (_pt_Consents3 == null)
                {
                    _pt_Consents3 = new TrackableCollection<Pt_Consents>();
                    _pt_Consents3.CollectionChanged += FixupPt_Consents3;
                }
                return _pt_Consents3;
            }
            set
            {
                if (!ReferenceEquals(_pt_Consents3, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Consents3 != null)
                    {
                        _pt_Consents3.CollectionChanged -= FixupPt_Consents3;
                    }
                    _pt_Consents3 = value;
                    if (_pt_Consents3 != null)
                    {
                        _pt_Consents3.CollectionChanged += FixupPt_Consents3;
                    }
                    OnNavigationPropertyChanged("Pt_Consents3");
                }
            }
        }
        private TrackableCollection<Pt_Consents> _pt_Consents3;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_DrugInteractionAlerts> Pt_DrugInteractionAlerts
        {
            get
            {
                if (_pt_DrugInteractionAlerts == null)
                {
                    _pt_DrugInteractionAlerts = new TrackableCollection<Pt_DrugInteractionAlerts>();
                    _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                }
                return _pt_DrugInteractionAlerts;
            }
            set
            {
                if (!ReferenceEquals(_pt_DrugInteractionAlerts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged -= FixupPt_DrugInteractionAlerts;
                    }
                    _pt_DrugInteractionAlerts = value;
                    if (_pt_DrugInteractionAlerts != null)
                    {
                        _pt_DrugInteractionAlerts.CollectionChanged += FixupPt_DrugInteractionAlerts;
                    }
                    OnNavigationPropertyChanged("Pt_DrugInteractionAlerts");
                }
            }
        }
        private TrackableCollection<Pt_DrugInteractionAlerts> _pt_DrugInteractionAlerts;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Orders> Pt_Orders
        {
            get
            {
                if (_pt_Orders == null)
                {
                    _pt_Orders = new TrackableCollection<Pt_Orders>();
                    _pt_Orders.CollectionChanged += FixupPt_Orders;
                }
                return _pt_Orders;
            }
            set
            {
                if (!ReferenceEquals(_pt_Orders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged -= FixupPt_Orders;
                    }
                    _pt_Orders = value;
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged += FixupPt_Orders;
                    }
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
        private TrackableCollection<Pt_Orders> _pt_Orders;
    
        // Pt_Orders has two collections: Pt_Orders sets the order's User and Pt_Orders1 sets its
        // User1.
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pt_Orders> Pt_Orders1
        {
            get
            {
                if (_pt_Orders1 == null)
                {
                    _pt_Orders1 = new TrackableCollection<Pt_Orders>();
                    _pt_Orders1.CollectionChanged += FixupPt_Orders1;
                }
                return _pt_Orders1;
            }
            set
            {
                if (!ReferenceEquals(_pt_Orders1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Orders1 != null)
                    {
                        _pt_Orders1.CollectionChanged -= FixupPt_Orders1;
                    }
                    _pt_Orders1 = value;
                    if (_pt_Orders1 != null)
                    {
                        _pt_Orders1.CollectionChanged += FixupPt_Orders1;
                    }
                    OnNavigationPropertyChanged("Pt_Orders1");
                }
            }
        }
        private TrackableCollection<Pt_Orders> _pt_Orders1;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Pv_AnesthesiaStaffs> Pv_AnesthesiaStaffs
        {
            get
            {
                if (_pv_AnesthesiaStaffs == null)
                {
                    _pv_AnesthesiaStaffs = new TrackableCollection<Pv_AnesthesiaStaffs>();
                    _pv_AnesthesiaStaffs.CollectionChanged += FixupPv_AnesthesiaStaffs;
                }
                return _pv_AnesthesiaStaffs;
            }
            set
            {
                if (!ReferenceEquals(_pv_AnesthesiaStaffs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_AnesthesiaStaffs != null)
                    {
                        _pv_AnesthesiaStaffs.CollectionChanged -= FixupPv_AnesthesiaStaffs;
                        // Pv_AnesthesiaStaffs items hold a cascade-delete subscription on this
                        // user's tracker, unlike the plain collections. Each item in the outgoing
                        // collection is therefore unsubscribed before the swap.
                        foreach (var item in _pv_AnesthesiaStaffs)
                        {
                            // A new delegate built from the same item and method compares equal to
                            // the one added earlier, so -= finds and removes the right
                            // subscription.
                            ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    _pv_AnesthesiaStaffs = value;
                    if (_pv_AnesthesiaStaffs != null)
                    {
                        _pv_AnesthesiaStaffs.CollectionChanged += FixupPv_AnesthesiaStaffs;
                        // Each item already in the incoming collection is subscribed here, because
                        // no CollectionChanged event will run FixupPv_AnesthesiaStaffs for them.
                        foreach (var item in _pv_AnesthesiaStaffs)
                        {
                            ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    OnNavigationPropertyChanged("Pv_AnesthesiaStaffs");
                }
            }
        }
        private TrackableCollection<Pv_AnesthesiaStaffs> _pv_AnesthesiaStaffs;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<QualityProvider> QualityProviders
        {
            get
            {
                if (_qualityProviders == null)
                {
                    _qualityProviders = new TrackableCollection<QualityProvider>();
                    _qualityProviders.CollectionChanged += FixupQualityProviders;
                }
                return _qualityProviders;
            }
            set
            {
                if (!ReferenceEquals(_qualityProviders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_qualityProviders != null)
                    {
                        _qualityProviders.CollectionChanged -= FixupQualityProviders;
                        // QualityProviders uses the same cascade wiring as Pv_AnesthesiaStaffs:
                        // old items are unsubscribed from this user's ObjectStateChanging and new
                        // items are subscribed.
                        foreach (var item in _qualityProviders)
                        {
                            ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    _qualityProviders = value;
                    if (_qualityProviders != null)
                    {
                        _qualityProviders.CollectionChanged += FixupQualityProviders;
                        foreach (var item in _qualityProviders)
                        {
                            ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    OnNavigationPropertyChanged("QualityProviders");
                }
            }
        }
        private TrackableCollection<QualityProvider> _qualityProviders;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public User_eRxCredentials User_eRxCredentials
        {
            get
            {
                return _user_eRxCredentials;
            }
            set
            {
                if (!ReferenceEquals(_user_eRxCredentials, value))
                {
                    // User_eRxCredentials is a single dependent rather than a collection. Its
                    // fixup moves the cascade subscription and, under tracking, marks a replaced
                    // credential record as Deleted.
                    var previousValue = _user_eRxCredentials;
                    _user_eRxCredentials = value;
                    FixupUser_eRxCredentials(previousValue);
                    OnNavigationPropertyChanged("User_eRxCredentials");
                }
            }
        }
        private User_eRxCredentials _user_eRxCredentials;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<User_Fingerprints> User_Fingerprints
        {
            get
            {
                if (_user_Fingerprints == null)
                {
                    _user_Fingerprints = new TrackableCollection<User_Fingerprints>();
                    // User_Fingerprints, UserPasswords and UserTokens are plain dependent
                    // collections. Removing an item only clears its User and logs the removal; it
                    // is not marked Deleted.
                    _user_Fingerprints.CollectionChanged += FixupUser_Fingerprints;
                }
                return _user_Fingerprints;
            }
            set
            {
                if (!ReferenceEquals(_user_Fingerprints, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_user_Fingerprints != null)
                    {
                        _user_Fingerprints.CollectionChanged -= FixupUser_Fingerprints;
                    }
                    _user_Fingerprints = value;
                    if (_user_Fingerprints != null)
                    {
                        _user_Fingerprints.CollectionChanged += FixupUser_Fingerprints;
                    }
                    OnNavigationPropertyChanged("User_Fingerprints");
                }
            }
        }
        private TrackableCollection<User_Fingerprints> _user_Fingerprints;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<UserPassword> UserPasswords
        {
            get
            {
                if (_userPasswords == null)
                {
                    _userPasswords = new TrackableCollection<UserPassword>();
                    _userPasswords.CollectionChanged += FixupUserPasswords;
                }
                return _userPasswords;
            }
            set
            {
                if (!ReferenceEquals(_userPasswords, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_userPasswords != null)
                    {
                        _userPasswords.CollectionChanged -= FixupUserPasswords;
                    }
                    _userPasswords = value;
                    if (_userPasswords != null)
                    {
                        _userPasswords.CollectionChanged += FixupUserPasswords;
                    }
                    OnNavigationPropertyChanged("UserPasswords");
                }
            }
        }
        private TrackableCollection<UserPassword> _userPasswords;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Users_Roles> Users_Roles
        {
            get
            {
                if (_users_Roles == null)
                {
                    _users_Roles = new TrackableCollection<Users_Roles>();
                    _users_Roles.CollectionChanged += FixupUsers_Roles;
                }
                return _users_Roles;
            }
            set
            {
                if (!ReferenceEquals(_users_Roles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_users_Roles != null)
                    {
                        _users_Roles.CollectionChanged -= FixupUsers_Roles;
                        // Users_Roles carries cascade subscriptions like Pv_AnesthesiaStaffs.
                        // RemoveRole, IsMemberOf and the GetUser overloads read this collection,
                        // so it matters which instance is attached here.
                        foreach (var item in _users_Roles)
                        {
                            ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    _users_Roles = value;
                    if (_users_Roles != null)
                    {
                        _users_Roles.CollectionChanged += FixupUsers_Roles;
                        foreach (var item in _users_Roles)
                        {
                            ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                        }
                    }
                    OnNavigationPropertyChanged("Users_Roles");
                }
            }
        }
        private TrackableCollection<Users_Roles> _users_Roles;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserTLA UserTLA
        {
            get
            {
                return _userTLA;
            }
            set
            {
                if (!ReferenceEquals(_userTLA, value))
                {
                    // UserTLA holds the salt row for password hashing. Its fixup copies UserTLA.ID
                    // into SID, or sets SID to null when the reference is cleared.
                    var previousValue = _userTLA;
                    _userTLA = value;
                    FixupUserTLA(previousValue);
                    OnNavigationPropertyChanged("UserTLA");
                }
            }
        }
        private UserTLA _userTLA;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserType UserType
        {
            get
            {
                return _userType;
            }
            set
            {
                if (!ReferenceEquals(_userType, value))
                {
                    // UserType keeps its previous value for FixupUserType, which moves this user
                    // between the two UserType.Users lists and copies the new UserTypeID.
                    var previousValue = _userType;
                    _userType = value;
                    FixupUserType(previousValue);
                    OnNavigationPropertyChanged("UserType");
                }
            }
        }
        private UserType _userType;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<UserToken> UserTokens
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // A scalar edit on an Unchanged entity asks the tracker for Modified. Added and
            // Deleted are left alone, so a new entity stays an insert and a removed one stays a
            // delete.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Listeners are called after the tracker state is updated, so a handler that reads
            // ChangeTracker.State already sees the new state.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        // Used by the navigation setters and fixups. It notifies without touching the tracker
        // state, since reference changes are logged separately as original values or collection
        // additions and removals.
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        // The event is implemented explicitly, so callers subscribe through an
        // INotifyPropertyChanged reference. The private backing event is what the two notify
        // methods invoke.
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get 
            {
                // The tracker is created on first access and HandleObjectStateChanging is hooked
                // to it at once. Any path that marks this user Deleted therefore also clears its
                // navigation properties.
                if (_changeTracker == null) 
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // ChangeTracker is a data member, so the serializer can replace it. The setter
                // moves this user's own state handler onto the new tracker so deletion still
                // clears the navigation properties.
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
            // Only a change to Deleted triggers clearing; moving to Modified, Added or Unchanged
            // leaves the related objects attached.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion

        // True from the start to the end of DataContract deserialization. While it is set, every
        // fixup method except the cascade wiring in FixupUser_eRxCredentials returns at once, and
        // the key setters skip reference checks.
        protected bool IsDeserializing { get; private set; }
    
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // The serializer calls this before it fills any member, so setters run during reading
            // already see IsDeserializing set.
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // The flag is cleared before tracking is turned on. Later edits then run full fixup
            // and are logged, and the collection setters start refusing whole-collection swaps.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each Clear goes through TrackableCollection.ClearItems, which removes items one at a
            // time. ObservableCollection's own Clear would raise a Reset event with no OldItems,
            // so the fixup handlers would see nothing to detach.
            Doc_SnapShots.Clear();
            Doc_SnapShotSignatures.Clear();
            DrugPreparations.Clear();
            LogAuthentications.Clear();
            LogPasswords.Clear();
            LogPatientAccesses.Clear();
            LogRecordAccesses.Clear();
            // Clearing Practice and UserType leaves PracticeID and UserTypeID unchanged, because
            // those fixups copy a key only when a reference is present.
            Practice = null;
            Pt_Checklist_Items.Clear();
            Pt_Checklists.Clear();
            Pt_Checklists1.Clear();
            Pt_Checklists2.Clear();
            Pt_Consents.Clear();
            Pt_Consents1.Clear();
            Pt_Consents2.Clear();
            Pt_Consents3.Clear();
            Pt_DrugInteractionAlerts.Clear();
            Pt_Orders.Clear();
            Pt_Orders1.Clear();
            // For the cascade collections (Pv_AnesthesiaStaffs, QualityProviders, Users_Roles),
            // each removed item that is not Added is marked Deleted by its fixup while tracking is
            // on.
            Pv_AnesthesiaStaffs.Clear();
            QualityProviders.Clear();
            // Setting User_eRxCredentials to null runs its fixup. That clears the record's User
            // and, with tracking on, marks it Deleted unless it is Added.
            User_eRxCredentials = null;
            User_Fingerprints.Clear();
            UserPasswords.Clear();
            Users_Roles.Clear();
            // FixupUserTLA is called here with skipKeys false, so SID becomes null along with the
            // reference.
            UserTLA = null;
            UserType = null;
            UserTokens.Clear();
        }

        #region Association Fixup
    
        private void FixupPractice(Practice previousValue)
        {
            // During deserialization, the Practice side and the PracticeID key are both restored
            // from the stream, so no fixup runs.
            if (IsDeserializing)
            {
                return;
            }
    
            // The user leaves the old practice's Users list only if it is there, so a practice
            // that never listed it is not touched.
            if (previousValue != null && previousValue.Users.Contains(this))
            {
                previousValue.Users.Remove(this);
            }
    
            if (Practice != null)
            {
                // The Contains check avoids adding twice; TrackableCollection.InsertItem would
                // also ignore a duplicate.
                if (!Practice.Users.Contains(this))
                {
                    Practice.Users.Add(this);
                }

                // The key follows the reference. This setter call sees Practice already matching
                // the new ID, so it does not clear the reference again.
                PracticeID = Practice.PracticeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference returns to the value logged as original, the log entry is
                // dropped, and the association no longer counts as changed. For example, A to B
                // logs A, and B back to A removes that entry.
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
                    // A related practice joined while this user is tracked starts tracking too, so
                    // its later edits are logged.
                    Practice.StartTracking();
                }
            }
        }
    
        private void FixupUser_eRxCredentials(User_eRxCredentials previousValue)
        {
            // The cascade subscription is moved before the deserialization check. A credential
            // record restored from a stream is therefore still subscribed to this user's state
            // changes.
            if (previousValue != null)
            {
                ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(previousValue.HandleCascadeDelete);
            }
            if (User_eRxCredentials != null)
            {
                ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(User_eRxCredentials.HandleCascadeDelete);
            }
            if (IsDeserializing)
            {
                return;
            }
    
            // The old record's User is cleared only if it still points here. A record already
            // moved to another user keeps its new owner.
            if (previousValue != null && ReferenceEquals(previousValue.User, this))
            {
                previousValue.User = null;
            }

            if (User_eRxCredentials != null)
            {
                // One-to-one link: the new record's User is set to this user, without the Contains
                // step the collection-side fixups use.
                User_eRxCredentials.User = this;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User_eRxCredentials") 
                    && ChangeTracker.OriginalValues["User_eRxCredentials"] == User_eRxCredentials)
                {
                    ChangeTracker.OriginalValues.Remove("User_eRxCredentials");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User_eRxCredentials", previousValue);
                    // A replaced credential record that has already been stored is marked Deleted.
                    // One still in the Added state is left as it is.
                    if (previousValue != null && previousValue.ChangeTracker.State != ObjectState.Added)
                    {
                        previousValue.MarkAsDeleted();
                    }
                }
                if (User_eRxCredentials != null && !User_eRxCredentials.ChangeTracker.ChangeTrackingEnabled)
                {
                    User_eRxCredentials.StartTracking();
                }
            }
        }
    
        // skipKeys, when true, keeps SID as it is when the reference is cleared. Every call in
        // this class uses the default false, so clearing UserTLA also clears SID.
        private void FixupUserTLA(UserTLA previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Users.Contains(this))
            {
                previousValue.Users.Remove(this);
            }
    
            if (UserTLA != null)
            {
                if (!UserTLA.Users.Contains(this))
                {
                    UserTLA.Users.Add(this);
                }

                // SID takes the salt row's ID. CreateUser and ChangePassword create UserTLA rows
                // whose ID equals UserID, so SID normally equals UserID.
                SID = UserTLA.ID;
            }
            else if (!skipKeys)
            {
                SID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("UserTLA") 
                    && ChangeTracker.OriginalValues["UserTLA"] == UserTLA)
                {
                    ChangeTracker.OriginalValues.Remove("UserTLA");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("UserTLA", previousValue);
                }
                if (UserTLA != null && !UserTLA.ChangeTracker.ChangeTrackingEnabled)
                {
                    UserTLA.StartTracking();
                }
            }
        }
    
        private void FixupUserType(UserType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Users.Contains(this))
            {
                previousValue.Users.Remove(this);
            }
    
            if (UserType != null)
            {
                if (!UserType.Users.Contains(this))
                {
                    UserType.Users.Add(this);
                }

                // The key follows the new reference, so UserTypeID matches UserType.UserTypeID
                // after this call.
                UserTypeID = UserType.UserTypeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("UserType") 
                    && ChangeTracker.OriginalValues["UserType"] == UserType)
                {
                    ChangeTracker.OriginalValues.Remove("UserType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("UserType", previousValue);
                }
                // A newly referenced user type starts tracking when this user tracks, in the same
                // way as Practice and UserTLA.
                if (UserType != null && !UserType.ChangeTracker.ChangeTrackingEnabled)
                {
                    UserType.StartTracking();
                }
            }
        }
    
        private void FixupDoc_SnapShots(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // NewItems is filled for Add and Replace events. Each added item is pointed back at
            // this user before any logging, so the back reference is in place whether or not
            // tracking is on.
            if (e.NewItems != null)
            {
                foreach (Doc_SnapShots item in e.NewItems) 
                {
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item joining a tracked user starts tracking first. That way
                        // the item's own later changes are logged as well as its addition here.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is logged under the collection's property name. Names must
                        // match the property exactly, since a different string would log under
                        // another key.
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_SnapShots", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_SnapShots item in e.OldItems)
                {
                    // A removed item's back reference is cleared only when it still points at this
                    // user. An item that was moved by setting its User to another user keeps that
                    // owner.
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are logged only under tracking; with tracking off, the item is
                        // detached in memory and nothing is recorded.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_SnapShots", item);
                    }
                }
            }
        }
    
        private void FixupDoc_SnapShotSignatures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_SnapShotSignatures item in e.NewItems) 
                {
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_SnapShotSignatures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_SnapShotSignatures item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_SnapShotSignatures", item);
                    }
                }
            }
        }
    
        private void FixupDrugPreparations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugPreparation item in e.NewItems) 
                {
                    // Same pattern as Doc_SnapShots: set the back reference, start tracking on the
                    // item if this user tracks, and log the addition under "DrugPreparations".
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugPreparations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (DrugPreparation item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugPreparations", item);
                    }
                }
            }
        }
    
        private void FixupLogAuthentications(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (LogAuthentication item in e.NewItems) 
                {
                    // Authentication log entries added to this collection are tied back to the
                    // user in the same way as other dependents.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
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
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogAuthentications", item);
                    }
                }
            }
        }
    
        private void FixupLogPasswords(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (LogPassword item in e.NewItems) 
                {
                    // Password log entries are linked here for in-memory graphs, while
                    // ChangePassword adds its LogPassword rows through its own context instead.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogPasswords", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (LogPassword item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogPasswords", item);
                    }
                }
            }
        }
    
        private void FixupLogPatientAccesses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (LogPatientAccess item in e.NewItems) 
                {
                    // Patient-access log items get this user as User, and the addition is logged
                    // while tracking is on.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogPatientAccesses", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (LogPatientAccess item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogPatientAccesses", item);
                    }
                }
            }
        }
    
        private void FixupLogRecordAccesses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (LogRecordAccess item in e.NewItems) 
                {
                    // Record-access log items follow the same fixup as the other plain
                    // collections.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("LogRecordAccesses", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (LogRecordAccess item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("LogRecordAccesses", item);
                    }
                }
            }
        }
    
        private void FixupPt_Checklist_Items(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Checklist_Items item in e.NewItems) 
                {
                    // Checklist items are pointed back at this user through their User property.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklist_Items", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Checklist_Items item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklist_Items", item);
                    }
                }
            }
        }
    
        private void FixupPt_Checklists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Checklists item in e.NewItems) 
                {
                    // This collection sets the item's User; Pt_Checklists1 and Pt_Checklists2 set
                    // User1 and User2 on the same item type.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklists", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Checklists item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists", item);
                    }
                }
            }
        }
    
        private void FixupPt_Checklists1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Checklists item in e.NewItems) 
                {
                    // Items in Pt_Checklists1 get User1, so one checklist can refer to up to three
                    // different users across the three collections.
                    item.User1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklists1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Checklists item in e.OldItems)
                {
                    // The User1 check mirrors the User check in the other handlers. Only the back
                    // reference tied to this collection is cleared.
                    if (ReferenceEquals(item.User1, this))
                    {
                        item.User1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists1", item);
                    }
                }
            }
        }
    
        private void FixupPt_Checklists2(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Checklists item in e.NewItems) 
                {
                    // Pt_Checklists2 is tied to User2; removals clear User2 only when it still
                    // points here.
                    item.User2 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklists2", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Checklists item in e.OldItems)
                {
                    if (ReferenceEquals(item.User2, this))
                    {
                        item.User2 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists2", item);
                    }
                }
            }
        }
    
        private void FixupPt_Consents(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Consents item in e.NewItems) 
                {
                    // Pt_Consents sets the consent's User. Pt_Consents1, Pt_Consents2 and
                    // Pt_Consents3 use User1, User2 and User3.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Consents", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Consents item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Consents", item);
                    }
                }
            }
        }
    
        private void FixupPt_Consents1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Consents item in e.NewItems) 
                {
                    // Consents added to Pt_Consents1 get User1 set to this user.
                    item.User1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Consents1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Consents item in e.OldItems)
                {
                    if (ReferenceEquals(item.User1, this))
                    {
                        item.User1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Consents1", item);
                    }
                }
            }
        }
    
        private void FixupPt_Consents2(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Consents item in e.NewItems) 
                {
                    // Consents added to Pt_Consents2 get User2 set to this user.
                    item.User2 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Consents2", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Consents item in e.OldItems)
                {
                    if (ReferenceEquals(item.User2, this))
                    {
                        item.User2 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Consents2", item);
                    }
                }
            }
        }
    
        private void FixupPt_Consents3(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Consents item in e.NewItems) 
                {
                    // Consents added to Pt_Consents3 get User3 set to this user.
                    item.User3 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Consents3", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Consents item in e.OldItems)
                {
                    if (ReferenceEquals(item.User3, this))
                    {
                        item.User3 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Consents3", item);
                    }
                }
            }
        }
    
        private void FixupPt_DrugInteractionAlerts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.NewItems) 
                {
                    // Drug interaction alerts are linked through User, with the usual tracking and
                    // logging.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_DrugInteractionAlerts item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_DrugInteractionAlerts", item);
                    }
                }
            }
        }
    
        private void FixupPt_Orders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Orders item in e.NewItems) 
                {
                    // Orders in Pt_Orders get User; orders in Pt_Orders1 get User1.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Orders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Orders item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders", item);
                    }
                }
            }
        }
    
        private void FixupPt_Orders1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Orders item in e.NewItems) 
                {
                    // Pt_Orders1 sets the order's User1, so one order can point at two users
                    // through the two collections.
                    item.User1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Orders1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Orders item in e.OldItems)
                {
                    if (ReferenceEquals(item.User1, this))
                    {
                        item.User1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders1", item);
                    }
                }
            }
        }
    
        private void FixupPv_AnesthesiaStaffs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pv_AnesthesiaStaffs item in e.NewItems) 
                {
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_AnesthesiaStaffs", item);
                    }
                    // The cascade subscription is added whether or not tracking is on. The item
                    // then hears this user's state changes, including a move to Deleted.
                    ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pv_AnesthesiaStaffs item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_AnesthesiaStaffs", item);
                        // A removed item that has been stored is marked Deleted under tracking.
                        // One still Added is left in that state rather than being marked Deleted.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribed after the deletion step, so the item stops hearing this user's
                    // state changes once it leaves the collection.
                    ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }
        }
    
        private void FixupQualityProviders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (QualityProvider item in e.NewItems) 
                {
                    // Quality providers use the cascade variant: back reference, tracking,
                    // addition log, then a subscription to this user's ObjectStateChanging.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("QualityProviders", item);
                    }
                    ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }

            if (e.OldItems != null)
            {
                foreach (QualityProvider item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("QualityProviders", item);
                        // As with Pv_AnesthesiaStaffs, a removed provider that is not Added is
                        // marked Deleted when this user tracks changes.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }
        }
    
        private void FixupUser_Fingerprints(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (User_Fingerprints item in e.NewItems) 
                {
                    // Fingerprint records are plain dependents: linked on add, unlinked and logged
                    // on removal, never marked Deleted here.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("User_Fingerprints", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (User_Fingerprints item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("User_Fingerprints", item);
                    }
                }
            }
        }
    
        private void FixupUserPasswords(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (UserPassword item in e.NewItems) 
                {
                    // UserPassword items are plain dependents linked through User.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("UserPasswords", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (UserPassword item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("UserPasswords", item);
                    }
                }
            }
        }
    
        private void FixupUsers_Roles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Users_Roles item in e.NewItems) 
                {
                    // Role links use the cascade variant, so removing one from this collection
                    // under tracking marks it Deleted unless it is Added.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Users_Roles", item);
                    }
                    // The role link subscribes to this user's ObjectStateChanging, so marking the
                    // user Deleted reaches each of its role links.
                    ChangeTracker.ObjectStateChanging += new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }

            if (e.OldItems != null)
            {
                foreach (Users_Roles item in e.OldItems)
                {
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Users_Roles", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= new EventHandler<ObjectStateChangingEventArgs>(item.HandleCascadeDelete);
                }
            }
        }
    
        private void FixupUserTokens(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (UserToken item in e.NewItems) 
                {
                    // Tokens are plain dependents; removing one only clears its User and logs the
                    // removal.
                    item.User = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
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
                    if (ReferenceEquals(item.User, this))
                    {
                        item.User = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("UserTokens", item);
                    }
                }
            }
        }

        #endregion
    
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="practiceID">Initial value of the PracticeID property.</param>
        /// <param name="username">Initial value of the UserName property.</param>
        /// <param name="password">Initial value of the Passwd property.</param>
        /// <param name="firstName">Initial value of the FirstName property.</param>
        /// <param name="middleName">Initial value of the MiddleName property.</param>
        /// <param name="lastName">Initial value of the LastName property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="email">Initial value of the Email property.</param>
        /// <param name="npi">Initial value of the NPI property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        /// <param name="phone">Initial value of the Phone property.</param>
        /// <param name="pager">Initial value of the Pager property.</param>
        /// <param name="ipScope">Initial value of the IPScope property.</param>
        /// <param name="userTypeID">Initial value of the UserTypeID property.</param>
        /// <param name="modifiedBy">Initial value of the ModifiedBy property.</param>
        public static User CreateUser(int practiceID, global::System.String username, global::System.String password, global::System.String firstName, global::System.String middleName, global::System.String lastName, global::System.String title, global::System.String email,
        global::System.String npi, global::System.String code, global::System.String phone, global::System.String pager, global::System.String ipScope, int userTypeID, global::System.String modifiedBy)
        {
            // One context covers both inserts below and is disposed on return, so the object
            // handed back comes from a separate query.
            using (var context = new EMREntities())
            {
                // The same salt both hashes the password and is stored in UserTLA.Value below.
                // Authenticate recomputes the hash with that stored salt, so the two must stay
                // paired.
                var salt = GenerateSalt();

                // The initializer runs each setter, so setting PracticeID and UserTypeID runs
                // their original-value logging and reference checks. The new user starts with
                // StatusID 1, which passes Authenticate's status test. Both timestamps come from
                // the local clock.
                var newUser = new User
                {
                    PracticeID = practiceID,
                    UserName = username,
                    Passwd = EncryptPassword(password, salt),
                    LastName = lastName,
                    FirstName = firstName,
                    MiddleName = middleName,
                    Title = title,
                    Email = email,
                    NPI = npi,
                    Code = code,
                    Phone = phone,
                    Pager = pager,
                    IPScope = ipScope,
                    UserTypeID = userTypeID,
                    LastPasswordChanged = DateTime.Now,
                    LastModified = DateTime.Now,
                    ModifiedBy = modifiedBy,
                    StatusID = 1
                };

                context.Users.AddObject(newUser);
                // UserID is never assigned in the initializer. This first save inserts the row,
                // after which newUser.UserID holds the key the code uses for the salt row.
                context.SaveChanges();

                // The salt row's ID is set equal to UserID, the same rule ChangePassword follows
                // when it creates a missing salt row.
                var newUserTLA = new UserTLA
                {
                    ID = newUser.UserID,
                    Value = salt,
                    LastModified = DateTime.Now,
                    ModifiedBy = modifiedBy,
                    StatusID = 1
                };

                context.UserTLAS.AddObject(newUserTLA);
                // The UserTLA reference is still null, so the SID setter just stores the number
                // without clearing anything.
                newUser.SID = newUser.UserID;
                // The second save writes the salt row and the SID. A user stored by the first save
                // but not this one has no UserTLA, the case Authenticate rejects with an
                // exception.
                context.SaveChanges();

                // The result is a fresh copy loaded by ID with Users_Roles and each role's Role
                // included, not newUser itself. That overload does not include UserTLA.
                return User.GetUser(newUser.UserID);
            }
        }

        public void Delete(string modifiedBy)
        {
            // Deletion is soft: the row stays and only StatusID becomes 0, which Authenticate then
            // refuses. Save stamps ModifiedBy and LastModified in the same write.
            StatusID = 0;
            Save(modifiedBy);
        }

        public void AddRole(int roleID, String modifiedBy)
        {
            using (var context = new EMREntities())
            {
                // The lookup ignores StatusID. A role removed earlier, with status 0, is revived
                // below instead of gaining a second row for the same user and role.
                Users_Roles role = context.Users_Roles.FirstOrDefault(o => o.UserID == this.UserID && o.RoleID == roleID);
                // No record exists, add new.
                if (role == null)
                {
                    // A new link starts with IsDefault false; a revived one keeps its stored
                    // IsDefault.
                    role = new Users_Roles { UserID = this.UserID, RoleID = roleID, IsDefault = false} ;
                    context.Users_Roles.AddObject(role);
                }

                // Update
                role.ModifiedBy = modifiedBy;
                role.LastModified = DateTime.Now;
                // Setting status 1 makes the link count in IsMemberOf, whose test is StatusID > 0.
                role.StatusID = 1;

                // Only the store changes. This object's Users_Roles collection is not touched, so
                // IsMemberOf sees the role only after the user is loaded again.
                context.SaveChanges();
            }
        }

        public void RemoveRole(int roleID, String modifiedBy)
        {
            // The role is searched in the in-memory collection, which GetUser fills through
            // Include. On a user without loaded roles, nothing is found and the method returns
            // without writing.
            Users_Roles role = this.Users_Roles.FirstOrDefault(o => o.RoleID == roleID && o.UserID == this.UserID);
            if (role == null)
            {
                return;
            }

            role.StatusID = 0;

            using (var context = new EMREntities())
            {
                context.Users_Roles.Attach(role);
                // Attach followed by ChangeObjectState(Modified) marks every scalar property of
                // the role as modified. Its row is rewritten from the in-memory values, with
                // StatusID now 0.
                context.ObjectStateManager.ChangeObjectState(role, System.Data.Entity.EntityState.Modified);
                context.SaveChanges();
            }
        }

        public void RemoveAllRoles(string modifiedBy)
        {
            using (var context = new EMREntities())
            {
                // All of the user's role rows are read from the store, whatever their status. Each
                // is set to 0 with the given modifiedBy, and one SaveChanges writes them together.
                foreach (Users_Roles role in context.Users_Roles.Where(o => o.UserID == this.UserID))
                {
                    role.StatusID = 0;
                    role.ModifiedBy = modifiedBy;
                }

                context.SaveChanges();
            }
        }

        public void Save(String modifiedBy)
        {
            // The stamps are set on this object before it is attached, so they are part of the
            // values written.
            this.ModifiedBy = modifiedBy;
            this.LastModified = DateTime.Now;
            using (var context = new EMREntities())
            {
                context.Users.Attach(this);
                // Marking the entity Modified after Attach makes the update cover every scalar
                // column, not only the ones edited, so the stored row matches this object's
                // fields.
                context.ObjectStateManager.ChangeObjectState(this, System.Data.Entity.EntityState.Modified);
                context.SaveChanges();
            }
        }

        public static User GetUser(String userName)
        {
            using (var context = new EMREntities())
            {
                // Include loads Users_Roles and UserTLA in the same query. Authenticate needs
                // UserTLA for the salt, and both relations are in hand after the context is
                // disposed. No match yields null.
                return context.Users.Include("Users_Roles").Include("UserTLA").FirstOrDefault(o => o.UserName == userName);
            }
        }

        public static User GetUser(int userID)
        {
            using (var context = new EMREntities())
            {
                // This overload includes each role link's Role but not UserTLA. A user read this
                // way has a null UserTLA even when its salt row exists.
                return context.Users.Include("Users_Roles").Include("Users_Roles.Role").FirstOrDefault(o => o.UserID == userID);
            }
        }

        public static Boolean Exists(String userName)
        {
            using (var context = new EMREntities())
            {
                // Any is run as a store query, so no User entity is materialized to answer.
                return context.Users.Any(o => o.UserName == userName);
            }
        }

        public Boolean IsMemberOf(int roleID)
        {
            // Only loaded role links with StatusID above 0 count. For example, a link for role 5
            // with status 0 makes IsMemberOf(5) false, and with status 1 true.
            return (this.Users_Roles.Any(o => o.RoleID == roleID && o.StatusID > 0));
        }

        /// <summary>
        /// Hashes the salted password using the SHA256 hashing algorithm and returns 
        /// the Base64 form, cut to at most 50 characters.
        /// </summary>
        public static string EncryptPassword(string password, string salt)
        {
            // The password is followed by the salt before hashing: password "p" with salt "s"
            // hashes the ASCII bytes of "ps". The 32-byte SHA-256 result is then Base64-encoded.
            HashAlgorithm hash = new SHA256Managed();
            var encPwd = Convert.ToBase64String(hash.ComputeHash(
                System.Text.Encoding.ASCII.GetBytes(password + salt)));

            if (encPwd.Length > 50)
            {
                encPwd = encPwd.Substring(0, 50);
            }

            return encPwd;
        }

        public static string GenerateSalt()
        {
            // Membership.GeneratePassword(10, 2) returns a 10-character random string with at
            // least 2 non-alphanumeric characters. It serves only as salt and is stored in
            // UserTLA.Value.
            return System.Web.Security.Membership.GeneratePassword(10, 2);
        }

        public static UserToken Authenticate(int applicationID, String userName, string password, string ipAddress)
        {
            // Looking up by name also loads UserTLA, which the local password check needs. An
            // unknown name gives null, and the checks below handle that case.
            User user = GetUser(userName);

            // A deleted (status 0) or expired account is refused; an unknown one is refused unless the directory service makes it.
            if (user != null && (user.StatusID == 0 || user.Expiration < DateTime.Now))
            {
                // Refused logins return null after writing a failed-attempt row. Missing
                // applications, directory rejections and users without a salt row throw instead,
                // so callers must handle both outcomes.
                LogUnsuccessfulAuthentication(applicationID, userName, ipAddress);
                return null;
            }

            // If the application uses a directory service, the credentials are validated there
            // and the matching local user profile is looked up, or created if it doesn't exist.
            Application application = Application.GetApplication(applicationID);
            if (application == null)
            {
                // The application is needed both to pick the check below and to stamp the success
                // log and token, so a missing one stops the login.
                throw new Exception("Associated application not found.");
            }

            // A non-null DirectoryServiceID sends the credentials to that domain, and the local
            // Passwd hash is not consulted on this path.
            if (application.DirectoryServiceID != null)
            {
                using (var context = new System.DirectoryServices.AccountManagement.PrincipalContext(
                        System.DirectoryServices.AccountManagement.ContextType.Domain, application.DirectoryService.Domain))
                {
                    // validate user's credentials
                    if (context.ValidateCredentials(userName, password))
                    {
                        // The local user is replaced by the record matched or created from the
                        // directory. A local status or expiry check already ran above only for a
                        // user found by name beforehand.
                        user = User.MatchLocalUserFromDirectoryService(application.DirectoryService.Domain, userName);
                    }
                    else
                    {
                        throw new Exception("Directory Service Failed Authentication");
                    }
                }
            }
            else
            {
                // Without a directory service the salted password hash is checked against the database.
                if (user != null && user.UserTLA == null)
                {
                    // A user found without a salt row cannot be checked, since the stored hash was
                    // made with a salt that is not available.
                    throw new Exception("User was not created correctly.  Password security not implemented.");
                }

                // The stored hash is compared with one recomputed from the typed password and the
                // stored salt. Any difference, or an unknown user, counts as a failed attempt.
                if (user == null || EncryptPassword(password, user.UserTLA.Value) != user.Passwd)
                {
                    LogUnsuccessfulAuthentication(applicationID, userName, ipAddress);
                    return null;
                }
            }

            // If we made it this far, authentication is successful and a token can be created; the user can authenticate within the application.
            user.LogSuccessfulAuthentication(application.ApplicationID, ipAddress);
            // The success row is written in its own context before the token is created, so a
            // login is logged even if token creation then fails.
            return UserToken.CreateToken(user.UserID, application.ApplicationID);
        }

        public static User MatchLocalUserFromDirectoryService(string domainName, string userName)
        {
            using (var context = new System.DirectoryServices.AccountManagement.PrincipalContext(
                        System.DirectoryServices.AccountManagement.ContextType.Domain, domainName))
            {
                // The account is found by its SamAccountName. Enabled is a nullable bool, so ==
                // true also excludes an account whose state is unknown (null), and a locked-out
                // account is excluded as well.
                var adCredentials = System.DirectoryServices.AccountManagement.UserPrincipal.FindByIdentity(context,
                        System.DirectoryServices.AccountManagement.IdentityType.SamAccountName, userName);
                // Locate the user, and ensure that the account is enabled
                if (adCredentials != null 
                    && adCredentials.Enabled == true
                    && !adCredentials.IsAccountLockedOut())
                {
                    using (var efContext = new EMREntities())
                    { 
                        var user = efContext.Users.FirstOrDefault(o => o.UserName == userName);
                        
                        // A directory account with no local row gets one with UserTypeID 2, status
                        // 1 and both name fields set to the principal's Name, added to this
                        // context.
                        if (user == null)
                        {
                            user = new User();
                            user.UserName = userName;
                            user.UserTypeID = 2;
                            user.LastPasswordChanged = DateTime.Now;
                            user.ModifiedBy = "";
                            user.LastModified = DateTime.Now;
                            user.StatusID = 1;
                            user.LastName = adCredentials.Name;
                            user.FirstName = adCredentials.Name;
                            efContext.Users.AddObject(user);
                        }

                        // The name fields are synced on every match. A newly created user already
                        // matches and skips this, while an existing user whose directory name
                        // changed is stamped with ModifiedBy "System".
                        if (user.LastName != adCredentials.Name || user.FirstName != adCredentials.Name)
                        {
                            user.LastName = adCredentials.Name;
                            user.FirstName = adCredentials.Name;
                            user.ModifiedBy = "System";
                            user.LastModified = DateTime.Now;
                        }

                        // One SaveChanges writes either the new row or the name update, or nothing
                        // if both already match.
                        efContext.SaveChanges();
                        return user;
                    }
                }
            }

            // Null here means the directory has no matching account, or the account is disabled or
            // locked out.
            return null;
        }

        private void LogSuccessfulAuthentication(int applicationID, string ipAddress)
        {
            using (var context = new EMREntities())
            {
                var log = new LogAuthentication();
                log.ApplicationID = applicationID;
                // The row carries this user's ID, so it is written only for a user that already
                // exists in the store.
                log.UserID = this.UserID;
                log.IPAddress = ipAddress;
                log.LastModified = DateTime.Now;
                context.LogAuthentications.AddObject(log);

                context.SaveChanges();
            }
        }

        private static void LogUnsuccessfulAuthentication(int applicationID, string userName, string ipAddress)
        {
            using (var context = new EMREntities())
            {
                var log = new LogFailedAuthentication();
                log.ApplicationID = applicationID;
                // Names longer than 25 characters are cut: a 30-character name is stored as its
                // first 25. The row holds the typed name instead of a user ID, since the account
                // may not exist.
                if (userName.Length > 25)
                {
                    userName = userName.Substring(0, 25);
                }
                log.UserName = userName;
                log.IPAddress = ipAddress;
                log.LastModified = DateTime.Now;
                context.LogFailedAuthentications.AddObject(log);

                context.SaveChanges();
            }
        }

        public Boolean CheckPasswordIsPrevious(String password)
        {
            using (var context = new EMREntities())
            {
                // The hash is computed outside the query so LINQ to Entities receives it as a
                // parameter, since it cannot translate a call to EncryptPassword.
                var encrypted = this.UserTLA == null ? null : User.EncryptPassword(password, this.UserTLA.Value);
                // Without a salt row no hash can be built, so the password is reported as not
                // previous. Otherwise any LogPasswords row for this user with the same hash counts
                // as a match.
                return this.UserTLA == null
                    ? false
                    : context.LogPasswords.Any(o => o.UserID == this.UserID 
                        && o.Password == encrypted);
            }
        }

        public static Boolean CheckPasswordStrength(int applicationID, String password)
        {
            var application = Application.GetApplication(applicationID);

            // An application without a PasswordRequirement accepts any password.
            if (application.PasswordRequirement == null)
            {
                return true;
            }

            var regularExpression = new System.Text.RegularExpressions.Regex(application.PasswordRequirement);

            // Regex.Match succeeds if the pattern matches anywhere in the password unless the
            // pattern itself is anchored. For example, a requirement of \d accepts "abc1".
            if (regularExpression.Match(password).Success)
            {
                return true;
            }

            return false;
        }

        public void ChangePassword(int applicationID, string newPassword, string modifiedBy)
        {
            using (var context = new EMREntities())
            {
                // Strength is checked before anything is written, so a rejected password leaves
                // the store untouched.
                if (!User.CheckPasswordStrength(applicationID, newPassword))
                {
                    throw new Exception("Password strength error");
                }

                Application a = context.Applications.FirstOrDefault(o => o.ApplicationID == applicationID);
                // Reuse is checked only when the application's PreventPreviousPassword is set and
                // above 0. The check compares against hashes kept in LogPasswords.
                if (a.PreventPreviousPassword != null)
                {
                    if (a.PreventPreviousPassword.Value > 0)
                    {
                        if (this.CheckPasswordIsPrevious(newPassword))
                        {
                            throw new Exception("Password is previous");
                        }
                    }
                }

                // The current hash, before the change, is logged so a later
                // CheckPasswordIsPrevious can find it.
                context.LogPasswords.AddObject(new LogPassword { UserID = this.UserID, Password = this.Passwd });
                // The salt row is looked up by ID equal to UserID, the rule CreateUser follows.
                UserTLA ut = context.UserTLAS.FirstOrDefault(o => o.ID == this.UserID);
                if (ut == null)
                {
                    // A missing salt row is created with a fresh salt. Assigning it to UserTLA
                    // below runs FixupUserTLA, which sets SID to its ID.
                    ut = new UserTLA
                    {
                        ID = this.UserID,
                        Value = User.GenerateSalt(),
                        LastModified = DateTime.Now,
                        ModifiedBy = modifiedBy,
                        StatusID = 1
                    };

                    context.UserTLAS.AddObject(ut);
                    this.UserTLA = ut;
                    // The new password is hashed with the salt that ends up stored, so
                    // Authenticate's recomputation matches it.
                    this.Passwd = User.EncryptPassword(newPassword, ut.Value);
                    context.Users.Attach(this);
                    // Attach plus Modified writes all of this user's columns with the new Passwd
                    // and SID.
                    context.ObjectStateManager.ChangeObjectState(this, System.Data.Entity.EntityState.Modified);
                }
                else if (ut != null)
                {
                    this.UserTLA = ut;
                    this.Passwd = User.EncryptPassword(newPassword, ut.Value);
                    context.Users.Attach(this);
                    context.ObjectStateManager.ChangeObjectState(this, System.Data.Entity.EntityState.Modified);
                }

                // One SaveChanges writes the password log row, any new salt row and the user
                // update together.
                context.SaveChanges();
            }
        }
    }
}
