namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Roadsoft database helpers shared by the map program and its modules.
    /// </summary>
    public static class CoreDBUtils
    {
        /// <summary>
        /// Set by the map's /migr: switch: the framework migration runs to ForceMigrationVersion instead of the
        /// version the database expects.
        /// </summary>
        public static bool ForceMigration { get; set; }

        /// <summary>
        /// The framework version a forced migration goes to (the number after /migr:).
        /// </summary>
        public static int ForceMigrationVersion { get; set; }
    }
}
