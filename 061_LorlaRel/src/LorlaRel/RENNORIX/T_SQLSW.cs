//=============================================================================
//   T_SQLSW - Constant Object
//=============================================================================

using System;
using Microsoft.Win32;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Various SQL layer constants.
    /// </summary>
    internal class T_SQLSW
    {
        /// <summary>
        ///   Defines a LorlaRel database Retry:const.
        /// </summary>
        public const int SW_RETRY_COUNT = 9;

        /// <summary>
        ///   Defines a LorlaRel database Interval:const.
        /// </summary>
        public const int SW_RETRY_INTERVAL = 100;

        /// <summary>
        ///   Defines a LorlaRel database MaxSQLFetch:const.
        /// </summary>
        public const int SW_GETSHAPE_FETCHED_LIMIT = 100;

        /// <summary>
        /// ID_BEGIN and ID_END bound the numeric IDs below, which run without gaps from 0 to 99.
        /// Each ID_x sits beside the template it names, so adding a template means taking the next
        /// number and raising ID_END to match.
        /// </summary>
        public const int ID_BEGIN = 0;
        /// <summary>
        ///   Defines a LorlaRel database CREATE_MAPINFO_MAPCATALOG_TABLE:const.
        /// </summary>
        public const String CREATE_MAPINFO_MAPCATALOG_TABLE =
            "CREATE TABLE [MAPINFO_MAPCATALOG] ([SPATIALTYPE] <#DOUBLE#> NULL, [<#TABLENAME#>] <#VARCHAR#>(32) NOT NULL, [<#OWNERNAME#>] <#VARCHAR#>(32) NOT NULL, [SPATIALCOLUMN] <#VARCHAR#>(32) NULL, [DB_X_LL] <#DOUBLE#> NULL, [DB_Y_LL] <#DOUBLE#> NULL, [DB_X_UR] <#DOUBLE#> NULL, [DB_Y_UR] <#DOUBLE#> NULL, [COORDINATESYSTEM] <#VARCHAR#>(254) NULL, [SYMBOL] <#VARCHAR#>(254) NULL, [XCOLUMNNAME] <#VARCHAR#>(32) NULL, [YCOLUMNNAME] <#VARCHAR#>(32) NULL, [RENDITIONTYPE] <#INTEGER#> NULL, [RENDITIONCOLUMN] <#VARCHAR#>(32) NULL, [RENDITIONTABLE] <#VARCHAR#>(32) NULL, [NUMBER_ROWS] <#INTEGER#> NULL)";
        public const int ID_CREATE_MAPINFO_MAPCATALOG_TABLE = 0;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_INDEX_MAPCATALOG:const.
        /// </summary>
        public const String CREATE_INDEX_MAPCATALOG = "CREATE UNIQUE INDEX MAPCATALOG_IDX ON [MAPINFO_MAPCATALOG] ([<#TABLENAME#>],[<#OWNERNAME#>])";
        public const int ID_CREATE_INDEX_MAPCATALOG = 1;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_TABLE_GEOMETRY_MSSQL:const.
        /// </summary>
        public const String CREATE_TABLE_GEOMETRY_MSSQL = "CREATE TABLE %s ( [<#SW_MEMBER#>] <#COUNTER#> NOT NULL, [<#SW_GEOMETRY#>] <#ST_SPATIAL#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#SW_MEMBER#>]) )";
        public const int ID_CREATE_TABLE_GEOMETRY_MSSQL = 2;

        /// <summary>
        ///   Defines a LorlaRel database SP_SW_SPATIALIZE_COLUMN:const.
        /// </summary>
        public const String SP_SW_SPATIALIZE_COLUMN = "sp_sw_spatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";
        public const int ID_SP_SW_SPATIALIZE_COLUMN = 3;

        /// <summary>
        ///   Defines a LorlaRel database SP_SW_CREATE_RTREE:const.
        /// </summary>
        public const String SP_SW_CREATE_RTREE = "sp_sw_create_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";
        public const int ID_SP_SW_CREATE_RTREE = 4;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_TABLE_GEOMETRY_MSJET:const.
        /// </summary>
        public const String CREATE_TABLE_GEOMETRY_MSJET = "CREATE TABLE %s ( [<#MI_SQL_REC_NUM#>] <#COUNTER#> NOT NULL, [<#MI_SQL_X#>] <#DOUBLE#> NULL, [<#MI_SQL_Y#>] <#DOUBLE#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#MI_SQL_REC_NUM#>]) )";
        public const int ID_CREATE_TABLE_GEOMETRY_MSJET = 5;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_TABLE_FEATURES;const.
        /// </summary>
        public const String CREATE_TABLE_FEATURES = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )";
        public const int ID_CREATE_TABLE_FEATURES = 6;

        /// <summary>
        ///   Defines a LorlaRel database SP_SW_DROP_RTREE;const.
        /// </summary>
        public const String SP_SW_DROP_RTREE = "sp_sw_drop_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";
        public const int ID_SP_SW_DROP_RTREE = 7;

        /// <summary>
        ///   Defines a LorlaRel database SP_SW_DESPATIALIZE_COLUMN:const.
        /// </summary>
        public const String SP_SW_DESPATIALIZE_COLUMN = "sp_sw_despatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'";
        public const int ID_SP_SW_DESPATIALIZE_COLUMN = 8;

        /// <summary>
        ///   Defines a LorlaRel database DROP_TABLE:const.
        /// </summary>
        public const String DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
        public const int ID_DROP_TABLE = 9;

        /// <summary>
        ///   Defines a LorlaRel database DROP_TABLE_TEMP_WKB;const.
        /// </summary>
        public const String DROP_TABLE_TEMP_WKB = "DROP TABLE temp%s#WKB";
        public const int ID_DROP_TABLE_TEMP_WKB = 10;

        /// <summary>
        ///   Defines a LorlaRel database DROP_TABLE_TEMP_SW_GEOMETRY:const.
        /// </summary>
        public const String DROP_TABLE_TEMP_SW_GEOMETRY = "DROP TABLE temp%s#SW_GEOMETRY";
        public const int ID_DROP_TABLE_TEMP_SW_GEOMETRY = 11;

        /// <summary>
        ///   Defines a LorlaRel database DROP_TABLE_TEMP_ST_SPATIAL:const.
        /// </summary>
        public const String DROP_TABLE_TEMP_ST_SPATIAL = "DROP TABLE temp%s#ST_SPATIAL";
        public const int ID_DROP_TABLE_TEMP_ST_SPATIAL = 12;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_MAPINFO_MAPCATALOG:const.
        /// </summary>
        public const String SELECT_MAPINFO_MAPCATALOG = "SELECT [<#TABLENAME#>],[<#SPATIALTYPE#>] FROM %s";
        public const int ID_SELECT_MAPINFO_MAPCATALOG = 13;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_MAPINFO_MAPCATALOG_WHERE:const.
        /// </summary>
        public const String SELECT_MAPINFO_MAPCATALOG_WHERE = "SELECT * FROM %s WHERE %s";
        public const int ID_SELECT_MAPINFO_MAPCATALOG_WHERE = 14;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_LAST_GEOMETRY_SW_MEMBER;const.
        /// </summary>
        public const String SELECT_LAST_GEOMETRY_SW_MEMBER = "SELECT <#MAX#>([<#SW_MEMBER#>]) <#AS#> <#LASTUID#> FROM %s";
        public const int ID_SELECT_LAST_GEOMETRY_SW_MEMBER = 15;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_GEOMETRY_BLOB_NAME;const.
        /// </summary>
        public const String SELECT_GEOMETRY_BLOB_NAME = "SELECT [<#SPATIALCOLUMN#>], [<#COORDINATESYSTEM#>] FROM %s WHERE %s";
        public const int ID_SELECT_GEOMETRY_BLOB_NAME = 16;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_GEOMETRY_EXTENT;const.
        /// </summary>
        public const String SELECT_GEOMETRY_EXTENT = "SELECT [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>] FROM %s WHERE %s";
        public const int ID_SELECT_GEOMETRY_EXTENT = 17;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_TABLE_ALL:const.
        /// </summary>
        public const String SELECT_TABLE_ALL = "SELECT * FROM %s";
        public const int ID_SELECT_TABLE_ALL = 18;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_TABLE_WHERE:const.
        /// </summary>
        public const String SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s";
        public const int ID_SELECT_TABLE_WHERE = 19;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_UID:const.
        /// </summary>
        public const String SELECT_JOIN_UID = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
        public const int ID_SELECT_JOIN_UID = 20;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_MSSQL:const.
        /// </summary>
        public const String SELECT_JOIN_MSSQL = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_MSSQL = 21;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_MSSQL_DE9IM:const.
        /// </summary>
        public const String SELECT_JOIN_MSSQL_DE9IM = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_MSSQL_DE9IM = 22;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_MSJET:const.
        /// </summary>
        public const String SELECT_JOIN_MSJET = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s";
        public const int ID_SELECT_JOIN_MSJET = 23;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_EX_MSSQL:const.
        /// </summary>
        public const String SELECT_JOIN_EX_MSSQL = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_EX_MSSQL = 24;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_EX_MSSQL_DE9IM:const.
        /// </summary>
        public const String SELECT_JOIN_EX_MSSQL_DE9IM = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_EX_MSSQL_DE9IM = 25;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_EX_MSJET:const.
        /// </summary>
        public const String SELECT_JOIN_EX_MSJET = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s";
        public const int ID_SELECT_JOIN_EX_MSJET = 26;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_MSSQL:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_MSSQL = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> ORDER BY %s',FALSE";
        public const int ID_SELECT_JOIN_NOEXT_MSSQL = 27;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_MSSQL_DE9IM:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_MSSQL_DE9IM = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_NOEXT_MSSQL_DE9IM = 28;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_MSJET:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_MSJET = "SELECT * FROM %s <#GEO#> ORDER BY %s";
        public const int ID_SELECT_JOIN_NOEXT_MSJET = 29;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_EX_MSSQL:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_EX_MSSQL = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) ORDER BY %s',FALSE";
        public const int ID_SELECT_JOIN_NOEXT_EX_MSSQL = 30;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_EX_MSSQL_DE9IM:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_EX_MSSQL_DE9IM = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE";
        public const int ID_SELECT_JOIN_NOEXT_EX_MSSQL_DE9IM = 31;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_JOIN_NOEXT_EX_MSJET:const.
        /// </summary>
        public const String SELECT_JOIN_NOEXT_EX_MSJET = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s";
        public const int ID_SELECT_JOIN_NOEXT_EX_MSJET = 32;

        /// <summary>
        ///   Defines a LorlaRel database DELETE_SHAPE:const.
        /// </summary>
        public const String DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
        public const int ID_DELETE_SHAPE = 33;

        /// <summary>
        ///   Defines a LorlaRel database DELETE_FEATURE_FROM_MAPINFO_MAPCATALOG;const.
        /// </summary>
        public const String DELETE_FEATURE_FROM_MAPINFO_MAPCATALOG = "DELETE FROM %s WHERE %s";
        public const int ID_DELETE_FEATURE_FROM_MAPINFO_MAPCATALOG = 34;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_MAPINFO_MAPCATALOG;const.
        /// </summary>
        public const String UPDATE_MAPINFO_MAPCATALOG = "UPDATE %s SET [<#SPATIALTYPE#>]='%s', [<#DB_X_LL#>]=%s,[<#DB_Y_LL#>]=%s, [<#DB_X_UR#>]=%s,[<#DB_Y_UR#>]=%s WHERE %s";
        public const int ID_UPDATE_MAPINFO_MAPCATALOG = 35;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_STATISTICS_MSSQL:const.
        /// </summary>
        public const String UPDATE_STATISTICS_MSSQL = "UPDATE STATISTICS [%s]";
        public const int ID_UPDATE_STATISTICS_MSSQL = 36;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_DBX_GEO_MSSQL:const.
        /// </summary>
        public const String UPDATE_DBX_GEO_MSSQL = "<#SW_MEMBER#>=:<#SW_MEMBER#>,<#SW_GEOMETRY#>=:<#SW_GEOMETRY#>";
        public const int ID_UPDATE_DBX_GEO_MSSQL = 37;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_DBX_GEO_MSJET:const.
        /// </summary>
        public const String UPDATE_DBX_GEO_MSJET = "<#MI_SQL_REC_NUM#>=:<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>=:<#MI_SQL_X#>,<#MI_SQL_Y#>=:<#MI_SQL_Y#>";
        public const int ID_UPDATE_DBX_GEO_MSJET = 38;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_DBX_VALUE_MSSQL:const.
        /// </summary>
        public const String INSERT_DBX_VALUE_MSSQL = "<#SW_MEMBER#>,<#SW_GEOMETRY#>";
        public const int ID_INSERT_DBX_VALUE_MSSQL = 39;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_DBX_PARAM_MSSQL:const.
        /// </summary>
        public const String INSERT_DBX_PARAM_MSSQL = ":<#SW_MEMBER#>,:<#SW_GEOMETRY#>";
        public const int ID_INSERT_DBX_PARAM_MSSQL = 40;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_DBX_VALUE_MSJET:const.
        /// </summary>
        public const String INSERT_DBX_VALUE_MSJET = "<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>,<#MI_SQL_Y#>";
        public const int ID_INSERT_DBX_VALUE_MSJET = 41;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_DBX_PARAM_MSJET:const.
        /// </summary>
        public const String INSERT_DBX_PARAM_MSJET = ":<#MI_SQL_REC_NUM#>,:<#MI_SQL_X#>,:<#MI_SQL_Y#>";
        public const int ID_INSERT_DBX_PARAM_MSJET = 42;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_DBX:const.
        /// </summary>
        public const String UPDATE_DBX = "UPDATE %s SET %s WHERE %s=:%s";
        public const int ID_UPDATE_DBX = 43;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_DBX_ORA:const.
        /// </summary>
        public const String UPDATE_DBX_ORA = "returning <#SW_GEOMETRY#> into :<#SW_GEOMETRY#>";
        public const int ID_UPDATE_DBX_ORA = 44;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_TEMP:const.
        /// </summary>
        public const String SELECT_TEMP = "SELECT * FROM temp%s#%s";
        public const int ID_SELECT_TEMP = 45;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_INTO_TEMP_WKB:const.
        /// </summary>
        public const String SELECT_INTO_TEMP_WKB = "SELECT CAST(0x%s AS <#BLOB#>) AS <#SW_GEOMETRY#> INTO temp%s#WKB";
        public const int ID_SELECT_INTO_TEMP_WKB = 46;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_INTO_TEMP_SW_GEOMETRY:const.
        /// </summary>
        public const String SELECT_INTO_TEMP_SW_GEOMETRY = "sp_spatial_query 'SELECT HG_GeometryFromBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> INTO temp%s#SW_GEOMETRY FROM temp%s#WKB'";
        public const int ID_SELECT_INTO_TEMP_SW_GEOMETRY = 47;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_INTO_TEMP_ST_SPATIAL:const.
        /// </summary>
        public const String SELECT_INTO_TEMP_ST_SPATIAL = "sp_spatial_query 'SELECT HG_GetString(HG_GeometryFromBinary(<#SW_GEOMETRY#>)) AS <#SW_GEOMETRY#> INTO temp%s#ST_SPATIAL FROM temp%s#WKB'";
        public const int ID_SELECT_INTO_TEMP_ST_SPATIAL = 48;

        /// <summary>
        ///   Defines a LorlaRel database UPDATE_SW_GEOMETRY:const.
        /// </summary>
        public const String UPDATE_SW_GEOMETRY = "UPDATE %s SET <#SW_GEOMETRY#>=(SELECT <#SW_GEOMETRY#> FROM temp%s#SW_GEOMETRY) WHERE <#SW_MEMBER#>=%d";
        public const int ID_UPDATE_SW_GEOMETRY = 49;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_MAPINFO_MAPCATALOG_TABLE:const.
        /// </summary>
        public const String INSERT_MAPINFO_MAPCATALOG_TABLE = "INSERT INTO %s ([<#SPATIALTYPE#>],[<#TABLENAME#>], [<#OWNERNAME#>],[<#SPATIALCOLUMN#>], [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>], [<#COORDINATESYSTEM#>],[<#SYMBOL#>], [<#XCOLUMNNAME#>],[<#YCOLUMNNAME#>]) VALUES(%s,'%s','%s','%s', %s,%s,%s,%s,'','','%s','%s')";
        public const int ID_INSERT_MAPINFO_MAPCATALOG_TABLE = 50;

        /// <summary>
        ///   Defines a LorlaRel database IMPORT_IDENTITY:const.
        /// </summary>
        public const String IMPORT_IDENTITY = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#SW_MEMBER#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";
        public const int ID_IMPORT_IDENTITY = 51;

        /// <summary>
        ///   Defines a LorlaRel database SELECT_IDENTITY:const.
        /// </summary>
        public const String SELECT_IDENTITY = "SELECT @@IDENTITY AS '<#SW_MEMBER#>'";
        public const int ID_SELECT_IDENTITY = 52;

        /// <summary>
        ///   Defines a LorlaRel database INSERT_EXT:const.
        /// </summary>
        public const String INSERT_EXT = "INSERT INTO %s ( %s ) VALUES ( %s )";
        public const int ID_INSERT_EXT = 53;

        /// <summary>
        ///   Defines a LorlaRel database INSERT:const.
        /// </summary>
        public const String INSERT = "INSERT INTO %s VALUES ( %s )";
        public const int ID_INSERT = 54;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_DROP_COLUMN:const.
        /// </summary>
        public const String ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> [%s]";
        public const int ID_ALTER_DROP_COLUMN = 55;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_STRING:const.
        /// </summary>
        public const String ALTER_ADD_STRING = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";
        public const int ID_ALTER_ADD_STRING = 56;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ALTER_STRING:const.
        /// </summary>
        public const String ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int ID_ALTER_ALTER_STRING = 57;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_DATE:const.
        /// </summary>
        public const String ALTER_ADD_DATE = "ALTER TABLE %s ADD [%s] <#DATE#>";
        public const int ID_ALTER_ADD_DATE = 58;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_BOOLEAN:const.
        /// </summary>
        public const String ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD [%s] <#BIT#>";
        public const int ID_ALTER_ADD_BOOLEAN = 59;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_INTEGER:const.
        /// </summary>
        public const String ALTER_ADD_INTEGER = "ALTER TABLE %s ADD [%s] <#INTEGER#>";
        public const int ID_ALTER_ADD_INTEGER = 60;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_BIGINT:const.
        /// </summary>
        public const String ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int ID_ALTER_ADD_BIGINT = 61;

        /// <summary>
        ///   Defines a LorlaRel database ALTER_ADD_FLOAT:const.
        /// </summary>
        public const String ALTER_ADD_FLOAT = "ALTER TABLE %s ADD [%s] <#DOUBLE#>";
        public const int ID_ALTER_ADD_FLOAT = 62;

        /// <summary>
        ///   Defines a LorlaRel database FILTER_UID:const.
        /// </summary>
        public const String FILTER_UID = "%s=%d";
        public const int ID_FILTER_UID = 63;

        /// <summary>
        ///   Defines a LorlaRel database FILTER_UID_WEAK:const.
        /// </summary>
        public const String FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";
        public const int ID_FILTER_UID_WEAK = 64;

        /// <summary>
        ///   Defines a LorlaRel database FILTER_TABLE_MSJET:const.
        /// </summary>
        public const String FILTER_TABLE_MSJET = "<#TABLENAME#>='%s'";
        public const int ID_FILTER_TABLE_MSJET = 65;

        /// <summary>
        ///   Defines a LorlaRel database FILTER_TABLE_MSSQL:const.
        /// </summary>
        public const String FILTER_TABLE_MSSQL = "<#TABLENAME#>='%s' AND <#OWNERNAME#>='%s'";
        public const int ID_FILTER_TABLE_MSSQL = 66;

        /// <summary>
        ///   Defines a LorlaRel database MAX_NAMELENGTH:const.
        /// </summary>
        public const String MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
        public const int ID_MAX_NAMELENGTH = 67;

        /// <summary>
        ///   Defines a LorlaRel database XMIN:const.
        /// </summary>
        public const String XMIN = "<#LLX#>";
        public const int ID_XMIN = 68;

        /// <summary>
        ///   Defines a LorlaRel database XMAX:const.
        /// </summary>
        public const String XMAX = "<#URX#>";
        public const int ID_XMAX = 69;

        /// <summary>
        ///   Defines a LorlaRel database YMIN:const.
        /// </summary>
        public const String YMIN = "<#LLY#>";
        public const int ID_YMIN = 70;

        /// <summary>
        ///   Defines a LorlaRel database YMAX:const.
        /// </summary>
        public const String YMAX = "<#URY#>";
        public const int ID_YMAX = 71;

        /// <summary>
        ///   Defines a LorlaRel database DB_X_LL:const.
        /// </summary>
        public const String DB_X_LL = "<#DB_X_LL#>";
        public const int ID_DB_X_LL = 72;

        /// <summary>
        ///   Defines a LorlaRel database DB_Y_LL:const.
        /// </summary>
        public const String DB_Y_LL = "<#DB_Y_LL#>";
        public const int ID_DB_Y_LL = 73;

        /// <summary>
        ///   Defines a LorlaRel database DB_X_UR:const.
        /// </summary>
        public const String DB_X_UR = "<#DB_X_UR#>";
        public const int ID_DB_X_UR = 74;

        /// <summary>
        ///   Defines a LorlaRel database DB_Y_UR:const.
        /// </summary>
        public const String DB_Y_UR = "<#DB_Y_UR#>";
        public const int ID_DB_Y_UR = 75;

        /// <summary>
        ///   Defines a LorlaRel database SHAPETYPE:const.
        /// </summary>
        public const String SHAPETYPE = "<#SHAPETYPE#>";
        public const int ID_SHAPETYPE = 76;

        /// <summary>
        ///   Defines a LorlaRel database SPATIALTYPE:const.
        /// </summary>
        public const String SPATIALTYPE = "<#SPATIALTYPE#>";
        public const int ID_SPATIALTYPE = 77;

        /// <summary>
        ///   Defines a LorlaRel database MAPINFO_MAPCATALOG:const.
        /// </summary>
        public const String MAPINFO_MAPCATALOG = "[<#MAPINFO_MAPCATALOG#>]";
        public const int ID_MAPINFO_MAPCATALOG = 78;

        /// <summary>
        ///   Defines a LorlaRel database MAPINFO_MAPINFO_MAPCATALOG:const.
        /// </summary>
        public const String MAPINFO_MAPINFO_MAPCATALOG = "[<#MAPINFO#>].[<#MAPINFO_MAPCATALOG#>]";
        public const int ID_MAPINFO_MAPINFO_MAPCATALOG = 79;

        /// <summary>
        ///   Defines a LorlaRel database SPATIALCOLUMN:const.
        /// </summary>
        public const String SPATIALCOLUMN = "<#SPATIALCOLUMN#>";
        public const int ID_SPATIALCOLUMN = 80;

        /// <summary>
        ///   Defines a LorlaRel database TABLE_NAME:const.
        /// </summary>
        public const String TABLE_NAME = "<#TABLENAME#>";
        public const int ID_TABLE_NAME = 81;

        /// <summary>
        ///   Defines a LorlaRel database OWNER_NAME:const.
        /// </summary>
        public const String OWNER_NAME = "<#OWNERNAME#>";
        public const int ID_OWNER_NAME = 82;

        /// <summary>
        ///   Defines a LorlaRel database LASTUID:const.
        /// </summary>
        public const String LASTUID = "<#LASTUID#>";
        public const int ID_LASTUID = 83;

        /// <summary>
        ///   Defines a LorlaRel database UID:const.
        /// </summary>
        public const String UID = "<#SW_MEMBER#>";
        public const int ID_UID = 84;

        /// <summary>
        ///   Defines a LorlaRel database GEOMETRY:const.
        /// </summary>
        public const String GEOMETRY = "<#SW_GEOMETRY#>";
        public const int ID_GEOMETRY = 85;

        /// <summary>
        ///   Defines a LorlaRel database MI_SQL_MICODE:const.
        /// </summary>
        public const String MI_SQL_MICODE = "<#MI_SQL_MICODE#>";
        public const int ID_MI_SQL_MICODE = 86;

        /// <summary>
        ///   Defines a LorlaRel database MI_SQL_X:const.
        /// </summary>
        public const String MI_SQL_X = "<#MI_SQL_X#>";
        public const int ID_MI_SQL_X = 87;

        /// <summary>
        ///   Defines a LorlaRel database MI_SQL_Y:const.
        /// </summary>
        public const String MI_SQL_Y = "<#MI_SQL_Y#>";
        public const int ID_MI_SQL_Y = 88;

        /// <summary>
        ///   Defines a LorlaRel database MI_SQL_REC_NUM:const.
        /// </summary>
        public const String MI_SQL_REC_NUM = "<#MI_SQL_REC_NUM#>";
        public const int ID_MI_SQL_REC_NUM = 89;

        /// <summary>
        ///   Defines a LorlaRel database COORDINATESYSTEM:const.
        /// </summary>
        public const String COORDINATESYSTEM = "<#COORDINATESYSTEM#>";
        public const int ID_COORDINATESYSTEM = 90;

        /// <summary>
        ///   Defines a LorlaRel database ST_SPATIAL_OBJECT:const.
        /// </summary>
        public const String ST_SPATIAL_OBJECT = "<#ST_SPATIAL#>";
        public const int ID_ST_SPATIAL_OBJECT = 91;

        /// <summary>
        ///   Defines a LorlaRel database NO_COLUMN:const.
        /// </summary>
        public const String NO_COLUMN = "<#NO_COLUMN#>";
        public const int ID_NO_COLUMN = 92;

        /// <summary>
        ///   Defines a LorlaRel database GEO:const.
        /// </summary>
        public const String GEO = "<#GEO#>";
        public const int ID_GEO = 93;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_INDEX_UID:const.
        /// </summary>
        public const String CREATE_INDEX_UID = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])";
        public const int ID_CREATE_INDEX_UID = 94;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_INDEX_UIDEXT:const.
        /// </summary>
        public const String CREATE_INDEX_UIDEXT = "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s ([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO],[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])";
        public const int ID_CREATE_INDEX_UIDEXT = 95;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_INDEX_MI_SQL_X:const.
        /// </summary>
        public const String CREATE_INDEX_MI_SQL_X = "CREATE INDEX [%s_SIX] ON %s ([<#MI_SQL_X#>])";
        public const int ID_CREATE_INDEX_MI_SQL_X = 96;

        /// <summary>
        ///   Defines a LorlaRel database CREATE_INDEX_MI_SQL_Y:const.
        /// </summary>
        public const String CREATE_INDEX_MI_SQL_Y = "CREATE INDEX [%s_SIY] ON %s ([<#MI_SQL_Y#>])";
        public const int ID_CREATE_INDEX_MI_SQL_Y = 97;

        /// <summary>
        ///   Defines a LorlaRel database FIELDS_MSSQL:const.
        /// </summary>
        public const String FIELDS_MSSQL = "<#SW_MEMBER#>\r\n<#SW_GEOMETRY#>";
        public const int ID_FIELDS_MSSQL = 98;

        /// <summary>
        ///   Defines a LorlaRel database FIELDS_MSJET:const.
        /// </summary>
        public const String FIELDS_MSJET = "<#MI_SQL_REC_NUM#>\r\n<#MI_SQL_X#>\r\n<#MI_SQL_Y#>";
        public const int ID_FIELDS_MSJET = 99;

        /// <summary>
        /// ID_END equals the last ID in use, so the range is inclusive.
        /// </summary>
        public const int ID_END = 99;


        /// <summary>
        ///   Defines a LorlaRel database GIS_SQL_DIALECT_EXT_MSJET:const.
        /// </summary>
        public const string GIS_SQL_DIALECT_EXT_MSJET =
            "SW_MEMBER=MI_SQL_REC_NUM";

        /// <summary>
        ///   Defines a LorlaRel database GIS_SQL_DIALECT_EXT_MSSQL:const.
        /// </summary>
        public const string GIS_SQL_DIALECT_EXT_MSSQL =
            "";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_ADJACENT_TO:const.
        /// </summary>
        public const string SW_RELATE_ST_ADJACENT_TO =
            "ST_Adjacent_To";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_CONTAINED_BY:const.
        /// </summary>
        public const string SW_RELATE_ST_CONTAINED_BY =
            "ST_Contained_By";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_CONTAINS:const.
        /// </summary>
        public const string SW_RELATE_ST_CONTAINS =
            "ST_Contains";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_EQUALS:const.
        /// </summary>
        public const string SW_RELATE_ST_EQUALS =
            "ST_Equals";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_MEETS:const.
        /// </summary>
        public const string SW_RELATE_ST_MEETS =
            "ST_Meets";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_NOT_EQUALS:const.
        /// </summary>
        public const string SW_RELATE_ST_NOT_EQUALS =
            "ST_Not_Equals";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_OUTSIDE:const.
        /// </summary>
        public const string SW_RELATE_ST_OUTSIDE =
            "ST_Outside";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_OVERLAPS:const.
        /// </summary>
        public const string SW_RELATE_ST_OVERLAPS =
            "ST_Overlaps";

        /// <summary>
        ///   Defines a LorlaRel database SW_RELATE_ST_WITHIN:const.
        /// </summary>
        public const string SW_RELATE_ST_WITHIN =
            "ST_Within";

        /// <summary>
        ///   Defines a LorlaRel database ST_SPATIAL:const.
        /// </summary>
        public const string SW_SQL_ST_SPATIAL =
            "ST_Spatial";

        /// <summary>
        ///   Defines a LorlaRel database SW_SQL_SW_MEMBER:const.
        /// </summary>
        public const string SW_SQL_SW_MEMBER =
            "SW_MEMBER";
        /// <summary>
        ///   Defines a LorlaRel database SW_SQL_SW_GEOMETRY:const.
        /// </summary>
        public const string SW_SQL_SW_GEOMETRY =
            "SW_GEOMETRY";

        /// <summary>
        ///   Defines a LorlaRel database TEMP:const.
        /// </summary>
        public const string SW_SQL_TEMP =
            "temp";

        /// <summary>
        ///   Defines a LorlaRel database HASH:const.
        /// </summary>
        public const char SW_SQL_HASH =
            '#';
    }

}
