using System ;

namespace Internal {
  //! <summary>
  //!  Oracle constants.
  //! </summary>
  internal class fLI {
    //! <summary>
    //! Pcs
    //! </summary>
    public const int Pcs = 9;

    //! <summary>
    //! Geographic2D
    //! </summary>
    public const int Geographic2D = 100;

    //! <summary>
    //! Geographic3D
    //! </summary>
    public const int Geographic3D = 500;

    //! <summary>
    //! Unknown
    //! </summary>
    public const int Unknown = 0;

    //! <summary>
    //! POINT
    //! </summary>
    public const int POINT = 1;

    //! <summary>
    //! LINE
    //! </summary>
    public const int LINE = 2;

    //! <summary>
    //! POLYGON
    //! </summary>
    public const int POLYGON = 3;

    //! <summary>
    //! MULTIPOINT
    //! </summary>
    public const int MULTIPOINT = 4;

    //! <summary>
    //! MULTILINE
    //! </summary>
    public const int MULTILINE = 5;

    //! <summary>
    //! MULTIPOLYGON
    //! </summary>
    public const int MULTIPOLYGON = 6;

    //! <summary>
    //! COLLECTION
    //! </summary>
    public const int COLLECTION = 7;

    //! <summary>
    //! CIRCLE
    //! </summary>
    public const int CIRCLE = 8;

    //! <summary>
    //! RECTANGLE
    //! </summary>
    public const int RECTANGLE = 9;

    //! <summary>
    //! Disjoint
    //! </summary>
    public const int Disjoint = 0;

    //! <summary>
    //! Touch
    //! </summary>
    public const int Touch = 1;

    //! <summary>
    //! OverlapBoundaryDisjoint
    //! </summary>
    public const int OverlapBoundaryDisjoint = 2;

    //! <summary>
    //! Exterior2D
    //! </summary>
    public const int Exterior2D = 1003;

    //! <summary>
    //! Exterior3D
    //! </summary>
    public const int Exterior3D = 2003;

    //! <summary>
    //! Multiple
    //! </summary>
    public const int Multiple = 4;

    //! <summary>
    //! Polygon2D
    //! </summary>
    public const int Polygon2D = 1005;

    //! <summary>
    //! Polygon3D
    //! </summary>
    public const int Polygon3D = 2005;

    //! <summary>
    //! CirclePoints
    //! </summary>
    public const int CirclePoints = 1;

    //! <summary>
    //! CircleTangents
    //! </summary>
    public const int CircleTangents = 2;

    //! <summary>
    //! FILTER
    //! </summary>
    public const int FILTER = 1;

    //! <summary>
    //! RELATE
    //! </summary>
    public const int RELATE = 2;

    //! <summary>
    //! NN
    //! </summary>
    public const int NN = 3;

    //! <summary>
    //! NNLAND
    //! </summary>
    public const int NNLAND = 4;

    //! <summary>
    //! SDO_GEOMETRY
    //! </summary>
    public const String SDOGEOMETRY = "MDSYS.SDO_GEOMETRY";

    //! <summary>
    //! SDO_POINT_TYPE
    //! </summary>
    public const String SDOPOINTTYPE = "MDSYS.SDO_POINT_TYPE";

    //! <summary>
    //! SDO_ELEM_INFO_ARRAY
    //! </summary>
    public const String SDOELEMINFOARRAY = "MDSYS.SDO_ELEM_INFO_ARRAY";

    //! <summary>
    //! SDO_ORDINATE_ARRAY
    //! </summary>
    public const String SDOORDINATEARRAY = "MDSYS.SDO_ORDINATE_ARRAY";

    //! <summary>
    //! DIMINFO
    //! </summary>
    public const String DIMINFO = "DIMINFO";

    //! <summary>
    //! SDO_DIMNAME
    //! </summary>
    public const String SDODIMNAME = "SDO_DIMNAME";

    //! <summary>
    //! SDO_LB
    //! </summary>
    public const String SDOLB = "SDO_LB";

    //! <summary>
    //! SDO_UB
    //! </summary>
    public const String SDOUB = "SDO_UB";

    //! <summary>
    //! SDO_TOLERANCE
    //! </summary>
    public const String SDOTOLERANCE = "SDO_TOLERANCE";

    //! <summary>
    //! X name
    //! </summary>
    public const char XNAME = 'X';

    //! <summary>
    //! Y name
    //! </summary>
    public const char YNAME = 'Y';

    //! <summary>
    //! Z name
    //! </summary>
    public const char ZNAME = 'Z';

    /// <summary>
    /// Longitude
    /// </summary>
    public const String LONGITUDE = "LONGITUDE";

    /// <summary>
    /// Latitude
    /// </summary>
    public const String LATITUDE = "LATITUDE";

    /// <summary>
    /// Height
    /// </summary>
    public const String HEIGHT = "HEIGHT";

    //! <summary>
    //! SRID
    //! </summary>
    public const String SRID = "SRID";

    //! <summary>
    //! PERMIT_2D
    //! </summary>
    public const Double PERMIT_2D = 0.005;

    //! <summary>
    //! PERMIT_2DGEO
    //! </summary>
    public const Double PERMIT_2DGEO = 0.002;

    //! <summary>
    //! PERMIT_Z
    //! </summary>
    public const Double PERMIT_Z = 0.002;

    //! <summary>
    //! MIN_X
    //! </summary>
    public const Double MIN_X = -100000;

    //! <summary>
    //! MAX_X
    //! </summary>
    public const Double MAX_X = 100000;

    //! <summary>
    //! MIN_Y
    //! </summary>
    public const Double MIN_Y = -100000;

    //! <summary>
    //! MAX_Y
    //! </summary>
    public const Double MAX_Y = 100000;

    //! <summary>
    //! DISJOINT
    //! </summary>
    public const String DISJOINT   ="DISJOINT"    ;

    //! <summary>
    //! TOUCH
    //! </summary>
    public const String TOUCH      ="TOUCH"       ;

    //! <summary>
    //! OVERLAPBDYDISJOINT
    //! </summary>
    public const String OVERLAPBDYDISJOINT ="OVERLAPBDYDISJOINT";

    //! <summary>
    //! OVERLAPBDYINTERSECT
    //! </summary>
    public const String OVERLAPBDYINTERSECT="OVERLAPBDYINTERSECT";

    //! <summary>
    //! EQUAL
    //! </summary>
    public const String EQUAL      ="EQUAL"       ;

    //! <summary>
    //! CONTAINS
    //! </summary>
    public const String CONTAINS   ="CONTAINS"    ;

    //! <summary>
    //! COVERS
    //! </summary>
    public const String COVERS     ="COVERS"      ;

    //! <summary>
    //! INSIDE
    //! </summary>
    public const String INSIDE     ="INSIDE"      ;

    //! <summary>
    //! COVEREDBY
    //! </summary>
    public const String COVEREDBY  ="COVEREDBY"   ;

    //! <summary>
    //! ON
    //! </summary>
    public const String ON        ="ON"        ;

    //! <summary>
    //! ANYINTERACT
    //! </summary>
    public const String ANYINTERACT="ANYINTERACT" ;

    //! <summary>
    //! Get User Tables
    //! </summary>
    public const Int32 GET_USER_TABLES = 0 ;

    //! <summary>
    //! Get Tables
    //! </summary>
    public const Int32 GET_TABLES = 1 ;

    //! <summary>
    //! Get User Columns
    //! </summary>
    public const Int32 GET_USER_COLUMNS = 2 ;

    //! <summary>
    //! Get Columns
    //! </summary>
    public const Int32 GET_COLUMNS = 3 ;

    //! <summary>
    //! Get user layer info 
    //! </summary>
    public const Int32 GET_USER_LAYER_INFO = 4 ;

    //! <summary>
    //! Get layer info
    //! </summary>
    public const Int32 GET_LAYER_INFO = 5 ;

    //! <summary>
    //! Get primary keys
    //! </summary>
    public const Int32 GET_PK = 6 ;

    //! <summary>
    //! Get primary keys
    //! </summary>
    public const Int32 GET_ALL_PK = 7 ;

    //! <summary>
    //! Get unique index keys
    //! </summary>
    public const Int32 GET_UK = 8 ;

    //! <summary>
    //! Get unique index keys
    //! </summary>
    public const Int32 GET_ALL_UK = 9 ;

    //! <summary>
    //! Get fields type and data
    //! </summary>
    public const Int32 GET_USER_FIELD_INFO = 10 ;

    //! <summary>
    //! Get fields type and data
    //! </summary>
    public const Int32 GET_FIELD_INFO = 11 ;

    //! <summary>
    //! Get indexes
    //! </summary>
    public const Int32 GET_USER_INDEXES = 12 ;

    //! <summary>
    //! Get indexes
    //! </summary>
    public const Int32 GET_INDEXES = 13 ;

    //! <summary>
    //! Get space indexes
    //! </summary>
    public const Int32 GET_USER_SPACE_INDEXES = 14 ;

    //! <summary>
    //! Get space indexes
    //! </summary>
    public const Int32 GET_SPACE_INDEXES = 15 ;

    //! <summary>
    //! Get postintions
    //! </summary>
    public const Int32 GET_POSITIONS = 16 ;

    //! <summary>
    //! NEGATIVE_FILTER
    //! </summary>
    public const Int32 NEGATIVE_FILTER = 17 ;

    //! <summary>
    //! POSITIVE_FILTER
    //! </summary>
    public const Int32 POSITIVE_FILTER = 18 ;

    //! <summary>
    //! Id of RELATE_TABLE
    //! </summary>
    public const Int32 ID_RELATE_TABLE = 19 ;

    //! <summary>
    //! Id of SELECT_META_FOR_UPDATE
    //! </summary>
    public const Int32 ID_SELECT_META_FOR_UPDATE = 20 ;

    //! <summary>
    //! Id of SELECT_META_FOR_UPDATE_ALL
    //! </summary>
    public const Int32 ID_SELECT_META_FOR_UPDATE_ALL = 21 ;

    //! <summary>
    //! Id of FEATURE_FULL
    //! </summary>
    public const Int32 ID_FEATURE_FULL = 22 ;

    //! <summary>
    //! Id of RECORD_BY_UID
    //! </summary>
    public const Int32 ID_RECORD_BY_UID = 23 ;

    //! <summary>
    //! Id of RELATION_FULL
    //! </summary>
    public const Int32 ID_RELATION_FULL = 24 ;

    //! <summary>
    //! Id of RELATION_FULL_EXT
    //! </summary>
    public const Int32 ID_RELATION_FULL_EXT = 25 ;

    //! <summary>
    //! Id of RECORD_WITH_RECT
    //! </summary>
    public const Int32 ID_RECORD_WITH_RECT = 26 ;

    //! <summary>
    //! Id of RECORD_WITH_RECT_EXT
    //! </summary>
    public const Int32 ID_RECORD_WITH_RECT_EXT = 27 ;

    //! <summary>
    //! Id of RELATION_WITH_RECT
    //! </summary>
    public const Int32 ID_RELATION_WITH_RECT = 28 ;

    //! <summary>
    //! Id of RELATION_WITH_RECT_EXT
    //! </summary>
    public const Int32 ID_RELATION_WITH_RECT_EXT = 29 ;

    //! <summary>
    //! Id of FEATURE_FULL_Q23
    //! </summary>
    public const Int32 ID_FEATURE_FULL_Q23 = 30 ;

    //! <summary>
    //! Id of FEATURE_FULL_Q23_ext
    //! </summary>
    public const Int32 ID_FEATURE_FULL_Q23_EXT = 31 ;

    //! <summary>
    //! Id of RELATION_FULL_Q23
    //! </summary>
    public const Int32 ID_RELATION_FULL_Q23 = 32 ;

    //! <summary>
    //! Id of RELATION_FULL_Q23_ext
    //! </summary>
    public const Int32 ID_RELATION_FULL_Q23_EXT = 33 ;

    //! <summary>
    //! Id of RECORD_WITH_RECT_Q23
    //! </summary>
    public const Int32 ID_RECORD_WITH_RECT_Q23 = 34 ;

    //! <summary>
    //! Id of RECORD_WITH_RECT_Q23_ext
    //! </summary>
    public const Int32 ID_RECORD_WITH_RECT_Q23_EXT = 35 ;

    //! <summary>
    //! Id of RELATION_WITH_RECT_Q23
    //! </summary>
    public const Int32 ID_RELATION_WITH_RECT_Q23 = 36 ;

    //! <summary>
    //! Id of RELATION_WITH_RECT_Q23_ext
    //! </summary>
    public const Int32 ID_RELATION_WITH_RECT_Q23_EXT = 37 ;

    //! <summary>
    //! Id of FILTER_RECTANGLE
    //! </summary>
    public const Int32 ID_FILTER_RECTANGLE = 38 ;

    //! <summary>
    //! Id of FILTER_RECTANGLE_Q23
    //! </summary>
    public const Int32 ID_FILTER_RECTANGLE_Q23 = 39 ;

    //! <summary>
    //! Id of FILTER_RELATION
    //! </summary>
    public const Int32 ID_FILTER_RELATION = 40 ;

    //! <summary>
    //! Id of FILTER_INDEXED
    //! </summary>
    public const Int32 ID_FILTER_INDEXED = 41 ;

    //! <summary>
    //! Id of FILTER_PK
    //! </summary>
    public const Int32 ID_FILTER_PK = 42 ;

    //! <summary>
    //! Id of SELECT_WTKTEXT
    //! </summary>
    public const Int32 ID_SELECT_WTKTEXT = 43 ;

    //! <summary>
    //! Id of SQL_GEOM
    //! </summary>
    public const Int32 ID_SQL_GEOM = 44 ;

    //! <summary>
    //! Id of OR_ONLY_MIN
    //! </summary>
    public const Int32 ID_OR_ONLY_MIN = 45 ;

    //! <summary>
    //! Id of Int_DROP_TABLES
    //! </summary>
    public const Int32 ID_DROP_TABLES = 46 ;

    //! <summary>
    //! Id of Int_DROP_INDEX
    //! </summary>
    public const Int32 ID_DROP_INDEX = 47 ;

    //! <summary>
    //! Id of Int_BITMAP_PASSWORD
    //! </summary>
    public const Int32 ID_UID = 48 ;

    //! <summary>
    //! Id of Int_GEOMETRY
    //! </summary>
    public const Int32 ID_GEOMETRY = 49 ;

    //! <summary>
    //! Id of Int_DELETE_META4USER
    //! </summary>
    public const Int32 ID_DELETE_META4USER = 50 ;

    //! <summary>
    //! Id of Int_DELETE_META4ALL
    //! </summary>
    public const Int32 ID_DELETE_META4ALL = 51 ;

    //! <summary>
    //! Id of Int_CREATE_POINT_TABLE
    //! </summary>
    public const Int32 ID_CREATE_POINT_TABLE = 52 ;

    //! <summary>
    //! Id of Int_CREATE_SEQUENCE
    //! </summary>
    public const Int32 ID_CREATE_SEQUENCE = 53 ;

    //! <summary>
    //! Id of Int_CREATE_INDEX
    //! </summary>
    public const Int32 ID_CREATE_INDEX = 54 ;

    //! <summary>
    //! Id of Int_SELECT_MAX_UID
    //! </summary>
    public const Int32 ID_SELECT_MAX_UID = 55 ;

    //! <summary>
    //! Id of Int_SELECT_MAX_UID_SEQ
    //! </summary>
    public const Int32 ID_SELECT_MAX_UID_SEQ = 56 ;

    //! <summary>
    //! Id of Int_SELECT_SEQUENCE
    //! </summary>
    public const Int32 ID_SELECT_SEQUENCE = 57 ;

    //! <summary>
    //! Id of Int_AS_MAX_UID
    //! </summary>
    public const Int32 ID_AS_MAX_UID = 58 ;

    //! <summary>
    //! Id of INSERT
    //! </summary>
    public const Int32 ID_INSERT = 59 ;

    //! <summary>
    //! Id of INSERT_METADATA2X
    //! </summary>
    public const Int32 ID_INSERT_METADATA2X = 60 ;

    //! <summary>
    //! Id of INSERT_METADATA2X_USER
    //! </summary>
    public const Int32 ID_INSERT_METADATA2X_USER = 61 ;

    //! <summary>
    //! Id of UPDATE_METADATA2X
    //! </summary>
    public const Int32 ID_UPDATE_METADATA2X = 62 ;

    //! <summary>
    //! Id of UPDATE_METADATA2X_USER
    //! </summary>
    public const Int32 ID_UPDATE_METADATA2X_USER = 63 ;

    //! <summary>
    //! Id of INSERT_METADATA3X
    //! </summary>
    public const Int32 ID_INSERT_METADATA3X = 64 ;

    //! <summary>
    //! Id of INSERT_METADATA3X_USER
    //! </summary>
    public const Int32 ID_INSERT_METADATA3X_USER = 65 ;

    //! <summary>
    //! Id of UPDATE_METADATA3X
    //! </summary>
    public const Int32 ID_UPDATE_METADATA3X = 66 ;

    //! <summary>
    //! Id of UPDATE_METADATA3X_USER
    //! </summary>
    public const Int32 ID_UPDATE_METADATA3X_USER = 67 ;

    //! <summary>
    //! Id of INSERT_METADATA4X
    //! </summary>
    public const Int32 ID_INSERT_METADATA4X = 68 ;

    //! <summary>
    //! Id of UPDATE_METADATA4X
    //! </summary>
    public const Int32 ID_UPDATE_METADATA4X = 69 ;

    //! <summary>
    //! Id of CREATE_INDEX_SPACE
    //! </summary>
    public const Int32 ID_CREATE_INDEX_SPACE = 70 ;

    //! <summary>
    //! Id of CREATE_INDEX_SPACE_V2
    //! </summary>
    public const Int32 ID_CREATE_INDEX_SPACE_V2 = 71 ;

    //! <summary>
    //! Id of DELETE_FROM
    //! </summary>
    public const Int32 ID_DELETE_FROM = 72 ;

    //! <summary>
    //! Id of Int_MAX_NAMELENGTH
    //! </summary>
    public const Int32 ID_MAX_NAMELENGTH = 73 ;

    //! <summary>
    //! Id of Int_ALTER_DROP
    //! </summary>
    public const Int32 ID_ALTER_DROP = 74 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_STR_NDF
    //! </summary>
    public const Int32 ID_ALTER_ADD_STR_NDF = 75 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_MEMO
    //! </summary>
    public const Int32 ID_ALTER_ADD_MEMO = 76 ;

    //! <summary>
    //! Id of Int_ALTER_ALTER_STR
    //! </summary>
    public const Int32 ID_ALTER_ALTER_STR = 77 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_DATE
    //! </summary>
    public const Int32 ID_ALTER_ADD_DATE = 78 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_BOOL
    //! </summary>
    public const Int32 ID_ALTER_ADD_BOOL = 79 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_INT
    //! </summary>
    public const Int32 ID_ALTER_ADD_INT = 80 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_INT64
    //! </summary>
    public const Int32 ID_ALTER_ADD_INT64 = 81 ;

    //! <summary>
    //! Id of Int_ALTER_ADD_DOUBLE
    //! </summary>
    public const Int32 ID_ALTER_ADD_DOUBLE = 82 ;

    //! <summary>
    //! Id of Int_SET
    //! </summary>
    public const Int32 ID_SET = 83 ;

    //! <summary>
    //! Id of Int_SELECT_USER_TABLES
    //! </summary>
    public const Int32 ID_SELECT_USER_TABLES = 84 ;

    //! <summary>
    //! Id of Int_SELECT_ALL_TABLES
    //! </summary>
    public const Int32 ID_SELECT_ALL_TABLES = 85 ;

    //! <summary>
    //! Id of Int_SELECT_COLUMNS
    //! </summary>
    public const Int32 ID_SELECT_COLUMNS = 86 ;

    //! <summary>
    //! Id of Int_SELECT_COLUMNS_ALL
    //! </summary>
    public const Int32 ID_SELECT_COLUMNS_ALL = 87 ;

    //! <summary>
    //! Id of Int_SELECT_MBR
    //! </summary>
    public const Int32 ID_SELECT_MBR = 88 ;

    //! <summary>
    //! Number of statement ids
    //! </summary>
    public const Int32 ID_COUNT = 89 ;

    //! <summary>
    //! Statement id end marker
    //! </summary>
    public const Int32 ID_LAST = 89 ;

    //! <summary>
    //! select TABLE_NAME FROM USER_SDO_GEOM_METADATA
    //! </summary>
    public const string SELECT_TABLES =
          "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA"
      ;

    //! <summary>
    //! select TABLE_NAME FROM ALL_SDO_GEOM_METADATA
    //! </summary>
    public const string SELECT_ALL_TABLES =
        "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'"
    ;

    //! <summary>
    //! select COLUMN_NAME FROM USER_SDO_GEOM_METADATA
    //! </summary>
    public const string SELECT_COLUMNS =
        "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'"
    ;

    //! <summary>
    //! select COLUMN_NAME FROM ALL_SDO_GEOM_METADATA
    //! </summary>
    public const string SELECT_ALL_COLUMNS =
        "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'"
    ;

    //! <summary>
    //! SELECT MIN(SRID) SRID, MAX(R) DIM
    //! </summary>
    public const string SELECT_USER_LAYER_INFO =
        "SELECT   " +
            "MIN(SRID) SRID, MAX(R) DIM,  " +
        "MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,   " +
        "MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,   " +
        "MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,   " +
        "MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,   " +
        "MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,   " +
        "MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,   " +
        "MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,   " +
        "MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,   " +
        "MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z   " +
        "FROM (SELECT M." + SRID + ",D." + SDODIMNAME + ",D." + SDOLB + "," + SDOUB + "," + SDOTOLERANCE +
            ",ROWNUM R        " +
        "FROM USER_SDO_GEOM_METADATA M, TABLE(M." + DIMINFO + ") D  " +
        "WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s') "
    ;

    //! <summary>
    //! SELECT MIN(SRID) SRID, MAX(R) DIM
    //! </summary>
    public const string SELECT_LAYER_INFO =
        "SELECT   " +
            "MIN(SRID) SRID, MAX(R) DIM,  " +
        "MIN(CASE WHEN R=1 THEN SDO_LB ELSE NULL END) MINX,   " +
        "MIN(CASE WHEN R=2 THEN SDO_LB ELSE NULL END) MINY,   " +
        "MIN(CASE WHEN R=3 THEN SDO_LB ELSE NULL END) MINZ,   " +
        "MIN(CASE WHEN R=1 THEN SDO_UB ELSE NULL END) MAXX,   " +
        "MIN(CASE WHEN R=2 THEN SDO_UB ELSE NULL END) MAXY,   " +
        "MIN(CASE WHEN R=3 THEN SDO_UB ELSE NULL END) MAXZ,   " +
        "MIN(CASE WHEN R=1 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_X,   " +
        "MIN(CASE WHEN R=2 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Y,   " +
        "MIN(CASE WHEN R=3 THEN SDO_TOLERANCE ELSE NULL END) TOLERANCE_Z   " +
        "FROM (SELECT M." + SRID + ",D." + SDODIMNAME + ",D." + SDOLB + "," + SDOUB + "," + SDOTOLERANCE +
            ",ROWNUM R        " +
        "FROM ALL_SDO_GEOM_METADATA M, TABLE(M." + DIMINFO + ") D WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s')"
    ;

    //! <summary>
    //! SELECT COLUMN_NAME FROM USER_TAB_COLUMNS
    //! </summary>
    public const string SELECT_USER_PK =
        "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME="+
        "(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN "+
        "(SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

    //! <summary>
    //! SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS
    //! </summary>
    public const string SELECT_PK =
        "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME="+
        "(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_NAME IN "+
        "(SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

    //! <summary>
    //! SELECT COLUMN_NAME FROM USER_TAB_COLUMNS
    //! </summary>
    public const string SELECT_USER_UK =
        "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN"+
        "(SELECT COLUMN_NAME FROM USER_IND_COLUMNS WHERE TABLE_NAME='%s' AND INDEX_NAME IN "+
        "(SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' "+
        "AND UNIQUENESS='UNIQUE'))"
        ;

    //! <summary>
    //! SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS
    //! </summary>
    public const string SELECT_UK =
        "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' " +
        "AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS " +
        "WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM ALL_INDEXES " +
        "WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' " +
        "AND UNIQUENESS='UNIQUE'))"
        ;
    //! <summary>
    //! SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'
    //! </summary>
    public const string SELECT_USER_FIELD_INFO =
        "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'"
    ;

    //! <summary>
    //! SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'
    //! </summary>
    public const string SELECT_FIELD_INFO =
        "SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'"
    ;

    //! <summary>
    //! SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'
    //! </summary>
    public const string SELECT_USER_INDEXES =
        "SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'"
    ;

    //! <summary>
    //! SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'
    //! </summary>
    public const string SELECT_INDEXES =
        "SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'"
    ;

    //! <summary>
    //! SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s'
    //! </summary>
    public const string SELECT_USER_SPACE_INDEXES =
        "SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND ((ITYP_NAME='SPATIAL_INDEX') OR (ITYP_NAME='SPATIAL_INDEX_V2')) AND STATUS='VALID'"
    ;

    //! <summary>
    //! SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s'
    //! </summary>
    public const string SELECT_SPACE_INDEXES =
        "SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND ((ITYP_NAME='SPATIAL_INDEX') OR (ITYP_NAME='SPATIAL_INDEX_V2')) AND STATUS='VALID'"
    ;

    //! <summary>
    //! FILTER template
    //! SELECT 1 FROM TABLE_NAME WHERE 1=0 AND SDO_FILTER(GEOMETRY  , SDO_GEOMETRY(2003,NULL,NULL, SDO_ELEM_INFO_ARRAY(1,1003,3), SDO_ORDINATE_ARRAY(XMIN, YMIN, ZMIN, XMAX, YMAX, ZMAX)),'QUERYTYPE=WINDOW')='TRUE'
    //! </summary>
    public const string RECT_FILTER =
        "SELECT 1 FROM %s C WHERE 1=0 AND "+
        "SDO_FILTER(C.%s, "+
        "MDSYS.SDO_GEOMETRY(%d003,%s,NULL,"+
        "MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),"+
        "MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' "
    ;
    //! <summary>
    //! FILTER template
    //! SELECT  MIN(C.<geometry>.SDO_GTYPE) FROM XXXXX C WHERE C.<geometry> IS NOT NULL AND ROWNUM=1
    //! </summary>
    public const string SELECT_SHAPE_TYPE =
        "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1"
    ;

    //! <summary>
    //! SELECT * FROM <table> WHERE <condition> 
    //! </summary>
    public const string SELECT_WHERE =
        "SELECT %s FROM %s WHERE %s"
    ;

    //! <summary>
    //! SELECT * FROM <table>, <table> WHERE <join> 
    //! </summary>
    public const string RELATE_TABLE =
        "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s"
    ;

    //! <summary>
    //! Column name, nullability and default of USER_TAB_COLUMNS for TABLE_NAME='%s' 
    //! </summary>
    public const string SELECT_META_FOR_UPDATE =
        "select * " +
        "from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType('"+
          " select column_name,NULLABLE,data_default from user_tab_columns where TABLE_NAME=''%s''') "+
          "columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )";
     
    //! <summary>
    //! Column name, nullability and default of ALL_TAB_COLUMNS for OWNER='%s' and TABLE_NAME='%s' 
    //! </summary>
    public const string SELECT_META_FOR_UPDATE_ALL =
        "select * " +
        "from xmltable( '/ROWSET/ROW' passing dbms_xmlgen.getXMLType('"+
          " select column_name,NULLABLE,data_default from all_tab_columns where OWNER=''%s'' and TABLE_NAME=''%s''') "+
          "columns column_name varchar2(30),NULLABLE varchar2(106),data_default varchar2(4000) )";

    //! <summary>
    //! SQL for FEATURE_FULL
    //! </summary>
    public const string FEATURE_FULL =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " %s"
            ;     

    //! <summary>
    //! SQL for RECORD_BY_UID
    //! </summary>
    public const string RECORD_BY_UID =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " WHERE %s %s"
    ;     

    //! <summary>
    //! SQL for RELATION_FULL
    //! </summary>
    public const string RELATION_FULL =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
          SQL_GEOM+
          ",%s V WHERE "+SQL_GEOM+".%s=V.%s %s"
    ;     

    //! <summary>
    //! SQL for RELATION_FULL with extra condition
    //! </summary>
    public const string RELATION_FULL_EXT =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
          SQL_GEOM+
          ",%s V WHERE %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;     

    //! <summary>
    //! SQL for RECORD_WITH_RECT
    //! </summary>
    public const string RECORD_WITH_RECT =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " WHERE %s %s"
    ;

    //! <summary>
    //! SQL for RECORD_WITH_RECT with extra condition
    //! </summary>
    public const string RECORD_WITH_RECT_EXT =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " WHERE %s AND %s %s"
    ;

    //! <summary>
    //! SQL for RELATION_WITH_RECT
    //! </summary>
    public const string RELATION_WITH_RECT =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
          SQL_GEOM+
          ",%s V WHERE %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

    //! <summary>
    //! SQL for RELATION_WITH_RECT with extra condition
    //! </summary>
    public const string RELATION_WITH_RECT_EXT =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
          SQL_GEOM+
          ",%s V WHERE %s AND %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

    //! <summary>
    //! SQL for FEATURE_FULL 2.3.X  and higher 
    //! </summary>
    public const string FEATURE_FULL_Q23 =
        "SELECT %s FROM %s " +
         SQL_GEOM +
          " WHERE %s %s"
    ;

    //! <summary>
    //! SQL for FEATURE_FULL 2.3.X  and higher with ext
    //! </summary>
    public const string FEATURE_FULL_Q23_ext =
        "SELECT %s FROM %s " +
         SQL_GEOM +
          " WHERE %s AND %s %s"
    ;
    //! <summary>
    //! SQL for RELATION_FULL 2.3.X  and higher
    //! </summary>
    public const string RELATION_FULL_Q23 =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
         SQL_GEOM +
          ",%s V WHERE %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

    //! <summary>
    //! SQL for RELATION_FULL 2.3.X  and higher
    //! </summary>
    public const string RELATION_FULL_Q23_ext =
        "SELECT " + SQL_GEOM + ".*,V.* FROM %s " +
         SQL_GEOM +
          ",%s V WHERE %s AND %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

   //! <summary>
    //! SQL for RECORD_WITH_RECT 2.3.X  and higher 
    //! </summary>
    public const string RECORD_WITH_RECT_Q23 =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " WHERE %s AND %s %s"
    ;

    //! <summary>
    //! SQL for RECORD_WITH_RECT 2.3.X  and higher with ext
    //! </summary>
    public const string RECORD_WITH_RECT_Q23_ext =
        "SELECT %s FROM %s "+
         SQL_GEOM+
          " WHERE %s AND %s AND %s %s"
    ;

    //! <summary>
    //! SQL for RELATION_WITH_RECT 2.3.X  and higher
    //! </summary>
    public const string RELATION_WITH_RECT_Q23 =
        "SELECT "+SQL_GEOM+".*,V.* FROM %s "+
          SQL_GEOM+
          ",%s V WHERE %s AND %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

    //! <summary>
    //! SQL for RELATION_WITH_RECT 2.3.X  and higher with ext
    //! </summary>
    public const string RELATION_WITH_RECT_Q23_ext =
        "SELECT " + SQL_GEOM + ".*,V.* FROM %s " +
          SQL_GEOM +
          ",%s V WHERE %s AND %s AND %s AND "+SQL_GEOM+".%s=V.%s %s"
    ;

    //! <summary>
    //! SQL for RECTANGLE FILTER 
    //! </summary>
    public const string FILTER_RECTANGLE =
        "SDO_RELATE("+SQL_GEOM+".%s,MDSYS.SDO_GEOMETRY("+
        "%d003,%s,NULL,"+
        "MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),"+
        "MDSYS.SDO_ORDINATE_ARRAY("+"%s"+")),'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'"
    ;

    //! <summary>
    //! SQL for RECTANGLE FILTER 
    //! </summary>
    public const string FILTER_RECTANGLE_Q23 =
        "SDO_FILTER("+SQL_GEOM+".%s,MDSYS.SDO_GEOMETRY("+
        "%d003,%s,NULL,"+
        "MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),"+
        "MDSYS.SDO_ORDINATE_ARRAY("+"%s"+")),'%sQUERYTYPE=WINDOW')='TRUE'"
    ;

    //! <summary>
    //! SQL for RELATION FILTER 
    //! </summary>
    public const string FILTER_RELATION =
        "SDO_RELATE("+SQL_GEOM+".%s,MDSYS.SDO_GEOMETRY("+
        "%d,%s,%s,%s,%s),"+
        "'MASK=%s QUERYTYPE=WINDOW')='TRUE'"
    ;

    //! <summary>
    //! SQL for INDEXED FILTER 
    //! </summary>
    public const string FILTER_INDEXED =
        "(%s>=%d) and (%s<=%d)"
    ;

    //! <summary>
    //! SQL for PK FILTER 
    //! </summary>
    public const string FILTER_PK =
        "SELECT "+SQL_GEOM+".* FROM %s "+
         SQL_GEOM+" WHERE " +
         SQL_GEOM+".%s=%d"
    ;

     //! <summary>
    //! SQL for getting WKTEXT
    //! </summary>
    public const string SELECT_WTKTEXT =
       "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d"
        ;

    //! <summary>
    //! SQL for geometry
    //! </summary>
    public const String SQL_GEOM = "<#GEO#>";

    /// <summary>
    /// Min resolution
    /// </summary>
    public const string OR_ONLY_MIN = "min_resolution=%s, ";

    //! <summary>
    //! SQL for DROP TABLE
    //! </summary>
    public const String Int_DROP_TABLES="DROP TABLE <#IF_EXISTS#> %s";

    //! <summary>
    //! SQL for DROP INDEX
    //! </summary>
    public const string Int_DROP_INDEX="DROP INDEX %s";

   
    /// <summary>
    /// UID placeholder
    /// </summary>
    public const String Int_BITMAP_PASSWORD="<#UID#>";
     
    //! <summary>
    //! Geometry placeholder
    //! </summary>
    public const String Int_GEOMETRY="<#GEOMETRY#>";

    //! <summary>
    //! SQL for generic DeleteMetadata
    //! </summary>
    public const string Int_DELETE_META4USER ="DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";

    //! <summary>
    //! SQL for generic DeleteMetadata
    //! </summary>
    public const string Int_DELETE_META4ALL ="DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";

    //! <summary>
    //! SQL for generic PrepareSource
    //! </summary>
    public const string Int_CREATE_POINT_TABLE = "CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s <#MDSYS.SDO_GEOMETRY#>)";

    //! <summary>
    //! SQL for sequence
    //! </summary>
    public const string Int_CREATE_SEQUENCE = "CREATE SEQUENCE %s MINVALUE 1 MAXVALUE 999999999 INCREMENT BY 1 START WITH 1 NOCACHE NOORDER NOCYCLE";

    //! <summary>
    //! SQL for generic PrepareSource
    //! </summary>
    public const string Int_CREATE_INDEX = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#>"+Int_BITMAP_PASSWORD+" ON %s (%s)" ;

    //! <summary>
    //! SQL for generic MaxUID
    //! </summary>
    public const string Int_SELECT_MAX_UID = "SELECT <#MAX#>(%s) <#AS#> "+Int_AS_MAX_UID+" FROM %s";

    //! <summary>
    //! SQL for generic MaxUID
    //! </summary>
    public const string Int_SELECT_MAX_UID_SEQ = "SELECT %s.NEXTVAL <#AS#> "+Int_AS_MAX_UID+" FROM DUAL";

    //! <summary>
    //!  Is Sequence exists
    //! </summary>
    public const string Int_SELECT_SEQUENCE = "SELECT SEQUENCE_NAME FROM ALL_SEQUENCES WHERE SEQUENCE_NAME=UPPER('%s')";

    //! <summary>
    //! string AS_MAX_UID
    //! </summary>
    public const string Int_AS_MAX_UID="<#MAX_UID#>" ;

    //! <summary>
    //! INSERT prefix
    //! </summary>
    public const string INSERT =
          "INSERT INTO %s (%s) VALUES (%s)" ;

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string INSERT_METADATA2X =
          "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) "+
                                         "VALUES('%s','%s',"+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)" ;
    
     //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string INSERT_METADATA2X_USER =
          "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)"+
                                         "VALUES('%s','%s','%s',"+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)" ;

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string UPDATE_METADATA2X =
          "UPDATE USER_SDO_GEOM_METADATA SET "+
          "DIMINFO = "+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), "+
          "SRID=%s "+
          "WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string UPDATE_METADATA2X_USER =
          "UPDATE ALL_SDO_GEOM_METADATA SET "+
          "DIMINFO = "+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), "+
          "SRID=%s "+
          "WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'"; 


    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string INSERT_METADATA3X =
          "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) "+
                                   "VALUES('%s','%s',"+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string INSERT_METADATA3X_USER =
          "INSERT INTO ALL_SDO_GEOM_METADATA (OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) "+
                                   "VALUES('%s','%s','%s',"+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string UPDATE_METADATA3X =
          "UPDATE USER_SDO_GEOM_METADATA SET "+
          "DIMINFO = "+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), "+
          "SRID=%s "+
          "WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string UPDATE_METADATA3X_USER =
          "UPDATE ALL_SDO_GEOM_METADATA SET "+
          "DIMINFO = "+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), "+
          "SRID=%s "+
          "WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string INSERT_METADATA4X =
          "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) "+
                                   "VALUES('%s','%s',"+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('M',%s,%s,%s)),%s)";

    //! <summary>
    //! metaInsert prefix
    //! </summary>
    public const string UPDATE_METADATA4X =
          "UPDATE USER_SDO_GEOM_METADATA SET "+
          "DIMINFO = "+
          "MDSYS.SDO_DIM_ARRAY( "+
          "MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),"+
          "MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('M',%s,%s,%s)), "+
          "SRID=%s "+
          "WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'" ;


     //! <summary>
    //! creadeIndex prefix for spatial index
    //! </summary>
    public const string CREATE_INDEX_SPACE =
        "CREATE INDEX %s_SIDX " +
        "ON %s(%s) "+
        "INDEXTYPE IS MDSYS.SPATIAL_INDEX %s";

    
     //! <summary>
    //! creadeIndex prefix for spatial index
    //! </summary>
    public const string CREATE_INDEX_SPACE_V2 =
        "CREATE INDEX %s_SIDX " +
        "ON %s(%s) "+
        "INDEXTYPE IS MDSYS.SPATIAL_INDEX_V2 %s";

    //! <summary>
    //! DELETE FROM SQL
    //! </summary>
    public const string DELETE_FROM =
          "DELETE FROM %s WHERE %s=%d" ;

    //! <summary>
    //! Max name
    //! </summary>
    public const string Int_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>" ;

    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_DROP="ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_STR_NDF="ALTER TABLE %s ADD %s " +
          " <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";

    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_MEMO="ALTER TABLE %s ADD %s <#CLOB#>";
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ALTER_STR="ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_DATE="ALTER TABLE %s " +
        "ADD %s <#DATE#>";
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_BOOL ="ALTER TABLE %s ADD %s <#LOGICAL#>";
  
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_INT ="ALTER TABLE %s " +
        "ADD %s <#INTEGER#>" ;
   
    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_INT64 ="ALTER TABLE %s ADD %s "+
        "<#BIGINT#>";

    //! <summary>
    //! Alter Table
    //! </summary>
    public const string Int_ALTER_ADD_DOUBLE ="ALTER TABLE %s ADD %s <#DOUBLE#>";

    //! <summary>
    //! Update record
    //! </summary>
    public const string Int_SET="UPDATE %s SET %s WHERE %s=%d";

    //! <summary>
    //! Table count
    //! </summary>
    public const string Int_SELECT_USER_TABLES = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'" ;
    //! <summary>
    //! Table count
    //! </summary>
    public const string Int_SELECT_ALL_TABLES = "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'";

    //! <summary>
    //! Read User Columns
    //! </summary>
    public const string Int_SELECT_COLUMNS =
         "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";

    //! <summary>
    //! Read All Columns
    //! </summary>
    public const string Int_SELECT_COLUMNS_ALL =
         "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";

    //! <summary>
    //! SELECT MBR read geometry column selectMBR
    //! </summary>
    public const string Int_SELECT_MBR =
        "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,"+
    "MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,MIN(B.Z) AS Z_LB,MAX(B.Z) AS Z_UB,T.%s.SDO_SRID AS SRID, "+
    "T.%s.SDO_GTYPE AS GTYPE FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B "+
    "WHERE T.%s IS NOT NULL GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE";


  }
}
