/*
 * Registers and implements a vector SQL layer that reads and writes Geomedia-format geometry
 * through an ADO database object. SelfRegisterLayer hands the layer's metaclass singleton to the
 * global registry, so the registry can create instances without naming the type. Each layer
 * instance owns a DRAROVEL_DbAdo created in its constructor and held in oGisDb, and most overrides
 * build commands with inherited helpers and forward them, with a cursor index, to that object.
 * Geometry arrives as a GDO value, is parsed into a temporary shape, copied into a reusable
 * per-type shape of the cursor, and the temporary is freed. Field values are read only after the
 * cursor's current shape is brought to the requested uid.
 */
using System;

namespace LorlaRel.RENNORIX
{
    #region Unit_GisLayerSqlGmAdo

        /// <summary>
        /// Register Sql Layer.
        /// </summary>
        public class Unit_GisLayerSqlGmAdo
        {
            /// <summary>
            /// Register Sql Layer.
            /// </summary>
            public static void SelfRegisterLayer ()
            {
              // Passes the metaclass singleton rather than a layer instance, so new layers are
              // made through MetaClass.@new; the two file extensions go in one semicolon-separated
              // string.
              __Global.RegisterLayer( "DK-TTKLS", 
                                      "SQL Layer Connector",
                                      DRAROVEL_LayerSqlGmAdo.MetaClass.Instance,
                                      ".ttkls;.ttklayer",
                                      DRAROVEL_RegisteredLayerType .Vector,
                                      DRAROVEL_RegisteredFormatType.Server,
                                      15,
                                      true
                                    ) ;
            }
        }
    #endregion // Unit_GisLayerSqlGmAdo

    #region DRAROVEL_LayerSqlGmAdo

    /// <summary>
    /// Database layer suitable for Geomedia databases.
    /// </summary>
    public class DRAROVEL_LayerSqlGmAdo : DRAROVEL_LayerSqlGmAbstract
    {
        #region private
        /// <summary>
        /// Hands the connection straight to the owned database object; the layer keeps no copy of
        /// its own.
        /// </summary>
        protected internal void fset_SharedConnection(
            ADODB._Connection _obj
        )
        {
            // Assumes oGisDb is a DRAROVEL_DbAdo, as the constructor creates it; any other type would
            // make the cast yield null and the next line throw.
            var obj = oGisDb as DRAROVEL_DbAdo;
            obj.SharedConnection = _obj;
        }

        protected internal ADODB._Connection fget_SharedConnection()
        {
            var obj = oGisDb as DRAROVEL_DbAdo;
            // Uses the same cast as the setter, and the stored value is cast back to
            // ADODB._Connection, so whatever was stored must be one of those or null.
            return (ADODB._Connection)obj.SharedConnection;
        }
        #endregion //private

        #region protected
        /// <summary>
        /// Reads the geometry of the current row of cursor _cursor and leaves the result in
        /// cursorSql[_cursor].currShape, or null when the field is null or empty, cannot be parsed,
        /// or holds an unhandled shape type.
        /// </summary>
        protected internal override void sqlQueryGetGeometry(
            Int64        _uid,
            DRAROVEL_ShapeType _shapetype,
            int            _cursor
       )
        {
            var obj = this;
            DRAROVEL_Shape shp = null;
            object toFree;

            // Cleared first so that every early return below leaves no shape from an earlier row
            // on this cursor.
            cursorSql[_cursor].currShape = null;

            // read first geometry field
            object oShp = oGisDb.sqlQueryGetGeomVAR(obj.getCmdGEOMETRY(0), obj.getCmdGEOUID(1), _cursor, false);
            try
            {
                // load shape
                if (!LorlaRel.RTL.__Global.VarIsNull(oShp) && !LorlaRel.RTL.__Global.VarIsEmpty(oShp))
                    {
                        // The parsed shape is only a temporary; the switch below copies it and
                        // frees it.
                        shp = DRAROVEL_GeometryFactory.GisCreateShapeFromGDO(oShp, null, null, false, 0, this);
                    }
                    else
                        shp = null;
            }
            catch
            {
                 // bad geometry
                 toFree = shp;
                 // FreeObject takes a ref object, so the shape goes through toFree and back; shp
                 // is then whatever FreeObject left, and the null check below ends the call.
                 LorlaRel.RTL.__Global.FreeObject(ref toFree);
                 shp = (DRAROVEL_Shape)toFree;
            }

            // Null here means an empty field or a failed parse, so currShape stays null.
            if (shp == null)
                return;

            // Each handled type copies the temporary into the cursor's preallocated shape of that
            // kind through Recreate, tagged with _uid and this layer, then frees the temporary;
            // currShape therefore points at an object that is overwritten on the next read of the
            // same cursor. For example, a polygon read for uid 42 ends with currShape pointing at
            // currPolygon carrying uid 42.
            switch (shp.ShapeType)
            {
                case DRAROVEL_ShapeType.Point: // no need for TShape
                    cursorSql[_cursor].currPoint.Recreate(shp, null, true, _uid, this);
                    toFree = shp;
                    LorlaRel.RTL.__Global.FreeObject(ref toFree);
                    shp = (DRAROVEL_Shape)toFree;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                    break;
                case DRAROVEL_ShapeType.MultiPoint: // no need for TShape
                    cursorSql[_cursor].currMultipoint.Recreate(shp, null, true, _uid, this);
                    toFree = shp;
                    LorlaRel.RTL.__Global.FreeObject(ref toFree);
                    shp = (DRAROVEL_Shape)toFree;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
                    break;
                case DRAROVEL_ShapeType.Arc:
                    cursorSql[_cursor].currArc.Recreate(shp, null, true, _uid, this);
                    toFree = shp;
                    LorlaRel.RTL.__Global.FreeObject(ref toFree);
                    shp = (DRAROVEL_Shape)toFree;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                    break;
                case DRAROVEL_ShapeType.Polygon:
                    cursorSql[_cursor].currPolygon.Recreate(shp, null, true, _uid, this);
                    toFree = shp;
                    LorlaRel.RTL.__Global.FreeObject(ref toFree);
                    shp = (DRAROVEL_Shape)toFree;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                    break;
                // Any other shape type is not copied, so callers get no current shape.
                default:
                    cursorSql[_cursor].currShape = null;
                    break;
            }
        }

        protected internal override string sqlQueryNameGEOUID(
            int _cursor
        )
        {
            var obj = this;
            #region cache

            // While fixGEOUID is negative, the database is asked which of the two candidate uid
            // column names the query exposes; the returned index is kept and reused for every
            // later call on any cursor, so the lookup runs at most once until fixGEOUID is reset.
            if (fixGEOUID < 0)
                {
                    string gcmd1 = obj.getCmdGEOUID(0);
                    string gcmd2 = obj.getCmdGEOUID(1);

                    fixGEOUID = oGisDb.sqlQueryNameGEOUID(gcmd1, gcmd2, _cursor);
                }

            #endregion

            return obj.getCmdGEOUID(fixGEOUID);
        }

        protected internal override object sqlQueryGetGEOUID(
            int _cursor
        )
        {
            // Reads the uid from whichever column name the cached lookup above resolved.
            return oGisDb.sqlQueryGetGEOUID(this.sqlQueryNameGEOUID(_cursor),
                                            _cursor);
        }

        protected internal override void sqlTableAppend(
            int    _id,
            string _table
        )
        {
            var obj = this;
            // Opens the table for appending with a select built on a uid filter of -1, unlike
            // sqlTableOpenWrite, which filters on the record's own uid.
            oGisDb.sqlTableAppend(_id, obj.prepareSelectCommand(_table, obj.prepareFilterUid(-1)));
        }

        protected internal override void sqlTableOpenWrite(
            int    _id,
            string _table,
            string _uidCol,
            Int64  _uidVal
        )
        {
            var obj = this;
            // The select is limited by _uidVal; _uidCol is not used in building it.
            string cmd = obj.prepareSelectCommand(_table, obj.prepareFilterUid(_uidVal));
            oGisDb.sqlTableOpenWrite(_id, cmd);
        }

        protected internal override void sqlTableSetGeometry(
            int            _id,
            string        _name,
            DRAROVEL_Shape _shp
        )
        {
            object oShp = null;
            // The shape is turned into a GDO value first, because the database stores that form
            // and is given no stream.
            _shp.ExportToGDO(ref oShp);
            object oSHP = oShp;
            oGisDb.sqlTableSetGeometry(_id, _name, oSHP, (DRAROVEL_MemoryStream)null);
            // Drops the local reference to the exported value once the database call has taken it.
            oSHP = LorlaRel.RTL.__Global.Unassigned();
        }

        protected internal override int bindFieldInternal(
            string _name,
            int    _cursor
        )
        {
            // The returned index is what later calls pass as _field to getBindedFieldInternal.
            return oGisDb.sqlBindField(_name, _cursor);
        }

        protected internal override object getBindedFieldInternal(
            object _shape,
            int    _field,
            int    _cursor
        )
        {
            var obj = this;
            object result = LorlaRel.RTL.__Global.Unassigned();

            var shp = _shape as DRAROVEL_Shape;
            // Non-shape arguments and shapes with uid -1 both yield the Unassigned result.
            if (shp == null) return result;
            if (shp.Uid == -1) return result;

            // For editable shapes the record is fetched first and sqlGetBindedField is called with
            // field -1 and the changed flag set, its result discarded.
            if (shp.IsEditable)
                if (obj.macroFetchRecord(shp.Uid, _cursor))
                    oGisDb.sqlGetBindedField(-1, true, _cursor);

            // True when the cursor has no current shape or holds a different uid. With current uid
            // 7 and a request for uid 9, GetShape(9) moves the cursor and the field is read with
            // true; a second field of uid 9 then reads with false.
            bool shp_changed = cursorSql[_cursor].currShape == null ||
                               cursorSql[_cursor].currShape.Uid != shp.Uid;

            // Reloads through GetShape, which brings currShape to the requested uid before the
            // field read.
            if (shp_changed)
                cursorSql[_cursor].currShape = this.GetShape(shp.Uid, _cursor);

            // deferred field retreive
            result = oGisDb.sqlGetBindedField(_field,
                                              shp_changed,
                                              _cursor
                                             );
            return result;
        }

        protected internal override void doDestroy()
        {
            // The layer created this database object in its constructor, so it frees it here
            // before the base class tears down the rest.
            object toFree = oGisDb;
            LorlaRel.RTL.__Global.FreeObject(ref toFree);
            oGisDb = (DRAROVEL_DbAbstract)toFree;
            base.doDestroy();
        }
        #endregion // protected

        #region public
            /// <summary>
            /// Build a new Geomedia layer.
            /// </summary>
            /// <param name="_path">
            /// path to datastore
            /// </param>
            /// <param name="_extent">
            /// dataset extent
            /// </param>
            /// <param name="_type">
            /// dataset type; required for non shape format
            /// </param>
            /// <param name="_dim">
            /// dataset dimension; required for non shape format
            /// </param>
           public override void Build(
                string            _path,
                DRAROVEL_Extent      _extent,
                DRAROVEL_ShapeType      _type,
                DRAROVEL_DimensionType  _dim
            )
            {
                var obj = this;
                try
                {
                    // Only the path, extent, type, the "Geomedia" format name and the layer name
                    // reach the database; _dim goes only to the base class.
                    oGisDb.sqlBuild(_path, _extent, _type, "Geomedia", obj.Name);
                }
                finally
                {
                    // In finally, so base.Build runs even when the database build throws; the
                    // exception still propagates afterwards.
                    base.Build(_path, _extent, _type, _dim);
                }
            }

            /// <summary>
            /// Open data layer and tries to recognize its structure. This is a soft
            /// version of Open function: on any recognition failed layer remain closed 
            /// and no exception will be handled. Reasons could be: dimension problem, 
            /// prj file is required or in future the database with required format.
            /// </summary>
            /// <param name="_path">
            /// path to datastore
            /// </param>
            /// <param name="_new_path">
            /// path to datastore replacement
            /// </param>
            /// <returns>
            /// true on success; false otherwise
            /// </returns>
            public override bool PreRecognize(
                string _path,
                ref String _new_path
            )
            {
                // _new_path is never assigned here, so callers always get back the value they
                // passed in.
                bool val = oGisDb.PreRecognize(_path, "Geomedia", 1);
                return val;
            }

        // Get the MetaObject of this object.
           public override DRAROVEL_Layer.MetaClass GetMetaClass()
           {
                return DRAROVEL_LayerSqlGmAdo.MetaClass.Instance;
           }
        #endregion // public

        #region Properties
        /// <summary>
        /// Connection object for sharing a database connection
        /// </summary>
        public ADODB._Connection SharedConnection
        {
            get { return fget_SharedConnection(); }
            set { fset_SharedConnection( value ); }
        }
        #endregion // Properties

        #region DRAROVEL_LayerSqlGmAdo.MetaObject
        /// <summary>NOT TO USE.</summary>
        // Meta object allow to ask for object information without any
        // need to create it first
        new public class MetaClass
            : DRAROVEL_LayerSqlGmAbstract.MetaClass
        {
            /// <summary>NOT TO USE.</summary>
            public static readonly DRAROVEL_LayerSqlGmAdo.MetaClass Instance ;
            /// <summary>
            /// The static constructor creates the singleton once, before Instance is first read.
            /// </summary>
            static MetaClass( ) 
            {
                Instance = new DRAROVEL_LayerSqlGmAdo.MetaClass() ;
            }

            /// <summary>NOT TO USE.</summary>
            protected internal MetaClass()
                : base() { }
            /// <summary>NOT TO USE.</summary>
            override public System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlGmAdo);
            }
            /// <summary>NOT TO USE.</summary>
            override public object @new()
            {
                // Creates a layer, whose constructor attaches a fresh database object.
                return new DRAROVEL_LayerSqlGmAdo();
            }
        }
        #endregion

        public DRAROVEL_LayerSqlGmAdo() : base()
        {
            // Each layer gets its own database object; the shared-connection property only swaps
            // the connection inside it.
            oGisDb = new DRAROVEL_DbAdo();
            canSkipField = true;
        }
    }
    #endregion // DRAROVEL_LayerSqlGmAdo
}
