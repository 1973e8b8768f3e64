/*
 * Holds the statement IDs and SQL text templates that an Oracle Spatial client uses to read
 * spatial metadata, query geometry, and create or change tables, metadata and indexes. The class
 * has no instance state; its constructor only makes two parameterless calls. Each statement is a
 * pair: an ID_ integer, numbered from 0 to 85, and the SQL_ string below it. The %s and %d slots
 * in each string take values in the order they appear. The <#NAME#> tokens are not SQL and must be
 * replaced before the text reaches the database. Most catalog lookups come in USER_ and ALL_
 * twins, and the ALL_ form takes an owner before its other values.
 */
using System . Collections . Generic ;
using System . Collections . ObjectModel ;
using System . Data ;
using System . Reflection ;
using System . Globalization ;
using System . Text ;
using System . IO ;
using System . Runtime . CompilerServices ;
using System . Runtime . InteropServices ;
using System . Drawing ;
using System . Threading ;

using LorlaRel . RENNORIX ;
using LorlaRel . RTL ;

namespace Internal
{
    internal class OracleSpatialSql
    {
        public const int ORACLE_VERSION      = 9 ;

        public const int BLOCK_SIZE_SMALL    = 100 ;

        public const int BLOCK_SIZE_LARGE    = 500 ;

        /// <summary>
        /// GTYPE_ codes 0 to 9 follow the last two digits of an Oracle SDO_GTYPE value, where 0
        /// means an unknown geometry; for example gtype 2003 is a two-dimensional geometry of type
        /// 3, a polygon.
        /// </summary>
        public const int GTYPE_UNKNOWN       = 0 ;

        public const int GTYPE_POINT         = 1 ;

        public const int GTYPE_LINE          = 2 ;

        public const int GTYPE_POLYGON       = 3 ;

        public const int GTYPE_COLLECTION    = 4 ;

        public const int GTYPE_MULTIPOINT    = 5 ;

        public const int GTYPE_MULTILINE     = 6 ;

        public const int GTYPE_MULTIPOLYGON  = 7 ;

        public const int GTYPE_SOLID         = 8 ;

        public const int GTYPE_MULTISOLID    = 9 ;

        public const int ACCESS_DEFAULT      = 0 ;

        public const int ACCESS_USER         = 1 ;

        public const int ACCESS_ALL          = 2 ;

         /// <summary>
         /// ETYPE values are SDO_ELEM_INFO element types: 1003 starts an outer polygon ring and
         /// 2003 an inner one, 4 a compound line string, and 1005 and 2005 compound outer and inner
         /// rings built from several subelements.
         /// </summary>
         public const int ETYPE_POLYGON_EXTERIOR           = 1003 ;
         public const int ETYPE_POLYGON_INTERIOR           = 2003 ;
         public const int ETYPE_COMPOUND_LINE              = 4 ;
         public const int ETYPE_COMPOUND_POLYGON_EXTERIOR  = 1005 ;
         public const int ETYPE_COMPOUND_POLYGON_INTERIOR  = 2005 ;
         /// <summary>
         /// INTERPRETATION values fill the third entry of each SDO_ELEM_INFO triple; for polygons,
         /// 3 means the ordinates hold only two corners of a rectangle and 4 means three points on
         /// a circle.
         /// </summary>
         public const int INTERPRETATION_LINE_STRAIGHT     = 1 ;
         public const int INTERPRETATION_LINE_ARC          = 2 ;
         public const int INTERPRETATION_POLYGON_STRAIGHT  = 1 ;
         public const int INTERPRETATION_POLYGON_ARC       = 2 ;
         public const int INTERPRETATION_POLYGON_RECTANGLE = 3 ;
         public const int INTERPRETATION_POLYGON_CIRCLE    = 4 ;

        /// <summary>
        /// Names of the Oracle Spatial object types, qualified with the MDSYS schema that owns
        /// them.
        /// </summary>
        public const string TYPE_SDO_GEOMETRY           = "MDSYS.SDO_GEOMETRY"        ;
        public const string TYPE_SDO_POINT_TYPE         = "MDSYS.SDO_POINT_TYPE"      ;
        public const string TYPE_SDO_ELEM_INFO_ARRAY    = "MDSYS.SDO_ELEM_INFO_ARRAY" ;
        public const string TYPE_SDO_ORDINATE_ARRAY     = "MDSYS.SDO_ORDINATE_ARRAY"  ;

        /// <summary>
        /// Attribute names of spatial metadata rows and of the SDO_DIM_ELEMENT entries inside their
        /// DIMINFO array.
        /// </summary>
        public const string FIELD_DIMINFO         = "DIMINFO"          ;
        public const string FIELD_SDO_DIMNAME     = "SDO_DIMNAME"      ;
        public const string FIELD_SDO_LB          = "SDO_LB"           ;
        public const string FIELD_SDO_UB          = "SDO_UB"           ;
        public const string FIELD_SDO_TOLERANCE   = "SDO_TOLERANCE"    ;
        /// <summary>
        /// Dimension names for SDO_DIM_ELEMENT entries; the metadata INSERT and UPDATE templates
        /// below write 'X', 'Y' and 'Z' literally.
        /// </summary>
        public const char   DIMNAME_X             = 'X'                ;
        public const char   DIMNAME_Y             = 'Y'                ;
        public const char   DIMNAME_Z             = 'Z'                ;
        public const string DIMNAME_LONGITUDE     = "LONGITUDE"        ;
        public const string DIMNAME_LATITUDE      = "LATITUDE"         ;
        public const string DIMNAME_HEIGHT        = "HEIGHT"           ;
        public const string FIELD_SRID            = "SRID"             ;
        public const double TOLERANCE_DEFAULT     = 0.005d             ;
        public const double TOLERANCE_SMALL       = 0.002d             ;
        public const double EXTENT_MIN            = -100000d           ;
        public const double EXTENT_MAX            = +100000d           ;

        /// <summary>
        /// Relationship names accepted in the MASK parameter of SDO_RELATE; SQL_FILTER_RELATE takes
        /// one of them in its last slot.
        /// </summary>
        public const string MASK_DISJOINT               = "DISJOINT"                        ;
        public const string MASK_TOUCH                  = "TOUCH"                           ;
        public const string MASK_OVERLAPBDYDISJOINT     = "OVERLAPBDYDISJOINT"              ;
        public const string MASK_OVERLAPBDYINTERSECT    = "OVERLAPBDYINTERSECT"             ;
        public const string MASK_EQUAL                  = "EQUAL"                           ;
        public const string MASK_CONTAINS               = "CONTAINS"                        ;
        public const string MASK_COVERS                 = "COVERS"                          ;
        public const string MASK_INSIDE                 = "INSIDE"                          ;
        public const string MASK_COVEREDBY              = "COVEREDBY"                       ;
        public const string MASK_ON                     = "ON"                              ;
        public const string MASK_ANYINTERACT            = "ANYINTERACT"                     ;

        public const int ID_USER_GEOM_TABLES = 0 ;
        /// <summary>
        /// Lists the tables of the connected schema that have spatial metadata; the ALL_ twin below
        /// reads the same kind of rows for one owner.
        /// </summary>
        public const string SQL_USER_GEOM_TABLES = "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA" ;

        public const int ID_ALL_GEOM_TABLES = 1 ;
        /// <summary>
        /// OWNER must match the dictionary exactly, which for unquoted names is upper case.
        /// </summary>
        public const string SQL_ALL_GEOM_TABLES = "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'" ;

        public const int ID_USER_GEOM_COLUMNS = 2 ;
        public const string SQL_USER_GEOM_COLUMNS = "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'" ;

        public const int ID_ALL_GEOM_COLUMNS = 3 ;
        public const string SQL_ALL_GEOM_COLUMNS = "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'" ;

        public const int ID_USER_GEOM_METADATA = 4 ;
        /// <summary>
        /// Flattens DIMINFO with TABLE() and numbers its elements by ROWNUM, so R=1, 2 and 3 are
        /// the first three dimensions in array order. The MIN(CASE ...) columns then fold those
        /// rows into one row. For 2-D metadata R runs from 1 to 2, DIM is 2, and MINZ, MAXZ and
        /// TOLERANCE_Z are NULL. With no matching metadata every column is NULL, because an
        /// aggregate without GROUP BY still returns one row.
        /// </summary>
        public const string SQL_USER_GEOM_METADATA = "SELECT   MIN(SRID) SRID, MAX(R) DIM,  MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,   MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,   MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,   MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,   MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,   MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,   MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,   MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,   MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z   FROM (SELECT M.SRID,D.SDO_DIMNAME,D.SDO_LB,SDO_UB,SDO_TOLERANCE,ROWNUM R        FROM USER_SDO_GEOM_METADATA M, TABLE(M.DIMINFO) D  WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s') " ;

        public const int ID_ALL_GEOM_METADATA = 5 ;
        /// <summary>
        /// Same pivot as the USER_ form, but it takes owner, table and column in that order.
        /// </summary>
        public const string SQL_ALL_GEOM_METADATA = "SELECT   MIN(SRID) SRID, MAX(R) DIM,  MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,   MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,   MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,   MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,   MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,   MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,   MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,   MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,   MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z   FROM (SELECT M.SRID,D.SDO_DIMNAME,D.SDO_LB,SDO_UB,SDO_TOLERANCE,ROWNUM R        FROM ALL_SDO_GEOM_METADATA M, TABLE(M.DIMINFO) D WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s')" ;

        public const int ID_USER_PK_COLUMN = 6 ;
        /// <summary>
        /// Returns a column only when the primary key sits on a NUMBER column. The '=' compares
        /// with the subquery result, so Oracle raises an error for a key that spans several columns
        /// and returns no row for a table without one. The table name fills all three slots.
        /// </summary>
        public const string SQL_USER_PK_COLUMN = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))" ;

        public const int ID_ALL_PK_COLUMN = 7 ;
        /// <summary>
        /// Slots alternate owner and table three times, six values in all.
        /// </summary>
        public const string SQL_ALL_PK_COLUMN = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))" ;

        public const int ID_USER_UNIQUE_COLUMN = 8 ;
        /// <summary>
        /// Unlike the primary-key query this uses IN, so every NUMBER column covered by a normal
        /// unique index comes back, one row each.
        /// </summary>
        public const string SQL_USER_UNIQUE_COLUMN = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM USER_IND_COLUMNS WHERE TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))" ;

        public const int ID_ALL_UNIQUE_COLUMN = 9 ;
        /// <summary>
        /// Six values again, owner and table repeated three times.
        /// </summary>
        public const string SQL_ALL_UNIQUE_COLUMN = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))" ;

        public const int ID_USER_COLUMN_TYPE = 10 ;
        /// <summary>
        /// Gives the name and data type of one column, or no row when the column does not exist.
        /// </summary>
        public const string SQL_USER_COLUMN_TYPE = "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_ALL_COLUMN_TYPE = 11 ;
        public const string SQL_ALL_COLUMN_TYPE = "SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_USER_RTREE_INDEX = 12 ;
        /// <summary>
        /// Finds a valid R-tree spatial index on one geometry column; an index in any other status
        /// yields no row.
        /// </summary>
        public const string SQL_USER_RTREE_INDEX = "SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'" ;

        public const int ID_ALL_RTREE_INDEX = 13 ;
        public const string SQL_ALL_RTREE_INDEX = "SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'" ;

        public const int ID_USER_SPATIAL_INDEX = 14 ;
        /// <summary>
        /// Checks the whole table rather than one column, matching on the index type name
        /// SPATIAL_INDEX.
        /// </summary>
        public const string SQL_USER_SPATIAL_INDEX = "SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'" ;

        public const int ID_ALL_SPATIAL_INDEX = 15 ;
        public const string SQL_ALL_SPATIAL_INDEX = "SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'" ;

        public const int ID_CHECK_SDO_FILTER = 16 ;
        /// <summary>
        /// WHERE 1=0 makes the statement return no rows, so only whether it runs without error says
        /// anything about SDO_FILTER on that column. Slots are table, column, dimension count, SRID
        /// and corner ordinates. %d003 joins the dimension count to 003, so 2 gives gtype 2003, a
        /// polygon. ELEM_INFO (1,1003,3) marks the ordinates as lower-left and upper-right corners,
        /// for example 0,0,10,10.
        /// </summary>
        public const string SQL_CHECK_SDO_FILTER = "SELECT 1 FROM %s C WHERE 1=0 AND SDO_FILTER(C.%s, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' " ;

        public const int ID_SELECT_GTYPE = 17 ;
        /// <summary>
        /// Samples the gtype of one non-null geometry; ROWNUM=1 takes whichever row comes first, so
        /// a table that mixes types reports only one of them. The column fills the first and third
        /// slots and the table the second.
        /// </summary>
        public const string SQL_SELECT_GTYPE = "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1" ;

        public const int ID_SELECT_WHERE = 18 ;
        /// <summary>
        /// The second slot takes a whole condition, not a single value.
        /// </summary>
        public const string SQL_SELECT_WHERE = "SELECT * FROM %s WHERE %s" ;

        public const int ID_SELECT_JOIN_EMPTY = 19 ;
        /// <summary>
        /// 1=0 returns no rows, so running it shows the joined column list without fetching data;
        /// slots are the two tables, then the key column of each.
        /// </summary>
        public const string SQL_SELECT_JOIN_EMPTY = "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s" ;

        public const int ID_USER_COLUMN_DEFAULTS = 20 ;
        /// <summary>
        /// DATA_DEFAULT is a LONG column, which ordinary SQL cannot convert. Passing the inner
        /// query through dbms_xmlgen and back out through xmltable returns it as VARCHAR2(4000).
        /// The inner query is itself a string literal, so the quotes around the table name are
        /// doubled.
        /// </summary>
        public const string SQL_USER_COLUMN_DEFAULTS = "select * from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType(' select column_name,NULLABLE,data_default from user_tab_columns where TABLE_NAME=''%s''') columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )" ;

        public const int ID_ALL_COLUMN_DEFAULTS = 21 ;
        /// <summary>
        /// Owner and table both sit inside the doubled quotes of the inner literal.
        /// </summary>
        public const string SQL_ALL_COLUMN_DEFAULTS = "select * from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType(' select column_name,NULLABLE,data_default from all_tab_columns where OWNER=''%s'' and TABLE_NAME=''%s''') columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )" ;

        public const int ID_SELECT_GEO = 22 ;
        /// <summary>
        /// Slots are the table, then text appended after the alias with no WHERE of its own.
        /// </summary>
        public const string SQL_SELECT_GEO = "SELECT <#GEO#>.* FROM %s <#GEO#> %s" ;
        public const int ID_SELECT_GEO_WHERE = 23 ;
        public const string SQL_SELECT_GEO_WHERE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s" ;
        public const int ID_SELECT_GEO_JOIN = 24 ;
        /// <summary>
        /// Joins the geometry table with a second table V on one key column of each; the last slot
        /// is text appended after the join condition.
        /// </summary>
        public const string SQL_SELECT_GEO_JOIN = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s" ;
        public const int ID_SELECT_GEO_JOIN_WHERE = 25 ;
        public const string SQL_SELECT_GEO_JOIN_WHERE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s" ;

        public const int ID_SELECT_GEO_EXTENT = 26 ;
        /// <summary>
        /// The EXTENT forms put a filter fragment in the WHERE slot, and the _WHERE forms AND a
        /// second condition with it.
        /// </summary>
        public const string SQL_SELECT_GEO_EXTENT = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s" ;
        public const int ID_SELECT_GEO_EXTENT_WHERE = 27 ;
        public const string SQL_SELECT_GEO_EXTENT_WHERE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s" ;
        public const int ID_SELECT_GEO_JOIN_EXTENT = 28 ;
        public const string SQL_SELECT_GEO_JOIN_EXTENT = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s" ;
        public const int ID_SELECT_GEO_JOIN_EXTENT_WHERE = 29 ;
        public const string SQL_SELECT_GEO_JOIN_EXTENT_WHERE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s" ;

        public const int ID_SELECT_GEO_RELATE = 30 ;
        /// <summary>
        /// This text is identical to SQL_SELECT_GEO_EXTENT and SQL_SELECT_GEO_WHERE; only the ID
        /// tells them apart.
        /// </summary>
        public const string SQL_SELECT_GEO_RELATE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s" ;
        public const int ID_SELECT_GEO_RELATE_WHERE = 31 ;
        public const string SQL_SELECT_GEO_RELATE_WHERE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s" ;
        public const int ID_SELECT_GEO_JOIN_RELATE = 32 ;
        public const string SQL_SELECT_GEO_JOIN_RELATE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s" ;
        public const int ID_SELECT_GEO_JOIN_RELATE_WHERE = 33 ;
        public const string SQL_SELECT_GEO_JOIN_RELATE_WHERE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s" ;
        public const int ID_SELECT_GEO_EXTENT_RELATE = 34 ;
        /// <summary>
        /// EXTENT_RELATE forms have one more AND-ed condition slot than the RELATE forms.
        /// </summary>
        public const string SQL_SELECT_GEO_EXTENT_RELATE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s" ;
        public const int ID_SELECT_GEO_EXTENT_RELATE_WHERE = 35 ;
        public const string SQL_SELECT_GEO_EXTENT_RELATE_WHERE = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s AND %s %s" ;
        public const int ID_SELECT_GEO_JOIN_EXTENT_RELATE = 36 ;
        public const string SQL_SELECT_GEO_JOIN_EXTENT_RELATE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s" ;
        public const int ID_SELECT_GEO_JOIN_EXTENT_RELATE_WHERE = 37 ;
        /// <summary>
        /// The widest template takes eight values: two tables, three conditions, two key columns
        /// and the trailing text.
        /// </summary>
        public const string SQL_SELECT_GEO_JOIN_EXTENT_RELATE_WHERE = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND %s AND <#GEO#>.%s=V.%s %s" ;

        public const int ID_FILTER_EXTENT_RELATE = 38 ;
        /// <summary>
        /// A fragment for a WHERE slot: ANYINTERACT with a window geometry keeps rows that interact
        /// with the rectangle in any way. Slots are geometry column, dimension count (3 gives gtype
        /// 3003), SRID and corner ordinates.
        /// </summary>
        public const string SQL_FILTER_EXTENT_RELATE = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'" ;

        public const int ID_FILTER_EXTENT = 39 ;
        /// <summary>
        /// SDO_FILTER compares index approximations only. The slot before QUERYTYPE takes an
        /// SQL_MIN_RESOLUTION fragment or nothing, and that fragment's trailing ', ' keeps the
        /// parameters apart, as in 'min_resolution=5, QUERYTYPE=WINDOW'.
        /// </summary>
        public const string SQL_FILTER_EXTENT = "SDO_FILTER(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'%sQUERYTYPE=WINDOW')='TRUE'" ;

        public const int ID_FILTER_RELATE = 40 ;
        /// <summary>
        /// Builds the query geometry from its five parts, each given as SQL text: gtype, SRID,
        /// point, elem info and ordinates. It then tests that geometry with one MASK_ relationship.
        /// </summary>
        public const string SQL_FILTER_RELATE = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d,%s,%s,%s,%s),'MASK=%s QUERYTYPE=WINDOW')='TRUE'" ;

        public const int ID_FILTER_RANGE = 41 ;
        /// <summary>
        /// An inclusive range on one column: with column ID and bounds 10 and 20 it reads
        /// (ID&gt;=10) and (ID&lt;=20).
        /// </summary>
        public const string SQL_FILTER_RANGE = "(%s>=%d) and (%s<=%d)" ;

        public const int ID_SELECT_GEO_BY_UID = 42 ;
        /// <summary>
        /// Slots are table, key column and integer key value.
        /// </summary>
        public const string SQL_SELECT_GEO_BY_UID = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE <#GEO#>.%s=%d" ;

        public const int ID_SELECT_WKT = 43 ;
        /// <summary>
        /// Reads the well-known-text definition of one SRID from the MDSYS.CS_SRS catalog table.
        /// </summary>
        public const string SQL_SELECT_WKT = "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d" ;

        public const int ID_GEO_ALIAS = 44 ;
        /// <summary>
        /// Bare tokens with no SQL around them; the alias token appears in every geometry SELECT
        /// and filter fragment above.
        /// </summary>
        public const string SQL_GEO_ALIAS = "<#GEO#>" ;

        public const int ID_MIN_RESOLUTION = 45 ;
        /// <summary>
        /// Goes into the option slot of SQL_FILTER_EXTENT.
        /// </summary>
        public const string SQL_MIN_RESOLUTION = "min_resolution=%s, " ;

        public const int ID_DROP_TABLE = 46 ;
        public const string SQL_DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s" ;

        public const int ID_DROP_INDEX = 47 ;
        public const string SQL_DROP_INDEX = "DROP INDEX %s" ;

        public const int ID_UID_NAME = 48 ;
        public const string SQL_UID_NAME = "<#UID#>" ;

        public const int ID_GEOMETRY_NAME = 49 ;
        public const string SQL_GEOMETRY_NAME = "<#GEOMETRY#>" ;

        public const int ID_DELETE_USER_METADATA = 50 ;
        public const string SQL_DELETE_USER_METADATA = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'" ;

        public const int ID_DELETE_ALL_METADATA = 51 ;
        public const string SQL_DELETE_ALL_METADATA = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'" ;

        public const int ID_CREATE_TABLE = 52 ;
        /// <summary>
        /// Creates a table with an integer key column and one geometry column; the tokens carry the
        /// type and constraint words.
        /// </summary>
        public const string SQL_CREATE_TABLE = "CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s <#MDSYS.SDO_GEOMETRY#>)" ;

        public const int ID_CREATE_SEQUENCE = 53 ;
        /// <summary>
        /// NOCYCLE makes NEXTVAL fail once 999999999 has been handed out instead of starting again
        /// at 1.
        /// </summary>
        public const string SQL_CREATE_SEQUENCE = "CREATE SEQUENCE %s MINVALUE 1 MAXVALUE 999999999 INCREMENT BY 1 START WITH 1 NOCACHE NOORDER NOCYCLE" ;

        public const int ID_CREATE_UID_INDEX = 54 ;
        /// <summary>
        /// Three slots: a name prefix joined to the _IDX_ and UID tokens, then the table and the
        /// indexed column.
        /// </summary>
        public const string SQL_CREATE_UID_INDEX = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)" ;

        public const int ID_SELECT_MAX_UID = 55 ;
        /// <summary>
        /// Returns the highest existing key under the MAX_UID column token; on an empty table MAX
        /// gives NULL.
        /// </summary>
        public const string SQL_SELECT_MAX_UID = "SELECT <#MAX#>(%s) <#AS#> <#MAX_UID#> FROM %s" ;

        public const int ID_SELECT_NEXT_UID = 56 ;
        /// <summary>
        /// Each NEXTVAL consumes a value, even if that value is never inserted.
        /// </summary>
        public const string SQL_SELECT_NEXT_UID = "SELECT %s.NEXTVAL <#AS#> <#MAX_UID#> FROM DUAL" ;

        public const int ID_SELECT_SEQUENCE = 57 ;
        /// <summary>
        /// UPPER matches how Oracle stores unquoted names, so the lookup works whatever case is
        /// passed; ALL_SEQUENCES is not limited to one owner.
        /// </summary>
        public const string SQL_SELECT_SEQUENCE = "SELECT SEQUENCE_NAME FROM ALL_SEQUENCES WHERE SEQUENCE_NAME=UPPER('%s')" ;

        public const int ID_MAX_UID_NAME = 58 ;
        public const string SQL_MAX_UID_NAME = "<#MAX_UID#>" ;

        public const int ID_INSERT = 59 ;
        /// <summary>
        /// The column list and value list arrive as ready-made comma-separated text and must have
        /// the same count.
        /// </summary>
        public const string SQL_INSERT = "INSERT INTO %s (%s) VALUES (%s)" ;

        public const int ID_INSERT_USER_METADATA = 60 ;
        /// <summary>
        /// Values in order: table, column, X lower bound, upper bound, tolerance, Y lower bound,
        /// upper bound, tolerance, SRID. The SRID slot has no quotes, so NULL can be passed as
        /// text.
        /// </summary>
        public const string SQL_INSERT_USER_METADATA = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)" ;

        public const int ID_INSERT_ALL_METADATA = 61 ;
        public const string SQL_INSERT_ALL_METADATA = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)" ;

        public const int ID_UPDATE_USER_METADATA = 62 ;
        /// <summary>
        /// UPDATE forms take the six bounds and the SRID first and the table and column last, the
        /// reverse of the INSERT order.
        /// </summary>
        public const string SQL_UPDATE_USER_METADATA = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_UPDATE_ALL_METADATA = 63 ;
        public const string SQL_UPDATE_ALL_METADATA = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_INSERT_USER_METADATA_3D = 64 ;
        /// <summary>
        /// The 3-D form adds a Z element, so three more bound values come before the SRID.
        /// </summary>
        public const string SQL_INSERT_USER_METADATA_3D = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)" ;

        public const int ID_INSERT_ALL_METADATA_3D = 65 ;
        public const string SQL_INSERT_ALL_METADATA_3D = "INSERT INTO ALL_SDO_GEOM_METADATA (OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)" ;

        public const int ID_UPDATE_USER_METADATA_3D = 66 ;
        public const string SQL_UPDATE_USER_METADATA_3D = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_UPDATE_ALL_METADATA_3D = 67 ;
        public const string SQL_UPDATE_ALL_METADATA_3D = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

        public const int ID_CREATE_SPATIAL_INDEX = 68 ;
        /// <summary>
        /// The index name is the first slot with _SIDX appended, for example ROADS_SIDX for ROADS.
        /// </summary>
        public const string SQL_CREATE_SPATIAL_INDEX = "CREATE INDEX %s_SIDX ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX" ;

        public const int ID_DELETE_BY_UID = 69 ;
        public const string SQL_DELETE_BY_UID = "DELETE FROM %s WHERE %s=%d" ;

        public const int ID_MAX_NAMELENGTH = 70 ;
        public const string SQL_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>" ;

        public const int ID_DROP_COLUMN = 71 ;
        public const string SQL_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;

        public const int ID_ADD_COLUMN_VARCHAR = 72 ;
        /// <summary>
        /// Slots are table, column and length; the VARCHAR_TYPE token follows the length inside the
        /// parentheses.
        /// </summary>
        public const string SQL_ADD_COLUMN_VARCHAR = "ALTER TABLE %s ADD %s  <#VARCHAR#>(%d<#VARCHAR_TYPE#>)" ;

        public const int ID_ADD_COLUMN_CLOB = 73 ;
        public const string SQL_ADD_COLUMN_CLOB = "ALTER TABLE %s ADD %s <#CLOB#>" ;

        public const int ID_ALTER_COLUMN_VARCHAR = 74 ;
        public const string SQL_ALTER_COLUMN_VARCHAR = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;

        public const int ID_ADD_COLUMN_DATE = 75 ;
        public const string SQL_ADD_COLUMN_DATE = "ALTER TABLE %s ADD %s <#DATE#>" ;

        public const int ID_ADD_COLUMN_LOGICAL = 76 ;
        public const string SQL_ADD_COLUMN_LOGICAL = "ALTER TABLE %s ADD %s <#LOGICAL#>" ;

        public const int ID_ADD_COLUMN_INTEGER = 77 ;
        public const string SQL_ADD_COLUMN_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>" ;

        public const int ID_ADD_COLUMN_BIGINT = 78 ;
        public const string SQL_ADD_COLUMN_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>" ;

        public const int ID_ADD_COLUMN_DOUBLE = 79 ;
        public const string SQL_ADD_COLUMN_DOUBLE = "ALTER TABLE %s ADD %s <#DOUBLE#>" ;

        public const int ID_UPDATE_BY_UID = 80 ;
        /// <summary>
        /// The SET slot takes ready-made assignments such as NAME='A', followed by the key column
        /// and key value.
        /// </summary>
        public const string SQL_UPDATE_BY_UID = "UPDATE %s SET %s WHERE %s=%d" ;

        public const int ID_USER_TABLE_EXISTS = 81 ;
        public const string SQL_USER_TABLE_EXISTS = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'" ;

        public const int ID_ALL_TABLE_EXISTS = 82 ;
        public const string SQL_ALL_TABLE_EXISTS = "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'" ;

        public const int ID_USER_GEOMETRY_COLUMNS = 83 ;
        /// <summary>
        /// Finds geometry columns by data type instead of through spatial metadata, so it also
        /// lists columns that have no metadata row.
        /// </summary>
        public const string SQL_USER_GEOMETRY_COLUMNS = "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'" ;

        public const int ID_ALL_GEOMETRY_COLUMNS = 84 ;
        public const string SQL_ALL_GEOMETRY_COLUMNS = "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'" ;

        public const int ID_COMPUTE_EXTENT = 85 ;
        /// <summary>
        /// GETVERTICES flattens every non-null geometry into vertices, and MIN and MAX over them
        /// give the bounds. Grouping by SRID and gtype yields one row per distinct pair, so a table
        /// that mixes them gives several rows to merge. Z_LB and Z_UB are NULL for 2-D data. The
        /// geometry column fills six slots and the table fills the third.
        /// </summary>
        public const string SQL_COMPUTE_EXTENT = "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,MIN(B.Z) AS Z_LB,MAX(B.Z) AS Z_UB,T.%s.SDO_SRID AS SRID, T.%s.SDO_GTYPE AS GTYPE FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B WHERE T.%s IS NOT NULL GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE" ;

        /// <summary>
        /// ID_END and ID_COUNT are both 86, one more than the last ID 85, which makes either one a
        /// size for an array indexed by ID.
        /// </summary>
        public const int ID_END = 86 ;

        public const int ID_COUNT = 86 ;

        /// <summary>
        /// Sets no fields; every other member is a constant.
        /// </summary>
        public OracleSpatialSql
        (
        )
        {
            {
                
                avEuQsNX65nYF5N6Zc . gYLhPW0fJ2M3j1Vv8G . VT0LXwSZPKJ6joXXZh ( ) ;
                wdr . Amo9 ( ) ;
            }
        }
    }
}
