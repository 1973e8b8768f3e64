namespace Internal{
    using LorlaRel.RTL;
    /// <summary>
    ///   Constants for SQL Server keywords.
    /// </summary>
    internal class GisSqlSwConstants {
        /// <summary>
        ///   Size of column byte storage.
        /// </summary>
        public const int COLUMN_BYTE_STORAGE_SIZE = 9;

        /// <summary>
        ///   Buffer size for reading shape.
        /// </summary>
        public const int SHAPE_READ_BUFFER = 100;

        /// <summary>
        ///   Buffer size. After this operation GIS will be forced to clear
        ///   memory cache.
        /// </summary>
        public const int MEMORY_CACHE_BUFFER = 100;

        /// <summary>
        ///   If supported append BLOB by literal encoding. If not supported
        ///   then literal exported binary stream.
        /// </summary>
        public const int ID_APPEND_BLOB_LITERAL = 0;

        /// <summary>
        ///   Create MAPINFO Mapcatalog table.
        /// </summary>
        public const string CREATE_MAPCATALOG =
         "CREATE TABLE [MAPINFO_MAPCATALOG] (" +
         "[SPATIALTYPE] <#DOUBLE#> NULL, " +
         "[<#TABLENAME#>] <#VARCHAR#>(32) NOT NULL, " +
         "[<#OWNERNAME#>] <#VARCHAR#>(32) NOT NULL, " +
         "[SPATIALCOLUMN] <#VARCHAR#>(32) NULL, " +
         "[DB_X_LL] <#DOUBLE#> NULL, " +
         "[DB_Y_LL] <#DOUBLE#> NULL, " +
         "[DB_X_UR] <#DOUBLE#> NULL, " +
         "[DB_Y_UR] <#DOUBLE#> NULL, " +
         "[COORDINATESYSTEM] <#VARCHAR#>(254) NULL, " +
         "[SYMBOL] <#VARCHAR#>(254) NULL, " +
         "[XCOLUMNNAME] <#VARCHAR#>(32) NULL, " +
         "[YCOLUMNNAME] <#VARCHAR#>(32) NULL, " +
         "[RENDITIONTYPE] <#INTEGER#> NULL, " +
         "[RENDITIONCOLUMN] <#VARCHAR#>(32) NULL, " +
         "[RENDITIONTABLE] <#VARCHAR#>(32) NULL, " +
         "[NUMBER_ROWS] <#INTEGER#> NULL)";

        /// <summary>
        ///   CREATE INDEX operation on Mapcatalog table.
        /// </summary>
        public const int ID_CREATE_MAPCATALOG_INDEX = 0;

        /// <summary>
        ///   Create Index MAPINFO_MAPCATALOG table.
        /// </summary>
        public const string CREATE_MAPCATALOG_INDEX =
         "CREATE UNIQUE INDEX MAPCATALOG_IDX ON [MAPINFO_MAPCATALOG] " +
         "([<#TABLENAME#>],[<#OWNERNAME#>])";

        /// <summary>
        ///   Create Spatial table operation.
        /// </summary>
        public const int ID_CREATE_SPATIAL_TABLE = 1;

        /// <summary>
        ///   Create table for spatial layers.
        /// </summary>
        public const string CREATE_SPATIAL_TABLE =
         "CREATE TABLE %s ( " +
         "[<#SW_MEMBER#>] <#COUNTER#> NOT NULL, " +
         "[<#SW_GEOMETRY#>] <#ST_SPATIAL#> NULL, " +
         "CONSTRAINT PK_%s PRIMARY KEY ([<#SW_MEMBER#>]) " +
         ")";

        /// <summary>
        ///   Spatial SPATIALIZE operation.
        /// </summary>
        public const int ID_SPATIALIZE_COLUMN = 2;

        /// <summary>
        ///   Make column geometry enabled with SPATIALIZE.
        /// </summary>
        public const string SPATIALIZE_COLUMN =
         "sp_sw_spatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

        /// <summary>
        ///   Spatial RTREE operation.
        /// </summary>
        public const int ID_CREATE_RTREE = 3;

        /// <summary>
        ///   Make column RTREE indexable.
        /// </summary>
        public const string CREATE_RTREE =
         "sp_sw_create_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

        /// <summary>
        ///   Create array table for .NET.
        /// </summary>
        public const int ID_CREATE_POINT_TABLE = 4;

        /// <summary>
        ///   Create table for spatial layers.
        /// </summary>
        public const string CREATE_POINT_TABLE =
         "CREATE TABLE %s ( " +
         "[<#MI_SQL_REC_NUM#>] <#COUNTER#> NOT NULL, " +
         "[<#MI_SQL_X#>] <#DOUBLE#> NULL, " +
         "[<#MI_SQL_Y#>] <#DOUBLE#> NULL, " +
         "CONSTRAINT PK_%s PRIMARY KEY ([<#MI_SQL_REC_NUM#>]) " +
         ")";

        /// <summary>
        ///   Create table for query results.
        /// </summary>
        public const int ID_CREATE_RESULTS_TABLE = 5;

        /// <summary>
        ///   Create results table.
        /// </summary>
        public const string CREATE_RESULTS_TABLE =
         "CREATE TABLE %s ( " +
         "[<#GDO_ID#>] <#INTEGER#> " +
         ")";

        /// <summary>
        ///   Drop spatial Rtree operation.
        /// </summary>
        public const int ID_DROP_RTREE = 6;

        /// <summary>
        ///   Drop Spatial Rtree.
        /// </summary>
        public const string DROP_RTREE =
         "sp_sw_drop_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

        /// <summary>
        ///   Drop spatial table operation.
        /// </summary>
        public const int ID_DESPATIALIZE_COLUMN = 7;

        /// <summary>
        ///   Make column despatialize.
        /// </summary>
        public const string DESPATIALIZE_COLUMN =
         "sp_sw_despatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";

        /// <summary>
        ///   Drop table operation.
        /// </summary>
        public const int ID_DROP_TABLE = 8;

        /// <summary>
        ///   Drop table.
        /// </summary>
        public const string DROP_TABLE =
         "DROP TABLE <#IF_EXISTS#> %s";

        /// <summary>
        ///   Drop temporary database table for .NET operation.
        /// </summary>
        public const int ID_DROP_TEMP_WKB = 9;

        /// <summary>
        ///   Drop temporary database tablefor .NET.
        /// </summary>
        public const string DROP_TEMP_WKB =
         "DROP TABLE temp%s#WKB";

        /// <summary>
        ///   Drop temporary database tablefor .NET operation.
        /// </summary>
        public const int ID_DROP_TEMP_GEOMETRY = 10;

        /// <summary>
        ///   Drop temporary database tablefor .NET.
        /// </summary>
        public const string DROP_TEMP_GEOMETRY =
         "DROP TABLE temp%s#SW_GEOMETRY";

        /// <summary>
        ///   Drop temporary database tablefor .NET operation.
        /// </summary>
        public const int ID_DROP_TEMP_SPATIAL = 11;

        /// <summary>
        ///   Drop temporary database tablefor .NET.
        /// </summary>
        public const string DROP_TEMP_SPATIAL =
         "DROP TABLE temp%s#ST_SPATIAL";

        /// <summary>
        ///   SELECT column from table operation.
        /// </summary>
        public const int ID_SELECT_TABLES = 12;

        /// <summary>
        ///   SQL undefined table SELECT.
        /// </summary>
        public const string SELECT_TABLES =
         "SELECT [<#TABLENAME#>],[<#SPATIALTYPE#>] " +
         "FROM %s";

        /// <summary>
        ///   SELECT record identified by id operation.
        /// </summary>
        public const int ID_SELECT_RECORD = 13;

        /// <summary>
        ///   SELECT record identified by id.
        /// </summary>
        public const string SELECT_RECORD =
         "SELECT * FROM %s WHERE %s";

        /// <summary>
        ///   SELECT LASTUID operation.
        /// </summary>
        public const int ID_SELECT_LASTUID = 14;

        /// <summary>
        ///   SELECT LASTUID.
        /// </summary>
        public const string SELECT_LASTUID =
         "SELECT <#MAX#>([<#SW_MEMBER#>]) <#AS#> <#LASTUID#> FROM %s";

        /// <summary>
        ///   SELECT GEOMETRY and SPATIAL_REF from Spatial table operation.
        /// </summary>
        public const int ID_SELECT_GEOMETRY_SRS = 15;

        /// <summary>
        ///   SELECT GEOMETRY and SPATIAL_REF from Spatial table.
        /// </summary>
        public const string SELECT_GEOMETRY_SRS =
         "SELECT [<#SPATIALCOLUMN#>], [<#COORDINATESYSTEM#>] FROM %s WHERE %s";

        /// <summary>
        ///   SELECT EXTENT from mapinfo_catalog operation.
        /// </summary>
        public const int ID_SELECT_EXTENT = 16;

        /// <summary>
        ///   SELECT EXTENT from mapinfo_catalog.
        /// </summary>
        public const string SELECT_EXTENT=
         "SELECT [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>] FROM %s WHERE %s";

        /// <summary>
        ///   SELECT all operation.
        /// </summary>
        public const int ID_SELECT_ALL = 17;

        /// <summary>
        ///   SELECT all from spatial Table.
        /// </summary>
        public const string SELECT_ALL =
         "SELECT * FROM %s";

        /// <summary>
        ///   SELECT all from Table operation.
        /// </summary>
        public const int ID_SELECT_ALL_FILTER = 18;

        /// <summary>
        ///   SELECT all from temporary table.
        /// </summary>
        public const string SELECT_ALL_FILTER =
         "SELECT * FROM %s WHERE %s";

        /// <summary>
        ///   SELECT UID of GEOMETRY in specified extent.
        /// </summary>
        public const int ID_SELECT_UID = 19;

        /// <summary>
        ///   Execute UID query.
        /// </summary>
        public const string SELECT_UID=
         "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";

        /// <summary>
        ///   Execute spatial query with geoup.
        /// </summary>
        public const int ID_QUERY_EXTENT = 20;

        /// <summary>
        ///   Execute spatial query with group wrapper.
        /// </summary>
        public const string QUERY_EXTENT=
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> " +
         "FROM %s <#GEO#> " +
         "WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) " +
         "ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute spatial query with filter and rectangle.
        /// </summary>
        public const int ID_QUERY_EXTENT_RELATION = 21;

        /// <summary>
        ///   Execute spatial query with filter and rectangle.
        /// </summary>
        public const string QUERY_EXTENT_RELATION =
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> " +
         "FROM %s <#GEO#> WHERE " +
         "ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND " +
         "%s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) " +
         "ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute spatial query with group wrapper.
        /// </summary>
        public const int ID_QUERY_POINT_EXTENT = 22;

        /// <summary>
        ///   Execute spatial query with group wrapper.
        /// </summary>
        public const string QUERY_POINT_EXTENT=
         "SELECT * FROM %s <#GEO#> " +
         "WHERE <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND " +
         "<#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s " +
         "ORDER BY %s";

        /// <summary>
        ///   Execute query with filter and rectangle.
        /// </summary>
        public const int ID_QUERY_FILTER_EXTENT = 23;

        /// <summary>
        ///   Execute query with filter and rectangle.
        /// </summary>
        public const string QUERY_FILTER_EXTENT =
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> " +
         "FROM %s <#GEO#> " +
         "WHERE (%s) AND " +
         "ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) " +
         "ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute spatial query with filter and Extent.
        /// </summary>
        public const int ID_QUERY_FILTER_EXTENT_RELATION = 24;

        /// <summary>
        ///   Execute spatial query with filter and Extent.
        /// </summary>
        public const string QUERY_FILTER_EXTENT_RELATION =
           "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#>" +
           " FROM %s <#GEO#>" +
           " WHERE (%s) AND" +
           " ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND" +
           " %s(<#SW_GEOMETRY#>,ST_Spatial(''%s''))" +
           " ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute spatial query with filter and Extent.
        /// </summary>
        public const int ID_QUERY_POINT_FILTER_EXTENT = 25;

        /// <summary>
        ///   Execute spatial query with filter and Extent.
        /// </summary>
        public const string QUERY_POINT_FILTER_EXTENT =
         "SELECT * FROM %s <#GEO#> " +
         "WHERE (%s) AND " +
         " <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND " +
         "<#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s " +
         "ORDER BY %s";

        /// <summary>
        ///   Execute spatial query with fitler only.
        /// </summary>
        public const int ID_QUERY_ALL = 26;

        /// <summary>
        ///   Execute spatial query with filter condition.
        /// </summary>
        public const string QUERY_ALL=
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> " +
         "FROM %s <#GEO#> ORDER BY %s',FALSE";

        /// <summary>
        ///   Execute spatial query with filter and Geometry.
        /// </summary>
        public const int ID_QUERY_RELATION = 27;

        /// <summary>
        ///   Execute spatial query with filter and Geometry.
        /// </summary>
        public const string QUERY_RELATION =
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> " +
         "FROM %s <#GEO#> " +
         "WHERE %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) " +
         "ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute clean spatial query.
        /// </summary>
        public const int ID_QUERY_POINT_ALL = 28;

        /// <summary>
        ///   Execute query.
        /// </summary>
        public const string QUERY_POINT_ALL=
         "SELECT * FROM %s <#GEO#> ORDER BY %s";

        /// <summary>
        ///   Execute spatial query with filter condition.
        /// </summary>
        public const int ID_QUERY_FILTER = 29;

        /// <summary>
        ///   Execute spatial query with filter condition.
        /// </summary>
        public const string QUERY_FILTER =
         "sp_spatial_query " +
         "'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> "+
         "FROM %s <#GEO#> " +
         "WHERE (%s) " +
         "ORDER BY %s',FALSE";

        /// <summary>
        ///   Execute spatial query with filter and Geometry.
        /// </summary>
        public const int ID_QUERY_FILTER_RELATION = 30;

        /// <summary>
        ///   Execute spatial query with filter and Geometry.
        /// </summary>
        public const string QUERY_FILTER_RELATION =
           "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#>" +
           " FROM %s <#GEO#>" +
           " WHERE (%s) AND" +
           " %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";

        /// <summary>
        ///   Execute query with filter and rectangle.
        /// </summary>
        public const int ID_QUERY_POINT_FILTER = 31;

        /// <summary>
        ///   Execute query with filter and rectangle.
        /// </summary>
        public const string QUERY_POINT_FILTER =
         "SELECT * FROM %s <#GEO#> " +
         "WHERE (%s) ORDER BY %s";

        /// <summary>
        ///   Delete record identified by id operation.
        /// </summary>
        public const int ID_DELETE_UID = 32;

        /// <summary>
        ///   Delete record identified by id.
        /// </summary>
        public const string DELETE_UID=
         "DELETE FROM %s WHERE %s=%d";

        /// <summary>
        ///   Delete record identified by filter operation.
        /// </summary>
        public const int ID_DELETE_FILTER = 33;

        /// <summary>
        ///   Delete record identified by filter.
        /// </summary>
        public const string DELETE_FILTER=
         "DELETE FROM %s WHERE %s";

        /// <summary>
        ///   UPDATE Map catalog table.
        /// </summary>
        public const int ID_UPDATE_MAPCATALOG = 34;

        /// <summary>
        ///   UPDATE MapCatalog Extent.
        /// </summary>
        public const string UPDATE_MAPCATALOG = "UPDATE %s " +
                                "SET [<#SPATIALTYPE#>]='%s', [<#DB_X_LL#>]=%s,[<#DB_Y_LL#>]=%s, " +
                                "[<#DB_X_UR#>]=%s,[<#DB_Y_UR#>]=%s WHERE %s";

        /// <summary>
        ///   UPDATE Colum statistics.
        /// </summary>
        public const int ID_UPDATE_STATISTICS = 35;

        /// <summary>
        ///   UPDATE statistics.
        /// </summary>
        public const string UPDATE_STATISTICS=
         "UPDATE STATISTICS [%s]";

        /// <summary>
        ///   STRING Source.
        /// </summary>
        public const int ID_PARAMS_PAIRS = 36;

        /// <summary>
        ///   Parameterized pair values with [<#SW_MEMBER#>] and <#SW_GEOMETRY#>.
        /// </summary>
        public const string PARAMS_PAIRS =
         "<#SW_MEMBER#>=:<#SW_MEMBER#>,<#SW_GEOMETRY#>=:<#SW_GEOMETRY#>";

        /// <summary>
        ///   STRING Parameterized pair values operation.
        /// </summary>
        public const int ID_PARAMS_PAIRS_POINT = 37;

        /// <summary>
        ///   Parameterized pair values with MI_SQL_REC_NUM, MI_SQL_X, MIY.
        /// </summary>
        public const string PARAMS_PAIRS_POINT =
         "<#MI_SQL_REC_NUM#>=:<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>=:<#MI_SQL_X#>,<#MI_SQL_Y#>=:<#MI_SQL_Y#>";

        /// <summary>
        ///   STRING Columns.
        /// </summary>
        public const int ID_COLUMNS = 38;

        /// <summary>
        ///   Coluns with [<#SW_MEMBER#>] and <#SW_GEOMETRY#>.
        /// </summary>
        public const string COLUMNS =
         "<#SW_MEMBER#>,<#SW_GEOMETRY#>";

        /// <summary>
        ///   STRING Parameters.
        /// </summary>
        public const int ID_PARAMS = 39;

        /// <summary>
        ///   Colum parameters with :[<#SW_MEMBER#>] and :<#SW_GEOMETRY#>.
        /// </summary>
        public const string PARAMS =
         ":<#SW_MEMBER#>,:<#SW_GEOMETRY#>";

        /// <summary>
        ///   STRING Columns.
        /// </summary>
        public const int ID_COLUMNS_POINT = 40;

        /// <summary>
        ///   Coluns with MI_SQL_REC_NUM, MI_SQL_X, MI_SQL_Y.
        /// </summary>
        public const string COLUMNS_POINT =
         "<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>,<#MI_SQL_Y#>";


        /// <summary>
        ///   STRING Parameters.
        /// </summary>
        public const int ID_PARAMS_POINT = 41;

        /// <summary>
        ///   Colum parameters with :MI_SQL_REC_NUM, :MI_SQL_X, :MI_SQL_Y.
        /// </summary>
        public const string PARAMS_POINT =
         ":<#MI_SQL_REC_NUM#>,:<#MI_SQL_X#>,:<#MI_SQL_Y#>";

        /// <summary>
        ///   Update query with parameterized values. This query will be used
        ///   for every database execution so, because of this it shouldn't
        ///   have real data values in query string (only parameters before
        ///   execute operation).
        /// </summary>
        public const int ID_UPDATE = 42;

        /// <summary>
        ///   Update statement.
        /// </summary>
        public const string UPDATE =
         "UPDATE %s SET %s WHERE %s=:%s";

        /// <summary>
        ///   STRING Parameters suffix.
        /// </summary>
        public const int ID_RETURNING = 43;

        /// <summary>
        ///   RETURNING clause to store to GEOMETRY field.
        /// </summary>
        public const string RETURNING =
         "returning <#SW_GEOMETRY#> into :<#SW_GEOMETRY#>";

        /// <summary>
        ///   STRING Parameters.
        /// </summary>
        public const int ID_SELECT_TEMP = 44;

        /// <summary>
        ///   SELECT into a specified table.
        /// </summary>
        public const string SELECT_TEMP =
         "SELECT * FROM temp%s#%s";

        /// <summary>
        ///   Operation to put wkb stream in binary column of a table.
        /// </summary>
        public const int ID_INSERT_TEMP_WKB = 45;

        /// <summary>
        ///   Operation to put wkb stream in binary column of a table.
        /// </summary>
        public const string INSERT_TEMP_WKB =
         "SELECT CAST(0x%s AS <#BLOB#>)" +
         " AS <#SW_GEOMETRY#> INTO temp%s#WKB";

        /// <summary>
        ///   Operation to geometry from binary in stream table inside a
        ///   procedure to eliminate streaming operation.
        /// </summary>
        public const int ID_INSERT_TEMP_GEOMETRY = 46;

        /// <summary>
        ///   Operation to geometry from binary in stream table inside a
        ///   procedure to eliminate streaming operation.
        /// </summary>
        public const string INSERT_TEMP_GEOMETRY =
         "sp_spatial_query " +
         "'SELECT HG_GeometryFromBinary(<#SW_GEOMETRY#>)" +
         " AS <#SW_GEOMETRY#> INTO " +
         "temp%s#SW_GEOMETRY FROM temp%s#WKB'";

        /// <summary>
        ///   Operation to geometry from binary in stream table inside a
        ///   procedure to eliminate streaming operation.
        /// </summary>
        public const int ID_INSERT_TEMP_SPATIAL = 47;

        /// <summary>
        ///   Operation to geometry from binary in stream table inside a
        ///   procedure to eliminate streaming operation.
        /// </summary>
        public const string INSERT_TEMP_SPATIAL =
         "sp_spatial_query " +
         "'SELECT HG_GetString(HG_GeometryFromBinary(<#SW_GEOMETRY#>))" +
         " AS <#SW_GEOMETRY#> INTO " +
         "temp%s#ST_SPATIAL FROM temp%s#WKB'";

        /// <summary>
        ///   Update by s_geom string operation.
        /// </summary>
        public const int ID_UPDATE_FROM_TEMP = 48;

        /// <summary>
        ///   UPDATE from temporary table to destination table.
        /// </summary>
        public const string UPDATE_FROM_TEMP=
         "UPDATE %s " +
         "SET <#SW_GEOMETRY#>=(SELECT " +
         "<#SW_GEOMETRY#> " +
         "FROM temp%s#SW_GEOMETRY) WHERE <#SW_MEMBER#>=%d";

        /// <summary>
        ///   Insert into MapCatalog operation.
        /// </summary>
        public const int ID_INSERT_MAPCATALOG = 49;

        /// <summary>
        ///   INSERT INTO mapinfo_catalog.
        /// </summary>
        public const string INSERT_MAPCATALOG=
 "INSERT INTO %s (" +
 "[<#SPATIALTYPE#>],[<#TABLENAME#>], " +
 "[<#OWNERNAME#>],[<#SPATIALCOLUMN#>], " +
 "[<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>], " +
 "[<#COORDINATESYSTEM#>],[<#SYMBOL#>], " +
 "[<#XCOLUMNNAME#>],[<#YCOLUMNNAME#>]) " +
 "VALUES(%s,'%s','%s','%s', " +
 "%s,%s,%s,%s," +
 "'','','%s','%s')";

        /// <summary>
        ///   SET IDENTITY_INSERT.
        /// </summary>
        public const int ID_IDENTITY_INSERT = 50;

        /// <summary>
        ///   SET IDENTITY_INSERT.
        /// </summary>
        public const string IDENTITY_INSERT=
         "SET IDENTITY_INSERT %s ON INSERT INTO %s ( " +
         "<#SW_MEMBER#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";

        /// <summary>
        ///   SELECT @@IDENTITY.
        /// </summary>
        public const int ID_SELECT_IDENTITY = 51;

        /// <summary>
        ///   SELECT @@IDENTITY.
        /// </summary>
        public const string SELECT_IDENTITY=
         "SELECT @@IDENTITY AS '<#SW_MEMBER#>'";

        /// <summary>
        ///   INSERT operation.
        /// </summary>
        public const int ID_INSERT_COLUMNS = 52;

        /// <summary>
        ///   INSERT with specifies columns.
        /// </summary>
        public const string INSERT_COLUMNS=
         "INSERT INTO %s ( %s ) VALUES ( %s )";

        /// <summary>
        ///   INSERT operation.
        /// </summary>
        public const int ID_INSERT = 53;

        /// <summary>
        ///   INSERT operation.
        /// </summary>
        public const string INSERT=
         "INSERT INTO %s VALUES ( %s )";

        /// <summary>
        ///   DELETE column operation.
        /// </summary>
        public const int ID_DROP_COLUMN = 54;

        /// <summary>
        ///   Delete column .
        /// </summary>
        public  const string DROP_COLUMN=
        "ALTER TABLE %s <#DROP COLUMN#> [%s]";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_STRING = 55;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ADD_COLUMN_STRING =
         "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ALTER_COLUMN_STRING = 56;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ALTER_COLUMN_STRING =
         "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_DATE = 57;

        /// <summary>
        ///   ADD DATE COLUMN .
        /// </summary>
        public const string ADD_COLUMN_DATE =
         "ALTER TABLE %s ADD [%s] <#DATE#>";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_BOOLEAN = 58;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ADD_COLUMN_BOOLEAN =
         "ALTER TABLE %s ADD [%s] <#BIT#>";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_INTEGER = 59;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ADD_COLUMN_INTEGER =
         "ALTER TABLE %s ADD [%s] <#INTEGER#>";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_BIGINT = 60;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ADD_COLUMN_BIGINT =
         "ALTER TABLE %s ADD %s <#BIGINT#>";

        /// <summary>
        ///   ADD COLUMN operation.
        /// </summary>
        public const int ID_ADD_COLUMN_FLOAT = 61;

        /// <summary>
        ///   ADD COLUMN .
        /// </summary>
        public const string ADD_COLUMN_FLOAT =
         "ALTER TABLE %s ADD [%s] <#DOUBLE#>";

        /// <summary>
        ///   Equal clause format.
        /// </summary>
        public const int ID_FILTER_UID = 62;

        /// <summary>
        ///   '%s=%d'.
        /// </summary>
        public const string FILTER_UID=
         "%s=%d";

        /// <summary>
        ///   BETWEEN clause format.
        /// </summary>
        public const int ID_FILTER_UID_RANGE = 63;

        /// <summary>
        ///   '(%s>=%d) and (%s<=%d)'.
        /// </summary>
        public const string FILTER_UID_RANGE =
         "(%s>=%d) and (%s<=%d)";

        /// <summary>
        ///   WHERE clause with table.
        /// </summary>
        public const int ID_FILTER_TABLE = 64;

        /// <summary>
        ///   '<#TABLENAME#>='%s''
        /// </summary>
        public const string FILTER_TABLE=
         "<#TABLENAME#>='%s'";

        /// <summary>
        ///   WHERE clause with table and owner.
        /// </summary>
        public const int ID_FILTER_TABLE_OWNER = 65;

        /// <summary>
        ///   '<#TABLENAME#>='%s' AND <#OWNERNAME#>='%s''
        /// </summary>
        public const string FILTER_TABLE_OWNER =
         "<#TABLENAME#>='%s' AND <#OWNERNAME#>='%s'";

        /// <summary>
        ///   Macro for maximum column name length.
        /// </summary>
        public const int ID_MAX_NAMELENGTH = 66;

        /// <summary>
        ///   MAX_COLUMN_NAME_LENGTH.
        /// </summary>
        public const string MAX_NAMELENGTH=
         "<#MAX_NAMELENGTH#>";

        /// <summary>
        ///   Macro for clause with mapcatalog.
        /// </summary>
        public const int ID_LLX = 67;

        /// <summary>
        ///   LLX.
        /// </summary>
        public const string LLX=
         "<#LLX#>";

        /// <summary>
        ///   Macro for clause with mapcatalog.
        /// </summary>
        public const int ID_LLY = 68;

        /// <summary>
        ///   LLY.
        /// </summary>
        public const string LLY=
         "<#LLY#>";

        /// <summary>
        ///   Macro for clause with mapcatalog.
        /// </summary>
        public const int ID_URX = 69;

        /// <summary>
        ///   URX.
        /// </summary>
        public const string URX=
         "<#URX#>";

        /// <summary>
        ///   Macro for clause with mapcatalog.
        /// </summary>
        public const int ID_URY = 70;

        /// <summary>
        ///   URY).
        /// </summary>
        public const string URY=
         "<#URY#>";

        /// <summary>
        ///   Macro for DB columns.
        /// </summary>
        public const int ID_DB_X_LL = 71;

        /// <summary>
        ///   DB LX.
        /// </summary>
        public const string DB_X_LL=
         "<#DB_X_LL#>";

        /// <summary>
        ///   Macro for DB columns.
        /// </summary>
        public const int ID_DB_Y_LL = 72;

        /// <summary>
        ///   DB LY).
        /// </summary>
        public const string DB_Y_LL =
         "<#DB_Y_LL#>";

        /// <summary>
        ///   Macro for DB columns.
        /// </summary>
        public const int ID_DB_X_UR = 73;

        /// <summary>
        ///   DB UX.
        /// </summary>
        public const string DB_X_UR =
         "<#DB_X_UR#>";

        /// <summary>
        ///   Macro for DB columns.
        /// </summary>
        public const int ID_DB_Y_UR = 74;

        /// <summary>
        ///   DB UY).
        /// </summary>
        public const string DB_Y_UR =
         "<#DB_Y_UR#>";

        /// <summary>
        ///   Macro for SHAPETYPE.
        /// </summary>
        public const int ID_SHAPETYPE = 75;

        /// <summary>
        ///   SHAPETYPE.
        /// </summary>
        public const string SHAPETYPE =
         "<#SHAPETYPE#>";

        /// <summary>
        ///   Macro for TYPE.
        /// </summary>
        public const int ID_SPATIALTYPE = 76;

        /// <summary>
        ///   TYPE.
        /// </summary>
        public const string SPATIALTYPE =
         "<#SPATIALTYPE#>";

        /// <summary>
        ///   Macro for MAPCUATALOG.
        /// </summary>
        public const int ID_MAPCATALOG = 77;

        /// <summary>
        ///   MAPINFO_MAPCATALOG.
        /// </summary>
        public const string MAPCATALOG=
         "[<#MAPINFO_MAPCATALOG#>]";

        /// <summary>
        ///   Macro for OFFICIAL MAPCUATALOG.
        /// </summary>
        public const int ID_MAPCATALOG_OFFICIAL = 78;

        /// <summary>
        ///   MAPINFO.MAPINFO_MAPCATALOG.
        /// </summary>
        public const string MAPCATALOG_OFFICIAL=
         "[<#MAPINFO#>].[<#MAPINFO_MAPCATALOG#>]";

        /// <summary>
        ///   SPATIALCOLUMN.
        /// </summary>
        public const int ID_SPATIALCOLUMN = 79;

        /// <summary>
        ///   SPATIALCOLUMN.
        /// </summary>
        public const string SPATIALCOLUMN=
         "<#SPATIALCOLUMN#>";

        /// <summary>
        ///   TABLENAME.
        /// </summary>
        public const int ID_TABLENAME = 80;

        /// <summary>
        ///   TABLENAME.
        /// </summary>
        public const string TABLENAME =
         "<#TABLENAME#>";

        /// <summary>
        ///   OWNERNAME.
        /// </summary>
        public const int ID_OWNERNAME = 81;

        /// <summary>
        ///   OWNERNAME.
        /// </summary>
        public const string OWNERNAME =
         "<#OWNERNAME#>";

        /// <summary>
        ///   LASTUID.
        /// </summary>
        public const int ID_LASTUID = 82;

        /// <summary>
        ///   LASTUID.
        /// </summary>
        public const string LASTUID =
         "<#LASTUID#>";

        /// <summary>
        ///   SW_MEMBER.
        /// </summary>
        public const int ID_SW_MEMBER = 83;

        /// <summary>
        ///   SW_MEMBER.
        /// </summary>
        public const string SW_MEMBER =
         "<#SW_MEMBER#>";

        /// <summary>
        ///   SW_GEOMETRY.
        /// </summary>
        public const int ID_SW_GEOMETRY = 84;

        /// <summary>
        ///   SW_GEOMETRY.
        /// </summary>
        public const string SW_GEOMETRY =
         "<#SW_GEOMETRY#>";

        /// <summary>
        ///   MI_SQL_MICODE.
        /// </summary>
        public const int ID_MI_SQL_MICODE = 85;

        /// <summary>
        ///   MI_SQL_MICODE.
        /// </summary>
        public const string MI_SQL_MICODE =
         "<#MI_SQL_MICODE#>";

        /// <summary>
        ///   MI_SQL_X.
        /// </summary>
        public const int ID_MI_SQL_X = 86;

        /// <summary>
        ///   MI_SQL_X.
        /// </summary>
        public const string MI_SQL_X =
         "<#MI_SQL_X#>";

        /// <summary>
        ///   MI_SQL_Y.
        /// </summary>
        public const int ID_MI_SQL_Y = 87;

        /// <summary>
        ///   MI_SQL_Y.
        /// </summary>
        public const string MI_SQL_Y =
         "<#MI_SQL_Y#>";

        /// <summary>
        ///   MI_SQL_REC_NUM.
        /// </summary>
        public const int ID_MI_SQL_REC_NUM = 88;

        /// <summary>
        ///   MI_SQL_REC_NUM.
        /// </summary>
        public const string MI_SQL_REC_NUM =
         "<#MI_SQL_REC_NUM#>";

        /// <summary>
        ///   COORDINATESYSTEM.
        /// </summary>
        public const int ID_COORDINATESYSTEM = 89;

        /// <summary>
        ///   COORDINATESYSTEM.
        /// </summary>
        public const string COORDINATESYSTEM =
         "<#COORDINATESYSTEM#>";

        /// <summary>
        ///   ST_SPATIAL.
        /// </summary>
        public const int ID_ST_SPATIAL = 90;

        /// <summary>
        ///   ST_SPATIAL.
        /// </summary>
        public const string ST_SPATIAL =
         "<#ST_SPATIAL#>";

        /// <summary>
        ///   Macro for no column.
        /// </summary>
        public const int ID_NO_COLUMN = 91;

        /// <summary>
        ///   NO_COLUMN.
        /// </summary>
        public const string NO_COLUMN =
         "<#NO_COLUMN#>";

        /// <summary>
        ///   Parser for table prefix.
        /// </summary>
        public const int ID_GEO = 92;

        /// <summary>
        ///   #GEO#.
        /// </summary>
        public const string GEO =
         "<#GEO#>";

       /// <summary>
       ///   Create unique index.
       /// </summary>
       public const int ID_CREATE_UID_INDEX = 93;

        /// <summary>
        ///   Create unique index.
        /// </summary>
        public const string CREATE_UID_INDEX =
         "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])";

        /// <summary>
        ///   Create unique index.
        /// </summary>
        public const int ID_CREATE_UIDEXT_INDEX = 94;

        /// <summary>
        ///   Create unique index.
        /// </summary>
        public const string CREATE_UIDEXT_INDEX =
         "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s " +
         "([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO]," +
         "[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])";

        /// <summary>
        ///   Create temporal index.
        /// </summary>
        public const int ID_CREATE_INDEX_X = 95;

        /// <summary>
        ///   Create temporal index X.
        /// </summary>
        public const string CREATE_INDEX_X =
         "CREATE INDEX [%s_SIX] ON %s ([<#MI_SQL_X#>])";

        /// <summary>
        ///   Create temporal index.
        /// </summary>
        public const int ID_CREATE_INDEX_Y = 96;

        /// <summary>
        ///   Create temporal index Y.
        /// </summary>
        public const string CREATE_INDEX_Y =
         "CREATE INDEX [%s_SIY] ON %s ([<#MI_SQL_Y#>])";

        /// <summary>
        ///   Fields for draw
        ///</summary>
        public const int ID_DRAW_FIELDS = 97;

        /// <summary>
        ///   Fields for draw
        ///</summary>
        public const string DRAW_FIELDS =
         "<#SW_MEMBER#>\r" + "\n" +
         "<#SW_GEOMETRY#>";

        /// <summary>
        ///   Fields for draw
        ///</summary>
        public const int ID_DRAW_FIELDS_POINT = 98;

        /// <summary>
        ///   Fields for draw
        ///</summary>
        public const string DRAW_FIELDS_POINT =
         "<#MI_SQL_REC_NUM#>\r" + "\n" +
         "<#MI_SQL_X#>\r" + "\n" +
         "<#MI_SQL_Y#>";

        /// <summary>
        ///   Character lenght of SQL Constants.
        /// </summary>
        public const int SQL_CONSTANTS_LENGTH = 99;

        /// <summary>
        ///   Size of array of SQL constants.
        /// </summary>
        public const int SQL_CONSTANTS_COUNT = 99;

        /// <summary>
        ///   Rebuild column name from MapInfo to SpatialWare.
        /// </summary>
        public const string MAPINFO_TO_SPATIALWARE =
         "SW_MEMBER=MI_SQL_REC_NUM";

        /// <summary>
        ///   Space constant.
        ///</summary>
        public const string SPACE =
            " ";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_ADJACENT_TO = "ST_Adjacent_To";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_CONTAINED_BY = "ST_Contained_By";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_CONTAINS = "ST_Contains";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_EQUALS = "ST_Equals";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_MEETS = "ST_Meets";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_NOT_EQUALS = "ST_Not_Equals";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_OUTSIDE = "ST_Outside";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_OVERLAPS = "ST_Overlaps";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_WITHIN = "ST_Within";

        /// <summary>
        ///   Functions map.
        /// </summary>
        public const string FN_SPATIAL = "ST_Spatial";

        /// <summary>
        ///   Spatialware column identifier.
        /// </summary>
        public const string COLUMN_SW_MEMBER =  "SW_MEMBER" ;

        /// <summary>
        ///   Spatialware column identifier.
        /// </summary>
        public const string COLUMN_SW_GEOMETRY =  "SW_GEOMETRY";

        /// <summary>
        ///   Table name for temporary results.
        /// </summary>
        public const string TEMP_TABLE_PREFIX = "temp";

        /// <summary>
        ///   Macro identifier.
        /// </summary>
        public const char MACRO_CHAR = '#';
    }

}
