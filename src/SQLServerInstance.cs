using System.Collections.Generic;
using System.Data.SqlClient;
using System.ServiceProcess;

namespace VelmeVik
{
    /// <summary>
    /// One SQL Server instance on this computer, as found in the registry or by the browse.
    /// </summary>
    public class SQLServerInstance
    {
        public string Name { get; set; }
        public string InstanceName { get; set; }
        public string ServerName { get; set; }
        public string ConnType { get; set; }
        public string SQLVersion { get; set; }
        public string SQLEdition { get; set; }
        public string SQLMajorVersionType { get; set; }
        public AppGlobal.SqlServerVersion SqlVersionId { get; set; }
        public int DatabaseVersion { get; set; }
        public string DefaultBackupDir { get; set; }

        /// <summary>
        /// The entry in the instance list: the name comes first and is followed by a space, since
        /// the text before the first space is taken as the instance.
        /// </summary>
        public string DisplayName => Name + " (" + SQLMajorVersionType + ")";

        /// <summary>
        /// MSSQLSERVER for the default instance, MSSQL$name for a named one.
        /// </summary>
        public ServiceController ServerService =>
            new ServiceController(InstanceName.ToUpper() == "MSSQLSERVER" ? "MSSQLSERVER" : "MSSQL$" + InstanceName);

        /// <summary>
        /// Read through the current connection each time they are asked for.
        /// </summary>
        public List<Database> Databases
        {
            get
            {
                var databases = new List<Database>();
                using (var cmd = new SqlCommand("SELECT name FROM master.dbo.sysdatabases ORDER BY name", AppGlobal.CurrentSQLConnection))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        databases.Add(new Database(reader.GetString(0)));
                }
                return databases;
            }
        }
    }
}
