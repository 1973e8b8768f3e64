namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its callers: one line family of a hatch pattern, as DRAROVEL_HatchHelper.HatchData
  /// holds it (filled by the DXF readers, whose hatch entities keep an array of it) and
  /// DRAROVEL_HatchHelper.PrepareData turns into lines: lines at LineAngle (in degrees) through
  /// BasePoint, repeated by the Offset vector, with the dash lengths DashLengths.
  /// </summary>
  public struct DRAROVEL_HatchPatternData
  {
    /// <summary>
    /// Angle of the lines in degrees.
    /// </summary>
    public double LineAngle ;

    /// <summary>
    /// Point that the first line passes through.
    /// </summary>
    public DRAROVEL_Point BasePoint ;

    /// <summary>
    /// Vector from one line of the family to the next.
    /// </summary>
    public DRAROVEL_Point Offset ;

    /// <summary>
    /// Dash lengths (a positive value draws, a negative one leaves a gap); null or empty for solid
    /// lines.
    /// </summary>
    public float[] DashLengths ;
  }
}
