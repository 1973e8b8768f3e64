/*
 * Holds Informix SQL templates for a spatial database schema as string constants, next to a run of
 * integer constants numbered from 0 to 82. Each template has two kinds of placeholder. The
 * printf-style %s and %d slots take values positionally, so .NET composite formatting with {0}
 * will not fill them. The <#NAME#> tokens are not valid SQL as written and must be replaced before
 * a statement is run. The class has no fields or logic; callers read the constants through the
 * class name.
 */
using System.Windows.Forms;

namespace Internal
{
  internal class ArcSdeInformixSql
  {
    public const int SDE_NAME_LENGTH           =  9;
    /// <summary>
    /// The minimum and maximum are both 100, so any range check between them accepts only 100.
    /// </summary>
    public const int __drSE_MINIMUM_NUMBER_OF_GRID   =  100;
    public const int __drSE_MAXIMUM_NUMBER_OF_GRID   =  100;
    public const int __drSE_UNDEFINED_GRID_SIZE_LEVEL = 0;
    /// <summary>
    /// Declares a foreign key on srid, so the spatial references table has to exist before this
    /// statement runs. Column order here matters: rd__SH_GEOMETRY_COLUMNS_INSERT_SQL lists no
    /// columns and fills them by position.
    /// </summary>
    public const string rd__SH_CREATE_GEOMETRY_COLUMN_TABLE_IB_SQL = "CREATE TABLE <#SDE#>.<#GEOMETRY_COLUMNS#>(F_TABLE_CATALOG <#VARCHAR#>(32) NOT NULL,F_TABLE_SCHEMA <#VARCHAR#>(32) NOT NULL,F_TABLE_NAME <#VARCHAR#>(128) NOT NULL,F_GEOMETRY_COLUMN <#VARCHAR#>(128) NOT NULL,STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL,COORD_DIMENSION <#INTEGER#>,SRID <#INTEGER#> NOT NULL,PRIMARY KEY (f_table_catalog, f_table_schema,f_table_name, f_geometry_column) CONSTRAINT sde.geocol_pk,FOREIGN KEY(srid) REFERENCES <#SDE#>.<#SPATIAL_REFERENCE#>(srid) CONSTRAINT sde.geocol_fk)";
    public const int __drciArcSDE_DB_TYPE_DEFAULT  = 0;
    public const string rd__SH_CREATE_SPATIAL_REFERENCES_TABLE_IB_SQL = "CREATE TABLE <#SDE#>.<#SPATIAL_REFERENCES#>(SRID <#INTEGER#> NOT NULL,description <#VARCHAR#>(64),AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,falsex <#FLOAT#> NOT NULL,falsey <#FLOAT#> NOT NULL,xyunits <#FLOAT#> NOT NULL,falsez <#FLOAT#> NOT NULL,zunits <#FLOAT#> NOT NULL,falsem <#FLOAT#> NOT NULL,munits <#FLOAT#> NOT NULL,SRTEXT <#VARCHAR#>(2048),PRIMARY KEY (srid) CONSTRAINT sde.sp_ref_pk)";
    public const int __drciCreateOfA              = 1;
    /// <summary>
    /// The single %s is the table name; the row id and geometry column names come from tokens.
    /// </summary>
    public const string rd__SH_CREATE_FEATURE_TABLE_IB_SQL = "CREATE TABLE %s (<#SE_ROW_ID#> <#INTEGER#> <#NOT NULL#>,GEOMETRY <#ST_GEOMETRY#>)";
    public const int __drciDropOfA                = 2;
    public const string rd__SH_DROP_FEATURE_TABLE_IB_SQL = "DROP TABLE %s";
    public const int __drciGetColumnsInfoOfA      = 3;
    /// <summary>
    /// Arguments are owner, then table name, each inside single quotes. Only colname is returned.
    /// </summary>
    public const string rd__SH_COLUMNS_IB_SQL = "SELECT colname FROM systables, syscolumns WHERE systables.tabid=syscolumns.tabid AND coltype<>40 AND owner='%s' AND tabname='%s'";
    public const int __drciDecomposeShapeTypeOfA  = 4;
    /// <summary>
    /// The first %s takes a catalog condition that ends in AND, such as rd__SH_WHERE_SUFFIX_SQL,
    /// because the template has no AND of its own before F_TABLE_SCHEMA. Rows are joined to their
    /// spatial reference on SRID.
    /// </summary>
    public const string rd__SH_POSTGIS_DECOMPOSE_SHAPE_TYPE_SQL = "SELECT * FROM <#SDE#>.<#GEOMETRY_COLUMNS#> <#GC#>, <#SDE#>.<#SPATIAL_REFERENCES#> <#SR#> WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s' AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>";
    public const int __drciGetFeatureTypeOfA      = 5;
    public const string rd__SH_INFORMIX_TABLE_TYPES_SQL = "SELECT <#F_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#SDE#>.<#GEOMETRY_COLUMNS#>";
    public const int __drciGetConnectionInfoOfA   = 6;
    /// <summary>
    /// FIRST 1 over systables returns exactly one row of database name and current user; systables
    /// only supplies that row.
    /// </summary>
    public const string rd__SH_INFORMIX_SESSION_INFO_SQL = "SELECT FIRST 1 DBINFO('dbname') <#F_TABLE_CATALOG#>, USER <#F_TABLE_SCHEMA#> FROM systables";
    public const int __drciGetCoordinateSystemOfA = 7;
    public const string rd__SH_IDF_SPATIAL_REFERENCES_SQL = "SELECT * FROM <#SDE#>.<#SPATIAL_REFERENCES#> WHERE <#AUTH_SRID#>=%d";
    public const int __drciGetMaxObjectIDOfA      = 8;
    /// <summary>
    /// MAX over an empty table gives SQL NULL, so the caller has to handle a NULL result rather
    /// than a number.
    /// </summary>
    public const string rd__SH_SRID_SQL = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#SRID#> FROM <#SDE#>.<#SPATIAL_REFERENCES#>";
    public const int __drciGetExtentOfA           = 9;
    /// <summary>
    /// The result is read back by the token in rd__SH_TABLE_MAX. On an empty table the value is
    /// NULL.
    /// </summary>
    public const string rd__SH_TABLE_MAX_SQL = "SELECT <#MAX#>(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> FROM %s";
    public const int __drciInitAndGetIdOfA        = 10;
    public const string rd__SH_TABLE_MAX = "<#MAX_SE_ROW_ID#>";
    public const int __drciXMin2Of4               = 11;
    /// <summary>
    /// Arguments are the geometry column, then the table. This and the next three queries each
    /// return one bound of the extent, read through the alias token on the following line.
    /// </summary>
    public const string rd__SH_PAR2_TABLE_MIN_SQL = "SELECT <#MIN#>(<#SE_XMIN#>(%s)) <#AS#> <#MIN_XMIN#> FROM %s";
    public const int __drciYMin2Of4               = 12;
    public const string rd__SH_PAR2_TABLE_MIN = "<#MIN_XMIN#>";
    public const int __drciXMax2Of4               = 13;
    public const string rd__SH_PAR3_TABLE_MIN_SQL = "SELECT <#MIN#>(<#SE_YMIN#>(%s)) <#AS#> <#MIN_YMIN#> FROM %s";
    public const int __drciYMax2Of4               = 14;
    public const string rd__SH_PAR3_TABLE_MIN = "<#MIN_YMIN#>";
    public const int __drciGetFullMetadataOfA     = 15;
    public const string rd__SH_PAR4_TABLE_MAX_SQL = "SELECT <#MAX#>(<#SE_XMAX#>(%s)) <#AS#> <#MAX_XMAX#> FROM %s";
    public const int __drciGetFullMetadataOfB     = 16;
    public const string rd__SH_PAR4_TABLE_MAX = "<#MAX_XMAX#>";
    public const int __drciGetFullMetadataOfC     = 17;
    public const string rd__SH_PAR5_TABLE_MAX_SQL = "SELECT <#MAX#>(<#SE_YMAX#>(%s)) <#AS#> <#MAX_YMAX#> FROM %s";
    public const int __drciGetFullMetadataOfD     = 18;
    public const string rd__SH_PAR5_TABLE_MAX = "<#MAX_YMAX#>";
    public const int __drciGetFullMetadataOfE     = 19;
    public const string rd__SH_TABLE = "SELECT * FROM %s";
    public const int __drciScanForLayersOfA       = 20;
    public const string rd__SH_COV_TABLE_SQL = "SELECT %s FROM %s WHERE %s";
    public const int __drciSeQueryUtilGetFeatureOfA = 21;
    public const string rd__SH_TABLE_ID_SQL = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
    public const int __drciSeQueryUtilGetMultFeatOfA = 22;
    /// <summary>
    /// Arguments in order: a column list that must start with a comma (it follows SE_ROW_ID
    /// directly), the table, the geometry column, four coordinate strings, the SRID, and an extra
    /// predicate. The envelope of a line between two corners is their box, so "LINESTRING(0 0,10
    /// 5)" selects features whose envelopes meet x 0..10, y 0..5. The coordinates are %s, so the
    /// caller controls their text form.
    /// </summary>
    public const string rd__SH_TABLE_ID_LIKE_MIN_MAX_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s ORDER BY SE_ROW_ID";
    public const int __drciSeQueryUtilGetMultFeatOfB = 23;
    public const string rd__SH_TABLE_LIKE_MIN_MAX_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) ORDER BY SE_ROW_ID";
    public const int __drciSeQueryUtilGetMultFeatOfC = 24;
    public const string rd__SH_MIN_MAX_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s AND (%s) ORDER BY SE_ROW_ID";
    public const int __drciSeQueryUtilGetMultFeatOfD = 25;
    public const string rd__SH_TABLE_LIKE_MIN_MAX_SQL_2 = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND (%s) ORDER BY SE_ROW_ID";
    public const int __drciSeQueryUtilGetMultFeatOfE = 26;
    /// <summary>
    /// Same leading column-list rule as the spatial queries, without the envelope test. Rows come
    /// back sorted by row id.
    /// </summary>
    public const string rd__SH_TABLE_LIKE_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
    public const int __drciSeQueryUtilGetMultFeatOfF = 27;
    public const string rd__SH_TABLE_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>";
    public const int __drciYY                     = 28;
    public const string rd__SH_TABLE_VALUES_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#SE_ROW_ID#>";
    public const int __drciZZ                     = 29;
    public const string rd__SH_VALUES_SQL = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
    public const int __drciGetWktSizeOfA          = 30;
    /// <summary>
    /// Measures the WKT after it is cast to lvarchar of the given size. rd__SH_GET_WKT_SQL should
    /// use the same size so that the pieces add up to this length.
    /// </summary>
    public const string rd__SH_GET_WKT_SIZE_SQL = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#SE_ROW_ID#>=%d";
    public const int __drciGetWktOfA              = 31;
    /// <summary>
    /// SQL substr counts from 1. For a 5000-character WKT read in 2000-character pieces, the starts
    /// are 1, 2001 and 4001, with lengths 2000, 2000 and 1000. Arguments are geometry column, cast
    /// size, start, length, alias, table, row id.
    /// </summary>
    public const string rd__SH_GET_WKT_SQL = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#SE_ROW_ID#>=%d";
    public const int __drciDeleteFeatureOfA       = 32;
    public const string rd__SH_DELETE_FEATURE_SQL = "DELETE FROM %s WHERE %s=%d";
    public const int __drciSetDimensionOfA        = 33;
    /// <summary>
    /// The leading %s follows the same catalog-condition rule as the decompose query above.
    /// </summary>
    public const string rd__SH_FEATURE_TABLE_DELETE_SQL = "DELETE FROM <#SDE#>.<#GEOMETRY_COLUMNS#> WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";
    public const int __drciSetTypeOfA             = 34;
    public const string rd__SH_GEOMETRY_COLUMNS_UPDATE_2_SQL = "UPDATE <#SDE#>.<#GEOMETRY_COLUMNS#> SET <#GEOMETRY_TYPE#>=%d WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";
    public const int __drciSetSpatialReferenceIDOfA = 35;
    /// <summary>
    /// Fits the SET slot of rd__SH_INSERT_UPDATE_SQL. The colon marks a named bind parameter.
    /// </summary>
    public const string rd_kShapeBindDef_SQL = "<#SE_ROW_ID#>=:<#SE_ROW_ID#>,<#GEOMETRY#>=<#:GEOMETRY#>";
    public const int __drciSetMetadataOfA         = 36;
    /// <summary>
    /// The value after = is %s and is inserted unquoted, so the caller supplies any quoting.
    /// </summary>
    public const string rd__SH_SET_METADATA_SQL = "UPDATE %s SET %s WHERE %s=%s";
    public const int __drciInsertOfA              = 37;
    /// <summary>
    /// Arguments are the table, the SET list, the key column, and the bind parameter name that
    /// follows the colon.
    /// </summary>
    public const string rd__SH_INSERT_UPDATE_SQL = "UPDATE %s SET %s WHERE %s=:%s";
    public const int __drciXX                     = 38;
    /// <summary>
    /// No column list is given, so the eight values follow the CREATE order: catalog, schema,
    /// table, geometry column, storage type (NULL), geometry type, coordinate dimension (NULL),
    /// SRID.
    /// </summary>
    public const string rd__SH_GEOMETRY_COLUMNS_INSERT_SQL = "INSERT INTO <#SDE#>.<#GEOMETRY_COLUMNS#> VALUES('%s','%s','%s','%s',NULL,%d,NULL,%d)";
    public const int __drciGetSpatialReferenceSrsOfA = 39;
    /// <summary>
    /// Twelve values in the order of the column list: srid, description, authority name, authority
    /// SRID, seven numeric offset and unit values, and the spatial reference text.
    /// </summary>
    public const string rd__SH_SPATIAL_REF_SYS_INSERT_SQL = "INSERT INTO <#SDE#>.<#SPATIAL_REFERENCES#>(<#srid#>,<#description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#SRTEXT#>)VALUES(%d,'%s','%s',%d,%d,%d,%d,%d,%d,%d,%d,'%s')";
    public const int __drciInsertOfB              = 40;
    public const string rd_kShapeBindColumnsDef = "<#SE_ROW_ID#>,<#GEOMETRY#>";
    public const int __drciInsertOfC              = 41;
    public const string rd_kShapeBindColumnsDef_SQL = ":<#SE_ROW_ID#>,:<#GEOMETRY#>";
    public const int __drciInsertOfD              = 42;
    /// <summary>
    /// With rd_kShapeBindColumnsDef and rd_kShapeBindColumnsDef_SQL it yields "INSERT INTO t
    /// (&lt;#SE_ROW_ID#&gt;,&lt;#GEOMETRY#&gt;) VALUES (:&lt;#SE_ROW_ID#&gt;,:&lt;#GEOMETRY#&gt;)"
    /// before tokens are replaced.
    /// </summary>
    public const string rd__SH_INSERT_INTO_SQL = "INSERT INTO %s (%s) VALUES (%s)";
    public const int __drciNumberOfLayers         = 43;
    /// <summary>
    /// The last %s is a prefix for the constraint name. Table roads, column SE_ROW_ID and prefix
    /// roads give constraint roads_pk.
    /// </summary>
    public const string rd__SH_ALTER_COL_PK_EXP = "ALTER TABLE %s ADD CONSTRAINT PRIMARY KEY (%s) CONSTRAINT %s_pk";
    public const int __drciNumberOfFields         = 44;
    public const string rd__SH_DROP_COLUMN_SQL = "ALTER TABLE %s <#DROP COLUMN#> %s";
    public const int __drciInternalFieldIndex     = 45;
    /// <summary>
    /// Arguments are table, new column name, and maximum length.
    /// </summary>
    public const string rd__SH_ALTER_ADD_VAR_COL_SQL = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
    public const int __drciFieldSize              = 46;
    public const string rd__SH_ALTER_COL_VAR_EXP = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
    public const int __drciFieldFormat            = 47;
    public const string rd__SH_ALTER_ADD_DATE_COL_SQL = "ALTER TABLE %s ADD %s <#DATE#>";
    public const int __drciFieldDecimal           = 48;
    public const string rd__SH_ALTER_ADD_BOOL_COL_SQL = "ALTER TABLE %s ADD %s <#LOGICAL#>";
    public const int __drciFieldName              = 49;
    public const string rd__SH_ALTER_ADD_INT_COL_SQL = "ALTER TABLE %s ADD %s <#INTEGER#>";
    public const int __drciFieldAlias             = 50;
    public const string rd__SH_ALTER_ADD_INT64_COL_SQL = "ALTER TABLE %s ADD %s <#BIGINT#>";
    public const int __drciFieldTypeValues        = 51;
    public const string rd__SH_ALTER_ADD_REAL_COL_SQL = "ALTER TABLE %s ADD %s <#DOUBLE#>";
    public const int __drciSmartUnparseValues     = 52;
    public const string rd_kShapeWhereEqual = "%s=%d";
    public const int __drciSmartUnparseLike       = 53;
    /// <summary>
    /// The column name is given twice. Column SE_ROW_ID with 10 and 20 gives "(SE_ROW_ID&gt;=10)
    /// and (SE_ROW_ID&lt;=20)", with both ends inclusive.
    /// </summary>
    public const string rd_kShapeWhereBetween = "(%s>=%d) and (%s<=%d)";
    public const int __drciSmartParseError        = 54;
    /// <summary>
    /// Fills catalog, schema and table in that order. The leading spaces are part of the constant.
    /// </summary>
    public const string rd__SH_TABLE_WHERE_SUFFIX = "      <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";
    public const int __drciExternalAccessError    = 55;
    public const string rd__SH_MAX_NAME_LEN_KEY = "<#MAX_NAMELENGTH#>";
    public const int __drciMinSubset              = 56;
    public const string rd__SH_SCHEMA_DEPENDED_TABLE_NAME = "<#SDE#>.<#GEOMETRY_COLUMNS#>";
    public const int __drciMaxSubset              = 57;
    public const string rd__SH_SCHEMA_INDEPENDED_TABLE_NAME = "<#SDE#>.<#SPATIAL_REFERENCES#>";
    public const int __drciBoolField              = 58;
    /// <summary>
    /// Ends in AND so that it can sit in front of the schema test in the queries that start with
    /// WHERE %s.
    /// </summary>
    public const string rd__SH_WHERE_SUFFIX_SQL = "<#F_TABLE_CATALOG#>='%s' AND";
    public const int __drciIntField               = 59;
    public const string rd_kShapeVarGeoTypeKeyword = "<#GEOMETRY_TYPE#>";
    public const int __drciFloatField             = 60;
    public const string rd_kShapeVarGeoCol = "<#F_GEOMETRY_COLUMN#>";
    public const int __drciDateField              = 61;
    public const string rd_kShapeVarTableCat = "<#F_TABLE_CATALOG#>";
    public const int __drciTimeField              = 62;
    public const string rd_kShapeVarTableSchema = "<#F_TABLE_SCHEMA#>";
    public const int __drciDateTimeField          = 63;
    public const string rd_kShapeVarTableName = "<#F_TABLE_NAME#>";
    public const int __drciStringField            = 64;
    public const string rd_kShapeVarColname = "<#COLNAME#>";
    public const int __drciDefaultFieldValue      = 65;
    public const string rd_idarcSqlVarStorage_type = "<#STORAGE_TYPE#>";
    public const int __idarcSqlVarCoord_dim       = 66;
    public const string rd_idarcSqlVarCoord_dim = "<#COORD_DIMENSION#>";
    public const int __idarcSqlVarSrtext          = 67;
    public const string rd__SH_SRTEXT_VAR_STR = "<#SRTEXT#>";
    public const int __idarcSqlVarAuth_srid       = 68;
    public const string rd_kShapeVarAuthSRID = "<#AUTH_SRID#>";
    public const int __drciAuthorityID            = 69;
    public const string rd_kShapeVarSeRowId = "<#SE_ROW_ID#>";
    public const int __drciServerAuthorityCodeType = 70;
    public const string rd_kShapeVarGeometry = "<#GEOMETRY#>";
    public const int __drciInternalFormatGeometryMarkers = 71;
    /// <summary>
    /// Arguments are the WKT text and the SRID. The WKT goes inside single quotes.
    /// </summary>
    public const string rd_kShapeVarSt_geom_from_text = "<#ST_GeomFromText#>('%s',%d)";
    public const int __drciFormatMarkersGeometry  = 72;
    public const string rd_kShapeVarSelectColumnList = "<#SE_ROW_ID#>=#13#10<#GEOMETRY#>=#13#10";
    public const int __drciFormatMarkersCol       = 73;
    public const string rd_kShapeVarTableTableName = "<#GEO#>";
    public const int __drciFormatMarkersTable     = 74;
    public const string rd__SH_DEF_SRID = "<#SRID#>";
    public const int __drciFormatMarkersWhere     = 75;
    public const string rd___idarcSqlVarDefaultIndexType_BTREE = "<#BTREE#>";
    public const int __drciFormatMarkersDropColumn = 76;
    public const string rd___idarcSqlVarDefaultIndexType_RTREE = "<#RTREE#>";
    public const int __drciSTABLENAME             = 77;
    /// <summary>
    /// Arguments are index name, table and column. The unique variants below take the same three.
    /// </summary>
    public const string rd_kShapeSpatialIndexTable = "CREATE INDEX %s ON %s (%s)";
    public const int __drciSTABLEOWNER            = 78;
    public const string rd_kShapeUniqueIndexTable = "CREATE UNIQUE INDEX %s ON %s (%s)";
    public const int __drciFTABLENAME             = 79;
    public const string rd_kShapeUniqueIndexBtreeTable = "CREATE UNIQUE INDEX %s ON %s (%s) USING BTREE";
    public const int __drciFTABLEALIAS            = 80;
    /// <summary>
    /// Adds the ST_Geometry_ops operator class so the rtree index applies to the geometry column.
    /// </summary>
    public const string rd_kShapeSpatialIndexRtreeTable = "CREATE INDEX %s ON %s (%s ST_Geometry_ops) USING rtree";
    public const int __drciNameLength             = 81;
    public const string rd_kShapeSetStatisticsForTable = "UPDATE STATISTICS FOR TABLE %s";
    /// <summary>
    /// Shares the value 82 with the next constant, so one switch cannot have both as separate case
    /// labels.
    /// </summary>
    public const int __dpgsqlciLocaleEnPosix      = 82;
    public const int __drciMAX_CATALOG_LEN    = 82;
    public const int __drciMAX_SQL            = 2000;

    #region Constructor

      /// <summary>
      /// Has nothing to set up: every member is a const, so an instance holds no state.
      /// </summary>
      public ArcSdeInformixSql()
      {
      }

    #endregion
  }
} // end of namespace
