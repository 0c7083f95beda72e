/*
 * Restores a SQL Server database from a backup file through four steps: choose and connect to an
 * instance, pick a database to overwrite or name a new one, pick the backup file, and, for a new
 * database only, choose the data and log file paths. Load reads the saved connection settings and
 * fills the instance list, and then timer1, which the designer enables, fires once and reconnects
 * to the last server. Most methods read AppGlobal.SQLServerInstances at
 * comboBoxInstances.SelectedIndex, so the combo's positions must line up with that list. A restore
 * reads the backup headers, lets the user choose when the file holds several backups, refuses
 * backups from a newer database version, and hands the work to BackupFileOnHardDrive.Restore.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VelmeVik
{
    public partial class FrmRestore : Form
    {
        public FrmRestore()
        {
            // Besides building the controls, this starts timer1, whose first tick does the
            // automatic reconnect. No other call is needed for that.
            InitializeComponent();
        }

        private void frmRestore_Load(object sender, EventArgs e)
        {
            // This runs first so that LastConnectedSQLServer and the saved credentials are in
            // place before timer1_Tick reads them.
            RetrieveRegistrySettings();
            // The instance list must be filled here, before the timer tick, or the tick finds no
            // item that matches the last server.
            labelInstanceName.Text = AppGlobal.AddSQLServerInstancesToFormList(comboBoxInstances);
            btnConnect.Enabled = AppGlobal.EnableConnectionToInstanceIfAvailable(comboBoxInstances);
            LoadToolTips();
        }

        private void LoadToolTips()
        {
            // Each control gets its own ToolTip instance, and the texts come from the project
            // resources.
            var cmbInstancestt = new ToolTip();
            cmbInstancestt.SetToolTip(comboBoxInstances, Properties.Resources.ComboBoxInstances);
            var txtLogOnIDtt = new ToolTip();
            txtLogOnIDtt.SetToolTip(txtLogonID, Properties.Resources.LogonIDTextBox);
            var txtPasswordtt = new ToolTip();
            txtPasswordtt.SetToolTip(txtPassword, Properties.Resources.PasswordTextBox);
            var chkWindowstt = new ToolTip();
            chkWindowstt.SetToolTip(chkWindows, Properties.Resources.CheckUseWindowsSecurity);
            var btnConnecttt = new ToolTip();
            btnConnecttt.SetToolTip(btnConnect, Properties.Resources.ConnectButton);
            var btnSearchtt = new ToolTip();
            btnSearchtt.SetToolTip(buttonSearch, Properties.Resources.ButtonSearch);
        }

        private void RetrieveDatabases()
        {
            try
            {
                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.RetrievingDatabases);
                // When no database can be restored, ListDatabases throws on its SelectedIndex
                // assignment. The catch below logs that and shows the failure status instead of
                // the "connected" status.
                ListDatabases();
                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.ReadyConnectedTo + AppGlobal.CurrentConnectedInstance);
            }
            catch (Exception ex)
            {
                AppGlobal.Log(ex.Message, true);
                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.UnableToRetrieveDatabases, AppGlobal.MessageStatus.Bad);
            }
        }

        /// <summary>
        /// The result is passed to BackupFileOnHardDrive.Restore. It depends only on the combo's
        /// current selection, not on which radio button is checked.
        /// </summary>
        private Database GetDatabase()
        {
            // Looks up the chosen name among the selected instance's databases. Returns null when
            // nothing is chosen or no database of that name exists there.
            foreach (Database ds in AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].Databases)
            {
                if (ds.Name == comboDatabases.SelectedItem?.ToString())
                {
                    return ds;
                }
            }
            return null;
        }

        private void ListDatabases()
        {
            comboDatabases.Items.Clear();
            // Only databases whose CanRestore is true are offered, so a database the server
            // reports as not restorable never appears as a target.
            foreach (Database db in AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].Databases)
            {
                if (db.CanRestore)
                {
                    comboDatabases.Items.Add(db.Name);
                }
            }
            // This selects the first restorable database. It throws when the list is empty.
            comboDatabases.SelectedIndex = 0;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BuildConnAndConnect(string strConnectTo)
        {
            // With no instance selected (index -1), no connection is attempted and only the
            // failure status is shown.
            if (comboBoxInstances.SelectedIndex >= 0)
            {
                AppGlobal.GetSQLServerConnString(
                    strConnectTo, 
                    chkWindows.Checked, 
                    txtLogonID.Text, 
                    txtPassword.Text,
                    AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].InstanceName
                );

                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.AttemptingToConnectTo + AppGlobal.CurrentConnectedInstance + "...");
                // The settings below are saved only after a successful connection, so a failed
                // attempt never replaces the stored server or credentials.
                if (AppGlobal.ConnectToSQLServer())
                {
                    AppGlobal.LastConnectedSQLServer = AppGlobal.CurrentConnectedInstance;
                    AppGlobal.UserSettings.LastConnectedSQLServer = AppGlobal.LastConnectedSQLServer;
                    // This stores the bool as text, "True" or "False". RetrieveRegistrySettings
                    // compares it with exactly "True".
                    AppGlobal.UserSettings.LastConnectedUsingWinSec = AppGlobal.LastConnectUsingWinSec.ToString();
                    AppGlobal.UserSettings.LastConnectedLogonId = txtLogonID.Text.Trim();
                    // The password is saved in encrypted form, and RetrieveRegistrySettings reads
                    // it back through Enc.DecryptText.
                    AppGlobal.UserSettings.LastConnectedPassword = Enc.EncryptText(txtPassword.Text.Trim());
                    RetrieveDatabases();
                }
                else
                {
                    AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.NotConnectedToASqlServer, AppGlobal.MessageStatus.Bad);
                }
            }
            else
            {
                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.NotConnectedToASqlServer, AppGlobal.MessageStatus.Bad);
            }
        }

        public void RetrieveRegistrySettings()
        {
            AppGlobal.LastConnectedSQLServer = AppGlobal.UserSettings.LastConnectedSQLServer;

            // With Windows security saved, checking the box fires chkWindows_CheckedChanged, which
            // disables the credential fields. The early return leaves the logon ID and password
            // empty.
            if (AppGlobal.UserSettings.LastConnectedUsingWinSec == "True")
            {
                AppGlobal.LastConnectUsingWinSec = true;
                chkWindows.Checked = true;
                return;
            }

            AppGlobal.LastConnectedPwd = Enc.DecryptText();
            txtLogonID.Text = AppGlobal.UserSettings.LastConnectedLogonId;
            // An empty decrypted password clears the field and leaves SaPwd untouched. Otherwise
            // SaPwd and the field both take the decrypted value.
            if (string.IsNullOrEmpty(AppGlobal.LastConnectedPwd))
            {
                txtPassword.Text = "";
                return;
            }
            else
            {
                AppGlobal.SaPwd = AppGlobal.LastConnectedPwd;
                txtPassword.Text = AppGlobal.SaPwd;
                return;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is switched off first, so this reconnect runs only once.
            timer1.Enabled = false;

            if (AppGlobal.LastConnectedSQLServer != "")
            {
                try
                {
                    var lastServer = AppGlobal.LastConnectedSQLServer;

                    // The prefix "(local)\" is eight characters long, so "(local)\SQLEXPRESS"
                    // becomes "SQLEXPRESS" for the match below.
                    if (lastServer.StartsWith("(local)\\"))
                        lastServer = lastServer.Substring(8);

                    for (int i = 0; i < comboBoxInstances.Items.Count; i++)
                    {
                        var itemList = comboBoxInstances.Items[i].ToString().Split(' ');
                        // The first item whose first space-separated word starts with the name is
                        // chosen. Setting SelectedIndex fires
                        // comboBoxInstances_SelectedIndexChanged, which disconnects and clears the
                        // database list.
                        if (itemList[0].StartsWith(lastServer))
                        {
                            comboBoxInstances.SelectedIndex = i;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }

                // This runs even when no item matched or the match threw. It connects with the
                // saved string, not the stripped name.
                BuildConnAndConnect(AppGlobal.LastConnectedSQLServer);
            }
            else
            {
                AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.PleaseConnectToASqlServer, AppGlobal.MessageStatus.Bad);
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // A manual connect builds a new connection string from the combo text. The timer
            // instead reuses the saved server string.
            BuildConnAndConnect(AppGlobal.BuildStringForNewConnection(comboBoxInstances.Text));
        }

        private void radioSelect_CheckedChanged(object sender, EventArgs e)
        {
            // Only this handler changes visibility: the database list shows in overwrite mode,
            // while the name box and the file-path group show in new-database mode.
            comboDatabases.Visible = radioSelect.Checked;
            textDBName.Visible = !radioSelect.Checked;
            groupBox4.Visible = !radioSelect.Checked;
            EnableOrDisableRestoreButton();
        }

        private void btnFindFile_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            if (DialogResult.OK == f.ShowDialog())
            {
                // Setting the text fires txtRestoreFile_TextChanged, which re-evaluates the
                // Restore button.
                txtRestoreFile.Text = string.IsNullOrEmpty(f.FileName) ? "" : f.FileName;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            textDBMDF.Text = AppGlobal.GenericFileSaveDialog(textDBMDF.Text);
            // The log path is derived from the data path by uppercasing the whole path and
            // swapping the extension. "C:\Data\Sales.mdf" becomes "C:\DATA\SALES.LDF". A name
            // with another extension, or none, gets ".LDF" too, so the log never takes its name.
            textDBLDF.Text = Path.ChangeExtension(textDBMDF.Text.ToUpper(), ".LDF");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // A path chosen here replaces the one that button1_Click derived from the data file
            // path.
            textDBLDF.Text = AppGlobal.GenericFileSaveDialog(textDBLDF.Text);
        }

        private void RestoreDb(string dbToRestore, string backupfile, short? filenum, string destMdf, string destLdf)
        {
            // An empty destMdf marks overwrite mode, so only an overwrite asks for confirmation. A
            // restore to a new database skips the prompt.
            if (destMdf.Length == 0 && MessageBox.Show("Warning!  The existing database will be overwritten.  Are you sure you wish to continue?", "Confirm restore", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                AppGlobal.UpdateStatusLabel(lblStatus, "Database restore cancelled.");
                return;
            }

            AppGlobal.UpdateStatusLabel(lblStatus, "Restoring from backup file " + txtRestoreFile.Text.Trim() + " to " + dbToRestore);
            // The boolean result only picks the status message. No other state changes here.
            if (!BackupFileOnHardDrive.Restore(dbToRestore, backupfile, filenum, destMdf, destLdf, GetDatabase()))
            {
                AppGlobal.UpdateStatusLabel(lblStatus, "Database restore failed.", AppGlobal.MessageStatus.Bad);
            }
            else
            {
                AppGlobal.UpdateStatusLabel(lblStatus, "Restore complete.");
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // In new-database mode this check is skipped, because EnableOrDisableRestoreButton
            // already requires a name before the button is enabled.
            if (radioSelect.Checked && comboDatabases.SelectedItem == null)
            {
                MessageBox.Show("Please select a database.", "Select Database", MessageBoxButtons.OK);
                return;
            }

            AppGlobal.UpdateStatusLabel(lblStatus, "Retrieving information from backup file " + txtRestoreFile.Text.Trim());

            // Select which backup will be restored
            RestoreHeaders bdict = BackupFileOnHardDrive.GetBackupFileOnHardDrive(txtRestoreFile.Text.Trim()).GetBackups();

            // A null header set stops the restore. The backup file is never handed to the restore
            // step.
            if (bdict == null)
            {
                AppGlobal.UpdateStatusLabel(lblStatus, "Unable to restore database.", AppGlobal.MessageStatus.Bad);
                return;
            }

            int selBkpIndex = 0; /* default to first backup which is fine
			if the file only contains one backup */

            // if the file contains more than one backup, use FrmRestoreChooseFile to allow the user to select which backup:
            if (bdict.Count > 1)
            {
                using FrmRestoreChooseFile f = new FrmRestoreChooseFile();
                f.BackupFileName = txtRestoreFile.Text.Trim();
                f.DatabaseBackups = bdict;
                DialogResult r = f.ShowDialog();

                if (r == DialogResult.Cancel)
                {
                    AppGlobal.UpdateStatusLabel(lblStatus, "Restore cancelled.");
                    return;
                }

                // FrmRestoreChooseFile reports a 1-based choice, so picking the second backup
                // gives 2 and index 1.
                selBkpIndex = f.FileSelected - 1;
            }

            string dbTarget = radioSelect.Checked ? comboDatabases.SelectedItem.ToString() : textDBName.Text.Trim();

            // The version check runs only after the user has chosen a backup, because each backup
            // in the file carries its own version.
            if (!DatabaseBackupCanBeRestoredToThisDbms(bdict, selBkpIndex)) return;

            // The chosen backup's Position is passed as the file number. The data path is "" in
            // overwrite mode, and the log path text box is passed as it stands in either mode.
            RestoreDb(dbTarget, txtRestoreFile.Text.Trim(), bdict[selBkpIndex].Position, radioSelect.Checked ? "" : textDBMDF.Text.Trim(), textDBLDF.Text.Trim());
        }

        private string ReturnSQLVersionFromBackupDatabaseVersion(string databaseVersion)
        {
            // Any value not listed falls through to the default, so "700" yields "SQL Server
            // Version Unknown-700".
            return databaseVersion switch
            {
                "515" => "SQL Server 7.0",
                "539" => "SQL Server 2000",
                "611" => "SQL Server 2005",
                "612" => "SQL Server 2005",
                "655" => "SQL Server 2008",
                "661" => "SQL Server 2008",
                _ => "SQL Server Version Unknown-" + databaseVersion
            };
        }

        // Confirms the selected database backup will work on the selected SQL Server instance:
        private bool DatabaseBackupCanBeRestoredToThisDbms(RestoreHeaders databaseBackupsInFile, int i)
        {
            // The dbms we are connected to...database version it is running...:
            int thisServerRunningDatabaseVersion = AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].DatabaseVersion;

            // A backup of database version 661 is accepted on a server running 655:
            if (databaseBackupsInFile[i].DatabaseVersion == 661
                && thisServerRunningDatabaseVersion == 655)
                return true;

            // It is NOT OK to restore to an older database version:
            if (databaseBackupsInFile[i].DatabaseVersion > thisServerRunningDatabaseVersion)
            {
                // For example, a backup at 661 on a server at 611 fails the check above, and the
                // message names SQL Server 2008 and SQL Server 2005. Versions that are equal or
                // lower pass.
                var message = "The database in the backup file is from a newer version of SQL Server ("
                    + ReturnSQLVersionFromBackupDatabaseVersion(databaseBackupsInFile[i].DatabaseVersion.ToString())
                    + ") and cannot be restored to this SQL Server running ("
                    + ReturnSQLVersionFromBackupDatabaseVersion(thisServerRunningDatabaseVersion.ToString())
                    + ").";
                AppGlobal.Log(message);
                MessageBox.Show(message, "Restore cancelled", MessageBoxButtons.OK);
                AppGlobal.UpdateStatusLabel(lblStatus, "Database restore cancelled.");
                return false;
            }

            // This is reached for any backup whose version is not above the server's, so restoring
            // to the same or a newer server is allowed.
            return true;

        }

        private void txtRestoreFile_TextChanged(object sender, EventArgs e)
        {
            EnableOrDisableRestoreButton();
        }

        private void EnableOrDisableRestoreButton()
        {
            // Only emptiness is checked: a path made of spaces still counts as given.
            var step3=!string.IsNullOrEmpty(txtRestoreFile.Text);
            // The button is reset to disabled first, so any case not matched below, such as
            // neither radio being checked, leaves it off.
            btnRestore.Enabled = false;
            
            if (radioSelect.Checked) btnRestore.Enabled = step3;

            // New-database mode needs all four inputs. With a file and a name but an empty log
            // path, the button stays disabled.
            if (step3 && radioEnter.Checked)
            {
                if (string.IsNullOrEmpty(textDBMDF.Text) || string.IsNullOrEmpty(textDBLDF.Text) || string.IsNullOrEmpty(textDBName.Text))
                {
                    btnRestore.Enabled = false;
                }
                else
                {
                    btnRestore.Enabled = true;
                }
            }
        }

        private void radioEnter_CheckedChanged(object sender, EventArgs e)
        {
            EnableOrDisableRestoreButton();
        }

        private void textDBMDF_TextChanged(object sender, EventArgs e)
        {
            EnableOrDisableRestoreButton();
        }

        private void textDBLDF_TextChanged(object sender, EventArgs e)
        {
            EnableOrDisableRestoreButton();
        }

        private void textDBName_TextChanged(object sender, EventArgs e)
        {
            EnableOrDisableRestoreButton();
        }

        private void chkWindows_CheckedChanged(object sender, EventArgs e)
        {
            // Windows security needs no logon ID or password, so those fields and their labels are
            // greyed out while it is checked.
            txtLogonID.Enabled = !chkWindows.Checked;
            txtPassword.Enabled = !chkWindows.Checked;
            label4.Enabled = !chkWindows.Checked;
            label5.Enabled = !chkWindows.Checked;
        }

        private void comboBoxInstances_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of instance drops the connection and the database list, so the user must
            // connect again before databases appear.
            AppGlobal.DisconnectFromSQLServer();
            comboDatabases.Items.Clear();
            // The label shows the instance's major version type followed by its version in
            // brackets.
            labelVersion.Text = AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].SQLMajorVersionType + " [" + AppGlobal.SQLServerInstances[comboBoxInstances.SelectedIndex].SQLVersion + "]";
            AppGlobal.UpdateStatusLabel(lblStatus, Properties.Resources.NotConnectedToASqlServer, AppGlobal.MessageStatus.Bad);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // The list is refilled only when the search finds at least one server, so the current
            // list stays as it is after an empty search.
            if (AppGlobal.GetSQLServersOnOtherComputersWithPrompts() > 0)
            {
                labelInstanceName.Text = AppGlobal.AddSQLServerInstancesToFormList(comboBoxInstances);
                btnConnect.Enabled = AppGlobal.EnableConnectionToInstanceIfAvailable(comboBoxInstances);
            }
        }
    }
}
