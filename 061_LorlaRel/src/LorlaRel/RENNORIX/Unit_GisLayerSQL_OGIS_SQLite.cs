/*
 * Binds the generic SQL-OGIS layer to a SQLite database object: the constructor creates the
 * DRAROVEL_DbSqlite that every override delegates to, and doDestroy frees it before the base
 * teardown. SelfRegisterLayer hands the metaclass singleton to the global layer registry, and that
 * metaclass's @new builds a fresh layer. The table append and update overrides build a SQL command
 * only while the database reports none prepared for the given id. Field reads make sure the cursor
 * holds the requested shape before asking the database for the bound value.
 */
using System;

namespace LorlaRel.RENNORIX
{
    public class Unit_GisLayerSqlOgisSqlite
    {
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", DRAROVEL_LayerSqlOgisSqlite.MetaClass.Instance, ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
        }
    }

    /// <summary>
    ///   Sqlite internal layer.
    /// </summary>
    public class DRAROVEL_LayerSqlOgisSqlite : LorlaRel.RENNORIX.DRAROVEL_LayerSqlOgisAbstract
    {
        /// <inheritdoc/>
        protected internal override void sqlTableAppend( int     _id ,
                                                         string  _table
                                                       )
        {
            // A command is built from the table name only when the database has none prepared for
            // this id; otherwise an empty string is passed instead of rebuilding it.
            if( !oGisDb.sqlTablePrepared( _id ) ) {
                oGisDb.sqlTableAppend( _id, prepareAppendCommand( _table ) );
            }
            else {
                oGisDb.sqlTableAppend( _id, "" );
            }
        }

        /// <inheritdoc/>
        protected internal override void sqlTableOpenWrite( int     _id       ,
                                                            string  _table    ,
                                                            String  _uidCol   ,
                                                            Int64   _uidVal
                                                          )
        {
            if( !oGisDb.sqlTablePrepared( _id ) ) {
                oGisDb.sqlTableOpenWrite( _id, prepareUpdateCommand( _table, _uidCol ) );
            }
            else {
                oGisDb.sqlTableOpenWrite( _id, "" );
            }

            // The uid value is set on every call, whether or not the update command keyed on
            // _uidCol was just prepared.
            oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 );
        }

        /// <inheritdoc/>
        protected internal override string sqlQueryNameGEOUID( int _cursor )
        {
            // A negative fixGEOUID means the GEOUID column has not been resolved yet. The database
            // picks between the candidates at index 0 and 1 once, and that index is cached for
            // every later call, so it is not re-checked per cursor.
            if( fixGEOUID < 0 ) {
                fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID( 0 ),
                                                       getCmdGEOUID( 1 ),
                                                       _cursor
                                                     );
            }

            string rslt = getCmdGEOUID( fixGEOUID );

            return rslt;
        }


        /// <inheritdoc/>
        protected internal override object sqlQueryGetGEOUID( int _cursor )
        {
            // Resolving the column name first may trigger the one-time GEOUID detection, and the
            // value is then read from that column on this cursor.
            object rslt =
                   oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ),
                                                       _cursor
                                            );

            return rslt;
        }

        /// <inheritdoc/>
        protected internal override int bindFieldInternal(
                        String _name  ,
                        int    _cursor
                     )
        {
            int rslt = oGisDb.sqlBindField( _name ,
                                                      _cursor
                                         );

            return rslt;
        }

        /// <inheritdoc/>
        protected internal override object getBindedFieldInternal(
                                                object _shape   ,
                                                int    _field   ,
                                                int    _cursor
                                            )
        {
            object rslt = LorlaRel.RTL.__Global.Unassigned();
            DRAROVEL_Shape oShp = _shape as DRAROVEL_Shape;
            if( oShp == null )
                return rslt;

            // A shape with uid -1 has no record to read from, so Unassigned is returned.
            Int64 lUid = oShp.Uid ;

            if( lUid == -1 )
                return rslt;

            // For editable shapes the record is fetched into the cursor first. When that fetch
            // succeeds, the database is called with field -1 and true before the real read below.
            if( oShp.IsEditable )
                if( macroFetchRecord( lUid, _cursor ) )
                    oGisDb.sqlGetBindedField( -1, true, _cursor );

            // True when the cursor caches no shape or one with another uid. For example, with
            // cached uid 7 and requested uid 9 the result is true, so shape 9 is loaded and true
            // is passed to the field read.
            bool lastReadShape = cursorSql[_cursor].currShape        != null ?
                                 cursorSql[_cursor].currShape.Uid != lUid : true;

            if( lastReadShape )
                cursorSql[_cursor].currShape = GetShape( lUid, _cursor ) ;

            rslt  = oGisDb.sqlGetBindedField( _field,
                                                            lastReadShape,
                                                            _cursor
                                             ) ;
            return rslt ;
        }

        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field goes through a local and the result is
            // written back into oGisDb before base teardown.
            object igc = oGisDb ;
            LorlaRel.RTL.__Global.FreeObject( ref igc );
            oGisDb = (DRAROVEL_DbAbstract)igc ;

            base.doDestroy ();
        }

        // public methods

        /// <inheritdoc/>
        public DRAROVEL_LayerSqlOgisSqlite()
        :base()
        {
            oGisDb = new DRAROVEL_DbSqlite();
        }

        /// <inheritdoc/>
        public override void Build( String           _path   ,
                                    DRAROVEL_Extent      _extent ,
                                    DRAROVEL_ShapeType   _type   ,
                                    DRAROVEL_DimensionType _dim
                                  )
        {
            // The finally block runs base.Build even if sqlBuild throws, and the exception still
            // propagates afterwards.
            try {
                oGisDb.sqlBuild( _path, _extent, _type, "OpenGisBlob", Name );
            }
            finally
            {
                base.Build( _path, _extent, _type, _dim );
            }

        }

        /// <inheritdoc/>
        public override bool PreRecognize(String _path,
                                          ref String _new_path
                                         )
        {
            // The storage variants are tried in order, and the || operator stops at the first
            // match. _new_path is never changed.
            bool rslt = oGisDb.PreRecognize( _path, "OpenGisBlob" , 3 ) ||
                        oGisDb.PreRecognize( _path, "OpenGisWkt"  , 3 ) ||
                        oGisDb.PreRecognize( _path, "OpenGisBlob2", 3 ) ||
                        oGisDb.PreRecognize( _path, "OpenGisNormalized" , 3 ) ||
                        oGisDb.PreRecognize( _path, "OpenGisNormalized2", 3 );

            return rslt;
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #region Nested Types

        public new class MetaClass : DRAROVEL_LayerSqlOgisAbstract.MetaClass
        {
            /// <summary>
            /// This single instance is the one passed to RegisterLayer and returned by
            /// GetMetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {

            }

            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlOgisSqlite );
            }

            public override object @new()
            {
                return new DRAROVEL_LayerSqlOgisSqlite();
            }
        }

        #endregion
    }
}
