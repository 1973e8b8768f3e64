namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   WinForms legend viewer: the small off-screen viewer the legend icons are drawn with,
  ///   kept on the WinForms bitmap viewer.
  /// </summary>
  public class DRAROVEL_LegendViewerWinForms : DRAROVEL_LegendViewer
  {
    /// <summary>
    /// Every member forwards to this viewer, which is set only in the constructor, so all state
    /// (PPI, color, extent, renderer, layers) lives there.
    /// </summary>
    private DRAROVEL_ViewerBmp oViewer ;

    /// <summary>
    ///   Create a viewer of the given size in pixels.
    /// </summary>
    public DRAROVEL_LegendViewerWinForms( int _width, int _height )
    {
      oViewer = new DRAROVEL_ViewerBmp( _width, _height ) ;
    }

    protected internal override int fget_CustomPPI()
    {
      return oViewer.CustomPPI ;
    }

    protected internal override void fset_CustomPPI( int _ppi )
    {
      oViewer.CustomPPI = _ppi ;
    }

    protected internal override DRAROVEL_Color fget_Color()
    {
      return oViewer.Color ;
    }

    protected internal override void fset_Color( DRAROVEL_Color _color )
    {
      oViewer.Color = _color ;
    }

    protected internal override DRAROVEL_Extent fget_VisibleExtent()
    {
      return oViewer.VisibleExtent ;
    }

    protected internal override void fset_VisibleExtent( DRAROVEL_Extent _extent )
    {
      oViewer.VisibleExtent = _extent ;
    }

    /// <summary>
    /// Returns the wrapped viewer's Bitmap typed as object, so callers must cast it; fget_Bitmap
    /// gives the DRAROVEL_Bitmap form.
    /// </summary>
    protected internal override object fget_NativeBitmap()
    {
      return oViewer.Bitmap ;
    }

    protected internal override DRAROVEL_Bitmap fget_Bitmap()
    {
      return oViewer.GIS_Bitmap ;
    }

    protected internal override DRAROVEL_RendererAbstract fget_Renderer()
    {
      return oViewer.Renderer ;
    }

    protected internal override void fset_Renderer( DRAROVEL_RendererAbstract _rndr )
    {
      oViewer.Renderer = _rndr ;
    }

    public override void Add( DRAROVEL_Layer _layer )
    {
      oViewer.Add( _layer ) ;
    }

    public override int TwipsToPixels( int _size )
    {
      return oViewer.TwipsToPixels( _size ) ;
    }

    public override int PixelsToTwips( int _size )
    {
      return oViewer.PixelsToTwips( _size ) ;
    }

    /// <summary>
    /// Draws off-screen; read the result afterwards through either bitmap getter.
    /// </summary>
    public override void Draw()
    {
      oViewer.Draw() ;
    }
  }
}
