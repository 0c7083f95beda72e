namespace VelmeVik
{
    /// <summary>
    /// The user's saved settings, as the program reads and writes them through AppGlobal.UserSettings.
    /// </summary>
    public interface IContainUserPreferences
    {
        string LastConnectedUsingWinSec { get; set; }
        string LastConnectedLogonId { get; set; }
        string LastConnectedSQLServer { get; set; }
        string AppLogFileName { get; set; }
        bool AppEnableLogging { get; set; }
        bool AppEnableDetailedLogging { get; set; }
        bool WarnIfNotSimpleDatabase { get; set; }
        byte[] LastConnectedPassword { get; set; }
    }
}
