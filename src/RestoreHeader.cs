/*
 * Holds the values of one backup header as properties that can each be read and written on their
 * own. Each property just returns or replaces its backing field, with no checks or conversion. The
 * numeric and date values are nullable, so a value that was never supplied stays null instead of
 * becoming zero.
 */
using System;

namespace VelmeVik
{
    /// <summary>
    /// RestoreHeader contains information from a RESTORE HEADERONLY command of SQL Server.
    /// </summary>
    public class RestoreHeader
    {
#region "Fields"
        /// <summary>
        /// Every field starts as null. Strings are stored exactly as given, with no trimming or
        /// length check.
        /// </summary>
        private string _BackupName;
        private string _BackupDescription;
        /// <summary>
        /// Codes are kept as raw Int16 values with no range check, so any short, including a
        /// negative one, is accepted.
        /// </summary>
        private Nullable<Int16> _BackupType;
        /// <summary>
        /// Null means no date was supplied, which is different from DateTime.MinValue.
        /// </summary>
        private Nullable<DateTime> _ExpirationDate;
        private Nullable<Int16> _Compressed;
        private Nullable<Int16> _Position;
        private Nullable<Int16> _DeviceType;
        private string _UserName;
        private string _ServerName;
        private string _DatabaseName;
        /// <summary>
        /// This is an Int32 while the other numeric fields are Int16, so values above 32767 fit.
        /// </summary>
        private Nullable<Int32> _DatabaseVersion;
#endregion

#region "Properties"
        public string BackupName
        {
            get { return _BackupName; }
            set { _BackupName = value; }
        }

        public string BackupDescription
        {
            get { return _BackupDescription; }
            set { _BackupDescription = value; }
        }

        public Nullable<Int16> BackupType
        {
            get { return _BackupType; }
            set { _BackupType = value; }
        }

        public Nullable<DateTime> ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }

        public Nullable<Int16> Compressed
        {
            get { return _Compressed; }
            set { _Compressed = value; }
        }

        public Nullable<Int16> Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public Nullable<Int16> DeviceType
        {
            get { return _DeviceType; }
            set { _DeviceType = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string ServerName
        {
            get { return _ServerName; }
            set { _ServerName = value; }
        }

        public string DatabaseName
        {
            get { return _DatabaseName; }
            set { _DatabaseName = value; }
        }

        /// <summary>
        /// Setting this to null clears the stored version.
        /// </summary>
        public Nullable<Int32> DatabaseVersion
        {
            get { return _DatabaseVersion; }
            set { _DatabaseVersion = value; }
        }
#endregion
    }
}
