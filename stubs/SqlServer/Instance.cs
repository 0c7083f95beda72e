// One instance of the SQL Server stand-in (see Server.cs): its login, its data folder with the
// list of its databases (the file sysdatabases, a line a database: its name and its files, split
// by tabs), and the T-SQL it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class Instance
    {
        private const string Value = @"(@\w+|N?'(?:[^']|'')*'|\d+)";
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex SelectDatabases = new Regex(@"^SELECT\s+name\s+FROM\s+(?:master\.dbo\.)?sysdatabases(\s+ORDER\s+BY\s+name)?$", Options);
        private static readonly Regex HeaderOnly = new Regex(@"^RESTORE\s+HEADERONLY\s+FROM\s+DISK\s*=\s*" + Value + "$", Options);
        private static readonly Regex FileListOnly = new Regex(@"^RESTORE\s+FILELISTONLY\s+FROM\s+DISK\s*=\s*" + Value + @"(?:\s+WITH\s+FILE\s*=\s*" + Value + ")?$", Options);
        private static readonly Regex RestoreDatabase = new Regex(@"^RESTORE\s+DATABASE\s+(@\w+|\[[^\]]+\]|\w+)\s+FROM\s+DISK\s*=\s*" + Value + @"(?:\s+WITH\s+(.+))?$", Options);
        private static readonly Regex RestoreOption = new Regex(@"\G\s*(?:FILE\s*=\s*" + Value + @"|(REPLACE)|MOVE\s+" + Value + @"\s+TO\s+" + Value + @")\s*(?:,|$)", Options);

        /// <summary>
        /// SQL Server's RESTORE HEADERONLY returns many more columns, among them BackupSize and
        /// FirstLSN, while this stub returns only these twenty.
        /// </summary>
        private static readonly Column[] HeaderColumns =
        {
            Column.NVarCharOf("BackupName", 128), Column.NVarCharOf("BackupDescription", 255), Column.IntegerOf("BackupType", 2),
            Column.DateTimeOf("ExpirationDate"), Column.IntegerOf("Compressed", 1), Column.IntegerOf("Position", 2),
            Column.IntegerOf("DeviceType", 1), Column.NVarCharOf("UserName", 128), Column.NVarCharOf("ServerName", 128),
            Column.NVarCharOf("DatabaseName", 128), Column.IntegerOf("DatabaseVersion", 4), Column.DateTimeOf("DatabaseCreationDate"),
            Column.DateTimeOf("BackupStartDate"), Column.DateTimeOf("BackupFinishDate"), Column.IntegerOf("CompatibilityLevel", 1),
            Column.IntegerOf("SoftwareVersionMajor", 4), Column.IntegerOf("SoftwareVersionMinor", 4), Column.IntegerOf("SoftwareVersionBuild", 4),
            Column.NVarCharOf("MachineName", 128), Column.NVarCharOf("RecoveryModel", 60),
        };

        private readonly string _login;
        private readonly string _password;
        private readonly string _catalogFile;
        private readonly object _lock = new object();

        public Instance(string name, string folder, string version, string edition, int port, string dataFolder, string login, string password)
        {
            Name = name;
            Folder = folder;
            Version = version;
            Edition = edition;
            Port = port;
            _login = login;
            _password = password;
            DataFolder = Path.GetFullPath(Path.Combine(dataFolder, name));
            BackupFolder = Path.Combine(DataFolder, "Backup");
            Directory.CreateDirectory(BackupFolder);
            _catalogFile = Path.Combine(DataFolder, "sysdatabases");
            if (!File.Exists(_catalogFile))
            {
                foreach (string[] database in new[]
                {
                    new[] { "master", "master.mdf", "mastlog.ldf" }, new[] { "tempdb", "tempdb.mdf", "templog.ldf" },
                    new[] { "model", "model.mdf", "modellog.ldf" }, new[] { "msdb", "MSDBData.mdf", "MSDBLog.ldf" },
                })
                {
                    string[] files = database.Skip(1).Select(file => Path.Combine(DataFolder, file)).ToArray();
                    foreach (string file in files)
                        File.WriteAllText(file, "");
                    File.AppendAllText(_catalogFile, database[0] + "\t" + string.Join("\t", files) + Environment.NewLine);
                }
            }
        }

        public string Name { get; }
        public string Folder { get; }
        public string Version { get; }
        public string Edition { get; }
        public int Port { get; }
        public string DataFolder { get; }
        public string BackupFolder { get; }
        public string Service => Name == "MSSQLSERVER" ? Name : "MSSQL$" + Name;
        public string ServerName => Dns.GetHostName().ToUpper() + (Name == "MSSQLSERVER" ? "" : @"\" + Name);
        private int Major => int.Parse(Version.Split('.')[0]);
        /// <summary>
        /// Every version from 10 on reports this one value here, while each later SQL Server
        /// release raises it, so the version check in Restore can pass or refuse other backups than
        /// SQL Server would.
        /// </summary>
        public int DatabaseVersion => Major >= 10 ? 655 : 611;
        /// <summary>
        /// SQL Server from release 11 on also speaks TDS 7.4, while here every version from 10 on
        /// answers with 7.3.
        /// </summary>
        public uint TdsVersion => Major >= 10 ? 0x730B0003u : 0x72090002u;

        public void Listen()
        {
            // This stub listens only on loopback, while SQL Server with TCP enabled also takes
            // connections from other machines.
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    new Thread(new TdsSession(this, listener.AcceptTcpClient()).Run) { IsBackground = true }.Start();
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// This stub knows one login only, while SQL Server checks against all of its logins.
        /// </summary>
        public bool CheckLogin(string user, string password)
        {
            return string.Equals(user, _login, StringComparison.OrdinalIgnoreCase) && password == _password;
        }

        public List<ResultSet> Execute(string sql, IDictionary<string, object> parameters)
        {
            string statement = sql.Trim().TrimEnd(';').Trim();
            lock (_lock)
            {
                Match m;
                if ((m = SelectDatabases.Match(statement)).Success)
                    return ListDatabases(m.Groups[1].Success);
                if ((m = HeaderOnly.Match(statement)).Success)
                    return Restoring("RESTORE HEADERONLY", () => ListBackupSets(Text(m.Groups[1], parameters)));
                if ((m = FileListOnly.Match(statement)).Success)
                    return Restoring("RESTORE FILELISTONLY", () => ListFiles(Text(m.Groups[1], parameters), m.Groups[2].Success ? Number(m.Groups[2], parameters) : 1));
                if ((m = RestoreDatabase.Match(statement)).Success)
                    return Restoring("RESTORE DATABASE", () => Restore(m, parameters));
                // Only four statement forms are known, each alone in its batch. Any other T-SQL,
                // or several statements in one batch, fails here with 102, though SQL Server would
                // run it.
                string near = statement.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "";
                throw new ServerError(102, 1, 15, "Incorrect syntax near '" + near + "'.");
            }
        }

        private static List<ResultSet> Restoring(string statement, Func<ResultSet> run)
        {
            try
            {
                ResultSet result = run();
                return result == null ? new List<ResultSet>() : new List<ResultSet> { result };
            }
            catch (ServerError e)
            {
                throw e.Add(3013, 1, 16, statement + " is terminating abnormally.");
            }
        }

        private static object Resolve(Group token, IDictionary<string, object> parameters)
        {
            string text = token.Value;
            if (text.StartsWith("@"))
            {
                if (parameters == null || !parameters.TryGetValue(text, out object value))
                    throw new ServerError(137, 2, 15, "Must declare the scalar variable \"" + text + "\".");
                return value;
            }
            if (text.EndsWith("'"))
                return text.Substring(text.IndexOf('\'') + 1, text.Length - text.IndexOf('\'') - 2).Replace("''", "'");
            return long.Parse(text);
        }

        private static string Text(Group token, IDictionary<string, object> parameters) => Convert.ToString(Resolve(token, parameters));

        private static int Number(Group token, IDictionary<string, object> parameters) => Convert.ToInt32(Resolve(token, parameters));

        private List<string[]> Catalog()
        {
            return File.ReadAllLines(_catalogFile).Where(line => line.Length > 0).Select(line => line.Split('\t')).ToList();
        }

        private List<ResultSet> ListDatabases(bool ordered)
        {
            var result = new ResultSet(Column.NVarCharOf("name", 128));
            IEnumerable<string> names = Catalog().Select(database => database[0]);
            foreach (string name in ordered ? names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase) : names)
                result.Rows.Add(new object[] { name });
            return new List<ResultSet> { result };
        }

        private List<BackupSet> ReadBackup(string path)
        {
            return BackupFile.Read(Path.Combine(BackupFolder, path));
        }

        private BackupSet BackupSetOf(string path, int fileNumber)
        {
            List<BackupSet> sets = ReadBackup(path);
            if (fileNumber < 1 || fileNumber > sets.Count)
                throw new ServerError(4038, 1, 16, "Cannot find file ID " + fileNumber + " on device '" + Path.Combine(BackupFolder, path) + "'.");
            return sets[fileNumber - 1];
        }

        private ResultSet ListBackupSets(string path)
        {
            var result = new ResultSet(HeaderColumns);
            List<BackupSet> sets = ReadBackup(path);
            for (int i = 0; i < sets.Count; i++)
            {
                result.Rows.Add(HeaderColumns.Select(column =>
                    column.Name == "Position" ? i + 1
                    : column.Name == "DeviceType" ? 2
                    : column.Parse(sets[i][column.Name])).ToArray());
            }
            return result;
        }

        private ResultSet ListFiles(string path, int fileNumber)
        {
            var result = new ResultSet(Column.NVarCharOf("LogicalName", 128), Column.NVarCharOf("PhysicalName", 260), Column.CharOf("Type", 1),
                                       Column.NVarCharOf("FileGroupName", 128), Column.IntegerOf("FileId", 8));
            List<Dictionary<string, string>> files = BackupSetOf(path, fileNumber).Files;
            for (int i = 0; i < files.Count; i++)
                result.Rows.Add(new object[] { files[i]["LogicalName"], files[i]["PhysicalName"], files[i]["Type"], files[i]["Type"] == "D" ? "PRIMARY" : null, i + 1 });
            return result;
        }

        private ResultSet Restore(Match statement, IDictionary<string, object> parameters)
        {
            Group database = statement.Groups[1];
            string name = database.Value.StartsWith("@") ? Text(database, parameters) : database.Value.Trim('[', ']');
            string path = Text(statement.Groups[2], parameters);
            int fileNumber = 1;
            bool replace = false;
            var moves = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only FILE, REPLACE and MOVE are taken. Other WITH options that SQL Server accepts,
            // such as RECOVERY or STATS, fail here as syntax errors.
            string options = statement.Groups[3].Value;
            for (int at = 0; at < options.Length;)
            {
                Match option = RestoreOption.Match(options, at);
                if (!option.Success || option.Length == 0)
                    throw new ServerError(102, 1, 15, "Incorrect syntax near '" + options.Substring(at).Trim() + "'.");
                if (option.Groups[1].Success)
                    fileNumber = Number(option.Groups[1], parameters);
                replace |= option.Groups[2].Success;
                if (option.Groups[3].Success)
                    moves[Text(option.Groups[3], parameters)] = Text(option.Groups[4], parameters);
                at = option.Index + option.Length;
            }

            BackupSet set = BackupSetOf(path, fileNumber);
            if (int.Parse(set["DatabaseVersion"]) > DatabaseVersion)
            {
                throw new ServerError(3169, 1, 16, "The database was backed up on a server running version " + set["SoftwareVersionMajor"] + "."
                    + int.Parse(set["SoftwareVersionMinor"]).ToString("00") + "." + set["SoftwareVersionBuild"]
                    + ". That version is incompatible with this server, which is running version " + string.Join(".", Version.Split('.').Take(3))
                    + ". Either restore the database on a server that supports the backup, or use a backup that is compatible with this server.");
            }
            List<string[]> catalog = Catalog();
            string[] existing = catalog.FirstOrDefault(database => string.Equals(database[0], name, StringComparison.OrdinalIgnoreCase));
            // Any existing database of this name gives 3159 here unless REPLACE is set, while SQL
            // Server raises it only when that database's log tail is unsaved.
            if (existing != null && !replace)
            {
                throw new ServerError(3159, 1, 16, "The tail of the log for the database \"" + name + "\" has not been backed up. Use BACKUP LOG WITH NORECOVERY to backup "
                    + "the log if it contains work you do not want to lose. Use the WITH REPLACE or WITH STOPAT clause of the RESTORE statement to just overwrite the contents of the log.");
            }
            foreach (string logicalName in moves.Keys.Where(logicalName => !set.Files.Any(file => string.Equals(file["LogicalName"], logicalName, StringComparison.OrdinalIgnoreCase))))
            {
                throw new ServerError(3234, 2, 16, "Logical file '" + logicalName + "' is not part of database '" + name + "'. Use RESTORE FILELISTONLY to list the logical file names.");
            }

            var targets = new List<string>();
            foreach (Dictionary<string, string> file in set.Files)
            {
                string target = Path.GetFullPath(Path.Combine(DataFolder, moves.TryGetValue(file["LogicalName"], out string moved) ? moved : file["PhysicalName"]));
                if (!Directory.Exists(Path.GetDirectoryName(target)))
                    throw new ServerError(5133, 1, 16, "Directory lookup for the file \"" + target + "\" failed with the operating system error 3(The system cannot find the path specified.).");
                targets.Add(target);
            }
            // The files get only the backup set's Content text, or nothing. SQL Server writes
            // database pages and refuses while the database is in use.
            for (int i = 0; i < targets.Count; i++)
                File.WriteAllText(targets[i], set.Files[i].TryGetValue("Content", out string content) ? content : "");

            if (existing != null)
            {
                foreach (string old in existing.Skip(1).Where(old => !targets.Contains(old)))
                    File.Delete(old);
                catalog.Remove(existing);
            }
            catalog.Add(new[] { name }.Concat(targets).ToArray());
            File.WriteAllLines(_catalogFile, catalog.Select(database => string.Join("\t", database)));
            return null;
        }
    }
}
