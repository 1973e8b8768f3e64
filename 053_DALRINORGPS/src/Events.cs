namespace DALRINOR.GPS
{
    /// <summary>
    /// Callback for position updates; sender is the raising object.
    /// </summary>
    public delegate void PositionDataHandler(object sender, PositionEventArgs e);
    public delegate void SpeedDataHandler(object sender, SpeedEventArgs e);
}
