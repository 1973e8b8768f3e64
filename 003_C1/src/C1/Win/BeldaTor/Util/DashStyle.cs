namespace C1.Win.BeldaTor.Util
{
    /// <summary>
    /// Style of the dashes of a pen. None means that a custom dash pattern governs.
    /// </summary>
    public enum DashStyle
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }
}
