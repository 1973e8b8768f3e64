/*
 * Holds the SQL used for a geodatabase schema: DDL for the GDB_ system tables, DDL for
 * per-feature-class geometry and grid-index tables, and the selects, inserts, updates, deletes,
 * ALTER and CREATE INDEX statements run against them. Each statement is a const string paired with
 * a const int ID, and the IDs run from 0 to 133 with no gaps. The strings are templates, not
 * finished SQL. Printf-style %s and %d slots take table names, values and conditions in
 * left-to-right order, and tokens between <# and #> stand for type names, keywords and column
 * names. This class fills in neither kind, and String.Format would leave both untouched. Several
 * entries are not whole statements but lists, conditions or single tokens that fit the slots of
 * other templates.
 */
namespace LorlaRel.RENNORIX
{
	using System;
  using System.IO;
	using System.Data.Common;

  /// <summary>
  /// [Internal LorlaRel library code] Commons SQL for PGDB.
  /// </summary>
  internal class T_SQLPGDB
  {
    /// <summary>
    /// Retry settings kept alongside the SQL: a count of 9 and an interval of 100 whose unit is not
    /// stated. No member of this class reads either value, so changing them affects only the code
    /// that consumes them.
    /// </summary>
    public const Int32 PGDB_RETRY_COUNT = 9;
    public const Int32 PGDB_RETRY_INTERVAL = 100;
    /// <summary>
    /// A cap of 500 on shapes fetched, declared as a plain constant. No template here contains a
    /// row limit, so the cap has effect only where other code applies it.
    /// </summary>
    public const Int32 PGDB_GETSHAPE_FETCHED_LIMIT = 500;

    #region ----- Code ------


    #region Common id/sql (indexed by id)

        /// <summary>
        /// Lower bound of the statement IDs. Each ID_ constant below is one more than the one
        /// before it, from 0 up to 133, so the range ID_BEGIN through ID_END inclusive covers 134
        /// statements. A statement added after the last one needs ID 134 and ID_END pointed at it.
        /// Inserting one in the middle means renumbering everything after it.
        /// </summary>
        public const int ID_BEGIN = 0;

        /// <summary>
        /// The 31 system-table templates (IDs 0 to 30) give column types only as tokens such as
        /// &lt;#COUNTER#&gt;, &lt;#BLOB#&gt; and &lt;#VARCHAR#&gt;. None declares a primary key,
        /// unique constraint or foreign key, so links between the tables exist only in shared
        /// column values and in the joins and subqueries of the later templates. The // notes
        /// inside these concatenations are C# comments, not part of the strings, so the database
        /// never receives them.
        /// </summary>
        public const string CREATE_GDB_ANNOSYMBOLS_TABLE
            = "CREATE TABLE GDB_AnnoSymbols(" +
              "ID <#COUNTER#> NOT NULL," +
              "SYMBOL <#BLOB#>)";
        public const int ID_CREATE_GDB_ANNOSYMBOLS_TABLE
                       = 0;

        /// <summary>
        /// Refers to a domain by DomainName, while the coded, range and string domain tables refer
        /// to it by DomainID. GDB_Domains carries both keys, as DomainName and its ID counter.
        /// </summary>
        public const string CREATE_GDB_ATTRRULES_TABLE
            = "CREATE TABLE GDB_AttrRules(" +
              "RuleID <#INTEGER#> NOT NULL," +
              "Subtype <#INTEGER#> NOT NULL," +
              "FieldName <#VARCHAR#>(255) NOT NULL," +
              "DomainName <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_ATTRRULES_TABLE
                       = 1;

        /// <summary>
        /// Keeps all coded values of a domain in one NOT NULL BLOB per DomainID, so single codes
        /// cannot be selected or filtered as separate rows.
        /// </summary>
        public const string CREATE_GDB_CODEDDOMAINS_TABLE
            = "CREATE TABLE GDB_CodedDomains(" +
              "DomainID <#INTEGER#> NOT NULL," +
              "CodedValues <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_CODEDDOMAINS_TABLE
                       = 2;

        /// <summary>
        /// The lock holder's user and machine names use the &lt;#TEXT#&gt; token rather than
        /// VARCHAR(255). LockType is a bare integer code that nothing in this class interprets.
        /// </summary>
        public const string CREATE_GDB_DATABASELOCKS_TABLE
            = "CREATE TABLE GDB_DatabaseLocks(" +
              "LockID <#COUNTER#> NOT NULL," +
              "LockType <#INTEGER#> NOT NULL," +
              "UserName <#TEXT#> NOT NULL," +
              "MachineName <#TEXT#> NOT NULL)";
        public const int ID_CREATE_GDB_DATABASELOCKS_TABLE
                       = 3;

        /// <summary>
        /// ClassID, FieldName and Subtype are NOT NULL. DefaultNumber and DefaultString are both
        /// nullable, so a row may hold a numeric default, a text default or neither.
        /// </summary>
        public const string CREATE_GDB_DEFAULTVALUES_TABLE
            = "CREATE TABLE GDB_DefaultValues(" +
              "ClassID <#INTEGER#> NOT NULL," +
              "FieldName <#VARCHAR#>(255) NOT NULL," +
              "Subtype <#INTEGER#> NOT NULL," +
              "DefaultNumber <#DOUBLE#>," +
              "DefaultString <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_DEFAULTVALUES_TABLE
                       = 4;

        /// <summary>
        /// Only Owner and Description may be NULL. DomainType, FieldType, MergePolicy and
        /// SplitPolicy are integer codes whose meanings are not defined anywhere in this class.
        /// </summary>
        public const string CREATE_GDB_DOMAINS_TABLE
            = "CREATE TABLE GDB_Domains(" +
              "ID <#COUNTER#> NOT NULL," +
              "Owner <#VARCHAR#>(255)," +
              "DomainName <#VARCHAR#>(255) NOT NULL," +
              "DomainType <#INTEGER#> NOT NULL," +
              "Description <#VARCHAR#>(255)," +
              "FieldType <#INTEGER#> NOT NULL," +
              "MergePolicy <#INTEGER#> NOT NULL," +
              "SplitPolicy <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_DOMAINS_TABLE
                       = 5;

        /// <summary>
        /// Junctions is a NOT NULL BLOB, so each edge rule row must carry its junction data as a
        /// binary value, which may be zero bytes long but not NULL.
        /// </summary>
        public const string CREATE_GDB_EDGECONNRULES_TABLE
            = "CREATE TABLE GDB_EdgeConnRules(" +
              "RuleID <#INTEGER#> NOT NULL," +
              "FromClassID <#INTEGER#> NOT NULL," +
              // Zero based in all tables: Family.Subtypes value - 1.
              // Real Subtype is one based!
              "FromSubtype <#INTEGER#> NOT NULL," +
              "ToClassID <#INTEGER#> NOT NULL," +
              // Zero based in all tables: Family.Subtypes value - 1.
              // Real Subtype is one based!
              "ToSubtype <#INTEGER#> NOT NULL," +
              "Junctions <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_EDGECONNRULES_TABLE
                       = 6;

        public const string CREATE_GDB_EXTENSIONS_TABLE
            = "CREATE TABLE GDB_Extensions(" +
              "ID <#COUNTER#> NOT NULL," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              "CLSID <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_EXTENSIONS_TABLE
                       = 7;

        /// <summary>
        /// INSERT_GDB_FEATURECLASSES_TABLE fills only the four NOT NULL columns and takes
        /// ObjectClassID from GDB_ObjectClasses by name. GeomNetworkID and GraphID therefore start
        /// out NULL for every feature class it creates.
        /// </summary>
        public const string CREATE_GDB_FEATURECLASSES_TABLE
            = "CREATE TABLE GDB_FeatureClasses(" +
              // ID from GDB_ObjectClasses table.
              "ObjectClassID <#INTEGER#> NOT NULL," +
              // Indicates type of feature: SIMPLE(0), ANNOTATION(1),
              // DIMENSION(2), COVERAGE_ANNO(3), COMPLEX_EDGE(4).
              "FeatureType <#INTEGER#> NOT NULL," +
              // Indicates geometry type: POINT(1), MULTIPOINT(2),
              // POLYLINE(3), POLYGON(4), MULTIPATCH(5).
              "GeometryType <#INTEGER#> NOT NULL," +
              // Name of geometry field.
              "ShapeField <#VARCHAR#>(255) NOT NULL," +
              // An ID from the GDB_GeomNetworks table indicating
              // the network associated with this feature class;
              // NULL value indicates that this feature class is
              // not associated with a network.
              "GeomNetworkID <#INTEGER#>," +
              // An ID from the GDB_Topologies table identifying the
              // topology to which this feature class belongs;
              // NULL value indicates that the topology does not exist.
              "GraphID <#INTEGER#>)";
        public const int ID_CREATE_GDB_FEATURECLASSES_TABLE
                       = 8;

        /// <summary>
        /// INSERT_GDB_FEATUREDATASET_TABLE writes only Name and SRID, so DatabaseName and Owner
        /// stay NULL. Name has no unique constraint, and INSERT_GDB_OBJECTCLASSES_EX_TABLE selects
        /// datasets by name. Two datasets sharing a name would make that insert add two
        /// object-class rows.
        /// </summary>
        public const string CREATE_GDB_FEATUREDATASET_TABLE
            = "CREATE TABLE GDB_FeatureDataset(" +
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              "SRID <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_FEATUREDATASET_TABLE
                       = 9;

        /// <summary>
        /// The three flag columns are nullable INTEGERs. SELECT_GDB_FIELD_INFO_TABLE tests
        /// IsRequired=1 and IsEditable=0, and a NULL fails either comparison, so such a field is
        /// not returned. INSERT_GDB_FIELDINFO sets the flags but leaves the default-domain and
        /// default-value columns NULL.
        /// </summary>
        public const string CREATE_GDB_FIELDINFO_TABLE
            = "CREATE TABLE GDB_FieldInfo(" +
              "ClassID <#INTEGER#> NOT NULL," +
              "FieldName <#VARCHAR#>(255) NOT NULL," +
              "AliasName <#VARCHAR#>(255)," +
              "ModelName <#VARCHAR#>(255)," +
              "DefaultDomainName <#VARCHAR#>(255)," +
              "DefaultValueString <#VARCHAR#>(255)," +
              "DefaultValueNumber <#DOUBLE#>," +
              "IsRequired <#INTEGER#>," +
              "IsSubtypeFixed <#INTEGER#>," +
              "IsEditable <#INTEGER#>)";
        public const int ID_CREATE_GDB_FIELDINFO_TABLE
                       = 10;

        /// <summary>
        /// Column order matters here. INSERT_GDB_GEOMCOLUMNS_TABLE has no column list and fills
        /// these 17 columns by position: three identity values, seven extent and grid doubles, SRID
        /// with HasZ and HasM, then the four Z and M bounds. Reordering or adding a column here
        /// shifts every value that insert writes.
        /// </summary>
        public const string CREATE_GDB_GEOMCOLUMNS_TABLE
            = "CREATE TABLE GDB_GeomColumns(" +
              "TableName <#VARCHAR#>(255) NOT NULL," +
              "FieldName <#VARCHAR#>(255) NOT NULL," +
              "ShapeType <#INTEGER#> NOT NULL," +
              // Spatial index grid extents (x,y).
              "ExtentLeft <#DOUBLE#>," +
              "ExtentBottom <#DOUBLE#>," +
              "ExtentRight <#DOUBLE#>," +
              "ExtentTop <#DOUBLE#>," +
              // The origin of the multilevel grid index.
              "IdxOriginX <#DOUBLE#>," +
              "IdxOriginY <#DOUBLE#>," +
              // Recommended grid index size that approximates
              // the average diagonal size of features in the layer.
              "IdxGridSize <#DOUBLE#>," +
              "SRID <#INTEGER#> NOT NULL," +
              // Indicates whether features have Z coordinates.
              // (Yes=1 and No=0).
              "HasZ <#BIT#> NOT NULL," +
              // Indicates whether features have M coordinates;
              // (Yes=1 and No=0).
              "HasM <#BIT#> NOT NULL," +
              // Minimum Z coordinate value among features in the layer.
              "ZLow <#DOUBLE#>," +
              // Maximum Z coordinate value among features in the layer.
              "ZHigh <#DOUBLE#>," +
              // Minimum measure <#M#> value among features in the layer.
              "MLow <#DOUBLE#>," +
              // Maximum measure <#M#> value among features in the layer.
              "MHigh <#DOUBLE#>)";
        public const int ID_CREATE_GDB_GEOMCOLUMNS_TABLE
                       = 11;

        /// <summary>
        /// Holds four NOT NULL cardinality bounds, two for each end of the edge-junction pair.
        /// IsDefault is the only nullable column.
        /// </summary>
        public const string CREATE_GDB_JNCONNRULES_TABLE
            = "CREATE TABLE GDB_JnConnRules(" +
              "RuleID <#INTEGER#> NOT NULL," +
              "EdgeClassID <#INTEGER#> NOT NULL," +
              "EdgeSubtype <#INTEGER#> NOT NULL," +
              "JunctionClassID <#INTEGER#> NOT NULL," +
              "JunctionSubtype <#INTEGER#> NOT NULL," +
              "EdgeMinCard <#INTEGER#> NOT NULL," +
              "EdgeMaxCard <#INTEGER#> NOT NULL," +
              "JunctionMinCard <#INTEGER#> NOT NULL," +
              "JunctionMaxCard <#INTEGER#> NOT NULL," +
              "IsDefault <#INTEGER#>)";
        public const int ID_CREATE_GDB_JNCONNRULES_TABLE
                       = 12;

        public const string CREATE_GDB_NETDATASETS_TABLE
            = "CREATE TABLE GDB_NetDatasets(" +
              // A unique identifier for each network dataset.
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              // The identifier used to associate the network dataset
              // with a feature dataset containing one or more
              // feature classes participating in the network.
              "DatasetID <#INTEGER#> NOT NULL," +
              // The set of properties that defines the behavior of the
              // network.
              "Properties <#BLOB#>)";
        public const int ID_CREATE_GDB_NETDATASETS_TABLE
                       = 13;

        /// <summary>
        /// Many later templates find a class by Name, through subqueries and INSERT ... SELECT
        /// forms. Name carries no unique constraint, so every class sharing a name is matched. Both
        /// object-class insert templates set only Name, CLSID and DatasetID; the other descriptive
        /// columns start NULL and ID comes from the counter.
        /// </summary>
        public const string CREATE_GDB_OBJECTCLASSES_TABLE
            = "CREATE TABLE GDB_ObjectClasses(" +
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              "AliasName <#VARCHAR#>(255)," +
              "ModelName <#VARCHAR#>(255)," +
              "CLSID <#VARCHAR#>(255) NOT NULL," +
              "EXTCLSID <#VARCHAR#>(255) NULL," +
              "EXTPROPS <#BLOB#>," +
              "DatasetID <#INTEGER#>," +
              "SubtypeField <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_OBJECTCLASSES_TABLE
                       = 14;

        /// <summary>
        /// Both bounds are NOT NULL DOUBLE columns, one pair per DomainID. The DDL contains no
        /// check relating MinValue to MaxValue.
        /// </summary>
        public const string CREATE_GDB_RANGEDOMAINS_TABLE
            = "CREATE TABLE GDB_RangeDomains(" +
              "DomainID <#INTEGER#> NOT NULL," +
              "MinValue <#DOUBLE#> NOT NULL," +
              "MaxValue <#DOUBLE#> NOT NULL)";
        public const int ID_CREATE_GDB_RANGEDOMAINS_TABLE
                       = 15;

        /// <summary>
        /// IsRasterDataset is a NOT NULL integer flag, while RasterField may be NULL.
        /// </summary>
        public const string CREATE_GDB_RASTERCATALOGS_TABLE
            = "CREATE TABLE GDB_RasterCatalogs(" +
              "ObjectClassID <#INTEGER#> NOT NULL," +
              "RasterField <#VARCHAR#>(255)," +
              "IsRasterDataset <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RASTERCATALOGS_TABLE
                       = 16;

        /// <summary>
        /// All four key-field name columns are NOT NULL, so every row needs text in them whatever
        /// its cardinality or attributed flag. DatasetID is nullable here, unlike the DatasetID
        /// columns of GDB_NetDatasets and GDB_Topologies.
        /// </summary>
        public const string CREATE_GDB_RELCLASSES_TABLE
            = "CREATE TABLE GDB_RelClasses(" +
              // The identifier of the relationship.
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              // The identifier of the origin object class.
              "OriginClassID <#INTEGER#> NOT NULL," +
              // The identifier of the destination object class.
              "DestClassID <#INTEGER#> NOT NULL," +
              "ForwardLabel <#VARCHAR#>(255)," +
              "BackwardLabel <#VARCHAR#>(255)," +
              // The cardinality of the relationship: 1:1<#1#>,
              // 1:M<#2#>, M:N<#3#>.
              "Cardinality <#INTEGER#> NOT NULL," +
              // Indicates whether the relationship notifies connected
              // parties of changes in members: none<#0#>,
              // forward feature<#1#>, backward feature<#2#>,
              // both directions<#3#>.
              "Notification <#INTEGER#> NOT NULL," +
              // Indicates whether the relationship is a composite
              // relation: no<#0#>, yes<#1#>.
              "IsComposite <#INTEGER#> NOT NULL," +
              // Indicates whether the relationship is attributed
              // (opposite of simple): no<#0#>, yes<#1#>.
              "IsAttributed <#INTEGER#> NOT NULL," +
              // The name of the primary key field on the origin table
              // for simple relationships.
              "OriginPrimaryKey <#VARCHAR#>(255) NOT NULL," +
              "DestPrimaryKey <#VARCHAR#>(255) NOT NULL," +
              // The name of the foreign key field on the origin table
              // for simple relationships.
              "OriginForeignKey <#VARCHAR#>(255) NOT NULL," +
              "DestForeignKey <#VARCHAR#>(255) NOT NULL," +
              "DatasetID <#INTEGER#>)";
        public const int ID_CREATE_GDB_RELCLASSES_TABLE
                       = 17;

        /// <summary>
        /// RuleID is the only id column. The origin and destination subtypes and their cardinality
        /// bounds are all NOT NULL integers.
        /// </summary>
        public const string CREATE_GDB_RELRULES_TABLE
            = "CREATE TABLE GDB_RelRules(" +
              "RuleID <#INTEGER#> NOT NULL," +
              "OriginSubtype <#INTEGER#> NOT NULL," +
              "OriginMinCard <#INTEGER#> NOT NULL," +
              "OriginMaxCard <#INTEGER#> NOT NULL," +
              "DestSubtype <#INTEGER#> NOT NULL," +
              "DestMinCard <#INTEGER#> NOT NULL," +
              "DestMaxCard <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RELRULES_TABLE
                       = 18;

        /// <summary>
        /// INSERT_RELEASEINFO fills all three columns with fixed numbers, so each run of it adds
        /// the same row. Nothing in this DDL prevents a second row.
        /// </summary>
        public const string CREATE_GDB_RELEASEINFO_TABLE
            = "CREATE TABLE GDB_ReleaseInfo(" +
              "Major <#INTEGER#> NOT NULL," +
              "Minor <#INTEGER#> NOT NULL," +
              "Bugfix <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_RELEASEINFO_TABLE
                       = 19;

        public const string CREATE_GDB_REPLICADATASET_TABLE
            = "CREATE TABLE GDB_ReplicaDatasets(" +
              // A unique ID value for each row <#primary key#>.
              "ID <#COUNTER#> NOT NULL," +
              // ID from the GDB_Replicas table that
              // identifies the replica.
              "ReplicaID <#INTEGER#> NOT NULL," +
              // Identifies the type of dataset replicated <#GDB_ItemTypes
              // UUID = {07A75211-45C7-4D03-91DB-230D9AB80A93} and
              // ITEMTYPE_ENUM IT_GEODATASET = 42,
              // STFeatureDataset = 4, STTable = 2, STNETWORK = 5,
              // <SGEN = 0, SNONE = 8, STTOPOLOGY = 7, STTRANS = 3,
              // STRASTERDATASET = 9, STRASTERCATALOG = 10>
              // STGEOMETRICNETWORK = 11>.
              "DatasetType <#INTEGER#> NOT NULL," +
              // The ID for the replicated dataset
              "DatasetID <#INTEGER#> NOT NULL," +
              "ParentOwner <#VARCHAR#>(255) NOT NULL," +
              "ParentDB <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_REPLICADATASET_TABLE
                       = 20;

        /// <summary>
        /// RepDate uses the &lt;#SMALLDATETIME#&gt; token, the only date-typed column among these
        /// system tables.
        /// </summary>
        public const string CREATE_GDB_REPLICAS_TABLE
            = "CREATE TABLE GDB_Replicas(" +
              "ID <#COUNTER#> NOT NULL," +
              // A name specified by the user <#can be the same
              // as owner name, but not necessarily>.
              "Name <#VARCHAR#>(255) NOT NULL," +
              "Owner <#VARCHAR#>(255)," +
              // A normalized version of username that replication was
              // created by.
              "Version <#VARCHAR#>(255)NOT NULL," +
              // ID of the Geo-Database where the replica is created
              "ParentID <#INTEGER#> NOT NULL," +
              // The creation date of the replica <#recorded by Esri
              // Geo-Database>.
              "RepDate <#SMALLDATETIME#> NOT NULL," +
              // Contains a query that represents a defined replica
              // role <#otherwise NULL>. Verifies if the current
              // replica is of type SharedRO replica <#See
              // GDB_ReplicaRoles>.
              "DefQuery <#BLOB#> NOT NULL," +
              // The current replica's database identifier <#as GUID>.
              "RepGuid <#VARCHAR#>(255) NOT NULL," +
              // Connection string to the replica service.
              "RepCInfo <#VARCHAR#>(255) NOT NULL," +
              // 0 <#Replica source>, 1 <#Replica target>,
              // 3 <#SyncSourceReceiver>.
              // Used in conjunction with DefQuery column,
              // and GDB_ReplicasPluginInformation.
              "Role <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_REPLICAS_TABLE
                       = 21;

        /// <summary>
        /// SRID is the counter here, while GDB_FeatureDataset and GDB_GeomColumns hold SRID as a
        /// plain NOT NULL INTEGER, and the GeomColumns selects join on it.
        /// INSERT_GDB_SPATIALREFS_TABLE leaves SRID out so the counter assigns it.
        /// SELECT_MAX_GDB_SPATIALREFS_SRID reads back the highest SRID present.
        /// </summary>
        public const string CREATE_GDB_SPATIALREFS_TABLE
            = "CREATE TABLE GDB_SpatialRefs(" +
              // SRID from GDB_FeatureClasses table.
              "SRID <#COUNTER#> NOT NULL," +
              // Name of projection with PARAMETERs.
              "SRTEXT <#TEXT#> NOT NULL," +
              "FalseX <#DOUBLE#>," +
              "FalseY <#DOUBLE#>," +
              "XYUnits <#DOUBLE#>," +
              "FalseZ <#DOUBLE#>," +
              "ZUnits <#DOUBLE#>," +
              "FalseM <#DOUBLE#>," +
              "MUnits <#DOUBLE#>)";
        public const int ID_CREATE_GDB_SPATIALREFS_TABLE
                       = 22;

        public const string CREATE_GDB_STRINGDOMAINS_TABLE
            = "CREATE TABLE GDB_StringDomains(" +
              "DomainID <#INTEGER#> NOT NULL," +
              "Format <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_STRINGDOMAINS_TABLE
                       = 23;

        /// <summary>
        /// SubtypeCode is stored per ClassID with nothing preventing repeats. The ID counter is the
        /// only value that is distinct per row.
        /// </summary>
        public const string CREATE_GDB_SUBTYPES_TABLE
            = "CREATE TABLE GDB_Subtypes(" +
              "ID <#COUNTER#> NOT NULL," +
              "ClassID <#INTEGER#> NOT NULL," +
              "SubtypeCode <#INTEGER#> NOT NULL," +
              "SubtypeName <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_SUBTYPES_TABLE
                       = 24;

        public const string CREATE_GDB_TOOLBOXES_TABLE
            = "CREATE TABLE GDB_Toolboxes(" +
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              "Alias <#VARCHAR#>(255)," +
              "HelpFile <#VARCHAR#>(255)," +
              "HelpContext <#INTEGER#>)";
        public const int ID_CREATE_GDB_TOOLBOXES_TABLE
                       = 25;

        public const string CREATE_GDB_TOPOCLASSES_TABLE
            = "CREATE TABLE GDB_TopoClasses(" +
              // Object class identifier.
              "ClassID <#INTEGER#> NOT NULL," +
              // ID from GDB_Topologies table, identifies the topology
              // to which this class belongs.
              "TopologyID <#INTEGER#> NOT NULL," +
              // Cluster tolerance <#bFDBCTolerance#>.
              "Weight <#DOUBLE#> NOT NULL," +
              // Bit field mask describing XY ranking of the class.
              // Zero if no ranked validation rule applies.
              "XYRank <#INTEGER#> NOT NULL," +
              // Bit field mask describing Z ranking of the class.
              // Zero if no ranked validation rule applies.
              "ZRank <#INTEGER#> NOT NULL," +
              // TRUE if class participates in topology events are
              // triggered on analyze, otherwise FALSE.
              "EventsOnAnalyze <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_GDB_TOPOCLASSES_TABLE
                       = 26;

        /// <summary>
        /// Origin and destination each have a subtype column plus an all-subtypes flag, all NOT
        /// NULL. A rule that covers every subtype still has to store some subtype value.
        /// </summary>
        public const string CREATE_GDB_TOPORULES_TABLE
            = "CREATE TABLE GDB_TopoRules(" +
              // ID of rule based upon TOPO_VALIDATION_RULE enumeration.
              "RuleID <#INTEGER#> NOT NULL," +
              // Identifies class on which validation rule is applied.
              "OriginClassID <#INTEGER#> NOT NULL," +
              "OriginSubtype <#INTEGER#> NOT NULL," +
              // TRUE if rule applies to all subtypes. FALSE otherwise.
              "AllOriginSubtypes <#INTEGER#> NOT NULL," +
              // Identifies class on which validation rule is applied.
              "DestClassID <#INTEGER#> NOT NULL," +
              "DestSubtype <#INTEGER#> NOT NULL," +
              // TRUE if rule applies to all subtypes. FALSE otherwise.
              "AllDestSubtypes <#INTEGER#> NOT NULL," +
              // ID of the topology rule-type based upon
              // TOPOLOGYRULETYPE enumeration.
              "TopologyRuleType <#INTEGER#> NOT NULL," +
              // The name assigned to the validation rule.
              "Name <#VARCHAR#>(255)," +
              "RuleGUID <#VARCHAR#>(255) NOT NULL)";
        public const int ID_CREATE_GDB_TOPORULES_TABLE
                       = 27;

        public const string CREATE_GDB_TOPOLOGIES_TABLE
            = "CREATE TABLE GDB_Topologies(" +
              // Topology objects unique identifier. <#Note that it is a
              // user generated ID. That ID is attached to the
              // corresponding GDB_Items Name-Field entry, separated by
              // "\N" String which also holds the path to the service.
              // Therefore this ID contains also the corresponding pat
              // for the service - Esri FGDB.>
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              // The identifier used to associate the Topology with a
              // feature dataset containing one or more feature classes
              // participating in the network.
              "DatasetID <#INTEGER#> NOT NULL," +
              // The set of properties that defines the behavior of the
              // network.
              "Properties <#BLOB#>)";
        public const int ID_CREATE_GDB_TOPOLOGIES_TABLE
                       = 28;

        /// <summary>
        /// Xml is a NOT NULL BLOB. DELETE_FEATURE_FROM_GDB_USERMETADATA matches rows by Name alone,
        /// whatever their DatasetType.
        /// </summary>
        public const string CREATE_GDB_USERMETADATA_TABLE
            = "CREATE TABLE GDB_UserMetadata(" +
              "ID <#COUNTER#> NOT NULL," +
              "DatabaseName <#VARCHAR#>(255)," +
              "Owner <#VARCHAR#>(255)," +
              "Name <#VARCHAR#>(255) NOT NULL," +
              "DatasetType <#INTEGER#> NOT NULL," +
              "Xml <#BLOB#> NOT NULL)";
        public const int ID_CREATE_GDB_USERMETADATA_TABLE
                       = 29;

        public const string CREATE_GDB_VALIDRULES_TABLE
            = "CREATE TABLE GDB_ValidRules(" +
              "ID <#COUNTER#> NOT NULL," +
              "RuleType <#INTEGER#> NOT NULL," +
              "ClassID <#INTEGER#> NOT NULL," +
              "RuleCategory <#INTEGER#> NOT NULL," +
              "HelpString <#VARCHAR#>(255))";
        public const int ID_CREATE_GDB_VALIDRULES_TABLE
                       = 30;

        /// <summary>
        /// Per-feature-class table; the single slot is the table name. The three geometry templates
        /// share an OBJECTID counter, a nullable Shape BLOB and a UNIQUE constraint on OBJECTID.
        /// Arcs add Shape_Length, and polygons add Shape_Area before Shape_Length. The
        /// INSERT_DBX_GEO_*_VALUE lists have the same column counts, two, three and four.
        /// </summary>
        public const string CREATE_TABLE_GEOMETRY_BINARY_POINTS
            = "CREATE TABLE %s (" +
              "<#OBJECTID#> <#COUNTER#> NOT NULL," +
              "<#Shape#> <#BLOB#>," +
              "CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_GEOMETRY_BINARY_POINTS
                       = 31;

        public const string CREATE_TABLE_GEOMETRY_BINARY_ARCS
            = "CREATE TABLE %s (" +
              "<#OBJECTID#> <#COUNTER#> NOT NULL," +
              "<#Shape#> <#BLOB#>," +
              "<#Shape_Length#> <#DOUBLE#>," +
              "CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_GEOMETRY_BINARY_ARCS
                       = 32;

        public const string CREATE_TABLE_GEOMETRY_BINARY_POLYGONS
            = "CREATE TABLE %s (" +
              "<#OBJECTID#> <#COUNTER#> NOT NULL," +
              "<#Shape#> <#BLOB#>," +
              "<#Shape_Area#> <#DOUBLE#>," +
              "<#Shape_Length#> <#DOUBLE#>," +
              "CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
        public const int ID_CREATE_TABLE_GEOMETRY_BINARY_POLYGONS
                       = 33;

        /// <summary>
        /// Grid table holding IndexedObjectID plus four integer bounds, all NOT NULL. With no
        /// unique constraint, one object may own several rows. The SELECT_JOIN templates use no
        /// DISTINCT, so such an object comes back once for every row that matches.
        /// </summary>
        public const string CREATE_TABLE_GEOMETRY_BINARY_INDEX
            = "CREATE TABLE %s (" +
              "<#IndexedObjectID#> <#INTEGER#> NOT NULL," +
              "<#MinGX#> <#INTEGER#> NOT NULL," +
              "<#MinGY#> <#INTEGER#> NOT NULL," +
              "<#MaxGX#> <#INTEGER#> NOT NULL," +
              "<#MaxGY#> <#INTEGER#> NOT NULL)";
        public const int ID_CREATE_TABLE_GEOMETRY_BINARY_INDEX
                       = 34;

        /// <summary>
        /// One slot, the table name. &lt;#IF_EXISTS#&gt; stays a token, so whether dropping a
        /// missing table raises an error depends on what that token is replaced with.
        /// </summary>
        public const string DROP_TABLE                          = "DROP TABLE <#IF_EXISTS#> %s";
        public const int ID_DROP_TABLE
                       = 35;

        /// <summary>
        /// The slot sits inside single quotes, so the caller passes the dataset name without
        /// quotes. Every row with that name is returned.
        /// </summary>
        public const string SELECT_GDB_FEATURE_DATASET_TABLE    = "SELECT * FROM GDB_FeatureDataset WHERE <#NAME#>='%s'";
        public const int ID_SELECT_GDB_FEATURE_DATASET_TABLE
                       = 36;

        /// <summary>
        /// Inner comma join: the named class comes back only if it has a GDB_ObjectClasses row and
        /// a GDB_FeatureClasses row whose ObjectClassID equals that row's ID. &lt;#NAME#&gt; is
        /// unqualified, and of the two tables only GDB_ObjectClasses has a Name column.
        /// </summary>
        public const string SELECT_GDB_FEATURE_OBJECT_CLASSES_TABLE
            = "SELECT * FROM GDB_FeatureClasses <#GFC#>, GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";

        public const int ID_SELECT_GDB_FEATURE_OBJECT_CLASSES_TABLE
                       = 37;

        /// <summary>
        /// The slot takes the geometry table name, quoted. The LEFT JOIN keeps a GDB_GeomColumns
        /// row even when no GDB_SpatialRefs row has its SRID, and the spatial-reference columns
        /// then come back NULL. SELECT * returns an SRID column from both tables.
        /// </summary>
        public const string SELECT_GDB_GEOM_COLUMNS_WITH_SR_TABLE
            = "SELECT * FROM GDB_GeomColumns <#GGC#> LEFT JOIN"
            + " GDB_SpatialRefs <#GSR#>"
            + " ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#>"
            + " WHERE <#GGC#>.TableName='%s'";
        public const int ID_SELECT_GDB_GEOM_COLUMNS_WITH_SR_TABLE
                       = 38;

        /// <summary>
        /// No slots and no WHERE, so it returns TableName and ShapeType for every GDB_GeomColumns
        /// row. The LEFT JOIN to GDB_SpatialRefs adds no selected columns and drops no rows.
        /// </summary>
        public const string SELECT_GDB_GEOM_COLUMNS
            = "SELECT <#GGC#>.TableName, <#GGC#>.ShapeType"
            + " FROM GDB_GeomColumns <#GGC#>"
            + " LEFT JOIN GDB_SpatialRefs <#GSR#>"
            + " ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#> ";
        public const int ID_SELECT_GDB_GEOM_COLUMNS
                       = 39;

        /// <summary>
        /// Two slots in order: the class name, then a prefix placed before the asterisk of the NOT
        /// LIKE pattern. For example, (Parcels, OBJ) gives &lt;#NAME#&gt;='Parcels' and FieldName
        /// NOT LIKE 'OBJ*'. The rows returned are the class's required, non-editable fields, minus
        /// Shape_Area and Shape_Length.
        /// </summary>
        public const string SELECT_GDB_FIELD_INFO_TABLE
            = "SELECT * FROM GDB_ObjectClasses <#GOC#>, "
            + "GDB_FieldInfo <#GFI#> "
            + "WHERE <#NAME#>='%s'"
            + " AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#>"
            + " AND <#GFI#>.<#ISREQUIRED#>=1"
            + " AND <#GFI#>.<#ISEDITABLE#>=0"
            + " AND <#GFI#>.<#FIELDNAME#> NOT LIKE '%s*'"
            + " AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Area#>'"
            + " AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Length#>'"
            + " AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#>";
        public const int ID_SELECT_GDB_FIELD_INFO_TABLE
                       = 40;

        /// <summary>
        /// One slot, the table. The result column is aliased with &lt;#ID#&gt;, the same token as
        /// the ID constant. On an empty table MAX yields one row holding NULL, not zero rows.
        /// </summary>
        public const string SELECT_MAX_GEOMETRY_OBJECTID
                       = "SELECT <#MAX#>(<#OBJECTID#>) <#AS#> <#ID#>"
                       + " FROM %s";
        public const int ID_SELECT_MAX_GEOMETRY_OBJECTID
                       = 41;

        /// <summary>
        /// Same shape as SELECT_MAX_GEOMETRY_OBJECTID, but with a fixed table and no slot. An empty
        /// GDB_SpatialRefs yields a single NULL.
        /// </summary>
        public const string SELECT_MAX_GDB_SPATIALREFS_SRID
                       = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#ID#>"
                       + " FROM GDB_SPATIALREFS";
        public const int ID_SELECT_MAX_GDB_SPATIALREFS_SRID
                       = 42;

        /// <summary>
        /// COUNT over OBJECTID counts non-NULL values. OBJECTID is NOT NULL in the geometry tables,
        /// so this equals the row count there, and an empty table yields 0 rather than NULL.
        /// </summary>
        public const string SELECT_COUNT_GEOMETRY_OBJECTID
                       = "SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#>"
                       + " FROM %s";
        public const int ID_SELECT_COUNT_GEOMETRY_OBJECTID
                       = 43;

        /// <summary>
        /// No filter: returns every row of the table named by the slot.
        /// </summary>
        public const string SELECT_TABLE_ALL                    = "SELECT * FROM %s";
        public const int ID_SELECT_TABLE_ALL
                       = 44;

        /// <summary>
        /// The second slot takes a whole condition without the WHERE keyword. FILTER_UID and
        /// FILTER_UID_WEAK produce text in that form, for example OBJECTID=7.
        /// </summary>
        public const string SELECT_TABLE_WHERE                  = "SELECT * FROM %s WHERE %s";
        public const int ID_SELECT_TABLE_WHERE
                       = 45;

        /// <summary>
        /// Three slots: table, key column and integer key, the same shape as DELETE_SHAPE and
        /// FILTER_UID.
        /// </summary>
        public const string SELECT_JOIN_UID                     = "SELECT * FROM %s WHERE %s=%d";
        public const int ID_SELECT_JOIN_UID
                       = 46;

        /// <summary>
        /// Slots: geometry table, index table, then four integers a, b, c and d. An index row
        /// matches when MaxGX&gt;=a, MinGX&lt;=b, MaxGY&gt;=c and MinGY&lt;=d, meaning its box
        /// overlaps the query box. For a=3, b=5, c=0, d=2, a row with MinGX=4, MaxGX=7, MinGY=1,
        /// MaxGY=1 passes (7&gt;=3, 4&lt;=5, 1&gt;=0, 1&lt;=2). A row with MinGX=6 fails, because
        /// 6&lt;=5 is false. Results come out in OBJECTID order.
        /// </summary>
        public const string SELECT_JOIN                      =   "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE"
                                                            +   " <#MAXGX#>>=%d AND <#MINGX#><=%d AND"
                                                            +   " <#MAXGY#>>=%d AND <#MINGY#><=%d AND"
                                                            +   " (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>)"
                                                            +   " ORDER BY <#GEO#>.<#OBJECTID#>";
        public const int ID_SELECT_JOIN
                       = 47;

        /// <summary>
        /// Slots: geometry table, index table, an extra condition placed in parentheses, the same
        /// four box integers as SELECT_JOIN, and finally the ORDER BY list, which here is a slot
        /// instead of a fixed OBJECTID.
        /// </summary>
        public const string SELECT_JOIN_EX                   =   "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE"
                                                             +   " (%s)"
                                                             +   " AND <#MAXGX#>>=%d AND <#MINGX#><=%d AND"
                                                             +   " <#MAXGY#>>=%d AND <#MINGY#><=%d AND"
                                                             +   " (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>)"
                                                             +   " ORDER BY %s";
        public const int ID_SELECT_JOIN_EX
                       = 48;

        /// <summary>
        /// One slot, the geometry table. There is no index join or extent test, so it returns every
        /// row, ordered by OBJECTID.
        /// </summary>
        public const string SELECT_NO_JOIN                   =   "SELECT * FROM %s <#GEO#>"
                                                             +   " ORDER BY <#GEO#>.<#OBJECTID#>";
        public const int ID_SELECT_NO_JOIN
                       = 49;

        /// <summary>
        /// Same join as SELECT_JOIN without the extent test, so every geometry row with at least
        /// one index row comes back. The third slot is the ORDER BY list.
        /// </summary>
        public const string SELECT_JOIN_NOEXT               =   "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE"
                                                            +   " (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) "
                                                            +   " ORDER BY %s";
        public const int ID_SELECT_JOIN_NOEXT
                       = 50;

        /// <summary>
        /// Like SELECT_JOIN_NOEXT with an extra condition. The slots are geometry table, index
        /// table, the condition, then the ORDER BY list.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_EX            =   "SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE"
                                                            +   " (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>)"
                                                            +   " AND (%s) "
                                                            +   " ORDER BY %s";
        public const int ID_SELECT_JOIN_NOEXT_EX
                       = 51;

        /// <summary>
        /// Three slots: table, key column and integer key. It removes every row whose key equals
        /// the value, which is at most one row in a geometry table with its UNIQUE OBJECTID. The
        /// object's rows in its index table are not touched by this statement.
        /// </summary>
        public const string DELETE_SHAPE                        = "DELETE FROM %s WHERE %s=%d";
        public const int ID_DELETE_SHAPE
                       = 52;

        /// <summary>
        /// No WHERE clause: removes every row of the named table but leaves the table itself.
        /// </summary>
        public const string DELETE_FROM                         = "DELETE FROM %s";
        public const int ID_DELETE_FROM
                       = 53;

        /// <summary>
        /// Two slots: class name, then field name. The class is found through an IN subquery on
        /// GDB_OBJECTCLASSES, so the field's rows are removed for every class with that name. Once
        /// the class row itself is gone, this deletes nothing.
        /// </summary>
        public const string DELETE_FIELD_FROM_GDB_FIELDINFO     = "DELETE FROM GDB_FieldInfo WHERE CLASSID in"
                                                            +   "(SELECT <#ID#> FROM GDB_OBJECTCLASSES"
                                                            +   " WHERE <#NAME#>='%s') AND <#FIELDNAME#>='%s'";
        public const int ID_DELETE_FIELD_FROM_GDB_FIELDINFO
                       = 54;

        /// <summary>
        /// Removing a feature class spans several templates. This one and
        /// DELETE_FEATURE_FROM_GDB_FIELDINFO locate the class by name through GDB_OBJECTCLASSES, so
        /// both must run before DELETE_FEATURE_FROM_GDB_OBJECTCLASSES. Run after it, their
        /// subqueries match no ID and they remove nothing.
        /// </summary>
        public const string DELETE_FEATURE_FROM_GDB_FEATURECLASSES  =   "DELETE FROM GDB_FeatureClasses WHERE"
                                                                +   " OBJECTCLASSID in"
                                                                +   "(SELECT <#ID#> FROM GDB_OBJECTCLASSES"
                                                                +   " WHERE <#NAME#>='%s')";
        public const int ID_DELETE_FEATURE_FROM_GDB_FEATURECLASSES
                       = 55;

        /// <summary>
        /// Same subquery as DELETE_FIELD_FROM_GDB_FIELDINFO but with no field test, so it removes
        /// the field information of every class with the given name.
        /// </summary>
        public const string DELETE_FEATURE_FROM_GDB_FIELDINFO   =   "DELETE FROM GDB_FieldInfo WHERE CLASSID in"
                                                                +   "(SELECT <#ID#> FROM GDB_OBJECTCLASSES"
                                                                +   " WHERE <#NAME#>='%s')";
        public const int ID_DELETE_FEATURE_FROM_GDB_FIELDINFO
                       = 56;

        /// <summary>
        /// Matches GDB_GeomColumns by table name directly, with no subquery, so its result does not
        /// depend on whether the GDB_ObjectClasses row still exists.
        /// </summary>
        public const string DELETE_FEATURE_FROM_GDB_GEOMCOLUMNS = "DELETE FROM GDB_GeomColumns WHERE TABLENAME='%s'";
        public const int ID_DELETE_FEATURE_FROM_GDB_GEOMCOLUMNS
                       = 57;

        /// <summary>
        /// Matches GDB_Items rows by NAME alone, with the name quoted like the other name slots.
        /// </summary>
        public const string DELETE_FEATURE_FROM_GDB_ITEMS       = "DELETE FROM GDB_Items WHERE NAME='%s'";
        public const int ID_DELETE_FEATURE_FROM_GDB_ITEMS
                       = 58;

        public const string DELETE_FEATURE_FROM_GDB_USERMETADATA= "DELETE FROM GDB_UserMetadata WHERE NAME='%s'";
        public const int ID_DELETE_FEATURE_FROM_GDB_USERMETADATA
                       = 59;

        /// <summary>
        /// Deletes class rows by NAME. Any template that finds the class through a subquery on this
        /// table has to run before this one.
        /// </summary>
        public const string DELETE_FEATURE_FROM_GDB_OBJECTCLASSES   = "DELETE FROM GDB_ObjectClasses"
                                                                +   " WHERE NAME='%s'";
        public const int ID_DELETE_FEATURE_FROM_GDB_OBJECTCLASSES
                       = 60;

        /// <summary>
        /// Slot order: shape type as %d, then seven numbers for ExtentLeft, ExtentBottom,
        /// ExtentRight, ExtentTop, IdxOriginX, IdxOriginY and IdxGridSize, then the quoted table
        /// name. The numbers go in through %s as the caller's own text. That text needs a period as
        /// decimal separator; a comma would split one value into two.
        /// </summary>
        public const string UPDATE_GDB_GEOMCOLUMNS_TABLE        =  "UPDATE GDB_GeomColumns SET"
                                                            +   " ShapeType=%d,"
                                                            +   " ExtentLeft=%s,"
                                                            +   "ExtentBottom=%s,"
                                                            +   "ExtentRight=%s,"
                                                            +   "ExtentTop=%s,"
                                                            +   " IdxOriginX=%s,"
                                                            +   "IdxOriginY=%s,"
                                                            +   "IdxGridSize=%s"
                                                            +   " WHERE <#TABLENAME#>='%s'";
        public const int ID_UPDATE_GDB_GEOMCOLUMNS_TABLE
                       = 61;


        /// <summary>
        /// A SET-list fragment with no slots, shaped for the second slot of UPDATE_DBX. It assigns
        /// the geometry column from a bound parameter of the same name, so the binary shape is
        /// passed as a parameter rather than written into the SQL text.
        /// </summary>
        public const string UPDATE_DBX_GEO_BINARY               = "<#GEOMETRY#>=:<#GEOMETRY#>";
        public const int ID_UPDATE_DBX_GEO_BINARY
                       = 62;

        /// <summary>
        /// Four slots: table, SET list, key column, and the parameter name after the colon. For
        /// example, (Parcels, &lt;#GEOMETRY#&gt;=:&lt;#GEOMETRY#&gt;, OBJECTID, OBJECTID) yields
        /// UPDATE Parcels SET &lt;#GEOMETRY#&gt;=:&lt;#GEOMETRY#&gt; WHERE OBJECTID=:OBJECTID, so
        /// the command needs both parameters bound.
        /// </summary>
        public const string UPDATE_DBX                          = "UPDATE %s SET %s WHERE %s=:%s";
        public const int ID_UPDATE_DBX
                       = 63;


        /// <summary>
        /// One quoted SRTEXT slot, then seven unquoted slots in the order FalseX, FalseY, XYUnits,
        /// FalseZ, ZUnits, FalseM, MUnits. Any of the seven may receive NULL, since those columns
        /// are nullable. SRID is left to the counter.
        /// </summary>
        public const string INSERT_GDB_SPATIALREFS_TABLE        = "INSERT INTO GDB_SpatialRefs(<#SRTEXT#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>)VALUES('%s',%s,%s,%s,%s,%s,%s,%s)";
        public const int ID_INSERT_GDB_SPATIALREFS_TABLE
                       = 64;

        /// <summary>
        /// Two slots: the quoted dataset name, then SRID as an integer.
        /// </summary>
        public const string INSERT_GDB_FEATUREDATASET_TABLE     = "INSERT INTO GDB_FeatureDataset(Name,SRID)VALUES('%s',%d)";
        public const int ID_INSERT_GDB_FEATUREDATASET_TABLE
                       = 65;

        /// <summary>
        /// DatasetID uses an unquoted %s, so the caller passes either a number or the text NULL.
        /// The _EX variant below finds the dataset ID by name instead.
        /// </summary>
        public const string INSERT_GDB_OBJECTCLASSES_TABLE      = "INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)VALUES('%s','%s',%s)";
        public const int ID_INSERT_GDB_OBJECTCLASSES_TABLE
                       = 66;

        /// <summary>
        /// Takes DatasetID from GDB_FeatureDataset by name instead of as a number. The slots are
        /// class name, CLSID, then dataset name. A missing dataset inserts no row, and a dataset
        /// name used twice inserts one row per match.
        /// </summary>
        public const string INSERT_GDB_OBJECTCLASSES_EX_TABLE   = "INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)SELECT '%s','%s',<#ID#> FROM GDB_FeatureDataset WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_GDB_OBJECTCLASSES_EX_TABLE
                       = 67;

        /// <summary>
        /// Slots: FeatureType and GeometryType as integers, the shape field name, then the object
        /// class name. The GDB_ObjectClasses row must already exist. If this runs before it, the
        /// SELECT finds nothing and zero rows are inserted.
        /// </summary>
        public const string INSERT_GDB_FEATURECLASSES_TABLE     = "INSERT INTO GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)"
                                                                +   "SELECT <#ID#>,%d,%d,'%s'"
                                                                +   " FROM GDB_ObjectClasses"
                                                                +   " WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_GDB_FEATURECLASSES_TABLE
                       = 68;

        /// <summary>
        /// 13-value form of the GeomColumns insert: it ends at HasM and supplies no Z or M bounds.
        /// With no column list, the number of values has to equal the target table's column count.
        /// </summary>
        public const string INSERT_GDB_GEOMCOLUMNS_TABLE_OLD    =  "INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,"
                                                                 + "%s,%s,%s,%s,%s,%s,%s,"
                                                                 + "%d,%d,%d)";
        public const int ID_INSERT_GDB_GEOMCOLUMNS_TABLE_OLD
                       = 69;

        /// <summary>
        /// Seventeen slots in column order. For example: 'Parcels', 'Shape', a shape-type integer,
        /// seven numbers as text, then SRID, HasZ and HasM as %d (such as 12, 0, 0), then ZLow,
        /// ZHigh, MLow and MHigh as text, where NULL may be passed.
        /// </summary>
        public const string INSERT_GDB_GEOMCOLUMNS_TABLE        =  "INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,"
                                                                +  "%s,%s,%s,%s,%s,%s,%s,"
                                                                +  "%d,%d,%d,%s,%s,%s,%s)";
        public const int ID_INSERT_GDB_GEOMCOLUMNS_TABLE
                       = 70;

        /// <summary>
        /// Sixteen values for sixteen listed columns: five quoted texts (UUID to Path),
        /// DatasetSubtype1 and DatasetSubtype2 as %d, a quoted DatasetInfo1, five unquoted %s from
        /// DatasetInfo2 to ItemInfo, Properties as %d, then unquoted Defaults and Shape. Unquoted
        /// slots take SQL text as given, so NULL or an already quoted literal can go there.
        /// </summary>
        public const string INSERT_GDB_ITEMS_TABLE              = "INSERT INTO GDB_Items(UUID,Type,Name,PhysicalName,Path,DatasetSubtype1,DatasetSubtype2,DatasetInfo1,DatasetInfo2,URL,Definition,Documentation,ItemInfo,Properties,Defaults,Shape) VALUES('%s','%s','%s','%s','%s',%d,%d,'%s',%s,%s,%s,%s,%s,%d,%s,%s)";
        public const int ID_INSERT_GDB_ITEMS_TABLE
                       = 71;

        /// <summary>
        /// The first six slots fill the row: field name, alias and model name quoted, then
        /// IsRequired, IsSubTypeFixed and IsEditable as integers. The last slot is the class name.
        /// If no class has that name, the statement inserts no row and raises no error.
        /// </summary>
        public const string INSERT_GDB_FIELDINFO                = "INSERT INTO GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)"
                                                                +   "SELECT <#ID#>,'%s','%s','%s',%d,%d,%d"
                                                                +   " FROM GDB_ObjectClasses"
                                                                +   " WHERE (<#NAME#>='%s')";
        public const int ID_INSERT_GDB_FIELDINFO
                       = 72;

        /// <summary>
        /// The _VALUE and _PARAM strings come in pairs sized for the two lists of INSERT_DBX.
        /// _VALUE names the columns, and _PARAM names the parameters as the same tokens with a
        /// leading colon, in the same order. A column added to one list must be added at the same
        /// position in the other.
        /// </summary>
        public const string INSERT_DBX_GEO_POINTS_VALUE         = "<#OBJECTID#>,<#GEOMETRY#>";
        public const int ID_INSERT_DBX_GEO_POINTS_VALUE
                       = 73;

        public const string INSERT_DBX_GEO_POINTS_PARAM         = ":<#OBJECTID#>,:<#GEOMETRY#>";
        public const int ID_INSERT_DBX_GEO_POINTS_PARAM
                       = 74;

        public const string INSERT_DBX_GEO_ARCS_VALUE           = "<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_LENGTH#>";
        public const int ID_INSERT_DBX_GEO_ARCS_VALUE
                       = 75;

        public const string INSERT_DBX_GEO_ARCS_PARAM           = ":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_LENGTH#>";
        public const int ID_INSERT_DBX_GEO_ARCS_PARAM
                       = 76;

        public const string INSERT_DBX_GEO_POLYGONS_VALUE       = "<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_AREA#>,<#SHAPE_LENGTH#>";
        public const int ID_INSERT_DBX_GEO_POLYGONS_VALUE
                       = 77;

        public const string INSERT_DBX_GEO_POLYGONS_PARAM       = ":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_AREA#>,:<#SHAPE_LENGTH#>";
        public const int ID_INSERT_DBX_GEO_POLYGONS_PARAM
                       = 78;

        /// <summary>
        /// Five entries in the same order as the columns of CREATE_TABLE_GEOMETRY_BINARY_INDEX:
        /// object id, then MinGX, MinGY, MaxGX, MaxGY.
        /// </summary>
        public const string INSERT_DBX_GEO_INDEX_VALUE          = "<#INDEXEDOBJECTID#>,<#MINGX#>,<#MINGY#>,<#MAXGX#>,<#MAXGY#>";
        public const int ID_INSERT_DBX_GEO_INDEX_VALUE
                       = 79;

        public const string INSERT_DBX_GEO_INDEX_PARAM          = ":<#INDEXEDOBJECTID#>,:<#MINGX#>,:<#MINGY#>,:<#MAXGX#>,:<#MAXGY#>";
        public const int ID_INSERT_DBX_GEO_INDEX_PARAM
                       = 80;

        /// <summary>
        /// No slots, so every use inserts the identical Major, Minor and Bugfix row.
        /// </summary>
        public const string INSERT_RELEASEINFO                  =  "INSERT INTO GDB_ReleaseInfo ( Major,Minor,Bugfix ) "
                                                                +  "VALUES ( 2,0,1 )";
        public const int ID_INSERT_RELEASEINFO
                       = 81;

        /// <summary>
        /// Three slots: table, column list and value list. Filled with a _VALUE string and its
        /// matching _PARAM string, it becomes a parameterised insert, e.g. INSERT INTO Points (
        /// &lt;#OBJECTID#&gt;,&lt;#GEOMETRY#&gt; ) VALUES ( :&lt;#OBJECTID#&gt;,:&lt;#GEOMETRY#&gt;
        /// ).
        /// </summary>
        public const string INSERT_DBX = "INSERT INTO %s ( %s ) VALUES ( %s )";
        public const int ID_INSERT_DBX
                       = 82;

        /// <summary>
        /// Two slots, table and column. This is the only ALTER form that wraps the column name in
        /// quote tokens.
        /// </summary>
        public const string ALTER_DROP_COLUMN                  = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
        public const int ID_ALTER_DROP_COLUMN
                       = 83;

        /// <summary>
        /// Three slots: table, new column, and the length as an integer. For example, (Parcels,
        /// Owner, 80) gives ALTER TABLE Parcels ADD Owner &lt;#VARCHAR#&gt;(80).
        /// </summary>
        public const string ALTER_ADD_STRING                   = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
        public const int ID_ALTER_ADD_STRING
                       = 84;

        /// <summary>
        /// This and the other ADD forms below take just table and column. The type comes from a
        /// single token: &lt;#CLOB#&gt;, &lt;#DATE#&gt;, &lt;#LOGICAL#&gt;, &lt;#INTEGER#&gt; or
        /// &lt;#DOUBLE#&gt;.
        /// </summary>
        public const string ALTER_ADD_MEMO                     = "ALTER TABLE %s ADD %s <#CLOB#>";
        public const int ID_ALTER_ADD_MEMO
                       = 85;

        /// <summary>
        /// Changes a text column's declared length: table, column, then new length. The wording
        /// around the column comes entirely from the &lt;#ALTER#&gt; and &lt;#VARCHAR_LEN#&gt;
        /// tokens.
        /// </summary>
        public const string ALTER_ALTER_STRING                 = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int ID_ALTER_ALTER_STRING
                       = 86;

        public const string ALTER_ADD_DATE                     = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int ID_ALTER_ADD_DATE
                       = 87;

        public const string ALTER_ADD_BOOLEAN                  = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int ID_ALTER_ADD_BOOLEAN
                       = 88;

        public const string ALTER_ADD_INTEGER                  = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int ID_ALTER_ADD_INTEGER
                       = 89;

        public const string ALTER_ADD_FLOAT                    = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int ID_ALTER_ADD_FLOAT
                       = 90;

        /// <summary>
        /// A single token with no slots and no SQL text of its own.
        /// </summary>
        public const string POSTRESTRUCTURE                    = "<#POSTRESTRUCTURE#>";
        public const int ID_POSTRESTRUCTURE
                       = 91;

        /// <summary>
        /// Builds a single-key condition such as OBJECTID=7 from a column and an integer, in the
        /// form SELECT_TABLE_WHERE expects.
        /// </summary>
        public const string FILTER_UID                         = "%s=%d";
        public const int ID_FILTER_UID
                       = 92;

        /// <summary>
        /// Inclusive range over one column, with the column passed twice. (OBJECTID, 10, OBJECTID,
        /// 20) yields (OBJECTID&gt;=10) and (OBJECTID&lt;=20), which matches 10 and 20 themselves.
        /// A low bound above the high bound matches nothing.
        /// </summary>
        public const string FILTER_UID_WEAK                    = "(%s>=%d) and (%s<=%d)";
        public const int ID_FILTER_UID_WEAK
                       = 93;

        /// <summary>
        /// This and MAX_TEXTLENGTH hold only a token and take no slots.
        /// </summary>
        public const string MAX_NAMELENGTH                     = "<#MAX_NAMELENGTH#>";
        public const int ID_MAX_NAMELENGTH
                       = 94;

        public const string MAX_TEXTLENGTH                     = "<#MAX_TEXTLENGTH#>";
        public const int ID_MAX_TEXTLENGTH
                       = 95;

        /// <summary>
        /// A plain table name without tokens: the same GDB_FeatureClasses that the DDL creates and
        /// the feature-class templates read.
        /// </summary>
        public const string TABLE_MASTER                       = "GDB_FeatureClasses";
        public const int ID_TABLE_MASTER
                       = 96;

        /// <summary>
        /// From here to MUNITS each entry is one token, with the same text used inside the
        /// templates above. For example, MINGX equals the &lt;#MINGX#&gt; in SELECT_JOIN. Changing
        /// a token here without changing it in the templates breaks that match.
        /// </summary>
        public const string MINGX                              = "<#MINGX#>";
        public const int ID_MINGX
                       = 97;

        public const string MAXGX                              = "<#MAXGX#>";
        public const int ID_MAXGX
                       = 98;

        public const string MINGY                              = "<#MINGY#>";
        public const int ID_MINGY
                       = 99;

        public const string MAXGY                              = "<#MAXGY#>";
        public const int ID_MAXGY
                       = 100;

        public const string EXTENTLEFT                         = "<#EXTENTLEFT#>";
        public const int ID_EXTENTLEFT
                       = 101;

        public const string EXTENTRIGHT                        = "<#EXTENTRIGHT#>";
        public const int ID_EXTENTRIGHT
                       = 102;

        public const string EXTENTBOTTOM                       = "<#EXTENTBOTTOM#>";
        public const int ID_EXTENTBOTTOM
                       = 103;

        public const string EXTENTTOP                          = "<#EXTENTTOP#>";
        public const int ID_EXTENTTOP
                       = 104;

        public const string IDXORIGINX                         = "<#IDXORIGINX#>";
        public const int ID_IDXORIGINX
                       = 105;

        public const string IDXORIGINY                         = "<#IDXORIGINY#>";
        public const int ID_IDXORIGINY
                       = 106;

        public const string IDXGRIDSIZE                        = "<#IDXGRIDSIZE#>";
        public const int ID_IDXGRIDSIZE
                       = 107;

        public const string SHAPETYPE                          = "<#SHAPETYPE#>";
        public const int ID_SHAPETYPE
                       = 108;

        public const string SHAPE_FIELD                        = "<#SHAPEFIELD#>";
        public const int ID_SHAPE_FIELD
                       = 109;

        public const string FIELDNAME                          = "<#FIELDNAME#>";
        public const int ID_FIELDNAME
                       = 110;

        /// <summary>
        /// Same token as the counter column of the geometry tables and the ORDER BY of SELECT_JOIN
        /// and SELECT_NO_JOIN.
        /// </summary>
        public const string OBJECTID                           = "<#OBJECTID#>";
        public const int ID_OBJECTID
                       = 111;

        public const string INDEXEDOBJECTID                    = "<#INDEXEDOBJECTID#>";
        public const int ID_INDEXEDOBJECTID
                       = 112;

        public const string GEOMETRY                           = "<#GEOMETRY#>";
        public const int ID_GEOMETRY
                       = 113;

        public const string INDEX                              = "<#Index#>";
        public const int ID_INDEX
                       = 114;

        /// <summary>
        /// Same token as the alias the MAX and COUNT templates give their result column, and as the
        /// id column the insert-by-name templates select.
        /// </summary>
        public const string ID                                 = "<#ID#>";
        public const int ID_ID
                       = 115;

        public const string SHAPE                              = "<#Shape#>";
        public const int ID_SHAPE
                       = 116;

        public const string SHAPE_LENGTH                       = "<#Shape_Length#>";
        public const int ID_SHAPE_LENGTH
                       = 117;

        public const string SHAPE_AREA                         = "<#Shape_Area#>";
        public const int ID_SHAPE_AREA
                       = 118;

        /// <summary>
        /// The alias token the SELECT_JOIN family gives the geometry table. The index table's alias
        /// &lt;#IDX#&gt; has no constant of its own.
        /// </summary>
        public const string GEO                                = "<#GEO#>";
        public const int ID_GEO
                       = 119;

        public const string SRID                               = "<#SRID#>";
        public const int ID_SRID
                       = 120;

        /// <summary>
        /// SRID qualified with &lt;#GGC#&gt;, the alias the GDB_GeomColumns selects give that
        /// table. In those joins it names the geometry column's SRID, not the GDB_SpatialRefs one.
        /// </summary>
        public const string GGC_SRID                           = "<#GGC#>.<#SRID#>";
        public const int ID_GGC_SRID
                       = 121;
        /// <summary>
        /// SRTEXT through MUNITS are the tokens for the GDB_SpatialRefs columns written by
        /// INSERT_GDB_SPATIALREFS_TABLE.
        /// </summary>
        public const string SRTEXT                             = "<#SRTEXT#>";
        public const int ID_SRTEXT
                       = 122;

        public const string FALSEX                             = "<#FALSEX#>";
        public const int ID_FALSEX
                       = 123;

        public const string FALSEY                             = "<#FALSEY#>";
        public const int ID_FALSEY
                       = 124;

        public const string FALSEZ                             = "<#FALSEZ#>";
        public const int ID_FALSEZ
                       = 125;

        public const string FALSEM                             = "<#FALSEM#>";
        public const int ID_FALSEM
                       = 126;

        public const string XYUNITS                            = "<#XYUNITS#>";
        public const int ID_XYUNITS
                       = 127;

        public const string ZUNITS                             = "<#ZUNITS#>";
        public const int ID_ZUNITS
                       = 128;

        public const string MUNITS                             = "<#MUNITS#>";
        public const int ID_MUNITS
                       = 129;
        /// <summary>
        /// Three slots: index name, table, and the column list inside the parentheses, which may
        /// hold several comma-separated columns.
        /// </summary>
        public const string CREATE_INDEX                      = "CREATE INDEX %s ON %s (%s)";
        public const int ID_CREATE_INDEX
                       = 130;

        public const string CREATE_INDEX_UNIQUE               = "CREATE UNIQUE INDEX %s ON %s (%s)";
        public const int ID_CREATE_INDEX_UNIQUE
                       = 131;

        /// <summary>
        /// The IGNORE NULL forms append WITH IGNORE NULL as literal text rather than a token, so it
        /// reaches the database unchanged.
        /// </summary>
        public const string CREATE_INDEX_IGNORE_NULL          = "CREATE INDEX %s ON %s (%s) WITH IGNORE NULL";
        public const int ID_CREATE_INDEX_IGNORE_NULL
                       = 132;

        public const string CREATE_INDEX_UNIQUE_IGNORE_NULL    = "CREATE UNIQUE INDEX %s ON %s (%s) WITH IGNORE NULL";
        public const int ID_CREATE_INDEX_UNIQUE_IGNORE_NULL
                       = 133;
        /// <summary>
        /// Upper bound of the ID range, defined through the last statement's ID (133) rather than
        /// as a literal. It follows that constant, but it has to be re-pointed when a statement is
        /// added after it.
        /// </summary>
        public const int ID_END = ID_CREATE_INDEX_UNIQUE_IGNORE_NULL;

  #endregion Common id/sql (indexed by id)

  #endregion
  }
}
