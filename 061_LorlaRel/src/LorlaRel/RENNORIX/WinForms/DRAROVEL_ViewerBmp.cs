using System.Security.Permissions ;
using System.Drawing ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX.WinForms ;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   WinForms implementation of LorlaRel Viewer.
  /// </summary>
  public class DRAROVEL_ViewerBmp : Common.DRAROVEL_ViewerBmp
  {
    /// <summary>
    ///   Create empty viewer.
    /// </summary>
    public DRAROVEL_ViewerBmp()
      : base()
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_width">
    ///   viewer width
    /// </param>
    /// <param name="_height">
    ///   viewer height
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
      int _height
    )
      : base( _width, _height )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_width">
    ///   viewer width
    /// </param>
    /// <param name="_height">
    ///   viewer height
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
      int _height,
      DRAROVEL_RendererAbstract _renderer
    )
      : base( _width, _height, _renderer )
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    public DRAROVEL_ViewerBmp(
      Bitmap _bitmap
    )
      : base( _bitmap, null )
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    public DRAROVEL_ViewerBmp(
      DRAROVEL_Bitmap _bitmap
    )
      : base( _bitmap, null )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      Bitmap _bitmap,
      DRAROVEL_RendererAbstract  _renderer
    )
      : base( _bitmap, _renderer )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_bitmap">
    ///   specified bitmap
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      DRAROVEL_Bitmap _bitmap,
      DRAROVEL_RendererAbstract  _renderer
    )
      : base( _bitmap, _renderer )
    { }
  }

}
