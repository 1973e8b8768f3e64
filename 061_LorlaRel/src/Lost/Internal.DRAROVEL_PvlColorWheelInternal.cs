namespace Internal
{
  /// <summary>
  /// The native control of the WinForms colour wheel (DRAROVEL_PvlColorWheel), written from its
  /// use: a panel that hands each paint to the PVL event OnPaint, with the paint arguments as the
  /// event's argument (the wheel draws its cached bitmap on their Graphics).
  /// </summary>
  internal class DRAROVEL_PvlColorWheelInternal : System.Windows.Forms.Panel
  {
    internal new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnPaint ;

    public DRAROVEL_PvlColorWheelInternal()
    {
      DoubleBuffered = true ;
      Paint += ( _sender, _e ) => {
        if ( OnPaint != null )
          OnPaint( _e ) ;
      } ;
    }
  }
}
