/*
 * Builds a point geometry from an entity node table. The feature's end_id attribute selects the
 * row with that id in the "end" table. The row's coordinate list is copied into the feature as its
 * points, and the feature is marked as a Point.
 */
namespace Internal
{
using System;

    internal class VpfEntityNodePointBuilder : VpfGeometryReader {
        public override void dKCC(
            VpfFeatureType Coverage,
            VPFFeature feature
        ) {
            int node_id = feature.GetAttr("end_id").GetAsInt();
            string path = Coverage.GetFeatureClass().GetPath();

            string Path2 = path;
            // Without an end table directly under the feature class path, the table is looked for
            // under a tile directory. That directory's name comes from passing the feature's
            // tile_id through AVPj and trimming the result.
            if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "end")) {
                string tile_id = feature.GetAttr("tile_id").GetAsString();
                Path2 = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + LorlaRel.RTL.__Global.Trim(Coverage.GetFeatureClass().Coverage.GetBuilder().AVPj(tile_id));
            }
            string table = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "end";
            // The table belongs to the feature class's table cache and is left open for later
            // lookups; only the matching row is freed below.
            orM endCLASS = Coverage.GetFeatureClass().GetTableCache().Open(table);
            VPFFeature row = endCLASS.FindRecord("id", node_id);
            try {
                LorlaRel.RENNORIX.DRAROVEL_Point3DList xy = row.GetAttr("coordinate").GetAsPointList();
                feature.AssignPointCoords(xy);
            } finally {
                object obj = row;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            // Point is set only once the coordinates are in place; a throw from FindRecord or
            // GetAsPointList leaves the type unchanged after the row is freed.
            feature.SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
        }

        public VpfEntityNodePointBuilder() {
            cc6.VTki();
        }
    }
}
