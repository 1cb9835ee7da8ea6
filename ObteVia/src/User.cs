/*
 * Maps the dbo.Users table to a LINQ to SQL entity and adds account logic to it: creating users
 * with their own salt, local or domain authentication, password changes, lockout counting and role
 * membership. A stored password is the Base64 SHA-256 hash of the password followed by the salt in
 * the linked UserTLA row, so CreateUser, Authenticate, ChangePassword and CheckPasswordIsPrevious
 * must all hash through EncryptPassword with that salt. GetUser, Authenticate and
 * MatchLocalUserFromDirectoryService return users still attached to the context that loaded them,
 * through the DataContext field, and Save and the three-argument AddRole submit through it.
 * Authenticate writes a success or failure log row unless the directory check throws, and
 * IsAccountLock counts the failure rows. The mapping region keeps key fields and association
 * references in step and raises the change events the context tracks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Web.Security;
using System.DirectoryServices.AccountManagement;

namespace ObteVia
{
    [Table(Name = "dbo.Users")]
    public class User : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Context that loaded this user, set by GetUser, Authenticate and
        /// MatchLocalUserFromDirectoryService. It has no Column attribute, so it is never
        /// persisted. It stays null for a user built with new; Save then attaches the user to a
        /// fresh context, while the three-argument AddRole calls through it and needs it set.
        /// </summary>
        public ObteViaDBDataContext DataContext;

        /// <summary>
        /// One shared args object with an empty property name is passed on every PropertyChanging,
        /// so listeners learn only that this entity is about to change, not which member.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Backing fields named as Storage in the Column attributes below; LINQ to SQL writes them
        /// directly when it materializes a row, so the setters and their events do not run on load.
        /// </summary>
        private int _UserID;
        private string _UserName;
        private string _Passwd;
        private int? _SID;
        private string _FirstName;
        private string _LastName;
        private string _MiddleName;
        private string _Title;
        private string _Email;
        private string _Phone;
        private string _Pager;
        private int? _Privilege;
        private int _UserTypeID;
        private DateTime? _LastPasswordChanged;
        private bool _MustChangePassword;
        private DateTime? _Expiration;
        private string _VerifyCode;
        private string _IPScope;
        private string _LastIP;
        private DateTime? _LastLogin;
        private int? _ModifiedBy;
        private DateTime _LastModified;
        private int _StatusID;
        /// <summary>
        /// The EntitySets hold child rows and get attach/detach callbacks in the constructor; the
        /// EntityRefs hold parent rows and report HasLoadedOrAssignedValue false until loaded or
        /// assigned.
        /// </summary>
        private EntitySet<LogChange> _LogChanges;
        private EntitySet<LogPassword> _LogPasswords;
        private EntitySet<User_Role> _User_Roles;
        private EntitySet<LogAuthentication> _LogAuthentications;
        private EntityRef<UserTypesCode> _UserTypesCode;
        private EntityRef<UserTLA> _UserTLA;

        #region Static Methods
        /// <summary>
        /// Works only if the membership provider keeps a User instance as ProviderUserKey; any
        /// other key type makes the as-cast return null.
        /// </summary>
        public static User GetLoginUser()
        {
            return Membership.GetUser().ProviderUserKey as User;
        }

        /// <summary>
        /// Inserts a salt row and a user row in one submit and returns the user reloaded from a new
        /// context. The caller supplies modifierID for the audit fields of both rows.
        /// </summary>
        public static User CreateUser(
            string username,
            string password,
            string lastName,
            string firstName,
            int userTypeID,
            int modifierID
            )
        {
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                // Each new user gets its own UserTLA row whose Value is a fresh salt from
                // GenerateSalt, with StatusID 1 like the user row.
                UserTLA tla = new UserTLA
                {
                    LastModified = DateTime.Now,
                    ModifiedBy = modifierID,
                    StatusID = 1,
                    Value = GenerateSalt()
                };
                db.UserTLAs.InsertOnSubmit(tla);

                // UserTLA is set before Passwd because the hash needs tla.Value; the UserTLA
                // setter also adds this user to tla.Users and copies tla.ID into SID.
                User user = new User
                {
                    UserName = username,
                    UserTLA = tla,
                    Passwd = EncryptPassword(password, tla.Value),
                    LastName = lastName,
                    FirstName = firstName,
                    UserTypeID = userTypeID,
                    LastModified = DateTime.Now,
                    ModifiedBy = modifierID,
                    StatusID = 1
                };
                db.Users.InsertOnSubmit(user);

                // One SubmitChanges sends both inserts; LINQ to SQL inserts the UserTLA first and
                // fills the user's SID from the association, and AutoSync.OnInsert copies the
                // generated identity back into UserID.
                db.SubmitChanges();
                // The context here is disposed when the using block ends, so the user is read
                // again through GetUser, which returns it attached to a context that stays open.
                return GetUser(user.UserID);
            }
        }

        /// <summary>
        /// Stamps the audit fields, then writes every column of this user. A loaded user goes
        /// through its own context; a detached one is attached to a new context as modified.
        /// </summary>
        public void Save(int modifierID)
        {
            LastModified = DateTime.Now;
            ModifiedBy = modifierID;
            if (DataContext != null) { DataContext.SubmitChanges(); return; } // a user from GetUser or Authenticate is tracked by its own context
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                // Attaching as modified without original values works because every column here is
                // mapped with UpdateCheck.Never, so the UPDATE filters only on the primary key
                // UserID.
                db.Users.Attach(this, true);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The name is compared in SQL, so whether case matters depends on the column's collation.
        /// </summary>
        public static bool ExistsAccount(string userName)
        {
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                return db.Users.Any(o => o.UserName == userName);
            }
        }

        /// <summary>
        /// Looks the account up in the given domain by SAM account name and returns the matching
        /// local user, creating or renaming it as needed. Returns null if the account is missing,
        /// disabled, of unknown enabled state or locked out.
        /// </summary>
        public static User MatchLocalUserFromDirectoryService(string domainName, string userName)
        {
            using (PrincipalContext p = new PrincipalContext(ContextType.Domain, domainName))
            {
                UserPrincipal u = UserPrincipal.FindByIdentity(p, IdentityType.SamAccountName, userName);
                if (u != null)
                {
                    // A null Enabled is treated the same as false.
                    if (u.Enabled == false || u.Enabled == null) return null;
                    if (u.IsAccountLockedOut()) return null;

                    // This context is not disposed here because it is handed to the caller through
                    // DataContext below.
                    ObteViaDBDataContext db = new ObteViaDBDataContext();
                    User user = db.Users.FirstOrDefault(o => o.UserName == userName);

                    // A new local user gets UserTypeID 2, ModifiedBy 0 and StatusID 1, with no
                    // UserTLA or Passwd, so the local-password path of Authenticate rejects it.
                    if (user == null)
                    {
                        user = new User();
                        user.UserName = userName;
                        user.UserTypeID = 2;
                        user.ModifiedBy = 0;
                        user.LastModified = DateTime.Now;
                        user.StatusID = 1;
                        // The directory's Name value is copied into both FirstName and LastName.
                        user.LastName = u.Name;
                        user.FirstName = u.Name;

                        db.Users.InsertOnSubmit(user);
                    }
                    // For a user just created this test is false; for an existing one whose
                    // directory Name changed, both names are overwritten and the change is stamped
                    // with modifier 0.
                    if (user.LastName != u.Name || user.FirstName != u.Name)
                    {
                        user.LastName = u.Name;
                        user.FirstName = u.Name;
                        user.ModifiedBy = 0;
                        user.LastModified = DateTime.Now;
                    }
                    // One submit covers either the insert or the rename; when nothing changed,
                    // nothing is sent.
                    db.SubmitChanges();
                    user.DataContext = db;

                    return user;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Checks credentials against the domain or against the local hash, depending on the
        /// application's settings, then logs the outcome. Returns the user attached to a live
        /// context, or null when the checks fail.
        /// </summary>
        public static User Authenticate(
            Guid applicationGUID,
            string userName,
            string password,
            string ipAddress
            )
        {
            User user = null;
            ApplicationCode application = ApplicationCode.GetApplication(applicationGUID);

            // This context is used only on the local path; the directory path gets its context
            // from MatchLocalUserFromDirectoryService.
            ObteViaDBDataContext db = new ObteViaDBDataContext();

            if (application.UseDirectoryService)
            {
                using (PrincipalContext p = new PrincipalContext(ContextType.Domain, application.DirectoryServiceCode.Domain))
                {
                    // The domain validates the password; only after that is the local user
                    // matched, so a rejected password never creates or renames a local row.
                    if (p.ValidateCredentials(userName, password))
                    {
                        user = MatchLocalUserFromDirectoryService(
                            application.DirectoryServiceCode.Domain, userName);
                    }
                    else
                        throw new Exception("Directory Service Failed Authentication");
                }
            }
            else
            {
                // Local path: look the user up by exact name and keep the context on it so later
                // lazy loads and Save work.
                user = db.Users.FirstOrDefault(o => o.UserName == userName);

                if (user != null)
                {
                    user.DataContext = db;
                    // The supplied password is hashed with the stored salt and compared with
                    // Passwd; a user with no UserTLA row is always rejected here.
                    if (user.UserTLA == null || EncryptPassword(password, user.UserTLA.Value) != user.Passwd)
                    {
                        user = null;
                    }
                }
            }

            // A null user here covers an unknown name, a wrong local password and a directory
            // account that was not matched; the failure row keeps the name as typed.
            if (user == null)
                User.LogUnsuccessfulAuthentication(application.ApplicationGUID, userName, ipAddress);
            else
                user.LogSuccessfulAuthentication(application.ApplicationGUID, ipAddress);

            return user;
        }

        /// <summary>
        /// The context is left open and attached so that User_Roles and UserTLA can still lazy-load
        /// and Save can submit through it. Returns null when no row has that ID.
        /// </summary>
        public static User GetUser(int userID)
        {
            ObteViaDBDataContext db = new ObteViaDBDataContext();
            User user = db.Users.FirstOrDefault(o => o.UserID == userID);
            if (user != null) user.DataContext = db;
            return user;
        }

        /// <summary>
        /// Same as the ID overload, matched on the exact user name.
        /// </summary>
        public static User GetUser(string userName)
        {
            ObteViaDBDataContext db = new ObteViaDBDataContext();
            User user = db.Users.FirstOrDefault(o => o.UserName == userName);
            if (user != null) user.DataContext = db;
            return user;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Writes through its own short-lived context, so the log row is committed even while the
        /// user's own context has pending changes. UserID must already be set, so the user must
        /// have been saved.
        /// </summary>
        private void LogSuccessfulAuthentication(Guid applicationGUID, string ipAddress)
        {
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                // Log Authentication
                LogAuthentication la = new LogAuthentication();
                la.ApplicationGUID = applicationGUID;
                la.UserID = this.UserID;
                la.IPAddress = ipAddress;
                la.LastModified = DateTime.Now;

                db.LogAuthentications.InsertOnSubmit(la);
                db.SubmitChanges();
            }
        }

        private static void LogUnsuccessfulAuthentication(Guid applicationGUID, string userName, string ipAddress)
        {
            string username = userName;
            // At most the first 12 characters are logged: "abcdefghijklmnop" (16 characters) is
            // stored as "abcdefghijkl". userName must not be null.
            if (username.Length > 12) username = username.Substring(0, 12);

            // A separate context, as in the success log, so the row is committed on its own.
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                // Log Authentication
                LogFailedAuthentication la = new LogFailedAuthentication();
                la.ApplicationGUID = applicationGUID;
                la.UserName = username;
                la.IPAddress = ipAddress;
                la.LastModified = DateTime.Now;

                db.LogFailedAuthentications.InsertOnSubmit(la);
                db.SubmitChanges();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Validates strength and, when history is enforced, reuse, then re-hashes with the user's
        /// existing salt and writes only Passwd. Throws PasswordStrengthException or
        /// PasswordIsPreviousException before anything is written.
        /// </summary>
        public void ChangePassword(string newPassword)
        {
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                if (!User.CheckPasswordStrength(newPassword))
                    throw new PasswordStrengthException();

                // Check previous password (if logged)
                if (ApplicationCode.Security.EnforcePasswordHistory.HasValue)
                {
                    if (CheckPasswordIsPrevious(newPassword))
                        throw new PasswordIsPreviousException();
                }

                // Change Password
                if (this.UserTLA != null && this.UserTLA.Value != null)
                    this.Passwd = User.EncryptPassword(newPassword, this.UserTLA.Value);

                // First throws InvalidOperationException if the row no longer exists.
                db.Users.First(o => o.UserID == this.UserID).Passwd = this.Passwd; // this user is not tracked by db
                db.SubmitChanges();
            }
        }

        public bool NeedPasswordChange()
        {
            return MustChangePassword;
        }

        /// <summary>
        /// Counts failed-authentication rows for username logged after that user's LastLogin and
        /// compares the count with the application's limit; the instance's own fields are not used.
        /// </summary>
        public bool IsAccountLock(Guid applicationGuid, string username)
        {
            ApplicationCode application = ApplicationCode.GetApplication(applicationGuid);

            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                // FirstOrDefault yields null both when no user has that name and when LastLogin is
                // null.
                DateTime? lastlogin = db.Users.Where(o => o.UserName == username).Select(o => o.LastLogin).FirstOrDefault();
                // With no last login, this fixed early date is the lower bound, so every failure
                // row for the name is counted.
                if (lastlogin == null) lastlogin = new DateTime(2000, 1, 1);

                // Example: LastLogin at 09:00 and failures logged at 08:55, 09:10 and 09:20 give a
                // count of 2.
                int loginCount = db.LogFailedAuthentications.Count(o =>
                        o.UserName == username
                        && o.LastModified > lastlogin.Value
                        );

                // The limit counts as reached at equality: with a limit of 3, three failures since
                // the last login lock the account and two do not.
                if (loginCount >= application.LockAfterFailedAuthentications) return true;

                return false;
            }
        }

        /// <summary>
        /// Only rows with StatusID above 0 count; RemoveRole sets 0, so removed roles are kept as
        /// rows but no longer match. Reading User_Roles lazy-loads it through the user's context.
        /// </summary>
        public bool IsMemberOf(int roleID)
        {
            return User_Roles.Any(o => o.RoleID == roleID && o.StatusID > 0);
        }
        
        /// <summary>
        /// Reuses any existing row for the role, removed or not, so a role never gets two rows; the
        /// change stays in memory until Save or another submit on this user's context.
        /// </summary>
        public void AddRole(int roleID, int modifiedBy)
        {
            User_Role memberRole = User_Roles.FirstOrDefault(o => o.RoleID == roleID);
            if (memberRole == null)
            {
                memberRole = new User_Role { RoleID = roleID };
                // Adding to the EntitySet runs attach_User_Roles, which sets memberRole.User to
                // this user.
                User_Roles.Add(memberRole);
            }
            memberRole.ModifiedBy = modifiedBy;
            memberRole.LastModified = DateTime.Now;
            memberRole.StatusID = 1;
        }

        /// <summary>
        /// Same as the two-argument overload but also sets UserID on a new row and submits at once,
        /// which needs DataContext to be set.
        /// </summary>
        public void AddRole(int roleID, int modifiedBy, int usrId)
        {
            User_Role memberRole = User_Roles.FirstOrDefault(x => x.RoleID == roleID);
            if (memberRole == null)
            {
                memberRole = new User_Role { RoleID = roleID, UserID = usrId };
                User_Roles.Add(memberRole);
            }
            memberRole.ModifiedBy = modifiedBy;
            memberRole.LastModified = DateTime.Now;
            memberRole.StatusID = 1;
            this.DataContext.SubmitChanges();
        }

        /// <summary>
        /// Removal is a status change to 0, not a delete; nothing happens when the user has no row
        /// for the role, and nothing is submitted here.
        /// </summary>
        public void RemoveRole(int roleID, int modifierID)
        {
            User_Role memberRole = User_Roles.FirstOrDefault(o => o.RoleID == roleID);
            if (memberRole != null)
            {
                memberRole.StatusID = 0;
                memberRole.LastModified = DateTime.Now;
                memberRole.ModifiedBy = modifierID;
            }
        }

        /// <summary>
        /// Hashes the candidate with the user's current salt and looks for an equal hash among this
        /// user's LogPasswords rows. A user with no UserTLA row always gets false.
        /// </summary>
        public bool CheckPasswordIsPrevious(string password)
        {
            using (ObteViaDBDataContext db = new ObteViaDBDataContext())
            {
                if (this.UserTLA != null)
                    return db.LogPasswords.Any(o =>
                        o.UserID == this.UserID
                        && o.Password == EncryptPassword(password, this.UserTLA.Value));
                else
                    return false;
            }
        }
        #endregion

        #region Static Public Methods
        /// <summary>
        /// True when the configured PasswordRequirement pattern matches anywhere in the password,
        /// so the whole password is checked only if the pattern is anchored. A null password makes
        /// Regex.Match throw.
        /// </summary>
        public static bool CheckPasswordStrength(string password)
        {
            if (Regex.Match(password, ApplicationCode.Security.PasswordRequirement).Success) return true; else return false;
        }

        /// <summary>
        /// Appends the salt to the password, takes the ASCII bytes, hashes them with SHA-256 and
        /// Base64-encodes the 32-byte digest into 44 characters. The same password and salt always
        /// give the same string, which is what Authenticate and CheckPasswordIsPrevious compare.
        /// </summary>
        public static string EncryptPassword(string password, string salt)
        {
            HashAlgorithm hash = new SHA256Managed();
            string encryptedPwd = Convert.ToBase64String(hash.ComputeHash(
                Encoding.ASCII.GetBytes(password + salt)));

            // Caps the result at 50 characters, the width of the Passwd column.
            if (encryptedPwd.Length > 50) encryptedPwd = encryptedPwd.Substring(0, 50);
            return encryptedPwd;
        }

        public static string GenerateSalt()
        {
            // Ten characters, at least two of them non-alphanumeric, as generated by the
            // membership API.
            return Membership.GeneratePassword(10, 2);
        }
        #endregion

        #region Mapping
        /// <summary>
        /// Wires each child collection to its attach/detach callbacks so that adding or removing a
        /// child also sets or clears the child's User reference.
        /// </summary>
        public User()
        {
            _LogChanges = new EntitySet<LogChange>(new Action<LogChange>(attach_LogChanges), new Action<LogChange>(detach_LogChanges));
            _LogPasswords = new EntitySet<LogPassword>(new Action<LogPassword>(attach_LogPasswords), new Action<LogPassword>(detach_LogPasswords));
            _User_Roles = new EntitySet<User_Role>(new Action<User_Role>(attach_User_Roles), new Action<User_Role>(detach_User_Roles));
            _LogAuthentications = new EntitySet<LogAuthentication>(new Action<LogAuthentication>(attach_LogAuthentications), new Action<LogAuthentication>(detach_LogAuthentications));
            _UserTypesCode = default(EntityRef<UserTypesCode>);
            _UserTLA = default(EntityRef<UserTLA>);
        }

        /// <summary>
        /// Database identity column and primary key; AutoSync.OnInsert copies the generated value
        /// back after insert. Each column setter below returns early when the value is unchanged
        /// and otherwise raises PropertyChanging before the write and PropertyChanged after it,
        /// which is how the context notices edits.
        /// </summary>
        [Column(Storage = "_UserID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
        public int UserID
        {
            get { return _UserID; }
            set
            {
                if (_UserID != value)
                {
                    SendPropertyChanging();
                    _UserID = value;
                    SendPropertyChanged("UserID");
                }
            }
        }

        [Column(Storage = "_UserName", DbType = "VarChar(16) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (_UserName != value)
                {
                    SendPropertyChanging();
                    _UserName = value;
                    SendPropertyChanged("UserName");
                }
            }
        }

        [Column(Storage = "_Passwd", DbType = "VarChar(50)", UpdateCheck = UpdateCheck.Never)]
        public string Passwd
        {
            get { return _Passwd; }
            set
            {
                if (_Passwd != value)
                {
                    SendPropertyChanging();
                    _Passwd = value;
                    SendPropertyChanged("Passwd");
                }
            }
        }

        /// <summary>
        /// Throws ForeignKeyReferenceAlreadyHasValueException once UserTLA has been loaded or
        /// assigned; after that the link must be changed through the UserTLA property, which writes
        /// _SID directly.
        /// </summary>
        [Column(Storage = "_SID", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
        public int? SID
        {
            get { return _SID; }
            set
            {
                if (_SID != value)
                {
                    if (_UserTLA.HasLoadedOrAssignedValue)
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    SendPropertyChanging();
                    _SID = value;
                    SendPropertyChanged("SID");
                }
            }
        }

        [Column(Storage = "_FirstName", DbType = "VarChar(25) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                if (_FirstName != value)
                {
                    SendPropertyChanging();
                    _FirstName = value;
                    SendPropertyChanged("FirstName");
                }
            }
        }

        [Column(Storage = "_LastName", DbType = "VarChar(25) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string LastName
        {
            get { return _LastName; }
            set
            {
                if (_LastName != value)
                {
                    SendPropertyChanging();
                    _LastName = value;
                    SendPropertyChanged("LastName");
                }
            }
        }

        [Column(Storage = "_MiddleName", DbType = "VarChar(25)", UpdateCheck = UpdateCheck.Never)]
        public string MiddleName
        {
            get { return _MiddleName; }
            set
            {
                if (_MiddleName != value)
                {
                    SendPropertyChanging();
                    _MiddleName = value;
                    SendPropertyChanged("MiddleName");
                }
            }
        }

        [Column(Storage = "_Title", DbType = "VarChar(10)", UpdateCheck = UpdateCheck.Never)]
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    SendPropertyChanging();
                    _Title = value;
                    SendPropertyChanged("Title");
                }
            }
        }

        [Column(Storage = "_Email", DbType = "VarChar(50)", UpdateCheck = UpdateCheck.Never)]
        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    SendPropertyChanging();
                    _Email = value;
                    SendPropertyChanged("Email");
                }
            }
        }

        [Column(Storage = "_Phone", DbType = "VarChar(18)", UpdateCheck = UpdateCheck.Never)]
        public string Phone
        {
            get { return _Phone; }
            set
            {
                if (_Phone != value)
                {
                    SendPropertyChanging();
                    _Phone = value;
                    SendPropertyChanged("Phone");
                }
            }
        }

        [Column(Storage = "_Pager", DbType = "VarChar(18)", UpdateCheck = UpdateCheck.Never)]
        public string Pager
        {
            get { return _Pager; }
            set
            {
                if (_Pager != value)
                {
                    SendPropertyChanging();
                    _Pager = value;
                    SendPropertyChanged("Pager");
                }
            }
        }

        [Column(Storage = "_Privilege", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
        public int? Privilege
        {
            get { return _Privilege; }
            set
            {
                if (_Privilege != value)
                {
                    SendPropertyChanging();
                    _Privilege = value;
                    SendPropertyChanged("Privilege");
                }
            }
        }

        /// <summary>
        /// Same rule as SID: once UserTypesCode is loaded or assigned, change the type through that
        /// property. A user built with new has not assigned it, so setting UserTypeID directly is
        /// allowed there.
        /// </summary>
        [Column(Storage = "_UserTypeID", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int UserTypeID
        {
            get { return _UserTypeID; }
            set
            {
                if (_UserTypeID != value)
                {
                    if (_UserTypesCode.HasLoadedOrAssignedValue)
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    SendPropertyChanging();
                    _UserTypeID = value;
                    SendPropertyChanged("UserTypeID");
                }
            }
        }

        [Column(Storage = "_LastPasswordChanged", DbType = "DateTime", UpdateCheck = UpdateCheck.Never)]
        public DateTime? LastPasswordChanged
        {
            get { return _LastPasswordChanged; }
            set
            {
                if (_LastPasswordChanged != value)
                {
                    SendPropertyChanging();
                    _LastPasswordChanged = value;
                    SendPropertyChanged("LastPasswordChanged");
                }
            }
        }

        /// <summary>
        /// Read as-is by NeedPasswordChange.
        /// </summary>
        [Column(Storage = "_MustChangePassword", DbType = "Bit NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public bool MustChangePassword
        {
            get { return _MustChangePassword; }
            set
            {
                if (_MustChangePassword != value)
                {
                    SendPropertyChanging();
                    _MustChangePassword = value;
                    SendPropertyChanged("MustChangePassword");
                }
            }
        }

        [Column(Storage = "_Expiration", DbType = "DateTime", UpdateCheck = UpdateCheck.Never)]
        public DateTime? Expiration
        {
            get { return _Expiration; }
            set
            {
                if (_Expiration != value)
                {
                    SendPropertyChanging();
                    _Expiration = value;
                    SendPropertyChanged("Expiration");
                }
            }
        }

        [Column(Storage = "_VerifyCode", DbType = "VarChar(100)", UpdateCheck = UpdateCheck.Never)]
        public string VerifyCode
        {
            get { return _VerifyCode; }
            set
            {
                if (_VerifyCode != value)
                {
                    SendPropertyChanging();
                    _VerifyCode = value;
                    SendPropertyChanged("VerifyCode");
                }
            }
        }

        [Column(Storage = "_IPScope", DbType = "VarChar(62)", UpdateCheck = UpdateCheck.Never)]
        public string IPScope
        {
            get { return _IPScope; }
            set
            {
                if (_IPScope != value)
                {
                    SendPropertyChanging();
                    _IPScope = value;
                    SendPropertyChanged("IPScope");
                }
            }
        }

        [Column(Storage = "_LastIP", DbType = "VarChar(20)", UpdateCheck = UpdateCheck.Never)]
        public string LastIP
        {
            get { return _LastIP; }
            set
            {
                if (_LastIP != value)
                {
                    SendPropertyChanging();
                    _LastIP = value;
                    SendPropertyChanged("LastIP");
                }
            }
        }

        /// <summary>
        /// IsAccountLock counts only failures logged after this time.
        /// </summary>
        [Column(Storage = "_LastLogin", DbType = "DateTime", UpdateCheck = UpdateCheck.Never)]
        public DateTime? LastLogin
        {
            get { return _LastLogin; }
            set
            {
                if (_LastLogin != value)
                {
                    SendPropertyChanging();
                    _LastLogin = value;
                    SendPropertyChanged("LastLogin");
                }
            }
        }

        /// <summary>
        /// Audit field set by Save, CreateUser and the directory sync, which uses 0.
        /// </summary>
        [Column(Storage = "_ModifiedBy", DbType = "Int", UpdateCheck = UpdateCheck.Never)]
        public int? ModifiedBy
        {
            get { return _ModifiedBy; }
            set
            {
                if (_ModifiedBy != value)
                {
                    SendPropertyChanging();
                    _ModifiedBy = value;
                    SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [Column(Storage = "_LastModified", DbType = "DateTime NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public DateTime LastModified
        {
            get { return _LastModified; }
            set
            {
                if (_LastModified != value)
                {
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
                }
            }
        }

        [Column(Storage = "_StatusID", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int StatusID
        {
            get { return _StatusID; }
            set
            {
                if (_StatusID != value)
                {
                    SendPropertyChanging();
                    _StatusID = value;
                    SendPropertyChanged("StatusID");
                }
            }
        }

        /// <summary>
        /// Assigning a collection replaces the set's contents through Assign, which runs the attach
        /// and detach callbacks for the entities added and removed.
        /// </summary>
        [Association(Name = "User_LogChange", Storage = "_LogChanges", ThisKey = "UserID", OtherKey = "UserID")]
        public EntitySet<LogChange> LogChanges
        {
            get { return _LogChanges; }
            set { _LogChanges.Assign(value); }
        }

        [Association(Name = "User_LogPassword", Storage = "_LogPasswords", ThisKey = "UserID", OtherKey = "UserID")]
        public EntitySet<LogPassword> LogPasswords
        {
            get { return _LogPasswords; }
            set { _LogPasswords.Assign(value); }
        }

        [Association(Name = "User_User_Role", Storage = "_User_Roles", ThisKey = "UserID", OtherKey = "UserID")]
        public EntitySet<User_Role> User_Roles
        {
            get { return _User_Roles; }
            set { _User_Roles.Assign(value); }
        }

        [Association(Name = "User_LogAuthentication", Storage = "_LogAuthentications", ThisKey = "UserID", OtherKey = "UserID")]
        public EntitySet<LogAuthentication> LogAuthentications
        {
            get { return _LogAuthentications; }
            set { _LogAuthentications.Assign(value); }
        }

        /// <summary>
        /// Keeps both sides in step: the user leaves the old type's Users and joins the new one's,
        /// and _UserTypeID follows the new key, or becomes 0 when set to null.
        /// </summary>
        [Association(Name = "UserTypesCode_User", Storage = "_UserTypesCode", ThisKey = "UserTypeID", OtherKey = "UserTypeID", IsForeignKey = true)]
        public UserTypesCode UserTypesCode
        {
            get { return _UserTypesCode.Entity; }
            set
            {
                UserTypesCode previousValue = _UserTypesCode.Entity;
                // The HasLoadedOrAssignedValue test lets a first assignment of null still be
                // recorded as assigned.
                if (previousValue != value || !_UserTypesCode.HasLoadedOrAssignedValue)
                {
                    SendPropertyChanging();
                    if (previousValue != null)
                    {
                        _UserTypesCode.Entity = null;
                        previousValue.Users.Remove(this);
                    }
                    _UserTypesCode.Entity = value;
                    if (value != null)
                    {
                        value.Users.Add(this);
                        _UserTypeID = value.UserTypeID;
                    }
                    else
                    {
                        _UserTypeID = default(int);
                    }
                    SendPropertyChanged("UserTypesCode");
                }
            }
        }

        /// <summary>
        /// Same pattern as UserTypesCode, keyed SID to ID; setting null clears _SID to null.
        /// </summary>
        [Association(Name = "UserTLA_User", Storage = "_UserTLA", ThisKey = "SID", OtherKey = "ID", IsForeignKey = true)]
        public UserTLA UserTLA
        {
            get { return _UserTLA.Entity; }
            set
            {
                UserTLA previousValue = _UserTLA.Entity;
                if (previousValue != value || !_UserTLA.HasLoadedOrAssignedValue)
                {
                    SendPropertyChanging();
                    if (previousValue != null)
                    {
                        _UserTLA.Entity = null;
                        previousValue.Users.Remove(this);
                    }
                    _UserTLA.Entity = value;
                    if (value != null)
                    {
                        value.Users.Add(this);
                        _SID = value.ID;
                    }
                    else
                    {
                        _SID = default(int?);
                    }
                    SendPropertyChanged("UserTLA");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before every field change so the context can record the entity's state before the
        /// change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after the field is written, with the property name, for data-binding listeners.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called by the LogChanges set when an entity is added; PropertyChanging is raised on this
        /// user before the child's reference is set.
        /// </summary>
        private void attach_LogChanges(LogChange entity)
        {
            SendPropertyChanging();
            entity.User = this;
        }

        /// <summary>
        /// Called when an entity is removed from LogChanges; clears the child's reference back to
        /// this user.
        /// </summary>
        private void detach_LogChanges(LogChange entity)
        {
            SendPropertyChanging();
            entity.User = null;
        }

        /// <summary>
        /// Same callback pair for LogPasswords.
        /// </summary>
        private void attach_LogPasswords(LogPassword entity)
        {
            SendPropertyChanging();
            entity.User = this;
        }

        private void detach_LogPasswords(LogPassword entity)
        {
            SendPropertyChanging();
            entity.User = null;
        }

        /// <summary>
        /// Same callback pair for User_Roles; AddRole relies on it to set the new row's User.
        /// </summary>
        private void attach_User_Roles(User_Role entity)
        {
            SendPropertyChanging();
            entity.User = this;
        }

        private void detach_User_Roles(User_Role entity)
        {
            SendPropertyChanging();
            entity.User = null;
        }

        /// <summary>
        /// Same callback pair for LogAuthentications.
        /// </summary>
        private void attach_LogAuthentications(LogAuthentication entity)
        {
            SendPropertyChanging();
            entity.User = this;
        }

        private void detach_LogAuthentications(LogAuthentication entity)
        {
            SendPropertyChanging();
            entity.User = null;
        }
        #endregion
    }
}
