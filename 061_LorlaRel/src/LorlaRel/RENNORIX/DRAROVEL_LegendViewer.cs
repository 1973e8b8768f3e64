namespace LorlaRel.RENNORIX {
  using System ;

  /// <summary>
  /// LegendViewer abstract type.
  /// </summary>
  public abstract class DRAROVEL_LegendViewer
  {
    #region Internal properties and methods

    /// <summary>
    /// Abstract fget_CustomPPI implementation
    /// </summary>
    /// <returns>
    /// equal to so called DPI (default 96)
    /// </returns>
    protected internal abstract int fget_CustomPPI();

    /// <summary>
    /// Abstract fset_CustomPPI implementation.
    /// </summary>
    /// <param name="_ppi">
    /// equal to so called DPI (default 96)
    /// </param>
    protected internal abstract void fset_CustomPPI(int _ppi);

    /// <summary>
    /// Abstract fget_Color implementation.
    /// </summary>
    /// <returns>
    /// background color
    /// </returns>
    protected internal abstract DRAROVEL_Color fget_Color();

    /// <summary>
    /// Abstract fset_Color implementation.
    /// </summary>
    /// <param name="_color">
    /// background color
    /// </param>
    protected internal abstract void fset_Color( DRAROVEL_Color _color );

    /// <summary>
    /// Abstract fget_VisibleExtent implementation.
    /// </summary>
    /// <returns>
    /// number of pixels from top-left corner of visible canvas region to move
    /// </returns>
    protected internal abstract DRAROVEL_Extent fget_VisibleExtent();

    /// <summary>
    /// Abstract fset_VisibleExtent implementation.
    /// </summary>
    /// <param name="_extent">
    /// number of pixels from top-left corner of visible canvas region to move
    /// </param>
    protected internal abstract void fset_VisibleExtent( DRAROVEL_Extent _extent );

    /// <summary>
    /// Abstract fget_NativeBitmap implementation.
    /// </summary>
    /// <returns>
    /// Bitmap object; platform Java/Standard always null
    /// </returns>
    protected internal abstract Object fget_NativeBitmap();

    /// <summary>
    /// Abstract fget_Bitmap implementation.
    /// </summary>
    /// <returns>
    /// Bitmap object
    /// </returns>
    protected internal abstract DRAROVEL_Bitmap fget_Bitmap();

    /// <summary>
    /// Abstract fget_Renderer implementation.
    /// </summary>
    /// <returns>
    /// custom renderer
    /// </returns>
    protected internal abstract DRAROVEL_RendererAbstract fget_Renderer();

    /// <summary>
    /// Abstract fset_Renderer implementation.
    /// </summary>
    /// <param name="_rndr">
    /// custom renderer
    /// </param>
    protected internal abstract void fset_Renderer( DRAROVEL_RendererAbstract _rndr );

    #endregion // Internal properties and methods

    #region Public methods

    /// <summary>
    /// Add a layer to the legend viewer.
    /// </summary>
    /// <param name="_layer">
    /// layer to be added
    /// </param>
    public abstract void Add( DRAROVEL_Layer _layer );

    /// <summary>
    /// Convert twips to pixels.
    /// </summary>
    /// <param name="_size">
    /// size in twips
    /// </param>
    /// <returns>
    /// size in pixels
    /// </returns>
    public abstract int TwipsToPixels( int _size );

    /// <summary>
    /// Convert pixels to twips.
    /// </summary>
    /// <param name="_size">
    /// size in pixels
    /// </param>
    /// <returns>
    /// size in twips
    /// </returns>
    public abstract int PixelsToTwips( int _size );

    /// <summary>
    /// Draw the legend.
    /// </summary>
    public abstract void Draw();

    #endregion // Public methods

    #region Properties

    /// <summary>
    /// equal to so called DPI (default 96)
    /// </summary>
    public int CustomPPI {
      // Each property forwards to an abstract accessor, so the stored value and any clamping or
      // side effect live wholly in the concrete viewer.
      get { return fget_CustomPPI();   }
      set { fset_CustomPPI( value ); }
    }

    /// <summary>
    /// Background color.
    /// </summary>
    public DRAROVEL_Color Color {
      // The getter and setter pair through fget_Color and fset_Color, so a subclass that stores
      // nothing here will hand back whatever its getter builds.
      get { return fget_Color();   }
      set { fset_Color( value );   }
    }

    /// <summary>
    /// Default is (0,0,0,0);
    /// </summary>
    public DRAROVEL_Extent VisibleExtent {
      // The extent is passed through as given, and this class keeps no copy of it.
      get { return fget_VisibleExtent();   }
      set { fset_VisibleExtent( value ); }
    }

    /// <summary>
    /// Bitmap object; platform Java/Standard always null
    /// </summary>
    public Object NativeBitmap {
      // This is read-only here because the abstract type declares no setter for it.
      get { return fget_NativeBitmap();   }
    }

    /// <summary>
    /// Bitmap object.
    /// </summary>
    public DRAROVEL_Bitmap Bitmap {
      // Bitmap has no setter, so the concrete viewer alone decides which bitmap it owns and
      // returns.
      get { return fget_Bitmap();   }
    }

    /// <summary>
    /// Custom renderer. Applied only when LayerDraw is invoked.
    /// </summary>
    public DRAROVEL_RendererAbstract Renderer {
      // Setting a renderer here only hands it to fset_Renderer, and this class does nothing with
      // it itself.
      get { return fget_Renderer();   }
      set { fset_Renderer( value );   }
    }
    #endregion // Properties

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    protected internal DRAROVEL_LegendViewer() {
    }
    #endregion // Constructors
  }
}
