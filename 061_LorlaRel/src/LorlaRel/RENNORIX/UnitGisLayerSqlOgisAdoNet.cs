/*
 * Implements a layer over the shared OpenGIS SQL layer base and registers it, delegating all
 * database work to a DRAROVEL_DbAdoNet object held in oGisDb. Registration hands
 * MetaClass.Instance to the global registry, and the registry builds layers through that object.
 * On the write path, the command for a table id is prepared on its first use and reused on later
 * calls. On the read path, each cursor's entry in cursorSql remembers its current shape, and the
 * record is fetched again only when the requested uid changes. doDestroy frees oGisDb before the
 * base class tears down.
 */
using System;

using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Encapsulation of DRAROVEL_LayerSqlOgisAdoNet type.
    /// </summary>
    public class Unit_GisLayerSqlOgisAdoNet
    {
        /// <summary>
        /// Register current layer.
        /// </summary>
        public static void SelfRegisterLayer(
        )
        {
            // Registers the layer as a vector, server-type format for the listed extensions, with
            // MetaClass.Instance acting as the factory.
            LorlaRel.RENNORIX.__Global.RegisterLayer(
                @"DK-TTKLS",
                @"SQL Layer Connector",
                DRAROVEL_LayerSqlOgisAdoNet.MetaClass.Instance,
                @".ttkls;.ttklayer",
                DRAROVEL_RegisteredLayerType.Vector,
                DRAROVEL_RegisteredFormatType.Server,
                15,
                true
            ) ;
        }

        #region CONSTRUCTOR
            /// <summary>
            /// Create an instance of DRAROVEL_LayerSqlOgisAdoNet .
            /// </summary>
            public Unit_GisLayerSqlOgisAdoNet(
            )
            {
            }
        #endregion CONSTRUCTOR
    }
}
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class encapsulating generic ADO.NET connection to a database.
    /// </summary>
    public class DRAROVEL_LayerSqlOgisAdoNet : DRAROVEL_LayerSqlOgisAbstract
    {
        #region ABSTRACT_DB

            protected internal override void sqlTableAppend (
                      int    _id   ,
                      string _table
            )
            {
                   // oGisDb tracks whether a command is prepared for each id, so an id that is
                   // already prepared returns here and the existing command is reused instead of
                   // being rebuilt.
                   if ( oGisDb.sqlTablePrepared( _id ) )
                       return ;

                   // The append command is handed to oGisDb first, and macroAppendParams runs only
                   // after that, for the same table.
                   oGisDb.sqlTableAppend( _id, prepareAppendParams( _table ) ) ;
                   macroAppendParams( _table ) ;
            }

            protected internal override void sqlTableOpenWrite (
                      int    _id     ,
                      string _table  ,
                      string _uidCol ,
                      long   _uidVal
            )
            {
                   // The update command is prepared only on the first call for this id, but the
                   // uid field below is set on every call. For example, writes to uid 5 and then
                   // uid 9 share one command, and only this value changes between them.
                   if ( !oGisDb.sqlTablePrepared( _id ) )  {
                       oGisDb.sqlTableOpenWrite( _id, prepareUpdateParams( _table, _uidCol ) );
                       macroAppendParams( _table ) ;
                   }
                   oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 ) ;
            }

            protected internal override string sqlQueryNameGEOUID (
                      int _cursor
            )
            {
                // A negative fixGEOUID means the uid column name has not been chosen yet. The
                // first call asks oGisDb to pick between candidates 0 and 1 and caches the chosen
                // index, so later calls return getCmdGEOUID of that index without querying again.
                if ( fixGEOUID < 0 )
                    fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                                    getCmdGEOUID( 0 ),
                                    getCmdGEOUID( 1 ),
                                    _cursor
                                ) ;
                
                string result = getCmdGEOUID( fixGEOUID ) ;

                return result;
            }

            protected internal override object sqlQueryGetGEOUID (
                      int _cursor
            )
            {
                // The value is read under whatever name sqlQueryNameGEOUID resolves, so the cached
                // choice applies here as well.
                object
                    result = oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ),  _cursor ) ;

                return result;
            }

            protected internal override int bindFieldInternal (
                      string _name  ,
                      int    _cursor
            )
            {
                int
                    result = oGisDb.sqlBindField( _name, _cursor ) ;

                return result;
            }

            protected internal override object getBindedFieldInternal (
                      object _shape  ,
                      int    _field  ,
                      int    _cursor
            )
            {
                DRAROVEL_Shape shp = _shape as DRAROVEL_Shape ;

                // The Unassigned value is returned as-is when the argument is not a shape or when
                // its uid is -1.
                object result = LorlaRel.RTL.__Global.Unassigned() ;

                if ( shp == null )
                    return result ;
                                
                if ( shp.Uid == -1 ) return
                                        result ;
                
                // For an editable shape, when macroFetchRecord returns true, oGisDb is first
                // called with field -1 and fetch set to true, before the requested field is read.
                if ( shp.IsEditable && macroFetchRecord( shp.Uid, _cursor ) ) {
                    oGisDb.sqlGetBindedField( -1, true, _cursor ) ;
                }

                // fetch is true when the cursor holds no shape or holds a different uid. For
                // example, with current uid 7, a request for uid 7 reads from the loaded row,
                // while a request for uid 8 loads that shape through GetShape and passes fetch as
                // true.
                bool fetch = ( cursorSql[ _cursor ].currShape != null ) ? (cursorSql[ _cursor ].currShape.Uid != shp.Uid ) : true ;

                if ( fetch ) cursorSql[ _cursor ].currShape = GetShape( shp.Uid, _cursor ) ;

                result = oGisDb.sqlGetBindedField( _field, fetch, _cursor ) ;
                return result;
            }

        #endregion ABSTRACT_SQL

        #region Public

            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // FreeObject takes a ref object, so oGisDb is copied into a local and then written
                // back with whatever FreeObject leaves there, before the base destroy runs.
                object sq = oGisDb;
                LorlaRel.RTL.__Global.FreeObject( ref sq );
                oGisDb = (DRAROVEL_DbAbstract )( sq );
                base.doDestroy();
            }

            /// <summary>
            /// Create layer.
            /// </summary>
            public DRAROVEL_LayerSqlOgisAdoNet(
            ) : base(
            )
            {
                oGisDb =  new DRAROVEL_DbAdoNet(
                    ) ;
            }

            /// <inheritdoc/>
            public override void Build(
                string          _path  ,
                DRAROVEL_Extent     _extent,
                DRAROVEL_ShapeType  _type  ,
                DRAROVEL_DimensionType   _dim
            )
            {
                DRAROVEL_LayerSqlOgisAdoNet
                    ctx = this ;
                try {
                    // The finally block makes base.Build run even when sqlBuild throws; the
                    // exception still propagates afterwards.
                    oGisDb.sqlBuild( _path, _extent, _type, "OpenGisBlob", ctx.Name ) ;
                }
                finally {
                    base.Build( _path, _extent, _type, _dim ) ;
                }
            }

            /// <inheritdoc/>
            public override bool PreRecognize(
                string _path, ref string _new_path
            )
            {
                // The five storage names are tried with short-circuit OR, so checking stops at the
                // first match; _new_path is never assigned.
                bool result = (
                    oGisDb.PreRecognize( _path, @"OpenGisBlob", 4 )           ||
                    oGisDb.PreRecognize( _path, @"OpenGisWkt", 4 )            ||
                    oGisDb.PreRecognize( _path, @"OpenGisBlob2", 4 )          ||
                    oGisDb.PreRecognize( _path, @"OpenGisNormalized", 4 )     ||
                    oGisDb.PreRecognize( _path, @"OpenGisNormalized2", 4 )
                );
                return result;
            }

            /// <inheritdoc/>
            public override DRAROVEL_Layer.MetaClass GetMetaClass (
            )
            {
                return MetaClass.Instance ;
            }

        #endregion Public

        #region MetaClass

            /// <summary>
            /// The metaclass object.
            /// </summary>
            public new class MetaClass : DRAROVEL_LayerSqlOgisAbstract.MetaClass
            {
                public static readonly new MetaClass Instance ;

                /// <summary>
                /// Create a instance of MetaClass.
                /// </summary>
                protected internal MetaClass(
                ): base()
                {
                    
                }

                static MetaClass(
                )
                {
                    
                    // The static constructor creates the single instance once, and both
                    // GetMetaClass and the registration use that same object.
                    Instance = new MetaClass() ;
                }

                #region ActualType

                /// <inheritdoc/>
                public override System.Type ActualType(
                )
                {
                    return typeof( DRAROVEL_LayerSqlOgisAdoNet ) ;
                }

                #endregion ActualType

                #region [DO NOT TOUCH]
                    #region new

                        /// <inheritdoc/>
                        public override Object @new(
                        )
                        {
                            // Returns a new layer on each call, so every layer the registry
                            // creates gets its own DRAROVEL_DbAdoNet.
                            return new DRAROVEL_LayerSqlOgisAdoNet(
                                    ) ;
                        }

                    #endregion new
                #endregion [DO NOT TOUCH]
            }

        #endregion MetaClass
    }
}
