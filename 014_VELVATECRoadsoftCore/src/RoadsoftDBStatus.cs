namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Only Valid means the database is ready for use.
    /// </summary>
    public enum RoadsoftDBStatus
    {
        Valid,
        ImportInProgress,
        ImportOrMigrationFailed,
        MigrationInProgress,
        OK = Valid, FrameworkInMigration = MigrationInProgress, HadMigrationErrors = ImportOrMigrationFailed, // named by 042's framework migration: aliases (chosen) of the members of the same meaning
    }
}
