namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// The codes of a point reference's OffsetPosition (a smallint, 0 where the point is not offset
    /// from the road, as new references start).
    /// </summary>
    public enum OffsetPositionType : short
    {
        OffsetNone = 0
    }
}
