namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its callers: one clipped line of a hatch pattern, as DRAROVEL_HatchHelper
  /// (addLine) collects it and DRAROVEL_SymbolHatchLine draws it. Line holds the two ends of the
  /// line inside the hatched box, Base the pattern's base point moved onto this line (the start of
  /// its dash pattern), and Dash the dash lengths of the pattern family (none for a solid line).
  /// </summary>
  public struct DRAROVEL_HatchLineDefinition
  {
    /// <summary>
    /// Ends of the line.
    /// </summary>
    public DRAROVEL_Line Line ;

    /// <summary>
    /// Point of the line where the dash pattern starts.
    /// </summary>
    public DRAROVEL_Point Base ;

    /// <summary>
    /// Dash lengths (a positive value draws, a negative one leaves a gap); null or empty for a
    /// solid line.
    /// </summary>
    public float[] Dash ;
  }
}
