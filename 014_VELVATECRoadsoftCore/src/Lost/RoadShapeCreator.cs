using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Builds the road segment shapes of the map from the framework's road data: each road segment
    /// is the stretch of its framework segment's shape between the segment's BMP and EMP, as the
    /// shape creator cuts the linear pavement markings.
    /// </summary>
    public class RoadShapeCreator
    {
        public event ShapeCreatorStatusUpdatedEventHandler ShapeCreatorStatusUpdated;

        private const string GET_SEGMENTS =
            @"SELECT shp.UID, s.ID, s.FWSegID, s.BMP, s.EMP, shp.BMP AS FWBMP, shp.EMP AS FWEMP, shp.Name AS Label
FROM dbo.ROAD_Segment s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID";

        /// <summary>Builds the shapes of all road segments into a new road layer.</summary>
        public void CreateRoadShapes(IDBConnectionProvider connectionInfo)
        {
            var layerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road);
            BuiltinMapLayer.CreateDBLayer(layerName);

            using var dt = DALUtils.Inline.GetDataTable(connectionInfo, GET_SEGMENTS + " ORDER BY shp.UID, s.BMP", 60 * 60);
            using var fwSegLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using var roadLayer = SqlMapLayer.Load(connectionInfo, layerName);
            AddShapes((DRAROVEL_LayerVector)fwSegLayer, (DRAROVEL_LayerVector)roadLayer, dt.Rows.Cast<DataRow>().ToList());
        }

        /// <summary>
        /// Replaces the shapes of the road segments on the given framework segments (the callers hand on
        /// the framework segments they split or edited) by new ones built from the database.
        /// </summary>
        public void CreateRoadShapes(IDBConnectionProvider connectionInfo, IEnumerable<int> segmentIDs)
        {
            var ids = (segmentIDs ?? Enumerable.Empty<int>()).Distinct().ToList();
            if (ids.Count == 0)
                return;

            var rows = new List<DataRow>();
            foreach (var id in ids)
            {
                var dt = DALUtils.Inline.GetDataTable(connectionInfo, GET_SEGMENTS + " WHERE s.FWSegID=@FWSegID ORDER BY s.BMP", "@FWSegID", id);
                rows.AddRange(dt.Rows.Cast<DataRow>());
            }

            using var fwSegLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using var roadLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road));
            var dest = (DRAROVEL_LayerVector)roadLayer;

            // the old shapes of the road segments on these framework segments go first
            var oldUids = new List<long>();
            foreach (var id in ids)
            {
                foreach (DRAROVEL_Shape shp in dest.Loop(dest.Extent, "FWSegID=" + id))
                    oldUids.Add(shp.Uid);
            }
            foreach (var uid in oldUids)
                dest.Delete(uid);

            AddShapes((DRAROVEL_LayerVector)fwSegLayer, dest, rows);
        }

        private void AddShapes(DRAROVEL_LayerVector src, DRAROVEL_LayerVector dest, List<DataRow> rows)
        {
            var i = 0;
            var pctDone = 0;
            foreach (var r in rows)
            {
                var fw = (DRAROVEL_ShapeArc)src.GetShape((int)r["UID"]);
                if (fw != null)
                {
                    var fwBmp = double.Parse(r["FWBMP"].ToString());
                    var fwEmp = double.Parse(r["FWEMP"].ToString());
                    var bpct = SharedUtils.PercentOfSegment(fwBmp, fwEmp, double.Parse(r["BMP"].ToString()));
                    var epct = SharedUtils.PercentOfSegment(fwBmp, fwEmp, double.Parse(r["EMP"].ToString()));
                    var cut = fw.GetSegment(bpct * fw.Length(), epct * fw.Length());
                    if (cut != null)
                    {
                        var newFea = dest.AddShape(cut);
                        newFea.SetField("ID", (int)r["ID"]);
                        newFea.SetField("FWSegID", (int)r["FWSegID"]);
                        newFea.SetField("Label", r["Label"].ToSafeString());
                    }
                }

                i++;
                var newval = i * 100 / rows.Count;
                if (newval != pctDone)
                {
                    pctDone = newval;
                    OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs(pctDone));
                }

                if (i % 10000 == 0)
                    dest.SaveData();
            }

            OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs(-1));
            OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs("saving road shapes"));
            dest.SaveAll();
        }

        protected void OnShapeCreatorStatusUpdated(ShapeCreatorEventArgs e)
        {
            ShapeCreatorStatusUpdated?.Invoke(this, e);
        }
    }
}
