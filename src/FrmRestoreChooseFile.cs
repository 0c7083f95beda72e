/*
 * Lists the backup sets of one file, one row each, and turns the picked row into a 1-based
 * FileSelected. The caller must set DatabaseBackups before showing the form, because Load reads
 * it.
 */
using System;
using System.Windows.Forms;

namespace VelmeVik
{
    /// <summary>
    /// Lets the user choose one of the backup sets in a file. FileSelected counts from 1 in the
    /// order of DatabaseBackups.
    /// </summary>
    public partial class FrmRestoreChooseFile : Form
    {
        public string BackupFileName { get; set; }
        public RestoreHeaders DatabaseBackups { get; set; }
        public int FileSelected { get; private set; } = 1;

        public FrmRestoreChooseFile()
        {
            InitializeComponent();
        }

        private void FrmRestoreChooseFile_Load(object sender, EventArgs e)
        {
            labelFile.Text = BackupFileName;
            foreach (RestoreHeader h in DatabaseBackups)
            {
                listBackups.Items.Add(new ListViewItem(new[]
                {
                    h.Position.ToString(), h.BackupName, h.BackupDescription, h.BackupType.ToString(),
                    h.DatabaseName, h.DatabaseVersion.ToString(), h.ServerName, h.UserName,
                    h.ExpirationDate.ToString(), h.Compressed.ToString(), h.DeviceType.ToString()
                }));
            }
            // This needs at least one backup set, since Items[0] throws on an empty list.
            // Selecting it also fires the handler below.
            listBackups.Items[0].Selected = true;
        }

        private void listBackups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the selection clears it first, which fires with no index, so FileSelected
            // keeps its old value; picking the third row gives 3.
            if (listBackups.SelectedIndices.Count > 0)
                FileSelected = listBackups.SelectedIndices[0] + 1;
        }
    }
}
