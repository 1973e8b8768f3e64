using System;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Raises the compatibility level of one of the program's databases to the level of the server it is on.
    /// </summary>
    public class DatabaseUpgradeForm : DatabaseFormBase
    {
        public DatabaseUpgradeForm(Predicate<string> isValidDB)
            : base("Upgrade Database Compatibility", "Upgrade", isValidDB)
        {
            AddLog();
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            object level = Inline.GetScalar(ServerLogin,
                "DECLARE @level int = CAST(PARSENAME(CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)), 4) AS int) * 10; " +
                "DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@Database) + N' SET COMPATIBILITY_LEVEL = ' + CAST(@level AS nvarchar(10)); " +
                "EXEC (@sql); SELECT @level;",
                "@Database", db.Database);
            Log($"{db.Database} is now at compatibility level {level}.");
        }
    }
}
