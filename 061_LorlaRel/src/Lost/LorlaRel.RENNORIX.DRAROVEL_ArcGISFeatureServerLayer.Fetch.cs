namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// The fetching side of a feature-service layer description, written from its caller
  /// (DRAROVEL_LayerArcGISFS.setUp and DrawEx in DRAROVEL_LayerArcGISFS.cs, which start the page fetch thread FeatureServicePageThread and
  /// wait for its data): the field list, the data of the last page and its fetch state, kept the
  /// way DRAROVEL_WFSFeature keeps its own (0 idle, 1 fetching, 2 ready, 3 failed).
  /// </summary>
  public partial class DRAROVEL_ArcGISFeatureServerLayer
  {
    /// <summary>
    /// Fetch state of Data: 0 idle, 1 fetching, 2 ready, 3 failed.
    /// </summary>
    internal volatile int state ;

    /// <summary>
    /// Field names of the layer, joined with commas (the outFields of its queries).
    /// </summary>
    public string Fields ;

    /// <summary>
    /// Reply of the last page fetch; the caller frees it.
    /// </summary>
    public System.IO.Stream Data ;

    /// <summary>
    /// Estimated extent of the layer's features. How it is estimated is lost: raises.
    /// </summary>
    public DRAROVEL_Extent GetEstimatedExtent()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_ArcGISFeatureServerLayer.GetEstimatedExtent", Path, 0 ) ;
    }

    /// <summary>
    /// Marks a page fetch as started.
    /// </summary>
    public void PrepareFetchingData()
    {
      state = 1 ;
    }

    /// <summary>
    /// True while a page fetch runs.
    /// </summary>
    public bool IsFetchingData()
    {
      return state == 1 ;
    }

    /// <summary>
    /// True when the page fetch has ended, with data or failed.
    /// </summary>
    public bool IsDataReady()
    {
      return state == 2 || state == 3 ;
    }

    /// <summary>
    /// False when the page fetch failed.
    /// </summary>
    public bool IsDataValid()
    {
      return state != 3 ;
    }

    /// <summary>
    /// Back to idle, ready for the next page.
    /// </summary>
    public void ResetState()
    {
      state = 0 ;
    }

    /// <summary>
    /// Query address of one page: Path restricted to _extent (as BuildQueryUrl restricts it),
    /// asking for _format ("PBF" or "JSON") and for _count features from _offset (the service's
    /// resultOffset and resultRecordCount).
    /// </summary>
    internal string PageUrl( int _offset, int _count, DRAROVEL_Extent _extent, string _format )
    {
      global::Internal.DRAROVEL_ArcGISRestJSON rest = new global::Internal.DRAROVEL_ArcGISRestJSON() ;
      try {
        string query = rest.BuildQueryUrl( "", "", Wkid, true, Fields, false, false, _extent ) ;
        string url = rest.appendQuery( Path, __Global.URLGetQuery( query ) ) ;
        url = rest.appendQuery( url, "f=" + LorlaRel.RTL.__Global.LowerCase( _format ) ) ;
        url = rest.appendQuery( url, "resultOffset=" + LorlaRel.RTL.__Global.IntToStr( _offset ) ) ;
        url = rest.appendQuery( url, "resultRecordCount=" + LorlaRel.RTL.__Global.IntToStr( _count ) ) ;
        return url ;
      }
      finally {
        object o = rest ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      }
    }
  }
}
