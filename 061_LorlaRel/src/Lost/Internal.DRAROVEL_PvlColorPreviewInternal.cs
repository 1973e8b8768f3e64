namespace Internal
{
  /// <summary>
  /// The native control of the WinForms colour preview (DRAROVEL_PvlColorPreview), written from
  /// its use: it shows Color as a swatch over the checkerboard that makes transparency visible
  /// (WinForms draw_color, as the colour combo box draws its items); with Border set the swatch
  /// sits BorderSize/2 pixels inside a grey frame.
  /// </summary>
  internal class DRAROVEL_PvlColorPreviewInternal : System.Windows.Forms.Panel
  {
    internal LorlaRel.RENNORIX.DRAROVEL_Color Color = LorlaRel.RENNORIX.DRAROVEL_Color.White ;
    internal bool Border ;
    internal int BorderSize ;

    public DRAROVEL_PvlColorPreviewInternal()
    {
      DoubleBuffered = true ;
    }

    protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
    {
      base.OnPaint( e ) ;
      int inset = Border ? BorderSize / 2 : 0 ;
      System.Drawing.Rectangle rct = new System.Drawing.Rectangle(
        inset, inset, Width - 2 * inset, Height - 2 * inset
      ) ;
      if ( rct.Width <= 0 || rct.Height <= 0 )
        return ;
      LorlaRel.RENNORIX.WinForms.__Global.draw_color( e.Graphics, Color, rct, 4, Enabled ) ;
      if ( Border )
        e.Graphics.DrawRectangle( System.Drawing.Pens.Gray, rct.Left, rct.Top, rct.Width - 1, rct.Height - 1 ) ;
    }
  }
}
