namespace LorlaRel.RENNORIX {

  /// <summary>
  /// GIS Viewer interface.
  /// </summary>
  public interface IGIS_ViewerWnd {

    #region Accessors

    /// <summary>
    /// These accessor methods back the Viewer3D property, so an implementer must keep the method
    /// pair and the property returning the same instance.
    /// </summary>
    IGIS_Viewer3D fget_Viewer3D();
    void fset_Viewer3D(IGIS_Viewer3D _viewer);
    /// <summary>
    /// These accessors back View3D. The Viewer3D property is documented as possibly null, so a
    /// caller that sets View3D to true should not assume a 3D instance exists without checking
    /// Viewer3D.
    /// </summary>
    bool fget_View3D();
    void fset_View3D(bool _value);
    #endregion

    #region Viewer3D

    /// <summary>
    /// Current 3D viewer instance or null.
    /// </summary>
    IGIS_Viewer3D Viewer3D { get; set; }

    /// <summary>
    /// If True uses 3D mode with Viewer3D instance, otherwise uses classic 2D mode.
    /// </summary>
    bool View3D { get; set; }
    #endregion

    #region Viewer2D

    /// <summary>
    /// Print in 1 inch square resolution to given bitmap bitmap using current printer
    /// and preview settings (if defined). Basemap is excluded.
    /// </summary>
    /// <remarks>MAC&reg; is a trademark of Apple Inc,. registered in the
    /// U.S. and other countries.
    /// iPad&reg; is a trademark of Apple Inc., registered in the U.S. and other
    /// countries.
    /// iPhone&reg; is a trademark of Apple Inc., registered in the U.S. and other
    /// countries.
    /// Android is a trademark of Google LLC.</remarks>
    /// <param name="_bmp">bitmap object</param>
    void PrintBmp(
       ref DRAROVEL_Bitmap _bmp
    );

    /// <summary>
    /// Print current extent in 1 inch square resolution to image using current printer.
    /// </summary>
    /// <param name="_bmp">image object</param>
    /// <param name="_full">if True then fully scaled image </param>
    /// <remarks>MAC&reg; is a trademark of Apple Inc,. registered in the
    /// U.S. and other countries.
    /// iPad&reg; is a trademark of Apple Inc., registered in the U.S. and other
    /// countries.
    /// iPhone&reg; is a trademark of Apple Inc., registered in the U.S. and other
    /// countries.
    /// Android is a trademark of Google LLC.</remarks>
    void PrintBmp(
       ref DRAROVEL_Bitmap _bmp ,
       bool _full
    );

    /// <summary>
    /// Launch print dialog to print map.
    /// </summary>
    void Print(
    );

    /// <summary>
    /// Launch print dialog to print map to custom printer.
    /// </summary>
    /// <param name="_printer">custom printer to be used; if null then current printer is used</param>
    void Print(
       IGIS_Printer _printer
    );

    /// <summary>
    /// Map zooming in for a giving zoom factor out of current visible extent.
    /// </summary>
    /// <param name="_zm">zoom factor; give 1.1 to zoom in 110%; give 0.9 to zoom out 90%</param>
    /// <param name="_x">x zoom center in pixels</param>
    /// <param name="_y">y zoom center in pixels</param>
    void ZoomBy(
       double _zm ,
       int    _x  ,
       int    _y
    );

    #endregion
  }
}
