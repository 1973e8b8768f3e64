#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Holds only constants and no state. Each ID_ value is one more than the one before it, so ID
  /// order matches declaration order.
  /// </summary>
  internal class T_SQLOGIS
  {

    public const  int    OGIS_RETRY_COUNT              =  9;
    public const  int    OGIS_RETRY_INTERVAL           =  100;

    public const  int    OGIS_GETSHAPE_FETCHED_LIMIT   =  500;
    /// <summary>
    /// ID_BEGIN equals the first template's ID and ID_END equals the last, both inclusive, so a
    /// loop from one to the other visits all 98 IDs.
    /// </summary>
    public const  int    ID_BEGIN                      =  0;

    /// <summary>
    /// Creates the metadata table with twelve columns. INSERT_GEOMETRY_COLUMNS_TABLE names no
    /// columns, so its VALUES list depends on this column order. Unlike the other CREATE templates,
    /// the table name here is a fixed token rather than a %s slot.
    /// </summary>
    public const string  CREATE_GEOMETRY_COLUMNS_TABLE               = "CREATE TABLE <#GEOMETRY_COLUMNS#>( F_TABLE_CATALOG <#VARCHAR#>(255),F_TABLE_SCHEMA <#VARCHAR#>(255),F_TABLE_NAME <#VARCHAR#>(255),F_GEOMETRY_COLUMN <#VARCHAR#>(255),G_TABLE_CATALOG <#VARCHAR#>(255),G_TABLE_SCHEMA <#VARCHAR#>(255),G_TABLE_NAME <#VARCHAR#>(255),STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#INTEGER#>,COORD_DIMENSION <#INTEGER#>,MAX_PPR <#INTEGER#>,SRID <#INTEGER#> )";
    public const int     ID_CREATE_GEOMETRY_COLUMNS_TABLE            = 0;

    /// <summary>
    /// Takes the table name in its one slot. SRID is the key that SELECT_GEOMETRY_COLUMNS_TABLE
    /// joins on.
    /// </summary>
    public const string  CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS      = "CREATE TABLE %s( SRID <#INTEGER#> <#NOT NULL PRIMARY KEY#>,AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,SRTEXT <#VARCHAR(2048)#>)";
    public const int     ID_CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS   = 1;

    /// <summary>
    /// Binary geometry table with one row per GID. It holds a bounding box in four DOUBLE columns
    /// beside the geometry blob, and the SELECT_JOIN family and SELECT_GEOMETRY_EXTENT filter on
    /// that box.
    /// </summary>
    public const string  CREATE_TABLE_GEOMETRY_BINARY                = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#>, <#YMIN#> <#DOUBLE#>,<#XMAX#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#WKB_GEOMETRY#> <#BLOB#> )";
    public const int     ID_CREATE_TABLE_GEOMETRY_BINARY             = 2;

    /// <summary>
    /// Same layout as the binary table, except that the geometry is stored as text in a CLOB
    /// column. The two share the bounding-box queries and differ only in the geometry column.
    /// </summary>
    public const string  CREATE_TABLE_GEOMETRY_WKT                   = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#>, <#YMIN#> <#DOUBLE#>,<#XMAX#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#WKT_GEOMETRY#> <#CLOB#> )";
    public const int     ID_CREATE_TABLE_GEOMETRY_WKT               = 3;

    /// <summary>
    /// GID has no primary key here, so one geometry can span many rows. Those rows are told apart
    /// by ESEQ and SEQ, and each row carries up to sixteen X/Y pairs.
    /// </summary>
    public const string  CREATE_TABLE_GEOMETRY_NORMALIZED            = "CREATE TABLE %s ( <#GID#> <#INTEGER#>, ESEQ <#INTEGER#>,ETYPE <#INTEGER#>,SEQ <#INTEGER#>,X1 <#DOUBLE#>, Y1 <#DOUBLE#>,X2 <#DOUBLE#>, Y2 <#DOUBLE#>,X3 <#DOUBLE#>, Y3 <#DOUBLE#>,X4 <#DOUBLE#>, Y4 <#DOUBLE#>,X5 <#DOUBLE#>, Y5 <#DOUBLE#>,X6 <#DOUBLE#>, Y6 <#DOUBLE#>,X7 <#DOUBLE#>, Y7 <#DOUBLE#>,X8 <#DOUBLE#>, Y8 <#DOUBLE#>,X9 <#DOUBLE#>, Y9 <#DOUBLE#>,X10 <#DOUBLE#>, Y10 <#DOUBLE#>,X11 <#DOUBLE#>, Y11 <#DOUBLE#>,X12 <#DOUBLE#>, Y12 <#DOUBLE#>,X13 <#DOUBLE#>, Y13 <#DOUBLE#>,X14 <#DOUBLE#>, Y14 <#DOUBLE#>,X15 <#DOUBLE#>, Y15 <#DOUBLE#>,X16 <#DOUBLE#>, Y16 <#DOUBLE#> )";
    public const int     ID_CREATE_TABLE_GEOMETRY_NORMALIZED        = 4;

    /// <summary>
    /// Feature table holding only the GID key. The join templates match it to a geometry table on
    /// columns the caller names.
    /// </summary>
    public const string  CREATE_TABLE_FEATURES                       = "CREATE TABLE %s ( <#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#> )";
    public const int     ID_CREATE_TABLE_FEATURES                   = 5;

    public const string  DROP_TABLE                                  = "DROP TABLE <#IF_EXISTS#> %s";
    public const int     ID_DROP_TABLE                              = 6;

    /// <summary>
    /// The first slot names the spatial reference table, aliased SRS, and the second takes a filter
    /// such as FILTER_TABLE. The fixed AND joins each metadata row to its SRID entry, so a row
    /// whose SRID has no match is not returned.
    /// </summary>
    public const string  SELECT_GEOMETRY_COLUMNS_TABLE               = "SELECT * FROM <#GEOMETRY_COLUMNS#> <#GC#>, %s <#SRS#> WHERE %s  AND <#GC#>.<#SRID#>=<#SRS#>.<#SRID#>";
    public const int     ID_SELECT_GEOMETRY_COLUMNS_TABLE           = 7;

    public const string  SELECT_GEOMETRY_COLUMNS_TABLE_ALL           = "SELECT <#G_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#GEOMETRY_COLUMNS#> ";
    public const int     ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL      = 8;

    /// <summary>
    /// These three column tokens are the ones FILTER_TABLE compares and
    /// CREATEINDEX_GEOMETRY_COLUMNS indexes.
    /// </summary>
    public const string  SELECT_GEOMETRY_COLUMNS_TABLE_CATALOG       = "<#G_TABLE_CATALOG#>";
    public const int     ID_SELECT_GEOMETRY_COLUMNS_TABLE_CATALOG   = 9;

    public const string  SELECT_GEOMETRY_COLUMNS_TABLE_SCHEMA        = "<#G_TABLE_SCHEMA#>";
    public const int     ID_SELECT_GEOMETRY_COLUMNS_TABLE_SCHEMA    = 10;

    public const string  SELECT_GEOMETRY_COLUMNS_TABLE_NAME          = "<#G_TABLE_NAME#>";
    public const int     ID_SELECT_GEOMETRY_COLUMNS_TABLE_NAME      = 11;

    /// <summary>
    /// Aliases the aggregate as the MAX_GID token so the result can be read through the MAX_GID
    /// constant. Example: a table holding GIDs 1, 2 and 7 yields 7, while an empty table yields
    /// NULL from MAX.
    /// </summary>
    public const string  SELECT_GEOMETRY_MAX_GID                     = "SELECT <#MAX#>(<#GID#>) <#AS#> <#MAX_GID#> FROM %s";
    public const int     ID_SELECT_GEOMETRY_MAX_GID                 = 12;

    public const string  MAX_GID                                     = "<#MAX_GID#>";
    public const int     ID_MAX_GID                                 = 13;

    /// <summary>
    /// Returns the overall bounding box under four aliases, read back through MIN_XMIN, MIN_YMIN,
    /// MAX_XMAX and MAX_YMAX. The WHERE clause leaves out inverted boxes: a row with XMIN 5 and
    /// XMAX 3 is skipped, while one with XMIN 3 and XMAX 3 still counts.
    /// </summary>
    public const string  SELECT_GEOMETRY_EXTENT                      = "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#MIN_XMIN#>,       <#MIN#>(<#YMIN#>) <#AS#> <#MIN_YMIN#>,       <#MAX#>(<#XMAX#>) <#AS#> <#MAX_XMAX#>,       <#MAX#>(<#YMAX#>) <#AS#> <#MAX_YMAX#> FROM %s WHERE <#XMAX#> >= <#XMIN#> AND <#YMAX#> >= <#YMIN#>";
    public const int     ID_SELECT_GEOMETRY_EXTENT                  = 14;

    public const string  MIN_XMIN                                    = "<#MIN_XMIN#>";
    public const int     ID_MIN_XMIN                                = 15;

    public const string  MIN_YMIN                                    = "<#MIN_YMIN#>";
    public const int     ID_MIN_YMIN                                = 16;

    public const string  MAX_XMAX                                    = "<#MAX_XMAX#>";
    public const int     ID_MAX_XMAX                                = 17;

    public const string  MAX_YMAX                                    = "<#MAX_YMAX#>";
    public const int     ID_MAX_YMAX                                = 18;

    /// <summary>
    /// SELECT_TABLE_ALL takes a table name. SELECT_TABLE_WHERE takes the table name and then a
    /// condition.
    /// </summary>
    public const string  SELECT_TABLE_ALL                            = "SELECT * FROM %s";
    public const int     ID_SELECT_TABLE_ALL                        = 19;

    public const string  SELECT_TABLE_WHERE                          = "SELECT * FROM %s WHERE %s";
    public const int     ID_SELECT_TABLE_WHERE                      = 20;

    /// <summary>
    /// Fetches one feature with its geometry. Slots are feature table, geometry table, key column
    /// and numeric key, then the geometry and feature join columns. Example: F, G, GID, 42, GID,
    /// GID gives WHERE (GEO.GID=42) AND (GEO.GID=FEA.GID), with the aliases still as tokens.
    /// </summary>
    public const string  SELECT_JOIN_UID                             = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.%s=%d) AND (<#GEO#>.%s=<#FEA#>.%s)";
    public const int     ID_SELECT_JOIN_UID                         = 21;

    /// <summary>
    /// Window query with ten slots: feature table, geometry table, four bounds, an extra slot, the
    /// two join columns and a trailing slot. With x bounds 0 and 10 the text reads XMAX&gt;0 AND
    /// XMIN&lt;10, so a box from 5 to 12 passes and one from 11 to 15 fails. The tests are strict,
    /// so a box that only touches the window edge is dropped. The seventh slot sits between the
    /// last bound and the fixed AND, so it must be empty or a clause starting with AND.
    /// </summary>
    public const string  SELECT_JOIN                                 = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.%s=<#FEA#>.%s) %s";
    public const int     ID_SELECT_JOIN                             = 22;
    
    /// <summary>
    /// Same as SELECT_JOIN but with one more leading slot, eleven in all. That slot holds a
    /// condition that is parenthesized and ANDed ahead of the window tests.
    /// </summary>
    public const string  SELECT_JOIN_EX                              = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND     <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.%s=<#FEA#>.%s) %s";
    public const int     ID_SELECT_JOIN_EX                          = 23;
    
    /// <summary>
    /// Join without a window. The third slot comes straight before the join test with no AND of its
    /// own, so it must be empty or end with AND, e.g. 'X&gt;1 AND '.
    /// </summary>
    public const string  SELECT_JOIN_NOEXT                           = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s   (<#GEO#>.%s=<#FEA#>.%s) %s";
    public const int     ID_SELECT_JOIN_NOEXT                       = 24;
    
    /// <summary>
    /// Adds a parenthesized leading condition in front of the same slot rules as SELECT_JOIN_NOEXT.
    /// </summary>
    public const string  SELECT_JOIN_NOEXT_EX                        = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s   (<#GEO#>.%s=<#FEA#>.%s) %s";
    public const int     ID_SELECT_JOIN_NOEXT_EX                    = 25;
    
    /// <summary>
    /// The last slot names the column to sort on first, so all rows of one geometry arrive
    /// together, ordered by ESEQ and then SEQ.
    /// </summary>
    public const string  SELECT_JOIN_NORMALIZED_NOEXT                = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ";
    public const int     ID_SELECT_JOIN_NORMALIZED_NOEXT            = 26;

    public const string  SELECT_JOIN_NORMALIZED_NOEXT_EX             = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND %s   (<#GEO#>.%s=<#FEA#>.%s) ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ";
    public const int     ID_SELECT_JOIN_NORMALIZED_NOEXT_EX         = 27;

    public const string  SELECT_MAX_SRID                             = "SELECT <#MAX#>(<#SRID#>) <#AS#> MAX_SRID FROM %s";
    public const int     ID_SELECT_MAX_SRID                         = 28;

    /// <summary>
    /// Slots are table, key column and numeric key. For example, G, GID, 42 deletes every row with
    /// GID 42, which in a normalized table is all rows of that geometry.
    /// </summary>
    public const string  DELETE_SHAPE                                = "DELETE FROM %s WHERE %s=%d";
    public const int     ID_DELETE_SHAPE                            = 29;

    /// <summary>
    /// Takes a WHERE condition such as FILTER_TABLE.
    /// </summary>
    public const string  DELETE_GEOMETRY_COLUMNS_TABLE               = "DELETE FROM <#GEOMETRY_COLUMNS#> WHERE %s";
    public const int     ID_DELETE_GEOMETRY_COLUMNS_TABLE           = 30;

    /// <summary>
    /// Slots are geometry type, coordinate dimension, then the row filter.
    /// </summary>
    public const string  UPDATE_GEOMETRY_COLUMNS_TABLE               = "UPDATE <#GEOMETRY_COLUMNS#>  SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE %s";
    public const int     ID_UPDATE_GEOMETRY_COLUMNS_TABLE          = 31;

    /// <summary>
    /// SET lists for UPDATE_DBX, one per storage form. Each box column is assigned from a parameter
    /// of the same name, but the geometry parameter marker is a whole token, the one
    /// WKB_GEOMETRY_EX holds.
    /// </summary>
    public const string  UPDATE_DBX_GEO_BINARY                       = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=<#:WKB_GEOMETRY#>";
    public const int     ID_UPDATE_DBX_GEO_BINARY                   = 32;

    public const string  UPDATE_DBX_GEO_WKT                          = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKT_GEOMETRY#>=<#:WKT_GEOMETRY#>";
    public const int     ID_UPDATE_DBX_GEO_WKT                     = 33;

    /// <summary>
    /// Covers every normalized column except GID, which UPDATE_DBX supplies in its WHERE.
    /// </summary>
    public const string  UPDATE_DBX_GEO_NORMALIZED                   = "ESEQ=:ESEQ,ETYPE=:ETYPE,SEQ=:SEQ,X1=:X1,Y1=:Y1,X2=:X2,Y2=:Y2,X3=:X3,Y3=:Y3,X4=:X4,Y4=:Y4,X5=:X5,Y5=:Y5,X6=:X6,Y6=:Y6,X7=:X7,Y7=:Y7,X8=:X8,Y8=:Y8,X9=:X9,Y9=:Y9,X10=:X10,Y10=:Y10,X11=:X11,Y11=:Y11,X12=:X12,Y12=:Y12,X13=:X13,Y13=:Y13,X14=:X14,Y14=:Y14,X15=:X15,Y15=:Y15,X16=:X16,Y16=:Y16";
    public const int     ID_UPDATE_DBX_GEO_NORMALIZED             = 34;

    /// <summary>
    /// Slots are table, SET list, key column, key parameter name and trailing clause. The key
    /// appears twice: as the column, and after the colon as the parameter. Example: T, list, GID,
    /// GID gives UPDATE T SET list WHERE GID=:GID with an empty tail.
    /// </summary>
    public const string  UPDATE_DBX                                  = "UPDATE %s SET %s WHERE %s=:%s %s";
    public const int     ID_UPDATE_DBX                              = 35;

    /// <summary>
    /// Names no columns, so the twelve values must follow the column order of
    /// CREATE_GEOMETRY_COLUMNS_TABLE. That means seven quoted strings for the catalog, schema, name
    /// and column fields, then five integers for storage type, geometry type, coordinate dimension,
    /// MAX_PPR and SRID.
    /// </summary>
    public const string  INSERT_GEOMETRY_COLUMNS_TABLE               = "INSERT INTO <#GEOMETRY_COLUMNS#> VALUES('%s','%s','%s','%s','%s','%s','%s',%d,%d,%d,%d,%d)";
    public const int     ID_INSERT_GEOMETRY_COLUMNS_TABLE          = 36;

    /// <summary>
    /// Values follow the table's column order: SRID, quoted authority name, authority SRID, quoted
    /// SRTEXT.
    /// </summary>
    public const string  INSERT_SPATIAL_REFERENCE_SYSTEMS_TABLE      = "INSERT INTO %s VALUES(%d,'%s',%d,'%s')";
    public const int     ID_INSERT_SPATIAL_REFERENCE_SYSTEMS_TABLE  = 37;
    
    /// <summary>
    /// Column lists for INSERT_DBX. Each one matches, entry by entry, the PARAM list of the same
    /// storage form, and that match is what keeps each value in its column.
    /// </summary>
    public const string  INSERT_DBX_GEO_VALUE_BINARY                 = "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKB_GEOMETRY#>";
    public const int     ID_INSERT_DBX_GEO_VALUE_BINARY             = 38;

    public const string  INSERT_DBX_GEO_VALUE_WKT                    = "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,<#WKT_GEOMETRY#>";
    public const int     ID_INSERT_DBX_GEO_VALUE_WKT               = 39;

    public const string  INSERT_DBX_GEO_VALUE_NORMALIZED             = "<#GID#>,ESEQ,ETYPE,SEQ,X1,Y1,X2,Y2,X3,Y3,X4,Y4,X5,Y5,X6,Y6,X7,Y7,X8,Y8,X9,Y9,X10,Y10,X11,Y11,X12,Y12,X13,Y13,X14,Y14,X15,Y15,X16,Y16";
    public const int     ID_INSERT_DBX_GEO_VALUE_NORMALIZED        = 40;
    
    /// <summary>
    /// Parameter lists for the VALUES slot of INSERT_DBX. As in the SET lists, the geometry marker
    /// is one token rather than a colon before a token.
    /// </summary>
    public const string  INSERT_DBX_GEO_PARAM_BINARY                 = ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKB_GEOMETRY#>";
    public const int     ID_INSERT_DBX_GEO_PARAM_BINARY             = 41;

    /// <summary>
    /// Lists each column as name= followed by the literal text #13#10, with no parameter markers.
    /// </summary>
    public const string  INSERT_DBX_GEO_PARAM_BINARY_TEXT            = "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKB_GEOMETRY#>=#13#10";
    public const int     ID_INSERT_DBX_GEO_PARAM_BINARY_TEXT       = 42;

    public const string  INSERT_DBX_GEO_PARAM_WKT                    = ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,<#:WKT_GEOMETRY#>";
    public const int     ID_INSERT_DBX_GEO_PARAM_WKT               = 43;

    public const string  INSERT_DBX_GEO_PARAM_WKT_TEXT               = "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKT_GEOMETRY#>=#13#10";
    public const int     ID_INSERT_DBX_GEO_PARAM_WKT_TEXT          = 44;

    public const string  INSERT_DBX_GEO_PARAM_NORMALIZED            = ":<#GID#>,:ESEQ,:ETYPE,:SEQ,:X1,:Y1,:X2,:Y2,:X3,:Y3,:X4,:Y4,:X5,:Y5,:X6,:Y6,:X7,:Y7,:X8,:Y8,:X9,:Y9,:X10,:Y10,:X11,:Y11,:X12,:Y12,:X13,:Y13,:X14,:Y14,:X15,:Y15,:X16,:Y16";
    public const int     ID_INSERT_DBX_GEO_PARAM_NORMALIZED        = 45;

    /// <summary>
    /// Slots are table, column list, parameter list, and a trailing clause after the closing
    /// parenthesis, where text such as UPDATE_DBX_ORA fits.
    /// </summary>
    public const string  INSERT_DBX                                  = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
    public const int     ID_INSERT_DBX                              = 46;

    public const string  UPDATE_DBX_ORA                              = "returning <#WKB_GEOMETRY#> into :<#WKB_GEOMETRY#>";
    public const int     ID_UPDATE_DBX_ORA                          = 47;

    /// <summary>
    /// The column name sits between the left and right quote tokens, so it is quoted even though
    /// the table name is not.
    /// </summary>
    public const string  ALTER_DROP_COLUMN                           = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
    public const int     ID_ALTER_DROP_COLUMN                       = 48;

    /// <summary>
    /// Slots are table, column name and an integer length. For example, T, NAME, 40 puts 40 inside
    /// the parentheses, right before the VARCHAR_TYPE token.
    /// </summary>
    public const string  ALTER_ADD_STRING                            = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";
    public const int     ID_ALTER_ADD_STRING                        = 49;

    public const string  ALTER_ADD_MEMO                              = "ALTER TABLE %s ADD %s <#CLOB#>";
    public const int     ID_ALTER_ADD_MEMO                          = 50;
    
    /// <summary>
    /// Changes an existing column's length and uses the same slot order as ALTER_ADD_STRING.
    /// </summary>
    public const string  ALTER_ALTER_STRING                          = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
    public const int     ID_ALTER_ALTER_STRING                      = 51;

    /// <summary>
    /// This and the remaining ALTER_ADD templates take only table and column name, with the column
    /// type given by a single token.
    /// </summary>
    public const string  ALTER_ADD_DATE                              = "ALTER TABLE %s ADD %s <#DATE#>";
    public const int     ID_ALTER_ADD_DATE                          = 52;

    public const string  ALTER_ADD_BOOLEAN                           = "ALTER TABLE %s ADD %s <#LOGICAL#>";
    public const int     ID_ALTER_ADD_BOOLEAN                       = 53;

    public const string  ALTER_ADD_INTEGER                           = "ALTER TABLE %s ADD %s <#INTEGER#>";
    public const int     ID_ALTER_ADD_INTEGER                       = 54;

    public const string  ALTER_ADD_BIGINT                            = "ALTER TABLE %s ADD %s <#BIGINT#>";
    public const int     ID_ALTER_ADD_BIGINT                        = 55;

    public const string  ALTER_ADD_FLOAT                             = "ALTER TABLE %s ADD %s <#DOUBLE#>";
    public const int     ID_ALTER_ADD_FLOAT                         = 56;

    /// <summary>
    /// Equality filter: GID and 42 give GID=42.
    /// </summary>
    public const string  FILTER_UID                                  = "%s=%d";
    public const int     ID_FILTER_UID                              = 57;

    /// <summary>
    /// Range filter, inclusive at both ends, with the column name passed twice. For example, GID,
    /// 10, GID, 20 gives (GID&gt;=10) and (GID&lt;=20), which matches 11 consecutive GIDs.
    /// </summary>
    public const string  FILTER_UID_WEAK                             = "(%s>=%d) and (%s<=%d)";
    public const int     ID_FILTER_UID_WEAK                         = 58;

    /// <summary>
    /// Fills the WHERE slot of the metadata select, delete and update templates. The three values
    /// go inside single quotes, in catalog, schema, name order.
    /// </summary>
    public const string  FILTER_TABLE                                = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
    public const int     ID_FILTER_TABLE                            = 59;

    public const string  MAX_NAMELENGTH                              = "<#MAX_NAMELENGTH#>";
    public const int     ID_MAX_NAMELENGTH                          = 60;

    public const string  MAX_TEXTLENGTH                              = "<#MAX_TEXTLENGTH#>";
    public const int     ID_MAX_TEXTLENGTH                          = 61;

    /// <summary>
    /// Single tokens for tables and result columns, the same tokens the statements above embed, so
    /// a name can be referred to on its own.
    /// </summary>
    public const string  TABLE_MASTER                                = "<#GEOMETRY_COLUMNS#>";
    public const int     ID_TABLE_MASTER                            = 62;

    public const string  TABLE_SRS                                   = "<#SPATIAL_REFERENCE_SYSTEMS#>";
    public const int     ID_TABLE_SRS                               = 63;

    /// <summary>
    /// A second, shorter token for the spatial reference table.
    /// </summary>
    public const string  TABLE_SRS_SHORT                             = "<#SPATIAL_REF_SYS#>";
    public const int     ID_TABLE_SRS_SHORT                         = 64;

    public const string  SRTEXT                                      = "<#SRTEXT#>";
    public const int     ID_SRTEXT                                  = 65;

    public const string  XMIN                                        = "<#XMIN#>";
    public const int     ID_XMIN                                    = 66;

    public const string  XMAX                                        = "<#XMAX#>";
    public const int     ID_XMAX                                    = 67;

    public const string  YMIN                                        = "<#YMIN#>";
    public const int     ID_YMIN                                    = 68;

    public const string  YMAX                                        = "<#YMAX#>";
    public const int     ID_YMAX                                    = 69;

    public const string  MAX_SRID                                    = "<#MAX_SRID#>";
    public const int     ID_MAX_SRID                                = 70;

    public const string  GEOMETRY_TYPE                               = "<#GEOMETRY_TYPE#>";
    public const int     ID_GEOMETRY_TYPE                           = 71;

    public const string  F_GEOMETRY_COLUMN                           = "<#F_GEOMETRY_COLUMN#>";
    public const int     ID_F_GEOMETRY_COLUMN                       = 72;

    public const string  G_TABLE_NAME                                = "<#G_TABLE_NAME#>";
    public const int     ID_G_TABLE_NAME                            = 73;

    public const string  F_TABLE_NAME                                = "<#F_TABLE_NAME#>";
    public const int     ID_F_TABLE_NAME                            = 74;

    public const string  STORAGE_TYPE                                = "<#STORAGE_TYPE#>";
    public const int     ID_STORAGE_TYPE                            = 75;

    public const string  MAX_PPR                                     = "<#MAX_PPR#>";
    public const int     ID_MAX_PPR                                 = 76;

    public const string  GID                                         = "<#GID#>";
    public const int     ID_GID                                     = 77;

    public const string  WKB_GEOMETRY                                = "<#WKB_GEOMETRY#>";
    public const int     ID_WKB_GEOMETRY                            = 78;

    /// <summary>
    /// Holds the whole geometry parameter marker, colon included, as used in the SET and PARAM
    /// lists.
    /// </summary>
    public const string  WKB_GEOMETRY_EX                             = "<#:WKB_GEOMETRY#>";
    public const int     ID_WKB_GEOMETRY_EX                         = 79;

    public const string  WKT_GEOMETRY                                = "<#WKT_GEOMETRY#>";
    public const int     ID_WKT_GEOMETRY                            = 80;

    /// <summary>
    /// Aliases that the join templates give the geometry and feature tables.
    /// </summary>
    public const string  GEO                                         = "<#GEO#>";
    public const int     ID_GEO                                     = 81;

    public const string  FEA                                         = "<#FEA#>";
    public const int     ID_FEA                                     = 82;

    /// <summary>
    /// Plain text with no token, unlike its neighbours.
    /// </summary>
    public const string  FEATURE_SUFFIX                              = "_FEA";
    public const int     ID_FEATURE_SUFFIX                          = 83;

    public const string  COORD_DIMENSION                             = "<#COORD_DIMENSION#>";
    public const int     ID_COORD_DIMENSION                         = 84;

    /// <summary>
    /// In the index templates, slot one prefixes the index name and slot two names the table. This
    /// index is unique on GID, so it fits only tables with one row per GID and not the normalized
    /// one.
    /// </summary>
    public const string  CREATEINDEX_UID                             = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";
    public const int     ID_CREATEINDEX_UID                         = 85;

    public const string  CREATEINDEX_XMIN                            = "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)";
    public const int     ID_CREATEINDEX_XMIN                        = 86;

    public const string  CREATEINDEX_XMAX                            = "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#> <#DESC#>)";
    public const int     ID_CREATEINDEX_XMAX                        = 87;

    public const string  CREATEINDEX_YMIN                            = "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)";
    public const int     ID_CREATEINDEX_YMIN                        = 88;

    public const string  CREATEINDEX_YMAX                            = "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#> <#DESC#>)";
    public const int     ID_CREATEINDEX_YMAX                        = 89;

    /// <summary>
    /// Its column order XMAX, XMIN, YMAX, YMIN follows the order of the four bound tests in the
    /// SELECT_JOIN family.
    /// </summary>
    public const string  CREATEINDEX_EXTENT                          = "CREATE INDEX %s<#_IDX_#><#EXTENT#> ON %s (<#XMAX#>,<#XMIN#>,<#YMAX#>,<#YMIN#>)";
    public const int     ID_CREATEINDEX_EXTENT                      = 90;

    /// <summary>
    /// Covers GID, ESEQ and SEQ, the same columns in the same order as the normalized ORDER BY.
    /// </summary>
    public const string  CREATEINDEX_NORMALIZED                      = "CREATE INDEX %s<#_IDX_#><#NRM#> ON %s (<#GID#>, ESEQ, SEQ)";
    public const int     ID_CREATEINDEX_NORMALIZED                  = 91;

    /// <summary>
    /// Unique over the three columns FILTER_TABLE matches. Once this index exists, each catalog,
    /// schema and name triple can be registered only once, and a duplicate
    /// INSERT_GEOMETRY_COLUMNS_TABLE fails.
    /// </summary>
    public const string  CREATEINDEX_GEOMETRY_COLUMNS                = "CREATE <#UNIQUE#> INDEX <#GEOMETRY_COLUMNS#><#_IDX#> ON <#GEOMETRY_COLUMNS#>(G_TABLE_CATALOG, G_TABLE_SCHEMA, G_TABLE_NAME)";
    public const int     ID_CREATEINDEX_GEOMETRY_COLUMNS            = 92;

    /// <summary>
    /// Bare column names, matching the untokenized ESEQ, ETYPE and SEQ in the normalized templates.
    /// </summary>
    public const string  ESEQ                                        = "ESEQ";
    public const int     ID_ESEQ                                    = 93;

    public const string  ETYPE                                       = "ETYPE";
    public const int     ID_ETYPE                                   = 94;

    public const string  SEQ                                         = "SEQ";
    public const int     ID_SEQ                                     = 95;

    /// <summary>
    /// Two ways to inline geometry bytes as quoted hex text. For example, 0A1B gives DECODE('0A1B',
    /// 'hex') or BLOB(x'0A1B').
    /// </summary>
    public const string  GEOMETRY_DECODE                             = "DECODE('%s', 'hex')";
    public const int     ID_GEOMETRY_DECODE                         = 96;

    public const string  GEOMETRY_BLOB                               = "BLOB(x'%s')";
    public const int     ID_GEOMETRY_BLOB                           = 97;
    
    /// <summary>
    /// Equals GEOMETRY_BLOB's ID, so the range is inclusive. A new template takes the next ID, and
    /// this value has to be raised with it.
    /// </summary>
    public const int     ID_END                                     = 97;
}
}
#pragma warning restore 1591
