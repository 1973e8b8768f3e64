using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
  /// <summary>
  ///   Written from its caller (DRAROVEL_ControlLegendForm, which makes it for the "Renderer"
  ///   node of a section): the Renderer page of the PVL legend form. The page's own file
  ///   (src/Internal/weF.cs) was written against another generation of the colour ramp API (a
  ///   ramp kept as a DRAROVEL_GradientMap with DefaultReverse and DefaultColorMapMode, a
  ///   second ramp ColorRampEx, a ramp combo box whose Value is settable), which the built
  ///   DRAROVEL_ParamsRender and DRAROVEL_PvlColorRampComboBox do not have; it stays out. Like
  ///   the lost Label and Grid pages, showing or saving this page raises.
  /// </summary>
  internal class weF : DRAROVEL_PvlPanelLegendFormCT
  {
    public weF( DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form )
      : base( _context, _mvc, _form )
    {
    }

    protected internal override void initData()
    {
      throw new EGIS_Exception( "weF: the Renderer page of the PVL legend form stays out (another generation of the colour ramp API)", "", 0 ) ;
    }

    protected internal override void saveData()
    {
      throw new EGIS_Exception( "weF: the Renderer page of the PVL legend form stays out (another generation of the colour ramp API)", "", 0 ) ;
    }
  }
}
