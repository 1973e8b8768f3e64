/*
 * Stores a vector layer in SQL tables: a master table with one row per layer (name, extent,
 * shape-type code, WKT), a geometry table of UID, bounding box, type code and blob, a features
 * table of UID plus attribute columns, and, on SQLite, an optional R-tree index table and a
 * trigger-filled log table. Every SQL text sits in a numbered command list built by
 * prepareCommandList and fetched through getCmd with the SQL_* indexes. Reading runs setUp,
 * cursorFirst, cursorNext, readShape. Writing runs macroTableAlter, then macroShapeUpdate per
 * shape between macroUpdateStart and macroUpdateEnd, then macroMasterUpdate. Derived classes
 * supply row and geometry access on table slots 0 (geometry) and 1 (features).
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Text;
    using System.Drawing;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using System.IO;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    /// Abstract SQL vector layer. It keeps the table layout, SQL texts, UID allocation and cursor
    /// logic, while derived classes implement the abstract sqlTable* and sqlQuery* members that
    /// move rows and geometry blobs through oGisDb. Table slot 0 is always used with TableGeometry
    /// and slot 1 with TableFeatures.
    /// </summary>
    public abstract class DRAROVEL_LayerSqlAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        /// <summary>
        /// Macro names a layer query may contain. cursorFirst replaces GIS_UID with the qualified
        /// UID column, then tests the expanded query for every name in this group. If any remains,
        /// the query cannot run on the server as written, so the cursor switches to fullSearch and
        /// checks each shape with isInScope.
        /// </summary>
        const string MACRO_GIS_UID = "GIS_UID" ;
        const string MACRO_GIS_SELECTED = "GIS_SELECTED" ;
        const string MACRO_GIS_HIDDEN = "GIS_HIDDEN" ;
        const string MACRO_GIS_AREA = "GIS_AREA" ;
        const string MACRO_GIS_LENGTH = "GIS_LENGTH" ;
        const string MACRO_GIS_COORD_Z = "GIS_COORD_Z" ;
        const string MACRO_GIS_COORD_M = "GIS_COORD_M" ;
        const string MACRO_GIS_NOW = "GIS_NOW" ;

        const string MACRO_GIS_MIN_X = "GIS_MIN_X" ;
        const string MACRO_GIS_MIN_Y = "GIS_MIN_Y" ;
        const string MACRO_GIS_MIN_Z = "GIS_MIN_Z" ;
        const string MACRO_GIS_MIN_M = "GIS_MIN_M" ;
        const string MACRO_GIS_MAX_X = "GIS_MAX_X" ;
        const string MACRO_GIS_MAX_Y = "GIS_MAX_Y" ;
        const string MACRO_GIS_MAX_Z = "GIS_MAX_Z" ;
        const string MACRO_GIS_MAX_M = "GIS_MAX_M" ;
        const string MACRO_GIS_CENTER_X = "GIS_CENTER_X" ;
        const string MACRO_GIS_CENTER_Y = "GIS_CENTER_Y" ;
        const string MACRO_GIS_CENTER_Z = "GIS_CENTER_Z" ;
        const string MACRO_GIS_CENTER_M = "GIS_CENTER_M" ;
        const string MACRO_GIS_CENTROID_X = "GIS_CENTROID_X" ;
        const string MACRO_GIS_CENTROID_Y = "GIS_CENTROID_Y" ;
        const string MACRO_GIS_NUM_PARTS = "GIS_NUM_PARTS" ;
        const string MACRO_GIS_NUM_POINTS = "GIS_NUM_POINTS" ;

        const string MACRO_GIS_AGGREGATED_COUNT = "GIS_AGGREGATED_COUNT" ;
        const string MACRO_GIS_AGGREGATED_VALUE = "GIS_AGGREGATED_VALUE" ;

        const string MACRO_GIS_SHAPE_TYPE = "GIS_SHAPE_TYPE" ;
        const string MACRO_GIS_VIEWER_SCALE = "GIS_VIEWER_SCALE" ;
        const string MACRO_GIS_VIEWER_LEVEL = "GIS_VIEWER_LEVEL" ;

        /// <summary>
        /// Passed to initializeCommandList before the slots are filled; it equals the highest SQL_*
        /// index used below, SQL_GET_LOGGING.
        /// </summary>
        const int SQL_COMMANDS_NO = 95 ;

        /// <summary>
        /// Kind of the SQL layer; the constructor sets Dynamic.
        /// </summary>
        protected internal DRAROVEL_SqlLayerType SQLLayerType ;

        /// <summary>
        /// Each SQL_* value is an index into FSQLCommands, and getCmd(SQL_X) returns the text
        /// prepareCommandList stored at that index. A constant and its slot must move together;
        /// renumbering one without the other makes every caller fetch the wrong statement.
        /// </summary>
        const int SQL_TABLE_MASTER        = 0  ;
        const int SQL_TABLE_GEOMETRY      = 1  ;
        const int SQL_TABLE_FEATURES      = 2  ;
        const int SQL_TABLE_DROP          = 3  ;

        const int SQL_INDEX_MASTER        = 4  ;
        const int SQL_INDEX_GEO_UID       = 5  ;
        const int SQL_INDEX_GEO_XMIN      = 6  ;
        const int SQL_INDEX_GEO_XMAX      = 7   ;
        const int SQL_INDEX_GEO_YMIN      = 8  ;
        const int SQL_INDEX_GEO_YMAX      = 9  ;

        /// <summary>
        /// Master-row commands come in pairs. The _EX forms leave out the SRTEXT column and are the
        /// fallbacks macroTableCreate and macroMasterUpdate try when the full form throws.
        /// </summary>
        const int SQL_INSERT_MASTER       = 10 ;
        const int SQL_INSERT_MASTER_EX    = 11 ;
        const int SQL_UPDATE_MASTER       = 12 ;
        const int SQL_UPDATE_MASTER_EX    = 13 ;
        const int SQL_SELECT_MASTER       = 14 ;
        const int SQL_SELECT_MASTER_EX    = 15 ;

        const int SQL_SELECT_TABLE        = 16 ;
        const int SQL_SELECT_WITH_FIELDS  = 17 ;
        const int SQL_SELECT_EX           = 18 ;

        /// <summary>
        /// Join queries used by the cursor. EX_2 fetches one UID (macroFetchRecord), EX_3 and EX_4
        /// add a bounding-box test, EX_5 and EX_6 have none, and EX_4 and EX_6 carry an extra WHERE
        /// clause built from the layer query.
        /// </summary>
        const int SQL_SELECT              = 19 ;
        const int SQL_SELECT_EX_2         = 20 ;
        const int SQL_SELECT_EX_3         = 21 ;
        const int SQL_SELECT_EX_4         = 22 ;
        const int SQL_SELECT_EX_5         = 23 ;
        const int SQL_SELECT_EX_6         = 24 ;
        const int SQL_SELECT_MAX_UID      = 25 ;
        const int SQL_MAX_UID             = 26 ;
        const int SQL_DELETE_UID          = 27 ;
        const int SQL_DELETE              = 28 ;
        const int SQL_UPDATE_GEO          = 29 ;
        const int SQL_UPDATE_EX           = 30 ;
        const int SQL_UPDATE_FEA          = 31 ;
        const int SQL_UPDATE              = 32 ;
        /// <summary>
        /// Column lists and matching parameter lists for inserts. The *_MARK slots hold the same
        /// names with a leading colon, so prepareAppendCommand can pair each column with a named
        /// parameter in the same order.
        /// </summary>
        const int SQL_INSERT_UID          = 33 ;
        const int SQL_INSERT_UID_MARK     = 34 ;
        const int SQL_INSERT_GEO          = 35 ;
        const int SQL_INSERT_GEO_MARK     = 36 ;
        const int SQL_INSERT              = 37 ;
        const int SQL_INSERT_EX           = 38 ;
        /// <summary>
        /// Oracle-only tail added to insert and update statements on the geometry table, so the
        /// blob column comes back as an output parameter.
        /// </summary>
        const int SQL_ORACLE_RETURN       = 39 ;


        /// <summary>
        /// ALTER TABLE texts, one per attribute type, that macroTableAlter runs to add, widen or
        /// drop a column in the features table.
        /// </summary>
        const int SQL_DROP_COLUMN         = 40 ;
        const int SQL_VARCHAR             = 41 ;
        const int SQL_CLOB                = 42 ;
        const int SQL_VARCHAR_LEN         = 43 ;
        const int SQL_DATE                = 44 ;
        const int SQL_LOGICAL             = 45 ;
        const int SQL_INTEGER             = 46 ;
        const int SQL_BIGINT              = 47 ;
        const int SQL_DOUBLE              = 48 ;
        const int SQL_UID_EQUAL           = 49 ;
        const int SQL_UID_BETWEEN         = 50 ;
        const int SQL_NAME_EQUAL          = 51 ;

        /// <summary>
        /// These two slots hold only a placeholder. macroTableAlter, macroMaxNameLength,
        /// ImportLayerEx and MergeLayerEx parse them with StrToInt and fall back to 16 for names
        /// and 1998 for text when parsing fails.
        /// </summary>
        const int SQL_MAX_NAMELENGTH      = 52 ;
        const int SQL_MAX_TEXTLENGTH      = 53 ;

        /// <summary>
        /// Slots that hold just one column-name placeholder. getCmd(SQL_DYNAMIC_XMIN), for example,
        /// yields the dialect name of the XMIN column, which the code uses as a field name, a
        /// parameter name and a piece of generated SQL.
        /// </summary>
        const int SQL_DYNAMIC_LAYERNAME   = 54 ;
        const int SQL_DYNAMIC_NAME        = 55 ;
        const int SQL_DYNAMIC_XMIN        = 56 ;
        const int SQL_DYNAMIC_XMAX        = 57 ;
        const int SQL_DYNAMIC_YMIN        = 58 ;
        const int SQL_DYNAMIC_YMAX        = 59 ;
        const int SQL_DYNAMIC_SHAPETYPE   = 60 ;
        const int SQL_DYNAMIC_SRTEXT      = 61 ;
        const int SQL_DYNAMIC_UID         = 62 ;
        const int SQL_DYNAMIC_GEOMETRY    = 63 ;
        const int SQL_DYNAMIC_GEOMETRY_SP = 64 ;
        /// <summary>
        /// Hex-literal blob forms; getCmdGEOMETRY_CAST picks the first on PostgreSQL and the second
        /// on every other engine.
        /// </summary>
        const int SQL_CONVERT_BLOB_PG     = 65 ;
        const int SQL_CONVERT_BLOB_JDBC   = 66 ;

        /// <summary>
        /// Name=value template for the geometry columns, used by prepareParamsCommand.
        /// </summary>
        const int SQL_UID_FIELDS          = 67 ;

        /// <summary>
        /// Suffixes that, after the layer name and an underscore, make the geometry, features,
        /// index and log table names (see fget_TableGeometry and its siblings).
        /// </summary>
        const int SQL_STRUCT_GEOMETRY     = 68 ;
        const int SQL_STRUCT_FEATURES     = 69 ;

        const int SQL_INDEX_TABLE         = 70 ;
        const int SQL_LOG_TABLE           = 71 ;

        /// <summary>
        /// Catalog query and result column name used by prepareColumnsNames to list the real
        /// columns of a table.
        /// </summary>
        const int SQL_DESCRIBE_TABLE       = 72 ;
        const int SQL_DESCRIBE_TABLE_FIELD = 73 ;

        const int SQL_SELECT_COMPONENTS    = 74 ;

        /// <summary>
        /// R-tree support, on SQLite only. SELECT_RTREE checks sqlite_master for the index table,
        /// the EX4 and EX8 queries filter by a sub-select on it, and CREATE_RTREE and INSERT_RTREE
        /// build and fill it.
        /// </summary>
        const int SQL_SELECT_RTREE         = 75 ;
        const int SQL_SELECT_RTREE_EX4     = 76 ;
        const int SQL_SELECT_RTREE_EX8     = 77 ;

        const int SQL_CREATE_RTREE         = 78 ;
        const int SQL_INSERT_RTREE         = 79 ;

        /// <summary>
        /// Triggers that keep the R-tree table in step with the geometry table on delete, insert
        /// and update.
        /// </summary>
        const int SQL_TRIGGER_DELETE       = 80 ;
        const int SQL_TRIGGER_INSERT_1     = 81 ;
        const int SQL_TRIGGER_INSERT_2     = 82 ;
        const int SQL_TRIGGER_UPDATE       = 83 ;

        /// <summary>
        /// Change-log support, on SQLite only: the per-layer log table and its unique index, the
        /// shared log master table, rows that switch logging on or off, the triggers that write log
        /// rows, and the summary query read by GetLogs.
        /// </summary>
        const int SQL_LOGGING_CREATE_TABLE   = 84 ;
        const int SQL_LOGGING_CREATE_INDEX   = 85 ;

        const int SQL_LOGGING_CREATE_MASTER = 86 ;
        const int SQL_LOGGING_CREATE_IDX_MASTER = 87 ;

        const int SQL_LOGGING_DELETE_LOGS    = 88 ;
        const int SQL_LOGGING_INSERT_LOGS    = 89 ;
        const int SQL_LOGGING_UPDATE_LOGS    = 90 ;

        const int SQL_TRIGGER_UPDATE_LOG     = 91 ;
        const int SQL_TRIGGER_UPDATE_LOG_PG  = 92 ;
        const int SQL_TRIGGER_INSERT_LOG     = 93 ;
        const int SQL_TRIGGER_DELETE_LOG     = 94 ;

        const int SQL_GET_LOGGING            = 95 ;

        /// <summary>
        /// Per-cursor state, indexed by the number cursorOpen returns. cursorOpen grows the array
        /// and cursorClose trims unused slots from its end. RevertShapes and SaveData index slots 0
        /// and 1 directly, so those two must exist when they run.
        /// </summary>
        protected internal T_cursorSql_LayerSql[] cursorSql;
        /// <summary>
        /// Set to -1 by macroUpdateStart. During an import macroShapeUpdate takes the next UID from
        /// it, so within one update batch consecutive imported shapes get consecutive UIDs without
        /// querying the table each time.
        /// </summary>
        protected internal long                  lastUid;        // keeps track of last sequence
        /// <summary>
        /// UID counter for single-user mode. The constructor sets it to -1, meaning "not loaded
        /// yet"; GetLastUid then loads it once from the table and GetNewUid increments it.
        /// </summary>
        protected internal long                  lastNewUid;     // keeps track of last new sequence
        /// <summary>
        /// Catalog, schema and bare table name split out of FCurrTable by parseConfigLayerName,
        /// which runs only on PostgreSQL. prepareColumnsNames uses strSchema in its catalog query.
        /// </summary>
        protected internal string                strCatalog;
        protected internal string                strSchema;
        protected internal string                strName;
        /// <summary>
        /// Cached comma-separated list of the table's real column names, filled by
        /// prepareColumnsNames. prepareAppendCmd and prepareUpdateCmd clear it first so the list is
        /// read again for the table they were given.
        /// </summary>
        protected internal string                columnsNames;
        protected internal int                   fixGEOUID;
        /// <summary>
        /// Set in setUp when the SQLite R-tree table exists; cursorFirst then uses the R-tree
        /// queries for extent searches instead of plain bounding-box comparisons.
        /// </summary>
        protected internal bool                  hasRtree;
        /// <summary>
        /// False from the constructor. When true, and the engine is not PostgreSQL,
        /// macroShapeUpdate writes only the attribute fields the shape reports as modified instead
        /// of every flagged field.
        /// </summary>
        protected internal bool                  canSkipField;
        /// <summary>
        /// Layer shape type decoded in setUp from the master row. cursorFirst leaves out the
        /// smart-size filter when it is Point or Unknown.
        /// </summary>
        protected internal DRAROVEL_ShapeType        layerstp;
        /// <summary>
        /// True only on SQLite when the "Logging" parameter reads TRUE in any letter case; it gates
        /// every log-table and log-trigger step.
        /// </summary>
        protected internal bool                  hasLogging;
        /// <summary>
        /// True when the "Style" parameter is non-empty; the parameter value is then passed on to
        /// WriteStyleEx by macroMasterStyleUpdate.
        /// </summary>
        protected internal bool                  hasStyle;
        /// <summary>
        /// True when the "MobileVersion" parameter reads TRUE. On SQLite it stops the R-tree table
        /// from being created, dropped, filled or detected.
        /// </summary>
        protected internal bool                  mobileVersion;
        /// <summary>
        /// Select list for feature columns, taken from the "SelectColumns" parameter and "*" when
        /// that is empty; Eqmk turns it into the list the join queries use.
        /// </summary>
        protected internal string                FSelectColumns;

        /// <summary>
        /// Starts a new row in table slot _id. The callers here then set columns with
        /// macroTableSetField and finish with sqlTablePost.
        /// </summary>
        protected internal abstract void sqlTableAppend(
            int _id,
            string _table
        ) ;

        /// <summary>
        /// Opens the existing row whose _uidCol equals _uidVal in slot _id for writing, as the
        /// counterpart of sqlTableAppend for updates.
        /// </summary>
        protected internal abstract void sqlTableOpenWrite(
            int _id,
            string _table,
            string _uidCol,
            long _uidVal
        ) ;

        /// <summary>
        /// Writes the geometry blob of _shp into column _name of slot _id. macroShapeUpdate calls
        /// it for every shape except 2D points, whose coordinates live in the bounding-box columns
        /// alone.
        /// </summary>
        protected internal abstract void sqlTableSetGeometry(
            int _id,
            string _name,
            DRAROVEL_Shape _shp
        ) ;

        /// <summary>
        /// Builds the non-point (or non-XY) shape for the current row of _cursor. readShape passes
        /// cursorSql[_cursor].currShape to getEdited right after this call, so the override has to
        /// leave the shape it built in that field.
        /// </summary>
        protected internal abstract void sqlQueryGetGeometry(
            long _uid,
            DRAROVEL_ShapeType _shapetype,
            int _cursor,
            DRAROVEL_DimensionType _dim
        ) ;

        /// <summary>
        /// Returns the UID of the current row in _cursor as a variant; callers convert it with
        /// VarToInt64.
        /// </summary>
        protected internal abstract object sqlQueryGetGEOUID(
            int _cursor
        ) ;

        /// <summary>
        /// Writes the row prepared in slot _id since the last sqlTableAppend or sqlTableOpenWrite.
        /// </summary>
        protected internal abstract void sqlTablePost(
            int _id
        ) ;

        /// <summary>
        /// Gives the result-set column name under which the UID can be read on _cursor;
        /// getFieldInternal uses it when the requested name is the UID column.
        /// </summary>
        protected internal abstract string sqlQueryNameGEOUID(
            int _cursor
        ) ;

        /// <summary>
        /// Lets typed variables go through FreeObject, which takes an object reference. The value
        /// FreeObject leaves behind is written back to the caller's variable after the call.
        /// </summary>
        private static void freeObject<T>( ref T _obj ) where T : class
        {
            object obj = _obj ;
            FreeObject( ref obj ) ;
            _obj = ( T )obj ;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in the command
        /// texts; "a'b" becomes "a''b". Null comes back as null, and Format then receives a null
        /// argument.
        /// </summary>
        private static string escapeLiteral( string _value )
        {
            if ( _value == null )
                return null ;
            return _value.Replace( "'", "''" ) ;
        }

        /// <summary>
        /// The master table name comes from the command list alone and, unlike the names below,
        /// does not depend on Table, so all layers in a database share one master table.
        /// </summary>
        protected internal string fget_TableMaster() {
            return getCmd( SQL_DYNAMIC_LAYERNAME ) ;
        }

        /// <summary>
        /// Per-layer table names are Table, an underscore and a suffix from the command list; Table
        /// "roads" gives "roads_" followed by the expanded geometry suffix. They are worked out
        /// again on every call, so a change of Table renames them all.
        /// </summary>
        protected internal string fget_TableGeometry() {
            return Table + "_" + getCmd( SQL_STRUCT_GEOMETRY  ) ;
        }

        protected internal string fget_TableFeatures() {
            return Table + "_" + getCmd( SQL_STRUCT_FEATURES  ) ;
        }

        protected internal string fget_TableIndex() {
            return Table + "_" + getCmd( SQL_INDEX_TABLE  ) ;
        }

        protected internal string fget_TableLog() {
            return Table + "_" + getCmd( SQL_LOG_TABLE  ) ;
        }

        /// <summary>
        /// An explicit view name wins; otherwise reads go to the features table itself.
        /// ImportLayerEx and MergeLayerEx set ViewFeatures to "" while writing and put the old
        /// value back at the end.
        /// </summary>
        protected internal override string fget_ViewFeatures()
        {
            if ( !IsStringEmpty( FViewFeatures ) )
                return FViewFeatures ;

            return TableFeatures ;
        }

        /// <summary>
        /// Builds the select list for the features side of the join queries. "*" is returned
        /// unchanged; any other list gets the UID column in front, so "name,kind" becomes
        /// "&lt;uid&gt;,name,kind" and every cursor row carries the UID that readShape and
        /// macroFetchRecord read.
        /// </summary>
        internal string Eqmk()
        {
            if ( FSelectColumns == "*" )
                return FSelectColumns ;

            return Format( "%s,%s", new object[] {
                getCmd( SQL_DYNAMIC_UID ),
                FSelectColumns
            }
           );
        }

        /// <summary>
        /// Turns the current row of _cursor into the cursor's current shape. It reads UID and type
        /// code, decodes the code into shape type and dimension, builds 2D points from the
        /// bounding-box columns, hands every other case to sqlQueryGetGeometry, and finally passes
        /// the result through getEdited.
        /// </summary>
        protected internal void readShape(
            int _cursor
        )
        {
            long             uid ;
            DRAROVEL_ShapeType   type ;
            int              ts ;
            DRAROVEL_Point       p ;
            DRAROVEL_DimensionType dim;

            // Both locals are passed by ref to checkShapeType, and C# requires ref arguments to be
            // definitely assigned, so they are given default values first.
            type = new DRAROVEL_ShapeType() ;

            uid = VarToInt64( sqlQueryGetGEOUID( _cursor ) ) ;
            ts  = VarToInt32( oGisDb.sqlQueryGetSHAPETYPE( getCmdSHAPETYPE(), _cursor ) ) ;
            dim = new DRAROVEL_DimensionType() ;
            // Splits the stored code into type and dimension; 1002 gives Point and XYZ (see
            // checkShapeType).
            checkShapeType( ts, ref type, ref dim ) ;

            // The shortcut is decided by the layer's DefaultDimension, not the decoded dim. It
            // matches macroShapeUpdate, which skips the blob for points written with XY dimension,
            // so for such rows XMIN and YMIN are the point itself.
            if ( ( type == DRAROVEL_ShapeType.Point ) && ( DefaultDimension == DRAROVEL_DimensionType.XY ) ) {
                p.X = VarToDouble( oGisDb.sqlQueryGetXMIN( getCmdXMIN(), _cursor ) ) ;
                p.Y = VarToDouble( oGisDb.sqlQueryGetYMIN( getCmdYMIN(), _cursor ) ) ;

                // The cursor keeps one point object. The old one is freed and a new one built with
                // this layer and the row's UID and dimension, then filled with one part and one
                // point between Lock and Unlock.
                freeObject( ref cursorSql[_cursor].currPoint ) ;
                cursorSql[_cursor].currPoint = new DRAROVEL_ShapePoint( null, null, false, uid, this, dim ) ;
                cursorSql[_cursor].currPoint.Lock( DRAROVEL_Lock.Internal ) ;
                cursorSql[_cursor].currPoint.Reset() ;
                cursorSql[_cursor].currPoint.AddPart() ;
                cursorSql[_cursor].currPoint.AddPoint( p ) ;
                cursorSql[_cursor].currPoint.Unlock() ;
                cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
            }
            else {
                // For any shape that is not a 2D point the geometry blob has to be decoded, which
                // only the derived class knows how to do.
                sqlQueryGetGeometry( uid, type, _cursor, dim ) ;
            }
            // getEdited is given the shape just read and its result replaces it, whichever branch
            // built the shape.
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape ) ;
        }

        /// <summary>
        /// Fills the command slots in index order, except that slot 30 is set after slot 39; only
        /// the index matters. Tokens written as &lt;#NAME#&gt; are dialect placeholders.
        /// macroConnect calls this again on PostgreSQL after changing the dialect entries for UID,
        /// GEOMETRY and SHAPETYPE.
        /// </summary>
        protected internal override void prepareCommandList() {
            initializeCommandList( SQL_COMMANDS_NO ) ;

            // Master table, one row per layer: name, extent, type code and coordinate-system WKT.
            // Slot 4 puts a unique index on the name, which makes a second insert for the same
            // layer fail; macroTableCreate catches that and updates instead.
            FSQLCommands[  0 ] = "CREATE TABLE <#ttkGISLayerSQL#> ( <#NAME#> <#VARCHAR#>(64),"
                                  + "<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,"
                                  + "<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,"
                                  + "<#SHAPETYPE#> <#SMALLINT#>, <#SRTEXT#> <#VARCHAR(2048)#>)" ;

            // Geometry table keyed by UID. The four box columns are NOT NULL, so every write must
            // set them; macroUidReserve writes the no-world extent for a placeholder row for that
            // reason.
            FSQLCommands[  1 ] = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"
                                  + "<#XMIN#> <#DOUBLE#> NOT NULL, <#XMAX#> <#DOUBLE#> NOT NULL,"
                                  + "<#YMIN#> <#DOUBLE#> NOT NULL, <#YMAX#> <#DOUBLE#> NOT NULL,"
                                  + "<#SHAPETYPE#> <#SMALLINT#>,<#GEOMETRY#> <#BLOB#>)" ;

            // The features table starts with only the UID; macroTableAlter adds the attribute
            // columns afterwards.
            FSQLCommands[  2 ] = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>)" ;
            FSQLCommands[  3 ] = "DROP TABLE <#IF_EXISTS#> %s" ;

            FSQLCommands[  4 ] = "CREATE UNIQUE INDEX <#ttkGISLayerSQL#><#_IDX_#><#NAME#> ON <#ttkGISLayerSQL#> (<#NAME#>)" ;
            // The index names are the table name plus suffixes, so the geometry and features
            // tables get distinct UID index names from the same template.
            FSQLCommands[  5 ] = "CREATE UNIQUE <#DESC_IB#> INDEX %s<#_IDX_#><#UID#> ON %s (<#UID#> <#DESC#>)" ;
            FSQLCommands[  6 ] = "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)" ;
            FSQLCommands[  7 ] = "CREATE INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#>)" ;
            FSQLCommands[  8 ] = "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)" ;
            FSQLCommands[  9 ] = "CREATE INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#>)" ;

            // Values in order: name, XMIN, XMAX, YMIN, YMAX, type code, WKT. Name and WKT sit
            // inside quotes, so callers pass them through escapeLiteral.
            FSQLCommands[ 10 ] = "INSERT INTO <#ttkGISLayerSQL#> VALUES('%s',%s,%s,%s,%s,%d,'%s')" ;
            FSQLCommands[ 11 ] = "INSERT INTO <#ttkGISLayerSQL#> (<#NAME#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>) VALUES('%s',%s,%s,%s,%s,%d)"         ;
            // Same values as the insert, but the name moves to the WHERE clause; the _EX form in
            // slot 13 leaves out SRTEXT.
            FSQLCommands[ 12 ] = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,"
                                 + "      <#YMAX#>=%s,<#SHAPETYPE#>=%d, <#SRTEXT#>='%s' WHERE <#NAME#>='%s'" ;
            FSQLCommands[ 13 ] = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,"
                                 + "      <#YMAX#>=%s,<#SHAPETYPE#>=%d WHERE <#NAME#>='%s'"         ;
            // Slot 14 reads one layer's master row (setUp); slot 15 lists every layer's name and
            // type code (GetAvailableLayers).
            FSQLCommands[ 14 ] =
                "SELECT * FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'" ;
            FSQLCommands[ 15 ] =
                "SELECT <#NAME#>, <#SHAPETYPE#> FROM <#ttkGISLayerSQL#>" ;
            FSQLCommands[ 16 ] =
                "SELECT * FROM %s" ;
            FSQLCommands[ 17 ] =
                "SELECT %s FROM %s" ;
            FSQLCommands[ 18 ] =
                 "SELECT %s FROM %s WHERE %s" ;
            FSQLCommands[ 19 ] =
                 "SELECT %s FROM %s WHERE %s" ;
            // Slot 20 joins the features view and the geometry table on one UID; the first %s is
            // the Eqmk list, the next two are the view and geometry table names.
            FSQLCommands[ 20 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE (<#GEO#>.<#UID#>=%d) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"  ;
            // Bounding-box overlap: a row is kept when XMAX > xmin, XMIN < xmax, YMAX > ymin and
            // YMIN < ymax. For a search box 0..10 a shape spanning 8..12 passes, while one
            // spanning 10..12 fails because XMIN < 10 is false. The bare %s takes an optional "
            // AND clause" from qqmZ.
            FSQLCommands[ 21 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE   <#XMAX#>>%s AND <#XMIN#><%s AND  "
                 + "<#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"  ;
            FSQLCommands[ 22 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE  (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND     "
                 + "<#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)" ;
            // Slot 23 has no spatial test. Its first %s is filled with qqmZ("", clause, " AND "),
            // so an empty clause leaves only the UID join.
            FSQLCommands[ 23 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE %s    (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)" ;
            // Slot 24 puts the layer query in parentheses, and the next %s receives " AND clause"
            // or nothing.
            FSQLCommands[ 24 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE (%s) %s AND  (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"  ;
            // Slot 25 reads the largest UID under the alias that slot 26 names; macroUidLast reads
            // the value back by that alias.
            FSQLCommands[ 25 ] =
                 "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s" ;
            FSQLCommands[ 26 ] =
                 "<#MAX_UID#>" ;
            FSQLCommands[ 27 ] =
                "DELETE FROM %S WHERE <#UID#>=%d" ;
            FSQLCommands[ 28 ] =
                "DELETE FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'" ;
            // SET list for updating a geometry row with named parameters; slot 31 wraps it with
            // the table, the key column and an optional Oracle returning tail.
            FSQLCommands[ 29 ] =
                 "<#XMIN#>=:<#XMIN#>,<#XMAX#>=:<#XMAX#>,<#YMIN#>=:<#YMIN#>,<#YMAX#>=:<#YMAX#>," +
                 "<#SHAPETYPE#>=:<#SHAPETYPE#>,<#GEOMETRY#>=<#:GEOMETRY#> " ;
            FSQLCommands[ 31 ] =
                 "UPDATE %s SET %s WHERE %s=:%s %s" ;
            FSQLCommands[ 32 ] =
                 "UPDATE %s SET %s WHERE %s" ;
            // Slots 33 to 36 are matching column and parameter lists; the parameter list has the
            // same entries prefixed with a colon.
            FSQLCommands[ 33 ] =
                 "<#UID#>" ;
            FSQLCommands[ 34 ] =
                 ":<#UID#>" ;
            FSQLCommands[ 35 ] =
                 "<#UID#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>,<#GEOMETRY#>" ;
            FSQLCommands[ 36 ] =
                 ":<#UID#>,:<#XMIN#>,:<#XMAX#>,:<#YMIN#>,:<#YMAX#>,:<#SHAPETYPE#>,<#:GEOMETRY#>" ;
            FSQLCommands[ 37 ] =
                 "INSERT INTO %s ( %s ) VALUES ( %s )" ;
            FSQLCommands[ 38 ] =
                 "INSERT INTO %s ( %s ) VALUES ( %s ) %s" ;
            FSQLCommands[ 39 ] =
                 "returning <#GEOMETRY#> into :<#GEOMETRY#>" ;
            // Slot 30 is the literal-value update used by prepareUpdateCommandEx: table, SET list,
            // key column, key value.
            FSQLCommands[ 30 ] =
                 "UPDATE %s SET %s WHERE %s=%s" ;
            // Column commands for macroTableAlter. Text columns become VARCHAR of the given width,
            // or CLOB above the text-length limit, and slot 43 widens an existing VARCHAR.
            FSQLCommands[ 40 ] =
                 "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;
            FSQLCommands[ 41 ] =
                 "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)" ;
            FSQLCommands[ 42 ] =
                 "ALTER TABLE %s ADD %s <#CLOB#>" ;
            FSQLCommands[ 43 ] =
                 "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;
            FSQLCommands[ 44 ] =
                 "ALTER TABLE %s ADD %s <#DATE#>" ;
            FSQLCommands[ 45 ] =
                 "ALTER TABLE %s ADD %s <#LOGICAL#>" ;
            FSQLCommands[ 46 ] =
                 "ALTER TABLE %s ADD %s <#INTEGER#>" ;
            FSQLCommands[ 47 ] =
                 "ALTER TABLE %s ADD %s <#BIGINT#>" ;
            FSQLCommands[ 48 ] =
                 "ALTER TABLE %s ADD %s <#DOUBLE#>" ;
            // Filter fragments. Slot 49 is "column=value" (prepareFilterUid), slot 50 an inclusive
            // range on one column (GetShape), slot 51 a name match.
            FSQLCommands[ 49 ] =
                 "%s=%d" ;
            FSQLCommands[ 50 ] =
                 "(%s>=%d) and (%s<=%d)" ;
            FSQLCommands[ 51 ] =
                 "<#NAME#>='%s'" ;
            FSQLCommands[ 52 ] =
                 "<#MAX_NAMELENGTH#>" ;
            FSQLCommands[ 53 ] =
                 "<#MAX_TEXTLENGTH#>" ;
            FSQLCommands[ 54 ] =
                 "<#ttkGISLayerSQL#>" ;
            FSQLCommands[ 55 ] =
                 "<#NAME#>" ;
            FSQLCommands[ 56 ] =
                 "<#XMIN#>" ;

            FSQLCommands[ 57 ] =
                 "<#XMAX#>" ;

            FSQLCommands[ 58 ] =
                 "<#YMIN#>" ;

            FSQLCommands[ 59 ] =
                 "<#YMAX#>" ;

            FSQLCommands[ 60 ] =
                 "<#SHAPETYPE#>" ;
            FSQLCommands[ 61 ] =
                 "<#SRTEXT#>" ;
            FSQLCommands[ 62 ] =
                 "<#UID#>" ;
            FSQLCommands[ 63 ] =
                 "<#GEOMETRY#>" ;
            FSQLCommands[ 64 ] =
                 "<#:GEOMETRY#>" ;

            // Hex blob literals; the %s receives the blob as a hex string, and getCmdGEOMETRY_CAST
            // chooses which form applies.
            FSQLCommands[ 65 ] =
                 "DECODE('%s', 'hex')" ;

            FSQLCommands[ 66 ] =
                 "BLOB(x'%s')" ;

            // Name=value template for the geometry columns; prepareParamsCommand assigns it to the
            // list's Text for the geometry table, while for the features table it adds entries one
            // by one.
            FSQLCommands[ 67 ] =
                 "<#UID#>=#13#10<#XMIN#>=#13#10<#XMAX#>="+
                 "#13#10<#YMIN#>=#13#10<#YMAX#>=#13#10" +
                 "<#SHAPETYPE#>=#13#10<#GEOMETRY#>=#13#10" ;

            FSQLCommands[ 68 ] =
                 "<#GEO#>" ;
            FSQLCommands[ 69 ] =
                 "<#FEA#>" ;
            FSQLCommands[ 70 ] =
                 "<#IDX#>" ;
            FSQLCommands[ 71 ] =
                 "<#LOG#>" ;
            // Lists a table's columns in ordinal order and leaves out the column matching the
            // <#WKB#> placeholder. prepareColumnsNames fills it with the escaped schema and the
            // lowercased table name.
            FSQLCommands[ 72 ] =
                 "SELECT column_name FROM information_schema.columns WHERE table_schema='%s' and table_name='%s' AND column_name NOT LIKE '<#WKB#>' ORDER BY ordinal_position" ;
            FSQLCommands[ 73 ] =
                 "<#COLUMN_NAME#>" ;
            // Current database and schema, read by parseConfigLayerName when the layer name gives
            // no catalog.
            FSQLCommands[ 74 ] =
                 "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>" ;

            // Existence test for the R-tree table; any returned row means it exists.
            FSQLCommands[ 75 ] =
                 "select * from sqlite_master where type='table' and name='%s'" ;
            // R-tree search: the box test runs on the index table inside the sub-select and only
            // matching UIDs are joined. Slot 77 adds the layer query in parentheses before it.
            FSQLCommands[ 76 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  "
                 + "<#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) "
                 + "AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)" ;
            FSQLCommands[ 77 ] =
                 "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> "
                 + "WHERE (%s) AND <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  "
                 + "<#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) "
                 + "AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)" ;
            // SQLite R-tree virtual table on UID and the four box columns; created only on SQLite
            // when mobileVersion is off.
            FSQLCommands[ 78 ] =
                 "CREATE VIRTUAL TABLE %s USING rtree( <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> )" ;
            // Copies every existing box into the index. INSERT OR IGNORE skips UIDs already
            // present, so running it again on a filled index does not fail.
            FSQLCommands[ 79 ] =
                 "INSERT OR IGNORE INTO %s (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>) "
                 + "SELECT <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> FROM %s" ;
            // Removes the index entry when a geometry row is deleted.
            FSQLCommands[ 80 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tad_%s\" AFTER DELETE ON \"%s\" FOR EACH ROW "
                 + "BEGIN  DELETE FROM \"%s\" WHERE <#UID#> = OLD.\"<#UID#>\"; END " ;
            // Insert triggers split on box order. tai1 fires when both XMIN > XMAX and YMIN > YMAX
            // and stores XMIN and YMIN as both ends; tai2 fires when both ranges are ordered and
            // stores them as given.
            FSQLCommands[ 81 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tai1_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW"
                 + " WHEN  (NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\") BEGIN"
                 + "   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   "
                 + "VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMIN#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMIN#>\");END " ;
            FSQLCommands[ 82 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tai2_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW"
                 + " WHEN  (NEW.\"<#XMIN#>\" <= NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" <= NEW.\"<#YMAX#>\") BEGIN"
                 + "   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   "
                 + "VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMAX#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMAX#>\");END " ;
            // Update trigger copies the new box into the index, raising a max that is below its
            // min; new XMIN 5 with XMAX 3 is stored as 5..5.
            FSQLCommands[ 83 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tau_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW"
                 + " BEGIN   UPDATE \"%s\" SET \"<#XMIN#>\" = NEW.\"<#XMIN#>\", \"<#XMAX#>\" = CASE WHEN NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\" THEN NEW.\"<#XMIN#>\" ELSE NEW.\"<#XMAX#>\" END, "
                 + "\"<#YMIN#>\" = NEW.\"<#YMIN#>\", \"<#YMAX#>\" = CASE WHEN NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\" THEN NEW.\"<#YMIN#>\" ELSE NEW.\"<#YMAX#>\" END"
                 + " WHERE \"<#UID#>\" = NEW.\"<#UID#>\"; END " ;
            // Log table: one row per action and shape. Slot 85's unique index on (ACTION_TYPE,
            // SHAPE_UID) makes the triggers' INSERT OR IGNORE keep a single row per pair, and
            // STATUS starts at 0.
            FSQLCommands[ 84 ] =
                 "CREATE TABLE %s ( ID INTEGER PRIMARY KEY ASC AUTOINCREMENT NOT NULL, " +
                 " ACTION_TYPE CHAR(1), " +
                 " ACTION_DATE DATETIME, " +
                 " SHAPE_UID <#INTEGER#>, " +
                 " STATUS <#INTEGER#> DEFAULT (0) )" ;
            FSQLCommands[ 85 ] =
                 "CREATE UNIQUE INDEX %s<#_IDX_#> ON %s (ACTION_TYPE,SHAPE_UID)" ;
            // Shared log master table: one row per layer name with an ENABLED flag that every log
            // trigger checks in its WHEN clause.
            FSQLCommands[ 86 ] =
                 "CREATE TABLE <#ttkGISLayerLOG#> ( " +
                 " <#NAME#> <#VARCHAR#>(64) PRIMARY KEY NOT NULL UNIQUE," +
                 " ENABLED BOOLEAN DEFAULT (1) )" ;
            FSQLCommands[ 87 ] =
                 "CREATE UNIQUE INDEX <#ttkGISLayerLOG#><#_IDX_#><#NAME#> ON <#ttkGISLayerLOG#> (<#NAME#>)" ;
            FSQLCommands[ 88 ] =
                "DELETE FROM <#ttkGISLayerLOG#> WHERE <#NAME#>='%s'" ;
            FSQLCommands[ 89 ] =
                 "INSERT INTO <#ttkGISLayerLOG#> VALUES('%s','%s')" ;
            FSQLCommands[ 90 ] =
                 "UPDATE <#ttkGISLayerLOG#> SET ENABLED=%s WHERE <#NAME#>='%s'" ;
            // Update log trigger for the geometry table. It inserts a 'U' row; if that row already
            // exists the insert is ignored, changes() then returns 0, and the following UPDATE
            // refreshes the stored date instead.
            FSQLCommands[ 91 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" "
                 + "FOR EACH ROW "
                 + "WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') "
                 + "BEGIN  INSERT OR IGNORE INTO %s( "
                 + "ACTION_TYPE, "
                 + "ACTION_DATE, "
                 + "SHAPE_UID "
                 + ") "
                 + " VALUES( "
                 + "'U', "
                 + "datetime('now'), "
                 + "NEW.UID "
                 + " ); "
                 + "  UPDATE %s SET ACTION_DATE=datetime('now') WHERE "
                 + " changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; "
                 + "end ;" ;
           // Same body as slot 91; macroTableCreate installs it on the features table, so the
           // trigger name differs through the table name.
           FSQLCommands[ 92 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" "
                 + "FOR EACH ROW "
                 + "WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') "
                 + "BEGIN  INSERT OR IGNORE INTO %s( "
                 + "ACTION_TYPE, "
                 + "ACTION_DATE, "
                 + "SHAPE_UID "
                 + ") "
                 + " VALUES( "
                 + "'U', "
                 + "datetime('now'), "
                 + "NEW.UID "
                 + "); "
                 + "  UPDATE %s SET ACTION_DATE=datetime('now') WHERE "
                 + " changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; "
                 + "end ; " ;
          // Insert trigger writes an 'I' row for the new UID; the unique index keeps only the
          // first such row per shape.
          FSQLCommands[ 93 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tai_log_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW "
                 + "WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') "
                 + "BEGIN  INSERT OR IGNORE INTO %s( "
                 + "ACTION_TYPE, "
                 + "ACTION_DATE, "
                 + "SHAPE_UID "
                 + ") "
                 + " VALUES( "
                 + "'I', "
                 + "datetime('now'), "
                 + "NEW.uid "
                 + "); "
                 + "end ;"                                             ;
          // Runs BEFORE DELETE and takes the UID from OLD, the only row image a delete has.
          FSQLCommands[ 94 ] =
                 "CREATE TRIGGER IF NOT EXISTS \"tbd_log_%s\" BEFORE DELETE ON \"%s\" FOR EACH ROW "
                 + "WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') "
                 + "BEGIN  INSERT OR IGNORE INTO %s( "
                 + "ACTION_TYPE, "
                 + "ACTION_DATE, "
                 + "SHAPE_UID "
                 + ") "
                 + " VALUES( "
                 + "'D', "
                 + "datetime('now'), "
                 + "OLD.UID "
                 + "); "
                 + "end ; " ;
          // One summary row per shape. The CASE maps each action to 'T' or 'F', and MAX keeps 'T'
          // if any row matched because 'T' sorts after 'F'. A shape with 'I' and 'U' rows gives
          // INSERTED T, UPDATED T, DELETED F.
          FSQLCommands[ 95 ] =
                 "SELECT "
                 + "SHAPE_UID, "
                 + "MAX(CASE(ACTION_TYPE) WHEN 'I' THEN 'T' ELSE 'F' END) AS INSERTED, "
                 + "MAX(CASE(ACTION_TYPE) WHEN 'U' THEN 'T' ELSE 'F' END) AS UPDATED, "
                 + "MAX(CASE(ACTION_TYPE) WHEN 'D' THEN 'T' ELSE 'F' END) AS DELETED, "
                 + "MAX(ACTION_DATE) AS DATE_ACTION, "
                 + "MAX(STATUS) as STATUS "
                 + "FROM %s GROUP BY SHAPE_UID"                        ;
            finalizeCommandList() ;
        }

        /// <summary>
        /// Id 0 gives the bare UID column for single-table statements. Id 1 qualifies it with the
        /// features alias, needed inside the joins where both tables have a UID column. Any other
        /// id gives null.
        /// </summary>
        protected internal string getCmdGEOUID(
            int _id
        )
        {
            switch (_id)  {
                case 0: return getCmd( SQL_DYNAMIC_UID ) ;
                case 1: return getCmd( SQL_STRUCT_FEATURES ) + "." + getCmd( SQL_DYNAMIC_UID ) ;
            }
            return null ;
        }

        protected internal string getCmdSHAPETYPE()
        {
            return getCmd( SQL_DYNAMIC_SHAPETYPE ) ;
        }

        protected internal string getCmdXMIN()
        {
            return getCmd( SQL_DYNAMIC_XMIN );
        }

        protected internal string getCmdYMIN()
        {
            return getCmd( SQL_DYNAMIC_YMIN );
        }

        protected internal string getCmdGEOMETRY()
        {
            return getCmd( SQL_DYNAMIC_GEOMETRY ) ;
        }

        /// <summary>
        /// Picks the hex-literal blob form: the PostgreSQL one, or the generic blob literal for
        /// every other engine.
        /// </summary>
        protected internal string getCmdGEOMETRY_CAST()
        {
            if ( oGisDb.IsPostgreSql )
                return getCmd( SQL_CONVERT_BLOB_PG ) ;
            else
                return getCmd( SQL_CONVERT_BLOB_JDBC ) ;
        }

        /// <summary>
        /// Encodes type and dimension into the stored code: type 2..7, plus 1000 for XYZ, 2000 for
        /// XYM, 3000 for XYZM. Polygon with XYZ gives 5 + 1000 = 1005; an unlisted type gives 0
        /// plus the dimension part, and XY adds nothing. checkShapeType reverses it.
        /// </summary>
        protected internal int setShapeType(
             DRAROVEL_ShapeType _type    ,
             DRAROVEL_DimensionType _dim
        )
        {
            int result ;

            switch( _type ) {
                case DRAROVEL_ShapeType.Point      : result = 2 ; break ;
                case DRAROVEL_ShapeType.MultiPoint : result = 3 ; break ;
                case DRAROVEL_ShapeType.Arc        : result = 4 ; break ;
                case DRAROVEL_ShapeType.Polygon    : result = 5 ; break ;
                case DRAROVEL_ShapeType.Complex    : result = 6 ; break ;
                case DRAROVEL_ShapeType.MultiPatch : result = 7 ; break ;
                default                        : result = 0 ; break ;
            }

            switch( _dim ) {
                case DRAROVEL_DimensionType.XYZ      : result += 1000 ; break ;
                case DRAROVEL_DimensionType.XYM      : result += 2000 ; break ;
                case DRAROVEL_DimensionType.XYZM     : result += 3000 ; break ;
            }

            return result ;
        }

        /// <summary>
        /// Reverses setShapeType: the thousands give the dimension and the remainder the type. 1005
        /// gives 1 for XYZ and 5 for Polygon. 0, the code macroUidReserve writes, gives XY and
        /// Unknown, and so does any code whose parts are outside the listed values.
        /// </summary>
        protected internal void checkShapeType(
            int _val            ,
            ref DRAROVEL_ShapeType _type,
            ref DRAROVEL_DimensionType _dim
        )
        {
            switch ( _val / 1000 )
            {
                case 1 : _dim = DRAROVEL_DimensionType.XYZ;  break;
                case 2 : _dim = DRAROVEL_DimensionType.XYM;  break;
                case 3 : _dim = DRAROVEL_DimensionType.XYZM; break;
                default : _dim = DRAROVEL_DimensionType.XY;  break;
            }
            _val = _val % 1000;
            switch ( _val )
            {
                case 2 : _type = DRAROVEL_ShapeType.Point;      break;
                case 3 : _type = DRAROVEL_ShapeType.MultiPoint; break;
                case 4 : _type = DRAROVEL_ShapeType.Arc;        break;
                case 5 : _type = DRAROVEL_ShapeType.Polygon;    break;
                case 6 : _type = DRAROVEL_ShapeType.Complex;    break;
                case 7 : _type = DRAROVEL_ShapeType.MultiPatch; break;
                default : _type = DRAROVEL_ShapeType.Unknown;    break;
            }
        }

        /// <summary>
        /// Fills _params with "name=" entries: the fixed geometry columns for the geometry table,
        /// otherwise the UID followed by each field whose Flags has bit 1 set. Any name other than
        /// TableGeometry, compared as a string, takes the features branch.
        /// </summary>
        protected internal void prepareParamsCommand(
            string     _table  ,
            TStrings   _params
        )
        {
            _params.Clear();

            if (_table == TableGeometry) {
                _params.Text = getCmd( SQL_UID_FIELDS );
            }
            else {
                _params.Add( getCmd( SQL_DYNAMIC_UID ) + "=" );
                for (int i = 0; i < Fields.Count; i++) {
                    if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                        continue ;
                    _params.Add( FieldInfo( i ).ExportName + "=" );
                }
            }
        }



        /// <summary>
        /// Returns two statements joined by ";": a SELECT of all real columns (with WHERE when
        /// _filter is given) and an INSERT with numbered parameters. For columns a,b the second
        /// part is "INSERT INTO t ( a,b ) VALUES ( p1,p2 )", where p1 and p2 come from
        /// safeParam("1") and safeParam("2"). An empty _table returns "".
        /// </summary>
        protected internal string prepareAppendCmd(
            string _table ,
            string _filter
        )
        {
            int cnt,i ;
            string buffer ;
            DRAROVEL_Tokenizer oTok = default( DRAROVEL_Tokenizer ) ;
            string result = "";
            if ( IsStringEmpty( _table ) )
                return result ;

            // Clearing the cache makes the first prepareColumnsNames call query the catalog for
            // this table; the later calls in this method reuse that result.
            columnsNames = "";

            if ( !IsStringEmpty( _filter ) ) {
                result = Format( getCmd( SQL_SELECT ),
                                   new object[] {
                      prepareColumnsNames(_table),
                      _table,
                      _filter
                }
                );
            }
            else {
                result = Format( getCmd( SQL_SELECT_WITH_FIELDS ),
                                    new object[] {
                      prepareColumnsNames(_table),
                      _table
                }
                );
            }

            try {
                oTok = new DRAROVEL_Tokenizer() ;
                // The column list is split on commas only to count the columns, which sets how
                // many numbered parameters the VALUES list gets.
                oTok.Execute( prepareColumnsNames(_table), new char[] { ',' } ) ;
                cnt = oTok.Result.Count ;

                buffer = "";
                for (i = 0; i <= cnt - 1; i++) {
                    buffer += oGisDb.safeParam( IntToStr( i + 1 ) );
                    if (i < cnt - 1)
                        buffer += ",";
                }
            }
            finally {
                freeObject( ref oTok ) ;
            }

            result = result + ";" + Format(getCmd(SQL_INSERT), new object[] {
                    _table,
                    prepareColumnsNames(_table),
                    buffer
            }
            );

            return result;
        }


        /// <summary>
        /// Like prepareAppendCmd, but the second statement is an UPDATE whose SET list pairs each
        /// column with its numbered parameter, for example "a=p1,b=p2", and whose WHERE clause is
        /// _filter.
        /// </summary>
        protected internal string prepareUpdateCmd(
            string _table ,
            string _filter
        )
        {
            int cnt, i ;
            string buffer ;
            DRAROVEL_Tokenizer oTok = default( DRAROVEL_Tokenizer ) ;
            string result = "";
            if ( IsStringEmpty( _table ) )
                return result ;

            columnsNames = "";
            if ( !IsStringEmpty( _filter ) ) {
                result = Format( getCmd( SQL_SELECT ),
                                   new object[] {
                      prepareColumnsNames(_table),
                      _table,
                      _filter
                }
                );
            }
            else {
                result = Format( getCmd( SQL_SELECT_WITH_FIELDS ),
                                    new object[] {
                      prepareColumnsNames(_table),
                      _table
                }
                );
            }

            try {
                oTok = new DRAROVEL_Tokenizer() ;
                oTok.Execute( prepareColumnsNames(_table), new char[] { ',' } ) ;
                cnt = oTok.Result.Count ;

                buffer = "";
                for (i = 0; i <= cnt - 1; i++) {
                    if ( !IsStringEmpty( buffer ) )
                        buffer += "," ;
                    // A comma goes in before every entry except the first, since buffer is empty
                    // only then.
                    buffer = buffer + safeName( oTok.Result[ i ] ) + "=" + safeParam( IntToStr( i + 1 ) );
                }
            }
            finally {
                freeObject( ref oTok ) ;
            }
            result = result + ";" + Format(getCmd(SQL_UPDATE ), new object[] {
                    _table,
                    buffer,
                    _filter
            }
            );

            return result;
        }

        /// <summary>
        /// Builds an INSERT with colon-style named parameters. The geometry table uses the fixed
        /// lists from slots 35 and 36, plus the returning tail on Oracle. The features table lists
        /// UID and each field whose Flags has bit 1 set, with the column name through safeName and
        /// the parameter name as ExportName.
        /// </summary>
        protected internal string prepareAppendCommand(
            string _table
        )
        {
            int i ;
            StringBuilder sbTemp, sbColumns ;
            string result = null ;

            sbTemp    = new StringBuilder();
            sbColumns = new StringBuilder();

            try {
                if ( _table == TableGeometry ) {
                    sbColumns.Append( getCmd( SQL_INSERT_GEO ) ) ;
                    sbTemp.Append(getCmd(SQL_INSERT_GEO_MARK));
                    if ( oGisDb.IsOracle )
                        result = getCmd( SQL_ORACLE_RETURN ) ;
                    else
                        result = "";
                }
                else {
                    sbColumns.Append( getCmd( SQL_INSERT_UID ) ) ;
                    sbTemp.Append( getCmd( SQL_INSERT_UID_MARK ) ) ;
                    for (i = 0; i < Fields.Count; i++) {
                        if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                            continue ;
                        sbColumns.Append(',');
                        sbColumns.Append(safeName( FieldInfo( i ).ExportName ));
                        sbTemp.Append(",:");
                        sbTemp.Append(FieldInfo(i).ExportName);
                    }
                }

                // The fourth %s of SQL_INSERT_EX is the tail: the Oracle returning clause, or ""
                // when none applies.
                return Format(getCmd(SQL_INSERT_EX ), new object[] {
                  _table,
                  sbColumns.ToString(),
                  sbTemp.ToString(),
                  result
             }
             );
            }
            finally {
                freeObject( ref sbTemp ) ;
                freeObject( ref sbColumns ) ;
            }
        }

        /// <summary>
        /// Same INSERT as prepareAppendCommand, but every parameter name goes through safeParam. On
        /// Oracle without JDBC the geometry value is the placeholder from slot 64, and the blob is
        /// then returned into its own parameter.
        /// </summary>
        protected internal string prepareAppendParams(
            string _table
        )
        {
            int i ;
            StringBuilder sbTemp =  new StringBuilder();
            StringBuilder sbColumns =  new StringBuilder();

            try {
            string result;
            if ( _table == TableGeometry ) {
                    sbColumns.Append( getCmd( SQL_INSERT_GEO ) ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_UID ) ) ) ;
                    sbTemp.Append( ',' ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_XMIN ) ) ) ;
                    sbTemp.Append( ',' ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_XMAX ) ) ) ;
                    sbTemp.Append( ',' ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_YMIN ) ) ) ;
                    sbTemp.Append( ',' ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_YMAX ) ) ) ;
                    sbTemp.Append( ',' ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_SHAPETYPE ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    // The returning tail is built here with safeParam, not taken from slot 39, so
                    // its parameter name matches the names used in the VALUES list.
                    if ( oGisDb.IsOracle && !oGisDb.IsJDBC) {
                        sbTemp.Append   (    getCmd(SQL_DYNAMIC_GEOMETRY_SP)) ;
                        result = Format( "returning %s into %s",
                                     new object [] {
                                        getCmd( SQL_DYNAMIC_GEOMETRY ),
                                        safeParam( getCmd( SQL_DYNAMIC_GEOMETRY ))
                                    }
                                    ) ;

                    }
                    else {
                        sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_GEOMETRY  ))) ;
                        result = "";
                    }
                }
                else {
                    sbColumns.Append( getCmd( SQL_INSERT_UID  ) ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_UID ) ) ) ;
                    for (i = 0; i < Fields.Count; i++) {
                        if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                            continue ;
                        sbColumns.Append(',');
                        sbColumns.Append(safeName( FieldInfo( i ).ExportName ));
                        sbTemp.Append(',');
                        sbTemp.Append(safeParam(FieldInfo(i).ExportName));

                    }
                    result = "";
                }

                return Format(getCmd(SQL_INSERT_EX ), new object[] {
                  _table,
                  sbColumns.ToString(),
                  sbTemp.ToString(),
                  result
             }
             );
            }
            finally {
                freeObject( ref sbTemp ) ;
                freeObject( ref sbColumns ) ;
            }
        }

        /// <summary>
        /// Declares the parameters that prepareAppendParams refers to, in the same order: slot 0
        /// for the geometry table, slot 1 for features. Integers get size 8, floats 20 and the blob
        /// -1.
        /// </summary>
        protected internal void macroAppendParams(
            string _table
        )
        {
            if ( _table == TableGeometry) {
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_UID    ) ) , DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown,  8 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_XMIN  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_XMAX  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_YMIN  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_YMAX  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_SHAPETYPE ) ) , DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown,  8 ) ;


                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_GEOMETRY ) ) , DRAROVEL_DataType.Blob   , DRAROVEL_SubDataType.Unknown, -1 ) ;
            }
            else {
                oGisDb.sqlTableCreateParam( 1, safeParam( getCmd( SQL_DYNAMIC_UID    ) ) , DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown,  8 ) ;

                for (var i = 0 ; i <= Fields.Count - 1 ; i++) {
                    if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                        continue ;

                    string fieldName = safeParam( FieldInfo( i ).ExportName ) ;
                    int width = FieldInfo( i ).Width ;

                    DRAROVEL_DataType fieldType ;
                    switch ( FieldInfo( i ).FieldType )
                    {
                        case DRAROVEL_FieldType.String :
                            fieldType = DRAROVEL_DataType.String ;
                            break ;
                        case DRAROVEL_FieldType.Number :
                            // A Number field with no decimals is Integer up to width 9 and
                            // LargeInt from width 10; with decimals it becomes Float.
                            // macroTableAlter picks INTEGER, BIGINT or DOUBLE columns by the same
                            // test on Width.
                            if ( FieldInfo( i ).NewDecimal == 0 )
                            {
                                if ( FieldInfo( i ).Width <= 9 )
                                    fieldType = DRAROVEL_DataType.Integer ;
                                else
                                    fieldType = DRAROVEL_DataType.LargeInt ;
                            }
                            else
                                fieldType = DRAROVEL_DataType.Float ;
                            break;
                        case DRAROVEL_FieldType.Float :
                            fieldType = DRAROVEL_DataType.Float ;
                            break ;
                        case DRAROVEL_FieldType.Boolean :
                            fieldType = DRAROVEL_DataType.Boolean ;
                            break ;
                        case DRAROVEL_FieldType.Date :
                            fieldType = DRAROVEL_DataType.DateTime ;
                            break ;
                        default :
                            fieldType = DRAROVEL_DataType.String ;
                            break ;
                    }

                    oGisDb.sqlTableCreateParam( 1, fieldName, fieldType, DRAROVEL_SubDataType.Unknown, width ) ;
                }
            }
        }

        /// <summary>
        /// Builds an INSERT from a name=value list whose values are already SQL text and are copied
        /// verbatim; ["UID=5","NAME='x'"] gives "INSERT INTO t ( UID,NAME ) VALUES ( 5,'x' )", with
        /// names passed through safeName.
        /// </summary>
        protected internal string prepareAppendCommandEx(
            string     _table  ,
            TStrings   _params
        )
        {
            int i ;
            StringBuilder sbTemp ;
            StringBuilder sbColumns = new StringBuilder();
            sbTemp    = new StringBuilder();
            try {
                for (i = 0; i <= _params.Count - 1; i++) {
                    sbColumns.Append( safeName( _params.get_Names( i ) ) );
                    if (i < _params.Count - 1)
                        sbColumns.Append(',');

                    sbTemp.Append( _params.get_Values( _params.get_Names( i ) ) );
                    if (i < _params.Count - 1)
                        sbTemp.Append(',');
                }

                return Format( getCmd( SQL_INSERT), new object[] {
                      _table,
                      sbColumns.ToString(),
                      sbTemp.ToString()
                }
                );
            }
            finally {
                freeObject( ref sbTemp ) ;
                freeObject( ref sbColumns ) ;
            }
        }

        /// <summary>
        /// Builds an UPDATE with colon parameters. The geometry table gets the fixed SET list from
        /// slot 29 and the Oracle tail; the features table gets "f=:f" for each flagged field.
        /// _column fills both the key column and its parameter, giving "WHERE uid=:uid".
        /// </summary>
        protected internal string prepareUpdateCommand(
            string _table  ,
            string _column
        )
        {
            int i ;

            StringBuilder sbTemp =  new StringBuilder();

            try {
                string result;
                if ( _table == TableGeometry ) {
                    sbTemp.Append( getCmd( SQL_UPDATE_GEO ) ) ;
                    if ( oGisDb.IsOracle )
                        result = getCmd( SQL_ORACLE_RETURN ) ;
                    else
                        result = "";
                }
                else {
                    for (i = 0; i < Fields.Count; i++) {
                        if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                            continue ;
                        if ( sbTemp.Length > 0 )
                            sbTemp.Append(',');
                        sbTemp.Append( FieldInfo( i ).ExportName );
                        sbTemp.Append("=:");
                        sbTemp.Append( FieldInfo( i ).ExportName );
                    }
                    result = "";
                }

                return Format( getCmd( SQL_UPDATE_FEA ),
                                  new object[] { _table,
                                                sbTemp.ToString(),
                                                _column,
                                                _column,
                                                result
                 }
                 );
            }
            finally {
                freeObject( ref sbTemp ) ;
            }
        }


        /// <summary>
        /// Same UPDATE as prepareUpdateCommand with safeParam names; on Oracle without JDBC the
        /// geometry is set to the slot 64 placeholder and returned into its own parameter.
        /// </summary>
        protected internal string prepareUpdateParams(
            string _table  , string _column
        )
        {
            int i ;
            StringBuilder sbTemp =  new StringBuilder();

            try {
                string result;
                if ( _table == TableGeometry ) {
                    sbTemp.Append( getCmd( SQL_DYNAMIC_XMIN ) + "=" ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_XMIN ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    sbTemp.Append( getCmd( SQL_DYNAMIC_XMAX ) + "=" ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_XMAX ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    sbTemp.Append( getCmd( SQL_DYNAMIC_YMIN ) + "=" ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_YMIN ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    sbTemp.Append( getCmd( SQL_DYNAMIC_YMAX ) + "=" ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_YMAX ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    sbTemp.Append( getCmd( SQL_DYNAMIC_SHAPETYPE ) + "=" ) ;
                    sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_SHAPETYPE ) ) ) ;
                    sbTemp.Append( ',' ) ;

                    sbTemp.Append( getCmd( SQL_DYNAMIC_GEOMETRY ) + "=" ) ;

                    if ( oGisDb.IsOracle && !oGisDb.IsJDBC) {
                        sbTemp.Append   (    getCmd(SQL_DYNAMIC_GEOMETRY_SP)) ;
                        result = Format( "returning %s into %s",
                                         new object [] {
                                            getCmd( SQL_DYNAMIC_GEOMETRY ),
                                            safeParam( getCmd( SQL_DYNAMIC_GEOMETRY ))
                                        }
                                       );
                    }
                    else {
                        sbTemp.Append( safeParam( getCmd( SQL_DYNAMIC_GEOMETRY  ))) ;
                        result = "";
                    }
                }
                else {
                    for (i = 0; i < Fields.Count; i++) {
                        if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                            continue ;
                        if ( sbTemp.Length > 0 )
                            sbTemp.Append(',');
                        sbTemp.Append( safeName( FieldInfo( i ).ExportName ) );
                        sbTemp.Append( '=' );
                        sbTemp.Append( safeParam(FieldInfo(i).ExportName ));
                    }
                    result = "";
                }

                // This statement is formatted inline rather than taken from the command list, so
                // the key parameter in "WHERE col=<param>" also goes through safeParam.
                return Format( "UPDATE %s SET %s WHERE %s=%s %s",
                                    new object[] { _table,
                                                   sbTemp.ToString(),
                                                   _column,
                                                   safeParam(_column),
                                                   result
                 }
                 );
            }
            finally {
                freeObject( ref sbTemp ) ;
            }
        }

        /// <summary>
        /// Declares the parameters for prepareUpdateParams. In both branches the UID parameter is
        /// declared last, matching its place after the SET list in that statement.
        /// </summary>
        protected internal void macroUpdateParams(
           string _table
       )
        {
            if ( _table == TableGeometry) {
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_XMIN  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_XMAX  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_YMIN  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_YMAX  ) ) , DRAROVEL_DataType.Float  , DRAROVEL_SubDataType.Unknown,  20 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_SHAPETYPE  ) ) , DRAROVEL_DataType.Integer  , DRAROVEL_SubDataType.Unknown,  8 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_GEOMETRY ) ) , DRAROVEL_DataType.Blob   , DRAROVEL_SubDataType.Unknown, -1 ) ;
                oGisDb.sqlTableCreateParam( 0, safeParam( getCmd( SQL_DYNAMIC_UID    ) ) , DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown,  8 ) ;
            }
            else {
                for (var i = 0 ; i <= Fields.Count - 1 ; i++) {
                    if ( ( FieldInfo( i ).Flags & 1 ) == 0 )
                        continue ;
                    string fieldName = safeParam( FieldInfo( i ).ExportName ) ;
                    int width = FieldInfo( i ).Width ;

                    DRAROVEL_DataType fieldType ;
                    switch ( FieldInfo( i ).FieldType )
                    {
                        case DRAROVEL_FieldType.String :
                            fieldType = DRAROVEL_DataType.String ;
                            break ;
                        case DRAROVEL_FieldType.Number :
                            if ( FieldInfo( i ).NewDecimal == 0 )
                            {
                                if ( FieldInfo( i ).Width <= 9 )
                                    fieldType = DRAROVEL_DataType.Integer ;
                                else
                                    fieldType = DRAROVEL_DataType.LargeInt ;
                            }
                            else
                                fieldType = DRAROVEL_DataType.Float ;
                            break;
                        case DRAROVEL_FieldType.Float :
                            fieldType = DRAROVEL_DataType.Float ;
                            break ;
                        case DRAROVEL_FieldType.Boolean :
                            fieldType = DRAROVEL_DataType.Boolean ;
                            break ;
                        case DRAROVEL_FieldType.Date :
                            fieldType = DRAROVEL_DataType.DateTime ;
                            break ;
                        default :
                            fieldType = DRAROVEL_DataType.String ;
                            break ;
                    }

                    oGisDb.sqlTableCreateParam( 1, fieldName, fieldType, DRAROVEL_SubDataType.Unknown, width ) ;
                }
                oGisDb.sqlTableCreateParam( 1, safeParam( getCmd( SQL_DYNAMIC_UID    ) ) , DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown,  8 ) ;
            }
        }

        /// <summary>
        /// Builds "UPDATE t SET a=v,... WHERE &lt;uid&gt;=&lt;value&gt;" from a name=value list of
        /// SQL literals. Entries whose field info exists and has FileFormat set, as macroAddField
        /// marks the UID field, are left out of SET. The key value is read from the list under the
        /// UID column name, so params UID=7, NAME='x' gives SET NAME='x' WHERE uid=7.
        /// </summary>
        protected internal string prepareUpdateCommandEx(
            string     _table  ,
            TStrings   _params
        )
        {
            int i ;
            string result = "";
            DRAROVEL_FieldInfo fi ;

            for (i = 0; i <= _params.Count - 1; i++) {
                fi = FieldInfo( FindField( _params.get_Names( i ) ) );
                if ((fi != null) && fi.FileFormat )
                    continue;

                if ( !IsStringEmpty( result ) )
                    result += ",";

                result = result + safeName( _params.get_Names( i ) ) + "=" + _params.get_Values( _params.get_Names( i ) ) ;
            }

            string buf = Format( getCmd( SQL_UPDATE_EX ),
                              new object[] {
                   _table,
                   result,
                   getCmdGEOUID( 0 ),
                   _params.get_Values(getCmdGEOUID(0))
             }
             );

            return buf;
        }

        /// <summary>
        /// With a filter, selects the Eqmk list from _table under that WHERE clause; without one,
        /// selects every column of _table.
        /// </summary>
        protected internal string prepareSelectCommand(
            string _table ,
            string _filter
        )
        {
            string result;
            if ( !IsStringEmpty( _filter ) ) {
                result = Format( getCmd( SQL_SELECT_EX),
                              new object[] {
                       Eqmk(),
                       _table,
                       _filter
                 }
                 );
            }
            else {
                    result = Format( getCmd( SQL_SELECT_TABLE),
                                   new object[] { _table}
                 );
            }

            return result;
        }

        /// <summary>
        /// Gives "&lt;uid column&gt;=&lt;value&gt;"; uid 42 yields "uid=42" when the UID
        /// placeholder expands to uid.
        /// </summary>
        protected internal string prepareFilterUid(
            long _uid
            )
        {
            return Format( getCmd( SQL_UID_EQUAL ), new object[] { getCmdGEOUID( 0 ), _uid } );
        }

        /// <summary>
        /// Returns the cached list when set, whatever _table is. Otherwise it reads the table's
        /// columns from information_schema, joins them with commas and caches the result. A failed
        /// read, or a table with no columns, leaves just the UID column, so callers always get at
        /// least one name.
        /// </summary>
        protected internal string prepareColumnsNames(
            string _table
        )
        {
            if ( IsStringEmpty( columnsNames ) ) {
                // The catalog lookup uses strSchema, which only parseConfigLayerName fills, and
                // the table name in lower case.
                oGisDb.sqlQueryOpen( Format( getCmd( SQL_DESCRIBE_TABLE ), new object[] { escapeLiteral( strSchema ), escapeLiteral( LowerCase( _table ) ) } ), 0 );
                try
                {
                    columnsNames = "";
                    try
                    {
                        while ( !oGisDb.sqlQueryEof( 0 ) )
                        {
                            columnsNames += safeName( VarToString( oGisDb.sqlQueryGetField( getCmd( SQL_DESCRIBE_TABLE_FIELD ), 0 ) ) );
                            oGisDb.sqlQueryMoveNext( 0 );
                            // A comma is added only while more rows follow, so the list never ends
                            // with one.
                            if ( !oGisDb.sqlQueryEof( 0 ) && !IsStringEmpty( columnsNames ) )
                                columnsNames += ",";
                        }
                    }
                    catch ( Exception )
                    {
                        columnsNames = safeName( getCmd( SQL_DYNAMIC_UID ) );
                    }
                }
                finally
                {
                    // Runs whether or not the loop threw, so the query on slot 0 is always closed
                    // and the list is never left empty.
                    if ( IsStringEmpty( columnsNames ) )
                        columnsNames = safeName( getCmd( SQL_DYNAMIC_UID ) );
                    oGisDb.sqlQueryClose( 0 ) ;
                }
            }
            return columnsNames;
        }

        /// <summary>
        /// Signature used as the field-event callback by macroQueryStructure; it adds a saved,
        /// non-binary field.
        /// </summary>
        protected internal void macroAddField(            // as DRAROVEL_LayerAddFieldEvent
            string _uidname,
            string _name,
            DRAROVEL_FieldType _type,
            int _width,
            int _decimal
        )
        {
            macroAddField( _uidname, _name, _type, _width, _decimal, true, 0 ) ;
        }

        protected internal void macroAddField(
            string _uidname,
            string _name,
            DRAROVEL_FieldType _type,
            int _width,
            int _decimal,
            bool _saved
        )
        {
            macroAddField( _uidname, _name, _type, _width, _decimal, _saved, 0 ) ;
        }

        /// <summary>
        /// Adds the field. If CompareText reports its name equal to _uidname, the field just added,
        /// the last one in Fields, is marked FileFormat, ReadOnly, Hidden and IsUID. FileFormat
        /// keeps it out of prepareUpdateCommandEx's SET list and makes macroTableSetField write it
        /// under its raw name.
        /// </summary>
        protected internal void macroAddField(
            string _uidname,
            string _name,
            DRAROVEL_FieldType _type,
            int _width,
            int _decimal,
            bool _saved,
            int _binary
        )
        {
            AddFieldInternal(_name, _type, _width, _decimal, _saved, _binary);
            if (CompareText(_name, _uidname) == 0) {
                if (Fields.Count > 0) {
                    var fi = FieldInfo(this.Fields.Count - 1);
                    fi.FileFormat = true;
                    fi.ReadOnly = true;
                    fi.Hidden = true;
                    fi.IsUID = true;
                }
            }
        }

        /// <summary>
        /// Reads the layer options from FSQLParameters, then connects. On PostgreSQL it also splits
        /// the layer name, maps UID, GEOMETRY and SHAPETYPE to lower case in the dialect list and
        /// rebuilds the command list. Any failure is rethrown as EGIS_Exception with the table, or
        /// the path through GetSafeSQLPath, and the original message.
        /// </summary>
        protected internal override void macroConnect()
        {
            initializeConnect( true ) ;

            // Logging is read only on SQLite; on other engines it is forced off, because the log
            // triggers are SQLite syntax.
            if ( oGisDb.IsSqlite ) {
                hasLogging = UpperCase( FSQLParameters.get_Values( "Logging" ) ) == "TRUE";
            }
            else
                hasLogging = false;

            hasStyle = !IsStringEmpty( FSQLParameters.get_Values( "Style" ) );

            mobileVersion = UpperCase( FSQLParameters.get_Values( "MobileVersion" ) ) == "TRUE";
            FSelectColumns  = ParamString(FSQLParameters.get_Values("SelectColumns"), "*") ;
            try {
                oGisDb.sqlConnect( oGisDb.sqlBaseFolder(this), FSQLParameters );

            // Command texts are rebuilt after the dialect entries change, so later getCmd calls
            // return the new column names.
            if ( oGisDb.IsPostgreSql ) {
                    parseConfigLayerName() ;
                    updateDialectList( "UID", "uid" ) ;
                    updateDialectList( "GEOMETRY", "geometry" ) ;
                    updateDialectList( "SHAPETYPE", "shapetype" ) ;
                    prepareCommandList() ;
                }
            }
            catch( Exception e ) {
                if ( IsStringEmpty( Path ) ) {
                    throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                                              Format( "%s; %s", new object[] { Table, e.Message } ),
                                              0
                          );
                }
                else {
                    throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                                              Format( "%s; %s", new object[] { GetSafeSQLPath( Path ), e.Message } ),
                                              0
                          );
                }
            }

        }

        /// <summary>
        /// Closes query slots 0 and 1, both table slots, then the connection. Cursors above 1 are
        /// opened and closed on oGisDb only through cursorOpen and cursorClose.
        /// </summary>
        protected internal override void macroDisconnect()
        {
            for ( int i = 0 ; i <= 1 ; i++ ) {
                oGisDb.sqlQueryClose(i );
            }

            oGisDb.sqlTableClose(0 ) ;
            oGisDb.sqlTableClose(1 ) ;

            oGisDb.sqlDisconnect() ;
        }

        /// <summary>
        /// Resetting lastUid makes the first imported shape of the batch take its UID from
        /// macroUidNew rather than from a previous batch's counter.
        /// </summary>
        protected internal override void macroUpdateStart()
        {
            lastUid = -1 ;
            oGisDb.sqlTransactGlobalUpdateStart() ;
        }

        /// <summary>
        /// The table slots are closed before the commit, so pending row handles are released before
        /// the transaction ends.
        /// </summary>
        protected internal override void macroUpdateEnd()
        {
            oGisDb.sqlTableClose(0 ) ;
            oGisDb.sqlTableClose(1 ) ;

            oGisDb.sqlTransactGlobalUpdateCommit() ;
        }

        /// <summary>
        /// On SQLite with mobileVersion off, and only when the index table exists, copies every box
        /// into it and installs the four sync triggers. Failures of the copy and of the triggers
        /// are swallowed separately; the restructure transaction is committed in every case.
        /// </summary>
        protected internal override void macroBuildRtree()
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart() ;

            try {
                // The existence query on slot 0 is closed in both branches before anything runs,
                // so slot 0 is free for later statements.
                if ( oGisDb.IsSqlite && ! mobileVersion ) {
                    oGisDb.sqlQueryOpen( Format( getCmd( SQL_SELECT_RTREE ), new object[] { TableIndex } ), 0 ) ;
                    if ( !oGisDb.sqlQueryEof(0 ) ) {
                        oGisDb.sqlQueryClose(0 ) ;

                        try {
                            oGisDb.sqlExec( Format( getCmd( SQL_INSERT_RTREE), new object[] { TableIndex, TableGeometry }) ) ;
                        }
                        catch( Exception ) {
                        }

                        try {
                            oGisDb.sqlExec( Format( getCmd( SQL_TRIGGER_DELETE), new object[] { TableGeometry, TableGeometry, TableIndex })) ;
                            oGisDb.sqlExec( Format( getCmd( SQL_TRIGGER_INSERT_1), new object[] { TableGeometry, TableGeometry, TableIndex })) ;
                            oGisDb.sqlExec( Format( getCmd( SQL_TRIGGER_INSERT_2), new object[] { TableGeometry, TableGeometry, TableIndex })) ;
                            oGisDb.sqlExec( Format( getCmd( SQL_TRIGGER_UPDATE), new object[] { TableGeometry, TableGeometry, TableIndex })) ;
                        }
                        catch( Exception ) {
                        }
                    }
                    else
                        oGisDb.sqlQueryClose(0 ) ;
                }
            }
            finally {
                oGisDb.sqlTransactRestructCommit() ;
            }
        }

        /// <summary>
        /// Creates the master table and its unique name index. If the table already exists the
        /// error propagates, and Build swallows it.
        /// </summary>
        protected internal virtual void macroMasterCreate()
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart() ;

            try {
                oGisDb.sqlExec( getCmd( SQL_TABLE_MASTER ) ) ;
                oGisDb.sqlExec( getCmd( SQL_INDEX_MASTER ) ) ;
            }
            finally {
                oGisDb.sqlTransactRestructCommit() ;
            }
        }

        /// <summary>
        /// Creates the log master table and index when logging is on. The return in the catch still
        /// runs the finally, so the restructure transaction is committed on failure as well.
        /// </summary>
        protected internal virtual void macroMasterLogCreate()
        {
            if (this.IsReadOnly)
                return ;

            if (hasLogging) {
                oGisDb.sqlTransactRestructStart() ;

                try {
                    oGisDb.sqlExec(getCmd(SQL_LOGGING_CREATE_MASTER) ) ;
                    oGisDb.sqlExec(getCmd(SQL_LOGGING_CREATE_IDX_MASTER) ) ;
                }
                catch(Exception ) {
                    return;
                }
                finally {
                    oGisDb.sqlTransactRestructCommit() ;
                }
            }
        }

        /// <summary>
        /// Creates the style table only when a Style parameter was given.
        /// </summary>
        protected internal virtual void macroMasterStyleCreate()
        {
            if ( hasStyle ) {
                CreateStyleTable();
            }
        }

        /// <summary>
        /// Sets ENABLED to 1 in the log master row for this layer. The triggers test that column in
        /// their WHEN clause, so the value turns their logging on or off. Errors are ignored.
        /// </summary>
        protected internal virtual void macroEnableLogging()
        {
            if (hasLogging) {
                try {
                    oGisDb.sqlExec( Format( getCmd(SQL_LOGGING_UPDATE_LOGS),
                                    new object[]{ '1', escapeLiteral( Table ) }
                     )) ;
                }
                catch(Exception ) {
                }
            }
        }

        protected internal virtual void macroDisableLogging()
        {
            if (hasLogging) {
                try {
                    oGisDb.sqlExec( Format( getCmd(SQL_LOGGING_UPDATE_LOGS),
                                    new object[]{ '0', escapeLiteral( Table ) }
                     )) ;
                }
                catch(Exception ) {
                }
            }
        }

        /// <summary>
        /// Rewrites the layer's master row with a new extent, type code and WKT. Query slot 0 and
        /// both table slots are closed first. If the full update throws, it retries without SRTEXT;
        /// an error on that retry propagates.
        /// </summary>
        protected internal override void macroMasterUpdate(
            DRAROVEL_Extent        _extent    ,
            DRAROVEL_ShapeType     _type      ,
            String             _name      ,
            DRAROVEL_DimensionType _dim
        )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlQueryClose(0 ) ;
            oGisDb.sqlTableClose(0 ) ;
            oGisDb.sqlTableClose(1 ) ;

            // Example: Arc with XYM gives 4 + 2000 = 2004.
            int t = setShapeType(_type, _dim) ;

            try {
                oGisDb.sqlExec( Format( getCmd( SQL_UPDATE_MASTER), new object[] {
                                                                 DotFloatToStr(_extent.XMin ),
                                                                 DotFloatToStr(_extent.XMax ),
                                                                 DotFloatToStr(_extent.YMin ),
                                                                 DotFloatToStr(_extent.YMax ),
                                                                 t,
                                                                 escapeLiteral( CS.FullWKT ),
                                                                 escapeLiteral( Table )
                      })) ;
            }
            catch( Exception ) {
                    oGisDb.sqlExec( Format( getCmd( SQL_UPDATE_MASTER_EX), new object[] {
                                                                 DotFloatToStr(_extent.XMin ),
                                                                 DotFloatToStr(_extent.XMax ),
                                                                 DotFloatToStr(_extent.YMin ),
                                                                 DotFloatToStr(_extent.YMax ),
                                                                 t,
                                                                 escapeLiteral( Table )
                      })) ;
            }
        }

        protected internal void macroMasterStyleUpdate(
                DRAROVEL_LayerVector _layer
        )
        {
            if ( hasStyle ) {
                WriteStyleEx( FSQLParameters.get_Values( "Style" ), _layer  );
            }
        }

        /// <summary>
        /// Creates the geometry and features tables with their indexes, the optional R-tree, the
        /// master row and, with logging on, the log table, log master row and triggers, all inside
        /// one restructure transaction that is committed even on error. Failures of the UID
        /// indexes, R-tree and logging steps are swallowed; the others propagate.
        /// </summary>
        protected internal virtual void macroTableCreate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType  _type,
            DRAROVEL_DimensionType _dim
        )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart() ;

            try { // create table
                oGisDb.sqlExec( Format( getCmd( SQL_TABLE_GEOMETRY), new object[] { TableGeometry } ) ) ;

                try {// create index
                    oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_UID ),  new object[] {TableGeometry, TableGeometry } ) ) ;
                }
                    catch( Exception ) {
                }

                // The four box-column indexes are not wrapped, so a failure here stops table
                // creation and propagates after the commit.
                oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_XMIN ), new object[] { TableGeometry, TableGeometry } ) ) ;
                oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_XMAX ),  new object[] {TableGeometry, TableGeometry } ) ) ;
                oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_YMIN ),  new object[] {TableGeometry, TableGeometry } ) ) ;
                oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_YMAX ),  new object[] {TableGeometry, TableGeometry } ) ) ;

                oGisDb.sqlExec( Format( getCmd( SQL_TABLE_FEATURES), new object[] { TableFeatures } ) ) ;             // create table

                try { // create index
                    oGisDb.sqlExec( Format( getCmd( SQL_INDEX_GEO_UID ),  new object[] {TableFeatures, TableFeatures } ) ) ;
                }
                    catch( Exception ) {
                }

                try {
                    if ( oGisDb.IsSqlite && !mobileVersion ) {
                        oGisDb.sqlExec( Format( getCmd( SQL_CREATE_RTREE ), new object[] { TableIndex } ) ) ;
                    }
                }
                catch( Exception ) {
                }

                // The master row is written three ways in turn: full insert, insert without
                // SRTEXT, then an update of an existing row with the same name when both inserts
                // throw.
                int t = setShapeType(_type, _dim) ;
                try {
                    oGisDb.sqlExec( Format( getCmd( SQL_INSERT_MASTER),
                      new object[] { escapeLiteral( Table ),
                        DotFloatToStr( _extent.XMin ),
                        DotFloatToStr( _extent.XMax ),
                        DotFloatToStr( _extent.YMin ),
                        DotFloatToStr( _extent.YMax ),
                        t,
                        escapeLiteral( CS.FullWKT ) })
                        );
                }
                catch( Exception ) {
                    try {
                        oGisDb.sqlExec( Format( getCmd( SQL_INSERT_MASTER_EX),
                            new object[] { escapeLiteral( Table ),
                                DotFloatToStr( _extent.XMin ),
                                DotFloatToStr( _extent.XMax ),
                                DotFloatToStr( _extent.YMin ),
                                DotFloatToStr( _extent.YMax ),
                                t })
                        ) ;
                    }
                    catch( Exception ) {
                        macroMasterUpdate( _extent, _type, Table, DefaultDimension )  ;
                    }
                }


                // The log table, its row in the log master table (enabled as '1') and the triggers
                // are each tried separately, so one failing step does not skip the others.
                if (hasLogging) {
                    try { // create index
                        oGisDb.sqlExec(Format(getCmd(SQL_LOGGING_CREATE_TABLE),
                                          new object[]{TableLog}));
                        oGisDb.sqlExec(Format(getCmd(SQL_LOGGING_CREATE_INDEX),
                                          new object[]{TableLog, TableLog}));
                    }
                    catch(Exception ) {
                    }

                    try {
                        oGisDb.sqlExec(Format(getCmd(SQL_LOGGING_INSERT_LOGS),
                                          new object[]{escapeLiteral( Table ), '1'}));
                    }
                    catch(Exception ) {
                    }

                    // The update trigger goes on both tables, while the insert and delete triggers
                    // go on the features table only.
                    try {
                        oGisDb.sqlExec(
                            Format(getCmd(SQL_TRIGGER_UPDATE_LOG),
                                    new object[]{TableGeometry, TableGeometry, escapeLiteral( Table ), TableLog, TableLog }) );
                        oGisDb.sqlExec(
                            Format(getCmd(SQL_TRIGGER_UPDATE_LOG_PG),
                                    new object[]{TableFeatures, TableFeatures, escapeLiteral( Table ), TableLog, TableLog }) );
                        oGisDb.sqlExec(
                            Format(getCmd(SQL_TRIGGER_INSERT_LOG),
                                    new object[]{TableFeatures, TableFeatures, escapeLiteral( Table ), TableLog}) );
                        oGisDb.sqlExec(
                            Format(getCmd(SQL_TRIGGER_DELETE_LOG),
                                    new object[]{TableFeatures, TableFeatures, escapeLiteral( Table ), TableLog}) );
                    }
                    catch(Exception ) {
                    }
                }
            }
            finally {
                oGisDb.sqlTransactRestructCommit() ;
            }
        }

        /// <summary>
        /// Brings the features table in line with _layer's field list: temporary fields are
        /// skipped, deleted ones dropped, saved ones of this layer at most widened, and all others
        /// added as new columns. Each added field then takes the final column name as its Name and
        /// ExportName.
        /// </summary>
        protected internal override void macroTableAlter(
                DRAROVEL_LayerVector _layer
        )
        {
            int i, j ;
            DRAROVEL_FieldInfo finfo ;
            string newname ;
            int clen ;
            int shortCut;

            if ( IsReadOnly )
                return ;

            oGisDb.sqlQueryClose(0 ) ;
            oGisDb.sqlTableClose(0 ) ;

            // Name-length limit from the dialect, 16 when it cannot be parsed; text-length limit
            // 1998 when empty or unparsable. Strings longer than the text limit become CLOB
            // columns.
            try {
                shortCut = StrToInt( getCmd( SQL_MAX_NAMELENGTH ) );
            }
            catch( Exception ) {
                shortCut = 16;
            }

            int maxshortCut ;
            try {
              if ( !IsStringEmpty( getCmd( SQL_MAX_TEXTLENGTH ) ) )
                maxshortCut = StrToInt( getCmd( SQL_MAX_TEXTLENGTH ) );
              else
                maxshortCut = 1998;
            }
            catch( Exception ) {
                maxshortCut = 1998;
            }

            // prepare export fields names
            _layer.PrepareExportFieldNames( shortCut, !((Object)this == (Object)_layer), false );

            oGisDb.sqlTransactRestructStart() ;

            try {
            for (i = 0; i <= _layer.Fields.Count - 1; i++) {
                finfo = _layer.FieldInfo(i);
                newname = finfo.ExportName ;
                // clen is worked out once from the export name: its length plus 2, capped at the
                // name limit. That leaves room for the two hex digits a retry appends.
                clen = Min( ( (newname != null) ? newname.Length : 0) + 2, shortCut);

                if ( finfo.Temporary )
                    continue ;

                // A failed drop is ignored, so a column that does not exist in the table does not
                // stop the rest.
                if ( finfo.Deleted ) {
                    try {
                        oGisDb.sqlExec( Format( getCmd( SQL_DROP_COLUMN ),
                                           new object[] {
                              TableFeatures,
                              newname
                        }));
                    }
                    catch( Exception ) {
                    }
                    continue;
                }

                // Saved fields of this layer already have columns. Renames are undone in memory,
                // and only a changed width of a String field is applied, unless its width is 1999.
                // If widening fails, NewWidth is put back so the field keeps matching the column.
                if ( finfo.Saved && ( (Object)_layer == (Object)this ) ) {
                    if ( finfo.NewName != finfo.Name ) {
                        finfo.NewName = finfo.Name ;
                        finfo.ExportName = finfo.Name ;
                    }

                    if ( ( finfo.FieldType == DRAROVEL_FieldType.String ) &&
                         ( finfo.Width != 1999 ) &&
                         ( finfo.NewWidth != finfo.Width ) ) {
                        try {
                            oGisDb.sqlExec( Format( getCmd( SQL_VARCHAR_LEN ),
                                               new object[] {
                                  TableFeatures,
                                  safeName( newname ),
                                  finfo.NewWidth
                            }));
                        }
                        catch( Exception ) {
                            finfo.NewWidth = finfo.Width ;
                        }
                    }
                    continue;
                }

                    // Tries up to 256 names. After each failure newname becomes Copy(newname, 0,
                    // clen-2) plus j as two hex digits. Because clen stays fixed, the stem stays
                    // the same: "STREET" (clen 8) becomes "STREET00", then "STREET01". After the
                    // attempt with j 255 fails, the last exception propagates.
                    for (j = 0; j <= 255; j++) {
                        try {
                            switch (finfo.FieldType) {
                                case DRAROVEL_FieldType.String :
                                    // Text up to the text-length limit is VARCHAR of NewWidth;
                                    // wider text becomes CLOB.
                                    if ( finfo.NewWidth <= maxshortCut )
                                        oGisDb.sqlExec( Format( getCmd( SQL_VARCHAR ),
                                                           new object[] {
                                  TableFeatures,
                                  safeName( newname ),
                                  finfo.NewWidth
                                }));
                                    else
                                        oGisDb.sqlExec( Format( getCmd( SQL_CLOB ) ,
                                                           new object[] {
                                  TableFeatures,
                                  safeName( newname )
                                }
                                ));
                                    break ;
                                case DRAROVEL_FieldType.Date :
                                    oGisDb.sqlExec( Format( getCmd( SQL_DATE ),
                                                       new object[] {
                              TableFeatures,
                              safeName( newname )
                        }
                        ));
                                    break ;
                                case DRAROVEL_FieldType.Boolean :
                                    oGisDb.sqlExec( Format( getCmd( SQL_LOGICAL),
                                                       new object[] {
                              TableFeatures,
                              safeName( newname )
                        }
                        ));
                                    break ;
                                case DRAROVEL_FieldType.Number :
                                    if ( finfo.NewDecimal == 0 ) {
                                        if ( finfo.Width <= 9 )
                                            oGisDb.sqlExec( Format( getCmd( SQL_INTEGER),
                                                               new object[] {
                                  TableFeatures,
                                  safeName( newname )
                                }
                                ));
                                        else
                                            oGisDb.sqlExec( Format( getCmd( SQL_BIGINT),
                                                               new object[] {
                                  TableFeatures,
                                  safeName( newname )
                                }
                                ));
                                    }
                                    else
                                        oGisDb.sqlExec( Format( getCmd( SQL_DOUBLE ),
                                                           new object[] {
                                  TableFeatures,
                                  safeName( newname )
                                }
                                ));
                                    break ;
                                case DRAROVEL_FieldType.Float :
                                    oGisDb.sqlExec( Format( getCmd( SQL_DOUBLE ),
                                                       new object[] {
                              TableFeatures,
                              safeName( newname )
                        }
                        ));
                                    break ;
                                default : throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                            }
                            break ;
                        }
                        catch( Exception ) {
                            newname = Format( "%s%.2x", new object[] { Copy(newname, 0, clen-2), j } ) ;
                            if ( j == 255 )
                                throw ;
                        }
                    }

                // Reached only after a successful ALTER. The field is now saved under the name
                // that worked, and its new width and decimals become its current ones.
                finfo.Saved = true;
                finfo.ExportName = newname;
                finfo.Name = finfo.ExportName;
                finfo.Width = finfo.NewWidth;
                finfo.Decimal = finfo.NewDecimal;
            }
            }
            finally {
                oGisDb.sqlTransactRestructCommit() ;
            }
        }

        /// <summary>
        /// Removes the geometry, features and (SQLite, non-mobile) index tables, the master row,
        /// the log master row and the log table. Each step swallows its own failure, so a layer
        /// that exists only in part is still cleared.
        /// </summary>
        protected internal override void macroTableDrop()
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart() ;
            try {
                try {
                    oGisDb.sqlExec( Format( getCmd( SQL_TABLE_DROP ), new object[] { TableGeometry }  ) ) ;
                }
                catch( Exception ) {
                }

                try {
                    oGisDb.sqlExec( Format( getCmd( SQL_TABLE_DROP ), new object[] { TableFeatures } ) ) ;
                }
                catch( Exception ) {
                }

                try {
                    if ( oGisDb.IsSqlite && !mobileVersion ) {
                        oGisDb.sqlExec( Format( getCmd( SQL_TABLE_DROP ), new object[] { TableIndex } ) ) ;
                    }
                }
                catch( Exception ) {
                }

                try {
                    oGisDb.sqlExec( Format( getCmd( SQL_DELETE), new object[] { escapeLiteral( Table ) }) ) ;
                }
                catch( Exception ) {
                }

                if (hasLogging) {
                    try {
                        oGisDb.sqlExec(Format(getCmd(SQL_LOGGING_DELETE_LOGS),
                                          new object[]{escapeLiteral( Table )}));
                    }
                    catch(Exception ) {
                    }

                    try {
                        oGisDb.sqlExec(Format(getCmd(SQL_TABLE_DROP),
                                          new object[]{TableLog}));
                    }
                    catch(Exception ) {
                    }
                }
            }
            finally {
                oGisDb.sqlTransactRestructCommit() ;
            }
        }

        /// <summary>
        /// Writes one value into slot _id. A field that exists and is not FileFormat is written
        /// under its ExportName with its NewWidth. Any other name, such as the UID or box columns
        /// macroShapeUpdate sets, is written as given with width 1.
        /// </summary>
        protected internal virtual void macroTableSetField(
            int      _id  ,
            string   _name,
            object   _val
        )
        {
            if ( IsReadOnly )
                return ;

            try {
                int num = FindField(_name) ;
                if ((num >= 0) && !FieldInfo(num).FileFormat) {
                    oGisDb.sqlTableSetField(_id,
                                FieldInfo(num).ExportName,
                                _val,
                                FieldInfo(num).NewWidth
                  );
                }
                else {
                    oGisDb.sqlTableSetField(_id,
                                _name,
                                _val,
                                1
                  );
                }

            }
            catch( Exception ) {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds Fields from the view's columns. The query uses "1=0", so it returns no rows but
        /// exposes the column set; sqlQueryStructure calls macroAddField for each column, passing
        /// the UID column name so that column gets marked. Field rules are read afterwards, once
        /// the fields exist.
        /// </summary>
        protected internal virtual void macroQueryStructure()
        {
            Fields.Clear();
            oGisDb.sqlQueryOpen( Format( getCmd( SQL_SELECT_EX),
                                new object[] {
                 Eqmk(),
                 ViewFeatures,
                 "1=0"
            }), 0 );
            oGisDb.sqlQueryStructure( ViewFeatures, getCmd( SQL_DYNAMIC_UID ),   // as DRAROVEL_LayerAddFieldEvent
                                      macroAddField ) ;
            oGisDb.sqlQueryClose(0 ) ;
            ReadFieldRules();
        }

        /// <summary>
        /// Deletes the UID from the geometry table and then the features table; each delete
        /// swallows its own failure.
        /// </summary>
        protected internal virtual void macroShapeDelete(
            long _uid
        )
        {

            if ( IsReadOnly )
                return ;

            try {
                oGisDb.sqlExec( Format( getCmd( SQL_DELETE_UID),
                                   new object[] {
                      TableGeometry,
                      _uid
                }
                ));
            }
            catch( Exception ) {
            }

            try {
                oGisDb.sqlExec( Format( getCmd( SQL_DELETE_UID),
                                   new object[] {
                      TableFeatures,
                      _uid
                }
                ));
            }
            catch( Exception ) {
            }
        }

        /// <summary>
        /// Writes the shape with its own dimension; import and merge call the three-argument form
        /// with the layer dimension instead.
        /// </summary>
        protected internal override void macroShapeUpdate(  // as DRAROVEL_LayerAddEvent
            DRAROVEL_Shape _shp,
            bool _import
        )
        {
            macroShapeUpdate( _shp, _import, _shp.Dimension ) ;
        }

        /// <summary>
        /// Writes one shape: first the geometry row, inside an update transaction with retries,
        /// then, when ViewFeatures is the features table itself, the attribute row. With _import
        /// set the shape always gets a new UID; otherwise its own UID is written, as a new row or
        /// over the existing one.
        /// </summary>
        protected internal void macroShapeUpdate(
            DRAROVEL_Shape _shp,
            bool _import,
            DRAROVEL_DimensionType _dim
        )
        {
            int i ;
            DRAROVEL_FieldInfo fi;
            Object val ;
            long uid;
            string str1;
            int loopCounter;
            bool guaranted = false ;
            bool isNew = false ;


            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactUpdateStart();
            try {
                uid = -1;
                // Up to 99 attempts. A failure with a non-guaranteed UID sleeps a random
                // GetRandom(100) amount, re-reads the last UID and tries the next one; a failure
                // with a guaranteed UID leaves the loop silently.
                loopCounter = 99;
                while(loopCounter > 0) {
                    try {
                        bool doUpdate = false ;
                        if (_import ) {
                            // Takes the next UID from lastUid, or from macroUidNew when the batch
                            // has none yet. With table maximum 41 the first shape gets 42 and the
                            // next 43.
                            uid = lastUid;
                            if ( uid < 0 )
                                uid = macroUidNew(ref guaranted);
                            else
                                uid++;
                            if (!guaranted )
                                lastUid = uid;

                            // A row is appended only on the first attempt; retries reuse that row
                            // and set a new UID on it.
                            if (loopCounter == 99)
                                sqlTableAppend(0, TableGeometry);
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_UID), uid);
                        }
                        else {
                            uid = _shp.Uid ;

                            // In single-user mode a new shape is appended. Otherwise the existing
                            // row is opened by UID, unless the geometry is unchanged and the shape
                            // is not new; then doUpdate is true and the geometry row is not
                            // touched.
                            if (MultiUserMode == DRAROVEL_MultiUser.SingleUser && _shp.IsNewShape)
                                sqlTableAppend(0, TableGeometry);
                            else {
                                doUpdate = !_shp.GeometryChanged && !_shp.IsNewShape;
                                if ( !doUpdate )
                                    sqlTableOpenWrite(0, TableGeometry, getCmdGEOUID(0), uid);
                            }

                            if (!doUpdate)
                                macroTableSetField(0, getCmd(SQL_DYNAMIC_UID), uid);
                        }

                        if (!doUpdate) {
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_XMIN), _shp.Extent.XMin);
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_XMAX), _shp.Extent.XMax);
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_YMIN), _shp.Extent.YMin);
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_YMAX), _shp.Extent.YMax);
                            macroTableSetField(0, getCmd(SQL_DYNAMIC_SHAPETYPE), setShapeType(_shp.ShapeType, _shp.Dimension));

                            // 2D points with XY dimension store no blob; readShape rebuilds them
                            // from XMIN and YMIN.
                            if ( ( _shp.ShapeType != DRAROVEL_ShapeType.Point ) ||
                                 ( _dim != DRAROVEL_DimensionType.XY ) )
                                sqlTableSetGeometry(0, getCmdGEOMETRY(), _shp);

                            sqlTablePost(0);
                        }

                        loopCounter = 0;
                    }
                    catch( Exception ) {
                        // After a collision, GetLastUid returns the current maximum, for example
                        // 50. The next attempt then computes 50 + 1 = 51.
                        if (!guaranted ) {
                            loopCounter--;
                            if (loopCounter <= 0)
                                throw;
                            Sleep(GetRandom(100));
                            lastUid = GetLastUid();
                        }
                        else
                            break;
                    }
                }
            }
            finally {
                oGisDb.sqlTransactUpdateCommit();
            }

            // The attribute row is written only when reads go to the features table itself; with a
            // separate view name nothing is written here. An existing shape whose fields did not
            // change returns without writing.
            if ( ViewFeatures == TableFeatures ) {
                if (_import || _shp.IsNewShape) {
                    // With canSkipField set and a non-PostgreSQL engine, only modified fields are
                    // written, and for existing shapes the update covers just those columns.
                    isNew = canSkipField && !oGisDb.IsPostgreSql && _shp.IsNewShape;
                    sqlTableAppend( 1, TableFeatures);
                }
                else {
                    if (!_shp.FieldChanged )
                        return ;
                    isNew = canSkipField && !oGisDb.IsPostgreSql;
                    sqlTableOpenWrite( 1, TableFeatures, getCmdGEOUID( 0 ), uid ) ;
                }

                // The UID is set on every attribute row, new or opened, before the field values.
                macroTableSetField( 1, getCmd( SQL_DYNAMIC_UID ), uid ) ;
                for (i = 0; i <= Fields.Count - 1; i++) {
                    fi = FieldInfo( i ) ;
                    if ( ( fi.Flags & 1 ) == 0 )
                        continue ;

                    if ( isNew ) {
                        // When this layer's field i and the shape's layer field i have the same
                        // NewName, the modified test goes by index. Otherwise the shape comes from
                        // a layer with another field order and the test goes by name.
                        if (_shp.Layer.FieldInfo(i).NewName == fi.NewName) {
                            if (!_shp.IsFieldModifiedEx(i))
                                continue;
                        }
                        else {
                            if (!_shp.IsFieldModified(fi.NewName))
                                continue;
                        }
                    }

                    // Values are read by NewName. Non-null strings are converted with VarToString;
                    // the other types are passed through as read.
                    val = _shp.GetFieldEx( fi.NewName ) ;
                    switch (fi.FieldType) {
                        case DRAROVEL_FieldType.String :
                            if ( VarIsNull( val ) )
                                macroTableSetField( 1, fi.NewName, val ) ;
                            else {
                                str1 = VarToString( val );
                                macroTableSetField( 1, fi.NewName, str1 ) ;
                            }
                            break ;
                        case DRAROVEL_FieldType.Date :
                            macroTableSetField( 1, fi.NewName, val ) ;
                            break ;
                        case DRAROVEL_FieldType.Boolean :
                            macroTableSetField( 1, fi.NewName, val ) ;
                            break ;
                        case DRAROVEL_FieldType.Number :
                            macroTableSetField( 1, fi.NewName, val ) ;
                            break ;
                        case DRAROVEL_FieldType.Float :
                            macroTableSetField( 1, fi.NewName, val ) ;
                            break ;
                        default :
                            throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                    }
                }
                sqlTablePost( 1 ) ;
            }
        }

        /// <summary>
        /// Reads the largest UID in the geometry table. An empty table (null max) and any read
        /// error both give 0, so the first UID handed out is 1.
        /// </summary>
        protected internal virtual long macroUidLast() {
            oGisDb.sqlQueryOpen( Format( getCmd( SQL_SELECT_MAX_UID), new object[] {
                                                      TableGeometry
                                                  }), 0 ) ;
            try {
                try {
                    Object val = oGisDb.sqlQueryGetField( getCmd( SQL_MAX_UID ), 0 ) ;
                    if ( VarIsNull( val ) )
                        return 0 ;
                    else
                        return VarToInt64( val ) ;
                }
                catch( Exception ) {
                    return 0 ;
                }
            }
            finally {
                oGisDb.sqlQueryClose(0 ) ;
            }
        }

        /// <summary>
        /// Reserves the next UID by inserting a placeholder geometry row with the no-world extent
        /// and type code 0, in its own update batch. Retries follow macroShapeUpdate's rule; it
        /// returns -1 for a read-only layer and the UID that was written otherwise.
        /// </summary>
        protected internal virtual long macroUidReserve()
        {
            int loopCounter;
            long nextUid;
            bool guaranted;
            long result = -1 ;

            if ( IsReadOnly )
                return result ;

            guaranted = false;
            macroUpdateStart();
            try {
                nextUid = -1 ;
                loopCounter = 99 ;
                while(loopCounter > 0) {
                    try {
                        // With maximum 10, the first attempt writes 11. After a failure nextUid
                        // becomes the re-read last UID, and the next pass adds one to it.
                        if (nextUid < 0) {
                            nextUid = macroUidNew(ref guaranted);
                        }
                        else
                            nextUid++;
                        if (loopCounter == 99)
                            sqlTableAppend(0, TableGeometry);

                        macroTableSetField(0, getCmd(SQL_DYNAMIC_UID), nextUid);
                        macroTableSetField(0, getCmd(SQL_DYNAMIC_XMIN), GisNoWorld().XMin);
                        macroTableSetField(0, getCmd(SQL_DYNAMIC_XMAX), GisNoWorld().XMax);
                        macroTableSetField(0, getCmd(SQL_DYNAMIC_YMIN), GisNoWorld().YMin);
                        macroTableSetField(0, getCmd(SQL_DYNAMIC_YMAX), GisNoWorld().YMax);
                        macroTableSetField(0, getCmd(SQL_DYNAMIC_SHAPETYPE), 0);

                        sqlTablePost(0);

                        loopCounter = 0;
                    }
                    catch(Exception ) {
                        if (!guaranted) {
                            loopCounter--;
                            if (loopCounter <= 0)
                                throw;
                            Sleep(GetRandom(100));
                            lastUid = GetLastUid();
                            nextUid = lastUid;
                        }
                        else
                            break;
                    }
                }
                result = nextUid ;
            }
            finally {
                macroUpdateEnd();
            }
            return result ;
        }

        /// <summary>
        /// Last UID plus one, never guaranteed, so callers keep retrying after conflicts. A derived
        /// class can override it and set _guaranted, which makes those callers stop after the first
        /// failure.
        /// </summary>
        protected internal virtual long macroUidNew(
            ref bool _guaranted
        )
        {
            _guaranted = false ;
            long result = macroUidLast() + 1 ;
            return result ;
        }

        /// <summary>
        /// Returns false when _cursor already stands on _uid. Otherwise it replaces the cursor's
        /// query with a single-UID join and returns true, so whatever search was open on that
        /// cursor is gone.
        /// </summary>
        protected internal virtual bool macroFetchRecord(
            long _uid   ,
            int  _cursor
        )
        {
            bool res = true;
            if (!oGisDb.sqlQueryEof(_cursor) && (VarToInt64(sqlQueryGetGEOUID(_cursor)) == _uid))
                res = false;

            if (res) {
                oGisDb.sqlQueryClose(_cursor);
                oGisDb.sqlQueryOpen(
                    Format( getCmd( SQL_SELECT_EX_2),
                                  new object[] { Eqmk()     ,
                                                ViewFeatures,
                                                TableGeometry,
                                                _uid
                  }),
                    _cursor);
            }
            return res;
        }

        /// <summary>
        /// Name length from the dialect slot, 16 when it cannot be parsed.
        /// </summary>
        protected internal override int macroMaxNameLength()
        {
            try {
                return StrToInt( getCmd( SQL_MAX_NAMELENGTH ) ) ;
            }
            catch( Exception ) {
                return 16 ;
            }
        }

        /// <summary>
        /// Sets a "name=value" dialect entry. A value equal to the name deletes the entry, since
        /// the name already stands for itself. ("UID","uid") stores "UID=uid", because string
        /// comparison here is case-sensitive.
        /// </summary>
        protected internal void updateDialectList(
            string _name    ,
            string _value
            )
        {
            int idx = FSQLDialectList.IndexOfName( _name );
            if ( idx != -1 ) {
                if ( _name != _value )
                    FSQLDialectList[ idx ] = _name + "=" + _value ;
                else
                    FSQLDialectList.Delete( idx );
            }
            else {
                if ( _name != _value )
                    FSQLDialectList.Add( _name + "=" + _value ) ;
            }
        }

        /// <summary>
        /// Splits FCurrTable on ';' into name, schema and catalog. "roads;gis" gives name roads and
        /// schema gis; an empty first token raises a bad-parameter error. With more than three
        /// tokens no case matches and the three fields keep their old values.
        /// </summary>
        protected internal void parseConfigLayerName()
        {
            DRAROVEL_Tokenizer oTok = new DRAROVEL_Tokenizer() ;
            try {
                oTok.ExecuteEx( FCurrTable, ';', ' ') ;
                if ((oTok.Result.Count == 0) || IsStringEmpty(oTok.Result[ 0 ] )) {
                  throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BADPARAM ),
                    "Layer",
                    0
                  ) ;
                }
                switch ( oTok.Result.Count ) {
                    case 1 :
                        strName = oTok.Result[ 0 ] ;
                        strSchema = "";
                        strCatalog = "";
                        break ;
                    case 2 :
                        strName = oTok.Result[ 0 ] ;
                        strSchema = oTok.Result[ 1 ] ;
                        strCatalog = "";
                        break ;
                    case 3 :
                        strName = oTok.Result[ 0 ] ;
                        strSchema = oTok.Result[ 1 ] ;
                        strCatalog = oTok.Result[ 2 ] ;
                        break ;
                }

                // The schema defaults to "public" here, so the query below runs in practice only
                // to fill an empty catalog, which is stored in upper case.
                if ( IsStringEmpty ( strSchema ) )
                    strSchema = "public";

                if ( IsStringEmpty ( strCatalog ) || IsStringEmpty ( strSchema ) ) {
                    oGisDb.sqlQueryOpen( getCmd( SQL_SELECT_COMPONENTS ), 0);
                    try {
                        if ( IsStringEmpty ( strCatalog ) )
                            strCatalog = UpperCase( VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 )));
                        if ( IsStringEmpty ( strSchema ) )
                            strSchema = UpperCase( VarToString( oGisDb.sqlQueryGetFieldById( 1, 0 )));
                    }
                    finally {
                        oGisDb.sqlQueryClose( 0 ) ;
                    }
                }
            }
            finally {
                // Runs even when parsing throws, so Table takes whatever name was parsed.
                if ( !IsStringEmpty( strName ) )
                    Table = strName ;
                freeObject( ref oTok ) ;
            }
        }

        /// <summary>
        /// Empty hook; Build calls it on the temporary layer before that layer connects.
        /// </summary>
        protected internal virtual void macroSetSharedConnection(
            DRAROVEL_LayerVector _ll
        )
        {
        }

        /// <summary>
        /// Reads field _name of shape _uid under the thread lock. A negative UID, a missing row or
        /// a read error all give Unassigned. macroFetchRecord may reposition _cursor, which ends
        /// any iteration on it. The UID column is read under the name sqlQueryNameGEOUID returns.
        /// </summary>
        protected internal override Object getFieldInternal(
            long _uid  ,
            string _name,
            int _cursor
        )
        {
            Object result ;
            lockThread();
            try {
                if (_uid < 0) {
                    result = Unassigned();
                    return result;
                }
                macroFetchRecord(_uid, _cursor);
                if (!oGisDb.sqlQueryEof(_cursor)) {
                    try {
                        if ( _name == getCmdGEOUID( 0 ) )
                            result = oGisDb.sqlQueryGetField(sqlQueryNameGEOUID( _cursor ), _cursor ) ;
                        else
                            result = oGisDb.sqlQueryGetField( _name, _cursor ) ;
                    }
                    catch( Exception ) {
                       result = Unassigned() ;
                    }
                }
                else {
                    result = Unassigned();
                }
            }
            finally {
                unlockThread();
            }
            return result ;
        }

        /// <summary>
        /// Connects, reads the master row for type, dimension, extent and coordinate system,
        /// detects the R-tree and loads the field structure. If the layer has no master row it
        /// returns right after the query opens, before any of those steps.
        /// </summary>
        protected internal override void setUp()
        {
            DRAROVEL_Extent   newExtent;
            int           iTemp;
            Object        oTemp;
            DRAROVEL_DimensionType dim;

            FUseRTree       = false;

            base.setUp() ;

            macroConnect() ;

            MultiUserMode = oGisDb.MultiUserMode ;

            // The layer name goes through escapeLiteral because slot 14 puts it inside quotes.
            oGisDb.sqlQueryOpen( Format( getCmd( SQL_SELECT_MASTER), new object[] { escapeLiteral( Table ) }), 0 ) ;
            if ( oGisDb.sqlQueryEof(0 ) ) {
                return;
            }

            dim = new DRAROVEL_DimensionType() ;
            try {
                // A type code that cannot be read leaves the shape type Unknown; the dimension
                // then stays as it was.
                iTemp = VarToInt32( oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_SHAPETYPE  ), 0 )) ;
                checkShapeType(iTemp, ref layerstp, ref dim );
                DefaultShapeType = layerstp;
                DefaultDimension = dim;
            }
            catch( Exception ) {
                DefaultShapeType = DRAROVEL_ShapeType.Unknown;
            }
            try {
                // A box that cannot be read makes the extent the no-world extent.
                newExtent.XMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_XMIN ), 0 )) ;
                newExtent.XMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_XMAX ), 0 )) ;
                newExtent.YMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_YMIN ), 0 )) ;
                newExtent.YMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_YMAX ), 0 )) ;
                Extent = newExtent;
            }
            catch( Exception ) {
                Extent = GisNoWorld();
            }

            // A stored WKT sets the coordinate system; a null or empty one falls back to EPSG 0.
            oTemp = oGisDb.sqlQueryGetField( getCmd( SQL_DYNAMIC_SRTEXT ), 0) ;
            if ( !VarIsNull( oTemp ) &&
                 !VarIsEmpty( oTemp ) )
                 SetCSByWKT( VarToString( oTemp ) ) ;
            else
                SetCSByEPSG( 0 ) ;

            oGisDb.sqlQueryClose(0 ) ;

            hasRtree = false;

            // The index table is detected on SQLite with mobileVersion off; hasRtree stays false
            // elsewhere, and cursorFirst then uses the plain box queries.
            if ( oGisDb.IsSqlite && !mobileVersion ) {
                oGisDb.sqlQueryOpen( Format( getCmd( SQL_SELECT_RTREE), new object[] { TableIndex } ), 0 ) ;
                if ( !oGisDb.sqlQueryEof(0 ) ) {
                    hasRtree = true;
                }
                oGisDb.sqlQueryClose(0 ) ;
            }

            oGisDb.GeometryType = DRAROVEL_SubDataType.Native ;
            macroQueryStructure();

            fixGEOUID = -1;
            FFileInfo = "LorlaRel SQL Vector Coverage (TTKLS)" ;
            // Dimensions XYZ through XYZM, by enum order, add " 3D" to the description.
            if ( DefaultDimension >= DRAROVEL_DimensionType.XYZ && DefaultDimension  <= DRAROVEL_DimensionType.XYZM )
                FFileInfo += " 3D" ;
        }

        /// <summary>
        /// Takes a cursor number from the base class and, under the thread lock, grows cursorSql to
        /// hold it. It gives the slot fresh shape objects of every kind and re-enables join
        /// ordering. Numbers above 1 are also opened on oGisDb.
        /// </summary>
        protected internal override int cursorOpen()
        {
            lockThread();
            int result ;
            try {
                result = base.cursorOpen();
                // Cursor 3 on an array of length 2 resizes it to 4; slots between keep default
                // values with curInUse false.
                if (result >= ( (cursorSql!=null) ? cursorSql.Length : 0 ) ) {
                    int iTemp = result + 1;
                    Array.Resize(ref cursorSql, iTemp);
                }
                cursorSql[result].curInUse = true;
                cursorSql[result].currPoint = new DRAROVEL_ShapePoint           (null, null, false, -1, null );
                cursorSql[result].currMultipoint = new DRAROVEL_ShapeMultiPoint (null, null, false, -1, null );
                cursorSql[result].currArc = new DRAROVEL_ShapeArc               (null, null, false, -1, null );
                cursorSql[result].currPolygon = new DRAROVEL_ShapePolygon       (null, null, false, -1, null );
                cursorSql[result].currMultiPatch = new DRAROVEL_ShapeMultiPatch (null, null, false, -1, null );
                cursorSql[result].disableJoinPrimary = false;

                if (result > 1 ) {
                    oGisDb.cursorOpen(result);
                }

            }
            finally {
                unlockThread();
            }
            return result;
        }

        /// <summary>
        /// Frees the slot's shape objects and marks it unused, then trims unused slots from the
        /// end. With length 4 and slots 2 and 3 unused, the array shrinks to 2 and stops at slot 1,
        /// which is in use. Numbers above 1 are also closed on oGisDb.
        /// </summary>
        protected internal override void cursorClose(
            int _cursor
        )
        {
            lockThread();
            try {
                cursorSql[_cursor].curInUse = false;
                freeObject( ref cursorSql[ _cursor ].currPoint ) ;
                freeObject( ref cursorSql[ _cursor ].currMultipoint ) ;
                freeObject( ref cursorSql[ _cursor ].currArc ) ;
                freeObject( ref cursorSql[ _cursor ].currPolygon ) ;
                freeObject( ref cursorSql[ _cursor ].currMultiPatch ) ;

                // Trimming stops at the first slot in use from the end, so a free slot below it
                // stays in the array.
                for (var j = ( (cursorSql!=null) ? cursorSql.Length : 0 ) - 1; j >= 0; j--)
                   if (!cursorSql[j].curInUse)
                        Array.Resize(ref cursorSql, j);
                   else
                      break;

                if ( _cursor > 1 && oGisDb != null )
                    oGisDb.cursorClose( _cursor ) ;

                base.cursorClose(_cursor);
            }
            finally {
                unlockThread();
            }
        }

        /// <summary>
        /// Opens a search on _cursor. It stores the request, builds candidates, expands the layer
        /// query and decides fullSearch, then picks ORDER BY, a smart-size clause and one of the
        /// join queries by extent, R-tree and query. Finally it reads the first match through
        /// cursorNext. Any exception leaves the cursor at end.
        /// </summary>
        protected internal override void cursorFirst(
            int      _cursor     ,
            bool     _viewerCS   ,
            DRAROVEL_Extent _extent  ,
            string   _query      ,
            DRAROVEL_Shape  _shape   ,
            string   _de9im      ,
            bool     _skipDeleted
        )
        {
            double findSmartSize ;
            int iFindSmartSize ;
            string eqmk;
            DRAROVEL_Extent rext ;
            string findClause ;
            string buffer;
            bool isAll ;
            DRAROVEL_LayerSqlAbstract left = this;

            left.lockThread();
            try {
                // The layer's code pages are passed to oGisDb before any text is read on this
                // cursor.
                iCodePage = left.CodePage;
                iJoinCodePage = left.JoinCodePage;
                oGisDb.iCodePage = iCodePage;

                cursorSql[ _cursor ].currShape = null ;
                // An empty extent leaves currShape null and marks the cursor as finished, so it
                // yields nothing.
                if ( GisIsNoWorld( _extent ) ) {
                    cursorSql[ _cursor ].isEof = true ;
                    return ;
                }

                try {
                    // The base class records query, extent, shape and flags in cursorState, which
                    // the rest of this method and cursorNext read.
                    base.cursorFirstInternal(_cursor,
                                             _viewerCS,
                                             _extent,
                                             _query,
                                             _shape,
                                             _de9im,
                                             _skipDeleted
                     ) ;

                    // Candidates are shapes kept by the layer itself; cursorNext returns them when
                    // the SQL rows run out and removes each shape it has returned.
                    left.prepareCandidates(_cursor);

                    // GIS_UID becomes the features-qualified UID, which both the join and the
                    // R-tree sub-select can resolve.
                    string cexsql = ExpandSQLMacros(cursorState[_cursor].curQuery, FSQLDialectList ) ;
                    cexsql = ReplaceSQLToken( cexsql, MACRO_GIS_UID, getCmdGEOUID(1));

                    // fullSearch is set when any GIS_ macro is still in the expanded query, or
                    // when it contains "db.". cursorNext then tests each shape with isInScope.
                    cursorSql[_cursor].fullSearch = TestSQLTokens( cexsql,
                        MACRO_GIS_UID + "\r\n" +
                        MACRO_GIS_SELECTED + "\r\n" +
                        MACRO_GIS_HIDDEN + "\r\n" +
                        MACRO_GIS_AREA + "\r\n" +
                        MACRO_GIS_LENGTH + "\r\n" +
                        MACRO_GIS_COORD_Z + "\r\n" +
                        MACRO_GIS_COORD_M + "\r\n" +
                        MACRO_GIS_NOW + "\r\n" +
                        MACRO_GIS_MIN_X + "\r\n" +
                        MACRO_GIS_MIN_Y + "\r\n" +
                        MACRO_GIS_MIN_Z + "\r\n" +
                        MACRO_GIS_MIN_M + "\r\n" +
                        MACRO_GIS_MAX_X + "\r\n" +
                        MACRO_GIS_MAX_Y + "\r\n" +
                        MACRO_GIS_MAX_Z + "\r\n" +
                        MACRO_GIS_MAX_M + "\r\n" +
                        MACRO_GIS_CENTER_X + "\r\n" +
                        MACRO_GIS_CENTER_Y + "\r\n" +
                        MACRO_GIS_CENTER_Z + "\r\n" +
                        MACRO_GIS_CENTER_M + "\r\n" +
                        MACRO_GIS_CENTROID_X + "\r\n" +
                        MACRO_GIS_CENTROID_Y + "\r\n" +
                        MACRO_GIS_NUM_PARTS + "\r\n" +
                        MACRO_GIS_NUM_POINTS + "\r\n" +
                        MACRO_GIS_AGGREGATED_COUNT + "\r\n" +
                        MACRO_GIS_AGGREGATED_VALUE + "\r\n" +
                        MACRO_GIS_SHAPE_TYPE + "\r\n" +
                        MACRO_GIS_VIEWER_SCALE + "\r\n" +
                        MACRO_GIS_VIEWER_LEVEL
                      );

                    if ( Pos("db.", cexsql ) >= 0 )
                        cursorSql[_cursor].fullSearch = true;

                    // A null JoinPrimary becomes "" so the comparisons below see it as empty.
                    if ( left.JoinPrimary == null )
                        left.JoinPrimary = "";

                    eqmk = Eqmk();

                    // While painting with no join key and join ordering enabled, no ORDER BY is
                    // added. Otherwise rows are ordered by the qualified UID, unless JoinPrimary
                    // names a different column. GetShape disables join ordering to force UID
                    // order.
                    if ( ( left.Viewer != null ) && ( left.Viewer.Ref.InPaint ) &&
                         ( IsStringEmpty( left.JoinPrimary ) ) &&
                         ( ! cursorSql[_cursor].disableJoinPrimary ) )
                        buffer = "";
                    else
                        if (
                             ( cursorSql[_cursor].disableJoinPrimary ) || IsStringEmpty(left.JoinPrimary) ||
                             ( CompareText(left.JoinPrimary, MACRO_GIS_UID) == 0 ) ||
                             ( CompareText(left.JoinPrimary, getCmdGEOUID(0)) == 0) ||
                             ( CompareText(left.JoinPrimary, getCmdGEOUID(1)) == 0)
                           )
                            buffer = " ORDER BY " + getCmdGEOUID(1);
                    else
                        buffer = " ORDER BY " + left.JoinPrimary;

                    // While painting, shapes smaller than the smart size are left out in SQL. The
                    // smaller of the line and area smart sizes in pixels is divided by
                    // findSmartSizeFactor times zoom: 4 pixels with that product at 2 keeps shapes
                    // wider or taller than 2 map units.
                    if ( (left.Viewer != null) &&
                         (left.Viewer.Ref.InPaint )
                       ) {
                        iFindSmartSize = Min(left.Viewer.Ref.TwipsToPixels(left.Params.Line.SmartSize),
                                             left.Viewer.Ref.TwipsToPixels(left.Params.Area.SmartSize)
                                           ) ;
                        findSmartSize = iFindSmartSize / ( findSmartSizeFactor * left.Viewer.Ref.Zoom ) ;

                        // Points and Unknown layers get no size clause.
                        if ( (findSmartSize > 0) &&
                             (layerstp != DRAROVEL_ShapeType.Point) &&
                             (layerstp != DRAROVEL_ShapeType.Unknown) ) {
                            findClause = Format("((%s-%s)>%s OR (%s-%s)>%s)",
                                          new object[] { left.getCmd(SQL_DYNAMIC_XMAX),
                                                          left.getCmd(SQL_DYNAMIC_XMIN),
                                                          DotFloatToStr(findSmartSize),
                                                          left.getCmd(SQL_DYNAMIC_YMAX),
                                                          left.getCmd(SQL_DYNAMIC_YMIN),
                                                          DotFloatToStr(findSmartSize)
                                                        });
                        }
                        else
                            findClause = "";
                    }
                    else
                        findClause = "";

                    // isAll is true when the search extent covers less than a quarter of the layer
                    // extent and the raw extent is neither whole world nor no world. Layer 100x100
                    // (10000) with a 40x40 search (1600 < 2500) gets the box queries; a 60x60
                    // search (3600) reads without a box test.
                    isAll = false ;
                    if ( GisIsWholeWorld( cursorState[ _cursor ].curRawExtent ) ||
                         GisIsNoWorld( cursorState[ _cursor ].curRawExtent  ) )
                        isAll = false ;
                    else
                        if (GisExtentArea( cursorState[ _cursor ].curExtent ) < GisExtentArea(Extent) / 4)
                            isAll = true ;

                    if ( GisIsWholeWorld( cursorState[ _cursor ].curRawExtent ) ||
                           ( !isAll )
                       ) {
                        // Without a box test, EX_5 is used when the query is empty or handled by
                        // fullSearch, and EX_6 when the query itself goes into the WHERE clause.
                        if ( IsStringEmpty( cexsql ) || cursorSql[_cursor].fullSearch )
                            oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_EX_5) + buffer,
                                    new object[]{ eqmk, ViewFeatures, TableGeometry, qqmZ("", findClause, " AND " )}
                                  ),
                                _cursor
                              ) ;
                        else
                            oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_EX_6)+ buffer,
                                        new object[] { eqmk      ,
                                                       ViewFeatures,
                                                       TableGeometry,
                                                       cexsql,
                                                       qqmZ(" AND ", findClause, "")
                                  }),
                                _cursor);
                    }
                    else {
                        // The search box is clipped to ±1e37 before being written as SQL numbers.
                        rext = GisCommonExtent(cursorState[_cursor].curExtent, GisExtent(-1e+37, -1e+37, 1e+37, 1e+37));
                        // With an R-tree the box test runs on the index table (EX4, or EX8 with
                        // the query); without one, on the geometry columns (EX_3, or EX_4 with the
                        // query).
                        if ( hasRtree ) {
                            if ( IsStringEmpty( cexsql ) || cursorSql[_cursor].fullSearch )
                              oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_RTREE_EX4)+ buffer,
                                        new object[] {
                                               eqmk      ,
                                                       ViewFeatures,
                                                       TableGeometry,
                                                       TableIndex,
                                                       DotFloatToStr(rext.XMin),
                                                       DotFloatToStr(rext.XMax),
                                                       DotFloatToStr(rext.YMin),
                                                       DotFloatToStr(rext.YMax),
                                                       qqmZ(" AND ", findClause, "" )
                                  }),
                                _cursor);
                            else
                              oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_RTREE_EX8)+ buffer,
                                        new object[] { eqmk      ,
                                                       ViewFeatures,
                                                       TableGeometry,
                                                       cexsql,
                                                       TableIndex,
                                                       DotFloatToStr(rext.XMin),
                                                       DotFloatToStr(rext.XMax),
                                                       DotFloatToStr(rext.YMin),
                                                       DotFloatToStr(rext.YMax),
                                                       qqmZ(" AND ", findClause, "" )
                                  }),
                                _cursor);
                        }
                        else {
                        if ( IsStringEmpty( cexsql ) || cursorSql[_cursor].fullSearch )
                            oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_EX_3)+ buffer,
                                        new object[] { eqmk      ,
                                                       ViewFeatures,
                                                       TableGeometry,
                                                       DotFloatToStr(rext.XMin),
                                                       DotFloatToStr(rext.XMax),
                                                       DotFloatToStr(rext.YMin),
                                                       DotFloatToStr(rext.YMax),
                                                       qqmZ(" AND ", findClause, "")
                                  }),
                                _cursor);
                        else
                            oGisDb.sqlQueryOpen(
                                Format( getCmd(SQL_SELECT_EX_4)+ buffer,
                                        new object[] { eqmk      ,
                                                       ViewFeatures,
                                                       TableGeometry,
                                                       cexsql,
                                                       DotFloatToStr(rext.XMin),
                                                       DotFloatToStr(rext.XMax),
                                                       DotFloatToStr(rext.YMin),
                                                       DotFloatToStr(rext.YMax),
                                                       qqmZ(" AND ", findClause, "")
                                  }),
                                _cursor);
                        }

                    }

                    // isFirst tells cursorNext that the query already stands on its first row, so
                    // that call reads it without moving.
                    cursorSql[_cursor].isEof = false;
                    cursorSql[_cursor].isFirst = true;
                    cursorNext(_cursor);
                }
                catch( Exception ) {
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally {
                left.unlockThread();
            }
        }

        /// <summary>
        /// Moves _cursor to the next shape that passes, under the thread lock. Each pass reads the
        /// next SQL row or, once the rows run out, the next candidate; deleted shapes are skipped
        /// when requested; some shapes are also checked with isInScope. Any exception sets the
        /// cursor to end.
        /// </summary>
        protected internal override void cursorNext(
            int _cursor
        )
        {
            DRAROVEL_LayerSqlAbstract left = this;

            left.lockThread();
            try {
                while (!cursorEof(_cursor)) {
                    // A true HourglassShake stops the walk with no current shape; isEof is not
                    // set.
                    if (left.HourglassShake()) {
                        cursorSql[_cursor].currShape = null;
                        break;
                    }

                    cursorSql[ _cursor ].currShape = null ;

                    // The first call after cursorFirst reads the row already loaded; later calls
                    // move forward first.
                    if ( !oGisDb.sqlQueryEof(_cursor) && !cursorSql[_cursor].isFirst)
                        oGisDb.sqlQueryMoveNext(_cursor);
                    cursorSql[_cursor].isFirst = false;

                    if ( !oGisDb.sqlQueryEof(_cursor))
                        left.readShape( _cursor );

                    // No row shape means SQL is exhausted, so a candidate is taken. When neither
                    // exists and the query is at its end, the cursor ends; if the query is not at
                    // its end, the loop reads on.
                    if (cursorSql[_cursor].currShape == null) {
                        cursorSql[_cursor].currShape = left.nextCandidate(_cursor);
                        if (cursorSql[_cursor].currShape == null ) {
                            if (oGisDb.sqlQueryEof(_cursor) ) {
                                cursorSql[_cursor].isEof = true;
                                return;
                            }
                            continue;
                        }
                    }

                    // The shape is passed to removeCandidate, so the candidate list can drop it
                    // after it has come from SQL.
                    left.removeCandidate(_cursor, cursorSql[_cursor].currShape);

                    if (cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted)
                        continue;

                    // Only editable shapes, full searches, relation searches and painting with a
                    // smart size are checked with isInScope. Other rows are returned as the SQL
                    // query selected them.
                    if ( (  cursorSql[_cursor].currShape.IsEditable || cursorSql[_cursor].fullSearch ||
                            ( cursorState[_cursor].curRelShape != null ) ||
                            ( ( left.Viewer != null ) && left.Viewer.Ref.InPaint &&
                              ( cursorSql[_cursor].currShape.SmartSize != 0 ) ) ) &&
                          !isInScope( cursorSql[_cursor].currShape, _cursor ) )
                        continue;

                    return;
                }

            }
            catch( Exception ) {
                cursorSql[_cursor].isEof = true;
            }
            finally {
                left.unlockThread();
            }
        }

        protected internal override bool cursorEof(
            int _cursor
        )
        {
            return cursorSql[_cursor].isEof;
        }

        /// <summary>
        /// Returns the SQL-side shape when there is one, otherwise the base class's.
        /// </summary>
        protected internal override DRAROVEL_Shape cursorShape(
            int _cursor
        )
        {
            DRAROVEL_Shape result ;
            if ( cursorSql[ _cursor ].currShape != null )
                result = cursorSql[ _cursor ].currShape ;
            else
                result = base.cursorShape(_cursor);
            return result ;
        }

        protected internal override void doDestroy()
        {
            base.doDestroy() ;
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_LayerSqlAbstract() : base()
        {
            // New layers are Dynamic; lastNewUid -1 makes GetLastUid load the counter from the
            // table on first use, and canSkipField off makes updates write every flagged field.
            SQLLayerType  = DRAROVEL_SqlLayerType.Dynamic ;
            FSubType = FSubType | 3 ;

            lastNewUid = -1;
            canSkipField = false ;
        }

        /// <summary>
        /// Creates the tables for a new layer after the base build; a read-only layer stops there.
        /// With a path, a fresh instance of the same concrete type gets this layer's parameters,
        /// path, CS, password handler and execute event, then does the work on its own connection.
        /// Master, log and style creation errors are swallowed there, and old tables are dropped
        /// first.
        /// </summary>
        public override void Build( String _path,
                                    DRAROVEL_Extent _extent,
                                    DRAROVEL_ShapeType _type,
                                    DRAROVEL_DimensionType _dim
                                   )
        {
            base.Build( _path,
                         _extent,
                         _type,
                         _dim
                       ) ;

            if ( IsReadOnly )
                return ;

            if (!IsStringEmpty(_path )) { // create new file
                // Activator needs a public parameterless constructor on the concrete type, and the
                // cast yields null for a type that is not a DRAROVEL_LayerSqlAbstract.
                var lst = System.Activator.CreateInstance( GetType() )
                  as DRAROVEL_LayerSqlAbstract;
                try {
                    lst.FSQLParameters.Assign( FSQLParameters );
                    lst.Path = _path ;
                    lst.CS = CS;
                    lst.FOnPassword = FOnPassword;
                    lst.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;
                    macroSetSharedConnection( lst );
                    lst.macroConnect() ;

                    try {
                        try {
                            lst.macroMasterCreate();
                        }
                        catch(Exception ) {
                        }

                        try {
                            lst.macroMasterLogCreate();
                        }
                        catch(Exception ) {
                        }

                        try {
                            lst.macroMasterStyleCreate();
                        }
                        catch(Exception ) {
                        }

                        try {
                            lst.macroTableDrop();
                        }
                        catch(Exception ) {
                        }

                        lst.macroTableCreate( _extent, _type, _dim ) ;
                    }
                    finally {
                        lst.macroDisconnect() ;
                    }
                }
                finally {
                    freeObject( ref lst ) ;
                }
            }
            else { // create new table
                // Without a path this layer does the work on its own connection and drops nothing
                // first, so tables that already exist make macroTableCreate fail.
                macroConnect() ;

                try {
                    try {
                        macroMasterCreate() ;
                    }
                    catch( Exception ) {
                    }

                    try {
                        macroMasterLogCreate() ;
                    }
                    catch( Exception ) {
                    }

                    try {
                        macroMasterStyleCreate() ;
                    }
                    catch( Exception ) {
                    }

                    macroTableCreate( _extent, _type, _dim ) ;
                }
                finally {
                    macroDisconnect() ;
                }
            }
        }

        /// <summary>
        /// Replaces the layer's contents with _layer's. It drops and rebuilds the tables, copies
        /// and applies the structure, then writes each accepted shape with a new UID while widening
        /// the extent. Finally it updates the master row and style, commits, re-enables logging,
        /// fills the R-tree and reopens the layer. A read-only layer or null source does nothing.
        /// </summary>
        public override void ImportLayerEx( DRAROVEL_LayerVector _layer,
                                            DRAROVEL_Extent _extent,
                                            DRAROVEL_ShapeType _type,
                                            String _scope,
                                            DRAROVEL_Shape  _shape,
                                            string _de9im,
                                            bool _truncated
                                          )
        {
            uint count;
            long total;
            int shortCut;
            bool aborted = false;
            DRAROVEL_Shape r;
            Object wstpp;
            DRAROVEL_ShapeType tp;
            DRAROVEL_DimensionType dim;
            bool b2;

            if ( IsReadOnly )
                return ;

            if (_layer == null )
                return;

            count = 0;

            total = _layer.GetLastUid();
            Extent = _layer.Extent;
            tp = _type ;
            b2 = true;

            RaiseBusyPrepare( _layer,
                            Format(_rsrc(GIS_RS_BUSY_SAVE), new object[] {Name})
            );
            string oldViewFeatures = FViewFeatures ;
            try {
                // Dropping runs on a fresh connection and its failure is ignored, so a layer
                // without tables can be imported into.
                try {
                    macroDisconnect();
                    macroConnect();
                    macroTableDrop();
                    macroDisconnect();
                }
                catch(Exception ) {
                }
                ViewFeatures = "";
                // Tables are built with a zero extent; the real one is written by
                // macroMasterUpdate in the finally block below.
                Build(Path, GisExtent(0, 0, 0, 0), _type, _layer.DefaultDimension);

                dim = _layer.DefaultDimension;
                SupportedDimensions = _layer.SupportedDimensions;

                macroConnect();

                ViewFeatures = "";
                Fields.Clear();

                ImportStructure(_layer);

                try {
                    shortCut = StrToInt( getCmd( SQL_MAX_NAMELENGTH ) );
                }
                catch( Exception ) {
                    shortCut = 16;
                }
                // Names are cut to the dialect limit before macroTableAlter adds the columns under
                // them.
                PrepareExportFieldNames( shortCut, false, false );
                macroTableAlter( this ) ;
                ExportStructureToFLD();

                // Logging is turned off during the bulk write, so imported rows leave no log
                // entries, and turned on again in the finally block.
                macroDisableLogging();
                macroUpdateStart();
                macroBeginBatchMode();
                try {
                    foreach (DRAROVEL_Shape stp in _layer.Loop(_extent, _scope,
                        _shape, _de9im
                        )) {
                        r = stp ;
                        // PrepareExportShape may return the source shape or a new object; only a
                        // new object is freed afterwards.
                        wstpp = r.PrepareExportShape( CS, _extent, _truncated, true );

                        if ( wstpp != null ) {
                            try {
                                // A shape is written only when it is not deleted and matches
                                // _type, or when _type is Unknown.
                                if ( !((DRAROVEL_Shape)wstpp).IsDeleted &&
                                     ( ((DRAROVEL_Shape)wstpp).ShapeType == tp ||
                                       tp == DRAROVEL_ShapeType.Unknown
                                     )
                                   ) {
                                    // The first written shape sets extent and dimension, and later
                                    // ones widen the extent. The dimension of that first shape is
                                    // passed on for all the rest.
                                    if (b2) {
                                        Extent = ((DRAROVEL_Shape)wstpp).Extent;
                                        b2 = false;
                                        dim = ((DRAROVEL_Shape)wstpp).Dimension;
                                    }
                                    else
                                        Extent = GisMaxExtent( Extent, ((DRAROVEL_Shape)wstpp).Extent) ;

                                    macroShapeUpdate( ((DRAROVEL_Shape)wstpp), true, dim );
                                }
                            }
                            finally {
                                if ( !Object.ReferenceEquals( r, wstpp ) )
                                    FreeObject( ref wstpp );
                            }
                        }

                        // count is tested before it is incremented, so progress is reported at the
                        // 2nd, 102nd, 202nd shape, and so on; a true result ends the loop, and the
                        // finally block still commits what was written.
                        if (count % 100 == 1) {
                            aborted = RaiseBusyShake( _layer, r.Uid, total );
                            if (aborted)
                                break;
                        }
                        count++;
                    }
                }
                finally {
                    macroMasterUpdate(Extent, tp, Table, dim);
                    macroMasterStyleUpdate(_layer);
                    macroUpdateEnd();
                    macroEndBatchMode();
                    macroEnableLogging();
                    macroBuildRtree();

                    FIsModified = false;
                }

            }
            finally {
                // Cleanup always reopens the layer with its old view name, and errors there are
                // swallowed; the busy release is outside that try, so it runs in any case.
                try {
                    macroDisconnect();
                    Items.Clear();
                    Fields.Clear();
                    FIsModified = false;
                    FIsOpened = false;
                    ViewFeatures = oldViewFeatures;
                    Open();
                }
                catch (Exception)
                {
                }

                RaiseBusyRelease( _layer ) ;
            }
        }

        /// <summary>
        /// Adds _layer's shapes to the existing tables. It merges field structures, alters the
        /// table, writes each accepted shape with a new UID while widening the extent, then updates
        /// the master row and commits. The view name is put back at the end.
        /// </summary>
        public override void MergeLayerEx( DRAROVEL_LayerVector _layer,
                                           DRAROVEL_Extent _extent,
                                           DRAROVEL_ShapeType _type,
                                           String _scope,
                                           DRAROVEL_Shape  _shape,
                                           string _de9im,
                                           bool _truncated,
                                           bool _restrict
                                         )
        {
            uint count;
            long total;
            int shortCut;
            bool aborted = false;
            bool isExtent;
            DRAROVEL_Shape r;
            Object wstpp;
            DRAROVEL_ShapeType tp ;
            DRAROVEL_DimensionType dim;
            string oldViewFeatures ;

            if ( IsReadOnly )
                return ;

            if (_layer == null )
                return;

            oldViewFeatures = FViewFeatures ;

            macroDisconnect();
            macroConnect();

            total = _layer.GetLastUid();
            dim = this.DefaultDimension;

            Extent = Extent ;
            // A whole-world extent is a placeholder, so the first merged shape replaces it instead
            // of being merged into it.
            if ( GisIsWholeWorld( Extent ) )
                isExtent = true;
            else
                isExtent = false;

            count = 0;
            tp = _type;

            RaiseBusyPrepare(
                               _layer,
                               Format(_rsrc(GIS_RS_BUSY_SAVE), new object[] {Name})
                             );

            try {

                try {
                    shortCut = StrToInt( getCmd( SQL_MAX_NAMELENGTH ) );
                }
                catch( Exception ) {
                    shortCut = 16;
                }

                ViewFeatures = "";

                PrepareExportFieldNames( shortCut, false, false );
                _layer.PrepareExportFieldNames( shortCut,
                                                !((Object)this == (Object)_layer),
                                                false
                                              );

                // The source fields are merged into this layer's list, and export names are
                // prepared again so the new fields also fit the limit.
                MergeStructure( _layer, _restrict, true ) ;
                PrepareExportFieldNames( shortCut, false, false );

                macroTableAlter(this);
                macroUpdateStart();
                try
                {
                    foreach( DRAROVEL_Shape stp in _layer.Loop(_extent,
                                                     _scope,
                                                     _shape, _de9im
                                                   ) ) {
                        r = stp ;
                        wstpp = r.PrepareExportShape( CS, _extent, _truncated, true );

                        if ( wstpp != null ) {
                            try {
                                if ( !((DRAROVEL_Shape)wstpp).IsDeleted &&
                                     ( ((DRAROVEL_Shape)wstpp).ShapeType == tp ||
                                       tp == DRAROVEL_ShapeType.Unknown
                                     )
                                   ) {
                                    if ( isExtent ) {
                                        Extent = ((DRAROVEL_Shape)wstpp).Extent;
                                        isExtent = false;
                                    }
                                    else
                                        Extent = GisMaxExtent( Extent, ((DRAROVEL_Shape)wstpp).Extent );
                                    // Every merged shape is written with this layer's
                                    // DefaultDimension, whatever its own.
                                    macroShapeUpdate( ((DRAROVEL_Shape)wstpp), true, dim );
                                }
                            }
                            finally {
                            if ( !Object.ReferenceEquals( r, wstpp ) )
                                FreeObject( ref wstpp );
                            }
                        }
                    count++;
                    if (count % 100 == 1) {
                        aborted = RaiseBusyShake(_layer, r.Uid, total);
                        if (aborted)
                            break;
                    }
                    count++;
                  }
                }
                finally {
                    macroMasterUpdate( Extent, tp, Table, DefaultDimension );
                    macroUpdateEnd();
                    FIsModified = false;
                }
            }
            finally {
              // Unlike ImportLayerEx, the connection is not closed here and the layer is not
              // reopened.
              ViewFeatures = oldViewFeatures ;
              RaiseBusyRelease( _layer );
            }
        }


        /// <summary>
        /// Public entry to re-read the field list from the database.
        /// </summary>
        public void ReStructure()
        {
            macroQueryStructure();
        }

        /// <summary>
        /// Drops the SQL-side shape of cursors 0 and 1 after the base revert, so the next read
        /// builds them again.
        /// </summary>
        public override void RevertShapes(
        )
        {
            int i ;
            base.RevertShapes() ;
            for ( i = 0 ; i <= 1 ; i++ ) {
                cursorSql[i].currShape = null;
            }
        }


        /// <summary>
        /// Lists every layer in the master table with its decoded shape type. Read errors end the
        /// list silently. An EGIS_Exception, such as a failed connect, is logged and whatever was
        /// collected is returned; other exceptions propagate.
        /// </summary>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            String layer;
            int    type;

            TList<DRAROVEL_LayerInfo> result = new TList<DRAROVEL_LayerInfo>();

           try {
                macroConnect();
                try {
                    try {
                        oGisDb.sqlQueryOpen( getCmd( SQL_SELECT_MASTER_EX ), 0 ) ;
                        while( !oGisDb.sqlQueryEof( 0 ) ) {
                                layer = VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                                type  = VarToInt32( oGisDb.sqlQueryGetFieldById( 1, 0 ) );
                                DRAROVEL_ShapeType shpType = DRAROVEL_ShapeType.Unknown ;
                                DRAROVEL_DimensionType shpDim = DRAROVEL_DimensionType.XY ;
                                checkShapeType( type, ref shpType, ref shpDim ) ;
                                result.Add( new DRAROVEL_LayerInfo( layer,
                                                                DRAROVEL_RegisteredLayerType.Vector,
                                                                shpType
                                              )
                                          );
                                oGisDb.sqlQueryMoveNext( 0 );
                        }
                    }
                    catch( Exception ) {
                    }
                }
                finally {
                    oGisDb.sqlQueryClose(0);
                    macroDisconnect();
                }
            }
            catch( EGIS_Exception ex ) {
                DRAROVEL_Logger.AsError( GetClassName( this ), ex.Message);
            }

            return result;
        }



        /// <summary>
        /// Finds shape _uid for a cursor by cheapest route first: the base lookup, the cursor's
        /// current shape, walking forward while UIDs stay below _uid (rows are in UID order), and
        /// last a new search for UIDs _uid through _uid+500. Returns null when none finds it.
        /// </summary>
        public override DRAROVEL_Shape GetShape(
            long _uid  ,
            int  _cursor
        )
        {
            DRAROVEL_Shape result;
            lockThread();
            try {
                result = base.GetShape(_uid, _cursor);
                if (result != null) {
                    return result;
                }

                if ( ( cursorShape(_cursor) != null ) &&
                     ( cursorShape(_cursor).Uid == _uid ) ) {
                    result = cursorShape(_cursor);
                    return result;
                }

                while (!cursorEof(_cursor)) {
                   cursorNext(_cursor);
                      if (cursorShape(_cursor) != null) {
                          if ( cursorShape(_cursor).Uid == _uid ) {
                              result = cursorShape(_cursor);
                              return result;
                          }
                          // Passing _uid means the shape is not ahead in this result set, so the
                          // walk stops.
                          if ( cursorShape(_cursor).Uid > _uid ) {
                              break;
                          }
                      } else {
                          break;
                      }
                }

                // Join ordering is disabled so the range query is ordered by UID. A request for
                // 1000 opens 1000..1500, and a later request for 1003 is then served by the
                // forward walk.
                cursorSql[_cursor].disableJoinPrimary = true;
                try {
                    cursorFirst( _cursor,
                                 false,
                                 GisWholeWorld(),
                                 Format( getCmd( SQL_UID_BETWEEN ),
                                                                new object[] {
                                     "GIS_UID",
                                     _uid,
                                     "GIS_UID",
                                     _uid + 500
                               }),
                                 null,
                                 "",
                                 true
                     );
                }
                finally {
                    cursorSql[_cursor].disableJoinPrimary = false;
                }

                if ( (cursorShape(_cursor) != null) &&
                     ( cursorShape(_cursor).Uid == _uid ) ) {
                    result = cursorShape(_cursor);
                    return result;
                }
            }
            finally {
                unlockThread();
            }
            return result;
        }

        /// <summary>
        /// In single-user mode it returns the cached counter, loading it from the table the first
        /// time. Otherwise it returns the larger of the table maximum and the base class's value,
        /// so UIDs handed out but not yet saved are counted.
        /// </summary>
        public override long GetLastUid()
        {
            DRAROVEL_LayerSqlAbstract   left = this ;
            long         trans;
            long         local;

            left.lockThread();
            long result ;
            try {
                if (left.MultiUserMode == DRAROVEL_MultiUser.SingleUser) {
                    if (lastNewUid == -1)
                        lastNewUid = macroUidLast();
                    result = lastNewUid;
                }
                else {
                    trans = macroUidLast();
                    local = base.GetLastUid();
                    if (trans > local)
                        local = trans;

                    result = local;
                }
            }
            finally {
                left.unlockThread();
            }
            return result;
        }

        /// <summary>
        /// Single-user mode increments the cached counter. Otherwise a UID is reserved by writing a
        /// placeholder row, so concurrent users cannot take the same UID.
        /// </summary>
        public override long GetNewUid()
        {
            DRAROVEL_LayerSqlAbstract left = this ;

            left.lockThread();
            try {
                if (left.MultiUserMode == DRAROVEL_MultiUser.SingleUser) {
                    lastNewUid++;
                    return lastNewUid;
                }
                else {
                    return macroUidReserve();
                }

            }
            finally {
                left.unlockThread();
            }
        }

        /// <summary>
        /// Writes every modified item of this layer. Deleted ones are removed and the rest are
        /// updated under their own UID, while the extent grows. After a complete run it updates the
        /// master row and clears the items. In every case it commits, rebuilds the R-tree, reloads
        /// the structure and resets cursors 0 and 1, then calls the base save.
        /// </summary>
        public override void SaveData()
        {
            DRAROVEL_LayerSqlAbstract   left = this ;
            int i ;
            DRAROVEL_Shape shp ;
            bool isExtent;
            uint count = 0;
            int total = left.Items.Count;
            bool aborted, finished ;
            DRAROVEL_DimensionType dim;

            // Field rules are saved before the read-only check, so they are written even for a
            // read-only layer.
            left.SaveFieldRules();

            if ( left.IsReadOnly )
                return ;

            iCodePage = left.CodePage;
            iJoinCodePage = left.JoinCodePage;

            dim = left.DefaultDimension;
            aborted = false;
            left.RaiseBusyPrepare( this,
                                Format(_rsrc(GIS_RS_BUSY_SAVE),
                                       new object[] {left.Name}
                                      )
                              );
            try {
                // Other engines connect here; the SQLite connection is used as it stands.
                if (!oGisDb.IsSqlite )
                    macroConnect();

                macroTableAlter( this ) ;
                isExtent = true;
                ExportStructureToFLD();

                finished = false;
                macroUpdateStart();
                try {
                    for (i = 0; i <= left.Items.Count - 1; i++) {
                        shp = left.Items[i];
                        if (!shp.IsModified)
                            continue;
                        else
                            if (shp.IsDeleted)
                                macroShapeDelete(shp.Uid);
                            else {
                                // The first saved shape replaces a no-world or whole-world extent;
                                // every shape, that first one included, then widens it.
                                if (isExtent) {
                                    if (GisIsNoWorld(left.Extent) || GisIsWholeWorld( left.Extent ) )
                                        left.Extent = shp.Extent;
                                    isExtent = false;
                                }

                                left.Extent = GisMaxExtent(left.Extent, shp.Extent);
                                left.macroShapeUpdate(shp, false, dim );

                                count++;
                                // count is incremented before the test, so progress is reported
                                // after the 1st, 101st, 201st written shape; deletions are not
                                // counted.
                                if (count % 100 == 1) {
                                    aborted = left.RaiseBusyShake(this, i + 1, total);
                                    if (aborted)
                                        break;
                                }
                                
                            }
                    }

                    finished = !aborted ;
                }
                finally {
                    // The master row and item list are updated only after the loop runs to its
                    // end. An aborted save keeps the item list, and still commits the rows written
                    // so far and rebuilds the index below.
                    if (finished) {
                        if (!isExtent)
                            macroMasterUpdate(
                              left.Extent,
                              left.DefaultShapeType,
                              left.Table,
                              left.DefaultDimension
                            );
                        
                        left.Items.Clear();
                        left.macroMasterStyleUpdate( this );
                    }

                    // Commit, R-tree rebuild and structure reload run for complete and aborted
                    // saves alike.
                    macroUpdateEnd();
                    macroBuildRtree();

                    macroQueryStructure();
                    FIsModified = false;
                    // Cursors 0 and 1 get fresh candidates and no current shape. On SQLite and
                    // PostgreSQL their queries are closed, so the next read reopens them and sees
                    // the saved rows.
                    int j = 1;
                    for ( i = 0 ; i <= j ; i++ ) {
                        left.prepareCandidates( i ) ;
                        cursorSql[i].currShape = null;

                        if ( oGisDb.IsSqlite || oGisDb.IsPostgreSql ) {
                            oGisDb.sqlQueryClose(i);
                        }
                    }

                }
            }
               finally {
                left.RaiseBusyRelease( this );
            }

            base.SaveData();

        }

        /// <summary>
        /// No gain when dormant mode is Off; 1 for every other mode.
        /// </summary>
        public override int DormantGain()
        {
            var left = this ;

            switch ( left.DormantMode) {
              case DRAROVEL_LayerDormantMode.Off: return 0;
              case DRAROVEL_LayerDormantMode.Standard: return 1;
              default : return 1;
            }
        }

        /// <summary>
        /// Besides the base dormant work, frees query slot 0 and both table slots; macroConnect is
        /// not called here.
        /// </summary>
        public override void Dormant()
        {
            DRAROVEL_LayerSqlAbstract left = this;

            if ( left.DormantMode == DRAROVEL_LayerDormantMode.Off )
                return ;

            base.Dormant();
            oGisDb.sqlQueryClose(0 ) ;
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;
        }

        public virtual void EnableLogging(
        )
        {
            macroEnableLogging();
        }

        public virtual void DisableLogging(
        )
        {
            macroDisableLogging();
        }

        /// <summary>
        /// Returns a header line and one ";"-joined line per logged shape, in the column order of
        /// the summary query, for example "7;T;T;F;&lt;date&gt;;0". Any error ends reading and
        /// returns what was collected.
        /// </summary>
        public virtual TStrings GetLogs(
        )
        {
            String logItem;
            TStrings result = new TStringList();

            try {
                macroConnect();
                try {
                    result.Add( "SHAPE_UID;INSERTED;UPDATED;DELETED;ACTION_DATE;STATUS" ) ;
                    try {
                        oGisDb.sqlQueryOpen( Format( getCmd( SQL_GET_LOGGING), new object[] { TableLog } ), 0 ) ;
                        while( !oGisDb.sqlQueryEof( 0 ) ) {
                                logItem =  (
                                              VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) + ";" +
                                              VarToString( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) + ";" +
                                              VarToString( oGisDb.sqlQueryGetFieldById( 2, 0 ) ) + ";" +
                                              VarToString( oGisDb.sqlQueryGetFieldById( 3, 0 ) ) + ";" +
                                              VarToString( oGisDb.sqlQueryGetFieldById( 4, 0 ) ) + ";" +
                                              VarToString( oGisDb.sqlQueryGetFieldById( 5, 0 ) )
                                           );
                                result.Add( logItem );
                                oGisDb.sqlQueryMoveNext( 0 );
                        }
                    }
                    catch( Exception ) {
                    }
                }
                finally {
                    oGisDb.sqlQueryClose(0);
                    macroDisconnect();
                }
            }
            catch( Exception ) {
            }

            return result;
        }

        /// <summary>
        /// Each property forwards to its fget_ method on every read, so the name follows the
        /// current Table.
        /// </summary>
        public string TableMaster {
            get {
                DRAROVEL_LayerSqlAbstract left = this ;
                return left.fget_TableMaster();
            }
        }

        public string TableGeometry {
            get {
                DRAROVEL_LayerSqlAbstract left = this ;
                return left.fget_TableGeometry();
            }
        }

        public string TableFeatures {
            get {
                DRAROVEL_LayerSqlAbstract left = this ;
                return left.fget_TableFeatures();
            }
        }

        public string TableIndex {
            get {
                DRAROVEL_LayerSqlAbstract left = this ;
                return left.fget_TableIndex();
            }
        }

        public string TableLog {
            get {
                DRAROVEL_LayerSqlAbstract left = this ;
                return left.fget_TableLog();
            }
        }

        #region private static
        /// <summary>
        /// Wraps b in a and c unless b is empty: qqmZ(" AND ", "x&gt;1", "") gives " AND x&gt;1",
        /// and an empty clause gives "". The join templates rely on this to add optional conditions
        /// without leaving a stray AND.
        /// </summary>
        internal static string qqmZ( String a, String b, String c) {
            if (IsStringEmpty(b))
                return "";
            else
                return a + b + c;
        }
        #endregion

        /// <inheritdoc/> 
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DRAROVEL_Layer.MetaClass GetMetaClass() {
            // Returns the shared metaclass instance created by the static constructor below.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Class MetaClass for DRAROVEL_Layer.
        /// </summary>
        new public class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass {
            /// <summary>
            /// Public instance to MetaClass.
            /// </summary>
            public static readonly new DRAROVEL_LayerSqlAbstract.MetaClass Instance;

            /// <summary>
            /// Runs once, from the static constructor, to build Instance.
            /// </summary>
            protected internal MetaClass()  {
                FactoryCreate( this ) ;
            }

            /// <summary>
            /// Start-up hook of the metaclass; its body is not in the tree, here it does nothing
            /// (the other layer metaclasses have empty constructors).
            /// </summary>
            private static void FactoryCreate( DRAROVEL_LayerSqlAbstract.MetaClass _meta ) {
            }

            static MetaClass() {
                Instance = new DRAROVEL_LayerSqlAbstract.MetaClass();
            }

            /// <inheritdoc/>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override Type ActualType() {
                return typeof( DRAROVEL_LayerSqlAbstract );
            }

            /// <inheritdoc/>
            public override Object @new() {
                // The class is abstract, so the metaclass cannot create instances and throws
                // instead.
                throw new Exception( "abstract method" );
            }
        }
        /// <summary>
        /// Per-cursor state. It is a struct held in an array, so code changes fields through
        /// cursorSql[i].field, which writes the array element itself; a copy in a local variable
        /// would leave the array unchanged.
        /// </summary>
        public struct T_cursorSql_LayerSql {
            public bool curInUse;
            /// <summary>
            /// Set by cursorFirst so the first cursorNext reads the already-loaded row without
            /// moving.
            /// </summary>
            public bool isFirst;
            /// <summary>
            /// The end flag cursorEof reports; set on an empty extent, after the last row and
            /// candidate, and on any cursor error.
            /// </summary>
            public bool isEof;
            /// <summary>
            /// When true, cursorNext checks every shape with isInScope because the query could not
            /// fully run in SQL.
            /// </summary>
            public bool fullSearch;
            /// <summary>
            /// The shape cursorShape returns; it may be one of the objects below or one built by a
            /// derived class.
            /// </summary>
            public DRAROVEL_Shape currShape;
            public DRAROVEL_ShapePoint currPoint;
            public DRAROVEL_ShapeArc currArc;
            public DRAROVEL_ShapePolygon currPolygon;
            public DRAROVEL_ShapeMultiPoint currMultipoint;
            public DRAROVEL_ShapeMultiPatch currMultiPatch;
            /// <summary>
            /// Set by GetShape during its range search so the results are ordered by UID whatever
            /// JoinPrimary says.
            /// </summary>
            public bool disableJoinPrimary;
        }
   }
}
