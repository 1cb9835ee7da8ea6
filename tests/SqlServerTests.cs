/*
 * Runs an insert, read and update test against the local SQL Server through the interface
 * database's data context. Each step uses its own context, so every check reads what was actually
 * saved.
 */
using System;
using System.Linq;
using IxroDor;
using Xunit;

// The SQL Server stand-in through the interface database's own LINQ to SQL context.
public class SqlServerTests
{
    public SqlServerTests() { Services.StartSqlServer(); }

    [Fact]
    public void InterfaceContextInsertsFindsAndUpdates()
    {
        // The message ends in a new GUID, so lookups by text in the shared database find only this
        // run's row.
        string text = "MSH|^~\\&|A|B|C|D|20240101||ADT^A01|" + Guid.NewGuid().ToString("N");
        using (var db = new PlexusInterfaceDBDataContext())
        {
            var row = new InMessage { Message = text, Received = new DateTime(2024, 1, 2, 3, 4, 5) };
            db.InMessages.InsertOnSubmit(row);
            db.SubmitChanges();
            Assert.True(row.InMessageID > 0);
        }
        using (var db = new PlexusInterfaceDBDataContext())
        {
            var row = db.InMessages.FirstOrDefault(m => m.Message == text);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), row.Received);
            Assert.True(db.InMessages.Any(m => m.InMessageID == row.InMessageID));
            row.Received = null;
            db.SubmitChanges();
        }
        using (var db = new PlexusInterfaceDBDataContext())
            Assert.Equal(1, db.InMessages.Count(m => m.Message == text && m.Received == null));
    }
}
