/*
 * Holds SQL text templates for keeping spatial layers in relational tables, each paired with an
 * integer id; the ids run consecutively from IdBegin to IdEnd. Each template mixes printf-style
 * %s/%d slots, filled by position, with <#...#> tokens that must be replaced before the text
 * reaches a database. The templates cover a layer catalog table, per-layer geometry and feature
 * tables joined on UID, and extent queries. They also cover an SQLite R-tree kept in step by
 * triggers, and a change log that triggers fill and that is read back per shape.
 */
namespace Internal {
	internal class SqlLayerStatements {
		public const int Reserved = 99;

		public const int BlockSize = 100;

		public const int MaxBlocks = 500;

		/// <summary>
		/// First statement id; it equals IdCreateLayerSqlTable, and IdEnd is the last id,
		/// inclusive, giving 96 statements.
		/// </summary>
		public const int IdBegin = 0;

		/// <summary>
		/// The catalog has one row per layer: its name, its bounding box, its shape type and
		/// optional spatial-reference text. The insert, update, select and delete templates below
		/// address a row by NAME.
		/// </summary>
		public const string CreateLayerSqlTable = "CREATE TABLE <#ttkGISLayerSQL#> ( <#NAME#> <#VARCHAR#>(64),<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#SHAPETYPE#> <#SMALLINT#>, <#SRTEXT#> <#VARCHAR(2048)#>)";

		public const int IdCreateLayerSqlTable = 0;

		/// <summary>
		/// Geometry table for one layer: UID is the primary key and all four bounds are NOT NULL,
		/// so every row can be tested against an extent. The %s slot takes the table name.
		/// </summary>
		public const string CreateGeometryTable = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#> NOT NULL, <#XMAX#> <#DOUBLE#> NOT NULL,<#YMIN#> <#DOUBLE#> NOT NULL, <#YMAX#> <#DOUBLE#> NOT NULL,<#SHAPETYPE#> <#SMALLINT#>,<#GEOMETRY#> <#BLOB#>)";

		public const int IdCreateGeometryTable = 1;

		/// <summary>
		/// The feature table starts with UID only; the Add...Column templates below add typed
		/// columns to a table named in their first slot.
		/// </summary>
		public const string CreateFeatureTable = "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>)";

		public const int IdCreateFeatureTable = 2;

		public const string DropTable = "DROP TABLE <#IF_EXISTS#> %s";

		public const int IdDropTable = 3;

		/// <summary>
		/// Index names are the table token, the _IDX_ token and the column token joined together,
		/// so each table and column pair gets its own index name.
		/// </summary>
		public const string CreateLayerSqlNameIndex = "CREATE UNIQUE INDEX <#ttkGISLayerSQL#><#_IDX_#><#NAME#> ON <#ttkGISLayerSQL#> (<#NAME#>)";

		public const int IdCreateLayerSqlNameIndex = 4;

		/// <summary>
		/// Both %s slots take the same table name: the first builds the index name and the second
		/// names the indexed table.
		/// </summary>
		public const string CreateUidIndex = "CREATE UNIQUE <#DESC_IB#> INDEX %s<#_IDX_#><#UID#> ON %s (<#UID#> <#DESC#>)";

		public const int IdCreateUidIndex = 5;

		public const string CreateXMinIndex = "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)";

		public const int IdCreateXMinIndex = 6;

		public const string CreateXMaxIndex = "CREATE INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#>)";

		public const int IdCreateXMaxIndex = 7;

		public const string CreateYMinIndex = "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)";

		public const int IdCreateYMinIndex = 8;

		public const string CreateYMaxIndex = "CREATE INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#>)";

		public const int IdCreateYMaxIndex = 9;

		/// <summary>
		/// Values are positional, so they must follow the column order of CreateLayerSqlTable:
		/// name, xmin, xmax, ymin, ymax, shape type, SR text. The bounds are %s slots, so the
		/// caller supplies already formatted number text.
		/// </summary>
		public const string InsertLayerSqlWithSrText = "INSERT INTO <#ttkGISLayerSQL#> VALUES('%s',%s,%s,%s,%s,%d,'%s')";

		public const int IdInsertLayerSqlWithSrText = 10;

		/// <summary>
		/// Names its columns and leaves SRTEXT out.
		/// </summary>
		public const string InsertLayerSql = "INSERT INTO <#ttkGISLayerSQL#> (<#NAME#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>) VALUES('%s',%s,%s,%s,%s,%d)";

		public const int IdInsertLayerSql = 11;

		/// <summary>
		/// Slot order differs from the insert: four bounds, shape type, SR text, then the layer
		/// name last for the WHERE clause.
		/// </summary>
		public const string UpdateLayerSqlWithSrText = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d, <#SRTEXT#>='%s' WHERE <#NAME#>='%s'";

		public const int IdUpdateLayerSqlWithSrText = 12;

		public const string UpdateLayerSql = "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d WHERE <#NAME#>='%s'";

		public const int IdUpdateLayerSql = 13;

		public const string SelectLayerSql = "SELECT * FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'";

		public const int IdSelectLayerSql = 14;

		public const string SelectLayerNames = "SELECT <#NAME#>, <#SHAPETYPE#> FROM <#ttkGISLayerSQL#>";

		public const int IdSelectLayerNames = 15;

		public const string SelectAll = "SELECT * FROM %s";

		public const int IdSelectAll = 16;

		public const string SelectColumns = "SELECT %s FROM %s";

		public const int IdSelectColumns = 17;

		public const string SelectColumnsWhere = "SELECT %s FROM %s WHERE %s";

		public const int IdSelectColumnsWhere = 18;

		/// <summary>
		/// The text is the same as SelectColumnsWhere; only the id differs.
		/// </summary>
		public const string SelectColumnsWhereAlt = "SELECT %s FROM %s WHERE %s";

		public const int IdSelectColumnsWhereAlt = 19;

		/// <summary>
		/// Slots in order: feature column list, feature table, geometry table, integer UID. The two
		/// aliased tables are joined on UID, so a shape missing from either table returns no row.
		/// </summary>
		public const string SelectShapeByUid = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#UID#>=%d) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapeByUid = 20;

		/// <summary>
		/// Overlap test with strict inequalities: the first bound slot is the query's xmin,
		/// compared against the shape's XMAX, and so on. Example: for a query x range 0..10, a
		/// shape with XMIN=10 fails XMIN&lt;10 and is excluded, so touching boxes are left out. The
		/// %s after the last bound sits directly before AND, so it must be empty or a complete
		/// clause that carries its own connector.
		/// </summary>
		public const string SelectShapesByExtent = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE   <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesByExtent = 21;

		/// <summary>
		/// Same slots as SelectShapesByExtent, with a parenthesised filter expression inserted
		/// after the two table names.
		/// </summary>
		public const string SelectShapesByFilterAndExtent = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE  (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND     <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesByFilterAndExtent = 22;

		/// <summary>
		/// The WHERE slot sits directly before the join condition with no connector, so a non-empty
		/// value must end with one, for example "A=1 AND".
		/// </summary>
		public const string SelectShapesWhere = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE %s    (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesWhere = 23;

		/// <summary>
		/// The second %s follows the parenthesised filter and sits before AND, so it must be empty
		/// or bring its own connector.
		/// </summary>
		public const string SelectShapesByFilter = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) %s AND  (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesByFilter = 24;

		/// <summary>
		/// The result column is aliased to the MaxUidColumn token so the caller can read it by that
		/// name.
		/// </summary>
		public const string SelectMaxUid = "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s";

		public const int IdSelectMaxUid = 25;

		public const string MaxUidColumn = "<#MAX_UID#>";

		public const int IdMaxUidColumn = 26;

		public const string DeleteShape = "DELETE FROM %S WHERE <#UID#>=%d";

		public const int IdDeleteShape = 27;

		public const string DeleteLayerSql = "DELETE FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'";

		public const int IdDeleteLayerSql = 28;

		/// <summary>
		/// SET-list fragment whose named parameters match the column names; the geometry parameter
		/// is a token of its own rather than plain :GEOMETRY.
		/// </summary>
		public const string UpdateGeometryAssignments = "<#XMIN#>=:<#XMIN#>,<#XMAX#>=:<#XMAX#>,<#YMIN#>=:<#YMIN#>,<#YMAX#>=:<#YMAX#>,<#SHAPETYPE#>=:<#SHAPETYPE#>,<#GEOMETRY#>=<#:GEOMETRY#> ";

		public const int IdUpdateGeometryAssignments = 29;

		public const string UpdateByKey = "UPDATE %s SET %s WHERE %s=%s";

		public const int IdUpdateByKey = 30;

		/// <summary>
		/// Slots: table, SET list, key column, key parameter name (the leading colon is already in
		/// the text), then a trailing clause.
		/// </summary>
		public const string UpdateByKeyParam = "UPDATE %s SET %s WHERE %s=:%s %s";

		public const int IdUpdateByKeyParam = 31;

		public const string UpdateWhere = "UPDATE %s SET %s WHERE %s";

		public const int IdUpdateWhere = 32;

		public const string UidColumn = "<#UID#>";

		public const int IdUidColumn = 33;

		public const string UidParam = ":<#UID#>";

		public const int IdUidParam = 34;

		/// <summary>
		/// Lists the same seven items in the same order as GeometryParamList, so the two can fill
		/// the column and value slots of InsertColumns side by side.
		/// </summary>
		public const string GeometryColumnList = "<#UID#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>,<#GEOMETRY#>";

		public const int IdGeometryColumnList = 35;

		public const string GeometryParamList = ":<#UID#>,:<#XMIN#>,:<#XMAX#>,:<#YMIN#>,:<#YMAX#>,:<#SHAPETYPE#>,<#:GEOMETRY#>";

		public const int IdGeometryParamList = 36;

		public const string InsertColumns = "INSERT INTO %s ( %s ) VALUES ( %s )";

		public const int IdInsertColumns = 37;

		/// <summary>
		/// The last slot follows VALUES, where a clause such as ReturningGeometry can go.
		/// </summary>
		public const string InsertColumnsWithSuffix = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";

		public const int IdInsertColumnsWithSuffix = 38;

		public const string ReturningGeometry = "returning <#GEOMETRY#> into :<#GEOMETRY#>";

		public const int IdReturningGeometry = 39;

		public const string DropColumn = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

		public const int IdDropColumn = 40;

		/// <summary>
		/// The %d length is followed by a type token inside the parentheses.
		/// </summary>
		public const string AddVarcharColumn = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";

		public const int IdAddVarcharColumn = 41;

		public const string AddClobColumn = "ALTER TABLE %s ADD %s <#CLOB#>";

		public const int IdAddClobColumn = 42;

		public const string AlterVarcharLength = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

		public const int IdAlterVarcharLength = 43;

		public const string AddDateColumn = "ALTER TABLE %s ADD %s <#DATE#>";

		public const int IdAddDateColumn = 44;

		public const string AddLogicalColumn = "ALTER TABLE %s ADD %s <#LOGICAL#>";

		public const int IdAddLogicalColumn = 45;

		public const string AddIntegerColumn = "ALTER TABLE %s ADD %s <#INTEGER#>";

		public const int IdAddIntegerColumn = 46;

		public const string AddBigintColumn = "ALTER TABLE %s ADD %s <#BIGINT#>";

		public const int IdAddBigintColumn = 47;

		public const string AddDoubleColumn = "ALTER TABLE %s ADD %s <#DOUBLE#>";

		public const int IdAddDoubleColumn = 48;

		public const string EqualsFilter = "%s=%d";

		public const int IdEqualsFilter = 49;

		/// <summary>
		/// Takes four slots, with the column name given twice. Example: column UID, 10 and 20 gives
		/// "(UID&gt;=10) and (UID&lt;=20)", inclusive at both ends.
		/// </summary>
		public const string RangeFilter = "(%s>=%d) and (%s<=%d)";

		public const int IdRangeFilter = 50;

		public const string NameFilter = "<#NAME#>='%s'";

		public const int IdNameFilter = 51;

		public const string MaxNameLength = "<#MAX_NAMELENGTH#>";

		public const int IdMaxNameLength = 52;

		public const string MaxTextLength = "<#MAX_TEXTLENGTH#>";

		public const int IdMaxTextLength = 53;

		public const string LayerSqlTableName = "<#ttkGISLayerSQL#>";

		public const int IdLayerSqlTableName = 54;

		public const string NameColumn = "<#NAME#>";

		public const int IdNameColumn = 55;

		public const string XMinColumn = "<#XMIN#>";

		public const int IdXMinColumn = 56;

		public const string XMaxColumn = "<#XMAX#>";

		public const int IdXMaxColumn = 57;

		public const string YMinColumn = "<#YMIN#>";

		public const int IdYMinColumn = 58;

		public const string YMaxColumn = "<#YMAX#>";

		public const int IdYMaxColumn = 59;

		public const string ShapeTypeColumn = "<#SHAPETYPE#>";

		public const int IdShapeTypeColumn = 60;

		public const string SrTextColumn = "<#SRTEXT#>";

		public const int IdSrTextColumn = 61;

		public const string UidField = "<#UID#>";

		public const int IdUidField = 62;

		public const string GeometryColumn = "<#GEOMETRY#>";

		public const int IdGeometryColumn = 63;

		public const string GeometryParam = "<#:GEOMETRY#>";

		public const int IdGeometryParam = 64;

		/// <summary>
		/// Wraps hex text as binary data, using PostgreSQL DECODE here and an SQL x'' blob literal
		/// in HexBlob.
		/// </summary>
		public const string HexDecode = "DECODE('%s', 'hex')";

		public const int IdHexDecode = 65;

		public const string HexBlob = "BLOB(x'%s')";

		public const int IdHexBlob = 66;

		public const string GeometryFieldList = "<#UID#>=#13#10<#XMIN#>=#13#10<#XMAX#>=#13#10<#YMIN#>=#13#10<#YMAX#>=#13#10<#SHAPETYPE#>=#13#10<#GEOMETRY#>=#13#10";

		public const int IdGeometryFieldList = 67;

		public const string GeometryAlias = "<#GEO#>";

		public const int IdGeometryAlias = 68;

		public const string FeatureAlias = "<#FEA#>";

		public const int IdFeatureAlias = 69;

		public const string IndexSuffix = "<#IDX#>";

		public const int IdIndexSuffix = 70;

		public const string LogSuffix = "<#LOG#>";

		public const int IdLogSuffix = 71;

		/// <summary>
		/// Slots are the schema and table name. Columns matching the WKB token are left out, and
		/// the rest come back in their declared order.
		/// </summary>
		public const string SelectColumnNames = "SELECT column_name FROM information_schema.columns WHERE table_schema='%s' and table_name='%s' AND column_name NOT LIKE '<#WKB#>' ORDER BY ordinal_position";

		public const int IdSelectColumnNames = 72;

		public const string ColumnNameField = "<#COLUMN_NAME#>";

		public const int IdColumnNameField = 73;

		public const string SelectCatalogSchema = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";

		public const int IdSelectCatalogSchema = 74;

		/// <summary>
		/// Tests for a table by name through the SQLite catalog; a table is present when a row is
		/// returned.
		/// </summary>
		public const string SelectSqliteTable = "select * from sqlite_master where type='table' and name='%s'";

		public const int IdSelectSqliteTable = 75;

		/// <summary>
		/// Same overlap test as SelectShapesByExtent, run on the R-tree table named in the fourth
		/// slot. The subquery gives the matching UIDs and the outer query joins feature and
		/// geometry rows for them. Slots: column list, feature table, geometry table, R-tree table,
		/// four bounds, then a trailing clause before ORDER BY.
		/// </summary>
		public const string SelectShapesByRtree = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesByRtree = 76;

		public const string SelectShapesByFilterAndRtree = "SELECT <#FEA#>.%s, <#GEO#>.* FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)";

		public const int IdSelectShapesByFilterAndRtree = 77;

		/// <summary>
		/// The R-tree has the UID as its key, then min/max pairs for x and y, in the same column
		/// order as the geometry table's bounds.
		/// </summary>
		public const string CreateRtree = "CREATE VIRTUAL TABLE %s USING rtree( <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> )";

		public const int IdCreateRtree = 78;

		/// <summary>
		/// INSERT OR IGNORE skips UIDs that already have an R-tree row, so the fill can run again
		/// without failing on them. Bounds are copied as stored, with none of the swapping done by
		/// the insert triggers.
		/// </summary>
		public const string FillRtree = "INSERT OR IGNORE INTO %s (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>) SELECT <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> FROM %s";

		public const int IdFillRtree = 79;

		/// <summary>
		/// Slots: trigger name suffix, geometry table, R-tree table. After a geometry row is
		/// deleted, the R-tree row with the same UID is removed.
		/// </summary>
		public const string CreateRtreeDeleteTrigger = "CREATE TRIGGER IF NOT EXISTS \"tad_%s\" AFTER DELETE ON \"%s\" FOR EACH ROW BEGIN  DELETE FROM \"%s\" WHERE <#UID#> = OLD.\"<#UID#>\"; END ";

		public const int IdCreateRtreeDeleteTrigger = 80;

		/// <summary>
		/// Fires only when both axes are reversed and stores a zero-size box at the min corner.
		/// Example: xmin=5, xmax=3, ymin=2, ymax=1 gives (5,5,2,2). A row reversed on only one axis
		/// matches neither this trigger nor tai2, so these triggers add no R-tree row for it.
		/// </summary>
		public const string CreateRtreeInsertTrigger1 = "CREATE TRIGGER IF NOT EXISTS \"tai1_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMIN#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMIN#>\");END ";

		public const int IdCreateRtreeInsertTrigger1 = 81;

		/// <summary>
		/// Fires when both axes are ordered and copies the bounds unchanged.
		/// </summary>
		public const string CreateRtreeInsertTrigger2 = "CREATE TRIGGER IF NOT EXISTS \"tai2_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" <= NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" <= NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMAX#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMAX#>\");END ";

		public const int IdCreateRtreeInsertTrigger2 = 82;

		/// <summary>
		/// Copies the new bounds into the R-tree row that has the same UID. A max below its min
		/// is raised to the min, as tai1 does for reversed rows.
		/// </summary>
		public const string CreateRtreeUpdateTrigger = "CREATE TRIGGER IF NOT EXISTS \"tau_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW BEGIN   UPDATE \"%s\" SET \"<#XMIN#>\" = NEW.\"<#XMIN#>\", \"<#XMAX#>\" = CASE WHEN NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\" THEN NEW.\"<#XMIN#>\" ELSE NEW.\"<#XMAX#>\" END, \"<#YMIN#>\" = NEW.\"<#YMIN#>\", \"<#YMAX#>\" = CASE WHEN NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\" THEN NEW.\"<#YMIN#>\" ELSE NEW.\"<#YMAX#>\" END WHERE \"<#UID#>\" = NEW.\"<#UID#>\"; END ";

		public const int IdCreateRtreeUpdateTrigger = 83;

		/// <summary>
		/// The AUTOINCREMENT ID orders entries, and STATUS starts at 0 for each new row.
		/// </summary>
		public const string CreateLogTable = "CREATE TABLE %s ( ID INTEGER PRIMARY KEY ASC AUTOINCREMENT NOT NULL,  ACTION_TYPE CHAR(1),  ACTION_DATE DATETIME,  SHAPE_UID <#INTEGER#>,  STATUS <#INTEGER#> DEFAULT (0) )";

		public const int IdCreateLogTable = 84;

		/// <summary>
		/// The unique (ACTION_TYPE, SHAPE_UID) pair makes the triggers' INSERT OR IGNORE keep at
		/// most one row per action per shape.
		/// </summary>
		public const string CreateLogIndex = "CREATE UNIQUE INDEX %s<#_IDX_#> ON %s (ACTION_TYPE,SHAPE_UID)";

		public const int IdCreateLogIndex = 85;

		/// <summary>
		/// One row per layer name. ENABLED defaults to 1, and the log triggers read it in their
		/// WHEN clause.
		/// </summary>
		public const string CreateLayerLogTable = "CREATE TABLE <#ttkGISLayerLOG#> (  <#NAME#> <#VARCHAR#>(64) PRIMARY KEY NOT NULL UNIQUE,  ENABLED BOOLEAN DEFAULT (1) )";

		public const int IdCreateLayerLogTable = 86;

		public const string CreateLayerLogNameIndex = "CREATE UNIQUE INDEX <#ttkGISLayerLOG#><#_IDX_#><#NAME#> ON <#ttkGISLayerLOG#> (<#NAME#>)";

		public const int IdCreateLayerLogNameIndex = 87;

		public const string DeleteLayerLog = "DELETE FROM <#ttkGISLayerLOG#> WHERE <#NAME#>='%s'";

		public const int IdDeleteLayerLog = 88;

		/// <summary>
		/// Supplies both columns by position: the name, then the ENABLED value as quoted text.
		/// </summary>
		public const string InsertLayerLog = "INSERT INTO <#ttkGISLayerLOG#> VALUES('%s','%s')";

		public const int IdInsertLayerLog = 89;

		public const string UpdateLayerLog = "UPDATE <#ttkGISLayerLOG#> SET ENABLED=%s WHERE <#NAME#>='%s'";

		public const int IdUpdateLayerLog = 90;

		/// <summary>
		/// The WHEN subquery yields NULL for a layer with no log row, so SQLite skips the trigger.
		/// Nothing is logged unless ENABLED is truthy. On a repeat update the insert is ignored, so
		/// changes() is 0 and the existing 'U' row gets a fresh date instead. Example: updating
		/// shape 7 twice leaves one 'U' row dated at the second update. The tau_log_ name does not
		/// clash with the R-tree tau_ trigger on the same table.
		/// </summary>
		public const string CreateLogUpdateTrigger = "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID  );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ;";

		public const int IdCreateLogUpdateTrigger = 91;

		/// <summary>
		/// Differs from CreateLogUpdateTrigger only in whitespace and uses the same trigger name,
		/// so IF NOT EXISTS keeps whichever is created first.
		/// </summary>
		public const string CreateLogUpdateTriggerAlt = "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ; ";

		public const int IdCreateLogUpdateTriggerAlt = 92;

		/// <summary>
		/// Logs an 'I' row; a later insert of the same UID is ignored and keeps the first date.
		/// </summary>
		public const string CreateLogInsertTrigger = "CREATE TRIGGER IF NOT EXISTS \"tai_log_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'I', datetime('now'), NEW.uid ); end ;";

		public const int IdCreateLogInsertTrigger = 93;

		/// <summary>
		/// Runs before the delete, so the UID is taken from OLD.
		/// </summary>
		public const string CreateLogDeleteTrigger = "CREATE TRIGGER IF NOT EXISTS \"tbd_log_%s\" BEFORE DELETE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'D', datetime('now'), OLD.UID ); end ; ";

		public const int IdCreateLogDeleteTrigger = 94;

		/// <summary>
		/// Gives one row per shape. Because 'T' sorts after 'F', each MAX gives 'T' when any row of
		/// that action exists. Example: shape 7 with 'I' and 'U' rows yields INSERTED T, UPDATED T,
		/// DELETED F, along with the latest date and the highest status.
		/// </summary>
		public const string SelectLogChanges = "SELECT SHAPE_UID, MAX(CASE(ACTION_TYPE) WHEN 'I' THEN 'T' ELSE 'F' END) AS INSERTED, MAX(CASE(ACTION_TYPE) WHEN 'U' THEN 'T' ELSE 'F' END) AS UPDATED, MAX(CASE(ACTION_TYPE) WHEN 'D' THEN 'T' ELSE 'F' END) AS DELETED, MAX(ACTION_DATE) AS DATE_ACTION, MAX(STATUS) as STATUS FROM %s GROUP BY SHAPE_UID";

		public const int IdSelectLogChanges = 95;

		public const int IdEnd = 95;
	}
}
