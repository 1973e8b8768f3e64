namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Page fetch thread of the ArcGIS feature-service layer, written from its caller
  /// (DRAROVEL_LayerArcGISFS.DrawEx in DRAROVEL_LayerArcGISFS.cs, which sets the layer description, the offset, the
  /// page size, the extent and the format, starts it, and waits for the description's data):
  /// it fetches one page into Layer.Data the way WFSRequestThread fetches a WFS page, and leaves
  /// the description ready (2) or failed (3).
  /// </summary>
  internal class FeatureServicePageThread : LorlaRel.RTL.TThread
  {
    /// <summary>
    /// Layer description that receives the page.
    /// </summary>
    internal DRAROVEL_ArcGISFeatureServerLayer Layer ;

    /// <summary>
    /// Offset of the first feature of the page.
    /// </summary>
    internal int Offset ;

    /// <summary>
    /// Number of features of the page.
    /// </summary>
    internal int Count ;

    /// <summary>
    /// Extent to fetch.
    /// </summary>
    internal DRAROVEL_Extent Extent ;

    /// <summary>
    /// Format to fetch: "PBF" or "JSON".
    /// </summary>
    internal string Format ;

    public FeatureServicePageThread( bool _createSuspended ) : base( _createSuspended )
    {
    }

    /// <summary>
    /// Fetches the page (40000 ms time-out); a reply other than 200 or an exception leaves the
    /// description failed, with no data.
    /// </summary>
    protected internal override void Execute()
    {
      DRAROVEL_HttpResponse response = default( DRAROVEL_HttpResponse ) ;
      response.Stream = null ;
      try {
        response = DRAROVEL_WebUtils.HttpFetch( Layer.PageUrl( Offset, Count, Extent, Format ), null, null, true, 40000, LorlaRel.RENNORIX.__Global.GetDefaultUserAgent( "ttkWP" ), "", "", "", true ) ;
        if( response.Status == 200 ) {
          Layer.Data = response.Stream ;
          Layer.Data.Position = 0 ;
          response.Stream = null ;
          Layer.state = 2 ;
        }
        else
          Layer.state = 3 ;
      }
      catch( System.Exception ) {
        Layer.state = 3 ;
      }
      finally {
        object o = response.Stream ;
        LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      }
    }
  }
}
