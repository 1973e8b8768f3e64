namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One line profile of a DGN multi-line element, written from DRAROVEL_LayerDGN.cReadAbstract:
  /// its offset from the work line, which symbology flags are set and the style, weight, colour
  /// and symbology read for it.
  /// </summary>
  internal struct T_MultilineProfile
  {
    public double offset    ;
    public bool   useStyle  ;
    public bool   useWeight ;
    public bool   useColor  ;
    public int    style     ;
    public int    weight    ;
    public int    color     ;
    public int    symbology ;
  }
}
