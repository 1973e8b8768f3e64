using System;
using System.Collections.Generic;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Locates points on the framework: the nearest framework segment of the road layer within a
    /// search distance gives the PR, the milepoint (the point's share of the segment's length applied
    /// to its milepoint range) and the reference point (the nearer segment end, with the distance
    /// from it, negative when measured back from the end). The framework segments read are kept for
    /// the generator's lifetime.
    /// </summary>
    public class ReferencedPointGenerator : IDisposable
    {
        /// <summary>The search distance, in metres, of each slot of the search list a caller leaves at zero.</summary>
        private const double SEARCH_STEP_METERS = 5;

        private readonly Dictionary<int, FWSegment> _Segments = new Dictionary<int, FWSegment>();

        public ReferencedPointGenerator(MapLayer roadLayer)
        {
            if (roadLayer == null) throw new ArgumentNullException("roadLayer");
            RoadLayer = roadLayer;
        }

        /// <summary>
        /// The framework segment layer the points are located on.
        /// </summary>
        public MapLayer RoadLayer { get; }

        /// <summary>
        /// Locates the point on the nearest framework segment. The search distances (in the road
        /// layer's units) are tried in order until a segment is found; a slot at zero or below is
        /// set first to its step of 5 metres (5, 10, 15 ... metres), so the list the caller keeps
        /// across calls holds the distances used. Null when no segment is within the last distance.
        /// </summary>
        public ReferencedPoint GetReferencedPoint(DRAROVEL_ShapePoint point, ref List<double> searchDistances)
        {
            if (point == null) throw new ArgumentNullException("point");
            if (searchDistances == null) throw new ArgumentNullException("searchDistances");

            var layer = (DRAROVEL_LayerVector)RoadLayer.DRAROVELLayer;
            DRAROVEL_Point mapPoint = point.GetFirstPoint();
            for (int i = 0; i < searchDistances.Count; i++)
            {
                if (searchDistances[i] <= 0)
                    searchDistances[i] = TatukUtils.UnitsMeters.ToUnits(RoadLayer.GetUnits(), SEARCH_STEP_METERS * (i + 1));

                double distance = searchDistances[i];
                int part = 0;
                DRAROVEL_Point projected = new DRAROVEL_Point(double.NaN, double.NaN);
                DRAROVEL_Shape shape = layer.LocateEx(mapPoint, searchDistances[i], -1, ref distance, ref part, ref projected);
                if (shape != null)
                    return Reference((DRAROVEL_ShapeArc)shape, mapPoint);
            }

            return null;
        }

        private ReferencedPoint Reference(DRAROVEL_ShapeArc segmentShape, DRAROVEL_Point mapPoint)
        {
            int fwSegID = Convert.ToInt32(segmentShape.GetField("ID"));
            FWSegment segment;
            if (!_Segments.TryGetValue(fwSegID, out segment))
            {
                segment = new FWSegment(fwSegID);
                _Segments[fwSegID] = segment;
            }

            DRAROVEL_Point closestPoint = new DRAROVEL_Point();
            segmentShape.Distance2Part(mapPoint, 0.0, 0, ref closestPoint);
            int p = 0, c = 0;
            double k = 0;
            double fraction = segmentShape.GetDistanceOnLine(closestPoint, ref p, ref c, ref k) / segmentShape.Length();
            decimal milepoint = decimal.Round(segment.BMP + Convert.ToDecimal(fraction) * (segment.EMP - segment.BMP), 3);

            decimal fromBegin = milepoint - segment.BMP;
            decimal toEnd = segment.EMP - milepoint;
            string ptID = fromBegin <= toEnd ? segment.BPT : segment.EPT;
            decimal referenceMiles = fromBegin <= toEnd ? fromBegin : -toEnd;

            return new ReferencedPoint((int)segmentShape.Uid, segment.PRNo, ptID, referenceMiles, milepoint, fwSegID, fwSegID, segment.BMP, segment.EMP);
        }

        public void Dispose()
        {
            _Segments.Clear();
        }
    }
}
