#region Dependencies


#endregion

namespace Internal {
	/// <summary>
	/// Stacked oracle class
	/// </summary>
	internal class BL5 {
		#region Public consts

			#region Common SDO_GEOMETRY Wellknown text constants
			/// <summary>
			/// SDO_GEOMETRY GType constant
			/// </summary>
			public const int nNrS = 9;

			/// <summary>
			/// SDO_GEOMETRY ElemType constant
			/// </summary>
			public const int FNr4 = 100;

			/// <summary>
			/// SDO_GEOMETRY ElemInfo constant
			/// </summary>
			public const int oNrf = 500;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int zNrc = 0;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int sNrI = 1;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int nNrY = 2;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int RNr1 = 3;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int INrB = 4;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int oNrJ = 5;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int oNrm = 6;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int NNrZ = 7;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int ONrj = 8;

			/// <summary>
			/// SDO_ELEM_INFO_ARRAY item offset constant
			/// </summary>
			public const int yNr2 = 9;

			/// <summary>
			/// SDO_POINT_TYPE item offset constant
			/// </summary>
			public const int cNrP = 0;

			/// <summary>
			/// SDO_POINT_TYPE item offset constant
			/// </summary>
			public const int uNrL = 1;

			/// <summary>
			/// SDO_POINT_TYPE item offset constant
			/// </summary>
			public const int uNr5 = 2;
			#endregion

			#region Common SDO_GEOMETRY (SDO_ELEM_INFO_ARRAY) constants
			/// <summary>
			/// SDO_GEOMETRY SDO_ELEM_INFO_ARRAY constant
			/// Element type of an exterior polygon ring.
			/// </summary>
			public const int PNrv = 1003;

			/// <summary>
			/// SDO_GEOMETRY SDO_ELEM_INFO_ARRAY constant
			/// Element type of an interior polygon ring (a hole inside a polygon).
			/// </summary>
			public const int yNrU = 2003;

			/// <summary>
			/// SDO_GEOMETRY SDO_ELEM_INFO_ARRAY constant dims
			/// </summary>
			public const int zenreLorO = 4;

			/// <summary>
			/// SDO_GEOMETRY SDO_ELEM_INFO_ARRAY constant
			/// Element type of a compound exterior polygon ring.
			/// </summary>
			public const int LNrz = 1005;

			/// <summary>
			/// SDO_GEOMETRY SDO_ELEM_INFO_ARRAY constant
			/// Element type of a compound interior polygon ring.
			/// </summary>
			public const int kNSd = 2005;
			#endregion

			#region Helper OORACLE.NET constants
			/// <summary>
			/// Coordinate-wise constant 'X'
			/// </summary>
			public const int WNSi = 1;
			/// <summary>
			/// Coordinate-wise constant 'Y'
			/// </summary>
			public const int tNSt = 2;
			/// <summary>
			/// Coordinate-wise constant in 'X' case
			/// </summary>
			public const int MNSW = 1;
			/// <summary>
			/// Coordinate-wise constant in 'Y' case
			/// </summary>
			public const int xNSN = 2;
			/// <summary>
			/// Coordinate-wise constant in 'Z' case
			/// </summary>
			public const int NNSA = 3;
			/// <summary>
			/// Coordinate-wise constant in 'Q' (time) case
			/// </summary>
			public const int LNSg = 4;

			/// <summary>
			/// Oracle GEOMETRY context constant
			/// </summary>
			public const string PNSb = "MDSYS.SDO_GEOMETRY";
			/// <summary>
			/// Oracle POINT context constant
			/// </summary>
			public const string qNSV = "MDSYS.SDO_POINT_TYPE";
			/// <summary>
			/// Oracle ELEMINFO context constant
			/// </summary>
			public const string DNSQ = "MDSYS.SDO_ELEM_INFO_ARRAY";
			/// <summary>
			/// Oracle ORDINATE context constant
			/// </summary>
			public const string vNSe = "MDSYS.SDO_ORDINATE_ARRAY";

			/// <summary>
			/// Oracle DIMINFO context constant
			/// </summary>
			public const string LNSX = "DIMINFO";
			/// <summary>
			/// Oracle SDO_DIMNAME context constant
			/// </summary>
			public const string FNS3 = "SDO_DIMNAME";
			/// <summary>
			/// Oracle SDO_LB context constant
			/// </summary>
			public const string HNSK = "SDO_LB";
			/// <summary>
			/// Oracle SDO_UB context constant
			/// </summary>
			public const string nNS0 = "SDO_UB";
			/// <summary>
			/// Oracle SDO_TOLERANCE context constant
			/// </summary>
			public const string XNS6 = "SDO_TOLERANCE";

			/// <summary>
			/// Oracle X dimension context constant
			/// </summary>
			public const char hNSl = 'X';
			/// <summary>
			/// Oracle Y dimension context constant
			/// </summary>
			public const char wNST = 'Y';
			/// <summary>
			/// Oracle Z dimension context constant
			/// </summary>
			public const char FNS9 = 'Z';

			/// <summary>
			/// Oracle SRID context constant
			/// </summary>
			public const string zNSM = "LONGITUDE";
			/// <summary>
			/// Oracle SRID context constant
			/// </summary>
			public const string zNSs = "LATITUDE";
			/// <summary>
			/// Oracle SRID context constant
			/// </summary>
			public const string XNSH = "HEIGHT";

			/// <summary>
			/// Oracle SRID context constant
			/// </summary>
			public const string vNSp = "SRID";

			/// <summary>
			/// Default SDO_TOLERANCE value
			/// </summary>
			public const double nNS7 = 0.005;
			/// <summary>
			/// Persistent SDO_TOLERANCE value
			/// </summary>
			public const double pNSx = 0.002;

			/// <summary>
			/// Default X/Y lower bounds constant
			/// </summary>
			public const double wNSy = -100000;
			/// <summary>
			/// Default X/Y/Z upper bounds constant
			/// </summary>
			public const double QNSk = 100000;

			/// <summary>
			/// Label WKT context constant
			/// </summary>
			public const string WNSq = "GM_LABEL";
			/// <summary>
			/// Label WKT context constant
			/// </summary>
			public const string oNSw = "GM_LABEL_ANGLE";
			#endregion

			#region Oracle OPERATORS
			/// <summary>
			/// DISJOINT operator constant
			/// </summary>
			public const string ONSE = "DISJOINT";
			/// <summary>
			/// TOUCH operator constant
			/// </summary>
			public const string bNSu = "TOUCH";
			/// <summary>
			/// OVERLAPBDYDISJOINT operator constant
			/// </summary>
			public const string kNSC = "OVERLAPBDYDISJOINT";
			/// <summary>
			/// OVERLAPBDYINTERSECT operator constant
			/// </summary>
			public const string NNSh = "OVERLAPBDYINTERSECT";
			/// <summary>
			/// EQUAL operator constant
			/// </summary>
			public const string HNSG = "EQUAL";
			/// <summary>
			/// CONTAINS operator constant
			/// </summary>
			public const string LNSo = "CONTAINS";
			/// <summary>
			/// COVERS operator constant
			/// </summary>
			public const string zNSR = "COVERS";
			/// <summary>
			/// INSIDE operator constant
			/// </summary>
			public const string UNSn = "INSIDE";
			/// <summary>
			/// COVEREDBY operator constant
			/// </summary>
			public const string FNS8 = "COVEREDBY";
			/// <summary>
			/// ON operator constant
			/// </summary>
			public const string RNSa = "ON";
			/// <summary>
			/// ANYINTERACT operator constant
			/// </summary>
			public const string aNSD = "ANYINTERACT";
			#endregion
		#endregion

		#region Public SQL consts

			/// <summary>
			/// GetListTableNames
			/// </summary>
			public const int RNSF = 0;
			/// <summary>
			/// GetListTableNames
			/// </summary>
			public const string TNSr = "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA";
			/// <summary>
			/// GetListTableNames
			/// </summary>
			public const int QNSS = 1;
			/// <summary>
			/// GetListTableNames
			/// </summary>
			public const string MNS4 = "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'";
			/// <summary>
			/// GetListColumnNames
			/// </summary>
			public const int CNSf = 2;
			/// <summary>
			/// GetListColumnNames
			/// </summary>
			public const string RNSc = "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
			/// <summary>
			/// GetListColumnNames
			/// </summary>
			public const int VNSI = 3;
			/// <summary>
			/// GetListColumnNames
			/// </summary>
			public const string vNSY = "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
			/// <summary>
			/// GetListLayerParams
			/// </summary>
			public const int fNS1 = 4;
			/// <summary>
			/// GetListLayerParams
			/// </summary>
			public const string dNSB = "SELECT USGM.SRID, DIM.* FROM USER_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' ";
			/// <summary>
			/// GetListLayerParams
			/// </summary>
			public const int UNSJ = 5;
			/// <summary>
			/// GetListLayerParams
			/// </summary>
			public const string kNSm = "SELECT USGM.SRID, DIM.* FROM ALL_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' ";
			/// <summary>
			/// GetListColumnPKs
			/// </summary>
			public const int hNSZ = 6;
			/// <summary>
			/// GetListColumnPKs
			/// </summary>
			public const string JNSj = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";
			/// <summary>
			/// GetListColumnPKs
			/// </summary>
			public const int hNS2 = 7;
			/// <summary>
			/// GetListColumnPKs
			/// </summary>
			public const string BNSP = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";
			/// <summary>
			/// GetListColumnUnique
			/// </summary>
			public const int WNSL = 8;
			/// <summary>
			/// GetListColumnUnique
			/// </summary>
			public const string fNS5 = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM USER_IND_COLUMNS WHERE TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
			/// <summary>
			/// GetListColumnUnique
			/// </summary>
			public const int qNSv = 9;
			/// <summary>
			/// GetListColumnUnique
			/// </summary>
			public const string lNSU = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";
			/// <summary>
			/// GetQueryColumnFields
			/// </summary>
			public const int INSO = 10;
			/// <summary>
			/// GetQueryColumnFields
			/// </summary>
			public const string fNSz = "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// GetQueryColumnFields
			/// </summary>
			public const int yN4d = 11;
			/// <summary>
			/// GetQueryColumnFields
			/// </summary>
			public const string zN4i = "SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// GetQueryColumnIndex
			/// </summary>
			public const int uN4t = 12;
			/// <summary>
			/// GetQueryColumnIndex
			/// </summary>
			public const string dN4W = "SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
			/// <summary>
			/// GetQueryColumnIndex
			/// </summary>
			public const int zN4N = 13;
			/// <summary>
			/// GetQueryColumnIndex
			/// </summary>
			public const string kN4A = "SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";
			/// <summary>
			/// GetQueryTableIndex
			/// </summary>
			public const int GN4g = 14;
			/// <summary>
			/// GetQueryTableIndex
			/// </summary>
			public const string yN4b = "SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
			/// <summary>
			/// GetQueryTableIndex
			/// </summary>
			public const int vN4V = 15;
			/// <summary>
			/// GetQueryTableIndex
			/// </summary>
			public const string dN4Q = "SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";
			/// <summary>
			/// TestColumnIndexedRTree
			/// </summary>
			public const int aN4e = 16;
			/// <summary>
			/// TestColumnIndexedRTree
			/// </summary>
			public const string jN4X = "SELECT 1 FROM %s C WHERE 1=0 AND SDO_FILTER(C.%s, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' ";
			/// <summary>
			/// GetColumnGeoType
			/// </summary>
			public const int ON43 = 17;
			/// <summary>
			/// GetColumnGeoType
			/// </summary>
			public const string aN4K = "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1";
			/// <summary>
			/// GetQueryWhere
			/// </summary>
			public const int rN40 = 18;
			/// <summary>
			/// GetQueryWhere
			/// </summary>
			public const string MN46 = "SELECT * FROM %s WHERE %s";
			/// <summary>
			/// GetQueryWhereV
			/// </summary>
			public const int RN4l = 19;
			/// <summary>
			/// GetQueryWhereV
			/// </summary>
			public const string cN4T = "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s";
			/// <summary>
			/// GetQuery
			/// </summary>
			public const int EN49 = 20;
			/// <summary>
			/// GetQuery
			/// </summary>
			public const string ON4M = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
			/// <summary>
			/// GetQueryWhere
			/// </summary>
			public const int EN4s = 21;
			/// <summary>
			/// GetQueryWhere
			/// </summary>
			public const string mN4H = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
			/// <summary>
			/// GetQueryWhereV
			/// </summary>
			public const int rN4p = 22;
			/// <summary>
			/// GetQueryWhereV
			/// </summary>
			public const string PN47 = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const int SN4x = 23;
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const string bN4y = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryWhereSpatial
			/// </summary>
			public const int fN4k = 24;
			/// <summary>
			/// GetQueryWhereSpatial
			/// </summary>
			public const string cN4q = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
			/// <summary>
			/// GetQueryWhereSpatial
			/// </summary>
			public const int EN4w = 25;
			/// <summary>
			/// GetQueryWhereSpatial
			/// </summary>
			public const string xN4E = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const int yN4u = 26;
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const string eN4C = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const int LN4h = 27;
			/// <summary>
			/// GetQueryWhereVSpatial
			/// </summary>
			public const string UN4G = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryPoint
			/// </summary>
			public const int SN4o = 28;
			/// <summary>
			/// GetQueryPoint
			/// </summary>
			public const string AN4R = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
			/// <summary>
			/// GetQueryPointAndWhere
			/// </summary>
			public const int SN4n = 29;
			/// <summary>
			/// GetQueryPointAndWhere
			/// </summary>
			public const string mN48 = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
			/// <summary>
			/// GetQueryPointV
			/// </summary>
			public const int NN4a = 30;
			/// <summary>
			/// GetQueryPointV
			/// </summary>
			public const string hN4D = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryPointAndWhereV
			/// </summary>
			public const int gN4F = 31;
			/// <summary>
			/// GetQueryPointAndWhereV
			/// </summary>
			public const string tN4r = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryPointFI
			/// </summary>
			public const int gN4S = 32;
			/// <summary>
			/// GetQueryPointFI
			/// </summary>
			public const string pN44 = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
			/// <summary>
			/// GetQueryPointFIA
			/// </summary>
			public const int eN4f = 33;
			/// <summary>
			/// GetQueryPointFIA
			/// </summary>
			public const string wN4c = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s AND %s %s";
			/// <summary>
			/// GetQueryPointFIV
			/// </summary>
			public const int CN4I = 34;
			/// <summary>
			/// GetQueryPointFIV
			/// </summary>
			public const string FN4Y = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// GetQueryPointFIAV
			/// </summary>
			public const int IN41 = 35;
			/// <summary>
			/// GetQueryPointFIAV
			/// </summary>
			public const string dN4B = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND %s AND <#GEO#>.%s=V.%s %s";
			/// <summary>
			/// JoinSpatialPointClause
			/// </summary>
			public const int BN4J = 36;
			/// <summary>
			/// JoinSpatialPointClause
			/// </summary>
			public const string nN4m = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'";
			/// <summary>
			/// GetWindowEstimateClause
			/// </summary>
			public const int pN4Z = 37;
			/// <summary>
			/// GetWindowEstimateClause
			/// </summary>
			public const string JN4j = "SDO_FILTER(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'%sQUERYTYPE=WINDOW')='TRUE'";
			/// <summary>
			/// JoinSpatialClause
			/// </summary>
			public const int LN42 = 38;
			/// <summary>
			/// JoinSpatialClause
			/// </summary>
			public const string hN4P = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d,%s,%s,%s,%s),'MASK=%s QUERYTYPE=WINDOW')='TRUE'";
			/// <summary>
			/// GetQueryRecNo
			/// </summary>
			public const int xN4L = 39;
			/// <summary>
			/// GetQueryRecNo
			/// </summary>
			public const string MN45 = "(%s>=%d) and (%s<=%d)";
			/// <summary>
			/// GetQueryRowid
			/// </summary>
			public const int VN4v = 40;
			/// <summary>
			/// GetQueryRowid
			/// </summary>
			public const string yN4U = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE <#GEO#>.%s=%d";
			/// <summary>
			/// GetSridWKT
			/// </summary>
			public const int bN4O = 41;
			/// <summary>
			/// GetSridWKT
			/// </summary>
			public const string yN4z = "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d";
			/// <summary>
			/// PrepareTableParams
			/// </summary>
			public const int YNfd = 42;
			/// <summary>
			/// PrepareTableParams
			/// </summary>
			public const string nNfi = "<#GEO#>";
			/// <summary>
			/// PrepareFieldParams
			/// </summary>
			public const int dNft = 43;
			/// <summary>
			/// PrepareFieldParams
			/// </summary>
			public const string xNfW = "min_resolution=%s, ";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int DNfN = 44;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string BNfA = "DROP TABLE <#IF_EXISTS#> %s";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int xNfg = 45;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string dNfb = "DROP INDEX %s";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int MNfV = 46;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string DNfQ = "DROP SEQUENCE %s";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int mNfe = 47;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string kNfX = "FIELDNAME";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int YNf3 = 48;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string INfK = "ID";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int DNf0 = 49;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string mNf6 = "<#GEOMETRY#>";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int nNfl = 50;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string mNfT = "GCOORDSYSTEMGUID";
			/// <summary>
			/// CreateTable
			/// </summary>
			public const int aNf9 = 51;
			/// <summary>
			/// CreateTable
			/// </summary>
			public const string TNfM = "<#GEOMETRYTYPE#>";
			/// <summary>
			/// DeleteTable
			/// </summary>
			public const int CNfs = 52;
			/// <summary>
			/// DeleteTable
			/// </summary>
			public const string VNfH = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
			/// <summary>
			/// DeleteTable
			/// </summary>
			public const int eNfp = 53;
			/// <summary>
			/// DeleteTable
			/// </summary>
			public const string MNf7 = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const int iNfx = 54;
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const string eNfy = "CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s <#MDSYS.SDO_GEOMETRY#>)";
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const int PNfk = 55;
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const string YNfq = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const int NNfw = 56;
			/// <summary>
			/// CreateTableRawSqlCommand
			/// </summary>
			public const string QNfE = "CREATE SEQUENCE %s.%s_SEQ INCREMENT BY 1 START WITH %d";
			/// <summary>
			/// GetUID
			/// </summary>
			public const int cNfu = 57;
			/// <summary>
			/// GetUID
			/// </summary>
			public const string mNfC = "SELECT %s.%s.NEXTVAL FROM DUAL";
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const int YNfh = 58;
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const string rNfG = "SELECT <#MAX#>(%s) <#AS#> <#MAX_UID#> FROM %s";
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const int XNfo = 59;
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const string aNfR = "<#MAX_UID#>";
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const int sNfn = 60;
			/// <summary>
			/// GetMaxUID
			/// </summary>
			public const string FNf8 = "INSERT INTO %s (%s) VALUES (%s)";
			/// <summary>
			/// AddTable
			/// </summary>
			public const int PNfa = 61;
			/// <summary>
			/// AddTable
			/// </summary>
			public const string lNfD = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
			/// <summary>
			/// AddTable
			/// </summary>
			public const int ENfF = 62;
			/// <summary>
			/// AddTable
			/// </summary>
			public const string LNfr = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";
			/// <summary>
			/// AddTable
			/// </summary>
			public const int QNfS = 63;
			/// <summary>
			/// AddTable
			/// </summary>
			public const string hNf4 = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// AddTable
			/// </summary>
			public const int hNff = 64;
			/// <summary>
			/// AddTable
			/// </summary>
			public const string cNfc = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const int uNfI = 65;
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const string vNfY = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const int ENf1 = 66;
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const string wNfB = "INSERT INTO ALL_SDO_GEOM_METADATA (OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const int wNfJ = 67;
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const string bNfm = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const int eNfZ = 68;
			/// <summary>
			/// AddTable3D
			/// </summary>
			public const string LNfj = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// AddTable
			/// </summary>
			public const int wNf2 = 69;
			/// <summary>
			/// AddTable
			/// </summary>
			public const string lNfP = "SELECT FEATURENAME, GEOMETRYTYPE FROM GDOSYS.GFEATURESBASE WHERE GEOMETRYTYPE<>-1";
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const int KNfL = 70;
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const string uNf5 = "DELETE FROM GDOSYS.GEOMETRYPROPERTIES WHERE INDEXID IN (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE FEATURENAME='%s.%s')";
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const int nNfv = 71;
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const string UNfU = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES WHERE INDEXID IN (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE FEATURENAME='%s.%s')";
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const int qNfO = 72;
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const string QNfz = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE FEATURENAME='%s.%s'";
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const int QNcd = 73;
			/// <summary>
			/// AddFIndex
			/// </summary>
			public const string qNci = "DELETE FROM GDOSYS.GFEATURESBASE WHERE FEATURENAME='%s.%s'";
			/// <summary>
			/// DeleteFField
			/// </summary>
			public const int lNct = 74;
			/// <summary>
			/// DeleteFField
			/// </summary>
			public const string vNcW = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES WHERE INDEXID in (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE (FEATURENAME='%s.%s')  AND (FIELDNAME='%s') )";
			/// <summary>
			/// DeleteFField
			/// </summary>
			public const int FNcN = 75;
			/// <summary>
			/// DeleteFField
			/// </summary>
			public const string SNcA = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE (FEATURENAME='%s.%s') AND (FIELDNAME='%s')";
			/// <summary>
			/// AddFGeoField
			/// </summary>
			public const int lNcg = 76;
			/// <summary>
			/// AddFGeoField
			/// </summary>
			public const string ENcb = "INSERT INTO GDOSYS.GEOMETRYPROPERTIES (INDEXID,PRIMARYGEOMETRYFLAG,GEOMETRYTYPE, GCOORDSYSTEMGUID,FIELDDESCRIPTION) SELECT INDEXID,%d,%d,%s,''  FROM GDOSYS.FIELDLOOKUP FL  WHERE (FL.FEATURENAME='%s.%s')  AND (FL.FIELDNAME='%s')";
			/// <summary>
			/// AddFAttrField
			/// </summary>
			public const int PNcV = 77;
			/// <summary>
			/// AddFAttrField
			/// </summary>
			public const string xNcQ = "INSERT INTO GDOSYS.ATTRIBUTEPROPERTIES (INDEXID,ISKEYFIELD,FIELDDESCRIPTION,FIELDFORMAT, FIELDTYPE,ISFIELDDISPLAYABLE,FIELDPRECISION) SELECT INDEXID,%d,'','%s',%d,%d,%d  FROM GDOSYS.FIELDLOOKUP FL   WHERE (FL.FEATURENAME='%s.%s')  AND (FL.FIELDNAME='%s')";
			/// <summary>
			/// AddFField
			/// </summary>
			public const int TNce = 78;
			/// <summary>
			/// AddFField
			/// </summary>
			public const string YNcX = "INSERT INTO GDOSYS.FIELDLOOKUP VALUES(FIELDLOOKUPINDEXID1.NEXTVAL,'%s.%s','%s')";
			/// <summary>
			/// AddFFeatureType
			/// </summary>
			public const int sNc3 = 79;
			/// <summary>
			/// AddFFeatureType
			/// </summary>
			public const string CNcK = "INSERT INTO GDOSYS.GFEATURESBASE(FEATURENAME,GEOMETRYTYPE, PRIMARYGEOMETRYFIELDNAME,FEATUREDESCRIPTION) VALUES('%s.%s',%d,'%s','')";
			/// <summary>
			/// AddFTable
			/// </summary>
			public const int lNc0 = 80;
			/// <summary>
			/// AddFTable
			/// </summary>
			public const string xNc6 = "INSERT INTO GDOSYS.GFIELDMAPPING(OWNER,TABLE_NAME,COLUMN_NAME,DATA_TYPE, DATA_SUBTYPE,CSGUID,SEQUENCE_OWNER,SEQUENCE_NAME) VALUES('%s','%s','%s',%d,%s,%s,%s,%s)";
			/// <summary>
			/// GetFSequenceName
			/// </summary>
			public const int gNcl = 81;
			/// <summary>
			/// GetFSequenceName
			/// </summary>
			public const string RNcT = "SELECT SEQUENCE_NAME FROM GDOSYS.GFIELDMAPPING WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";
			/// <summary>
			/// GetFKeyFieldName
			/// </summary>
			public const int CNc9 = 82;
			/// <summary>
			/// GetFKeyFieldName
			/// </summary>
			public const string aNcM = "SELECT FIELDNAME FROM GDOSYS.ATTRIBUTEPROPERTIES AP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND (AP.ISKEYFIELD=%d OR AP.FIELDDESCRIPTION LIKE 'Primary Key') AND FL.INDEXID=AP.INDEXID";
			/// <summary>
			/// GetFGeometryField
			/// </summary>
			public const int MNcs = 83;
			/// <summary>
			/// GetFGeometryField
			/// </summary>
			public const string ENcH = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.INDEXID=GP.INDEXID";
			/// <summary>
			/// GetFGeometryField
			/// </summary>
			public const int oNcp = 84;
			/// <summary>
			/// GetFGeometryField
			/// </summary>
			public const string lNc7 = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.FIELDNAME='%s' AND FL.INDEXID=GP.INDEXID";
			/// <summary>
			/// AddSModifyField
			/// </summary>
			public const int xNcx = 85;
			/// <summary>
			/// AddSModifyField
			/// </summary>
			public const string hNcy = "CREATE INDEX %s_SIDX ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";
			/// <summary>
			/// DeleteIndex
			/// </summary>
			public const int UNck = 86;
			/// <summary>
			/// DeleteIndex
			/// </summary>
			public const string jNcq = "DELETE FROM %s WHERE %s=%d";
			/// <summary>
			/// TestSpatialSeq
			/// </summary>
			public const int YNcw = 87;
			/// <summary>
			/// TestSpatialSeq
			/// </summary>
			public const string eNcE = "<#MAX_NAMELENGTH#>";
			/// <summary>
			/// DeleteFieldRawSqlCommand
			/// </summary>
			public const int eNcu = 88;
			/// <summary>
			/// DeleteFieldRawSqlCommand
			/// </summary>
			public const string HNcC = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int dNch = 89;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string rNcG = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int fNco = 90;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string TNcR = "ALTER TABLE %s ADD %s <#CLOB#>";
			/// <summary>
			/// AlterFieldRawSqlCommand
			/// </summary>
			public const int QNcn = 91;
			/// <summary>
			/// AlterFieldRawSqlCommand
			/// </summary>
			public const string PNc8 = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int LNca = 92;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string INcD = "ALTER TABLE %s ADD %s <#DATE#>";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int XNcF = 93;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string ENcr = "ALTER TABLE %s ADD %s <#LOGICAL#>";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int WNcS = 94;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string pNc4 = "ALTER TABLE %s ADD %s <#INTEGER#>";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int DNcf = 95;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string PNcc = "ALTER TABLE %s ADD %s <#BIGINT#>";
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const int FNcI = 96;
			/// <summary>
			/// AddFieldRawSqlCommand
			/// </summary>
			public const string LNcY = "ALTER TABLE %s ADD %s <#DOUBLE#>";
			/// <summary>
			/// UpdateRowRawSqlCommand
			/// </summary>
			public const int xNc1 = 97;
			/// <summary>
			/// UpdateRowRawSqlCommand
			/// </summary>
			public const string HNcB = "UPDATE %s SET %s WHERE %s=%d";
			/// <summary>
			/// TestTableET
			/// </summary>
			public const int INcJ = 98;
			/// <summary>
			/// TestTableET
			/// </summary>
			public const string cNcm = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'";
			/// <summary>
			/// TestTableET
			/// </summary>
			public const int ONcZ = 99;
			/// <summary>
			/// TestTableET
			/// </summary>
			public const string zNcj = "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'";
			/// <summary>
			/// GetVectorFirst
			/// </summary>
			public const int hNc2 = 100;
			/// <summary>
			/// GetVectorFirst
			/// </summary>
			public const string DNcP = "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
			/// <summary>
			/// GetVectorFirst
			/// </summary>
			public const int VNcL = 101;
			/// <summary>
			/// GetVectorFirst
			/// </summary>
			public const string oNc5 = "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";
			/// <summary>
			/// GetExtent
			/// </summary>
			public const int sNcv = 102;
			/// <summary>
			/// GetExtent
			/// </summary>
			public const string BNcU = "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,T.%s.SDO_SRID AS SRID, T.%s.SDO_GTYPE AS GTYPE FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B WHERE T.%s IS NOT NULL GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE";
			/// <summary>
			/// TestColumnIndexedGeoRaster
			/// </summary>
			public const int BNcO = 103;
			/// <summary>
			/// BL5Count
			/// </summary>
			public const int mNcz = 103;

			#endregion
	}

}
