/*
 * Stores a vector layer in a SQL Anywhere spatial table: it connects through named parameters,
 * reads the geometry catalog, builds SQL text from a numbered command list, and turns result rows
 * into shapes through per-cursor state. macroConnect has to run before any command text is used,
 * because it records the real geometry and primary-key column names in the dialect list and then
 * rebuilds the command list. Reading goes cursorOpen, cursorFirst (which picks one of eight SELECT
 * forms), then cursorNext, which calls readShape and the abstract sqlQuery methods that subclasses
 * supply. Writing goes through SaveData, ImportLayerEx or MergeLayerEx, which alter the table and
 * then call macroShapeUpdate for each shape, retrying failed writes.
 */
namespace LorlaRel.RENNORIX
{
    /*
    Common implementation of database layer (SQL Anywhere only). This is internal class for RENNORIX engine only. No help will be provided .
    */

    using System;
    using System.Text;
    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    /// Common implementation of database layer (SQL Anywhere only).
    /// This is an internal class for RENNORIX engine only. No help will be provided.
    /// </summary>
    public abstract class DRAROVEL_LayerSqlAnywhereAbstract
                                : DRAROVEL_LayerVectorSqlAbstract
    {

        #region _declarations

            /// <summary>
            /// Per-cursor reading state, kept in cursorSql at the index returned by cursorOpen.
            /// Being a struct, it is always changed in place through the array element, never
            /// through a copy.
            /// </summary>
            public struct T_cursorSql_LayerSqlAnywhere
            {
                /// <summary>
                /// Set by cursorOpen and cleared by cursorClose; cursorClose uses it to trim unused
                /// slots from the end of the array.
                /// </summary>
                public Boolean curInUse;
                /// <summary>
                /// True straight after cursorFirst opens the query, so the first cursorNext reads
                /// the current row instead of moving past it.
                /// </summary>
                public Boolean isFirst;
                /// <summary>
                /// The only end-of-data signal that cursorEof reports. It is set when the extent is
                /// empty, when the query fails, when cursorNext runs out of candidates, or when an
                /// exception occurs while reading.
                /// </summary>
                public Boolean isEof;
                /// <summary>
                /// Set by GetShape only while it re-runs cursorFirst, then cleared again in a
                /// finally block.
                /// </summary>
                public Boolean disableJoinPrimary;
                public Boolean disableJoin;
                /// <summary>
                /// True when the expanded filter uses one of the GIS_ pseudo-columns or contains
                /// "db.". The filter is then left out of the SQL, and cursorNext checks every row
                /// with isInScope instead.
                /// </summary>
                public Boolean fullSearch;
                /// <summary>
                /// The shape cursorShape returns. It is set to null before each read, so a null
                /// value means no row has been delivered yet.
                /// </summary>
                public DRAROVEL_Shape currShape;
                /// <summary>
                /// Reusable shape objects of each kind, created in cursorOpen and freed in
                /// cursorClose.
                /// </summary>
                public DRAROVEL_ShapePoint currPoint;
                public DRAROVEL_ShapeArc currArc;
                public DRAROVEL_ShapePolygon currPolygon;
                public DRAROVEL_ShapeMultiPoint currMultipoint;
            }
            /// <summary>
            /// Indexed by cursor number. cursorOpen grows the array to fit the cursor it opens, and
            /// cursorClose shrinks it from the end.
            /// </summary>
            protected internal T_cursorSql_LayerSqlAnywhere[] cursorSql;
        #endregion // _declarations
        #region _styling
        #endregion // _styling
        #region _properties
            /// <summary>
            /// Upper-cased "Storage" parameter. macroConnect refuses any value other than
            /// ANYWHERESPATIAL.
            /// </summary>
            protected internal String storageName;
            /// <summary>
            /// Cached column list that prepareColumnsNames builds. It is only recalculated while it
            /// is empty, which is why setUp blanks it before calling the builder.
            /// </summary>
            protected internal String columnsNames;
            /// <summary>
            /// Name of the first primary-key column of the table, or the record-number token when
            /// the table has none. This column is used as the feature UID.
            /// </summary>
            protected internal String nameColumnFeaUid;
            /// <summary>
            /// Geometry column name, taken from the catalog or from the default token.
            /// getCmdGEOMETRY returns this value.
            /// </summary>
            protected internal String nameColumnGeometry;
            protected internal String nameTableFeatures;
            protected internal String nameTableGeometry;
            /// <summary>
            /// SRS id used in spatial SQL; -1 means undefined. It comes from the "Srid" parameter
            /// or the catalog, and macroTableCreate may replace it.
            /// </summary>
            protected internal int    srId;
            /// <summary>
            /// False only when the "GeometryRelationships" parameter is "Client", compared without
            /// regard to case. When true, DE-9IM relation tests are sent to the server as
            /// ST_Relate.
            /// </summary>
            protected internal Boolean isDe9iOnServerSide;
            /// <summary>
            /// Highest UID handed out during the current update. macroUpdateStart resets it to -1,
            /// which makes macroShapeUpdate reload it from the database on the next import.
            /// </summary>
            protected internal long   lastUid;
            protected internal int    fixGEOUID;
            /// <summary>
            /// Catalog, schema and table name parsed from the layer name by parseConfigLayerName;
            /// the table name is lower-cased.
            /// </summary>
            protected internal String strCatalog;
            protected internal String strSchema;
            protected internal String strName;
            /// <summary>
            /// Raw value of the "Layer" parameter. It is used in error messages when the layer has
            /// no Path.
            /// </summary>
            internal String tableConfig;

            /// <summary>
            /// Name of the catalog table, taken from command entry 52.
            /// </summary>
            public String TableMaster
            {
                get { return fget_TableMaster(); }
            }

            public String TableConfig
            {
                get { return tableConfig; }
            }

            /// <summary>
            /// Geometry table name, prefixed with the schema when one is known.
            /// </summary>
            public String TableGeometry
            {
                get { return fget_TableGeometry(); }
            }

            public String TableFeatures
            {
                get { return fget_TableFeatures(); }
            }
        #endregion // _properties
        #region _extendedMethodRegion

            /// <summary>
            /// Returns command entry 52, the geometry-columns catalog token, not a table of this
            /// layer.
            /// </summary>
            protected internal String fget_TableMaster(
                    )
            {
                return getCmd( 52 ) ;
            }

            /// <summary>
            /// Qualifies the table with the schema when one is set. For example, schema "gis" and
            /// table "roads" give "gis.roads", while an empty schema gives "roads".
            /// </summary>
            protected internal String fget_TableGeometry(
                    )
            {
                if (!String.IsNullOrEmpty(strSchema))
                    return Format("%s.%s", strSchema, nameTableGeometry);
                else
                    return nameTableGeometry;
            }

            protected internal String fget_TableFeatures(
                    )
            {
                if (!String.IsNullOrEmpty(strSchema))
                    return Format("%s.%s", strSchema, nameTableFeatures);
                else
                    return nameTableFeatures;
            }

            /// <summary>
            /// Called by readShape with the row's UID, the layer's DefaultShapeType and the cursor.
            /// The implementation is expected to place the decoded shape in that cursor's
            /// currShape.
            /// </summary>
            protected internal abstract void sqlQueryGetGeometry( long _uid,
                                                        DRAROVEL_ShapeType _shapetype,
                                                        int _cursor ) ;
            protected internal abstract String sqlQueryNameGEOUID( int _cursor ) ;
            /// <summary>
            /// Returns the UID value of the current row on the given cursor. Both readShape and
            /// macroFetchRecord convert it to a 32-bit integer.
            /// </summary>
            protected internal abstract Object sqlQueryGetGEOUID( int _cursor ) ;

            /// <summary>
            /// Starts a new row for writing on table slot _id. macroShapeUpdate and macroUidReserve
            /// call it only on the first of their nine attempts.
            /// </summary>
            protected internal abstract void sqlTableAppend( int _id, String _table ) ;
            /// <summary>
            /// Opens the existing row whose _uidCol equals _uidVal for writing on table slot _id.
            /// macroShapeUpdate uses it when it updates shapes that are not imports.
            /// </summary>
            protected internal abstract void sqlTableOpenWrite( int _id,
                                                      String _table,
                                                      String _uidCol,
                                                      long _uidVal ) ;
            /// <summary>
            /// Writes the shape into geometry column _name of the row that is pending on slot _id,
            /// before sqlTablePost is called.
            /// </summary>
            protected internal abstract void sqlTableSetGeometry( int _id,
                                                        String _name,
                                                        DRAROVEL_Shape _shp ) ;

            /// <summary>
            /// Lets a typed reference go through the global FreeObject, which takes an Object by
            /// reference. Whatever the global call leaves in its argument is cast back and stored
            /// in the caller's variable.
            /// </summary>
            private static void FreeObject<T>( ref T _obj ) where T : class
            {
                Object obj = _obj;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                _obj = (T)obj;
            }
        #endregion // _extendedMethodRegion

        #region ___readShape______

            /// <summary>
            /// Loads the current row of the cursor as a shape: it reads the UID, has the subclass
            /// build the geometry, and then replaces the result with whatever getEdited returns for
            /// it. A null result makes cursorNext skip the row.
            /// </summary>
            protected internal void readShape(
                int _cursor
            )
            {
                long ugeo = VarToInt32(sqlQueryGetGEOUID(_cursor));
                DRAROVEL_ShapeType stype = this.DefaultShapeType;

                sqlQueryGetGeometry(ugeo, stype, _cursor);

                cursorSql[_cursor].currShape = getEdited(cursorSql[_cursor].currShape);
            }

        #endregion // ___readShape______

        #region abstracts

            /// <summary>
            /// Returns entry 62 (the record-number token) for any _id.
            /// </summary>
            protected internal String getCmdGEOUID(int _id)
            {
                return getCmd(62);
            }
            /// <summary>
            /// Name of the geometry-type alias (entry 55) after safeName.
            /// </summary>
            protected internal String getCmdSHAPETYPE()
            {
                return safeName(getCmd(55));
            }
            /// <summary>
            /// Returns the real column name found by macroConnect, not the &lt;#GEOMETRY#&gt;
            /// token, so it is only correct after connecting.
            /// </summary>
            protected internal String getCmdGEOMETRY()
            {
                return nameColumnGeometry;
            }
            /// <summary>
            /// Entry 64 passed through safeName. The template contains two placeholders, for the
            /// WKT text and the SRS id.
            /// </summary>
            protected internal String getCmdGEOMETRY_CAST()
            {
                return safeName(getCmd(64));
            }
            #region prepareCommandList
                /// <summary>
                /// Fills FSQLCommands with SQL templates and dialect tokens, addressed by number
                /// everywhere else in the class. %s and %d are placeholders for Format, and
                /// &lt;#NAME#&gt; tokens are dialect macros. macroConnect rebuilds the list after
                /// it has updated the GEOMETRY and RECORD_NUMBER dialect entries.
                /// </summary>
                protected internal override void prepareCommandList() {
                initializeCommandList( 77 ) ;
                                                                                // // Tcreate
                    FSQLCommands[  0]= "CREATE TABLE %s (" +
                                        "<#RECORD_NUMBER#> <#INTEGER#> <#NOT NULL#>,"+
                                        "GEOMETRY <#ST_GEOMETRY#>%s,"+
                                        "PRIMARY KEY(<#RECORD_NUMBER#>))" ;
                                                                                // // TcreateSrs0
                    FSQLCommands[1] = "CREATE SPATIAL REFERENCE SYSTEM \"Default (unbounded)\" " +
                                        "IDENTIFIED BY %d " +
                                        "ORGANIZATION 'Sybase' IDENTIFIED BY %d " +
                                        "TYPE PLANAR " +
                                        "COORDINATE X UNBOUNDED " +
                                        "COORDINATE Y UNBOUNDED " +
                                        "SNAP TO GRID 0.000001 TOLERANCE 0.000001";
                                                                                // // TcreateSrsP
                    FSQLCommands[2] = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" " +
                                        "IDENTIFIED BY %d " +
                                        "ORGANIZATION '%s' IDENTIFIED BY %d " +
                                        "TYPE PLANAR " +
                                        "COORDINATE X UNBOUNDED " +
                                        "COORDINATE Y UNBOUNDED " +
                                        "SNAP TO GRID 0.00001 TOLERANCE 0.00001 " +
                                        "DEFINITION '%s'" ;
                                                                                // // TcreateSrsG
                    FSQLCommands[3] = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" " +
                                    "IDENTIFIED BY %d " +
                                    "ORGANIZATION '%s' IDENTIFIED BY %d " +
                                    "TYPE ROUND EARTH " +
                                    "ELLIPSOID SEMI MAJOR AXIS %.9f INVERSE FLATTENING %.9f " +
                                    "COORDINATE LATITUDE UNBOUNDED " +
                                    "COORDINATE LONGITUDE UNBOUNDED " +
                                    "ANGULAR UNIT OF MEASURE \"%s\" " +
                                    "DEFINITION '%s'" ;
                                                                                // // Tdrop
                    FSQLCommands[  4]= "DROP TABLE <#IF_EXISTS#> %s" ;
                                                                                // // TlistColumns
                    FSQLCommands[ 5 ]= "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND table_name='%s'" ;
                                                                                // // TlistPks
                    FSQLCommands[ 6 ]= "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND pkey='Y' AND table_name='%s'" ;
                                                                                // // TselectSrs0
                    FSQLCommands[ 7 ]= "SELECT * FROM <#ST_GEOMETRY_COLUMNS#> <#GC#>, " +
                                                "<#ST_SPATIAL_REFERENCE_SYSTEMS#> <#SR#> WHERE %s " +
                                                    "<#TABLE_SCHEMA#>='%s' AND <#TABLE_NAME#>='%s' " +
                                                     "AND <#GC#>.<#SRS_ID#>=<#SR#>.<#SRS_ID#>" ;      

                                                                                // // TselectGeometryType
                    FSQLCommands[ 8 ]= "SELECT TOP 1 %s.ST_GeometryType()" +
                                        " <#GEOMETRY_TYPE#> FROM %s";

                                                                                // // TselectGeometryColumns
                    FSQLCommands[ 9 ]= "SELECT "+
                        "<#TABLE_SCHEMA#>,"+
                        "<#TABLE_NAME#>,"+
                        "<#GEOMETRY_TYPE_NAME#> FROM <#ST_GEOMETRY_COLUMNS#>";
        
                                                                                // // TselectConfigDbSchema
                    FSQLCommands[ 10 ]= "SELECT CURRENT DATABASE <#TABLE_CATALOG#>,"+
                                        " CURRENT_USER <#TABLE_SCHEMA#>";
                                                                                // // TselectSrs1
                    FSQLCommands[ 11 ]= "SELECT * FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE "+
                                        "<#SRS_ID#>=%d";
                                                                                // // TselectSrsUndefined
                    FSQLCommands[ 12 ]= "SELECT <#SRS_ID#> FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE "+
                                        "SRS_NAME='Default (unbounded)'";
                                                                                // // TselectMaxUid
                    FSQLCommands[ 13 ]= "SELECT <#MAX#>(<#RECORD_NUMBER#>)"+ 
                                        " <#AS#> <#MAX_RECORD_NUMBERD#> FROM %s";
                    // Alias of the MAX column in command 13, which macroUidLast uses to read the
                    // result.
                    FSQLCommands[ 14 ]= "<#MAX_RECORD_NUMBERD#>";
                                                                                // // TselectExtent
                    FSQLCommands[ 15 ]= "SELECT <#MIN#>(<#GEOMETRY#>.ST_Xmin())"+  
                                        " <#XMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Xmax())"+
                                        " <#XMAX#>,<#MIN#>(<#GEOMETRY#>.ST_Ymin())"+
                                        " <#YMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Ymax())"+
                                        " <#YMAX#> FROM %s";
                    // Alias names for the extent columns of command 15. They are assigned out of
                    // index order (16 XMIN, 18 XMAX, 17 YMIN, 19 YMAX), and setUp reads them using
                    // these same indexes.
                    FSQLCommands[ 16 ]= "<#XMIN#>";
                    FSQLCommands[ 18 ]= "<#XMAX#>";
                    FSQLCommands[ 17 ]= "<#YMIN#>";
                    FSQLCommands[19 ]= "<#YMAX#>";

                                                                                // // TselectData0
                    FSQLCommands[20 ]= "SELECT * FROM %s";
                 
                                                                                // // TselectData1
                    FSQLCommands[ 21 ]= "SELECT * FROM %s WHERE %s";
                 
                                                                                // // TselectData2
                    FSQLCommands[ 22 ]= "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";
                                                                                // // TselectDirect0
                    FSQLCommands[ 23 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect("+
                                        "NEW ST_Point(%s,%s,%d),"+
                                        "NEW ST_Point(%s,%s,%d))=1"+
                                        " AND %s ORDER BY <#RECORD_NUMBER#>";
                    // Commands 23–26 select rows whose geometry intersects a rectangle given as
                    // two ST_Point corners with srId. They differ only in what follows: 23 adds
                    // one condition, 24 none, 25 a relation test and a bracketed filter, 26 only a
                    // bracketed filter.
                    FSQLCommands[ 24 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect("+
                                        "NEW ST_Point(%s,%s,%d),"+
                                        "NEW ST_Point(%s,%s,%d))=1"+
                                        " ORDER BY <#RECORD_NUMBER#>";
                    FSQLCommands[ 25 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect("+
                                        "NEW ST_Point(%s,%s,%d),"+
                                        "NEW ST_Point(%s,%s,%d))=1"+
                                        " AND %s AND (%s) ORDER BY <#RECORD_NUMBER#>";
                    FSQLCommands[ 26 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect("+
                                        "NEW ST_Point(%s,%s,%d),"+
                                        "NEW ST_Point(%s,%s,%d))=1"+
                                        " AND (%s) ORDER BY <#RECORD_NUMBER#>";
                    // Commands 27–30 are the full-table forms, without a rectangle. 27 takes one
                    // condition, 28 none, 29 a condition and a bracketed filter, 30 a single
                    // condition used for the filter. In every SELECT form the first %s is the
                    // columnsNames list that sits between the record number and the geometry.
                    FSQLCommands[27 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE %s ORDER BY <#RECORD_NUMBER#>";
                    FSQLCommands[28 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " ORDER BY <#RECORD_NUMBER#>";
                    FSQLCommands[29 ]= "SELECT <#RECORD_NUMBER#>%s"+
                                        "<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s"+
                                        " <#GEO#> WHERE %s AND (%s)"+
                                        " ORDER BY <#RECORD_NUMBER#>";
                    FSQLCommands[30 ]= "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#>"+
                                        " <#GEOMETRY#> FROM %s <#GEO#>"+
                                        " WHERE %s ORDER BY <#RECORD_NUMBER#>";
                                                                            // // TselectStreamSize
                    FSQLCommands[31 ]= "SELECT length"+ 
                                        "(cast(ST_AsText(%s) as lvarchar(%d))) %s"+ 
                                        " FROM %s "+
                                        "WHERE <#RECORD_NUMBER#>=%d";
                                                                            // // TselectStreamPart
                    FSQLCommands[32 ]= "SELECT substr"+
                                        "(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s"+ 
                                        " FROM %s "+
                        "WHERE <#RECORD_NUMBER#>=%d";
                                                                            // // TdeleteData0
                    FSQLCommands[33 ]= "DELETE FROM %s WHERE %s=%d";
                                                                            // // TupdateSetGeo
                    FSQLCommands[34 ]= "<#RECORD_NUMBER#>=:<#RECORD_NUMBER#>,"+
                                        "<#GEOMETRY#>=<#:GEOMETRY#>";
                                                                            // // TupdateSet
                    FSQLCommands[35 ]= "UPDATE %s SET %s WHERE %s=%s";
                                                                            // // TupdateParams
                    FSQLCommands[36 ]= "UPDATE %s SET %s WHERE %s=:%s";
                                                                            // // TinsertCols0
                    FSQLCommands[37 ]= "<#RECORD_NUMBER#>,<#GEOMETRY#>";
                                                                            // // TinsertCols1
                    FSQLCommands[38 ]= ":<#RECORD_NUMBER#>,:<#GEOMETRY#>";
                                                                            // // TinsertValues
                    FSQLCommands[39 ]= "INSERT INTO %s (%s) VALUES (%s)";
                                                                            // // TupdateFieldDelete
                    FSQLCommands[40 ]= "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
                                                                            // // TupdateFieldAddStr
                    FSQLCommands[41 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR#>(%d)";
                                                                            // // TupdateFieldStr
                    FSQLCommands[42 ]= "ALTER TABLE %s <#ALTER#>"+
                                        " <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
                                                                             // // TupdateFieldAddDate
                    FSQLCommands[43 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DATE#>";
                                                                             // // TupdateFieldAddBool
                    FSQLCommands[44 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#LOGICAL#>";
                                                                            // // TupdateFieldAddInt
                    FSQLCommands[45 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#INTEGER#>";
                                                                            // // TupdateFieldAddLargeInt
                    FSQLCommands[46 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#BIGINT#>";
                                                                            // // TupdateField
                    FSQLCommands[47 ]= "ALTER TABLE %s ADD "+
                                        "<#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DOUBLE#>";
                                                                            // // TfilterUid
                    FSQLCommands[48 ]= "%s=%d";
                                                                            // // TfilterUidMinMax
                    FSQLCommands[49 ]= "(%s>=%d) and (%s<=%d)";
                                                                            // // TfilterConfig0
                    FSQLCommands[50 ]= "      <#TABLE_CATALOG#>='%s' " +
                                        " AND <#TABLE_SCHEMA#>='%s' " +
                                        " AND <#TABLE_NAME#>='%s'";
                                                                            // // dialectMaxNameLength
                    FSQLCommands[51 ]= "<#MAX_NAMELENGTH#>";
                                                                            // // dialectMasterTable
                    FSQLCommands[52 ]= "<#ST_GEOMETRY_COLUMNS#>";
                                                                            // // dialectSrsTable
                    FSQLCommands[53 ]= "<#ST_SPATIAL_REFERENCE_SYSTEMS#>";
                                                                            // // dialectDatabaseFilter
                    FSQLCommands[54]= "<#TABLE_CATALOG#>='%s' AND";
                                                                            // // dialectMasterGeometryType
                    FSQLCommands[55 ]= "<#GEOMETRY_TYPE#>";
                                                                            // // dialectMasterGeometryColumn
                    FSQLCommands[56 ]= "<#COLUMN_NAME#>";
                                                                            // // dialectMasterCatalog
                    FSQLCommands[57 ]= "<#TABLE_CATALOG#>";
                                                                            // // dialectMasterSchema
                    FSQLCommands[58 ]= "<#TABLE_SCHEMA#>";
                                                                            // // dialectMasterTableName
                    FSQLCommands[59 ]= "<#TABLE_NAME#>";
                                                                            // // dialectMasterGeometryTypeEx
                    FSQLCommands[60 ]= "<#GEOMETRY_TYPE_NAME#>";
                                                                            // // dialectMasterDefinitionEx
                    FSQLCommands[61 ]= "<#DEFINITION#>";
                                                                            // // dialectFeatureUid
                    FSQLCommands[62 ]= "<#RECORD_NUMBER#>";
                                                                            // // dialectFeatureGeometry
                    FSQLCommands[63 ]= "<#GEOMETRY#>";
                                                                            // // dialectFeatureGeometryCast
                    FSQLCommands[64 ]= "<#ST_GeomFromText#>('%s',%d)";
                                                                            // // dialectInsertParamNames
                    FSQLCommands[65 ]= "<#RECORD_NUMBER#>=\r\n"+
                                        "<#GEOMETRY#>=\r\n";
                                                                            // // dialectGEOTable
                    FSQLCommands[66 ]= "<#GEO#>";
                                                                            // // dialectGeometryPoint
                    FSQLCommands[67 ]= "<#ST_POINT#>";
                                                                            // // dialectGeometryMultiPoint
                    FSQLCommands[68 ]= "<#ST_MULTIPOINT#>";
                                                                            // // dialectGeometryArc
                    FSQLCommands[69 ]= "<#ST_LINESTRING#>";
                                                                            // // dialectGeometryMultiArc
                    FSQLCommands[70 ]= "<#ST_MULTILINESTRING#>";
                                                                            // // dialectGeometryPolygon
                    FSQLCommands[71 ]= "<#ST_POLYGON#>";
                                                                            // // dialectGeometryMultiPolygon
                    FSQLCommands[72 ]= "<#ST_MULTIPOLYGON#>";
                                                                            // // dialectGeometryComplex
                    FSQLCommands[73 ]= "<#ST_GEOMETRY#>";
                                                                            // // dialectSrsIdentyfier
                    FSQLCommands[74]= "<#SRS_ID#>";
                                                                            // // dialectSrsIdentyfierEx
                    FSQLCommands[75]= "(SRID=%d)";
                    // Index templates at positions 76 and 77, above the count of 77 passed to
                    // initializeCommandList.
                    FSQLCommands[76] = "CREATE INDEX %s ON %s (%s)";
                    FSQLCommands[77] = "CREATE UNIQUE INDEX %s ON %s (%s)";
                finalizeCommandList();
                }
            #endregion //prepareCommandList
        #endregion // abstracts

        #region ___prepareParamsCommand
        /// <summary>
        /// Fills _params as a name=value list with empty values for the caller to complete. It
        /// starts with the two lines of entry 65 (the record number and the geometry), then adds
        /// one "ExportName=" line for each field that is not deleted, file-format or temporary.
        /// </summary>
        protected internal void prepareParamsCommand(
                String    _table,
                TStrings _params
            )
        {
            _params.Clear(); ;
            _params.Text = getCmd(65);

            for (Int32 i = 0; i < Fields.Count; i++)
            {
                if (FieldInfo(i).Deleted)
                    continue;
                if (FieldInfo(i).FileFormat)
                    continue;
                if (FieldInfo(i).Temporary)
                    continue;

                _params.Add(FieldInfo(i).ExportName + "=");
            }
        }
        #endregion ___prepareParamsCommand
        #region ___prepareAppendCommand______
        /// <summary>
        /// Builds an INSERT whose columns are the record-number and geometry tokens followed by the
        /// persistent fields, with a ':'-prefixed parameter for each column. Fields that are
        /// deleted, file-format or temporary are left out of both lists, so the two lists always
        /// have the same number of entries.
        /// </summary>
        protected internal String prepareAppendCommand( 
                    String   _table
                )
        {
            int          i;
            String  sCols;
            String  sVals;

            sCols = getCmd( 37 ) ; 
            sVals = getCmd( 38 ) ; 

            for (i = 0; i < Fields.Count; i++)
            {
                if (FieldInfo(i).Deleted)
                    continue;
                if (FieldInfo(i).FileFormat)
                    continue;
                if (FieldInfo(i).Temporary)
                    continue;

                // Entries 37 and 38 are never empty, so a comma always comes before the first
                // field. For a field NAME the lists end in ",NAME" and ",:NAME".
                if (!String.IsNullOrEmpty(sCols))
                    sCols += ",";
                sCols += FieldInfo(i).ExportName;

                if (!String.IsNullOrEmpty(sVals))
                    sVals += ",";
                sVals += ":" + FieldInfo(i).ExportName;
            }

            String res = Format(getCmd( 39 ),
                                _table,
                                sCols,
                                sVals
                                ) ;
            return res;
        }
        #endregion ___prepareAppendCommand______

        #region ___prepareAppendCommandEx______
        /// <summary>
        /// Builds a literal INSERT from the names and values in _params, one column for each entry,
        /// in list order. For example, entries "ID=7" and "CODE='A'" give INSERT INTO t (ID,CODE)
        /// VALUES (7,'A'). The values are inserted exactly as given, so the caller has to provide
        /// them already quoted.
        /// </summary>
        protected internal String prepareAppendCommandEx( 
                    String   _table,
                    TStrings _params
                )
        {
            int          i;
            String  sCols;
            String  sVals;

            sCols = "";
            sVals = "";

            for (i = 0; i < _params.Count; i++)
            {
                if (!String.IsNullOrEmpty(sCols))
                    sCols += ",";
                sCols += _params.get_Names(i);

                if (!String.IsNullOrEmpty(sVals))
                    sVals += ",";
                sVals += _params.get_Values(_params.get_Names(i));
            }

            String res = Format(getCmd( 39 ),
                                _table,
                                sCols,
                                sVals
                                ) ;
            return res;
        }
        #endregion ___prepareAppendCommandEx______
        #region ___prepareUpdateCommand______
        /// <summary>
        /// Builds a parameterised UPDATE on table _table, matched on _column. For the geometry
        /// table the SET clause is entry 34 (record number and geometry); for any other table it is
        /// every field that is neither deleted nor file-format, written as NAME=:NAME.
        /// </summary>
        protected internal String prepareUpdateCommand(
                    String _table,
                    String _column
                                              )
        {
            int         i;
            String sParams;

            sParams    = "";

            // Compares the text with the schema-qualified TableGeometry, so an unqualified name
            // does not match when a schema is set.
            if( _table == TableGeometry )
                sParams = getCmd( 34 ) ;
            else
                for (i = 0; i < Fields.Count; i++)
                {
                    if (FieldInfo(i).Deleted)
                        continue;
                    if (FieldInfo(i).FileFormat)
                        continue;

                    if (!String.IsNullOrEmpty(sParams))
                        sParams += ",";
                    sParams += FieldInfo(i).ExportName + "=:" + FieldInfo(i).ExportName;
                }

            String res = Format(getCmd( 36 ),
                                _table,
                                sParams,
                                _column,
                                _column
                                ) ;

            return res;
        }
        #endregion ___prepareUpdateCommand______
        #region ___prepareUpdateCommandEx______
        /// <summary>
        /// Builds a literal UPDATE from _params, skipping names that resolve to file-format fields,
        /// and uses the value stored under the record-number token as the key. For example, "ID=7"
        /// and "CODE='B'" give ... SET ID=7,CODE='B' WHERE &lt;record-number&gt;=7 when the UID
        /// entry holds 7.
        /// </summary>
        protected internal String prepareUpdateCommandEx(
                    String   _table,
                    TStrings _params
                )
        {
            int          i;
            String       sParams;
            DRAROVEL_FieldInfo fldInfo;

            sParams = "";
            for (i = 0; i < _params.Count; i++)
            {
                fldInfo = FieldInfo(FindField(_params.get_Names(i)));
                // Names that match no field are kept, because FieldInfo returned null for them.
                if (fldInfo != null && fldInfo.FileFormat)
                    continue;

                if (!String.IsNullOrEmpty(sParams))
                    sParams += ",";
                sParams += _params.get_Names(i) + "=" + _params.get_Values(_params.get_Names(i));
            }

            String res = Format(getCmd( 35 ),
                                _table,
                                sParams,
                                getCmdGEOUID( 0 ),
                                _params.get_Values(getCmdGEOUID( 0 ))
                                ) ;

            return res;
        }
        #endregion ___prepareUpdateCommandEx______
        #region ___prepareSelectCommand______
        /// <summary>
        /// Chooses command 21 (with WHERE) only for a non-empty filter, otherwise command 20. A
        /// null or empty filter therefore selects every row.
        /// </summary>
        protected internal String prepareSelectCommand( 
                    String _table,
                    String _filter
                )
        {
            if (!String.IsNullOrEmpty(_filter))
                return Format(getCmd( 21 ),
                                _table,
                                _filter
                                ) ;
            else
                return Format(getCmd( 20 ),
                                _table
                                ) ;
        }
        #endregion ___prepareSelectCommand______
        #region ___prepareAppendParams______
        /// <summary>
        /// Builds an INSERT using safeName columns and safeParam parameters: the UID column first,
        /// then the fields whose Flags include the value 2, and the geometry column last.
        /// macroAppendParams declares parameters in exactly this order.
        /// </summary>
        protected internal String prepareAppendParams(
                    String _table
                )
        {
                Int32           i;
                StringBuilder   sCols = new StringBuilder();
                StringBuilder   sPars = new StringBuilder();

                try
                {
                    sCols.Append(safeName(nameColumnFeaUid));
                    sPars.Append(safeParam(nameColumnFeaUid));

                    for (i = 0; i < (Fields.Count); i++)
                    {
                        if ((FieldInfo(i).Flags & 2) == 0)
                            continue;
                        sCols.Append(',');
                        sCols.Append(safeName(FieldInfo(i).ExportName));
                        sPars.Append(',');
                        sPars.Append(safeParam(FieldInfo(i).ExportName));
                    }

                    sCols.Append(',');
                    sCols.Append(safeName(nameColumnGeometry));
                    sPars.Append(',');
                    sPars.Append(safeParam(nameColumnGeometry));

                    return Format(getCmd( 39 ),
                                _table,
                                sCols.ToString(),
                                sPars.ToString()
                                );
                }
                finally
                {
                    // The finally block frees both builders after Format has already produced the
                    // returned string.
                    FreeObject(ref sPars);
                    FreeObject(ref sCols);
                }
        }
        #endregion ___prepareAppendParams______
        #region ___prepareUpdateParams______
        /// <summary>
        /// Builds an UPDATE whose SET clause starts with the geometry and then adds each field
        /// whose Flags include the value 1. The key is matched against safeParam(_column), so the
        /// caller binds the key as a parameter.
        /// </summary>
        protected internal String prepareUpdateParams(
                    String _table,
                    String _column
                )
        {
                Int32           i;
                StringBuilder   sParams = new StringBuilder();

                try
                {
                    sParams.Append( nameColumnGeometry +  "=" ) ;
                    sParams.Append( safeParam( nameColumnGeometry ) ) ;

                    for (i = 0; i < Fields.Count; i++)
                    {
                        if ((FieldInfo( i ).Flags & 1) == 0)
                            continue;
                        sParams.Append(',');
                        sParams.Append(FieldInfo(i).ExportName);
                        sParams.Append('=');
                        sParams.Append(safeParam(FieldInfo(i).ExportName));
                    }

                    return Format(getCmd( 35 ),
                                _table,
                                sParams.ToString(),
                                _column,
                                safeParam(_column)
                                );
                }
                finally
                {
                    FreeObject(ref sParams);
                }
        }
        #endregion ___prepareUpdateParams______
        #region ___prepareFilterUid______
        /// <summary>
        /// Returns a filter such as "&lt;record-number&gt;=42" for _uid 42.
        /// </summary>
        protected internal String prepareFilterUid(
                    long _uid
                )
        {
            return Format(getCmd( 48 ), getCmd( 62 ), _uid);
        }
        #endregion ___prepareFilterUid______
        #region ___prepareColumnsNames______
        /// <summary>
        /// Returns the cached field list that goes into the SELECT templates between the record
        /// number and the geometry, so it both starts and ends with a comma. For example, fields
        /// NAME and CODE give ",NAME,CODE," and SELECT &lt;rec&gt;,NAME,CODE,&lt;geo&gt;...
        /// (ignoring safeName quoting). The UID column is excluded. With no fields the result is an
        /// empty string, which is not cached.
        /// </summary>
        protected internal String prepareColumnsNames(
                )
        {
            int            i;
            TStringList   list;
            DRAROVEL_FieldInfo fi;
            int            idx = 0 ;

            if (String.IsNullOrEmpty(columnsNames))
            {
                if (Fields.Count == 0)
                {
                    columnsNames = "" ; 
                    return columnsNames;
                }

                if (Fields.Count > 0)
                    columnsNames = new string(',', 1) ;

                // The sorted list holds only the UID column name, so Find removes that one field
                // from the output.
                list = new TStringList();
                try
                {
                    list.Text = nameColumnFeaUid;
                    list.Sorted = true;

                    for (i=0; i<Fields.Count; i++)
                    {
                        fi = FieldInfo(i);
                        if (list.Find(fi.NewName,ref idx))
                            continue;
                            columnsNames += safeName(fi.NewName);
                        // Adds a comma after each name that was appended, unless the text already
                        // ends in one, so skipped fields never produce a doubled comma.
                        if (!String.IsNullOrEmpty(columnsNames) &&
                            (Copy(columnsNames, StringLast(columnsNames), 1)) !=
                                 new string(',', 1))
                                columnsNames += ",";
                    }

                   if (Copy(columnsNames, StringLast(columnsNames), 1) != new string(',', 1))
                        columnsNames += ",";
                }
                finally
                {
                    // Only used when the loop produced nothing. It falls back to the UID column
                    // name, or to the record-number token when that name is unknown.
                    if ( String.IsNullOrEmpty( columnsNames ) )
                        if ( String.IsNullOrEmpty( nameColumnFeaUid ) )
                            columnsNames = getCmd( 62 ) ;
                        else
                            columnsNames = nameColumnFeaUid;

                    FreeObject( ref list );
                }   
            }
            return columnsNames;
        }

        #endregion ___prepareColumnsNames______

        #region ___prepareColumnsNamesEx______
        /// <summary>
        /// Alternative column list read from the server's system tables for strName: every column
        /// except the geometry, joined by commas, with the record-number token in front and no
        /// trailing comma. For columns NAME, CODE, GEOMETRY it gives "&lt;rec&gt;,NAME,CODE". Like
        /// prepareColumnsNames, it only queries while columnsNames is empty.
        /// </summary>
        protected internal String prepareColumnsNamesEx(
                )
        {
            String fldName;
            if (String.IsNullOrEmpty(columnsNames))
            {
                oGisDb.sqlQueryOpen(Format(getCmd( 5 ),
                            strName), 0);
                try
                {
                    columnsNames = "";
                    try
                    {
                        while (!oGisDb.sqlQueryEof(0))
                        {
                            fldName = VarToString(oGisDb.sqlQueryGetField(getCmd( 56 ), 0));
                            // The geometry column is recognised by comparing upper-cased names
                            // with the geometry token.
                            if (UpperCase(fldName) != UpperCase(getCmd( 63 )))
                                columnsNames += safeName(fldName);
                            oGisDb.sqlQueryMoveNext(0);
                            // The comma is added only when another row follows, so the last real
                            // column gets none. A trailing comma left behind by a skipped last
                            // column is removed in the finally block.
                            if (!oGisDb.sqlQueryEof(0) && !String.IsNullOrEmpty(columnsNames))
                                columnsNames += ",";
                        }

                    }
                    catch (Exception )
                    {
                        columnsNames = getCmd( 62 );
                    }
                }
                finally
                {
                    if (String.IsNullOrEmpty(columnsNames))
                        if (String.IsNullOrEmpty(nameColumnFeaUid))
                            columnsNames = getCmd( 62 ) ;
                        else
                            columnsNames = nameColumnFeaUid;
                    else
                    {
                        columnsNames = getCmd( 62 )  + "," + columnsNames;
                        if (Copy(columnsNames,StringLast(columnsNames),1) == new string(',' , 1))
                            LorlaRel.RTL.__Global.Delete(ref columnsNames, StringLast(columnsNames), 1);
                    }
                    oGisDb.sqlQueryClose(0);
                }
            }

            return columnsNames;
        }
        #endregion ___prepareColumnsNamesEx______
        #region ___macroConnect______
        /// <summary>
        /// Opens the connection and records the storage layout. It validates the dialect and
        /// storage, connects, parses the layer name, reads the catalog row, the geometry type and
        /// the primary key, then rebuilds the command list with the actual column names. Any
        /// failure is rethrown as a layer SQL error carrying the layer name or a safe form of the
        /// path.
        /// </summary>
        protected internal override void macroConnect()
        {
            String       geoFlags = null ;
            Object       fldSrsId;

            initializeConnect(false);

            storageName = UpperCase(FSQLParameters.get_Values( "Storage" ));
            tableConfig = FSQLParameters.get_Values( "Layer" );   
            // An empty "Srid" parameter means -1. A non-empty value goes through ParamInteger with
            // -1 as the default.
            if (FSQLParameters.get_Values( "Srid" ) != "" )
                srId    = __Global.ParamInteger( FSQLParameters.get_Values( "Srid" ), -1 ) ;
            else
                srId = -1;
            isDe9iOnServerSide = UpperCase(FSQLParameters.get_Values( "GeometryRelationships" )) != 
                                 UpperCase("Client");

            oGisDb.CurrentSQLDialect = UpperCase(FSQLParameters.get_Values( "Dialect" ));
            // Only the Sybase dialect is accepted, and within it only the AnywhereSpatial storage.
            // Both checks run before anything is connected.
            if (!oGisDb.IsSybase)
                throw new EGIS_Exception(__Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
                    FSQLDialectList.get_Values( "ENGINE" ), 0 ) ;

            if (oGisDb.IsSybase && (storageName != UpperCase( "AnywhereSpatial" ) ) )
                throw new EGIS_Exception(__Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
                    oGisDb.CurrentSQLDialect + ": "+storageName, 0 ) ;
            
            try
            {
                oGisDb.sqlConnect(oGisDb.sqlBaseFolder(this), FSQLParameters);
                // The list is built here only when it is empty, because the catalog queries below
                // need entries 7, 8, 54 and others.
                if ( FSQLCommands.Count == 0 )
                    prepareCommandList() ;
                parseConfigLayerName();

                // read geotable structure
                try
                {
                    // The first %s of command 7 is an optional catalog condition. With no catalog
                    // the empty string is substituted, and with catalog "gisdb" it becomes
                    // "<#TABLE_CATALOG#>='gisdb' AND", just in front of the schema test.
                    if (String.IsNullOrEmpty(strCatalog))
                        oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                            strCatalog,
                                                            strSchema,
                                                            strName), 0);
                    else
                        oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                            Format(getCmd( 54 ),
                                                                strCatalog),
                                                            strSchema,
                                                            strName), 0);
                        
                    if (!oGisDb.sqlQueryEof(0))
                    {
                        nameColumnGeometry      = VarToString(oGisDb.sqlQueryGetField(getCmd( 56 ), 0));
                        nameTableGeometry       = VarToString(oGisDb.sqlQueryGetField(getCmd( 59 ), 0));
                        // Both table names come from the same TABLE_NAME column of the catalog
                        // row.
                        nameTableFeatures       = VarToString(oGisDb.sqlQueryGetField(getCmd( 59 ), 0));

                        fldSrsId = oGisDb.sqlQueryGetField(getCmd( 74 ), 0);
                        // A null or empty SRS id in the catalog means -1, which macroTableCreate
                        // treats as "probe for one".
                        if (VarIsNull(fldSrsId) ||
                            VarIsEmpty(fldSrsId))
                            srId    = -1;
                        else
                            srId    = VarToInt32(fldSrsId);
                        geoFlags                =  UpperCase(
                                                        VarToString(
                                                            oGisDb.sqlQueryGetField(getCmd( 60 ), 0)));
                    }
                    else
                    {
                        // With no catalog row the default geometry token is used as the column and
                        // the parsed name as both tables.
                        nameColumnGeometry        = getCmd( 63 );
                        nameTableGeometry         = strName;
                        nameTableFeatures         = strName;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
                

                // read geometry type
                try
                {
                    // When this returns a row, its type replaces the catalog type read above. When
                    // it returns nothing, the catalog type is kept.
                    oGisDb.sqlQueryOpen(
                        Format( getCmd( 8 ), 
                                     nameColumnGeometry,
                                     nameTableGeometry), 0);
                    if (!oGisDb.sqlQueryEof(0))
                    {
                        geoFlags = UpperCase(VarToString(
                                          oGisDb.sqlQueryGetField(getCmd( 55 ), 0)));
                    }

                    // Maps the upper-cased type name to a single shape kind. Line strings and
                    // multi line strings both become Arc, polygons and multi polygons both become
                    // Polygon. Any other name, including an empty one, allows all four kinds with
                    // an Unknown default.
                    if (geoFlags == getCmd( 67 ))
                    {
                        FSupportedShapes    = DRAROVEL_ShapeType.Point;
                        DefaultShapeType  = DRAROVEL_ShapeType.Point;
                    }
                    else
                        if (geoFlags == getCmd( 68 ))
                        {
                            FSupportedShapes    = DRAROVEL_ShapeType.MultiPoint;
                            DefaultShapeType  = DRAROVEL_ShapeType.MultiPoint;
                        }
                        else
                            if (geoFlags == getCmd( 69 ) || geoFlags == getCmd( 70 ))
                            {
                                FSupportedShapes    = DRAROVEL_ShapeType.Arc;
                                DefaultShapeType  = DRAROVEL_ShapeType.Arc;
                            }
                            else
                                if (geoFlags == getCmd( 71 ) || geoFlags == getCmd( 72 ))
                                {
                                    FSupportedShapes     = DRAROVEL_ShapeType.Polygon;
                                    DefaultShapeType = DRAROVEL_ShapeType.Polygon;
                                }
                                else
                                {
                                    FSupportedShapes     = default(DRAROVEL_ShapeType);
                                    FSupportedShapes     = FSupportedShapes | DRAROVEL_ShapeType.Point;
                                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.MultiPoint;
                                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.Arc;
                                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.Polygon;
                                    DefaultShapeType  = DRAROVEL_ShapeType.Unknown;
                                }
                    oGisDb.sqlQueryClose(0 );
                }
                catch (Exception)
                {
                    // The same fallback as the final else, used when the type query fails.
                    FSupportedShapes     = default(DRAROVEL_ShapeType);
                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.Point;
                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.MultiPoint;
                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.Arc;
                    FSupportedShapes      = FSupportedShapes | DRAROVEL_ShapeType.Polygon;
                    DefaultShapeType  = DRAROVEL_ShapeType.Unknown;
                    oGisDb.sqlQueryClose( 0 ) ;
                }

                // read feature table structure
                try
                {
                    oGisDb.sqlQueryOpen(Format(getCmd( 6 ),
                                                    strName), 0);
                    // The first primary-key column becomes the UID column. A table without a
                    // primary key uses the record-number token.
                    if (!oGisDb.sqlQueryEof(0))
                    {
                        nameColumnFeaUid  = VarToString(oGisDb.sqlQueryGetField(getCmd( 56 ), 0));
                    }
                    else
                    {
                        nameColumnFeaUid = getCmd( 62 );
                    }

                    // Maps the GEOMETRY and RECORD_NUMBER tokens to the real column names, or
                    // removes the entries when the names equal the tokens. prepareCommandList in
                    // the finally block then runs after these updates.
                    updateDialectList("GEOMETRY", nameColumnGeometry);
                    updateDialectList("RECORD_NUMBER", nameColumnFeaUid);
                }
                finally
                {
                    prepareCommandList();
                    oGisDb.sqlQueryClose(0);
                }
                            
                // supported dimensions
                FSupportedDimensions    = default(DRAROVEL_DimensionType);
                FSupportedDimensions     = FSupportedDimensions | DRAROVEL_DimensionType.XY;
                FSupportedDimensions     = FSupportedDimensions | DRAROVEL_DimensionType.XYZ;
                FSupportedDimensions     = FSupportedDimensions | DRAROVEL_DimensionType.XYM;
                FSupportedDimensions     = FSupportedDimensions | DRAROVEL_DimensionType.XYZM;
            }
            catch (Exception e)
            {
                // Uses the "Layer" parameter as the message context when there is no Path;
                // otherwise it uses GetSafeSQLPath(Path).
                if (String.IsNullOrEmpty(Path))
                    throw new EGIS_Exception(__Global.GIS_RS_ERR_LAYERSQLERROR, 
                                             Format("%s; %s", 
                                             tableConfig,
                                             e.Message), 0);
                else
                throw new EGIS_Exception(__Global.GIS_RS_ERR_LAYERSQLERROR, 
                                         Format("%s; %s", 
                                                __Global.GetSafeSQLPath(Path), e.Message), 0);
            }
        }
        #endregion ___macroConnect______
        #region ___macroDisconnect______
        /// <summary>
        /// Closes query slots 0 and 1 and table slots 0 and 1 before disconnecting. Cursors above 1
        /// are closed through cursorClose instead.
        /// </summary>
        protected internal override void macroDisconnect()
        {
            Int32        i;

            for (i = 0; i <= 1; i++)
                oGisDb.sqlQueryClose(i);
            oGisDb.sqlTableClose(0);
            oGisDb.sqlTableClose(1);
            

            oGisDb.sqlDisconnect();
        }
        #endregion ___macroDisconnect______
        #region ___macroUpdateStart______
        /// <summary>
        /// Makes the next import in macroShapeUpdate read the current maximum UID from the table.
        /// </summary>
        protected internal override void macroUpdateStart()
        {
            lastUid = -1;
        }
        #endregion ___macroUpdateStart______
        #region ___macroUpdateEnd______
        /// <summary>
        /// Closes both table slots used for writing. ImportLayerEx, MergeLayerEx, SaveData and
        /// macroUidReserve call it in their finally blocks.
        /// </summary>
        protected internal override void macroUpdateEnd()
        {
            oGisDb.sqlTableClose(0);
            oGisDb.sqlTableClose(1);
        }
        #endregion ___macroUpdateEnd______
        #region ___macroMasterCreate______
        /// <summary>
        /// Does nothing except return on a read-only layer. Build calls it before creating the
        /// table and ignores any exception it raises.
        /// </summary>
        protected internal virtual void macroMasterCreate()
        {
            if (IsReadOnly)
                return;
        }
        #endregion ___macroMasterCreate______

        #region ___macroMasterUpdate______
        /// <summary>
        /// Records _type as supported and as the default; the extent, name and dimension arguments
        /// are not stored here. It then closes query slot 0 and both table slots.
        /// </summary>
        protected internal override void macroMasterUpdate(
                        DRAROVEL_Extent _extent,
                        DRAROVEL_ShapeType _type,
                        String _name,
                        DRAROVEL_DimensionType _dim
                    )
        { 
            if (IsReadOnly)
                return;

            SupportedShapes = SupportedShapes | _type;
            DefaultShapeType = _type;

            oGisDb.sqlQueryClose(0);
            oGisDb.sqlTableClose(0);
            oGisDb.sqlTableClose(1);
        }
        #endregion ___macroMasterUpdate______

        #region ___macroTableCreate______
        /// <summary>
        /// Creates the geometry table inside a restructure transaction, first settling srId so the
        /// GEOMETRY column can carry an SRID clause. The commit in the finally block runs even when
        /// SRS setup fails.
        /// </summary>
        protected internal virtual void macroTableCreate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type
        )
        {
            DRAROVEL_CSCoordinateSystem cs;
            String paramSrsId = null;

            if (IsReadOnly)
                return;

            oGisDb.sqlTransactRestructStart();
            try
            {
                Int32         srsId;

                // If SRID is undefined it could be probed, put defined in catalog geometry_col
                if (srId == -1)
                {
                    // probe for SRID
                    try
                    {
                        oGisDb.sqlQueryOpen(getCmd( 12 ), 0);

                        if (!oGisDb.sqlQueryEof(0))
                            // use present SRID as existing in database
                            srId = VarToInt32(oGisDb.sqlQueryGetField(getCmd( 74 ), 0));
                        else
                        {
                            try
                            {
                                // Ids are tried from 1000000000 upward. Each failed CREATE moves
                                // to the next id after a random pause, and after nine failures the
                                // exception escapes to the outer catch, which sets srId to -1. The
                                // first success sets srId to that id.
                                srsId = 999999999;
                                int count = 9;
                                while (count > 0)
                                {
                                    try
                                    {
                                        srsId++;
                                        oGisDb.sqlExec(Format(getCmd( 1 ), srsId, srsId));
                                        srId = srsId;
                                        count = 0;
                                    }
                                    catch (Exception )
                                    {
                                        count--;
                                        if (count <= 0)
                                            throw;

                                        Sleep(GetRandom(100));
                                        srId = -1;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                srId = -1;
                            }
                        }
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose(0);
                    }
                }
                else
                    if (srId > 0 && srId < 1000000)
                        /* try as pure OGC */
                    {
                        try
                        {
                            int count;
                            srsId = 999;
                            count = 9;
                            while (count > 0)
                            {
                                try
                                {
                                    srsId++;
                                    paramSrsId = Format("%4d%6.6d", srsId, srId);
                                    int versId = (int)VarToUInt32(paramSrsId);

                                    oGisDb.sqlQueryOpen(Format(getCmd( 11 ),
                                                                versId
                                                                    ), 0);
                                    // When no SRS with the composed id exists yet, it is created
                                    // from the projected or geographic coordinate-system list
                                    // found by EPSG code. An existing one is reused as it is.
                                    if (oGisDb.sqlQueryEof(0))
                                    {
                                        oGisDb.sqlQueryClose(0);

                                        cs = __Global.CSProjectedCoordinateSystemList().ByEPSG(srId);
                                        if (cs == null)
                                            cs = __Global.CSGeographicCoordinateSystemList().ByEPSG(srId);
                                        // An EPSG code found in neither list leaves the layer
                                        // without an SRID.
                                        if (cs == null)
                                        {
                                            srId = -1;
                                            break;
                                        }

                                        if (cs is DRAROVEL_CSProjectedCoordinateSystem)
                                        {
                                            DRAROVEL_CSProjectedCoordinateSystem pCs = cs as DRAROVEL_CSProjectedCoordinateSystem;
                                            oGisDb.sqlExec(Format( getCmd( 2 ),
                                                                pCs.Description,
                                                                versId,
                                                                "EPSG",
                                                                versId,
                                                                pCs.FullWKT));
                                        }
                                        else
                                        {
                                            DRAROVEL_CSGeographicCoordinateSystem gCs = cs as DRAROVEL_CSGeographicCoordinateSystem;
                                            oGisDb.sqlExec(Format( getCmd( 3 ),
                                                                gCs.Description,
                                                                versId,
                                                                "EPSG",
                                                                versId,
                                                                gCs.Datum.Ellipsoid.SemiMajor,
                                                                gCs.Datum.Ellipsoid.InverseFlattering,
                                                                gCs.Units.Description,
                                                                gCs.FullWKT));
                                        }

                                        srId = versId;
                                    }
                                    else
                                    {
                                        srId = versId;
                                        break;
                                    }
                                    count = 0;
                                }
                                catch (Exception )
                                {
                                    count--;
                                    if (count <= 0)
                                        throw;

                                    Sleep(GetRandom(100));
                                    srId = -1;
                                }
                            }

                            // Any outcome that did not end with the composed id, such as an
                            // unknown code or a retry that changed the prefix, clears the SRID.
                            if (srId != VarToInt32(paramSrsId))
                                srId = -1;
                        }
                        catch (Exception)
                        {
                            srId = -1;
                        }
                        finally
                        {
                            oGisDb.sqlQueryClose(0);
                        }
                    }

                nameColumnGeometry = getCmd( 63 );
                // A known SRID becomes the "(SRID=n)" clause after the GEOMETRY type in command 0;
                // otherwise nothing is added there.
                if (srId > -1)
                    paramSrsId = Format( getCmd( 75 ), srId);
                else
                    paramSrsId = "";

                // Create geotable
                try
                {
                    // A failing CREATE TABLE is ignored, for example when the table already
                    // exists.
                    oGisDb.sqlExec(Format( getCmd( 0 ),
                                                    TableGeometry ,
                                                    paramSrsId 
                                                 )); 
                }
                catch (Exception )
                {
                }


            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }
        #endregion ___macroTableCreate______
        #region ___macroTableAlter______
        /// <summary>
        /// Makes the table's columns match _layer's fields inside one restructure transaction.
        /// Deleted fields are dropped, new fields (or every field of another layer) are added with
        /// a type-mapped column, and saved fields of this layer can only grow or shrink a string
        /// column. Renames of saved fields are undone rather than applied.
        /// </summary>
        protected internal override void macroTableAlter(
                    DRAROVEL_LayerVector _layer
                )
        {
            Int32           i, j;
            DRAROVEL_FieldInfo  fld;
            String          name;
            Int32           maxLength;
            Int32           len;

            if (IsReadOnly)
                return;

            oGisDb.sqlQueryClose(0);
            oGisDb.sqlTableClose(0);

            try
            {
                // Entry 51 holds the dialect's maximum name length. When it is not a number, 16 is
                // used.
                maxLength = StrToInt(getCmd( 51 ));
            }
            catch (Exception )
            {
                maxLength = 16;
            }

            // The second argument is true only when _layer is another object, that is, during an
            // import or a merge.
            _layer.PrepareExportFieldNames(maxLength, !((Object)this == (Object)_layer));

            String tblName = this.nameTableFeatures;  // do not use NameTableFetaures

            oGisDb.sqlTransactRestructStart();
            try
            {
                for (i = 0; i < _layer.Fields.Count; ++i)
                {
                    fld     = _layer.FieldInfo(i);
                    name    = fld.ExportName;
                    // len is the name's length plus two, capped at maxLength. It limits the
                    // renamed forms produced by the retry loop below.
                    len     = Math.Min(StringLast(name) + 2, maxLength);

                    if (fld.Temporary)
                        continue;

                    // DROP COLUMN errors are ignored, so a column that is already gone does not
                    // stop the remaining fields.
                    if (fld.Deleted)
                    {
                        try
                        {
                            oGisDb.sqlExec(Format(getCmd( 40 ),
                                                            tblName,
                                                            name
                                                            ) );
                        }
                        catch (Exception )
                        {
                        }
                        continue;
                    }
                    else
                        if (!fld.Saved || ((Object)_layer != (Object)this))
                        {
                            // Tries the ADD up to 256 times. After each failure the name is cut to
                            // at most len-2 characters and j is appended as two hex digits. With
                            // the default limit of 16, a 20-character name becomes its first 14
                            // characters plus "00", then "01", and so on. The last failure (j 255)
                            // is rethrown.
                            for (j = 0; j < 256; ++j)
                            {
                                try
                                {
                                    switch (fld.FieldType)
                                    {
                                        case DRAROVEL_FieldType.String:
                                            oGisDb.sqlExec(Format(getCmd( 41 ),
                                                                    tblName,
                                                                    name,
                                                                    fld.NewWidth
                                                                    ) );
                                            break;
                                        case DRAROVEL_FieldType.Date:
                                            oGisDb.sqlExec(Format(getCmd( 43 ),
                                                                    tblName,
                                                                    name
                                                                    ) );
                                            break;
                                        case DRAROVEL_FieldType.Boolean:
                                            oGisDb.sqlExec(Format(getCmd( 44 ),
                                                                    tblName,
                                                                    name
                                                                    ) );
                                            break;
                                        // Whole numbers up to 9 digits wide become INTEGER and
                                        // wider ones BIGINT. Any number with decimals becomes
                                        // DOUBLE, matching the parameter types in
                                        // macroAppendParams.
                                        case DRAROVEL_FieldType.Number:
                                            if (fld.NewDecimal == 0)
                                                if (fld.Width <= 9)
                                                    oGisDb.sqlExec(Format(getCmd( 45 ),
                                                                            tblName,
                                                                            name
                                                                            ) );
                                                else
                                                    oGisDb.sqlExec(Format(getCmd( 46 ),
                                                                            tblName,
                                                                            name
                                                                            ) );
                                            else
                                                oGisDb.sqlExec(Format(getCmd( 47 ),
                                                                            tblName,
                                                                            name
                                                                            ) );
                                            break;
                                        case DRAROVEL_FieldType.Float:
                                            oGisDb.sqlExec(Format(getCmd( 47 ),
                                                                            tblName,
                                                                            name
                                                                            ) );
                                            break;
                                        default:
                                            // The exception is thrown so that the catch below
                                            // treats an unsupported type like a failed ADD.
                                            throw new EGIS_Exception(__Global.GIS_RS_ERR_WRONGFIELD, "", 0); // to catch
                                    }
                                    break;
                                }
                                catch (Exception )
                                {
                                    name = Format("%s%.2x", Copy(name,1,len - 2), j);
                                    if (j == 255)
                                        throw;
                                }
                            }
                            // Once the column exists, the field counts as saved and its pending
                            // name, width and decimals become its current values.
                            fld.Saved = true;
                            fld.ExportName = fld.NewName;
                            fld.Name = fld.ExportName;
                            fld.Width = fld.NewWidth;
                            fld.Decimal = fld.NewDecimal;
                        }
                        else
                        {
                            // A rename of a saved field is reverted in the field definition,
                            // because no column rename is issued.
                            if (fld.NewName != fld.Name)
                            {
                                fld.NewName = fld.Name;
                                fld.ExportName = fld.Name;
                            }

                            if (fld.FieldType == DRAROVEL_FieldType.String &&
                                fld.NewWidth != fld.Width)
                                try
                                {
                                    oGisDb.sqlExec(Format(getCmd( 42 ),
                                                                tblName,
                                                                name,
                                                                fld.NewWidth
                                                                ) );
                                }
                                catch (Exception )
                                {
                                    // When the width change is rejected, the field's requested
                                    // width goes back to the current width.
                                    fld.NewWidth = fld.Width;
                                }
                        }
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }
        #endregion ___macroTableAlter______

        #region ___macroTableDrop______
        /// <summary>
        /// Drops the geometry table inside a restructure transaction. It reads the table name from
        /// the catalog again first, and skips the drop when that read fails. Errors from the DROP
        /// are ignored.
        /// </summary>
        protected internal override void macroTableDrop()
        {
            if (IsReadOnly)
                return;

            oGisDb.sqlTransactRestructStart();
            try
            {
                try
                {
                    if (String.IsNullOrEmpty(strCatalog))
                        oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                            strCatalog,
                                                            strSchema,
                                                            strName), 0);
                    else
                        oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                            Format(getCmd( 54 ),
                                                                strCatalog),
                                                            strSchema,
                                                            strName), 0);
                    if (!oGisDb.sqlQueryEof(0))
                    {
                        nameTableGeometry = VarToString(oGisDb.sqlQueryGetField(getCmd( 59 ), 0));
                        nameTableFeatures = VarToString(oGisDb.sqlQueryGetField(getCmd( 59 ), 0));
                    }
                    oGisDb.sqlQueryClose( 0 ) ;
                }
                catch(Exception)
                {
                    // Only the geometry table name is cleared, and that alone stops the DROP
                    // below.
                    nameTableGeometry = "";
                }

                try
                {
                    if (!String.IsNullOrEmpty(nameTableGeometry))
                    {
                        oGisDb.sqlExec(Format(getCmd( 4 ), TableGeometry));
                    }
                }
                catch (Exception )
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }
        #endregion ___macroTableDrop______
        #region ___macroAppendParams______
        /// <summary>
        /// Declares the parameters of table slot _id in the same order as prepareAppendParams: the
        /// UID as an 8-wide Integer, the fields whose Flags include the value 2, and the geometry
        /// as a Blob of width -1. Field types follow the same mapping as macroTableAlter, and
        /// unsupported types fall back to String.
        /// </summary>
        protected internal void macroAppendParams(
                    Int32           _id,
                    String          _table
                )
        {
            Int32           i;
            String   name;
            Int32           width;
            DRAROVEL_DataType   type;

            oGisDb.sqlTableCreateParam(_id,
                                safeParam(nameColumnFeaUid),
                                DRAROVEL_DataType.Integer,
                                DRAROVEL_SubDataType.Unknown,
                                8
                                ) ;

            for (i = 0; i < (Fields.Count); i++)
            {
                if ((FieldInfo(i).Flags & 2) == 0)
                    continue;
                name = safeParam(FieldInfo(i).ExportName);
                width = FieldInfo(i).Width;

                switch (FieldInfo(i).FieldType)
                {
                    case DRAROVEL_FieldType.String:
                        type = DRAROVEL_DataType.String;
                        break;
                    case DRAROVEL_FieldType.Number:
                        if (FieldInfo(i).NewDecimal == 0)
                            if (FieldInfo(i).Width <= 9)
                                type = DRAROVEL_DataType.Integer;
                            else
                                type = DRAROVEL_DataType.LargeInt;
                        else
                            type = DRAROVEL_DataType.Float;
                        break;
                    case DRAROVEL_FieldType.Float:
                        type = DRAROVEL_DataType.Float;
                        break;
                    case DRAROVEL_FieldType.Boolean:
                        type = DRAROVEL_DataType.Boolean;
                        break;
                    case DRAROVEL_FieldType.Date:
                        type = DRAROVEL_DataType.DateTime;
                        break;
                    default:
                        type = DRAROVEL_DataType.String;
                        break;
                }
                oGisDb.sqlTableCreateParam(_id,
                                            name,
                                            type,
                                            DRAROVEL_SubDataType.Unknown,
                                            width
                                            );
            }

            oGisDb.sqlTableCreateParam(_id,
                            safeParam(nameColumnGeometry),
                            DRAROVEL_DataType.Blob,
                            DRAROVEL_SubDataType.Unknown,
                            -1
                                        );
        }
        #endregion ___macroAppendParams______
        #region ___macroTableSetField______
        /// <summary>
        /// Writes one value into the pending row on slot _id, using the field's export name and
        /// pending width. Does nothing on a read-only layer.
        /// </summary>
        protected internal virtual void macroTableSetField(
                    Int32             _id,
                    String            _name,
                    Object            _val
                )
        {
            if (IsReadOnly)
                return;

            Int32 iField = FindField(_name);
            try
            {
                // Unknown or file-format fields are written under the given name with width 1.
                // Write errors are passed on to the caller.
                if (iField >= 0 && !FieldInfo( iField ).FileFormat)
                    oGisDb.sqlTableSetField(_id, FieldInfo( iField ).ExportName, _val, FieldInfo( iField ).NewWidth );
                else
                    oGisDb.sqlTableSetField(_id, _name, _val, 1 ) ;
            }
            catch (Exception )
            {
                throw;
            }
        }

        #endregion ___macroTableSetField______
        #region ___macroShapeDelete______
        /// <summary>
        /// Deletes the row whose record number equals _uid from the geometry table. Does nothing on
        /// a read-only layer, and database errors are ignored.
        /// </summary>
        protected internal virtual void macroShapeDelete(
                    long            _uid
                )
        {
            if (IsReadOnly)
                return;
            
            try
            {
                oGisDb.sqlExec(Format(getCmd( 33 ),
                                            TableGeometry,
                                            getCmd( 62 ),
                                            _uid
                                            ) );
            }
            catch (Exception )
            {
            }
        }
        #endregion ___macroShapeDelete______
        #region ___macroShapeUpdate______

        /// <summary>
        /// Writes one shape inside an update transaction, retrying up to nine times. Imports append
        /// a row under the next UID. Other writes open the existing row and set only the fields the
        /// shape marks as modified. The geometry is always written.
        /// </summary>
        protected internal override void macroShapeUpdate(
                    DRAROVEL_Shape       _shp,
                    Boolean         _import
                )
        {
            Int32            i;
            long            uid;
            DRAROVEL_FieldInfo   fld;
            Object           oVal ;
            String           s;
            Int32            count;

            if (IsReadOnly)
                return;

            oGisDb.sqlTransactUpdateStart();
            try
            {
                count = 9;
                while (count > 0)
                {
                    try
                    {
                        if (_import)
                        {
                            // During an import the UID comes from a counter loaded once from the
                            // table. With a maximum of 41 the shapes get 42, 43 and so on without
                            // another query.
                            if (lastUid < 0)
                                lastUid = macroUidLast();
                            lastUid++;
                            uid = lastUid;

                            // The row is started only on the first attempt; later attempts reuse
                            // the pending row and set the UID and values again.
                            if (count == 9)
                                sqlTableAppend( 0, TableGeometry );
                            macroTableSetField(0, getCmd( 62 ), uid);
                        }
                        else
                        {
                            uid = _shp.Uid;
                            sqlTableOpenWrite(0, TableGeometry, getCmd( 62 ), uid);
                        }
                        sqlTableSetGeometry(0, getCmdGEOMETRY(), _shp);

                        if (Fields.Count > 0)
                            for (i = 0; i < Fields.Count; ++i)
                            {
                                fld = FieldInfo(i);

                                if (fld.Deleted)
                                    continue;
                                if (fld.FileFormat)
                                    continue;
                                if (fld.Temporary)
                                    continue;
                                // Outside imports, unmodified fields are left out so their stored
                                // values stay as they are.
                                if (!_import && !_shp.IsFieldModified(fld.NewName))
                                    continue;

                                oVal = _shp.GetFieldEx(fld.NewName);
                                switch (fld.FieldType)
                                {
                                    case DRAROVEL_FieldType.String:
                                        // Null string values are written as null, not converted to
                                        // text.
                                        if (VarIsNull(oVal))
                                            macroTableSetField(0, fld.NewName, oVal);
                                        else
                                        {
                                            s = VarToString(oVal);
                                            macroTableSetField(0, fld.NewName, s );
                                        }
                                        break;
                                    case DRAROVEL_FieldType.Date:
                                        macroTableSetField(0, fld.NewName, oVal);
                                        break;
                                    case DRAROVEL_FieldType.Boolean:
                                        macroTableSetField(0, fld.NewName, oVal);
                                       break;
                                    case DRAROVEL_FieldType.Number:
                                        macroTableSetField(0, fld.NewName, oVal);
                                        break;
                                    case DRAROVEL_FieldType.Float:
                                        macroTableSetField(0, fld.NewName, oVal);
                                        break;
                                    default:
                                        throw new EGIS_Exception(__Global.GIS_RS_ERR_WRONGFIELD, "", 0); // to catch
                                }
                            }
                        oGisDb.sqlTablePost(0);
                        count = 0;
                    }
                    catch (Exception )
                    {
                        // After a failure the code waits a random time and reloads the UID counter
                        // from GetLastUid, so a UID taken by another writer is skipped on the next
                        // attempt. The ninth failure is rethrown to the caller.
                        count--;
                        if (count <= 0)
                            throw;

                        Sleep(GetRandom(100));
                        lastUid = GetLastUid();
                    }
                }
            }
            finally
            {
                // The commit runs in the finally block, after success and after the final failure
                // alike.
                oGisDb.sqlTransactUpdateCommit();
            }
        }
        #endregion ___macroShapeUpdate______
        #region ___macroUidLast______
        /// <summary>
        /// Returns the highest record number in the geometry table. A null result (empty table) and
        /// any read error both give 0.
        /// </summary>
        protected internal virtual long macroUidLast(
                    ) 
        {
            oGisDb.sqlQueryOpen(
                                Format(getCmd( 13 ),
                                            TableGeometry), 0);
            try
            {
                try
                {
                    Object fld = oGisDb.sqlQueryGetField(getCmd( 14 ), 0);
                    if (VarIsNull(fld))
                        return 0;
                    else
                        return VarToInt64(fld);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose(0);
            }
        }
        #endregion ___macroUidLast______
        #region ___macroUidNew______
        /// <summary>
        /// Returns one more than the current maximum. Nothing is reserved, so two callers can get
        /// the same value.
        /// </summary>
        protected internal virtual long macroUidNew(
                    )
        {
            
            long res = macroUidLast() + 1;
            return res;
        } 
        #endregion ___macroUidNew______
        #region ___macroUidReserve______

        /// <summary>
        /// Reserves a UID by inserting a row that holds only the record number, retrying up to nine
        /// times. Returns -1 on a read-only layer.
        /// </summary>
        protected internal virtual long macroUidReserve(
                    )
        {
            int     count;
            long     res ;
            bool     dropOnError ;

            res = -1;
            if (IsReadOnly)
                return res;

            dropOnError = false;
            macroUpdateStart();
            try
            {
                res = -1;
                count = 9;
                while (count > 0)
                {
                    try
                    {
                        // The first try uses macroUidNew. After a failure, res is set to the
                        // reloaded last UID and increased on the next try. For example, if 42 was
                        // taken meanwhile, GetLastUid gives 42 and 43 is tried next.
                        if (res < 0)
                            res = macroUidNew();
                        else
                            res++;

                        if (count == 9)
                            sqlTableAppend( 0, TableGeometry);

                        macroTableSetField(0, getCmd( 62 ), res);
                        oGisDb.sqlTablePost(0);
                        count = 0;
                    }
                    catch (Exception)
                    {
                        if (!dropOnError)
                        {
                            count--;
                            if (count <= 0)
                                throw;
                            
                            Sleep(GetRandom(100));
                            lastUid = GetLastUid();
                            res = lastUid;
                        }
                        else
                            break;
                    }
                }
            }
            finally
            {
                macroUpdateEnd();
            }
            return res;
        }
        #endregion ___macroUidReserve______

        #region ___updateDialectList______
        /// <summary>
        /// Keeps FSQLDialectList as NAME=value overrides. A name mapped to a different value is
        /// added or replaced, and a name mapped to itself has its entry removed. For example,
        /// ("GEOMETRY","SHAPE") stores GEOMETRY=SHAPE, while ("GEOMETRY","GEOMETRY") deletes it.
        /// </summary>
        protected internal void updateDialectList(
            String _name,
            String _value
        )
        {
            Int32 idx = FSQLDialectList.IndexOfName(_name);
            if (idx != -1)
                if(_name != _value)
                    FSQLDialectList[idx] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete(idx);
            else
                if (_name != _value)
                    FSQLDialectList.Add(_name + "=" + _value);
        }
        #endregion ___updateDialectList______

        #region ___parseConfigLayerName______
        /// <summary>
        /// Splits Table into the table name and an optional schema, both lower-cased. When no
        /// schema is given it reads the connection's current user (command 10) as the schema,
        /// upper-cased. For example, "roads;gis" gives name "roads" and schema "gis". Both table
        /// names start as the parsed name.
        /// </summary>
        protected internal void parseConfigLayerName(
            )
        {
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try
            {
                tkn.ExecuteEx(Table, ';', ' ');

                // An empty layer name, or an empty first token, is rejected as a bad "Layer"
                // parameter.
                if (tkn.Result.Count == 0 || String.IsNullOrEmpty(tkn.Result[0]))
                    throw new EGIS_Exception(__Global.GIS_RS_ERR_BADPARAM, "Layer", 0);

                switch (tkn.Result.Count)
                {
                    case 1:
                        strName = LowerCase(tkn.Result[0]);
                        strSchema = "";
                        strCatalog = "";
                        break;
                    case 2:
                        strName = LowerCase(tkn.Result[0]);
                        strSchema = LowerCase(tkn.Result[1]);
                        strCatalog = "";
                        break;
                    case 3:
                        strName = LowerCase(tkn.Result[0]);
                        strSchema = LowerCase(tkn.Result[1]);
                        strCatalog = "";
                        break;
                }
                if (String.IsNullOrEmpty(strCatalog) || String.IsNullOrEmpty(strSchema))
                {// read config
                    oGisDb.sqlQueryOpen(getCmd( 10 ), 0);
                    try
                    {
                        if (String.IsNullOrEmpty(strSchema))
                            strSchema = UpperCase(VarToString(oGisDb.sqlQueryGetField(getCmd(58), 0)));

                    }
                    finally
                    {
                        oGisDb.sqlQueryClose(0);
                    }
                }

                nameTableGeometry         = strName ;
                nameTableFeatures         = strName ;
            }
            finally
            {
                FreeObject( ref tkn );
            }
        }

        #endregion ___parseConfigLayerName______

        #region ___macroAddField______
        /// <summary>
        /// Callback for sqlQueryStructure in setUp. It ignores columns named like the record-number
        /// or geometry tokens (compared with CompareText) and adds all other columns as fields. The
        /// column named _uidname is also added but marked file-format, read-only, hidden and UID,
        /// so the write paths skip it.
        /// </summary>
        protected internal void macroAddField(
                    String   _uidname,
                    String   _name,
                    DRAROVEL_FieldType _type,
                    Int32    _width,
                    Int32    _decimal,
                    bool     _saved               = true,
                    Int32    _binary              = 0
                )
        {
            if ((CompareText(_name,getCmdGEOUID(0))==0) ||
                (CompareText(_name,getCmd( 63 ))==0)
                )
                return;
            

            AddFieldInternal(_name,_type,_width,_decimal,_saved,_binary);

            if (CompareText(_name,_uidname)==0)
                if (Fields.Count > 0)
                {
                    DRAROVEL_FieldInfo fld = FieldInfo(Fields.Count-1);
                    fld.FileFormat = true;
                    fld.ReadOnly    = true;
                    fld.Hidden      = true;
                    fld.IsUID       = true;
                }

        }
        #endregion ___macroAddField______
        #region ___macroFetchRecord______
        /// <summary>
        /// Positions the cursor on row _uid. When the current row already has that UID it returns
        /// false without querying. Otherwise it reopens the cursor with command 22 and returns
        /// true.
        /// </summary>
        protected internal virtual Boolean macroFetchRecord(
                    long    _uid,
                    Int32        _cursor
                )
        {
            Boolean res;
            res = true;
            if (!oGisDb.sqlQueryEof(_cursor) && VarToInt32(sqlQueryGetGEOUID(_cursor)) == _uid)
                res = false;
            
            if (res)
            {
                oGisDb.sqlQueryClose(_cursor);
                oGisDb.sqlQueryOpen(
                                     Format( getCmd( 22 ),
                                                 TableGeometry,
                                                 getCmd( 62 ),
                                                 _uid
                                                 ),
                                            _cursor);
            }

            return res;
        }
        #endregion ___macroFetchRecord______

        #region ___getFieldInternal0______

        /// <summary>
        /// Reads one column value for a UID, using macroFetchRecord so repeated reads of the same
        /// row share a single query. A negative UID, a missing row or a failed read gives
        /// Unassigned.
        /// </summary>
        protected internal override Object getFieldInternal(
                    long     _uid,
                    String _name,
                    Int32    _cursor
                )
        {
            Object fld;
            lockThread();                                                     // __thread_lock
            try
            {
                if (_uid < 0)
                {
                    fld = Unassigned() ;
                    return fld ;
                }

                macroFetchRecord(_uid, _cursor);

                if (!oGisDb.sqlQueryEof(_cursor))
                    try
                    {
                        fld = oGisDb.sqlQueryGetField(_name, _cursor);
                    }
                    catch (Exception)
                    {
                        fld = Unassigned();
                    }
                else
                    fld = Unassigned();

            }
            finally
            {
                unlockThread();
            }
            return fld;
        }
        #endregion ___getFieldInternal(2param)______
        #region Constructors
            public DRAROVEL_LayerSqlAnywhereAbstract()
                : base()
            {
                FSubType         |= 3;
            }

        #endregion // Constructors    

        /// <summary>
        /// Only calls the base cleanup.
        /// </summary>
        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        #region setUp
        /// <summary>
        /// Opens the layer: connects, reads the catalog row for the coordinate system, queries the
        /// data extent, loads the field structure and builds the column list. A missing catalog row
        /// raises a "layer does not exist" error.
        /// </summary>
        protected internal override void setUp()
        {
            __Global.EnableEnterprise(this);
            FUseRTree = false;
            base.setUp();

            macroConnect();

            if (String.IsNullOrEmpty(strCatalog))
                oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                    strCatalog,
                                                    strSchema,
                                                    strName), 0);
            else
                oGisDb.sqlQueryOpen(Format(getCmd( 7 ),
                                                    Format(getCmd( 54 ),
                                                        strCatalog),
                                                    strSchema,
                                                    strName), 0);

            if (oGisDb.sqlQueryEof(0))
            {
                oGisDb.sqlQueryClose(0);
                throw new EGIS_Exception(__Global.GIS_RS_ERR_LAYERNOEXIST,
                        Table, 0);
            }

            // When the catalog row has a DEFINITION, its WKT sets the coordinate system; otherwise
            // EPSG 0 is used.
            Object fldWkt = oGisDb.sqlQueryGetField(getCmd( 61 ), 0);
            if (!VarIsNull(fldWkt) &&
                !VarIsEmpty(fldWkt))
            {
                SetCSByWKT(VarToString(
                                oGisDb.sqlQueryGetField(
                                        getCmd( 61 )
                                        , 0)));
            }
            else
            {
                SetCSByEPSG(0);
            }

            oGisDb.sqlQueryClose(0);


            DRAROVEL_Extent ext;
            try
            {
                try
                {
                    oGisDb.sqlQueryOpen(Format(getCmd( 15 ),
                                                        TableGeometry),
                                                        0
                                                        );

                    // A null bound from the aggregate query (for example on an empty table)
                    // becomes ±1e99. Any failure of the whole query falls back to GisWholeWorld.
                    fldWkt = oGisDb.sqlQueryGetField(getCmd( 16 ), 0);
                    if (VarIsNull(fldWkt) ||
                        VarIsEmpty(fldWkt))
                        ext.XMin = -1e99;
                    else
                        ext.XMin = VarToDouble(fldWkt);

                    fldWkt = oGisDb.sqlQueryGetField(getCmd( 18 ), 0);
                    if (VarIsNull(fldWkt) ||
                        VarIsEmpty(fldWkt))
                        ext.XMax = 1e99;
                    else
                        ext.XMax = VarToDouble(fldWkt);

                    fldWkt = oGisDb.sqlQueryGetField(getCmd( 17 ), 0);
                    if (VarIsNull(fldWkt) ||
                        VarIsEmpty(fldWkt))
                        ext.YMin = -1e99;
                    else
                        ext.YMin = VarToDouble(fldWkt);

                    fldWkt = oGisDb.sqlQueryGetField(getCmd( 19 ), 0);
                    if (VarIsNull(fldWkt) ||
                        VarIsEmpty(fldWkt))
                        ext.YMax = 1e99;
                    else
                        ext.YMax = VarToDouble(fldWkt);
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
                Extent = ext;
            }
            catch (Exception)
            {
                Extent = __Global.GisWholeWorld();
            }

            try
            {
                // The filter "<uid>=0" is only used so that sqlQueryStructure can read the column
                // layout. Structure errors are ignored and only close the query.
                oGisDb.sqlQueryOpen(Format(getCmd( 21 ),
                                            TableFeatures,
                                            Format("%s=0",nameColumnFeaUid)), 0);
                oGisDb.sqlQueryStructure(nameColumnFeaUid,nameColumnGeometry,this.macroAddField);
                oGisDb.sqlQueryClose(0);
            }
            catch(Exception)
            {
                oGisDb.sqlQueryClose(0);
            }

            // Clearing the cache first makes prepareColumnsNames rebuild the list from the fields
            // just loaded.
            columnsNames = "";
            columnsNames = prepareColumnsNames();

            // for SQL queries mask in case of UID next/prior nonsense
            fixGEOUID = -1;
            // sets file format description
            FFileInfo = "Sybase SQL Anywhere Spatial Vector Coverage (TTKLS)";
        }
        #endregion // OnStart

        #region cursorOpen
        /// <summary>
        /// Gets a cursor number from the base class and grows cursorSql to fit it, resetting that
        /// slot's shapes and join flags. Cursors above 1 are also opened on the database object.
        /// Runs under the thread lock.
        /// </summary>
        protected internal override int cursorOpen( )
        {
            int _cursor = -1 ;
            lockThread();                                                     // __thread_lock
            try
            {
                _cursor = base.cursorOpen();

                // Array.Resize also creates the array when cursorSql is still null.
                if (_cursor >= (cursorSql != null ? cursorSql.Length : 0))
                    Array.Resize( ref cursorSql, _cursor + 1 ) ;

                cursorSql[_cursor].curInUse = true;
                cursorSql[_cursor].currPoint      =
                    new DRAROVEL_ShapePoint(null, null, false, -1, null);
                cursorSql[_cursor].currMultipoint =
                    new DRAROVEL_ShapeMultiPoint(null, null, false, -1, null);
                cursorSql[_cursor].currArc        =
                    new DRAROVEL_ShapeArc(null, null, false, -1, null);
                cursorSql[_cursor].currPolygon    =
                    new DRAROVEL_ShapePolygon(null, null, false, -1, null );
                cursorSql[_cursor].disableJoinPrimary = false;
                cursorSql[_cursor].disableJoin        = false;

                if ( _cursor > 1 )
                    oGisDb.cursorOpen( _cursor );
            }
            finally
            {
                unlockThread();
            }

            return _cursor;
        }
        #endregion  // cursorOpen

        #region cursorClose
        /// <summary>
        /// Frees the slot's shape objects, marks it unused, then removes trailing unused slots. For
        /// example, with slots 0–3 where only 0 and 1 remain in use after closing 3, the array
        /// shrinks to two entries. Cursors above 0 are closed on the database object before the
        /// base close.
        /// </summary>
        protected internal override void cursorClose( int _cursor )
        {
            lockThread();                                                     // __thread_lock
            try
            {
                Int32 i;

                cursorSql[_cursor].curInUse = false;

                FreeObject(ref cursorSql[_cursor].currPoint);
                FreeObject(ref cursorSql[_cursor].currMultipoint);
                FreeObject(ref cursorSql[_cursor].currArc);
                FreeObject(ref cursorSql[_cursor].currPolygon);

                for (i = (cursorSql != null ? cursorSql.Length : 0) - 1; i >= 0; i--)
                    if (!cursorSql[i].curInUse)
                        Array.Resize( ref cursorSql, i  );
                    else
                        break;

                if (_cursor > 0 && oGisDb != null)
                    oGisDb.cursorClose(_cursor);

                base.cursorClose( _cursor );
            }
            finally
            {
                unlockThread();
            }
        }
        #endregion  // cursorClose

        #region cursorFirst
        /// <summary>
        /// Starts a read. It applies the code page, lets the base class record the extent, query
        /// and relation, then chooses and opens one SELECT and reads the first matching shape with
        /// cursorNext. Any error marks the cursor as finished instead of propagating.
        /// </summary>
        protected internal override void cursorFirst(
                    Int32      _cursor,
                    Boolean    _viewerCS,
                    DRAROVEL_Extent _extent,
                    String     _query,
                    DRAROVEL_Shape _shape,
                    String     _de9im,
                    Boolean    _skipDeleted
                )
        {
            lockThread();                                                     // __thread_lock
            try
            {
                iCodePage     = CodePage;
                iJoinCodePage = JoinCodePage;
                 // set charset
                oGisDb.iCodePage = iCodePage;

                cursorSql[_cursor].currShape = null;

                // An empty extent matches nothing, so the cursor is marked as finished.
                if (__Global.GisIsNoWorld(_extent))
                {
                    cursorSql[_cursor].isEof = true;
                    return ;
                }

                try
                {
                    // With server-side relations the base class gets no shape and no DE-9IM
                    // pattern, and the candidate list is emptied. With client-side relations both
                    // are passed and candidates are prepared, to be matched later in cursorNext.
                    if (isDe9iOnServerSide)
                    {
                        base.cursorFirstInternal(_cursor,
                                                 _viewerCS,
                                                 _extent,
                                                 _query,
                                                 null,
                                                 "",
                                                 _skipDeleted );
                        cursorState[_cursor].curCandidates.Clear();
                    }
                    else
                    {
                        base.cursorFirstInternal(_cursor,
                                                 _viewerCS,
                                                 _extent,
                                                 _query,
                                                 _shape,
                                                 _de9im,
                                                 _skipDeleted );
                        prepareCandidates(_cursor);
                    }

                    // The stored query is expanded with the dialect list, and GIS_UID is replaced
                    // by the record-number token before the pseudo-column test.
                    String expQuery =  __Global.ExpandSQLMacros(cursorState[_cursor].curQuery, 
                                                                                   this.FSQLDialectList);
                    expQuery = __Global.ReplaceSQLToken(expQuery, "GIS_UID", this.getCmdGEOUID(1));
                    cursorSql[_cursor].fullSearch =
                        __Global.TestSQLTokens(
                            expQuery,
                            "GIS_UID\r\n" +
                            "GIS_SELECTED\r\n" +
                            "GIS_HIDDEN\r\n" +
                            "GIS_AREA\r\n" +
                            "GIS_LENGTH\r\n" +
                            "GIS_COORD_Z\r\n" +
                            "GIS_COORD_M\r\n" +
                            "GIS_NOW\r\n" +
                            "GIS_MIN_X\r\n" +
                            "GIS_MIN_Y\r\n" +
                            "GIS_MIN_Z\r\n" +
                            "GIS_MIN_M\r\n" +
                            "GIS_MAX_X\r\n" +
                            "GIS_MAX_Y\r\n" +
                            "GIS_MAX_Z\r\n" +
                            "GIS_MAX_M\r\n" +
                            "GIS_CENTER_X\r\n" +
                            "GIS_CENTER_Y\r\n" +
                            "GIS_CENTER_Z\r\n" +
                            "GIS_CENTER_M\r\n" +
                            "GIS_CENTROID_X\r\n" +
                            "GIS_CENTROID_Y\r\n" +
                            "GIS_NUM_PARTS\r\n" +
                            "GIS_NUM_POINTS\r\n" +
                            "GIS_AGGREGATED_COUNT\r\n" +
                            "GIS_AGGREGATED_VALUE\r\n" +
                            "GIS_SHAPE_TYPE\r\n" +
                            "GIS_VIEWER_SCALE\r\n" +
                            "GIS_VIEWER_LEVEL");
                    if (Pos("db.", expQuery) >= 0)
                        cursorSql[_cursor].fullSearch = true;

                    if (JoinPrimary == null)
                        JoinPrimary = "";

                    DRAROVEL_Extent ext;
                    Boolean createShp;
                    // A bounding-box query is used only for a real extent smaller than a quarter
                    // of the layer's area. For a 100×100 layer, a 40×40 view (1600 < 2500) uses
                    // the box forms 23–26, while a 60×60 view (3600) reads the whole table through
                    // forms 27–30.
                    if (__Global.GisIsWholeWorld(cursorState[_cursor].curRawExtent) ||
                        __Global.GisIsNoWorld(cursorState[_cursor].curRawExtent))
                        createShp = false;
                    else
                        createShp = __Global.GisExtentArea(cursorState[_cursor].curExtent) <
                                    __Global.GisExtentArea(Extent) / 4.0;

                    String paramDE9im;
                    String paramShp;
                    String s;
                    // Builds a server-side ST_Relate test from the shape's WKB in hex with srId.
                    // The pattern is extended with '*' wildcards, which leave the extra DE-9IM
                    // cells unconstrained.
                    if (isDe9iOnServerSide && _shape != null &&
                        !String.IsNullOrEmpty(_de9im))
                    {
                        paramShp = Format( "ST_Geometry::ST_GeomFromWKB(0x%s,%d)",
                                            DRAROVEL_GeometryFactory.GisExportWKB2Hex(_shape), srId);

                        paramDE9im = _de9im;
                        for (int i = StringLast(_de9im); i <= 8; ++i)
                            paramDE9im += "*";

                        s = Format("%s.ST_Relate(GEO.%s,'%s')=1", 
                                paramShp,
                                nameColumnGeometry,
                                paramDE9im);
                    }
                    else
                    {
                        paramShp = "";
                        paramDE9im = "";
                        s = "";
                    }

                    // In each branch, a non-empty relation test selects the form that takes it.
                    // The expanded filter goes into the SQL only when it is non-empty and
                    // fullSearch is off, because the GIS_ pseudo-columns cannot be evaluated by
                    // the server.
                    if (__Global.GisIsWholeWorld(cursorState[_cursor].curRawExtent) ||
                         !createShp)
                    {
                        columnsNames = prepareColumnsNames();
                        if (String.IsNullOrEmpty(expQuery) || cursorSql[_cursor].fullSearch)
                        {
                            if (!String.IsNullOrEmpty(s))
                                oGisDb.sqlQueryOpen(Format( getCmd( 27 ),
                                                                columnsNames,
                                                                TableGeometry ,
                                                                s), _cursor) ;
                            else
                                oGisDb.sqlQueryOpen(Format( getCmd( 28 ),
                                                                columnsNames,
                                                                TableGeometry), _cursor);
                        }
                        else
                            if (!String.IsNullOrEmpty(s))
                                oGisDb.sqlQueryOpen(Format( getCmd( 29 ),
                                                                columnsNames,
                                                                TableGeometry,
                                                                s,
                                                                expQuery), _cursor);
                            else
                                oGisDb.sqlQueryOpen(Format( getCmd( 30 ),
                                                                columnsNames,
                                                                TableGeometry,
                                                                expQuery), _cursor);
                    }
                    else
                    {
                        // Clamps the query extent to ±1e37 so the ST_Point corners get finite
                        // numbers. DotFloatToStr writes them with a dot as decimal separator.
                        ext = __Global.GisCommonExtent(cursorState[_cursor].curExtent,
                            __Global.GisExtent(-1e+37, -1e+37, 1e+37, 1e+37));
                        if (String.IsNullOrEmpty(expQuery) || cursorSql[_cursor].fullSearch)
                        {
                            if (!String.IsNullOrEmpty(s))
                                oGisDb.sqlQueryOpen(Format( getCmd( 23 ),
                                                                columnsNames,
                                                                TableGeometry ,
                                                                DotFloatToStr(ext.XMin),
                                                                DotFloatToStr(ext.YMin),
                                                                srId,
                                                                DotFloatToStr(ext.XMax),
                                                                DotFloatToStr(ext.YMax),
                                                                srId,
                                                                s), _cursor) ;
                            else
                                oGisDb.sqlQueryOpen(Format( getCmd( 24 ),
                                                                columnsNames,
                                                                TableGeometry,
                                                                DotFloatToStr(ext.XMin),
                                                                DotFloatToStr(ext.YMin),
                                                                srId,
                                                                DotFloatToStr(ext.XMax),
                                                                DotFloatToStr(ext.YMax),
                                                                srId), _cursor);
                        }
                        else
                            if (!String.IsNullOrEmpty(s))
                                oGisDb.sqlQueryOpen(Format( getCmd( 25 ),
                                                                columnsNames,
                                                                TableGeometry,
                                                                DotFloatToStr(ext.XMin),
                                                                DotFloatToStr(ext.YMin),
                                                                srId,
                                                                DotFloatToStr(ext.XMax),
                                                                DotFloatToStr(ext.YMax),
                                                                srId,
                                                                s,
                                                                expQuery), _cursor);
                            else
                                oGisDb.sqlQueryOpen(Format( getCmd( 26 ),
                                                                columnsNames,
                                                                TableGeometry,
                                                                DotFloatToStr(ext.XMin),
                                                                DotFloatToStr(ext.YMin),
                                                                srId,
                                                                DotFloatToStr(ext.XMax),
                                                                DotFloatToStr(ext.YMax),
                                                                srId,
                                                                expQuery), _cursor);
                    }
                    // isFirst stops cursorNext from moving past the first row, which the query has
                    // just produced.
                    cursorSql[_cursor].isEof = false;
                    cursorSql[_cursor].isFirst = true;
                    cursorNext(_cursor);
                }
                catch ( Exception )
                {
                    cursorSql[_cursor].isEof = true;
                    return;
                }
            }
            finally
            {
                unlockThread();
            }
        }
        #endregion // cursorFirst

        #region cursorNext
        /// <summary>
        /// Moves to the next shape that passes the filters. Database rows come first, then
        /// candidate shapes once the query is exhausted. Each shape is removed from the candidates,
        /// and deleted shapes are skipped when requested. Every 1000 rows HourglassShake can stop
        /// the loop, leaving currShape null without setting isEof.
        /// </summary>
        protected internal override void cursorNext( int _cursor )
        {
            int i = 0;
            lockThread();                                                     // __thread_lock
            try
            {
                try
                {
                    while(!cursorEof(_cursor))
                    {
                        i++;
                        if (i % 1000 == 0 && HourglassShake())
                        {
                            cursorSql[_cursor].currShape = null;
                            break;
                        }

                        cursorSql[_cursor].currShape = null;
                        if (!oGisDb.sqlQueryEof(_cursor) && !cursorSql[_cursor].isFirst)
                            oGisDb.sqlQueryMoveNext(_cursor);

                        cursorSql[_cursor].isFirst = false;
                        // A row whose shape comes back null from readShape is skipped so that the
                        // next row is read.
                        if (!oGisDb.sqlQueryEof(_cursor))
                        {
                            readShape( _cursor );
                            if ( cursorSql[_cursor].currShape == null )
                                // row locking disallowed, so try next row
                                continue;
                        }

                        // When the query has no rows left, shapes come from nextCandidate; when
                        // that runs out too, the cursor reaches its end.
                        if (cursorSql[_cursor].currShape == null)
                        {// there is a candidate shape for it
                            cursorSql[_cursor].currShape = nextCandidate(_cursor);
                            if (cursorSql[_cursor].currShape == null)
                            {// no more candidates, say EOF
                                cursorSql[_cursor].isEof = true;
                                return;
                            }
                        }
                        removeCandidate(_cursor, cursorSql[_cursor].currShape);

                        if (cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted)
                            continue;
                        // Scope is checked only for editable shapes, full searches, shape or
                        // relation queries, or sized shapes during painting. Because && binds
                        // tighter than ||, the SmartSize test applies only to the in-paint case.
                        if ((cursorSql[_cursor].currShape.IsEditable || cursorSql[_cursor].fullSearch
                                || cursorState[_cursor].curShape != null || cursorState[_cursor].curRelShape != null
                                || (this.Viewer != null && this.Viewer.Ref.InPaint)
                                    && cursorSql[_cursor].currShape.SmartSize != 0)
                            && !isInScope(cursorSql[_cursor].currShape, _cursor))
                        {
                            continue;
                        }
                        return;
                    }
                }
                catch (Exception)
                {
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally
            {
                unlockThread();
            }
        }
        #endregion // cursorNext

        #region cursorEof
        /// <summary>
        /// Reads only the flag kept in cursorSql; the database query's own end state is not
        /// consulted.
        /// </summary>
        protected internal override bool cursorEof( int _cursor )
        {
            return cursorSql[_cursor].isEof;
        }
        #endregion // cursorEof

        #region cursorShape
        /// <summary>
        /// A shape read by this class comes first; the base cursor shape is used only when there is
        /// none.
        /// </summary>
        protected internal override DRAROVEL_Shape cursorShape(int _cursor)
        {
            if (cursorSql[_cursor].currShape != null)
                return cursorSql[_cursor].currShape;

            return base.cursorShape(_cursor);
        }
        #endregion // cursorShape
        #region doDestroy

        /// <summary>
        /// Creates the storage for a new layer after the base Build. With a path, a fresh instance
        /// of the same runtime type is configured with this layer's parameters, CS, password
        /// handler and SQL event; it then connects, prepares the catalog, drops any old table and
        /// creates the new one. Without a path this instance creates the table directly, without
        /// the drop.
        /// </summary>
        public override void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
        {
            base.Build(_path, _extent, _type, _dim);
            if (IsReadOnly)
                return;

            if (!String.IsNullOrEmpty(_path))
            {
                DRAROVEL_LayerSqlAnywhereAbstract masterLayer = Activator.CreateInstance(GetType()) as DRAROVEL_LayerSqlAnywhereAbstract;
                try
                {
                    masterLayer.FSQLParameters.Assign(FSQLParameters);
                    masterLayer.Path = _path;
                    masterLayer.CS = this.CS;
                    masterLayer.FOnPassword = FOnPassword;

                    masterLayer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;

                    // The requested dimension and shape type are added to what the new instance
                    // supports and become its defaults before it connects.
                    masterLayer.SupportedDimensions = masterLayer.SupportedDimensions | _dim;
                    masterLayer.DefaultDimension = _dim;

                    masterLayer.SupportedShapes = masterLayer.SupportedShapes | _type;
                    masterLayer.DefaultShapeType = _type;

                    masterLayer.macroConnect();
                    try
                    {
                        try
                        {
                            masterLayer.macroMasterCreate();
                        }
                        catch (Exception )
                        {
                        }
                        try
                        {
                            masterLayer.macroTableDrop();
                        }
                        catch (Exception )
                        {
                        }
                        masterLayer.macroTableCreate(_extent, _type);
                    }
                    finally
                    {
                        masterLayer.macroDisconnect();
                    }
                }
                finally
                {
                    FreeObject(ref masterLayer);
                }
            }
            else
            {
                macroConnect();
                try
                {
                    try
                    {
                        macroMasterCreate();
                    }
                    catch (Exception )
                    {
                    }
                    macroTableCreate(_extent, _type);
                }
                finally
                {
                    macroDisconnect();
                }
            }
        }

        /// <summary>
        /// Replaces this layer's contents with _layer's. It drops the existing table, rebuilds it,
        /// copies and aligns the field structure, then writes every matching shape as an import,
        /// growing the extent from the shapes it writes. At the end the layer is disconnected,
        /// cleared and reopened with its original ViewFeatures; errors during that reopen are
        /// ignored.
        /// </summary>
        public override void ImportLayerEx(DRAROVEL_LayerVector _layer, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, String _scope, DRAROVEL_Shape _shape, String _de9im, bool _truncated)
        {
            if (IsReadOnly)
                return;

            if (_layer == null)
                return;

            DRAROVEL_Shape     shp;
            DRAROVEL_Shape     s;
            DRAROVEL_ShapeType tType;
            Boolean        firstShpContour;
            uint           shpCount = 0;
            Boolean        abort = false;
            long           lastUid;

            lastUid = _layer.GetLastUid();
            

            this.Extent = _layer.Extent;
                
            tType = _type;

            firstShpContour = true;
            // Unknown means: use the source layer's default type. The filter below then keeps only
            // shapes of that type.
            if (tType == DRAROVEL_ShapeType.Unknown)
                tType = _layer.DefaultShapeType;
            RaiseBusyPrepare(_layer,
                     LorlaRel.RTL.__Global.
                                Format(__Global._rsrc(__Global.GIS_RS_BUSY_SAVE),
                                        Name));
            String s1 = this.FViewFeatures ;
            try
            {
                // remove previously catalog structure
                try
                {
                    macroConnect();
                    macroTableDrop();
                    macroDisconnect();
                }
                catch (Exception)
                {
                }
                // is required to allow feature table creating
                this.ViewFeatures = "";
                
                // create new layer structure
                Build(Path, __Global.GisExtent(0.0, 0.0, 0.0, 0.0), tType, _layer.DefaultDimension);

                macroConnect();

                this.ViewFeatures = "";
                        

                // prepare fields layer structure
                Fields.Clear();
                    
                    ImportStructure(_layer);
                            
                    Int32 maxLength;
                    
                    try
                    {		
                        // The same name-length limit as macroTableAlter, with 16 as the fallback.
                        maxLength = StrToInt(getCmd( 51 ));
                    }
                    catch (Exception )
                    {
                        maxLength = 16;
                    }

                    PrepareExportFieldNames(maxLength);
                    macroTableAlter( this ) ;
                    ExportStructureToFLD();

                    macroUpdateStart();	
                    macroBeginBatchMode();
                    try
                    {
                        foreach (DRAROVEL_Shape shape in _layer.Loop(_extent, _scope, _shape, _de9im))
                        {
                            shp = shape;
                            // PrepareExportShape can return the source shape itself or a new
                            // object, and only a new object is freed in the finally block. A null
                            // result is not written.
                            s = shp.PrepareExportShape(this.CS, _extent, _truncated, true);
                            if (s != null)
                            {
                                try
                                {
                                    if (!s.IsDeleted && ((s.ShapeType == tType) || (tType == DRAROVEL_ShapeType.Unknown)))
                                    {
                                        // The first written shape sets the extent, replacing the
                                        // one copied from the source layer; later shapes extend
                                        // it.
                                        if (firstShpContour)
                                        {
                                            this.Extent = s.Extent;
                                            firstShpContour = false;
                                        }
                                        else
                                            this.Extent = __Global.GisMaxExtent(this.Extent, s.Extent);

                                        macroShapeUpdate(s, true);
                                    }
                                }
                                finally
                                {
                                    if (shp != s)
                                        FreeObject(ref s);
                                }
                            }
                            // Progress is reported when shpCount % 100 == 1, before the increment,
                            // so on the 2nd, 102nd, 202nd shape and so on. Stopping there ends the
                            // loop, but the finally block still updates the master and closes the
                            // update.
                            if (shpCount % 100 == 1)
                            {
                                abort = RaiseBusyShake(_layer, shp.Uid, lastUid);
                                if (abort)
                                    break;
                            }
                            ++shpCount;
                        }
                    }
                    finally
                    {
                        macroMasterUpdate(this.Extent, tType, "", DRAROVEL_DimensionType.XY);
                        macroUpdateEnd();
                        macroEndBatchMode();
                        this.FIsModified = false;
                    }
            }
            finally
            {
                try
                {
                    macroDisconnect();
                    Items.Clear();
                    Fields.Clear();
                    FIsModified = false;
                    FIsOpened = false;
                    ViewFeatures = s1;
                    Open();
                }
                catch (Exception)
                {
                }

                RaiseBusyRelease(_layer);
            }
        }

        /// <summary>
        /// Adds _layer's shapes to the existing table without dropping it. It merges the field
        /// structures, then writes every matching shape as a new import. The current extent is kept
        /// and extended unless it is the whole world, in which case the first written shape
        /// replaces it.
        /// </summary>
        public override void MergeLayerEx(
                    DRAROVEL_LayerVector    _layer,
                    DRAROVEL_Extent         _extent,
                    DRAROVEL_ShapeType      _type,
                    String              _scope,
                    DRAROVEL_Shape          _shape,
                    String              _de9im,
                    Boolean             _truncated,
                    Boolean             _restrict
                )
        {
            if (IsReadOnly)
                return;

            if ( _layer == null )
                return ;

            DRAROVEL_Shape     shp;
            DRAROVEL_Shape     s;
            DRAROVEL_ShapeType  tType;
            Boolean        firstShpContour;
            uint           shpCount;
            Boolean        abort       = false ;
            long            lastUid   ;

            macroConnect();
            lastUid = _layer.GetLastUid();

            Extent = Extent;

            if (__Global.GisIsWholeWorld( Extent ))
                firstShpContour = true;
            else
                firstShpContour = false;

            shpCount = 0;

            tType  = _type;

            RaiseBusyPrepare(_layer,
                             LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_SAVE), Name));
            try
            {
                Int32 maxLength;
                try
                {
                    maxLength = StrToInt(getCmd(51));
                }
                catch ( Exception )
                {
                    maxLength = 16;
                }

                PrepareExportFieldNames(maxLength) ;
                // Both layers prepare their export names with the same limit before MergeStructure
                // matches their fields.
                _layer.PrepareExportFieldNames(maxLength, !((Object)this == (Object)_layer));

                MergeStructure(_layer, _restrict, true);

                macroUpdateStart();
                try
                {
                    foreach( DRAROVEL_Shape shape in _layer.Loop(_extent, _scope, _shape, _de9im) )
                    {
                        shp = shape ;

                        s = shp.PrepareExportShape(this.CS, _extent, _truncated, true);
                        if (s != null)
                        {
                            try
                            {
                                if (!s.IsDeleted && ((s.ShapeType == tType) || (tType == DRAROVEL_ShapeType.Unknown)))
                                {
                                    if (firstShpContour)
                                    {
                                        Extent = s.Extent;
                                        firstShpContour = false;
                                    }
                                    else
                                    {
                                        this.Extent = __Global.GisMaxExtent(this.Extent, s.Extent) ;
                                    }

                                    macroShapeUpdate(s, true);
                                }
                            }
                            finally
                            {
                                if (shp != s)
                                    FreeObject(ref s);
                            }
                        }
                        if (shpCount % 100 == 1)
                        {
                            abort = RaiseBusyShake(_layer, shp.Uid, lastUid);
                            if (abort)
                                break;
                        }
                        ++shpCount;
                    }
                }
                finally
                {
                    macroMasterUpdate(this.Extent, tType, this.Table, DRAROVEL_DimensionType.XY );
                    macroUpdateEnd();
                    this.FIsModified = false;
                }
                
            }
            finally
            {
                RaiseBusyRelease(_layer);
            }
        }

        /// <summary>
        /// Lists the layers registered in the geometry catalog (command 9), one entry per row, with
        /// the table name from column 1 and the type from column 2. Known type names map as in
        /// macroConnect, plus a complex kind for entry 73. A failure while reading keeps the rows
        /// read so far. An EGIS_Exception from the connection is logged and the partial list is
        /// returned.
        /// </summary>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            String        tblName;
            String        fldName;
            String        geoFlags;
            DRAROVEL_ShapeType iType;
            TList<DRAROVEL_LayerInfo> res = new TList<DRAROVEL_LayerInfo>();

            try
            {
                macroConnect();
                try
                {
                    try
                    {
                        oGisDb.sqlQueryOpen(getCmd( 9 ), 0);
                        while (!oGisDb.sqlQueryEof(0))
                        {
                            fldName = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                            tblName = VarToString(oGisDb.sqlQueryGetFieldById(1, 0));
                            geoFlags = VarToString(oGisDb.sqlQueryGetFieldById(2, 0));
                            if (geoFlags == getCmd(67))
                            {
                                iType = DRAROVEL_ShapeType.Point;
                            }
                            else
                                if (geoFlags == getCmd(68))
                                {
                                    iType = DRAROVEL_ShapeType.MultiPoint;
                                }
                                else
                                    if (geoFlags == getCmd(69) || geoFlags == getCmd(70))
                                    {
                                        iType = DRAROVEL_ShapeType.Arc;
                                    }
                                    else
                                        if (geoFlags == getCmd(71) || geoFlags == getCmd(72))
                                        {
                                            iType = DRAROVEL_ShapeType.Polygon;
                                        }
                                        else
                                            if (geoFlags == getCmd(73))
                                            {
                                                iType = DRAROVEL_ShapeType.Complex;
                                            }
                                            else
                                                iType = DRAROVEL_ShapeType.Unknown;

                            res.Add(new DRAROVEL_LayerInfo(tblName, DRAROVEL_RegisteredLayerType.Vector, iType));


                            oGisDb.sqlQueryMoveNext(0);
                        }
                    }
                    catch (Exception )
                    {
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                    macroDisconnect();
                }
            }
            catch (EGIS_Exception e)
            {
                DRAROVEL_Logger.AsError(__Global.GetClassName(this), e.Message);
            }
            return res;
        }

        /// <summary>
        /// Forgets the current shape of cursors 0 and 1 so they do not return reverted data.
        /// </summary>
        public override void RevertShapes()
        {
            base.RevertShapes();

            for (int i = 0; i <= 1; i++)
            {
                cursorSql[i].currShape = null;
            }

        }

        /// <summary>
        /// Finds a shape by UID. It tries the base class, then the cursor's current shape, then
        /// reads forward while UIDs are still below the target (rows are ordered by record number).
        /// As a last resort it reruns cursorFirst on the UID range _uid.._uid+100, so 500 gives
        /// "(GIS_UID&gt;=500) and (GIS_UID&lt;=600)". Returns null when none of these finds it.
        /// </summary>
        public override DRAROVEL_Shape GetShape(
            long _uid, 
            Int32 _cursor)
        {

            lockThread();                                                     // __thread_lock
            try
            {
                DRAROVEL_Shape res = base.GetShape(_uid, _cursor);
                if (res != null)
                    return res;

                if (cursorShape(_cursor) != null && cursorShape(_cursor).Uid == _uid)
                    return cursorShape(_cursor);

                while (!cursorEof(_cursor))
                {
                    cursorNext(_cursor);
                    if (cursorShape(_cursor) != null)
                    {
                        if (cursorShape(_cursor).Uid == _uid)
                            return cursorShape(_cursor);

                        if (cursorShape(_cursor).Uid > _uid)
                            break;
                    }
                    else
                        break;
                }

                cursorSql[_cursor].disableJoinPrimary = true;
                try
                {
                    cursorFirst(_cursor, false, __Global.GisWholeWorld()
                        , Format(getCmd(49), "GIS_UID", _uid, "GIS_UID", _uid + 100), null, "", true);
                }
                finally
                {
                    cursorSql[_cursor].disableJoinPrimary = false;
                }

                if (cursorShape(_cursor) != null && cursorShape(_cursor).Uid == _uid)
                    return cursorShape(_cursor);

                return null;
            }
            finally
            {
                unlockThread();
            }
        }

        /// <summary>
        /// Returns the larger of the table's maximum record number and the base class's last UID,
        /// so UIDs of unsaved shapes are also counted.
        /// </summary>
        public override long GetLastUid()
        {
            lockThread();                                                     // __thread_lock
            try
            {
                long l = macroUidLast();
                long res = base.GetLastUid();
                if (l > res)
                    res = l;

                return res;
            }
            finally
            {
                unlockThread();
            }
        }

        /// <summary>
        /// Hands out a UID by inserting a placeholder row through macroUidReserve, under the thread
        /// lock.
        /// </summary>
        public override long GetNewUid()
        {
            lockThread();                                                     // __thread_lock
            try
            {
                return macroUidReserve();
            }
            finally
            {
                unlockThread();
            }
        }

        /// <summary>
        /// Writes modified items to the table. It aligns the columns first, then deletes removed
        /// shapes, updates changed ones and grows the extent. The master update and the clearing of
        /// Items happen only when the loop was not aborted. Candidates and current shapes of
        /// cursors 0 and 1 are always reset before base.SaveData runs.
        /// </summary>
        public override void SaveData()
        {
            int i;
            DRAROVEL_Shape shape;
            bool firstShape;
            uint shapeCount = 0 ;
            int iCount;
            bool abort = false;

            SaveFieldRules() ;
            if (IsReadOnly)
                return;

            iCodePage     = CodePage;
            iJoinCodePage = JoinCodePage;

            iCount = Items.Count;
            RaiseBusyPrepare(this,
                             LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_SAVE), Name));
            try
            {
                macroConnect();

                macroTableAlter(this) ;

                firstShape = true;
                {
                    ExportStructureToFLD();
                }

                bool doCommit = false;
                macroUpdateStart();
                try
                {
                    for (i = 0; i <= (Items.Count - 1); i++)
                    {
                        shape = Items[i];
                        if (!shape.IsModified)
                        {// skip ushanged shapes
                            continue;
                        }
                        else
                        {
                            if (shape.IsDeleted)
                            {// shape is deleted so should be physically deleted from database
                                macroShapeDelete(shape.Uid) ;
                                continue;
                            }

                            // When the stored extent is empty or the whole world, the first
                            // written shape's extent replaces it before the merge below.
                            if (firstShape)
                            {// in case we don't have extent - get it from the query
                                if (__Global.GisIsNoWorld(Extent) || __Global.GisIsWholeWorld(Extent))
                                    Extent = shape.Extent;
                                firstShape = false;
                            }

                            Extent = __Global.GisMaxExtent(Extent, shape.Extent);

                            macroShapeUpdate(shape, false) ;

                            shapeCount++;
                            // shapeCount is incremented first, so progress is reported at the 1st,
                            // 101st, 201st written shape. Stopping there leaves doCommit false.
                            if (shapeCount % 100 == 1)
                            {
                                abort = RaiseBusyShake(this, i + 1, iCount);
                                if (abort)
                                    break;
                            }
                        }
                    }
                    doCommit = !abort;
                }
                finally
                {
                    if (doCommit)
                    {
                        // firstShape still being true means no shape was written, and then the
                        // master is not updated.
                        if (!firstShape)
                            macroMasterUpdate(Extent, DefaultShapeType, Table, DRAROVEL_DimensionType.XY );
                        Items.Clear();
                    }

                    macroUpdateEnd();
                    FIsModified = false;

                    for (i = 0; i <= 1; i++)
                    {
                        prepareCandidates(i);
                        cursorSql[i].currShape = null;
                    }
                }
            }
            finally
            {
                RaiseBusyRelease(this);
            }


            base.SaveData();
        }


        /// <summary>
        /// Returns 0 when dormant mode is off and 1 for any other mode.
        /// </summary>
        public override Int32 DormantGain()
        {
            if (DormantMode == DRAROVEL_LayerDormantMode.Off)
                return 0;

            switch (DormantMode)
            {
                case DRAROVEL_LayerDormantMode.Off:
                    return 0 ;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Adds closing of query slot 0 and both table slots to the base Dormant.
        /// </summary>
        public override void Dormant()
        {
            base.Dormant();
            oGisDb.sqlQueryClose(0);
            oGisDb.sqlTableClose(0);
            oGisDb.sqlTableClose(1);
        }
        #endregion

        #region MetaClass

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Metadata singleton for the layer type, created once by the static constructor.
        /// </summary>
        public class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            public static readonly MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlAnywhereAbstract);
            }

            /// <summary>
            /// Always throws, because this type is abstract and cannot be created through the
            /// metaclass.
            /// </summary>
            public override Object @new()
            {
                throw new Exception("abstract method");
            }
        }

        #endregion // MetaClass

    }
}
