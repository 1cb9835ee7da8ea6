/*
 * A LINQ to SQL DataContext for the database named PlexusInterface, with one typed Table property
 * per mapped entity class. Every constructor hands its connection to the base DataContext, with
 * the shared attribute mapping unless a mapping source is supplied, and then calls the OnCreated
 * hook. The importer queues inserts on FailedMessages, Providers, Pt_LabOrders and Pt_LabResults,
 * and they are written only when SubmitChanges is called on the same instance. Warning 1591,
 * missing XML documentation on public members, is silenced for the whole class.
 */
#pragma warning disable 1591

namespace IxroDor
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PlexusInterface")]
	public partial class PlexusInterfaceDBDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Static, so every instance using the default mapping shares one AttributeMappingSource,
		/// which builds the table and column mapping from the attributes on the entity classes.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial method hook run at the end of each constructor; when no other part of the class
    /// implements it, the calls have no effect.
    /// </summary>
    partial void OnCreated();
    #endregion
		
		/// <summary>
		/// Takes its connection string from the project's application settings, so changing the
		/// target database needs no code change.
		/// </summary>
		public PlexusInterfaceDBDataContext() : 
				base(global::IxroDor.Properties.Settings.Default.PlexusInterfaceConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public PlexusInterfaceDBDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Uses an existing connection object, letting the caller control when it is opened and
		/// which transaction it joins.
		/// </summary>
		public PlexusInterfaceDBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// The caller's mapping source replaces the shared attribute mapping, so table and column
		/// names can come from another source such as an XML mapping.
		/// </summary>
		public PlexusInterfaceDBDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public PlexusInterfaceDBDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Each table property calls GetTable for its entity type; queries against it are
		/// translated to SQL and run when enumerated, and inserts or deletes are queued until
		/// SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<ReligionCode> ReligionCodes
		{
			get
			{
				return this.GetTable<ReligionCode>();
			}
		}
		
		public System.Data.Linq.Table<RaceCode> RaceCodes
		{
			get
			{
				return this.GetTable<RaceCode>();
			}
		}
		
		public System.Data.Linq.Table<PatientClassCode> PatientClassCodes
		{
			get
			{
				return this.GetTable<PatientClassCode>();
			}
		}
		
		public System.Data.Linq.Table<NationalityCode> NationalityCodes
		{
			get
			{
				return this.GetTable<NationalityCode>();
			}
		}
		
		public System.Data.Linq.Table<MaritalStatusCode> MaritalStatusCodes
		{
			get
			{
				return this.GetTable<MaritalStatusCode>();
			}
		}
		
		public System.Data.Linq.Table<LanguageCode> LanguageCodes
		{
			get
			{
				return this.GetTable<LanguageCode>();
			}
		}
		
		public System.Data.Linq.Table<HospitalServiceCode> HospitalServiceCodes
		{
			get
			{
				return this.GetTable<HospitalServiceCode>();
			}
		}
		
		public System.Data.Linq.Table<EthnicGroupCode> EthnicGroupCodes
		{
			get
			{
				return this.GetTable<EthnicGroupCode>();
			}
		}
		
		public System.Data.Linq.Table<AdmissionTypeCode> AdmissionTypeCodes
		{
			get
			{
				return this.GetTable<AdmissionTypeCode>();
			}
		}
		
		public System.Data.Linq.Table<PatientTypeCode> PatientTypeCodes
		{
			get
			{
				return this.GetTable<PatientTypeCode>();
			}
		}
		
		public System.Data.Linq.Table<RelationshipCode> RelationshipCodes
		{
			get
			{
				return this.GetTable<RelationshipCode>();
			}
		}
		
		public System.Data.Linq.Table<Insurance> Insurances
		{
			get
			{
				return this.GetTable<Insurance>();
			}
		}
		
		public System.Data.Linq.Table<Guarantor> Guarantors
		{
			get
			{
				return this.GetTable<Guarantor>();
			}
		}
		
		/// <summary>
		/// Rows queued here hold a raw message and the error text when an import fails.
		/// </summary>
		public System.Data.Linq.Table<FailedMessage> FailedMessages
		{
			get
			{
				return this.GetTable<FailedMessage>();
			}
		}
		
		/// <summary>
		/// Providers are matched by ForeignCode when results name an ordering provider.
		/// </summary>
		public System.Data.Linq.Table<Provider> Providers
		{
			get
			{
				return this.GetTable<Provider>();
			}
		}
		
		public System.Data.Linq.Table<SexCode> SexCodes
		{
			get
			{
				return this.GetTable<SexCode>();
			}
		}
		
		public System.Data.Linq.Table<DocumentCategoryCode> DocumentCategoryCodes
		{
			get
			{
				return this.GetTable<DocumentCategoryCode>();
			}
		}
		
		public System.Data.Linq.Table<DocumentTypeCode> DocumentTypeCodes
		{
			get
			{
				return this.GetTable<DocumentTypeCode>();
			}
		}
		
		public System.Data.Linq.Table<EntryTypeCode> EntryTypeCodes
		{
			get
			{
				return this.GetTable<EntryTypeCode>();
			}
		}
		
		public System.Data.Linq.Table<EntryCode> EntryCodes
		{
			get
			{
				return this.GetTable<EntryCode>();
			}
		}
		
		public System.Data.Linq.Table<Visit> Visits
		{
			get
			{
				return this.GetTable<Visit>();
			}
		}
		
		public System.Data.Linq.Table<InMessage> InMessages
		{
			get
			{
				return this.GetTable<InMessage>();
			}
		}
		
		/// <summary>
		/// Results link to their order through Pt_LabOrderGUID, set in code before both are
		/// submitted together.
		/// </summary>
		public System.Data.Linq.Table<Pt_LabResult> Pt_LabResults
		{
			get
			{
				return this.GetTable<Pt_LabResult>();
			}
		}
		
		public System.Data.Linq.Table<PatientList> PatientLists
		{
			get
			{
				return this.GetTable<PatientList>();
			}
		}
		
		public System.Data.Linq.Table<Patient> Patients
		{
			get
			{
				return this.GetTable<Patient>();
			}
		}
		
		public System.Data.Linq.Table<NextOfKin> NextOfKins
		{
			get
			{
				return this.GetTable<NextOfKin>();
			}
		}
		
		public System.Data.Linq.Table<EncounterTypeCode> EncounterTypeCodes
		{
			get
			{
				return this.GetTable<EncounterTypeCode>();
			}
		}
		
		/// <summary>
		/// One row per OBR segment of an imported message, carrying the full raw message text.
		/// </summary>
		public System.Data.Linq.Table<Pt_LabOrder> Pt_LabOrders
		{
			get
			{
				return this.GetTable<Pt_LabOrder>();
			}
		}
	}

}
#pragma warning restore 1591
