namespace LorlaRel.RENNORIX
{
  using System ;

  using LorlaRel.RTL ;
  using static LorlaRel.RTL.__Global ;
  using static LorlaRel.RENNORIX.__Global ;

  /// <summary>
  ///   GPX vector layer (the OSM router reads its routes through it). Written from its SAX handler
  ///   Internal.TAM, which fills the reading state below element by element, and from the router,
  ///   which opens it on a stream and loops its shapes with "GPX_TYPE = 'trk'": waypoints become
  ///   points, routes and tracks become arcs (one part per track segment), and every child element
  ///   with text becomes a string field of the shape. GPX coordinates are latitude and longitude
  ///   in WGS 84, so the layer stays in EPSG 4326.
  /// </summary>
  public class DRAROVEL_LayerGPX : DRAROVEL_LayerVector
  {
    /// <summary>
    ///   Name and text of one child element, held until its feature or point ends.
    /// </summary>
    internal class T_GPXValue
    {
      /// <summary>
      ///   Element name (the field name).
      /// </summary>
      public string gWzK ;

      /// <summary>
      ///   Element text (the field value).
      /// </summary>
      public string gWz0 ;
    }

    private DRAROVEL_LayerGPXDataType FDataType ;

    /// <summary>
    ///   Inside a selected wpt, rte or trk element.
    /// </summary>
    internal bool SWzD ;

    /// <summary>
    ///   Inside the metadata element.
    /// </summary>
    internal bool OWzF ;

    /// <summary>
    ///   The current track has trkseg elements; its points are flushed at each segment end.
    /// </summary>
    internal bool FWzI ;

    /// <summary>
    ///   Inside a rtept or trkpt element.
    /// </summary>
    internal bool GWzc ;

    /// <summary>
    ///   Points wait in gWzv to be added to the current shape.
    /// </summary>
    internal bool sWzr ;

    /// <summary>
    ///   Route and track points are also stored as point shapes of their own.
    /// </summary>
    internal bool RWza ;

    /// <summary>
    ///   Text that is only white space is kept (through wWzp) for the current element.
    /// </summary>
    internal bool hWzS ;

    /// <summary>
    ///   Values of the current feature.
    /// </summary>
    internal TList<T_GPXValue> BWzj ;

    /// <summary>
    ///   Values of the current route or track point.
    /// </summary>
    internal TList<T_GPXValue> cWz2 ;

    /// <summary>
    ///   Coordinates of the last lat/lon attributes read.
    /// </summary>
    internal DRAROVEL_Point cWzL ;

    /// <summary>
    ///   Points waiting for the current shape.
    /// </summary>
    internal TList<DRAROVEL_Point> gWzv ;

    /// <summary>
    ///   Name of the current element (the field that the next text goes to).
    /// </summary>
    internal string AWz4 ;

    /// <summary>
    ///   Count of closed elements (to keep the busy indicator alive).
    /// </summary>
    internal uint fWzf ;

    /// <summary>
    ///   Shape of the current feature.
    /// </summary>
    internal DRAROVEL_Shape pWzP ;

    /// <summary>
    ///   Point shape of the current route or track point (when RWza is set).
    /// </summary>
    internal DRAROVEL_Shape JWz5 ;

    /// <summary>
    ///   Metadata of the file as "name : value" lines.
    /// </summary>
    internal string HWzY ;

    /// <summary>
    ///   Create the layer.
    /// </summary>
    public DRAROVEL_LayerGPX() : base()
    {
      FDataType = DRAROVEL_LayerGPXDataType.WPT | DRAROVEL_LayerGPXDataType.RTE |
                  DRAROVEL_LayerGPXDataType.TRK ;
      BWzj = new TList<T_GPXValue>() ;
      cWz2 = new TList<T_GPXValue>() ;
      gWzv = new TList<DRAROVEL_Point>() ;
      resetState() ;
      FCS = DRAROVEL_CSFactory.ByEPSG( 4326 ) ;
    }

    /// <summary>
    ///   Kinds of elements read as shapes (a mask of DRAROVEL_LayerGPXDataType; all by default).
    /// </summary>
    public DRAROVEL_LayerGPXDataType DataType
    {
      get { return FDataType ; }
      set { FDataType = value ; }
    }

    private void resetState()
    {
      SWzD = false ;
      OWzF = false ;
      FWzI = false ;
      GWzc = false ;
      sWzr = false ;
      hWzS = false ;
      AWz4 = "" ;
      fWzf = 0 ;
      pWzP = null ;
      JWz5 = null ;
      HWzY = "" ;
      cWzL = new DRAROVEL_Point() ;
      BWzj.Clear() ;
      cWz2.Clear() ;
      gWzv.Clear() ;
    }

    /// <summary>
    ///   Starts the point shape of a waypoint; _type goes to GPX_TYPE.
    /// </summary>
    internal void xWz9( string _type )
    {
      pWzP = CreateShape( DRAROVEL_ShapeType.Point ) ;
      pWzP.Lock( DRAROVEL_Lock.Projection ) ;
      pWzP.Reset() ;
      pWzP.AddPart() ;
      KWzs( "GPX_TYPE", _type, pWzP ) ;
      FWzI = false ;
      sWzr = false ;
      gWzv.Clear() ;
    }

    /// <summary>
    ///   Starts the arc shape of a route or track; _type goes to GPX_TYPE.
    /// </summary>
    internal void AWzM( string _type )
    {
      pWzP = CreateShape( DRAROVEL_ShapeType.Arc ) ;
      pWzP.Lock( DRAROVEL_Lock.Projection ) ;
      pWzP.Reset() ;
      pWzP.AddPart() ;
      KWzs( "GPX_TYPE", _type, pWzP ) ;
      FWzI = false ;
      sWzr = false ;
      gWzv.Clear() ;
    }

    /// <summary>
    ///   Starts a new part of the current track for a trkseg; the part made with the shape serves
    ///   the first segment.
    /// </summary>
    internal void SWz6()
    {
      if ( pWzP == null )
        return ;
      if ( pWzP.GetPartSize( pWzP.GetNumParts() - 1 ) > 0 )
        pWzP.AddPart() ;
    }

    /// <summary>
    ///   Stores a route or track point as a point shape of its own (JWz5); GPX_TYPE is rtept or
    ///   trkpt after the feature that holds it.
    /// </summary>
    internal void cWzT( DRAROVEL_Point _ptg )
    {
      string ftype = "" ;

      if ( pWzP != null )
        ftype = VarToString( pWzP.GetField( "GPX_TYPE" ) ) ;
      JWz5 = CreateShape( DRAROVEL_ShapeType.Point ) ;
      JWz5.Lock( DRAROVEL_Lock.Projection ) ;
      try {
        JWz5.Reset() ;
        JWz5.AddPart() ;
        JWz5.AddPoint( _ptg ) ;
      }
      finally {
        JWz5.Unlock() ;
      }
      KWzs( "GPX_TYPE", ftype + "pt", JWz5 ) ;
    }

    /// <summary>
    ///   Sets field _name of _shape to _value, making a string field when the layer has none of
    ///   that name; text that arrives in several pieces is appended.
    /// </summary>
    internal void KWzs( string _name, string _value, DRAROVEL_Shape _shape )
    {
      if ( _shape == null || IsStringEmpty( _name ) )
        return ;
      if ( FindField( _name ) == -1 )
        AddFieldInternal( _name, DRAROVEL_FieldType.String, 1, 0 ) ;
      if ( !IsStringEmpty( _value ) )
        _shape.SetField( _name, VarToString( _shape.GetField( _name ) ) + _value ) ;
    }

    /// <summary>
    ///   Keeps the text of element _name: for the current route or track point inside rtept or
    ///   trkpt, else for the current feature (or the metadata).
    /// </summary>
    internal void QWzH( string _name, string _value )
    {
      T_GPXValue val = new T_GPXValue() ;

      val.gWzK = _name ;
      val.gWz0 = _value ;
      if ( GWzc )
        cWz2.Add( val ) ;
      else
        BWzj.Add( val ) ;
    }

    /// <summary>
    ///   Keeps text that is only white space for element _name when _keep is set.
    /// </summary>
    internal void wWzp( string _name, string _value, bool _keep )
    {
      if ( _keep )
        QWzH( _name, _value ) ;
    }

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      global::Internal.TAM handler ;
      object       obj     ;

      base.setUp() ;

      FSupportedShapes = DRAROVEL_ShapeType.Point | DRAROVEL_ShapeType.Arc ;

      RaiseBusyPrepare( this, Format( _rsrc( GIS_RS_BUSY_READ ), new object[] { Name } ) ) ;

      Lock() ;
      resetState() ;
      handler = new global::Internal.TAM( this ) ;
      try {
        try {
          if ( !IsStringEmpty( Path ) ) {
            if ( LorlaRel.RENNORIX.__Global.SafeFileExists( Path ) || IsServerPath( Path ) )
              handler.LoadFromFile( Path ) ;
          }
          else {
            if ( Stream != null )
              handler.LoadFromStream( Stream ) ;
          }
        }
        catch ( EGIS_Exception ) {
          throw ;
        }
        catch ( Exception exception ) {
          throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEBADFORMAT ) + "; " +
                                    exception.Message, Path, 0 ) ;
        }

        if ( LorlaRel.RENNORIX.__Global.SafeFileExists( Path ) )
          FAge = GisFileAge( Path ) ;
      }
      finally {
        Unlock() ;
        obj = handler ;
        FreeObject( ref obj ) ;
        RaiseBusyRelease( this ) ;
        // Shapes are added through the layer API while reading; a freshly read file needs no save.
        FIsModified = false ;
        BWzj.Clear() ;
        cWz2.Clear() ;
        gWzv.Clear() ;
      }
    }

    /// <inheritdoc/>
    override public DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerGPX.MetaClass.Instance;
    }

    /// <summary>
    ///   Metaclass for the class.
    /// </summary>
    new public class MetaClass : DRAROVEL_LayerVector.MetaClass
    {
      /// <summary>
      ///   Singleton variable.
      /// </summary>
      new public static readonly MetaClass Instance = new MetaClass() ;

      /// <summary>
      ///   Constructor for singleton variable.
      /// </summary>
      protected internal MetaClass() : base()
      {
      }

      /// <inheritdoc/>
      override public System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerGPX ) ;
      }

      /// <inheritdoc/>
      override public object @new()
      {
        return new DRAROVEL_LayerGPX() ;
      }
    }
  }
}
