namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Which way a piece runs along its framework segment, as stored (1, 0, -1): with the segment's
    /// mile points, not yet known, or against them.
    /// </summary>
    public enum DirectionOfTravel
    {
        Reverse = -1,
        Backward = Reverse,
        Unchecked = 0,
        None = Unchecked,
        Forward = 1,
        Invalid = -2 // chosen free value: a stored direction that is none of 1, 0, -1 (the linear marking segment DAL reads it so)
    }
}
