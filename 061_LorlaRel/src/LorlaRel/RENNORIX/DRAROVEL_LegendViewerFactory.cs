namespace LorlaRel.RENNORIX {
  /// <summary>
  /// Factory class to be used with DRAROVEL_Viewers.
  /// </summary>
  public abstract class DRAROVEL_LegendViewerFactory
  {
    #region Public methods
    /// <summary>
    /// Create DRAROVEL_LegendViewer instance.
    /// </summary>
    /// <param name="_width">width of the legend viewer; default 0</param>
    /// <param name="_height">height of the legend viewer; default 0</param>
    /// <returns>
    /// DRAROVEL_LegendViewer object
    /// </returns>
    public abstract DRAROVEL_LegendViewer CreateLegendViewer(
      int _width, int _height
    ) ;
    #endregion // public methods

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    protected internal DRAROVEL_LegendViewerFactory() {
    }
    #endregion // Constructors
  }
}
