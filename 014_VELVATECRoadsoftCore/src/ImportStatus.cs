namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Explicit numbers keep stored values stable. Anything but Success is an unsuccessful outcome.
    /// </summary>
    public enum ImportStatus
    {
        Unknown = 0,
        Success = 1,
        Cancelled = 2,
        RolledBack = 3,
        InvalidDataFile = 4,
        Failed = 5,
        PartialImportInvalid = 6,
        InvalidFramework = 7,
        InvalidExportVersion = 8
    }
}
