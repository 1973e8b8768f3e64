using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Rebuilds the map shapes of single sidewalks from their framework segment, as the shape creator
    /// builds all of them: the stretch between the sidewalk's BMP and EMP, offset to its side.
    /// </summary>
    public class SidewalkShapeCreator
    {
        public event ShapeCreatorStatusUpdatedEventHandler ShapeCreatorStatusUpdated;

        /// <summary>
        /// The inner join yields no row for a sidewalk whose framework segment has no shape, so no
        /// new shape is built for it.
        /// </summary>
        private const string GET_SIDEWALK =
            "SELECT shp.UID, s.ID, s.BMP, s.EMP, s.Side FROM dbo.Sidewalk s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID WHERE s.ID=@ID";

        /// <summary>
        /// Replaces the shapes of the sidewalks with the given IDs by new ones built from the database.
        /// </summary>
        public void CreateShapes(IDBConnectionProvider connectionInfo, List<int> sidewalkIDs)
        {
            // Duplicates are dropped so a sidewalk is drawn once and counted once for progress. An
            // empty list returns before any layer is loaded.
            var ids = sidewalkIDs.Distinct().ToList();
            if (ids.Count == 0)
                return;

            // Both layers are disposed when the method ends, after SaveAll.
            using var fwSegLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment));
            using var sidewalkLayer = SqlMapLayer.Load(connectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Sidewalk));
            var src = (DRAROVEL_LayerVector)fwSegLayer;
            var dest = (DRAROVEL_LayerVector)sidewalkLayer;

            // the old shapes of these sidewalks go first
            var oldUids = new List<long>();
            // UIDs are collected first and deleted afterwards, so the layer is not changed while
            // Loop walks it.
            foreach (var id in ids)
            {
                foreach (DRAROVEL_Shape shp in dest.Loop(dest.Extent, "ID=" + id))
                    oldUids.Add(shp.Uid);
            }
            foreach (var uid in oldUids)
                dest.Delete(uid);

            var i = 0;
            var pctDone = 0;
            foreach (var id in ids)
            {
                using var dt = DALUtils.Inline.GetDataTable(connectionInfo, GET_SIDEWALK, "@ID", id);
                foreach (DataRow r in dt.Rows)
                {
                    var fw = (DRAROVEL_ShapeArc)src.GetShape((int)r["UID"]);
                    // A missing framework shape skips the row, and the sidewalk's old shape,
                    // already deleted, is not replaced.
                    if (fw == null)
                        continue;

                    var fwBpct = double.Parse(fw.GetField("Bmp").ToString());
                    var fwEpct = double.Parse(fw.GetField("Emp").ToString());
                    var bmp = double.Parse(r["BMP"].ToString());
                    var emp = double.Parse(r["EMP"].ToString());
                    var side = short.Parse(r["Side"].ToString());
                    var label = side != (short)SideOfStreetOffset.Left ? "Right" : "Left";

                    var pct = SharedUtils.PercentOfSegment(fwBpct, fwEpct, bmp) * fw.Length();
                    var segment = fw.GetSegment(pct);
                    // The second fraction is measured from the sidewalk's BMP, not the
                    // framework's, because the segment cut above starts at that BMP.
                    pct = SharedUtils.PercentOfSegment(bmp, fwEpct, emp) * segment.Length();
                    var cut = segment.GetSegment(0, pct);
                    DRAROVEL_ShapeArc aChain = null;
                    DRAROVEL_ShapeArc aChainREV = null;
                    TatukUtils.CreateOffsetLines(cut, 5, out aChain, out aChainREV);

                    // A side of 0 or below takes the reversed offset line and any other side the
                    // forward one. The label is "Left" only for SideOfStreetOffset.Left.
                    var newShp = side <= 0 ? (DRAROVEL_ShapeArc)aChainREV.CreateCopy() : (DRAROVEL_ShapeArc)aChain.CreateCopy();
                    var newFea = dest.AddShape(newShp);
                    newFea.SetField("ID", (int)r["ID"]);
                    newFea.SetField("Label", label);
                }

                i++;
                // Integer percent, raised only when it changes. For example, 3 IDs give 33, 66 and
                // 100.
                var newval = i * 100 / ids.Count;
                if (newval != pctDone)
                {
                    pctDone = newval;
                    OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs(pctDone));
                }
            }

            // -1 is sent before the saving message. Nothing reaches storage until SaveAll, after
            // every sidewalk is rebuilt.
            OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs(-1));
            OnShapeCreatorStatusUpdated(new ShapeCreatorEventArgs("saving sidewalk shapes"));
            dest.SaveAll();
        }

        protected void OnShapeCreatorStatusUpdated(ShapeCreatorEventArgs e)
        {
            ShapeCreatorStatusUpdated?.Invoke(this, e);
        }
    }
}
