using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Applies a hotfix (a T-SQL script file from Technical Support) to one of the program's databases. The script's
    /// batches (split at lines that hold only GO) run in one transaction: all of them, or none.
    /// </summary>
    public class HotfixForm : DatabaseFormBase
    {
        /// <summary>Raised after a hotfix script was applied in full.</summary>
        public event EventHandler SuccessfulHotfixApplied;

        private readonly TextBox _FileBox = new TextBox { Dock = DockStyle.Fill };

        public HotfixForm(Predicate<string> isValidDB)
            : base("Apply Hotfix", "Apply", isValidDB)
        {
            var browse = new Button { Text = "Browse...", AutoSize = true };
            browse.Click += (sender, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = "SQL scripts (*.sql)|*.sql|All files (*.*)|*.*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _FileBox.Text = dialog.FileName;
                    }
                }
            };
            AddRow("Hotfix script:", _FileBox, browse);
            AddLog();
        }

        /// <summary>The form for the program's own database: server, login and database start from the given login.</summary>
        public HotfixForm(SqlServerConnectionInfo connectionInfo, Predicate<string> isValidDB)
            : this(isValidDB)
        {
            SetLogin(connectionInfo);
        }

        /// <summary>The batches of a script: the text between lines that hold only GO, empty ones left out.</summary>
        public static List<string> SplitBatches(string script)
        {
            var batches = new List<string>();
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0)
                {
                    batches.Add(batch);
                }
            }

            return batches;
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            List<string> batches = SplitBatches(File.ReadAllText(_FileBox.Text.Trim()));
            DALBase.ExecuteDbTransaction(transaction =>
            {
                foreach (string batch in batches)
                {
                    Inline.ExecuteNonQuery(transaction, batch, 0, null);
                }
            }, db);
            Log($"The hotfix ({batches.Count} batch(es)) was applied to {db.Database}.");
            SuccessfulHotfixApplied?.Invoke(this, EventArgs.Empty);
        }
    }
}
