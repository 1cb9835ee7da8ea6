/*
 * Maps the ObteVia database for LINQ to SQL. The data context exposes one Table property per
 * mapped entity, and ApplicationCode maps rows of dbo.ApplicationCodes through its column
 * properties and its links to role, authentication-log and directory-service rows. Each
 * ApplicationCode helper opens its own short-lived context and disposes it before returning, so
 * the entities it hands back are detached and relations not loaded by then can't be fetched later.
 * Property setters raise PropertyChanging before each real change and PropertyChanged after it,
 * which is how a tracking context learns of edits before SubmitChanges. The context also holds
 * static helpers that run AES over byte arrays with a key hashed from a password.
 */
namespace ObteVia
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

	/// <summary>
	/// Data context for the database named ObteVia; every constructor passes either the shared
	/// static mapping source or one supplied by the caller.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="ObteVia")]
	public class ObteViaDBDataContext : System.Data.Linq.DataContext
	{
        /// <summary>
        /// Runs only from the parameterless constructor and replaces the settings-file connection
        /// string with the ObteViaConnectionString entry from the application's configuration file;
        /// if that entry is absent the indexer returns null and the constructor throws
        /// NullReferenceException.
        /// </summary>
        private void OnCreated()
        {
			this.Connection.ConnectionString = global::System.Configuration.ConfigurationManager.ConnectionStrings["ObteViaConnectionString"].ConnectionString;
        }

        #region static members
        /// <summary>
        /// One attribute-based mapping source, built once and reused by every constructor that
        /// doesn't take its own, so the mapping model read from the attributes in this file isn't
        /// rebuilt for each new context.
        /// </summary>
        static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Reverses AESEncrypt, so the same password must be given: both derive the same 32-byte
        /// key by hashing it, which gives AES-256. ECB mode uses no IV, so only the key and the
        /// ciphertext are needed. The input length must be a whole number of 16-byte blocks, and a
        /// wrong password usually surfaces as a CryptographicException from the padding check in
        /// TransformFinalBlock rather than as wrong output.
        /// </summary>
        public static byte[] AESDecrypt(byte[] input, string password)
        {
            var keyBytes = SHA256(password);
            var aes = new System.Security.Cryptography.RijndaelManaged() { Key = keyBytes, Mode = System.Security.Cryptography.CipherMode.ECB, Padding = System.Security.Cryptography.PaddingMode.PKCS7 };
            var decryptor = aes.CreateDecryptor();
            return decryptor.TransformFinalBlock(input, 0, input.Length);
        }//AESDecrypt

        /// <summary>
        /// Hashes the UTF-8 bytes of the string to 32 bytes, which both AES helpers use directly as
        /// the key, so a password of any length maps to a 256-bit key; a null string throws inside
        /// GetBytes.
        /// </summary>
        static byte[] SHA256(string str)
        {
            var hash = new System.Security.Cryptography.SHA256Managed();
            return hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
        }//SHA256

        /// <summary>
        /// Encrypts the whole array in one call with PKCS7 padding, so the output is the input
        /// length rounded up to the next multiple of 16, plus a full extra block when the input is
        /// already a multiple: 5 bytes give 16, and 16 bytes give 32.
        /// </summary>
        static byte[] AESEncrypt(byte[] input, string password)
        {
            var keyBytes = SHA256(password);
            var aes = new System.Security.Cryptography.RijndaelManaged() { Key = keyBytes, Mode = System.Security.Cryptography.CipherMode.ECB, Padding = System.Security.Cryptography.PaddingMode.PKCS7 };
            var encryptor = aes.CreateEncryptor();
            return encryptor.TransformFinalBlock(input, 0, input.Length);
        }//AESEncrypt

        #endregion
        
		/// <summary>
		/// Takes the connection string from the project settings, then OnCreated swaps in the
		/// configuration-file entry; the other constructors keep whatever they are given and don't
		/// call OnCreated.
		/// </summary>
		public ObteViaDBDataContext() : 
				base(global::ObteVia.Properties.Settings.Default.ObteViaConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public ObteViaDBDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ObteViaDBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ObteViaDBDataContext(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public ObteViaDBDataContext(System.Data.IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Each table property asks this context for its Table, so queries built on it run over
		/// this context's connection and the entities they return are tracked by this context.
		/// </summary>
		public System.Data.Linq.Table<ApplicationCode> ApplicationCodes
		{
			get
			{
				return this.GetTable<ApplicationCode>();
			}
		}
		
		public System.Data.Linq.Table<DirectoryServiceCode> DirectoryServiceCodes
		{
			get
			{
				return this.GetTable<DirectoryServiceCode>();
			}
		}
		
		public System.Data.Linq.Table<LogChange> LogChanges
		{
			get
			{
				return this.GetTable<LogChange>();
			}
		}
		
		public System.Data.Linq.Table<LogPassword> LogPasswords
		{
			get
			{
				return this.GetTable<LogPassword>();
			}
		}
		
		public System.Data.Linq.Table<User> Users
		{
			get
			{
				return this.GetTable<User>();
			}
		}
		
		public System.Data.Linq.Table<UserTypesCode> UserTypesCodes
		{
			get
			{
				return this.GetTable<UserTypesCode>();
			}
		}
		
		public System.Data.Linq.Table<UserRoleCode> UserRoleCodes
		{
			get
			{
				return this.GetTable<UserRoleCode>();
			}
		}
		
		public System.Data.Linq.Table<SecuritySetting> SecuritySettings
		{
			get
			{
				return this.GetTable<SecuritySetting>();
			}
		}
		
		public System.Data.Linq.Table<UserTLA> UserTLAs
		{
			get
			{
				return this.GetTable<UserTLA>();
			}
		}
		
		public System.Data.Linq.Table<User_Role> User_Roles
		{
			get
			{
				return this.GetTable<User_Role>();
			}
		}
		
		public System.Data.Linq.Table<LogAuthentication> LogAuthentications
		{
			get
			{
				return this.GetTable<LogAuthentication>();
			}
		}
		
		public System.Data.Linq.Table<LogFailedAuthentication> LogFailedAuthentications
		{
			get
			{
				return this.GetTable<LogFailedAuthentication>();
			}
		}
	}
	
    /// <summary>
    /// Entity for one row of dbo.ApplicationCodes, keyed by ApplicationGUID, carrying
    /// per-application settings and links to its roles, its authentication logs and its directory
    /// service.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ApplicationCodes")]
    public class ApplicationCode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args instance with an empty property name, raised before every change:
        /// listeners learn that something is about to change, not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private System.Guid _ApplicationGUID;

        private string _ApplicationName;

        private string _ApplicationDesc;

        private System.Nullable<int> _DirectoryServiceID;

        private int _DataVersion;

        private System.Nullable<int> _LockAfterFailedAuthentications;

        private System.Nullable<int> _MultipleLogins;

        private System.Nullable<int> _InactivityTimeout;

        private System.Nullable<int> _EmergencyAccess;

        private System.Nullable<int> _FAR;

        private int _ModifiedBy;

        private System.DateTime _LastModified;

        private int _StatusID;

        private EntitySet<UserRoleCode> _UserRoleCodes;

        private EntitySet<LogAuthentication> _LogAuthentications;

        private EntitySet<LogFailedAuthentication> _LogFailedAuthentications;

        private EntityRef<DirectoryServiceCode> _DirectoryServiceCode;

        #region static member
        /// <summary>
        /// Loads the application with the given GUID, or returns null when no row matches. The
        /// context is disposed before the caller sees the result, so only what this query loaded is
        /// usable afterwards.
        /// </summary>
        public static ApplicationCode GetApplication(Guid guid)
        {
            using (var db = new ObteViaDBDataContext())
            {
                // DirectoryServiceCode is read after this context is disposed (User.Authenticate): load it now
                var options = new DataLoadOptions();
                // Load options must be set on the context before it runs any query, because LINQ
                // to SQL throws if they are assigned afterwards.
                options.LoadWith<ApplicationCode>(o => o.DirectoryServiceCode);
                db.LoadOptions = options;
                return (from o in db.ApplicationCodes where o.ApplicationGUID == guid select o).FirstOrDefault();
            }
        }
        #endregion

        #region Func
        /// <summary>
        /// Judged from the DirectoryServiceID key alone, so it answers correctly even when the
        /// DirectoryServiceCode entity wasn't loaded.
        /// </summary>
        public bool UseDirectoryService
        {
            get
            {
                return this.DirectoryServiceID != null;
            }
        }

        /// <summary>
        /// Static, so it is the same for every application: each read opens a new context and
        /// returns the first SecuritySettings row, or null if the table is empty; with several
        /// rows, no ordering decides which one comes back.
        /// </summary>
        public static SecuritySetting Security
        {
            get
            {
                using (var context = new ObteViaDBDataContext())
                    return context.SecuritySettings.FirstOrDefault();
            }
        }
        #endregion

        /// <summary>
        /// Runs a fresh query on every read instead of using the UserRoleCodes association. ToArray
        /// materializes the rows before the context closes, so the returned roles are detached and
        /// reflect the database at the time of the call.
        /// </summary>
        public UserRoleCode[] UserRoles
        {
            get
            {
                using (var context = new ObteViaDBDataContext())
                    return (from o in context.UserRoleCodes where o.ApplicationGUID == this.ApplicationGUID select o).ToArray();
            }
        }

        /// <summary>
        /// Inserts one role for this application in its own context and submits at once. ModifiedBy
        /// and StatusID are written as the fixed value 1, and LastModified as local time. Nothing
        /// here checks for an existing role with the same values, and the new row isn't added to
        /// this instance's UserRoleCodes set, so a set that is already loaded won't show it.
        /// </summary>
        public void CreateRole(string roleDesc
                            , string roleAbbr
                            , bool isSuperviory
                            , string serviceGroupName)
        {
            using (var context = new ObteViaDBDataContext())
            {
                var obj = new UserRoleCode();
                obj.ApplicationGUID = this.ApplicationGUID;
                obj.RoleDesc = roleDesc;
                obj.RoleAbbr = roleAbbr;
                obj.Supervisor = isSuperviory;
                obj.DirectoryServiceGroupName = serviceGroupName;
                obj.ModifiedBy = 1;
                obj.LastModified = DateTime.Now;
                obj.StatusID = 1;
                context.UserRoleCodes.InsertOnSubmit(obj);
                context.SubmitChanges();
            }
        }//CreateRole

        /// <summary>
        /// Each child set gets attach and detach callbacks, so adding or removing an entity also
        /// sets or clears that child's ApplicationCode reference; the parent reference starts
        /// empty, neither loaded nor assigned.
        /// </summary>
        public ApplicationCode()
        {
            this._UserRoleCodes = new EntitySet<UserRoleCode>(new Action<UserRoleCode>(this.attach_UserRoleCodes), new Action<UserRoleCode>(this.detach_UserRoleCodes));
            this._LogAuthentications = new EntitySet<LogAuthentication>(new Action<LogAuthentication>(this.attach_LogAuthentications), new Action<LogAuthentication>(this.detach_LogAuthentications));
            this._LogFailedAuthentications = new EntitySet<LogFailedAuthentication>(new Action<LogFailedAuthentication>(this.attach_LogFailedAuthentications), new Action<LogFailedAuthentication>(this.detach_LogFailedAuthentications));
            this._DirectoryServiceCode = default(EntityRef<DirectoryServiceCode>);
        }

        /// <summary>
        /// Primary key. Like every column setter here, it does nothing when the value is unchanged;
        /// otherwise it raises PropertyChanging before the write, so a tracking context can keep
        /// the original values, and PropertyChanged after it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationGUID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid ApplicationGUID
        {
            get
            {
                return this._ApplicationGUID;
            }
            set
            {
                if ((this._ApplicationGUID != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationGUID = value;
                    this.SendPropertyChanged("ApplicationGUID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string ApplicationName
        {
            get
            {
                return this._ApplicationName;
            }
            set
            {
                if ((this._ApplicationName != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationName = value;
                    this.SendPropertyChanged("ApplicationName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationDesc", DbType="VarChar(250) NOT NULL", CanBeNull=false)]
        public string ApplicationDesc
        {
            get
            {
                return this._ApplicationDesc;
            }
            set
            {
                if ((this._ApplicationDesc != value))
                {
                    this.SendPropertyChanging();
                    this._ApplicationDesc = value;
                    this.SendPropertyChanged("ApplicationDesc");
                }
            }
        }

        /// <summary>
        /// Foreign key to DirectoryServiceCode. Changing it throws once the association has been
        /// loaded or assigned, because the key and the referenced entity would then disagree; the
        /// DirectoryServiceCode setter updates this key itself.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DirectoryServiceID", DbType="Int")]
        public System.Nullable<int> DirectoryServiceID
        {
            get
            {
                return this._DirectoryServiceID;
            }
            set
            {
                if ((this._DirectoryServiceID != value))
                {
                    if (this._DirectoryServiceCode.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._DirectoryServiceID = value;
                    this.SendPropertyChanged("DirectoryServiceID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataVersion", DbType="Int NOT NULL")]
        public int DataVersion
        {
            get
            {
                return this._DataVersion;
            }
            set
            {
                if ((this._DataVersion != value))
                {
                    this.SendPropertyChanging();
                    this._DataVersion = value;
                    this.SendPropertyChanged("DataVersion");
                }
            }
        }

        /// <summary>
        /// In this and the other nullable settings columns, null means the row stores no value for
        /// that setting.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LockAfterFailedAuthentications", DbType="Int")]
        public System.Nullable<int> LockAfterFailedAuthentications
        {
            get
            {
                return this._LockAfterFailedAuthentications;
            }
            set
            {
                if ((this._LockAfterFailedAuthentications != value))
                {
                    this.SendPropertyChanging();
                    this._LockAfterFailedAuthentications = value;
                    this.SendPropertyChanged("LockAfterFailedAuthentications");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MultipleLogins", DbType="Int")]
        public System.Nullable<int> MultipleLogins
        {
            get
            {
                return this._MultipleLogins;
            }
            set
            {
                if ((this._MultipleLogins != value))
                {
                    this.SendPropertyChanging();
                    this._MultipleLogins = value;
                    this.SendPropertyChanged("MultipleLogins");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InactivityTimeout", DbType="Int")]
        public System.Nullable<int> InactivityTimeout
        {
            get
            {
                return this._InactivityTimeout;
            }
            set
            {
                if ((this._InactivityTimeout != value))
                {
                    this.SendPropertyChanging();
                    this._InactivityTimeout = value;
                    this.SendPropertyChanged("InactivityTimeout");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmergencyAccess", DbType="Int")]
        public System.Nullable<int> EmergencyAccess
        {
            get
            {
                return this._EmergencyAccess;
            }
            set
            {
                if ((this._EmergencyAccess != value))
                {
                    this.SendPropertyChanging();
                    this._EmergencyAccess = value;
                    this.SendPropertyChanged("EmergencyAccess");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FAR", DbType="Int")]
        public System.Nullable<int> FAR
        {
            get
            {
                return this._FAR;
            }
            set
            {
                if ((this._FAR != value))
                {
                    this.SendPropertyChanging();
                    this._FAR = value;
                    this.SendPropertyChanged("FAR");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="Int NOT NULL")]
        public int ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                if ((this._ModifiedBy != value))
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastModified", DbType="DateTime NOT NULL")]
        public System.DateTime LastModified
        {
            get
            {
                return this._LastModified;
            }
            set
            {
                if ((this._LastModified != value))
                {
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatusID", DbType="Int NOT NULL")]
        public int StatusID
        {
            get
            {
                return this._StatusID;
            }
            set
            {
                if ((this._StatusID != value))
                {
                    this.SendPropertyChanging();
                    this._StatusID = value;
                    this.SendPropertyChanged("StatusID");
                }
            }
        }

        /// <summary>
        /// Assigning a collection replaces the set's contents through Assign, which runs the detach
        /// callback for entities leaving the set and the attach callback for entities entering it.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_UserRoleCode", Storage="_UserRoleCodes", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID")]
        public EntitySet<UserRoleCode> UserRoleCodes
        {
            get
            {
                return this._UserRoleCodes;
            }
            set
            {
                this._UserRoleCodes.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_LogAuthentication", Storage="_LogAuthentications", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID")]
        public EntitySet<LogAuthentication> LogAuthentications
        {
            get
            {
                return this._LogAuthentications;
            }
            set
            {
                this._LogAuthentications.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_LogFailedAuthentication", Storage="_LogFailedAuthentications", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID")]
        public EntitySet<LogFailedAuthentication> LogFailedAuthentications
        {
            get
            {
                return this._LogFailedAuthentications;
            }
            set
            {
                this._LogFailedAuthentications.Assign(value);
            }
        }

        /// <summary>
        /// Parent reference that keeps both sides and the key in step. The body runs when the value
        /// differs, or when nothing has been loaded or assigned yet, so even a first assignment
        /// equal to the current value marks the reference as assigned. Example: moving from
        /// directory 3 to directory 7 removes this entity from the ApplicationCodes of 3, adds it
        /// to those of 7, and sets _DirectoryServiceID to 7; assigning null sets the key to null,
        /// so UseDirectoryService turns false.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="DirectoryServiceCode_ApplicationCode", Storage="_DirectoryServiceCode", ThisKey="DirectoryServiceID", OtherKey="DirectoryServiceID", IsForeignKey=true)]
        public DirectoryServiceCode DirectoryServiceCode
        {
            get
            {
                return this._DirectoryServiceCode.Entity;
            }
            set
            {
                DirectoryServiceCode previousValue = this._DirectoryServiceCode.Entity;
                if (((previousValue != value)
                            || (this._DirectoryServiceCode.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Cleared before Remove, so that while the old parent's set runs its
                        // detach logic this entity no longer points at that parent.
                        this._DirectoryServiceCode.Entity = null;
                        previousValue.ApplicationCodes.Remove(this);
                    }
                    this._DirectoryServiceCode.Entity = value;
                    if ((value != null))
                    {
                        value.ApplicationCodes.Add(this);
                        // Writes the key field directly, because the DirectoryServiceID setter
                        // would throw now that the association holds an assigned value.
                        this._DirectoryServiceID = value.DirectoryServiceID;
                    }
                    else
                    {
                        this._DirectoryServiceID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("DirectoryServiceCode");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with the shared empty-name args; nothing happens when no handler is subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike SendPropertyChanging, this names the property that changed and allocates new args
        /// on each call.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by the UserRoleCodes set when a role is added: PropertyChanging is raised first
        /// to mark this entity as changing, and then the role's ApplicationCode reference is
        /// pointed at this application.
        /// </summary>
        private void attach_UserRoleCodes(UserRoleCode entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = this;
        }

        /// <summary>
        /// Called when a role leaves the set; it clears that role's reference to this application.
        /// </summary>
        private void detach_UserRoleCodes(UserRoleCode entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = null;
        }

        /// <summary>
        /// Same attach pattern for successful authentication log entries, pointing each added entry
        /// at this application.
        /// </summary>
        private void attach_LogAuthentications(LogAuthentication entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = this;
        }

        private void detach_LogAuthentications(LogAuthentication entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = null;
        }

        /// <summary>
        /// Same attach pattern for failed authentication log entries, pointing each added entry at
        /// this application.
        /// </summary>
        private void attach_LogFailedAuthentications(LogFailedAuthentication entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = this;
        }

        private void detach_LogFailedAuthentications(LogFailedAuthentication entity)
        {
            this.SendPropertyChanging();
            entity.ApplicationCode = null;
        }
    }
}
