/*
 * Holds the SQL Server spatial command set as pairs of a numeric ID and a text template, plus
 * default type and column names. Each template has positional %s and %d slots, filled in order in
 * the style of the Format calls the layer uses. The <#...#> markers inside the text are not format
 * slots; several of them also appear as standalone constants such as SQL_GEO and SQL_MAX_GID. IDs
 * run from 0 to 67 without gaps, which matches the 68 given by SQL_COMMAND_COUNT and ID_END.
 */
namespace Internal
{
    using avEuQsNX65nYF5N6Zc;

    internal class MsSpatialSqlCommands
    {
        public MsSpatialSqlCommands()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        public const int VERSION_TAG = 9;

        public const int CACHE_LIMIT = 100;

        public const int BATCH_LIMIT = 500;

        public const int ID_CREATE_TABLE = 0;

        /// <summary>
        /// The slots in order are the table name, the key column, and then a column name with its
        /// type. The key is a plain integer primary key, so every insert must supply its value,
        /// unlike in the identity variant below.
        /// </summary>
        public const string SQL_CREATE_TABLE = "CREATE TABLE %s ( %s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s %s )";

        public const int ID_CREATE_TABLE_IDENTITY = 1;

        /// <summary>
        /// The key column fills the second and last slots, and the table name is reused to name the
        /// constraint. For example, table roads with key gid ends in CONSTRAINT PK_roads PRIMARY
        /// KEY CLUSTERED (gid ASC).
        /// </summary>
        public const string SQL_CREATE_TABLE_IDENTITY = "CREATE TABLE %s ( %s <#COUNTER#> NOT NULL, %s %s, CONSTRAINT PK_%s PRIMARY KEY CLUSTERED (%s ASC) )";

        public const int ID_DROP_TABLE = 2;

        public const string SQL_DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";

        public const int ID_SELECT_GEOMETRY_COLUMNS = 3;

        /// <summary>
        /// Both sides go through lower(), so the table name matches regardless of case. Both user
        /// tables ('U') and views ('V') are searched, and one row comes back per column whose type
        /// is geometry or geography.
        /// </summary>
        public const string SQL_SELECT_GEOMETRY_COLUMNS = "select o.name as tablename, c.name as <#geomcolumn#>, t.name as typename from sysobjects o, syscolumns c, systypes t where o.type in ('U','V') and ( t.name = 'geometry' or t.name = 'geography' ) and lower(o.name) = lower('%s') and o.id = c.id and c.xusertype=t.xusertype";

        public const int ID_SELECT_PRIMARY_KEY = 4;

        /// <summary>
        /// Returns the columns of the table's clustered index, which is indid 1 in sysindexkeys.
        /// Both slots filter by object name, so the same table name belongs in each. A table
        /// without a clustered index yields no rows.
        /// </summary>
        public const string SQL_SELECT_PRIMARY_KEY = "SELECT [name] FROM syscolumns WHERE [id] IN (SELECT [id] FROM sysobjects WHERE [name]='%s') AND colid IN (SELECT SIK.colid FROM sysindexkeys SIK JOIN sysobjects SO ON SIK.[id] = SO.[id] WHERE SIK.indid = 1  AND SO.[name] = '%s')";

        public const int ID_SELECT_SPATIAL_TABLES = 5;

        /// <summary>
        /// Each row packs the table and its schema into one string joined by ';', so table roads in
        /// schema dbo gives roads;dbo and readers must split on ';'. DISTINCT collapses a table
        /// with several spatial columns into one row.
        /// </summary>
        public const string SQL_SELECT_SPATIAL_TABLES = "SELECT DISTINCT TABLE_NAME+';'+TABLE_SCHEMA as TABLE_NAME FROM information_schema.columns WHERE data_type IN('geography', 'geometry')";

        public const int ID_SELECT_MAX_GID = 6;

        /// <summary>
        /// The slots are the UID column and then the table. The result column is named by the
        /// MAX_GID marker, and SQL_MAX_GID holds that same marker so the value can be found by
        /// name.
        /// </summary>
        public const string SQL_SELECT_MAX_GID = "SELECT <#MAX#>(%s) <#AS#> <#MAX_GID#> FROM %s";

        public const int ID_MAX_GID = 7;

        public const string SQL_MAX_GID = "<#MAX_GID#>";

        public const int ID_SELECT_INDEX_EXTENT = 8;

        /// <summary>
        /// Takes the bounding box stored with the table's spatial index tessellation instead of
        /// scanning the data, so it returns nothing for a table without a spatial index.
        /// </summary>
        public const string SQL_SELECT_INDEX_EXTENT = "select si.name, t.bounding_box_xmin AS XMIN, t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX, t.bounding_box_ymax AS YMAX from sys.spatial_index_tessellations t,sys.objects o,sys.spatial_indexes  si where o.name = '%s' and t.object_id = o.object_id and si.object_id = o.object_id ";

        public const int ID_SELECT_EXTENT = 9;

        /// <summary>
        /// Scans every row. The first and third envelope vertices are opposite corners, so the
        /// minimum over the first and the maximum over the third give the overall extent. The
        /// geometry column fills the first four slots and the table fills the last.
        /// </summary>
        public const string SQL_SELECT_EXTENT = "select min( %s.STEnvelope().STPointN(1).STX ) AS XMIN,        min( %s.STEnvelope().STPointN(1).STY ) AS YMIN,        max( %s.STEnvelope().STPointN(3).STX ) AS XMAX,        max( %s.STEnvelope().STPointN(3).STY ) AS YMAX from %s";

        public const int ID_XMIN = 10;

        /// <summary>
        /// SQL_GIS_XMIN through SQL_GIS_YMAX further down hold exactly the same marker texts under
        /// other IDs.
        /// </summary>
        public const string SQL_XMIN = "<#XMIN#>";

        public const int ID_YMIN = 11;

        public const string SQL_YMIN = "<#YMIN#>";

        public const int ID_XMAX = 12;

        public const string SQL_XMAX = "<#XMAX#>";

        public const int ID_YMAX = 13;

        public const string SQL_YMAX = "<#YMAX#>";

        public const int ID_SELECT_TABLE_WHERE = 14;

        public const string SQL_SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s";

        public const int ID_SELECT_TABLE_WHERE_EX = 15;

        /// <summary>
        /// The text is identical to SQL_SELECT_TABLE_WHERE; only the ID differs.
        /// </summary>
        public const string SQL_SELECT_TABLE_WHERE_EX = "SELECT * FROM %s WHERE %s";

        public const int ID_SELECT_JOIN_EMPTY = 16;

        /// <summary>
        /// WHERE 1=0 makes the join return no rows, so running it yields only the combined column
        /// layout of the two tables, aliased C and V. The last two slots are the join columns.
        /// </summary>
        public const string SQL_SELECT_JOIN_EMPTY = "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s";

        public const int ID_SELECT_COLUMNS_SCHEMA = 17;

        public const string SQL_SELECT_COLUMNS_SCHEMA = "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'";

        public const int ID_SELECT_COLUMNS = 18;

        /// <summary>
        /// Unlike the schema-qualified form above, this one can return columns of same-named tables
        /// from several schemas at once.
        /// </summary>
        public const string SQL_SELECT_COLUMNS = "select column_name, is_nullable, column_default from information_schema.columns where table_name='%s'";

        public const int ID_SELECT_SHAPE = 19;

        /// <summary>
        /// Fetches one record by UID from the column list, the table, the UID column and a
        /// whole-number UID. The &lt;#GEO#&gt; marker aliases the table so that its columns can be
        /// qualified.
        /// </summary>
        public const string SQL_SELECT_SHAPE = "SELECT %s FROM %s <#GEO#> WHERE  (<#GEO#>.%s=%d)";

        public const int ID_SELECT_EXTENT_FILTER_WHERE = 20;

        /// <summary>
        /// The search window is a closed five-point WKT ring, so the last pair must repeat the
        /// first. For example, window 0,0 to 10,5 gives POLYGON((0 0, 10 0, 10 5, 0 5, 0 0)). The
        /// slot before ::STGeomFromText takes the type name geometry or geography, and the slot
        /// after the ring takes the SRID. Filter(...)=1 is an index-based test and can pass rows
        /// that only lie near the window.
        /// </summary>
        public const string SQL_SELECT_EXTENT_FILTER_WHERE = "SELECT %s FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";

        public const int ID_SELECT_JOIN_EXTENT_FILTER_WHERE = 21;

        /// <summary>
        /// Each JOIN form adds V.* and a second table aliased V, matched on
        /// &lt;#GEO#&gt;.key=V.key. Every query family from here on comes as a plain form and a
        /// JOIN form built this way.
        /// </summary>
        public const string SQL_SELECT_JOIN_EXTENT_FILTER_WHERE = "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_EXTENT_FILTER = 22;

        public const string SQL_SELECT_EXTENT_FILTER = "SELECT %s FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

        public const int ID_SELECT_JOIN_EXTENT_FILTER = 23;

        public const string SQL_SELECT_JOIN_EXTENT_FILTER = "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_EXTENT_FILTER_UID_WHERE = 24;

        /// <summary>
        /// The UID variants put an extra condition first inside parentheses, so any OR it contains
        /// cannot bind with the ANDs that follow. SQL_FILTER_UID and SQL_FILTER_UID_RANGE produce
        /// conditions of that shape.
        /// </summary>
        public const string SQL_SELECT_EXTENT_FILTER_UID_WHERE = "SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

        public const int ID_SELECT_JOIN_EXTENT_FILTER_UID_WHERE = 25;

        public const string SQL_SELECT_JOIN_EXTENT_FILTER_UID_WHERE = "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_EXTENT_FILTER_UID = 26;

        public const string SQL_SELECT_EXTENT_FILTER_UID = "SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

        public const int ID_SELECT_JOIN_EXTENT_FILTER_UID = 27;

        public const string SQL_SELECT_JOIN_EXTENT_FILTER_UID = "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_WHERE = 28;

        public const string SQL_SELECT_WHERE = "SELECT %s FROM %s <#GEO#> WHERE %s %s";

        public const int ID_SELECT_JOIN_WHERE = 29;

        public const string SQL_SELECT_JOIN_WHERE = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT = 30;

        public const string SQL_SELECT = "SELECT %s FROM %s <#GEO#> %s";

        public const int ID_SELECT_JOIN = 31;

        public const string SQL_SELECT_JOIN = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_UID_WHERE = 32;

        public const string SQL_SELECT_UID_WHERE = "SELECT %s FROM %s <#GEO#> WHERE %s AND %s %s";

        public const int ID_SELECT_JOIN_UID_WHERE = 33;

        public const string SQL_SELECT_JOIN_UID_WHERE = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";

        public const int ID_SELECT_UID = 34;

        public const string SQL_SELECT_UID = "SELECT %s FROM %s <#GEO#> WHERE %s %s";

        public const int ID_SELECT_JOIN_UID = 35;

        public const string SQL_SELECT_JOIN_UID = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

        public const int ID_DELETE_SHAPE = 36;

        /// <summary>
        /// The UID slot is %d, so the key must be numeric and is written unquoted.
        /// </summary>
        public const string SQL_DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";

        public const int ID_UPDATE_RECORD = 37;

        /// <summary>
        /// The whole SET clause is passed pre-built as a single slot.
        /// </summary>
        public const string SQL_UPDATE_RECORD = "UPDATE %s SET %s WHERE %s=%d";

        public const int ID_INSERT_RECORD = 38;

        public const string SQL_INSERT_RECORD = "INSERT INTO %s (%s) VALUES (%s)";

        public const int ID_ALTER_DROP_COLUMN = 39;

        public const string SQL_ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> %s";

        public const int ID_ALTER_ADD_STRING = 40;

        /// <summary>
        /// The length goes in as %d, so a VARCHAR column cannot be added without a numeric size.
        /// </summary>
        public const string SQL_ALTER_ADD_STRING = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

        public const int ID_ALTER_ADD_MEMO = 41;

        public const string SQL_ALTER_ADD_MEMO = "ALTER TABLE %s ADD %s <#CLOB#>";

        public const int ID_ALTER_ALTER_STRING = 42;

        public const string SQL_ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

        public const int ID_ALTER_ADD_DATE = 43;

        public const string SQL_ALTER_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";

        public const int ID_ALTER_ADD_BOOLEAN = 44;

        public const string SQL_ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD %s <#LOGICAL#>";

        public const int ID_ALTER_ADD_INTEGER = 45;

        public const string SQL_ALTER_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";

        public const int ID_ALTER_ADD_BIGINT = 46;

        public const string SQL_ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";

        public const int ID_ALTER_ADD_FLOAT = 47;

        public const string SQL_ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#DOUBLE#>";

        public const int ID_FILTER_UID = 48;

        /// <summary>
        /// For example, column gid and UID 42 give gid=42.
        /// </summary>
        public const string SQL_FILTER_UID = "%s=%d";

        public const int ID_FILTER_UID_RANGE = 49;

        /// <summary>
        /// The column fills the first and third slots, so gid, 10, gid, 20 give (gid&gt;=10) and
        /// (gid&lt;=20), inclusive at both ends.
        /// </summary>
        public const string SQL_FILTER_UID_RANGE = "(%s>=%d) and (%s<=%d)";

        public const int ID_MAX_NAMELENGTH = 50;

        public const string SQL_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";

        public const int ID_MAX_TEXTLENGTH = 51;

        public const string SQL_MAX_TEXTLENGTH = "<#MAX_TEXTLENGTH#>";

        public const int ID_GIS_XMIN = 52;

        public const string SQL_GIS_XMIN = "<#XMIN#>";

        public const int ID_GIS_XMAX = 53;

        public const string SQL_GIS_XMAX = "<#XMAX#>";

        public const int ID_GIS_YMIN = 54;

        public const string SQL_GIS_YMIN = "<#YMIN#>";

        public const int ID_GIS_YMAX = 55;

        public const string SQL_GIS_YMAX = "<#YMAX#>";

        public const int ID_GEOMETRY_TYPE = 56;

        public const string SQL_GEOMETRY_TYPE = "<#GEOMETRY_TYPE#>";

        public const int ID_GEOMETRY_COLUMN = 57;

        public const string SQL_GEOMETRY_COLUMN = "<#geomcolumn#>";

        public const int ID_TABLE_NAME = 58;

        public const string SQL_TABLE_NAME = "<#tablename#>";

        public const int ID_F_TABLE_NAME = 59;

        public const string SQL_F_TABLE_NAME = "<#F_TABLE_NAME#>";

        public const int ID_GID = 60;

        public const string SQL_GID = "<#GID#>";

        public const int ID_GEO = 61;

        public const string SQL_GEO = "<#GEO#>";

        public const int ID_CREATE_INDEX = 62;

        public const string SQL_CREATE_INDEX = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";

        public const int ID_CREATE_SPATIAL_INDEX_GEOMETRY = 63;

        /// <summary>
        /// Geometry grids need an explicit bounding box, so four coordinate slots follow. The index
        /// name is the first slot plus _SIDX, and SQL_DROP_SPATIAL_INDEX builds the name with the
        /// same suffix.
        /// </summary>
        public const string SQL_CREATE_SPATIAL_INDEX_GEOMETRY = "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) USING GEOMETRY_GRID  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";

        public const int ID_CREATE_SPATIAL_INDEX_GEOGRAPHY = 64;

        /// <summary>
        /// No bounding box is given because geography grids cover the whole globe.
        /// </summary>
        public const string SQL_CREATE_SPATIAL_INDEX_GEOGRAPHY = "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) USING GEOGRAPHY_GRID ";

        public const int ID_DROP_SPATIAL_INDEX = 65;

        public const string SQL_DROP_SPATIAL_INDEX = "DROP INDEX %s_SIDX ON %s";

        public const int ID_INSERT_IDENTITY = 66;

        /// <summary>
        /// Runs as one batch: identity insert is switched on, one row with an explicit key is
        /// inserted, and the switch is turned off again. The table fills the first, second and last
        /// slots, so the arguments run, for example, roads, roads, gid, 42, roads.
        /// </summary>
        public const string SQL_INSERT_IDENTITY = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( %s ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";

        public const int ID_SELECT_IDENTITY = 67;

        public const string SQL_SELECT_IDENTITY = "SELECT @@IDENTITY AS '<#GID#>'";

        public const int ID_END = 68;

        /// <summary>
        /// IDs 0 through 67 give 68 commands, and ID_END holds the same number, one past the last
        /// ID.
        /// </summary>
        public const int SQL_COMMAND_COUNT = 68;

        /// <summary>
        /// These lowercase spellings match the literal type names tested in
        /// SQL_SELECT_GEOMETRY_COLUMNS and SQL_SELECT_SPATIAL_TABLES.
        /// </summary>
        public const string GEOMETRY_TYPE_NAME = "geometry";

        public const string GEOGRAPHY_TYPE_NAME = "geography";

        public const string DEFAULT_UID_COLUMN = "gid";

        public const string DEFAULT_GEOMETRY_COLUMN = "geom";

        public const string METHOD_REBUILD_SPATIAL_INDEX = "DRAROVEL_LayerSqlMsSpatial.RebuildSpatialIndex";
    }
}
