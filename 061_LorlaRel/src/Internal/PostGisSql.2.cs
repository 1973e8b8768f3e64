/*
 * Holds the SQL text this library sends to PostgreSQL/PostGIS as string constants. Each constant
 * is paired with an integer id, and the ids run one by one from ID_BEGIN to ID_END. The templates
 * keep printf-style %s and %d slots, filled in the order they appear. They also keep <#...#>
 * tokens that are not valid SQL as written, so a template is not runnable until its slots are
 * filled and its tokens are replaced. The class holds no instance state.
 */
using System;

using GisRunTime;
using GisRunTime.BIDI;
using GisRunTime.COMPRESSION;
using GisRunTime.CS2JS;
using GisRunTime.GEOMETRY;
using GisRunTime.GIS;
using GisXDB;

using LorlaRel.RENNORIX;

namespace Internal {
	internal class PostGisSql {
		public const int SQL_SETTING_1 = 9;

		public const int SQL_SETTING_2 = 100;

		public const int SQL_SETTING_3 = 500;

		/// <summary>
		/// ID_BEGIN equals the first real id, ID_CREATE_GEOMETRY_COLUMNS, so the id range is
		/// inclusive at both ends.
		/// </summary>
		public const int ID_BEGIN = 0;

		/// <summary>
		/// The primary key spans catalog, schema, table and geometry column, so the table allows
		/// one row per geometry column of a table.
		/// </summary>
		public const string CREATE_GEOMETRY_COLUMNS = "CREATE TABLE public.geometry_columns (f_table_catalog <#VARCHAR#>(256) NOT NULL,f_table_schema <#VARCHAR#>(256) NOT NULL,f_table_name <#VARCHAR#>(256) NOT NULL,f_geometry_column <#VARCHAR#>(256) NOT NULL,coord_dimension <#INTEGER#> NOT NULL,srid <#INTEGER#> NOT NULL,type <#VARCHAR#>(30) NOT NULL,CONSTRAINT geometry_columns_pk PRIMARY KEY(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))";

		public const int ID_CREATE_GEOMETRY_COLUMNS = 0;

		public const string CREATE_SPATIAL_REF_SYS = "CREATE TABLE public.spatial_ref_sys(srid <#INTEGER#> NOT NULL,auth_name <#VARCHAR#>(256),auth_srid <#INTEGER#>,SRTEXT <#VARCHAR#>(2048),proj4text <#VARCHAR#>(2048),CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))";

		public const int ID_CREATE_SPATIAL_REF_SYS = 1;

		/// <summary>
		/// Slots are table, key column, constraint prefix and key column again; for example "roads"
		/// and "gid" give CREATE TABLE roads ( gid &lt;#SERIAL#&gt;,CONSTRAINT "roads_pk" PRIMARY
		/// KEY(gid)).
		/// </summary>
		public const string CREATE_TABLE = "CREATE TABLE %s ( %s <#SERIAL#>,CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";

		public const int ID_CREATE_TABLE = 2;

		/// <summary>
		/// Takes five slots; the third is a sequence name that nextval receives as a regclass, so
		/// the key draws from an existing sequence instead of a serial type.
		/// </summary>
		public const string CREATE_TABLE_SEQUENCE = "CREATE TABLE %s ( %s bigint NOT NULL DEFAULT nextval(%s::regclass),CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";

		public const int ID_CREATE_TABLE_SEQUENCE = 3;

		/// <summary>
		/// Returns one column, seq, holding the quoted "schema"."name" form. Both the name and the
		/// schema are compared through lower(), so the match ignores case; the slots are sequence
		/// name, then schema.
		/// </summary>
		public const string SELECT_SEQUENCE = "SELECT \'\"\'||ns.nspname||\'\".\"\'||c.relname||\'\"\' seq  FROM pg_class c,pg_namespace ns WHERE c.relkind = \'S\' and c.relnamespace = ns.oid and lower(c.relname)=lower(\'%s\') and lower(ns.nspname)=lower(\'%s\') ";

		public const int ID_SELECT_SEQUENCE = 4;

		/// <summary>
		/// The catalog form takes six quoted strings, an integer and one raw slot, eight slots in
		/// all; the plain form below takes five quoted strings and an integer.
		/// </summary>
		public const string ADD_GEOMETRY_COLUMN_CATALOG = "SELECT AddGeometryColumn(\'%s\',\'%s\',\'%s\',\'%s\',\'%s\',\'%s\',%d,%s)";

		public const int ID_ADD_GEOMETRY_COLUMN_CATALOG = 5;

		public const string ADD_GEOMETRY_COLUMN = "SELECT AddGeometryColumn(\'%s\',\'%s\',\'%s\',\'%s\',\'%s\',%d)";

		public const int ID_ADD_GEOMETRY_COLUMN = 6;

		/// <summary>
		/// The catalog form takes one more leading quoted argument than DROP_GEOMETRY_COLUMN, four
		/// against three.
		/// </summary>
		public const string DROP_GEOMETRY_COLUMN_CATALOG = "SELECT DropGeometryColumn(\'%s\',\'%s\',\'%s\',\'%s\')";

		public const int ID_DROP_GEOMETRY_COLUMN_CATALOG = 7;

		public const string DROP_GEOMETRY_COLUMN = "SELECT DropGeometryColumn(\'%s\',\'%s\',\'%s\')";

		public const int ID_DROP_GEOMETRY_COLUMN = 8;

		/// <summary>
		/// The index name is built from the first two slots, so "roads" and "geom" give
		/// "roads_geom_gist". This form adds the GIST_GEOMETRY_OPS operator class, which
		/// CREATE_INDEX_GIST leaves out.
		/// </summary>
		public const string CREATE_INDEX_GIST_OPS = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )";

		public const int ID_CREATE_INDEX_GIST_OPS = 9;

		public const string CREATE_INDEX_GIST = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )";

		public const int ID_CREATE_INDEX_GIST = 10;

		public const string DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";

		public const int ID_DROP_TABLE = 11;

		public const string POSTGIS_VERSION = "SELECT postgis_lib_version()";

		public const int ID_POSTGIS_VERSION = 12;

		public const string CURRENT_CATALOG = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";

		public const int ID_CURRENT_CATALOG = 13;

		/// <summary>
		/// Joins key usage, columns and constraints on catalog, schema, table and constraint name,
		/// and keeps only PRIMARY KEY constraints. It returns each key column with its data type;
		/// the slots are catalog, schema, table.
		/// </summary>
		public const string SELECT_PRIMARY_KEYS = "select u.column_name, c.data_type from information_schema.key_column_usage u,information_schema.columns c,information_schema.table_constraints t where u.table_catalog=\'%s\' and u.table_schema=\'%s\' and u.table_name=\'%s\' and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema and u.column_name=c.column_name and u.table_name=c.table_name and t.constraint_catalog=u.constraint_catalog and t.constraint_schema=u.constraint_schema and t.constraint_name=u.constraint_name and t.constraint_type=\'PRIMARY KEY\'";

		public const int ID_SELECT_PRIMARY_KEYS = 14;

		public const string SELECT_VIEW_TABLES = "select table_name, table_schema from information_schema.view_table_usage WHERE table_catalog=\'%s\' AND view_schema=\'%s\' AND view_name=\'%s\'";

		public const int ID_SELECT_VIEW_TABLES = 15;

		/// <summary>
		/// Matches both geometry and geography columns through udt_name.
		/// </summary>
		public const string SELECT_GEOMETRY_FIELDS = "SELECT column_name FROM information_schema.columns WHERE table_catalog=\'%s\' AND table_schema=\'%s\' AND table_name=\'%s\'AND (udt_name=\'geometry\' OR udt_name=\'geography\')";

		public const int ID_SELECT_GEOMETRY_FIELDS = 16;

		/// <summary>
		/// Finds the sequence attached to a column of the table through pg_depend and returns the
		/// sequence name. Unlike most lookups here, the slots are schema then table, with no
		/// catalog.
		/// </summary>
		public const string SELECT_TABLE_SEQUENCE = "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid AND src.relnamespace = pg_namespace.oid AND seq.relkind=\'S\' AND pg_attribute.attrelid=src.oid AND pg_namespace.nspname=\'%s\' AND src.relname=\'%s\'";

		public const int ID_SELECT_TABLE_SEQUENCE = 17;

		public const string SELECT_NEXTVAL = "SELECT nextval(\'%s\')";

		public const int ID_SELECT_NEXTVAL = 18;

		/// <summary>
		/// A row whose catalog is empty also matches, so entries stored without a catalog are
		/// found. The trailing %s takes an extra condition such as FILTER_GEOMETRY_COLUMN, whose
		/// text begins with AND.
		/// </summary>
		public const string SELECT_GEOMETRY_COLUMNS_SRS = "SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#>  ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>=\'%s\'  OR <#GC#>.<#F_TABLE_CATALOG#>=\'\')  AND <#GC#>.<#F_TABLE_SCHEMA#>=\'%s\'  AND <#GC#>.<#F_TABLE_NAME#>=\'%s\' %s";

		public const int ID_SELECT_GEOMETRY_COLUMNS_SRS = 19;

		public const string SELECT_SRTEXT = "SELECT <#SRS#>.<#SRTEXT#> FROM <#SPATIAL_REF_SYS#> <#SRS#>  WHERE <#SRS#>.<#SRID#>=%d ";

		public const int ID_SELECT_SRTEXT = 20;

		/// <summary>
		/// Returns only rows with SRID -1 and puts constant -1 and '' in the SRID and SRTEXT
		/// columns, because no spatial_ref_sys join is made.
		/// </summary>
		public const string SELECT_GEOMETRY_COLUMNS_NO_SRS = "SELECT <#GC#>.*, -1  <#AS#> <#SRID#>, \'\'  <#AS#> <#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>=\'%s\'  OR <#GC#>.<#F_TABLE_CATALOG#>=\'\')  AND <#GC#>.<#F_TABLE_SCHEMA#>=\'%s\'  AND <#GC#>.<#F_TABLE_NAME#>=\'%s\'  AND ( <#GC#>.<#SRID#>=-1 ) %s";

		public const int ID_SELECT_GEOMETRY_COLUMNS_NO_SRS = 21;

		public const string SELECT_LAYERS = "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> FROM <#GEOMETRY_COLUMNS#> <#GC#> ";

		public const int ID_SELECT_LAYERS = 22;

		public const string SELECT_MAX_UID = "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s";

		public const int ID_SELECT_MAX_UID = 23;

		public const string SELECT_COUNT = "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s";

		public const int ID_SELECT_COUNT = 24;

		/// <summary>
		/// The first four slots take the same geometry column and the fifth takes the table, e.g.
		/// geom, geom, geom, geom, roads.
		/// </summary>
		public const string SELECT_EXTENT = "SELECT <#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, <#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, <#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, <#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#>  FROM %s";

		public const int ID_SELECT_EXTENT = 25;

		/// <summary>
		/// Slots are schema, table and geometry column. The OLD form differs only by the underscore
		/// in the function name.
		/// </summary>
		public const string SELECT_ESTIMATED_EXTENT = "SELECT CAST(<#ST_#>EstimatedExtent(\'%s\',\'%s\',\'%s\') AS TEXT) <#AS#> EXT";

		public const int ID_SELECT_ESTIMATED_EXTENT = 26;

		public const string SELECT_ESTIMATED_EXTENT_OLD = "SELECT CAST(<#ST_#>Estimated_Extent(\'%s\',\'%s\',\'%s\') AS TEXT) <#AS#> EXT";

		public const int ID_SELECT_ESTIMATED_EXTENT_OLD = 27;

		public const string SELECT_SHAPE_ALL = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s ";

		public const int ID_SELECT_SHAPE_ALL = 28;

		public const string SELECT_SHAPE_WHERE = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE %s";

		public const int ID_SELECT_SHAPE_WHERE = 29;

		public const string SELECT_WHERE = "SELECT %s FROM %s WHERE %s";

		public const int ID_SELECT_WHERE = 30;

		/// <summary>
		/// The %d form compares a numeric key; the _TEXT form below inserts the value as given, so
		/// any quotes must already be in the value.
		/// </summary>
		public const string SELECT_BY_UID = "SELECT * FROM %s WHERE (%s=%d)";

		public const int ID_SELECT_BY_UID = 31;

		public const string SELECT_BY_UID_TEXT = "SELECT * FROM %s WHERE (%s=%s)";

		public const int ID_SELECT_BY_UID_TEXT = 32;

		/// <summary>
		/// attnum &gt; 0 leaves out system columns, and NOT attisdropped leaves out dropped ones.
		/// ORDER BY attnum keeps table order, and the third slot takes FILTER_NON_GEOMETRY or
		/// FILTER_EXCLUDE_COLUMN.
		/// </summary>
		public const string SELECT_TABLE_COLUMNS = "SELECT a.attname column_name FROM pg_attribute a JOIN pg_class t on a.attrelid = t.oid JOIN pg_namespace s on t.relnamespace = s.oid  WHERE a.attnum > 0 AND NOT a.attisdropped AND s.nspname =\'%s\'  AND t.relname =\'%s\' %s ORDER BY a.attnum";

		public const int ID_SELECT_TABLE_COLUMNS = 33;

		public const string SELECT_COLUMNS_INFO = "select column_name, is_nullable, column_default from information_schema.columns where table_schema=\'%s\' and table_name=\'%s\'";

		public const int ID_SELECT_COLUMNS_INFO = 34;

		/// <summary>
		/// The first slot is a prefix that can hold DECLARE_CURSOR text, which ends in FOR. The box
		/// slots are xmin ymin,xmax ymax, so 0 0 10 10 with SRID 4326 give 'BOX3D(0 0,10
		/// 10)'::box3d. The last slot can take LIMIT_OFFSET.
		/// </summary>
		public const string SELECT_SHAPE_EXTENT = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID(\'BOX3D(%s %s,%s %s)\'::box3d,%d) %s";

		public const int ID_SELECT_SHAPE_EXTENT = 35;

		/// <summary>
		/// Adds a DE-9IM test through RELATE after the box test. The slots are prefix, columns,
		/// table, four coordinates, SRID, comparison geometry, pattern and suffix, eleven in all.
		/// </summary>
		public const string SELECT_SHAPE_EXTENT_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID(\'BOX3D(%s %s,%s %s)\'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, \'%s\') %s";

		public const int ID_SELECT_SHAPE_EXTENT_RELATE = 36;

		/// <summary>
		/// The caller's filter is wrapped in parentheses, so an OR inside it cannot escape the AND
		/// with the box test.
		/// </summary>
		public const string SELECT_SHAPE_FILTER_EXTENT = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID(\'BOX3D(%s %s,%s %s)\'::box3d,%d) %s";

		public const int ID_SELECT_SHAPE_FILTER_EXTENT = 37;

		public const string SELECT_SHAPE_FILTER_EXTENT_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID(\'BOX3D(%s %s,%s %s)\'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, \'%s\') %s";

		public const int ID_SELECT_SHAPE_FILTER_EXTENT_RELATE = 38;

		public const string SELECT_SHAPE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s";

		public const int ID_SELECT_SHAPE = 39;

		public const string SELECT_SHAPE_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#ST_#>RELATE(%s, <#WKB#>, \'%s\') %s";

		public const int ID_SELECT_SHAPE_RELATE = 40;

		public const string SELECT_SHAPE_FILTER = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) %s";

		public const int ID_SELECT_SHAPE_FILTER = 41;

		public const string SELECT_SHAPE_FILTER_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#ST_#>RELATE(%s, <#WKB#>, \'%s\') %s";

		public const int ID_SELECT_SHAPE_FILTER_RELATE = 42;

		/// <summary>
		/// For pages of 100 rows, the third page is LIMIT 100 OFFSET 200.
		/// </summary>
		public const string LIMIT_OFFSET = "LIMIT %d OFFSET %d";

		public const int ID_LIMIT_OFFSET = 43;

		/// <summary>
		/// In PostgreSQL a WITH HOLD cursor stays open after its transaction commits, and BINARY
		/// makes rows come back in binary form.
		/// </summary>
		public const string DECLARE_CURSOR = "DECLARE %s BINARY CURSOR WITH HOLD FOR";

		public const int ID_DECLARE_CURSOR = 44;

		public const string BEGIN_READ_ONLY = "BEGIN READ ONLY";

		public const int ID_BEGIN_READ_ONLY = 45;

		public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";

		public const int ID_DELETE_SHAPE = 46;

		/// <summary>
		/// Removes every row for one table, whatever its geometry column, since no column condition
		/// is given.
		/// </summary>
		public const string DELETE_GEOMETRY_COLUMNS = "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>=\'%s\'  AND <#F_TABLE_SCHEMA#>=\'%s\'  AND <#F_TABLE_NAME#>=\'%s\'";

		public const int ID_DELETE_GEOMETRY_COLUMNS = 47;

		public const string UPDATE_GEOMETRY_TYPE = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>=\'%s\' WHERE <#F_TABLE_CATALOG#>=\'%s\'  AND <#F_TABLE_SCHEMA#>=\'%s\'  AND <#F_TABLE_NAME#>=\'%s\'";

		public const int ID_UPDATE_GEOMETRY_TYPE = 48;

		public const string UPDATE_GEOMETRY_STATS = "SELECT UPDATE_GEOMETRY_STATS(\'%s\', \'%s\')";

		public const int ID_UPDATE_GEOMETRY_STATS = 49;

		/// <summary>
		/// PostgreSQL does not run VACUUM inside a transaction block, so this statement cannot be
		/// sent between BEGIN and COMMIT.
		/// </summary>
		public const string VACUUM_ANALYZE = "VACUUM ANALYZE %s %s";

		public const int ID_VACUUM_ANALYZE = 50;

		public const string UPDATE_WKB_PARAM = "<#WKB#>=:<#WKB#>";

		public const int ID_UPDATE_WKB_PARAM = 51;

		public const string UPDATE_BY_VALUE = "UPDATE %s SET %s WHERE %s=%s";

		public const int ID_UPDATE_BY_VALUE = 52;

		/// <summary>
		/// The last slot is the name of the bound parameter after the colon; UPDATE_BY_VALUE puts
		/// the literal value there instead.
		/// </summary>
		public const string UPDATE_BY_PARAM = "UPDATE %s SET %s WHERE %s=:%s";

		public const int ID_UPDATE_BY_PARAM = 53;

		public const string UPDATE_WHERE = "UPDATE %s SET %s WHERE %s";

		public const int ID_UPDATE_WHERE = 54;

		/// <summary>
		/// The value order matches the columns of CREATE_GEOMETRY_COLUMNS: catalog, schema, table,
		/// column, dimension, SRID and type.
		/// </summary>
		public const string INSERT_GEOMETRY_COLUMNS = "INSERT INTO GEOMETRY_COLUMNS VALUES(\'%s\',\'%s\',\'%s\',\'%s\',%d,%d,\'%s\')";

		public const int ID_INSERT_GEOMETRY_COLUMNS = 55;

		/// <summary>
		/// The two fields line up with the two values in INSERT_VALUES, where the geometry is built
		/// from bound WKB bytes and a bound SRID.
		/// </summary>
		public const string INSERT_FIELDS = "<#GID#>,<#WKB#>";

		public const int ID_INSERT_FIELDS = 56;

		public const string INSERT_VALUES = ":<#GID#>,<#ST_#>GeomFromWKB(:<#WKB#>,:<#SRID#>)";

		public const int ID_INSERT_VALUES = 57;

		public const string GEOM_FROM_WKB = "<#ST_#>GeomFromWKB(%s,%s)";

		public const int ID_GEOM_FROM_WKB = 58;

		public const string INSERT = "INSERT INTO %s ( %s ) VALUES ( %s )";

		public const int ID_INSERT = 59;

		public const string DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> %s";

		public const int ID_DROP_COLUMN = 60;

		/// <summary>
		/// The %d sets the VARCHAR width; ALTER_STRING_COLUMN below uses the same width slot to
		/// resize an existing column.
		/// </summary>
		public const string ADD_STRING_COLUMN = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

		public const int ID_ADD_STRING_COLUMN = 61;

		public const string ALTER_STRING_COLUMN = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)";

		public const int ID_ALTER_STRING_COLUMN = 62;

		public const string ADD_DATE_COLUMN = "ALTER TABLE %s ADD %s <#DATE#>";

		public const int ID_ADD_DATE_COLUMN = 63;

		public const string ADD_BOOLEAN_COLUMN = "ALTER TABLE %s ADD %s <#LOGICAL#>";

		public const int ID_ADD_BOOLEAN_COLUMN = 64;

		public const string ADD_INTEGER_COLUMN = "ALTER TABLE %s ADD %s <#INTEGER#>";

		public const int ID_ADD_INTEGER_COLUMN = 65;

		public const string ADD_BIGINT_COLUMN = "ALTER TABLE %s ADD %s <#BIGINT#>";

		public const int ID_ADD_BIGINT_COLUMN = 66;

		public const string ADD_FLOAT_COLUMN = "ALTER TABLE %s ADD %s <#DOUBLE#>";

		public const int ID_ADD_FLOAT_COLUMN = 67;

		/// <summary>
		/// NUMERIC(10,2) keeps ten digits with two after the point, so the largest value is
		/// 99999999.99.
		/// </summary>
		public const string ADD_NUMERIC_COLUMN = "ALTER TABLE %s ADD %s NUMERIC(10,2)";

		public const int ID_ADD_NUMERIC_COLUMN = 68;

		/// <summary>
		/// The next value drawn from the sequence after this statement is the %d given.
		/// </summary>
		public const string RESTART_SEQUENCE = "ALTER SEQUENCE %s RESTART WITH %d";

		public const int ID_RESTART_SEQUENCE = 69;

		public const string SELECT_SEQUENCE_VALUE = "SELECT last_value as seq from %s";

		public const int ID_SELECT_SEQUENCE_VALUE = 70;

		public const string POST_RESTRUCTURE = "<#POSTRESTRUCTURE#>";

		public const int ID_POST_RESTRUCTURE = 71;

		public const string FILTER_UID = "%s=%d";

		public const int ID_FILTER_UID = 72;

		/// <summary>
		/// The column name is given twice; gid, 10, gid, 20 give (gid&gt;=10) and (gid&lt;=20),
		/// with both ends included.
		/// </summary>
		public const string FILTER_UID_RANGE = "(%s>=%d) and (%s<=%d)";

		public const int ID_FILTER_UID_RANGE = 73;

		/// <summary>
		/// The leading AND fits the trailing slot of the geometry-columns selects, and the value is
		/// inserted without quotes.
		/// </summary>
		public const string FILTER_GEOMETRY_COLUMN = "AND GC.F_GEOMETRY_COLUMN=%s";

		public const int ID_FILTER_GEOMETRY_COLUMN = 74;

		/// <summary>
		/// The % after geometry and geography is a LIKE wildcard, not a format slot; this string
		/// has no slots.
		/// </summary>
		public const string FILTER_NON_GEOMETRY = "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like \'geometry%\' AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like \'geography%\'";

		public const int ID_FILTER_NON_GEOMETRY = 75;

		/// <summary>
		/// The leading AND fits the third slot of SELECT_TABLE_COLUMNS, and the column value is
		/// inserted without quotes.
		/// </summary>
		public const string FILTER_EXCLUDE_COLUMN = "AND (a.attname<>%s)";

		public const int ID_FILTER_EXCLUDE_COLUMN = 76;

		/// <summary>
		/// From here on, most constants are single tokens that stand for a name or label on their
		/// own, with no slots.
		/// </summary>
		public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";

		public const int ID_MAX_NAMELENGTH = 77;

		public const string GEOMETRY_COLUMNS_TABLE = "GEOMETRY_COLUMNS";

		public const int ID_GEOMETRY_COLUMNS_TABLE = 78;

		public const string XMIN = "<#XMIN#>";

		public const int ID_XMIN = 79;

		public const string XMAX = "<#XMAX#>";

		public const int ID_XMAX = 80;

		public const string YMIN = "<#YMIN#>";

		public const int ID_YMIN = 81;

		public const string YMAX = "<#YMAX#>";

		public const int ID_YMAX = 82;

		public const string COLUMN_NAME = "<#COLUMN_NAME#>";

		public const int ID_COLUMN_NAME = 83;

		public const string DATA_TYPE = "<#DATA_TYPE#>";

		public const int ID_DATA_TYPE = 84;

		public const string TYPE = "<#TYPE#>";

		public const int ID_TYPE = 85;

		public const string GEOMETRY_COLUMNS = "<#GEOMETRY_COLUMNS#>";

		public const int ID_GEOMETRY_COLUMNS = 86;

		public const string SPATIAL_REF_SYS = "<#SPATIAL_REF_SYS#>";

		public const int ID_SPATIAL_REF_SYS = 87;

		public const string F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>";

		public const int ID_F_GEOMETRY_COLUMN = 88;

		public const string F_TABLE_NAME = "<#F_TABLE_NAME#>";

		public const int ID_F_TABLE_NAME = 89;

		public const string F_TABLE_SCHEMA = "<#F_TABLE_SCHEMA#>";

		public const int ID_F_TABLE_SCHEMA = 90;

		public const string F_TABLE_CATALOG = "<#F_TABLE_CATALOG#>";

		public const int ID_F_TABLE_CATALOG = 91;

		public const string STORAGE_TYPE = "<#STORAGE_TYPE#>";

		public const int ID_STORAGE_TYPE = 92;

		public const string GID = "<#gid#>";

		public const int ID_GID = 93;

		public const string GEOMETRY = "<#geometry#>";

		public const int ID_GEOMETRY = 94;

		public const string WKB = "<#WKB#>";

		public const int ID_WKB = 95;

		/// <summary>
		/// The %s is geometry text cast to public.geometry, and the %d is the SRID given to it.
		/// </summary>
		public const string SET_SRID = "<#ST_#>setsrid(CAST(\'%s\' AS public.geometry),%d)";

		public const int ID_SET_SRID = 96;

		public const string GEO = "<#GEO#>";

		public const int ID_GEO = 97;

		public const string SRID = "<#SRID#>";

		public const int ID_SRID = 98;

		public const string SRTEXT = "<#SRTEXT#>";

		public const int ID_SRTEXT = 99;

		public const string COORD_DIMENSION = "<#COORD_DIMENSION#>";

		public const int ID_COORD_DIMENSION = 100;

		/// <summary>
		/// Two name= lines, each ended by CRLF, for the gid and geometry tokens with empty values.
		/// </summary>
		public const string DEFAULT_PARAMS = "<#gid#>=\r\n<#geometry#>=\r\n";

		public const int ID_DEFAULT_PARAMS = 101;

		/// <summary>
		/// ID_END equals the last real id, ID_DEFAULT_PARAMS, so a loop over ids must include it.
		/// </summary>
		public const int ID_END = 101;

		/// <summary>
		/// The constructor keeps no state; it makes two static calls and returns.
		/// </summary>
		public PostGisSql() {
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();
			v4J.C3EQ();
		}
	}
}
