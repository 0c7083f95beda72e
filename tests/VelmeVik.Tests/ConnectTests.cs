using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VelmeVik.Tests
{
    [Collection("stand-in")]
    public class ConnectTests
    {
        [Theory]
        [InlineData("MSSQLSERVER")]
        [InlineData("SQLEXPRESS")]
        public void ConnectingListsTheDatabasesAndMasterAndTempdbCannotBeRestoredOver(string instance)
        {
            StandInFixture.Connect(instance);

            var databases = AppGlobal.SQLServerInstances.Single(i => i.InstanceName == instance).Databases;

            Assert.Subset(new HashSet<string>(databases.Select(d => d.Name)), new HashSet<string> { "master", "model", "msdb", "tempdb" });
            // Assert.Equal compares in order, so master must come before tempdb, and no other
            // database, model and msdb included, may have CanRestore false.
            Assert.Equal(new[] { "master", "tempdb" }, databases.Where(d => !d.CanRestore).Select(d => d.Name));
        }

        [Fact]
        public void ConnectingSavesTheLastConnectionAndTheNextStartReconnects()
        {
            // All four saved values are cleared first, so the later asserts prove that this
            // connect wrote them and not an earlier test.
            AppGlobal.UserSettings.LastConnectedSQLServer = "";
            AppGlobal.UserSettings.LastConnectedUsingWinSec = "";
            AppGlobal.UserSettings.LastConnectedLogonId = "";
            AppGlobal.UserSettings.LastConnectedPassword = null;
            Assert.Equal("", Enc.DecryptText());

            // Index 1 is SQLEXPRESS, which is why the saved server is expected to read
            // (local)\SQLEXPRESS with SQL login, not Windows security.
            using (FrmRestore form = StandInFixture.ConnectedWindow(1))
            {
                Assert.StartsWith("Ready. Connected To", StandInFixture.Member<Label>(form, "lblStatus").Text);
            }

            Assert.Equal(@"(local)\SQLEXPRESS", AppGlobal.UserSettings.LastConnectedSQLServer);
            Assert.Equal("False", AppGlobal.UserSettings.LastConnectedUsingWinSec);
            Assert.Equal(StandInFixture.Login, AppGlobal.UserSettings.LastConnectedLogonId);
            Assert.Equal(StandInFixture.Password, Enc.DecryptText());

            AppGlobal.DisconnectFromSQLServer();
            using (var next = new FrmRestore())
            {
                // The asserts come after the tick, so by then the saved settings should have been
                // used to reconnect: the combo box back on index 1 and the status naming the saved
                // server.
                StandInFixture.Call(next, "frmRestore_Load");
                StandInFixture.Call(next, "timer1_Tick");

                Assert.Equal(1, StandInFixture.Member<ComboBox>(next, "comboBoxInstances").SelectedIndex);
                Assert.Equal(@"Ready. Connected To(local)\SQLEXPRESS", StandInFixture.Member<Label>(next, "lblStatus").Text);
            }
        }
    }
}
