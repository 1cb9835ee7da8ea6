/*
 * Maps two LINQ to SQL tables. Each Pt_LabOrder row holds the order-level fields of one report,
 * and each Pt_LabResult row holds one result line tied to its order by Pt_LabOrderGUID. Neither
 * class declares an Association, so a query that needs an order with its results must join the two
 * on that key itself. Neither primary key is marked IsDbGenerated, so the code that builds a row
 * must assign it before insert.
 */
namespace IxroDor
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// One OBR of an ORU message, written by HL7ORUImporter.
    /// </summary>
    [Table(Name = "dbo.Pt_LabOrders")]
    public class Pt_LabOrder
    {
        /// <summary>
        /// The caller supplies this key, since nothing in the mapping asks the database to generate
        /// it. Two rows given the same value collide on the primary key when inserted.
        /// </summary>
        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid Pt_LabOrderGUID { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string MRN { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string AccountNumber { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string ForeignOrderID { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string LaboratoryLine1 { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string LaboratoryLine2 { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string OrderCode { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string OrderAbbr { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string OrderDesc { get; set; }

        /// <summary>
        /// This column is non-nullable here and NOT NULL in the table, so every order must carry a
        /// date. SpecimenObtained below is a DateTime? and may be left null.
        /// </summary>
        [Column(DbType = "DateTime NOT NULL")]
        public DateTime OrderDateTime { get; set; }

        [Column(DbType = "DateTime")]
        public DateTime? SpecimenObtained { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string SpecimenCondition { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string SpecimenSource { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string PlacedBy { get; set; }

        /// <summary>
        /// VarChar(MAX) keeps the whole message text with no length cap. The VarChar(50) and
        /// VarChar(255) columns around it leave their limits to the database, because the setters
        /// check nothing.
        /// </summary>
        [Column(DbType = "VarChar(MAX)")]
        public string HL7Message { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string Note { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Created { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }
    }

    /// <summary>
    /// One OBX result (repeated set IDs merged) of a Pt_LabOrder.
    /// </summary>
    [Table(Name = "dbo.Pt_LabResults")]
    public class Pt_LabResult
    {
        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid Pt_LabResultGUID { get; set; }

        /// <summary>
        /// Holds the key of the owning Pt_LabOrder. With no Association declared, this value is the
        /// only link, and LINQ to SQL keeps no reference or collection in step with it.
        /// </summary>
        [Column(DbType = "UniqueIdentifier NOT NULL")]
        public Guid Pt_LabOrderGUID { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string ForeignResultID { get; set; }

        /// <summary>
        /// This column is a NOT NULL int, so the order of results within one lab order rests
        /// entirely on the value the writer sets here.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int SortOrder { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string Code { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string Abbr { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string Name { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string ResultValue { get; set; }

        [Column(DbType = "VarChar(50)")]
        public string Unit { get; set; }

        [Column(DbType = "VarChar(100)")]
        public string ReferenceRange { get; set; }

        [Column(DbType = "VarChar(10)")]
        public string AbnormalFlag { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime ResultDateTime { get; set; }

        [Column(DbType = "VarChar(10)")]
        public string ResultStatus { get; set; }

        [Column(DbType = "VarChar(255)")]
        public string ProducerID { get; set; }

        [Column(DbType = "VarChar(MAX)")]
        public string Note { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Created { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int StatusID { get; set; }
    }
}
