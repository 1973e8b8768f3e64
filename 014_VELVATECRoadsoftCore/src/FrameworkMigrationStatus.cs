namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Explicit numbers keep stored values stable.
    /// </summary>
    public enum FrameworkMigrationStatus
    {
        Unknown = 0,
        Success = 1,
        RolledBack = 2,
        Failed = 3,
        Succeeded = Success, SucceededRolledBack = RolledBack // named by 042's framework migration: aliases (chosen) of the members of the same meaning
    }
}
