using System;
using System.Data.SqlClient;

namespace VELVATEC.Common.DB
{
    /// <summary>Progress of a bulk file import: the percentage done, or a status text (with no percentage).</summary>
    public class BulkFileImporterEventArgs : EventArgs
    {
        public BulkFileImporterEventArgs(int pctDone)
        {
            PctDone = pctDone;
        }

        public BulkFileImporterEventArgs(string status)
        {
            Status = status;
        }

        public int PctDone { get; private set; }

        public string Status { get; private set; }
    }

    /// <summary>
    /// Imports a framework data text file into a database table, reporting its progress.
    /// </summary>
    public class BulkFileImporter
    {
        public event EventHandler<BulkFileImporterEventArgs> BulkFileImporterStatusUpdated;

        /// <summary>
        /// Lost: the layout of the framework's data text files (their delimiters, header and column order) is not
        /// in this repository.
        /// </summary>
        public void Import(SqlTransaction transaction, string fileName, string tableName)
        {
            throw new NotSupportedException("BulkFileImporter.Import is lost: the layout of the framework data text files is not known.");
        }

        /// <summary>Lost, as the three-argument form: the meaning of the flag is not known either.</summary>
        public void Import(SqlTransaction transaction, string fileName, string tableName, bool flag)
        {
            Import(transaction, fileName, tableName);
        }

        /// <summary>Lost, as the three-argument form: a file whose fields the given delimiter separates.</summary>
        public void Import(SqlTransaction transaction, string fileName, string delimiter, string tableName, bool flag)
        {
            Import(transaction, fileName, tableName);
        }

        protected void OnStatusUpdated(int pctDone)
        {
            BulkFileImporterStatusUpdated?.Invoke(this, new BulkFileImporterEventArgs(pctDone));
        }
    }
}
