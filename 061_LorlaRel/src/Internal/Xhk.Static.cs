using System;

namespace Internal {
	/// <summary>
	/// SQL templates and keywords for PostGIS layers.
	/// </summary>
	internal class PostgisSql {
		#region strings
			 /// <summary>
			 /// Being a const, this value is copied into every assembly that reads it at build
			 /// time, so changing it takes effect only after those assemblies are rebuilt.
			 /// </summary>
			 public const int StringsConstA = 9 ;

			 /// <summary>
			 /// Being a const, this value is copied into every assembly that reads it at build
			 /// time, so a new value reaches callers only once they are rebuilt. Its value is the
			 /// same as ItemIdCount, but nothing shown ties the two together, so changing one
			 /// leaves the other as it is.
			 /// </summary>
			 public const int StringsConstB = 100 ;

			 /// <summary>
			 /// Being a const, this value is copied into every assembly that reads it at build
			 /// time, so a new value reaches callers only once they are rebuilt.
			 /// </summary>
			 public const int StringsConstC = 500 ;

			/// <summary>
			/// Creates the geometry columns table.
			/// </summary>
			 public const int IdCreateGeometryColumns = 0 ;

			/// <summary>
			/// Creates the geometry columns table.
			/// </summary>
			 public const string CreateGeometryColumns = "CREATE TABLE public.geometry_columns (f_table_catalog <#VARCHAR#>(256) NOT NULL,f_table_schema <#VARCHAR#>(256) NOT NULL,f_table_name <#VARCHAR#>(256) NOT NULL,f_geometry_column <#VARCHAR#>(256) NOT NULL,coord_dimension <#INTEGER#> NOT NULL,srid <#INTEGER#> NOT NULL,type <#VARCHAR#>(30) NOT NULL,CONSTRAINT geometry_columns_pk PRIMARY KEY(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))" ;

			/// <summary>
			/// Creates the spatial reference table.
			/// </summary>
			 public const int IdCreateSpatialRefSys = 100 ;

			/// <summary>
			/// Creates the spatial reference table.
			/// </summary>
			 public const string CreateSpatialRefSys = "CREATE TABLE public.spatial_ref_sys(srid <#INTEGER#> NOT NULL,auth_name <#VARCHAR#>(256),auth_srid <#INTEGER#>,SRTEXT <#VARCHAR#>(2048),proj4text <#VARCHAR#>(2048),CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))" ;
			#endregion strings

		#region SQLs
			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdCreateTableSerial = 1 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string CreateTableSerial = "CREATE TABLE %s ( %s <#SERIAL#>,CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))" ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdCreateTableSequence = 2 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string CreateTableSequence = "CREATE TABLE %s ( %s bigint NOT NULL DEFAULT nextval(%s::regclass),CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))" ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdSelectSequence = 3 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string SelectSequence = "SELECT '\"'||ns.nspname||'\".\"'||c.relname||'\"' seq  FROM pg_class c,pg_namespace ns WHERE c.relkind = 'S' and c.relnamespace = ns.oid and lower(c.relname)=lower('%s') and lower(ns.nspname)=lower('%s') " ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdAddGeometryColumnWithCatalog = 4 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string AddGeometryColumnWithCatalog = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s','%s',%d,%s)" ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdAddGeometryColumn = 5 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string AddGeometryColumn = "SELECT AddGeometryColumn('%s','%s','%s','%s','%s',%d)" ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const int IdDropGeometryColumnWithCatalog = 6 ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const string DropGeometryColumnWithCatalog = "SELECT DropGeometryColumn('%s','%s','%s','%s')" ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const int IdDropGeometryColumn = 7 ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const string DropGeometryColumn = "SELECT DropGeometryColumn('%s','%s','%s')" ;

			/// <summary>
			/// Table create index.
			/// </summary>
			 public  const int IdCreateIndexGistOps = 8 ;

			/// <summary>
			/// Table create index.
			/// </summary>
			 public  const string CreateIndexGistOps = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )" ;

			/// <summary>
			/// Table create index.
			/// </summary>
			 public  const int IdCreateIndex = 9 ;

			/// <summary>
			/// Table create index.
			/// </summary>
			 public  const string CreateIndex = "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )" ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const int IdDropTable = 10 ;

			/// <summary>
			/// Table drop.
			/// </summary>
			 public  const string DropTable = "DROP TABLE <#IF_EXISTS#> %s" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdPostgisVersion = 11 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string PostgisVersion = "SELECT postgis_lib_version()" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdCurrentSchema = 12 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string CurrentSchema = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdKeyColumns = 13 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string KeyColumns = "select u.column_name, c.data_type from information_schema.key_column_usage u,information_schema.columns c where u.table_catalog='%s' and u.table_schema='%s' and u.table_name='%s' and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema and u.column_name=c.column_name and u.table_name=c.table_name" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdViewTables = 14 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string ViewTables = "select table_name, table_schema from information_schema.view_table_usage WHERE table_catalog='%s' AND view_schema='%s' AND view_name='%s'" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdGeometryColumnNames = 15 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string GeometryColumnNames = "SELECT column_name FROM information_schema.columns WHERE table_catalog='%s' AND table_schema='%s' AND table_name='%s'AND (udt_name='geometry' OR udt_name='geography')" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdTableSequence = 16 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string TableSequence = "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid AND src.relnamespace = pg_namespace.oid AND seq.relkind='S' AND pg_attribute.attrelid=src.oid AND pg_namespace.nspname='%s' AND src.relname='%s'" ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const int IdNextValue = 17 ;

			/// <summary>
			/// Schema info.
			/// </summary>
			 public  const string NextValue = "SELECT nextval('%s')" ;

			/// <summary>
			/// Info from geometry columns.
			/// </summary>
			 public  const int IdGeometryColumnsInfo = 18 ;

			/// <summary>
			/// Info from geometry columns.
			/// </summary>
			 public  const string GeometryColumnsInfo = "SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#>  ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s' %s" ;

			/// <summary>
			/// Get spatial reference info.
			/// </summary>
			 public  const int IdSpatialRefInfo = 19 ;

			/// <summary>
			/// Get spatial reference info.
			/// </summary>
			 public  const string SpatialRefInfo = "SELECT <#SRS#>.<#SRTEXT#> FROM <#SPATIAL_REF_SYS#> <#SRS#>  WHERE <#SRS#>.<#SRID#>=%d " ;

			/// <summary>
			/// Info from geometry columns without SRID.
			/// </summary>
			 public  const int IdGeometryColumnsInfoNoSrid = 20 ;

			/// <summary>
			/// Info from geometry columns without SRID.
			/// </summary>
			 public  const string GeometryColumnsInfoNoSrid = "SELECT <#GC#>.*, -1  <#AS#> <#SRID#>, ''  <#AS#> <#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s'  AND ( <#GC#>.<#SRID#>=-1 ) %s" ;

			/// <summary>
			/// List of layers from geometry columns.
			/// </summary>
			 public  const int IdListLayers = 21 ;

			/// <summary>
			/// List of layers from geometry columns.
			/// </summary>
			 public  const string ListLayers = "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> FROM <#GEOMETRY_COLUMNS#> <#GC#> " ;

			/// <summary>
			/// Get max value.
			/// </summary>
			 public  const int IdMaxValue = 22 ;

			/// <summary>
			/// Get max value.
			/// </summary>
			 public  const string MaxValue = "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s" ;

			/// <summary>
			/// Get count.
			/// </summary>
			 public  const int IdCountValue = 23 ;

			/// <summary>
			/// Get count.
			/// </summary>
			 public  const string CountValue = "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s" ;

			/// <summary>
			/// Get extent.
			/// </summary>
			 public  const int IdExtent = 24 ;

			/// <summary>
			/// Get extent.
			/// </summary>
			 public  const string Extent = "SELECT <#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, <#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, <#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, <#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#>  FROM %s" ;

			/// <summary>
			/// Fast extent query.
			/// </summary>
			 public  const int IdEstimatedExtent = 25 ;

			/// <summary>
			/// Fast extent query.
			/// </summary>
			 public  const string EstimatedExtent = "SELECT CAST(<#ST_#>EstimatedExtent('%s','%s','%s') AS TEXT) <#AS#> EXT" ;

			/// <summary>
			/// Fast extent query.
			/// </summary>
			 public  const int IdEstimatedExtentLegacy = 26 ;

			/// <summary>
			/// Fast extent query.
			/// </summary>
			 public  const string EstimatedExtentLegacy = "SELECT CAST(<#ST_#>Estimated_Extent('%s','%s','%s') AS TEXT) <#AS#> EXT" ;

			/// <summary>
			/// Read shape.
			/// </summary>
			 public  const int IdReadShape = 27 ;

			/// <summary>
			/// Read shape.
			/// </summary>
			 public  const string ReadShape = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s " ;

			/// <summary>
			/// Read shape with condition.
			/// </summary>
			 public  const int IdReadShapeWhere = 28 ;

			/// <summary>
			/// Read shape with condition.
			/// </summary>
			 public  const string ReadShapeWhere = "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE %s" ;

			/// <summary>
			/// Select with condition.
			/// </summary>
			 public  const int IdSelectWhere = 29 ;

			/// <summary>
			/// Select with condition.
			/// </summary>
			 public  const string SelectWhere = "SELECT %s FROM %s WHERE %s" ;

			/// <summary>
			/// Select a row by numeric key.
			/// </summary>
			 public  const int IdSelectByNumber = 30 ;

			/// <summary>
			/// Select a row by numeric key.
			/// </summary>
			 public  const string SelectByNumber = "SELECT * FROM %s WHERE (%s=%d)" ;

			/// <summary>
			/// Select a row by key.
			/// </summary>
			 public  const int IdSelectByKey = 31 ;

			/// <summary>
			/// Select a row by key.
			/// </summary>
			 public  const string SelectByKey = "SELECT * FROM %s WHERE (%s=%s)" ;

			/// <summary>
			/// Attribute column names.
			/// </summary>
			 public  const int IdColumnNames = 32 ;

			/// <summary>
			/// Attribute column names.
			/// </summary>
			 public  const string ColumnNames = "SELECT a.attname column_name FROM pg_attribute a JOIN pg_class t on a.attrelid = t.oid JOIN pg_namespace s on t.relnamespace = s.oid  WHERE a.attnum > 0 AND NOT a.attisdropped AND s.nspname ='%s'  AND t.relname ='%s' %s ORDER BY a.attnum" ;

			/// <summary>
			/// Attributes info.
			/// </summary>
			 public  const int IdColumnsInfo = 33 ;

			/// <summary>
			/// Attributes info.
			/// </summary>
			 public  const string ColumnsInfo = "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'" ;

			/// <summary>
			/// Read shape in extent.
			/// </summary>
			 public  const int IdReadShapesInExtent = 34 ;

			/// <summary>
			/// Read shape in extent.
			/// </summary>
			 public  const string ReadShapesInExtent = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s" ;

			/// <summary>
			/// Read shape in extent.
			/// </summary>
			 public  const int IdReadShapesInExtentRelate = 35 ;

			/// <summary>
			/// Read shape in extent.
			/// </summary>
			 public  const string ReadShapesInExtentRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;

			/// <summary>
			/// Read shape in extent with condition.
			/// </summary>
			 public  const int IdReadShapesInExtentWhere = 36 ;

			/// <summary>
			/// Read shape in extent with condition.
			/// </summary>
			 public  const string ReadShapesInExtentWhere = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s" ;

			/// <summary>
			/// Read shape in extent with condition.
			/// </summary>
			 public  const int IdReadShapesInExtentWhereRelate = 37 ;

			/// <summary>
			/// Read shape in extent with condition.
			/// </summary>
			 public  const string ReadShapesInExtentWhereRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const int IdReadShapesAll = 38 ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const string ReadShapesAll = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s" ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const int IdReadShapesRelate = 39 ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const string ReadShapesRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const int IdReadShapesWhere = 40 ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const string ReadShapesWhere = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) %s" ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const int IdReadShapesWhereRelate = 41 ;

			/// <summary>
			/// Read shapes without extent.
			/// </summary>
			 public  const string ReadShapesWhereRelate = "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s" ;

			/// <summary>
			/// Read next object.
			/// </summary>
			 public  const int IdLimitOffset = 42 ;

			/// <summary>
			/// Read next object.
			/// </summary>
			 public  const string LimitOffset = "LIMIT %d OFFSET %d" ;

			/// <summary>
			/// Read next object, declare cursor.
			/// </summary>
			 public  const int IdDeclareCursor = 43 ;

			/// <summary>
			/// Read next object, declare cursor.
			/// </summary>
			 public  const string DeclareCursor = "DECLARE %s BINARY CURSOR WITH HOLD FOR" ;

			/// <summary>
			/// Read next object, begin transaction.
			/// </summary>
			 public  const int IdBeginReadOnly = 44 ;

			/// <summary>
			/// Read next object, begin transaction.
			/// </summary>
			 public  const string BeginReadOnly = "BEGIN READ ONLY" ;

			/// <summary>
			/// Delete shape.
			/// </summary>
			 public  const int IdDeleteShape = 45 ;

			/// <summary>
			/// Delete shape.
			/// </summary>
			 public  const string DeleteShape = "DELETE FROM %s WHERE %s=%d" ;

			/// <summary>
			/// Delete layer.
			/// </summary>
			 public  const int IdDeleteLayer = 46 ;

			/// <summary>
			/// Delete layer.
			/// </summary>
			 public  const string DeleteLayer = "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'" ;

			/// <summary>
			/// Change type.
			/// </summary>
			 public  const int IdUpdateType = 47 ;

			/// <summary>
			/// Change type.
			/// </summary>
			 public  const string UpdateType = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>='%s' WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'" ;

			/// <summary>
			/// Update geometry statistics.
			/// </summary>
			 public  const int IdUpdateGeometryStats = 48 ;

			/// <summary>
			/// Update geometry statistics.
			/// </summary>
			 public  const string UpdateGeometryStats = "SELECT UPDATE_GEOMETRY_STATS('%s', '%s')" ;

			/// <summary>
			/// Vacuum.
			/// </summary>
			 public  const int IdVacuum = 49 ;

			/// <summary>
			/// Vacuum.
			/// </summary>
			 public  const string Vacuum = "VACUUM ANALYZE %s %s" ;

			/// <summary>
			/// Write method first part.
			/// </summary>
			 public  const int IdWkbAssign = 50 ;

			/// <summary>
			/// Write method first part.
			/// </summary>
			 public  const string WkbAssign = "<#WKB#>=:<#WKB#>" ;

			/// <summary>
			/// Write updating shape or attr.
			/// </summary>
			 public  const int IdUpdateByValue = 51 ;

			/// <summary>
			/// Write updating shape or attr.
			/// </summary>
			 public  const string UpdateByValue = "UPDATE %s SET %s WHERE %s=%s" ;

			/// <summary>
			/// Write updating shape or attr.
			/// </summary>
			 public  const int IdUpdateByParam = 52 ;

			/// <summary>
			/// Write updating shape or attr.
			/// </summary>
			 public  const string UpdateByParam = "UPDATE %s SET %s WHERE %s=:%s" ;

			/// <summary>
			/// Write updating attr with condition.
			/// </summary>
			 public  const int IdUpdateWhere = 53 ;

			/// <summary>
			/// Write updating attr with condition.
			/// </summary>
			 public  const string UpdateWhere = "UPDATE %s SET %s WHERE %s" ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const int IdInsertGeometryColumns = 54 ;

			/// <summary>
			/// Table create.
			/// </summary>
			 public  const string InsertGeometryColumns = "INSERT INTO GEOMETRY_COLUMNS VALUES('%s','%s','%s','%s',%d,%d,'%s')" ;

			/// <summary>
			/// Write method first part.
			/// </summary>
			 public  const int IdInsertFields = 55 ;

			/// <summary>
			/// Write method first part.
			/// </summary>
			 public  const string InsertFields = "<#GID#>,<#WKB#>" ;

			/// <summary>
			/// Write method second part.
			/// </summary>
			 public  const int IdInsertValues = 56 ;

			/// <summary>
			/// Write method second part.
			/// </summary>
			 public  const string InsertValues = ":<#GID#>,GeomFromWKB(:<#WKB#>,:<#SRID#>)" ;

			/// <summary>
			/// Write insert shape or attr.
			/// </summary>
			 public  const int IdInsert = 57 ;

			/// <summary>
			/// Write insert shape or attr.
			/// </summary>
			 public  const string Insert = "INSERT INTO %s ( %s ) VALUES ( %s )" ;

			/// <summary>
			/// Remove column.
			/// </summary>
			 public  const int IdDropColumn = 58 ;

			/// <summary>
			/// Remove column.
			/// </summary>
			 public  const string DropColumn = "ALTER TABLE %s <#DROP COLUMN#> %s" ;

			/// <summary>
			/// Append varchar field.
			/// </summary>
			 public  const int IdAddVarcharColumn = 59 ;

			/// <summary>
			/// Append varchar field.
			/// </summary>
			 public  const string AddVarcharColumn = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)" ;

			/// <summary>
			/// Modify varchar field.
			/// </summary>
			 public  const int IdAlterVarcharColumn = 60 ;

			/// <summary>
			/// Modify varchar field.
			/// </summary>
			 public  const string AlterVarcharColumn = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)" ;

			/// <summary>
			/// Append date field.
			/// </summary>
			 public  const int IdAddDateColumn = 61 ;

			/// <summary>
			/// Append date field.
			/// </summary>
			 public  const string AddDateColumn = "ALTER TABLE %s ADD %s <#DATE#>" ;

			/// <summary>
			/// Append logical field.
			/// </summary>
			 public  const int IdAddLogicalColumn = 62 ;

			/// <summary>
			/// Append logical field.
			/// </summary>
			 public  const string AddLogicalColumn = "ALTER TABLE %s ADD %s <#LOGICAL#>" ;

			/// <summary>
			/// Append boolen/integer field.
			/// </summary>
			 public  const int IdAddIntegerColumn = 63 ;

			/// <summary>
			/// Append boolen/integer field.
			/// </summary>
			 public  const string AddIntegerColumn = "ALTER TABLE %s ADD %s <#INTEGER#>" ;

			/// <summary>
			/// Append boolen/integer field.
			/// </summary>
			 public  const int IdAddBigintColumn = 64 ;

			/// <summary>
			/// Append boolen/integer field.
			/// </summary>
			 public  const string AddBigintColumn = "ALTER TABLE %s ADD %s <#BIGINT#>" ;

			/// <summary>
			/// Append number/Float field.
			/// </summary>
			 public  const int IdAddDoubleColumn = 65 ;

			/// <summary>
			/// Append number/Float field.
			/// </summary>
			 public  const string AddDoubleColumn = "ALTER TABLE %s ADD %s <#DOUBLE#>" ;

			/// <summary>
			/// Append number/Float field.
			/// </summary>
			 public  const int IdAddNumericColumn = 66 ;

			/// <summary>
			/// Append number/Float field.
			/// </summary>
			 public  const string AddNumericColumn = "ALTER TABLE %s ADD %s NUMERIC(10,2)" ;

			/// <summary>
			/// Table alter for reset sequence.
			/// </summary>
			 public  const int IdRestartSequence = 67 ;

			/// <summary>
			/// Table alter for reset sequence.
			/// </summary>
			 public  const string RestartSequence = "ALTER SEQUENCE %s RESTART WITH %d" ;

			/// <summary>
			/// Select for reset sequence.
			/// </summary>
			 public  const int IdSequenceLastValue = 68 ;

			/// <summary>
			/// Select for reset sequence.
			/// </summary>
			 public  const string SequenceLastValue = "SELECT last_value as seq from %s" ;

			/// <summary>
			/// Standard SQL is during connection.
			/// </summary>
			 public  const int IdPostRestructure = 69 ;

			/// <summary>
			/// Standard SQL is during connection.
			/// </summary>
			 public  const string PostRestructure = "<#POSTRESTRUCTURE#>" ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const int IdEqualsCondition = 70 ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const string EqualsCondition = "%s=%d" ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const int IdRangeCondition = 71 ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const string RangeCondition = "(%s>=%d) and (%s<=%d)" ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const int IdGeometryColumnCondition = 72 ;

			/// <summary>
			/// Insert restrict old val.
			/// </summary>
			 public  const string GeometryColumnCondition = "AND GC.F_GEOMETRY_COLUMN=%s" ;

			/// <summary>
			/// Format attributes.
			/// </summary>
			 public  const int IdSkipGeometryTypes = 73 ;

			/// <summary>
			/// Format attributes.
			/// </summary>
			 public  const string SkipGeometryTypes = "AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geometry%' AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geography%'" ;

			/// <summary>
			/// Format attributes.
			/// </summary>
			 public  const int IdSkipColumn = 74 ;

			/// <summary>
			/// Format attributes.
			/// </summary>
			 public  const string SkipColumn = "AND (a.attname<>%s)" ;

			/// <summary>
			/// Prefix for standard SQL.
			/// </summary>
			 public  const int IdMaxNameLength = 75 ;

			/// <summary>
			/// Prefix for standard SQL.
			/// </summary>
			 public  const string MaxNameLength = "<#MAX_NAMELENGTH#>" ;
		#endregion SQLs

		#region SQLFields
			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdGeometryColumnsTable = 76 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string GeometryColumnsTable = "GEOMETRY_COLUMNS" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdXMin = 77 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string XMin = "<#XMIN#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdXMax = 78 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string XMax = "<#XMAX#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdYMin = 79 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string YMin = "<#YMIN#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdYMax = 80 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string YMax = "<#YMAX#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdColumnName = 81 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string ColumnName = "<#COLUMN_NAME#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdDataType = 82 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string DataType = "<#DATA_TYPE#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdTypeField = 83 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string TypeField = "<#TYPE#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdGeometryColumnsMacro = 84 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string GeometryColumnsMacro = "<#GEOMETRY_COLUMNS#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdSpatialRefSys = 85 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string SpatialRefSys = "<#SPATIAL_REF_SYS#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdGeometryColumnField = 86 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string GeometryColumnField = "<#F_GEOMETRY_COLUMN#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdTableName = 87 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string TableName = "<#F_TABLE_NAME#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdTableSchema = 88 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string TableSchema = "<#F_TABLE_SCHEMA#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdTableCatalog = 89 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string TableCatalog = "<#F_TABLE_CATALOG#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdStorageType = 90 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string StorageType = "<#STORAGE_TYPE#>" ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const int IdGid = 91 ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const string Gid = "<#gid#>" ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const int IdGeometry = 92 ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const string Geometry = "<#geometry#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdWkb = 93 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string Wkb = "<#WKB#>" ;

			/// <summary>
			/// Format geometry when writing a shape.
			/// </summary>
			 public  const int IdSetSrid = 94 ;

			/// <summary>
			/// Format geometry when writing a shape.
			/// </summary>
			 public  const string SetSrid = "<#ST_#>setsrid(CAST('%s' AS public.geometry),%d)" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdGeo = 95 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string Geo = "<#GEO#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdSrid = 96 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string Srid = "<#SRID#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdSrText = 97 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string SrText = "<#SRTEXT#>" ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const int IdCoordDimension = 98 ;

			/// <summary>
			/// SQL keyword.
			/// </summary>
			 public  const string CoordDimension = "<#COORD_DIMENSION#>" ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const int IdDefaultFieldNames = 99 ;

			/// <summary>
			/// Part of delete all shapes.
			/// </summary>
			 public  const string DefaultFieldNames = "<#gid#>=\r\n<#geometry#>=\r\n" ;
		#endregion SQLFields

			/// <summary>
			/// Number of identifiers.
			/// </summary>
			 public  const int ItemIdCount = 101 ;

		/// <summary>
		/// Number of identifiers.
		/// </summary>
		 public  const int ItemOidCount = 100 ;

	}
}
