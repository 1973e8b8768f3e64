namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Line width _width of layer _layer in whole pixels, as the KML writer puts it in a width
    ///   element: converted by the layer's viewer; without a viewer a negative size is already
    ///   pixels and a positive one is twips at 96 PPI.
    /// </summary>
    internal static int lG( DRAROVEL_Layer _layer, int _width )
    {
      if ( ( _layer != null ) && ( _layer.Viewer != null ) )
        return _layer.Viewer.Ref.TwipsToPixels( _width ) ;

      if ( _width < 0 )
        return -_width ;

      return (int)LorlaRel.RTL.__Global.RoundS( _width * 96.0 / 1440 ) ;
    }
  }
}
