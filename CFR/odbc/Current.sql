-- Template of the CFR database (Current.mdb): the tables and columns CFRDataBase and the user and
-- group forms read and write, at the 2004/11/09 version. On the first open, CFRDataBase.UpdateDataBase
-- adds the later actions, the internal users ('Invalid user', ' '), the applications from
-- 'MicroLab Lite' on and the privileges of groups 1 to 3, then marks the file 2011/09/02.
-- The first administrator waits as a pending account ("NewNewNew" + name), set up from the login form.
-- Put in place with: sqlite3 <folder>/Current.mdb < CFR/odbc/Current.sql

CREATE TABLE VersionInfo (
    Version INTEGER PRIMARY KEY,
    [Date] DATETIME
);
INSERT INTO VersionInfo (Version, [Date]) VALUES (1, '2004/11/09 00:00:00');

CREATE TABLE ApplicationsTable (
    ApplicationIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    ApplicationName VARCHAR(255)
);
INSERT INTO ApplicationsTable (ApplicationIndex, ApplicationName) VALUES (1, 'DatPass');
INSERT INTO ApplicationsTable (ApplicationIndex, ApplicationName) VALUES (2, 'MicroLab');
INSERT INTO ApplicationsTable (ApplicationIndex, ApplicationName) VALUES (3, 'MicroLab Plus');
-- Index 4 is not used (DataBaseApplications skips it); the next application added is 5.
UPDATE sqlite_sequence SET seq = 4 WHERE name = 'ApplicationsTable';

CREATE TABLE ActionTypesTable (
    ActionTypeIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    ActionTypeName VARCHAR(255)
);
INSERT INTO ActionTypesTable (ActionTypeIndex, ActionTypeName) VALUES (1, 'Security');
INSERT INTO ActionTypesTable (ActionTypeIndex, ActionTypeName) VALUES (2, 'Logger');
INSERT INTO ActionTypesTable (ActionTypeIndex, ActionTypeName) VALUES (3, 'System');
INSERT INTO ActionTypesTable (ActionTypeIndex, ActionTypeName) VALUES (4, 'Data');

-- ActionIndex is the value of DataBaseActions.
CREATE TABLE ActionsTable (
    ActionIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    ActionName VARCHAR(255),
    ActionTypeIndex INTEGER
);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (1, 'Add user', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (2, 'Update group privileges', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (3, 'Change user properties', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (5, 'Login successful', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (6, 'Login failed', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (7, 'Exiting application', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (8, 'Electronic signature', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (9, 'Logger setup', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (10, 'Logger run', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (11, 'Logger stop', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (12, 'Logger download', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (13, 'Set temperature devices', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (14, 'Calibrate', 2);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (15, 'Print table', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (16, 'Print graph', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (17, 'Print report', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (18, 'Crop', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (19, 'Save file', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (20, 'Open file', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (21, 'Export to Excel', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (22, 'Maintenance', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (23, 'Log off', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (24, 'Save as', 4);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (25, 'Activate user', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (26, 'Deactivate user', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (28, 'Add group', 1);
INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (29, 'Remove group', 1);
-- Indexes 4, 27 and 30 are not used; the next action added is 31 (DataBaseActions.ActionUpdateEmailSettings).
UPDATE sqlite_sequence SET seq = 30 WHERE name = 'ActionsTable';

-- Privileges: one character a privilege code (DataBasePrivileges), '1' granted.
CREATE TABLE GroupTable (
    GroupIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName VARCHAR(255),
    Privileges VARCHAR(255)
);
INSERT INTO GroupTable (GroupIndex, GroupName, Privileges) VALUES (1, 'Administrator', '1111111111111111111111111');
INSERT INTO GroupTable (GroupIndex, GroupName, Privileges) VALUES (2, 'Supervisor', '1111011111111111111111111');
INSERT INTO GroupTable (GroupIndex, GroupName, Privileges) VALUES (3, 'Operator', '1111001111111111111111111');

CREATE TABLE UsersTable (
    UserIndex INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName VARCHAR(255),
    UserID VARCHAR(255),
    [Password] VARCHAR(255),
    GroupIndex INTEGER DEFAULT 0,
    IsActive BIT NOT NULL DEFAULT 0,
    MinUserIDSize INTEGER DEFAULT 0,
    MinPasswordSize INTEGER DEFAULT 0,
    PasswordExpirationTime INTEGER DEFAULT 0,
    InactivityTimeout INTEGER DEFAULT 0,
    PasswordLastChange DATETIME
);
INSERT INTO UsersTable (UserName, UserID, [Password], GroupIndex, IsActive, MinUserIDSize, MinPasswordSize, PasswordExpirationTime, InactivityTimeout, PasswordLastChange)
    VALUES ('NewNewNewAdministrator', 'NewNewNewAdministrator', '', 1, 1, 4, 4, 30, 5, '2004-11-09 00:00:00.000');
-- Access keeps a date, not its text: the code writes PasswordLastChange as 'yyyy/MM/dd HH:mm:ss' text, and
-- the forms' command builders compare it with a date parameter (sent as 'yyyy-MM-dd HH:mm:ss.fff'), so it
-- is kept in that one form.
CREATE TRIGGER UsersTableInsertDate AFTER INSERT ON UsersTable
BEGIN
    UPDATE UsersTable SET PasswordLastChange = strftime('%Y-%m-%d %H:%M:%f', replace(NEW.PasswordLastChange, '/', '-')) WHERE UserIndex = NEW.UserIndex;
END;
CREATE TRIGGER UsersTableUpdateDate AFTER UPDATE OF PasswordLastChange ON UsersTable
BEGIN
    UPDATE UsersTable SET PasswordLastChange = strftime('%Y-%m-%d %H:%M:%f', replace(NEW.PasswordLastChange, '/', '-')) WHERE UserIndex = NEW.UserIndex;
END;

CREATE TABLE AuditTrailTable (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserIndex INTEGER,
    [DateTime] DATETIME,
    ActionIndex INTEGER,
    ApplicationIndex INTEGER,
    Reason VARCHAR(255),
    [Logger S/N] VARCHAR(255),
    [File Name] VARCHAR(255),
    Comment VARCHAR(255)
);
