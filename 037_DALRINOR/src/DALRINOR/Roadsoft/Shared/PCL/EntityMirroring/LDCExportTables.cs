/*
 * Builds create-table scripts, bracketed table names and a combined SELECT query for the data
 * collect export tables from a list of entity sets. It also defines the bit flag columns that the
 * CRUD mechanics rely on. CreateExportTables makes one pass over the sets and then packs the three
 * results into a new instance.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{ //PCL
    /// <summary>
    /// Builds the create scripts and data queries of the data collect export tables
    /// </summary>
    public class LDCExportTables
    {
        /// <summary>
        /// These bit columns track each row's export state, and the CRUD mechanics read them by
        /// name.
        /// </summary>
        public static readonly ColumnAttribute IsNew = new ColumnAttribute("IsNew", System.Data.SqlDbType.Bit);
        public static readonly ColumnAttribute IsUpdated = new ColumnAttribute("IsUpdated", System.Data.SqlDbType.Bit);
        public static readonly ColumnAttribute IsDeleted = new ColumnAttribute("IsDeleted", System.Data.SqlDbType.Bit);
        public static readonly ColumnAttribute IsAdjusted = new ColumnAttribute("IsAdjusted", System.Data.SqlDbType.Bit);
        public LDCExportTables()
        {
        }

        public List<LDCTable> CreateTableScripts { get; protected set; }
        public string GetTablesQuery { get; protected set; }
        public List<string> TableNames { get; protected set; }


        /// <summary>
        /// When no sets are passed, the result has empty lists and an empty GetTablesQuery.
        /// </summary>
        public static LDCExportTables CreateExportTables(bool includeInExportTable = false, params IDBSet[] parameters)
        {
            List<LDCTable> ldcTables = new List<LDCTable>();
            List<string> ldcTableNamess = new List<string>();

            IEnumerable<string> roadsoftModuleLDCDataQueries;
            IntializeSqliteSchemaData(out roadsoftModuleLDCDataQueries, out ldcTables, out ldcTableNamess, includeInExportTable, parameters);

            LDCExportTables result = new LDCExportTables()
            {
                CreateTableScripts = ldcTables,
                TableNames = ldcTableNamess,
                GetTablesQuery = string.Join(Environment.NewLine, roadsoftModuleLDCDataQueries)
            };

            return result;
        }

        static private void IntializeSqliteSchemaData(out IEnumerable<string> roadsoftModuleLDCDataQueries, out List<LDCTable> ldcTables,
            out List<string> ldcTableNamess, bool includeInExportTable = false, params IDBSet[] parameters)
        {
            List<LDCTable> result = new List<LDCTable>();
            List<string> resultNames = new List<string>();

            StringBuilder entityTableData = new StringBuilder();
            foreach (IDBSet dbSet in parameters)
            {
                //write data collect ldc table
                EntityDBInitializer init = (EntityDBInitializer)dbSet.EntityInitializer;
                // The false argument leaves IsUpdated out of the exported columns.
                var columns = init.BuildExportColumnList(false); // no IsUpdated column should be exported because it is added by RS

                // DISTINCT drops duplicate rows that the select produces.
                string selectStatement = "SELECT DISTINCT " + init.BuildSqlSelectForSqlite(columns);
                TableAttribute tUpdate = init.Table;
                // Schema and name share one pair of brackets. For example, schema dbo and table
                // Road give "[dbo.Road]".
                string tableName = "[" + tUpdate.Schema + "." + tUpdate.Name + "]";

                string ts = init.CreateTableWithForeignCols(columns, "Framework", includeInExportTable: includeInExportTable);

                // Tables built here use -1 and RoadsoftModuleType.None rather than a module.
                result.Add(new LDCTable(-1, RoadsoftModuleType.None, tableName, ts));

                // Names are added in the same order as the scripts, so index i in both lists
                // refers to the same set.
                resultNames.Add(tableName);
                //Add Entity table data select query as string
                entityTableData.AppendLine(selectStatement);
            }

            ldcTables = result;
            ldcTableNamess = resultNames;
            roadsoftModuleLDCDataQueries = new List<string>() { entityTableData.ToString() };
        }
    }
}
