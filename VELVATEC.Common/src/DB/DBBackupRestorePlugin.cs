using System;
using System.Windows.Forms;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    public delegate string BackupNameDelegate(SqlDBConnectionInfo dbConn);
    public delegate string DefaultBackupFilenameDelegate(SqlDBConnectionInfo dbConn);
    public delegate bool BackupVersionIsOkToRestoreDelegate(string backupDescription, IWin32Window ownerFormWindow);
    public delegate string DatabaseDescriptionDelegate(SqlDBConnectionInfo dbConn);

    /// <summary>
    /// What a program tells the database backup, restore and maintenance forms about its own databases:
    /// how backups are named and described, whether a backup may be restored, and which databases are its own.
    /// The defaults name a backup after its database and today's date and accept every database.
    /// </summary>
    public class DBBackupRestorePlugin
    {
        public virtual BackupNameDelegate BackupName => dbConn => dbConn.Database + " Database Backup";

        public virtual DefaultBackupFilenameDelegate DefaultBackupFilename =>
            dbConn => dbConn.Database + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".bak";

        public virtual BackupVersionIsOkToRestoreDelegate BackupOkToRestore => (backupDescription, ownerFormWindow) => true;

        public virtual DatabaseDescriptionDelegate DatabaseDescription => dbConn => dbConn.Database + " backup created: " + DateTime.Now;

        /// <summary>The login that owns a restored database; null leaves the owner as restored.</summary>
        public virtual string DBOwnerUserName => null;

        public virtual string DBOwnerReversableEncryptedPassword => null;

        public virtual string DefaultDatabaseName => string.Empty;

        public virtual Predicate<string> IsValidDB => databaseName => true;
    }
}
