namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The kind of a map layer.
    /// </summary>
    public enum LayerType
    {
        Unknown,
        Vector,
        Raster,
        Labels,
        Shape,
        MIFLayer,
        UserVectorLayer,
        VectorLayer,
        SubSet
    }

    /// <summary>
    /// The kind of features a vector layer holds.
    /// </summary>
    public enum VectorType
    {
        None,
        Unknown,
        Point,
        Line,
        Arc,
        Polygon,
        Area,
        Group,
        Grid,
        All
    }

    /// <summary>
    /// How a point feature is drawn.
    /// </summary>
    public enum PointStyle
    {
        Circle,
        SolidCircle,
        Diamond,
        Image
    }

    /// <summary>
    /// How a line or an outline is drawn.
    /// </summary>
    public enum LineStyle
    {
        Default,
        Solid,
        Dash
    }

    /// <summary>
    /// How a feature is filled.
    /// </summary>
    public enum Pattern
    {
        Default,
        Solid,
        Hollow,
        Diagonal,
        Dashes,
        DotsMedium
    }
}
