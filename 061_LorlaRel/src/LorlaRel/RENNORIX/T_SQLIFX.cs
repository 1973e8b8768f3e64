/*
 * Holds SQL text templates and name tokens for a spatial store: a geometry-columns table, a
 * spatial-references table, and tables pairing a row ID with a geometry. Each string constant is
 * followed by an integer ID. The IDs form a chain from ID_BEGIN (0), each one the previous plus
 * one, up to ID_END (82). None of the strings is runnable SQL as written: %s and %d slots take
 * values in left-to-right order, and <#...#> tokens stand for names and types. Catalog queries
 * read systables, syscolumns and DBINFO, and spatial queries call ST_ and SE_ functions.
 */
namespace LorlaRel.RENNORIX
{
    internal class T_SQLIFX
    {
        /// <summary>
        /// The retry count and interval are bare numbers with no unit in this class. The interval
        /// and IFX_GETSHAPE_FETCHED_LIMIT both hold 100 but are separate constants, so changing one
        /// leaves the other as it is.
        /// </summary>
        public const int IFX_RETRY_COUNT = 9;
        public const int IFX_RETRY_INTERVAL = 100;
        public const int IFX_GETSHAPE_FETCHED_LIMIT = 100;
        /// <summary>
        /// Each ID is defined as the one before it plus one. To add a template in the middle, point
        /// the following ID at the new one, or two templates will share a number and every later ID
        /// will shift.
        /// </summary>
        public const int ID_BEGIN = 0;
        /// <summary>
        /// The foreign key on srid needs the spatial-references table to exist first. Its ID is 1,
        /// after this template's 0, so ID order is not creation order. The four-column primary key
        /// rejects a second row for the same catalog, schema, table and geometry column. The
        /// constraint names sde.geocol_pk and sde.geocol_fk are fixed, so running this twice in one
        /// database collides on them.
        /// </summary>
        public const string CREATE_GEOMETRY_COLUMNS_TABLE = "CREATE TABLE <#SDE#>.<#GEOMETRY_COLUMNS#>"
                                                          + "("
                                                          + "F_TABLE_CATALOG <#VARCHAR#>(32) NOT NULL,"
                                                          + "F_TABLE_SCHEMA <#VARCHAR#>(32) NOT NULL,"
                                                          + "F_TABLE_NAME <#VARCHAR#>(128) NOT NULL,"
                                                          + "F_GEOMETRY_COLUMN <#VARCHAR#>(128) NOT NULL,"
                                                          + "STORAGE_TYPE <#INTEGER#>,"
                                                          + "GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL,"
                                                          + "COORD_DIMENSION <#INTEGER#>,"
                                                          + "SRID <#INTEGER#> NOT NULL,"
                                                          + "PRIMARY KEY (f_table_catalog, f_table_schema,f_table_name, f_geometry_column) CONSTRAINT sde.geocol_pk,"
                                                          + "FOREIGN KEY(srid) REFERENCES <#SDE#>.<#SPATIAL_REFERENCES#>(srid) CONSTRAINT sde.geocol_fk"
                                                          + ")"
            ;
        public const int ID_CREATE_GEOMETRY_COLUMNS_TABLE = ID_BEGIN + 0;
        /// <summary>
        /// srid is the only key. AUTH_SRID carries no unique constraint, so several rows may share
        /// an authority code. SRTEXT is capped at 2048 characters and description at 64.
        /// </summary>
        public const string CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS = "CREATE TABLE <#SDE#>.<#SPATIAL_REFERENCES#>"
                                                                   + "("
                                                                   + "SRID <#INTEGER#> NOT NULL,"
                                                                   + "description <#VARCHAR#>(64),"
                                                                   + "AUTH_NAME <#VARCHAR#>(255),"
                                                                   + "AUTH_SRID <#INTEGER#>,"
                                                                   + "falsex <#FLOAT#> NOT NULL,"
                                                                   + "falsey <#FLOAT#> NOT NULL,"
                                                                   + "xyunits <#FLOAT#> NOT NULL,"
                                                                   + "falsez <#FLOAT#> NOT NULL,"
                                                                   + "zunits <#FLOAT#> NOT NULL,"
                                                                   + "falsem <#FLOAT#> NOT NULL,"
                                                                   + "munits <#FLOAT#> NOT NULL,"
                                                                   + "SRTEXT <#VARCHAR#>(2048),"
                                                                   + "PRIMARY KEY (srid) CONSTRAINT sde.sp_ref_pk"
                                                                   + ")"
            ;
        public const int ID_CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS = ID_CREATE_GEOMETRY_COLUMNS_TABLE + 1;
        /// <summary>
        /// The single slot is the table name. The table holds only a row ID and a geometry, which
        /// are the columns named by INSERT_DBX_GEO_VALUE and UPDATE_DBX_GEO_BINARY.
        /// </summary>
        public const string CREATE_TABLE_GEOMETRY_BINARY = "CREATE TABLE %s"
                                                         + " ("
                                                         + "<#SE_ROW_ID#> <#INTEGER#> <#NOT NULL#>,"
                                                         + "GEOMETRY <#ST_GEOMETRY#>"
                                                         + ")"
            ;
        public const int ID_CREATE_TABLE_GEOMETRY_BINARY = ID_CREATE_TABLE_SPATIAL_REFERENCE_SYSTEMS + 1;
        public const string DROP_TABLE = "DROP TABLE %s";
        public const int ID_DROP_TABLE = ID_CREATE_TABLE_GEOMETRY_BINARY + 1;
        /// <summary>
        /// The slots are owner, then table name. The join on tabid lists every column of that table
        /// except those whose coltype is 40.
        /// </summary>
        public const string SELECT_COLUMNS_NAME_IN_TABLE = "SELECT colname FROM systables, syscolumns "
                                                         + "WHERE systables.tabid=syscolumns.tabid AND coltype<>40 AND owner='%s' AND tabname='%s'";
        public const int ID_SELECT_COLUMNS_NAME_IN_TABLE = ID_DROP_TABLE + 1;
        /// <summary>
        /// The first slot sits directly before the schema test with no AND between them. It is
        /// built to take F_TABLE_CATALOG_FILTER, which ends in AND: catalog db1 yields
        /// &lt;#F_TABLE_CATALOG#&gt;='db1' AND &lt;#F_TABLE_SCHEMA#&gt;=... The join on SRID
        /// returns the layer's spatial-reference columns in the same row.
        /// </summary>
        public const string SELECT_GEOMETRY_COLUMNS_TABLE = "SELECT * FROM <#SDE#>.<#GEOMETRY_COLUMNS#> <#GC#>, <#SDE#>.<#SPATIAL_REFERENCES#> <#SR#> WHERE "
                                                          + "%s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s' AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>"
            ;
        public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE = ID_SELECT_COLUMNS_NAME_IN_TABLE + 1;
        public const string SELECT_GEOMETRY_COLUMNS_TABLE_ALL = "SELECT <#F_TABLE_NAME#>, <#GEOMETRY_TYPE#>"
                                                              + " FROM <#SDE#>.<#GEOMETRY_COLUMNS#>"
            ;
        public const int ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL = ID_SELECT_GEOMETRY_COLUMNS_TABLE + 1;
        /// <summary>
        /// FIRST 1 limits the result to one row, because every row of systables would give the same
        /// database and user. The aliases reuse the catalog and schema tokens, so the values read
        /// back under the same names the geometry-columns filters use.
        /// </summary>
        public const string SELECT_CURRENT_DBNAME_AND_USER_NAME = "SELECT FIRST 1 DBINFO('dbname') <#F_TABLE_CATALOG#>, USER <#F_TABLE_SCHEMA#> "
                                                                + "FROM systables"
            ;
        public const int ID_SELECT_CURRENT_DBNAME_AND_USER_NAME = ID_SELECT_GEOMETRY_COLUMNS_TABLE_ALL + 1;
        /// <summary>
        /// This matches AUTH_SRID, not the srid key. Because AUTH_SRID is not unique, the query can
        /// return zero, one or several rows.
        /// </summary>
        public const string SELECT_SPATIAL_REFERENCES_SRID = "SELECT * FROM <#SDE#>.<#SPATIAL_REFERENCES#> "
                                                           + "WHERE <#AUTH_SRID#>=%d"
            ;
        public const int ID_SELECT_SPATIAL_REFERENCES_SRID = ID_SELECT_CURRENT_DBNAME_AND_USER_NAME + 1;
        /// <summary>
        /// On an empty spatial-references table, MAX returns a single NULL row, not zero rows.
        /// </summary>
        public const string SELECT_MAX_SPATIAL_REFERENCES_SRID = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#SRID#>"
                                                               + " FROM <#SDE#>.<#SPATIAL_REFERENCES#>"
            ;
        public const int ID_SELECT_MAX_SPATIAL_REFERENCES_SRID = ID_SELECT_SPATIAL_REFERENCES_SRID + 1;
        /// <summary>
        /// Read the result under the MAX_SE_ROW_ID alias below. An empty table gives NULL rather
        /// than 0.
        /// </summary>
        public const string SELECT_GEOMETRY_MAX_SE_ROW_ID = "SELECT <#MAX#>(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> "
                                                          + "FROM %s"
            ;
        public const int ID_SELECT_GEOMETRY_MAX_SE_ROW_ID = ID_SELECT_MAX_SPATIAL_REFERENCES_SRID + 1;
        public const string MAX_SE_ROW_ID = "<#MAX_SE_ROW_ID#>";
        public const int ID_MAX_SE_ROW_ID = ID_SELECT_GEOMETRY_MAX_SE_ROW_ID + 1;
        /// <summary>
        /// The four extent queries share one shape: the slots are geometry column, then table. MIN
        /// of the x minimums, MIN of the y minimums, MAX of the x maximums and MAX of the y
        /// maximums together give the bounding box of all rows. Each result is read under the alias
        /// constant that follows it, and an empty table yields NULL.
        /// </summary>
        public const string SELECT_GEOMETRY_EXTENT_XMIN = "SELECT <#MIN#>(<#SE_XMIN#>(%s)) <#AS#> <#MIN_XMIN#>"
                                                        + " FROM %s"
            ;
        public const int ID_SELECT_GEOMETRY_EXTENT_XMIN = ID_MAX_SE_ROW_ID + 1;
        public const string MIN_XMIN = "<#MIN_XMIN#>";
        public const int ID_MIN_XMIN = ID_SELECT_GEOMETRY_EXTENT_XMIN + 1;
        public const string SELECT_GEOMETRY_EXTENT_YMIN = "SELECT <#MIN#>(<#SE_YMIN#>(%s)) <#AS#> <#MIN_YMIN#>"
                                                        + " FROM %s"
            ;
        public const int ID_SELECT_GEOMETRY_EXTENT_YMIN = ID_MIN_XMIN + 1;
        public const string MIN_YMIN = "<#MIN_YMIN#>";
        public const int ID_MIN_YMIN = ID_SELECT_GEOMETRY_EXTENT_YMIN + 1;
        public const string SELECT_GEOMETRY_EXTENT_XMAX = "SELECT <#MAX#>(<#SE_XMAX#>(%s)) <#AS#> <#MAX_XMAX#>"
                                                        + " FROM %s"
            ;
        public const int ID_SELECT_GEOMETRY_EXTENT_XMAX = ID_MIN_YMIN + 1;
        public const string MAX_XMAX = "<#MAX_XMAX#>";
        public const int ID_MAX_XMAX = ID_SELECT_GEOMETRY_EXTENT_XMAX + 1;
        public const string SELECT_GEOMETRY_EXTENT_YMAX = "SELECT <#MAX#>(<#SE_YMAX#>(%s)) <#AS#> <#MAX_YMAX#>"
                                                        + " FROM %s"
            ;
        public const int ID_SELECT_GEOMETRY_EXTENT_YMAX = ID_MAX_XMAX + 1;
        public const string MAX_YMAX = "<#MAX_YMAX#>";
        public const int ID_MAX_YMAX = ID_SELECT_GEOMETRY_EXTENT_YMAX + 1;
        public const string SELECT_TABLE_ALL = "SELECT * FROM %s";
        public const int ID_SELECT_TABLE_ALL = ID_MAX_YMAX + 1;
        public const string SELECT_TABLE_WHERE = "SELECT %s FROM %s WHERE %s";
        public const int ID_SELECT_TABLE_WHERE = ID_SELECT_TABLE_ALL + 1;
        /// <summary>
        /// The slots are table, key column, then the integer key. The query returns whole rows
        /// under the &lt;#GEO#&gt; alias.
        /// </summary>
        public const string SELECT_JOIN_UID = "SELECT * FROM %s <#GEO#> WHERE "
                                            + "(<#GEO#>.%s=%d)"
            ;
        public const int ID_SELECT_JOIN_UID = ID_SELECT_TABLE_WHERE + 1;
        /// <summary>
        /// The slot order is: extra select list, table, geometry column, x1, y1, x2, y2, SRID, then
        /// one more condition. The extra list is pasted straight after the row ID, so it must start
        /// with a comma or be empty. The four coordinates become a two-point line whose envelope is
        /// the search box: corners (0,0) and (10,5) give the box from 0 to 10 by 0 to 5. Rows whose
        /// envelopes touch that box pass.
        /// </summary>
        public const string SELECT_JOIN_DE9IM = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                              + "SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s "
                                              + "ORDER BY SE_ROW_ID"
            ;
        public const int ID_SELECT_JOIN_DE9IM = ID_SELECT_JOIN_UID + 1;
        /// <summary>
        /// This has the same slots as the query above minus the trailing condition, so it uses
        /// eight slots and filters on envelope overlap alone.
        /// </summary>
        public const string SELECT_JOIN = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                        + "SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) ORDER BY SE_ROW_ID"
            ;
        public const int ID_SELECT_JOIN = ID_SELECT_JOIN_DE9IM + 1;
        /// <summary>
        /// Both extra conditions are appended: the bare one after the envelope test, and the last
        /// slot wrapped in parentheses. Ten slots in total.
        /// </summary>
        public const string SELECT_JOIN_EX_DE9IM = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                                 + "SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s "
                                                 + "AND (%s) ORDER BY SE_ROW_ID"
            ;
        public const int ID_SELECT_JOIN_EX_DE9IM = ID_SELECT_JOIN + 1;
        /// <summary>
        /// Nine slots. The last one is wrapped in parentheses, so an OR inside it cannot escape the
        /// AND with the envelope test.
        /// </summary>
        public const string SELECT_JOIN_EX = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                           + "SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) "
                                           + "AND (%s) ORDER BY SE_ROW_ID"
            ;
        public const int ID_SELECT_JOIN_EX = ID_SELECT_JOIN_EX_DE9IM + 1;
        /// <summary>
        /// The NOEXT forms drop the envelope search and its five coordinate and SRID slots. This
        /// one keeps the extra list, the table and one bare condition.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_DE9IM = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                                    + "%s ORDER BY <#SE_ROW_ID#>"
            ;
        public const int ID_SELECT_JOIN_NOEXT_DE9IM = ID_SELECT_JOIN_EX + 1;
        /// <summary>
        /// Only two slots, the extra list and the table, so every row comes back in row-ID order.
        /// </summary>
        public const string SELECT_JOIN_NOEXT = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>";
        public const int ID_SELECT_JOIN_NOEXT = ID_SELECT_JOIN_NOEXT_DE9IM + 1;
        /// <summary>
        /// Four slots: extra list, table, bare condition, then a parenthesized condition.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_EX_DE9IM = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE "
                                                       + "%s AND (%s) ORDER BY <#SE_ROW_ID#>"
            ;
        public const int ID_SELECT_JOIN_NOEXT_EX_DE9IM = ID_SELECT_JOIN_NOEXT + 1;
        /// <summary>
        /// Three slots. Unlike the EX forms above, the single condition here is not wrapped in
        /// parentheses.
        /// </summary>
        public const string SELECT_JOIN_NOEXT_EX = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
        public const int ID_SELECT_JOIN_NOEXT_EX = ID_SELECT_JOIN_NOEXT_EX_DE9IM + 1;
        /// <summary>
        /// The slots are geometry column, lvarchar size, result alias, table and row ID. Text
        /// longer than the cast size is cut short by the cast, so the length returned can never
        /// exceed that size.
        /// </summary>
        public const string SELECT_CLOB_LENGTH = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s"
                                               + " FROM %s"
                                               + " WHERE <#SE_ROW_ID#>=%d"
            ;
        public const int ID_SELECT_CLOB_LENGTH = ID_SELECT_JOIN_NOEXT_EX + 1;
        /// <summary>
        /// This takes the same slots as the length query, plus start and count after the size. SQL
        /// substr positions start at 1. For example, 5000 characters read 2000 at a time need
        /// starts 1, 2001 and 4001, and the last call returns 1000.
        /// </summary>
        public const string SELECT_CLOB_SUBSTR = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s"
                                               + " FROM %s"
                                               + " WHERE <#SE_ROW_ID#>=%d"
            ;
        public const int ID_SELECT_CLOB_SUBSTR = ID_SELECT_CLOB_LENGTH + 1;
        /// <summary>
        /// The slots are table, key column and integer key. Every matching row is deleted.
        /// </summary>
        public const string DELETE_SHAPE = "DELETE FROM %s WHERE %s=%d";
        public const int ID_DELETE_SHAPE = ID_SELECT_CLOB_SUBSTR + 1;
        /// <summary>
        /// The first slot takes F_TABLE_CATALOG_FILTER or nothing, as in
        /// SELECT_GEOMETRY_COLUMNS_TABLE. Leaving out the catalog deletes matching entries from
        /// every catalog.
        /// </summary>
        public const string DELETE_GEOMETRY_COLUMNS_TABLE = "DELETE FROM <#SDE#>.<#GEOMETRY_COLUMNS#> "
                                                          + "WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'"
            ;
        public const int ID_DELETE_GEOMETRY_COLUMNS_TABLE = ID_DELETE_SHAPE + 1;
        /// <summary>
        /// The slots are geometry type, optional catalog filter, schema and table name. Every
        /// geometry column registered for that table is updated.
        /// </summary>
        public const string UPDATE_GEOMETRY_COLUMNS_TABLE = "UPDATE <#SDE#>.<#GEOMETRY_COLUMNS#> "
                                                          + "SET <#GEOMETRY_TYPE#>=%d "
                                                          + "WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'"
            ;
        public const int ID_UPDATE_GEOMETRY_COLUMNS_TABLE = ID_DELETE_GEOMETRY_COLUMNS_TABLE + 1;
        /// <summary>
        /// This is a SET-clause fragment with named parameters. It fits the second slot of
        /// UPDATE_DBX, and the caller must bind both :&lt;#SE_ROW_ID#&gt; and &lt;#:GEOMETRY#&gt;.
        /// </summary>
        public const string UPDATE_DBX_GEO_BINARY = "<#SE_ROW_ID#>=:<#SE_ROW_ID#>,"
                                                  + "<#GEOMETRY#>=<#:GEOMETRY#>"
            ;
        public const int ID_UPDATE_DBX_GEO_BINARY = ID_UPDATE_GEOMETRY_COLUMNS_TABLE + 1;
        /// <summary>
        /// The key value is pasted in as given, so text keys need their quotes in the value itself.
        /// </summary>
        public const string UPDATE = "UPDATE %s SET %s WHERE %s=%s";
        public const int ID_UPDATE = ID_UPDATE_DBX_GEO_BINARY + 1;
        /// <summary>
        /// The key column name fills both the column slot and the parameter slot, so the parameter
        /// must be bound under that same name.
        /// </summary>
        public const string UPDATE_DBX = "UPDATE %s SET %s WHERE %s=:%s";
        public const int ID_UPDATE_DBX = ID_UPDATE + 1;
        /// <summary>
        /// The insert names no columns, so its eight values must follow the table's column order:
        /// catalog, schema, table, geometry column, NULL storage type, geometry type, NULL
        /// dimension, SRID. Under the foreign key, the SRID must already exist in the
        /// spatial-references table.
        /// </summary>
        public const string INSERT_GEOMETRY_COLUMNS_TABLE = "INSERT INTO <#SDE#>.<#GEOMETRY_COLUMNS#> "
                                                          + "VALUES('%s','%s','%s','%s',NULL,%d,NULL,%d)"
            ;
        public const int ID_INSERT_GEOMETRY_COLUMNS_TABLE = ID_UPDATE_DBX + 1;
        /// <summary>
        /// It names twelve columns with twelve values in the same order. The first %d is the srid
        /// key, so reusing an existing srid fails on the primary key.
        /// </summary>
        public const string INSERT_SPATIAL_REFERENCES_TABLE = "INSERT INTO <#SDE#>.<#SPATIAL_REFERENCES#>"
                                                            + "(<#srid#>,"
                                                            + "<#description#>,"
                                                            + "<#AUTH_NAME#>,"
                                                            + "<#AUTH_SRID#>,"
                                                            + "<#FalseX#>,"
                                                            + "<#FalseY#>,"
                                                            + "<#XYUnits#>,"
                                                            + "<#FalseZ#>,"
                                                            + "<#ZUnits#>,"
                                                            + "<#FalseM#>,"
                                                            + "<#MUnits#>,"
                                                            + "<#SRTEXT#>"
                                                            + ")"
                                                            + "VALUES(%d,'%s','%s',%d,%d,%d,%d,%d,%d,%d,%d,'%s')"
            ;
        public const int ID_INSERT_SPATIAL_REFERENCES_TABLE = ID_INSERT_GEOMETRY_COLUMNS_TABLE + 1;
        /// <summary>
        /// This column list and the parameter list below fill the last two slots of INSERT. They
        /// must keep the same count and order, or the row ID and the geometry get swapped.
        /// </summary>
        public const string INSERT_DBX_GEO_VALUE = "<#SE_ROW_ID#>,<#GEOMETRY#>";
        public const int ID_INSERT_DBX_GEO_VALUE = ID_INSERT_SPATIAL_REFERENCES_TABLE + 1;
        public const string INSERT_DBX_GEO_PARAM = ":<#SE_ROW_ID#>,:<#GEOMETRY#>";
        public const int ID_INSERT_DBX_GEO_PARAM = ID_INSERT_DBX_GEO_VALUE + 1;
        public const string INSERT = "INSERT INTO %s (%s) VALUES (%s)";
        public const int ID_INSERT = ID_INSERT_DBX_GEO_PARAM + 1;
        /// <summary>
        /// The slots are table, key columns, then a name prefix. The constraint is named after the
        /// prefix plus _pk, so roads gives roads_pk, and a second key on that table collides.
        /// </summary>
        public const string ALTER_ADD_CONSTRAINT = "ALTER TABLE %s"
                                                 + " ADD CONSTRAINT PRIMARY KEY (%s)"
                                                 + " CONSTRAINT %s_pk"
            ;
        public const int ID_ALTER_ADD_CONSTRAINT = ID_INSERT + 1;
        public const string ALTER_DROP_COLUMN = "ALTER TABLE %s <#DROP COLUMN#> %s";
        public const int ID_ALTER_DROP_COLUMN = ID_ALTER_ADD_CONSTRAINT + 1;
        public const string ALTER_ADD_STRING = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
        public const int ID_ALTER_ADD_STRING = ID_ALTER_DROP_COLUMN + 1;
        /// <summary>
        /// The slots are table, column and new length. The ADD variants below take table and column
        /// only, except the string form, which also takes a length.
        /// </summary>
        public const string ALTER_ALTER_STRING = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
        public const int ID_ALTER_ALTER_STRING = ID_ALTER_ADD_STRING + 1;
        public const string ALTER_ADD_DATE = "ALTER TABLE %s ADD %s <#DATE#>";
        public const int ID_ALTER_ADD_DATE = ID_ALTER_ALTER_STRING + 1;
        public const string ALTER_ADD_BOOLEAN = "ALTER TABLE %s ADD %s <#LOGICAL#>";
        public const int ID_ALTER_ADD_BOOLEAN = ID_ALTER_ADD_DATE + 1;
        public const string ALTER_ADD_INTEGER = "ALTER TABLE %s ADD %s <#INTEGER#>";
        public const int ID_ALTER_ADD_INTEGER = ID_ALTER_ADD_BOOLEAN + 1;
        public const string ALTER_ADD_BIGINT = "ALTER TABLE %s ADD %s <#BIGINT#>";
        public const int ID_ALTER_ADD_BIGINT = ID_ALTER_ADD_INTEGER + 1;
        public const string ALTER_ADD_FLOAT = "ALTER TABLE %s ADD %s <#DOUBLE#>";
        public const int ID_ALTER_ADD_FLOAT = ID_ALTER_ADD_BIGINT + 1;
        /// <summary>
        /// The slots are column and integer value, giving an exact match such as fid=7.
        /// </summary>
        public const string FILTER_UID = "%s=%d";
        public const int ID_FILTER_UID = ID_ALTER_ADD_FLOAT + 1;
        /// <summary>
        /// The column name fills both the first and third slots. Both bounds are inclusive, so
        /// (fid&gt;=10) and (fid&lt;=20) keeps 11 IDs.
        /// </summary>
        public const string FILTER_UID_WEAK = "(%s>=%d) and (%s<=%d)";
        public const int ID_FILTER_UID_WEAK = ID_FILTER_UID + 1;
        /// <summary>
        /// The three slots are catalog, schema and table name. Unlike F_TABLE_CATALOG_FILTER, this
        /// ends without AND, so it can close a WHERE clause by itself.
        /// </summary>
        public const string FILTER_TABLE = "      <#F_TABLE_CATALOG#>='%s' "
                                         + " AND <#F_TABLE_SCHEMA#>='%s' "
                                         + " AND <#F_TABLE_NAME#>='%s'"
            ;
        public const int ID_FILTER_TABLE = ID_FILTER_UID_WEAK + 1;
        public const string MAX_NAMELENGTH = "<#MAX_NAMELENGTH#>";
        public const int ID_MAX_NAMELENGTH = ID_FILTER_TABLE + 1;
        /// <summary>
        /// TABLE_MASTER and TABLE_SRS are the same qualified names the CREATE statements above use.
        /// </summary>
        public const string TABLE_MASTER = "<#SDE#>.<#GEOMETRY_COLUMNS#>";
        public const int ID_TABLE_MASTER = ID_MAX_NAMELENGTH + 1;
        public const string TABLE_SRS = "<#SDE#>.<#SPATIAL_REFERENCES#>";
        public const int ID_TABLE_SRS = ID_TABLE_MASTER + 1;
        /// <summary>
        /// The trailing AND is what lets this sit in front of the schema test in the
        /// geometry-columns select, delete and update templates.
        /// </summary>
        public const string F_TABLE_CATALOG_FILTER = "<#F_TABLE_CATALOG#>='%s' AND";
        public const int ID_F_TABLE_CATALOG_FILTER = ID_TABLE_SRS + 1;
        public const string GEOMETRY_TYPE = "<#GEOMETRY_TYPE#>";
        public const int ID_GEOMETRY_TYPE = ID_F_TABLE_CATALOG_FILTER + 1;
        public const string F_GEOMETRY_COLUMN = "<#F_GEOMETRY_COLUMN#>";
        public const int ID_F_GEOMETRY_COLUMN = ID_GEOMETRY_TYPE + 1;
        public const string F_TABLE_CATALOG = "<#F_TABLE_CATALOG#>";
        public const int ID_F_TABLE_CATALOG = ID_F_GEOMETRY_COLUMN + 1;
        public const string F_TABLE_SCHEMA = "<#F_TABLE_SCHEMA#>";
        public const int ID_F_TABLE_SCHEMA = ID_F_TABLE_CATALOG + 1;
        public const string F_TABLE_NAME = "<#F_TABLE_NAME#>";
        public const int ID_F_TABLE_NAME = ID_F_TABLE_SCHEMA + 1;
        public const string COLUMN_NAME = "<#COLNAME#>";
        public const int ID_COLUMN_NAME = ID_F_TABLE_NAME + 1;
        public const string STORAGE_TYPE = "<#STORAGE_TYPE#>";
        public const int ID_STORAGE_TYPE = ID_COLUMN_NAME + 1;
        public const string COORD_DIMENSION = "<#COORD_DIMENSION#>";
        public const int ID_COORD_DIMENSION = ID_STORAGE_TYPE + 1;
        public const string SRTEXT = "<#SRTEXT#>";
        public const int ID_SRTEXT = ID_COORD_DIMENSION + 1;
        public const string AUTH_SRID = "<#AUTH_SRID#>";
        public const int ID_AUTH_SRID = ID_SRTEXT + 1;
        public const string SE_ROW_ID = "<#SE_ROW_ID#>";
        public const int ID_SE_ROW_ID = ID_AUTH_SRID + 1;
        public const string GEOMETRY = "<#GEOMETRY#>";
        public const int ID_GEOMETRY = ID_SE_ROW_ID + 1;
        /// <summary>
        /// The slots are the geometry text, inside quotes, and the SRID.
        /// </summary>
        public const string CAST_GEOMETRY = "<#ST_GeomFromText#>('%s',%d)";
        public const int ID_CAST_GEOMETRY = ID_GEOMETRY + 1;
        /// <summary>
        /// In C#, #13#10 is four plain characters, not an escape, so this string holds no line
        /// breaks.
        /// </summary>
        public const string TABLE_PARAMS = "<#SE_ROW_ID#>=#13#10<#GEOMETRY#>=#13#10";
        public const int ID_TABLE_PARAMS = ID_CAST_GEOMETRY + 1;
        public const string GEO = "<#GEO#>";
        public const int ID_GEO = ID_TABLE_PARAMS + 1;
        public const string SRID = "<#SRID#>";
        public const int ID_SRID = ID_GEO + 1;
        public const string BTREE = "<#BTREE#>";
        public const int ID_BTREE = ID_SRID + 1;
        public const string RTREE = "<#RTREE#>";
        public const int ID_RTREE = ID_BTREE + 1;
        public const string CREATE_INDEX = "CREATE INDEX %s ON %s (%s)";
        public const int ID_CREATE_INDEX = ID_RTREE + 1;
        public const string CREATE_INDEX_UNIQUE = "CREATE UNIQUE INDEX %s ON %s (%s)";
        public const int ID_CREATE_INDEX_UNIQUE = ID_CREATE_INDEX + 1;
        public const string CREATE_INDEX_UNIQUE_BTREE = "CREATE UNIQUE INDEX %s ON %s (%s) USING BTREE";
        public const int ID_CREATE_INDEX_UNIQUE_BTREE = ID_CREATE_INDEX_UNIQUE + 1;
        /// <summary>
        /// The slots are index name, table and geometry column. The ST_Geometry_ops operator class
        /// applies only to a geometry column.
        /// </summary>
        public const string CREATE_INDEX_RTREE = "CREATE INDEX %s ON %s (%s ST_Geometry_ops) USING rtree";
        public const int ID_CREATE_INDEX_RTREE = ID_CREATE_INDEX_UNIQUE_BTREE + 1;
        public const string UPDATE_TABLE_STATISTICS = "UPDATE STATISTICS FOR TABLE %s";
        public const int ID_UPDATE_TABLE_STATISTICS = ID_CREATE_INDEX_RTREE + 1;
        /// <summary>
        /// ID_END equals the last ID rather than one past it, so the range is inclusive: ID_BEGIN
        /// to ID_END covers 83 IDs, 0 to 82.
        /// </summary>
        public const int ID_END = ID_UPDATE_TABLE_STATISTICS;
        /// <summary>
        /// This follows ID_END and has no ID, so it sits outside the numbered template range.
        /// </summary>
        public const int IFX_CLOB_BUFFER_SIZE = 2000;
    }
}
