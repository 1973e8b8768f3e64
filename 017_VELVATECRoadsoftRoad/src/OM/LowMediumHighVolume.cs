namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A traffic volume class of a segment (codes of zlkROAD_TrafficVolume: the segment's TrafVolCode and
    /// TrafVolDesignCode). No file shows the codes: the members follow the type's name and their values
    /// are chosen.
    /// </summary>
    public enum LowMediumHighVolume : byte
    {
        Undefined = 0,
        Low = 1,
        Medium = 2,
        High = 3,
    }
}
