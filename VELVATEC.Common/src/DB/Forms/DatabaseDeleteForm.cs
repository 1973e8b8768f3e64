using System;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Deletes one of the program's databases from the server, after the user confirms. Other users' connections to
    /// it are closed first.
    /// </summary>
    public class DatabaseDeleteForm : DatabaseFormBase
    {
        public DatabaseDeleteForm(Predicate<string> isValidDB)
            : base("Delete Database", "Delete", isValidDB)
        {
            AddLog();
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            // No is the default button, so pressing Enter on the warning keeps the database.
            if (MessageBox.Show(this, $"Delete the database {db.Database} on {db.Server}? This can't be undone.", Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions first,
            // since DROP DATABASE fails while anyone uses it. QUOTENAME brackets the name so it
            // enters the dynamic statement as one identifier.
            Inline.ExecuteNonQuery(ServerLogin,
                "DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@Database) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE ' + QUOTENAME(@Database); EXEC (@sql);",
                "@Database", db.Database);
            Log($"{db.Database} was deleted.");
            // The deleted name is cleared before the list is rebuilt, so it is not left chosen.
            DatabaseName = string.Empty;
            ListDatabases();
        }
    }
}
