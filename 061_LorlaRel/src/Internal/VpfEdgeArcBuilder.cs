/*
 * Builds a line geometry from an edge table. The feature's edg_id attribute selects a row in
 * "edg", whose "coordinates" list (plural, unlike the node tables) becomes the feature's points.
 * The feature is then marked as an Arc.
 */
namespace Internal
{
using System;

    internal class VpfEdgeArcBuilder : VpfGeometryReader {
        public override void dKCC(
            VpfFeatureType Coverage,
            VPFFeature feature
        ) {
            int edg_id = feature.GetAttr("edg_id").GetAsInt();
            string path = Coverage.GetFeatureClass().GetPath();
            string Path2 = path;
            // An edg table missing from the feature class directory means tiled data. The
            // feature's tile_id is mapped through AVPj to a tile directory name, trimmed, and edg
            // is then read inside that directory.
            if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "edg")) {
                string tile_id = feature.GetAttr("tile_id").GetAsString();
                Path2 = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + LorlaRel.RTL.__Global.Trim(Coverage.GetFeatureClass().Coverage.GetBuilder().AVPj(tile_id));
            }
            string table = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "edg";
            // The edge table is taken from the feature class's shared cache, so repeated features
            // reuse it; this method frees only the row it finds.
            orM edgeTbl = Coverage.GetFeatureClass().GetTableCache().Open(table);
            VPFFeature row = edgeTbl.FindRecord("id", edg_id);
            try {
                LorlaRel.RENNORIX.DRAROVEL_Point3DList xy = row.GetAttr("coordinates").GetAsPointList();
                feature.AssignPointCoords(xy);
            } finally {
                object obj = row;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            // Arc is set after the points are assigned, so an exception during the lookup skips it
            // while the finally block still frees the row.
            feature.SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc);
        }

        public VpfEdgeArcBuilder() {
            cc6.VTki();
        }
    }
}
