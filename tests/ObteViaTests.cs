/*
 * Runs ObteVia's user-account code against the ObteVia database served by the SQL Server process
 * that Services starts. The tests use one application whose GUID and lock-out setting come from
 * the schema script. They cover creation with salted password hashes, lookup by name and ID, and
 * local and directory sign-in with their log rows. They also cover password change and strength
 * checks, roles, saving users loaded by tracked and untracked contexts, and locking after failed
 * attempts. Every test makes fresh, randomly named users, so tests sharing the database do not see
 * each other's rows.
 */
using System;
using System.IO;
using System.Linq;
using ObteVia;
using Xunit;

// ObteVia user accounts (job 13) through the SQL Server stand-in's ObteVia database, whose script
// (ObteVia/ObteVia.sql) holds the application below: local passwords, locked after 3 failures.
public class ObteViaTests
{
    /// <summary>
    /// This must match the ApplicationCode row in ObteVia.sql. GetApplicationReadsItsLockOutSetting
    /// reads it as InterfaceService with a lock-out after 3 failures and no directory service.
    /// </summary>
    static readonly Guid App = new Guid("6b1d3c2e-8f4a-4c59-9e7d-0a5b2f6c1d40");
    /// <summary>
    /// CreateUser accepts this password, unlike "weakpass" in WeakPasswordIsRefused. Every test
    /// user shares it, so any test can sign in.
    /// </summary>
    const string Password = "Secret123";

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. StartSqlServer
    /// returns at once after the first call because it keeps the process it started.
    /// </summary>
    public ObteViaTests() { Services.StartSqlServer(); }

    // Failed sign-ins are logged under the first 12 characters of the name: keep names that short.
    static string NewName() { return "ov" + Guid.NewGuid().ToString("N").Substring(0, 10); }

    /// <summary>
    /// The user is stored at once and returned with its database values, such as UserID and
    /// UserTLA.
    /// </summary>
    static User NewUser() { return User.CreateUser(NewName(), Password, "Doe", "Jane", 1, 1); }

    [Fact]
    public void CreateUserStoresASaltedPassword()
    {
        User user = NewUser();

        // UserID is assigned by the database on insert, so a positive value shows the row was
        // written.
        Assert.True(user.UserID > 0);
        // The stored hash is EncryptPassword of the plain password with UserTLA as its second
        // argument.
        Assert.Equal(User.EncryptPassword(Password, user.UserTLA.Value), user.Passwd);
        // Hashing the same password with an empty second argument gives a different value, so
        // UserTLA affects the stored hash.
        Assert.NotEqual(User.EncryptPassword(Password, ""), user.Passwd);
    }

    [Fact]
    public void ExistsAccountFindsAStoredName()
    {
        Assert.True(User.ExistsAccount(NewUser().UserName));
    }

    [Fact]
    public void GetUserFindsByNameAndById()
    {
        User user = NewUser();

        // Lookup by name and lookup by ID reach the same row.
        Assert.Equal(user.UserID, User.GetUser(user.UserName).UserID);
        Assert.Equal(user.UserName, User.GetUser(user.UserID).UserName);
    }

    [Fact]
    public void AuthenticateLocallyLogsTheSignIn()
    {
        User user = NewUser();

        // A successful local sign-in returns the user. It also writes a LogAuthentications row
        // carrying the application GUID and the caller's IP, which the next lines look for.
        Assert.Equal(user.UserID, User.Authenticate(App, user.UserName, Password, "10.0.0.1").UserID);
        using (var db = new ObteViaDBDataContext())
            Assert.True(db.LogAuthentications.Any(o => o.UserID == user.UserID && o.ApplicationGUID == App && o.IPAddress == "10.0.0.1"));
    }

    [Fact]
    public void AuthenticateThroughTheDirectoryMakesTheLocalUser()
    {
        // Both the domain and the name are random, so lines appended to the directory file by
        // earlier runs cannot match.
        string domain = "dom" + Guid.NewGuid().ToString("N").Substring(0, 8), name = NewName();
        // The directory reads tab-separated lines: domain, name, password, display name and two
        // flags. The last flag is the lock-out flag, as RaltaZoJobTests' AddDirectoryUser passes
        // it.
        File.AppendAllText(Environment.GetEnvironmentVariable("DIRECTORY_USERS_FILE")
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory-users.txt"),
            domain + "\t" + name + "\tDirPass1\tJane Roe\ttrue\tfalse\n");
        Guid app = Guid.NewGuid();
        using (var db = new ObteViaDBDataContext())
        {
            // A new application linked to a DirectoryServiceCode for the new domain makes sign-ins
            // on it go through the directory instead of the local password.
            db.ApplicationCodes.InsertOnSubmit(new ApplicationCode
            {
                ApplicationGUID = app, ApplicationName = "Directory", ApplicationDesc = "directory sign-in",
                DataVersion = 1, LastModified = DateTime.Now, StatusID = 1,
                DirectoryServiceCode = new DirectoryServiceCode { Domain = domain }
            });
            db.SubmitChanges();
        }

        // The first directory sign-in creates the local user. It takes LastName from the file's
        // display-name column.
        User user = User.Authenticate(app, name, "DirPass1", "10.0.0.2");

        Assert.Equal("Jane Roe", user.LastName);
        // A user created through the directory gets UserTypeID 2.
        Assert.Equal(2, User.GetUser(name).UserTypeID);
        user.Title = "Dr";
        // Save persists a user that was returned by Authenticate.
        user.Save(1);
        Assert.Equal("Dr", User.GetUser(name).Title);
        // A wrong directory password throws, whereas a wrong local password returns null.
        Assert.Throws<Exception>(() => User.Authenticate(app, name, "wrong", "10.0.0.2"));
        // The directory made no local password, so a local sign-in is refused.
        Assert.Null(User.Authenticate(App, name, "DirPass1", "10.0.0.2"));
    }

    [Fact]
    public void ChangePasswordStoresTheNewPassword()
    {
        User user = NewUser();

        // ChangePassword writes the new hash at once; there is no Save after it.
        user.ChangePassword("Changed456");

        // The new hash uses the same UserTLA as the old one, and the new password signs in.
        Assert.Equal(User.EncryptPassword("Changed456", user.UserTLA.Value), User.GetUser(user.UserID).Passwd);
        Assert.NotNull(User.Authenticate(App, user.UserName, "Changed456", "10.0.0.3"));
    }

    [Fact]
    public void NeedPasswordChangeFollowsTheSavedFlag()
    {
        User user = NewUser();
        // A new user starts with MustChangePassword unset.
        Assert.False(user.NeedPasswordChange());

        user.MustChangePassword = true;
        user.Save(2);

        // The flag is read from a freshly loaded user, so the check reflects what Save stored.
        Assert.True(User.GetUser(user.UserID).NeedPasswordChange());
    }

    // Save writes the row whoever loaded the user: Authenticate, or a context that tracks nothing.
    [Fact]
    public void SaveWritesASignedInUser()
    {
        User user = NewUser();
        User signedIn = User.Authenticate(App, user.UserName, Password, "10.0.0.8");

        // LastLogin is set on the object Authenticate returned, not on the one CreateUser made,
        // and the write is checked through a separate context.
        signedIn.LastLogin = new DateTime(2024, 3, 15, 12, 0, 0);
        signedIn.Save(3);

        using (var db = new ObteViaDBDataContext())
            Assert.Equal(new DateTime(2024, 3, 15, 12, 0, 0), db.Users.Single(o => o.UserID == user.UserID).LastLogin);
    }

    [Fact]
    public void SaveWritesAnUntrackedUser()
    {
        User user = NewUser(), copy;
        // With object tracking off, the loaded copy is not attached to any context. Save still has
        // to write the Title change.
        using (var db = new ObteViaDBDataContext { ObjectTrackingEnabled = false })
            copy = db.Users.Single(o => o.UserID == user.UserID);

        copy.Title = "Dr";
        copy.Save(3);

        using (var db = new ObteViaDBDataContext())
            Assert.Equal("Dr", db.Users.Single(o => o.UserID == user.UserID).Title);
    }

    [Fact]
    public void RolesAreAddedAndRemoved()
    {
        ApplicationCode app = ApplicationCode.GetApplication(App);
        // The next line relies on CreateRole appending the new role last in app.UserRoles.
        app.CreateRole("Nurse " + Guid.NewGuid().ToString("N").Substring(0, 8), "RN", false, null);
        int role = app.UserRoles.Last().RoleID;
        User user = NewUser();

        // AddRole's change is read back without a Save, while RemoveRole below is followed by Save
        // before the check.
        user.AddRole(role, 1, user.UserID);
        Assert.True(User.GetUser(user.UserID).IsMemberOf(role));

        user.RemoveRole(role, 1);
        user.Save(1);
        Assert.False(User.GetUser(user.UserID).IsMemberOf(role));
    }

    [Fact]
    public void GetApplicationReadsItsLockOutSetting()
    {
        ApplicationCode app = ApplicationCode.GetApplication(App);

        Assert.Equal("InterfaceService", app.ApplicationName);
        Assert.Equal(3, app.LockAfterFailedAuthentications);
        Assert.False(app.UseDirectoryService);
    }

    [Fact]
    public void SecuritySettingsHoldThePasswordRules()
    {
        SecuritySetting security = ApplicationCode.Security;

        // The security settings row in ObteVia.sql sets a history of 5 passwords.
        Assert.Equal(5, security.EnforcePasswordHistory);
        // The requirement is a regex that opens with a lookahead demanding a lowercase letter.
        Assert.StartsWith("^(?=.*\\p{Ll})", security.PasswordRequirement);
    }

    [Fact]
    public void CreateRoleAddsToTheApplicationsUserRoles()
    {
        ApplicationCode app = ApplicationCode.GetApplication(App);
        string desc = "Surgeon " + Guid.NewGuid().ToString("N").Substring(0, 8);

        // The arguments are description, code, supervisor flag and directory group name. The test
        // checks the first, third and fourth through UserRoles.
        app.CreateRole(desc, "SURG", true, "Surgeons");

        UserRoleCode role = app.UserRoles.Single(o => o.RoleDesc == desc);
        Assert.True(role.Supervisor);
        Assert.Equal("Surgeons", role.DirectoryServiceGroupName);
    }

    // The rules. A reused password is not among them: the history rule reads LogPasswords, which
    // nothing in ObteVia writes, so through ObteVia's own code it cannot fire.

    [Fact]
    public void WrongPasswordIsRefusedAndLogged()
    {
        User user = NewUser();

        // A wrong local password returns null and logs one failed row keyed by user name and IP.
        Assert.Null(User.Authenticate(App, user.UserName, "Wrong123", "10.0.0.4"));
        using (var db = new ObteViaDBDataContext())
            Assert.Equal(1, db.LogFailedAuthentications.Count(o => o.UserName == user.UserName && o.IPAddress == "10.0.0.4"));
    }

    [Fact]
    public void ThreeFailuresLockTheAccount()
    {
        User user = NewUser();
        User.Authenticate(App, user.UserName, "Wrong123", "10.0.0.5");
        User.Authenticate(App, user.UserName, "Wrong123", "10.0.0.5");
        // IsAccountLock takes the name as an argument, so the account checked is the named one,
        // not the instance it is called on. After two failures it is still false.
        Assert.False(user.IsAccountLock(App, user.UserName));

        User.Authenticate(App, user.UserName, "Wrong123", "10.0.0.5");

        // The third failure reaches the application's LockAfterFailedAuthentications of 3.
        Assert.True(user.IsAccountLock(App, user.UserName));
    }

    // A name with no account counts its logged failures like an account that never signed in.
    [Fact]
    public void UnknownNameLocksAfterThreeFailuresToo()
    {
        User user = NewUser();
        string name = NewName();
        // The name has never been used, so there are no failures yet.
        Assert.False(user.IsAccountLock(App, name));

        // There is no account, so each attempt fails whatever the password and logs a failed row
        // under the name.
        for (int i = 0; i < 3; i++) User.Authenticate(App, name, Password, "10.0.0.9");

        Assert.True(user.IsAccountLock(App, name));
    }

    [Fact]
    public void WeakPasswordIsRefused()
    {
        User user = NewUser();

        // The strength check throws before anything is stored, so the original hash is still in
        // place.
        Assert.Throws<PasswordStrengthException>(() => user.ChangePassword("weakpass"));
        Assert.Equal(User.EncryptPassword(Password, user.UserTLA.Value), User.GetUser(user.UserID).Passwd);
    }

    [Fact]
    public void UnknownUserIsRefusedAndLogged()
    {
        string name = NewName();

        // An unknown name is absent from every lookup, and the refused sign-in still logs one
        // failed row.
        Assert.False(User.ExistsAccount(name));
        Assert.Null(User.GetUser(name));
        Assert.Null(User.Authenticate(App, name, Password, "10.0.0.7"));
        using (var db = new ObteViaDBDataContext())
            Assert.Equal(1, db.LogFailedAuthentications.Count(o => o.UserName == name));
    }

    // A context given a connection uses it; the parameterless one takes the configured one.
    [Fact]
    public void ContextUsesTheConnectionItIsGiven()
    {
        string configured = System.Configuration.ConfigurationManager.ConnectionStrings["ObteViaConnectionString"].ConnectionString;
        // Appending an Application Name makes the given string differ from the configured one, so
        // each assertion can tell which string was used.
        string given = configured + ";Application Name=ObteViaTests";
        Assert.Equal(configured, new ObteViaDBDataContext().Connection.ConnectionString);
        Assert.Equal(given, new ObteViaDBDataContext(given).Connection.ConnectionString);

        using (var connection = new System.Data.SqlClient.SqlConnection(given))
        {
            connection.Open();
            // This third constructor takes an open SqlConnection. Any() succeeding shows queries
            // run over it.
            Assert.True(new ObteViaDBDataContext(connection).Users.Any());
        }
    }
}
