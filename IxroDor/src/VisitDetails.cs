/*
 * Maps LINQ to SQL child rows that point at a Visit or a Patient: Insurance and Guarantor each
 * belong to one visit, and NextOfKin belongs to a patient and optionally a visit. Each foreign-key
 * reference is an EntityRef whose setter keeps three things in step: the reference itself, the
 * parent's child collection and the key column. None of these classes raise change notifications,
 * so LINQ to SQL tracks them by comparing against the values it first read.
 */
namespace IxroDor
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    // Rows that hang off a visit (and, for next of kin, off a patient). Only the keys that the
    // associations of Patient and Visit need are mapped; nothing reads their other columns yet.

    [Table(Name = "dbo.Insurances")]
    public class Insurance
    {
        /// <summary>
        /// Backing store for Visit. It starts unassigned, and the setter tests that through
        /// HasLoadedOrAssignedValue.
        /// </summary>
        private EntityRef<Visit> _Visit;

        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid InsuranceGUID { get; set; }

        [Column(DbType = "UniqueIdentifier NOT NULL")]
        public Guid VisitGUID { get; set; }

        [Association(Name = "Visit_Insurance", Storage = "_Visit", ThisKey = "VisitGUID", OtherKey = "VisitGUID", IsForeignKey = true)]
        public Visit Visit
        {
            get { return this._Visit.Entity; }
            set
            {
                Visit previousValue = this._Visit.Entity;
                // The setter runs when the visit really changes, or on the first assignment even
                // of an equal value. For example, setting null on a new Insurance still runs and
                // records the null as assigned.
                if (previousValue != value || !this._Visit.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        // The old reference is cleared before Remove. If Remove calls back into
                        // this setter, it finds this object already detached and does nothing
                        // more.
                        this._Visit.Entity = null;
                        previousValue.Insurances.Remove(this);
                    }
                    this._Visit.Entity = value;
                    if (value != null)
                    {
                        value.Insurances.Add(this);
                    }
                    // Keeps the NOT NULL key column matching the reference. With no visit, the key
                    // falls back to the Guid default rather than null.
                    this.VisitGUID = value != null ? value.VisitGUID : default(Guid);
                }
            }
        }
    }

    [Table(Name = "dbo.Guarantors")]
    public class Guarantor
    {
        private EntityRef<Visit> _Visit;

        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid GuarantorGUID { get; set; }

        [Column(DbType = "UniqueIdentifier NOT NULL")]
        public Guid VisitGUID { get; set; }

        [Association(Name = "Visit_Guarantor", Storage = "_Visit", ThisKey = "VisitGUID", OtherKey = "VisitGUID", IsForeignKey = true)]
        public Visit Visit
        {
            get { return this._Visit.Entity; }
            set
            {
                Visit previousValue = this._Visit.Entity;
                if (previousValue != value || !this._Visit.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        // Same order as in Insurance: the guarantor leaves the old visit's
                        // Guarantors before it is added to the new visit's set.
                        this._Visit.Entity = null;
                        previousValue.Guarantors.Remove(this);
                    }
                    this._Visit.Entity = value;
                    if (value != null)
                    {
                        value.Guarantors.Add(this);
                    }
                    this.VisitGUID = value != null ? value.VisitGUID : default(Guid);
                }
            }
        }
    }

    /// <summary>
    /// Belongs to a patient, and to the visit it was reported with when there is one.
    /// </summary>
    [Table(Name = "dbo.NextOfKins")]
    public class NextOfKin
    {
        /// <summary>
        /// Two independent references, one for each association below. Changing one leaves the
        /// other reference and its key untouched.
        /// </summary>
        private EntityRef<Patient> _Patient;
        private EntityRef<Visit> _Visit;

        [Column(DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid NextOfKinGUID { get; set; }

        [Column(DbType = "UniqueIdentifier NOT NULL")]
        public Guid PatientGUID { get; set; }

        /// <summary>
        /// Nullable to match the nullable column, so a next-of-kin row can be stored with no visit
        /// at all.
        /// </summary>
        [Column(DbType = "UniqueIdentifier")]
        public Guid? VisitGUID { get; set; }

        [Association(Name = "Patient_NextOfKin", Storage = "_Patient", ThisKey = "PatientGUID", OtherKey = "PatientGUID", IsForeignKey = true)]
        public Patient Patient
        {
            get { return this._Patient.Entity; }
            set
            {
                Patient previousValue = this._Patient.Entity;
                if (previousValue != value || !this._Patient.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        this._Patient.Entity = null;
                        previousValue.NextOfKins.Remove(this);
                    }
                    this._Patient.Entity = value;
                    if (value != null)
                    {
                        value.NextOfKins.Add(this);
                    }
                    // The NOT NULL column requires a patient, so clearing the patient leaves the
                    // Guid default here rather than null.
                    this.PatientGUID = value != null ? value.PatientGUID : default(Guid);
                }
            }
        }

        [Association(Name = "Visit_NextOfKin", Storage = "_Visit", ThisKey = "VisitGUID", OtherKey = "VisitGUID", IsForeignKey = true)]
        public Visit Visit
        {
            get { return this._Visit.Entity; }
            set
            {
                Visit previousValue = this._Visit.Entity;
                if (previousValue != value || !this._Visit.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        this._Visit.Entity = null;
                        previousValue.NextOfKins.Remove(this);
                    }
                    this._Visit.Entity = value;
                    if (value != null)
                    {
                        value.NextOfKins.Add(this);
                    }
                    // Unlike the other keys in this file, clearing the visit stores null, which
                    // this nullable column accepts.
                    this.VisitGUID = value != null ? value.VisitGUID : (Guid?)null;
                }
            }
        }
    }
}
