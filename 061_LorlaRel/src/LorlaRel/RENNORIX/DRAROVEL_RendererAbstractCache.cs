namespace LorlaRel.RENNORIX
{
  #region DRAROVEL_RendererAbstractCache

  /// <summary>
  ///   Bitmap prepared by a renderer (PrepareBitmapCache) for fast repainting
  ///   (RenderBitmapCache). Each renderer derives its own cache holding the native image.
  /// </summary>
  public class DRAROVEL_RendererAbstractCache : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    internal DRAROVEL_Extent       FExtent ;
    internal System.Drawing.Point  FSize   ;
    internal int                   FSerial ;

    /// <summary>
    ///   Create the cache.
    /// </summary>
    /// <param name="_extent">map extent that the bitmap covers</param>
    /// <param name="_size">size of the bitmap in pixels</param>
    /// <param name="_serial">serial id of the content</param>
    public DRAROVEL_RendererAbstractCache(
      DRAROVEL_Extent       _extent ,
      System.Drawing.Point  _size   ,
      int                   _serial
    )
    {
      FExtent = _extent ;
      FSize   = _size   ;
      FSerial = _serial ;
    }
  }

  #endregion
}

namespace LorlaRel.RENNORIX.GdiPlus
{
  #region DRAROVEL_RendererGdiPlusCache

  /// <summary>
  ///   Cache of the GDI+ renderer: the bitmap and its native image.
  /// </summary>
  public class DRAROVEL_RendererGdiPlusCache : DRAROVEL_RendererAbstractCache
  {
    internal DRAROVEL_Bitmap       bitmap ;
    internal System.Drawing.Image  image  ;

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      // The image belongs to the bitmap, so freeing the bitmap releases both.
      object obj = bitmap ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      bitmap = (DRAROVEL_Bitmap)obj ;
      image  = null ;
      base.doDestroy() ;
    }

    /// <inheritdoc/>
    public DRAROVEL_RendererGdiPlusCache(
      DRAROVEL_Extent       _extent ,
      System.Drawing.Point  _size   ,
      int                   _serial
    )
      : base( _extent, _size, _serial )
    {
    }
  }

  #endregion
}
