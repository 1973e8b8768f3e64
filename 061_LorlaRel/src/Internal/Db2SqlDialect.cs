/*
 * Holds the Db2 spatial SQL as text templates, each paired with an integer id from 0 to LastId.
 * The templates cannot run as written. They carry <#NAME#> markers for names and types, and
 * printf-style %s and %d slots for values, and both must be filled before a statement reaches the
 * server. Smaller templates such as FilterCatalog, FilterUid, InsertFields and InsertParams fill
 * slots in larger ones. The Field constants repeat the column aliases that queries such as
 * SelectMinX assign, so results can be read back under the same name.
 */
namespace Internal
{
/// <summary>
/// Db2 dialect.
/// </summary>
internal class Db2SqlDialect
    {
        public const int MaxPrecision = 9;
        public const int MaxSrsNameLength = 100;

        public const int MaxFieldLength = 100;
        public const int DefaultSrid = 0;

        /// <summary>
        /// The primary key spans all four LAYER_ columns, so one table may register several
        /// geometry columns, but each column only once. The foreign key on srid needs the
        /// &lt;#SPATIAL_REFERENCE#&gt; table to exist before this statement runs.
        /// </summary>
        public const string CreateGeometryColumns = "CREATE TABLE " +
            "<#DB2GSE#>.<#GEOMETRY_COLUMNS#>" +
            "(LAYER_CATALOG <#VARCHAR#>(32) NOT NULL," +
            "LAYER_SCHEMA <#VARCHAR#>(32) NOT NULL," +
            "LAYER_TABLE <#VARCHAR#>(128) NOT NULL," +
            "LAYER_COLUMN <#VARCHAR#>(128) NOT NULL," +
            "STORAGE_TYPE <#INTEGER#>," +
            "GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL," +
            "COORD_DIMENSION <#INTEGER#>," +
            "SRID <#INTEGER#> NOT NULL," +
            "PRIMARY KEY (LAYER_CATALOG, LAYER_SCHEMA," +
                "LAYER_TABLE, LAYER_COLUMN) " +
                "CONSTRAINT DB2GSE.geocol_pk," +
            "FOREIGN KEY(srid) REFERENCES " +
                "<#DB2GSE#>.<#SPATIAL_REFERENCE#>(srid) " +
            "CONSTRAINT DB2GSE.geocol_fk)";
        /// <summary>
        /// Ids run without gaps from 0 here to 93 at IdRunStats. Each id sits next to the template
        /// it names.
        /// </summary>
        public const int IdCreateGeometryColumns = 0;


        public const string CreateSpatialRefSys = "CREATE TABLE <#DB2GSE#>." +
            "<#SPATIAL_REF_SYS#>(SRID <#INTEGER#> NOT NULL," +
            "description <#VARCHAR#>(64),AUTH_NAME <#VARCHAR#>(255)," +
            "AUTH_SRID <#INTEGER#>,falsex <#FLOAT#> NOT NULL," +
            "falsey <#FLOAT#> NOT NULL,xyunits <#FLOAT#> NOT NULL," +
            "falsez <#FLOAT#> NOT NULL,zunits <#FLOAT#> NOT NULL," +
            "falsem <#FLOAT#> NOT NULL,munits <#FLOAT#> NOT NULL," +
            "SRTEXT <#VARCHAR#>(2048),PRIMARY KEY (srid) " +
                "CONSTRAINT DB2GSE.sp_ref_pk)";
        public const int IdCreateSpatialRefSys = 1;

        /// <summary>
        /// The single %s is the table name. The two columns it creates are the ones InsertFields,
        /// InsertParams and UpdateParams list, in the same order.
        /// </summary>
        public const string CreateTable = "CREATE TABLE %s (" +
                "<#SE_ROW_ID#> <#INTEGER#> <#NOT NULL#>," +
                "GEOMETRY <#DB2GSE#>.<#ST_GEOMETRY#>)";
        public const int IdCreateTable = 2;

        public const string DropTable = "DROP TABLE <#IF_EXISTS#> %s";
        public const int IdDropTable = 3;

        /// <summary>
        /// The first %s has no AND after it, so it takes either FilterCatalog, which ends in its
        /// own AND, or nothing. The last condition joins each geometry column row to its spatial
        /// reference row by SRID.
        /// </summary>
        public const string SelectLayerInfo = "SELECT * FROM <#DB2GSE#>." +
            "<#GEOMETRY_COLUMNS#> <#GC#>, <#DB2GSE#>." +
            "<#SPATIAL_REF_SYS#> <#SR#> WHERE %s <#LAYER_SCHEMA#>='%s'" +
                " AND <#LAYER_TABLE#>='%s'" +
                " AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>";
        public const int IdSelectLayerInfo = 4;

        public const string SelectLayers = "SELECT <#LAYER_TABLE#>, <#GEOMETRY_TYPE#>" +
            " FROM <#DB2GSE#>.<#GEOMETRY_COLUMNS#>";
        public const int IdSelectLayers = 5;

        /// <summary>
        /// sysibm.sysdummy1 has exactly one row, so this returns one row. The aliases match
        /// FieldLayerCatalog and FieldLayerSchema, so the result reads like a geometry column row.
        /// </summary>
        public const string SelectCurrentSchema = "SELECT CURRENT SERVER <#LAYER_CATALOG#>," +
            " CURRENT_SCHEMA <#LAYER_SCHEMA#> FROM sysibm.sysdummy1";
        public const int IdSelectCurrentSchema = 6;


        public const string SelectCoordRefSys = "SELECT * FROM <#DB2GSE#>." +
            "<#COORD_REF_SYS#> WHERE <#AUTH_SRID#>=%d";
        public const int IdSelectCoordRefSys = 7;

        /// <summary>
        /// Rows with an SRID of 2000000000 or more are left out, so the maximum comes only from the
        /// range below that bound. On an empty table, or one with no row under the bound, MAX gives
        /// NULL rather than a number.
        /// </summary>
        public const string SelectMaxSrid = "SELECT <#MAX#>(<#SRID#>) <#AS#>" +
            " <#SRID#> FROM <#DB2GSE#>.<#SPATIAL_REF_SYS#>" +
            " WHERE <#SRID#><2000000000";
        public const int IdSelectMaxSrid = 8;

        /// <summary>
        /// %s is the table. The result column carries the alias that FieldMaxRowId names. On an
        /// empty table MAX returns NULL, so the reader must handle that before using the value.
        /// </summary>
        public const string SelectMaxRowId = "SELECT <#MAX#>" +
            "(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> FROM %s";
        public const int IdSelectMaxRowId = 9;

        public const string FieldMaxRowId = "<#MAX_SE_ROW_ID#>";
        public const int IdFieldMaxRowId = 10;

        /// <summary>
        /// The first %s is the geometry column and the second is the table. SelectMinX, SelectMinY,
        /// SelectMaxX and SelectMaxY together give the bounding box of a layer. Each alias here
        /// matches its Field constant, so changing one means changing both.
        /// </summary>
        public const string SelectMinX = "SELECT <#MIN#>" +
            "(<#DB2GSE#>.<#ST_MINX#>(%s)) " +
                "<#MIN_XMIN#> FROM %s";
        public const int IdSelectMinX = 11;

        public const string FieldMinX = "<#MIN_XMIN#>";
        public const int IdFieldMinX = 12;

        public const string SelectMinY = "SELECT <#MIN#>" +
            "(<#DB2GSE#>.<#ST_MINY#>(%s)) " +
                "<#MIN_YMIN#> FROM %s";
        public const int IdSelectMinY = 13;

        public const string FieldMinY = "<#MIN_YMIN#>";
        public const int IdFieldMinY = 14;

        public const string SelectMaxX = "SELECT <#MAX#>" +
            "(<#DB2GSE#>.<#ST_MAXX#>(%s)) " +
                "<#MAX_XMAX#> FROM %s";
        public const int IdSelectMaxX = 15;

        public const string FieldMaxX = "<#MAX_XMAX#>";
        public const int IdFieldMaxX = 16;

        public const string SelectMaxY = "SELECT <#MAX#>" +
            "(<#DB2GSE#>.<#ST_MAXY#>(%s)) " +
                "<#MAX_YMAX#> FROM %s";
        public const int IdSelectMaxY = 17;

        public const string FieldMaxY = "<#MAX_YMAX#>";
        public const int IdFieldMaxY = 18;

        /// <summary>
        /// Passing FilterUid or FilterUidRange as the condition of SelectWhere selects rows by id.
        /// </summary>
        public const string SelectAll = "SELECT * FROM %s";
        public const int IdSelectAll = 19;

        public const string SelectWhere = "SELECT * FROM %s WHERE %s";
        public const int IdSelectWhere = 20;

        /// <summary>
        /// The table gets the alias from GeoAlias, and the id column named by the second %s is
        /// qualified by that alias. %d is the id value.
        /// </summary>
        public const string SelectByGeoId = "SELECT * FROM %s <#GEO#> WHERE " +
            "(<#GEO#>.%s=%d)";
        public const int IdSelectByGeoId = 21;


        /// <summary>
        /// Slots in order: a prefix placed directly before the shape call with no separator, so it
        /// must end with its own comma or be empty; the geometry column; text after the shape; the
        /// table; the geometry column again; four coordinates; the SRID; and a filter. The query
        /// box is the envelope of a line between two corners. For example, 0 0 and 10 5 give the
        /// rectangle 0..10 by 0..5.
        /// </summary>
        public const string SelectExtentFilter = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s," +
            "<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText(" +
            "'LINESTRING(%s %s,%s %s)', %d)))=1" +
            " AND %s ORDER BY SE_ROW_ID";
        public const int IdSelectExtentFilter = 22;


        public const string SelectExtent = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s," +
            "<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText(" +
            "'LINESTRING(%s %s,%s %s)', %d)))=1" +
            " ORDER BY SE_ROW_ID";
        public const int IdSelectExtent = 23;


        /// <summary>
        /// This extends SelectExtentFilter with a caller's SQL clause. The parentheses keep an OR
        /// inside that clause from escaping the earlier AND conditions.
        /// </summary>
        public const string SelectExtentFilterSql = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s," +
            "<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText(" +
            "'LINESTRING(%s %s,%s %s)', %d)))=1" +
            " AND %s AND (%s) ORDER BY SE_ROW_ID";
        public const int IdSelectExtentFilterSql = 24;


        public const string SelectExtentSql = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s," +
            "<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText(" +
            "'LINESTRING(%s %s,%s %s)', %d)))=1" +
            " AND (%s) ORDER BY SE_ROW_ID";
        public const int IdSelectExtentSql = 25;

/// <summary>
/// These are the same column layout as the extent queries, without the envelope test. Rows still
/// come back ordered by row id.
/// </summary>
public const string SelectShapeFilter = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
        "%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
        public const int IdSelectShapeFilter = 26;

public const string SelectShape = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
        "%s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>";
public const int IdSelectShape = 27;

public const string SelectShapeFilterSql = "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#SE_ROW_ID#>";
public const int IdSelectShapeFilterSql = 28;

public const string SelectShapeSql =
    "SELECT <#SE_ROW_ID#>," +
            "%s<#DB2GSE#>.ST_AsShape(%s) " +
            "%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
public const int IdSelectShapeSql = 29;


        /// <summary>
        /// Slots are table, id column and an integer id, so at most the rows with that exact id are
        /// deleted.
        /// </summary>
        public const string DeleteShape = "DELETE FROM %s WHERE %s=%d";
        public const int IdDeleteShape = 30;

        public const string DeleteGeometryColumn = "DELETE FROM <#DB2GSE#>" +
            "." +
            "<#GSE_GEOMETRY_COLUMNS#>" +
            " WHERE " +
            "<#TABLE_SCHEMA#>='%s' AND" +
                " <#TABLE_NAME#>='%s'";
        public const int IdDeleteGeometryColumn = 31;

        /// <summary>
        /// As in SelectLayerInfo, the %s after WHERE takes FilterCatalog or nothing. The new
        /// geometry type is written as a bare integer through %d.
        /// </summary>
        public const string UpdateGeometryType = "UPDATE <#DB2GSE#>" +
            "." +
            "<#GEOMETRY_COLUMNS#>" +
            " SET <#GEOMETRY_TYPE#>=%d WHERE " +
            "%s " +
            "<#LAYER_SCHEMA#>='%s' AND <#LAYER_TABLE#>='%s'";
        public const int IdUpdateGeometryType = 32;


        /// <summary>
        /// Parameter names start with a colon. The statement text has to be bound with values of
        /// the same names before it runs.
        /// </summary>
        public const string UpdateParams = "<#SE_ROW_ID#>=" +
            ":<#SE_ROW_ID#>,<#GEOMETRY#>=<#:GEOMETRY#>";
        public const int IdUpdateParams = 33;

public const string UpdateValue = "UPDATE %s SET %s WHERE %s=%s";
public const int IdUpdateValue = 34;

/// <summary>
/// Unlike UpdateValue, the key comparison here is a named parameter whose name is the last %s. A
/// row id column named ID becomes ID=:ID.
/// </summary>
public const string UpdateParam = "UPDATE %s SET %s WHERE %s=:%s";
public const int IdUpdateParam = 35;

        /// <summary>
        /// The last value is CURRENT_TIMESTAMP, so the server sets the register time rather than
        /// the caller.
        /// </summary>
        public const string InsertGeometryColumn = "INSERT INTO " +
            "<#DB2GSE#>" +
            "." +
            "<#GSE_GEOMETRY_COLUMNS#>" +
            "(<#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#COLUMN_NAME#>," +
            "<#SRS_NAME#>,<#COLUMN_REGISTER_TIME#>) VALUES('%s','%s','%s'," +
            "'%s',CURRENT_TIMESTAMP)";
        public const int IdInsertGeometryColumn = 36;

        /// <summary>
        /// There are twelve columns and twelve values. The eight numbers go into unquoted %s slots,
        /// so they must be formatted with a period as the decimal mark; a comma would split one
        /// value into two.
        /// </summary>
        public const string InsertSpatialRefSys = "INSERT INTO " +
            "<#DB2GSE#>" +
            "." +
            "<#GSE_SPATIAL_REFERENCE_SYSTEMS#>" +
            "(<#SRS_NAME#>,<#SRS_ID#>,<#X_OFFSET#>,<#X_SCALE#>,<#Y_OFFSET#>," +
            "<#Z_OFFSET#>,<#Z_SCALE#>,<#M_OFFSET#>,<#M_SCALE#>,<#COORDSYS_NAME#>" +
            ",<#DESCRIPTION#>,<#DEFINITION#>)" +
            "VALUES('%s',%s,%s,%s,%s,%s,%s,%s,%s,'%s','%s','%s')";
        public const int IdInsertSpatialRefSys = 37;


        /// <summary>
        /// Both columns are set together from one subselect. The first %d picks the coordinate
        /// system and the second picks the SRS row. The subselect must yield at most one row.
        /// </summary>
        public const string UpdateSpatialRefSysDefinition = "UPDATE <#DB2GSE#>" +
            "." +
            "<#GSE_SPATIAL_REFERENCE_SYSTEMS#> SET " +
            "(COORDSYS_NAME,DEFINITION)=" +
            "(SELECT COORDSYS_NAME,DEFINITION FROM " +
            "<#DB2GSE#>" +
            "." +
            "<#GSE_COORDINATE_SYSTEMS#>" +
            " WHERE " +
            "ORGANIZATION_COORDSYS_ID=%d)WHERE SRS_ID=%d";
        public const int IdUpdateSpatialRefSysDefinition = 38;

/// <summary>
/// BEGIN ATOMIC declares MSGCODE and MSGTEXT to receive the output arguments of the procedure, so
/// the call runs as one statement. After the quoted name and %d there are eight unquoted number
/// slots, a quoted name, and the layer name used in the description.
/// </summary>
public const string CreateSrs = "BEGIN ATOMIC DECLARE MSGCODE INTEGER;" +
            "DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_create_srs('%s',%d,%s,%s" +
            ",%s,%s,%s,%s,%s,%s,'%s','SRS for layer: %s',MSGCODE,MSGTEXT);END";
public const int IdCreateSrs = 39;

/// <summary>
/// This takes the same arguments as CreateSrs but has twelve unquoted number slots instead of
/// eight, so the argument count given to the template must change with it.
/// </summary>
public const string CreateSrsExtended = "BEGIN ATOMIC DECLARE MSGCODE INTEGER;" +
            "DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_create_srs('%s',%d,%s,%s,%s," +
            "%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s','SRS for layer: %s',MSGCODE,MSGTEXT);END";
public const int IdCreateSrsExtended = 40;

public const string DropSrs =
    "BEGIN ATOMIC DECLARE MSGCODE INTEGER;" +
            "DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_drop_srs('%s',MSGCODE,MSGTEXT);END";
public const int IdDropSrs = 41;

        public const string RegisterSpatialColumn = "BEGIN ATOMIC DECLARE MSGCODE INTEGER;" +
            "DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_register_spatial_column('%s'" +
            ",'%s','%s','%s',MSGCODE,MSGTEXT);END";
        public const int IdRegisterSpatialColumn = 42;

        /// <summary>
        /// The first slot is not wrapped in quotes, so whatever fills it must bring its own quotes
        /// or be an SQL keyword.
        /// </summary>
        public const string UnregisterSpatialColumn = "BEGIN ATOMIC DECLARE MSGCODE INTEGER;" +
            "DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_unregister_spatial_column(%s" +
            ",'%s','%s',MSGCODE,MSGTEXT);END";
        public const int IdUnregisterSpatialColumn = 43;


public const string InsertFields = "<#SE_ROW_ID#>,<#GEOMETRY#>";
public const int IdInsertFields = 44;

public const string InsertParams = ":<#SE_ROW_ID#>,:<#GEOMETRY#>";
public const int IdInsertParams = 45;

/// <summary>
/// The slots are table, column list and value list. InsertFields and InsertParams fit the last two
/// for the layout that CreateTable builds.
/// </summary>
public const string InsertRow = "INSERT INTO %s (%s) VALUES (%s)";
public const int IdInsertRow = 46;

        public const string AddPrimaryKey = "ALTER TABLE %s ADD PRIMARY KEY (%s)";
        public const int IdAddPrimaryKey = 47;

        public const string DropColumn = "ALTER TABLE %s <#DROP COLUMN#> %s";
        public const int IdDropColumn = 48;

        public const string AddStringColumn = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
        public const int IdAddStringColumn = 49;

        /// <summary>
        /// The %d length is written straight into the VARCHAR type.
        /// </summary>
        public const string AlterStringColumn = "ALTER TABLE %s <#ALTER#> %s" +
            " <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int IdAlterStringColumn = 50;


        public const string AddDateColumn = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int IdAddDateColumn = 51;

        public const string AddBooleanColumn = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int IdAddBooleanColumn = 52;

        public const string AddIntegerColumn = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int IdAddIntegerColumn = 53;

        public const string AddBigIntColumn = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int IdAddBigIntColumn = 54;

        public const string AddFloatColumn = "ALTER TABLE %s ADD %s <#DOUBLE#>";


        public const int IdAddFloatColumn = 55;
        /// <summary>
        /// This selects the ST_WellKnownBinary transform group for the session, so ST_Geometry
        /// values move between client and server as well-known binary.
        /// </summary>
        public const string SetTransformGroup =
            "SET CURRENT DEFAULT TRANSFORM GROUP = ST_WellKnownBinary";


        public const int IdSetTransformGroup = 56;
        public const string FilterUid = "%s=%d";


        public const int IdFilterUid = 57;
        /// <summary>
        /// The same column name fills both %s slots and both ends are inclusive. For example, id,
        /// 10, id, 20 keeps ids 10 through 20, which is eleven values.
        /// </summary>
        public const string FilterUidRange = "(%s>=%d) and (%s<=%d)";


        public const int IdFilterUidRange = 58;
        /// <summary>
        /// Unlike FilterCatalog, this always names catalog, schema and table. It fits WHERE slots
        /// that expect a complete condition.
        /// </summary>
        public const string FilterLayer = "      <#LAYER_CATALOG#>='%s'  " +
            "AND <#LAYER_SCHEMA#>='%s'  AND " +
            "<#LAYER_TABLE#>='%s'";


        public const int IdFilterLayer = 59;
        public const string MaxNameLength = "<#MAX_NAMELENGTH#>";


        public const int IdMaxNameLength = 60;
        public const string GeometryColumnsTable = "<#DB2GSE#>." +
            "<#GEOMETRY_COLUMNS#>";


        public const int IdGeometryColumnsTable = 61;
        public const string SpatialRefSysTable = "<#DB2GSE#>." +
            "<#SPATIAL_REF_SYS#>";


        public const int IdSpatialRefSysTable = 62;
        /// <summary>
        /// The trailing AND lets this sit in front of the schema condition in SelectLayerInfo and
        /// UpdateGeometryType.
        /// </summary>
        public const string FilterCatalog = "<#LAYER_CATALOG#>" +
            "='%s' AND";


        public const int IdFilterCatalog = 63;
        public const string FieldGeometryType = "<#GEOMETRY_TYPE#>";


        public const int IdFieldGeometryType = 64;
        public const string FieldLayerColumn = "<#LAYER_COLUMN#>";


        public const int IdFieldLayerColumn = 65;
        public const string FieldLayerCatalog = "<#LAYER_CATALOG#>";


        public const int IdFieldLayerCatalog = 66;
        public const string FieldLayerSchema = "<#LAYER_SCHEMA#>";


        public const int IdFieldLayerSchema = 67;
        public const string FieldLayerTable = "<#LAYER_TABLE#>";


        public const int IdFieldLayerTable = 68;
        public const string FieldStorageType = "<#STORAGE_TYPE#>";


        public const int IdFieldStorageType = 69;
        public const string FieldCoordDimension = "<#COORD_DIMENSION#>";


        public const int IdFieldCoordDimension = 70;
        public const string FieldSrText = "<#SRTEXT#>";


        public const int IdFieldSrText = 71;
        public const string FieldAuthSrid = "<#AUTH_SRID#>";


        public const int IdFieldAuthSrid = 72;
        public const string FieldRowId = "<#SE_ROW_ID#>";


        public const int IdFieldRowId = 73;
        public const string FieldGeometry = "<#GEOMETRY#>";


        public const int IdFieldGeometry = 74;
        /// <summary>
        /// x'%s' is a hex literal, so %s must hold the WKB bytes as two hex digits each. A 21-byte
        /// point becomes 42 characters. %d is the SRID.
        /// </summary>
        public const string GeometryFromWkb = "<#DB2GSE#>." +
            "<#ST_ToGeom#>(<#DB2GSE#>.ST_Geometry(BLOB(x'%s'),%d))";


        public const int IdGeometryFromWkb = 75;
        /// <summary>
        /// This is the WKB-to-geometry conversion as a one-row query over sysibm.sysdummy1. The
        /// last %s names the result column.
        /// </summary>
        public const string SelectGeometryFromWkb = "SELECT <#DB2GSE#>." +
            "<#ST_GeomFromWKB#>" +
            "(BLOB(x'%s'),%d) %s FROM sysibm.sysdummy1";


        public const int IdSelectGeometryFromWkb = 76;
        public const string ParamsList = "<#SE_ROW_ID#>=" +
            "\n\r<#GEOMETRY#>=" +
            "\n\r";


        public const int IdParamsList = 77;
        public const string GeoAlias = "<#GEO#>";


        public const int IdGeoAlias = 78;
        public const string FieldSrid = "<#SRID#>";


        public const int IdFieldSrid = 79;
        public const string FieldCsId = "<#CSID#>";


        public const int IdFieldCsId = 80;
        public const string FieldSrName = "<#SR_NAME#>";


        public const int IdFieldSrName = 81;
        public const string FieldCsName = "<#CS_NAME#>";


        public const int IdFieldCsName = 82;
        public const string FieldFalseX = "<#FALSEX#>";


        public const int IdFieldFalseX = 83;
        public const string FieldFalseY = "<#FALSEY#>";


        public const int IdFieldFalseY = 84;
        public const string FieldFalseZ = "<#FALSEZ#>";


        public const int IdFieldFalseZ = 85;
        public const string FieldFalseM = "<#FALSEM#>";


        public const int IdFieldFalseM = 86;
        public const string FieldXyUnits = "<#XYUNITS#>";


        public const int IdFieldXyUnits = 87;
        public const string FieldZUnits = "<#ZUNITS#>";


        public const int IdFieldZUnits = 88;
        public const string FieldMUnits = "<#MUNITS#>";


        public const int IdFieldMUnits = 89;
        public const string CreateIndex = "CREATE INDEX %s" +
            " ON %s (%s)";


        public const int IdCreateIndex = 90;
        public const string CreateUniqueIndex = "CREATE UNIQUE INDEX %s" +
            " ON %s (%s)";


        public const int IdCreateUniqueIndex = 91;
        /// <summary>
        /// The three slots after SPATIAL_INDEX are the three grid sizes of a Db2 spatial index.
        /// </summary>
        public const string CreateSpatialIndex = "CREATE INDEX %s" +
            " ON %s (%s) EXTEND USING " +
            "<#DB2GSE#>.SPATIAL_INDEX (%s,%s,%s)";


        public const int IdCreateSpatialIndex = 92;
        /// <summary>
        /// This refreshes the statistics the Db2 optimizer uses for the named table, which is
        /// useful after bulk loads or new indexes.
        /// </summary>
        public const string RunStats = "RUNSTATS ON TABLE %s";

        public const int MaxValueLength = 1000;
        public const int IdRunStats = 93;
/// <summary>
/// This equals the highest id, so a table sized LastId + 1 holds all 94 templates. A new template
/// needs the next id and a matching raise of this value.
/// </summary>
public const int LastId = 93;

/// <summary>
/// Every template is const and is read through the type name. Constructing an instance only runs
/// the two static calls below, in that order.
/// </summary>
public Db2SqlDialect()
{
avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
mbd.rbKt();
}
}
}
