/*
 * Builds, for one shape layer, the SQL text that moves its records between the central SQL Server
 * database and a SQLite field-collection copy, and then merges the collected edits back. The
 * constructor does all the work once. It produces SQLite create-table scripts and table names, one
 * combined SQL Server export query that reads rows through an ID filter, a query that copies
 * matching shapes into named layer tables, and a pre-import and import script pair. The import
 * script matches rows by Guid and rewrites temp-table IDs to central IDs before any dependent
 * table uses them. It applies updates, inserts and deletes in a fixed order, ending with the
 * host-row delete. The private builders add their text to shared query and pre-import strings
 * passed by ref, and relationship builders call each other recursively for nested child tables.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using VELVATEC.Roadsoft.Shared;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
   /// <summary>
   /// Export and import data for a single mirrored shape layer whose entity type T is described by
   /// the wrapped shape DB set. All public text is set once in the constructor and is read-only
   /// afterwards.
   /// </summary>
   public class LDCLayerExportData<T> : LDCExportTables where T : class, IMirrorableShapeEntity, new()
   {
      /// <summary>
      /// Source of the layer type, entity initializer, shape layer settings and DB context used by
      /// every builder. It must be set before InitializeData runs, which is why the constructor
      /// assigns it first.
      /// </summary>
      private readonly RoadsoftShapeDBSet<T> _DBSet;

      public LDCLayerExportData(RoadsoftShapeDBSet<T> dbSet)
      {
         _DBSet = dbSet;
         // Builds every script immediately, so construction fails on a layer whose linear
         // reference type the import does not support. It also fails on a layer that has no
         // matching module.
         InitializeData();
      }

      public string GetShapesQuery { get; private set; }
      /// <summary>
      /// Main merge script that applies LDC temp-table contents to the central tables. It expects
      /// the #LDC_ temp tables to exist and to be shaped by PreImportQuery.
      /// </summary>
      public string ImportQuery { get; private set; }
      /// <summary>
      /// ALTER TABLE statements that add working columns to the LDC temp tables. It must run before
      /// ImportQuery, which reads and writes those columns.
      /// </summary>
      public string PreImportQuery { get; private set; }

      /// <summary>
      /// Descends one level into the relationships of the foreign entity just imported, so
      /// child-of-child tables are merged inside the parent's BEGIN/END block. Reverse-column
      /// relationships are emitted before junction relationships. Each callee calls back here, so
      /// the recursion ends only when a foreign entity has no such relationships.
      /// </summary>
      private void BuildAnyAdditionalRelationshipNodes(IRelationshipResolver rel, ref string query, ref string preImportQuery)
      {
         // ToList takes a snapshot of the matching resolvers before the nested builders append
         // text.
         foreach (var relationshipResolver in rel.ForeignInitializer.RelationshipResolvers.Where(r => r.RelData.HasHostColumnsInForeignTable).ToList())
         {
            BuildReverseColumnForeignRelationshipImport(relationshipResolver, ref query, ref preImportQuery);
         }
         // A resolver that has both host columns in the foreign table and a junction table is
         // emitted by both loops.
         foreach (var relationshipResolver in rel.ForeignInitializer.RelationshipResolvers.Where(r => r.RelData.HasJunctionTable).ToList())
         {
            BuildJunctionTableForeignRelationshipImport(relationshipResolver, ref query, ref preImportQuery);
         }
      }

      private string BuildGetShapesQuery()
      {
         // The temp table name carries the layer name, and the script drops any leftover copy
         // first. That lets the query run again on the same connection without a create error.
         var foundShapes = $"{_DBSet.RoadsoftLayerType.TatukLayerName}TempShapes";

         var geoLayerTable = $"[RSUser].[{_DBSet.RoadsoftLayerType.TatukLayerName}_GEO]";
         var feaLayerTable = $"[RSUser].[{_DBSet.RoadsoftLayerType.TatukLayerName}_FEA]";
         // Only the host entity's own table drives the ID list. Child tables are not filtered
         // here.
         var tableAttr = _DBSet.EntityInitializer.Table;
         var rawName = $"[{tableAttr.Schema}].[{tableAttr.Name}]";
         // The SELECT INTO target names come from the @tatukName parameter, and a table name
         // cannot be a parameter, so that part is built as dynamic SQL. The outer #temp table
         // remains visible inside sp_executesql because SQL Server shows a caller's temp tables to
         // the inner scope. The four MIN/MAX queries give the extent. For example, shapes with
         // XMIN 10 and 4 and XMAX 20 and 30 give XMIN 4 and XMAX 30. The final INSERT copies
         // SHAPETYPE from each existing layer row named @layerName.
         return $@"
               SET NOCOUNT ON;
                     
                  DECLARE @SQL nvarchar(2000)

                  IF OBJECT_ID('tempdb..#{foundShapes}') IS NOT NULL DROP TABLE #{foundShapes}
                  Create TABLE #{foundShapes} (
                     ID int NOT NULL PRIMARY KEY,
                     IsNew bit
                  )
                  

                  if @isFiltered=0 
                     BEGIN
                        INSERT INTO #{foundShapes} (ID, IsNew)
                        SELECT ID, 0 FROM {rawName}
                     END
                  ELSE
                     BEGIN
                        INSERT INTO #{foundShapes} (ID, IsNew)
                        SELECT {rawName}.ID, 0 FROM {rawName}
                           INNER JOIN #Filter ON {rawName}.ID=#Filter.ID
                     END

                  SET @SQL='BEGIN
                  
                     SELECT DISTINCT fea.UID, fea.ID, foundShapes.IsNew
                          INTO [RSUser].[' + @tatukName + '_FEA]
                          FROM {feaLayerTable} fea
                           INNER JOIN #{foundShapes} as foundShapes ON fea.ID=foundShapes.ID
                  
                     SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, SHAPETYPE, GEOMETRY
                          INTO [RSUser].[' + @tatukName + '_GEO]
                          FROM {geoLayerTable} geo
                           INNER JOIN {feaLayerTable} fea ON geo.UID=fea.UID
                           INNER JOIN #{foundShapes} as foundShapes ON fea.ID=foundShapes.ID
                           
                  END '
                  
                  EXECUTE sp_executesql @SQL;

                  DECLARE @xmin float, @xmax float, @ymin float, @ymax float
                  SELECT @xmin = MIN(geo.XMIN) FROM {geoLayerTable} geo
                              INNER JOIN {feaLayerTable} fea ON geo.UID=fea.UID
                              INNER JOIN #{foundShapes} as point ON fea.ID=point.ID
                  SELECT @xmax = MAX(geo.XMAX) FROM {geoLayerTable} geo
                              INNER JOIN {feaLayerTable} fea ON geo.UID=fea.UID
                              INNER JOIN #{foundShapes} as point ON fea.ID=point.ID
                  SELECT @ymin = MIN(geo.YMIN) FROM {geoLayerTable} geo
                              INNER JOIN {feaLayerTable} fea ON geo.UID=fea.UID
                              INNER JOIN #{foundShapes} as point ON fea.ID=point.ID
                  SELECT @ymax = MAX(geo.YMAX) FROM {geoLayerTable} geo
                              INNER JOIN {feaLayerTable} fea ON geo.UID=fea.UID
                              INNER JOIN #{foundShapes} as point ON fea.ID=point.ID
                                          
                  
                  INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)
                  SELECT @xmin, @xmax, @ymin, @ymax, SHAPETYPE, '' + @tatukName + '' newname 
                  FROM RSUser.ttkGISLayerSQL
                  WHERE NAME = '' + @layerName + '' ";
      }

      /// <summary>
      /// Merges one foreign entity reached through a junction table. The host temp rows must
      /// already be matched to central rows by Guid, because their IDs are used to remap junction
      /// keys. The emitted steps are marking, updating and inserting the foreign rows, rewriting
      /// temp junction keys to central IDs, syncing junction rows, and deleting. Custom fields,
      /// settings and deeper relationships are then added inside the same BEGIN/END block.
      /// </summary>
      private void BuildJunctionTableForeignRelationshipImport(IRelationshipResolver rel, ref string query, ref string preImportQuery)
      {
         ISQLLanguageService sqlService = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);
         // The casts to EntityDBInitializer assume the concrete initializer type and throw
         // InvalidCastException for any other implementation.
         string hostTableTempName = ((EntityDBInitializer)rel.InputData.HostInitializer).LDCImportTempTableName();
         string sqlFullHostTableName = $"[{rel.InputData.HostInitializer.Table.Schema}].[{rel.InputData.HostInitializer.Table.Name}]";
         EntityDBInitializer entityInit = (EntityDBInitializer)rel.ForeignInitializer;
         string sqlFullFTableName = $"[{entityInit.Table.Schema}].[{entityInit.Table.Name}]";
         string foreignTableTempName = entityInit.LDCImportTempTableName();
         string tempJunctionTableName = rel.RelData.JunctionTable.Table.LDCImportTempTableName();
         string sqlFullJunctionTableName = $"[{rel.RelData.JunctionTable.Table.Schema}].[{rel.RelData.JunctionTable.Table.Name}]";
         // A SET assignment, not a join condition. It is used at the UPDATE below to overwrite the
         // temp junction's foreign column with the central foreign key value.
         var sqlJunctionToForeignMatcher = $"{tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}={sqlFullFTableName}.{entityInit.KeyPair.Value.Name}";
         query += $@"BEGIN /*Import Of Relationship Host: {sqlFullHostTableName} Foreign: {sqlFullFTableName} Junction: {sqlFullJunctionTableName}*/";
         query += $"--Update the IsNew and IsUpdated entries by what is in the roadsoft database according to the guid.";
         query += Environment.NewLine;
         // Temp rows whose Guid already exists centrally stop being inserts and become updates.
         // Only rows still flagged new are touched, so rerunning the statement leaves the flags
         // unchanged.
         query += $@"UPDATE {foreignTableTempName} SET {foreignTableTempName}.{IsNew.Name}=0, {foreignTableTempName}.{IsUpdated.Name}= 1
                        FROM {foreignTableTempName}
                           INNER JOIN {sqlFullFTableName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36)) = {sqlFullFTableName}.Guid
                        WHERE {foreignTableTempName}.{IsNew.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Update the IsDeleted entries by what is in the roadsoft database according to the guid.";
         query += Environment.NewLine;
         // Deletion cascades from the host. A foreign temp row becomes deleted when any junction
         // row links it to a host temp row flagged deleted.
         query += $@"UPDATE {foreignTableTempName} SET {foreignTableTempName}.{IsDeleted.Name}=1
                        FROM {foreignTableTempName}
                           INNER JOIN {tempJunctionTableName} ON {tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}={foreignTableTempName}.{entityInit.KeyPair.Value.Name}
                           INNER JOIN {hostTableTempName} ON {tempJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name}={hostTableTempName}.ID
                        WHERE {hostTableTempName}.{IsDeleted.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;
         // Dictionary keys are the column names. ID is removed so that central identity values are
         // never copied from or overwritten by the temp table.
         var entityColumns = new Dictionary<string, string>();
         sqlService.BuildCommaDelimetedSelectList(entityInit, false, entityColumns);
         entityColumns.Remove("ID");

         var sqlInsertColumns = "";
         foreach (KeyValuePair<string, string> pair in entityColumns) sqlInsertColumns += pair.Key + ", ";
         // Trim strips the trailing separator. For example, "A, B, " becomes "A, B".
         sqlInsertColumns = sqlInsertColumns.Trim(',', ' ') ?? "";

         var sqlUpdateSetColumns = "";
         foreach (KeyValuePair<string, string> pair in entityColumns) sqlUpdateSetColumns += $"{sqlFullFTableName}.{pair.Key}={foreignTableTempName}.{pair.Key}, ";
         sqlUpdateSetColumns = sqlUpdateSetColumns.Trim(',', ' ');

         query += "--Apply LDC updates matching on the guid.";
         query += Environment.NewLine;
         // Central rows take the temp values when their Guids match and the temp row is flagged
         // updated, including rows reflagged by the first UPDATE.
         query += $@"UPDATE {sqlFullFTableName} SET {sqlUpdateSetColumns}
                           FROM {sqlFullFTableName}
                           INNER JOIN {foreignTableTempName} ON {sqlFullFTableName}.Guid=CAST({foreignTableTempName}.Guid AS VARCHAR(36))
                        WHERE {foreignTableTempName}.IsUpdated=1";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply LDC inserts.";
         query += Environment.NewLine;
         // New rows that were also deleted in the field are skipped, so they never reach the
         // central table.
         query += $@"INSERT INTO {sqlFullFTableName} ({sqlInsertColumns})
                        SELECT {sqlInsertColumns} 
                        FROM {foreignTableTempName}
                        WHERE {foreignTableTempName}.{IsNew.Name}=1 AND {foreignTableTempName}.{IsDeleted.Name}=0";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply new Roadsoft activity IDs to the junction temp tables.";
         query += Environment.NewLine;
         // This has to run after the insert so that newly inserted foreign rows already have
         // central IDs to copy. It has to run before the foreign temp IDs are remapped, because
         // the join still compares the junction's foreign column with the old temp key.
         query += $@"UPDATE {tempJunctionTableName} SET {sqlJunctionToForeignMatcher}
                        FROM {sqlFullFTableName} 
                        INNER JOIN {foreignTableTempName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid
                        INNER JOIN {tempJunctionTableName} ON {tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}={foreignTableTempName}.{entityInit.KeyPair.Value.Name}";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply new Roadsoft Asset IDs to the junction temp tables.";
         query += Environment.NewLine;
         // The junction's host column is remapped from the LDC host ID to the central host ID.
         // Host temp IDs themselves are not changed, so this join still sees LDC values.
         query += $@"UPDATE {tempJunctionTableName} SET {tempJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name}={sqlFullHostTableName}.ID
                        FROM {sqlFullHostTableName} 
                        INNER JOIN {hostTableTempName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36))={sqlFullHostTableName}.Guid
                        INNER JOIN {tempJunctionTableName} ON {tempJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name}={hostTableTempName}.ID";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply new Roadsoft activity IDs to the activity temp tables.";
         query += Environment.NewLine;
         // After this step, foreign temp IDs and junction foreign columns hold the same central
         // IDs, which the junction INSERT and UPDATE below join on. Example: a temp row with ID 3
         // whose Guid matches central ID 812 becomes 812 in both tables.
         query += $@"UPDATE {foreignTableTempName} SET {foreignTableTempName}.ID={sqlFullFTableName}.ID
                        FROM {sqlFullFTableName} 
                        INNER JOIN {foreignTableTempName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid";
         query += Environment.NewLine;
         query += Environment.NewLine;
         var junctionTableInsertColumns = "";
         var junctionColsTemp = "";
         var junctionWhereClause = "";
         // Callers only pass resolvers that have a junction table, so IsDefaultJunctionTable
         // decides the branch. A default junction holds just the two key columns and gets no
         // UPDATE statement.
         if (!rel.RelData.HasJunctionTable || rel.RelData.JunctionTable.IsDefaultJunctionTable)
         {
            junctionTableInsertColumns = rel.RelData.JunctionTable.PrimaryColumn.Name + ", " + rel.RelData.JunctionTable.ForeignColumn.Name;
            // The foreign value is taken from the central foreign table's ID rather than the temp
            // junction column, so the inserted pair always references an existing central row.
            junctionColsTemp = tempJunctionTableName+"."+rel.RelData.JunctionTable.PrimaryColumn.Name + ", " + sqlFullFTableName + ".ID";
         }
         else
         {
            // A custom junction entity carries extra columns. Each one is inserted, and each one
            // is also assigned in the junction UPDATE.
            var junctionColumns = new Dictionary<string, string>();
            sqlService.BuildCommaDelimetedSelectList(rel.RelData.JunctionTable.EntityDescriptor, false, junctionColumns);
            junctionColumns.Remove("ID");
            foreach (KeyValuePair<string, string> pair in junctionColumns)
            {
               junctionTableInsertColumns += pair.Key + ", ";
               junctionColsTemp += tempJunctionTableName + "." + pair.Key + ", ";
               // Despite its name, this holds the comma-separated SET assignments for the junction
               // UPDATE. When it is empty, the UPDATE is not emitted.
               junctionWhereClause += $"{sqlFullJunctionTableName}.{pair.Key}={tempJunctionTableName}.{pair.Key}, ";
            }
            junctionTableInsertColumns = junctionTableInsertColumns.Trim(',', ' ') ?? "";
            junctionColsTemp = junctionColsTemp.Trim(',', ' ') ?? "";
            junctionWhereClause = junctionWhereClause.Trim(',', ' ');
         }

         // Junction rows are matched on the foreign column alone. When a central junction row
         // already has that foreign ID, the LEFT JOIN finds it and the pair is not inserted again.
         var insertWhereClause = $"{tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}={sqlFullJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}";
         var reqJunctionInsertsWereClause = $@"{sqlFullJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name} IS NULL";
         query += "--Apply Junction id pairs to the Roadsoft junction table.";
         query += Environment.NewLine;
         // The IS NULL test keeps only pairs with no central match. Foreign rows flagged deleted
         // are excluded, so a pair removed in the field is not recreated.
         query += $@"INSERT INTO {sqlFullJunctionTableName} ({junctionTableInsertColumns})
                        SELECT {junctionColsTemp} FROM {tempJunctionTableName} 
                           INNER JOIN {foreignTableTempName} ON {foreignTableTempName}.ID={tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}
                           INNER JOIN {sqlFullFTableName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid
                           LEFT JOIN {sqlFullJunctionTableName} ON {insertWhereClause} 
                        WHERE {reqJunctionInsertsWereClause} AND {foreignTableTempName}.{IsDeleted.Name}=0";
         query += Environment.NewLine;
         query += Environment.NewLine;

         if (!junctionWhereClause.IsNullOrEmpty())
         {
            query += "--Apply Junction updates to the Roadsoft junction table.";
            query += Environment.NewLine;
            // Only foreign rows that were updated and not deleted change the extra columns of
            // their existing junction rows.
            query += $@"UPDATE {sqlFullJunctionTableName} SET {junctionWhereClause}
                        FROM {tempJunctionTableName}
                           INNER JOIN {foreignTableTempName} ON {foreignTableTempName}.ID={tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}
                           INNER JOIN {sqlFullFTableName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid
                           INNER JOIN {sqlFullJunctionTableName} ON {insertWhereClause} 
                        WHERE {foreignTableTempName}.{IsDeleted.Name}=0 AND {foreignTableTempName}.{IsUpdated.Name}=1";
            query += Environment.NewLine;
            query += Environment.NewLine;
         }

         query += "--Delete from existing junction tables where IsDeleted.";
         query += Environment.NewLine;
         // The junction row is found through the central host, its temp copy and the temp
         // junction. It is deleted only when the linked foreign temp row is flagged deleted and
         // its Guid has no row in the central foreign table.
         query += $@"DELETE {sqlFullJunctionTableName} FROM {sqlFullJunctionTableName} 
                        INNER JOIN {sqlFullHostTableName} ON {sqlFullHostTableName}.ID={sqlFullJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name}
                        INNER JOIN {hostTableTempName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36))={sqlFullHostTableName}.Guid
                        INNER JOIN {tempJunctionTableName} ON {tempJunctionTableName}.{rel.RelData.JunctionTable.PrimaryColumn.Name}={hostTableTempName}.ID
                        INNER JOIN {foreignTableTempName} ON {foreignTableTempName}.ID={tempJunctionTableName}.{rel.RelData.JunctionTable.ForeignColumn.Name}
                        LEFT JOIN {sqlFullFTableName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid
                     WHERE {foreignTableTempName}.{IsDeleted.Name}=1 AND {sqlFullFTableName}.ID IS NULL";
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Delete from existing tables where IsDeleted.";
         query += Environment.NewLine;
         // Foreign rows are deleted last within the block, after every statement above has used
         // them to resolve keys.
         query += $@"DELETE {sqlFullFTableName} FROM {sqlFullFTableName} 
                        INNER JOIN {foreignTableTempName} ON CAST({foreignTableTempName}.Guid AS VARCHAR(36))={sqlFullFTableName}.Guid
                     WHERE {foreignTableTempName}.{IsDeleted.Name}=1 ";
         query += Environment.NewLine;
         query += Environment.NewLine;

         // The custom-field column list comes from the DB set registered for this foreign entity,
         // not from the host layer's own set.
         if (entityInit.CustomFieldsInitializer != null && entityInit.Table.IncludeCustomFieldsTable)
         {
            var customFieldsInit = (EntityDBInitializer)entityInit.CustomFieldsInitializer;
            var columns = _DBSet.DBContext.GetDBSet(entityInit).CustomFieldHelper.CustomFieldsDBSet.CustomColumns;
            query += IncludeCustomFieldImport(entityInit, customFieldsInit, columns, ref preImportQuery);
         }

         if (entityInit.SettingsInitializer != null)
         {
            // Settings rows for the foreign entity are merged by Guid, in the same way as the
            // host's settings.
            query += IncludeSettingsTableImport((EntityDBInitializer)entityInit.SettingsInitializer);
         }

         // ReSharper disable once PossibleMultipleEnumeration
         BuildAnyAdditionalRelationshipNodes(rel, ref query, ref preImportQuery);

         // Closes the block opened by the comment header at the start of this method, so nested
         // relationship blocks end up properly bracketed.
         query += "END";
         query += Environment.NewLine;
         query += Environment.NewLine;
      }

      /// <summary>
      /// Merges a child table that stores the host key in one of its own columns. The child temp
      /// rows first get the central key in that column, and then central rows are updated and
      /// deleted. Temp rows with no parent are dropped, and the remaining new rows are inserted.
      /// This ordering matters because the insert's EXISTS checks read the rewritten key column.
      /// </summary>
      private void BuildReverseColumnForeignRelationshipImport(IRelationshipResolver rel, ref string query, ref string preImportQuery)
      {
         ISQLLanguageService sqlService = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);
         // Only the first relationship column is used, so composite relationships are matched on
         // that column alone.
         string relationshipColumn = rel.RelData.RelationshipColumns.First().Name;
         string theirRelationshipMatcher = rel.InputData.HostInitializer.KeyPair.Value.Name;
         string theirTableKey = sqlService.TableKey(rel.InputData.HostInitializer.Table);
         string theirTempTableKey = rel.InputData.HostInitializer.Table.LDCImportTempTableName();
         string ourTableKey = sqlService.TableKey(rel.ForeignInitializer.Table);
         string ourTempTableKey = rel.ForeignInitializer.Table.LDCImportTempTableName();
         // The host is expected to have a custom-fields initializer, because its temp table links
         // child rows to their parent Guid.
         string theirCustomColumnsTempTableKey = ((EntityDBInitializer)rel.InputData.HostInitializer.CustomFieldsInitializer).LDCImportTempTableName();
         query += "BEGIN /*Import Of " + theirTableKey + " */";
         query += "--Apply new Roadsoft activity IDs to the additional column reverse temp tables.";
         query += Environment.NewLine;
         // Child rows store the custom-fields temp ID of their parent. The join goes custom temp
         // row, then host temp row by Guid, then central host by Guid, and writes the central host
         // key into the child.
         query += $@"UPDATE {ourTempTableKey} SET {ourTempTableKey}.{relationshipColumn}={theirTableKey}.{theirRelationshipMatcher}
                        FROM {theirTableKey} 
                        INNER JOIN {theirTempTableKey} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                        INNER JOIN {theirCustomColumnsTempTableKey} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))=CAST({theirCustomColumnsTempTableKey}.Guid AS VARCHAR(36))
                        INNER JOIN {ourTempTableKey} ON {ourTempTableKey}.{relationshipColumn}={theirCustomColumnsTempTableKey}.ID";
         query += Environment.NewLine;
         query += Environment.NewLine;

         var entityColumns = new Dictionary<string, string>();
         sqlService.BuildCommaDelimetedSelectList(rel.ForeignInitializer, false, entityColumns);
         // ID is left out, so central child rows keep their own identity values on both update and
         // insert.
         entityColumns.Remove("ID");
         var sqlUpdateSetColumns = "";
         foreach (KeyValuePair<string, string> pair in entityColumns)
            sqlUpdateSetColumns += $"{ourTableKey}.{pair.Key}={ourTempTableKey}.{pair.Key}, ";
         sqlUpdateSetColumns = sqlUpdateSetColumns.Trim(',', ' ');
         var sqlInsertJoinCols = "";
         var sqlInsertCols = "";
         foreach (KeyValuePair<string, string> pair in entityColumns)
         {
            sqlInsertJoinCols += $"[{pair.Key}], ";
            sqlInsertCols += $"{ourTempTableKey}.[{pair.Key}], ";
         }
         sqlInsertCols = sqlInsertCols.Trim(',', ' ');
         sqlInsertJoinCols = sqlInsertJoinCols.Trim(',', ' ') ?? "";

         var query2 = "";

         query += "--Apply LDC updates matching on the updated ID";
         query += Environment.NewLine;
         // Deleted rows are excluded here even when flagged updated, because the DELETE below
         // removes them anyway.
         query2 = $@"UPDATE {ourTableKey} SET {sqlUpdateSetColumns}
                           FROM {ourTableKey}
                           INNER JOIN {ourTempTableKey} ON CAST({ourTempTableKey}.Guid AS VARCHAR(36))={ourTableKey}.Guid
                           WHERE {ourTempTableKey}.IsUpdated=1 AND {ourTempTableKey}.{IsDeleted.Name}=0";
         query += query2;
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Delete from existing tables where IsDeleted.";
         query += Environment.NewLine;
         query2 = $@"DELETE {ourTableKey} FROM {ourTableKey} 
                        INNER JOIN {ourTempTableKey} ON CAST({ourTempTableKey}.Guid AS VARCHAR(36))={ourTableKey}.Guid
                     WHERE {ourTempTableKey}.{IsDeleted.Name}=1";
         query += query2;
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Delete potentially orphaned leafs from temp table that doesn't have an IsDeleted, but the parent does and was culled out.";
         query += Environment.NewLine;
         // After the earlier DELETE, the temp parent table can lack rows that children still point
         // to. Those child temp rows are removed so that the insert below cannot add rows without
         // a parent.
         query2 = $@"DELETE {ourTempTableKey} FROM {ourTempTableKey} 
                        LEFT OUTER JOIN {theirTempTableKey} ON {theirTempTableKey}.{theirRelationshipMatcher}={ourTempTableKey}.{relationshipColumn}
                     WHERE {theirTempTableKey}.{theirRelationshipMatcher} IS NULL";
         query += query2;
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Apply LDC inserts.";
         query += Environment.NewLine;
         // DISTINCT together with the Guid IS NULL check keeps reruns and duplicated temp rows
         // from inserting the same child twice. The EXISTS clauses compare the parent key held in
         // the temp child row against the central and temp parent tables.
         query2 = $@"INSERT INTO {ourTableKey} ({sqlInsertJoinCols})
                        SELECT DISTINCT {sqlInsertCols} 
                        FROM {ourTempTableKey}
                        LEFT JOIN {ourTableKey} ON {ourTableKey}.Guid=CAST({ourTempTableKey}.Guid AS VARCHAR(36))
                        WHERE {ourTempTableKey}.{IsNew.Name}=1 
                           AND {ourTempTableKey}.{IsDeleted.Name}=0
                           AND {ourTableKey}.Guid IS NULL
                           AND (EXISTS(SELECT 1 FROM {theirTableKey} WHERE {theirTableKey}.{theirRelationshipMatcher} = {ourTempTableKey}.{relationshipColumn}) 
                                 OR EXISTS(SELECT 1 FROM {theirTempTableKey} WHERE {theirTempTableKey}.{theirRelationshipMatcher} = {ourTempTableKey}.{relationshipColumn}))";
         // The insert also needs the parent key to exist centrally or in the parent temp table.
         query += query2;
         query += Environment.NewLine;
         query += Environment.NewLine;

         // ReSharper disable once PossibleMultipleEnumeration
         BuildAnyAdditionalRelationshipNodes(rel, ref query, ref preImportQuery);

         query += "END";
         query += Environment.NewLine;
         query += Environment.NewLine;

      }

      /// <summary>
      /// Merges the custom-fields table for an entity whose custom rows share the host's central
      /// ID. Every custom column found at run time is added to the temp table through preImport, so
      /// the copy statements can list it even if the field file lacks it. The returned text holds a
      /// delete, an insert and, when there are columns, an update.
      /// </summary>
      private string IncludeCustomFieldImport(EntityDBInitializer hostInitializer, EntityDBInitializer custInit, IEnumerable<ICustomColumn> customColumns, ref string preImport)
      {
         string text = "";

         var sqlService = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);
         string theirTempTableKey = hostInitializer.LDCImportTempTableName();
         string theirIDMatcher = sqlService.TableKey(hostInitializer.Table);
         var ourTableKey = $"[{custInit.Table.Schema}].[{custInit.Table.Name}]";
         string ourTempTableKey = custInit.LDCImportTempTableName() ?? "";
         var columns = new Dictionary<string, string>();
         sqlService.BuildCommaDelimetedSelectList(custInit, false, columns);
         // ID is removed because the insert supplies the central host ID explicitly as its last
         // column.
         columns.Remove("ID");
         foreach (var customColumn in customColumns)
         {
            // The value is never read here; only the keys become column names. Dictionary.Add
            // throws if a custom column has the same name as a built-in column.
            columns.Add(customColumn.Attribute.Name, customColumn.DisplayValue);
            var sqlAddColDef = sqlService.CreateColumnDefinition(customColumn.Attribute, null);
            // The tempdb.sys.columns check makes the ALTER run only once per column, even when the
            // same custom table is reached twice.
            var alterQuery = $@"IF NOT EXISTS(select 1 FROM tempdb.sys.columns c  where c.object_id = OBJECT_ID('tempdb..{ourTempTableKey}') AND c.Name = '{customColumn.Attribute.Name}')
                              BEGIN
                                 ALTER TABLE {ourTempTableKey} ADD {sqlAddColDef} DEFAULT ({customColumn.CustomType.DefaultValue}); {Environment.NewLine}
                              END";
            preImport += alterQuery + Environment.NewLine;
         }

         string createNewCols = "", createUpdateCols = "";
         foreach (KeyValuePair<string, string> pair in columns)
            createNewCols += $"[{pair.Key}], ";

         foreach (KeyValuePair<string, string> pair in columns)
            createUpdateCols += $"{ourTempTableKey}.[{pair.Key}], ";

         var updateString = "";
         foreach (KeyValuePair<string, string> pair in columns)
            updateString += $"{ourTableKey}.[{pair.Key}]={ourTempTableKey}.[{pair.Key}], ";
         updateString = updateString.Trim(',', ' ');

         text += "--Delete from existing tables where guid IsDeleted.";
         text += Environment.NewLine;
         // Custom rows are removed by the central ID of hosts flagged deleted. The host rows still
         // exist at this point, because the host delete runs at the very end of the import.
         text += $@"DELETE {ourTableKey} FROM {ourTableKey} 
                           INNER JOIN {theirIDMatcher} ON {theirIDMatcher}.ID={ourTableKey}.ID
                           INNER JOIN {theirTempTableKey} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))={theirIDMatcher}.Guid
                        WHERE {theirTempTableKey}.{IsDeleted.Name}=1";
         text += Environment.NewLine;
         text += Environment.NewLine;
         text += "--Apply LDC custom field inserts.";
         text += Environment.NewLine;
         // A row is inserted when the central host has no custom row yet, even if the host is not
         // new. Custom rows for hosts added before custom fields existed get filled in this way.
         text += $@"INSERT INTO {ourTableKey} ({createNewCols} ID)
                        SELECT {createUpdateCols} {theirIDMatcher}.ID
                        FROM {ourTempTableKey}
                           INNER JOIN {theirTempTableKey} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))=CAST({ourTempTableKey}.Guid AS VARCHAR(36))
                           INNER JOIN {theirIDMatcher} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))={theirIDMatcher}.Guid
                           LEFT JOIN {ourTableKey} ON {ourTableKey}.ID={theirIDMatcher}.ID
                        WHERE {ourTableKey}.ID IS NULL 
                           OR ({theirTempTableKey}.{IsNew.Name}=1 
                              AND {theirTempTableKey}.{IsDeleted.Name}=0)";
         text += Environment.NewLine;
         text += Environment.NewLine;

         // When the custom table has no columns besides ID, no UPDATE is emitted, since SET cannot
         // be empty.
         if (!updateString.IsNullOrEmpty())
         {
            text += "--Update existing items in the custom table.";
            text += Environment.NewLine;
            // The custom temp row is matched to the host temp row by temp ID here, whereas the
            // insert matches it by Guid.
            text += $@"UPDATE {ourTableKey} SET {updateString}
                        FROM {ourTableKey} 
                        INNER JOIN {theirIDMatcher} ON {theirIDMatcher}.ID={ourTableKey}.ID
                        INNER JOIN {theirTempTableKey} ON CAST({theirTempTableKey}.Guid AS VARCHAR(36))={theirIDMatcher}.Guid
                        INNER JOIN {ourTempTableKey} ON {theirTempTableKey}.ID={ourTempTableKey}.ID
                      WHERE {theirTempTableKey}.IsUpdated=1 ";
            text += Environment.NewLine;
            text += Environment.NewLine;
         }

         return text;
      }

      /// <summary>
      /// Merges the link-reference rows for a segment layer, all of which are scoped to this
      /// layer's type ID in a shared reference table. The asset column in the temp table first
      /// holds the LDC host ID and is rewritten to the central host ID. The rows are then reflagged
      /// and updated, inserted or deleted by asset and layer type.
      /// </summary>
      private string IncludeLineReferenceImport(string query, RoadsoftShapeDBSet<T> dbSet)
      {
         ISQLLanguageService sqlService = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);
         string theirTableKey = sqlService.TableKey(dbSet.EntityInitializer.Table);
         string theirTempTableKey = ((EntityDBInitializer)dbSet.EntityInitializer).LDCImportTempTableName();
         // The reference table is shared by all layers, so every statement below filters on this
         // layer's type ID.
         EntityDBInitializer ourInit = (EntityDBInitializer)SharedDAL.OM.Network.LineSingleLinkReference.EntityInitializer;
         string ourTableKey = sqlService.TableKey(ourInit.Table);
         string ourTempTableKey = ourInit.LDCImportTempTableName();
         // First throws InvalidOperationException if the reference entity has no AssetID or
         // LayerTypeID column attribute.
         var theirAssetColumnName = ourInit.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
         var theirLayerColumnName = ourInit.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;
         query += "--Update the temp table assetID by joining on the guid between the temp and roadsoft asset table.";
         query += Environment.NewLine;
         // Remaps temp AssetID to central ID through the Guid of the host temp row. Example: LDC
         // asset 5 whose Guid maps to central ID 1200 becomes 1200. Rows whose host has no central
         // match keep their LDC value.
         query += $@"UPDATE {ourTempTableKey} SET {ourTempTableKey}.{theirAssetColumnName}={theirTableKey}.ID 
                        FROM {ourTempTableKey} 
                        INNER JOIN {theirTempTableKey} ON {theirTempTableKey}.ID={ourTempTableKey}.{theirAssetColumnName} AND
                           {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}
                        INNER JOIN {theirTableKey} ON {theirTableKey}.Guid=CAST({theirTempTableKey}.Guid AS VARCHAR(36))";
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Update the IsNew and IsUpdated entries by what is in the roadsoft database according to the guid.";
         query += Environment.NewLine;
         // A reference whose central asset already has a reference for this layer is treated as an
         // update rather than an insert.
         query += $@"UPDATE {ourTempTableKey} SET {ourTempTableKey}.{IsNew.Name}=0, {ourTempTableKey}.{IsUpdated.Name}= 1
                     FROM {ourTempTableKey}
                        INNER JOIN {theirTableKey} ON {ourTempTableKey}.{theirAssetColumnName}={theirTableKey}.ID
                        INNER JOIN {ourTableKey} ON {ourTableKey}.{theirAssetColumnName}={theirTableKey}.ID AND 
                           {ourTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}
                     WHERE {ourTempTableKey}.{IsNew.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;

         var junctionColumns = new Dictionary<string, string>();
         sqlService.BuildCommaDelimetedSelectList(ourInit, false, junctionColumns);
         junctionColumns.Remove("ID");
         var sqlSelectCols = "";
         foreach (KeyValuePair<string, string> pair in junctionColumns)
            sqlSelectCols += pair.Key + ", ";
         sqlSelectCols = sqlSelectCols.Trim(',', ' ') ?? "";
         var sqlUpdateCols = "";
         foreach (KeyValuePair<string, string> pair in junctionColumns)
            sqlUpdateCols += $"{ourTableKey}.{pair.Key}={ourTempTableKey}.{pair.Key}, ";
         sqlUpdateCols = sqlUpdateCols.Trim(',', ' ');

         query += "--Apply the is updated against the roadsoft database.";
         query += Environment.NewLine;
         // Reference rows are matched on asset and layer type, not on ID, so each asset has at
         // most one matching reference per layer for these statements.
         query += $@"UPDATE {ourTableKey} SET {sqlUpdateCols} 
                     FROM {ourTableKey}
                        INNER JOIN {ourTempTableKey} ON {ourTableKey}.{theirAssetColumnName}={ourTempTableKey}.{theirAssetColumnName} AND 
                           {ourTableKey}.{theirLayerColumnName}={ourTempTableKey}.{theirLayerColumnName}
                     WHERE {ourTempTableKey}.{IsUpdated.Name}=1 
                        AND {ourTempTableKey}.{IsDeleted.Name}=0 AND {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply the is new against the roadsoft database.";
         query += Environment.NewLine;
         query += $@"INSERT INTO {ourTableKey} ({sqlSelectCols}) 
                     SELECT {sqlSelectCols} 
                     FROM {ourTempTableKey}
                     WHERE {ourTempTableKey}.{IsNew.Name}=1 AND {ourTempTableKey}.{IsDeleted.Name}=0 AND
                        {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply the is deleted against the roadsoft database.";
         query += Environment.NewLine;
         // Deletion matches on the asset and layer columns. It depends on the AssetID remap above,
         // because a value left unmapped can point at a different central asset.
         query += $@"DELETE {ourTableKey} FROM {ourTableKey} 
                        INNER JOIN {ourTempTableKey} ON {ourTableKey}.{theirAssetColumnName}={ourTempTableKey}.{theirAssetColumnName} AND 
                           {ourTableKey}.{theirLayerColumnName}={ourTempTableKey}.{theirLayerColumnName}
                     WHERE {ourTempTableKey}.{IsDeleted.Name}=1 AND {ourTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;

         return query;
      }

      /// <summary>
      /// Does the same merge as the line-reference builder, applied to the point-reference table
      /// for point layers.
      /// </summary>
      private string IncludePointReferenceImport(string query, RoadsoftShapeDBSet<T> dbSet)
      {
         ISQLLanguageService sqlService = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);
         string theirTableKey = sqlService.TableKey(dbSet.EntityInitializer.Table);
         string theirTempTableKey = ((EntityDBInitializer)dbSet.EntityInitializer).LDCImportTempTableName();
         // Point references live in their own shared table, and that table is also filtered by
         // this layer's type ID throughout.
         EntityDBInitializer ourInit = (EntityDBInitializer)SharedDAL.OM.Network.PointReference.EntityInitializer;
         string ourTableKey = sqlService.TableKey(ourInit.Table);
         string ourTempTableKey = ourInit.LDCImportTempTableName();
         var theirAssetColumnName = ourInit.ColumnAttributes.First(pi => pi.Key.Name == "AssetID").Value.Name;
         var theirLayerColumnName = ourInit.ColumnAttributes.First(pi => pi.Key.Name == "LayerTypeID").Value.Name;
         query += "--Update the temp table assetID by joining on the guid between the temp and roadsoft asset table.";
         query += Environment.NewLine;
         // Remaps LDC asset IDs to central IDs by Guid. It has to run first, because every later
         // statement joins central rows on the remapped asset column.
         query += $@"UPDATE {ourTempTableKey} SET {ourTempTableKey}.{theirAssetColumnName}={theirTableKey}.ID 
                        FROM {ourTempTableKey} 
                           INNER JOIN {theirTempTableKey} ON {theirTempTableKey}.ID={ourTempTableKey}.{theirAssetColumnName} AND 
                              {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}
                           INNER JOIN {theirTableKey} ON {theirTableKey}.Guid=CAST({theirTempTableKey}.Guid AS VARCHAR(36))";
         query += Environment.NewLine;
         query += Environment.NewLine;


         query += "--Update the IsNew and IsUpdated entries by what is in the roadsoft database according to the guid.";
         query += Environment.NewLine;
         // Reflags temp references as updates when the central asset already has a point reference
         // for this layer.
         query += $@"UPDATE {ourTempTableKey} SET {ourTempTableKey}.{IsNew.Name}=0, 
                        {ourTempTableKey}.{IsUpdated.Name}= 1
                     FROM {ourTempTableKey}
                        INNER JOIN {theirTableKey} ON {ourTempTableKey}.{theirAssetColumnName}={theirTableKey}.ID
                        INNER JOIN {ourTableKey} ON {ourTableKey}.{theirAssetColumnName}={theirTableKey}.ID AND 
                           {ourTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}
                     WHERE {ourTempTableKey}.{IsNew.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;

         var junctionColumns = new Dictionary<string, string>();
         sqlService.BuildCommaDelimetedSelectList(ourInit, false, junctionColumns);
         junctionColumns.Remove("ID");
         var sqlSelectCols = "";
         foreach (KeyValuePair<string, string> pair in junctionColumns)
            sqlSelectCols += pair.Key + ", ";
         sqlSelectCols = sqlSelectCols.Trim(',', ' ') ?? "";
         var sqlUpdateCols = "";
         foreach (KeyValuePair<string, string> pair in junctionColumns)
            sqlUpdateCols += $"{ourTableKey}.{pair.Key}={ourTempTableKey}.{pair.Key}, ";
         sqlUpdateCols = sqlUpdateCols.Trim(',', ' ');

         query += "--Apply the is updated against the roadsoft database.";
         query += Environment.NewLine;
         // Only non-deleted rows of this layer flagged updated overwrite the matching central
         // reference.
         query += $@"UPDATE {ourTableKey} SET {sqlUpdateCols} 
                     FROM {ourTableKey}
                        INNER JOIN {ourTempTableKey} ON {ourTableKey}.{theirAssetColumnName}={ourTempTableKey}.{theirAssetColumnName} AND 
                           {ourTableKey}.{theirLayerColumnName}={ourTempTableKey}.{theirLayerColumnName}
                     WHERE {ourTempTableKey}.{IsUpdated.Name}=1 
                        AND {ourTempTableKey}.{IsDeleted.Name}=0 AND {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply the is new against the roadsoft database.";
         query += Environment.NewLine;
         // Inserts every new, non-deleted temp reference of this layer without checking for an
         // existing central row. The reflagging above is what keeps existing assets out of this
         // insert.
         query += $@"INSERT INTO {ourTableKey} ({sqlSelectCols}) 
                     SELECT {sqlSelectCols} 
                     FROM {ourTempTableKey}
                     WHERE {ourTempTableKey}.{IsNew.Name}=1 AND {ourTempTableKey}.{IsDeleted.Name}=0 AND
                        {ourTempTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply the is deleted against the roadsoft database.";
         query += Environment.NewLine;
         // The layer filter is on the central row, so references of other layers that share an
         // asset ID are kept.
         query += $@"DELETE {ourTableKey} FROM {ourTableKey} 
                        INNER JOIN {ourTempTableKey} ON {ourTableKey}.{theirAssetColumnName}={ourTempTableKey}.{theirAssetColumnName} AND 
                           {ourTableKey}.{theirLayerColumnName}={ourTempTableKey}.{theirLayerColumnName}
                     WHERE {ourTempTableKey}.{IsDeleted.Name}=1 AND {ourTableKey}.{theirLayerColumnName}={_DBSet.RoadsoftLayerType.ID}";
         query += Environment.NewLine;
         query += Environment.NewLine;

         return query;
      }

      /// <summary>
      /// Merges an entity's settings table by Guid: it deletes first, then inserts new rows, then
      /// updates changed rows.
      /// </summary>
      private string IncludeSettingsTableImport(EntityDBInitializer settingsInit)
      {
         string query = "";
         string ourTableKey = $"[{settingsInit.Table.Schema}].[{settingsInit.Table.Name}]";
         string ourTempTableKey = settingsInit.LDCImportTempTableName();
         string sqlInsertCols = "", sqlUpdateCols = "";
         var columns = new Dictionary<string, string>();
         SQLLanguageService.GetImplementation(SqlImplementation.SqlServer).BuildCommaDelimetedSelectList(settingsInit, false, columns);
         columns.Remove("ID");
         foreach (KeyValuePair<string, string> pair in columns)
            sqlInsertCols += $"[{pair.Key}], ";
         // Brackets around the names let column names that are reserved words pass through both
         // the INSERT list and the SELECT list.
         sqlInsertCols = sqlInsertCols.Trim(',', ' ') ?? "";
         foreach (KeyValuePair<string, string> pair in columns)
            sqlUpdateCols += $"{ourTableKey}.[{pair.Key}]={ourTempTableKey}.[{pair.Key}], ";
         sqlUpdateCols = sqlUpdateCols.Trim(',', ' ');
         query += Environment.NewLine;
         // The delete runs before the insert, so a row that is both new and deleted is neither
         // removed nor added.
         query += $@"DELETE {ourTableKey} FROM {ourTableKey} 
                           INNER JOIN {ourTempTableKey} ON CAST({ourTempTableKey}.Guid AS VARCHAR(36))={ourTableKey}.Guid
                        WHERE {ourTempTableKey}.{IsDeleted.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += $@"INSERT INTO {ourTableKey} ({sqlInsertCols})
                        SELECT {sqlInsertCols} 
                        FROM {ourTempTableKey}
                        WHERE {ourTempTableKey}.{IsNew.Name}=1 AND {ourTempTableKey}.{IsDeleted.Name}=0";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Apply settings.";
         query += Environment.NewLine;
         // Rows inserted just above are not flagged updated, so this UPDATE does not rewrite them.
         query += $@"UPDATE {ourTableKey} SET {sqlUpdateCols}
                        FROM {ourTableKey} 
                        INNER JOIN {ourTempTableKey} ON CAST({ourTempTableKey}.Guid AS VARCHAR(36))={ourTableKey}.Guid
                        WHERE {ourTempTableKey}.{IsUpdated.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;
         return query;
      }

      /// <summary>
      /// Replaces the layer's feature-to-shape rows (FEA) and geometry rows (GEO) using the LDC
      /// temp copies. Shapes of deleted or adjusted assets are removed first. Temp UIDs that
      /// collide with existing UIDs are renumbered. New links and geometry are then inserted for
      /// assets that have no FEA row left.
      /// </summary>
      private string IncludeShapeFeaImport(RoadsoftShapeDBSet<T> dbSet, ref string preImportQuery)
      {
         var query = "";
         // The FEA and GEO temp tables are named by layer and are not made by this class. The
         // pre-import step only adds two columns to the FEA temp table.
         string feaTempTableKey = $"#LDC_{_DBSet.RoadsoftLayerType.TatukLayerName}_FEA";
         string feaTableKey = $"{_DBSet.RoadsoftLayerType.TatukLayerName}_FEA";
         string geoTempTableKey = $"#LDC_{_DBSet.RoadsoftLayerType.TatukLayerName}_GEO";
         string geoTableKey = $"{_DBSet.RoadsoftLayerType.TatukLayerName}_GEO";
         string ourInitTableKey = ((EntityDBInitializer)dbSet.EntityInitializer).LDCImportTempTableName();
         var theirTableKey = SQLLanguageService.GetImplementation(SqlImplementation.SqlServer).TableKey(dbSet.EntityInitializer.Table);

         query += Environment.NewLine;
         query += Environment.NewLine;

         preImportQuery += "BEGIN" + Environment.NewLine;
         // NewID holds the UID each temp shape will get, and IsDuplicate marks a clash with a
         // central UID. Both columns must exist before the import text below runs.
         preImportQuery += "ALTER TABLE " + feaTempTableKey + " ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0" + Environment.NewLine;
         preImportQuery += "END" + Environment.NewLine;
         preImportQuery += Environment.NewLine;

         query += Environment.NewLine;
         // Starts from the identity mapping, so that only clashing rows get a new UID later.
         query += $"UPDATE {feaTempTableKey} SET NewID=UID, IsDuplicate=0";
         query += Environment.NewLine;

         query += $"--Delete the shapes that were removed in the LDC";
         query += Environment.NewLine;
         // GEO rows are deleted before FEA rows because the only path from an asset to its
         // geometry runs through FEA.
         query += $@"
                   DELETE RSUser.{geoTableKey} FROM RSUser.{geoTableKey} 
                       INNER JOIN RSUser.{feaTableKey} ON RSUser.{geoTableKey}.UID = RSUser.{feaTableKey}.UID 
                       INNER JOIN {theirTableKey} ON {theirTableKey}.ID= RSUser.{feaTableKey}.ID 
                       INNER JOIN {ourInitTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                   WHERE {ourInitTableKey}.IsDeleted = 1

                   DELETE RSUser.{feaTableKey} FROM RSUser.{feaTableKey} 
                       INNER JOIN {theirTableKey} ON {theirTableKey}.ID= RSUser.{feaTableKey}.ID 
                       INNER JOIN {ourInitTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                   WHERE {ourInitTableKey}.IsDeleted = 1";
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += $"--Delete the shapes that were adjusted in the LDC";
         query += Environment.NewLine;
         // Adjusted shapes are removed centrally and then reinserted from the temp tables. This
         // way each edited geometry replaces the old one rather than adding to it.
         query += $@"DELETE RSUser.{geoTableKey} 
                     FROM RSUser.{geoTableKey} 
                       INNER JOIN RSUser.{feaTableKey} ON RSUser.{geoTableKey}.UID = RSUser.{feaTableKey}.UID 
                       INNER JOIN {theirTableKey} ON {theirTableKey}.ID= RSUser.{feaTableKey}.ID 
                       INNER JOIN {ourInitTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                       WHERE {ourInitTableKey}.IsAdjusted=1

                   DELETE RSUser.{feaTableKey} 
                   FROM RSUser.{feaTableKey} 
                       INNER JOIN {theirTableKey} ON {theirTableKey}.ID= RSUser.{feaTableKey}.ID 
                       INNER JOIN {ourInitTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                       WHERE {ourInitTableKey}.IsAdjusted=1

                   --Find Duplicate UIDs in {feaTableKey} *********************************************************************
                   UPDATE {feaTempTableKey} SET {feaTempTableKey}.IsDuplicate=1 FROM {feaTempTableKey}
                       INNER JOIN RSUser.{feaTableKey} ON {feaTempTableKey}.UID=RSUser.{feaTableKey}.UID

                   DECLARE @ID1 INT;
                   DECLARE @nextID INT;
                   SET @ID1 = (SELECT COALESCE(MAX(UID),0) As maxID from RSUser.{feaTableKey});
                   SET @nextID = (SELECT COALESCE(MAX(UID),0) As maxID from {feaTempTableKey});

                   if @ID1 > @nextID
                   BEGIN
                       SET @nextID = @ID1
                   END
                   SET @nextID = @nextID + 1	

                   DECLARE @newID Int;
                   DECLARE shapeCursor CURSOR
                   LOCAL  STATIC READ_ONLY
                       FOR SELECT NewID FROM {feaTempTableKey} WHERE IsDuplicate=1;

                   OPEN shapeCursor
                   FETCH NEXT
                   FROM shapeCursor INTO @newID
                   WHILE @@FETCH_STATUS = 0
                   BEGIN
                   
                       UPDATE {feaTempTableKey} SET NewID=@nextID FROM {feaTempTableKey} WHERE NewID=@newID
                       FETCH NEXT
                       FROM shapeCursor INTO @newID
                       SET @nextID = @nextID + 1
                   END

                   CLOSE shapeCursor
                   DEALLOCATE shapeCursor

                   UPDATE {geoTempTableKey} SET {geoTempTableKey}.UID = {feaTempTableKey}.NewID FROM {geoTempTableKey}
                       INNER JOIN {feaTempTableKey} ON {geoTempTableKey}.UID={feaTempTableKey}.UID
                   WHERE {feaTempTableKey}.IsDuplicate = 1

                   UPDATE {feaTempTableKey} SET {feaTempTableKey}.UID = {feaTempTableKey}.NewID FROM {feaTempTableKey}
                   WHERE {feaTempTableKey}.IsDuplicate = 1

                   -- Add the new and adjusted shapes
                   INSERT INTO RSUser.{feaTableKey} (UID,ID) 
                   SELECT {feaTempTableKey}.UID, {theirTableKey}.ID
                   FROM {feaTempTableKey}
                       INNER JOIN {ourInitTableKey} ON {ourInitTableKey}.ID= {feaTempTableKey}.ID 
                       INNER JOIN {theirTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                       LEFT JOIN RSUser.{feaTableKey} ON RSUser.{feaTableKey}.ID= {theirTableKey}.ID 
                       WHERE RSUser.{feaTableKey}.ID IS NULL AND {ourInitTableKey}.IsDeleted<>1

                   INSERT INTO RSUser.{geoTableKey} (UID,XMIN,XMAX,YMIN,YMAX,SHAPETYPE,GEOMETRY) 
                   SELECT {geoTempTableKey}.UID,{geoTempTableKey}.XMIN,{geoTempTableKey}.XMAX,{geoTempTableKey}.YMIN,{geoTempTableKey}.YMAX,{geoTempTableKey}.SHAPETYPE,{geoTempTableKey}.GEOMETRY 
                   FROM {geoTempTableKey}
                       INNER JOIN {feaTempTableKey} ON {geoTempTableKey}.UID = {feaTempTableKey}.UID 
                       INNER JOIN {ourInitTableKey} ON {ourInitTableKey}.ID= {feaTempTableKey}.ID 
                       INNER JOIN {theirTableKey} ON CAST({ourInitTableKey}.Guid AS VARCHAR(36))={theirTableKey}.Guid
                       INNER JOIN RSUser.{feaTableKey} ON RSUser.{feaTableKey}.ID= {theirTableKey}.ID 
                       LEFT JOIN RSUser.{geoTableKey} ON RSUser.{feaTableKey}.UID= RSUser.{geoTableKey}.UID 
                       WHERE RSUser.{geoTableKey}.UID IS NULL AND {ourInitTableKey}.IsDeleted<>1";
         // New UIDs start above the larger of the central and temp maxima, so they clash with
         // neither. Example: central max 500 and temp max 120 give 501, then 502, and so on for
         // each duplicate. The cursor is STATIC, so renumbering does not change the set being
         // read. GEO temp rows follow their FEA rows through the old UID before the FEA UID is
         // overwritten. Inserts skip assets that still have a central FEA row and assets flagged
         // deleted.
         return query;
      }

      /// <summary>
      /// Runs the builders in sequence and publishes their results. The out arguments map by
      /// position: queries receives the LDCTable create scripts and ldcTables receives their names.
      /// </summary>
      private void InitializeData()
      {
         List<EntityDBInitializer> childProvs = new List<EntityDBInitializer>();
         IntializeSqliteSchemaData(childProvs, out var roadsoftModuleLDCDataQueries, out var queries, out var ldcTables);
         // The import is built after the schema data. They share no state apart from the
         // constructor's fields.
         var importQuery = InitializeImportQuery(out var preImportQuery);

         ImportQuery = importQuery;
         PreImportQuery = preImportQuery;
         CreateTableScripts = queries;
         TableNames = ldcTables;
         GetShapesQuery = BuildGetShapesQuery();
         // The schema builder returns one combined script, so this join currently yields that
         // single string.
         GetTablesQuery = string.Join(Environment.NewLine, roadsoftModuleLDCDataQueries);
      }

      /// <summary>
      /// Assembles the full import in the order the data depends on. The host is first matched by
      /// Guid, then updated and inserted, then flagged deleted if it is not present centrally.
      /// Junction children, linear references, file-store links, shapes, custom fields and settings
      /// follow, and the host rows are deleted last. Steps after the host insert rely on the
      /// central IDs of new hosts. Steps before the final delete rely on deleted hosts still being
      /// present.
      /// </summary>
      private string InitializeImportQuery(out string preImportQuery)
      {
         preImportQuery = "";
         var query = "";

         // The temp table name stands in for the host rows coming from the field copy in every
         // statement below.
         string hostTableTempName = ((EntityDBInitializer)_DBSet.EntityInitializer).LDCImportTempTableName() ?? "";
         string hostSqlFullTableName = $"[{_DBSet.EntityInitializer.Table.Schema}].[{_DBSet.EntityInitializer.Table.Name}]";
         query += MergeLookups((EntityDBInitializer)_DBSet.EntityInitializer);
         query += Environment.NewLine;
         query += Environment.NewLine;

         query += "--Update the IsNew and IsUpdated entries by what is in the roadsoft database according to the guid.";
         query += Environment.NewLine;
         // Temp hosts whose Guid already exists centrally become updates, so they are not inserted
         // a second time.
         query += $@"UPDATE {hostTableTempName} SET {hostTableTempName}.{IsNew.Name}=0, {hostTableTempName}.{IsUpdated.Name}= 1
                     FROM {hostTableTempName}
                        INNER JOIN {hostSqlFullTableName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36)) = {hostSqlFullTableName}.Guid
                     WHERE {hostTableTempName}.{IsNew.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;


         var entityColumns = new Dictionary<string, string>();
         SQLLanguageService.GetImplementation(SqlImplementation.SqlServer).BuildCommaDelimetedSelectList(_DBSet.EntityInitializer, false, entityColumns);
         entityColumns.Remove("ID");

         var sqlInsertColumns = "";
         foreach (KeyValuePair<string, string> pair in entityColumns) sqlInsertColumns += pair.Key + ", ";
         sqlInsertColumns = sqlInsertColumns.Trim(',', ' ') ?? "";

         var sqlUpdateSetColumns = "";
         foreach (KeyValuePair<string, string> pair in entityColumns) sqlUpdateSetColumns += $"{hostSqlFullTableName}.{pair.Key}={hostTableTempName}.{pair.Key}, ";
         sqlUpdateSetColumns = sqlUpdateSetColumns.Trim(',', ' ');
         query += "--Update where the guid is the same and IsUpdated=1.";
         query += Environment.NewLine;
         query += $@"UPDATE {hostSqlFullTableName} SET {sqlUpdateSetColumns} 
                     FROM {hostSqlFullTableName}
                        INNER JOIN {hostTableTempName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36))={hostSqlFullTableName}.Guid
                     WHERE {hostTableTempName}.{IsUpdated.Name}=1 AND {hostTableTempName}.{IsDeleted.Name}=0";

         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Insert from import tables where guid is not present and IsNew.";
         query += Environment.NewLine;
         // Only hosts still flagged new after the reflagging reach this insert, and hosts deleted
         // in the field are skipped.
         query += $@"INSERT INTO {hostSqlFullTableName} ({sqlInsertColumns}) 
                     SELECT {sqlInsertColumns} 
                     FROM {hostTableTempName}
                     WHERE {hostTableTempName}.{IsNew.Name}=1 AND {hostTableTempName}.{IsDeleted.Name}=0";
         query += Environment.NewLine;
         query += Environment.NewLine;
         query += "--Update the IsDeleted entries by what is not in the roadsoft database according to the guid. Must be done after inserting the new items.";
         query += Environment.NewLine;
         // Because new rows were inserted just before, any temp host still without a central Guid
         // match is flagged deleted. That includes new-and-deleted rows, and edited rows whose
         // central row has since been removed.
         query += $@"UPDATE {hostTableTempName} SET {hostTableTempName}.{IsDeleted.Name}=1
                     FROM {hostTableTempName}
                        LEFT JOIN {hostSqlFullTableName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36)) = {hostSqlFullTableName}.Guid
                     WHERE {hostSqlFullTableName}.Guid IS NULL";
         query += Environment.NewLine;
         query += Environment.NewLine;

         // Only junction children whose table is editable in the field are merged, and each one
         // gets its own block of statements.
         foreach (var relationshipResolver in _DBSet.EntityInitializer.RelationshipResolvers.Where(kvp => kvp.RelData.HasJunctionTable).ToList())
         {
            // ReSharper disable once PossibleMultipleEnumeration
            if (relationshipResolver.ForeignInitializer.Table.IsDataCollectEditable)
               BuildJunctionTableForeignRelationshipImport(relationshipResolver, ref query, ref preImportQuery);
         }

         // The reference merge depends on how the layer is located on the network.
         // Segment-within-link layers use link references, point layers use point references, and
         // layers with no reference type skip this step.
         switch (_DBSet.ShapeLayer.LinearReferenceType)
         {
            case LinearReferenceType.None:
               break;
            case LinearReferenceType.SegmentWithinLink:
               query = IncludeLineReferenceImport(query, _DBSet);
               break;
            case LinearReferenceType.PointAsPoint:
            case LinearReferenceType.PointAsPerpendicularLine:
               query = IncludePointReferenceImport(query, _DBSet);
               break;
            case LinearReferenceType.SegmentSpanningLinks:
               // Constructing export data for a layer that spans links throws here, as does any
               // reference type not listed above.
               throw new ArgumentOutOfRangeException();
            default:
               throw new ArgumentOutOfRangeException();
         }

         #region Import FS tables

         string fsTempName = "#LDC_FS_Features";
         // The file-store link rows first get the central feature ID through the host Guid. Temp
         // rows that already exist centrally are dropped, except those with status 2, to avoid
         // primary key clashes. Status 1 rows of non-deleted hosts are inserted and status 2 rows
         // are removed centrally. Finally, central links of this module whose feature ID has no
         // host row are removed. The module is matched by name with LIKE.
         query += $"UPDATE {fsTempName} SET {fsTempName}.rsFeatureID = {hostSqlFullTableName}.ID FROM {fsTempName}\r\n" +
            $"                  INNER JOIN zlk_Modules ON {fsTempName}.ModuleID = zlk_Modules.ID AND zlk_Modules.Name LIKE '{_DBSet.RoadsoftLayerType.Name}'\r\n" +
            $"                  INNER JOIN {hostTableTempName} ON {hostTableTempName}.ID = {fsTempName}.FeatureID\r\n" +
            $"                  INNER JOIN {hostSqlFullTableName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36)) = {hostSqlFullTableName}.Guid\r\n\r\n" +
            $"               -- Clear out any identical key entries that might get inserted and cause a primary key violation, this is okay because the only data is part of the primary key.\r\n" +
            $"               DELETE {fsTempName}\r\n" +
            $"                  FROM {fsTempName}\r\n" +
            $"                     INNER JOIN FS_Features fs ON ({fsTempName}.rsFeatureID=fs.FeatureID AND {fsTempName}.ModuleID=fs.ModuleID AND {fsTempName}.rsFSID=fs.FSID)\r\n" +
            $"                     INNER JOIN zlk_Modules ON {fsTempName}.ModuleID = zlk_Modules.ID AND zlk_Modules.Name LIKE '{_DBSet.RoadsoftLayerType.Name}'\r\n" +
            $"                  WHERE status <> 2\r\n\r\n" +
            $"               INSERT INTO FS_Features ([FeatureID], [ModuleID], [FSID])\r\n" +
            $"                  SELECT {fsTempName}.rsFeatureID, {fsTempName}.ModuleID, {fsTempName}.rsFSID FROM {fsTempName}\r\n" +
            $"                     INNER JOIN {hostTableTempName} ON {fsTempName}.featureID = {hostTableTempName}.ID\r\n" +
            $"                     INNER JOIN zlk_Modules ON {fsTempName}.ModuleID = zlk_Modules.ID AND zlk_Modules.Name LIKE '{_DBSet.RoadsoftLayerType.Name}'\r\n" +
            $"                  WHERE {fsTempName}.status = 1 AND {hostTableTempName}.{IsDeleted.Name}=0\r\n\r\n" +
            $"               DELETE FS_Features FROM FS_Features\r\n" +
            $"                  INNER JOIN {fsTempName} ON FS_Features.FeatureID = {fsTempName}.rsFeatureID AND\r\n" +
            $"                     FS_Features.FSID = {fsTempName}.rsFSID AND\r\n" +
            $"                     FS_Features.ModuleID = {fsTempName}.ModuleID\r\n" +
            $"                  INNER JOIN zlk_Modules ON {fsTempName}.ModuleID = zlk_Modules.ID AND zlk_Modules.Name LIKE '{_DBSet.RoadsoftLayerType.Name}'\r\n" +
            $"                  WHERE Status = 2\r\n\r\n" +
            $"               DELETE FS_Features FROM FS_Features\r\n" +
            $"                  INNER JOIN zlk_Modules ON FS_Features.ModuleID = zlk_Modules.ID AND zlk_Modules.Name LIKE '{_DBSet.RoadsoftLayerType.Name}'\r\n" +
            $"                  LEFT JOIN {hostSqlFullTableName} ON FS_Features.FeatureID = {hostSqlFullTableName}.ID\r\n" +
            $"               WHERE {hostSqlFullTableName}.ID IS NULL";
         #endregion
         // The shape merge is wrapped in its own BEGIN/END, and its pre-import ALTER is added to
         // the shared pre-import script.
         var tableParalleling = $"";
         tableParalleling = $"BEGIN" + Environment.NewLine;
         tableParalleling += IncludeShapeFeaImport(_DBSet, ref preImportQuery) + Environment.NewLine;
         tableParalleling += $"END" + Environment.NewLine;
         query += Environment.NewLine + tableParalleling;
         query += Environment.NewLine;

         // The host's custom fields are merged only when the host table opts in and has a
         // custom-fields initializer.
         if (_DBSet.EntityInitializer.CustomFieldsInitializer != null && _DBSet.EntityInitializer.Table.IncludeCustomFieldsTable)
         {
            var customFieldsInit = (EntityDBInitializer)_DBSet.EntityInitializer.CustomFieldsInitializer;
            var columns = _DBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns;
            query += IncludeCustomFieldImport((EntityDBInitializer)_DBSet.EntityInitializer, customFieldsInit, columns, ref preImportQuery);
         }

         if (_DBSet.EntityInitializer.SettingsInitializer != null)
         {
            var settingsInit = (EntityDBInitializer)_DBSet.EntityInitializer.SettingsInitializer;
            query += IncludeSettingsTableImport(settingsInit);
         }

         query += "--Delete from existing tables where guid IsDeleted.";
         query += Environment.NewLine;
         // The host delete comes last because the custom-field, shape and file-store statements
         // find deleted hosts by joining the central host table.
         query += $@"DELETE {hostSqlFullTableName} FROM {hostSqlFullTableName} 
                        INNER JOIN {hostTableTempName} ON CAST({hostTableTempName}.Guid AS VARCHAR(36))={hostSqlFullTableName}.Guid
                     WHERE {hostTableTempName}.{IsDeleted.Name}=1";
         query += Environment.NewLine;
         query += Environment.NewLine;

         return query;
      }

      private string MergeLookups(EntityDBInitializer entityInitializer)
      {
         string query = "";

         foreach (IRelationshipResolver foreignRelationship in entityInitializer.RelationshipResolvers.Where(fr => fr.ForeignInitializer.Type.IsLookupValue()))
         {

         }
         return query;
      }

      private void IntializeSqliteSchemaData(List<EntityDBInitializer> initializers, out IEnumerable<string> roadsoftModuleLDCDataQueries, out List<LDCTable> ldcTables, out List<string> ldcTableNamess)
      {
         // First throws InvalidOperationException if no module is registered for this layer.
         var rmodule = RoadsoftModuleType.Modules.First(rs => rs.LayerID == _DBSet.RoadsoftLayerType.ID);
         List<LDCTable> queries = new List<LDCTable>();
         List<string> tableNames = new List<string>();

         var getSchemaTableData = new StringBuilder();

         var tableAttr = _DBSet.EntityInitializer.Table;
         var rawName = $"[{tableAttr.Schema}].[{tableAttr.Name}]";
         // @FilterTable holds the host IDs to export: every host row when @isFiltered is 0,
         // otherwise only the IDs in #Filter. Example: with #Filter holding 4 and 9, only hosts 4
         // and 9 and their children, junction rows and file links are read.
         var shapesQuery = $@"SET NOCOUNT ON;
                           DECLARE @FilterTable TABLE (
                              ID int NOT NULL PRIMARY KEY
                           )
                           
                           if @isFiltered=0 
                              BEGIN
                                 INSERT INTO @FilterTable (ID)
                                 SELECT ID FROM {rawName}
                              END
                           ELSE
                              BEGIN
                                 INSERT INTO @FilterTable (ID)
                                 SELECT {rawName}.ID FROM {rawName}
                                    INNER JOIN #Filter ON {rawName}.ID=#Filter.ID
                              END";
         getSchemaTableData.AppendLine(shapesQuery);

         // This is the caller's list, not a copy, so adding to it also fills the list passed in.
         List<EntityDBInitializer> inlcudeInitializers = initializers;
         var joinTables = new List<JunctionTableDefinition>();
         inlcudeInitializers.Add((EntityDBInitializer)_DBSet.EntityInitializer);
         Action<IEntityDBInitializer> collectInheritedInitializers = null;
         // The lambda is declared as null first so that it can pass itself to ForInheritanceChain
         // and recurse into each child's relationships. The Contains check stops repeated visits
         // and cycles between entities.
         collectInheritedInitializers = initializer =>
         {
            foreach (IRelationshipResolver kv in initializer.RelationshipResolvers)
            {
               if (kv.ForeignAttribute.Features.HasFlag(ForeignAttribute.RelationshipFeature.ChildObject) && !inlcudeInitializers.Contains(kv.ForeignInitializer))
               {
                  inlcudeInitializers.Add((EntityDBInitializer)kv.ForeignInitializer);
                  if (kv.RelData.HasJunctionTable)
                     joinTables.Add(kv.RelData.JunctionTable);

                  kv.ForeignInitializer.ForInheritanceChain(collectInheritedInitializers);
               }
            }
         };
         _DBSet.EntityInitializer.ForInheritanceChain(collectInheritedInitializers);
         var sqlService = SQLLanguageService.GetImplementation(SqlImplementation.Sqlite);
         foreach (var initializer in inlcudeInitializers)
         {
            // Only the host entity gets the ID filter join and the zlkExportTables registration
            // rows.
            var isHostEntity = initializer == _DBSet.EntityInitializer;
            var fieldCols = initializer.BuildExportColumnList(isHostEntity);
            string selectListBasedOnSqlTableQuery = "SELECT DISTINCT " + initializer.BuildSqlSelectForSqlite(fieldCols, isHostEntity);
            var initRawName = $"[{initializer.Table.Schema}].[{initializer.Table.Name}]";
            if (initializer == _DBSet.EntityInitializer)
            {
               selectListBasedOnSqlTableQuery += $" INNER JOIN @FilterTable flt ON {initRawName}.ID=flt.ID" + Environment.NewLine;
            }

            var tableAttrS = initializer.Table;
            // The schema and name share one pair of brackets, so the SQLite table name contains a
            // literal dot.
            string formattedTableNameS = $"[{tableAttrS.Schema}.{tableAttrS.Name}]";

            var createTableScriptWhole = initializer.CreateTableWithForeignCols(fieldCols, _DBSet.RoadsoftLayerType.Name, isHostEntity);
            if (isHostEntity)
            {
               // Registers the layer's FEA and GEO tables with a WHERE fragment stored as text.
               // The FEA fragment picks changed host rows of any kind. The GEO fragment picks the
               // UIDs of rows that are only new or adjusted.
               createTableScriptWhole += "; " + Environment.NewLine + "INSERT INTO zlkExportTables VALUES (0,'" + _DBSet.RoadsoftLayerType.TatukLayerName + "_FEA','" + _DBSet.RoadsoftLayerType.Name + "',' WHERE ID IN (SELECT ID FROM " + sqlService.TableKey(tableAttrS) + " WHERE IsNew=1 OR IsUpdated=1 OR IsAdjusted=1 OR IsDeleted=1) ')";
               createTableScriptWhole += "; " + Environment.NewLine + "INSERT INTO zlkExportTables VALUES (0,'" + _DBSet.RoadsoftLayerType.TatukLayerName + "_GEO','" + _DBSet.RoadsoftLayerType.Name + "',' WHERE UID IN (SELECT DISTINCT UID FROM " + sqlService.TableKey(tableAttrS) + " INNER JOIN " + _DBSet.RoadsoftLayerType.TatukLayerName + "_FEA ON " + sqlService.TableKey(tableAttrS) + ".ID= " + _DBSet.RoadsoftLayerType.TatukLayerName + "_FEA.ID WHERE " + sqlService.TableKey(tableAttrS) + ".IsAdjusted = 1 OR " + sqlService.TableKey(tableAttrS) + ".IsNew = 1) ') ";
            }

            queries.Add(new LDCTable(-1, rmodule, formattedTableNameS, createTableScriptWhole));
            tableNames.Add(formattedTableNameS);

            getSchemaTableData.AppendLine(selectListBasedOnSqlTableQuery);
            if (initializer.CustomFieldsInitializer != null && initializer.Table.IncludeCustomFieldsTable)
            {
               // Custom-field and settings tables are added through the shared static helpers,
               // which also add their SELECTs to the same script.
               LDCLayerExportData.IncludeCustomFieldTables(_DBSet.DBContext.GetDBSet(initializer), _DBSet.RoadsoftLayerType.Name, rmodule, initializer, queries, tableNames, getSchemaTableData, "@FilterTable", true);
            }
            if (initializer.SettingsInitializer != null)
            {
               LDCLayerExportData.IncludeSettingTable(_DBSet.RoadsoftLayerType.Name, rmodule, initializer, queries, tableNames, getSchemaTableData);
            }
         }

         foreach (JunctionTableDefinition join in joinTables)
         {
            var joinTableKey = $"[{join.Table.Schema}].[{join.Table.Name}]";
            var primaryColumnName = join.PrimaryColumn.Name;
            string selectDistinctJoin;
            string createTableJoin;
            var attrJ = join.Table;
            string formattedTableNameJ = $"[{attrJ.Schema}.{attrJ.Name}]";
            // A default junction is built here as two non-null int key columns. Its registration
            // row picks junction rows whose host is new, updated or deleted.
            if (join.IsDefaultJunctionTable)
            {
               selectDistinctJoin = "SELECT DISTINCT " + join.PrimaryColumn.Name + ", " + join.ForeignColumn.Name + Environment.NewLine;
               selectDistinctJoin += "FROM " + join.Table.Schema + "." + join.Table.Name;
               selectDistinctJoin += $" INNER JOIN @FilterTable flt ON {joinTableKey}.{join.PrimaryColumn.Name}=flt.ID" + Environment.NewLine;

               createTableJoin = $@"CREATE TABLE IF NOT EXISTS {formattedTableNameJ} (
                                          [{join.PrimaryColumn.Name}] [int] NOT NULL,
                                          [{join.ForeignColumn.Name}] [int] NOT NULL) ";
               createTableJoin += "; " + Environment.NewLine + "INSERT INTO zlkExportTables VALUES (0,'" + attrJ.Schema + "." + attrJ.Name + "','" + _DBSet.RoadsoftLayerType.Name + "', ' WHERE " + primaryColumnName + " IN (SELECT ID FROM " + sqlService.TableKey(_DBSet.EntityInitializer.Table) + " WHERE IsNew=1 OR IsUpdated=1 OR IsDeleted=1) ') ";
            }
            else
            {
               // A custom junction entity gets its export columns and create script from its own
               // descriptor, like any other entity, but it is not registered in zlkExportTables.
               var joinColumns = ((EntityDBInitializer)join.EntityDescriptor).BuildExportColumnList(false);
               selectDistinctJoin = "SELECT DISTINCT " + ((EntityDBInitializer)join.EntityDescriptor).BuildSqlSelectForSqlite(joinColumns, false) + Environment.NewLine;
               selectDistinctJoin += $" INNER JOIN @FilterTable flt ON {joinTableKey}.{join.PrimaryColumn.Name}=flt.ID" + Environment.NewLine;
               createTableJoin = ((EntityDBInitializer)join.EntityDescriptor).CreateTableWithForeignCols(joinColumns, _DBSet.RoadsoftLayerType.Name, false);
            }
            queries.Add(new LDCTable(-1, rmodule, formattedTableNameJ, createTableJoin));
            tableNames.Add(formattedTableNameJ);
            getSchemaTableData.AppendLine(selectDistinctJoin);
         }

         // File-store links are exported with status 0, which the import's status 1 and status 2
         // checks treat differently. Photo metadata is read only for files linked to filtered
         // features of this module.
         var getModuleData = $@"SELECT [FSID], [ModuleID], flt.ID as [FeatureID], 0 as [status]
                           FROM [dbo].[FS_Features]
                              INNER JOIN @FilterTable AS flt ON flt.ID=[FS_Features].[FeatureID]
                           WHERE ModuleID = {_DBSet.RoadsoftModuleType.ID} 

                           SELECT DISTINCT feat.[FSID], ps.[AlbumID], ps.[DateTaken], ps.[QueryDateTaken], ps.[Latitude], ps.[Longitude], ps.[Thumbnail]
                           FROM [PS_PhotoStore] as ps
                              INNER JOIN [FS_Features] as feat on ps.FSID = feat.FSID
                              INNER JOIN [FS_FileStore] as fs on feat.FSID = fs.ID
                              INNER JOIN @FilterTable AS flt ON flt.ID=feat.FeatureID
                           WHERE ModuleID = {_DBSet.RoadsoftModuleType.ID}";
         getSchemaTableData.AppendLine(getModuleData);

         ldcTables = queries;
         ldcTableNamess = tableNames;
         // Everything is returned as one script string, which is why InitializeData's join has
         // only a single element to join.
         roadsoftModuleLDCDataQueries = new List<String>() { getSchemaTableData.ToString() };
      }
   }
}
