/*
 * Tests the RaltaZo entities: age in whole years, salted password hashing, and change tracking.
 * The tracking tests cover edits to a tracked entity, collection adds and removes with their
 * back-references, and deletion cascading to dependent rows.
 */
using System;
using RaltaZo;
using Xunit;

public class RaltaZoTests
{
    [Fact]
    public void GetAgeCountsWholeYearsUpToTheBirthday()
    {
        var patient = new Patient { DateOfBirth = new DateTime(2000, 3, 15) };

        // The day before the birthday still gives 23, and the day itself gives 24. February 2025
        // comes before the next birthday, so it stays 24.
        Assert.Equal(23, patient.GetAge(new DateTime(2024, 3, 14)));
        Assert.Equal(24, patient.GetAge(new DateTime(2024, 3, 15)));
        Assert.Equal(24, patient.GetAge(new DateTime(2025, 2, 1)));
    }

    [Fact]
    public void EncryptPasswordIsTheBase64Sha256OfPasswordAndSalt()
    {
        // SHA-256 of "abc" is a published test vector.
        Assert.Equal("unqTe93Cu+fGVDVoSs8bG4UBXgOMY4mlpDW/QfQCFu6=", User.EncryptPassword("ab", "c"));
        // Only the salt differs here, so the two hashes must differ.
        Assert.NotEqual(User.EncryptPassword("secret", "salt1"), User.EncryptPassword("secret", "salt2"));
    }

    [Fact]
    public void TrackedEntityReportsModifiedAndKeepsTheOriginalValue()
    {
        // As EMREntities leaves an entity it has read: Unchanged, then tracked by the caller.
        var patient = new Patient { PatientGUID = Guid.NewGuid(), GenderID = 1 };
        patient.MarkAsUnchanged();
        // Tracking starts after the entity is marked Unchanged, so the GenderID change below is
        // its first recorded change and keeps the old value 1.
        patient.StartTracking();

        patient.GenderID = 2;

        Assert.Equal(ObjectState.Modified, patient.ChangeTracker.State);
        Assert.Equal(1, patient.ChangeTracker.OriginalValues["GenderID"]);
    }

    [Fact]
    public void CollectionAddsAndRemovesAreLoggedAndFixedUp()
    {
        var gender = new Gender { GenderID = 2 };
        gender.MarkAsUnchanged();
        var patient = new Patient { PatientGUID = Guid.NewGuid() };

        // Adding on the collection side sets the patient's Gender reference and GenderID, but the
        // gender itself stays Unchanged.
        gender.Patients.Add(patient);

        Assert.Same(gender, patient.Gender);
        Assert.Equal(2, patient.GenderID);
        Assert.Contains(patient, gender.ChangeTracker.ObjectsAddedToCollectionProperties["Patients"]);
        Assert.Equal(ObjectState.Unchanged, gender.ChangeTracker.State);

        var other = new Patient { PatientGUID = Guid.NewGuid() };
        other.MarkAsUnchanged();
        gender.Patients.Add(other);
        // Changes are accepted before the removal, so the assertions below check the logged
        // removal.
        gender.ChangeTracker.AcceptChanges();
        gender.Patients.Remove(other);

        Assert.Null(other.Gender);
        Assert.Contains(other, gender.ChangeTracker.ObjectsRemovedFromCollectionProperties["Patients"]);
    }

    [Fact]
    public void MarkAsDeletedCascadesToDependents()
    {
        var user = new User();
        var role = new Users_Roles { RoleID = 4 };
        user.Users_Roles.Add(role);
        role.MarkAsUnchanged();

        // The role was Unchanged before its parent user was deleted.
        user.MarkAsDeleted();

        Assert.Equal(ObjectState.Deleted, user.ChangeTracker.State);
        Assert.Equal(ObjectState.Deleted, role.ChangeTracker.State);
    }
}
