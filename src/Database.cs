using System;

namespace VelmeVik
{
    /// <summary>
    /// A database of an instance. tempdb can never be restored over, nor master while the server
    /// runs as usual.
    /// </summary>
    public class Database
    {
        public Database(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool CanRestore => !string.Equals(Name, "tempdb", StringComparison.OrdinalIgnoreCase)
                                  && !string.Equals(Name, "master", StringComparison.OrdinalIgnoreCase);
    }
}
