namespace GooglePlayGames
{
    /// <summary>
    /// The version of the Google Play Games SDK contained in the current file
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The key used by CPP to version data collection.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The key used by Unity to version data collection.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The numeric version.
        /// </summary>
        public const int VersionInt = 2336;

        /// <summary>
        /// The string version of the sdk that the plugin is compiled against.
        /// </summary>
        public const string VersionString = "0.9.20";

        /// <summary>
        /// The key used by internal systems use to identify a new release.
        /// <para/>
        /// Example: 00932 is version 0.9.32
        /// </summary>
        public const string VersionKey = "00920";

        /// <summary>
        /// The Minimum version of the GMS Core dependency the plugin was compiled against.
        /// </summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
