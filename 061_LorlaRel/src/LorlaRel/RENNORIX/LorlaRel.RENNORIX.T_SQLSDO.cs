/*
 * Holds the constants for reading and writing MDSYS spatial tables: geometry and element type
 * codes, metadata names and defaults, and a set of SQL templates, each followed by an integer id,
 * with ids running from 1 to 86. The templates carry printf-style %s and %d placeholders, and
 * callers must supply arguments in the order the text shows. Angle-bracket markers such as <#GEO#>
 * or <#INTEGER#> are not SQL, so they must be replaced before a statement is run. Many statements
 * come in pairs. One form reads the USER_ views of the connected schema, and an ALL_ or _EX form
 * adds OWNER='%s' filters, so it needs the owner as an extra argument. The metadata templates read
 * or write the DIMINFO bounds, tolerances and SRID that the window filters and the spatial index
 * build on.
 */
namespace LorlaRel.RENNORIX {
    /// <summary>
    /// Holds only constants, so no instance is needed. Const values are compiled into the code that
    /// uses them, so changing one means rebuilding every caller.
    /// </summary>
    internal class T_SQLSDO
    {
        /// <summary>
        /// Paired with SDO_RETRY_INTERVAL. If each of the 9 retries waits one interval, the waits
        /// add up to 900 in the interval's unit.
        /// </summary>
        public const  int    SDO_RETRY_COUNT     = 9;
        public const  int    SDO_RETRY_INTERVAL      = 100;
        public const  int    SDO_GETSHAPE_FETCHED_LIMIT  = 500;
        /// <summary>
        /// Geometry type codes 0 to 9, matching the last two digits of an SDO_GTYPE value. The
        /// window templates build a full code by writing the dimension in front of 003: dimension 2
        /// gives 2003, whose trailing 03 is SDO_GTYPE_POLYGON.
        /// </summary>
        public const  int    SDO_GTYPE_UNKNOWN       = 0;
        public const  int    SDO_GTYPE_POINT         = 1;
        public const  int    SDO_GTYPE_LINESTRING        = 2;
        public const  int    SDO_GTYPE_POLYGON       = 3;
        public const  int    SDO_GTYPE_COLLECTION        = 4;
        public const  int    SDO_GTYPE_MULTIPOINT        = 5;
        public const  int    SDO_GTYPE_MULTILINESTRING   = 6;
        public const  int    SDO_GTYPE_MULTIPOLYGON      = 7;
        public const  int    SDO_GTYPE_SOLID         = 8;
        public const  int    SDO_GTYPE_MULTISOLID        = 9;
        /// <summary>
        /// Element types used in SDO_ELEM_INFO triplets of offset, etype and interpretation. A
        /// leading 1 marks an exterior ring and a leading 2 an interior one, as in 1003 and 2003.
        /// The window templates write the triplet (1,1003,3): offset 1, SDO_ETYPE_POLYGON_EXTERIOR
        /// and SDO_INTERP_POLYGON_OPT_RECT.
        /// </summary>
        public const  int    SDO_ETYPE_ZERO      = 0;
        public const  int    SDO_ETYPE_POINT     = 1;
        public const  int    SDO_ETYPE_LINESTRING    = 2;
        public const  int    SDO_ETYPE_POLYGON_EXTERIOR  = 1003;
        public const  int    SDO_ETYPE_POLYGON_INTERIOR  = 2003;
        public const  int    SDO_ETYPE_MULTILINESTRING       = 4;
        public const  int    SDO_ETYPE_MULTIPOLYGON_EXTERIOR = 1005;
        public const  int    SDO_ETYPE_MULTIPOLYGON_INTERIOR = 2005;
        /// <summary>
        /// The line and polygon groups reuse the values 1 and 2, so a code only has meaning next to
        /// the element type it follows. With etype 1003, code 3 means the ordinates are two corners
        /// of a rectangle, lower-left then upper-right. For 2D that is four numbers, such as
        /// 0,0,10,5.
        /// </summary>
        public const  int    SDO_INTERP_LINE_LINE            = 1;
        public const  int    SDO_INTERP_LINE_ARC             = 2;
        public const  int    SDO_INTERP_POLYGON_LINE         = 1;
        public const  int    SDO_INTERP_POLYGON_ARC          = 2;
        public const  int    SDO_INTERP_POLYGON_OPT_RECT     = 3;
        public const  int    SDO_INTERP_POLYGON_CIRCLE       = 4;
        /// <summary>
        /// Fully qualified MDSYS object type names, spelled the same way as the constructor calls
        /// inside the SQL templates below.
        /// </summary>
        public const  string SDO_GEOMETRY_DEFINITION                = "MDSYS.SDO_GEOMETRY";
        public const  string SDO_POINT_TYPE_DEFINITION              = "MDSYS.SDO_POINT_TYPE";
        public const  string SDO_ELEM_INFO_DEFINITION               = "MDSYS.SDO_ELEM_INFO_ARRAY";
        public const  string SDO_ORDINATE_DEFINITION                = "MDSYS.SDO_ORDINATE_ARRAY";
        /// <summary>
        /// Names from the geometry metadata view. SDO_DIMNAME, SDO_LB, SDO_UB and SDO_TOLERANCE are
        /// the fields of each DIMINFO element that the _EX2 queries unnest and read.
        /// </summary>
        public const  string SDO_DIMINFO                            = "DIMINFO";
        public const  string SDO_DIMINFO_DIMNAME                    = "SDO_DIMNAME";
        public const  string SDO_DIMINFO_LB                         = "SDO_LB";
        public const  string SDO_DIMINFO_UB                         = "SDO_UB";
        public const  string SDO_DIMINFO_TOLERANCE                  = "SDO_TOLERANCE";
        /// <summary>
        /// Dimension names written as the first argument of each MDSYS.SDO_DIM_ELEMENT in the
        /// insert and update templates, in the order X, Y, then Z for 3D.
        /// </summary>
        public const  char   SDO_DIMINFO_X                          = 'X';
        public const  char   SDO_DIMINFO_Y                          = 'Y';
        public const  char   SDO_DIMINFO_Z                          = 'Z';
        public const  string SDO_DIMINFO_LONGITUDE                  = "LONGITUDE";
        public const  string SDO_DIMINFO_LATITUDE                   = "LATITUDE";
        public const  string SDO_DIMINFO_HEIGHT                     = "HEIGHT";
        public const  string SDO_DIMINFO_SRID                       = "SRID";
        /// <summary>
        /// Default tolerances: 0.005 for 2D and a tighter 0.002 for 3D. Each fills the last
        /// argument of an SDO_DIM_ELEMENT, the distance within which the database treats two points
        /// as the same.
        /// </summary>
        public const  double SDO_DIMINFO_DEF_2D_TOLERANCE           = 0.005;
        public const  double SDO_DIMINFO_DEF_3D_TOLERANCE           = 0.002;
        /// <summary>
        /// Default Z range from -100000 to 100000, giving a Z SDO_DIM_ELEMENT its lower and upper
        /// bound.
        /// </summary>
        public const  double SDO_DIMINFO_DEF_ZMIN                   = -100000;
        public const  double SDO_DIMINFO_DEF_ZMAX                   = 100000;
        /// <summary>
        /// Mask words for the MASK= part of SDO_RELATE_TOPOLOGY_FILTER. ANYINTERACT is also the
        /// fixed mask written into SDO_RELATE_WINDOW_FILTER.
        /// </summary>
        public const  string SDO_RELATE_DISJOINT                    = "DISJOINT";
        public const  string SDO_RELATE_TOUCH                       = "TOUCH";
        public const  string SDO_RELATE_OVERLAPBDYDISJOINT  = "OVERLAPBDYDISJOINT";
        public const  string SDO_RELATE_OVERLAPBDYINTERSECT = "OVERLAPBDYINTERSECT";
        public const  string SDO_RELATE_EQUAL                       = "EQUAL";
        public const  string SDO_RELATE_CONTAINS                    = "CONTAINS";
        public const  string SDO_RELATE_COVERS                      = "COVERS";
        public const  string SDO_RELATE_INSIDE                      = "INSIDE";
        public const  string SDO_RELATE_COVEREDBY                   = "COVEREDBY";
        public const  string SDO_RELATE_ON                          = "ON";
        public const  string SDO_RELATE_ANYINTERACT                 = "ANYINTERACT";
        /// <summary>
        /// ID_BEGIN, 0, lies below the first template id, 1. ID_END equals the last id, 86. So the
        /// template ids form the inclusive range 1 to 86.
        /// </summary>
        public const int                  ID_BEGIN = 0;
        /// <summary>
        /// Lists tables that have geometry metadata in the connected schema. The view holds one row
        /// per table and column pair, so a table with two geometry columns appears twice.
        /// </summary>
        public const string SELECT_USER_SDO_GEOM_METADATA            = "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA";
        public const int                  ID_SELECT_USER_SDO_GEOM_METADATA           = 1;
        /// <summary>
        /// The same list for one owner. The owner is the only placeholder and sits inside quotes,
        /// so it is compared as text, case included.
        /// </summary>
        public const string SELECT_ALL_SDO_GEOM_METADATA         = "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'";
        public const int                  ID_SELECT_ALL_SDO_GEOM_METADATA            = 2;
        /// <summary>
        /// Geometry columns registered for one table. The owner form below takes the owner, then
        /// the table.
        /// </summary>
        public const string SELECT_USER_SDO_GEOM_METADATA_EX         = "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
        public const int                  ID_SELECT_USER_SDO_GEOM_METADATA_EX        = 3;
        public const string SELECT_ALL_SDO_GEOM_METADATA_EX      = "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
        public const int                  ID_SELECT_ALL_SDO_GEOM_METADATA_EX         = 4;
        /// <summary>
        /// Flattens one metadata row's DIMINFO array into a single row. The inner query unnests
        /// DIMINFO and numbers the dimension rows with ROWNUM, so R is 1, 2 and 3 for the first,
        /// second and third element only when the WHERE matches one metadata row. MAX(R) gives the
        /// dimension count, and each MIN(CASE ...) keeps the one non-null value for its R. For a 2D
        /// entry, DIM is 2 and MINZ, MAXZ and TOLERANCE_Z come back NULL. Placeholders are table,
        /// then column.
        /// </summary>
        public const string SELECT_USER_SDO_GEOM_METADATA_EX2        =
        "SELECT   MIN(SRID) SRID, MAX(R) DIM, "   +
        " MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,  " +
        " MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,  " +
        " MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,  " +
        " MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,  " +
        " MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,  " +
        " MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,  " +
        " MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,  " +
        " MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,  " +
        " MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z  " +
        " FROM (SELECT M.SRID,D.SDO_DIMNAME,D.SDO_LB,SDO_UB,SDO_TOLERANCE,ROWNUM R " +
        "       FROM USER_SDO_GEOM_METADATA M, TABLE(M.DIMINFO) D " +
        " WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s') " ;
        public const int                  ID_SELECT_USER_SDO_GEOM_METADATA_EX2       = 5;
        /// <summary>
        /// The ALL_ form of the query above takes three placeholders: owner, table, column. The
        /// flattening and the NULL Z columns for a 2D entry work the same way.
        /// </summary>
        public const string SELECT_ALL_SDO_GEOM_METADATA_EX2     =
        "SELECT   MIN(SRID) SRID, MAX(R) DIM, "   +
        " MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,  " +
        " MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,  " +
        " MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,  " +
        " MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,  " +
        " MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,  " +
        " MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,  " +
        " MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,  " +
        " MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,  " +
        " MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z  " +
        " FROM (SELECT M.SRID,D.SDO_DIMNAME,D.SDO_LB,SDO_UB,SDO_TOLERANCE,ROWNUM R " +
        "       FROM ALL_SDO_GEOM_METADATA M, TABLE(M.DIMINFO) D WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s')" ;
        public const int                  ID_SELECT_ALL_SDO_GEOM_METADATA_EX2        = 6;
        /// <summary>
        /// Returns the primary key column of a table when its type is NUMBER. The = before the
        /// subquery compares against one value, so the template fits a primary key of exactly one
        /// column. The table name fills all three placeholders. No row comes back when the key is
        /// not numeric or the table has no primary key.
        /// </summary>
        public const string SELECT_TABLE_PK_INDEX                = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND " +
                                                                                    "COLUMN_NAME=(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN " +
                                                                                    "(SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

        public const int                  ID_SELECT_TABLE_PK_INDEX                   = 7;
        /// <summary>
        /// Owner-scoped form. Its six placeholders alternate owner and table three times: owner,
        /// table, owner, table, owner, table.
        /// </summary>
        public const string SELECT_TABLE_PK_INDEX_EX             = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND " +
                                                                                    "COLUMN_NAME=(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS " +
                                                                                    "WHERE OWNER='%s' AND TABLE_NAME='%s' AND " +
                                                                                    "CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS " +
                                                                                    "WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

        public const int                  ID_SELECT_TABLE_PK_INDEX_EX                = 8;
        /// <summary>
        /// Unlike the primary key query, IN lets several NUMBER columns come back, one for each
        /// column found in any normal unique index on the table. A column that appears in two such
        /// indexes is still listed once, because the outer view has one row per column. The table
        /// name fills all three placeholders.
        /// </summary>
        public const string SELECT_TABLE_UNIQUE_INDEX            = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' " +
                                                                                    "AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM USER_IND_COLUMNS " +
                                                                                    "WHERE TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME " +
                                                                                    "FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
        public const int                  ID_SELECT_TABLE_UNIQUE_INDEX               = 9;
        /// <summary>
        /// Owner form. Like the primary key variant, its six placeholders alternate owner and
        /// table.
        /// </summary>
        public const string SELECT_TABLE_UNIQUE_INDEX_EX         = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' " +
                                                                                    "AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS " +
                                                                                    "WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME " +
                                                                                    "FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
        public const int                  ID_SELECT_TABLE_UNIQUE_INDEX_EX            = 10;
        /// <summary>
        /// Returns the name and DATA_TYPE of one column, or no row when the column does not exist.
        /// Placeholders are table, then column.
        /// </summary>
        public const string SELECT_TABLE_COLUMN                  = "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_SELECT_TABLE_COLUMN                     = 11;
        public const string SELECT_TABLE_COLUMN_EX               = "SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_SELECT_TABLE_COLUMN_EX                  = 12;
        /// <summary>
        /// Finds a valid R-tree spatial index on one geometry column. An index whose status is not
        /// VALID is not returned.
        /// </summary>
        public const string SELECT_TABLE_SPATIAL_INDEX           = "SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE " +
                                                                                    "TABLE_NAME='%s' AND COLUMN_NAME='%s' AND " +
                                                                                    "SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
        public const int                  ID_SELECT_TABLE_SPATIAL_INDEX              = 13;
        /// <summary>
        /// This view filters on TABLE_OWNER rather than OWNER. Placeholders are owner, table,
        /// column.
        /// </summary>
        public const string SELECT_TABLE_SPATIAL_INDEX2          = "SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND " +
                                                                                    "TABLE_NAME='%s' AND COLUMN_NAME='%s' AND " +
                                                                                    "SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
        public const int                  ID_SELECT_TABLE_SPATIAL_INDEX2         = 14;
        /// <summary>
        /// A looser check: any valid index of the spatial index type on the table, whatever column
        /// it covers. It takes only the table name.
        /// </summary>
        public const string SELECT_TABLE_SPATIAL_INDEX_EX        = "SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND " +
                                                                                    "ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
        public const int                  ID_SELECT_TABLE_SPATIAL_INDEX_EX           = 15;
        public const string SELECT_TABLE_SPATIAL_INDEX_EX2       = "SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND " +
                                                                                    "ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
        public const int                  ID_SELECT_TABLE_SPATIAL_INDEX_EX2      = 16;
        /// <summary>
        /// WHERE 1=0 means this query can never return a row, so the only thing running it tells is
        /// whether the database accepts an SDO_FILTER on that column. %d is the dimension, and the
        /// literal 003 after it turns it into a gtype: 2 gives 2003. Placeholders are table,
        /// geometry column, dimension, SRID, and the rectangle's corner ordinates as one
        /// comma-separated string.
        /// </summary>
        public const string TEST_SPATIAL_INDEX                   = "SELECT 1 FROM %s C WHERE 1=0 " +
                                                                                    "AND SDO_FILTER(C.%s, "   +
                                                                                    "MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' ";
        public const int                  ID_TEST_SPATIAL_INDEX                         = 17;
        /// <summary>
        /// Reads SDO_GTYPE from the first non-null geometry the database hands back (ROWNUM=1), so
        /// a table that mixes types reports only one of them. Placeholders are column, table,
        /// column.
        /// </summary>
        public const string SELECT_GEOMETRY_TYPE                 = "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1";
        public const int                  ID_SELECT_GEOMETRY_TYPE                   = 18;
        /// <summary>
        /// The WHERE matches only rows whose given column equals 0. For a key that starts at 1, the
        /// result is empty but still carries the full column list.
        /// </summary>
        public const string SELECT_TABLE_STRUCTURE               = "SELECT * FROM %s WHERE %s=0";
        public const int                  ID_SELECT_TABLE_STRUCTURE                      = 19;
        /// <summary>
        /// The same idea for a table joined with a view. Placeholders are table, view, the table
        /// column compared with 0, then the join column on each side.
        /// </summary>
        public const string SELECT_VIEW_STRUCTURE                = "SELECT * FROM %s C, %s V WHERE C.%s=0 AND C.%s=V.%s";
        public const int                  ID_SELECT_VIEW_STRUCTURE                   = 20;
        /// <summary>
        /// Reads each column's NULLABLE flag and DATA_DEFAULT. The inner query runs as a string
        /// through dbms_xmlgen.getXMLType, and xmltable turns the XML rows back into columns. This
        /// lets DATA_DEFAULT, a LONG in the dictionary view, arrive as varchar2(4000). The doubled
        /// quotes around %s are needed because the name sits inside that quoted inner string. The
        /// only placeholder is the table name.
        /// </summary>
        public const string SELECT_COLUMNS_ATTRIBUTES            = "select * from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType(' select column_name,NULLABLE,data_default from user_tab_columns " +
                                                                                    "where TABLE_NAME=''%s''') "  +
                                                                                    "columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )";
        public const int                  ID_SELECT_COLUMNS_ATTRIBUTES                = 21;
        /// <summary>
        /// Owner form of the XML route: owner, then table, both inside doubled quotes for the same
        /// reason.
        /// </summary>
        public const string SELECT_COLUMNS_ATTRIBUTES_EX         = "select * from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType(' select column_name,NULLABLE,data_default from all_tab_columns " +
                                                                                    "where OWNER=''%s'' and TABLE_NAME=''%s''') "  +
                                                                                    "columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )";
        public const int                  ID_SELECT_COLUMNS_ATTRIBUTES_EX             = 22;
        /// <summary>
        /// Selects every column of the layer under the alias marker &lt;#GEO#&gt;. There is no
        /// WHERE, so the trailing %s must bring its own WHERE keyword if it filters.
        /// </summary>
        public const string SELECT_TABLE_NOEXT                   = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
        public const int                  ID_SELECT_TABLE_NOEXT                      = 23;
        /// <summary>
        /// Placeholders are table, one condition, then the trailing text. The condition must be a
        /// complete predicate.
        /// </summary>
        public const string SELECT_TABLE_NOEXT_DE9IM             = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
        public const int                  ID_SELECT_TABLE_NOEXT_DE9IM                    = 24;
        /// <summary>
        /// Joins the layer with a view on one column pair. The result lists &lt;#GEO#&gt;.* and
        /// then V.*, so a name present in both appears twice. Placeholders are table, view, layer
        /// column, view column, trailing text.
        /// </summary>
        public const string SELECT_JOIN_VIEW_NOEXT               = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_NOEXT                  = 25;
        /// <summary>
        /// Adds one condition ahead of the join equality. Placeholders are table, view, condition,
        /// layer column, view column, trailing text.
        /// </summary>
        public const string SELECT_JOIN_VIEW_NOEXT_DE9IM         = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_NOEXT_DE9IM            = 26;
        /// <summary>
        /// SELECT_TABLE_NOEXT_EX has the same text as SELECT_TABLE_NOEXT_DE9IM and
        /// SELECT_TABLE_EXT. Only the id tells these three apart.
        /// </summary>
        public const string SELECT_TABLE_NOEXT_EX                = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
        public const int                  ID_SELECT_TABLE_NOEXT_EX                   = 27;
        public const string SELECT_TABLE_NOEXT_DE9IM_EX          = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
        public const int                  ID_SELECT_TABLE_NOEXT_DE9IM_EX             = 28;
        public const string SELECT_JOIN_VIEW_NOEXT_EX            = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s " +
                                                                                    "AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_NOEXT_EX               = 29;
        public const string SELECT_JOIN_VIEW_NOEXT_DE9IM_EX      = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND %s AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_NOEXT_DE9IM_EX         = 30;
        /// <summary>
        /// The EXT templates have a growing number of AND-joined condition slots: one for
        /// SELECT_TABLE_EXT, two for its DE9IM or _EX form, and three for
        /// SELECT_TABLE_EXT_DE9IM_EX. The template supplies only the AND between slots, so each
        /// condition must be a full predicate.
        /// </summary>
        public const string SELECT_TABLE_EXT                     = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
        public const int                  ID_SELECT_TABLE_EXT                        = 31;
        public const string SELECT_TABLE_EXT_DE9IM               = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
        public const int                  ID_SELECT_TABLE_EXT_DE9IM                  = 32;
        public const string SELECT_JOIN_VIEW_EXT                 = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_EXT                    = 33;
        public const string SELECT_JOIN_VIEW_EXT_DE9IM           = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND %s AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_EXT_DE9IM              = 34;
        public const string SELECT_TABLE_EXT_EX                  = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
        public const int                  ID_SELECT_TABLE_EXT_EX                     = 35;
        public const string SELECT_TABLE_EXT_DE9IM_EX            = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s AND %s %s";
        public const int                  ID_SELECT_TABLE_EXT_DE9IM_EX               = 36;
        public const string SELECT_JOIN_VIEW_EXT_EX              = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND %s AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_EXT_EX                 = 37;
        /// <summary>
        /// The join forms keep the join equality after every condition slot. Here the order is
        /// table, view, three conditions, layer column, view column, trailing text.
        /// </summary>
        public const string SELECT_JOIN_VIEW_EXT_DE9IM_EX        = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s "+
                                                                                    "AND %s AND %s AND <#GEO#>.%s=V.%s %s";
        public const int                  ID_SELECT_JOIN_VIEW_EXT_DE9IM_EX           = 38;
        /// <summary>
        /// Exact test of the geometry column against an axis-aligned rectangle with mask
        /// ANYINTERACT, so any geometry sharing a point with the window passes. Placeholders are
        /// geometry column, dimension (2 becomes gtype 2003), SRID, and the corner ordinates. For
        /// 2D, a window from (0,0) to (10,5) is passed as 0,0,10,5.
        /// </summary>
        public const string SDO_RELATE_WINDOW_FILTER             = "SDO_RELATE(<#GEO#>.%s,"    +
                                                                                    "MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s))"
                                                                                    +",'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'";
        public const int                  ID_SDO_RELATE_WINDOW_FILTER                    = 39;
        /// <summary>
        /// Primary-filter form using SDO_FILTER, which compares index approximations and can return
        /// geometries that only lie near the window. The fifth placeholder sits right before
        /// QUERYTYPE, so SDO_FILTER_RESOLUTION, whose text ends in a comma and a space, fits there.
        /// Filled with 0.5, the parameter reads 'min_resolution=0.5, QUERYTYPE=WINDOW'.
        /// </summary>
        public const string SDO_FILTER_WINDOW_FILTER             = "SDO_FILTER(<#GEO#>.%s,"    +
                                                                                    "MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s))"
                                                                                    +",'%sQUERYTYPE=WINDOW')='TRUE'";
        public const int                  ID_SDO_FILTER_WINDOW_FILTER                    = 40;
        /// <summary>
        /// General relate against any geometry. Placeholders are column, full gtype as an integer,
        /// then SRID, point, element info and ordinates in the SDO_GEOMETRY constructor order, then
        /// the mask from the SDO_RELATE_ constants. The point, element info and ordinates are
        /// passed as SQL text, for example NULL or an MDSYS.SDO_ELEM_INFO_ARRAY(...) call.
        /// </summary>
        public const string SDO_RELATE_TOPOLOGY_FILTER           = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d,%s,%s,%s,%s),"+
                                                                                    "'MASK=%s QUERYTYPE=WINDOW')='TRUE'";
        public const int                  ID_SDO_RELATE_TOPOLOGY_FILTER                  = 41;
        /// <summary>
        /// Inclusive id range. Filling it with column, 100, column, 199 keeps the 100 ids from 100
        /// to 199. Both bounds are %d, so they are written as integers.
        /// </summary>
        public const string FILTER_UID_WEAK                      = "(%s>=%d) and (%s<=%d)";
        public const int                  ID_FILTER_UID_WEAK                         = 42;
        public const string SELECT_TABLE_NOEXT_UID               = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE <#GEO#>.%s=%d";
        public const int                  ID_SELECT_TABLE_NOEXT_UID                          = 43;
        /// <summary>
        /// Returns the well-known text of a coordinate system. An SRID absent from MDSYS.CS_SRS
        /// yields no row.
        /// </summary>
        public const string SELECT_SRS                           = "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d";
        public const int                  ID_SELECT_SRS                              = 44;
        /// <summary>
        /// The exact marker text that stands for the layer alias inside the select and filter
        /// templates.
        /// </summary>
        public const string GEO                                  = "<#GEO#>";
        public const int                  ID_GEO                                     = 45;
        public const string SDO_FILTER_RESOLUTION                = "min_resolution=%s, ";
        public const int                  ID_SDO_FILTER_RESOLUTION                   = 46;
        /// <summary>
        /// &lt;#IF_EXISTS#&gt; sits between DROP TABLE and the name. Like every marker, it must be
        /// replaced before the statement runs.
        /// </summary>
        public const string DROP_TABLE                           = "DROP TABLE <#IF_EXISTS#> %s";
        public const int                  ID_DROP_TABLE                              = 47;
        public const string DROP_INDEX                           = "DROP INDEX %s";
        public const int                  ID_DROP_INDEX                              = 48;
        public const string UID                              = "<#UID#>";
        public const int                  ID_UID                                         = 49;
        public const string GEOMETRY                             = "<#GEOMETRY#>";
        public const int                  ID_GEOMETRY                                    = 50;
        /// <summary>
        /// Removes metadata for every geometry column of the table at once, since only TABLE_NAME
        /// is filtered.
        /// </summary>
        public const string DELETE_FROM_SDO_GEOM_METADATA        = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
        public const int                  ID_DELETE_FROM_SDO_GEOM_METADATA   = 51;
        public const string DELETE_FROM_SDO_GEOM_METADATA_EX     = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
        public const int                  ID_DELETE_FROM_SDO_GEOM_METADATA_EX = 52;
        /// <summary>
        /// Creates a layer table with exactly two columns: a key whose type and constraint are
        /// markers, and the geometry column. Placeholders are table, key column, geometry column.
        /// </summary>
        public const string CREATE_TABLE                         = "CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
                                                                  "%s <#MDSYS.SDO_GEOMETRY#>)";
        public const int                  ID_CREATE_TABLE                       = 53;
        /// <summary>
        /// Sequence values run from 1 to 999999999 in steps of 1. With NOCYCLE, asking for a value
        /// past the maximum raises an error instead of restarting at 1. NOCACHE means no values are
        /// preallocated.
        /// </summary>
        public const string CREATE_SEQUENCE                      = "CREATE SEQUENCE %s MINVALUE 1 MAXVALUE 999999999 " +
                                                                                    "INCREMENT BY 1 START WITH 1 NOCACHE " +
                                                                                    "NOORDER NOCYCLE";
        public const int                  ID_CREATE_SEQUENCE                    = 54;
        /// <summary>
        /// The index name is the first argument followed by the &lt;#_IDX_#&gt; and &lt;#UID#&gt;
        /// markers. Table and column come next. The uniqueness keyword is also a marker.
        /// </summary>
        public const string CREATE_INDEX_UID                     = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";
        public const int                  ID_CREATE_INDEX_UID                   = 55;
        /// <summary>
        /// Gives the largest key under the alias marker &lt;#MAX_UID#&gt;. On an empty table, MAX
        /// returns NULL, not 0.
        /// </summary>
        public const string SELECT_MAX_UID                       = "SELECT <#MAX#>(%s) <#AS#> <#MAX_UID#> FROM %s";
        public const int                  ID_SELECT_MAX_UID                     = 56;
        /// <summary>
        /// Each execution advances the sequence, so a value read this way is used up even if no row
        /// is inserted with it.
        /// </summary>
        public const string SELECT_SEQUENCE_UID                  = "SELECT %s.NEXTVAL <#AS#> <#MAX_UID#> FROM DUAL";
        public const int                  ID_SELECT_SEQUENCE_UID                = 57;
        /// <summary>
        /// Does not read CURRVAL. It returns a row only when a sequence with the upper-cased name
        /// is visible in ALL_SEQUENCES, under any owner.
        /// </summary>
        public const string SELECT_SEQUENCE_CURRVAL              = "SELECT SEQUENCE_NAME FROM ALL_SEQUENCES WHERE SEQUENCE_NAME=UPPER('%s')";
        public const int                  ID_SELECT_SEQUENCE_CURRVAL                 = 58;
        public const string MAX_UID                              = "<#MAX_UID#>";
        public const int                  ID_MAX_UID                                 = 59;
        /// <summary>
        /// The column list and the value list go in as ready-made comma-separated text and must
        /// match in count and order.
        /// </summary>
        public const string INSERT_TABLE                         = "INSERT INTO %s (%s) VALUES (%s)";
        public const int                  ID_INSERT_TABLE                       = 60;
        /// <summary>
        /// Registers 2D metadata. Each SDO_DIM_ELEMENT takes lower bound, upper bound and
        /// tolerance. The nine placeholders run: table, column, X lower, X upper, X tolerance, Y
        /// lower, Y upper, Y tolerance, SRID. With an X range of 0 to 1000 and the default
        /// tolerance, the first element reads ('X',0,1000,0.005).
        /// </summary>
        public const string INSERT_SDO_GEOM_METADATA_2D          = "INSERT INTO USER_SDO_GEOM_METADATA "+
                                                                                    "(TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',"+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
        public const int                  ID_INSERT_SDO_GEOM_METADATA_2D             = 61;
        /// <summary>
        /// The owner form puts the owner first, making ten placeholders.
        /// </summary>
        public const string INSERT_SDO_GEOM_METADATA_2D_EX       = "INSERT INTO ALL_SDO_GEOM_METADATA"+
                                                                                    "(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)"+
                                                                                    "VALUES('%s','%s','%s',"+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
        public const int                  ID_INSERT_SDO_GEOM_METADATA_2D_EX          = 62;
        /// <summary>
        /// The update order differs from the insert. The six bound and tolerance values come first,
        /// then SRID, then table and column in the WHERE, so insert arguments cannot be reused in
        /// the same order.
        /// </summary>
        public const string UPDATE_SDO_GEOM_METADATA_2D          = "UPDATE USER_SDO_GEOM_METADATA SET "+
                                                                                    "DIMINFO = "+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), "+
                                                                                    "SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_UPDATE_SDO_GEOM_METADATA_2D       = 63;
        public const string UPDATE_SDO_GEOM_METADATA_2D_EX       = "UPDATE ALL_SDO_GEOM_METADATA SET "+
                                                                                    "DIMINFO = "+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), "+
                                                                                    "SRID=%s WHERE OWNER='%s' AND "+
                                                                                    "TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_UPDATE_SDO_GEOM_METADATA_2D_EX         = 64;
        /// <summary>
        /// The 3D form adds a Z element, giving twelve placeholders: table, column, three each for
        /// X, Y and Z, then SRID. SDO_DIMINFO_DEF_ZMIN, SDO_DIMINFO_DEF_ZMAX and
        /// SDO_DIMINFO_DEF_3D_TOLERANCE are the defaults named for the Z slot.
        /// </summary>
        public const string INSERT_SDO_GEOM_METADATA_3D          = "INSERT INTO USER_SDO_GEOM_METADATA "+
                                                                                    "(TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',"+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
        public const int                  ID_INSERT_SDO_GEOM_METADATA_3D                          = 65;
        public const string INSERT_SDO_GEOM_METADATA_3D_EX       = "INSERT INTO ALL_SDO_GEOM_METADATA "+
                                                                                    "(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) "+
                                                                                    "VALUES('%s','%s','%s',"+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
        public const int                  ID_INSERT_SDO_GEOM_METADATA_3D_EX                                 = 66;
        /// <summary>
        /// Twelve placeholders: nine dimension values, SRID, table, column. The owner form below
        /// inserts the owner before the table, making thirteen.
        /// </summary>
        public const string UPDATE_SDO_GEOM_METADATA_3D          = "UPDATE USER_SDO_GEOM_METADATA SET "+
                                                                                    "DIMINFO = "+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), "+
                                                                                    "SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_UPDATE_SDO_GEOM_METADATA_3D                    = 67;
        public const string UPDATE_SDO_GEOM_METADATA_3D_EX       = "UPDATE ALL_SDO_GEOM_METADATA SET "+
                                                                                    "DIMINFO = "+
                                                                                    "MDSYS.SDO_DIM_ARRAY( "+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
                                                                                    "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), "+
                                                                                    "SRID=%s WHERE OWNER='%s' AND "+
                                                                                    "TABLE_NAME='%s' AND COLUMN_NAME='%s'";
        public const int                  ID_UPDATE_SDO_GEOM_METADATA_3D_EX                       = 68;
        /// <summary>
        /// The index name is the first argument with _SIDX appended, so ROADS gives ROADS_SIDX. The
        /// database refuses a spatial index on a column that has no metadata row, so a metadata
        /// insert must run first.
        /// </summary>
        public const string CREATE_SPATIAL_INDEX                 = "CREATE INDEX %s_SIDX ON %s(%s) " +
                                                                                    "INDEXTYPE IS MDSYS.SPATIAL_INDEX";
        public const int                  ID_CREATE_SPATIAL_INDEX               = 69;
        /// <summary>
        /// Deletes the rows whose key column equals the given integer.
        /// </summary>
        public const string DELETE_SHAPE                         = "DELETE FROM %s WHERE %s=%d";
        public const int                  ID_DELETE_SHAPE                       = 70;
        public const string MAX_NAMELENGTH                       = "<#MAX_NAMELENGTH#>";
        public const int                  ID_MAX_NAMELENGTH                     = 71;
        /// <summary>
        /// The column name is wrapped in the &lt;#QUOTE LEFT#&gt; and &lt;#QUOTE RIGHT#&gt;
        /// markers, while the ADD templates insert the name bare.
        /// </summary>
        public const string ALTER_DROP_COLUMN                    = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
        public const int                  ID_ALTER_DROP_COLUMN                      = 72;
        /// <summary>
        /// The string length is a %d, and the &lt;#VARCHAR_TYPE#&gt; marker follows it inside the
        /// parentheses. A length of 50 gives (50 followed by that marker's replacement).
        /// </summary>
        public const string ALTER_ADD_STRING                     = "ALTER TABLE %s ADD %s  <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";
        public const int                  ID_ALTER_ADD_STRING                       = 73;
        public const string ALTER_ADD_MEMO                       = "ALTER TABLE %s ADD %s <#CLOB#>";
        public const int                  ID_ALTER_ADD_MEMO                         = 74;
        /// <summary>
        /// Changes a column's length. The keywords around the column name are all markers, and the
        /// length is an integer.
        /// </summary>
        public const string ALTER_ALTER_STRING                   = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int                  ID_ALTER_ALTER_STRING                     = 75;
        /// <summary>
        /// Each ADD template names its type only by a marker: &lt;#DATE#&gt;, &lt;#LOGICAL#&gt;,
        /// &lt;#INTEGER#&gt;, &lt;#BIGINT#&gt; or &lt;#DOUBLE#&gt;. The SQL type is known only
        /// after replacement.
        /// </summary>
        public const string ALTER_ADD_DATE                       = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int                  ID_ALTER_ADD_DATE                         = 76;
        public const string ALTER_ADD_BOOLEAN                    = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int                  ID_ALTER_ADD_BOOLEAN                      = 77;
        public const string ALTER_ADD_INTEGER                    = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int                  ID_ALTER_ADD_INTEGER                      = 78;
        public const string ALTER_ADD_BIGINT                     = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int                  ID_ALTER_ADD_BIGINT                       = 79;
        public const string ALTER_ADD_FLOAT                      = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int                  ID_ALTER_ADD_FLOAT                        = 80;
        /// <summary>
        /// The SET part is a ready-made assignment list such as NAME='A', POP=3. It applies to the
        /// rows whose key column equals the integer.
        /// </summary>
        public const string UPDATE_TABLE                         = "UPDATE %s SET %s WHERE %s=%d";
        public const int                  ID_UPDATE_TABLE                       = 81;
        /// <summary>
        /// Returns the name when the table exists in the connected schema. The name is compared as
        /// quoted text, so its case must match how the dictionary stores it.
        /// </summary>
        public const string CHECK_TABLE_EXIST                    = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'";
        public const int                  ID_CHECK_TABLE_EXIST                      = 82;
        public const string CHECK_TABLE_EXIST_EX                 = "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'";
        public const int                  ID_CHECK_TABLE_EXIST_EX                   = 83;
        /// <summary>
        /// Finds geometry columns by data type rather than by metadata, so a column with no
        /// metadata row still appears.
        /// </summary>
        public const string SELECT_TABLE_GEOMETRY_COLUMN         = "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
        public const int                  ID_SELECT_TABLE_GEOMETRY_COLUMN                        = 84;
        public const string SELECT_TABLE_GEOMETRY_COLUMN_EX      = "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
        public const int                  ID_SELECT_TABLE_GEOMETRY_COLUMN_EX                      = 85;
        /// <summary>
        /// Computes extents from the data itself. SDO_UTIL.GETVERTICES unrolls each geometry into
        /// one row per vertex with X, Y and Z. Grouping by SRID and gtype means a layer holding
        /// 2003 and 2001 shapes returns two rows, each with its own bounds. For 2D vertices Z is
        /// NULL, so Z_LB and Z_UB come back NULL. Of the seven placeholders, the third is the table
        /// and all the others are the geometry column.
        /// </summary>
        public const string CALCULATE_LAYER_METADATA = "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,MIN(B.Z) AS Z_LB,MAX(B.Z) AS Z_UB,T.%s.SDO_SRID AS SRID, T.%s.SDO_GTYPE AS GTYPE "+
            "FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B "+
            "WHERE T.%s IS NOT NULL "+
            "GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE";
        public const int                  ID_CALCULATE_LAYER_METADATA                            = 86;
        /// <summary>
        /// Equal to the last id, 86. A new template after CALCULATE_LAYER_METADATA would take id 87
        /// and move this bound with it.
        /// </summary>
        public const int                  ID_END                                                 = 86;

    }
}
