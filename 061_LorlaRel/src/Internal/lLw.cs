/*
 * Holds the SQL text for a spatial table layer as numbered command slots. Each int constant is an
 * index, and the matching _ANSI string is its template. Templates hold %s and %d format slots,
 * plus <#NAME#> markers for column, table and type names. They cover the map catalog and layer
 * tables, catalog reads, fetches by box or predicate through sp_spatial_query, inserts and
 * updates, and geometry staged through temp tables. Strings after the indices name the spatial
 * predicates and the fixed column names.
 */
using LorlaRel.RENNORIX;
using Internal;

namespace Internal {
	// Internal constants.
	internal class lLw {
		/// <summary>
		/// Equals the number of predicate names declared near the end, ST_ADJACENT_TO through
		/// ST_WITHIN, which is nine. ST_SPATIAL is not counted.
		/// </summary>
		public const int SPATIAL_OPERATIONS_COUNT = 9;

		/// <summary>
		/// The highest command index declared here is 98, so every index fits within these 100
		/// slots.
		/// </summary>
		public const int SQL_COMMANDS_COUNT = 100;

		public const int SQL_TABLE_SIZE = 100;

		public const int CREATE_MAPCATALOG_TAB = 0;

		/// <summary>
		/// Sixteen columns. Table, owner and column names are limited to VARCHAR(32), so longer
		/// names will not fit in a catalog row.
		/// </summary>
		public const string CREATE_MAPCATALOG_TAB_ANSI = "CREATE TABLE [MAPINFO_MAPCATALOG] ([SPATIALTYPE] <#DOUBLE#> NULL, [<#TABLENAME#>] <#VARCHAR#>(32) NOT NULL, [<#OWNERNAME#>] <#VARCHAR#>(32) NOT NULL, [SPATIALCOLUMN] <#VARCHAR#>(32) NULL, [DB_X_LL] <#DOUBLE#> NULL, [DB_Y_LL] <#DOUBLE#> NULL, [DB_X_UR] <#DOUBLE#> NULL, [DB_Y_UR] <#DOUBLE#> NULL, [COORDINATESYSTEM] <#VARCHAR#>(254) NULL, [SYMBOL] <#VARCHAR#>(254) NULL, [XCOLUMNNAME] <#VARCHAR#>(32) NULL, [YCOLUMNNAME] <#VARCHAR#>(32) NULL, [RENDITIONTYPE] <#INTEGER#> NULL, [RENDITIONCOLUMN] <#VARCHAR#>(32) NULL, [RENDITIONTABLE] <#VARCHAR#>(32) NULL, [NUMBER_ROWS] <#INTEGER#> NULL)";

		/// <summary>
		/// Uses index 0, the same value as CREATE_MAPCATALOG_TAB. The unique index on table and
		/// owner allows at most one catalog row per pair, so a second PREPARE_INSERT_CATALOG for
		/// the same pair is rejected.
		/// </summary>
		public const int CREATE_MAPCATALOG_IDX = 0;

		public const string CREATE_MAPCATALOG_IDX_ANSI = "CREATE UNIQUE INDEX MAPCATALOG_IDX ON [MAPINFO_MAPCATALOG] ([<#TABLENAME#>],[<#OWNERNAME#>])";

		public const int CREATE_SPATIAL_TAB = 1;

		/// <summary>
		/// Both %s slots take the table name. For example, "ROADS" twice gives CREATE TABLE ROADS
		/// with constraint PK_ROADS.
		/// </summary>
		public const string CREATE_SPATIAL_TAB_ANSI = "CREATE TABLE %s ( [<#SW_MEMBER#>] <#COUNTER#> NOT NULL, [<#SW_GEOMETRY#>] <#ST_SPATIAL#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#SW_MEMBER#>]) )";

		public const int SPATIALIZE_COLUMN = 2;

		/// <summary>
		/// SPATIALIZE_COLUMN, CREATE_RTREE, DROP_RTREE and DESPATIALIZE_COLUMN call stored
		/// procedures with the same two quoted arguments, followed by the geometry and member
		/// column markers.
		/// </summary>
		public const string SPATIALIZE_COLUMN_ANSI = "sp_sw_spatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

		public const int CREATE_RTREE = 3;

		public const string CREATE_RTREE_ANSI = "sp_sw_create_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

		public const int CREATE_NOSPATIAL_TAB = 4;

		/// <summary>
		/// A layout without geometry: a record-number key and X and Y doubles. The NOAREA fetches
		/// and the MI_SQL_ insert fragments below use these columns.
		/// </summary>
		public const string CREATE_NOSPATIAL_TAB_ANSI = "CREATE TABLE %s ( [<#MI_SQL_REC_NUM#>] <#COUNTER#> NOT NULL, [<#MI_SQL_X#>] <#DOUBLE#> NULL, [<#MI_SQL_Y#>] <#DOUBLE#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#MI_SQL_REC_NUM#>]) )";

		public const int CREATE_TAB_GENERATION = 5;

		public const string CREATE_TAB_GENERATION_ANSI = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )";

		public const int DROP_RTREE = 6;

		public const string DROP_RTREE_ANSI = "sp_sw_drop_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

		public const int DESPATIALIZE_COLUMN = 7;

		public const string DESPATIALIZE_COLUMN_ANSI = "sp_sw_despatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

		public const int DROP_TABLE = 8;

		public const string DROP_TABLE_ANSI = "DROP TABLE <#IF_EXISTS#> %s";

		public const int DROP_TEMP1 = 9;

		/// <summary>
		/// The three temp-table drops match the tables made by PREPARE_SAVE_WKB,
		/// PREPARE_SAVE_SPATIAL and PREPARE_SAVE_STRING. Each name is SW_TEMPORARY, the %s suffix,
		/// SW_DOCHAR and a kind.
		/// </summary>
		public const string DROP_TEMP1_ANSI = "DROP TABLE temp%s#WKB";

		public const int DROP_TEMP2 = 10;

		public const string DROP_TEMP2_ANSI = "DROP TABLE temp%s#SW_GEOMETRY";

		public const int DROP_TEMP3 = 11;

		public const string DROP_TEMP3_ANSI = "DROP TABLE temp%s#ST_SPATIAL";

		public const int CATALOG_CHECK = 12;

		/// <summary>
		/// In the catalog reads, the first %s is the catalog table name and the second, where
		/// present, is a WHERE condition. DECODE_TABLENAME_ONLY or DECODE_TABLE_OWNER fit that
		/// slot.
		/// </summary>
		public const string CATALOG_CHECK_ANSI = "SELECT [<#TABLENAME#>],[<#SPATIALTYPE#>] FROM %s";

		public const int CATALOG_TEST = 13;

		public const string CATALOG_TEST_ANSI = "SELECT * FROM %s WHERE %s";

		public const int LAST_UID = 14;

		/// <summary>
		/// Yields the largest member key under the LASTUID alias. For an empty table MAX returns
		/// NULL, not zero.
		/// </summary>
		public const string LAST_UID_ANSI = "SELECT <#MAX#>([<#SW_MEMBER#>]) <#AS#> <#LASTUID#> FROM %s";

		public const int CATALOG_SPATIAL_GEOMETRY = 15;

		public const string CATALOG_SPATIAL_GEOMETRY_ANSI = "SELECT [<#SPATIALCOLUMN#>], [<#COORDINATESYSTEM#>] FROM %s WHERE %s";

		public const int CATALOG_EXTENT = 16;

		public const string CATALOG_EXTENT_ANSI = "SELECT [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>] FROM %s WHERE %s";

		public const int PREPARE_TRUNCATE = 17;

		public const string PREPARE_TRUNCATE_ANSI = "SELECT * FROM %s";

		public const int PREPARE_FETCH_SPATIAL = 18;

		public const string PREPARE_FETCH_SPATIAL_ANSI = "SELECT * FROM %s WHERE %s";

		public const int PREPARE_FETCH_SHAPE = 19;

		/// <summary>
		/// Takes the table, the key column and an integer key: ("ROADS", "ID", 7) gives WHERE
		/// (&lt;#GEO#&gt;.ID=7).
		/// </summary>
		public const string PREPARE_FETCH_SHAPE_ANSI = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";

		public const int PREPARE_FETCH_AREA = 20;

		/// <summary>
		/// The inner query is itself a quoted string, so any quote inside it has to be doubled.
		/// Slots in order: column list, table, four HG_Box values, ORDER BY column. Across the
		/// sp_spatial_query templates, the trailing flag is TRUE exactly when the query has
		/// ST_Overlaps or a %s(...ST_Spatial) predicate, and FALSE otherwise.
		/// </summary>
		public const string PREPARE_FETCH_AREA_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_AREA_EX = 21;

		/// <summary>
		/// The _EX forms add a predicate slot that takes a function name, such as one of the ST_
		/// names below. It is followed by geometry text inside doubled quotes.
		/// </summary>
		public const string PREPARE_FETCH_AREA_EX_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_NOAREA = 22;

		/// <summary>
		/// Both bounds are inclusive, X first and then Y. The values 0, 10, 0, 5 keep rows with X
		/// from 0 to 10 and Y from 0 to 5.
		/// </summary>
		public const string PREPARE_FETCH_NOAREA_ANSI = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s";

		public const int PREPARE_FETCH_WHERE_AREA = 23;

		public const string PREPARE_FETCH_WHERE_AREA_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_WHERE_AREA_EX = 24;

		public const string PREPARE_FETCH_WHERE_AREA_EX_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_WHERE_NOAREA = 25;

		public const string PREPARE_FETCH_WHERE_NOAREA_ANSI = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s";

		public const int PREPARE_FETCH_ALL = 26;

		public const string PREPARE_FETCH_ALL_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> ORDER BY %s',FALSE";

		public const int PREPARE_FETCH_WHERE = 27;

		public const string PREPARE_FETCH_WHERE_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_ALL_NOAREA = 28;

		public const string PREPARE_FETCH_ALL_NOAREA_ANSI = "SELECT * FROM %s <#GEO#> ORDER BY %s";

		public const int PREPARE_FETCH_WHERE_ALL = 29;

		public const string PREPARE_FETCH_WHERE_ALL_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) ORDER BY %s',FALSE";

		public const int PREPARE_FETCH_WHERE_ALL_EX = 30;

		public const string PREPARE_FETCH_WHERE_ALL_EX_ANSI = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";

		public const int PREPARE_FETCH_WHERE_ALL_NOAREA = 31;

		public const string PREPARE_FETCH_WHERE_ALL_NOAREA_ANSI = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s";

		public const int PREPARE_DELETE_ROW = 32;

		/// <summary>
		/// Slots: table, key column, integer key. DELETE_ALL instead takes a full WHERE condition.
		/// </summary>
		public const string PREPARE_DELETE_ROW_ANSI = "DELETE FROM %s WHERE %s=%d";

		public const int PREPARE_DELETE_ALL = 33;

		public const string PREPARE_DELETE_ALL_ANSI = "DELETE FROM %s WHERE %s";

		public const int PREPARE_CATALOG_UPDATE = 34;

		/// <summary>
		/// SPATIALTYPE is quoted here but inserted unquoted by PREPARE_INSERT_CATALOG. Slots: type,
		/// four extent values, WHERE condition.
		/// </summary>
		public const string PREPARE_CATALOG_UPDATE_ANSI = "UPDATE %s SET [<#SPATIALTYPE#>]='%s', [<#DB_X_LL#>]=%s,[<#DB_Y_LL#>]=%s, [<#DB_X_UR#>]=%s,[<#DB_Y_UR#>]=%s WHERE %s";

		public const int PREPARE_STATISTICS_UPDATE = 35;

		public const string PREPARE_STATISTICS_UPDATE_ANSI = "UPDATE STATISTICS [%s]";

		public const int PREPARE_INSERT_SPATIAL_VALUES = 36;

		/// <summary>
		/// The fragments pair up. INSERT with the NAMES and DOLLARS forms gives INSERT INTO T (
		/// &lt;#SW_MEMBER#&gt;,&lt;#SW_GEOMETRY#&gt; ) VALUES (
		/// :&lt;#SW_MEMBER#&gt;,:&lt;#SW_GEOMETRY#&gt; ). The VALUES form, name=:name, fits the SET
		/// slot of PREPARE_UPDATE.
		/// </summary>
		public const string PREPARE_INSERT_SPATIAL_VALUES_ANSI = "<#SW_MEMBER#>=:<#SW_MEMBER#>,<#SW_GEOMETRY#>=:<#SW_GEOMETRY#>";

		public const int PREPARE_INSERT_NOSPATIAL_VALUES = 37;

		public const string PREPARE_INSERT_NOSPATIAL_VALUES_ANSI = "<#MI_SQL_REC_NUM#>=:<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>=:<#MI_SQL_X#>,<#MI_SQL_Y#>=:<#MI_SQL_Y#>";

		public const int PREPARE_INSERT_SPATIAL_NAMES = 38;

		public const string PREPARE_INSERT_SPATIAL_NAMES_ANSI = "<#SW_MEMBER#>,<#SW_GEOMETRY#>";

		public const int PREPARE_INSERT_SPATIAL_DOLLARS = 39;

		public const string PREPARE_INSERT_SPATIAL_DOLLARS_ANSI = ":<#SW_MEMBER#>,:<#SW_GEOMETRY#>";

		public const int PREPARE_INSERT_NOSPATIAL_NAMES = 40;

		public const string PREPARE_INSERT_NOSPATIAL_NAMES_ANSI = "<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>,<#MI_SQL_Y#>";

		public const int PREPARE_INSERT_NOSPATIAL_DOLLARS = 41;

		public const string PREPARE_INSERT_NOSPATIAL_DOLLARS_ANSI = ":<#MI_SQL_REC_NUM#>,:<#MI_SQL_X#>,:<#MI_SQL_Y#>";

		public const int PREPARE_UPDATE = 42;

		/// <summary>
		/// Slots: table, SET list, key column, then the key column again as the parameter name, as
		/// in WHERE ID=:ID.
		/// </summary>
		public const string PREPARE_UPDATE_ANSI = "UPDATE %s SET %s WHERE %s=:%s";

		public const int PREPARE_RET_INTO_SPATIAL = 43;

		public const string PREPARE_RET_INTO_SPATIAL_ANSI = "returning <#SW_GEOMETRY#> into :<#SW_GEOMETRY#>";

		public const int PREPARE_MODIFY = 44;

		public const string PREPARE_MODIFY_ANSI = "SELECT * FROM temp%s#%s";

		public const int PREPARE_SAVE_WKB = 45;

		/// <summary>
		/// Staging runs in this order. The hex literal goes into temp&lt;suffix&gt;#WKB, and the
		/// two statements after it read that table into the #SW_GEOMETRY and #ST_SPATIAL tables.
		/// PREPARE_INSERT_UPDATE_SPATIAL then copies from #SW_GEOMETRY. The %s is written after 0x,
		/// so it takes bare hex digits: "ABCD" becomes 0xABCD. SELECT ... INTO creates its target
		/// table, so the matching DROP_TEMP has to run before a suffix is reused.
		/// </summary>
		public const string PREPARE_SAVE_WKB_ANSI = "SELECT CAST(0x%s AS <#BLOB#>) AS <#SW_GEOMETRY#> INTO temp%s#WKB";

		public const int PREPARE_SAVE_SPATIAL = 46;

		public const string PREPARE_SAVE_SPATIAL_ANSI = "sp_spatial_query 'SELECT HG_GeometryFromBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> INTO temp%s#SW_GEOMETRY FROM temp%s#WKB'";

		public const int PREPARE_SAVE_STRING = 47;

		public const string PREPARE_SAVE_STRING_ANSI = "sp_spatial_query 'SELECT HG_GetString(HG_GeometryFromBinary(<#SW_GEOMETRY#>)) AS <#SW_GEOMETRY#> INTO temp%s#ST_SPATIAL FROM temp%s#WKB'";

		public const int PREPARE_INSERT_UPDATE_SPATIAL = 48;

		public const string PREPARE_INSERT_UPDATE_SPATIAL_ANSI = "UPDATE %s SET <#SW_GEOMETRY#>=(SELECT <#SW_GEOMETRY#> FROM temp%s#SW_GEOMETRY) WHERE <#SW_MEMBER#>=%d";

		public const int PREPARE_INSERT_CATALOG = 49;

		/// <summary>
		/// The two '' literals fill COORDINATESYSTEM and SYMBOL. Callers therefore pass ten values
		/// for twelve columns: type, table, owner, spatial column, four extents, X column, Y
		/// column.
		/// </summary>
		public const string PREPARE_INSERT_CATALOG_ANSI = "INSERT INTO %s ([<#SPATIALTYPE#>],[<#TABLENAME#>], [<#OWNERNAME#>],[<#SPATIALCOLUMN#>], [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>], [<#COORDINATESYSTEM#>],[<#SYMBOL#>], [<#XCOLUMNNAME#>],[<#YCOLUMNNAME#>]) VALUES(%s,'%s','%s','%s', %s,%s,%s,%s,'','','%s','%s')";

		public const int PREPARE_INITIALIZE = 50;

		/// <summary>
		/// The table name fills three slots, around one explicit member value. INITIALIZE then
		/// reads the last identity value under the member column name.
		/// </summary>
		public const string PREPARE_INITIALIZE_ANSI = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#SW_MEMBER#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";

		public const int INITIALIZE = 51;

		public const string INITIALIZE_ANSI = "SELECT @@IDENTITY AS '<#SW_MEMBER#>'";

		public const int INSERT = 52;

		public const string INSERT_ANSI = "INSERT INTO %s ( %s ) VALUES ( %s )";

		public const int INSERT2 = 53;

		public const string INSERT2_ANSI = "INSERT INTO %s VALUES ( %s )";

		public const int MODIFY_DROP_FIELD = 54;

		/// <summary>
		/// Every column-change template except MODIFY_ADD_I64_FIELD wraps the column name in
		/// brackets. That one leaves the name bare, so it has to be usable without brackets.
		/// </summary>
		public const string MODIFY_DROP_FIELD_ANSI = "ALTER TABLE %s <#DROP COLUMN#> [%s]";

		public const int MODIFY_ADD_STRING_FIELD = 55;

		public const string MODIFY_ADD_STRING_FIELD_ANSI = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";

		public const int MODIFY_ALTER_STRING_FIELD = 56;

		public const string MODIFY_ALTER_STRING_FIELD_ANSI = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

		public const int MODIFY_ADD_DATE_FIELD = 57;

		public const string MODIFY_ADD_DATE_FIELD_ANSI = "ALTER TABLE %s ADD [%s] <#DATE#>";

		public const int MODIFY_ADD_BOOL_FIELD = 58;

		public const string MODIFY_ADD_BOOL_FIELD_ANSI = "ALTER TABLE %s ADD [%s] <#BIT#>";

		public const int MODIFY_ADD_I32_FIELD = 59;

		public const string MODIFY_ADD_I32_FIELD_ANSI = "ALTER TABLE %s ADD [%s] <#INTEGER#>";

		public const int MODIFY_ADD_I64_FIELD = 60;

		public const string MODIFY_ADD_I64_FIELD_ANSI = "ALTER TABLE %s ADD %s <#BIGINT#>";

		public const int MODIFY_ADD_FLOAT_FIELD = 61;

		public const string MODIFY_ADD_FLOAT_FIELD_ANSI = "ALTER TABLE %s ADD [%s] <#DOUBLE#>";

		public const int GENERATE_TEST1 = 62;

		/// <summary>
		/// GENERATE_TEST2 takes the column twice: ("UID", 5, "UID", 9) gives (UID&gt;=5) and
		/// (UID&lt;=9), with both ends inclusive.
		/// </summary>
		public const string GENERATE_TEST1_ANSI = "%s=%d";

		public const int GENERATE_TEST2 = 63;

		public const string GENERATE_TEST2_ANSI = "(%s>=%d) and (%s<=%d)";

		public const int DECODE_TABLENAME_ONLY = 64;

		/// <summary>
		/// The values go inside single quotes exactly as passed.
		/// </summary>
		public const string DECODE_TABLENAME_ONLY_ANSI = "<#TABLENAME#>='%s'";

		public const int DECODE_TABLE_OWNER = 65;

		public const string DECODE_TABLE_OWNER_ANSI = "<#TABLENAME#>='%s' AND <#OWNERNAME#>='%s'";

		public const int DECODE_MAX_NAMELENGTH = 66;

		/// <summary>
		/// From here on, most DECODE_ entries are a single marker, giving each marker name its own
		/// index.
		/// </summary>
		public const string DECODE_MAX_NAMELENGTH_ANSI = "<#MAX_NAMELENGTH#>";

		public const int DECODE_LLX = 67;

		public const string DECODE_LLX_ANSI = "<#LLX#>";

		public const int DECODE_LLY = 68;

		public const string DECODE_LLY_ANSI = "<#LLY#>";

		public const int DECODE_URX = 69;

		public const string DECODE_URX_ANSI = "<#URX#>";

		public const int DECODE_URY = 70;

		public const string DECODE_URY_ANSI = "<#URY#>";

		public const int DECODE_X_LL = 71;

		public const string DECODE_X_LL_ANSI = "<#DB_X_LL#>";

		public const int DECODE_Y_LL = 72;

		public const string DECODE_Y_LL_ANSI = "<#DB_Y_LL#>";

		public const int DECODE_X_UR = 73;

		public const string DECODE_X_UR_ANSI = "<#DB_X_UR#>";

		public const int DECODE_Y_UR = 74;

		public const string DECODE_Y_UR_ANSI = "<#DB_Y_UR#>";

		public const int DECODE_SHAPETYPE = 75;

		public const string DECODE_SHAPETYPE_ANSI = "<#SHAPETYPE#>";

		public const int DECODE_SPATIALTYPE = 76;

		public const string DECODE_SPATIALTYPE_ANSI = "<#SPATIALTYPE#>";

		public const int DECODE_MAPCATALOG = 77;

		public const string DECODE_MAPCATALOG_ANSI = "[<#MAPINFO_MAPCATALOG#>]";

		public const int DECODE_MAPCATALOG_WITH_SCHEMA = 78;

		/// <summary>
		/// The schema-qualified form of DECODE_MAPCATALOG.
		/// </summary>
		public const string DECODE_MAPCATALOG_WITH_SCHEMA_ANSI = "[<#MAPINFO#>].[<#MAPINFO_MAPCATALOG#>]";

		public const int DECODE_SPATIAL = 79;

		public const string DECODE_SPATIAL_ANSI = "<#SPATIALCOLUMN#>";

		public const int DECODE_TABLENAME = 80;

		public const string DECODE_TABLENAME_ANSI = "<#TABLENAME#>";

		public const int DECODE_OWNERNAME = 81;

		public const string DECODE_OWNERNAME_ANSI = "<#OWNERNAME#>";

		public const int DECODE_LASTUID = 82;

		public const string DECODE_LASTUID_ANSI = "<#LASTUID#>";

		public const int DECODE_SW_MEMBER = 83;

		public const string DECODE_SW_MEMBER_ANSI = "<#SW_MEMBER#>";

		public const int DECODE_SW_GEOMETRY = 84;

		public const string DECODE_SW_GEOMETRY_ANSI = "<#SW_GEOMETRY#>";

		public const int DECODE_MI_SQL_MICODE = 85;

		public const string DECODE_MI_SQL_MICODE_ANSI = "<#MI_SQL_MICODE#>";

		public const int DECODE_MI_SQL_X = 86;

		public const string DECODE_MI_SQL_X_ANSI = "<#MI_SQL_X#>";

		public const int DECODE_MI_SQL_Y = 87;

		public const string DECODE_MI_SQL_Y_ANSI = "<#MI_SQL_Y#>";

		public const int DECODE_MI_SQL_REC_VISIBLE = 88;

		public const string DECODE_MI_SQL_REC_VISIBLE_ANSI = "<#MI_SQL_REC_NUM#>";

		public const int DECODE_COORDINATESYSTEM = 89;

		public const string DECODE_COORDINATESYSTEM_ANSI = "<#COORDINATESYSTEM#>";

		public const int DECODE_ST_SPATIAL = 90;

		public const string DECODE_ST_SPATIAL_ANSI = "<#ST_SPATIAL#>";

		public const int DECODE_NO_COLUMN = 91;

		public const string DECODE_NO_COLUMN_ANSI = "<#NO_COLUMN#>";

		public const int DECODE_GEO = 92;

		public const string DECODE_GEO_ANSI = "<#GEO#>";

		public const int DECODE_IDX_GEO_GID_UID = 93;

		/// <summary>
		/// The index name is built from markers followed by the %s suffix; the second %s is the
		/// table.
		/// </summary>
		public const string DECODE_IDX_GEO_GID_UID_ANSI = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])";

		public const int DECODE_IDX_GEO_GID_UIDEXT = 94;

		public const string DECODE_IDX_GEO_GID_UIDEXT_ANSI = "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s ([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO],[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])";

		public const int DECODE_IDX_X = 95;

		/// <summary>
		/// With the table name in both slots, "ROADS" gives index ROADS_SIX on the X column;
		/// DECODE_IDX_Y gives ROADS_SIY.
		/// </summary>
		public const string DECODE_IDX_X_ANSI = "CREATE INDEX [%s_SIX] ON %s ([<#MI_SQL_X#>])";

		public const int DECODE_IDX_Y = 96;

		public const string DECODE_IDX_Y_ANSI = "CREATE INDEX [%s_SIY] ON %s ([<#MI_SQL_Y#>])";

		public const int SQLTOVAL_SET = 97;

		/// <summary>
		/// Column-name lists separated by CR LF, one name per line.
		/// </summary>
		public const string SQLTOVAL_SET_ANSI = "<#SW_MEMBER#>\r\n<#SW_GEOMETRY#>";

		public const int SQLTOVAL_MI_SQL_GRID = 98;

		public const string SQLTOVAL_MI_SQL_GRID_ANSI = "<#MI_SQL_REC_NUM#>\r\n<#MI_SQL_X#>\r\n<#MI_SQL_Y#>";

		/// <summary>
		/// Both take the value that follows the last command index, 98.
		/// </summary>
		public const int MAX_SQL_PARAMS = 99;

		public const int MAX_NAMELENGTH = 99;

		/// <summary>
		/// Pairs the member key of the spatial layout with the record-number key of the grid
		/// layout.
		/// </summary>
		public const string OPERATION_RID = "SW_MEMBER=MI_SQL_REC_NUM";

		public const string OPERATION_NULL = "";
		/// <summary>
		/// Predicate names for the %s( &lt;#SW_GEOMETRY#&gt;, ST_Spatial(...) ) slot in the _EX and
		/// WHERE fetches.
		/// </summary>
		public const string ST_ADJACENT_TO = "ST_Adjacent_To";

		public const string ST_CONTAINED_BY = "ST_Contained_By";

		public const string ST_CONTAINS = "ST_Contains";

		public const string ST_EQUALS = "ST_Equals";

		public const string ST_MEETS = "ST_Meets";

		public const string ST_NOT_EQUALS = "ST_Not_Equals";

		public const string ST_OUTSIDE = "ST_Outside";

		public const string ST_OVERLAPS = "ST_Overlaps";

		public const string ST_WITHIN = "ST_Within";

		public const string ST_SPATIAL = "ST_Spatial";

		/// <summary>
		/// Plain column names, without the &lt;#...#&gt; markers used in the templates.
		/// </summary>
		public const string SW_MEMBER = "SW_MEMBER";

		public const string SW_GEOMETRY = "SW_GEOMETRY";
		/// <summary>
		/// These two values build the temp-table names used above: "temp", a suffix, '#', then WKB,
		/// SW_GEOMETRY or ST_SPATIAL.
		/// </summary>
		public const string SW_TEMPORARY = "temp";

		public const char SW_DOCHAR = '#';
	}
}
