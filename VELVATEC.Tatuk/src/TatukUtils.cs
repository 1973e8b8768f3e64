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

        /// <summary>The offset lines at the default offset distance, which is lost.</summary>
        public static void CreateOffsetLines(DRAROVEL_ShapeArc arc, out DRAROVEL_ShapeArc arcPlus, out DRAROVEL_ShapeArc arcMinus)
        {
            throw new NotSupportedException("TatukUtils.CreateOffsetLines(arc, out, out): its default offset distance is lost.");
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

        /// <summary>The road segment shape that a GPS position falls on; its search rules are lost.</summary>
        public static DRAROVEL_Shape GetIntersectingSegmentShapeFromPoint(ProjectionHelper projection, DRAROVEL_LayerVector layer, double latitude, double longitude, ref DRAROVEL_Point pointOut, string query, string roadName, double maxBufferSize)
        {
            throw new NotSupportedException("TatukUtils.GetIntersectingSegmentShapeFromPoint: its search rules are lost.");
        }

        /// <summary>The road segment shape closest to a line or polygon; its search rules are lost.</summary>
        public static DRAROVEL_Shape GetClosestSegmentShapeFromLineOrPolyShape(DRAROVEL_LayerVector layer, DRAROVEL_Shape shape, IEnumerable<double> bufferDistances)
        {
            throw new NotSupportedException("TatukUtils.GetClosestSegmentShapeFromLineOrPolyShape: its search rules are lost.");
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
            DRAROVEL_CSCoordinateSystem cs = viewer.CS;
            if (cs is DRAROVEL_CSProjectedCoordinateSystem)
                return ((DRAROVEL_CSProjectedCoordinateSystem)cs).Units;
            if (cs is DRAROVEL_CSGeographicCoordinateSystem)
                return ((DRAROVEL_CSGeographicCoordinateSystem)cs).Units;
            return null;
        }
    }
}
