/*
 * Holds, as compile-time constants, the SQL text the SDE layer code builds its statements from,
 * plus the numeric codes for geometry types, shape flags, column types and storage kinds those
 * statements read and write. Each template string is paired with an ID_ constant, and the IDs run
 * without gaps from ID_BEGIN to ID_END. Templates carry two kinds of holes: printf-style %s, %d
 * and %.12f slots that take arguments strictly in the order they appear, and <#NAME#> tokens
 * standing where an identifier, type name or keyword varies. Fragments that end in AND or begin
 * with a comma fit into another template's slot, so a template and its fragments must change
 * together. Every member is a const, so nothing here holds state.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using System.ComponentModel;
using System.Data.Common;
using System.Windows;

namespace LorlaRel.RENNORIX
{
	internal class T_SQLSDE
	{
		/// <summary>
		/// The same carriage-return/line-feed pair that separates lines inside the trigger
		/// templates and TABLE_PARAMS, so text joined with CR matches theirs.
		/// </summary>
		public const string CR = "\r\n";
		public const int SDE_RETRY_COUNT = 9;
		public const int SDE_RETRY_INTERVAL = 100;
		public const int SDE_GETSHAPE_FETCHED_LIMIT = 500;
		/// <summary>
		/// Lowest template ID. With ID_END it bounds the contiguous range 0 to 254, where each
		/// integer names exactly one template, so a table indexed by ID needs ID_END + 1 = 255
		/// entries.
		/// </summary>
		public const int ID_BEGIN = 0;


		/// <summary>
		/// Twelve columns in a fixed order. INSERT_GEOMETRY_COLUMNS_TABLE supplies its values by
		/// position without a column list, so reordering or adding a column here breaks that
		/// insert.
		/// </summary>
		public const string CREATE_GEOMETRY_COLUMNS_TABLE = "CREATE TABLE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS ( F_TABLE_CATALOG <#VARCHAR#>(255),F_TABLE_SCHEMA <#VARCHAR#>(255),F_TABLE_NAME <#VARCHAR#>(255),F_GEOMETRY_COLUMN <#VARCHAR#>(255),G_TABLE_CATALOG <#VARCHAR#>(255),G_TABLE_SCHEMA <#VARCHAR#>(255),G_TABLE_NAME <#VARCHAR#>(255),STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#INTEGER#>,COORD_DIMENSION <#INTEGER#>,MAX_PPR <#INTEGER#>,SRID <#INTEGER#> )";
		public const int ID_CREATE_GEOMETRY_COLUMNS_TABLE = 0;


		/// <summary>
		/// Four columns, matched by position in INSERT_SPATIAL_REFERENCE_SYSTEMS_TABLE as
		/// %d,'%s',%d,'%s'. Only SRID is NOT NULL.
		/// </summary>
		public const string CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS = "CREATE TABLE SPATIAL_REFERENCE_SYSTEMS(SRID <#INTEGER#> NOT NULL,AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,SRTEXT <#VARCHAR#>(255))";
		public const int ID_CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS = 1;


		/// <summary>
		/// Both %s slots take the geometry table name: the first names the table and the second
		/// prefixes the key, so F12 gives CREATE TABLE F12 (... CONSTRAINT F12_pk PRIMARY KEY
		/// (FID)). Only the Z and measure bounds may be NULL. Envelope, area and length are
		/// required in every row.
		/// </summary>
		public const string CREATE_TABLE_GEOMETRY_BINARY = "CREATE TABLE %s (<#fid#> <#INTEGER#> NOT NULL,<#numofpts#> <#INTEGER#> NOT NULL,<#entity#> <#BYTE#> NOT NULL,<#eminx#> <#DOUBLE#> NOT NULL,<#eminy#> <#DOUBLE#> NOT NULL,<#emaxx#> <#DOUBLE#> NOT NULL,<#emaxy#> <#DOUBLE#> NOT NULL,<#eminz#> <#DOUBLE#> NULL,<#emaxz#> <#DOUBLE#> NULL,<#min_measure#> <#DOUBLE#> NULL,<#max_measure#> <#DOUBLE#> NULL,<#area#> <#DOUBLE#> NOT NULL,<#len#> <#DOUBLE#> NOT NULL,<#points#> <#BLOB#>,CONSTRAINT %s_pk PRIMARY KEY (FID))";
		public const int ID_CREATE_TABLE_GEOMETRY_BINARY = 2;


		/// <summary>
		/// Slots in order: table name, the SQL type of SHAPE (GEOMETRY_TYPE_NAME or
		/// GEOGRAPHY_TYPE_NAME fit here), then the table name again for the key. The whole shape
		/// lives in this one column, unlike the binary layout, which splits it across a feature
		/// table and a geometry table.
		/// </summary>
		public const string CREATE_TABLE_GEOMETRY_SPATIAL = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE %s NULL,CONSTRAINT %s_pk PRIMARY KEY (OBJECTID))";
		public const int ID_CREATE_TABLE_GEOMETRY_SPATIAL = 3;


		/// <summary>
		/// Oracle counterpart of CREATE_TABLE_GEOMETRY_BINARY, with the same two table-name slots.
		/// Its key is created DISABLE, so Oracle does not enforce FID uniqueness. The trailing
		/// storage clause is shared word for word with the other Oracle templates.
		/// </summary>
		public const string CREATE_TABLE_GEOMETRY_BINARY_ORACLE = "CREATE TABLE %s (<#fid#> <#SMALLINT#> NOT NULL,<#numofpts#> <#SMALLINT#> NOT NULL,<#entity#> <#SMALLINT#> NOT NULL,<#eminx#> FLOAT(64) NOT NULL,<#eminy#> FLOAT(64) NOT NULL,<#emaxx#> FLOAT(64) NOT NULL,<#emaxy#> FLOAT(64) NOT NULL,<#eminz#> FLOAT(64) NULL,<#emaxz#> FLOAT(64) NULL,<#min_measure#> FLOAT(64) NULL,<#max_measure#> FLOAT(64) NULL,<#area#> FLOAT(64) NOT NULL,<#len#> FLOAT(64) NOT NULL,<#points#> <#LONG RAW#>,CONSTRAINT %s_PK PRIMARY KEY (FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
		public const int ID_CREATE_TABLE_GEOMETRY_BINARY_ORACLE = 4;


		/// <summary>
		/// Feature table holding only an id column, with no column linking to a geometry row.
		/// </summary>
		public const string CREATE_TABLE_FEATURES_OLD = "CREATE TABLE %s (<#uid#> <#INTEGER#> NOT NULL)";
		public const int ID_CREATE_TABLE_FEATURES_OLD = 5;


		/// <summary>
		/// SHAPE is an integer. The delete/update triggers join a feature column of this kind to
		/// fid in the geometry table and to sp_fid in the index table.
		/// </summary>
		public const string CREATE_TABLE_FEATURES_NEW = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE <#INTEGER#> NULL)";
		public const int ID_CREATE_TABLE_FEATURES_NEW = 6;


		/// <summary>
		/// The Oracle SHAPE column holds the geometry itself. The ST select templates read it back
		/// through its .numpts and .points attributes.
		/// </summary>
		public const string CREATE_TABLE_FEATURES_ORACLE_ST_GEOMETRY = "CREATE TABLE %s (<#OBJECTID#> <#NUMBER#> NOT NULL,SHAPE <#ST_GEOMETRY#> NULL)";
		public const int ID_CREATE_TABLE_FEATURES_ORACLE_ST_GEOMETRY = 7;


		/// <summary>
		/// Oracle Spatial variant: SHAPE is an MDSYS.SDO_GEOMETRY object, queried through
		/// SDO_FILTER and SDO_RELATE, and the table also has a nullable BLOB column.
		/// </summary>
		public const string CREATE_TABLE_FEATURES_ORACLE_SDO = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE MDSYS.SDO_GEOMETRY NULL,SE_ANNO_CAD_DATA <#BLOB#> NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
		public const int ID_CREATE_TABLE_FEATURES_ORACLE_SDO = 8;


		/// <summary>
		/// Slots: feature table, then a number that names the key A&lt;n&gt;_FK1, then the geometry
		/// table whose FID the SHAPE column references. The key is created DISABLE, so Oracle
		/// records it but does not check it.
		/// </summary>
		public const string CREATE_TABLE_FEATURES_ORACLE = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE <#SMALLINT#> DEFAULT NULL NULL,CONSTRAINT A%d_FK1 FOREIGN KEY (SHAPE) REFERENCES %s(FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
		public const int ID_CREATE_TABLE_FEATURES_ORACLE = 9;


		public const string CREATE_TRIGGER_INSERT_FEATURES = "CREATE TRIGGER %ssp_col_ins_%d\r\non %s for insert\r\nas\r\nif @@rowcount = 0\r\nreturn\r\nif (select count(*) from %s, inserted where %s.%s = inserted.%s) > 1\r\nRAISERROR ('Duplicate key in Shape column.',16,-1)\r\nreturn";
		public const int ID_CREATE_TRIGGER_INSERT_FEATURES = 10;


		public const string CREATE_TRIGGER_DELETE_UPDATE_FEATURES_OLD = "CREATE TRIGGER %ssc_del_casc_%d\r\non %s for delete, update\r\nas\r\nbegin\r\ndeclare @rowcount int\r\nselect @rowcount = @@rowcount\r\nif @rowcount = 0 return\r\nif update(%s)\r\nbegin\r\ndeclare @shape_id int\r\nselect @shape_id = %s from inserted\r\nif (@shape_id IS NULL)\r\nbegin\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend\r\nelse\r\nif ((select count(*) from %s, inserted where %s.fid = @shape_id) <> @rowcount)\r\nbegin\r\nRAISERROR ('Integrity error ...',16,-1)\r\nend\r\nelse\r\nif (select count(*) from %s, inserted \r\nwhere %s.%s = @shape_id) > 1\r\nbegin\r\nRAISERROR ('Cannot update spatial column value.',16,-1)\r\nend\r\nreturn\r\nend\r\nif (select count(*) from inserted) > 0 return\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend";
		public const int ID_CREATE_TRIGGER_DELETE_UPDATE_FEATURES_OLD = 11;


		/// <summary>
		/// Same flow as the OLD trigger except for the non-NULL update branch. It raises and issues
		/// ROLLBACK when any previous SHAPE was non-NULL and differs from the new one. So NULL to 7
		/// passes, 7 to 7 passes, and 7 to 9 is refused.
		/// </summary>
		public const string CREATE_TRIGGER_DELETE_UPDATE_FEATURES_NEW = "CREATE TRIGGER %ssc_del_casc_%d\r\non %s for delete, update\r\nas\r\nbegin\r\ndeclare @rowcount int\r\nselect @rowcount = @@rowcount\r\nif @rowcount = 0 return\r\nif update(%s)\r\nbegin\r\ndeclare @shape_id int\r\nselect @shape_id = %s from inserted\r\nif (@shape_id IS NULL)\r\nbegin\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend\r\nelse\r\nif (select count(*) from deleted where %s is not null and %s != @shape_id) > 0\r\nbegin\r\nRAISERROR ('Cannot update spatial column value.',16,-1)\r\nROLLBACK\r\nend\r\nreturn\r\nend\r\nif (select count(*) from inserted) > 0 return\r\ndelete %s from deleted d, %s f where d.%s=f.fid\r\ndelete %s from deleted d, %s s where d.%s=s.sp_fid\r\nend";
		public const int ID_CREATE_TRIGGER_DELETE_UPDATE_FEATURES_NEW = 12;


		/// <summary>
		/// Row-level Oracle trigger. Slots: name prefix and number (reused by
		/// ALTER_TRIGGER_ORACLE), the watched column, the feature table, then the geometry and
		/// index table pieces. A delete, or an update of SHAPE from a value to NULL, removes the
		/// geometry row with that fid and the index rows with that sp_fid. Changing a non-NULL
		/// SHAPE to another value raises the local exception, rethrown as error -20013. A change to
		/// NULL skips that test because NULL compared with != is unknown, not true.
		/// </summary>
		public const string CREATE_TRIGGER_DELETE_UPDATE_FEATURES_ORACLE = "CREATE OR REPLACE TRIGGER %sSPCOL_DEL_CASCADE_%d\r\nAFTER DELETE OR UPDATE OF %s on %s\r\nFOR EACH ROW\r\n\r\nDECLARE\r\n-- ArcSDE 9.2 --\r\ninv_spatial_col1 EXCEPTION;\r\nBEGIN\r\nIF DELETING THEN\r\nDELETE FROM %s WHERE %s.fid = :old.%s;\r\nDELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\nEND IF;\r\nIF UPDATING AND (:new.%s IS NULL AND :old.%s IS NOT NULL) THEN\r\nDELETE FROM %s WHERE %s.fid = :old.%s;\r\nDELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\nEND IF;\r\n\r\nIF UPDATING AND (:new.%s != :old.%s AND :old.%s IS NOT NULL) THEN\r\nRAISE inv_spatial_col1;\r\nEND IF;\r\n\r\nEXCEPTION\r\nWHEN inv_spatial_col1 THEN\r\nraise_application_error (-20013,'Invalid SDE spatial column UPDATE. Cannot update spatial column value '||TO_CHAR(:new.%s)||' to non-NULL value.');END;";
		public const int ID_CREATE_TRIGGER_DELETE_UPDATE_FEATURES_ORACLE = 13;


		/// <summary>
		/// Grid-index table for the binary layout, with envelopes in integer units. The
		/// seven-column clustered key leads with GX and GY and lets one SP_FID appear in many rows
		/// that differ in GX or GY. That repetition is why the join templates need DISTINCT. The
		/// square brackets are SQL Server identifier quoting.
		/// </summary>
		public const string CREATE_TABLE_INDEX_BINARY_OLD = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#INTEGER#> NOT NULL,<#gy#> <#INTEGER#> NOT NULL,<#eminx#> <#INTEGER#> NOT NULL,<#eminy#> <#INTEGER#> NOT NULL,<#emaxx#> <#INTEGER#> NOT NULL,<#emaxy#> <#INTEGER#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";
		public const int ID_CREATE_TABLE_INDEX_BINARY_OLD = 14;


		/// <summary>
		/// Identical to the OLD index table except that the grid and envelope columns are BIGINT
		/// rather than INTEGER.
		/// </summary>
		public const string CREATE_TABLE_INDEX_BINARY_NEW = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#BIGINT#> NOT NULL,<#gy#> <#BIGINT#> NOT NULL,<#eminx#> <#BIGINT#> NOT NULL,<#eminy#> <#BIGINT#> NOT NULL,<#emaxx#> <#BIGINT#> NOT NULL,<#emaxy#> <#BIGINT#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";
		public const int ID_CREATE_TABLE_INDEX_BINARY_NEW = 15;


		/// <summary>
		/// Oracle index table with the same seven columns but no primary key at all.
		/// </summary>
		public const string CREATE_TABLE_INDEX_ORACLE = "CREATE TABLE %s (<#sp_fid#> <#SMALLINT#> NOT NULL,<#gx#> <#SMALLINT#> NOT NULL,<#gy#> <#SMALLINT#> NOT NULL,<#eminx#> <#SMALLINT#> NOT NULL,<#eminy#> <#SMALLINT#> NOT NULL,<#emaxx#> <#SMALLINT#> NOT NULL,<#emaxy#> <#SMALLINT#> NOT NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
		public const int ID_CREATE_TABLE_INDEX_ORACLE = 16;


		/// <summary>
		/// Slots: schema, then the same number twice, once for table i&lt;n&gt; and once for its
		/// key i&lt;n&gt;_pk. For example, 5 gives schema.i5 and i5_pk.
		/// </summary>
		public const string CREATE_TABLE_INFO_SPATIAL = "CREATE TABLE %s.i%d(id_type <#INTEGER#> NOT NULL,base_id <#INTEGER#> NOT NULL,num_ids <#INTEGER#> NOT NULL,last_id <#INTEGER#> NULL,CONSTRAINT i%d_pk PRIMARY KEY  (id_type, num_ids, base_id))";
		public const int ID_CREATE_TABLE_INFO_SPATIAL = 17;


		/// <summary>
		/// Slots: schema, then one number used twice, for both SDE_GEOMETRY&lt;n&gt; and
		/// geom&lt;n&gt;_idx. VARBINARY(MAX) is SQL Server syntax.
		/// </summary>
		public const string CREATE_TABLE_GEOMETRY_CAD = "CREATE TABLE %s.SDE_GEOMETRY%d(GEOMETRY_ID <#INTEGER#> NOT NULL,CAD VARBINARY(MAX) NULL,CONSTRAINT geom%d_idx PRIMARY KEY (GEOMETRY_ID))";
		public const int ID_CREATE_TABLE_GEOMETRY_CAD = 18;


		public const string DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
		public const int ID_DROP_TABLE = 19;


		public const string DROP_INDEX = "DROP INDEX %s FORCE";
		public const int ID_DROP_INDEX = 20;


		/// <summary>
		/// The first %s is a prefix slot right after WHERE. The *_FILTER fragments end in AND, so
		/// one of them chains onto the owner test: DATABASENAME_FILTER with gis gives WHERE
		/// &lt;#DATABASENAME#&gt;='gis' AND &lt;#OWNER#&gt;=... The owner and name follow as quoted
		/// text.
		/// </summary>
		public const string SELECT_GDB_FEATURE_DATASET_TABLE = "SELECT * FROM <#SDE.#>GDB_FeatureDataset WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
		public const int ID_SELECT_GDB_FEATURE_DATASET_TABLE = 21;


		/// <summary>
		/// Inner join of feature classes to object classes on the object-class ID. A name with an
		/// object-class row but no feature-class row therefore returns nothing here, though
		/// SELECT_GDB_OBJECT_CLASSES_TABLE still finds it.
		/// </summary>
		public const string SELECT_GDB_FEATURE_OBJECT_CLASSES_TABLE = "SELECT * FROM <#SDE.#>GDB_FeatureClasses <#GFC#>, <#SDE.#>GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";
		public const int ID_SELECT_GDB_FEATURE_OBJECT_CLASSES_TABLE = 22;


		public const string SELECT_GDB_OBJECT_CLASSES_TABLE = "SELECT * FROM <#SDE.#>GDB_ObjectClasses WHERE <#NAME#>='%s'";
		public const int ID_SELECT_GDB_OBJECT_CLASSES_TABLE = 23;


		/// <summary>
		/// SQL Server: object_id yields NULL for an unknown name, so a row comes back only when a
		/// user table of that name exists.
		/// </summary>
		public const string SELECT_SYSOBJECTS_TABLE = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";
		public const int ID_SELECT_SYSOBJECTS_TABLE = 24;


		/// <summary>
		/// Inner join on SRID: a geometry-column entry whose SRID has no spatial-reference row is
		/// not returned. The leading %s takes a filter fragment ending in AND, followed by schema
		/// and table name.
		/// </summary>
		public const string SELECT_SDE_GEOMETRY_COLUMNS_TABLE = "SELECT * FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS <#SGC#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'  AND <#SGC#>.SRID=<#SSR#>.SRID";
		public const int ID_SELECT_SDE_GEOMETRY_COLUMNS_TABLE = 25;


		/// <summary>
		/// Same join-on-SRID rule and slot order as the geometry-columns query, applied to the
		/// layers table.
		/// </summary>
		public const string SELECT_SDE_LAYERS_TABLE = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.SRID=<#SSR#>.SRID";
		public const int ID_SELECT_SDE_LAYERS_TABLE = 26;


		public const string SELECT_COLUMN_REGISTRY = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE 1=1";
		public const int ID_SELECT_COLUMN_REGISTRY = 27;


		/// <summary>
		/// Excludes column types 6 and 8, which equal SDE_BLOB_TYPE and SDE_SHAPE_TYPE below. What
		/// remains are the plain attribute columns of one owner's table.
		/// </summary>
		public const string SELECT_COLUMNS_NAME_IN_TABLE_EX = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND NOT SDE_TYPE IN (6,8)";
		public const int ID_SELECT_COLUMNS_NAME_IN_TABLE_EX = 28;


		/// <summary>
		/// The final two slots name a column and an integer to match it against. For example,
		/// &lt;#SDE_TYPE#&gt; with SDE_SHAPE_TYPE picks the shape column.
		/// </summary>
		public const string SELECT_COLUMNS_NAME_IN_TABLE = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND %s=%d";
		public const int ID_SELECT_COLUMNS_NAME_IN_TABLE = 29;


		/// <summary>
		/// Same as SELECT_SDE_LAYERS_TABLE but joins on the layer's secondary SRID, so it returns
		/// the layer's second spatial reference.
		/// </summary>
		public const string SELECT_SDE_LAYERS_TABLE_SRID = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.<#SECONDARY_SRID#>=<#SSR#>.SRID";
		public const int ID_SELECT_SDE_LAYERS_TABLE_SRID = 30;


		/// <summary>
		/// No slots: lists every layer that has a matching spatial-reference row, four columns
		/// each.
		/// </summary>
		public const string SELECT_SDE_LAYERS_TABLE_ALL = "SELECT <#TABLE_NAME#>, <#DATABASE_NAME#>, <#OWNER#>, <#EFLAGS#> FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SL#>.SRID=<#SSR#>.SRID";
		public const int ID_SELECT_SDE_LAYERS_TABLE_ALL = 31;


		/// <summary>
		/// SQL Server functions; returns one row naming the current database and user under the
		/// DATABASE_NAME and OWNER column names.
		/// </summary>
		public const string SELECT_DB_AND_CURRENT_USER_NAME = "SELECT DB_NAME() DATABASE_NAME, CURRENT_USER OWNER";
		public const int ID_SELECT_DB_AND_CURRENT_USER_NAME = 32;


		/// <summary>
		/// MAX over an empty table returns one row holding NULL, not zero rows, so a next FID
		/// derived from this must treat NULL as an empty table.
		/// </summary>
		public const string SELECT_MAX_GEOMETRY_FID = "SELECT <#MAX#>(<#FID#>) <#AS#> <#FID#> FROM %s";
		public const int ID_SELECT_MAX_GEOMETRY_FID = 33;


		/// <summary>
		/// Each of the four extent queries aggregates one bound over the whole table.
		/// SELECT_GEOMETRY_EXTENT reads all four bounds from a spatial index's metadata instead.
		/// </summary>
		public const string SELECT_GEOMETRY_EXTENT_XMIN = "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#XMIN#> FROM %s";
		public const int ID_SELECT_GEOMETRY_EXTENT_XMIN = 34;


		public const string SELECT_GEOMETRY_EXTENT_YMIN = "SELECT <#MIN#>(<#YMIN#>) <#AS#> <#YMIN#> FROM %s";
		public const int ID_SELECT_GEOMETRY_EXTENT_YMIN = 35;


		public const string SELECT_GEOMETRY_EXTENT_XMAX = "SELECT <#MAX#>(<#XMAX#>) <#AS#> <#XMAX#> FROM %s";
		public const int ID_SELECT_GEOMETRY_EXTENT_XMAX = 36;


		public const string SELECT_GEOMETRY_EXTENT_YMAX = "SELECT <#MAX#>(<#YMAX#>) <#AS#> <#YMAX#> FROM %s";
		public const int ID_SELECT_GEOMETRY_EXTENT_YMAX = 37;


		/// <summary>
		/// SQL Server catalog query taking schema, then table name. Tessellation rows exist only
		/// for spatial indexes, so a table without one yields no rows.
		/// </summary>
		public const string SELECT_GEOMETRY_EXTENT = "select si.name,t.bounding_box_xmin AS XMIN,t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX,t.bounding_box_ymax AS YMAX from sys.spatial_index_tessellations t,sys.spatial_indexes si,sys.objects o,sys.schemas s where s.name='%s' and o.name='%s' and t.object_id=o.object_id and si.object_id=o.object_id and s.schema_id=o.schema_id";
		public const int ID_SELECT_GEOMETRY_EXTENT = 38;


		public const string SELECT_SDE_TABLE_REGISTRY_ID = "SELECT <#REGISTRATION_ID#>  FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_SELECT_SDE_TABLE_REGISTRY_ID = 39;


		public const string SELECT_SDE_LAYERS_LAYER_ID = "SELECT <#LAYER_ID#>  FROM <#SDE.#><#SDE_#>LAYERS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_SELECT_SDE_LAYERS_LAYER_ID = 40;


		/// <summary>
		/// Like SELECT_MAX_GEOMETRY_FID, this maximum and the ones that follow come back as a
		/// single NULL row when their table is empty.
		/// </summary>
		public const string SELECT_MAX_SDE_SPATIAL_REFERENCES_SRID = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES";
		public const int ID_SELECT_MAX_SDE_SPATIAL_REFERENCES_SRID = 41;


		public const string SELECT_MAX_SDE_ST_SPATIAL_REFERENCES_SRID = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#>ST_SPATIAL_REFERENCES";
		public const int ID_SELECT_MAX_SDE_ST_SPATIAL_REFERENCES_SRID = 42;


		public const string SELECT_MAX_SDE_LAYERS_LAYER_ID = "SELECT <#MAX#>(<#LAYER_ID#>) <#AS#> <#LAYER_ID#> FROM <#SDE.#><#SDE_#>LAYERS";
		public const int ID_SELECT_MAX_SDE_LAYERS_LAYER_ID = 43;


		public const string SELECT_MAX_SDE_TABLE_REGISTRY_REG_ID = "SELECT <#MAX#>(<#REGISTRATION_ID#>) <#AS#> <#REGISTRATION_ID#> FROM <#SDE.#><#SDE_#>TABLE_REGISTRY";
		public const int ID_SELECT_MAX_SDE_TABLE_REGISTRY_REG_ID = 44;


		public const string SELECT_MAX_GDB_OBJECTCLASSES_ID = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES";
		public const int ID_SELECT_MAX_GDB_OBJECTCLASSES_ID = 45;


		public const string SELECT_MAX_GDB_FEATUREDATASET_ID = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_FEATUREDATASET";
		public const int ID_SELECT_MAX_GDB_FEATUREDATASET_ID = 46;


		/// <summary>
		/// COUNT over an empty table returns 0, unlike the MAX queries, which return NULL.
		/// </summary>
		public const string SELECT_COUNT_GEOMETRY_OBJECTID = "SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
		public const int ID_SELECT_COUNT_GEOMETRY_OBJECTID = 47;


		public const string SELECT_MAX_GEOMETRY_OBJECTID = "SELECT MAX(<#OBJECTID#>) <#AS#> <#OBJECTID#> FROM %s";
		public const int ID_SELECT_MAX_GEOMETRY_OBJECTID = 48;


		/// <summary>
		/// Oracle defines CURRVAL only after NEXTVAL has been drawn in the same session. This query
		/// therefore succeeds only after a statement using NEXTVAL_ST_SPREF_SEQUENCE has run on the
		/// same connection.
		/// </summary>
		public const string SELECT_CURRVAL_ST_SPREF_SEQ = "SELECT <#SDE.#>ST_SPREF_SEQ.CURRVAL FROM DUAL";
		public const int ID_SELECT_CURRVAL_ST_SPREF_SEQ = 49;


		public const string SELECT_TABLE_ALL = "SELECT * FROM %s";
		public const int ID_SELECT_TABLE_ALL = 50;


		/// <summary>
		/// Slots: column list, table, condition.
		/// </summary>
		public const string SELECT_TABLE_WHERE_EX = "SELECT %s FROM %s WHERE %s";
		public const int ID_SELECT_TABLE_WHERE_EX = 51;


		public const string SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s";
		public const int ID_SELECT_TABLE_WHERE = 52;


		/// <summary>
		/// Reads the row of a table that holds its own shape, selected by OBJECTID.
		/// </summary>
		public const string SELECT_JOIN_UID_ST_GEOMETRY = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.<#OBJECTID#>=%d)";
		public const int ID_SELECT_JOIN_UID_ST_GEOMETRY = 53;


		/// <summary>
		/// Slots: feature table, geometry table, FID number, then the feature column linked to FID.
		/// It returns that one geometry joined to every feature row pointing at it.
		/// </summary>
		public const string SELECT_JOIN_UID = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#FID#>=%d) AND (<#GEO#>.<#FID#>=<#FEA#>.%s)";
		public const int ID_SELECT_JOIN_UID = 54;


		/// <summary>
		/// Oracle Spatial window query. %d003 puts a dimension digit in front of 003
		/// (SDESDO_GTYPE_POLYGON), so 2 gives 2003. SDO_ELEM_INFO_ARRAY(1,1003,3) declares an
		/// exterior ring written as a rectangle, so the ordinate slot takes two corners, such as
		/// 0,0,10,5. Slots: two adjacent select slots with no separator, table, shape column,
		/// dimension, SRID text, ordinates, trailing text.
		/// </summary>
		public const string SELECT_JOIN_SDO_GEOMETRY = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";
		public const int ID_SELECT_JOIN_SDO_GEOMETRY = 55;


		/// <summary>
		/// Adds one slot after the window filter for a further predicate, such as a fragment built
		/// from SDO_RELATE, ahead of the trailing text.
		/// </summary>
		public const string SELECT_JOIN_SDO_GEOMETRY_DE9IM = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";
		public const int ID_SELECT_JOIN_SDO_GEOMETRY_DE9IM = 56;


		/// <summary>
		/// ST_EnvIntersects takes the shape and four envelope values as text, and only rows whose
		/// envelope meets that box are returned. The point count and raw points are read from the
		/// ST_GEOMETRY attributes.
		/// </summary>
		public const string SELECT_JOIN_ST_GEOMETRY = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";
		public const int ID_SELECT_JOIN_ST_GEOMETRY = 57;


		/// <summary>
		/// Narrows the envelope hits with ST_Relate against a shape built from well-known text and
		/// an SRID. The last quoted slot is the nine-character DE-9IM pattern; for example,
		/// T******** keeps shapes whose interiors meet.
		/// </summary>
		public const string SELECT_JOIN_ST_GEOMETRY_DE9IM = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";
		public const int ID_SELECT_JOIN_ST_GEOMETRY_DE9IM = 58;


		/// <summary>
		/// Slots: feature table, geometry table, index table, grid condition (FILTER_GRID_EXTENT
		/// fits), window xmin, xmax, ymin, ymax as integers, feature join column, trailing text.
		/// The bound test is rectangle overlap: with window x 100..200, an index row with EMINX 150
		/// and EMAXX 300 passes, since 300&gt;=100 and 150&lt;=200. The DISTINCT subquery reduces a
		/// shape listed in several cells to one SP_FID.
		/// </summary>
		public const string SELECT_JOIN = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";
		public const int ID_SELECT_JOIN = 59;


		/// <summary>
		/// Returns the same columns as SELECT_JOIN but joins the index table directly. DISTINCT
		/// over the whole row removes the repeats from multi-cell shapes, and the rows come ordered
		/// by FID. There is no trailing slot.
		/// </summary>
		public const string SELECT_JOIN_MSSQL = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";
		public const int ID_SELECT_JOIN_MSSQL = 60;


		/// <summary>
		/// The _EX forms add one parenthesized condition. Here it comes before SDO_FILTER, which
		/// shifts every later slot one place.
		/// </summary>
		public const string SELECT_JOIN_SDO_GEOMETRY_EX = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";
		public const int ID_SELECT_JOIN_SDO_GEOMETRY_EX = 61;


		public const string SELECT_JOIN_SDO_GEOMETRY_DE9IM_EX = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";
		public const int ID_SELECT_JOIN_SDO_GEOMETRY_DE9IM_EX = 62;


		/// <summary>
		/// The extra condition comes before ST_EnvIntersects; the remaining slots keep the order of
		/// SELECT_JOIN_ST_GEOMETRY.
		/// </summary>
		public const string SELECT_JOIN_ST_GEOMETRY_EX = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";
		public const int ID_SELECT_JOIN_ST_GEOMETRY_EX = 63;


		/// <summary>
		/// Combines the extra condition, the envelope test and ST_Relate, in that slot order.
		/// </summary>
		public const string SELECT_JOIN_ST_GEOMETRY_DE9IM_EX = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";
		public const int ID_SELECT_JOIN_ST_GEOMETRY_DE9IM_EX = 64;


		/// <summary>
		/// The extra condition goes in the outer WHERE after the four window bounds, not inside the
		/// index subquery.
		/// </summary>
		public const string SELECT_JOIN_EX = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (%s) AND (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";
		public const int ID_SELECT_JOIN_EX = 65;


		/// <summary>
		/// The extra condition comes after the window bounds and before the FID joins. As in
		/// SELECT_JOIN_MSSQL, there is no trailing slot.
		/// </summary>
		public const string SELECT_JOIN_MSEX = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND (%s) AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";
		public const int ID_SELECT_JOIN_MSEX = 66;


		/// <summary>
		/// The NOEXT forms have no spatial window and return every row, narrowed only by what the
		/// trailing slot adds.
		/// </summary>
		public const string SELECT_ORACLE_GEOMETRY_NOEXT = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> %s";
		public const int ID_SELECT_ORACLE_GEOMETRY_NOEXT = 67;


		public const string SELECT_ST_GEOMETRY_NOEXT = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> %s";
		public const int ID_SELECT_ST_GEOMETRY_NOEXT = 68;


		/// <summary>
		/// Selects FID and numofpts but, unlike SELECT_JOIN, not entity, so a reader of this result
		/// finds no entity column.
		/// </summary>
		public const string SELECT_JOIN_NOEXT = "SELECT <#FEA#>.*, <#GEO#>.<#FID#>, <#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.FID=<#FEA#>.%s)  %s";
		public const int ID_SELECT_JOIN_NOEXT = 69;


		/// <summary>
		/// Same as the plain NOEXT forms, with one parenthesized condition added to WHERE.
		/// </summary>
		public const string SELECT_ORACLE_GEOMETRY_NOEXT_EX = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) %s";
		public const int ID_SELECT_ORACLE_GEOMETRY_NOEXT_EX = 70;


		public const string SELECT_ST_GEOMETRY_NOEXT_EX = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE (%s) %s";
		public const int ID_SELECT_ST_GEOMETRY_NOEXT_EX = 71;


		public const string SELECT_JOIN_NOEXT_EX = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND (<#GEO#>.FID=<#FEA#>.%s)  %s";
		public const int ID_SELECT_JOIN_NOEXT_EX = 72;


		/// <summary>
		/// Reads whole rows of a table with its own shape column. The DE9IM forms have a condition
		/// slot before the trailing text; the KATMAI forms have none.
		/// </summary>
		public const string SELECT_JOIN_NOEXT_DE9IM = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
		public const int ID_SELECT_JOIN_NOEXT_DE9IM = 73;


		public const string SELECT_JOIN_NOEXT_KATMAI = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
		public const int ID_SELECT_JOIN_NOEXT_KATMAI = 74;


		public const string SELECT_JOIN_NOEXT_EX_DE9IM = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
		public const int ID_SELECT_JOIN_NOEXT_EX_DE9IM = 75;


		public const string SELECT_JOIN_NOEXT_EX_KATMAI = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
		public const int ID_SELECT_JOIN_NOEXT_EX_KATMAI = 76;


		/// <summary>
		/// Slots: table, text after the alias, condition, shape column, spatial type name before ::
		/// (GEOMETRY_TYPE_NAME or GEOGRAPHY_TYPE_NAME fit), ten coordinates as five x y pairs,
		/// SRID, trailing text. The fifth pair repeats the first to close the ring, so the window
		/// 0,0 to 10,5 reads POLYGON((0 0, 10 0, 10 5, 0 5, 0 0)). Filter relies on the spatial
		/// index, so it may also return shapes that lie near the window without touching it.
		/// </summary>
		public const string SELECT_JOIN_DE9IM = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
		public const int ID_SELECT_JOIN_DE9IM = 77;


		/// <summary>
		/// Same as SELECT_JOIN_DE9IM without the condition slot, so one fewer argument comes before
		/// the shape column.
		/// </summary>
		public const string SELECT_JOIN_KATMAI = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
		public const int ID_SELECT_JOIN_KATMAI = 78;


		/// <summary>
		/// Adds a parenthesized condition ahead of the DE9IM condition; every later slot shifts one
		/// place.
		/// </summary>
		public const string SELECT_JOIN_EX_DE9IM = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
		public const int ID_SELECT_JOIN_EX_DE9IM = 79;


		/// <summary>
		/// Parenthesized condition plus the window filter, with no DE9IM slot.
		/// </summary>
		public const string SELECT_JOIN_EX_KATMAI = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
		public const int ID_SELECT_JOIN_EX_KATMAI = 80;


		/// <summary>
		/// Oracle dbms_lob.getlength gives the byte size of one OBJECTID's shape LOB. With the
		/// substr template below, this lets a large value be read in pieces.
		/// </summary>
		public const string SELECT_LOB_GETLENGTH_ST_GEOMETRY = "SELECT dbms_lob.getlength(<#CAST_GEOMETRY#>(<#SHAPE#>)) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";
		public const int ID_SELECT_LOB_GETLENGTH_ST_GEOMETRY = 81;


		/// <summary>
		/// dbms_lob.substr takes an amount, then a 1-based offset, so the first %d is the piece
		/// length and the second the start. Reading 4500 bytes in SDE_LOB_BUFFER_SIZE pieces uses
		/// offsets 1, 2001 and 4001, and the last piece returns 500 bytes.
		/// </summary>
		public const string SELECT_LOB_SUBSTR_ST_GEOMETRY = "SELECT dbms_lob.substr(<#CAST_GEOMETRY#>(<#SHAPE#>),%d,%d) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";
		public const int ID_SELECT_LOB_SUBSTR_ST_GEOMETRY = 82;


		/// <summary>
		/// Same length-then-pieces pair as for the ST shape LOB, here keyed by FID and reading the
		/// POINTS column.
		/// </summary>
		public const string SELECT_LOB_GETLENGTH = "SELECT dbms_lob.getlength(<#POINTS#>) <#POINTS#> FROM %s WHERE FID=%d";
		public const int ID_SELECT_LOB_GETLENGTH = 83;


		public const string SELECT_LOB_SUBSTR = "SELECT dbms_lob.substr(<#POINTS#>,%d,%d) <#POINTS#> FROM %s WHERE FID=%d";
		public const int ID_SELECT_LOB_SUBSTR = 84;


		/// <summary>
		/// Slots: table, key column, key value. For example, F12, FID, 7 deletes one geometry row.
		/// </summary>
		public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
		public const int ID_DELETE_SHAPE = 85;


		/// <summary>
		/// Has no WHERE clause, so it deletes every row of the table.
		/// </summary>
		public const string DELETE_FROM = "DELETE FROM %s";
		public const int ID_DELETE_FROM = 86;


		public const string DELETE_TABLE_FROM_ST_GEOMETRY_COLUMNS = "DELETE FROM <#SDE.#>ST_GEOMETRY_COLUMNS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_DELETE_TABLE_FROM_ST_GEOMETRY_COLUMNS = 87;


		public const string DELETE_TABLE_FROM_GEOMETRY_COLUMNS = "DELETE FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";
		public const int ID_DELETE_TABLE_FROM_GEOMETRY_COLUMNS = 88;


		public const string DELETE_TABLE_FROM_LAYERS = "DELETE FROM <#SDE.#><#SDE_#>LAYERS WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_DELETE_TABLE_FROM_LAYERS = 89;


		public const string DELETE_TABLE_FROM_TABLE_REGISTRY = "DELETE FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_DELETE_TABLE_FROM_TABLE_REGISTRY = 90;


		/// <summary>
		/// Two prefix slots after WHERE, each taking a fragment ending in AND, such as
		/// COLUMN_NAME_FILTER and DATABASE_NAME_FILTER.
		/// </summary>
		public const string DELETE_FIELD_FROM_COLUMN_REGISTRY = "DELETE FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_DELETE_FIELD_FROM_COLUMN_REGISTRY = 91;


		/// <summary>
		/// This template and DELETE_FEATURE_FROM_GDB_FIELDINFO find the class through
		/// GDB_OBJECTCLASSES, so they must run before DELETE_FEATURE_FROM_GDB_OBJECTCLASSES. Once
		/// that row is gone, their subqueries match nothing and the dependent rows stay.
		/// </summary>
		public const string DELETE_FEATURE_FROM_GDB_FEATURECLASSES = "DELETE FROM <#SDE.#>GDB_FEATURECLASSES WHERE OBJECTCLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";
		public const int ID_DELETE_FEATURE_FROM_GDB_FEATURECLASSES = 92;


		public const string DELETE_FEATURE_FROM_GDB_FIELDINFO = "DELETE FROM <#SDE.#>GDB_FIELDINFO WHERE CLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";
		public const int ID_DELETE_FEATURE_FROM_GDB_FIELDINFO = 93;


		public const string DELETE_FEATURE_FROM_GDB_USERMETADATA = "DELETE FROM <#SDE.#>GDB_USERMETADATA WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
		public const int ID_DELETE_FEATURE_FROM_GDB_USERMETADATA = 94;


		public const string DELETE_FEATURE_FROM_GDB_OBJECTCLASSES = "DELETE FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
		public const int ID_DELETE_FEATURE_FROM_GDB_OBJECTCLASSES = 95;


		/// <summary>
		/// Oracle Spatial metadata; the _EX form narrows by owner through the all-users view.
		/// </summary>
		public const string DELETE_FROM_SDO_GEOM_METADATA = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
		public const int ID_DELETE_FROM_SDO_GEOM_METADATA = 96;


		public const string DELETE_FROM_SDO_GEOM_METADATA_EX = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
		public const int ID_DELETE_FROM_SDO_GEOM_METADATA_EX = 97;


		/// <summary>
		/// The first slot is the new size, followed by the same two AND-ended prefix slots as the
		/// column-registry delete.
		/// </summary>
		public const string UPDATE_FIELD_IN_COLUMN_REGISTRY = "UPDATE <#SDE.#><#SDE_#>COLUMN_REGISTRY SET COLUMN_SIZE=%d WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
		public const int ID_UPDATE_FIELD_IN_COLUMN_REGISTRY = 98;


		/// <summary>
		/// Chooses rows with the same three G_ table tests that FILTER_TABLE spells out.
		/// </summary>
		public const string UPDATE_GEOMETRY_COLUMNS_TABLE = "UPDATE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
		public const int ID_UPDATE_GEOMETRY_COLUMNS_TABLE = 99;


		/// <summary>
		/// EFLAGS takes an integer made from the SDE_* mask bits below. The grid sizes and extent
		/// bounds are %s slots, so they arrive already formatted as text. The filter prefix, owner
		/// and table come last.
		/// </summary>
		public const string UPDATE_LAYERS_TABLE = "UPDATE <#SDE.#><#SDE_#>LAYERS SET EFLAGS=%d, GSIZE1=%s, GSIZE2=%s, GSIZE3=%s, MINX=%s, MINY=%s, MAXX=%s, MAXY=%s, MINZ=%s, MAXZ=%s, MINM=%s, MAXM=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";
		public const int ID_UPDATE_LAYERS_TABLE = 100;


		public const string UPDATE_LAYERS_TABLE_EX = "UPDATE <#SDE.#><#SDE_#>LAYERS SET GSIZE1=%s, GSIZE2=%s, GSIZE3=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";
		public const int ID_UPDATE_LAYERS_TABLE_EX = 101;


		/// <summary>
		/// Offsets and units arrive as text; the row is chosen by the integer SRID in the last
		/// slot.
		/// </summary>
		public const string UPDATE_SDE_SPATIAL_REFERENCES_TABLE = "UPDATE <#SDE.#><#SDE_#>SPATIAL_REFERENCES SET FALSEX=%s, FALSEY=%s, XYUNITS=%s, FALSEZ=%s, ZUNITS=%s, FALSEM=%s, MUNITS=%s WHERE SRID=%d";
		public const int ID_UPDATE_SDE_SPATIAL_REFERENCES_TABLE = 102;


		public const string UPDATE_ST_SPATIAL_REFERENCES_TABLE = "UPDATE <#SDE.#>ST_SPATIAL_REFERENCES SET X_OFFSET=%s,Y_OFFSET=%s,XYUNITS=%s, Z_OFFSET=%s,Z_SCALE=%s, M_OFFSET=%s,M_SCALE=%s WHERE SRID=%d";
		public const int ID_UPDATE_ST_SPATIAL_REFERENCES_TABLE = 103;


		/// <summary>
		/// A SET list of named parameters for UPDATE_DBX's second slot, each column bound to a
		/// parameter of the same token name.
		/// </summary>
		public const string UPDATE_DBX_GEO_BINARY = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=:<#WKB_GEOMETRY#>";
		public const int ID_UPDATE_DBX_GEO_BINARY = 104;


		/// <summary>
		/// Slots: table, SET list, key column, key value. UPDATE_TABLE_EX adds trailing text after
		/// the key test.
		/// </summary>
		public const string UPDATE_TABLE = "UPDATE %s SET %s WHERE %s=%d";
		public const int ID_UPDATE_TABLE = 105;


		public const string UPDATE_TABLE_EX = "UPDATE %s SET %s WHERE %s=%d %s";
		public const int ID_UPDATE_TABLE_EX = 106;


		/// <summary>
		/// Parameterized update: the key is bound as :name rather than written into the text. The
		/// trailing slot fits UPDATE_DBX_ORA, which makes Oracle return the updated POINTS LOB
		/// through a bind parameter.
		/// </summary>
		public const string UPDATE_DBX = "UPDATE %s SET %s WHERE %s=:%s %s";
		public const int ID_UPDATE_DBX = 107;


		/// <summary>
		/// Eleven columns and eleven values; the first ten are unquoted text slots, and only SRTEXT
		/// is quoted.
		/// </summary>
		public const string INSERT_SDE_SPATIAL_REFERENCES_TABLE_OLD = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s')";
		public const int ID_INSERT_SDE_SPATIAL_REFERENCES_TABLE_OLD = 108;


		/// <summary>
		/// Fifteen columns against thirteen unquoted slots, the literal 1 for object_flags and the
		/// quoted SRTEXT. The three cluster tolerances are what set it apart from the OLD form.
		/// </summary>
		public const string INSERT_SDE_SPATIAL_REFERENCES_TABLE_NEW = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#XYcluster_tol#>,<#Zcluster_tol#>,<#Mcluster_tol#>,<#object_flags#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,1,'%s')";
		public const int ID_INSERT_SDE_SPATIAL_REFERENCES_TABLE_NEW = 109;


		/// <summary>
		/// Twenty-four columns: SR_NAME quoted, seventeen unquoted values from SRID to CS_ID, then
		/// CS_NAME and CS_TYPE quoted. ORGANIZATION and ORG_COORDSYS_ID are always NULL, DEFINITION
		/// is quoted, and DESCRIPTION is a fixed literal. The unquoted SRID slot fits
		/// NEXTVAL_ST_SPREF_SEQUENCE, after which SELECT_CURRVAL_ST_SPREF_SEQ reads back the number
		/// used.
		/// </summary>
		public const string INSERT_SDE_ST_SPATIAL_REFERENCES_TABLE_NEW = "INSERT INTO <#SDE.#>ST_spatial_references(SR_NAME,SRID,X_OFFSET,Y_OFFSET,XYUNITS,Z_OFFSET,Z_SCALE,M_OFFSET,M_SCALE,MIN_X,MAX_X,MIN_Y,MAX_Y,MIN_Z,MAX_Z,MIN_M,MAX_M,CS_ID,CS_NAME,CS_TYPE,ORGANIZATION,ORG_COORDSYS_ID,DEFINITION,DESCRIPTION)VALUES('%s',%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s','%s',NULL,NULL,'%s','ArcSDE SpRef')";
		public const int ID_INSERT_SDE_ST_SPATIAL_REFERENCES_TABLE_NEW = 110;


		/// <summary>
		/// No column list, so the values follow the table's column order. The second slot sits
		/// right before a quote with no comma, so whatever fills it must end with its own comma.
		/// </summary>
		public const string INSERT_SDE_TABLE_REGISTRY_TABLE = "INSERT INTO <#SDE.#><#SDE_#>TABLE_REGISTRY VALUES(%s,%s'%s','%s','%s',%s,%d,%d,'%s',%d,%s)";
		public const int ID_INSERT_SDE_TABLE_REGISTRY_TABLE = 111;


		/// <summary>
		/// Nineteen columns matched one to one, with mixed formats. GSIZE1 and the four extent
		/// bounds are %s, while EFLAGS, LAYER_MASK, GSIZE2, GSIZE3, CDATE, MINIMUM_ID, SRID and
		/// BASE_LAYER_ID are %d, so each argument must match its slot in type. The unquoted
		/// LAYER_ID slot fits NEXTVAL_LAYER_ID_SEQUENCE.
		/// </summary>
		public const string INSERT_SDE_LAYERS = "INSERT INTO <#SDE.#><#SDE_#>LAYERS(LAYER_ID,DATABASE_NAME,OWNER,TABLE_NAME,SPATIAL_COLUMN,EFLAGS,LAYER_MASK,GSIZE1,GSIZE2,GSIZE3,MINX,MINY,MAXX,MAXY,CDATE,LAYER_CONFIG,MINIMUM_ID,SRID,BASE_LAYER_ID)VALUES(%s,'%s','%s','%s','%s',%d,%d,%s,%d,%d,%s,%s,%s,%s,%d,'%s',%d,%d,%d)";
		public const int ID_INSERT_SDE_LAYERS = 112;


		/// <summary>
		/// Same trailing-comma rule as the table-registry insert, for the slot right after VALUES(.
		/// </summary>
		public const string INSERT_SDE_COLUMN_REGISTRY_TABLE = "INSERT INTO <#SDE.#><#SDE_#>COLUMN_REGISTRY VALUES(%s'%s','%s','%s',%d,%s,%s,%s,%d,%s)";
		public const int ID_INSERT_SDE_COLUMN_REGISTRY_TABLE = 113;


		/// <summary>
		/// DatabaseName is unquoted, so its slot must carry its own quotes or the word NULL.
		/// </summary>
		public const string INSERT_GDB_FEATUREDATASET_TABLE = "INSERT INTO <#SDE.#>GDB_FeatureDataset(ID,DatabaseName,Owner,Name,SRID)VALUES(%d,%s,'%s','%s',%d)";
		public const int ID_INSERT_GDB_FEATUREDATASET_TABLE = 114;


		/// <summary>
		/// DatasetID is an unquoted text slot as well, while CLSID is quoted.
		/// </summary>
		public const string INSERT_GDB_OBJECTCLASSES_TABLE = "INSERT INTO <#SDE.#>GDB_ObjectClasses(ID,DatabaseName,Owner,Name,CLSID,DatasetID)VALUES(%d,%s,'%s','%s','%s',%s)";
		public const int ID_INSERT_GDB_OBJECTCLASSES_TABLE = 115;


		public const string INSERT_GDB_FEATURECLASSES_TABLE = "INSERT INTO <#SDE.#>GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)VALUES(%d,%d,%d,'%s')";
		public const int ID_INSERT_GDB_FEATURECLASSES_TABLE = 116;


		/// <summary>
		/// INSERT ... SELECT: the class ID comes from the GDB_ObjectClasses rows matching owner and
		/// name. If none match, nothing is inserted; if several match, one field row goes in for
		/// each.
		/// </summary>
		public const string INSERT_GDB_FIELDINFO = "INSERT INTO <#SDE.#>GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)SELECT <#ID#>,'%s','%s','%s',%d,%d,%d FROM <#SDE.#>GDB_ObjectClasses WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
		public const int ID_INSERT_GDB_FIELDINFO = 117;


		/// <summary>
		/// Twelve values in the column order of CREATE_GEOMETRY_COLUMNS_TABLE. The two catalog
		/// slots and MAX_PPR are unquoted text, and STORAGE_TYPE, GEOMETRY_TYPE, COORD_DIMENSION
		/// and SRID are integers.
		/// </summary>
		public const string INSERT_GEOMETRY_COLUMNS_TABLE = "INSERT INTO <#SDE.#><#SDE_#>GEOMETRY_COLUMNS VALUES(%s,'%s','%s','%s',%s,'%s','%s',%d,%d,%d,%s,%d)";
		public const int ID_INSERT_GEOMETRY_COLUMNS_TABLE = 118;


		public const string INSERT_SPATIAL_REFERENCE_SYSTEMS_TABLE = "INSERT INTO SPATIAL_REFERENCE_SYSTEMS VALUES(%d,'%s',%d,'%s')";
		public const int ID_INSERT_SPATIAL_REFERENCE_SYSTEMS_TABLE = 119;


		/// <summary>
		/// Each SDO_DIM_ELEMENT takes a name, lower bound, upper bound and tolerance. The slot
		/// after the Y element takes SDO_DIM_ELEMENT_Z to add Z; that fragment begins with its own
		/// comma, for example ,MDSYS.SDO_DIM_ELEMENT('Z',-100000.0,100000.0,0.002). The SRID slot
		/// is unquoted.
		/// </summary>
		public const string INSERT_SDO_GEOM_METADATA = "INSERT INTO USER_SDO_GEOM_METADATA(TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA = 120;


		/// <summary>
		/// Same as the user metadata insert, with an OWNER value first.
		/// </summary>
		public const string INSERT_SDO_GEOM_METADATA_EX = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";
		public const int ID_INSERT_SDO_GEOM_METADATA_EX = 121;


		public const string SDO_DIM_ELEMENT_Z = ",MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)";
		public const int ID_SDO_DIM_ELEMENT_Z = 122;


		/// <summary>
		/// Column list for the first parenthesized slot of INSERT_TABLE or INSERT_DBX, with the
		/// marker list below going in the second. Entries are positional, so a column moved in one
		/// list must move in the other.
		/// </summary>
		public const string INSERT_DBX_GEO_VALUE_BINARY = "<#FID#>,<#NUMOFPTS#>,<#ENTITY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>,<#EMINZ#>,<#EMAXZ#>,<#MIN_MEASURE#>,<#MAX_MEASURE#>,<#AREA#>,<#LEN#>,<#POINTS#>";
		public const int ID_INSERT_DBX_GEO_VALUE_BINARY = 123;


		public const string INSERT_DBX_GEO_PARAM_BINARY = ":<#FID#>,:<#NUMOFPTS#>,:<#ENTITY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>,:<#EMINZ#>,:<#EMAXZ#>,:<#MIN_MEASURE#>,:<#MAX_MEASURE#>,:<#AREA#>,:<#LEN#>";
		public const int ID_INSERT_DBX_GEO_PARAM_BINARY = 124;


		/// <summary>
		/// Fits the trailing slot of UPDATE_DBX or INSERT_DBX; RETURNING_INTO_ORA is the general
		/// form.
		/// </summary>
		public const string UPDATE_DBX_ORA = "returning <#POINTS#> into :<#POINTS#>";
		public const int ID_UPDATE_DBX_ORA = 125;


		/// <summary>
		/// Seven columns and seven markers, in the order of the index tables' columns.
		/// </summary>
		public const string INSERT_DBX_IDX_VALUE = "<#SP_FID#>,<#GX#>,<#GY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>";
		public const int ID_INSERT_DBX_IDX_VALUE = 126;


		public const string INSERT_DBX_IDX_PARAM = ":<#SP_FID#>,:<#GX#>,:<#GY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>";
		public const int ID_INSERT_DBX_IDX_PARAM = 127;


		/// <summary>
		/// Sixteen columns, matched one to one by the sixteen markers of
		/// INSERT_DBX_SPATIAL_REFERENCES_PARAM_NEW.
		/// </summary>
		public const string INSERT_DBX_SPATIAL_REFERENCES_VALUE_NEW = "SRID,<#Description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#xycluster_tol#>,<#zcluster_tol#>,<#mcluster_tol#>,<#object_flags#>,<#SRTEXT#>";
		public const int ID_INSERT_DBX_SPATIAL_REFERENCES_VALUE_NEW = 128;


		public const string INSERT_DBX_SPATIAL_REFERENCES_PARAM_NEW = ":SRID,:<#Description#>,:<#AUTH_NAME#>,:<#AUTH_SRID#>,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#xycluster_tol#>,:<#zcluster_tol#>,:<#mcluster_tol#>,:<#object_flags#>,:<#SRTEXT#>";
		public const int ID_INSERT_DBX_SPATIAL_REFERENCES_PARAM_NEW = 129;


		/// <summary>
		/// The OLD pair has ten columns and ten markers, with no authority or tolerance columns.
		/// </summary>
		public const string INSERT_DBX_SPATIAL_REFERENCES_VALUE_OLD = "SRID,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#object_flags#>,<#SRTEXT#>";
		public const int ID_INSERT_DBX_SPATIAL_REFERENCES_VALUE_OLD = 130;


		public const string INSERT_DBX_SPATIAL_REFERENCES_PARAM_OLD = ":SRID,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#object_flags#>,:<#SRTEXT#>";
		public const int ID_INSERT_DBX_SPATIAL_REFERENCES_PARAM_OLD = 131;


		/// <summary>
		/// Nineteen layer columns paired with nineteen markers. srid is written plainly in both
		/// lists, while the rest are tokens.
		/// </summary>
		public const string INSERT_DBX_MASTER_VALUE = "<#layer_id#>,<#database_name#>,<#table_name#>,<#owner#>,<#spatial_column#>,<#eflags#>,<#layer_mask#>,<#gsize1#>,<#gsize2#>,<#gsize3#>,<#minx#>,<#miny#>,<#maxx#>,<#maxy#>,<#cdate#>,<#layer_config#>,<#minimum_id#>,srid,<#base_layer_id#>";
		public const int ID_INSERT_DBX_MASTER_VALUE = 132;


		public const string INSERT_DBX_MASTER_PARAM = ":<#layer_id#>,:<#database_name#>,:<#table_name#>,:<#owner#>,:<#spatial_column#>,:<#eflags#>,:<#layer_mask#>,:<#gsize1#>,:<#gsize2#>,:<#gsize3#>,:<#minx#>,:<#miny#>,:<#maxx#>,:<#maxy#>,:<#cdate#>,:<#layer_config#>,:<#minimum_id#>,:srid,:<#base_layer_id#>";
		public const int ID_INSERT_DBX_MASTER_PARAM = 133;


		/// <summary>
		/// Two name=value lines separated by CR, each value left empty.
		/// </summary>
		public const string TABLE_PARAMS = "<#OBJECTID#>=\r\n<#SHAPE#>=\r\n";
		public const int ID_TABLE_PARAMS = 134;


		public const string INSERT_TABLE = "INSERT INTO %s (%s) VALUES (%s)";
		public const int ID_INSERT_TABLE = 135;


		/// <summary>
		/// Same as INSERT_TABLE with a trailing slot, which can take a RETURNING clause.
		/// </summary>
		public const string INSERT_DBX = "INSERT INTO %s (%s) VALUES (%s) %s";
		public const int ID_INSERT_DBX = 136;


		/// <summary>
		/// Oracle RETURNING: the first slot is the column, the second the bind target, as in
		/// returning &lt;#POINTS#&gt; into :&lt;#POINTS#&gt;.
		/// </summary>
		public const string RETURNING_INTO_ORA = "returning %s into %s";
		public const int ID_RETURNING_INTO_ORA = 137;


		/// <summary>
		/// SQL Server statistics refresh; ANALYZE_TABLE_COMPUTE_STATISTICS is the Oracle form.
		/// </summary>
		public const string UPDATE_TABLE_STATISTICS = "UPDATE STATISTICS %s";
		public const int ID_UPDATE_TABLE_STATISTICS = 138;


		public const string ANALYZE_TABLE_COMPUTE_STATISTICS = "ANALYZE TABLE %s COMPUTE STATISTICS";
		public const int ID_ANALYZE_TABLE_COMPUTE_STATISTICS = 139;


		/// <summary>
		/// The column name is enclosed by the quote tokens, so quoting characters can differ per
		/// database.
		/// </summary>
		public const string ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
		public const int ID_ALTER_DROP_COLUMN = 140;


		/// <summary>
		/// The second slot takes a constraint name, such as the &lt;table&gt;_PK key of
		/// CREATE_TABLE_GEOMETRY_BINARY_ORACLE.
		/// </summary>
		public const string ALTER_DROP_PRIMARY_KEY_ORACLE = "ALTER TABLE %s DROP CONSTRAINT %s";
		public const int ID_ALTER_DROP_PRIMARY_KEY_ORACLE = 141;


		/// <summary>
		/// Builds its name from the same prefix and number as
		/// CREATE_TRIGGER_DELETE_UPDATE_FEATURES_ORACLE, so it reaches that trigger only when given
		/// the same two values.
		/// </summary>
		public const string ALTER_TRIGGER_ORACLE = "ALTER TRIGGER %sSPCOL_DEL_CASCADE_%d COMPILE";
		public const int ID_ALTER_TRIGGER_ORACLE = 142;


		/// <summary>
		/// Slots: table, column, length. For example, T, NAME, 40 gives ALTER TABLE T ADD NAME
		/// &lt;#VARCHAR#&gt;(40).
		/// </summary>
		public const string ALTER_ADD_STRING = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
		public const int ID_ALTER_ADD_STRING = 143;


		public const string ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
		public const int ID_ALTER_ALTER_STRING = 144;


		public const string ALTER_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";
		public const int ID_ALTER_ADD_DATE = 145;


		public const string ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD %s <#LOGICAL#>";
		public const int ID_ALTER_ADD_BOOLEAN = 146;


		public const string ALTER_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";
		public const int ID_ALTER_ADD_INTEGER = 147;


		/// <summary>
		/// Precision and scale arrive as text, in that order.
		/// </summary>
		public const string ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#NUMERIC#>(%s,%s)";
		public const int ID_ALTER_ADD_FLOAT = 148;


		public const string POSTRESTRUCTURE = "<#POSTRESTRUCTURE#>";
		public const int ID_POSTRESTRUCTURE = 149;


		/// <summary>
		/// For example, &lt;#OBJECTID#&gt; and 42 give &lt;#OBJECTID#&gt;=42.
		/// </summary>
		public const string FILTER_UID = "%s=%d";
		public const int ID_FILTER_UID = 150;


		/// <summary>
		/// Inclusive range on one column named twice: FID,10,FID,20 keeps the 11 ids from 10
		/// through 20.
		/// </summary>
		public const string FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";
		public const int ID_FILTER_UID_WEAK = 151;


		public const string FILTER_TABLE = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
		public const int ID_FILTER_TABLE = 152;


		/// <summary>
		/// The leading slot comes before the parenthesis, followed by minimum and maximum GX, then
		/// minimum and maximum GY. The result fits the grid-condition slot of the SELECT_JOIN
		/// templates.
		/// </summary>
		public const string FILTER_GRID_EXTENT = "%s(<#GX#>>=%d AND <#GX#><=%d AND <#GY#>>=%d AND <#GY#><=%d)";
		public const int ID_FILTER_GRID_EXTENT = 153;


		/// <summary>
		/// The five SDO_GEOMETRY arguments are type, SRID, point, element info and ordinates. MASK
		/// takes SDESDO_RELATE_* names, which Oracle accepts joined with +.
		/// </summary>
		public const string SDO_RELATE = "SDO_RELATE(%s, MDSYS.SDO_GEOMETRY(%D, %S, %S,%S,%S),'MASK=%s QUERYTYPE=WINDOW') = 'TRUE'";
		public const int ID_SDO_RELATE = 154;


		public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
		public const int ID_MAX_NAMELENGTH = 155;


		/// <summary>
		/// Whole table names with their prefix tokens, for use in %s table slots.
		/// </summary>
		public const string TABLE_MASTER = "<#SDE.#><#SDE_#>LAYERS";
		public const int ID_TABLE_MASTER = 156;


		public const string TABLE_GEOMETRY_COLUMNS = "<#SDE.#><#SDE_#>GEOMETRY_COLUMNS";
		public const int ID_TABLE_GEOMETRY_COLUMNS = 157;


		public const string TABLE_ST_COORDINATE_SYSTEMS = "<#SDE.#>ST_COORDINATE_SYSTEMS";
		public const int ID_TABLE_ST_COORDINATE_SYSTEMS = 158;


		public const string TABLE_SDE_SPATIAL_REFERENCES = "<#SDE.#><#SDE_#>SPATIAL_REFERENCES";
		public const int ID_TABLE_SDE_SPATIAL_REFERENCES = 159;


		public const string TABLE_GDB_OBJECTCLASSES = "<#SDE.#>GDB_OBJECTCLASSES";
		public const int ID_TABLE_GDB_OBJECTCLASSES = 160;


		/// <summary>
		/// Single-token column names, each with its own ID, for assembling column lists and
		/// conditions piece by piece.
		/// </summary>
		public const string GX = "<#GX#>";
		public const int ID_GX = 161;


		public const string GY = "<#GY#>";
		public const int ID_GY = 162;


		public const string EMINX = "<#EMINX#>";
		public const int ID_EMINX = 163;


		public const string EMAXX = "<#EMAXX#>";
		public const int ID_EMAXX = 164;


		public const string EMINY = "<#EMINY#>";
		public const int ID_EMINY = 165;


		public const string EMAXY = "<#EMAXY#>";
		public const int ID_EMAXY = 166;


		public const string EMINZ = "<#EMINZ#>";
		public const int ID_EMINZ = 167;


		public const string EMAXZ = "<#EMAXZ#>";
		public const int ID_EMAXZ = 168;


		public const string MIN_MEASURE = "<#MIN_MEASURE#>";
		public const int ID_MIN_MEASURE = 169;


		public const string MAX_MEASURE = "<#MAX_MEASURE#>";
		public const int ID_MAX_MEASURE = 170;


		public const string REGISTRATION_ID = "<#REGISTRATION_ID#>";
		public const int ID_REGISTRATION_ID = 171;


		public const string LAYER_ID = "<#LAYER_ID#>";
		public const int ID_LAYER_ID = 172;


		public const string DATABASE_NAME = "<#DATABASE_NAME#>";
		public const int ID_DATABASE_NAME = 173;


		public const string TABLE_NAME = "<#TABLE_NAME#>";
		public const int ID_TABLE_NAME = 174;


		public const string NAME = "<#NAME#>";
		public const int ID_NAME = 175;


		public const string OWNER = "<#OWNER#>";
		public const int ID_OWNER = 176;


		public const string SPATIAL_COLUMN = "<#SPATIAL_COLUMN#>";
		public const int ID_SPATIAL_COLUMN = 177;


		public const string LAYER_MASK = "<#LAYER_MASK#>";
		public const int ID_LAYER_MASK = 178;


		public const string MINX = "<#MINX#>";
		public const int ID_MINX = 179;


		public const string MAXX = "<#MAXX#>";
		public const int ID_MAXX = 180;


		public const string MINY = "<#MINY#>";
		public const int ID_MINY = 181;


		public const string MAXY = "<#MAXY#>";
		public const int ID_MAXY = 182;


		public const string MINZ = "<#MINZ#>";
		public const int ID_MINZ = 183;


		public const string MAXZ = "<#MAXZ#>";
		public const int ID_MAXZ = 184;


		public const string MINM = "<#MINM#>";
		public const int ID_MINM = 185;


		public const string MAXM = "<#MAXM#>";
		public const int ID_MAXM = 186;


		public const string CDATE = "<#CDATE#>";
		public const int ID_CDATE = 187;


		public const string LAYER_CONFIG = "<#LAYER_CONFIG#>";
		public const int ID_LAYER_CONFIG = 188;


		public const string MINIMUM_ID = "<#MINIMUM_ID#>";
		public const int ID_MINIMUM_ID = 189;


		public const string BASE_LAYER_ID = "<#BASE_LAYER_ID#>";
		public const int ID_BASE_LAYER_ID = 190;


		/// <summary>
		/// Oracle sequence expressions. They fit only unquoted value slots, since quoting would
		/// turn them into text.
		/// </summary>
		public const string NEXTVAL_ST_SPREF_SEQUENCE = "ST_SPREF_SEQ.NEXTVAL";
		public const int ID_NEXTVAL_ST_SPREF_SEQUENCE = 191;


		public const string NEXTVAL_TABLE_ID_SEQUENCE = "TABLE_ID_GENERATOR.NEXTVAL";
		public const int ID_NEXTVAL_TABLE_ID_SEQUENCE = 192;


		public const string NEXTVAL_LAYER_ID_SEQUENCE = "LAYER_ID_GENERATOR.NEXTVAL";
		public const int ID_NEXTVAL_LAYER_ID_SEQUENCE = 193;


		public const string F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>";
		public const int ID_F_GEOMETRY_COLUMN = 194;


		/// <summary>
		/// Each fragment ends in AND and fills a prefix slot that a WHERE clause leaves just before
		/// its owner or table test.
		/// </summary>
		public const string COLUMN_NAME_FILTER = "<#COLUMN_NAME#>='%s' AND";
		public const int ID_COLUMN_NAME_FILTER = 195;


		public const string DATABASE_NAME_FILTER = "<#DATABASE_NAME#>='%s' AND";
		public const int ID_DATABASE_NAME_FILTER = 196;


		public const string DATABASENAME_FILTER = "<#DATABASENAME#>='%s' AND";
		public const int ID_DATABASENAME_FILTER = 197;


		public const string F_TABLE_CATALOG_FILTER = "<#F_TABLE_CATALOG#>='%s' AND";
		public const int ID_F_TABLE_CATALOG_FILTER = 198;


		public const string G_TABLE_NAME = "<#G_TABLE_NAME#>";
		public const int ID_G_TABLE_NAME = 199;


		public const string F_TABLE_NAME = "<#F_TABLE_NAME#>";
		public const int ID_F_TABLE_NAME = 200;


		public const string COLUMN_NAME = "<#COLUMN_NAME#>";
		public const int ID_COLUMN_NAME = 201;


		public const string SDE_TYPE = "<#SDE_TYPE#>";
		public const int ID_SDE_TYPE = 202;


		public const string OBJECT_FLAGS = "<#OBJECT_FLAGS#>";
		public const int ID_OBJECT_FLAGS = 203;


		public const string STORAGE_TYPE = "<#STORAGE_TYPE#>";
		public const int ID_STORAGE_TYPE = 204;


		public const string MAX_PPR = "<#MAX_PPR#>";
		public const int ID_MAX_PPR = 205;


		public const string AUTH_SRID = "<#AUTH_SRID#>";
		public const int ID_AUTH_SRID = 206;


		public const string AUTH_NAME = "<#AUTH_NAME#>";
		public const int ID_AUTH_NAME = 207;


		/// <summary>
		/// Plain column names, without tokens.
		/// </summary>
		public const string STYPE = "TYPE";
		public const int ID_TYPE = 208;


		public const string DEFINITION = "DEFINITION";
		public const int ID_DEFINITION = 209;


		public const string SRID = "SRID";
		public const int ID_SRID = 210;


		public const string OBJECTID = "<#OBJECTID#>";
		public const int ID_OBJECTID = 211;


		public const string DATASETID = "<#DATASETID#>";
		public const int ID_DATASETID = 212;


		public const string SHAPE = "<#SHAPE#>";
		public const int ID_SHAPE = 213;


		public const string SE_ANNO_CAD_DATA = "<#SE_ANNO_CAD_DATA#>";
		public const int ID_SE_ANNO_CAD_DATA = 214;


		public const string CLSID = "<#CLSID#>";
		public const int ID_CLSID = 215;


		public const string ID = "<#ID#>";
		public const int ID_ID = 216;


		public const string UID = "<#UID#>";
		public const int ID_UID = 217;


		public const string SP_FID = "<#SP_FID#>";
		public const int ID_SP_FID = 218;


		public const string FID = "<#FID#>";
		public const int ID_FID = 219;


		public const string POINTS = "<#POINTS#>";
		public const int ID_POINTS = 220;


		public const string NUMOFPTS = "<#NUMOFPTS#>";
		public const int ID_NUMOFPTS = 221;


		public const string ENTITY = "<#ENTITY#>";
		public const int ID_ENTITY = 222;


		public const string AREA = "<#AREA#>";
		public const int ID_AREA = 223;


		public const string LEN = "<#LEN#>";
		public const int ID_LEN = 224;


		public const string GEO = "<#GEO#>";
		public const int ID_GEO = 225;


		public const string EFLAGS = "<#EFLAGS#>";
		public const int ID_EFLAGS = 226;


		public const string GSIZE1 = "<#GSIZE1#>";
		public const int ID_GSIZE1 = 227;


		public const string GSIZE2 = "<#GSIZE2#>";
		public const int ID_GSIZE2 = 228;


		public const string GSIZE3 = "<#GSIZE3#>";
		public const int ID_GSIZE3 = 229;


		public const string FALSEX = "<#FALSEX#>";
		public const int ID_FALSEX = 230;


		public const string FALSEY = "<#FALSEY#>";
		public const int ID_FALSEY = 231;


		public const string FALSEZ = "<#FALSEZ#>";
		public const int ID_FALSEZ = 232;


		public const string FALSEM = "<#FALSEM#>";
		public const int ID_FALSEM = 233;


		public const string XYUNITS = "<#XYUNITS#>";
		public const int ID_XYUNITS = 234;


		public const string ZUNITS = "<#ZUNITS#>";
		public const int ID_ZUNITS = 235;


		public const string MUNITS = "<#MUNITS#>";
		public const int ID_MUNITS = 236;


		public const string XYCLUSTER_TOL = "<#XYCLUSTER_TOL#>";
		public const int ID_XYCLUSTER_TOL = 237;


		public const string ZCLUSTER_TOL = "<#ZCLUSTER_TOL#>";
		public const int ID_ZCLUSTER_TOL = 238;


		public const string MCLUSTER_TOL = "<#MCLUSTER_TOL#>";
		public const int ID_MCLUSTER_TOL = 239;


		public const string SRTEXT = "<#SRTEXT#>";
		public const int ID_SRTEXT = 240;


		public const string COORD_DIMENSION = "<#COORD_DIMENSION#>";
		public const int ID_COORD_DIMENSION = 241;


		/// <summary>
		/// Builds a shape from its text slot and integer SRID. The text slot is unquoted, so its
		/// argument must carry its own quotes.
		/// </summary>
		public const string CAST_ST_GEOMETRY = "<#SDE.#>ST_GeomFromText(%s,%d)";
		public const int ID_CAST_ST_GEOMETRY = 242;


		public const string CAST_GEOMETRY = "<#CAST_GEOMETRY#>";
		public const int ID_CAST_GEOMETRY = 243;


		/// <summary>
		/// A select-list item that casts the shape column and keeps the SHAPE name.
		/// </summary>
		public const string CAST_GEOMETRY_EX = "<#CAST_GEOMETRY#>(<#GEO#>.<#SHAPE#>) AS <#SHAPE#>";
		public const int ID_CAST_GEOMETRY_EX = 244;


		public const string CREATE_INDEX = "CREATE INDEX %s ON %s (%s)";
		public const int ID_CREATE_INDEX = 245;


		public const string CREATE_INDEX_UNIQUE = "CREATE UNIQUE INDEX %s ON %s (%s)";
		public const int ID_CREATE_INDEX_UNIQUE = 246;


		/// <summary>
		/// Oracle Spatial index on one column; CREATE_INDEX_ST_SPATIAL is the ST_GEOMETRY form.
		/// </summary>
		public const string CREATE_SPATIAL_INDEX = "CREATE INDEX %s ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";
		public const int ID_CREATE_SPATIAL_INDEX = 247;


		public const string CREATE_INDEX_ORACLE = "CREATE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";
		public const int ID_CREATE_INDEX_ORACLE = 248;


		public const string CREATE_INDEX_UNIQUE_ORACLE = "CREATE UNIQUE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";
		public const int ID_CREATE_INDEX_UNIQUE_ORACLE = 249;


		/// <summary>
		/// The three %.12f slots print grid sizes with twelve decimals, so DEFAULT_GRID_SIZE 1000
		/// becomes 1000.000000000000. ST_SRID takes an integer.
		/// </summary>
		public const string CREATE_INDEX_ST_SPATIAL = "CREATE INDEX %s ON %s(<#SHAPE#>) INDEXTYPE IS <#SDE.#>ST_SPATIAL_INDEX PARAMETERS('ST_GRIDS=%.12f,%.12f,%.12f ST_SRID=%d ST_COMMIT_ROWS=10000')";
		public const int ID_CREATE_INDEX_ST_SPATIAL = 250;


		public const string CREATEINDEX_UID = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";
		public const int ID_CREATEINDEX_UID = 251;


		/// <summary>
		/// Indexes the four F_ columns of GEOMETRY_COLUMNS, the same four that the geometry-column
		/// lookups filter on.
		/// </summary>
		public const string CREATEINDEX_GEOMETRY_COLUMNS = "CREATE <#UNIQUE#> INDEX <#SDE_#>GEOMETRY_COLUMNS<#_IDX#> ON <#SDE.#><#SDE_#>GEOMETRY_COLUMNS (F_TABLE_CATALOG, F_TABLE_SCHEMA, F_TABLE_NAME, F_GEOMETRY_COLUMN)";
		public const int ID_CREATEINDEX_GEOMETRY_COLUMNS = 252;


		/// <summary>
		/// SQL Server spatial index named s&lt;n&gt;_idx. A geometry index takes BOUNDING_BOX as
		/// xmin, ymin, xmax, ymax; the geography form below takes no box.
		/// </summary>
		public const string CREATEINDEX_GEOMETRY_KATMAI = "CREATE SPATIAL INDEX s%d_idx ON %s( %s )  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";
		public const int ID_CREATEINDEX_GEOMETRY_KATMAI = 253;


		public const string CREATEINDEX_GEOGRAPHY_KATMAI = "CREATE SPATIAL INDEX s%d_idx ON %s( %s ) ";
		public const int ID_CREATEINDEX_GEOGRAPHY_KATMAI = 254;

		/// <summary>
		/// Equals the last template ID. A new template would take 255, with this constant raised to
		/// match.
		/// </summary>
		public const int ID_END = 254;

		/// <summary>
		/// Type names that fit the SQL type slot of CREATE_TABLE_GEOMETRY_SPATIAL and the type slot
		/// before :: in the KATMAI selects.
		/// </summary>
		public const string DEFAULTS_TYPE_NAME = "defaults";
		public const string GEOMETRY_TYPE_NAME = "geometry";
		public const string GEOGRAPHY_TYPE_NAME = "geography";

		public const string SDESDO_GEOMETRY_DEFINITION = "MDSYS.SDO_GEOMETRY";
		public const string SDESDO_POINT_TYPE_DEFINITION = "MDSYS.SDO_POINT_TYPE";
		public const string SDESDO_ELEM_INFO_DEFINITION = "MDSYS.SDO_ELEM_INFO_ARRAY";
		public const string SDESDO_ORDINATE_DEFINITION = "MDSYS.SDO_ORDINATE_ARRAY";
		/// <summary>
		/// The final digit of an Oracle SDO_GTYPE; the dimension goes in front, as in the %d003
		/// slots, so a 3D line is 3002.
		/// </summary>
		public const int SDESDO_GTYPE_UNKNOWN		=0;
		public const int SDESDO_GTYPE_POINT			=1;
		public const int SDESDO_GTYPE_LINESTRING	=2;
		public const int SDESDO_GTYPE_POLYGON		=3;
		public const int SDESDO_GTYPE_COLLECTION	=4;
		public const int SDESDO_GTYPE_MULTIPOINT	=5;
		public const int SDESDO_GTYPE_MULTILINESTRING=6;
		public const int SDESDO_GTYPE_MULTIPOLYGON	=7;
		public const int SDESDO_GTYPE_SOLID			=8;
		public const int SDESDO_GTYPE_MULTISOLID	=9;

		/// <summary>
		/// Oracle SDO_RELATE mask names for the MASK slot of SDO_RELATE.
		/// </summary>
		public const string SDESDO_RELATE_DISJOINT			= "DISJOINT";
		public const string SDESDO_RELATE_TOUCH				= "TOUCH";
		public const string SDESDO_RELATE_OVERLAPBDYDISJOINT= "OVERLAPBDYDISJOINT";
		public const string SDESDO_RELATE_OVERLAPBDYINTERSECT="OVERLAPBDYINTERSECT";
		public const string SDESDO_RELATE_EQUAL				= "EQUAL";
		public const string SDESDO_RELATE_CONTAINS			= "CONTAINS";
		public const string SDESDO_RELATE_COVERS			= "COVERS";
		public const string SDESDO_RELATE_INSIDE			= "INSIDE";
		public const string SDESDO_RELATE_COVEREDBY			= "COVEREDBY";
		public const string SDESDO_RELATE_ON				= "ON";
		public const string SDESDO_RELATE_ANYINTERACT		= "ANYINTERACT";

		/// <summary>
		/// Each value here and in the storage and layer flags below is a distinct bit, so they
		/// combine with |. An area shape in several parts with Z is 16 | 0x40000 | 0x10000 =
		/// 327696, and any single flag is tested with &amp;.
		/// </summary>
		public const int SDE_NIL_TYPE_MASK			= 1;
		public const int SDE_POINT_TYPE_MASK		= 2;
		public const int SDE_LINE_TYPE_MASK			= 4;
		public const int SDE_SIMPLE_LINE_TYPE_MASK	= 8;
		public const int SDE_AREA_TYPE_MASK			= 16;
		public const int SDE_UNVERIFIED_SHAPE_MASK	= 2048;
		public const int SDE_MULTIPART_TYPE_MASK	= 0x40000;
		public const int SDE_DIM_Z					= 0x10000;
		public const int SDE_DIM_M					= 0x80000;
		public const int SDE_STORAGE_NORMALIZED_TYPE= 0x800000;		/* 	-- Normalized DB */
		public const int SDE_STORAGE_SDEBINARY_TYPE	= 0x1000000;	/* 	-- Binary, DB native format */
		public const int SDE_STORAGE_WKB_TYPE		= 0x2000000;	/* 	-- WKB */
		public const int SDE_STORAGE_SQL_TYPE		= 0x4000000;	/* 	-- SQL Geometry Type */
		public const int SDE_STORAGE_SPATIAL_TYPE	= 0x8000000;	/* 	-- Spatial Geometry Type */
		public const int SDE_STORAGE_LOB_TYPE		= 0x10000000;	/* 	-- LOB Binary  */
		public const int SDE_LAYER_AUTO_REGISTER		= 32;	/*	-- automatically add rows to table_register */
		public const int SDE_LAYER_HAS_USER_DEFINED_EXTENT	= 64;	/* -- layer has defined its own Grid Extents */

		/// <summary>
		/// Matches the &lt;#points#&gt; column that holds the shape bytes in the binary geometry
		/// tables.
		/// </summary>
		public const string SDE_GEOMETRY_FIELD_NAME="POINTS";

		/* blob buffer size */
		public const int SDE_LOB_BUFFER_SIZE = 2000;

		
		/// <summary>
		/// Shape classes are single bits in the low byte: SG_SHAPE_CLASS_MASK extracts them, and
		/// SG_SHAPE_MULTI_PART_MASK marks a shape with several parts.
		/// </summary>
		public const int SG_NIL_SHAPE = 0;
		public const int SG_POINT_SHAPE = 1;
		public const int SG_LINE_SHAPE = 2;
		public const int SG_SIMPLE_LINE_SHAPE = 4;
		public const int SG_AREA_SHAPE = 8;
		public const int SG_SHAPE_CLASS_MASK = 255;

		public const int SG_SHAPE_MULTI_PART_MASK = 256;
		/// <summary>
		/// For example, SG_MULTI_AREA_SHAPE is 8 | 256 = 264, and 264 &amp; 255 gives 8, the area
		/// class.
		/// </summary>
		public const int SG_MULTI_POINT_SHAPE = SG_POINT_SHAPE | SG_SHAPE_MULTI_PART_MASK;
		public const int SG_MULTI_LINE_SHAPE = SG_LINE_SHAPE | SG_SHAPE_MULTI_PART_MASK;
		public const int SG_MULTI_SIMPLE_LINE_SHAPE = SG_SIMPLE_LINE_SHAPE | SG_SHAPE_MULTI_PART_MASK;
		public const int SG_MULTI_AREA_SHAPE = SG_AREA_SHAPE | SG_SHAPE_MULTI_PART_MASK;
		/// <summary>
		/// Test this value by equality. 1000 &amp; 255 is 232, which matches no class, and 1000
		/// also has the 256 bit set, so masking would report a multi-part shape.
		/// </summary>
		public const int SG_ILLEGAL_SHAPE = 1000;

		public const int SE_OGIS_GEOMETRY=0;
		public const int SE_OGIS_POINT=1;
		public const int SE_OGIS_CURVE=2;
		public const int SE_OGIS_LINESTRING=3;
		public const int SE_OGIS_SURFACE=4;
		public const int SE_OGIS_POLYGON=5;
		public const int SE_OGIS_COLLECTION=6;
		public const int SE_OGIS_MULTIPOINT=7;
		public const int SE_OGIS_MULTICURVE=8;
		public const int SE_OGIS_MULTILINESTRING=9;
		public const int SE_OGIS_MULTISURFACE=10;
		public const int SE_OGIS_MULTIPOLYGON=11;

		/// <summary>
		/// Column type codes run from 1 to 15, and geometry types from 20 to 31; no code from 16 to
		/// 19 is assigned here.
		/// </summary>
		public const int SDE_INT16_TYPE = 1;
		public const int SDE_INT32_TYPE = 2;
		public const int SDE_FLOAT32_TYPE = 3;
		public const int SDE_FLOAT64_TYPE = 4;
		public const int SDE_STRING_TYPE = 5;
		public const int SDE_BLOB_TYPE = 6;
		public const int SDE_DATE_TYPE = 7;
		public const int SDE_SHAPE_TYPE = 8;
		public const int SDE_RASTER_TYPE = 9;
		public const int SDE_XML_TYPE = 10;
		public const int SDE_INT64_TYPE = 11;
		public const int SDE_UUID_TYPE = 12;
		public const int SDE_CLOB_TYPE = 13;
		public const int SDE_NSTRING_TYPE = 14;
		public const int SDE_NCLOB_TYPE = 15;
		public const int SDE_POINT_TYPE = 20;
		public const int SDE_CURVE_TYPE = 21;
		public const int SDE_LINESTRING_TYPE = 22;
		public const int SDE_SURFACE_TYPE = 23;
		public const int SDE_POLYGON_TYPE = 24;
		public const int SDE_GEOMETRYCOLLECTION_TYPE = 25;
		public const int SDE_MULTISURFACE_TYPE = 26;
		public const int SDE_MULTICURVE_TYPE = 27;
		public const int SDE_MULTIPOINT_TYPE = 28;
		public const int SDE_MULTILINESTRING_TYPE = 29;
		public const int SDE_MULTIPOLYGON_TYPE = 30;
		public const int SDE_GEOMETRY_TYPE = 31;

		/// <summary>
		/// Bit 0 marks Z and bit 1 marks M, so SG_3DM = 3 = SG_3D | SG_2DM.
		/// </summary>
		public const int SG_2D = 0;
		public const int SG_3D = 1;
		public const int SG_2DM = 2;
		public const int SG_3DM = 3;

		public const int DEFAULT_GRID_SIZE = 1000;

		public const int OFFSET_SCB_INFO = 8;	// first byte in SCB struct
		public const int OFFSET_SCB_POINTS_SIZE = 5;	// second byte int
		

		/// <summary>
		/// Default values for SDO_DIM_ELEMENT: a tolerance for 2D and one for 3D, plus a lower and
		/// upper Z bound that fit the slots of SDO_DIM_ELEMENT_Z.
		/// </summary>
		public const double SDESDO_DIMINFO_DEF_2D_TOLERANCE = 0.005;
		public const double SDESDO_DIMINFO_DEF_3D_TOLERANCE = 0.002;
		public const double SDESDO_DIMINFO_DEF_ZMIN = -100000.0;
		public const double SDESDO_DIMINFO_DEF_ZMAX = 100000.0;
	}
}
