/*
 * Keeps an audit trail in an Access database file reached through ODBC, and gates a Windows Forms
 * host behind a user login with privilege checks and an inactivity time-out. The constructor loads
 * settings, registers the instance in CFRSettingsFile and creates a stopped timer. Initialize must
 * follow: it opens the connection, which upgrades the schema rows and finds the internal users
 * when the file is the current one, and then shows the login dialog. LoginUser checks credentials
 * and fills the user fields read by UserHasPrivilege and the audit writers. All audit rows go
 * through the six-argument AddActionToDataBase.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace CFR
{
    /// <summary>
    /// This class contains all the variables and routines needed to operate the data base
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CFRDataBase
    {
        /// <summary>
        /// The delegate in use when a new alarm is added to the data base
        /// </summary>
        /// <param name="sender">The system that contains this property (dedicated for the C++ compilers)</param>
        /// <param name="e">Event argumnts (dedicated for the C++ compilers)</param>
        public delegate void AlarmWasAddedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The delegate in use when a new user logs in using the login form
        /// </summary>
        /// <param name="sender">The system that contains this property (dedicated for the C++ compilers)</param>
        /// <param name="e">Event argumnts (dedicated for the C++ compilers)</param>
        public delegate void UserLoggedInEventHandler(object sender, EventArgs e);

        // Used to run the login check on the thread of the parent form
        private delegate bool LoginCallback(bool EnableClose);

        #region Private members
        // true - The code is run from the DatPass app, false - from DataNet
        private bool DatPassRun;

        /// <summary>
        /// File name joined to the configured folder by plain string concatenation, so CFRDBPath
        /// has to end with a path separator for the joined path to point inside that folder.
        /// OpenDBConnection, MoveDatabase and CreateNewDatabase all build the path this way.
        /// </summary>
        private string DataBaseName = "Current.mdb";
        // true if this is the current data base, false if we loaded this data base from an external location
        private bool _CurrentDB;

        // The conecting string used to connect to the data base
        private string DataBaseConnectionString;

        // The connection in use with the data base
        private OdbcConnection _DataBaseConnection;

        /// <summary>
        /// Starts at -1 and is replaced by FindSystemUsers with the UserIndex of the row named
        /// 'Invalid user'. Failed logins are logged under this index. While it is still -1, the
        /// six-argument AddActionToDataBase refuses those rows because it rejects any negative user
        /// index. ResetUser also copies it into UserIndex.
        /// </summary>
        public int InvalidUserIndex = -1;

        /// <summary>
        /// Starts at -1 and is replaced by FindSystemUsers with the UserIndex of the row whose name
        /// is a single space. Alarm-on and alarm-off rows are logged under this index, whoever is
        /// logged in. While it stays -1, those alarm rows are refused by the negative-index check.
        /// </summary>
        public int NoUserIndex = -1;

        // The user index in use
        public int UserIndex;

        /// <summary>
        /// Filled by LoginUser from the UsersTable row and cleared by ResetUser.
        /// </summary>
        public string UsersName = "";

        // The user privileges in use
        public string UserPrivilegesStr;

        /// <summary>
        /// Thread-pool timer created stopped in the constructor. StartInactivityCheck runs it with
        /// a 1000 ms period, so each tick stands for one second of the idle count.
        /// EndInactivityCheck stops it again.
        /// </summary>
        private System.Threading.Timer InactivityTimer;

        /// <summary>
        /// Seconds counted by InactivityTimer_Tick since the last input was seen. It is compared
        /// with InactivityTimeOutInSeconds and reset to zero by both Start and EndInactivityCheck.
        /// </summary>
        private long InactivityTimerCounter;

        /// <summary>
        /// Re-entry guard for the timer callback. A tick that reaches the time-out blocks while the
        /// login dialog is shown, and the timer thread pool can start further ticks meanwhile.
        /// Those ticks see the flag and return at once.
        /// </summary>
        private bool CheckingUserLogInDueToInactivity;

        /// <summary>
        /// Time-Out value in minutes. It is set in the login routine
        /// </summary>
        private long InactivityTimeOutInMinutes;

        /// <summary>
        /// Time-Out value in seconds. It is set in the login routine
        /// </summary>
        private long InactivityTimeOutInSeconds;

        /// <summary>
        /// The numeric DataBaseApplications value passed to the constructor. It is written into the
        /// ApplicationIndex column of every audit row, and LoginUser compares it with 1 to decide
        /// whether the user-admin privilege is needed to log in.
        /// </summary>
        private int ApplicationIndex;

        // The data adaptor used with the Audit Trail data grid view
        private OdbcDataAdapter AuditTrailDataAdapter;

        // The data set that contains the Audit Trail information
        private DataSet AuditTrailDataSet;

        //System-Wide Set and Get Functions
        public bool CurrentDB { set { _CurrentDB = value; } get { return _CurrentDB; } }

        /// <summary>
        /// Reads and writes the shared settings object directly. A value set here is kept only in
        /// memory until CFRSettingsFile.DatPassSettings.SaveSettings runs.
        /// </summary>
        public string CFRDBPath { set { CFRSettingsFile.DatPassSettings.CFRDBPath = value; } get { return CFRSettingsFile.DatPassSettings.CFRDBPath; } }

        /// <summary>
        /// The connection replaced by each OpenDBConnection(FileInfo) call. Callers should read it
        /// again after any reopen and not keep an old reference.
        /// </summary>
        public OdbcConnection DataBaseConnection { get { return _DataBaseConnection; } }

        /// <summary>
        /// Taken from the shared settings class, which the constructor sets according to the host
        /// application. It is the caption of every message box shown here.
        /// </summary>
        public string ProductName { get { return CFRSettingsFile.ProductName; } }

        // The main form of the parent application (DatPass / DataNet)
        private Form FormParent;

        // forsing user login
        private SoftwareTimedOutDelegate SoftwareTimedOut;
        #endregion


        /// <summary>
        /// Occurs after an acquired alarm happens
        /// </summary>
        public event AlarmWasAddedEventHandler AlarmWasAddedEvent;

        /// <summary>
        /// Occurs when a new user logs in using the login form
        /// </summary>
        public event UserLoggedInEventHandler UserLoggedInEvent;

        #region The class constructor
        /// <summary>
        /// The class default constructor
        /// </summary>
        /// <param name="FormParent">The main form of the parent application (DatPass / DataNet)</param>
        /// <param name="currentApplication">The application that uses this system</param>
        public CFRDataBase(Form FormParent, DataBaseApplications currentApplication, SoftwareSpace.Software softwareInfo, SoftwareTimedOutDelegate softwareTimedOut)
        {
            // The parent form serves two purposes: its thread is used to show the login dialog,
            // and it tells CheckUserLogin whether a call has to be marshalled.
            this.FormParent = FormParent;
            // Optional host callback. SoftwareTimedOutAux passes it true when an inactivity
            // time-out forces a new login, and false after each successful login.
            SoftwareTimedOut = softwareTimedOut;
            // Only ApplicationDatPass sets this flag. CheckUserLogin uses it to decide whether a
            // forced login shows the extra information text.
            DatPassRun = (currentApplication == DataBaseApplications.ApplicationDatPass);
            if (DatPassRun)
            {
                // ProductName is static shared state. For an application value that matches
                // neither branch, ProductName keeps whatever it held before.
                CFRSettingsFile.ProductName = "DatPass";
            }
            else if (currentApplication == DataBaseApplications.ApplicationDataNet)
            {
                CFRSettingsFile.ProductName = "DataNet";
            }
            
            // Settings are loaded before anything reads CFRDBPath, because every path built later
            // comes from them.
            CFRSettingsFile.DatPassSettings.LoadSettings();
            // Publishes this instance through the static CFRSettingsFile.CFRDB field. Creating a
            // second instance replaces the first one there.
            CFRSettingsFile.CFRDB = this;
            // The enum value cast to int becomes the ApplicationIndex stored with each audit row.
            ApplicationIndex = (int)currentApplication;

            // Kept in shared settings so CheckUserLogin can pass its FullName to the login form.
            CFRSettingsFile.ClientSoftwareInfo = softwareInfo;
            
            // Create the inactivity Timer
            InactivityTimer = new System.Threading.Timer(InactivityTimer_Tick, null, Timeout.Infinite, 1000);
            // The guard starts cleared so the first tick after StartInactivityCheck is processed.
            CheckingUserLogInDueToInactivity = false;

            // Writes the settings just loaded straight back out, before any database work is done.
            CFRSettingsFile.DatPassSettings.SaveSettings();
        }

        /// <summary>
        /// Return the AddActionToDataBase View
        /// </summary>
        /// <returns></returns>
        public AddActionToDataBaseDelegate GetAddActionToDataBaseDelegate()
        {
            // Returns the single-argument overload bound to this instance. Callers holding the
            // delegate therefore log under whatever UserIndex is current at the time of the call,
            // not at the time the delegate was taken.
            return AddActionToDataBase;
        }

        /// <summary>
        /// Return the user has privilege View
        /// </summary>
        /// <returns></returns>
        public UserHasPrivilegeDelegate GetUserHasPrivilegeDelegate()
        {
            // Bound to this instance, so later calls test the privilege string of whichever user
            // is logged in at call time.
            return UserHasPrivilege;
        }
        #endregion The class constructor

        #region Basic data base routines
        /// <summary>
        /// Initializes all data needed to work with the data base
        /// </summary>
        /// <returns>
        /// true - If initialized successfully
        /// false - else
        /// </returns>
        public bool Initialize()
        {
            // Open this data base
            if (OpenDBConnection() == false)
            {
                // The connection must be open before the login dialog runs, because the credential
                // checks query UsersTable over it.
                return false;
            }

            // Passing true lets the first login dialog be closed. A cancelled login makes
            // Initialize return false, and the host is left with an open connection but no
            // logged-in user.
            if (CheckUserLogin(true) == false)
            {
                return false;
            }

            // Reached only when the file opened and a user logged in.
            return true;
        }

        /// <summary>
        /// Ends using the data base
        /// </summary>
        public void Close()
        {
            // Only closes the connection and the audit-trail grid objects. The inactivity timer
            // and the user fields are left as they are.
            CloseDBConnection();
        }

        /// <summary>
        /// Open the data base connection. This routine open the default data base.
        /// </summary>
        /// <returns>
        /// true - If initialized successfully
        /// false - else
        /// </returns>
        public bool OpenDBConnection()
        {
            // Default location: the configured folder plus the fixed file name.
            FileInfo DBFile = new FileInfo(CFRSettingsFile.DatPassSettings.CFRDBPath + DataBaseName);
            if (!DBFile.Exists)
            {
                // The second argument is false here, while MoveDatabase passes true for the same
                // form.
                CFRDBPathForm DBPath = new CFRDBPathForm(CFRSettingsFile.DatPassSettings.CFRDBPath, false);
                // Loops until the user picks a folder that holds the file or cancels. Each pass
                // shows the message first and then the folder dialog.
                while (true)
                {
                    // The message is repeated on every pass, including after a folder was chosen
                    // that did not contain the file.
                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1624"), ProductName);
                    // Cancel returns false without saving. The in-memory path may already hold a
                    // folder chosen on an earlier pass.
                    if (DBPath.ShowDialog() == DialogResult.Cancel)
                    {
                        // This means the user doesn't want to change the location of the current data base
                        return false;
                    }

                    // The chosen folder is stored before the file test, so the next pass opens the
                    // dialog at that folder.
                    CFRSettingsFile.DatPassSettings.CFRDBPath = DBPath.CFRDBPath;
                    // Rebuilt from the newly chosen folder plus the same file name.
                    DBFile = new FileInfo(CFRSettingsFile.DatPassSettings.CFRDBPath + DataBaseName);

                    // Found: the loop ends, and the working folder gets persisted below.
                    if (DBFile.Exists)
                    {
                        // The only way out of the loop other than Cancel.
                        break;
                    }
                }

                // Settings are saved only once a folder that really holds the file was found.
                CFRSettingsFile.DatPassSettings.SaveSettings();
            }
            // Hands the file to the overload that opens it and decides whether it is the current
            // database.
            return OpenDBConnection(DBFile);
        }

        /// <summary>
        /// Open the data base connection. This routine open a specific data base.
        /// </summary>
        /// <param name="DBFile">The data base to open</param>
        /// <returns>
        /// true - If the opening data base was successful
        /// false - Else
        /// </returns>
        public bool OpenDBConnection(FileInfo DBFile)
        {
            // Every failure below, whether the driver, the upgrade or the system-user lookup,
            // lands in the catch block, which shows the message and returns false.
            try
            {
                // A missing file returns false without any message. The parameterless overload
                // handles that case with its folder prompt.
                if (!DBFile.Exists)
                {
                    return false;
                }
                // The previous connection and the cached audit-trail adapter are released first,
                // so the grid is rebuilt against the new file on its next refresh.
                CloseDBConnection();
                
                // Full paths are compared, so a relative name passed to LoadDatabaseFile that
                // resolves to the default file still counts as current. Any other file is treated
                // as an external one.
                CurrentDB = (new FileInfo(CFRSettingsFile.DatPassSettings.CFRDBPath + DataBaseName).FullName == DBFile.FullName);
                // ODBC connection string for the Access driver, with the file's full path as Dbq.
                DataBaseConnectionString = "Provider=MSDASQL;Driver={Microsoft Access Driver (*.mdb)};Dbq=" + DBFile.FullName + ";Pwd=<database-password>;";

                // A new connection object replaces the previous one on each open, and the
                // DataBaseConnection property returns it from then on.
                _DataBaseConnection = new OdbcConnection(DataBaseConnectionString);
                // Open throws on driver errors. The message is then shown by the catch block.
                DataBaseConnection.Open();

                // The upgrade and the system-user lookup run only for the current file, so an
                // external file is opened unchanged. InvalidUserIndex and NoUserIndex then keep
                // the values from the last current file.
                if (CurrentDB && DataBaseConnection.State == ConnectionState.Open)
                {
                    // Runs before FindSystemUsers because upgrade steps insert the internal user
                    // rows that FindSystemUsers looks up.
                    UpdateDataBase();
                    // Refreshes the internal user indexes used by failed-login and alarm logging.
                    FindSystemUsers();
                }
                // True only when the connection actually reports itself open.
                return (DataBaseConnection.State == ConnectionState.Open);
            }
            catch (Exception e)
            {
                // The exception text is shown to the user, and false tells the caller nothing is
                // usable.
                MessageBox.Show(e.Message, ProductName);
                return false;
            }
        }

        /// <summary>
        /// Load an alternative data base
        /// </summary>
        /// <param name="DBFileName">The name of the new data base to open</param>
        /// <returns>
        /// true - If the opening data base was successful
        /// false - Else
        /// </returns>
        public bool LoadDatabaseFile(string DBFileName)
        {

            // FileInfo resolves a relative name against the process working directory. The
            // current-database test in the overload therefore uses the resolved full path.
            return OpenDBConnection(new FileInfo(DBFileName));
        }

        /// <summary>
        /// Close the data base connection
        /// </summary>
        public void CloseDBConnection()
        {
            // Close the audit trail table
            try
            {
                // The adapter and data set are cleared together so UpdateAuditTrailInDataGridView
                // takes its build branch next time, instead of refilling through a closed
                // connection.
                if (AuditTrailDataAdapter != null)
                {
                    // Disposing the adapter also ends its link to this connection. The field is
                    // nulled so the null test in the grid routine sees it.
                    AuditTrailDataAdapter.Dispose();
                    AuditTrailDataAdapter = null;
                }
                if (AuditTrailDataSet != null)
                {
                    // Rows are cleared before disposal. A grid still bound to this data set then
                    // shows no rows.
                    AuditTrailDataSet.Clear();
                    AuditTrailDataSet.Dispose();
                    AuditTrailDataSet = null;
                }
            }
            catch (Exception e)
            {
                // A failure here is reported, but the connection is still closed in the separate
                // block that follows.
                MessageBox.Show(e.Message, ProductName);
            }
            // Close the data base
            try
            {
                // Skipped when nothing was ever opened or the connection is already closed. The
                // object itself is kept, so the property does not become null here.
                if ((DataBaseConnection != null) && (DataBaseConnection.State != ConnectionState.Closed))
                {
                    // The file must be closed before it can be copied or moved. CreateNewDatabase
                    // and MoveDatabase rely on this.
                    DataBaseConnection.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, ProductName);
            }
        }

        /// <summary>
        /// Asking the user to move the location of the data base
        /// </summary>
        public void MoveDatabase()
        {
            try
            {
                // Moving the file is refused unless the logged-in user's privilege string grants
                // PrivilegeMoveDatabase.
                if (!UserHasPrivilege(DataBasePrivileges.PrivilegeMoveDatabase))
                {
                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1483"), ProductName);
                    return;
                }

                // The form starts at the current folder. The true flag differs from the
                // missing-file prompt in OpenDBConnection.
                CFRDBPathForm TempCFRDBPath = new CFRDBPathForm(CFRSettingsFile.DatPassSettings.CFRDBPath, true);
                // Anything other than OK leaves the file and settings untouched.
                if (TempCFRDBPath.ShowDialog() == DialogResult.OK)
                {
                    // Choosing the same folder only shows a message. Nothing is moved or logged.
                    if (CFRSettingsFile.DatPassSettings.CFRDBPath == TempCFRDBPath.CFRDBPath)
                    {
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1625"), ProductName);
                    }
                    else
                    {
                        // The user is informed before the connection is closed and the file moved.
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1993"), ProductName);

                        // Closed first so the driver releases the file and the move can proceed.
                        CloseDBConnection();

                        // Move the data base to the new location
                        FileInfo DBFile = new FileInfo(CFRSettingsFile.DatPassSettings.CFRDBPath + DataBaseName);
                        // The target is the new folder plus the same file name. If the move
                        // throws, CFRDBPath still names the old folder, so the catch block reopens
                        // the file where it was.
                        DBFile.MoveTo(TempCFRDBPath.CFRDBPath + DataBaseName);
                        // Updated only after a successful move, so the in-memory path and the file
                        // location match.
                        CFRSettingsFile.DatPassSettings.CFRDBPath = TempCFRDBPath.CFRDBPath;

                        // Reopens at the new location, which re-runs the upgrade and the
                        // system-user lookup.
                        OpenDBConnection();

                        // The move is logged only after reopening, because AddActionToDataBase
                        // refuses to write while the connection is closed. The new folder goes
                        // into the File Name column.
                        AddActionToDataBase(DataBaseActions.ActionMoveDataBase, "", -1, TempCFRDBPath.CFRDBPath, "");

                        // Save the new path preferences
                        CFRSettingsFile.DatPassSettings.SaveSettings();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the privilege check, the dialog, the move or the reopen is
                // reported here.
                MessageBox.Show(e.Message, ProductName);
                // A move that failed leaves the database where it was: it is opened there again.
                if (DataBaseConnection == null || DataBaseConnection.State != ConnectionState.Open)
                    OpenDBConnection();
            }
        }

        /// <summary>
        /// Checks if the current group is still in use
        /// </summary>
        /// <param name="GroupIndex">The index of the group wanted to check if in use</param>
        /// <returns></returns>
        public bool GroupInUse(int GroupIndex)
        {
            try
            {
                // GroupIndex is an int, so concatenating it can only produce a numeric literal.
                string sSQL = "SELECT * FROM UsersTable WHERE GroupIndex = " + GroupIndex + ";";

                // Define an OdbcCommand object using the sSQL string and the DataBaseConnection you created.
                OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);

                // Define an OdbcDataReader object.
                OdbcDataReader myOdbcDataReader = null;

                // Stays false when the query returns no rows.
                bool InUse = false;

                // Execute the DataReader and obtain a value for it.
                myOdbcDataReader = myOdbcCommand.ExecuteReader();
                // One user row is enough to call the group in use, so the reader is not read
                // further.
                if (myOdbcDataReader.Read() == true)
                {
                    InUse = true;
                }

                // False only when the query ran and found no user in the group.
                return InUse;
            }
            catch (Exception e)
            {
                // Any error reports the group as in use.
                return true;
            }
        }
        #endregion Basic data base routines

        #region Data getters
        /// <summary>
        /// Getting the user group full information from the data base
        /// </summary>
        /// <returns>UserGroupStringList - A UserGroupStruct array with the user group data in it</returns>
        public List<UserGroupStruct> GetUserGroupTable()
        {
            try
            {
                // Joins users to their group names. The WHERE clause repeats the join condition.
                string sSQL = "SELECT UsersTable.UserName, GroupTable.GroupName, UsersTable.IsActive FROM GroupTable INNER JOIN UsersTable ON GroupTable.GroupIndex = UsersTable.GroupIndex WHERE (((UsersTable.GroupIndex)=[GroupTable].[GroupIndex]));";

                // Define an OdbcCommand object using the sSQL string and the DataBaseConnection you created.
                OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
                // Define an OdbcDataReader object.
                OdbcDataReader myOdbcDataReader = null;

                // Execute the DataReader and obtain a value for it.
                myOdbcDataReader = myOdbcCommand.ExecuteReader();

                // Filled afresh for each row, so the list never shares an entry between rows.
                UserGroupStruct UserData;
                // The list may be empty, while null is returned only on error. Callers need to
                // tell the two apart.
                List<UserGroupStruct> UserGroupStringList = new List<UserGroupStruct>();
                while (myOdbcDataReader.Read())
                {
                    UserData = new UserGroupStruct();
                    // The cast throws on a NULL UserName, which sends the whole call to the catch
                    // block and returns null.
                    UserData.UserName = (string)myOdbcDataReader["UserName"];

                    // Check if this is an internal user
                    if ((UserData.UserName != "Invalid user") && (UserData.UserName != " "))
                    {
                        // The length test guards the Substring. A name of exactly nine characters
                        // is kept as it is, even if it equals the marker.
                        if (UserData.UserName.Length > 9)
                        {
                            // Check if it wasn't created as a new user yet
                            if (UserData.UserName.Substring(0, 9) == "NewNewNew")
                            {
                                // Strips the nine-character marker of a user not set up yet, e.g.
                                // "NewNewNewOps" becomes "Ops".
                                UserData.UserName = UserData.UserName.Substring(9, UserData.UserName.Length - 9);
                            }
                        }

                        // Group name and active flag are read only for listed users. Internal
                        // users are skipped before these casts.
                        UserData.GroupName = (string)myOdbcDataReader["GroupName"];
                        // Read from IsActive as a bool. LoginUser refuses inactive users with the
                        // same flag.
                        UserData.UserIsActive = (bool)myOdbcDataReader["IsActive"];
                        UserGroupStringList.Add(UserData);
                    }
                }

                // Rows appear in the order the driver returns them, because the query has no ORDER
                // BY.
                return UserGroupStringList;
            }
            catch (Exception e)
            {
                // Any failure returns null instead of an empty list.
                return null;
            }
        }

        /// <summary>
        /// Updates the Audit Trail table values in the form's data grid view
        /// </summary>
        /// <param name="AuditTrailDataGridView">A pointer to the data grid view in the form</param>
        /// <param name="cellFormat">Delegate to function to convert the date&time values from data-base format to displayed format</param>
        /// <param name="cellParse">Delegate to function to convert the date&time values from displayed format to data-base format</param>
        public void UpdateAuditTrailInDataGridView(ref DataGridView AuditTrailDataGridView, ConvertEventHandler cellFormat, ConvertEventHandler cellParse)
        {
            try
            {
                // A null grid is ignored and the cached adapter is left unchanged.
                if (AuditTrailDataGridView != null)
                {
                    // Reuse branch: once the adapter and data set exist, later calls only refill
                    // them, so the grid keeps its binding.
                    if (AuditTrailDataAdapter != null && AuditTrailDataSet != null)
                    {
                        // Without Clear, Fill would append the same rows again, since the query
                        // defines no key to merge on.
                        AuditTrailDataSet.Clear();
                        // Re-runs the stored select command on the connection the adapter was
                        // built with.
                        AuditTrailDataAdapter.Fill(AuditTrailDataSet);
                        AuditTrailDataGridView.Refresh();
                        AuditTrailDataGridView.Update();
                    }
                    else
                    {
                        // Same query as GetAuditTrail: every audit row joined to its user, action,
                        // action type and application names, in ID order.
                        string sSQL = "SELECT AuditTrailTable.ID, UsersTable.UserName, AuditTrailTable.DateTime, ActionTypesTable.ActionTypeName, ActionsTable.ActionName, ApplicationsTable.ApplicationName, AuditTrailTable.Reason, AuditTrailTable.[Logger S/N], AuditTrailTable.[File Name], AuditTrailTable.Comment FROM UsersTable INNER JOIN (ApplicationsTable INNER JOIN (ActionTypesTable INNER JOIN (ActionsTable INNER JOIN AuditTrailTable ON ActionsTable.ActionIndex = AuditTrailTable.ActionIndex) ON ActionTypesTable.ActionTypeIndex = ActionsTable.ActionTypeIndex) ON ApplicationsTable.ApplicationIndex = AuditTrailTable.ApplicationIndex) ON UsersTable.UserIndex = AuditTrailTable.UserIndex WHERE (((ActionTypesTable.ActionTypeIndex)=[ActionsTable].[ActionTypeIndex])) ORDER BY AuditTrailTable.ID;";

                        // Define an OdbcCommand object using the sSQL string and the DataBaseConnection you created.
                        OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);

                        // The adapter is created from the text, and its select command is then
                        // swapped for the command object built above. Both carry the same SQL.
                        AuditTrailDataAdapter = new OdbcDataAdapter(sSQL, DataBaseConnection);
                        AuditTrailDataAdapter.SelectCommand = myOdbcCommand;
                        // These two fields stay cached until CloseDBConnection disposes them,
                        // which also happens whenever the file is reopened.
                        AuditTrailDataSet = new DataSet();
                        AuditTrailDataSet.DataSetName = "AuditTrailQuery";
                        // The first Fill creates the table under the default name "Table", which
                        // the binding below refers to.
                        AuditTrailDataAdapter.Fill(AuditTrailDataSet);

                        // Binds through a BindingSource to the "Table" member, so later refills in
                        // the other branch appear without rebinding.
                        AuditTrailDataGridView.DataSource = new BindingSource(AuditTrailDataSet, "Table");
                        AuditTrailDataGridView.Refresh();
                        AuditTrailDataGridView.Update();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create a new data base after copiing the current data base to a new backup file
        /// </summary>
        public void CreateNewDatabase()
        {
            // Starting a new trail requires PrivilegeMaintainLogs.
            if (!UserHasPrivilege(DataBasePrivileges.PrivilegeMaintainLogs))
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1480"), ProductName);
                return;
            }

            // Blocked while any Alarm-on row has no reason. Because CheckUnexplainedAlarms returns
            // 0 when its query fails, this test passes in that case.
            if (CheckUnexplainedAlarms() > 0)
            {
                // The trail is kept until every alarm has a reason.
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1627"), ProductName);
                return;
            }

            // An external file loaded through LoadDatabaseFile cannot be reset. Only the default
            // file can.
            if (!CurrentDB)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1994"), ProductName);
                return;
            }

            // Copy the current data base to the backup location
            CloseDBConnection();

            // The default file path. It must be closed before it is copied.
            FileInfo DBFile = new FileInfo(CFRSettingsFile.DatPassSettings.CFRDBPath + DataBaseName);
            // Backup name is a fixed prefix plus the current time in day.month.two-digit-year
            // hour.minute.second form, in the same folder. The true argument overwrites a backup
            // with the same name, e.g. from two resets within one second.
            DBFile.CopyTo(CFRSettingsFile.DatPassSettings.CFRDBPath + "DatPass " + DateTime.Now.ToString("dd.MM.yy HH.mm.ss") + ".mdb", true);

            // Reopening re-runs the upgrade and the system-user lookup before the trail is
            // emptied.
            OpenDBConnection();

            // Empties the whole audit trail. Users, groups and action definitions are kept.
            OdbcCommand myOdbcCommand = new OdbcCommand("Delete From AuditTrailTable", DataBaseConnection);
            myOdbcCommand.ExecuteNonQuery();

            // Logs the reset under the current user, which makes it the first row of the new
            // trail.
            AddActionToDataBase(DataBaseActions.ActionMintenance);
        }

        /// <summary>
        /// Getting the Audit Trail information from the DB
        /// </summary>
        /// <returns>A new data set filled with the Audit Trail information</returns>
        public DataSet GetAuditTrail()
        {
            // Same query as the grid routine, but the result is a new DataSet that the caller
            // owns. The cached grid objects are untouched.
            string sSQL = "SELECT AuditTrailTable.ID, UsersTable.UserName, AuditTrailTable.DateTime, ActionTypesTable.ActionTypeName, ActionsTable.ActionName, ApplicationsTable.ApplicationName, AuditTrailTable.Reason, AuditTrailTable.[Logger S/N], AuditTrailTable.[File Name], AuditTrailTable.Comment FROM UsersTable INNER JOIN (ApplicationsTable INNER JOIN (ActionTypesTable INNER JOIN (ActionsTable INNER JOIN AuditTrailTable ON ActionsTable.ActionIndex = AuditTrailTable.ActionIndex) ON ActionTypesTable.ActionTypeIndex = ActionsTable.ActionTypeIndex) ON ApplicationsTable.ApplicationIndex = AuditTrailTable.ApplicationIndex) ON UsersTable.UserIndex = AuditTrailTable.UserIndex WHERE (((ActionTypesTable.ActionTypeIndex)=[ActionsTable].[ActionTypeIndex])) ORDER BY AuditTrailTable.ID;";

            // Define an OdbcCommand object using the sSQL string and the DataBaseConnection you created.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);

            // A new adapter on each call. Nothing here is stored in fields.
            OdbcDataAdapter DataAdapter = new OdbcDataAdapter(sSQL, DataBaseConnection);
            DataAdapter.SelectCommand = myOdbcCommand;
            DataSet DataSet = new DataSet();
            DataSet.DataSetName = "AuditTrailQuery";
            // Errors are not caught here and reach the caller.
            DataAdapter.Fill(DataSet);
            return DataSet;
        }

        /// <summary>
        /// Update a user name, password and id
        /// </summary>
        /// <param name="OldUserName">The name of the user to update</param>
        /// <param name="NewUserName">The new user name</param>
        /// <param name="UserID">The new user ID</param>
        /// <param name="Password">The new password</param>
        public void UpdateNewUserUser(string OldUserName, string NewUserName, string UserID, string Password)
        {
            // UPDATING THE NEW USER DETAILS
            string OdbcCommandString = "Update UsersTable Set UserName = ?, UserID = ?, [Password] = ?, PasswordLastChange = '" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserName = ?";
            // ODBC binds parameters by position, not by name, so the four AddWithValue calls must
            // stay in the same order as the question marks.
            OdbcCommand myOdbcCommand = new OdbcCommand(OdbcCommandString, DataBaseConnection);
            // A null argument is written as an empty string, not as NULL.
            myOdbcCommand.Parameters.AddWithValue("@NewUserName", NewUserName ?? "");
            myOdbcCommand.Parameters.AddWithValue("@UserID", UserID ?? "");
            myOdbcCommand.Parameters.AddWithValue("@Password", Password ?? "");
            // The WHERE value comes last to match the final placeholder. Every row with that name
            // is updated.
            myOdbcCommand.Parameters.AddWithValue("@OldUserName", OldUserName ?? "");
            // The PasswordLastChange stamp is written as text in year/month/day order from the
            // local clock.
            myOdbcCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Find a list of unexplained alarms ordered by time of occurance
        /// </summary>
        /// <param name="AlarmEventInfoList">The list of unexplained alarms</param>
        public void FindUnexplainedAlarms(out List<AlarmEventInformation> AlarmEventInfoList)
        {
            // The list is created before the query, so a query that finds nothing yields an empty
            // list.
            AlarmEventInfoList = new List<AlarmEventInformation>();
            // Sorting the Alarm Events by Date
            string sSQL = "Select * From AuditTrailTable where ActionIndex = " + ((int)DataBaseActions.ActionAlarmOn).ToString("d") + " AND Reason IS NULL ORDER BY [DateTime]";
            // Alarm-on rows whose Reason is NULL, oldest first. These are the same rows
            // CheckUnexplainedAlarms counts.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
            // Each unexplained alarm becomes one entry, in date order.
            while (myOdbcDataReader.Read())
            {
                // The text shown to the user: the timestamp in year/month/day form, the logger
                // serial and the stored comment.
                string Description = ((DateTime)myOdbcDataReader["DateTime"]).ToString("yyyy/MM/dd HH:mm:ss") + " S/N: " + (string)myOdbcDataReader["Logger S/N"] + ": " + (string)myOdbcDataReader["Comment"];
                // Set in both the try and the catch, so it is always assigned before use.
                uint SN;
                try
                {
                    // The serial column holds text. A value that does not parse as an unsigned
                    // integer is replaced by 0 instead of stopping the loop.
                    SN = uint.Parse((string)myOdbcDataReader["Logger S/N"]);
                }
                catch (Exception)
                {
                    SN = 0;
                }
                // The database ID is kept with the entry, and UpdateAlarmReason uses it to find
                // the row again.
                AlarmEventInfoList.Add(new AlarmEventInformation((int)myOdbcDataReader["ID"], SN, Description));
            }
        }

        /// <summary>
        /// Updates the reason string in the DB
        /// </summary>
        /// <param name="AlarmEventInfo">The alarm information, including its id in the DB</param>
        /// <param name="ReasonString">The reason of the alarm</param>
        public void UpdateAlarmReason(AlarmEventInformation AlarmEventInfo, string ReasonString)
        {
            // Updating the Alarm reason in the data base
            String sSQL = "Update AuditTrailTable Set Reason = ? Where ID = " + AlarmEventInfo.ID.ToString();
            // The ID comes from an int, so concatenating it can only produce a number. The reason
            // text is bound as the single parameter.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            // A null reason is stored as an empty string.
            myOdbcCommand.Parameters.AddWithValue("@Reason", ReasonString ?? "");
            // After the Reason is set, the row no longer matches the IS NULL filter of the
            // unexplained-alarm queries.
            myOdbcCommand.ExecuteNonQuery();

            // Logs the explanation as its own audit row, with the alarm's serial and its
            // description as the comment.
            AddActionToDataBase(DataBaseActions.ActionUpdateAlarmReason, "", AlarmEventInfo.SerialNumber, "", AlarmEventInfo.Description);
        }

        /// <summary>
        /// Checks if the are any unexplained alarms in the current data base
        /// </summary>
        /// <returns>The num of unexplained alarms</returns>
        public long CheckUnexplainedAlarms()
        {
            try
            {
                // Same filter as FindUnexplainedAlarms, without the ordering.
                string sSQL = "Select * From AuditTrailTable where ActionIndex = " + ((int)DataBaseActions.ActionAlarmOn).ToString("d") + " AND Reason IS NULL";
                OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
                // Rows are counted by reading each one, since no COUNT query is used.
                long Counter = 0;
                while (myOdbcDataReader.Read())
                {
                    // Counts one unexplained alarm per row read.
                    Counter++;
                }
                return Counter;
            }
            catch (Exception)
            {
                // Any error is reported as zero unexplained alarms.
                return 0;
            }
        }

        /// <summary>
        /// Finds the internal users in the data base and keeps their index
        /// </summary>
        public void FindSystemUsers()
        {
            // The internal user row that failed logins are logged under.
            string sSQL = "Select * From UsersTable where UserName = 'Invalid user'";
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
            // When the row is missing, InvalidUserIndex keeps its previous value.
            if (myOdbcDataReader.Read())
            {
                InvalidUserIndex = (int)myOdbcDataReader["UserIndex"];
            }

            // The internal user row, whose name is a single space, that alarm rows are logged
            // under.
            sSQL = "Select * From UsersTable where UserName = ' '";
            myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            myOdbcDataReader = myOdbcCommand.ExecuteReader();
            if (myOdbcDataReader.Read())
            {
                // When the row is missing, NoUserIndex keeps its previous value. At start that is
                // -1, and alarm logging is then refused.
                NoUserIndex = (int)myOdbcDataReader["UserIndex"];
            }
        }

        /// <summary>
        /// Load Users Information
        /// </summary>
        /// <returns>System user information list</returns>
        public ArrayList GetNewUsersInfoList()
        {
            // A non-generic list. Each element is a NewUserInformation that callers must cast.
            ArrayList NewUsersInfoList = new ArrayList();
            string sSQL = "Select * From UsersTable";
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
            // Scans every user, including the internal ones. Those lack the marker and are
            // skipped.
            while (myOdbcDataReader.Read())
            {
                string UserName = (string)myOdbcDataReader["UserName"];
                // Check if the user was created as a new user
                if (UserName.StartsWith("NewNewNew"))
                {
                    // The size limits are read as Int32. A NULL in either column throws, and that
                    // exception reaches the caller.
                    int MinUserIDSize = (int)(Int32)myOdbcDataReader["MinUserIDSize"];
                    int MinPasswordSize = (int)(Int32)myOdbcDataReader["MinPasswordSize"];

                    // Substring(9) removes the marker. A name equal to the marker alone yields an
                    // empty name.
                    NewUsersInfoList.Add(new NewUserInformation(UserName.Substring(9), MinUserIDSize, MinPasswordSize));
                }
            }

            // Empty when no user carries the marker.
            return NewUsersInfoList;
        }
        #endregion Data getters

        #region Data managment
        #region Connection managment
        /// <summary>
        /// Check if a user is logged in and if not open a login window
        /// </summary>
        /// <returns>Boolean if the user was check successfully</returns>
        private bool CheckUserLogin(bool EnableClose)
        {
            try
            {
                // The inactivity tick runs on a thread-pool thread, and dialogs must be shown on
                // the parent form's UI thread. This check routes such calls there.
                if (FormParent.InvokeRequired)
                {
                    // The delegate points back at this same method, so the marshalled call
                    // re-enters here on the UI thread.
                    LoginCallback d = new LoginCallback(CheckUserLogin);
                    // Invoke blocks the calling thread until the dialog closes, then unboxes the
                    // result.
                    return (bool)FormParent.Invoke(d, EnableClose);
                }
                
                // EnableClose tells the form whether the user may close it without logging in. The
                // client software's full name is passed along.
                LoginForm LoginForm = new LoginForm(this,EnableClose,CFRSettingsFile.ClientSoftwareInfo.FullName);
                // A forced login (EnableClose false) shows the extra information text, unless
                // DatPassRun is set.
                if (!DatPassRun && !EnableClose)
                {
                    LoginForm.InfoText = CFRSettingsFile.DatPassSettings.GetString("MSG1717");
                }
                // Cancel is reported as failure. The retry loops in LogOff and
                // InactivityTimer_Tick then show the dialog again.
                if (LoginForm.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
                // Subscribers learn of the new user only after the dialog returned something other
                // than Cancel.
                if (UserLoggedInEvent != null)
                {
                    UserLoggedInEvent(this, new EventArgs());
                }

                // Tells the host the time-out state is over, after a time-out and after any normal
                // login alike.
                SoftwareTimedOutAux(false);
                return (true);
            }
            catch (Exception e)
            {
                // Any exception counts as a failed login, so a looping caller shows the dialog
                // again.
                return (false);
            }
        }

        /// <summary>
        /// Login a user. Check if the UserID and the Password suit the given user.
        /// Check if the user is active, and change its password if needed (the user asked to and the password is expired), and also check the the user ID and password sizes.
        /// If the login was successfull, the routine changes the UserIndex.
        /// </summary>
        /// <param name="UserID">The new UserID</param>
        /// <param name="Password">The new Password</param>
        /// <returns>
        /// True if the login was successful
        /// False if the login was unsuccessful
        /// </returns>
        public bool LoginUser(string UserID, string Password)
        {
            try
            {
                // Check if the User exists
                string sSQL = "Select * From UsersTable where UserID = ?";
                // The user is looked up by UserID, bound as a parameter. A null ID is searched as
                // an empty string.
                OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcCommand.Parameters.AddWithValue("@UserID", UserID ?? "");
                OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
                // No matching ID: a failed login is logged under the internal invalid user, with
                // the reason in the Reason column.
                if (myOdbcDataReader.Read() == false)
                {
                    AddActionToDataBase(DataBaseActions.ActionLoginFailed, InvalidUserIndex, "Incorrect UserID", -1, "", "");

                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG559"), ProductName);
                    // Failures return false after the message. The login form decides whether to
                    // ask again.
                    return false;
                }

                // Check the Password length and if the password has expired
                int MinUserIDSize = (int)(Int32)myOdbcDataReader["MinUserIDSize"];
                // Both limits are read before any branch because the password and ID checks below
                // need them.
                int MinPasswordSize = (int)(Int32)myOdbcDataReader["MinPasswordSize"];
                // The stored password. An empty value means none has been set yet.
                string NewPassword = (string)myOdbcDataReader["Password"];
                // Empty stored password: the user must choose one now, and the typed password is
                // not compared.
                if (NewPassword == "")
                {
                    NewPassword = "";
                    // Informs the user that a password has to be set before going on.
                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG560"), ProductName);

                    // The dialog gets the minimum length and an empty current password.
                    ChangePasswordForm ChangePassword = new ChangePasswordForm(this, MinPasswordSize,"");
                    if (ChangePassword.ShowDialog() == DialogResult.OK)
                    {
                        // The new password also takes part in the length check further down.
                        NewPassword = ChangePassword.GetNewPassword();

                        // Stores the new password and stamps PasswordLastChange with the current
                        // local time, matched by the login's UserID.
                        string OdbcCommandString = "Update UsersTable Set [Password] = ?, PasswordLastChange = '" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserID = ?";
                        OdbcCommand myOdbcCommand3 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                        myOdbcCommand3.Parameters.AddWithValue("@Password", NewPassword ?? "");
                        myOdbcCommand3.Parameters.AddWithValue("@UserID", UserID ?? "");
                        // The rows still in the open reader keep the old values.
                        // PasswordLastChange read below therefore still holds the stamp from
                        // before this update.
                        myOdbcCommand3.ExecuteNonQuery();
                    }
                    else
                    {
                        // Cancelling the first-password dialog aborts the login without an audit
                        // row.
                        return false;
                    }
                }
                else
                {
                    // Otherwise the typed password must equal the stored one exactly: an ordinal,
                    // case-sensitive string comparison.
                    NewPassword = (string)myOdbcDataReader["Password"];
                    // Check the new password
                    if (NewPassword != Password)
                    {
                        // A wrong password is logged under the internal invalid user, not the
                        // matched account.
                        AddActionToDataBase(DataBaseActions.ActionLoginFailed, InvalidUserIndex, "Incorrect Password", -1, "", "");

                        // Stops here, so for a deactivated account with a wrong password only the
                        // wrong-password message is shown.
                        MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG562"), ProductName);
                        return false;
                    }
                }

                // Check if the user is active
                bool UserIsActive = (bool)myOdbcDataReader["IsActive"];
                // The active flag is checked only after the password, so an inactive user learns
                // of the deactivation only with correct credentials.
                if (UserIsActive == false)
                {
                    // Deactivated accounts are also logged under the internal invalid user.
                    AddActionToDataBase(DataBaseActions.ActionLoginFailed, InvalidUserIndex, "User was Deactivated", -1, "", "");

                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG563"), ProductName);
                    return false;
                }

                // Update the user group data
                int GroupIndex = (int)(Int32)myOdbcDataReader["GroupIndex"];
                // GroupIndex comes from an Int32 column, so concatenating it can only produce a
                // number.
                sSQL = "Select * From GroupTable where GroupIndex = " + GroupIndex;
                OdbcCommand myOdbcCommand2 = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader2 = myOdbcCommand2.ExecuteReader();
                // A user whose group row is missing fails the login without a message or audit
                // row.
                if (myOdbcDataReader2.Read())
                {
                    DateTime PasswordLastChange;
                
                    // Read from the user row loaded before any updates above.
                    PasswordLastChange = (DateTime)myOdbcDataReader["PasswordLastChange"];
                    // One character per privilege, indexed by the DataBasePrivileges value.
                    // UserHasPrivilege reads it.
                    UserPrivilegesStr = (string)myOdbcDataReader2["Privileges"];
                    // Minutes from the user row. Zero or less leaves the inactivity timer off for
                    // this login.
                    InactivityTimeOutInMinutes = (Int32)myOdbcDataReader["InactivityTimeout"];
                    // The timer ticks once a second, so the limit is held in seconds: e.g. 15
                    // minutes gives 900 ticks.
                    InactivityTimeOutInSeconds = InactivityTimeOutInMinutes * 60L;
                    // Every later audit row of this session is written under this index.
                    UserIndex = (int)myOdbcDataReader["UserIndex"];
                    // The name kept for display. ResetUser clears it.
                    UsersName = (string)myOdbcDataReader["UserName"];
                    string GroupName = (string)myOdbcDataReader2["GroupName"];

                    // Check the new User ID
                    if (((string)myOdbcDataReader["UserID"]).Length < MinUserIDSize && NewPassword.Length >= MinPasswordSize)
                    {
                        // The message names the minimum ID length between two resource strings.
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG564") + " " + MinUserIDSize.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG1628"), ProductName);

                        // The form asks for a new ID and password under both minimums.
                        NewUserLoginForm NewUserLogin = new NewUserLoginForm(this, UserID, MinUserIDSize, MinPasswordSize);
                        if (NewUserLogin.ShowDialog() == DialogResult.OK)
                        {
                            NewPassword = NewUserLogin.GetNewPassword();
                            // Resetting the stamp to now keeps the expiry check below from firing
                            // right after new credentials were chosen.
                            PasswordLastChange = DateTime.Now;
                            
                            // Both ID and password are replaced, found by the ID the user typed at
                            // login.
                            string OdbcCommandString = "Update UsersTable Set UserID = ?, [Password] = ?, PasswordLastChange = '" + PasswordLastChange.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserID = ?";
                            OdbcCommand myOdbcCommand3 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                            // Order matters: the new ID, the password, then the old ID for the
                            // WHERE clause, matching the three question marks.
                            myOdbcCommand3.Parameters.AddWithValue("@NewUserID", NewUserLogin.GetNewUserID() ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@Password", NewPassword ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@UserID", UserID ?? "");
                            myOdbcCommand3.ExecuteNonQuery();
                        }
                        else
                        {
                            // Cancelling the credential form aborts the login.
                            return false;
                        }
                    }
                    else if (((string)myOdbcDataReader["UserID"]).Length >= MinUserIDSize && NewPassword.Length < MinPasswordSize)
                    {
                        // Only the password is too short here. The same form still asks for both
                        // values.
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG566") + " " + MinPasswordSize.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG1628"), ProductName);

                        NewUserLoginForm NewUserLogin = new NewUserLoginForm(this, UserID, MinUserIDSize, MinPasswordSize);
                        if (NewUserLogin.ShowDialog() == DialogResult.OK)
                        {
                            NewPassword = NewUserLogin.GetNewPassword();
                            PasswordLastChange = DateTime.Now;

                            string OdbcCommandString = "Update UsersTable Set UserID = ?, [Password] = ?, PasswordLastChange = '" + PasswordLastChange.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserID = ?";
                            OdbcCommand myOdbcCommand3 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                            myOdbcCommand3.Parameters.AddWithValue("@NewUserID", NewUserLogin.GetNewUserID() ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@Password", NewPassword ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@UserID", UserID ?? "");
                            myOdbcCommand3.ExecuteNonQuery();
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (((string)myOdbcDataReader["UserID"]).Length < MinUserIDSize && NewPassword.Length < MinPasswordSize)
                    {
                        // Both values are too short. The message names both minimums.
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1629") + " " + MinUserIDSize.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG568") + " " + MinPasswordSize.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG1628"), ProductName);

                        NewUserLoginForm NewUserLogin = new NewUserLoginForm(this, UserID, MinUserIDSize, MinPasswordSize);
                        if (NewUserLogin.ShowDialog() == DialogResult.OK)
                        {
                            NewPassword = NewUserLogin.GetNewPassword();
                            PasswordLastChange = DateTime.Now;

                            string OdbcCommandString = "Update UsersTable Set UserID = ?, [Password] = ?, PasswordLastChange = '" + PasswordLastChange.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserID = ?";
                            OdbcCommand myOdbcCommand3 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                            myOdbcCommand3.Parameters.AddWithValue("@NewUserID", NewUserLogin.GetNewUserID() ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@Password", NewPassword ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@UserID", UserID ?? "");
                            myOdbcCommand3.ExecuteNonQuery();
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Check the password expiration
                    DateTime CurrentTime = DateTime.Now; 
                    // Elapsed time since the password was last set, or since a credential change
                    // made above.
                    TimeSpan ElapsedTime = CurrentTime - PasswordLastChange;
                    // The expiry is stored in days and compared in minutes: e.g. 90 days gives 90
                    // × 24 × 60 = 129600 minutes.
                    if (ElapsedTime.TotalMinutes > ((Int32)myOdbcDataReader["PasswordExpirationTime"] * 24 * 60))
                    {
                        // The password has expired and must be changed before the login goes on.
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG569"), ProductName);

                        // This time the dialog gets the current password, which may have been set
                        // just above.
                        ChangePasswordForm ChangePassword = new ChangePasswordForm(this, MinPasswordSize,NewPassword);
                        if (ChangePassword.ShowDialog() == DialogResult.OK)
                        {
                            NewPassword = ChangePassword.GetNewPassword();

                            // Stores the changed password with a fresh stamp, matched by the ID
                            // typed at login, which is the old ID if it was changed above.
                            string OdbcCommandString = "Update UsersTable Set [Password] = ?, PasswordLastChange = '" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' Where UserID = ?";
                            OdbcCommand myOdbcCommand3 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                            myOdbcCommand3.Parameters.AddWithValue("@Password", NewPassword ?? "");
                            myOdbcCommand3.Parameters.AddWithValue("@UserID", UserID ?? "");
                            myOdbcCommand3.ExecuteNonQuery();
                        }
                        else
                        {
                            // Cancelling the expiry change aborts the login.
                            return false;
                        }
                    }

                    // When ApplicationIndex is 1, logging in also requires the user-admin
                    // privilege from the group string.
                    if (ApplicationIndex == 1 && UserHasPrivilege(DataBasePrivileges.PrivilegeUserAdmin) == false)
                    {
                        // This failure is logged under the user's own index, unlike the earlier
                        // failures.
                        AddActionToDataBase(DataBaseActions.ActionLoginFailed, (long)UserIndex, "No permission", -1, "", "");
                        System.Windows.Forms.MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1995"), ProductName);
                        return false;
                    }

                    // The success row is written only after all checks and updates have passed.
                    AddActionToDataBase(DataBaseActions.ActionLoginSuccessful,(long)UserIndex, "", -1, "", "");

                    // A time-out of zero or less leaves the timer in whatever state it had.
                    if (InactivityTimeOutInMinutes > 0)
                    {
                        // Restarts the idle count at zero and starts ticking every second.
                        StartInactivityCheck();
                    }
                }
                else
                {
                    // The group lookup found no row.
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user and the login fails.
                System.Windows.Forms.MessageBox.Show(ex.Message, ProductName);
                return false;
            }

            // Reached only from inside the group branch after the success row was written.
            return (true);
        }

        /// <summary>
        /// Check if the given user is an existing one
        /// </summary>
        /// <param name="UserID">The UserID to check</param>
        /// <returns>Boolean if the user exists</returns>
        public bool UserExists(string UserID)
        {
            // Check if the User exists
            string sSQL = "Select * From UsersTable where UserID = ?";
            // The same parameterised lookup by UserID as in LoginUser. Only the existence of a row
            // matters.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            myOdbcCommand.Parameters.AddWithValue("@UserID", UserID ?? "");
            OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
            // One row is enough. Its contents are not read.
            if (myOdbcDataReader.Read() == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Managed layout of the Win32 LASTINPUTINFO structure. The fields are in the native order,
        /// so the runtime can pass it by reference to GetLastInputInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            /// <summary>
            /// Size of the marshalled structure, computed once.
            /// </summary>
            public static readonly int SizeOf = Marshal.SizeOf(typeof(LASTINPUTINFO));

            [MarshalAs(UnmanagedType.U4)]
            internal int cbSize;

            [MarshalAs(UnmanagedType.U4)]
            internal uint dwTime;
        }

        /// <summary>
        /// Win32 call that returns the tick count of the last keyboard or mouse input in the
        /// session.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Returns the number of whole seconds since the last user input, or 0 when the call fails.
        /// </summary>
        private static uint GetLastInputTime()
        {
            uint idleTime = 0;
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            // Win32 requires cbSize to be set to the structure size before the call.
            lastInputInfo.cbSize = Marshal.SizeOf(lastInputInfo);
            lastInputInfo.dwTime = 0;

            // Sampled right before the call so both values come from the same millisecond clock.
            int envTicks = Environment.TickCount;

            if (GetLastInputInfo(ref lastInputInfo))
            {
                uint lastInputTick = lastInputInfo.dwTime;

                // The int and uint operands are promoted to long, and the cast keeps the low 32
                // bits. The result is the difference modulo 2^32, so it stays correct when the
                // 32-bit tick count wraps. E.g. ticks 5000 and last input 2000 give 3000 ms.
                idleTime = (uint)(envTicks - lastInputTick);
            }

            // A failed call leaves idleTime at zero.
            if (idleTime <= 0)
                return 0;

            // Integer division truncates: 1999 ms gives 1 second. The tick handler treats values
            // under 2 as recent input.
            return idleTime / 1000;
        }

        private void InactivityTimer_Tick(object stateInfo)
        {
            // A tick that arrives while an earlier one still waits for the login dialog is
            // dropped.
            if(CheckingUserLogInDueToInactivity)
            {
                return;
            }

            // Set before the counting so later ticks skip while this one may block in the login
            // loop.
            CheckingUserLogInDueToInactivity = true;
            
            // When no form of this application is active, the second counts as idle whatever input
            // happened elsewhere.
            if (Form.ActiveForm == null)
            {
                // One tick is one second added to the idle count.
                InactivityTimerCounter++;
            }
            else if (GetLastInputTime() < 2)
            {
                // Input within the last two whole seconds starts the idle count over.
                InactivityTimerCounter = 0;
            }
            else
            {
                // The application is in front but no recent input: one more idle second.
                InactivityTimerCounter++;
            }

            // if the user has been inactive for the predefined number of minutes
            if (InactivityTimerCounter >= (InactivityTimeOutInSeconds))
            {
                // Stops the timer and zeroes the count before the dialog, so no time-out is
                // pending while the user logs in again.
                EndInactivityCheck();                
                // Tells the host that a time-out is forcing a new login.
                SoftwareTimedOutAux(true);
                while (CheckUserLogin(false) == false);                
            }

            // Cleared only once a login succeeded. The successful login already restarted the
            // timer when the user has a time-out.
            CheckingUserLogInDueToInactivity = false;
        }

        /// <summary>
        /// Calls the host callback only when one was given.
        /// </summary>
        private void SoftwareTimedOutAux(bool TimedOut)
        {
            if (SoftwareTimedOut != null)
            {
                // Runs on the caller's thread: the timer thread for a time-out, and for a login
                // the thread CheckUserLogin ended up on.
                SoftwareTimedOut(TimedOut);
            }
        }

        private void StartInactivityCheck()
        {
            // Stops the timer before the counter is reset, so no tick can land between the two
            // steps.
            InactivityTimer.Change(-1, -1);
            // A restart always counts from zero.
            InactivityTimerCounter = 0;
            // Due time 0 makes the first tick run at once. It then repeats every 1000 ms.
            InactivityTimer.Change(0, 1000);
        }

        private void EndInactivityCheck()
        {
            // The counter is zeroed so a later StartInactivityCheck begins clean.
            InactivityTimerCounter = 0;
            // -1 for both due time and period stops the timer without disposing it.
            InactivityTimer.Change(-1, -1);
        }

        /// <summary>
        /// Logs the current user off and shows the login dialog until someone logs in.
        /// </summary>
        public void LogOff()
        {
            // The timer is stopped first so no time-out fires during the forced login.
            EndInactivityCheck();
            // Written while the outgoing user's index is still current.
            AddActionToDataBase(DataBaseActions.ActionLogOff);
            while (CheckUserLogin(false) == false);
        }
        #endregion Connection managment

        #region General managment
        /// <summary>
        /// Adds an action to the AuditTrailTable
        /// </summary>
        /// <param name="DataBaseAction">The action enum</param>
        /// <returns>Boolean if the insert operation succeeded</returns>
        public bool AddActionToDataBase(DataBaseActions DataBaseAction)
        {
            // Uses the current UserIndex with empty text fields and no serial. The row holds only
            // user, time, action and application.
            return (AddActionToDataBase(DataBaseAction, UserIndex, "", -1, "", ""));
        }

        /// <summary>
        /// After this call every privilege check fails, because an empty string is shorter than any
        /// index, and new audit rows are written under the internal invalid user.
        /// </summary>
        public void ResetUser()
        {
            // Takes the internal invalid-user index. While that is -1, AddActionToDataBase refuses
            // every row.
            UserIndex = InvalidUserIndex;
            UsersName = "";
            // Set to empty, not null, so UserHasPrivilege keeps working and returns false.
            UserPrivilegesStr = "";
        }

        /// <summary>
        /// Adds an action to the AuditTrailTable
        /// </summary>
        /// <param name="DataBaseAction">The action enum</param>
        /// <param name="Reason">The reason for the action</param>
        /// <param name="LoggerSerialNumber">The new unit serial number</param>
        /// <param name="FileName">The event file name</param>
        /// <param name="Comment">The comment for the action</param>
        /// <returns>Boolean if the insert operation succeeded</returns>
        public bool AddActionToDataBase(DataBaseActions DataBaseAction, string Reason, long LoggerSerialNumber, string FileName, string Comment)
        {
            // Alarm events come from devices, not users, so they are logged under the internal
            // no-user index whoever is logged in.
            if (DataBaseAction == DataBaseActions.ActionAlarmOn || DataBaseAction == DataBaseActions.ActionAlarmOff)
            {
                // The insert result is kept so the event below can fire regardless and the result
                // is still returned.
                bool Opretation = AddActionToDataBase(DataBaseAction, NoUserIndex, Reason, LoggerSerialNumber, FileName, Comment);
                // Only Alarm on raises the event. Alarm off does not.
                if (DataBaseAction == DataBaseActions.ActionAlarmOn)
                {
                    if (AlarmWasAddedEvent != null)
                    {
                        // Raised after the insert attempt, whether or not the row was written.
                        AlarmWasAddedEvent(this, new EventArgs());
                    }
                }
                // The insert result, even if a handler ran.
                return Opretation;
            }
            else
            {
                // Every other action is logged under the current user.
                return AddActionToDataBase(DataBaseAction, UserIndex, Reason, LoggerSerialNumber, FileName, Comment);
            }
        }

        /// <summary>
        /// Adds an action to the AuditTrailTable
        /// </summary>
        /// <param name="DataBaseAction">The action enum</param>
        /// <param name="UserIndex">A pointer to the User Index matching the action</param>
        /// <param name="Reason">The reason for the action</param>
        /// <param name="LoggerSerialNumber">The new unit serial number</param>
        /// <param name="FileName">The event file name</param>
        /// <param name="Comment">The comment for the action</param>
        /// <returns>Boolean if the insert operation succeeded</returns>
        public bool AddActionToDataBase(DataBaseActions DataBaseAction, long UserIndex, string Reason, long LoggerSerialNumber, string FileName, string Comment)
        {
            // A missing or closed connection makes the call return false without an exception.
            // MoveDatabase and CreateNewDatabase log only after reopening for this reason.
            if (DataBaseConnection == null || DataBaseConnection.State == ConnectionState.Closed)
            {
                return false;
            }

            // This parameter hides the field of the same name. Any negative value, including the
            // -1 an unset internal user has, is refused.
            if (UserIndex < 0)
            {
                return false;
            }
                
            // The column list is built to match the values below. Optional columns are added in
            // the same order in both parts: Comment, Reason, Logger S/N, File Name.
            string sSQL = "INSERT INTO AuditTrailTable (UserIndex, [DateTime], ActionIndex, ApplicationIndex";
            // An empty Comment leaves the column out, so it stays NULL in the row. A null Comment
            // is not equal to "", so the column is included and written as an empty string.
            if (Comment != "")
            {
                sSQL += ", Comment";
            }
            // Leaving Reason out keeps it NULL. That is how an Alarm-on row stays unexplained for
            // the alarm queries.
            if (Reason != "")
            {
                sSQL += ", Reason";
            }

            // Serial numbers of zero or less, such as the -1 most callers pass, leave the column
            // out.
            if (LoggerSerialNumber > 0)
            {
                sSQL += ", [Logger S/N]";
            }

            if (FileName != "")
            {
                sSQL += ", [File Name]";
            }

            // Collects the text values in the order of their question marks, because ODBC binds by
            // position.
            List<string> TextValues = new List<string>();
            sSQL += ")  ";
            sSQL += "VALUES( ";
            // The index is a long, so it goes into the SQL as a number.
            sSQL += UserIndex.ToString() + ", ";
            // Formatted with the invariant culture so the slashes and colons are not replaced by
            // local date and time separators.
            sSQL += "'" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "', ";
            // The enum's numeric value is stored as the ActionIndex. It must match a row in
            // ActionsTable for the audit-trail join to show the entry.
            sSQL += ((int)DataBaseAction).ToString() + ", ";
            // Identifies the host application that wrote the row.
            sSQL += ApplicationIndex.ToString();
            if (Comment != "")
            {
                sSQL += ", ?";
                TextValues.Add(Comment ?? "");
            }
            if (Reason != "")
            {
                sSQL += ", ?";
                TextValues.Add(Reason ?? "");
            }
            if (LoggerSerialNumber > 0)
            {
                // The serial is a positive long, so it is written inline as quoted text for the
                // text column.
                sSQL += ", '" + LoggerSerialNumber.ToString() + "'";
            }
            if (FileName != "")
            {
                sSQL += ", ?";
                TextValues.Add(FileName ?? "");
            }
            // Closes the VALUES list. Every question mark added above has a matching entry in
            // TextValues.
            sSQL = sSQL + " );";

            // Define an OdbcCommand object using the sSQL string and the DataBaseConnection you created.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            // Parameter names are only labels. The list order decides which value each placeholder
            // gets.
            for (int ValueIndex = 0; ValueIndex < TextValues.Count; ValueIndex++)
            {
                myOdbcCommand.Parameters.AddWithValue("@p" + ValueIndex.ToString(), TextValues[ValueIndex]);
            }
            // True only when exactly one row was inserted. Driver errors are thrown to the caller.
            return (myOdbcCommand.ExecuteNonQuery() == 1);
        }

        /// <summary>
        /// Check if the user index in use has the given privilege
        /// </summary>
        /// <param name="DataBasePrivilege">The given privilege</param>
        /// <returns>Boolean if the user has the needed privilege</returns>
        public bool UserHasPrivilege(DataBasePrivileges DataBasePrivilege)
        {
            // Each privilege's enum value is its position in the string of '0' and '1' characters.
            int PrivilegeIndex = (int)DataBasePrivilege;
            // A string too short for the position counts as not granted: e.g. "101" grants index
            // 0, denies index 1, and denies index 5 for lack of a character.
            if (UserPrivilegesStr.Length <= PrivilegeIndex)
            {
                return false;
            }
            // Only a '1' grants. Any other character denies.
            return (UserPrivilegesStr[PrivilegeIndex] == '1');
        }
        #endregion General managment

        #region Data base managment

        /// <summary>
        /// Updates the new table information
        /// </summary>
        private void UpdateDataBase()
        {
            // Reused by every upgrade step below.
            string OdbcCommandString;
            // First we find if the data base is up-to-date
            string sSQL = "Select * From VersionInfo";
            // The stamp of the upgrades applied so far is kept in VersionInfo.
            OdbcCommand myOdbcCommand = new OdbcCommand(sSQL, DataBaseConnection);
            OdbcDataReader myOdbcDataReader = myOdbcCommand.ExecuteReader();
            // A file without a version row is left unchanged.
            if (myOdbcDataReader.Read() == false)
            {
                return;
            }
            // Each block below runs only when this stamp equals its own value, then advances the
            // local stamp to the next block's value. An old file therefore passes through every
            // later block in order within one call.
            DateTime VersionDate = (DateTime)myOdbcDataReader["date"];
            // Only action name and type are given, and no ActionIndex. The index each row gets
            // must match the DataBaseActions values logged later, so these inserts should not be
            // reordered.
            if (VersionDate.Date == new DateTime(2004, 11, 9))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update email settings', 3);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update store data folder', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Edit cradle map', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Set active cradle range', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                // Only the local variable advances here. The stamp is written back to the file
                // further down.
                VersionDate = new DateTime(2005, 2, 28);
            }

            // Adds the alarm actions that AddActionToDataBase and the unexplained-alarm queries
            // depend on.
            if (VersionDate.Date == new DateTime(2005, 2, 28))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Alarm on', 4);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Alarm off', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update alarm reason', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                VersionDate = new DateTime(2005, 8, 14);
            }

            // Adds the action logged by MoveDatabase.
            if (VersionDate.Date == new DateTime(2005, 8, 14))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Move database', 4);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                VersionDate = new DateTime(2005, 10, 18);
            }

            // Creates the internal 'Invalid user' row that FindSystemUsers looks up for
            // failed-login logging.
            if (VersionDate.Date == new DateTime(2005, 10, 18))
            {
                // Add internal user - 
                OdbcCommandString = "INSERT INTO UsersTable (UserName, GroupIndex) VALUES ('Invalid user', 3);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                VersionDate = new DateTime(2007, 3, 28);
            }

            // Adds an application row. Application rows are referenced by the ApplicationIndex in
            // audit rows.
            if (VersionDate.Date == new DateTime(2007, 3, 28))
            {
                // Add MicroLab Lite application to the ApplicationsTable 
                OdbcCommandString = "INSERT INTO ApplicationsTable (ApplicationName) VALUES ('MicroLab Lite');";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                VersionDate = new DateTime(2007, 10, 21);
            }

            // Adds a second application row in the same way.
            if (VersionDate.Date == new DateTime(2007, 10, 21))
            {
                // Add DataNet application to the ApplicationsTable 
                OdbcCommandString = "INSERT INTO ApplicationsTable (ApplicationName) VALUES ('DataNet');";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                VersionDate = new DateTime(2009, 1, 29);
            }

            // A long batch of action rows, plus the single-space internal user used for alarm
            // logging.
            if (VersionDate.Date == new DateTime(2009, 1, 29))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update SMS settings', 3);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Lock network', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Form new network', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update firmware', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                // ProductName is inserted into the action names, so the row text depends on the
                // host that performs the upgrade.
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update " + ProductName + " data files path', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Update " + ProductName + " text files path', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Load wallpaper', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Remove device', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Change Logger Short Range Repeater mode', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Change system password', 1);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Add Contact', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Edit Contact', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Remove Contact', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Add Group', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Edit Group', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Remove Group', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Modify SMS alarm notifications', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Modify email alarm notifications', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Define new sensor', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Change software alarm status', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                // The single-space internal user that NoUserIndex is read from.
                OdbcCommandString = "INSERT INTO UsersTable (UserName, GroupIndex) VALUES (' ', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                // Extends the privilege string of group 1. The same pattern follows for groups 2
                // and 3, each with its own tail.
                sSQL = "Select * From GroupTable where GroupIndex = 1";
                OdbcCommand myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    // A string shorter than 25 characters is first filled with '1' so the
                    // Substring below cannot throw.
                    if (Privileges.Length < 25)
                    {
                        Privileges += new string('1', 25 - Privileges.Length);
                    }

                    // The first 25 characters are kept and the fixed tail for this group is
                    // appended. Anything beyond position 25 in the old string is replaced.
                    NewPrivileges = Privileges.Substring(0, 25) + "11111111111111111111111111111111111111111111111111";
                    // The new string is built from stored characters and a literal, then placed in
                    // the SQL inside quotes.
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 1";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 2";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 25)
                    {
                        Privileges += new string('1', 25 - Privileges.Length);
                    }

                    // Group 2 keeps its first 25 characters and gets its own fixed tail.
                    NewPrivileges = Privileges.Substring(0, 25) + "01111100110111101111111111110111110111010011101111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 2";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 3";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 25)
                    {
                        Privileges += new string('1', 25 - Privileges.Length);
                    }

                    // Group 3 follows the same pattern with its own tail.
                    NewPrivileges = Privileges.Substring(0, 25) + "01111100110111100011111111110111110111010000001110";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 3";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                // Advances to the stamp checked by the next block.
                VersionDate = new DateTime(2009, 3, 23);
            }

            // Single-action step.
            if (VersionDate.Date == new DateTime(2009, 3, 23))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Reset Alarm', 2);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                VersionDate = new DateTime(2009, 5, 11);
            }

            // Single-action step.
            if (VersionDate.Date == new DateTime(2009, 5, 11))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Leave Network', 2);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                VersionDate = new DateTime(2009, 5, 14);
            }

            // Report actions, then the three group strings are extended from 76 characters.
            if (VersionDate.Date == new DateTime(2009, 5, 14))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Report Profile Modification', 4);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Report Generation', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Report Review', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Report Approval', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Delete Report', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Delete Profile ', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                sSQL = "Select * From GroupTable where GroupIndex = 1";
                OdbcCommand myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    // Filled with '1' to at least 76 characters so Substring(0, 76) cannot throw.
                    if (Privileges.Length < 76)
                    {
                        Privileges += new string('1', 76 - Privileges.Length);
                    }

                    // Group 1 gets the four new positions set to '1'.
                    NewPrivileges = Privileges.Substring(0, 76) + "1111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 1";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 2";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 76)
                    {
                        Privileges += new string('1', 76 - Privileges.Length);
                    }

                    // Group 2 gets the four new positions set to '0'.
                    NewPrivileges = Privileges.Substring(0, 76) + "0000";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 2";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 3";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 76)
                    {
                        Privileges += new string('1', 76 - Privileges.Length);
                    }

                    // Group 3 also gets the four new positions set to '0'.
                    NewPrivileges = Privileges.Substring(0, 76) + "0000";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 3";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }
            
                // This value is below the threshold of the next block, so a file that came through
                // the chain also runs it.
                VersionDate = new DateTime(2009, 11, 1);
            }

            // Unlike the blocks above, this one tests "less than". Any earlier stamp runs it, even
            // one that matched none of the blocks above.
            if (VersionDate.Date < new DateTime(2010, 2, 10))
            {
                // Add new actions to the ActionsTable
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Turn Off', 2);";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Reset', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Check for Updates', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('DataNet Options Form Was Edited', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                // Same extension pattern as above, now from 80 characters, for groups 1, 2 and 3.
                sSQL = "Select * From GroupTable where GroupIndex = 1";
                OdbcCommand myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    // Group 1 gets four more '1' positions after the first 80.
                    NewPrivileges = Privileges.Substring(0, 80) + "1111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 1";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 2";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    // Group 2 gets four '0' positions.
                    NewPrivileges = Privileges.Substring(0, 80) + "0000";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 2";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 3";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    // Group 3 gets four '0' positions.
                    NewPrivileges = Privileges.Substring(0, 80) + "0000";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 3";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                // Leads straight into the next block, which is the first to write the stamp back
                // to the file.
                VersionDate = new DateTime(2010, 2, 11);
            }

            // Adds another application row, renames and retypes existing actions by fixed
            // ActionIndex, and adds the next batch of actions.
            if (VersionDate.Date == new DateTime(2010, 2, 11))
            {
                // Add DataSuite application to the ApplicationsTable 
                OdbcCommandString = "INSERT INTO ApplicationsTable (ApplicationName) VALUES ('DataSuite');";
                OdbcCommand myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                // Update and add actions in the ActionsTable
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Calibrate Device' Where ActionIndex = 14";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Save Project File' Where ActionIndex = 19";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Open Data File' Where ActionIndex = 20";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Save Project As' Where ActionIndex = 24";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                // Only the action type changes here. The name stays as it was.
                OdbcCommandString = "Update ActionsTable Set [ActionTypeIndex] = 2 Where ActionIndex = 41";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionTypeIndex] = 2 Where ActionIndex = 42";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Update Software data Files Path' Where ActionIndex = 43";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Update Software Text Files Path' Where ActionIndex = 44";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Change Software Alarm Mode' Where ActionIndex = 58";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Remove Profile from Report Profile Manager' Where ActionIndex = 66";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "Update ActionsTable Set [ActionName] = 'Sofware Options Form Modified' Where ActionIndex = 70";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Activated Module', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Changed Language Settings', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Backed Up System Files', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Restored System Files', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Change DNR900 Unit Type', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Modified Boomerang Setup', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Disabled Software Boomerang Support', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Enabled Software Boomerang Support', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                // Renames an action type. Every action of type 2 shows under the new name in the
                // audit-trail join.
                OdbcCommandString = "Update ActionTypesTable Set [ActionTypeName] = 'Device Control' Where ActionTypeIndex = 2";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Save Calibration File', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Load Calibration File', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Reset Calibration', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Restore Factory Calibration Default', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Unlock Network', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Open Project File', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Setup and Run', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Cancel Download', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('System Updated Successfully', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('System Updated Unsuccessfully', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Module Trial Period Started', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Enable SMS Notifications', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Disable SMS Notifications', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Cancel Firmware Update', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Delete Profile from Report Profile Browser', 4);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Print Map View', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Lock Map View', 3);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Call Unit', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Signal Test', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Stop All', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
                OdbcCommandString = "INSERT INTO ActionsTable (ActionName, ActionTypeIndex) VALUES ('Run All', 2);";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();

                // Rebuilds the group strings: 80 kept characters, '0' fill up to position 100,
                // then the fixed tail for each group.
                sSQL = "Select * From GroupTable where GroupIndex = 1";
                OdbcCommand myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                OdbcDataReader myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    // Filled with '1' to at least 80 characters so the Substring cannot throw.
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    NewPrivileges = Privileges.Substring(0, 80);
                    // PadRight with '0' fills positions 80 to 99, so the tail starts at index 100.
                    // A 76-character string would gain 4 '1's, then 20 '0's.
                    NewPrivileges = NewPrivileges.PadRight(100, '0');
                    // Group 1's tail.
                    NewPrivileges += "1111111111111111111111111111111111111111111111111111111111111111111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 1";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 2";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    NewPrivileges = Privileges.Substring(0, 80);
                    NewPrivileges = NewPrivileges.PadRight(100, '0');
                    // Group 2's tail after the same 100-character prefix.
                    NewPrivileges += "1111111111111110111111000011111111101010110100111100011111101000111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 2";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                sSQL = "Select * From GroupTable where GroupIndex = 3";
                myOdbcCommand3 = new OdbcCommand(sSQL, DataBaseConnection);
                myOdbcDataReader2 = myOdbcCommand3.ExecuteReader();
                if (myOdbcDataReader2.Read())
                {
                    string Privileges, NewPrivileges;
                    Privileges = (string)myOdbcDataReader2["Privileges"];
                    if (Privileges.Length < 80)
                    {
                        Privileges += new string('1', 80 - Privileges.Length);
                    }

                    NewPrivileges = Privileges.Substring(0, 80);
                    NewPrivileges = NewPrivileges.PadRight(100, '0');
                    // Group 3's tail after the same 100-character prefix.
                    NewPrivileges += "1111111111111010111100000011111010000010110100111100011111101000111";
                    OdbcCommandString = "Update GroupTable Set [Privileges] = '" + NewPrivileges + "' Where GroupIndex = 3";
                    myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                    myOdbcCommand2.ExecuteNonQuery();
                }

                // The first write-back of the stamp, so the blocks above do not run again on the
                // next open.
                VersionDate = new DateTime(2011, 9, 1);
                // Written in the invariant format to the row with Version = 1.
                OdbcCommandString = "Update VersionInfo Set [Date] = '" + VersionDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "' Where Version = 1";
                myOdbcCommand2 = new OdbcCommand(OdbcCommandString, DataBaseConnection);
                myOdbcCommand2.ExecuteNonQuery();
            }

            // Runs once: it writes a new stamp when done, so the next open no longer matches.
            if (VersionDate.Date == new DateTime(2011, 9, 1))
            {
                // The actions after Run All get their rows under their member names; each row's ActionIndex is the member's value.
                string[] NewActionNames = { nameof(DataBaseActions.AllSampleStorageReset), nameof(DataBaseActions.DeviceIdenficationWasRead),
                    nameof(DataBaseActions.EnableAutoFirmwareUpdate), nameof(DataBaseActions.DisableAutoFirmwareUpdate), nameof(DataBaseActions.SensorsViewClickedResetSelectedValueOn_AllinOnechart) };
                // Action types paired by position with the names above. Both arrays must keep the
                // same length and order.
                int[] NewActionTypeIndexes = { 2, 2, 3, 3, 2 };
                // One parameterised insert per new action.
                for (int ActionNumber = 0; ActionNumber < NewActionNames.Length; ActionNumber++)
                {
                    OdbcCommand InsertCommand = new OdbcCommand("INSERT INTO ActionsTable (ActionIndex, ActionName, ActionTypeIndex) VALUES (?, ?, ?);", DataBaseConnection);
                    // Enum.Parse of the nameof string yields the member, and its int value becomes
                    // the explicit ActionIndex, so logged rows always join to their name.
                    InsertCommand.Parameters.AddWithValue("@p0", (int)Enum.Parse(typeof(DataBaseActions), NewActionNames[ActionNumber]));
                    // The member name itself becomes the action name shown in the audit trail.
                    InsertCommand.Parameters.AddWithValue("@p1", NewActionNames[ActionNumber]);
                    InsertCommand.Parameters.AddWithValue("@p2", NewActionTypeIndexes[ActionNumber]);
                    InsertCommand.ExecuteNonQuery();
                }

                // The Administrator group gets the new privilege; the other groups get it from the group properties form.
                OdbcDataReader GroupReader = new OdbcCommand("Select * From GroupTable where GroupIndex = 1", DataBaseConnection).ExecuteReader();
                if (GroupReader.Read())
                {
                    // Filled with '0' up to the SaveProjectAutoDiscard position so indexing cannot
                    // run past the end. The characters are copied into an array so one position
                    // can be set.
                    char[] Privileges = ((string)GroupReader["Privileges"]).PadRight((int)DataBasePrivileges.SaveProjectAutoDiscard + 1, '0').ToCharArray();
                    // The reader is closed before the update runs on the same connection.
                    GroupReader.Close();
                    // Grants only this one privilege. All other characters stay as stored.
                    Privileges[(int)DataBasePrivileges.SaveProjectAutoDiscard] = '1';
                    OdbcCommand UpdateCommand = new OdbcCommand("Update GroupTable Set [Privileges] = ? Where GroupIndex = 1", DataBaseConnection);
                    // The rebuilt string is bound as a parameter instead of being concatenated
                    // into the SQL.
                    UpdateCommand.Parameters.AddWithValue("@p0", new string(Privileges));
                    UpdateCommand.ExecuteNonQuery();
                }

                // The next stamp value. No block follows that matches it.
                VersionDate = new DateTime(2011, 9, 2);
                OdbcCommand VersionCommand = new OdbcCommand("Update VersionInfo Set [Date] = ? Where Version = 1", DataBaseConnection);
                // The stamp is written in the invariant format, so parsing it back does not depend
                // on the machine's culture.
                VersionCommand.Parameters.AddWithValue("@p0", VersionDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                // Once this runs, later opens find the new stamp and skip every block above.
                VersionCommand.ExecuteNonQuery();
            }
        }
        #endregion Data base managment
        #endregion Data managment
    }
}
