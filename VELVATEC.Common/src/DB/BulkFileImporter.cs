using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;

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
    /// Imports a framework data text file into a database table, reporting its progress. A file holds one record a
    /// line (line breaks within a value are written as "&amp;Pound;", which the callers turn back), its values
    /// separated by the delimiter (a tab unless the caller names another, as the framework's own _DataFiles list and
    /// the crash files are), in the order of the table's columns, computed columns left out; a first line that names
    /// the table's columns is a header, and its values are then taken by name. An empty value is NULL (the column's
    /// default where it has one). Identity values are kept, since the framework files reference each other by ID.
    /// </summary>
    public class BulkFileImporter
    {
        /// <summary>The delimiter of the framework's data text files.</summary>
        public const string DefaultDelimiter = "\t";

        private const int BatchRows = 10000;

        public event EventHandler<BulkFileImporterEventArgs> BulkFileImporterStatusUpdated;

        /// <summary>Imports the tab-separated file into the table, within the transaction.</summary>
        public void Import(SqlTransaction transaction, string fileName, string tableName)
        {
            Import(transaction, fileName, DefaultDelimiter, tableName);
        }

        /// <summary>As the three-argument form; the flag's meaning is not known (no caller tells it), and it changes nothing.</summary>
        public void Import(SqlTransaction transaction, string fileName, string tableName, bool flag)
        {
            Import(transaction, fileName, DefaultDelimiter, tableName);
        }

        /// <summary>As the three-argument form, for a file whose values the given delimiter separates; the flag changes nothing.</summary>
        public void Import(SqlTransaction transaction, string fileName, string delimiter, string tableName, bool flag)
        {
            Import(transaction, fileName, delimiter, tableName);
        }

        private void Import(SqlTransaction transaction, string fileName, string delimiter, string tableName)
        {
            if (transaction == null)
                throw new ArgumentNullException(nameof(transaction));
            if (string.IsNullOrEmpty(delimiter))
                throw new ArgumentException("The delimiter cannot be empty.", nameof(delimiter));

            DataTable records = ReadTableColumns(transaction, tableName);
            long totalBytes = Math.Max(1, new FileInfo(fileName).Length);
            long bytesRead = 0;
            int lastPct = -1;
            int[] fieldColumns = null;

            using (var reader = new StreamReader(fileName))
            using (var bulkCopy = new SqlBulkCopy(transaction.Connection, SqlBulkCopyOptions.KeepIdentity, transaction))
            {
                bulkCopy.DestinationTableName = tableName;
                bulkCopy.BulkCopyTimeout = 0;
                foreach (DataColumn column in records.Columns)
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);

                string line;
                int lineNumber = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    bytesRead += line.Length + 2;
                    if (line.Length == 0)
                        continue;

                    string[] fields = line.Split(new[] { delimiter }, StringSplitOptions.None);
                    if (fieldColumns == null)
                    {
                        fieldColumns = HeaderColumns(fields, records);
                        if (fieldColumns != null)
                            continue;
                        fieldColumns = Enumerable.Range(0, records.Columns.Count).ToArray();
                    }

                    records.Rows.Add(ReadRecord(fields, fieldColumns, records, fileName, lineNumber));
                    if (records.Rows.Count == BatchRows)
                    {
                        bulkCopy.WriteToServer(records);
                        records.Clear();
                    }

                    int pct = (int)Math.Min(100, bytesRead * 100 / totalBytes);
                    if (pct != lastPct)
                    {
                        lastPct = pct;
                        OnStatusUpdated(pct);
                    }
                }

                if (records.Rows.Count > 0)
                    bulkCopy.WriteToServer(records);
            }
        }

        /// <summary>The table's columns that take values (computed and row-version columns left out), in order.</summary>
        private static DataTable ReadTableColumns(SqlTransaction transaction, string tableName)
        {
            var records = new DataTable(tableName);
            using (var command = new SqlCommand("SELECT TOP 0 * FROM " + tableName, transaction.Connection, transaction))
            using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
            using (DataTable schema = reader.GetSchemaTable())
            {
                foreach (DataRow column in schema.Rows)
                {
                    if (IsSet(column, "IsExpression") || IsSet(column, "IsRowVersion"))
                        continue;
                    records.Columns.Add((string)column["ColumnName"], (Type)column["DataType"]);
                }
            }

            return records;
        }

        private static bool IsSet(DataRow schemaRow, string property) =>
            schemaRow.Table.Columns.Contains(property) && schemaRow[property] is bool && (bool)schemaRow[property];

        /// <summary>The columns that a header line names, in its order; null when the line is no header.</summary>
        private static int[] HeaderColumns(string[] fields, DataTable records)
        {
            var columns = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                columns[i] = records.Columns.IndexOf(fields[i].Trim());
                if (columns[i] < 0)
                    return null;
            }

            return columns;
        }

        private static object[] ReadRecord(string[] fields, int[] fieldColumns, DataTable records, string fileName, int lineNumber)
        {
            var values = new object[records.Columns.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = DBNull.Value;

            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].Length == 0)
                    continue;
                if (i >= fieldColumns.Length)
                    throw new InvalidDataException(fileName + ", line " + lineNumber + ": " + fields.Length + " values, but " + records.TableName + " takes " + fieldColumns.Length + ".");

                DataColumn column = records.Columns[fieldColumns[i]];
                try
                {
                    values[column.Ordinal] = ToValue(fields[i], column.DataType);
                }
                catch (FormatException ex)
                {
                    throw new InvalidDataException(fileName + ", line " + lineNumber + ": '" + fields[i] + "' is no value of " + column.ColumnName + ".", ex);
                }
            }

            return values;
        }

        private static object ToValue(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(bool))
            {
                switch (text.Trim().ToLowerInvariant())
                {
                    case "1": case "-1": case "true": case "y": case "yes": return true;
                    case "0": case "false": case "n": case "no": return false;
                    default: throw new FormatException();
                }
            }
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(DateTimeOffset))
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            if (type == typeof(decimal))
                return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            if (type == typeof(byte[]))
            {
                string hex = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? text.Substring(2) : text;
                var bytes = new byte[hex.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return bytes;
            }

            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        protected void OnStatusUpdated(int pctDone)
        {
            BulkFileImporterStatusUpdated?.Invoke(this, new BulkFileImporterEventArgs(pctDone));
        }
    }
}
