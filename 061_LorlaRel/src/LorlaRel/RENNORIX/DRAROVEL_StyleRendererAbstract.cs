namespace LorlaRel.RENNORIX {
  /// <summary>
  /// Base for style renderers; every member does nothing or returns a default value, so subclasses
  /// override only what they need.
  /// </summary>
  public abstract class DRAROVEL_StyleRendererAbstract : DRAROVEL_BaseObjectDisposable {
    /// <summary>
    /// Get brush color.
    /// </summary>
    /// <returns>
    /// color
    /// </returns>
    public virtual DRAROVEL_Color GetBrushColor(
    ) {
      // Returns the default DRAROVEL_Color, since this base holds no brush state.
      return default( DRAROVEL_Color );
    }
    /// <summary>
    /// Set brush color.
    /// </summary>
    /// <param name="_selected">
    /// draw a selected item
    /// </param>
    public virtual void SetBrushColor(
      bool _selected
    ) {
      // Does nothing here; a renderer that sets the brush for selected or normal items must
      // override it.
      return;
    }
    /// <summary>
    /// Draw check box.
    /// </summary>
    /// <param name="_checked">
    /// checked?
    /// </param>
    /// <param name="_rect">
    /// bounding rectangle
    /// </param>
    public virtual void DrawCheckBox(
      bool _checked,
      System.Drawing.Rectangle _rect
    ) {
      // Does nothing here; overrides draw a checked or unchecked box inside _rect.
      return;
    }
    /// <summary>
    /// Draw marker (+,-).
    /// </summary>
    /// <param name="_expanded">
    /// expanded?
    /// </param>
    /// <param name="_rect">
    /// bounding rectangle
    /// </param>
    public virtual void DrawExpandCollapseMarker(
      bool _expanded,
      System.Drawing.Rectangle _rect
    ) {
      // Does nothing here; overrides draw the + or - marker inside _rect.
      return;
    }
    /// <summary>
    /// Draw rectangle.
    /// </summary>
    /// <param name="_rect">
    /// bounding rectangle
    /// </param>
    public virtual void DrawRectangle(
      System.Drawing.Rectangle _rect
    ) {
      // Does nothing here; overrides outline the given rectangle.
      return;
    }
    /// <summary>
    /// Draw rectangle.
    /// </summary>
    /// <param name="_left">
    /// left
    /// </param>
    /// <param name="_top">
    /// top
    /// </param>
    /// <param name="_width">
    /// width
    /// </param>
    /// <param name="_height">
    /// height
    /// </param>
    /// <param name="_brush">
    /// brush color
    /// </param>
    /// <param name="_pen">
    /// pen color
    /// </param>
    public virtual void DrawRectangle(
      int                       _left,
      int                       _top,
      int                       _width,
      int                       _height,
      DRAROVEL_Color                _brush,
      DRAROVEL_Color                _pen
    ) {
      // Does nothing here; overrides fill and outline using the given brush and pen colors.
      return;
    }
    /// <summary>
    /// Get text extension.
    /// </summary>
    /// <param name="_selected">
    /// dectect text extension for selected item
    /// </param>
    /// <param name="_text">
    /// text string
    /// </param>
    /// <returns>
    /// point with x as width and height as height
    /// </returns>
    public virtual System.Drawing.Point GetTextExtent(
      bool                      _selected,
      string                    _text
    ) {
      // Returns a zero size, so layout code using this base measures every text as empty.
      return default(System.Drawing.Point);
    }

    /// <summary>
    /// Draw text.
    /// </summary>
    /// <param name="_selected">
    /// draw a selected item
    /// </param>
    /// <param name="_text">
    /// text string
    /// </param>
    /// <param name="_rect">
    /// area for drawing
    /// </param>
    public virtual void DrawText(
      bool                      _selected,
      string                    _text,
      System.Drawing.Rectangle  _rect
    ){
      // Does nothing here; overrides draw the text inside _rect.
      return;
    }

    /// <summary>
    /// Draw image
    /// </summary>
    /// <param name="_bitmap">
    /// bitmap to be drawn
    /// </param>
    /// <param name="_left">
    /// left
    /// </param>
    /// <param name="_top">
    /// top
    /// </param>
    /// <param name="_transparent">
    /// use transparency
    /// </param>
    public virtual void DrawImage(
      DRAROVEL_Bitmap               _bitmap,
      int                       _left,
      int                       _top,
      bool                      _transparent
    ) {
      // Does nothing here; overrides draw the bitmap at the given position.
      return;
    }

    /// <summary>
    /// Create a new context for temporary drawing (hd drawn on mainContext).
    /// </summary>
    /// <param name="_width">
    /// width
    /// </param>
    /// <param name="_height">
    /// height
    /// </param>
    /// <param name="_ppi">
    /// ppi on the output device
    /// </param>
    public virtual void CreateTemporaryContext(
      int                       _width,
      int                       _height,
      int                       _ppi
    ) {
      // Does nothing here; overrides create the temporary context that RenderTemporaryContext
      // later copies to the main context.
      return;
    }

    /// <summary>
    /// Render a temporary context to main context.
    /// </summary>
    /// <param name="_left">
    /// left
    /// </param>
    /// <param name="_top">
    /// top
    /// </param>
    public virtual void RenderTemporaryContext(
      int                       _left,
      int                       _top
    ) {
      // Does nothing here; overrides copy the temporary context onto the main context at the given
      // offset.
      return;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    protected internal DRAROVEL_StyleRendererAbstract() {
      // Base constructor of the renderer hierarchy; the class can only be built through derived
      // classes.
      global::Internal.mbd.rbKt();
    }
  }
}
