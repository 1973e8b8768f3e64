namespace DALRINOR.Geometry.PCL
{
    /// <summary>
    /// The namespace of the portable geometry types that the sidewalk settings import; none of its members is called yet.
    /// </summary>
    public static class GeometryNamespace
    {
    }
}
