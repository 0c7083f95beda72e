/*
 * Lets the user change logging settings, writing each checkbox change straight into
 * AppGlobal.UserSettings as it happens rather than on close. Closing stores the trimmed log file
 * name and, if it differs from the name shown at opening, makes a test write through
 * AppGlobal.Log. Because Log turns logging off when a write fails, a changed AppEnableLogging flag
 * is how the form detects a bad file and asks whether to keep the name.
 */
using System;
using System.Windows.Forms;

namespace VelmeVik
{
    public partial class FrmOptions : Form
    {
        private string _originalLogFileName;

        public FrmOptions()
        {
            InitializeComponent();
            if (AppGlobal.UserSettings.AppEnableLogging )
            {
                // Setting Checked to true raises chkLogging_CheckedChanged, which enables the file
                // controls and writes the same setting back.
                chkLogging.Checked = true;
            }
            else
            {
                chkLogging.Checked = false;
                txtLogFileName.Enabled = false;
                buttonLogFile.Enabled = false;
            }
            txtLogFileName.Text = AppGlobal.UserSettings.AppLogFileName;
            _originalLogFileName = AppGlobal.UserSettings.AppLogFileName;

            if (AppGlobal.UserSettings.AppEnableDetailedLogging )
            {
                checkBoxDetailed.Checked = true;
            }
            if (AppGlobal.UserSettings.WarnIfNotSimpleDatabase)
            {
                checkBoxWarnIfNotSimple.Checked = true;
            }
        }

        private void chkLogging_CheckedChanged(object sender, EventArgs e)
        {
            txtLogFileName.Enabled = chkLogging.Checked;
            buttonLogFile.Enabled = chkLogging.Checked;
            checkBoxDetailed.Enabled = chkLogging.Checked;
            AppGlobal.UserSettings.AppEnableLogging = chkLogging.Checked;
        }

        private void frmOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved before the test so that the test write below goes to the new file.
            AppGlobal.UserSettings.AppLogFileName = txtLogFileName.Text.Trim();
            //  test if filename is okay.
            bool enableLogging = AppGlobal.UserSettings.AppEnableLogging; 
            //  If the log file name changed from the original, test it.
            if (_originalLogFileName != txtLogFileName.Text.Trim())
            {
                AppGlobal.Log("Test write to log file.");

                // The flag can change only when logging was on before, since Log writes nothing
                // while logging is off; with logging off no test takes place.
                if (enableLogging != AppGlobal.UserSettings.AppEnableLogging)
                {
                    //  this means the write failed.
                    //  Pop-up question - if they click cancel we don't close the box, if they 
                    //  click OK, we leave the file name in, but it may not work later.
                    if (enableLogging)
                    {
                        DialogResult result = MessageBox.Show("I am unable to write to this folder or file: " +
                           txtLogFileName.Text.Trim() + Environment.NewLine + "Press OK to keep this file " +
                           "name, or cancel to change it.", "Invalid Log File", MessageBoxButtons.OKCancel);
                        // Cancel restores the original name and keeps the form open; either way
                        // logging is switched back on afterwards.
                        if (result == DialogResult.Cancel)
                        {
                            AppGlobal.UserSettings.AppLogFileName = _originalLogFileName;
                            e.Cancel = true;
                        }
                        else
                        {
                            AppGlobal.UserSettings.AppLogFileName = txtLogFileName.Text.Trim();
                        }
                        AppGlobal.UserSettings.AppEnableLogging = true;
                    }
                }
            }
        }

        private void buttonLogFile_Click(object sender, EventArgs e)
        {
            // Cancel in the dialog returns the name it was given, so the text box keeps it.
            txtLogFileName.Text = AppGlobal.GenericFileSaveDialog(txtLogFileName.Text);
        }

        private void checkBoxDetailed_CheckedChanged(object sender, EventArgs e)
        {
            AppGlobal.UserSettings.AppEnableDetailedLogging = checkBoxDetailed.Checked;
        }

        private void checkBoxWarnIfNotSimple_CheckedChanged(object sender, EventArgs e)
        {
            AppGlobal.UserSettings.WarnIfNotSimpleDatabase = checkBoxWarnIfNotSimple.Checked;
        }
    }
}
