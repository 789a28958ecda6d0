// The add-in's settings, written plainly as a class with properties (no designer file).
using System.IO;

namespace IxvoTro.Properties
{
    public sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        /// <summary>The multi-document harness mode; off in the add-in.</summary>
        public bool MultiDoc { get; set; } = false;

        /// <summary>Folder under the local application-data folder; the one AddinModule keeps tmp.cache in.</summary>
        public string AppSettingsFolder { get; set; } = Path.Combine("TorvoTor", "PerfectIt");

        public string AppSettingsLogFile { get; set; } = "PerfectIt.log";

        /// <summary>The user's style database, in AppSettingsFolder.</summary>
        public string StyleDatabaseFile { get; set; } = "PerfectItStyles.sdf";

        /// <summary>The style database that ships beside IxvoTro.dll, copied to the user's folder on first run.</summary>
        public string StyleDatabaseFileRunning { get; set; } = "PerfectItStyles.sdf";
    }
}
