/*
 * Holds the Informix spatial SQL dialect as pairs of constants: a CST_ template string and an ID_
 * number that indexes it, numbered without gaps from ID_BEGIN (0) to ID_END (82). Templates mix
 * printf-style %s and %d slots, filled in the order they appear, with <#NAME#> tokens that are not
 * valid SQL and must be replaced before a statement can run. Some templates are fragments meant to
 * go into the %s slot of another, such as the WHERE pieces and the insert column and parameter
 * lists. The class has no methods or state and only exposes constants.
 */
using System;

namespace Internal
{
	internal class ArcSdeInformixSqlDialect
	{
		public const int DIALECT_ID = 9;

		public const int NAME_LENGTH = 100;

		public const int NAME_LENGTH_EX = 100;

		public const int ID_BEGIN = 0;

		/// <summary>
		/// Creates the layer catalogue table. Its column order is catalog, schema, table name,
		/// geometry column, storage type, geometry type, coordinate dimension, then SRID, and
		/// CST_InsertLayer relies on that order because it inserts VALUES without naming columns.
		/// The composite primary key allows one row per geometry column of a table, and SRID must
		/// match a row of the referenced table.
		/// </summary>
		public const string CST_CreateGeometryColumns = "CREATE TABLE <#SDE#>.<#GEOMETRY_COLUMNS#>(F_TABLE_CATALOG <#VARCHAR#>(32) NOT NULL,F_TABLE_SCHEMA <#VARCHAR#>(32) NOT NULL,F_TABLE_NAME <#VARCHAR#>(128) NOT NULL,F_GEOMETRY_COLUMN <#VARCHAR#>(128) NOT NULL,STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL,COORD_DIMENSION <#INTEGER#>,SRID <#INTEGER#> NOT NULL,PRIMARY KEY (f_table_catalog, f_table_schema,f_table_name, f_geometry_column) CONSTRAINT sde.geocol_pk,FOREIGN KEY(srid) REFERENCES <#SDE#>.<#SPATIAL_REFERENCE#>(srid) CONSTRAINT sde.geocol_fk)";

		public const int ID_CreateGeometryColumns = 0;

		/// <summary>
		/// Spatial reference table keyed on SRID. The false origins and units for XY, Z and M are
		/// all NOT NULL, so CST_InsertSpatialRef has to supply each of them.
		/// </summary>
		public const string CST_CreateSpatialReferences = "CREATE TABLE <#SDE#>.<#SPATIAL_REFERENCES#>(SRID <#INTEGER#> NOT NULL,description <#VARCHAR#>(64),AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,falsex <#FLOAT#> NOT NULL,falsey <#FLOAT#> NOT NULL,xyunits <#FLOAT#> NOT NULL,falsez <#FLOAT#> NOT NULL,zunits <#FLOAT#> NOT NULL,falsem <#FLOAT#> NOT NULL,munits <#FLOAT#> NOT NULL,SRTEXT <#VARCHAR#>(2048),PRIMARY KEY (srid) CONSTRAINT sde.sp_ref_pk)";

		public const int ID_CreateSpatialReferences = 1;

		/// <summary>
		/// The %s takes the full table name. A new table starts with only the row id and geometry
		/// columns, and attribute columns are added later through the ALTER templates.
		/// </summary>
		public const string CST_CreateTable = "CREATE TABLE %s (<#SE_ROW_ID#> <#INTEGER#> <#NOT NULL#>,GEOMETRY <#ST_GEOMETRY#>)";

		public const int ID_CreateTable = 2;

		public const string CST_DropTable = "DROP TABLE %s";

		public const int ID_DropTable = 3;

		/// <summary>
		/// Takes the owner first and then the table name, and lists column names from the Informix
		/// system catalog tables.
		/// </summary>
		public const string CST_DescribeTable = "SELECT colname FROM systables, syscolumns WHERE systables.tabid=syscolumns.tabid AND coltype<>40 AND owner='%s' AND tabname='%s'";

		public const int ID_DescribeTable = 4;

		/// <summary>
		/// The leading %s takes either an empty string or the CST_WhereCatalog fragment, which ends
		/// in AND; schema and table name follow. GC and SR alias the two catalogue tables so the
		/// SRID join can name each side.
		/// </summary>
		public const string CST_SelectLayer = "SELECT * FROM <#SDE#>.<#GEOMETRY_COLUMNS#> <#GC#>, <#SDE#>.<#SPATIAL_REFERENCES#> <#SR#> WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s' AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>";

		public const int ID_SelectLayer = 5;

		public const string CST_Layers = "SELECT <#F_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#SDE#>.<#GEOMETRY_COLUMNS#>";

		public const int ID_Layers = 6;

		/// <summary>
		/// systables holds one row per table and the selected values are the same on each row, so
		/// FIRST 1 returns a single row: the current database name and user, aliased as catalog and
		/// schema.
		/// </summary>
		public const string CST_DatabaseUser = "SELECT FIRST 1 DBINFO('dbname') <#F_TABLE_CATALOG#>, USER <#F_TABLE_SCHEMA#> FROM systables";

		public const int ID_DatabaseUser = 7;

		/// <summary>
		/// The %d is an authority SRID number, matched against AUTH_SRID rather than against the
		/// table's own SRID key.
		/// </summary>
		public const string CST_SRIDoptions = "SELECT * FROM <#SDE#>.<#SPATIAL_REFERENCES#> WHERE <#AUTH_SRID#>=%d";

		public const int ID_SRIDoptions = 8;

		public const string CST_SRID_Max = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#SRID#> FROM <#SDE#>.<#SPATIAL_REFERENCES#>";

		public const int ID_SRID_Max = 9;

		/// <summary>
		/// Each aggregate query is paired with a _V constant that holds only its result alias,
		/// which names the column the value comes back in. Here CST_MAX_SE_ROW_ID pairs with
		/// CST_MAX_SE_ROW_ID_V.
		/// </summary>
		public const string CST_MAX_SE_ROW_ID = "SELECT <#MAX#>(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> FROM %s";

		public const int ID_MAX_SE_ROW_ID = 10;

		public const string CST_MAX_SE_ROW_ID_V = "<#MAX_SE_ROW_ID#>";

		public const int ID_MAX_SE_ROW_ID_V = 11;

		/// <summary>
		/// The two %s slots take different things: first the geometry column passed to the SE_XMIN
		/// function, then the table. The four extent queries (MIN XMIN, MIN YMIN, MAX XMAX, MAX
		/// YMAX) together give the bounding box of all rows.
		/// </summary>
		public const string CST_MIN_SE_XMIN = "SELECT <#MIN#>(<#SE_XMIN#>(%s)) <#AS#> <#MIN_XMIN#> FROM %s";

		public const int ID_MIN_SE_XMIN = 12;

		public const string CST_MIN_SE_XMIN_V = "<#MIN_XMIN#>";

		public const int ID_MIN_SE_XMIN_V = 13;

		public const string CST_MIN_SE_YMIN = "SELECT <#MIN#>(<#SE_YMIN#>(%s)) <#AS#> <#MIN_YMIN#> FROM %s";

		public const int ID_MIN_SE_YMIN = 14;

		public const string CST_MIN_SE_YMIN_V = "<#MIN_YMIN#>";

		public const int ID_MIN_SE_YMIN_V = 15;

		public const string CST_MAX_SE_XMAX = "SELECT <#MAX#>(<#SE_XMAX#>(%s)) <#AS#> <#MAX_XMAX#> FROM %s";

		public const int ID_MAX_SE_XMAX = 16;

		public const string CST_MAX_SE_XMAX_V = "<#MAX_XMAX#>";

		public const int ID_MAX_SE_XMAX_V = 17;

		public const string CST_MAX_SE_YMAX = "SELECT <#MAX#>(<#SE_YMAX#>(%s)) <#AS#> <#MAX_YMAX#> FROM %s";

		public const int ID_MAX_SE_YMAX = 18;

		public const string CST_MAX_SE_YMAX_V = "<#MAX_YMAX#>";

		public const int ID_MAX_SE_YMAX_V = 19;

		public const string CST_SelectAll = "SELECT * FROM %s";

		public const int ID_SelectAll = 20;

		/// <summary>
		/// Three slots in order: column list, table, condition. The caller writes the whole
		/// condition text.
		/// </summary>
		public const string CST_Select_Where = "SELECT %s FROM %s WHERE %s";

		public const int ID_Select_Where = 21;

		/// <summary>
		/// Looks up one row by unique id. Slots in order: table, key column (qualified with the GEO
		/// alias), integer id. Example: ROADS, SE_ROW_ID, 42 gives ... WHERE
		/// (&lt;#GEO#&gt;.SE_ROW_ID=42).
		/// </summary>
		public const string CST_Select_WhereUid = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";

		public const int ID_Select_WhereUid = 22;

		/// <summary>
		/// Slots in order: extra columns, table, geometry column, four corner coordinates as text,
		/// SRID, then the filter. The first slot is appended directly after the row id, so it must
		/// be empty or start with a comma. Example: ",NAME", "ROADS", "GEOMETRY", "0", "0", "10",
		/// "10", 5 builds a line from (0 0) to (10 10) in SRID 5. ST_Envelope turns that line into
		/// the box it spans, and SE_EnvelopesIntersect keeps the rows whose geometry envelope
		/// overlaps the box.
		/// </summary>
		public const string CST_Select_WhereExtent_Filter = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s ORDER BY SE_ROW_ID";

		public const int ID_Select_WhereExtent_Filter = 23;

		/// <summary>
		/// Same as the filtered variant but without the trailing filter slot. All four extent
		/// variants order rows by SE_ROW_ID.
		/// </summary>
		public const string CST_Select_WhereExtent = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) ORDER BY SE_ROW_ID";

		public const int ID_Select_WhereExtent = 24;

		/// <summary>
		/// Adds a second condition after the filter, wrapped in parentheses so that an OR inside it
		/// stays within the AND chain.
		/// </summary>
		public const string CST_Select_WhereExtent_Filter_WhereCondition = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s AND (%s) ORDER BY SE_ROW_ID";

		public const int ID_Select_WhereExtent_Filter_WhereCondition = 25;

		public const string CST_Select_WhereExtent_WhereCondition = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND (%s) ORDER BY SE_ROW_ID";

		public const int ID_Select_WhereExtent_WhereCondition = 26;

		/// <summary>
		/// Without an extent the slots are extra columns, table, then the condition.
		/// CST_Select_WhereCondition_Order has exactly the same text, so IDs 27 and 30 produce
		/// identical SQL.
		/// </summary>
		public const string CST_Select_Filter_Order = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";

		public const int ID_Select_Filter_Order = 27;

		public const string CST_Select_Order = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>";

		public const int ID_Select_Order = 28;

		public const string CST_Select_Filter_WhereCondition_Order = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#SE_ROW_ID#>";

		public const int ID_Select_Filter_WhereCondition_Order = 29;

		public const string CST_Select_WhereCondition_Order = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";

		public const int ID_Select_WhereCondition_Order = 30;

		/// <summary>
		/// Slots in order: geometry column, lvarchar size, result alias, table, row id. It casts
		/// the WKT text of one row's geometry to lvarchar of the given size and takes its length,
		/// giving the total character count that CST_Geometry_Substr then reads in pieces.
		/// </summary>
		public const string CST_Geometry_Length = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#SE_ROW_ID#>=%d";

		public const int ID_Geometry_Length = 31;

		/// <summary>
		/// Slots in order: geometry column, lvarchar size, 1-based start position, piece length,
		/// alias, table, row id. Example: with pieces of 1000, the second piece starts at 1001 and
		/// covers characters 1001 to 2000.
		/// </summary>
		public const string CST_Geometry_Substr = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#SE_ROW_ID#>=%d";

		public const int ID_Geometry_Substr = 32;

		public const string CST_Delete = "DELETE FROM %s WHERE %s=%d";

		public const int ID_Delete = 33;

		/// <summary>
		/// Follows the same leading-slot rule as CST_SelectLayer: an empty string or the
		/// CST_WhereCatalog fragment, then schema and table name.
		/// </summary>
		public const string CST_DeleteLayer = "DELETE FROM <#SDE#>.<#GEOMETRY_COLUMNS#> WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";

		public const int ID_DeleteLayer = 34;

		/// <summary>
		/// The %d goes into GEOMETRY_TYPE first. It is followed by the optional catalog fragment,
		/// the schema and the table name.
		/// </summary>
		public const string CST_Update_LayerType = "UPDATE <#SDE#>.<#GEOMETRY_COLUMNS#> SET <#GEOMETRY_TYPE#>=%d WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";

		public const int ID_Update_LayerType = 35;

		/// <summary>
		/// A leading colon marks a named parameter. This list pairs each column with its parameter
		/// for an UPDATE SET clause.
		/// </summary>
		public const string CST_UpdateParams = "<#SE_ROW_ID#>=:<#SE_ROW_ID#>,<#GEOMETRY#>=<#:GEOMETRY#>";

		public const int ID_UpdateParams = 36;

		/// <summary>
		/// CST_Update writes the key value literally into the text, while CST_Update_Param binds it
		/// as a named parameter whose name fills the last slot. Both take table, SET list, key
		/// column, then the value or the parameter name.
		/// </summary>
		public const string CST_Update = "UPDATE %s SET %s WHERE %s=%s";

		public const int ID_Update = 37;

		public const string CST_Update_Param = "UPDATE %s SET %s WHERE %s=:%s";

		public const int ID_Update_Param = 38;

		/// <summary>
		/// Inserts by position without naming columns, so the values follow the column order of
		/// CST_CreateGeometryColumns: catalog, schema, table, geometry column, NULL storage type,
		/// %d geometry type, NULL coordinate dimension, %d SRID.
		/// </summary>
		public const string CST_InsertLayer = "INSERT INTO <#SDE#>.<#GEOMETRY_COLUMNS#> VALUES('%s','%s','%s','%s',NULL,%d,NULL,%d)";

		public const int ID_InsertLayer = 39;

		/// <summary>
		/// Takes twelve values in the listed column order. SRID and AUTH_SRID are integers;
		/// description, authority name and SRTEXT are quoted strings; the seven offset and unit
		/// values are formatted with %d.
		/// </summary>
		public const string CST_InsertSpatialRef = "INSERT INTO <#SDE#>.<#SPATIAL_REFERENCES#>(<#srid#>,<#description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#SRTEXT#>)VALUES(%d,'%s','%s',%d,%d,%d,%d,%d,%d,%d,%d,'%s')";

		public const int ID_InsertSpatialRef = 40;

		/// <summary>
		/// CST_InsertColumns and CST_InsertParams list the same two columns in the same order and
		/// fill the two list slots of CST_Insert, so each column lines up by position with its
		/// :parameter.
		/// </summary>
		public const string CST_InsertColumns = "<#SE_ROW_ID#>,<#GEOMETRY#>";

		public const int ID_InsertColumns = 41;

		public const string CST_InsertParams = ":<#SE_ROW_ID#>,:<#GEOMETRY#>";

		public const int ID_InsertParams = 42;

		public const string CST_Insert = "INSERT INTO %s (%s) VALUES (%s)";

		public const int ID_Insert = 43;

		/// <summary>
		/// Slots in order: table, key column list, and the name the constraint is built from.
		/// Example: ROADS, SE_ROW_ID, ROADS gives ... PRIMARY KEY (SE_ROW_ID) CONSTRAINT ROADS_pk.
		/// </summary>
		public const string CST_PrimaryKey = "ALTER TABLE %s ADD CONSTRAINT PRIMARY KEY (%s) CONSTRAINT %s_pk";

		public const int ID_PrimaryKey = 44;

		public const string CST_Drop_Column = "ALTER TABLE %s <#DROP COLUMN#> %s";

		public const int ID_Drop_Column = 45;

		/// <summary>
		/// Adds a character column of the given length. The sibling ALTER templates each add a
		/// column of one fixed type and take only the table and column name.
		/// </summary>
		public const string CST_Alter_Add = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

		public const int ID_Alter_Add = 46;

		public const string CST_Alter_Modify = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

		public const int ID_Alter_Modify = 47;

		public const string CST_Alter_Date = "ALTER TABLE %s ADD %s <#DATE#>";

		public const int ID_Alter_Date = 48;

		public const string CST_Alter_Logical = "ALTER TABLE %s ADD %s <#LOGICAL#>";

		public const int ID_Alter_Logical = 49;

		public const string CST_Alter_Integer = "ALTER TABLE %s ADD %s <#INTEGER#>";

		public const int ID_Alter_Integer = 50;

		public const string CST_Alter_Big = "ALTER TABLE %s ADD %s <#BIGINT#>";

		public const int ID_Alter_Big = 51;

		public const string CST_Alter_Double = "ALTER TABLE %s ADD %s <#DOUBLE#>";

		public const int ID_Alter_Double = 52;

		public const string CST_Format = "%s=%d";

		public const int ID_Format = 53;

		/// <summary>
		/// Inclusive range test, with the column name passed twice. Example: ("UID", 5, "UID", 9)
		/// gives (UID&gt;=5) and (UID&lt;=9).
		/// </summary>
		public const string CST_Format_Range = "(%s>=%d) and (%s<=%d)";

		public const int ID_Format_Range = 54;

		/// <summary>
		/// Matches all three parts: catalog, schema and table. Unlike CST_WhereCatalog, it does not
		/// end in AND.
		/// </summary>
		public const string CST_Where_Table = "      <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";

		public const int ID_Where_Table = 55;

		public const string CST_MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";

		public const int ID_MAX_NAMELENGTH = 56;

		public const string CST_GEOMETRY_COLUMNS = "<#SDE#>.<#GEOMETRY_COLUMNS#>";

		public const int ID_GEOMETRY_COLUMNS = 57;

		public const string CST_SPATIAL_REFERENCES = "<#SDE#>.<#SPATIAL_REFERENCES#>";

		public const int ID_SPATIAL_REFERENCES = 58;

		/// <summary>
		/// Ends in AND so it can fill the leading %s of CST_SelectLayer, CST_DeleteLayer or
		/// CST_Update_LayerType. An empty string in that slot leaves only the schema and table name
		/// conditions.
		/// </summary>
		public const string CST_WhereCatalog = "<#F_TABLE_CATALOG#>='%s' AND";

		public const int ID_WhereCatalog = 59;

		/// <summary>
		/// Each CST_Param_ constant holds a single bare token naming one catalogue column and has
		/// no slots.
		/// </summary>
		public const string CST_Param_Geometry_Type = "<#GEOMETRY_TYPE#>";

		public const int ID_Param_Geometry_Type = 60;

		public const string CST_Param_F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>";

		public const int ID_Param_F_GEOMETRY_COLUMN = 61;

		public const string CST_Param_F_Table_Catalog = "<#F_TABLE_CATALOG#>";

		public const int ID_Param_F_Table_Catalog = 62;

		public const string CST_Param_F_Table_Schema = "<#F_TABLE_SCHEMA#>";

		public const int ID_Param_F_Table_Schema = 63;

		public const string CST_Param_F_Table_Name = "<#F_TABLE_NAME#>";

		public const int ID_Param_F_Table_Name = 64;

		public const string CST_Param_ColumnName = "<#COLNAME#>";

		public const int ID_Param_ColumnName = 65;

		public const string CST_Param_Storage_Type = "<#STORAGE_TYPE#>";

		public const int ID_Param_Storage_Type = 66;

		public const string CST_Param_Coord_Dimension = "<#COORD_DIMENSION#>";

		public const int ID_Param_Coord_Dimension = 67;

		public const string CST_Param_SRTEXT = "<#SRTEXT#>";

		public const int ID_Param_SRTEXT = 68;

		public const string CST_Param_AUTH_SRID = "<#AUTH_SRID#>";

		public const int ID_Param_AUTH_SRID = 69;

		public const string CST_SE_ROW_ID = "<#SE_ROW_ID#>";

		public const int ID_SE_ROW_ID = 70;

		public const string CST_GEOMETRY = "<#GEOMETRY#>";

		public const int ID_GEOMETRY = 71;

		/// <summary>
		/// Wraps quoted WKT text and an SRID into a geometry constructor call; the WKT comes first.
		/// </summary>
		public const string CST_GEOMETRY_CAST = "<#ST_GeomFromText#>('%s',%d)";

		public const int ID_GEOMETRY_CAST = 72;

		public const string CST_SET_PARAMS = "<#SE_ROW_ID#>=#13#10<#GEOMETRY#>=#13#10";

		public const int ID_SET_PARAMS = 73;

		public const string CST_GEO = "<#GEO#>";

		public const int ID_GEO = 74;

		public const string CST_SRID = "<#SRID#>";

		public const int ID_SRID = 75;

		public const string IND_BTREE = "<#BTREE#>";

		public const int ID_IND_BTREE = 76;

		public const string IND_RTREE = "<#RTREE#>";

		public const int ID_IND_RTREE = 77;

		public const string CST_CreateIndex = "CREATE INDEX %s ON %s (%s)";

		public const int ID_CreateIndex = 78;

		public const string CST_CreateIndex_Unique = "CREATE UNIQUE INDEX %s ON %s (%s)";

		public const int ID_CreateIndex_Unique = 79;

		/// <summary>
		/// Unique index with an explicit B-tree access method.
		/// </summary>
		public const string CST_CreateIndex_BTree = "CREATE UNIQUE INDEX %s ON %s (%s) USING BTREE";

		public const int ID_CreateIndex_BTree = 80;

		/// <summary>
		/// Spatial index. ST_Geometry_ops names the operator class the R-tree uses on the geometry
		/// column. Slots in order: index name, table, column.
		/// </summary>
		public const string CST_CreateIndex_RTree = "CREATE INDEX %s ON %s (%s ST_Geometry_ops) USING rtree";

		public const int ID_CreateIndex_RTree = 81;

		/// <summary>
		/// Refreshes the optimizer statistics for one table.
		/// </summary>
		public const string CST_Analyze = "UPDATE STATISTICS FOR TABLE %s";

		public const int ID_Analyze = 82;

		/// <summary>
		/// Equals the last ID, not one past it, so a loop over all templates must include ID_END. A
		/// new template needs the next number, with ID_END raised to match.
		/// </summary>
		public const int ID_END = 82;

		public const int MAX_FIELD_NAME_BUFFER = 2000;
	}
}
