/*
 * Extension methods that read raw selection rows for a RoadsoftShapeDBSet as DataTables, which the
 * set then turns into entities. The session and UID overloads send one batch over the layer's _fea
 * table: a WITH block named #feat joined to vROAD_Layer and zlkMAP_Values, an UPDATE setting
 * IsSelectedOnMap, then a SELECT from the entity table. The PR overload dispatches on the layer's
 * linear reference type to three near-identical queries that join a reference table with
 * RSUser.<ShapeTable>_FEA, filtered by layer ID and an @PRNo parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public static class RoadsoftShapeDBSetSelectionInfoExtensions
    {
        /// <summary>
        /// The final SELECT returns UID, ID, PRNo, FWLinkID, MP, BMP and EMP for every entity row
        /// of this layer. It has no IsSelectedOnMap column, so ConvertSelectionInfoToListItems
        /// marks each resulting item as selected.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> myself, Guid sessionID) where T : class, IMirrorableShapeEntity, new()
        {
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);

            // The table key is built from the layer's shape table name plus "_fea", formatted by
            // the T-SQL service.
            var tableName = tsql.TableKey(myself.ShapeLayer.LayerDefaults.ShapeTable + "_fea");
            string query = @"
                WITH #feat (LegacyName,Name,ID,Shape,X,Y,LayerTypeID,UID,PRNo,FWLinkID,MP,IsSelectedOnMap)
                AS
                (
	                SELECT pr.Feat_Class,pr.Name,Feat_Id AS [ID],pr.Shape,pr.X,pr.Y,rl.ID, pr.UID,
                    CAST(plv.Value AS INT) AS [PRNo],CAST(llv.Value AS INT) AS [FWLinkID],pr.MP, CAST(0 AS BIT) AS IsSelectedOnMap
	                FROM " +  tableName + @" pr
	                INNER JOIN vROAD_Layer rl ON LOWER(rl.LegacyName) = LOWER(pr.Feat_Class)
                    LEFT JOIN zlkMAP_Values plv ON pr.PRNO_Value = plv.ID
                    LEFT JOIN zlkMAP_Values llv ON pr.FWLinkID_Value = llv.ID
	                WHERE UID=" + tableName + @".ID
                )" + Environment.NewLine + @"
                UPDATE " + tableName + @"
                SET " + tableName + @".IsSelectedOnMap = CAST(1 AS BIT)
                WHERE " + tableName + @".UID IN (SELECT UID FROM #feat)" + Environment.NewLine + @"  
                SELECT UID, ID, CorridorID AS [PRNo], LinkID AS [FWLinkID],MeasurePoint AS [MP], BeginningMP AS [BMP], EndingMP AS [EMP] FROM " + myself.EntityInitializer.Table.Name + @"
                WHERE LayerTypeID= " + myself.RoadsoftLayerType.ID;

            // The entity table is named without a schema, so it resolves against the connection's
            // default schema.
            return Inline.GetDataTable(myself.ConnectionProvider, query, 30);
        }

        /// <summary>
        /// Chooses the reference table from the layer's linear reference type; None,
        /// SegmentSpanningLinks and any other value throw ArgumentOutOfRangeException, and prno
        /// must be non-null.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> myself, PR prno, Guid sessionID, bool allowNone = false) where T : class, IMirrorableShapeEntity, new()
        {
            switch (myself.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.None:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Polygon:
                    return RetrieveSelectionInfoRawTableForPolygons(myself, prno.PRNo, sessionID, allowNone);
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    return RetrieveSelectionInfoRawTableForPoints(myself, prno.PRNo, sessionID, allowNone);
                case LinearReferenceType.SegmentWithinLink:
                    return RetrieveSelectionInfoRawTableForLines(myself, prno.PRNo, sessionID, allowNone);
                case LinearReferenceType.SegmentSpanningLinks:
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static DataTable RetrieveSelectionInfoRawTableForPolygons<T>(this RoadsoftShapeDBSet<T> myself, int prno, Guid sessionID, bool allowNone = false) where T : class, IMirrorableShapeEntity, new()
        {
            var polyRefDbSet = SharedDAL.OM.Network.PolygonReference;
            var polyRefInitializer = (EntityDBInitializer)polyRefDbSet.EntityInitializer;
            var assetIDColumnName = typeof(PolygonReference).GetRuntimeProperty("AssetID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var corridorColumnName = typeof(PolygonReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var layerTypeColumnName = typeof(PolygonReference).GetRuntimeProperty("LayerTypeID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var shapeTableName = myself.ShapeLayer.LayerDefaults.ShapeTable;
            var query = "SELECT shp.UID, " +
                       polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name + "." + assetIDColumnName + ", " +
                       polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name + "." + corridorColumnName + " AS [PRNo]" +
                          Environment.NewLine;
            query += "FROM " + polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name +
                          Environment.NewLine;
            // NOLOCK reads the shape table without waiting on locks held by other sessions.
            query += "INNER JOIN RSUser." + shapeTableName + "_FEA AS shp WITH (NOLOCK) ON " + polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name + "." + assetIDColumnName + " = shp.ID " +
                          Environment.NewLine;
            query += @"WHERE " + polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name + "." + layerTypeColumnName + "=" + myself.RoadsoftLayerType.ID + @" AND " + polyRefInitializer.Table.Schema + "." + polyRefInitializer.Table.Name + "." + corridorColumnName + "=@PRNo";

            return Inline.GetDataTable(myself.ConnectionProvider, query, new object[] { "@PRNo", prno });

        }

        /// <summary>
        /// Same query shape as the polygon version, built over the point reference table and
        /// PointReference's column mappings.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTableForPoints<T>(this RoadsoftShapeDBSet<T> myself, int prno, Guid sessionID, bool allowNone = false) where T : class, IMirrorableShapeEntity, new()
        {
            var pointRefDbSet = SharedDAL.OM.Network.PointReference;
            var pointRefInitializer = (EntityDBInitializer)pointRefDbSet.EntityInitializer;
            var assetIDColumnName = typeof(PointReference).GetRuntimeProperty("AssetID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var corridorColumnName = typeof(PointReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var layerTypeColumnName = typeof(PointReference).GetRuntimeProperty("LayerTypeID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var shapeTableName = myself.ShapeLayer.LayerDefaults.ShapeTable;

            var query = "SELECT shp.UID, " +
                       pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name + "." + assetIDColumnName + ", " +
                       pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name + "." + corridorColumnName + " AS [PRNo]" +
                          Environment.NewLine;
            query += "FROM " + pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name +
                          Environment.NewLine;
            query += "INNER JOIN RSUser." + shapeTableName + "_FEA AS shp WITH (NOLOCK) ON " + pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name + "." + assetIDColumnName + " = shp.ID " +
                          Environment.NewLine;
            query += @"WHERE " + pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name + "." + layerTypeColumnName + "=" + myself.RoadsoftLayerType.ID + @" AND " + pointRefInitializer.Table.Schema + "." + pointRefInitializer.Table.Name + "." + corridorColumnName + "=@PRNo";

            return Inline.GetDataTable(myself.ConnectionProvider, query, new object[] { "@PRNo", prno });
        }

        /// <summary>
        /// Same query shape again, built over the single-link line reference table and its column
        /// mappings.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTableForLines<T>(this RoadsoftShapeDBSet<T> myself, int prno, Guid sessionID, bool allowNone = false) where T : class, IMirrorableShapeEntity, new()
        {
            var lineSingleLinkRefDbSet = SharedDAL.OM.Network.LineSingleLinkReference;
            var lineSingleLinkRefInitializer = (EntityDBInitializer)lineSingleLinkRefDbSet.EntityInitializer;
            var assetIDColumnName = typeof(LineSingleLinkReference).GetRuntimeProperty("AssetID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var corridorColumnName = typeof(LineSingleLinkReference).GetRuntimeProperty("CorridorID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var layerTypeColumnName = typeof(LineSingleLinkReference).GetRuntimeProperty("LayerTypeID").GetCustomAttribute<ColumnAttribute>(false).Name;
            var shapeTableName = myself.ShapeLayer.LayerDefaults.ShapeTable;
            var query = "SELECT shp.UID, " +
                       lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name + "." + assetIDColumnName + ", " +
                       lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name + "." + corridorColumnName + " AS [PRNo]" +
                          Environment.NewLine;
            query += "FROM " + lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name +
                          Environment.NewLine;
            query += "INNER JOIN RSUser." + shapeTableName + "_FEA AS shp WITH (NOLOCK) ON " + lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name + "." + assetIDColumnName + " = shp.ID " +
                          Environment.NewLine;
            query += @"WHERE " + lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name + "." + layerTypeColumnName + "=" + myself.RoadsoftLayerType.ID + @" AND " + lineSingleLinkRefInitializer.Table.Schema + "." + lineSingleLinkRefInitializer.Table.Name + "." + corridorColumnName + "=@PRNo";
            return Inline.GetDataTable(myself.ConnectionProvider, query, new object[] { "@PRNo", prno });
        }

        /// <summary>
        /// Same batch as the session overload, but the final SELECT is limited to the given UID,
        /// has no layer filter and no FWLinkID column. No match gives an empty table, which
        /// RetrieveItemByUID turns into an exception through First.
        /// </summary>
        public static DataTable RetrieveSelectionInfoRawTable<T>(this RoadsoftShapeDBSet<T> myself, int selUID) where T : class, IMirrorableShapeEntity, new()
        {
            var tsql = SQLLanguageService.GetImplementation(SqlImplementation.TSQL);

            var tableName = tsql.TableKey(myself.ShapeLayer.LayerDefaults.ShapeTable + "_fea");
            // The UID is written into the text as an integer literal rather than passed as a
            // parameter.
            string query = @"
                WITH #feat (LegacyName,Name,ID,Shape,X,Y,LayerTypeID,UID,PRNo,FWLinkID,MP,IsSelectedOnMap)
                AS
                (
	                SELECT pr.Feat_Class,pr.Name,Feat_Id AS [ID],pr.Shape,pr.X,pr.Y,rl.ID, pr.UID,
                    CAST(plv.Value AS INT) AS [PRNo],CAST(llv.Value AS INT) AS [FWLinkID],pr.MP, CAST(0 AS BIT) AS IsSelectedOnMap
	                FROM " + tableName + @" pr
	                INNER JOIN vROAD_Layer rl ON LOWER(rl.LegacyName) = LOWER(pr.Feat_Class)
                    LEFT JOIN zlkMAP_Values plv ON pr.PRNO_Value = plv.ID
                    LEFT JOIN zlkMAP_Values llv ON pr.FWLinkID_Value = llv.ID
	                WHERE UID=" + tableName + @".ID
                )" + Environment.NewLine + @"
                UPDATE " + tableName + @"
                SET " + tableName + @".IsSelectedOnMap = CAST(1 AS BIT)
                WHERE " + tableName + @".UID IN (SELECT UID FROM #feat)" + Environment.NewLine + @"  
                SELECT UID, ID, CorridorID AS [PRNo], MeasurePoint AS [MP], BeginningMP AS [BMP], EndingMP AS [EMP] FROM " + myself.EntityInitializer.Table.Name + @"
                WHERE UID= " + selUID;
            
            return Inline.GetDataTable(myself.ConnectionProvider, query, 30);
        }
    }
}
