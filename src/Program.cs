using System;
using System.Windows.Forms;

namespace VelmeVik
{
    static class Program
    {
        /// <summary>
        /// The instance list is filled before the window opens, since FrmRestore reads it on load.
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppGlobal.GetSQLVersions();
            Application.Run(new FrmRestore());
        }
    }
}
