/*
 * Checks what the program does at start and the settings it keeps. This covers the instance list
 * read from the registry, including skipping an unusable instance, the options dialog storing its
 * check boxes, and the log file that is written only while logging is on. Tests that change shared
 * state, such as the registry value, the instance list or the log file name, put it back in
 * finally blocks or at the end. Later tests in the collection then still see the fixture's setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace VelmeVik.Tests
{
    [Collection("stand-in")]
    public class StartTests
    {
        [Fact]
        public void GetSQLVersionsListsBothInstancesOfTheRegistry()
        {
            // Each entry joins name, major version type, edition and database version, so one
            // assert covers all four properties of both instances.
            var found = AppGlobal.SQLServerInstances.Select(i => i.InstanceName + "|" + i.SQLMajorVersionType + "|" + i.SQLEdition + "|" + i.DatabaseVersion);

            Assert.Equal(new[] { "MSSQLSERVER|SQL Server 2008|Developer Edition|655", "SQLEXPRESS|SQL Server 2005|Express Edition|611" }, found);
        }

        [Fact]
        public void AnInstanceWhoseServiceIsGoneIsSkippedAndTheOthersAreListed()
        {
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server", true))
            {
                // The registry list and the found instances are both kept so that the finally
                // block can restore them exactly.
                var installed = (string[])root.GetValue("InstalledInstances");
                var listed = new List<SQLServerInstance>(AppGlobal.SQLServerInstances);
                // OLDSQL is put first, with a version key of its own, to show that one unusable
                // entry ahead of the others does not stop the rest from being listed.
                root.SetValue("InstalledInstances", new[] { "OLDSQL" }.Concat(installed).ToArray(), RegistryValueKind.MultiString);
                root.CreateSubKey(@"OLDSQL\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "9.00.1399.06");
                // The list is cleared so that the assert sees only what this call of
                // GetSQLVersions found.
                AppGlobal.SQLServerInstances.Clear();
                try
                {
                    AppGlobal.GetSQLVersions();

                    Assert.Equal(new[] { "MSSQLSERVER", "SQLEXPRESS" }, AppGlobal.SQLServerInstances.Select(i => i.InstanceName));
                }
                finally
                {
                    root.SetValue("InstalledInstances", installed, RegistryValueKind.MultiString);
                    root.DeleteSubKeyTree("OLDSQL");
                    AppGlobal.SQLServerInstances.Clear();
                    AppGlobal.SQLServerInstances.AddRange(listed);
                }
            }
        }

        [Fact]
        public void OptionsAreStoredAndShownByTheNextOptionsDialog()
        {
            using (var options = new FrmOptions())
            {
                StandInFixture.Member<CheckBox>(options, "chkLogging").Checked = true;
                StandInFixture.Member<CheckBox>(options, "checkBoxDetailed").Checked = true;
                StandInFixture.Member<CheckBox>(options, "checkBoxWarnIfNotSimple").Checked = false;
            }
            // No button is pressed before the dialog is disposed, so changing a check box alone is
            // expected to store the setting.
            Assert.True(AppGlobal.UserSettings.AppEnableLogging);
            Assert.True(AppGlobal.UserSettings.AppEnableDetailedLogging);
            Assert.False(AppGlobal.UserSettings.WarnIfNotSimpleDatabase);

            using (var options = new FrmOptions())
            {
                Assert.True(StandInFixture.Member<CheckBox>(options, "chkLogging").Checked);
                Assert.True(StandInFixture.Member<CheckBox>(options, "checkBoxDetailed").Checked);
                Assert.False(StandInFixture.Member<CheckBox>(options, "checkBoxWarnIfNotSimple").Checked);
                // Setting logging off and the warning on again keeps later tests from inheriting
                // this test's choices.
                StandInFixture.Member<CheckBox>(options, "chkLogging").Checked = false;
                StandInFixture.Member<CheckBox>(options, "checkBoxDetailed").Checked = false;
                StandInFixture.Member<CheckBox>(options, "checkBoxWarnIfNotSimple").Checked = true;
            }
        }

        [Fact]
        public void LogAppendsATimestampedLineOnlyWhenLoggingIsOn()
        {
            string logFile = Path.GetTempFileName();
            AppGlobal.UserSettings.AppLogFileName = logFile;
            try
            {
                AppGlobal.UserSettings.AppEnableLogging = true;
                AppGlobal.Log("Restore of Sales started");
                AppGlobal.UserSettings.AppEnableLogging = false;
                AppGlobal.Log("Restore of Orders started");

                // Single proves that the second message, logged with logging off, added nothing to
                // the file.
                string line = File.ReadAllLines(logFile).Single();
                Assert.EndsWith(" - Restore of Sales started", line);
                // The text before the first " - " must parse as a date and time, which is the
                // timestamp each line starts with.
                Assert.True(DateTime.TryParse(line.Substring(0, line.IndexOf(" - ")), out _));
            }
            finally
            {
                // Clearing the file name in finally keeps later logging away from the deleted temp
                // file, even if an assert failed.
                AppGlobal.UserSettings.AppLogFileName = "";
                File.Delete(logFile);
            }
        }
    }
}
