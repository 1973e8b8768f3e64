using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
   /// <summary>
   /// Extensions that read the records attached to shape features, either the features in a user's
   /// map selection or a single feature by UID, into a DataTable.
   /// </summary>
   public static class RoadsoftShapeDBSetSubEntitySelectionInfoExtensions
   {
      public static IEnumerable<TSubEntity> RetreiveAssociationBySelection<T, TSubEntity>(this RoadsoftShapeDBSet<T> shapeDBSet,
                                                                                          Guid                       sessionID,
                                                                                          DBSet<TSubEntity>          editDBSet)
         where T : class, IMirrorableShapeEntity, new()
         where TSubEntity : IEntityModel, IDatabaseEntity, new()
      {
         DataTable retrieved = RetrieveSubEntitySelectionInfoData(sessionID.ToString(), (int) PR.NoPRNo, -1, false);
         // This is an iterator, so nothing is retrieved until the result is enumerated, and each
         // enumeration runs the retrieval again.
         foreach (DataRow row in retrieved.Rows)
         {
            TSubEntity se = ((DBSetInternal<TSubEntity>) editDBSet).ToEntity(row, true);
            se.DatabaseStateInitialized();
            yield return se;
         }
      }

      private static DataTable RetrieveSubEntitySelectionInfoData(string sessionID, int? prno, int uid = -1, bool asDisplayNames = true)
      {
         throw new NotImplementedExceptionEx("RetrieveSubEntitySelectionInfoData");
      }
      
      // Public API that allows creation of a SubEntity Table without PR Number.
      public static DataTable RetrieveSubEntitySelectionInfoRawTable(this IRoadsoftShapeDBSet shapeDBSet,
                                                                     IRelationshipResolver    subEntityRelationship,
                                                                     Guid                     sessionID)
      {
         // A prno of 0 becomes DBNull below, so the result is not filtered by PR number.
         return shapeDBSet.RetrieveSubEntitySelectionInfoData(subEntityRelationship, false, true, sessionID.ToString(), 0);
      }

      /// <summary>
      ///    Creates a datatable of all columns in the "SubEntity" table.
      ///    If the SubEntity has a Custom Data Table, its columns are included as well.
      /// </summary>
      /// <param name="shapeDBSet">The ShapeDBSet</param>
      /// <param name="subEntityRelationship">The relationship between the ShapeDBSet and SubEntity definition</param>
      /// <param name="sessionID">The SessionID to use for determining Shape Entity selection</param>
      ///<param name="prno">The PR Working set</param>
      /// <param name="uid">The specific shape UID to use</param>
      private static DataTable RetrieveSubEntitySelectionInfoData(this IRoadsoftShapeDBSet shapeDBSet,
                                                                  IRelationshipResolver    subEntityRelationship,
                                                                  bool                     includeAssetFields,
                                                                  bool                     includeLocationFields,
                                                                  string                   sessionID,
                                                                  int?                     prno,
                                                                  int                      uid = -1)
      {
         // ASSUMPTIONS AND LIMITATIONS:
         // *This assumes the relationship in the "From" clause is always only going to be a single join on a shape with a subentity via OnPrimaryKey and singly mapped.
         ISQLLanguageService language =
            SQLLanguageService.GetImplementation(SqlImplementation.SqlServer);

         // Each select-list build below adds column-name-to-caption pairs here. After the query,
         // these pairs set the DataTable column captions.
         Dictionary<string, string> columnToDisplayMap = new Dictionary<string, string>();
         IDBSet subEntityEditDBSet = shapeDBSet.DBContext.GetDBSet(subEntityRelationship.ForeignInitializer);

         DALRINOR.Common.DB.PCL.TableAttribute featureAndIntervalTable = shapeDBSet.EntityInitializer.Table;
         string shapeDBTable = shapeDBSet.ShapeLayer.LayerDefaults.ShapeTable;
         string layerName = shapeDBSet.ShapeLayer.LayerDefaults.Name;

         // A left outer join keeps a shape row even when it has no sub-entity record. That row's
         // sub-entity columns come back as null.
         string subassetShapeJoinCommon = subEntityRelationship.BuildJoin(JoinType.LeftOuter);
         // We'll add the Junction Table if it has one.
         string junctionTableFieldTerm = "";
         // Only a non-default junction table adds its own columns to the select list.
         if (subEntityRelationship.RelData.HasJunctionTable &&
             !subEntityRelationship.RelData.JunctionTable.IsDefaultJunctionTable)
         {
            junctionTableFieldTerm = language.BuildCommaDelimetedSelectList(
               subEntityRelationship.RelData.JunctionTable.EntityDescriptor,
               false, columnToDisplayMap, null, null, true);
         }

         // If the subEntityDBSet has no Custom Fields, then we can simply query that subentity table for the columns
         // And Return them.
         string subEntityFieldTerm;
         string fromClause;
         // The custom table is joined with an inner join on the sub-entity ID. A shape row without
         // a sub-entity record, or a sub-entity without a custom-table row, is therefore dropped.
         if (subEntityEditDBSet.CustomFieldHelper.HasCustomFields)
         {
            subEntityFieldTerm = language.BuildCommaDelimetedSelectList(subEntityEditDBSet.EntityInitializer, 
                                                                        false, 
                                                                        columnToDisplayMap,
                                                                        subEntityEditDBSet.CustomFieldHelper.CustomFieldsDBSet.CustomColumns,
                                                                        ((IDBSet)subEntityEditDBSet.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer.Table,
                                                                        false);
            fromClause = language.BuildEntityFromAndJoins(shapeDBSet.EntityInitializer, false, null);
            fromClause = fromClause + Environment.NewLine + subassetShapeJoinCommon;
            DALRINOR.Common.DB.PCL.TableAttribute customTable = ((IDBSet)subEntityEditDBSet.CustomFieldHelper.CustomFieldsDBSet).EntityInitializer.Table;
            fromClause =
               fromClause +
               Environment.NewLine +
               $"INNER JOIN [{customTable.Schema}].[{customTable.Name}] ON [{customTable.Schema}].[{customTable.Name}].[ID] = [{subEntityEditDBSet.EntityInitializer.Table.Schema}].[{subEntityEditDBSet.EntityInitializer.Table.Name}].[ID]";
         }
         else
         {
            subEntityFieldTerm =
               language.BuildCommaDelimetedSelectList(subEntityEditDBSet.EntityInitializer, false, columnToDisplayMap, null, null, false);
            fromClause = language.BuildEntityFromAndJoins(shapeDBSet.EntityInitializer, false, null);
            fromClause = fromClause + Environment.NewLine + subassetShapeJoinCommon;
         }

         // Okay. Having craptons of SP's executing every time we (always) want one of these tables was neither efficient
         // Nor effective. We need to embed the equivalent SQL into this library.

         if (!junctionTableFieldTerm.IsNullOrEmpty())
         {
            subEntityFieldTerm = subEntityFieldTerm + ", " + junctionTableFieldTerm;
         }

         // Every supported case must set this join, because the SQL always reads PRNo from the
         // linearRefTable alias.
         string pointReferenceJoin = "";
         string corridorColumn;

         LinearReferenceType linearReference = shapeDBSet.ShapeLayer.LinearReferenceType;
         // Only point layers and single-link segment layers have a linear reference table here.
         // Every other type throws before any SQL runs.
         switch (linearReference)
         {
            case LinearReferenceType.None:
               throw new ArgumentOutOfRangeException();
            case LinearReferenceType.PointAsPoint:
            case LinearReferenceType.PointAsPerpendicularLine:
               pointReferenceJoin =
                  $"LEFT JOIN Network.PointReference AS linearRefTable ON [{featureAndIntervalTable.Name}].ID = linearRefTable.ID AND @layerID=linearRefTable.LayerTypeID";
               // The corridor column name is read from the entity's ColumnAttribute, so the SQL
               // follows the mapped column name.
               corridorColumn = typeof(PointReference).GetRuntimeProperty("CorridorID")
                                                      .GetCustomAttribute<DALRINOR.Common.DB.PCL.ColumnAttribute>().Name;
               break;
            case LinearReferenceType.SegmentWithinLink:
               pointReferenceJoin =
                  $"LEFT JOIN Network.LineSingleLinkReference AS linearRefTable ON [{featureAndIntervalTable.Name}].ID = linearRefTable.ID AND @layerID=linearRefTable.LayerTypeID";
               corridorColumn = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID")
                                                               .GetCustomAttribute<DALRINOR.Common.DB.PCL.ColumnAttribute>().Name;
               break;
            case LinearReferenceType.SegmentSpanningLinks:
               throw new ArgumentOutOfRangeException();
            default:
               throw new ArgumentOutOfRangeException();
         }

         // A null @sessionID returns the one feature matching @uid. Otherwise the query returns
         // the session's selected features on this layer, filtered by @prNo when it is set. The
         // {0} inserts a literal 0, so a feature with no linear reference reports PRNo 0. @layerID
         // comes from the layer name and limits both the selection and the linear reference join.
         string sql = $@"
                  DECLARE @layerID INT;
                  SET @layerID=(SELECT dbo.MapLayerID(@layerName));
                  IF @sessionID IS NULL
                     SELECT shp.UID, ISNULL(linearRefTable.{corridorColumn}, {0}) AS 'PRNo', {subEntityFieldTerm} 
                        {fromClause}
                        INNER JOIN RSUser.{shapeDBTable}_FEA AS shp WITH (NOLOCK) ON [{featureAndIntervalTable.Name}].ID = shp.ID
                        {pointReferenceJoin}
                        WHERE shp.[UID] = @uid;
                  ELSE
                     BEGIN
                        /* I added this stuff when I found that a direct join between
                         * MapSelection and the Shape Table with the Where Clause
                         * really slowed down the query. This way is much faster.  
                         * We further found that using a temp table (versus a CTE or a TableVariable) is 
                         * in some cases orders of magnitude faster. 
                         * DECLARE @layerID INT;
                         * SET @layerID=(SELECT dbo.MapLayerID(@layerName));
                        */

                        CREATE TABLE #sel (ID INT NOT NULL PRIMARY KEY, UID INT NOT NULL);
                        INSERT INTO #sel
                        SELECT shp.ID, shp.UID 
                           FROM RSUser.{shapeDBTable}_FEA shp WITH (NOLOCK) 
                           INNER JOIN dbo.MapSelection sel WITH (NOLOCK) ON shp.UID=sel.UID
                        WHERE sel.UserSessionID=@sessionID AND sel.LayerID=@layerID;

                        /* Also, don't get cute and try to short circuit things with
                         * vw.PRNo=ISNULL(@prNo, vw.PRNo).  It's actually slower. */
                        IF @prNo IS NOT NULL
                           SELECT sel.UID, ISNULL(linearRefTable.{corridorColumn}, {0}) AS 'PRNo', {subEntityFieldTerm}
                              {fromClause}
                              INNER JOIN #sel sel on [{featureAndIntervalTable.Name}].ID=sel.ID
                              {pointReferenceJoin}
                           WHERE linearRefTable.{corridorColumn}=@prNo;
                        ELSE 
                           SELECT sel.UID, ISNULL(linearRefTable.{corridorColumn}, {0}) AS 'PRNo', {subEntityFieldTerm}
                              {fromClause}
                              INNER JOIN #sel sel on [{featureAndIntervalTable.Name}].ID=sel.ID
                              {pointReferenceJoin};

                        DROP TABLE #sel
                     END";

         // To deal with the ADO.NET Dataset/Table and DataAdapter, 
         // we cannot bind a NULL to a PRparameter, we have to use DBNull.  From the ADO.NET Documentation: 
         //
         // A null value in the framework is different from a null value in a database. A null value in a database, as specified by SQL, means unknown or missing data.
         // A null value in the framework has the syntax DBNull and is a singleton value used to represent a nonexistent value in a database column, namely null or Nothing in Visual Basic.
         object prValue = prno;
         // Zero is treated the same as null. For example, prno 0 sends DBNull, which takes the
         // unfiltered ELSE branch and returns every selected feature.
         if (prno == null || prno.Value == 0)
         {
            prValue = DBNull.Value;
         }

         // A null sessionID sends DBNull and selects the single-feature branch, which looks up
         // @uid. The default uid of -1 is used when no UID is given.
         object sessionParam = sessionID;
         if (sessionParam == null)
         {
            sessionParam = DBNull.Value;
         }

         DataTable subEntityInfoTable =
            DALUtils.Inline.GetDataTable(
               ((IDAL) shapeDBSet).ConnectionProvider,
               true, sql,
               "@uid", uid, "@prNo", prValue, "@sessionID", sessionParam, "@layerName", layerName);

         // Columns are copied to a separate list first so that SetOrdinal does not reorder the
         // collection while it is being enumerated.
         List<DataColumn> orderColumn = new List<DataColumn>();

         foreach (DataColumn dc in subEntityInfoTable.Columns)
         {
            string useName;
            if (columnToDisplayMap.TryGetValue(dc.ColumnName, out useName))
            {
               dc.Caption = useName;
            }

            // The shape entity's column attributes are matched by column name. When nothing
            // matches, FirstOrDefault returns a default pair whose Value is null. Such columns,
            // including sub-entity columns, are never hidden here.
            var browsableViz = shapeDBSet.EntityInitializer.ColumnAttributes.FirstOrDefault(
               kvp => kvp.Value.Name == dc.ColumnName);
            if (browsableViz.Value != null && !browsableViz.Key.IsBrowsable())
            {
               dc.ColumnMapping = MappingType.Hidden;
            }

            orderColumn.Add(dc);
         }

         // Visible columns move to the front and keep their relative order. Hidden ones end up
         // after them. For example, A(hidden), B, C becomes B, C, A.
         int i = 0;
         foreach (DataColumn column in orderColumn)
         {
            if (column.ColumnMapping != MappingType.Hidden)
            {
               column.SetOrdinal(i);
               i++;
            }
         }

         return subEntityInfoTable;
      }
   }
}
