using System;
using System.Data;
using System.Data.SqlClient;

namespace VelmeVik
{
    /// <summary>
    /// A backup file on this computer's disk, read and restored through the current connection.
    /// </summary>
    public class BackupFileOnHardDrive
    {
        private readonly string _fileName;

        private BackupFileOnHardDrive(string fileName)
        {
            _fileName = fileName;
        }

        public static BackupFileOnHardDrive GetBackupFileOnHardDrive(string fileName)
        {
            return new BackupFileOnHardDrive(fileName);
        }

        /// <summary>
        /// One RestoreHeader a backup set, from RESTORE HEADERONLY; null when no list could be read,
        /// with the reason in the log.
        /// </summary>
        public RestoreHeaders GetBackups()
        {
            try
            {
                var headers = new RestoreHeaders();
                using (var cmd = new SqlCommand("RESTORE HEADERONLY FROM DISK = @file", AppGlobal.CurrentSQLConnection))
                {
                    cmd.Parameters.AddWithValue("@file", _fileName);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            headers.Add(new RestoreHeader
                            {
                                BackupName = reader["BackupName"] as string,
                                BackupDescription = reader["BackupDescription"] as string,
                                BackupType = Value<Int16>(reader, "BackupType"),
                                ExpirationDate = Value<DateTime>(reader, "ExpirationDate"),
                                Compressed = Value<Int16>(reader, "Compressed"),
                                Position = Value<Int16>(reader, "Position"),
                                DeviceType = Value<Int16>(reader, "DeviceType"),
                                UserName = reader["UserName"] as string,
                                ServerName = reader["ServerName"] as string,
                                DatabaseName = reader["DatabaseName"] as string,
                                DatabaseVersion = Value<Int32>(reader, "DatabaseVersion"),
                            });
                        }
                    }
                }
                return headers;
            }
            catch (Exception ex)
            {
                AppGlobal.Log("Unable to read the backups in " + _fileName + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A database NULL reads as null; any other value is read at the field's width.
        /// </summary>
        private static T? Value<T>(IDataRecord record, string column) where T : struct
        {
            object value = record[column];
            return value == DBNull.Value ? (T?)null : (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// With an empty destMdf the backup set replaces the existing database; otherwise a new
        /// database is made with its data and log files moved to destMdf and destLdf.
        /// </summary>
        public static bool Restore(string dbToRestore, string backupfile, short? filenum, string destMdf, string destLdf, Database database)
        {
            try
            {
                using (var cmd = new SqlCommand("RESTORE DATABASE @db FROM DISK = @file WITH FILE = @filenum, REPLACE", AppGlobal.CurrentSQLConnection))
                {
                    cmd.CommandTimeout = 0;
                    cmd.Parameters.AddWithValue("@db", dbToRestore);
                    cmd.Parameters.AddWithValue("@file", backupfile);
                    cmd.Parameters.AddWithValue("@filenum", filenum);
                    if (destMdf.Length > 0)
                    {
                        // The files are moved by the logical names that the backup set holds.
                        cmd.CommandText = "RESTORE FILELISTONLY FROM DISK = @file WITH FILE = @filenum";
                        string dataName = null;
                        string logName = null;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if ((string)reader["Type"] == "L")
                                    logName = logName ?? (string)reader["LogicalName"];
                                else if ((string)reader["Type"] == "D")
                                    dataName = dataName ?? (string)reader["LogicalName"];
                            }
                        }
                        cmd.Parameters.AddWithValue("@data", dataName);
                        cmd.Parameters.AddWithValue("@mdf", destMdf);
                        cmd.Parameters.AddWithValue("@log", logName);
                        cmd.Parameters.AddWithValue("@ldf", destLdf);
                        cmd.CommandText = "RESTORE DATABASE @db FROM DISK = @file WITH FILE = @filenum, MOVE @data TO @mdf, MOVE @log TO @ldf";
                    }
                    cmd.ExecuteNonQuery();
                }
                AppGlobal.Log("Restored " + dbToRestore + " from " + backupfile);
                return true;
            }
            catch (Exception ex)
            {
                AppGlobal.Log(ex.Message, true);
            }
            return false;
        }
    }
}
