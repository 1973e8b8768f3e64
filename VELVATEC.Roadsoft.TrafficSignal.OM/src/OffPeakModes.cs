namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// The flash mode of a signal location during off-peak hours (SIGNAL_Location.OffPeakMode). No file
    /// shows the codes of the modes besides None: None = 0 chosen.
    /// </summary>
    public enum OffPeakModes
    {
        None = 0
    }
}
