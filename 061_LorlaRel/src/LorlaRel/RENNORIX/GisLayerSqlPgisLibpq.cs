/*
 * Registers a PostGIS vector layer and implements it over a libpq database object, oGisDb, which
 * the constructor creates and doDestroy frees. Each cursor ID indexes shared state in cursorSql,
 * whose currShape holds the last geometry read. Reads decode TWKB when the layer is compressed and
 * EWKB otherwise, then copy the result into a reusable shape of the same type owned by that
 * cursor. Edits prepare a command on a connection ID with sqlTableAppend or sqlTableOpenWrite,
 * fill the geometry with sqlTableSetGeometry and send it with sqlTablePost; polygons may first be
 * repaired through oTopology.
 */
namespace LorlaRel.RENNORIX
{
  public class Unit_GisLayerSqlPgisLibpq
  {
    public static void SelfRegisterLayer()
    {
      // Binds the layer's MetaClass instance to the ".ttkls;.ttklayer" extensions as a vector
      // layer of the server format type.
      __Global.RegisterLayer(
        "DK-TTKLS", "SQL Layer Connector",
        DRAROVEL_LayerSqlPgisLibpq.MetaClass.Instance,
        ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector,
        DRAROVEL_RegisteredFormatType.Server,
        15, true
      );
    }
  }

  /// <summary>
  /// Custom vector layer wrapper for PostGIS database. libpq version.
  /// </summary>
  public class DRAROVEL_LayerSqlPgisLibpq : DRAROVEL_LayerSqlPgisAbstract
  {
    /// <summary>
    /// Used only by sqlTableSetGeometry to repair polygons when FFixTopology is set; created in the
    /// constructor and freed in doDestroy.
    /// </summary>
    internal DRAROVEL_Topology oTopology;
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
      // len is filled by sqlQueryGetGeomPtr through ref; wkb is used only on the uncompressed
      // path.
      object wkb = null ; int len = 0 ;
      // Cleared first so that a null column, a decode exception or an unhandled type all leave the
      // cursor with no shape, which the check after decoding turns into an early return.
      cursorSql[ _cursor ].currShape = null ;
      if( isCompressed )
      {
        DRAROVEL_Bytes ptr = oGisDb.sqlQueryGetGeomPtr(
          getCmdGEOMETRY(), "", _cursor, ref len
        ) ;
        try
        {
          // A null buffer means there is no geometry, so currShape stays null.
          if( ptr != null )
          {
            DRAROVEL_TwkbReader reader = new DRAROVEL_TwkbReader() ;
            try
            {
              cursorSql[ _cursor ].currShape = reader.Read( ptr.Memory ) ;
            }
            finally
            {
              // Runs in finally so the reader is released even when Read throws; the outer catch
              // then resets the shape to null.
              LorlaRel.RTL.__Global.FreeObject( ref reader ) ;
            }
          }
        }
        catch( System.Exception )
        {
          cursorSql[ _cursor ].currShape = null;
        }
      }
      else
      {
        wkb = oGisDb.sqlQueryGetGeomVAR(
        getCmdGEOMETRY(), ( "" ), _cursor, true
        ) ;
        try
        {
          // An empty value means there is no geometry; any exception from the EWKB factory is
          // caught below and also yields no shape.
          if( LorlaRel.RTL.__Global.VarIsEmpty( wkb ) )
            cursorSql[ _cursor ].currShape = null ;
          else
            cursorSql[ _cursor ].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromEWKB(
              wkb, null, null, false, -1, this
            ) ;
        }
        catch( System.Exception )
        {
          cursorSql[ _cursor ].currShape = null ;
        }
      }
      if( cursorSql[ _cursor ].currShape == null )
        return ;

      // The decoded shape is copied into the cursor's reusable shape of the same type, tagged with
      // _uid and this layer; the decoded temporary is then freed and currShape points at the
      // reusable object, so callers always see one object per type and cursor.
      switch( cursorSql[ _cursor ].currShape.ShapeType )
      {
        case DRAROVEL_ShapeType.Point:
          cursorSql[ _cursor ].currPoint.Recreate(
                  cursorSql[ _cursor ].currShape, null, false, _uid, this
                ) ;
          // FreeObject takes a ref and may change the variable, so it is written back before
          // currShape is replaced on the next line.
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
        // Types other than the four handled, such as Complex, give the caller no shape.
        default:
          cursorSql[ _cursor ].currShape = null ;
          break;
      }
    }


    protected internal override string sqlQueryNameGEOUID( // query name of the GeoUID
      int _cursor           // [in] cursor ID
    )
    {
      // fixGEOUID caches which of the two candidate UID column names the database chose; a
      // negative value means it is not resolved yet. Only the first call queries the database, so
      // later calls return the same name whatever cursor they pass.
      if( fixGEOUID < 0 )
        fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID(0), getCmdGEOUID(1), _cursor ) ;

      string result = getCmdGEOUID(fixGEOUID) ;
      return result ;
    }


    protected internal override object sqlQueryGetGEOUID( // query GEOUID. Should call sqlQueryNextRow afterwards
      int _cursor           // [in] cursor ID
    )
    {
      // Resolves the UID column name first, then reads that column's value from the cursor's
      // current row.
      object result = oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ), _cursor ) ;
      return result ;
    }


    protected internal override void sqlTableAppend( // append new record in an updatable SQL table
      int _id,              // [in] connection ID
      string _table          // [in] table to be edited
    )
    {
      // A command already prepared on this connection is reused, so appending again does not
      // rebuild it.
      if( oGisDb.sqlTablePrepared( _id ) )
        return ;

      // The append command is built with a UID filter of -1.
      oGisDb.sqlTableAppend( _id, prepareAppendCmd( _table, prepareFilterUid( -1 ), true ) ) ;
    }


    protected internal override void sqlTableOpenWrite( // open to write
      int _id,              // [in] connection ID
      string _table,         // [in] table to be edited
      string _uidCol,        // [in] name of uid column (sqlQueryNameGEOUID)
      long _uidVal           // [in] uid value (GEOUID)
    )
    {
      // Unlike append, the update command is rebuilt on every call, with a filter for the given
      // _uidVal.
      oGisDb.sqlTableOpenWrite( _id, prepareUpdateCmd( _table, prepareFilterUid( _uidVal ) ) ) ;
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
      object wkb ;
      object ewkb = null  ;
      DRAROVEL_Shape shp = null ;
      bool FixedConversion = false ;
      // Only polygons are repaired, and only when FFixTopology is set; other shapes are written as
      // passed.
      if( FFixTopology && _shp.ShapeType == DRAROVEL_ShapeType.Polygon)
      {
        shp = oTopology.FixShapeEx(_shp, true, false, ref FixedConversion) ;
      }
      else
      {
        shp = _shp ;
      }

      // When there is no shape to write, Unassigned is sent as the geometry value.
      if(shp != null)
      {
        // With a positive srId the SRID is embedded in EWKB; with zero or a negative value the
        // shape is exported as plain WKB.
        if( srId > 0)
        {
          switch(shp.ShapeType)
          {
            case DRAROVEL_ShapeType.Point:
              DRAROVEL_GeometryFactory.GisExportPointToEWKB(shp, srId, ref ewkb);
              break;
            case DRAROVEL_ShapeType.MultiPoint:
              DRAROVEL_GeometryFactory.GisExportMultiPointToEWKB(shp, srId, ref ewkb);
              break;
            case DRAROVEL_ShapeType.Arc:
              // The target column's declared type chooses the overload; "MULTILINESTRING" selects
              // the one with the extra true argument.
              if(geometryShapeType == "MULTILINESTRING"){
                DRAROVEL_GeometryFactory.GisExportArcToEWKB(shp, srId, true, ref ewkb);
              }else{
                DRAROVEL_GeometryFactory.GisExportArcToEWKB(shp, srId, ref ewkb);
              }
              break;
            case DRAROVEL_ShapeType.Polygon:
              if(geometryShapeType == "MULTIPOLYGON"){
                DRAROVEL_GeometryFactory.GisExportPolygonToEWKB(shp, srId, true, ref ewkb);
              }else{
                DRAROVEL_GeometryFactory.GisExportPolygonToEWKB(shp, srId, ref ewkb);
              }
              break;
            // Types not listed here leave ewkb null, and that null is what is written.
            case DRAROVEL_ShapeType.Complex:
              DRAROVEL_GeometryFactory.GisExportComplexToEWKB(shp, srId, ref ewkb);
              break;
          }
        }else{
          shp.ExportToWKB(ref ewkb);
        }
        wkb = ewkb;
      }
      else
        wkb = LorlaRel.RTL.__Global.Unassigned();

      oGisDb.sqlTableSetGeometry( _id, _name, wkb, null ) ;
      wkb = LorlaRel.RTL.__Global.Unassigned();
      // Frees only a shape that the topology step produced, never the caller's _shp.
      if( _shp != shp)
      {
        DRAROVEL_Shape tmpShape=shp ;
        LorlaRel.RTL.__Global.FreeObject( ref tmpShape ) ;
        shp=tmpShape ;
      }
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
      // Unassigned is returned for input that is not a shape or whose Uid is -1.
      object result = LorlaRel.RTL.__Global.Unassigned() ;
      DRAROVEL_Shape shape; bool otherShape;
      shape = ( DRAROVEL_Shape ) ( ( _shape is DRAROVEL_Shape) ?_shape:null) ;
      if( shape == null )
        return result ;

      if( shape.Uid == -1 )
        return result ;

      if( shape.IsEditable )
      {
        // The flag is set only while the record is fetched and is reset in finally, even when the
        // fetch throws.
        isBindingFields = true;
        try
        {
          if( macroFetchRecord( shape.Uid, _cursor ) )
            oGisDb.sqlGetBindedField( -1,  true, _cursor ) ;
        } finally {
          isBindingFields = false;
        }
      }
      // A null currShape counts as a different shape. For example, if currShape has Uid 10 and the
      // shape has Uid 12, otherShape is true, shape 12 is loaded through GetShape, and true is
      // passed to sqlGetBindedField.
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
      // Both helpers are released before the base class tears down the rest of the layer.
      DRAROVEL_DbAbstract tmpVarioGisDb=oGisDb ;
      LorlaRel.RTL.__Global.FreeObject( ref tmpVarioGisDb ) ;
      oGisDb=tmpVarioGisDb ;
      DRAROVEL_Topology tmpVarTopology=oTopology ;
      LorlaRel.RTL.__Global.FreeObject( ref tmpVarTopology ) ;
      oTopology=tmpVarTopology ;
      base.doDestroy();
    }

    /// <summary>
    /// Layer constructor.
    /// </summary>
    public  DRAROVEL_LayerSqlPgisLibpq()
    {
      // Each layer instance owns its own database object and topology helper.
      oGisDb = new DRAROVEL_DbLibpq ();
      oTopology = new DRAROVEL_Topology () ;
    }


    /// <inheritdoc/>
    public override void Build(
      string          _path  ,
      DRAROVEL_Extent     _extent,
      DRAROVEL_ShapeType _type  ,
      DRAROVEL_DimensionType _dim
    )
    {
      // base.Build runs even if sqlBuild throws; the exception still propagates afterwards.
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
      bool result = oGisDb.PreRecognize (_path, "PostGis", 6  );
      return result;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      // Returns the shared MetaClass instance, the same object passed to RegisterLayer.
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
        // The static constructor creates the single shared instance once, before it is first used.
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
         // Reports the concrete layer type that this MetaClass describes.
         return typeof( DRAROVEL_LayerSqlPgisLibpq ) ;
      }

      /// <inheritdoc/>
      public override object @new()
      {
         // Every call returns a new layer with its own new database object and topology helper.
         return new DRAROVEL_LayerSqlPgisLibpq() ;
      }
    }
    #endregion
  }

}
