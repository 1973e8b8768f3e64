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
        InvalidExportVersion = 8,

        // The names the core menus give the outcomes above.
        Failure_RestoredFromBackup = RolledBack,
        Failure_Invalid = InvalidDataFile,
        Failure_ExportTooOldToImport = InvalidExportVersion,
        // Named by the core menus, but no file shows their values (the import never answers them yet): chosen.
        Failure_NoBackupFound = 9,
        Failure_ExportTooBigToRead = 10,
        Failure_NotExportable = 11
    }
}
