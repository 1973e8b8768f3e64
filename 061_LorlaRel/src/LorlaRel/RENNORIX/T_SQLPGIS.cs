/*
 * Holds the SQL for a PostgreSQL/PostGIS back end as string constants, from creating tables and
 * geometry columns through catalog lookups, spatial reads, edits and schema changes. Each
 * statement is paired with an integer ID of the same name. The templates are printf-style: %s and
 * %d take arguments in order, and a '%s' inside quotes puts raw text into a string literal without
 * escaping it. Tokens written as <#NAME#> are not SQL, so they must be replaced with dialect text
 * before a statement can run. Many templates end in a bare %s that takes an optional trailing
 * clause, such as a filter or LIMIT. The class keeps no state; every member is a constant.
 */
using System;
using System.Linq;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Helper class with SQL commands syntax.
	/// PostGIS dedicated mode.
	/// </summary>
	internal class T_SQLPGIS
	{
        // number of retries before throw error
        public const Int32 PGIS_RETRY_COUNT             = 9 ;
        // interval between retries
        public const Int32 PGIS_RETRY_INTERVAL          = 100 ;

        // -1 for all at once
        public const Int32 PGIS_GETSHAPE_FETCHED_LIMIT  = 500 ;

        #region Index
         /// <summary>
         /// ID_BEGIN shares 0 with ID_CREATE_GEOMETRY_COLUMNS_TABLE, and ID_END shares 100 with
         /// ID_TABLE_PARAMS, so both bounds are inclusive: a walk over every ID must run from
         /// ID_BEGIN through ID_END with &lt;=, giving 101 values. Each ID carries the name of the
         /// string constant it stands for, and the numbers follow the order the strings are
         /// declared in, without gaps.
         /// </summary>
         public const Int32 ID_BEGIN                         =  0 ; 
         public const Int32 ID_CREATE_GEOMETRY_COLUMNS_TABLE =  0 ; 
         public const Int32 ID_CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS =  1 ; 

         /// <summary>
         /// The plain template relies on the &lt;#SERIAL#&gt; type token for its key, while
         /// FORCE_SEQUENCE defaults a bigint key from nextval on a sequence that is named as an
         /// argument.
         /// </summary>
         public const Int32 ID_CREATE_TABLE_GEOMETRY            =  2 ; 
         public const Int32 ID_CREATE_TABLE_GEOMETRY_FORCE_SEQUENCE = 3 ; 

         /// <summary>
         /// SELECT_SEQUENCE_NAME matches schema and sequence case-insensitively through lower(). It
         /// returns the name already double-quoted as "schema"."sequence" in a column called seq,
         /// so mixed-case names keep their case when reused in later SQL.
         /// </summary>
         public const Int32 ID_SELECT_SEQUENCE_NAME             =  4 ; 

         /// <summary>
         /// AddGeometryColumn and DropGeometryColumn each have an _OLD form. ADD_GEOMETRY_COLUMN
         /// fills six quoted values, one integer and one bare value, while its _OLD form fills five
         /// quoted values and one integer. DROP_GEOMETRY_COLUMN takes four quoted names, and its
         /// _OLD form takes three, without the catalog.
         /// </summary>
         public const Int32 ID_ADD_GEOMETRY_COLUMN              =  5 ; 
         public const Int32 ID_ADD_GEOMETRY_COLUMN_OLD          =  6 ; 
         public const Int32 ID_DROP_GEOMETRY_COLUMN             =  7 ; 
         public const Int32 ID_DROP_GEOMETRY_COLUMN_OLD         =  8 ; 

         public const Int32 ID_CREATE_GIST_INDEX_ON_GEOMETRY        =  9 ; 
         public const Int32 ID_CREATE_GIST_INDEX_ON_GEOMETRY_EX     = 10 ; 
         public const Int32 ID_DROP_TABLE                           = 11 ; 

        public const Int32 ID_SELECT_LIB_VERSION                    = 12 ; 
        public const Int32 ID_SELECT_DB_AND_CURRENT_USER_NAME       = 13 ; 
        /// <summary>
        /// SELECT_GEOMETRY_GID_NAME returns one row per primary-key column together with its data
        /// type. A composite key therefore gives several rows, and a table without a primary key
        /// gives none.
        /// </summary>
        public const Int32 ID_SELECT_GEOMETRY_GID_NAME              = 14 ;
        /// <summary>
        /// SELECT_VEW_TABLE_NAME returns one row, with its schema, for each table a view reads
        /// from; a view over two tables yields two rows.
        /// </summary>
        public const Int32 ID_SELECT_VEW_TABLE_NAME                 = 15 ;
        /// <summary>
        /// SELECT_GEOMETRY_BLOB_NAME matches on udt_name, so geometry and geography columns are
        /// both returned, one row each.
        /// </summary>
        public const Int32 ID_SELECT_GEOMETRY_BLOB_NAME             = 16 ;

        /// <summary>
        /// SELECT_GEOMETRY_GID_SEQ_NAME follows pg_depend from a sequence to the table column that
        /// owns it, as with a serial column. It matches schema and table exactly, so case matters,
        /// and returns the bare relname without schema or quotes.
        /// </summary>
        public const Int32 ID_SELECT_GEOMETRY_GID_SEQ_NAME          = 17 ; 
        /// <summary>
        /// SELECT_GEOMETRY_GID_SEQ_NEXTVAL advances the sequence each time it runs, so two calls
        /// use up two numbers.
        /// </summary>
        public const Int32 ID_SELECT_GEOMETRY_GID_SEQ_NEXTVAL       = 18 ; 

        public const Int32 ID_SELECT_GEOMETRY_COLUMNS_TABLE          = 19 ; 
        public const Int32 ID_SELECT_SPATIAL_REF_SYS_TABLE           = 20 ; 
        public const Int32 ID_SELECT_GEOMETRY_COLUMNS_TABLEEX        = 21 ; 
        public const Int32 ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL      = 22 ; 
        public const Int32 ID_SELECT_GEOMETRY_GID                   = 23 ; 
        public const Int32 ID_SELECT_GEOMETRY_GID_COUNT             = 24 ; 
        public const Int32 ID_SELECT_GEOMETRY_EXTENT                = 25 ; 
        public const Int32 ID_SELECT_GEOMETRY_ESTIMATED_EXTENT          = 26 ; 
        public const Int32 ID_SELECT_GEOMETRY_ESTIMATED_EXTENT_OLD      = 27 ; 

        public const Int32 ID_SELECT_TABLE_ALL                      = 28 ; 
        public const Int32 ID_SELECT_TABLE_WHERE                    = 29 ; 
        public const Int32 ID_SELECT_TABLE_WHERE_EX                 = 30 ; 
        /// <summary>
        /// JOIN_UID formats the key with %d, while JOIN_UID_EX takes it as %s for keys that are not
        /// integers; a text key must then arrive with its own quotes.
        /// </summary>
        public const Int32 ID_SELECT_JOIN_UID                       = 31 ; 
        public const Int32 ID_SELECT_JOIN_UID_EX                    = 32 ; 
        /// <summary>
        /// SELECT_COLUMNS_NAME_IN_TABLE skips system columns (attnum &gt; 0) and dropped ones, and
        /// orders by attnum so columns come in declaration order. Its trailing clause works on
        /// alias a, as FILTER_GEOM_COLUMNS_NAMES and FILTER_IDX_COLUMN_NAME do.
        /// </summary>
        public const Int32 ID_SELECT_COLUMNS_NAME_IN_TABLE          = 33 ; 
        public const Int32 ID_SELECT_COLUMNS_ATTRIBUTES             = 34 ; 

        /// <summary>
        /// IDs 35 to 42 cover eight forms of the streaming query. Each form has or lacks a
        /// bounding-box test (NOEXT drops it), an extra caller condition (EX) and an ST_RELATE
        /// pattern check (DE9IM).
        /// </summary>
        public const Int32 ID_SELECT_JOIN                           = 35 ;
        public const Int32 ID_SELECT_JOIN_DE9IM                     = 36 ;
        public const Int32 ID_SELECT_JOIN_EX                        = 37 ;
        public const Int32 ID_SELECT_JOIN_EX_DE9IM                  = 38 ;
        public const Int32 ID_SELECT_JOIN_NOEXT                     = 39 ;
        public const Int32 ID_SELECT_JOIN_NOEXT_DE9IM               = 40 ;
        public const Int32 ID_SELECT_JOIN_NOEXT_EX                  = 41 ;
        public const Int32 ID_SELECT_JOIN_NOEXT_EX_DE9IM            = 42 ;

        public const Int32 ID_CLAUSE_LIMIT                          = 43 ;
        public const Int32 ID_CURSOR_DECLARE                        = 44 ;
        public const Int32 ID_BEGIN_TRANSACTION                     = 45 ;

        public const Int32 ID_DELETE_SHAPE                          = 46 ; 
        public const Int32 ID_DELETE_GEOMETRY_COLUMNS_TABLE         = 47 ; 
        public const Int32 ID_UPDATE_GEOMETRY_COLUMNS_TABLE         = 48 ; 

        /// <summary>
        /// UPDATE_GEOMETRY_STATS passes schema, then table, to a function. VACUUM_ANALYZE is a
        /// PostgreSQL VACUUM, which cannot run inside a transaction block, so it fails if sent
        /// while a BEGIN is open.
        /// </summary>
        public const Int32 ID_UPDATE_GEOMETRY_STATS  	            = 49 ; 
        public const Int32 ID_VACUUM_ANALYZE                        = 50 ; 

        public const Int32 ID_UPDATE_DBX_GEO                        = 51 ; 
        /// <summary>
        /// UPDATE writes the key value straight into the text. UPDATE_DBX writes =: before the
        /// fourth argument, which makes it a named parameter bound at execution. UPDATE_EX takes a
        /// whole WHERE condition instead.
        /// </summary>
        public const Int32 ID_UPDATE                                = 52 ; 
        public const Int32 ID_UPDATE_DBX                            = 53 ; 
        public const Int32 ID_UPDATE_EX                             = 54 ; 

        public const Int32 ID_INSERT_GEOMETRY_COLUMNS_TABLE         = 55 ; 
        public const Int32 ID_INSERT_DBX_GEO_VALUE                  = 56 ; 
        public const Int32 ID_INSERT_DBX_GEO_PARAM                  = 57 ; 
        public const Int32 ID_INSERT                                = 58 ; 

        public const Int32 ID_ALTER_DROP_COLUMN                     = 59 ; 
        public const Int32 ID_ALTER_ADD_STRING                      = 60 ; 
        public const Int32 ID_ALTER_ALTER_STRING                    = 61 ; 
        public const Int32 ID_ALTER_ADD_DATE                        = 62 ; 
        public const Int32 ID_ALTER_ADD_BOOLEAN                     = 63 ; 
        public const Int32 ID_ALTER_ADD_INTEGER                     = 64 ; 
        public const Int32 ID_ALTER_ADD_BIGINT                      = 65 ; 
        public const Int32 ID_ALTER_ADD_FLOAT                       = 66 ; 
        public const Int32 ID_ALTER_ADD_NUMERIC                     = 67 ; 
        /// <summary>
        /// ALTER_SEQUENCE restarts a sequence so that its next nextval returns the given number.
        /// GET_SEQUENCE_CUR_VALUE reads last_value, which is the value most recently handed out, or
        /// the start value if none has been handed out yet.
        /// </summary>
        public const Int32 ID_ALTER_SEQUENCE                        = 68 ; 

        public const Int32 ID_GET_SEQUENCE_CUR_VALUE                = 69 ; 

        public const Int32 ID_POSTRESTRUCTURE                       = 70 ; 

        public const Int32 ID_FILTER_UID                            = 71 ; 
        public const Int32 ID_FILTER_UID_WEAK                       = 72 ; 
        public const Int32 ID_FILTER_GEOM_COLUMN                    = 73 ; 
        public const Int32 ID_FILTER_GEOM_COLUMNS_NAMES             = 74 ; 
        public const Int32 ID_FILTER_IDX_COLUMN_NAME                = 75 ; 

        /// <summary>
        /// From here on the IDs name single names or tokens rather than whole statements.
        /// </summary>
        public const Int32 ID_MAX_NAMELENGTH                        = 76 ; 
        public const Int32 ID_TABLE_MASTER                          = 77 ; 

        public const Int32 ID_XMIN                                  = 78 ; 
        public const Int32 ID_XMAX                                  = 79 ; 
        public const Int32 ID_YMIN                                  = 80 ; 
        public const Int32 ID_YMAX                                  = 81 ; 
        public const Int32 ID_COLUMN_NAME                           = 82 ; 
        public const Int32 ID_DATA_TYPE                             = 83 ; 
        public const Int32 ID_GEOMETRY_TYPE                         = 84 ; 
        public const Int32 ID_GEOMETRY_COLUMNS                      = 85 ; 
        public const Int32 ID_SPATIAL_REF_SYS                       = 86 ; 
        public const Int32 ID_F_GEOMETRY_COLUMN                     = 87 ; 
        public const Int32 ID_F_TABLE_NAME                          = 88 ; 
        public const Int32 ID_F_TABLE_SCHEMA                        = 89 ; 
        public const Int32 ID_F_TABLE_CATALOG                       = 90 ; 
        public const Int32 ID_STORAGE_TYPE                          = 91 ; 
        public const Int32 ID_GID                                   = 92 ; 
        public const Int32 ID_GEOMETRY                              = 93 ; 
        public const Int32 ID_WKB_GEOMETRY                          = 94 ; 
        public const Int32 ID_CAST_WKB_GEOMETRY                     = 95 ; 
        public const Int32 ID_GEO                                   = 96 ; 
        public const Int32 ID_SRID                                  = 97 ; 
        public const Int32 ID_SRTEXT                                = 98 ; 
        public const Int32 ID_COORD_DIMENSION                       = 99 ; 
        public const Int32 ID_TABLE_PARAMS                          = 100 ; 
        public const Int32 ID_END                                   = 100 ;
        #endregion

        #region PostgreSQL specific
        /// <summary>
        /// Create a new (but empty) GEOMETRY_COLUMNS table.
        /// </summary>
        public const string CREATE_GEOMETRY_COLUMNS_TABLE
            = "CREATE TABLE public.geometry_columns "
                + "(f_table_catalog <#VARCHAR#>(256) NOT NULL"
                   + ",f_table_schema <#VARCHAR#>(256) NOT NULL"
                   + ",f_table_name <#VARCHAR#>(256) NOT NULL"
                   + ",f_geometry_column <#VARCHAR#>(256) NOT NULL"
                   + ",coord_dimension <#INTEGER#> NOT NULL"
                   + ",srid <#INTEGER#> NOT NULL"
                   + ",type <#VARCHAR#>(30) NOT NULL"
                   + ",CONSTRAINT geometry_columns_pk PRIMARY KEY"
                   + "(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))"
                   ;

        /// <summary>
        /// Create a spatial_ref_sys table.
        /// </summary>
        public const string CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS
            = "CREATE TABLE public.spatial_ref_sys"
              + "(srid <#INTEGER#> NOT NULL"
                 + ",auth_name <#VARCHAR#>(256)"
                 + ",auth_srid <#INTEGER#>"
                 + ",SRTEXT <#VARCHAR#>(2048)"
                 + ",proj4text <#VARCHAR#>(2048)"
                 + ",CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))"
                 ;

        /// <summary>
        /// Create a new layer table with auto_identity.
        /// 
        ///          public.table_name: %s
        ///      column_name: %s
        ///  pk_constraint_name: %s
        ///          column_name: %s
        /// </summary>
        public const string CREATE_TABLE_GEOMETRY
           =  "CREATE TABLE %s "
              + "( %s <#SERIAL#>"
              + ",CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))"
              ;

        /// <summary>
        /// Takes five arguments: table, key column, sequence name, the prefix for the constraint
        /// name, and the key column again. The sequence argument is cast to regclass, so it must
        /// resolve to an existing sequence. For example, the prefix roads gives the constraint
        /// "roads_pk".
        /// </summary>
        public const string CREATE_TABLE_GEOMETRY_FORCE_SEQUENCE
           =  "CREATE TABLE %s "
              + "( %s bigint NOT NULL DEFAULT nextval(%s::regclass)"
              + ",CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))"
              ;

        /// <summary>
        /// Get a quoted name of a sequence.
        /// 
        ///      sequence_name: %s
        ///      schema_name: %s
        /// </summary>
        public const string SELECT_SEQUENCE_NAME
            = "SELECT '\"'||ns.nspname||'\".\"'||c.relname||'\"' seq " 
                + " FROM pg_class c,pg_namespace ns " 
                + "WHERE c.relkind = 'S' and c.relnamespace = ns.oid "
                + "and lower(c.relname)=lower('%s') and lower(ns.nspname)=lower('%s') "
                ;
        /// <summary>
        /// Add a new geometry column to the specified table.
        /// 
        ///          catalog_name: %s
        ///      schema_name: %s
        ///          table_name: %s
        ///          column_name: %s
        ///          row_dimension: %s
        ///          srid: %s
        ///          geometry_type: %s
        ///		force: %d
        /// </summary>
        public const string ADD_GEOMETRY_COLUMN
            = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s','%s',%d,%s)";

        /// <summary>
        /// Add a new geometry column to the specified table (pre 1.0.0 semantic).
        /// 
        ///          catalog_name: %s
        ///      schema_name: %s
        ///          table_name: %s
        ///          column_name: %s
        ///          srid: %s
        ///          geometry_type: %s
        /// </summary>
        public const string ADD_GEOMETRY_COLUMN_OLD
            = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s',%d)";

        /// <summary>
        /// Remove a geometry column from a spatial table.
        /// Since 0.9.0
        /// 
        ///          catalog_name: %s
        ///      schema_name: %s
        ///          table_name: %s
        ///          column_name: %s
        /// </summary>
        public const string DROP_GEOMETRY_COLUMN
            = "SELECT DropGeometryColumn('%s','%s','%s','%s')";

        /// <summary>
        /// Remove a geometry column from a spatial table.
        /// Pre 0.9.0
        /// 
        ///          schema_name: %s
        ///          table_name: %s
        ///          column_name: %s
        /// </summary>
        public const string DROP_GEOMETRY_COLUMN_OLD
            = "SELECT DropGeometryColumn('%s','%s','%s')";

        /// <summary>
        /// The two %s before _gist build the index name, so roads and geom give "roads_geom_gist";
        /// the third %s is the table and the fourth the column. This form names the
        /// GIST_GEOMETRY_OPS operator class explicitly.
        /// </summary>
        public const string CREATE_GIST_INDEX_ON_GEOMETRY
            = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )";

        /// <summary>
        /// Takes the same arguments and gives the same index name, but leaves the operator class to
        /// the default for the column type.
        /// </summary>
        public const string CREATE_GIST_INDEX_ON_GEOMETRY_EX
            = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )";

        /// <summary>
        /// &lt;#IF_EXISTS#&gt; sits where IF EXISTS would go, so the replacement decides whether a
        /// missing table raises an error.
        /// </summary>
        public const string DROP_TABLE
            = "DROP TABLE <#IF_EXISTS#> %s";
        #endregion

        #region PostGIS specific
        /// <summary>
        /// Returns the PostGIS library version as one text value.
        /// </summary>
        public const string SELECT_LIB_VERSION =
            "SELECT postgis_lib_version()"
            ;

        // Fetches current database and schema name.
        public const string SELECT_DB_AND_CURRENT_USER_NAME
            = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>"
                ;
        #endregion

        #region Get infromation of JOIN table

        // Find the name of geometry_gid in the table.
        //
        //	table on_SQL params:
        //		1 - Database name
        //		2 - Schema
        //		3 - table name
        //
        public const string SELECT_GEOMETRY_GID_NAME
            = "select u.column_name, c.data_type from information_schema.key_column_usage u,information_schema.columns c,information_schema.table_constraints t "
                + "where u.table_catalog='%s' and u.table_schema='%s' and u.table_name='%s' "
                + "and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema and u.column_name=c.column_name and u.table_name=c.table_name"
                + " and t.constraint_catalog=u.constraint_catalog and t.constraint_schema=u.constraint_schema and t.constraint_name=u.constraint_name and t.constraint_type='PRIMARY KEY'"
                ;
        // Find table(s) behind the view
        // 1 - Database name
        // 2 - View Schema
        // 3 - View Name
        public const string SELECT_VEW_TABLE_NAME
            = "select table_name, table_schema from information_schema.view_table_usage WHERE table_catalog='%s' AND view_schema='%s' AND view_name='%s'"
                ;

        // Find the name of a geometry blob column in the table.
        // 1 - Database name
        // 2 - Schema name
        // 3 - Table name
        public const string SELECT_GEOMETRY_BLOB_NAME
            = "SELECT column_name FROM information_schema.columns WHERE table_catalog='%s' AND table_schema='%s' AND table_name='%s'AND (udt_name='geometry' OR udt_name='geography')"
                ;
        // Find the name of an existing sequence 
        // 1 - user schema
        // 2 - table name
        public const string SELECT_GEOMETRY_GID_SEQ_NAME
            = "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid AND src.relnamespace = pg_namespace.oid AND seq.relkind='S' AND pg_attribute.attrelid=src.oid AND pg_namespace.nspname='%s' AND src.relname='%s'"
                ;
        // Fetches nex value from an existing sequence
            // 1 - sequence name
        public const string SELECT_GEOMETRY_GID_SEQ_NEXTVAL 
            = "SELECT nextval('%s')"
                ;
        #endregion

        #region SELECT records from GEOMETRY_COLUMNS table about layer.
        /// <summary>
        /// The LEFT JOIN keeps a geometry_columns row even when its SRID has no spatial_ref_sys
        /// entry, in which case srtext comes back NULL. A row whose catalog is an empty string
        /// matches any database name given. The last %s takes an optional filter such as
        /// FILTER_GEOM_COLUMN, which picks one column of a table that has several.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_TABLE
            = "SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> "
            + "LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#> "
            + " ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> WHERE "
            + "(<#GC#>.<#F_TABLE_CATALOG#>='%s' "
            + " OR <#GC#>.<#F_TABLE_CATALOG#>='') "
            + " AND <#GC#>.<#F_TABLE_SCHEMA#>='%s' "
            + " AND <#GC#>.<#F_TABLE_NAME#>='%s' %s"
            ;

        /// <summary>
        /// Takes the SRID as %d and returns its srtext; an unknown SRID gives no rows.
        /// </summary>
        public const string SELECT_SPATIAL_REF_SYS_TABLE
            = "SELECT <#SRS#>.<#SRTEXT#> FROM <#SPATIAL_REF_SYS#> <#SRS#> "
            + " WHERE <#SRS#>.<#SRID#>=%d "
            ;

        /// <summary>
        /// Reads geometry_columns alone and keeps only rows with SRID -1. It adds -1 and an empty
        /// string under the srid and srtext labels, so the results carry the same fields as the
        /// joined query without touching spatial_ref_sys. The arguments and the trailing clause are
        /// the same as for SELECT_GEOMETRY_COLUMNS_TABLE.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_TABLEEX
            = "SELECT <#GC#>.*, -1 "
            + " <#AS#> <#SRID#>, '' "
            + " <#AS#> <#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> WHERE "
            + "(<#GC#>.<#F_TABLE_CATALOG#>='%s' "
            + " OR <#GC#>.<#F_TABLE_CATALOG#>='') "
            + " AND <#GC#>.<#F_TABLE_SCHEMA#>='%s' "
            + " AND <#GC#>.<#F_TABLE_NAME#>='%s' "
            + " AND ( <#GC#>.<#SRID#>=-1 ) %s"
            ;

        /// <summary>
        /// Takes no arguments and lists the table, schema, catalog and type of every registered
        /// geometry column.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_TABLE_ALL
            = "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> "
            + "FROM <#GEOMETRY_COLUMNS#> <#GC#> "
            ;
        #endregion

        #region Information about shapes read
        /// <summary>
        /// The first %s is the key column and the second the table. MAX returns NULL on an empty
        /// table, not 0.
        /// </summary>
        public const string SELECT_GEOMETRY_GID
            = "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s"
            ;
        /// <summary>
        /// COUNT skips rows where the column is NULL and returns 0 on an empty table. The result
        /// carries the same &lt;#GID#&gt; label as the MAX query.
        /// </summary>
        public const string SELECT_GEOMETRY_GID_COUNT
            = "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s"
            ;

        /// <summary>
        /// The first four %s must all be the geometry column, and the fifth is the table. The
        /// extent aggregate is taken once per bound, giving one row of xmin, ymin, xmax and ymax,
        /// or NULLs when there are no geometries.
        /// </summary>
        public const string SELECT_GEOMETRY_EXTENT
            = "SELECT "
            + "<#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, "
            + "<#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, "
            + "<#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, "
            + "<#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#>  FROM %s"
            ;
        // Fetches approximate extent of geometry column
        public const string SELECT_GEOMETRY_ESTIMATED_EXTENT
            = "SELECT CAST(<#ST_#>EstimatedExtent('%s','%s','%s') AS TEXT) <#AS#> EXT"
                ;

        /// <summary>
        /// The older spelling of the estimated-extent function, taking the same schema, table and
        /// column. Casting to TEXT returns the box as a string such as BOX(0 0,10 10) under the EXT
        /// label, so the four numbers have to be parsed out of it.
        /// </summary>
        public const string SELECT_GEOMETRY_ESTIMATED_EXTENT_OLD
            = "SELECT CAST(<#ST_#>Estimated_Extent('%s','%s','%s') AS TEXT) <#AS#> EXT"
                ;
        #endregion

        #region Main query to fetch shape from a database
        /// <summary>
        /// The first %s is the attribute column list and the second the table. The geometry column
        /// is added last, passed through the &lt;#WKB_CAST#&gt; token, and returned under its own
        /// name.
        /// </summary>
        public const string SELECT_TABLE_ALL
            = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s "
            ;

        /// <summary>
        /// The same as SELECT_TABLE_ALL, with a condition as the third argument. An empty condition
        /// leaves a bare WHERE that PostgreSQL rejects, so one must be supplied.
        /// </summary>
        public const string SELECT_TABLE_WHERE
            = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE %s"
            ;

        /// <summary>
        /// Leaves the geometry out entirely, so rows carry attributes only.
        /// </summary>
        public const string SELECT_TABLE_WHERE_EX
            = "SELECT %s FROM %s WHERE %s" // fetch only attributes
            ;
        #endregion

        #region Get layer record by UID

        /// <summary>
        /// The key goes in through %d, so it must be an integer.
        /// </summary>
        public const string SELECT_JOIN_UID
                = "SELECT * FROM %s WHERE (%s=%d)"
                ;
        /// <summary>
        /// The key goes in through an unquoted %s: a text key must arrive quoted, for example 'A1',
        /// while a number can be passed as is.
        /// </summary>
        public const string SELECT_JOIN_UID_EX
            = "SELECT * FROM %s WHERE (%s=%s)"
                ;
        #endregion

        #region Get list of column names in table
        /**
         * SQL parameters:
         * %s - Table Schema
         * %s - table_name		
        */
        public const string SELECT_COLUMNS_NAME_IN_TABLE
            = "SELECT a.attname column_name FROM pg_attribute a "
            + "JOIN pg_class t on a.attrelid = t.oid "
            + "JOIN pg_namespace s on t.relnamespace = s.oid "
            + " WHERE a.attnum > 0 "
            + "AND NOT a.attisdropped "
            + "AND s.nspname ='%s' "
            + " AND t.relname ='%s' %s ORDER BY a.attnum"
            ;

        /// <summary>
        /// Schema and table are compared exactly, without lower(), so their case must match the
        /// stored names. Returns one row per column, with its nullability and default.
        /// </summary>
        public const string SELECT_COLUMNS_ATTRIBUTES
            = "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'" // have to hope no char escapes are required
            ;
        #endregion

        #region Get shape from stream

        #region OpenCursor
        /// <summary>
        /// The first %s is a prefix such as CURSOR_DECLARE, which ends in FOR so that this SELECT
        /// follows it; an empty prefix gives a plain query. The &amp;&amp; test keeps rows whose
        /// bounding box overlaps the BOX3D built from xmin ymin,xmax ymax and the %d SRID, for
        /// example BOX3D(0 0,10 10). The last %s takes a tail such as CLAUSE_LIMIT.
        /// </summary>
        public const string SELECT_JOIN
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "<#WKB#> && <#ST_#>SetSRID"
                + "('BOX3D(%s %s,%s %s)'::box3d,%d) %s"
            ;

        /// <summary>
        /// After the SRID come a geometry expression, such as CAST_WKB_GEOMETRY, and a
        /// nine-character DE-9IM pattern for ST_RELATE. The &amp;&amp; test comes first, and a GiST
        /// index can use it to narrow the rows before the exact relation check.
        /// </summary>
        public const string SELECT_JOIN_DE9IM
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "<#WKB#> && <#ST_#>SetSRID"
            + "('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s"
            ;
        /// <summary>
        /// The extra condition sits in parentheses before the box test, so an OR inside it cannot
        /// escape the AND.
        /// </summary>
        public const string SELECT_JOIN_EX
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "(%s) AND <#WKB#> && <#ST_#>SetSRID"
            + "('BOX3D(%s %s,%s %s)'::box3d,%d) %s"
            ;
        /// <summary>
        /// Joins the bracketed condition, the box test and the ST_RELATE check with AND.
        /// </summary>
        public const string SELECT_JOIN_EX_DE9IM
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "(%s) AND <#WKB#> && <#ST_#>SetSRID"
            + "('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s"
            ;

        /// <summary>
        /// Has no WHERE of its own: the last %s takes the whole tail, so any filter must bring its
        /// own WHERE keyword.
        /// </summary>
        public const string SELECT_JOIN_NOEXT
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s"
            ;
        /// <summary>
        /// Runs the relation check alone, without the box test, so every row is compared exactly.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_DE9IM
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "<#ST_#>RELATE(%s, <#WKB#>, '%s') %s"
            ;

        /// <summary>
        /// Only the bracketed condition filters rows; there is no box test.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_EX
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "(%s) %s"
            ;
        /// <summary>
        /// Applies the condition and the relation check, without the box test.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_EX_DE9IM
            = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE "
            + "(%s) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s"
            ;

        /// <summary>
        /// OFFSET counts skipped rows: with the fetch limit of 500, the third page is LIMIT 500
        /// OFFSET 1000, which is rows 1001 to 1500. Unless the query orders its rows, PostgreSQL
        /// does not promise the same row order from one page to the next.
        /// </summary>
        public const string CLAUSE_LIMIT
            = "LIMIT %d OFFSET %d"
            ;

        /// <summary>
        /// Cursor name.
        /// </summary>
        public const string CURSOR_DECLARE
            = "DECLARE %s BINARY CURSOR WITH HOLD FOR" // default is binary
            ;

        /// <summary>
        /// The server refuses writes inside this transaction. The WITH HOLD in CURSOR_DECLARE keeps
        /// a cursor open after its transaction ends, until it is closed, and BINARY makes the
        /// cursor return values in binary rather than text form.
        /// </summary>
        public const string BEGIN_TRANSACTION
            = "BEGIN READ ONLY"
            ;
        #endregion
        #endregion

        #region Helpers for SQL DDL
        /// <summary>
        /// Deletes one row by integer key; the arguments are table, key column and key value.
        /// </summary>
        public const string DELETE_SHAPE
            = "DELETE FROM %s WHERE %s=%d"
            ;

        /// <summary>
        /// Removes every geometry_columns entry for the table, whatever its geometry column, so a
        /// table with two geometry columns loses both. Here the table name is written directly, not
        /// as a token.
        /// </summary>
        public const string DELETE_GEOMETRY_COLUMNS_TABLE
            = "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>='%s' "
            + " AND <#F_TABLE_SCHEMA#>='%s' "
            + " AND <#F_TABLE_NAME#>='%s'"
            ;

        /// <summary>
        /// Sets the geometry type, given first, on all of the table's geometry_columns rows;
        /// catalog, schema and table follow.
        /// </summary>
        public const string UPDATE_GEOMETRY_COLUMNS_TABLE
            = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>='%s' WHERE <#F_TABLE_CATALOG#>='%s' "
            + " AND <#F_TABLE_SCHEMA#>='%s' "
            + " AND <#F_TABLE_NAME#>='%s'"
            ;

        /// <summary>
        /// Update statistics on geometry field in the database.
        /// For the new 3d shapes we need to update bounding box extent info.
        /// 1 - user schema
        /// 2 - table name
        /// </summary>
        public const string UPDATE_GEOMETRY_STATS
            = "SELECT UPDATE_GEOMETRY_STATS('%s', '%s')"
            ;

        // SQL parameters:
        // 1 - collumn name
        // 2 - table name
        public const string VACUUM_ANALYZE
            = "VACUUM ANALYZE %s %s"
            ;

        /// <summary>
        /// SQL parameters:
        /// 1 - WKB name
        /// </summary>
        public const string UPDATE_DBX_GEO
            = "<#WKB#>=:<#WKB#>"
            ;

        // SQL parameters:
        // 1 - table_name
        // 2 - WKB parameter
        // 3 - GID name
        // 4 - GID value	
        public const string UPDATE
            = "UPDATE %s SET %s WHERE %s=%s"
            ;
        // SQL parameters:
        // 1 - table_name
        // 2 - WKB parameter
        // 3 - GID name
        // 4 - GID value	
        public const string UPDATE_DBX
            = "UPDATE %s SET %s WHERE %s=:%s"
            ;
        /// <summary>
        /// Takes a whole WHERE condition as its third argument, such as FILTER_UID_WEAK, so it can
        /// update a range of rows at once.
        /// </summary>
        public const string UPDATE_EX
                = "UPDATE %s SET %s WHERE %s"
                ;
        /// <summary>
        /// Seven values in the column order of CREATE_GEOMETRY_COLUMNS_TABLE: catalog, schema,
        /// table and geometry column as text, coord_dimension and srid as integers, then type, for
        /// example ('db','public','roads','geom',2,srid,'LINESTRING').
        /// </summary>
        public const string INSERT_GEOMETRY_COLUMNS_TABLE
            = "INSERT INTO GEOMETRY_COLUMNS VALUES('%s','%s','%s','%s',%d,%d,'%s')";
        #endregion

        #region INSERT INTO
        /// <summary>
        /// The column list for INSERT, matched by position with INSERT_DBX_GEO_PARAM. There the key
        /// is a named parameter, and GeomFromWKB builds the geometry from the WKB parameter and the
        /// SRID parameter.
        /// </summary>
        public const string INSERT_DBX_GEO_VALUE
            = "<#GID#>,<#WKB#>"
            ;

        // 1 - GID value
        // 2 - WKB param
        // 3 - SRID param
        public const string INSERT_DBX_GEO_PARAM
            = ":<#GID#>,GeomFromWKB(:<#WKB#>,:<#SRID#>)"
            ;

       // 1 - table name
       // 2 - GEO parameter (names)
       // 3 - GEO parameter (values)
        public const string INSERT
            = "INSERT INTO %s ( %s ) VALUES ( %s )"
            ;
        #endregion

        #region ALTER DDL
        /// <summary>
        /// &lt;#DROP COLUMN#&gt; is a token, so the replacement supplies the actual phrase.
        /// </summary>
        public const string ALTER_DROP_COLUMN
            = "ALTER TABLE %s <#DROP COLUMN#> %s"
            ;
        /// <summary>
        /// Adds a text column of the given length; a column called name with length 50 gives ALTER
        /// TABLE t ADD name &lt;#VARCHAR#&gt;(50).
        /// </summary>
        public const string ALTER_ADD_STRING
            = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)"
            ;
        /// <summary>
        /// Resizes an existing text column to the given length.
        /// </summary>
        public const string ALTER_ALTER_STRING
            = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)"
            ;
        public const string ALTER_ADD_DATE
            = "ALTER TABLE %s ADD %s <#DATE#>"
            ;
        /// <summary>
        /// &lt;#LOGICAL#&gt; stands in for the boolean type.
        /// </summary>
        public const string ALTER_ADD_BOOLEAN
            = "ALTER TABLE %s ADD %s <#LOGICAL#>"
            ;
        public const string ALTER_ADD_INTEGER
            = "ALTER TABLE %s ADD %s <#INTEGER#>"
            ;
        public const string ALTER_ADD_BIGINT
            = "ALTER TABLE %s ADD %s <#BIGINT#>"
            ;
        public const string ALTER_ADD_FLOAT
            = "ALTER TABLE %s ADD %s <#DOUBLE#>"
            ;
        /// <summary>
        /// A fixed-point type: at most 10 digits, 2 of them after the point, so values run up to
        /// 99999999.99 and extra decimals are rounded.
        /// </summary>
        public const string ALTER_ADD_NUMERIC
            = "ALTER TABLE %s ADD %s NUMERIC(10,2)"
            ;

        // SQL parameters:
        // 1.GenName
        // 2.GID
        public const string ALTER_SEQUENCE
            = "ALTER SEQUENCE %s RESTART WITH %d"
            ;
        #endregion

        // 1 - sequence name
        public const string GET_SEQUENCE_CUR_VALUE
            = "SELECT last_value as seq from %s"
            ;

        #region After Structure is added
        /// <summary>
        /// Carries no SQL of its own; only the text that replaces the token runs.
        /// </summary>
        public const string POSTRESTRUCTURE
            = "<#POSTRESTRUCTURE#>"
            ;
        #endregion

        /// <summary>
        /// SQL params:
        /// 1 - geometry column name
        /// 2 - gid value
        /// </summary>
        public const string FILTER_UID
            = "%s=%d"
            ;
        /// <summary>
        /// An inclusive range on one column, so the column name is given twice; (gid&gt;=10) and
        /// (gid&lt;=20) matches 11 keys when every number in between is used.
        /// </summary>
        public const string FILTER_UID_WEAK
            = "(%s>=%d) and (%s<=%d)"
            ;
        /// <summary>
        /// Written with the literal alias GC, and the value goes in unquoted, so a column name must
        /// come quoted, for example 'geom'.
        /// </summary>
        public const string FILTER_GEOM_COLUMN
            = "AND GC.F_GEOMETRY_COLUMN=%s"
            ;
        /// <summary>
        /// Has no placeholders: its % signs are LIKE wildcards, so it must be passed in as an
        /// argument and never used as a format string itself. Through alias a it drops geometry and
        /// geography columns from the column list.
        /// </summary>
        public const string FILTER_GEOM_COLUMNS_NAMES
            = "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geometry%' AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geography%'"
            ;
        /// <summary>
        /// Leaves out one column, such as the key, by name; the name must arrive as a quoted
        /// literal, for example 'gid'.
        /// </summary>
        public const string FILTER_IDX_COLUMN_NAME
            = "AND (a.attname<>%s)"
            ;
        public const string MAX_NAMELENGTH
            = "<#MAX_NAMELENGTH#>"
            ;
        /// <summary>
        /// The plain table name, unlike GEOMETRY_COLUMNS below, which is a token.
        /// </summary>
        public const string TABLE_MASTER
            = "GEOMETRY_COLUMNS"
            ;
        /// <summary>
        /// These four tokens are also the result labels in SELECT_GEOMETRY_EXTENT, so each bound
        /// can be looked up under the same replaced name.
        /// </summary>
        public const string XMIN
            = "<#XMIN#>"
            ;
        public const string XMAX
            = "<#XMAX#>"
            ;
        public const string YMIN
            = "<#YMIN#>"
            ;
        public const string YMAX
            = "<#YMAX#>"
            ;
        public const string COLUMN_NAME
            = "<#COLUMN_NAME#>"
            ;
        public const string DATA_TYPE
            = "<#DATA_TYPE#>"
            ;
        /// <summary>
        /// Uses &lt;#TYPE#&gt;, the same token that names the type column in the geometry_columns
        /// queries.
        /// </summary>
        public const string GEOMETRY_TYPE
            = "<#TYPE#>"
            ;
        public const string GEOMETRY_COLUMNS
            = "<#GEOMETRY_COLUMNS#>"
            ;
        public const string SPATIAL_REF_SYS
            = "<#SPATIAL_REF_SYS#>"
            ;
        public const string F_GEOMETRY_COLUMN
            = "<#F_GEOMETRY_COLUMN#>"
            ;
        public const string F_TABLE_NAME
            = "<#F_TABLE_NAME#>"
            ;
        public const string F_TABLE_SCHEMA
            = "<#F_TABLE_SCHEMA#>"
            ;
        public const string F_TABLE_CATALOG
            = "<#F_TABLE_CATALOG#>"
            ;
        public const string STORAGE_TYPE
            = "<#STORAGE_TYPE#>"
            ;
        /// <summary>
        /// A lower-case token, unlike most here. It is also the result label of the MAX and COUNT
        /// key queries and the key name in the insert column list.
        /// </summary>
        public const string GID
            = "<#gid#>"
            ;
        public const string GEOMETRY
            = "<#geometry#>"
            ;
        /// <summary>
        /// The token is &lt;#WKB#&gt;: bare, it names the geometry column, and after a colon, as in
        /// UPDATE_DBX_GEO, the parameter of the same name.
        /// </summary>
        public const string WKB_GEOMETRY
            = "<#WKB#>"
            ;
        /// <summary>
        /// Turns a geometry written as text inside the quotes into a geometry and sets its SRID
        /// from the integer. This gives the geometry argument that the DE-9IM queries pass to
        /// ST_RELATE.
        /// </summary>
        public const string CAST_WKB_GEOMETRY
            = "<#ST_#>setsrid(CAST('%s' AS public.geometry),%d)"
            ;
        public const string GEO
            = "<#GEO#>"
            ;
        public const string SRID
            = "<#SRID#>"
            ;
        public const string SRTEXT
            = "<#SRTEXT#>"
            ;
        public const string COORD_DIMENSION
            = "<#COORD_DIMENSION#>"
            ;
        /// <summary>
        /// Two key=value lines with empty values, each ended by CRLF: one for the key token and one
        /// for the geometry token.
        /// </summary>
        public const string TABLE_PARAMS
            = "<#gid#>=\r\n"
            + "<#geometry#>=\r\n"
            ;
    }
}
