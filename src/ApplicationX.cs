using System;
using System.IO;
using System.Reflection;

/// <summary>
/// Process-wide application state. It lives in the global namespace because the data layer, the
/// drawing code, the video player, the payment pages and the main window all use it unqualified.
/// The data folder comes from the program's settings; the version values and the password are
/// copied in from the database's VERSION_INFO row when the data model loads.
/// </summary>
public static class ApplicationX
{
    private static string _dbVersion;
    private static string _dbPatchVersion;
    private static string _uniqueInstallId;
    private static string _password;
    private static string _mode = "Production";

    /// <summary>
    /// The per-machine data folder, always ending with a separator, so callers append file and
    /// folder names directly. An empty DataFolder setting means the user's application data
    /// folder plus "BraneDor".
    /// </summary>
    public static string ApplicationCommonData
    {
        get
        {
            string folder = global::BraneDor.Properties.Settings.Default.DataFolder;
            if (String.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BraneDor");
            }
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !folder.EndsWith("\\"))
            {
                folder += Path.DirectorySeparatorChar;
            }
            return folder;
        }
    }

    /// <summary>
    /// The client information sent to the update server: program version, database version and
    /// patch, and the id of this installation.
    /// </summary>
    public static string AppInfoString
    {
        get
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return "version=" + version.ToString() +
                "&db=" + DBVersion +
                "&patch=" + DBPatchVersion +
                "&id=" + UniqueInstallId;
        }
    }

    public static string DBVersion
    {
        get { return _dbVersion; }
        set { _dbVersion = value; }
    }

    public static string DBPatchVersion
    {
        get { return _dbPatchVersion; }
        set { _dbPatchVersion = value; }
    }

    public static string UniqueInstallId
    {
        get { return _uniqueInstallId; }
        set { _uniqueInstallId = value; }
    }

    public static string Password
    {
        get { return _password; }
        set { _password = value; }
    }

    /// <summary>
    /// The Mode setting: "Production" for users, "Development" for developer builds.
    /// </summary>
    public static void SetMode(string mode)
    {
        _mode = mode;
    }

    public static bool IsDevelopment()
    {
        return String.Equals(_mode, "Development", StringComparison.OrdinalIgnoreCase);
    }
}
