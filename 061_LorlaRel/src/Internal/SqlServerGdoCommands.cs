/*
 * Holds the SQL Server statement templates for three jobs: creating and maintaining the metadata
 * tables (GFeatures, FieldLookup, GeometryProperties, AttributeProperties, GFieldMapping and
 * others), building feature tables with their triggers and indexes, and reading and editing
 * feature rows. Each template string is paired with an integer id constant declared just above it.
 * The ids take values from 0 to 133, and CommandCount is one past the highest. Templates have two
 * kinds of holes: %s and %d slots filled positionally with names, values and clauses, and <#...#>
 * markers, several of which are also exposed further down as token constants. The metadata
 * statements depend on each other through FieldLookup.IndexID, so the order in which they run
 * matters on both create and delete.
 */
using System;
using System.Windows.Forms;

namespace Internal {
    /// <summary>
    /// A static catalogue of constants with no state or behaviour. Every member is a compile-time
    /// const, so callers read the values directly and no instance is ever needed. Id constants come
    /// before their matching template, and the order of %s and %d slots inside each template is the
    /// contract callers must follow when filling it.
    /// </summary>
    internal class SqlServerGdoCommands {
        public const int FirstSetting = 9;
        public const int SecondSetting = 100;
        public const int ThirdSetting = 500;
        /// <summary>
        /// GFeatures lists one row per feature, keyed by name. Its GeometryType value of -1 has
        /// special meaning to SelectFeature and SelectFeatures, which both exclude rows holding it.
        /// </summary>
        public const int CreateGFeaturesId = 0;
        public const string CreateGFeatures = "CREATE TABLE [GFeatures]([<#FeatureName#>] <#sysname#> NOT NULL, [GeometryType] <#INTEGER#> NULL, [PrimaryGeometryFieldName] <#VARCHAR#>(255) NULL, [<#FeatureDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_GFeatures PRIMARY KEY ([<#FeatureName#>]) )";
        public const int CreateGeometryPropertiesId = 0;
        /// <summary>
        /// The foreign key on IndexID references FieldLookup, so FieldLookup must already exist
        /// when this statement runs, or the CREATE fails. The CHECK constraint allows only the
        /// GeometryType values 1, 2, 3, 4, 5 and 10; NULL also passes, because a CHECK rejects only
        /// a false result.
        /// </summary>
        public const string CreateGeometryProperties = "CREATE TABLE [GeometryProperties]([IndexID] <#INTEGER#> NOT NULL,[PrimaryGeometryFlag] <#BIT#> NULL,[GeometryType] <#INTEGER#> NULL,[GCoordSystemGUID] <#uniqueidentifier#> NULL,[<#FieldDescription#>] <#VARCHAR#>(255) NULL,CONSTRAINT PK_GeometryProperties PRIMARY KEY ([IndexID]),CONSTRAINT FK_GeometryProperties FOREIGN KEY ([IndexID]) REFERENCES [FieldLookup] ([IndexID]),CONSTRAINT CK_GeometryProperties CHECK ([GeometryType]=(10) OR [GeometryType]=(5) OR [GeometryType]=(4) OR [GeometryType]=(3) OR [GeometryType]=(2) OR [GeometryType]=(1)))";
        public const int CreateAttributePropertiesId = 1;
        /// <summary>
        /// AttributeProperties shares its IndexID key with FieldLookup, like GeometryProperties,
        /// but declares no foreign key to it. Rows here are therefore not protected by the database
        /// if the FieldLookup row is removed first.
        /// </summary>
        public const string CreateAttributeProperties = "CREATE TABLE [AttributeProperties]([IndexID] <#INTEGER#> NOT NULL, [<#IsKeyField#>] <#BIT#> NULL, [<#IsFieldDisplayable#>] <#BIT#> NULL, [<#FieldType#>] <#SMALLINT#> NULL, [<#FieldPrecision#>] <#SMALLINT#> NULL,  [<#FieldFormat#>] <#VARCHAR#>(255) NULL, [<#FieldDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_AttributeProperties PRIMARY KEY ([IndexID]) )";
        public const int CreateFieldLookupId = 2;
        /// <summary>
        /// IndexID is a &lt;#COUNTER#&gt; column, so the database generates it. InsertFieldLookup
        /// accordingly supplies only feature and field names, and the property inserts then find
        /// the new IndexID by those names.
        /// </summary>
        public const string CreateFieldLookup = "CREATE TABLE [FieldLookup]([IndexID] <#COUNTER#> NOT NULL, [<#FeatureName#>] <#sysname#> NOT NULL, [<#FieldName#>] <#sysname#> NOT NULL, CONSTRAINT PK_FieldLookup PRIMARY KEY ([IndexID]) )";
        public const int CreateGCoordSystemId = 3;
        /// <summary>
        /// Each coordinate-system row is keyed by a uniqueidentifier. InsertDefaultCoordSystem
        /// fills this table positionally, with no column list, so adding, removing or reordering
        /// columns here must be mirrored in that VALUES list or the insert will fail or shift
        /// values into the wrong columns.
        /// </summary>
        public const string CreateGCoordSystem = "CREATE TABLE [GCoordSystem]([CSGUID] [uniqueidentifier] ROWGUIDCOL NOT NULL,[CSGUIDTYPE] [int] NULL,[Name] [nvarchar](100) NULL,[Description] [nvarchar](255) NULL,[BaseStorageType] <#BYTE#> NOT NULL,[Stor2CompMatrix1] [float] NULL,[Stor2CompMatrix2] [float] NULL,[Stor2CompMatrix3] [float] NULL,[Stor2CompMatrix4] [float] NULL,[Stor2CompMatrix5] [float] NULL,[Stor2CompMatrix6] [float] NULL,[Stor2CompMatrix7] [float] NULL,[Stor2CompMatrix8] [float] NULL,[Stor2CompMatrix9] [float] NULL,[Stor2CompMatrix10] [float] NULL,[Stor2CompMatrix11] [float] NULL,[Stor2CompMatrix12] [float] NULL,[Stor2CompMatrix13] [float] NULL,[Stor2CompMatrix14] [float] NULL,[Stor2CompMatrix15] [float] NULL,[Stor2CompMatrix16] [float] NULL,[HeightStorageType] <#BYTE#> NULL,[LonNormStorageOpt] <#BYTE#> NULL,[GeodeticDatum] <#SMALLINT#> NULL,[Ellipsoid] <#SMALLINT#> NULL,[EquatorialRadius] [float] NULL,[InverseFlattening] [float] NULL,[ProjAlgorithm] <#SMALLINT#> NULL,[AzimuthAngle] [float] NULL,[FalseX] [float] NULL,[FalseY] [float] NULL,[Hemisphere] [tinyint] NULL,[LatOfOrigin] [float] NULL,[LatOfTrueScale] [float] NULL,[LonOfOrigin] [float] NULL,[RadOfStandCircle] [float] NULL,[ScaleReductFact] [float] NULL,[StandPar1] [float] NULL,[StandPar2] [float] NULL,[Zone] <#SMALLINT#> NULL,[PathNumber] <#SMALLINT#> NULL,[RowNumber] <#SMALLINT#> NULL,[Satellite] <#SMALLINT#> NULL,[XAzDefOpt] <#BYTE#> NULL,[GeomHeightOfOrig] [float] NULL,[GeomHeightOfPoint1] [float] NULL,[GeomHeightOfPoint2] [float] NULL,[LatOfPoint1] [float] NULL,[LatOfPoint2] [float] NULL,[LonOfPoint1] [float] NULL,[LonOfPoint2] [float] NULL,[ArgumentOfPerigee] [float] NULL,[EarthRotPeriod] [float] NULL,[FourierExpansionDegree] <#BYTE#> NULL,[NodesInSimpsonIntegration] <#BYTE#> NULL,[OrbEarthRotPeriodRatio] [float] NULL,[OrbEcc] [float] NULL,[OrbInclination] [float] NULL,[OrbOff] [float] NULL,[OrbPeriod] [float] NULL,[OrbSemimajAxis] [float] NULL,[OblMercDefMode] <#BYTE#> NULL,[LatOfMapCenter] [float] NULL,[OblLamConfConDefMode] <#BYTE#> NULL,[RotNorthPoleLat] [float] NULL,[RotNorthPoleLon] [float] NULL,[GaussianLat] [float] NULL,[SpherModel] <#BYTE#> NULL,[SpherRadius] [float] NULL,[LatOfBasisPointA] [float] NULL,[LatOfBasisPointB] [float] NULL,[LatOfBasisPointC] [float] NULL,[LonOfBasisPointA] [float] NULL,[LonOfBasisPointB] [float] NULL,[LonOfBasisPointC] [float] NULL,[ChamTriOriginDefMode] <#BYTE#> NULL,[AngOrientationProjPlaneDefMode] <#BYTE#> NULL,[AzOfUpwardTilt] [float] NULL,[FocalLength] [float] NULL,[HeightAboveEllipAtNadir] [float] NULL,[HeightOrigOfLocalHorizSys] [float] NULL,[LatOrigOfLocalHorizSys] [float] NULL,[LocationOfProjPlaneDefMode] <#BYTE#> NULL,[LonOrigOfLocalHorizSys] [float] NULL,[PerspCenterGeocX] [float] NULL,[PerspCenterGeocY] [float] NULL,[PerspCenterGeocZ] [float] NULL,[PerspCenterHeight] [float] NULL,[PerspCenterLat] [float] NULL,[PerspCenterLon] [float] NULL,[PerspCenterXEast] [float] NULL,[PerspCenterYNorth] [float] NULL,[PerspCenterZUp] [float] NULL,[RefCoordSysDefMode] <#BYTE#> NULL,[RotAboutXAxis] [float] NULL,[RotAboutYAxis] [float] NULL,[RotAboutZAxis] [float] NULL,[SwingAng] [float] NULL,[TiltAng] [float] NULL,[ExtendProjMatrix1] [float] NULL,[ExtendProjMatrix2] [float] NULL,[ExtendProjMatrix3] [float] NULL,[ExtendProjMatrix4] [float] NULL,[ExtendProjMatrix5] [float] NULL,[ExtendProjMatrix6] [float] NULL,[ExtendProjMatrix7] [float] NULL,[ExtendProjMatrix8] [float] NULL,[ExtendProjMatrix9] [float] NULL,[ExtendProjMatrix10] [float] NULL,[ExtendProjMatrix11] [float] NULL,[ExtendProjMatrix12] [float] NULL,[ExtendProjMatrix13] [float] NULL,[ExtendProjMatrix14] [float] NULL,[ExtendProjMatrix15] [float] NULL,[ExtendProjMatrix16] [float] NULL,[VerticalDatum] <#SMALLINT#> NULL,[UndulationModel] <#SMALLINT#> NULL,[AverageUndulation] [float] NULL,[NamedGeodeticDatum] [nvarchar](100) NULL,CONSTRAINT PK_GCoordSystem PRIMARY KEY ([CSGUID]) )";
        public const int CreateGAliasTableId = 4;
        /// <summary>
        /// Primary key on TableType alone means only one table name can be stored per table type.
        /// </summary>
        public const string CreateGAliasTable = "CREATE TABLE [GAliasTable]([TableType] <#sysname#> NOT NULL, [TableName] <#sysname#> NOT NULL, CONSTRAINT PK_GAliasTable PRIMARY KEY ([TableType]) )";
        public const int CreateGParametersId = 5;
        /// <summary>
        /// Parameter name and value are both NOT NULL, and the name is the key, so storing a
        /// parameter a second time needs an update rather than another insert.
        /// </summary>
        public const string CreateGParameters = "CREATE TABLE [GParameters]([GPARAMETER] <#VARCHAR#>(255) NOT NULL,[GVALUE] <#VARCHAR#>(255) NOT NULL,CONSTRAINT PK_GParameters PRIMARY KEY ([GPARAMETER]) )";
        public const int CreateGFieldMappingId = 6;
        /// <summary>
        /// Keyed on the table and column pair. SelectGeometryFields and SelectGeometryField
        /// inner-join to this table, so a geometry field with no mapping row here drops out of
        /// their results.
        /// </summary>
        public const string CreateGFieldMapping = "CREATE TABLE [GFieldMapping]([TABLE_NAME] <#sysname#> NOT NULL,[COLUMN_NAME] <#sysname#> NOT NULL,[DATA_TYPE] <#INTEGER#> NULL,[DATA_SUBTYPE] <#INTEGER#> NULL,[CSGUID] <#uniqueidentifier#> NULL,[AUTOINCREMENT] <#BIT#> NULL,[NATIVE_GEOMETRY] <#sysname#> NULL,[NATIVE_SRID] <#INTEGER#> NULL,CONSTRAINT PK_GFieldMapping PRIMARY KEY([TABLE_NAME], [COLUMN_NAME]))";
        public const int CreateModificationLogId = 7;
        public const string CreateModificationLog = "CREATE TABLE [ModificationLog]([ModificationNumber] <#COUNTER#> NOT NULL,[Type] <#TINYINT#> NULL,[ModifiedTableID] <#INTEGER#> NULL,[KeyValue1] <#VARCHAR#>(255) NULL,[KeyValue2] <#VARCHAR#>(255) NULL,[KeyValue3] <#VARCHAR#>(255) NULL,[KeyValue4] <#VARCHAR#>(255) NULL,[KeyValue5] <#VARCHAR#>(255) NULL,[KeyValue6] <#VARCHAR#>(255) NULL,[KeyValue7] <#VARCHAR#>(255) NULL,[KeyValue8] <#VARCHAR#>(255) NULL,[KeyValue9] <#VARCHAR#>(255) NULL,[KeyValue10] <#VARCHAR#>(255) NULL,[SESSIONID] <#INTEGER#> NULL DEFAULT (@@spid),[ModifiedDate] [datetime] NOT NULL DEFAULT (getdate()),CONSTRAINT PK_ModificationLog PRIMARY KEY ([ModificationNumber]) )";
        public const int CreateGPickListsId = 8;
        /// <summary>
        /// Uses fixed SQL types with no &lt;#...#&gt; markers, unlike most of the metadata tables,
        /// and is keyed on the feature and field pair.
        /// </summary>
        public const string CreateGPickLists = "CREATE TABLE [GPickLists]([FeatureName] [nvarchar](255) NOT NULL,[FieldName] [nvarchar](255) NOT NULL,[PickListTableName] [nvarchar](255) NULL,[ValueFieldName] [nvarchar](255) NULL,[DescriptionFieldName] [nvarchar](255) NULL,[FilterClause] [nvarchar](255) NULL,CONSTRAINT PK_GPickLists PRIMARY KEY ([FeatureName],[FieldName]) )";
        public const int CreateGQueueId = 9;
        /// <summary>
        /// Created explicitly in the dbo schema with fixed types. TableName is the primary key, so
        /// each table can appear in only one row.
        /// </summary>
        public const string CreateGQueue = "CREATE TABLE [dbo].[GQueue]([QueueName] [nvarchar](64) NULL,[TableName] [sysname] NOT NULL,[Qeditemdcsfieldname] [nvarchar](255) NULL,[Qedstsfieldname] [sysname] NOT NULL,[Qedcreator] [nvarchar](255) NULL,[Qednumgeomfieldnames] [int] NULL,[Qeduseformbrgeomfieldnames] [varbinary](1) NULL,[Qedaddgeomfieldnames] [varbinary](1) NULL,[Qednumstatuslist] [int] NULL,[Qedstatuslistnamevalue] [varbinary](1) NULL,[Qedsortfieldname] [nvarchar](255) NULL,[Qedsortascending] [int] NULL,[Readonlyfieldnames] [varbinary](1) NULL,[Nondisplayablefieldnames] [varbinary](1) NULL,[Nonlocatablefieldnames] [varbinary](1) NULL,CONSTRAINT PK_GQueue PRIMARY KEY ([TableName]) )";
        public const int CreateGTileIndexesId = 10;
        /// <summary>
        /// Keyed on schema, table and geometry column, so each geometry column has at most one row.
        /// The X_TILES and Y_TILES counts sit alongside the XLO, XHI, YLO and YHI bounds.
        /// </summary>
        public const string CreateGTileIndexes = "CREATE TABLE [dbo].[GTileIndexes]([TABLE_SCHEMA] [sysname] NOT NULL,[TABLE_NAME] [sysname] NOT NULL,[GEOMETRY_COLUMN_NAME] [sysname] NOT NULL,[TILE_COLUMN_NAME] [sysname] NOT NULL,[TILE_TABLE_SCHEMA] [nvarchar](255) NULL,[TILE_TABLE_NAME] [nvarchar](255) NULL,[FILTER_OPTIONS] [int] NULL,[X_TILES] [int] NULL,[Y_TILES] [int] NULL,[XLO] [float] NULL,[XHI] [float] NULL,[YLO] [float] NULL,[YHI] [float] NULL,CONSTRAINT PK_GTileIndexes PRIMARY KEY ([TABLE_SCHEMA],[TABLE_NAME],[GEOMETRY_COLUMN_NAME]) )";
        public const int CreateGIndexColumnsId = 11;
        /// <summary>
        /// The defaults let an insert omit OBJECT_SCHEMA ('dbo', which matches DefaultSchema),
        /// COLUMN_POSITION (1) and INDEX_TYPE ('P').
        /// </summary>
        public const string CreateGIndexColumns = "CREATE TABLE [GIndexColumns]([OBJECT_SCHEMA] <#sysname#> NOT NULL DEFAULT ('dbo'),[OBJECT_NAME] <#sysname#> NOT NULL,[INDEX_NAME] <#NVARCHAR#>(64) NOT NULL,[COLUMN_NAME] <#sysname#> NOT NULL,[COLUMN_POSITION] <#smallint#> NOT NULL DEFAULT ((1)),[INDEX_TYPE] <#CHAR#>(1) NULL DEFAULT ('P'),[BASE_OBJECT_SCHEMA] [nvarchar](255) NULL,[BASE_OBJECT_NAME] [nvarchar](255) NULL,[BASE_COLUMN_NAME] [nvarchar](255) NULL,CONSTRAINT PK_GIndexColumns PRIMARY KEY CLUSTERED([OBJECT_SCHEMA],[OBJECT_NAME],[INDEX_NAME],[COLUMN_NAME]))";
        public const int CreateBinary2SqlGeographyId = 12;
        /// <summary>
        /// Scalar function that converts a varbinary(max) blob to geography with CAST. It is paired
        /// with SqlGeography2Binary, which converts in the other direction.
        /// </summary>
        public const string CreateBinary2SqlGeography = "CREATE FUNCTION [dbo].[Binary2SqlGeography] (@Blob varbinary(max)) RETURNS geography AS BEGIN RETURN CAST(@Blob AS geography); END";
        public const int CreateBinary2SqlGeometryId = 13;
        /// <summary>
        /// Same as Binary2SqlGeography, but for the planar geometry type.
        /// </summary>
        public const string CreateBinary2SqlGeometry = "CREATE FUNCTION [dbo].[Binary2SqlGeometry] (@Blob varbinary(max)) RETURNS geometry AS BEGIN RETURN CAST(@Blob AS geometry); END";
        public const int CreateSqlGeography2BinaryId = 14;
        /// <summary>
        /// Reverse of Binary2SqlGeography. It turns a geography value back into varbinary(max) with
        /// CAST.
        /// </summary>
        public const string CreateSqlGeography2Binary = "CREATE FUNCTION [dbo].[SqlGeography2Binary] (@Blob geography) RETURNS varbinary(max) AS BEGIN RETURN CAST(@Blob AS varbinary(max)); END";
        public const int CreateSqlGeometry2BinaryId = 15;
        /// <summary>
        /// Reverse of Binary2SqlGeometry for the geometry type.
        /// </summary>
        public const string CreateSqlGeometry2Binary = "CREATE FUNCTION [dbo].[SqlGeometry2Binary] (@Blob geometry) RETURNS varbinary(max) AS BEGIN RETURN CAST(@Blob AS varbinary(max)); END";
        public const int CreateFeatureTableId = 16;
        /// <summary>
        /// Three %s slots, in this order: the table name, the SQL type for the
        /// &lt;#GEOMETRY_SPA#&gt; column, and the suffix of the primary key constraint name. For
        /// example, passing Roads three times, with a type in the middle, gives the constraint
        /// PK_Roads.
        /// </summary>
        public const string CreateFeatureTable = "CREATE TABLE %s ([<#GDO_ID#>] <#COUNTER#> NOT NULL, [<#GEOMETRY#>] <#VARBINARY(MAX)#>, [<#GEOMETRY_SPA#>] %s, CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )";
        public const int CreateInsertTriggerId = 17;
        /// <summary>
        /// Thirteen slots are not needed here; this one has seven. The first three name the trigger
        /// as schema.table_column_ins, the next two give the schema and table it is attached to,
        /// and the last two are the columns tested. Going by its own message, an inserted row with
        /// the sixth-slot column NULL and the seventh-slot column set is rejected. RAISERROR uses
        /// severity 0, which is informational only, so the rejection comes from ROLLBACK
        /// TRANSACTION, which undoes the whole insert statement.
        /// </summary>
        public const string CreateInsertTrigger = "CREATE TRIGGER [%s].[%s_%s_ins] ON [%s].[%s] AFTER INSERT AS BEGIN SET NOCOUNT ON; IF EXISTS (SELECT NULL FROM INSERTED WHERE INSERTED.[%s] IS NULL AND INSERTED.[%s] IS NOT NULL) BEGIN RAISERROR ('Unsupported. Cannot specify value for GDO column only, native column value must also be provided.', 0, 1) ROLLBACK TRANSACTION END END";
        public const int CreateUpdateTriggerId = 18;
        /// <summary>
        /// Thirteen slots. Slots 1 to 5 name the trigger and its table, as in the insert trigger.
        /// If the slot-6 column changed but the slot-7 column did not, the slot-9 column is set to
        /// NULL in table 8 for the rows matched through slots 10 to 12. If slot 6 did not change
        /// but slot 13 did, the update is rolled back. A single UPDATE touching both columns passes
        /// through unchanged.
        /// </summary>
        public const string CreateUpdateTrigger = "CREATE TRIGGER [%s].[%s_%s_upd] ON [%s].[%s] AFTER UPDATE AS BEGIN SET NOCOUNT ON; IF UPDATE([%s]) BEGIN IF NOT UPDATE([%s]) BEGIN UPDATE [%s] SET [%s] = NULL WHERE EXISTS (SELECT NULL FROM INSERTED WHERE INSERTED.[%s] = [%s].[%s]) END END ELSE IF UPDATE([%s]) BEGIN RAISERROR ('Unsupported. Cannot specify value for GDO column only, native column value must also be provided.', 0, 1) ROLLBACK TRANSACTION END END";
        public const int CreateIdTableId = 19;
        /// <summary>
        /// Creates a one-column table holding only &lt;#GDO_ID#&gt; as a plain integer, with no key
        /// or identity, so duplicate ids are not prevented.
        /// </summary>
        public const string CreateIdTable = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )";
        public const int DropTableId = 20;
        /// <summary>
        /// The &lt;#IF_EXISTS#&gt; marker sits between DROP TABLE and the name, so whether a
        /// missing table raises an error depends on what that marker becomes.
        /// </summary>
        public const string DropTable = "DROP TABLE <#IF_EXISTS#> %s";
        public const int SelectFeatureId = 21;
        /// <summary>
        /// The feature name is placed inside single quotes, so a name containing a quote must be
        /// escaped by the caller before filling the slot. Rows whose GeometryType is -1 are left
        /// out.
        /// </summary>
        public const string SelectFeature = "SELECT * FROM [<#GFeatures#>] WHERE [<#FeatureName#>]='%s' AND [GeometryType]<>-1";
        public const int SelectFeaturesId = 22;
        /// <summary>
        /// Lists every feature except those with GeometryType -1, returning only name and type.
        /// </summary>
        public const string SelectFeatures = "SELECT [<#FeatureName#>], [GeometryType] FROM [<#GFeatures#>] WHERE [GeometryType]<>-1";
        public const int SelectGeometryPropertiesId = 23;
        /// <summary>
        /// An old-style comma join between GeometryProperties and FieldLookup, filtered to one
        /// feature and matched on IndexID. It returns the columns of both tables for every geometry
        /// field of that feature.
        /// </summary>
        public const string SelectGeometryProperties = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
        public const int SelectFieldGeometryPropertiesId = 24;
        /// <summary>
        /// Same join as SelectGeometryProperties, narrowed to a single field. The slots are the
        /// feature name first, then the field name.
        /// </summary>
        public const string SelectFieldGeometryProperties = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
        public const int SelectAttributePropertiesId = 25;
        /// <summary>
        /// Attribute counterpart of SelectGeometryProperties. Geometry fields have no
        /// AttributeProperties row, so they drop out of this inner join.
        /// </summary>
        public const string SelectAttributeProperties = "SELECT * FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
        public const int SelectParameterId = 26;
        /// <summary>
        /// The filter column is written GParameter while the table declares GPARAMETER. Whether
        /// that matches depends on the database collation being case-insensitive.
        /// </summary>
        public const string SelectParameter = "SELECT * FROM [GParameters] WHERE [GParameter]='%s'";
        public const int SelectLastUidId = 27;
        /// <summary>
        /// MAX over the &lt;#GDO_ID#&gt; column of the named table returns a single row, which
        /// holds NULL when the table is empty.
        /// </summary>
        public const string SelectLastUid = "SELECT <#MAX#>([<#GDO_ID#>]) <#AS#> <#LASTUID#> FROM %s";
        public const int SelectKeyFieldsId = 28;
        /// <summary>
        /// The %d slot is compared with IsKeyField. A field also counts as a key when its
        /// description is exactly 'Primary Key': LIKE with no wildcards acts as an equality test,
        /// with case handling set by collation.
        /// </summary>
        public const string SelectKeyFields = "SELECT [<#FieldName#>] FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND (<#AP#>.[<#IsKeyField#>]=%d OR <#AP#>.[<#FieldDescription#>] LIKE 'Primary Key') AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
        public const int SelectGeometryFieldsId = 29;
        /// <summary>
        /// Three-way join. FieldLookup supplies the name, GeometryProperties supplies the type and
        /// coordinate-system GUID, and GFieldMapping supplies the native column type and SRID. The
        /// joins to GFieldMapping use FeatureName and FieldName directly, not the &lt;#...#&gt;
        /// markers.
        /// </summary>
        public const string SelectGeometryFields = "SELECT [<#FieldName#>],[GeometryType],[GCoordSystemGUID],[NATIVE_GEOMETRY], [NATIVE_SRID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#>, [GFieldMapping] <#FM#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>] AND <#FL#>.[FeatureName]=<#FM#>.[TABLE_NAME] AND <#FL#>.[FieldName]=<#FM#>.[COLUMN_NAME]";
        public const int SelectGeometryFieldId = 30;
        /// <summary>
        /// Single-field version of SelectGeometryFields. The slots are the feature name, then the
        /// field name.
        /// </summary>
        public const string SelectGeometryField = "SELECT [<#FieldName#>],[GeometryType],[GCoordSystemGUID],[NATIVE_GEOMETRY], [NATIVE_SRID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#>, [GFieldMapping] <#FM#> WHERE <#FL#>.[<#FeatureName#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>] AND <#FL#>.[FeatureName]=<#FM#>.[TABLE_NAME] AND <#FL#>.[FieldName]=<#FM#>.[COLUMN_NAME]";
        public const int SelectNativeGeometryColumnsId = 31;
        /// <summary>
        /// Reads the SQL Server catalog compatibility views to list geometry and geography columns
        /// of user tables ('U') and views ('V'). The slots are the schema name, then the object
        /// name. The output aliases tablename and typename match TypeNameColumn, and the column
        /// alias is the same marker as GeometryColumnToken.
        /// </summary>
        public const string SelectNativeGeometryColumns = "select o.name as tablename, c.name as <#geometrycolumn#>, t.name as typename from sysobjects o, syscolumns c, systypes t, sys.schemas s where o.type in ('U','V') and (t.name='geometry' or t.name='geography') and s.name='%s' and o.name='%s' and o.uid = s.schema_id and o.id = c.id and c.xusertype=t.xusertype";
        public const int SelectClusteredKeyColumnsId = 32;
        /// <summary>
        /// In sysindexkeys, indid 1 is the clustered index, so this returns the names of the
        /// clustered-key columns. Both slots take the table name. The lookup is by object name
        /// alone, with no schema condition.
        /// </summary>
        public const string SelectClusteredKeyColumns = "SELECT [name] FROM syscolumns WHERE [id] IN (SELECT [id] FROM sysobjects WHERE [name]='%s') AND colid IN (SELECT SIK.colid FROM sysindexkeys SIK JOIN sysobjects SO ON SIK.[id] = SO.[id] WHERE SIK.indid = 1  AND SO.[name] = '%s')";
        public const int SelectSpatialIndexBoundsId = 33;
        /// <summary>
        /// Returns each spatial index name on the object together with its tessellation bounding
        /// box, aliased XMIN, YMIN, XMAX and YMAX. The slots are the schema, then the object name.
        /// Indexes without a bounding box, such as those on geography, give NULL bounds.
        /// </summary>
        public const string SelectSpatialIndexBounds = "select si.name,t.bounding_box_xmin AS XMIN,t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX,t.bounding_box_ymax AS YMAX from sys.spatial_index_tessellations t,sys.spatial_indexes si,sys.objects o,sys.schemas s where s.name='%s' and o.name='%s' and t.object_id=o.object_id and si.object_id=o.object_id and s.schema_id=o.schema_id";
        public const int SelectGeometryExtentId = 34;
        /// <summary>
        /// STEnvelope returns a rectangle whose first point is the lower-left corner and whose
        /// third point is the upper-right corner. Taking MIN of point 1 and MAX of point 3 across
        /// all rows gives the overall extent. The first four slots are the column and the fifth is
        /// the table. STEnvelope is a geometry method, so this suits geometry columns.
        /// </summary>
        public const string SelectGeometryExtent = "select min(%s.STEnvelope().STPointN(1).STX) AS XMIN,min(%s.STEnvelope().STPointN(1).STY) AS YMIN,max(%s.STEnvelope().STPointN(3).STX) AS XMAX,max(%s.STEnvelope().STPointN(3).STY) AS YMAX from %s";
        public const int SelectSridId = 35;
        /// <summary>
        /// TOP 1 with no ORDER BY reads whichever row comes first, which assumes every row shares
        /// one SRID. An empty table returns no row at all rather than NULL.
        /// </summary>
        public const string SelectSrid = "SELECT TOP 1 %s.STSrid SRID from %s";
        public const int SelectAllId = 36;
        /// <summary>
        /// Unfiltered read of the whole table or view named in the slot.
        /// </summary>
        public const string SelectAll = "SELECT * FROM %s";
        public const int SelectAllWhereId = 37;
        /// <summary>
        /// The second slot is inserted as raw SQL after WHERE, so it must be a complete condition.
        /// </summary>
        public const string SelectAllWhere = "SELECT * FROM %s WHERE %s";
        public const int SelectJoinStructureId = 38;
        /// <summary>
        /// WHERE 1=0 makes the query return no rows. Only the column structure of the joined result
        /// comes back, which is enough to learn the combined schema. The slots are the two tables,
        /// then the join column on each side.
        /// </summary>
        public const string SelectJoinStructure = "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s";
        public const int SelectByUidId = 39;
        /// <summary>
        /// The slots are the table, the id column and the numeric id. The %d slot means the id is
        /// written without quotes.
        /// </summary>
        public const string SelectByUid = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
        public const int SelectByExtentId = 40;
        /// <summary>
        /// Overlap test against per-row bounding columns named &lt;#GEOMETRY#&gt;_XLO, _XHI, _YLO
        /// and _YHI. Slots 2 to 5 are compared with XHI, XLO, YHI and YLO in that order, so they
        /// take min x, max x, min y and max y. Because the comparisons are strict, a row whose box
        /// only touches the window is excluded: with XHI 10 and a window min x of 10, 10&gt;10 is
        /// false.
        /// </summary>
        public const string SelectByExtent = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
        public const int SelectByExtentWhereId = 41;
        /// <summary>
        /// Same overlap test as SelectByExtent, with an extra condition in the second slot, placed
        /// in parentheses so an OR inside it cannot escape the AND.
        /// </summary>
        public const string SelectByExtentWhere = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
        public const int SelectAllOrderedId = 42;
        /// <summary>
        /// Reads every row in the order given by the second slot.
        /// </summary>
        public const string SelectAllOrdered = "SELECT * FROM %s <#GEO#> ORDER BY %s";
        public const int SelectWhereOrderedId = 43;
        /// <summary>
        /// The condition is parenthesized before ORDER BY so its operators cannot interfere with
        /// the rest of the statement.
        /// </summary>
        public const string SelectWhereOrdered = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s";
        public const int SelectCoordSystemId = 44;
        /// <summary>
        /// The slot is written without quotes, so the value passed in must already be a quoted GUID
        /// literal.
        /// </summary>
        public const string SelectCoordSystem = "SELECT CSGUID FROM GCoordSystem WHERE CSGUID=%s";
        public const int SelectFilterWithConditionId = 45;
        /// <summary>
        /// Slots in order: the table, text between the alias and WHERE, a condition, the spatial
        /// column, the spatial type name (SqlGeometryType or SqlGeographyType), ten coordinates
        /// forming five corners, the SRID, and trailing text. The ring must close, so the fifth
        /// corner repeats the first. Filter() is an index-based test that can return rows that do
        /// not truly intersect, so exact results need a further check.
        /// </summary>
        public const string SelectFilterWithCondition = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
        public const int SelectJoinFilterWithConditionId = 46;
        /// <summary>
        /// Join form of SelectFilterWithCondition. The second table is aliased V, and the last two
        /// slots before the trailing text join the spatial table's column to V's column.
        /// </summary>
        public const string SelectJoinFilterWithCondition = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
        public const int SelectFilterId = 47;
        /// <summary>
        /// Spatial window filter with no extra condition. Slot order is otherwise the same as
        /// SelectFilterWithCondition.
        /// </summary>
        public const string SelectFilter = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
        public const int SelectJoinFilterId = 48;
        /// <summary>
        /// Join form of SelectFilter. The join condition on V comes after the spatial filter.
        /// </summary>
        public const string SelectJoinFilter = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
        public const int SelectFilterWithClauseAndConditionId = 49;
        /// <summary>
        /// Carries both a parenthesized clause and a condition ahead of the spatial filter. Their
        /// slots come right after the between-alias-and-WHERE slot, clause first.
        /// </summary>
        public const string SelectFilterWithClauseAndCondition = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
        public const int SelectJoinFilterWithClauseAndConditionId = 50;
        /// <summary>
        /// Join form of SelectFilterWithClauseAndCondition, with slot order matching it and the two
        /// V join columns placed before the trailing text.
        /// </summary>
        public const string SelectJoinFilterWithClauseAndCondition = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  AND <#GEO#>.%s=V.%s %s";
        public const int SelectFilterWithClauseId = 51;
        /// <summary>
        /// Parenthesized clause plus spatial filter, with no separate condition.
        /// </summary>
        public const string SelectFilterWithClause = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
        public const int SelectJoinFilterWithClauseId = 52;
        /// <summary>
        /// Join form of SelectFilterWithClause.
        /// </summary>
        public const string SelectJoinFilterWithClause = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 AND <#GEO#>.%s=V.%s %s";
        public const int SelectWithConditionId = 53;
        /// <summary>
        /// Non-spatial read. The first slot after the table is the condition and the second is
        /// trailing text. Its text is identical to SelectWithClause.
        /// </summary>
        public const string SelectWithCondition = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
        public const int SelectJoinWithConditionId = 54;
        /// <summary>
        /// Join form of SelectWithCondition. Its text is identical to SelectJoinWithClause.
        /// </summary>
        public const string SelectJoinWithCondition = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
        public const int SelectPlainId = 55;
        /// <summary>
        /// The slot after the alias is appended as is, so an empty string yields a plain full read.
        /// </summary>
        public const string SelectPlain = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
        public const int SelectJoinPlainId = 56;
        /// <summary>
        /// The join through V is the only WHERE condition. The last slot is trailing text.
        /// </summary>
        public const string SelectJoinPlain = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";
        public const int SelectWithClauseAndConditionId = 57;
        /// <summary>
        /// The clause and condition are joined with AND without parentheses, so either one
        /// containing OR must be parenthesized by the caller.
        /// </summary>
        public const string SelectWithClauseAndCondition = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
        public const int SelectJoinWithClauseAndConditionId = 58;
        /// <summary>
        /// Join form of SelectWithClauseAndCondition, with the same lack of parentheses around the
        /// first two conditions.
        /// </summary>
        public const string SelectJoinWithClauseAndCondition = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";
        public const int SelectWithClauseId = 59;
        /// <summary>
        /// Same text as SelectWithCondition, so the two ids produce identical SQL.
        /// </summary>
        public const string SelectWithClause = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
        public const int SelectJoinWithClauseId = 60;
        /// <summary>
        /// Same text as SelectJoinWithCondition.
        /// </summary>
        public const string SelectJoinWithClause = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";
        public const int DeleteByUidId = 61;
        /// <summary>
        /// The slots are the table, the id column and the numeric id. An id that matches nothing
        /// deletes nothing and raises no error.
        /// </summary>
        public const string DeleteByUid = "DELETE FROM %s WHERE %s=%d";
        public const int DeleteFeatureGeometryPropertiesId = 62;
        /// <summary>
        /// Finds the IndexID values through FieldLookup, so it must run before
        /// DeleteFeatureFieldLookup. The foreign key from GeometryProperties to FieldLookup also
        /// blocks removing those FieldLookup rows while these rows still exist.
        /// </summary>
        public const string DeleteFeatureGeometryProperties = "DELETE FROM [GeometryProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#FeatureName#>]='%s')";
        public const int DeleteFeatureAttributePropertiesId = 63;
        /// <summary>
        /// Also resolves IndexID through FieldLookup, so it too must run before the FieldLookup
        /// rows are deleted. Run afterwards, it would match nothing and leave orphaned rows.
        /// </summary>
        public const string DeleteFeatureAttributeProperties = "DELETE FROM [AttributeProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#FeatureName#>]='%s')";
        public const int DeleteFeatureFieldLookupId = 64;
        /// <summary>
        /// Should run after both property deletes for the same feature, for the reasons given at
        /// those templates.
        /// </summary>
        public const string DeleteFeatureFieldLookup = "DELETE FROM [FieldLookup] WHERE [<#FeatureName#>]='%s'";
        public const int DeleteFeatureId = 65;
        /// <summary>
        /// Removes the GFeatures row itself. No other template here references GFeatures by key, so
        /// its position in the delete sequence is not forced by a constraint.
        /// </summary>
        public const string DeleteFeature = "DELETE FROM [GFeatures] WHERE [<#FeatureName#>]='%s'";
        public const int DeleteFeatureFieldMappingId = 66;
        /// <summary>
        /// Removes every GFieldMapping row for the table, across all of its columns.
        /// </summary>
        public const string DeleteFeatureFieldMapping = "DELETE FROM [GFieldMapping] WHERE [TABLE_NAME]='%s'";
        public const int DeleteFieldGeometryPropertiesId = 67;
        /// <summary>
        /// Single-field version of DeleteFeatureGeometryProperties, with the feature in the first
        /// slot and the field in the second. It must likewise run before DeleteFieldLookup.
        /// </summary>
        public const string DeleteFieldGeometryProperties = "DELETE FROM [GeometryProperties] WHERE [IndexID] in ( SELECT [IndexID] FROM [FieldLookup] WHERE ([<#FeatureName#>]='%s') AND ([<#FieldName#>]='%s') )";
        public const int DeleteFieldAttributePropertiesId = 68;
        /// <summary>
        /// Single-field version of DeleteFeatureAttributeProperties. It must run before
        /// DeleteFieldLookup so the IndexID can still be found.
        /// </summary>
        public const string DeleteFieldAttributeProperties = "DELETE FROM [AttributeProperties] WHERE [IndexID] in ( SELECT [IndexID] FROM [FieldLookup] WHERE ([<#FeatureName#>]='%s') AND ([<#FieldName#>] ='%s') )";
        public const int DeleteFieldLookupId = 69;
        /// <summary>
        /// Removes the lookup row last, once both property deletes for this field have run.
        /// </summary>
        public const string DeleteFieldLookup = "DELETE FROM [FieldLookup] WHERE ([<#FeatureName#>]='%s') AND ([<#FieldName#>]='%s')";
        public const int DeleteFieldMappingId = 70;
        /// <summary>
        /// The slots are the table, then the column, matching the two-part primary key of
        /// GFieldMapping.
        /// </summary>
        public const string DeleteFieldMapping = "DELETE FROM [GFieldMapping] WHERE [TABLE_NAME]='%s' AND [COLUMN_NAME]='%s'";
        public const int UpdateFeatureGeometryTypeId = 71;
        /// <summary>
        /// The %d slot comes before the feature name, following the order in the text rather than
        /// the order of the WHERE clause.
        /// </summary>
        public const string UpdateFeatureGeometryType = "UPDATE [GFeatures] SET [GeometryType]=%d WHERE [<#FeatureName#>]='%s'";
        public const int UpdateGeometryColumnsTypeId = 72;
        /// <summary>
        /// Targets a GEOMETRY_COLUMNS table not created by any template here. Rows are selected by
        /// catalog, schema and table name through the &lt;#G_TABLE_...#&gt; markers.
        /// </summary>
        public const string UpdateGeometryColumnsType = "UPDATE [GEOMETRY_COLUMNS] SET [GEOMETRY_TYPE]=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";
        public const int UpdateLastUidId = 73;
        /// <summary>
        /// Same row selection as UpdateGeometryColumnsType, but it stores a LASTUID value. The %d
        /// slot comes first, then catalog, schema and table.
        /// </summary>
        public const string UpdateLastUid = "UPDATE GEOMETRY_COLUMNS SET LASTUID=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";
        public const int UpdateStatisticsId = 74;
        /// <summary>
        /// Refreshes the query-optimizer statistics for the table named in the slot.
        /// </summary>
        public const string UpdateStatistics = "UPDATE STATISTICS %s";
        public const int UpdateRecordId = 75;
        /// <summary>
        /// The second slot is a ready-made SET list such as a=1,b=2. The last slot is written
        /// without quotes, so string key values must be quoted beforehand.
        /// </summary>
        public const string UpdateRecord = "UPDATE %s SET %s WHERE %s=%s";
        public const int InsertGeometryPropertiesId = 76;
        /// <summary>
        /// INSERT ... SELECT from FieldLookup, so the FieldLookup row for this feature and field
        /// must already exist. If it does not, the SELECT finds nothing and zero rows are inserted
        /// without an error. The slots are the primary flag, the type, the GUID as a raw literal,
        /// then the feature and the field.
        /// </summary>
        public const string InsertGeometryProperties = "INSERT INTO [GeometryProperties] ([IndexID], [PrimaryGeometryFlag], [GeometryType], [GCoordSystemGUID], [<#FieldDescription#>]) SELECT [IndexID],%d,%d,%s,''  FROM [FieldLookup]   WHERE ([FieldLookup].[<#FeatureName#>]='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
        public const int InsertAttributePropertiesId = 77;
        /// <summary>
        /// Also INSERT ... SELECT from FieldLookup, with the same need for an existing lookup row.
        /// The slots are the key flag, the format (quoted), the type, the displayable flag, the
        /// precision, then the feature and the field. The description is fixed to an empty string.
        /// </summary>
        public const string InsertAttributeProperties = "INSERT INTO [AttributeProperties] ([IndexID],[<#IsKeyField#>],[<#FieldDescription#>],[<#FieldFormat#>], [<#FieldType#>],[<#IsFieldDisplayable#>],[<#FieldPrecision#>]) SELECT [IndexID],%d,'','%s',%d,%d,%d  FROM [FieldLookup]   WHERE ([FieldLookup].[<#FeatureName#>]='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
        public const int InsertFieldLookupId = 78;
        /// <summary>
        /// IndexID is left to the database. Run this before either property insert for the same
        /// field.
        /// </summary>
        public const string InsertFieldLookup = "INSERT INTO [FieldLookup] ([<#FeatureName#>],[<#FieldName#>]) VALUES('%s','%s')";
        public const int InsertFeatureId = 79;
        /// <summary>
        /// The description is fixed to an empty string. The slots are the feature name, the
        /// geometry type and the primary geometry field name.
        /// </summary>
        public const string InsertFeature = "INSERT INTO [GFeatures] ([<#FeatureName#>],[GeometryType],  [PrimaryGeometryFieldName],[<#FeatureDescription#>]) VALUES('%s',%d,'%s','')";
        public const int InsertDefaultCoordSystemId = 80;
        /// <summary>
        /// The VALUES list is positional. The slot fills CSGUID, 2 goes to CSGUIDTYPE, NULL to
        /// Name, 'Default' to Description and 0 to BaseStorageType. The sixteen Stor2CompMatrix
        /// columns then get 1 at positions 1, 6, 11 and 16 and 0 elsewhere. After that come
        /// HeightStorageType 0, LonNormStorageOpt NULL, GeodeticDatum 0, Ellipsoid 21,
        /// EquatorialRadius and InverseFlattening, and the remaining columns are NULL.
        /// </summary>
        public const string InsertDefaultCoordSystem = "INSERT INTO [GCoordSystem] VALUES(%s,2,NULL,'Default',0, 1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,1, 0,NULL,0,21,6378137,298.257223563011,0,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL)";
        public const int InsertFieldMappingId = 81;
        /// <summary>
        /// DATA_TYPE is a %d slot, while DATA_SUBTYPE, CSGUID, AUTOINCREMENT, NATIVE_GEOMETRY and
        /// NATIVE_SRID are raw %s slots. That lets callers pass NULL, but non-null strings must
        /// arrive already quoted.
        /// </summary>
        public const string InsertFieldMapping = "INSERT INTO [GFieldMapping] ([TABLE_NAME],[COLUMN_NAME],[DATA_TYPE],[DATA_SUBTYPE], [CSGUID],[AUTOINCREMENT],[NATIVE_GEOMETRY],[NATIVE_SRID]) VALUES('%s','%s',%d,%s,%s,%s,%s,%s)";
        public const int InsertUidId = 82;
        /// <summary>
        /// SQL Server allows IDENTITY_INSERT ON for only one table per session at a time. Switching
        /// it OFF in the same batch keeps later inserts into other tables possible. The table name
        /// fills the first, second and last slots.
        /// </summary>
        public const string InsertUid = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#GDO_ID#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";
        public const int SelectIdentityId = 83;
        public const string SelectIdentity = "SELECT @@IDENTITY AS '<#GDO_ID#>'";
        public const int InsertRecordId = 84;
        /// <summary>
        /// The column list and the value list must line up one to one. The trailing slot is
        /// appended after VALUES as is.
        /// </summary>
        public const string InsertRecord = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
        public const int InsertRecordWithIdentityId = 85;
        /// <summary>
        /// Same IDENTITY_INSERT ON/OFF bracketing as InsertUid. The table name fills the first,
        /// second and last slots. INTO is left out, which T-SQL accepts.
        /// </summary>
        public const string InsertRecordWithIdentity = "SET IDENTITY_INSERT %s ON INSERT %s (%s) VALUES (%s) SET IDENTITY_INSERT %s OFF";
        public const int DropColumnId = 86;
        /// <summary>
        /// The column name sits between quote markers instead of square brackets, so its quoting
        /// depends on how those markers are filled.
        /// </summary>
        public const string DropColumn = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
        public const int AddStringColumnId = 87;
        /// <summary>
        /// The %d slot gives the maximum string length in characters.
        /// </summary>
        public const string AddStringColumn = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";
        public const int AlterStringColumnId = 88;
        /// <summary>
        /// Changes the length of an existing string column. The statement shape comes from the
        /// &lt;#ALTER#&gt; and &lt;#VARCHAR_LEN#&gt; markers around the column name.
        /// </summary>
        public const string AlterStringColumn = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int AddDateColumnId = 89;
        /// <summary>
        /// The type comes from the &lt;#DATE#&gt; marker.
        /// </summary>
        public const string AddDateColumn = "ALTER TABLE %s ADD [%s] <#DATE#>";
        public const int AddBooleanColumnId = 90;
        /// <summary>
        /// Adds a column typed by the &lt;#BIT#&gt; marker.
        /// </summary>
        public const string AddBooleanColumn = "ALTER TABLE %s ADD [%s] <#BIT#>";
        public const int AddIntegerColumnId = 91;
        /// <summary>
        /// Adds a column typed by the &lt;#INTEGER#&gt; marker.
        /// </summary>
        public const string AddIntegerColumn = "ALTER TABLE %s ADD [%s] <#INTEGER#>";
        public const int AddBigIntColumnId = 92;
        /// <summary>
        /// Unlike the other add-column templates, the column name is not wrapped in brackets, so
        /// any needed quoting must come with the value passed in.
        /// </summary>
        public const string AddBigIntColumn = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int AddFloatColumnId = 93;
        /// <summary>
        /// The type comes from the &lt;#DOUBLE#&gt; marker.
        /// </summary>
        public const string AddFloatColumn = "ALTER TABLE %s ADD [%s] <#DOUBLE#>";
        public const int EqualsConditionId = 94;
        /// <summary>
        /// Condition fragment for use in the WHERE slots above. The number is written bare.
        /// </summary>
        public const string EqualsCondition = "%s=%d";
        public const int RangeConditionId = 95;
        /// <summary>
        /// Both ends are inclusive. With ID, 5, ID and 9 it reads (ID&gt;=5) and (ID&lt;=9) and
        /// matches 5 through 9. The column fills slots 1 and 3.
        /// </summary>
        public const string RangeCondition = "(%s>=%d) and (%s<=%d)";
        public const int GeometryColumnsFilterId = 96;
        /// <summary>
        /// The leading spaces let it be appended directly after WHERE. The slots are catalog,
        /// schema and table, the same selection used by UpdateGeometryColumnsType and
        /// UpdateLastUid.
        /// </summary>
        public const string GeometryColumnsFilter = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
        public const int MaxNameLengthTokenId = 97;
        /// <summary>
        /// The token constants from here on hold single &lt;#...#&gt; markers, so code can refer to
        /// a marker by name instead of repeating the literal.
        /// </summary>
        public const string MaxNameLengthToken = "<#MAX_NAMELENGTH#>";
        public const int XMinTokenId = 98;
        /// <summary>
        /// The lower x bound marker, one of four extent markers alongside YMinToken, XMaxToken and
        /// YMaxToken.
        /// </summary>
        public const string XMinToken = "<#XMIN#>";
        public const int YMinTokenId = 99;
        /// <summary>
        /// The lower y bound marker in the same set of four.
        /// </summary>
        public const string YMinToken = "<#YMIN#>";
        public const int XMaxTokenId = 100;
        /// <summary>
        /// The upper x bound marker.
        /// </summary>
        public const string XMaxToken = "<#XMAX#>";
        public const int YMaxTokenId = 101;
        /// <summary>
        /// The upper y bound marker.
        /// </summary>
        public const string YMaxToken = "<#YMAX#>";
        public const int ShapeTypeTokenId = 102;
        /// <summary>
        /// The shape type marker. It does not appear in any template in this class.
        /// </summary>
        public const string ShapeTypeToken = "<#SHAPETYPE#>";
        public const int GeometryTypeColumnId = 103;
        /// <summary>
        /// A plain column name rather than a marker.
        /// </summary>
        public const string GeometryTypeColumn = "GEOMETRYTYPE";
        public const int GeometryColumnTokenId = 104;
        /// <summary>
        /// Matches the column alias in SelectNativeGeometryColumns.
        /// </summary>
        public const string GeometryColumnToken = "<#geometrycolumn#>";
        public const int FieldNameTokenId = 105;
        /// <summary>
        /// Appears throughout the FieldLookup joins and deletes above.
        /// </summary>
        public const string FieldNameToken = "<#FieldName#>";
        public const int FeatureNameTokenId = 106;
        /// <summary>
        /// The most widely used marker here, covering GFeatures and FieldLookup reads, writes and
        /// deletes.
        /// </summary>
        public const string FeatureNameToken = "<#FeatureName#>";
        public const int LastUidTokenId = 107;
        /// <summary>
        /// Matches the alias in SelectLastUid, so the result column can be found by this name.
        /// </summary>
        public const string LastUidToken = "<#LASTUID#>";
        public const int GdoIdTokenId = 108;
        /// <summary>
        /// Names the id column in CreateFeatureTable, CreateIdTable, SelectLastUid, InsertUid,
        /// SelectIdentity and the unique index template.
        /// </summary>
        public const string GdoIdToken = "<#GDO_ID#>";
        public const int GeometryTokenId = 109;
        /// <summary>
        /// Prefix of the _XLO, _XHI, _YLO and _YHI bounding columns read by the extent queries.
        /// </summary>
        public const string GeometryToken = "<#GEOMETRY#>";
        public const int GeometrySpaTokenId = 110;
        /// <summary>
        /// Column marker for the spatial column created by CreateFeatureTable.
        /// </summary>
        public const string GeometrySpaToken = "<#GEOMETRY_SPA#>";
        public const int NativeGeometryTokenId = 111;
        /// <summary>
        /// The native geometry marker. It is not referenced by any template in this class.
        /// </summary>
        public const string NativeGeometryToken = "<#NATIVE_GEOMETRY#>";
        public const int NativeSridTokenId = 112;
        /// <summary>
        /// The native SRID marker, likewise not used in any template here.
        /// </summary>
        public const string NativeSridToken = "<#NATIVE_SRID#>";
        public const int GValueTokenId = 113;
        /// <summary>
        /// The GVALUE marker, not used by the GParameters templates, which write GVALUE directly.
        /// </summary>
        public const string GValueToken = "<#GVALUE#>";
        public const int GParameterTokenId = 114;
        /// <summary>
        /// The GPARAMETER marker. The GParameters templates spell the column name literally
        /// instead.
        /// </summary>
        public const string GParameterToken = "<#GPARAMETER#>";
        public const int GCoordSystemGuidTokenId = 115;
        /// <summary>
        /// The coordinate-system GUID marker.
        /// </summary>
        public const string GCoordSystemGuidToken = "<#GCOORDSYSTEMGUID#>";
        public const int GeoAliasTokenId = 116;
        /// <summary>
        /// Table alias marker used by the feature reads. The join templates pair it with the
        /// literal alias V.
        /// </summary>
        public const string GeoAliasToken = "<#GEO#>";
        public const int SridColumnId = 117;
        /// <summary>
        /// Matches the SRID alias in SelectSrid.
        /// </summary>
        public const string SridColumn = "SRID";
        public const int NameColumnId = 118;
        /// <summary>
        /// Matches the [name] column returned by SelectClusteredKeyColumns and the si.name column
        /// of SelectSpatialIndexBounds.
        /// </summary>
        public const string NameColumn = "name";
        public const int TypeNameColumnId = 119;
        /// <summary>
        /// Matches the typename alias in SelectNativeGeometryColumns.
        /// </summary>
        public const string TypeNameColumn = "typename";
        /// <summary>
        /// The unique index template that follows combines the &lt;#IDX_#&gt; and &lt;#UID_#&gt;
        /// markers with the slot to form the index name.
        /// </summary>
        public const int CreateUidIndexId = 120;
        /// <summary>
        /// This template indexes the &lt;#GDO_ID#&gt; column of the feature table.
        /// </summary>
        public const string CreateUidIndex = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GDO_ID#>])";
        /// <summary>
        /// Geometry spatial indexes in SQL Server need a BOUNDING_BOX, given here as xmin, ymin,
        /// xmax, ymax in the last four slots. The index name is built as table_column_sindx from
        /// the first two slots.
        /// </summary>
        public const int CreateSpatialIndexWithBoundsId = 121;
        public const string CreateSpatialIndexWithBounds = "CREATE SPATIAL INDEX %s_%s_sindx ON %s( %s ) WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";
        public const int CreateSpatialIndexId = 122;
        /// <summary>
        /// Has no bounding box, which suits geography columns, since SQL Server does not accept
        /// BOUNDING_BOX for them.
        /// </summary>
        public const string CreateSpatialIndex = "CREATE SPATIAL INDEX %s_%s_sindx ON %s( %s ) ";
        public const int CreateGFeaturesIndexId = 123;
        /// <summary>
        /// Adds a unique index on the same column as the primary key declared in CreateGFeatures.
        /// </summary>
        public const string CreateGFeaturesIndex = "CREATE UNIQUE INDEX [<#IDX_#>GFeatures] ON [GFeatures] ([<#FeatureName#>])";
        public const int CreateAttributePropertiesIndexId = 124;
        /// <summary>
        /// The unique index name is built from the &lt;#IDX_#&gt; marker plus the table name, a
        /// pattern shared by the metadata index templates that follow.
        /// </summary>
        public const string CreateAttributePropertiesIndex = "CREATE UNIQUE INDEX [<#IDX_#>AttributeProperties] ON [AttributeProperties] ([IndexID])";
        public const int CreateGeometryPropertiesIndexId = 125;
        /// <summary>
        /// Indexes IndexID in GeometryProperties.
        /// </summary>
        public const string CreateGeometryPropertiesIndex = "CREATE UNIQUE INDEX [<#IDX_#>GeometryProperties] ON [GeometryProperties] ([IndexID])";
        public const int CreateFieldLookupIndexId = 126;
        /// <summary>
        /// Indexes the IndexID key of FieldLookup.
        /// </summary>
        public const string CreateFieldLookupIndex = "CREATE UNIQUE INDEX [<#IDX_#>FieldLookup] ON [FieldLookup] ([IndexID])";
        public const int CreateGCoordSystemIndexId = 127;
        /// <summary>
        /// Indexes CSGUID in GCoordSystem.
        /// </summary>
        public const string CreateGCoordSystemIndex = "CREATE UNIQUE INDEX [<#IDX_#>GCoordSystem] ON [GCoordSystem] ([CSGUID])";
        public const int CreateGAliasTableIndexId = 128;
        /// <summary>
        /// Indexes TableType, matching the GAliasTable primary key.
        /// </summary>
        public const string CreateGAliasTableIndex = "CREATE UNIQUE INDEX [<#IDX_#>GAliasTable] ON [GAliasTable] ([TableType])";
        public const int CreateGParametersIndexId = 129;
        /// <summary>
        /// Indexes GPARAMETER, the GParameters key.
        /// </summary>
        public const string CreateGParametersIndex = "CREATE UNIQUE INDEX [<#IDX_#>GParameters] ON [GParameters] ([GPARAMETER])";
        public const int CreateGFieldMappingIndexId = 130;
        /// <summary>
        /// Two-column unique index matching the GFieldMapping primary key.
        /// </summary>
        public const string CreateGFieldMappingIndex = "CREATE UNIQUE INDEX [<#IDX_#>GFieldMapping] ON [GFieldMapping] ([TABLE_NAME], [COLUMN_NAME])";
        public const int CreateModificationLogIndexId = 131;
        /// <summary>
        /// Indexes ModificationNumber in ModificationLog.
        /// </summary>
        public const string CreateModificationLogIndex = "CREATE UNIQUE INDEX [<#IDX_#>ModificationLog] ON [ModificationLog] ([ModificationNumber])";
        public const int CreateModifiedTablesIndexId = 132;
        /// <summary>
        /// Targets a ModifiedTables table that no template in this class creates, so it can run
        /// only where that table already exists.
        /// </summary>
        public const string CreateModifiedTablesIndex = "CREATE UNIQUE INDEX [<#IDX_#>ModifiedTables] ON [ModifiedTables] ([ModifiedTableID])";
        public const int SystemColumnsId = 133;
        /// <summary>
        /// The three system column markers, separated by CR LF, so splitting on line breaks yields
        /// three names.
        /// </summary>
        public const string SystemColumns = "<#GDO_ID#>\r\n<#GEOMETRY_SPA#>\r\n<#GEOMETRY#>";
        /// <summary>
        /// Equals the highest id, 133, plus one, so an array indexed by id needs this many slots.
        /// </summary>
        public const int CommandCount = 134;
        /// <summary>
        /// Holds the same value as CommandCount.
        /// </summary>
        public const int CommandCountLimit = 134;
        public const string LabelField = "GM_LABEL";
        public const string LabelAngleField = "GM_LABEL_ANGLE";
        /// <summary>
        /// Matches the schema default in CreateGIndexColumns.
        /// </summary>
        public const string DefaultSchema = "dbo";
        /// <summary>
        /// The type name placed in the STGeomFromText slot of the filter templates for planar data,
        /// and compared with in SelectNativeGeometryColumns.
        /// </summary>
        public const string SqlGeometryType = "geometry";
        /// <summary>
        /// The round-earth counterpart of SqlGeometryType.
        /// </summary>
        public const string SqlGeographyType = "geography";
    }
}
