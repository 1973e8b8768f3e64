using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Helpers over the GIS kernel: angle and unit constants, extents of shapes, pixel to map distances,
    /// offset lines and points along arcs.
    /// </summary>
    public static partial class TatukUtils
    {
        public const double DEGREES_TO_RADIANS = Math.PI / 180.0;
        public const double RADIANS_TO_DEGREES = 180.0 / Math.PI;

        private const int EPSG_METRE = 9001;
        private const int EPSG_US_SURVEY_FOOT = 9003;
        private const int EPSG_STATUTE_MILE = 9093;
        private const int EPSG_WGS84 = 4326;

        /// <summary>
        /// The offset of <see cref="CreateOffsetLines(DRAROVEL_ShapeArc, out DRAROVEL_ShapeArc, out DRAROVEL_ShapeArc)"/>
        /// in layer units: the guardrail lines drawn with it are placed 10 metres beside the road, as the guardrail
        /// form places them (value chosen from the callers: the guardrail form's 10 m and the linear shapes' 10).
        /// </summary>
        public const double DEFAULT_OFFSET_DISTANCE = 10.0;

        /// <summary>The step between the search distances of a GPS position's search, in metres.</summary>
        private const double SEARCH_STEP_METERS = 10.0;

        /// <summary>The field of a segment layer holding the road's name (the name the segment editor reads).</summary>
        private const string ROAD_NAME_FIELD = "PRName";

        private static readonly Random _Random = new Random();
        private static DRAROVEL_Topology _TatukTopology;

        /// <summary>Metres.</summary>
        public static DRAROVEL_CSUnits UnitsMeters
        {
            get { return DRAROVEL_Utils.CSUnitsList.ByEPSG(EPSG_METRE); }
        }

        /// <summary>US survey feet.</summary>
        public static DRAROVEL_CSUnits UnitsUSFeet
        {
            get { return DRAROVEL_Utils.CSUnitsList.ByEPSG(EPSG_US_SURVEY_FOOT); }
        }

        /// <summary>Statute miles.</summary>
        public static DRAROVEL_CSUnits UnitsMiles
        {
            get { return DRAROVEL_Utils.CSUnitsList.ByEPSG(EPSG_STATUTE_MILE); }
        }

        /// <summary>The WGS 84 geographic coordinate system.</summary>
        public static DRAROVEL_CSCoordinateSystem WGS84CoordinateSystem
        {
            get { return DRAROVEL_CSFactory.ByEPSG(EPSG_WGS84); }
        }

        /// <summary>One topology engine shared by the callers (buffers, unions, offsets).</summary>
        public static DRAROVEL_Topology TatukTopology
        {
            get
            {
                if (_TatukTopology == null)
                    _TatukTopology = new DRAROVEL_Topology();
                return _TatukTopology;
            }
        }

        /// <summary>The map distance that the given number of screen pixels spans at the viewer's zoom.</summary>
        public static double PixelsToMapUnits(IGIS_Viewer viewer, double pixels)
        {
            if (viewer == null)
                throw new ArgumentNullException("viewer");
            return pixels / viewer.Zoom;
        }

        /// <summary>
        /// Grows an extent on every side. With a viewer and no units the buffer is in screen pixels; with
        /// units and a viewer it is a distance in those units, converted to the viewer's units; with
        /// neither it is a percentage of the extent's width and height.
        /// </summary>
        public static void BufferExtent(ref Extent extent, double buffer, DRAROVEL_CSUnits units, IGIS_Viewer viewer)
        {
            double dx;
            double dy;
            if (viewer == null)
            {
                dx = (extent.XMax - extent.XMin) * buffer / 100.0;
                dy = (extent.YMax - extent.YMin) * buffer / 100.0;
            }
            else if (units == null)
            {
                dx = dy = PixelsToMapUnits(viewer, buffer);
            }
            else
            {
                DRAROVEL_CSUnits viewerUnits = ViewerUnits(viewer);
                dx = dy = viewerUnits == null ? buffer : units.ToUnits(viewerUnits, buffer);
            }
            extent = new Extent(extent.XMin - dx, extent.XMax + dx, extent.YMin - dy, extent.YMax + dy);
        }

        /// <summary>Grows an extent by the given number of screen pixels on every side.</summary>
        public static void BufferExtent(ref Extent extent, double pixels, IGIS_Viewer viewer)
        {
            BufferExtent(ref extent, pixels, null, viewer);
        }

        /// <summary>A copy of the extent grown by the given number of screen pixels on every side.</summary>
        public static Extent BufferedExtent(this Extent extent, double pixels, IGIS_Viewer viewer)
        {
            BufferExtent(ref extent, pixels, null, viewer);
            return extent;
        }

        /// <summary>The field definitions of a vector layer.</summary>
        public static List<DRAROVEL_FieldInfo> GetFieldInfoList(DRAROVEL_LayerVector layer)
        {
            if (layer == null)
                throw new ArgumentNullException("layer");
            return layer.Fields.ToList();
        }

        /// <summary>
        /// The two lines parallel to <paramref name="arc"/> at <paramref name="distance"/> map units, on its
        /// right (<paramref name="arcPlus"/>) and its left (<paramref name="arcMinus"/>).
        /// </summary>
        public static void CreateOffsetLines(DRAROVEL_ShapeArc arc, double distance, out DRAROVEL_ShapeArc arcPlus, out DRAROVEL_ShapeArc arcMinus)
        {
            if (arc == null)
                throw new ArgumentNullException("arc");
            arcPlus = TatukTopology.MakeOffsetLine(arc, distance) as DRAROVEL_ShapeArc;
            arcMinus = TatukTopology.MakeOffsetLine(arc, -distance) as DRAROVEL_ShapeArc;
        }

        /// <summary>The offset lines at <see cref="DEFAULT_OFFSET_DISTANCE"/> layer units.</summary>
        public static void CreateOffsetLines(DRAROVEL_ShapeArc arc, out DRAROVEL_ShapeArc arcPlus, out DRAROVEL_ShapeArc arcMinus)
        {
            CreateOffsetLines(arc, DEFAULT_OFFSET_DISTANCE, out arcPlus, out arcMinus);
        }

        /// <summary>Joins arcs into one arc.</summary>
        public static DRAROVEL_ShapeArc UnionArcs(IEnumerable<DRAROVEL_Shape> arcs)
        {
            DRAROVEL_ShapeList list = new DRAROVEL_ShapeList();
            foreach (DRAROVEL_Shape arc in arcs)
                list.Add(arc);
            if (list.Count == 0)
                return null;
            return TatukTopology.UnionOnList(list) as DRAROVEL_ShapeArc;
        }

        /// <summary>
        /// The point on <paramref name="arc"/> at <paramref name="milepoint"/>, where the arc runs from
        /// <paramref name="beginMilepoint"/> to <paramref name="endMilepoint"/>; measured along its length.
        /// </summary>
        public static DRAROVEL_Point CreatePointFromMilepoint(DRAROVEL_ShapeArc arc, double beginMilepoint, double endMilepoint, double milepoint)
        {
            if (arc == null)
                throw new ArgumentNullException("arc");
            List<DRAROVEL_Point> points = new List<DRAROVEL_Point>();
            for (int part = 0; part < arc.GetNumParts(); part++)
                for (int i = 0; i < arc.GetPartSize(part); i++)
                    points.Add(arc.GetPoint(part, i));
            if (points.Count == 0)
                throw new ArgumentException("The arc has no points.", "arc");

            double total = 0;
            for (int i = 1; i < points.Count; i++)
                total += DRAROVEL_Utils.GisLineLength(points[i - 1], points[i]);

            double fraction = endMilepoint == beginMilepoint ? 0 : (milepoint - beginMilepoint) / (endMilepoint - beginMilepoint);
            fraction = Math.Max(0, Math.Min(1, fraction));
            double target = total * fraction;

            double walked = 0;
            for (int i = 1; i < points.Count; i++)
            {
                double len = DRAROVEL_Utils.GisLineLength(points[i - 1], points[i]);
                if (walked + len >= target && len > 0)
                {
                    double t = (target - walked) / len;
                    return new DRAROVEL_Point(points[i - 1].X + (points[i].X - points[i - 1].X) * t,
                                              points[i - 1].Y + (points[i].Y - points[i - 1].Y) * t);
                }
                walked += len;
            }
            return points[points.Count - 1];
        }

        /// <summary>A point shape at a WGS 84 latitude and longitude (degrees), in the given coordinate system.</summary>
        public static DRAROVEL_ShapePoint ShapeFromLatLon(double latitude, double longitude, DRAROVEL_CSCoordinateSystem cs)
        {
            if (cs == null)
                throw new ArgumentNullException("cs");
            DRAROVEL_Point pt = cs.FromWGS(new DRAROVEL_Point(longitude * DEGREES_TO_RADIANS, latitude * DEGREES_TO_RADIANS));
            DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(DRAROVEL_DimensionType.XY);
            shape.Lock(DRAROVEL_Lock.Extent);
            shape.AddPart();
            shape.AddPoint(pt);
            shape.Unlock();
            return shape;
        }

        /// <summary>
        /// The road segment shape nearest to a GPS position (WGS 84 degrees), searched at growing distances
        /// (10 m steps up to <paramref name="maxBufferSize"/> metres) among the shapes that <paramref name="query"/>
        /// selects and, when <paramref name="roadName"/> is given and the layer has a road name field, that lie on
        /// that road. <paramref name="pointOut"/> gets the point of the segment nearest to the position. Null when
        /// no segment lies within the largest distance.
        /// </summary>
        public static DRAROVEL_Shape GetIntersectingSegmentShapeFromPoint(ProjectionHelper projection, DRAROVEL_LayerVector layer, double latitude, double longitude, ref DRAROVEL_Point pointOut, string query, string roadName, double maxBufferSize)
        {
            if (projection == null)
                throw new ArgumentNullException("projection");
            if (layer == null)
                throw new ArgumentNullException("layer");

            double x = longitude;
            double y = latitude;
            projection.Project(ref x, ref y);
            DRAROVEL_Point point = new DRAROVEL_Point(x, y);
            DRAROVEL_CSCoordinateSystem layerCS = layer.CS;
            if (layerCS != null && projection.CS != null && layerCS.EPSG != projection.CS.EPSG)
                point = layerCS.FromWGS(projection.CS.ToWGS(point));

            bool byName = !string.IsNullOrEmpty(roadName) && layer.FindField(ROAD_NAME_FIELD) >= 0;
            DRAROVEL_CSUnits layerUnits = LayerUnits(layer);
            DRAROVEL_ShapePoint pointShape = new DRAROVEL_ShapePoint(DRAROVEL_DimensionType.XY);
            pointShape.Lock(DRAROVEL_Lock.Extent);
            pointShape.AddPart();
            pointShape.AddPoint(point);
            pointShape.Unlock();

            foreach (double metres in SearchSteps(maxBufferSize))
            {
                double distance = layerUnits == null ? metres : Convert.Measurement(metres, UnitsMeters, layerUnits);
                long uid = ClosestShapeUid(layer, pointShape, distance, query, byName ? roadName.Trim() : null);
                if (uid >= 0)
                {
                    DRAROVEL_Shape found = layer.GetShape(uid);
                    DRAROVEL_Point onShape = new DRAROVEL_Point();
                    found.Distance2Part(point, 0.0, 0, ref onShape);
                    pointOut = onShape;
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The road segment shape nearest to a line or polygon: the distances (layer units) are tried in order and
        /// the first that reaches a segment gives the nearest one within it; where segments lie equally near, the
        /// one nearest the shape's centre is taken. Null when none lies within the last distance.
        /// </summary>
        public static DRAROVEL_Shape GetClosestSegmentShapeFromLineOrPolyShape(DRAROVEL_LayerVector layer, DRAROVEL_Shape shape, IEnumerable<double> bufferDistances)
        {
            if (layer == null)
                throw new ArgumentNullException("layer");
            if (shape == null)
                throw new ArgumentNullException("shape");
            if (bufferDistances == null)
                throw new ArgumentNullException("bufferDistances");

            foreach (double distance in bufferDistances)
            {
                long uid = ClosestShapeUid(layer, shape, distance, string.Empty, null);
                if (uid >= 0)
                    return layer.GetShape(uid);
            }
            return null;
        }

        /// <summary>The search distances in metres: one step each 10 m up to the largest, which is always searched.</summary>
        private static IEnumerable<double> SearchSteps(double maxBufferSize)
        {
            for (double metres = SEARCH_STEP_METERS; metres < maxBufferSize; metres += SEARCH_STEP_METERS)
                yield return metres;
            yield return Math.Max(maxBufferSize, 0);
        }

        /// <summary>
        /// The UID of the layer's shape nearest to <paramref name="shape"/> within <paramref name="distance"/>
        /// (ties: nearest the shape's centre), or -1. <paramref name="roadName"/>, when not null, keeps only shapes
        /// of that road.
        /// </summary>
        private static long ClosestShapeUid(DRAROVEL_LayerVector layer, DRAROVEL_Shape shape, double distance, string query, string roadName)
        {
            DRAROVEL_Extent extent = shape.Extent;
            DRAROVEL_Extent search = new Extent(extent.XMin - distance, extent.XMax + distance, extent.YMin - distance, extent.YMax + distance);
            DRAROVEL_Point centre = shape.Centroid();
            long bestUid = -1;
            double bestDistance = double.MaxValue;
            double bestCentre = double.MaxValue;
            foreach (DRAROVEL_Shape candidate in layer.Loop(search, query ?? string.Empty))
            {
                if (roadName != null && !string.Equals(System.Convert.ToString(candidate.GetField(ROAD_NAME_FIELD)).Trim(), roadName, StringComparison.OrdinalIgnoreCase))
                    continue;
                DRAROVEL_Line line = new DRAROVEL_Line();
                double d = shape.Distance2Shape(candidate, ref line);
                if (d < 0 || d > distance)
                    continue;
                DRAROVEL_Point onCandidate = new DRAROVEL_Point();
                double c = candidate.Distance2Part(centre, 0.0, 0, ref onCandidate);
                if (d < bestDistance || (d == bestDistance && c < bestCentre))
                {
                    bestUid = candidate.Uid;
                    bestDistance = d;
                    bestCentre = c;
                }
            }
            return bestUid;
        }

        /// <summary>A random named colour (system colours left out).</summary>
        public static Color GetRandomKnownColor()
        {
            KnownColor[] names = ((KnownColor[])Enum.GetValues(typeof(KnownColor)))
                .Where(k => !Color.FromKnownColor(k).IsSystemColor && k != KnownColor.Transparent)
                .ToArray();
            return Color.FromKnownColor(names[_Random.Next(names.Length)]);
        }

        /// <summary>A random colour; fully opaque when <paramref name="opaque"/> is true, else of random alpha.</summary>
        public static Color GetRandomColor(bool opaque)
        {
            int alpha = opaque ? 255 : _Random.Next(256);
            return Color.FromArgb(alpha, _Random.Next(256), _Random.Next(256), _Random.Next(256));
        }

        private static DRAROVEL_CSUnits ViewerUnits(IGIS_Viewer viewer)
        {
            return CSUnits(viewer.CS);
        }

        private static DRAROVEL_CSUnits LayerUnits(DRAROVEL_LayerVector layer)
        {
            return CSUnits(layer.CS);
        }

        private static DRAROVEL_CSUnits CSUnits(DRAROVEL_CSCoordinateSystem cs)
        {
            if (cs is DRAROVEL_CSProjectedCoordinateSystem)
                return ((DRAROVEL_CSProjectedCoordinateSystem)cs).Units;
            if (cs is DRAROVEL_CSGeographicCoordinateSystem)
                return ((DRAROVEL_CSGeographicCoordinateSystem)cs).Units;
            return null;
        }
    }
}
