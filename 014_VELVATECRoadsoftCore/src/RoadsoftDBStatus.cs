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
    }
}
