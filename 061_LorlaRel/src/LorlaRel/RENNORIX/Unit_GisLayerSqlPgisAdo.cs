/*
 * Registers the ADO-based PostGIS layer with the layer registry and implements that layer by
 * delegating SQL work to the DRAROVEL_DbAdo object in oGisDb, which the constructor creates and
 * doDestroy frees. Reads go through per-cursor slots in cursorSql, which keep the current shape
 * and reusable point, multipoint, arc and polygon objects between rows. Writes follow an order:
 * sqlTableAppend or sqlTableOpenWrite sets appendMode and prepares parameters, the geometry is
 * set, then sqlTablePost inserts or updates. oGisDb.UseTextParameters chooses between building SQL
 * text and letting the database object post natively.
 */
using System;

namespace LorlaRel.RENNORIX
{
    using System ;
    using System.Drawing ;

    using LorlaRel.RTL ;

    using ADODB ;

    public class Unit_GisLayerSqlPgisAdo
    {
        /// <summary>
        /// Registers the metaclass singleton under the DK-TTKLS id with the .ttkls and .ttklayer
        /// extensions as a vector layer of server format.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            LorlaRel.RENNORIX.__Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", LorlaRel.RENNORIX.DRAROVEL_LayerSqlPgisAdo.MetaClass.Instance,
                                                ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
        }
    }

    /// <summary>
    /// PostGIS layer that talks to the database through ADO by way of DRAROVEL_DbAdo.
    /// </summary>
    public class DRAROVEL_LayerSqlPgisAdo : DRAROVEL_LayerSqlPgisAbstract
    {
        /*
         * Build layer structure if path does not exist.
         * For database, it can create database or table or do nothing if database or
         * table already exists.
         * Layer will not be opened.
         *
         * @param _path path or URL to layer
         * @param _extent initial extent
         * @param _type shape type
         * @param _dim dimension type
         *
         * @overrides DRAROVEL_LayerAbstract
         */
        public override void Build( String _path,
                                    DRAROVEL_Extent _extent,
                                    DRAROVEL_ShapeType _type,
                                    DRAROVEL_DimensionType _dim  )
        {
            // sqlBuild gets the PostGis dialect name and the layer name but not _dim; the finally
            // block runs base.Build even when sqlBuild throws, and the exception still propagates
            // afterwards.
            try {
                oGisDb.sqlBuild( _path, _extent, _type, "PostGis", this.Name );
            }
            finally {
                base.Build( _path, _extent, _type, _dim );
            }
        }

        /*
         * Check if given path must be recognised using current layer class.
         * If true, layer must recognise the path in Recognise() method.
         * If false and _new_path!=path, new path should be tried.
         * If returned path is null, no other driver should modify path again.
         * Will be executed during layer recognition phase, even if layer
         * is not in use.
         *
         * @param _path path or URL to check
         * @param _new_path on output, path or URL after modification via registerd driver
         * @return If true and 	if _new_path is null then path will be assigned
         *         Otherwise _new_path should be assigned with modified path value.
         *
         * @overrides DRAROVEL_LayerAbstract
         */
        public override bool PreRecognize( String _path,
                                      ref String _new_path )
        {
            // The answer comes from oGisDb for the PostGis dialect; _new_path is left as passed
            // in.
            return oGisDb.PreRecognize( _path, "PostGis", 1 );
        }

        /// <summary>
        /// Assumes oGisDb is a DRAROVEL_DbAdo. If it is any other type, the cast yields null and this
        /// line throws.
        /// </summary>
        protected internal void fset_SharedConnection( ADODB._Connection _obj )
        {
            (oGisDb as DRAROVEL_DbAdo).SharedConnection = _obj ;
        }

        /// <summary>
        /// Makes the same cast assumption as fset_SharedConnection.
        /// </summary>
        protected internal ADODB._Connection fget_SharedConnection()
        {
            ADODB._Connection result = (oGisDb as DRAROVEL_DbAdo).SharedConnection ;

            return result  ;
        }

        /// <summary>
        /// Both accessors go to the DbAdo instance, so the connection is held by oGisDb rather than
        /// by the layer.
        /// </summary>
        public  ADODB._Connection SharedConnection
        {
            get {
                    return fget_SharedConnection()  ;
                }
            set {
                    fset_SharedConnection( value )  ;
                }
        }

        protected internal override void sqlConnect(
            )
        {
            // Connects with the folder oGisDb derives for this layer and the layer's
            // FSQLParameters.
            oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ), FSQLParameters ) ;
        }

        protected internal override void sqlQueryGetGeometry(
            long          _uid    ,
            DRAROVEL_ShapeType _shapetype,
            int            _cursor )
        {
            // Cleared first so that a row without a usable geometry does not keep the previous
            // row's shape.
            cursorSql[ _cursor ].currShape = null ;

            // The geometry column name is getCmdGEOMETRY with surrounding double quotes removed,
            // and sqlQueryGeometryIsText tells readGeometry whether the cursor returned text or
            // binary geometry.
            Object wkb = readGeometry(
                oGisDb.sqlQueryGetGeomVAR( LorlaRel.RTL.__Global.AnsiDequotedStr( getCmdGEOMETRY() , '"'), "" , _cursor, true ),
                oGisDb.sqlQueryGeometryIsText( _cursor )
            );

            // FreeObject takes a ref Object, so the shape passes through a local of that type and
            // is stored back afterwards.
            Object shp = cursorSql[ _cursor ].currShape ;
            LorlaRel.RTL.__Global.FreeObject( ref shp ) ;
            cursorSql[ _cursor ].currShape = ( DRAROVEL_Shape )shp ;


            // A null value yields no shape, and any exception while building from WKB is caught
            // and also yields no shape, so a bad row reads as empty instead of stopping the read.
            try {
                if ( LorlaRel.RTL.__Global.VarIsNull( wkb ) ) {
                    cursorSql[ _cursor ].currShape = null ;
                }
                else {
                    cursorSql[ _cursor ].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(wkb, null, null, false, -1, this);
                }
            }
            catch ( Exception ex ) {
                cursorSql[ _cursor ].currShape = null ;
            }

            if ( cursorSql[ _cursor ].currShape == null )
               return ;

            // For the four handled types the new shape is copied into the cursor's reusable object
            // of that type with _uid, the temporary is freed, and currShape then points at the
            // reusable object, so rows of one type reuse one object per cursor; any other type
            // leaves currShape null.
            switch( cursorSql[_cursor].currShape.ShapeType )
            {
                case DRAROVEL_ShapeType.Point      : cursorSql[_cursor].currPoint.Recreate(
                                                    cursorSql[_cursor].currShape,
                                                    null, false, _uid, this ) ;
                                                 shp = cursorSql[_cursor].currShape ;
                                                 LorlaRel.RTL.__Global.FreeObject( ref shp ) ;
                                                 cursorSql[_cursor].currShape = (DRAROVEL_Shape)shp ;
                                                 cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
                                                 break;
                case DRAROVEL_ShapeType.MultiPoint : cursorSql[_cursor].currMultipoint.Recreate(
                                                    cursorSql[_cursor].currShape,
                                                    null, false, _uid, this ) ;
                                                 shp = cursorSql[_cursor].currShape ;
                                                 LorlaRel.RTL.__Global.FreeObject( ref shp ) ;
                                                 cursorSql[_cursor].currShape = (DRAROVEL_Shape)shp ;
                                                 cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint ;
                                                 break;
                case DRAROVEL_ShapeType.Arc        : cursorSql[_cursor].currArc.Recreate(
                                                    cursorSql[_cursor].currShape,
                                                    null, false, _uid, this ) ;
                                                 shp = cursorSql[_cursor].currShape ;
                                                 LorlaRel.RTL.__Global.FreeObject( ref shp ) ;
                                                 cursorSql[_cursor].currShape = (DRAROVEL_Shape)shp ;
                                                 cursorSql[_cursor].currShape = cursorSql[_cursor].currArc ;
                                                 break;
                case DRAROVEL_ShapeType.Polygon    : cursorSql[_cursor].currPolygon.Recreate(
                                                    cursorSql[_cursor].currShape,
                                                    null, false, _uid, this ) ;
                                                 shp = cursorSql[_cursor].currShape ;
                                                 LorlaRel.RTL.__Global.FreeObject( ref shp ) ;
                                                 cursorSql[_cursor].currShape = (DRAROVEL_Shape)shp ;
                                                 cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon ;
                                                 break;
                default                        : cursorSql[_cursor].currShape = null ;
                                                 break;
            }


        }

        protected internal override String sqlQueryNameGEOUID(
            int _cursor
        )
        {
            // A negative fixGEOUID means not yet resolved: oGisDb picks between the candidate uid
            // names getCmdGEOUID(0) and getCmdGEOUID(1), and the chosen index is kept so later
            // calls skip the lookup.
            if (fixGEOUID < 0)
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                                        getCmdGEOUID(0), getCmdGEOUID(1),
                                        _cursor ) ;

            return getCmdGEOUID(fixGEOUID) ;
        }

        protected internal override Object sqlQueryGetGEOUID(
            int _cursor
        )
        {
            // Reads the uid value under the name resolved by sqlQueryNameGEOUID.
            return  oGisDb.sqlQueryGetGEOUID(sqlQueryNameGEOUID(_cursor), _cursor);
        }

        protected internal override void sqlTableAppend(
            int     _id,
            String _table
        )
        {
            // Marks the write as an insert for sqlTablePost.
            appendMode = true ;
            // In text mode only parameters are prepared; otherwise oGisDb opens the table for
            // appending through a select filtered on uid -1.
            if ( oGisDb.UseTextParameters )
                prepareParamsCommand( _table,
                                                oGisDb.sqlGetParams( _id )
                                              ) ;
            else
                oGisDb.sqlTableAppend( _id,
                                                 prepareSelectCommand( _table, prepareFilterUid( -1 ) )
                                               );
        }

        protected internal override void sqlTableOpenWrite(
            int     _id,
            String _table,
            String _uidCol,
            long    _uidVal
        )
        {
            // Marks the write as an update for sqlTablePost; unlike sqlTableAppend, parameters are
            // prepared in both modes.
            appendMode = false ;
            prepareParamsCommand( _table,
                                            oGisDb.sqlGetParams( _id )
                                          ) ;
        }

        protected internal override void sqlTablePost(
            int  _id
        )
        {
            // Text mode builds and runs an INSERT or UPDATE on Table from the parameters gathered
            // for _id, choosing by appendMode from the last append or open call; otherwise oGisDb
            // posts by itself.
            if ( oGisDb.UseTextParameters )
            {
                if ( appendMode )
                    oGisDb.sqlExec( prepareAppendCommandEx(Table, oGisDb.sqlGetParams( _id ) ) );
                else
                    oGisDb.sqlExec( prepareUpdateCommandEx(Table, oGisDb.sqlGetParams( _id ) ) );
            }
            else
                oGisDb.sqlTablePost( _id ) ;
        }

        protected internal override void sqlTableSetGeometry (
            int _id,
            String _name,
            DRAROVEL_Shape _shp
        )
        {

            // Text mode writes the shape as text and wraps it in GEOMETRY_CAST with srId, so the
            // value is an SQL expression of the form setsrid(CAST('text' AS public.geometry),
            // srid); binary mode passes the WKB value unchanged.
            if ( oGisDb.UseTextParameters )
            {
                oGisDb.sqlTableSetGeometry(
                    _id,
                    _name,
                    LorlaRel.RTL.__Global.Format( getCmdGEOMETRY_CAST(), new Object[] { LorlaRel.RTL.__Global.VarToString(writeGeometry( _shp, true )), srId } ),
                    null
                    ) ;
            }
            else
            {
                Object wkb = writeGeometry( _shp, false ) ;
                oGisDb.sqlTableSetGeometry(
                    _id,
                    _name,
                    wkb,
                    null
                    ) ;
                  // The local is reset once the WKB value has been handed over.
                  wkb = LorlaRel.RTL.__Global.Unassigned() ;
            }
        }

        protected internal override int bindFieldInternal(
            String _name,
            int     _cursor
        )
        {
            int  res ;

            res = oGisDb.sqlBindField( _name, _cursor );

            return res ;
        }

        protected internal override Object getBindedFieldInternal(
            Object _shape, int _field, int _cursor
        )
        {
            DRAROVEL_Shape shp ;
            bool        cshp ;

            // Unassigned is returned for a value that is not a shape or a shape whose Uid is -1.
            Object res = LorlaRel.RTL.__Global.Unassigned();

            shp = _shape as DRAROVEL_Shape ;
            if ( shp == null )
                return res ;

            if ( shp.Uid == -1 )
                return res ;

            // For an editable shape whose record macroFetchRecord fetches, bound fields are
            // reloaded first, passing -1 as the field.
            if ( shp.IsEditable && macroFetchRecord(shp.Uid, _cursor) )
                oGisDb.sqlGetBindedField(-1, true, _cursor);

            // cshp is true when the cursor holds no shape or one with another uid; in that case
            // the cursor shape is reloaded by uid, and the flag is passed on to sqlGetBindedField.
            cshp = cursorSql[_cursor].currShape == null ? true : cursorSql[_cursor].currShape.Uid != shp.Uid ;

            if ( cshp )
                cursorSql[_cursor].currShape = GetShape( shp.Uid, _cursor ) ;

            res = oGisDb.sqlGetBindedField(_field, cshp, _cursor ) ;

            return res ;
        }

        protected internal override void doDestroy()
        {
            // oGisDb is freed through an Object local, because FreeObject takes ref Object, and
            // this happens before base.doDestroy runs.
            Object obj = oGisDb ;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            oGisDb = (DRAROVEL_DbAbstract)obj ;

            base.doDestroy();
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerSqlPgisAdo.MetaClass.Instance ;
        }

        public new class MetaClass : DRAROVEL_LayerSqlPgisAbstract.MetaClass
        {

            public static readonly DRAROVEL_LayerSqlPgisAdo.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_LayerSqlPgisAdo.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlPgisAdo );
            }

            public override Object @new()
            {
                return new DRAROVEL_LayerSqlPgisAdo() ;
            }
        }

        public DRAROVEL_LayerSqlPgisAdo() : base()
        {
            // A layer built by this constructor holds a DRAROVEL_DbAdo, which the SharedConnection
            // casts rely on.
            oGisDb = new DRAROVEL_DbAdo();
        }

        /// <summary>
        /// True after sqlTableAppend and false after sqlTableOpenWrite; sqlTablePost reads it in
        /// text mode.
        /// </summary>
        internal bool appendMode ;
    }
}
