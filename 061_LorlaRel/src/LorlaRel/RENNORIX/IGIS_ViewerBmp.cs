namespace LorlaRel.RENNORIX {

  /// <summary>
  /// Set of events and properties required for any rendering class.
  /// </summary>
  public interface IGIS_ViewerBmp : IGIS_Viewer {

    #region accessors
    /// <summary>
    /// Bitmap is an untyped object, and GIS_Bitmap is the typed DRAROVEL_Bitmap view. Both are
    /// read-only.
    /// </summary>
    object fget_Bitmap();
    DRAROVEL_Bitmap fget_GIS_Bitmap();
    /// <summary>
    /// This pair backs TileRect, the only settable property in this interface.
    /// </summary>
    System.Drawing.Rectangle fget_TileRect();
    void fset_TileRect(System.Drawing.Rectangle _val);
    /// <summary>
    /// Width and Height are read-only here. Use SetSize to change them.
    /// </summary>
    int fget_Width();
    int fget_Height();
    #endregion

    #region properties
    /// <summary>
    /// Cast as Bitmap.
    /// </summary>
    object Bitmap { get;  }

    /// <summary>
    /// Cast as GIS_Bitmap.
    /// </summary>
    DRAROVEL_Bitmap GIS_Bitmap { get;  }

    /// <summary>
    /// Access tile rect.
    /// </summary>
    System.Drawing.Rectangle TileRect { get;set; }

    /// <summary>
    /// Access width.
    /// </summary>
    int Width { get; }

    /// <summary>
    /// Access height.
    /// </summary>
    int Height { get;  }
    #endregion

    #region public function - should be implemented by each platform

    /// <summary>
    /// Call for zooming in.
    /// </summary>
    void ZoomIn();

    /// <summary>
    /// Call for zooming out.
    /// </summary>
    void ZoomOut();


    /// <summary>
    /// Redraw the bitmap with BACKGROUND color.
    /// </summary>
    void Clear();

    /// <summary>
    /// Function to be called for actual drawing of all layers.
    /// </summary>
    void Draw();


    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollPgUp();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollPgDn();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollPgRight();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollPgLeft();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollUp();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollDn();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollRight();

    /// <summary>
    /// Call for map scroll.
    /// </summary>
    void ScrollLeft();

    /// <summary>
    /// Set new size.
    /// </summary>
    /// <param name="_width">new width</param>
    /// <param name="_height">new height</param>
    void SetSize(
      int  _width,
      int  _height
      );

    /// <summary>
    /// Access to internal context the caller should not be accessed bitmap using
    /// graphics context until explicit release of internal context by user.
    /// If getContextInternal was called before - the method should not exit with
    /// an exception but silently do nothing (besides possible initialization).
    /// </summary>
    object fget_ContextInternal();

    /// <summary>
    /// True if context should be kept.
    /// </summary>
    bool fget_KeepContextInternal();

    /// <summary>
    /// Set to True if context should be kept.
    /// </summary>
    /// <param name="_val">new value</param>
    void fset_KeepContextInternal(bool _val);
    #endregion
  }
}
