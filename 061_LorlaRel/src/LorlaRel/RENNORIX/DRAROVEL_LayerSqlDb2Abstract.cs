/*
 * Serves a vector layer stored in a DB2 Spatial Extender table. Connecting reads the layer's
 * registration row: geometry column, false origins, scales, SRS and geometry type. setUp then
 * works out the extent with aggregate queries, and each cursor walks its own SQL result ordered by
 * row id. All SQL comes from the numbered templates that prepareCommandList builds; callers pick
 * one with getCmd and fill its %s and %d slots through Rtl.__Global.Format. Building goes Build →
 * macroTableCreate (SRS, table, key, registration, spatial index), then macroTableAlter adds
 * columns and macroShapeUpdate writes rows. Subclasses supply the driver-level record and geometry
 * calls through the abstract sql* methods. macroConnect must run before any query, because
 * parseConfigLayerName and the registration lookup fill the schema, table and column names that
 * the templates need.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using System.IO ;
    using System.IO.Compression ;
    using System.Linq ;
    using Rtl = LorlaRel.RTL;
    using System.Dynamic;

    /// <summary>
    /// <para>
    ///   Layer from IBM DB2 Spatial Extender.
    /// </para>
    /// </summary>
    public abstract class DRAROVEL_LayerSqlDb2Abstract : DRAROVEL_LayerVectorSqlAbstract
    {
        #region cursorSql

        /// <summary>
        ///   Single cursor structure holding layer current position.
        /// </summary>
        protected internal T_cursorSql_LayerSqlDb2 [] cursorSql ;

        #endregion

        //=========================================================================
        #region protected properties

        // Layer name as given in the configuration.
        internal string FTableConfig ;

            /// <summary>
            /// Upper-cased "Storage" connection parameter; macroConnect throws unless it equals
            /// DB2SPATIALEXTENDER.
            /// </summary>
            protected internal string storageName ;
            /// <summary>
            /// Cached select-list prefix, always ending in a comma when filled, put in front of
            /// ST_AsShape in templates 22 to 29; prepareColumnsNames only rebuilds it while it is
            /// empty.
            /// </summary>
            protected internal string columnsNames ;
            /// <summary>
            /// Set from the requested dimension in Build and ImportLayerEx: true for XYZ and XYZM.
            /// </summary>
            protected internal bool hasElevation ;
            /// <summary>
            /// Set from the requested dimension in Build and ImportLayerEx: true for XYM and XYZM.
            /// </summary>
            protected internal bool hasMeasure ;
            /// <summary>
            /// Running Z range gathered by prepareInternalCS; it starts from the 1.7E308 and
            /// -1.7E308 sentinels and feeds the computed falseZ and scaleZ.
            /// </summary>
            protected internal double ZMin ;
            protected internal double ZMax ;
            /// <summary>
            /// Running M range gathered by prepareInternalCS in the same way as the Z range; it
            /// feeds falseM and scaleM.
            /// </summary>
            protected internal double MMin ;
            protected internal double MMax ;
            /// <summary>
            /// Spatial index grid sizes for levels one to three, passed to template 92;
            /// readInternalCS keeps each used level at least three times the one below it.
            /// </summary>
            protected internal double idxGridSize1 ;
            protected internal double idxGridSize2 ;
            protected internal double idxGridSize3 ;
            /// <summary>
            /// False origins and scales written into the SRS by macroTableCreate; they are read
            /// from the registration row in macroConnect, or from parameters and computed values in
            /// prepareInternalCS.
            /// </summary>
            protected internal double falseX ;
            protected internal double falseY ;
            protected internal double falseZ ;
            protected internal double falseM ;
            protected internal double scaleXY ;
            protected internal double scaleZ ;
            protected internal double scaleM ;
            /// <summary>
            /// Row-id column name; macroConnect sets it to command 73, and prepareColumnsNames and
            /// macroQueryStructure use it to leave that column out of the feature field list.
            /// </summary>
            protected internal string nameColumnFeaUid ;
            /// <summary>
            /// Geometry column name used in every spatial template; it comes from the registration
            /// row, or from command 74 when a table is created or no name was found.
            /// </summary>
            protected internal string nameColumnGeometry ;
            /// <summary>
            /// Unqualified feature and geometry table names; parseConfigLayerName sets both to
            /// strName, and the TableFeatures and TableGeometry properties add the schema.
            /// </summary>
            protected internal string nameTableFeatures ;
            protected internal string nameTableGeometry ;
            /// <summary>
            /// SRS and coordinate-system names, plus the SRS id that the spatial queries (22 to 25,
            /// the server-side relate) pass as the SRID; srId 0 means no SRS was created.
            /// </summary>
            protected internal string nameSRS ;
            protected internal string nameCS ;
            protected internal int srId ;
            protected internal int csId ;
            /// <summary>
            /// True unless the GeometryRelationships parameter is "Client", compared
            /// case-insensitively; a missing parameter also counts as true. When true, DE-9IM
            /// relations are sent to the server as ST_Relate.
            /// </summary>
            protected internal bool isDe9iOnServerSide ;
            /// <summary>
            /// Last row id handed out during an update session; -1 makes the next import in
            /// macroShapeUpdate read MAX(row id) from the table again.
            /// </summary>
            protected internal long lastUid ;
            protected internal int fixGEOUID ;
            /// <summary>
            /// Catalog, schema and table parts parsed from the configured layer name by
            /// parseConfigLayerName, all upper-cased; an empty schema is replaced by the
            /// connection's current schema.
            /// </summary>
            protected internal string strCatalog ;
            protected internal string strSchema ;
            protected internal string strName ;
            /// <summary>
            /// Guards prepareInternalCS so it runs once; setUp clears it.
            /// </summary>
            protected internal bool preparedInternalCS ;
        #endregion

        //=========================================================================
        #region constructor

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_LayerSqlDb2Abstract()
        {
            // Adds the Persistent and Exportable bits while keeping any sub-type bits already set
            // by base constructors.
            FSubType = FSubType | (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Exportable ;
        }

        #endregion

        //=========================================================================
        #region protected abstract methods

        /// <summary>
        /// SQL query for GEOMETRY access
        /// </summary>
        /// <param name="_uid">uid</param>
        /// <param name="_shapetype">shapetype</param>
        /// <param name="_cursor">requesting cursor id</param>
        protected internal abstract void sqlQueryGetGeometry(
            long _uid,
            DRAROVEL_ShapeType _shapetype,
            int _cursor
        ) ;

        /// <summary>
        /// SQL query for ID attribute access
        /// </summary>
        /// <param name="_cursor">requesting cursor id</param>
        /// <returns>Attribute name</returns>
        protected internal abstract string sqlQueryNameGEOUID(int _cursor) ;

        /// <summary>
        /// SQL query for ID attribute access
        /// </summary>
        /// <param name="_cursor">requesting cursor id</param>
        /// <returns>uid string</returns>
        protected internal abstract object sqlQueryGetGEOUID(int _cursor) ;

        /// <summary>
        /// SQL insert record
        /// </summary> 
        /// <param name="_id">request cursor id</param>
        /// <param name="_table">table name</param>
        protected internal abstract void sqlTableAppend(int _id, string _table) ;

        /// <summary>
        /// SQL update record
        /// </summary>
        /// <param name="_id">request cursor id</param>
        /// <param name="_table">table name</param>
        /// <param name="_uidCol">uid column</param>
        /// <param name="_uidVal">uid value</param>
        protected internal abstract void sqlTableOpenWrite(
            int _id,
            string _table,
            string _uidCol,
            long _uidVal
        ) ;

        /// <summary>
        /// SQL commit record to file
        /// </summary>
        /// <param name="_id">request cursor id</param>
        protected internal abstract void sqlTablePost(int _id) ;

        /// <summary>
        /// SQL update geometry
        /// </summary>
        /// <param name="_id">request cursor id</param>
        /// <param name="_name">name of geometry parameter</param>
        /// <param name="_shp">shape to be saved</param>
        protected internal abstract void sqlTableSetGeometry(
            int _id,
            string _name,
            DRAROVEL_Shape _shp
        ) ;

        #endregion
        //=========================================================================
        #region protected methods

        /// <summary>
        ///   Internal TableMaster access.
        /// </summary>
        /// <returns>
        ///   quoted name of geometry_columns
        /// </returns>
        protected internal string fget_TableMaster(
                                              )
        {
            // Command 61 is the catalog table that holds the geometry-column registrations.
            return getCmd( 61 ) ;
        }

        /// <summary>
        ///   Internal TableGeometry access.
        /// </summary>
        /// <returns>
        ///   quoted name of TableGeometry
        /// </returns>
        protected internal string fget_TableGeometry(
                                              )
        {
            // Puts a quoted schema in front of the table name, e.g. schema GIS and table ROADS
            // give "GIS".ROADS. The table name itself is not quoted, and with no schema the bare
            // name is returned.
            if( !Rtl.__Global.IsStringEmpty( strSchema ) )
                return Rtl.__Global.Format( "\"%s\".%s", strSchema,
                                                        nameTableGeometry
                                          )   ;
            else
                return nameTableGeometry ;
        }

        /// <summary>
        ///   Internal TableFeatures access.
        /// </summary>
        /// <returns>
        ///   quoted name of TableFeatures
        /// </returns>
        protected internal string fget_TableFeatures(
                                              )
        {
            // Same qualification as fget_TableGeometry but for the feature table; both tables
            // share strName, so the two results are normally equal.
            if( !Rtl.__Global.IsStringEmpty( strSchema ) )
                return Rtl.__Global.Format( "\"%s\".%s", strSchema,
                                                        nameTableFeatures
                                          )   ;
            else
                return nameTableFeatures ;
        }


        /// <summary>
        ///   Read the shape from the layer.
        /// </summary>
        /// <param name="_cursor">
        ///   request cursor id
        /// </param>
        protected internal void readShape(
            int _cursor
        ) {
            // Builds the cursor's current shape from the current SQL row; cursorNext calls it only
            // when the query is not at EOF.
            int  uid ;
            DRAROVEL_ShapeType shptyp ;

            // The row id is taken through the subclass accessor and converted with VarToInt32
            // before being handed to sqlQueryGetGeometry.
            uid   = Rtl.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ) ) ;
            // The layer's default shape type is passed, not a per-row type, so the subclass
            // decodes every row as that type.
            shptyp = DefaultShapeType ;
            sqlQueryGetGeometry( uid,
                                 shptyp,
                                 _cursor
                               ) ;
            // The subclass is expected to leave the decoded shape in currShape; it is then passed
            // through getEdited, and the result replaces it, so a null here makes cursorNext skip
            // the row.
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape ) ;
        }

        /// <summary>
        /// Internal GEOUID access.
        /// </summary>
        /// <param name="_id">request cursor id</param>
        /// <returns>GEOUID string</returns>
        protected internal string getCmdGEOUID(
           int _id
        )
        {
            // _id is not used: every cursor gets command 73, the row-id column name, so
            // getCmdGEOUID(0) and getCmdGEOUID(1) give the same text.
            return getCmd( 73 ) ;
        }

        /// <summary>
        /// Internal SHAPETYPE access.
        /// </summary>
        /// <returns>SHAPETYPE string</returns>
        protected internal string getCmdSHAPETYPE(
                                           )
        {
            // Command 64 names the geometry-type column of the registration catalog; macroConnect
            // reads the layer's type code from it.
            return getCmd( 64 ) ;
        }

        /// <summary>
        /// Internal GEOMETRY access.
        /// </summary>
        /// <returns>GEOMETRY string</returns>
        protected internal string getCmdGEOMETRY(
                                          )
        {
            // Returns the live column name, not a template, so its value depends on whether
            // macroConnect or macroTableCreate ran last.
            return nameColumnGeometry ;
        }

        /// <summary>
        /// Internal GEOMETRY_CAST access.
        /// </summary>
        /// <returns>GEOMETRY string</returns>
        protected internal string getCmdGEOMETRY_CAST(
                                          )
        {
            // Command 75 still has a hex WKB slot and an SRID slot; the caller must format both,
            // and the result is cast through the dialect's <#ST_ToGeom#>, which macroConnect may
            // swap for a type-specific function.
            return getCmd( 75 ) ;
        }
        /// <summary>
        /// Internal GEOMETRY_CAST access.
        /// </summary>
        /// <returns>GEOMETRY string</returns>
        protected internal string getCmdGEOMETRY_CAST_DBX(
                                          )
        {
            // Command 76 is a whole SELECT against sysibm.sysdummy1 that turns hex WKB into a
            // geometry, with slots for the hex text, the SRID and a column alias.
            return getCmd( 76 ) ;
        }

        /// <inheritdoc/>
        protected internal override void prepareCommandList()
        {
            // Sizes the template list, then fills it by index; every caller refers to templates by
            // these numbers, so moving one breaks the getCmd calls that use it. Tokens of the form
            // <#NAME#> are dialect macros, and %s and %d are Format slots.
            initializeCommandList( 93 );

            FSQLCommands[ 0   ]  =  "CREATE TABLE <#DB2GSE#>.<#GEOMETRY_COLUMNS#>(LAYER_CATALOG <#VARCHAR#>(32) NOT NULL,LAYER_SCHEMA <#VARCHAR#>(32) NOT NULL,LAYER_TABLE <#VARCHAR#>(128) NOT NULL,LAYER_COLUMN <#VARCHAR#>(128) NOT NULL,STORAGE_TYPE <#INTEGER#>,GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL,COORD_DIMENSION <#INTEGER#>,SRID <#INTEGER#> NOT NULL,PRIMARY KEY (LAYER_CATALOG, LAYER_SCHEMA,LAYER_TABLE, LAYER_COLUMN) CONSTRAINT DB2GSE.geocol_pk,FOREIGN KEY(srid) REFERENCES <#DB2GSE#>.<#SPATIAL_REFERENCE#>(srid) CONSTRAINT DB2GSE.geocol_fk)";
            FSQLCommands[ 1   ]  =  "CREATE TABLE <#DB2GSE#>.<#SPATIAL_REF_SYS#>(SRID <#INTEGER#> NOT NULL,description <#VARCHAR#>(64),AUTH_NAME <#VARCHAR#>(255),AUTH_SRID <#INTEGER#>,falsex <#FLOAT#> NOT NULL,falsey <#FLOAT#> NOT NULL,xyunits <#FLOAT#> NOT NULL,falsez <#FLOAT#> NOT NULL,zunits <#FLOAT#> NOT NULL,falsem <#FLOAT#> NOT NULL,munits <#FLOAT#> NOT NULL,SRTEXT <#VARCHAR#>(2048),PRIMARY KEY (srid) CONSTRAINT DB2GSE.sp_ref_pk)";
            // Template 2: the geometry table with only a row-id column and a geometry column;
            // feature columns are added later by macroTableAlter.
            FSQLCommands[ 2   ]  =  "CREATE TABLE %s (<#SE_ROW_ID#> <#INTEGER#> <#NOT NULL#>,GEOMETRY <#DB2GSE#>.<#ST_GEOMETRY#>)";
            FSQLCommands[ 3   ]  =  "DROP TABLE <#IF_EXISTS#> %s";
            // Template 4: the registration lookup joined to the SRS table. The first slot is
            // either empty or the catalog clause from template 63, which ends in AND, so the WHERE
            // stays well-formed either way.
            FSQLCommands[ 4   ]  =  "SELECT * FROM <#DB2GSE#>.<#GEOMETRY_COLUMNS#> <#GC#>, <#DB2GSE#>.<#SPATIAL_REF_SYS#> <#SR#> WHERE %s <#LAYER_SCHEMA#>='%s' AND <#LAYER_TABLE#>='%s' AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>";
            FSQLCommands[ 5   ]  =  "SELECT <#LAYER_TABLE#>, <#GEOMETRY_TYPE#> FROM <#DB2GSE#>.<#GEOMETRY_COLUMNS#>";
            FSQLCommands[ 6   ]  =  "SELECT CURRENT SERVER <#LAYER_CATALOG#>, CURRENT_SCHEMA <#LAYER_SCHEMA#> FROM sysibm.sysdummy1";
            FSQLCommands[ 7   ]  =  "SELECT * FROM <#DB2GSE#>.<#COORD_REF_SYS#> WHERE <#AUTH_SRID#>=%d";
            // Template 8: highest existing SRID under 2000000000; macroTableCreate starts its new
            // SRS id search from this value.
            FSQLCommands[ 8   ]  =  "SELECT <#MAX#>(<#SRID#>) <#AS#> <#SRID#> FROM <#DB2GSE#>.<#SPATIAL_REF_SYS#> WHERE <#SRID#><2000000000";
            // Templates 9 and 10: a MAX(row id) query and the alias it is read back by;
            // macroUidLast uses both.
            FSQLCommands[ 9   ]  =  "SELECT <#MAX#>(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> FROM %s";
            FSQLCommands[ 10  ]  =  "<#MAX_SE_ROW_ID#>";
            // Templates 11 to 18 come in pairs, an aggregate query and its alias, one pair per
            // extent bound; setUp runs all four pairs.
            FSQLCommands[ 11  ]  =  "SELECT <#MIN#>(<#DB2GSE#>.<#ST_MINX#>(%s)) <#MIN_XMIN#> FROM %s";
            FSQLCommands[ 12  ]  =  "<#MIN_XMIN#>";
            FSQLCommands[ 15  ]  =  "SELECT <#MAX#>(<#DB2GSE#>.<#ST_MAXX#>(%s)) <#MAX_XMAX#> FROM %s";
            FSQLCommands[ 16  ]  =  "<#MAX_XMAX#>";
            FSQLCommands[ 13  ]  =  "SELECT <#MIN#>(<#DB2GSE#>.<#ST_MINY#>(%s)) <#MIN_YMIN#> FROM %s";
            FSQLCommands[ 14  ]  =  "<#MIN_YMIN#>";
            FSQLCommands[ 17  ]  =  "SELECT <#MAX#>(<#DB2GSE#>.<#ST_MAXY#>(%s)) <#MAX_YMAX#> FROM %s";
            FSQLCommands[ 18  ]  =  "<#MAX_YMAX#>";
            // Templates 19 and 20: plain selects without and with a WHERE clause; 20 is also used
            // with "1=0" to read column structure without rows.
            FSQLCommands[ 19  ]  =  "SELECT * FROM %s";
            FSQLCommands[ 20  ]  =  "SELECT * FROM %s WHERE %s";
            // Template 21: one row by uid, used by macroFetchRecord.
            FSQLCommands[ 21  ]  =  "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
            // Templates 22 to 25: spatial window queries. The window is an envelope built from a
            // two-point LINESTRING in the layer's SRID; they differ only in the extra relate
            // predicate and attribute filter slots, and all are ordered by row id.
            FSQLCommands[ 22  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s,<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText('LINESTRING(%s %s,%s %s)', %d)))=1 AND %s ORDER BY SE_ROW_ID";
            FSQLCommands[ 23  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s,<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText('LINESTRING(%s %s,%s %s)', %d)))=1 ORDER BY SE_ROW_ID";
            FSQLCommands[ 24  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s,<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText('LINESTRING(%s %s,%s %s)', %d)))=1 AND %s AND (%s) ORDER BY SE_ROW_ID";
            FSQLCommands[ 25  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE <#DB2GSE#>.ST_EnvIntersects(%s,<#DB2GSE#>.ST_Envelope(<#DB2GSE#>.ST_LineFromText('LINESTRING(%s %s,%s %s)', %d)))=1 AND (%s) ORDER BY SE_ROW_ID";
            // Templates 26 to 29: the same select without a spatial window, for whole-world or
            // large requests; 26 and 29 have the same text, one used for the relate predicate and
            // one for the filter.
            FSQLCommands[ 26  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
            FSQLCommands[ 27  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>";
            FSQLCommands[ 28  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#SE_ROW_ID#>";
            FSQLCommands[ 29  ]  =  "SELECT <#SE_ROW_ID#>,%s<#DB2GSE#>.ST_AsShape(%s) %s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>";
            // Template 30: delete by uid, filled as table, column, value.
            FSQLCommands[ 30  ]  =  "DELETE FROM %s WHERE %s=%d";
            FSQLCommands[ 31  ]  =  "DELETE FROM <#DB2GSE#>.<#GSE_GEOMETRY_COLUMNS#> WHERE <#TABLE_SCHEMA#>='%s' AND <#TABLE_NAME#>='%s'";
            FSQLCommands[ 36  ]  =  "INSERT INTO <#DB2GSE#>.<#GSE_GEOMETRY_COLUMNS#>(<#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#COLUMN_NAME#>,<#SRS_NAME#>,<#COLUMN_REGISTER_TIME#>) VALUES('%s','%s','%s','%s',CURRENT_TIMESTAMP)";
            FSQLCommands[ 37  ]  =  "INSERT INTO <#DB2GSE#>.<#GSE_SPATIAL_REFERENCE_SYSTEMS#>(<#SRS_NAME#>,<#SRS_ID#>,<#X_OFFSET#>,<#X_SCALE#>,<#Y_OFFSET#>,<#Z_OFFSET#>,<#Z_SCALE#>,<#M_OFFSET#>,<#M_SCALE#>,<#COORDSYS_NAME#>,<#DESCRIPTION#>,<#DEFINITION#>)VALUES('%s',%s,%s,%s,%s,%s,%s,%s,%s,'%s','%s','%s')";
            FSQLCommands[ 38  ]  =  "UPDATE <#DB2GSE#>.<#GSE_SPATIAL_REFERENCE_SYSTEMS#> SET (COORDSYS_NAME,DEFINITION)=(SELECT COORDSYS_NAME,DEFINITION FROM <#DB2GSE#>.<#GSE_COORDINATE_SYSTEMS#> WHERE ORGANIZATION_COORDSYS_ID=%d)WHERE SRS_ID=%d";
            // Templates 39 to 43 wrap the spatial-extender stored procedures in BEGIN ATOMIC
            // blocks that declare the message outputs; 39 creates an SRS with XY, Z and M offsets
            // and scales.
            FSQLCommands[ 39  ]  =  "BEGIN ATOMIC DECLARE MSGCODE INTEGER;DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_create_srs('%s',%d,%s,%s,%s,%s,%s,%s,%s,%s,'%s','SRS for layer: %s',MSGCODE,MSGTEXT);END";
            FSQLCommands[ 40  ]  =  "BEGIN ATOMIC DECLARE MSGCODE INTEGER;DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_create_srs('%s',%d,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,%s,'%s','SRS for layer: %s',MSGCODE,MSGTEXT);END";
            FSQLCommands[ 41  ]  =  "BEGIN ATOMIC DECLARE MSGCODE INTEGER;DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_drop_srs('%s',MSGCODE,MSGTEXT);END";
            FSQLCommands[ 42  ]  =  "BEGIN ATOMIC DECLARE MSGCODE INTEGER;DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_register_spatial_column('%s','%s','%s','%s',MSGCODE,MSGTEXT);END";
            // Template 43's schema slot has no quotes, so macroTableDrop passes either NULL or an
            // already quoted schema.
            FSQLCommands[ 43  ]  =  "BEGIN ATOMIC DECLARE MSGCODE INTEGER;DECLARE MSGTEXT VARCHAR(1024);CALL db2gse.ST_unregister_spatial_column(%s,'%s','%s',MSGCODE,MSGTEXT);END";
            FSQLCommands[ 32  ]  =  "UPDATE <#DB2GSE#>.<#GEOMETRY_COLUMNS#> SET <#GEOMETRY_TYPE#>=%d WHERE %s <#LAYER_SCHEMA#>='%s' AND <#LAYER_TABLE#>='%s'";
            // Template 33: the fixed SET list that prepareUpdateCommand uses when the target is
            // the geometry table.
            FSQLCommands[ 33  ]  =  "<#SE_ROW_ID#>=:<#SE_ROW_ID#>,<#GEOMETRY#>=<#:GEOMETRY#>";
            FSQLCommands[ 34  ]  =  "UPDATE %s SET %s WHERE %s=%s";
            FSQLCommands[ 35  ]  =  "UPDATE %s SET %s WHERE %s=:%s";
            FSQLCommands[ 44  ]  =  "<#SE_ROW_ID#>,<#GEOMETRY#>";
            FSQLCommands[ 45  ]  =  ":<#SE_ROW_ID#>,:<#GEOMETRY#>";
            FSQLCommands[ 46  ]  =  "INSERT INTO %s (%s) VALUES (%s)";
            FSQLCommands[ 47  ]  =  "ALTER TABLE %s ADD PRIMARY KEY (%s)";
            FSQLCommands[ 48  ]  =  "ALTER TABLE %s <#DROP COLUMN#> %s";
            FSQLCommands[ 49  ]  =  "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
            FSQLCommands[ 50  ]  =  "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
            FSQLCommands[ 51  ]  =  "ALTER TABLE %s ADD %s <#DATE#>";
            FSQLCommands[ 52  ]  =  "ALTER TABLE %s ADD %s <#LOGICAL#>";
            FSQLCommands[ 53  ]  =  "ALTER TABLE %s ADD %s <#INTEGER#>";
            FSQLCommands[ 54  ]  =  "ALTER TABLE %s ADD %s <#BIGINT#>";
            FSQLCommands[ 55  ]  =  "ALTER TABLE %s ADD %s <#DOUBLE#>";
            // Templates 57 and 58: a single-uid equality and an inclusive uid range; GetShape uses
            // 58 with GIS_UID, which cursorFirst replaces with the row-id column.
            FSQLCommands[ 57  ]  =  "%s=%d";
            FSQLCommands[ 58  ]  =  "(%s>=%d) and (%s<=%d)";
            FSQLCommands[ 59  ]  =  "      <#LAYER_CATALOG#>='%s'  AND <#LAYER_SCHEMA#>='%s'  AND <#LAYER_TABLE#>='%s'";
            // Template 60 is read as an integer maximum column-name length; callers fall back to
            // 16 when it does not parse.
            FSQLCommands[ 60  ]  =  "<#MAX_NAMELENGTH#>";
            FSQLCommands[ 61  ]  =  "<#DB2GSE#>.<#GEOMETRY_COLUMNS#>";
            FSQLCommands[ 62  ]  =  "<#DB2GSE#>.<#SPATIAL_REF_SYS#>";
            // Template 63 is the optional catalog clause put into the first slot of template 4.
            FSQLCommands[ 63  ]  =  "<#LAYER_CATALOG#>='%s' AND";
            FSQLCommands[ 64  ]  =  "<#GEOMETRY_TYPE#>";
            FSQLCommands[ 65  ]  =  "<#LAYER_COLUMN#>";
            FSQLCommands[ 66  ]  =  "<#LAYER_CATALOG#>";
            FSQLCommands[ 67  ]  =  "<#LAYER_SCHEMA#>";
            FSQLCommands[ 68  ]  =  "<#LAYER_TABLE#>";
            FSQLCommands[ 69  ]  =  "<#STORAGE_TYPE#>";
            FSQLCommands[ 70  ]  =  "<#COORD_DIMENSION#>";
            FSQLCommands[ 71  ]  =  "<#SRTEXT#>";
            FSQLCommands[ 72  ]  =  "<#AUTH_SRID#>";
            FSQLCommands[ 73  ]  =  "<#SE_ROW_ID#>";
            FSQLCommands[ 74  ]  =  "<#GEOMETRY#>";
            // Template 75 builds a typed geometry from hex WKB inside a BLOB literal; see
            // getCmdGEOMETRY_CAST.
            FSQLCommands[ 75  ]  =  "<#DB2GSE#>.<#ST_ToGeom#>(<#DB2GSE#>.ST_Geometry(BLOB(x'%s'),%d))";
            FSQLCommands[ 76  ]  =  "SELECT <#DB2GSE#>.<#ST_GeomFromWKB#>(BLOB(x'%s'),%d) %s FROM sysibm.sysdummy1";
            // Template 77: row-id and geometry entries with empty values, separated by line
            // breaks.
            FSQLCommands[ 77  ]  =  "<#SE_ROW_ID#>=\n\r<#GEOMETRY#>=\n\r";
            FSQLCommands[ 78  ]  =  "<#GEO#>";
            FSQLCommands[ 79  ]  =  "<#SRID#>";
            FSQLCommands[ 80  ]  =  "<#CSID#>";
            FSQLCommands[ 81  ]  =  "<#SR_NAME#>";
            FSQLCommands[ 82  ]  =  "<#CS_NAME#>";
            FSQLCommands[ 83  ]  =  "<#FALSEX#>";
            FSQLCommands[ 84  ]  =  "<#FALSEY#>";
            FSQLCommands[ 85  ]  =  "<#FALSEZ#>";
            FSQLCommands[ 86  ]  =  "<#FALSEM#>";
            FSQLCommands[ 87  ]  =  "<#XYUNITS#>";
            FSQLCommands[ 88  ]  =  "<#ZUNITS#>";
            FSQLCommands[ 89  ]  =  "<#MUNITS#>";
            // Templates 90 to 92: plain, unique and spatial indexes; 92 takes the three grid sizes
            // that readInternalCS computes.
            FSQLCommands[ 90  ]  =  "CREATE INDEX %s ON %s (%s)";
            FSQLCommands[ 91  ]  =  "CREATE UNIQUE INDEX %s ON %s (%s)";
            FSQLCommands[ 92  ]  =  "CREATE INDEX %s ON %s (%s) EXTEND USING <#DB2GSE#>.SPATIAL_INDEX (%s,%s,%s)";
            FSQLCommands[ 93  ]  =  "RUNSTATS ON TABLE %s";

            // Called after all entries are assigned; the list is rebuilt the same way when
            // macroConnect switches geometry functions.
            finalizeCommandList() ;
        }

        /// <summary>
        ///   Prepare the list of field names for export.
        /// </summary>
        /// <param name="_table">
        ///   name of the export table
        /// </param>
        /// <param name="_params">
        ///  list of strings
        /// </param>
        protected internal void prepareParamsCommand(
            string _table,
            Rtl.TStrings _params
        ) {
            // Output order is fixed: the row-id entry, then the geometry entry, then each saved
            // field, all as "name=" with an empty value for the caller to fill. _table is not
            // read.
            _params.Clear() ;
            _params.Add( getCmd( 73 ) + "=" );
            _params.Add( getCmd( 74 ) + "=" );

            for( int i = 0; i < Fields.Count; i++ ) { 
                // Fields without the Saved flag have no column in the table yet, so they get no
                // parameter.
                if( ( FieldInfo( i ).Flags & DRAROVEL_FieldInfoFlags.Saved ) == 0 )
                    continue ; 

                // The export name is used because that is the column name macroTableAlter created.
                _params.Add( FieldInfo( i ).ExportName + "=" );
            } 
        }

        /// <summary>
        ///   Prepare append command for execution.
        /// </summary>
        /// <param name="_table">
        ///   name of the export table
        /// </param>
        /// <returns>SQL command</returns>
        protected internal string prepareAppendCommand(
            string _table
        ) {
            String columnsNames;
            String columnValues;
            int field;

            // Starts from the fixed row-id and geometry column pair (44) and its parameter pair
            // (45), so every saved field after them gets a leading comma.
            columnsNames  = getCmd( 44 ) ;
            columnValues  = getCmd( 45 ) ;

            for( field = 0; field < Fields.Count; field++ ) { 
                if ( (FieldInfo( field ).Flags &
                     DRAROVEL_FieldInfoFlags.Saved) == 0
                ) 
                {
                    continue ;
                }
                if( !Rtl.__Global.IsStringEmpty( columnsNames ) )
                    columnsNames += ",";
                columnsNames += FieldInfo( field ).ExportName;
                if( !Rtl.__Global.IsStringEmpty( columnValues ) )
                    columnValues += ",";
                // Each value slot is a named parameter matching its column, e.g. saved fields NAME
                // and POP give (row id, geometry, NAME, POP) and (:row id, :geometry, :NAME,
                // :POP).
                columnValues += ":" + FieldInfo( field ).ExportName;
            }

            // Template 46 takes the table, the column list and the value list in that order.
            return Rtl.__Global.Format( getCmd( 46 ), _table, columnsNames, columnValues );
        }

        /// <summary>
        ///   Prepare append command for execution.
        /// </summary>
        /// <param name="_table">
        ///   name of the export table
        /// </param>
        /// <param name="_params">
        ///   list of strings
        /// </param>
        /// <returns>SQL command</returns>
        protected internal string prepareAppendCommandEx(
            string _table,
            Rtl.TStrings _params
        ) {
            String columnsNames;
            String columnValues;
            int i ;

            // Unlike prepareAppendCommand, values are copied into the SQL text as given, so each
            // value in _params must already be a valid SQL literal or expression; e.g. ID=5 and
            // NAME='A' give (ID,NAME) VALUES (5,'A').
            columnsNames = "";
            columnValues = "";

            for( i = 0; i < _params.Count; i++ ) { 
                if( !Rtl.__Global.IsStringEmpty( columnsNames ) )
                    columnsNames += ",";
                columnsNames += _params.get_Names( i );
                if( !Rtl.__Global.IsStringEmpty( columnValues ) )
                    columnValues += ",";
                // The value is looked up again by the entry's name, not by its position.
                columnValues += _params.get_Values( _params.get_Names( i ) );
            }

            return Rtl.__Global.Format( getCmd( 46 ), _table, columnsNames, columnValues );
        }

        /// <summary>
        /// Prepare update command for execution.
        /// </summary>
        /// <param name="_column">name of geometry column</param>
        /// <param name="_table">name of the export table</param>
        /// <returns>SQL command</returns>
        protected internal string prepareUpdateCommand(
            string _table,
            string _column
        ) {
            int i ;
            String columns;
            // The geometry table gets the fixed assignment list from template 33; any other table
            // gets one NAME=:NAME pair per live field.
            if ( _table == TableGeometry )
                columns = getCmd( 33 ) ;
            else {
                columns = "";
                for( i = 0; i < Fields.Count; i++ ) {
                    // Deleted fields no longer have a column, and FileFormat fields (such as the
                    // uid field marked in macroAddField) are not written by name.
                    if( FieldInfo( i ).Deleted )
                        continue;
                    if( FieldInfo( i ).FileFormat )
                        continue;
                    if( !Rtl.__Global.IsStringEmpty( columns ) )
                        columns += ",";
                    columns += FieldInfo( i ).ExportName + "=:"
                               + FieldInfo( i ).ExportName;
                }
            }

            // Template 35 binds the key by parameter, e.g. table T and column ID give "UPDATE T
            // SET ... WHERE ID=:ID".
            return Rtl.__Global.Format( getCmd( 35 ), _table, columns, _column, _column );
        }

        /// <summary>
        /// Prepare parametrized update command for execution.
        /// </summary>
        /// <param name="_table">name of the export table</param>
        /// <param name="_params">list of strings</param>
        /// <returns>SQL command</returns>
        protected internal string prepareUpdateCommandEx(
            string _table,
            Rtl.TStrings _params
        ) {
            int i ;
            String columns;

            columns = "";
            DRAROVEL_FieldInfo fldinfo ;
            for( i = 0; i < _params.Count; i++ ) {
                // FindField gives the field index for the pair's name, and FieldInfo fetches its
                // description; the null test covers pairs with no matching field.
                fldinfo = FieldInfo( FindField( _params.get_Names( i ) ) );
                // Pairs for FileFormat fields are left out of the SET list; the uid field is
                // FileFormat, so it appears only in the WHERE clause.
                if( fldinfo != null && fldinfo.FileFormat )
                    continue ;

                if( !Rtl.__Global.IsStringEmpty( columns ) )
                    columns += ",";

                // Values are copied as literal text, in the same way as prepareAppendCommandEx.
                columns += _params.get_Names( i ) + "=" + _params.get_Values( _params.get_Names( i ) ) ;
            }

            // The WHERE clause uses the row-id column and the value stored under that same name in
            // _params, e.g. "UPDATE T SET NAME='A' WHERE SE_ROW_ID=7" once macros are expanded.
            return Rtl.__Global.Format( getCmd( 34 ), _table, columns,
                getCmdGEOUID( 0 ), _params.get_Values( getCmdGEOUID( 0 ) )
            );
        }

        /// <summary>
        /// Prepare command query
        /// </summary>
        /// <param name="_table">name of the export table</param>
        /// <param name="_filter">where condition</param>
        /// <returns>SQL command</returns>
        protected internal string prepareSelectCommand(
            string _table,
            string _filter
        )
        {
            String t;
            t = "";
            // An empty filter chooses template 19 (no WHERE); otherwise template 20 is filled with
            // the filter as given.
            if( !Rtl.__Global.IsStringEmpty( _filter ) ) {
                t = Rtl.__Global.Format( getCmd( 20 ), _table, _filter ) ;
            }
            else {
                t = Rtl.__Global.Format( getCmd( 19 ), _table ) ;
            }

            return t ;
        }

        /// <summary>
        /// Prepare query filter based on given UID.
        /// </summary>
        /// <param name="_uid">unique number</param>
        /// <returns>SQL command</returns>
        protected internal string prepareFilterUid(
           long _uid
        )
        {
            String t;

            // Produces "<row-id column>=<uid>", e.g. uid 42 gives the row-id column name followed
            // by =42.
            t = Rtl.__Global.Format( getCmd( 57 ), getCmd( 73 )  ,  _uid ) ;

            return t ;
        }

        /// <summary>
        /// Prepare SQL column names.
        /// </summary>
        /// <returns>
        ///   Columns list; if empty "*" (all columns) will be returned
        /// </returns>
        protected internal string prepareColumnsNames(
                                               )
        {
            int rc = 0;
            LorlaRel.RTL.TStringList names ;
            DRAROVEL_FieldInfo      fld ;

            // The cached list is returned as is when non-empty; the build below runs only while
            // columnsNames is empty.
            if( Rtl.__Global.IsStringEmpty( columnsNames ) ) {
            // With no fields the cache is cleared and null is returned, so callers may get null
            // rather than text.
            if ( Fields.Count == 0 ) {
                columnsNames = "" ;
                return null ;
            }
                    names = new Rtl.TStringList();
                    try {
                        // Seeding the list with the uid column name and sorting it lets Find, a
                        // sorted lookup, reject the uid column so it is not selected twice, since
                        // templates 22 to 29 already select the row id.
                        names.Text   = nameColumnFeaUid;
                        names.Sorted = true;

                        for( int i = 0; i < Fields.Count; i++ ) {
                            fld = FieldInfo( i );
                            if( !names.Find( fld.NewName, ref rc ) ) {
                                // Each name is followed by a comma unless the text already ends in
                                // one, e.g. NAME and POP give "NAME,POP,".
                                columnsNames += fld.NewName ;
                                if( !Rtl.__Global.IsStringEmpty( columnsNames ) &&
                                    ( Rtl.__Global.Copy( columnsNames, columnsNames.Length - 1, 1 ) != new string( ',', 1 ) )
                                )
                                    columnsNames += ",";
                            }
                        }

                        // The list must end in a comma because the templates put %s directly
                        // before ST_AsShape, giving "SELECT rowid,NAME,POP,ST_AsShape(...)".
                        if( Rtl.__Global.Copy( columnsNames, ( ( columnsNames != null ) ? columnsNames.Length : 0 ) - 1, 1 ) != new string( ',', 1 ) )
                            columnsNames += ",";
                    }
                    finally {
                    // If the list is still empty here, for example when the loop threw before
                    // appending, it falls back to the uid column name, or command 73 when that
                    // name is empty too.
                    if( Rtl.__Global.IsStringEmpty( columnsNames ) ) {
                        if( Rtl.__Global.IsStringEmpty( nameColumnFeaUid ) )
                            columnsNames = getCmd( 73 ) ;
                        else
                            columnsNames = nameColumnFeaUid;
                    }
                        // The temporary sorted list is released on every path through this finally
                        // block.
                        object obj = names ;
                        Rtl.__Global.FreeObject( ref obj );
                        names = null ;
                    }
            }

            return columnsNames ;
        }

        /// <summary>
        ///   Read internal coordinate system parameters
        /// </summary>
        /// <param name="_initFalseX">
        ///   should falseX be initialized
        /// </param>
        /// <param name="_initFalseY">
        ///   should falseY be initialized
        /// </param>
        /// <param name="_initScaleXY">
        ///   should scaleXY be initialized
        /// </param>
        /// <param name="_initFalseZ">
        ///   should falseZ be initialized
        /// </param>
        /// <param name="_initScaleZ">
        ///   should scaleZ be initialized
        /// </param>
        /// <param name="_initFalseM">
        ///   should falseM be initialized
        /// </param>
        /// <param name="_initScaleM">
        ///   should scaleM be initialized
        /// </param>
        protected internal void readInternalCS(
            ref bool _initFalseX,
            ref bool _initFalseY,
            ref bool _initScaleXY,
            ref bool _initFalseZ,
            ref bool _initScaleZ,
            ref bool _initFalseM,
            ref bool _initScaleM
        ) {
            // readParamFloat returns true when the parameter was absent and the default was used,
            // so each ref flag means "not configured, still to be computed" for prepareInternalCS.
            _initFalseX  = readParamFloat( "XFalse",  out falseX,  0 );
            _initFalseY  = readParamFloat( "YFalse",  out falseY,  0 );
            _initScaleXY = readParamFloat( "ScaleXY", out scaleXY, 1 );
            _initFalseZ  = readParamFloat( "ZFalse",  out falseZ,  0 );
            _initScaleZ  = readParamFloat( "ScaleZ",  out scaleZ,  1 );
            _initFalseM  = readParamFloat( "MFalse",  out falseM,  0 );
            // ScaleM defaults to 0, unlike ScaleXY and ScaleZ, which default to 1.
            _initScaleM  = readParamFloat( "ScaleM",  out scaleM,  0 );

            // Level-one grid size defaults to 1000, and any zero or negative value is reset to
            // 1000 so the divisions below never use zero for level one.
            readParamFloat( "GridSize1", out idxGridSize1, 1000 );
            if( idxGridSize1 <= 0 )
                idxGridSize1 = 1000;
            // Level two defaults to 0, meaning unused; negative values are clamped to 0.
            readParamFloat( "GridSize2", out idxGridSize2, 0 );
            if( idxGridSize2 < 0 )
                idxGridSize2 = 0;
            // A used level two must be at least three times level one, e.g. G1=1000 and G2=2000
            // give a ratio of 2, so G2 becomes 3000.
            if( ( idxGridSize2 > 0 ) && ( ( idxGridSize2 / idxGridSize1 ) < 3 ) )
                idxGridSize2 = idxGridSize1 * 3;
            // Level three follows the same rules against level two; when level two is 0, the
            // double division gives positive infinity, so a positive level three is kept as given.
            readParamFloat( "GridSize3", out idxGridSize3, 0 );
            if( idxGridSize3 < 0 )
                idxGridSize3 = 0;
            if( ( idxGridSize3 > 0 ) && ( ( idxGridSize3 / idxGridSize2 ) < 3 ) )
                idxGridSize3 = idxGridSize2 * 3;
        }

        /// <summary>
        ///   Calculate internal coordinate system parameters
        /// </summary>
        /// <param name="_layer">
        ///   layer from where is calculated
        /// </param>
        /// <param name="_type">
        ///   type of shapes to be stored
        /// </param>
        protected internal void prepareInternalCS(
            DRAROVEL_LayerVector _layer,
            DRAROVEL_ShapeType _type
        ) {
            DRAROVEL_Shape shape;
            bool      isFirst;
            bool      xfalse  = false;
            bool      yfalse  = false;
            bool      scalexy = false;
            bool      zfalse  = false;
            bool      scalez  = false;
            bool      mfalse  = false;
            bool      scalem  = false;

            // Runs once per setUp; Build and ImportLayerEx may both call it, and only the first
            // call computes.
            if( preparedInternalCS )
                return;

            // Loads configured values first; only the flags still true below lead to computed
            // values.
            readInternalCS( ref xfalse,
                            ref yfalse,
                            ref scalexy,
                            ref zfalse,
                            ref scalez,
                            ref mfalse,
                            ref scalem
                          ) ;

            // With no source layer (Build), the offsets come from this layer's own Extent and
            // fixed default scales.
            if( _layer == null ) {
                if( xfalse ) {
                    // Centres the extent inside whole level-one grid cells: falseX = XMin −
                    // (ceil(width/G1)·G1 − width)/2. E.g. XMin 100, XMax 2600, G1 1000 give width
                    // 2500, three cells (3000), padding 500, so falseX = 100 − 250 = −150.
                    falseX = Extent.XMin -
                           ( Rtl.__Global.CeilS( ( Extent.XMax - Extent.XMin ) / idxGridSize1 )
                             * idxGridSize1 - (  Extent.XMax - Extent.XMin ) ) / 2;
                }
                if( yfalse ) {
                    // Same centring on the Y axis using YMin, YMax and the level-one grid size.
                    falseY = Extent.YMin -
                           ( Rtl.__Global.CeilS( ( Extent.YMax - Extent.YMin ) / idxGridSize1 )
                             * idxGridSize1 - (  Extent.YMax - Extent.YMin ) ) / 2;
                }
                if( scalexy ) {
                    // Without a source layer the XY scale is a fixed 1000000 rather than derived
                    // from coordinates.
                    scaleXY = 1000000;
                }

                // Z and M get neutral values, offset 0 and scale 1, unless the parameters were
                // given.
                if( zfalse )
                    falseZ  = 0;
                if( scalez )
                    scaleZ  = 1;
                if( mfalse )
                    falseM  = 0;
                if( scalem )
                    scaleM  = 1;
            }
            else {
                // With a source layer its extent is used for the same grid centring, so the SRS
                // fits the imported data rather than this layer.
                if( xfalse ) {
                    falseX = _layer.Extent.XMin -
                           ( Rtl.__Global.CeilS( ( _layer.Extent.XMax - _layer.Extent.XMin ) /
                                                 idxGridSize1 )
                             * idxGridSize1 - (  _layer.Extent.XMax - _layer.Extent.XMin ) ) / 2;
                }
                if( yfalse ) {
                    falseY = _layer.Extent.YMin -
                           ( Rtl.__Global.CeilS( ( _layer.Extent.YMax - _layer.Extent.YMin ) /
                                                 idxGridSize1 )
                             * idxGridSize1 - (  _layer.Extent.YMax - _layer.Extent.YMin ) ) / 2;
                }
                if( scalexy ) {
                    // The XY scale is derived from the larger of the source's XMax and YMax
                    // together with the matching false origin; see calcScaleXY.
                    scaleXY = calcScaleXY( _layer.Extent.XMax, _layer.Extent.YMax );
                }
                // The last shape of the source decides whether a full Z/M scan is needed; a
                // missing shape, or one that is Unknown or plain XY, skips the scan.
                shape = _layer.GetShape( _layer.GetLastUid() );
                if( ( shape != null ) &&
                      ( shape.Dimension != DRAROVEL_DimensionType.Unknown ) &&
                      ( shape.Dimension != DRAROVEL_DimensionType.XY )
                  ) {
                    try {
                        isFirst = true;
                            // Scans every shape of the source over the whole world; FindNext runs
                            // in a finally block, so the loop advances after each shape even when
                            // processing it throws.
                            shape = _layer.FindFirst(
                                         __Global.GisWholeWorld(),
                                         "",
                                         null,
                                         "",
                                         true
                                    );
                            while( shape != null )
                            {
                            try 
                            {
                                // Deleted shapes do not contribute to the Z or M ranges.
                                if( ( shape != null ) && ( !shape.IsDeleted ) )
                                {
                                    // The sentinels are set only once, at the first non-deleted
                                    // shape, and only for the dimensions that shape has.
                                    if( isFirst )
                                    {
                                        if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                            ( shape.Dimension == DRAROVEL_DimensionType.XYZ )
                                        ) {
                                            // Starting at ±1.7E308 lets the first Min and Max
                                            // calls take the shape's own values.
                                            ZMin = 1.7E308;
                                            ZMax = -1.7E308;
                                        }
                                        if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                            ( shape.Dimension == DRAROVEL_DimensionType.XYM )
                                        ) {
                                            MMin = 1.7E308;
                                            MMax = -1.7E308;
                                        }
                                        isFirst = false;
                                    }

                                    if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                        ( shape.Dimension == DRAROVEL_DimensionType.XYZ )
                                    ) {
                                        // Widens the Z range with the shape's point minimum and
                                        // maximum.
                                        ZMin = Rtl.__Global.Min( ZMin,
                                                                 shape.PointsZMin
                                               );
                                        ZMax = Rtl.__Global.Max( ZMax,
                                                                 shape.PointsZMax
                                               );
                                    }
                                    // Widens the M range in the same way for shapes with measures.
                                    if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                                        ( shape.Dimension == DRAROVEL_DimensionType.XYM )
                                    ) {
                                        MMin = Rtl.__Global.Min( MMin,
                                                                 shape.PointsMMin
                                               );
                                        MMax = Rtl.__Global.Max( MMax,
                                                                 shape.PointsMMax
                                               );
                                    }
                                }
                                }
                            finally { shape = _layer.FindNext(); }
                            }
                    }
                    finally {
                    }
                    // The last shape is fetched again, and its dimension, not the scanned shapes,
                    // decides which offsets are computed.
                    shape = _layer.GetShape( _layer.GetLastUid() );
                    if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                        ( shape.Dimension == DRAROVEL_DimensionType.XYZ )
                    ) {
                        if( zfalse )
                            falseZ = ZMin - ( ZMax - ZMin ) * 0.1;

                        if( scalez )
                            scaleZ = calcScale( ZMax, falseZ );
                    }
                    else {
                        // When the last shape has no Z, the Z offset and scale are forced to 0 and
                        // 1 even if parameters set them.
                        falseZ = 0;
                        scaleZ = 1;
                    }
                    if( ( shape.Dimension == DRAROVEL_DimensionType.XYZM ) ||
                        ( shape.Dimension == DRAROVEL_DimensionType.XYM )
                    ) {
                        // The M offset follows the same 10%-below-minimum rule as Z.
                        if( mfalse )
                            falseM = MMin - ( MMax - MMin ) * 0.1;

                        if( scalem )
                            scaleM = calcScale( MMax, falseM );
                    }
                    else {
                        // When the last shape has no M, falseM and scaleM are forced to 0 and 1.
                        falseM = 0;
                        scaleM = 1;
                    }
                }
                else {
                    // A plain XY sample resets all Z and M offsets and scales to neutral values.
                    falseZ = 0;
                    scaleZ = 1;
                    falseM = 0;
                    scaleM = 1;
                }
            }

            // Set last, so an exception above leaves the flag false and a later call computes
            // again.
            preparedInternalCS = true;
        }

        /// <inheritdoc/>
        protected internal override void macroConnect()
        {
            // Prepares the parameter lists before the values below are read; the false argument's
            // meaning belongs to the base class.
            initializeConnect( false ) ;

            storageName     = Rtl.__Global.UpperCase( 
                              FSQLParameters.get_Values( "Storage" )
                            ) ;
            // The configured layer name is kept as given for error messages and TableConfig.
            FTableConfig    = FSQLParameters.get_Values( "Layer" ) ;

            // Anything other than "CLIENT", including a missing value, turns on server-side DE-9IM
            // relations.
            isDe9iOnServerSide  = Rtl.__Global.UpperCase(
                                    FSQLParameters.get_Values( "GeometryRelationships" )
                                  ) !=
                                  Rtl.__Global.UpperCase( "Client" ) ;
            // Setting the dialect comes before the IsDb2 check, which reads the dialect chosen
            // here.
            oGisDb.CurrentSQLDialect = Rtl.__Global.UpperCase(
                                     FSQLParameters.get_Values( "Dialect" )
                                   ) ;
            // Only the DB2 dialect is accepted; the message shows the engine entry of the dialect
            // list.
            if ( !oGisDb.IsDb2 )
                throw new EGIS_Exception( __Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
                                          FSQLDialectList.get_Values( "ENGINE" ),
                                          0
                                        ) ;

            // Storage must name the spatial extender, otherwise the message shows dialect and
            // storage.
            if( oGisDb.IsDb2 ) {
                if( storageName !=
                    Rtl.__Global.UpperCase( "DB2SpatialExtender" )
                ) {
                    throw new EGIS_Exception( __Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
                                            oGisDb.CurrentSQLDialect + ": " +
                                            storageName,
                                            0
                                            ) ;
                }

            }

            // Every failure from here on is wrapped into a layer SQL error by the catch at the
            // end.
            try
            {
                // Connects using a base folder that oGisDb derives from this layer, plus the SQL
                // parameters.
                oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ),
                                     FSQLParameters
                                 ) ;
                // Templates are built once per instance; the list is rebuilt below only when the
                // geometry type is known.
                if ( FSQLCommands.Count == 0 )
                    prepareCommandList() ;

                // Must run after connecting because it may query the current schema.
                parseConfigLayerName() ;
                try {
                    // The uid column name is fixed before the structure is read, so macroAddField
                    // and prepareColumnsNames can recognise it.
                    nameColumnFeaUid = getCmd( 73);
                    // With no catalog, the first slot of template 4 gets the empty string;
                    // otherwise it gets "LAYER_CATALOG='<catalog>' AND" from template 63.
                    if( Rtl.__Global.IsStringEmpty( strCatalog ) )
                        oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                                 getCmd( 4 ),
                                                 strCatalog,
                                                 strSchema,
                                                 strName
                                             ),
                                             0
                                    ) ;
                    else
                        oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                                 getCmd( 4 ),
                                                 Rtl.__Global.Format(
                                                     getCmd( 63 ),
                                                     strCatalog
                                                 ),
                                                 strSchema,
                                                 strName
                                             ),
                                             0
                                    ) ;

                    // When the layer is not registered, every value below keeps what it had
                    // before, and only the dimensions and dialect steps still run.
                    if( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        // Column and table names are read by the alias names from commands 65 and
                        // 68.
                        nameColumnGeometry =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 65 ),
                                    0
                                )
                            );
                        // Both table names are read from the same LAYER_TABLE column, so features
                        // and geometry live in one table.
                        nameTableGeometry =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 68 ),
                                    0
                                )
                            );
                        nameTableFeatures =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 68 ),
                                    0
                                )
                            );
                        // The registered offsets and scales replace any values from parameters, so
                        // a connected layer always uses the SRS it was created with.
                        falseX =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 83 ),
                                    0
                                )
                            );
                        falseY =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 84 ),
                                    0
                                )
                            );
                        falseZ =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 85 ),
                                    0
                                )
                            );
                        falseM =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 86 ),
                                    0
                                )
                            );
                        // The same XY units value later serves both X and Y in template 39.
                        scaleXY =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 87 ),
                                    0
                                )
                            );
                        scaleZ =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 88 ),
                                    0
                                )
                            );
                        scaleM =
                            Rtl.__Global.VarToDouble(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 89 ),
                                    0
                                )
                            );

                        // SRS and coordinate-system ids and names from the joined SRS row; srId is
                        // the SRID placed into spatial queries.
                        srId =
                            Rtl.__Global.VarToInt32(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 79 ),
                                    0
                                )
                            );
                        csId =
                            Rtl.__Global.VarToInt32(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 80 ),
                                    0
                                )
                            );
                        // nameSRS is kept so macroTableDrop can drop the SRS by name.
                        nameSRS =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 81 ),
                                    0
                                )
                            );
                        nameCS =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 82 ),
                                    0
                                )
                            );

                        // The coordinate system comes from the SRS text when it is present and
                        // non-empty; otherwise SetCSByEPSG(0) is used.
                        var sqlwkt = oGisDb.sqlQueryGetField(
                                         getCmd( 71 ),
                                         0
                                     );
                        if( !Rtl.__Global.VarIsNull ( sqlwkt ) &&
                            !Rtl.__Global.VarIsEmpty ( sqlwkt )
                        ) {
                            SetCSByWKT( Rtl.__Global.VarToString( sqlwkt ) );
                        }
                        else {
                            SetCSByEPSG( 0 );
                        }

                        // The registration stores the geometry type as an integer code that the
                        // switch below maps to shape types.
                        int shapeTypeRow =
                            Rtl.__Global.VarToInt32(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 64 ),
                                    0
                                )
                            );
                        if( Rtl.__Global.VarIsNull ( shapeTypeRow ) ||
                            Rtl.__Global.VarIsEmpty( shapeTypeRow )
                        )
                            shapeTypeRow = 0;
                        // Known codes give one supported and default type: 1 Point, 7 MultiPoint,
                        // 3 or 9 Arc, 5 or 11 Polygon.
                        switch( shapeTypeRow )
                        {
                            case  1:
                                FSupportedShapes = DRAROVEL_ShapeType.Point;
                                DefaultShapeType = DRAROVEL_ShapeType.Point;
                                break;
                            case  7:
                                FSupportedShapes = DRAROVEL_ShapeType.MultiPoint;
                                DefaultShapeType = DRAROVEL_ShapeType.MultiPoint;
                                break;
                            case 3:
                            case 9:
                                FSupportedShapes = DRAROVEL_ShapeType.Arc;
                                DefaultShapeType = DRAROVEL_ShapeType.Arc;
                                break;
                            case 5:
                            case 11 :
                                FSupportedShapes = DRAROVEL_ShapeType.Polygon;
                                DefaultShapeType = DRAROVEL_ShapeType.Polygon;
                                break;
                            // Any other code allows all four shape types and leaves the default
                            // Unknown, so no type-specific functions are chosen below.
                            default:
                                FSupportedShapes = 0;
                                FSupportedShapes = FSupportedShapes
                                                   | DRAROVEL_ShapeType.Point ;
                                FSupportedShapes = FSupportedShapes
                                                   | DRAROVEL_ShapeType.MultiPoint;
                                FSupportedShapes = FSupportedShapes
                                                   | DRAROVEL_ShapeType.Arc;
                                FSupportedShapes = FSupportedShapes
                                                   | DRAROVEL_ShapeType.Polygon;

                                DefaultShapeType = DRAROVEL_ShapeType.Unknown;
                                break ;
                        }
                    }
                    // For a known type, the generic geometry type and converter macros are mapped
                    // to type-specific ones, e.g. Polygon maps ST_GEOMETRY to ST_MULTIPOLYGON and
                    // ST_ToGeom to ST_ToMultiPolygon.
                    if( DefaultShapeType == DRAROVEL_ShapeType.Point ) {
                        updateDialectList( "ST_GEOMETRY",
                                           "ST_POINT" );
                        updateDialectList( "ST_ToGeom",
                                           "ST_ToPoint" );
                    }
                    else if( DefaultShapeType == DRAROVEL_ShapeType.MultiPoint ) {
                        updateDialectList( "ST_GEOMETRY",
                                           "ST_MULTIPOINT" );
                        updateDialectList( "ST_ToGeom",
                                           "ST_ToMultiPoint" );
                    }
                    else if( DefaultShapeType == DRAROVEL_ShapeType.Arc ) {
                        updateDialectList( "ST_GEOMETRY",
                                           "ST_MULTILINESTRING" );
                        updateDialectList( "ST_ToGeom",
                                           "ST_ToMultiLine" );
                    }
                    else if( DefaultShapeType == DRAROVEL_ShapeType.Polygon ) {
                        updateDialectList( "ST_GEOMETRY",
                                           "ST_MULTIPOLYGON" );
                        updateDialectList( "ST_ToGeom",
                                           "ST_ToMultiPolygon" );
                    }
                    // The template list is rebuilt after the dialect entries change; an Unknown
                    // type leaves the list as first built.
                    if( DefaultShapeType != DRAROVEL_ShapeType.Unknown )
                        prepareCommandList();

                    // All four coordinate dimensions are declared supported regardless of what the
                    // table holds.
                    FSupportedDimensions = 0;
                    FSupportedDimensions = FSupportedDimensions |
                                           DRAROVEL_DimensionType.XY;
                    FSupportedDimensions = FSupportedDimensions |
                                           DRAROVEL_DimensionType.XYZ;
                    FSupportedDimensions = FSupportedDimensions |
                                           DRAROVEL_DimensionType.XYM;
                    FSupportedDimensions = FSupportedDimensions |
                                           DRAROVEL_DimensionType.XYZM;
                }
                finally {
                   // Query slot 0 is closed on every path, including after a failed lookup.
                   oGisDb.sqlQueryClose( 0 ) ;
                }
            }
            catch( Exception ex ) {
                // The error names the configured layer when Path is empty, else a form of Path
                // from GetSafeSQLPath, followed by the original message.
                if( Rtl.__Global.IsStringEmpty( Path ) )
                    throw new EGIS_Exception(
                        __Global.GIS_RS_ERR_LAYERSQLERROR,
                        Rtl.__Global.Format(
                            "%s; %s",
                            FTableConfig,
                            ex.Message
                        ),
                        0
                    );
                else
                    throw new EGIS_Exception(
                        __Global.GIS_RS_ERR_LAYERSQLERROR,
                        Rtl.__Global.Format(
                            "%s; %s",
                            __Global.GetSafeSQLPath( Path ),
                            ex.Message
                        ),
                        0
                    );
            }
        }

        /// <inheritdoc/>
        protected internal override void macroDisconnect()
        {
            int i ;

            // Closes query slots 0 and 1 and table slots 0 and 1; higher cursor slots are closed
            // through cursorClose, not here.
            for( i=0; i<=1; i++ ) {
                oGisDb.sqlQueryClose( i ) ;
            }
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;
            // Disconnect comes last, after every handle above is closed.
            oGisDb.sqlDisconnect() ;
        }

        /// <inheritdoc/>
        protected internal override void macroUpdateStart()
        {
            // Resetting to -1 makes the first import write in this session fetch MAX(row id) from
            // the table.
            lastUid = -1;
        }

        /// <inheritdoc/>
        protected internal override void macroUpdateEnd()
        {
            // Closing both table slots ends any pending append or write buffers of the session.
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;
        }

        /// <summary>
        ///   Create master table.
        /// </summary>
        protected internal virtual void macroMasterCreate()
        {
            // The base version only checks read-only mode; there is nothing to create, since the
            // catalog tables belong to the extender.
            if( IsReadOnly )
                return;

        }

        /// <inheritdoc/>
        protected internal override void macroMasterUpdate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            string _name,
            DRAROVEL_DimensionType _dim
        )
        {
            // No-op in read-only mode, like the other write steps.
            if( IsReadOnly )
                return;

            // Only the shape type is recorded; the extent, name and dimension arguments are not
            // stored in the catalog here.
            SupportedShapes  |= _type ;
            DefaultShapeType  = _type ;

            // Closes the open handles so later reads reopen queries against the updated table.
            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );
        }

        /// <summary>
        ///   Create geometry table, spatial reference system and spatial index.
        /// </summary>
        /// <param name="_extent">extent of the layer</param>
        /// <param name="_type">type of shapes to be stored</param>
        protected internal virtual void macroTableCreate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type
        )
        {
            // Does nothing in read-only mode; otherwise every step below runs inside one
            // restructure transaction.
            if( IsReadOnly )
                return;

            // True when a coordinate system with the layer's EPSG code already exists; it decides
            // whether template 38 copies its definition into the new SRS.
            bool fCRSC = false;

            // The commit in the finally block runs even when a step fails, keeping the steps that
            // succeeded.
            oGisDb.sqlTransactRestructStart();

            try
            {
                // New tables always use the fixed geometry column name from command 74.
                nameColumnGeometry = getCmd( 74 );

                // The SRS name is built from schema and table, e.g. GIS and ROADS give
                // "SRS_GIS_ROADS"; macroTableDrop later drops it by this name.
                nameSRS = "SRS_"+strSchema+"_"+nameTableGeometry;
                // Without an EPSG code the SRS is created against an unspecified coordinate
                // system.
                if( CS.EPSG == 0 )
                    nameCS  = "UNSPECIFIED";
                else {
                    // Template 7 looks up an existing coordinate system by EPSG authority code;
                    // its name is reused when found, otherwise "GCS_" plus the WKT is used.
                    try {
                        // Check if coordinate system already defined.
                        oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                                getCmd( 7 ), CS.EPSG ),
                            0
                        );
                        fCRSC = !oGisDb.sqlQueryEof( 0 );
                        if( fCRSC )
                            nameCS =
                                Rtl.__Global.VarToString(
                                    oGisDb.sqlQueryGetField(
                                        getCmd( 82 ),
                                        0
                                    )
                                );
                        else
                            nameCS =                         "GCS_" + CS.WKT ;
                        oGisDb.sqlQueryClose( 0 );
                    }
                    catch( Exception ex ) {
                        // A failed lookup is treated as "not found", so the copy step at template
                        // 38 is skipped.
                        fCRSC = false;
                        oGisDb.sqlQueryClose( 0 );
                    }
                }

                // SRS
                oGisDb.sqlQueryOpen( getCmd( 8 ), 0 );
                // The highest SRID below 2000000000 is the starting point; a failed read starts
                // from 0.
                int _maxid;
                try {
                    try {
                        _maxid =
                            Rtl.__Global.VarToInt32(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 79 ),
                                    0
                                )
                            );
                    }
                    catch( Exception ex ) {
                        _maxid = 0;
                    }
                }
                finally {
                    // The MAX query is closed whether or not reading it succeeded.
                    oGisDb.sqlQueryClose( 0 );
                }
                try {
                    // Up to nine attempts to create the SRS, each with the next id; a clash or
                    // error on one id moves on to the next.
                    int retry = 9;
                    while( retry > 0 )
                    {
                        try
                        {
                            _maxid = _maxid + 1;
                            // New ids never go below 1000000, e.g. a maximum of 42 gives 43, which
                            // is raised to 1000000; a retry then tries 1000001.
                            if( _maxid < 1000000 ) {
                                _maxid = 1000000;
                            }
                            // Template 39 takes the offsets and scales in the order X offset, XY
                            // scale, Y offset, XY scale, Z, Z scale, M, M scale, then the
                            // coordinate system name and the table name for the description.
                            oGisDb.sqlExec( Rtl.__Global.Format(
                                getCmd( 39 ),
                                nameSRS,
                                _maxid,
                                Rtl.__Global.DotFloatToStr( falseX ),
                                Rtl.__Global.DotFloatToStr( scaleXY ),
                                Rtl.__Global.DotFloatToStr( falseY ),
                                Rtl.__Global.DotFloatToStr( scaleXY ),
                                Rtl.__Global.DotFloatToStr( falseZ ),
                                Rtl.__Global.DotFloatToStr( scaleZ ),
                                Rtl.__Global.DotFloatToStr( falseM ),
                                Rtl.__Global.DotFloatToStr( scaleM ),
                                nameCS,
                                nameTableGeometry
                            ) );
                            // srId is recorded only after the procedure call returns without
                            // error.
                            srId = _maxid;
                            retry = 0;
                        }
                        catch( Exception ex ) {
                            retry--;
                            // After the ninth failure the error is rethrown to the outer catch,
                            // which leaves srId at 0.
                            if( retry <= 0 )
                                throw;
                            // A random pause between attempts spreads out retries from several
                            // writers.
                            Rtl.__Global.Sleep( Rtl.__Global.GetRandom( 100 ) );
                            srId = 0;
                        }
                    }

                    // When the coordinate system already existed, its name and definition are
                    // copied into the new SRS row.
                    if( fCRSC ) {
                        oGisDb.sqlExec( Rtl.__Global.Format(
                                        getCmd( 38 ),
                                        CS.EPSG,
                                        srId
                        ) );
                    }
                }
                catch( Exception ex ) {
                    // Any SRS failure is swallowed and marked by srId 0; table creation still goes
                    // ahead.
                    srId = 0; // SRS could not be created
                }

                // TABLE
                try {
                    // Each of the following DDL steps ignores its own failure, so an existing
                    // table, key or index does not stop the steps after it.
                    oGisDb.sqlExec( Rtl.__Global.Format(
                        getCmd( 2 ),
                        TableGeometry,
                        nameTableGeometry
                    ) );
                }
                catch( Exception ex ) {
                }

                // PKEY
                try {
                    // The row-id column becomes the primary key, which the uid lookups and deletes
                    // rely on.
                    oGisDb.sqlExec( Rtl.__Global.Format(
                                        getCmd( 47 ),
                                        TableGeometry,
                                        getCmd( 73 )
                    ) );
                }
                catch( Exception ex ) {
                }

                // REGISTER SPATIAL
                try {
                    // Registers the geometry column with the SRS named above, which puts the layer
                    // into the registration catalog read by macroConnect.
                    oGisDb.sqlExec( Rtl.__Global.Format(
                                    getCmd( 42 ),
                                    strSchema,
                                    nameTableGeometry,
                                    nameColumnGeometry,
                                    nameSRS
                    ) );
                }
                catch( Exception ex ) {
                }

                // CREATE INDEX
                try {
                    // The spatial index is named after the qualified geometry table plus "_idx"
                    // and uses the three grid sizes from readInternalCS.
                    oGisDb.sqlExec( Rtl.__Global.Format(
                                    getCmd( 92 ),
                                    TableGeometry + "_idx",
                                    TableGeometry,
                                    nameColumnGeometry,
                                    Rtl.__Global.DotFloatToStr( idxGridSize1 ),
                                    Rtl.__Global.DotFloatToStr( idxGridSize2 ),
                                    Rtl.__Global.DotFloatToStr( idxGridSize3 )
                    ) );
                }
                catch( Exception ex ) {
                }
            }
            finally {
                // Commits all restructuring done above.
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <inheritdoc/>
        protected internal override void macroTableAlter(
            DRAROVEL_LayerVector _layer
        )
        {
            int i ;
            int j ;
            int length ;
            int fieldLength ;
            String field ;
            DRAROVEL_FieldInfo fieldInfo;

            // Nothing is changed in read-only mode.
            if( IsReadOnly )
                return ;

            // Open query and table handles are closed before DDL runs against the table.
            oGisDb.sqlQueryClose( 0 ) ;
            oGisDb.sqlTableClose( 0 ) ;

            try {
                // The longest allowed column name comes from template 60; a value that does not
                // parse gives 16.
                length = Rtl.__Global.StrToInt( getCmd( 60 ) ) ;
            }
            catch( Exception ex ) {
                length = 16;
            }

            // Export names are shortened to that length; the second argument is true when the
            // structure comes from another layer.
            _layer.PrepareExportFieldNames( length, this != _layer ) ;
            // Columns are added to the feature table.
            String joinTable = TableFeatures ;

            // All column changes share one restructure transaction, committed in the finally block
            // even after an error.
            oGisDb.sqlTransactRestructStart() ;
            try {
            for ( i = 0; i < _layer.Fields.Count; i++ ) {
                fieldInfo   = _layer.FieldInfo( i );
                field       = fieldInfo.ExportName;
                // Room for the two-character suffix used when a name clashes, capped at the
                // maximum, e.g. "POPULATION" (10) with a maximum of 16 gives 12.
                fieldLength = Rtl.__Global.Min( ( ( field != null ) ? field.Length : 0 ) + 2, length );

                // Temporary fields never get a column.
                if( fieldInfo.Temporary )
                    continue;

                // A deleted field's column is dropped; a failed drop is ignored.
                if( fieldInfo.Deleted ) {
                    // delete
                    try {
                        oGisDb.sqlExec( Rtl.__Global.Format(
                                        getCmd( 48 ),
                                        joinTable,
                                        field
                        ) );
                    }
                    catch( Exception ex ) {
                    }
                }
                else {
                    // A column is created when the field was never saved, or always when the
                    // structure comes from a different layer.
                    if ( !fieldInfo.Saved || ( _layer != this ) ) {
                      // create

                      for ( j = 0 ; j <= 0xff ; j++ )
                      {
                          // Up to 256 tries (j = 0 to 255); each failed ALTER renames the field
                          // and tries again.
                          try {
                              // Maps the field type to a column type; every branch uses the
                              // current export name held in field.
                              switch ( fieldInfo.FieldType )
                              {
                                  // Strings become VARCHAR of the new width.
                                  case DRAROVEL_FieldType.String:
                                      {
                                          oGisDb.sqlExec( Rtl.__Global.Format(
                                                              getCmd( 49 ),
                                                              joinTable,
                                                              field,
                                                              fieldInfo.NewWidth
                                                          )
                                                        ) ;
                                      }
                                      break ;
                                  case DRAROVEL_FieldType.Date:
                                      {
                                          oGisDb.sqlExec( Rtl.__Global.Format(
                                                              getCmd( 51 ),
                                                              joinTable,
                                                              field
                                                          )
                                                        ) ;
                                      }
                                      break;
                                  case DRAROVEL_FieldType.Boolean:
                                      {
                                          oGisDb.sqlExec( Rtl.__Global.Format(
                                                              getCmd( 52 ),
                                                              joinTable,
                                                              field
                                                          )
                                                        ) ;
                                      }
                                      break;
                                  // Numbers with no decimals become INTEGER when the current Width
                                  // is 9 or less, otherwise BIGINT; numbers with decimals become
                                  // DOUBLE.
                                  case DRAROVEL_FieldType.Number:
                                      {
                                          if ( fieldInfo.NewDecimal == 0 )
                                          {
                                              if ( fieldInfo.Width <= 9 ) {
                                                  oGisDb.sqlExec( Rtl.__Global.Format(
                                                                      getCmd( 53 ),
                                                                      joinTable,
                                                                      field
                                                                  )
                                                                ) ;
                                              }
                                              else {
                                                  oGisDb.sqlExec( Rtl.__Global.Format(
                                                                      getCmd( 54 ),
                                                                      joinTable,
                                                                      field
                                                                  )
                                                                ) ;
                                              }
                                          }
                                          else {
                                              oGisDb.sqlExec( Rtl.__Global.Format(
                                                                  getCmd( 55 ),
                                                                  joinTable,
                                                                  field
                                                              )
                                                            ) ;
                                          }
                                      }
                                      break ;
                                  // Float fields become DOUBLE, the same as numbers with decimals.
                                  case DRAROVEL_FieldType.Float :
                                      {
                                          oGisDb.sqlExec( Rtl.__Global.Format(
                                                              getCmd( 55 ),
                                                              joinTable,
                                                              field
                                                          )
                                                        ) ;
                                      }
                                      break ;
                                  default:
                                      // This throw lands in the catch below like a failed ALTER,
                                      // so an unsupported type goes through renaming until the
                                      // last attempt rethrows.
                                      throw new EGIS_Exception(
                                          __Global.GIS_RS_ERR_WRONGFIELD, "", 0
                                      ) ;
                              } // case

                              // Leaves the retry loop after the first ALTER that succeeds.
                              break ;
                          }
                          catch( Exception ex ) {
                              // The new name is a prefix of at most fieldLength−2 characters plus
                              // j as two hex digits, e.g. j = 10 gives the suffix "0a".
                              field    = Rtl.__Global.Format(
                                             "%s%.2x",
                                             Rtl.__Global.Copy( field, 1, fieldLength - 2 ),
                                             j
                                         )   ;
                              // At j = 255 the error is rethrown; the restructure transaction is
                              // still committed by the outer finally.
                              if ( j == 0xff )
                                  throw ;
                          }
                      } ;

                      // Once the column exists, the field is marked saved and its New* name, width
                      // and decimals become the current values.
                      fieldInfo.Saved      = true ;
                      fieldInfo.ExportName = fieldInfo.NewName ;
                      fieldInfo.Name       = fieldInfo.ExportName ;
                      fieldInfo.Width      = fieldInfo.NewWidth ;
                      fieldInfo.Decimal    = fieldInfo.NewDecimal ;
                    }
                    else { //alter
                        // Renaming an existing column is not done in SQL: the new name is set back
                        // to the current one.
                        if ( fieldInfo.NewName != fieldInfo.Name ) {
                            fieldInfo.NewName    = fieldInfo.Name ;
                            fieldInfo.ExportName = fieldInfo.Name ;
                        }
                        // Only string widths are altered in place; when the ALTER fails, the
                        // requested width falls back to the current one.
                        if (
                             ( fieldInfo.FieldType == DRAROVEL_FieldType.String ) &&
                             ( fieldInfo.NewWidth != fieldInfo.Width )
                        )
                          try {
                              oGisDb.sqlExec( Rtl.__Global.Format(
                                                  getCmd( 50 ),
                                                  joinTable,
                                                  field,
                                                  fieldInfo.NewWidth
                                              )
                                            ) ;
                          }
                          catch( Exception ex ) {
                              fieldInfo.NewWidth = fieldInfo.Width ;
                          }
                    } //alter
                }
            } // column for
            }
            finally {
                // Commits whatever column changes succeeded.
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <inheritdoc/>
        protected internal override void macroTableDrop()
        {
            // Nothing is dropped in read-only mode.
            if( IsReadOnly )
                return;

            // Drop steps run in one restructure transaction, each ignoring its own failure.
            oGisDb.sqlTransactRestructStart();
            try
            {
                try {
                    // The same catalog lookup as macroConnect, used to learn the registered table
                    // and geometry column before dropping them.
                    if( Rtl.__Global.IsStringEmpty( strCatalog ) )
                        oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                             getCmd( 4 ),
                                             strCatalog,
                                             strSchema,
                                             strName
                                         ),
                                         0
                        ) ;
                    else
                        oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                             getCmd( 4 ),
                                             Rtl.__Global.Format(
                                                 getCmd( 63 ),
                                                 strCatalog
                                             ),
                                             strSchema,
                                             strName
                                         ),
                                         0
                        ) ;

                    if( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        nameTableGeometry =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 68 ),
                                    0
                                )
                            );
                        nameTableFeatures =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 68 ),
                                    0
                                )
                            );
                        nameColumnGeometry =
                            Rtl.__Global.VarToString(
                                oGisDb.sqlQueryGetField(
                                    getCmd( 65 ),
                                    0
                                )
                            );
                    }

                    // With no registered column name, the default geometry column name is used for
                    // unregistering.
                    if( Rtl.__Global.IsStringEmpty( nameColumnGeometry ) )
                        nameColumnGeometry = getCmd( 74 );

                    oGisDb.sqlQueryClose( 0 );
                }
                catch( Exception ex ) {
                    // A failed lookup clears nameTableGeometry, which skips both DROP TABLE and
                    // DROP SRS below.
                    nameTableGeometry = "";
                }
                // UNREGISTER SPATIAL column
                try {
                    // Template 43 has an unquoted schema slot, so SQL NULL is passed when the
                    // schema is empty and a quoted schema otherwise.
                    if( Rtl.__Global.IsStringEmpty( strSchema ) )
                        oGisDb.sqlExec( Rtl.__Global.Format(
                                        getCmd( 43 ),
                                        "NULL",
                                        strName,
                                        nameColumnGeometry
                        ) );
                    else
                        oGisDb.sqlExec( Rtl.__Global.Format(
                                        getCmd( 43 ),
                                        "'" + strSchema + "'",
                                        strName,
                                        nameColumnGeometry
                        ) );
                }
                catch( Exception ex ) {
                }

                // DROP TABLE's
                try {
                    // The table is dropped only when the lookup succeeded; the template's
                    // IF_EXISTS macro lets the dialect tolerate a missing table.
                    if ( !Rtl.__Global.IsStringEmpty ( nameTableGeometry ) )
                    oGisDb.sqlExec( Rtl.__Global.Format(
                                    getCmd( 3 ),
                                    TableGeometry
                    ) );
                }
                catch( Exception ex ) {
                }

                // DROP SRS
                try {
                    // The SRS dropped is whatever nameSRS holds, from the last connect or table
                    // creation on this instance.
                    if ( !Rtl.__Global.IsStringEmpty ( nameTableGeometry ) )
                    oGisDb.sqlExec( Rtl.__Global.Format(
                                    getCmd( 41 ),
                                    nameSRS
                    ) );
                }
                catch( Exception ex ) {
                }
            }
            finally {
                // Commits all drop steps, whether or not they succeeded.
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        ///   Set a field value of the current record.
        /// </summary>
        /// <param name="_id">request cursor id</param>
        /// <param name="_name">field name</param>
        /// <param name="_val">field value</param>
        protected internal virtual void macroTableSetField(
            int _id,
            string _name,
            object _val
        )
        {
            // Field writes are ignored in read-only mode.
            if( IsReadOnly )
                return;

            // Known, non-FileFormat fields are written under their export name and new width;
            // anything else, such as the row-id column, is written under the given name with width
            // 1.
            int idx = FindField( _name );
            try
            {
                if( ( idx >= 0 ) &&
                    ( !FieldInfo( idx ).FileFormat )
                ) {
                    oGisDb.sqlTableSetField(
                        _id,
                        FieldInfo( idx ).ExportName,
                        _val,
                        FieldInfo( idx ).NewWidth
                    ) ;
                }
                else {
                    oGisDb.sqlTableSetField(
                        _id,
                        _name,
                        _val,
                        1
                    ) ;
                }
            }
            catch( Exception ex ) {
                // Rethrows the original exception to the caller.
                throw;
            }
        }

        /// <summary>
        ///   Delete a shape from the table.
        /// </summary>
        /// <param name="_uid">uid of the shape</param>
        protected internal virtual void macroShapeDelete(
            long _uid
        )
        {
            // Deleting is a no-op in read-only mode.
            if( IsReadOnly )
                return;

            try
            {
                // Deletes by row id from the geometry table; errors are swallowed, so a failed or
                // missing delete is not reported.
                oGisDb.sqlExec( Rtl.__Global.Format( getCmd( 30 ),
                                                     TableGeometry,
                                                     getCmd( 73 ), _uid
                                          ) );
            }
            catch( Exception ex ) {
            }
        }

        /// <inheritdoc/>
        protected internal override void macroShapeUpdate(
            DRAROVEL_Shape _shp,
            bool _import
        )
        {
            int i ;
            DRAROVEL_FieldInfo fieldInfo ;
            object fieldVal;
            long newUid;
            String fieldGeo;

            // No-op in read-only mode; otherwise the whole write runs in one update transaction.
            if( IsReadOnly )
                return ;
            // The commit in the finally block runs after success and after the final failure
            // alike.
            oGisDb.sqlTransactUpdateStart();
            try
            {
                // Up to nine attempts; each failure refreshes lastUid, so an import retry gets a
                // fresh uid.
                int retry = 9;
                while( retry > 0 )
                {
                    try
                    {
                        if( _import ) {
                            // On import, MAX(row id) is read only once per update session, then
                            // every attempt adds one, e.g. a table maximum of 41 gives uids 42,
                            // 43, and so on.
                            if ( lastUid < 0 )
                                lastUid = macroUidLast();
                                lastUid = lastUid + 1;
                            newUid = lastUid ;
                            // A new record is appended only on the first attempt; retries refill
                            // the same record.
                            if( retry == 9 ) {
                            sqlTableAppend( 0, TableGeometry ) ;
                            }
                        }
                        else {
                            // Non-import writes update the existing row with the shape's own uid.
                            newUid = _shp.Uid ;
                            sqlTableOpenWrite( 0, TableGeometry, getCmd( 73 ),
                                               newUid
                                             );
                        }
                        // The row id is set first, then the geometry through the subclass, then
                        // the attribute fields.
                        macroTableSetField( 0, getCmd( 73 ), newUid ) ;

                        sqlTableSetGeometry( 0, getCmdGEOMETRY(), _shp );

                        if( Fields.Count > 0 ) {
                        for( i = 0; i < Fields.Count; i++ ) {
                            // Only fields that already have a column are written.
                            if( ( FieldInfo( i ).Flags &
                                  DRAROVEL_FieldInfoFlags.Saved ) == 0
                            )
                                continue ;

                            fieldInfo = FieldInfo( i );
                            fieldVal   = _shp.GetFieldEx( fieldInfo.NewName );

                            // When updating, only fields changed on the shape are written; on
                            // import every saved field is written.
                            if( !_import && !_shp.IsFieldModified( fieldInfo.NewName ) )
                                continue ;

                            fieldVal   = _shp.GetFieldEx( fieldInfo.NewName );
                            switch( fieldInfo.FieldType )
                            {
                               case DRAROVEL_FieldType.String:
                                // Null strings are passed through as null; other values are
                                // converted to text first.
                                if( Rtl.__Global.VarIsNull ( fieldVal ) )
                                {
                                    macroTableSetField( 0,
                                                        fieldInfo.NewName,
                                                        fieldVal
                                                      ) ;
                                }
                                else
                                {
                                   fieldGeo    = Rtl.__Global.VarToString( fieldVal ) ;
                                   macroTableSetField( 0,
                                                       fieldInfo.NewName,
                                                       fieldGeo
                                                     ) ;
                                }
                                break ;
                            case DRAROVEL_FieldType.Date:
                                macroTableSetField( 0,
                                                    fieldInfo.NewName,
                                                    fieldVal
                                                  ) ;
                                break ;
                            case DRAROVEL_FieldType.Boolean:
                                macroTableSetField( 0,
                                                    fieldInfo.NewName,
                                                    fieldVal
                                                  ) ;
                                break ;
                            case DRAROVEL_FieldType.Number:
                                macroTableSetField( 0,
                                                    fieldInfo.NewName,
                                                    fieldVal
                                                  ) ;
                                break ;
                            case DRAROVEL_FieldType.Float:
                                macroTableSetField( 0,
                                                    fieldInfo.NewName,
                                                    fieldVal
                                                  ) ;
                                break ;
                            // Other field types throw, which the catch below treats as a failed
                            // attempt.
                            default:
                                throw new EGIS_Exception(
                                    __Global.GIS_RS_ERR_WRONGFIELD, "", 0
                            ) ;
                            } // case
                            }
                        }

                        // The record is posted through the subclass; attempts count as successful
                        // only when this returns.
                        sqlTablePost( 0 );
                        retry = 0;
                    }
                    catch( Exception ex ) {
                        retry--;
                        // After the last attempt the error goes to the caller, once the finally
                        // block has committed.
                        if( retry <= 0 )
                            throw;

                        // A random pause between attempts reduces repeated clashes with other
                        // writers.
                        Rtl.__Global.Sleep( Rtl.__Global.GetRandom( 100 ) );

                        // lastUid becomes the higher of the table maximum and the base layer's
                        // value, and the next import attempt adds one to it.
                        lastUid = GetLastUid();
                    }
                }
            }
            finally {
                oGisDb.sqlTransactUpdateCommit();
            }
        }


        /// <summary>
        ///   Read the last uid stored in the table.
        /// </summary>
        /// <returns>last uid or 0</returns>
        protected internal virtual long macroUidLast(
                                       )
        {
            // Reads MAX(row id) from the geometry table through template 9.
            oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                 getCmd( 9 ),
                                 TableGeometry ),
                                 0
            ) ;
            try {
                try {
                    var fld = oGisDb.sqlQueryGetField( getCmd( 10 ), 0 ) ;
                    // An empty table gives NULL, which counts as 0; any read or conversion error
                    // also gives 0.
                    if( Rtl.__Global.VarIsNull( fld ) ) {
                        return 0;
                    }
                    else {
                        return Rtl.__Global.VarToInt64( fld );
                    }
                }
                catch( Exception ex ) {
                    return 0;
                }
            }
            finally {
                // The MAX query is closed on every path, including the early returns.
                oGisDb.sqlQueryClose( 0 );
            }
        }


        /// <summary>
        ///   Calculate a new uid.
        /// </summary>
        /// <returns>new uid</returns>
        protected internal virtual long macroUidNew(
                                       )
        {
            long uid ;

            // Takes the next uid after the current maximum, e.g. 41 gives 42 and an empty table
            // gives 1; nothing is written, so nothing is reserved.
            uid = macroUidLast() + 1;

            return uid ;
        }

        /// <summary>
        ///   Reserve a new uid by appending an empty record.
        /// </summary>
        /// <returns>reserved uid or -1</returns>
        protected internal virtual long macroUidReserve(
                                        )
        {
            long uid ;
            bool fEx;
            int i ;
            DRAROVEL_FieldInfo fieldInfo ;
            // -1 is returned in read-only mode.
            long result = -1 ;

            if( IsReadOnly )
                return result ;

            fEx = false ;

            // Starts an update session; the finally block closes the table handles through
            // macroUpdateEnd.
            macroUpdateStart();
            try
            {
                uid = -1;
                int retry = 9;
                while( retry > 0 )
                {
                    try
                    {
                        // The first attempt uses macroUidNew; after a failure uid is set to the
                        // refreshed lastUid, and the next attempt adds one.
                        if( uid < 0 )
                            uid = macroUidNew();
                        else
                            uid++;
                        // The record is appended only on the first attempt; later attempts rewrite
                        // the same record.
                        if( retry == 9 ) {
                        sqlTableAppend( 0, TableGeometry );
                }
                        // The uid and empty values for every saved field are written, so the
                        // reserved row has all columns set.
                        macroTableSetField( 0, getCmd( 73 ), uid );

                        for( i = 0; i < Fields.Count; i++ ) {
                            if( ( FieldInfo( i ).Flags &
                                  DRAROVEL_FieldInfoFlags.Saved
                                ) == 0
                            )
                                continue ;
                            fieldInfo = FieldInfo( i );
                            macroTableSetField( 0, fieldInfo.NewName,
                                                Rtl.__Global.Unassigned()
                                              );
                        }

                        // The geometry is set to SQL NULL directly through oGisDb rather than
                        // through the subclass geometry writer.
                        oGisDb.sqlTableSetGeometry( 0, getCmdGEOMETRY(),
                                                    "NULL",
                                                    null
                                                  );

                        // Posting the empty row is what reserves the uid in the table.
                        sqlTablePost( 0 );
                        retry = 0;
                    }
                    catch( Exception ex ) {
                        // After nine failures the error is rethrown; otherwise there is a random
                        // pause and a refreshed uid.
                        if( !fEx )
                        {
                            retry--;
                            if( retry <= 0 )
                                throw;

                            Rtl.__Global.Sleep( Rtl.__Global.GetRandom( 100 ) );

                            lastUid =
                                GetLastUid();
                                uid = lastUid;
                            }
                        else break;
                        }
                }

                // The uid of the row that was posted.
                result = uid;

            }
            finally {
                // Closes the table handles whether the reservation succeeded or failed.
                macroUpdateEnd() ;
            }

            return result ;
        }

        /// <summary>
        ///   Update an entry of the SQL dialect list.
        /// </summary>
        /// <param name="_name">entry name</param>
        /// <param name="_value">entry value</param>
        protected internal void updateDialectList(
            string _name,
            string _value
        ) {
            int i ;

            // Dialect entries are name=value pairs; an entry whose value equals its name is
            // removed rather than stored.
            i = FSQLDialectList.IndexOfName( _name );
            if( i != -1 ) {
                // An existing entry is replaced, e.g. ("ST_GEOMETRY","ST_POINT") stores
                // ST_GEOMETRY=ST_POINT.
                if( _name != _value ) {
                    FSQLDialectList[i]  = _name + "=" + _value ;
                }
                else {
                    // A value equal to the name deletes the entry, restoring the unmapped macro.
                    FSQLDialectList.Delete( i ) ;
                }
            }
            else {
                // A missing entry is added only when it maps to something different.
                if( _name != _value ) {
                    FSQLDialectList.Add( _name + "=" + _value ) ;
                }
            }
        }

        /// <summary>
        ///   Prepare layer name representation.
        /// </summary>
        protected internal void parseConfigLayerName()
        {
            DRAROVEL_Tokenizer tokl ;

            tokl = new DRAROVEL_Tokenizer();

            try {
                // Splits the configured Table text using ';' and ' ' as the tokenizer's arguments.
                tokl.ExecuteEx( Table, ';', ' ' );

                // An empty result or an empty first token is rejected as a bad Layer parameter.
                if( ( tokl.Result.Count == 0 ) ||
                    ( Rtl.__Global.IsStringEmpty( tokl.Result[0] ) )
                )
                    throw new EGIS_Exception(
                        __Global.GIS_RS_ERR_BADPARAM, "Layer", 0
                    );

                // The first token is the table name and the second the schema, both upper-cased;
                // e.g. "roads;gis" gives ROADS and GIS, and the catalog stays empty in every case.
                switch( tokl.Result.Count ) {
                    case 1 :
                        strName    = Rtl.__Global.UpperCase( tokl.Result[0] );
                        strSchema  = "";
                        strCatalog = "";
                        break;
                    case 2:
                        strName    = Rtl.__Global.UpperCase( tokl.Result[0] );
                        strSchema  = Rtl.__Global.UpperCase( tokl.Result[1] );
                        strCatalog = "";
                        break;
                    case 3:
                        strName    = Rtl.__Global.UpperCase( tokl.Result[0] );
                        strSchema  = Rtl.__Global.UpperCase( tokl.Result[1] );
                        strCatalog = "";
                        break;
                }

                // Without a schema, the connection's current schema is queried (template 6) and
                // used, trimmed and upper-cased.
                if( Rtl.__Global.IsStringEmpty( strSchema ) )
                {
                    oGisDb.sqlQueryOpen( getCmd( 6 ),
                                         0
                    ) ;
                    try {
                        if( Rtl.__Global.IsStringEmpty( strSchema ) )
                            strSchema = Rtl.__Global.Trim(
                                        Rtl.__Global.UpperCase(
                                          Rtl.__Global.VarToString( oGisDb.sqlQueryGetField( getCmd( 67 ), 0 ) )
                                        )
                                       );
                    }
                    finally {
                        oGisDb.sqlQueryClose( 0 ) ;
                    }
                }

                // Feature data and geometry share one table named after the parsed name.
                nameTableGeometry = strName;
                nameTableFeatures = strName;
            }
            finally {
                // The tokenizer is released on every path.
                object obj = tokl ;
                Rtl.__Global.FreeObject( ref obj );
                tokl = null ;
            }
        }

        /// <summary>
        ///   Read the structure of the layer table.
        /// </summary>
        protected internal void macroQueryStructure()
        {
            // Fields are rebuilt from the table's columns each time.
            Fields.Clear() ;

            try {
                // "WHERE 1=0" returns no rows but still exposes the column list.
                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                     getCmd( 20 ),
                                     TableFeatures,
                                     "1=0"
                                   ),
                                     0
                                   ) ;
                // sqlQueryStructure reports columns through macroAddField, passing the uid and
                // geometry column names.
                oGisDb.sqlQueryStructure( nameColumnFeaUid,
                                          nameColumnGeometry,
                                          macroAddField
                                        ) ;
                oGisDb.sqlQueryClose( 0 ) ;
            }
            catch( Exception ex ) {
                // A failed read leaves the fields empty rather than raising.
                oGisDb.sqlQueryClose( 0 ) ;
            }

            // prepareColumnsNames returns the cached list when columnsNames is already set, so the
            // select list is only built while it is empty.
            columnsNames = prepareColumnsNames() ;
            ReadFieldRules() ;
        }

        /// <summary>
        /// Add the field to the structure of the layer.
        /// </summary>
        /// <param name="_uidname">
        ///   name of "uid" column
        /// </param>
        /// <param name="_name">
        ///   field name
        /// </param>
        /// <param name="_type">
        ///   field type
        /// </param>
        /// <param name="_width">
        ///   field width
        /// </param>
        /// <param name="_decimal">
        ///   field decimal count
        /// </param>
        /// <param name="_saved">
        ///  indicates if the field should be included in the column list.
        /// </param>
        /// <param name="_binary">
        ///   native, internal datatype of column in database
        /// </param>
        protected internal void macroAddField(
            string _uidname,
            string _name,
            DRAROVEL_FieldType _type,
            int _width,
            int _decimal,
            bool _saved = true,
            int _binary = 0)
        {
            // Columns named like the row-id or geometry column, ignoring case, are not added as
            // fields.
            if( ( Rtl.__Global.CompareText( _name, getCmdGEOUID( 0 ) ) == 0 ) ||
                ( Rtl.__Global.CompareText( _name, getCmd( 74 ) ) == 0 )
            )
                return;

            // AddFieldInternal appends, so the field just added is the last one in Fields.
            AddFieldInternal( _name, _type, _width, _decimal, _saved, _binary );

            // rest will be done automatically
            if( Rtl.__Global.CompareText( _name, _uidname ) == 0 )
                if( Fields.Count > 0 )
                {
                    // When the column matches a different uid column name, the field added last is
                    // hidden, read-only, FileFormat and marked as the uid field; with _uidname
                    // equal to command 73 those columns already returned above.
                    DRAROVEL_FieldInfo fld;
                    fld = FieldInfo(Fields.Count - 1);
                    fld.FileFormat = true ;
                    fld.ReadOnly   = true ;
                    fld.Hidden     = true ;
                    fld.IsUID      = true;
                }
        }

        /// <summary>
        ///   Fetch the record of a given uid.
        /// </summary>
        /// <param name="_uid">uid of the record</param>
        /// <param name="_cursor">request cursor id</param>
        /// <returns>true if the query was reopened</returns>
        protected internal virtual bool macroFetchRecord(
            long _uid,
            int _cursor
        ) {
            bool requery;

            // The query is reopened unless the cursor already stands on the requested row.
            requery = true ;

            // The current row is reused when its uid equals _uid, e.g. a cursor on row 42 asked
            // for 42 returns false.
            if ( !oGisDb.sqlQueryEof( _cursor ) )
                if ( Rtl.__Global.VarToInt32( sqlQueryGetGEOUID( _cursor ) ) == _uid )
                    requery = false ;

            if ( requery )
            {
                // Otherwise the cursor's query slot is closed and reopened on template 21 for that
                // single uid.
                oGisDb.sqlQueryClose( _cursor ) ;
                oGisDb.sqlQueryOpen ( Rtl.__Global.Format(
                                         getCmd( 21 ),
                                         TableGeometry ,
                                         getCmd( 73 )  ,
                                         _uid
                                      ), _cursor
                                    ) ;
            }
            // True means the query was reopened.
            return requery ;
        }

        /// <inheritdoc/>
        protected internal override object getFieldInternal( long _uid,
                                                             string _name,
                                                             int _cursor
                                                           )
        {
            // The lock keeps the shared query slot stable while it is repositioned and read.
            lockThread() ;
            object result;
            try{
                // Negative uids return Unassigned without touching the database.
                if( _uid < 0 )
                {
                    result = Rtl.__Global.Unassigned();
                    return result ;
                }

                // Positions the cursor's query on the record, reopening it only when needed.
                macroFetchRecord( _uid, _cursor ) ;

                if( !oGisDb.sqlQueryEof( _cursor ) )
                    try {
                        // A missing column or read error gives Unassigned rather than an
                        // exception.
                        result = oGisDb.sqlQueryGetField( _name,
                                                               _cursor
                                                              );
                    }
                    catch( Exception ex ) {
                        result = Rtl.__Global.Unassigned();
                    }
                else result = Rtl.__Global.Unassigned();
            }
            finally {
                // The lock is released even after the early return for a negative uid.
                unlockThread();
            }
            return result;
        }

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            DRAROVEL_Extent ext ;

            // Runs before base.setUp, and the R-tree is switched off because spatial filtering is
            // done by the database.
            __Global.EnableEnterprise( this ) ;

            FUseRTree = false;

            base.setUp() ;

            // Clearing the flag lets prepareInternalCS compute again for this session.
            preparedInternalCS = false;

            // Connecting fills the names that the queries below depend on.
            macroConnect();

            // The same registration lookup as in macroConnect, here to confirm the layer exists
            // and to read its coordinate system.
            if( Rtl.__Global.IsStringEmpty( strCatalog ) )
                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 4 ),
                                         strCatalog,
                                         strSchema,
                                         strName
                                     ),
                                     0
                ) ;
            else
                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 4 ),
                                         Rtl.__Global.Format(
                                             getCmd( 63 ),
                                             strCatalog
                                         ),
                                         strSchema,
                                         strName
                                     ),
                                     0
                ) ;
            // An unregistered layer closes the query and fails with LAYERNOEXIST, naming the
            // configured table.
            if( oGisDb.sqlQueryEof( 0 ) ) {
                oGisDb.sqlQueryClose( 0 );
                throw new EGIS_Exception(
                    __Global.GIS_RS_ERR_LAYERNOEXIST,
                    Table, 0
                );
            }

            {
                // Same rule as macroConnect: SRS text when present, otherwise SetCSByEPSG(0).
                object wkt = oGisDb.sqlQueryGetField( getCmd( 71 ), 0 );
                if( !Rtl.__Global.VarIsNull ( wkt ) &&
                    !Rtl.__Global.VarIsEmpty( wkt )
                )
                {
                    SetCSByWKT( Rtl.__Global.VarToString( wkt ) );
                }
                else SetCSByEPSG( 0 );
            }

            oGisDb.sqlQueryClose( 0 );

            // Each bound comes from its own aggregate query; a NULL bound, as in an empty table,
            // takes the GisNoWorld value for that side.
            try {
                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 11 ),
                                         nameColumnGeometry, TableGeometry
                                     ),
                                     0
                ) ;
                try {
                    // Each aggregate is read by its alias, and each query is closed in a finally
                    // block before the next opens.
                    object xmin = oGisDb.sqlQueryGetField( getCmd( 12 ), 0 ) ;
                    if( Rtl.__Global.VarIsNull ( xmin ) ||
                        Rtl.__Global.VarIsEmpty( xmin )
                    )
                        ext.XMin = __Global.GisNoWorld().XMin;
                    else
                        ext.XMin = Rtl.__Global.VarToDouble( xmin );
                }
                finally {
                    oGisDb.sqlQueryClose( 0 );
                }

                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 15 ),
                                         nameColumnGeometry, TableGeometry
                                     ),
                                     0
                ) ;
                try {
                    object xmax = oGisDb.sqlQueryGetField( getCmd( 16 ), 0 ) ;
                    if( Rtl.__Global.VarIsNull ( xmax ) ||
                        Rtl.__Global.VarIsEmpty( xmax )
                    )
                        ext.XMax = __Global.GisNoWorld().XMax;
                    else
                        ext.XMax = Rtl.__Global.VarToDouble( xmax );
                }
                finally {
                    oGisDb.sqlQueryClose( 0 );
                }

                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 13 ),
                                         nameColumnGeometry, TableGeometry
                                     ),
                                     0
                ) ;
                try {
                    object ymin = oGisDb.sqlQueryGetField( getCmd( 14 ), 0 ) ;
                    if( Rtl.__Global.VarIsNull ( ymin ) ||
                        Rtl.__Global.VarIsEmpty( ymin )
                    )
                        ext.YMin = __Global.GisNoWorld().YMin;
                    else
                        ext.YMin = Rtl.__Global.VarToDouble( ymin );
                }
                finally {
                    oGisDb.sqlQueryClose( 0 );
                }

                oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                         getCmd( 17 ),
                                         nameColumnGeometry, TableGeometry
                                     ),
                                     0
                ) ;
                try {
                    object ymax = oGisDb.sqlQueryGetField( getCmd( 18 ), 0 ) ;
                    if( Rtl.__Global.VarIsNull ( ymax ) ||
                        Rtl.__Global.VarIsEmpty( ymax )
                    )
                        ext.YMax = __Global.GisNoWorld().YMax;
                    else
                        ext.YMax = Rtl.__Global.VarToDouble( ymax );
                }
                finally {
                    oGisDb.sqlQueryClose( 0 );
                }

                // The extent is set only after all four bounds were read.
                Extent = ext ;
            }
            catch( Exception ex ) {
                // Any failure in the four queries leaves the layer with the GisNoWorld extent.
                Extent = __Global.GisNoWorld() ;
            }

            // Reads the field structure now that the table names are known.
            macroQueryStructure();

            fixGEOUID = -1;

            FFileInfo = "IBM DB2 Spatial Extender SQL Vector Coverage (TTKLS)";
        }

        /// <inheritdoc/>
        protected internal override int cursorOpen(
        )
        {
            // Slot numbers come from the base class; cursorSql grows to match and slots are never
            // reused by index here.
            int result;
            lockThread();
            try
            {
                // The base class chooses the cursor slot number.
                result = base.cursorOpen()        ;
                // The array grows to hold the new slot, e.g. length 2 and slot 2 give length 3;
                // new slots start with default values.
                if ( result >= ( ( cursorSql != null ) ? cursorSql.Length : 0 ) )
                    Array.Resize( ref cursorSql, result + 1 ) ;

                cursorSql [result].curInUse          = true;

                // Each cursor gets its own empty shape objects so cursors do not share geometry
                // holders.
                cursorSql [result].currPoint         = new DRAROVEL_ShapePoint      ( null, null, false, -1, null ) ;
                cursorSql [result].currMultipoint    = new DRAROVEL_ShapeMultiPoint ( null, null, false, -1, null ) ;
                cursorSql [result].currArc           = new DRAROVEL_ShapeArc        ( null, null, false, -1, null ) ;
                cursorSql [result].currPolygon       = new DRAROVEL_ShapePolygon    ( null, null, false, -1, null ) ;
                // Both join switches start off; GetShape sets disableJoinPrimary around its
                // requery.
                cursorSql [result].disableJoinPrimary= false ;
                cursorSql [result].disableJoin       = false ;


                // Only slots above 1 are opened on oGisDb here.
                if ( result > 1 )
                    oGisDb.cursorOpen( result ) ;
            }
            finally { unlockThread(); }

            return result;
        }

        /// <inheritdoc/>
        protected internal override void cursorClose(
            int _cursor
        ) {

            // Locked like cursorOpen, since both change cursorSql.
            lockThread() ;
            try {
                cursorSql[_cursor].curInUse      = false ;
                // Each shape holder is freed and the value left in obj is stored back cast to its
                // type.
                object obj = cursorSql[_cursor].currPoint ;
                Rtl.__Global.FreeObject( ref obj ) ;
                cursorSql[_cursor].currPoint = obj as DRAROVEL_ShapePoint ;
                obj = cursorSql[_cursor].currMultipoint ;
                Rtl.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currMultipoint = obj as DRAROVEL_ShapeMultiPoint ;
                obj = cursorSql[_cursor].currArc ;
                Rtl.__Global.FreeObject( ref obj ) ;
                cursorSql[_cursor].currArc = obj as DRAROVEL_ShapeArc ;
                obj = cursorSql[_cursor].currPolygon ;
                Rtl.__Global.FreeObject( ref obj ) ;
                cursorSql[_cursor].currPolygon = obj as DRAROVEL_ShapePolygon ;

                // Trailing unused slots are cut off, e.g. used, unused, unused shrinks to length
                // 1; scanning stops at the first slot still in use from the end.
                for( int i = ( ( cursorSql != null ) ? cursorSql.Length : 0 ) - 1; i >= 0; --i ) {
                    if( !cursorSql[i].curInUse )
                        Array.Resize( ref cursorSql, i ) ;
                    else
                        break ;
                 }

                // Slots above 0 are also closed on oGisDb, provided it still exists.
                if( ( _cursor > 0 ) &&
                    ( oGisDb != null )
                )
                    oGisDb.cursorClose( _cursor ) ;

                // The base class releases its own part of the cursor last.
                base.cursorClose( _cursor )  ;
            }
            finally { unlockThread() ; }
        }

        /// <inheritdoc/>
        protected internal override void cursorFirst(
            int _cursor,
            bool _viewerCS,
            DRAROVEL_Extent _extent,
            string _query,
            DRAROVEL_Shape _shape,
            string _de9im,
            bool _skipDeleted
        )
        {
            // The whole cursor setup runs under the lock; all failures inside are turned into EOF.
            lockThread();
            try {
            // Code pages are copied to the layer and to oGisDb before any row is read.
            iCodePage     = CodePage     ;
            iJoinCodePage = JoinCodePage ;
            oGisDb.iCodePage = iCodePage;

            // Clears any shape left from a previous walk.
            cursorSql[_cursor].currShape = null ;

            // An empty request gives an empty cursor without a query.
            if( __Global.GisIsNoWorld( _extent ) )
            {
                cursorSql[_cursor].isEof = true ;
                return ;
            }

            try
            {
                // With server-side relations the base gets no shape or pattern and its candidate
                // list is cleared, since ST_Relate in the SQL does that filtering.
                if( isDe9iOnServerSide )
                {
                    base.cursorFirstInternal( _cursor,
                                          _viewerCS,
                                          _extent,
                                          _query,
                                          null,
                                          "",
                                          _skipDeleted
                                        ) ;
                    cursorState[_cursor].curCandidates.Clear() ;
                }
                else
                {
                    // With client-side relations the base keeps the shape and pattern, and
                    // prepareCandidates fills the candidate list.
                    base.cursorFirstInternal( _cursor,
                                          _viewerCS,
                                          _extent,
                                          _query,
                                          _shape,
                                          _de9im,
                                          _skipDeleted
                                    )      ;

                    prepareCandidates( _cursor ) ;
                }

                // The attribute filter is the cursor's query with dialect macros expanded and
                // GIS_UID replaced by the row-id column.
                String filter  = __Global.ExpandSQLMacros(
                                    cursorState[_cursor].curQuery,
                                    FSQLDialectList
                                ) ;
                filter         = __Global.ReplaceSQLToken(
                                    filter,
                                    "GIS_UID",
                                    getCmdGEOUID( 1 )
                                 ) ;

                // fullSearch is set when the filter uses any of these GIS_* tokens; such a filter
                // is not sent to SQL and is checked by isInScope in cursorNext instead.
                cursorSql[_cursor].fullSearch = __Global.TestSQLTokens(
                                                    filter,
                                                    "GIS_UID"
                                                    +"\r\nGIS_SELECTED"
                                                    +"\r\nGIS_HIDDEN"
                                                    +"\r\nGIS_AREA"
                                                    +"\r\nGIS_LENGTH"
                                                    +"\r\nGIS_COORD_Z"
                                                    +"\r\nGIS_COORD_M"
                                                    +"\r\nGIS_NOW"
                                                    +"\r\nGIS_MIN_X"
                                                    +"\r\nGIS_MIN_Y"
                                                    +"\r\nGIS_MIN_Z"
                                                    +"\r\nGIS_MIN_M"
                                                    +"\r\nGIS_MAX_X"
                                                    +"\r\nGIS_MAX_Y"
                                                    +"\r\nGIS_MAX_Z"
                                                    +"\r\nGIS_MAX_M"
                                                    +"\r\nGIS_CENTER_X"
                                                    +"\r\nGIS_CENTER_Y"
                                                    +"\r\nGIS_CENTER_Z"
                                                    +"\r\nGIS_CENTER_M"
                                                    +"\r\nGIS_CENTROID_X"
                                                    +"\r\nGIS_CENTROID_Y"
                                                    +"\r\nGIS_NUM_PARTS"
                                                    +"\r\nGIS_NUM_POINTS"
                                                    +"\r\nGIS_AGGREGATED_COUNT"
                                                    +"\r\nGIS_AGGREGATED_VALUE"
                                                    +"\r\nGIS_SHAPE_TYPE"
                                                    +"\r\nGIS_VIEWER_SCALE"
                                                    +"\r\nGIS_VIEWER_LEVEL"
                                                ) ;
                // A filter that mentions "db." is also evaluated on the client.
                if( Rtl.__Global.Pos( "db.", filter ) >= 0 )
                    cursorSql[_cursor].fullSearch = true ;


                if ( JoinPrimary == null )
                   JoinPrimary = "";

                String orderBy;
                if ( ( cursorSql[_cursor].disableJoinPrimary ) ||
                     ( Rtl.__Global.IsStringEmpty( JoinPrimary ) ) ||
                     ( Rtl.__Global.CompareText    ( JoinPrimary, "GIS_UID" ) == 0 ) ||
                     ( Rtl.__Global.CompareText    ( JoinPrimary, getCmdGEOUID( 0 ) ) == 0 ) ||
                     ( Rtl.__Global.CompareText    ( JoinPrimary, getCmdGEOUID( 1 ) ) == 0 )
                )
                    orderBy = " ORDER BY " + getCmdGEOUID( 1 );
                else
                    orderBy = " ORDER BY " + JoinPrimary ;

                DRAROVEL_Extent extent;
                bool rawArea;

                // A spatial window goes into the SQL only when a real extent was requested and it
                // covers less than a quarter of the layer's area, e.g. 40×40 = 1600 on a 100×100
                // layer is under 2500 and uses the window, while 60×60 is not.
                if( !__Global.GisIsWholeWorld( cursorState[_cursor].curRawExtent  ) &&
                    !__Global.GisIsNoWorld   ( cursorState[_cursor].curRawExtent  )
                )
                    rawArea = ( __Global.GisExtentArea( cursorState[_cursor].curExtent  ) <
                                __Global.GisExtentArea( Extent                        ) / 4
                              ) ;
                else
                    rawArea = false;

                string batchSpatial ;
                string batchSpatialW;
                // Server-side relate applies only when a shape and a DE-9IM pattern were both
                // given.
                if ( isDe9iOnServerSide
                     && ( _shape != null )
                     && ( !Rtl.__Global.IsStringEmpty ( _de9im ) )
                )
                {
                    // The relate shape is sent as WKT with the layer's srId, which is 0 when SRS
                    // creation failed.
                    batchSpatialW = Rtl.__Global.Format(
                                    "<#DB2GSE#>.ST_GeomFromWKT('%s',%d)",
                                    _shape.ExportToWKT(),
                                    srId
                    );
                    String de9pattern = _de9im;
                    // Short patterns are padded with '*' to nine characters, e.g. "T*F" gets six
                    // stars and becomes "T*F******".
                    for( int i = 1 ; i <= ( 9 - _de9im.Length ) ; i++ )
                        de9pattern += "*";

                    batchSpatial = Rtl.__Global.Format(
                                   "<#DB2GSE#>.ST_Relate(%s,%s,'%s')=1",
                                   nameColumnGeometry ,
                                   batchSpatialW      ,
                                   de9pattern
                    );
                }
                else {
                    batchSpatial = "";
                    batchSpatialW= "" ;
                }

                // Whole-world or large requests use templates 26 to 29 with no window; small ones
                // use 22 to 25 with an envelope window.
                if( __Global.GisIsWholeWorld( cursorState[_cursor].curRawExtent  ) ||
                    !rawArea
                  )
                {
                    // Per branch: an empty or client-side filter drops the filter slot, and an
                    // empty relate string drops that slot, giving four templates.
                    if ( Rtl.__Global.IsStringEmpty( filter ) ||
                         cursorSql[_cursor].fullSearch
                       )
                     if ( !Rtl.__Global.IsStringEmpty ( batchSpatial ) )
                         oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                              getCmd( 26 ),
                                              columnsNames, nameColumnGeometry,
                                              nameColumnGeometry,
                                              TableGeometry,
                                              batchSpatial
                                          ),
                                          _cursor
                                  ) ;
                     else
                         oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                              getCmd( 27 ),
                                              columnsNames, nameColumnGeometry,
                                              nameColumnGeometry,
                                              TableGeometry
                                          ),
                                          _cursor
                                  ) ;
                     else if ( !Rtl.__Global.IsStringEmpty( batchSpatial ) )
                         oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                              getCmd( 28 ),
                                              columnsNames, nameColumnGeometry,
                                              nameColumnGeometry,
                                              TableGeometry,
                                              batchSpatial,
                                              filter
                                  ),
                                  _cursor
                                  ) ;
                     else
                         oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                              getCmd( 29 ),
                                              columnsNames, nameColumnGeometry,
                                              nameColumnGeometry,
                                              TableGeometry,
                                              filter
                                  ),
                                  _cursor
                                  ) ;
                }
                else
                {
                    // The window is clipped to ±1e37 before its bounds are formatted into the
                    // LINESTRING.
                    extent = __Global.GisCommonExtent(
                                cursorState[_cursor].curExtent    ,
                                __Global.GisExtent(   -1e+37,
                                                      -1e+37,
                                                       1e+37,
                                                       1e+37
                                )
                            );

                    // Same four-way choice as above, with the window corners and srId added to
                    // each template.
                    if ( Rtl.__Global.IsStringEmpty( filter ) ||
                         cursorSql[_cursor].fullSearch
                       )
                     if ( !Rtl.__Global.IsStringEmpty ( batchSpatial ) )
                       oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                      getCmd( 22 ),
                                      columnsNames, nameColumnGeometry,
                                      nameColumnGeometry,
                                      TableGeometry,
                                      nameColumnGeometry, Rtl.__Global.DotFloatToStr( extent.XMin ),
                                      Rtl.__Global.DotFloatToStr( extent.YMin ),
                                      Rtl.__Global.DotFloatToStr( extent.XMax ),
                                      Rtl.__Global.DotFloatToStr( extent.YMax ),
                                      srId,
                                      batchSpatial
                                  ),
                                  _cursor
                                  ) ;
                     else
                       oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                      getCmd( 23 ),
                                      columnsNames, nameColumnGeometry,
                                      nameColumnGeometry,
                                      TableGeometry,
                                      nameColumnGeometry, Rtl.__Global.DotFloatToStr( extent.XMin ),
                                      Rtl.__Global.DotFloatToStr( extent.YMin ),
                                      Rtl.__Global.DotFloatToStr( extent.XMax ),
                                      Rtl.__Global.DotFloatToStr( extent.YMax ),
                                      srId
                                  ),
                                  _cursor
                             ) ;
                     else if ( !Rtl.__Global.IsStringEmpty( batchSpatial ) )
                       oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                      getCmd( 24 ),
                                      columnsNames, nameColumnGeometry,
                                      nameColumnGeometry,
                                      TableGeometry,
                                      nameColumnGeometry, Rtl.__Global.DotFloatToStr( extent.XMin ),
                                      Rtl.__Global.DotFloatToStr( extent.YMin ),
                                      Rtl.__Global.DotFloatToStr( extent.XMax ),
                                      Rtl.__Global.DotFloatToStr( extent.YMax ),
                                      srId,
                                      batchSpatial,
                                      filter
                                  ),
                                  _cursor
                                  ) ;
                     else
                       oGisDb.sqlQueryOpen( Rtl.__Global.Format(
                                      getCmd( 25 ),
                                      columnsNames, nameColumnGeometry,
                                      nameColumnGeometry,
                                      TableGeometry,
                                      nameColumnGeometry, Rtl.__Global.DotFloatToStr( extent.XMin ),
                                      Rtl.__Global.DotFloatToStr( extent.YMin ),
                                      Rtl.__Global.DotFloatToStr( extent.XMax ),
                                      Rtl.__Global.DotFloatToStr( extent.YMax ),
                                      srId,
                                      filter
                                  ),
                                  _cursor
                                  ) ;
                }

                // isFirst makes the next cursorNext read the current row without moving first.
                cursorSql[_cursor].isEof      = false ;
                cursorSql[_cursor].isFirst    = true  ;
                // Loads the first matching shape right away so cursorShape is ready after
                // cursorFirst.
                cursorNext( _cursor )       ;
            }
            catch( Exception ex ) {
                  // Any failure while building or opening the query gives an empty cursor rather
                  // than an exception.
                  cursorSql[_cursor].isEof  = true ;
            }
            }
           finally { unlockThread() ; }
        }

        /// <inheritdoc/>
        protected internal override void cursorNext(
            int _cursor = 0
        ) {
            int  i ;
            lockThread();
            try {
            try {
                        // Counts rows read in this call so the progress check runs every 1000
                        // rows.
                        i         = 0 ;
            while( !cursorEof( _cursor ) )
            {
              i++ ;
              // improve responsibility
              if( ( i % 1000 == 0 ) &&
                  ( HourglassShake() )
              ) {
                  // When HourglassShake returns true, the walk stops with no current shape but
                  // without setting EOF.
                  cursorSql[_cursor].currShape = null ;
                  break ;
              }

              // Cleared before each read so a skipped row leaves no stale shape.
              cursorSql[_cursor].currShape = null ;

              // The first call after cursorFirst reads the current row; later calls move forward
              // one row first.
              if( !oGisDb.sqlQueryEof( _cursor ) &&
                  !cursorSql[_cursor].isFirst
              )
                  oGisDb.sqlQueryMoveNext( _cursor ) ;

              cursorSql[_cursor].isFirst = false ;

              if( !oGisDb.sqlQueryEof( _cursor ) )
              {
                  // readShape fills the current shape from the row; a null result moves on to the
                  // next row.
                  readShape( _cursor ) ;

                  if( cursorSql[_cursor].currShape == null )
                      continue ;
              }

              // When the SQL rows run out, shapes come from the base candidate list; when that is
              // also empty the cursor reaches EOF.
              if( cursorSql[_cursor].currShape == null ) {
                  cursorSql[_cursor].currShape
                                        = nextCandidate( _cursor )     ;
                  if( cursorSql[_cursor].currShape == null ) {
                      cursorSql[_cursor].isEof = true ;
                      return ;
                  }
              }

              // Every shape returned is passed to removeCandidate, whether it came from SQL or
              // from the candidate list.
              removeCandidate( _cursor,
                               cursorSql[_cursor].currShape
                             ) ;

              // Deleted shapes are skipped when the cursor asked to skip them.
              if( ( cursorState[_cursor].curSkipDeleted ) &&
                  ( cursorSql[_cursor].currShape.IsDeleted )
              )
                  continue ;

              // isInScope is checked only when SQL alone could not decide: an editable shape, a
              // client-side filter, a spatial or relation shape, or painting with a non-zero
              // SmartSize; otherwise SQL's result is accepted.
              if( ( cursorSql[_cursor].currShape.IsEditable ||
                    cursorSql[_cursor].fullSearch ||
                    ( cursorState[_cursor].curShape != null ) ||
                    ( cursorState[_cursor].curRelShape != null ) ||
                    ( ( Viewer != null ) && ( Viewer.Ref.InPaint ) &&
                      ( cursorSql[_cursor].currShape.SmartSize != 0 )
                    )
                  ) &&
                  ( !isInScope( cursorSql[_cursor].currShape,
                              _cursor
                   ))
              )
                  continue ;

              // Returns with the accepted shape left in currShape.
              return ;
            }
            }
            catch( Exception ex ) {
                  // Errors while reading end the walk as EOF.
                  cursorSql[_cursor].isEof  = true ;
            }
            }
            finally { unlockThread() ; }
        }

        /// <inheritdoc/>
        protected internal override bool cursorEof(
            int _cursor = 0
        ) {
            // Reflects only the SQL cursor flag; the base class state is not consulted.
            return cursorSql[_cursor].isEof ;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_Shape cursorShape(
            int _cursor = 0
        ) {
            // The SQL cursor's shape wins; the base class answers only when no row shape is set.
            if( cursorSql[_cursor].currShape != null )
                return cursorSql[_cursor].currShape ;

            return base.cursorShape( _cursor ) ;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        #endregion

        //=========================================================================
        #region public methods

        /// <inheritdoc/>
        public override void Build(
            string _path,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            DRAROVEL_DimensionType _dim
        )
        {
            DRAROVEL_LayerSqlDb2Abstract layer ;

            // The base class builds first; nothing more is done in read-only mode.
            base.Build( _path, _extent, _type, _dim ) ;

            if( IsReadOnly )
                return ;

            // With a path, a temporary instance of the same concrete type does the DDL; without
            // one, this layer does it on its own connection.
            if( !Rtl.__Global.IsStringEmpty( _path ) ) {
                // Activator.CreateInstance gives a new object of the runtime type, so subclass
                // overrides of the macro steps apply to it.
                layer = Activator.CreateInstance( GetType() ) as DRAROVEL_LayerSqlDb2Abstract ;
                // The temporary layer gets this layer's SQL parameters, coordinate system,
                // password callback, SQL event and the new path.
                layer.FSQLParameters.Assign( FSQLParameters ) ;
                try {
                    layer.CS          = CS ;
                    layer.FOnPassword = FOnPassword ;
                    layer.Path        = _path ;
                    layer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent ;
                    // Requested dimension and shape type are added to what the temporary layer
                    // already supports and become its defaults.
                    layer.SupportedDimensions = layer.SupportedDimensions | _dim ;
                    layer.DefaultDimension    = _dim ;
                    layer.SupportedShapes     = layer.SupportedShapes | _type ;
                    layer.DefaultShapeType    = _type ;

                    // Z and M flags follow the requested dimension; XY clears both.
                    if( _dim == DRAROVEL_DimensionType.XYZM ) {
                        layer.hasElevation = true ;
                        layer.hasMeasure   = true ;
                    }
                    else if( _dim == DRAROVEL_DimensionType.XYZ ) {
                        layer.hasElevation = true ;
                    }
                    else if( _dim == DRAROVEL_DimensionType.XYM ) {
                        layer.hasMeasure   = true ;
                    }
                    else {
                        layer.hasElevation = false ;
                        layer.hasMeasure   = false ;
                    }

                    // Offsets and scales are computed on this instance, from its own Extent, and
                    // then copied to the temporary layer.
                    prepareInternalCS( null, _type ) ;
                    layer.idxGridSize1 = idxGridSize1 ;
                    layer.idxGridSize2 = idxGridSize2 ;
                    layer.idxGridSize3 = idxGridSize3 ;
                    layer.falseX       = falseX ;
                    layer.falseY       = falseY ;
                    layer.scaleXY      = scaleXY ;
                    layer.falseZ       = falseZ ;
                    layer.scaleZ       = scaleZ ;
                    layer.falseM       = falseM ;
                    layer.scaleM       = scaleM ;

                    // Connecting reads any existing registration before the drop and create steps
                    // below.
                    layer.macroConnect() ;
                    try {
                        // Master creation and dropping an old table may fail without stopping the
                        // build; only macroTableCreate failures propagate.
                        try {
                            layer.macroMasterCreate() ;
                        }
                        catch( Exception ex ) {
                        }
                        try {
                            layer.macroTableDrop() ;
                        }
                        catch( Exception ex ) {
                        }
                        layer.macroTableCreate( _extent, _type ) ;
                    }
                    finally {
                        // The temporary layer is disconnected and freed even if table creation
                        // fails.
                        layer.macroDisconnect() ;
                    }
                }
                finally {
                    object obj = layer ;
                    Rtl.__Global.FreeObject( ref obj ) ;
                    layer = null ;
                }
            }
            else {
                // Without a path nothing is dropped, so an existing table is kept and creation
                // steps that clash are ignored inside macroTableCreate.
                macroConnect() ;
                try {
                    try {
                        macroMasterCreate() ;
                    }
                    catch( Exception ex ) {
                    }
                    macroTableCreate( _extent, _type ) ;
                }
                finally {
                    macroDisconnect() ;
                }
            }
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(
            DRAROVEL_LayerVector _layer,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            string _scope,
            DRAROVEL_Shape _shape,
            string _de9im,
            bool _truncated
        )
        {
            int            maxNameLength ;
            DRAROVEL_Shape     shp ;
            DRAROVEL_Shape     shpTmp ;
            DRAROVEL_ShapeType shapeType ;
            bool           first ;
            // Counts shapes read from the source, used only for the progress check.
            uint           shapeNo = 0 ;
            long           endUid ;
            bool           abort   = false ;
            string         oldViewFeatures ;

            // Read-only layers and a null source do nothing.
            if( IsReadOnly )
                return ;
            if( _layer == null )
                return ;

            // The source's last uid is the upper bound given to progress reports.
            endUid    = _layer.GetLastUid() ;
            Extent    = _layer.Extent ;
            shapeType = _type ;
            first     = true ;
            // An Unknown requested type falls back to the source's default type for filtering
            // shapes.
            if( shapeType == DRAROVEL_ShapeType.Unknown )
                shapeType = _layer.DefaultShapeType ;

            RaiseBusyPrepare( _layer,
                              Rtl.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name )
                            ) ;
            // ViewFeatures is cleared during the import and restored from this copy in the outer
            // finally block.
            oldViewFeatures = FViewFeatures ;
            try {
                try {
                    // Any existing layer is dropped first; failures here, such as a missing table,
                    // are ignored.
                    macroConnect() ;
                    macroTableDrop() ;
                    macroDisconnect() ;
                }
                catch( Exception ex ) {
                }

                // The source's coordinate system and extent shape the new SRS through
                // prepareInternalCS.
                fset_CS( _layer.CS ) ;
                prepareInternalCS( _layer, shapeType ) ;
                ViewFeatures = "" ;
                // The table is rebuilt at this layer's own Path; Build then uses a temporary layer
                // for the DDL.
                Build( Path, __Global.GisNoWorld(), shapeType, _layer.DefaultDimension ) ;

                // Dimension and shape-type settings are copied from the source after Build.
                SupportedDimensions = SupportedDimensions | _layer.DefaultDimension ;
                DefaultDimension    = _layer.DefaultDimension ;
                SupportedShapes     = _layer.SupportedShapes | _type ;
                DefaultShapeType    = _type ;

                if( DefaultDimension == DRAROVEL_DimensionType.XYZM ) {
                    hasElevation = true ;
                    hasMeasure   = true ;
                }
                else if( DefaultDimension == DRAROVEL_DimensionType.XYZ ) {
                    hasElevation = true ;
                }
                else if( DefaultDimension == DRAROVEL_DimensionType.XYM ) {
                    hasMeasure   = true ;
                }
                else {
                    hasElevation = false ;
                    hasMeasure   = false ;
                }

                // Reconnecting reloads the registration of the freshly built table.
                macroConnect() ;
                ViewFeatures = "" ;
                Fields.Clear() ;
                // Fields come from the source, are cut to the column name limit, and are created
                // through macroTableAlter before any row is written.
                ImportStructure( _layer ) ;
                try {
                    maxNameLength = Rtl.__Global.StrToInt( getCmd( 60 ) ) ;
                }
                catch( Exception ex ) {
                    maxNameLength = 16 ;
                }
                PrepareExportFieldNames( maxNameLength ) ;
                macroTableAlter( this ) ;
                // The field structure is exported before the rows are written.
                ExportStructureToFLD() ;

                macroUpdateStart() ;
                // Batch mode brackets the whole row loop; macroEndBatchMode runs in the finally
                // block.
                macroBeginBatchMode() ;
                try {
                    DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
                    try {
                        while( en.MoveNext() ) {
                            shp    = en.GetCurrent() ;
                            // PrepareExportShape converts each shape to this layer's coordinate
                            // system and clips it to _extent when _truncated; null means nothing
                            // to write.
                            shpTmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
                            if( shpTmp != null ) {
                                try {
                                    // Only live shapes of the chosen type are written, or any type
                                    // when the type is Unknown.
                                    if( ( !shpTmp.IsDeleted ) &&
                                        ( ( shpTmp.ShapeType == shapeType ) ||
                                          ( shapeType == DRAROVEL_ShapeType.Unknown )
                                        )
                                    ) {
                                        // The layer extent starts from the first written shape and
                                        // grows with each one after it.
                                        if( first ) {
                                            Extent = shpTmp.Extent ;
                                            first  = false ;
                                        }
                                        else
                                            Extent = __Global.GisMaxExtent( Extent, shpTmp.Extent ) ;

                                        // Import mode gives each shape a new uid above the table
                                        // maximum rather than its source uid.
                                        macroShapeUpdate( shpTmp, true ) ;
                                    }
                                }
                                finally {
                                    // The converted copy is freed only when it is a different
                                    // object from the source shape.
                                    if( shp != shpTmp ) {
                                        object obj = shpTmp ;
                                        Rtl.__Global.FreeObject( ref obj ) ;
                                        shpTmp = null ;
                                    }
                                }
                            }

                            // Progress runs when the counter is 1, 101, 201 and so on; a true
                            // result from RaiseBusyShake stops the import.
                            if( shapeNo % 100 == 1 ) {
                                abort = RaiseBusyShake( _layer, shp.Uid, endUid ) ;
                                if( abort )
                                    break ;
                            }
                            shapeNo++ ;
                        }
                    }
                    finally {
                        object obj = en ;
                        Rtl.__Global.FreeObject( ref obj ) ;
                        en = null ;
                    }
                }
                finally {
                    // The type is recorded and handles are closed even after an abort or error.
                    macroMasterUpdate( Extent, shapeType, "", DRAROVEL_DimensionType.XY ) ;
                    macroUpdateEnd() ;
                    macroEndBatchMode() ;
                    FIsModified = false ;
                }
            }
            finally {
                // The layer is reset and reopened from the database, with ViewFeatures restored;
                // errors here are ignored so the busy state is always released.
                try {
                    macroDisconnect() ;
                    Items.Clear() ;
                    Fields.Clear() ;
                    FIsModified  = false ;
                    FIsOpened    = false ;
                    ViewFeatures = oldViewFeatures ;
                    Open() ;
                }
                catch( Exception ex ) {
                }
                RaiseBusyRelease( _layer ) ;
            }
        }

        /// <inheritdoc/>
        public override void MergeLayerEx(
            DRAROVEL_LayerVector _layer,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            string _scope,
            DRAROVEL_Shape _shape,
            string _de9im,
            bool _truncated,
            bool _restrict
        )
        {
            int            maxNameLength ;
            DRAROVEL_Shape     shp ;
            DRAROVEL_Shape     shpTmp ;
            DRAROVEL_ShapeType shapeType ;
            bool           first ;
            uint           shapeNo ;
            long           endUid ;
            bool           abort = false ;

            // Read-only layers and a null source do nothing; unlike ImportLayerEx, the table is
            // kept and rows are added.
            if( IsReadOnly )
                return ;
            if( _layer == null )
                return ;

            // The connection opened here is not closed by this method.
            macroConnect() ;

            endUid = _layer.GetLastUid() ;
            Extent = Extent ;
            // The extent restarts from the first merged shape only when the current extent is the
            // whole world; otherwise it is widened.
            if( __Global.GisIsWholeWorld( Extent ) )
                first = true ;
            else
                first = false ;
            shapeNo   = 0 ;
            shapeType = _type ;

            RaiseBusyPrepare( _layer,
                              Rtl.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name )
                            ) ;
            try {
                try {
                    // Template 60 gives the column name limit, with 16 when it does not parse.
                    maxNameLength = Rtl.__Global.StrToInt( getCmd( 60 ) ) ;
                }
                catch( Exception ex ) {
                    maxNameLength = 16 ;
                }
                // Both layers' export names are cut to the same limit before the structures are
                // merged.
                PrepareExportFieldNames( maxNameLength ) ;
                _layer.PrepareExportFieldNames( maxNameLength, this != _layer ) ;
                // MergeStructure brings the source's fields into this layer; _restrict is passed
                // through.
                MergeStructure( _layer, _restrict, true ) ;

                macroUpdateStart() ;
                try {
                    // The same convert, filter, write and progress loop as ImportLayerEx, with
                    // each shape written under a new uid.
                    DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
                    try {
                        while( en.MoveNext() ) {
                            shp    = en.GetCurrent() ;
                            shpTmp = shp.PrepareExportShape( CS, _extent, _truncated, true ) ;
                            if( shpTmp != null ) {
                                try {
                                    if( ( !shpTmp.IsDeleted ) &&
                                        ( ( shpTmp.ShapeType == shapeType ) ||
                                          ( shapeType == DRAROVEL_ShapeType.Unknown )
                                        )
                                    ) {
                                        if( first ) {
                                            Extent = shpTmp.Extent ;
                                            first  = false ;
                                        }
                                        else
                                            Extent = __Global.GisMaxExtent( Extent, shpTmp.Extent ) ;

                                        macroShapeUpdate( shpTmp, true ) ;
                                    }
                                }
                                finally {
                                    if( shp != shpTmp ) {
                                        object obj = shpTmp ;
                                        Rtl.__Global.FreeObject( ref obj ) ;
                                        shpTmp = null ;
                                    }
                                }
                            }

                            if( shapeNo % 100 == 1 ) {
                                abort = RaiseBusyShake( _layer, shp.Uid, endUid ) ;
                                if( abort )
                                    break ;
                            }
                            shapeNo++ ;
                        }
                    }
                    finally {
                        object obj = en ;
                        Rtl.__Global.FreeObject( ref obj ) ;
                        en = null ;
                    }
                }
                finally {
                    // Records the shape type and closes handles whatever the loop outcome.
                    macroMasterUpdate( Extent, shapeType, Table, DRAROVEL_DimensionType.XY ) ;
                    macroUpdateEnd() ;
                    FIsModified = false ;
                }
            }
            finally {
                RaiseBusyRelease( _layer ) ;
            }
        }

        /// <inheritdoc/>
        public override Rtl.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            string         name ;
            int            geomType ;
            DRAROVEL_ShapeType shapeType ;
            // The list is returned even when reading it fails, holding whatever rows were read.
            Rtl.TList<DRAROVEL_LayerInfo> result = new Rtl.TList<DRAROVEL_LayerInfo>() ;

            try {
                // Connects, reads every registration row through template 5, and disconnects in
                // the finally block.
                macroConnect() ;
                try {
                    try {
                        oGisDb.sqlQueryOpen( getCmd( 5 ), 0 ) ;
                        while( !oGisDb.sqlQueryEof( 0 ) ) {
                            // Columns are read by position: 0 is the table name and 1 the geometry
                            // type code.
                            name     = Rtl.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) ;
                            geomType = Rtl.__Global.VarToInt32 ( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) ;
                            // Codes 7, 3 or 9, and 5 or 11 give MultiPoint, Arc and Polygon; every
                            // other code, including unknown ones, is listed as Point.
                            switch( geomType ) {
                                case 7 :
                                    shapeType = DRAROVEL_ShapeType.MultiPoint ;
                                    break ;
                                case 3 :
                                case 9 :
                                    shapeType = DRAROVEL_ShapeType.Arc ;
                                    break ;
                                case 5 :
                                case 11 :
                                    shapeType = DRAROVEL_ShapeType.Polygon ;
                                    break ;
                                default :
                                    shapeType = DRAROVEL_ShapeType.Point ;
                                    break ;
                            }
                            result.Add( new DRAROVEL_LayerInfo( name,
                                                            DRAROVEL_RegisteredLayerType.Vector,
                                                            shapeType
                                                          )
                                      ) ;
                            // Rows are read until EOF; an error ends the loop and keeps the rows
                            // read so far.
                            oGisDb.sqlQueryMoveNext( 0 ) ;
                        }
                    }
                    catch( Exception ex ) {
                    }
                }
                finally {
                    oGisDb.sqlQueryClose( 0 ) ;
                    macroDisconnect() ;
                }
            }
            catch( EGIS_Exception e ) {
                // Layer exceptions from connecting are logged, not thrown; other exception types
                // reach the caller.
                DRAROVEL_Logger.AsError( __Global.GetClassName( this ), e.Message ) ;
            }

            return result ;
        }

        /// <inheritdoc/>
        public override void RevertShapes()
        {
            base.RevertShapes() ;

            // Current shapes are cleared in cursor slots 0 and 1, which must already exist.
            for( int i = 0; i <= 1; i++ )
                cursorSql[i].currShape = null ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape GetShape(
            long _uid,
            int _cursor
        )
        {
            DRAROVEL_Shape result ;

            // The search runs under the lock because it moves the cursor.
            lockThread() ;
            try {
                // The base class answers first; only when it returns null is the database
                // searched.
                result = base.GetShape( _uid, _cursor ) ;
                if( result != null )
                    return result ;

                // The cursor's current shape is returned when it already has the uid.
                if( ( cursorShape( _cursor ) != null ) &&
                    ( cursorShape( _cursor ).Uid == _uid )
                )
                    return cursorShape( _cursor ) ;

                // Rows come in row-id order, so the search reads forward until it finds the uid or
                // passes it.
                while( !cursorEof( _cursor ) ) {
                    cursorNext( _cursor ) ;
                    if( cursorShape( _cursor ) != null ) {
                        if( cursorShape( _cursor ).Uid == _uid )
                            return cursorShape( _cursor ) ;
                        if( cursorShape( _cursor ).Uid > _uid )
                            break ;
                    }
                    else
                        break ;
                }

                // The cursor is restarted on a uid range with disableJoinPrimary set, which is
                // cleared again in the finally block.
                cursorSql[_cursor].disableJoinPrimary = true ;
                try {
                    // The range covers uid to uid+100, e.g. 500 gives 500 to 600, so nearby shapes
                    // asked for next can be found by the forward scan.
                    cursorFirst( _cursor, false, __Global.GisWholeWorld(),
                                 Rtl.__Global.Format( getCmd( 58 ),
                                                      "GIS_UID", _uid,
                                                      "GIS_UID", _uid + 100
                                                    ),
                                 null, "", true
                               ) ;
                }
                finally {
                    cursorSql[_cursor].disableJoinPrimary = false ;
                }

                // Returns the shape only when the requery's first shape has the uid; otherwise the
                // null from the base class is returned.
                if( ( cursorShape( _cursor ) != null ) &&
                    ( cursorShape( _cursor ).Uid == _uid )
                )
                    return cursorShape( _cursor ) ;
            }
            finally {
                unlockThread() ;
            }

            return result ;
        }

        /// <inheritdoc/>
        public override long GetLastUid()
        {
            long uid ;
            long result ;

            lockThread() ;
            try {
                // The highest of the table's MAX(row id) and the base class's own last uid.
                uid    = macroUidLast() ;
                result = base.GetLastUid() ;
                if( uid > result )
                    result = uid ;
            }
            finally {
                unlockThread() ;
            }

            return result ;
        }

        /// <inheritdoc/>
        public override long GetNewUid()
        {
            lockThread() ;
            try {
                // A new uid comes from inserting an empty row under the lock, so the returned uid
                // is already taken in the table; -1 when read-only.
                return macroUidReserve() ;
            }
            finally {
                unlockThread() ;
            }
        }

        /// <inheritdoc/>
        public override void SaveData()
        {
            int        i ;
            DRAROVEL_Shape shp ;
            bool       first ;
            uint       shapeNo = 0 ;
            int        shapesCount ;
            bool       abort   = false ;
            bool       done ;

            // Field rules are saved before the read-only check, so they are stored even for
            // read-only layers.
            SaveFieldRules() ;

            if( IsReadOnly )
                return ;

            // Code pages are set before any row is written.
            iCodePage     = CodePage ;
            iJoinCodePage = JoinCodePage ;

            // The item count is taken once, before the loop.
            shapesCount = Items.Count ;

            RaiseBusyPrepare( this,
                              Rtl.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name )
                            ) ;
            try {
                // Connecting first, then macroTableAlter creates or changes columns before any row
                // is written.
                macroConnect() ;
                macroTableAlter( this ) ;
                first = true ;
                ExportStructureToFLD() ;

                done = false ;
                macroUpdateStart() ;
                try {
                    // Only modified items are written: deleted ones by row id, others through
                    // macroShapeUpdate in update mode.
                    for( i = 0; i < shapesCount; i++ ) {
                        shp = Items[i] ;
                        if( !shp.IsModified )
                            continue ;

                        if( shp.IsDeleted ) {
                            macroShapeDelete( shp.Uid ) ;
                        }
                        else {
                            // A whole-world or empty extent is replaced by the first saved shape's
                            // extent, then each saved shape widens it.
                            if( first ) {
                                if( __Global.GisIsNoWorld( Extent ) ||
                                    __Global.GisIsWholeWorld( Extent )
                                )
                                    Extent = shp.Extent ;
                                first = false ;
                            }
                            Extent = __Global.GisMaxExtent( Extent, shp.Extent ) ;
                            macroShapeUpdate( shp, false ) ;

                            // Progress is counted over saved shapes and reports the item position;
                            // a true result from RaiseBusyShake stops the loop.
                            shapeNo++ ;
                            if( shapeNo % 100 == 1 ) {
                                abort = RaiseBusyShake( this, i + 1, shapesCount ) ;
                                if( abort )
                                    break ;
                            }
                        }
                    }
                    // done stays false after an abort or an error.
                    done = !abort ;
                }
                finally {
                    // The type is recorded (when a shape was saved) and the pending items are
                    // dropped only after a full save; an aborted save keeps them.
                    if( done ) {
                        if( !first )
                            macroMasterUpdate( Extent, DefaultShapeType, Table, DRAROVEL_DimensionType.XY ) ;
                        Items.Clear() ;
                    }
                    // Whatever happened, handles are closed, the structure is reread, and the
                    // candidate lists and current shapes of cursors 0 and 1 are reset.
                    macroUpdateEnd() ;
                    macroQueryStructure() ;
                    FIsModified = false ;

                    for( i = 0; i <= 1; i++ ) {
                        prepareCandidates( i ) ;
                        cursorSql[i].currShape = null ;
                    }
                }
            }
            finally {
                RaiseBusyRelease( this ) ;
            }

            // The base class finishes the save after this layer's own steps.
            base.SaveData() ;
        }

        /// <inheritdoc/>
        public override int DormantGain()
        {
            // Returns 0 when dormant mode is off, otherwise a fixed gain of 1.
            if( DormantMode == DRAROVEL_LayerDormantMode.Off )
                return 0 ;

            return 1 ;
        }

        /// <inheritdoc/>
        public override void Dormant()
        {
            base.Dormant() ;

            // After the base class goes dormant, query slot 0 and both table slots are closed.
            oGisDb.sqlQueryClose( 0 ) ;
            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Every instance returns the single shared metaclass object.
            return MetaClass.Instance ;
        }

        #endregion

        //=========================================================================
        #region public properties

        /// <summary>
        ///   Name of the master table.
        /// </summary>
        public string TableMaster
        {
            // Returns command 61, computed on each access.
            get { return fget_TableMaster() ; }
        }

        /// <summary>
        ///   Layer name as given in the configuration.
        /// </summary>
        public string TableConfig
        {
            get { return FTableConfig ; }
        }

        /// <summary>
        ///   Name of the geometry table.
        /// </summary>
        public string TableGeometry
        {
            // Schema-qualified each time it is read, so it follows the current strSchema and
            // nameTableGeometry.
            get { return fget_TableGeometry() ; }
        }

        /// <summary>
        ///   Name of the features table.
        /// </summary>
        public string TableFeatures
        {
            get { return fget_TableFeatures() ; }
        }

        #endregion

        //=========================================================================
        #region protected inner classes

        #pragma warning disable 1591

        /// <summary>
        /// Internal cursor structure.
        /// </summary>
        public struct T_cursorSql_LayerSqlDb2
        {
            public bool curInUse;                                              // if true cursor in use

            /// <summary>
            /// True right after cursorFirst, so the next cursorNext reads the current row without
            /// moving first.
            /// </summary>
            public bool isFirst;
            /// <summary>
            /// Set when both the SQL rows and the candidates are used up, or after an error;
            /// cursorEof reads only this flag.
            /// </summary>
            public bool isEof;
            /// <summary>
            /// Set by GetShape during its uid-range requery.
            /// </summary>
            public bool disableJoinPrimary;
            public bool disableJoin;
            /// <summary>
            /// Set when the filter needs client-side evaluation; the filter is then left out of the
            /// SQL and shapes go through isInScope.
            /// </summary>
            public bool fullSearch;

            public DRAROVEL_Shape currShape;                                       // current shape
            /// <summary>
            /// One holder object per shape type per cursor, created in cursorOpen and freed in
            /// cursorClose.
            /// </summary>
            public DRAROVEL_ShapePoint currPoint;
            public DRAROVEL_ShapeArc currArc;
            public DRAROVEL_ShapePolygon currPolygon;
            public DRAROVEL_ShapeMultiPoint currMultipoint;
        } ;

        /// <summary>
        /// Metaobject describing class behaviour.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            /// <summary>
            /// Metaobject describing class behaviour.
            /// </summary>
            public readonly static MetaClass Instance ;

            /// <summary>
            /// Create an instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                // The single instance is created once by the static constructor.
                Instance = new MetaClass() ;
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlDb2Abstract ) ;
            }

            /// <inheritdoc/>
            public override object @new()
            {
                // This layer type is abstract, so the metaclass cannot create it.
                throw new Exception( "abstract method" ) ;
            }
        } ;

        #pragma warning restore 1591

        #endregion

        //=========================================================================
        #region private

        internal bool readParamFloat(
            string _name,
            out double _val,
            double _def
        ) {
            // A present value is parsed with a dot decimal separator and returns false; an absent
            // or empty one gives the default and returns true, e.g. a missing "ScaleXY" gives 1
            // and true.
            if( !Rtl.__Global.IsStringEmpty( FSQLParameters.get_Values( _name ) ) ) {
                _val = Rtl.__Global.DotStrToFloat ( FSQLParameters.get_Values( _name ) );
                return false ;
            }
            else {
                _val = _def ;
                return true ;
            }
        }

        internal string copyLeft(
            string a,
            int b
        ) {
            // Returns the first b characters; empty input or b ≤ 0 gives "", and b ≥ length gives
            // the whole string.
            int len ;
            len = ( a != null ) ? a.Length : 0 ;
            if( ( len == 0 ) ||
                ( b <= 0 )
            )
                return "";

            if( b >= len )
                return a;

            return Rtl.__Global.Copy( a, 1, b );
        }

        internal string trimRight(
            string _source,
            char _trimChar
        ) {
            int i ;
            // i walks back from the last index while the character equals _trimChar, never going
            // below index 1.
            i = ( ( _source != null ) ? _source.Length : 0 ) - 1 ;
            while( ( i >= 1 ) &&
                   ( _source[i] == _trimChar )
            )
                i-- ;


            // Returns the first i characters, e.g. "12.500" with '0' stops at index 3 and gives
            // "12.".
            return copyLeft( _source, i );
        }

        internal double calcScaleXY(
            double a,
            double b
        )  {
            double c;
            double d;
            double result ;

            // The larger of the two maxima and its matching false origin are used, e.g. XMax 2600
            // against YMax 1800 picks X and falseX.
            if( a > b )
            {
                c = a;
                d = falseX;
            }
            else {
                c = b;
                d = falseY;
            }

            double s = 0 ;

            // The starting exponent i is the length of the text with trailing zeros trimmed, minus
            // the position of '.' in the full text.
            string trimmed = trimRight( Rtl.__Global.FloatToStr( c ), '0' ) ;
            int i = ( ( trimmed != null ) ? trimmed.Length : 0 ) -
                    Rtl.__Global.Pos( new String( '.', 1 ),
                                       Rtl.__Global.FloatToStr( c )
                    );

            // Finds a power of ten s = 10^i for which round((c − d)·s) does not exceed 2^53; e.g.
            // c − d = 2750 and i = 2 give 275000, so s = 100 is returned.
            while ( true )
            {
                try {
                    s = Rtl.__Global.Power( 10, i );
                    // Above 2^53 the exponent is lowered by one and the test runs again.
                    if ( Rtl.__Global.RoundS( ( c - d ) * s ) >
                         Rtl.__Global.Power( 2, 53 )
                    )
                        i-- ;
                    else
                        break;
                }
                catch( Exception ex ) {
                    // If the power or rounding throws, the exponent drops and the loop stops once
                    // it reaches 0, returning the last power computed.
                    i-- ;
                    s = Rtl.__Global.Power( 10, i ) ;

                    if ( i == 0 )
                        break ;
                }
            }

            result = s ;
            return result;
        }

        internal double calcScale(
            double a,
            double b
        ) {
            double s ;
            int i ;

            // Same search as calcScaleXY, but the value and its offset are passed in directly,
            // e.g. prepareInternalCS passes ZMax and falseZ.
            string trimmed = trimRight( Rtl.__Global.FloatToStr( a ), '0' ) ;
            i = ( ( trimmed != null ) ? trimmed.Length : 0 ) -
                Rtl.__Global.Pos( new String( '.', 1 ),
                                   Rtl.__Global.FloatToStr( a )
                );
            s = 0;

            while ( true )
            {
                try
                {
                    s = Rtl.__Global.Power( 10, i );

                    // Lowers i while the scaled span a − b rounds above 2^53, e.g. a span of 220
                    // with i = 3 gives 220000, which fits, so 1000 is returned.
                    if ( Rtl.__Global.RoundS( ( a - b ) * s ) >
                         Rtl.__Global.Power( 2, 53 )
                    )
                        i-- ;
                    else
                        break;
                }
                catch( Exception ex ) {
                    // An exception lowers the exponent and stops the search at 0.
                    i-- ;
                    s = Rtl.__Global.Power( 10, i ) ;

                    if ( i == 0 )
                        break ;
                }
            }

            return s;
        }
        #endregion

    }
}
//=============================== the end =====================================
