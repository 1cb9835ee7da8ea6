-- PlexusInterface: the interface database that IxroDor (HL7Importer, HL7ORUImporter, Patient, Visit)
-- writes through LINQ to SQL. Exactly the tables and columns that the mapping in IxroDor/src
-- declares, types as in its DbType attributes. Plain T-SQL, one statement per semicolon.

CREATE TABLE SexCodes (
    SexID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE RaceCodes (
    RaceID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    Description varchar(100)
);

CREATE TABLE LanguageCodes (
    LanguageID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE MaritalStatusCodes (
    MaritalStatusID int NOT NULL PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE ReligionCodes (
    ReligionID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE EthnicGroupCodes (
    EthnicGroupID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    Description varchar(100)
);

CREATE TABLE NationalityCodes (
    NationalityID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE PatientClassCodes (
    PatientClassID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE AdmissionTypeCodes (
    AdmissionTypeID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE HospitalServiceCodes (
    HospitalServiceID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE PatientTypeCodes (
    PatientTypeID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL,
    SortOrder int NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE EncounterTypeCodes (
    EncounterTypeID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE RelationshipCodes (
    RelationshipID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE DocumentCategoryCodes (
    DocumentCategoryID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE DocumentTypeCodes (
    DocumentTypeID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE EntryTypeCodes (
    EntryTypeID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE EntryCodes (
    EntryID int IDENTITY(1,1) PRIMARY KEY,
    ForeignCode varchar(50) NOT NULL
);

CREATE TABLE Patients (
    PatientGUID uniqueidentifier NOT NULL PRIMARY KEY,
    MRN varchar(12) NOT NULL,
    AlternativeID varchar(250),
    LastName varchar(25),
    FirstName varchar(25),
    MiddleName varchar(25),
    MothersMaidenName varchar(50),
    DateOfBirth datetime NOT NULL,
    SexID int NOT NULL,
    RaceID int,
    AddressLine1 varchar(50),
    AddressLine2 varchar(50),
    City varchar(25),
    State varchar(50),
    ZIP varchar(10),
    CountryID int,
    Email varchar(50),
    PrimaryPhone varchar(14),
    SecondaryPhone varchar(14),
    BusinessPhone varchar(14),
    PrimaryLanguageID int,
    MaritalStatusID int,
    ReligionID int,
    SSN varchar(11),
    EthnicGroupID int,
    DeathDateTime datetime,
    DeathIndicatorID int,
    PatientClassID int,
    Protected bit NOT NULL,
    ConfidentialCommunicationPreference varchar(50),
    Location varchar(50),
    AdmissionTypeID int,
    PriorLocation varchar(50),
    AttendingNPI varchar(10),
    ReferringNPI varchar(10),
    ConsultingNPI varchar(10),
    ServiceCode varchar(3),
    TemporaryLocation varchar(50),
    PatientTypeID int,
    HL7 varchar(max),
    RawData varchar(max),
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE Visits (
    VisitGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    MRN varchar(12) NOT NULL,
    AlternativeID varchar(250),
    AccountID varchar(50),
    LastName varchar(50) NOT NULL,
    FirstName varchar(50) NOT NULL,
    MiddleName varchar(50),
    DateOfBirth datetime NOT NULL,
    SexID int NOT NULL,
    RaceID int,
    AddressLine1 varchar(50),
    AddressLine2 varchar(50),
    City varchar(25),
    State varchar(2),
    ZIP varchar(10),
    CountryID int,
    Email varchar(48),
    PrimaryPhone varchar(28),
    SecondaryPhone varchar(28),
    BusinessPhone varchar(28),
    PrimaryLanguageID int,
    MaritalStatusID int,
    ReligionID int,
    SSN varchar(11),
    EthnicGroupID int,
    NationalityID int,
    DeathDateTime datetime,
    DeathIndicatorID int,
    PatientClassID int,
    Location varchar(50),
    AdmissionTypeID int,
    EncounterTypeID int,
    PriorLocation varchar(50),
    AttendingNPI varchar(10),
    ReferringNPI varchar(10),
    ReferringMD varchar(50),
    ConsultingNPI varchar(10),
    HospitalServiceID int,
    TemporaryLocation varchar(50),
    PatientTypeID int,
    VIPIndicator bit,
    Weight decimal(12,5),
    Height decimal(12,5),
    Comment varchar(max),
    HL7 varchar(max),
    RawData varchar(max),
    Started datetime NOT NULL,
    Ended datetime,
    ModifiedBy int,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE NextOfKins (
    NextOfKinGUID uniqueidentifier NOT NULL PRIMARY KEY,
    PatientGUID uniqueidentifier NOT NULL,
    VisitGUID uniqueidentifier
);

CREATE TABLE Insurances (
    InsuranceGUID uniqueidentifier NOT NULL PRIMARY KEY,
    VisitGUID uniqueidentifier NOT NULL
);

CREATE TABLE Guarantors (
    GuarantorGUID uniqueidentifier NOT NULL PRIMARY KEY,
    VisitGUID uniqueidentifier NOT NULL
);

CREATE TABLE Providers (
    ProviderGUID uniqueidentifier NOT NULL PRIMARY KEY,
    NPI varchar(10) NOT NULL,
    FirstName varchar(50),
    MiddleName varchar(50),
    LastName varchar(50),
    ForeignCode varchar(50) NOT NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE FailedMessages (
    FailedMessageID int IDENTITY(1,1) PRIMARY KEY,
    Received datetime NOT NULL,
    Message varchar(max),
    Text varchar(max)
);

CREATE TABLE InMessages (
    InMessageID int IDENTITY(1,1) PRIMARY KEY,
    Message varchar(max),
    Received datetime
);

CREATE TABLE PatientLists (
    PatientListID int IDENTITY(1,1) PRIMARY KEY,
    Name varchar(50)
);

CREATE TABLE Pt_LabOrders (
    Pt_LabOrderGUID uniqueidentifier NOT NULL PRIMARY KEY,
    MRN varchar(50),
    AccountNumber varchar(50),
    ForeignOrderID varchar(50),
    LaboratoryLine1 varchar(255),
    LaboratoryLine2 varchar(255),
    OrderCode varchar(50),
    OrderAbbr varchar(50),
    OrderDesc varchar(255),
    OrderDateTime datetime NOT NULL,
    SpecimenObtained datetime,
    SpecimenCondition varchar(255),
    SpecimenSource varchar(255),
    PlacedBy varchar(255),
    HL7Message varchar(max),
    Note varchar(max),
    Created datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE Pt_LabResults (
    Pt_LabResultGUID uniqueidentifier NOT NULL PRIMARY KEY,
    Pt_LabOrderGUID uniqueidentifier NOT NULL,
    ForeignResultID varchar(50),
    SortOrder int NOT NULL,
    Code varchar(50),
    Abbr varchar(50),
    Name varchar(255),
    ResultValue varchar(max),
    Unit varchar(50),
    ReferenceRange varchar(100),
    AbnormalFlag varchar(10),
    ResultDateTime datetime NOT NULL,
    ResultStatus varchar(10),
    ProducerID varchar(255),
    Note varchar(max),
    Created datetime NOT NULL,
    StatusID int NOT NULL
);

-- Lookup rows for the code tables whose codes the HL7 standard itself defines. The site-defined
-- tables (race, language, religion, ethnic group, nationality, hospital service, patient type)
-- start empty. ForeignCode is the code as it arrives (after the translation document Map).

-- HL7 table 0001. Patient.NewPatient takes the active row with the lowest SortOrder as its
-- default sex and fails when there is none.
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('U', 1, 1);
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('F', 2, 1);
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('M', 3, 1);
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('O', 4, 1);
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('A', 5, 1);
INSERT INTO SexCodes (ForeignCode, SortOrder, StatusID) VALUES ('N', 6, 1);

-- HL7 table 0002. HL7Importer stores the code character itself as Patients.MaritalStatusID,
-- so each row is keyed by that character code (A = 65, D = 68, M = 77, S = 83, U = 85, W = 87).
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (65, 'A');
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (68, 'D');
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (77, 'M');
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (83, 'S');
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (85, 'U');
INSERT INTO MaritalStatusCodes (MaritalStatusID, ForeignCode) VALUES (87, 'W');

-- HL7 table 0004 (patient class).
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('E', 1, 1);
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('I', 2, 1);
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('O', 3, 1);
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('P', 4, 1);
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('R', 5, 1);
INSERT INTO PatientClassCodes (ForeignCode, SortOrder, StatusID) VALUES ('B', 6, 1);

-- HL7 table 0007 (admission type).
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('A', 1, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('E', 2, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('L', 3, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('R', 4, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('N', 5, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('U', 6, 1);
INSERT INTO AdmissionTypeCodes (ForeignCode, SortOrder, StatusID) VALUES ('C', 7, 1);
