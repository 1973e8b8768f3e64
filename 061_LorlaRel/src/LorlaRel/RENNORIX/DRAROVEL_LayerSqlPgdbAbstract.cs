/*
 * Implements an abstract vector layer that stores features in SQL tables and registers them in a
 * set of GDB_* catalog tables, reached through oGisDb. All SQL comes from one table of command
 * templates: prepareCommandList fills it, and getCmd reads an entry by index, with <#NAME#> macros
 * and %s/%d slots filled by Format. macroConnect parses the layer name, detects which catalog
 * style exists and resolves the geometry column, uid column and grid-index table name; setUp then
 * loads extent, spatial reference, Z/M ranges and grid parameters. Cursors page through SELECTs
 * that are either plain or limited by grid cells in the index table, and edited shapes are merged
 * in as candidates. Writes run between macroUpdateStart and macroUpdateEnd and finish with
 * macroMasterUpdate, which can rebuild the grid index and rewrites the catalog extent.
 */
using System;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.ComponentModel;

using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class for handling files via SQL.
    /// </summary>
    public abstract class DRAROVEL_LayerSqlPgdbAbstract : DRAROVEL_LayerVectorSqlAbstract
    {

        /// <summary>
        /// Set to 0 each time cursorFirst opens a query.
        /// </summary>
        protected internal int memGID;
        /// <summary>
        /// Per-cursor state, indexed by the number cursorOpen returns. cursorOpen grows it to fit
        /// and cursorClose trims unused entries from the end. RevertShapes, SaveData and
        /// macroMasterUpdate address entries 0 and 1 directly, so those two must exist before they
        /// run.
        /// </summary>
        protected internal T_cursorSql_LayerSqlPgdb[] cursorSql;
        /// <summary>
        /// Uid column of the feature table. macroConnect reads it from the catalog field info,
        /// falls back to getCmd(111), and registers it as the OBJECTID dialect macro. Row lookups,
        /// deletes and the uid written on insert all use it.
        /// </summary>
        protected internal string nameColumnUID;
        /// <summary>
        /// Geometry column, taken from the ShapeField of the feature-class catalog row or else
        /// getCmd(116). It becomes the GEOMETRY dialect macro and is part of nameTableIndex.
        /// </summary>
        protected internal string nameColumnGeometry;
        /// <summary>
        /// Raw "Layer" connection parameter; parseConfigLayerName splits it into Table and
        /// nameDataset.
        /// </summary>
        protected internal string nameLayer;
        /// <summary>
        /// Dataset part of the layer parameter. It is empty when the parameter holds only a table
        /// name, and then macroTableCreate registers the class with a NULL dataset.
        /// </summary>
        protected internal string nameDataset;
        /// <summary>
        /// Name of the grid-index table, built at the end of macroConnect as Table, geometry column
        /// and getCmd(114) joined by underscores. It holds one row per feature with the feature's
        /// range of grid cells.
        /// </summary>
        protected internal string nameTableIndex;
        /// <summary>
        /// Set by setUp from the HasZ column. macroTableCreate resets it to false and writes it
        /// into the geometry-column catalog row.
        /// </summary>
        protected internal bool hasElevation;
        /// <summary>
        /// Z range read only when HasZ is true; it is written to the catalog by macroTableCreate
        /// through command 70.
        /// </summary>
        protected internal double ZLow;
        protected internal double ZHigh;
        /// <summary>
        /// Set by setUp from the HasM column. When true it also moves DefaultDimension to XYZM.
        /// </summary>
        protected internal bool hasMeasure;
        protected internal double MLow;
        protected internal double MHigh;
        /// <summary>
        /// True only when setUp found no index row whose four cell columns all hold Int32.MinValue.
        /// When false, cursorFirst never filters by grid cells.
        /// </summary>
        protected internal bool useIndex;
        /// <summary>
        /// Origin of the grid. A coordinate maps to a cell as floor((coordinate - origin) /
        /// idxGridSize), both in cursorFirst and when index rows are written.
        /// </summary>
        protected internal double idxOriginX;
        protected internal double idxOriginY;
        /// <summary>
        /// Cell edge length. Zero or less disables grid-filtered queries in cursorFirst and makes
        /// macroShapeUpdate write zero cells. macroMasterUpdate sets it after a rebuild.
        /// </summary>
        protected internal double idxGridSize;
        /// <summary>
        /// Feature count read at setUp. macroMasterUpdate rebuilds the index when the current count
        /// differs from it.
        /// </summary>
        protected internal int idxCount;
        /// <summary>
        /// False origins and unit scales of the spatial reference. setUp reads them with defaults
        /// of 0 for origins and 1 for scales, and macroTableCreate writes them into a new
        /// GDB_SpatialRefs row.
        /// </summary>
        protected internal double falseX;
        protected internal double falseY;
        protected internal double falseZ;
        protected internal double falseM;
        protected internal double scaleXY;
        protected internal double scaleZ;
        protected internal double scaleM;
        /// <summary>
        /// True when the feature-class catalog query fails but GDB_Items can be opened. It switches
        /// registration to a GDB_Items row and stops the creation of the older catalog tables and
        /// of the ObjectClasses and FieldInfo rows.
        /// </summary>
        protected internal bool isNewVersion;
        /// <summary>
        /// Spatial reference id that links the geometry-column catalog row to GDB_SpatialRefs.
        /// setUp reads it, and macroTableCreate takes it from an existing dataset or from a newly
        /// inserted reference.
        /// </summary>
        protected internal int srId;
        /// <summary>
        /// Set to -1 at the end of setUp.
        /// </summary>
        protected internal int fixGEOUID;
        /// <summary>
        /// Last uid handed out during an import. macroUpdateStart sets it to -1, so the next
        /// imported shape reloads it from macroUidLast. macroShapeUpdate then increments it for
        /// each imported row.
        /// </summary>
        protected internal long lastUid;

        /// <summary>
        /// Subclass decodes the geometry of the current query row on the cursor. readShape reads
        /// cursorSql[_cursor].currShape right after this call, so the decoded shape has to be left
        /// there.
        /// </summary>
        protected internal abstract void sqlQueryGetGeometry(
                                  Int64 _uid,
                                  DRAROVEL_ShapeType _type,
                                  int _cursor
                                );

        protected internal abstract String sqlQueryNameGEOUID(
                                  int _cursor
                                );

        /// <summary>
        /// Subclass returns the uid value of the current query row on the cursor. readShape and
        /// macroFetchRecord convert it with VarToInt32.
        /// </summary>
        protected internal abstract Object sqlQueryGetGEOUID(
                                  int _cursor
                                );

        /// <summary>
        /// Subclass starts a new row in _table on table slot _id; slot 0 serves the feature and
        /// spatial-reference tables and slot 1 the index table. Values are then set with
        /// macroTableSetField and stored by oGisDb.sqlTablePost.
        /// </summary>
        protected internal abstract void sqlTableAppend(int _id,
                                              String _table,
                                              DRAROVEL_ShapeType _type
                                           );

        /// <summary>
        /// Subclass positions table slot _id on the row of _table whose _uidCol equals _uidVal,
        /// ready for field updates and a post.
        /// </summary>
        protected internal abstract void sqlTableOpenWrite(int _id,
                                                 String _table,
                                                 String _uidCol,
                                                 Int64 _uidVal
                                              );

        /// <summary>
        /// Subclass writes the shape's geometry into column _name of the row open on slot _id.
        /// </summary>
        protected internal abstract void sqlTableSetGeometry(int _id,
                                               String _name,
                                               DRAROVEL_Shape _shp
                                            );

        protected internal String fget_TableMaster()
        {
            // Entry 96 is a plain table name with no macros, exposed through the TableMaster
            // property.
            return getCmd( 96 );
        }

        /// <summary>
        /// Cursor queries and macroFetchRecord select from this name, so setting FViewFeatures
        /// redirects reads while writes still target Table.
        /// </summary>
        protected internal override String fget_ViewFeatures()
        {
            if ( !IsStringEmpty( FViewFeatures ) )
                return FViewFeatures;
            else
                return Table;
        }

        /// <summary>
        /// Loads the shape for the current row of a cursor query. The uid comes from the subclass
        /// and the shape type from DefaultShapeType. The result then passes through getEdited, and
        /// cursorNext skips the row whenever that leaves currShape null.
        /// </summary>
        protected internal void readShape( int _cursor )
        {
            long  gid   = VarToInt32( sqlQueryGetGEOUID( _cursor ) );
            DRAROVEL_ShapeType curSubType =  DefaultShapeType ;
            sqlQueryGetGeometry( gid, curSubType, _cursor );
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape );
        }

        override protected internal void prepareCommandList()
        {
            // Entries are addressed only by index, so their order of assignment below does not
            // matter, but callers rely on each index keeping its meaning. macroConnect calls this
            // again after updating the dialect list for GEOMETRY and OBJECTID.
            initializeCommandList( 133 );

            // Entries 0 to 30 create the catalog tables. macroMasterCreate runs them one by one,
            // each followed by its own indexes.
            FSQLCommands[ 0]="CREATE TABLE GDB_AnnoSymbols(ID <#COUNTER#> NOT NULL,SYMBOL <#BLOB#>)";
            FSQLCommands[ 1]="CREATE TABLE GDB_AttrRules(RuleID <#INTEGER#> NOT NULL,Subtype <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,DomainName <#VARCHAR#>(255) NOT NULL)";
            FSQLCommands[ 2]="CREATE TABLE GDB_CodedDomains(DomainID <#INTEGER#> NOT NULL,CodedValues <#BLOB#> NOT NULL)";
            FSQLCommands[ 3]="CREATE TABLE GDB_DatabaseLocks(LockID <#COUNTER#> NOT NULL,LockType <#INTEGER#> NOT NULL,UserName <#TEXT#> NOT NULL,MachineName <#TEXT#> NOT NULL)";
            FSQLCommands[ 4]="CREATE TABLE GDB_DefaultValues(ClassID <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,Subtype <#INTEGER#> NOT NULL,DefaultNumber <#DOUBLE#>,DefaultString <#VARCHAR#>(255))";
            FSQLCommands[ 5]="CREATE TABLE GDB_Domains(ID <#COUNTER#> NOT NULL,Owner <#VARCHAR#>(255),DomainName <#VARCHAR#>(255) NOT NULL,DomainType <#INTEGER#> NOT NULL,Description <#VARCHAR#>(255),FieldType <#INTEGER#> NOT NULL,MergePolicy <#INTEGER#> NOT NULL,SplitPolicy <#INTEGER#> NOT NULL)";
            FSQLCommands[ 6]="CREATE TABLE GDB_EdgeConnRules(RuleID <#INTEGER#> NOT NULL,FromClassID <#INTEGER#> NOT NULL,FromSubtype <#INTEGER#> NOT NULL,ToClassID <#INTEGER#> NOT NULL,ToSubtype <#INTEGER#> NOT NULL,Junctions <#BLOB#> NOT NULL)";
            FSQLCommands[ 7]="CREATE TABLE GDB_Extensions(ID <#COUNTER#> NOT NULL,Name <#VARCHAR#>(255) NOT NULL,CLSID <#VARCHAR#>(255) NOT NULL)";
            FSQLCommands[ 8]="CREATE TABLE GDB_FeatureClasses(ObjectClassID <#INTEGER#> NOT NULL,FeatureType <#INTEGER#> NOT NULL,GeometryType <#INTEGER#> NOT NULL,ShapeField <#VARCHAR#>(255) NOT NULL,GeomNetworkID <#INTEGER#>,GraphID <#INTEGER#>)";
            FSQLCommands[ 9]="CREATE TABLE GDB_FeatureDataset(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,SRID <#INTEGER#> NOT NULL)";
            FSQLCommands[10]="CREATE TABLE GDB_FieldInfo(ClassID <#INTEGER#> NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,AliasName <#VARCHAR#>(255),ModelName <#VARCHAR#>(255),DefaultDomainName <#VARCHAR#>(255),DefaultValueString <#VARCHAR#>(255),DefaultValueNumber <#DOUBLE#>,IsRequired <#INTEGER#>,IsSubtypeFixed <#INTEGER#>,IsEditable <#INTEGER#>)";
            FSQLCommands[11]="CREATE TABLE GDB_GeomColumns(TableName <#VARCHAR#>(255) NOT NULL,FieldName <#VARCHAR#>(255) NOT NULL,ShapeType <#INTEGER#> NOT NULL,ExtentLeft <#DOUBLE#>,ExtentBottom <#DOUBLE#>,ExtentRight <#DOUBLE#>,ExtentTop <#DOUBLE#>,IdxOriginX <#DOUBLE#>,IdxOriginY <#DOUBLE#>,IdxGridSize <#DOUBLE#>,SRID <#INTEGER#> NOT NULL,HasZ <#BIT#> NOT NULL,HasM <#BIT#> NOT NULL,ZLow <#DOUBLE#>,ZHigh <#DOUBLE#>,MLow <#DOUBLE#>,MHigh <#DOUBLE#>)";
            FSQLCommands[12]="CREATE TABLE GDB_JnConnRules(RuleID <#INTEGER#> NOT NULL,EdgeClassID <#INTEGER#> NOT NULL,EdgeSubtype <#INTEGER#> NOT NULL,JunctionClassID <#INTEGER#> NOT NULL,JunctionSubtype <#INTEGER#> NOT NULL,EdgeMinCard <#INTEGER#> NOT NULL,EdgeMaxCard <#INTEGER#> NOT NULL,JunctionMinCard <#INTEGER#> NOT NULL,JunctionMaxCard <#INTEGER#> NOT NULL,IsDefault <#INTEGER#>)";
            FSQLCommands[13]="CREATE TABLE GDB_NetDatasets(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#> NOT NULL,Properties <#BLOB#>)";
            FSQLCommands[14]="CREATE TABLE GDB_ObjectClasses(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,AliasName <#VARCHAR#>(255),ModelName <#VARCHAR#>(255),CLSID <#VARCHAR#>(255) NOT NULL,EXTCLSID <#VARCHAR#>(255) NULL,EXTPROPS <#BLOB#>,DatasetID <#INTEGER#>,SubtypeField <#VARCHAR#>(255))";
            FSQLCommands[15]="CREATE TABLE GDB_RangeDomains(DomainID <#INTEGER#> NOT NULL,MinValue <#DOUBLE#> NOT NULL,MaxValue <#DOUBLE#> NOT NULL)";
            FSQLCommands[16]="CREATE TABLE GDB_RasterCatalogs(ObjectClassID <#INTEGER#> NOT NULL,RasterField <#VARCHAR#>(255),IsRasterDataset <#INTEGER#> NOT NULL)";
            FSQLCommands[17]="CREATE TABLE GDB_RelClasses(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,OriginClassID <#INTEGER#> NOT NULL,DestClassID <#INTEGER#> NOT NULL,ForwardLabel <#VARCHAR#>(255),BackwardLabel <#VARCHAR#>(255),Cardinality <#INTEGER#> NOT NULL,Notification <#INTEGER#> NOT NULL,IsComposite <#INTEGER#> NOT NULL,IsAttributed <#INTEGER#> NOT NULL,OriginPrimaryKey <#VARCHAR#>(255) NOT NULL,DestPrimaryKey <#VARCHAR#>(255) NOT NULL,OriginForeignKey <#VARCHAR#>(255) NOT NULL,DestForeignKey <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#>)";
            FSQLCommands[18]="CREATE TABLE GDB_RelRules(RuleID <#INTEGER#> NOT NULL,OriginSubtype <#INTEGER#> NOT NULL,OriginMinCard <#INTEGER#> NOT NULL,OriginMaxCard <#INTEGER#> NOT NULL,DestSubtype <#INTEGER#> NOT NULL,DestMinCard <#INTEGER#> NOT NULL,DestMaxCard <#INTEGER#> NOT NULL)";
            FSQLCommands[19]="CREATE TABLE GDB_ReleaseInfo(Major <#INTEGER#> NOT NULL,Minor <#INTEGER#> NOT NULL,Bugfix <#INTEGER#> NOT NULL)";
            FSQLCommands[20]="CREATE TABLE GDB_ReplicaDatasets(ID <#COUNTER#> NOT NULL,ReplicaID <#INTEGER#> NOT NULL,DatasetType <#INTEGER#> NOT NULL,DatasetID <#INTEGER#> NOT NULL,ParentOwner <#VARCHAR#>(255) NOT NULL,ParentDB <#VARCHAR#>(255))";
            FSQLCommands[21]="CREATE TABLE GDB_Replicas(ID <#COUNTER#> NOT NULL,Name <#VARCHAR#>(255) NOT NULL,Owner <#VARCHAR#>(255),Version <#VARCHAR#>(255)NOT NULL,ParentID <#INTEGER#> NOT NULL,RepDate <#SMALLDATETIME#> NOT NULL,DefQuery <#BLOB#> NOT NULL,RepGuid <#VARCHAR#>(255) NOT NULL,RepCInfo <#VARCHAR#>(255) NOT NULL,Role <#INTEGER#> NOT NULL)";
            FSQLCommands[22]="CREATE TABLE GDB_SpatialRefs(SRID <#COUNTER#> NOT NULL,SRTEXT <#TEXT#> NOT NULL,FalseX <#DOUBLE#>,FalseY <#DOUBLE#>,XYUnits <#DOUBLE#>,FalseZ <#DOUBLE#>,ZUnits <#DOUBLE#>,FalseM <#DOUBLE#>,MUnits <#DOUBLE#>)";
            FSQLCommands[23]="CREATE TABLE GDB_StringDomains(DomainID <#INTEGER#> NOT NULL,Format <#VARCHAR#>(255) NOT NULL)";
            FSQLCommands[24]="CREATE TABLE GDB_Subtypes(ID <#COUNTER#> NOT NULL,ClassID <#INTEGER#> NOT NULL,SubtypeCode <#INTEGER#> NOT NULL,SubtypeName <#VARCHAR#>(255) NOT NULL)";
            FSQLCommands[25]="CREATE TABLE GDB_Toolboxes(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,Alias <#VARCHAR#>(255),HelpFile <#VARCHAR#>(255),HelpContext <#INTEGER#>)";
            FSQLCommands[26]="CREATE TABLE GDB_TopoClasses(ClassID <#INTEGER#> NOT NULL,TopologyID <#INTEGER#> NOT NULL,Weight <#DOUBLE#> NOT NULL,XYRank <#INTEGER#> NOT NULL,ZRank <#INTEGER#> NOT NULL,EventsOnAnalyze <#INTEGER#> NOT NULL)";
            FSQLCommands[27]="CREATE TABLE GDB_TopoRules(RuleID <#INTEGER#> NOT NULL,OriginClassID <#INTEGER#> NOT NULL,OriginSubtype <#INTEGER#> NOT NULL,AllOriginSubtypes <#INTEGER#> NOT NULL,DestClassID <#INTEGER#> NOT NULL,DestSubtype <#INTEGER#> NOT NULL,AllDestSubtypes <#INTEGER#> NOT NULL,TopologyRuleType <#INTEGER#> NOT NULL,Name <#VARCHAR#>(255),RuleGUID <#VARCHAR#>(255) NOT NULL)";
            FSQLCommands[28]="CREATE TABLE GDB_Topologies(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetID <#INTEGER#> NOT NULL,Properties <#BLOB#>)";
            FSQLCommands[29]="CREATE TABLE GDB_UserMetadata(ID <#COUNTER#> NOT NULL,DatabaseName <#VARCHAR#>(255),Owner <#VARCHAR#>(255),Name <#VARCHAR#>(255) NOT NULL,DatasetType <#INTEGER#> NOT NULL,Xml <#BLOB#> NOT NULL)";
            FSQLCommands[30]="CREATE TABLE GDB_ValidRules(ID <#COUNTER#> NOT NULL,RuleType <#INTEGER#> NOT NULL,ClassID <#INTEGER#> NOT NULL,RuleCategory <#INTEGER#> NOT NULL,HelpString <#VARCHAR#>(255))";
            // Entries 31 to 33 create the feature table. 31 has only uid and geometry and serves
            // points, multipoints and unknown types; 32 adds Shape_Length for arcs; 33 adds
            // Shape_Area and Shape_Length for polygons.
            FSQLCommands[31]="CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
            FSQLCommands[32]="CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,<#Shape_Length#> <#DOUBLE#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
            FSQLCommands[33]="CREATE TABLE %s (<#OBJECTID#> <#COUNTER#> NOT NULL,<#Shape#> <#BLOB#>,<#Shape_Area#> <#DOUBLE#>,<#Shape_Length#> <#DOUBLE#>,CONSTRAINT FDO_OBJECTID UNIQUE (<#OBJECTID#>))";
            // Grid-index table: the indexed uid plus the inclusive minimum and maximum cell column
            // and row of the feature's extent.
            FSQLCommands[34]="CREATE TABLE %s (<#IndexedObjectID#> <#INTEGER#> NOT NULL,<#MinGX#> <#INTEGER#> NOT NULL,<#MinGY#> <#INTEGER#> NOT NULL,<#MaxGX#> <#INTEGER#> NOT NULL,<#MaxGY#> <#INTEGER#> NOT NULL)";
            FSQLCommands[35]="DROP TABLE <#IF_EXISTS#> %s";
            // Entries 36 to 38 look up a dataset by name, a feature class joined to its object
            // class, and a geometry-column row joined to its spatial reference. setUp reads all
            // table metadata from entry 38.
            FSQLCommands[36]="SELECT * FROM GDB_FeatureDataset WHERE <#NAME#>='%s'";
            FSQLCommands[37]="SELECT * FROM GDB_FeatureClasses <#GFC#>, GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";
            FSQLCommands[38]="SELECT * FROM GDB_GeomColumns <#GGC#> LEFT JOIN GDB_SpatialRefs <#GSR#> ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#> WHERE <#GGC#>.TableName='%s'";
            // Finds the uid column of a class: a field that is required, not editable, not named
            // like the geometry column prefix, and neither Shape_Area nor Shape_Length.
            FSQLCommands[40]="SELECT * FROM GDB_ObjectClasses <#GOC#>, GDB_FieldInfo <#GFI#> WHERE <#NAME#>='%s' AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#> AND <#GFI#>.<#ISREQUIRED#>=1 AND <#GFI#>.<#ISEDITABLE#>=0 AND <#GFI#>.<#FIELDNAME#> NOT LIKE '%s*' AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Area#>' AND <#GFI#>.<#FIELDNAME#> NOT LIKE '<#Shape_Length#>' AND <#GFI#>.<#CLASSID#>=<#GOC#>.<#ID#>";
            // Lists every registered geometry table with its shape-type code, for
            // GetAvailableLayers.
            FSQLCommands[39]="SELECT <#GGC#>.TableName, <#GGC#>.ShapeType FROM GDB_GeomColumns <#GGC#> LEFT JOIN GDB_SpatialRefs <#GSR#> ON <#GGC#>.<#SRID#>=<#GSR#>.<#SRID#> ";
            // Entries 41 to 43 return one value aliased as <#ID#>: the largest uid, the largest
            // SRID, and the row count. Callers read it back through getCmd(115).
            FSQLCommands[41]="SELECT <#MAX#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
            FSQLCommands[42]="SELECT <#MAX#>(<#SRID#>) <#AS#> <#ID#> FROM GDB_SPATIALREFS";
            FSQLCommands[43]="SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
            // Entries 44 to 46 select all rows, rows matching a filter, or the row whose column
            // equals an integer.
            FSQLCommands[44]="SELECT * FROM %s";
            FSQLCommands[45]="SELECT * FROM %s WHERE %s";
            FSQLCommands[46]="SELECT * FROM %s WHERE %s=%d";
            // Grid-windowed reads: a feature row is returned when its index row's cell range
            // overlaps the window, from MaxGX >= left cell through MinGY <= top cell. 47 orders by
            // uid; 48 adds a filter and a caller-chosen order.
            FSQLCommands[47]="SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE <#MAXGX#>>=%d AND <#MINGX#><=%d AND <#MAXGY#>>=%d AND <#MINGY#><=%d AND (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) ORDER BY <#GEO#>.<#OBJECTID#>";
            FSQLCommands[48]="SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (%s) AND <#MAXGX#>>=%d AND <#MINGX#><=%d AND <#MAXGY#>>=%d AND <#MINGY#><=%d AND (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) ORDER BY %s";
            // Entries 49 to 51 read without a cell window: 49 reads the feature table alone, while
            // 50 and 51 join the index table and so return only features that have an index row.
            FSQLCommands[49]="SELECT * FROM %s <#GEO#> ORDER BY <#GEO#>.<#OBJECTID#>";
            FSQLCommands[50]="SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>)  ORDER BY %s";
            FSQLCommands[51]="SELECT <#GEO#>.* FROM %s <#GEO#>, %s <#IDX#> WHERE (<#GEO#>.<#OBJECTID#>=<#IDX#>.<#INDEXEDOBJECTID#>) AND (%s)  ORDER BY %s";
            // Entries 52 to 60 delete a single row, all rows, or catalog rows. 54 to 56 reach
            // field and feature-class rows through a subquery on the object-class name.
            FSQLCommands[52]="DELETE FROM %s WHERE %s=%d";
            FSQLCommands[53]="DELETE FROM %s";
            FSQLCommands[54]="DELETE FROM GDB_FieldInfo WHERE CLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s') AND <#FIELDNAME#>='%s'";
            FSQLCommands[55]="DELETE FROM GDB_FeatureClasses WHERE OBJECTCLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s')";
            FSQLCommands[56]="DELETE FROM GDB_FieldInfo WHERE CLASSID in(SELECT <#ID#> FROM GDB_OBJECTCLASSES WHERE <#NAME#>='%s')";
            FSQLCommands[57]="DELETE FROM GDB_GeomColumns WHERE TABLENAME='%s'";
            FSQLCommands[58]="DELETE FROM GDB_Items WHERE NAME='%s'";
            FSQLCommands[59]="DELETE FROM GDB_UserMetadata WHERE NAME='%s'";
            FSQLCommands[60]="DELETE FROM GDB_ObjectClasses WHERE NAME='%s'";
            // Catalog inserts. 67 and 68 take their ids from rows matched by name, so the dataset
            // and object-class rows must exist before they run.
            FSQLCommands[65]="INSERT INTO GDB_FeatureDataset(Name,SRID)VALUES('%s',%d)";
            FSQLCommands[66]="INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)VALUES('%s','%s',%s)";
            FSQLCommands[67]="INSERT INTO GDB_ObjectClasses(Name,CLSID,DatasetID)SELECT '%s','%s',<#ID#> FROM GDB_FeatureDataset WHERE (<#NAME#>='%s')";
            FSQLCommands[68]="INSERT INTO GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)SELECT <#ID#>,%d,%d,'%s' FROM GDB_ObjectClasses WHERE (<#NAME#>='%s')";
            FSQLCommands[69]="INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,%s,%s,%s,%s,%s,%s,%s,%d,%d,%d)";
            FSQLCommands[70]="INSERT INTO GDB_GeomColumns VALUES('%s','%s',%d,%s,%s,%s,%s,%s,%s,%s,%d,%d,%d,%s,%s,%s,%s)";
            FSQLCommands[71]="INSERT INTO GDB_Items(UUID,Type,Name,PhysicalName,Path,DatasetSubtype1,DatasetSubtype2,DatasetInfo1,DatasetInfo2,URL,Definition,Documentation,ItemInfo,Properties,Defaults,Shape) VALUES('%s','%s','%s','%s','%s',%d,%d,'%s',%s,%s,%s,%s,%s,%d,%s,%s)";
            FSQLCommands[72]="INSERT INTO GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)SELECT <#ID#>,'%s','%s','%s',%d,%d,%d FROM GDB_ObjectClasses WHERE (<#NAME#>='%s')";
            // Fallback insert of a spatial reference used when the table-slot insert fails.
            // macroTableCreate then reads the new SRID with entry 42.
            FSQLCommands[64]="INSERT INTO GDB_SpatialRefs(<#SRTEXT#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>)VALUES('%s',%s,%s,%s,%s,%s,%s,%s)";
            // Rewrites shape type, extent and grid parameters of a geometry-column row;
            // macroMasterUpdate runs it after every save.
            FSQLCommands[61]="UPDATE GDB_GeomColumns SET ShapeType=%d, ExtentLeft=%s,ExtentBottom=%s,ExtentRight=%s,ExtentTop=%s, IdxOriginX=%s,IdxOriginY=%s,IdxGridSize=%s WHERE <#TABLENAME#>='%s'";
            // Entries 62 and 63 form a parameterised UPDATE, in which each :name stands for a
            // named parameter.
            FSQLCommands[62]="<#GEOMETRY#>=:<#GEOMETRY#>";
            FSQLCommands[63]="UPDATE %s SET %s WHERE %s=:%s";
            // Entries 73 to 80 are matching column and :parameter lists for prepareAppendCommand:
            // plain, with length, with area and length, and for the index table.
            FSQLCommands[73]="<#OBJECTID#>,<#GEOMETRY#>";
            FSQLCommands[74]=":<#OBJECTID#>,:<#GEOMETRY#>";
            FSQLCommands[75]="<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_LENGTH#>";
            FSQLCommands[76]=":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_LENGTH#>";
            FSQLCommands[77]="<#OBJECTID#>,<#GEOMETRY#>,<#SHAPE_AREA#>,<#SHAPE_LENGTH#>";
            FSQLCommands[78]=":<#OBJECTID#>,:<#GEOMETRY#>,:<#SHAPE_AREA#>,:<#SHAPE_LENGTH#>";
            FSQLCommands[79]="<#INDEXEDOBJECTID#>,<#MINGX#>,<#MINGY#>,<#MAXGX#>,<#MAXGY#>";
            FSQLCommands[80]=":<#INDEXEDOBJECTID#>,:<#MINGX#>,:<#MINGY#>,:<#MAXGX#>,:<#MAXGY#>";
            // Executed only right after the release-info table is created, so an existing table
            // does not receive a second row.
            FSQLCommands[81]="INSERT INTO GDB_ReleaseInfo ( Major,Minor,Bugfix ) VALUES ( 2,0,1 )";
            // Entries 82 to 90 form an INSERT template and ALTER TABLE forms for dropping,
            // widening and adding columns of each field type.
            FSQLCommands[82]="INSERT INTO %s ( %s ) VALUES ( %s )";
            FSQLCommands[83]="ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
            FSQLCommands[84]="ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
            FSQLCommands[85]="ALTER TABLE %s ADD %s <#CLOB#>";
            FSQLCommands[86]="ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
            FSQLCommands[87]="ALTER TABLE %s ADD %s <#DATE#>";
            FSQLCommands[88]="ALTER TABLE %s ADD %s <#LOGICAL#>";
            FSQLCommands[89]="ALTER TABLE %s ADD %s <#INTEGER#>";
            FSQLCommands[90]="ALTER TABLE %s ADD %s <#DOUBLE#>";
            FSQLCommands[91]="<#POSTRESTRUCTURE#>";
            // 92 builds an equality filter and 93 an inclusive range filter; GetShape uses 93 on
            // GIS_UID.
            FSQLCommands[92]="%s=%d";
            FSQLCommands[93]="(%s>=%d) and (%s<=%d)";
            // Limits consulted by macroTableAlter: 94 is the longest column name, 95 the longest
            // text stored as VARCHAR.
            FSQLCommands[94]="<#MAX_NAMELENGTH#>";
            FSQLCommands[95]="<#MAX_TEXTLENGTH#>";
            // Entries 96 to 129 are single names. getCmd returns them when a field, column or
            // alias name is needed on its own.
            FSQLCommands[96]="GDB_FeatureClasses";
            FSQLCommands[97]="<#MINGX#>";
            FSQLCommands[98]="<#MAXGX#>";
            FSQLCommands[99]="<#MINGY#>";
            FSQLCommands[100]="<#MAXGY#>";
            FSQLCommands[101]="<#EXTENTLEFT#>";
            FSQLCommands[102]="<#EXTENTRIGHT#>";
            FSQLCommands[103]="<#EXTENTBOTTOM#>";
            FSQLCommands[105]="<#IDXORIGINX#>";
            FSQLCommands[106]="<#IDXORIGINY#>";
            FSQLCommands[107]="<#IDXGRIDSIZE#>";
            FSQLCommands[104]="<#EXTENTTOP#>";
            FSQLCommands[108]="<#SHAPETYPE#>";
            FSQLCommands[111]="<#OBJECTID#>";
            FSQLCommands[112]="<#INDEXEDOBJECTID#>";
            FSQLCommands[113]="<#GEOMETRY#>";
            FSQLCommands[114]="<#Index#>";
            FSQLCommands[115]="<#ID#>";
            FSQLCommands[116]="<#Shape#>";
            FSQLCommands[117]="<#Shape_Length#>";
            FSQLCommands[118]="<#Shape_Area#>";
            FSQLCommands[119]="<#GEO#>";
            FSQLCommands[120]="<#SRID#>";
            FSQLCommands[121]="<#GGC#>.<#SRID#>";
            FSQLCommands[122]="<#SRTEXT#>";
            FSQLCommands[123]="<#FALSEX#>";
            FSQLCommands[124]="<#FALSEY#>";
            FSQLCommands[125]="<#FALSEZ#>";
            FSQLCommands[126]="<#FALSEM#>";
            FSQLCommands[127]="<#XYUNITS#>";
            FSQLCommands[128]="<#ZUNITS#>";
            FSQLCommands[129]="<#MUNITS#>";
            FSQLCommands[109]="<#SHAPEFIELD#>";
            FSQLCommands[110]="<#FIELDNAME#>";
            // Index creation: 131 and 133 are unique, while 132 and 133 add WITH IGNORE NULL.
            FSQLCommands[130]="CREATE INDEX %s ON %s (%s)";
            FSQLCommands[131]="CREATE UNIQUE INDEX %s ON %s (%s)";
            FSQLCommands[132]="CREATE INDEX %s ON %s (%s) WITH IGNORE NULL";
            FSQLCommands[133]="CREATE UNIQUE INDEX %s ON %s (%s) WITH IGNORE NULL";

            finalizeCommandList();
        }

        /// <summary>
        /// Returns the uid column bare for 0 or qualified with the &lt;#GEO#&gt; alias for 1, which
        /// is the form the joined cursor queries need; any other value gives null.
        /// </summary>
        protected internal String getCmdGEOUID( int _id )
        {
            String result = null;

            if ( _id == 0 )
                result = getCmd( 111 );
            else if ( _id == 1 )
                result = getCmd(119) + "." + getCmd( 111 );

            return result;
        }

        protected internal String getCmdSHAPETYPE()
        {
            return getCmd( 108 );
        }

        /// <summary>
        /// Returns the index-table column for the lowest grid column, not a coordinate column.
        /// </summary>
        protected internal String getCmdXMIN()
        {
            return getCmd( 97 );
        }

        protected internal String getCmdYMIN()
        {
            return getCmd( 99 );
        }

        protected internal String getCmdGEOMETRY()
        {
            return getCmd( 113 );
        }

        /// <summary>
        /// Builds an INSERT with named parameters for table slot use. For the index table the five
        /// cell columns are used. For the feature table the fixed columns depend on the shape type,
        /// then every field flagged Saved adds "name" to the column list and ":name" to the values.
        /// Example: an Arc layer with saved fields NAME and POP gives columns ending in
        /// &lt;#SHAPE_LENGTH#&gt;,NAME,POP and values ending in :&lt;#SHAPE_LENGTH#&gt;,:NAME,:POP.
        /// Any other table leaves both lists null.
        /// </summary>
        protected internal String prepareAppendCommand( String    _table,
                                          DRAROVEL_ShapeType _type
                                       )
        {
            int i;
            String flds = null;
            String vals = null;

            if ( _table == nameTableIndex ) {
                flds = getCmd( 79 );
                vals = getCmd( 80 );
            }
            else if ( _table == Table ) {
                if ( _type == DRAROVEL_ShapeType.Arc ) {
                    flds = getCmd( 75 );
                    vals = getCmd( 76 );
                }
                else if ( _type == DRAROVEL_ShapeType.Polygon ) {
                    flds = getCmd( 77 );
                    vals = getCmd( 78 );
                }
                else {
                    flds = getCmd( 73 );
                    vals = getCmd( 74 );
                }
                // Fields not flagged Saved have no column in the table and are left out.
                for ( i = 0; i <= Fields.Count - 1; i++ ) {
                    if ( ( FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved ) 
                         ==0 
                       ) 
                        continue;
                    // The comma is added only after something already exists, so the list never
                    // starts with one.
                    if ( !IsStringEmpty( flds ) )
                        flds += ",";
                    flds += FieldInfo(i).ExportName;
                    if ( !IsStringEmpty( vals ) )
                        vals += ",";
                    vals += ":" + FieldInfo(i).ExportName;
                }
            }

           return Format( getCmd( 82 ), _table, flds, vals );
        }

        /// <summary>
        /// Builds an UPDATE keyed by a named parameter for _column. For the feature table it sets
        /// only the geometry parameter; for any other table it sets every saved field to its :name
        /// parameter.
        /// </summary>
        protected internal String prepareUpdateCommand( String _table,
                                          String _column
                                       )
        {
            int i;
            String flds = "";

            if ( _table == Table )
                flds = getCmd( 62 );
            else
            {
                for ( i = 0; i <= Fields.Count - 1; i++ ) {
                    if ( ( FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved ) 
                         ==0 
                       ) 
                        continue;
                    if ( !IsStringEmpty( flds ) )
                        flds += ",";
                    flds += FieldInfo(i).ExportName + "=:" +
                            FieldInfo(i).ExportName;
                }
            }

            return Format( getCmd( 63 ),
                _table,
                flds,
                _column,
                _column
            );
        }

        /// <summary>
        /// Returns a plain SELECT when the filter is empty or null, otherwise wraps the filter in a
        /// WHERE.
        /// </summary>
        protected internal String prepareSelectCommand( String _table,
                                          String _filter
                                       )
        {
            if ( !IsStringEmpty( _filter ) )
                return Format( getCmd( 45 ), _table, _filter );
            else
                return Format( getCmd( 44 ), _table );
        }

        /// <summary>
        /// Builds a "column=uid" filter: the uid column for the feature table, falling back to
        /// getCmd(111) when it is unset, or the indexed-object column for the index table. Example:
        /// nameColumnUID OBJECTID and uid 42 give "OBJECTID=42". Any other table yields an empty
        /// string.
        /// </summary>
        protected internal String prepareFilterUid( String _table,
                                      Int64  _uid
                                    )
        {
            if ( _table == Table )
            {
                if ( IsStringEmpty( nameColumnUID ) )
                    return Format( getCmd( 92 ), getCmd( 111 ), _uid );
                else
                    return Format( getCmd( 92 ), nameColumnUID, _uid );
            }
            else if ( _table == nameTableIndex )
                return Format( getCmd( 92 ), getCmd( 112 ), _uid );
            else
                return "";
        }

        override protected internal void macroConnect()
        {
            initializeConnect( true );

            // The layer name must be parsed before any query, because every catalog lookup below
            // uses Table.
            nameLayer = FSQLParameters.get_Values( "Layer" );

            // Only an engine that passes the IsMsJet check is accepted. Any other engine fails
            // with an unsupported-dialect error naming the ENGINE value.
            if ( !oGisDb.IsMsJet )
                throw new EGIS_Exception(
                        _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ),
                        FSQLDialectList.get_Values( "ENGINE" ),
                        0
                      );

            parseConfigLayerName();

            try {
                // Opens the connection in the folder chosen by sqlBaseFolder with the layer's
                // parameters. Any failure from here on is reported as a layer SQL error by the
                // outer catch.
                oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ),
                                   FSQLParameters
                                 );
                try {
                    // Looks the table up in the feature-class and object-class catalog. An
                    // exception here, typically when those tables do not exist, sends control to
                    // the GDB_Items probe.
                    oGisDb.sqlQueryOpen( Format( getCmd( 37 ), sqlQuote( Table ) ), 0 );
                    if ( !oGisDb.sqlQueryEof( 0 ) )
                        nameColumnGeometry =
                            VarToString(
                                oGisDb.sqlQueryGetField( getCmd( 109 ), 0 )
                              );
                    oGisDb.sqlQueryClose( 0 );
                    // Reached only when the older catalog could be queried, even if the table was
                    // not found in it.
                    isNewVersion      = false;
                }
                catch ( Exception )
                {
                    // Closed first because the failed query may have left cursor 0 open.
                    oGisDb.sqlQueryClose( 0 );
                    try
                    {
                        // Merely opening GDB_Items is enough to select the newer catalog style; if
                        // that also fails, isNewVersion stays false.
                        oGisDb.sqlQueryOpen( Format( getCmd( 44 ),
                                                     "GDB_Items"
                                                    ),
                                             0
                                           );
                        isNewVersion      = true;
                        oGisDb.sqlQueryClose( 0 );
                    }
                    catch ( Exception )
                    {
                        oGisDb.sqlQueryClose( 0 );
                        isNewVersion      = false;
                    }
                }

                // Default geometry column when the catalog gave none.
                if ( IsStringEmpty( nameColumnGeometry ) )
                    nameColumnGeometry = getCmd( 116 );
                // Makes the <#GEOMETRY#> macro expand to the detected column. updateDialectList
                // drops the mapping when the name equals the value.
                updateDialectList( "GEOMETRY", nameColumnGeometry );
                try
                {
                    // The uid column is looked up only in the older catalog, through command 40.
                    // Errors are swallowed, and the default below then applies.
                    if ( !isNewVersion ) {
                        oGisDb.sqlQueryOpen( Format( getCmd( 40 ),
                                                     sqlQuote( Table ),
                                                     sqlQuote( nameColumnGeometry )
                                                    ),
                                             0
                                           );
                        if ( !oGisDb.sqlQueryEof( 0 ) )
                            nameColumnUID =
                                VarToString(
                                    oGisDb.sqlQueryGetField(
                                              getCmd( 110 ),
                                              0
                                            )
                                  );
                        oGisDb.sqlQueryClose( 0 );
                    }
                }
                catch ( Exception )
                {
                    oGisDb.sqlQueryClose( 0 );
                }

                // Default uid column when the catalog lookup found nothing.
                if ( IsStringEmpty( nameColumnUID ) )
                    nameColumnUID = getCmd( 111 );
                updateDialectList( "OBJECTID", nameColumnUID );

                // Rebuilds the command table now that GEOMETRY and OBJECTID map to the detected
                // columns.
                prepareCommandList();

                // Example: Table "roads" and geometry column "Shape" give "roads_Shape_" followed
                // by getCmd(114).
                nameTableIndex = Format( "%s_%s_%s",
                    Table,
                    nameColumnGeometry,
                    getCmd( 114 )
                );
            }
            catch ( Exception E )
            {
                // The error names the table when no path is set, otherwise the path as returned by
                // GetSafeSQLPath, followed by the original message.
                if ( IsStringEmpty( Path ) )
                    throw new EGIS_Exception(
                              _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                              Format( "%s; %s", Table, E.Message ),
                              0
                            );
                else
                    throw new EGIS_Exception(
                              _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                              Format( "%s; %s", GetSafeSQLPath( Path ), E.Message ),
                              0
                            );
            }
        }

        override protected internal void macroDisconnect()
        {
            // Closes query cursors 0 and 1 and table slots 0 and 1 before disconnecting. Higher
            // cursor numbers are released one by one in cursorClose.
            for ( int i = 0; i <= 1; i++ )
                oGisDb.sqlQueryClose( i );
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );

            oGisDb.sqlDisconnect();
        }

        override protected internal void macroUpdateStart()
        {
            // Forces the next imported shape in macroShapeUpdate to re-read the largest uid from
            // the table instead of continuing a stale count.
            lastUid = -1;

            oGisDb.sqlTransactGlobalUpdateStart();
        }

        override protected internal void macroUpdateEnd()
        {
            // Both table slots are closed before the commit so pending rows on them are not left
            // open.
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );

            oGisDb.sqlTransactGlobalUpdateCommit();
        }

        virtual protected internal void macroMasterCreate()
        {
            // Skipped for read-only layers and for the newer catalog style, where these tables are
            // not created.
            if ( IsReadOnly || isNewVersion )
                return;

            oGisDb.sqlTransactRestructStart();
            try
            {
                // Each catalog table has its own try block. A CREATE that fails, for example
                // because the table exists, skips only that table's indexes and the others still
                // run.
                try {
                    oGisDb.sqlExec( getCmd( 0 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_AnnoSymbols",
                                            "ID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 1 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "AttributeRuleByRuleId",
                                            "GDB_AttrRules",
                                            "RuleID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 2 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "ValueDomainByID",
                                            "GDB_CodedDomains",
                                            "DomainID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 3 ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "LockID_Index",
                                            "GDB_DatabaseLocks",
                                            "LockID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 4 ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "ValuesClassByID",
                                            "GDB_DefaultValues",
                                            "ClassID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 5 ) );
                    // Domain names are unique per owner, and rows with NULL in the key are ignored
                    // by the index.
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "DomainByName",
                                            "GDB_Domains",
                                            "DomainName,Owner"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Domains",
                                            "ID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 6 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "EdgeConnRuleByRuleID",
                                            "GDB_EdgeConnRules",
                                            "RuleID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 7 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "ExtensionsByCLSID",
                                            "GDB_Extensions",
                                            "CLSID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "ExtensionsByName",
                                            "GDB_Extensions",
                                            "Name"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Extensions",
                                            "ID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 8 ) );
                    oGisDb.sqlExec( Format( getCmd(132),
                                            "FeatureClassByGeomNetworkID",
                                            "GDB_FeatureClasses",
                                            "GeomNetworkID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(132),
                                            "FeatureClassByGraphID",
                                            "GDB_FeatureClasses",
                                            "GraphID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FeatureClassByObjectClassID",
                                            "GDB_FeatureClasses",
                                            "ObjectClassID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 9 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_FeatureDataset",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "FeatureDatasetByName",
                                            "GDB_FeatureDataset",
                                            "Name,Owner,DatabaseName"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "FeatureDatasetBySRID",
                                            "GDB_FeatureDataset",
                                            "SRID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 10 ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "FieldInfoByClassId",
                                            "GDB_FieldInfo",
                                            "ClassID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "FieldInfoByFieldName",
                                            "GDB_FieldInfo",
                                            "FieldName"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 11 ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "SRID_Index",
                                            "GDB_GeomColumns",
                                            "SRID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "TableName_Index",
                                            "GDB_GeomColumns",
                                            "TableName"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 12 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "JnConnRuleByRuleID",
                                            "GDB_JnConnRules",
                                            "RuleID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 13 ) );
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "ByName",
                                            "GDB_NetDatasets",
                                            "Name,Owner,DatabaseName"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_NetDatasets",
                                            "ID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 14 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_ObjectClasses",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(132),
                                            "ObjectClassByDatasetID",
                                            "GDB_ObjectClasses",
                                            "DatasetID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(132),
                                            "ObjectClassByModelName",
                                            "GDB_ObjectClasses",
                                            "ModelName"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "ObjectClassByName",
                                            "GDB_ObjectClasses",
                                            "Name,Owner,DatabaseName"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 15 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "RangeDomainByID",
                                            "GDB_RangeDomains",
                                            "DomainID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 16 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "RasterCatalogByObjectClassID",
                                            "GDB_RasterCatalogs",
                                            "ObjectClassID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 17 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_RelClasses",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "ObjectClassByName",
                                            "GDB_RelClasses",
                                            "Name,Owner,DatabaseName"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    // The release-info row is inserted only when its table was just created,
                    // because an existing table makes the CREATE throw first.
                    oGisDb.sqlExec( getCmd( 19 ) );
                    oGisDb.sqlExec( getCmd( 81 ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 18 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "RelationshipRuleByRuleID",
                                            "GDB_RelRules",
                                            "RuleID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 20 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_ReplicaDatasets",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "ReplicasById",
                                            "GDB_ReplicaDatasets",
                                            "ReplicaID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 21 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Replicas",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "ReplicasByName",
                                            "GDB_Replicas",
                                            "Name"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 22 ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "SRID_Index",
                                            "GDB_SpatialRefs",
                                            "SRID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 23 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "StringDomainByID",
                                            "GDB_StringDomains",
                                            "DomainID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 24 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Subtypes",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "SubtypeByClassByID",
                                            "GDB_Subtypes",
                                            "ClassID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 25 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Toolboxes",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "ToolboxesByName",
                                            "GDB_Toolboxes",
                                            "Name"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 26 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "TopologyClassByClassID",
                                            "GDB_TopoClasses",
                                            "ClassID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "TopologyClassByTopologyID",
                                            "GDB_TopoClasses",
                                            "TopologyID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 28 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_Topologies",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(130),
                                            "TopologyByDatasetID",
                                            "GDB_Topologies",
                                            "DatasetID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "TopologyByID",
                                            "GDB_Topologies",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "TopologyByName",
                                            "GDB_Topologies",
                                            "Name"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 27 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "TopologyRuleByGUID",
                                            "GDB_TopoRules",
                                            "RuleGUID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "TopologyRuleByRuleID",
                                            "GDB_TopoRules",
                                            "RuleID"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 29 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_UserMetadata",
                                            "ID"
                    ) );
                    oGisDb.sqlExec( Format( getCmd(133),
                                            "UserMetadataByName",
                                            "GDB_UserMetadata",
                                            "Name,Owner,DatabaseName,DatasetType"
                    ) );
                }
                catch ( Exception )
                {

                }
                try {
                    oGisDb.sqlExec( getCmd( 30 ) );
                    oGisDb.sqlExec( Format( getCmd(131),
                                            "FDO_ID",
                                            "GDB_ValidRules",
                                            "ID"
                    ) );
                }
                catch ( Exception )
                {

                }
            }
            finally
            {
                // Commits the restructure transaction even when an unexpected exception escapes
                // the blocks above.
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Records the saved type, then rebuilds the grid index when the row count changed or the
        /// new extent is not inside the layer's Extent, and finally rewrites the catalog row with
        /// shape code, extent and grid values. Callers pass the extent gathered during a save or
        /// import.
        /// </summary>
        override protected internal void macroMasterUpdate( DRAROVEL_Extent    _extent,
                                              DRAROVEL_ShapeType _type,
                                              String         _name,
                                              DRAROVEL_DimensionType _dim
                                           )
        {
            int             r, count;
            double          cellSize;
            uint            i;
            long            lastUid;
            bool            breakGlobal;
            DRAROVEL_Extent     cExtent, ext;

            if ( IsReadOnly )
                return;

            // The saved type becomes one of the supported types and the layer's default type.
            FSupportedShapes |= _type;
            DefaultShapeType  = _type;

            // The rebuild below reuses query cursor 0 and table slots 0 and 1, so anything left
            // open on them is closed first.
            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );

            try
            {
                oGisDb.sqlQueryOpen(
                  Format( getCmd( 43 ), Table ),
                  0
                );
                // A count that cannot be read becomes 0, and that skips the rebuild.
                try
                {
                    count           = VarToInt32(
                                          oGisDb.sqlQueryGetField(
                                              getCmd( 115 ),
                                              0
                                          )
                                        );
                }
                catch ( Exception )
                {
                    count           = 0;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }

            // Rebuild only when there are rows and either the count differs from the one seen at
            // setUp or the extent has grown beyond Extent.
            if ( ( ( idxCount != count ) || !GisIsContainExtent( Extent, _extent ) ) &&
                 ( count > 0 )
               )
            {
              // Cell size gives about one feature per cell on average. Example: an extent of 1000
              // by 500 with 5000 features gives sqrt(500000 / 5000) = 10.
              cellSize     = Sqrt((_extent.XMax-_extent.XMin)*
                                  (_extent.YMax-_extent.YMin)/
                                   count
                                 );

              // A zero-area extent, such as features all on one line, gives a cell size of 0 and
              // the index is left unchanged.
              if ( cellSize > 0 )
              {
                  i = 0;

                  // Used only as the total for progress reports.
                  lastUid = GetLastUid();

                  breakGlobal = false;

                  // Opens the global update transaction that macroUpdateEnd commits in the finally
                  // block; it also resets the lastUid field to -1.
                  macroUpdateStart();
                  try
                  {
                      // With the join disabled, cursorFirst reads through command 49, which does
                      // not touch the index table being emptied and refilled.
                      cursorSql[0].disableJoin = true;
                      // Empties the whole index table before refilling it.
                      oGisDb.sqlExec(
                          Format( getCmd( 53 ), nameTableIndex )
                      );
                      // Walks every non-deleted shape in the layer.
                      cursorFirst( 0,
                                   false,
                                   GisWholeWorld(),
                                   "",
                                   null,
                                   "",
                                   true
                                 );
                      while ( !cursorEof( 0 ) )
                      {
                        try {
                            // Null or deleted shapes get no index row but still count toward
                            // progress.
                            if ((cursorShape(0)!=null)&&
                                (!cursorShape(0).IsDeleted)
                               )
                            {
                              sqlTableAppend( 1, nameTableIndex, _type );
                              ext = cursorShape(0).Extent;
                              // Example: with origin 0 and cell size 10, an extent from x 25 to 47
                              // covers cells 2 to 4.
                              cExtent.XMin    = FloorS((ext.XMin - idxOriginX)/cellSize);
                              ext = cursorShape(0).Extent;
                              cExtent.XMax    = FloorS((ext.XMax - idxOriginX)/cellSize);
                              ext = cursorShape(0).Extent;
                              cExtent.YMin    = FloorS((ext.YMin - idxOriginY)/cellSize);
                              ext = cursorShape(0).Extent;
                              cExtent.YMax    = FloorS((ext.YMax - idxOriginY)/cellSize);

                              macroTableSetField(
                                    1,
                                    getCmd( 112 ),
                                    cursorShape(0).Uid
                                  );
                              macroTableSetField(
                                  1,
                                  getCmd( 97 ),
                                  TruncS( cExtent.XMin )
                                );
                              macroTableSetField(
                                  1,
                                  getCmd( 98 ),
                                  TruncS( cExtent.XMax )
                                );
                              macroTableSetField(
                                  1,
                                  getCmd( 99 ),
                                  TruncS( cExtent.YMin )
                                );
                              macroTableSetField(
                                  1,
                                  getCmd( 100 ),
                                  TruncS( cExtent.YMax )
                                );
                              oGisDb.sqlTablePost( 1 );
                            }
                            i++;
                            // Progress is reported at the 1st, 101st, 201st shape and so on, and
                            // the rebuild stops if the handler asks to break.
                            if ( i % 100 == 1 )
                            {
                                breakGlobal = RaiseBusyShake( this,
                                                              cursorShape(0).Uid,
                                                              lastUid
                                                            );
                                if ( breakGlobal )
                                    break;
                            }

                        }
                        finally {
                            // Runs in a finally so the cursor also advances after a break, and
                            // when a row throws before the exception leaves the loop.
                            cursorNext( 0 );
                        }
                      }
                  }
                  finally
                  {
                      // Commits the index rows written so far, even after a break, and stores the
                      // new cell size. idxOriginX and idxOriginY are not changed here.
                      macroUpdateEnd();
                      idxGridSize           = cellSize;
                      cursorSql[0].disableJoin = false;
                  }
              }
            }

            // Maps the layer type to the catalog code written below: point 1, multipoint 2, arc 3,
            // polygon 4; any other type is written as 1.
            switch ( _type )
            {
                case DRAROVEL_ShapeType.Point:
                    r              = 1;
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    r              = 2;
                    break;
                case DRAROVEL_ShapeType.Arc:
                    r              = 3;
                    break;
                case DRAROVEL_ShapeType.Polygon:
                    r              = 4;
                    break;
                default:
                    r              = 1;
                    break;
            }

            try {
                // Errors are ignored, so a missing catalog row leaves the layer saved but without
                // updated metadata.
                oGisDb.sqlExec(
                          Format(getCmd(61),
                                 r,
                                 DotFloatToStr( _extent.XMin ),
                                 DotFloatToStr( _extent.YMin ),
                                 DotFloatToStr( _extent.XMax ),
                                 DotFloatToStr( _extent.YMax ),
                                 DotFloatToStr( idxOriginX ),
                                 DotFloatToStr( idxOriginY ),
                                 DotFloatToStr( idxGridSize ),
                                 sqlQuote( Table )
                                )
                      );
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Creates the feature and index tables, a spatial reference, the catalog registration and
        /// the geometry-column row for the current Table. Creation failures are ignored so existing
        /// objects are reused; a failure during registration falls back to macroMasterUpdate.
        /// </summary>
        virtual protected internal void macroTableCreate( DRAROVEL_Extent     _extent,
                                            DRAROVEL_ShapeType   _type
                                         )
        {
            int s;

            if ( IsReadOnly )
                return;

            // Catalog shape code, kept in step with the CREATE chosen below: 1 for point or other,
            // 2 multipoint, 3 arc, 4 polygon.
            s              = 1;
            oGisDb.sqlTransactRestructStart();
            try
            {
                try {
                    // The CREATE is chosen by shape type so the table gets Shape_Length for arcs
                    // and both Shape_Length and Shape_Area for polygons.
                    if ( _type == DRAROVEL_ShapeType.Point ) {
                        oGisDb.sqlExec( Format( getCmd( 31 ), Table ) );
                        s              = 1;
                    }
                    else if ( _type == DRAROVEL_ShapeType.MultiPoint ) {
                        oGisDb.sqlExec( Format( getCmd( 31 ), Table ) );
                        s              = 2;
                    }
                    else if ( _type == DRAROVEL_ShapeType.Arc ) {
                        oGisDb.sqlExec( Format( getCmd( 32 ), Table ) );
                        s              = 3;
                    }
                    else if ( _type == DRAROVEL_ShapeType.Polygon ) {
                        oGisDb.sqlExec( Format( getCmd( 33 ), Table ) );
                        s              = 4;
                    }
                    else
                        oGisDb.sqlExec( Format( getCmd( 31 ), Table ) );
                }
                catch ( Exception )
                {
                }

                try {
                    // The index table gets a non-unique index on the uid and on each of the four
                    // cell columns. If the table already exists, the CREATE throws and none of
                    // these indexes are attempted.
                    oGisDb.sqlExec(
                              Format( getCmd( 34 ), nameTableIndex )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 130 ),
                                      "IndexedObjectId_Index",
                                      nameTableIndex,
                                      "IndexedObjectId"
                                    )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 130 ),
                                      "MaxGX_Index",
                                      nameTableIndex,
                                      "MaxGX"
                                    )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 130 ),
                                      "MaxGY_Index",
                                      nameTableIndex,
                                      "MaxGY"
                                    )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 130 ),
                                      "MinGX_Index",
                                      nameTableIndex,
                                      "MinGX"
                                    )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 130 ),
                                      "MinGY_Index",
                                      nameTableIndex,
                                      "MinGY"
                                    )
                           );
                }
                catch ( Exception )
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }

            try {
                // A new table starts without Z or M, with no grid (size 0, so macroShapeUpdate
                // writes zero cells until a rebuild), and with zero false origins and unit scales.
                hasElevation          = false;
                hasMeasure            = false;
                idxOriginX               = 0;
                idxOriginY               = 0;
                idxGridSize              = 0;
                falseX                = 0;
                falseY                = 0;
                scaleXY               = 1;
                falseZ                = 0;
                scaleZ                = 1;
                falseM                = 0;
                scaleM                = 1;

                bool b;
                // b stays true unless a dataset with this name already exists; in that case the
                // dataset's SRID is reused and no new spatial reference or dataset row is added.
                if ( !IsStringEmpty( nameDataset ) ) {
                    b = true;
                    try {
                        oGisDb.sqlQueryOpen(
                            Format( getCmd( 36 ), sqlQuote( nameDataset ) ),
                            0
                          );
                        if ( !oGisDb.sqlQueryEof( 0 ) ) {
                            b = false;
                            srId              = VarToInt32(
                                                    oGisDb.sqlQueryGetField(
                                                      getCmd( 120 ),
                                                      0
                                                    )
                                                  );
                        }
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose( 0 );
                    }
                }
                else
                    b = true;

                string extCLSID;
                // When CS.EPSG is 0 a fixed identifier string goes into the SRTEXT column;
                // otherwise the full WKT of CS does.
                if ( CS.EPSG == 0 )
                    extCLSID          = "{B286C06B-0879-11D2-AACA-00C04FA33C20}";
                else
                    extCLSID          = CS.FullWKT;

                if ( b ) {
                    try {
                        oGisDb.sqlTableClose( 0 );
                        try
                        {
                            // First attempt: insert through table slot 0 so the generated SRID can
                            // be read back from the posted row.
                            sqlTableAppend( 0,
                                            "GDB_SpatialRefs",
                                            _type
                                          );
                            macroTableSetField(
                                0,
                                getCmd( 122 ),
                                extCLSID
                              );
                            macroTableSetField(
                                0,
                                getCmd( 123 ),
                                DotFloatToStr( falseX )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 124 ),
                                DotFloatToStr( falseY )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 127 ),
                                DotFloatToStr( scaleXY )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 125 ),
                                DotFloatToStr( falseZ )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 128 ),
                                DotFloatToStr( scaleZ )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 126 ),
                                DotFloatToStr( falseM )
                              );
                            macroTableSetField(
                                0,
                                getCmd( 129 ),
                                DotFloatToStr( scaleM )
                              );
                            oGisDb.sqlTablePost( 0 );
                            srId              = VarToInt32(
                                                    oGisDb.sqlTableGetField(
                                                      0,
                                                      getCmd( 120 )
                                                    )
                                                  );
                            oGisDb.sqlTableClose( 0 );
                        }
                        catch ( Exception )
                        {
                            // Fallback: plain INSERT, then the largest SRID in the table is taken
                            // as the new one; a failed read gives 0.
                            oGisDb.sqlExec(
                                      Format( getCmd( 64 ),
                                              sqlQuote( extCLSID ),
                                              DotFloatToStr( falseX ),
                                              DotFloatToStr( falseY ),
                                              DotFloatToStr( scaleXY ),
                                              DotFloatToStr( falseZ ),
                                              DotFloatToStr( scaleZ ),
                                              DotFloatToStr( falseM ),
                                              DotFloatToStr( scaleM )
                                            )
                                   );
                            oGisDb.sqlQueryOpen(
                                      getCmd( 42 ),
                                      0
                                    );
                            try
                            {
                                try
                                {
                                    srId              = VarToInt32(
                                                              oGisDb.sqlQueryGetField(
                                                                getCmd( 115 ),
                                                                0
                                                              )
                                                            );
                                }
                                catch ( Exception )
                                {
                                    srId              = 0;
                                }
                            }
                            finally
                            {
                                oGisDb.sqlQueryClose( 0 );
                            }
                        }
                    }
                    catch ( Exception )
                    {
                        // If both attempts fail, the layer is registered with SRID 0.
                        srId              = 0;
                        oGisDb.sqlTableClose( 0 );
                    }
                }

                if ( !isNewVersion ) {
                    // Without a dataset the object class is inserted with a NULL DatasetID.
                    if ( IsStringEmpty(nameDataset)) {
                        oGisDb.sqlExec(
                                  Format( getCmd( 66 ),
                                          sqlQuote( Table ),
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}",
                                          "NULL"
                                        )
                               );
                    }
                    else
                    {
                        // A dataset row is created only when none was found. A failure here is
                        // ignored, and the next insert then finds no dataset by that name.
                        if ( b ) {
                            try {
                                oGisDb.sqlExec(
                                          Format( getCmd( 65 ), sqlQuote( nameDataset ), srId )
                                       );
                            }
                            catch ( Exception )
                            {
                            }
                        }
                        oGisDb.sqlExec(
                                  Format( getCmd( 67 ),
                                          sqlQuote( Table ),
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}",
                                          sqlQuote( nameDataset )
                                        )
                               );
                    }
                    // Registers the feature class with feature type 1, shape code s and the
                    // default geometry column name, joined to the object-class row just inserted.
                    oGisDb.sqlExec(
                              Format( getCmd( 68 ), 1, s, getCmd( 116 ), sqlQuote( Table ) )
                           );
                }
                else {
                    // For the newer catalog a single GDB_Items row carries the XML from
                    // prepareItemDefinition. The value "\\" + Table becomes the path column.
                    oGisDb.sqlExec(
                              Format( getCmd( 71 ),
                                      uTB(),
                                      "{70737809-852C-4A03-9E22-2CECEA5B9BFA}",
                                      sqlQuote( Table ),
                                      sqlQuote( UpperCase( Table ) ),
                                      sqlQuote( "\\" + Table ),
                                      1,
                                      s,
                                      getCmd( 116 ),
                                      "NULL",
                                      "NULL",
                                      prepareItemDefinition(),
                                      "NULL",
                                      "NULL",
                                      1,
                                      "NULL",
                                      "NULL"
                                    )
                           );
                }

                try {
                    // First tries the insert that includes the Z and M ranges, then falls back to
                    // the shorter column list in the catch.
                    oGisDb.sqlExec(
                              Format( getCmd( 70 ),
                                      sqlQuote( Table ),
                                      getCmd( 116 ),
                                      s,
                                      DotFloatToStr( _extent.XMin ),
                                      DotFloatToStr( _extent.YMin ),
                                      DotFloatToStr( _extent.XMax ),
                                      DotFloatToStr( _extent.YMax ),
                                      DotFloatToStr( idxOriginX ),
                                      DotFloatToStr( idxOriginY ),
                                      DotFloatToStr( idxGridSize ),
                                      srId,
                                      hasElevation ? 1 : 0,
                                      hasMeasure ? 1 : 0,
                                      DotFloatToStr( ZLow ),
                                      DotFloatToStr( ZHigh ),
                                      DotFloatToStr( MLow ),
                                      DotFloatToStr( MHigh )
                                    )
                           );
                }
                catch ( Exception )
                {
                    oGisDb.sqlExec(
                              Format( getCmd( 69 ),
                                      sqlQuote( Table ),
                                      getCmd( 116 ),
                                      s,
                                      DotFloatToStr( _extent.XMin ),
                                      DotFloatToStr( _extent.YMin ),
                                      DotFloatToStr( _extent.XMax ),
                                      DotFloatToStr( _extent.YMax ),
                                      DotFloatToStr( idxOriginX ),
                                      DotFloatToStr( idxOriginY ),
                                      DotFloatToStr( idxGridSize ),
                                      srId,
                                      hasElevation ? 1 : 0,
                                      hasMeasure ? 1 : 0
                                    )
                           );
                }
            }
            catch ( Exception )
            {
                // Any failure while registering the table ends here, and the layer metadata is
                // then written through the update path instead.
                macroMasterUpdate( _extent, _type, "", DefaultDimension );
            }

            if ( !isNewVersion ) {
                try
                {

                    // Field-info rows for the older catalog. The uid field and the length and area
                    // fields are required and not editable, while the geometry field is editable;
                    // errors are ignored.
                    oGisDb.sqlExec(
                              Format( getCmd( 72 ),
                                      getCmd( 111 ),
                                      getCmd( 111 ),
                                      getCmd( 111 ),
                                      1,
                                      0,
                                      0,
                                      sqlQuote( Table )
                                    )
                           );
                    oGisDb.sqlExec(
                              Format( getCmd( 72 ),
                                      getCmd( 116 ),
                                      getCmd( 116 ),
                                      getCmd( 116 ),
                                      1,
                                      0,
                                      1,
                                      sqlQuote( Table )
                                    )
                           );
                    if ( ( _type == DRAROVEL_ShapeType.Arc ) ||
                         ( _type == DRAROVEL_ShapeType.Polygon )
                       )
                        oGisDb.sqlExec(
                                  Format( getCmd( 72 ),
                                          getCmd( 117 ),
                                          getCmd( 117 ),
                                          getCmd( 117 ),
                                          1,
                                          0,
                                          0,
                                          sqlQuote( Table )
                                        )
                               );
                    if ( _type == DRAROVEL_ShapeType.Polygon )
                        oGisDb.sqlExec(
                                  Format( getCmd( 72 ),
                                          getCmd( 118 ),
                                          getCmd( 118 ),
                                          getCmd( 118 ),
                                          1,
                                          0,
                                          0,
                                          sqlQuote( Table )
                                        )
                               );
                }
                catch ( Exception )
                {
                }
            }
        }

        /// <summary>
        /// Brings the table's columns in line with the fields of _layer. Temporary fields are
        /// skipped, deleted fields are dropped, new or foreign fields are added, and existing
        /// string fields are widened. Each added column is also registered through addFieldInfo.
        /// </summary>
        override protected internal void macroTableAlter( DRAROVEL_LayerVector _layer
                                        )
        {
            int            j, n;
            DRAROVEL_FieldInfo pFieldInfo;
            int            nameMaxSize;
            int            nameWarningSize;
            String         expName;
            int            expWidth;

            if ( IsReadOnly )
                return;

            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );

            // maximum length of field name
            try
            {
                // An unparsable name-length limit falls back to 16 characters.
                nameMaxSize    = StrToInt( getCmd( 94 ) );
            }
            catch ( Exception )
            {
                nameMaxSize    = 16;
            }

            // maximum length of text field stored as VARCHAR
            try
            {
                // The text limit decides when a string becomes a CLOB instead of a VARCHAR. An
                // empty or unparsable value means 1999.
                if ( !IsStringEmpty( getCmd( 95 ) ) )
                    nameWarningSize = StrToInt( getCmd( 95 ) );
                else
                    nameWarningSize = 1999;
            }
            catch ( Exception )
            {
                nameWarningSize = 1999;
            }

            // The second argument is true only when the fields come from another layer.
            _layer.PrepareExportFieldNames( nameMaxSize,
                                     (object)this == (object)_layer ? false : true
                                   );

            String tableName = Table;
            oGisDb.sqlTransactRestructStart();
            try
            {

                for ( n = 0; n <= _layer.Fields.Count - 1; n++ ) {

                    pFieldInfo        = _layer.FieldInfo( n );
                    expName           = pFieldInfo.ExportName;
                    // Width used when a clash forces a rename: the name plus two hex digits,
                    // capped at the name limit. Example: "POPULATION" with limit 16 gives 12, so
                    // the first retry name is "POPULATION00".
                    expWidth          = Min( Length( expName ) + 2,
                                             nameMaxSize
                                           );

                    // skip certain fields
                    if ( ( pFieldInfo != null ) &&
                         (     pFieldInfo.Temporary ) )
                        continue;

                    // delete field
                    else if ( ( pFieldInfo != null ) &&
                         (    pFieldInfo.Deleted ) )
                    {
                        // Failure to drop the column is ignored, but its catalog field row is
                        // still removed.
                        try {
                            oGisDb.sqlExec(
                                      Format( getCmd( 83 ),
                                              tableName,
                                              expName
                                            )
                                   );
                        }
                        catch ( Exception )
                        {
                        }
                        deleteFieldInfo( expName );
                    }
                    // add a new field
                    else if ( !pFieldInfo.Saved ||
                              ((object)_layer != (object)this)
                            )
                    {
                        // Up to 256 attempts. Every failure, including a type with no column form,
                        // renames the field and retries; the last failure is rethrown.
                        for ( j = 0; j <= 255; j++ ) {
                            try {
                                switch ( pFieldInfo.FieldType ) {
                                    case DRAROVEL_FieldType.String:
                                        // Strings up to the text limit get a VARCHAR of the new
                                        // width; longer ones get a CLOB.
                                        if ( pFieldInfo.NewWidth <=
                                             nameWarningSize
                                           )
                                        {
                                            oGisDb.sqlExec(
                                                Format( getCmd( 84 ),
                                                              tableName,
                                                              expName,
                                                              pFieldInfo.NewWidth
                                                              )
                                                       );
                                        }
                                        else
                                        {
                                            oGisDb.sqlExec(
                                                 Format( getCmd( 85 ),
                                                         tableName,
                                                         expName
                                                       )
                                                );
                                        }
                                        addFieldInfo( expName,
                                                          pFieldInfo.FieldType
                                                        );
                                        break;

                                    case DRAROVEL_FieldType.Date:
                                    {
                                        oGisDb.sqlExec(
                                                  Format( getCmd( 87 ),
                                                          tableName,
                                                          expName
                                                        )
                                               );
                                        addFieldInfo( expName,
                                                          pFieldInfo.FieldType
                                                        );
                                        break;
                                    }

                                    case DRAROVEL_FieldType.Boolean:
                                    {
                                        oGisDb.sqlExec(
                                                  Format( getCmd( 88 ),
                                                          tableName,
                                                          expName
                                                        )
                                               );
                                        addFieldInfo( expName,
                                                          pFieldInfo.FieldType
                                                        );
                                        break;
                                    }

                                    case DRAROVEL_FieldType.Number:
                                    {
                                        // A number with no decimals becomes an integer column,
                                        // otherwise a double, and its catalog type is recorded as
                                        // Float.
                                        if ( pFieldInfo.NewDecimal == 0 ) {
                                            oGisDb.sqlExec(
                                                      Format( getCmd( 89 ),
                                                              tableName,
                                                              expName
                                                            )
                                                   );
                                            addFieldInfo( expName,
                                                              DRAROVEL_FieldType.Number
                                                            );
                                        }
                                        else
                                        {
                                            oGisDb.sqlExec(
                                                      Format( getCmd( 90 ),
                                                              tableName,
                                                              expName
                                                            )
                                                   );
                                            addFieldInfo( expName,
                                                              DRAROVEL_FieldType.Float
                                                            );
                                        }
                                        break;
                                    }

                                    case DRAROVEL_FieldType.Float:
                                    {
                                        oGisDb.sqlExec(
                                                  Format( getCmd( 90 ),
                                                          tableName,
                                                          expName
                                                        )
                                               );
                                        addFieldInfo( expName,
                                                          pFieldInfo.FieldType
                                                        );
                                        break;
                                    }

                                    default:
                                    {
                                        throw new
                                          EGIS_Exception( _rsrc(
                                                 GIS_RS_ERR_WRONGFIELD
                                               ),
                                               "",
                                               0
                                             );
                                    }
                                }

                                // Leaves the retry loop after the first successful ALTER.
                                break;
                            }
                            catch ( Exception )
                            {
                                // Keeps the first expWidth - 2 characters and appends j as two hex
                                // digits. Since expWidth is fixed, each retry replaces only the
                                // suffix: j = 10 gives "POPULATION0a".
                                expName   = Format( "%s%.2x",
                                                    Copy( expName,
                                                          0,
                                                          expWidth - 2
                                                        ),
                                                    j
                                                  );
                                if ( j == 255 ) throw;
                            }
                        }

                        // The field now maps to the column actually created, including any suffix,
                        // and its pending width and decimals become current.
                        pFieldInfo.Saved = true;
                        pFieldInfo.ExportName = expName;
                        pFieldInfo.Name = pFieldInfo.ExportName;
                        pFieldInfo.Width = pFieldInfo.NewWidth;
                        pFieldInfo.Decimal = pFieldInfo.NewDecimal;
                    }
                    else {
                        // renaming is not supported; keep the original name

                        if ( pFieldInfo.NewName != pFieldInfo.Name )
                        {
                            // A pending rename is undone, so the field keeps its existing column
                            // name.
                            pFieldInfo.NewName   = pFieldInfo.Name;
                            pFieldInfo.ExportName = pFieldInfo.Name;
                        }

                        // widen a string field
                        if      ( ( pFieldInfo.FieldType ==
                                    DRAROVEL_FieldType.String  ) &&
                                  ( pFieldInfo.NewWidth  !=
                                    pFieldInfo.Width
                                  )
                                )
                        {
                            try {
                                oGisDb.sqlExec(
                                       Format( getCmd( 86 ),
                                               tableName,
                                               expName,
                                               pFieldInfo.NewWidth
                                             )
                                     );
                            }
                            catch ( Exception )
                            {
                                 // If the column cannot be widened, the pending width is reset to
                                 // the current one.
                                 pFieldInfo.NewWidth = pFieldInfo.Width;
                            }
                        }
                    }
                } // for
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Removes the table's catalog rows, then drops the feature and index tables. Every step
        /// ignores its own errors, so a partly registered table is still cleared as far as
        /// possible.
        /// </summary>
        override protected internal void macroTableDrop()
        {
            if ( IsReadOnly )
                return;

            oGisDb.sqlTransactRestructStart();
            try {
            if ( !isNewVersion )
            {
                try
                {
                    // Feature-class and field-info rows are found through a subquery on the
                    // object-class name, so they are deleted before the object-class row at the
                    // end.
                    oGisDb.sqlExec(
                              Format( getCmd( 55 ),
                                      sqlQuote( Table )
                                    )
                           );
                }
                catch ( Exception )
                {
                }
                try
                {
                    oGisDb.sqlExec(
                              Format( getCmd( 56 ),
                                      sqlQuote( Table )
                                    )
                           );
                }
                catch ( Exception )
                {
                }
            }
            else
            {
                try
                {
                    oGisDb.sqlExec(
                              Format( getCmd( 58 ),
                                      sqlQuote( Table )
                                    )
                           );
                }
                catch ( Exception )
                {
                }
            }

            try
            {
                oGisDb.sqlExec(
                          Format( getCmd( 57 ),
                                  sqlQuote( Table )
                                )
                       );
            }
            catch ( Exception )
            {
            }

            if ( !isNewVersion )
            {
                try
                {
                    oGisDb.sqlExec(
                              Format( getCmd( 59 ),
                                      sqlQuote( Table )
                                    )
                           );
                }
                catch ( Exception )
                {
                }
                try
                {
                    oGisDb.sqlExec(
                              Format( getCmd( 60 ),
                                      sqlQuote( Table )
                                    )
                           );
                }
                catch ( Exception )
                {
                }
            }

            try
            {
                // The index table name must already be set by macroConnect, or this drop targets a
                // null name.
                oGisDb.sqlExec(
                          Format( getCmd( 35 ),
                                  Table
                                )
                       );
            }
            catch ( Exception )
            {
            }
            try
            {
                oGisDb.sqlExec(
                          Format( getCmd( 35 ),
                                  nameTableIndex
                                )
                       );
            }
            catch ( Exception )
            {
            }
            }
            finally {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Writes one value into the row open on table slot _id. A known field that is not
        /// FileFormat is written under its export name and width. Any other name, including the uid
        /// field that macroAddField marks FileFormat, is passed as given with width 1. Failures are
        /// swallowed, so a missing column leaves the value unset.
        /// </summary>
        virtual protected internal void macroTableSetField( int      _id,
                                              String   _name,
                                              Object   _val
                                           )
        {
            if ( IsReadOnly )
                return;

            int i = FindField( _name );
            try {
                if ( ( i >= 0 ) && !FieldInfo(i).FileFormat )
                    oGisDb.sqlTableSetField(  _id,
                                              FieldInfo(i).ExportName,
                                              _val,
                                              FieldInfo(i).NewWidth
                                            );
                else
                    oGisDb.sqlTableSetField(  _id,
                                              _name,
                                              _val,
                                              1 // dummy
                                            );
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Deletes the feature row by uid column and its index row. The two deletes are independent
        /// and each ignores failure.
        /// </summary>
        virtual protected internal void macroShapeDelete( long _uid )
        {
            if ( IsReadOnly )
                return;

            try
            {
                oGisDb.sqlExec(
                          Format( getCmd( 52 ),
                                  Table,
                                  nameColumnUID,
                                  _uid
                                )
                       );
            }
            catch (Exception)
            {
            }
            try
            {
                oGisDb.sqlExec(
                          Format( getCmd( 52 ),
                                  nameTableIndex,
                                  getCmd( 112 ),
                                  _uid
                                )
                       );
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes one shape: an insert with a new uid when _import is true, otherwise an update of
        /// the row with the shape's uid. The feature row is written inside an update transaction
        /// with up to nine attempts; the matching index row is written afterwards with errors
        /// ignored.
        /// </summary>
        override protected internal void macroShapeUpdate( DRAROVEL_Shape  _shp,
                                             bool     _import
                                          )
        {
            int          j;
            DRAROVEL_FieldInfo pFieldInfo;
            object       val;
            long         uid;
            bool         saved;
            bool         breakGlobal;
            String       txtVal ;
            DRAROVEL_Extent  ext, cExtent ;

            if ( IsReadOnly )
                return;

            uid              = -1;
            oGisDb.sqlTransactUpdateStart();
            try
            {
                // i counts down the attempts left. A successful post sets it to 0; each failure
                // decrements it, and the ninth failure is rethrown.
                for ( int i = 9; i > 0; )
                {
                    try
                    {
                        saved             = false;
                        breakGlobal       = false;
                        if ( _import )
                        {
                            // A negative lastUid, as set by macroUpdateStart, triggers one read of
                            // the table's largest uid, so a batch of imports then numbers rows
                            // consecutively.
                            if ( lastUid < 0 )
                                lastUid   = macroUidLast();
                            lastUid++;
                            uid           = lastUid;

                            // The row is appended only on the first attempt. Retries reuse it and
                            // only write a new uid and values into it.
                            if ( i == 9 )
                                sqlTableAppend( 0, Table, _shp.ShapeType );

                            if ( IsStringEmpty( nameColumnUID ) )
                                macroTableSetField( 0, getCmd( 111 ), uid );
                            else
                                macroTableSetField( 0, nameColumnUID, uid );
                        }
                        else
                        {
                            saved         = true;
                            uid           = _shp.Uid;
                            // An existing shape whose geometry is unchanged and which is not new
                            // keeps its stored geometry; only its attributes are written.
                            breakGlobal   = !_shp.GeometryChanged &&
                                            !_shp.IsNewShape;
                            sqlTableOpenWrite( 0, Table, nameColumnUID, uid );
                        }
                        if ( !breakGlobal )
                            sqlTableSetGeometry( 0,
                                                 nameColumnGeometry,
                                                 _shp
                                               );

                        for ( j = 0; j <= Fields.Count - 1; j++ ) {
                            pFieldInfo    = FieldInfo(j);

                            if ( ( pFieldInfo.Flags &
                                   DRAROVEL_FieldInfoFlags.Saved
                                 ) == 0
                               )
                                continue;

                            // for existing shapes do not store unmodified attributes
                            if ( saved )
                            {
                                // When this layer's field j has the same name as the shape layer's
                                // field j, the field's modified flag is checked by index;
                                // otherwise it is checked by name.
                                if ( pFieldInfo.NewName ==
                                     _shp.Layer.FieldInfo( j ).NewName
                                   )
                                {
                                    if ( !_shp.IsFieldModifiedEx( j ) )
                                        continue;
                                }
                                else
                                {
                                    if ( !_shp.IsFieldModified( pFieldInfo.NewName ) )
                                        continue;
                                }
                            }

                            // The uid field is read from the shape under getCmd(111) instead of
                            // its own name.
                            if (pFieldInfo.IsUID)
                              val = _shp.GetFieldEx(getCmd(111));
                            else
                              val = _shp.GetFieldEx(pFieldInfo.NewName);

                            switch ( pFieldInfo.FieldType ) {
                                case DRAROVEL_FieldType.String:
                                    // Null values are written as they are, while other string
                                    // values are converted to text first.
                                    if ( VarIsNull( val ) )
                                        macroTableSetField( 0,
                                                            pFieldInfo.NewName,
                                                            val
                                                          );
                                    else {
                                        txtVal     = VarToString( val );
                                        macroTableSetField( 0,
                                                            pFieldInfo.NewName,
                                                            txtVal
                                                          );
                                    }
                                    break;

                                case DRAROVEL_FieldType.Date:
                                    macroTableSetField( 0,
                                                        pFieldInfo.NewName,
                                                        val
                                                      );
                                    break;

                                case DRAROVEL_FieldType.Boolean:
                                    macroTableSetField( 0,
                                                        pFieldInfo.NewName,
                                                        val
                                                      );
                                    break;

                                case DRAROVEL_FieldType.Number:
                                    macroTableSetField( 0,
                                                        pFieldInfo.NewName,
                                                        val
                                                      );
                                    break;

                                case DRAROVEL_FieldType.Float:
                                    macroTableSetField( 0,
                                                        pFieldInfo.NewName,
                                                        val
                                                      );
                                    break;

                                default:
                                {
                                    // A field type with no mapping aborts this attempt, and the
                                    // retry loop counts it as a failure.
                                    throw new
                                        EGIS_Exception( _rsrc(
                                               GIS_RS_ERR_WRONGFIELD
                                             ),
                                             "",
                                             0
                                           );
                                }
                            }
                        }

                        // Length and area columns are refreshed on every write of an arc or
                        // polygon.
                        if ( ( _shp.ShapeType == DRAROVEL_ShapeType.Arc     ) ||
                             ( _shp.ShapeType == DRAROVEL_ShapeType.Polygon )
                           )
                            macroTableSetField( 0,
                                                getCmd( 117 ),
                                                _shp.Length()
                                              );
                        if ( _shp.ShapeType == DRAROVEL_ShapeType.Polygon )
                            macroTableSetField( 0,
                                                getCmd( 118 ),
                                                _shp.Area()
                                              );
                        oGisDb.sqlTablePost( 0 );
                        i = 0;
                    }
                    catch ( Exception )
                    {
                        i--;
                        if ( i <= 0 )
                            throw;
                        else
                        {
                            // Waits a random short time from GetRandom(100) and reloads the
                            // largest uid, so the next import attempt uses a uid above any row
                            // added meanwhile.
                            Sleep( GetRandom( 100 ) );
                            lastUid = GetLastUid();
                        }
                    }
                }
            }
            finally
            {
                // The update transaction is committed even when the last attempt throws, and the
                // exception then propagates.
                oGisDb.sqlTransactUpdateCommit();
            }

            try {
                // New or imported shapes get a new index row; existing shapes with unchanged
                // geometry return here, so their index row stays as it is.
                if ( _import || _shp.IsNewShape )
                {
                    sqlTableAppend( 1,
                                    nameTableIndex,
                                    _shp.ShapeType
                                  );
                    macroTableSetField( 1,
                                        getCmd( 112 ),
                                        uid
                                      );
                }
                else
                {
                    if ( !_shp.GeometryChanged )
                        return;
                    sqlTableOpenWrite( 1,
                                       nameTableIndex,
                                       getCmd( 112 ),
                                       uid
                                      );
                }
                // With no grid yet, all four cells are written as 0 until macroMasterUpdate
                // rebuilds the index. Example with a grid: origin 0, cell size 10 and XMin 37.5
                // give cell 3.
                if (idxGridSize > 0) {
                  ext = _shp.Extent;
                  cExtent.XMin    = FloorS((ext.XMin - idxOriginX)/idxGridSize);
                  ext = _shp.Extent;
                  cExtent.XMax    = FloorS((ext.XMax - idxOriginX)/idxGridSize);
                  ext = _shp.Extent;
                  cExtent.YMin    = FloorS((ext.YMin - idxOriginY)/idxGridSize);
                  ext = _shp.Extent;
                  cExtent.YMax    = FloorS((ext.YMax - idxOriginY)/idxGridSize);
                  macroTableSetField(
                      1,
                      getCmd( 97 ),
                      cExtent.XMin
                    );
                  macroTableSetField(
                      1,
                      getCmd( 98 ),
                      cExtent.XMax
                    );
                  macroTableSetField(
                      1,
                      getCmd( 99 ),
                      cExtent.YMin
                    );
                  macroTableSetField(
                      1,
                      getCmd( 100 ),
                      cExtent.YMax
                    );
                }
                else {
                  macroTableSetField(
                      1,
                      getCmd( 97 ),
                      0
                    );
                  macroTableSetField(
                      1,
                      getCmd( 98 ),
                      0
                    );
                  macroTableSetField(
                      1,
                      getCmd( 99 ),
                      0
                    );
                  macroTableSetField(
                      1,
                      getCmd( 100 ),
                      0
                    );
                }
                oGisDb.sqlTablePost( 1 );
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Returns the largest uid in Table. If reading or converting the value fails, 0 is
        /// returned, and numbering then starts at 1.
        /// </summary>
        virtual protected internal long macroUidLast()
        {
            oGisDb.sqlQueryOpen(
                      Format( getCmd( 41 ),
                              Table
                            ),
                      0
                   );
            try
            {
                try
                {
                    return  VarToInt64( oGisDb.sqlQueryGetField(
                                            getCmd( 115 ),
                                            0
                                          )
                                      );
                }
                catch ( Exception )
                {
                    return 0;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }
        }

        virtual protected internal long macroUidNew()
        {
            // One above the largest stored uid. Nothing is reserved until a row is actually
            // inserted.
            long newuid     =  macroUidLast() + 1;

            return newuid;
        }

        /// <summary>
        /// Reserves a uid by inserting a placeholder row holding the uid and the default value of
        /// every saved field that has rules. Read-only layers get -1; otherwise the reserved uid is
        /// returned.
        /// </summary>
        virtual protected internal long macroUidReserve()
        {
            int            j;
            long           uid ;
            DRAROVEL_FieldInfo pFieldInfo;
            object         val ;
            long           result;

            result= -1 ;

            if ( IsReadOnly )
                return result;

            macroUpdateStart();
            try
            {
                uid       = -1;
                // Export names are recomputed with the limit from entry 94 before any field is
                // written.
                PrepareExportFieldNames( StrToInt( getCmd( 94 ) ) );
                for ( int i = 9; i > 0; )
                {
                    try
                    {
                        // The first attempt takes macroUidNew. After a failure, uid is set to the
                        // reloaded last uid, so the next attempt writes last + 1.
                        if ( uid < 0 )
                            uid          = macroUidNew();
                        else
                            uid++;

                        // The placeholder row is appended only on the first attempt and reused by
                        // retries.
                        if ( i == 9 )
                            sqlTableAppend( 0,
                                            Table,
                                            DRAROVEL_ShapeType.Unknown
                                          );

                        if ( IsStringEmpty( nameColumnUID ) )
                            macroTableSetField( 0, getCmd( 111 ), uid );
                        else
                            macroTableSetField( 0, nameColumnUID, uid );

                        for ( j = 0; j <= Fields.Count - 1; j++ ) {
                            pFieldInfo    = FieldInfo(j);

                            if ( ( pFieldInfo.Flags &
                                   DRAROVEL_FieldInfoFlags.Saved
                                 ) == 0
                               )
                                continue;

                            if ( pFieldInfo.Rules != null )
                            {
                                // The rule's default value is written at reservation time.
                                val      = (pFieldInfo.Rules as DRAROVEL_FieldRule).Values.DefaultValue;
                                macroTableSetField( 0, pFieldInfo.NewName, val );
                            }
                        }
                        oGisDb.sqlTablePost( 0 );
                        i               = 0;
                    }
                    catch ( Exception )
                    {
                        i--;
                        if ( i <= 0 )
                            throw;
                        else
                        {
                            Sleep( GetRandom( 100 ) );
                            lastUid     = GetLastUid();
                            uid         = lastUid;
                        }
                    }
                }

                result       = uid ;
            }
            finally
            {
                // macroUpdateEnd closes the table slots and commits, even if every attempt failed.
                macroUpdateEnd();
            }
            return result;
        }

        protected internal void macroAddField( String          _uidname,
                                         String          _name,
                                         DRAROVEL_FieldType  _type,
                                         int             _width,
                                         int             _decimal
                                      )
        {
            // Shorthand for a saved, non-binary field.
            macroAddField( _uidname,
                           _name,
                           _type,
                           _width,
                           _decimal,
                           true,
                           0
                         );
        }

        protected internal void macroAddField( String          _uidname,
                                         String          _name,
                                         DRAROVEL_FieldType  _type,
                                         int             _width,
                                         int             _decimal,
                                         bool    _saved
                                      )
        {
            macroAddField( _uidname,
                           _name,
                           _type,
                           _width,
                           _decimal,
                           _saved,
                           0
                         );
        }

        protected internal void macroAddField( String          _uidname,
                                         String          _name,
                                         DRAROVEL_FieldType  _type,
                                         int             _width,
                                         int             _decimal,
                                         bool            _saved,
                                         int             _binary
                                      )
        {
            // Adds the field, then marks it as the uid field when its name matches _uidname,
            // ignoring case. setUp passes macroAddField as the field callback for
            // sqlQueryStructure together with nameColumnUID.
            AddFieldInternal( _name,
                              _type,
                              _width,
                              _decimal,
                              _saved,
                              _binary
                            );

            // The uid field becomes hidden, read-only and FileFormat; the last flag makes
            // macroTableSetField write it under its raw name.
            if ( CompareText( _name, _uidname ) == 0 )
                if ( Fields.Count > 0 ) {
                FieldInfo( Fields.Count -1 ).FileFormat = true;
                FieldInfo( Fields.Count -1 ).ReadOnly   = true;
                FieldInfo( Fields.Count -1 ).Hidden   = true;
                FieldInfo( Fields.Count -1 ).IsUID = true;
            }
        }

        /// <summary>
        /// Keeps NAME=VALUE entries in the dialect list. A value equal to the name removes the
        /// entry, so identity mappings are never stored. Example: ("GEOMETRY", "Shape") adds or
        /// replaces "GEOMETRY=Shape", and ("GEOMETRY", "GEOMETRY") deletes it. The comparison is
        /// case-sensitive.
        /// </summary>
        protected internal void updateDialectList( String _name,
                                                   String _value
                                                 )
        {
            int i = FSQLDialectList.IndexOfName( _name );

            if ( i != -1 ) {
                if ( _name != _value )
                    FSQLDialectList[i] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete( i );
            }
            else if ( _name != _value )
                FSQLDialectList.Add( _name + "=" + _value );
        }

        /// <summary>
        /// Returns false when the cursor already sits on the row with this uid. Otherwise it
        /// reopens the cursor on command 46, which selects that row from ViewFeatures by the uid
        /// column, and returns true.
        /// </summary>
        virtual protected internal bool macroFetchRecord( long _uid,
                                                          int  _cursor
                                                        )
        {
            bool result = true;

            if ( !oGisDb.sqlQueryEof( _cursor ) &&
                 ( VarToInt32( sqlQueryGetGEOUID( _cursor ) ) == _uid )
               )
                result = false;

            if ( result ) {
                oGisDb.sqlQueryClose( _cursor );
                oGisDb.sqlQueryOpen( Format( getCmd( 46 ),
                                             ViewFeatures,
                                             nameColumnUID,
                                             _uid
                                           ),
                                     _cursor
                                   );
            }

            return result;
        }

        protected internal void parseConfigLayerName()
        {
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try {
                // Tokens are split on ';'. Example: "parcels;landbase" sets Table to "parcels" and
                // nameDataset to "landbase".
                tkn.ExecuteEx( nameLayer, ';', ' ' );
                // An empty parameter or an empty first token fails with a bad-parameter error
                // naming "Layer".
                if ( ( tkn.Result.Count == 0 ) ||
                     IsStringEmpty( tkn.Result[0] )
                   )
                    throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BADPARAM ),
                                              "Layer",
                                              0
                                            );

                // Only one or two tokens are handled; with three or more neither Table nor
                // nameDataset is assigned.
                switch ( tkn.Result.Count ) {
                    case 1:
                        Table       = tkn.Result[0];
                        nameDataset = "";
                        break;
                    case 2:
                        Table       = tkn.Result[0];
                        nameDataset = tkn.Result[1];
                        break;
                }
            }
            finally
            {
                // FreeObject takes an object reference, so the tokenizer goes through a local
                // object and is cast back.
                Object o = tkn ;
                FreeObject( ref o );
                tkn = (DRAROVEL_Tokenizer)o;
            }
        }

        /// <summary>
        /// Returns the value of column _name for the feature with _uid, positioning the cursor with
        /// macroFetchRecord. A negative uid, a missing row or an unreadable column all give
        /// Unassigned.
        /// </summary>
        override protected internal object getFieldInternal( long   _uid,
                                                             String _name,
                                                             int    _cursor
                                                           )
        {
            object result;

            lockThread();
            try {
                if ( _uid < 0 )
                    return Unassigned();

                macroFetchRecord( _uid, _cursor );

                if ( !oGisDb.sqlQueryEof( _cursor ) ) {
                    try {
                        result = oGisDb.sqlQueryGetField( _name, _cursor );
                    }
                    catch ( Exception )
                    {
                        result = Unassigned();
                    }
                }
                else
                    result = Unassigned();
            }
            finally {
                unlockThread();
            }

            return result;
        }

        /// <summary>
        /// Opens the layer. It connects, reads the geometry-column catalog row, loads type, spatial
        /// reference, extent, grid and Z/M settings from it, then counts rows, checks whether the
        /// grid index is usable and loads the field structure. Each optional value falls back to a
        /// default when it cannot be read.
        /// </summary>
        override protected internal void setUp()
        {
            object      val;
            DRAROVEL_Extent ext;

            // Cleared before base.setUp runs.
            FUseRTree = false;
            base.setUp();

            macroConnect();

            // Command 38 joins the geometry-column row to its spatial reference, so one row
            // supplies all the metadata below. No row means the table is not registered and
            // opening fails.
            oGisDb.sqlQueryOpen( Format( getCmd( 38 ), sqlQuote( Table ) ), 0 );
            if ( oGisDb.sqlQueryEof( 0 ) ) {
                oGisDb.sqlQueryClose( 0 );
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERNOEXIST ),
                                          Table,
                                          0
                                        );
            }

            try {
                // Catalog codes 1 to 4 and 9 map to point, multipoint, arc, polygon and
                // multipatch; other codes or a read failure give Unknown.
                switch ( VarToInt32( oGisDb.sqlQueryGetField( getCmd( 108 ), 0 ) ) )
                {
                    case 1: DefaultShapeType = DRAROVEL_ShapeType.Point ;
                            break;
                    case 2: DefaultShapeType = DRAROVEL_ShapeType.MultiPoint ;
                            break;
                    case 3: DefaultShapeType = DRAROVEL_ShapeType.Arc ;
                            break;
                    case 4: DefaultShapeType = DRAROVEL_ShapeType.Polygon ;
                            break;
                    case 9: DefaultShapeType = DRAROVEL_ShapeType.MultiPatch ;
                            break;
                    default : DefaultShapeType = DRAROVEL_ShapeType.Unknown ;
                            break;
                }
            }
            catch ( Exception )
            {
                DefaultShapeType = DRAROVEL_ShapeType.Unknown;
            }

            try {
                // SRID is read through the alias-qualified name because both joined tables have
                // that column.
                srId = VarToInt32( oGisDb.sqlQueryGetField( getCmd( 121 ), 0 ) );
            }
            catch ( Exception )
            {
                srId = 0;
            }
            try {
                falseX = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 123 ), 0 ) );
            }
            catch ( Exception )
            {
                falseX = 0;
            }
            try {
                falseY = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 124 ), 0 ) );
            }
            catch ( Exception )
            {
                falseY = 0;
            }
            try {
                falseZ = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 125 ), 0 ) );
            }
            catch ( Exception )
            {
                falseZ = 0;
            }
            try {
                falseM = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 126 ), 0 ) );
            }
            catch ( Exception )
            {
                falseM = 0;
            }
            try {
                scaleXY = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 127 ), 0 ) );
            }
            catch ( Exception )
            {
                scaleXY = 1;
            }
            try {
                scaleZ = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 128 ), 0 ) );
            }
            catch ( Exception )
            {
                scaleZ = 1;
            }
            try {
                scaleM = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 129 ), 0 ) );
            }
            catch ( Exception )
            {
                scaleM = 1;
            }

            try {
                // All four bounds must be readable; a failure on any of them leaves the layer
                // extent as GisNoWorld.
                ext.XMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 101 ), 0 ) );
                ext.XMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 102 ), 0 ) );
                ext.YMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 103 ), 0 ) );
                ext.YMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 104 ), 0 ) );
                this.Extent = ext;
            }
            catch ( Exception )
            {
                this.Extent = GisNoWorld();
            }

            try {
                idxOriginX  = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 105 ), 0 ) );
                idxOriginY  = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 106 ), 0 ) );
                idxGridSize = VarToDouble( oGisDb.sqlQueryGetField( getCmd( 107 ), 0 ) );
            }
            catch ( Exception )
            {
                idxOriginX  = 0;
                idxOriginY  = 0;
                idxGridSize = 0;
            }

            // HasZ true makes the layer XYZ. HasM, checked next, turns XYZ into XYZM. Unreadable
            // ranges keep their previous values.
            val = oGisDb.sqlQueryGetField( "HasZ", 0 );
            if ( !VarIsNull( val ) && !VarIsEmpty( val ) && VarToBoolean( val ) ) {
                DefaultDimension = DRAROVEL_DimensionType.XYZ;
                hasElevation     = true;
                try {
                    ZLow  = VarToDouble( oGisDb.sqlQueryGetField( "ZLow", 0 ) );
                    ZHigh = VarToDouble( oGisDb.sqlQueryGetField( "ZHigh", 0 ) );
                }
                catch ( Exception )
                {
                }
            }

            val = oGisDb.sqlQueryGetField( "HasM", 0 );
            if ( !VarIsNull( val ) && !VarIsEmpty( val ) && VarToBoolean( val ) ) {
                DefaultDimension = DRAROVEL_DimensionType.XYZM;
                hasMeasure       = true;
                try {
                    MLow  = VarToDouble( oGisDb.sqlQueryGetField( "MLow", 0 ) );
                    MHigh = VarToDouble( oGisDb.sqlQueryGetField( "MHigh", 0 ) );
                }
                catch ( Exception )
                {
                }
            }

            // SRTEXT sets the coordinate system as WKT. An empty value sets EPSG 0.
            val = oGisDb.sqlQueryGetField( getCmd( 122 ), 0 );
            if ( !VarIsNull( val ) && !VarIsEmpty( val ) )
                SetCSByWKT( VarToString( val ) );
            else
                SetCSByEPSG( 0 );

            oGisDb.sqlQueryClose( 0 );

            try {
                try {
                    // The row count kept here is what macroMasterUpdate compares against when it
                    // decides whether to rebuild the index.
                    oGisDb.sqlQueryOpen( Format( getCmd( 43 ), Table ), 0 );
                    idxCount = VarToInt32( oGisDb.sqlQueryGetField( getCmd( 115 ), 0 ) );
                }
                catch ( Exception )
                {
                    idxCount = 0;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }

            try {
                try {
                    // Looks for index rows whose four cells all equal Int32.MinValue. Finding one,
                    // or failing to query, turns the grid filter off for every cursor of this
                    // layer.
                    oGisDb.sqlQueryOpen(
                        Format( getCmd( 45 ),
                                nameTableIndex,
                                Format( "MAXGX=%d AND MINGX=%d AND MAXGY=%d AND MINGY=%d",
                                        Int32.MinValue,
                                        Int32.MinValue,
                                        Int32.MinValue,
                                        Int32.MinValue
                                      )
                              ),
                        0
                      );
                    if ( oGisDb.sqlQueryEof( 0 ) )
                        useIndex = true;
                    else
                        useIndex = false;
                }
                catch ( Exception )
                {
                    useIndex = false;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }

            // Selects rows with uid 0 so that sqlQueryStructure can read the column list without
            // fetching data; each column is added through macroAddField.
            oGisDb.sqlQueryOpen( Format( getCmd( 45 ),
                                         Table,
                                         Format( "%s=0", nameColumnUID )
                                       ),
                                 0
                               );
            oGisDb.sqlQueryStructure( Table,
                                      nameColumnUID,
                                      new DRAROVEL_LayerAddFieldEvent( macroAddField )
                                    );
            oGisDb.sqlQueryClose( 0 );

            fixGEOUID = -1;
            FFileInfo = "ESRI Personal Geodatabase (TTKLS)";
        }

        override protected internal int cursorOpen()
        {
            int result;

            lockThread();
            try {
                // The base class picks the cursor number. The array is grown so that index exists,
                // and the new entry's shape holders and flags are then reset.
                result = base.cursorOpen();

                if ( result >= ( cursorSql == null ? 0 : cursorSql.Length ) )
                    Array.Resize( ref cursorSql, result + 1 );

                cursorSql[result].curInUse       = true;
                cursorSql[result].currPoint      = new DRAROVEL_ShapePoint( null, null, false, -1, null );
                cursorSql[result].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null );
                cursorSql[result].currArc        = new DRAROVEL_ShapeArc( null, null, false, -1, null );
                cursorSql[result].currPolygon    = new DRAROVEL_ShapePolygon( null, null, false, -1, null );
                cursorSql[result].currMultiPatch = new DRAROVEL_ShapeMultiPatch( null, null, false, -1, null );

                cursorSql[result].disableJoinPrimary = false;
                cursorSql[result].disableJoin        = false;

                // Cursors 0 and 1 are not passed to oGisDb.cursorOpen; only higher numbers get
                // their own database cursor here.
                if ( result > 1 )
                    oGisDb.cursorOpen( result );
            }
            finally {
                unlockThread();
            }

            return result;
        }

        override protected internal void cursorClose( int _cursor )
        {
            int    i;
            Object o;

            lockThread();
            try {
                // Frees the per-type shape holders through FreeObject, which takes an object
                // reference, and stores the results back.
                cursorSql[_cursor].curInUse = false;

                o = cursorSql[_cursor].currPoint;
                FreeObject( ref o );
                cursorSql[_cursor].currPoint = (DRAROVEL_ShapePoint)o;

                o = cursorSql[_cursor].currMultipoint;
                FreeObject( ref o );
                cursorSql[_cursor].currMultipoint = (DRAROVEL_ShapeMultiPoint)o;

                o = cursorSql[_cursor].currArc;
                FreeObject( ref o );
                cursorSql[_cursor].currArc = (DRAROVEL_ShapeArc)o;

                o = cursorSql[_cursor].currPolygon;
                FreeObject( ref o );
                cursorSql[_cursor].currPolygon = (DRAROVEL_ShapePolygon)o;

                o = cursorSql[_cursor].currMultiPatch;
                FreeObject( ref o );
                cursorSql[_cursor].currMultiPatch = (DRAROVEL_ShapeMultiPatch)o;

                // shrink the list of unused cursors
                for ( i = ( cursorSql == null ? 0 : cursorSql.Length ) - 1; i >= 0; i-- ) {
                    if ( !cursorSql[i].curInUse )
                        Array.Resize( ref cursorSql, i );
                    else
                        break;
                }

                // oGisDb.cursorClose runs for any cursor above 0 while the database object exists.
                if ( ( _cursor > 0 ) && ( oGisDb != null ) )
                    oGisDb.cursorClose( _cursor );

                base.cursorClose( _cursor );
            }
            finally {
                unlockThread();
            }
        }

        /// <summary>
        /// Starts a read on a cursor. It expands the query, chooses a plain or grid-windowed SELECT
        /// and whether to join the index table, then calls cursorNext to load the first shape. Any
        /// exception marks the cursor at end.
        /// </summary>
        override protected internal void cursorFirst( int         _cursor,
                                                      bool        _viewerCS,
                                                      DRAROVEL_Extent _extent,
                                                      String      _query,
                                                      DRAROVEL_Shape  _shape,
                                                      String      _de9im,
                                                      bool        _skipDeleted
                                                    )
        {
            String      query;
            String      order;
            DRAROVEL_Extent ext;
            DRAROVEL_Extent cExtent;

            lockThread();
            try {
                // The current code pages are copied to the layer and to oGisDb before reading.
                iCodePage        = CodePage;
                iJoinCodePage    = JoinCodePage;
                oGisDb.iCodePage = iCodePage;

                cursorSql[_cursor].currShape = null;

                // A GisNoWorld extent means nothing can match, so the cursor ends at once without
                // running SQL.
                if ( GisIsNoWorld( _extent ) ) {
                    cursorSql[_cursor].isEof = true;
                    return;
                }

                try {
                    base.cursorFirstInternal( _cursor, _viewerCS, _extent,
                                              _query, _shape, _de9im,
                                              _skipDeleted
                                            );
                    prepareCandidates( _cursor );

                    // Dialect macros are expanded in the caller's query, and GIS_UID becomes the
                    // alias-qualified uid column used inside the joined queries.
                    query = ExpandSQLMacros( cursorState[_cursor].curQuery,
                                             FSQLDialectList
                                           );
                    query = ReplaceSQLToken( query, "GIS_UID", getCmdGEOUID( 1 ) );

                    // If the query uses any GIS_ token from this list, or contains "db.", the
                    // query text is not sent to SQL; cursorNext then tests each shape with
                    // isInScope.
                    cursorSql[_cursor].fullSearch = TestSQLTokens(
                        query,
                        "GIS_UID\r\nGIS_SELECTED\r\nGIS_HIDDEN\r\nGIS_AREA\r\nGIS_LENGTH\r\nGIS_COORD_Z\r\nGIS_COORD_M\r\nGIS_NOW\r\nGIS_MIN_X\r\nGIS_MIN_Y\r\nGIS_MIN_Z\r\nGIS_MIN_M\r\nGIS_MAX_X\r\nGIS_MAX_Y\r\nGIS_MAX_Z\r\nGIS_MAX_M\r\nGIS_CENTER_X\r\nGIS_CENTER_Y\r\nGIS_CENTER_Z\r\nGIS_CENTER_M\r\nGIS_CENTROID_X\r\nGIS_CENTROID_Y\r\nGIS_NUM_PARTS\r\nGIS_NUM_POINTS\r\nGIS_AGGREGATED_COUNT\r\nGIS_AGGREGATED_VALUE\r\nGIS_SHAPE_TYPE\r\nGIS_VIEWER_SCALE\r\nGIS_VIEWER_LEVEL"
                      );
                    if ( Pos( "db.", query ) >= 0 )
                        cursorSql[_cursor].fullSearch = true;

                    if ( JoinPrimary == null )
                        JoinPrimary = "";

                    // Rows are ordered by uid unless JoinPrimary names some other column and the
                    // caller has not disabled that ordering.
                    if ( cursorSql[_cursor].disableJoinPrimary ||
                         IsStringEmpty( JoinPrimary ) ||
                         ( CompareText( JoinPrimary, "GIS_UID" ) == 0 ) ||
                         ( CompareText( JoinPrimary, getCmdGEOUID( 0 ) ) == 0 ) ||
                         ( CompareText( JoinPrimary, getCmdGEOUID( 1 ) ) == 0 )
                       )
                        order = getCmdGEOUID( 1 );
                    else
                        order = JoinPrimary;

                    // No cell window is used for a whole-world read, when no grid exists, or when
                    // setUp found the index unusable.
                    if ( GisIsWholeWorld( cursorState[_cursor].curRawExtent ) ||
                         ( idxGridSize <= 0 ) ||
                         !useIndex
                       )
                    {
                        if ( IsStringEmpty( query ) || cursorSql[_cursor].fullSearch ) {
                            memGID = 0;
                            // Only macroMasterUpdate disables the join, so that its rebuild reads
                            // features without the index table it is refilling.
                            if ( cursorSql[_cursor].disableJoin )
                                oGisDb.sqlQueryOpen( Format( getCmd( 49 ),
                                                             ViewFeatures
                                                           ),
                                                     _cursor
                                                   );
                            else
                                oGisDb.sqlQueryOpen( Format( getCmd( 50 ),
                                                             ViewFeatures,
                                                             nameTableIndex,
                                                             order
                                                           ),
                                                     _cursor
                                                   );
                        }
                        else {
                            memGID = 0;
                            oGisDb.sqlQueryOpen( Format( getCmd( 51 ),
                                                         ViewFeatures,
                                                         nameTableIndex,
                                                         query,
                                                         order
                                                       ),
                                                 _cursor
                                               );
                        }
                    }
                    else
                    {
                        // The extent is clipped to ±1e37 so the cell arithmetic stays finite.
                        // Example: x from 100 to 250 with origin 0 and cell size 50 gives cells 2
                        // to 5.
                        ext = GisCommonExtent( cursorState[_cursor].curExtent,
                                               GisExtent( -1e37, -1e37, 1e37, 1e37 )
                                             );
                        cExtent.XMin = FloorS( ( ext.XMin - idxOriginX ) / idxGridSize );
                        cExtent.XMax = FloorS( ( ext.XMax - idxOriginX ) / idxGridSize );
                        cExtent.YMin = FloorS( ( ext.YMin - idxOriginY ) / idxGridSize );
                        cExtent.YMax = FloorS( ( ext.YMax - idxOriginY ) / idxGridSize );

                        if ( IsStringEmpty( query ) || cursorSql[_cursor].fullSearch ) {
                            memGID = 0;
                            oGisDb.sqlQueryOpen( Format( getCmd( 47 ),
                                                         ViewFeatures,
                                                         nameTableIndex,
                                                         TruncS( cExtent.XMin ),
                                                         TruncS( cExtent.XMax ),
                                                         TruncS( cExtent.YMin ),
                                                         TruncS( cExtent.YMax )
                                                       ),
                                                 _cursor
                                               );
                        }
                        else {
                            memGID = 0;
                            oGisDb.sqlQueryOpen( Format( getCmd( 48 ),
                                                         ViewFeatures,
                                                         nameTableIndex,
                                                         query,
                                                         TruncS( cExtent.XMin ),
                                                         TruncS( cExtent.XMax ),
                                                         TruncS( cExtent.YMin ),
                                                         TruncS( cExtent.YMax ),
                                                         order
                                                       ),
                                                 _cursor
                                               );
                        }
                    }

                    cursorSql[_cursor].isEof   = false;
                    // isFirst tells cursorNext to read the row the query opened on instead of
                    // moving past it.
                    cursorSql[_cursor].isFirst = true;

                    cursorNext( _cursor );
                }
                catch ( Exception )
                {
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally {
                unlockThread();
            }
        }

        /// <summary>
        /// Advances to the next shape the cursor should return. It takes rows from the SQL query
        /// first, and once those run out it takes edited candidates. Deleted shapes are skipped on
        /// request, and out-of-scope shapes are skipped where checked. An exception ends the
        /// cursor.
        /// </summary>
        override protected internal void cursorNext( int _cursor )
        {
            int counter;

            lockThread();
            try {
                try {
                    counter = 0;
                    while ( !cursorEof( _cursor ) )
                    {
                        counter++;
                        // Every 1000 passes the busy handler may cancel. The loop then stops with
                        // no current shape, but the cursor is not marked at end.
                        if ( ( counter % 1000 == 0 ) && HourglassShake() ) {
                            cursorSql[_cursor].currShape = null;
                            break;
                        }

                        cursorSql[_cursor].currShape = null;

                        if ( !oGisDb.sqlQueryEof( _cursor ) &&
                             !cursorSql[_cursor].isFirst
                           )
                            oGisDb.sqlQueryMoveNext( _cursor );
                        cursorSql[_cursor].isFirst = false;

                        // A row whose shape comes back null from readShape is skipped, so
                        // candidates are taken only after the SQL rows are exhausted.
                        if ( !oGisDb.sqlQueryEof( _cursor ) ) {
                            readShape( _cursor );
                            if ( cursorSql[_cursor].currShape == null )
                                continue;
                        }

                        if ( cursorSql[_cursor].currShape == null ) {
                            // use edited shapes as candidates
                            cursorSql[_cursor].currShape = nextCandidate( _cursor );
                            if ( cursorSql[_cursor].currShape == null ) {
                                // With neither a row nor a candidate left, the cursor is at end.
                                if ( oGisDb.sqlQueryEof( _cursor ) ) {
                                    cursorSql[_cursor].isEof = true;
                                    return;
                                }
                                continue;
                            }
                        }

                        // The shape is removed from the candidates before it is returned.
                        removeCandidate( _cursor, cursorSql[_cursor].currShape );

                        if ( cursorState[_cursor].curSkipDeleted &&
                             cursorSql[_cursor].currShape.IsDeleted
                           )
                            continue;

                        // isInScope runs only for editable shapes, full searches,
                        // relation-filtered cursors, or shapes with a smart size drawn while the
                        // viewer paints. Other rows are returned exactly as the SQL selected them.
                        if ( ( cursorSql[_cursor].currShape.IsEditable ||
                               cursorSql[_cursor].fullSearch ||
                               ( cursorState[_cursor].curRelShape != null ) ||
                               ( ( Viewer != null ) && Viewer.Ref.InPaint &&
                                 ( cursorSql[_cursor].currShape.SmartSize != 0 )
                               )
                             ) &&
                             !isInScope( cursorSql[_cursor].currShape, _cursor )
                           )
                            continue;

                        return;
                    }
                }
                catch ( Exception )
                {
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally {
                unlockThread();
            }
        }

        override protected internal bool cursorEof( int _cursor )
        {
            return cursorSql[_cursor].isEof;
        }

        override protected internal DRAROVEL_Shape cursorShape( int _cursor )
        {
            // Falls back to the base class when no shape is loaded.
            if ( cursorSql[_cursor].currShape != null )
                return cursorSql[_cursor].currShape;
            else
                return base.cursorShape( _cursor );
        }

        override protected internal void doDestroy()
        {
            base.doDestroy();
        }

        public DRAROVEL_LayerSqlPgdbAbstract()
        {
            // Adds the persistent and exportable flags to whatever subtype flags are already set.
            FSubType = FSubType | (int)DRAROVEL_LayerSubType.Persistent |
                                  (int)DRAROVEL_LayerSubType.Exportable;
        }

        /// <summary>
        /// Replaces the five XML-special characters with entities and copies every other character.
        /// Example: a&lt;b &amp; 'c' becomes a&amp;lt;b &amp;amp; &amp;apos;c&amp;apos;.
        /// </summary>
        internal String escapeXml( String _txt )
        {
            int i;
            String result       = "";
            StringBuilder sb      = new StringBuilder();

            try {
                for ( i = 0; i <= StringLast( _txt ); i++ ) {
                    switch ( _txt[i] ) {
                        case '&' :  sb.Append("&amp;");
                                    break;
                        case '<' :  sb.Append("&lt;");
                                    break;
                        case '>' :  sb.Append("&gt;");
                                    break;
                        case '\'':  sb.Append("&apos;");
                                    break;
                        case '"' :  sb.Append("&quot;");
                                    break;
                        default:    sb.Append(_txt[i]);
                                    break;
                    }
                }
                result      = sb.ToString();
            }
            finally
            {
                // The builder is released through FreeObject, which takes an object reference.
                Object o = sb ;
                FreeObject( ref o );
                sb = (StringBuilder)o;
            }
            return result;
        }

        internal String prepareItemDefinition()
        {
            String csType;

            // The coordinate system kind becomes the xsi type of the SpatialReference element.
            if ( CS is DRAROVEL_CSGeographicCoordinateSystem )
                csType = "GeographicCoordinateSystem";
            else if ( CS is DRAROVEL_CSProjectedCoordinateSystem )
                csType = "ProjectedCoordinateSystem";
            else
                csType = "UnknownCoordinateSystem";

            // Only the table name (used twice), the coordinate system kind, the escaped WKT and
            // the EPSG code vary. The field list and shape type in the text are fixed.
            return Format( "<DEFeatureClassInfo xsi:type='typens:DEFeatureClassInfo' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:typens='http://www.esri.com/schemas/ArcGIS/10.3'><CatalogPath>\\%s</CatalogPath><Name>%s</Name><ChildrenExpanded>false</ChildrenExpanded><DatasetType>esriDTFeatureClass</DatasetType><DSID>3</DSID><Versioned>false</Versioned><CanVersion>false</CanVersion><ConfigurationKeyword></ConfigurationKeyword><RequiredGeodatabaseClientVersion>10.0</RequiredGeodatabaseClientVersion><HasOID>true</HasOID><OIDFieldName>OBJECTID</OIDFieldName><GPFieldInfoExs xsi:type='typens:ArrayOfGPFieldInfoEx'><GPFieldInfoEx xsi:type='typens:GPFieldInfoEx'><Name>OBJECTID</Name><FieldType>esriFieldTypeOID</FieldType><IsNullable>false</IsNullable><Required>true</Required><Editable>false</Editable></GPFieldInfoEx><GPFieldInfoEx xsi:type='typens:GPFieldInfoEx'><Name>Shape</Name><FieldType>esriFieldTypeGeometry</FieldType><IsNullable>true</IsNullable><Required>true</Required></GPFieldInfoEx><GPFieldInfoEx xsi:type='typens:GPFieldInfoEx'><Name>Shape_Length</Name><FieldType>esriFieldTypeDouble</FieldType><IsNullable>true</IsNullable><Required>true</Required><Editable>false</Editable></GPFieldInfoEx><GPFieldInfoEx xsi:type='typens:GPFieldInfoEx'><Name>Shape_Area</Name><FieldType>esriFieldTypeDouble</FieldType><IsNullable>true</IsNullable><Required>true</Required><Editable>false</Editable></GPFieldInfoEx></GPFieldInfoExs><CLSID>{52353152-891A-11D0-BEC6-00805F7C4268}</CLSID><EXTCLSID></EXTCLSID><RelationshipClassNames xsi:type='typens:Names'></RelationshipClassNames><AliasName></AliasName><ModelName></ModelName><HasGlobalID>false</HasGlobalID><GlobalIDFieldName></GlobalIDFieldName><RasterFieldName></RasterFieldName><ExtensionProperties xsi:type='typens:PropertySet'><PropertyArray xsi:type='typens:ArrayOfPropertySetProperty'></PropertyArray></ExtensionProperties><ControllerMemberships xsi:type='typens:ArrayOfControllerMembership'></ControllerMemberships><EditorTrackingEnabled>false</EditorTrackingEnabled><CreatorFieldName></CreatorFieldName><CreatedAtFieldName></CreatedAtFieldName><EditorFieldName></EditorFieldName><EditedAtFieldName></EditedAtFieldName><IsTimeInUTC>true</IsTimeInUTC><FeatureType>esriFTSimple</FeatureType><ShapeType>esriGeometryPolygon</ShapeType><ShapeFieldName>Shape</ShapeFieldName><HasM>false</HasM><HasZ>false</HasZ><HasSpatialIndex>true</HasSpatialIndex><AreaFieldName>Shape_Area</AreaFieldName><LengthFieldName>Shape_Length</LengthFieldName><Extent xsi:nil='true'/><SpatialReference xsi:type='typens:%s'><WKT>%s</WKT><HighPrecision>true</HighPrecision><WKID>%d</WKID></SpatialReference><ChangeTracked>false</ChangeTracked><FieldFilteringEnabled>false</FieldFilteringEnabled><FilteredFieldNames xsi:type='typens:Names'></FilteredFieldNames></DEFeatureClassInfo>",
                           Table,
                           Table,
                           csType,
                           escapeXml( CS.WKT ),
                           CS.EPSG
                         );
        }

        internal void deleteFieldInfo( String _name )
        {
            // Removes the catalog field row for this column of Table.
            oGisDb.sqlExec( Format( getCmd( 54 ),
                                    sqlQuote( Table ),
                                    sqlQuote( _name )
                                  )
                          );
        }

        internal void addFieldInfo( String         _name,
                                    DRAROVEL_FieldType _type
                                  )
        {
            // The older catalog only: the field is registered with its name as alias and model
            // name, required 1, subtype-fixed 0, editable 1.
            if ( !isNewVersion )
                oGisDb.sqlExec( Format( getCmd( 72 ),
                                        sqlQuote( _name ),
                                        sqlQuote( _name ),
                                        sqlQuote( _name ),
                                        1,
                                        0,
                                        1,
                                        sqlQuote( Table )
                                      )
                              );
        }

        // Double single quotes of a value placed inside an SQL text literal.
        private static String sqlQuote( String _txt )
        {
            // Null passes through unchanged; otherwise each single quote is doubled, so "it's"
            // becomes "it''s".
            if ( _txt == null )
                return _txt;
            return _txt.Replace( "'", "''" );
        }

        public override void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
        {
            // After the base build, an empty path builds on this layer's own connection without
            // dropping the table first. Any other path is built through a fresh instance of the
            // same concrete type, which drops the existing table before creating it.
            base.Build(_path, _extent, _type, _dim);

            if (IsReadOnly)
                return;

            if ( IsStringEmpty( _path ) ) {
                macroConnect();
                try {
                    try {
                        // Catalog creation errors are ignored so an existing catalog does not stop
                        // table creation.
                        macroMasterCreate();
                    }
                    catch ( Exception )
                    {

                    }
                    macroTableCreate(_extent, _type );
                }
                finally
                {
                    macroDisconnect();
                }
            }
            else
            {
                // The temporary instance gets this layer's parameters, SQL event handler,
                // coordinate system and password handler, so it connects and writes like this
                // layer but to _path. It is freed in the finally block.
                DRAROVEL_LayerSqlPgdbAbstract _layer = (DRAROVEL_LayerSqlPgdbAbstract)Activator.CreateInstance( GetType() );
                _layer.FSQLParameters.Assign( FSQLParameters );
                _layer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;
                try
                {
                    _layer.CS = CS;

                    _layer.FOnPassword = FOnPassword;

                    _layer.Path = _path;

                    _layer.macroConnect();
                    try {

                        try {
                            _layer.macroMasterCreate();
                        }
                        catch ( Exception )
                        {

                        }
                        try {
                            _layer.macroTableDrop();
                        }
                        catch ( Exception )
                        {

                        }
                        _layer.macroTableCreate( _extent, _type );
                    }
                    finally
                    {
                        _layer.macroDisconnect();
                    }
                }
                finally
                {
                    Object o = _layer ;
                    FreeObject( ref o );
                    _layer = (DRAROVEL_LayerSqlPgdbAbstract)o;
                }
            }
        }

        /// <summary>
        /// Replaces the table with the shapes of _layer. It drops and rebuilds the table, copies
        /// and creates the field structure, imports each matching shape with a new uid, rebuilds
        /// the index and catalog extent, then reopens this layer. Nothing happens for read-only
        /// layers or a null source.
        /// </summary>
        public override void  ImportLayerEx(
                                                DRAROVEL_LayerVector _layer,
                                                DRAROVEL_Extent      _extent,
                                                DRAROVEL_ShapeType   _type,
                                                String           _scope,
                                                DRAROVEL_Shape       _shape,
                                                String           _de9im,
                                                bool             _truncated
                                              )
        {
            if ( IsReadOnly )
                return;

            if ( _layer == null ) return;

            int i ;
            DRAROVEL_Shape shp1, shp2 ;
            DRAROVEL_ShapeType curSubType;
            bool firstShape ;
            uint i0       = 0;

            // Taken only as the total for progress reports.
            long lastUid  = _layer.GetLastUid();
            bool breakGlobal = false ;
            this.Extent   = _layer.Extent;

            curSubType = _type ;
            firstShape                = true;
            // An Unknown target type is replaced by the source layer's default type, so normally
            // only shapes of one type are imported.
            if ( curSubType == DRAROVEL_ShapeType.Unknown )
                curSubType= _layer.DefaultShapeType ;
            RaiseBusyPrepare( _layer,
                              Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                      Name
                                    )
                            );

            // ViewFeatures is cleared during the import, so reads and writes address Table
            // directly; the saved value is restored before reopening.
            String vf = FViewFeatures;

            try {
                try
                {
                    // The old table is dropped on a separate short connection, and a failure, such
                    // as no table existing, is ignored.
                    macroConnect();
                    macroTableDrop();
                    macroDisconnect();
                }
                catch ( Exception )
                {
                }

                ViewFeatures = "";
                // The build starts from a zero extent; the real extent is gathered from the
                // imported shapes.
                Build( Path,
                       GisExtent( 0, 0, 0, 0 ),
                       curSubType,
                       _layer.DefaultDimension
                     );

                macroConnect();
                ViewFeatures = "";
                Fields.Clear();
                ImportStructure( _layer );

                try
                {
                    // Same name-length limit as macroTableAlter, with 16 when entry 94 is not a
                    // number.
                    i              = StrToInt( getCmd( 94 ) );
                }
                catch ( Exception )
                {
                    i              = 16;
                }
                PrepareExportFieldNames(i);
                // Adds a column for every imported field, renaming on clashes, before any shape is
                // written.
                macroTableAlter( this );
                ExportStructureToFLD();
                macroUpdateStart();
                macroBeginBatchMode();
                try {
                    foreach ( DRAROVEL_Shape shpl in _layer.Loop( _extent, _scope, _shape, _de9im ) )
                    {
                        shp1 = shpl;

                        // Each shape is converted to this layer's coordinate system and optionally
                        // truncated to _extent. A null result is skipped, and a converted copy is
                        // freed after use.
                        shp2 = shp1.PrepareExportShape( CS,
                                                        _extent,
                                                        _truncated,
                                                        true
                                                      );
                        if ( shp2 != null )
                        try
                        {
                            if ( !shp2.IsDeleted &&
                                 ( ( shp2.ShapeType == curSubType ) ||
                                   ( curSubType == DRAROVEL_ShapeType.Unknown )
                                 )
                               )
                            {
                                // The first accepted shape sets the extent; later ones enlarge it.
                                if ( firstShape ) {
                                    this.Extent = shp2.Extent;
                                    firstShape                = false;
                                }
                                else
                                    this.Extent = GisMaxExtent( this.Extent,
                                                                      shp2.Extent
                                                                    );
                                macroShapeUpdate( shp2, true );
                            }
                        }
                        finally {
                            if ( shp1 != shp2 )
                            {
                                Object o =  shp2 ;
                                FreeObject( ref o );
                                shp2 = (DRAROVEL_Shape)o ;
                            }
                        }
                        // Progress is checked before i0 is incremented, so reports come at the
                        // 2nd, 102nd, 202nd shape and so on.
                        if ( i0 % 100 == 1)
                        {
                            breakGlobal = RaiseBusyShake( _layer,
                                                          shp1.Uid,
                                                          lastUid
                                                        );
                            if ( breakGlobal )
                                break;
                        }
                        i0++;
                    } //while
                }
                finally {
                    // The index rebuild and catalog update run even when the loop was cancelled or
                    // threw, followed by the commit and the end of batch mode.
                    macroMasterUpdate( this.Extent, curSubType, "", DefaultDimension );
                    macroUpdateEnd();
                    macroEndBatchMode();
                    FIsModified  = false;
                }
            } // try
            finally {
                try
                {
                    // The layer is closed and reopened with the restored view so it reflects the
                    // new table. Errors here are ignored.
                    macroDisconnect();
                    Items.Clear();
                    Fields.Clear();
                    FIsModified  = false;
                    FIsOpened    = false;
                    ViewFeatures = vf;
                    Open();
                }
                catch ( Exception )
                {
                }
                RaiseBusyRelease( _layer );
            }
        }

        /// <summary>
        /// Appends the shapes of _layer to the existing table without dropping it. It merges the
        /// field structure, writes each matching shape with a new uid, and then rebuilds the index
        /// and catalog extent.
        /// </summary>
        public override void MergeLayerEx(
                                                  DRAROVEL_LayerVector _layer,
                                                  DRAROVEL_Extent      _extent,
                                                  DRAROVEL_ShapeType   _type,
                                                  String           _scope,
                                                  DRAROVEL_Shape       _shape,
                                                  String           _de9im,
                                                  bool             _truncated,
                                                  bool             _restrict
                                                )
        {
            int i;
            DRAROVEL_Shape shp1, shp2 ;
            DRAROVEL_ShapeType  curSubType;
            bool firstShape ;
            uint i0;

            if ( IsReadOnly )
                return;

            if ( _layer == null ) return;

            macroConnect();

            long lastUid  = _layer.GetLastUid();

            bool breakGlobal = false ;
            this.Extent = this.Extent;
            // A whole-world extent is replaced by the first merged shape's extent; any other
            // extent is only enlarged.
            if ( GisIsWholeWorld(Extent) )
                firstShape                = true;
            else
                firstShape                = false;

            i0                        = 0;
            curSubType = _type ;
             RaiseBusyPrepare( _layer,
                              Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                      Name
                                    )
                            );
            try {
                try {
                    i                   = StrToInt( getCmd( 94 ) );
                }
                catch ( Exception )
                {
                    i                   = 16;
                }
                PrepareExportFieldNames(i);
                _layer.PrepareExportFieldNames( i,
                                                (object)this == (object)_layer ? false : true
                                              );
                // Merges the source fields into this layer, with _restrict passed through, before
                // shapes are written.
                MergeStructure( _layer, _restrict, true );

                macroUpdateStart();
                try {
                    foreach ( DRAROVEL_Shape shpl in _layer.Loop( _extent, _scope, _shape, _de9im ) )
                    {
                        shp1 = shpl;
                        shp2 = shp1.PrepareExportShape( CS,
                                                        _extent,
                                                        _truncated,
                                                        true
                                                      );
                        if ( shp2 != null )
                        try
                        {
                            if ( !shp2.IsDeleted &&
                                 ( ( shp2.ShapeType == curSubType ) ||
                                   ( curSubType == DRAROVEL_ShapeType.Unknown )
                                 )
                               )
                            {
                                if ( firstShape ) {
                                    this.Extent = shp2.Extent;
                                    firstShape                = false;
                                }
                                else
                                    this.Extent = GisMaxExtent( this.Extent,
                                                                      shp2.Extent
                                                                    );
                                macroShapeUpdate( shp2, true );
                            }
                        }
                        finally {
                            if ( shp1 != shp2 )
                            {
                                Object o = shp2 ;
                                FreeObject( ref o );
                                shp2 = (DRAROVEL_Shape)o ;
                            }
                        }
                        if ( i0 % 100 == 1)
                        {
                            breakGlobal = RaiseBusyShake( _layer,
                                                          shp1.Uid,
                                                          lastUid
                                                        );
                            if ( breakGlobal )
                                break;
                        }
                        i0++;
                    } //while
                }
                finally {
                    // Runs even after a cancel or an exception, so the index and catalog reflect
                    // the rows already written.
                    macroMasterUpdate( this.Extent, curSubType, Table, DefaultDimension );
                    macroUpdateEnd();
                    FIsModified  = false;
                }
            } // try
            finally {
                RaiseBusyRelease( _layer );
            }
        }

        /// <summary>
        /// Lists each registered geometry table with its shape type. A failed query leaves the rows
        /// read so far. A connection failure raised as EGIS_Exception is logged and gives an empty
        /// list, while other exception types propagate.
        /// </summary>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            String        tableName       ;
            int           shpType         ;
            DRAROVEL_ShapeType    ShapeType       ;
            TList<DRAROVEL_LayerInfo>  result = new TList<DRAROVEL_LayerInfo>();

            try {
                macroConnect();
                try {
                    try {
                        oGisDb.sqlQueryOpen(getCmd(39), 0);
                        while (!oGisDb.sqlQueryEof(0))
                        {
                            tableName   = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                            shpType     = VarToInt32( oGisDb.sqlQueryGetFieldById(1, 0) );
                            switch ( shpType )
                            {
                                case 1: ShapeType  = DRAROVEL_ShapeType.Point ;
                                        break;
                                case 2: ShapeType  = DRAROVEL_ShapeType.MultiPoint ;
                                        break;
                                case 3: ShapeType  = DRAROVEL_ShapeType.Arc ;
                                        break;
                                case 4: ShapeType  = DRAROVEL_ShapeType.Polygon ;
                                        break;
                                case 9: ShapeType  = DRAROVEL_ShapeType.MultiPatch ;
                                        break;
                                default : ShapeType  = DRAROVEL_ShapeType.Unknown ;
                                        break;
                            }

                            result.Add( new DRAROVEL_LayerInfo(tableName, DRAROVEL_RegisteredLayerType.Vector, ShapeType ));
                            oGisDb.sqlQueryMoveNext(0);
                        }
                    }
                    catch ( Exception )
                    {
                    }
                }
                finally {
                    oGisDb.sqlQueryClose(0);
                    macroDisconnect();
                }
            }
            catch (EGIS_Exception E)
            {
                DRAROVEL_Logger.AsError(GetType().Name, E.Message);
            }
            return result;
        }

        public override void RevertShapes()
        {
            base.RevertShapes();
            // Clears the loaded shapes of cursors 0 and 1 so they are not returned after the
            // revert.
            for ( int i = 0; i <= 1; i++ )
                cursorSql[i].currShape              = null;
        }

        /// <summary>
        /// Finds a shape by uid. It tries the base class, then the cursor's current shape, then a
        /// forward scan that stops once a larger uid appears. If that fails, it re-queries the uid
        /// window. Returns null when nothing matches.
        /// </summary>
        public override DRAROVEL_Shape GetShape( long _uid,
                                             int _cursor
                                           )
        {
            DRAROVEL_Shape result ;
            lockThread();
            try {
                result = base.GetShape( _uid, _cursor );
                if ( result != null )
                    return result;

                if ( (cursorShape(_cursor) != null) && (cursorShape(_cursor).Uid == _uid) )
                    return cursorShape(_cursor);

                while ( !cursorEof( _cursor ) )
                {
                    cursorNext( _cursor );
                    if (cursorShape(_cursor) != null )
                    {
                        if ( cursorShape(_cursor).Uid == _uid )
                            return cursorShape(_cursor);
                        else if ( cursorShape(_cursor).Uid > _uid )
                            break;
                    }
                    else
                        break;
                }
                // Disabling the primary join order makes the re-query sort by uid, which the
                // forward scan in later calls relies on.
                cursorSql[_cursor].disableJoinPrimary = true;
                try {
                    // Example: uid 1200 gives the filter (GIS_UID>=1200) and (GIS_UID<=1700). The
                    // window stays open on the cursor, so a later call for a nearby larger uid can
                    // be met by the forward scan.
                    cursorFirst( _cursor,
                                 false,
                                 GisWholeWorld(),
                                 Format( getCmd(93),
                                         "GIS_UID",
                                         _uid,
                                         "GIS_UID",
                                         _uid + 500
                                       ),
                                 null,
                                 "",
                                 true
                               );
                }
                finally {
                    cursorSql[_cursor].disableJoinPrimary = false;
                }
                if ( (cursorShape(_cursor) != null) && (cursorShape(_cursor).Uid == _uid) )
                    return cursorShape(_cursor);
            }
            finally {
                unlockThread();
            }

            return result;
        }

        override public long GetLastUid()
        {
            long uidPgdb, uidBase;
            lockThread();
            try {
                // The larger of the stored maximum and the base class value, so uids of unsaved
                // shapes are also covered.
                uidPgdb = macroUidLast();
                uidBase = base.GetLastUid();
                if ( uidPgdb > uidBase )
                    uidBase = uidPgdb;
            }
            finally {
                unlockThread();
            }
            return uidBase;
        }


        override public Int64 GetNewUid()
        {
            lockThread();
            try {
                // Inserts a placeholder row, so the uid is taken in the table at once.
                return macroUidReserve();
            }
            finally {
                unlockThread();
            }
        }

        override public void SaveData()
        {
            int i;
            DRAROVEL_Shape shp;
            bool first = true;
            uint i0;
            int  shpCount = Items.Count ;
            bool breakGlobal = false ;
            // Field rules are saved first, even for read-only layers.
            SaveFieldRules();
            if (IsReadOnly)
                return;

            iCodePage = CodePage;
            iJoinCodePage = JoinCodePage;
            i0          = 0 ;
            RaiseBusyPrepare( this,
                              Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                      Name
                                    )
                            );
            try {
                macroConnect();
                // Columns are altered before any shape is written so every saved field has a
                // column.
                macroTableAlter(this);

                first       = true;

                ExportStructureToFLD();
                bool success = false ;
                macroUpdateStart();
                try {
                    // Only modified items are written: deleted ones are removed, and the others
                    // are updated and enlarge the extent.
                    for ( i = 0; i <= Items.Count - 1; i++ ) {
                        shp       = Items[i];
                        if ( !shp.IsModified )
                            continue;
                        if (shp.IsDeleted)
                            macroShapeDelete( shp.Uid );
                        else {
                            if ( first ) {
                                // A whole-world extent is replaced by the first written shape's
                                // extent; a GisNoWorld or real extent is kept and enlarged.
                                if ( ( !GisIsNoWorld(Extent)    ) &&
                                     ( GisIsWholeWorld(Extent)  )
                                   )
                                    this.Extent = shp.Extent;
                                first       = false;
                            }
                            this.Extent = GisMaxExtent( this.Extent,
                                                              shp.Extent
                                                            );
                            macroShapeUpdate( shp, false );
                            i0++;
                            if ( i0 % 100 == 1 )
                            {
                                // Progress reports the item position against the total item count,
                                // including unmodified items.
                                breakGlobal = RaiseBusyShake( this, i + 1, shpCount );
                                if ( breakGlobal )
                                    break;
                            }
                        }
                    }
                    // A cancel, or an exception that skips this line, leaves success false. In
                    // that case the catalog is not updated and the items are kept, but the rows
                    // already written are still committed.
                    success = !breakGlobal ;
                }
                finally {
                    if ( success )
                    {
                        // The catalog and index are updated only if at least one shape was
                        // written.
                        if ( !first )
                            macroMasterUpdate( this.Extent,
                                               DefaultShapeType,
                                               Table,
                                               DefaultDimension
                                             );
                        Items.Clear();
                    }
                    macroUpdateEnd();
                    FIsModified  = false;
                    // Candidates of cursors 0 and 1 are rebuilt and their loaded shapes cleared,
                    // so cursors read the saved state.
                    for ( i = 0; i <= 1; i++ ) {
                        prepareCandidates(i);
                        cursorSql[i].currShape              = null;
                    }
                }
            } // try
            finally {
                RaiseBusyRelease( this );
            }
            
            base.SaveData();
        }

        public override int DormantGain()
        {
            // Returns 0 when dormant mode is off, otherwise 1.
            if ( DormantMode          == DRAROVEL_LayerDormantMode.Off )
                return 0;
            else
                return 1 ;
        }

        public override void Dormant()
        {
            if (DormantMode          == DRAROVEL_LayerDormantMode.Off)
                return;

            base.Dormant();

            // After the base class goes dormant, query cursor 0 and both table slots are closed;
            // the connection itself stays open.
            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );
        }

        // Get master table name used by personal geodatabase.
        public String TableMaster
        {
            get
            {
                return fget_TableMaster();
            }
        }

        // Get dataset holding created file/layer.
        public String Dataset
        {
            get
            {
                return nameDataset;
            }

        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <inheritdoc/>
        public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            /// <summary>
            /// Single instance created by the static constructor and returned by GetMetaClass.
            /// </summary>
            public static readonly DRAROVEL_LayerSqlPgdbAbstract.MetaClass Instance;
            

            protected internal MetaClass()
            {

            }

            static MetaClass()
             {
                Instance                                 = new DRAROVEL_LayerSqlPgdbAbstract.MetaClass();
             }

             public override Type ActualType()
             {
                return typeof(DRAROVEL_LayerSqlPgdbAbstract);
             }

             public override Object @new()
             {
                // dummy since it is abstract
                throw new Exception("abstract method");
             }
        }

        public struct T_cursorSql_LayerSqlPgdb
        {
            /// <summary>
            /// Set while the cursor is open. cursorClose trims the array from the end up to the
            /// last entry still in use.
            /// </summary>
            public bool              curInUse;
            /// <summary>
            /// Set by cursorFirst so the first cursorNext reads the row the query opened on.
            /// </summary>
            public bool              isFirst;
            public bool              isEof;
            /// <summary>
            /// Set by GetShape during its re-query so rows are ordered by uid.
            /// </summary>
            public bool              disableJoinPrimary;
            /// <summary>
            /// Set by macroMasterUpdate during an index rebuild so cursorFirst reads without
            /// joining the index table.
            /// </summary>
            public bool              disableJoin;
            /// <summary>
            /// Set when the query cannot go to SQL; cursorNext then tests every shape with
            /// isInScope.
            /// </summary>
            public bool              fullSearch;
            /// <summary>
            /// Shape returned by cursorShape. It is filled by readShape or taken from the edited
            /// candidates.
            /// </summary>
            public DRAROVEL_Shape        currShape;
            /// <summary>
            /// Per-type shape holders created in cursorOpen and freed in cursorClose.
            /// </summary>
            public DRAROVEL_ShapePoint               currPoint;
            public DRAROVEL_ShapeArc                 currArc;
            public DRAROVEL_ShapePolygon             currPolygon;
            public DRAROVEL_ShapeMultiPatch          currMultiPatch;
            public DRAROVEL_ShapeMultiPoint          currMultipoint;
        }
    }
}
