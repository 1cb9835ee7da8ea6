/*
 * Exposes a clinical records database through an Entity Framework ObjectContext, with one lazily
 * created and cached ObjectSet property for each entity set the code names. Three constructors
 * open the context in different ways: from the default named connection, from a caller's
 * connection string, or from an existing EntityConnection. Each one then calls Initialize, which
 * turns off proxy creation and subscribes HandleObjectMaterialized. After that, each object a
 * query or load on this context builds goes through the handler. Objects that implement
 * IObjectWithChangeTracker are marked unchanged with their tracking flag preserved, and then
 * passed to StoreReferenceKeyValues. The set properties share no state except this context and
 * their own backing fields, so they can be read in any order once construction returns.
 */
namespace RaltaZo
{
	using System.Data.Entity.Core.Objects;

	/// <summary>
	/// Context for the clinical database. Every constructor goes through Initialize, so every
	/// instance gets the same proxy setting and materialization hook no matter how it was opened.
	/// </summary>
	public class EMREntities : ObjectContext
	{
		/// <summary>
		/// Named connection string, resolved from the application configuration by the "name="
		/// form. Changing this requires a matching entry in the config file.
		/// </summary>
		public const string ConnectionString = "name=EMREntities";
		/// <summary>
		/// Must match the entity container name in the model. Every CreateObjectSet call below
		/// resolves its set name inside this container.
		/// </summary>
		public const string ContainerName = "EMREntities";
	
		/// <summary>
		/// Opens the database using the named connection string from the application configuration.
		/// </summary>
		public EMREntities()
			: base(ConnectionString, ContainerName)
		{
			// Initialize runs only after the base constructor has returned, so ContextOptions and
			// the ObjectMaterialized event already exist when it uses them. No query can run
			// before this line, because the caller does not have the instance yet.
			this.Initialize();
		}
	
		/// <summary>
		/// Accepts either a full entity connection string or a "name=" reference. The container
		/// name stays fixed, so the metadata it points to must define the same container.
		/// </summary>
		public EMREntities(string connectionString)
			: base(connectionString, ContainerName)
		{
			// If the base constructor throws, for example on a connection string it cannot use,
			// construction stops before this call. The caller then receives no instance at all,
			// rather than one without the materialization handler.
			this.Initialize();
		}

		/// <summary>
		/// Wraps an existing entity connection. Disposing the context can close or dispose this
		/// connection along with it, so share it across contexts with care.
		/// </summary>
		public EMREntities(System.Data.Entity.Core.EntityClient.EntityConnection connection)
            : base(connection, ContainerName)
        {
            // Proxy setting and handler subscription belong to the context, not to the connection.
            // Two contexts built on the same EntityConnection each get their own subscription, and
            // each handles only the objects its own queries build.
            this.Initialize();
        }

		/// <summary>
		/// Any new constructor must call this method. Without it, loaded entities would skip the
		/// change-tracker reset in HandleObjectMaterialized.
		/// </summary>
		private void Initialize()
        {
            // With proxies off, Entity Framework materializes the exact generated entity classes
            // instead of runtime subclasses. Change tracking therefore relies on the entities' own
            // tracker rather than on proxies.
            this.ContextOptions.ProxyCreationEnabled = false;
            // Subscribed once per context. Every entity read by any query or load on this context
            // passes through the handler below.
            this.ObjectMaterialized += HandleObjectMaterialized;
        }

		/// <summary>
		/// Runs for each object built from a query result. Only entities that implement
		/// IObjectWithChangeTracker are touched; all others pass through unchanged.
		/// </summary>
		private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            // The as cast gives null instead of throwing when the object lacks the interface. That
            // lets ordinary entities and any other materialized objects flow through this handler
            // without special cases.
            var entityWithChangeTracker = e.Entity as IObjectWithChangeTracker;
            // A null here skips the whole block. The tracking flag is not read, MarkAsUnchanged is
            // not called, and StoreReferenceKeyValues is not called either.
            if (entityWithChangeTracker != null)
            {
                // Saves the caller-visible tracking flag before the reset, because MarkAsUnchanged
                // may alter it.
                bool originalValue = entityWithChangeTracker.ChangeTracker.ChangeTrackingEnabled;
                // Only the flag restore is guarded. If MarkAsUnchanged throws, the finally block
                // still runs and the exception then propagates to whatever raised
                // ObjectMaterialized, so StoreReferenceKeyValues is skipped for that object.
                // Example: if the flag was false before the call, it is false after the finally
                // block, whatever MarkAsUnchanged set it to.
                try
                {
                    // Resets the state of the freshly read entity, so a later edit is recorded as
                    // a change against what was loaded.
                    entityWithChangeTracker.MarkAsUnchanged();
                }
                finally
                {
                    // Restores the saved flag even if MarkAsUnchanged throws. Without this, a
                    // failure could leave the entity with tracking switched on or off
                    // unexpectedly.
                    entityWithChangeTracker.ChangeTracker.ChangeTrackingEnabled = originalValue;
                }
                // Runs after the state reset and only for tracked entities. Moving it before
                // MarkAsUnchanged could let the reset discard what this call records.
                this.StoreReferenceKeyValues(entityWithChangeTracker);
            }
        }
	
		/// <summary>
		/// Every set below follows one pattern. The set is created on first access and then cached
		/// for the life of this context, so repeated reads return the same ObjectSet. The string
		/// argument must equal the entity set name in the container; a mismatch surfaces only at
		/// first access, not at compile time. The null check and assignment are not synchronized,
		/// so two threads reading the same set at the same time could each create one. The context
		/// is meant for use from a single thread anyway.
		/// </summary>
		public ObjectSet<ActionType> ActionTypes
		{
			// Trace of the first read: _actionTypes is null, so ?? evaluates its right side,
			// CreateObjectSet builds the set, and the assignment stores it and yields that same
			// reference. On a second read the field is non-null and is returned with no call to
			// CreateObjectSet.
			get { return _actionTypes  ?? (_actionTypes = CreateObjectSet<ActionType>("ActionTypes")); }
		}
		/// <summary>
		/// Null until ActionTypes is first read, and never cleared afterwards. The cached set
		/// therefore lives exactly as long as this context instance.
		/// </summary>
		private ObjectSet<ActionType> _actionTypes;

		public ObjectSet<AdmissionType> AdmissionTypes
		{
			// Each property has its own backing field, so reading AdmissionTypes never creates or
			// caches any other set, and an exception here leaves every other field as it was.
			get { return _admissionTypes  ?? (_admissionTypes = CreateObjectSet<AdmissionType>("AdmissionTypes")); }
		}
		/// <summary>
		/// If CreateObjectSet throws inside the getter, the assignment never happens and this field
		/// stays null. The next read of AdmissionTypes then tries again from scratch.
		/// </summary>
		private ObjectSet<AdmissionType> _admissionTypes;

		/// <summary>
		/// The set name "AgentStatus" and the type name AgentStatu differ. Keep both exactly as
		/// they are, since the string must match the model's set name.
		/// </summary>
		public ObjectSet<AgentStatu> AgentStatus
		{
			// Renaming the AgentStatus property breaks its callers at compile time but leaves the
			// lookup intact. Editing the string instead leaves callers compiling and fails only
			// when the set is first read.
			get { return _agentStatus  ?? (_agentStatus = CreateObjectSet<AgentStatu>("AgentStatus")); }
		}
		/// <summary>
		/// Backing fields follow one naming rule: an underscore plus the property name with only
		/// its first character lowered. AgentStatus therefore becomes _agentStatus.
		/// </summary>
		private ObjectSet<AgentStatu> _agentStatus;

		public ObjectSet<Allergen> Allergens
		{
			// The set belongs to this context. Objects added through it with AddObject are tracked
			// here and written out only by this context's SaveChanges, not by another EMREntities
			// instance.
			get { return _allergens  ?? (_allergens = CreateObjectSet<Allergen>("Allergens")); }
		}
		private ObjectSet<Allergen> _allergens;

		public ObjectSet<AllergenType> AllergenTypes
		{
			// The cache holds the ObjectSet, not its rows. Each enumeration of a query built on
			// AllergenTypes goes back to the database, and each new object it builds passes
			// through HandleObjectMaterialized.
			get { return _allergenTypes  ?? (_allergenTypes = CreateObjectSet<AllergenType>("AllergenTypes")); }
		}
		private ObjectSet<AllergenType> _allergenTypes;

		public ObjectSet<AllergyReaction> AllergyReactions
		{
			// Because proxy creation is off, an AllergyReaction read through this set has exactly
			// that runtime type. GetType comparisons therefore behave the same as for objects
			// created with new.
			get { return _allergyReactions  ?? (_allergyReactions = CreateObjectSet<AllergyReaction>("AllergyReactions")); }
		}
		private ObjectSet<AllergyReaction> _allergyReactions;

		public ObjectSet<AllergySeverity> AllergySeverities
		{
			// The plural form "AllergySeverities" exists only in the property and the string. The
			// type argument stays singular and must name the set's entity type.
			get { return _allergySeverities  ?? (_allergySeverities = CreateObjectSet<AllergySeverity>("AllergySeverities")); }
		}
		private ObjectSet<AllergySeverity> _allergySeverities;

		public ObjectSet<AnesthesiaType> AnesthesiaTypes
		{
			get { return _anesthesiaTypes  ?? (_anesthesiaTypes = CreateObjectSet<AnesthesiaType>("AnesthesiaTypes")); }
		}
		private ObjectSet<AnesthesiaType> _anesthesiaTypes;

		public ObjectSet<AppDataVersion> AppDataVersions
		{
			// No setter is declared, so callers cannot replace AppDataVersions. The getter is the
			// only code that writes _appDataVersions.
			get { return _appDataVersions  ?? (_appDataVersions = CreateObjectSet<AppDataVersion>("AppDataVersions")); }
		}
		private ObjectSet<AppDataVersion> _appDataVersions;

		public ObjectSet<Application> Applications
		{
			get { return _applications  ?? (_applications = CreateObjectSet<Application>("Applications")); }
		}
		private ObjectSet<Application> _applications;

		public ObjectSet<AppSetting> AppSettings
		{
			// A context that never reads AppSettings never calls CreateObjectSet for it. Its only
			// cost is one null field in the instance.
			get { return _appSettings  ?? (_appSettings = CreateObjectSet<AppSetting>("AppSettings")); }
		}
		private ObjectSet<AppSetting> _appSettings;

		public ObjectSet<BA_Accounts> BA_Accounts
		{
			// The property, its type argument and the set string all read BA_Accounts. In the type
			// argument position C# looks up only types and namespaces, so the property name there
			// does not shadow the type.
			get { return _bA_Accounts  ?? (_bA_Accounts = CreateObjectSet<BA_Accounts>("BA_Accounts")); }
		}
		/// <summary>
		/// Applying the naming rule lowers only the first character of BA_Accounts, which gives
		/// _bA_Accounts, not _ba_Accounts.
		/// </summary>
		private ObjectSet<BA_Accounts> _bA_Accounts;

		public ObjectSet<BillClassification> BillClassifications
		{
			get { return _billClassifications  ?? (_billClassifications = CreateObjectSet<BillClassification>("BillClassifications")); }
		}
		private ObjectSet<BillClassification> _billClassifications;

		public ObjectSet<BillFrequency> BillFrequencies
		{
			get { return _billFrequencies  ?? (_billFrequencies = CreateObjectSet<BillFrequency>("BillFrequencies")); }
		}
		private ObjectSet<BillFrequency> _billFrequencies;

		public ObjectSet<BillRelationship> BillRelationships
		{
			get { return _billRelationships  ?? (_billRelationships = CreateObjectSet<BillRelationship>("BillRelationships")); }
		}
		private ObjectSet<BillRelationship> _billRelationships;

		public ObjectSet<Bk_Anesthetists> Bk_Anesthetists
		{
			// Bk_Anesthetists follows the same pattern as BA_Accounts, with one name shared by the
			// property, the type and the set.
			get { return _bk_Anesthetists  ?? (_bk_Anesthetists = CreateObjectSet<Bk_Anesthetists>("Bk_Anesthetists")); }
		}
		private ObjectSet<Bk_Anesthetists> _bk_Anesthetists;

		public ObjectSet<Bk_ORStaffs> Bk_ORStaffs
		{
			get { return _bk_ORStaffs  ?? (_bk_ORStaffs = CreateObjectSet<Bk_ORStaffs>("Bk_ORStaffs")); }
		}
		private ObjectSet<Bk_ORStaffs> _bk_ORStaffs;

		public ObjectSet<Bk_Procedure_Codings> Bk_Procedure_Codings
		{
			// The field's declared type guards the getter. Assigning a field of another set type
			// here would be a compile error, while a wrong string still compiles.
			get { return _bk_Procedure_Codings  ?? (_bk_Procedure_Codings = CreateObjectSet<Bk_Procedure_Codings>("Bk_Procedure_Codings")); }
		}
		private ObjectSet<Bk_Procedure_Codings> _bk_Procedure_Codings;

		public ObjectSet<Bk_Procedure_Diagnoses> Bk_Procedure_Diagnoses
		{
			get { return _bk_Procedure_Diagnoses  ?? (_bk_Procedure_Diagnoses = CreateObjectSet<Bk_Procedure_Diagnoses>("Bk_Procedure_Diagnoses")); }
		}
		private ObjectSet<Bk_Procedure_Diagnoses> _bk_Procedure_Diagnoses;

		public ObjectSet<Bk_Procedures> Bk_Procedures
		{
			// Queries composed on Bk_Procedures, for example with Where, are built on the cached
			// set. Each composed query is a separate object that runs when enumerated, and the
			// cached set itself is not changed by composition.
			get { return _bk_Procedures  ?? (_bk_Procedures = CreateObjectSet<Bk_Procedures>("Bk_Procedures")); }
		}
		private ObjectSet<Bk_Procedures> _bk_Procedures;

		public ObjectSet<BoardCase_Shifts> BoardCase_Shifts
		{
			// Underscored names such as BoardCase_Shifts are passed to CreateObjectSet unchanged.
			// The string must carry the underscore just as the model names the set.
			get { return _boardCase_Shifts  ?? (_boardCase_Shifts = CreateObjectSet<BoardCase_Shifts>("BoardCase_Shifts")); }
		}
		private ObjectSet<BoardCase_Shifts> _boardCase_Shifts;

		/// <summary>
		/// The type is BoardCas, while the set is named "BoardCases". The string, not the type
		/// name, decides the lookup.
		/// </summary>
		public ObjectSet<BoardCas> BoardCases
		{
			get { return _boardCases  ?? (_boardCases = CreateObjectSet<BoardCas>("BoardCases")); }
		}
		private ObjectSet<BoardCas> _boardCases;

		public ObjectSet<BoardChecklistItem> BoardChecklistItems
		{
			// BoardChecklistItems and BoardChecklists have separate fields. Reading one does not
			// load or cache the other.
			get { return _boardChecklistItems  ?? (_boardChecklistItems = CreateObjectSet<BoardChecklistItem>("BoardChecklistItems")); }
		}
		private ObjectSet<BoardChecklistItem> _boardChecklistItems;

		public ObjectSet<BoardChecklist> BoardChecklists
		{
			get { return _boardChecklists  ?? (_boardChecklists = CreateObjectSet<BoardChecklist>("BoardChecklists")); }
		}
		private ObjectSet<BoardChecklist> _boardChecklists;

		public ObjectSet<BoardLocation> BoardLocations
		{
			get { return _boardLocations  ?? (_boardLocations = CreateObjectSet<BoardLocation>("BoardLocations")); }
		}
		private ObjectSet<BoardLocation> _boardLocations;

		public ObjectSet<BoardSlot_Shifts> BoardSlot_Shifts
		{
			get { return _boardSlot_Shifts  ?? (_boardSlot_Shifts = CreateObjectSet<BoardSlot_Shifts>("BoardSlot_Shifts")); }
		}
		private ObjectSet<BoardSlot_Shifts> _boardSlot_Shifts;

		public ObjectSet<BoardSlotCas> BoardSlotCases
		{
			// This follows the same split as BoardCases: the type is BoardSlotCas and the set is
			// "BoardSlotCases", and only the string decides the lookup.
			get { return _boardSlotCases  ?? (_boardSlotCases = CreateObjectSet<BoardSlotCas>("BoardSlotCases")); }
		}
		private ObjectSet<BoardSlotCas> _boardSlotCases;

		public ObjectSet<BoardSlot> BoardSlots
		{
			get { return _boardSlots  ?? (_boardSlots = CreateObjectSet<BoardSlot>("BoardSlots")); }
		}
		private ObjectSet<BoardSlot> _boardSlots;

		public ObjectSet<BoardStaffShift> BoardStaffShifts
		{
			get { return _boardStaffShifts  ?? (_boardStaffShifts = CreateObjectSet<BoardStaffShift>("BoardStaffShifts")); }
		}
		private ObjectSet<BoardStaffShift> _boardStaffShifts;

		public ObjectSet<Booking> Bookings
		{
			// The first read of Bookings pays for one CreateObjectSet call. Every later read on
			// the same context is a field read followed by a null test.
			get { return _bookings  ?? (_bookings = CreateObjectSet<Booking>("Bookings")); }
		}
		private ObjectSet<Booking> _bookings;

		public ObjectSet<BookingUrgency> BookingUrgencies
		{
			// The singular type BookingUrgency pairs with the plural set "BookingUrgencies"; the
			// y-to-ies change exists only in the property and the string.
			get { return _bookingUrgencies  ?? (_bookingUrgencies = CreateObjectSet<BookingUrgency>("BookingUrgencies")); }
		}
		private ObjectSet<BookingUrgency> _bookingUrgencies;

		public ObjectSet<BusinessAssociate> BusinessAssociates
		{
			get { return _businessAssociates  ?? (_businessAssociates = CreateObjectSet<BusinessAssociate>("BusinessAssociates")); }
		}
		private ObjectSet<BusinessAssociate> _businessAssociates;

		public ObjectSet<BusinessAssociates_Surgeons> BusinessAssociates_Surgeons
		{
			// For the getter to compile, the field, the property and the type argument must all
			// use BusinessAssociates_Surgeons. Only the string argument can drift from the model
			// without a compile error.
			get { return _businessAssociates_Surgeons  ?? (_businessAssociates_Surgeons = CreateObjectSet<BusinessAssociates_Surgeons>("BusinessAssociates_Surgeons")); }
		}
		private ObjectSet<BusinessAssociates_Surgeons> _businessAssociates_Surgeons;

		public ObjectSet<BusinessAssociateType> BusinessAssociateTypes
		{
			get { return _businessAssociateTypes  ?? (_businessAssociateTypes = CreateObjectSet<BusinessAssociateType>("BusinessAssociateTypes")); }
		}
		private ObjectSet<BusinessAssociateType> _businessAssociateTypes;

		public ObjectSet<CDSAbxSelection> CDSAbxSelections
		{
			// Applying the naming rule to CDSAbxSelections lowers only the leading C, which gives
			// _cDSAbxSelections and keeps the rest of the capitals.
			get { return _cDSAbxSelections  ?? (_cDSAbxSelections = CreateObjectSet<CDSAbxSelection>("CDSAbxSelections")); }
		}
		private ObjectSet<CDSAbxSelection> _cDSAbxSelections;

		public ObjectSet<CDSCondition> CDSConditions
		{
			get { return _cDSConditions  ?? (_cDSConditions = CreateObjectSet<CDSCondition>("CDSConditions")); }
		}
		private ObjectSet<CDSCondition> _cDSConditions;

		public ObjectSet<CDSConditionSet> CDSConditionSets
		{
			get { return _cDSConditionSets  ?? (_cDSConditionSets = CreateObjectSet<CDSConditionSet>("CDSConditionSets")); }
		}
		private ObjectSet<CDSConditionSet> _cDSConditionSets;

		public ObjectSet<CDSProcedureType> CDSProcedureTypes
		{
			// Entities read through CDSProcedureTypes that implement IObjectWithChangeTracker come
			// back already marked unchanged. That marking is done by the handler, not by this
			// property.
			get { return _cDSProcedureTypes  ?? (_cDSProcedureTypes = CreateObjectSet<CDSProcedureType>("CDSProcedureTypes")); }
		}
		private ObjectSet<CDSProcedureType> _cDSProcedureTypes;

		public ObjectSet<CDSTreatmentDosage> CDSTreatmentDosages
		{
			get { return _cDSTreatmentDosages  ?? (_cDSTreatmentDosages = CreateObjectSet<CDSTreatmentDosage>("CDSTreatmentDosages")); }
		}
		private ObjectSet<CDSTreatmentDosage> _cDSTreatmentDosages;

		public ObjectSet<CDSTreatment> CDSTreatments
		{
			get { return _cDSTreatments  ?? (_cDSTreatments = CreateObjectSet<CDSTreatment>("CDSTreatments")); }
		}
		private ObjectSet<CDSTreatment> _cDSTreatments;

		public ObjectSet<CDSTreatmentSet> CDSTreatmentSets
		{
			get { return _cDSTreatmentSets  ?? (_cDSTreatmentSets = CreateObjectSet<CDSTreatmentSet>("CDSTreatmentSets")); }
		}
		private ObjectSet<CDSTreatmentSet> _cDSTreatmentSets;

		public ObjectSet<ChecklistItem> ChecklistItems
		{
			// ChecklistItems and BoardChecklistItems are distinct sets with distinct strings. A
			// query on one never returns rows of the other.
			get { return _checklistItems  ?? (_checklistItems = CreateObjectSet<ChecklistItem>("ChecklistItems")); }
		}
		private ObjectSet<ChecklistItem> _checklistItems;

		public ObjectSet<Checklist> Checklists
		{
			get { return _checklists  ?? (_checklists = CreateObjectSet<Checklist>("Checklists")); }
		}
		private ObjectSet<Checklist> _checklists;

		public ObjectSet<Consent> Consents
		{
			get { return _consents  ?? (_consents = CreateObjectSet<Consent>("Consents")); }
		}
		private ObjectSet<Consent> _consents;

		public ObjectSet<ConsentType> ConsentTypes
		{
			get { return _consentTypes  ?? (_consentTypes = CreateObjectSet<ConsentType>("ConsentTypes")); }
		}
		private ObjectSet<ConsentType> _consentTypes;

		public ObjectSet<Country> Countries
		{
			// The type Country pairs with the set "Countries". Only the string form matters to
			// CreateObjectSet, and the type argument must stay singular.
			get { return _countries  ?? (_countries = CreateObjectSet<Country>("Countries")); }
		}
		private ObjectSet<Country> _countries;

		public ObjectSet<CQM> CQMs
		{
			// Worked naming example: applying the rule to CQMs lowers its first character only,
			// which gives _cQMs.
			get { return _cQMs  ?? (_cQMs = CreateObjectSet<CQM>("CQMs")); }
		}
		private ObjectSet<CQM> _cQMs;

		public ObjectSet<CQMType> CQMTypes
		{
			// CQMTypes is independent of CQMs. Its field is filled only when CQMTypes itself is
			// read.
			get { return _cQMTypes  ?? (_cQMTypes = CreateObjectSet<CQMType>("CQMTypes")); }
		}
		private ObjectSet<CQMType> _cQMTypes;

		public ObjectSet<DataSource> DataSources
		{
			get { return _dataSources  ?? (_dataSources = CreateObjectSet<DataSource>("DataSources")); }
		}
		private ObjectSet<DataSource> _dataSources;

		public ObjectSet<DataType> DataTypes
		{
			// Reading DataTypes after the context is disposed still returns the cached set if one
			// exists. Running a query through it then fails, because the disposed context can no
			// longer execute it.
			get { return _dataTypes  ?? (_dataTypes = CreateObjectSet<DataType>("DataTypes")); }
		}
		private ObjectSet<DataType> _dataTypes;

		public ObjectSet<Department> Departments
		{
			get { return _departments  ?? (_departments = CreateObjectSet<Department>("Departments")); }
		}
		private ObjectSet<Department> _departments;

		public ObjectSet<DeviceConfig> DeviceConfigs
		{
			get { return _deviceConfigs  ?? (_deviceConfigs = CreateObjectSet<DeviceConfig>("DeviceConfigs")); }
		}
		private ObjectSet<DeviceConfig> _deviceConfigs;

		public ObjectSet<DeviceConnectionType> DeviceConnectionTypes
		{
			get { return _deviceConnectionTypes  ?? (_deviceConnectionTypes = CreateObjectSet<DeviceConnectionType>("DeviceConnectionTypes")); }
		}
		private ObjectSet<DeviceConnectionType> _deviceConnectionTypes;

		public ObjectSet<DeviceGroup> DeviceGroups
		{
			get { return _deviceGroups  ?? (_deviceGroups = CreateObjectSet<DeviceGroup>("DeviceGroups")); }
		}
		private ObjectSet<DeviceGroup> _deviceGroups;

		public ObjectSet<DeviceMapping> DeviceMappings
		{
			// DeviceMappings and DeviceMappingSettings are listed next to each other but share
			// nothing except this context.
			get { return _deviceMappings  ?? (_deviceMappings = CreateObjectSet<DeviceMapping>("DeviceMappings")); }
		}
		private ObjectSet<DeviceMapping> _deviceMappings;

		public ObjectSet<DeviceMappingSetting> DeviceMappingSettings
		{
			get { return _deviceMappingSettings  ?? (_deviceMappingSettings = CreateObjectSet<DeviceMappingSetting>("DeviceMappingSettings")); }
		}
		private ObjectSet<DeviceMappingSetting> _deviceMappingSettings;

		public ObjectSet<Device> Devices
		{
			// Devices uses the same plain pattern as the rest: singular type Device and plural set
			// string "Devices".
			get { return _devices  ?? (_devices = CreateObjectSet<Device>("Devices")); }
		}
		private ObjectSet<Device> _devices;

		public ObjectSet<DeviceStatus> DeviceStatuses
		{
			// The type is DeviceStatus and the set is "DeviceStatuses". This differs from
			// AgentStatus, where the type drops the s instead.
			get { return _deviceStatuses  ?? (_deviceStatuses = CreateObjectSet<DeviceStatus>("DeviceStatuses")); }
		}
		private ObjectSet<DeviceStatus> _deviceStatuses;

		public ObjectSet<DirectoryService> DirectoryServices
		{
			get { return _directoryServices  ?? (_directoryServices = CreateObjectSet<DirectoryService>("DirectoryServices")); }
		}
		private ObjectSet<DirectoryService> _directoryServices;

		public ObjectSet<Doc_Addendums> Doc_Addendums
		{
			// Doc_Addendums keeps the name as the model spells it. Property, type and set string
			// must all stay identical for the getter to compile and the lookup to succeed.
			get { return _doc_Addendums  ?? (_doc_Addendums = CreateObjectSet<Doc_Addendums>("Doc_Addendums")); }
		}
		private ObjectSet<Doc_Addendums> _doc_Addendums;

		public ObjectSet<Doc_Audits> Doc_Audits
		{
			get { return _doc_Audits  ?? (_doc_Audits = CreateObjectSet<Doc_Audits>("Doc_Audits")); }
		}
		private ObjectSet<Doc_Audits> _doc_Audits;

		public ObjectSet<Doc_DxCodes> Doc_DxCodes
		{
			get { return _doc_DxCodes  ?? (_doc_DxCodes = CreateObjectSet<Doc_DxCodes>("Doc_DxCodes")); }
		}
		private ObjectSet<Doc_DxCodes> _doc_DxCodes;

		public ObjectSet<Doc_Entries> Doc_Entries
		{
			// Doc_Entries and Pt_Entries, Pv_Entries and Entries are four separate sets, each with
			// its own string and field. Choosing the wrong property queries a different set.
			get { return _doc_Entries  ?? (_doc_Entries = CreateObjectSet<Doc_Entries>("Doc_Entries")); }
		}
		private ObjectSet<Doc_Entries> _doc_Entries;

		public ObjectSet<Doc_Files> Doc_Files
		{
			get { return _doc_Files  ?? (_doc_Files = CreateObjectSet<Doc_Files>("Doc_Files")); }
		}
		private ObjectSet<Doc_Files> _doc_Files;

		public ObjectSet<Doc_IOEntries> Doc_IOEntries
		{
			get { return _doc_IOEntries  ?? (_doc_IOEntries = CreateObjectSet<Doc_IOEntries>("Doc_IOEntries")); }
		}
		private ObjectSet<Doc_IOEntries> _doc_IOEntries;

		public ObjectSet<Doc_IOOrders> Doc_IOOrders
		{
			get { return _doc_IOOrders  ?? (_doc_IOOrders = CreateObjectSet<Doc_IOOrders>("Doc_IOOrders")); }
		}
		private ObjectSet<Doc_IOOrders> _doc_IOOrders;

		public ObjectSet<Doc_LabOrders> Doc_LabOrders
		{
			get { return _doc_LabOrders  ?? (_doc_LabOrders = CreateObjectSet<Doc_LabOrders>("Doc_LabOrders")); }
		}
		private ObjectSet<Doc_LabOrders> _doc_LabOrders;

		public ObjectSet<Doc_LabResults> Doc_LabResults
		{
			get { return _doc_LabResults  ?? (_doc_LabResults = CreateObjectSet<Doc_LabResults>("Doc_LabResults")); }
		}
		private ObjectSet<Doc_LabResults> _doc_LabResults;

		public ObjectSet<Doc_MacroStatus> Doc_MacroStatus
		{
			// Doc_MacroStatus is not pluralized. The property, the type and the set string are one
			// identical name.
			get { return _doc_MacroStatus  ?? (_doc_MacroStatus = CreateObjectSet<Doc_MacroStatus>("Doc_MacroStatus")); }
		}
		private ObjectSet<Doc_MacroStatus> _doc_MacroStatus;

		public ObjectSet<Doc_MedEntries> Doc_MedEntries
		{
			get { return _doc_MedEntries  ?? (_doc_MedEntries = CreateObjectSet<Doc_MedEntries>("Doc_MedEntries")); }
		}
		private ObjectSet<Doc_MedEntries> _doc_MedEntries;

		public ObjectSet<Doc_MedOrders> Doc_MedOrders
		{
			get { return _doc_MedOrders  ?? (_doc_MedOrders = CreateObjectSet<Doc_MedOrders>("Doc_MedOrders")); }
		}
		private ObjectSet<Doc_MedOrders> _doc_MedOrders;

		public ObjectSet<Doc_Problems> Doc_Problems
		{
			get { return _doc_Problems  ?? (_doc_Problems = CreateObjectSet<Doc_Problems>("Doc_Problems")); }
		}
		private ObjectSet<Doc_Problems> _doc_Problems;

		public ObjectSet<Doc_ProcCodes> Doc_ProcCodes
		{
			get { return _doc_ProcCodes  ?? (_doc_ProcCodes = CreateObjectSet<Doc_ProcCodes>("Doc_ProcCodes")); }
		}
		private ObjectSet<Doc_ProcCodes> _doc_ProcCodes;

		public ObjectSet<Doc_RadiologyOrders> Doc_RadiologyOrders
		{
			get { return _doc_RadiologyOrders  ?? (_doc_RadiologyOrders = CreateObjectSet<Doc_RadiologyOrders>("Doc_RadiologyOrders")); }
		}
		private ObjectSet<Doc_RadiologyOrders> _doc_RadiologyOrders;

		public ObjectSet<Doc_Signatures> Doc_Signatures
		{
			// Doc_Signatures and Doc_SnapShotSignatures hold different types. Assigning
			// _doc_SnapShotSignatures in this getter would not compile, so such a mix-up is caught
			// early.
			get { return _doc_Signatures  ?? (_doc_Signatures = CreateObjectSet<Doc_Signatures>("Doc_Signatures")); }
		}
		private ObjectSet<Doc_Signatures> _doc_Signatures;

		public ObjectSet<Doc_SnapShots> Doc_SnapShots
		{
			get { return _doc_SnapShots  ?? (_doc_SnapShots = CreateObjectSet<Doc_SnapShots>("Doc_SnapShots")); }
		}
		private ObjectSet<Doc_SnapShots> _doc_SnapShots;

		public ObjectSet<Doc_SnapShotSignatures> Doc_SnapShotSignatures
		{
			// As with every set here, a rename of Doc_SnapShotSignatures in the model needs the
			// string updated too. Otherwise the failure appears on first read rather than at build
			// time.
			get { return _doc_SnapShotSignatures  ?? (_doc_SnapShotSignatures = CreateObjectSet<Doc_SnapShotSignatures>("Doc_SnapShotSignatures")); }
		}
		private ObjectSet<Doc_SnapShotSignatures> _doc_SnapShotSignatures;

		public ObjectSet<Doc_Staffs> Doc_Staffs
		{
			get { return _doc_Staffs  ?? (_doc_Staffs = CreateObjectSet<Doc_Staffs>("Doc_Staffs")); }
		}
		private ObjectSet<Doc_Staffs> _doc_Staffs;

		public ObjectSet<Doc_VitalSigns> Doc_VitalSigns
		{
			get { return _doc_VitalSigns  ?? (_doc_VitalSigns = CreateObjectSet<Doc_VitalSigns>("Doc_VitalSigns")); }
		}
		private ObjectSet<Doc_VitalSigns> _doc_VitalSigns;

		public ObjectSet<Document> Documents
		{
			// Objects read through Documents and through other sets on this context are tracked by
			// the same context. Identity resolution across queries is therefore per EMREntities
			// instance.
			get { return _documents  ?? (_documents = CreateObjectSet<Document>("Documents")); }
		}
		private ObjectSet<Document> _documents;

		public ObjectSet<DocumentType> DocumentTypes
		{
			get { return _documentTypes  ?? (_documentTypes = CreateObjectSet<DocumentType>("DocumentTypes")); }
		}
		private ObjectSet<DocumentType> _documentTypes;

		public ObjectSet<Domain> Domains
		{
			// Domains follows the plain pattern of singular type Domain and plural set string
			// "Domains".
			get { return _domains  ?? (_domains = CreateObjectSet<Domain>("Domains")); }
		}
		private ObjectSet<Domain> _domains;

		public ObjectSet<Drug_DrugTypes> Drug_DrugTypes
		{
			// Drug_DrugTypes and DrugTypes are separate sets with separate fields. Reading one
			// never creates the other.
			get { return _drug_DrugTypes  ?? (_drug_DrugTypes = CreateObjectSet<Drug_DrugTypes>("Drug_DrugTypes")); }
		}
		private ObjectSet<Drug_DrugTypes> _drug_DrugTypes;

		public ObjectSet<DrugForm> DrugForms
		{
			get { return _drugForms  ?? (_drugForms = CreateObjectSet<DrugForm>("DrugForms")); }
		}
		private ObjectSet<DrugForm> _drugForms;

		public ObjectSet<DrugFormulation> DrugFormulations
		{
			get { return _drugFormulations  ?? (_drugFormulations = CreateObjectSet<DrugFormulation>("DrugFormulations")); }
		}
		private ObjectSet<DrugFormulation> _drugFormulations;

		public ObjectSet<DrugInterval> DrugIntervals
		{
			get { return _drugIntervals  ?? (_drugIntervals = CreateObjectSet<DrugInterval>("DrugIntervals")); }
		}
		private ObjectSet<DrugInterval> _drugIntervals;

		public ObjectSet<DrugNDC> DrugNDCs
		{
			// Applying the naming rule to DrugNDCs gives _drugNDCs, since only the leading D is
			// lowered.
			get { return _drugNDCs  ?? (_drugNDCs = CreateObjectSet<DrugNDC>("DrugNDCs")); }
		}
		private ObjectSet<DrugNDC> _drugNDCs;

		public ObjectSet<DrugPreparation> DrugPreparations
		{
			get { return _drugPreparations  ?? (_drugPreparations = CreateObjectSet<DrugPreparation>("DrugPreparations")); }
		}
		private ObjectSet<DrugPreparation> _drugPreparations;

		public ObjectSet<DrugRoute> DrugRoutes
		{
			get { return _drugRoutes  ?? (_drugRoutes = CreateObjectSet<DrugRoute>("DrugRoutes")); }
		}
		private ObjectSet<DrugRoute> _drugRoutes;

		public ObjectSet<DrugType> DrugTypes
		{
			get { return _drugTypes  ?? (_drugTypes = CreateObjectSet<DrugType>("DrugTypes")); }
		}
		private ObjectSet<DrugType> _drugTypes;

		public ObjectSet<DrugUnit> DrugUnits
		{
			get { return _drugUnits  ?? (_drugUnits = CreateObjectSet<DrugUnit>("DrugUnits")); }
		}
		private ObjectSet<DrugUnit> _drugUnits;

		public ObjectSet<DTMacroComment> DTMacroComments
		{
			// Applying the naming rule to DTMacroComments gives _dTMacroComments, which lowers
			// only its first letter.
			get { return _dTMacroComments  ?? (_dTMacroComments = CreateObjectSet<DTMacroComment>("DTMacroComments")); }
		}
		private ObjectSet<DTMacroComment> _dTMacroComments;

		public ObjectSet<DTMacro> DTMacros
		{
			get { return _dTMacros  ?? (_dTMacros = CreateObjectSet<DTMacro>("DTMacros")); }
		}
		private ObjectSet<DTMacro> _dTMacros;

		public ObjectSet<DTMenuBar> DTMenuBars
		{
			get { return _dTMenuBars  ?? (_dTMenuBars = CreateObjectSet<DTMenuBar>("DTMenuBars")); }
		}
		private ObjectSet<DTMenuBar> _dTMenuBars;

		public ObjectSet<DTMenuBars_Buttons> DTMenuBars_Buttons
		{
			// The property DTMenuBars_Buttons and the type share one name, like BA_Accounts, and
			// the type argument still resolves to the type.
			get { return _dTMenuBars_Buttons  ?? (_dTMenuBars_Buttons = CreateObjectSet<DTMenuBars_Buttons>("DTMenuBars_Buttons")); }
		}
		private ObjectSet<DTMenuBars_Buttons> _dTMenuBars_Buttons;

		public ObjectSet<DTMenuButton> DTMenuButtons
		{
			get { return _dTMenuButtons  ?? (_dTMenuButtons = CreateObjectSet<DTMenuButton>("DTMenuButtons")); }
		}
		private ObjectSet<DTMenuButton> _dTMenuButtons;

		public ObjectSet<DTSetting> DTSettings
		{
			get { return _dTSettings  ?? (_dTSettings = CreateObjectSet<DTSetting>("DTSettings")); }
		}
		private ObjectSet<DTSetting> _dTSettings;

		public ObjectSet<DTTemplateMacroSetting> DTTemplateMacroSettings
		{
			get { return _dTTemplateMacroSettings  ?? (_dTTemplateMacroSettings = CreateObjectSet<DTTemplateMacroSetting>("DTTemplateMacroSettings")); }
		}
		private ObjectSet<DTTemplateMacroSetting> _dTTemplateMacroSettings;

		public ObjectSet<DTTemplate> DTTemplates
		{
			get { return _dTTemplates  ?? (_dTTemplates = CreateObjectSet<DTTemplate>("DTTemplates")); }
		}
		private ObjectSet<DTTemplate> _dTTemplates;

		public ObjectSet<DTTemplates_Macros> DTTemplates_Macros
		{
			get { return _dTTemplates_Macros  ?? (_dTTemplates_Macros = CreateObjectSet<DTTemplates_Macros>("DTTemplates_Macros")); }
		}
		private ObjectSet<DTTemplates_Macros> _dTTemplates_Macros;

		public ObjectSet<DxCode> DxCodes
		{
			// DxCodes is read independently of Doc_DxCodes and ProcCodes_DxCodes. Each has its own
			// string, field and entity type.
			get { return _dxCodes  ?? (_dxCodes = CreateObjectSet<DxCode>("DxCodes")); }
		}
		private ObjectSet<DxCode> _dxCodes;

		public ObjectSet<EncounterType> EncounterTypes
		{
			get { return _encounterTypes  ?? (_encounterTypes = CreateObjectSet<EncounterType>("EncounterTypes")); }
		}
		private ObjectSet<EncounterType> _encounterTypes;

		public ObjectSet<Entry> Entries
		{
			// The type Entry pairs with the set "Entries". The type argument stays singular, and
			// only the string carries the plural.
			get { return _entries  ?? (_entries = CreateObjectSet<Entry>("Entries")); }
		}
		private ObjectSet<Entry> _entries;

		public ObjectSet<EntrySet_Entries> EntrySet_Entries
		{
			get { return _entrySet_Entries  ?? (_entrySet_Entries = CreateObjectSet<EntrySet_Entries>("EntrySet_Entries")); }
		}
		private ObjectSet<EntrySet_Entries> _entrySet_Entries;

		public ObjectSet<EntrySet> EntrySets
		{
			get { return _entrySets  ?? (_entrySets = CreateObjectSet<EntrySet>("EntrySets")); }
		}
		private ObjectSet<EntrySet> _entrySets;

		public ObjectSet<EntrySetType> EntrySetTypes
		{
			get { return _entrySetTypes  ?? (_entrySetTypes = CreateObjectSet<EntrySetType>("EntrySetTypes")); }
		}
		private ObjectSet<EntrySetType> _entrySetTypes;

		public ObjectSet<EntryType> EntryTypes
		{
			get { return _entryTypes  ?? (_entryTypes = CreateObjectSet<EntryType>("EntryTypes")); }
		}
		private ObjectSet<EntryType> _entryTypes;

		public ObjectSet<EnumType> EnumTypes
		{
			get { return _enumTypes  ?? (_enumTypes = CreateObjectSet<EnumType>("EnumTypes")); }
		}
		private ObjectSet<EnumType> _enumTypes;

		public ObjectSet<EnumValue> EnumValues
		{
			get { return _enumValues  ?? (_enumValues = CreateObjectSet<EnumValue>("EnumValues")); }
		}
		private ObjectSet<EnumValue> _enumValues;

		public ObjectSet<EthnicGroup> EthnicGroups
		{
			get { return _ethnicGroups  ?? (_ethnicGroups = CreateObjectSet<EthnicGroup>("EthnicGroups")); }
		}
		private ObjectSet<EthnicGroup> _ethnicGroups;

		public ObjectSet<Facility> Facilities
		{
			// The type Facility pairs with the set "Facilities", with the same y-to-ies plural
			// seen in AllergySeverities.
			get { return _facilities  ?? (_facilities = CreateObjectSet<Facility>("Facilities")); }
		}
		private ObjectSet<Facility> _facilities;

		public ObjectSet<FacilityType> FacilityTypes
		{
			get { return _facilityTypes  ?? (_facilityTypes = CreateObjectSet<FacilityType>("FacilityTypes")); }
		}
		private ObjectSet<FacilityType> _facilityTypes;

		public ObjectSet<FileUpload> FileUploads
		{
			get { return _fileUploads  ?? (_fileUploads = CreateObjectSet<FileUpload>("FileUploads")); }
		}
		private ObjectSet<FileUpload> _fileUploads;

		public ObjectSet<FileUploadType> FileUploadTypes
		{
			get { return _fileUploadTypes  ?? (_fileUploadTypes = CreateObjectSet<FileUploadType>("FileUploadTypes")); }
		}
		private ObjectSet<FileUploadType> _fileUploadTypes;

		public ObjectSet<ForeignDataSet> ForeignDataSets
		{
			get { return _foreignDataSets  ?? (_foreignDataSets = CreateObjectSet<ForeignDataSet>("ForeignDataSets")); }
		}
		private ObjectSet<ForeignDataSet> _foreignDataSets;

		public ObjectSet<ForeignDataValue> ForeignDataValues
		{
			// ForeignDataValues and ForeignDataSets share no field. The first read of each makes
			// its own CreateObjectSet call.
			get { return _foreignDataValues  ?? (_foreignDataValues = CreateObjectSet<ForeignDataValue>("ForeignDataValues")); }
		}
		private ObjectSet<ForeignDataValue> _foreignDataValues;

		public ObjectSet<ForeignDocument> ForeignDocuments
		{
			get { return _foreignDocuments  ?? (_foreignDocuments = CreateObjectSet<ForeignDocument>("ForeignDocuments")); }
		}
		private ObjectSet<ForeignDocument> _foreignDocuments;

		public ObjectSet<FormularyDrug> FormularyDrugs
		{
			get { return _formularyDrugs  ?? (_formularyDrugs = CreateObjectSet<FormularyDrug>("FormularyDrugs")); }
		}
		private ObjectSet<FormularyDrug> _formularyDrugs;

		public ObjectSet<Gender> Genders
		{
			get { return _genders  ?? (_genders = CreateObjectSet<Gender>("Genders")); }
		}
		private ObjectSet<Gender> _genders;

		public ObjectSet<HL7CodeSystems> HL7CodeSystems
		{
			// HL7CodeSystems is already plural as a type. Property, type and set string are all
			// one name.
			get { return _hL7CodeSystems  ?? (_hL7CodeSystems = CreateObjectSet<HL7CodeSystems>("HL7CodeSystems")); }
		}
		private ObjectSet<HL7CodeSystems> _hL7CodeSystems;

		public ObjectSet<HospitalService> HospitalServices
		{
			get { return _hospitalServices  ?? (_hospitalServices = CreateObjectSet<HospitalService>("HospitalServices")); }
		}
		private ObjectSet<HospitalService> _hospitalServices;

		public ObjectSet<InMessage> InMessages
		{
			get { return _inMessages  ?? (_inMessages = CreateObjectSet<InMessage>("InMessages")); }
		}
		private ObjectSet<InMessage> _inMessages;

		public ObjectSet<Insurance> Insurances
		{
			get { return _insurances  ?? (_insurances = CreateObjectSet<Insurance>("Insurances")); }
		}
		private ObjectSet<Insurance> _insurances;

		public ObjectSet<IO_Units> IO_Units
		{
			// Applying the naming rule to IO_Units gives _iO_Units, lowering only the I.
			get { return _iO_Units  ?? (_iO_Units = CreateObjectSet<IO_Units>("IO_Units")); }
		}
		private ObjectSet<IO_Units> _iO_Units;

		public ObjectSet<LabSet> LabSets
		{
			get { return _labSets  ?? (_labSets = CreateObjectSet<LabSet>("LabSets")); }
		}
		private ObjectSet<LabSet> _labSets;

		public ObjectSet<LabSets_LabTests> LabSets_LabTests
		{
			get { return _labSets_LabTests  ?? (_labSets_LabTests = CreateObjectSet<LabSets_LabTests>("LabSets_LabTests")); }
		}
		private ObjectSet<LabSets_LabTests> _labSets_LabTests;

		public ObjectSet<LabTest> LabTests
		{
			get { return _labTests  ?? (_labTests = CreateObjectSet<LabTest>("LabTests")); }
		}
		private ObjectSet<LabTest> _labTests;

		public ObjectSet<Language> Languages
		{
			get { return _languages  ?? (_languages = CreateObjectSet<Language>("Languages")); }
		}
		private ObjectSet<Language> _languages;

		public ObjectSet<Location> Locations
		{
			get { return _locations  ?? (_locations = CreateObjectSet<Location>("Locations")); }
		}
		private ObjectSet<Location> _locations;

		public ObjectSet<LocationType> LocationTypes
		{
			get { return _locationTypes  ?? (_locationTypes = CreateObjectSet<LocationType>("LocationTypes")); }
		}
		private ObjectSet<LocationType> _locationTypes;

		public ObjectSet<LogAuthentication> LogAuthentications
		{
			// LogAuthentications and LogFailedAuthentications are separate sets. Reading one
			// neither creates nor caches the other.
			get { return _logAuthentications  ?? (_logAuthentications = CreateObjectSet<LogAuthentication>("LogAuthentications")); }
		}
		private ObjectSet<LogAuthentication> _logAuthentications;

		public ObjectSet<LogFailedAuthentication> LogFailedAuthentications
		{
			get { return _logFailedAuthentications  ?? (_logFailedAuthentications = CreateObjectSet<LogFailedAuthentication>("LogFailedAuthentications")); }
		}
		private ObjectSet<LogFailedAuthentication> _logFailedAuthentications;

		public ObjectSet<LogPassword> LogPasswords
		{
			get { return _logPasswords  ?? (_logPasswords = CreateObjectSet<LogPassword>("LogPasswords")); }
		}
		private ObjectSet<LogPassword> _logPasswords;

		public ObjectSet<LogPatientAccess> LogPatientAccesses
		{
			get { return _logPatientAccesses  ?? (_logPatientAccesses = CreateObjectSet<LogPatientAccess>("LogPatientAccesses")); }
		}
		private ObjectSet<LogPatientAccess> _logPatientAccesses;

		public ObjectSet<LogRecordAccess> LogRecordAccesses
		{
			get { return _logRecordAccesses  ?? (_logRecordAccesses = CreateObjectSet<LogRecordAccess>("LogRecordAccesses")); }
		}
		private ObjectSet<LogRecordAccess> _logRecordAccesses;

		/// <summary>
		/// Same split as AgentStatus: the type is MaritalStatu and the set is "MaritalStatus".
		/// </summary>
		public ObjectSet<MaritalStatu> MaritalStatus
		{
			// The naming rule gives _maritalStatus, so field, property and set string all read
			// MaritalStatus. The type argument alone is MaritalStatu.
			get { return _maritalStatus  ?? (_maritalStatus = CreateObjectSet<MaritalStatu>("MaritalStatus")); }
		}
		private ObjectSet<MaritalStatu> _maritalStatus;

		public ObjectSet<MonitorCategory> MonitorCategories
		{
			get { return _monitorCategories  ?? (_monitorCategories = CreateObjectSet<MonitorCategory>("MonitorCategories")); }
		}
		private ObjectSet<MonitorCategory> _monitorCategories;

		public ObjectSet<MonitorStatus> MonitorStatuses
		{
			get { return _monitorStatuses  ?? (_monitorStatuses = CreateObjectSet<MonitorStatus>("MonitorStatuses")); }
		}
		private ObjectSet<MonitorStatus> _monitorStatuses;

		public ObjectSet<MU_Stage1> MU_Stage1
		{
			// MU_Stage1 keeps its set name without a plural. The string must equal "MU_Stage1"
			// exactly.
			get { return _mU_Stage1  ?? (_mU_Stage1 = CreateObjectSet<MU_Stage1>("MU_Stage1")); }
		}
		private ObjectSet<MU_Stage1> _mU_Stage1;

		public ObjectSet<Nationality> Nationalities
		{
			// The type Nationality pairs with the set "Nationalities". Only the string form
			// reaches the model lookup.
			get { return _nationalities  ?? (_nationalities = CreateObjectSet<Nationality>("Nationalities")); }
		}
		private ObjectSet<Nationality> _nationalities;

		public ObjectSet<OrderDrugInterval> OrderDrugIntervals
		{
			get { return _orderDrugIntervals  ?? (_orderDrugIntervals = CreateObjectSet<OrderDrugInterval>("OrderDrugIntervals")); }
		}
		private ObjectSet<OrderDrugInterval> _orderDrugIntervals;

		public ObjectSet<OrderDrug> OrderDrugs
		{
			get { return _orderDrugs  ?? (_orderDrugs = CreateObjectSet<OrderDrug>("OrderDrugs")); }
		}
		private ObjectSet<OrderDrug> _orderDrugs;

		public ObjectSet<OrderIndication> OrderIndications
		{
			get { return _orderIndications  ?? (_orderIndications = CreateObjectSet<OrderIndication>("OrderIndications")); }
		}
		private ObjectSet<OrderIndication> _orderIndications;

		public ObjectSet<OrderProperty> OrderProperties
		{
			// The type OrderProperty pairs with the set "OrderProperties".
			// OrderProperties_EnumTypes below is a different set with its own type.
			get { return _orderProperties  ?? (_orderProperties = CreateObjectSet<OrderProperty>("OrderProperties")); }
		}
		private ObjectSet<OrderProperty> _orderProperties;

		public ObjectSet<OrderProperties_EnumTypes> OrderProperties_EnumTypes
		{
			get { return _orderProperties_EnumTypes  ?? (_orderProperties_EnumTypes = CreateObjectSet<OrderProperties_EnumTypes>("OrderProperties_EnumTypes")); }
		}
		private ObjectSet<OrderProperties_EnumTypes> _orderProperties_EnumTypes;

		public ObjectSet<Order> Orders
		{
			get { return _orders  ?? (_orders = CreateObjectSet<Order>("Orders")); }
		}
		private ObjectSet<Order> _orders;

		public ObjectSet<OrderSet> OrderSets
		{
			get { return _orderSets  ?? (_orderSets = CreateObjectSet<OrderSet>("OrderSets")); }
		}
		private ObjectSet<OrderSet> _orderSets;

		public ObjectSet<OrderSets_Orders> OrderSets_Orders
		{
			get { return _orderSets_Orders  ?? (_orderSets_Orders = CreateObjectSet<OrderSets_Orders>("OrderSets_Orders")); }
		}
		private ObjectSet<OrderSets_Orders> _orderSets_Orders;

		public ObjectSet<OrderSetType> OrderSetTypes
		{
			get { return _orderSetTypes  ?? (_orderSetTypes = CreateObjectSet<OrderSetType>("OrderSetTypes")); }
		}
		private ObjectSet<OrderSetType> _orderSetTypes;

		public ObjectSet<OrderType> OrderTypes
		{
			get { return _orderTypes  ?? (_orderTypes = CreateObjectSet<OrderType>("OrderTypes")); }
		}
		private ObjectSet<OrderType> _orderTypes;

		public ObjectSet<OrderUrgencyType> OrderUrgencyTypes
		{
			get { return _orderUrgencyTypes  ?? (_orderUrgencyTypes = CreateObjectSet<OrderUrgencyType>("OrderUrgencyTypes")); }
		}
		private ObjectSet<OrderUrgencyType> _orderUrgencyTypes;

		public ObjectSet<OutMessage> OutMessages
		{
			get { return _outMessages  ?? (_outMessages = CreateObjectSet<OutMessage>("OutMessages")); }
		}
		private ObjectSet<OutMessage> _outMessages;

		public ObjectSet<PatientClass> PatientClasses
		{
			get { return _patientClasses  ?? (_patientClasses = CreateObjectSet<PatientClass>("PatientClasses")); }
		}
		private ObjectSet<PatientClass> _patientClasses;

		public ObjectSet<Patient> Patients
		{
			// Patients works like every other set. Its field holds one ObjectSet for this context,
			// and rows come fresh from the database each time a query on it is enumerated.
			get { return _patients  ?? (_patients = CreateObjectSet<Patient>("Patients")); }
		}
		private ObjectSet<Patient> _patients;

		public ObjectSet<PatientStatus> PatientStatuses
		{
			get { return _patientStatuses  ?? (_patientStatuses = CreateObjectSet<PatientStatus>("PatientStatuses")); }
		}
		private ObjectSet<PatientStatus> _patientStatuses;

		public ObjectSet<PatientType> PatientTypes
		{
			get { return _patientTypes  ?? (_patientTypes = CreateObjectSet<PatientType>("PatientTypes")); }
		}
		private ObjectSet<PatientType> _patientTypes;

		public ObjectSet<PatientVisit> PatientVisits
		{
			get { return _patientVisits  ?? (_patientVisits = CreateObjectSet<PatientVisit>("PatientVisits")); }
		}
		private ObjectSet<PatientVisit> _patientVisits;

		public ObjectSet<PhDispenserType> PhDispenserTypes
		{
			get { return _phDispenserTypes  ?? (_phDispenserTypes = CreateObjectSet<PhDispenserType>("PhDispenserTypes")); }
		}
		private ObjectSet<PhDispenserType> _phDispenserTypes;

		public ObjectSet<PhysiologicData> PhysiologicDatas
		{
			// The set name "PhysiologicDatas" is passed exactly as written. The plural the model
			// uses must be kept, whatever its spelling.
			get { return _physiologicDatas  ?? (_physiologicDatas = CreateObjectSet<PhysiologicData>("PhysiologicDatas")); }
		}
		private ObjectSet<PhysiologicData> _physiologicDatas;

		public ObjectSet<Practice> Practices
		{
			get { return _practices  ?? (_practices = CreateObjectSet<Practice>("Practices")); }
		}
		private ObjectSet<Practice> _practices;

		public ObjectSet<Printout> Printouts
		{
			get { return _printouts  ?? (_printouts = CreateObjectSet<Printout>("Printouts")); }
		}
		private ObjectSet<Printout> _printouts;

		public ObjectSet<ProblemCategory> ProblemCategories
		{
			// The type ProblemCategory pairs with the set "ProblemCategories", and ProcCategories
			// and ProcedureCategories further down are separate sets.
			get { return _problemCategories  ?? (_problemCategories = CreateObjectSet<ProblemCategory>("ProblemCategories")); }
		}
		private ObjectSet<ProblemCategory> _problemCategories;

		public ObjectSet<Problem> Problems
		{
			get { return _problems  ?? (_problems = CreateObjectSet<Problem>("Problems")); }
		}
		private ObjectSet<Problem> _problems;

		public ObjectSet<ProcCategory> ProcCategories
		{
			get { return _procCategories  ?? (_procCategories = CreateObjectSet<ProcCategory>("ProcCategories")); }
		}
		private ObjectSet<ProcCategory> _procCategories;

		public ObjectSet<ProcCodes_Categories> ProcCodes_Categories
		{
			get { return _procCodes_Categories  ?? (_procCodes_Categories = CreateObjectSet<ProcCodes_Categories>("ProcCodes_Categories")); }
		}
		private ObjectSet<ProcCodes_Categories> _procCodes_Categories;

		public ObjectSet<ProcCodes_DxCodes> ProcCodes_DxCodes
		{
			get { return _procCodes_DxCodes  ?? (_procCodes_DxCodes = CreateObjectSet<ProcCodes_DxCodes>("ProcCodes_DxCodes")); }
		}
		private ObjectSet<ProcCodes_DxCodes> _procCodes_DxCodes;

		public ObjectSet<ProcedureCategory> ProcedureCategories
		{
			get { return _procedureCategories  ?? (_procedureCategories = CreateObjectSet<ProcedureCategory>("ProcedureCategories")); }
		}
		private ObjectSet<ProcedureCategory> _procedureCategories;

		public ObjectSet<Procedure> Procedures
		{
			get { return _procedures  ?? (_procedures = CreateObjectSet<Procedure>("Procedures")); }
		}
		private ObjectSet<Procedure> _procedures;

		public ObjectSet<ProCode> ProCodes
		{
			get { return _proCodes  ?? (_proCodes = CreateObjectSet<ProCode>("ProCodes")); }
		}
		private ObjectSet<ProCode> _proCodes;

		public ObjectSet<Product> Products
		{
			get { return _products  ?? (_products = CreateObjectSet<Product>("Products")); }
		}
		private ObjectSet<Product> _products;

		public ObjectSet<Pt_Accounts> Pt_Accounts
		{
			// Pt_Accounts and BA_Accounts are different sets with different entity types. Their
			// fields cannot be swapped without a compile error.
			get { return _pt_Accounts  ?? (_pt_Accounts = CreateObjectSet<Pt_Accounts>("Pt_Accounts")); }
		}
		private ObjectSet<Pt_Accounts> _pt_Accounts;

		public ObjectSet<Pt_Allergies> Pt_Allergies
		{
			get { return _pt_Allergies  ?? (_pt_Allergies = CreateObjectSet<Pt_Allergies>("Pt_Allergies")); }
		}
		private ObjectSet<Pt_Allergies> _pt_Allergies;

		public ObjectSet<Pt_Allergy_Reactions> Pt_Allergy_Reactions
		{
			get { return _pt_Allergy_Reactions  ?? (_pt_Allergy_Reactions = CreateObjectSet<Pt_Allergy_Reactions>("Pt_Allergy_Reactions")); }
		}
		private ObjectSet<Pt_Allergy_Reactions> _pt_Allergy_Reactions;

		public ObjectSet<Pt_Checklist_Items> Pt_Checklist_Items
		{
			get { return _pt_Checklist_Items  ?? (_pt_Checklist_Items = CreateObjectSet<Pt_Checklist_Items>("Pt_Checklist_Items")); }
		}
		private ObjectSet<Pt_Checklist_Items> _pt_Checklist_Items;

		public ObjectSet<Pt_Checklists> Pt_Checklists
		{
			get { return _pt_Checklists  ?? (_pt_Checklists = CreateObjectSet<Pt_Checklists>("Pt_Checklists")); }
		}
		private ObjectSet<Pt_Checklists> _pt_Checklists;

		public ObjectSet<Pt_Consents> Pt_Consents
		{
			get { return _pt_Consents  ?? (_pt_Consents = CreateObjectSet<Pt_Consents>("Pt_Consents")); }
		}
		private ObjectSet<Pt_Consents> _pt_Consents;

		public ObjectSet<Pt_Documents> Pt_Documents
		{
			get { return _pt_Documents  ?? (_pt_Documents = CreateObjectSet<Pt_Documents>("Pt_Documents")); }
		}
		private ObjectSet<Pt_Documents> _pt_Documents;

		public ObjectSet<Pt_DrugInteractionAlerts> Pt_DrugInteractionAlerts
		{
			get { return _pt_DrugInteractionAlerts  ?? (_pt_DrugInteractionAlerts = CreateObjectSet<Pt_DrugInteractionAlerts>("Pt_DrugInteractionAlerts")); }
		}
		private ObjectSet<Pt_DrugInteractionAlerts> _pt_DrugInteractionAlerts;

		public ObjectSet<Pt_Entries> Pt_Entries
		{
			get { return _pt_Entries  ?? (_pt_Entries = CreateObjectSet<Pt_Entries>("Pt_Entries")); }
		}
		private ObjectSet<Pt_Entries> _pt_Entries;

		public ObjectSet<Pt_Foreigns> Pt_Foreigns
		{
			get { return _pt_Foreigns  ?? (_pt_Foreigns = CreateObjectSet<Pt_Foreigns>("Pt_Foreigns")); }
		}
		private ObjectSet<Pt_Foreigns> _pt_Foreigns;

		public ObjectSet<Pt_Guarantors> Pt_Guarantors
		{
			get { return _pt_Guarantors  ?? (_pt_Guarantors = CreateObjectSet<Pt_Guarantors>("Pt_Guarantors")); }
		}
		private ObjectSet<Pt_Guarantors> _pt_Guarantors;

		public ObjectSet<Pt_Insurances> Pt_Insurances
		{
			get { return _pt_Insurances  ?? (_pt_Insurances = CreateObjectSet<Pt_Insurances>("Pt_Insurances")); }
		}
		private ObjectSet<Pt_Insurances> _pt_Insurances;

		public ObjectSet<Pt_LabOrders> Pt_LabOrders
		{
			get { return _pt_LabOrders  ?? (_pt_LabOrders = CreateObjectSet<Pt_LabOrders>("Pt_LabOrders")); }
		}
		private ObjectSet<Pt_LabOrders> _pt_LabOrders;

		public ObjectSet<Pt_LabResults> Pt_LabResults
		{
			get { return _pt_LabResults  ?? (_pt_LabResults = CreateObjectSet<Pt_LabResults>("Pt_LabResults")); }
		}
		private ObjectSet<Pt_LabResults> _pt_LabResults;

		public ObjectSet<Pt_Medications> Pt_Medications
		{
			get { return _pt_Medications  ?? (_pt_Medications = CreateObjectSet<Pt_Medications>("Pt_Medications")); }
		}
		private ObjectSet<Pt_Medications> _pt_Medications;

		public ObjectSet<Pt_NextOfKins> Pt_NextOfKins
		{
			get { return _pt_NextOfKins  ?? (_pt_NextOfKins = CreateObjectSet<Pt_NextOfKins>("Pt_NextOfKins")); }
		}
		private ObjectSet<Pt_NextOfKins> _pt_NextOfKins;

		public ObjectSet<Pt_Order_Properties> Pt_Order_Properties
		{
			// Pt_Order_Properties, OrderProperties and OrderProperties_EnumTypes each resolve to
			// their own set by string. A typo between these similar names fails only at first
			// read.
			get { return _pt_Order_Properties  ?? (_pt_Order_Properties = CreateObjectSet<Pt_Order_Properties>("Pt_Order_Properties")); }
		}
		private ObjectSet<Pt_Order_Properties> _pt_Order_Properties;

		public ObjectSet<Pt_OrderDrugs> Pt_OrderDrugs
		{
			get { return _pt_OrderDrugs  ?? (_pt_OrderDrugs = CreateObjectSet<Pt_OrderDrugs>("Pt_OrderDrugs")); }
		}
		private ObjectSet<Pt_OrderDrugs> _pt_OrderDrugs;

		public ObjectSet<Pt_Orders> Pt_Orders
		{
			get { return _pt_Orders  ?? (_pt_Orders = CreateObjectSet<Pt_Orders>("Pt_Orders")); }
		}
		private ObjectSet<Pt_Orders> _pt_Orders;

		public ObjectSet<Pt_Printouts> Pt_Printouts
		{
			get { return _pt_Printouts  ?? (_pt_Printouts = CreateObjectSet<Pt_Printouts>("Pt_Printouts")); }
		}
		private ObjectSet<Pt_Printouts> _pt_Printouts;

		public ObjectSet<Pt_Problems> Pt_Problems
		{
			get { return _pt_Problems  ?? (_pt_Problems = CreateObjectSet<Pt_Problems>("Pt_Problems")); }
		}
		private ObjectSet<Pt_Problems> _pt_Problems;

		public ObjectSet<Pt_Procedures> Pt_Procedures
		{
			get { return _pt_Procedures  ?? (_pt_Procedures = CreateObjectSet<Pt_Procedures>("Pt_Procedures")); }
		}
		private ObjectSet<Pt_Procedures> _pt_Procedures;

		public ObjectSet<Pt_RadiologyOrders> Pt_RadiologyOrders
		{
			get { return _pt_RadiologyOrders  ?? (_pt_RadiologyOrders = CreateObjectSet<Pt_RadiologyOrders>("Pt_RadiologyOrders")); }
		}
		private ObjectSet<Pt_RadiologyOrders> _pt_RadiologyOrders;

		public ObjectSet<Pt_RadiologyResults> Pt_RadiologyResults
		{
			get { return _pt_RadiologyResults  ?? (_pt_RadiologyResults = CreateObjectSet<Pt_RadiologyResults>("Pt_RadiologyResults")); }
		}
		private ObjectSet<Pt_RadiologyResults> _pt_RadiologyResults;

		public ObjectSet<Pt_VitalSigns> Pt_VitalSigns
		{
			get { return _pt_VitalSigns  ?? (_pt_VitalSigns = CreateObjectSet<Pt_VitalSigns>("Pt_VitalSigns")); }
		}
		private ObjectSet<Pt_VitalSigns> _pt_VitalSigns;

		public ObjectSet<Pv_CodingImports> Pv_CodingImports
		{
			get { return _pv_CodingImports  ?? (_pv_CodingImports = CreateObjectSet<Pv_CodingImports>("Pv_CodingImports")); }
		}
		/// <summary>
		/// Pv_CodingImports follows the shared-name pattern, with property, type and set all
		/// spelled the same.
		/// </summary>
		private ObjectSet<Pv_CodingImports> _pv_CodingImports;

		public ObjectSet<Pv_Diagnoses> Pv_Diagnoses
		{
			get { return _pv_Diagnoses  ?? (_pv_Diagnoses = CreateObjectSet<Pv_Diagnoses>("Pv_Diagnoses")); }
		}
		private ObjectSet<Pv_Diagnoses> _pv_Diagnoses;

		public ObjectSet<Pv_Entries> Pv_Entries
		{
			get { return _pv_Entries  ?? (_pv_Entries = CreateObjectSet<Pv_Entries>("Pv_Entries")); }
		}
		private ObjectSet<Pv_Entries> _pv_Entries;

		public ObjectSet<Pv_LabResults> Pv_LabResults
		{
			get { return _pv_LabResults  ?? (_pv_LabResults = CreateObjectSet<Pv_LabResults>("Pv_LabResults")); }
		}
		private ObjectSet<Pv_LabResults> _pv_LabResults;

		public ObjectSet<Pv_NegProblems> Pv_NegProblems
		{
			get { return _pv_NegProblems  ?? (_pv_NegProblems = CreateObjectSet<Pv_NegProblems>("Pv_NegProblems")); }
		}
		private ObjectSet<Pv_NegProblems> _pv_NegProblems;

		public ObjectSet<Pv_Procedures> Pv_Procedures
		{
			get { return _pv_Procedures  ?? (_pv_Procedures = CreateObjectSet<Pv_Procedures>("Pv_Procedures")); }
		}
		private ObjectSet<Pv_Procedures> _pv_Procedures;

		public ObjectSet<Pv_QAEntries> Pv_QAEntries
		{
			get { return _pv_QAEntries  ?? (_pv_QAEntries = CreateObjectSet<Pv_QAEntries>("Pv_QAEntries")); }
		}
		private ObjectSet<Pv_QAEntries> _pv_QAEntries;

		public ObjectSet<Pv_VitalSigns> Pv_VitalSigns
		{
			get { return _pv_VitalSigns  ?? (_pv_VitalSigns = CreateObjectSet<Pv_VitalSigns>("Pv_VitalSigns")); }
		}
		private ObjectSet<Pv_VitalSigns> _pv_VitalSigns;

		public ObjectSet<QACategory> QACategories
		{
			// The naming rule turns QACategories into _qACategories, lowering only the Q.
			get { return _qACategories  ?? (_qACategories = CreateObjectSet<QACategory>("QACategories")); }
		}
		private ObjectSet<QACategory> _qACategories;

		public ObjectSet<QAIndicator> QAIndicators
		{
			get { return _qAIndicators  ?? (_qAIndicators = CreateObjectSet<QAIndicator>("QAIndicators")); }
		}
		private ObjectSet<QAIndicator> _qAIndicators;

		public ObjectSet<QAIndicators_QAIndicatorTypes> QAIndicators_QAIndicatorTypes
		{
			// QAIndicators_QAIndicatorTypes, QAIndicators and QAIndicatorTypes are three
			// independent sets. Each is created only on its own first read.
			get { return _qAIndicators_QAIndicatorTypes  ?? (_qAIndicators_QAIndicatorTypes = CreateObjectSet<QAIndicators_QAIndicatorTypes>("QAIndicators_QAIndicatorTypes")); }
		}
		private ObjectSet<QAIndicators_QAIndicatorTypes> _qAIndicators_QAIndicatorTypes;

		public ObjectSet<QAIndicatorType> QAIndicatorTypes
		{
			get { return _qAIndicatorTypes  ?? (_qAIndicatorTypes = CreateObjectSet<QAIndicatorType>("QAIndicatorTypes")); }
		}
		private ObjectSet<QAIndicatorType> _qAIndicatorTypes;

		public ObjectSet<QualityInterface> QualityInterfaces
		{
			get { return _qualityInterfaces  ?? (_qualityInterfaces = CreateObjectSet<QualityInterface>("QualityInterfaces")); }
		}
		private ObjectSet<QualityInterface> _qualityInterfaces;

		public ObjectSet<QualityProvider> QualityProviders
		{
			get { return _qualityProviders  ?? (_qualityProviders = CreateObjectSet<QualityProvider>("QualityProviders")); }
		}
		private ObjectSet<QualityProvider> _qualityProviders;

		public ObjectSet<Race> Races
		{
			get { return _races  ?? (_races = CreateObjectSet<Race>("Races")); }
		}
		private ObjectSet<Race> _races;

		public ObjectSet<RadiologyTest> RadiologyTests
		{
			get { return _radiologyTests  ?? (_radiologyTests = CreateObjectSet<RadiologyTest>("RadiologyTests")); }
		}
		private ObjectSet<RadiologyTest> _radiologyTests;

		public ObjectSet<Relationship> Relationships
		{
			get { return _relationships  ?? (_relationships = CreateObjectSet<Relationship>("Relationships")); }
		}
		private ObjectSet<Relationship> _relationships;

		public ObjectSet<Religion> Religions
		{
			get { return _religions  ?? (_religions = CreateObjectSet<Religion>("Religions")); }
		}
		private ObjectSet<Religion> _religions;

		public ObjectSet<Role> Roles
		{
			get { return _roles  ?? (_roles = CreateObjectSet<Role>("Roles")); }
		}
		private ObjectSet<Role> _roles;

		public ObjectSet<Room> Rooms
		{
			get { return _rooms  ?? (_rooms = CreateObjectSet<Room>("Rooms")); }
		}
		private ObjectSet<Room> _rooms;

		public ObjectSet<SignatureType> SignatureTypes
		{
			get { return _signatureTypes  ?? (_signatureTypes = CreateObjectSet<SignatureType>("SignatureTypes")); }
		}
		private ObjectSet<SignatureType> _signatureTypes;

		public ObjectSet<Staff> Staffs
		{
			// Staffs and Doc_Staffs are separate sets. Objects from both are tracked by this one
			// context once read.
			get { return _staffs  ?? (_staffs = CreateObjectSet<Staff>("Staffs")); }
		}
		private ObjectSet<Staff> _staffs;

		public ObjectSet<StaffType> StaffTypes
		{
			get { return _staffTypes  ?? (_staffTypes = CreateObjectSet<StaffType>("StaffTypes")); }
		}
		private ObjectSet<StaffType> _staffTypes;

		public ObjectSet<Surgeon> Surgeons
		{
			get { return _surgeons  ?? (_surgeons = CreateObjectSet<Surgeon>("Surgeons")); }
		}
		private ObjectSet<Surgeon> _surgeons;

		public ObjectSet<SvrSetting> SvrSettings
		{
			get { return _svrSettings  ?? (_svrSettings = CreateObjectSet<SvrSetting>("SvrSettings")); }
		}
		private ObjectSet<SvrSetting> _svrSettings;

		public ObjectSet<sysdiagram> sysdiagrams
		{
			// Both the type and the set use the lower-case name sysdiagram and "sysdiagrams". The
			// string is passed exactly as written, so its casing must match the model.
			get { return _sysdiagrams  ?? (_sysdiagrams = CreateObjectSet<sysdiagram>("sysdiagrams")); }
		}
		private ObjectSet<sysdiagram> _sysdiagrams;

		public ObjectSet<TaskRun> TaskRuns
		{
			get { return _taskRuns  ?? (_taskRuns = CreateObjectSet<TaskRun>("TaskRuns")); }
		}
		private ObjectSet<TaskRun> _taskRuns;

		public ObjectSet<Task> Tasks
		{
			// Task in the type argument is resolved by ordinary C# name lookup from inside
			// namespace RaltaZo. Any change to using directives here must keep that lookup
			// unambiguous.
			get { return _tasks  ?? (_tasks = CreateObjectSet<Task>("Tasks")); }
		}
		private ObjectSet<Task> _tasks;

		public ObjectSet<TransactionLog> TransactionLogs
		{
			get { return _transactionLogs  ?? (_transactionLogs = CreateObjectSet<TransactionLog>("TransactionLogs")); }
		}
		private ObjectSet<TransactionLog> _transactionLogs;

		public ObjectSet<Unit> Units
		{
			get { return _units  ?? (_units = CreateObjectSet<Unit>("Units")); }
		}
		private ObjectSet<Unit> _units;

		public ObjectSet<User_eRxCredentials> User_eRxCredentials
		{
			// User_eRxCredentials keeps its mixed-case name in the property, the type and the
			// string. The field lowers only its first letter, giving _user_eRxCredentials.
			get { return _user_eRxCredentials  ?? (_user_eRxCredentials = CreateObjectSet<User_eRxCredentials>("User_eRxCredentials")); }
		}
		private ObjectSet<User_eRxCredentials> _user_eRxCredentials;

		public ObjectSet<User_Fingerprints> User_Fingerprints
		{
			get { return _user_Fingerprints  ?? (_user_Fingerprints = CreateObjectSet<User_Fingerprints>("User_Fingerprints")); }
		}
		private ObjectSet<User_Fingerprints> _user_Fingerprints;

		public ObjectSet<UserPassword> UserPasswords
		{
			get { return _userPasswords  ?? (_userPasswords = CreateObjectSet<UserPassword>("UserPasswords")); }
		}
		private ObjectSet<UserPassword> _userPasswords;

		public ObjectSet<Users_Roles> Users_Roles
		{
			get { return _users_Roles  ?? (_users_Roles = CreateObjectSet<Users_Roles>("Users_Roles")); }
		}
		private ObjectSet<Users_Roles> _users_Roles;

		/// <summary>
		/// The set name here is "UserTLAS" in that exact casing. Any rename must match the model's
		/// set name.
		/// </summary>
		public ObjectSet<UserTLA> UserTLAS
		{
			// The field _userTLAS keeps the same capital S as the property. It lowers only the
			// first character, as the naming rule requires.
			get { return _userTLAS  ?? (_userTLAS = CreateObjectSet<UserTLA>("UserTLAS")); }
		}
		private ObjectSet<UserTLA> _userTLAS;

		public ObjectSet<UserToken> UserTokens
		{
			get { return _userTokens  ?? (_userTokens = CreateObjectSet<UserToken>("UserTokens")); }
		}
		private ObjectSet<UserToken> _userTokens;

		public ObjectSet<UserType> UserTypes
		{
			get { return _userTypes  ?? (_userTypes = CreateObjectSet<UserType>("UserTypes")); }
		}
		private ObjectSet<UserType> _userTypes;

		public ObjectSet<USStateCode> USStateCodes
		{
			// Worked naming example: USStateCodes becomes _uSStateCodes, since only the first U is
			// lowered.
			get { return _uSStateCodes  ?? (_uSStateCodes = CreateObjectSet<USStateCode>("USStateCodes")); }
		}
		private ObjectSet<USStateCode> _uSStateCodes;

		public ObjectSet<Vaccine> Vaccines
		{
			get { return _vaccines  ?? (_vaccines = CreateObjectSet<Vaccine>("Vaccines")); }
		}
		private ObjectSet<Vaccine> _vaccines;

		public ObjectSet<ValidationDef> ValidationDefs
		{
			// ValidationDefs has no special handling here. Any checks on its rows happen outside
			// this context.
			get { return _validationDefs  ?? (_validationDefs = CreateObjectSet<ValidationDef>("ValidationDefs")); }
		}
		private ObjectSet<ValidationDef> _validationDefs;

		public ObjectSet<VisitTypes_DTTemplates> VisitTypes_DTTemplates
		{
			get { return _visitTypes_DTTemplates  ?? (_visitTypes_DTTemplates = CreateObjectSet<VisitTypes_DTTemplates>("VisitTypes_DTTemplates")); }
		}
		private ObjectSet<VisitTypes_DTTemplates> _visitTypes_DTTemplates;

		/// <summary>
		/// Sets are created lazily, so the order of these properties has no effect on behaviour.
		/// New sets can be added anywhere.
		/// </summary>
		public ObjectSet<Drug> Drugs
		{
			// Drugs and the Drug-prefixed sets above, such as DrugForms and DrugRoutes, are
			// unrelated as far as this context is concerned. Each getter touches only its own
			// field.
			get { return _drugs  ?? (_drugs = CreateObjectSet<Drug>("Drugs")); }
		}
		private ObjectSet<Drug> _drugs;

		public ObjectSet<ImportDataMapping> ImportDataMappings
		{
			// ImportDataMappings is cached like the others. Its first read makes the only
			// CreateObjectSet call for it on this context.
			get { return _importDataMappings  ?? (_importDataMappings = CreateObjectSet<ImportDataMapping>("ImportDataMappings")); }
		}
		private ObjectSet<ImportDataMapping> _importDataMappings;

		public ObjectSet<Pt_Races> Pt_Races
		{
			// Pt_Races and Races are separate sets. Reading one does not create the other.
			get { return _pt_Races  ?? (_pt_Races = CreateObjectSet<Pt_Races>("Pt_Races")); }
		}
		private ObjectSet<Pt_Races> _pt_Races;

		public ObjectSet<Pv_AnesthesiaStaffs> Pv_AnesthesiaStaffs
		{
			// The naming rule applied to Pv_AnesthesiaStaffs gives _pv_AnesthesiaStaffs, which
			// lowers only the P.
			get { return _pv_AnesthesiaStaffs  ?? (_pv_AnesthesiaStaffs = CreateObjectSet<Pv_AnesthesiaStaffs>("Pv_AnesthesiaStaffs")); }
		}
		private ObjectSet<Pv_AnesthesiaStaffs> _pv_AnesthesiaStaffs;

		public ObjectSet<Audit> Audits
		{
			// Audits is read through the same handler path as every other set. Self-tracking
			// objects in it come back marked unchanged with their tracking flag restored.
			get { return _audits  ?? (_audits = CreateObjectSet<Audit>("Audits")); }
		}
		private ObjectSet<Audit> _audits;

		public ObjectSet<CQMReport> CQMReports
		{
			// CQMReports is independent of CQMs and CQMTypes. Each has its own type, string and
			// cached field.
			get { return _cQMReports  ?? (_cQMReports = CreateObjectSet<CQMReport>("CQMReports")); }
		}
		private ObjectSet<CQMReport> _cQMReports;

		public ObjectSet<Pt_Vaccinations> Pt_Vaccinations
		{
			get { return _pt_Vaccinations  ?? (_pt_Vaccinations = CreateObjectSet<Pt_Vaccinations>("Pt_Vaccinations")); }
		}
		private ObjectSet<Pt_Vaccinations> _pt_Vaccinations;

		public ObjectSet<Pv_Supplys> Pv_Supplys
		{
			// The string "Pv_Supplys" is passed exactly as written. Like "PhysiologicDatas", it
			// must keep the model's spelling and not a corrected plural.
			get { return _pv_Supplys  ?? (_pv_Supplys = CreateObjectSet<Pv_Supplys>("Pv_Supplys")); }
		}
		private ObjectSet<Pv_Supplys> _pv_Supplys;

		public ObjectSet<User> Users
		{
			// Users is the last set declared here, but lazy creation makes its position
			// irrelevant. Like every set, it exists once per context after its first read.
			get { return _users  ?? (_users = CreateObjectSet<User>("Users")); }
		}
		private ObjectSet<User> _users;

    }
}
