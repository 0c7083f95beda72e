// Backup files of the SQL Server stand-in (see Server.cs), in a plain text format of its own:
//
//   SQL SERVER STAND-IN BACKUP
//   [set]                          one a backup set, in order: the first is FILE = 1
//   BackupName=...                 the values RESTORE HEADERONLY returns (Instance.HeaderColumns);
//   DatabaseVersion=611            Position and DeviceType follow from where the set is read
//   [file]                         one a database file of the set before it
//   LogicalName=Sales
//   PhysicalName=Sales.mdf         relative names are under the instance's data folder
//   Type=D                         D for data, L for log
//   Content=...                    what a restore writes into the file
using System.Collections.Generic;
using System.IO;

namespace SqlServerStandIn
{
    public class BackupSet
    {
        public Dictionary<string, string> Header { get; } = new Dictionary<string, string>();
        public List<Dictionary<string, string>> Files { get; } = new List<Dictionary<string, string>>();

        public string this[string key] => Header.TryGetValue(key, out string value) ? value : null;
    }

    public static class BackupFile
    {
        private const string FirstLine = "SQL SERVER STAND-IN BACKUP";

        /// <summary>
        /// The backup sets in the file; a missing file gives error 3201, one that holds no backup 3241.
        /// </summary>
        public static List<BackupSet> Read(string path)
        {
            if (!File.Exists(path))
                throw new ServerError(3201, 2, 16, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).");

            string[] lines = File.ReadAllLines(path);
            var sets = new List<BackupSet>();
            Dictionary<string, string> section = null;
            for (int i = 1; i < lines.Length && lines[0] == FirstLine; i++)
            {
                string line = lines[i].Trim();
                int equals = line.IndexOf('=');
                if (line == "[set]")
                {
                    sets.Add(new BackupSet());
                    section = sets[sets.Count - 1].Header;
                }
                else if (line == "[file]" && sets.Count > 0)
                {
                    section = new Dictionary<string, string>();
                    sets[sets.Count - 1].Files.Add(section);
                }
                else if (equals > 0 && section != null)
                {
                    section[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
            if (sets.Count == 0)
                throw new ServerError(3241, 0, 16, "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family.");
            return sets;
        }
    }
}
