namespace LorlaRel.RENNORIX
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.ComponentModel;
    using System.Reflection;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.IO;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;
#if !DELPHI
    using System.Xml.Serialization;
    using System.Linq;
    using System.Security.Cryptography;
#endif
    #region Warnings

    #pragma warning disable 1591

    #endregion

    /// <summary>
    ///   Abstract layer for SQL GeoPackage Coverage files.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlGpkgAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        /// <summary>
        ///   Internal properties to handle directions;
        /// </summary>
        public struct T_cursorSql_LayerSqlGpkg
        {
            public bool            curInUse      ;
            public bool            isFirst       ;
            public bool            isEof         ;
            public bool            fullSearch;
            public DRAROVEL_Shape      currShape      ;
            public DRAROVEL_ShapePoint             currPoint      ;
            public DRAROVEL_ShapeArc               currArc        ;
            public DRAROVEL_ShapePolygon           currPolygon    ;
            public DRAROVEL_ShapeMultiPoint        currMultipoint ;
            public DRAROVEL_ShapeComplex           currComplex    ;
            public bool                        disableJoinPrimary;
        }

        //==============================================================================
        // private fields
        //==============================================================================
        #if !DELPHI
        /// <summary>
        ///   Internal properties to handle directions.
        /// </summary>
        protected internal T_cursorSql_LayerSqlGpkg [] cursorSql ;
        #endif
        /// <summary>
        ///   Last saved uid.
        /// </summary>
        protected internal Int64                       lastUid ;

        /// <summary>
        ///   Last saved uid.
        /// </summary>
        protected internal Int64                       lastNewUid ;

        /// <summary>
        ///   Forced geom uid type.
        /// </summary>
        protected internal int                         fixGEOUID     ;

        protected internal bool                        hasRtree      ;

        protected internal bool                        canSkipField  ;

        protected internal string                      identifier    ;

        protected internal string                      description   ;

        //==============================================================================
        // private getters and setters
        //==============================================================================

        /// <summary>
        ///  Internal getter for TableGeometry
        /// </summary>
        protected internal  string fget_TableGeometry(
        )
        {
             return safeName( Table ) ;
        }

        /// <summary>
        ///  Internal getter for TableIndex
        /// </summary>
        protected internal  string fget_TableIndex(
        )
        {
             return safeName( Format( "rtree_%s_%s", Table, getCmdGEOMETRY() ) ) ;
        }
        /// <summary>
        ///  Internal getter for fget_ViewFeatures().
        /// </summary>
        /// <returns>
        ///  Features to display.
        /// </returns>
        protected internal override  string fget_ViewFeatures(
        )
        {
            if (!IsStringEmpty( FViewFeatures ))
                return FViewFeatures ;
            else
                return Table ;
        }


        //==============================================================================
        // public methods
        //==============================================================================


        //==============================================================================
        // protected internal methods -  specialized macro methods
        //==============================================================================

        /// <summary>
        ///   Read shape under cursor for _cursor.
        /// </summary>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        protected internal void readShape( int _cursor )
        {
            long            tmp ;
            object          op  ;
            object          obj ;
            Internal.RSQG_Bytes bytes = new Internal.RSQG_Bytes();
            cursorSql[ _cursor ].currShape =  null ;
            tmp = VarToInt64( sqlQueryGetGEOUID( _cursor ) ) ;
            op  = oGisDb.sqlQueryGetGeomVAR( getCmdGEOMETRY(),
                                             "",
                                             _cursor,
                                             false
                                           ) ;
            try
            {
                if ( !VarIsNull( op ) ) {
                    cursorSql[ _cursor ].currShape = bytes.gpkgShpFromGeometry(
                                                               op as Byte[]
                                                             ) ;
                }
            }
            catch ( Exception )
            {
                cursorSql[ _cursor ].currShape  = null ;
            }

            if ( cursorSql[ _cursor ].currShape == null )
                return ;

            switch( cursorSql[ _cursor ].currShape.ShapeType )
            {
                case DRAROVEL_ShapeType.Point :
                    cursorSql[ _cursor ].currPoint.Recreate(
                        cursorSql[ _cursor ].currShape, null, false,
                        tmp, this, DefaultDimension
                    ) ;
                    obj = cursorSql[ _cursor ].currShape ;
                    FreeObject( ref obj ) ;
                    cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPoint ;
                    break ;
                case DRAROVEL_ShapeType.MultiPoint :
                    cursorSql[ _cursor ].currMultipoint.Recreate(
                        cursorSql[ _cursor ].currShape, null, false,
                        tmp, this, DefaultDimension
                    ) ;
                    obj = cursorSql[ _cursor ].currShape ;
                    FreeObject( ref obj ) ;
                    cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultipoint ;
                    break ;
                case DRAROVEL_ShapeType.Arc :
                    cursorSql[ _cursor ].currArc.Recreate(
                        cursorSql[ _cursor ].currShape, null, false,
                        tmp, this, DefaultDimension
                    ) ;
                    obj = cursorSql[ _cursor ].currShape ;
                    FreeObject( ref obj ) ;
                    cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currArc ;
                    break ;

                case DRAROVEL_ShapeType.Polygon :
                    cursorSql[ _cursor ].currPolygon.Recreate(
                        cursorSql[ _cursor ].currShape, null, false,
                        tmp, this, DefaultDimension
                    ) ;
                    obj = cursorSql[ _cursor ].currShape ;
                    FreeObject( ref obj ) ;
                    cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPolygon ;
                    break ;
                case DRAROVEL_ShapeType.Complex :
                    cursorSql[ _cursor ].currComplex.Recreate(
                        cursorSql[ _cursor ].currShape, null, false,
                        tmp, this, DefaultDimension
                    ) ;
                    obj = cursorSql[ _cursor ].currShape ;
                    FreeObject( ref obj ) ;
                    cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currComplex ;
                    break ;
                default :
                    cursorSql[ _cursor ].currShape = null ;
                    break ;
            }
            cursorSql[ _cursor ].currShape = getEdited( cursorSql[ _cursor ].currShape ) ;
        }

        /// <summary>
        ///   Prepare SQL dialect.
        /// </summary>
        protected internal override void prepareCommandList( )
        {
            initializeCommandList(81) ;

            // Mandatory base
            FSQLCommands[01] = @"PRAGMA application_id = 1196437808"  ;
            FSQLCommands[02] = @"CREATE TABLE gpkg_spatial_ref_sys "
                             + @"(  srs_name TEXT NOT NULL,"
                             + @"  srs_id INTEGER NOT NULL PRIMARY KEY, "
                             + @" organization TEXT NOT NULL,"
                             + @" organization_coordsys_id INTEGER NOT NULL,"
                             + @" definition  TEXT NOT NULL,"
                             + @" description TEXT) ; "  ;
            FSQLCommands[03] = @"INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, "
                             + @"organization, organization_coordsys_id, definition) "
                             + @"VALUES ('Undefined Cartesian', -1, 'NONE', -1, 'Undefined')"  ;
            FSQLCommands[04] = @"INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, "
                             + @"organization, organization_coordsys_id, definition) "
                             + @" VALUES ('Undefined Geographic', 0, 'NONE', 0, 'Undefined')"  ;

            FSQLCommands[05] = @"INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, "
                             + @"organization, organization_coordsys_id, definition) "
                             + @" VALUES ('WGS84', 4326, 'epsg', 4326, "
                             + @" 'GEOGCS[""WGS 84"",DATUM[""WGS_1984"","
                             + @"SPHEROID[""WGS 84"", 6378137,298.257223563,AUTHORITY["
                             + @"""EPSG"",""7030""]],AUTHORITY["
                             + @"""EPSG"", ""6326""]],PRIMEM[""Greenwich"",0,AUTHORITY["
                             + @"""EPSG"",""8901""]],UNIT ["
                             + @"""degree"",0.0174532925199433,AUTHORITY["
                             + @"""EPSG"",""9122""]],AUTHORITY ["
                             + @"""EPSG"",""4326""]]')"  ;

            FSQLCommands[06] = @"CREATE TABLE gpkg_contents ( "
                             + @"  table_name TEXT NOT NULL PRIMARY KEY, "
                             + @"  data_type TEXT NOT NULL, "
                             + @"  identifier TEXT UNIQUE, "
                             + @"  description TEXT DEFAULT '', "
                             + @"  last_change DATETIME NOT NULL "
                             + @"    DEFAULT (strftime('%Y-%m-%dT%H:%M:%fZ','now')), "
                             + @"  min_x DOUBLE,  min_y DOUBLE, max_x DOUBLE,  max_y DOUBLE, "
                             + @"  srs_id INTEGER, "
                             + @"  CONSTRAINT fk_gc_r_srs_id "
                             + @"    FOREIGN KEY (srs_id) "
                             + @"    REFERENCES gpkg_spatial_ref_sys(srs_id) ) ; ";

            FSQLCommands[07] = @"CREATE TABLE gpkg_geometry_columns "
                             + @" (   table_name TEXT NOT NULL, "
                             + @"   column_name TEXT NOT NULL, "
                             + @"   geometry_type_name TEXT NOT NULL, "
                             + @"   srs_id INTEGER NOT NULL, "
                             + @"   z TINYINT NOT NULL, "
                             + @"   m TINYINT NOT NULL, "
                             + @"   CONSTRAINT pk_geom_cols PRIMARY KEY "
                             + @"     (table_name, column_name), "
                             + @"   CONSTRAINT uk_gc_table_name UNIQUE (table_name), "
                             + @"   CONSTRAINT fk_gc_tn FOREIGN KEY (table_name) "
                             + @"     REFERENCES gpkg_contents(table_name), "
                             + @"   CONSTRAINT fk_gc_srs FOREIGN KEY (srs_id) "
                             + @"     REFERENCES gpkg_spatial_ref_sys (srs_id) ) ; " ;

            FSQLCommands[08] = @"CREATE TABLE gpkg_extensions ( "
                             + @"  table_name TEXT, "
                             + @"  column_name TEXT, "
                             + @"  extension_name TEXT NOT NULL, "
                             + @"  definition TEXT NOT NULL, "
                             + @"  scope TEXT NOT NULL, "
                             + @"  CONSTRAINT ge_tce UNIQUE "
                             + @"(table_name, column_name, extension_name) ) ; "  ;

            FSQLCommands[09] = @"CREATE TABLE gpkg_data_columns (  "
                             + @"   table_name TEXT NOT NULL, "
                             + @"   column_name TEXT NOT NULL, "
                             + @"   name TEXT, "
                             + @"   title TEXT, "
                             + @"   description TEXT, "
                             + @"   mime_type TEXT, "
                             + @"   constraint_name TEXT, "
                             + @"   CONSTRAINT pk_gdc PRIMARY KEY (table_name, column_name),"
                             + @"   CONSTRAINT fk_gdc_tn "
                             + @"     FOREIGN KEY (table_name) "
                             + @"     REFERENCES gpkg_contents(table_name) ) ; "  ;

            FSQLCommands[10] = @"CREATE TABLE gpkg_data_column_constraints (  "
                             + @"   constraint_name TEXT NOT NULL, "
                             + @"   constraint_type TEXT NOT NULL, "
                             + @"   value TEXT,   min NUMERIC, "
                             + @"   minIsInclusive BOOLEAN, "
                             + @"   max NUMERIC, "
                             + @"   maxIsInclusive BOOLEAN,  "
                             + @"   Description TEXT, "
                             + @"   CONSTRAINT gdcc_ntv UNIQUE (constraint_name, "
                             + @"     constraint_type, value) ) ;";

            FSQLCommands[11] = @"CREATE TABLE gpkg_metadata (  "
                             + @"   id INTEGER CONSTRAINT m_pk PRIMARY KEY ASC NOT NULL, "
                             + @"   md_scope TEXT NOT NULL DEFAULT 'dataset', "
                             + @"   md_standard_uri TEXT NOT NULL,  "
                             + @"   mime_type TEXT NOT NULL DEFAULT 'text/xml', "
                             + @"   metadata TEXT NOT NULL ) ;"  ;

            FSQLCommands[12] = @"CREATE TABLE gpkg_metadata_reference (  "
                             + @"   reference_scope TEXT NOT NULL,  "
                             + @"   table_name TEXT, "
                             + @"   column_name TEXT, "
                             + @"   row_id_value INTEGER,  "
                             + @"   timestamp DATETIME NOT NULL "
                             + @"     DEFAULT (strftime('%Y-%m-%dT%H:%M:%fZ','now')),  "
                             + @"   md_file_id INTEGER NOT NULL,  "
                             + @"   md_parent_id INTEGER,  "
                             + @"   CONSTRAINT crmr_mfi_fk"
                             + @"     FOREIGN KEY (md_file_id) "
                             + @"     REFERENCES gpkg_metadata(id),  "
                             + @"   CONSTRAINT crmr_mpi_fk"
                             + @"     FOREIGN KEY (md_parent_id) "
                             + @"     REFERENCES gpkg_metadata(id) ) ;"  ;


            FSQLCommands[13] = @"CREATE TRIGGER 'gpkg_metadata_md_scope_insert' "
                             + @" BEFORE INSERT ON 'gpkg_metadata' "
                             + @" FOR EACH ROW BEGIN "
                             + @" SELECT RAISE(ABORT, 'insert on table gpkg_metadata "
                             + @"violates constraint: md_scope must be one of "
                             + @"undefined | fieldSession | collectionSession | series "
                             + @"| dataset | featureType | feature | attributeType | "
                             + @"attribute | tile | model | catalog | schema | taxonomy "
                             + @"software | service | collectionHardware | "
                             + @"nonGeographicDataset | dimensionGroup') "
                             + @" WHERE NOT(NEW.md_scope IN "
                             + @" ('undefined','fieldSession','collectionSession','series','dataset', "
                             + @"'featureType','feature','attributeType','attribute','tile','model', "
                             + @"'catalog','schema','taxonomy','software','service', "
                             + @"'collectionHardware','nonGeographicDataset','dimensionGroup')) ; END"  ;

            FSQLCommands[14] = @"CREATE TRIGGER 'gpkg_metadata_md_scope_update'"
                             + @" BEFORE UPDATE OF 'md_scope' ON 'gpkg_metadata'"
                             + @" FOR EACH ROW BEGIN "
                             + @" SELECT RAISE(ABORT, 'update on table gpkg_metadata"
                             + @" violates  constraint: md_scope must be one of "
                             + @"undefined | fieldSession | collectionSession | series | "
                             + @"dataset | featureType | feature | attributeType | "
                             + @"attribute | tile | model | catalog | schema | taxonomy "
                             + @"software | service | collectionHardware | "
                             + @"nonGeographicDataset | dimensionGroup') "
                             + @" WHERE NOT(NEW.md_scope IN "
                             + @"('undefined','fieldSession','collectionSession','series','dataset',"
                             + @"'featureType','feature','attributeType','attribute','tile','model',"
                             + @"'catalog','schema','taxonomy','software','service',"
                             + @"'collectionHardware','nonGeographicDataset','dimensionGroup')) ; END"  ;

            FSQLCommands[15] = @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_reference_scope_insert' "
                             + @"BEFORE INSERT ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference "
                             + @" violates constraint: reference_scope "
                             + @"must be one of ""geopackage"", table"", "
                             + @"""column"", ""row"", ""row/col""')"
                             + @" WHERE NOT NEW.reference_scope IN "
                             + @"('geopackage','table','column','row','row/col') ; END"  ;

            FSQLCommands[16] = @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_reference_scope_update' "
                             + @"BEFORE UPDATE OF 'reference_scope' "
                             + @" ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'update on table "
                             + @"gpkg_metadata_reference "
                             + @" violates constraint: referrence_scope "
                             + @"must be one of ""geopackage"", ""table"", "
                             + @"""column"", ""row"", ""row/col""')"
                             + @" WHERE NOT NEW.reference_scope IN "
                             + @"('geopackage','table','column','row','row/col') ; END"  ;

            FSQLCommands[17] = @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_column_name_insert'  "
                             + @" BEFORE INSERT ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'insert on table "
                             + @"gpkg_metadata_reference "
                             + @" violates constraint: column name "
                             + @"must be NULL when reference_scope "
                             + @" is ""geopackage"", ""table"" or ""row""')"
                             + @" WHERE (NEW.reference_scope IN ('geopackage','table','row')"
                             + @" AND NEW.column_name IS NOT NULL) ; "
                             + @"SELECT RAISE(ABORT, 'insert on table "
                             + @"gpkg_metadata_reference "
                             + @" violates constraint: column name "
                             + @"must be defined for the specified "
                             + @" table when reference_scope "
                             + @"is ""column"" or ""row/col""')"
                             + @" WHERE (NEW.reference_scope IN ('column','row/col') "
                             + @" AND NOT NEW.table_name IN "
                             + @" ("
                             + @" SELECT name FROM SQLITE_MASTER WHERE type = 'table' "
                             + @" AND name = NEW.table_name "
                             + @" AND sql LIKE ('%' || NEW.column_name || '%'))) ; END"
                             ;

            FSQLCommands[18] =
                             @" CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_column_name_update'"
                             + @" BEFORE UPDATE OF column_name "
                             + @" ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'update on table "
                             + @"gpkg_metadata_reference "
                             + @"violates constraint: column name "
                             + @"must be NULL when reference_scope "
                             + @"is ""geopackage"", ""table"" or ""row""') "
                             + @" WHERE (NEW.reference_scope IN ('geopackage','table','row') "
                             + @" AND NEW.column_name IS NOT NULL) ; "
                             + @"SELECT RAISE(ABORT, 'update on table "
                             + @"gpkg_metadata_reference "
                             + @"violates constraint: column name "
                             + @"must be defined for the specified table "
                             + @"when reference_scope "
                             + @"is ""column"" or ""row/col""')"
                             + @" WHERE (NEW.reference_scope IN ('column','row/col') "
                             + @" AND NOT NEW.table_name IN "
                             + @" ( SELECT name FROM SQLITE_MASTER "
                             + @" WHERE type = 'table' AND name = NEW.table_name "
                             + @" AND sql LIKE ('%' || NEW.column_name || '%'))) ; END"
                             ;

            FSQLCommands[19] =  @"CREATE TRIGGER "
                             + @" 'gpkg_metadata_reference_row_id_value_insert'  "
                             + @" BEFORE INSERT ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'insert on table "
                             + @"gpkg_metadata_reference "
                             + @" violates constraint: row_id_value"
                             + @" must be NULL when reference_scope "
                             + @" is ""geopackage"", ""table"" or ""column""')"
                             + @" WHERE NEW.reference_scope "
                             + @"IN ('geopackage','table','column')"
                             + @" AND NEW.row_id_value IS NOT NULL ; "
                             + @"SELECT RAISE(ABORT, 'insert on table "
                             + @"gpkg_metadata_reference "
                             + @" violates constraint: row_id_value"
                             + @" must exist in specified table when "
                             + @" reference_scope "
                             + @"is ""row"" or ""row/col""')"
                             + @" WHERE NEW.reference_scope "
                             + @"IN ('row','row/col')"
                             + @" AND NOT EXISTS "
                             + @" (SELECT rowid "
                             + @" FROM (SELECT NEW.table_name AS table_name) "
                             + @"WHERE rowid = NEW.row_id_value) ; END"
                             ;

            FSQLCommands[20] =  @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_row_id_value_update' "
                             + @"BEFORE UPDATE OF 'row_id_value'"
                             + @" ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'update on table "
                             + @"gpkg_metadata_reference "
                             + @"violates constraint: row_id_value "
                             + @"must be NULL when reference_scope "
                             + @"is ""geopackage"", ""table"" or ""column""') "
                             + @" WHERE NEW.reference_scope IN "
                             + @"('geopackage','table','column') "
                             + @" AND NEW.row_id_value IS NOT NULL ; "
                             + @"SELECT RAISE(ABORT, 'update on table "
                             + @"gpkg_metadata_reference "
                             + @"violates constraint: row_id_value must "
                             + @"exist in specified table when "
                             + @"reference_scope "
                             + @"is ""row"" or ""row/col""')"
                             + @" WHERE NEW.reference_scope IN ('row','row/col')"
                             + @" AND NOT EXISTS "
                             + @"(SELECT rowid FROM (SELECT NEW.table_name AS table_name)"
                             + @" WHERE rowid = NEW.row_id_value) ; "
                             + @"END"
                             ;

            FSQLCommands[21] =                         @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_timestamp_insert' "
                             + @"BEFORE INSERT ON 'gpkg_metadata_reference'"
                             + @" FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'insert on table "
                             + @"gpkg_metadata_reference "
                             + @"violates constraint: timestamp must be "
                             + @"a valid time in ISO 8601 ""yyyy-mm-ddThh:mm:ss.cccZ"" "
                             + @"form')"
                             + @" WHERE NOT (NEW.timestamp "
                             + @"GLOB '[1-2][0-9][0-9][0-9]-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0"
                             + @"-9]:[0-5][0-9].[0-9][0-9][0-9]Z' "
                             + @" AND strftime('%s',NEW.timestamp) NOT NULL"
                             + @") ; END"
                             ;

            FSQLCommands[22] = @"CREATE TRIGGER "
                             + @"'gpkg_metadata_reference_timestamp_update'"
                             + @" BEFORE UPDATE OF 'timestamp' "
                             + @"ON 'gpkg_metadata_reference' "
                             + @"FOR EACH ROW BEGIN "
                             + @"SELECT RAISE(ABORT, 'update "
                             + @"on table gpkg_metadata_reference "
                             + @"violates constraint: "
                             + @"timestamp must be a valid time"
                             + @" in ISO 8601 ""yyyy-mm-ddThh:mm:ss.cccZ"" "
                             + @"form')"
                             + @" WHERE NOT (NEW.timestamp GLOB "
                             + @"'[1-2][0-9][0-9][0-9]-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0-9]:[0-5][0-9].[0-9][0-9][0-9]Z' "
                             + @" AND strftime('%s',NEW.timestamp) NOT NULL"
                             + @"); END"  ;


            FSQLCommands[23] =             @"CREATE VIRTUAL TABLE ""rtree_%s_%s"" "
                                          + @"USING rtree(id, "
                                          + @"minx, maxx, miny, maxy)";
            FSQLCommands[24] =             @"INSERT OR REPLACE INTO ""rtree_%s_%s"" "
                                          + @"SELECT %s, ST_MinX(%s), ST_MaxX(%s), ST_MinY(%s), ST_MaxY(%s) FROM ""%s"" ;"
                                          ;
            FSQLCommands[25] = @"CREATE TRIGGER ""rtree_%s_%s_insert"" "
                               + @"AFTER INSERT ON ""%s"" "
                               + @" WHEN (new.%s NOT NULL AND NOT ST_IsEmpty(NEW.%s))"

                               + @" BEGIN "
                               + @"  INSERT OR REPLACE INTO ""rtree_%s_%s"" "
                               + @"VALUES ( "
                               + @"NEW.%s, ST_MinX(NEW.%s), ST_MaxX(NEW.%s), "
                               + @"ST_MinY(NEW.%s), ST_MaxY(NEW.%s) "
                               + @"); END";



            FSQLCommands[26] =        @"CREATE TRIGGER ""rtree_%s_%s_update1"" "
                                    + @"AFTER UPDATE OF %s ON ""%s"" "
                                    + @"WHEN OLD.%s = NEW.%s AND  " 
                                    + @"        (NEW.%s NOTNULL AND NOT ST_IsEmpty(NEW.%s))"
                                    + @" BEGIN "
                                    + @"  INSERT OR REPLACE INTO ""rtree_%s_%s"" "
                                    + @"VALUES ( "
                                    + @"NEW.%s, ST_MinX(NEW.%s), ST_MaxX(NEW.%s), "
                                    + @"ST_MinY(NEW.%s), ST_MaxY(NEW.%s) "
                                    + @"); END";


            FSQLCommands[27] =        @"CREATE TRIGGER ""rtree_%s_%s_update2"" "
                                    + @"AFTER UPDATE OF %s ON ""%s"" "
                                    + @"WHEN OLD.%s = NEW.%s AND "
                                    + @"        (NEW.%s ISNULL OR ST_IsEmpty(NEW.%s))"
                                    + @" BEGIN "
                                    + @"  DELETE FROM ""rtree_%s_%s"" "
                                    + @"WHERE id = OLD.%s; END";


            FSQLCommands[28] = @"CREATE TRIGGER ""rtree_%s_%s_update3"" "
                             + @"AFTER UPDATE OF %s ON ""%s"" "
                             + @"WHEN OLD.%s != NEW.%s AND "
                             + @"(NEW.%s NOTNULL AND NOT ST_IsEmpty(NEW.%s))"
                             + @" BEGIN "
                             + @" DELETE FROM ""rtree_%s_%s"" "
                             + @"WHERE id = OLD.%s; "
                             + @"INSERT OR REPLACE INTO ""rtree_%s_%s"" "
                             + @"VALUES ( "
                             + @"NEW.%s, ST_MinX(NEW.%s), ST_MaxX(NEW.%s), "
                             + @"ST_MinY(NEW.%s), ST_MaxY(NEW.%s) "
                             + @"); END";


            FSQLCommands[29] = "CREATE TRIGGER \"rtree_%s_%s_update4\" "
                             + "AFTER UPDATE ON \"%s\" "
                             + "WHEN OLD.%s != NEW.%s AND "
                             + "(NEW.%s ISNULL OR ST_IsEmpty(NEW.%s)) "
                             + " BEGIN "
                             + " DELETE FROM \"rtree_%s_%s\" "
                             + "WHERE id IN (OLD.%s, NEW.%s); END";


            FSQLCommands[30] = @"CREATE TRIGGER ""rtree_%s_%s_delete"" "
                             + @"AFTER DELETE ON ""%s"" "
                             + @"WHEN old.%s NOT NULL "
                             + @" BEGIN "
                             + @"  DELETE FROM ""rtree_%s_%s"" "
                             + @"WHERE id = OLD.%s; END ";


            FSQLCommands[31] = @"INSERT INTO gpkg_extensions (  "
                             + @"table_name,column_name,extension_name,definition,scope) "
                             + @" VALUES ('%s', '%s', 'gpkg_rtree_index', "
                             + @" 'GeoPackage 1.0 Specification Annex L', 'write-only')  "  ;


            FSQLCommands[32] = @"SELECT * FROM gpkg_extensions "
                             + @"WHERE table_name='%s' AND column_name='%s' "
                             + @"AND extension_name='gpkg_rtree_index' "  ;

            FSQLCommands[33] = @"CREATE TABLE %s ( "
                             + @"   <#UID#> INTEGER PRIMARY KEY AUTOINCREMENT,"
                             + @"   <#GEOM#> %s ) ; "
                             ;
            FSQLCommands[34] = @"DROP TABLE <#IF_EXISTS#> %s"                                      ;
            FSQLCommands[35] = @"SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s"               ;
            FSQLCommands[36] = @"<#MAX_UID#>"                                                      ;
            FSQLCommands[37] = @"DELETE FROM %S WHERE <#UID#>=%d"                                  ;
            FSQLCommands[39] = @"DELETE FROM gpkg_geometry_columns WHERE table_name = '%s'"        ;
            FSQLCommands[38] = @"DELETE FROM gpkg_extensions WHERE table_name='%s' "
                             + @"AND column_name='%s' AND extension_name='gpkg_rtree_index'" ;
            FSQLCommands[40] = @"DELETE FROM gpkg_contents WHERE table_name = '%s'"                ;
            FSQLCommands[41] = @"INSERT INTO gpkg_contents "
                             + @"(table_name,data_type,identifier,description,last_change,srs_id)"
                             + @" VALUES('%s','%s','%s','%s',"
                             + @"strftime('%%Y-%%m-%%dT%%H:%%M:%%fZ',CURRENT_TIMESTAMP),%d)"
                             ;
            FSQLCommands[42] = @"SELECT table_name, data_type, identifier, "
                             + @"description, min_x, min_y, max_x, max_y, srs_id "
                             + @"FROM gpkg_contents WHERE table_name = '%s' "
                             + @"and data_type = 'features'";
            FSQLCommands[43] = @"UPDATE gpkg_contents SET identifier='%s', "
                             + @"description='%s', "
                             + @"min_x = %s, min_y = %s, max_x = %s, max_y = %s "
                             + @"WHERE table_name = '%s' AND Lower(data_type) = 'features' ";

            FSQLCommands[44] = @"INSERT INTO gpkg_geometry_columns "
                             + @"(table_name,column_name,geometry_type_name,srs_id,z,m) "
                             + @"VALUES ('%s','%s','%s',%d,%d,%d)"
                             ;
            FSQLCommands[45] = @"UPDATE gpkg_geometry_columns "
                             + @"SET geometry_type_name='%s', "
                             + @"z=%d, m=%d WHERE table_name='%s'"
                             ;
            FSQLCommands[46] = @"SELECT table_name, column_name, geometry_type_name, "
                             + @"srs_id, z FROM gpkg_geometry_columns "
                             + @"WHERE table_name = '%s'";
            FSQLCommands[47] = @"SELECT srs_id, definition "
                             + @"FROM gpkg_spatial_ref_sys "
                             + @"WHERE upper(organization) = upper('%s') "
                             + @"AND organization_coordsys_id = %d"
                             ;
            FSQLCommands[48] = @"SELECT MAX(srs_id) as MAX_SRID "
                             + @"FROM gpkg_spatial_ref_sys"
                             ;
            FSQLCommands[49] = @"INSERT INTO "
                             + @"gpkg_spatial_ref_sys "
                             + @"(srs_name,srs_id,organization,organization_coordsys_id,definition) "
                             + @"VALUES ('%s', %d, upper('%s'), %d, '%s')"
                             ;

            FSQLCommands[50] = @"<#GEOM#>=:<#GEOM#> "                                              ;
            FSQLCommands[51] = @"pragma table_info('%s')"                                          ;
            FSQLCommands[52] = @"SELECT * FROM %s WHERE %s"                                        ;
            FSQLCommands[53] = @"UPDATE %s "
                             + @"SET %s WHERE %s=:%s %s"                                           ;

            FSQLCommands[54] = @"<#UID#>,<#GEOM#>"                                                 ;
            FSQLCommands[55] = @":<#UID#>,:<#GEOM#>"                                               ;
            FSQLCommands[56] = @"INSERT INTO %s ( %s ) VALUES ( %s )"                              ;
            FSQLCommands[57] = @"INSERT INTO %s DEFAULT VALUES "                                   ;
            FSQLCommands[58] = @"ALTER TABLE %s "
                             + @"<#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>"     ;
            FSQLCommands[59] = @"ALTER TABLE %s ADD %s "
                             + @"<#VARCHAR#>(%d<#VARCHAR_TYPE#>)"                     ;
            FSQLCommands[60] = @"ALTER TABLE %s ADD %s <#TEXT#>"                                   ;
            FSQLCommands[61] = @"ALTER TABLE %s "
                             + @"<#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)"        ;
            FSQLCommands[62] = @"ALTER TABLE %s ADD %s <#DATE#>"                                   ;
            FSQLCommands[63] = @"ALTER TABLE %s ADD %s <#BOOLEAN#>"                                ;
            FSQLCommands[64] = @"ALTER TABLE %s ADD %s <#INTEGER#>"                                ;
            FSQLCommands[65] = @"ALTER TABLE %s ADD %s <#BIGINT#>"                                 ;
            FSQLCommands[66] = @"ALTER TABLE %s ADD %s <#DOUBLE#>"                                 ;
            FSQLCommands[67] = @"%s=%d"                                                            ;
            FSQLCommands[68] = @"(%s>=%d) and (%s<=%d)"                                            ;
            FSQLCommands[69] = @"<#MAX_NAMELENGTH#>"                                               ;
            FSQLCommands[70] = @"<#MAX_TEXTLENGTH#>"                                               ;
            FSQLCommands[71] = @"<#UID#>"                                                          ;
            FSQLCommands[72] = @"<#GEOM#>"                                                         ;
            FSQLCommands[73] = @"<#GEO#>"                                                          ;
            FSQLCommands[74] = @"select * from sqlite_master "
                             + @"where type='table' and name='%s'" ;


            FSQLCommands[77] =   @"SELECT * FROM %s "
                               + @"<#GEO#> "
                               + @"WHERE <#GEO#>.<#UID#> IN "
                               + @"( SELECT id FROM %s "
                               + @"WHERE  maxx>%s AND minx<%s AND maxy>%s AND miny<%s "
                               + @")"                                                   ;

            FSQLCommands[78] = @"SELECT * FROM %s "
                             + @"<#GEO#> WHERE (%s) "
                             + @"AND <#GEO#>.<#UID#> IN ( "
                             + @"SELECT id FROM %s "
                             + @"WHERE  maxx>%s AND minx<%s AND maxy>%s AND miny<%s"
                             + @")"                                                         ;

            FSQLCommands[76] = @"SELECT * FROM %s "
                             + @"<#GEO#> "
                             + @"WHERE (%s) "
                             + @""                                                          ;
            FSQLCommands[75] = @"SELECT * FROM %s "
                             + @"<#GEO#> "                                                  ;

            FSQLCommands[79] = @"SELECT * FROM %s "
                             + @"<#GEO#> "
                             + @"WHERE ST_MaxX(%s)>%s AND ST_MinX(%s)<%s "
                             + @"AND ST_MaxY(%s)>%s AND ST_MinY(%s)<%s"       ;

            FSQLCommands[80] = @"SELECT * FROM %s "
                             + @"<#GEO#> "
                             + @"WHERE (%s) AND ST_MaxX(%s)>%s AND ST_MinX(%s)<%s "
                             + @"AND ST_MaxY(%s)>%s AND ST_MinY(%s)<%s" ;


            FSQLCommands[81] =             @"SELECT table_name, geometry_type_name "
                                          + @"FROM gpkg_geometry_columns "
                                          ;

            finalizeCommandList() ;
        }

        /// <summary>
        ///  Return full UID SQL name.
        /// </summary>
        /// <param name="_id">
        ///    0-main 1-cursor
        /// </param>
        /// <returns>
        ///   SQL name
        /// </returns>
        protected internal string getCmdGEOUID( int _id )
        {
            string res = null ;
            if ( _id == 0 )
                res = getCmd( 71 ) ;
            else if ( _id == 1 )
                res = getCmd( 73 ) + "." + getCmd( 71 ) ;
            return res ;
        }

        /// <summary>
        ///  Return full GEOMETRY SQL name.
        /// </summary>
        /// <returns>
        ///   SQL name
        /// </returns>
        protected internal string getCmdGEOMETRY(
        )
        {
            string res = getCmd( 72 ) ;
            return res ;
        }

        /// <summary>
        ///   Returns GEOPACAKGE type corresponding with provided ShapeType.
        /// </summary>
        /// <param name="_type">
        ///   shapefile type
        /// </param>
        /// <returns>
        ///   ShapeType
        /// </returns>
        protected internal string shapeTypeToGpkgType(
                                   DRAROVEL_ShapeType _type
                                 )
        {
            switch ( _type )
            {
                case DRAROVEL_ShapeType.Point         : return "POINT"              ;
                case DRAROVEL_ShapeType.MultiPoint    : return "MULTIPOINT"         ;
                case DRAROVEL_ShapeType.Arc           : return "LINESTRING"         ;
                case DRAROVEL_ShapeType.Polygon       : return "POLYGON"            ;
                case DRAROVEL_ShapeType.Complex       : return "GEOMETRYCOLLECTION" ;
                case DRAROVEL_ShapeType.MultiPatch    : return "POLYGON"             ;
                default                                        : return "GEOMETRY";
            }
        }

        /// <summary>
        ///   Returns ShapeType of GEOPACAKGE type.
        /// </summary>
        /// <param name="_type">
        ///   shapefile type
        /// </param>
        /// <returns>
        ///   ShapeType
        /// </returns>
        protected internal DRAROVEL_ShapeType gpkgTypeToShapeType(
                                          string _type
                                        )
        {
            switch ( UpperCase( _type ) )
            {
                case "POINT"                : return DRAROVEL_ShapeType.Point       ;
                case "MULTIPOINT"           : return DRAROVEL_ShapeType.MultiPoint  ;
                case "LINESTRING"           : return DRAROVEL_ShapeType.Arc         ;
                case "MULTILINESTRING"      : return DRAROVEL_ShapeType.Arc         ;
                case "POLYGON"              : return DRAROVEL_ShapeType.Polygon     ;
                case "MULTIPOLYGON"         : return DRAROVEL_ShapeType.Polygon     ;
                case "GEOMETRYCOLLECTION"   : return DRAROVEL_ShapeType.Complex     ;
                case "GEOMETRY"             : return DRAROVEL_ShapeType.Unknown     ;
                case "CIRCULARSTRING"       : return DRAROVEL_ShapeType.Arc         ;
                case "COMPOUNDCURVE"        : return DRAROVEL_ShapeType.Arc         ;
                case "MULTICURVE"           : return DRAROVEL_ShapeType.Arc         ;
                case "CURVEPOLYGON"         : return DRAROVEL_ShapeType.Polygon     ;
                case "MULTISURFACE"         : return DRAROVEL_ShapeType.Polygon     ;
                default                     : return DRAROVEL_ShapeType.Unknown     ;
            }
        }

        /// <summary>
        ///   Tests if shape type <c>_eType</c> is subclass of <c>_eSuperType</c>.
        /// </summary>
        /// <param name="_eType">
        ///   test type
        /// </param>
        /// <param name="_eSuperType">
        ///   compared type
        /// </param>
        /// <returns>
        ///   True if <c>_eType</c> is subclass of <c>_eSuperType</c>.
        /// </returns>
        protected internal bool isShapeTypeSubClassOf(
                                           DRAROVEL_ShapeType _eType,
                                           DRAROVEL_ShapeType _eSuperType
                                         )
        {
            if (
                 ( _eSuperType == _eType )                   ||
                 ( _eSuperType == DRAROVEL_ShapeType.Unknown )
               )
                return true ;

            if ( _eSuperType == DRAROVEL_ShapeType.Complex )
                return true ;

            return false ;
        }

        /// <summary>
        ///   Escapes a value for use inside an SQL string literal.
        /// </summary>
        /// <param name="_value">
        ///   value to be escaped
        /// </param>
        /// <returns>
        ///   escaped value
        /// </returns>
        protected internal string sqlQuoteValue(
                                   string _value
                                 )
        {
            if ( _value == null )
                return _value ;

            return _value.Replace( "'", "''" ) ;
        }

        /// <summary>
        ///   Prepare SQL command for appending shapes.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <returns>
        ///   SQL command
        /// </returns>
        protected internal String prepareAppendCommand(
                                   String _table
                                 )
       {
            int i;
            System.Text.StringBuilder fields = new System.Text.StringBuilder()  ;
            System.Text.StringBuilder values = new System.Text.StringBuilder()  ;
            try
            {
				DRAROVEL_FieldInfo         fi         ;
				
                fields.Append( getCmd( 54 ) );
                values.Append( getCmd( 55 ) );

                for ( i = 0; i < Fields.Count; i++ )
                {
                    fi = FieldInfo( i ) ;
                    if ( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
                        continue;

                    fields.Append( ',' );
                    fields.Append( fi.ExportName );
                    values.Append( ",:" );
                    values.Append( GisCanonicalSQLName( fi.ExportName ) );
                }

                return Format( getCmd( 56 ), _table,
                               fields.ToString(),
                               values.ToString()
                             );
            }
            finally
            {
                object o = values ;
                FreeObject( ref o ) ;
                o = fields ;
                FreeObject( ref o ) ;
            }

       }

        /// <summary>
        ///   Prepare SQL command for updating shapes.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <param name="_column">
        ///   column name
        /// </param>
        /// <param name="_shp">
        ///   shape to be saved
        /// </param>
        /// <param name="_skipGeom">
        ///   if true skip geometry save
        /// </param>
        /// <returns>
        ///   SQL command
        /// </returns>
        protected internal String prepareUpdateCommand(
                                   String _table,
                                   String _column,
                                   DRAROVEL_Shape _shp,
                                   bool       _skipGeom
                                 )
        {

            int    i   ;
            System.Text.StringBuilder fields = new System.Text.StringBuilder()  ;
            try
            {
                DRAROVEL_FieldInfo         fi        ;
                if ( !_skipGeom )
                   fields.Append( getCmd( 50 ) );

                for ( i = 0; i < Fields.Count; i++ )
                {
                    fi = FieldInfo( i ) ;
                    if ( ( DRAROVEL_FieldInfoFlags.Saved & fi.Flags ) == 0 )
                        continue;

                    if ( !_shp.IsFieldModifiedEx( i ) )
                        continue ;

                    if ( fields.Length > 0 )
                        fields.Append( ',' );

                    fields.Append( safeName( fi.ExportName ) );
                    fields.Append( "=:" );
                    fields.Append( GisCanonicalSQLName( fi.ExportName ) );
                }

                return Format( getCmd( 53 ), _table,
                               fields.ToString(),
                               _column,
                               _column,
                               ""
                             ) ;
           }
           finally
           {
               object o = fields ;
               FreeObject( ref o ) ;
           }
        }


        protected internal void macroAddField(
                                  String _uidname,
                                  String _name,
                                  DRAROVEL_FieldType _type,
                                  Int32 _width, Int32 _decimal
                                )
        {
            macroAddField(_uidname, _name, _type, _width, _decimal, true, 0);
        }


        protected internal void macroAddField(
                                  String _uidname,
                                  String _name,
                                  DRAROVEL_FieldType _type,
                                  Int32 _width, Int32 _decimal,
                                  bool _saved
                                )
        {
            macroAddField(_uidname, _name, _type, _width, _decimal, _saved, 0);
        }


        /// <summary>
        /// _binary may be 0 for regular fields, 1 for binary geometry fields and
        /// 2 for binary blob fields
        /// </summary>
        protected internal void macroAddField(
                                  String _uidname,
                                  String _name,
                                  DRAROVEL_FieldType _type,
                                  Int32 _width, Int32 _decimal,
                                  bool _saved,
                                  int _binary
                                )
        {
            AddFieldInternal(_name, _type, _width, _decimal, _saved, _binary);

            if ( ( CompareText( _name, _uidname ) == 0 )  &&
                 ( Fields.Count > 0 )
               )
            {
                    DRAROVEL_FieldInfo fld = FieldInfo(Fields.Count - 1);
                    fld.FileFormat = true;
                    fld.ReadOnly   = true;
                    fld.Hidden     = true;
                    fld.IsUID = true;
            }
        }


        protected internal virtual void sqlTableAppend(
                                   Int32    _id,
                                   String   _table
                                 )
        {
            if( !oGisDb.sqlTablePrepared( _id ) )
            {
                oGisDb.sqlTableAppend(
                    _id, prepareAppendCommand( _table )
                ) ;
            }
            else
            {
                oGisDb.sqlTableAppend(
                    _id, ""
                ) ;
            }
        }


        protected internal virtual void sqlTableOpenWrite(
                                   Int32    _id,
                                   String   _table,
                                   DRAROVEL_Shape _shp,
                                   String _uidCol,
                                   Int64 _uidVal,
                                   bool       _skipGeom
                                 )
        {
            if( !oGisDb.sqlTablePrepared( _id ) )
            {
                oGisDb.sqlTableOpenWrite(
                    _id, prepareUpdateCommand( _table, _uidCol, _shp, _skipGeom )
                ) ;
            }
            else
            {
                oGisDb.sqlTableOpenWrite(
                    _id,  ""
                ) ;
            }
            oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 ) ;
        }

        protected internal void sqlTableSetGeometry(
                                   Int32    _id,
                                   String   _name, 
	                                  DRAROVEL_Shape _shp
                                 )
        {
            byte[] bytes = gpkgGeometryFromShp(_shp);

            oGisDb.sqlTableSetGeometry( _id, _name, bytes, null);
        }

        protected internal object sqlQueryGetGEOUID( Int32 _cursor )
        {
            object res = oGisDb.sqlQueryGetGEOUID(
                                    sqlQueryNameGEOUID( _cursor ),
                                    _cursor
                                  ) ;
            return res ;
        }


        protected internal string sqlQueryNameGEOUID( Int32 _cursor )
        {
            if ( fixGEOUID < 0 ) {
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                                       getCmdGEOUID( 0 ),
                                       getCmdGEOUID( 1 ),
                                       _cursor
                                     ) ;
            }
            return getCmdGEOUID( fixGEOUID ) ;
        }

        /// <summary>
        /// Return minX from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_MinX(int _nargs, object[] _args)
        {
            Internal.RSQG_Bytes pArray = new Internal.RSQG_Bytes();

            if (pArray.parseHeader(_args[0] as Byte[]))
                return pArray.header.envelope.XMin;
            else
                return NullVar();
        }

        /// <summary>
        /// Return minY from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_MinY( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_Bytes pArray = new Internal.RSQG_Bytes();

            if (pArray.parseHeader(_args[0] as Byte[]))
                return pArray.header.envelope.YMin;
            else
                return NullVar();
        }

        /// <summary>
        /// Return maxX from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_MaxX( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_Bytes pArray = new Internal.RSQG_Bytes();

            if (pArray.parseHeader(_args[0] as Byte[]))
                return pArray.header.envelope.XMax;
            else
                return NullVar();
        }

        /// <summary>
        /// Return maxY from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_MaxY( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_Bytes pArray = new Internal.RSQG_Bytes();

            if (pArray.parseHeader(_args[0] as Byte[]))
                return pArray.header.envelope.YMax;
            else
                return NullVar();
        }

        /// <summary>
        /// Return IsEmpty from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_IsEmpty( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_RawGpkgParser parser = new Internal.RSQG_RawGpkgParser();
            parser.parse(_args[0] as Byte[]);
            return parser.isEmpty;
        }

        /// <summary>
        /// Return GEOPACKAGE shape type for the bytes input.
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_GeometryType( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_Bytes parser = new Internal.RSQG_Bytes();
            DRAROVEL_Shape shape = parser.gpkgShpFromGeometry(_args[0] as Byte[]);
            try
            {
                return shapeTypeToGpkgType(shape.ShapeType);
            }
            finally
            {            
                object o = shape;
                FreeObject(ref o);
            }
        }

        /// <summary>
        /// Return SRID from an byte array
        /// </summary>
        /// <param name="_nargs"></param>
        /// <param name="_args"></param>
        /// <returns></returns>
        protected internal object sql_gpkg_ST_SRID( Int32 _nargs, Object [] _args )
        {
            Internal.RSQG_RawGpkgParser parser = new Internal.RSQG_RawGpkgParser();
            parser.parse(_args[0] as Byte[]);
            return parser.srsId;
        }

        /// <summary>
        /// Check if two given geometry types are sub type or equals.
        /// </summary>
        /// <param name="_nargs">SQL parameters counter</param>
        /// <param name="_args">SQL parameters</param>
        /// <returns></returns>
        protected internal object sql_gpkg_IsAssignable( Int32 _nargs, Object [] _args )
        {
            string check = VarToString(_args[0]);
            string src   = VarToString(_args[1]);
            return isShapeTypeSubClassOf(gpkgTypeToShapeType(src), gpkgTypeToShapeType(check));
        }

        protected internal Byte[] gpkgGeometryFromShp(DRAROVEL_Shape _shp)
	  {
            Internal.RSQG_Bytes parser = new Internal.RSQG_Bytes();
            Byte[] bytes = parser.gpkgGeometryFromShape(_shp);

            return bytes;
	  }


        /// <inheritdoc/>
        protected internal override void macroConnect()
        {
            initializeConnect( true ) ;

            try
            {
                oGisDb.sqlConnect( oGisDb.sqlBaseFolder(this), FSQLParameters ) ;
                macroAttachFunctions() ;
            }
            catch (Exception ex)
            {
                if ( IsStringEmpty( Path ) )
                    throw new EGIS_Exception(
                        _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                        Format( "%s; %s", Table, ex.Message ),
                        0
                    ) ;
                else
                    throw new EGIS_Exception(
                        _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                        Format( "%s; %s", 
                                GetSafeSQLPath( Path ), 
                                ex.Message 
                              ),
                        0
                    ) ;

            }

        }


        /// <inheritdoc/>
        protected internal override void macroDisconnect()
        {
            Int32 i ;

            for ( i = 0 ; i <= 1 ; i++ )
                oGisDb.sqlQueryClose( i ) ;
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlDisconnect(  ) ;
        }


        /// <inheritdoc/>
        protected internal override void macroUpdateStart( )
        {
            lastUid = -1;
            oGisDb.sqlTransactGlobalUpdateStart( ) ;
        }


        /// <inheritdoc/>
        protected internal override void macroUpdateEnd( )
        {
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTransactGlobalUpdateCommit( ) ;
        }


        /// <inheritdoc/>
        protected internal override void macroBuildRtree()
        {
            if (IsReadOnly)
                return;

            oGisDb.sqlTransactRestructStart();
            try
            {
                macroSpatialIndexCreate();
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Create necessary GeoPackage master tables.
        /// </summary>
        protected internal virtual void macroMasterCreate( )
	  {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart( ) ;
            try
            {
                oGisDb.sqlExec( getCmd( 1 ) ) ;

                try
                {
	                oGisDb.sqlExec( getCmd( 2 ) ) ;
	                oGisDb.sqlExec( getCmd( 3 ) ) ;
	                oGisDb.sqlExec( getCmd( 4 ) ) ;
	                oGisDb.sqlExec( getCmd( 5 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 6 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 7 ) ) ;
                }
                catch ( System.Exception )
                {
                }
                try
                {
                    oGisDb.sqlExec( getCmd( 8 ) ) ;
                }
                catch ( System.Exception )
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit( ) ;
            }
        }

        /// <summary>
        /// Create necessary metadata tables.
        /// </summary>
        protected internal virtual void macroMasterMetadataCreate(
                                          )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart( ) ;
            try
            {
                try
                {
                    oGisDb.sqlExec( getCmd( 9 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 10 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 11 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 12 ) ) ;
                }
                catch ( System.Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( getCmd( 13 ) ) ;
                    oGisDb.sqlExec( getCmd( 14 ) ) ;
                    oGisDb.sqlExec( getCmd( 15 ) ) ;
                    oGisDb.sqlExec( getCmd( 16 ) ) ;
                    oGisDb.sqlExec( getCmd( 17 ) ) ;
                    oGisDb.sqlExec( getCmd( 18 ) ) ;
                    oGisDb.sqlExec( getCmd( 19 ) ) ;
                    oGisDb.sqlExec( getCmd( 20 ) ) ;
                    oGisDb.sqlExec( getCmd( 21 ) ) ;
                    oGisDb.sqlExec( getCmd( 22 ) ) ;
                }
                catch ( System.Exception )
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit( ) ;
            }
        }

        /// <summary>
        /// Create spatial index
        /// </summary>
        protected internal virtual void macroSpatialIndexCreate()
        {

            if (IsReadOnly)
                return;

            oGisDb.sqlTransactRestructStart();

            try
            {
                try
                {
                    oGisDb.sqlExec(Format(getCmd(23), new object[] { Table, getCmdGEOMETRY() }));
                    oGisDb.sqlExec(Format(getCmd(31), new object[] { sqlQuoteValue( Table ), sqlQuoteValue( getCmdGEOMETRY() ) }));
                    oGisDb.sqlExec(Format(getCmd(24), new object[] { Table, getCmdGEOMETRY(), 
                                                                     getCmdGEOUID( 0 ), 
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     Table }));

                    oGisDb.sqlExec(Format(getCmd(25), new object[] { Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     Table, getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(), 
                                                                     Table,
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOUID( 0 ), 
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     }));

                    oGisDb.sqlExec(Format(getCmd(26), new object[] { Table, getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(),
                                                                     Table, getCmdGEOUID(0), getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(), getCmdGEOMETRY(),
                                                                     Table,
                                                                     getCmdGEOMETRY(), getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     }));

                    oGisDb.sqlExec(Format(getCmd(27), new object[] { Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(), 
                                                                     Table, getCmdGEOUID(0), getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(),
                                                                     Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOUID(0) 
                                                                     }));

                    
                    oGisDb.sqlExec(Format(getCmd(28), new object[] { Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(), 
                                                                     Table, 
                                                                     getCmdGEOUID(0),
                                                                     getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOMETRY(),
                                                                     Table,
                                                                     getCmdGEOMETRY(), getCmdGEOUID(0),
                                                                     Table,
                                                                     getCmdGEOMETRY(), getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     getCmdGEOMETRY(),
                                                                     }));
                    
                    oGisDb.sqlExec(Format(getCmd(29), new object[] { Table, 
                                                                     getCmdGEOMETRY(),
                                                                     Table,   
                                                                     getCmdGEOUID(0),getCmdGEOUID(0),
                                                                     getCmdGEOMETRY(), getCmdGEOMETRY(),
                                                                     Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOUID(0),getCmdGEOUID(0)
                                                                     }));
                    
                    oGisDb.sqlExec(Format(getCmd(30), new object[] { Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     Table, 
                                                                     getCmdGEOMETRY(), 
                                                                     getCmdGEOUID( 0 ), 
                                                                     }));
                    
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <inheritdoc/>
        protected internal override void macroMasterUpdate(
                                          DRAROVEL_Extent _extent,
                                          DRAROVEL_ShapeType _type,
                                          String _name,
                                          DRAROVEL_DimensionType _dim
                                        )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlQueryClose     ( 0 ) ;
            oGisDb.sqlTableClose     ( 0 ) ;
            oGisDb.sqlExec           ( Format( getCmd( 43 ),
                                               sqlQuoteValue( identifier ),
                                               sqlQuoteValue( description ),
                                               DotFloatToStr( _extent.XMin ),
                                               DotFloatToStr( _extent.YMin ),
                                               DotFloatToStr( _extent.XMax ),
                                               DotFloatToStr( _extent.YMax ),
                                               sqlQuoteValue( Table )
                                             )
                                     ) ;
            Int32   z, m;
            string type = shapeTypeToGpkgType(_type);

            if ((_dim == DRAROVEL_DimensionType.XYZ) || (_dim == DRAROVEL_DimensionType.XYZM))
                z = 1;
            else
                z = 0;

            if ((_dim == DRAROVEL_DimensionType.XYM) || (_dim == DRAROVEL_DimensionType.XYZM))
                m = 1;
            else
                m = 0;

            oGisDb.sqlExec( Format( getCmd( 45 ), type, z, m, sqlQuoteValue( Table ) ));
        }

        protected internal virtual void macroTableCreate(
                                          DRAROVEL_Extent _extent,
                                          DRAROVEL_ShapeType _type,
                                          DRAROVEL_DimensionType _dim
                                        )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart( ) ;
            try
            {
                String type = shapeTypeToGpkgType(_type);

                Int32 z, m;
                if ((_dim == DRAROVEL_DimensionType.XYZ) || (_dim == DRAROVEL_DimensionType.XYZM))
                    z = 1;
                else
                    z = 0;

                if ((_dim == DRAROVEL_DimensionType.XYM) || (_dim == DRAROVEL_DimensionType.XYZM))
                    m = 1;
                else
                    m = 0;

                oGisDb.sqlExec( Format( getCmd( 33 ), TableGeometry, type) );
	            Int32 srid = 0;
	            if ( CS.EPSG != 0 )
	            {	
                    oGisDb.sqlQueryOpen(Format(getCmd(47), "EPSG", CS.EPSG), 0);
                    try
                    {
                        if ( !oGisDb.sqlQueryEof(0) ) {
                            srid = VarToInt32( oGisDb.sqlQueryGetField("srs_id", 0) );
                        }
                        else {
                            srid = CS.EPSG;
                            oGisDb.sqlExec( Format( getCmd( 49 ),
                                                 sqlQuoteValue( CS.FriendlyName ),
                                                 srid, "EPSG",
                                                 srid,
                                                 sqlQuoteValue( CS.FullWKT ) ) ) ;
                        }
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose(0) ;
                    }
                }
                oGisDb.sqlExec( Format( getCmd( 41 ),
                                        sqlQuoteValue( Table ), "features",
                                        sqlQuoteValue( Name ),
                                        sqlQuoteValue( Caption ),
                                        srid
                                      )
                              ) ;
                oGisDb.sqlExec( Format( getCmd( 44 ), sqlQuoteValue( Table ),
                                        sqlQuoteValue( getCmdGEOMETRY() ), type,
                                        srid, z, m)
                              ) ;
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit( ) ;
            }
        }

        /// <inheritdoc/>
        protected internal override void macroTableAlter( DRAROVEL_LayerVector _layer )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );

            Int32	        i, j ;
            DRAROVEL_FieldInfo  fn   ;
            String        name ;
            Int32           maxNameLength ;

            try
            {
                maxNameLength = StrToInt( getCmd( 69 ) ) ;
            }
            catch ( System.Exception )
            {
                maxNameLength = 16 ;
            }

            _layer.PrepareExportFieldNames( maxNameLength,
                                            _layer != this,
                                            false
                                         ) ;

            oGisDb.sqlTransactRestructStart( ) ;
            try
            {
                for ( i = 0 ; i < _layer.Fields.Count ; i++ )
                {
                    fn = _layer.FieldInfo( i ) ;
                    name = fn.ExportName;
                    Int32 l = Min( (name == null? 0 : name.Length ) + 2, maxNameLength );
                    if ( fn.Temporary )
                        continue ;

                    if ( fn.Deleted )
                    {
                        try
                        {
                           oGisDb.sqlExec( Format( getCmd( 58 ),
                                                   TableGeometry,
                                                   name
                                                 )
                                         ) ;
                        }
                        catch ( System.Exception )
                        {
                        }
                        continue ;
                    }

                    if ( !fn.Saved ||
                         ( _layer != this )
                       )
                    {
                        for ( j = 0; j <= 255; j++ ) {
                            try
                            {
                                switch ( fn.FieldType )
                                {
                                    case DRAROVEL_FieldType.String :
                                               oGisDb.sqlExec( Format( getCmd( 60 ),
                                                                       TableGeometry,
                                                                       safeName( name )
                                                                     )
                                                             ) ;

                                        break ;
                                    case DRAROVEL_FieldType.Date :
                                               oGisDb.sqlExec( Format( getCmd( 62 ),
                                                                       TableGeometry,
                                                                       safeName( name )
                                                                     )
                                                             ) ;

                                        break ;
                                    case DRAROVEL_FieldType.Boolean :
                                               oGisDb.sqlExec( Format( getCmd( 63 ),
                                                                       TableGeometry,
                                                                       safeName( name )
                                                                     )
                                                             ) ;
                                        break ;
                                    case DRAROVEL_FieldType.Number :
                                               if ( fn.NewDecimal == 0 ) {
                                                   if ( fn.Width <= 9 ) {
                                                       oGisDb.sqlExec( Format( getCmd( 64 ),
                                                                               TableGeometry,
                                                                               safeName( name )
                                                                             )
                                                                     ) ;
                                                   }
                                                   else {
                                                       oGisDb.sqlExec( Format( getCmd( 65 ),
                                                                               TableGeometry,
                                                                               safeName( name )
                                                                             )
                                                                     ) ;
                                                   }
                                               }
                                               else {
                                                    oGisDb.sqlExec( Format( getCmd( 66 ),
                                                                            TableGeometry,
                                                                            safeName( name )
                                                                          )
                                                                  ) ;
                                               }
                                        break ;
                                    case DRAROVEL_FieldType.Float :
                                               oGisDb.sqlExec( Format( getCmd( 66 ),
                                                                       TableGeometry,
                                                                       safeName( name )
                                                                     )
                                                             ) ;
                                        break ;
                                    default :
                                        throw new EGIS_Exception( _rsrc(GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                                }
                                break ;
                            }

                            catch (System.Exception)
                            {
                                name = Format("%s%.2x", Copy(name, 0, l - 2), j);
                                if (j == 0xFF)
                                    throw;
                            }
                        }

                        fn.Saved              = true    ;
                        fn.ExportName           = name  ;
                        fn.Name = fn.ExportName;
                        fn.Width = fn.NewWidth;
                        fn.Decimal = fn.NewDecimal;
                    }
                    else if ( fn.NewName != fn.Name )
                    {
                        fn.NewName = fn.Name;
                        fn.ExportName = fn.Name ;
                    }
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit( ) ;
            }
        }

        /// <inheritdoc/>
        protected internal override void macroTableDrop( )
        {
            if ( IsReadOnly )
                return ;

            oGisDb.sqlTransactRestructStart( ) ;
            try
            {
                try
                {
                    oGisDb.sqlExec( Format( getCmd( 34 ), TableGeometry )
                                  ) ;
                }
                catch ( System.Exception )
                {
                }
                try
                {
                    oGisDb.sqlExec( Format( getCmd( 34 ), TableIndex )
                                  ) ;
                }
                catch ( System.Exception )
                {
                }
                oGisDb.sqlExec( Format( getCmd( 39 ), sqlQuoteValue( Table ) )
                              ) ;
                oGisDb.sqlExec( Format( getCmd( 40 ), sqlQuoteValue( Table ) )
                              ) ;
                oGisDb.sqlExec( Format( getCmd( 38 ), sqlQuoteValue( Table ),
                                        sqlQuoteValue( getCmdGEOMETRY() ) )
                              );
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit( ) ;
            }
        }

        /// <inheritdoc/>
        protected internal virtual void macroTableSetField(
                                           Int32         _id,
                                           String      _name,
                                           Object      _val
                                         )
        {
            if ( IsReadOnly )
                return ;

            int           fld  ;

            try
            {

                fld = FindField( _name ) ;

                if ( ( fld >= 0 ) && !FieldInfo( fld ).FileFormat )
                {
                    oGisDb.sqlTableSetField( _id,
                                             GisCanonicalSQLName( FieldInfo( fld ).ExportName ),
                                             _val,
                                             FieldInfo( fld ).NewWidth
                                           ) ;
                }
                else
                {
                    oGisDb.sqlTableSetField( _id, _name, _val, 1 ) ;
                }
            }
            catch ( System.Exception )
            {
                throw ;
            }
        }

        /// <inheritdoc/>
        protected internal virtual void macroQueryStructure( )
        {
            Fields.Clear() ;

            Int32  pk ;
            String uidName = "" ;

            oGisDb.sqlQueryOpen( Format( getCmd( 51 ),
                                         sqlQuoteValue( Table )
                                       ),
                                 0
                               ) ;

            while ( !oGisDb.sqlQueryEof( 0 ) )
            {
                pk = VarToInt32( oGisDb.sqlQueryGetField( "pk", 0 ) ) ;
                if ( pk == 1 )
                {
                    uidName = VarToString( oGisDb.sqlQueryGetField( "name", 0 ) ) ;
                    break ;
                }

                oGisDb.sqlQueryMoveNext( 0 );
            }
            oGisDb.sqlQueryClose( 0 );

            if ( !IsStringEmpty( uidName ) )
            {
                updateDialectList( "UID", uidName ) ;
                prepareCommandList() ;
            }

            oGisDb.sqlQueryOpen( Format( getCmd( 52 ),
                                         safeName ( ViewFeatures ),
                                         Format( "%s=0", getCmd( 71 ) )
                                       ),
                                 0
                               ) ;
            oGisDb.sqlQueryStructure( ViewFeatures, getCmd( 71 ),
                                      macroAddField
                                    ) ;
            oGisDb.sqlQueryClose( 0 );

            // read field rules
            ReadFieldRules() ;
        }

        /// <inheritdoc/>
        protected internal virtual void macroShapeDelete( Int64 _uid )
        {
            if ( IsReadOnly )
                return ;

            try
            {
                oGisDb.sqlExec( Format( getCmd( 37 ), TableGeometry, _uid )
                              ) ;
            }
            catch ( System.Exception )
            {
            }
        }

        /// <inheritdoc/>
        protected internal override void macroShapeUpdate( DRAROVEL_Shape _shp,
                                                           Boolean    _import
                                                         )
        {
            if( IsReadOnly )
                return ;

            bool        skipFieldUpdate,
                        skipGeomUpdate   ;

            Int32       i               ;
            DRAROVEL_FieldInfo fldinfo         ;
            object      val             ;
            Int64       uidx            ;
            string      ws              ;
            Int32       tryCounter      ;

            Boolean     doUID           ;

            doUID =  false  ;

            oGisDb.sqlTransactUpdateStart( ) ;
            try
            {
                if (_import)
                {
                    skipGeomUpdate = false;

                    sqlTableAppend(0,
                        TableGeometry
                      );
                }
                else
                {
                    skipGeomUpdate = !_shp.GeometryChanged && !_shp.IsNewShape;
                    skipFieldUpdate = _shp.FieldChanged ? (
                                        !IsStringEmpty(ViewFeatures)
                                      )
                                      &&
                                      (ViewFeatures != Table)
                                      : true;
                    if ( skipGeomUpdate &&
                         skipFieldUpdate
                         )
                        return;

                    uidx = _shp.Uid ;
                    sqlTableOpenWrite(0,
                                      TableGeometry,
                                      _shp,
                                      getCmdGEOUID( 0 ),
                                      uidx,
                                      skipGeomUpdate
                                     );
                }

                tryCounter = 99 ;
                while ( tryCounter > 0 )
                {
                    try
                    {
                        if ( _import )
                        {
                            uidx = lastUid;
                            if ( uidx < 0 )
                            {
                                uidx = macroUidNew( ref doUID ) ;
                            }
                            else
                                uidx = uidx + 1;

                            if ( !doUID )
                                lastUid = uidx ;

                            macroTableSetField( 0, getCmd(  71 ), uidx ) ;
                        }

                        if ( ViewFeatures == Table )
                        {
                            for ( i=0; i<Fields.Count; i++ )
                            {
                                fldinfo = FieldInfo( i ) ;

                                if ( ( DRAROVEL_FieldInfoFlags.Saved & fldinfo.Flags ) == 0 )
                                    continue;

                                if ( !_import && ( !_shp.IsFieldModifiedEx( i ) ) )
                                    continue ;

                                val = _shp.GetFieldEx( fldinfo.NewName );

                                switch (fldinfo.FieldType)
                                {
                                    case DRAROVEL_FieldType.String  :
                                        if (VarIsNull(val))
                                            macroTableSetField(0, fldinfo.NewName, val);
                                        else
                                        {
                                            ws = VarToString(val);
                                            macroTableSetField(0, fldinfo.NewName, ws);
                                        }
                                        break;
                                    case DRAROVEL_FieldType.Date :
                                        macroTableSetField(0, fldinfo.NewName, val);
                                        break;
                                    case DRAROVEL_FieldType.Boolean :
                                        macroTableSetField(0, fldinfo.NewName, val);
                                        break;
                                    case DRAROVEL_FieldType.Number  :
                                        macroTableSetField(0, fldinfo.NewName, val);
                                        break;
                                    case DRAROVEL_FieldType.Float   :
                                        macroTableSetField(0, fldinfo.NewName, val);
                                        break;
                                    default     :
                                        throw new EGIS_Exception(_rsrc(GIS_RS_ERR_WRONGFIELD), "", 0) ;
                                }
                            }
                        }

                        if ( !skipGeomUpdate )
                        {
                            sqlTableSetGeometry( 0, getCmdGEOMETRY(), _shp ) ;
                        }

                        oGisDb.sqlTablePost( 0 );
						tryCounter = 0 ;
                    }
                    catch (System.Exception)
                    {
                        if ( !doUID )
                        {
							tryCounter-- ;
							if ( tryCounter <= 0 )
								throw ;
							Sleep( GetRandom( 100 )  ) ;
                            lastUid = GetLastUid() ;
                        }
                        else
                        {
                            throw new EGIS_Exception(_rsrc(GIS_RS_ERR_SQLQUERY), oGisDb.GetLastErrorMessage(), 0 ) ;
                        }
                    }
                }
            }
            finally
            {
                oGisDb.sqlTransactUpdateCommit( ) ;
            }
        }

        /// <inheritdoc/>
        protected internal virtual Int64 macroUidLast()
        {
            oGisDb.sqlQueryOpen( Format( getCmd( 35 ), TableGeometry ), 0 ) ;
            try
            {
                try
                {
                    object o = oGisDb.sqlQueryGetField( getCmd( 36 ), 0 );
                    if ( VarIsNull( o ) )
                        return 0 ;
                    else
                        return VarToInt64( o );
                }
                catch ( System.Exception )
                {
                    return 0 ;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }
        }

        /// <inheritdoc/>
        protected internal virtual Int64 macroUidReserve()
        {
            Int64 retvalue = -1;

            if ( IsReadOnly )
                return retvalue ;

            macroUpdateStart() ;
            try
            {
                oGisDb.sqlExec( Format( getCmd( 57 ), TableGeometry ) ) ;
                retvalue = oGisDb.sqlLastInsertId() ;
            }
            finally
            {
                macroUpdateEnd() ;
            }
            return retvalue;
        }

        /// <inheritdoc/>
        protected internal virtual Int64 macroUidNew( ref bool _guaranted )
        {
            _guaranted = false;

            Int64 retvalue = macroUidLast() + 1 ;
            return retvalue ;
        }

        /// <summary>
        ///   Fetch shape with a given uid.
        /// </summary>
        /// <param name="_uid">
        ///   uid queried for
        /// </param>
        /// <param name="_cursor">
        ///   cursor position
        /// </param>
        /// <returns>
        ///   True if record was requeried
        /// </returns>
        protected internal virtual bool macroFetchRecord( Int64 _uid, Int32 _cursor )
        {
            bool   requery = true ;
            if ( !oGisDb.sqlQueryEof( _cursor ) ) {
                if ( VarToInt64( sqlQueryGetGEOUID( _cursor ) ) == _uid ) {
                    requery = false;
                }
            }

            if ( requery ) {
                oGisDb.sqlQueryClose     ( _cursor ) ;
                oGisDb.sqlQueryOpen      ( Format( getCmd( 52 ),
                                                 TableGeometry,
                                                 Format( "%s=%d", getCmd( 71 ), _uid )
                                               ),
                                           _cursor ) ;
            }

            bool retvalue = requery;
            return retvalue;
        }

        /// <summary>
        /// Get maximum number of characters in field name.
        /// </summary>
        /// <returns>
        /// Maximum number of characters.
        /// </returns>
        protected internal override Int32 macroMaxNameLength()
        {
            try
            {
                return StrToInt( getCmd( 69 ) ) ;
            }
            catch ( Exception )
            {
                return 16;
            }
        }

        /// <summary>
        /// Register GeoPackage SQL functions operating on geometry blobs.
        /// </summary>
        protected internal void macroAttachFunctions()
        {
                try
                {
                    oGisDb.sqlCreateFunction("ST_MinX", 1, sql_gpkg_ST_MinX);
                    oGisDb.sqlCreateFunction("ST_MinY", 1, sql_gpkg_ST_MinY);
                    oGisDb.sqlCreateFunction("ST_MaxX", 1, sql_gpkg_ST_MaxX);
                    oGisDb.sqlCreateFunction("ST_MaxY", 1, sql_gpkg_ST_MaxY);
                    oGisDb.sqlCreateFunction("ST_IsEmpty", 1, sql_gpkg_ST_IsEmpty);
                    oGisDb.sqlCreateFunction("ST_GeometryType", 1, sql_gpkg_ST_GeometryType);
                    oGisDb.sqlCreateFunction("ST_SRID", 1, sql_gpkg_ST_SRID);
                    oGisDb.sqlCreateFunction("GPKG_IsAssignable", 2, sql_gpkg_IsAssignable);

                }
                catch (System.Exception )
                {
                }
        }


        /// <summary>
        /// Read layer metadata.
        /// </summary>
        protected internal void macroReadLayerMetadata()
        {
            oGisDb.sqlQueryOpen(Format(getCmd(42), sqlQuoteValue( Table )), 0) ;

            DRAROVEL_Extent ext;
            Int32 srid;
            try
            {
                if ( oGisDb.sqlQueryEof(0) )
                    throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERNOEXIST), Table, 0) ;

                ext.XMin = VarToDouble( oGisDb.sqlQueryGetField("min_x", 0) ) ;
                ext.YMin = VarToDouble( oGisDb.sqlQueryGetField("min_y", 0) ) ;
                ext.XMax = VarToDouble( oGisDb.sqlQueryGetField("max_x", 0) ) ;
                ext.YMax = VarToDouble( oGisDb.sqlQueryGetField("max_y", 0) ) ;
                 srid = VarToInt32(oGisDb.sqlQueryGetField("srs_id", 0));
                 identifier = VarToString(oGisDb.sqlQueryGetField("identifier", 0));
                 description = VarToString(oGisDb.sqlQueryGetField("description", 0));
            }
            finally
            {
                 oGisDb.sqlQueryClose(0) ;
            }

            oGisDb.sqlQueryOpen(Format(getCmd(46), sqlQuoteValue( Table )), 0);

            string geocol, geotype;
            Int32 z, m;
            try
            {
                 if ( oGisDb.sqlQueryEof(0) )
                    throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERNOEXIST), Table, 0) ;

                 geocol =  VarToString(oGisDb.sqlQueryGetField("column_name", 0));
                 geotype =  VarToString(oGisDb.sqlQueryGetField("geometry_type_name", 0));
                 z = VarToInt32(oGisDb.sqlQueryGetField("z", 0));
                 m = VarToInt32(oGisDb.sqlQueryGetField("m", 0));
            }
            finally
            {
                oGisDb.sqlQueryClose(0) ;
	        }

            if ( !GisIsNoWorld(ext) && !GisIsSameExtent( ext, GisExtent(0,0,0,0) ) )
                Extent = ext ;
            else
                Extent = GisNoWorld() ;

            SetCSByEPSG( srid ) ;
	        if( CS is DRAROVEL_CSUnknownCoordinateSystem )
	        {
		        oGisDb.sqlQueryOpen( Format(getCmd(47), "EPSG", srid), 0);
                try
                {
                    if ( !oGisDb.sqlQueryEof(0) )
                    {
                        SetCSByWKT( VarToString(oGisDb.sqlQueryGetField("definition", 0)) ) ;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0) ;
                }
	         }

            if ((z == 0) && (m == 0))
                DefaultDimension = DRAROVEL_DimensionType.XY;
            else if ((z >= 1) && (m == 0))
                DefaultDimension = DRAROVEL_DimensionType.XYZ;
            else if ((z == 0) && (m >= 1))
                DefaultDimension = DRAROVEL_DimensionType.XYM;
            else if ((z >= 1) && (m >= 1))
                DefaultDimension = DRAROVEL_DimensionType.XYZM;
            
	        DefaultShapeType = gpkgTypeToShapeType(geotype);

            updateDialectList("GEOM", geocol);
            prepareCommandList();

            bool metadata = false;
          
	        oGisDb.sqlQueryOpen( Format( getCmd(74), "gpkg_extensions"), 0);
            try
            {
                if (!oGisDb.sqlQueryEof(0))
                    metadata = true;
            }
            finally
            {
                oGisDb.sqlQueryClose(0);
            }

            hasRtree = false;
            if (metadata)
            {
                oGisDb.sqlQueryOpen(Format(getCmd(32), sqlQuoteValue( Table ), sqlQuoteValue( getCmdGEOMETRY() )), 0);
                try
                {
                    if (!oGisDb.sqlQueryEof(0))
                        hasRtree = true;
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
            }


            oGisDb.sqlQueryOpen(Format(getCmd(74), sqlQuoteValue( Format("rtree_%s_%s", Table, getCmdGEOMETRY()) )), 0);
            try
            {
                if (!oGisDb.sqlQueryEof(0))
                    hasRtree = true;
            }
            finally
            {
                oGisDb.sqlQueryClose(0);
            }

        }

        /// <summary>
        /// Updates dialect for specified tag name.
        /// </summary>
        /// <param name="_name">Tag name</param>
        /// <param name="_value">Value</param>
        protected internal void updateDialectList(
                                 string _name,
                                 string _value
                               )
        {
            int pos = FSQLDialectList.IndexOfName(_name);
            if (pos != -1)
            {
                if (_name != _value)
                    FSQLDialectList[pos] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete(pos);
            }
            else
            {
                if (_name != _value)
                    FSQLDialectList.Add(_name + "=" + _value);
            }
        }

        /// <inheritdoc/>
        protected internal override object getFieldInternal( Int64  _uid,
                                                             String _name,
                                                             Int32  _cursor )
        {
            lockThread() ;
            object res ;
            try
            {
                if ( _uid < 0 )
                {
                    res = Unassigned();
                    return res ;
                }

                macroFetchRecord( _uid, _cursor ) ;
                if ( !oGisDb.sqlQueryEof(_cursor) )
                {
                    try
                    {
                        if ( _name == getCmdGEOUID( 0 ) )
                            res = oGisDb.sqlQueryGetField( sqlQueryNameGEOUID( _cursor ),
                                                           _cursor
                                                         ) ;
                        else
                            res = oGisDb.sqlQueryGetField( _name,
                                                           _cursor
                                                         ) ;
                    }
                    catch ( System.Exception )
                    {
                        res = Unassigned();
                    }
                }
                else
                {
                    res = Unassigned();
                }
            }
            finally
            {
                unlockThread() ;
            }
            return res ;
        }

        /// <inheritdoc/>
        protected internal override int bindFieldInternal( String _name, Int32 _cursor )
        {
            lockThread() ;
            try
            {
                return oGisDb.sqlBindField( _name, _cursor ) ;
            }
            finally
            {
                unlockThread() ;
            }
        }

        /// <inheritdoc/>
        protected internal override object getBindedFieldInternal( object _shape,
                                                                   Int32  _field,
                                                                   Int32  _cursor
                                                                 )
        {
            lockThread() ;
            object      res   ;
            DRAROVEL_Shape shp ;
            Boolean     skipgeom ;

            try
            {
                res = Unassigned();

                shp = _shape as DRAROVEL_Shape ;

                if ( shp == null )
                {
                    return res ;
                }

                if ( shp.Uid == -1 )
                {
                    return res ;
                }

                if ( shp.IsEditable )
                {
                    if ( macroFetchRecord( shp.Uid, _cursor ) )
                        oGisDb.sqlGetBindedField( -1, true, _cursor ) ;
                }

                skipgeom = true;
                if ( cursorSql[ _cursor ].currShape != null )
                    skipgeom = cursorSql[ _cursor ].currShape.Uid != shp.Uid ;

                if ( skipgeom )
                {
                    cursorSql[ _cursor ].currShape = GetShape( shp.Uid, _cursor ) ;
                }
                res = oGisDb.sqlGetBindedField( _field, skipgeom, _cursor ) ;
            }
            finally
            {
                unlockThread() ;
            }
            return res ;
        }



         /// <summary>
         ///   Table and field initializations.
         /// </summary>
        protected internal override void setUp         (
                                                       )
        {
            FUseRTree = false ;
            base.setUp() ;

            macroConnect();
            macroReadLayerMetadata() ;
            macroQueryStructure() ;

            fixGEOUID    = -1;
            FFileInfo = "LorlaRel SQL GeoPackage Coverage (TTKLS)" ;
        }


        /// <inheritdoc/>
        protected internal override Int32 cursorOpen( )
        {
            Int32 res ;
            lockThread() ;
            try
            {
                res = base.cursorOpen() ;

                if ( res >= ( cursorSql == null ? 0 : ((System.Array)(cursorSql)).Length ) )
                {
                    Array.Resize( ref cursorSql, res + 1);
                }

                cursorSql[ res ].curInUse            = true  ;
                cursorSql[ res ].currPoint           = new DRAROVEL_ShapePoint(null, null, false, -1, null)  ;
                cursorSql[ res ].currMultipoint      = new DRAROVEL_ShapeMultiPoint(null, null, false, -1, null)  ;
                cursorSql[ res ].currArc             = new DRAROVEL_ShapeArc(null, null, false, -1, null)  ;
                cursorSql[ res ].currPolygon         = new DRAROVEL_ShapePolygon(null, null, false, -1, null)  ;
                cursorSql[ res ].currComplex         = new DRAROVEL_ShapeComplex(null, null, false, -1, null)  ;
                cursorSql[ res ].disableJoinPrimary  = false ;
                if ( res > 1 )
                    oGisDb.cursorOpen( res ) ;
            }
            finally
            {
                unlockThread() ;
            }
            return res ;
        }

        /// <inheritdoc/>
        protected internal override void cursorClose( Int32 _cursor )
        {
            lockThread() ;
            try
            {
                cursorSql[ _cursor ].curInUse = false ;

                object o  ;

                o = cursorSql[ _cursor ].currPoint     ;
                FreeObject( ref o ) ;
                cursorSql[ _cursor ].currPoint = (DRAROVEL_ShapePoint)o           ;

                o = cursorSql[ _cursor ].currMultipoint;
                FreeObject( ref o ) ;
                cursorSql[ _cursor ].currMultipoint = (DRAROVEL_ShapeMultiPoint)o ;

                o = cursorSql[ _cursor ].currArc       ;
                FreeObject( ref o ) ;
                cursorSql[ _cursor ].currArc = (DRAROVEL_ShapeArc)o               ;

                o = cursorSql[ _cursor ].currPolygon   ;
                FreeObject( ref o ) ;
                cursorSql[ _cursor ].currPolygon = (DRAROVEL_ShapePolygon)o       ;

                o = cursorSql[ _cursor ].currComplex   ;
                FreeObject( ref o ) ;
                cursorSql[ _cursor ].currComplex = (DRAROVEL_ShapeComplex)o       ;

                int i;
                for ( i = ( ( cursorSql == null ? 0 : ((System.Array)(cursorSql)).Length ) - 1 ) ; i >= 0; i-- )
                {
                    if ( !cursorSql[ i ].curInUse )
                        Array.Resize( ref cursorSql, i);
                    else
                        break ;
                }

                if ( _cursor > 0 )
                    if ( oGisDb != null )
                        oGisDb.cursorClose( _cursor ) ;

                base.cursorClose( _cursor ) ;
            }
            finally
            {
                unlockThread() ;
            }
        }

        /// <inheritdoc/>
        protected internal override void cursorFirst( Int32 _cursor,
                                                      Boolean    _viewerCS,
                                                      DRAROVEL_Extent _extent,
                                                      String      _query,
                                                      DRAROVEL_Shape _shape,
                                                      String _de9im,
                                                      Boolean    _skipDeleted
                                                    )
        {
            lockThread() ;
            try
            {
                iCodePage      = CodePage     ;
                iJoinCodePage  = JoinCodePage ;
                oGisDb.iCodePage = iCodePage ;
                cursorSql[ _cursor ].currShape = null   ;

                if ( GisIsNoWorld( _extent ) )
                {
                    cursorSql[ _cursor ].isEof = true ;
                    return ;
                }

                try
                {
                    base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape,
                                              _de9im, _skipDeleted ) ;

                    prepareCandidates( _cursor ) ;

                    String s = ExpandSQLMacros( cursorState[ _cursor ].curQuery,
                                                FSQLDialectList
                                              ) ;
                    s = ReplaceSQLToken( s, "GIS_UID", getCmdGEOUID( 1 ) ) ;

                    cursorSql[ _cursor ].fullSearch = TestSQLTokens( s,
                                                                     "GIS_UID\r\n"               +
                                                                     "GIS_SELECTED\r\n"          +
                                                                     "GIS_HIDDEN\r\n"            +
                                                                     "GIS_AREA\r\n"              +
                                                                     "GIS_LENGTH\r\n"            +
                                                                     "GIS_COORD_Z\r\n"           +
                                                                     "GIS_COORD_M\r\n"           +
                                                                     "GIS_NOW\r\n"               +
                                                                     "GIS_MIN_X\r\n"             +
                                                                     "GIS_MIN_Y\r\n"             +
                                                                     "GIS_MIN_Z\r\n"             +
                                                                     "GIS_MIN_M\r\n"             +
                                                                     "GIS_MAX_X\r\n"             +
                                                                     "GIS_MAX_Y\r\n"             +
                                                                     "GIS_MAX_Z\r\n"             +
                                                                     "GIS_MAX_M\r\n"             +
                                                                     "GIS_CENTER_X\r\n"          +
                                                                     "GIS_CENTER_Y\r\n"          +
                                                                     "GIS_CENTER_Z\r\n"          +
                                                                     "GIS_CENTER_M\r\n"          +
                                                                     "GIS_CENTROID_X\r\n"        +
                                                                     "GIS_CENTROID_Y\r\n"        +
                                                                     "GIS_NUM_PARTS\r\n"         +
                                                                     "GIS_NUM_POINTS\r\n"        +
                                                                     "GIS_AGGREGATED_COUNT\r\n"  +
                                                                     "GIS_AGGREGATED_VALUE\r\n"  +
                                                                     "GIS_SHAPE_TYPE\r\n"        +
                                                                     "GIS_VIEWER_SCALE\r\n"      +
                                                                     "GIS_VIEWER_LEVEL"
                                                                    ) ;
                     if ( Pos( "db.", s) >= 0 )
                         cursorSql[ _cursor ].fullSearch = true ;

                     if ( JoinPrimary == null )
                         JoinPrimary = "" ;

                     String sql;
                     if ( ( ( Viewer != null ) && Viewer.Ref.InPaint ) &&
                          IsStringEmpty( JoinPrimary ) &&
                          !cursorSql[ _cursor ].disableJoinPrimary
                        )
                     {
                        sql = "";
                     }
                     else
                     {
                        if ( cursorSql[ _cursor ].disableJoinPrimary ||
                             IsStringEmpty( JoinPrimary ) ||
                             ( CompareText( JoinPrimary, "GIS_UID" ) == 0 ) ||
                             ( CompareText( JoinPrimary, getCmdGEOUID( 0 ) ) == 0 ) ||
                             ( CompareText( JoinPrimary, getCmdGEOUID( 1 ) ) == 0 )
                           )
                         {
                            sql = " ORDER BY " + getCmdGEOUID( 1 );
                         }
                        else
                        {
                            sql = " ORDER BY " + JoinPrimary;
                        }
                     }

                     if ( !( !GisIsWholeWorld( cursorState[ _cursor ].curRawExtent ) &&
                             !GisIsNoWorld( cursorState[ _cursor ].curRawExtent ) &&
                             ( GisExtentArea( cursorState[ _cursor ].curExtent ) < GisExtentArea(Extent)/4 )
                           )
                        )
                     {
                         if ( IsStringEmpty( s ) ||
                              cursorSql[ _cursor ].fullSearch
                            )
                         {
                            oGisDb.sqlQueryOpen( Format( getCmd( 75 ) + sql,
                                                         TableGeometry
                                                       ),
                                                 _cursor
                                               ) ;
                         }
                         else
                         {
                            oGisDb.sqlQueryOpen( Format( getCmd( 76 ) + sql,
                                                         TableGeometry, s
                                                       ),
                                                 _cursor
                                               ) ;
                         }
                     }
                     else
                     {
                          DRAROVEL_Extent ext =
                              GisCommonExtent(cursorState[ _cursor ].curExtent,
                                              GisExtent(-1E+37, -1E+37, 1E+37, 1E+37));
                          if (hasRtree)
                          {
                              if (IsStringEmpty(s) ||
                                   cursorSql[ _cursor ].fullSearch
                                 )
                              {
                                  oGisDb.sqlQueryOpen( Format( getCmd( 77 ) + sql,
                                                               TableGeometry, TableIndex,
                                                               DotFloatToStr( ext.XMin ),
                                                               DotFloatToStr( ext.XMax ),
                                                               DotFloatToStr( ext.YMin ),
                                                               DotFloatToStr( ext.YMax )
                                                              ),
                                                       _cursor
                                                     ) ;
                              }
                              else
                              {
                                  oGisDb.sqlQueryOpen( Format( getCmd( 78 ) + sql,
                                                               TableGeometry, s,
                                                               TableIndex,
                                                               DotFloatToStr( ext.XMin ),
                                                               DotFloatToStr( ext.XMax ),
                                                               DotFloatToStr( ext.YMin ),
                                                               DotFloatToStr( ext.YMax )
                                                              ),
                                                       _cursor
                                                     ) ;
                              }

                          }else 
                          {

                              if (IsStringEmpty(s) ||
                                   cursorSql[_cursor].fullSearch
                                 )
                              {
                                  oGisDb.sqlQueryOpen( Format( getCmd( 79 ) + sql,
                                                               TableGeometry,
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.XMin ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.XMax ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.YMin ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.YMax )
                                                              ),
                                                       _cursor
                                                     ) ;
                              }
                              else
                              {
                                  oGisDb.sqlQueryOpen( Format( getCmd( 80 ) + sql,
                                                               TableGeometry, s,
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.XMin ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.XMax ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.YMin ),
                                                               getCmdGEOMETRY(),
                                                               DotFloatToStr( ext.YMax )
                                                              ),
                                                       _cursor
                                                     ) ;
                              }
                          }
                     }
                     cursorSql[ _cursor ].isEof = false     ;
                     cursorSql[ _cursor ].isFirst = true    ;

                     cursorNext( _cursor ) ;
                }
                catch( System.Exception ) 
                {
                    cursorSql[ _cursor ].isEof = true ;
                }
            }
            finally
            {
                unlockThread() ;
            }
        }


        /// <inheritdoc/>
        protected internal override void cursorNext ( Int32 _cursor )
        {
            lockThread() ;
            try
            {
                while ( !cursorEof( _cursor ) )
                {
                    if ( this.HourglassShake() )
                    {
                        cursorSql[ _cursor ].currShape = null ;
                        break;
                    }

                    cursorSql[ _cursor ].currShape = null   ;
                    if ( !oGisDb.sqlQueryEof( _cursor ) &&
                         !cursorSql[ _cursor ].isFirst
                       )
                        oGisDb.sqlQueryMoveNext( _cursor ) ;
                    cursorSql[ _cursor ].isFirst = false ;

                    if ( !oGisDb.sqlQueryEof( _cursor ) )
                    {
                        readShape( _cursor ) ;
                    }

                    if ( cursorSql[ _cursor ].currShape == null )
                    {
                        cursorSql[ _cursor ].currShape = nextCandidate( _cursor ) ;
                        if ( cursorSql[ _cursor ].currShape == null ) {
                            if ( oGisDb.sqlQueryEof( _cursor ) ) {
                                cursorSql[ _cursor ].isEof = true ;
                                break ;
                            }
                            else
                                continue ;
                        }
                    }

                    removeCandidate( _cursor, cursorSql[ _cursor ].currShape ) ;

                    if ( cursorState[ _cursor ].curSkipDeleted &&
                         cursorSql[ _cursor ].currShape.IsDeleted
                       )
                    {
                        continue ;
                    }

                    if ( ( cursorSql[ _cursor ].currShape.IsEditable ||
                           cursorSql[ _cursor ].fullSearch          ||
                           ( cursorState[ _cursor ].curRelShape != null ) ||
                           ( (Viewer != null) && Viewer.Ref.InPaint &&
                             ( cursorSql[ _cursor ].currShape.SmartSize != 0 ) )
                         ) &&
                         !isInScope( cursorSql[ _cursor ].currShape, _cursor )
                       )
                    {
                        continue ;
                    }

                    break ;
                }
        }
        catch ( System.Exception ) {
            cursorSql[ _cursor ].isEof = true ;
        }
            finally
            {
                unlockThread() ;
            }
        }
        /// <inheritdoc/>
        protected internal override Boolean cursorEof( Int32 _cursor )
        {
            bool retvalue = cursorSql[ _cursor ].isEof;
            return retvalue;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_Shape cursorShape( Int32 _cursor )
        {
            DRAROVEL_Shape retvalue;
            if ( cursorSql[ _cursor ].currShape != null )
                 retvalue = cursorSql[_cursor].currShape;
            else
                 retvalue = base.cursorShape( _cursor );

            return retvalue;
        }


        /// <inheritdoc/>
        protected internal override void doDestroy      (
                                                       )
        {
            base.doDestroy() ;
        }
        /// <summary>
        ///   Create and open a SQL GeoPackage Coverage layer.
        /// </summary>
        public DRAROVEL_LayerSqlGpkgAbstract(
                                   ) : base()
        {
            FSubType    |= (int)DRAROVEL_LayerSubType.StructureRename;
            lastNewUid            = -1;
            canSkipField = false  ;
        }

        /// <inheritdoc/>
        public override void Build( string            _path,
                                    DRAROVEL_Extent       _extent,
                                    DRAROVEL_ShapeType    _type,
                                    DRAROVEL_DimensionType _dim )
        {
            base.Build( _path, _extent, _type, _dim ) ;

            if ( IsReadOnly )
                return ;

            if ( !IsStringEmpty( _path ) )
            {
                DRAROVEL_LayerSqlGpkgAbstract wLayer
                    = Activator.CreateInstance( this.GetType() ) as DRAROVEL_LayerSqlGpkgAbstract;
                    
                try
                {
                    wLayer.FSQLParameters.Assign( this.FSQLParameters );
                    wLayer.Path      = _path       ;
                    wLayer.CS        = this.CS     ;
                    wLayer.Name      = this.Name   ;
                    wLayer.Caption   = this.Caption;
                    wLayer.FOnPassword = this.FOnPassword;
                    wLayer.oGisDb.SQLExecuteEvent = this.oGisDb.SQLExecuteEvent;
                    wLayer.macroConnect() ;
                    try
                    {
                        try
                        {
                            wLayer.macroMasterCreate( );
                        }
                        catch ( System.Exception )
                        {
                        }
                        try
                        {
                            wLayer.macroMasterMetadataCreate( );
                        }
                        catch ( System.Exception )
                        {
                        }
                        try
                        {
                            wLayer.macroTableDrop();
                        }
                        catch ( System.Exception )
                        {
                        }
                        wLayer.macroTableCreate( _extent, _type, _dim );
                    }
                    finally
                    {
                        wLayer.macroDisconnect() ;
                    }
                }
                finally
                {
                    object o = wLayer ;
                    FreeObject( ref o ) ;
                }
            }
            else
            {
                macroConnect() ;
                try
                {
                    try
                    {
                        macroMasterCreate( );
                    }
                    catch ( System.Exception )
                    {
                    }
                    try
                    {
                        macroMasterMetadataCreate();
                    }
                    catch ( System.Exception )
                    {
                    }
                    macroTableCreate( _extent, _type, _dim );
                }
                finally
                {
                    macroDisconnect() ;
                }
            }
        }

        /// <inheritdoc/>
        public override void ImportLayerEx( DRAROVEL_LayerVector _layer,
                                            DRAROVEL_Extent      _extent,
                                            DRAROVEL_ShapeType   _type,
                                            String           _scope,
                                            DRAROVEL_Shape       _shape,
                                            String           _de9im,
                                            Boolean          _truncated
                                          )
        {
            if ( IsReadOnly )
                return ;

            if ( _layer == null )
                return ;

            int         maxNameLength;
            DRAROVEL_Shape shp, shpOut ;
            DRAROVEL_ShapeType        tst  ;
            DRAROVEL_DimensionType    tdm  ;
            Boolean     first   ;
            uint        cnt = 0 ;
            long        last    ;

                Extent  = _layer.Extent ;
                tst = _type ;
                first = true ;

                identifier = Name;
                description = Caption;

                RaiseBusyPrepare( _layer,
                                  Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                          Name
                                        )
                                ) ;

                String orgfviewattr = FViewFeatures ;

                try
                {
                    try
                    {
                        // here we have to remove the existing table
                        macroConnect();
                        macroTableDrop();
                        macroDisconnect();
                    }
                    catch ( System.Exception )
                    {
                    }

		            last = _layer.GetLastUid() ;

                     ViewFeatures =  "" ;
                     Build( Path, GisExtent( 0, 0, 0, 0 ) , _type, _layer.DefaultDimension );

                     tdm                      = _layer.DefaultDimension;
                     SupportedDimensions      = _layer.SupportedDimensions;

                     macroConnect() ;
                     ViewFeatures =  "" ;

                     // remove all existing fields
                     Fields.Clear() ;

                     ImportStructure(_layer);

	                 try
	                 {
		                 maxNameLength = StrToInt( getCmd( 69 ) ) ;
	                 }
                     catch ( System.Exception )
                     {
		                 maxNameLength = 16;
	                 }
                     PrepareExportFieldNames( maxNameLength,
                                              false,
                                              false
                                            ) ;

                     macroTableAlter( this ) ;
                     ExportStructureToFLD() ;
                     macroUpdateStart() ;

		    macroBeginBatchMode();
		    try
		    {
               foreach ( DRAROVEL_Shape shpIn in _layer.Loop( _extent,
                                                          _scope,
                                                          _shape,
                                                          _de9im
                                                        )
                       )
               {
                    shp = shpIn;
                    shpOut = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;

                    if ( shpOut != null )
                    {
                         try
                         {
                             if ( !shpOut.IsDeleted                   &&
                                  ( shpOut.ShapeType == tst ||
                                    tst == DRAROVEL_ShapeType.Unknown
                                  )
                                )
                             {
                                if ( first )
                                {
                                    Extent        = shpOut.Extent ;
                                    first         = false;
                                    tdm        = shpOut.Dimension;
                                }
                                else
                                {
                                    Extent        = GisMaxExtent( Extent, shpOut.Extent ) ;
                                }

                                macroShapeUpdate( shpOut, true ) ;
                             }
                         }
                         finally
                         {
                             if ( shp != shpOut )
                             {
                                 object o = shpOut ;
                                 FreeObject( ref o ) ;
                             }
                         }
                    }

                    if ( cnt % 100 == 1 )
                    {
                        if ( RaiseBusyShake( _layer, shp.Uid, last ) )
                             break ;
                    }
                    cnt++ ;
               }
            }
            finally
            {
                macroMasterUpdate( Extent, tst, Table, tdm ) ;
                macroUpdateEnd() ;
                macroEndBatchMode();  
                macroSpatialIndexCreate() ;
                FIsModified = false ;
            }

            }
            finally
            {
                 try
                 {
                     macroDisconnect();

                     Items.Clear() ;
                     Fields.Clear() ;
                     FIsModified = false ;
                     FIsOpened  = false ;
                     ViewFeatures = orgfviewattr;
                     Open() ;
                 }
                 catch ( System.Exception )
                 {
                 }

                 RaiseBusyRelease( _layer ) ;
            }
        }

        /// <inheritdoc/>
        public override void MergeLayerEx( DRAROVEL_LayerVector _layer,
                                           DRAROVEL_Extent      _extent,
                                           DRAROVEL_ShapeType   _type,
                                           String           _scope,
                                           DRAROVEL_Shape       _shape,
                                           String           _de9im,
                                           Boolean          _truncated,
                                           Boolean          _restrict
                                         )
        {
            if ( IsReadOnly )
                return ;

            if ( _layer == null )
                return ;

            int             maxNameLength     ;
            DRAROVEL_Shape      shp, shpOut       ;
            DRAROVEL_ShapeType  tst               ;
            Boolean         first             ;
            uint            cnt = 0           ;
            long            last              ;

            String          orgfviewattr      ;

            orgfviewattr =  FViewFeatures ;
            macroConnect() ;
            last = _layer.GetLastUid() ;

            Extent = Extent ;

            if ( GisIsWholeWorld( Extent ) )
                first = true ;
            else
                first = false ;

            cnt = 0 ;
            tst = _type ;

            RaiseBusyPrepare( _layer,
                              Format( _rsrc( GIS_RS_BUSY_SAVE ), Name )
                            ) ;
            try
            {
                try
                {
                    maxNameLength = StrToInt( getCmd( 69 ) ) ;
                }
                catch (System.Exception)
                {
                    maxNameLength = 16 ;
                }


                ViewFeatures = "" ;

                PrepareExportFieldNames( maxNameLength,
                                         false,
                                         false
                                       ) ;

                _layer.PrepareExportFieldNames( maxNameLength,
                                                _layer != this,
                                                false
                                              ) ;

                MergeStructure( _layer, _restrict, true ) ;

                PrepareExportFieldNames( maxNameLength,
                                         false,
                                         false
                                       ) ;
                macroTableAlter( this ) ;

                macroUpdateStart( ) ;
                try
                {
                foreach ( DRAROVEL_Shape shpIn in _layer.Loop( _extent,
                                                           _scope,
                                                           _shape,
                                                           _de9im
                                                         )
                        )
                {
                        shp = shpIn;
                        shpOut = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;

                        if ( shpOut != null )
                        {
                            try
                            {
                                if ( !shpOut.IsDeleted &&
                                     ( shpOut.ShapeType == tst ||
                                        tst == DRAROVEL_ShapeType.Unknown
                                     )
                                   )
                                {
                                    if ( first )
                                    {
                                        Extent        = shpOut.Extent ;
                                        first         = false;
                                    }
                                    else
                                    {
                                        Extent        = GisMaxExtent( Extent, shpOut.Extent ) ;
                                    }

                                    macroShapeUpdate( shpOut, true ) ;
                                }
                            }
                            finally
                            {
                                if ( shp != shpOut )
                                {
                                    object o = shpOut ;
                                    FreeObject( ref o ) ;
                                }
                            }
                        }

                        cnt++;
                        if ( cnt % 100 == 1 )
                        {
                            if ( RaiseBusyShake( _layer, shp.Uid, last ) )
                                break ;
                        }

                    cnt++ ;
                }
                }
                finally
                {
                    macroMasterUpdate( Extent, tst, Table, DefaultDimension ) ;
                    macroUpdateEnd() ;
                    FIsModified = false ;
                }

            }
            finally
            {
                ViewFeatures =  orgfviewattr ;
                RaiseBusyRelease( _layer ) ;
            }
        }

        /// <summary>
        ///   Re-read the layer structure.
        /// </summary>
        public void ReStructure()
        {
            macroQueryStructure();
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            String tablename, geotype;
            LorlaRel.RTL.TList<DRAROVEL_LayerInfo> res = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>();
		    try
		    {
                macroConnect();
                try
                {
                    oGisDb.sqlQueryOpen(getCmd(81),
                                             0);

                    while ( !oGisDb.sqlQueryEof(0) )
                    {
                        tablename = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                        geotype = VarToString(oGisDb.sqlQueryGetFieldById(1, 0));
                        res.Add(new DRAROVEL_LayerInfo(tablename,
                                                   DRAROVEL_RegisteredLayerType.Vector,
                                                   gpkgTypeToShapeType(geotype)
                                               )
                              );
                        oGisDb.sqlQueryMoveNext( 0 ) ;
                    }
                }
                catch ( System.Exception )
                {
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 );
                    macroDisconnect() ;
                }
		    }
            catch (EGIS_Exception ex)
            {
                DRAROVEL_Logger.AsError(GetClassName(this), ex.Message ) ;
            }
            return res;
        }

        /// <inheritdoc/>
        public override void RevertShapes()
        {
            base.RevertShapes();
            for (int i = 0; i <= 1; i++)
                cursorSql[i].currShape = null;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape GetShape(
                                           Int64 _uid,
                                           Int32 _cursor
                                   )
        {
            lockThread() ;
            DRAROVEL_Shape retvalue;
            try
            {
                retvalue = base.GetShape( _uid, _cursor ) ;
                if (retvalue != null )
                {
                    return retvalue;
                }
                if ( ( cursorShape(_cursor) != null ) &&
                     ( cursorShape(_cursor).Uid == _uid )
                   )
                {
                    retvalue = cursorShape(_cursor);
                    return retvalue;
                }

                while ( !cursorEof(_cursor) )
                {
                    cursorNext(_cursor);
                    if ( cursorShape(_cursor) != null )
                    {
                        if ( cursorShape(_cursor).Uid == _uid )
                        {
                            retvalue = cursorShape(_cursor);
                            return retvalue;
                        }

                        if ( cursorShape(_cursor).Uid > _uid )
                            break ;
                    }
                    else
                        break ;
                }

                cursorSql[_cursor].disableJoinPrimary = true ;
                try
                {
                    cursorFirst(_cursor, false,
                                GisWholeWorld(),
                                Format(getCmd(68),
                                       "GIS_UID", _uid,
                                       "GIS_UID", _uid+500
                                      ),
                                null, "", true
                               ) ;
                }
                finally
                {
                    cursorSql[ _cursor ].disableJoinPrimary = false ;
                }
                if ( ( cursorShape(_cursor) != null ) &&
                     ( cursorShape(_cursor).Uid == _uid )
                   )
                {
                    retvalue = cursorShape(_cursor);
                    return retvalue;
                }
            }
            finally
            {
                unlockThread() ;
            }
            return retvalue;
        }

        /// <inheritdoc/>
        public override long GetLastUid()
        {
            lockThread() ;
            Int64 retvalue;
            try
            {
                Int64 tmp  = macroUidLast() ;
                retvalue   = base.GetLastUid() ;
                if (tmp > retvalue) retvalue = tmp;
            }
            finally
            {
                unlockThread() ;
            }
            return retvalue;
        }

        /// <inheritdoc/>
        public override long GetNewUid()
        {
            lockThread() ;
            try
            {
                return macroUidReserve()  ;
            }
            finally
            {
                unlockThread() ;
            }
        }

        /// <inheritdoc/>
        public override void SaveData()
        {
            DRAROVEL_Shape      shp             ;

            bool       first           ;
            uint       cnt             ;

            Int32      i, j            ;
            Int32      items = Items.Count;
            Boolean    aborted = false;

            SaveFieldRules();

            if ( IsReadOnly )
                return ;

            iCodePage     = CodePage     ;
            iJoinCodePage = JoinCodePage ;

            cnt = 0 ;

            RaiseBusyPrepare( this,
                              Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                      Name
                                    )
                            ) ;
            try
            {
                if ( !oGisDb.IsSqlite )
                {
                    macroConnect() ;
                }
                macroTableAlter( this ) ;
                first = true ;
                ExportStructureToFLD() ;
  
                Boolean okCommit = false;

                macroUpdateStart() ;
                try
                {
                    for ( i = 0 ; i < Items.Count ; i++ )
                    {
                        shp = (DRAROVEL_Shape)(Items[i]) ;

                        if ( !shp.IsModified )
                            continue ;

                        if (shp.IsDeleted)
                        {
                            macroShapeDelete(shp.Uid) ;
                        }
                        else
                        {
                            if (first)
                            {
                                if (GisIsNoWorld(Extent) || GisIsWholeWorld(Extent))
                                    Extent = shp.Extent ;
                                first  = false ;
                            }
                            Extent = GisMaxExtent(Extent, shp.Extent) ;

                            macroShapeUpdate(shp, false) ;

                            cnt++;

                            if ( cnt % 100 == 1 )
                            {
                                if ( RaiseBusyShake( this, i + 1, items ) )
                                {
                                    aborted = true;
                                    break ;
                                }
                            }
                        }
                    }
                    okCommit = !aborted;
                }
                finally
                {
                    if (okCommit)
                    {
                        if (!first)
                            macroMasterUpdate(Extent, DefaultShapeType, Table, DefaultDimension);
                        Items.Clear();
                    }

                    macroUpdateEnd();
                    macroBuildRtree();

                    FIsModified = false ;

					macroQueryStructure() ;
                    j = 1;
                    for (i = 0; i <= j; i++)
                    {
                        prepareCandidates(i);
                        cursorSql[ i ].currShape = null ;
                        if ( oGisDb.IsSqlite )
                            oGisDb.sqlQueryClose(i);
                    } 
                }
            }
            finally
            {
                RaiseBusyRelease( this ) ;
            }
            base.SaveData();
        }

        /// <inheritdoc/>
        public override Int32 DormantGain( )
        {
            Int32 retValue;
            if ((DormantMode == DRAROVEL_LayerDormantMode.Off)) retValue = 0;
            else retValue = 1;
            return retValue;
        }

        /// <inheritdoc/>
        public override void Dormant( )
        {
            if ( DormantMode == DRAROVEL_LayerDormantMode.Off )
                return ;

            base.Dormant()            ;

            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );
        }


    //==============================================================================
    // public properties
    //==============================================================================

        /// <summary>
        /// Layer Geometry Tablename
        /// </summary>
        public string TableGeometry
        {
           get {
                return fget_TableGeometry() ;
           }
        }

        /// <summary>
        /// Layer spatial index tablename
        /// </summary>
        public string TableIndex
        {
           get {
                return fget_TableIndex() ;
           }
        }
        /// <inheritdoc />
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        { return MetaClass.Instance; }

        /// <inheritdoc />
        public class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            /// <inheritdoc />
            public static readonly MetaClass Instance;
            
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            
            protected internal MetaClass()
            {
            }
            
            /// <inheritdoc />
            public override Type ActualType()
            { return typeof(DRAROVEL_LayerSqlGpkgAbstract); }
            
            /// <inheritdoc />
            public override object @new()
            { throw new Exception( "abstract method" ) ; }

     }
   }
}
//==================================== END =====================================
