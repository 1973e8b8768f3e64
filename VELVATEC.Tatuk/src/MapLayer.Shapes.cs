using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// Copies the shapes of one layer into another; with <paramref name="truncate"/> the target's shapes
        /// are dropped first. The target is saved.
        /// </summary>
        public static void ImportLayer(MapLayer source, MapLayer target, bool truncate)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (target == null) throw new ArgumentNullException("target");
            DRAROVEL_LayerVector from = source.RequireOpen();
            DRAROVEL_LayerVector to = target.RequireOpen();
            to.ImportLayer(from, from.Extent, DRAROVEL_ShapeType.Unknown, string.Empty, truncate);
            to.SaveAll();
        }

        /// <summary>
        /// The fields of the layer.
        /// </summary>
        public IEnumerable<DRAROVEL_FieldInfo> GetFieldInfoList()
        {
            return RequireOpen().Fields.Where(f => !f.Deleted).ToList();
        }

        /// <summary>
        /// The shape nearest the point within <paramref name="precision"/> (map units), or null.
        /// </summary>
        public DRAROVEL_Shape Locate(DRAROVEL_Point point, double precision)
        {
            return RequireOpen().Locate(point, precision);
        }

        /// <summary>
        /// Flashes the shape on the viewer.
        /// </summary>
        public void FlashShape(int uid)
        {
            FlashShape(uid, 2, 100);
        }

        /// <summary>
        /// Flashes the shape on the viewer <paramref name="times"/> times, <paramref name="delay"/> ms apart.
        /// </summary>
        public void FlashShape(int uid, int times, int delay)
        {
            if (Viewer == null) return;
            RequireOpen().FlashShape(uid, times, delay);
        }

        /// <summary>
        /// Flashes each shape on the viewer.
        /// </summary>
        public void FlashShapes(IEnumerable<int> uids)
        {
            if (uids == null) return;
            foreach (int uid in uids) FlashShape(uid);
        }
    }
}
