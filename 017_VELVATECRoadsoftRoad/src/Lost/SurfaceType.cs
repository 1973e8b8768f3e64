namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Surface types (codes of zlkROAD_SurfaceType) that the project form treats apart: a bridge takes no
    /// treatment, and bridges and sidewalks get no reset rating. No file shows their codes: both are chosen.
    /// </summary>
    public enum SurfaceType
    {
        Bridge = 100,   // chosen
        Sidewalk = 101  // chosen
    }
}
