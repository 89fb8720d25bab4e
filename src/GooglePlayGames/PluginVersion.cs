namespace GooglePlayGames {
    /// <summary>
    /// This class stores information about the version of this plugin.
    /// </summary>
    public class PluginVersion {
        // The version code of this plugin.
        public const int VersionInt = 2306;

        // The version name of this plugin.
        public const string VersionString = "0.9.02";

        // The minimum version code that this plugin supports.
        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
