using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Builds the point shapes of an entity-mirrored asset table (the framework migration calls it for the
    /// drainage structures) from its Network.PointReference rows, as the shape creator builds the line
    /// shapes of the linear references: the point at the reference's measure point along its framework
    /// segment, or, for a GPS-located reference, the point at its latitude and longitude in the
    /// framework's projection. Only assets without a shape get one.
    /// </summary>
    public static class EntityMirrorPointShapeCreator
    {
        public static void CreateShapes(IDBConnectionProvider connectionInfo, string tableName, int layerTypeID, FWVersionInfo frameworkVersionInfo)
        {
            // the asset's shape table is its table's name behind TTK_, as TTK_Storm_DrainageStructure
            var shapeTable = "TTK_" + tableName;
            var query = string.Format(@"SELECT shp.UID, s.AssetID, s.MeasurePoint AS MP, s.IsGPSLocated, s.Latitude, s.Longitude
FROM Network.PointReference s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.LinkID=shp.ID
   LEFT JOIN RSUser.[{0}_FEA] aShp ON s.AssetID=aShp.ID
WHERE aShp.ID IS NULL AND s.LayerTypeID=@LayerTypeID
ORDER BY shp.UID, s.MeasurePoint", shapeTable.Replace("]", "]]"));

            using var dt = DALUtils.Inline.GetDataTable(connectionInfo, query, "@LayerTypeID", layerTypeID);
            if (dt.Rows.Count == 0)
                return;

            using var scratchMap = new ScratchMap();
            var projection = frameworkVersionInfo == null ? null : frameworkVersionInfo.Projection;
            if (int.TryParse(projection, out var epsg))
                scratchMap.Viewer.SetCSByEPSG(epsg);
            else if (!string.IsNullOrEmpty(projection))
                scratchMap.Viewer.SetCSByWKT(projection);

            using var fwSegLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using var assetLayer = SqlMapLayer.Load(connectionInfo, shapeTable);
            var src = (DRAROVEL_LayerVector)fwSegLayer;
            var dest = (DRAROVEL_LayerVector)assetLayer;

            var curUid = -1;
            DRAROVEL_Shape fwSeg = null;
            var bmp = 0d;
            var emp = 0d;
            foreach (DataRow r in dt.Rows)
            {
                if (curUid != (int)r["UID"])
                {
                    curUid = (int)r["UID"];
                    fwSeg = src.GetShape(curUid);
                    if (fwSeg != null)
                    {
                        bmp = double.Parse(fwSeg.GetField("Bmp").ToString());
                        emp = double.Parse(fwSeg.GetField("Emp").ToString());
                    }
                }
                if (fwSeg == null)
                    continue;

                DRAROVEL_Point pt;
                double.TryParse(r["Latitude"].ToSafeString(), out var lat);
                double.TryParse(r["Longitude"].ToSafeString(), out var lon);
                bool.TryParse(r["IsGPSLocated"].ToSafeString(), out var hasGPS);
                if (hasGPS && lat != 0 && lon != 0)
                {
                    pt = ((DRAROVEL_Shape)TatukUtils.ShapeFromLatLon(lat, lon, scratchMap.Viewer.CS)).GetFirstPoint();
                }
                else
                {
                    var pct = SharedUtils.PercentOfSegment(bmp, emp, double.Parse(r["MP"].ToString()));
                    if (pct > 1)
                        pct = 1;
                    pt = ((DRAROVEL_ShapeArc)fwSeg).GetPointOnLine(pct * fwSeg.Length());
                }

                var newShp = dest.CreateShape(DRAROVEL_ShapeType.Point);
                newShp.Lock(DRAROVEL_Lock.Extent);
                newShp.AddPart();
                newShp.AddPoint(pt);
                newShp.Unlock();
                newShp.SetField("ID", (int)r["AssetID"]);
            }

            dest.SaveAll();
        }
    }
}
