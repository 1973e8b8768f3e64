namespace LorlaRel.RENNORIX
{
  using System ;

  /// <summary>
  ///   Abstract SQL layer of a GeoMedia warehouse on SQL Server spatial types, written from its
  ///   caller DRAROVEL_LayerSqlGmMsSpatialAdoNet: the driver layer reads the native geometry of a
  ///   cursor (sqlQueryGetGeometry, FGeometryColumnNative), writes GDO and native geometries
  ///   (sqlTableSetGeometry, sqlTableSetGeometryNative, FSrid, FFixTopology) and prepares its
  ///   parameter inserts and updates from this class (prepareAppendParams, prepareUpdateParams,
  ///   macroAppendParams). The cursors are kept as the GeoMedia SDO layer keeps them. The
  ///   GeoMedia SQL commands are lost: preparing the command list, which the layer does when it
  ///   connects, raises, and so do the members that need the commands.
  /// </summary>
  public abstract class DRAROVEL_LayerSqlGmMsSpatialAbstract : DRAROVEL_LayerVectorSqlAbstract
  {
    /// <summary>
    ///   State of one cursor: the shape of the current record and the reusable shapes it is
    ///   copied into.
    /// </summary>
    public struct T_cursorSql_GmMsSpatial
    {
      public bool                     curInUse ;
      public DRAROVEL_Shape           currShape ;
      public DRAROVEL_ShapePoint      currPoint ;
      public DRAROVEL_ShapeMultiPoint currMultipoint ;
      public DRAROVEL_ShapeArc        currArc ;
      public DRAROVEL_ShapePolygon    currPolygon ;
      public DRAROVEL_ShapeComplex    currComplex ;
    }

    /// <summary>
    ///   Cursors (one per cursor id).
    /// </summary>
    protected internal T_cursorSql_GmMsSpatial[] cursorSql ;

    /// <summary>
    ///   Which of the two GEOUID column names (getCmdGEOUID) the server answers to; -1 until
    ///   known.
    /// </summary>
    protected internal int fixGEOUID ;

    /// <summary>
    ///   True when fields may be skipped while reading.
    /// </summary>
    protected internal bool canSkipField ;

    /// <summary>
    ///   Creates the layer.
    /// </summary>
    protected DRAROVEL_LayerSqlGmMsSpatialAbstract() : base()
    {
      fixGEOUID = -1 ;
    }

    private EGIS_Exception lost( String _member )
    {
      return new EGIS_Exception(
        "DRAROVEL_LayerSqlGmMsSpatialAbstract." + _member +
        " is lost: the GeoMedia SQL Server spatial layer's SQL commands are not in this build",
        Path, 0 ) ;
    }

    /// <summary>
    ///   Opens a cursor with its own reusable shapes, as the GeoMedia SDO layer opens its cursors.
    /// </summary>
    protected internal override int cursorOpen()
    {
      int newId ;

      lockThread() ;
      try
      {
        newId = base.cursorOpen() ;
        int curSize = ( cursorSql != null ) ? cursorSql.Length : 0 ;
        if ( newId >= curSize )
          Array.Resize( ref cursorSql, newId + 1 ) ;
        cursorSql[ newId ].curInUse       = true ;
        cursorSql[ newId ].currPoint      = new DRAROVEL_ShapePoint( null, null, false, -1, null ) ;
        cursorSql[ newId ].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null ) ;
        cursorSql[ newId ].currArc        = new DRAROVEL_ShapeArc( null, null, false, -1, null ) ;
        cursorSql[ newId ].currPolygon    = new DRAROVEL_ShapePolygon( null, null, false, -1, null ) ;
        cursorSql[ newId ].currComplex    = new DRAROVEL_ShapeComplex( null, null, false, -1, null ) ;

        if ( newId > 1 )
          oGisDb.cursorOpen( newId ) ;
      }
      finally
      {
        unlockThread() ;
      }

      return newId ;
    }

    /// <summary>
    ///   Closes a cursor and frees its shapes; closed cursors at the end of the list are dropped.
    /// </summary>
    protected internal override void cursorClose(
      int _cursor
    )
    {
      lockThread() ;
      try
      {
        object obj ;

        cursorSql[ _cursor ].curInUse  = false ;
        cursorSql[ _cursor ].currShape = null ;

        obj = cursorSql[ _cursor ].currPoint ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currPoint = (DRAROVEL_ShapePoint)obj ;

        obj = cursorSql[ _cursor ].currMultipoint ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currMultipoint = (DRAROVEL_ShapeMultiPoint)obj ;

        obj = cursorSql[ _cursor ].currArc ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currArc = (DRAROVEL_ShapeArc)obj ;

        obj = cursorSql[ _cursor ].currPolygon ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currPolygon = (DRAROVEL_ShapePolygon)obj ;

        obj = cursorSql[ _cursor ].currComplex ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        cursorSql[ _cursor ].currComplex = (DRAROVEL_ShapeComplex)obj ;

        for ( int i = cursorSql.Length - 1 ; i >= 0 ; i-- )
        {
          if ( cursorSql[ i ].curInUse )
            break ;
          Array.Resize( ref cursorSql, i ) ;
        }

        if ( ( 0 < _cursor ) && ( oGisDb != null ) )
          oGisDb.cursorClose( _cursor ) ;
        base.cursorClose( _cursor ) ;
      }
      finally
      {
        unlockThread() ;
      }
    }

    /// <inheritdoc/>
    protected internal override void prepareCommandList()
    {
      throw lost( "prepareCommandList" ) ;
    }

    /// <summary>
    ///   GEOUID column name: _id 0 the bare name, 1 the name qualified by its table.
    /// </summary>
    protected internal String getCmdGEOUID(
      int _id
    )
    {
      throw lost( "getCmdGEOUID" ) ;
    }

    /// <summary>
    ///   Reads the record of shape _uid into cursor _cursor; false when there is none.
    /// </summary>
    protected internal bool macroFetchRecord(
      Int64 _uid,
      int   _cursor
    )
    {
      throw lost( "macroFetchRecord" ) ;
    }

    /// <summary>
    ///   Reads the geometry of the current record of cursor _cursor into cursorSql[_cursor].
    /// </summary>
    protected internal abstract void sqlQueryGetGeometry(
      Int64              _uid,
      DRAROVEL_ShapeType _shapetype,
      int                _cursor
    ) ;

    /// <summary>
    ///   Name of the GEOUID column that cursor _cursor answers to.
    /// </summary>
    protected internal abstract String sqlQueryNameGEOUID(
      int _cursor
    ) ;

    /// <summary>
    ///   GEOUID of the current record of cursor _cursor.
    /// </summary>
    protected internal abstract Object sqlQueryGetGEOUID(
      int _cursor
    ) ;

    /// <summary>
    ///   Prepares an insert into table _table on table slot _id.
    /// </summary>
    protected internal abstract void sqlTableAppend(
      int    _id,
      String _table
    ) ;

    /// <summary>
    ///   Prepares the update of the record _uidVal (column _uidCol) of table _table on slot _id.
    /// </summary>
    protected internal abstract void sqlTableOpenWrite(
      int    _id,
      String _table,
      String _uidCol,
      Int64  _uidVal
    ) ;

    /// <summary>
    ///   Sets the geometry column _name of table slot _id to shape _shp.
    /// </summary>
    protected internal abstract void sqlTableSetGeometry(
      int            _id,
      String         _name,
      DRAROVEL_Shape _shp
    ) ;

    /// <summary>
    ///   Native (server type) geometry column name.
    /// </summary>
    protected internal String FGeometryColumnNative ;

    /// <summary>
    ///   True when arcs and polygons are fixed (topology) before they are written.
    /// </summary>
    protected internal bool FFixTopology ;

    /// <summary>
    ///   Spatial reference id of the geometry column.
    /// </summary>
    protected internal String FSrid ;

    /// <summary>
    ///   Insert command of table _table with one parameter per column.
    /// </summary>
    protected internal String prepareAppendParams(
      String _table
    )
    {
      throw lost( "prepareAppendParams" ) ;
    }

    /// <summary>
    ///   Update command of table _table, keyed by column _uidCol, with one parameter per column.
    /// </summary>
    protected internal String prepareUpdateParams(
      String _table,
      String _uidCol
    )
    {
      throw lost( "prepareUpdateParams" ) ;
    }

    /// <summary>
    ///   Creates the parameters of the command prepared on table slot _id for table _table.
    /// </summary>
    protected internal void macroAppendParams(
      int    _id,
      String _table
    )
    {
      throw lost( "macroAppendParams" ) ;
    }

    /// <summary>
    ///   Sets the native geometry column _name of table slot _id to shape _shp.
    /// </summary>
    protected internal abstract void sqlTableSetGeometryNative(
      int            _id,
      String         _name,
      DRAROVEL_Shape _shp
    ) ;

    /// <summary>
    ///   Metaclass of DRAROVEL_LayerSqlGmMsSpatialAbstract.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
    {
      /// <summary>
      ///   Shared instance.
      /// </summary>
      public new static readonly MetaClass Instance = new MetaClass() ;

      protected internal MetaClass()
      {
      }

      /// <inheritdoc/>
      public override Type ActualType()
      {
        return typeof( DRAROVEL_LayerSqlGmMsSpatialAbstract ) ;
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // The class is abstract; derived metaclasses create the instances.
        throw new Exception( "abstract method" ) ;
      }
    }
  }
}
