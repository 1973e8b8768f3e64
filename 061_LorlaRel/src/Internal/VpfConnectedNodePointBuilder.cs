/*
 * Builds a point geometry from a connected node table. The feature's cnd_id attribute selects the
 * row with that id in the "cnd" table. That row's coordinate list becomes the feature's points,
 * and the feature is then marked as a Point.
 */
namespace Internal
{
using System;

    internal class VpfConnectedNodePointBuilder : VpfGeometryReader {
        public override void dKCC(
            VpfFeatureType Coverage,
            VPFFeature feature
        ) {
            int cnd_id = feature.GetAttr("cnd_id").GetAsInt();
            string path = Coverage.GetFeatureClass().GetPath();
            string Path2 = path;
            // If the feature class directory has no cnd table, the coverage is tiled. The
            // feature's tile_id goes through the builder's AVPj to get a directory name, and that
            // name is trimmed and joined to the path. Cnd is then read from that subdirectory.
            if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "cnd")) {
                string tile_id = feature.GetAttr("tile_id").GetAsString();
                Path2 = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + LorlaRel.RTL.__Global.Trim(Coverage.GetFeatureClass().Coverage.GetBuilder().AVPj(tile_id));
            }
            string table = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "cnd";
            // The table is opened through the feature class's table cache and is not freed here;
            // only the looked-up row is freed, in the finally block.
            orM cndTbl = Coverage.GetFeatureClass().GetTableCache().Open(table);
            VPFFeature row = cndTbl.FindRecord("id", cnd_id);
            try {
                LorlaRel.RENNORIX.DRAROVEL_Point3DList xy = row.GetAttr("coordinate").GetAsPointList();
                feature.AssignPointCoords(xy);
            } finally {
                object obj = row;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            // The shape type is set only after the points are assigned, so if the lookup or the
            // point read throws, the row is still freed and the type is left as it was.
            feature.SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
        }

        public VpfConnectedNodePointBuilder() {
            cc6.VTki();
        }
    }
}
