namespace DALRINOR.GPS
{
    /// <summary>
    /// Callback for position updates; sender is the raising object.
    /// </summary>
    public delegate void PositionDataHandler(object sender, PositionEventArgs e);
    public delegate void SpeedDataHandler(object sender, SpeedEventArgs e);
    public delegate void CourseDataHandler(object sender, CourseEventArgs e);
    /// <summary>
    /// Callback for each raw sentence (or timeout, exception) a provider reads.
    /// </summary>
    internal delegate void GpsDataHandler(object sender, GpsEventArgs e);
}
