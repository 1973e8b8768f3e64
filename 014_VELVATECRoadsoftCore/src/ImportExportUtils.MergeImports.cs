/*
 * Merges imported rows held in session temp tables into the live tables, with every statement
 * running on the caller's SqlTransaction. ImportEntityInitializer drives one entity:
 * MergeImportTable asks BuildEntityMirrorUpdateInsertLists for column lists and hands them to
 * ExecuteMerge, which emits a T-SQL MERGE, and custom-field and settings tables follow the main
 * table. ImportCustomFields reconciles imported custom column definitions with existing ones,
 * widens the temp table, then merges by Guid, and the junction-table import depends on the live
 * IDs it writes back into the custom-field temp tables. The pavement-marking methods prepare their
 * #IMP_ temp tables and hand the rest to stored procedures.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.Core;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Runtime.InteropServices;
using static VELVATEC.Roadsoft.Shared.ImportZLK;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Runtime.CompilerServices;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class ImportExportUtils
    {
        /// <summary>
        /// Looks in INFORMATION_SCHEMA for RSUser.&lt;TatukLayerName&gt;_FEA and, when it is
        /// missing, builds it through EntityMirrorMapLayer.Load; returns true only when that load
        /// was triggered. Example: a TatukLayerName of "X" checks for table "X_FEA".
        /// </summary>
        private static bool CreateTatukTablesIfAbsent(SqlTransaction trans, RoadsoftLayerType layer)
        {
            string sql = @"IF Exists(SELECT * 
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = N'RSUser'  AND TABLE_NAME = @TableName)
BEGIN
   Select 1 As Exist
END
ELSE
BEGIN
   Select NULL As Exist
END";
            // The query yields 1 when the table exists and NULL otherwise, and the code treats a
            // DBNull.Value result as absence.
            var exist = DALUtils.Inline.GetScalar(trans, sql, "@TableName", layer.TatukLayerName + "_FEA");
            if (exist == DBNull.Value)
            {
                VELVATEC.Roadsoft.Core.EntityMirroring.EntityMirrorMapLayer.Load(layer, layer.TatukLayerName, -1);
                return true;
            }

            return false;

        }

        /// <summary>
        /// Order matters: the main table is merged first because ImportCustomFields copies live IDs
        /// from ei.TableKey by Guid, which only works once the main rows are in the target;
        /// settings are merged last and always matched on Guid.
        /// </summary>
        private static void ImportEntityInitializer(SqlTransaction trans, EntityDBInitializer ei, IDBSet dbSet, IEnumerable<CustomColumn> allExistingColumns, List<ICustomFieldHelper> dbSetsToRefresh, bool isLookup = false)
        {
            var guidColumnName = "ID";
            // Rows are matched on Guid when the entity has a column named "Guid", otherwise on ID.
            if (ei.ColumnAttributes.Values.Any(co => co.Name == "Guid"))
            {
                guidColumnName = "Guid";
            }
            MergeImportTable(trans, ei, guidColumnName, isLookup);

            if (ei.CustomFieldsInitializer != null && ei.Table.IncludeCustomFieldsTable)
            {
                ImportCustomFields(ei, dbSet, trans, allExistingColumns, dbSetsToRefresh);
            }
            if (ei.SettingsInitializer != null)
            {
                MergeImportTable(trans, (EntityDBInitializer)ei.SettingsInitializer, "Guid");
            }
        }

        /// <summary>
        /// Rewrites both key columns of the junction temp table from imported IDs to the IDs now
        /// held in the host and foreign custom-field temp tables, then merges the junction rows.
        /// ImportCustomFields must already have run for both sides, since that is where those temp
        /// custom-field IDs are replaced with live ones.
        /// </summary>
        private static void ImportMergeForeignRelationshipJunctionTables(SqlTransaction trans, IRelationshipResolver foreign)
        {
            var hostTableA = foreign.InputData.HostInitializer.Table;
            var hostTablePrimaryKeyA = foreign.InputData.HostInitializer.KeyPair.Value;
            var hostImportTableKey = TsqlLanguageService.Current.TableKey(hostTableA);
            var tempHostTableName = MakeTempImportTempTableName(hostTableA);
            var tempHostCfTempTableName = MakeTempImportTempTableName(foreign.InputData.HostInitializer.CustomFieldsInitializer.Table);

            var junctionTable = foreign.RelData.JunctionTable.Table;
            var junctionImportTableKey = TsqlLanguageService.Current.TableKey(junctionTable);
            var tempJuncTableName = MakeTempImportTempTableName(junctionTable);
            var primaryColumn = foreign.RelData.JunctionTable.PrimaryColumn;
            //update junction table primary key ids
            var sqlUpdIdFieldA = $@"UPDATE {tempJuncTableName} 
                        SET {tempJuncTableName}.{primaryColumn.Name}={tempHostCfTempTableName}.{hostTablePrimaryKeyA.Name}
                        FROM {tempJuncTableName}
                        INNER JOIN {tempHostTableName} ON {tempHostTableName}.ID={tempJuncTableName}.{primaryColumn.Name}
                        INNER JOIN {tempHostCfTempTableName} ON {tempHostTableName}.Guid={tempHostCfTempTableName}.Guid";
            // Traced: a junction row with primary column 5 joins host temp row ID 5 with Guid G,
            // then custom-field temp row G whose key holds 120, so the junction gets 120. Rows
            // with no match keep their old value because the UPDATE uses inner joins.
            DALUtils.Inline.ExecuteNonQuery(trans, sqlUpdIdFieldA);

            var foreignTableA = foreign.ForeignInitializer.Table;
            var foreignImportTableKey = TsqlLanguageService.Current.TableKey(foreignTableA);
            var tempForeignTableName = MakeTempImportTempTableName(foreignTableA);
            var foreignPrimaryKeyA = foreign.ForeignInitializer.KeyPair.Value;
            var foreignColumnA = foreign.RelData.JunctionTable.ForeignColumn;
            var cfImportTableKey = TsqlLanguageService.Current.TableKey(foreign.ForeignInitializer.CustomFieldsInitializer.Table);
            var tempForeignCfTempTableName = MakeTempImportTempTableName(foreign.ForeignInitializer.CustomFieldsInitializer.Table);
            //update junction table foreign column pk ids
            var sqlUpdForeignIdFieldSql = $@"UPDATE {tempJuncTableName} 
                        SET {tempJuncTableName}.{foreignColumnA.Name}={tempForeignCfTempTableName}.{foreignPrimaryKeyA.Name}
                        FROM {tempJuncTableName}
                        INNER JOIN {tempForeignTableName} ON {tempForeignTableName}.ID={tempJuncTableName}.{foreignColumnA.Name}
                        INNER JOIN {tempForeignCfTempTableName} ON {tempForeignTableName}.Guid={tempForeignCfTempTableName}.Guid";
            // Same remapping for the foreign side, going through the foreign temp table and its
            // custom-field temp table by Guid.
            DALUtils.Inline.ExecuteNonQuery(trans, sqlUpdForeignIdFieldSql);
            //update junction table to have entries to match with the import data

            if (foreign.RelData.JunctionTable.IsDefaultJunctionTable)
            {
                //insert into junction table if record missig

                var sqlMerge = $@"MERGE {junctionImportTableKey} as DB_data
                  USING {tempJuncTableName} as import_data
                     ON import_data.{primaryColumn.Name} = DB_data.{primaryColumn.Name} AND import_data.{foreignColumnA.Name} = DB_data.{foreignColumnA.Name}
                  WHEN NOT MATCHED THEN
                     INSERT ({primaryColumn.Name}, {foreignColumnA.Name})  
                     VALUES(import_data.{primaryColumn.Name}, import_data.{foreignColumnA.Name});";
                // The match uses both columns, so an existing pair is never inserted twice. Pairs
                // already in the target are neither updated nor deleted.
                DALUtils.Inline.ExecuteNonQuery(trans, sqlMerge);
            }
            else
            {
                // A non-default junction table is merged like a full entity, matched on Guid when
                // it has that column and on ID otherwise.
                string updateList;
                string insertSelectList;
                string insertList = "";
                var guidPkColName = "ID";
                if (foreign.RelData.JunctionTable.EntityDescriptor.ColumnAttributes.Values.Any(ca => ca.Name == "Guid"))
                {
                    guidPkColName = "Guid";
                }
                BuildEntityMirrorUpdateInsertLists((EntityDBInitializer)foreign.RelData.JunctionTable.EntityDescriptor, out updateList, out insertSelectList, out insertList);

                ExecuteMerge(trans, junctionImportTableKey, tempJuncTableName, guidPkColName, updateList, insertSelectList, insertList);
            }

        }

        /// <summary>
        /// Reads this table's imported column definitions from [#IMP_CustomFields.CustomColumn]. It
        /// stops on a name clash with a different type and adds imported-only columns to the
        /// custom-field DB set. Existing columns absent from the import are added to the temp
        /// table. It then merges every DB set column by Guid and merges some lookup tables. The DB
        /// set helper is added to dbSetsToRefresh so the caller can refresh it later.
        /// </summary>
        private static void ImportCustomFields(EntityDBInitializer ei, IDBSet dbSet, SqlTransaction trans,
            IEnumerable<CustomColumn> allExistingColumns, List<ICustomFieldHelper> dbSetsToRefresh)
        {
            //Import updates the database, but in order for all columns to appear on the table (and for the schema to be udpated if this isn't the last import of the session),
            //we need to reinitialize custom fields dbsets
            //we also need to return which sets need to be refreshed
            var custInit = (EntityDBInitializer)ei.CustomFieldsInitializer;
            var tempCustTableName = MakeTempImportTempTableName(custInit.Table);
            var existingColumnsSql = @"SELECT * FROM [#IMP_CustomFields.CustomColumn]
                           WHERE [Table] = @Table
                              AND [Schema] = @Schema";
            var existingPfColumns = DALUtils.Inline.GetDataTable(trans, existingColumnsSql,
                "@Table", ei.CustomFieldsInitializer.Table.Name, "@Schema", ei.CustomFieldsInitializer.Table.Schema);
            // Custom-field rows take the ID of the parent row with the same Guid in the live
            // table, so the parent merge must come first.
            var updateCustCfPKs = $@"UPDATE {tempCustTableName} 
                                          SET {tempCustTableName}.ID={ei.TableKey}.ID 
                                          FROM {tempCustTableName}
                                          INNER JOIN {ei.TableKey} ON {ei.TableKey}.Guid={tempCustTableName}.Guid";
            DALUtils.Inline.ExecuteNonQuery(trans, updateCustCfPKs);
            var cfd = dbSet.CustomFieldHelper.CustomFieldsDBSet;
            cfd.ReInitialize((System.Data.Common.DbTransaction)null);
            cfd.DisableInitialize = true; //keeps from automatically initializing
            dbSetsToRefresh.Add(dbSet.CustomFieldHelper);

            var importColumns = existingPfColumns.Rows.Cast<DataRow>().Select(col => ParseCustomFieldDef(col)).ToList();
            var existingColumns = allExistingColumns.Where(oldCol =>
                        custInit.Table.Name == oldCol.Table &&
                        custInit.Table.Schema == oldCol.Schema).ToList();

            //check for conflicting columns with different types
            foreach (var importCol in importColumns)
            {
                var currCol = existingColumns.FirstOrDefault(currColumn => importCol.Name == currColumn.Name);

                // A column name the target lacks is added to the DB set. DisableInitialize is
                // cleared only around the explicit ReInitialize(trans) and set again right after.
                if (currCol == null)
                {
                    dbSet.CustomFieldHelper.AddCustomField(importCol, true);
                    cfd.DisableInitialize = false;
                    dbSet.CustomFieldHelper.CustomFieldsDBSet.ReInitialize(trans);
                    cfd.DisableInitialize = true;
                }
                else if (currCol.CustomType.Guid != importCol.CustomType.Guid)
                {
                    string strCmt = "A duplicate custom field with a different data type has been found.";
                    strCmt += "Existing field '" + currCol.DisplayName + "' with type " + currCol.CustomType.Description +
                        " is incompatible with the import field '" + importCol.DisplayName + "' with type " + importCol.CustomType.Description + ".";
                    strCmt += "Please remove or edit the existing field prior to importing.";
                    MessageBox.Show(strCmt, "Incompatible Duplicate Custom Field Found");
                    throw new InvalidDataException("Incoming custom field " + currCol.DisplayName + " conflicts with existing field!");
                }
            }
            // Collects the target's existing columns that the import does not carry with the same
            // name and type.
            var newColumns = new List<CustomColumn>();

            foreach (var currColumn in existingColumns)
            {
                if (!importColumns.Any(impCc => impCc.Name == currColumn.Name && impCc.CustomType.Guid == currColumn.CustomType.Guid))
                    newColumns.Add(currColumn);
            }

            foreach (var col in newColumns)
            {
                // Adding these columns to the temp table, each with its type's default, lets the
                // merge lists below name every DB set column without failing on a column the
                // import file lacks.
                var sql = $"ALTER TABLE {tempCustTableName} ADD {TsqlLanguageService.Current.CreateColumnDefinition(col.Attribute)} DEFAULT ({col.CustomType.DefaultValue}) ";
                DALUtils.Inline.ExecuteNonQuery(trans, sql);
            }

            // ID is both updated and inserted because custom-field rows share their parent's ID.
            // managedColumns keeps ID and Guid from being listed twice.
            var updateCustCfSql = "DB_data.[ID] = import_data.[ID], ";
            var insertCustCfSelectSql = "import_data.[ID], import_data.[Guid], ";
            var insertCustCfSql = "[ID], [Guid], ";
            // Add the new custom fields to the SQL

            List<string> managedColumns = new List<string>() { "ID", "Guid" };

            // CustomColumns is read after the reinitializations above, so it also includes columns
            // added from the import.
            foreach (var cc in ((CustomFieldsDBSet)cfd).CustomColumns)
            {
                if (!managedColumns.Contains(cc.Name))
                {
                    updateCustCfSql += $"DB_data.[{cc.Name}] = import_data.[{cc.Name}], ";
                    insertCustCfSelectSql += $"import_data.[{cc.Name}], ";
                    insertCustCfSql += $"[{cc.Name}], ";
                }
            }
            try
            {
                ExecuteMerge(trans, custInit.TableKey, tempCustTableName, "Guid",
                    updateCustCfSql, insertCustCfSelectSql, insertCustCfSql);
            }
            catch (Exception ex)
            {
                // Wraps the failure with the table and column lists to make a failed merge
                // traceable.
                var newEx = new Exception($"Table: {tempCustTableName}, Update Cols: {updateCustCfSql} Insert Cols: {insertCustCfSelectSql}", ex);
                throw newEx;
            }

            // Lookup fields of the one CustomType Guid tested here get their lookup table merged,
            // keyed on ID. Columns in newColumns are skipped because the import file does not
            // carry them.
            foreach (var cc in ((CustomFieldsDBSet)cfd).CustomLookupFields.Keys)
            {
                if (!newColumns.Contains(cc) && cc.CustomType.Guid == "96D26ABC-D99C-44B1-9AFE-BB017E780058")
                {
                    var lookupTable = (EntityDBInitializer)((CustomFieldsDBSet)cfd).LookupInitializer(cc);
                    MergeImportTable(trans, lookupTable);
                }
            }

        }

        /// <summary>
        /// Builds and runs a MERGE from comma-separated lists. Trailing ", " left by the builders
        /// is trimmed first. For example, "DB_data.[A] = import_data.[A], " becomes "DB_data.[A] =
        /// import_data.[A]".
        /// </summary>
        private static void ExecuteMerge(SqlTransaction trans, string dbTableKey, string tempTableKey, string pkColumnName, 
            string updateList, string insertSelectList, string insertList, bool isLookup = false)
        {
            updateList = updateList.Trim(new[] { ',', ' ', '\n' });
            insertSelectList = insertSelectList.Trim(new[] { ',', ' ', '\n' });
            insertList = insertList.Trim(new[] { ',', ' ', '\n' });
            string enableIdentityInsert = "";
            string disableIdentityInsert = "";
            if (isLookup)
            {
                // IDENTITY_INSERT is a session setting, so running it as its own statement on the
                // same transaction's connection still applies to the MERGE. SQL Server lets only
                // one table per session have it ON, hence the OFF afterwards.
                enableIdentityInsert = $"SET IDENTITY_INSERT {dbTableKey} ON;";
                disableIdentityInsert = $"SET IDENTITY_INSERT {dbTableKey} OFF;";
                // For lookups the key value itself is inserted, so the key is prepended to both
                // insert lists.
                insertSelectList = $"{pkColumnName} ," + insertSelectList;
                insertList = $"{pkColumnName}, " + insertList;

            }
            if (updateList.Length > 0)
            {
                if (isLookup)
                {
                    DALUtils.Inline.ExecuteNonQuery(trans, enableIdentityInsert);
                }

                // Matched rows are updated and unmatched import rows inserted; target rows missing
                // from the import are left untouched. The terminating semicolon is required by SQL
                // Server for MERGE.
                var strSql = $@"
               MERGE {dbTableKey} as DB_data
               USING {tempTableKey} as import_data
               ON import_data.{pkColumnName} = DB_data.{pkColumnName}
               WHEN MATCHED THEN
                  UPDATE SET 
               {updateList}
               WHEN NOT MATCHED BY TARGET THEN
                  INSERT ({insertList}) VALUES({insertSelectList});
               ";
                DALUtils.Inline.ExecuteNonQuery(trans, strSql);
                if (isLookup)
                {
                    DALUtils.Inline.ExecuteNonQuery(trans, disableIdentityInsert);
                }
            }
            else if (insertSelectList.Length > 0)
            {
                // Reached when there are no update assignments but there are insert values. INSERT
                // without a column list needs the values to cover the target's columns in table
                // order.
                var strSql = $@"MERGE {dbTableKey} as DB_data
               USING {tempTableKey} as import_data
               ON import_data.{pkColumnName} = DB_data.{pkColumnName}
               WHEN NOT MATCHED THEN INSERT VALUES({insertSelectList});";
                DALUtils.Inline.ExecuteNonQuery(trans, strSql);
            }
            else
            {
                // Both lists empty, as for an entity whose only mapped column is its key, ends
                // here.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Merges one entity table from its temp copy, matching on guidColumnName (ID unless told
        /// otherwise). Any failure is rethrown with the table names and all three lists.
        /// </summary>
        private static void MergeImportTable(SqlTransaction trans, EntityDBInitializer ei, string guidColumnName = "ID", bool isLookup = false)
        {
            var tempTableName = MakeTempImportTempTableName(ei.Table);
            var updateList = "";
            var insertSelectList = "";
            var insertList = "";

            BuildEntityMirrorUpdateInsertLists(ei, out updateList, out insertSelectList, out insertList);

            try
            {
                ExecuteMerge(trans, ei.TableKey, tempTableName, guidColumnName, updateList, insertSelectList, insertList, isLookup);
                    
            }
            catch (Exception ex)
            {
                throw new Exception("Table Merge Failed: " + ei.TableKey + ", " + tempTableName + "." + Environment.NewLine +
                   "Update List: " + updateList + Environment.NewLine +
                   "Insert Select List: " + insertSelectList + Environment.NewLine +
                   "Insert List: " + insertList + Environment.NewLine,
                   ex);
            }
        }

        /// <summary>
        /// Builds the SET list, the import-side value list and the target column list in the same
        /// order from three sources. Those sources are entity columns, the first relationship
        /// column of host-side foreign relationships, then ForeignColumns. columnUsed keeps a
        /// column that appears in more than one source from being listed twice.
        /// </summary>
        private static void BuildEntityMirrorUpdateInsertLists(EntityDBInitializer ei, out string updateList, 
            out string insertSelectList, out string insertList)
        {
            updateList = "";
            insertSelectList = "";
            insertList = "";

            var columnUsed = new List<ColumnAttribute>();
            foreach (var cand in ei.ColumnAttributes)
            {
                var ca = cand.Value;
                // The attribute is read from the dictionary key's member, and members marked
                // ExportImportDisabled are left out of all three lists.
                var attribs = cand.Key.GetCustomAttribute<DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ExportImportDisabledAttribute>();
                if (attribs == null)
                {
                    // The entity's key column is never written; rows are paired by the column
                    // ExecuteMerge matches on.
                    if (ca.Name != ei.KeyPair.Key.Name && !columnUsed.Contains(ca))
                    {
                        updateList += $"DB_data.[{ca.Name}] = import_data.[{ca.Name}], ";
                        insertSelectList += $"import_data.[{ca.Name}], ";
                        insertList += $"[{ca.Name}], ";
                        columnUsed.Add(ca);
                    }
                }
            }

            foreach (var relRes in ei.RelationshipResolvers)
            {
                if (relRes.RelData.HasForeignColumnsInHostTable)
                {
                    // Only single-column foreign keys are handled; a composite key throws.
                    if (relRes.RelData.ForeignInitializer.IsCompositeKey)
                        throw new NotImplementedException();

                    var relCol = relRes.RelData.RelationshipColumns.First();
                    if (!columnUsed.Contains(relCol))
                    {
                        var colName = relCol.Name;
                        updateList += $"DB_data.[{colName}] = import_data.[{colName}], ";
                        insertSelectList += $"import_data.[{colName}], ";
                        insertList += $"[{colName}], ";
                        columnUsed.Add(relCol);
                    }
                }
            }
            foreach (var fc in ei.ForeignColumns.Values)
            {
                if (!columnUsed.Contains(fc))
                {
                    var colName = fc.Name;
                    updateList += $"DB_data.[{colName}] = import_data.[{colName}], ";
                    insertSelectList += $"import_data.[{colName}], ";
                    insertList += $"[{colName}], ";
                    columnUsed.Add(fc);
                }
            }

            // Space is not in this trim set, so the trailing ", " survives here; ExecuteMerge's
            // own trim removes it.
            updateList = updateList.Trim(new[] { ',', '\n' });
            insertSelectList = insertSelectList.Trim(new[] { ',', '\n' });
            insertList = insertList.Trim(new[] { ',', '\n' });
        }

        /// <summary>
        /// Drops imported filters that have a criterion whose DisplayValues start with "Manually
        /// Selected", unless they can be kept. Road and crash filters are always kept. Another
        /// layer's filter is kept only when jurisdictionMatch is true and the import's data types
        /// include a non-Map type with the same lowercased name.
        /// </summary>
        private static void ImportMapData_RemoveManuallySavedFilters(SqlTransaction trans, ExportContents contents,
            bool jurisdictionMatch)
        {
            var misMatchedFilterIds = DALUtils.Inline.GetDataTable(trans, @"SELECT f.ID, lower(z.Name) as 'DataType' FROM #IMP_Filter f
                                                INNER JOIN #IMP_FilterCriteria fc ON f.ID=fc.FilterID
                                                INNER JOIN zlkMAP_LayerDefaults z on z.ID=f.LayerType 
                                               WHERE fc.DisplayValues like 'Manually Selected%' ", null);

            foreach (DataRow r in misMatchedFilterIds.Rows)
            {
                var deleteFilter = true;
                var dataType = r["DataType"].ToString();
                // Unboxing to short only succeeds if the ID column comes back as smallint.
                var filterId = (short)r["ID"];
                // The comparison is case-sensitive, which works because the SQL lowercases the
                // layer name. A filter with several matching criteria appears in several rows, and
                // deleting it again is harmless.
                if (!dataType.Equals("road") && !dataType.Equals("crash"))
                {
                    foreach (var dataTypeStr in contents.DataTypes)
                    {
                        if (DataTypeEnumDictionary.ContainsKey(dataTypeStr) && DataTypeEnumDictionary[dataTypeStr] != ExportDataType.Map)
                        {
                            // Example: layer "sign" with data type "Sign" mapped to a non-Map type
                            // is kept when jurisdictionMatch is true and deleted when it is false.
                            if (dataType.Equals(dataTypeStr.ToLower()) && jurisdictionMatch)
                                deleteFilter = false;
                        }
                    }
                    if (deleteFilter)
                    {
                        //delete the filter on the spot and not delete on import completion
                        DALUtils.Inline.ExecuteNonQuery(trans, "DELETE FROM #IMP_FILTER_ManualRoadSegments WHERE FilterID=@FilterID", "@FilterID", filterId);
                        // Rows are deleted in this order: manual road segments and criteria that
                        // reference the filter go first, then the filter row itself.
                        DALUtils.Inline.ExecuteNonQuery(trans, "DELETE FROM #IMP_FilterCriteria WHERE FilterID=@FilterID", "@FilterID", filterId);
                        DALUtils.Inline.ExecuteNonQuery(trans, "DELETE FROM #IMP_Filter WHERE ID=@FilterID", "@FilterID", filterId);
                    }
                        
                }
            }
        }

        /// <summary>
        /// Custom fields come first through the add-on instance, then the lookup data is filled
        /// into the #IMP_ tables. NewID and IsDuplicate columns are added to five temp tables
        /// before the stored procedure runs. ALTER TABLE ADD fails if a column already exists, so
        /// this runs once per set of temp tables.
        /// </summary>
        private static void ImportPavementMarkingLinearData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh)
        {
            // Activator.CreateInstance with an assembly and type name returns an ObjectHandle,
            // which is passed on unchanged.
            var objh = Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.PavementMark.OM", "VELVATEC.Roadsoft.PavementMark.OM.LinearMarkCustomFieldsAddOn");
            ImportCustomFieldsNonEntityMirror("LMARK_LinearCustomFields", objh, trans, out dbSetsToRefresh);
            PopulatePavementMarkingLinearZLK(trans, "#IMP_", "", false);
            var sql = @"ALTER TABLE #IMP_LMARK_LinearType ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
              ALTER TABLE #IMP_LMARK_LinearSegment ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0; 
              ALTER TABLE #IMP_LMARK_DataCollect ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
              ALTER TABLE #IMP_LMARK_Project ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
              ALTER TABLE #IMP_TTK_PMarkL_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0";
            DALUtils.Inline.ExecuteNonQuery(trans, sql);
            DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_PavementMarkingLinearData", 300);
        }

        /// <summary>
        /// Creates the work-order and activity temp tables when the import did not supply them.
        /// That way the ALTER statements and the stored procedure find every table they use. The
        /// rest mirrors the linear import, but the work-order tables also get an OldID column.
        /// </summary>
        private static void ImportPavementMarkingPointData(SqlTransaction trans, out List<ICustomFieldHelper> dbSetsToRefresh, bool hasDocAttachments)
        {
            string sql;
            if (!VELVATEC.Roadsoft.Shared.SharedUtils.TempTableExists(trans, "#IMP_PMARK_WOPMark")) {
                sql = @"CREATE TABLE #IMP_PMARK_WOPMark ([WOItemID] [int] NOT NULL, 
										[PointMarkID] [int] NOT NULL, 
										[Activity] [tinyint] NOT NULL, 
										PRIMARY KEY (WOItemID, PointMarkID))";
                DALUtils.Inline.ExecuteNonQuery(trans, sql);
            }
            if (!VELVATEC.Roadsoft.Shared.SharedUtils.TempTableExists(trans, "#IMP_PMARK_WorkOrder")) {
                sql = @"CREATE TABLE #IMP_PMARK_WorkOrder ([ID] [int] NOT NULL, 
										  [Status] [smallint] NOT NULL, 
										  [woPriority] [smallint] NOT NULL, 
										  [EnteredDate] [smalldatetime] NOT NULL, 
										  [ComplDate] [smalldatetime] NOT NULL, 
										  [ShortDesc] [varchar](100) NULL, 
										  [Description] [varchar](max) NULL, 
										  [WorkAuthBy] [varchar](50) NULL, 
										  [AssignedTo] [varchar](50) NULL, 
										  [WorkerComments] [varchar](max) NULL, 
										  [UserWorkOrderID] [varchar](25) NULL, 
										  PRIMARY KEY (ID))";
                DALUtils.Inline.ExecuteNonQuery(trans, sql);
            }
            if (!VELVATEC.Roadsoft.Shared.SharedUtils.TempTableExists(trans, "#IMP_zlkPMARK_Activity")) {
                sql = "CREATE TABLE[#IMP_zlkPMARK_Activity] (Code INTEGER NOT NULL PRIMARY KEY, Description varchar(50) DEFAULT '', Abbreviation varchar(50) DEFAULT '');";
                DALUtils.Inline.ExecuteNonQuery(trans, sql);
            }
            var objh = Activator.CreateInstance(AppDomain.CurrentDomain, "VELVATEC.Roadsoft.PointPMark.OM", "VELVATEC.Roadsoft.PointPMark.OM.PointMarkCustomFieldsAddOn");
            ImportCustomFieldsNonEntityMirror("PMARK_PointCustomFields", objh, trans, out dbSetsToRefresh);

            PopulatePavementMarkingPointZLK(trans, "#IMP_", "", false);

            sql = @"ALTER TABLE #IMP_PMARK_Point ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
ALTER TABLE #IMP_TTK_PMarkP_FEA ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
ALTER TABLE #IMP_PMARK_WOPMark ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;
ALTER TABLE #IMP_PMARK_WorkOrder ADD OldID INT NULL DEFAULT 0, NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0;";

            DALUtils.Inline.ExecuteNonQuery(trans, sql);
            // Without document attachments the photo, file and feature temp tables are emptied, so
            // the procedure brings in no stored documents.
            if (!hasDocAttachments)
            {
                sql = "TRUNCATE TABLE #IMP_PMARK_PhotoStore; TRUNCATE TABLE #IMP_PMARK_FileStore; TRUNCATE TABLE #IMP_PMARK_Features;";
                DALUtils.Inline.ExecuteNonQuery(trans, sql, 300);
            }
            DALUtils.Procs.ExecuteNonQuery(trans, "IMPORT_PavementMarkingPointData", 300);
        }
    }

}
