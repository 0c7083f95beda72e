using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VelmeVik.Tests
{
    [Collection("stand-in")]
    public class RestoreTests
    {
        private static string Backup(string name) => Path.Combine(StandInFixture.Backups, name);

        [Fact]
        public void TwoBackupSetsGiveTwoRestoreHeaders()
        {
            StandInFixture.Connect("SQLEXPRESS");

            RestoreHeaders headers = BackupFileOnHardDrive.GetBackupFileOnHardDrive(Backup("Inventory.bak")).GetBackups();

            // Positions start at 1 and follow the order of the sets in the file; 611 is the
            // database version that StartTests expects the SQLEXPRESS instance to report.
            Assert.Equal(new[] { "1 Inventory Monday 611", "2 Inventory Tuesday 611" },
                         headers.Select(h => h.Position + " " + h.DatabaseName + " " + h.BackupDescription + " " + h.DatabaseVersion));
            Assert.Equal(new DateTime(2027, 12, 8), headers[1].ExpirationDate);
            // Only the second set carries an expiration date, and a set without one must give null
            // rather than a default DateTime.
            Assert.Null(headers[0].ExpirationDate);
        }

        [Fact]
        public void AFileThatIsNoBackupGivesNoList()
        {
            StandInFixture.Connect("SQLEXPRESS");
            string notABackup = Path.GetTempFileName();
            File.WriteAllText(notABackup, "quarterly figures");

            // Callers get null, not an empty list, for a file that holds plain text instead of a
            // backup.
            Assert.Null(BackupFileOnHardDrive.GetBackupFileOnHardDrive(notABackup).GetBackups());
        }

        [Fact]
        public void RestoreNowCreatesANewDatabaseWithItsFilesWhereTheyWereChosen()
        {
            string folder = Directory.CreateDirectory(Path.Combine(StandInFixture.DataFolder, "chosen")).FullName;
            // Window index 0 connects to MSSQLSERVER, so the new database is expected in the first
            // instance's list.
            using (FrmRestore form = StandInFixture.ConnectedWindow(0))
            {
                StandInFixture.Member<RadioButton>(form, "radioEnter").Checked = true;
                StandInFixture.Member<TextBox>(form, "textDBName").Text = "SalesCopy";
                StandInFixture.Member<TextBox>(form, "txtRestoreFile").Text = Backup("Sales.bak");
                StandInFixture.Member<TextBox>(form, "textDBMDF").Text = Path.Combine(folder, "SalesCopy.mdf");
                StandInFixture.Member<TextBox>(form, "textDBLDF").Text = Path.Combine(folder, "SalesCopy_log.ldf");
                StandInFixture.Call(form, "btnRestore_Click");

                Assert.Equal("Restore complete.", StandInFixture.Member<Label>(form, "lblStatus").Text);
            }

            // The files' text shows that the restore wrote to the exact paths typed into textDBMDF
            // and textDBLDF.
            Assert.StartsWith("Sales data as of 2026-11-30", File.ReadAllText(Path.Combine(folder, "SalesCopy.mdf")));
            Assert.StartsWith("Sales log as of 2026-11-30", File.ReadAllText(Path.Combine(folder, "SalesCopy_log.ldf")));
            Assert.Contains("SalesCopy", AppGlobal.SQLServerInstances[0].Databases.Select(d => d.Name));
        }

        [Fact]
        public void RestoringOverADatabaseFromTheSecondSetReplacesItsContent()
        {
            StandInFixture.Connect("SQLEXPRESS");
            string folder = Directory.CreateDirectory(Path.Combine(StandInFixture.DataFolder, "inventory")).FullName;
            string dataFile = Path.Combine(folder, "Stock.mdf");
            // Set 1 is restored with explicit file paths and a null existing database, which
            // creates Stock in the chosen folder.
            Assert.True(BackupFileOnHardDrive.Restore("Stock", Backup("Inventory.bak"), 1, dataFile, Path.Combine(folder, "Stock_log.ldf"), null));
            Database stock = AppGlobal.SQLServerInstances[1].Databases.Single(d => d.Name == "Stock");
            Assert.Contains("Monday", File.ReadAllText(dataFile));

            // Passing the existing Database and empty paths restores set 2 over it. The restore is
            // then expected to remove the first data file, to put the data under the instance's
            // own folder with the name from the backup, and to list Stock only once.
            Assert.True(BackupFileOnHardDrive.Restore("Stock", Backup("Inventory.bak"), 2, "", "", stock));

            Assert.False(File.Exists(dataFile));
            Assert.Contains("Tuesday", File.ReadAllText(Path.Combine(StandInFixture.DataFolder, "SQLEXPRESS", "Inventory.mdf")));
            Assert.Single(AppGlobal.SQLServerInstances[1].Databases, d => d.Name == "Stock");
        }
    }
}
