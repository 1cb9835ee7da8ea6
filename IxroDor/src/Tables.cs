namespace IxroDor
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// A message the importers rejected or failed on, with the reason.
    /// </summary>
    [Table(Name = "dbo.FailedMessages")]
    public class FailedMessage
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int FailedMessageID { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Received { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string Message { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string Text { get; set; }
    }

    /// <summary>
    /// A doctor named in PV1, found by ForeignCode. Providers first seen in a message are added
    /// with an empty NPI.
    /// </summary>
    [Table(Name = "dbo.Providers")]
    public class Provider
    {
        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ProviderGUID { get; set; }

        [Column(DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string NPI { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string FirstName { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string MiddleName { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string LastName { get; set; }

        [Column(DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string ForeignCode { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime LastModified { get; set; }
    }

    // InMessages is written by the service host; PatientLists is used by no code.

    [Table(Name = "dbo.InMessages")]
    public class InMessage
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int InMessageID { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string Message { get; set; }

        [Column(DbType = "DateTime")]
        public System.DateTime? Received { get; set; }
    }

    [Table(Name = "dbo.PatientLists")]
    public class PatientList
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int PatientListID { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string Name { get; set; }
    }
}
