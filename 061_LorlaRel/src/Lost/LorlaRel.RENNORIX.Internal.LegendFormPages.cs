using LorlaRel.RENNORIX.PVL;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   The "Label" page of the PVL legend form (DRAROVEL_ControlLegendForm). Its controls are
  ///   lost: showing or saving it raises.
  /// </summary>
  internal class LegendLabelTab : global::Internal.DRAROVEL_PvlPanelLegendFormCT
  {
    public LegendLabelTab( DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form )
      : base( _context, _mvc, _form )
    {
    }

    protected internal override void initData()
    {
      throw new EGIS_Exception( "lost: the Label page of the PVL legend form", "", 0 ) ;
    }

    protected internal override void saveData()
    {
      throw new EGIS_Exception( "lost: the Label page of the PVL legend form", "", 0 ) ;
    }
  }

  /// <summary>
  ///   The "Grid" page of the PVL legend form (DRAROVEL_ControlLegendForm). Its controls are
  ///   lost: showing or saving it raises.
  /// </summary>
  internal class LegendGridTab : global::Internal.DRAROVEL_PvlPanelLegendFormCT
  {
    public LegendGridTab( DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form )
      : base( _context, _mvc, _form )
    {
    }

    protected internal override void initData()
    {
      throw new EGIS_Exception( "lost: the Grid page of the PVL legend form", "", 0 ) ;
    }

    protected internal override void saveData()
    {
      throw new EGIS_Exception( "lost: the Grid page of the PVL legend form", "", 0 ) ;
    }
  }
}
