using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VelmeVik.Tests
{
    [Collection("stand-in")]
    public class StartTests
    {
        [Fact]
        public void GetSQLVersionsListsBothInstancesOfTheRegistry()
        {
            var found = AppGlobal.SQLServerInstances.Select(i => i.InstanceName + "|" + i.SQLMajorVersionType + "|" + i.SQLEdition + "|" + i.DatabaseVersion);

            Assert.Equal(new[] { "MSSQLSERVER|SQL Server 2008|Developer Edition|655", "SQLEXPRESS|SQL Server 2005|Express Edition|611" }, found);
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
            Assert.True(AppGlobal.UserSettings.AppEnableLogging);
            Assert.True(AppGlobal.UserSettings.AppEnableDetailedLogging);
            Assert.False(AppGlobal.UserSettings.WarnIfNotSimpleDatabase);

            using (var options = new FrmOptions())
            {
                Assert.True(StandInFixture.Member<CheckBox>(options, "chkLogging").Checked);
                Assert.True(StandInFixture.Member<CheckBox>(options, "checkBoxDetailed").Checked);
                Assert.False(StandInFixture.Member<CheckBox>(options, "checkBoxWarnIfNotSimple").Checked);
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

                string line = File.ReadAllLines(logFile).Single();
                Assert.EndsWith(" - Restore of Sales started", line);
                Assert.True(DateTime.TryParse(line.Substring(0, line.IndexOf(" - ")), out _));
            }
            finally
            {
                AppGlobal.UserSettings.AppLogFileName = "";
                File.Delete(logFile);
            }
        }
    }
}
