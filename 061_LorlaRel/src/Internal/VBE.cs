/*
 * Holds the text of the SQL statements and statement fragments that build and query the metadata
 * for feature tables with geometry columns, each as a string constant paired with an integer id,
 * plus a few name lists and alias maps. The templates carry two kinds of slot: printf-style %s and
 * %d, filled by position in the order they appear, and <#NAME#> tokens standing for types,
 * keywords and names. Because of the tokens, none of the strings is runnable SQL as written. Many
 * templates depend on one another: metadata rows for properties are reached through FieldLookup,
 * so FieldLookup rows must exist before the property inserts run and must still exist when the
 * property deletes run.
 */
using Microsoft.Win32;
using System;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Management;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Media.TextFormatting;

namespace Internal
{
	/// <summary>
	/// Holds only constants, so nothing has to be constructed or initialized before a template is
	/// read, and the compiler copies each value into the code that names it.
	/// </summary>
	internal class VBE
	{
		public const int SmallLimit = 9;
		public const int MediumLimit = 100;
		public const int LargeLimit = 500;
		/// <summary>
		/// FirstSqlId and LastSqlId bound the ids inclusively: 0 through 113 gives 114 ids, and
		/// each number in between belongs to exactly one Id constant below. A table indexed by id
		/// therefore needs LastSqlId - FirstSqlId + 1 slots, and a new template takes id 114 with
		/// LastSqlId moved to match.
		/// </summary>
		public const int FirstSqlId = 0;
		/// <summary>
		/// The CREATE templates name column types through tokens such as &lt;#VARCHAR#&gt; and
		/// &lt;#INTEGER#&gt; instead of concrete types, and some column names are tokens too, like
		/// [&lt;#FeatureName#&gt;]. GFeatures is keyed by the feature name, so it holds one row per
		/// feature.
		/// </summary>
		public const string SqlCreateGFeatures = "CREATE TABLE [GFeatures] ([<#FeatureName#>] <#VARCHAR#>(255) NOT NULL, [GeometryType] <#INTEGER#> NULL, [PrimaryGeometryFieldName] <#VARCHAR#>(255) NULL, [<#FeatureDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_GFeatures PRIMARY KEY ([<#FeatureName#>]) )";
		public const int IdCreateGFeatures = 0;
		/// <summary>
		/// GeometryProperties and AttributeProperties hold no table or field name of their own:
		/// their IndexID key is the link to the FieldLookup row that holds the table and field
		/// pair.
		/// </summary>
		public const string SqlCreateGeometryProperties = "CREATE TABLE [GeometryProperties] ([IndexID] <#INTEGER#> NOT NULL, [PrimaryGeometryFlag] <#BIT#> NULL, [GeometryType] <#INTEGER#> NULL, [GCoordSystemGUID] <#VARCHAR#>(39) NULL, [<#FieldDescription#>] <#VARCHAR#>(255) NULL, CONSTRAINT PK_GeometryProperties PRIMARY KEY ([IndexID]) )";
		public const int IdCreateGeometryProperties = 1;
		public const string SqlCreateAttributeProperties = "CREATE TABLE [AttributeProperties] ([IndexID] <#INTEGER#> NOT NULL, [<#IsKeyField#>] <#BIT#> NULL, [<#FieldDescription#>] <#VARCHAR#>(255) NULL, [<#FieldFormat#>] <#VARCHAR#>(255) NULL, [<#FieldType#>] <#SMALLINT#> NULL, [<#IsFieldDisplayable#>] <#BIT#> NULL, [<#FieldPrecision#>] <#SMALLINT#> NULL,  CONSTRAINT PK_AttributeProperties PRIMARY KEY ([IndexID]) )";
		public const int IdCreateAttributeProperties = 2;
		/// <summary>
		/// IndexID is a &lt;#COUNTER#&gt; column, so the database assigns it; the property-insert
		/// templates further down copy that generated value instead of choosing one.
		/// </summary>
		public const string SqlCreateFieldLookup = "CREATE TABLE [FieldLookup] ([IndexID] <#COUNTER#> NOT NULL, [<#Table#>] <#VARCHAR#>(255) NOT NULL, [<#FieldName#>] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_FieldLookup PRIMARY KEY ([IndexID]) )";
		public const int IdCreateFieldLookup = 3;
		/// <summary>
		/// CSGUID is VARCHAR(39), the same width as GCoordSystemGUID in GeometryProperties and
		/// CSGUID in GFieldMapping, so a value stored in one fits the others.
		/// </summary>
		public const string SqlCreateGCoordSystem = "CREATE TABLE [GCoordSystem] ([CSGUID] <#VARCHAR#>(39) NOT NULL, [CSGUIDTYPE] <#INTEGER#> NULL, [Name] <#VARCHAR#>(255) NULL, [Description] <#VARCHAR#>(255) NULL, [BaseStorageType] <#BYTE#> NULL, [Stor2CompMatrix1] <#DOUBLE#> NULL, [Stor2CompMatrix2] <#DOUBLE#> NULL, [Stor2CompMatrix3] <#DOUBLE#> NULL, [Stor2CompMatrix4] <#DOUBLE#> NULL, [Stor2CompMatrix5] <#DOUBLE#> NULL, [Stor2CompMatrix6] <#DOUBLE#> NULL, [Stor2CompMatrix7] <#DOUBLE#> NULL, [Stor2CompMatrix8] <#DOUBLE#> NULL, [Stor2CompMatrix9] <#DOUBLE#> NULL, [Stor2CompMatrix10] <#DOUBLE#> NULL, [Stor2CompMatrix11] <#DOUBLE#> NULL, [Stor2CompMatrix12] <#DOUBLE#> NULL, [Stor2CompMatrix13] <#DOUBLE#> NULL, [Stor2CompMatrix14] <#DOUBLE#> NULL, [Stor2CompMatrix15] <#DOUBLE#> NULL, [Stor2CompMatrix16] <#DOUBLE#> NULL, [HeightStorageType] <#BYTE#> NULL, [LonNormStorageOpt] <#BYTE#> NULL, [GeodeticDatum] <#SMALLINT#> NULL, [Ellipsoid] <#SMALLINT#> NULL, [EquatorialRadius] <#DOUBLE#> NULL, [InverseFlattening] <#DOUBLE#> NULL, [ProjAlgorithm] <#SMALLINT#> NULL, [AzimuthAngle] <#DOUBLE#> NULL, [FalseX] <#DOUBLE#> NULL, [FalseY] <#DOUBLE#> NULL, [Hemisphere] <#BYTE#> NULL, [LatOfOrigin] <#DOUBLE#> NULL, [LatOfTrueScale] <#DOUBLE#> NULL, [LonOfOrigin] <#DOUBLE#> NULL, [RadOfStandCircle] <#DOUBLE#> NULL, [ScaleReductFact] <#DOUBLE#> NULL, [StandPar1] <#DOUBLE#> NULL, [StandPar2] <#DOUBLE#> NULL, [Zone] <#SMALLINT#> NULL, [PathNumber] <#SMALLINT#> NULL, [RowNumber] <#SMALLINT#> NULL, [Satellite] <#SMALLINT#> NULL, [XAzDefOpt] <#BYTE#> NULL, [GeomHeightOfOrig] <#DOUBLE#> NULL, [GeomHeightOfPoint1] <#DOUBLE#> NULL, [GeomHeightOfPoint2] <#DOUBLE#> NULL, [LatOfPoint1] <#DOUBLE#> NULL, [LatOfPoint2] <#DOUBLE#> NULL, [LonOfPoint1] <#DOUBLE#> NULL, [LonOfPoint2] <#DOUBLE#> NULL, [ArgumentOfPerigee] <#DOUBLE#> NULL, [EarthRotPeriod] <#DOUBLE#> NULL, [FourierExpansionDegree] <#BYTE#> NULL, [NodesInSimpsonIntegration] <#BYTE#> NULL, [OrbEarthRotPeriodRatio] <#DOUBLE#> NULL, [OrbEcc] <#DOUBLE#> NULL, [OrbInclination] <#DOUBLE#> NULL, [OrbOff] <#DOUBLE#> NULL, [OrbPeriod] <#DOUBLE#> NULL, [OrbSemimajAxis] <#DOUBLE#> NULL, [OblMercDefMode] <#BYTE#> NULL, CONSTRAINT PK_GCoordSystem PRIMARY KEY ([CSGUID]) )";
		public const int IdCreateGCoordSystem = 4;
		/// <summary>
		/// Only adds columns, so it has to run after SqlCreateGCoordSystem. The added columns
		/// follow the created ones in the table's column order, and SqlInsertCoordSystem depends on
		/// that order.
		/// </summary>
		public const string SqlAlterGCoordSystem = "ALTER TABLE [GCoordSystem] ADD [LatOfMapCenter] <#DOUBLE#> NULL, [OblLamConfConDefMode] <#BYTE#> NULL, [RotNorthPoleLat] <#DOUBLE#> NULL, [RotNorthPoleLon] <#DOUBLE#> NULL, [GaussianLat] <#DOUBLE#> NULL, [SpherModel] <#BYTE#> NULL, [SpherRadius] <#DOUBLE#> NULL, [LatOfBasisPointA] <#DOUBLE#> NULL, [LatOfBasisPointB] <#DOUBLE#> NULL, [LatOfBasisPointC] <#DOUBLE#> NULL, [LonOfBasisPointA] <#DOUBLE#> NULL, [LonOfBasisPointB] <#DOUBLE#> NULL, [LonOfBasisPointC] <#DOUBLE#> NULL, [ChamTriOriginDefMode] <#BYTE#> NULL, [AngOrientationProjPlaneDefMode] <#BYTE#> NULL, [AzOfUpwardTilt] <#DOUBLE#> NULL, [FocalLength] <#DOUBLE#> NULL, [HeightAboveEllipAtNadir] <#DOUBLE#> NULL, [HeightOrigOfLocalHorizSys] <#DOUBLE#> NULL, [LatOrigOfLocalHorizSys] <#DOUBLE#> NULL, [LocationOfProjPlaneDefMode] <#BYTE#> NULL, [LonOrigOfLocalHorizSys] <#DOUBLE#> NULL, [PerspCenterGeocX] <#DOUBLE#> NULL, [PerspCenterGeocY] <#DOUBLE#> NULL, [PerspCenterGeocZ] <#DOUBLE#> NULL, [PerspCenterHeight] <#DOUBLE#> NULL, [PerspCenterLat] <#DOUBLE#> NULL, [PerspCenterLon] <#DOUBLE#> NULL, [PerspCenterXEast] <#DOUBLE#> NULL, [PerspCenterYNorth] <#DOUBLE#> NULL, [PerspCenterZUp] <#DOUBLE#> NULL, [RefCoordSysDefMode] <#BYTE#> NULL, [RotAboutXAxis] <#DOUBLE#> NULL, [RotAboutYAxis] <#DOUBLE#> NULL, [RotAboutZAxis] <#DOUBLE#> NULL, [SwingAng] <#DOUBLE#> NULL, [TiltAng] <#DOUBLE#> NULL, [ExtendProjMatrix1] <#DOUBLE#> NULL, [ExtendProjMatrix2] <#DOUBLE#> NULL, [ExtendProjMatrix3] <#DOUBLE#> NULL, [ExtendProjMatrix4] <#DOUBLE#> NULL, [ExtendProjMatrix5] <#DOUBLE#> NULL, [ExtendProjMatrix6] <#DOUBLE#> NULL, [ExtendProjMatrix7] <#DOUBLE#> NULL, [ExtendProjMatrix8] <#DOUBLE#> NULL, [ExtendProjMatrix9] <#DOUBLE#> NULL, [ExtendProjMatrix10] <#DOUBLE#> NULL, [ExtendProjMatrix11] <#DOUBLE#> NULL, [ExtendProjMatrix12] <#DOUBLE#> NULL, [ExtendProjMatrix13] <#DOUBLE#> NULL, [ExtendProjMatrix14] <#DOUBLE#> NULL, [ExtendProjMatrix15] <#DOUBLE#> NULL, [ExtendProjMatrix16] <#DOUBLE#> NULL, [VerticalDatum] <#SMALLINT#> NULL, [UndulationModel] <#SMALLINT#> NULL, [AverageUndulation] <#DOUBLE#> NULL";
		public const int IdAlterGCoordSystem = 5;
		/// <summary>
		/// One TableName per TableType; the primary key refuses a second row for the same type.
		/// </summary>
		public const string SqlCreateGAliasTable = "CREATE TABLE [GAliasTable] ([TableType] <#VARCHAR#>(255) NOT NULL, [TableName] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_GAliasTable PRIMARY KEY ([TableType]) )";
		public const int IdCreateGAliasTable = 6;
		/// <summary>
		/// Name and value pairs, both NOT NULL, with at most one value per parameter name.
		/// </summary>
		public const string SqlCreateGParameters = "CREATE TABLE [GParameters] ([GPARAMETER] <#VARCHAR#>(255) NOT NULL, [GVALUE] <#VARCHAR#>(255) NOT NULL, CONSTRAINT PK_GParameters PRIMARY KEY ([GPARAMETER]) )";
		public const int IdCreateGParameters = 7;
		/// <summary>
		/// Keyed on the (TABLE_NAME, COLUMN_NAME) pair, so each column of a table has at most one
		/// mapping; SqlDeleteFieldMapping clears every mapping of a table by the first key column
		/// alone.
		/// </summary>
		public const string SqlCreateGFieldMapping = "CREATE TABLE [GFieldMapping] ([TABLE_NAME] <#VARCHAR#>(255) NOT NULL, [COLUMN_NAME] <#VARCHAR#>(255) NOT NULL, [DATA_TYPE] <#INTEGER#> NULL, [DATA_SUBTYPE] <#INTEGER#> NULL, [CSGUID] <#VARCHAR#>(39) NULL, [AUTOINCREMENT] <#BIT#> NULL, CONSTRAINT PK_GFieldMapping PRIMARY KEY ([TABLE_NAME], [COLUMN_NAME]) )";
		public const int IdCreateGFieldMapping = 8;
		/// <summary>
		/// KeyValue1 through KeyValue10 line up by number with KeyField1 through KeyField10 in
		/// ModifiedTables, reached through ModifiedTableID; this layout has room for at most ten
		/// key fields per table.
		/// </summary>
		public const string SqlCreateModificationLog = "CREATE TABLE [ModificationLog] ([ModificationNumber] <#COUNTER#> NOT NULL, [Type] <#BYTE#> NULL, [ModifiedTableID] <#INTEGER#> NULL, [KeyValue1] <#VARCHAR#>(255) NULL, [KeyValue2] <#VARCHAR#>(255) NULL, [KeyValue3] <#VARCHAR#>(255) NULL, [KeyValue4] <#VARCHAR#>(255) NULL, [KeyValue5] <#VARCHAR#>(255) NULL, [KeyValue6] <#VARCHAR#>(255) NULL, [KeyValue7] <#VARCHAR#>(255) NULL, [KeyValue8] <#VARCHAR#>(255) NULL, [KeyValue9] <#VARCHAR#>(255) NULL, [KeyValue10] <#VARCHAR#>(255) NULL, [SESSIONID] <#INTEGER#> NULL, CONSTRAINT PK_ModificationLog PRIMARY KEY ([ModificationNumber]) )";
		public const int IdCreateModificationLog = 9;
		public const string SqlCreateModifiedTables = "CREATE TABLE [ModifiedTables] ([ModifiedTableID] <#COUNTER#> NOT NULL, [TableName] <#VARCHAR#>(255) NULL, [KeyField1] <#VARCHAR#>(255) NULL, [KeyField2] <#VARCHAR#>(255) NULL, [KeyField3] <#VARCHAR#>(255) NULL, [KeyField4] <#VARCHAR#>(255) NULL, [KeyField5] <#VARCHAR#>(255) NULL, [KeyField6] <#VARCHAR#>(255) NULL, [KeyField7] <#VARCHAR#>(255) NULL, [KeyField8] <#VARCHAR#>(255) NULL, [KeyField9] <#VARCHAR#>(255) NULL, [KeyField10] <#VARCHAR#>(255) NULL,CONSTRAINT PK_ModifiedTables PRIMARY KEY ([ModifiedTableID]) )";
		public const int IdCreateModifiedTables = 10;
		/// <summary>
		/// Created with no primary key, so the same Operator can appear in several rows.
		/// </summary>
		public const string SqlCreateGSQLOperatorTable = "CREATE TABLE [GSQLOperatorTable] ([Operator] <#VARCHAR#>(32) NULL, [OperatorClass] <#VARCHAR#>(100) NULL, [Description] <#TEXT#> NULL )";
		public const int IdCreateGSQLOperatorTable = 11;
		/// <summary>
		/// Created without a key; SqlAlterGADOIndexColumnsPrimaryKey adds one afterwards on
		/// (OBJECT_NAME, INDEX_NAME, COLUMN_NAME).
		/// </summary>
		public const string SqlCreateGADOIndexColumns = "CREATE TABLE [GADOIndexColumns]([OBJECT_NAME] <#VARCHAR#> (255) NOT NULL, [INDEX_NAME] <#VARCHAR#> (255) NOT NULL, [INDEX_TYPE] <#VARCHAR#> (2) NULL, [COLUMN_NAME] <#VARCHAR#> (255) NOT NULL, [COLUMN_POSITION] <#INTEGER#> NULL)";
		public const int IdCreateGADOIndexColumns = 12;
		/// <summary>
		/// Alters the table made by SqlCreateGADOIndexColumns, so it must run after it; WITH
		/// NOCHECK and CLUSTERED are SQL Server syntax.
		/// </summary>
		public const string SqlAlterGADOIndexColumnsPrimaryKey = "ALTER TABLE [GADOIndexColumns] WITH NOCHECK ADD CONSTRAINT PK_GADOIndexColumns PRIMARY KEY CLUSTERED([OBJECT_NAME],[INDEX_NAME],[COLUMN_NAME])";
		public const int IdAlterGADOIndexColumnsPrimaryKey = 13;
		/// <summary>
		/// %s appears twice, first as the table name and then as the end of the constraint name, so
		/// the same name is passed for both: Roads gives CREATE TABLE Roads ( ... CONSTRAINT
		/// PK_Roads ... ). The four _XLO, _YLO, _XHI and _YHI columns keep each row's bounding box
		/// beside the geometry blob, which the extent selects and the index templates below use.
		/// </summary>
		public const string SqlCreateGeometryTable = "CREATE TABLE %s ( [<#GDO_ID#>] <#COUNTER#> NOT NULL, [<#GEOMETRY#>_XLO] <#DOUBLE#> NULL, [<#GEOMETRY#>_YLO] <#DOUBLE#> NULL, [<#GEOMETRY#>_XHI] <#DOUBLE#> NULL, [<#GEOMETRY#>_YHI] <#DOUBLE#> NULL, [<#GEOMETRY#>] <#BLOB#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )";
		public const int IdCreateGeometryTable = 14;
		/// <summary>
		/// The first %s starts the index name and the second names the table; with one index per
		/// bound column, a comparison on any one of the four bounds has an index of its own.
		/// </summary>
		public const string SqlCreateIndexXlo = "CREATE INDEX %s<#_IDX_#><#XLO#> ON %s ([<#GEOMETRY#>_XLO])";
		public const int IdCreateIndexXlo = 15;
		public const string SqlCreateIndexYlo = "CREATE INDEX %s<#_IDX_#><#YLO#> ON %s ([<#GEOMETRY#>_YLO])";
		public const int IdCreateIndexYlo = 16;
		public const string SqlCreateIndexXhi = "CREATE INDEX %s<#_IDX_#><#XHI#> ON %s ([<#GEOMETRY#>_XHI])";
		public const int IdCreateIndexXhi = 17;
		public const string SqlCreateIndexYhi = "CREATE INDEX %s<#_IDX_#><#YHI#> ON %s ([<#GEOMETRY#>_YHI])";
		public const int IdCreateIndexYhi = 18;
		/// <summary>
		/// Keeps a 15-character _SK key column in place of the four bound columns; the fragments
		/// that name these same columns are SqlInsertSpatialKeyColumns, SqlInsertSpatialKeyParams
		/// and SqlUpdateSpatialKeyValues, and SqlCreateSpatialKeyIndex indexes the key.
		/// </summary>
		public const string SqlCreateSpatialKeyTable = "CREATE TABLE %s ( [<#GDO_ID#>] <#COUNTER#> NOT NULL, [<#GEOMETRY#>] <#BLOB#> NULL, [<#GEOMETRY#>_SK] <#VARCHAR#>(15) NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#GDO_ID#>]) )";
		public const int IdCreateSpatialKeyTable = 19;
		/// <summary>
		/// A single integer GDO_ID column with no key, so it accepts repeated ids.
		/// </summary>
		public const string SqlCreateIdTable = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )";
		public const int IdCreateIdTable = 20;
		/// <summary>
		/// The name is bracketed here, so it is passed without brackets; &lt;#IF_EXISTS#&gt; stands
		/// for the keyword text, if any, placed before the name.
		/// </summary>
		public const string SqlDropTable = "DROP TABLE <#IF_EXISTS#> [%s]";
		public const int IdDropTable = 21;
		/// <summary>
		/// Rows whose GeometryType is -1 are left out, and so are rows where it is NULL, since
		/// NULL&lt;&gt;-1 is not true in SQL; SqlSelectFeatures applies the same test to the whole
		/// list.
		/// </summary>
		public const string SqlSelectFeature = "SELECT * FROM [<#GFeatures#>] WHERE [<#FeatureName#>]='%s' AND [<#GeometryType#>]<>-1";
		public const int IdSelectFeature = 22;
		public const string SqlSelectFeatures = "SELECT [<#FeatureName#>], [<#GeometryType#>] FROM [<#GFeatures#>] WHERE [<#GeometryType#>]<>-1";
		public const int IdSelectFeatures = 23;
		/// <summary>
		/// &lt;#GP#&gt; and &lt;#FL#&gt; are table alias tokens. The join on IndexID pairs each
		/// property row with its FieldLookup row, so SELECT * returns the columns of both tables,
		/// IndexID among them twice.
		/// </summary>
		public const string SqlSelectGeometryProperties = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int IdSelectGeometryProperties = 24;
		public const string SqlSelectGeometryPropertiesOfField = "SELECT * FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int IdSelectGeometryPropertiesOfField = 25;
		public const string SqlSelectAttributeProperties = "SELECT * FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
		public const int IdSelectAttributeProperties = 26;
		/// <summary>
		/// Returns one row under the alias &lt;#LASTUID#&gt;; on an empty table MAX gives NULL
		/// rather than 0, so the reader has to handle that case.
		/// </summary>
		public const string SqlSelectMaxId = "SELECT <#MAX#>([<#GDO_ID#>]) <#AS#> <#LASTUID#> FROM %s";
		public const int IdSelectMaxId = 27;
		/// <summary>
		/// Slots in order: table name, then the number IsKeyField is compared with. A field counts
		/// as a key when either its flag equals that number or its description is the text 'Primary
		/// Key'; LIKE without wildcards matches only that whole text, with letter case left to the
		/// database collation.
		/// </summary>
		public const string SqlSelectKeyFields = "SELECT [<#FieldName#>] FROM [<#AttributeProperties#>] <#AP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND (<#AP#>.[<#IsKeyField#>]=%d OR <#AP#>.[<#FieldDescription#>] LIKE 'Primary Key') AND <#FL#>.[<#IndexID#>]=<#AP#>.[<#IndexID#>]";
		public const int IdSelectKeyFields = 28;
		public const string SqlSelectGeometryFields = "SELECT [<#FieldName#>], [<#GeometryType#>], [GCoordSystemGUID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int IdSelectGeometryFields = 29;
		/// <summary>
		/// Narrows SqlSelectGeometryFields to one field by adding the field name as a second slot.
		/// </summary>
		public const string SqlSelectGeometryField = "SELECT [<#FieldName#>], [<#GeometryType#>], [GCoordSystemGUID] FROM [<#GeometryProperties#>] <#GP#>, [<#FieldLookup#>] <#FL#> WHERE <#FL#>.[<#Table#>]='%s' AND <#FL#>.[<#FieldName#>]='%s' AND <#FL#>.[<#IndexID#>]=<#GP#>.[<#IndexID#>]";
		public const int IdSelectGeometryField = 30;
		/// <summary>
		/// MIN of the low bounds and MAX of the high bounds give the box around every row: rows
		/// (0,0)-(2,2) and (1,-1)-(5,3) give XLO 0, YLO -1, XHI 5, YHI 3. The aliases reuse the
		/// column names, so the result reads like one row's bounds; an empty table gives NULL in
		/// all four.
		/// </summary>
		public const string SqlSelectExtent = "SELECT <#MIN#>([<#GEOMETRY#>_XLO]) <#AS#> [<#GEOMETRY#>_XLO], <#MIN#>([<#GEOMETRY#>_YLO]) <#AS#> [<#GEOMETRY#>_YLO], <#MAX#>([<#GEOMETRY#>_XHI]) <#AS#> [<#GEOMETRY#>_XHI], <#MAX#>([<#GEOMETRY#>_YHI]) <#AS#> [<#GEOMETRY#>_YHI] FROM %s";
		public const int IdSelectExtent = 31;
		public const string SqlSelectAll = "SELECT * FROM %s";
		public const int IdSelectAll = 32;
		public const string SqlSelectWhere = "SELECT * FROM %s WHERE %s";
		public const int IdSelectWhere = 33;
		/// <summary>
		/// Slots: table, id column, id. ("Roads", "ID", 7) gives SELECT * FROM Roads &lt;#GEO#&gt;
		/// WHERE (&lt;#GEO#&gt;.ID=7).
		/// </summary>
		public const string SqlSelectById = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
		public const int IdSelectById = 34;
		/// <summary>
		/// Slots after the table: query XLO, XHI, YLO, YHI, then the ORDER BY column. A row matches
		/// when its box overlaps the query box; the tests are strict, so with a query x range 0 to
		/// 10 a row with XLO 10 fails XLO&lt;10 and boxes that only touch at an edge are left out.
		/// </summary>
		public const string SqlSelectByExtent = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
		public const int IdSelectByExtent = 35;
		/// <summary>
		/// The filter sits in parentheses so an OR inside it cannot escape the AND chain: A=1 OR
		/// B=2 stays (A=1 OR B=2) AND the four extent tests.
		/// </summary>
		public const string SqlSelectByFilterAndExtent = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#GEOMETRY#>_XHI]>%s AND <#GEO#>.[<#GEOMETRY#>_XLO]<%s AND <#GEO#>.[<#GEOMETRY#>_YHI]>%s AND <#GEO#>.[<#GEOMETRY#>_YLO]<%s ORDER BY %s";
		public const int IdSelectByFilterAndExtent = 36;
		public const string SqlSelectOrdered = "SELECT * FROM %s <#GEO#> ORDER BY %s";
		public const int IdSelectOrdered = 37;
		/// <summary>
		/// Same as SqlSelectOrdered with a filter slot between table and ORDER BY column, again in
		/// parentheses.
		/// </summary>
		public const string SqlSelectByFilterOrdered = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s";
		public const int IdSelectByFilterOrdered = 38;
		/// <summary>
		/// CSGUID is the table's key, so this returns one row when that coordinate system exists
		/// and none otherwise.
		/// </summary>
		public const string SqlSelectCoordSystem = "SELECT CSGUID FROM GCoordSystem WHERE CSGUID ='%s'";
		public const int IdSelectCoordSystem = 39;
		/// <summary>
		/// Slots: table, key column, id. ("Roads", "ID", 7) gives DELETE FROM Roads WHERE ID=7.
		/// </summary>
		public const string SqlDeleteById = "DELETE FROM %s WHERE %s=%d";
		public const int IdDeleteById = 40;
		/// <summary>
		/// The property deletes find their rows through FieldLookup, so they have to run before
		/// SqlDeleteFieldLookupOfTable; once the lookup rows are gone the subquery finds nothing
		/// and the property rows remain.
		/// </summary>
		public const string SqlDeleteGeometryPropertiesOfTable = "DELETE FROM [GeometryProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#Table#>]='%s')";
		public const int IdDeleteGeometryPropertiesOfTable = 41;
		public const string SqlDeleteAttributePropertiesOfTable = "DELETE FROM [AttributeProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE [<#Table#>]='%s')";
		public const int IdDeleteAttributePropertiesOfTable = 42;
		public const string SqlDeleteFieldLookupOfTable = "DELETE FROM [FieldLookup] WHERE [<#Table#>]='%s'";
		public const int IdDeleteFieldLookupOfTable = 43;
		/// <summary>
		/// Removes only the GFeatures row; the field metadata of the table is removed by the
		/// table-level deletes above.
		/// </summary>
		public const string SqlDeleteFeature = "DELETE FROM [GFeatures] WHERE [<#FeatureName#>]='%s'";
		public const int IdDeleteFeature = 44;
		/// <summary>
		/// The field-level deletes follow the same order rule as the table-level ones: properties
		/// first, then SqlDeleteFieldLookupOfField.
		/// </summary>
		public const string SqlDeleteGeometryPropertiesOfField = "DELETE FROM [GeometryProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE ([<#Table#>]     ='%s')  AND ([<#FieldName#>] ='%s') )";
		public const int IdDeleteGeometryPropertiesOfField = 45;
		public const string SqlDeleteAttributePropertiesOfField = "DELETE FROM [AttributeProperties] WHERE [IndexID] in (  SELECT [IndexID] FROM [FieldLookup]  WHERE ([<#Table#>]     ='%s')  AND ([<#FieldName#>] ='%s') )";
		public const int IdDeleteAttributePropertiesOfField = 46;
		public const string SqlDeleteFieldLookupOfField = "DELETE FROM [FieldLookup] WHERE ([<#Table#>] ='%s') AND ([<#FieldName#>]   ='%s')";
		public const int IdDeleteFieldLookupOfField = 47;
		public const string SqlDeleteFieldMapping = "DELETE FROM [GFieldMapping] WHERE ([TABLE_NAME]  ='%s')";
		public const int IdDeleteFieldMapping = 48;
		/// <summary>
		/// Slots: the number first, then the feature name. Setting GeometryType to -1 hides the
		/// feature from SqlSelectFeature and SqlSelectFeatures without deleting its row.
		/// </summary>
		public const string SqlUpdateFeatureGeometryType = "UPDATE [GFeatures] SET [GeometryType]=%d WHERE [<#FeatureName#>]='%s'";
		public const int IdUpdateFeatureGeometryType = 49;
		/// <summary>
		/// Slots: geometry type, then catalog, schema and table name, the same three conditions
		/// that SqlFilterGeometryColumns holds on its own.
		/// </summary>
		public const string SqlUpdateGeometryColumnsType = "UPDATE [GEOMETRY_COLUMNS] SET [GEOMETRY_TYPE]=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";
		public const int IdUpdateGeometryColumnsType = 50;
		/// <summary>
		/// LASTUID is the same name SqlSelectMaxId uses as its result alias.
		/// </summary>
		public const string SqlUpdateGeometryColumnsLastUid = "UPDATE GEOMETRY_COLUMNS SET LASTUID=%d WHERE <#G_TABLE_CATALOG#>='%s' AND <#G_TABLE_SCHEMA#>='%s' AND <#G_TABLE_NAME#>='%s'";
		public const int IdUpdateGeometryColumnsLastUid = 51;
		public const string SqlUpdateStatistics = "UPDATE STATISTICS [%s]";
		public const int IdUpdateStatistics = 52;
		/// <summary>
		/// A SET-clause fragment for the second slot of SqlUpdateById, not a statement: each column
		/// is assigned from a named parameter of the same name, so the caller binds five values,
		/// four bounds and the geometry.
		/// </summary>
		public const string SqlUpdateGeometryValues = "<#GEOMETRY#>_XLO=:<#GEOMETRY#>_XLO,<#GEOMETRY#>_YLO=:<#GEOMETRY#>_YLO,<#GEOMETRY#>_XHI=:<#GEOMETRY#>_XHI,<#GEOMETRY#>_YHI=:<#GEOMETRY#>_YHI,<#GEOMETRY#>=:<#GEOMETRY#>";
		public const int IdUpdateGeometryValues = 53;
		public const string SqlUpdateSpatialKeyValues = "<#GEOMETRY#>=:<#GEOMETRY#>,<#GEOMETRY#>_SK=:<#GEOMETRY#>_SK";
		public const int IdUpdateSpatialKeyValues = 54;
		/// <summary>
		/// This column list and SqlInsertGeometryParams are a pair: INSERT matches columns to
		/// values by position, so both must keep the same six entries in the same order.
		/// </summary>
		public const string SqlInsertGeometryColumns = "<#GDO_ID#>,<#GEOMETRY#>,<#GEOMETRY#>_XLO,<#GEOMETRY#>_YLO,<#GEOMETRY#>_XHI,<#GEOMETRY#>_YHI";
		public const int IdInsertGeometryColumns = 55;
		public const string SqlInsertGeometryParams = ":<#GDO_ID#>,:<#GEOMETRY#>,:<#GEOMETRY#>_XLO,:<#GEOMETRY#>_YLO,:<#GEOMETRY#>_XHI,:<#GEOMETRY#>_YHI";
		public const int IdInsertGeometryParams = 56;
		/// <summary>
		/// Pairs with SqlInsertSpatialKeyParams in the same way, three entries each.
		/// </summary>
		public const string SqlInsertSpatialKeyColumns = "<#GDO_ID#>,<#GEOMETRY#>,<#GEOMETRY#>_SK";
		public const int IdInsertSpatialKeyColumns = 57;
		public const string SqlInsertSpatialKeyParams = ":<#GDO_ID#>,:<#GEOMETRY#>,:<#GEOMETRY#>_SK";
		public const int IdInsertSpatialKeyParams = 58;
		/// <summary>
		/// The key column is named twice, once as the column and once as the parameter: ("Roads",
		/// set-fragment, "ID", "ID") gives UPDATE Roads SET ... WHERE ID=:ID.
		/// </summary>
		public const string SqlUpdateById = "UPDATE %s SET %s WHERE %s=:%s";
		public const int IdUpdateById = 59;
		/// <summary>
		/// RETURNING ... INTO is Oracle syntax that hands the stored WKB_GEOMETRY back through an
		/// output parameter; its shape fits the trailing slot of SqlInsertColumns.
		/// </summary>
		public const string SqlReturningGeometry = "returning WKB_GEOMETRY into :WKB_GEOMETRY";
		public const int IdReturningGeometry = 60;
		/// <summary>
		/// INSERT ... SELECT takes IndexID from the matching FieldLookup row, so
		/// SqlInsertFieldLookup must run first; without that row the SELECT finds nothing and no
		/// row is inserted, with no error. Slots: primary flag, geometry type, coordinate system
		/// GUID, table, field; the description is always ''.
		/// </summary>
		public const string SqlInsertGeometryProperties = "INSERT INTO [GeometryProperties] ([IndexID], [PrimaryGeometryFlag], [GeometryType], [GCoordSystemGUID], [<#FieldDescription#>]) SELECT [IndexID],%d,%d,'%s',''  FROM [FieldLookup]   WHERE ([FieldLookup].[<#Table#>]     ='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
		public const int IdInsertGeometryProperties = 61;
		/// <summary>
		/// Same INSERT ... SELECT rule as the geometry version. Slots: key flag, format, field
		/// type, displayable flag, precision, table, field; the description is always ''.
		/// </summary>
		public const string SqlInsertAttributeProperties = "INSERT INTO [AttributeProperties] ([IndexID],[<#IsKeyField#>],[<#FieldDescription#>],[<#FieldFormat#>], [<#FieldType#>],[<#IsFieldDisplayable#>],[<#FieldPrecision#>]) SELECT [IndexID],%d,'','%s',%d,%d,%d  FROM [FieldLookup]   WHERE ([FieldLookup].[<#Table#>]     ='%s')  AND ([FieldLookup].[<#FieldName#>] ='%s')";
		public const int IdInsertAttributeProperties = 62;
		public const string SqlInsertFieldLookup = "INSERT INTO [FieldLookup] ([<#Table#>],[<#FieldName#>]) VALUES('%s','%s')";
		public const int IdInsertFieldLookup = 63;
		/// <summary>
		/// Slots: feature name, geometry type, primary geometry field name; the description is
		/// always ''.
		/// </summary>
		public const string SqlInsertFeature = "INSERT INTO [GFeatures] ([<#FeatureName#>],[GeometryType],  [PrimaryGeometryFieldName],[<#FeatureDescription#>]) VALUES('%s',%d,'%s','')";
		public const int IdInsertFeature = 64;
		/// <summary>
		/// Has no column list, so values land by position in the column order of
		/// SqlCreateGCoordSystem followed by SqlAlterGCoordSystem. The sixteen values after
		/// BaseStorageType, with 1 at positions 1, 6, 11 and 16, fill Stor2CompMatrix1 to 16 with a
		/// 4 by 4 identity in row order; 6378137 and 298.257223563011 fall into EquatorialRadius
		/// and InverseFlattening. Adding or reordering a column in either template shifts every
		/// later value.
		/// </summary>
		public const string SqlInsertCoordSystem = "INSERT INTO [GCoordSystem] VALUES('%s',2,NULL,'Default',0, 1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,1, 0,NULL,0,21,6378137,298.257223563011,0,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL, NULL,NULL,NULL,NULL,NULL,NULL)";
		public const int IdInsertCoordSystem = 65;
		/// <summary>
		/// The last four slots are not quoted, so the caller passes SQL literals: a CSGUID has to
		/// arrive inside its own quotes, while NULL can be passed as the bare word.
		/// </summary>
		public const string SqlInsertFieldMapping = "INSERT INTO [GFieldMapping] ([TABLE_NAME],[COLUMN_NAME],[DATA_TYPE],  [DATA_SUBTYPE],[CSGUID],[AUTOINCREMENT]) VALUES('%s','%s',%s,%s,%s,%s)";
		public const int IdInsertFieldMapping = 66;
		/// <summary>
		/// SQL Server syntax; the table name is passed three times. It writes an explicit GDO_ID
		/// into a counter column and turns IDENTITY_INSERT off in the same batch, since SQL Server
		/// allows it on for only one table per session at a time.
		/// </summary>
		public const string SqlInsertIdentity = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#GDO_ID#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF";
		public const int IdInsertIdentity = 67;
		public const string SqlSelectIdentity = "SELECT @@IDENTITY AS '<#GDO_ID#>'";
		public const int IdSelectIdentity = 68;
		/// <summary>
		/// Slots: table, column list, value list, trailing clause. The geometry column and
		/// parameter fragments fit the middle two; an empty last slot leaves only a trailing space.
		/// </summary>
		public const string SqlInsertColumns = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
		public const int IdInsertColumns = 69;
		/// <summary>
		/// Without a column list the values must cover every column in table order.
		/// </summary>
		public const string SqlInsertValues = "INSERT INTO %s VALUES ( %s )";
		public const int IdInsertValues = 70;
		/// <summary>
		/// The column name is wrapped in &lt;#QUOTE LEFT#&gt; and &lt;#QUOTE RIGHT#&gt; tokens
		/// rather than brackets, so its quoting comes from the token values.
		/// </summary>
		public const string SqlDropColumn = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
		public const int IdDropColumn = 71;
		/// <summary>
		/// Slots: table, column name, length; the name is bracketed here.
		/// </summary>
		public const string SqlAddVarcharColumn = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)";
		public const int IdAddVarcharColumn = 72;
		/// <summary>
		/// Unlike the bracketed add-column templates, this one and SqlAddBigintColumn insert the
		/// column name as given, so any quoting has to come with the name.
		/// </summary>
		public const string SqlAddClobColumn = "ALTER TABLE %s ADD %s <#CLOB#>";
		public const int IdAddClobColumn = 73;
		/// <summary>
		/// &lt;#ALTER#&gt; and &lt;#VARCHAR_LEN#&gt; stand for the keywords that change a column's
		/// length; slots: table, column, new length.
		/// </summary>
		public const string SqlAlterVarcharColumn = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
		public const int IdAlterVarcharColumn = 74;
		public const string SqlAddDateColumn = "ALTER TABLE %s ADD [%s] <#DATE#>";
		public const int IdAddDateColumn = 75;
		public const string SqlAddBitColumn = "ALTER TABLE %s ADD [%s] <#BIT#>";
		public const int IdAddBitColumn = 76;
		public const string SqlAddIntegerColumn = "ALTER TABLE %s ADD [%s] <#INTEGER#>";
		public const int IdAddIntegerColumn = 77;
		public const string SqlAddBigintColumn = "ALTER TABLE %s ADD %s <#BIGINT#>";
		public const int IdAddBigintColumn = 78;
		public const string SqlAddDoubleColumn = "ALTER TABLE %s ADD [%s] <#DOUBLE#>";
		public const int IdAddDoubleColumn = 79;
		/// <summary>
		/// ("ID", 7) gives ID=7.
		/// </summary>
		public const string SqlFilterEquals = "%s=%d";
		public const int IdFilterEquals = 80;
		/// <summary>
		/// The field name is passed twice and both ends are inclusive: ("ID", 5, "ID", 9) matches 5
		/// through 9.
		/// </summary>
		public const string SqlFilterRange = "(%s>=%d) and (%s<=%d)";
		public const int IdFilterRange = 81;
		/// <summary>
		/// Starts with spaces and no WHERE, so it can follow a WHERE or an AND written by the
		/// caller.
		/// </summary>
		public const string SqlFilterGeometryColumns = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
		public const int IdFilterGeometryColumns = 82;
		/// <summary>
		/// The Macro constants repeat the bare token text used inside the templates, each under an
		/// id in the same numbered range.
		/// </summary>
		public const string MacroMaxNameLength = "<#MAX_NAMELENGTH#>";
		public const int IdMacroMaxNameLength = 83;
		public const string MacroMaxTextLength = "<#MAX_TEXTLENGTH#>";
		public const int IdMacroMaxTextLength = 84;
		/// <summary>
		/// These compose &lt;#GEOMETRY#&gt; with a suffix, so replacing &lt;#GEOMETRY#&gt; with
		/// GEOM turns &lt;#GEOMETRY#&gt;_XLO into GEOM_XLO.
		/// </summary>
		public const string MacroGeometryXlo = "<#GEOMETRY#>_XLO";
		public const int IdMacroGeometryXlo = 85;
		public const string MacroGeometryXhi = "<#GEOMETRY#>_XHI";
		public const int IdMacroGeometryXhi = 86;
		public const string MacroGeometryYlo = "<#GEOMETRY#>_YLO";
		public const int IdMacroGeometryYlo = 87;
		public const string MacroGeometryYhi = "<#GEOMETRY#>_YHI";
		public const int IdMacroGeometryYhi = 88;
		public const string MacroShapeType = "<#SHAPETYPE#>";
		public const int IdMacroShapeType = 89;
		public const string MacroGeometryType = "<#GEOMETRYTYPE#>";
		public const int IdMacroGeometryType = 90;
		public const string MacroFieldName = "<#FieldName#>";
		public const int IdMacroFieldName = 91;
		public const string MacroTable = "<#Table#>";
		public const int IdMacroTable = 92;
		public const string MacroLastUid = "<#LASTUID#>";
		public const int IdMacroLastUid = 93;
		public const string MacroGdoId = "<#GDO_ID#>";
		public const int IdMacroGdoId = 94;
		public const string MacroGeometry = "<#GEOMETRY#>";
		public const int IdMacroGeometry = 95;
		public const string MacroGeometrySpatialKey = "<#GEOMETRY#>_SK";
		public const int IdMacroGeometrySpatialKey = 96;
		public const string MacroCoordSystemGuid = "<#GCOORDSYSTEMGUID#>";
		public const int IdMacroCoordSystemGuid = 97;
		public const string MacroGeo = "<#GEO#>";
		public const int IdMacroGeo = 98;
		/// <summary>
		/// %s twice: the end of the index name, then the table; the index is on the
		/// &lt;#GEO_GID#&gt; column.
		/// </summary>
		public const string SqlCreateUniqueIdIndex = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])";
		public const int IdCreateUniqueIdIndex = 99;
		/// <summary>
		/// With &lt;#GEO_GID#&gt; leading the key, any two rows with different ids already satisfy
		/// this unique index, whatever their bounds.
		/// </summary>
		public const string SqlCreateUniqueIdExtentIndex = "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s ([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO],[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])";
		public const int IdCreateUniqueIdExtentIndex = 100;
		/// <summary>
		/// Slots as in SqlCreateUniqueIdIndex: name suffix, then table.
		/// </summary>
		public const string SqlCreateSpatialKeyIndex = "CREATE INDEX [<#IDX_#><#GEOMETRY#>_SK_%s] ON %s ([<#GEOMETRY#>_SK])";
		public const int IdCreateSpatialKeyIndex = 101;
		/// <summary>
		/// These unique indexes cover the same columns as each table's primary key, so they refuse
		/// nothing the key does not already refuse.
		/// </summary>
		public const string SqlCreateGFeaturesIndex = "CREATE UNIQUE INDEX [<#IDX_#>GFeatures] ON [GFeatures] ([<#FeatureName#>])";
		public const int IdCreateGFeaturesIndex = 102;
		public const string SqlCreateAttributePropertiesIndex = "CREATE UNIQUE INDEX [<#IDX_#>AttributeProperties] ON [AttributeProperties] ([IndexID])";
		public const int IdCreateAttributePropertiesIndex = 103;
		public const string SqlCreateGeometryPropertiesIndex = "CREATE UNIQUE INDEX [<#IDX_#>GeometryProperties] ON [GeometryProperties] ([IndexID])";
		public const int IdCreateGeometryPropertiesIndex = 104;
		public const string SqlCreateFieldLookupIndex = "CREATE UNIQUE INDEX [<#IDX_#>FieldLookup] ON [FieldLookup] ([IndexID])";
		public const int IdCreateFieldLookupIndex = 105;
		public const string SqlCreateGCoordSystemIndex = "CREATE UNIQUE INDEX [<#IDX_#>GCoordSystem] ON [GCoordSystem] ([CSGUID])";
		public const int IdCreateGCoordSystemIndex = 106;
		public const string SqlCreateGAliasTableIndex = "CREATE UNIQUE INDEX [<#IDX_#>GAliasTable] ON [GAliasTable] ([TableType])";
		public const int IdCreateGAliasTableIndex = 107;
		public const string SqlCreateGParametersIndex = "CREATE UNIQUE INDEX [<#IDX_#>GParameters] ON [GParameters] ([GPARAMETER])";
		public const int IdCreateGParametersIndex = 108;
		public const string SqlCreateGFieldMappingIndex = "CREATE UNIQUE INDEX [<#IDX_#>GFieldMapping] ON [GFieldMapping] ([TABLE_NAME], [COLUMN_NAME])";
		public const int IdCreateGFieldMappingIndex = 109;
		public const string SqlCreateModificationLogIndex = "CREATE UNIQUE INDEX [<#IDX_#>ModificationLog] ON [ModificationLog] ([ModificationNumber])";
		public const int IdCreateModificationLogIndex = 110;
		public const string SqlCreateModifiedTablesIndex = "CREATE UNIQUE INDEX [<#IDX_#>ModifiedTables] ON [ModifiedTables] ([ModifiedTableID])";
		public const int IdCreateModifiedTablesIndex = 111;
		/// <summary>
		/// Names separated by CRLF; splitting on "\r\n" gives six entries, the six columns of
		/// SqlCreateGeometryTable.
		/// </summary>
		public const string ExtentTableReservedFields = "<#GDO_ID#>\r\n<#GEOMETRY#>_XLO\r\n<#GEOMETRY#>_YLO\r\n<#GEOMETRY#>_XHI\r\n<#GEOMETRY#>_YHI\r\n<#GEOMETRY#>";
		public const int IdExtentTableReservedFields = 112;
		/// <summary>
		/// Seven CRLF-separated entries: the three columns of SqlCreateSpatialKeyTable, then four
		/// literal names.
		/// </summary>
		public const string SpatialKeyTableReservedFields = "<#GDO_ID#>\r\n<#GEOMETRY#>\r\n<#GEOMETRY#>_SK\r\nGEOMETRIE_SK\r\nGraphicText_sk\r\nSpatialAny_sk\r\nGeometry2_SK";
		public const int IdSpatialKeyTableReservedFields = 113;
		/// <summary>
		/// Must equal the highest Id constant above.
		/// </summary>
		public const int LastSqlId = 113;
		/// <summary>
		/// One name=alias pair per CRLF line; the left sides match token names used in the
		/// templates, such as &lt;#FeatureName#&gt;. FeatureDescription and FieldDescription both
		/// map to Description, so the map cannot be read in reverse.
		/// </summary>
		public const string FieldNameAliases = "FeatureName=Name\r\nFieldName=Field\r\nIsKeyField=Key\r\nFeatureDescription=Description\r\nFieldDescription=Description\r\nFieldFormat=Format\r\nFieldType=Type\r\nIsFieldDisplayable=Displayable\r\nFieldPrecision=Precision";
		/// <summary>
		/// Same name=alias form as FieldNameAliases, with a single pair.
		/// </summary>
		public const string TableNameAlias = "Table=FeatureName";
		public const string LabelFieldName = "GM_LABEL";
		public const string LabelAngleFieldName = "GM_LABEL_ANGLE";
	}
}
