using System;
using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The helpers of <see cref="TatukUtils"/> that work on map layers: extents of shapes by uid, zoom
    /// and visibility checks, field lists.
    /// </summary>
    public static partial class TatukUtils
    {
        /// <summary>
        /// The union of the extents of the layer's shapes with the given uids, grown by
        /// <paramref name="bufferPercent"/> percent; in the viewer's coordinate system unless
        /// <paramref name="inViewerCS"/> is false. Extent.Empty when none of the shapes is found.
        /// </summary>
        public static Extent GetExtent(MapLayer layer, IEnumerable<int> uids, double bufferPercent = 0, bool inViewerCS = true)
        {
            DRAROVEL_LayerVector vector = VectorOf(layer);
            IGIS_Viewer viewer = ViewerOf(vector);
            Extent result = Extent.Empty;
            bool found = false;
            foreach (int uid in uids)
            {
                DRAROVEL_Shape shape = vector.GetShape(uid);
                if (shape == null)
                    continue;
                DRAROVEL_Extent shapeExtent = shape.Extent;
                result = found ? (Extent)DRAROVEL_Utils.GisMaxExtent(result, shapeExtent) : (Extent)shapeExtent;
                found = true;
            }
            if (!found)
                return Extent.Empty;

            if (inViewerCS && viewer != null && viewer.CS != null && vector.CS != null)
                result = viewer.CS.ExtentFromCS(vector.CS, result);

            if (bufferPercent != 0)
                BufferExtent(ref result, bufferPercent, null, null);
            return result;
        }

        /// <summary>Shows the shapes with the given uids, with a margin of <paramref name="bufferPercent"/> percent.</summary>
        public static void ZoomTo(MapLayer layer, IEnumerable<int> uids, double bufferPercent)
        {
            DRAROVEL_LayerVector vector = VectorOf(layer);
            IGIS_Viewer viewer = ViewerOf(vector);
            Extent extent = GetExtent(layer, uids, bufferPercent, true);
            if (extent.Equals(Extent.Empty) || viewer == null)
                return;
            viewer.VisibleExtent = extent;
        }

        /// <summary>
        /// Whether the shapes with the given uids lie inside the visible part of the map: wholly, or when
        /// <paramref name="partly"/> is true, at least touching it.
        /// </summary>
        public static bool AllUidsVisible(MapLayer layer, IEnumerable<int> uids, bool partly)
        {
            DRAROVEL_LayerVector vector = VectorOf(layer);
            IGIS_Viewer viewer = ViewerOf(vector);
            if (viewer == null)
                return false;
            DRAROVEL_Extent visible = viewer.VisibleExtent;
            foreach (int uid in uids)
            {
                DRAROVEL_Shape shape = vector.GetShape(uid);
                if (shape == null)
                    continue;
                DRAROVEL_Extent e = shape.Extent;
                if (viewer.CS != null && vector.CS != null)
                    e = viewer.CS.ExtentFromCS(vector.CS, e);
                bool ok = partly
                    ? e.XMin <= visible.XMax && e.XMax >= visible.XMin && e.YMin <= visible.YMax && e.YMax >= visible.YMin
                    : e.XMin >= visible.XMin && e.XMax <= visible.XMax && e.YMin >= visible.YMin && e.YMax <= visible.YMax;
                if (!ok)
                    return false;
            }
            return true;
        }

        /// <summary>The field definitions of a map layer's vector layer.</summary>
        public static List<DRAROVEL_FieldInfo> GetFieldInfoList(MapLayer layer)
        {
            return GetFieldInfoList(VectorOf(layer));
        }

        private static IGIS_Viewer ViewerOf(DRAROVEL_LayerVector vector)
        {
            return vector.Viewer == null ? null : vector.Viewer.Ref;
        }

        private static DRAROVEL_LayerVector VectorOf(MapLayer layer)
        {
            if (layer == null)
                throw new ArgumentNullException("layer");
            DRAROVEL_LayerVector vector = layer.DRAROVELLayer as DRAROVEL_LayerVector;
            if (vector == null)
                throw new ArgumentException("The map layer is not a vector layer.", "layer");
            return vector;
        }
    }
}
