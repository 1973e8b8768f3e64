namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  ///   Written from its caller (the PVL legend page T_PanelGeneral, transparency combo): attaches
  ///   a numeric validator (Internal.TValueValidator) to a PVL combo edit, through the combo edit's
  ///   validator control TComboEditValidatorControl, as DRAROVEL_PvlEditHelper does for edits;
  ///   callers set its MinValue and MaxValue.
  /// </summary>
  internal static class DRAROVEL_PvlComboEditHelper
  {
    /// <summary>
    ///   Value validator of _combo.
    /// </summary>
    public static IGIS_ValueValidator aab( DRAROVEL_PvlComboEdit _combo )
    {
      return new global::Internal.TValueValidator(
               new global::Internal.TComboEditValidatorControl( _combo )
             ) ;
    }
  }
}
