/*
 * Builds the table of SQL templates that the SDE vector layer classes draw on, each stored by a
 * fixed index in FSQLCommands. The slots hold full statements (table, trigger and index DDL,
 * metadata lookups, spatial window queries, deletes, inserts and updates) plus fragments such as
 * column lists, bind lists, WHERE prefixes and single tokens that other templates embed.
 * Printf-style markers (%s, %d, %.12f) are filled in order by whoever formats a command, so a
 * caller must pass arguments in the order the markers appear. <#...#> tokens are kept verbatim and
 * are not valid SQL as stored. The templates cover three dialects: T-SQL (RAISERROR, DB_NAME, sys
 * views), Oracle (PCTFREE, dbms_lob, SDO, sequences) and ST_/SDO spatial SQL.
 */
using System.Data.SqlTypes;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Base class for all the ESRI SDE vector data providers.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
    {

        #region Props

            #region Commands

                /// <summary>
                /// Runs in a fixed order: initializeCommandList first, then direct index
                /// assignments, then finalizeCommandList last. Because slots are written by index,
                /// the order of the assignments does not matter. For example, 036 is set before
                /// 035, and 118 to 122 are set before 098. Any slot written after
                /// finalizeCommandList would miss whatever that call does with the list.
                /// </summary>
                protected internal override void prepareCommandList()
                {
                    // The argument equals the highest index assigned below (254), so the table
                    // must accept indices up to and including 254.
                    initializeCommandList(254);

		            // Twelve-column registry of geometry columns. The INSERT in slot 118 supplies
		            // exactly twelve values in this column order, and slot 252 builds a unique
		            // index on its first four columns, so each catalog/schema/table/column
		            // combination can be registered only once.
		            FSQLCommands[ 000 ] = "CREATE TABLE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS ( F_TABLE_CATALOG <#VARCHAR#>(255),F_TABLE_SCHEMA <#VARCHAR#>(255),F_TABLE_NAME <#VARCHAR#>(255),F_GEOMETRY_COLUMN <#VARCHAR#>(255),G_TABLE_CATALOG <#VARCHAR#>(255),G_TABLE_SCHEMA <#VARCHAR#>(255),G_TABLE_NAME <#VARCHAR#>(255),STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#INTEGER#>,COORD_DIMENSION <#INTEGER#>,MAX_PPR <#INTEGER#>,SRID <#INTEGER#> )";
                    // Four columns, matched one-to-one by the four values in the INSERT of slot
                    // 119.
                    FSQLCommands[ 001 ] = "CREATE TABLE SPATIAL_REFERENCE_SYSTEMS(SRID <#INTEGER#> NOT NULL,AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,SRTEXT <#VARCHAR#>(255))";
                    // Per-feature geometry table keyed by FID. It stores the point count, an
                    // entity code, the X/Y envelope (required), optional Z and measure ranges,
                    // area, length and the packed points blob. The %s is used twice: once for the
                    // table name and once as the prefix of the primary key constraint name.
                    FSQLCommands[ 002 ] = "CREATE TABLE %s (<#fid#> <#INTEGER#> NOT NULL,<#numofpts#> <#INTEGER#> NOT NULL,<#entity#> <#BYTE#> NOT NULL,<#eminx#> <#DOUBLE#> NOT NULL,<#eminy#> <#DOUBLE#> NOT NULL,<#emaxx#> <#DOUBLE#> NOT NULL,<#emaxy#> <#DOUBLE#> NOT NULL,<#eminz#> <#DOUBLE#> NULL,<#emaxz#> <#DOUBLE#> NULL,<#min_measure#> <#DOUBLE#> NULL,<#max_measure#> <#DOUBLE#> NULL,<#area#> <#DOUBLE#> NOT NULL,<#len#> <#DOUBLE#> NOT NULL,<#points#> <#BLOB#>,CONSTRAINT %s_pk PRIMARY KEY (FID))";
                    // Business table keyed by OBJECTID. The second %s is the SQL type of the SHAPE
                    // column, so one template serves several geometry storages.
                    FSQLCommands[ 003 ] = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE %s NULL,CONSTRAINT %s_pk PRIMARY KEY (OBJECTID))";
                    // Oracle-flavoured variant of slot 002. It uses SMALLINT ids, FLOAT(64)
                    // coordinates and LONG RAW points. The primary key is declared DISABLE, so
                    // Oracle records the constraint but does not enforce uniqueness of FID.
                    FSQLCommands[ 004 ] = "CREATE TABLE %s (<#fid#> <#SMALLINT#> NOT NULL,<#numofpts#> <#SMALLINT#> NOT NULL,<#entity#> <#SMALLINT#> NOT NULL,<#eminx#> FLOAT(64) NOT NULL,<#eminy#> FLOAT(64) NOT NULL,<#emaxx#> FLOAT(64) NOT NULL,<#emaxy#> FLOAT(64) NOT NULL,<#eminz#> FLOAT(64) NULL,<#emaxz#> FLOAT(64) NULL,<#min_measure#> FLOAT(64) NULL,<#max_measure#> FLOAT(64) NULL,<#area#> FLOAT(64) NOT NULL,<#len#> FLOAT(64) NOT NULL,<#points#> <#LONG RAW#>,CONSTRAINT %s_PK PRIMARY KEY (FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
                    // Single-column table; its only %s is the table name.
                    FSQLCommands[ 005 ] = "CREATE TABLE %s (<#uid#> <#INTEGER#> NOT NULL)";
                    // SHAPE here is an integer rather than a geometry value; slot 009 shows the
                    // same column tied by foreign key to a geometry table's FID.
                    FSQLCommands[ 006 ] = "CREATE TABLE %s (<#OBJECTID#> <#INTEGER#> NOT NULL,SHAPE <#INTEGER#> NULL)";
                    // Same layout as slot 006, but SHAPE is typed through the <#ST_GEOMETRY#>
                    // token and OBJECTID through <#NUMBER#>.
                    FSQLCommands[ 007 ] = "CREATE TABLE %s (<#OBJECTID#> <#NUMBER#> NOT NULL,SHAPE <#ST_GEOMETRY#> NULL)";
                    // Oracle table that carries an MDSYS.SDO_GEOMETRY shape plus a nullable
                    // annotation blob column, with the same storage clause as slot 004.
                    FSQLCommands[ 008 ] = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE MDSYS.SDO_GEOMETRY NULL,SE_ANNO_CAD_DATA <#BLOB#> NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
                    // Markers in order: the table name, the integer that suffixes the constraint
                    // name A%d_FK1, and the referenced table, whose FID column (see slots 002 and
                    // 004) is its primary key. The foreign key is created DISABLE, so Oracle does
                    // not check it on insert.
                    FSQLCommands[ 009 ] = "CREATE TABLE %s (<#OBJECTID#> <#SMALLINT#> NOT NULL,SHAPE <#SMALLINT#> DEFAULT NULL NULL,CONSTRAINT A%d_FK1 FOREIGN KEY (SHAPE) REFERENCES %s(FID) DISABLE) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";

                    // T-SQL insert trigger. With zero affected rows it returns at once. Otherwise
                    // it counts the rows in the table that share the inserted SHAPE value. If a
                    // row with shape 7 already exists and another row with shape 7 is inserted,
                    // the count is 2, which is greater than 1, so the error is raised. The first
                    // %s is a name prefix and %d a numeric suffix.
                    FSQLCommands[ 010 ] =
                    "CREATE TRIGGER %ssp_col_ins_%d\r\n"+
                    "on %s for insert\r\n"+
                    "as\r\n"+
                    "if @@rowcount = 0\r\n"+
                    "return\r\n"+
                    "if (select count(*) from %s, inserted where %s.%s = inserted.%s) > 1\r\n"+
                    "RAISERROR ('Duplicate key in Shape column.',16,-1)\r\n"+
                    "return";
                    //ESRI TRIGGER
                    FSQLCommands[ 011 ] =
                    "CREATE TRIGGER %ssc_del_casc_%d\r\n"+
                    "on %s for delete, update\r\n"+
                    "as\r\n"+
                    "begin\r\n"+	
                    "declare @rowcount int\r\n"+
                    "select @rowcount = @@rowcount\r\n"+
                    "if @rowcount = 0 return\r\n" +
                    "if update(%s)\r\n"+
                    "begin\r\n"+
                    "declare @shape_id int\r\n"+
	                "select @shape_id = %s from inserted\r\n"+
                    "if (@shape_id IS NULL)\r\n"+
                    "begin\r\n"+
	                "delete %s from deleted d, %s f where d.%s=f.fid\r\n"+
	                "delete %s from deleted d, %s s where d.%s=s.sp_fid\r\n"+
                    "end\r\n"+
                    "else\r\n"+
                    "if ((select count(*) from %s, inserted where %s.fid = @shape_id) "+
                    "<> @rowcount)\r\n"+
                    "begin\r\n"+
                    "RAISERROR ('Integrity error ...',16,-1)\r\n"+
                    "end\r\n"+                    
                    "else\r\n"+
                    "if (select count(*) from %s, inserted \r\n" +
                    "where %s.%s = @shape_id) > 1\r\n"+
                    "begin\r\n"+
                    "RAISERROR ('Cannot update spatial column value.',16,-1)\r\n"+
                    "end\r\n"+
                    "return\r\n"+
                    "end\r\n"+
                    "if (select count(*) from inserted) > 0 return\r\n"+
                    "delete %s from deleted d, %s f where d.%s=f.fid\r\n"+
                    "delete %s from deleted d, %s s where d.%s=s.sp_fid\r\n"+
                    "end";

                    // Same flow as slot 011 except for the update branch. When the new shape id is
                    // non-null, any deleted row whose old shape was non-null and different
                    // triggers RAISERROR followed by ROLLBACK, which undoes the whole transaction.
                    // Slot 011 only compares counts.
                    FSQLCommands[ 012 ] =
                    "CREATE TRIGGER %ssc_del_casc_%d\r\n"+
                    "on %s for delete, update\r\n"+
                    "as\r\n"+
                    "begin\r\n"+
                    "declare @rowcount int\r\n"+
                    "select @rowcount = @@rowcount\r\n"+
                    "if @rowcount = 0 return\r\n" +
                    "if update(%s)\r\n"+
                    "begin\r\n"+
                    "declare @shape_id int\r\n"+
	                "select @shape_id = %s from inserted\r\n"+
                    "if (@shape_id IS NULL)\r\n"+
                    "begin\r\n"+
	                "delete %s from deleted d, %s f where d.%s=f.fid\r\n"+
	                "delete %s from deleted d, %s s where d.%s=s.sp_fid\r\n"+
                    "end\r\n"+
                    "else\r\n"+
                    "if (select count(*) from deleted where %s is not null and %s != @shape_id) > 0\r\n"+
                    "begin\r\n"+
                    "RAISERROR ('Cannot update spatial column value.',16,-1)\r\n"+
                    "ROLLBACK\r\n"+
                    "end\r\n"+
                    "return\r\n"+
                    "end\r\n"+
                    "if (select count(*) from inserted) > 0 return\r\n"+
                    "delete %s from deleted d, %s f where d.%s=f.fid\r\n"+
                    "delete %s from deleted d, %s s where d.%s=s.sp_fid\r\n"+
                    "end";

                    // Oracle row-level trigger. A delete removes the matching geometry row (fid)
                    // and spatial index rows (sp_fid). Setting the column from a value to NULL
                    // does the same. Changing it from one non-null value to another raises
                    // inv_spatial_col1, which the handler turns into application error -20013 and
                    // so aborts the statement. Slot 142 recompiles a trigger with this same name
                    // pattern.
                    FSQLCommands[ 013 ] =
                    "CREATE OR REPLACE TRIGGER %sSPCOL_DEL_CASCADE_%d\r\n" +
                    "AFTER DELETE OR UPDATE OF %s on %s\r\n" +
                    "FOR EACH ROW\r\n" +
                    "\r\n" +
                    "DECLARE\r\n" +
                    "-- ArcSDE 9.2 --\r\n" +
                    "inv_spatial_col1 EXCEPTION;\r\n" +
                    "BEGIN\r\n" +
                    "IF DELETING THEN\r\n" +
                    "DELETE FROM %s WHERE %s.fid = :old.%s;\r\n"+
                    "DELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\n"+
                    "END IF;\r\n" +
                    "IF UPDATING AND (:new.%s IS NULL AND :old.%s IS NOT NULL) THEN\r\n" +
                    "DELETE FROM %s WHERE %s.fid = :old.%s;\r\n" +
                    "DELETE FROM %s WHERE %s.sp_fid = :old.%s;\r\n" +
                    "END IF;\r\n" +
                    "\r\n" +
                    "IF UPDATING AND (:new.%s != :old.%s AND :old.%s IS NOT NULL) THEN\r\n" +
                    "RAISE inv_spatial_col1;\r\n" +
                    "END IF;\r\n" +
                    "\r\n" +
                    "EXCEPTION\r\n" +
                    "WHEN inv_spatial_col1 THEN\r\n" +
                    "raise_application_error (-20013,'Invalid SDE spatial column UPDATE. Cannot update spatial column value '||TO_CHAR(:new.%s)||' to non-NULL value.');END;";


                // Grid spatial index table: one row per feature (sp_fid) and grid cell (gx, gy)
                // with an integer envelope. The clustered primary key leads with GX, GY, so rows
                // of the same cell sit together and the cell-range filters of slot 153 read
                // contiguous ranges. Because sp_fid is last in the key, one feature may have a row
                // in many cells.
                FSQLCommands[ 014 ] = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#INTEGER#> NOT NULL,<#gy#> <#INTEGER#> NOT NULL,<#eminx#> <#INTEGER#> NOT NULL,<#eminy#> <#INTEGER#> NOT NULL,<#emaxx#> <#INTEGER#> NOT NULL,<#emaxy#> <#INTEGER#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";
                // Identical to slot 014 except that cell and envelope values are BIGINT, for
                // coordinate ranges that overflow a 32-bit integer.
                FSQLCommands[ 015 ] = "CREATE TABLE %s (<#sp_fid#> <#INTEGER#> NOT NULL,<#gx#> <#BIGINT#> NOT NULL,<#gy#> <#BIGINT#> NOT NULL,<#eminx#> <#BIGINT#> NOT NULL,<#eminy#> <#BIGINT#> NOT NULL,<#emaxx#> <#BIGINT#> NOT NULL,<#emaxy#> <#BIGINT#> NOT NULL,CONSTRAINT %s_pk PRIMARY KEY CLUSTERED ([GX] ASC,[GY] ASC,[EMINX] ASC,[EMINY] ASC,[EMAXX] ASC,[EMAXY] ASC,[SP_FID] ASC))";
                // Oracle form of the grid index table. It has SMALLINT columns, the shared storage
                // clause and no primary key, so duplicate rows are not rejected by the table
                // itself.
                FSQLCommands[ 016 ] = "CREATE TABLE %s (<#sp_fid#> <#SMALLINT#> NOT NULL,<#gx#> <#SMALLINT#> NOT NULL,<#gy#> <#SMALLINT#> NOT NULL,<#eminx#> <#SMALLINT#> NOT NULL,<#eminy#> <#SMALLINT#> NOT NULL,<#emaxx#> <#SMALLINT#> NOT NULL,<#emaxy#> <#SMALLINT#> NOT NULL) PCTFREE 0 PCTUSED 0 INITRANS 4 MAXTRANS 255 STORAGE (INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0)";
                // The first %s is a schema or owner. The same %d must be given twice, once for the
                // table name i%d and once for the constraint name. The key spans id_type, num_ids
                // and base_id, so the same base_id may occur for different id_type or num_ids
                // values.
                FSQLCommands[ 017 ] = "CREATE TABLE %s.i%d(id_type <#INTEGER#> NOT NULL,base_id <#INTEGER#> NOT NULL,num_ids <#INTEGER#> NOT NULL,last_id <#INTEGER#> NULL,CONSTRAINT i%d_pk PRIMARY KEY  (id_type, num_ids, base_id))";

                // VARBINARY(MAX) is SQL Server syntax. As in slot 017, the %d appears twice (table
                // and constraint names) and must receive the same value both times.
                FSQLCommands[ 018 ] = "CREATE TABLE %s.SDE_GEOMETRY%d(GEOMETRY_ID <#INTEGER#> NOT NULL,CAD VARBINARY(MAX) NULL,CONSTRAINT geom%d_idx PRIMARY KEY (GEOMETRY_ID))";

                // The <#IF_EXISTS#> token sits between DROP TABLE and the name, so the conditional
                // form depends on how that token is replaced.
                FSQLCommands[ 019 ] = "DROP TABLE <#IF_EXISTS#> %s";
                // DROP INDEX ... FORCE is Oracle syntax for dropping a domain index such as the
                // one created by slot 247 or 250.
                FSQLCommands[ 020 ] = "DROP INDEX %s FORCE";


                // The %s before the owner test takes an optional prefix that ends in AND, like
                // slots 196 or 197, so the same template works with or without a database filter.
                FSQLCommands[ 021 ] = "SELECT * FROM <#SDE.#>GDB_FeatureDataset WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
                // Joins feature classes to object classes on OBJECTCLASSID = ID, so each result
                // row combines a class and its feature-specific settings.
                FSQLCommands[ 022 ] = "SELECT * FROM <#SDE.#>GDB_FeatureClasses <#GFC#>, <#SDE.#>GDB_ObjectClasses <#GOC#> WHERE <#NAME#>='%s' AND <#GFC#>.<#OBJECTCLASSID#>=<#GOC#>.<#ID#>";
                FSQLCommands[ 023 ] = "SELECT * FROM <#SDE.#>GDB_ObjectClasses WHERE <#NAME#>='%s'";
                // T-SQL existence test: object_id resolves the name, and OBJECTPROPERTY keeps only
                // user tables, so views and system objects with the same name return no row.
                FSQLCommands[ 024 ] = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";
                // The leading %s takes an optional catalog prefix such as slot 198. The join on
                // SRID means a layer whose SRID has no spatial reference row is not returned.
                FSQLCommands[ 025 ] = "SELECT * FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS <#SGC#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'  AND <#SGC#>.SRID=<#SSR#>.SRID";
                FSQLCommands[ 026 ] = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.SRID=<#SSR#>.SRID";
                // The only filter is 1=1, so every registered column name is returned.
                FSQLCommands[ 027 ] = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE 1=1";
                // Excludes two SDE_TYPE codes. The other columns of the given owner and table are
                // returned.
                FSQLCommands[ 028 ] = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND NOT SDE_TYPE IN (6,8)";
                // The third %s is a column name and %d its required integer value, so the caller
                // chooses which registry attribute to match.
                FSQLCommands[ 029 ] = "SELECT <#COLUMN_NAME#> FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s' AND %s=%d";
                // Like slot 026, but the spatial reference is joined through SECONDARY_SRID
                // instead of SRID.
                FSQLCommands[ 030 ] = "SELECT * FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'  AND <#SL#>.<#SECONDARY_SRID#>=<#SSR#>.SRID";
                FSQLCommands[ 031 ] = "SELECT <#TABLE_NAME#>, <#DATABASE_NAME#>, <#OWNER#>, <#EFLAGS#> FROM <#SDE.#><#SDE_#>LAYERS <#SL#>, <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SL#>.SRID=<#SSR#>.SRID";
                // T-SQL built-ins: DB_NAME() gives the current database and CURRENT_USER the user,
                // aliased to the names the registry columns use.
                FSQLCommands[ 032 ] = "SELECT DB_NAME() DATABASE_NAME, CURRENT_USER OWNER";
                // Each of slots 033 to 037 aliases the aggregate back to the column name, so the
                // single result column is read by that same name.
                FSQLCommands[ 033 ] = "SELECT <#MAX#>(<#FID#>) <#AS#> <#FID#> FROM %s";
                FSQLCommands[ 034 ] = "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#XMIN#> FROM %s";
                FSQLCommands[ 036 ] = "SELECT <#MAX#>(<#XMAX#>) <#AS#> <#XMAX#> FROM %s";
                FSQLCommands[ 035 ] = "SELECT <#MIN#>(<#YMIN#>) <#AS#> <#YMIN#> FROM %s";
                FSQLCommands[ 037 ] = "SELECT <#MAX#>(<#YMAX#>) <#AS#> <#YMAX#> FROM %s";
                // SQL Server catalog query. It joins schema, object, spatial index and
                // tessellation rows by id, and returns one bounding box per spatial index on the
                // named table.
                FSQLCommands[ 038 ] = "select si.name,t.bounding_box_xmin AS XMIN,t.bounding_box_ymin AS YMIN, t.bounding_box_xmax AS XMAX,t.bounding_box_ymax AS YMAX from sys.spatial_index_tessellations t,sys.spatial_indexes si,sys.objects o,sys.schemas s where s.name='%s' and o.name='%s' and t.object_id=o.object_id and si.object_id=o.object_id and s.schema_id=o.schema_id";
                FSQLCommands[ 039 ] = "SELECT <#REGISTRATION_ID#>  FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                FSQLCommands[ 040 ] = "SELECT <#LAYER_ID#>  FROM <#SDE.#><#SDE_#>LAYERS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                // Maximum SRID over the SDE spatial reference table; slot 042 reads the same value
                // from the ST_ table.
                FSQLCommands[ 041 ] = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES";
                FSQLCommands[ 042 ] = "SELECT <#MAX#>(SRID) <#AS#> SRID FROM <#SDE.#>ST_SPATIAL_REFERENCES";
                FSQLCommands[ 043 ] = "SELECT <#MAX#>(<#LAYER_ID#>) <#AS#> <#LAYER_ID#> FROM <#SDE.#><#SDE_#>LAYERS";
                FSQLCommands[ 044 ] = "SELECT <#MAX#>(<#REGISTRATION_ID#>) <#AS#> <#REGISTRATION_ID#> FROM <#SDE.#><#SDE_#>TABLE_REGISTRY";
                FSQLCommands[ 045 ] = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES";
                FSQLCommands[ 046 ] = "SELECT <#MAX#>(<#ID#>) <#AS#> <#ID#> FROM <#SDE.#>GDB_FEATUREDATASET";
                FSQLCommands[ 047 ] = "SELECT <#COUNT#>(<#OBJECTID#>) <#AS#> <#ID#> FROM %s";
                FSQLCommands[ 048 ] = "SELECT MAX(<#OBJECTID#>) <#AS#> <#OBJECTID#> FROM %s";
                // Oracle form: CURRVAL is only defined after NEXTVAL has been called in the same
                // session, as in the expression of slot 191, so this read must follow that insert.
                FSQLCommands[ 049 ] = "SELECT <#SDE.#>ST_SPREF_SEQ.CURRVAL FROM DUAL";
                FSQLCommands[ 050 ] = "SELECT * FROM %s";
                FSQLCommands[ 051 ] = "SELECT %s FROM %s WHERE %s";
                FSQLCommands[ 052 ] = "SELECT * FROM %s WHERE %s";
                // Single-feature fetch: %d is the OBJECTID. Slot 054 instead matches the geometry
                // FID and joins back to the feature table through the column named by the last %s.
                FSQLCommands[ 053 ] = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.<#OBJECTID#>=%d)";
                FSQLCommands[ 054 ] = "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#FID#>=%d) AND (<#GEO#>.<#FID#>=<#FEA#>.%s)";
                // Oracle window query. The first two %s add extra column text, %d003 appends the
                // literal digits 003 to the formatted integer (2 yields 2003), the next %s is the
                // SRID and the next holds all window ordinates as one comma-separated string. The
                // trailing %s carries any closing clause.
                FSQLCommands[ 055 ] = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";
                // Same as slot 055 with one more predicate: the %s between AND and the closing
                // clause.
                FSQLCommands[ 056 ] = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";
                // ST_EnvIntersects receives the four envelope bounds as separate %s values and
                // keeps rows whose shape envelope meets that box. The shape's point count and
                // points are returned under the NUMOFPTS and SHAPE names.
                FSQLCommands[ 057 ] = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";
                // Adds an exact test after the envelope filter: ST_Relate compares a geometry
                // built from WKT text and an integer SRID with the row shape, using the relation
                // pattern given as the last quoted %s.
                FSQLCommands[ 058 ] = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";
                // Binary index search. A feature is kept if its index envelope overlaps the
                // window: with window x from 15 to 30, an index row spanning x from 10 to 20
                // passes, because 20>=15 and 10<=30. DISTINCT removes repeats of a feature found
                // in several grid cells.
                FSQLCommands[ 060 ] = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";
                // Same search as slot 060, but the duplicate removal is done in a derived table of
                // distinct SP_FID values before the join, so each feature row is joined once. The
                // final %s carries any closing clause, in place of the fixed ORDER BY.
                FSQLCommands[ 059 ] = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";
                // Slots 061 to 066 repeat slots 055 to 060 with a leading attribute filter in
                // parentheses placed before the spatial predicate.
                FSQLCommands[ 061 ] = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' %s";
                FSQLCommands[ 062 ] = "SELECT <#GEO#>.<#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) AND SDO_FILTER(GEO.%S, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' AND %s %s";
                // The parenthesised %s is an attribute filter. The rest matches slot 057, so
                // arguments shift by one position compared with that slot.
                FSQLCommands[ 063 ] = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 %s";
                FSQLCommands[ 064 ] = "SELECT <#OBJECTID#>,%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE  (%s) AND <#SDE.#>ST_EnvIntersects(<#GEO#>.<#SHAPE#>,%s,%s,%s,%s)=1 AND <#SDE.#>ST_Relate(<#SDE.#>ST_GeomFromText('%s',%d),<#GEO#>.<#SHAPE#>,'%s')=1 %s";

                // Differs from slot 060 by a second filter placed after the envelope tests, so it
                // takes one more %s than slot 060.
                FSQLCommands[ 066 ] = "SELECT DISTINCT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>,%s <#GEO#>,%s <#IDX#> WHERE (%s) AND <#IDX#>.<#EMAXX#>>=%d AND <#IDX#>.<#EMINX#><=%d AND <#IDX#>.<#EMAXY#>>=%d AND <#IDX#>.<#EMINY#><=%d AND (%s) AND <#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#> AND <#GEO#>.<#FID#>=<#FEA#>.%s ORDER BY <#GEO#>.<#FID#>";
                // Attribute filter placed after the window and before the id joins. The order of
                // markers is grid clause, window bounds, filter, key column, trailing clause.
                FSQLCommands[ 065 ] = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#GEO#>.entity,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#>,(SELECT DISTINCT <#SP_FID#> FROM %s <#IDX#> WHERE (%s) AND <#EMAXX#>>=%d AND <#EMINX#><=%d AND <#EMAXY#>>=%d AND <#EMINY#><=%d) <#IDX#> WHERE (%s) AND (<#GEO#>.<#FID#>=<#IDX#>.<#SP_FID#>) AND (<#GEO#>.<#FID#>=<#FEA#>.%s) %s";


                    // Unfiltered reads: the last %s holds any trailing clause. The
                    // feature/geometry variant of slot 069 joins on FID.
                    FSQLCommands[ 067 ] = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> %s";
                    FSQLCommands[ 068 ] = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> %s";
                    FSQLCommands[ 069 ] = "SELECT <#FEA#>.*, <#GEO#>.<#FID#>, <#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.FID=<#FEA#>.%s)  %s";


                    // Slots 070 to 072 add a parenthesised attribute filter to slots 067 to 069.
                    FSQLCommands[ 070 ] = "SELECT <#OBJECTID#>,%s%s FROM %s <#GEO#> WHERE (%s) %s";
                    FSQLCommands[ 071 ] = "SELECT <#OBJECTID#>,%s%s,<#GEO#>.<#SHAPE#>.numpts <#NUMOFPTS#>,<#GEO#>.<#SHAPE#>.points <#SHAPE#> FROM %s <#GEO#> WHERE (%s) %s";
                    FSQLCommands[ 072 ] = "SELECT <#FEA#>.*,<#GEO#>.<#FID#>,<#GEO#>.numofpts,<#CAST_GEOMETRY#>(<#GEO#>.<#POINTS#>) AS <#POINTS#> FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND (<#GEO#>.FID=<#FEA#>.%s)  %s";
                    // Slots 073 to 076 return every column of the geometry alias. They differ only
                    // in how many WHERE predicates the caller inlines.
                    FSQLCommands[ 073 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
                    FSQLCommands[ 074 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";
                    FSQLCommands[ 075 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";
                    FSQLCommands[ 076 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";
                    // SQL Server spatial filter. The polygon needs ten coordinate values (five x/y
                    // pairs), and the fifth pair must repeat the first to close the ring. The %s
                    // before :: names the spatial type and the following %s gives the SRID. The %s
                    // right after the alias can hold a join or hint.
                    FSQLCommands[ 077 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE %s AND <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
                    FSQLCommands[ 078 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";


                    // Same as slot 077, with an extra parenthesised filter placed before the other
                    // predicate.
                    FSQLCommands[ 079 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND %s AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1 %s";
                    FSQLCommands[ 080 ] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s WHERE (%s) AND  <#GEO#>.%s.Filter(%s::STGeomFromText('POLYGON((%s %s, %s %s, %s %s, %s %s, %s %s))',%s))=1  %s";
		            // Oracle LOB length of the cast shape for one OBJECTID. Together with slot 082
		            // it lets a caller read a large shape in pieces.
		            FSQLCommands[ 081 ] = "SELECT dbms_lob.getlength(<#CAST_GEOMETRY#>(<#SHAPE#>)) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";
                    // dbms_lob.substr takes the amount first and a 1-based offset second. A
                    // 10000-byte shape read in 4000-byte pieces uses offsets 1, 4001 and 8001.
                    FSQLCommands[ 082 ] = "SELECT dbms_lob.substr(<#CAST_GEOMETRY#>(<#SHAPE#>),%d,%d) <#SHAPE#> FROM %s WHERE <#OBJECTID#>=%d";
                    // Same length-then-chunk pattern as slots 081 and 082, applied to the POINTS
                    // column of the geometry table keyed by FID.
                    FSQLCommands[ 083 ] = "SELECT dbms_lob.getlength(<#POINTS#>) <#POINTS#> FROM %s WHERE FID=%d";
                    FSQLCommands[ 084 ] = "SELECT dbms_lob.substr(<#POINTS#>,%d,%d) <#POINTS#> FROM %s WHERE FID=%d";
                    // Deletes rows whose named column equals an integer. Slot 086 has no WHERE
                    // clause and empties the whole table.
                    FSQLCommands[ 085 ] = "DELETE FROM %s WHERE %s=%d";
                    FSQLCommands[ 086 ] = "DELETE FROM %s";
                    // Removes one owner/table registration from the ST_ geometry columns catalog.
                    FSQLCommands[ 087 ] = "DELETE FROM <#SDE.#>ST_GEOMETRY_COLUMNS WHERE <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                    // Slots 088 to 095 each take an optional prefix ending in AND before the owner
                    // test. Slot 091 has two such slots, which fit a column prefix (slot 195) and
                    // a database prefix (slot 196).
                    FSQLCommands[ 088 ] = "DELETE FROM <#SDE.#><#SDE_#>GEOMETRY_COLUMNS WHERE %s <#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'";
                    FSQLCommands[ 089 ] = "DELETE FROM <#SDE.#><#SDE_#>LAYERS WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                    FSQLCommands[ 090 ] = "DELETE FROM <#SDE.#><#SDE_#>TABLE_REGISTRY WHERE %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                    FSQLCommands[ 091 ] = "DELETE FROM <#SDE.#><#SDE_#>COLUMN_REGISTRY WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                    // Both subquery deletes (slots 092 and 093) find class ids by owner and name,
                    // so they must run before slot 095 removes those object class rows.
                    FSQLCommands[ 092 ] = "DELETE FROM <#SDE.#>GDB_FEATURECLASSES WHERE OBJECTCLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";
                    FSQLCommands[ 093 ] = "DELETE FROM <#SDE.#>GDB_FIELDINFO WHERE CLASSID in(SELECT <#ID#> FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s')";
                    FSQLCommands[ 094 ] = "DELETE FROM <#SDE.#>GDB_USERMETADATA WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
                    FSQLCommands[ 095 ] = "DELETE FROM <#SDE.#>GDB_OBJECTCLASSES WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";
                    // USER_SDO_GEOM_METADATA is scoped to the current Oracle user, so only the
                    // table name is given. The ALL_ view of slot 097 also needs an owner.
                    FSQLCommands[ 096 ] = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";
                    FSQLCommands[ 097 ] = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";
                    // Positional insert without a column list. The twelve values follow the column
                    // order of slot 000.
                    FSQLCommands[ 118 ] = "INSERT INTO <#SDE.#><#SDE_#>GEOMETRY_COLUMNS VALUES(%s,'%s','%s','%s',%s,'%s','%s',%d,%d,%d,%s,%d)";
                    FSQLCommands[ 119 ] = "INSERT INTO SPATIAL_REFERENCE_SYSTEMS VALUES(%d,'%s',%d,'%s')";
                    // Registers Oracle SDO dimension bounds and tolerance for X and Y. The %s
                    // after the Y element takes the Z element text of slot 122, or nothing for 2D
                    // data.
                    FSQLCommands[ 120 ] = "INSERT INTO USER_SDO_GEOM_METADATA(TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";
                    FSQLCommands[ 121 ] = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)%s),%s)";
                    // Fragment starting with a comma, so it can be appended directly after the Y
                    // element in slots 120 and 121.
                    FSQLCommands[ 122 ] = ",MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)";
                    // Sets one integer size. The two %s before the owner test take prefixes ending
                    // in AND, such as slots 195 and 196.
                    FSQLCommands[ 098 ] = "UPDATE <#SDE.#><#SDE_#>COLUMN_REGISTRY SET COLUMN_SIZE=%d WHERE %s %s <#OWNER#>='%s' AND <#TABLE_NAME#>='%s'";
                    // Its WHERE clause is the same three-part text as slot 152.
                    FSQLCommands[ 099 ] = "UPDATE <#SDE.#><#SDE_#>GEOMETRY_COLUMNS SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
                    // Values are passed as %s except EFLAGS (%d), so numeric text is inlined as
                    // given. The %s before the owner test is an optional prefix.
                    FSQLCommands[ 100 ] = "UPDATE <#SDE.#><#SDE_#>LAYERS SET EFLAGS=%d, GSIZE1=%s, GSIZE2=%s, GSIZE3=%s, MINX=%s, MINY=%s, MAXX=%s, MAXY=%s, MINZ=%s, MAXZ=%s, MINM=%s, MAXM=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";
                    FSQLCommands[ 101 ] = "UPDATE <#SDE.#><#SDE_#>LAYERS SET GSIZE1=%s, GSIZE2=%s, GSIZE3=%s WHERE %s <#OWNER#>='%s'  AND <#TABLE_NAME#>='%s'";
                    // Slot 102 writes the SDE spatial reference table. Slot 103 writes the ST_
                    // table, where offsets and scales take the place of false origins and units.
                    FSQLCommands[ 102 ] = "UPDATE <#SDE.#><#SDE_#>SPATIAL_REFERENCES SET FALSEX=%s, FALSEY=%s, XYUNITS=%s, FALSEZ=%s, ZUNITS=%s, FALSEM=%s, MUNITS=%s WHERE SRID=%d";
                    FSQLCommands[ 103 ] = "UPDATE <#SDE.#>ST_SPATIAL_REFERENCES SET X_OFFSET=%s,Y_OFFSET=%s,XYUNITS=%s, Z_OFFSET=%s,Z_SCALE=%s, M_OFFSET=%s,M_SCALE=%s WHERE SRID=%d";
                    // A SET list that uses named binds (:name), meant for the SET %s of slots 105
                    // to 107.
                    FSQLCommands[ 104 ] = "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,<#WKB_GEOMETRY#>=:<#WKB_GEOMETRY#>";
                    // Slot 105 inlines the key as %d. Slot 106 adds a trailing clause. Slot 107
                    // binds the key through a named parameter, so the last-but-one %s is a
                    // parameter name.
                    FSQLCommands[ 105 ] = "UPDATE %s SET %s WHERE %s=%d";
                    FSQLCommands[ 106 ] = "UPDATE %s SET %s WHERE %s=%d %s";
                    FSQLCommands[ 107 ] = "UPDATE %s SET %s WHERE %s=:%s %s";

            /// <summary>
            /// 1 - table_id
            /// 2 - auth_name
            /// 3 - auth srid
            /// 4 - false_x
            /// 5 - false_y
            /// 6 - xy_units
            /// 7 - false_z
            /// 8 - z_units
            /// 9 - false_m
            /// 10 - m_units
            /// 11 - srtext
            /// </summary>
                    FSQLCommands[ 108 ] = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s')";

            /// <summary>
            /// 1 - table_id
            /// 2 - auth_name
            /// 3 - auth srid
            /// 4 - false_x
            /// 5 - false_y
            /// 6 - xy_units
            /// 7 - false_z
            /// 8 - z_units
            /// 9 - false_m
            /// 10 - m_units
            /// 11 - xy_cluster_tol
            /// 12 - z_cluster_tol
            /// 13 - m_cluster_tol
            /// 14 - srtext
            /// </summary>
		// 1 - table_id
		// 2 - auth_name
		// 3 - auth srid
		// 4 - false_x
		// 5 - false_y
		// 6 - xy_units
		// 7 - false_z
		// 8 - z_units
		// 9 - false_m
		// 10 - m_units
		// 11 - xy_cluster_tol
		// 12 - z_cluster_tol
		// 13 - m_cluster_tol
		// 14 - srtext
        FSQLCommands[ 109 ] = "INSERT INTO <#SDE.#><#SDE_#>spatial_references(SRID,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#XYcluster_tol#>,<#Zcluster_tol#>,<#Mcluster_tol#>,<#object_flags#>,<#SRTEXT#>)VALUES(%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,1,'%s')";
        // Twenty-four columns. Four values are fixed in the text (the two NULLs, and the quoted
        // description), so the caller supplies twenty: one quoted name, seventeen numbers, and two
        // quoted strings before the NULLs plus the definition after them.
        FSQLCommands[ 110 ] = "INSERT INTO <#SDE.#>ST_spatial_references(SR_NAME,SRID,X_OFFSET,Y_OFFSET,XYUNITS,Z_OFFSET,Z_SCALE,M_OFFSET,M_SCALE,MIN_X,MAX_X,MIN_Y,MAX_Y,MIN_Z,MAX_Z,MIN_M,MAX_M,CS_ID,CS_NAME,CS_TYPE,ORGANIZATION,ORG_COORDSYS_ID,DEFINITION,DESCRIPTION)VALUES('%s',%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s','%s',NULL,NULL,'%s','ArcSDE SpRef')";
                    // Positional insert. The %s right before '%s' carries its own trailing comma
                    // or nothing, so an optional leading value can be included or dropped.
                    FSQLCommands[ 111 ] = "INSERT INTO <#SDE.#><#SDE_#>TABLE_REGISTRY VALUES(%s,%s'%s','%s','%s',%s,%d,%d,'%s',%d,%s)";
		            // Nineteen named columns and nineteen markers. Unlike slots 100 and 101,
		            // GSIZE2 and GSIZE3 are taken as %d here.
		            FSQLCommands[ 112 ] = "INSERT INTO <#SDE.#><#SDE_#>LAYERS(LAYER_ID,DATABASE_NAME,OWNER,TABLE_NAME,SPATIAL_COLUMN,EFLAGS,LAYER_MASK,GSIZE1,GSIZE2,GSIZE3,MINX,MINY,MAXX,MAXY,CDATE,LAYER_CONFIG,MINIMUM_ID,SRID,BASE_LAYER_ID)VALUES(%s,'%s','%s','%s','%s',%d,%d,%s,%d,%d,%s,%s,%s,%s,%d,'%s',%d,%d,%d)";
		            // As in slot 111, the first %s sits directly before a quoted value, so it must
		            // supply its own comma when used.
		            FSQLCommands[ 113 ] = "INSERT INTO <#SDE.#><#SDE_#>COLUMN_REGISTRY VALUES(%s'%s','%s','%s',%d,%s,%s,%s,%d,%s)";
                    FSQLCommands[ 114 ] = "INSERT INTO <#SDE.#>GDB_FeatureDataset(ID,DatabaseName,Owner,Name,SRID)VALUES(%d,%s,'%s','%s',%d)";
                    FSQLCommands[ 115 ] = "INSERT INTO <#SDE.#>GDB_ObjectClasses(ID,DatabaseName,Owner,Name,CLSID,DatasetID)VALUES(%d,%s,'%s','%s','%s',%s)";
                    FSQLCommands[ 116 ] = "INSERT INTO <#SDE.#>GDB_FeatureClasses(ObjectClassID,FeatureType,GeometryType,ShapeField)VALUES(%d,%d,%d,'%s')";
                    // INSERT ... SELECT: ClassID comes from every object class row that matches
                    // owner and name. No match inserts nothing, and two matches insert two field
                    // rows.
                    FSQLCommands[ 117 ] = "INSERT INTO <#SDE.#>GDB_FieldInfo(ClassID,FieldName,AliasName,ModelName,IsRequired,IsSubTypeFixed,IsEditable)SELECT <#ID#>,'%s','%s','%s',%d,%d,%d FROM <#SDE.#>GDB_ObjectClasses WHERE %s <#OWNER#>='%s' AND <#NAME#>='%s'";

                    // Fourteen column names for the geometry table of slot 002, for use as the
                    // column list of slots 135 and 136.
                    FSQLCommands[ 123 ] = "<#FID#>,<#NUMOFPTS#>,<#ENTITY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>,<#EMINZ#>,<#EMAXZ#>,<#MIN_MEASURE#>,<#MAX_MEASURE#>,<#AREA#>,<#LEN#>,<#POINTS#>";
                    // Binds only the first thirteen columns of slot 123, so the POINTS value must
                    // be supplied alongside it. Slot 125 then returns the POINTS column into a
                    // bind.
                    FSQLCommands[ 124 ] = ":<#FID#>,:<#NUMOFPTS#>,:<#ENTITY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>,:<#EMINZ#>,:<#EMAXZ#>,:<#MIN_MEASURE#>,:<#MAX_MEASURE#>,:<#AREA#>,:<#LEN#>";
                    FSQLCommands[ 125 ] = "returning <#POINTS#> into :<#POINTS#>";
                    // Slots 126 and 127 pair seven index columns with seven binds in the same
                    // order as the table of slot 014.
                    FSQLCommands[ 126 ] = "<#SP_FID#>,<#GX#>,<#GY#>,<#EMINX#>,<#EMINY#>,<#EMAXX#>,<#EMAXY#>";
                    FSQLCommands[ 127 ] = ":<#SP_FID#>,:<#GX#>,:<#GY#>,:<#EMINX#>,:<#EMINY#>,:<#EMAXX#>,:<#EMAXY#>";
                    // Slots 128 and 129 pair sixteen columns with sixteen binds. Slots 130 and 131
                    // pair ten with ten. Each list and its bind list must stay in matching order.
                    FSQLCommands[ 128 ] = "SRID,<#Description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#xycluster_tol#>,<#zcluster_tol#>,<#mcluster_tol#>,<#object_flags#>,<#SRTEXT#>";
                    FSQLCommands[ 129 ] = ":SRID,:<#Description#>,:<#AUTH_NAME#>,:<#AUTH_SRID#>,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#xycluster_tol#>,:<#zcluster_tol#>,:<#mcluster_tol#>,:<#object_flags#>,:<#SRTEXT#>";
                    FSQLCommands[ 130 ] = "SRID,<#FalseX#>,<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>,<#MUnits#>,<#object_flags#>,<#SRTEXT#>";
                    FSQLCommands[ 131 ] = ":SRID,:<#FalseX#>,:<#FalseY#>,:<#XYUnits#>,:<#FalseZ#>,:<#ZUnits#>,:<#FalseM#>,:<#MUnits#>,:<#object_flags#>,:<#SRTEXT#>";
                    // Nineteen layer columns, paired one-to-one with the binds of slot 133. srid
                    // is left as a plain name, without a token.
                    FSQLCommands[ 132 ] = "<#layer_id#>,<#database_name#>,<#table_name#>,<#owner#>,<#spatial_column#>,<#eflags#>,<#layer_mask#>,<#gsize1#>,<#gsize2#>,<#gsize3#>,<#minx#>,<#miny#>,<#maxx#>,<#maxy#>,<#cdate#>,<#layer_config#>,<#minimum_id#>,srid,<#base_layer_id#>";
                    FSQLCommands[ 133 ] = ":<#layer_id#>,:<#database_name#>,:<#table_name#>,:<#owner#>,:<#spatial_column#>,:<#eflags#>,:<#layer_mask#>,:<#gsize1#>,:<#gsize2#>,:<#gsize3#>,:<#minx#>,:<#miny#>,:<#maxx#>,:<#maxy#>,:<#cdate#>,:<#layer_config#>,:<#minimum_id#>,:srid,:<#base_layer_id#>";
                    // Two lines, each a name followed by = and CRLF.
                    FSQLCommands[ 134 ] = "<#OBJECTID#>=\r\n<#SHAPE#>=\r\n";
                    // Generic insert. Slot 136 adds a trailing %s that fits the returning clause
                    // of slot 137 or slot 125.
                    FSQLCommands[ 135 ] = "INSERT INTO %s (%s) VALUES (%s)";
                    FSQLCommands[ 136 ] = "INSERT INTO %s (%s) VALUES (%s) %s";
                    FSQLCommands[ 137 ] = "returning %s into %s";

                    // Oracle statistics gathering for one table.
                    FSQLCommands[ 139 ] = "ANALYZE TABLE %s COMPUTE STATISTICS";
                    // The column name is wrapped in quote tokens, so reserved or mixed-case names
                    // can be dropped.
                    FSQLCommands[ 140 ] = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
                    FSQLCommands[ 141 ] = "ALTER TABLE %s DROP CONSTRAINT %s";
                    // Uses the same name pattern as the trigger of slot 013, so the same prefix
                    // and number must be passed to reach that trigger.
                    FSQLCommands[ 142 ] = "ALTER TRIGGER %sSPCOL_DEL_CASCADE_%d COMPILE";
                    // Slots 143 to 148 add or alter one column. The %d is a VARCHAR length and the
                    // two %s of slot 148 are the NUMERIC precision and scale.
                    FSQLCommands[ 143 ] = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
                    FSQLCommands[ 144 ] = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
                    FSQLCommands[ 145 ] = "ALTER TABLE %s ADD %s <#DATE#>";
                    FSQLCommands[ 146 ] = "ALTER TABLE %s ADD %s <#LOGICAL#>";
                    FSQLCommands[ 147 ] = "ALTER TABLE %s ADD %s <#INTEGER#>";
                    FSQLCommands[ 148 ] = "ALTER TABLE %s ADD %s <#NUMERIC#>(%s,%s)";

                    FSQLCommands[ 149 ] = "<#POSTRESTRUCTURE#>";
                    // Equality fragment; for example a column and 5 give col=5.
                    FSQLCommands[ 150 ] = "%s=%d";
                    // Inclusive range: a column with 5 and 9 gives (col>=5) and (col<=9), so both
                    // ends match.
                    FSQLCommands[ 151 ] = "(%s>=%d) and (%s<=%d)";

                    // Catalog, schema and table match, the same text used in the WHERE clause of
                    // slot 099.
                    FSQLCommands[ 152 ] = "      <#G_TABLE_CATALOG#>='%s'  AND <#G_TABLE_SCHEMA#>='%s'  AND <#G_TABLE_NAME#>='%s'";
                    // Grid cell range for the index searches of slots 059, 060, 065 and 066. The
                    // leading %s can join several ranges, and both ends are inclusive.
                    FSQLCommands[ 153 ] = "%s(<#GX#>>=%d AND <#GX#><=%d AND <#GY#>>=%d AND <#GY#><=%d)";

                    FSQLCommands[ 155 ] = "<#MAX_NAMELENGTH#>";
                    FSQLCommands[ 205 ] = "<#MAX_PPR#>";

                    // Slots 156 to 160 are bare table names, and 161 to 241 are bare column tokens
                    // that other code can look up by index.
                    FSQLCommands[ 156 ] = "<#SDE.#><#SDE_#>LAYERS";
                    FSQLCommands[ 158 ] = "<#SDE.#>ST_COORDINATE_SYSTEMS";
                    FSQLCommands[ 159 ] = "<#SDE.#><#SDE_#>SPATIAL_REFERENCES";
                    FSQLCommands[ 160 ] = "<#SDE.#>GDB_OBJECTCLASSES";
                    FSQLCommands[ 161 ] = "<#GX#>";
                    FSQLCommands[ 162 ] = "<#GY#>";
                    FSQLCommands[ 163 ] = "<#EMINX#>";
                    FSQLCommands[ 164 ] = "<#EMAXX#>";
                    FSQLCommands[ 165 ] = "<#EMINY#>";
                    FSQLCommands[ 166 ] = "<#EMAXY#>";
                    FSQLCommands[ 167 ] = "<#EMINZ#>";
                    FSQLCommands[ 168 ] = "<#EMAXZ#>";
                    FSQLCommands[ 169 ] = "<#MIN_MEASURE#>";
                    FSQLCommands[ 170 ] = "<#MAX_MEASURE#>";
                    FSQLCommands[ 171 ] = "<#REGISTRATION_ID#>";
                    FSQLCommands[ 172 ] = "<#LAYER_ID#>";
                    FSQLCommands[ 173 ] = "<#DATABASE_NAME#>";
                    FSQLCommands[ 174 ] = "<#TABLE_NAME#>";
                    FSQLCommands[ 175 ] = "<#NAME#>";
                    FSQLCommands[ 176 ] = "<#OWNER#>";
                    FSQLCommands[ 177 ] = "<#SPATIAL_COLUMN#>";
                    FSQLCommands[ 178 ] = "<#LAYER_MASK#>";
                    FSQLCommands[ 179 ] = "<#MINX#>";
                    FSQLCommands[ 180 ] = "<#MAXX#>";
                    FSQLCommands[ 181 ] = "<#MINY#>";
                    FSQLCommands[ 182 ] = "<#MAXY#>";
                    FSQLCommands[ 183 ] = "<#MINZ#>";
                    FSQLCommands[ 184 ] = "<#MAXZ#>";
                    FSQLCommands[ 185 ] = "<#MINM#>";
                    FSQLCommands[ 186 ] = "<#MAXM#>";
                    FSQLCommands[ 187 ] = "<#CDATE#>";
                    FSQLCommands[ 188 ] = "<#LAYER_CONFIG#>";
                    FSQLCommands[ 190 ] = "<#BASE_LAYER_ID#>";
                    // Slots 191 to 193 are sequence NEXTVAL expressions with no owner prefix,
                    // usable as inline values in inserts.
                    FSQLCommands[ 191 ] = "ST_SPREF_SEQ.NEXTVAL";
                    FSQLCommands[ 192 ] = "TABLE_ID_GENERATOR.NEXTVAL";
                    FSQLCommands[ 193 ] = "LAYER_ID_GENERATOR.NEXTVAL";
                    FSQLCommands[ 189 ] = "<#MINIMUM_ID#>";
                    FSQLCommands[ 206 ] = "<#AUTH_SRID#>";
                    FSQLCommands[ 207 ] = "<#AUTH_NAME#>";
                    FSQLCommands[ 208 ] = "TYPE";
                    FSQLCommands[ 209 ] = "DEFINITION";
                    FSQLCommands[ 210 ] = "SRID";
                    FSQLCommands[ 211 ] = "<#OBJECTID#>";
                    FSQLCommands[ 212 ] = "<#DATASETID#>";
                    FSQLCommands[ 213 ] = "<#SHAPE#>";
                    FSQLCommands[ 214 ] = "<#SE_ANNO_CAD_DATA#>";
                    FSQLCommands[ 215 ] = "<#CLSID#>";
                    FSQLCommands[ 216 ] = "<#ID#>";
                    FSQLCommands[ 217 ] = "<#UID#>";
                    FSQLCommands[ 218 ] = "<#SP_FID#>";
                    FSQLCommands[ 219 ] = "<#FID#>";
                    FSQLCommands[ 220 ] = "<#POINTS#>";
                    FSQLCommands[ 221 ] = "<#NUMOFPTS#>";
                    FSQLCommands[ 222 ] = "<#ENTITY#>";
                    FSQLCommands[ 223 ] = "<#AREA#>";
                    FSQLCommands[ 224 ] = "<#LEN#>";
                    FSQLCommands[ 225 ] = "<#GEO#>";
                    FSQLCommands[ 226 ] = "<#EFLAGS#>";
                    FSQLCommands[ 227 ] = "<#GSIZE1#>";
                    FSQLCommands[ 228 ] = "<#GSIZE2#>";
                    FSQLCommands[ 229 ] = "<#GSIZE3#>";
                    FSQLCommands[ 230 ] = "<#FALSEX#>";
                    FSQLCommands[ 231 ] = "<#FALSEY#>";
                    FSQLCommands[ 232 ] = "<#FALSEZ#>";
                    FSQLCommands[ 233 ] = "<#FALSEM#>";
                    FSQLCommands[ 234 ] = "<#XYUNITS#>";
                    FSQLCommands[ 235 ] = "<#ZUNITS#>";
                    FSQLCommands[ 236 ] = "<#MUNITS#>";
                    FSQLCommands[ 237 ] = "<#XYCLUSTER_TOL#>";
                    FSQLCommands[ 238 ] = "<#ZCLUSTER_TOL#>";
                    FSQLCommands[ 239 ] = "<#MCLUSTER_TOL#>";
                    FSQLCommands[ 240 ] = "<#SRTEXT#>";
                    FSQLCommands[ 241 ] = "<#COORD_DIMENSION#>";
                    // Wraps WKT text and an integer SRID in the SDE constructor. The %s must
                    // already include quotes if the text needs them.
                    FSQLCommands[ 242 ] = "<#SDE.#>ST_GeomFromText(%s,%d)";
                    FSQLCommands[ 243 ] = "<#CAST_GEOMETRY#>";
		            // Casts the shape and aliases the result back to SHAPE, so readers find the
		            // column under its usual name.
		            FSQLCommands[ 244 ] = "<#CAST_GEOMETRY#>(<#GEO#>.<#SHAPE#>) AS <#SHAPE#>";

                    FSQLCommands[ 194 ] = "<#F_GEOMETRY_COLUMN#>";
                    // Slots 195 to 198 each end in AND so they can be dropped in front of an owner
                    // or table test. Leaving the slot empty removes that filter.
                    FSQLCommands[ 195 ] = "<#COLUMN_NAME#>='%s' AND";
                    FSQLCommands[ 196 ] = "<#DATABASE_NAME#>='%s' AND";
                    FSQLCommands[ 197 ] = "<#DATABASENAME#>='%s' AND";
                    FSQLCommands[ 198 ] = "<#F_TABLE_CATALOG#>='%s' AND";
                    FSQLCommands[ 199 ] = "<#G_TABLE_NAME#>";
                    FSQLCommands[ 200 ] = "<#F_TABLE_NAME#>";
                    FSQLCommands[ 201 ] = "<#COLUMN_NAME#>";
                    FSQLCommands[ 202 ] = "<#SDE_TYPE#>";
                    FSQLCommands[ 203 ] = "<#OBJECT_FLAGS#>";
                    FSQLCommands[ 204 ] = "<#STORAGE_TYPE#>";

                    // Plain and unique index templates: index name, table, column list.
                    FSQLCommands[ 245 ] = "CREATE INDEX %s ON %s (%s)";
                    FSQLCommands[ 246 ] = "CREATE UNIQUE INDEX %s ON %s (%s)";
                    // Oracle spatial domain index on one column; slot 020's DROP INDEX ... FORCE
                    // removes this kind.
                    FSQLCommands[ 247 ] = "CREATE INDEX %s ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";

                    // Slots 248 and 249 add the same storage clause as the Oracle tables and
                    // NOLOGGING.
                    FSQLCommands[ 248 ] = "CREATE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";
                    FSQLCommands[ 249 ] = "CREATE UNIQUE INDEX %s ON %s (%s) PCTFREE 0 INITRANS 4 MAXTRANS 255 STORAGE ( INITIAL 400K NEXT 0K MINEXTENTS 1 MAXEXTENTS 2147483645 PCTINCREASE 0) NOLOGGING";
                    // Three grid sizes are printed with twelve decimals (0.5 becomes
                    // 0.500000000000), followed by an integer SRID. Commit batch size and the rest
                    // are fixed.
                    FSQLCommands[ 250 ] = "CREATE INDEX %s ON %s(<#SHAPE#>) INDEXTYPE IS <#SDE.#>ST_SPATIAL_INDEX PARAMETERS('ST_GRIDS=%.12f,%.12f,%.12f ST_SRID=%d ST_COMMIT_ROWS=10000')";
		            // Index name built from a prefix plus tokens. It always indexes GID.
		            FSQLCommands[ 251 ] = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";
                    // Uniqueness over the four identifying columns of the table in slot 000.
                    FSQLCommands[ 252 ] = "CREATE <#UNIQUE#> INDEX <#SDE_#>GEOMETRY_COLUMNS<#_IDX#> ON <#SDE.#><#SDE_#>GEOMETRY_COLUMNS (F_TABLE_CATALOG, F_TABLE_SCHEMA, F_TABLE_NAME, F_GEOMETRY_COLUMN)";
                    // SQL Server spatial index: s%d_idx, table, column and four bounding box
                    // values. SQL Server requires BOUNDING_BOX for geometry columns and rejects it
                    // for geography, so slot 254 fits geography.
                    FSQLCommands[ 253 ] = "CREATE SPATIAL INDEX s%d_idx ON %s( %s )  WITH ( BOUNDING_BOX = ( %s, %s, %s, %s ) )";
                    FSQLCommands[ 254 ] = "CREATE SPATIAL INDEX s%d_idx ON %s( %s ) ";

                    // Called last, so it receives the list with every slot above already set.
                    finalizeCommandList();
                }
            #endregion

        #endregion
    }
}
