namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// How an asset is tied to the linear network.
    /// </summary>
    public enum LinearReferenceType
    {
        None = 0,
        /// <summary>
        /// How a point or segment editor places its shape: a point by its coordinates alone
        /// (GeoReference) or along the road (LinearReference); a line along the road through fixed
        /// points (LRS, FixedPoints) or an area through floating points (Area, FloatingPoints).
        /// </summary>
        GeoReference = 7,
        LinearReference = 8,
        LRS = SegmentSpanningLinks,
        FixedPoints = SegmentSpanningLinks,
        Area = Polygon,
        FloatingPoints = Polygon,
        /// <summary>
        /// PointAsPoint and PointAsPerpendicularLine both reference a single point; they differ in
        /// how it is drawn.
        /// </summary>
        PointAsPoint = 1,
        PointAsPerpendicularLine = 2,
        /// <summary>
        /// SegmentWithinLink stays on one link, while SegmentSpanningLinks crosses several.
        /// </summary>
        SegmentWithinLink = 3,
        SegmentSpanningLinks = 4,
        Polygon = 5,
        /// <summary>
        /// The shorter names of the model attributes: Point and PointType are PointAsPoint,
        /// SingleLink is SegmentWithinLink and Line is SegmentSpanningLinks.
        /// </summary>
        Point = PointAsPoint,
        PointType = PointAsPoint,
        SingleLink = SegmentWithinLink,
        Line = SegmentSpanningLinks,
        /// <summary>
        /// Referenced by the rectangle that bounds the shape.
        /// </summary>
        Rectangle = 6,
        /// <summary>
        /// The names of the entity-mirroring layers and the find form, as the tables they read tell:
        /// LineSingleLink(Reference) is SegmentWithinLink; LinearReferenceAndMeasure and
        /// LinearReferenceAndProjectedMeasure read point references (PointAsPoint,
        /// PointAsPerpendicularLine); Timepoint reads polygon references (Polygon); the kinds that
        /// neither handles are ControlSectionAndMeasure (SegmentSpanningLinks) and NoReferences (Unknown).
        /// </summary>
        LineSingleLinkReference = SegmentWithinLink,
        LineSingleLink = SegmentWithinLink,
        LinearReferenceAndMeasure = PointAsPoint,
        LinearReferenceAndProjectedMeasure = PointAsPerpendicularLine,
        Timepoint = Polygon,
        ControlSectionAndMeasure = SegmentSpanningLinks,
        NoReferences = -1,
        /// <summary>
        /// The names of the module menu builder: a point asset (and one placed relative to a
        /// point, RelativeDynamicSegment) gets an Add entry, a link asset Add and Draw entries, a
        /// fixed-length polygon (the bounding rectangle) a Draw entry.
        /// </summary>
        RelativeDynamicSegment = PointAsPerpendicularLine,
        LinkAsset = SegmentWithinLink,
        PolygonAsset = Polygon,
        FixedLengthPolygonAsset = Rectangle,
        /// <summary>
        /// The names of the entity-mirroring reports: a point (MolePoint, LineSolitary) reads the
        /// point references and keeps its measure point; a line on a link (LineLink, Link) reads the
        /// single-link line references; DistanceFromError is the polygon kind, shown without a
        /// measure point.
        /// </summary>
        MolePoint = PointAsPerpendicularLine,
        LineSolitary = PointAsPerpendicularLine,
        LineLink = SegmentWithinLink,
        Link = SegmentWithinLink,
        DistanceFromError = Polygon,
        /// <summary>
        /// A layer whose kind is not known.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// The names of the import and export code: a line on one link is SegmentWithinLink, both
        /// point kinds are points, a polygon is Polygon; a layer without geometry is None, and one
        /// without a reference of a known kind is Unknown.
        /// </summary>
        SingleLine = SegmentWithinLink,
        LRSSingleLinkReference = SegmentWithinLink,
        PointSingleLinkReference = PointAsPoint,
        PointLRSReference = PointAsPerpendicularLine,
        LRSPolygonReference = Polygon,
        NoGeometry = None,
        NotSpatial = None,
        NoReference = Unknown,
        /// <summary>
        /// The names of the entity-mirroring layers: a point is referenced at a location
        /// (PointReference, Location); a line on one link (Linear, SubSegment, Single, and LDC, the
        /// layers whose lines are LineSingleLinkReference rows) or across links (Polyline,
        /// FullSegment). Nodes, intersections, preset locations, parts of a segment and the
        /// alphanumeric and numeric road references are kinds of their own.
        /// </summary>
        PointReference = PointAsPoint,
        Location = PointAsPoint,
        Linear = SegmentWithinLink,
        SubSegment = SegmentWithinLink,
        Single = SegmentWithinLink,
        LDC = SegmentWithinLink,
        Polyline = SegmentSpanningLinks,
        FullSegment = SegmentSpanningLinks,
        OffsetLine = 15, // chosen free value: a line drawn offset from the road (the sidewalk editor); no file shows its code
        Node = 9,
        Intersection = 10,
        Preset = 11,
        PartialSegment = 12,
        Alphanumeric = 13,
        Numeric = 14
    }
}
