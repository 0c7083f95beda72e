using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SqlServerStandIn;
using VelmeVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelmeVik.Tests
{
    /// <summary>
    /// Starts with no saved user settings and the SQL Server stand-in on a data folder of this run,
    /// then finds its instances as the program does at start.
    /// </summary>
    public class StandInFixture
    {
        public const string Login = "sa";
        public const string Password = "Test#2026";

        public StandInFixture()
        {
            // The false argument lets this pass when no settings key exists yet.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Dorbenor Software Solutions\SimpleSQL", false);
            // A new GUID in the folder name stops one run from seeing another run's server data.
            DataFolder = Path.Combine(Path.GetTempPath(), "velmevik-tests-" + Guid.NewGuid().ToString("N"));
            Server.Start(DataFolder, Login, Password);
            AppGlobal.GetSQLVersions();
        }

        public static string DataFolder { get; private set; }

        public static string Backups
        {
            get
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the output folder until it finds a directory holding stubs; if
                // there is none, GetDirectoryName reaches null at the root and Path.Combine
                // throws.
                while (!Directory.Exists(Path.Combine(folder, "stubs")))
                    folder = Path.GetDirectoryName(folder);
                return Path.Combine(folder, "stubs", "SqlServer", "backups");
            }
        }

        public static void Connect(string instance)
        {
            AppGlobal.DisconnectFromSQLServer();
            AppGlobal.GetSQLServerConnString(instance, false, Login, Password, instance);
            // A failed connect fails the calling test here rather than at a later, less clear
            // assert.
            Assert.True(AppGlobal.ConnectToSQLServer());
        }

        /// <summary>
        /// The main window after Connect was pressed for one of the instances.
        /// </summary>
        public static FrmRestore ConnectedWindow(int instance)
        {
            var form = new FrmRestore();
            Call(form, "frmRestore_Load");
            Member<ComboBox>(form, "comboBoxInstances").SelectedIndex = instance;
            Member<TextBox>(form, "txtLogonID").Text = Login;
            Member<TextBox>(form, "txtPassword").Text = Password;
            Call(form, "btnConnect_Click");
            return form;
        }

        public static T Member<T>(object form, string name)
        {
            // A wrong name gives a null FieldInfo, so the call fails with a NullReferenceException
            // rather than returning null.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Call(object form, string name)
        {
            // Handlers get a null sender and empty EventArgs, matching the usual event-handler
            // signature; a misspelt name fails just as it does in Member.
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
