namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// MSSQL dialect for SQLDB database; table names.
	/// 
	/// </summary>
	internal class T_SQLGMMSS
	{
		/// <summary>
		/// Retry settings for this dialect. They are compile-time constants, so each use in the
		/// code takes the literal value, and changing it means rebuilding. If every retry waits one
		/// interval, the longest total wait is 9 × 100 = 900 in the interval's unit.
		/// </summary>
		public const System.Int32  GMMSS_RETRY_COUNT         = 9 ;
		/// <summary>
		/// Wait between retries. It pairs with GMMSS_RETRY_COUNT above, so change the two together
		/// when tuning the total retry time.
		/// </summary>
		public const System.Int32  GMMSS_RETRY_INTERVAL      = 100 ;
		/// <summary>
		/// Limit on the number of items fetched in one shape read. Keep it a positive value,
		/// because a zero or negative limit would fetch nothing.
		/// </summary>
		public const System.Int32  GMMSS_GETSHAPE_FETCHED_LIMIT   = 500 ;

		/// <summary>
		/// Min ID.
		/// </summary>
		public const System.Int32  ID_BEGIN        = 0 ;
		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_G_FEATURES_TABLE        = "CREATE TABLE [GFeatures](" +
																	 "[<#FeatureName#>] <#sysname#> NOT NULL, " +
																	 "[GeometryType] <#INTEGER#> NULL, " +
																	 "[PrimaryGeometryFieldName] <#VARCHAR#>(255) NULL, " +
																	 "[<#FeatureDescription#>] <#VARCHAR#>(255) NULL, " +
																	 "CONSTRAINT PK_GFeatures" +
																	 " PRIMARY KEY ([<#FeatureName#>]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_G_FEATURES_TABLE    = 0 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GEOMETRY_PROPERTIES_TABLE   = "CREATE TABLE [GeometryProperties](" +
																	   "[IndexID] <#INTEGER#> NOT NULL," +
																	   "[PrimaryGeometryFlag] <#BIT#> NULL," +
																	   "[GeometryType] <#INTEGER#> NULL," +
																	   "[GCoordSystemGUID] <#uniqueidentifier#> NULL," +
																	   "[<#FieldDescription#>] <#VARCHAR#>(255) NULL," +
																	   "CONSTRAINT PK_GeometryProperties" +
																	   " PRIMARY KEY ([IndexID])," +
																	   "CONSTRAINT FK_GeometryProperties" +
																	   " FOREIGN KEY ([IndexID]) REFERENCES [FieldLookup] ([IndexID])," +
																	   "CONSTRAINT CK_GeometryProperties" +
																	   " CHECK ([GeometryType]=(10) OR [GeometryType]=(5) OR " +
																	   "[GeometryType]=(4) OR [GeometryType]=(3) OR " +
																	   "[GeometryType]=(2) OR [GeometryType]=(1)))" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GEOMETRY_PROPERTIES_TABLE   = 1 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_ATTRIBUTE_PROPERTIES_TABLE  = "CREATE TABLE [AttributeProperties](" +
																	   "[IndexID] <#INTEGER#> NOT NULL, " +
																	   "[<#IsKeyField#>] <#BIT#> NULL, " +
																	   "[<#IsFieldDisplayable#>] <#BIT#> NULL, " +
																	   "[<#FieldType#>] <#SMALLINT#> NULL, " +
																	   "[<#FieldPrecision#>] <#SMALLINT#> NULL,  " +
																	   "[<#FieldFormat#>] <#VARCHAR#>(255) NULL, " +
																	   "[<#FieldDescription#>] <#VARCHAR#>(255) NULL, " +
																	   "CONSTRAINT PK_AttributeProperties" +
																	   " PRIMARY KEY ([IndexID]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_ATTRIBUTE_PROPERTIES_TABLE  = 2 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_FIELD_LOOKUP_TABLE     = "CREATE TABLE [FieldLookup](" +
																	 "[IndexID] <#COUNTER#> NOT NULL, " +
																	 "[<#FeatureName#>] <#sysname#> NOT NULL, " +
																	 "[<#FieldName#>] <#sysname#> NOT NULL, " +
																	 "CONSTRAINT PK_FieldLookup" +
																	 " PRIMARY KEY ([IndexID]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_FIELD_LOOKUP_TABLE     = 3 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_G_COORD_SYSTEM_TABLE     = "CREATE TABLE [GCoordSystem](" +
																	   "[CSGUID] [uniqueidentifier] ROWGUIDCOL NOT NULL," +
																	   "[CSGUIDTYPE] [int] NULL," +
																	   "[Name] [nvarchar](100) NULL," +
																	   "[Description] [nvarchar](255) NULL," +
																	   "[BaseStorageType] <#BYTE#> NOT NULL," +
																	   "[Stor2CompMatrix1] [float] NULL," +
																	   "[Stor2CompMatrix2] [float] NULL," +
																	   "[Stor2CompMatrix3] [float] NULL," +
																	   "[Stor2CompMatrix4] [float] NULL," +
																	   "[Stor2CompMatrix5] [float] NULL," +
																	   "[Stor2CompMatrix6] [float] NULL," +
																	   "[Stor2CompMatrix7] [float] NULL," +
																	   "[Stor2CompMatrix8] [float] NULL," +
																	   "[Stor2CompMatrix9] [float] NULL," +
																	   "[Stor2CompMatrix10] [float] NULL," +
																	   "[Stor2CompMatrix11] [float] NULL," +
																	   "[Stor2CompMatrix12] [float] NULL," +
																	   "[Stor2CompMatrix13] [float] NULL," +
																	   "[Stor2CompMatrix14] [float] NULL," +
																	   "[Stor2CompMatrix15] [float] NULL," +
																	   "[Stor2CompMatrix16] [float] NULL," +
																	   "[HeightStorageType] <#BYTE#> NULL," +
																	   "[LonNormStorageOpt] <#BYTE#> NULL," +
																	   "[GeodeticDatum] <#SMALLINT#> NULL," +
																	   "[Ellipsoid] <#SMALLINT#> NULL," +
																	   "[EquatorialRadius] [float] NULL," +
																	   "[InverseFlattening] [float] NULL," +
																	   "[ProjAlgorithm] <#SMALLINT#> NULL," +
																	   "[AzimuthAngle] [float] NULL," +
																	   "[FalseX] [float] NULL," +
																	   "[FalseY] [float] NULL," +
																	   "[Hemisphere] [tinyint] NULL," +
																	   "[LatOfOrigin] [float] NULL," +
																	   "[LatOfTrueScale] [float] NULL," +
																	   "[LonOfOrigin] [float] NULL," +
																	   "[RadOfStandCircle] [float] NULL," +
																	   "[ScaleReductFact] [float] NULL," +
																	   "[StandPar1] [float] NULL," +
																	   "[StandPar2] [float] NULL," +
																	   "[Zone] <#SMALLINT#> NULL," +
																	   "[PathNumber] <#SMALLINT#> NULL," +
																	   "[RowNumber] <#SMALLINT#> NULL," +
																	   "[Satellite] <#SMALLINT#> NULL," +
																	   "[XAzDefOpt] <#BYTE#> NULL," +
																	   "[GeomHeightOfOrig] [float] NULL," +
																	   "[GeomHeightOfPoint1] [float] NULL," +
																	   "[GeomHeightOfPoint2] [float] NULL," +
																	   "[LatOfPoint1] [float] NULL," +
																	   "[LatOfPoint2] [float] NULL," +
																	   "[LonOfPoint1] [float] NULL," +
																	   "[LonOfPoint2] [float] NULL," +
																	   "[ArgumentOfPerigee] [float] NULL," +
																	   "[EarthRotPeriod] [float] NULL," +
																	   "[FourierExpansionDegree] <#BYTE#> NULL," +
																	   "[NodesInSimpsonIntegration] <#BYTE#> NULL," +
																	   "[OrbEarthRotPeriodRatio] [float] NULL," +
																	   "[OrbEcc] [float] NULL," +
																	   "[OrbInclination] [float] NULL," +
																	   "[OrbOff] [float] NULL," +
																	   "[OrbPeriod] [float] NULL," +
																	   "[OrbSemimajAxis] [float] NULL," +
																	   "[OblMercDefMode] <#BYTE#> NULL," +
																	   "[LatOfMapCenter] [float] NULL," +
																	   "[OblLamConfConDefMode] <#BYTE#> NULL," +
																	   "[RotNorthPoleLat] [float] NULL," +
																	   "[RotNorthPoleLon] [float] NULL," +
																	   "[GaussianLat] [float] NULL," +
																	   "[SpherModel] <#BYTE#> NULL," +
																	   "[SpherRadius] [float] NULL," +
																	   "[LatOfBasisPointA] [float] NULL," +
																	   "[LatOfBasisPointB] [float] NULL," +
																	   "[LatOfBasisPointC] [float] NULL," +
																	   "[LonOfBasisPointA] [float] NULL," +
																	   "[LonOfBasisPointB] [float] NULL," +
																	   "[LonOfBasisPointC] [float] NULL," +
																	   "[ChamTriOriginDefMode] <#BYTE#> NULL," +
																	   "[AngOrientationProjPlaneDefMode] <#BYTE#> NULL," +
																	   "[AzOfUpwardTilt] [float] NULL," +
																	   "[FocalLength] [float] NULL," +
																	   "[HeightAboveEllipAtNadir] [float] NULL," +
																	   "[HeightOrigOfLocalHorizSys] [float] NULL," +
																	   "[LatOrigOfLocalHorizSys] [float] NULL," +
																	   "[LocationOfProjPlaneDefMode] <#BYTE#> NULL," +
																	   "[LonOrigOfLocalHorizSys] [float] NULL," +
																	   "[PerspCenterGeocX] [float] NULL," +
																	   "[PerspCenterGeocY] [float] NULL," +
																	   "[PerspCenterGeocZ] [float] NULL," +
																	   "[PerspCenterHeight] [float] NULL," +
																	   "[PerspCenterLat] [float] NULL," +
																	   "[PerspCenterLon] [float] NULL," +
																	   "[PerspCenterXEast] [float] NULL," +
																	   "[PerspCenterYNorth] [float] NULL," +
																	   "[PerspCenterZUp] [float] NULL," +
																	   "[RefCoordSysDefMode] <#BYTE#> NULL," +
																	   "[RotAboutXAxis] [float] NULL," +
																	   "[RotAboutYAxis] [float] NULL," +
																	   "[RotAboutZAxis] [float] NULL," +
																	   "[SwingAng] [float] NULL," +
																	   "[TiltAng] [float] NULL," +
																	   "[ExtendProjMatrix1] [float] NULL," +
																	   "[ExtendProjMatrix2] [float] NULL," +
																	   "[ExtendProjMatrix3] [float] NULL," +
																	   "[ExtendProjMatrix4] [float] NULL," +
																	   "[ExtendProjMatrix5] [float] NULL," +
																	   "[ExtendProjMatrix6] [float] NULL," +
																	   "[ExtendProjMatrix7] [float] NULL," +
																	   "[ExtendProjMatrix8] [float] NULL," +
																	   "[ExtendProjMatrix9] [float] NULL," +
																	   "[ExtendProjMatrix10] [float] NULL," +
																	   "[ExtendProjMatrix11] [float] NULL," +
																	   "[ExtendProjMatrix12] [float] NULL," +
																	   "[ExtendProjMatrix13] [float] NULL," +
																	   "[ExtendProjMatrix14] [float] NULL," +
																	   "[ExtendProjMatrix15] [float] NULL," +
																	   "[ExtendProjMatrix16] [float] NULL," +
																	   "[VerticalDatum] <#SMALLINT#> NULL," +
																	   "[UndulationModel] <#SMALLINT#> NULL," +
																	   "[AverageUndulation] [float] NULL," +
																	   "[NamedGeodeticDatum] [nvarchar](100) NULL," +
																	   "CONSTRAINT PK_GCoordSystem" +
																	   " PRIMARY KEY ([CSGUID]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_G_COORD_SYSTEM_TABLE    = 4 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_G_ALIAS_TABLE_TABLE     = "CREATE TABLE [GAliasTable](" +
																	 "[TableType] <#sysname#> NOT NULL, " +
																	 "[TableName] <#sysname#> NOT NULL, " +
																	 "CONSTRAINT PK_GAliasTable" +
																	 " PRIMARY KEY ([TableType]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_G_ALIAS_TABLE_TABLE     = 5 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_G_PARAMETERS_TABLE      = "CREATE TABLE [GParameters](" +
																	  "[GPARAMETER] <#VARCHAR#>(255) NOT NULL," +
																	  "[GVALUE] <#VARCHAR#>(255) NOT NULL," +
																	  "CONSTRAINT PK_GParameters" +
																	  " PRIMARY KEY ([GPARAMETER]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_G_PARAMETERS_TABLE      = 6 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_G_FIELD_MAPPING_TABLE   = "CREATE TABLE [GFieldMapping](" +
																	"[TABLE_NAME] <#sysname#> NOT NULL," +
																	"[COLUMN_NAME] <#sysname#> NOT NULL," +
																	"[DATA_TYPE] <#INTEGER#> NULL," +
																	"[DATA_SUBTYPE] <#INTEGER#> NULL,"   +
																	"[CSGUID] <#uniqueidentifier#> NULL," +
																	"[AUTOINCREMENT] <#BIT#> NULL," +
																	"[NATIVE_GEOMETRY] <#sysname#> NULL," +
																	"[NATIVE_SRID] <#INTEGER#> NULL," +
																	"CONSTRAINT PK_GFieldMapping " +
																	"PRIMARY KEY([TABLE_NAME], [COLUMN_NAME]))" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_G_FIELD_MAPPING_TABLE   = 7 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_MODIFICATION_LOG_TABLE  = "CREATE TABLE [ModificationLog](" +
																	   "[ModificationNumber] <#COUNTER#> NOT NULL," +
																	   "[Type] <#TINYINT#> NULL," +
																	   "[ModifiedTableID] <#INTEGER#> NULL," +
																	   "[KeyValue1] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue2] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue3] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue4] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue5] <#VARCHAR#>(255) NULL," + 
																	   "[KeyValue6] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue7] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue8] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue9] <#VARCHAR#>(255) NULL," +
																	   "[KeyValue10] <#VARCHAR#>(255) NULL," +
																	   "[SESSIONID] <#INTEGER#> NULL DEFAULT (@@spid)," +
																	   "[ModifiedDate] [datetime] NOT NULL DEFAULT (getdate())," +
																	   "CONSTRAINT PK_ModificationLog" +
																	   " PRIMARY KEY ([ModificationNumber]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_MODIFICATION_LOG_TABLE   = 8 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GPICKLISTS_TABLE        = "CREATE TABLE [GPickLists](" +
																	  "[FeatureName] [nvarchar](255) NOT NULL," +
																	  "[FieldName] [nvarchar](255) NOT NULL," +
																	  "[PickListTableName] [nvarchar](255) NULL," +
																	  "[ValueFieldName] [nvarchar](255) NULL," +
																	  "[DescriptionFieldName] [nvarchar](255) NULL," +
																	  "[FilterClause] [nvarchar](255) NULL," +
																	  "CONSTRAINT PK_GPickLists" +
																	  " PRIMARY KEY ([FeatureName],[FieldName]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GPICKLISTS_TABLE        = 9 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GQUEUE_TABLE            = "CREATE TABLE [dbo].[GQueue](" +
																	   "[QueueName] [nvarchar](64) NULL," +
																	   "[TableName] [sysname] NOT NULL," +
																	   "[Qeditemdcsfieldname] [nvarchar](255) NULL," +
																	   "[Qedstsfieldname] [sysname] NOT NULL," +
																	   "[Qedcreator] [nvarchar](255) NULL," +
																	   "[Qednumgeomfieldnames] [int] NULL," +
																	   "[Qeduseformbrgeomfieldnames] [varbinary](1) NULL," +
																	   "[Qedaddgeomfieldnames] [varbinary](1) NULL," +
																	   "[Qednumstatuslist] [int] NULL," +
																	   "[Qedstatuslistnamevalue] [varbinary](1) NULL," +
																	   "[Qedsortfieldname] [nvarchar](255) NULL," +
																	   "[Qedsortascending] [int] NULL," +
																	   "[Readonlyfieldnames] [varbinary](1) NULL," +
															           "[Nondisplayablefieldnames] [varbinary](1) NULL," +
																	   "[Nonlocatablefieldnames] [varbinary](1) NULL," +
																	   "CONSTRAINT PK_GQueue" +
																	   " PRIMARY KEY ([TableName]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GQUEUE_TABLE            = 10 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GTILEINDEXES_TABLE      = "CREATE TABLE [dbo].[GTileIndexes](" +
																	  "[TABLE_SCHEMA] [sysname] NOT NULL," +
																	  "[TABLE_NAME] [sysname] NOT NULL," +
																	  "[GEOMETRY_COLUMN_NAME] [sysname] NOT NULL," +
																	  "[TILE_COLUMN_NAME] [sysname] NOT NULL," +
																	  "[TILE_TABLE_SCHEMA] [nvarchar](255) NULL," +
																	  "[TILE_TABLE_NAME] [nvarchar](255) NULL," +
																	  "[FILTER_OPTIONS] [int] NULL," +
																	  "[X_TILES] [int] NULL," +
																	  "[Y_TILES] [int] NULL," +
																	  "[XLO] [float] NULL," +
																	  "[XHI] [float] NULL," +
																	  "[YLO] [float] NULL," +
																	  "[YHI] [float] NULL," +
																	  "CONSTRAINT PK_GTileIndexes" +
																	  " PRIMARY KEY ([TABLE_SCHEMA],[TABLE_NAME],[GEOMETRY_COLUMN_NAME]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GTILEINDEXES_TABLE      = 11 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GINDEXCOLUMNS_TABLE     = "CREATE TABLE [GIndexColumns](" +
																	  "[OBJECT_SCHEMA] <#sysname#> NOT NULL DEFAULT ('dbo')," +
																	  "[OBJECT_NAME] <#sysname#> NOT NULL," +
																	  "[INDEX_NAME] <#NVARCHAR#>(64) NOT NULL," +
																	  "[COLUMN_NAME] <#sysname#> NOT NULL," +
																	  "[COLUMN_POSITION] <#smallint#> NOT NULL DEFAULT ((1))," +
																	  "[INDEX_TYPE] <#CHAR#>(1) NULL DEFAULT ('P')," +
																	  "[BASE_OBJECT_SCHEMA] [nvarchar](255) NULL," +
																	  "[BASE_OBJECT_NAME] [nvarchar](255) NULL," +
																	  "[BASE_COLUMN_NAME] [nvarchar](255) NULL," +
																	  "CONSTRAINT PK_GIndexColumns" +
																	  " PRIMARY KEY CLUSTERED([OBJECT_SCHEMA],[OBJECT_NAME],[INDEX_NAME],[COLUMN_NAME]))" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GINDEXCOLUMNS_TABLE      = 12 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_BINARY2SQLGEOG_FUNCTION    = "CREATE FUNCTION [dbo].[Binary2SqlGeography] " +
															 		   "(@Blob varbinary(max)) RETURNS geography AS " +
													 				   "BEGIN "+
							   										   "RETURN CAST(@Blob AS geography); " +
																	   "END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_BINARY2SQLGEOG_FUNCTION    = 13 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_BINARY2SQLGEOM_FUNCTION    = "CREATE FUNCTION [dbo].[Binary2SqlGeometry] " +
															 		   "(@Blob varbinary(max)) RETURNS geometry AS " +
													 				   "BEGIN "+
							   										   "RETURN CAST(@Blob AS geometry); " +
																	   "END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_BINARY2SQLGEOM_FUNCTION    = 14 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_SQLGEOG2BINARY_FUNCTION    = "CREATE FUNCTION [dbo].[SqlGeography2Binary] " +
															 		   "(@Blob geography) RETURNS varbinary(max) AS " +
													 				   "BEGIN "+
							   										   "RETURN CAST(@Blob AS varbinary(max)); " +
																	   "END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_SQLGEOG2BINARY_FUNCTION    = 15 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_SQLGEOM2BINARY_FUNCTION    = "CREATE FUNCTION [dbo].[SqlGeometry2Binary] " +
															 		   "(@Blob geometry) RETURNS varbinary(max) AS " +
													 				   "BEGIN "+
							   										   "RETURN CAST(@Blob AS varbinary(max)); " +
																	   "END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_SQLGEOM2BINARY_FUNCTION    = 16 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_TABLE_GEOMETRY_MSSQL    = "CREATE TABLE %s " +
																	 "([<#GDO_ID#>] <#COUNTER#> NOT NULL, " +
																	 "[<#GEOMETRY#>] <#VARBINARY(MAX)#>, " +
																 	 "[<#GEOMETRY_SPA#>] %s, " +
																	 "CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_TABLE_GEOMETRY_MSSQL     = 17 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GEOMETRY_TRIGGER_INS    = "CREATE TRIGGER [%s].[%s_%s_ins] " +
															 		   "ON [%s].[%s] AFTER INSERT AS " +
													 				   "BEGIN "+
							   										   "SET NOCOUNT ON; " +
																	   "IF EXISTS (SELECT NULL FROM INSERTED"+
													 				   " WHERE INSERTED.[%s] IS NULL"+
																	   " AND INSERTED.[%s] IS NOT NULL)" +
													 				   " BEGIN " +
							   										   "RAISERROR ('Unsupported. Cannot specify"+
							   										   " value for GDO column only, native column"+
							   										   " value must also be provided.', 0, 1) " + 
							   										   "ROLLBACK TRANSACTION " +
													 				   "END "+
													 				"END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GEOMETRY_TRIGGER_INS     = 18 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_GEOMETRY_TRIGGER_UPD    = "CREATE TRIGGER [%s].[%s_%s_upd] " +
															 		   "ON [%s].[%s] AFTER UPDATE AS " +
													 				   "BEGIN " +
							   										   "SET NOCOUNT ON; " +
																	   "IF UPDATE([%s])"+
																	   " BEGIN " +
																	   "IF NOT UPDATE([%s])"+
																	   " BEGIN " +
													 				   "UPDATE [%s] SET [%s]"+
													 				   " = NULL WHERE EXISTS " +
																	   "(SELECT NULL FROM INSERTED"+
																	   " WHERE INSERTED.[%s] = [%s].[%s]) "+
							   										   "END " +
													 				   "END "+
													 				   "ELSE IF UPDATE([%s])"+
																	   " BEGIN " +
							   										   "RAISERROR ('Unsupported. Cannot specify"+
							   										   " value for GDO column only, native column"+
							   										   " value must also be provided.', 0, 1) " + 
							   										   "ROLLBACK TRANSACTION " +
													 				   "END "+
													 				"END" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_GEOMETRY_TRIGGER_UPD     = 19 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_TABLE_FEATURES          = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_TABLE_FEATURES       = 20 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DROP_TABLE                     = "DROP TABLE <#IF_EXISTS#> %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DROP_TABLE                  = 21 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_G_FEATURES_WHERE        = "SELECT * FROM [<#GFeatures#>] "+
																	 "WHERE [<#FeatureName#>]='%s' "+
																	 "AND [GeometryType]<>-1" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_G_FEATURES_WHERE     = 22 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_G_FEATURES              = "SELECT [<#FeatureName#>], [GeometryType] "+
																	 "FROM [<#GFeatures#>] "+
																	 "WHERE [GeometryType]<>-1" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_G_FEATURES           = 23 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_PROPERTIES_WHERE   = "SELECT * FROM [<#GeometryProperties#>]"+
																	 " <#GP#>, [<#FieldLookup#>] <#FL#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s'" +
																	 " AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_PROPERTIES_WHERE    = 24 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_PROPERTIES_WHERE_F    = "SELECT * FROM [<#GeometryProperties#>]"+
																	 " <#GP#>, [<#FieldLookup#>] <#FL#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s'" +
																	 " AND <#FL#>.[<#FieldName#>]='%s'" +
																	 " AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_PROPERTIES_WHERE_F    = 25 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_ATTRIBUTE_PROPERTIES_WHERE   = "SELECT * FROM [<#AttributeProperties#>]"+
																	 " <#AP#>, [<#FieldLookup#>] <#FL#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s'" +
																	 " AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_ATTRIBUTE_PROPERTIES_WHERE   = 26 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GPARAMETERS_WHERE       = "SELECT * FROM [GParameters] WHERE [GParameter]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GPARAMETERS_WHERE       = 27 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_LAST_GEOMETRY_GDO_ID        = "SELECT <#MAX#>([<#GDO_ID#>]) <#AS#> <#LASTUID#> "+
																	 "FROM %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_LAST_GEOMETRY_GDO_ID     = 28 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_GDO_ID_NAME    = "SELECT [<#FieldName#>] FROM [<#AttributeProperties#>]"+
																	 " <#AP#>, [<#FieldLookup#>] <#FL#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s' "+
																	 "AND (<#AP#>.[<#IsKeyField#>]=%d OR " +
																	 "<#AP#>.[<#FieldDescription#>] LIKE 'Primary Key') " +
																	 "AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_GDO_ID_NAME      = 29 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_BLOB_NAME      = "SELECT [<#FieldName#>],[GeometryType]" +
																	 ",[GCoordSystemGUID]" +
																	 ",[NATIVE_GEOMETRY], [NATIVE_SRID]" +
																	 " FROM [<#GeometryProperties#>]" +
																	 " <#GP#>, [<#FieldLookup#>] <#FL#>" +
																	 ", [GFieldMapping] <#FM#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s'" +
																	 " AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]" +
																	 " AND <#FL#>.[FeatureName]=<#FM#>.[TABLE_NAME]" +
																	 " AND <#FL#>.[FieldName]=<#FM#>.[COLUMN_NAME]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_BLOB_NAME       = 30 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_BLOB_NAME_F    = "SELECT [<#FieldName#>],[GeometryType]" +
																	 ",[GCoordSystemGUID]"+
																	 ",[NATIVE_GEOMETRY], [NATIVE_SRID]" +
																	 " FROM [<#GeometryProperties#>]" +
																	 " <#GP#>, [<#FieldLookup#>] <#FL#>" +
																	 ", [GFieldMapping] <#FM#>"+
																	 " WHERE <#FL#>.[<#FeatureName#>]='%s'" +
																	 " AND <#FL#>.[<#FieldName#>]='%s'" +
																	 " AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]" +
																	 " AND <#FL#>.[FeatureName]=<#FM#>.[TABLE_NAME]" +
																	 " AND <#FL#>.[FieldName]=<#FM#>.[COLUMN_NAME]" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_BLOB_NAME_F     = 31 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_COLUMNS_TABLE  = "select o.name as tablename, c.name as <#geometrycolumn#>, " +
                                                                    "t.name as typename " +
																	"from sysobjects o, syscolumns c, systypes t, sys.schemas s " +
																	"where o.type in ('U','V') and (t.name='geometry' or t.name='geography') and s.name='%s' and o.name='%s' " +
																	"and o.uid = s.schema_id and o.id = c.id and c.xusertype=t.xusertype" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_COLUMNS_TABLE   = 32 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_TABLE_PRIMARY_KEY       = "SELECT [name] FROM syscolumns WHERE " +
			                                                        "[id] IN (SELECT [id] FROM sysobjects WHERE [name]='%s') " +
																	"AND colid IN (SELECT SIK.colid " +
																	                "FROM sysindexkeys SIK " +
																	                "JOIN sysobjects SO " +
																	                "ON SIK.[id] = SO.[id] " +
																	                "WHERE SIK.indid = 1  " +
																	                "AND SO.[name] = '%s')" ; 
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_TABLE_PRIMARY_KEY       = 33 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_EXTENT         = "select si.name,t.bounding_box_xmin AS XMIN,t.bounding_box_ymin AS YMIN, " +
							 										"t.bounding_box_xmax AS XMAX,t.bounding_box_ymax AS YMAX " +
							 										"from sys.spatial_index_tessellations t,sys.spatial_indexes si,sys.objects o,sys.schemas s where " +
																	"s.name='%s' and " +
																	"o.name='%s' and " +
																	"t.object_id=o.object_id and " +
																	"si.object_id=o.object_id and " +
																	"s.schema_id=o.schema_id" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_EXTENT          = 34 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_GEOMETRY_EXTENT_EX      = "select min(%s.STEnvelope().STPointN(1).STX) AS XMIN," +
			                                                        "min(%s.STEnvelope().STPointN(1).STY) AS YMIN," +
																	"max(%s.STEnvelope().STPointN(3).STX) AS XMAX," +
																	"max(%s.STEnvelope().STPointN(3).STY) AS YMAX from %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_GEOMETRY_EXTENT_EX       = 35 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_SRID          = "SELECT TOP 1 %s.STSrid SRID from %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_SRID        = 36 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_TABLE_ALL               = "SELECT * FROM %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_TABLE_ALL            = 37 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_TABLE_WHERE             = "SELECT * FROM %s WHERE %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_TABLE_WHERE          = 38 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_VIEW_STRUCTURE          = "SELECT * FROM %s C, %s V " +
																   "WHERE C.%s=0 AND C.%s=V.%s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_VIEW_STRUCTURE       = 39 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_UID                = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_UID             = 40 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN                    = "SELECT * FROM %s <#GEO#> WHERE "+
																	"<#GEO#>.[<#GEOMETRY#>_XHI]>%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s"+
																	" ORDER BY %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN                 = 41 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_EX                 = "SELECT * FROM %s <#GEO#> WHERE (%s)"+
																	" AND  <#GEO#>.[<#GEOMETRY#>_XHI]>%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s"+
																	" AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s"+
																	" ORDER BY %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_EX              = 42 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT              = "SELECT * FROM %s <#GEO#> ORDER BY %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT           = 43 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT_EX           = "SELECT * FROM %s <#GEO#> "+
																	"WHERE (%s) ORDER BY %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT_EX        = 44 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_CSGUID                  = "SELECT CSGUID FROM GCoordSystem"+
																	" WHERE CSGUID=%s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_CSGUID               = 45 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_DE9IM              = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE %s"+
																    " AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_DE9IM           = 46 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_DE9IM         = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE %s"+
																    " AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_DE9IM      = 47 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_KATMAI             = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_KATMAI          = 48 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_KATMAI        = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_KATMAI     = 49 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_EX_DE9IM           = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND %s" +
																    " AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_EX_DE9IM        = 50 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_EX_DE9IM      = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND %s" +
																    " AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 " +
				 													" AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_EX_DE9IM    = 51 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_EX_KATMAI          = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) " +
																    "AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_EX_KATMAI       = 52 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_EX_KATMAI     = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE (%s)" +
																    " AND  <#GEO#>.%s.Filter(%s::STGeomFromText("+
													    			"'POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1"+
				 													" AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_EX_KATMAI    = 53 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT_DE9IM        = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT_DE9IM     = 54 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_NOEXT_DE9IM   = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s" +
																    " AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_NOEXT_DE9IM    = 55 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT_KATMAI       = "SELECT <#GEO#>.* FROM %s <#GEO#> %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT_KATMAI    = 56 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_NOEXT_KATMAI  = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_NOEXT_KATMAI    = 57 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT_EX_DE9IM     = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT_EX_DE9IM  = 58 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_NOEXT_EX_DE9IM = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE "+
																    "%s AND %s AND <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_NOEXT_EX_DE9IM    = 59 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_NOEXT_EX_KATMAI    = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_NOEXT_EX_KATMAI    = 60 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_JOIN_VIEW_NOEXT_EX_KATMAI  = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND" +
																    " <#GEO#>.%s=V.%s %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_JOIN_VIEW_NOEXT_EX_KATMAI    = 61 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_SHAPE                   = "DELETE FROM %s WHERE %s=%d" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_SHAPE                = 62 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES  = "DELETE FROM [GeometryProperties] "+
																	"WHERE [IndexID] in (" +
																	"  SELECT [IndexID] FROM [FieldLookup] "+
																	" WHERE [<#FeatureName#>]='%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES   = 63 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES  = "DELETE FROM [AttributeProperties] "+
																	"WHERE [IndexID] in (" +
																	"  SELECT [IndexID] FROM [FieldLookup] "+
																	" WHERE [<#FeatureName#>]='%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES   = 64 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FEATURE_FROM_FIELD_LOOKUP   = "DELETE FROM [FieldLookup]"+
																	" WHERE [<#FeatureName#>]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FEATURE_FROM_FIELD_LOOKUP   = 65 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FEATURE_FROM_G_FEATURES     = "DELETE FROM [GFeatures]"+
																	 " WHERE [<#FeatureName#>]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FEATURE_FROM_G_FEATURES     = 66 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FEATURE_FROM_G_FIELD_MAPPING   = "DELETE FROM [GFieldMapping]"+
																	 " WHERE [TABLE_NAME]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FEATURE_FROM_G_FIELD_MAPPING   = 67 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FIELD_FROM_GEOMETRY_PROPERTIES = "DELETE FROM [GeometryProperties] "+
																	"WHERE [IndexID] in ( " +
																	"SELECT [IndexID] FROM [FieldLookup]"+
																	" WHERE ([<#FeatureName#>]='%s')" +
																	" AND ([<#FieldName#>]='%s') )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FIELD_FROM_GEOMETRY_PROPERTIES   = 68 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES = "DELETE FROM [AttributeProperties] "+
																	"WHERE [IndexID] in ( " +
																	"SELECT [IndexID] FROM [FieldLookup]"+
																	" WHERE ([<#FeatureName#>]='%s')" +
																	" AND ([<#FieldName#>] ='%s') )" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES   = 69 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FIELD_FROM_FIELD_LOOKUP     = "DELETE FROM [FieldLookup]"+
																	" WHERE ([<#FeatureName#>]='%s')" +
																	" AND ([<#FieldName#>]='%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FIELD_FROM_FIELD_LOOKUP     = 70 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String DELETE_FIELD_FROM_G_FIELD_MAPPING = "DELETE FROM [GFieldMapping]"+
																	 " WHERE [TABLE_NAME]='%s'" +
																	 " AND [COLUMN_NAME]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_DELETE_FIELD_FROM_G_FIELD_MAPPING   = 71 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UPDATE_G_FEATURES_TABLE        = "UPDATE [GFeatures] SET "+
																	"[GeometryType]=%d WHERE"+
																	" [<#FeatureName#>]='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UPDATE_G_FEATURES_TABLE     = 72 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UPDATE_GEOMETRY_COLUMNS_TABLE = "UPDATE [GEOMETRY_COLUMNS] SET "+
																	"[GEOMETRY_TYPE]=%d WHERE "+
																	"<#G_TABLE_CATALOG#>='%s' AND "+
																	"<#G_TABLE_SCHEMA#>='%s'" +
																	" AND <#G_TABLE_NAME#>='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UPDATE_GEOMETRY_COLUMNS_TABLE      = 73 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UPDATE_GEOMETRY_COLUMNS_UID  = "UPDATE GEOMETRY_COLUMNS SET LASTUID=%d WHERE "+
																	"<#G_TABLE_CATALOG#>='%s' AND "+
																	"<#G_TABLE_SCHEMA#>='%s' AND "+
																	"<#G_TABLE_NAME#>='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UPDATE_GEOMETRY_COLUMNS_UID     = 74 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UPDATE_STATISTICS_MSSQL        = "UPDATE STATISTICS %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UPDATE_STATISTICS_MSSQL     = 75 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UPDATE_TABLE                   = "UPDATE %s SET %s WHERE %s=%s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UPDATE_TABLE                = 76 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_GEOMETRY_PROPERTIES_TABLE   = "INSERT INTO [GeometryProperties]"+
																	" ([IndexID],"+
																	" [PrimaryGeometryFlag]," +
																	" [GeometryType]," +
																	" [GCoordSystemGUID]," +
																	" [<#FieldDescription#>])" +
																	" SELECT [IndexID],%d,%d,%s,''" +
																	"  FROM [FieldLookup]" +
																	"   WHERE ([FieldLookup].[<#FeatureName#>]='%s')" +
																	"  AND ([FieldLookup].[<#FieldName#>] ='%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_GEOMETRY_PROPERTIES_TABLE   = 77 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_ATTRIBUTE_PROPERTIES_TABLE   = "INSERT INTO [AttributeProperties]"+
																	" ([IndexID]," +
																	"[<#IsKeyField#>]," +
																	"[<#FieldDescription#>]," +
																	"[<#FieldFormat#>]," +
																	" [<#FieldType#>]," +
																	"[<#IsFieldDisplayable#>]," +
																	"[<#FieldPrecision#>])" +
																	" SELECT [IndexID],%d,'','%s',%d,%d,%d " +
																	" FROM [FieldLookup]" +
																	"   WHERE ([FieldLookup].[<#FeatureName#>]='%s')" +
																	"  AND ([FieldLookup].[<#FieldName#>] ='%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_ATTRIBUTE_PROPERTIES_TABLE = 78 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_FIELD_LOOKUP_TABLE    = "INSERT INTO [FieldLookup] "+
																	"([<#FeatureName#>],"+
																	"[<#FieldName#>]) VALUES('%s','%s')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_FIELD_LOOKUP_TABLE  = 79 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_G_FEATURES_TABLE        = "INSERT INTO [GFeatures] "+
																	"([<#FeatureName#>],"+
																	"[GeometryType],  "+
																	"[PrimaryGeometryFieldName],[<#FeatureDescription#>])"+
																	" VALUES('%s',%d,'%s','')" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_G_FEATURES_TABLE        = 80 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_G_COORD_SYSTEM_TABLE  = "INSERT INTO [GCoordSystem] VALUES(%s,2,NULL,'Default',0,"+
																	" 1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,1," +
																	" 0,NULL,0,21,6378137,298.257223563011,0,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL," +
																	" NULL,NULL,NULL,NULL,NULL,NULL,NULL)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_G_COORD_SYSTEM_TABLE  = 81 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_G_FIELD_MAPPING_TABLE   = "INSERT INTO [GFieldMapping] "+
																	"([TABLE_NAME],[COLUMN_NAME],[DATA_TYPE],[DATA_SUBTYPE]," +
																	" [CSGUID],[AUTOINCREMENT],[NATIVE_GEOMETRY],[NATIVE_SRID])" +
																	" VALUES('%s','%s',%d,%s,%s,%s,%s,%s)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_G_FIELD_MAPPING_TABLE        = 82 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String IMPORT_IDENTITY                = "SET IDENTITY_INSERT %s ON "+
																	"INSERT INTO %s ( <#GDO_ID#> ) VALUES ( %d )"+
																	" SET IDENTITY_INSERT %s OFF" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_IMPORT_IDENTITY             = 83 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SELECT_IDENTITY                = "SELECT @@IDENTITY AS '<#GDO_ID#>'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SELECT_IDENTITY             = 84 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_EXT                     = "INSERT INTO %s ( %s ) VALUES ( %s ) %s" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_EXT                  = 85 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String INSERT_TABLE                   = "SET IDENTITY_INSERT %s ON "+
																	"INSERT %s (%s) VALUES (%s) "+
																	"SET IDENTITY_INSERT %s OFF" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_INSERT_TABLE                = 86 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_DROP_COLUMN              = "ALTER TABLE %s <#DROP COLUMN#> "+
																	"<#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_DROP_COLUMN           = 87 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_STRING               = "ALTER TABLE %s "+
																	"ADD [%s] <#VARCHAR#>(%d)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_STRING            = 88 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ALTER_STRING             = "ALTER TABLE %s <#ALTER#> [%s] "+
																	"<#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ALTER_STRING          = 89 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_DATE                 = "ALTER TABLE %s "+
																	"ADD [%s] <#DATE#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_DATE              = 90 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_BOOLEAN             = "ALTER TABLE %s "+
																	"ADD [%s] <#BIT#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_BOOLEAN          = 91 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_INTEGER             = "ALTER TABLE %s "+
																	"ADD [%s] <#INTEGER#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_INTEGER          = 92 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_BIGINT              = "ALTER TABLE %s "+
																	"ADD %s <#BIGINT#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_BIGINT           = 93 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String ALTER_ADD_FLOAT               = "ALTER TABLE %s "+
																	"ADD [%s] <#DOUBLE#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_ALTER_ADD_FLOAT            = 94 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String FILTER_UID                    = "%s=%d" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_FILTER_UID                 = 95 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String FILTER_UID_WEAK               = "(%s>=%d) and (%s<=%d)" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_FILTER_UID_WEAK            = 96 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String FILTER_TABLE                  = "      <#G_TABLE_CATALOG#>='%s'  "+
																 	   "AND <#G_TABLE_SCHEMA#>='%s'  "+
																 	   "AND <#G_TABLE_NAME#>='%s'" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_FILTER_TABLE               = 97 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String MAX_NAMELENGTH                = "<#MAX_NAMELENGTH#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_MAX_NAMELENGTH             = 98 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String MIN_XMIN                      = "<#XMIN#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_MIN_XMIN                   = 99 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String MIN_YMIN                      = "<#YMIN#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_MIN_YMIN                   = 100 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String MAX_XMAX                      = "<#XMAX#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_MAX_XMAX                   = 101 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String MAX_YMAX                      = "<#YMAX#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_MAX_YMAX                   = 102 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SHAPETYPE                     = "<#SHAPETYPE#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SHAPETYPE                  = 103 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GEOMETRY_TYPE                 = "GEOMETRYTYPE" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GEOMETRY_TYPE              = 104 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GEOMETRY_COLUMN                = "<#geometrycolumn#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GEOMETRY_COLUMN             = 105 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String COLUMN_NAME                   = "<#FieldName#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_COLUMN_NAME                = 106 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String TABLE_NAME                    = "<#FeatureName#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_TABLE_NAME                 = 107 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String LASTUID                       = "<#LASTUID#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_LASTUID                    = 108 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String UID                           = "<#GDO_ID#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_UID                        = 109 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GEOMETRY                      = "<#GEOMETRY#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GEOMETRY                   = 110 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GEOMETRY_SPA                  = "<#GEOMETRY_SPA#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GEOMETRY_SPA               = 111 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String NATIVE_GEOMETRY               = "<#NATIVE_GEOMETRY#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_NATIVE_GEOMETRY            = 112 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String NATIVE_SRID                   = "<#NATIVE_SRID#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_NATIVE_SRID                = 113 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GVALUE                        = "<#GVALUE#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GVALUE                     = 114 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GPARAMETER                    = "<#GPARAMETER#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GPARAMETER                 = 115 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String G_COORD_SYSTEM_GUID          = "<#GCOORDSYSTEMGUID#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_G_COORD_SYSTEM_GUID       = 116 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String GEO                           = "<#GEO#>" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_GEO                        = 117 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String SRID                          = "SRID" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_SRID                       = 118 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String NAME                          = "name" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_NAME                       = 119 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String TYPENAME                      = "typename" ;
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_TYPENAME                   = 120 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_UID               = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s"+
																 	   " ([<#GDO_ID#>])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_UID            = 121 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_SPATIAL_INDEX_GEOMETRY     = "CREATE SPATIAL INDEX %s_%s_sindx ON %s("+
																	" %s"+
																	" ) WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_SPATIAL_INDEX_GEOMETRY    = 122 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_SPATIAL_INDEX_GEOGRAPHY    = "CREATE SPATIAL INDEX %s_%s_sindx ON %s("+
																	" %s"+
																	" ) ";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_SPATIAL_INDEX_GEOGRAPHY   = 123 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_G_FEATURES_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>GFeatures]"+
																	 " ON [GFeatures] ([<#FeatureName#>])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_G_FEATURES_TABLE    = 124 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_ATTRIBUTE_PROPERTIES_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>AttributeProperties]"+
																	 " ON [AttributeProperties] ([IndexID])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_ATTRIBUTE_PROPERTIES_TABLE    = 125 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_GEOMETRY_PROPERTIES_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>GeometryProperties]"+
																	 " ON [GeometryProperties] ([IndexID])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_GEOMETRY_PROPERTIES_TABLE    = 126 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_FIELD_LOOKUP_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>FieldLookup]"+
																	 " ON [FieldLookup] ([IndexID])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_FIELD_LOOKUP_TABLE    = 127 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_G_COORD_SYSTEM_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>GCoordSystem]"+
																	 " ON [GCoordSystem] ([CSGUID])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_G_COORD_SYSTEM_TABLE    = 128 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_G_ALIAS_TABLE_TABLE   = "CREATE UNIQUE INDEX [<#IDX_#>GAliasTable]"+
																	 " ON [GAliasTable] ([TableType])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_G_ALIAS_TABLE_TABLE    = 129 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_G_PARAMETERS_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>GParameters]"+
																	 " ON [GParameters] ([GPARAMETER])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_G_PARAMETERS_TABLE    = 130 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_G_FIELD_MAPPING_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>GFieldMapping]"+
																	 " ON [GFieldMapping] ([TABLE_NAME], [COLUMN_NAME])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_G_FIELD_MAPPING_TABLE    = 131 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_MODIFICATION_LOG_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>ModificationLog]"+
																	 " ON [ModificationLog] ([ModificationNumber])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_MODIFICATION_LOG_TABLE    = 132 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String CREATE_INDEX_MODIFIED_TABLES_TABLE  = "CREATE UNIQUE INDEX [<#IDX_#>ModifiedTables]"+
																	 " ON [ModifiedTables] ([ModifiedTableID])";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32  ID_CREATE_INDEX_MODIFIED_TABLES_TABLE    = 133 ;

		/// <summary>
		/// SQL statement string.
		/// </summary>
		public const System.String  FIELDS                        = "<#GDO_ID#>\r\n<#GEOMETRY_SPA#>\r\n<#GEOMETRY#>";
		/// <summary>
		/// SQL statement index.
		/// </summary>
		public const System.Int32   ID_FIELDS                     = 134 ;

		/// <summary>
		/// reserved.
		/// </summary>
		public const System.Int32  ID_END                         = 134 ;

		/// <summary>
		/// MSSQL marker for label column.
		/// </summary>
		public const System.String LABEL_FIELD                   = "GM_LABEL";

		/// <summary>
		/// MSSQL marker for label angle column.
		/// </summary>
		public const System.String LABEL_ANGLE                   = "GM_LABEL_ANGLE";

		/// <summary>
		/// MSSQL dbo schema.
		/// </summary>
		public const System.String SCHEMA_DBO                    = "dbo" ;

		/// <summary>
		/// MSSQL geometry.
		/// </summary>
		public const System.String GEOMETRY_TYPE_NAME            = "geometry" ;

		/// <summary>
		/// MSSQL geography.
		/// </summary>
		public const System.String GEOGRAPHY_TYPE_NAME           = "geography" ;
	}
}
