/*
 * Holds the fixed SQL text that SQL layers build their statements from, each template paired with
 * an integer ID constant. Templates mix two kinds of placeholder: printf-style slots (%s, %d)
 * filled positionally, and <#...#> tokens left in the string as written, including table names,
 * column names and type names. The statements cover the layer registry table, per-layer geometry
 * and feature tables, extent queries joining the two through UID, SQLite R*Tree spatial indexes
 * kept in step by triggers, and a change log fed by triggers and gated by a registry table. The
 * constant block holds no state and defines no call order.
 */
namespace Internal
{
    /// <summary>
    ///   SQL command templates used by SQL layers.
    /// </summary>
    internal class SqlLayerCommands
    {
        public const int LIMIT_LOW = 99;
        public const int LIMIT_DEFAULT = 100;
        public const int LIMIT_HIGH = 500;
        /// <summary>
        /// The IDs below run without gaps from ID_SQL_FIRST (0) to ID_SQL_LAST (95); a new template
        /// keeps that range contiguous only if it takes the next number and ID_SQL_LAST is raised
        /// to match.
        /// </summary>
        public const int ID_SQL_FIRST = 0;
        /// <summary>
        /// Registry of layers with one row per layer: its name, its extent as four doubles, its
        /// shape type and its spatial reference text; SQL_CREATE_LAYER_INDEX makes the name unique.
        /// </summary>
        public const string SQL_CREATE_LAYER_TABLE = "CREATE TABLE <#ttkGISLayerSQL#> ( <#NAME#> <#VARCHAR#>(64),<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#SHAPETYPE#> <#SMALLINT#>, <#SRTEXT#> <#VARCHAR(2048)#>)";
        public const int ID_SQL_CREATE_LAYER_TABLE = 0;
        /// <summary>
        /// Per-layer geometry table whose slot is the table name; UID is the primary key, the four
        /// bounds are NOT NULL, and the shape itself is stored as a blob.
        /// </summary>
        public const string SQL_CREATE_GEOMETRY_TABLE = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#> NOT NULL, <#XMAX#> <#DOUBLE#> NOT NULL,<#YMIN#> <#DOUBLE#> NOT NULL, <#YMAX#> <#DOUBLE#> NOT NULL,<#SHAPETYPE#> <#SMALLINT#>,<#GEOMETRY#> <#BLOB#>)";
        public const int ID_SQL_CREATE_GEOMETRY_TABLE = 1;
        /// <summary>
        /// The feature table starts with only the UID key, and attribute columns are added later
        /// through the SQL_ADD_* templates; UID is what the join templates use to match feature
        /// rows to geometry rows.
        /// </summary>
        public const string SQL_CREATE_FEATURES_TABLE = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>)";
        public const int ID_SQL_CREATE_FEATURES_TABLE = 2;
        public const string SQL_DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
        public const int ID_SQL_DROP_TABLE = 3;
        public const string SQL_CREATE_LAYER_INDEX = "CREATE UNIQUE INDEX <#ttkGISLayerSQL#><#_IDX_#><#NAME#> ON <#ttkGISLayerSQL#> (<#NAME#>)";
        public const int ID_SQL_CREATE_LAYER_INDEX = 4;
        /// <summary>
        /// The same table name fills both slots, once as the index name prefix and once as the
        /// indexed table, and the &lt;#DESC#&gt; tokens allow a descending UID index.
        /// </summary>
        public const string SQL_CREATE_UID_INDEX = "CREATE UNIQUE <#DESC_IB#> INDEX %s<#_IDX_#><#UID#> ON %s (<#UID#> <#DESC#>)";
        public const int ID_SQL_CREATE_UID_INDEX = 5;
        /// <summary>
        /// This and the three indexes after it put one single-column index on each bound, so the
        /// index name is the table name followed by the index marker and the column, for example a
        /// table "roads" gives roads, the marker, then XMIN.
        /// </summary>
        public const string SQL_CREATE_XMIN_INDEX = "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)";
        public const int ID_SQL_CREATE_XMIN_INDEX = 6;
        public const string SQL_CREATE_XMAX_INDEX = "CREATE INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#>)";
        public const int ID_SQL_CREATE_XMAX_INDEX = 7;
        public const string SQL_CREATE_YMIN_INDEX = "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)";
        public const int ID_SQL_CREATE_YMIN_INDEX = 8;
        public const string SQL_CREATE_YMAX_INDEX = "CREATE INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#>)";
        public const int ID_SQL_CREATE_YMAX_INDEX = 9;
        /// <summary>
        /// Slots in order are name, xmin, xmax, ymin, ymax, shape type (%d) and spatial reference
        /// text; the bounds are unquoted %s, so they must arrive already formatted as SQL numbers.
        /// </summary>
        public const string SQL_INSERT_LAYER_WITH_SRTEXT = "INSERT INTO <#ttkGISLayerSQL#> VALUES('%s',%s,%s,%s,%s,%d,'%s')";
        public const int ID_SQL_INSERT_LAYER_WITH_SRTEXT = 10;
        /// <summary>
        /// This insert names its columns because it leaves out SRTEXT, which the positional VALUES
        /// list of the template above requires.
        /// </summary>
        public const string SQL_INSERT_LAYER = "INSERT INTO <#ttkGISLayerSQL#> (<#NAME#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>) VALUES('%s',%s,%s,%s,%s,%d)";
        public const int ID_SQL_INSERT_LAYER = 11;
        /// <summary>
        /// The slot order differs from the insert: four bounds, shape type and SRTEXT come first,
        /// and the layer name used in the WHERE comes last.
        /// </summary>
        public const string SQL_UPDATE_LAYER_WITH_SRTEXT = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d, <#SRTEXT#>='%s' WHERE <#NAME#>='%s'";
        public const int ID_SQL_UPDATE_LAYER_WITH_SRTEXT = 12;
        public const string SQL_UPDATE_LAYER = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d WHERE <#NAME#>='%s'";
        public const int ID_SQL_UPDATE_LAYER = 13;
        public const string SQL_SELECT_LAYER = "SELECT * FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'";
        public const int ID_SQL_SELECT_LAYER = 14;
        public const string SQL_SELECT_LAYER_LIST = "SELECT <#NAME#>, <#SHAPETYPE#> FROM <#ttkGISLayerSQL#>";
        public const int ID_SQL_SELECT_LAYER_LIST = 15;
        public const string SQL_SELECT_TABLE = "SELECT * FROM %s";
        public const int ID_SQL_SELECT_TABLE = 16;
        public const string SQL_SELECT_TABLE_COLUMNS = "SELECT %s FROM %s";
        public const int ID_SQL_SELECT_TABLE_COLUMNS = 17;
        /// <summary>
        /// SQL_SELECT_TABLE_WHERE and SQL_SELECT_TABLE_FILTER have the same text under separate
        /// IDs; the slots are column list, table and condition.
        /// </summary>
        public const string SQL_SELECT_TABLE_WHERE = "SELECT %s FROM %s WHERE %s";
        public const int ID_SQL_SELECT_TABLE_WHERE = 18;
        public const string SQL_SELECT_TABLE_FILTER = "SELECT %s FROM %s WHERE %s";
        public const int ID_SQL_SELECT_TABLE_FILTER = 19;
        /// <summary>
        /// Slots are feature columns, feature table, geometry table and UID (%d); each table gets
        /// an alias token, and rows are matched on equal UID.
        /// </summary>
        public const string SQL_SELECT_JOIN_UID = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#UID#>=%d) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_UID = 20;
        /// <summary>
        /// The extent test is a strict overlap: the four slots are the query xmin, xmax, ymin and
        /// ymax, compared as XMAX&gt;xmin, XMIN&lt;xmax, YMAX&gt;ymin and YMIN&lt;ymax. With a
        /// query xmin of 10, a shape whose XMAX is 10 fails 10&gt;10 and is left out. The extra %s
        /// after the test is inserted as-is, so it must begin with its own AND or be empty.
        /// </summary>
        public const string SQL_SELECT_JOIN_EXTENT = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE   <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_EXTENT = 21;
        /// <summary>
        /// Same as SQL_SELECT_JOIN_EXTENT, but a bracketed caller condition comes first, in the
        /// slot after the geometry table.
        /// </summary>
        public const string SQL_SELECT_JOIN_EXTENT_WHERE = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE  (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND     <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_EXTENT_WHERE = 22;
        /// <summary>
        /// The %s before the UID match has no connective after it, so any text placed there must
        /// end with AND or be empty.
        /// </summary>
        public const string SQL_SELECT_JOIN = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE %s    (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN = 23;
        /// <summary>
        /// The caller condition is bracketed, and the following free %s sits before the AND, so it
        /// must itself start with a connective when not empty.
        /// </summary>
        public const string SQL_SELECT_JOIN_WHERE = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) %s AND  (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_WHERE = 24;
        /// <summary>
        /// The result is aliased with the same token that SQL_MAX_UID holds, so the column can be
        /// read back under that name.
        /// </summary>
        public const string SQL_SELECT_MAX_UID = "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s";
        public const int ID_SQL_SELECT_MAX_UID = 25;
        public const string SQL_MAX_UID = "<#MAX_UID#>";
        public const int ID_SQL_MAX_UID = 26;
        public const string SQL_DELETE_SHAPE = "DELETE FROM %S WHERE <#UID#>=%d";
        public const int ID_SQL_DELETE_SHAPE = 27;
        public const string SQL_DELETE_LAYER = "DELETE FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'";
        public const int ID_SQL_DELETE_LAYER = 28;
        /// <summary>
        /// This is a SET list using named parameters; the geometry takes its own
        /// &lt;#:GEOMETRY#&gt; token instead of a colon prefix like the other five.
        /// </summary>
        public const string SQL_UPDATE_GEOMETRY_PARAMS = "<#XMIN#>=:<#XMIN#>,<#XMAX#>=:<#XMAX#>,<#YMIN#>=:<#YMIN#>,<#YMAX#>=:<#YMAX#>,<#SHAPETYPE#>=:<#SHAPETYPE#>,<#GEOMETRY#>=<#:GEOMETRY#> ";
        public const int ID_SQL_UPDATE_GEOMETRY_PARAMS = 29;
        public const string SQL_UPDATE_BY_KEY = "UPDATE %s SET %s WHERE %s=%s";
        public const int ID_SQL_UPDATE_BY_KEY = 30;
        /// <summary>
        /// Slots are table, SET list, key column, parameter name (placed after the colon) and a
        /// trailing clause appended after the key test.
        /// </summary>
        public const string SQL_UPDATE_BY_PARAM = "UPDATE %s SET %s WHERE %s=:%s %s";
        public const int ID_SQL_UPDATE_BY_PARAM = 31;
        public const string SQL_UPDATE_WHERE = "UPDATE %s SET %s WHERE %s";
        public const int ID_SQL_UPDATE_WHERE = 32;
        public const string SQL_UID_COLUMN = "<#UID#>";
        public const int ID_SQL_UID_COLUMN = 33;
        public const string SQL_UID_PARAM = ":<#UID#>";
        public const int ID_SQL_UID_PARAM = 34;
        /// <summary>
        /// SQL_GEOMETRY_COLUMNS and SQL_GEOMETRY_PARAMS list the same seven fields in the same
        /// order, so they line up as the column and value lists of SQL_INSERT.
        /// </summary>
        public const string SQL_GEOMETRY_COLUMNS = "<#UID#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>,<#GEOMETRY#>";
        public const int ID_SQL_GEOMETRY_COLUMNS = 35;
        public const string SQL_GEOMETRY_PARAMS = ":<#UID#>,:<#XMIN#>,:<#XMAX#>,:<#YMIN#>,:<#YMAX#>,:<#SHAPETYPE#>,<#:GEOMETRY#>";
        public const int ID_SQL_GEOMETRY_PARAMS = 36;
        public const string SQL_INSERT = "INSERT INTO %s ( %s ) VALUES ( %s )";
        public const int ID_SQL_INSERT = 37;
        /// <summary>
        /// The trailing %s is appended after VALUES, and SQL_RETURNING_GEOMETRY is text of that
        /// shape.
        /// </summary>
        public const string SQL_INSERT_RETURNING = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
        public const int ID_SQL_INSERT_RETURNING = 38;
        public const string SQL_RETURNING_GEOMETRY = "returning <#GEOMETRY#> into :<#GEOMETRY#>";
        public const int ID_SQL_RETURNING_GEOMETRY = 39;
        /// <summary>
        /// The column name is wrapped in quote tokens, which SQL_ADD_* leave out.
        /// </summary>
        public const string SQL_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
        public const int ID_SQL_DROP_COLUMN = 40;
        /// <summary>
        /// Slots are table, column and length (%d); the &lt;#VARCHAR_TYPE#&gt; token follows the
        /// length inside the parentheses.
        /// </summary>
        public const string SQL_ADD_VARCHAR = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";
        public const int ID_SQL_ADD_VARCHAR = 41;
        public const string SQL_ADD_CLOB = "ALTER TABLE %s ADD %s <#CLOB#>";
        public const int ID_SQL_ADD_CLOB = 42;
        public const string SQL_ALTER_VARCHAR = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int ID_SQL_ALTER_VARCHAR = 43;
        public const string SQL_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int ID_SQL_ADD_DATE = 44;
        public const string SQL_ADD_LOGICAL = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int ID_SQL_ADD_LOGICAL = 45;
        public const string SQL_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int ID_SQL_ADD_INTEGER = 46;
        public const string SQL_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int ID_SQL_ADD_BIGINT = 47;
        public const string SQL_ADD_DOUBLE = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int ID_SQL_ADD_DOUBLE = 48;
        /// <summary>
        /// Worked example: "%s=%d" with UID and 5 gives UID=5.
        /// </summary>
        public const string SQL_FILTER_UID = "%s=%d";
        public const int ID_SQL_FILTER_UID = 49;
        /// <summary>
        /// Both ends are inclusive: the column name is given twice, so UID, 10, UID, 20 gives
        /// (UID&gt;=10) and (UID&lt;=20).
        /// </summary>
        public const string SQL_FILTER_UID_RANGE = "(%s>=%d) and (%s<=%d)";
        public const int ID_SQL_FILTER_UID_RANGE = 50;
        public const string SQL_FILTER_NAME = "<#NAME#>='%s'";
        public const int ID_SQL_FILTER_NAME = 51;
        public const string SQL_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
        public const int ID_SQL_MAX_NAMELENGTH = 52;
        public const string SQL_MAX_TEXTLENGTH = "<#MAX_TEXTLENGTH#>";
        public const int ID_SQL_MAX_TEXTLENGTH = 53;
        /// <summary>
        /// The constants from here to SQL_LOG are bare tokens for single names, which let code
        /// refer to a table, column or alias apart from a whole statement.
        /// </summary>
        public const string SQL_LAYER_TABLE = "<#ttkGISLayerSQL#>";
        public const int ID_SQL_LAYER_TABLE = 54;
        public const string SQL_NAME = "<#NAME#>";
        public const int ID_SQL_NAME = 55;
        public const string SQL_XMIN = "<#XMIN#>";
        public const int ID_SQL_XMIN = 56;
        public const string SQL_XMAX = "<#XMAX#>";
        public const int ID_SQL_XMAX = 57;
        public const string SQL_YMIN = "<#YMIN#>";
        public const int ID_SQL_YMIN = 58;
        public const string SQL_YMAX = "<#YMAX#>";
        public const int ID_SQL_YMAX = 59;
        public const string SQL_SHAPETYPE = "<#SHAPETYPE#>";
        public const int ID_SQL_SHAPETYPE = 60;
        public const string SQL_SRTEXT = "<#SRTEXT#>";
        public const int ID_SQL_SRTEXT = 61;
        public const string SQL_UID = "<#UID#>";
        public const int ID_SQL_UID = 62;
        public const string SQL_GEOMETRY = "<#GEOMETRY#>";
        public const int ID_SQL_GEOMETRY = 63;
        public const string SQL_GEOMETRY_PARAM = "<#:GEOMETRY#>";
        public const int ID_SQL_GEOMETRY_PARAM = 64;
        /// <summary>
        /// These two casts turn a hex string into binary in different dialects: DECODE(...,'hex')
        /// and a BLOB of an x'...' literal. The Ado layer fills such a cast with the output of
        /// shapeToHex.
        /// </summary>
        public const string SQL_GEOMETRY_CAST_HEX = "DECODE('%s', 'hex')";
        public const int ID_SQL_GEOMETRY_CAST_HEX = 65;
        public const string SQL_GEOMETRY_CAST_BLOB = "BLOB(x'%s')";
        public const int ID_SQL_GEOMETRY_CAST_BLOB = 66;
        public const string SQL_PARAMS_LIST = "<#UID#>=#13#10<#XMIN#>=#13#10<#XMAX#>=#13#10<#YMIN#>=#13#10<#YMAX#>=#13#10<#SHAPETYPE#>=#13#10<#GEOMETRY#>=#13#10";
        public const int ID_SQL_PARAMS_LIST = 67;
        public const string SQL_GEO = "<#GEO#>";
        public const int ID_SQL_GEO = 68;
        public const string SQL_FEA = "<#FEA#>";
        public const int ID_SQL_FEA = 69;
        public const string SQL_IDX = "<#IDX#>";
        public const int ID_SQL_IDX = 70;
        public const string SQL_LOG = "<#LOG#>";
        public const int ID_SQL_LOG = 71;
        /// <summary>
        /// This lists a table's columns in declaration order through information_schema, given
        /// schema and table slots, and leaves out columns that match the &lt;#WKB#&gt; pattern.
        /// </summary>
        public const string SQL_SELECT_COLUMN_NAMES = "SELECT column_name FROM information_schema.columns WHERE table_schema='%s' and table_name='%s' AND column_name NOT LIKE '<#WKB#>' ORDER BY ordinal_position";
        public const int ID_SQL_SELECT_COLUMN_NAMES = 72;
        public const string SQL_COLUMN_NAME = "<#COLUMN_NAME#>";
        public const int ID_SQL_COLUMN_NAME = 73;
        public const string SQL_SELECT_CATALOG_SCHEMA = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";
        public const int ID_SQL_SELECT_CATALOG_SCHEMA = 74;
        /// <summary>
        /// Looks a table up by name in sqlite_master, so an empty result means the table does not
        /// exist.
        /// </summary>
        public const string SQL_SELECT_SQLITE_TABLE = "select * from sqlite_master where type='table' and name='%s'";
        public const int ID_SQL_SELECT_SQLITE_TABLE = 75;
        /// <summary>
        /// The extent test runs in a subquery against the table in the fourth slot, and the
        /// geometry rows are then picked by UID IN that result. Extent slots follow it in xmin,
        /// xmax, ymin, ymax order, followed by a free clause.
        /// </summary>
        public const string SQL_SELECT_JOIN_RTREE_EXTENT = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_RTREE_EXTENT = 76;
        /// <summary>
        /// The bracketed caller condition comes in the fourth slot, pushing the subquery's table to
        /// fifth.
        /// </summary>
        public const string SQL_SELECT_JOIN_RTREE_EXTENT_WHERE = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";
        public const int ID_SQL_SELECT_JOIN_RTREE_EXTENT_WHERE = 77;
        /// <summary>
        /// This uses SQLite's rtree virtual table module, with UID as the id and one min/max pair
        /// per axis.
        /// </summary>
        public const string SQL_CREATE_RTREE = "CREATE VIRTUAL TABLE %s USING rtree( <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> )";
        public const int ID_SQL_CREATE_RTREE = 78;
        /// <summary>
        /// This copies every row's bounds into the rtree. INSERT OR IGNORE skips UIDs already
        /// present, so running the fill again does not fail on existing entries.
        /// </summary>
        public const string SQL_FILL_RTREE = "INSERT OR IGNORE INTO %s (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>) SELECT <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> FROM %s";
        public const int ID_SQL_FILL_RTREE = 79;
        /// <summary>
        /// Slots are trigger name suffix, source table and rtree table, and removing a source row
        /// removes its rtree entry.
        /// </summary>
        public const string SQL_TRIGGER_RTREE_DELETE = "CREATE TRIGGER IF NOT EXISTS \"tad_%s\" AFTER DELETE ON \"%s\" FOR EACH ROW BEGIN  DELETE FROM \"%s\" WHERE <#UID#> = OLD.\"<#UID#>\"; END ";
        public const int ID_SQL_TRIGGER_RTREE_DELETE = 80;
        /// <summary>
        /// When both minimums exceed their maximums, the row is stored as a point at (XMIN, YMIN),
        /// writing each minimum as both ends. For example, XMIN=5, XMAX=3, YMIN=7, YMAX=2 gives the
        /// box 5..5 by 7..7.
        /// </summary>
        public const string SQL_TRIGGER_RTREE_INSERT_POINT = "CREATE TRIGGER IF NOT EXISTS \"tai1_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMIN#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMIN#>\");END ";
        public const int ID_SQL_TRIGGER_RTREE_INSERT_POINT = 81;
        /// <summary>
        /// Rows with ordered bounds on both axes are copied as they stand; this trigger and the one
        /// above have distinct names, so both can exist on one table.
        /// </summary>
        public const string SQL_TRIGGER_RTREE_INSERT = "CREATE TRIGGER IF NOT EXISTS \"tai2_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" <= NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" <= NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMAX#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMAX#>\");END ";
        public const int ID_SQL_TRIGGER_RTREE_INSERT = 82;
        /// <summary>
        /// On update, each axis is fixed separately: if the new minimum is above the maximum, the
        /// maximum is set to the minimum, so XMIN=5, XMAX=3 is stored as 5..5.
        /// </summary>
        public const string SQL_TRIGGER_RTREE_UPDATE = "CREATE TRIGGER IF NOT EXISTS \"tau_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW BEGIN   UPDATE \"%s\" SET \"<#XMIN#>\" = NEW.\"<#XMIN#>\", \"<#XMAX#>\" = CASE WHEN NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\" THEN NEW.\"<#XMIN#>\" ELSE NEW.\"<#XMAX#>\" END, \"<#YMIN#>\" = NEW.\"<#YMIN#>\", \"<#YMAX#>\" = CASE WHEN NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\" THEN NEW.\"<#YMIN#>\" ELSE NEW.\"<#YMAX#>\" END WHERE \"<#UID#>\" = NEW.\"<#UID#>\"; END ";
        public const int ID_SQL_TRIGGER_RTREE_UPDATE = 83;
        /// <summary>
        /// Log rows record an action letter, the time, the shape UID and a status defaulting to 0;
        /// the ID column autoincrements.
        /// </summary>
        public const string SQL_CREATE_LOG_TABLE = "CREATE TABLE %s ( ID INTEGER PRIMARY KEY ASC AUTOINCREMENT NOT NULL,  ACTION_TYPE CHAR(1),  ACTION_DATE DATETIME,  SHAPE_UID <#INTEGER#>,  STATUS <#INTEGER#> DEFAULT (0) )";
        public const int ID_SQL_CREATE_LOG_TABLE = 84;
        /// <summary>
        /// The unique (ACTION_TYPE, SHAPE_UID) pair keeps at most one row per action per shape,
        /// which the triggers' INSERT OR IGNORE relies on.
        /// </summary>
        public const string SQL_CREATE_LOG_INDEX = "CREATE UNIQUE INDEX %s<#_IDX_#> ON %s (ACTION_TYPE,SHAPE_UID)";
        public const int ID_SQL_CREATE_LOG_INDEX = 85;
        /// <summary>
        /// One row per logged layer name, with ENABLED defaulting to 1; the log triggers read that
        /// flag for the layer before writing.
        /// </summary>
        public const string SQL_CREATE_LOG_REGISTRY = "CREATE TABLE <#ttkGISLayerLOG#> (  <#NAME#> <#VARCHAR#>(64) PRIMARY KEY NOT NULL UNIQUE,  ENABLED BOOLEAN DEFAULT (1) )";
        public const int ID_SQL_CREATE_LOG_REGISTRY = 86;
        public const string SQL_CREATE_LOG_REGISTRY_INDEX = "CREATE UNIQUE INDEX <#ttkGISLayerLOG#><#_IDX_#><#NAME#> ON <#ttkGISLayerLOG#> (<#NAME#>)";
        public const int ID_SQL_CREATE_LOG_REGISTRY_INDEX = 87;
        public const string SQL_DELETE_LOG_REGISTRY = "DELETE FROM <#ttkGISLayerLOG#> WHERE <#NAME#>='%s'";
        public const int ID_SQL_DELETE_LOG_REGISTRY = 88;
        /// <summary>
        /// The second slot goes into ENABLED as quoted text.
        /// </summary>
        public const string SQL_INSERT_LOG_REGISTRY = "INSERT INTO <#ttkGISLayerLOG#> VALUES('%s','%s')";
        public const int ID_SQL_INSERT_LOG_REGISTRY = 89;
        /// <summary>
        /// Here ENABLED takes an unquoted slot, so the value is written as a literal such as 0 or
        /// 1.
        /// </summary>
        public const string SQL_UPDATE_LOG_REGISTRY = "UPDATE <#ttkGISLayerLOG#> SET ENABLED=%s WHERE <#NAME#>='%s'";
        public const int ID_SQL_UPDATE_LOG_REGISTRY = 90;
        /// <summary>
        /// The first update of a shape inserts a 'U' row. On later updates the insert is ignored,
        /// changes() then reports 0, and the existing 'U' row only gets its date refreshed. Slots
        /// are trigger suffix, table, registry name, log table and log table again.
        /// </summary>
        public const string SQL_TRIGGER_LOG_UPDATE = "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID  );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ;";
        public const int ID_SQL_TRIGGER_LOG_UPDATE = 91;
        /// <summary>
        /// Apart from whitespace this is the same statement as SQL_TRIGGER_LOG_UPDATE, with the
        /// same trigger name, so IF NOT EXISTS keeps whichever is created first.
        /// </summary>
        public const string SQL_TRIGGER_LOG_UPDATE_EX = "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ; ";
        public const int ID_SQL_TRIGGER_LOG_UPDATE_EX = 92;
        /// <summary>
        /// A repeat 'I' for the same UID is ignored, so the first insert time is kept.
        /// </summary>
        public const string SQL_TRIGGER_LOG_INSERT = "CREATE TRIGGER IF NOT EXISTS \"tai_log_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'I', datetime('now'), NEW.uid ); end ;";
        public const int ID_SQL_TRIGGER_LOG_INSERT = 93;
        /// <summary>
        /// This trigger runs BEFORE DELETE and uses INSERT OR IGNORE, so a second D for the same UID
        /// keeps the existing row and the delete goes ahead.
        /// </summary>
        public const string SQL_TRIGGER_LOG_DELETE = "CREATE TRIGGER IF NOT EXISTS \"tbd_log_%s\" BEFORE DELETE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'D', datetime('now'), OLD.UID ); end ; ";
        public const int ID_SQL_TRIGGER_LOG_DELETE = 94;
        public const string SQL_SELECT_LOG_CHANGES = "SELECT SHAPE_UID, MAX(CASE(ACTION_TYPE) WHEN 'I' THEN 'T' ELSE 'F' END) AS INSERTED, MAX(CASE(ACTION_TYPE) WHEN 'U' THEN 'T' ELSE 'F' END) AS UPDATED, MAX(CASE(ACTION_TYPE) WHEN 'D' THEN 'T' ELSE 'F' END) AS DELETED, MAX(ACTION_DATE) AS DATE_ACTION, MAX(STATUS) as STATUS FROM %s GROUP BY SHAPE_UID";
        public const int ID_SQL_SELECT_LOG_CHANGES = 95;
        public const int ID_SQL_LAST = 95;

        /// <summary>
        ///   Constructor.
        /// </summary>
        public SqlLayerCommands()
        {
            cc6.VTki();
        }
    }
}
