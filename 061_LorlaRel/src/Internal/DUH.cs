/*
 * Holds the SQL Anywhere text for a spatial SQL layer as pairs of constants: an integer index with
 * an ms prefix and a template string with the matching s name. The templates mix printf-style
 * placeholders (%s, %d, %.9f), which take table names, ids and coordinates, with <#...#> tokens
 * that are not SQL as written and must be replaced before a statement can run. Several templates
 * are meant to be combined. Some end in AND, and others leave a %s with no separator, so that
 * filters or column lists can be spliced in. The indices run up to 76, and cMAX_ID and cMAX_STRING
 * both equal 77.
 */
namespace Internal {
	using System;
	using System.Security.Cryptography;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX;
	using System.Reflection.Emit;

	#region DUH
	/// <summary>
	/// Structure describing SQL Anywhere dialect 
	/// </summary>
	internal class DUH {
		public const int    cDIALECT_ID                  =  9;
		public const int    cMAX_NAMELENGTH              = 100;
		public const int    cMAX_TABLE_OPTIONS           = 100;
		public const int    msTABLE_CREATE               =  0;
		/// <summary>
		/// The first %s is the table name. The second %s is placed directly after the GEOMETRY
		/// column type with no comma, so any extra column definitions must begin with a comma, e.g.
		/// ",NAME VARCHAR(40)", or be empty. The record number column is the primary key.
		/// </summary>
		public const string sTABLE_CREATE                = "CREATE TABLE %s (<#RECORD_NUMBER#> <#INTEGER#> <#NOT NULL#>,GEOMETRY <#ST_GEOMETRY#>%s,PRIMARY KEY(<#RECORD_NUMBER#>))";
		public const int    msCREATE_DEF_SRID            =  0;
		/// <summary>
		/// The two %d slots receive the spatial reference id and the organization's id, in that
		/// order. The literal name 'Default (unbounded)' must stay equal to the one in
		/// sDEFAULT_SRID, which finds this system again by name.
		/// </summary>
		public const string sCREATE_DEF_SRID             = "CREATE SPATIAL REFERENCE SYSTEM \"Default (unbounded)\" IDENTIFIED BY %d ORGANIZATION 'Sybase' IDENTIFIED BY %d TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED SNAP TO GRID 0.000001 TOLERANCE 0.000001";
		public const int    msCREATE_CS_SRID             =  1;
		/// <summary>
		/// Placeholders in order are the system name, its id, the organization, the organization's
		/// id and the definition text. Snap and tolerance are 0.00001 here, a coarser grid than the
		/// 0.000001 used by the default system.
		/// </summary>
		public const string sCREATE_CS_SRID              = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED SNAP TO GRID 0.00001 TOLERANCE 0.00001 DEFINITION '%s'" ;
		public const int    msCREATE_GEO_SRID            =  2;
		/// <summary>
		/// %.9f prints the semi-major axis and inverse flattening with nine decimals, e.g. 6378137
		/// becomes 6378137.000000000. The angular unit name is wrapped in double quotes.
		/// </summary>
		public const string sCREATE_GEO_SRID             = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d TYPE ROUND EARTH ELLIPSOID SEMI MAJOR AXIS %.9f INVERSE FLATTENING %.9f COORDINATE LATITUDE UNBOUNDED COORDINATE LONGITUDE UNBOUNDED ANGULAR UNIT OF MEASURE \"%s\" DEFINITION '%s'" ;
		public const int    msDROP_TABLE                 =  3;
		public const string sDROP_TABLE                  = "DROP TABLE <#IF_EXISTS#> %s";
		public const int    msTABLE_COLUMNS_ALL          =  4;
		/// <summary>
		/// Reads column names by joining the systable and syscolumn catalog tables on table_id. The
		/// next template adds pkey='Y' to keep only primary-key columns.
		/// </summary>
		public const string sTABLE_COLUMNS_ALL           = "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND table_name='%s'";
		public const int    msTABLE_COLUMNS_PK           =  5;
		public const string sTABLE_COLUMNS_PK            = "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND pkey='Y' AND table_name='%s'";
		public const int    msQUERY_TABLE_SRID           =  6;
		/// <summary>
		/// The first %s sits before the schema test, so it takes either sTABLE_CATALOG_FILTER,
		/// whose text already ends in AND, or an empty string.
		/// </summary>
		public const string sQUERY_TABLE_SRID            = "SELECT * FROM <#ST_GEOMETRY_COLUMNS#> <#GC#>, <#ST_SPATIAL_REFERENCE_SYSTEMS#> <#SR#> WHERE %s <#TABLE_SCHEMA#>='%s' AND <#TABLE_NAME#>='%s' AND <#GC#>.<#SRS_ID#>=<#SR#>.<#SRS_ID#>";
		public const int    msGEOMETRY_TYPE              =  7;
		/// <summary>
		/// TOP 1 means the geometry type is read from a single row only.
		/// </summary>
		public const string sGEOMETRY_TYPE               = "SELECT TOP 1 %s.ST_GeometryType() <#GEOMETRY_TYPE#> FROM %s";
		public const int    msALL_GEOMETRY_COLUMNS       =  8;
		public const string sALL_GEOMETRY_COLUMNS        = "SELECT <#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#GEOMETRY_TYPE_NAME#> FROM <#ST_GEOMETRY_COLUMNS#>";
		public const int    msCURRENT_DATA_TABLE         =  9;
		public const string sCURRENT_DATA_TABLE          = "SELECT CURRENT DATABASE <#TABLE_CATALOG#>, CURRENT_USER <#TABLE_SCHEMA#>";
		public const int    msCS_SYS_TABLE               = 10;
		public const string sCS_SYS_TABLE                = "SELECT * FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE <#SRS_ID#>=%d";
		public const int    msDEFAULT_SRID               = 11;
		public const string sDEFAULT_SRID                = "SELECT <#SRS_ID#> FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE SRS_NAME='Default (unbounded)'";
		public const int    msITERATE_RECORD_NUMBERS     = 12;
		/// <summary>
		/// The MAX result is aliased so that it can be read back by the column name held in
		/// sMAX_RECORD_NUMBERD.
		/// </summary>
		public const string sITERATE_RECORD_NUMBERS      = "SELECT <#MAX#>(<#RECORD_NUMBER#>) <#AS#> <#MAX_RECORD_NUMBERD#> FROM %s";
		public const int    msMAX_RECORD_NUMBERD         = 13;
		public const string sMAX_RECORD_NUMBERD          = "<#MAX_RECORD_NUMBERD#>";
		public const int    msQUERY_MAX_EXTENT_RECORDS   = 14;
		/// <summary>
		/// The four aliases match sXMIN, sXMAX, sYMIN and sYMAX below, which name the result
		/// columns of this extent query.
		/// </summary>
		public const string sQUERY_MAX_EXTENT_RECORDS    = "SELECT <#MIN#>(<#GEOMETRY#>.ST_Xmin()) <#XMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Xmax()) <#XMAX#>,<#MIN#>(<#GEOMETRY#>.ST_Ymin()) <#YMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Ymax()) <#YMAX#> FROM %s";
		public const int    msXMIN                       = 15;
		public const string sXMIN                        = "<#XMIN#>";
		public const int    msYMIN                       = 16;
		public const string sYMIN                        = "<#YMIN#>";
		public const int    msXMAX                       = 17;
		public const string sXMAX                        = "<#XMAX#>";
		public const int    msYMAX                       = 18;
		public const string sYMAX                        = "<#YMAX#>";
		public const int    msQUERY_ALL                  = 19;
		public const string sQUERY_ALL                   = "SELECT * FROM %s";
		public const int    msQUERY                      = 20;
		public const string sQUERY                       = "SELECT * FROM %s WHERE %s";
		public const int    msQUERY_RECORD_VALUE         = 21;
		/// <summary>
		/// The alias GEO qualifies the key column; %s is that column name and %d the record number,
		/// giving e.g. (GEO.UID=5).
		/// </summary>
		public const string sQUERY_RECORD_VALUE          = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
		public const int    msQUERY_RECORD_VALUE_FETCH   = 22;
		/// <summary>
		/// The %s right after the record number is spliced in with no separator before the geometry
		/// column. It must therefore carry its own commas, e.g. ",NAME,AREA,", or be a single comma
		/// when no attributes are fetched. Corner coordinates are %s strings, so the caller
		/// controls their number formatting, while each point's SRID is a %d.
		/// </summary>
		public const string sQUERY_RECORD_VALUE_FETCH    = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_VECTOR_STYLE_FETCH   = 23;
		public const string sQUERY_VECTOR_STYLE_FETCH    = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_VECTOR_WHERE_FETCH   = 24;
		/// <summary>
		/// Same as the style fetch but with two extra conditions: a plain %s joined by AND and a
		/// parenthesized %s.
		/// </summary>
		public const string sQUERY_VECTOR_WHERE_FETCH    = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s AND (%s) ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_VECTOR_ALL_FETCH     = 25;
		public const string sQUERY_VECTOR_ALL_FETCH      = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND (%s) ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_WHERE_ALL_FETCH_SHARE= 26;
		/// <summary>
		/// The share and range variants drop the rectangle test, keeping only the WHERE text and
		/// the RECORD_NUMBER ordering.
		/// </summary>
		public const string sQUERY_WHERE_ALL_FETCH_SHARE = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_ALL_FETCH_SHARE      = 27;
		public const string sQUERY_ALL_FETCH_SHARE       = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_WHERE_ALL_FETCH_RANGE= 28;
		public const string sQUERY_WHERE_ALL_FETCH_RANGE = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#RECORD_NUMBER#>";
		public const int    msQUERY_ALL_FETCH_RANGE      = 29;
		public const string sQUERY_ALL_FETCH_RANGE       = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";
		public const int    msCHUNK_QUERY                = 30;
		/// <summary>
		/// The length query and the substring query below work as a pair. The first gives the
		/// length of the geometry's text form, cast to lvarchar of the given size. The second cuts
		/// a piece from a %d start offset with a %d length, so long geometry text can be read in
		/// parts.
		/// </summary>
		public const string sCHUNK_QUERY                 = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#RECORD_NUMBER#>=%d";
		public const int    msCHUNK_GEOMETRY             = 31;
		public const string sCHUNK_GEOMETRY              = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#RECORD_NUMBER#>=%d";
		public const int    msDELETE                     = 32;
		/// <summary>
		/// Deletes by one integer key, e.g. ("T", "UID", 7) gives DELETE FROM T WHERE UID=7.
		/// </summary>
		public const string sDELETE                      = "DELETE FROM %s WHERE %s=%d";
		public const int    msVALUE_LIST                 = 33;
		/// <summary>
		/// Colon-prefixed names are named parameters, bound at execution rather than formatted into
		/// the text.
		/// </summary>
		public const string sVALUE_LIST                  = "<#RECORD_NUMBER#>=:<#RECORD_NUMBER#>,<#GEOMETRY#>=<#:GEOMETRY#>";
		public const int    msUPDATE                     = 34;
		/// <summary>
		/// The plain update compares the key with a literal %s value, while UPDATE_NEW below
		/// compares it with a named :parameter.
		/// </summary>
		public const string sUPDATE                      = "UPDATE %s SET %s WHERE %s=%s";
		public const int    msUPDATE_NEW                 = 35;
		public const string sUPDATE_NEW                  = "UPDATE %s SET %s WHERE %s=:%s";
		public const int    msFIELD_LIST                 = 36;
		public const string sFIELD_LIST                  = "<#RECORD_NUMBER#>,<#GEOMETRY#>";
		public const int    msFIELD_LIST_NEW             = 37;
		/// <summary>
		/// Used as the VALUES list of sINSERT, whose column list comes from sFIELD_LIST; both keep
		/// record number then geometry in the same order.
		/// </summary>
		public const string sFIELD_LIST_NEW              = ":<#RECORD_NUMBER#>,:<#GEOMETRY#>";
		public const int    msINSERT                     = 38;
		public const string sINSERT                      = "INSERT INTO %s (%s) VALUES (%s)";
		public const int    msDELETE_FIELD               = 39;
		/// <summary>
		/// The column name is enclosed in the quote tokens so that names needing quoting still work
		/// in ALTER TABLE.
		/// </summary>
		public const string sDELETE_FIELD                = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
		public const int    msADD_FIELD_TEXT             = 40;
		public const string sADD_FIELD_TEXT              = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR#>(%d)";
		public const int    msALTER_FIELD_TEXT           = 41;
		/// <summary>
		/// Changes the length of an existing text column; %d is the new VARCHAR size.
		/// </summary>
		public const string sALTER_FIELD_TEXT            = "ALTER TABLE %s <#ALTER#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
		public const int    msADD_FIELD_DATE             = 42;
		public const string sADD_FIELD_DATE              = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DATE#>";
		public const int    msADD_FIELD_BOOLEAN          = 43;
		public const string sADD_FIELD_BOOLEAN           = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#LOGICAL#>";
		public const int    msADD_FIELD_INTEGER          = 44;
		public const string sADD_FIELD_INTEGER           = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#INTEGER#>";
		public const int    msADD_FIELD_LINT             = 45;
		public const string sADD_FIELD_LINT              = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#BIGINT#>";
		public const int    msADD_FIELD_FLOAT            = 46;
		public const string sADD_FIELD_FLOAT             = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DOUBLE#>";
		public const int    msQUERY_UID_FILTER           = 47;
		/// <summary>
		/// Example: ("UID", 12) gives UID=12.
		/// </summary>
		public const string sQUERY_UID_FILTER            = "%s=%d";
		public const int    msQUERY_UID_FIDS_FILTER      = 48;
		/// <summary>
		/// Example: ("UID", 10, "UID", 20) gives (UID&gt;=10) and (UID&lt;=20), an inclusive range
		/// of ids.
		/// </summary>
		public const string sQUERY_UID_FIDS_FILTER       = "(%s>=%d) and (%s<=%d)";
		public const int    msPREPARE_FILTER             = 49;
		/// <summary>
		/// The leading spaces are part of the string, and the catalog, schema and table values are
		/// put inside single quotes.
		/// </summary>
		public const string sPREPARE_FILTER              = "      <#TABLE_CATALOG#>='%s'  AND <#TABLE_SCHEMA#>='%s'  AND <#TABLE_NAME#>='%s'";
		public const int    msSYS_MAX_NAMELENGTH         = 50;
		public const string sSYS_MAX_NAMELENGTH          = "<#MAX_NAMELENGTH#>";
		public const int    msSYS_ST_GEOMETRY_COLUMNS    = 51;
		public const string sSYS_ST_GEOMETRY_COLUMNS     = "<#ST_GEOMETRY_COLUMNS#>";
		public const int    msSYS_ST_SPATIAL_REFERENCE_SYSTEMS = 52;
		public const string sSYS_ST_SPATIAL_REFERENCE_SYSTEMS = "<#ST_SPATIAL_REFERENCE_SYSTEMS#>";
		public const int    msTABLE_CATALOG_FILTER       = 53;
		/// <summary>
		/// Ends in AND so that it can be placed in front of another condition, as in
		/// sQUERY_TABLE_SRID.
		/// </summary>
		public const string sTABLE_CATALOG_FILTER        = "<#TABLE_CATALOG#>='%s' AND";
		public const int    msPCS_GEOMETRY_TYPE          = 54;
		public const string sPCS_GEOMETRY_TYPE           = "<#GEOMETRY_TYPE#>";
		public const int    msPCS_COLUMN_NAME            = 55;
		public const string sPCS_COLUMN_NAME             = "<#COLUMN_NAME#>";
		public const int    msPCS_TABLE_CATALOG          = 56;
		public const string sPCS_TABLE_CATALOG           = "<#TABLE_CATALOG#>";
		public const int    msPCS_TABLE_SCHEMA           = 57;
		public const string sPCS_TABLE_SCHEMA            = "<#TABLE_SCHEMA#>";
		public const int    msPCS_TABLE_NAME             = 58;
		public const string sPCS_TABLE_NAME              = "<#TABLE_NAME#>";
		public const int    msPCS_TABLE_TYPE_NAME        = 59;	
		public const string sPCS_TABLE_TYPE_NAME         = "<#GEOMETRY_TYPE_NAME#>";
		public const int    msPCS_DEFINITION             = 60;
		public const string sPCS_DEFINITION              = "<#DEFINITION#>";
		public const int    msPCS_RECORD_NUMBER          = 61;
		public const string sPCS_RECORD_NUMBER           = "<#RECORD_NUMBER#>";
		public const int    msPCS_GEOMETRY               = 62;
		public const string sPCS_GEOMETRY                = "<#GEOMETRY#>";
		public const int    msPCS_ST_GeomFromText        = 63;
		/// <summary>
		/// The well-known text goes inside single quotes and the SRID follows as an integer.
		/// </summary>
		public const string sPCS_ST_GeomFromText         = "<#ST_GeomFromText#>('%s',%d)";
		public const int    msPCS_FID_FIELD              = 64;
		/// <summary>
		/// Holds two name= lines ending in CRLF, the record number first and the geometry second,
		/// with empty values.
		/// </summary>
		public const string sPCS_FID_FIELD               = "<#RECORD_NUMBER#>=\r\n<#GEOMETRY#>=\r\n";
		public const int    msPCS_ALIAS_GEO              = 65;
		public const string sPCS_ALIAS_GEO               = "<#GEO#>";
		public const int    msPCS_ST_POINT                = 66;
		public const string sPCS_ST_POINT                 = "<#ST_POINT#>";
		public const int    msPCS_ST_MULTIPOINT           = 67;
		public const string sPCS_ST_MULTIPOINT            = "<#ST_MULTIPOINT#>";
		public const int    msPCS_ST_LINESTRING          = 68;
		public const string sPCS_ST_LINESTRING           = "<#ST_LINESTRING#>";
		public const int    msPCS_ST_MULTILINESTRING      = 69;
		public const string sPCS_ST_MULTILINESTRING       = "<#ST_MULTILINESTRING#>";
		public const int    msPCS_ST_POLYGON              = 70;
		public const string sPCS_ST_POLYGON               = "<#ST_POLYGON#>";
		public const int    msPCS_ST_MULTIPOLYGON         = 71;
		public const string sPCS_ST_MULTIPOLYGON          = "<#ST_MULTIPOLYGON#>";
		public const int    msPCS_ST_GEOMETRY            = 72;
		public const string sPCS_ST_GEOMETRY             = "<#ST_GEOMETRY#>";
		public const int    msPCS_SRS_ID                 = 73;
		public const string sPCS_SRS_ID                  = "<#SRS_ID#>";
		public const int    msPCS_SRID                   = 74;
		/// <summary>
		/// Example: 4326 gives (SRID=4326).
		/// </summary>
		public const string sPCS_SRID                    = "(SRID=%d)";
		public const int    msPCS_CREATE_INDEX           = 75;
		public const string sPCS_CREATE_INDEX            = "CREATE INDEX %s ON %s (%s)";
		public const int    msPCS_CREATE_UNIQUE_INDEX    = 76;
		public const string sPCS_CREATE_UNIQUE_INDEX     = "CREATE UNIQUE INDEX %s ON %s (%s)";
		/// <summary>
		/// One more than the highest index in use, 76.
		/// </summary>
		public const int    cMAX_ID     = 77 ;
		public const int    cMAX_STRING = 77 ;
	}
	#endregion
}
