/*
 * A toggleable scratch layer that collects points. The points can be read back as a line, a point
 * or a polygon shape. Events report count changes and shapes added or removed.
 */
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface ITemporaryEditLayerNotifier : IToggleableFeature
    {
        void ClearScratchLayer();
        DRAROVEL_Shape PointsAsLine();
        DRAROVEL_Shape PointsAsPoint();
        DRAROVEL_Shape PointsAsPolygon();
        int PointCount { get; }
        event System.EventHandler PointCountChanged;
        event System.EventHandler ShapeAdded;
        event System.EventHandler ShapeRemoved;
    }
}
