/*
 * Builds a SQL Server script from a SQLite database. For each table listed in zlkExportTables, it
 * drops and recreates a #LDC_ temporary table and then inserts that table's rows in batches.
 * SQLite itself formats each row into a list of literal values, and text replacements turn SQLite
 * types and blob literals into SQL Server forms. Any failure gives false and an empty builder.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public static class Utils
    {
        /// <summary>
        /// The builder is always assigned, so callers can read it whether the result is true or
        /// false.
        /// </summary>
        public static bool BuildExportScriptFromSQLite(IDBConnectionProvider connectionInfo,out StringBuilder builder)
        {
            try
            {
                builder = new StringBuilder();   
                Inline.ExecuteNonQuery(connectionInfo, "PRAGMA writable_schema=ON");

                // Names in zlkExportTables are matched with LIKE, so they may be patterns. The
                // ORDER BY on DataType and OrderNumber sets the order in which tables appear in
                // the script.
                const string tableSelect = @"SELECT DISTINCT sqlite_master.name, type, sql, FilterClause FROM sqlite_master 
                                          INNER JOIN zlkExportTables ON sqlite_master.name LIKE zlkExportTables.Name 
                                       WHERE sql NOT NULL AND type=='table'
                                       ORDER BY zlkExportTables.DataType, zlkExportTables.OrderNumber";

                using (var tblTables = Inline.GetDataTable(connectionInfo, tableSelect))
                {
                    foreach (DataRow rdrTable in tblTables.Rows)
                    {
                        //build IF exists and create queries for each table withc can be reconstituted on SQL Server
                        builder.AppendLine("IF (SELECT OBJECT_ID('tempdb..[#LDC_" + rdrTable["name"] + "]')) is not null DROP TABLE [#LDC_" + rdrTable["name"] + "];");
                        builder.AppendLine("--GO");
                        // Rewrites the SQLite column types in the stored CREATE statement into SQL
                        // Server ones: GEOMETRY BLOB becomes Image, DOUBLE becomes float, and a
                        // quoted IsNew BOOL becomes IsNew BIT.
                        var createTableStatement = rdrTable["sql"].ToString().Replace("GEOMETRY BLOB", "GEOMETRY Image").Replace(
                            "CONVERT(VARBINARY(MAX), X'", "cast('' as xml).value('xs:hexBinary(xs:string(\"")
                            .Replace("', 1))", "\"))', 'varbinary(max)'))").Replace("DOUBLE", "float").Replace("\"IsNew\" BOOL", "IsNew BIT");

                        const string script = @"CREATE TABLE \[?(\#LDC_)?\""?\[?([^]\s\""]*)\""?\]*\s*\(";

                        // Example: CREATE TABLE "Sign" ( becomes CREATE TABLE [#LDC_Sign] (, with
                        // brackets, quotes and any existing #LDC_ prefix dropped from the name.
                        createTableStatement = Regex.Replace(createTableStatement, script, "CREATE TABLE [#LDC_$2] (");
                        builder.AppendLine(createTableStatement);

                        builder.AppendLine("--GO");

                        // WHERE 1=2 returns no rows, so only the column names are fetched.
                        string columnNames = "SELECT * FROM [" + rdrTable["name"] + "] WHERE 1=2";
                        var selectStatement = "SELECT ";
                        using (var tblColumns = Inline.GetDataTable(connectionInfo, columnNames))
                        {
                            // Builds one text expression per row. For columns A and B it is SELECT
                            // quote("A") || ',' || quote("B"), which SQLite evaluates to a
                            // comma-separated list of SQL literals.
                            for (int index = 0; index < tblColumns.Columns.Count; index++)
                            {
                                if (index > 0)
                                    selectStatement += " || ',";

                                string column = tblColumns.Columns[index].ColumnName;
                                if (column == "SignImage")
                                    column = string.Empty;

                                // A GEOMETRY or Image column after the first is emitted as
                                // CONVERT(VARBINARY(MAX), X'0102', 1) around its quoted blob
                                // literal, which the row loop later rewrites for SQL Server.
                                if (column == "GEOMETRY" || column == "Image")
                                {
                                    column =
                                        "CONVERT(VARBINARY(MAX), '|| quote(\"" + column + "\") ||', 1)'";
                                    selectStatement += column;
                                }
                                else
                                {
                                    if (index > 0)
                                        selectStatement += "' || ";

                                    selectStatement += "quote(\"" + column + "\")";
                                }
                            }
                            // A NULL or empty FilterClause adds nothing; otherwise it is appended
                            // as it stands after the table name.
                            selectStatement += "  FROM  \"" + rdrTable["name"]?.ToString() + "\" " +
                                               rdrTable["FilterClause"]?.ToString();
                        }
                        try
                        {
                            using (var tblValues = Inline.GetDataTable(connectionInfo, selectStatement))
                            {
                                if (tblValues.Rows.Count == 0)
                                    continue;

                                var rowData = new StringBuilder();
                                int count = 0;
                                // Quotes are stripped from four table names so that the INSERT
                                // target matches the temp table the regex created.
                                var insertCommand =
                                    string.Format("INSERT INTO [#LDC_{0}]", rdrTable["name"]).Replace(
                                        "#LDC_\"ROAD_zlk_SurfaceSubType\"", "#LDC_ROAD_zlk_SurfaceSubType").Replace(
                                        "#LDC_\"ROAD_zlk_Treatment\"", "#LDC_ROAD_zlk_Treatment").Replace(
                                        "#LDC_\"MS_Curve\"", "#LDC_MS_Curve").Replace(
                                        "#LDC_\"MS_CurveDetail\"", "#LDC_MS_CurveDetail");
                                foreach (DataRow rdrValues in tblValues.Rows)
                                {
                                    if (rowData.Length > 0)
                                    {
                                        rowData.Append(" UNION ALL ");
                                        rowData.AppendLine();
                                    }

                                    // Example blob: CONVERT(VARBINARY(MAX), X'0102', 1) becomes
                                    // cast('' as xml).value('xs:hexBinary(xs:string("0102"))',
                                    // 'varbinary(max)').
                                    string values =
                                        "SELECT " + rdrValues[0].ToString().Replace("GEOMETRY BLOB", "GEOMETRY Image").Replace(
                                            "CONVERT(VARBINARY(MAX), X'", "cast('' as xml).value('xs:hexBinary(xs:string(\"")
                                            .Replace("', 1)", "\"))', 'varbinary(max)')").Replace("DOUBLE", "float").Replace("\"IsNew\" BOOL", "IsNew BIT");

                                    rowData.Append(values);


                                    // count is checked before it is incremented, so a batch
                                    // flushes on its 101st row, or sooner once the text passes
                                    // 30000 characters. Each flush writes one INSERT followed by
                                    // its UNION ALL chain.
                                    if (count == 100 || rowData.Length > 30000)
                                    {
                                        rowData.AppendLine(";");
                                        builder.AppendLine(insertCommand);
                                        builder.AppendLine(rowData.ToString());
                                        rowData.Clear();
                                        count = 0;
                                    }
                                    else
                                    {
                                        count++;
                                    }
                                }

                                // Writes the remaining rows. A table with no rows gets no INSERT
                                // at all, only its DROP and CREATE.
                                if (rowData.Length > 0)
                                {
                                    rowData.Append(";");

                                    builder.AppendLine(insertCommand);
                                    builder.AppendLine(rowData.ToString());
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("Error populating script for Roadsoft on query: " + selectStatement, exc);
                        }
                    }
                }
            }
            catch (Exception)
            {
                builder = new StringBuilder();
                return false;
            }
            return true;
        }
    }
}
