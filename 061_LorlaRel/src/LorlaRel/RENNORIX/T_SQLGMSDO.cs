/*
 * Holds the constant vocabulary for reading and writing Oracle Spatial layers. It covers geometry
 * and element type codes, metadata defaults and relation mask names, plus 103 SQL fragments, each
 * paired with an integer ID. The fragments keep printf-style %s and %d slots, filled in the order
 * they appear, and <#...#> tokens such as <#GEO#>; both must be replaced before the text is valid
 * SQL. Most statements come as a USER_ form scoped to the connected schema and an _EX or ALL_ form
 * that adds OWNER arguments. The GDOSYS feature statements locate rows through FIELDLOOKUP, so
 * their calls depend on order.
 */
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Every field is const, so callers read the values through the type name; an instance carries
	/// no state.
	/// </summary>
	internal class T_SQLGMSDO
	{
		public const int GMO_RETRY_COUNT = 9;
		public const int GMO_RETRY_INTERVAL = 100; 
		public const int GMO_GETSHAPE_FETCHED_LIMIT = 500;
 
		public T_SQLGMSDO()
		{
			
		}
		#region Geometry_Types
		//geodetic_geometry_type values
		public const int GTYPE_UNKNOWN = 0;
		/// <summary>
		/// These codes match the type digits of an Oracle SDO_GTYPE. For example, 2003 is a
		/// two-dimensional geometry whose trailing 03 equals GTYPE_POLYGON, and 3007 is a
		/// three-dimensional geometry whose trailing 07 equals GTYPE_MULTIPOLYGON.
		/// </summary>
		public const int GTYPE_POINT = 1;
		public const int GTYPE_LINESTRING = 2;
		public const int GTYPE_POLYGON = 3;
		public const int GTYPE_COLLECTION = 4;
		public const int GTYPE_MULTIPOINT = 5; 
		public const int GTYPE_MULTILINESTRING = 6;
		public const int GTYPE_MULTIPOLYGON = 7; 
		public const int GTYPE_SOLID = 8;
		public const int GTYPE_MULTISOLID = 9; 
		#endregion
		#region SDO_ETYPE and SDO_INTERPRETATION values
		// Geodetic SDO_ETYPEs describe components of geometries
		public const int ETYPE_ZERO = 0;
		public const int ETYPE_POINT = 1;
		public const int ETYPE_LINESTRING = 2;
		public const int ETYPE_POLYGON_EXTERIOR = 1003; // 1 or more exterior, counter-clockwise rings
		public const int ETYPE_POLYGON_INTERIOR = 2003; // 0 or more interior, clockwise rings
		public const int ETYPE_MULTILINESTRING = 4;
		public const int ETYPE_MULTIPOLYGON_EXTERIOR = 1005; 
		public const int ETYPE_MULTIPOLYGON_INTERIOR = 2005;

		// Interpretation of LINE ETYPE
		public const int INTERP_LINE_LINE = 1; // straight-line segments
		public const int INTERP_LINE_ARC = 2; // circular arc segments

		// Interpretation of POLYGON ETYPEs
		public const int INTERP_POLYGON_LINE = 1; // straight-line segments
		public const int INTERP_POLYGON_ARC = 2; // circular arc segments 
		public const int INTERP_POLYGON_OPT_RECT = 3; // optimized rectangle
		public const int INTERP_POLYGON_CIRCLE = 4; // optimized circle
		#endregion
		/// <summary>
		/// These fully qualified MDSYS type names match the constructors that are spelled out
		/// literally in the SQL templates further down.
		/// </summary>
		public const string GEOMETRY_DEFINITION="MDSYS.SDO_GEOMETRY";
		public const string POINT_TYPE_DEFINITION="MDSYS.SDO_POINT_TYPE";
		public const string ELEM_INFO_DEFINITION="MDSYS.SDO_ELEM_INFO_ARRAY";
		public const string ORDINATE_DEFINITION="MDSYS.SDO_ORDINATE_ARRAY";
		public const string DIMINFO="DIMINFO";
		public const string DIMINFO_DIMNAME="SDO_DIMNAME";
		public const string DIMINFO_LB="SDO_LB";
		public const string DIMINFO_UB="SDO_UB";
		public const string DIMINFO_TOLERANCE="SDO_TOLERANCE";
		/// <summary>
		/// These dimension names are the same letters the SDO_GEOM_METADATA insert and update
		/// templates write literally as 'X', 'Y' and 'Z'.
		/// </summary>
		public const char DIMINFO_X='X';
		public const char DIMINFO_Y='Y'; 
		public const char DIMINFO_Z='Z'; 
		public const string DIMINFO_LONGITUDE = "LONGITUDE";
		public const string DIMINFO_LATITUDE = "LATITUDE";
		public const string DIMINFO_HEIGHT = "HEIGHT";
		public const string DIMINFO_SRID = "SRID";
		/// <summary>
		/// These default SDO_TOLERANCE values are candidates for the tolerance slots of the
		/// DIM_ELEMENT constructors in the metadata templates. The 2D value is used for X/Y layers
		/// and the 3D value for layers with a Z element.
		/// </summary>
		public const double DIMINFO_DEF_2D_TOLERANCE = 0.005;
		public const double DIMINFO_DEF_3D_TOLERANCE = 0.002;
		/// <summary>
		/// -100*1000.0 folds at compile time to -100000.0, so together with DIMINFO_DEF_ZMAX the
		/// default Z range spans 200000 units centred on zero.
		/// </summary>
		public const double DIMINFO_DEF_ZMIN = -100*1000.0;
		public const double DIMINFO_DEF_ZMAX = +100*1000.0;
		public const string GMOSQL_LABEL = "GM_LABEL"; 
		public const string GMOSQL_LABEL_ANGLE = "GM_LABEL_ANGLE"; 
		#region relation_indexing
		/// <summary>
		/// These are the keywords of SDO_RELATE's MASK parameter and fit the MASK=%s slot of
		/// SDO_RELATE_TOPOLOGY_FILTER. ANYINTERACT is also written directly into
		/// SDO_RELATE_WINDOW_FILTER.
		/// </summary>
		public const string RELATE_DISJOINT = "DISJOINT";
		public const string RELATE_TOUCH = "TOUCH";
		public const string RELATE_OVERLAPBDYDISJOINT = "OVERLAPBDYDISJOINT";
		public const string RELATE_OVERLAPBDYINTERSECT = "OVERLAPBDYINTERSECT";
		public const string RELATE_EQUAL = "EQUAL";
		public const string RELATE_CONTAINS = "CONTAINS";
		public const string RELATE_COVERS = "COVERS";
		public const string RELATE_INSIDE = "INSIDE";
		public const string RELATE_COVEREDBY = "COVEREDBY";
		public const string RELATE_ON = "ON";
		public const string RELATE_ANYINTERACT = "ANYINTERACT";
		#endregion
		#region SQL_Statements
		/// <summary>
		/// The statement IDs run without gaps from 1 to 103. ID_BEGIN sits one below the first and
		/// ID_END equals the last, so a loop from ID_BEGIN+1 to ID_END inclusive visits each ID
		/// once.
		/// </summary>
		public const int ID_BEGIN = 0;
		#region Select_by_user
		/// <summary>
		/// Names are inserted inside quotes as string literals and compared exactly against the
		/// data dictionary. They must therefore arrive in the stored case, which is upper case for
		/// unquoted Oracle identifiers.
		/// </summary>
		public const string SELECT_USER_SDO_GEOM_METADATA = "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA";
		public const int ID_SELECT_USER_SDO_GEOM_METADATA = 1;
		public const string SELECT_ALL_SDO_GEOM_METADATA = "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'"; 
		public const int ID_SELECT_ALL_SDO_GEOM_METADATA = 2;
		public const string SELECT_USER_SDO_GEOM_METADATA_EX = "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
		public const int ID_SELECT_USER_SDO_GEOM_METADATA_EX = 3;
		public const string SELECT_ALL_SDO_GEOM_METADATA_EX = "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
		public const int ID_SELECT_ALL_SDO_GEOM_METADATA_EX = 4;
		/// <summary>
		/// TABLE(USGM.DIMINFO) unnests the dimension array, so this returns one row per dimension
		/// with the SRID repeated; a 2D layer yields two rows, X then Y. The arguments are table
		/// and column, and the ALL_ form takes the owner first.
		/// </summary>
		public const string SELECT_USER_SDO_GEOM_METADATA_EX2 = "SELECT USGM.SRID, DIM.* FROM USER_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' ";
		public const int ID_SELECT_USER_SDO_GEOM_METADATA_EX2 = 5;
		public const string SELECT_ALL_SDO_GEOM_METADATA_EX2 = "SELECT USGM.SRID, DIM.* FROM ALL_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' ";
		public const int ID_SELECT_ALL_SDO_GEOM_METADATA_EX2 = 6;
		#endregion
		#region Select_by_Meta_data_tables: Primary_key
		/// <summary>
		/// The three %s slots all take the same table name; the _EX form takes owner and table
		/// alternately, six slots in total. Only key columns of type NUMBER qualify.
		/// </summary>
		public const string SELECT_TABLE_PK_INDEX = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";
		public const int ID_SELECT_TABLE_PK_INDEX = 7;
		public const string SELECT_TABLE_PK_INDEX_EX = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";
		public const int ID_SELECT_TABLE_PK_INDEX_EX = 8;
		#endregion
		#region Select_by_Meta_data_tables: Unique_key
		/// <summary>
		/// IN lets several columns come back, for example one from each unique index. Only NORMAL
		/// indexes marked UNIQUE qualify, and only columns of type NUMBER.
		/// </summary>
		public const string SELECT_TABLE_UNIQUE_INDEX = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM USER_IND_COLUMNS WHERE TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
		public const int ID_SELECT_TABLE_UNIQUE_INDEX = 9;
		public const string SELECT_TABLE_UNIQUE_INDEX_EX = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
		public const int ID_SELECT_TABLE_UNIQUE_INDEX_EX = 10;
		#endregion
		#region Select_by_Meta_data_tables: Column_type
		/// <summary>
		/// The arguments are table then column, and the _EX form takes the owner first; the result
		/// gives the column name with its Oracle DATA_TYPE.
		/// </summary>
		public const string SELECT_TABLE_COLUMN="SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_SELECT_TABLE_COLUMN=11;
	    public const string SELECT_TABLE_COLUMN_EX="SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_SELECT_TABLE_COLUMN_EX=12;
		#endregion
		#region Select_by_Meta_data_tables: Spatial_index
		/// <summary>
		/// Only R-tree spatial indexes with status VALID count. SELECT_TABLE_SPATIAL_INDEX2 filters
		/// the ALL_ view on TABLE_OWNER rather than OWNER.
		/// </summary>
		public const string SELECT_TABLE_SPATIAL_INDEX="SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
		public const int ID_SELECT_TABLE_SPATIAL_INDEX=13;
		public const string SELECT_TABLE_SPATIAL_INDEX2="SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
		public const int ID_SELECT_TABLE_SPATIAL_INDEX2=14;
		/// <summary>
		/// The _EX forms find spatial indexes through the generic index views by ITYP_NAME,
		/// matching on table alone with no column filter.
		/// </summary>
		public const string SELECT_TABLE_SPATIAL_INDEX_EX="SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
		public const int ID_SELECT_TABLE_SPATIAL_INDEX_EX=15;
		public const string SELECT_TABLE_SPATIAL_INDEX_EX2="SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
		public const int ID_SELECT_TABLE_SPATIAL_INDEX_EX2=16;
		#endregion
		#region Select_by_Meta_data_tables: Spatial_index_on_geometry
		/// <summary>
		/// The arguments are table, geometry column, dimension digit, SRID text and four
		/// comma-joined ordinates; a dimension of 2 renders "2003", a 2D polygon. The 1=0 predicate
		/// keeps the result empty, so running it only tests whether SDO_FILTER works on that
		/// column.
		/// </summary>
		public const string TEST_SPATIAL_INDEX = "SELECT 1 FROM %s C WHERE 1=0 AND SDO_FILTER(C.%s, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' ";
		public const int ID_TEST_SPATIAL_INDEX = 17;

		#endregion		
		#region Select_by_Meta_data_tables: Geometry_type
		/// <summary>
		/// The arguments are column, table, column. ROWNUM=1 returns the SDO_GTYPE of a single
		/// non-null geometry, so a layer holding mixed types is judged by that one sample.
		/// </summary>
		public const string SELECT_GEOMETRY_TYPE = "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1";
		public const int ID_SELECT_GEOMETRY_TYPE = 18;
		#endregion		
		/// <summary>
		/// The arguments are table then key column. Only rows whose key equals 0 come back, while
		/// the column list of the result describes the whole table.
		/// </summary>
		public const string SELECT_TABLE_STRUCTURE= "SELECT * FROM %s WHERE %s=0";
		public const int ID_SELECT_TABLE_STRUCTURE= 19;
		/// <summary>
		/// The arguments are geometry table, view, key column, key column and the matching view
		/// column. The geometry table is aliased C and the view V.
		/// </summary>
		public const string SELECT_VIEW_STRUCTURE= "SELECT * FROM %s C, %s V WHERE C.%s=0 AND C.%s=V.%s";
		public const int ID_SELECT_VIEW_STRUCTURE= 20;
		#region Select_SQL
		/// <summary>
		/// &lt;#GEO#&gt; stands for the alias of the geometry table. The final %s is appended
		/// verbatim; in SELECT_TABLE_NOEXT it follows the table directly with no WHERE, so any
		/// condition passed there must bring its own keyword.
		/// </summary>
		public const string SELECT_TABLE_NOEXT= "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
		public const int ID_SELECT_TABLE_NOEXT= 21;
		public const string SELECT_TABLE_NOEXT_DE9IM= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
		public const int ID_SELECT_TABLE_NOEXT_DE9IM= 22;
		/// <summary>
		/// The join forms pair the geometry alias with the view alias V on a key column from each
		/// side. The last %s is again appended after the join condition.
		/// </summary>
		public const string SELECT_JOIN_VIEW_NOEXT= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_NOEXT= 23;
		public const string SELECT_JOIN_VIEW_NOEXT_DE9IM= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_NOEXT_DE9IM= 24;

		/// <summary>
		/// Each _EX and DE9IM variant adds one more %s predicate joined with AND, ahead of the join
		/// condition and the trailing text.
		/// </summary>
		public const string SELECT_TABLE_NOEXT_EX= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
		public const int ID_SELECT_TABLE_NOEXT_EX= 25;
		public const string SELECT_TABLE_NOEXT_DE9IM_EX= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
		public const int ID_SELECT_TABLE_NOEXT_DE9IM_EX= 26;
		public const string SELECT_JOIN_VIEW_NOEXT_EX= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_NOEXT_EX= 27;
		public const string SELECT_JOIN_VIEW_NOEXT_DE9IM_EX= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_NOEXT_DE9IM_EX= 28;

		/// <summary>
		/// SELECT_TABLE_EXT carries exactly the same text as SELECT_TABLE_NOEXT_EX and
		/// SELECT_TABLE_NOEXT_DE9IM, so these statements can be told apart only by their IDs.
		/// </summary>
		public const string SELECT_TABLE_EXT= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
		public const int ID_SELECT_TABLE_EXT= 29;
		public const string SELECT_TABLE_EXT_DE9IM= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
		public const int ID_SELECT_TABLE_EXT_DE9IM= 30;
		public const string SELECT_JOIN_VIEW_EXT= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_EXT= 31;
		public const string SELECT_JOIN_VIEW_EXT_DE9IM= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_EXT_DE9IM= 32;

		/// <summary>
		/// The fullest forms chain three predicates. SELECT_TABLE_EXT_DE9IM_EX, for example, takes
		/// table, three conditions and the trailing text.
		/// </summary>
		public const string SELECT_TABLE_EXT_EX= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
		public const int ID_SELECT_TABLE_EXT_EX= 33;
		public const string SELECT_TABLE_EXT_DE9IM_EX= "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s AND %s %s";
		public const int ID_SELECT_TABLE_EXT_DE9IM_EX= 34;
		public const string SELECT_JOIN_VIEW_EXT_EX= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_EXT_EX= 35;
		public const string SELECT_JOIN_VIEW_EXT_DE9IM_EX= "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND %s AND <#GEO#>.%s=V.%s %s";
		public const int ID_SELECT_JOIN_VIEW_EXT_DE9IM_EX= 36;
		#endregion
		#region Spatial_filters
		/// <summary>
		/// The arguments are geometry column, dimension digit, SRID text and rectangle ordinates.
		/// Calling it with ("GEOM",2,"8307","0,0,10,10") yields an SDO_GEOMETRY(2003,8307,NULL,...)
		/// window covering that box.
		/// </summary>
		public const string SDO_RELATE_WINDOW_FILTER = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'";
		public const int ID_SDO_RELATE_WINDOW_FILTER=37;
		/// <summary>
		/// The extra %s sits directly before QUERYTYPE and takes the output of
		/// SDO_FILTER_RESOLUTION. With "min_resolution=5, " the parameter string becomes
		/// 'min_resolution=5, QUERYTYPE=WINDOW'.
		/// </summary>
		public const string SDO_FILTER_WINDOW_FILTER = "SDO_FILTER(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'%sQUERYTYPE=WINDOW')='TRUE'";
		public const int ID_SDO_FILTER_WINDOW_FILTER=38;
		/// <summary>
		/// The full SDO_GTYPE goes into %d. The SRID, point, element info and ordinate slots take
		/// ready-made SQL text, and the mask takes a RELATE_ keyword.
		/// </summary>
		public const string SDO_RELATE_TOPOLOGY_FILTER = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d,%s,%s,%s,%s),'MASK=%s QUERYTYPE=WINDOW')='TRUE'";
		public const int ID_SDO_RELATE_TOPOLOGY_FILTER=39;
		#endregion
		#region FILTERS
		/// <summary>
		/// Both bounds are inclusive. ("ID",10,"ID",20) renders "(ID&gt;=10) and (ID&lt;=20)".
		/// </summary>
		public const string FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";
		public const int ID_FILTER_UID_WEAK= 40;
		/// <summary>
		/// The arguments are table, key column and the numeric key, so a single row is fetched by
		/// its identifier.
		/// </summary>
		public const string SELECT_TABLE_NOEXT_UID = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE <#GEO#>.%s=%d";
		public const int ID_SELECT_TABLE_NOEXT_UID=41;
		#endregion
		#region Get_SQL_from_meta_data_tables
		/// <summary>
		/// This reads the well-known-text definition for one SRID from the Oracle coordinate system
		/// table.
		/// </summary>
		public const string SELECT_SRS = "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d";
		public const int ID_SELECT_SRS=42;
		/// <summary>
		/// This token has the same text as the alias placeholder inside the select and filter
		/// templates, so one replacement of it covers them all.
		/// </summary>
		public const string GEO = "<#GEO#>";
		public const int ID_GEO=43;
		/// <summary>
		/// The trailing comma and space let the result sit directly in front of QUERYTYPE inside
		/// SDO_FILTER_WINDOW_FILTER.
		/// </summary>
		public const string SDO_FILTER_RESOLUTION = "min_resolution=%s, "; 
		public const int ID_SDO_FILTER_RESOLUTION = 44;
		/// <summary>
		/// &lt;#IF_EXISTS#&gt; is a token left in the text, as are the type and keyword tokens in
		/// the CREATE and ALTER templates below.
		/// </summary>
		public const string DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
		public const int ID_DROP_TABLE=45;
		public const string DROP_INDEX = "DROP INDEX %s";
		public const int ID_DROP_INDEX=46;
		public const string DROP_SEQUENCE = "DROP SEQUENCE %s";
		public const int ID_DROP_SEQUENCE=47;
		public const string COLUMN_NAME = "FIELDNAME";
		public const int ID_COLUMN_NAME = 48;
		public const string UID = "ID";
		public const int ID_UID = 49;
		public const string GEOMETRY = "<#GEOMETRY#>";
		public const int ID_GEOMETRY = 50;
		public const string G_COORD_SYSTEM_GUID = "GCOORDSYSTEMGUID";
		public const int ID_G_COORD_SYSTEM_GUID=51;
		public const string GEOMETRY_TYPE = "<#GEOMETRYTYPE#>";
		public const int ID_GEOMETRY_TYPE=52;
		/// <summary>
		/// The USER_ form matches on table alone, so it removes the metadata of every geometry
		/// column of that table.
		/// </summary>
		public const string DELETE_FROM_SDO_GEOM_METADATA="DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
		public const int ID_DELETE_FROM_SDO_GEOM_METADATA=53;
		public const string DELETE_FROM_SDO_GEOM_METADATA_EX="DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
		public const int ID_DELETE_FROM_SDO_GEOM_METADATA_EX=54;
		/// <summary>
		/// The arguments are table, key column and geometry column; the key type, its constraint
		/// and the geometry type remain tokens.
		/// </summary>
		public const string CREATE_TABLE="CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s <#MDSYS.SDO_GEOMETRY#>)";
		public const int ID_CREATE_TABLE=55;
		/// <summary>
		/// The index name is built from the first %s followed by the &lt;#_IDX_#&gt; and
		/// &lt;#UID#&gt; tokens; the other arguments are table and column.
		/// </summary>
		public const string CREATE_INDEX_UID = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";
		public const int ID_CREATE_INDEX_UID=56;
		/// <summary>
		/// ("GIS","ROADS",1) renders "CREATE SEQUENCE GIS.ROADS_SEQ INCREMENT BY 1 START WITH 1".
		/// </summary>
		public const string CREATE_SEQUENCE="CREATE SEQUENCE %s.%s_SEQ INCREMENT BY 1 START WITH %d";
		public const int ID_CREATE_SEQUENCE=57;
		/// <summary>
		/// The arguments are owner and the full sequence name; no _SEQ suffix is added here, so a
		/// sequence from CREATE_SEQUENCE must be passed as, for example, ROADS_SEQ.
		/// </summary>
		public const string SELECT_SEQUENCE_NEXTVAL="SELECT %s.%s.NEXTVAL FROM DUAL";
		public const int ID_SELECT_SEQUENCE_NEXTVAL=58;
		/// <summary>
		/// The result column is aliased with the &lt;#MAX_UID#&gt; token, which MAX_UID repeats, so
		/// the same token names the column when the value is read back.
		/// </summary>
		public const string SELECT_MAX_UID="SELECT <#MAX#>(%s) <#AS#> <#MAX_UID#> FROM %s";
		public const int ID_SELECT_MAX_UID=59;
		public const string MAX_UID = "<#MAX_UID#>";
		public const int ID_MAX_UID = 60;
		#endregion
		#region Creation_of_MetaData_Tables
		/// <summary>
		/// The column list and value list arrive as comma-joined text and must hold the same number
		/// of entries.
		/// </summary>
		public const string INSERT_TABLE = "INSERT INTO %s (%s) VALUES (%s)";
		public const int ID_INSERT_TABLE=61;
		/// <summary>
		/// The arguments are table, column, X lower bound, upper bound and tolerance, Y lower
		/// bound, upper bound and tolerance, then SRID. The SRID slot is unquoted, so either a
		/// number or NULL fits.
		/// </summary>
		public const string INSERT_SDO_GEOM_METADATA_2D = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA_2D=62;
		public const string INSERT_SDO_GEOM_METADATA_2D_EX = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA_2D_EX=63;
		/// <summary>
		/// The update forms take the bounds and SRID first and the table and column last, an order
		/// different from the inserts; the _EX forms add the owner before the table.
		/// </summary>
		public const string UPDATE_SDO_GEOM_METADATA_2D = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_UPDATE_SDO_GEOM_METADATA_2D=64;
		public const string UPDATE_SDO_GEOM_METADATA_2D_EX = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_UPDATE_SDO_GEOM_METADATA_2D_EX=65;
		public const string INSERT_SDO_GEOM_METADATA_3D = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA_3D=66;
		public const string INSERT_SDO_GEOM_METADATA_3D_EX = "INSERT INTO ALL_SDO_GEOM_METADATA (OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA_3D_EX=67;

		public const string UPDATE_SDO_GEOM_METADATA_3D = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_UPDATE_SDO_GEOM_METADATA_3D=68;
		public const string UPDATE_SDO_GEOM_METADATA_3D_EX = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_UPDATE_SDO_GEOM_METADATA_3D_EX=69;
		/// <summary>
		/// GEOMETRYTYPE -1 rows are excluded, so only features with a geometry type are listed.
		/// </summary>
		public const string SELECT_G_FEATURESBASE = "SELECT FEATURENAME, GEOMETRYTYPE FROM GDOSYS.GFEATURESBASE WHERE GEOMETRYTYPE<>-1";
		public const int ID_SELECT_G_FEATURESBASE=70;
		/// <summary>
		/// Both property deletes find their rows through FIELDLOOKUP, so they must run before
		/// DELETE_FEATURE_FROM_FIELD_LOOKUP; otherwise the subquery finds nothing and the property
		/// rows remain. FEATURENAME is always owner.table.
		/// </summary>
		public const string DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES = "DELETE FROM GDOSYS.GEOMETRYPROPERTIES WHERE INDEXID IN ( " + " SELECT INDEXID FROM GDOSYS.FIELDLOOKUP " + " WHERE FEATURENAME='%s.%s')";
		public const int ID_DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES=71;
		public const string DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES WHERE INDEXID IN ( " + " SELECT INDEXID FROM GDOSYS.FIELDLOOKUP " + " WHERE FEATURENAME='%s.%s')";
		public const int ID_DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES=72;
		public const string DELETE_FEATURE_FROM_FIELD_LOOKUP = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE FEATURENAME='%s.%s'";
		public const int ID_DELETE_FEATURE_FROM_FIELD_LOOKUP=73;
		public const string DELETE_FEATURE_FROM_G_FEATURESBASE = "DELETE FROM GDOSYS.GFEATURESBASE WHERE FEATURENAME='%s.%s'";
		public const int ID_DELETE_FEATURE_FROM_G_FEATURESBASE=74;
		/// <summary>
		/// These field-level deletes follow the same order rule as the feature deletes, narrowed to
		/// one FIELDNAME.
		/// </summary>
		public const string DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES " + "WHERE INDEXID in " + "(  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP " + " WHERE (FEATURENAME='%s.%s') " + " AND (FIELDNAME='%s') )";
		public const int ID_DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES=75;
		public const string DELETE_FIELD_FROM_FIELD_LOOKUP = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE (FEATURENAME='%s.%s') " + "AND (FIELDNAME='%s')";
		public const int ID_DELETE_FIELD_FROM_FIELD_LOOKUP=76;
		/// <summary>
		/// Both property inserts copy INDEXID from FIELDLOOKUP, so the lookup row must already
		/// exist or they insert zero rows. The GCOORDSYSTEMGUID slot is unquoted and needs
		/// ready-made SQL text.
		/// </summary>
		public const string INSERT_GEOMETRY_PROPERTIES_TABLE = "INSERT INTO GDOSYS.GEOMETRYPROPERTIES " + "(INDEXID,PRIMARYGEOMETRYFLAG,GEOMETRYTYPE, " + "GCOORDSYSTEMGUID,FIELDDESCRIPTION) " + "SELECT INDEXID,%d,%d,%s,''  FROM GDOSYS.FIELDLOOKUP FL " + " WHERE (FL.FEATURENAME='%s.%s') " + " AND (FL.FIELDNAME='%s')";
		public const int ID_INSERT_GEOMETRY_PROPERTIES_TABLE=77;
		public const string INSERT_ATTRIBUTE_PROPERTIES_TABLE = "INSERT INTO GDOSYS.ATTRIBUTEPROPERTIES " + "(INDEXID,ISKEYFIELD,FIELDDESCRIPTION,FIELDFORMAT, " + "FIELDTYPE,ISFIELDDISPLAYABLE,FIELDPRECISION) " + "SELECT INDEXID,%d,'','%s',%d,%d,%d  FROM GDOSYS.FIELDLOOKUP FL  " + " WHERE (FL.FEATURENAME='%s.%s') " + " AND (FL.FIELDNAME='%s')";
		public const int ID_INSERT_ATTRIBUTE_PROPERTIES_TABLE=78;
		/// <summary>
		/// The new INDEXID comes from the FIELDLOOKUPINDEXID1 sequence, and the positional VALUES
		/// list depends on the column order of FIELDLOOKUP.
		/// </summary>
		public const string INSERT_FIELD_LOOKUP_TABLE = "INSERT INTO GDOSYS.FIELDLOOKUP VALUES(FIELDLOOKUPINDEXID1.NEXTVAL,'%s.%s','%s')";
		public const int ID_INSERT_FIELD_LOOKUP_TABLE=79;
		public const string INSERT_G_FEATURESBASE_TABLE = "INSERT INTO GDOSYS.GFEATURESBASE" + "(FEATURENAME,GEOMETRYTYPE, PRIMARYGEOMETRYFIELDNAME," + "FEATUREDESCRIPTION) VALUES('%s.%s',%d,'%s','')";
		public const int ID_INSERT_G_FEATURESBASE_TABLE=80;
		/// <summary>
		/// DATA_SUBTYPE, CSGUID and both sequence slots are unquoted, so each argument must already
		/// be a quoted literal or NULL.
		/// </summary>
		public const string INSERT_G_FIELD_MAPPING_TABLE = "INSERT INTO GDOSYS.GFIELDMAPPING" + "(OWNER,TABLE_NAME,COLUMN_NAME,DATA_TYPE, DATA_SUBTYPE," + "CSGUID,SEQUENCE_OWNER,SEQUENCE_NAME) VALUES('%s','%s','%s',%d,%s,%s,%s,%s)";
		public const int ID_INSERT_G_FIELD_MAPPING_TABLE=81;
		public const string SELECT_SEQUENCE_NAME = "SELECT SEQUENCE_NAME FROM GDOSYS.GFIELDMAPPING " + "WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
		public const int ID_SELECT_SEQUENCE_NAME=82;
		#endregion
		#region Old_meta_data_tables
		/// <summary>
		/// Without wildcards the LIKE compares the whole description to 'Primary Key', so a field
		/// is chosen by the key flag or by that exact text.
		/// </summary>
		public const string SELECT_GEOMETRY_INDEX_NAME = "SELECT FIELDNAME FROM GDOSYS.ATTRIBUTEPROPERTIES AP, " + "GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND (AP.ISKEYFIELD=%d OR AP.FIELDDESCRIPTION LIKE 'Primary Key') AND FL.INDEXID=AP.INDEXID";
		public const int ID_SELECT_GEOMETRY_INDEX_NAME=83;
		public const string SELECT_GEOMETRY_COLUMN_NAME = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, " + "GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.INDEXID=GP.INDEXID";
		public const int ID_SELECT_GEOMETRY_COLUMN_NAME=84;
		/// <summary>
		/// The arguments are owner, table and field name, which narrow the lookup to one geometry
		/// field.
		/// </summary>
		public const string SELECT_GEOMETRY_COLUMN_NAME_EX = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, " + "GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.FIELDNAME='%s' AND FL.INDEXID=GP.INDEXID";
		public const int ID_SELECT_GEOMETRY_COLUMN_NAME_EX=85;
		#endregion
		#region Internals
		/// <summary>
		/// ("ROADS","ROADS","GEOM") renders "CREATE INDEX ROADS_SIDX ON ROADS(GEOM) INDEXTYPE IS
		/// MDSYS.SPATIAL_INDEX".
		/// </summary>
		public const string CREATE_SPATIAL_INDEX = "CREATE INDEX %s_SIDX ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";
		public const int ID_CREATE_SPATIAL_INDEX=86;
		/// <summary>
		/// The arguments are table, key column and numeric key, so one row is deleted by its
		/// identifier.
		/// </summary>
		public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
		public const int ID_DELETE_SHAPE=87;
		public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
		public const int ID_MAX_NAMELENGTH=88;

		/// <summary>
		/// The column name sits between quote tokens.
		/// </summary>
		public const string ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
		public const int ID_ALTER_DROP_COLUMN = 89;
		public const string ALTER_ADD_STRING= "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
		public const int ID_ALTER_ADD_STRING=90;
		public const string ALTER_ADD_MEMO= "ALTER TABLE %s ADD %s <#CLOB#>";
		public const int ID_ALTER_ADD_MEMO=91;
		/// <summary>
		/// The string length goes into %d, and the ALTER syntax itself remains in tokens.
		/// </summary>
		public const string ALTER_ALTER_STRING= "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
		public const int ID_ALTER_ALTER_STRING=92;
		public const string ALTER_ADD_DATE= "ALTER TABLE %s ADD %s <#DATE#>";
		public const int ID_ALTER_ADD_DATE=93;
		public const string ALTER_ADD_BOOLEAN= "ALTER TABLE %s ADD %s <#LOGICAL#>";
		public const int ID_ALTER_ADD_BOOLEAN=94;
		public const string ALTER_ADD_INTEGER= "ALTER TABLE %s ADD %s <#INTEGER#>";
		public const int ID_ALTER_ADD_INTEGER=95;
		public const string ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
		public const int ID_ALTER_ADD_BIGINT = 96;
        public const string ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#DOUBLE#>";
		public const int ID_ALTER_ADD_FLOAT=97;

		/// <summary>
		/// SET %s takes the whole assignment list, for example "NAME='A', LEN=3"; the row is chosen
		/// by its numeric key.
		/// </summary>
		public const string UPDATE_TABLE="UPDATE %s SET %s WHERE %s=%d";
		public const int ID_UPDATE_TABLE=98;
		public const string CHECK_TABLE_EXIST="SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'";
		public const int ID_CHECK_TABLE_EXIST=99;
		public const string CHECK_TABLE_EXIST_EX="SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'";
		public const int ID_CHECK_TABLE_EXIST_EX=100;
		/// <summary>
		/// Geometry columns are found by the declared type SDO_GEOMETRY rather than through the
		/// spatial metadata views.
		/// </summary>
		public const string SELECT_TABLE_GEOMETRY_COLUMN = "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
		public const int ID_SELECT_TABLE_GEOMETRY_COLUMN=101;
		public const string SELECT_TABLE_GEOMETRY_COLUMN_EX = "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
		public const int ID_SELECT_TABLE_GEOMETRY_COLUMN_EX=102;
		/// <summary>
		/// The seven %s slots take column, column, table, then column four times. GROUP BY returns
		/// one bounding box per SRID and SDO_GTYPE pair, built from every vertex.
		/// </summary>
		public const string CALCULATE_LAYER_METADATA = "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,T.%s.SDO_SRID AS SRID, T.%s.SDO_GTYPE AS GTYPE FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B WHERE T.%s IS NOT NULL GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE";
		public const int ID_CALCULATE_LAYER_METADATA=103;
		#endregion
		/// <summary>
		/// ID_END equals ID_CALCULATE_LAYER_METADATA, the highest ID, so any new statement ID must
		/// raise it to keep loops up to ID_END complete.
		/// </summary>
		public const int ID_END = 103;
		#endregion
	}
}
