using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Locates points on the framework: the framework segment nearest a point (within the snap
    /// search distances) gives the PR, the milepoint (the point's share of the segment's length
    /// applied to its BMP-EMP range) and the segment. The road names of the PRs it meets are kept
    /// for the generator's life.
    /// </summary>
    public class ReferencedPointGenerator : IDisposable
    {
        /// <summary>
        /// The step, in metres, of the snap search distances filled into empty slots of the
        /// callers' list (slot i searches (i + 1) steps away).
        /// </summary>
        private const double SEARCH_STEP_METERS = 5.0;

        private readonly DRAROVEL_LayerVector _FrameworkLayer;
        private readonly DRAROVEL_CSUnits _LayerUnits;
        private readonly Dictionary<int, string> _RoadNames = new Dictionary<int, string>();

        /// <param name="frameworkLayer">The framework segment layer, loaded in a viewer.</param>
        public ReferencedPointGenerator(MapLayer frameworkLayer)
        {
            if (frameworkLayer == null)
            {
                throw new ArgumentNullException(nameof(frameworkLayer));
            }
            RoadLayer = frameworkLayer;
            _FrameworkLayer = (DRAROVEL_LayerVector)frameworkLayer.DRAROVELLayer;
            _LayerUnits = frameworkLayer.GetUnits();
        }

        /// <summary>The framework segment layer that the points are located on.</summary>
        public MapLayer RoadLayer { get; }

        /// <summary>
        /// The point located on the nearest framework segment, or null when no segment lies within
        /// the search distances. <paramref name="searchDistances"/> holds the snap search
        /// distances (layer units), tried in order; slots that are not positive are filled here.
        /// </summary>
        public ReferencedPoint GetReferencedPoint(DRAROVEL_ShapePoint point, ref List<double> searchDistances)
        {
            return GetReferencedPoint(point, null, ref searchDistances);
        }

        /// <summary>
        /// As <see cref="GetReferencedPoint(DRAROVEL_ShapePoint, ref List{double})"/>, keeping only
        /// a segment whose road has the name <paramref name="roadName"/> (case ignored); null when
        /// the nearest segment is on another road.
        /// </summary>
        public ReferencedPoint GetReferencedPoint(DRAROVEL_ShapePoint point, string roadName, ref List<double> searchDistances)
        {
            if (point == null)
            {
                throw new ArgumentNullException(nameof(point));
            }
            if (searchDistances == null)
            {
                searchDistances = new List<double>();
            }
            FillSearchDistances(searchDistances);

            DRAROVEL_Point mapPoint = point.GetFirstPoint();
            DRAROVEL_Shape segment = null;
            foreach (double searchDistance in searchDistances)
            {
                double distance = searchDistance;
                int part = 0;
                DRAROVEL_Point projected = new DRAROVEL_Point(double.NaN, double.NaN);
                segment = _FrameworkLayer.LocateEx(mapPoint, searchDistance, -1, ref distance, ref part, ref projected);
                if (segment != null)
                {
                    break;
                }
            }
            if (segment == null)
            {
                return null;
            }

            int fwSegID = System.Convert.ToInt32(segment.GetField("ID"));
            int prNo = System.Convert.ToInt32(segment.GetField("PRNo"));
            decimal bmp = System.Convert.ToDecimal(segment.GetField("BMP"));
            decimal emp = System.Convert.ToDecimal(segment.GetField("EMP"));

            string name = GetRoadName(prNo);
            if (!string.IsNullOrEmpty(roadName) && !string.Equals(name, roadName.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            DRAROVEL_Point closestPoint = new DRAROVEL_Point();
            segment.Distance2Part(mapPoint, 0.0, 0, ref closestPoint);
            DRAROVEL_ShapeArc arc = (DRAROVEL_ShapeArc)segment;
            int p = 0, c = 0;
            double k = 0;
            double distanceOnLine = arc.GetDistanceOnLine(closestPoint, ref p, ref c, ref k);
            decimal milepoint = bmp + System.Convert.ToDecimal(distanceOnLine / segment.Length()) * (emp - bmp);
            milepoint = decimal.Round(milepoint, 3);

            return new ReferencedPoint((int)point.Uid, new PR(prNo, name), null, 0m, milepoint,
                fwSegID, fwSegID, bmp, emp);
        }

        private void FillSearchDistances(List<double> searchDistances)
        {
            for (int i = 0; i < searchDistances.Count; i++)
            {
                if (searchDistances[i] <= 0)
                {
                    searchDistances[i] = VELVATEC.Tatuk.Convert.Measurement((i + 1) * SEARCH_STEP_METERS, TatukUtils.UnitsMeters, _LayerUnits);
                }
            }
            if (searchDistances.Count == 0)
            {
                searchDistances.Add(VELVATEC.Tatuk.Convert.Measurement(SEARCH_STEP_METERS, TatukUtils.UnitsMeters, _LayerUnits));
            }
        }

        private string GetRoadName(int prNo)
        {
            string name;
            if (!_RoadNames.TryGetValue(prNo, out name))
            {
                PR pr = prNo > 0 ? PR.RetrivePRs(new[] { prNo }).FirstOrDefault() : null;
                name = pr != null ? pr.Name : string.Empty;
                _RoadNames.Add(prNo, name);
            }
            return name;
        }

        /// <summary>Forgets the road names kept.</summary>
        public void Dispose()
        {
            _RoadNames.Clear();
        }
    }
}
