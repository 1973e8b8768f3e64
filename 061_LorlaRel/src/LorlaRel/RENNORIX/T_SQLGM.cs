/*
 * Holds SQL templates for building, querying and maintaining a set of geometry metadata tables,
 * along with the geometry and feature tables they describe. Each statement is paired with an
 * integer ID, and the IDs run without gaps from ID_BEGIN to ID_END. None of the text runs as it
 * stands: <#NAME#> tokens sit where type names, column names and keywords belong, and %s or %d
 * mark C-style value slots that String.Format does not fill. Most metadata hangs off FieldLookup,
 * whose counter IndexID keys GeometryProperties and AttributeProperties, so inserts start at
 * FieldLookup and deletes end there. Geometry tables have an MSSQL layout with bounding-box
 * columns and an MSJET layout with a _SK column, and their statements come in matching pairs.
 */
using System;
using LorlaRel.RENNORIX;
using System.Data.Common;

#region LorlaRel.RENNORIX
namespace LorlaRel.RENNORIX
{
#region GM license
    /// <summary>
    /// This class contains sql statements used by GM layers.
    /// </summary>
    internal class T_SQLGM
    {
        /// <summary>
        /// Defines the number of re-tries of the command.
        /// </summary>
        public const int GM_RETRY_COUNT = 9;

        /// <summary>
        /// Defines the time [in ms] between re-tries of the command.
        /// </summary>
        public const int GM_RETRY_INTERVAL = 100;

        /// <summary>
        /// Defines the number of records fetched by GetShape function.
        /// </summary>
        public const int GM_GETSHAPE_FETCHED_LIMIT = 500;

		/// <summary>
		/// First statement identifier.
		/// </summary>
		public const int ID_BEGIN = 0;

		/// <summary>
		/// Only some column names are tokens here, such as &lt;#FeatureName#&gt; and
		/// &lt;#FeatureDescription#&gt;. Their names match keys in GIS_SQL_DIALECT_GM_OLD, while
		/// GeometryType and PrimaryGeometryFieldName are written literally. FeatureName is the
		/// primary key, so each feature name can appear once.
		/// </summary>
		public const String CREATE_G_FEATURES_TABLE = "CREATE TABLE [GFeatures] ([<#FeatureName#>] <#VARCHAR#>(255) NOT NULL, [GeometryType] <#INTEGER#> NULL, [PrimaryGeometryFieldName] <#VARCHAR#>(255) NULL, [<#FeatureDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_GFeatures PRIMARY KEY ([<#FeatureName#>]) )";
		/// <summary>
		/// Each ID equals the statement's position in the sequence, from 0 here to 113 for
		/// FIELDS_MSJET. ID_END holds that last ID inclusively, so a new statement needs the next
		/// number, and ID_END must be raised to match.
		/// </summary>
		public const int ID_CREATE_G_FEATURES_TABLE = 0;

		/// <summary>
		/// IndexID is not a counter here; rows take their IndexID from FieldLookup, as
		/// INSERT_GEOMETRY_PROPERTIES_TABLE shows. GCoordSystemGUID has the same width, 39, as
		/// CSGUID in GCoordSystem and GFieldMapping, so values can pass between them without
		/// truncation.
		/// </summary>
		public const String CREATE_GEOMETRY_PROPERTIES_TABLE = "CREATE TABLE [GeometryProperties] ([IndexID] <#INTEGER#> NOT NULL, [PrimaryGeometryFlag] <#BIT#> NULL, [GeometryType] <#INTEGER#> NULL, [GCoordSystemGUID] <#VARCHAR#>(39) NULL, [<#FieldDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_GeometryProperties PRIMARY KEY ([IndexID]) )";
		public const int ID_CREATE_GEOMETRY_PROPERTIES_TABLE = 1;

		/// <summary>
		/// Like GeometryProperties, this table is keyed by an IndexID copied from FieldLookup. The
		/// selects later join the two tables on that column, filtered by table name.
		/// </summary>
		public const String CREATE_ATTRIBUTE_PROPERTIES_TABLE = "CREATE TABLE [AttributeProperties] ([IndexID] <#INTEGER#> NOT NULL, [<#IsKeyField#>] <#BIT#> NULL, [<#FieldDescription#>] <#VARCHAR#>(255) NULL, [<#FieldFormat#>] <#VARCHAR#>(255) NULL, [<#FieldType#>] <#SMALLINT#> NULL, [<#IsFieldDisplayable#>] <#BIT#> NULL, [<#FieldPrecision#>] <#SMALLINT#> NULL,  CONSTRAINT PK_AttributeProperties PRIMARY KEY ([IndexID]) )";
		public const int ID_CREATE_ATTRIBUTE_PROPERTIES_TABLE = 2;

		/// <summary>
		/// IndexID is a &lt;#COUNTER#&gt;, so INSERT_FIELD_LOOKUP_TABLE leaves it out and lets the
		/// database assign it. The property inserts then read it back by table and field name, so a
		/// FieldLookup row must exist before its property row is inserted.
		/// </summary>
		public const String CREATE_FIELD_LOOKUP_TABLE = "CREATE TABLE [FieldLookup] ([IndexID] <#COUNTER#> NOT NULL, [<#Table#>] <#VARCHAR#>(255) NOT NULL, [<#FieldName#>] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_FieldLookup PRIMARY KEY ([IndexID]) )";
		public const int ID_CREATE_FIELD_LOOKUP_TABLE = 3;

		/// <summary>
		/// One row describes a coordinate system keyed by CSGUID. The sixteen Stor2CompMatrix
		/// columns hold a 4×4 matrix, one cell per column. More columns are added by
		/// ALTER_G_COORD_SYSTEM_TABLE, so this statement has to run before that one.
		/// </summary>
		public const String CREATE_G_COORD_SYSTEM_TABLE = "CREATE TABLE [GCoordSystem] ([CSGUID] <#VARCHAR#>(39) NOT NULL, [CSGUIDTYPE] <#INTEGER#> NULL, [Name] <#VARCHAR#>(255) NULL, [Description] <#VARCHAR#>(255) NULL, [BaseStorageType] <#BYTE#> NULL, [Stor2CompMatrix1] <#DOUBLE#> NULL, [Stor2CompMatrix2] <#DOUBLE#> NULL, [Stor2CompMatrix3] <#DOUBLE#> NULL, [Stor2CompMatrix4] <#DOUBLE#> NULL, [Stor2CompMatrix5] <#DOUBLE#> NULL, [Stor2CompMatrix6] <#DOUBLE#> NULL, [Stor2CompMatrix7] <#DOUBLE#> NULL, [Stor2CompMatrix8] <#DOUBLE#> NULL, [Stor2CompMatrix9] <#DOUBLE#> NULL, [Stor2CompMatrix10] <#DOUBLE#> NULL, [Stor2CompMatrix11] <#DOUBLE#> NULL, [Stor2CompMatrix12] <#DOUBLE#> NULL, [Stor2CompMatrix13] <#DOUBLE#> NULL, [Stor2CompMatrix14] <#DOUBLE#> NULL, [Stor2CompMatrix15] <#DOUBLE#> NULL, [Stor2CompMatrix16] <#DOUBLE#> NULL, [HeightStorageType] <#BYTE#> NULL, [LonNormStorageOpt] <#BYTE#> NULL, [GeodeticDatum] <#SMALLINT#> NULL, [Ellipsoid] <#SMALLINT#> NULL, [EquatorialRadius] <#DOUBLE#> NULL, [InverseFlattening] <#DOUBLE#> NULL, [ProjAlgorithm] <#SMALLINT#> NULL, [AzimuthAngle] <#DOUBLE#> NULL, [FalseX] <#DOUBLE#> NULL, [FalseY] <#DOUBLE#> NULL, [Hemisphere] <#BYTE#> NULL, [LatOfOrigin] <#DOUBLE#> NULL, [LatOfTrueScale] <#DOUBLE#> NULL, [LonOfOrigin] <#DOUBLE#> NULL, [RadOfStandCircle] <#DOUBLE#> NULL, [ScaleReductFact] <#DOUBLE#> NULL, [StandPar1] <#DOUBLE#> NULL, [StandPar2] <#DOUBLE#> NULL, [Zone] <#SMALLINT#> NULL, [PathNumber] <#SMALLINT#> NULL, [RowNumber] <#SMALLINT#> NULL, [Satellite] <#SMALLINT#> NULL, [XAzDefOpt] <#BYTE#> NULL, [GeomHeightOfOrig] <#DOUBLE#> NULL, [GeomHeightOfPoint1] <#DOUBLE#> NULL, [GeomHeightOfPoint2] <#DOUBLE#> NULL, [LatOfPoint1] <#DOUBLE#> NULL, [LatOfPoint2] <#DOUBLE#> NULL, [LonOfPoint1] <#DOUBLE#> NULL, [LonOfPoint2] <#DOUBLE#> NULL, [ArgumentOfPerigee] <#DOUBLE#> NULL, [EarthRotPeriod] <#DOUBLE#> NULL, [FourierExpansionDegree] <#BYTE#> NULL, [NodesInSimpsonIntegration] <#BYTE#> NULL, [OrbEarthRotPeriodRatio] <#DOUBLE#> NULL, [OrbEcc] <#DOUBLE#> NULL, [OrbInclination] <#DOUBLE#> NULL, [OrbOff] <#DOUBLE#> NULL, [OrbPeriod] <#DOUBLE#> NULL, [OrbSemimajAxis] <#DOUBLE#> NULL, [OblMercDefMode] <#BYTE#> NULL, CONSTRAINT PK_GCoordSystem PRIMARY KEY ([CSGUID]) )";
		public const int ID_CREATE_G_COORD_SYSTEM_TABLE = 4;

		/// <summary>
		/// The added columns join the end of GCoordSystem. INSERT_G_COORD_SYSTEM_TABLE gives no
		/// column list, so its value count and order must match the columns created here and in
		/// CREATE_G_COORD_SYSTEM_TABLE, taken in that order.
		/// </summary>
		public const String ALTER_G_COORD_SYSTEM_TABLE = "ALTER TABLE [GCoordSystem] ADD [LatOfMapCenter] <#DOUBLE#> NULL, [OblLamConfConDefMode] <#BYTE#> NULL, [RotNorthPoleLat] <#DOUBLE#> NULL, [RotNorthPoleLon] <#DOUBLE#> NULL, [GaussianLat] <#DOUBLE#> NULL, [SpherModel] <#BYTE#> NULL, [SpherRadius] <#DOUBLE#> NULL, [LatOfBasisPointA] <#DOUBLE#> NULL, [LatOfBasisPointB] <#DOUBLE#> NULL, [LatOfBasisPointC] <#DOUBLE#> NULL, [LonOfBasisPointA] <#DOUBLE#> NULL, [LonOfBasisPointB] <#DOUBLE#> NULL, [LonOfBasisPointC] <#DOUBLE#> NULL, [ChamTriOriginDefMode] <#BYTE#> NULL, [AngOrientationProjPlaneDefMode] <#BYTE#> NULL, [AzOfUpwardTilt] <#DOUBLE#> NULL, [FocalLength] <#DOUBLE#> NULL, [HeightAboveEllipAtNadir] <#DOUBLE#> NULL, [HeightOrigOfLocalHorizSys] <#DOUBLE#> NULL, [LatOrigOfLocalHorizSys] <#DOUBLE#> NULL, [LocationOfProjPlaneDefMode] <#BYTE#> NULL, [LonOrigOfLocalHorizSys] <#DOUBLE#> NULL, [PerspCenterGeocX] <#DOUBLE#> NULL, [PerspCenterGeocY] <#DOUBLE#> NULL, [PerspCenterGeocZ] <#DOUBLE#> NULL, [PerspCenterHeight] <#DOUBLE#> NULL, [PerspCenterLat] <#DOUBLE#> NULL, [PerspCenterLon] <#DOUBLE#> NULL, [PerspCenterXEast] <#DOUBLE#> NULL, [PerspCenterYNorth] <#DOUBLE#> NULL, [PerspCenterZUp] <#DOUBLE#> NULL, [RefCoordSysDefMode] <#BYTE#> NULL, [RotAboutXAxis] <#DOUBLE#> NULL, [RotAboutYAxis] <#DOUBLE#> NULL, [RotAboutZAxis] <#DOUBLE#> NULL, [SwingAng] <#DOUBLE#> NULL, [TiltAng] <#DOUBLE#> NULL, [ExtendProjMatrix1] <#DOUBLE#> NULL, [ExtendProjMatrix2] <#DOUBLE#> NULL, [ExtendProjMatrix3] <#DOUBLE#> NULL, [ExtendProjMatrix4] <#DOUBLE#> NULL, [ExtendProjMatrix5] <#DOUBLE#> NULL, [ExtendProjMatrix6] <#DOUBLE#> NULL, [ExtendProjMatrix7] <#DOUBLE#> NULL, [ExtendProjMatrix8] <#DOUBLE#> NULL, [ExtendProjMatrix9] <#DOUBLE#> NULL, [ExtendProjMatrix10] <#DOUBLE#> NULL, [ExtendProjMatrix11] <#DOUBLE#> NULL, [ExtendProjMatrix12] <#DOUBLE#> NULL, [ExtendProjMatrix13] <#DOUBLE#> NULL, [ExtendProjMatrix14] <#DOUBLE#> NULL, [ExtendProjMatrix15] <#DOUBLE#> NULL, [ExtendProjMatrix16] <#DOUBLE#> NULL, [VerticalDatum] <#SMALLINT#> NULL, [UndulationModel] <#SMALLINT#> NULL, [AverageUndulation] <#DOUBLE#> NULL";
		public const int ID_ALTER_G_COORD_SYSTEM_TABLE = 5;

		/// <summary>
		/// Maps a table type to a table name, with TableType as the key, so each type has at most
		/// one name.
		/// </summary>
		public const String CREATE_G_ALIAS_TABLE_TABLE = "CREATE TABLE [GAliasTable] ([TableType] <#VARCHAR#>(255) NOT NULL, [TableName] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_GAliasTable PRIMARY KEY ([TableType]) )";
		public const int ID_CREATE_G_ALIAS_TABLE_TABLE = 6;

		/// <summary>
		/// Name/value store: GPARAMETER is the key, so a second insert for the same name fails
		/// instead of adding a duplicate.
		/// </summary>
		public const String CREATE_G_PARAMETERS_TABLE = "CREATE TABLE [GParameters] ([GPARAMETER] <#VARCHAR#>(255) NOT NULL, [GVALUE] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_GParameters PRIMARY KEY ([GPARAMETER]) )";
		public const int ID_CREATE_G_PARAMETERS_TABLE = 7;

		/// <summary>
		/// The key combines TABLE_NAME and COLUMN_NAME, so each column of a table has one mapping
		/// row. DELETE_FIELD_FROM_G_FIELD_MAPPING filters on TABLE_NAME alone and so removes every
		/// row for a table.
		/// </summary>
		public const String CREATE_G_FIELD_MAPPING_TABLE = "CREATE TABLE [GFieldMapping] ([TABLE_NAME] <#VARCHAR#>(255) NOT NULL, [COLUMN_NAME] <#VARCHAR#>(255) NOT NULL, [DATA_TYPE] <#INTEGER#> NULL, [DATA_SUBTYPE] <#INTEGER#> NULL, [CSGUID] <#VARCHAR#>(39) NULL, [AUTOINCREMENT] <#BIT#> NULL, CONSTRAINT PK_GFieldMapping PRIMARY KEY ([TABLE_NAME], [COLUMN_NAME]) )";
		public const int ID_CREATE_G_FIELD_MAPPING_TABLE = 8;

		/// <summary>
		/// KeyValue1 to KeyValue10 line up with KeyField1 to KeyField10 in ModifiedTables, joined
		/// through ModifiedTableID. ModificationNumber is a counter, so log rows are numbered by
		/// the database.
		/// </summary>
		public const String CREATE_MODIFICATION_LOG_TABLE = "CREATE TABLE [ModificationLog] ([ModificationNumber] <#COUNTER#> NOT NULL, [Type] <#BYTE#> NULL, [ModifiedTableID] <#INTEGER#> NULL, [KeyValue1] <#VARCHAR#>(255) NULL, [KeyValue2] <#VARCHAR#>(255) NULL, [KeyValue3] <#VARCHAR#>(255) NULL, [KeyValue4] <#VARCHAR#>(255) NULL, [KeyValue5] <#VARCHAR#>(255) NULL, [KeyValue6] <#VARCHAR#>(255) NULL, [KeyValue7] <#VARCHAR#>(255) NULL, [KeyValue8] <#VARCHAR#>(255) NULL, [KeyValue9] <#VARCHAR#>(255) NULL, [KeyValue10] <#VARCHAR#>(255) NULL, [SESSIONID] <#INTEGER#> NULL, CONSTRAINT PK_ModificationLog PRIMARY KEY ([ModificationNumber]) )";
		public const int ID_CREATE_MODIFICATION_LOG_TABLE = 9;

		/// <summary>
		/// The ModifiedTableID counter is what ModificationLog rows store in their own
		/// ModifiedTableID column.
		/// </summary>
		public const String CREATE_MODIFIED_TABLES_TABLE = "CREATE TABLE [ModifiedTables] ([ModifiedTableID] <#COUNTER#> NOT NULL, [TableName] <#VARCHAR#>(255) NULL, [KeyField1] <#VARCHAR#>(255) NULL, [KeyField2] <#VARCHAR#>(255) NULL, [KeyField3] <#VARCHAR#>(255) NULL, [KeyField4] <#VARCHAR#>(255) NULL, [KeyField5] <#VARCHAR#>(255) NULL, [KeyField6] <#VARCHAR#>(255) NULL, [KeyField7] <#VARCHAR#>(255) NULL, [KeyField8] <#VARCHAR#>(255) NULL, [KeyField9] <#VARCHAR#>(255) NULL, [KeyField10] <#VARCHAR#>(255) NULL,CONSTRAINT PK_ModifiedTables PRIMARY KEY ([ModifiedTableID]) )";
		public const int ID_CREATE_MODIFIED_TABLES_TABLE = 10;

		/// <summary>
		/// Unlike the other metadata tables, this one has no primary key and no matching
		/// CREATE_INDEX statement, so duplicate operator rows are not rejected.
		/// </summary>
		public const String CREATE_G_SQLOPERATORTABLE_TABLE = "CREATE TABLE [GSQLOperatorTable] ([Operator] <#VARCHAR#>(32) NULL, [OperatorClass] <#VARCHAR#>(100) NULL, [Description] <#TEXT#> NULL )";
		public const int ID_CREATE_G_SQLOPERATORTABLE_TABLE = 11;

		/// <summary>
		/// Created without a key; the primary key is added afterwards by
		/// ALTER_GADOINDEXCOLUMNS_TABLE. OBJECT_NAME, INDEX_NAME and COLUMN_NAME are NOT NULL,
		/// which that key requires.
		/// </summary>
		public const String CREATE_GADOINDEXCOLUMNS_TABLE = "CREATE TABLE [GADOIndexColumns]([OBJECT_NAME] <#VARCHAR#> (255) NOT NULL, [INDEX_NAME] <#VARCHAR#> (255) NOT NULL, [INDEX_TYPE] <#VARCHAR#> (2) NULL, [COLUMN_NAME] <#VARCHAR#> (255) NOT NULL, [COLUMN_POSITION] <#INTEGER#> NULL)";
		public const int ID_CREATE_GADOINDEXCOLUMNS_TABLE = 12;

		/// <summary>
		/// Must run after CREATE_GADOINDEXCOLUMNS_TABLE. WITH NOCHECK and CLUSTERED are SQL Server
		/// syntax written literally, not as tokens.
		/// </summary>
		public const String ALTER_GADOINDEXCOLUMNS_TABLE = "ALTER TABLE [GADOIndexColumns] WITH NOCHECK ADD CONSTRAINT PK_GADOIndexColumns PRIMARY KEY CLUSTERED([OBJECT_NAME],[INDEX_NAME],[COLUMN_NAME])";
		public const int ID_ALTER_GADOINDEXCOLUMNS_TABLE = 13;

		/// <summary>
		/// The two %s slots both take the table name: one after CREATE TABLE and one to build the
		/// constraint name. With "Roads" in both, the text becomes CREATE TABLE Roads (…,
		/// CONSTRAINT PK_Roads …). The four _XLO/_YLO/_XHI/_YHI columns hold each row's bounding
		/// box beside the BLOB.
		/// </summary>
		public const String CREATE_TABLE_GEOMETRY_MSSQL = "CREATE TABLE %s ( [<#GDO_ID#>] <#COUNTER#> NOT NULL, [<#GEOMETRY#>_XLO] <#DOUBLE#> NULL, [<#GEOMETRY#>_YLO] <#DOUBLE#> NULL, [<#GEOMETRY#>_XHI] <#DOUBLE#> NULL, [<#GEOMETRY#>_YHI] <#DOUBLE#> NULL, [<#GEOMETRY#>] <#BLOB#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )";
		public const int ID_CREATE_TABLE_GEOMETRY_MSSQL = 14;

		/// <summary>
		/// The first %s starts the index name and the second names the table. With "Roads" twice,
		/// the result is CREATE INDEX Roads&lt;#_IDX_#&gt;&lt;#XLO#&gt; ON Roads (…). The three
		/// statements after this follow the same pattern, one per bounding-box column.
		/// </summary>
		public const String CREATE_INDEX_XLO = "CREATE INDEX %s<#_IDX_#><#XLO#> ON %s ([<#GEOMETRY#>_XLO])";
		public const int ID_CREATE_INDEX_XLO = 15;

		public const String CREATE_INDEX_YLO = "CREATE INDEX %s<#_IDX_#><#YLO#> ON %s ([<#GEOMETRY#>_YLO])";
		public const int ID_CREATE_INDEX_YLO = 16;

		public const String CREATE_INDEX_XHI = "CREATE INDEX %s<#_IDX_#><#XHI#> ON %s ([<#GEOMETRY#>_XHI])";
		public const int ID_CREATE_INDEX_XHI = 17;

		public const String CREATE_INDEX_YHI = "CREATE INDEX %s<#_IDX_#><#YHI#> ON %s ([<#GEOMETRY#>_YHI])";
		public const int ID_CREATE_INDEX_YHI = 18;

		/// <summary>
		/// The MSJET layout has no bounding-box columns, so SELECT_GEOMETRY_EXTENT and the
		/// SELECT_JOIN window filters only fit the MSSQL layout. A 15-character _SK text column
		/// takes their place.
		/// </summary>
		public const String CREATE_TABLE_GEOMETRY_MSJET = "CREATE TABLE %s ( [<#GDO_ID#>] <#COUNTER#> NOT NULL, [<#GEOMETRY#>] <#BLOB#> NULL, [<#GEOMETRY#>_SK] <#VARCHAR#>(15) NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )";
		public const int ID_CREATE_TABLE_GEOMETRY_MSJET = 19;

		/// <summary>
		/// A feature table starts with only its &lt;#GDO_ID#&gt; column. The ALTER_ADD_* statements
		/// add the attribute columns afterwards.
		/// </summary>
		public const String CREATE_TABLE_FEATURES = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )";
		public const int ID_CREATE_TABLE_FEATURES = 20;

		/// <summary>
		/// %s sits inside brackets, so it must be the bare table name. An already bracketed name
		/// would be wrapped twice.
		/// </summary>
		public const String DROP_TABLE = "DROP TABLE <#IF_EXISTS#> [%s]";
		public const int ID_DROP_TABLE = 21;

		/// <summary>
		/// The &lt;&gt;-1 condition hides any GFeatures row whose GeometryType is -1, here and in
		/// SELECT_G_FEATURES. A feature inserted or updated to -1 drops out of both lists.
		/// </summary>
		public const String SELECT_G_FEATURES_WHERE = "SELECT * FROM [<#GFeatures#>] WHERE [<#FeatureName#>]='%s' AND [<#GeometryType#>]<>-1";
		public const int ID_SELECT_G_FEATURES_WHERE = 22;

		public const String SELECT_G_FEATURES = "SELECT [<#FeatureName#>], [<#GeometryType#>] FROM [<#GFeatures#>] WHERE [<#GeometryType#>]<>-1";
		public const int ID_SELECT_G_FEATURES = 23;

		/// <summary>
		/// Joins GeometryProperties to FieldLookup on IndexID, filtered by table name. The _F
		/// variant adds a second slot for the field name, in the order table then field.
		/// </summary>
		public const String SELECT_GEOMETRY_PROPERTIES_WHERE = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int ID_SELECT_GEOMETRY_PROPERTIES_WHERE = 24;

		public const String SELECT_GEOMETRY_PROPERTIES_WHERE_F = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int ID_SELECT_GEOMETRY_PROPERTIES_WHERE_F = 25;

		public const String SELECT_ATTRIBUTE_PROPERTIES_WHERE = "SELECT * FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
		public const int ID_SELECT_ATTRIBUTE_PROPERTIES_WHERE = 26;

		/// <summary>
		/// MAX over an empty table returns a single row with NULL, not zero, so the result has to
		/// be checked for NULL before use.
		/// </summary>
		public const String SELECT_LAST_GEOMETRY_GDO_ID = "SELECT <#MAX#>([<#GDO_ID#>]) <#AS#> <#LASTUID#> FROM %s";
		public const int ID_SELECT_LAST_GEOMETRY_GDO_ID = 27;

		/// <summary>
		/// The %d slot is compared with IsKeyField. LIKE 'Primary Key' has no wildcards, so it
		/// matches only that exact description, subject to the database collation for case.
		/// </summary>
		public const String SELECT_GEOMETRY_GDO_ID_NAME = "SELECT [<#FieldName#>] FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND (<#AP#>.[<#IsKeyField#>]=%d OR <#AP#>.[<#FieldDescription#>] LIKE 'Primary Key') AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
		public const int ID_SELECT_GEOMETRY_GDO_ID_NAME = 28;

		/// <summary>
		/// Returns the same join as SELECT_GEOMETRY_PROPERTIES_WHERE, narrowed to the field name,
		/// geometry type and coordinate-system GUID. The _F variant again adds a field-name slot
		/// after the table slot.
		/// </summary>
		public const String SELECT_GEOMETRY_BLOB_NAME = "SELECT [<#FieldName#>], [<#GeometryType#>], [GCoordSystemGUID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int ID_SELECT_GEOMETRY_BLOB_NAME = 29;

		public const String SELECT_GEOMETRY_BLOB_NAME_F = "SELECT [<#FieldName#>], [<#GeometryType#>], [GCoordSystemGUID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int ID_SELECT_GEOMETRY_BLOB_NAME_F = 30;

		/// <summary>
		/// Takes the minimum of the low corners and the maximum of the high corners. For example,
		/// rows with boxes (0,0)-(2,2) and (1,-1)-(5,3) give XLO 0, YLO -1, XHI 5 and YHI 3. An
		/// empty table gives four NULLs.
		/// </summary>
		public const String SELECT_GEOMETRY_EXTENT = "SELECT <#MIN#>([<#GEOMETRY#>_XLO]) <#AS#> [<#GEOMETRY#>_XLO], <#MIN#>([<#GEOMETRY#>_YLO]) <#AS#> [<#GEOMETRY#>_YLO], <#MAX#>([<#GEOMETRY#>_XHI]) <#AS#> [<#GEOMETRY#>_XHI], <#MAX#>([<#GEOMETRY#>_YHI]) <#AS#> [<#GEOMETRY#>_YHI] FROM %s";
		public const int ID_SELECT_GEOMETRY_EXTENT = 31;

		public const String SELECT_TABLE_ALL = "SELECT * FROM %s";
		public const int ID_SELECT_TABLE_ALL = 32;

		public const String SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s";
		public const int ID_SELECT_TABLE_WHERE = 33;

		/// <summary>
		/// Slots in order: table, key column, numeric id. The table is aliased as &lt;#GEO#&gt; so
		/// the key column can be qualified with it.
		/// </summary>
		public const String SELECT_JOIN_UID = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
		public const int ID_SELECT_JOIN_UID = 34;

		/// <summary>
		/// A row is returned when its box overlaps the window, with slots in order: table, window
		/// xmin, xmax, ymin, ymax, then the ORDER BY column. The comparisons are strict, so for a
		/// window with xmin 0, a row with XHI 0 that only touches the edge is left out, while XHI
		/// 0.5 is kept.
		/// </summary>
		public const String SELECT_JOIN = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
		public const int ID_SELECT_JOIN = 35;

		/// <summary>
		/// Same window test, but an extra condition goes into the second slot, inside parentheses.
		/// That shifts the window values to slots three to six and the sort column to slot seven.
		/// </summary>
		public const String SELECT_JOIN_EX = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
		public const int ID_SELECT_JOIN_EX = 36;

		/// <summary>
		/// The no-extent variants drop the window test. SELECT_JOIN_NOEXT_EX keeps the
		/// parenthesized condition slot ahead of the sort column.
		/// </summary>
		public const String SELECT_JOIN_NOEXT = "SELECT * FROM %s <#GEO#> ORDER BY %s";
		public const int ID_SELECT_JOIN_NOEXT = 37;

		public const String SELECT_JOIN_NOEXT_EX = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s";
		public const int ID_SELECT_JOIN_NOEXT_EX = 38;

		/// <summary>
		/// Returns a row only when the GUID is already in GCoordSystem, so an empty result means it
		/// is missing. Names are literal here, not tokens.
		/// </summary>
		public const String SELECT_CSGUID = "SELECT CSGUID FROM GCoordSystem WHERE CSGUID ='%s'";
		public const int ID_SELECT_CSGUID = 39;

		/// <summary>
		/// Slots: table, key column, numeric id. With "Roads", "GDO_ID" and 7, the text becomes
		/// DELETE FROM Roads WHERE GDO_ID=7.
		/// </summary>
		public const String DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
		public const int ID_DELETE_SHAPE = 40;

		/// <summary>
		/// This delete and the next one find their rows through a subselect on FieldLookup. They
		/// must run before DELETE_FEATURE_FROM_FIELD_LOOKUP: once the lookup rows are gone, the
		/// subselect matches nothing and the property rows stay behind.
		/// </summary>
		public const String DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES = "DELETE FROM [GeometryProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#Table#>]='%s')";
		public const int ID_DELETE_FEATURE_FROM_GEOMETRY_PROPERTIES = 41;

		public const String DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES = "DELETE FROM [AttributeProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#Table#>]='%s')";
		public const int ID_DELETE_FEATURE_FROM_ATTRIBUTE_PROPERTIES = 42;

		public const String DELETE_FEATURE_FROM_FIELD_LOOKUP = "DELETE FROM [FieldLookup] WHERE [<#Table#>]='%s'";
		public const int ID_DELETE_FEATURE_FROM_FIELD_LOOKUP = 43;

		/// <summary>
		/// Removes the feature's own GFeatures row by name. It comes last in a feature removal,
		/// after its field metadata.
		/// </summary>
		public const String DELETE_FEATURE_FROM_G_FEATURES = "DELETE FROM [GFeatures] WHERE [<#FeatureName#>]='%s'";
		public const int ID_DELETE_FEATURE_FROM_G_FEATURES = 44;

		/// <summary>
		/// Single-field version of the feature deletes, with slots table then field. As before,
		/// both property deletes have to precede DELETE_FIELD_FROM_FIELD_LOOKUP.
		/// </summary>
		public const String DELETE_FIELD_FROM_GEOMETRY_PROPERTIES = "DELETE FROM [GeometryProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE ([<#Table#>]     ='%s')  AND ([<#FieldName#>] ='%s') )";
		public const int ID_DELETE_FIELD_FROM_GEOMETRY_PROPERTIES = 45;

		public const String DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES = "DELETE FROM [AttributeProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE ([<#Table#>]     ='%s')  AND ([<#FieldName#>] ='%s') )";
		public const int ID_DELETE_FIELD_FROM_ATTRIBUTE_PROPERTIES = 46;

		public const String DELETE_FIELD_FROM_FIELD_LOOKUP = "DELETE FROM [FieldLookup] WHERE ([<#Table#>] ='%s') AND ([<#FieldName#>]   ='%s')";
		public const int ID_DELETE_FIELD_FROM_FIELD_LOOKUP = 47;

		public const String DELETE_FIELD_FROM_G_FIELD_MAPPING = "DELETE FROM [GFieldMapping] WHERE ([TABLE_NAME]  ='%s')";
		public const int ID_DELETE_FIELD_FROM_G_FIELD_MAPPING = 48;

		/// <summary>
		/// Slots run in text order: the new type as %d first, then the feature name. Setting the
		/// type to -1 hides the feature from SELECT_G_FEATURES.
		/// </summary>
		public const String UPDATE_G_FEATURES_TABLE = "UPDATE [GFeatures] SET [GeometryType]=%d WHERE [<#FeatureName#>]='%s'";
		public const int ID_UPDATE_G_FEATURES_TABLE = 49;

		/// <summary>
		/// The row is found by catalog, schema and table name, the same three conditions that
		/// FILTER_TABLE builds.
		/// </summary>
		public const String UPDATE_GEOMETRY_COLUMNS_TABLE = "UPDATE [GEOMETRY_COLUMNS] SET [GEOMETRY_TYPE]=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";

		public const int ID_UPDATE_GEOMETRY_COLUMNS_TABLE = 50;

		/// <summary>
		/// Slots: new LASTUID value, then catalog, schema and table. The value can come from
		/// SELECT_LAST_GEOMETRY_GDO_ID, whose column is aliased &lt;#LASTUID#&gt;.
		/// </summary>
		public const String UPDATE_GEOMETRY_COLUMNS_UID = "UPDATE GEOMETRY_COLUMNS SET LASTUID=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";

		public const int ID_UPDATE_GEOMETRY_COLUMNS_UID = 51;

		public const String UPDATE_STATISTICS_MSSQL = "UPDATE STATISTICS [%s]";
		public const int ID_UPDATE_STATISTICS_MSSQL = 52;

		/// <summary>
		/// Not a full statement: a SET list of column=:parameter pairs that fills the second slot
		/// of UPDATE_DBX. The MSSQL list covers the four box columns and the BLOB, while the MSJET
		/// list covers the BLOB and _SK.
		/// </summary>
		public const String UPDATE_DBX_GEO_MSSQL = "<#GEOMETRY#>_XLO=:<#GEOMETRY#>_XLO,<#GEOMETRY#>_YLO=:<#GEOMETRY#>_YLO,<#GEOMETRY#>_XHI=:<#GEOMETRY#>_XHI,<#GEOMETRY#>_YHI=:<#GEOMETRY#>_YHI,<#GEOMETRY#>=:<#GEOMETRY#>";
		public const int ID_UPDATE_DBX_GEO_MSSQL = 53;

		public const String UPDATE_DBX_GEO_MSJET = "<#GEOMETRY#>=:<#GEOMETRY#>,<#GEOMETRY#>_SK=:<#GEOMETRY#>_SK";
		public const int ID_UPDATE_DBX_GEO_MSJET = 54;

		/// <summary>
		/// Column list for INSERT_EXT. Its order has to match INSERT_DBX_PARAM_MSSQL item for item,
		/// because the two lists are paired by position; the MSJET pair follows the same rule.
		/// </summary>
		public const String INSERT_DBX_VALUE_MSSQL = "<#GDO_ID#>,<#GEOMETRY#>,<#GEOMETRY#>_XLO,<#GEOMETRY#>_YLO,<#GEOMETRY#>_XHI,<#GEOMETRY#>_YHI";
		public const int ID_INSERT_DBX_VALUE_MSSQL = 55;

		public const String INSERT_DBX_PARAM_MSSQL = ":<#GDO_ID#>,:<#GEOMETRY#>,:<#GEOMETRY#>_XLO,:<#GEOMETRY#>_YLO,:<#GEOMETRY#>_XHI,:<#GEOMETRY#>_YHI";
		public const int ID_INSERT_DBX_PARAM_MSSQL = 56;

		public const String INSERT_DBX_VALUE_MSJET = "<#GDO_ID#>,<#GEOMETRY#>,<#GEOMETRY#>_SK";
		public const int ID_INSERT_DBX_VALUE_MSJET = 57;

		public const String INSERT_DBX_PARAM_MSJET = ":<#GDO_ID#>,:<#GEOMETRY#>,:<#GEOMETRY#>_SK";
		public const int ID_INSERT_DBX_PARAM_MSJET = 58;

		/// <summary>
		/// Slots: table, SET list, key column, key parameter name. With "Roads", UPDATE_DBX_MSJET,
		/// "GDO_ID" and "GDO_ID", the text becomes UPDATE Roads SET … WHERE GDO_ID=:GDO_ID, so one
		/// parameter carries the key.
		/// </summary>
		public const String UPDATE_DBX = "UPDATE %s SET %s WHERE %s=:%s";
		public const int ID_UPDATE_DBX = 59;

		/// <summary>
		/// A trailing clause rather than a statement. INSERT_EXT ends with a free %s slot, which is
		/// where a clause like this fits.
		/// </summary>
		public const String UPDATE_DBX_ORA = "returning WKB_GEOMETRY into :WKB_GEOMETRY";
		public const int ID_UPDATE_DBX_ORA = 60;

		/// <summary>
		/// INSERT … SELECT copies IndexID from the matching FieldLookup row. If no row matches,
		/// nothing is inserted and no error is raised. Slots: primary flag, geometry type, GUID,
		/// table, field.
		/// </summary>
		public const String INSERT_GEOMETRY_PROPERTIES_TABLE = "INSERT INTO [GeometryProperties] ([IndexID], [PrimaryGeometryFlag], [GeometryType], [GCoordSystemGUID], [<#FieldDescription#>]) SELECT [IndexID],%d,%d,'%s',''  FROM [FieldLookup]   WHERE ([FieldLookup].[<#Table#>]     ='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
		public const int ID_INSERT_GEOMETRY_PROPERTIES_TABLE = 61;

		/// <summary>
		/// Slots in order: key flag, format, field type, displayable flag, precision, table, field.
		/// As with geometry properties, the FieldLookup row for that table and field must already
		/// exist.
		/// </summary>
		public const String INSERT_ATTRIBUTE_PROPERTIES_TABLE = "INSERT INTO [AttributeProperties] ([IndexID],[<#IsKeyField#>],[<#FieldDescription#>],[<#FieldFormat#>], [<#FieldType#>],[<#IsFieldDisplayable#>],[<#FieldPrecision#>]) SELECT [IndexID],%d,'','%s',%d,%d,%d  FROM [FieldLookup]   WHERE ([FieldLookup].[<#Table#>]     ='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
		public const int ID_INSERT_ATTRIBUTE_PROPERTIES_TABLE = 62;

		/// <summary>
		/// Must run before the two property inserts above, since they read the new IndexID back
		/// through this row's table and field names.
		/// </summary>
		public const String INSERT_FIELD_LOOKUP_TABLE = "INSERT INTO [FieldLookup] ([<#Table#>],[<#FieldName#>]) VALUES('%s','%s')";
		public const int ID_INSERT_FIELD_LOOKUP_TABLE = 63;

		/// <summary>
		/// Slots: feature name, geometry type, primary geometry field name. A type of -1 here keeps
		/// the feature out of the SELECT_G_FEATURES results.
		/// </summary>
		public const String INSERT_G_FEATURES_TABLE = "INSERT INTO [GFeatures] ([<#FeatureName#>],[GeometryType],  [PrimaryGeometryFieldName],[<#FeatureDescription#>]) VALUES('%s',%d,'%s','')";
		public const int ID_INSERT_G_FEATURES_TABLE = 64;

		/// <summary>
		/// Only the CSGUID is a slot; every other value is fixed and filled by column position, as
		/// no column list is given.
		/// </summary>
		public const String INSERT_G_COORD_SYSTEM_TABLE = "INSERT INTO [GCoordSystem] VALUES('%s',2,NULL,'Default',0, 1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,1, 0,NULL,0,21,6378137,298.257223563011,0,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL)";
		public const int ID_INSERT_G_COORD_SYSTEM_TABLE = 65;

		/// <summary>
		/// The last four slots are unquoted, so the text supplied for them must already be SQL
		/// literals, for example NULL or a quoted GUID for CSGUID.
		/// </summary>
		public const String INSERT_G_FIELD_MAPPING_TABLE = "INSERT INTO [GFieldMapping] ([TABLE_NAME],[COLUMN_NAME],[DATA_TYPE],  [DATA_SUBTYPE],[CSGUID],[AUTOINCREMENT]) VALUES('%s','%s',%s,%s,%s,%s)";
		public const int ID_INSERT_G_FIELD_MAPPING_TABLE = 66;

		/// <summary>
		/// Slots: table, table, id, table. The id goes into the identity column while
		/// IDENTITY_INSERT is on, and the setting is switched off again in the same batch.
		/// </summary>
		public const String IMPORT_IDENTITY = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#GDO_ID#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";
		public const int ID_IMPORT_IDENTITY = 67;

		public const String SELECT_IDENTITY = "SELECT @@IDENTITY AS '<#GDO_ID#>'";
		public const int ID_SELECT_IDENTITY = 68;

		/// <summary>
		/// Slots: table, column list, value list, trailing clause. The INSERT_DBX_* pairs fill the
		/// middle two. INSERT has no column list, so its values must cover every column in table
		/// order.
		/// </summary>
		public const String INSERT_EXT = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
		public const int ID_INSERT_EXT = 69;

		public const String INSERT = "INSERT INTO %s VALUES ( %s )";
		public const int ID_INSERT = 70;

		/// <summary>
		/// The column name is wrapped in quote tokens rather than brackets, unlike the ALTER_ADD
		/// statements.
		/// </summary>
		public const String ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
		public const int ID_ALTER_DROP_COLUMN = 71;

		/// <summary>
		/// Slots: table, column, length. ALTER_ADD_MEMO and ALTER_ADD_BIGINT leave the column slot
		/// unbracketed, so a name with spaces must arrive already quoted for those two.
		/// </summary>
		public const String ALTER_ADD_STRING = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";
		public const int ID_ALTER_ADD_STRING = 72;

		public const String ALTER_ADD_MEMO = "ALTER TABLE %s ADD %s <#CLOB#>";
		public const int ID_ALTER_ADD_MEMO = 73;

		/// <summary>
		/// Changes the length of an existing text column. The &lt;#ALTER#&gt; and
		/// &lt;#VARCHAR_LEN#&gt; tokens sit where the modifying syntax goes.
		/// </summary>
		public const String ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
		public const int ID_ALTER_ALTER_STRING = 74;

		public const String ALTER_ADD_DATE = "ALTER TABLE %s ADD [%s] <#DATE#>";
		public const int ID_ALTER_ADD_DATE = 75;

		public const String ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD [%s] <#BIT#>";
		public const int ID_ALTER_ADD_BOOLEAN = 76;

		public const String ALTER_ADD_INTEGER = "ALTER TABLE %s ADD [%s] <#INTEGER#>";
		public const int ID_ALTER_ADD_INTEGER = 77;

		public const String ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
		public const int ID_ALTER_ADD_BIGINT = 78;

		public const String ALTER_ADD_FLOAT = "ALTER TABLE %s ADD [%s] <#DOUBLE#>";
		public const int ID_ALTER_ADD_FLOAT = 79;

		/// <summary>
		/// Filter fragments for a WHERE slot. The weak form is an inclusive range: "GDO_ID", 10,
		/// "GDO_ID", 20 gives (GDO_ID&gt;=10) and (GDO_ID&lt;=20), which matches ids 10 to 20,
		/// eleven values.
		/// </summary>
		public const String FILTER_UID = "%s=%d";
		public const int ID_FILTER_UID = 80;

		public const String FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";
		public const int ID_FILTER_UID_WEAK = 81;

		/// <summary>
		/// Slots: catalog, schema, table, matching the WHERE part of the GEOMETRY_COLUMNS updates.
		/// </summary>
		public const String FILTER_TABLE = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
		public const int ID_FILTER_TABLE = 82;

		/// <summary>
		/// From here, each constant is just a token or a token with a suffix. They spell column
		/// names and limits the same way the statements above do, so code can match result columns
		/// against them.
		/// </summary>
		public const String MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
		public const int ID_MAX_NAMELENGTH = 83;

		public const String MAX_TEXTLENGTH = "<#MAX_TEXTLENGTH#>";
		public const int ID_MAX_TEXTLENGTH = 84;

		/// <summary>
		/// XMIN and YMIN map to the _XLO and _YLO columns, and XMAX and YMAX to _XHI and _YHI, the
		/// MSSQL bounding-box columns.
		/// </summary>
		public const String XMIN = "<#GEOMETRY#>_XLO";
		public const int ID_XMIN = 85;

		public const String XMAX = "<#GEOMETRY#>_XHI";
		public const int ID_XMAX = 86;

		public const String YMIN = "<#GEOMETRY#>_YLO";
		public const int ID_YMIN = 87;

		public const String YMAX = "<#GEOMETRY#>_YHI";
		public const int ID_YMAX = 88;

		public const String SHAPETYPE = "<#SHAPETYPE#>";
		public const int ID_SHAPETYPE = 89;

		public const String GEOMETRY_TYPE = "<#GEOMETRYTYPE#>";
		public const int ID_GEOMETRY_TYPE = 90;

		public const String COLUMN_NAME = "<#FieldName#>";
		public const int ID_COLUMN_NAME = 91;

		public const String TABLE_NAME = "<#Table#>";
		public const int ID_TABLE_NAME = 92;

		public const String LASTUID = "<#LASTUID#>";
		public const int ID_LASTUID = 93;

		public const String UID = "<#GDO_ID#>";
		public const int ID_UID = 94;

		public const String GEOMETRY = "<#GEOMETRY#>";
		public const int ID_GEOMETRY = 95;

		public const String GEOMETRY_SK = "<#GEOMETRY#>_SK";
		public const int ID_GEOMETRY_SK = 96;

		public const String G_COORD_SYSTEM_GUID = "<#GCOORDSYSTEMGUID#>";
		public const int ID_G_COORD_SYSTEM_GUID = 97;

		public const String GEO = "<#GEO#>";
		public const int ID_GEO = 98;

		/// <summary>
		/// The %s slots are an index-name suffix and then the table. UIDEXT adds the four box
		/// columns to the indexed key.
		/// </summary>
		public const String CREATE_INDEX_UID = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])";
		public const int ID_CREATE_INDEX_UID = 99;

		public const String CREATE_INDEX_UIDEXT = "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s ([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO],[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])";
		public const int ID_CREATE_INDEX_UIDEXT = 100;

		public const String CREATE_INDEX_GEOMETRY_SK = "CREATE INDEX [<#IDX_#><#GEOMETRY#>_SK_%s] ON %s ([<#GEOMETRY#>_SK])";
		public const int ID_CREATE_INDEX_GEOMETRY_SK = 101;

		/// <summary>
		/// Each of these ten unique indexes covers the same columns as its table's primary key, for
		/// example FeatureName on GFeatures.
		/// </summary>
		public const String CREATE_INDEX_G_FEATURES_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GFeatures] ON [GFeatures] ([<#FeatureName#>])";
		public const int ID_CREATE_INDEX_G_FEATURES_TABLE = 102;

		public const String CREATE_INDEX_ATTRIBUTE_PROPERTIES_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>AttributeProperties] ON [AttributeProperties] ([IndexID])";
		public const int ID_CREATE_INDEX_ATTRIBUTE_PROPERTIES_TABLE = 103;

		public const String CREATE_INDEX_GEOMETRY_PROPERTIES_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GeometryProperties] ON [GeometryProperties] ([IndexID])";
		public const int ID_CREATE_INDEX_GEOMETRY_PROPERTIES_TABLE = 104;

		public const String CREATE_INDEX_FIELD_LOOKUP_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>FieldLookup] ON [FieldLookup] ([IndexID])";
		public const int ID_CREATE_INDEX_FIELD_LOOKUP_TABLE = 105;

		public const String CREATE_INDEX_G_COORD_SYSTEM_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GCoordSystem] ON [GCoordSystem] ([CSGUID])";
		public const int ID_CREATE_INDEX_G_COORD_SYSTEM_TABLE = 106;

		public const String CREATE_INDEX_G_ALIAS_TABLE_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GAliasTable] ON [GAliasTable] ([TableType])";
		public const int ID_CREATE_INDEX_G_ALIAS_TABLE_TABLE = 107;

		public const String CREATE_INDEX_G_PARAMETERS_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GParameters] ON [GParameters] ([GPARAMETER])";
		public const int ID_CREATE_INDEX_G_PARAMETERS_TABLE = 108;

		public const String CREATE_INDEX_G_FIELD_MAPPING_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>GFieldMapping] ON [GFieldMapping] ([TABLE_NAME], [COLUMN_NAME])";
		public const int ID_CREATE_INDEX_G_FIELD_MAPPING_TABLE = 109;

		public const String CREATE_INDEX_MODIFICATION_LOG_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>ModificationLog] ON [ModificationLog] ([ModificationNumber])";
		public const int ID_CREATE_INDEX_MODIFICATION_LOG_TABLE = 110;

		public const String CREATE_INDEX_MODIFIED_TABLES_TABLE = "CREATE UNIQUE INDEX [<#IDX_#>ModifiedTables] ON [ModifiedTables] ([ModifiedTableID])";
		public const int ID_CREATE_INDEX_MODIFIED_TABLES_TABLE = 111;

		/// <summary>
		/// Names separated by CR LF. Split on "\r\n", this gives six MSSQL names in the same order
		/// as the CREATE_TABLE_GEOMETRY_MSSQL columns.
		/// </summary>
		public const String FIELDS_MSSQL = "<#GDO_ID#>\r\n<#GEOMETRY#>_XLO\r\n<#GEOMETRY#>_YLO\r\n<#GEOMETRY#>_XHI\r\n<#GEOMETRY#>_YHI\r\n<#GEOMETRY#>";
		public const int ID_FIELDS_MSSQL = 112;

		/// <summary>
		/// Gives seven names. The first three match the CREATE_TABLE_GEOMETRY_MSJET columns, and
		/// the other four are written literally, not as tokens.
		/// </summary>
		public const String FIELDS_MSJET = "<#GDO_ID#>\r\n<#GEOMETRY#>\r\n<#GEOMETRY#>_SK\r\nGEOMETRIE_SK\r\nGraphicText_sk\r\nSpatialAny_sk\r\nGeometry2_SK";
		public const int ID_FIELDS_MSJET = 113;

		/// <summary>
		/// Last statement identifier.
		/// </summary>
		public const int ID_END = 113;

		/// <summary>
		/// GisSqlDialect entries for old GM / new GM tables.
		/// </summary>
		public const String GIS_SQL_DIALECT_GM_OLD = "FeatureName=Name\r\nFieldName=Field\r\nIsKeyField=Key\r\nFeatureDescription=Description\r\nFieldDescription=Description\r\nFieldFormat=Format\r\nFieldType=Type\r\nIsFieldDisplayable=Displayable\r\nFieldPrecision=Precision";
        /// <summary>
        /// GisSqlDialect entries only for new GM.
        /// </summary>
        public const String GIS_SQL_DIALECT_GM_NEW = "Table=FeatureName";
        #region GM LABEL

        /// <summary>
        /// Each label constant's value is the same as its own name.
        /// </summary>
        public const String GM_LABEL = "GM_LABEL";
        public const String GM_LABEL_ANGLE = "GM_LABEL_ANGLE";
        #endregion
    }
    #endregion
}
#endregion
