/*
 * Maps ten LINQ to SQL tables around users and applications: code tables, link and log rows
 * pointing at a user or application, and a security settings row. Every class raises
 * PropertyChanging before and PropertyChanged after a column or reference change, and these
 * setters skip both events when the value is equal. A foreign-key column may be written directly
 * only until its EntityRef is loaded or assigned; after that, the reference property moves the row
 * between parent collections and copies the parent's key. Parent EntitySets use attach and detach
 * callbacks to point each child back at the parent.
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
    /// A directory-service row with a database-generated int key and a domain string. Its
    /// ApplicationCodes set holds the ApplicationCode rows whose DirectoryServiceID equals this
    /// row's key.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DirectoryServiceCodes")]
    public class DirectoryServiceCode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging raise in
        /// this class. A change therefore allocates no event args, and listeners cannot tell from
        /// it which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _DirectoryServiceID;

        private string _Domain;

        /// <summary>
        /// Holds the application codes that refer to this row. The field is set only in the
        /// constructor and is afterwards refilled through Assign rather than replaced.
        /// </summary>
        private EntitySet<ApplicationCode> _ApplicationCodes;

        public DirectoryServiceCode()
        {
            // The callbacks are bound to this instance, so each DirectoryServiceCode owns a
            // separate set that rewires added children to itself.
            this._ApplicationCodes = new EntitySet<ApplicationCode>(new Action<ApplicationCode>(this.attach_ApplicationCodes), new Action<ApplicationCode>(this.detach_ApplicationCodes));
        }

        /// <summary>
        /// IsDbGenerated with AutoSync.OnInsert means the database assigns the identity and LINQ to
        /// SQL copies it back after insert. A value set here before insert is not the one stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DirectoryServiceID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int DirectoryServiceID
        {
            get
            {
                return this._DirectoryServiceID;
            }
            set
            {
                // Equal values return early, so reassigning the same number raises neither event.
                if ((this._DirectoryServiceID != value))
                {
                    // Changing is raised before the field is written, so a listener such as the
                    // DataContext's change tracker can still see the old value.
                    this.SendPropertyChanging();
                    this._DirectoryServiceID = value;
                    this.SendPropertyChanged("DirectoryServiceID");
                }
            }
        }

        /// <summary>
        /// The column is NOT NULL with CanBeNull=false, but the setter itself does not reject null;
        /// only the database column refuses it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Domain", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
        public string Domain
        {
            get
            {
                return this._Domain;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string from another
                // source is skipped like the same instance.
                if ((this._Domain != value))
                {
                    this.SendPropertyChanging();
                    this._Domain = value;
                    this.SendPropertyChanged("Domain");
                }
            }
        }

        /// <summary>
        /// ThisKey DirectoryServiceID pairs with each ApplicationCode's DirectoryServiceID.
        /// IsForeignKey is absent, which marks this side as the parent.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="DirectoryServiceCode_ApplicationCode", Storage="_ApplicationCodes", ThisKey="DirectoryServiceID", OtherKey="DirectoryServiceID")]
        public EntitySet<ApplicationCode> ApplicationCodes
        {
            get
            {
                return this._ApplicationCodes;
            }
            set
            {
                // Assign replaces the set's contents instead of swapping in another EntitySet, so
                // the callbacks wired in the constructor stay in place for the entities added and
                // removed.
                this._ApplicationCodes.Assign(value);
            }
        }

        /// <summary>
        /// When the row is attached to a DataContext, LINQ to SQL subscribes to this event for
        /// INotifyPropertyChanging entities. It is raised only through SendPropertyChanging.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual so a subclass can change how notifications go out. Each setter
        /// here, and each collection callback, calls it before writing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike PropertyChanging, this event gets a new args object carrying the property name,
        /// so listeners learn which member changed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The EntitySet runs this when an ApplicationCode is added. It raises PropertyChanging on
        /// this row first, because the set's contents belong to its state, and then points the
        /// child's DirectoryServiceCode at this row.
        /// </summary>
        private void attach_ApplicationCodes(ApplicationCode entity)
        {
            this.SendPropertyChanging();
            entity.DirectoryServiceCode = this;
        }

        /// <summary>
        /// Runs when an ApplicationCode leaves the set. Clearing the child's reference, rather than
        /// pointing it elsewhere, leaves it with no directory service.
        /// </summary>
        private void detach_ApplicationCodes(ApplicationCode entity)
        {
            this.SendPropertyChanging();
            entity.DirectoryServiceCode = null;
        }
    }

    /// <summary>
    /// A log row tied to one user through UserID. Only its identity key and the user link are
    /// mapped.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LogChanges")]
    public class LogChange : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private int _UserID;

        private EntityRef<User> _User;

        public LogChange()
        {
            // default(EntityRef<User>) is an empty, unassigned reference, so the first User
            // assignment passes the setter's HasLoadedOrAssignedValue test even when the value is
            // null.
            this._User = default(EntityRef<User>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// A plain foreign-key column. Once the User reference is in use, the User property below
        /// keeps this key in step.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
        public int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    // Once User has been loaded or assigned, a direct write would let the key
                    // disagree with the reference, so LINQ to SQL's
                    // ForeignKeyReferenceAlreadyHasValueException is thrown and User must be set
                    // instead. On a fresh LogChange, UserID = 5 is accepted.
                    if (this._User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_LogChange", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public User User
        {
            get
            {
                return this._User.Entity;
            }
            set
            {
                User previousValue = this._User.Entity;
                // The setter runs on a real change, or on the first assignment even of an equal
                // value. A second assignment of the same user does nothing.
                if (((previousValue != value)
                            || (this._User.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The entity is nulled before Remove, so a callback from the old user's
                        // collection into this setter finds nothing left to detach.
                        this._User.Entity = null;
                        previousValue.LogChanges.Remove(this);
                    }
                    // The new reference is stored before Add. If the collection's attach step sets
                    // this property again, it meets the same user and returns at the comparison
                    // above.
                    this._User.Entity = value;
                    if ((value != null))
                    {
                        value.LogChanges.Add(this);
                        // Copies the user's key straight into the field, which bypasses the
                        // guarded UserID setter and its exception. For example, a user whose
                        // UserID is 12 leaves _UserID at 12.
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        // Clearing the user resets the NOT NULL int key to 0 rather than null.
                        this._UserID = default(int);
                    }
                    // The changed event names User only, even though _UserID was also rewritten
                    // above without its own event.
                    this.SendPropertyChanged("User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This repeats DirectoryServiceCode's notification pair. Each class has its own static
        /// empty args instance, not one shared across classes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A LogPassword row ties a password value to one user. It is linked like LogChange, through
    /// UserID and an EntityRef to User.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LogPasswords")]
    public class LogPassword : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private int _UserID;

        private string _Password;

        private EntityRef<User> _User;

        public LogPassword()
        {
            // Starts unassigned, so UserID may be written directly on a new row until User is
            // loaded or assigned.
            this._User = default(EntityRef<User>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
        public int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    // Same guard as LogChange: after User is loaded or assigned, the key can
                    // change only through the User property.
                    if (this._User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        /// <summary>
        /// The setter accepts any string. The 50-character limit and the NOT NULL rule come only
        /// from the column definition.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                if ((this._Password != value))
                {
                    this.SendPropertyChanging();
                    this._Password = value;
                    this.SendPropertyChanged("Password");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_LogPassword", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public User User
        {
            get
            {
                return this._User.Entity;
            }
            set
            {
                User previousValue = this._User.Entity;
                if (((previousValue != value)
                            || (this._User.HasLoadedOrAssignedValue == false)))
                {
                    // A single Changing event covers the whole swap: leaving the old user's
                    // LogPasswords, joining the new one and rewriting the key.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._User.Entity = null;
                        previousValue.LogPasswords.Remove(this);
                    }
                    this._User.Entity = value;
                    if ((value != null))
                    {
                        value.LogPasswords.Add(this);
                        // The key is copied straight into the field, so the guarded UserID setter
                        // is not tripped by the reference just assigned.
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(int);
                    }
                    this.SendPropertyChanged("User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A user-type code row whose Users set holds each User with a UserTypeID equal to this row's
    /// key.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserTypesCodes")]
    public class UserTypesCode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _UserTypeID;

        private EntitySet<User> _Users;

        public UserTypesCode()
        {
            this._Users = new EntitySet<User>(new Action<User>(this.attach_Users), new Action<User>(this.detach_Users));
        }

        /// <summary>
        /// This primary key is not IsDbGenerated, so the value set here is the one inserted. Two
        /// rows with the same number collide on insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserTypeID", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int UserTypeID
        {
            get
            {
                return this._UserTypeID;
            }
            set
            {
                if ((this._UserTypeID != value))
                {
                    this.SendPropertyChanging();
                    this._UserTypeID = value;
                    this.SendPropertyChanged("UserTypeID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="UserTypesCode_User", Storage="_Users", ThisKey="UserTypeID", OtherKey="UserTypeID")]
        public EntitySet<User> Users
        {
            get
            {
                return this._Users;
            }
            set
            {
                // Assign refills the set in place. The attach and detach callbacks below keep each
                // user's UserTypesCode reference in step.
                this._Users.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanging on this row, not on the user, and then points the user at this
        /// row. The user's own setter handles the user's side.
        /// </summary>
        private void attach_Users(User entity)
        {
            this.SendPropertyChanging();
            entity.UserTypesCode = this;
        }

        /// <summary>
        /// A user removed from Users loses its UserTypesCode reference entirely instead of moving
        /// to another code.
        /// </summary>
        private void detach_Users(User entity)
        {
            this.SendPropertyChanging();
            entity.UserTypesCode = null;
        }
    }

    /// <summary>
    /// A role belonging to one application, with a generated RoleID and a link to its
    /// ApplicationCode through ApplicationGUID. It carries the same audit columns as UserTLA and
    /// User_Role: ModifiedBy, LastModified and StatusID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserRoleCodes")]
    public class UserRoleCode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _RoleID;

        /// <summary>
        /// Foreign key to ApplicationCode. Once that reference is in use, the ApplicationCode
        /// property is the only path that changes this value.
        /// </summary>
        private System.Guid _ApplicationGUID;

        private string _RoleDesc;

        private string _RoleAbbr;

        private bool _Supervisor;

        private string _DirectoryServiceGroupName;

        private int _ModifiedBy;

        private System.DateTime _LastModified;

        private int _StatusID;

        private EntityRef<ApplicationCode> _ApplicationCode;

        public UserRoleCode()
        {
            // Starts unassigned, so a new role may take its ApplicationGUID directly until
            // ApplicationCode is loaded or assigned.
            this._ApplicationCode = default(EntityRef<ApplicationCode>);
        }

        /// <summary>
        /// Generated identity. Read it only after insert, when AutoSync has copied the database
        /// value back.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int RoleID
        {
            get
            {
                return this._RoleID;
            }
            set
            {
                if ((this._RoleID != value))
                {
                    this.SendPropertyChanging();
                    this._RoleID = value;
                    this.SendPropertyChanged("RoleID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationGUID", DbType="UniqueIdentifier NOT NULL")]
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
                    // Throws once ApplicationCode has been loaded or assigned. Until then, as when
                    // filling in a new role, the GUID may be set directly.
                    if (this._ApplicationCode.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApplicationGUID = value;
                    this.SendPropertyChanged("ApplicationGUID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleDesc", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string RoleDesc
        {
            get
            {
                return this._RoleDesc;
            }
            set
            {
                if ((this._RoleDesc != value))
                {
                    this.SendPropertyChanging();
                    this._RoleDesc = value;
                    this.SendPropertyChanged("RoleDesc");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleAbbr", DbType="VarChar(10)")]
        public string RoleAbbr
        {
            get
            {
                return this._RoleAbbr;
            }
            set
            {
                if ((this._RoleAbbr != value))
                {
                    this.SendPropertyChanging();
                    this._RoleAbbr = value;
                    this.SendPropertyChanged("RoleAbbr");
                }
            }
        }

        /// <summary>
        /// Bit NOT NULL maps to a plain bool, so a new role starts as false unless it is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Supervisor", DbType="Bit NOT NULL")]
        public bool Supervisor
        {
            get
            {
                return this._Supervisor;
            }
            set
            {
                if ((this._Supervisor != value))
                {
                    this.SendPropertyChanging();
                    this._Supervisor = value;
                    this.SendPropertyChanged("Supervisor");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DirectoryServiceGroupName", DbType="VarChar(100)")]
        public string DirectoryServiceGroupName
        {
            get
            {
                return this._DirectoryServiceGroupName;
            }
            set
            {
                if ((this._DirectoryServiceGroupName != value))
                {
                    this.SendPropertyChanging();
                    this._DirectoryServiceGroupName = value;
                    this.SendPropertyChanged("DirectoryServiceGroupName");
                }
            }
        }

        /// <summary>
        /// ModifiedBy is only an int column with no association mapped for it, so this class checks
        /// nothing about the value.
        /// </summary>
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

        /// <summary>
        /// Nothing fills this in automatically. A new row left unset holds DateTime's default,
        /// which lies outside the SQL DateTime range, so LastModified must be set before insert.
        /// </summary>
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

        /// <summary>
        /// A bare int with no code table mapped for it in this class.
        /// </summary>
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_UserRoleCode", Storage="_ApplicationCode", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID", IsForeignKey=true)]
        public ApplicationCode ApplicationCode
        {
            get
            {
                return this._ApplicationCode.Entity;
            }
            set
            {
                ApplicationCode previousValue = this._ApplicationCode.Entity;
                if (((previousValue != value)
                            || (this._ApplicationCode.HasLoadedOrAssignedValue == false)))
                {
                    // One Changing event covers leaving the old application, joining the new one
                    // and rewriting the key.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ApplicationCode.Entity = null;
                        // Detaches from the previous application's UserRoleCodes after the
                        // reference is cleared. A callback that runs back into this setter then
                        // finds nothing to undo.
                        previousValue.UserRoleCodes.Remove(this);
                    }
                    this._ApplicationCode.Entity = value;
                    if ((value != null))
                    {
                        // Joins the new application's set after the reference is stored. An attach
                        // step that sets ApplicationCode again then meets an equal value and
                        // stops.
                        value.UserRoleCodes.Add(this);
                        // The role takes the application's GUID. Moving a role between
                        // applications rewrites ApplicationGUID without going through its guarded
                        // setter.
                        this._ApplicationGUID = value.ApplicationGUID;
                    }
                    else
                    {
                        // Reset to the Guid default, since the column is NOT NULL.
                        this._ApplicationGUID = default(System.Guid);
                    }
                    this.SendPropertyChanged("ApplicationCode");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A settings row holding a password requirement string and an optional int
    /// EnforcePasswordHistory. It has no associations.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SecuritySettings")]
    public class SecuritySetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private string _PasswordRequirement;

        private System.Nullable<int> _EnforcePasswordHistory;

        /// <summary>
        /// The constructor is empty because, with no associations, there is no EntitySet or
        /// EntityRef to set up.
        /// </summary>
        public SecuritySetting()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Stored as text of up to 250 characters and NOT NULL. This class does not parse or check
        /// it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PasswordRequirement", DbType="VarChar(250) NOT NULL", CanBeNull=false)]
        public string PasswordRequirement
        {
            get
            {
                return this._PasswordRequirement;
            }
            set
            {
                if ((this._PasswordRequirement != value))
                {
                    this.SendPropertyChanging();
                    this._PasswordRequirement = value;
                    this.SendPropertyChanged("PasswordRequirement");
                }
            }
        }

        /// <summary>
        /// Nullable both here and in the column, so a NULL in the table reads back as null rather
        /// than 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnforcePasswordHistory", DbType="Int")]
        public System.Nullable<int> EnforcePasswordHistory
        {
            get
            {
                return this._EnforcePasswordHistory;
            }
            set
            {
                // Nullable comparison treats null and null as equal and skips the events, while
                // null and 0 count as a change.
                if ((this._EnforcePasswordHistory != value))
                {
                    this.SendPropertyChanging();
                    this._EnforcePasswordHistory = value;
                    this.SendPropertyChanged("EnforcePasswordHistory");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A row with a Value string and audit columns. Its Users set holds the users whose SID equals
    /// this row's ID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserTLAs")]
    public class UserTLA : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private string _Value;

        private int _ModifiedBy;

        private System.DateTime _LastModified;

        private int _StatusID;

        private EntitySet<User> _Users;

        public UserTLA()
        {
            // As in UserTypesCode, the set is built with callbacks bound to this row, so each
            // added user points back here.
            this._Users = new EntitySet<User>(new Action<User>(this.attach_Users), new Action<User>(this.detach_Users));
        }

        /// <summary>
        /// Generated identity that Users rows refer to through their SID. A new UserTLA has no
        /// usable key value until it is inserted and AutoSync copies the identity back.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Value", DbType="VarChar(50)")]
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if ((this._Value != value))
                {
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Like RoleCode's audit columns, ModifiedBy, LastModified and StatusID here are plain
        /// columns with no link or default. The caller sets all three.
        /// </summary>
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
        /// The key names differ on each side: ThisKey ID on this row pairs with OtherKey SID on
        /// User, so a hand-written join between the two must use SID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="UserTLA_User", Storage="_Users", ThisKey="ID", OtherKey="SID")]
        public EntitySet<User> Users
        {
            get
            {
                return this._Users;
            }
            set
            {
                // Replaces the set's contents in place, so the callbacks below run for each user
                // added or removed.
                this._Users.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises this row's PropertyChanging first, even though none of its own columns change,
        /// and then points the user's UserTLA at this row.
        /// </summary>
        private void attach_Users(User entity)
        {
            this.SendPropertyChanging();
            entity.UserTLA = this;
        }

        /// <summary>
        /// Detaching clears the user's UserTLA reference rather than leaving it pointed at this
        /// row.
        /// </summary>
        private void detach_Users(User entity)
        {
            this.SendPropertyChanging();
            entity.UserTLA = null;
        }
    }

    /// <summary>
    /// Links one user to one role by UserID and RoleID, with audit columns. Only the user side is
    /// mapped as an association.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.User_Roles")]
    public class User_Role : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private int _UserID;

        /// <summary>
        /// RoleID is plain: no reference to UserRoleCode is declared, so it has no guard and no
        /// collection to keep in step.
        /// </summary>
        private int _RoleID;

        private int _ModifiedBy;

        private System.DateTime _LastModified;

        private int _StatusID;

        private EntityRef<User> _User;

        public User_Role()
        {
            // Starts unassigned, so UserID may be written directly until User has been loaded or
            // assigned.
            this._User = default(EntityRef<User>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
        public int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    // Same guard as the log rows: after User is loaded or assigned, change the
                    // user through the User property.
                    if (this._User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="Int NOT NULL")]
        public int RoleID
        {
            get
            {
                return this._RoleID;
            }
            set
            {
                // Unlike UserID above, this key has no EntityRef to check, so it can be rewritten
                // at any time without an exception.
                if ((this._RoleID != value))
                {
                    this.SendPropertyChanging();
                    this._RoleID = value;
                    this.SendPropertyChanged("RoleID");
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
                    // The event names LastModified, but no code here updates it when other columns
                    // change.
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_User_Role", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public User User
        {
            get
            {
                return this._User.Entity;
            }
            set
            {
                User previousValue = this._User.Entity;
                if (((previousValue != value)
                            || (this._User.HasLoadedOrAssignedValue == false)))
                {
                    // Changing is raised once before the old user's User_Roles is touched.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._User.Entity = null;
                        // Removes this link from the old user's User_Roles before it joins the new
                        // user's set.
                        previousValue.User_Roles.Remove(this);
                    }
                    this._User.Entity = value;
                    if ((value != null))
                    {
                        // Adding to the new user's set after the reference is stored means a
                        // callback that sets User again meets an equal value and stops.
                        value.User_Roles.Add(this);
                        // For example, assigning a user with UserID 7 sets _UserID to 7 without
                        // raising a separate UserID change.
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(int);
                    }
                    this.SendPropertyChanged("User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Records an authentication for one user against one application, with IP address and time. It
    /// is the only class here with two foreign-key references, and each is guarded and kept in step
    /// on its own.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LogAuthentications")]
    public class LogAuthentication : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private System.Guid _ApplicationGUID;

        private int _UserID;

        private string _IPAddress;

        private System.DateTime _LastModified;

        private EntityRef<ApplicationCode> _ApplicationCode;

        private EntityRef<User> _User;

        public LogAuthentication()
        {
            // Both references start unassigned, so ApplicationGUID and UserID may each be set
            // directly until their own reference is used.
            this._ApplicationCode = default(EntityRef<ApplicationCode>);
            this._User = default(EntityRef<User>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationGUID", DbType="UniqueIdentifier NOT NULL")]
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
                    // This guards only the application key: a loaded User does not stop
                    // ApplicationGUID from changing, and a loaded ApplicationCode does not stop
                    // UserID from changing.
                    if (this._ApplicationCode.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApplicationGUID = value;
                    this.SendPropertyChanged("ApplicationGUID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="Int NOT NULL")]
        public int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    if (this._User.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        /// <summary>
        /// The IP address is kept as up to 50 characters of text, and nothing here checks its form.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPAddress", DbType="VarChar(50)")]
        public string IPAddress
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                if ((this._IPAddress != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddress = value;
                    this.SendPropertyChanged("IPAddress");
                }
            }
        }

        /// <summary>
        /// The time of the logged event, as the caller sets it. Nothing in this class fills it in,
        /// and the SQL DateTime range applies as for the other LastModified columns.
        /// </summary>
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_LogAuthentication", Storage="_ApplicationCode", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID", IsForeignKey=true)]
        public ApplicationCode ApplicationCode
        {
            get
            {
                return this._ApplicationCode.Entity;
            }
            set
            {
                ApplicationCode previousValue = this._ApplicationCode.Entity;
                if (((previousValue != value)
                            || (this._ApplicationCode.HasLoadedOrAssignedValue == false)))
                {
                    // Changing the application leaves the User reference, UserID and the user's
                    // collection untouched.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ApplicationCode.Entity = null;
                        previousValue.LogAuthentications.Remove(this);
                    }
                    this._ApplicationCode.Entity = value;
                    if ((value != null))
                    {
                        value.LogAuthentications.Add(this);
                        this._ApplicationGUID = value.ApplicationGUID;
                    }
                    else
                    {
                        this._ApplicationGUID = default(System.Guid);
                    }
                    this.SendPropertyChanged("ApplicationCode");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_LogAuthentication", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
        public User User
        {
            get
            {
                return this._User.Entity;
            }
            set
            {
                User previousValue = this._User.Entity;
                if (((previousValue != value)
                            || (this._User.HasLoadedOrAssignedValue == false)))
                {
                    // Same steps as the ApplicationCode setter above, applied to User and the
                    // user's LogAuthentications.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._User.Entity = null;
                        previousValue.LogAuthentications.Remove(this);
                    }
                    this._User.Entity = value;
                    if ((value != null))
                    {
                        value.LogAuthentications.Add(this);
                        // This key copy pairs with the guard in UserID: after a user is assigned
                        // here, UserID can change only through User.
                        this._UserID = value.UserID;
                    }
                    else
                    {
                        this._UserID = default(int);
                    }
                    this.SendPropertyChanged("User");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Records a failed authentication by user name and application. With no User association, the
    /// name need not match any user row.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LogFailedAuthentications")]
    public class LogFailedAuthentication : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private System.Guid _ApplicationGUID;

        private string _UserName;

        private string _IPAddress;

        private System.DateTime _LastModified;

        private EntityRef<ApplicationCode> _ApplicationCode;

        public LogFailedAuthentication()
        {
            // Only the application reference needs setting up, since the user is identified by
            // name alone.
            this._ApplicationCode = default(EntityRef<ApplicationCode>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationGUID", DbType="UniqueIdentifier NOT NULL")]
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
                    // Throws once ApplicationCode has been loaded or assigned, as in
                    // LogAuthentication.
                    if (this._ApplicationCode.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ApplicationGUID = value;
                    this.SendPropertyChanged("ApplicationGUID");
                }
            }
        }

        /// <summary>
        /// NOT NULL and capped at 12 characters in the column. The setter enforces neither the
        /// limit nor the NOT NULL rule.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="VarChar(12) NOT NULL", CanBeNull=false)]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPAddress", DbType="VarChar(50)")]
        public string IPAddress
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                if ((this._IPAddress != value))
                {
                    this.SendPropertyChanging();
                    this._IPAddress = value;
                    this.SendPropertyChanged("IPAddress");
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

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ApplicationCode_LogFailedAuthentication", Storage="_ApplicationCode", ThisKey="ApplicationGUID", OtherKey="ApplicationGUID", IsForeignKey=true)]
        public ApplicationCode ApplicationCode
        {
            get
            {
                return this._ApplicationCode.Entity;
            }
            set
            {
                ApplicationCode previousValue = this._ApplicationCode.Entity;
                if (((previousValue != value)
                            || (this._ApplicationCode.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ApplicationCode.Entity = null;
                        previousValue.LogFailedAuthentications.Remove(this);
                    }
                    this._ApplicationCode.Entity = value;
                    if ((value != null))
                    {
                        value.LogFailedAuthentications.Add(this);
                        // Copies the application's key. Clearing the application instead resets
                        // the key to the Guid default.
                        this._ApplicationGUID = value.ApplicationGUID;
                    }
                    else
                    {
                        this._ApplicationGUID = default(System.Guid);
                    }
                    this.SendPropertyChanged("ApplicationCode");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// As in every class in this file, the changing event uses the shared empty args, so
        /// handlers learn only that some property of this row is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
