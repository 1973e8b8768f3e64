/*
 * Defines a fixed catalog of SQL statement templates for a set of GDB_ catalog tables and for
 * per-layer feature and grid index tables. Each SQL_ string is paired with an ID_ constant, and
 * the IDs run without gaps from ID_BEGIN (0) to ID_END (133). A table indexed by ID therefore
 * needs 134 entries. No template is runnable as written: %s and %d are printf-style slots filled
 * in order of appearance, and each <#...#> token has to be replaced by a name, type or keyword
 * first. Several templates look up rows of GDB_ObjectClasses or GDB_FeatureDataset by name, so the
 * order in which statements run matters.
 */
namespace Internal
{
    /// <summary>
    /// Holds only constants and no instance state, so every value is reached through the type name
    /// and is fixed when callers compile.
    /// </summary>
    internal class PersonalGdbSql
    {
        public const int INDEX_DEPTH = 9;
        public const int GRID_SIZE = 100;
        public const int FETCH_BLOCK = 500;
        /// <summary>
        /// Lower bound of the ID range; the first template, SQL_CREATE_GDB_ANNOSYMBOLS, carries
        /// this same value.
        /// </summary>
        public const int ID_BEGIN = 0;
        /// <summary>
        /// IDs 0 to 30 create the 31 GDB_ catalog tables. Column types are written as tokens such
        /// as &lt;#COUNTER#&gt;, &lt;#INTEGER#&gt; and &lt;#BLOB#&gt;, so the concrete type names
        /// are chosen when those tokens are replaced, not here.
        /// </summary>
        public const string SQL_CREATE_GDB_ANNOSYMBOLS = "CREATE TABLE GDB_AnnoSymbols(ID <#COUNTER#> NOT NULL,SYMBOL <#BLOB#>)";
        public const int ID_CREATE_GDB_ANNOSYMBOLS = 0;
        public const string SQL_CREATE_GDB_ATTRRULES = "CREATE TABLE GDB_AttrRules(RuleID <#INTEGER#> NOT NULL,Subtype <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,DomainName <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_ATTRRULES = 1;
        public const string SQL_CREATE_GDB_CODEDDOMAINS = "CREATE TABLE GDB_CodedDomains(DomainID <#INTEGER#> NOT NULL,CodedValues <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_CODEDDOMAINS = 2;
        public const string SQL_CREATE_GDB_DATABASELOCKS = "CREATE TABLE GDB_DatabaseLocks(LockID <#COUNTER#> NOT NULL,LockType <#INTEGER#> NOT NULL,UserName <#TEXT#> NOT NULL,MachineName <#TEXT#> NOT NULL)";
        public const int ID_CREATE_GDB_DATABASELOCKS = 3;
        public const string SQL_CREATE_GDB_DEFAULTVALUES = "CREATE TABLE GDB_DefaultValues(ClassID <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,Subtype <#INTEGER#> NOT NULL,DefaultNumber <#DOUBLE#>,DefaultString <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_DEFAULTVALUES = 4;
        public const string SQL_CREATE_GDB_DOMAINS = "CREATE TABLE GDB_Domains(ID <#COUNTER#> NOT NULL,Owner <#VARCHAR#>(255),DomainName <#VARCHAR#>(255) NOT NULL,DomainType <#INTEGER#> NOT NULL,Description <#VARCHAR#>(255),FieldType <#INTEGER#> NOT NULL,MergePolicy <#INTEGER#> NOT NULL,SplitPolicy <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_DOMAINS = 5;
        public const string SQL_CREATE_GDB_EDGECONNRULES = "CREATE TABLE GDB_EdgeConnRules(RuleID <#INTEGER#> NOT NULL,FromClassID <#INTEGER#> NOT NULL,FromSubtype <#INTEGER#> NOT NULL,ToClassID <#INTEGER#> NOT NULL,ToSubtype <#INTEGER#> NOT NULL,Junctions <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_EDGECONNRULES = 6;
        public const string SQL_CREATE_GDB_EXTENSIONS = "CREATE TABLE GDB_Extensions(ID <#COUNTER#> NOT NULL,Name <#VARCHAR#>(255) NOT NULL,CLSID <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_EXTENSIONS = 7;
        public const string SQL_CREATE_GDB_FEATURECLASSES = "CREATE TABLE GDB_FeatureClasses(ObjectClassID <#INTEGER#> NOT NULL,FeatureType <#INTEGER#> NOT NULL,GeometryType <#INTEGER#> NOT NULL,ShapeField <#VARCHAR#>(255) NOT NULL,GeomNetworkID <#INTEGER#>,GraphID <#INTEGER#>)";
        public const int ID_CREATE_GDB_FEATURECLASSES = 8;
        public const string SQL_CREATE_GDB_FEATUREDATASET = "CREATE TABLE GDB_FeatureDataset(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,SRID <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_FEATUREDATASET = 9;
        public const string SQL_CREATE_GDB_FIELDINFO = "CREATE TABLE GDB_FieldInfo(ClassID <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,AliasName <#VARCHAR#>(255),ModelName <#VARCHAR#>(255),DefaultDomainName <#VARCHAR#>(255),DefaultValueString <#VARCHAR#>(255),DefaultValueNumber <#DOUBLE#>,IsRequired <#INTEGER#>,IsSubtypeFixed <#INTEGER#>,IsEditable <#INTEGER#>)";
        public const int ID_CREATE_GDB_FIELDINFO = 10;
        /// <summary>
        /// This column order fixes the meaning of SQL_INSERT_GEOMCOLUMNS and its ZM form, which
        /// give VALUES without a column list. The first 13 columns, TableName through HasM, take
        /// the plain insert, and ZLow, ZHigh, MLow and MHigh follow for the ZM insert; reordering
        /// columns here shifts every value there.
        /// </summary>
        public const string SQL_CREATE_GDB_GEOMCOLUMNS = "CREATE TABLE GDB_GeomColumns(TableName <#VARCHAR#>(255) NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,ShapeType <#INTEGER#> NOT NULL,ExtentLeft <#DOUBLE#>,ExtentBottom <#DOUBLE#>,ExtentRight <#DOUBLE#>,ExtentTop <#DOUBLE#>,IdxOriginX <#DOUBLE#>,IdxOriginY <#DOUBLE#>,IdxGridSize <#DOUBLE#>,SRID <#INTEGER#> NOT NULL,HasZ <#BIT#> NOT NULL,HasM <#BIT#> NOT NULL,ZLow <#DOUBLE#>,ZHigh <#DOUBLE#>,MLow <#DOUBLE#>,MHigh <#DOUBLE#>)";
        public const int ID_CREATE_GDB_GEOMCOLUMNS = 11;
        public const string SQL_CREATE_GDB_JNCONNRULES = "CREATE TABLE GDB_JnConnRules(RuleID <#INTEGER#> NOT NULL,EdgeClassID <#INTEGER#> NOT NULL,EdgeSubtype <#INTEGER#> NOT NULL,JunctionClassID <#INTEGER#> NOT NULL,JunctionSubtype <#INTEGER#> NOT NULL,EdgeMinCard <#INTEGER#> NOT NULL,EdgeMaxCard <#INTEGER#> NOT NULL,JunctionMinCard <#INTEGER#> NOT NULL,JunctionMaxCard <#INTEGER#> NOT NULL,IsDefault <#INTEGER#>)";
        public const int ID_CREATE_GDB_JNCONNRULES = 12;
        public const string SQL_CREATE_GDB_NETDATASETS = "CREATE TABLE GDB_NetDatasets(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#> NOT NULL,Properties <#BLOB#>)";
        public const int ID_CREATE_GDB_NETDATASETS = 13;
        public const string SQL_CREATE_GDB_OBJECTCLASSES = "CREATE TABLE GDB_ObjectClasses(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,AliasName <#VARCHAR#>(255),ModelName <#VARCHAR#>(255),CLSID <#VARCHAR#>(255) NOT NULL,EXTCLSID <#VARCHAR#>(255) NULL,EXTPROPS <#BLOB#>,DatasetID <#INTEGER#>,SubtypeField <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_OBJECTCLASSES = 14;
        public const string SQL_CREATE_GDB_RANGEDOMAINS = "CREATE TABLE GDB_RangeDomains(DomainID <#INTEGER#> NOT NULL,MinValue <#DOUBLE#> NOT NULL,MaxValue <#DOUBLE#> NOT NULL)";
        public const int ID_CREATE_GDB_RANGEDOMAINS = 15;
        public const string SQL_CREATE_GDB_RASTERCATALOGS = "CREATE TABLE GDB_RasterCatalogs(ObjectClassID <#INTEGER#> NOT NULL,RasterField <#VARCHAR#>(255),IsRasterDataset <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RASTERCATALOGS = 16;
        public const string SQL_CREATE_GDB_RELCLASSES = "CREATE TABLE GDB_RelClasses(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,OriginClassID <#INTEGER#> NOT NULL,DestClassID <#INTEGER#> NOT NULL,ForwardLabel <#VARCHAR#>(255),BackwardLabel <#VARCHAR#>(255),Cardinality <#INTEGER#> NOT NULL,Notification <#INTEGER#> NOT NULL,IsComposite <#INTEGER#> NOT NULL,IsAttributed <#INTEGER#> NOT NULL,OriginPrimaryKey <#VARCHAR#>(255) NOT NULL,DestPrimaryKey <#VARCHAR#>(255) NOT NULL,OriginForeignKey <#VARCHAR#>(255) NOT NULL,DestForeignKey <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#>)";
        public const int ID_CREATE_GDB_RELCLASSES = 17;
        public const string SQL_CREATE_GDB_RELRULES = "CREATE TABLE GDB_RelRules(RuleID <#INTEGER#> NOT NULL,OriginSubtype <#INTEGER#> NOT NULL,OriginMinCard <#INTEGER#> NOT NULL,OriginMaxCard <#INTEGER#> NOT NULL,DestSubtype <#INTEGER#> NOT NULL,DestMinCard <#INTEGER#> NOT NULL,DestMaxCard <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RELRULES = 18;
        public const string SQL_CREATE_GDB_RELEASEINFO = "CREATE TABLE GDB_ReleaseInfo(Major <#INTEGER#> NOT NULL,Minor <#INTEGER#> NOT NULL,Bugfix <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RELEASEINFO = 19;
        public const string SQL_CREATE_GDB_REPLICADATASETS = "CREATE TABLE GDB_ReplicaDatasets(ID <#COUNTER#> NOT NULL,ReplicaID <#INTEGER#> NOT NULL,DatasetType <#INTEGER#> NOT NULL,DatasetID <#INTEGER#> NOT NULL,ParentOwner <#VARCHAR#>(255) NOT NULL,ParentDB <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_REPLICADATASETS = 20;
        public const string SQL_CREATE_GDB_REPLICAS = "CREATE TABLE GDB_Replicas(ID <#COUNTER#> NOT NULL,Name <#VARCHAR#>(255) NOT NULL,Owner <#VARCHAR#>(255),Version <#VARCHAR#>(255)NOT NULL,ParentID <#INTEGER#> NOT NULL,RepDate <#SMALLDATETIME#> NOT NULL,DefQuery <#BLOB#> NOT NULL,RepGuid <#VARCHAR#>(255) NOT NULL,RepCInfo <#VARCHAR#>(255) NOT NULL,Role <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_REPLICAS = 21;
        public const string SQL_CREATE_GDB_SPATIALREFS = "CREATE TABLE GDB_SpatialRefs(SRID <#COUNTER#> NOT NULL,SRTEXT <#TEXT#> NOT NULL,FalseX <#DOUBLE#>,FalseY <#DOUBLE#>,XYUnits <#DOUBLE#>,FalseZ <#DOUBLE#>,ZUnits <#DOUBLE#>,FalseM <#DOUBLE#>,MUnits <#DOUBLE#>)";
        public const int ID_CREATE_GDB_SPATIALREFS = 22;
        public const string SQL_CREATE_GDB_STRINGDOMAINS = "CREATE TABLE GDB_StringDomains(DomainID <#INTEGER#> NOT NULL,Format <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_STRINGDOMAINS = 23;
        public const string SQL_CREATE_GDB_SUBTYPES = "CREATE TABLE GDB_Subtypes(ID <#COUNTER#> NOT NULL,ClassID <#INTEGER#> NOT NULL,SubtypeCode <#INTEGER#> NOT NULL,SubtypeName <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_SUBTYPES = 24;
        public const string SQL_CREATE_GDB_TOOLBOXES = "CREATE TABLE GDB_Toolboxes(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,Alias <#VARCHAR#>(255),HelpFile <#VARCHAR#>(255),HelpContext <#INTEGER#>)";
        public const int ID_CREATE_GDB_TOOLBOXES = 25;
        public const string SQL_CREATE_GDB_TOPOCLASSES = "CREATE TABLE GDB_TopoClasses(ClassID <#INTEGER#> NOT NULL,TopologyID <#INTEGER#> NOT NULL,Weight <#DOUBLE#> NOT NULL,XYRank <#INTEGER#> NOT NULL,ZRank <#INTEGER#> NOT NULL,EventsOnAnalyze <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_TOPOCLASSES = 26;
        public const string SQL_CREATE_GDB_TOPORULES = "CREATE TABLE GDB_TopoRules(RuleID <#INTEGER#> NOT NULL,OriginClassID <#INTEGER#> NOT NULL,OriginSubtype <#INTEGER#> NOT NULL,AllOriginSubtypes <#INTEGER#> NOT NULL,DestClassID <#INTEGER#> NOT NULL,DestSubtype <#INTEGER#> NOT NULL,AllDestSubtypes <#INTEGER#> NOT NULL,TopologyRuleType <#INTEGER#> NOT NULL,Name <#VARCHAR#>(255),RuleGUID <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_TOPORULES = 27;
        public const string SQL_CREATE_GDB_TOPOLOGIES = "CREATE TABLE GDB_Topologies(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#> NOT NULL,Properties <#BLOB#>)";
        public const int ID_CREATE_GDB_TOPOLOGIES = 28;
        public const string SQL_CREATE_GDB_USERMETADATA = "CREATE TABLE GDB_UserMetadata(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetType <#INTEGER#> NOT NULL,Xml <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_USERMETADATA = 29;
        public const string SQL_CREATE_GDB_VALIDRULES = "CREATE TABLE GDB_ValidRules(ID <#COUNTER#> NOT NULL,RuleType <#INTEGER#> NOT NULL,ClassID <#INTEGER#> NOT NULL,RuleCategory <#INTEGER#> NOT NULL,HelpString <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_VALIDRULES = 30;
        /// <summary>
        /// Per-layer feature table whose only slot is the table name. The point form holds only the
        /// object ID and shape blob, the line form adds Shape_Length, and the polygon form adds
        /// Shape_Area before Shape_Length. The FDO_OBJECTID unique constraint makes a second row
        /// with an existing object ID fail.
        /// </summary>
        public const string SQL_CREATE_TABLE_POINT = "CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_POINT = 31;
        public const string SQL_CREATE_TABLE_LINE = "CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,<#Shape_Length#> <#DOUBLE#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_LINE = 32;
        public const string SQL_CREATE_TABLE_POLYGON = "CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,<#Shape_Area#> <#DOUBLE#>,<#Shape_Length#> <#DOUBLE#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_POLYGON = 33;
        /// <summary>
        /// Grid index table with one row per indexed object and its integer grid bounds. The extent
        /// and join selects link it back to the feature table through IndexedObjectID = OBJECTID.
        /// </summary>
        public const string SQL_CREATE_TABLE_INDEX = "CREATE TABLE %s (<#IndexedObjectID#> <#INTEGER#> NOT NULL,<#MinGX#> <#INTEGER#> NOT NULL,<#MinGY#> <#INTEGER#> NOT NULL,<#MaxGX#> <#INTEGER#> NOT NULL,<#MaxGY#> <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_TABLE_INDEX = 34;
        /// <summary>
        /// &lt;#IF_EXISTS#&gt; sits where an IF EXISTS clause would go, so its replacement decides
        /// whether dropping an absent table fails.
        /// </summary>
        public const string SQL_DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";
        public const int ID_DROP_TABLE = 35;
        /// <summary>
        /// The slot sits between single quotes, so it takes the bare name text without quotes of
        /// its own.
        /// </summary>
        public const string SQL_SELECT_FEATUREDATASET = "SELECT * FROM GDB_FeatureDataset WHERE <#NAME#>='%s'";
        public const int ID_SELECT_FEATUREDATASET = 36;
        /// <summary>
        /// Comma join on ObjectClassID = ID: a name that has a GDB_ObjectClasses row but no
        /// GDB_FeatureClasses row returns nothing.
        /// </summary>
        public const string SQL_SELECT_FEATURECLASS = "SELECT * FROM GDB_FeatureClasses <#GFC#>, GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";
        public const int ID_SELECT_FEATURECLASS = 37;
        /// <summary>
        /// The LEFT JOIN keeps the geometry column row even when its SRID has no GDB_SpatialRefs
        /// match; the spatial reference columns then come back NULL.
        /// </summary>
        public const string SQL_SELECT_GEOMCOLUMNS = "SELECT * FROM GDB_GeomColumns <#GGC#> LEFT JOIN GDB_SpatialRefs <#GSR#> ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#> WHERE <#GGC#>.TableName='%s'";
        public const int ID_SELECT_GEOMCOLUMNS = 38;
        /// <summary>
        /// Same join without a filter, returning only the table name and shape type for every
        /// GDB_GeomColumns row.
        /// </summary>
        public const string SQL_SELECT_GEOMCOLUMNS_LIST = "SELECT <#GGC#>.TableName, <#GGC#>.ShapeType FROM GDB_GeomColumns <#GGC#> LEFT JOIN GDB_SpatialRefs <#GSR#> ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#> ";
        public const int ID_SELECT_GEOMCOLUMNS_LIST = 39;
        /// <summary>
        /// Returns field info for the named class only where IsRequired = 1 and IsEditable = 0, and
        /// leaves out the Shape_Area and Shape_Length fields. The second slot is a prefix followed
        /// by * inside a NOT LIKE pattern, so it drops names beginning with that text wherever the
        /// engine reads * as a wildcard.
        /// </summary>
        public const string SQL_SELECT_FIELDINFO = "SELECT * FROM GDB_ObjectClasses <#GOC#>, GDB_FieldInfo <#GFI#> WHERE <#NAME#>='%s' AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#> AND <#GFI#>.<#ISREQUIRED#>=1 AND <#GFI#>.<#ISEDITABLE#>=0 AND <#GFI#>.<#FIELDNAME#> NOT LIKE '%s*' AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Area#>' AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Length#>' AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#>";
        public const int ID_SELECT_FIELDINFO = 40;
        /// <summary>
        /// Both aggregate templates name their result &lt;#ID#&gt;, so the reader fetches that
        /// single column. On an empty table MAX yields NULL, while COUNT yields 0.
        /// </summary>
        public const string SQL_SELECT_MAX_OBJECTID = "SELECT <#MAX#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
        public const int ID_SELECT_MAX_OBJECTID = 41;
        public const string SQL_SELECT_MAX_SRID = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#ID#> FROM GDB_SPATIALREFS";
        public const int ID_SELECT_MAX_SRID = 42;
        public const string SQL_SELECT_COUNT = "SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
        public const int ID_SELECT_COUNT = 43;
        public const string SQL_SELECT_TABLE = "SELECT * FROM %s";
        public const int ID_SELECT_TABLE = 44;
        public const string SQL_SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s";
        public const int ID_SELECT_TABLE_WHERE = 45;
        /// <summary>
        /// Slots are table, column and integer value; for example, T, OID and 7 give SELECT * FROM
        /// T WHERE OID=7.
        /// </summary>
        public const string SQL_SELECT_TABLE_WHERE_ID = "SELECT * FROM %s WHERE %s=%d";
        public const int ID_SELECT_TABLE_WHERE_ID = 46;
        /// <summary>
        /// Grid-box overlap test: a row matches when its box reaches the query box on both axes.
        /// The four %d slots, in order, are the query's min X, max X, min Y and max Y. Example: a
        /// query over X 3..5 and Y 2..4, against a row with MinGX 4, MaxGX 6, MinGY 0, MaxGY 2,
        /// gives 6&gt;=3, 4&lt;=5, 2&gt;=2 and 0&lt;=4, so it matches. An object with several
        /// matching index rows comes back once per row.
        /// </summary>
        public const string SQL_SELECT_EXTENT = "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE <#MAXGX#>>=%d AND <#MINGX#><=%d AND <#MAXGY#>>=%d AND <#MINGY#><=%d AND (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) ORDER BY <#GEO#>.<#OBJECTID#>";
        public const int ID_SELECT_EXTENT = 47;
        /// <summary>
        /// Slots run feature table, index table, caller filter, the four grid bounds in the same
        /// order as SQL_SELECT_EXTENT, then the ORDER BY list. The filter is wrapped in parentheses
        /// so an OR inside it stays within the AND chain.
        /// </summary>
        public const string SQL_SELECT_EXTENT_WHERE_ORDER = "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (%s) AND <#MAXGX#>>=%d AND <#MINGX#><=%d AND <#MAXGY#>>=%d AND <#MINGY#><=%d AND (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) ORDER BY %s";
        public const int ID_SELECT_EXTENT_WHERE_ORDER = 48;
        /// <summary>
        /// There is no index join here, so every row comes back, ordered by object ID.
        /// </summary>
        public const string SQL_SELECT_ALL_ORDERED = "SELECT * FROM %s <#GEO#> ORDER BY <#GEO#>.<#OBJECTID#>";
        public const int ID_SELECT_ALL_ORDERED = 49;
        /// <summary>
        /// Inner join with the index table: a feature without an index row is left out, unlike in
        /// SQL_SELECT_ALL_ORDERED. The WHERE_ORDER form adds the caller's filter in parentheses
        /// before the ORDER BY slot.
        /// </summary>
        public const string SQL_SELECT_JOIN_ORDER = "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>)  ORDER BY %s";
        public const int ID_SELECT_JOIN_ORDER = 50;
        public const string SQL_SELECT_JOIN_WHERE_ORDER = "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) AND (%s)  ORDER BY %s";
        public const int ID_SELECT_JOIN_WHERE_ORDER = 51;
        /// <summary>
        /// Slots are table, key column and integer key; for example, T, OID and 5 give DELETE FROM
        /// T WHERE OID=5. SQL_DELETE_TABLE has no WHERE and empties the whole table.
        /// </summary>
        public const string SQL_DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
        public const int ID_DELETE_SHAPE = 52;
        public const string SQL_DELETE_TABLE = "DELETE FROM %s";
        public const int ID_DELETE_TABLE = 53;
        /// <summary>
        /// Slots are class name, then field name. This delete and the two after it find their rows
        /// through the class name in GDB_OBJECTCLASSES, so they must run before
        /// SQL_DELETE_OBJECTCLASS. Once that row is gone, the subquery finds nothing and the
        /// dependent rows stay.
        /// </summary>
        public const string SQL_DELETE_FIELDINFO_FIELD = "DELETE FROM GDB_FieldInfo WHERE CLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s') AND <#FIELDNAME#>='%s'";
        public const int ID_DELETE_FIELDINFO_FIELD = 54;
        public const string SQL_DELETE_FEATURECLASS = "DELETE FROM GDB_FeatureClasses WHERE OBJECTCLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s')";
        public const int ID_DELETE_FEATURECLASS = 55;
        public const string SQL_DELETE_FIELDINFO = "DELETE FROM GDB_FieldInfo WHERE CLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s')";
        public const int ID_DELETE_FIELDINFO = 56;
        public const string SQL_DELETE_GEOMCOLUMNS = "DELETE FROM GDB_GeomColumns WHERE TABLENAME='%s'";
        public const int ID_DELETE_GEOMCOLUMNS = 57;
        public const string SQL_DELETE_ITEMS = "DELETE FROM GDB_Items WHERE NAME='%s'";
        public const int ID_DELETE_ITEMS = 58;
        public const string SQL_DELETE_USERMETADATA = "DELETE FROM GDB_UserMetadata WHERE NAME='%s'";
        public const int ID_DELETE_USERMETADATA = 59;
        public const string SQL_DELETE_OBJECTCLASS = "DELETE FROM GDB_ObjectClasses WHERE NAME='%s'";
        public const int ID_DELETE_OBJECTCLASS = 60;
        /// <summary>
        /// ShapeType takes an integer slot, but the extent and grid values are %s, so the caller
        /// passes them as already formatted number text. The last slot is the quoted table name.
        /// </summary>
        public const string SQL_UPDATE_GEOMCOLUMNS = "UPDATE GDB_GeomColumns SET ShapeType=%d, ExtentLeft=%s,ExtentBottom=%s,ExtentRight=%s,ExtentTop=%s, IdxOriginX=%s,IdxOriginY=%s,IdxGridSize=%s WHERE <#TABLENAME#>='%s'";
        public const int ID_UPDATE_GEOMCOLUMNS = 61;
        /// <summary>
        /// Named-parameter fragment in which column and parameter share one token, shaped to fill
        /// the SET slot of SQL_UPDATE_TABLE.
        /// </summary>
        public const string SQL_UPDATE_GEOMETRY_PARAM = "<#GEOMETRY#>=:<#GEOMETRY#>";
        public const int ID_UPDATE_GEOMETRY_PARAM = 62;
        /// <summary>
        /// Slots are table, SET list, key column and key parameter name. For example, T, the
        /// geometry fragment, OID and OID give UPDATE T SET &lt;#GEOMETRY#&gt;=:&lt;#GEOMETRY#&gt;
        /// WHERE OID=:OID, with values bound to the parameters instead of written into the text.
        /// </summary>
        public const string SQL_UPDATE_TABLE = "UPDATE %s SET %s WHERE %s=:%s";
        public const int ID_UPDATE_TABLE = 63;
        /// <summary>
        /// SRID is left out of the column list because it is a &lt;#COUNTER#&gt; column in
        /// GDB_SpatialRefs. The spatial reference text is quoted, and the seven numeric slots take
        /// unquoted number text.
        /// </summary>
        public const string SQL_INSERT_SPATIALREF = "INSERT INTO GDB_SpatialRefs(<#SRTEXT#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>)VALUES('%s',%s,%s,%s,%s,%s,%s,%s)";
        public const int ID_INSERT_SPATIALREF = 64;
        /// <summary>
        /// ID is a counter column and is left out; only the name and integer SRID are supplied.
        /// </summary>
        public const string SQL_INSERT_FEATUREDATASET = "INSERT INTO GDB_FeatureDataset(Name,SRID)VALUES('%s',%d)";
        public const int ID_INSERT_FEATUREDATASET = 65;
        /// <summary>
        /// DatasetID is an unquoted %s, so whatever text fills it is written into the statement as
        /// literal SQL.
        /// </summary>
        public const string SQL_INSERT_OBJECTCLASS = "INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)VALUES('%s','%s',%s)";
        public const int ID_INSERT_OBJECTCLASS = 66;
        /// <summary>
        /// INSERT ... SELECT takes DatasetID from the feature dataset row with the given name. If
        /// no dataset has that name, nothing is inserted and no error follows; if two do, two rows
        /// are inserted. Slots are class name, CLSID and dataset name.
        /// </summary>
        public const string SQL_INSERT_OBJECTCLASS_DATASET = "INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)SELECT '%s','%s',<#ID#> FROM GDB_FeatureDataset WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_OBJECTCLASS_DATASET = 67;
        /// <summary>
        /// ObjectClassID is taken from GDB_ObjectClasses by name, so the object class row must be
        /// inserted first or nothing is added. Slots are feature type, geometry type, shape field
        /// name and class name.
        /// </summary>
        public const string SQL_INSERT_FEATURECLASS = "INSERT INTO GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)SELECT <#ID#>,%d,%d,'%s' FROM GDB_ObjectClasses WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_FEATURECLASS = 68;
        /// <summary>
        /// Slot layout is the quoted table and field names, %d shape type, seven %s extent and grid
        /// values, then %d for SRID, HasZ and HasM, giving 13 values.
        /// </summary>
        public const string SQL_INSERT_GEOMCOLUMNS = "INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,%s,%s,%s,%s,%s,%s,%s,%d,%d,%d)";
        public const int ID_INSERT_GEOMCOLUMNS = 69;
        /// <summary>
        /// Adds four %s values after the 13 of the plain form, for ZLow, ZHigh, MLow and MHigh,
        /// giving 17.
        /// </summary>
        public const string SQL_INSERT_GEOMCOLUMNS_ZM = "INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,%s,%s,%s,%s,%s,%s,%s,%d,%d,%d,%s,%s,%s,%s)";
        public const int ID_INSERT_GEOMCOLUMNS_ZM = 70;
        /// <summary>
        /// Sixteen columns take sixteen values by position. The first five and the eighth are
        /// quoted; the remaining %s slots are unquoted and take raw SQL text.
        /// </summary>
        public const string SQL_INSERT_ITEMS = "INSERT INTO GDB_Items(UUID,Type,Name,PhysicalName,Path,DatasetSubtype1,DatasetSubtype2,DatasetInfo1,DatasetInfo2,URL,Definition,Documentation,ItemInfo,Properties,Defaults,Shape) VALUES('%s','%s','%s','%s','%s',%d,%d,'%s',%s,%s,%s,%s,%s,%d,%s,%s)";
        public const int ID_INSERT_ITEMS = 71;
        /// <summary>
        /// Uses the same name lookup as SQL_INSERT_FEATURECLASS. The three %d are IsRequired,
        /// IsSubTypeFixed and IsEditable; SQL_SELECT_FIELDINFO only finds a field inserted with 1
        /// for required and 0 for editable.
        /// </summary>
        public const string SQL_INSERT_FIELDINFO = "INSERT INTO GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)SELECT <#ID#>,'%s','%s','%s',%d,%d,%d FROM GDB_ObjectClasses WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_FIELDINFO = 72;
        /// <summary>
        /// Each FIELDS string pairs with the PARAMS string after it, naming the same columns in the
        /// same order with a colon added to each parameter. Point has two, line three, polygon four
        /// and index five; both halves must change together.
        /// </summary>
        public const string SQL_INSERT_POINT_FIELDS = "<#OBJECTID#>,<#GEOMETRY#>";
        public const int ID_INSERT_POINT_FIELDS = 73;
        public const string SQL_INSERT_POINT_PARAMS = ":<#OBJECTID#>,:<#GEOMETRY#>";
        public const int ID_INSERT_POINT_PARAMS = 74;
        public const string SQL_INSERT_LINE_FIELDS = "<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_LENGTH#>";
        public const int ID_INSERT_LINE_FIELDS = 75;
        public const string SQL_INSERT_LINE_PARAMS = ":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_LENGTH#>";
        public const int ID_INSERT_LINE_PARAMS = 76;
        public const string SQL_INSERT_POLYGON_FIELDS = "<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_AREA#>,<#SHAPE_LENGTH#>";
        public const int ID_INSERT_POLYGON_FIELDS = 77;
        public const string SQL_INSERT_POLYGON_PARAMS = ":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_AREA#>,:<#SHAPE_LENGTH#>";
        public const int ID_INSERT_POLYGON_PARAMS = 78;
        public const string SQL_INSERT_INDEX_FIELDS = "<#INDEXEDOBJECTID#>,<#MINGX#>,<#MINGY#>,<#MAXGX#>,<#MAXGY#>";
        public const int ID_INSERT_INDEX_FIELDS = 79;
        public const string SQL_INSERT_INDEX_PARAMS = ":<#INDEXEDOBJECTID#>,:<#MINGX#>,:<#MINGY#>,:<#MAXGX#>,:<#MAXGY#>";
        public const int ID_INSERT_INDEX_PARAMS = 80;
        /// <summary>
        /// Fixed literal values with no slots.
        /// </summary>
        public const string SQL_INSERT_RELEASEINFO = "INSERT INTO GDB_ReleaseInfo ( Major,Minor,Bugfix ) VALUES ( 2,0,1 )";
        public const int ID_INSERT_RELEASEINFO = 81;
        /// <summary>
        /// Slots are table, column list and parameter list. For example, T with the line pair gives
        /// INSERT INTO T ( &lt;#OBJECTID#&gt;,&lt;#GEOMETRY#&gt;,&lt;#SHAPE_LENGTH#&gt; ) VALUES (
        /// :&lt;#OBJECTID#&gt;,:&lt;#GEOMETRY#&gt;,:&lt;#SHAPE_LENGTH#&gt; ).
        /// </summary>
        public const string SQL_INSERT = "INSERT INTO %s ( %s ) VALUES ( %s )";
        public const int ID_INSERT = 82;
        /// <summary>
        /// The quote tokens wrap only the column name, not the table name.
        /// </summary>
        public const string SQL_ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
        public const int ID_ALTER_DROP_COLUMN = 83;
        /// <summary>
        /// Slots are table, column name and length. The other ALTER_ADD templates differ only in
        /// their type token and take two slots.
        /// </summary>
        public const string SQL_ALTER_ADD_STRING = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
        public const int ID_ALTER_ADD_STRING = 84;
        public const string SQL_ALTER_ADD_MEMO = "ALTER TABLE %s ADD %s <#CLOB#>";
        public const int ID_ALTER_ADD_MEMO = 85;
        /// <summary>
        /// The &lt;#ALTER#&gt; and &lt;#VARCHAR_LEN#&gt; tokens surround the column name; slots are
        /// table, column and new length.
        /// </summary>
        public const string SQL_ALTER_STRING_LENGTH = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int ID_ALTER_STRING_LENGTH = 86;
        public const string SQL_ALTER_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int ID_ALTER_ADD_DATE = 87;
        public const string SQL_ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int ID_ALTER_ADD_BOOLEAN = 88;
        public const string SQL_ALTER_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int ID_ALTER_ADD_INTEGER = 89;
        public const string SQL_ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int ID_ALTER_ADD_FLOAT = 90;
        /// <summary>
        /// The whole template is one token with no SQL of its own, as are SQL_MAX_NAMELENGTH and
        /// SQL_MAX_TEXTLENGTH.
        /// </summary>
        public const string SQL_POSTRESTRUCTURE = "<#POSTRESTRUCTURE#>";
        public const int ID_POSTRESTRUCTURE = 91;
        /// <summary>
        /// For example, Col and 7 give Col=7.
        /// </summary>
        public const string SQL_FILTER_ID = "%s=%d";
        public const int ID_FILTER_ID = 92;
        /// <summary>
        /// The column fills the first and third slots, and both ends are inclusive. For example,
        /// Col, 10, Col, 20 give (Col&gt;=10) and (Col&lt;=20), which matches 10 and 20 themselves;
        /// a low end above the high end matches nothing.
        /// </summary>
        public const string SQL_FILTER_RANGE = "(%s>=%d) and (%s<=%d)";
        public const int ID_FILTER_RANGE = 93;
        public const string SQL_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
        public const int ID_MAX_NAMELENGTH = 94;
        public const string SQL_MAX_TEXTLENGTH = "<#MAX_TEXTLENGTH#>";
        public const int ID_MAX_TEXTLENGTH = 95;
        /// <summary>
        /// A plain table name with no token. Each template after it, up to the index statements, is
        /// a single token naming a column, alias or table.
        /// </summary>
        public const string SQL_GDB_FEATURECLASSES = "GDB_FeatureClasses";
        public const int ID_GDB_FEATURECLASSES = 96;
        public const string SQL_MINGX = "<#MINGX#>";
        public const int ID_MINGX = 97;
        public const string SQL_MAXGX = "<#MAXGX#>";
        public const int ID_MAXGX = 98;
        public const string SQL_MINGY = "<#MINGY#>";
        public const int ID_MINGY = 99;
        public const string SQL_MAXGY = "<#MAXGY#>";
        public const int ID_MAXGY = 100;
        public const string SQL_EXTENTLEFT = "<#EXTENTLEFT#>";
        public const int ID_EXTENTLEFT = 101;
        public const string SQL_EXTENTRIGHT = "<#EXTENTRIGHT#>";
        public const int ID_EXTENTRIGHT = 102;
        public const string SQL_EXTENTBOTTOM = "<#EXTENTBOTTOM#>";
        public const int ID_EXTENTBOTTOM = 103;
        public const string SQL_EXTENTTOP = "<#EXTENTTOP#>";
        public const int ID_EXTENTTOP = 104;
        public const string SQL_IDXORIGINX = "<#IDXORIGINX#>";
        public const int ID_IDXORIGINX = 105;
        public const string SQL_IDXORIGINY = "<#IDXORIGINY#>";
        public const int ID_IDXORIGINY = 106;
        public const string SQL_IDXGRIDSIZE = "<#IDXGRIDSIZE#>";
        public const int ID_IDXGRIDSIZE = 107;
        public const string SQL_SHAPETYPE = "<#SHAPETYPE#>";
        public const int ID_SHAPETYPE = 108;
        public const string SQL_SHAPEFIELD = "<#SHAPEFIELD#>";
        public const int ID_SHAPEFIELD = 109;
        public const string SQL_FIELDNAME = "<#FIELDNAME#>";
        public const int ID_FIELDNAME = 110;
        public const string SQL_OBJECTID = "<#OBJECTID#>";
        public const int ID_OBJECTID = 111;
        public const string SQL_INDEXEDOBJECTID = "<#INDEXEDOBJECTID#>";
        public const int ID_INDEXEDOBJECTID = 112;
        public const string SQL_GEOMETRY = "<#GEOMETRY#>";
        public const int ID_GEOMETRY = 113;
        public const string SQL_INDEX = "<#Index#>";
        public const int ID_INDEX = 114;
        public const string SQL_ID = "<#ID#>";
        public const int ID_ID = 115;
        public const string SQL_SHAPE = "<#Shape#>";
        public const int ID_SHAPE = 116;
        public const string SQL_SHAPE_LENGTH = "<#Shape_Length#>";
        public const int ID_SHAPE_LENGTH = 117;
        public const string SQL_SHAPE_AREA = "<#Shape_Area#>";
        public const int ID_SHAPE_AREA = 118;
        public const string SQL_GEO = "<#GEO#>";
        public const int ID_GEO = 119;
        public const string SQL_SRID = "<#SRID#>";
        public const int ID_SRID = 120;
        public const string SQL_GGC_SRID = "<#GGC#>.<#SRID#>";
        public const int ID_GGC_SRID = 121;
        public const string SQL_SRTEXT = "<#SRTEXT#>";
        public const int ID_SRTEXT = 122;
        public const string SQL_FALSEX = "<#FALSEX#>";
        public const int ID_FALSEX = 123;
        public const string SQL_FALSEY = "<#FALSEY#>";
        public const int ID_FALSEY = 124;
        public const string SQL_FALSEZ = "<#FALSEZ#>";
        public const int ID_FALSEZ = 125;
        public const string SQL_FALSEM = "<#FALSEM#>";
        public const int ID_FALSEM = 126;
        public const string SQL_XYUNITS = "<#XYUNITS#>";
        public const int ID_XYUNITS = 127;
        public const string SQL_ZUNITS = "<#ZUNITS#>";
        public const int ID_ZUNITS = 128;
        public const string SQL_MUNITS = "<#MUNITS#>";
        public const int ID_MUNITS = 129;
        /// <summary>
        /// Slots are index name, table and column list. The IGNORE NULL forms append WITH IGNORE
        /// NULL to the same statement.
        /// </summary>
        public const string SQL_CREATE_INDEX = "CREATE INDEX %s ON %s (%s)";
        public const int ID_CREATE_INDEX = 130;
        public const string SQL_CREATE_UNIQUE_INDEX = "CREATE UNIQUE INDEX %s ON %s (%s)";
        public const int ID_CREATE_UNIQUE_INDEX = 131;
        public const string SQL_CREATE_INDEX_IGNORE_NULL = "CREATE INDEX %s ON %s (%s) WITH IGNORE NULL";
        public const int ID_CREATE_INDEX_IGNORE_NULL = 132;
        public const string SQL_CREATE_UNIQUE_INDEX_IGNORE_NULL = "CREATE UNIQUE INDEX %s ON %s (%s) WITH IGNORE NULL";
        public const int ID_CREATE_UNIQUE_INDEX_IGNORE_NULL = 133;
        /// <summary>
        /// Equal to the last ID, not one past it, so a loop over every template runs while id &lt;=
        /// ID_END.
        /// </summary>
        public const int ID_END = 133;
    }
}
