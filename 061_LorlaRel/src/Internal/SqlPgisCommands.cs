/*
 * Holds the SQL text templates for a PostgreSQL/PostGIS backend as string constants, each followed
 * by an integer ID constant, with IDs running without gaps from ID_BEGIN (0) to ID_END (102). The
 * templates carry printf-style %s and %d slots that must be filled in the order they appear. They
 * also carry markers in <#...#> form, which are not SQL syntax and so must be replaced before a
 * statement can run. Several constants are fragments rather than statements, such as filter
 * clauses, a cursor prefix, a LIMIT/OFFSET suffix, parameter lists and single markers, made to be
 * spliced into the slots of the full templates.
 */
using System ;

using LorlaRel.RTL ;

namespace Internal
{
    internal class SqlPgisCommands
    {
        public const int SMALL_LIMIT = 9;
        public const int MEDIUM_LIMIT = 100;
        public const int LARGE_LIMIT = 500;
        /// <summary>
        /// ID_BEGIN and ID_END bound the ID range inclusively: the first ID is 0 and the last,
        /// ID_DEFAULT_PARAMETERS, is 102, so there are 103 templates, and a new template means
        /// moving ID_END with it.
        /// </summary>
        public const int ID_BEGIN = 0;
        /// <summary>
        /// The primary key spans catalog, schema, table and geometry column, so one table may have
        /// several geometry columns with one row each; type is capped at 30 characters and the name
        /// columns at 256.
        /// </summary>
        public const string CREATE_GEOMETRY_COLUMNS = "CREATE TABLE public.geometry_columns (f_table_catalog <#VARCHAR#>(256) NOT NULL,f_table_schema <#VARCHAR#>(256) NOT NULL,f_table_name <#VARCHAR#>(256) NOT NULL,f_geometry_column <#VARCHAR#>(256) NOT NULL,coord_dimension <#INTEGER#> NOT NULL,srid <#INTEGER#> NOT NULL,type <#VARCHAR#>(30) NOT NULL,CONSTRAINT geometry_columns_pk PRIMARY KEY(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))";
        public const int ID_CREATE_GEOMETRY_COLUMNS = 0;
        /// <summary>
        /// Keyed by srid alone; auth_name, auth_srid and the two text columns may be null.
        /// </summary>
        public const string CREATE_SPATIAL_REF_SYS = "CREATE TABLE public.spatial_ref_sys(srid <#INTEGER#> NOT NULL,auth_name <#VARCHAR#>(256),auth_srid <#INTEGER#>,SRTEXT <#VARCHAR#>(2048),proj4text <#VARCHAR#>(2048),CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))";
        public const int ID_CREATE_SPATIAL_REF_SYS = 1;
        /// <summary>
        /// Four slots in order: table, key column, constraint-name prefix (joined to _pk inside
        /// double quotes), then the key column again.
        /// </summary>
        public const string CREATE_TABLE_SERIAL = "CREATE TABLE %s ( %s <#SERIAL#>,CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";
        public const int ID_CREATE_TABLE_SERIAL = 2;
        /// <summary>
        /// Five slots: table, key column, sequence expression, constraint-name prefix, key column;
        /// the sequence slot is not quoted in the template, so the argument must itself be a string
        /// literal for the ::regclass cast to apply.
        /// </summary>
        public const string CREATE_TABLE_SEQUENCE = "CREATE TABLE %s ( %s bigint NOT NULL DEFAULT nextval(%s::regclass),CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";
        public const int ID_CREATE_TABLE_SEQUENCE = 3;
        /// <summary>
        /// Matches the sequence name (first slot) and schema (second slot) case-insensitively, only
        /// among relations of kind 'S', and returns one column seq holding the double-quoted
        /// "schema"."name" identifier.
        /// </summary>
        public const string SELECT_SEQUENCE_NAME = "SELECT '\"'||ns.nspname||'\".\"'||c.relname||'\"' seq  FROM pg_class c,pg_namespace ns WHERE c.relkind = 'S' and c.relnamespace = ns.oid and lower(c.relname)=lower('%s') and lower(ns.nspname)=lower('%s') ";
        public const int ID_SELECT_SEQUENCE_NAME = 4;
        /// <summary>
        /// Differs from ADD_GEOMETRY_COLUMN by one more leading quoted argument and a trailing
        /// unquoted slot; the %d argument sits seventh here and sixth there, so an argument array
        /// cannot be shared between the two forms.
        /// </summary>
        public const string ADD_GEOMETRY_COLUMN_EX = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s','%s',%d,%s)";
        public const int ID_ADD_GEOMETRY_COLUMN_EX = 5;
        public const string ADD_GEOMETRY_COLUMN = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s',%d)";
        public const int ID_ADD_GEOMETRY_COLUMN = 6;
        /// <summary>
        /// Takes four quoted arguments against three for DROP_GEOMETRY_COLUMN, the extra one coming
        /// first.
        /// </summary>
        public const string DROP_GEOMETRY_COLUMN_EX = "SELECT DropGeometryColumn('%s','%s','%s','%s')";
        public const int ID_DROP_GEOMETRY_COLUMN_EX = 7;
        public const string DROP_GEOMETRY_COLUMN = "SELECT DropGeometryColumn('%s','%s','%s')";
        public const int ID_DROP_GEOMETRY_COLUMN = 8;
        /// <summary>
        /// The index name is the first two slots joined by an underscore plus _gist, e.g. arguments
        /// roads, geom, roads, geom give "roads_geom_gist" on roads; this form names the
        /// GIST_GEOMETRY_OPS operator class, while CREATE_INDEX_GIST leaves the operator class to
        /// the default.
        /// </summary>
        public const string CREATE_INDEX_GIST_OPS = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )";
        public const int ID_CREATE_INDEX_GIST_OPS = 9;
        public const string CREATE_INDEX_GIST = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )";
        public const int ID_CREATE_INDEX_GIST = 10;
        public const string DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
        public const int ID_DROP_TABLE = 11;
        public const string SELECT_POSTGIS_VERSION = "SELECT postgis_lib_version()";
        public const int ID_SELECT_POSTGIS_VERSION = 12;
        /// <summary>
        /// Returns the current database and schema as one row, aliased with the same catalog and
        /// schema markers that the geometry_columns templates use for those columns.
        /// </summary>
        public const string SELECT_CURRENT_SCHEMA = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";
        public const int ID_SELECT_CURRENT_SCHEMA = 13;
        /// <summary>
        /// Three quoted slots: catalog, schema, table. Joins key usage to column types and keeps
        /// only PRIMARY KEY constraints, so a composite key yields one row per key column and a
        /// table without a primary key yields no rows.
        /// </summary>
        public const string SELECT_PRIMARY_KEY = "select u.column_name, c.data_type from information_schema.key_column_usage u,information_schema.columns c,information_schema.table_constraints t where u.table_catalog='%s' and u.table_schema='%s' and u.table_name='%s' and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema and u.column_name=c.column_name and u.table_name=c.table_name and t.constraint_catalog=u.constraint_catalog and t.constraint_schema=u.constraint_schema and t.constraint_name=u.constraint_name and t.constraint_type='PRIMARY KEY'";
        public const int ID_SELECT_PRIMARY_KEY = 14;
        /// <summary>
        /// Lists the base tables, by name and schema, that a view reads from; the slots are
        /// catalog, view schema and view name.
        /// </summary>
        public const string SELECT_VIEW_TABLES = "select table_name, table_schema from information_schema.view_table_usage WHERE table_catalog='%s' AND view_schema='%s' AND view_name='%s'";
        public const int ID_SELECT_VIEW_TABLES = 15;
        /// <summary>
        /// Finds columns whose underlying type is geometry or geography, one row per such column
        /// and none for a plain table.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMN_NAMES = "SELECT column_name FROM information_schema.columns WHERE table_catalog='%s' AND table_schema='%s' AND table_name='%s'AND (udt_name='geometry' OR udt_name='geography')";
        public const int ID_SELECT_GEOMETRY_COLUMN_NAMES = 16;
        /// <summary>
        /// Walks pg_depend from the table's columns to sequences that depend on them, as serial
        /// columns create; the slots are schema then table, matched case-sensitively unlike
        /// SELECT_SEQUENCE_NAME.
        /// </summary>
        public const string SELECT_SERIAL_SEQUENCE = "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid AND src.relnamespace = pg_namespace.oid AND seq.relkind='S' AND pg_attribute.attrelid=src.oid AND pg_namespace.nspname='%s' AND src.relname='%s'";
        public const int ID_SELECT_SERIAL_SEQUENCE = 17;
        /// <summary>
        /// The slot is wrapped in single quotes, so it takes a bare sequence name or a quoted
        /// identifier such as the seq value of SELECT_SEQUENCE_NAME.
        /// </summary>
        public const string SELECT_NEXTVAL = "SELECT nextval('%s')";
        public const int ID_SELECT_NEXTVAL = 18;
        /// <summary>
        /// The LEFT JOIN keeps geometry_columns rows whose srid has no spatial_ref_sys entry, with
        /// a null SRTEXT, and the catalog test also accepts an empty catalog; the trailing slot
        /// follows the last condition, so it must be empty or a clause starting with AND.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_SRS = "SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#>  ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s' %s";
        public const int ID_SELECT_GEOMETRY_COLUMNS_SRS = 19;
        public const string SELECT_SRTEXT = "SELECT <#SRS#>.<#SRTEXT#> FROM <#SPATIAL_REF_SYS#> <#SRS#>  WHERE <#SRS#>.<#SRID#>=%d ";
        public const int ID_SELECT_SRTEXT = 20;
        /// <summary>
        /// Works without spatial_ref_sys: only rows with srid -1 are taken, and -1 and an empty
        /// string are returned as the srid and text columns in place of the join.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_NO_SRS = "SELECT <#GC#>.*, -1  <#AS#> <#SRID#>, ''  <#AS#> <#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s'  AND ( <#GC#>.<#SRID#>=-1 ) %s";
        public const int ID_SELECT_GEOMETRY_COLUMNS_NO_SRS = 21;
        public const string SELECT_GEOMETRY_TABLES = "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> FROM <#GEOMETRY_COLUMNS#> <#GC#> ";
        public const int ID_SELECT_GEOMETRY_TABLES = 22;
        /// <summary>
        /// MAX and COUNT both alias their result as the gid marker, so the number is read under
        /// that one name; the first slot is the column, the second the table.
        /// </summary>
        public const string SELECT_MAX_UID = "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s";
        public const int ID_SELECT_MAX_UID = 23;
        public const string SELECT_COUNT = "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s";
        public const int ID_SELECT_COUNT = 24;
        /// <summary>
        /// The first four slots take the same geometry column and the fifth the table; each bound
        /// comes from its own EXTENT over the whole table, so an empty table gives nulls.
        /// </summary>
        public const string SELECT_EXTENT = "SELECT <#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, <#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, <#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, <#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#>  FROM %s";
        public const int ID_SELECT_EXTENT = 25;
        /// <summary>
        /// Both estimated-extent forms take schema, table and geometry column and return the box as
        /// text in column EXT; the _OLD form calls the underscored function name.
        /// </summary>
        public const string SELECT_ESTIMATED_EXTENT = "SELECT CAST(<#ST_#>EstimatedExtent('%s','%s','%s') AS TEXT) <#AS#> EXT";
        public const int ID_SELECT_ESTIMATED_EXTENT = 26;
        public const string SELECT_ESTIMATED_EXTENT_OLD = "SELECT CAST(<#ST_#>Estimated_Extent('%s','%s','%s') AS TEXT) <#AS#> EXT";
        public const int ID_SELECT_ESTIMATED_EXTENT_OLD = 27;
        /// <summary>
        /// The slot after SELECT is the attribute column list; the geometry column comes back under
        /// the WKB marker, cast as the cast markers dictate.
        /// </summary>
        public const string SELECT_TABLE = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s ";
        public const int ID_SELECT_TABLE = 28;
        public const string SELECT_TABLE_WHERE = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE %s";
        public const int ID_SELECT_TABLE_WHERE = 29;
        public const string SELECT_WHERE = "SELECT %s FROM %s WHERE %s";
        public const int ID_SELECT_WHERE = 30;
        /// <summary>
        /// The uid slot is %d, so only integer keys fit; SELECT_BY_VALUE takes the value as text,
        /// which must carry its own quotes when it is a string.
        /// </summary>
        public const string SELECT_BY_UID = "SELECT * FROM %s WHERE (%s=%d)";
        public const int ID_SELECT_BY_UID = 31;
        public const string SELECT_BY_VALUE = "SELECT * FROM %s WHERE (%s=%s)";
        public const int ID_SELECT_BY_VALUE = 32;
        /// <summary>
        /// Lists live attribute names in column order: attnum &gt; 0 skips system columns and
        /// attisdropped removes dropped ones. The slots are schema, table, then an extra clause
        /// before ORDER BY, such as FILTER_NON_GEOMETRY or FILTER_EXCLUDE_COLUMN, which both refer
        /// to its alias a.
        /// </summary>
        public const string SELECT_ATTRIBUTE_NAMES = "SELECT a.attname column_name FROM pg_attribute a JOIN pg_class t on a.attrelid = t.oid JOIN pg_namespace s on t.relnamespace = s.oid  WHERE a.attnum > 0 AND NOT a.attisdropped AND s.nspname ='%s'  AND t.relname ='%s' %s ORDER BY a.attnum";
        public const int ID_SELECT_ATTRIBUTE_NAMES = 33;
        /// <summary>
        /// Returns nullability and default per column; a serial column shows its nextval call as
        /// the default.
        /// </summary>
        public const string SELECT_COLUMN_INFO = "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'";
        public const int ID_SELECT_COLUMN_INFO = 34;
        /// <summary>
        /// Slots in order: prefix, columns, table, xmin, ymin, xmax, ymax, srid, suffix. The prefix
        /// sits before SELECT, so DECLARE_CURSOR text, which ends in FOR, fits there. &amp;&amp;
        /// tests bounding-box overlap, e.g. corners 0 0 and 10 10 with srid 4326 give
        /// SetSRID('BOX3D(0 0,10 10)'::box3d,4326).
        /// </summary>
        public const string SELECT_EXTENT_QUERY = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s";
        public const int ID_SELECT_EXTENT_QUERY = 35;
        /// <summary>
        /// Adds ST_Relate with a geometry expression and a DE-9IM pattern string after the srid,
        /// eleven slots in all; the &amp;&amp; box test narrows the rows and RELATE decides the
        /// exact relation.
        /// </summary>
        public const string SELECT_EXTENT_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";
        public const int ID_SELECT_EXTENT_RELATE = 36;
        /// <summary>
        /// The user filter is wrapped in parentheses so an OR inside it cannot escape the AND with
        /// the box test; the slots are prefix, columns, table, filter, four corners, srid, suffix.
        /// </summary>
        public const string SELECT_FILTER_EXTENT = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s";
        public const int ID_SELECT_FILTER_EXTENT = 37;
        public const string SELECT_FILTER_EXTENT_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";
        public const int ID_SELECT_FILTER_EXTENT_RELATE = 38;
        /// <summary>
        /// No WHERE at all: prefix, columns, table, suffix, where the suffix can be a formatted
        /// LIMIT_OFFSET.
        /// </summary>
        public const string SELECT_ALL = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s";
        public const int ID_SELECT_ALL = 39;
        public const string SELECT_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";
        public const int ID_SELECT_RELATE = 40;
        public const string SELECT_FILTER = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) %s";
        public const int ID_SELECT_FILTER = 41;
        public const string SELECT_FILTER_RELATE = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";
        public const int ID_SELECT_FILTER_RELATE = 42;
        /// <summary>
        /// Both slots are integers, e.g. 100 and 200 give rows 201 to 300 of the result.
        /// </summary>
        public const string LIMIT_OFFSET = "LIMIT %d OFFSET %d";
        public const int ID_LIMIT_OFFSET = 43;
        /// <summary>
        /// BINARY returns values in binary form and WITH HOLD lets the cursor outlive the
        /// transaction that opened it; the trailing FOR is completed by the SELECT placed after it.
        /// </summary>
        public const string DECLARE_CURSOR = "DECLARE %s BINARY CURSOR WITH HOLD FOR";
        public const int ID_DECLARE_CURSOR = 44;
        public const string BEGIN_READ_ONLY = "BEGIN READ ONLY";
        public const int ID_BEGIN_READ_ONLY = 45;
        /// <summary>
        /// The key value is %d, so only integer uids can be deleted this way.
        /// </summary>
        public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
        public const int ID_DELETE_SHAPE = 46;
        /// <summary>
        /// Removes every geometry_columns row of one table regardless of geometry column;
        /// UPDATE_GEOMETRY_TYPE below likewise sets the type on every such row, its first slot
        /// being the new type.
        /// </summary>
        public const string DELETE_GEOMETRY_COLUMNS = "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";
        public const int ID_DELETE_GEOMETRY_COLUMNS = 47;
        public const string UPDATE_GEOMETRY_TYPE = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>='%s' WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";
        public const int ID_UPDATE_GEOMETRY_TYPE = 48;
        public const string UPDATE_GEOMETRY_STATS = "SELECT UPDATE_GEOMETRY_STATS('%s', '%s')";
        public const int ID_UPDATE_GEOMETRY_STATS = 49;
        public const string VACUUM_ANALYZE = "VACUUM ANALYZE %s %s";
        public const int ID_VACUUM_ANALYZE = 50;
        /// <summary>
        /// Assigns the geometry column from a named parameter of the same marker name.
        /// </summary>
        public const string UPDATE_GEOMETRY_PARAM = "<#WKB#>=:<#WKB#>";
        public const int ID_UPDATE_GEOMETRY_PARAM = 51;
        /// <summary>
        /// The key value goes inline and must carry its own quotes when it is text; UPDATE_BY_PARAM
        /// instead binds it as a named parameter called by its fourth slot.
        /// </summary>
        public const string UPDATE_BY_VALUE = "UPDATE %s SET %s WHERE %s=%s";
        public const int ID_UPDATE_BY_VALUE = 52;
        public const string UPDATE_BY_PARAM = "UPDATE %s SET %s WHERE %s=:%s";
        public const int ID_UPDATE_BY_PARAM = 53;
        public const string UPDATE_WHERE = "UPDATE %s SET %s WHERE %s";
        public const int ID_UPDATE_WHERE = 54;
        /// <summary>
        /// Seven values in the column order of CREATE_GEOMETRY_COLUMNS: catalog, schema, table,
        /// geometry column, coord_dimension (%d), srid (%d), type.
        /// </summary>
        public const string INSERT_GEOMETRY_COLUMNS = "INSERT INTO GEOMETRY_COLUMNS VALUES('%s','%s','%s','%s',%d,%d,'%s')";
        public const int ID_INSERT_GEOMETRY_COLUMNS = 55;
        /// <summary>
        /// INSERT_FIELDS and INSERT_PARAMS pair up: two columns, gid and the WKB marker, against
        /// two values, the gid parameter and a geometry built from the WKB parameter with the srid
        /// parameter, which has no column of its own.
        /// </summary>
        public const string INSERT_FIELDS = "<#GID#>,<#WKB#>";
        public const int ID_INSERT_FIELDS = 56;
        public const string INSERT_PARAMS = ":<#GID#>,<#ST_#>GeomFromWKB(:<#WKB#>,:<#SRID#>)";
        public const int ID_INSERT_PARAMS = 57;
        public const string GEOM_FROM_WKB = "<#ST_#>GeomFromWKB(%s,%s)";
        public const int ID_GEOM_FROM_WKB = 58;
        /// <summary>
        /// The slots are table, column list and value list, such as INSERT_FIELDS and
        /// INSERT_PARAMS.
        /// </summary>
        public const string INSERT_INTO = "INSERT INTO %s ( %s ) VALUES ( %s )";
        public const int ID_INSERT_INTO = 59;
        public const string ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> %s";
        public const int ID_ALTER_DROP_COLUMN = 60;
        /// <summary>
        /// The %d is the length inside the parentheses after the VARCHAR marker, e.g. 80 gives
        /// (80).
        /// </summary>
        public const string ALTER_ADD_STRING = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
        public const int ID_ALTER_ADD_STRING = 61;
        public const string ALTER_ADD_MEMO = "ALTER TABLE %s ADD %s <#CLOB#>";
        public const int ID_ALTER_ADD_MEMO = 62;
        public const string ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)";
        public const int ID_ALTER_ALTER_STRING = 63;
        public const string ALTER_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int ID_ALTER_ADD_DATE = 64;
        public const string ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int ID_ALTER_ADD_BOOLEAN = 65;
        public const string ALTER_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int ID_ALTER_ADD_INTEGER = 66;
        public const string ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int ID_ALTER_ADD_BIGINT = 67;
        public const string ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int ID_ALTER_ADD_FLOAT = 68;
        /// <summary>
        /// Fixed at 10 digits with 2 after the point, so values of 100000000 or more do not fit.
        /// </summary>
        public const string ALTER_ADD_NUMERIC = "ALTER TABLE %s ADD %s NUMERIC(10,2)";
        public const int ID_ALTER_ADD_NUMERIC = 69;
        /// <summary>
        /// After a restart to the %d value, the next nextval call returns that value.
        /// </summary>
        public const string RESTART_SEQUENCE = "ALTER SEQUENCE %s RESTART WITH %d";
        public const int ID_RESTART_SEQUENCE = 70;
        public const string SELECT_SEQUENCE_LAST_VALUE = "SELECT last_value as seq from %s";
        public const int ID_SELECT_SEQUENCE_LAST_VALUE = 71;
        public const string POSTRESTRUCTURE = "<#POSTRESTRUCTURE#>";
        public const int ID_POSTRESTRUCTURE = 72;
        /// <summary>
        /// Equality on an integer key, e.g. gid and 5 give gid=5.
        /// </summary>
        public const string FILTER_UID = "%s=%d";
        public const int ID_FILTER_UID = 73;
        /// <summary>
        /// The column name goes in twice and both bounds are inclusive, e.g. gid, 10, gid, 20 give
        /// (gid&gt;=10) and (gid&lt;=20).
        /// </summary>
        public const string FILTER_UID_RANGE = "(%s>=%d) and (%s<=%d)";
        public const int ID_FILTER_UID_RANGE = 74;
        /// <summary>
        /// Starts with AND so it can be appended after other conditions; it uses the alias GC as
        /// written and its value slot is unquoted, so the argument must be a quoted literal.
        /// </summary>
        public const string FILTER_GEOMETRY_COLUMN = "AND GC.F_GEOMETRY_COLUMN=%s";
        public const int ID_FILTER_GEOMETRY_COLUMN = 75;
        /// <summary>
        /// Excludes columns by formatted type name; the % in 'geometry%' is the LIKE wildcard, so
        /// types such as geometry(Point,4326) are also excluded.
        /// </summary>
        public const string FILTER_NON_GEOMETRY = "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geometry%' AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geography%'";
        public const int ID_FILTER_NON_GEOMETRY = 76;
        /// <summary>
        /// The name slot is unquoted, so the argument must be a quoted literal.
        /// </summary>
        public const string FILTER_EXCLUDE_COLUMN = "AND (a.attname<>%s)";
        public const int ID_FILTER_EXCLUDE_COLUMN = 77;
        /// <summary>
        /// From here on the constants are single markers or names that stand for individual tables
        /// and columns.
        /// </summary>
        public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
        public const int ID_MAX_NAMELENGTH = 78;
        public const string GEOMETRY_COLUMNS_TABLE = "GEOMETRY_COLUMNS";
        public const int ID_GEOMETRY_COLUMNS_TABLE = 79;
        public const string XMIN = "<#XMIN#>";
        public const int ID_XMIN = 80;
        public const string XMAX = "<#XMAX#>";
        public const int ID_XMAX = 81;
        public const string YMIN = "<#YMIN#>";
        public const int ID_YMIN = 82;
        public const string YMAX = "<#YMAX#>";
        public const int ID_YMAX = 83;
        public const string COLUMN_NAME = "<#COLUMN_NAME#>";
        public const int ID_COLUMN_NAME = 84;
        public const string DATA_TYPE = "<#DATA_TYPE#>";
        public const int ID_DATA_TYPE = 85;
        public const string TYPE = "<#TYPE#>";
        public const int ID_TYPE = 86;
        public const string GEOMETRY_COLUMNS = "<#GEOMETRY_COLUMNS#>";
        public const int ID_GEOMETRY_COLUMNS = 87;
        public const string SPATIAL_REF_SYS = "<#SPATIAL_REF_SYS#>";
        public const int ID_SPATIAL_REF_SYS = 88;
        public const string F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>";
        public const int ID_F_GEOMETRY_COLUMN = 89;
        public const string F_TABLE_NAME = "<#F_TABLE_NAME#>";
        public const int ID_F_TABLE_NAME = 90;
        public const string F_TABLE_SCHEMA = "<#F_TABLE_SCHEMA#>";
        public const int ID_F_TABLE_SCHEMA = 91;
        public const string F_TABLE_CATALOG = "<#F_TABLE_CATALOG#>";
        public const int ID_F_TABLE_CATALOG = 92;
        public const string STORAGE_TYPE = "<#STORAGE_TYPE#>";
        public const int ID_STORAGE_TYPE = 93;
        /// <summary>
        /// The gid and geometry markers are lower-case, unlike the other markers.
        /// </summary>
        public const string GID = "<#gid#>";
        public const int ID_GID = 94;
        public const string GEOMETRY = "<#geometry#>";
        public const int ID_GEOMETRY = 95;
        public const string WKB = "<#WKB#>";
        public const int ID_WKB = 96;
        /// <summary>
        /// Builds a geometry from text: the %s sits inside single quotes and is cast to
        /// public.geometry, then the %d srid is applied; the ADO layer fills it with the text form
        /// of a shape and its srId.
        /// </summary>
        public const string GEOMETRY_CAST = "<#ST_#>setsrid(CAST('%s' AS public.geometry),%d)";
        public const int ID_GEOMETRY_CAST = 97;
        public const string GEO = "<#GEO#>";
        public const int ID_GEO = 98;
        public const string SRID = "<#SRID#>";
        public const int ID_SRID = 99;
        public const string SRTEXT = "<#SRTEXT#>";
        public const int ID_SRTEXT = 100;
        public const string COORD_DIMENSION = "<#COORD_DIMENSION#>";
        public const int ID_COORD_DIMENSION = 101;
        /// <summary>
        /// Two key=value lines separated by CRLF, for gid and geometry, both with empty values.
        /// </summary>
        public const string DEFAULT_PARAMETERS = "<#gid#>=\r\n<#geometry#>=\r\n";
        public const int ID_DEFAULT_PARAMETERS = 102;
        public const int ID_END = 102;
    }
}
