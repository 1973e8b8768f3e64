namespace Internal
{
  /// <summary>
  /// The native control of the WinForms colour bar (DRAROVEL_PvlColorBarWinForms), written from its
  /// use: a panel that hands each paint to the PVL paint event CgZL, with the paint arguments as
  /// the event's sender (doPaint draws on their Graphics).
  /// </summary>
  internal class ColorBarPanel : System.Windows.Forms.Panel
  {
    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent CgZL ;

    protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
    {
      base.OnPaint( e ) ;
      if ( CgZL != null )
        CgZL( e ) ;
    }
  }
}
