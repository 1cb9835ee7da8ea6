-- EMR database ("FendaVik"): the tables and columns that the interface jobs use, in plain T-SQL.
-- The EMREntities model (Model/EMR.ssdl) maps the same tables and columns; LINQ to SQL
-- (Parsers.FendaVikDataContext) uses SvrSettings, Pv_Procedures and Pv_Diagnoses. One statement per ';'.

CREATE TABLE dbo.Patients (
    PatientGUID uniqueidentifier NOT NULL PRIMARY KEY,
    FacilityID int NOT NULL,
    MRN nvarchar(max) NULL,
    AlternativeID nvarchar(max) NULL,
    LastName nvarchar(max) NULL,
    FirstName nvarchar(max) NULL,
    MiddleName nvarchar(max) NULL,
    MothersMaidenName nvarchar(max) NULL,
    DateOfBirth datetime NOT NULL,
    GenderID int NOT NULL,
    MaritalStatusID int NULL,
    RaceID int NULL,
    EthnicGroupID int NULL,
    NationalityID int NULL,
    PrimaryLanguageID int NULL,
    RequireInterpreter bit NULL,
    ReligionID int NULL,
    AddressLine1 nvarchar(max) NULL,
    AddressLine2 nvarchar(max) NULL,
    City nvarchar(max) NULL,
    USStateID int NULL,
    ZIP nvarchar(max) NULL,
    CountryID int NULL,
    Email nvarchar(max) NULL,
    PrimaryPhone nvarchar(max) NULL,
    SecondaryPhone nvarchar(max) NULL,
    BusinessPhone nvarchar(max) NULL,
    SSN nvarchar(max) NULL,
    DeathDateTime datetime NULL,
    DeathIndicatorID int NULL,
    Protected bit NOT NULL,
    ConfidentialCommunicationPreference nvarchar(max) NULL,
    Location nvarchar(max) NULL,
    PriorLocation nvarchar(max) NULL,
    AttendingNPI nvarchar(max) NULL,
    ReferringNPI nvarchar(max) NULL,
    ConsultingNPI nvarchar(max) NULL,
    ServiceCode nvarchar(max) NULL,
    TemporaryLocation nvarchar(max) NULL,
    HL7 nvarchar(max) NULL,
    RawData nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.PatientVisits (
    PatientVisitGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    ReferenceID nvarchar(max) NULL,
    MRN nvarchar(max) NULL,
    AlternativeID nvarchar(max) NULL,
    AccountID nvarchar(max) NULL,
    DeathDateTime datetime NULL,
    DeathIndicatorID int NULL,
    PatientClassID int NULL,
    Location nvarchar(max) NULL,
    AdmissionTypeID int NULL,
    EncounterTypeID int NULL,
    PriorLocation nvarchar(max) NULL,
    AttendingNPI nvarchar(max) NULL,
    ReferringNPI nvarchar(max) NULL,
    ReferringMD nvarchar(max) NULL,
    ConsultingNPI nvarchar(max) NULL,
    HospitalServiceID int NULL,
    TemporaryLocation nvarchar(max) NULL,
    PatientTypeID int NULL,
    AnesthesiaTypeID int NULL,
    VIPIndicator bit NULL,
    Comment nvarchar(max) NULL,
    HL7 nvarchar(max) NULL,
    RawData nvarchar(max) NULL,
    Started datetime NOT NULL,
    CheckIn datetime NULL,
    Description nvarchar(max) NULL,
    Ended datetime NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    RoomID int NULL
);

CREATE TABLE dbo.Facilities (
    FacilityID int NOT NULL PRIMARY KEY,
    PracticeID int NOT NULL,
    Name nvarchar(max) NULL,
    AddressLine1 nvarchar(max) NULL,
    AddressLine2 nvarchar(max) NULL,
    City nvarchar(max) NULL,
    StateID int NULL,
    ZIP nvarchar(max) NULL,
    CountryID int NULL,
    Phone nvarchar(max) NULL,
    Fax nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    SecurityCode nvarchar(max) NULL,
    PortalDomain nvarchar(max) NULL,
    ContactName nvarchar(max) NULL,
    ContactEmail nvarchar(max) NULL,
    ContactPhone nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    NPI nvarchar(max) NULL,
    FacilityTypeID int NULL
);

CREATE TABLE dbo.Genders (
    GenderID int NOT NULL PRIMARY KEY,
    Code nvarchar(max) NULL
);

CREATE TABLE dbo.USStateCodes (
    USStateID int NOT NULL PRIMARY KEY,
    Abbreviation nvarchar(max) NULL,
    Description nvarchar(max) NULL
);

CREATE TABLE dbo.MaritalStatus (
    MaritalStatusID int NOT NULL PRIMARY KEY,
    Name nvarchar(max) NULL,
    Description nvarchar(max) NULL,
    SortOrder int NULL,
    CodeSystem nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Races (
    RaceID int NOT NULL PRIMARY KEY,
    Description nvarchar(max) NULL,
    Tier int NOT NULL
);

CREATE TABLE dbo.Religions (
    ReligionID int NOT NULL PRIMARY KEY,
    Name nvarchar(max) NULL,
    Description nvarchar(max) NULL
);

CREATE TABLE dbo.Languages (
    LanguageID int NOT NULL PRIMARY KEY,
    Code nvarchar(max) NULL,
    Description nvarchar(max) NULL
);

CREATE TABLE dbo.EncounterTypes (
    EncounterTypeID int NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.Surgeons (
    SurgeonID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(max) NULL,
    LastName nvarchar(max) NULL,
    FirstName nvarchar(max) NULL,
    MiddleName nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    ModifiedBy nvarchar(max) NULL,
    DepartmentID int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.ImportDataMappings (
    ImportDataMappingID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TableName nvarchar(max) NULL,
    Description nvarchar(max) NULL,
    PlexusID int NOT NULL
);

CREATE TABLE dbo.InMessages (
    InMessageID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Message nvarchar(max) NULL,
    Received datetime NULL
);

CREATE TABLE dbo.Pv_Procedures (
    Pv_ProcedureGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientVisitGUID uniqueidentifier NOT NULL,
    Name nvarchar(500) NOT NULL DEFAULT N'',
    SortOrder int NOT NULL DEFAULT 0,
    ModifiedBy nvarchar(25) NOT NULL DEFAULT N'',
    LastModified datetime NOT NULL DEFAULT (GETDATE()),
    StatusID int NOT NULL DEFAULT 1
);

CREATE TABLE dbo.Pv_Diagnoses (
    Pv_DiagnosisGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientVisitGUID uniqueidentifier NOT NULL,
    Name nvarchar(500) NOT NULL DEFAULT N'',
    SortOrder int NOT NULL DEFAULT 0,
    ModifiedBy nvarchar(25) NOT NULL DEFAULT N'',
    LastModified datetime NOT NULL DEFAULT (GETDATE()),
    StatusID int NOT NULL DEFAULT 1
);

CREATE TABLE dbo.Pt_Allergies (
    Pt_AllergyGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    AllergenID int NOT NULL,
    Description nvarchar(max) NULL,
    AllergySeverityID int NULL,
    AllergyStart nvarchar(max) NULL,
    AllergyEnd nvarchar(max) NULL,
    ReportedBy nvarchar(max) NULL,
    Comment nvarchar(max) NULL,
    DeleteComment nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    PatientVisitGUID uniqueidentifier NULL
);

CREATE TABLE dbo.Pt_Allergy_Reactions (
    Pt_Allergy_ReactionGUID uniqueidentifier NOT NULL PRIMARY KEY,
    Pt_AllergyGUID uniqueidentifier NOT NULL,
    AllergyReactionID int NOT NULL,
    Description nvarchar(max) NULL,
    Comment nvarchar(max) NULL,
    DeleteComment nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Pt_Entries (
    Pt_EntryGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    EntryID int NOT NULL,
    UserID int NOT NULL,
    ParentGUID uniqueidentifier NULL,
    StringValue nvarchar(max) NULL,
    DateTimeValue datetime NULL,
    NumericValue decimal(18,4) NULL,
    EnumValueID int NULL,
    EntryStart datetime NULL,
    EntryEnd datetime NULL,
    Description nvarchar(max) NULL,
    Comment nvarchar(max) NULL,
    DeleteComment nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Pt_Medications (
    Pt_MedicationGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    DrugID bigint NOT NULL,
    DrugFormID int NULL,
    Dose nvarchar(max) NULL,
    DrugUnitID int NULL,
    DrugRouteID int NULL,
    DrugIntervalID int NULL,
    PRN nvarchar(max) NULL,
    Start nvarchar(max) NULL,
    Stop nvarchar(max) NULL,
    Last nvarchar(max) NULL,
    Comment nvarchar(max) NULL,
    DeleteComment nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    PatientVisitGUID uniqueidentifier NULL
);

CREATE TABLE dbo.Pt_VitalSigns (
    Pt_VitalSignsGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    SBP int NULL,
    DBP int NULL,
    MAP int NULL,
    HR int NULL,
    RR int NULL,
    Pulse int NULL,
    Oxygen nvarchar(max) NULL,
    SpO2 int NULL,
    Temperature decimal(18,4) NULL,
    Pain int NULL,
    Height decimal(18,4) NULL,
    HeightUnit nvarchar(max) NULL,
    Weight decimal(18,4) NULL,
    WeightUnit nvarchar(max) NULL,
    BMI decimal(18,4) NULL,
    MeasuredBy nvarchar(max) NULL,
    MeasuredAt datetime NULL,
    Comment nvarchar(max) NULL,
    DeleteComment nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    PatientVisitGUID uniqueidentifier NULL,
    Source int NULL
);

CREATE TABLE dbo.Drugs (
    DrugID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(max) NULL,
    Description nvarchar(max) NULL,
    Keywords nvarchar(max) NULL,
    GenericID bigint NULL,
    DrugTypeID int NULL,
    RxNormCode nvarchar(max) NULL,
    FDBCode nvarchar(max) NULL,
    CodeSystem nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    SortOrder int NULL,
    Attributes nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL,
    BrandName nvarchar(max) NULL,
    IsControlledSubstance bit NOT NULL
);

CREATE TABLE dbo.Applications (
    ApplicationID int NOT NULL PRIMARY KEY,
    PracticeID int NOT NULL,
    ProductID int NOT NULL,
    DataVersion int NOT NULL,
    ClientVersion decimal(18,4) NOT NULL,
    MinimumClientVersionRequired decimal(18,4) NULL,
    InstallURL nvarchar(max) NULL,
    LicenseCount int NOT NULL,
    SubscriptionStart datetime NOT NULL,
    Expiration datetime NULL,
    PasswordRequirement nvarchar(max) NULL,
    PasswordRequirement2 nvarchar(max) NULL,
    DirectoryServiceID int NULL,
    PreventPreviousPassword int NULL,
    LockAfterFailedAttempts int NULL,
    MultipleLogins int NULL,
    InactivityTimeout int NULL,
    EmergencyAccess int NULL,
    FAR int NULL,
    MinimumPasswordAge int NULL,
    MaximumPasswordAge int NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.AppSettings (
    AppSettingID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ApplicationID int NOT NULL
);

CREATE TABLE dbo.DirectoryServices (
    DirectoryServiceID int NOT NULL PRIMARY KEY,
    Domain nvarchar(max) NULL
);

CREATE TABLE dbo.Documents (
    DocumentGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentTypeID int NOT NULL,
    ApplicationID int NOT NULL,
    ReferenceGUID uniqueidentifier NULL,
    PatientVisitGUID uniqueidentifier NULL,
    PatientGUID uniqueidentifier NOT NULL,
    UserID int NOT NULL,
    SessionGUID uniqueidentifier NULL,
    TemplateID int NULL,
    DateOfService datetime NULL,
    DocumentStart datetime NOT NULL,
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    IsCompleted bit NOT NULL,
    IsFinalized datetime NOT NULL,
    StatusID int NOT NULL,
    URL nvarchar(max) NULL,
    Title nvarchar(max) NULL
);

CREATE TABLE dbo.DocumentTypes (
    DocumentTypeID int NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.Doc_Addendums (
    Doc_AddendumGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_DxCodes (
    Doc_DxCodeGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_Entries (
    Doc_EntryGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL,
    EntryID int NOT NULL,
    EnumValueID int NOT NULL
);

CREATE TABLE dbo.Doc_Files (
    Doc_FileGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_IOEntries (
    Doc_IOEntrieGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_IOOrders (
    Doc_IOOrderGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_MacroStatus (
    Doc_MacroStatusGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_MedEntries (
    Doc_MedEntrieGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_MedOrders (
    Doc_MedOrderGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_ProcCodes (
    Doc_ProcCodeGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL
);

CREATE TABLE dbo.Doc_Signatures (
    Doc_SignatureGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL,
    UserID int NOT NULL,
    Type nvarchar(max) NULL,
    RoleID int NULL,
    Description nvarchar(max) NULL,
    Comment nvarchar(max) NULL,
    DataSnapshot nvarchar(max) NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Doc_Staffs (
    Doc_StaffGUID uniqueidentifier NOT NULL PRIMARY KEY,
    DocumentGUID uniqueidentifier NOT NULL,
    StaffID int NOT NULL,
    RoleID int NULL,
    Start datetime NULL,
    Stop datetime NULL,
    Description nvarchar(max) NULL,
    SortOrder int NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Users (
    UserID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PracticeID int NOT NULL,
    UserName nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    Passwd nvarchar(max) NULL,
    NPI nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    ForeignID nvarchar(max) NULL,
    SID int NULL,
    FirstName nvarchar(max) NULL,
    LastName nvarchar(max) NULL,
    MiddleName nvarchar(max) NULL,
    Title nvarchar(max) NULL,
    Phone nvarchar(max) NULL,
    Pager nvarchar(max) NULL,
    PagingSystemID int NULL,
    Privilege int NULL,
    UserTypeID int NOT NULL,
    LastPasswordChanged datetime NOT NULL,
    RequirePasswordChange bit NOT NULL,
    Expiration datetime NULL,
    VerifyCode nvarchar(max) NULL,
    eRxExemption int NULL,
    IPScope nvarchar(max) NULL,
    LastIP nvarchar(max) NULL,
    LastLogin datetime NULL,
    ModifiedBy nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.UserTLAS (
    ID int NOT NULL PRIMARY KEY,
    Value nvarchar(max) NULL,
    LastModified datetime NOT NULL,
    ModifiedBy nvarchar(max) NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Users_Roles (
    Users_RoleID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NOT NULL,
    RoleID int NOT NULL,
    IsDefault bit NOT NULL,
    LastModified datetime NOT NULL,
    ModifiedBy nvarchar(max) NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Roles (
    RoleID int NOT NULL PRIMARY KEY,
    ApplicationID int NOT NULL
);

CREATE TABLE dbo.LogAuthentications (
    LogAuthenticationID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ApplicationID int NOT NULL,
    UserID int NOT NULL,
    IPAddress nvarchar(max) NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE dbo.LogFailedAuthentications (
    LogFailedAuthenticationID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ApplicationID int NOT NULL,
    UserName nvarchar(max) NULL,
    IPAddress nvarchar(max) NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE dbo.LogPasswords (
    LogPasswordID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NOT NULL,
    Password nvarchar(max) NULL
);

CREATE TABLE dbo.UserTokens (
    UserTokenGUID uniqueidentifier NOT NULL PRIMARY KEY,
    ApplicationID int NOT NULL,
    UserID int NOT NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE dbo.UserPasswords (
    UserPasswordID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NOT NULL
);

-- LINQ to SQL only (ParserBase.GetNextNoMRN: the "NoMRNSequence" row is created on first use).
CREATE TABLE dbo.SvrSettings (
    SvrSettingID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Value nvarchar(max) NOT NULL,
    ModifiedBy nvarchar(25) NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

-- Lookup rows a fresh install needs for the interface jobs.

-- ParserBase.GetGenderID: a code that is not here gives 3 (unknown).
INSERT INTO dbo.Genders (GenderID, Code) VALUES (1, N'M');
INSERT INTO dbo.Genders (GenderID, Code) VALUES (2, N'F');
INSERT INTO dbo.Genders (GenderID, Code) VALUES (3, N'U');
INSERT INTO dbo.Genders (GenderID, Code) VALUES (4, N'O');
INSERT INTO dbo.Genders (GenderID, Code) VALUES (5, N'A');
INSERT INTO dbo.Genders (GenderID, Code) VALUES (6, N'N');

-- HL7 table 0002 codes (ParserBase.GetMaritalStatus matches Code).
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (1, N'Single', N'Single', 1, N'HL70002', N'S', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (2, N'Married', N'Married', 2, N'HL70002', N'M', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (3, N'Divorced', N'Divorced', 3, N'HL70002', N'D', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (4, N'Widowed', N'Widowed', 4, N'HL70002', N'W', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (5, N'Separated', N'Legally Separated', 5, N'HL70002', N'A', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (6, N'Domestic partner', N'Domestic partner', 6, N'HL70002', N'P', N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.MaritalStatus (MaritalStatusID, Name, Description, SortOrder, CodeSystem, Code, ModifiedBy, LastModified, StatusID) VALUES (7, N'Unknown', N'Unknown', 7, N'HL70002', N'U', N'Install', '2024-01-01 00:00:00', 1);

-- ParserBase.GetUSStateID: two letters match Abbreviation, longer text Description; no match gives the first row.
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (1, N'AL', N'Alabama');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (2, N'AK', N'Alaska');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (3, N'AZ', N'Arizona');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (4, N'AR', N'Arkansas');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (5, N'CA', N'California');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (6, N'CO', N'Colorado');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (7, N'CT', N'Connecticut');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (8, N'DE', N'Delaware');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (9, N'DC', N'District of Columbia');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (10, N'FL', N'Florida');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (11, N'GA', N'Georgia');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (12, N'HI', N'Hawaii');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (13, N'ID', N'Idaho');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (14, N'IL', N'Illinois');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (15, N'IN', N'Indiana');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (16, N'IA', N'Iowa');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (17, N'KS', N'Kansas');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (18, N'KY', N'Kentucky');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (19, N'LA', N'Louisiana');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (20, N'ME', N'Maine');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (21, N'MD', N'Maryland');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (22, N'MA', N'Massachusetts');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (23, N'MI', N'Michigan');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (24, N'MN', N'Minnesota');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (25, N'MS', N'Mississippi');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (26, N'MO', N'Missouri');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (27, N'MT', N'Montana');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (28, N'NE', N'Nebraska');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (29, N'NV', N'Nevada');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (30, N'NH', N'New Hampshire');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (31, N'NJ', N'New Jersey');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (32, N'NM', N'New Mexico');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (33, N'NY', N'New York');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (34, N'NC', N'North Carolina');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (35, N'ND', N'North Dakota');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (36, N'OH', N'Ohio');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (37, N'OK', N'Oklahoma');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (38, N'OR', N'Oregon');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (39, N'PA', N'Pennsylvania');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (40, N'RI', N'Rhode Island');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (41, N'SC', N'South Carolina');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (42, N'SD', N'South Dakota');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (43, N'TN', N'Tennessee');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (44, N'TX', N'Texas');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (45, N'UT', N'Utah');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (46, N'VT', N'Vermont');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (47, N'VA', N'Virginia');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (48, N'WA', N'Washington');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (49, N'WV', N'West Virginia');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (50, N'WI', N'Wisconsin');
INSERT INTO dbo.USStateCodes (USStateID, Abbreviation, Description) VALUES (51, N'WY', N'Wyoming');

-- ParserBase.GetRaceID: exact Description, else a tier 1 race whose Description starts with the text.
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (1, N'American Indian or Alaska Native', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (2, N'Asian', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (3, N'Black or African American', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (4, N'Native Hawaiian or Other Pacific Islander', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (5, N'White', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (6, N'Other Race', 1);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (7, N'Chinese', 2);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (8, N'Filipino', 2);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (9, N'Japanese', 2);
INSERT INTO dbo.Races (RaceID, Description, Tier) VALUES (10, N'Korean', 2);

-- ParserBase.GetReligionID: Name (HL7 table 0006 code) or Description.
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (1, N'AGN', N'Agnostic');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (2, N'ATH', N'Atheist');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (3, N'BAP', N'Baptist');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (4, N'BUD', N'Buddhist');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (5, N'CAT', N'Roman Catholic');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (6, N'CHR', N'Christian');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (7, N'EPI', N'Episcopalian');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (8, N'HIN', N'Hindu');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (9, N'JEW', N'Jewish');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (10, N'LUT', N'Lutheran');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (11, N'MET', N'Methodist');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (12, N'MOS', N'Muslim');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (13, N'PRE', N'Presbyterian');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (14, N'PRO', N'Protestant');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (15, N'NOE', N'Non-denominational');
INSERT INTO dbo.Religions (ReligionID, Name, Description) VALUES (16, N'UNK', N'Unknown');

-- HL7Parser.GetLanguageID: Code or Description. HCA maps PID-15 text through ImportDataMappings.
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (1, N'ENG', N'English');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (2, N'SPA', N'Spanish');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (3, N'FRE', N'French');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (4, N'GER', N'German');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (5, N'POR', N'Portuguese');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (6, N'CHI', N'Chinese');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (7, N'VIE', N'Vietnamese');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (8, N'RUS', N'Russian');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (9, N'ARA', N'Arabic');
INSERT INTO dbo.Languages (LanguageID, Code, Description) VALUES (10, N'SGN', N'Sign Language');
INSERT INTO dbo.ImportDataMappings (TableName, Description, PlexusID) VALUES (N'Languages', N'ENGLISH', 1);
INSERT INTO dbo.ImportDataMappings (TableName, Description, PlexusID) VALUES (N'Languages', N'ENG', 1);
INSERT INTO dbo.ImportDataMappings (TableName, Description, PlexusID) VALUES (N'Languages', N'SPANISH', 2);
INSERT INTO dbo.ImportDataMappings (TableName, Description, PlexusID) VALUES (N'Languages', N'SPA', 2);
INSERT INTO dbo.ImportDataMappings (TableName, Description, PlexusID) VALUES (N'Languages', N'FRENCH', 3);

-- PatientVisit.EncounterTypeID: 1 surgery (ADT default), 2 procedure (scheduled, non-ADT), 3 event.
INSERT INTO dbo.EncounterTypes (EncounterTypeID) VALUES (1);
INSERT INTO dbo.EncounterTypes (EncounterTypeID) VALUES (2);
INSERT INTO dbo.EncounterTypes (EncounterTypeID) VALUES (3);

-- New patients are attached to the first facility.
INSERT INTO dbo.Facilities (FacilityID, PracticeID, Name, AddressLine1, AddressLine2, City, StateID, ZIP, CountryID, Phone, Fax, Email, SecurityCode, PortalDomain, ContactName, ContactEmail, ContactPhone, ModifiedBy, LastModified, StatusID, NPI, FacilityTypeID) VALUES (1, 1, N'Main Hospital', N'1 Hospital Drive', NULL, N'Springfield', 14, N'62701', NULL, N'555-0100', NULL, NULL, NULL, NULL, NULL, NULL, NULL, N'Install', '2024-01-01 00:00:00', 1, NULL, NULL);

-- RaltaZo.User jobs: application 1 signs in locally (password rule, no reuse of previous passwords),
-- application 2 through the directory (DirectoryServices 1).
INSERT INTO dbo.DirectoryServices (DirectoryServiceID, Domain) VALUES (1, N'FENDAVIK');
INSERT INTO dbo.Applications (ApplicationID, PracticeID, ProductID, DataVersion, ClientVersion, MinimumClientVersionRequired, InstallURL, LicenseCount, SubscriptionStart, Expiration, PasswordRequirement, PasswordRequirement2, DirectoryServiceID, PreventPreviousPassword, LockAfterFailedAttempts, MultipleLogins, InactivityTimeout, EmergencyAccess, FAR, MinimumPasswordAge, MaximumPasswordAge, ModifiedBy, LastModified, StatusID) VALUES (1, 1, 1, 1, 1.0, NULL, NULL, 100, '2024-01-01 00:00:00', NULL, N'^(?=.*[0-9])(?=.*[A-Za-z]).{8,}$', NULL, NULL, 5, 5, NULL, NULL, NULL, NULL, NULL, NULL, N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.Applications (ApplicationID, PracticeID, ProductID, DataVersion, ClientVersion, MinimumClientVersionRequired, InstallURL, LicenseCount, SubscriptionStart, Expiration, PasswordRequirement, PasswordRequirement2, DirectoryServiceID, PreventPreviousPassword, LockAfterFailedAttempts, MultipleLogins, InactivityTimeout, EmergencyAccess, FAR, MinimumPasswordAge, MaximumPasswordAge, ModifiedBy, LastModified, StatusID) VALUES (2, 1, 1, 1, 1.0, NULL, NULL, 100, '2024-01-01 00:00:00', NULL, NULL, NULL, 1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, N'Install', '2024-01-01 00:00:00', 1);
INSERT INTO dbo.Roles (RoleID, ApplicationID) VALUES (1, 1);
INSERT INTO dbo.Roles (RoleID, ApplicationID) VALUES (2, 1);
INSERT INTO dbo.Roles (RoleID, ApplicationID) VALUES (3, 1);
INSERT INTO dbo.Roles (RoleID, ApplicationID) VALUES (4, 2);
INSERT INTO dbo.DocumentTypes (DocumentTypeID) VALUES (1);
