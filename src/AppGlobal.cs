/*
 * Finds local SQL Server instances, builds and holds the single shared connection, and provides
 * logging and small WinForms helpers for the rest of the program. GetSQLVersions reads instances
 * from the registry first and falls back to a network search through SqlDataSourceEnumerator when
 * none are found. Both paths append to the shared SQLServerInstances list, which the combo-box
 * helpers then display. A connection takes two steps: GetSQLServerConnString stores the data
 * source and credential text in static fields, then ConnectToSQLServer combines them into a
 * connection string for master and opens it. Log writes to the user's log file and turns logging
 * off after a failed write, while DetailedLogging keeps an in-memory RunningLog of diagnostic
 * steps.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ServiceProcess;

namespace VelmeVik
{
    public static class AppGlobal
    {
        /// <summary>
        /// Major version that the discovery code assigns alongside the matching DatabaseVersion
        /// number and display text, chosen from the first character of the version string.
        /// </summary>
        public enum SqlServerVersion
        {
            Sql7,
            Sql2000,
            Sql2005,
            Sql2008,
            Sql2010,
        }

        /// <summary>
        /// Picks the status label colour in UpdateStatusLabel: Bad shows red text, Good shows
        /// black.
        /// </summary>
        public enum MessageStatus
        {
            Bad,
            Good,
        }

        public static string AppVersion = "0.66";

        /// <summary>
        /// Full registry path including the hive name, as Registry.GetValue needs;
        /// GetVersionsFromRegistry appends instance names and subkeys to it, and reassigns it when
        /// no default instance is found.
        /// </summary>
        private static string _strMsRegPath = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Microsoft SQL Server";
        /// <summary>
        /// The same location without the hive, relative to Registry.LocalMachine, for use with
        /// OpenSubKey in GetInstances.
        /// </summary>
        private const string StrRegSubkey = @"SOFTWARE\Microsoft\Microsoft SQL Server";

        /// <summary>
        /// Shared list that both discovery paths append to and the form helpers read; this file
        /// only ever adds entries to it.
        /// </summary>
        public static SQLServerInstances SQLServerInstances = new SQLServerInstances();

        public static string      LastConnectedSQLServer      = "";
        public static bool        LastConnectUsingWinSec      = false;
        /// <summary>
        /// Credential part of the connection string, ending with a semicolon, set by
        /// GetSQLServerConnString and appended by ConnectToSQLServer.
        /// </summary>
        public static string      LastConnectedSecString      = "";
        public static string      LastConnectedPwd            = "";
        /// <summary>
        /// Data source text such as (local) or (local)\SQLEXPRESS, set by GetSQLServerConnString
        /// and read by ConnectToSQLServer.
        /// </summary>
        public static string      CurrentConnectedInstance    = "";

        internal static string    SaPwd = "";

        /// <summary>
        /// The one connection shared by the program; ConnectToSQLServer replaces it, and
        /// DisconnectFromSQLServer closes it and sets it back to null.
        /// </summary>
        public static SqlConnection CurrentSQLConnection = null;

        /// <summary>
        /// Read on every Log and DetailedLogging call, so changes made in the options form take
        /// effect at once.
        /// </summary>
        public static readonly IContainUserPreferences UserSettings = new AppRegistry();

        /// <summary>
        /// Holds every DetailedLogging message, each preceded by a newline, whether or not file
        /// logging is on; GetVersionsFromRegistry clears it at the start of each scan.
        /// </summary>
        public static string RunningLog = "";

        /// <summary>
        /// Pointer width of the running process: IntPtr.Size is 4 in a 32-bit process, giving 32,
        /// and 8 in a 64-bit process, giving 64.
        /// </summary>
        public static int OperatingSystemBits => IntPtr.Size * 8;

        /// <summary>
        /// Reads the InstalledInstances value under the SQL Server key and returns its names, with
        /// foundInstances true only when at least one name is present. A missing key, a missing
        /// value, an empty array or any exception, including a value that fails the string[] cast,
        /// returns null with foundInstances false.
        /// </summary>
        static string[] GetInstances(out bool foundInstances)
        {
            foundInstances = false;
            string[] instances;

            try
            {
                DetailedLogging(@"Attempting to read registry (LocalMachine " + StrRegSubkey);

                using RegistryKey regKey = Registry.LocalMachine.OpenSubKey(StrRegSubkey);

                if (regKey != null)
                {
                    DetailedLogging(@"Read registry success.");

                    DetailedLogging(@"Attempting to read registry (LocalMachine " + StrRegSubkey + @"\InstalledInstances");

                    instances = (string[])regKey.GetValue(@"InstalledInstances");

                    if (instances != null)
                    {
                        DetailedLogging(@"Read registry success.");
                        if (instances.Length > 0)
                        {
                            DetailedLogging(@"Found " + instances.Length.ToString() + @" instances of SQL Server.");
                            foundInstances = true;
                            return instances;
                        }

                        DetailedLogging(@"No instances of SQL Server 2000 or higher defined in the registry.");
                    }
                    else
                    {
                        DetailedLogging(@"Read registry failure.");
                    }
                }
                else
                {
                    DetailedLogging(@"Read registry failure.");
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Always appends to RunningLog, but passes the message to Log only when detailed logging
        /// is enabled, and Log in turn writes only when logging itself is enabled.
        /// </summary>
        public static void DetailedLogging(string strMsg)
        {
            RunningLog += Environment.NewLine + strMsg;
            if (UserSettings.AppEnableDetailedLogging)
            {
                Log(strMsg);
            }
        }

        /// <summary>
        /// Fills SQLServerInstances from the registry and, only if that finds nothing, tells the
        /// user in message boxes and runs the network search without the confirmation prompt that
        /// GetSQLServersOnOtherComputersWithPrompts shows.
        /// </summary>
        public static void GetSQLVersions()
        {
            GetVersionsFromRegistry();
            if (SQLServerInstances.Count == 0)
            {
                // In a 64-bit process this extra box appears first, so the user sees two messages
                // before the search starts.
                if (OperatingSystemBits > 32)
                {
                    //  Alert user that hey, we can't find any instance of SQL Server, but 32bit is the
                    //  default version of SQL Server 2005, so it could be your version of SQL Server.
                    Log(@"This program did not find any instances of SQL Server in the registry.  This could be because a 32-bit version of SQL Server is installed on this "
                        + OperatingSystemBits + "-bit version of windows.", true);

                }
                Log(@"This program did not find any instances of SQL Server in the registry.  When you click OK," +
                    @" the program will attempt to find instances of SQL Server on this computer using the SQL Browser Service.", true);
                GetSQLServersOnOtherComputers();
            }
        }

        /// <summary>
        /// Asks before searching and returns 0 without searching on Cancel; otherwise it shows the
        /// count from GetSQLServersOnOtherComputers, adding a hint about the Browser service when
        /// the count is 0.
        /// </summary>
        public static int GetSQLServersOnOtherComputersWithPrompts()
        {
            //  Prompt the user to go ahead and look for SQL Servers running on other computers.
            DialogResult result = MessageBox.Show(
                "When you click OK, this program will spend up to 30 seconds looking for SQL " + 
                "Servers that are running on this computer.  You only need to do this if the SQL "+
                "Server you want to manage is not already on the list.  If this computer has a "+
                "64bit operating system and a 32bit version of SQL Server, then you need to use "+
                "this option to connect to your SQL Server.  Press OK to continue with the search."
                , "Search for SQL Servers", MessageBoxButtons.OKCancel);

            if (result == DialogResult.Cancel)
            {
                return 0;
            }
            
            int numFound = GetSQLServersOnOtherComputers();

            string sEnd = " SQL Server(s) found.";
            if (numFound == 0)
            {
                sEnd += "  If you expected a SQL Server to be found, please make sure that " +
                        "the SQL Server Browser service is running (for SQL Server 2005 or newer).";
            }
            MessageBox.Show(numFound + sEnd, "Search for SQL Servers");
            return numFound;
        }

        /// <summary>
        /// Adds to SQLServerInstances only those returned instances whose server name equals this
        /// computer's host name, compared case-insensitively. The returned number starts at the row
        /// count and drops by one for each row without a version, so rows from other hosts that
        /// report a version are counted even though they are not added.
        /// </summary>
        public static int GetSQLServersOnOtherComputers()
        {
            //  This routine will look for any SQL Servers running on the network with SQL 2005
            //  or 2008.  It uses the SQL Browser Service.
            DataTable servers = SqlDataSourceEnumerator.Instance.GetDataSources();

            int nrOfServers = servers.Rows.Count;

            foreach (DataRow server in servers.Rows)
            {
                // The as casts give null for DBNull columns, so instanceName is null for a row
                // that has no instance name.
                string serverName = server["servername"] as string;
                string instanceName = server["instancename"] as string;

                Log("Search found this SQL Server: " + serverName + @"\" + instanceName, false);

                string version = server["version"] as string;

                // A row with an empty version is neither counted nor added; only the Browser
                // message is logged.
                if (string.IsNullOrEmpty(version))
                {
                    nrOfServers--;
                    Log("SQL Browser must be running for the search option to work.", false);
                }
                else if (serverName.ToUpper() == Dns.GetHostName().ToUpper())
                {
                    SQLServerInstance sqlServerInstance = new SQLServerInstance();
                    string strSqlMajorVersionType = null;

                    sqlServerInstance.SQLEdition = @"Edition Unknown";
                    // Only the first character is checked, so 10.0.1600.22 starts with 1 and maps
                    // to Sql2008; a version starting with any other digit leaves the major type
                    // null and the version id unset by this code.
                    if (version.StartsWith("9"))
                    {
                        strSqlMajorVersionType = "SQL Server 2005";
                        sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2005;
                        sqlServerInstance.DatabaseVersion = 611;
                    }
                    else if (version.StartsWith("1"))
                    {
                        strSqlMajorVersionType = "SQL Server 2008";
                        sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2008;
                        sqlServerInstance.DatabaseVersion = 655;
                    }
                    else if (version.StartsWith("8"))
                    {
                        strSqlMajorVersionType = "SQL Server 2000";
                        sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2000;
                        sqlServerInstance.DatabaseVersion = 539;
                    }

                    sqlServerInstance.SQLMajorVersionType = strSqlMajorVersionType;
                    sqlServerInstance.Name = instanceName;
                    sqlServerInstance.InstanceName = instanceName;
                    sqlServerInstance.ServerName = Dns.GetHostName().ToUpper();
                    sqlServerInstance.ConnType = "";
                    sqlServerInstance.SQLVersion = version;
                    // Skips an instance whose name is already in the list, for example one the
                    // registry scan added; only instance names are compared, case-sensitively.
                    bool bFound = false;
                    foreach (SQLServerInstance instance in SQLServerInstances)
                    {
                        if (instance.InstanceName == sqlServerInstance.InstanceName)
                            bFound = true;
                    }
                    if (bFound == false)
                        SQLServerInstances.Add(sqlServerInstance);

                } //  if found instance.

            }   //  foreach server name in returned names.

            return nrOfServers;

        }

        /// <summary>
        /// Rebuilds the instance list from the registry. For each installed instance it resolves
        /// the registry key name, reads CurrentVersion, maps its first digit to version fields and
        /// adds the instance only if its service status can be read. If no instance named
        /// MSSQLSERVER ends up in the list, it also checks the older MSSQLServer key and adds one
        /// SQL Server 7.0 entry when that version starts with 7.
        /// </summary>
        private static void GetVersionsFromRegistry()
        {
            // Clearing here makes RunningLog cover only the current scan.
            RunningLog = "";
            //  Start by looking to see if SQL 2000+ is installed (it's easier to find!)
            bool foundInstances;
            string[] instances = GetInstances(out foundInstances);

            //  This will be set to true if we find any instances of SQL Server defined.
            if (foundInstances)
            {
                //  Loop through all versions of SQL Server, find all.
                foreach (string regInstance in instances)
                {
                    DetailedLogging("Processing instance named: " + regInstance);
                    
                    //  Read registry to find out actual name of this server.
                    string actualName = (string)Registry.GetValue(_strMsRegPath + @"\Instance Names\SQL\",
                                                                regInstance, "");
                    string regName = "";

                    //  Because sometimes the registry doesn't show the actual name.
                    if (string.IsNullOrEmpty(actualName))
                    {
                        regName = regInstance;
                    }
                    else
                    {
                        regName = actualName;
                    }

                    //  Open the registry key that contains the reg item we need.
                    DetailedLogging(@"Looking for CurrentVersion Key in: " + _strMsRegPath + @"\" + regName + @"\MSSQLServer\CurrentVersion");
                    // The instance's own key is tried first, then a fixed key; if both are empty
                    // the instance is skipped below.
                    string regItem = (string)Registry.GetValue(_strMsRegPath + @"\" + regName + @"\MSSQLServer\CurrentVersion"
                                                 , "CurrentVersion", "");
                    if (string.IsNullOrEmpty(regItem))
                    {
                        //  Because sometimes the registry doesn't show the current version ???
                        regItem = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Microsoft\\MSSQLServer\\MSSQLServer\\CurrentVersion"
                                                 , "CurrentVersion", "");
                        if (string.IsNullOrEmpty(regItem))
                        {
                            regItem = "";
                            DetailedLogging(@"No registry key value found for CurrentVersion for " + actualName + ".");
                        }
                    }

                    DetailedLogging("Processing Key:" + regItem);

                    if (!string.IsNullOrEmpty(regItem))
                    {
                        SQLServerInstance sqlServerInstance = new SQLServerInstance();
                        string strSqlMajorVersionType = null;

                        //  Match major version with text: 9=05, 8=00
                        if (regItem.StartsWith("9"))
                        {
                            strSqlMajorVersionType = "SQL Server 2005";
                            // Edition and backup directory are looked up under actualName rather
                            // than regName, so they come back null or empty when the Instance
                            // Names lookup found nothing.
                            sqlServerInstance.SQLEdition = (string)Registry.GetValue(_strMsRegPath + @"\" + actualName
                                                                              + @"\Setup", "Edition", "");
                            sqlServerInstance.DefaultBackupDir = (string)Registry.GetValue(
                                                                                       _strMsRegPath + @"\" + actualName + @"\MSSQLServer",
                                                                                       "BackupDirectory"
                                                                                       , "");
                            sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2005;
                            sqlServerInstance.DatabaseVersion = 611;
                        }
                        else if (regItem.StartsWith("1"))
                        {
                            strSqlMajorVersionType = "SQL Server 2008";
                            sqlServerInstance.SQLEdition = (string)Registry.GetValue(_strMsRegPath + @"\" + actualName
                                                                              + @"\Setup", "Edition", "");
                            sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2008;
                            sqlServerInstance.DatabaseVersion = 655;
                        }
                        else if (regItem.StartsWith("8"))
                        {
                            strSqlMajorVersionType =
                                "SQL Server 2000";
                            sqlServerInstance.SQLEdition = @"SQL Server 2000";
                            sqlServerInstance.SqlVersionId = SqlServerVersion.Sql2000;
                            sqlServerInstance.DatabaseVersion = 539;
                        }
                        else if (regItem.StartsWith("7"))
                        {
                            strSqlMajorVersionType = "SQL Server 7.0";
                            sqlServerInstance.SqlVersionId = SqlServerVersion.Sql7;
                            sqlServerInstance.DatabaseVersion = 515;
                            sqlServerInstance.SQLEdition = strSqlMajorVersionType;
                        }

                        // Registry entries get this computer's upper-case host name, the same form
                        // the network search compares against and stores.
                        sqlServerInstance.ServerName = Dns.GetHostName().ToUpper();
                        sqlServerInstance.SQLMajorVersionType = strSqlMajorVersionType;
                        sqlServerInstance.Name = regInstance;
                        sqlServerInstance.InstanceName = regInstance;
                        sqlServerInstance.ConnType = "";

                        // This is in an attempt to see if the instance of SQL Server is running
                        //  but it isn't correct.
                        ServiceController sc = sqlServerInstance.ServerService;
                        // Reading Status throws if the service does not exist or cannot be
                        // queried, and that instance is skipped.
                        try
                        {
                            _ = sc.Status;
                        }
                        catch (InvalidOperationException)
                        {
                            continue;
                        }
                        sqlServerInstance.SQLVersion = regItem;
                        SQLServerInstances.Add(sqlServerInstance);
                        DetailedLogging("Added " + actualName + " to the list of available SQL Servers on this computer.");
                    }

                } //  foreach regInstance
            }     //  if foundInstances

            // Returns early when any listed instance, from this scan or an earlier one, is the
            // default instance MSSQLSERVER, compared case-insensitively.
            foreach (SQLServerInstance instance in SQLServerInstances)
            {
                //  We don't need to look any further if we found the default instance.
                if (instance.InstanceName.ToUpper() == "MSSQLSERVER")
                    return;
            }
            //
            //  If we made it this far, there are no instances of SQL 2000+ to find and figure out
            //  version information for.
            _strMsRegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\CurrentVersion";

            DetailedLogging("Attempting to read registry for SQL7/SQL2000 servers at " + _strMsRegPath);

            {
                // The path now points at the CurrentVersion key itself, so only the value name is
                // passed.
                string regValue = (string)Registry.GetValue(_strMsRegPath, "CurrentVersion", "");
                {
                    if (!string.IsNullOrEmpty(regValue))
                    {
                        // Only a version starting with 7 adds an entry, with an empty instance
                        // name, SQL 7 as its name and no server name set; any other version is
                        // only logged.
                        if (regValue.StartsWith("7"))
                        {
                            //  This is only taken if SQL7 is installed.  This is because the command
                            //  SqlVersion only handles SQl2000 or newer.
                            SQLServerInstance sqlServerInstance = new SQLServerInstance();
                            sqlServerInstance.SQLMajorVersionType = "SQL Server 7.0";
                            sqlServerInstance.Name = "SQL 7";
                            sqlServerInstance.SqlVersionId = SqlServerVersion.Sql7;
                            DetailedLogging("Added SQL Server 7.0 to the list of available SQL Servers on this computer.");
                            sqlServerInstance.DatabaseVersion = 515;
                            sqlServerInstance.InstanceName = "";
                            sqlServerInstance.ConnType = "";

                            sqlServerInstance.SQLVersion = "";
                            sqlServerInstance.SQLEdition = sqlServerInstance.SQLMajorVersionType;

                            SQLServerInstances.Add(sqlServerInstance);
                        }
                        else
                        {
                            DetailedLogging("Entry found but it is not 7 or 8.");
                        }
                    }
                    else
                    {
                        DetailedLogging("No registry entries for SQL7/SQL2000 servers found.");
                    }
                }
            }
        }

        /// <summary>
        /// Stores the data source and credential text that ConnectToSQLServer uses, so it must run
        /// first; it opens nothing itself. The name gets a (local)\ prefix unless it already starts
        /// with (local), case-insensitively, and the default instance collapses to plain (local):
        /// SQLEXPRESS becomes (local)\SQLEXPRESS, while mssqlserver becomes (local)\mssqlserver and
        /// then (local).
        /// </summary>
        public static void GetSQLServerConnString(
            string connectString, bool useIntegrated, string logonID, string password, string instanceName)
        {
            string connResult = "";
            DetailedLogging("Building Instance name. Value passed in = " + connectString);

            if (!connectString.ToLower().StartsWith("(local)"))
                connectString = @"(local)\" + connectString;

            if (connectString.ToUpper() == @"(LOCAL)\MSSQLSERVER")
                connResult = "(local)";
            else
                connResult = connectString;


            DetailedLogging("Building Instance name. Value to connect as = " + connResult);
            if (useIntegrated)
            {
                LastConnectedSecString = "Integrated Security=SSPI;";
                LastConnectUsingWinSec = true;
                DetailedLogging("Connect using " + LastConnectedSecString);
            }
            else
            {
                // The builder formats the trimmed ID and password as User ID and Password pairs,
                // quoting values that need it; the added semicolon lets the text be appended
                // directly after Data Source.
                SqlConnectionStringBuilder credentials = new SqlConnectionStringBuilder();
                credentials.UserID = logonID.Trim();
                credentials.Password = password.Trim();
                LastConnectedSecString = credentials.ConnectionString + ";";
                LastConnectUsingWinSec = false;
                DetailedLogging("Connect using USER=" + logonID.Trim() );
            }
            //  build the conn string information for connecting.
            CurrentConnectedInstance = connResult;
        }

        /// <summary>
        /// Reuses the connection only when it is open and the full connection string is identical.
        /// Otherwise the old connection is closed and replaced. On failure the error is shown and
        /// false is returned, but CurrentSQLConnection still holds the unopened connection.
        /// </summary>
        public static bool ConnectToSQLServer()
        {
            // With (local)\SQLEXPRESS and integrated security this gives Initial
            // Catalog=master;Data Source=(local)\SQLEXPRESS;Integrated Security=SSPI;.
            string strConn = "Initial Catalog=master;" +
                             "Data Source=" + AppGlobal.CurrentConnectedInstance + ";" +
                              LastConnectedSecString;

            if (AppGlobal.CurrentSQLConnection != null)
            {
                DetailedLogging("Already connected to " + CurrentConnectedInstance);
                if (AppGlobal.CurrentSQLConnection.ConnectionString == strConn
                    && AppGlobal.CurrentSQLConnection.State == ConnectionState.Open)
                    return true;
            }

            // Anything other than an open connection with this exact string is closed and dropped
            // before the new one is made.
            DisconnectFromSQLServer();
            DetailedLogging("Open new connection to " + CurrentConnectedInstance);
            CurrentSQLConnection = new SqlConnection(strConn);
            try
            {
                CurrentSQLConnection.Open();
                Log("Connected to " + CurrentConnectedInstance);
                return true;
            }
            catch (Exception ex)
            {
                // The error goes to a message box and to the log file, and the caller gets false.
                Log(ex.Message,true);
            }

            return false;
        }


        /// <summary>
        /// Closes any current connection and returns the text before the first space of the
        /// selected item, so ABC (x) gives ABC; text without a space is returned whole, and an
        /// empty string gives an empty string.
        /// </summary>
        public static string BuildStringForNewConnection(string instanceSelected)
        {
            //  just in case they want to connect to a different instance of SQL, disconnect.
            DisconnectFromSQLServer();

            char[] separators = new[] { ' ' };

            string[] instArray = instanceSelected.Split(separators);
            return instArray[0];
        }

        /// <summary>
        /// Does nothing when there is no connection, so it can be called on any path; afterwards
        /// CurrentSQLConnection is null.
        /// </summary>
        public static void DisconnectFromSQLServer()
        {
            if (AppGlobal.CurrentSQLConnection != null)
            {
                DetailedLogging("Close current database connection.");
                AppGlobal.CurrentSQLConnection.Close();
                AppGlobal.CurrentSQLConnection = null;
            }
        }

        public static void Log(string message)
        {
            Log(message, false);
        }

        /// <summary>
        /// Shows the message first when show is true, then appends a timestamped line to the log
        /// file only when logging is enabled and a file name is set. If the write throws, the error
        /// is shown and AppEnableLogging is turned off, which FrmOptions checks after a test write
        /// to learn that the file cannot be written.
        /// </summary>
        public static void Log(string message, bool show)
        {
            if (show)
            {
                MessageBox.Show(message);
            }

            if (UserSettings.AppEnableLogging)
            {
                try
                {
                    string logFileName = UserSettings.AppLogFileName;
                    if (!String.IsNullOrEmpty(logFileName))
                    {
                        // Passing true opens the file for appending and creates it when it does
                        // not exist.
                        StreamWriter sw = new StreamWriter(logFileName, true);
                        sw.WriteLine(DateTime.Now.ToString() + @" - " + message);
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"Unable to record this message to log." + Environment.NewLine + ex.Message);
                    UserSettings.AppEnableLogging = false;
                }
            }
        }

        /// <summary>
        /// Returns the chosen path on OK and the unchanged input on Cancel, so a caller that passes
        /// its text box's name keeps it on Cancel.
        /// </summary>
        public static string GenericFileSaveDialog(string fileName)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = fileName;

            // An OK with an empty name in the dialog returns an empty string rather than the
            // input.
            if (DialogResult.OK == saveFileDialog.ShowDialog())
                fileName = String.IsNullOrEmpty(saveFileDialog.FileName)
                               ? ""
                               : saveFileDialog.FileName;

            return fileName;
        }

        /// <summary>
        /// Refills the combo box from SQLServerInstances in list order, so each item's index equals
        /// its list index, and returns caption text: a selection prompt when more than one instance
        /// exists, otherwise a resource string.
        /// </summary>
        public static string AddSQLServerInstancesToFormList(ComboBox comboBox)
        {
            comboBox.Items.Clear();

            foreach(SQLServerInstance si in SQLServerInstances)
            {
                comboBox.Items.Add(si.DisplayName);
            }

            if (SQLServerInstances.Count > 1)
            {
                return "Select a SQL Server Instance:";
            }

            return Properties.Resources.SqlServerInstanceName;
        }

        /// <summary>
        /// Expects the combo box already filled by AddSQLServerInstancesToFormList; selects the
        /// first item and leaves the box enabled only when there is a choice, so a single instance
        /// is selected and locked. Returns false and leaves the box unchanged when the list is
        /// empty.
        /// </summary>
        public static bool EnableConnectionToInstanceIfAvailable(ComboBox comboBox)
        {
            if (SQLServerInstances.Count > 0)
            {
                comboBox.SelectedIndex = 0;
                comboBox.Enabled = SQLServerInstances.Count > 1;
                return true;
            }
            return false;
        }

        public static void UpdateStatusLabel(Label label, string message)
        {
            UpdateStatusLabel(label, message, MessageStatus.Good);
        }
        /// <summary>
        /// Refresh repaints the label at once, so the new text appears even while the UI thread
        /// stays busy with the work that follows.
        /// </summary>
        public static void UpdateStatusLabel(Label label, string message, MessageStatus status)
        {
            Color color = ( status == MessageStatus.Bad ? Color.Red : Color.Black );

            label.Text = message;
            label.ForeColor = color;
            label.Refresh();
        } //  UpdateStatusLabel
    }
}
