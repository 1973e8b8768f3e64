namespace VELVATEC.Roadsoft.Forms.MapSegment
{
    /// <summary>
    /// The namespace of the map segment forms that the traffic count segment map imports; none of its members is called yet.
    /// </summary>
    public static class MapSegmentNamespace
    {
    }
}
