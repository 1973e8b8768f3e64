/*
 * Opens an SDE raster dataset stored in SQL Server or Oracle as one layer that holds one sublayer
 * per raster row. setUp first calls macroConnect, which connects, adjusts SQL dialect entries,
 * builds the command list, splits Table into name, schema and catalog, and reads that raster
 * column's table name, id, mask and SRID. Then prepareRasters lists the raster ids from the RAS
 * table, and a T_subLayerSqlSdeRaster is set up for each id, sharing this layer's database object
 * and parameters. Drawing, grid, bitmap and locate calls loop over those sublayers, skipping any
 * that do not meet the viewer's visible extent. SdeRasterConsts supplies the SQL templates, and
 * SdeRasterBlockInfo is a holder for per-block buffers.
 */
namespace LorlaRel.RENNORIX
{
  using System;
  using System.IO;
  using System.Management;

  using LorlaRel.RTL;

#pragma warning disable 0618,0219,1591

  /// <summary>
  /// Uses the inherited SubLayers list as the real data holders. Most public calls here only hand
  /// the shared Viewer to each sublayer and combine the sublayers' results.
  /// </summary>
  public class DRAROVEL_LayerSqlSdeRaster : DRAROVEL_LayerPixelSqlAbstract
  {

    #region calculateExtent

    /// <summary>
    /// These four fields are set by macroConnect and parseTableName. strName, strSchema and
    /// strCatalog come from the first, second and third ';'-separated parts of Table.
    /// </summary>
    protected internal string rasterColumn ;
    protected internal string strCatalog;
    protected internal string strSchema ;
    protected internal string strName ;

        #endregion calculateExtent

        #region rasterDataset
        /// <summary>
        /// Holds raster_id values as strings, in query order. The constructor creates it,
        /// prepareRasters appends to it, and setUp makes one sublayer per entry.
        /// </summary>
        protected internal LorlaRel.RTL.TStrings RasterIdList;

        #endregion rasterDataset


    #region singleResolutionDataset

    /// <summary>
    /// These are read from the matched raster-column row in macroConnect. rasterSrid becomes -1
    /// when the SRID field is null. If no row matches, they keep their previous values.
    /// </summary>
    protected internal string rasterTableName ;
    protected internal int rasterColumnId  ;
    protected internal int rasterSrid  ;
    protected internal int rasterColumnMask  ;

    #endregion singleResolutionDataset



    protected internal override void doDestroy(
    )
    {
      // Goes through a local object because FreeObject takes a ref object. The field is then given
      // back whatever reference FreeObject leaves in obj.
      object obj = RasterIdList ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      RasterIdList = (LorlaRel.RTL.TStrings)obj ;


      base.doDestroy() ;
    }

    protected internal override void setUp(
    )
    {
      // Every step below, including base.setUp, runs inside one try. Any failure is rethrown as an
      // EGIS_Exception that carries the path, passed through GetSafeSQLPath, or an empty prefix.
      __Global.EnableEnterprise( this );
      try
      {
        // This order is required. macroConnect fills strSchema and rasterColumnId, and
        // prepareRasters builds its FROM clause from them through RasterTable.
        macroConnect() ;

        prepareRasters();

        if ( SubLayers == null )
          SubLayers = new TObjectList<DRAROVEL_LayerAbstract>( false ) ;

        // The minimums start near the largest double and the maximums near its negative, so the
        // extent is inverted and holds no area until sublayer extents are merged in.
        FExtent.XMin = 1.7e308;
        FExtent.YMin = 1.7e308;
        FExtent.XMax = -1.7e308;
        FExtent.YMax = -1.7e308;

        for ( int i = 0 ; i < this.RasterIdList.Count ; i++ )
        {
          T_subLayerSqlSdeRaster layer = null;

          try
          {
            layer = new T_subLayerSqlSdeRaster();

            layer.Path = this.Path;
            // Each sublayer name is this layer's name plus a raster_id suffix, for example
            // "roads;raster_id=12", so sublayers of one dataset get distinct names.
            layer.Name = Name + ";raster_id=" + RasterIdList[i];
            layer.Caption = RasterIdList[i];

            layer.RasterId = LorlaRel.RTL.__Global.StrToInt( RasterIdList[i] ) ;

            // The sublayer reuses this layer's connection object, not its own.
            layer.oGisDb = this.oGisDb ;
            layer.FSQLParameters.Assign(        // assign parameters after Path asignment
              this.FSQLParameters               // because Path property override
            );                                  // Table & Query from Parameters

            layer.Params.Assign( this.Params );
            layer.setUp();

            this.SubLayers.Add( layer );

            // The running Extent3D grows to the union of all sublayer extents. CS is taken from
            // each sublayer in turn, so the last sublayer's CS remains.
            Extent3D = __Global.GisMaxExtent3D( layer.Extent3D,
                                                Extent3D
                                              );
            CS = layer.CS;
          }
          catch ( Exception )
          {
            // Frees only the sublayer that failed. Sublayers already added to SubLayers stay
            // there, and the exception goes on to the outer handler.
            object obj = layer ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

            throw ;
          }
        }
        // Runs only after every sublayer has been set up.
        base.setUp();

        FFileInfo = "ArcSDE Raster Dataset";
      }
      catch ( Exception e )
      {
        if ( LorlaRel.RTL.__Global.IsStringEmpty( this.Path ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format("%s; %s", "", e.Message ), 0 ) ;
        else
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format("%s; %s", __Global.GetSafeSQLPath( this.Path ), e.Message ), 0 )  ;

      }
    }

    /// <summary>
    /// Draw the layer in the given extent.
    /// </summary>
    /// <param name="_extent">
    /// extent to be drawn.
    /// </param>
    /// <returns>
    /// True if extent is visible
    /// </returns>
    public override bool DrawEx(DRAROVEL_Extent _extent)
    {
      // Returns false only when the whole layer is outside _extent. Once past this check the
      // result is true even if no sublayer draws.
      if ( !IsVisible( _extent ) )
        return false ;

      for ( int i = 0 ; i < SubLayers.Count ; ++i )
      {
        T_subLayerSqlSdeRaster layer = SubLayers[i] as T_subLayerSqlSdeRaster;

        layer.FViewer = Viewer; // assign shared viewer

        if ( !layer.Active )
          continue;

        // The projected extent is refreshed before the intersection test, so the test follows the
        // current viewer state.
        layer.RecalcProjectedExtent();

        // partial view
        if ( !__Global.GisIsCommonExtent( Viewer.Ref.VisibleExtent, layer.ProjectedExtent) )
          continue ;

        // Each sublayer is asked to draw only the overlap of the visible area and its own
        // projected extent, not the caller's _extent.
        layer.DrawEx(__Global.GisCommonExtent(Viewer.Ref.VisibleExtent, layer.ProjectedExtent));
      }

      return true ;
    }

    /// <summary>
    /// Draw whole layer in the given extent..
    /// </summary>
    /// <param name="_extent">
    /// extent to be drawn.
    /// </param>
    /// <returns>
    /// Result of the drawing.
    /// </returns>
    public bool DrawEx2(DRAROVEL_Extent _extent)
    {
      // Calls the inherited drawing directly and skips the sublayer loop above, so a caller can
      // draw through the base pixel path.
      return base.DrawEx( _extent );
    }

    /// <summary>
    /// Return mapped grid.
    /// </summary>
    /// <param name="_extent">
    /// extent for the grid array
    /// </param>
    /// <param name="_grid">
    /// grid array.
    /// </param>
    /// <returns>
    /// True if successfully retrieved.
    /// </returns>
    public override bool GetGrid(DRAROVEL_Extent _extent, float[][] _grid)
    {
      bool ret = false ;
      for ( int i = 0 ; i < SubLayers.Count ; ++i )
      {
        // The cast to T_subLayerSqlSdeRaster matches setUp, which adds only that type to
        // SubLayers.
        T_subLayerSqlSdeRaster layer = SubLayers[i] as T_subLayerSqlSdeRaster;

        layer.FViewer = Viewer; // assign shared viewer

        // partial view
        if ( !__Global.GisIsCommonExtent( Viewer.Ref.VisibleExtent, layer.ProjectedExtent) )
          continue ;

        // Only sublayers that report IsGridImage add to the grid. All of them write into the same
        // _grid array.
        if ( !layer.IsGridImage )
          continue;

        bool r = layer.GetGrid( _extent, _grid ) ;
        // This is a logical OR. Once any sublayer returns true the result stays true, and later
        // sublayers still run.
        ret = ret ? ret : r;
      }
      return ret ;
    }

    /// <summary>
    /// Locate mapped point.
    /// </summary>
    /// <param name="_ptg">
    /// point in projected coordinates
    /// </param>
    /// <param name="_rgbMapped">
    /// mapped values for the whole palette
    /// </param>
    /// <param name="_nativesVals">
    /// returns native values value
    /// </param>
    /// <param name="_transparency">
    /// whether the value was transparent</param>
    /// <param name="_pixelsize">
    /// size of single pixel
    /// </param>
    public override bool LocateEx( DRAROVEL_Point _ptg,
                        ref DRAROVEL_Color _rgbMapped,
                        ref double[] _nativesVals,
                        ref bool _transparency,
                        double _pixelsize)
    {

      bool ret = false ;
      // The point is unprojected and tested against the layer's own Extent, so points outside the
      // merged raster bounds return false before any sublayer is asked.
      DRAROVEL_Point pr = Unproject( _ptg );
      if ( pr.X < Extent.XMin || pr.X > Extent.XMax || pr.Y < Extent.YMin || pr.Y > Extent.YMax)
        return ret ;

      if ( SubLayers == null )
        return ret ;

      for ( int i = 0 ; i < SubLayers.Count ; ++i )
      {
        T_subLayerSqlSdeRaster layer = SubLayers[i] as T_subLayerSqlSdeRaster;

        layer.FViewer = Viewer; // assign shared viewer

        // partial view
        if ( Viewer != null && !__Global.GisIsCommonExtent( Viewer.Ref.VisibleExtent, layer.ProjectedExtent) )
          continue ;

        // Each visible sublayer may overwrite the output values, so where rasters overlap the
        // last one in SubLayers decides; the result stays true once any sublayer succeeds.
        bool r = layer.LocateEx( _ptg, ref _rgbMapped, ref _nativesVals, ref _transparency, _pixelsize);
        ret = ret ? ret : r;
      }
      return ret ;
    }

    /// <summary>
    /// Return mapped bitmap.
    /// </summary>
    /// <param name="_extent">
    /// extent for the grid array
    /// </param>
    /// <param name="_bitmap">
    /// mapped bitmap array.
    /// </param>
    /// <param name="_width">
    /// bitmap width.
    /// </param>
    /// <param name="_height">
    /// bitmap height.
    /// </param>
    /// <returns>
    /// True if successfully retrieved.
    /// </returns>
    public override bool GetBitmap(DRAROVEL_Extent _extent,
                                   Int32[] _bitmap,
                                   Int32 _width,
                                   Int32 _height)
    {
      bool ret = false ;
      for ( int i = 0 ; i < SubLayers.Count ; ++i )
      {
        T_subLayerSqlSdeRaster layer = SubLayers[i] as T_subLayerSqlSdeRaster;

        layer.FViewer = Viewer; // assign shared viewer

        // partial view
        if ( !__Global.GisIsCommonExtent( Viewer.Ref.VisibleExtent, layer.ProjectedExtent) )
          continue ;

        // Every intersecting sublayer writes into the same _bitmap. Overlapping rasters are
        // therefore drawn in SubLayers order, and the last one is on top.
        bool r = layer.GetBitmap( _extent, _bitmap, _width, _height ) ;
        ret = ret ? ret : r;
      }
      return ret ;
    }

    /// <summary>
    /// Return available layers.
    /// </summary>
    /// <returns>
    /// Available layers.
    /// </returns>
    public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
    {
      // Every raster column row is listed, whatever Table is set to.
      string layer;
      string table;
      string user;
      string database;

      LorlaRel.RTL.TList<DRAROVEL_LayerInfo> lst = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>();

      try
      {
        try
        {
          macroConnect();

          // Reads every row of the RASTER_COLUMNS query (slot 3) on cursor 0.
          oGisDb.sqlQueryOpen( getCmd(3), 0);
          while ( !oGisDb.sqlQueryEof(0) )
          {
            table = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField("TABLE_NAME", 0))  ;
            user = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField("OWNER", 0)) ;
            database = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField("DATABASE_NAME", 0)) ;

            // The layer string is "table;owner;database". parseTableName reads it back in that
            // same order as name, schema and catalog.
            layer = table + ";" + user + ";" + database ;
            lst.Add(new DRAROVEL_LayerInfo(   layer,
                                          DRAROVEL_RegisteredLayerType.Pixel,
                                          DRAROVEL_ShapeType.Unknown
                    ) );
            oGisDb.sqlQueryMoveNext(0);
          }
          oGisDb.sqlQueryClose(0);
        }
        finally
        {
          // Disconnects even when the query fails.
          oGisDb.sqlDisconnect() ;
        }
      }
      catch ( EGIS_Exception ex)
      {
        // Only EGIS_Exception is caught. It is logged, and the rows collected before the failure
        // are still returned. Other exception types pass to the caller.
        DRAROVEL_Logger.AsError( __Global.GetClassName(this), ex.Message);
      }

      return lst ;
    }


    /// <summary>
    /// Gives access to the inherited setUp without the sublayer building done by this class's
    /// override.
    /// </summary>
    protected internal void setUpInternal2()
    {
      base.setUp();
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a '...' SQL literal. For example, a'b
    /// becomes a''b. Null is returned unchanged.
    /// </summary>
    private static string escapeSqlValue( string _value )
    {
      if ( _value == null )
        return _value ;

      return _value.Replace( "'", "''" ) ;
    }

    /// <summary>
    /// On Oracle the identifier is uppercased and put in double quotes, so gis becomes "GIS". Other
    /// dialects use brackets, so gis becomes [gis]. Embedded closing quotes or brackets are
    /// doubled. An empty value is returned unchanged.
    /// </summary>
    private string quoteIdentifier( string _value )
    {
      if ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
        return _value ;

      if ( oGisDb.IsOracle )
        return "\"" + LorlaRel.RTL.__Global.UpperCase( _value ).Replace( "\"", "\"\"" ) + "\"" ;

      return "[" + _value.Replace( "]", "]]" ) + "]" ;
    }

    protected internal void macroConnect(
    )
    {
      // Only SQL Server and Oracle get past the check below. Any other engine raises
      // UNSUPPORTEDDIALECT, with the ENGINE dialect value as the message.
      initializeConnect( false );

      if ( !( oGisDb.IsMsSql || oGisDb.IsOracle ) )
        throw new EGIS_Exception(  __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDDIALECT ), FSQLDialectList.get_Values("ENGINE"), 0 ) ;

      oGisDb.sqlConnect( oGisDb.sqlBaseFolder(this), FSQLParameters ) ;

      // The Synonyms parameter is uppercased before use. When it is given, the table-probing
      // branch below is skipped completely.
      string synonyms = LorlaRel.RTL.__Global.UpperCase(FSQLParameters.get_Values("Synonyms") ) ;
      if ( LorlaRel.RTL.__Global.IsStringEmpty( synonyms) )
      {
        if (oGisDb.IsMsSql)
        {
          // If SDE.SDE_RASTER_COLUMNS is not a user table, the "SDE." dialect entry is mapped to
          // "DBO.".
          oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format("SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1", "SDE.SDE_RASTER_COLUMNS"), 0);
          if (oGisDb.sqlQueryEof(0))
            updateDialectEntry("SDE.", "DBO."); // sde user is mssql database owner
          oGisDb.sqlQueryClose(0);
        }
        else if (oGisDb.IsOracle )
          updateDialectEntry( "SDE_", "");      // sde user is oracle database user
        else if (!oGisDb.IsMsSql)
        {
          updateDialectEntry( "SDE.", "");
          updateDialectEntry( "SDE_", "");
        }
      }
      else
        applySynonyms( "SDE.SDE_LAYERS\r\n" +
                       "SDE.SDE_SPATIAL_REFERENCES\r\n" +
                       "SDE.SDE_RASTER_COLUMNS\r\n", synonyms) ;

      // The command list is built only while empty, so later calls reuse it.
      if ( FSQLCommands.Count == 0 )
        prepareCommandList() ;

      // Must run before the query below, which needs strName, strSchema and strCatalog.
      parseTableName() ;

      try
      {
        // With no catalog, the first %s of the slot 2 template gets the empty catalog string, so
        // no database filter is added. Otherwise the slot 10 filter is built first. For example,
        // roads;gis;main gives DATABASE_NAME='main' AND OWNER='gis' AND TABLE_NAME='roads'.
        if ( LorlaRel.RTL.__Global.IsStringEmpty( strCatalog ) )
          oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(2), strCatalog, escapeSqlValue( strSchema ), escapeSqlValue( strName ) ), 0);
        else
          oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(2), LorlaRel.RTL.__Global.Format( getCmd(10), escapeSqlValue( strCatalog ) ), escapeSqlValue( strSchema ), escapeSqlValue( strName ) ),0);
        // Only the first matching row is used.
        if ( !oGisDb.sqlQueryEof(0) )
        {
          rasterColumn = LorlaRel.RTL.__Global.VarToString ( oGisDb.sqlQueryGetField("RASTER_COLUMN", 0) );
          rasterTableName = LorlaRel.RTL.__Global.VarToString ( oGisDb.sqlQueryGetField("TABLE_NAME", 0) );
          rasterColumnId = LorlaRel.RTL.__Global.VarToInt32 ( oGisDb.sqlQueryGetField("RASTERCOLUMN_ID", 0) );
          rasterColumnMask = LorlaRel.RTL.__Global.VarToInt32 ( oGisDb.sqlQueryGetField("RASTERCOLUMN_MASK", 0) );
          object o = oGisDb.sqlQueryGetField("SRID", 0) ;
          if ( !LorlaRel.RTL.__Global.VarIsNull( o ) )
            rasterSrid = LorlaRel.RTL.__Global.VarToInt32( o );
          else
            rasterSrid = -1 ;
        }
        oGisDb.sqlQueryClose(0);

        oGisDb.GeometryType = DRAROVEL_SubDataType.Native;

      }
      catch ( Exception e )
      {
        // Wraps any failure and reports Table when Path is empty, otherwise the safe form of Path.
        if ( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format("%s; %s", Table, e.Message ), 0 ) ;
        else
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format("%s; %s", __Global.GetSafeSQLPath( Path ), e.Message ), 0 ) ;
      }

    }

    protected internal void prepareRasters(
    )
    {
      // The raster table name comes from RasterTable, which depends on strSchema and
      // rasterColumnId from macroConnect. Ids are appended without clearing the list first.
      oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( "SELECT * FROM %s RAS", RasterTable), 0);
      while ( !oGisDb.sqlQueryEof(0) )
      {
        this.RasterIdList.Add( LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField("raster_id", 0) ) );
        oGisDb.sqlQueryMoveNext(0);

      }
      oGisDb.sqlQueryClose(0);
    }

    protected internal override void prepareCommandList(
    )
    {
      // ID_END is 15, matching the highest slot filled below. Slots run from ID_CHECK_TABLE (1) to
      // ID_TABLE_AUX (15).
      initializeCommandList( global::Internal.SdeRasterConsts.ID_END ) ;

      FSQLCommands[ global::Internal.SdeRasterConsts.ID_CHECK_TABLE            ] = global::Internal.SdeRasterConsts.SQL_CHECK_TABLE ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_RASTER_COLUMN   ] = global::Internal.SdeRasterConsts.SQL_SELECT_RASTER_COLUMN ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_RASTER_COLUMNS  ] = global::Internal.SdeRasterConsts.SQL_SELECT_RASTER_COLUMNS ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_RASTER_BANDS    ] = global::Internal.SdeRasterConsts.SQL_SELECT_RASTER_BANDS ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_RASTERS         ] = global::Internal.SdeRasterConsts.SQL_SELECT_RASTERS ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_AUX             ] = global::Internal.SdeRasterConsts.SQL_SELECT_AUX ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_BLOCK           ] = global::Internal.SdeRasterConsts.SQL_SELECT_BLOCK ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_SPATIAL_REF     ] = global::Internal.SdeRasterConsts.SQL_SELECT_SPATIAL_REF ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_SELECT_TABLE           ] = global::Internal.SdeRasterConsts.SQL_SELECT_TABLE ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_DATABASE_FILTER        ] = global::Internal.SdeRasterConsts.SQL_DATABASE_FILTER ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_DATABASE_FILTER2       ] = global::Internal.SdeRasterConsts.SQL_DATABASE_FILTER2 ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_TABLE_RAS              ] = global::Internal.SdeRasterConsts.TABLE_RAS ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_TABLE_BND              ] = global::Internal.SdeRasterConsts.TABLE_BND ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_TABLE_BLK              ] = global::Internal.SdeRasterConsts.TABLE_BLK ;
      FSQLCommands[ global::Internal.SdeRasterConsts.ID_TABLE_AUX              ] = global::Internal.SdeRasterConsts.TABLE_AUX ;

      finalizeCommandList() ;
    }

    protected internal string getProjectionWKT(
      int _id
    )
    {
      string wkt = "" ;

      // Looks up the SRTEXT of spatial reference _id through slot 8. Returns an empty string when
      // no row is found.
      oGisDb.sqlQueryOpen( LorlaRel.RTL.__Global.Format( getCmd(8), _id ), 0 ) ;
      if ( !oGisDb.sqlQueryEof(0) )
        wkt = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField("SRTEXT", 0) ) ;
      oGisDb.sqlQueryClose(0) ;

      return wkt ;
    }

    protected internal string fget_RasterTable(
    )
    {
      // Slot 12 holds TABLE_RAS. For example, schema gis with column id 7 gives [gis].SDE_RAS_7 on
      // SQL Server and "GIS".SDE_RAS_7 on Oracle.
      return LorlaRel.RTL.__Global.Format( getCmd(12), quoteIdentifier( strSchema ), rasterColumnId ) ;
    }

    protected internal bool getBitmapInternal2( DRAROVEL_Extent _extent,
                                                int[] _bitmap,
                                                int _width,
                                                int _height
                                              )
    {
      // Like the other pass-through methods here, this goes straight to the base implementation
      // and does not loop over sublayers.
      return base.GetBitmap( _extent, _bitmap, _width, _height ) ;
    }

    protected internal bool getGrid2( DRAROVEL_Extent _extent,
                                      float[][] _grid
                                    )
    {
      return base.GetGrid( _extent, _grid ) ;
    }

    internal void updateDialectEntry(
      string _name,
      string _value
    )
    {
      // FSQLDialectList holds name=value lines. If an entry exists and the value differs, it is
      // replaced. If it exists with an equal value, it is removed. If it is missing and the value
      // differs, it is added. If it is missing with an equal value, nothing changes.
      int idx = FSQLDialectList.IndexOfName( _name ) ;
      if ( idx != -1 )
      {
        if ( _name != _value )
          FSQLDialectList[idx] = _name + "=" + _value ;
        else
          FSQLDialectList.Delete( idx ) ;
      }
      else if ( _name != _value )
        FSQLDialectList.Add( _name + "=" + _value ) ;
    }

    internal void applySynonyms(
      string _tables,
      string _synonyms
    )
    {
      DRAROVEL_Tokenizer tkn ;
      LorlaRel.RTL.TStrings lst = null ;

      // The allowed names are read one per line from _tables, so the CRLF-separated list passed by
      // macroConnect gives three names.
      if ( !LorlaRel.RTL.__Global.IsStringEmpty( _tables ) )
      {
        lst = new LorlaRel.RTL.TStringList() ;
        lst.Text = _tables ;
      }

      tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        tkn.Result.Text = _synonyms ;
        // Splits the synonyms on ';' into name=value entries, for example
        // SDE.SDE_LAYERS=GIS.LAYERS.
        tkn.ExecuteEx( _synonyms, ';', ' ' ) ;

        if ( !LorlaRel.RTL.__Global.IsStringEmpty( _tables ) )
        {
          // Walks backwards, so deleting entry i does not shift the entries still to be visited.
          // Only names found in the allowed list reach updateDialectEntry, and other names are
          // dropped.
          for ( int i = tkn.Result.Count - 1 ; i >= 0 ; i-- )
          {
            if ( lst.IndexOf( tkn.Result.get_Names( i ) ) == -1 )
              tkn.Result.Delete( tkn.Result.IndexOfName( tkn.Result.get_Names( i ) ) ) ;
            else
              updateDialectEntry( tkn.Result.get_Names( i ),
                                  tkn.Result.get_Values( tkn.Result.get_Names( i ) )
                                ) ;
          }
        }
      }
      finally
      {
        // Frees the tokenizer and the list even when an exception occurs. lst stays null when
        // _tables is empty.
        object obj = tkn ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = lst ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    internal void parseTableName(
    )
    {
      DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        // Table is split on ';', for example "roads;gis;main".
        tkn.ExecuteEx( Table, ';', ' ' ) ;

        // A missing or empty first part (the table name) raises BADPARAM for "Layer".
        if ( tkn.Result.Count == 0 || LorlaRel.RTL.__Global.IsStringEmpty( tkn.Result[0] ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "Layer", 0 ) ;

        switch ( tkn.Result.Count )
        {
          case 1 :
            // With one part, the schema and catalog are cleared, so values from an earlier call do
            // not carry over.
            strName    = tkn.Result[0] ;
            strSchema  = "" ;
            strCatalog = "" ;
            break ;
          case 2 :
            strName    = tkn.Result[0] ;
            strSchema  = tkn.Result[1] ;
            strCatalog = "" ;
            break ;
          case 3 :
            strName    = tkn.Result[0] ;
            strSchema  = tkn.Result[1] ;
            strCatalog = tkn.Result[2] ;
            break ;
        }
      }
      finally
      {
        object obj = tkn ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    protected internal bool getBitmapDataEx( DRAROVEL_Extent _extent,
                                             int[] _bitmap,
                                             int _width,
                                             int _height
                                           )
    {
      // Exposes the base getBitmapData so it can be called under its own name.
      return base.getBitmapData( _extent, _bitmap, _width, _height ) ;
    }

    protected internal bool getGridDataEx( DRAROVEL_Extent _extent,
                                           float[][] _grid
                                         )
    {
      return base.getGridData( _extent, _grid ) ;
    }

    public string RasterTable
    {
      // Builds the name each time it is read, from the current strSchema and rasterColumnId.
      get { return fget_RasterTable();}
    }

    /// <summary>
    /// Get MetaFactory for this layer.
    /// </summary>
    /// <returns>
    /// MetaFactory for this layer.
    /// </returns>
    override public DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      // Returns the shared singleton, so every layer of this type reports the same MetaClass.
      return DRAROVEL_LayerSqlSdeRaster.MetaClass.Instance ;
    }

    /// <summary>
    ///  Spatial layer MetaFactory.
    /// </summary>
    new public class MetaClass : DRAROVEL_LayerPixelSqlAbstract.MetaClass
    {
      /// <summary>
      ///   Create.
      /// </summary>
      /// <returns>
      ///    New instance.
      /// </returns>
      override public Object @new() { return new DRAROVEL_LayerSqlSdeRaster(); }
      /// <summary>
      ///    Static reference to itself. Do not use directly.
      /// </summary>
      public static readonly DRAROVEL_LayerSqlSdeRaster.MetaClass Instance = new DRAROVEL_LayerSqlSdeRaster.MetaClass();

      /// <summary>
      ///   Protected CTOR
      /// </summary>
     protected internal MetaClass() : base() {
     }

     /// <summary>
     ///   For internal use by Open().
     /// </summary>
     public override System.Type ActualType()
     {
       // Returns the concrete layer type.
       return typeof( DRAROVEL_LayerSqlSdeRaster ) ;
     }

    } // End of class MetaClass


    /// <summary>
    /// Default constructor.
    /// </summary>
    public DRAROVEL_LayerSqlSdeRaster (
   ) : base()
    {
      // Sets the lowest bit of FSubType and leaves the other bits as they are.
      FSubType |= 1 ;
      // The list is created here, so prepareRasters and doDestroy can use it without a null check.
      RasterIdList = new LorlaRel.RTL.TStringList() ;
    }
  }
} // LorlaRel.RENNORIX        
namespace Internal
{
  class SdeRasterConsts
  {
    public const int ID_BEGIN = 0;
    /// <summary>
    /// This is the same text as the existence probe used inline in macroConnect.
    /// </summary>
    public const string SQL_CHECK_TABLE = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";
    public const int ID_CHECK_TABLE = 1;
    /// <summary>
    /// It takes three arguments: a database filter (empty, or the slot 10 text), the owner, and the
    /// table name.
    /// </summary>
    public const string SQL_SELECT_RASTER_COLUMN = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC WHERE %s OWNER='%s' AND TABLE_NAME='%s' ";
    public const int ID_SELECT_RASTER_COLUMN = 2;
    public const string SQL_SELECT_RASTER_COLUMNS = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC ";
    public const int ID_SELECT_RASTER_COLUMNS = 3;
    public const string SQL_SELECT_RASTER_BANDS = "SELECT * FROM %s RAS, %s BND WHERE RAS.RASTER_ID = %d AND RAS.RASTER_ID = BND.RASTER_ID";
    public const int ID_SELECT_RASTER_BANDS = 4;
    public const string SQL_SELECT_RASTERS = "SELECT * FROM %s RAS";
    public const int ID_SELECT_RASTERS = 5;
    public const string SQL_SELECT_AUX = "SELECT * FROM %s AUX WHERE AUX.RASTERBAND_ID = %d ";
    public const int ID_SELECT_AUX = 6;
    /// <summary>
    /// Selects one block by band id, RRD factor, row and column, in that argument order.
    /// </summary>
    public const string SQL_SELECT_BLOCK = "SELECT BLOCK_DATA FROM %s BLK WHERE BLK.RASTERBAND_ID = %d AND BLK.RRD_FACTOR = %d AND BLK.ROW_NBR = %d and BLK.COL_NBR = %d";
    public const int ID_SELECT_BLOCK = 7;
    public const string SQL_SELECT_SPATIAL_REF = "SELECT * FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SSR#>.<#SRID#> = %d";
    public const int ID_SELECT_SPATIAL_REF = 8;
    public const string SQL_SELECT_TABLE = "SELECT * FROM %s.%s %s";
    public const int ID_SELECT_TABLE = 9;
    public const string SQL_DATABASE_FILTER = "DATABASE_NAME='%s' AND";
    public const int ID_DATABASE_FILTER = 10;
    public const string SQL_DATABASE_FILTER2 = "DATABASE_NAME='%s' AND";
    public const int ID_DATABASE_FILTER2 = 11;
    /// <summary>
    /// The %s gets a quoted schema and the %d gets a raster column id. Slots 13 to 15 follow the
    /// same pattern.
    /// </summary>
    public const string TABLE_RAS = "%s.SDE_RAS_%d";
    public const int ID_TABLE_RAS = 12;
    public const string TABLE_BND = "%s.SDE_BND_%d";
    public const int ID_TABLE_BND = 13;
    public const string TABLE_BLK = "%s.SDE_BLK_%d";
    public const int ID_TABLE_BLK = 14;
    public const string TABLE_AUX = "%s.SDE_AUX_%d";
    public const int ID_TABLE_AUX = 15;
    /// <summary>
    /// It is equal to ID_TABLE_AUX, the last used slot.
    /// </summary>
    public const int ID_END = 15;
    /// <summary>
    /// This is the same text as the table list that macroConnect passes to applySynonyms.
    /// </summary>
    public const string SDE_TABLES = "SDE.SDE_LAYERS\r\nSDE.SDE_SPATIAL_REFERENCES\r\nSDE.SDE_RASTER_COLUMNS\r\n";
    public const int PIXEL_TYPE_8 = 8;
    public const int PIXEL_TYPE_32 = 32;
    public const int PIXEL_TYPE_64 = 64;
    /// <summary>
    /// Works out to 65, since 0x01 | 0x40 is 1 + 64. The same pattern gives 129 and 257 below, and
    /// 0x02 | 0x100 gives 258.
    /// </summary>
    public const int PIXEL_TYPE_65 = (0x01|0x40);
    public const int PIXEL_TYPE_128 = 128;
    public const int PIXEL_TYPE_129 = (0x01|0x80);
    public const int PIXEL_TYPE_256 = 256;
    public const int PIXEL_TYPE_257 = (0x01|0x100);
    public const int PIXEL_TYPE_258 = (0x02|0x100);
    public const int PIXEL_TYPE_512 = 512;
    public const int CODE_SET1_0 = 0;
    public const int CODE_SET1_1 = 1;
    public const int CODE_SET1_2 = 2;
    public const int CODE_SET1_3 = 3;
    public const int CODE_SET2_0 = 0;
    public const int CODE_SET2_1 = 1;
    public const int CODE_SET3_0 = 0;
    public const int CODE_SET3_1 = 1;
    public const int CODE_SET3_2 = 2;
    public const int CODE_SET3_2B = 2;
    public const int CODE_SET3_3 = 3;
    public const int CODE_SET3_4 = 4;
  }

  /// <summary>
  /// A plain holder with no logic beyond resizing. Its values are set and read through the fields
  /// and accessor methods.
  /// </summary>
  class SdeRasterBlockInfo
  {
    internal int intParam1;
    internal int intParam2;
    internal int intParam3;
    internal int intParam4;
    internal int intParam5;
    internal int intParam6;
    internal int intParam7;
    internal LorlaRel.RENNORIX.DRAROVEL_Point origin;
    internal double doubleParam1;
    internal double doubleParam2;
    internal double doubleParam3;
    internal double doubleParam4;
    internal byte[] bytes1;
    internal byte[] bytes2;
    internal byte[] bytes3;
    internal LorlaRel.RENNORIX.DRAROVEL_CompressionType compression;
    internal int intParam8;
    internal int intParam9;
    internal int intParam10;
    internal int intParam11;
    internal int intParam12;
    internal int intParam13;
    internal int intParam14;
    internal int intParam15;
    internal LorlaRel.RENNORIX.DRAROVEL_Extent extent;
    internal byte[] buffer ;
    internal float[][] grid;
    internal int level;
    internal float floatParam;

    public  void AssignExtent( LorlaRel.RENNORIX.DRAROVEL_Extent _extent )
    {
      extent = _extent ;
    }

    public  void SetLevel( int _level )
    {
      level = _level ;
    }

    /// <summary>
    /// Keeps existing rows only when their column count already matches _cols. For example, a 4x10
    /// grid resized to 6x10 keeps rows 0 to 3 and adds rows 4 and 5 with 10 floats each. Resized to
    /// 6x12, all six rows are resized to 12, and the existing values are kept up to the old length.
    /// </summary>
    public  void ResizeGrid(int _rows, int _cols)
    {
      int c = 0;
      int d = 0;

      d = 0;
      if (grid != null)
        d = grid.Length;

      if (d > 0)
      {
        // Only row 0 is checked, and a mismatch there makes the loop below resize every row.
        if (grid[0].Length != _cols)
          d = 0;
      }

      // When shrinking, rows past _rows are dropped. The loop below then starts at or beyond _rows
      // and does nothing.
      System.Array.Resize(ref grid, _rows);
      for (c = d; c <= _rows - 1; c++)
        System.Array.Resize(ref grid[c], _cols);
    }

    public  void ResizeBuffer( int _size )
    {
      // Keeps the existing bytes up to the new size. A null buffer becomes a new zero-filled
      // array.
      System.Array.Resize( ref buffer, _size ) ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public   LorlaRel.RENNORIX.DRAROVEL_Extent GetExtent()
    {
      return extent ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public  void SetExtent( LorlaRel.RENNORIX.DRAROVEL_Extent _extent )
    {
      // Does the same assignment as AssignExtent.
      extent =  _extent ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public   byte[] GetBuffer()
    {
      return buffer ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public  void SetBuffer( byte[] _buffer )
    {
      buffer =  _buffer ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public   float[][] GetGrid()
    {
      return grid ;
    }

    
    [System.Runtime.CompilerServices.SpecialName]
    public   int GetLevel()
    {
      return level ;
    }
  }
}
