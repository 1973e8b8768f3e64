namespace Internal
{
  /// <summary>
  ///   Sqlite constants (internal use only)
  /// </summary>
  internal class SqlGpkgConstants
  {
    /// <summary>
    ///   Type of application : sqlite.
    /// </summary>
    public const int     SQLITE_APP_TYPE        =  9            ;

    /// <summary>
    ///   Internal key size.
    /// </summary>
    public const int     MAX_KEY_SIZE        =  100          ;

    /// <summary>
    ///   Internal field size.
    /// </summary>
    public const int     MAX_FIELD_SIZE        =  500          ;

    /// <summary>
    ///   ADO constant.
    /// </summary>
    public const int     ADO_DEFAULT        =  0            ;

    /// <summary>
    ///   SQL GeometryColumns create.
    /// </summary>
    public const string  SQL_CREATE_GEOMETRY_COLUMNS =
      "CREATE TABLE <#GEOMETRY_COLUMNS#>" +
      "( F_TABLE_CATALOG <#VARCHAR#>(255)," +
      "F_TABLE_SCHEMA <#VARCHAR#>(255)," +
      "F_TABLE_NAME <#VARCHAR#>(255)," +
      "F_GEOMETRY_COLUMN <#VARCHAR#>(255)," +
      "G_TABLE_CATALOG <#VARCHAR#>(255)," +
      "G_TABLE_SCHEMA <#VARCHAR#>(255),"+
      "G_TABLE_NAME <#VARCHAR#>(255)," +
      "STORAGE_TYPE <#INTEGER#>,"+
      "GEOMETRY_TYPE <#INTEGER#>," +
      "COORD_DIMENSION <#INTEGER#>," +
      "MAX_PPR <#INTEGER#>," +
      "SRID <#INTEGER#> )";

    /// <summary>
    ///   SQL SpatialReferenceSystems create.
    /// </summary>
    public const int     ID_CREATE_SRS        = 0             ;

    /// <summary>
    ///   SQL SpatialReferenceSystems create.
    /// </summary>
    public const string  SQL_CREATE_SRS =
      "CREATE TABLE %s" +
      "( SRID <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
      "AUTH_NAME <#VARCHAR#>(255),"+
      "AUTH_SRID <#INTEGER#>," +
      "SRTEXT <#VARCHAR(2048)#>)";

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const int     ID_CREATE_WKB_TABLE        = 1             ;

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const string  SQL_CREATE_WKB_TABLE =
      "CREATE TABLE %s (" +
      " <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>," +
      "<#XMIN#> <#DOUBLE#>,"+
      " <#YMIN#> <#DOUBLE#>," +
      "<#XMAX#> <#DOUBLE#>,"+
      " <#YMAX#> <#DOUBLE#>," +
      "<#WKB_GEOMETRY#> <#BLOB#> " +
      ")";

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const int     ID_CREATE_WKT_TABLE        = 2             ;

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const string  SQL_CREATE_WKT_TABLE =
      "CREATE TABLE %s (" +
      " <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>," +
      "<#XMIN#> <#DOUBLE#>,"+
      " <#YMIN#> <#DOUBLE#>," +
      "<#XMAX#> <#DOUBLE#>,"+
      " <#YMAX#> <#DOUBLE#>," +
      "<#WKT_GEOMETRY#> <#CLOB#> " +
      ")";

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const int     ID_CREATE_NRM_TABLE        = 3             ;

    /// <summary>
    ///   SQL StorageType create constraints.
    /// </summary>
    public const string  SQL_CREATE_NRM_TABLE =
      "CREATE TABLE %s (" +
         " <#GID#> <#INTEGER#>," +
         " ESEQ <#INTEGER#>," +
         "ETYPE <#INTEGER#>," +
         "SEQ <#INTEGER#>," +
         "X1 <#DOUBLE#>, Y1 <#DOUBLE#>," +
         "X2 <#DOUBLE#>, Y2 <#DOUBLE#>," +
         "X3 <#DOUBLE#>, Y3 <#DOUBLE#>," +
         "X4 <#DOUBLE#>, Y4 <#DOUBLE#>," +
         "X5 <#DOUBLE#>, Y5 <#DOUBLE#>," +
         "X6 <#DOUBLE#>, Y6 <#DOUBLE#>," +
         "X7 <#DOUBLE#>, Y7 <#DOUBLE#>," +
         "X8 <#DOUBLE#>, Y8 <#DOUBLE#>," +
         "X9 <#DOUBLE#>, Y9 <#DOUBLE#>," +
         "X10 <#DOUBLE#>, Y10 <#DOUBLE#>," +
         "X11 <#DOUBLE#>, Y11 <#DOUBLE#>," +
         "X12 <#DOUBLE#>, Y12 <#DOUBLE#>," +
         "X13 <#DOUBLE#>, Y13 <#DOUBLE#>," +
         "X14 <#DOUBLE#>, Y14 <#DOUBLE#>," +
         "X15 <#DOUBLE#>, Y15 <#DOUBLE#>," +
         "X16 <#DOUBLE#>, Y16 <#DOUBLE#>"+
      " )";

    /// <summary>
    ///   Table create.
    /// </summary>
    public const int     ID_CREATE_TABLE        = 4             ;

    /// <summary>
    ///   Table create.
    /// </summary>
    public const string  SQL_CREATE_TABLE =
      "CREATE TABLE %s ( " +
        "<#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#> " +
      ")";

    /// <summary>
    ///   SQL DropTable.
    /// </summary>
    public const int     ID_DROP_TABLE        = 5             ;

    /// <summary>
    ///   SQL DropTable.
    /// </summary>
    public const string  SQL_DROP_TABLE =
      "DROP TABLE <#IF_EXISTS#> %s" ;

    /// <summary>
    ///   SQL SELECT * FROM spar.
    /// </summary>
    public const int     ID_SELECT_METADATA        = 6             ;

    /// <summary>
    ///   SQL SELECT * FROM spar.
    /// </summary>
    public const string  SQL_SELECT_METADATA =
      "SELECT * " +
      "FROM <#GEOMETRY_COLUMNS#> <#GC#>, %s <#SRS#> "+
      "WHERE %s " +
      " AND <#GC#>.<#SRID#>=<#SRS#>.<#SRID#>";

    /// <summary>
    ///   SQL SELECT table names and geometry types FROM GeometryColumns.
    /// </summary>
    public const int     ID_SELECT_TABLE_TYPES        = 7 ;

    /// <summary>
    ///   SQL SELECT table names and geometry types FROM GeometryColumns.
    /// </summary>
    public const string  SQL_SELECT_TABLE_TYPES =
      "SELECT <#G_TABLE_NAME#>, <#GEOMETRY_TYPE#> "+
      "FROM <#GEOMETRY_COLUMNS#> " ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const int     ID_G_TABLE_CATALOG        = 8 ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const string  G_TABLE_CATALOG = "<#G_TABLE_CATALOG#>" ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const int     ID_G_TABLE_SCHEMA        = 9 ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const string  G_TABLE_SCHEMA = "<#G_TABLE_SCHEMA#>" ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const int     ID_G_TABLE_NAME        = 10 ;

    /// <summary>
    ///   SQL Field name.
    /// </summary>
    public const string  G_TABLE_NAME = "<#G_TABLE_NAME#>" ;

    /// <summary>
    ///   Find last UID.
    /// </summary>
    public const int     ID_SELECT_MAX_UID        = 11 ;

    /// <summary>
    ///   Find last UID.
    /// </summary>
    public const string  SQL_SELECT_MAX_UID =
      "SELECT <#MAX#>(<#GID#>) <#AS#> <#MAX_GID#> " +
      "FROM %s" ;

    /// <summary>
    ///   Find last UID.
    /// </summary>
    public const int     ID_MAX_UID        = 12 ;

    /// <summary>
    ///   Find last UID.
    /// </summary>
    public const string  MAX_UID = "<#MAX_GID#>" ;

    /// <summary>
    ///   Find extent.
    /// </summary>
    public const int     ID_SELECT_EXTENT        = 13 ;

    /// <summary>
    ///   Find extent.
    /// </summary>
    public const string  SQL_SELECT_EXTENT =
      "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#MIN_XMIN#>,  " +
      "     <#MIN#>(<#YMIN#>) <#AS#> <#MIN_YMIN#>,  " +
      "     <#MAX#>(<#XMAX#>) <#AS#> <#MAX_XMAX#>,  " +
      "     <#MAX#>(<#YMAX#>) <#AS#> <#MAX_YMAX#> " +
      "FROM %s " +
      "WHERE <#XMAX#> >= <#XMIN#> " +
      "AND <#YMAX#> >= <#YMIN#>" ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const int     ID_MIN_XMIN        = 14 ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const string  MIN_XMIN = "<#MIN_XMIN#>" ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const int     ID_MIN_YMIN        = 15 ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const string  MIN_YMIN = "<#MIN_YMIN#>" ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const int     ID_MAX_XMAX        = 16 ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const string  MAX_XMAX = "<#MAX_XMAX#>" ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const int     ID_MAX_YMAX        = 17 ;

    /// <summary>
    ///    Find extent.
    /// </summary>
    public const string  MAX_YMAX = "<#MAX_YMAX#>" ;

    /// <summary>
    ///    SQL SELECT * FROM spar.
    /// </summary>
    public const int     ID_SELECT_TABLE        = 18 ;

    /// <summary>
    ///    SQL SELECT * FROM spar.
    /// </summary>
    public const string  SQL_SELECT_TABLE =
      "SELECT * FROM %s" ;

    /// <summary>
    ///    SQL SELECT * FROM spar WHERE.
    /// </summary>
    public const int     ID_SELECT_TABLE_WHERE        = 19;

    /// <summary>
    ///    SQL SELECT * FROM spar WHERE.
    /// </summary>
    public const string  SQL_SELECT_TABLE_WHERE =
      "SELECT * FROM %s WHERE %s";

    /// <summary>
    ///    SQL SELECT * FROM spar WHERE GID.
    /// </summary>
    public const int     ID_SELECT_JOIN_UID        = 20;

    /// <summary>
    ///    SQL SELECT * FROM spar WHERE GID.
    /// </summary>
    public const string  SQL_SELECT_JOIN_UID =
      "SELECT * " +
      "FROM %s <#FEA#>, %s <#GEO#> " +
      "WHERE (<#GEO#>.%s=%d) " +
      "AND (<#GEO#>.%s=<#FEA#>.%s)";

    /// <summary>
    ///   SQL SELECT * WHERE GEOMETRY.
    /// </summary>
    public const int     ID_SELECT_JOIN_EXTENT        = 21 ;

    /// <summary>
    ///   SQL SELECT * WHERE GEOMETRY.
    /// </summary>
    public const string SQL_SELECT_JOIN_EXTENT =
      "SELECT * " +
      "FROM %s <#FEA#>, %s <#GEO#> " +
      "WHERE " +
      " <#XMAX#>>%s AND <#XMIN#><%s " +
      "AND  <#YMAX#>>%s AND <#YMIN#><%s %s " +
      "AND (<#GEO#>.%s=<#FEA#>.%s) " +
      "%s" ;

    /// <summary>
    ///   SQL SELECT * WHERE GEOMETRY.
    /// </summary>
    public const int     ID_SELECT_JOIN_EXTENT_WHERE = 22 ;

    /// <summary>
    ///   SQL SELECT * WHERE GEOMETRY.
    /// </summary>
    public const string  SQL_SELECT_JOIN_EXTENT_WHERE =
    "SELECT * " +
    "FROM %s <#FEA#>, %s <#GEO#> " +
    "WHERE (%s) " +
      "AND <#XMAX#>>%s AND <#XMIN#><%s " +
    "AND     <#YMAX#>>%s AND <#YMIN#><%s %s " +
    "AND (<#GEO#>.%s=<#FEA#>.%s) " +
    "%s" ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const int     ID_SELECT_JOIN = 23 ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const string  SQL_SELECT_JOIN =
    "SELECT * " +
    "FROM %s <#FEA#>, %s <#GEO#> " +
    "WHERE %s   " +
      "(<#GEO#>.%s=<#FEA#>.%s) " +
    "%s" ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const int     ID_SELECT_JOIN_WHERE = 24 ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const string SQL_SELECT_JOIN_WHERE =
    "SELECT * " +
    "FROM %s <#FEA#>, %s <#GEO#> " +
    "WHERE (%s) AND %s   " +
      "(<#GEO#>.%s=<#FEA#>.%s) " +
    "%s" ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const int     ID_SELECT_JOIN_ORDERED = 25 ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const string  SQL_SELECT_JOIN_ORDERED =
    "SELECT * " +
    "FROM %s <#FEA#>, %s <#GEO#> " +
    "WHERE %s   " +
      "(<#GEO#>.%s=<#FEA#>.%s) " +
    "ORDER BY <#GEO#>.%s, "+
    "<#GEO#>.ESEQ, " +
    "<#GEO#>.SEQ" ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const int     ID_SELECT_JOIN_WHERE_ORDERED = 26 ;

    /// <summary>
    ///   SQL SELECT * WHERE WHERE AND ORDER BY.
    /// </summary>
    public const string SQL_SELECT_JOIN_WHERE_ORDERED =
    "SELECT * " +
    "FROM %s <#FEA#>, %s <#GEO#> " +
    "WHERE (%s) AND %s   " +
      "(<#GEO#>.%s=<#FEA#>.%s) " +
    "ORDER BY <#GEO#>.%s, "+
    "<#GEO#>.ESEQ, " +
    "<#GEO#>.SEQ" ;

    /// <summary>
    /// SQL MetadataTable: find last bad SRID.
    /// </summary>
    public const int     ID_SELECT_MAX_SRID = 27;

    /// <summary>
    /// SQL MetadataTable: find last bad SRID.
    /// </summary>
    public const string  SQL_SELECT_MAX_SRID =
      "SELECT <#MAX#>(<#SRID#>) <#AS#> MAX_SRID " +
      "FROM %s" ;

    /// <summary>
    ///   SQL DELETE FROM.
    /// </summary>
    public const int     ID_DELETE = 28;

    /// <summary>
    ///   SQL DELETE FROM.
    /// </summary>
    public const string  SQL_DELETE =
      "DELETE FROM %s WHERE %s=%d";

    /// <summary>
    ///   SQL DELETE FROM Metadata.
    /// </summary>
    public const int     ID_DELETE_METADATA = 29;

    /// <summary>
    /// SQL DELETE FROM Metadata.
    /// </summary>
    public const string  SQL_DELETE_METADATA =
      "DELETE FROM <#GEOMETRY_COLUMNS#> "+
      "WHERE %s";

    /// <summary>
    /// SQL UPDATE Metadata.
    /// </summary>
    public const int     ID_UPDATE_METADATA = 30;

    /// <summary>
    /// SQL UPDATE Metadata.
    /// </summary>
    public const string  SQL_UPDATE_METADATA =
      "UPDATE <#GEOMETRY_COLUMNS#> "+
      " SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE %s";

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const int     ID_UPDATE_WKB_PARAMS = 31;

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const string  SQL_UPDATE_WKB_PARAMS =
      "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=<#:WKB_GEOMETRY#>";

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const int     ID_UPDATE_WKT_PARAMS = 32;

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const string SQL_UPDATE_WKT_PARAMS =
      "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKT_GEOMETRY#>=<#:WKT_GEOMETRY#>";

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const int     ID_UPDATE_NRM_PARAMS = 33;

    /// <summary>
    ///   SQL UPDATE GEOMETRY.
    /// </summary>
    public const string  SQL_UPDATE_NRM_PARAMS =
      "ESEQ=:ESEQ,ETYPE=:ETYPE,SEQ=:SEQ,"+
      "X1=:X1,Y1=:Y1,X2=:X2,Y2=:Y2,X3=:X3,Y3=:Y3,X4=:X4,Y4=:Y4,X5=:X5,Y5=:Y5,X6=:X6,Y6=:Y6,X7=:X7,Y7=:Y7,X8=:X8,Y8=:Y8,X9=:X9,Y9=:Y9,X10=:X10,Y10=:Y10,X11=:X11,Y11=:Y11,X12=:X12,Y12=:Y12,X13=:X13,Y13=:Y13,X14=:X14,Y14=:Y14,X15=:X15,Y15=:Y15,X16=:X16,Y16=:Y16";

    /// <summary>
    ///   SQL UPDATE spar WHERE.
    /// </summary>
    public const int     ID_UPDATE_WHERE = 34;

    /// <summary>
    ///   SQL UPDATE spar WHERE.
    /// </summary>
    public const string SQL_UPDATE_WHERE =
      "UPDATE %s SET %s WHERE %s=:%s %s";

    /// <summary>
    ///   SQL INSERT INTO Metadata.
    /// </summary>
    public const int     ID_INSERT_METADATA = 35;

    /// <summary>
    ///   SQL INSERT INTO Metadata.
    /// </summary>
    public const string SQL_INSERT_METADATA =
      "INSERT INTO <#GEOMETRY_COLUMNS#> VALUES"+
      "('%s','%s','%s','%s','%s','%s','%s',%d,%d,%d,%d,%d)";

    /// <summary>
    ///   SQL INSERT INTO SpatialReferenceSystems.
    /// </summary>
    public const int     ID_INSERT_SRS = 36;

    /// <summary>
    ///   SQL INSERT INTO SpatialReferenceSystems.
    /// </summary>
    public const string SQL_INSERT_SRS = "INSERT INTO %s VALUES(%d,'%s',%d,'%s')";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKB_FIELDS = 37;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_WKB_FIELDS =
      "<#GID#>,"+
      "<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKB_GEOMETRY#>";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKT_FIELDS = 38;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_WKT_FIELDS =
      "<#GID#>," +
      "<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKT_GEOMETRY#>";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_NRM_FIELDS = 39;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_NRM_FIELDS =
      "<#GID#>,"+
      "ESEQ,ETYPE,SEQ,X1,Y1,X2,Y2,X3,Y3,X4,Y4,X5,Y5,X6,Y6,X7,Y7,X8,Y8,X9,Y9,X10,Y10,X11,Y11,X12,Y12,X13,Y13,X14,Y14,X15,Y15,X16,Y16";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKB_PARAMS = 40;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string  SQL_INSERT_WKB_PARAMS =
      ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKB_GEOMETRY#>";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKB_MACRO = 41;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_WKB_MACRO =
      "<#GID#>=#13#10"+
      "<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKB_GEOMETRY#>=#13#10";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKT_PARAMS = 42;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_WKT_PARAMS =
      ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKT_GEOMETRY#>";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_WKT_MACRO = 43;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_WKT_MACRO =
      "<#GID#>=#13#10"+
      "<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKT_GEOMETRY#>=#13#10";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_NRM_PARAMS = 44;

    /// <summary>
    /// SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string  SQL_INSERT_NRM_PARAMS =
      ":<#GID#>,"+
      ":ESEQ,:ETYPE,:SEQ,:X1,:Y1,:X2,:Y2,:X3,:Y3,:X4,:Y4,:X5,:Y5,:X6,:Y6,:X7,:Y7,:X8,:Y8,:X9,:Y9,:X10,:Y10,:X11,:Y11,:X12,:Y12,:X13,:Y13,:X14,:Y14,:X15,:Y15,:X16,:Y16";

    /// <summary>
    ///   SQL INSERT INTO.
    /// </summary>
    public const int     ID_INSERT = 45;

    /// <summary>
    ///   SQL INSERT INTO.
    /// </summary>
    public const string SQL_INSERT =
      "INSERT INTO %s ( %s ) VALUES ( %s ) %s";

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const int     ID_INSERT_RETURNING = 46;

    /// <summary>
    ///   SQL INSERT INTO GEOMETRY.
    /// </summary>
    public const string SQL_INSERT_RETURNING =
      "returning <#WKB_GEOMETRY#> into :<#WKB_GEOMETRY#>";

    /// <summary>
    ///   SQL ALTER DROP COLUMN.
    /// </summary>
    public const int     ID_ALTER_DROP_COLUMN = 47;

    /// <summary>
    ///   SQL ALTER DROP COLUMN.
    /// </summary>
    public const string SQL_ALTER_DROP_COLUMN =
      "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const int     ID_ALTER_ADD_STRING = 48;

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const string SQL_ALTER_ADD_STRING =
      "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const int     ID_ALTER_ADD_MEMO = 49;

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const string SQL_ALTER_ADD_MEMO =
      "ALTER TABLE %s ADD %s <#CLOB#>";

    /// <summary>
    ///   SQL ALTER COLUMN length.
    /// </summary>
    public const int     ID_ALTER_STRING_LENGTH = 50;

    /// <summary>
    ///   SQL ALTER COLUMN length.
    /// </summary>
    public const string SQL_ALTER_STRING_LENGTH =
      "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const int     ID_ALTER_ADD_DATE = 51;

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const string SQL_ALTER_ADD_DATE =
      "ALTER TABLE %s ADD %s <#DATE#>";

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const int     ID_ALTER_ADD_BOOLEAN = 52;

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const string SQL_ALTER_ADD_BOOLEAN =
      "ALTER TABLE %s ADD %s <#LOGICAL#>";

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const int     ID_ALTER_ADD_INTEGER = 53;

    /// <summary>
    ///   SQL ALTER ADD COLUMN.
    /// </summary>
    public const string SQL_ALTER_ADD_INTEGER =
      "ALTER TABLE %s ADD %s <#INTEGER#>";

    /// <summary>
    ///   SQL ALTER ADD COLUMN LONG.
    /// </summary>
    public const int     ID_ALTER_ADD_BIGINT = 54;

    /// <summary>
    ///   SQL ALTER ADD COLUMN LONG.
    /// </summary>
    public const string SQL_ALTER_ADD_BIGINT =
      "ALTER TABLE %s ADD %s <#BIGINT#>";

    /// <summary>
    ///   SQL ALTER ADD COLUMN DOUBLE.
    /// </summary>
    public const int     ID_ALTER_ADD_FLOAT = 55;

    /// <summary>
    ///   SQL ALTER ADD COLUMN DOUBLE.
    /// </summary>
    public const string SQL_ALTER_ADD_FLOAT =
      "ALTER TABLE %s ADD %s <#DOUBLE#>";

    /// <summary>
    /// SQL Where SRID.
    /// </summary>
    public const int     ID_WHERE_SRID = 56;

    /// <summary>
    /// SQL Where SRID.
    /// </summary>
    public const string SQL_WHERE_SRID = "%s=%d";

    /// <summary>
    /// SQL Where GID.
    /// </summary>
    public const int     ID_WHERE_UID_RANGE = 57;

    /// <summary>
    /// SQL Where GID.
    /// </summary>
    public const string SQL_WHERE_UID_RANGE = "(%s>=%d) and (%s<=%d)";


    /// <summary>
    ///   SQL WHERE_COMPLETE.
    /// </summary>
    public const int     ID_WHERE_COMPLETE = 58;

    /// <summary>
    ///   SQL WHERE_COMPLETE.
    /// </summary>
    public const string SQL_WHERE_COMPLETE =
      "      <#G_TABLE_CATALOG#>='%s' " +
      " AND <#G_TABLE_SCHEMA#>='%s' " +
      " AND <#G_TABLE_NAME#>='%s'" ;


    /// <summary>
    ///   SQL G_MAX_NAMELENGTH.
    /// </summary>
    public const int     ID_MAX_NAMELENGTH = 59;

    /// <summary>
    ///   SQL G_MAX_NAMELENGTH.
    /// </summary>
    public const string  MAX_NAMELENGTH =
      "<#MAX_NAMELENGTH#>";

    /// <summary>
    ///   SQL G_MAX_TEXTLENGTH.
    /// </summary>
    public const int     ID_MAX_TEXTLENGTH = 60;

    /// <summary>
    ///   SQL G_MAX_TEXTLENGTH.
    /// </summary>
    public const string MAX_TEXTLENGTH =
      "<#MAX_TEXTLENGTH#>";

    /// <summary>
    ///   SQL GeometryColumns.
    /// </summary>
    public const int     ID_GEOMETRY_COLUMNS = 61;

    /// <summary>
    ///   SQL GeometryColumns.
    /// </summary>
    public const string GEOMETRY_COLUMNS =
      "<#GEOMETRY_COLUMNS#>";

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const int     ID_SPATIAL_REFERENCE_SYSTEMS = 62;

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const string SPATIAL_REFERENCE_SYSTEMS =
      "<#SPATIAL_REFERENCE_SYSTEMS#>";

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const int     ID_SPATIAL_REF_SYS = 63;

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const string SPATIAL_REF_SYS =
      "<#SPATIAL_REF_SYS#>";

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const int     ID_SRTEXT = 64;

    /// <summary>
    ///   SQL SpatialReferenceSystems.
    /// </summary>
    public const string SRTEXT = "<#SRTEXT#>" ;

    /// <summary>
    ///   SQL XMIN.
    /// </summary>
    public const int     ID_XMIN        = 65 ;

    /// <summary>
    ///   SQL XMIN.
    /// </summary>
    public const string  XMIN = "<#XMIN#>" ;

    /// <summary>
    ///   SQL XMAX.
    /// </summary>
    public const int     ID_XMAX        = 66 ;

    /// <summary>
    ///   SQL XMAX.
    /// </summary>
    public const string  XMAX = "<#XMAX#>" ;

    /// <summary>
    ///   SQL YMIN.
    /// </summary>
    public const int     ID_YMIN        = 67 ;

    /// <summary>
    ///   SQL YMIN.
    /// </summary>
    public const string  YMIN = "<#YMIN#>" ;

    /// <summary>
    ///   SQL YMAX.
    /// </summary>
    public const int     ID_YMAX        = 68 ;

    /// <summary>
    ///   SQL YMAX.
    /// </summary>
    public const string  YMAX = "<#YMAX#>" ;

    /// <summary>
    ///   SQL MAX_SRID.
    /// </summary>
    public const int     ID_MAX_SRID        = 69 ;

    /// <summary>
    ///   SQL MAX_SRID.
    /// </summary>
    public const string  MAX_SRID = "<#MAX_SRID#>" ;

    /// <summary>
    ///   SQL GEOMETRY_TYPE.
    /// </summary>
    public const int     ID_GEOMETRY_TYPE        = 70 ;

    /// <summary>
    ///   SQL GEOMETRY_TYPE.
    /// </summary>
    public const string  GEOMETRY_TYPE = "<#GEOMETRY_TYPE#>" ;

    /// <summary>
    ///   SQL F_GEOMETRY_COLUMN.
    /// </summary>
    public const int     ID_F_GEOMETRY_COLUMN        = 71 ;

    /// <summary>
    ///   SQL F_GEOMETRY_COLUMN.
    /// </summary>
    public const string  F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>" ;

    /// <summary>
    ///   SQL G_TABLE_NAME.
    /// </summary>
    public const int     ID_GEOMETRY_TABLE_NAME        = 72 ;

    /// <summary>
    ///   SQL G_TABLE_NAME.
    /// </summary>
    public const string  GEOMETRY_TABLE_NAME = "<#G_TABLE_NAME#>" ;

    /// <summary>
    ///   SQL Table Name.
    /// </summary>
    public const int     ID_F_TABLE_NAME        = 73 ;

    /// <summary>
    ///   SQL Table Name.
    /// </summary>
    public const string  F_TABLE_NAME = "<#F_TABLE_NAME#>" ;

    /// <summary>
    ///   SQL STORAGE_TYPE.
    /// </summary>
    public const int     ID_STORAGE_TYPE        = 74 ;

    /// <summary>
    ///   SQL STORAGE_TYPE.
    /// </summary>
    public const string  STORAGE_TYPE = "<#STORAGE_TYPE#>" ;

    /// <summary>
    ///   SQL MAX_PPR.
    /// </summary>
    public const int     ID_MAX_PPR        = 75 ;

    /// <summary>
    ///   SQL MAX_PPR.
    /// </summary>
    public const string  MAX_PPR = "<#MAX_PPR#>" ;

    /// <summary>
    ///   SQL UID.
    /// </summary>
    public const int     ID_UID        = 76 ;

    /// <summary>
    ///   SQL UID.
    /// </summary>
    public const string  UID = "<#GID#>" ;

    /// <summary>
    ///   SQL GEOMETRY.
    /// </summary>
    public const int     ID_WKB_GEOMETRY        = 77 ;

    /// <summary>
    ///   SQL GEOMETRY.
    /// </summary>
    public const string  WKB_GEOMETRY = "<#WKB_GEOMETRY#>" ;

    /// <summary>
    ///   SQL GEOMETRY BINDED.
    /// </summary>
    public const int     ID_WKB_GEOMETRY_BIND        = 78 ;

    /// <summary>
    ///   SQL GEOMETRY BINDED.
    /// </summary>
    public const string  WKB_GEOMETRY_BIND = "<#:WKB_GEOMETRY#>" ;

    /// <summary>
    ///   SQL GEOMETRY.
    /// </summary>
    public const int     ID_WKT_GEOMETRY        = 79 ;

    /// <summary>
    ///   SQL GEOMETRY.
    /// </summary>
    public const string  WKT_GEOMETRY = "<#WKT_GEOMETRY#>" ;

    /// <summary>
    ///   SQL GEO.
    /// </summary>
    public const int     ID_GEO        = 80 ;

    /// <summary>
    ///   SQL GEO.
    /// </summary>
    public const string  GEO = "<#GEO#>" ;

    /// <summary>
    ///   SQL FEA.
    /// </summary>
    public const int     ID_FEA        = 81 ;

    /// <summary>
    ///   SQL FEA.
    /// </summary>
    public const string  FEA = "<#FEA#>" ;

    /// <summary>
    ///   SQL FIELD EXT.
    /// </summary>
    public const int     ID_FEA_EXT        = 82 ;

    /// <summary>
    ///   SQL FIELD EXT.
    /// </summary>
    public const string  FEA_EXT = "_FEA";

    /// <summary>
    /// SQL COORD_DIMENSION.
    /// </summary>
    public const int     ID_COORD_DIMENSION        = 83 ;

    /// <summary>
    ///   SQL COORD_DIMENSION.
    /// </summary>
    public const string  COORD_DIMENSION = "<#COORD_DIMENSION#>" ;

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_UID        = 84;

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_UID =
      "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_XMIN        = 85;

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const string  SQL_INDEX_XMIN =
      "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)";

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_XMAX        = 86;

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_XMAX =
      "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#> <#DESC#>)";

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_YMIN        = 87;

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_YMIN =
      "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)";

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_YMAX        = 88;

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_YMAX =
      "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#> <#DESC#>)";

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_EXTENT        = 89;

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_EXTENT =
      "CREATE INDEX %s<#_IDX_#><#EXTENT#> ON "+
      "%s (<#XMAX#>,<#XMIN#>,<#YMAX#>,<#YMIN#>)";

    /// <summary>
    /// SQL ColumnIndexes.
    /// </summary>
    public const int     ID_INDEX_NRM        = 90;

    /// <summary>
    ///   SQL ColumnIndexes.
    /// </summary>
    public const string SQL_INDEX_NRM =
      "CREATE INDEX %s<#_IDX_#><#NRM#> ON %s (<#GID#>, ESEQ, SEQ)";

    /// <summary>
    ///   SQL Metadata GeometryColumns indexes.
    /// </summary>
    public const int     ID_INDEX_GEOMETRY_COLUMNS        = 91;

    /// <summary>
    ///   SQL Metadata GeometryColumns indexes.
    /// </summary>
    public const string  SQL_INDEX_GEOMETRY_COLUMNS =
       "CREATE <#UNIQUE#> INDEX <#GEOMETRY_COLUMNS#><#_IDX#> "+
       "ON <#GEOMETRY_COLUMNS#>(G_TABLE_CATALOG, G_TABLE_SCHEMA, G_TABLE_NAME)";

    /// <summary>
    ///  ESEQ.
    /// </summary>
    public const int     ID_ESEQ        = 92 ;

    /// <summary>
    ///  ESEQ.
    /// </summary>
    public const string ESEQ = "ESEQ" ;

    /// <summary>
    ///  ETYPE.
    /// </summary>
    public const int     ID_ETYPE        = 93 ;

    /// <summary>
    ///  ETYPE.
    /// </summary>
    public const string ETYPE = "ETYPE" ;

    /// <summary>
    ///  SEQ.
    /// </summary>
    public const int     ID_SEQ        = 94 ;

    /// <summary>
    ///  SEQ.
    /// </summary>
    public const string  SEQ = "SEQ" ;

    /// <summary>
    ///  DECODE
    /// </summary>
    public const int     ID_DECODE        = 95;

    /// <summary>
    ///  DECODE
    /// </summary>
    public const string  SQL_DECODE = "DECODE('%s', 'hex')";

    /// <summary>
    ///  CAST_BLOB.
    /// </summary>
    public const int     ID_CAST_BLOB        = 96 ;

    /// <summary>
    ///  CAST_BLOB.
    /// </summary>
    public const string  SQL_CAST_BLOB = "BLOB(x'%s')";

    /// <summary>
    ///  REPEAT MACRO.
    /// </summary>
    public const int     ID_REPEAT_MACRO        = 97 ;

    /// <summary>
    ///  Use binary decode.
    /// </summary>
    public const int     ID_BINARY_DECODE     =  97          ;

  }
}
