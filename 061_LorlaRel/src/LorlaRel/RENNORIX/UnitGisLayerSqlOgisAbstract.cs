#if !ADONET_ONLY

using System;

using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Create the persistent relational layer that complies with OpenGIS Simple Features
    /// standards, accessed through an ADO connection.
    /// 
    /// <para>
    /// Layer can works in the SHARED or NOT-SHARED mode. In the SHARED mode
    /// all layers uses a single, already open, connection. Such behaviour could be
    /// useful when eg. layer and tables are located inside a single
    /// database. In the NOT-SHARED mode a separate connection is opened for each layer. 
    /// </para> 
    /// </summary>
    public class DRAROVEL_LayerSqlOgisAdo : DRAROVEL_LayerSqlOgisAbstract
    {
        #region PROPERTIES
            internal bool appendMode ;

                protected internal void fset_SharedConnection ( ADODB._Connection _obj )
                {
                    ( ( DRAROVEL_DbAdo )oGisDb ).SharedConnection = _obj;
                }

                protected internal ADODB._Connection fget_SharedConnection (  )
                {
                    ADODB._Connection
                        result = ( ( DRAROVEL_DbAdo )oGisDb ).SharedConnection;

                    return result;
                }

        #endregion PROPERTIES

        #region ABSTRACT_DB

            protected internal override void sqlTablePost (
                      int _id
            )
            {
                   if ( oGisDb.UseTextParameters )
                   {
                       if ( appendMode )
                       {
                           if ( _id == 0 )
                               oGisDb.sqlExec( prepareAppendCommandEx( TableGeometry    , oGisDb.sqlGetParams( _id ) ) ) ;
                           else
                               oGisDb.sqlExec( prepareAppendCommandEx( TableFeatures    , oGisDb.sqlGetParams( _id ) ) ) ;
                       }
                       else
                       {
                           if ( _id == 0 )
                               oGisDb.sqlExec( prepareUpdateCommandEx( TableGeometry    , oGisDb.sqlGetParams( _id ) ) ) ;
                           else
                               oGisDb.sqlExec( prepareUpdateCommandEx( TableFeatures    , oGisDb.sqlGetParams( _id ) ) ) ;
                       }
                   }
                   else
                       oGisDb.sqlTablePost( _id ) ;
            }

            protected internal override string sqlQueryNameGEOUID (
                      int _cursor
            )
            {
                if ( fixGEOUID < 0 )
                    fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                                    getCmdGEOUID( 0 ),
                                    getCmdGEOUID( 1 ),
                                    _cursor
                                ) ;

                string
                    result = getCmdGEOUID( fixGEOUID ) ;

                return result;
            }

            protected internal override object sqlQueryGetGEOUID (
                      int _cursor
            )
            {
                object
                    result = oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ),  _cursor ) ;

                return result;
            }

            protected internal override void sqlTableAppend (
                      int    _id   ,
                      string _table
            )
            {
                appendMode = true ;
                if ( oGisDb.UseTextParameters )
                    prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) );
                else
                    oGisDb.sqlTableAppend(
                        _id,
                        prepareSelectCommand( _table, prepareFilterUid( -1 ) )
                    ) ;
            }

            protected internal override void sqlTableOpenWrite (
                      int    _id     ,
                      string _table  ,
                      string _uidCol ,
                      long   _uidVal
            )
            {
                appendMode = false ;
                if ( oGisDb.UseTextParameters )
                {
                    prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) );
                    macroTableSetField( _id, _uidCol, _uidVal, true );
                }
                else
                {
                    string
                        cmd = prepareSelectCommand( _table, prepareFilterUid( _uidVal ) ) ;
                    oGisDb.sqlTableOpenWrite( _id, cmd ) ;
                }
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

                object result = LorlaRel.RTL.__Global.Unassigned() ;

                if ( shp == null )
                    return result ;
                                
                if ( shp.Uid == -1 ) return
                                        result ;
                
                if ( shp.IsEditable && macroFetchRecord( shp.Uid, _cursor ) ) {
                    oGisDb.sqlGetBindedField( -1, true, _cursor ) ;
                }

                bool fetch = ( cursorSql[ _cursor ].currShape != null ) ? (cursorSql[ _cursor ].currShape.Uid != shp.Uid ) : true ;

                if ( fetch ) cursorSql[ _cursor ].currShape =  GetShape( shp.Uid, _cursor ) ;

                result = oGisDb.sqlGetBindedField( _field, fetch, _cursor ) ;
                return result;
            }

        #endregion ABSTRACT_SQL

        #region Public

            /// <inheritdoc/>
            protected internal override void doDestroy()           
            {
                                
                object sq = oGisDb;
                LorlaRel.RTL.__Global.FreeObject( ref sq );
                oGisDb = (DRAROVEL_DbAbstract )( sq );
                base.doDestroy();
            }

            /// <summary>
            /// Create layer.
            /// </summary>
            public DRAROVEL_LayerSqlOgisAdo(
            ) : base(
            )
            {
                oGisDb =  new DRAROVEL_DbAdo(
                    ) ;
                this.canSkipField = true;
            }

            /// <inheritdoc/>
            public override void Build(
                string          _path  ,
                DRAROVEL_Extent     _extent,
                DRAROVEL_ShapeType  _type  ,
                DRAROVEL_DimensionType   _dim
            )
            {
                DRAROVEL_LayerSqlOgisAdo
                    ctx = this ;
                try {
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
                bool result = (
                    oGisDb.PreRecognize( _path, @"OpenGisBlob", 1 )           ||
                    oGisDb.PreRecognize( _path, @"OpenGisWkt", 1 )            ||
                    oGisDb.PreRecognize( _path, @"OpenGisBlob2", 1 )          ||
                    oGisDb.PreRecognize( _path, @"OpenGisNormalized", 1 )     ||
                    oGisDb.PreRecognize( _path, @"OpenGisNormalized2", 1 )
                );
                return result;
            }

            /// <summary>
            /// Shared ADODB connection. Active only for Shared-Mode.
            /// </summary>
            public ADODB._Connection SharedConnection
            {
                get
                {
                    DRAROVEL_LayerSqlOgisAdo
                        ctx = this ;

                    return ctx.fget_SharedConnection() ;
                }
                set
                {
                    DRAROVEL_LayerSqlOgisAdo
                        ctx = this ;

                    ctx.fset_SharedConnection( value ) ;
                }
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
                    
                    Instance = new MetaClass() ;
                }

                #region ActualType

                /// <inheritdoc/>
                public override System.Type ActualType(
                )
                {
                    return typeof( DRAROVEL_LayerSqlOgisAdo ) ;
                }

                #endregion ActualType

                #region [DO NOT TOUCH]
                    #region new

                        /// <inheritdoc/>
                        public override Object @new(
                        )
                        {
                            return new DRAROVEL_LayerSqlOgisAdo(
                                    ) ;
                        }

                    #endregion new
                #endregion [DO NOT TOUCH]
            }

        #endregion MetaClass
    }
}
#endif
namespace Internal
{
    /// <summary>
    /// ANSI SQL 92 syntax with minor differences (loosely based on PostgreSQL).
    /// </summary>
    internal class SqlOgisCommands
    {
        #region PUBLIC
            public const int
                            VARCHAR_TYPE = 9;
            public const int
                            DEFAULT_SIZE = 100;
            public const int
                            MAX_SIZE = 500;
            public const int
                            NO_VALUE = 0;

            /// <summary>
            /// Geometry columns table definition.
            /// </summary>
            public const string
                            CREATE_GEOMETRY_COLUMNS = "CREATE TABLE <#GEOMETRY_COLUMNS#>( F_TABLE_CATALOG <#VARCHAR#>(255),F_TABLE_SCHEMA <#VARCHAR#>(255),F_TABLE_NAME <#VARCHAR#>(255),F_GEOMETRY_COLUMN <#VARCHAR#>(255),G_TABLE_CATALOG <#VARCHAR#>(255),G_TABLE_SCHEMA <#VARCHAR#>(255),G_TABLE_NAME <#VARCHAR#>(255),STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#INTEGER#>,COORD_DIMENSION <#INTEGER#>,MAX_PPR <#INTEGER#>,SRID <#INTEGER#> )" ;

            /// <summary>
            /// Spatial reference systems table definition.
            /// </summary>
            public const int
                            ID_CREATE_SPATIAL_REF_SYS = 0;
            public const string
                            CREATE_SPATIAL_REF_SYS = "CREATE TABLE %s( SRID <#INTEGER#> <#NOT NULL PRIMARY KEY#>,AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,SRTEXT <#VARCHAR(2048)#>)" ;

            /// <summary>
            /// Geometry table definition (WKB).
            /// </summary>
            public const int
                            ID_CREATE_TABLE_WKB = 1;
            public const string
                            CREATE_TABLE_WKB = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#>, <#YMIN#> <#DOUBLE#>,<#XMAX#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#WKB_GEOMETRY#> <#BLOB#> )" ;
            public const int
                            ID_CREATE_TABLE_WKT = 2;
            public const string
                            CREATE_TABLE_WKT = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#>, <#YMIN#> <#DOUBLE#>,<#XMAX#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#WKT_GEOMETRY#> <#CLOB#> )" ;

            /// <summary>
            /// Normalized geometry table definition.
            /// </summary>
            public const int
                            ID_CREATE_TABLE_NORMALIZED = 3;
            public const string
                            CREATE_TABLE_NORMALIZED = "CREATE TABLE %s ( <#GID#> <#INTEGER#>, ESEQ <#INTEGER#>,ETYPE <#INTEGER#>,SEQ <#INTEGER#>,X1 <#DOUBLE#>, Y1 <#DOUBLE#>,X2 <#DOUBLE#>, Y2 <#DOUBLE#>,X3 <#DOUBLE#>, Y3 <#DOUBLE#>,X4 <#DOUBLE#>, Y4 <#DOUBLE#>,X5 <#DOUBLE#>, Y5 <#DOUBLE#>,X6 <#DOUBLE#>, Y6 <#DOUBLE#>,X7 <#DOUBLE#>, Y7 <#DOUBLE#>,X8 <#DOUBLE#>, Y8 <#DOUBLE#>,X9 <#DOUBLE#>, Y9 <#DOUBLE#>,X10 <#DOUBLE#>, Y10 <#DOUBLE#>,X11 <#DOUBLE#>, Y11 <#DOUBLE#>,X12 <#DOUBLE#>, Y12 <#DOUBLE#>,X13 <#DOUBLE#>, Y13 <#DOUBLE#>,X14 <#DOUBLE#>, Y14 <#DOUBLE#>,X15 <#DOUBLE#>, Y15 <#DOUBLE#>,X16 <#DOUBLE#>, Y16 <#DOUBLE#> )" ;

            /// <summary>
            /// CREATE TABLE GID
            /// </summary>
            public const int
                            ID_CREATE_TABLE_GID = 4;
            public const string
                            CREATE_TABLE_GID = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#> )" ;

            /// <summary>
            /// DROP TABLE
            /// </summary>
            public const int
                            ID_DROP_TABLE = 5;
            public const string
                            DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s" ;

            /// <summary>
            /// SELECT * FROM GEOMETRY_COLUMNS, SPATIAL_REF_SYS
            /// </summary>
            public const int
                            ID_SELECT_GEOMETRY_COLUMNS_SRS = 6;
            public const string
                            SELECT_GEOMETRY_COLUMNS_SRS = "SELECT * FROM <#GEOMETRY_COLUMNS#> <#GC#>, %s <#SRS#> WHERE %s" +
                              "  AND <#GC#>.<#SRID#>=<#SRS#>.<#SRID#>" ;

            /// <summary>
            /// SELECT G_TABLE_NAME FROM GEOMETRY_COLUMNS
            /// </summary>
            public const int
                            ID_SELECT_TABLE_NAMES = 7;
            public const string
                            SELECT_TABLE_NAMES = "SELECT <#G_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#GEOMETRY_COLUMNS#> " ;

            /// <summary>
            /// &lt;#G_TABLE_CATALOG#&gt;
            /// </summary>
            public const int
                            ID_G_TABLE_CATALOG = 8;
            public const string
                            G_TABLE_CATALOG = "<#G_TABLE_CATALOG#>" ;

            /// <summary>
            /// &lt;#G_TABLE_SCHEMA#&gt;
            /// </summary>
            public const int
                            ID_G_TABLE_SCHEMA = 9;
            public const string
                            G_TABLE_SCHEMA = "<#G_TABLE_SCHEMA#>" ;

            /// <summary>
            /// &lt;#G_TABLE_NAME#&gt;
            /// </summary>
            public const int
                            ID_G_TABLE_NAME = 10;
            public const string
                            G_TABLE_NAME = "<#G_TABLE_NAME#>" ;

            /// <summary>
            /// SELECT MAX(GID) AS MAX_GID FROM %s
            /// </summary>
            public const int
                            ID_SELECT_MAX_GID = 11;
            public const string
                            SELECT_MAX_GID = "SELECT <#MAX#>(<#GID#>) <#AS#> <#MAX_GID#> FROM %s" ;

            /// <summary>
            /// MAX_GID
            /// </summary>
            public const int
                            ID_MAX_GID = 12;
            public const string
                            MAX_GID = "<#MAX_GID#>" ;

            /// <summary>
            /// SELECT MIN(XMIN) AS MIN_XMIN,     MIN(YMIN) AS MIN_YMIN,     MAX(XMAX) AS MAX_XMAX,     MAX(YMAX) AS MAX_YMAX FROM %s WHERE XMAX >= XMIN AND YMAX >= YMIN
            /// </summary>
            public const int
                            ID_SELECT_EXTENT = 13;
            public const string
                            SELECT_EXTENT = "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#MIN_XMIN#>,"+
                              "       <#MIN#>(<#YMIN#>) <#AS#> <#MIN_YMIN#>,"+
                              "       <#MAX#>(<#XMAX#>) <#AS#> <#MAX_XMAX#>,"+
                              "       <#MAX#>(<#YMAX#>) <#AS#> <#MAX_YMAX#> FROM %s WHERE <#XMAX#> >= <#XMIN#> AND" +
                              " <#YMAX#> >= <#YMIN#>" ;

            /// <summary>
            /// MIN_XMIN
            /// </summary>
            public const int
                            ID_MIN_XMIN = 14;
            public const string
                            MIN_XMIN = "<#MIN_XMIN#>" ;

            /// <summary>
            /// MIN_YMIN
            /// </summary>
            public const int
                            ID_MIN_YMIN = 15;
            public const string
                            MIN_YMIN = "<#MIN_YMIN#>" ;

            /// <summary>
            /// MAX_XMAX
            /// </summary>
            public const int
                            ID_MAX_XMAX = 16;
            public const string
                            MAX_XMAX = "<#MAX_XMAX#>" ;

            /// <summary>
            /// MAX_YMAX
            /// </summary>
            public const int
                            ID_MAX_YMAX = 17;
            public const string
                            MAX_YMAX = "<#MAX_YMAX#>" ;

            /// <summary>
            /// SELECT * FROM %s
            /// </summary>
            public const int
                            ID_SELECT_ALL = 18;
            public const string
                            SELECT_ALL = "SELECT * FROM %s" ;

            /// <summary>
            /// SELECT * FROM %s WHERE %s
            /// </summary>
            public const int
                            ID_SELECT_WHERE = 19;
            public const string
                            SELECT_WHERE = "SELECT * FROM %s WHERE %s" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.%s=%d) AND (<#GEO#>.%s=<#FEA#>.%s)
            /// </summary>
            public const int
                            ID_SELECT_JOIN_UID = 20;
            public const string
                            SELECT_JOIN_UID = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.%s=%d) AND" +
                              " (<#GEO#>.%s=<#FEA#>.%s)" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND
            /// <#YMAX#>>%s AND <#YMIN#><%s %s AND
            /// (<#GEO#>.%s=<#FEA#>.%s) %s
            /// </summary>
            public const int
                            ID_SELECT_JOIN_EXTENT = 21;
            public const string
                            SELECT_JOIN_EXTENT = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE  <#XMAX#>>%s AND" +
                              " <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s AND" +
                              " (<#GEO#>.%s=<#FEA#>.%s) %s" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND
            /// <#YMAX#>>%s AND <#YMIN#><%s %s AND
            /// (<#GEO#>.%s=<#FEA#>.%s) %s
            /// </summary>
            public const int
                            ID_SELECT_JOIN_FILTER_EXTENT = 22;
            public const string
                            SELECT_JOIN_FILTER_EXTENT = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#XMAX#>>%s AND" +
                              " <#XMIN#><%s AND     <#YMAX#>>%s AND <#YMIN#><%s %s AND" +
                              " (<#GEO#>.%s=<#FEA#>.%s) %s" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s   (<#GEO#>.%s=<#FEA#>.%s) %s
            /// </summary>
            public const int
                            ID_SELECT_JOIN = 23;
            public const string
                            SELECT_JOIN = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s" +
                              "   (<#GEO#>.%s=<#FEA#>.%s) %s" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s   (<#GEO#>.%s=<#FEA#>.%s) %s
            /// </summary>
            public const int
                            ID_SELECT_JOIN_FILTER = 24;
            public const string
                            SELECT_JOIN_FILTER = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s" +
                              "   (<#GEO#>.%s=<#FEA#>.%s) %s" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY
            /// <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ
            /// </summary>
            public const int
                            ID_SELECT_JOIN_ORDERED = 25;
            public const string
                            SELECT_JOIN_ORDERED = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s" +
                              "   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ" ;

            /// <summary>
            /// SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY
            /// <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ
            /// </summary>
            public const int
                            ID_SELECT_JOIN_FILTER_ORDERED = 26;
            public const string
                            SELECT_JOIN_FILTER_ORDERED = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s" +
                              "   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ" ;

            /// <summary>
            /// SELECT MAX(SRID) AS MAX_SRID FROM %s
            /// </summary>
            public const int
                            ID_SELECT_MAX_SRID = 27;
            public const string
                            SELECT_MAX_SRID = "SELECT <#MAX#>(<#SRID#>) <#AS#> MAX_SRID FROM %s" ;

            /// <summary>
            /// DELETE FROM %s WHERE %s=%d
            /// </summary>
            public const int
                            ID_DELETE_BY_ID = 28;
            public const string
                            DELETE_BY_ID = "DELETE FROM %s WHERE %s=%d" ;

            /// <summary>
            /// DELETE FROM <#GEOMETRY_COLUMNS#> WHERE %s
            /// </summary>
            public const int
                            ID_DELETE_GEOMETRY_COLUMNS = 29;
            public const string
                            DELETE_GEOMETRY_COLUMNS = "DELETE FROM <#GEOMETRY_COLUMNS#> WHERE %s" ;

            /// <summary>
            /// UPDATE <#GEOMETRY_COLUMNS#>  SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE %s
            /// </summary>
            public const int
                            ID_UPDATE_GEOMETRY_COLUMNS = 30;
            public const string
                            UPDATE_GEOMETRY_COLUMNS = "UPDATE <#GEOMETRY_COLUMNS#>  SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE" +
                              " %s" ;

            /// <summary>
            /// <#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=<#:WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_UPDATE_PARAMS_WKB = 31;
            public const string
                            UPDATE_PARAMS_WKB = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=<#:WKB_GEOMETRY#>" ;

            /// <summary>
            /// <#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKT_GEOMETRY#>=<#:WKT_GEOMETRY#>
            /// </summary>
            public const int
                            ID_UPDATE_PARAMS_WKT = 32;
            public const string
                            UPDATE_PARAMS_WKT = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>," +
                              "<#WKT_GEOMETRY#>=<#:WKT_GEOMETRY#>" ;

            /// <summary>
            /// ESEQ=:ESEQ,ETYPE=:ETYPE,SEQ=:SEQ,X1=:X1,Y1=:Y1,X2=:X2,Y2=:Y2,X3=:X3,Y3=:Y3,X4=:X4,Y4=:Y4,X5=:X5,Y5=:Y5,X6=:X6,Y6=:Y6,X7=:X7,Y7=:Y7,X8=:X8,Y8=:Y8,X9=:X9,Y9=:Y9,X10=:X10,Y10=:Y10,X11=:X11,Y11=:Y11,X12=:X12,Y12=:Y12,X13=:X13,Y13=:Y13,X14=:X14,Y14=:Y14,X15=:X15,Y15=:Y15,X16=:X16,Y16=:Y16
            /// </summary>
            public const int
                            ID_UPDATE_PARAMS_NORMALIZED = 33;
            public const string
                            UPDATE_PARAMS_NORMALIZED = "ESEQ=:ESEQ,ETYPE=:ETYPE,SEQ=:SEQ,X1=:X1,Y1=:Y1,X2=:X2,Y2=:Y2,X3=:X3,Y3=:Y3,X4=:X4,Y4=:Y4,X5=:X5,Y5=:Y5,X6=:X6,Y6=:Y6,X7=:X7,Y7=:Y7,X8=:X8,Y8=:Y8,X9=:X9,Y9=:Y9,X10=:X10,Y10=:Y10,X11=:X11,Y11=:Y11,X12=:X12,Y12=:Y12,X13=:X13,Y13=:Y13,X14=:X14,Y14=:Y14,X15=:X15,Y15=:Y15,X16=:X16,Y16=:Y16" ;

            /// <summary>
            /// UPDATE %s SET %s WHERE %s=:%s %s
            /// </summary>
            public const int
                            ID_UPDATE_TABLE = 34;
            public const string
                            UPDATE_TABLE = "UPDATE %s SET %s WHERE %s=:%s %s" ;

            /// <summary>
            /// INSERT INTO
            /// </summary>
            public const int
                            ID_INSERT_GEOMETRY_COLUMNS = 35;
            public const string
                            INSERT_GEOMETRY_COLUMNS = "INSERT INTO <#GEOMETRY_COLUMNS#> VALUES('%s','%s','%s','%s','%s','%s','%s',%d,%d,%d,%d,%d)" ;
            public const int
                            ID_INSERT_SPATIAL_REF_SYS = 36;
            public const string
                            INSERT_SPATIAL_REF_SYS = "INSERT INTO %s VALUES(%d,'%s',%d,'%s')" ;

            /// <summary>
            /// <#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_INSERT_FIELDS_WKB = 37;
            public const string
                            INSERT_FIELDS_WKB = "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKB_GEOMETRY#>" ;

            /// <summary>
            /// <#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKT_GEOMETRY#>
            /// </summary>
            public const int
                            ID_INSERT_FIELDS_WKT = 38;
            public const string
                            INSERT_FIELDS_WKT = "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKT_GEOMETRY#>" ;

            /// <summary>
            /// <#GID#>,ESEQ,ETYPE,SEQ,X1,Y1,X2,Y2,X3,Y3,X4,Y4,X5,Y5,X6,Y6,X7,Y7,X8,Y8,X9,Y9,X10,Y10,X11,Y11,X12,Y12,X13,Y13,X14,Y14,X15,Y15,X16,Y16
            /// </summary>
            public const int
                            ID_INSERT_FIELDS_NORMALIZED = 39;
            public const string
                            INSERT_FIELDS_NORMALIZED = "<#GID#>,ESEQ,ETYPE,SEQ,X1,Y1,X2,Y2,X3,Y3,X4,Y4,X5,Y5,X6,Y6,X7,Y7,X8,Y8,X9,Y9,X10,Y10,X11,Y11,X12,Y12,X13,Y13,X14,Y14,X15,Y15,X16,Y16" ;

            /// <summary>
            /// :<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_INSERT_PARAMS_WKB = 40;
            public const string
                            INSERT_PARAMS_WKB = ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKB_GEOMETRY#>" ;
            public const int
                            ID_PARAM_LIST_WKB = 41;
            public const string
                            PARAM_LIST_WKB = "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKB_GEOMETRY#>=#13#10" ;

            /// <summary>
            /// :<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKT_GEOMETRY#>
            /// </summary>
            public const int
                            ID_INSERT_PARAMS_WKT = 42;
            public const string
                            INSERT_PARAMS_WKT = ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKT_GEOMETRY#>" ;
            public const int
                            ID_PARAM_LIST_WKT = 43;
            public const string
                            PARAM_LIST_WKT = "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKT_GEOMETRY#>" +
                              "=#13#10" ;

            /// <summary>
            /// :<#GID#>,:ESEQ,:ETYPE,:SEQ,:X1,:Y1,:X2,:Y2,:X3,:Y3,:X4,:Y4,:X5,:Y5,:X6,:Y6,:X7,:Y7,:X8,:Y8,:X9,:Y9,:X10,:Y10,:X11,:Y11,:X12,:Y12,:X13,:Y13,:X14,:Y14,:X15,:Y15,:X16,:Y16
            /// </summary>
            public const int
                            ID_INSERT_PARAMS_NORMALIZED = 44;
            public const string
                            INSERT_PARAMS_NORMALIZED = ":<#GID#>,:ESEQ,:ETYPE,:SEQ,:X1,:Y1,:X2,:Y2,:X3,:Y3,:X4,:Y4,:X5,:Y5,:X6,:Y6,:X7"+
                              ",:Y7,:X8,:Y8,:X9,:Y9,:X10,:Y10,:X11,:Y11,:X12,:Y12,:X13,:Y13,:X14,:Y14,:X15,:Y15,:" +
                              "X16,:Y16" ;

            /// <summary>
            /// INSERT INTO %s ( %s ) VALUES ( %s ) %s
            /// </summary>
            public const int
                            ID_INSERT_TABLE = 45;
            public const string
                            INSERT_TABLE = "INSERT INTO %s ( %s ) VALUES ( %s ) %s" ;

            /// <summary>
            /// returning <#WKB_GEOMETRY#> into :<#WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_RETURNING_WKB = 46;
            public const string
                            RETURNING_WKB = "returning <#WKB_GEOMETRY#> into :<#WKB_GEOMETRY#>" ;

            /// <summary>
            /// ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>
            /// </summary>
            public const int
                            ID_DROP_COLUMN = 47;
            public const string
                            DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)
            /// </summary>
            public const int
                            ID_ADD_COLUMN_VARCHAR = 48;
            public const string
                            ADD_COLUMN_VARCHAR = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#CLOB#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_CLOB = 49;
            public const string
                            ADD_COLUMN_CLOB = "ALTER TABLE %s ADD %s <#CLOB#>" ;

            /// <summary>
            /// ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)
            /// </summary>
            public const int
                            ID_ALTER_COLUMN_VARCHAR = 50;
            public const string
                            ALTER_COLUMN_VARCHAR = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#DATE#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_DATE = 51;
            public const string
                            ADD_COLUMN_DATE = "ALTER TABLE %s ADD %s <#DATE#>" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#LOGICAL#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_LOGICAL = 52;
            public const string
                            ADD_COLUMN_LOGICAL = "ALTER TABLE %s ADD %s <#LOGICAL#>" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#INTEGER#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_INTEGER = 53;
            public const string
                            ADD_COLUMN_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#BIGINT#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_BIGINT = 54;
            public const string
                            ADD_COLUMN_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>" ;

            /// <summary>
            /// ALTER TABLE %s ADD %s <#DOUBLE#>
            /// </summary>
            public const int
                            ID_ADD_COLUMN_DOUBLE = 55;
            public const string
                            ADD_COLUMN_DOUBLE = "ALTER TABLE %s ADD %s <#DOUBLE#>" ;

            /// <summary>
            /// %s=%d
            /// </summary>
            public const int
                            ID_FILTER_UID = 56;
            public const string
                            FILTER_UID = "%s=%d" ;

            /// <summary>
            /// (%s>=%d) and (%s<=%d)
            /// </summary>
            public const int
                            ID_FILTER_UID_RANGE = 57;
            public const string
                            FILTER_UID_RANGE = "(%s>=%d) and (%s<=%d)" ;

            /// <summary>
            /// <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'
            /// </summary>
            public const int
                            ID_FILTER_TABLE = 58;
            public const string
                            FILTER_TABLE = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NA"+
                              "ME#>='%s'" ;

            /// <summary>
            /// <#MAX_NAMELENGTH#>
            /// </summary>
            public const int
                            ID_MAX_NAMELENGTH = 59;
            public const string
                            MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>" ;

            /// <summary>
            /// <#MAX_TEXTLENGTH#>
            /// </summary>
            public const int
                            ID_MAX_TEXTLENGTH = 60;
            public const string
                            MAX_TEXTLENGTH = "<#MAX_TEXTLENGTH#>" ;

            /// <summary>
            /// <#GEOMETRY_COLUMNS#>
            /// </summary>
            public const int
                            ID_GEOMETRY_COLUMNS = 61;
            public const string
                            GEOMETRY_COLUMNS = "<#GEOMETRY_COLUMNS#>" ;

            /// <summary>
            /// <#SPATIAL_REFERENCE_SYSTEMS#>
            /// </summary>
            public const int
                            ID_SPATIAL_REFERENCE_SYSTEMS = 62;
            public const string
                            SPATIAL_REFERENCE_SYSTEMS = "<#SPATIAL_REFERENCE_SYSTEMS#>" ;

            /// <summary>
            /// <#SPATIAL_REF_SYS#>
            /// </summary>
            public const int
                            ID_SPATIAL_REF_SYS = 63;
            public const string
                            SPATIAL_REF_SYS = "<#SPATIAL_REF_SYS#>" ;

            /// <summary>
            /// <#SRTEXT#>
            /// </summary>
            public const int
                            ID_SRTEXT = 64;
            public const string
                            SRTEXT = "<#SRTEXT#>" ;

            /// <summary>
            /// <#XMIN#>
            /// </summary>
            public const int
                            ID_XMIN = 65;
            public const string
                            XMIN = "<#XMIN#>" ;

            /// <summary>
            /// <#XMAX#>
            /// </summary>
            public const int
                            ID_XMAX = 66;
            public const string
                            XMAX = "<#XMAX#>" ;

            /// <summary>
            /// <#YMIN#>
            /// </summary>
            public const int
                            ID_YMIN = 67;
            public const string
                            YMIN = "<#YMIN#>" ;

            /// <summary>
            /// <#YMAX#>
            /// </summary>
            public const int
                            ID_YMAX = 68;
            public const string
                            YMAX = "<#YMAX#>" ;

            /// <summary>
            /// <#MAX_SRID#>
            /// </summary>
            public const int
                            ID_MAX_SRID = 69;
            public const string
                            MAX_SRID = "<#MAX_SRID#>" ;

            /// <summary>
            /// <#GEOMETRY_TYPE#>
            /// </summary>
            public const int
                            ID_GEOMETRY_TYPE = 70;
            public const string
                            GEOMETRY_TYPE = "<#GEOMETRY_TYPE#>" ;

            /// <summary>
            /// geometric column name
            /// </summary>
            public const int
                            ID_F_GEOMETRY_COLUMN = 71;
            public const string
                            F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>" ;

            /// <summary>
            /// geometric table name
            /// </summary>
            public const int
                            ID_GEOMETRY_TABLE_NAME = 72;
            public const string
                            GEOMETRY_TABLE_NAME = "<#G_TABLE_NAME#>" ;

            /// <summary>
            /// attribute table name
            /// </summary>
            public const int
                            ID_F_TABLE_NAME = 73;
            public const string
                            F_TABLE_NAME = "<#F_TABLE_NAME#>" ;

            /// <summary>
            /// <#STORAGE_TYPE#>
            /// </summary>
            public const int
                            ID_STORAGE_TYPE = 74;
            public const string
                            STORAGE_TYPE = "<#STORAGE_TYPE#>" ;

            /// <summary>
            /// <#MAX_PPR#>
            /// </summary>
            public const int
                            ID_MAX_PPR = 75;
            public const string
                            MAX_PPR = "<#MAX_PPR#>" ;

            /// <summary>
            /// <#GID#>
            /// </summary>
            public const int
                            ID_GID = 76;
            public const string
                            GID = "<#GID#>" ;

            /// <summary>
            /// <#WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_WKB_GEOMETRY = 77;
            public const string
                            WKB_GEOMETRY = "<#WKB_GEOMETRY#>" ;

            /// <summary>
            /// <#:WKB_GEOMETRY#>
            /// </summary>
            public const int
                            ID_WKB_GEOMETRY_PARAM = 78;
            public const string
                            WKB_GEOMETRY_PARAM = "<#:WKB_GEOMETRY#>" ;

            /// <summary>
            /// <#WKT_GEOMETRY#>
            /// </summary>
            public const int
                            ID_WKT_GEOMETRY = 79;
            public const string
                            WKT_GEOMETRY = "<#WKT_GEOMETRY#>" ;
            public const int
                            ID_GEO = 80;
            public const string
                            GEO = "<#GEO#>" ;
            /// <summary>
            /// <#FEA#>
            /// </summary>
            public const int
                            ID_FEA = 81;
            public const string
                            FEA = "<#FEA#>" ;
            public const int
                            ID_FEA_SUFFIX = 82;
            public const string
                            FEA_SUFFIX = "_FEA" ;

            /// <summary>
            /// <#COORD_DIMENSION#>
            /// </summary>
            public const int
                            ID_COORD_DIMENSION = 83;
            public const string
                            COORD_DIMENSION = "<#COORD_DIMENSION#>" ;

            /// <summary>
            /// CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_UID = 84;
            public const string
                            CREATE_INDEX_UID = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)" ;

            /// <summary>
            /// CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_XMIN = 85;
            public const string
                            CREATE_INDEX_XMIN = "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)" ;

            /// <summary>
            /// CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#> <#DESC#>)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_XMAX = 86;
            public const string
                            CREATE_INDEX_XMAX = "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#> <#DESC#>)" ;

            /// <summary>
            /// CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_YMIN = 87;
            public const string
                            CREATE_INDEX_YMIN = "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)" ;

            /// <summary>
            /// CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#> <#DESC#>)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_YMAX = 88;
            public const string
                            CREATE_INDEX_YMAX = "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#> <#DESC#>)" ;

            /// <summary>
            /// CREATE INDEX %s<#_IDX_#><#EXTENT#> ON %s (<#XMAX#>,<#XMIN#>,<#YMAX#>,<#YMIN#>)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_EXTENT = 89;
            public const string
                            CREATE_INDEX_EXTENT = "CREATE INDEX %s<#_IDX_#><#EXTENT#> ON %s (<#XMAX#>,<#XMIN#>,<#YMAX#>,<#YMIN"+
                              "#>)" ;

            /// <summary>
            /// CREATE INDEX %s<#_IDX_#><#NRM#> ON %s (<#GID#>, ESEQ, SEQ)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_NORMALIZED = 90;
            public const string
                            CREATE_INDEX_NORMALIZED = "CREATE INDEX %s<#_IDX_#><#NRM#> ON %s (<#GID#>, ESEQ, SEQ)" ;

            /// <summary>
            /// CREATE <#UNIQUE#> INDEX <#GEOMETRY_COLUMNS#><#_IDX#> ON <#GEOMETRY_COLUMNS#>(G_TABLE_CATALOG, G_TABLE_SCHEMA, G_TABLE_NAME)
            /// </summary>
            public const int
                            ID_CREATE_INDEX_GEOMETRY_COLUMNS = 91;
            public const string
                            CREATE_INDEX_GEOMETRY_COLUMNS = "CREATE <#UNIQUE#> INDEX <#GEOMETRY_COLUMNS#><#_IDX#> ON <#GEOMETRY_COLUMNS#>(" +
                              "G_TABLE_CATALOG, G_TABLE_SCHEMA, G_TABLE_NAME)" ;
            public const int
                            ID_ESEQ = 92;
            public const string
                            ESEQ = "ESEQ" ;
            public const int
                            ID_ETYPE = 93;
            public const string
                            ETYPE = "ETYPE" ;
            public const int
                            ID_SEQ = 94;
            public const string
                            SEQ = "SEQ" ;

            /// <summary>
            /// DECODE('%s', 'hex')
            /// </summary>
            public const int
                            ID_DECODE_HEX = 95;
            public const string
                            DECODE_HEX = "DECODE('%s', 'hex')" ;

            /// <summary>
            /// SQLite BLOB value
            /// </summary>
            public const int
                            ID_BLOB_HEX = 96;
            public const string
                            BLOB_HEX = "BLOB(x'%s')" ;
            public const int
                            ID_COUNT = 97;
            public const int
                            ID_HIGH = 97;
            #endregion PUBLIC

        #region CONSTRUCTOR
            public SqlOgisCommands()
            {
            }
        #endregion CONSTRUCTOR
    }
}

namespace LorlaRel.RENNORIX {

    /// <summary>
    /// Encapsulation of DRAROVEL_LayerSqlOgisAdo type.
    /// </summary>
    public class Unit_GisLayerSqlOgisAdo
    {
        /// <summary>
        /// Register current layer.
        /// </summary>
        public static void SelfRegisterLayer( )
        {
            LorlaRel.RENNORIX.__Global.RegisterLayer(
                @"DK-TTKLS",
                @"SQL Layer Connector",
                DRAROVEL_LayerSqlOgisAdo.MetaClass.Instance,
                @".ttkls;.ttklayer",
                DRAROVEL_RegisteredLayerType.Vector,
                DRAROVEL_RegisteredFormatType.Server,
                15,
                true
            ) ;
        }

        #region CONSTRUCTOR
            /// <summary>
            /// Create an instance of DRAROVEL_LayerSqlOgisAdo .
            /// </summary>
            public Unit_GisLayerSqlOgisAdo(
            )
            {
            }
        #endregion CONSTRUCTOR
    }
}
