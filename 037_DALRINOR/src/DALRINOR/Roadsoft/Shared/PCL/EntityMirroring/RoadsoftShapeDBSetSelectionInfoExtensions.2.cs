/*
 * Builds, for a shape layer's entity set, a DataTable of map-selected or single features with
 * their corridor number and entity columns, and can turn foreign-key ID columns into looked-up
 * entity values for display. Every public overload calls RetrieveSelectionInfoData. It composes
 * one SQL batch from the entity's select list and joins, calculated columns and a linear-reference
 * join, runs it, then sets captions and hides columns. The Display overloads then pass that table
 * to ConvertSelectionInfoTableToDisplayTable, which swaps each foreign or custom lookup ID column
 * for a string column and fills it row by row through two loaders that share a per-table lookup
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public static class RoadsoftShapeDBSetSelectionInfoExtensions
    {
        /// <summary>
        /// Rewrites the raw table in place. Each column named after a foreign resolver's first
        /// relationship column, and each foreign-entity custom column, is renamed with an
        /// "Original" suffix, hidden, and replaced at its position by a new string column with the
        /// old name and caption. The ID columns stay in the table so the loaders can still read
        /// them.
        /// </summary>
        private static void ConvertSelectionInfoTableToDisplayTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet,
            DataTable selectionInfo)
            where T : class, IMirrorableShapeEntity, new()
        {
            // Cache of retrieved entities keyed by relationship name or custom column name,
            // created once per table so an ID found once is not fetched again for later rows.
            var previouslyFoundLookups = new Dictionary<string, List<IEntityModel>>();

            // Only resolvers whose relationship puts foreign columns in the host table; the query
            // is deferred and is enumerated again for each column below.
            var allForeignResolvers = shapeDBSet.EntityInitializer.RelationshipResolvers
                .Where(f => f.RelData.HasForeignColumnsInHostTable);
            var idToDataValueColumns = new Dictionary<DataColumn, DataColumn>();
            var foreignRelationshipResolverToIDColumn =
                new Dictionary<IRelationshipResolver, DataColumn>();
            foreach (DataColumn col in selectionInfo.Columns)
            {
                // Matches on the first relationship column only; a resolver whose column name is
                // not in the result is left out of the conversion.
                var foreignRelationshipResolver = allForeignResolvers.FirstOrDefault(fr =>
                    fr.RelData.RelationshipColumns.First().Name == col.ColumnName);
                if (foreignRelationshipResolver != null)
                {
                    // The replacement is created before the rename so it takes the original name,
                    // which is the name the loaders write to.
                    var replacement = new DataColumn(col.ColumnName, typeof(string)) {Caption = col.Caption};
                    col.ColumnName = col.ColumnName + "Original";
                    col.ColumnMapping = MappingType.Hidden;
                    idToDataValueColumns.Add(col, replacement);
                    foreignRelationshipResolverToIDColumn.Add(foreignRelationshipResolver, col);
                }
            }

            var customFieldColumnMap = new Dictionary<CustomColumn, DataColumn>();
            if (shapeDBSet.CustomFieldHelper.HasCustomFields)
            {
                foreach (var cc in shapeDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns)
                {
                    if (cc.CustomType.IsForeignEntity)
                    {
                        // Relies on the query having returned a column named after the custom
                        // column; the name indexer returns null when none exists.
                        var idCol = selectionInfo.Columns[cc.Name];
                        var replacement = new DataColumn(idCol.ColumnName, typeof(string))
                            {Caption = idCol.Caption};
                        idCol.ColumnName = $"{idCol.ColumnName}Original";
                        idCol.ColumnMapping = MappingType.Hidden;
                        idToDataValueColumns.Add(idCol, replacement);
                        customFieldColumnMap.Add((CustomColumn)cc, idCol);
                    }
                }
            }

            // Sorted by the starting ordinals, then each step reads the ID column's current
            // ordinal, adds the replacement at the end, pushes the ID column last and pulls the
            // replacement into the freed slot. For A, B(ID), C: after Add, A, BOriginal, C, B;
            // after moving BOriginal last, A, C, B, BOriginal; after moving B to 1, A, B, C,
            // BOriginal. Going left to right keeps later ID columns at their starting indexes.
            foreach (var kvp in idToDataValueColumns.OrderBy(kvp => kvp.Key.Ordinal))
            {
                var idCol = kvp.Key;
                var originalOrdinal = idCol.Ordinal;
                var replacement = kvp.Value;
                selectionInfo.Columns.Add(replacement);
                idCol.SetOrdinal(selectionInfo.Columns.Count - 1);
                replacement.SetOrdinal(originalOrdinal);
            }

            // For each row the foreign loader runs before the custom-field loader, and both read
            // from and add to the same cache.
            foreach (DataRow dr in selectionInfo.Rows)
            {
                shapeDBSet.LoadForeignAdditionalColumns(dr, foreignRelationshipResolverToIDColumn, idToDataValueColumns,
                    previouslyFoundLookups);
                if (shapeDBSet.CustomFieldHelper.HasCustomFields)
                {
                    shapeDBSet.LoadCustomFieldLookups(dr, customFieldColumnMap, idToDataValueColumns,
                        previouslyFoundLookups);
                }
            }
        }

        /// <summary>
        /// Fills each foreign-entity custom field's string column in one row with the entity whose
        /// ID the hidden column holds, found first in the cache under the custom column's name and
        /// otherwise through the DBSet registered for that column in CustomLookupFields.
        /// </summary>
        private static void LoadCustomFieldLookups<T>(this RoadsoftShapeDBSet<T> shapeDBSet, DataRow dr,
            Dictionary<CustomColumn, DataColumn> customFieldColumnMap,
            Dictionary<DataColumn, DataColumn> idToDataValueColumns,
            Dictionary<string, List<IEntityModel>> previouslyFoundLookups)
            where T : class, IMirrorableShapeEntity, new()
        {
            foreach (var kvp in customFieldColumnMap)
            {
                var cc = kvp.Key;
                var idColumn = kvp.Value;
                // When called from ConvertSelectionInfoTableToDisplayTable this lookup finds a
                // column, because each mapped ID column was added to both dictionaries there.
                idToDataValueColumns.TryGetValue(idColumn, out var replaceColumn);
                // A DBNull ID leaves the cell empty; any other non-int ID in the row throws at the
                // direct cast.
                if (dr[idColumn] is DBNull) continue;
                var foreignID = (int) dr[idColumn];
                object dataVal = null;
                // The first row that meets a given name creates its cache list, even when the
                // lookup that follows finds nothing.
                if (previouslyFoundLookups.TryGetValue(cc.Name, out var foundEntities))
                {
                    dataVal = foundEntities.FirstOrDefault(ie => ie.ID == foreignID);
                }
                else
                {
                    foundEntities = new List<IEntityModel>();
                    previouslyFoundLookups.Add(cc.Name, foundEntities);
                }

                if (dataVal == null)
                {
                    ((CustomFieldsDBSet) shapeDBSet.CustomFieldHelper.CustomFieldsDBSet).CustomLookupFields.TryGetValue(cc,
                        out CustomFieldForeignEntityEditEventArgs rel);
                    // If CustomLookupFields has no entry for the column, rel stays null and the
                    // DBSet access throws inside this try; that failure, like any Retrieve
                    // failure, puts the text Undefined in the cell instead of an entity.
                    try
                    {
                        dataVal = rel.DBSet.Retrieve(foreignID);
                        if (dataVal != null) foundEntities.Add((IEntityModel) dataVal);
                    }
                    catch (Exception)
                    {
                        dataVal = "Undefined";
                    }
                }

                // Writes the entity, null or Undefined into the string column that now bears the
                // field's original name.
                dr[replaceColumn.ColumnName] = dataVal;
            }
        }

        /// <summary>
        /// Same per-row fill for foreign relationship resolvers, with the cache keyed by
        /// relationship name and entities fetched from the DBSet the DBContext holds for the
        /// resolver's foreign initializer.
        /// </summary>
        private static void LoadForeignAdditionalColumns<T>(this RoadsoftShapeDBSet<T> shapeDBSet, DataRow dr,
            Dictionary<IRelationshipResolver, DataColumn> foreigns, Dictionary<DataColumn, DataColumn> replaceColumns,
            Dictionary<string, List<IEntityModel>> previouslyFoundLookups) where T : class, IMirrorableShapeEntity,
            new()
        {
            foreach (var kvp in foreigns)
            {
                var fr = kvp.Key;
                var idColumn = kvp.Value;
                replaceColumns.TryGetValue(idColumn, out var replaceColumn);
                if (dr[idColumn] is DBNull) continue;
                var foreignID = (int) dr[idColumn];
                object dataVal = null;

                if (previouslyFoundLookups.TryGetValue(fr.InputData.RelationshipName, out var foundEntities))
                {
                    dataVal = foundEntities.FirstOrDefault(ie => ie.ID == foreignID);
                }
                else
                {
                    foundEntities = new List<IEntityModel>();
                    previouslyFoundLookups.Add(fr.InputData.RelationshipName, foundEntities);
                }

                if (dataVal == null)
                {
                    var dbSet = shapeDBSet.DBContext.GetDBSet(fr.ForeignInitializer);
                    // A missing DBSet is not caught here, so it aborts conversion of the whole
                    // table rather than marking one cell.
                    if (dbSet == null)
                    {
                        throw new NotImplementedException($"DBSet not found in DBContext for Type: {fr.ForeignInitializer.Type} on table: {fr.ForeignInitializer.TableKey}");
                    }
                    // A null result is not added to the cache, so an ID that finds nothing is
                    // looked up again on each row.
                    dataVal = dbSet.Retrieve(foreignID);
                    if (dataVal != null) foundEntities.Add((IEntityModel) dataVal);
                }

                dr[replaceColumn.ColumnName] = dataVal;
            }
        }

        /// <summary>
        /// Builds and runs one SQL batch and returns its table with captions applied, non-browsable
        /// columns hidden and visible columns moved to the front. A uid other than -1 selects that
        /// single feature and ignores sessionID, prno and selectWholePRNo. Otherwise rows come from
        /// the session's map selection, or from the whole layer when selectWholePRNo is set,
        /// optionally limited to one corridor number.
        /// </summary>
        private static DataTable RetrieveSelectionInfoData<T>(this RoadsoftShapeDBSet<T> shapeDBSet,
            string sessionID,
            int? prno, int uid = -1, bool selectWholePRNo = false)
            where T : class, IMirrorableShapeEntity, new()
        {
            var sql = SQLLanguageService.GetImplementation(SqlImplementation.GLOBALSELECTION);

            // Filled by the select-list builders and BuildCalculatedColumns with result column
            // names mapped to display captions, which are applied after the query runs.
            var columnNameToCaption = new Dictionary<string, string>();

            var shapeTable = shapeDBSet.ShapeLayer.LayerDefaults.ShapeTable;
            var layerName = shapeDBSet.ShapeLayer.LayerDefaults.Name;

            var hostTable = shapeDBSet.EntityInitializer.Table;

            string selects;
            string joins;
            // With custom fields, their columns and the custom fields table are passed so the
            // select list and joins also cover those values.
            if (shapeDBSet.CustomFields.HasCustomFields)
            {
                selects = sql.BuildCommaDelimetedSelectList(shapeDBSet.EntityInitializer,false, columnNameToCaption,
                    shapeDBSet.CustomFields.CustomFieldsDBSet.CustomColumns,
                    ((IDBSet) shapeDBSet.CustomFields.CustomFieldsDBSet).EntityInitializer.Table);
                joins = sql.BuildEntityFromAndJoins(shapeDBSet.EntityInitializer,false,
                    ((IDBSet) shapeDBSet.CustomFields.CustomFieldsDBSet).EntityInitializer.Table);
            }
            else
            {
                selects = sql.BuildCommaDelimetedSelectList(shapeDBSet.EntityInitializer,false, columnNameToCaption);
                joins = sql.BuildEntityFromAndJoins(shapeDBSet.EntityInitializer,false);
            }

            // Calculated selects come back with no trailing comma, so a separator is added only
            // when there are any.
            BuildCalculatedColumns(shapeDBSet, columnNameToCaption, out string calcSelects, out string calcJoins);
            if (!calcSelects.IsNullOrEmpty())
            {
                selects += ", " + calcSelects;
            }

            if (!calcJoins.IsNullOrEmpty())
            {
                joins += Environment.NewLine + calcJoins;
            }

            // The returned string is the LEFT JOIN clause, while corridorColumn receives the
            // corridor column name and linearRefTable the alias; the join compares against
            // @layerID, so it must come after the DECLARE below.
            var corridorCol = shapeDBSet.LinearReferenceJoin<T>(out var corridorColumn, out var linearRefTable);

            var sql2 = "";
            // @layerID is resolved once from the layer name through dbo.MapLayerID and then used
            // by the selection filters and the linear-reference join.
            sql2 += @"
               DECLARE @layerID INT;
               SET @layerID=(SELECT dbo.MapLayerID(@layerName));";

            // In each SELECT, {0} interpolates the literal 0, so a feature with no
            // linear-reference row reports PRNo 0 through ISNULL.
            if (uid != -1)
            {
                sql2 +=
                    $@"
               SELECT shp.UID, ISNULL({linearRefTable}.{corridorColumn}, {0}) AS 'PRNo', {selects} 
                  {joins}
                  INNER JOIN RSUser.{shapeTable}_FEA AS shp WITH (NOLOCK) ON [{hostTable.Name}].ID = shp.ID
                  {corridorCol}
                  WHERE shp.[UID] = @uid;";
            }
            else
            {
                // This mode keeps only features the session has selected on this layer, so every
                // #sel row has IsSelectedOnMap 1.
                if (!selectWholePRNo)
                {
                    sql2 += $@"
                  CREATE TABLE #sel (ID INT NOT NULL PRIMARY KEY, UID INT NOT NULL, IsSelectedOnMap BIT NOT NULL);
                  INSERT INTO #sel
                  SELECT shp.ID, shp.UID, 1 AS IsSelectedOnMap
                     FROM RSUser.{shapeTable}_FEA shp WITH (NOLOCK) 
                     INNER JOIN dbo.MapSelection sel WITH (NOLOCK) ON shp.UID=sel.UID
                  WHERE sel.UserSessionID=@sessionID AND sel.LayerID=@layerID;";
                }
                else
                {
                    // This mode keeps every feature of the layer and uses IsSelectedOnMap to flag
                    // whether a matching selection row was found.
                    sql2 += $@"
                  CREATE TABLE #sel (ID INT NOT NULL PRIMARY KEY, UID INT NOT NULL, IsSelectedOnMap BIT NOT NULL);
                  INSERT INTO #sel
                  SELECT shp.ID, shp.UID, CASE WHEN sel.UID IS NULL THEN 0 ELSE 1 END AS IsSelectedOnMap
                     FROM RSUser.{shapeTable}_FEA shp WITH (NOLOCK) 
                     LEFT JOIN dbo.MapSelection sel WITH (NOLOCK) 
                        ON (sel.UserSessionID=@sessionID OR sel.UserSessionID IS NULL) 
                           AND (shp.UID=sel.UID OR sel.UID IS NULL) 
                           AND (sel.LayerID=@layerID OR sel.LayerID IS NULL);";
                }

                // When prno equals PR.NULL_PRNo, @prNo is sent as DBNull below and this equality
                // then matches no rows.
                if (prno != null)
                {
                    sql2 += $@"
                  SELECT sel.UID, ISNULL({linearRefTable}.{corridorColumn}, {0}) AS 'PRNo', {selects}, sel.IsSelectedOnMap
                     {joins}
                     INNER JOIN #sel sel on [{hostTable.Name}].ID=sel.ID
                     {corridorCol}
                  WHERE {linearRefTable}.{corridorColumn}=@prNo;";
                }
                else
                {
                    sql2 += $@"
                  SELECT sel.UID, ISNULL({linearRefTable}.{corridorColumn}, {0}) AS 'PRNo', {selects}, sel.IsSelectedOnMap
                     {joins}
                     INNER JOIN #sel sel on [{hostTable.Name}].ID=sel.ID
                     {corridorCol};";
                }

                // The temp table is dropped inside the same batch after the final SELECT has
                // produced its rows.
                sql2 += @"
               DROP TABLE #sel";
            }

            // Both a missing prno and PR.NULL_PRNo become DBNull; @uid is always sent, -1
            // included.
            object prn = prno;
            if (!prno.HasValue || prno == PR.NULL_PRNo)
                prn = DBNull.Value;
            object sn = sessionID;
            if (sessionID == null)
                sn = DBNull.Value;
            DataTable dt;
            try
            {
                dt = DAL.Inline.GetDataTable(shapeDBSet.ConnectionProvider, true, sql2, "@uid", uid, "@prNo", prn,
                    "@sessionID", sn, "@layerName", (object) layerName ?? DBNull.Value);
            }
            catch (Exception ex)
            {
                // Wraps any failure with the full SQL text, keeping the original exception as the
                // inner one.
                throw new Exception("Failed Query: " + sql2, ex);
            }

            var colsList = new List<DataColumn>();
            foreach (DataColumn dc in dt.Columns)
            {
                if (columnNameToCaption.TryGetValue(dc.ColumnName, out var caption))
                {
                    dc.Caption = caption;
                }

                // A result column is hidden when some entity property maps to a column of that
                // name and that property is not browsable; columns with no matching property stay
                // visible.
                var propAtt = shapeDBSet.EntityInitializer.ColumnAttributes.FirstOrDefault(kvp => kvp.Value.Name == dc.ColumnName);
                if (propAtt.Value != null && !propAtt.Key.IsBrowsable())
                {
                    dc.ColumnMapping = MappingType.Hidden;
                }
                colsList.Add(dc);
            }

            // IsSelectedOnMap is returned only by the session-based queries; it is hidden and
            // listed a second time, and the ordinal loop skips it because it is hidden.
            if (dt.Columns.Contains("IsSelectedOnMap"))
            {
                dt.Columns["IsSelectedOnMap"].ColumnMapping = MappingType.Hidden;
                colsList.Add(dt.Columns["IsSelectedOnMap"]);
            }

            // Hidden columns are skipped, so visible columns take ordinals 0, 1, 2 in their
            // existing order and hidden ones drift to the end. For UID (visible), X (hidden), Name
            // (visible): UID goes to 0, Name to 1, and X ends at 2.
            var i = 0;
            foreach (var col in colsList)
            {
                if (col.ColumnMapping == MappingType.Hidden)
                    continue;
                col.SetOrdinal(i);
                i++;
            }

            return dt;
        }

        /// <summary>
        /// Returns the LEFT JOIN from the host table to the layer's linear-reference table under
        /// the alias linearRefTable, and gives the corridor column name read from the
        /// ColumnAttribute on that reference type's CorridorID property.
        /// </summary>
        private static string LinearReferenceJoin<T>(this RoadsoftShapeDBSet<T> shapeDBSet, out string corridorCol,
            out string linearRefTable) where T : class, IMirrorableShapeEntity, new()
        {
            linearRefTable = "linearRefTable";
            string corridorRefJoin;
            switch (shapeDBSet.ShapeLayer.LinearReferenceType)
            {
                // Layers with no reference, or with segments spanning links, get no join and
                // throw, as do values not listed.
                case LinearReferenceType.None:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    corridorCol = typeof(PointReference).GetRuntimeProperty("CorridorID")
                        .GetCustomAttribute<ColumnAttribute>().Name;
                    corridorRefJoin =
                        "LEFT JOIN Network.PointReference AS " + linearRefTable + " ON [" +
                        shapeDBSet.EntityInitializer.Table.Name + "].ID = " + linearRefTable + ".AssetID AND @layerID=" +
                        linearRefTable + ".LayerTypeID";
                    break;
                case LinearReferenceType.SegmentWithinLink:
                    corridorCol = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID")
                        .GetCustomAttribute<ColumnAttribute>().Name;
                    corridorRefJoin = "LEFT JOIN Network.LineSingleLinkReference AS " + linearRefTable + " ON [" +
                                      shapeDBSet.EntityInitializer.Table.Name + "].ID = " + linearRefTable +
                                      ".AssetID AND @layerID=" + linearRefTable + ".LayerTypeID";
                    break;
                case LinearReferenceType.SegmentSpanningLinks:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Polygon:
                    corridorCol = typeof(PolygonReference).GetRuntimeProperty("CorridorID")
                        .GetCustomAttribute<ColumnAttribute>().Name;
                    corridorRefJoin = "LEFT JOIN Network.PolygonReference AS " + linearRefTable + " ON [" +
                                      shapeDBSet.EntityInitializer.Table.Name + "].ID = " + linearRefTable +
                                      ".AssetID AND @layerID=" + linearRefTable + ".LayerTypeID";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return corridorRefJoin;
        }

        /// <summary>
        /// Appends one select expression and one join per view-calculated column attribute of the
        /// entity initializer, passing the set itself in the calculation arguments, and records
        /// each column's caption from the property's display name.
        /// </summary>
        private static void BuildCalculatedColumns(IRoadsoftShapeDBSet shapeDBSet,
            Dictionary<string, string> columnNameToCaption, out string selects, out string joins)
        {
            selects = "";
            joins = "";
            var caclArgs = new Dictionary<string, object>
            {
                {"IRoadsoftShapeDBSet", shapeDBSet},
            };
            foreach (var kvp in ((EntityDBInitializer)((IDBSet)shapeDBSet).EntityInitializer).ViewCalculatedColumnAttributes)
            {
                var viewColAtt = kvp.Value;
                var layoutAttribute = viewColAtt.GetColumnCalculation((EntityDBInitializer)((IDBSet)shapeDBSet).EntityInitializer, caclArgs);
                selects += layoutAttribute.SelectColumnSQL + ", ";
                joins += layoutAttribute.InnerJoinSQL + Environment.NewLine;
                // Add throws if that column name is already in the dictionary.
                columnNameToCaption.Add(viewColAtt.Name,
                    kvp.Key.DisplayName());
            }

            // Trim removes the trailing comma and space; with no calculated columns, selects stays
            // empty.
            selects = selects.Trim(',', ' ');
        }

        /// <summary>
        /// Display overloads return the queried table after ID columns are swapped for looked-up
        /// values; this one covers the session's whole selection on this layer.
        /// </summary>
        public static DataTable RetrieveSelectionInfoDisplayTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet,
            Guid sessionID)
            where T : class, IMirrorableShapeEntity, new()
        {
            var table = shapeDBSet.RetrieveSelectionInfoData(sessionID.ToString(), null);
            shapeDBSet.ConvertSelectionInfoTableToDisplayTable(table);
            return table;
        }

        public static DataTable RetrieveSelectionInfoDisplayTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet,
            Guid sessionID,
            PR prno) where T : class, IMirrorableShapeEntity, new()
        {
            var table = shapeDBSet.RetrieveSelectionInfoData(sessionID.ToString(), (int) prno);
            shapeDBSet.ConvertSelectionInfoTableToDisplayTable(table);
            return table;
        }

        /// <summary>
        /// By UID: the session is null and only the feature with that UID is queried.
        /// </summary>
        public static DataTable RetrieveSelectionInfoDisplayTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet, int uid)
            where T : class, IMirrorableShapeEntity, new()
        {
            var table = shapeDBSet.RetrieveSelectionInfoData(null, null, uid);
            shapeDBSet.ConvertSelectionInfoTableToDisplayTable(table);
            return table;
        }

        /// <summary>
        /// Raw overloads skip the conversion, so foreign and custom lookup columns keep their
        /// integer IDs under their original names.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet, Guid sessionID)
            where T : class, IMirrorableShapeEntity, new()
        {
            return shapeDBSet.RetrieveSelectionInfoData(sessionID.ToString(), null);
        }

        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet, Guid sessionID,
            PR prno) where T : class, IMirrorableShapeEntity, new()
        {
            return shapeDBSet.RetrieveSelectionInfoData(sessionID.ToString(), (int) prno);
        }

        /// <summary>
        /// The only overload that passes selectWholePRNo; when it is true the result holds every
        /// feature on the corridor, each with its IsSelectedOnMap flag.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet, PR pr,
            Guid sessionID, bool selectWholePRNo) where T : class, IMirrorableShapeEntity, new()
        {
            return shapeDBSet.RetrieveSelectionInfoData(sessionID.ToString(), (int) pr, selectWholePRNo: selectWholePRNo);
        }

        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> shapeDBSet, int uid)
            where T : class, IMirrorableShapeEntity, new()
        {
            return shapeDBSet.RetrieveSelectionInfoData(null, null, uid);
        }
    }
}
