namespace Internal
{
using System;

    /// <summary>
    /// Text placement is read from the "txt" table's shape_line column. It is still marked as a
    /// Point shape.
    /// </summary>
    internal class VpfTextPointBuilder : VpfGeometryReader {
        public override void dKCC(
            VpfFeatureType Coverage,
            VPFFeature feature
        ) {
            int txt_id = feature.GetAttr("txt_id").GetAsInt();
            string path = Coverage.GetFeatureClass().GetPath();
            string Path2 = path;
            // When "txt" is not in the coverage folder, the tile folder named by tile_id is used
            // instead.
            if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "txt")) {
                string tile_id = feature.GetAttr("tile_id").GetAsString();
                Path2 = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + LorlaRel.RTL.__Global.Trim(Coverage.GetFeatureClass().Coverage.GetBuilder().AVPj(tile_id));
            }
            string table = LorlaRel.RENNORIX.__Global.GetPathDirSep(Path2) + "txt";
            orM txtTbl = Coverage.GetFeatureClass().GetTableCache().Open(table);
            VPFFeature row = txtTbl.FindRecord("id", txt_id);
            try {
                LorlaRel.RENNORIX.DRAROVEL_Point3DList xy = row.GetAttr("shape_line").GetAsPointList();
                feature.AssignPointCoords(xy);
            } finally {
                object obj = row;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            feature.SetFeatType(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
        }

        public VpfTextPointBuilder() {
            cc6.VTki();
        }
    }
}
