using System;
#if HAS_SYSDATA            
using System.Data.SqlClient;
#endif

#if DOTNET_V11
#endif

namespace LorlaRel.RENNORIX
{
        internal class T_SQLMSS
        {
                /// <summary>
                /// Default retry count for a connection.
                /// </summary>
                public const int MSS_RETRY_COUNT = 9;

                /// <summary>
                /// Default retry interval for a connection.
                /// </summary>
                public const int MSS_RETRY_INTERVAL    = 100;

                /// <summary>
                /// Limit number of rows fetched by <c>GetShape</c> method.
                /// </summary>
                public const int MSS_GETSHAPE_FETCHED_LIMIT = 500;

                /// <summary>
                /// First identifier of defined constants.
                /// </summary>
                public const int ID_BEGIN              = 0 ;
                public const string CREATE_TABLE_GEOMETRY_KATMAI  = 
                    "CREATE TABLE %s ( %s <#INTEGER#> <#NOT NULL PRIMARY KEY#>," +
	                "%s %s )" ;
                /// <summary>
                /// Get create table geometry Katmai or from  fragment..
                /// </summary>
                public const int ID_CREATE_TABLE_GEOMETRY_KATMAI   = 1 ;
                public const string DROP_TABLE              = "DROP TABLE <#IF_EXISTS#> %s" ;
                /// <summary>
                /// Get drop table fragment.
                /// </summary>
                public const int ID_DROP_TABLE               = 2 ;
                public const string SELECT_GEOMETRY_COLUMNS_TABLE   = 
					"select o.name as tablename, c.name as <#geomcolumn#>, t.name as typename from sysobjects o, syscolumns c, systypes t" +
					" where o.type in ('U','V') and ( t.name = 'geometry' or t.name = 'geography' ) and lower(o.name) = lower('%s')" +
					" and o.id = c.id and c.xusertype=t.xusertype" ;

                /// <summary>
                /// Get retrieve geometry/geography table fragment.
                /// </summary>
                public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE     = 3 ;
                public const string SELECT_TABLE_PRIMARY_KEY     = 
					"SELECT [name] FROM syscolumns WHERE [id] IN (SELECT [id] FROM sysobjects WHERE [name]='%s') " +
					"AND colid IN (SELECT SIK.colid FROM sysindexkeys SIK JOIN sysobjects SO ON SIK.[id] = SO.[id] " +
					"WHERE SIK.indid = 1  AND SO.[name] = '%s')" ;

                /// <summary>
                /// Get retrieve table primary key.
                /// </summary>
                public const int ID_SELECT_TABLE_PRIMARY_KEY      = 4 ;
                public const string SELECT_GEOMETRY_COLUMNS_TABLE_ALL   = 
                    "SELECT DISTINCT TABLE_NAME+';'+TABLE_SCHEMA as TABLE_NAME FROM information_schema.columns" +
	                " WHERE data_type IN('geography', 'geometry')" ;
                /// <summary>
                /// Get retrieve all geometry tables fragment.
                /// </summary>
                public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL     = 5 ;
                public const string SELECT_GEOMETRY_MAX_GID        = "SELECT <#MAX#>(%s) <#AS#> <#MAX_GID#> FROM %s";

                /// <summary>
                /// Get high geometry field value.
                /// </summary>
                public const int ID_SELECT_GEOMETRY_MAX_GID          = 6 ;

                /// <summary>
                /// Get body high geometry value.
                /// </summary>
                public const string MAX_GID  = "<#MAX_GID#>";

                /// <summary>
                /// Get high geometry field name.
                /// </summary>
                public const int ID_MAX_GID        = 7 ;
                public const string SELECT_GEOMETRY_EXTENT           = 
                    "select si.name, t.bounding_box_xmin AS XMIN, t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX, t.bounding_box_ymax AS YMAX from " +
                    "sys.spatial_index_tessellations t,sys.objects o,sys.spatial_indexes  si where o.name = '%s' and " +
                    "t.object_id = o.object_id and si.object_id = o.object_id " ;

                /// <summary>
                /// Retrieve geometry extent index if exists.
                /// </summary>
                public const int ID_SELECT_GEOMETRY_EXTENT         = 8 ;
                public const string SELECT_GEOMETRY_EXTENT_EX          = 
                    "select min( %s.STEnvelope().STPointN(1).STX ) AS XMIN," +
                    "        min( %s.STEnvelope().STPointN(1).STY ) AS YMIN," +
                    "        max( %s.STEnvelope().STPointN(3).STX ) AS XMAX," +
                    "        max( %s.STEnvelope().STPointN(3).STY ) AS YMAX from %s" ;

                /// <summary>
                /// get geometry extent (envelopes' union) when Spatial Index does
                /// not exist.
                /// </summary>
                public const int ID_SELECT_GEOMETRY_EXTENT_EX        = 9 ;
                public const string MIN_XMIN          = "<#XMIN#>";
                /// <summary>
                /// Get Xmin value.
                /// </summary>
                public const int ID_MIN_XMIN        = 10 ;
                public const string MIN_YMIN          = "<#YMIN#>";
                /// <summary>
                /// Get Ymin value.
                /// </summary>
                public const int ID_MIN_YMIN         = 11 ;
                public const string MAX_XMAX          = "<#XMAX#>";
                /// <summary>
                /// Get Xmax value.
                /// </summary>
                public const int ID_MAX_XMAX         = 12 ;
                public const string MAX_YMAX          = "<#YMAX#>";
                /// <summary>
                /// Get Ymax value.
                /// </summary>
                public const int ID_MAX_YMAX         = 13 ;
                public const string SELECT_TABLE_ALL     = "SELECT * FROM %s WHERE %s";
                /// <summary>
                /// Get select all without geometry column.
                /// </summary>
                public const int ID_SELECT_TABLE_ALL      = 14 ;
                public const string SELECT_TABLE_WHERE     = "SELECT * FROM %s WHERE %s";
                /// <summary>
                /// Get select all where statement.
                /// </summary>
                public const int ID_SELECT_TABLE_WHERE      = 15 ;
                public const string SELECT_VIEW_STRUCTURE     = "SELECT * FROM %s C, %s V WHERE C.%s=0 AND C.%s=V.%s";
                /// <summary>
                /// Get select view structure.
                /// </summary>
                public const int ID_SELECT_VIEW_STRUCTURE      = 16 ;
                public const string SELECT_COLUMNS_ATTRIBUTES   = "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'";
                /// <summary>
                /// Get select retrieve attributes information .
                /// </summary>
                public const int ID_SELECT_COLUMNS_ATTRIBUTES     = 17 ;
                public const string SELECT_COLUMNS_ATTRIBUTES_EX=  "select column_name, is_nullable, column_default from information_schema.columns where table_name='%s'";
                /// <summary>
                /// Get select retrieve attribute info if table schema is not defined .
                /// </summary>
                public const int ID_SELECT_COLUMNS_ATTRIBUTES_EX     = 18 ;
                public const string SELECT_JOIN_UID     = "SELECT %s FROM %s <#GEO#> WHERE  (<#GEO#>.%s=%d)";
                /// <summary>
                /// Get select part for Katmai join UID .
                /// </summary>
                public const int ID_SELECT_JOIN_UID      = 19 ;
                public const string SELECT_JOIN_DE9IM      =
                    "SELECT %s FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
                /// <summary>
                /// Get select part for Katmai join.
                /// </summary>
                public const int ID_SELECT_JOIN_DE9IM       = 20 ;
                public const string SELECT_JOIN_VIEW_DE9IM    = 
                    "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
                /// <summary>
                /// Get select part for Katmai join view.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_DE9IM     = 21 ;
                public const string SELECT_JOIN_KATMAI     = "SELECT %s FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
                /// <summary>
                /// Get select part for Katmai join.
                /// </summary>
                public const int ID_SELECT_JOIN_KATMAI      = 22 ;
                public const string SELECT_JOIN_VIEW_KATMAI   = 
                    "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
                /// <summary>
                /// Get select part for Katmai join view.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_KATMAI    = 23 ;
                public const string SELECT_JOIN_EX_DE9IM   = 
                    "SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

                /// <summary>
                /// Get select part for Katmai join EX.
                /// </summary>
                public const int ID_SELECT_JOIN_EX_DE9IM    = 24 ;
                public const string SELECT_JOIN_VIEW_EX_DE9IM    = 
                    "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  AND <#GEO#>.%s=V.%s %s";

                /// <summary>
                /// Get select part for Katmai join EX view.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_EX_DE9IM     = 25 ;
                public const string SELECT_JOIN_EX_KATMAI     =
                    "SELECT %s FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

                /// <summary>
                /// Get select part for Katmai join EX.
                /// </summary>
                public const int ID_SELECT_JOIN_EX_KATMAI      = 26 ;
                public const string SELECT_JOIN_VIEW_EX_KATMAI   = 
                    "SELECT %s,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
                /// <summary>
                /// Get select part for Katmai join EX view.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_EX_KATMAI    = 27 ;

                public const string SELECT_JOIN_NOEXT_DE9IM     = "SELECT %s FROM %s <#GEO#> WHERE %s %s";

                /// <summary>
                /// Get select part for Katmai join without extent.
                /// </summary>
                public const int ID_SELECT_JOIN_NOEXT_DE9IM      = 28 ;
                public const string SELECT_JOIN_VIEW_NOEXT_DE9IM   = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
                /// <summary>
                /// Get select part for Katmai join view wihout extent.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_NOEXT_DE9IM    = 29 ;
                public const string SELECT_JOIN_NOEXT_KATMAI    = "SELECT %s FROM %s <#GEO#> %s";

                /// <summary>
                /// Get select part for Katmai join without extent.
                /// </summary>
                public const int ID_SELECT_JOIN_NOEXT_KATMAI     = 30 ;
                public const string SELECT_JOIN_VIEW_NOEXT_KATMAI   = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";

                /// <summary>
                /// Get select part for Katmai join view without extent.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_NOEXT_KATMAI     = 31 ;
                public const string SELECT_JOIN_NOEXT_EX_DE9IM     = "SELECT %s FROM %s <#GEO#> WHERE %s AND %s %s";

                /// <summary>
                /// Get select part for Katmai join EX without extent.
                /// </summary>
                public const int ID_SELECT_JOIN_NOEXT_EX_DE9IM      = 32 ;
                public const string SELECT_JOIN_VIEW_NOEXT_EX_DE9IM    = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
                /// <summary>
                /// Get select part for Katmai join EX view wihout extent.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_NOEXT_EX_DE9IM     = 33 ;
                public const string SELECT_JOIN_NOEXT_EX_KATMAI      = "SELECT %s FROM %s <#GEO#> WHERE %s %s";
                /// <summary>
                /// Get select part for Katmai join EX without extent.
                /// </summary>
                public const int ID_SELECT_JOIN_NOEXT_EX_KATMAI       = 34 ;
                public const string SELECT_JOIN_VIEW_NOEXT_EX_KATMAI     = "SELECT %s,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

                /// <summary>
                /// Get select part for Katmai join EX view wihout extent.
                /// </summary>
                public const int ID_SELECT_JOIN_VIEW_NOEXT_EX_KATMAI      = 35 ;

                public const string DELETE_SHAPE         = "DELETE FROM %s WHERE %s=%d";
                /// <summary>
                /// Get delete shape SQL statement.
                /// </summary>
                public const int ID_DELETE_SHAPE          = 36 ;
                public const string UPDATE_TABLE          = "UPDATE %s SET %s WHERE %s=%d";
                /// <summary>
                /// Get update table SQL statement.
                /// </summary>
                public const int ID_UPDATE_TABLE           = 37 ;
                public const string INSERT_TABLE          = "INSERT INTO %s (%s) VALUES (%s)";
                /// <summary>
                /// Get insert table statement.
                /// </summary>
                public const int ID_INSERT_TABLE           = 38 ;
                public const string ALTER_DROP_COLUMN     = "ALTER TABLE %s <#DROP COLUMN#> %s";

                /// <summary>
                /// Get alter table drop column SQL statement.
                /// </summary>
                public const int ID_ALTER_DROP_COLUMN      = 39 ;
                public const string ALTER_ADD_STRING     = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_STRING      = 40 ;
                public const string ALTER_ADD_MEMO      = "ALTER TABLE %s ADD %s <#CLOB#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_MEMO       = 41 ;
                public const string ALTER_ALTER_STRING     = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

                /// <summary>
                /// Get alter table alter column SQL statement.
                /// </summary>
                public const int ID_ALTER_ALTER_STRING      = 42 ;
                public const string ALTER_ADD_DATE      = "ALTER TABLE %s ADD %s <#DATE#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_DATE       = 43 ;
                public const string ALTER_ADD_BOOLEAN     = "ALTER TABLE %s ADD %s <#LOGICAL#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_BOOLEAN      = 44 ;
                public const string ALTER_ADD_INTEGER     = "ALTER TABLE %s ADD %s <#INTEGER#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_INTEGER      = 45 ;
                public const string ALTER_ADD_BIGINT     = "ALTER TABLE %s ADD %s <#BIGINT#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_BIGINT      = 46 ;
                public const string ALTER_ADD_FLOAT      = "ALTER TABLE %s ADD %s <#DOUBLE#>";

                /// <summary>
                /// Get alter table add column SQL statement.
                /// </summary>
                public const int ID_ALTER_ADD_FLOAT       = 47 ;
                public const string FILTER_UID     = "%s=%d";

                /// <summary>
                /// Get create filter statement by UID.
                /// </summary>
                public const int ID_FILTER_UID      = 48 ;
                public const string FILTER_UID_WEAK       = "(%s>=%d) and (%s<=%d)";

                /// <summary>
                /// Get create filter statement by UID.
                /// </summary>
                public const int ID_FILTER_UID_WEAK       = 49 ;
                public const string MAX_NAMELENGTH         = "<#MAX_NAMELENGTH#>";

                /// <summary>
                /// Get body max name length value.
                /// </summary>
                public const int ID_MAX_NAMELENGTH          = 50 ;
                public const string MAX_TEXTLENGTH         = "<#MAX_TEXTLENGTH#>";

                /// <summary>
                /// Get body max text length value.
                /// </summary>
                public const int ID_MAX_TEXTLENGTH          = 51 ;
                public const string XMIN           = "<#XMIN#>";

                /// <summary>
                /// Get body Xmin value.
                /// </summary>
                public const int ID_XMIN           = 52 ;
                public const string XMAX           = "<#XMAX#>";

                /// <summary>
                /// Get body Xmax value.
                /// </summary>
                public const int ID_XMAX            = 53 ;
                public const string YMIN            = "<#YMIN#>";

                /// <summary>
                /// Get body Ymin value.
                /// </summary>
                public const int ID_YMIN           = 54 ;
                public const string YMAX           = "<#YMAX#>";

                /// <summary>
                /// Get body Ymax value.
                /// </summary>
                public const int ID_YMAX           = 55 ;
                public const string GEOMETRY_TYPE      = "<#GEOMETRY_TYPE#>";

                /// <summary>
                /// Get body Geometry type value.
                /// </summary>
                public const int ID_GEOMETRY_TYPE       = 56;

                /// <summary>
                /// Get body geometry column name.
                /// </summary>
                public const string F_GEOMETRY_COLUMN        = "<#geomcolumn#>";
                public const int ID_F_GEOMETRY_COLUMN           = 57;

                /// <summary>
                /// Get body table name.
                /// </summary>
                public const string G_TABLE_NAME       = "<#tablename#>";
                public const int ID_G_TABLE_NAME           = 58 ;

                /// <summary>
                /// Get body table name.
                /// </summary>
                public const string F_TABLE_NAME       = "<#F_TABLE_NAME#>";
                public const int ID_F_TABLE_NAME          = 59 ;

                /// <summary>
                /// Get body UID value.
                /// </summary>
                public const string GID          = "<#GID#>";
                public const int ID_GID           = 60 ;

                /// <summary>
                /// Get body GEO string value.
                /// </summary>
                public const string GEO         = "<#GEO#>";
                public const int ID_GEO          = 61 ;

                public const string CREATEINDEX_UID         = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";

                /// <summary>
                /// Get create UID index statement.
                /// </summary>
                public const int ID_CREATEINDEX_UID         = 62 ;

                /// <summary>
                /// Get create index on extent statement Katmai.
                /// </summary>
                public const string CREATEINDEX_GEOMETRY_KATMAI         = 
                    "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) USING GEOMETRY_GRID  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )" ;
                public const int ID_CREATEINDEX_GEOMETRY_KATMAI         = 63 ;

                /// <summary>
                /// Get create index on extent statement Katmai for geography.
                /// </summary>
                public const string CREATEINDEX_GEOGRAPHY_KATMAI         = 
                    "CREATE SPATIAL INDEX %s_SIDX ON %s( %s ) USING GEOGRAPHY_GRID " ;
                public const int ID_CREATEINDEX_GEOGRAPHY_KATMAI         = 64 ;

                /// <summary>
                /// Get drop index on extent statement Katmai.
                /// </summary>
                public const string DROPINDEX_KATMAI         = "DROP INDEX %s_SIDX ON %s";
                public const int ID_DROPINDEX_KATMAI         = 65 ;

                public const string IMPORT_IDENTITY     = 
                    "SET IDENTITY_INSERT %s ON INSERT INTO %s ( %s ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF" ;

                /// <summary>
                /// Get import identity field statement.
                /// </summary>
                public const int ID_IMPORT_IDENTITY        = 66 ;
                public const string SELECT_IDENTITY      = "SELECT @@IDENTITY AS '<#GID#>'";
                /// <summary>
                /// Get select identity statement.
                /// </summary>
                public const int ID_SELECT_IDENTITY       = 67 ;
                /// <summary>
                /// Get count of defined constants.
                /// </summary>
                public const int ID_END            = 67 ;
                public const string GIS_KATMAI_GEOMETRY_TYPE_NAME           = "geometry" ;
                public const string GIS_KATMAI_GEOGRAPHY_TYPE_NAME        = "geography" ;
                public const string GIS_KATMAI_INDEX_COLUMN_NAME              = "gid";
                public const string GIS_KATMAI_GEOMETRY_COLUMN_NAME               = "geom";
        }
}
