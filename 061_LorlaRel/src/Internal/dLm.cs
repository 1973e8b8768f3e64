using System;

namespace Internal {

	/// <summary>
	/// File with Query definitions
	/// </summary>
	internal class dLm {

		public const String eNP0 = "\r\n";

		public const int ENP6 = 0x09;

		public const int NNPl = 0x64;

		public const int UNPT = 0x01f4;

		public const int JNP9 = 0x00;

		public const String xNPM = "CREATE TABLE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS ( F_TABLE_CATALOG <#VARCHAR#>(255),F_TABLE_SCHEMA <#VARCHAR#>(255),F_TABLE_NAME <#VARCHAR#>(255),F_GEOMETRY_COLUMN <#VARCHAR#>(255),G_TABLE_CATALOG <#VARCHAR#>(255),G_TABLE_SCHEMA <#VARCHAR#>(255),G_TABLE_NAME <#VARCHAR#>(255),STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#INTEGER#>,COORD_DIMENSION <#INTEGER#>,MAX_PPR <#INTEGER#>,SRID <#INTEGER#> )";

		public const int KNPs = 0x00;

		public const String HNPH = "CREATE TABLE SPATIAL_REFERENCE_SYSTEMS(SRID <#INTEGER#> NOT NULL,AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,SRTEXT <#VARCHAR#>(255))";

		public const int dNPp = 0x01;

		public const String oNP7 = "CREATE TABLE %s (<#fid#> <#INTEGER#> NOT NULL,<#numofpts#> <#INTEGER#> NOT NULL,<#entity#> <#BYTE#> NOT NULL,<#eminx#> <#DOUBLE#> NOT NULL,<#eminy#> <#DOUBLE#> NOT NULL,<#emaxx#> <#DOUBLE#> NOT NULL,<#emaxy#> <#DOUBLE#> NOT NULL,<#eminz#> <#DOUBLE#> NULL,<#emaxz#> <#DOUBLE#> NULL,<#min_measure#> <#DOUBLE#> NULL,<#max_measure#> <#DOUBLE#> NULL,<#area#> <#DOUBLE#> NOT NULL,<#len#> <#DOUBLE#> NOT NULL,<#points#> <#BLOB#>,CONSTRAINT %s_pk PRIMARY KEY (FID))";

		public const int MNPx = 0x02;

		public const String JNPy = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE %s NULL,CONSTRAINT %s_pk PRIMARY KEY (OBJECTID))";

		public const int sNPk = 0x03;

		public const String jNPq = "CREATE TABLE %s (<#fid#> <#SMALLINT#> NOT NULL,<#numofpts#> <#SMALLINT#> NOT NULL,<#entity#> <#SMALLINT#> NOT NULL,<#eminx#> FLOAT(64) NOT NULL,<#eminy#> FLOAT(64) NOT NULL,<#emaxx#> FLOAT(64) NOT NULL,<#emaxy#> FLOAT(64) NOT NULL,<#eminz#> FLOAT(64) NULL,<#emaxz#> FLOAT(64) NULL,<#min_measure#> FLOAT(64) NULL,<#max_measure#> FLOAT(64) NULL,<#area#> FLOAT(64) NOT NULL,<#len#> FLOAT(64) NOT NULL,<#points#> <#LONG RAW#>,CONSTRAINT %s_PK PRIMARY KEY (FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";

		public const int wNPw = 0x04;

		public const String TNPE = "CREATE TABLE %s (<#uid#> <#INTEGER#> NOT NULL)";

		public const int cNPu = 0x05;

		public const String CNPC = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE <#INTEGER#> NULL)";

		public const int FNPh = 0x06;

		public const String aNPG = "CREATE TABLE %s (<#OBJECTID#> <#NUMBER#> NOT NULL,SHAPE <#ST_GEOMETRY#> NULL)";

		public const int XNPo = 0x07;

		public const String jNPR = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE MDSYS.SDO_GEOMETRY NULL,SE_ANNO_CAD_DATA <#BLOB#> NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";

		public const int BNPn = 0x08;

		public const String JNP8 = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE <#SMALLINT#> DEFAULT NULL NULL,CONSTRAINT A%d_FK1 FOREIGN KEY (SHAPE) REFERENCES %s(FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";

		public const int GNPa = 0x09;

		public const String QNPD = "CREATE TRIGGER %ssp_col_ins_%d\r\non %s for insert\r\nas\r\nif @@rowcount = 0\r\nreturn\r\nif (select count(*) from %s, inserted where %s.%s = inserted.%s) > 1\r\nRAISERROR ('Duplicate key in Shape column.',16,-1)\r\nreturn";

		public const int INPF = 0x0a;

		public const String KNPr = "CREATE TRIGGER %ssc_del_casc_%d\r\non %s for delete, update\r\nas\r\nbegin\r\ndeclare @rowcount int\r\nselect @rowcount = @@rowcount\r\nif @rowcount = 0 return\r\nif update(%s)\r\nbegin\r\ndeclare @shape_id int\r\nselect @shape_id = %s from inserted\r\nif (@shape_id IS NULL)\r\nbegin\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend\r\nelse\r\nif ((select count(*) from %s, inserted where %s.fid = @shape_id) <> @rowcount)\r\nbegin\r\nRAISERROR ('Integrity error ...',16,-1)\r\nend\r\nelse\r\nif (select count(*) from %s, inserted \r\nwhere %s.%s = @shape_id) > 1\r\nbegin\r\nRAISERROR ('Cannot update spatial column value.',16,-1)\r\nend\r\nreturn\r\nend\r\nif (select count(*) from inserted) > 0 return\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend";

		public const int zNPS = 0x0b;

		public const String FNP4 = "CREATE TRIGGER %ssc_del_casc_%d\r\non %s for delete, update\r\nas\r\nbegin\r\ndeclare @rowcount int\r\nselect @rowcount = @@rowcount\r\nif @rowcount = 0 return\r\nif update(%s)\r\nbegin\r\ndeclare @shape_id int\r\nselect @shape_id = %s from inserted\r\nif (@shape_id IS NULL)\r\nbegin\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend\r\nelse\r\nif (select count(*) from deleted where %s is not null and %s != @shape_id) > 0\r\nbegin\r\nRAISERROR ('Cannot update spatial column value.',16,-1)\r\nROLLBACK\r\nend\r\nreturn\r\nend\r\nif (select count(*) from inserted) > 0 return\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend";

		public const int wNPf = 0x0c;

		public const String aNPc = "CREATE OR REPLACE TRIGGER %sSPCOL_DEL_CASCADE_%d\r\nAFTER DELETE OR UPDATE OF %s on %s\r\nFOR EACH ROW\r\n\r\nDECLARE\r\n-- ArcSDE 9.2 --\r\ninv_spatial_col1 EXCEPTION;\r\nBEGIN\r\nIF DELETING THEN\r\nDELETE FROM %s WHERE %s.fid = :old.%s;\r\nDELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\nEND IF;\r\nIF UPDATING AND (:new.%s IS NULL AND :old.%s IS NOT NULL) THEN\r\nDELETE FROM %s WHERE %s.fid = :old.%s;\r\nDELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\nEND IF;\r\n\r\nIF UPDATING AND (:new.%s != :old.%s AND :old.%s IS NOT NULL) THEN\r\nRAISE inv_spatial_col1;\r\nEND IF;\r\n\r\nEXCEPTION\r\nWHEN inv_spatial_col1 THEN\r\nraise_application_error (-20013,'Invalid SDE spatial column UPDATE. Cannot update spatial column value '||TO_CHAR(:new.%s)||' to non-NULL value.');END;";

		public const int bNPI = 0x0d;

		public const String rNPY = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#INTEGER#> NOT NULL,<#gy#> <#INTEGER#> NOT NULL,<#eminx#> <#INTEGER#> NOT NULL,<#eminy#> <#INTEGER#> NOT NULL,<#emaxx#> <#INTEGER#> NOT NULL,<#emaxy#> <#INTEGER#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";

		public const int NNP1 = 0x0e;

		public const String WNPB = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#BIGINT#> NOT NULL,<#gy#> <#BIGINT#> NOT NULL,<#eminx#> <#BIGINT#> NOT NULL,<#eminy#> <#BIGINT#> NOT NULL,<#emaxx#> <#BIGINT#> NOT NULL,<#emaxy#> <#BIGINT#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";

		public const int lNPJ = 0x0f;

		public const String TNPm = "CREATE TABLE %s (<#sp_fid#> <#SMALLINT#> NOT NULL,<#gx#> <#SMALLINT#> NOT NULL,<#gy#> <#SMALLINT#> NOT NULL,<#eminx#> <#SMALLINT#> NOT NULL,<#eminy#> <#SMALLINT#> NOT NULL,<#emaxx#> <#SMALLINT#> NOT NULL,<#emaxy#> <#SMALLINT#> NOT NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";

		public const int INPZ = 0x10;

		public const String LNPj = "CREATE TABLE %s.i%d(id_type <#INTEGER#> NOT NULL,base_id <#INTEGER#> NOT NULL,num_ids <#INTEGER#> NOT NULL,last_id <#INTEGER#> NULL,CONSTRAINT i%d_pk PRIMARY KEY  (id_type, num_ids, base_id))";

		public const int xNP2 = 0x11;

		public const String fNPP = "CREATE TABLE %s.SDE_GEOMETRY%d(GEOMETRY_ID <#INTEGER#> NOT NULL,CAD VARBINARY(MAX) NULL,CONSTRAINT geom%d_idx PRIMARY KEY (GEOMETRY_ID))";

		public const int SNPL = 0x12;

		public const String HNP5 = "DROP TABLE <#IF_EXISTS#> %s";

		public const int NNPv = 0x13;

		public const String nNPU = "DROP INDEX %s FORCE";

		public const int bNPO = 0x14;

		public const String kNPz = "SELECT * FROM <#SDE.#>GDB_FeatureDataset WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";

		public const int hNLd = 0x15;

		public const String FNLi = "SELECT * FROM <#SDE.#>GDB_FeatureClasses <#GFC#>, <#SDE.#>GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";

		public const int wNLt = 0x16;

		public const String GNLW = "SELECT * FROM <#SDE.#>GDB_ObjectClasses WHERE <#NAME#>='%s'";

		public const int JNLN = 0x17;

		public const String ONLA = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";

		public const int fNLg = 0x18;

		public const String rNLb = "SELECT * FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS <#SGC#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'  AND <#SGC#>.SRID=<#SSR#>.SRID";

		public const int HNLV = 0x19;

		public const String UNLQ = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.SRID=<#SSR#>.SRID";

		public const int ONLe = 0x1a;

		public const String vNLX = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE 1=1";

		public const int ONL3 = 0x1b;

		public const String uNLK = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND NOT SDE_TYPE IN (6,8)";

		public const int VNL0 = 0x1c;

		public const String ENL6 = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND %s=%d";

		public const int NNLl = 0x1d;

		public const String KNLT = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.<#SECONDARY_SRID#>=<#SSR#>.SRID";

		public const int GNL9 = 0x1e;

		public const String nNLM = "SELECT <#TABLE_NAME#>, <#DATABASE_NAME#>, <#OWNER#>, <#EFLAGS#> FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SL#>.SRID=<#SSR#>.SRID";

		public const int BNLs = 0x1f;

		public const String iNLH = "SELECT DB_NAME() DATABASE_NAME, CURRENT_USER OWNER";

		public const int kNLp = 0x20;

		public const String DNL7 = "SELECT <#MAX#>(<#FID#>) <#AS#> <#FID#> FROM %s";

		public const int SNLx = 0x21;

		public const String xNLy = "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#XMIN#> FROM %s";

		public const int uNLk = 0x22;

		public const String cNLq = "SELECT <#MIN#>(<#YMIN#>) <#AS#> <#YMIN#> FROM %s";

		public const int yNLw = 0x23;

		public const String cNLE = "SELECT <#MAX#>(<#XMAX#>) <#AS#> <#XMAX#> FROM %s";

		public const int fNLu = 0x24;

		public const String DNLC = "SELECT <#MAX#>(<#YMAX#>) <#AS#> <#YMAX#> FROM %s";

		public const int QNLh = 0x25;

		public const String eNLG = "select si.name,t.bounding_box_xmin AS XMIN,t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX,t.bounding_box_ymax AS YMAX from sys.spatial_index_tessellations t,sys.spatial_indexes si,sys.objects o,sys.schemas s where s.name='%s' and o.name='%s' and t.object_id=o.object_id and si.object_id=o.object_id and s.schema_id=o.schema_id";

		public const int xNLo = 0x26;

		public const String kNLR = "SELECT <#REGISTRATION_ID#>  FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int NNLn = 0x27;

		public const String bNL8 = "SELECT <#LAYER_ID#>  FROM <#SDE.#><#SDE_#>LAYERS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int XNLa = 0x28;

		public const String YNLD = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES";

		public const int INLF = 0x29;

		public const String iNLr = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#>ST_SPATIAL_REFERENCES";

		public const int zNLS = 0x2a;

		public const String UNL4 = "SELECT <#MAX#>(<#LAYER_ID#>) <#AS#> <#LAYER_ID#> FROM <#SDE.#><#SDE_#>LAYERS";

		public const int HNLf = 0x2b;

		public const String pNLc = "SELECT <#MAX#>(<#REGISTRATION_ID#>) <#AS#> <#REGISTRATION_ID#> FROM <#SDE.#><#SDE_#>TABLE_REGISTRY";

		public const int XNLI = 0x2c;

		public const String vNLY = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES";

		public const int PNL1 = 0x2d;

		public const String DNLB = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_FEATUREDATASET";

		public const int HNLJ = 0x2e;

		public const String MNLm = "SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";

		public const int sNLZ = 0x2f;

		public const String yNLj = "SELECT MAX(<#OBJECTID#>) <#AS#> <#OBJECTID#> FROM %s";

		public const int JNL2 = 0x30;

		public const String INLP = "SELECT <#SDE.#>ST_SPREF_SEQ.CURRVAL FROM DUAL";

		public const int JNLL = 0x31;

		public const String jNL5 = "SELECT * FROM %s";

		public const int lNLv = 0x32;

		public const String XNLU = "SELECT %s FROM %s WHERE %s";

		public const int dNLO = 0x33;

		public const String TNLz = "SELECT * FROM %s WHERE %s";

		public const int iN5d = 0x34;

		public const String sN5i = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.<#OBJECTID#>=%d)";

		public const int SN5t = 0x35;

		public const String jN5W = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#FID#>=%d) AND (<#GEO#>.<#FID#>=<#FEA#>.%s)";

		public const int BN5N = 0x36;

		public const String aN5A = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";

		public const int qN5g = 0x37;

		public const String MN5b = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";

		public const int gN5V = 0x38;

		public const String zN5Q = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";

		public const int sN5e = 0x39;

		public const String hN5X = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";

		public const int gN53 = 0x3a;

		public const String eN5K = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";

		public const int GN50 = 0x3b;

		public const String uN56 = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";

		public const int TN5l = 0x3c;

		public const String HN5T = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";

		public const int wN59 = 0x3d;

		public const String zN5M = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";

		public const int wN5s = 0x3e;

		public const String wN5H = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";

		public const int uN5p = 0x3f;

		public const String uN57 = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";

		public const int IN5x = 0x40;

		public const String eN5y = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (%s) AND (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";

		public const int xN5k = 0x41;

		public const String EN5q = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND (%s) AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";

		public const int PN5w = 0x42;

		public const String UN5E = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> %s";

		public const int jN5u = 0x43;

		public const String EN5C = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> %s";

		public const int IN5h = 0x44;

		public const String hN5G = "SELECT <#FEA#>.*, <#GEO#>.<#FID#>, <#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.FID=<#FEA#>.%s)  %s";

		public const int IN5o = 0x45;

		public const String sN5R = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) %s";

		public const int NN5n = 0x46;

		public const String nN58 = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE (%s) %s";

		public const int vN5a = 0x47;

		public const String tN5D = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND (<#GEO#>.FID=<#FEA#>.%s)  %s";

		public const int LN5F = 0x48;

		public const String zN5r = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";

		public const int nN5S = 0x49;

		public const String KN54 = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";

		public const int tN5f = 0x4a;

		public const String FN5c = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";

		public const int YN5I = 0x4b;

		public const String YN5Y = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";

		public const int jN51 = 0x4c;

		public const String lN5B = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";

		public const int oN5J = 0x4d;

		public const String QN5m = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";

		public const int dN5Z = 0x4e;

		public const String ON5j = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";

		public const int sN52 = 0x4f;

		public const String xN5P = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";

		public const int GN5L = 0x50;

		public const String iN55 = "SELECT dbms_lob.getlength(<#CAST_GEOMETRY#>(<#SHAPE#>)) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";

		public const int pN5v = 0x51;

		public const String DN5U = "SELECT dbms_lob.substr(<#CAST_GEOMETRY#>(<#SHAPE#>),%d,%d) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";

		public const int NN5O = 0x52;

		public const String QN5z = "SELECT dbms_lob.getlength(<#POINTS#>) <#POINTS#> FROM %s WHERE FID=%d";

		public const int pNvd = 0x53;

		public const String ONvi = "SELECT dbms_lob.substr(<#POINTS#>,%d,%d) <#POINTS#> FROM %s WHERE FID=%d";

		public const int hNvt = 0x54;

		public const String QNvW = "DELETE FROM %s WHERE %s=%d";

		public const int SNvN = 0x55;

		public const String aNvA = "DELETE FROM %s";

		public const int VNvg = 0x56;

		public const String NNvb = "DELETE FROM <#SDE.#>ST_GEOMETRY_COLUMNS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int UNvV = 0x57;

		public const String sNvQ = "DELETE FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";

		public const int INve = 0x58;

		public const String wNvX = "DELETE FROM <#SDE.#><#SDE_#>LAYERS WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int TNv3 = 0x59;

		public const String HNvK = "DELETE FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int YNv0 = 0x5a;

		public const String fNv6 = "DELETE FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int sNvl = 0x5b;

		public const String QNvT = "DELETE FROM <#SDE.#>GDB_FEATURECLASSES WHERE OBJECTCLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";

		public const int kNv9 = 0x5c;

		public const String sNvM = "DELETE FROM <#SDE.#>GDB_FIELDINFO WHERE CLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";

		public const int FNvs = 0x5d;

		public const String LNvH = "DELETE FROM <#SDE.#>GDB_USERMETADATA WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";

		public const int rNvp = 0x5e;

		public const String FNv7 = "DELETE FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";

		public const int MNvx = 0x5f;

		public const String UNvy = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";

		public const int CNvk = 0x60;

		public const String FNvq = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";

		public const int gNvw = 0x61;

		public const String HNvE = "UPDATE <#SDE.#><#SDE_#>COLUMN_REGISTRY SET COLUMN_SIZE=%d WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";

		public const int uNvu = 0x62;

		public const String CNvC = "UPDATE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";

		public const int FNvh = 0x63;

		public const String tNvG = "UPDATE <#SDE.#><#SDE_#>LAYERS SET EFLAGS=%d, GSIZE1=%s, GSIZE2=%s, GSIZE3=%s, MINX=%s, MINY=%s, MAXX=%s, MAXY=%s, MINZ=%s, MAXZ=%s, MINM=%s, MAXM=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";

		public const int sNvo = 0x64;

		public const String iNvR = "UPDATE <#SDE.#><#SDE_#>LAYERS SET GSIZE1=%s, GSIZE2=%s, GSIZE3=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";

		public const int sNvn = 0x65;

		public const String lNv8 = "UPDATE <#SDE.#><#SDE_#>SPATIAL_REFERENCES SET FALSEX=%s, FALSEY=%s, XYUNITS=%s, FALSEZ=%s, ZUNITS=%s, FALSEM=%s, MUNITS=%s WHERE SRID=%d";

		public const int YNva = 0x66;

		public const String ONvD = "UPDATE <#SDE.#>ST_SPATIAL_REFERENCES SET X_OFFSET=%s,Y_OFFSET=%s,XYUNITS=%s, Z_OFFSET=%s,Z_SCALE=%s, M_OFFSET=%s,M_SCALE=%s WHERE SRID=%d";

		public const int GNvF = 0x67;

		public const String vNvr = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=:<#WKB_GEOMETRY#>";

		public const int MNvS = 0x68;

		public const String oNv4 = "UPDATE %s SET %s WHERE %s=%d";

		public const int TNvf = 0x69;

		public const String pNvc = "UPDATE %s SET %s WHERE %s=%d %s";

		public const int eNvI = 0x6a;

		public const String nNvY = "UPDATE %s SET %s WHERE %s=:%s %s";

		public const int fNv1 = 0x6b;

		public const String yNvB = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s')";

		public const int KNvJ = 0x6c;

		public const String eNvm = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#XYcluster_tol#>,<#Zcluster_tol#>,<#Mcluster_tol#>,<#object_flags#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,1,'%s')";

		public const int RNvZ = 0x6d;

		public const String KNvj = "INSERT INTO <#SDE.#>ST_spatial_references(SR_NAME,SRID,X_OFFSET,Y_OFFSET,XYUNITS,Z_OFFSET,Z_SCALE,M_OFFSET,M_SCALE,MIN_X,MAX_X,MIN_Y,MAX_Y,MIN_Z,MAX_Z,MIN_M,MAX_M,CS_ID,CS_NAME,CS_TYPE,ORGANIZATION,ORG_COORDSYS_ID,DEFINITION,DESCRIPTION)VALUES('%s',%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s','%s',NULL,NULL,'%s','ArcSDE SpRef')";

		public const int JNv2 = 0x6e;

		public const String pNvP = "INSERT INTO <#SDE.#><#SDE_#>TABLE_REGISTRY VALUES(%s,%s'%s','%s','%s',%s,%d,%d,'%s',%d,%s)";

		public const int HNvL = 0x6f;

		public const String LNv5 = "INSERT INTO <#SDE.#><#SDE_#>LAYERS(LAYER_ID,DATABASE_NAME,OWNER,TABLE_NAME,SPATIAL_COLUMN,EFLAGS,LAYER_MASK,GSIZE1,GSIZE2,GSIZE3,MINX,MINY,MAXX,MAXY,CDATE,LAYER_CONFIG,MINIMUM_ID,SRID,BASE_LAYER_ID)VALUES(%s,'%s','%s','%s','%s',%d,%d,%s,%d,%d,%s,%s,%s,%s,%d,'%s',%d,%d,%d)";

		public const int gNvv = 0x70;

		public const String RNvU = "INSERT INTO <#SDE.#><#SDE_#>COLUMN_REGISTRY VALUES(%s'%s','%s','%s',%d,%s,%s,%s,%d,%s)";

		public const int DNvO = 0x71;

		public const String sNvz = "INSERT INTO <#SDE.#>GDB_FeatureDataset(ID,DatabaseName,Owner,Name,SRID)VALUES(%d,%s,'%s','%s',%d)";

		public const int TNUd = 0x72;

		public const String sNUi = "INSERT INTO <#SDE.#>GDB_ObjectClasses(ID,DatabaseName,Owner,Name,CLSID,DatasetID)VALUES(%d,%s,'%s','%s','%s',%s)";

		public const int bNUt = 0x73;

		public const String INUW = "INSERT INTO <#SDE.#>GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)VALUES(%d,%d,%d,'%s')";

		public const int ANUN = 0x74;

		public const String bNUA = "INSERT INTO <#SDE.#>GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)SELECT <#ID#>,'%s','%s','%s',%d,%d,%d FROM <#SDE.#>GDB_ObjectClasses WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";

		public const int dNUg = 0x75;

		public const String iNUb = "INSERT INTO <#SDE.#><#SDE_#>GEOMETRY_COLUMNS VALUES(%s,'%s','%s','%s',%s,'%s','%s',%d,%d,%d,%s,%d)";

		public const int bNUV = 0x76;

		public const String dNUQ = "INSERT INTO SPATIAL_REFERENCE_SYSTEMS VALUES(%d,'%s',%d,'%s')";

		public const int aNUe = 0x77;

		public const String vNUX = "INSERT INTO USER_SDO_GEOM_METADATA(TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";

		public const int QNU3 = 0x78;

		public const String ANUK = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";

		public const int oNU0 = 0x79;

		public const String GNU6 = ",MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)";

		public const int mNUl = 0x7a;

		public const String QNUT = "<#FID#>,<#NUMOFPTS#>,<#ENTITY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>,<#EMINZ#>,<#EMAXZ#>,<#MIN_MEASURE#>,<#MAX_MEASURE#>,<#AREA#>,<#LEN#>,<#POINTS#>";

		public const int oNU9 = 0x7b;

		public const String oNUM = ":<#FID#>,:<#NUMOFPTS#>,:<#ENTITY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>,:<#EMINZ#>,:<#EMAXZ#>,:<#MIN_MEASURE#>,:<#MAX_MEASURE#>,:<#AREA#>,:<#LEN#>";

		public const int FNUs = 0x7c;

		public const String WNUH = "returning <#POINTS#> into :<#POINTS#>";

		public const int tNUp = 0x7d;

		public const String zNU7 = "<#SP_FID#>,<#GX#>,<#GY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>";

		public const int zNUx = 0x7e;

		public const String uNUy = ":<#SP_FID#>,:<#GX#>,:<#GY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>";

		public const int rNUk = 0x7f;

		public const String XNUq = "SRID,<#Description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#xycluster_tol#>,<#zcluster_tol#>,<#mcluster_tol#>,<#object_flags#>,<#SRTEXT#>";

		public const int UNUw = 0x80;

		public const String NNUE = ":SRID,:<#Description#>,:<#AUTH_NAME#>,:<#AUTH_SRID#>,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#xycluster_tol#>,:<#zcluster_tol#>,:<#mcluster_tol#>,:<#object_flags#>,:<#SRTEXT#>";

		public const int gNUu = 0x81;

		public const String YNUC = "SRID,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#object_flags#>,<#SRTEXT#>";

		public const int uNUh = 0x82;

		public const String kNUG = ":SRID,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#object_flags#>,:<#SRTEXT#>";

		public const int LNUo = 0x83;

		public const String LNUR = "<#layer_id#>,<#database_name#>,<#table_name#>,<#owner#>,<#spatial_column#>,<#eflags#>,<#layer_mask#>,<#gsize1#>,<#gsize2#>,<#gsize3#>,<#minx#>,<#miny#>,<#maxx#>,<#maxy#>,<#cdate#>,<#layer_config#>,<#minimum_id#>,srid,<#base_layer_id#>";

		public const int ENUn = 0x84;

		public const String INU8 = ":<#layer_id#>,:<#database_name#>,:<#table_name#>,:<#owner#>,:<#spatial_column#>,:<#eflags#>,:<#layer_mask#>,:<#gsize1#>,:<#gsize2#>,:<#gsize3#>,:<#minx#>,:<#miny#>,:<#maxx#>,:<#maxy#>,:<#cdate#>,:<#layer_config#>,:<#minimum_id#>,:srid,:<#base_layer_id#>";

		public const int MNUa = 0x85;

		public const String UNUD = "<#OBJECTID#>=\r\n<#SHAPE#>=\r\n";

		public const int vNUF = 0x86;

		public const String xNUr = "INSERT INTO %s (%s) VALUES (%s)";

		public const int iNUS = 0x87;

		public const String GNU4 = "INSERT INTO %s (%s) VALUES (%s) %s";

		public const int zNUf = 0x88;

		public const String ANUc = "returning %s into %s";

		public const int zNUI = 0x89;

		public const String kNUY = "UPDATE STATISTICS %s";

		public const int UNU1 = 0x8a;

		public const String ANUB = "ANALYZE TABLE %s COMPUTE STATISTICS";

		public const int ONUJ = 0x8b;

		public const String wNUm = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

		public const int UNUZ = 0x8c;

		public const String aNUj = "ALTER TABLE %s DROP CONSTRAINT %s";

		public const int cNU2 = 0x8d;

		public const String XNUP = "ALTER TRIGGER %sSPCOL_DEL_CASCADE_%d COMPILE";

		public const int eNUL = 0x8e;

		public const String vNU5 = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

		public const int aNUv = 0x8f;

		public const String bNUU = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

		public const int MNUO = 0x90;

		public const String ANUz = "ALTER TABLE %s ADD %s <#DATE#>";

		public const int ONOd = 0x91;

		public const String vNOi = "ALTER TABLE %s ADD %s <#LOGICAL#>";

		public const int eNOt = 0x92;

		public const String yNOW = "ALTER TABLE %s ADD %s <#INTEGER#>";

		public const int jNON = 0x93;

		public const String SNOA = "ALTER TABLE %s ADD %s <#NUMERIC#>(%s,%s)";

		public const int eNOg = 0x94;

		public const String BNOb = "<#POSTRESTRUCTURE#>";

		public const int HNOV = 0x95;

		public const String LNOQ = "%s=%d";

		public const int FNOe = 0x96;

		public const String GNOX = "(%s>=%d) and (%s<=%d)";

		public const int LNO3 = 0x97;

		public const String oNOK = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";

		public const int TNO0 = 0x98;

		public const String gNO6 = "%s(<#GX#>>=%d AND <#GX#><=%d AND <#GY#>>=%d AND <#GY#><=%d)";

		public const int ANOl = 0x99;

		public const String nNOT = "SDO_RELATE(%s, MDSYS.SDO_GEOMETRY(%D, %S, %S,%S,%S),'MASK=%s QUERYTYPE=WINDOW') = 'TRUE'";

		public const int QNO9 = 0x9a;

		public const String SNOM = "<#MAX_NAMELENGTH#>";

		public const int CNOs = 0x9b;

		public const String uNOH = "<#SDE.#><#SDE_#>LAYERS";

		public const int HNOp = 0x9c;

		public const String fNO7 = "<#SDE.#><#SDE_#>GEOMETRY_COLUMNS";

		public const int xNOx = 0x9d;

		public const String qNOy = "<#SDE.#>ST_COORDINATE_SYSTEMS";

		public const int KNOk = 0x9e;

		public const String iNOq = "<#SDE.#><#SDE_#>SPATIAL_REFERENCES";

		public const int MNOw = 0x9f;

		public const String MNOE = "<#SDE.#>GDB_OBJECTCLASSES";

		public const int YNOu = 0xa0;

		public const String PNOC = "<#GX#>";

		public const int MNOh = 0xa1;

		public const String rNOG = "<#GY#>";

		public const int QNOo = 0xa2;

		public const String gNOR = "<#EMINX#>";

		public const int bNOn = 0xa3;

		public const String ONO8 = "<#EMAXX#>";

		public const int zNOa = 0xa4;

		public const String uNOD = "<#EMINY#>";

		public const int SNOF = 0xa5;

		public const String tNOr = "<#EMAXY#>";

		public const int XNOS = 0xa6;

		public const String wNO4 = "<#EMINZ#>";

		public const int qNOf = 0xa7;

		public const String ENOc = "<#EMAXZ#>";

		public const int nNOI = 0xa8;

		public const String kNOY = "<#MIN_MEASURE#>";

		public const int GNO1 = 0xa9;

		public const String TNOB = "<#MAX_MEASURE#>";

		public const int PNOJ = 0xaa;

		public const String ANOm = "<#REGISTRATION_ID#>";

		public const int GNOZ = 0xab;

		public const String pNOj = "<#LAYER_ID#>";

		public const int FNO2 = 0xac;

		public const String cNOP = "<#DATABASE_NAME#>";

		public const int INOL = 0xad;

		public const String VNO5 = "<#TABLE_NAME#>";

		public const int YNOv = 0xae;

		public const String mNOU = "<#NAME#>";

		public const int bNOO = 0xaf;

		public const String WNOz = "<#OWNER#>";

		public const int eNzd = 0xb0;

		public const String sNzi = "<#SPATIAL_COLUMN#>";

		public const int rNzt = 0xb1;

		public const String uNzW = "<#LAYER_MASK#>";

		public const int yNzN = 0xb2;

		public const String oNzA = "<#MINX#>";

		public const int zNzg = 0xb3;

		public const String RNzb = "<#MAXX#>";

		public const int NNzV = 0xb4;

		public const String zNzQ = "<#MINY#>";

		public const int eNze = 0xb5;

		public const String YNzX = "<#MAXY#>";

		public const int bNz3 = 0xb6;

		public const String eNzK = "<#MINZ#>";

		public const int GNz0 = 0xb7;

		public const String KNz6 = "<#MAXZ#>";

		public const int LNzl = 0xb8;

		public const String BNzT = "<#MINM#>";

		public const int SNz9 = 0xb9;

		public const String BNzM = "<#MAXM#>";

		public const int DNzs = 0xba;

		public const String UNzH = "<#CDATE#>";

		public const int wNzp = 0xbb;

		public const String mNz7 = "<#LAYER_CONFIG#>";

		public const int cNzx = 0xbc;

		public const String QNzy = "<#MINIMUM_ID#>";

		public const int hNzk = 0xbd;

		public const String JNzq = "<#BASE_LAYER_ID#>";

		public const int zNzw = 0xbe;

		public const String pNzE = "ST_SPREF_SEQ.NEXTVAL";

		public const int XNzu = 0xbf;

		public const String LNzC = "TABLE_ID_GENERATOR.NEXTVAL";

		public const int tNzh = 0xc0;

		public const String cNzG = "LAYER_ID_GENERATOR.NEXTVAL";

		public const int nNzo = 0xc1;

		public const String dNzR = "<#F_GEOMETRY_COLUMN#>";

		public const int jNzn = 0xc2;

		public const String hNz8 = "<#COLUMN_NAME#>='%s' AND";

		public const int bNza = 0xc3;

		public const String qNzD = "<#DATABASE_NAME#>='%s' AND";

		public const int zNzF = 0xc4;

		public const String YNzr = "<#DATABASENAME#>='%s' AND";

		public const int LNzS = 0xc5;

		public const String iNz4 = "<#F_TABLE_CATALOG#>='%s' AND";

		public const int xNzf = 0xc6;

		public const String tNzc = "<#G_TABLE_NAME#>";

		public const int rNzI = 0xc7;

		public const String QNzY = "<#F_TABLE_NAME#>";

		public const int gNz1 = 0xc8;

		public const String QNzB = "<#COLUMN_NAME#>";

		public const int xNzJ = 0xc9;

		public const String MNzm = "<#SDE_TYPE#>";

		public const int BNzZ = 0xca;

		public const String SNzj = "<#OBJECT_FLAGS#>";

		public const int qNz2 = 0xcb;

		public const String tNzP = "<#STORAGE_TYPE#>";

		public const int dNzL = 0xcc;

		public const String WNz5 = "<#MAX_PPR#>";

		public const int bNzv = 0xcd;

		public const String kNzU = "<#AUTH_SRID#>";

		public const int tNzO = 0xce;

		public const String sNzz = "<#AUTH_NAME#>";

		public const int bAdd = 0xcf;

		public const String fAdi = "TYPE";

		public const int sAdt = 0xd0;

		public const String eAdW = "DEFINITION";

		public const int TAdN = 0xd1;

		public const String wAdA = "SRID";

		public const int eAdg = 0xd2;

		public const String EAdb = "<#OBJECTID#>";

		public const int nAdV = 0xd3;

		public const String yAdQ = "<#DATASETID#>";

		public const int TAde = 0xd4;

		public const String UAdX = "<#SHAPE#>";

		public const int WAd3 = 0xd5;

		public const String KAdK = "<#SE_ANNO_CAD_DATA#>";

		public const int jAd0 = 0xd6;

		public const String LAd6 = "<#CLSID#>";

		public const int eAdl = 0xd7;

		public const String bAdT = "<#ID#>";

		public const int dAd9 = 0xd8;

		public const String DAdM = "<#UID#>";

		public const int KAds = 0xd9;

		public const String RAdH = "<#SP_FID#>";

		public const int GAdp = 0xda;

		public const String gAd7 = "<#FID#>";

		public const int cAdx = 0xdb;

		public const String aAdy = "<#POINTS#>";

		public const int AAdk = 0xdc;

		public const String UAdq = "<#NUMOFPTS#>";

		public const int LAdw = 0xdd;

		public const String BAdE = "<#ENTITY#>";

		public const int cAdu = 0xde;

		public const String QAdC = "<#AREA#>";

		public const int BAdh = 0xdf;

		public const String sAdG = "<#LEN#>";

		public const int EAdo = 0xe0;

		public const String yAdR = "<#GEO#>";

		public const int xAdn = 0xe1;

		public const String MAd8 = "<#EFLAGS#>";

		public const int tAda = 0xe2;

		public const String gAdD = "<#GSIZE1#>";

		public const int bAdF = 0xe3;

		public const String WAdr = "<#GSIZE2#>";

		public const int oAdS = 0xe4;

		public const String AAd4 = "<#GSIZE3#>";

		public const int HAdf = 0xe5;

		public const String zAdc = "<#FALSEX#>";

		public const int QAdI = 0xe6;

		public const String pAdY = "<#FALSEY#>";

		public const int wAd1 = 0xe7;

		public const String BAdB = "<#FALSEZ#>";

		public const int JAdJ = 0xe8;

		public const String LAdm = "<#FALSEM#>";

		public const int JAdZ = 0xe9;

		public const String yAdj = "<#XYUNITS#>";

		public const int fAd2 = 0xea;

		public const String lAdP = "<#ZUNITS#>";

		public const int aAdL = 0xeb;

		public const String JAd5 = "<#MUNITS#>";

		public const int FAdv = 0xec;

		public const String UAdU = "<#XYCLUSTER_TOL#>";

		public const int bAdO = 0xed;

		public const String HAdz = "<#ZCLUSTER_TOL#>";

		public const int MAid = 0xee;

		public const String JAii = "<#MCLUSTER_TOL#>";

		public const int YAit = 0xef;

		public const String bAiW = "<#SRTEXT#>";

		public const int DAiN = 0xf0;

		public const String tAiA = "<#COORD_DIMENSION#>";

		public const int mAig = 0xf1;

		public const String yAib = "<#SDE.#>ST_GeomFromText(%s,%d)";

		public const int dAiV = 0xf2;

		public const String FAiQ = "<#CAST_GEOMETRY#>";

		public const int fAie = 0xf3;

		public const String CAiX = "<#CAST_GEOMETRY#>(<#GEO#>.<#SHAPE#>) AS <#SHAPE#>";

		public const int dAi3 = 0xf4;

		public const String AAiK = "CREATE INDEX %s ON %s (%s)";

		public const int BAi0 = 0xf5;

		public const String iAi6 = "CREATE UNIQUE INDEX %s ON %s (%s)";

		public const int eAil = 0xf6;

		public const String qAiT = "CREATE INDEX %s ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";

		public const int BAi9 = 0xf7;

		public const String rAiM = "CREATE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";

		public const int BAis = 0xf8;

		public const String qAiH = "CREATE UNIQUE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";

		public const int qAip = 0xf9;

		public const String OAi7 = "CREATE INDEX %s ON %s(<#SHAPE#>) INDEXTYPE IS <#SDE.#>ST_SPATIAL_INDEX PARAMETERS('ST_GRIDS=%.12f,%.12f,%.12f ST_SRID=%d ST_COMMIT_ROWS=10000')";

		public const int GAix = 0xfa;

		public const String VAiy = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";

		public const int mAik = 0xfb;

		public const String TAiq = "CREATE <#UNIQUE#> INDEX <#SDE_#>GEOMETRY_COLUMNS<#_IDX#> ON <#SDE.#><#SDE_#>GEOMETRY_COLUMNS (F_TABLE_CATALOG, F_TABLE_SCHEMA, F_TABLE_NAME, F_GEOMETRY_COLUMN)";

		public const int oAiw = 0xfc;

		public const String vAiE = "CREATE SPATIAL INDEX s%d_idx ON %s( %s )  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";

		public const int RAiu = 0xfd;

		public const String uAiC = "CREATE SPATIAL INDEX s%d_idx ON %s( %s ) ";

		public const int oAih = 0xfe;

		public const int DAiG = 0xfe;

		public const String jAio = "defaults";

		public const String xAiR = "geometry";

		public const String xAin = "geography";

		public const String NAi8 = "MDSYS.SDO_GEOMETRY";

		public const String RAia = "MDSYS.SDO_POINT_TYPE";

		public const String QAiD = "MDSYS.SDO_ELEM_INFO_ARRAY";

		public const String mAiF = "MDSYS.SDO_ORDINATE_ARRAY";

		public const int YAir = 0x00;

		public const int KAiS = 0x01;

		public const int LAi4 = 0x02;

		public const int qAif = 0x03;

		public const int VAic = 0x04;

		public const int nAiI = 0x05;

		public const int KAiY = 0x06;

		public const int BAi1 = 0x07;

		public const int WAiB = 0x08;

		public const int YAiJ = 0x09;

		public const String UAim = "DISJOINT";

		public const String UAiZ = "TOUCH";

		public const String NAij = "OVERLAPBDYDISJOINT";

		public const String iAi2 = "OVERLAPBDYINTERSECT";

		public const String YAiP = "EQUAL";

		public const String nAiL = "CONTAINS";

		public const String aAi5 = "COVERS";

		public const String xAiv = "INSIDE";

		public const String oAiU = "COVEREDBY";

		public const String zAiO = "ON";

		public const String UAiz = "ANYINTERACT";

		public const int dAtd = 0x01;

		public const int FAti = 0x02;

		public const int UAtt = 0x04;

		public const int SAtW = 0x08;

		public const int WAtN = 0x10;

		public const int MAtA = 0x0800;

		public const int aAtg = 0x040000;

		public const int TAtb = 0x010000;

		public const int gAtV = 0x080000;

		public const int rAtQ = 0x800000;

		public const int UAte = 0x01000000;

		public const int BAtX = 0x02000000;

		public const int bAt3 = 0x04000000;

		public const int sAtK = 0x08000000;

		public const int SAt0 = 0x10000000;

		public const int UAt6 = 0x20;

		public const int CAtl = 0x40;

		public const String pAtT = "POINTS";

		public const int LAt9 = 0x07d0;

		public const int mAtM = 0x00;

		public const int xAts = 0x01;

		public const int OAtH = 0x02;

		public const int nAtp = 0x04;

		public const int IAt7 = 0x08;

		public const int oAtx = 0xff;

		public const int mAty = 0x0100;

		public const int kAtk = 0x0101;

		public const int tAtq = 0x0102;

		public const int kAtw = 0x0104;

		public const int NAtE = 0x0108;

		public const int tAtu = 0x03e8;

		public const int wAtC = 0x00;

		public const int NAth = 0x01;

		public const int pAtG = 0x02;

		public const int CAto = 0x03;

		public const int HAtR = 0x04;

		public const int RAtn = 0x05;

		public const int MAt8 = 0x06;

		public const int JAta = 0x07;

		public const int VAtD = 0x08;

		public const int UAtF = 0x09;

		public const int hAtr = 0x0a;

		public const int VAtS = 0x0b;

		public const int eAt4 = 0x01;

		public const int HAtf = 0x02;

		public const int XAtc = 0x03;

		public const int RAtI = 0x04;

		public const int dAtY = 0x05;

		public const int fAt1 = 0x06;

		public const int HAtB = 0x07;

		public const int lAtJ = 0x08;

		public const int FAtm = 0x09;

		public const int qAtZ = 0x0a;

		public const int aAtj = 0x0b;

		public const int hAt2 = 0x0c;

		public const int JAtP = 0x0d;

		public const int kAtL = 0x0e;

		public const int WAt5 = 0x0f;

		public const int jAtv = 0x14;

		public const int VAtU = 0x15;

		public const int yAtO = 0x16;

		public const int YAtz = 0x17;

		public const int HAWd = 0x18;

		public const int sAWi = 0x19;

		public const int pAWt = 0x1a;

		public const int pAWW = 0x1b;

		public const int iAWN = 0x1c;

		public const int QAWA = 0x1d;

		public const int tAWg = 0x1e;

		public const int HAWb = 0x1f;

		public const int RAWV = 0x00;

		public const int sAWQ = 0x01;

		public const int GAWe = 0x02;

		public const int bAWX = 0x03;

		public const int WAW3 = 0x03e8;

		public const int zAWK = 0x08;

		public const int vAW0 = 0x05;

		public const Double CAW6 = 0.005;

		public const Double aAWl = 0.002;

		public const Double tAWT = -100000.0;

		public const Double gAW9 = 100000.0;
	}
}
