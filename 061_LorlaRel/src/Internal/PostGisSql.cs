/*
 * Holds the SQL text for a PostgreSQL/PostGIS data store as pairs of constants: an integer id and
 * the template it names. The templates cover table and column DDL, the geometry_columns and
 * spatial_ref_sys catalogs, key and sequence lookups, extent queries, and shape reads by box,
 * filter and spatial relation. The class has no state and no methods. Callers fill the
 * printf-style slots in order and replace each <#NAME#> token. Several templates are shaped to fit
 * together: a cursor declaration fills the leading slot of the shape queries, a LIMIT/OFFSET or
 * filter fragment fills the trailing one, and the insert field and parameter lists fill SqlInsert.
 */
namespace Internal
{
    /// <summary>
    /// Each Id constant pairs with the Sql constant declared right after it. Any table indexed by
    /// id must keep every pair matched.
    /// </summary>
    internal class PostGisSql
    {
        public const int DefaultVersion = 9 ;
        public const int DefaultBatchSize = 100 ;
        public const int DefaultBufferSize = 500 ;
        /// <summary>
        /// Creates the geometry_columns catalog table. Its seven columns match, in order, the seven
        /// values of SqlInsertGeometryColumns. The four-part primary key rejects a second row for
        /// the same catalog, schema, table and geometry column.
        /// </summary>
        public const int IdCreateGeometryColumns = 0 ;
        /// <summary>
        /// Every placeholder in this class is printf style (%s, %d),
        /// not .NET {0} style, so string.Format leaves them untouched. Every &lt;#NAME#&gt; token
        /// is not SQL and must be replaced before the text reaches PostgreSQL.
        /// </summary>
        public const string SqlCreateGeometryColumns = "CREATE TABLE public.geometry_columns (f_table_catalog <#VARCHAR#>(256) NOT NULL,f_table_schema <#VARCHAR#>(256) NOT NULL,f_table_name <#VARCHAR#>(256) NOT NULL,f_geometry_column <#VARCHAR#>(256) NOT NULL,coord_dimension <#INTEGER#> NOT NULL,srid <#INTEGER#> NOT NULL,type <#VARCHAR#>(30) NOT NULL,CONSTRAINT geometry_columns_pk PRIMARY KEY(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))" ;
        /// <summary>
        /// Declared second but given the last id, 103; the other templates are numbered from 1 at
        /// IdCreateTable onward.
        /// </summary>
        public const int IdCreateSpatialRefSys = 103 ;
        /// <summary>
        /// srid is the primary key, so there is one row per SRID; SqlSelectGeometryColumns joins on
        /// it to read SRTEXT.
        /// </summary>
        public const string SqlCreateSpatialRefSys = "CREATE TABLE public.spatial_ref_sys(srid <#INTEGER#> NOT NULL,auth_name <#VARCHAR#>(256),auth_srid <#INTEGER#>,SRTEXT <#VARCHAR#>(2048),proj4text <#VARCHAR#>(2048),CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))" ;
        public const int IdCreateTable = 1 ;
        /// <summary>
        /// Slots in order are table, key column, constraint name prefix, and key column again. With
        /// roads and gid it gives CREATE TABLE roads ( gid &lt;#SERIAL#&gt;,CONSTRAINT "roads_pk"
        /// PRIMARY KEY(gid)) before token replacement.
        /// </summary>
        public const string SqlCreateTable = "CREATE TABLE %s ( %s <#SERIAL#>,CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))" ;
        public const int IdCreateTableSequence = 2 ;
        /// <summary>
        /// Draws keys from an existing sequence instead of a serial type. The five slots are table,
        /// key, sequence, constraint prefix and key. The sequence slot is cast to regclass and the
        /// template adds no quotes around it, so the argument must already be in a form regclass
        /// accepts.
        /// </summary>
        public const string SqlCreateTableSequence = "CREATE TABLE %s ( %s bigint NOT NULL DEFAULT nextval(%s::regclass),CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))" ;
        public const int IdCreateTableBigSerial = 3 ;
        /// <summary>
        /// BIGSERIAL makes PostgreSQL create and own a sequence for the key. The primary key is
        /// unnamed here, so PostgreSQL picks the constraint name.
        /// </summary>
        public const string SqlCreateTableBigSerial = "CREATE TABLE %s ( %s BIGSERIAL PRIMARY KEY)" ;
        public const int IdSelectSequence = 4 ;
        /// <summary>
        /// Takes the sequence name first, then the schema, and compares both case-insensitively
        /// through lower(). relkind 'S' keeps only sequences. The result is the double-quoted pair,
        /// e.g. "public"."roads_gid_seq".
        /// </summary>
        public const string SqlSelectSequence = "SELECT '\"'||ns.nspname||'\".\"'||c.relname||'\"' seq "+
                                    " FROM pg_class c,pg_namespace ns "+
                                    "WHERE c.relkind = 'S' and c.relnamespace = ns.oid and "+
                                    "lower(c.relname)=lower('%s') and lower(ns.nspname)=lower('%s') " ;
        public const int IdAddGeometryColumn = 5 ;
        /// <summary>
        /// Uses the PostGIS eight-argument form: catalog, schema, table, column, SRID, type,
        /// dimension, typmod flag. The SRID is passed quoted as text while the dimension is an
        /// unquoted %d, e.g. ...,'4326','POINT',2,false.
        /// </summary>
        public const string SqlAddGeometryColumn = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s','%s',%d,%s)" ;
        public const int IdAddGeometryColumnShort = 6 ;
        /// <summary>
        /// Six-argument form without catalog and typmod: schema, table, column, SRID, type, then
        /// the dimension as %d.
        /// </summary>
        public const string SqlAddGeometryColumnShort = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s',%d)" ;
        public const int IdDropGeometryColumn = 7 ;
        /// <summary>
        /// Arguments are catalog, schema, table and column; the short form below leaves out the
        /// catalog.
        /// </summary>
        public const string SqlDropGeometryColumn = "SELECT DropGeometryColumn('%s','%s','%s','%s')" ;
        public const int IdDropGeometryColumnShort = 8 ;
        public const string SqlDropGeometryColumnShort = "SELECT DropGeometryColumn('%s','%s','%s')" ;
        public const int IdCreateIndexGistOps = 9 ;
        /// <summary>
        /// Four slots: table and column build the index name, then table and column again name the
        /// target. With roads and geom the index is "roads_geom_gist". GIST_GEOMETRY_OPS names an
        /// explicit operator class, while SqlCreateIndex leaves the default one.
        /// </summary>
        public const string SqlCreateIndexGistOps = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )" ;
        public const int IdCreateIndex = 10 ;
        public const string SqlCreateIndex = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )" ;
        public const int IdDropTable = 11 ;
        /// <summary>
        /// &lt;#IF_EXISTS#&gt; sits between DROP TABLE and the name, so its replacement decides
        /// whether a missing table raises an error.
        /// </summary>
        public const string SqlDropTable = "DROP TABLE <#IF_EXISTS#> %s" ;
        public const int IdSelectPostGisVersion = 12 ;
        public const string SqlSelectPostGisVersion = "SELECT postgis_lib_version()" ;


        public const int IdSelectCatalogSchema = 13 ;
        /// <summary>
        /// Returns the current database and schema under the aliases the two tokens give. These are
        /// the catalog and schema values that the catalog queries take as their first slots.
        /// </summary>
        public const string SqlSelectCatalogSchema = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>" ;
        public const int IdSelectPrimaryKey = 14 ;
        /// <summary>
        /// Joins key usage to column definitions and keeps only PRIMARY KEY constraints. A
        /// composite key therefore returns one row per key column, each with its data type. Slots
        /// are catalog, schema and table.
        /// </summary>
        public const string SqlSelectPrimaryKey = "select u.column_name, c.data_type "+
                                    "from information_schema.key_column_usage u,information_schema.columns c,information_schema.table_constraints t "+
                                    "where u.table_catalog='%s' and u.table_schema='%s' and u.table_name='%s' "+
                                        "and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema "+
                                        "and u.column_name=c.column_name and u.table_name=c.table_name"+
                                        " and t.constraint_catalog=u.constraint_catalog and t.constraint_schema=u.constraint_schema"+
                                        " and t.constraint_name=u.constraint_name and t.constraint_type='PRIMARY KEY'" ;
        public const int IdSelectViewTables = 15 ;
        /// <summary>
        /// Lists the tables a view reads from; slots are catalog, view schema and view name.
        /// </summary>
        public const string SqlSelectViewTables = "select table_name, table_schema "+
                                    "from information_schema.view_table_usage "+
                                    "WHERE table_catalog='%s' AND view_schema='%s' AND view_name='%s'" ;
        public const int IdSelectGeometryColumnNames = 16 ;
        /// <summary>
        /// Finds columns typed geometry or geography by udt_name; slots are catalog, schema and
        /// table.
        /// </summary>
        public const string SqlSelectGeometryColumnNames = "SELECT column_name "+
                                    "FROM information_schema.columns "+
                                    "WHERE table_catalog='%s' AND table_schema='%s' AND table_name='%s'"+
                                    "AND (udt_name='geometry' OR udt_name='geography')" ;

        public const int IdSelectTableSequence = 17 ;
        /// <summary>
        /// Finds sequences that depend on a column of the table through pg_depend, such as the one
        /// a SERIAL column creates. Slots are schema then table, matched exactly, unlike the
        /// lower() match of SqlSelectSequence.
        /// </summary>
        public const string SqlSelectTableSequence = "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, "+
                                    "pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum "+
                                    "AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid "+
                                    "AND src.relnamespace = pg_namespace.oid "+
                                    "AND seq.relkind='S' AND pg_attribute.attrelid=src.oid "+
                                    "AND pg_namespace.nspname='%s' AND src.relname='%s'" ;
        public const int IdSelectNextValue = 18 ;
        /// <summary>
        /// The slot sits inside single quotes, so it takes the sequence name as text. Each call
        /// advances the sequence even if the transaction later rolls back.
        /// </summary>
        public const string SqlSelectNextValue = "SELECT nextval('%s')" ;
        public const int IdSelectGeometryColumns = 19 ;
        /// <summary>
        /// The left join keeps geometry_columns rows whose SRID has no spatial_ref_sys row; SRTEXT
        /// is then null. A catalog of '' also matches. The last slot appends more conditions, such
        /// as a filled SqlFilterGeometryColumn, which begins with AND.
        /// </summary>
        public const string SqlSelectGeometryColumns = "SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> "+
                                    "LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#>  ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> "+
                                    "WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  "+
                                        "AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s' %s" ;
        public const int IdSelectSrText = 20 ;
        /// <summary>
        /// The SRID is a %d, so it is inserted unquoted.
        /// </summary>
        public const string SqlSelectSrText = "SELECT <#SRS#>.<#SRTEXT#> "+
                                    "FROM <#SPATIAL_REF_SYS#> <#SRS#>  WHERE <#SRS#>.<#SRID#>=%d " ;
        public const int IdSelectGeometryColumnsNoSrid = 21 ;
        /// <summary>
        /// Skips the spatial_ref_sys join and puts the constants -1 and '' in the SRID and SRTEXT
        /// positions. Only rows whose own SRID is -1 match.
        /// </summary>
        public const string SqlSelectGeometryColumnsNoSrid = "SELECT <#GC#>.*, -1  <#AS#> <#SRID#>, ''  <#AS#> <#SRTEXT#> "+
                                    "FROM <#GEOMETRY_COLUMNS#> <#GC#> "+
                                    "WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  "+
		                            "AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s'  "+
		                            "AND ( <#GC#>.<#SRID#>=-1 ) %s" ;
	    public const int IdSelectAllGeometryColumns = 22 ;
        /// <summary>
        /// Has no slots and returns name, schema, catalog and type for every geometry_columns row.
        /// </summary>
        public const string SqlSelectAllGeometryColumns = "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> FROM <#GEOMETRY_COLUMNS#> <#GC#> " ;
        public const int IdSelectMax = 23 ;
        /// <summary>
        /// Slots are column then table. Whatever column is used, the result is aliased by
        /// &lt;#GID#&gt;.
        /// </summary>
        public const string SqlSelectMax = "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s" ;
        public const int IdSelectCount = 24 ;
        /// <summary>
        /// COUNT(column) skips nulls, so on a nullable column the result can be lower than the row
        /// count.
        /// </summary>
        public const string SqlSelectCount = "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s" ;
        public const int IdSelectExtent = 25 ;
        /// <summary>
        /// Five slots: the same geometry column four times, then the table. Each bound comes from
        /// its own EXTENT over all rows. On an empty table EXTENT is null, so all four bounds are
        /// null.
        /// </summary>
        public const string SqlSelectExtent = "SELECT <#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, <#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, "+
                                    "<#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, <#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#> "+
                                    " FROM %s" ;
        public const int IdSelectEstimatedExtent = 26 ;
        /// <summary>
        /// Slots are schema, table and column. The estimate comes from planner statistics and is
        /// cast to text such as BOX(0 0,10 10); SqlVacuumAnalyze gathers those statistics.
        /// </summary>
        public const string SqlSelectEstimatedExtent = "SELECT CAST(<#ST_#>EstimatedExtent('%s','%s','%s') AS TEXT) <#AS#> EXT" ;
        public const int IdSelectEstimatedExtentOld = 27 ;
        /// <summary>
        /// Same query using the function name Estimated_Extent.
        /// </summary>
        public const string SqlSelectEstimatedExtentOld = "SELECT CAST(<#ST_#>Estimated_Extent('%s','%s','%s') AS TEXT) <#AS#> EXT" ;
        public const int IdSelectGeometry = 28 ;
        /// <summary>
        /// The first slot is the select list and the second is the table. The geometry passes
        /// through &lt;#WKB_CAST#&gt; and is aliased back to &lt;#WKB#&gt;.
        /// </summary>
        public const string SqlSelectGeometry = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> "+
                                    "FROM %s " ;
        public const int IdSelectGeometryWhere = 29 ;
        public const string SqlSelectGeometryWhere = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> "+
                                    "FROM %s WHERE %s" ;
        public const int IdSelectWhere = 30 ;
        /// <summary>
        /// All three slots are inserted verbatim, including the whole WHERE condition.
        /// </summary>
        public const string SqlSelectWhere = "SELECT %s FROM %s WHERE %s" ;
        public const int IdSelectByIntKey = 31 ;
        /// <summary>
        /// Takes the key as a %d. SqlSelectByKey below takes a %s inserted without quotes, so a
        /// text key must already be quoted, e.g. 'A7'.
        /// </summary>
        public const string SqlSelectByIntKey = "SELECT * FROM %s WHERE (%s=%d)" ;
        public const int IdSelectByKey = 32 ;
        public const string SqlSelectByKey = "SELECT * FROM %s WHERE (%s=%s)" ;
        public const int IdSelectTableColumns = 33 ;
        /// <summary>
        /// Lists live columns in definition order: attnum &gt; 0 drops system columns and NOT
        /// attisdropped drops deleted ones. The third slot takes extra conditions such as
        /// SqlFilterNonGeometry or SqlFilterExcludeColumn, which use the alias a defined here.
        /// </summary>
        public const string SqlSelectTableColumns = "SELECT a.attname column_name FROM pg_attribute a JOIN pg_class t on a.attrelid = t.oid "+
                                    "JOIN pg_namespace s on t.relnamespace = s.oid  WHERE a.attnum > 0 AND NOT a.attisdropped "+
                                    "AND s.nspname ='%s'  AND t.relname ='%s' %s ORDER BY a.attnum" ;
        public const int IdSelectColumnInfo = 34 ;
        /// <summary>
        /// Slots are schema and table. Unlike the other information_schema queries here, it has no
        /// catalog filter.
        /// </summary>
        public const string SqlSelectColumnInfo = "select column_name, is_nullable, column_default from information_schema.columns "+
									"where table_schema='%s' and table_name='%s'" ;
        public const int IdSelectShapesExtent = 35 ;
        /// <summary>
        /// Slots: a leading prefix (SqlDeclareCursor ends with FOR to fit it), the select list, the
        /// table, the corners xmin ymin and xmax ymax as text, the SRID, and a trailing suffix such
        /// as SqlLimitOffset. With 0, 0, 10, 10 and 4326 the box is BOX3D(0 0,10 10). &amp;&amp;
        /// keeps rows whose bounding box overlaps it.
        /// </summary>
        public const string SqlSelectShapesExtent = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "+
                                   "WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s" ;
        public const int IdSelectShapesExtentRelate = 36 ;
        /// <summary>
        /// Adds an exact test to the box filter. It relates the given geometry expression, such as
        /// a filled SqlSetSrid, to each row's geometry using the nine-character DE-9IM pattern in
        /// the quoted slot.
        /// </summary>
        public const string SqlSelectShapesExtentRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "+
                                   "WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) "+
                                   "AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;
        public const int IdSelectShapesFilterExtent = 37 ;
        /// <summary>
        /// The filter is wrapped in parentheses so that an OR inside it cannot escape the AND: a OR
        /// b reads as (a OR b) AND the box test.
        /// </summary>
        public const string SqlSelectShapesFilterExtent = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "+
                                   "WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s" ;
        public const int IdSelectShapesFilterExtentRelate = 38 ;
        public const string SqlSelectShapesFilterExtentRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "+
                                   "WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) "+
                                   "AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;
        public const int IdSelectShapes = 39 ;
        /// <summary>
        /// No WHERE is written, so only the trailing slot limits rows. Without a LIMIT there, the
        /// whole table is read.
        /// </summary>
        public const string SqlSelectShapes = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s" ;
        public const int IdSelectShapesRelate = 40 ;
        public const string SqlSelectShapesRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "+
                                    "WHERE <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;
        public const int IdSelectShapesFilter = 41 ;
        public const string SqlSelectShapesFilter = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) %s" ;
		public const int IdSelectShapesFilterRelate = 42 ;
		/// <summary>
		/// Combines a filter and a relation test without a box. The filter slot comes before the
		/// geometry expression and pattern.
		/// </summary>
		public const string SqlSelectShapesFilterRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) "+
								   "AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;
		public const int IdLimitOffset = 43;
		/// <summary>
		/// LIMIT 100 OFFSET 200 returns rows 201 to 300 of the result. Without an ORDER BY that
		/// order is not fixed, so pages can overlap or skip rows.
		/// </summary>
		public const string SqlLimitOffset = "LIMIT %d OFFSET %d";
        public const int IdDeclareCursor = 44 ;
        /// <summary>
        /// The slot takes the cursor name. BINARY returns column data in binary form, and WITH HOLD
        /// keeps the cursor open after its transaction commits.
        /// </summary>
        public const string SqlDeclareCursor = "DECLARE %s BINARY CURSOR WITH HOLD FOR" ;
        public const int IdBeginReadOnly = 45 ;
        public const string SqlBeginReadOnly = "BEGIN READ ONLY" ;
        public const int IdDeleteShape = 46 ;
        /// <summary>
        /// Slots are table, key column and a numeric value.
        /// </summary>
        public const string SqlDeleteShape = "DELETE FROM %s WHERE %s=%d" ;
        public const int IdDeleteGeometryColumns = 47 ;
        /// <summary>
        /// Names GEOMETRY_COLUMNS directly rather than through the token. Unquoted names fold to
        /// lower case in PostgreSQL, so this is geometry_columns.
        /// </summary>
        public const string SqlDeleteGeometryColumns = "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>='%s'  "+
                                   "AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'" ;
        public const int IdUpdateGeometryType = 48 ;
        /// <summary>
        /// The new type comes first, then catalog, schema and table. Every geometry_columns row of
        /// that table is updated.
        /// </summary>
        public const string SqlUpdateGeometryType = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>='%s' WHERE <#F_TABLE_CATALOG#>='%s'  "+
                                   "AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'" ;
        public const int IdUpdateGeometryStats = 49 ;
        public const string SqlUpdateGeometryStats = "SELECT UPDATE_GEOMETRY_STATS('%s', '%s')" ;
        public const int IdVacuumAnalyze = 50 ;
        /// <summary>
        /// VACUUM cannot run inside a transaction block, so this text cannot follow
        /// SqlBeginReadOnly within one transaction.
        /// </summary>
        public const string SqlVacuumAnalyze = "VACUUM ANALYZE %s %s" ;
        public const int IdUpdateGeometryParam = 51 ;
        /// <summary>
        /// A SET fragment that binds the named parameter :&lt;#WKB#&gt;; it fits the SET slot of
        /// SqlUpdateByKeyParam or SqlUpdateWhere.
        /// </summary>
        public const string SqlUpdateGeometryParam = "<#WKB#>=:<#WKB#>" ;
        public const int IdUpdateByKey = 52 ;
        /// <summary>
        /// Slots are table, SET list, key column and value, with the value inserted verbatim. The
        /// Param form below binds the value as the named parameter instead.
        /// </summary>
        public const string SqlUpdateByKey = "UPDATE %s SET %s WHERE %s=%s" ;
        public const int IdUpdateByKeyParam = 53 ;
        public const string SqlUpdateByKeyParam = "UPDATE %s SET %s WHERE %s=:%s" ;
        public const int IdUpdateWhere = 54 ;
        public const string SqlUpdateWhere = "UPDATE %s SET %s WHERE %s" ;
        public const int IdInsertGeometryColumns = 55 ;
        /// <summary>
        /// Values follow the column order of SqlCreateGeometryColumns: catalog, schema, table and
        /// geometry column as text, then dimension and SRID as %d, then type.
        /// </summary>
        public const string SqlInsertGeometryColumns = "INSERT INTO GEOMETRY_COLUMNS VALUES('%s','%s','%s','%s',%d,%d,'%s')" ;
        public const int IdInsertFields = 56 ;
        /// <summary>
        /// These two lists fit the two slots of SqlInsert. The SRID is bound as a third parameter,
        /// so GeomFromWKB tags the geometry with it.
        /// </summary>
        public const string SqlInsertFields = "<#GID#>,<#WKB#>" ;
        public const int IdInsertParams = 57 ;
        public const string SqlInsertParams = ":<#GID#>,<#ST_#>GeomFromWKB(:<#WKB#>,:<#SRID#>)" ;
        public const int IdGeomFromWkb = 58 ;
        /// <summary>
        /// Both slots are inserted verbatim: the WKB expression first, then the SRID.
        /// </summary>
        public const string SqlGeomFromWkb = "<#ST_#>GeomFromWKB(%s,%s)" ;
        public const int IdInsert = 59 ;
        public const string SqlInsert = "INSERT INTO %s ( %s ) VALUES ( %s )"  ;
        public const int IdDropColumn = 60 ;
        /// <summary>
        /// &lt;#DROP COLUMN#&gt; is one token spanning two words, so the whole phrase is replaced
        /// as a unit.
        /// </summary>
        public const string SqlDropColumn = "ALTER TABLE %s <#DROP COLUMN#> %s"  ;
        public const int IdAddStringColumn = 61 ;
        /// <summary>
        /// The length is a %d; 50 gives &lt;#VARCHAR#&gt;(50).
        /// </summary>
        public const string SqlAddStringColumn = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)" ;
        public const int IdAddClobColumn = 62 ;
        public const string SqlAddClobColumn = "ALTER TABLE %s ADD %s <#CLOB#>" ;
        public const int IdAlterStringColumn = 63 ;
        /// <summary>
        /// Changes an existing column's length. PostgreSQL rejects a length shorter than the
        /// longest stored value.
        /// </summary>
        public const string SqlAlterStringColumn = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)" ;
        public const int IdAddDateColumn = 64 ;
        public const string SqlAddDateColumn = "ALTER TABLE %s ADD %s <#DATE#>" ;
        public const int IdAddLogicalColumn = 65 ;
        public const string SqlAddLogicalColumn = "ALTER TABLE %s ADD %s <#LOGICAL#>" ;
        public const int IdAddIntegerColumn = 66 ;
        public const string SqlAddIntegerColumn = "ALTER TABLE %s ADD %s <#INTEGER#>" ;
        public const int IdAddBigIntColumn = 67 ;
        public const string SqlAddBigIntColumn = "ALTER TABLE %s ADD %s <#BIGINT#>" ;
        public const int IdAddDoubleColumn = 68 ;
        public const string SqlAddDoubleColumn = "ALTER TABLE %s ADD %s <#DOUBLE#>" ;
        public const int IdAddNumericColumn = 69 ;
        /// <summary>
        /// Precision 10 and scale 2 allow values up to 99999999.99; further decimals are rounded to
        /// two.
        /// </summary>
        public const string SqlAddNumericColumn = "ALTER TABLE %s ADD %s NUMERIC(10,2)" ;
        public const int IdRestartSequence = 70 ;
        /// <summary>
        /// After RESTART WITH 501, the next nextval returns 501.
        /// </summary>
        public const string SqlRestartSequence = "ALTER SEQUENCE %s RESTART WITH %d" ;
        public const int IdSelectLastValue = 71 ;
        /// <summary>
        /// last_value is the value nextval last returned, or the start value if none has been
        /// taken.
        /// </summary>
        public const string SqlSelectLastValue = "SELECT last_value as seq from %s" ;
        public const int IdPostRestructure = 72 ;
        public const string SqlPostRestructure = "<#POSTRESTRUCTURE#>" ;
        public const int IdFilterUid = 73 ;
        /// <summary>
        /// A bare condition with no AND, e.g. gid=42, suited to the filter slot of the Filter shape
        /// queries.
        /// </summary>
        public const string SqlFilterUid = "%s=%d" ;
        public const int IdFilterUidRange = 74 ;
        /// <summary>
        /// Both ends are inclusive and the column is given twice: gid, 10, gid, 20 gives
        /// (gid&gt;=10) and (gid&lt;=20), covering up to eleven keys.
        /// </summary>
        public const string SqlFilterUidRange = "(%s>=%d) and (%s<=%d)" ;
        public const int IdFilterGeometryColumn = 75 ;
        /// <summary>
        /// Begins with AND for the trailing slot of SqlSelectGeometryColumns. The value is inserted
        /// without quotes, so it must arrive quoted.
        /// </summary>
        public const string SqlFilterGeometryColumn = "AND GC.F_GEOMETRY_COLUMN=%s" ;
        public const int IdFilterNonGeometry = 76 ;
        /// <summary>
        /// Here % is the LIKE wildcard, so any type text starting with geometry or geography is
        /// excluded, such as geometry(Point,4326). It uses the alias a from SqlSelectTableColumns.
        /// </summary>
        public const string SqlFilterNonGeometry = "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geometry%' " +
                                   "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geography%'" ;
        public const int IdFilterExcludeColumn = 77 ;
        /// <summary>
        /// The column name is inserted verbatim and compared as a value, so it must be a quoted
        /// literal like 'gid'.
        /// </summary>
        public const string SqlFilterExcludeColumn = "AND (a.attname<>%s)" ;
        public const int IdMaxNameLength = 78 ;
        /// <summary>
        /// This and most of the following templates are a single token with no SQL around it, so
        /// filling one yields only that token's replacement.
        /// </summary>
        public const string SqlMaxNameLength = "<#MAX_NAMELENGTH#>" ;
        public const int IdGeometryColumnsTable = 79 ;
        /// <summary>
        /// Unlike the token templates around it, this is the literal table name.
        /// </summary>
        public const string SqlGeometryColumnsTable = "GEOMETRY_COLUMNS" ;
        public const int IdXMin = 80 ;
        public const string SqlXMin = "<#XMIN#>" ;
        public const int IdXMax = 81 ;
        public const string SqlXMax = "<#XMAX#>" ;
        public const int IdYMin = 82 ;
        public const string SqlYMin = "<#YMIN#>" ;
        public const int IdYMax = 83 ;
        public const string SqlYMax = "<#YMAX#>" ;
        public const int IdColumnName = 84 ;
        public const string SqlColumnName = "<#COLUMN_NAME#>" ;
        public const int IdDataType = 85 ;
        public const string SqlDataType = "<#DATA_TYPE#>" ;
        public const int IdType = 86 ;
        public const string SqlType = "<#TYPE#>" ;
        public const int IdGeometryColumns = 87 ;
        public const string SqlGeometryColumns = "<#GEOMETRY_COLUMNS#>" ;
        public const int IdSpatialRefSys = 88 ;
        public const string SqlSpatialRefSys = "<#SPATIAL_REF_SYS#>" ;
        public const int IdFGeometryColumn = 89 ;
        public const string SqlFGeometryColumn = "<#F_GEOMETRY_COLUMN#>" ;
        public const int IdFTableName = 90 ;
        public const string SqlFTableName = "<#F_TABLE_NAME#>" ;
        public const int IdFTableSchema = 91 ;
        public const string SqlFTableSchema = "<#F_TABLE_SCHEMA#>" ;
        public const int IdFTableCatalog = 92 ;
        public const string SqlFTableCatalog = "<#F_TABLE_CATALOG#>" ;
        public const int IdStorageType = 93 ;
        public const string SqlStorageType = "<#STORAGE_TYPE#>" ;
        public const int IdGid = 94 ;
        public const string SqlGid = "<#gid#>" ;
        public const int IdGeometry = 95 ;
        public const string SqlGeometry = "<#geometry#>" ;
        public const int IdWkb = 96 ;
        public const string SqlWkb = "<#WKB#>" ;
        public const int IdSetSrid = 97 ;
        /// <summary>
        /// The quoted slot takes geometry text that PostgreSQL casts to public.geometry, such as
        /// POINT(1 2). The %d sets its SRID, e.g. 4326. This fits the geometry slot of the Relate
        /// shape queries.
        /// </summary>
        public const string SqlSetSrid = "<#ST_#>setsrid(CAST('%s' AS public.geometry),%d)" ;
        public const int IdGeo = 98 ;
        public const string SqlGeo = "<#GEO#>" ;
        public const int IdSrid = 99 ;
        public const string SqlSrid = "<#SRID#>" ;
        public const int IdSrText = 100 ;
        public const string SqlSrText = "<#SRTEXT#>" ;
        public const int IdCoordDimension = 101 ;
        public const string SqlCoordDimension = "<#COORD_DIMENSION#>" ;
        public const int IdFieldMapping = 102 ;
        /// <summary>
        /// Two CRLF-ended lines, each a token followed by = with nothing after it.
        /// </summary>
        public const string SqlFieldMapping = "<#gid#>=\r\n<#geometry#>=\r\n" ;
        /// <summary>
        /// Ids run from 0 to 103 with none skipped, so 104 is one past the highest id. Both values
        /// must change together if a template is added.
        /// </summary>
        public const int SqlTemplateCount = 104 ;
        /// <summary>
        /// An array sized by either value has slots 0 to 103, one per id.
        /// </summary>
        public const int SqlTemplateLimit = 104 ;
    }
}
