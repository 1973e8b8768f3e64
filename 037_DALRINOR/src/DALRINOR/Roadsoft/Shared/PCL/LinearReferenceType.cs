namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// How an asset is tied to the linear network.
    /// </summary>
    public enum LinearReferenceType
    {
        None = 0,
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
        NoReference = Unknown
    }
}
