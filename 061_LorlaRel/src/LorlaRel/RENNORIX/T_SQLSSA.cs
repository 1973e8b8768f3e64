namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Class with SQL command constants for Spatial Store provider.
	/// </summary>
	internal class T_SQLSSA {

        #region Public Constants

        /// <summary>
        /// The number of tries allowed when an operation against the spatial store is repeated. At
        /// 9 with no other limit, one call can run at most 9 attempts, or 9 failures before it
        /// gives up. Raising it lengthens the worst-case wait in step with SSA_RETRY_INTERVAL.
        /// Setting it to 0 or below leaves no attempt at all if the count is used as a loop bound.
        /// </summary>
        public const int SSA_RETRY_COUNT = 9;
        /// <summary>
        /// The pause between two of the SSA_RETRY_COUNT tries, in whatever unit the calling code
        /// passes it as. The two values multiply into the longest wait. Example: 9 tries with 8
        /// pauses of 100 between them give a total pause of 800 units before the last failure is
        /// reported. Change the two together.
        /// </summary>
        public const int SSA_RETRY_INTERVAL = 100;
        /// <summary>
        /// The upper bound on how many shapes are fetched in one batch. It is kept separate from
        /// the retry values, so changing it does not change how often a failed fetch is repeated.
        /// </summary>
        public const int SSA_GETSHAPE_FETCHED_LIMIT = 100;
        public const int ID_BEGIN = 0;

        #endregion // Public Constants

        #region ST_Geometries

		/// <summary>
		/// CREATE TABLE (ST_GEOMETRY BINARY) SQL command
		/// </summary>
		public const string CREATE_TABLE_GEOMETRY_BINARY =
				"CREATE TABLE %s (" +
				"<#RECORD_NUMBER#> <#INTEGER#> <#NOT NULL#>," +
				"GEOMETRY <#ST_GEOMETRY#>%s," +
				"PRIMARY KEY(<#RECORD_NUMBER#>))";
		/// <summary>
		/// ID of CREATE_TABLE_GEOMETRY_BINARY SQL command
		/// </summary>
		public const int ID_CREATE_TABLE_GEOMETRY_BINARY = ID_BEGIN + 0;

		/// <summary>
		/// CREATE SPATIAL REFERENCE SYSTEM "Default (unbounded)" ○
		/// </summary>
		public const string CREATE_SRS_DEFAULT_UNBOUNDED =
				"CREATE SPATIAL REFERENCE SYSTEM \"Default (unbounded)\"" +
				" IDENTIFIED BY %d ORGANIZATION 'Sybase' IDENTIFIED BY %d" +
				" TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED" +
				" SNAP TO GRID 0.000001 TOLERANCE 0.000001";
		/// <summary>
		/// ID of CREATE_SRS_DEFAULT_UNBOUNDED SQL command
		/// </summary>
		public const int ID_CREATE_SRS_DEFAULT_UNBOUNDED = ID_CREATE_TABLE_GEOMETRY_BINARY + 1;

		/// <summary>
		/// CREATE SPATIAL REFERENCE SYSTEM "%s" ○
		/// </summary>
		public const string CREATE_SRS_PLANAR =
				"CREATE SPATIAL REFERENCE SYSTEM \"%s\"" +
				" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d" +
				" TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED" +
				" SNAP TO GRID 0.00001 TOLERANCE 0.00001 DEFINITION '%s'";
		/// <summary>
		/// ID of CREATE_SRS_PLANAR SQL command
		/// </summary>
		public const int ID_CREATE_SRS_PLANAR = ID_CREATE_SRS_DEFAULT_UNBOUNDED + 1;

		/// <summary>
		/// CREATE SPATIAL REFERENCE SYSTEM (ROUND EARTH) ○
		/// WKT Spatial Reference
		///   GEOGCS["GCS_North_American_1979",DATUM["D_North_American_1983",SPHEROID["GRS_1980",6378137.0,298.257222101]],PRIMEM["Greenwich",0.0],UNIT["Degree",0.0174532925199433]]
		///   http://resources.arcgis.com/en/help/main/10.1/index.html#//003n00000059000000
		/// </summary>
		public const string CREATE_SRS_ROUND_EARTH =
				"CREATE SPATIAL REFERENCE SYSTEM \"%s\"" +
				" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d" +
				" TYPE ROUND EARTH" +
				" ELLIPSOID SEMI MAJOR AXIS %.9f INVERSE FLATTENING %.9f" +
				" COORDINATE LATITUDE UNBOUNDED" +
				" COORDINATE LONGITUDE UNBOUNDED" +
				" ANGULAR UNIT OF MEASURE \"%s\"" +
				" DEFINITION '%s'";
		/// <summary>
		/// ID of CREATE_SRS_ROUND_EARTH SQL command
		/// </summary>
		public const int ID_CREATE_SRS_ROUND_EARTH = ID_CREATE_SRS_PLANAR + 1;

		#endregion

		#region User defined tables

		/// <summary>
		/// DROP TABLE %s
		/// </summary>
		public const string DROP_TABLE =
				"DROP TABLE <#IF_EXISTS#> %s";
		/// <summary>
		/// ID of DROP_TABLE SQL command
		/// </summary>
		public const int ID_DROP_TABLE = ID_CREATE_SRS_ROUND_EARTH + 1;

		/// <summary>
		/// SELECT column_name FROM systable, syscolumn WHERE...
		/// </summary>
		public const string SELECT_COLUMNS_NAME_IN_TABLE =
				"SELECT column_name FROM systable, syscolumn WHERE" +
				" systable.table_id=syscolumn.table_id AND table_name='%s'";

		/// <summary> 
		/// ID of SELECT_COLUMNS_NAME_IN_TABLE SQL command
		/// </summary>
		public const int ID_SELECT_COLUMNS_NAME_IN_TABLE = ID_DROP_TABLE + 1;

		/// <summary>
		/// SELECT column_name FROM systable, syscolumn WHERE...  ○
		/// </summary>
		public const string SELECT_PKEY_COLUMN_NAME_IN_TABLE =
				"SELECT column_name FROM systable, syscolumn WHERE" +
				" systable.table_id=syscolumn.table_id AND pkey='Y' AND table_name='%s'";

		/// <summary>
		/// ID of SELECT_PKEY_COLUMN_NAME_IN_TABLE SQL command
		/// </summary>
		public const int ID_SELECT_PKEY_COLUMN_NAME_IN_TABLE = 
			ID_SELECT_COLUMNS_NAME_IN_TABLE + 1;

		#endregion


		#region Spatial Tables

		/// <summary>
		/// SELECT * FROM <#ST_GEOMETRY_COLUMNS#> GC, <#ST_SPATIAL_REFERENCE_SYSTEMS#> SR WHERE
		/// </summary>
		public const string SELECT_GEOMETRY_COLUMNS_TABLE =
				"SELECT * FROM <#ST_GEOMETRY_COLUMNS#> <#GC#>, <#ST_SPATIAL_REFERENCE_SYSTEMS#> <#SR#> WHERE" +
				" %s <#TABLE_SCHEMA#>='%s' AND <#TABLE_NAME#>='%s' AND <#GC#>.<#SRS_ID#>=<#SR#>.<#SRS_ID#>";

		/// <summary>
		/// ID of SELECT_GEOMETRY_COLUMNS_TABLE SQL command
		/// </summary>
		public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE = 
			ID_SELECT_PKEY_COLUMN_NAME_IN_TABLE + 1;

		/// <summary>
		/// SELECT TOP 1 %s.ST_GeometryType() GEOMETRY_TYPE FROM %s
		/// </summary>
		public const string SELECT_GEOMETRY_TYPE =
			"SELECT TOP 1 %s.ST_GeometryType() <#GEOMETRY_TYPE#> FROM %s";

		/// <summary>
		/// ID of SELECT_GEOMETRY_TYPE SQL command
		/// </summary>
		public const int ID_SELECT_GEOMETRY_TYPE = ID_SELECT_GEOMETRY_COLUMNS_TABLE + 1;

		/// <summary>
		/// SELECT <#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#GEOMETRY_TYPE_NAME#> FROM <#ST_GEOMETRY_COLUMNS#> ○
		/// </summary>
		public const string SELECT_GEOMETRY_COLUMNS_TABLE_ALL =
			"SELECT <#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#GEOMETRY_TYPE_NAME#> FROM <#ST_GEOMETRY_COLUMNS#>";

		/// <summary>
		/// ID of SELECT_GEOMETRY_COLUMNS_TABLE_ALL SQL command
		/// </summary>
		public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL = 
			ID_SELECT_GEOMETRY_TYPE + 1;

		/// <summary>
		/// SELECT CURRENT DATABASE <#TABLE_CATALOG#>, CURRENT_USER <#TABLE_SCHEMA#> ○
		/// </summary>
		public const string SELECT_CURRENT_DBNAME_AND_USER_NAME =
			"SELECT CURRENT DATABASE <#TABLE_CATALOG#>, CURRENT_USER <#TABLE_SCHEMA#>";

		/// <summary>
		/// ID of SELECT_CURRENT_DBNAME_AND_USER_NAME SQL command
		/// </summary>
		public const int ID_SELECT_CURRENT_DBNAME_AND_USER_NAME = 
			ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL + 1;

		/// <summary>
		/// SELECT * FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE <#SRS_ID#>
		/// </summary>
		public const string SELECT_SRS_SRID =
			"SELECT * FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE <#SRS_ID#>=%d";

		/// <summary>
		/// ID of SELECT_SRS_SRID SQL command
		/// </summary>
		public const int ID_SELECT_SRS_SRID = ID_SELECT_CURRENT_DBNAME_AND_USER_NAME + 1;

		/// <summary>
		/// SELECT <#SRS_ID#> FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE SRS_NAME='Default (unbounded)' ○
		/// </summary>
		public const string SELECT_ST_DEFAULT_UNBOUNDED_SRS =
				"SELECT <#SRS_ID#> FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#>" +
				" WHERE SRS_NAME='Default (unbounded)'";

		/// <summary>
		/// ID of SELECT_ST_DEFAULT_UNBOUNDED_SRS SQL command
		/// </summary>
		public const int ID_SELECT_ST_DEFAULT_UNBOUNDED_SRS = 
			ID_SELECT_SRS_SRID + 1;

		/// <summary>
		/// SELECT <#MAX#>(<#RECORD_NUMBER#>) <#AS#> <#MAX_RECORD_NUMBERD#> FROM %s
		/// </summary>
		public const string SELECT_GEOMETRY_MAX_RECORD_NUMBER =
			"SELECT <#MAX#>(<#RECORD_NUMBER#>) <#AS#> <#MAX_RECORD_NUMBERD#> FROM %s";

		/// <summary>
		/// ID of SELECT_GEOMETRY_MAX_RECORD_NUMBER SQL command
		/// </summary>
		public const int ID_SELECT_GEOMETRY_MAX_RECORD_NUMBER = 
			ID_SELECT_ST_DEFAULT_UNBOUNDED_SRS + 1;

		/// <summary>
		/// MAX_RECORD_NUMBERD
		/// </summary>
		public const string MAX_RECORD_NUMBERD = "<#MAX_RECORD_NUMBERD#>";

		/// <summary>
		/// ID of MAX_RECORD_NUMBERD SQL command
		/// </summary>
		public const int ID_MAX_RECORD_NUMBERD = ID_SELECT_GEOMETRY_MAX_RECORD_NUMBER + 1;

		/// <summary>
		/// SELECT <#MIN#>(<#GEOMETRY#>.ST_Xmin()) <#XMIN#>,MAX(GEOMETRY.ST_Xmax()) XMAX,MIN(GEOMETRY.ST_Ymin()) YMIN,MAX(GEOMETRY.ST_Ymax()) YMAX FROM %s ○
		/// </summary>
		public const string SELECT_GEOMETRY_EXTENT =
			"SELECT <#MIN#>(<#GEOMETRY#>.ST_Xmin()) <#XMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Xmax()) <#XMAX#>,<#MIN#>(<#GEOMETRY#>.ST_Ymin()) <#YMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Ymax()) <#YMAX#> FROM %s";

		/// <summary>
		/// ID of SELECT_GEOMETRY_EXTENT SQL command
		/// </summary>
		public const int ID_SELECT_GEOMETRY_EXTENT = ID_MAX_RECORD_NUMBERD + 1;

		/// <summary>
		/// <#XMIN#>
		/// </summary>
		public const string XMIN = "<#XMIN#>";

		/// <summary>
		/// ID of XMIN SQL command
		/// </summary>
		public const int ID_XMIN = ID_SELECT_GEOMETRY_EXTENT + 1;

		/// <summary>
		/// <#YMIN#>
		/// </summary>
		public const string YMIN = "<#YMIN#>";

		/// <summary>
		/// ID of YMIN SQL command
		/// </summary>
		public const int ID_YMIN = ID_XMIN + 1;

		/// <summary>
		/// <#XMAX#>
		/// </summary>
		public const string XMAX = "<#XMAX#>";

		/// <summary>
		/// ID of XMAX SQL command
		/// </summary>
		public const int ID_XMAX = ID_YMIN + 1;

		/// <summary>
		/// <#YMAX#>
		/// </summary>
		public const string YMAX = "<#YMAX#>";

		/// <summary>
		/// ID of YMAX SQL command
		/// </summary>
		public const int ID_YMAX = ID_XMAX + 1;

		/// <summary>
		/// SELECT * FROM %s
		/// </summary>
		public const string SELECT_TABLE_ALL = "SELECT * FROM %s";

		/// <summary>
		/// ID of SELECT_TABLE_ALL SQL command
		/// </summary>
		public const int ID_SELECT_TABLE_ALL = ID_YMAX + 1;

		/// <summary>
		/// SELECT * FROM %s WHERE %s
		/// </summary>
		public const string SELECT_TABLE_WHERE =
			"SELECT * FROM %s WHERE %s";

		/// <summary>
		/// ID of SELECT_TABLE_WHERE SQL command
		/// </summary>
		public const int ID_SELECT_TABLE_WHERE = ID_SELECT_TABLE_ALL + 1;

		/// <summary>
		/// SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)
		/// </summary>
		public const string SELECT_JOIN_UID =
				"SELECT * FROM %s <#GEO#> WHERE" +
				"" +
				"" +
				"" +
				"" +
				" (<#GEO#>.%s=%d)";

		/// <summary>
		/// ID of SELECT_JOIN_UID SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_UID = ID_SELECT_TABLE_WHERE + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_DE9IM =
			"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s" +
					" <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect" +
					"(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND" +
					" %s ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_DE9IM SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_DE9IM = ID_SELECT_JOIN_UID + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN =
				"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s" +
				" <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect" +
				"(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1" +
				" ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN SQL command
		/// </summary>
		public const int ID_SELECT_JOIN = ID_SELECT_JOIN_DE9IM + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s AND (%s) ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_EX_DE9IM =
				"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE" +
				" <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect" +
				"(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s AND (%s) ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_EX_DE9IM SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_EX_DE9IM = ID_SELECT_JOIN + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND (%s) ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_EX =
				"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s" +
						" <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect" +
						"(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1" +
						" AND (%s) ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_EX SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_EX = ID_SELECT_JOIN_EX_DE9IM + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_NOEXT_DE9IM =
				"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#>" +
				" <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_NOEXT_DE9IM SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_NOEXT_DE9IM = ID_SELECT_JOIN_EX + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_NOEXT =
			"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_NOEXT SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_NOEXT = ID_SELECT_JOIN_NOEXT_DE9IM + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_NOEXT_EX_DE9IM =
				"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#>" +
						" <#GEOMETRY#> FROM %s <#GEO#> WHERE %s AND (%s)" +
						" ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_NOEXT_EX_DE9IM SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_NOEXT_EX_DE9IM = 
			ID_SELECT_JOIN_NOEXT + 1;

		/// <summary>
		/// SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>
		/// </summary>
		public const string SELECT_JOIN_NOEXT_EX =
			"SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";

		/// <summary>
		/// ID of SELECT_JOIN_NOEXT_EX SQL command
		/// </summary>
		public const int ID_SELECT_JOIN_NOEXT_EX = ID_SELECT_JOIN_NOEXT_EX_DE9IM + 1;

		/// <summary>
		/// SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#RECORD_NUMBER#>=%d
		/// </summary>
		public const string SELECT_CLOB_LENGTH =
				"SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM" +
				" %s WHERE <#RECORD_NUMBER#>=%d";

		/// <summary>
		/// ID of SELECT_CLOB_LENGTH SQL command
		/// </summary>
		public const int ID_SELECT_CLOB_LENGTH = ID_SELECT_JOIN_NOEXT_EX + 1;

		/// <summary>
		/// SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#RECORD_NUMBER#>=%d
		/// </summary>
		public const string SELECT_CLOB_SUBSTR =
				"SELECT substr(cast(ST_AsText(%s) as" +
				" lvarchar(%d)),%d,%d) %s FROM %s WHERE <#RECORD_NUMBER#>=%d";

		/// <summary>
		/// ID of SELECT_CLOB_SUBSTR SQL command
		/// </summary>
		public const int ID_SELECT_CLOB_SUBSTR = ID_SELECT_CLOB_LENGTH + 1;

		/// <summary>
		/// DELETE FROM %s WHERE %s=%d
		/// </summary>
		public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";

		/// <summary>
		/// ID of DELETE_SHAPE SQL command
		/// </summary>
		public const int ID_DELETE_SHAPE = ID_SELECT_CLOB_SUBSTR + 1;

		/// <summary>
		/// UPDATE_DBX_GEO_BINARY
		/// </summary>
		public const string UPDATE_DBX_GEO_BINARY =
				"<#RECORD_NUMBER#>=:<#RECORD_NUMBER#>,<#GEOMETRY#>=<#:GEOMETRY#>";

		/// <summary>
		/// ID of UPDATE_DBX_GEO_BINARY SQL command
		/// </summary>
		public const int ID_UPDATE_DBX_GEO_BINARY = ID_DELETE_SHAPE + 1;

		/// <summary>
		/// UPDATE %s SET %s WHERE %s=%s
		/// </summary>
		public const string UPDATE = "UPDATE %s SET %s WHERE %s=%s";

		/// <summary>
		/// ID of UPDATE SQL command
		/// </summary>
		public const int ID_UPDATE = ID_UPDATE_DBX_GEO_BINARY + 1;

		/// <summary>
		/// UPDATE %s SET %s WHERE %s=:%s
		/// </summary>
		public const string UPDATE_DBX = "UPDATE %s SET %s WHERE %s=:%s";

		/// <summary>
		/// ID of UPDATE_DBX SQL command
		/// </summary>
		public const int ID_UPDATE_DBX = ID_UPDATE + 1;

		/// <summary>
		/// <#RECORD_NUMBER#>,<#GEOMETRY#>
		/// </summary>
		public const string INSERT_DBX_GEO_VALUE = "<#RECORD_NUMBER#>,<#GEOMETRY#>";
		/// <summary>
		/// ID of INSERT_DBX_GEO_VALUE SQL command
		/// </summary>
		public const int ID_INSERT_DBX_GEO_VALUE = ID_UPDATE_DBX + 1;

		/// <summary>
		/// :<#RECORD_NUMBER#>,:<#GEOMETRY#>
		/// </summary>
		public const string INSERT_DBX_GEO_PARAM = ":<#RECORD_NUMBER#>,:<#GEOMETRY#>";

		/// <summary>
		/// ID of INSERT_DBX_GEO_PARAM SQL command
		/// </summary>
		public const int ID_INSERT_DBX_GEO_PARAM =	ID_INSERT_DBX_GEO_VALUE + 1;

		/// <summary>
		/// INSERT INTO %s (%s) VALUES (%s)
		/// </summary>
		public const string INSERT = "INSERT INTO %s (%s) VALUES (%s)";

		/// <summary>
		/// ID of INSERT SQL command
		/// </summary>
		public const int ID_INSERT = ID_INSERT_DBX_GEO_PARAM + 1;

		/// <summary>
		/// ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#> (varchar or integer)
		/// </summary>
		public const string ALTER_DROP_COLUMN =
				"ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

		/// <summary>
		/// ID of ALTER_DROP_COLUMN SQL command
		/// </summary>
		public const int ID_ALTER_DROP_COLUMN = ID_INSERT + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR#>(%d)
		/// </summary>
		public const string ALTER_ADD_STRING =
				"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" +
				" <#VARCHAR#>(%d)";

		/// <summary>
		/// ID of ALTER_ADD_STRING SQL command
		/// </summary>
		public const int ID_ALTER_ADD_STRING = ID_ALTER_DROP_COLUMN + 1;

		/// <summary>
		/// ALTER TABLE %s <#ALTER#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR_LEN#> <#VARCHAR#>(%d)
		/// </summary>
		public const string ALTER_ALTER_STRING =
				"ALTER TABLE %s <#ALTER#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" +
				" <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

		/// <summary>
		/// ID of ALTER_ALTER_STRING SQL command
		/// </summary>
		public const int ID_ALTER_ALTER_STRING = ID_ALTER_ADD_STRING + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DATE#>
		/// </summary>
		public const string ALTER_ADD_DATE =
				"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DATE#>";

		/// <summary>
		/// ID of ALTER_ADD_DATE SQL command
		/// </summary>
		public const int ID_ALTER_ADD_DATE = ID_ALTER_ALTER_STRING + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#LOGICAL#>
		/// </summary>
		public const string ALTER_ADD_BOOLEAN =
				"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#LOGICAL#>";

		/// <summary>
		/// ID of ALTER_ADD_BOOLEAN SQL command
		/// </summary>
		public const int ID_ALTER_ADD_BOOLEAN = ID_ALTER_ADD_DATE + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#INTEGER#>
		/// </summary>
		public const string ALTER_ADD_INTEGER =
				"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#INTEGER#>";

		/// <summary>
		/// ID of ALTER_ADD_INTEGER SQL command
		/// </summary>
		public const int ID_ALTER_ADD_INTEGER = ID_ALTER_ADD_BOOLEAN + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#BIGINT#>
		/// </summary>
		public const string ALTER_ADD_BIGINT =
				"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#BIGINT#>";

		/// <summary>
		/// ID of ALTER_ADD_BIGINT SQL command
		/// </summary>
		public const int ID_ALTER_ADD_BIGINT = ID_ALTER_ADD_INTEGER + 1;

		/// <summary>
		/// ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DOUBLE#>
		/// </summary>
		public const string ALTER_ADD_FLOAT =
			"ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DOUBLE#>";

		/// <summary>
		/// ID of ALTER_ADD_FLOAT SQL command
		/// </summary>
		public const int ID_ALTER_ADD_FLOAT = ID_ALTER_ADD_BIGINT + 1;


		/// <summary>
		/// %s=%d
		/// </summary>
		public const string FILTER_UID = "%s=%d";

		/// <summary>
		/// ID of FILTER_UID SQL command
		/// </summary>
		public const int ID_FILTER_UID = ID_ALTER_ADD_FLOAT + 1;

		/// <summary>
		/// (%s>=%d) and (%s<=%d)
		/// </summary>
		public const string FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";

		/// <summary>
		/// ID of FILTER_UID_WEAK SQL command
		/// </summary>
		public const int ID_FILTER_UID_WEAK = ID_FILTER_UID + 1;

		/// <summary>
		/// <#TABLE_CATALOG#>='%s'  AND <#TABLE_SCHEMA#>='%s'  AND <#TABLE_NAME#>='%s'
		/// </summary>
		public const string FILTER_TABLE =
				"      <#TABLE_CATALOG#>='%s'  AND <#TABLE_SCHEMA#>='%s'" +
				"  AND <#TABLE_NAME#>='%s'";

		/// <summary>
		/// ID of FILTER_TABLE SQL command
		/// </summary>
		public const int ID_FILTER_TABLE = ID_FILTER_UID_WEAK + 1;

		/// <summary>
		/// <#MAX_NAMELENGTH#>
		/// </summary>
		public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";

		/// <summary>
		/// ID of MAX_NAMELENGTH SQL command
		/// </summary>
		public const int ID_MAX_NAMELENGTH = ID_FILTER_TABLE + 1;

		/// <summary>
		/// <#ST_GEOMETRY_COLUMNS#>
		/// </summary>
		public const string TABLE_MASTER = "<#ST_GEOMETRY_COLUMNS#>";

		/// <summary>
		/// ID of TABLE_MASTER SQL command
		/// </summary>
		public const int ID_TABLE_MASTER = ID_MAX_NAMELENGTH + 1;

		/// <summary>
		/// <#ST_SPATIAL_REFERENCE_SYSTEMS#>
		/// </summary>
		public const string TABLE_SRS = "<#ST_SPATIAL_REFERENCE_SYSTEMS#>";

		/// <summary>
		/// ID of TABLE_SRS SQL command
		/// </summary>
		public const int ID_TABLE_SRS = ID_TABLE_MASTER + 1;

		/// <summary>
		/// <#TABLE_CATALOG#>='%s' AND
		/// </summary>
		public const string TABLE_CATALOG_FILTER = "<#TABLE_CATALOG#>='%s' AND";

		/// <summary>
		/// ID of TABLE_CATALOG_FILTER SQL command
		/// </summary>
		public const int ID_TABLE_CATALOG_FILTER = ID_TABLE_SRS + 1;

		/// <summary>
		/// <#GEOMETRY_TYPE#>
		/// </summary>
		public const string GEOMETRY_TYPE = "<#GEOMETRY_TYPE#>";

		/// <summary>
		/// ID of GEOMETRY_TYPE SQL command
		/// </summary>
		public const int ID_GEOMETRY_TYPE = ID_TABLE_CATALOG_FILTER + 1;

		/// <summary>
		/// <#COLUMN_NAME#>
		/// </summary>
		public const string COLUMN_NAME = "<#COLUMN_NAME#>";

		/// <summary>
		/// ID of COLUMN_NAME SQL command
		/// </summary>
		public const int ID_COLUMN_NAME = ID_GEOMETRY_TYPE + 1;

		/// <summary>
		/// <#TABLE_CATALOG#>
		/// </summary>
		public const string TABLE_CATALOG = "<#TABLE_CATALOG#>";

		/// <summary>
		/// ID of TABLE_CATALOG SQL command
		/// </summary>
		public const int ID_TABLE_CATALOG = ID_COLUMN_NAME + 1;

		/// <summary>
		/// <#TABLE_SCHEMA#>
		/// </summary>
		public const string TABLE_SCHEMA = "<#TABLE_SCHEMA#>";

		/// <summary>
		/// ID of TABLE_SCHEMA SQL command
		/// </summary>
		public const int ID_TABLE_SCHEMA = ID_TABLE_CATALOG + 1;

		/// <summary>
		/// <#TABLE_NAME#>
		/// </summary>
		public const string TABLE_NAME = "<#TABLE_NAME#>";

		/// <summary>
		/// ID of TABLE_NAME SQL command
		/// </summary>
		public const int ID_TABLE_NAME = ID_TABLE_SCHEMA + 1;

		/// <summary>
		/// <#GEOMETRY_TYPE_NAME#>
		/// </summary>
		public const string GEOMETRY_TYPE_NAME = "<#GEOMETRY_TYPE_NAME#>";

		/// <summary>
		/// ID of GEOMETRY_TYPE_NAME SQL command
		/// </summary>
		public const int ID_GEOMETRY_TYPE_NAME = ID_TABLE_NAME + 1;

		/// <summary>
		/// <#DEFINITION#>
		/// </summary>
		public const string DEFINITION = "<#DEFINITION#>";

		/// <summary>
		/// ID of DEFINITION SQL command
		/// </summary>
		public const int ID_DEFINITION = ID_GEOMETRY_TYPE_NAME + 1;

		/// <summary>
		/// <#RECORD_NUMBER#>
		/// </summary>
		public const string RECORD_NUMBER = "<#RECORD_NUMBER#>";

		/// <summary>
		/// ID of RECORD_NUMBER SQL command
		/// </summary>
		public const int ID_RECORD_NUMBER = ID_DEFINITION + 1;

		/// <summary>
		/// <#GEOMETRY#>
		/// </summary>
		public const string GEOMETRY = "<#GEOMETRY#>";

		/// <summary>
		/// ID of GEOMETRY SQL command
		/// </summary>
		public const int ID_GEOMETRY = ID_RECORD_NUMBER + 1;

		/// <summary>
		/// <#ST_GeomFromText#>('%s',%d)
		/// </summary>
		public const string CAST_GEOMETRY = "<#ST_GeomFromText#>('%s',%d)";

		/// <summary>
		/// ID of CAST_GEOMETRY SQL command
		/// </summary>
		public const int ID_CAST_GEOMETRY = ID_GEOMETRY + 1;

		/// <summary>
		/// <#RECORD_NUMBER#>=\r\n<#GEOMETRY#>=\r\n
		/// </summary>
		public const string TABLE_PARAMS =
				"<#RECORD_NUMBER#>=\r\n" +
				"<#GEOMETRY#>=\r\n";

		/// <summary>
		/// ID of TABLE_PARAMS SQL command
		/// </summary>
		public const int ID_TABLE_PARAMS = ID_CAST_GEOMETRY + 1;

		/// <summary>
		/// <#GEO#>
		/// </summary>
		public const string GEO = "<#GEO#>";

		/// <summary>
		/// ID of GEO SQL command
		/// </summary>
		public const int ID_GEO = ID_TABLE_PARAMS + 1;

		/// <summary>
		/// <#ST_POINT#>
		/// </summary>
		public const string ST_POINT = "<#ST_POINT#>";

		/// <summary>
		/// ID of ST_POINT SQL command
		/// </summary>
		public const int ID_ST_POINT = ID_GEO + 1;

		/// <summary>
		/// <#ST_MULTIPOINT#>
		/// </summary>
		public const string ST_MULTIPOINT = "<#ST_MULTIPOINT#>";

		/// <summary>
		/// ID of ST_MULTIPOINT SQL command
		/// </summary>
		public const int ID_ST_MULTIPOINT = ID_ST_POINT + 1;

		/// <summary>
		/// <#ST_LINESTRING#>
		/// </summary>
		public const string ST_LINESTRING = "<#ST_LINESTRING#>";

		/// <summary>
		/// ID of ST_LINESTRING SQL command
		/// </summary>
		public const int ID_ST_LINESTRING = ID_ST_MULTIPOINT + 1;

		/// <summary>
		/// <#ST_MULTILINESTRING#>
		/// </summary>
		public const string ST_MULTILINESTRING = "<#ST_MULTILINESTRING#>";

		/// <summary>
		/// ID of ST_MULTILINESTRING SQL command
		/// </summary>
		public const int ID_ST_MULTILINESTRING = ID_ST_LINESTRING + 1;

		/// <summary>
		/// <#ST_POLYGON#>
		/// </summary>
		public const string ST_POLYGON = "<#ST_POLYGON#>";

		/// <summary>
		/// ID of ST_POLYGON SQL command
		/// </summary>
		public const int ID_ST_POLYGON = ID_ST_MULTILINESTRING + 1;

		/// <summary>
		/// <#ST_MULTIPOLYGON#>
		/// </summary>
		public const string ST_MULTIPOLYGON = "<#ST_MULTIPOLYGON#>";

		/// <summary>
		/// ID of ST_MULTIPOLYGON SQL command
		/// </summary>
		public const int ID_ST_MULTIPOLYGON = ID_ST_POLYGON + 1;

		/// <summary>
		/// <#ST_GEOMETRY#>
		/// </summary>
		public const string ST_GEOMETRY = "<#ST_GEOMETRY#>";

		/// <summary>
		/// ID of ST_GEOMETRY SQL command
		/// </summary>
		public const int ID_ST_GEOMETRY = ID_ST_MULTIPOLYGON + 1;

		/// <summary>
		/// <#SRS_ID#>
		/// </summary>
		public const string SRS_ID = "<#SRS_ID#>";

		/// <summary>
		/// ID of SRS_ID SQL command
		/// </summary>
		public const int ID_SRS_ID = ID_ST_GEOMETRY + 1;

		/// <summary>
		/// (SRID=%d)
		/// </summary>
		public const string SRID = "(SRID=%d)";

		/// <summary>
		/// ID of SRID SQL command
		/// </summary>
		public const int ID_SRID = ID_SRS_ID + 1;
		#endregion Tables specific for Spatial Store provider

		#region Index support

		/// <summary>
		/// CREATE INDEX %s ON %s (%s)
		/// </summary>
		public const string CREATE_INDEX = //without filters
					"CREATE INDEX %s ON %s (%s)";
		/// <summary>
		/// ID of CREATE_INDEX SQL command
		/// </summary>
		public const int ID_CREATE_INDEX = ID_SRID + 1;

		/// <summary>
		/// Create an unique index
		/// </summary>
		public const string CREATE_INDEX_UNIQUE = //without filters
			"CREATE UNIQUE INDEX %s ON %s (%s)";

		/// <summary>
		/// ID of CREATE_INDEX_UNIQUE SQL command
		/// </summary>
		public const int ID_CREATE_INDEX_UNIQUE = ID_CREATE_INDEX + 1;
        #endregion Index Support

        /// <summary>
        /// The last ID in use, counted inclusively. The commands span ID_BEGIN through ID_END,
        /// which is 0 through 77 here, or 78 commands in all. A table sized by ID count needs
        /// ID_END - ID_BEGIN + 1 slots, and a loop that stops before ID_END leaves out
        /// CREATE_INDEX_UNIQUE. When a command is appended after CREATE_INDEX_UNIQUE, point ID_END
        /// at the new last ID. Otherwise the new command falls outside the range, and anything
        /// bounded by ID_END never reaches it.
        /// </summary>
        public const int ID_END = ID_CREATE_INDEX_UNIQUE;
    };
}
