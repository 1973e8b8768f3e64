/*
 * Reads and writes shapes for a vector layer through an ADO.NET database object created in the
 * constructor, converting between the server's native SqlGeometry or SqlGeography binary and the
 * library's shape objects. On read, sqlQueryGetGeometry fetches the native buffer for a cursor,
 * parses it into a temporary shape, then moves it into that cursor's reusable object of the
 * matching type and frees the temporary. On write, sqlTableAppend or sqlTableOpenWrite prepares a
 * statement once per id, and the geometry setters then export shapes into it, repairing polygons
 * and arcs first when FFixTopology is set. Field reads refresh the cursor's current shape when the
 * requested uid differs, so cursorSql entries are state shared by these methods and indexed by
 * cursor number.
 */
namespace LorlaRel.RENNORIX {
  using LorlaRel.RTL;
  using System;
  using ADODB;
  using System.Data.SqlTypes;
  using Microsoft.SqlServer.Server;

  /// <summary>
  /// GeoMedia Geodatabase SQL Server geometry layer that exploits
  /// spatial capabilities on the server.
  /// </summary>
  public class DRAROVEL_LayerSqlGmMsSpatialAdoNet : DRAROVEL_LayerSqlGmMsSpatialAbstract
  {
    /// <summary>
    /// Used only to repair polygons and arcs before native export; created in the constructor and
    /// freed in doDestroy.
    /// </summary>
    internal DRAROVEL_Topology oTopology ;

    #region otherMethods
    /// <summary>
    /// Leaves currShape null when no buffer comes back, when parsing throws, or when the type has
    /// no reusable per-cursor object, so callers must check currShape for null.
    /// </summary>
    protected internal override void sqlQueryGetGeometry(long _uid, DRAROVEL_ShapeType _shapetype, int _cursor)
    {
        byte[] buffer_adjacent;
        int srid = 0;
        object obj;
        cursorSql[_cursor].currShape = null;
        // srid is filled by reference here so that the shape factory receives the spatial
        // reference stored with the row.
        buffer_adjacent = oGisDb.sqlQueryGetGeomPtr(FGeometryColumnNative, _cursor, ref srid);
        try
        {
            if (buffer_adjacent != null)
            {
                // Every GeometryType other than SqlGeometry is parsed as geography.
                if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
                {
                    cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeometry(buffer_adjacent, srid);
                }
                else
                {
                    cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeography(buffer_adjacent, srid);
                }
            }
            else
            {
                cursorSql[_cursor].currShape = null;
            }
        }
        catch (System.Exception)
        {
            // An exception while decoding becomes a null shape instead of propagating to the
            // caller.
            cursorSql[_cursor].currShape = null;
        }
        if (cursorSql[_cursor].currShape == null)
        {
            return;
        }
        switch (cursorSql[_cursor].currShape.ShapeType)
        {
            case DRAROVEL_ShapeType.Point:
                {
                    // Recreate rebuilds the cursor's reusable point from the parsed shape with
                    // this uid and layer. The parsed shape is freed only after that, and currShape
                    // is then pointed at the reusable object; each case below follows the same
                    // order.
                    cursorSql[_cursor].currPoint.Recreate(cursorSql[_cursor].currShape, null, false, (long)(_uid),
                        (DRAROVEL_LayerVector)(this));
                    obj = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                }
                break; // case
            case DRAROVEL_ShapeType.MultiPoint:
                {
                    cursorSql[_cursor].currMultipoint.Recreate(cursorSql[_cursor].currShape, null, false, (long)(_uid),
                        (DRAROVEL_LayerVector)(this));
                    obj = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
                }
                break; // case
            case DRAROVEL_ShapeType.Arc:
                {
                    cursorSql[_cursor].currArc.Recreate(cursorSql[_cursor].currShape, null, false, (long)(_uid), (DRAROVEL_LayerVector)(this));
                    obj = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                }
                break; // case
            case DRAROVEL_ShapeType.Polygon:
                {
                    cursorSql[_cursor].currPolygon.Recreate(cursorSql[_cursor].currShape, null, false, (long)(_uid), (DRAROVEL_LayerVector)(this));
                    obj = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                }
                break; // case
            case DRAROVEL_ShapeType.Complex:
                {
                    // Complex is the only case that passes a dimension, here Unknown.
                    cursorSql[_cursor].currComplex.Recreate(cursorSql[_cursor].currShape, null, false, (long)(_uid),
                        (DRAROVEL_LayerVector)(this), DRAROVEL_DimensionType.Unknown);
                    obj = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
                }
                break; // case
            default:
                {
                    // Shape types without a reusable object are dropped.
                    cursorSql[_cursor].currShape = null;
                }
                break; // case
        } // switch
    } // sqlQueryGetGeometry

    /// <summary>
    /// A negative fixGEOUID means the uid column is still unresolved. The database then picks
    /// between candidate commands 0 and 1, and the index is cached; if it returns 1, later calls
    /// return getCmdGEOUID(1) without querying again.
    /// </summary>
    protected internal override String sqlQueryNameGEOUID(int _cursor)
    {
      if (fixGEOUID < 0)
      {
        fixGEOUID = oGisDb.sqlQueryNameGEOUID(getCmdGEOUID(0),
          getCmdGEOUID(1), _cursor);
      }
      String result = getCmdGEOUID(fixGEOUID);
      return result;
    }

    protected internal override Object sqlQueryGetGEOUID(int _cursor)
    {
      // Goes through the name lookup, so the first call also resolves and caches the uid column.
      Object result = oGisDb.sqlQueryGetGEOUID(sqlQueryNameGEOUID(_cursor), _cursor);
      return result;
    }

    protected internal override void sqlTableAppend(int _id, string _table)
    {
      // A statement already prepared for this id is reused as is; otherwise parameters are
      // prepared and then bound by macroAppendParams.
      if (oGisDb.sqlTablePrepared(_id))
      {
        return;
      }
      oGisDb.sqlTableAppend(_id, prepareAppendParams(_table));
      macroAppendParams(_id, _table);
    }

    protected internal override void sqlTableOpenWrite(int _id, String _table, String _uidCol, Int64 _uidVal)
    {
      // Preparation happens only on the first call for an id, but the uid value is set on every
      // call.
      if (!oGisDb.sqlTablePrepared(_id))
      {
        oGisDb.sqlTableOpenWrite(_id, prepareUpdateParams(_table, _uidCol));
        macroAppendParams(_id, _table);
      }
      oGisDb.sqlTableSetField(_id, _uidCol, _uidVal, 1);
    }

    protected internal override void sqlTableSetGeometry(int _id, String _name, DRAROVEL_Shape _shp)
    {
      Object blob = null;
      // Uses the GDO blob format instead of the server's native types and stores it with
      // sqlTableSetBlob.
      _shp.ExportToGDO(ref blob);
      oGisDb.sqlTableSetBlob(_id, _name, blob, null);
      blob = LorlaRel.RTL.__Global.Unassigned();
    }

    protected internal override void sqlTableSetGeometryNative(int _id, String _name, DRAROVEL_Shape _shp)
    {
        DRAROVEL_Shape shp;  // fixed shape
        bool fixed_ = false;
        Object blob = null;
        // Repair applies only to polygons and arcs, and only when FFixTopology is set; other
        // shapes are exported unchanged.
        if (FFixTopology && (_shp.ShapeType == DRAROVEL_ShapeType.Polygon || _shp.ShapeType == DRAROVEL_ShapeType.Arc))
        {
            shp = oTopology.FixShapeEx(_shp, true, true, ref fixed_);
        }
        else
        {
            shp = _shp;
        }
        if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
        {
            // FSrid is held as a string and converted to an integer on each export.
            DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeometry(shp, LorlaRel.RTL.__Global.StrToInt(FSrid), ref blob);
        }
        else
        {
            DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeography(shp, LorlaRel.RTL.__Global.StrToInt(FSrid), ref blob);
        }
        oGisDb.sqlTableSetGeometry(_id, _name, blob, null);
        // A different object returned by FixShapeEx belongs to this method and is freed after
        // export; the caller's _shp is never freed here.
        if (_shp != shp)
        {
            Object obj = shp;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
    }

    protected internal override int bindFieldInternal(String _name, int _cursor)
    {
      int result = oGisDb.sqlBindField(_name, _cursor);
      return result;
    }

    protected internal override Object getBindedFieldInternal(Object _shape, int _field, int _cursor)
    {
      DRAROVEL_Shape shp;
      bool updateShape;

      // The Unassigned result is returned for non-shape input and for shapes with uid -1.
      Object result = LorlaRel.RTL.__Global.Unassigned();

      shp = _shape as DRAROVEL_Shape;
      if (shp == null)
      {
        return result;
      }
      if (shp.Uid == -1)
      {
        return result;
      }
      if (shp.IsEditable)
      {
        // For editable shapes, sqlGetBindedField is called with -1 and true only when
        // macroFetchRecord succeeds.
        if (macroFetchRecord(shp.Uid, _cursor))
        {
          oGisDb.sqlGetBindedField(-1, true, _cursor);
        }
      }

      // Example: if currShape has uid 7 and the request is for uid 9, GetShape(9) replaces it and
      // true is passed on with the field read.
      updateShape = cursorSql[_cursor].currShape == null || cursorSql[_cursor].currShape.Uid != shp.Uid;
      if (updateShape)
      {
        cursorSql[_cursor].currShape = GetShape(shp.Uid, _cursor);
      }
      result = oGisDb.sqlGetBindedField(_field, updateShape, _cursor);
      return result;
    }
    #endregion otherMethods

    /// <summary>
    /// Destory all objects and references.
    /// </summary>
    protected internal override void doDestroy()
    {
      // Each field is set to whatever FreeObject leaves in obj, and both are released before
      // base.doDestroy runs.
      Object obj = oGisDb;
      LorlaRel.RTL.__Global.FreeObject(ref obj); oGisDb = (DRAROVEL_DbAbstract)obj;
      obj = oTopology;
      LorlaRel.RTL.__Global.FreeObject(ref obj); oTopology = (DRAROVEL_Topology)obj;
      base.doDestroy();
    } // doDestroy

    #region CTOR
    /// <summary>
    /// Creates an instance of the layer.
    /// </summary>
    public DRAROVEL_LayerSqlGmMsSpatialAdoNet()
      : base()
    {
      oGisDb = new DRAROVEL_DbAdoNet();
      oTopology = new DRAROVEL_Topology();
      // Set together with the ADO.NET database object that this layer reads through.
      canSkipField = true;
    }
    #endregion CTOR

    #region Public
    public override void Build(String _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
    {
      // base.Build sits in finally, so it runs even when sqlBuild throws.
      try
      {
        oGisDb.sqlBuild(_path, _extent, _type, "GeomediaMsSpatial", Name);
      }
      finally
      {
        base.Build(_path, _extent, _type, _dim);
      }
    }

    public override bool PreRecognize(String _path, ref String _new_path)
    {
      // _new_path is not assigned here; the result comes only from the database's check with the
      // "GeomediaMsSpatial" tag and 4.
      bool result = oGisDb.PreRecognize(_path, "GeomediaMsSpatial", 4);
      return result;
    }

    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }
    #endregion Public

	//==============================================================================
	// MetaClass
	//==============================================================================

    /// <summary>
    /// Class containing metadata for DRAROVEL_LayerSqlGmMsSpatialAdoNet.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerSqlGmMsSpatialAbstract.MetaClass
    {
      /// <summary>
      /// Single shared instance, returned by GetMetaClass and passed to RegisterLayer.
      /// </summary>
      static public readonly MetaClass Instance = new MetaClass();

      /// <summary>
      /// Creates an instance of the layer MetaClass.
      /// </summary>
      protected internal MetaClass()
      { } 

      /// <summary>
      /// Return a type of DRAROVEL_LayerSqlGmMsSpatialAdoNet.
      /// </summary>
      public override Type ActualType()
      {
        return typeof(DRAROVEL_LayerSqlGmMsSpatialAdoNet);
      }

      /// <summary>
      /// Creates a new instance of the DRAROVEL_LayerSqlGmMsSpatialAdoNet.
      /// </summary>
      public override Object @new()
      {
        // Factory used through the metaclass to create layers without naming the type directly.
        return new DRAROVEL_LayerSqlGmMsSpatialAdoNet();
      }
    } // MetaClass
  }
}
