namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Custom vector layer wrapper for PostGIS database. Ado.NET version.
  /// </summary>
  public class DRAROVEL_LayerSqlPgisAdoNet : DRAROVEL_LayerSqlPgisAbstract
  {
    protected internal override void sqlConnect()
    {
      oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ), FSQLParameters ) ;
    }


    protected internal override void sqlQueryGetGeometry( // query geometry
      long _uid,            // [in] UID of a geometry to be fetched
      DRAROVEL_ShapeType _shapetype,  // [in] shape type
      int _cursor           // [in] cursor ID
    )
    {
      cursorSql[ _cursor ].currShape = null ;

      // The geometry column name is dequoted before it is handed to the driver, so a quoted name
      // still matches the column.
      object wkb = readGeometry( oGisDb.sqlQueryGetGeomVAR(
         LorlaRel.RTL.__Global.AnsiDequotedStr( getCmdGEOMETRY(), '"' ), ( "" ), _cursor, true
      ), oGisDb.sqlQueryGeometryIsText( _cursor ) ) ;

      // Whatever shape this cursor held before is released first, so each fetch starts from an
      // empty slot and a failed parse leaves null behind.
      DRAROVEL_Shape tmpShape=cursorSql[ _cursor ].currShape ;
      LorlaRel.RTL.__Global.FreeObject( ref tmpShape ) ;
      cursorSql[ _cursor ].currShape = tmpShape ;
      try
      {
        // A null column value yields no shape. A parse failure is swallowed below with the same
        // result, so callers only need to test for null.
        if( LorlaRel.RTL.__Global.VarIsNull( wkb ) )
          cursorSql[ _cursor ].currShape = null ;
        else
          cursorSql[ _cursor ].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(
            wkb, null, null, false, -1, this
          ) ;
      }
      catch( System.Exception )
      {
        cursorSql[ _cursor ].currShape = null ;
      }
      if( cursorSql[ _cursor ].currShape == null )
        return ;

      // The parsed shape is copied into the cursor's reusable shape of the same type under the
      // requested uid, then the temporary is freed. Any other type, such as a complex shape, is
      // dropped and the cursor ends up with no shape.
      switch( cursorSql[ _cursor ].currShape.ShapeType )
      {
        case DRAROVEL_ShapeType.Point:
          cursorSql[ _cursor ].currPoint.Recreate(
                  cursorSql[ _cursor ].currShape, null, false, _uid, this
                ) ;
          DRAROVEL_Shape tmpShape17=cursorSql[ _cursor ].currShape ;
          LorlaRel.RTL.__Global.FreeObject( ref tmpShape17 ) ;
          cursorSql[ _cursor ].currShape = tmpShape17 ;
          cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPoint ;
          break ;
        case DRAROVEL_ShapeType.MultiPoint:
          cursorSql[ _cursor ].currMultipoint.Recreate(
                  cursorSql[ _cursor ].currShape, null, false, _uid, this
          ) ;
          DRAROVEL_Shape tmpShape18=cursorSql[ _cursor ].currShape ;
          LorlaRel.RTL.__Global.FreeObject( ref tmpShape18 ) ;
          cursorSql[ _cursor ].currShape = tmpShape18 ;
          cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultipoint ;
          break ;
        case DRAROVEL_ShapeType.Arc:
          cursorSql[ _cursor ].currArc.Recreate(
                  cursorSql[ _cursor ].currShape, null, false, _uid, this
          ) ;
          DRAROVEL_Shape tmpShape19=cursorSql[ _cursor ].currShape ;
          LorlaRel.RTL.__Global.FreeObject( ref tmpShape19 ) ;
          cursorSql[ _cursor ].currShape = tmpShape19 ;
          cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currArc ;
          break ;
        case DRAROVEL_ShapeType.Polygon:
          cursorSql[ _cursor ].currPolygon.Recreate(
                  cursorSql[ _cursor ].currShape, null, false, _uid, this
          ) ;
          DRAROVEL_Shape tmpShape20=cursorSql[ _cursor ].currShape ;
          LorlaRel.RTL.__Global.FreeObject( ref tmpShape20 ) ;
          cursorSql[ _cursor ].currShape = tmpShape20 ;
          cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPolygon ;
          break ;
        default:
          cursorSql[ _cursor ].currShape = null ;
          break;
      }
    }


    protected internal override string sqlQueryNameGEOUID( // query name of the GeoUID
      int _cursor           // [in] cursor ID
    )
    {
      // The uid column name is resolved once per layer. The database reports which of the two
      // candidate names it has, and that index is cached in fixGEOUID so later calls skip the
      // query.
      if( fixGEOUID < 0 )
        fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID(0), getCmdGEOUID(1), _cursor ) ;

      string result = getCmdGEOUID(fixGEOUID) ;
      return result ;
    }


    protected internal override object sqlQueryGetGEOUID( // query GEOUID. Should call sqlQueryNextRow afterwards
      int _cursor           // [in] cursor ID
    )
    {
      // This reads the uid of the current row only. Per the method comment, the caller still has
      // to move the cursor on.
      object result = oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ), _cursor ) ;
      return result ;
    }


    protected internal override void sqlTableAppend( // append new record in an updatable SQL table
      int _id,              // [in] connection ID
      string _table          // [in] SQLTable to be edited
    )
    {
      // A prepared append statement is reused; parameters are built only on the first append for
      // this connection.
      if( oGisDb.sqlTablePrepared( _id ) )
        return ;

      oGisDb.sqlTableAppend( _id, prepareAppendParams( _table, true ) ) ;
      macroAppendParams( _table, true ) ;
    }


    protected internal override void sqlTableOpenWrite( // open to write
      int _id,              // [in] connection ID
      string _table,         // [in] SQLTable to be edited
      string _uidCol,        // [in] name of uid column (sqlQueryNameGEOUID)
      long _uidVal           // [in] uid value (GEOUID)
    )
    {
      // The update statement is prepared once per connection, but the uid is bound on every call,
      // so each write targets the requested record.
      if( !oGisDb.sqlTablePrepared( _id ) )
      {
        oGisDb.sqlTableOpenWrite( _id, prepareUpdateParams( _table, _uidCol, true ) ) ;
        macroAppendParams( _table, true ) ;
      }
      oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 ) ;
    }


    protected internal override void sqlTablePost(          // post a record in an updatable SQL table
     int _id                    // [in] connection ID
   )
    {
      oGisDb.sqlTablePost( _id ) ;
    }


    protected internal override void sqlTableSetGeometry(   // set a shape in a dedicated column
      int _id,               // [in] connection ID
      string _name,          // [in] column ID
      DRAROVEL_Shape _shp          // [in] shape to write
    )
    {
      object wkb = writeGeometry( _shp, false ) ;
      oGisDb.sqlTableSetGeometry( _id, _name, wkb, null ) ;
      // The SRID is stored in its own column next to the WKB, because the WKB written here does
      // not carry it.
      oGisDb.sqlTableSetField( _id, getCmdSRID(), srId, 1 ) ;
    }


    protected internal override int bindFieldInternal( // bind native database field
      string _name,          // [in] name of a native field to be mapped to
      int _cursor            // [in] cursor ID
    )
    {
      int result = oGisDb.sqlBindField( _name, _cursor ) ;
      return result ;
    }


    protected internal override object getBindedFieldInternal( // get binded field value
      object _shape,          // [in] shape owner
      int _field,              // [in] field ID
      int _cursor            // [in] cursor ID
    )
    {
      object result = LorlaRel.RTL.__Global.Unassigned() ;
      DRAROVEL_Shape shape; bool otherShape;
      shape = ( DRAROVEL_Shape ) ( ( _shape is DRAROVEL_Shape) ?_shape:null) ;
      if( shape == null )
        return result ;

      // A uid of -1 marks a shape that has no database record, so there are no bound fields to
      // read.
      if( shape.Uid == -1 )
        return result ;

      // Editable shapes have their record fetched again, so bound values come from the stored row
      // and not from a stale cursor.
      if( shape.IsEditable )
      {
        if( macroFetchRecord( shape.Uid, _cursor ) )
          oGisDb.sqlGetBindedField( -1,  true, _cursor ) ;
      }
      // The shape is refetched only when the cursor holds a different uid. The same flag tells the
      // database layer whether to reload the field buffer.
      otherShape = cursorSql[ _cursor ].currShape != null ? cursorSql[ _cursor ].currShape.Uid != shape.Uid : true ;
      if( otherShape )
        cursorSql[ _cursor ].currShape = GetShape( shape.Uid, _cursor ) ;
      result = oGisDb.sqlGetBindedField( _field,  otherShape, _cursor ) ;
      return result ;
    }


    /// <summary>
    /// Destroy the object
    /// </summary>
    protected internal override void doDestroy()
    {
      // The database object is owned by this layer and freed before the base class tears down.
      DRAROVEL_DbAbstract tmpVarioGisDb=oGisDb ;
      LorlaRel.RTL.__Global.FreeObject( ref tmpVarioGisDb ) ;
      oGisDb=tmpVarioGisDb ;
      base.doDestroy();
    }

    /// <summary>
    /// Layer constructor.
    /// </summary>
    public  DRAROVEL_LayerSqlPgisAdoNet()
    {
      oGisDb = new DRAROVEL_DbAdoNet ();
    }


    /// <inheritdoc/>
    public override void Build(
      string          _path  ,
      DRAROVEL_Extent     _extent,
      DRAROVEL_ShapeType _type  ,
      DRAROVEL_DimensionType _dim
    )
    {
      // The base Build runs even if creating the database table throws, so layer state is still
      // set up.
      try
      {
        oGisDb.sqlBuild ( _path, _extent, _type, "PostGis", Name ) ;
      }
      finally
      {
        base.Build( _path, _extent, _type, _dim ) ;
      }
    }

    /// <inheritdoc/>
    public override bool PreRecognize(
      string _path,
      ref string _new_path
    )
    {
      // Recognition is delegated to the database object. The number passed here differs from the
      // one used by the libpq layer.
      bool result = oGisDb.PreRecognize (_path, "PostGis", 4  );
      return result;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    #region MetaClass

    /// <summary>
    /// MetaClass.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerSqlPgisAbstract.MetaClass
    {
      /// <summary>
      /// Shared instance of the MetaClass.
      /// </summary>
      public readonly static MetaClass Instance;

      /// <summary>
      /// Static constructor of the MetaClass.
      /// </summary>
      static MetaClass()
      {
        Instance = new MetaClass();
      }

      /// <summary>
      /// Protected constructor of the MetaClass.
      /// </summary>
      protected internal MetaClass(
      ) : base()
      {
      }

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
         return typeof( DRAROVEL_LayerSqlPgisAdoNet ) ;
      }

      /// <inheritdoc/>
      public override object @new()
      {
         return new DRAROVEL_LayerSqlPgisAdoNet() ;
      }
    }
    #endregion
  }

}
