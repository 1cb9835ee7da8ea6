-- ObteVia database: the tables and columns that ObteViaDBDataContext maps (ObteVia/src),
-- plus the rows a fresh install needs for user creation and authentication.

CREATE TABLE dbo.DirectoryServiceCodes (
    DirectoryServiceID int IDENTITY(1,1) PRIMARY KEY,
    Domain varchar(100) NOT NULL
);

CREATE TABLE dbo.ApplicationCodes (
    ApplicationGUID uniqueidentifier NOT NULL PRIMARY KEY,
    ApplicationName varchar(50) NOT NULL,
    ApplicationDesc varchar(250) NOT NULL,
    DirectoryServiceID int NULL,
    DataVersion int NOT NULL,
    LockAfterFailedAuthentications int NULL,
    MultipleLogins int NULL,
    InactivityTimeout int NULL,
    EmergencyAccess int NULL,
    FAR int NULL,
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.SecuritySettings (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PasswordRequirement varchar(250) NOT NULL,
    EnforcePasswordHistory int NULL
);

CREATE TABLE dbo.UserTypesCodes (
    UserTypeID int NOT NULL PRIMARY KEY
);

CREATE TABLE dbo.UserTLAs (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Value varchar(50) NULL,
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.Users (
    UserID int IDENTITY(1,1) PRIMARY KEY,
    UserName varchar(16) NOT NULL,
    Passwd varchar(50) NULL,
    SID int NULL,
    FirstName varchar(25) NOT NULL,
    LastName varchar(25) NOT NULL,
    MiddleName varchar(25) NULL,
    Title varchar(10) NULL,
    Email varchar(50) NULL,
    Phone varchar(18) NULL,
    Pager varchar(18) NULL,
    Privilege int NULL,
    UserTypeID int NOT NULL,
    LastPasswordChanged datetime NULL,
    MustChangePassword bit NOT NULL DEFAULT 0,
    Expiration datetime NULL,
    VerifyCode varchar(100) NULL,
    IPScope varchar(62) NULL,
    LastIP varchar(20) NULL,
    LastLogin datetime NULL,
    ModifiedBy int NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.UserRoleCodes (
    RoleID int IDENTITY(1,1) PRIMARY KEY,
    ApplicationGUID uniqueidentifier NOT NULL,
    RoleDesc varchar(50) NOT NULL,
    RoleAbbr varchar(10) NULL,
    Supervisor bit NOT NULL,
    DirectoryServiceGroupName varchar(100) NULL,
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.User_Roles (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    RoleID int NOT NULL,
    ModifiedBy int NOT NULL,
    LastModified datetime NOT NULL,
    StatusID int NOT NULL
);

CREATE TABLE dbo.LogAuthentications (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ApplicationGUID uniqueidentifier NOT NULL,
    UserID int NOT NULL,
    IPAddress varchar(50) NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE dbo.LogFailedAuthentications (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ApplicationGUID uniqueidentifier NOT NULL,
    UserName varchar(12) NOT NULL,
    IPAddress varchar(50) NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE dbo.LogPasswords (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL,
    Password varchar(50) NOT NULL
);

CREATE TABLE dbo.LogChanges (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL
);

-- user types: 1 local account, 2 account matched from the directory service (User.MatchLocalUserFromDirectoryService)
INSERT INTO dbo.UserTypesCodes (UserTypeID) VALUES (1);
INSERT INTO dbo.UserTypesCodes (UserTypeID) VALUES (2);

-- password rule (User.CheckPasswordStrength): 8 or more characters with a lower-case letter, an upper-case letter and a digit
-- EnforcePasswordHistory set: a password found in LogPasswords is refused (User.ChangePassword)
INSERT INTO dbo.SecuritySettings (PasswordRequirement, EnforcePasswordHistory) VALUES (N'^(?=.*\p{Ll})(?=.*\p{Lu})(?=.*\d).{8,}$', 5);

-- the application that signs users in (User.Authenticate): local passwords, locked after 3 failed sign-ins
INSERT INTO dbo.ApplicationCodes (ApplicationGUID, ApplicationName, ApplicationDesc, DirectoryServiceID, DataVersion, LockAfterFailedAuthentications, MultipleLogins, InactivityTimeout, EmergencyAccess, FAR, ModifiedBy, LastModified, StatusID) VALUES ('6b1d3c2e-8f4a-4c59-9e7d-0a5b2f6c1d40', 'InterfaceService', 'HL7 interface service', NULL, 1, 3, NULL, NULL, NULL, NULL, 0, '2000-01-01 00:00:00', 1);
