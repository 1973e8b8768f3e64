/*
 * Connects the SQL layer to a database through ADO by passing its work to a DRAROVEL_DbAdo that
 * the constructor creates. Edits run in order: sqlTableAppend or sqlTableOpenWrite sets
 * appendMode, then sqlTableSetGeometry, then sqlTablePost. In text-parameter mode the layer builds
 * complete INSERT or UPDATE text itself, with geometry sent as a hex cast; otherwise it leaves
 * parameters and binary variants to the database object. Reads go through per-cursor shape caches
 * in cursorSql, reusing preallocated shape objects. The registration class hooks the layer's
 * metaclass into the global layer list.
 */
using System ;
using System.Data.OleDb;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Registration unit of the Ado SQL layer.
    /// </summary>
    public class Unit_GisLayerSqlAdo
    {
        /// <summary>
        ///   Registers the layer.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // Registers under the same identifier, description and extensions as
            // Unit_GisLayerSqlAdoNet does.
            __Global.RegisterLayer(
                "DK-TTKLS",
                "SQL Layer Connector",
                DRAROVEL_LayerSqlAdo.MetaClass.Instance,
                ".ttkls;.ttklayer",
                DRAROVEL_RegisteredLayerType.Vector,
                DRAROVEL_RegisteredFormatType.Server,
                15,
                true
            );
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public Unit_GisLayerSqlAdo()
        {
            global::Internal.cc6.VTki();
        }
    }

    /// <summary>
    /// Abstract Ado Layer. Connects to external SQL database
    /// </summary>
    public class DRAROVEL_LayerSqlAdo : DRAROVEL_LayerSqlAbstract 
    {

        /// <summary>
        ///  This class holds all methods and properties of the class. It's used to get
        ///  access to the class Type.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerSqlAbstract.MetaClass 
        {
            /// <summary>
            ///  Only instance of class type.
            /// </summary>
            public static readonly DRAROVEL_LayerSqlAdo.MetaClass Instance;

            /// <summary>
            /// The single Instance is built once, the first time MetaClass is touched; GetMetaClass
            /// returns that same object.
            /// </summary>
            static MetaClass() 
            {
                global::Internal.cc6.VTki();
                Instance = new DRAROVEL_LayerSqlAdo.MetaClass();
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass() 
                :base() 
            {
                global::Internal.cc6.VTki();
            }
            /// <inheritdoc/>
            public override System.Type ActualType() 
            {
                    return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerSqlAdo);
            }

            /// <inheritdoc/>
            public override Object @new() 
            {
                    // A new layer made here runs the parameterless constructor, so it gets its own
                    // DRAROVEL_DbAdo.
                    return new LorlaRel.RENNORIX.DRAROVEL_LayerSqlAdo();
            }

        }

        /// <summary>
        ///   SharedConnection.
        /// </summary>
        protected internal ADODB._Connection fget_SharedConnection( ) 
        {
            ADODB._Connection ret;

            // Throws if oGisDb is not a DRAROVEL_DbAdo; the constructor sets it to one.
            ret = ((DRAROVEL_DbAdo)(oGisDb)).SharedConnection;
            return ret;
        }

        /// <summary>
        ///   SharedConnection.
        /// </summary>
        protected internal void fset_SharedConnection( ADODB._Connection value ) 
        {
            ((DRAROVEL_DbAdo)(oGisDb)).SharedConnection = value;
        }

        /// <summary>
        /// Exports the shape to a variant byte array and writes each byte, from index 0 to the
        /// array's high bound inclusive, as two hex digits in order, so bytes 1 and 32 give "0120".
        /// Any exception, including a failed export, returns an empty string instead of a partial
        /// one.
        /// </summary>
        internal string shapeToHex(DRAROVEL_Shape _shape )
        {
            Object res = null;
            Byte[] buf ;
            Object m ;
            string s ;
            int i  ;
            string str = "" ;
            try
            {
                _shape.ExportToVAR( ref res);
                m = res;
                for( i=0; i <=  LorlaRel.RTL.__Global.VarArrayHighBound(m, 1) ; i++ ) {
                    buf=m as Byte[];
                    s = LorlaRel.RTL.__Global.IntToHex(buf[i], 2) ;
                    str = str + s;
                }
                m = LorlaRel.RTL.__Global.Unassigned();
            }
            catch( System.Exception )
            {
                str = "";
                m = LorlaRel.RTL.__Global.Unassigned();
            }
            return str ;
        }

        // overriden methods

        /// <inheritdoc/>
        protected internal override void sqlTablePost( int _id ) 
        {          
           DRAROVEL_LayerSqlAdo ths = this;

            // Text mode builds a full statement from the _id parameters: appendMode picks INSERT
            // or UPDATE, _id 0 targets the geometry table and any other id the features table.
            // This means sqlTableAppend or sqlTableOpenWrite must run first, so that appendMode
            // matches the current edit.
            if ( oGisDb.UseTextParameters ) {

                if ( appendMode )
                {  
                    if ( _id == 0 )
                        oGisDb.sqlExec( ths.prepareAppendCommandEx( ths.TableGeometry, oGisDb.sqlGetParams( _id ) ) );
                    else
                        oGisDb.sqlExec( ths.prepareAppendCommandEx( ths.TableFeatures, oGisDb.sqlGetParams( _id ) ) ); 
                }
			    else
                { 
                    if ( _id == 0 )
                        oGisDb.sqlExec( ths.prepareUpdateCommandEx( ths.TableGeometry, oGisDb.sqlGetParams( _id ) ) ); 
                    else
                        oGisDb.sqlExec( ths.prepareUpdateCommandEx( ths.TableFeatures, oGisDb.sqlGetParams( _id ) ) );
                }
            }
            else
                oGisDb.sqlTablePost( _id ) ;
        }

        /// <inheritdoc/>
        protected internal override void sqlTableAppend( int _id, String _table ) 
        {
            DRAROVEL_LayerSqlAdo ths = this;

            appendMode = true;
            if ( oGisDb.UseTextParameters )
                ths.prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) );
            else
                oGisDb.sqlTableAppend( _id, ths.prepareSelectCommand( _table, ths.prepareFilterUid( -1 ) ) );
        }

        /// <inheritdoc/>
        protected internal override void sqlTableOpenWrite( int _id, String _table, String _uidCol, long _uidVal ) 
        {
            DRAROVEL_LayerSqlAdo ths = this;
            string sql ;

            appendMode = false;
            if ( oGisDb.UseTextParameters )
                ths.prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) );
            else
            {
                // The write selection is narrowed to the one row whose UID equals _uidVal.
                sql = ths.prepareSelectCommand( _table, ths.prepareFilterUid( _uidVal ) );
                oGisDb.sqlTableOpenWrite( _id, sql );
            }
        }

        /// <inheritdoc/>
        protected internal override void sqlTableSetGeometry( int _id, String _name, DRAROVEL_Shape _shp ) 
        {
           DRAROVEL_LayerSqlAdo ths = this;
            Object val ; Object res = null ;

            // Text mode inlines the geometry as the cast template filled with the shape's hex, for
            // example DECODE('0120', 'hex') if that template is the one returned. An export
            // failure leaves the cast wrapping ''.
            if ( oGisDb.UseTextParameters )
                oGisDb.sqlTableSetGeometry( _id, _name,
                   LorlaRel.RTL.__Global.Format( ths.getCmdGEOMETRY_CAST(), new object[]{ ths.shapeToHex( _shp ) } ),
                   null
                ) ;
            else {
                // Otherwise the binary variant goes to the database as it is, and the local is
                // cleared afterwards.
                _shp.ExportToVAR( ref res ) ;
                val = res ;
                oGisDb.sqlTableSetGeometry( _id, _name, val, null ) ;
                val = LorlaRel.RTL.__Global.Unassigned() ;
            }
        }

        /// <inheritdoc/>
        protected internal override void sqlQueryGetGeometry( 
            long _uid, DRAROVEL_ShapeType _shapetype, int _cursor, 
            DRAROVEL_DimensionType _dim
        ) 
        {
            DRAROVEL_LayerSqlAdo ths = this;
            DRAROVEL_Bytes buf ;
            int l = 0 ;

            // The geometry is fetched before the try, so the finally block always releases the
            // cursor's geometry preparation, even when Recreate throws.
            buf = oGisDb.sqlQueryGetGeomPtr( ths.getCmdGEOMETRY(), "", _cursor, ref l ) ;

            try
            {
                // A shape is only rebuilt when the cursor holds none. Each type refills its own
                // cached object with Recreate instead of allocating a new one, and an unknown type
                // leaves currShape null.
                if ( cursorSql[_cursor].currShape == null )
                    switch ( _shapetype )
                    {
                        case DRAROVEL_ShapeType.Point:
                           cursorSql[_cursor].currPoint.Recreate( null, buf, true, _uid, this, _dim ) ;
                           cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
                           break ;

                        case DRAROVEL_ShapeType.MultiPoint:
                           cursorSql[_cursor].currMultipoint.Recreate( null, buf, true, _uid, this, _dim ) ;
                           cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint ;
                           break ;

                        case DRAROVEL_ShapeType.Arc:
                           cursorSql[_cursor].currArc.Recreate( null, buf, true, _uid, this, _dim ) ;
                           cursorSql[_cursor].currShape = cursorSql[_cursor].currArc ;
                           break ;

                        case DRAROVEL_ShapeType.Polygon:
                           cursorSql[_cursor].currPolygon.Recreate( null, buf, true, _uid, this, _dim ) ;
                           cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon ;
                           break ;

                        case DRAROVEL_ShapeType.MultiPatch:
                           cursorSql[_cursor].currMultiPatch.Recreate( null, buf, true, _uid, this, _dim ) ;
                           cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPatch ;
                           break ;
                        default:
                         cursorSql[_cursor].currShape = null;
                         break;
                    }
            }
            finally
            {
               oGisDb.sqlQueryUnPrepareGetGeom( _cursor ) ;
            }
        }

        /// <inheritdoc/>
        protected internal override Object sqlQueryGetGEOUID( int _cursor ) 
        {
            object ret = oGisDb.sqlQueryGetGEOUID(
                sqlQueryNameGEOUID( _cursor ),
                _cursor
            ) ;

            return ret ;
        }

        /// <inheritdoc/>
        protected internal override string sqlQueryNameGEOUID( int _cursor ) 
        {
            DRAROVEL_LayerSqlAdo ths = this;
            string ret ;

            // fixGEOUID below 0 means the column name has not been resolved yet. On the first call
            // the database picks candidate 0 or 1, and later calls reuse that choice without
            // asking again.
            if ( fixGEOUID < 0 )
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                    ths.getCmdGEOUID( 0 ),
                    ths.getCmdGEOUID( 1 ),
                    _cursor
                ) ;

            ret = ths.getCmdGEOUID( fixGEOUID ) ;

            return ret ;
        }

        /// <inheritdoc/>
        protected internal override int bindFieldInternal( string _name, int _cursor ) 
        {
            int ret = oGisDb.sqlBindField( _name, _cursor ) ;

            return ret ;
        }

        /// <inheritdoc/>
        protected internal override Object getBindedFieldInternal( Object _shape, int _field, int _cursor ) 
        {
           DRAROVEL_Shape shp ;
           bool fetch ;
           Object res = LorlaRel.RTL.__Global.Unassigned() ;

            shp = _shape as DRAROVEL_Shape ;
            if ( shp == null )
                return res ;

            // A UID of -1 returns Unassigned without touching the database.
            if ( shp.Uid == -1 )
                return res ;

            // For an editable shape whose record macroFetchRecord reports as needing a fetch, the
            // database first gets a -1 field request with fetch set.
            if ( ( shp.IsEditable ) && ( this.macroFetchRecord( shp.Uid, _cursor ) == true ) )
                oGisDb.sqlGetBindedField( -1, true, _cursor ) ;

            // A fetch is needed when the cursor holds no shape or holds one with a different UID;
            // the same flag then tells sqlGetBindedField to read a fresh row.
            fetch = cursorSql[_cursor].currShape != null ? !(cursorSql[_cursor].currShape).Uid.Equals( shp.Uid ) : true ;

            if ( fetch )
                cursorSql[_cursor].currShape = GetShape( shp.Uid, _cursor ) ;

            res = oGisDb.sqlGetBindedField( _field, fetch, _cursor ) ;

            return res ;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
        )
        {
            // FreeObject takes an object by reference, so the field is passed through a local and
            // whatever is left there is written back before the base cleanup runs.
            Object tmpOGISDB = oGisDb ;
            LorlaRel.RTL.__Global.FreeObject(
                ref tmpOGISDB
            );
            oGisDb = (DRAROVEL_DbAbstract)tmpOGISDB;
            base.doDestroy();
        }

        /// <summary>
        /// This flag is set to true by sqlTableAppend and to false by sqlTableOpenWrite, and
        /// sqlTablePost reads it in text-parameter mode.
        /// </summary>
        internal bool appendMode;

        /// <inheritdoc/>
        public DRAROVEL_LayerSqlAdo()
        {
            global::Internal.cc6.VTki();
            // Every layer owns its own DRAROVEL_DbAdo, which fget_SharedConnection casts back to
            // that type.
            oGisDb = new DRAROVEL_DbAdo();
            this.canSkipField = true;
        }

        /// <inheritdoc/>
        override public void Build( 
           String _path, 
           DRAROVEL_Extent _extent,
           DRAROVEL_ShapeType _type,
           DRAROVEL_DimensionType _dim 
        )
        {
            DRAROVEL_LayerSqlAdo ths = this;
            try
            {
                oGisDb.sqlBuild( _path, _extent, _type, "Native", ths.Name ) ;
            }
            finally {
                // base.Build runs in finally, so the layer's own build still happens when sqlBuild
                // throws, after which the exception continues.
                base.Build( _path, _extent, _type, _dim );
            }
        }

        /// <inheritdoc/>
        override public bool PreRecognize(
            String _path,
            ref String _new_path
        )
        {
            // Recognition is left entirely to the database object, and _new_path is returned
            // unchanged.
            bool ret = oGisDb.PreRecognize(_path, "Native", 1);

            return ret;
        }

        /// <summary>
        ///  Shared ADO connection.
        /// </summary>
        public ADODB._Connection SharedConnection
        {
            get
            {
               // Reads and writes pass straight to the DRAROVEL_DbAdo, so the connection belongs
               // to the database object, not the layer.
               return this.fget_SharedConnection(  ) ;
            }
            set
            {
              this.fset_SharedConnection( value )  ;
            }
        }

        // overrides DRAROVEL_ObjectDisposable

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass(

        )
        {
            return DRAROVEL_LayerSqlAdo.MetaClass.Instance;
        }

    }
}
