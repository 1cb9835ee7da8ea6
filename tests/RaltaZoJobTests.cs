/*
 * Runs RaltaZo's Entity Framework model and account code against the FendaVik database, built from
 * EMR.sql and served by the SQL Server process that Services starts. Model tests seed rows through
 * EMREntities and read them back through the model's static loaders, checking that related
 * collections and references arrive with the parent. Account tests append the per-run suffix Run
 * to user names, so repeated runs and lines piling up in the directory file do not collide.
 * Directory accounts are added by appending lines to a text file before signing in through
 * application 2.
 */
using System;
using System.IO;
using System.Linq;
using RaltaZo;
using Xunit;

/// <summary>
/// The RaltaZo jobs through the SQL Server stand-in: model operations (patient, drug, application,
/// document) and user accounts. Application 1 signs in locally, application 2 through the directory
/// (domain FENDAVIK); both come from EMR.sql.
/// </summary>
public class RaltaZoJobTests
{
    const int LocalApp = 1, DirectoryApp = 2;
    /// <summary>
    /// This is eight hex characters, fixed for the whole test run because the field is static. It
    /// goes into MRNs, drug descriptions and user names, so queries can pick out this run's rows,
    /// as the EndsWith(Run) count does.
    /// </summary>
    static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

    public RaltaZoJobTests()
    {
        // The server process starts on the first call only; later instances reuse it.
        Services.StartSqlServer();
    }

    static User NewUser(string name, string password)
    {
        // Only the name and password vary between callers. Because the name gets Run appended,
        // callers sign in with name + Run.
        return User.CreateUser(1, name + Run, password, "Ann", null, "Lee", null, null, null, null, null, null, null, 1, "test");
    }

    static void AddDirectoryUser(string name, string password, bool lockedOut)
    {
        // The domain is FENDAVIK, the one application 2's DirectoryService uses. The lockedOut
        // bool is concatenated as "True" or "False".
        File.AppendAllText(Environment.GetEnvironmentVariable("DIRECTORY_USERS_FILE")
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory-users.txt"),
            "FENDAVIK\t" + name + Run + "\t" + password + "\t" + name + " (directory)\ttrue\t" + lockedOut + "\n");
    }

    [Fact]
    public void GetPatientLoadsAllergiesWithTheirReactions()
    {
        var id = Guid.NewGuid();
        using (var db = new EMREntities())
        {
            // One allergy with one reaction, attached through the navigation collections, is saved
            // with the patient in a single SaveChanges.
            var allergy = new Pt_Allergies { Pt_AllergyGUID = Guid.NewGuid(), AllergenID = 1, LastModified = DateTime.Now, StatusID = 1 };
            allergy.Pt_Allergy_Reactions.Add(new Pt_Allergy_Reactions { Pt_Allergy_ReactionGUID = Guid.NewGuid(), AllergyReactionID = 2, LastModified = DateTime.Now, StatusID = 1 });
            var patient = new Patient { PatientGUID = id, FacilityID = 1, MRN = "RZ" + Run, DateOfBirth = new DateTime(1990, 6, 1), GenderID = 2, LastModified = DateTime.Now, StatusID = 1 };
            patient.Pt_Allergies.Add(allergy);
            db.Patients.AddObject(patient);
            db.SaveChanges();
        }

        var found = Patient.GetPatient(id);

        Assert.Equal("RZ" + Run, found.MRN);
        // Single() at both levels requires GetPatient to return exactly one allergy and exactly
        // one reaction.
        Assert.Equal(2, found.Pt_Allergies.Single().Pt_Allergy_Reactions.Single().AllergyReactionID);
        // GetAge with no argument is compared with GetAge measured at the current time.
        Assert.Equal(found.GetAge(DateTime.Now), found.GetAge());
    }

    [Fact]
    public void DrugSearchFindsActiveDrugsByDescriptionInOrder()
    {
        using (var db = new EMREntities())
        {
            // Zeta is added before Alpha, and the Retired drug gets StatusID 0.
            foreach (var d in new[] { "Zeta " + Run, "Alpha " + Run, "Retired " + Run })
                db.Drugs.AddObject(new Drug { Description = d, LastModified = DateTime.Now, StatusID = d.StartsWith("Retired") ? 0 : 1 });
            db.SaveChanges();
        }

        // Search returns only the two active drugs, ordered by description, so Alpha precedes Zeta
        // despite the insertion order.
        Assert.Equal(new[] { "Alpha " + Run, "Zeta " + Run }, Drug.Search(Run).Select(o => o.Description));
    }

    [Fact]
    public void GetApplicationLoadsItsDirectoryService()
    {
        // The DirectoryService reference comes back loaded with the application, and its Domain
        // comes from EMR.sql.
        Assert.Equal("FENDAVIK", Application.GetApplication(DirectoryApp).DirectoryService.Domain);
    }

    [Fact]
    public void GetDocumentLoadsItsEntriesAndType()
    {
        var id = Guid.NewGuid();
        using (var db = new EMREntities())
        {
            // DocumentTypeID 1 must exist in EMR.sql for the DocumentType check below.
            var doc = new Document { DocumentGUID = id, DocumentTypeID = 1, ApplicationID = LocalApp, PatientGUID = Guid.NewGuid(), UserID = 1, DocumentStart = DateTime.Now, ModifiedBy = 1, LastModified = DateTime.Now, IsFinalized = DateTime.Now, StatusID = 1 };
            doc.Doc_IOEntries.Add(new Doc_IOEntries { Doc_IOEntrieGUID = Guid.NewGuid() });
            doc.Doc_MedEntries.Add(new Doc_MedEntries { Doc_MedEntrieGUID = Guid.NewGuid() });
            db.Documents.AddObject(doc);
            db.SaveChanges();
        }

        var found = Document.GetDocument(id);

        // GetDocument brings back both entry collections and the DocumentType reference.
        Assert.Single(found.Doc_IOEntries);
        Assert.Single(found.Doc_MedEntries);
        Assert.Equal(1, found.DocumentType.DocumentTypeID);
    }

    [Fact]
    public void CreatedUserExistsAndIsFoundByName()
    {
        var created = NewUser("create", "Start1234");

        Assert.True(User.Exists("create" + Run));
        Assert.Equal(created.UserID, User.GetUser("create" + Run).UserID);
        // CreateUser stores something other than the plain text in Passwd.
        Assert.NotEqual("Start1234", created.Passwd);
    }

    [Fact]
    public void RolesAreAddedRemovedAndAllRemoved()
    {
        var user = NewUser("roles", "Start1234");
        user.AddRole(1, "test");
        user.AddRole(2, "test");
        // Each check reloads the user with GetUser, so it reads the database and not the object
        // that made the change.
        Assert.True(User.GetUser(user.UserID).IsMemberOf(1));

        // Removing role 1 through a freshly loaded copy leaves role 2 in place.
        User.GetUser(user.UserID).RemoveRole(1, "test");
        var after = User.GetUser(user.UserID);
        Assert.False(after.IsMemberOf(1));
        Assert.True(after.IsMemberOf(2));

        // RemoveAllRoles clears every remaining role without a separate Save.
        after.RemoveAllRoles("test");
        Assert.False(User.GetUser(user.UserID).IsMemberOf(2));
    }

    [Fact]
    public void SaveKeepsChangesAndDeleteDeactivates()
    {
        var user = User.GetUser(NewUser("save", "Start1234").UserID);
        user.Email = "save@example.org";
        user.Save("test");
        Assert.Equal("save@example.org", User.GetUser(user.UserID).Email);

        // An expired or deleted account does not sign in.
        user.Expiration = DateTime.Now.AddDays(-1);
        // Saving an expiration in the past makes sign-in return null.
        user.Save("test");
        Assert.Null(User.Authenticate(LocalApp, "save" + Run, "Start1234", "10.0.0.5"));
        user.Expiration = null;
        user.Delete("test");
        // Delete keeps the row, since GetUser still finds it, and sets StatusID to 0.
        Assert.Equal(0, User.GetUser(user.UserID).StatusID);
        Assert.Null(User.Authenticate(LocalApp, "save" + Run, "Start1234", "10.0.0.5"));
    }

    [Fact]
    public void LocalSignInIssuesAStoredToken()
    {
        var user = NewUser("local", "Start1234");

        // In RaltaZo, a sign-in returns a token carrying UserID and UserTokenGUID instead of the
        // user.
        var token = User.Authenticate(LocalApp, "local" + Run, "Start1234", "10.0.0.1");

        Assert.Equal(user.UserID, token.UserID);
        using (var db = new EMREntities())
        {
            // The token is stored in UserTokens, and the sign-in is logged with the application
            // ID.
            Assert.True(db.UserTokens.Any(o => o.UserTokenGUID == token.UserTokenGUID));
            Assert.True(db.LogAuthentications.Any(o => o.UserID == user.UserID && o.ApplicationID == LocalApp));
        }
    }

    [Fact]
    public void DirectorySignInMatchesTheLocalProfile()
    {
        var user = NewUser("dir", "Local1234");
        // The directory copy of this account has a different password from the local profile, and
        // only the directory password is used to sign in.
        AddDirectoryUser("dir", "Dir-pass1", false);
        AddDirectoryUser("dirnew", "Dir-pass2", false);

        var token = User.Authenticate(DirectoryApp, "dir" + Run, "Dir-pass1", "10.0.0.2");

        // The directory sign-in resolves to the existing local UserID.
        Assert.Equal(user.UserID, token.UserID);
        // Signing in overwrites LastName with the directory's display name.
        Assert.Equal("dir (directory)", User.GetUser(user.UserID).LastName);
        // A directory account without a local profile gets one when it signs in.
        Assert.NotNull(User.Authenticate(DirectoryApp, "dirnew" + Run, "Dir-pass2", "10.0.0.2"));
        // The sign-in created a local profile for the directory-only account.
        Assert.True(User.Exists("dirnew" + Run));
    }

    [Fact]
    public void ChangedPasswordSignsIn()
    {
        var user = User.GetUser(NewUser("change", "Start1234").UserName);

        user.ChangePassword(LocalApp, "Second5678", "test");

        // The changed password signs in, and the next line shows the old one no longer does.
        Assert.NotNull(User.Authenticate(LocalApp, "change" + Run, "Second5678", "10.0.0.3"));
        Assert.Null(User.Authenticate(LocalApp, "change" + Run, "Start1234", "10.0.0.3"));
    }

    [Fact]
    public void SignInAndPasswordRules()
    {
        NewUser("rules", "Start1234");
        // The same name exists both locally and in the directory, and the directory line is
        // flagged locked.
        AddDirectoryUser("locked", "Dir-pass3", true);
        NewUser("locked", "Local1234");

        // Wrong password and unknown user: no token, a failed attempt is logged.
        Assert.Null(User.Authenticate(LocalApp, "rules" + Run, "Wrong1234", "10.0.0.4"));
        // An unknown name also logs a failed attempt.
        Assert.Null(User.Authenticate(LocalApp, "nobody" + Run, "Start1234", "10.0.0.4"));
        using (var db = new EMREntities())
            Assert.Equal(2, db.LogFailedAuthentications.Count(o => o.IPAddress == "10.0.0.4" && o.UserName.EndsWith(Run)));

        // A locked directory account does not sign in.
        var locked = Assert.Throws<Exception>(() => User.Authenticate(DirectoryApp, "locked" + Run, "Dir-pass3", "10.0.0.4"));
        // The locked directory account gets this exact message.
        Assert.Equal("Directory Service Failed Authentication", locked.Message);

        // Application 1 wants 8 characters with a letter and a digit, and no earlier password again.
        var user = User.GetUser("rules" + Run);
        // "short1" has six characters, fewer than application 1's minimum.
        Assert.Equal("Password strength error", Assert.Throws<Exception>(() => user.ChangePassword(LocalApp, "short1", "test")).Message);
        // After this valid change, Start1234 is an earlier password.
        user.ChangePassword(LocalApp, "Second5678", "test");
        user = User.GetUser("rules" + Run);
        // Reusing the password the user was created with is refused.
        Assert.Equal("Password is previous", Assert.Throws<Exception>(() => user.ChangePassword(LocalApp, "Start1234", "test")).Message);
    }

    [Fact]
    public void FindMRNByNameMatchesNameAndBirthDate()
    {
        using (var db = new EMREntities())
        {
            db.Patients.AddObject(new Patient { PatientGUID = Guid.NewGuid(), FacilityID = 1, MRN = "FM" + Run, FirstName = "Rita", LastName = "Moss" + Run, DateOfBirth = new DateTime(1971, 2, 3), GenderID = 2, LastModified = DateTime.Now, StatusID = 1 });
            db.SaveChanges();
        }

        // The names match despite differing case, and the birth date is given as a yyyy-MM-dd
        // string.
        Assert.Equal("FM" + Run, Parsers.ParserBase.FindMRNByName("RITA", "moss" + Run, "1971-02-03"));
        // A birth date one day off matches nothing and gives null.
        Assert.Null(Parsers.ParserBase.FindMRNByName("Rita", "Moss" + Run, "1971-02-04"));
    }
}
