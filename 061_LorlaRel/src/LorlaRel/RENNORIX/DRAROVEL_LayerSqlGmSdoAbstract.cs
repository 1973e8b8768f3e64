/*
 * Reads and writes vector features kept in an SDO_GEOMETRY column of an Oracle database, using the
 * GDOSYS catalogue tables together with the database's own spatial metadata views to find the
 * geometry column, key column, coordinate system, dimension count and extent. setUp runs
 * macroConnect, then macroGetMetadata, then macroQueryStructure, and each step reads state the
 * step before it filled: pathFld, pathFldUID, nDimension, lSrid, bSpatialIdx and isClob. Reading
 * goes through per-cursor state in cursorSql: cursorFirst picks one SQL template from
 * prepareCommandList and cursorNext turns each row into a reused shape object. Writing goes
 * through macroShapeUpdate, which encodes a shape into the shared sdoBuffer, while Build,
 * ImportLayerEx, MergeLayerEx and SaveData drive table creation, column changes, bulk copies and
 * metadata updates. Query and table slot 0 on oGisDb serves most helpers in turn, so each of them
 * opens and closes it before the next one runs.
 */
using System;
using System.Text;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// GeoMedia Oracle Object Model SQL Layer.
    /// </summary>
    public abstract class DRAROVEL_LayerSqlGmSdoAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        /// <summary>
        /// Set by macroCheckSpatialIndex when a usable spatial index was found or assumed.
        /// cursorFirst adds a window predicate to the SQL only when this is true, and sends DE-9IM
        /// relations to the database only when both this and bRelQuery are true.
        /// </summary>
        internal bool bSpatialIdx;
        /// <summary>
        /// Geometry column name, upper-cased. It comes from the GeometryColumn parameter, the
        /// master table, GDOSYS, the spatial metadata view, any SDO_GEOMETRY column, or the
        /// macroSetDefaults default, in that order of preference. Every geometry query, the
        /// geometry parameter name used for writing and the spatial index commands use it.
        /// </summary>
        internal String pathFld;
        /// <summary>
        /// Name of the numeric key column that serves as the feature UID. It is taken from
        /// IndexColumn or found by macroCheckIndexColumn, and it appears in every fetch, update,
        /// delete, ORDER BY and MAX(uid) query.
        /// </summary>
        internal String pathFldUID;
        /// <summary>
        /// Ordinates per vertex, normally 2, 3 or 4. It sets the thousands digit of every SDO_GTYPE
        /// written (nDimension * 1000 + type code), the number of ordinates SdoAppendPoint writes
        /// per point, and whether 2D or 3D metadata commands run. macroCheckGeometryColumn adds one
        /// per DIMINFO row, so it must be reset to 0 before that call.
        /// </summary>
        internal Int32 nDimension;
        /// <summary>
        /// SRID written into geometries and metadata. Values below 1 mean none, and macroGetSRID
        /// then emits the SQL literal NULL.
        /// </summary>
        internal Int32 lSrid;
        /// <summary>
        /// Name of the UID sequence. It is read from GDOSYS.GFIELDMAPPING, or defaulted by
        /// macroSetDefaults to the table name plus "_SEQ", and it is the name that macroTableDrop
        /// and macroCreateSequence drop.
        /// </summary>
        internal String oSeq;
        /// <summary>
        /// GCOORDSYSTEMGUID text from the GDOSYS geometry properties. It is set to empty when the
        /// table has no GDOSYS entry.
        /// </summary>
        internal String oIdx;
        /// <summary>
        /// True only when the GeometryRelationships parameter equals "Server", ignoring case.
        /// Together with bSpatialIdx it makes cursorFirst build an SDO_RELATE clause instead of
        /// leaving the relation test to the client.
        /// </summary>
        internal bool bRelQuery;
        /// <summary>
        /// Shared SDO geometry object. sqlQueryGetGeometry stores each fetched geometry here.
        /// macroShapeUpdate creates a fresh object and frees it around every write, and
        /// getSDOFromShape fills it in place, so it may only be called while this field holds a
        /// geometry object.
        /// </summary>
        internal Object sdoBuffer;
        /// <summary>
        /// Last UID handed out during an import. -1 makes the next import read MAX(uid) from the
        /// table. macroUpdateStart resets it, and a failed insert refreshes it from GetLastUid.
        /// </summary>
        internal Int64 lastFetchedInstance;
        /// <summary>
        /// ValidateSettings parameter, default true. When it is false, the key column type check is
        /// skipped and the spatial index test is looser, or is skipped entirely under
        /// ForceSpatialIndex.
        /// </summary>
        internal bool isValidateSettings;
        /// <summary>
        /// ForceSpatialIndex parameter, default false. When true, macroCheckSpatialIndex runs a
        /// probe query, or just assumes an index, instead of reading the catalogue.
        /// </summary>
        internal bool oForceIndex;
        /// <summary>
        /// Upper-cased Schema parameter. When it is non-empty it becomes oOwner, and catalogue
        /// lookups switch to the ALL_* views with an OWNER filter.
        /// </summary>
        internal String oSchema;
        /// <summary>
        /// Upper-cased User_Name parameter. It serves as oOwner when no schema is given.
        /// </summary>
        internal String oUserName;
        /// <summary>
        /// Owner used in OWNER filters and as the prefix of GDOSYS feature names of the form
        /// "OWNER.TABLE". It is the schema when one is set, otherwise the user name.
        /// </summary>
        internal String oOwner;
        /// <summary>
        /// Chooses between the USER_* catalogue commands (false) and the ALL_* commands filtered by
        /// oOwner (true) in every metadata lookup.
        /// </summary>
        internal bool oUseSchema;
        /// <summary>
        /// True when the GDOSYS geometry type value read in macroCheckGeometryColumn equals 5. The
        /// layer then exposes GM_LABEL and GM_LABEL_ANGLE as extra fields, filled from the shape's
        /// label parameters rather than from table columns.
        /// </summary>
        internal bool isClob;
        internal String oTableName;
        /// <summary>
        /// Per-cursor state, indexed by cursor id. cursorOpen grows it and cursorClose trims unused
        /// entries from the end.
        /// </summary>
        protected internal T_cursorSqlGmSdoAbstract[] cursorSql;

        /// <summary>
        /// Always throws an EGIS_Exception carrying the SQL layer error text. The explanation is
        /// prefixed with the table name when Path is empty, otherwise with GetSafeSQLPath(Path),
        /// for example "ROADS; invalid srid value 99.". Callers close query slot 0 before calling
        /// it because it never returns.
        /// </summary>
        internal void RaiseExceptionError(
            String _explanation
        )
        {
            if (LorlaRel.RTL.__Global.IsStringEmpty(Path))
                throw new EGIS_Exception(
                    __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
                    // explanation
                    Table + "; " + _explanation, 0
                );
            else
                throw new EGIS_Exception(
                    __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
                    // explanation
                    __Global.GetSafeSQLPath( Path ) + "; " + _explanation, 0
                );
        }

        /// <inheritdoc/>
        protected internal override void macroConnect()
        {
            // Connection setup and parameter parsing run before sqlConnect, so the parameter
            // values are in place when FSQLParameters is handed to the driver.
            initializeConnect( true );

            macroParseConfig();

            try
            {
                oGisDb.sqlConnect(
                    oGisDb.sqlBaseFolder( this ),
                    FSQLParameters
                );
            }
            catch ( Exception e )
            {
                // Any driver failure is rethrown through RaiseExceptionError, so callers only see
                // EGIS_Exception, with the driver text after the table or path.
                RaiseExceptionError( e.Message );
            }
        }

        /// <inheritdoc/>
        protected internal override void macroDisconnect()
        {
            // Slots 0 and 1 are the fixed cursor slots. Their queries and table writers are closed
            // before the connection is dropped.
            for ( Int32 i = 0; i <= 1; i++ )
            {
                oGisDb.sqlQueryClose( i );
            }
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );
            oGisDb.sqlDisconnect();
        }

        /// <summary>
        /// Prepare connection string.
        /// </summary>
        protected internal void macroParseConfig()
        {
            // Filled only when empty, so a name already set by Build or found by an earlier
            // metadata read survives a reconnect. Names are upper-cased because the catalogue
            // queries compare them with = against the dictionary's upper-case identifiers.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
                pathFld = LorlaRel.RTL.__Global.UpperCase(
                    __Global.ParamString(
                        FSQLParameters.get_Values( "GeometryColumn" ), ""
                    )
                );

            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
                pathFldUID = LorlaRel.RTL.__Global.UpperCase(
                    __Global.ParamString(
                        FSQLParameters.get_Values( "IndexColumn" ), ""
                    )
                );

            // Both sides are upper-cased, so "server", "Server" and "SERVER" all enable it. Any
            // other value, including a missing one, sets bRelQuery to false and overrides the
            // constructor's default of true.
            bRelQuery = LorlaRel.RTL.__Global.UpperCase(
                        FSQLParameters.get_Values( "GeometryRelationships" )
                     ) == LorlaRel.RTL.__Global.UpperCase( "Server" );

            // Defaults to true when the parameter is absent, so validation happens unless it is
            // switched off explicitly.
            isValidateSettings = __Global.ParamBoolean(
                                    FSQLParameters.get_Values( "ValidateSettings" ), true
                                 );

            // -1 stands for "no SRID" until metadata supplies one; macroGetMetadata resets it
            // again before reading.
            lSrid = __Global.ParamInteger(
                        FSQLParameters.get_Values( "Srid" ), -1
                    );

            oForceIndex = __Global.ParamBoolean(
                        FSQLParameters.get_Values( "ForceSpatialIndex" ), false
                    );

            oUserName = LorlaRel.RTL.__Global.UpperCase(
                        __Global.ParamString(
                            FSQLParameters.get_Values( "User_Name" ), ""
                        )
                     );

            oSchema = LorlaRel.RTL.__Global.UpperCase(
                        __Global.ParamString(
                            FSQLParameters.get_Values( "Schema" ), ""
                        )
                      );

            // Example: Schema empty and User_Name "gis" give oOwner "GIS" with USER_* lookups.
            // Schema "data" gives oOwner "DATA" with ALL_* lookups filtered by OWNER='DATA'.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( oSchema ) )
            {
                oOwner = oUserName;
                oUseSchema = false;
            }
            else
            {
                oOwner = oSchema;
                oUseSchema = true;
            }

            // The current table name is upper-cased as well, matching the case of the catalogue
            // names it is compared with.
            FCurrTable = LorlaRel.RTL.__Global.UpperCase( FCurrTable );
        }

        /// <summary>
        /// Resolves pathFld, the extent, lSrid, nDimension, isClob and DefaultShapeType from the
        /// database catalogue. The geometry column is taken from GDOSYS first (command 84), then
        /// from the spatial metadata view (3/4), then from any SDO_GEOMETRY column (101/102), and
        /// the method raises when all of them fail. It then reads DIMINFO, adding one to nDimension
        /// per row, so nDimension must be 0 on entry, as macroGetMetadata arranges.
        /// </summary>
        protected internal void macroCheckGeometryColumn()
        {
            // chk carries this layer and the extent being built into the static determineExtent.
            // It is passed by ref, so the bounds that determineExtent fills come back here.
            T_geometryCheck chk = default( T_geometryCheck );
            chk.layer = this;

            try
            {
                // Command 84 reads FIELDNAME, GEOMETRYTYPE and GCOORDSYSTEMGUID for the feature
                // "OWNER.TABLE". There is no catch, so a failure here propagates once the finally
                // has closed slot 0.
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 84 ),
                        new Object[] { oOwner, Table }
                    ),
                    0
                );
                // No GDOSYS row: pathFld falls back to the command 50 default, which is not empty,
                // so the two catalogue searches below are then skipped.
                if ( oGisDb.sqlQueryEof( 0 ) )
                {
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
                        pathFld = getCmd( 50 ); // default value <#GEOMETRY#>

                    oIdx = "";
                }
                else
                {
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
                        pathFld = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( getCmd( 48 ), 0 ) );
                    oIdx = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( getCmd( 51 ), 0 ) );
                    // The geometry type column is read under the name held in command 52. A null
                    // or empty value becomes 0, so VarToInt32 below always gets a number.
                    chk.val = oGisDb.sqlQueryGetField( getCmd( 52 ), 0 );

                    if (
                        ( LorlaRel.RTL.__Global.VarIsNull( chk.val ) || LorlaRel.RTL.__Global.VarIsEmpty( chk.val ) )
                    )
                    {
                        chk.val = 0;
                    }

                    // Only the value 5 sets isClob. Any other value, including the 0 substitute,
                    // leaves it false.
                    isClob = LorlaRel.RTL.__Global.VarToInt32( chk.val ) == 5;
                }
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }

            // use schema and owner
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
            {
                // Second search: the column registered for this table in the spatial metadata
                // view. When several columns are registered, the first row wins.
                if ( oUseSchema )
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 4 ),
                            new Object[] { oOwner, Table }
                        ),
                        0
                    );
                else
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 3 ),
                            new Object[] { Table }
                        ),
                        0
                    );

                // An empty result leaves pathFld empty, so the next search runs.
                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    pathFld = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                }
                oGisDb.sqlQueryClose( 0 );
            }

            // Third search: the first column of data type SDO_GEOMETRY in the table's column
            // dictionary.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
            {
                if ( oUseSchema )
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 102 ),
                            new Object[] { oOwner, Table }
                        ),
                        0
                    );
                else
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 101 ),
                            new Object[] { Table }
                        ),
                        0
                    );

                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    pathFld = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                }
                oGisDb.sqlQueryClose( 0 );
            }

            // Every search failed. RaiseExceptionError throws, so the layer never opens without a
            // geometry column.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
            {
                RaiseExceptionError(
                    LorlaRel.RTL.__Global.Format(
                        "geometry column \"%s\" not found.",
                        new Object[] { pathFld }
                    )
                );
            }

            // use schema and owner
            if ( oUseSchema )
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 6 ),
                        new Object[] { oOwner, Table, pathFld }
                    ),
                    0
                );
            else
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 5 ),
                        new Object[] { Table, pathFld }
                    ),
                    0
                );

            // Commands 5/6 expand DIMINFO with TABLE(USGM.DIMINFO), giving one row per dimension
            // element. No rows means the column has no metadata entry, so the extent, SRID and
            // dimension count are computed from the stored geometries instead.
            if ( oGisDb.sqlQueryEof( 0 ) )
            {
                oGisDb.sqlQueryClose( 0 );
                determineExtent( ref chk );
            }
            else // else column found
            {
                // Each row repeats the SRID. Rows named X and Y give bounds, and every row,
                // whatever its name, adds one to nDimension. Example: elements X, Y and Z give
                // three rows, so nDimension becomes 3 while the extent comes from X and Y only.
                while ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    chk.val = oGisDb.sqlQueryGetField( "SRID", 0 );
                    // A null SRID in the metadata keeps whatever lSrid held before, which is -1
                    // after macroGetMetadata's reset.
                    if (
                        !( LorlaRel.RTL.__Global.VarIsNull( chk.val ) || LorlaRel.RTL.__Global.VarIsEmpty( chk.val ) )
                    )
                    {
                        lSrid = LorlaRel.RTL.__Global.VarToInt32( chk.val );
                    }

                    if ( LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( "SDO_DIMNAME", 0 ) ) ==
                            new String( 'X', 1 )
                       )
                    {
                        chk.ext.XMin = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( "SDO_LB", 0 ) );
                        chk.ext.XMax = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( "SDO_UB", 0 ) );
                    }
                    else if ( LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( "SDO_DIMNAME", 0 ) ) ==
                            new String( 'Y', 1 )
                            )
                    {
                        chk.ext.YMin = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( "SDO_LB", 0 ) );
                        chk.ext.YMax = LorlaRel.RTL.__Global.VarToDouble( oGisDb.sqlQueryGetField( "SDO_UB", 0 ) );
                    }

                    nDimension = nDimension + 1;

                    oGisDb.sqlQueryMoveNext( 0 );
                }

                // The query is closed before determineExtent reuses slot 0. A metadata extent
                // equal to the integer-limit box tested by isRectNoWorld counts as not set and is
                // replaced by the extent of the data.
                oGisDb.sqlQueryClose( 0 );

                // some not valid settings in all_sdo_metadata
                if ( isRectNoWorld( chk.ext ) )
                    determineExtent( ref chk );
            }

            // The extent is published once, after whichever path filled chk.ext.
            Extent = chk.ext;

            // DefaultShapeType
            oGisDb.sqlQueryOpen(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 18 ),
                    new Object[] { pathFld, Table, pathFld }
                ),
                0
            );

            // Command 18 reads SDO_GTYPE from the first row with a non-null geometry (ROWNUM=1).
            // An empty table leaves DefaultShapeType unchanged. getShapeTypeFromSDO uses the last
            // two digits, so 2003 gives Polygon.
            if ( !oGisDb.sqlQueryEof( 0 ) )
            {
                DefaultShapeType = getShapeTypeFromSDO( LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) );
            }
            oGisDb.sqlQueryClose( 0 );
        }

        protected internal void macroCheckMasterTable()
        {
            DRAROVEL_ShapeType shapeType = default( DRAROVEL_ShapeType );
            DRAROVEL_Extent ext = default( DRAROVEL_Extent );

            // ReadMasterTable, keyed by the table name and the "OracleSpatial" storage tag, fills
            // the geometry and key column names, shape type, dimension count, SRID and extent
            // through ref arguments. Only when it reports no entry does the catalogue-based
            // macroCheckGeometryColumn run.
            if ( ReadMasterTable(
                    Table,
                    "OracleSpatial",
                    ref pathFld,
                    ref pathFldUID,
                    ref shapeType,
                    ref nDimension,
                    ref lSrid,
                    ref ext
            )
            ) {
                DefaultShapeType = shapeType;
                Extent = ext;
            }
            else // no master table
            {
                macroCheckGeometryColumn();
            }
        }

        /// <summary>
        /// Finds pathFldUID when it is not configured, trying in turn: the GDOSYS key field
        /// (command 83), a NUMBER primary key column (7/8) and a NUMBER column with a unique normal
        /// index (9/10). With ValidateSettings on, the chosen column must then exist and be of type
        /// NUMBER. Finally the UID sequence name is looked up in GFIELDMAPPING.
        /// </summary>
        protected internal void macroCheckIndexColumn()
        {
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
            {
                try
                {
                    // The -1 argument fills AP.ISKEYFIELD=%d. Rows also match when
                    // FIELDDESCRIPTION is 'Primary Key'. Errors are not caught, only the query is
                    // closed.
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 83 ),
                            new Object[] { oOwner, Table, -1 }
                        ),
                        0
                    );

                    if ( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        pathFldUID = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( getCmd( 48 ), 0 ) );
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 );
                }
            }

            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
            {
                // The schema form repeats owner and table for each nested level (columns,
                // constraint columns, constraints), hence six arguments against three for the USER
                // form.
                if ( oUseSchema )
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 8 ),
                            new Object[] { oOwner, Table, oOwner, Table, oOwner, Table }
                        ),
                        0
                    );
                else
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 7 ),
                            new Object[] { Table, Table, Table }
                        ),
                        0
                    );

                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    pathFldUID = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                }
                oGisDb.sqlQueryClose( 0 );

                // Last fallback: a NUMBER column covered by a unique index of type NORMAL.
                if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
                {
                    if ( oUseSchema )
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 10 ),
                                new Object[] { oOwner, Table, oOwner, Table, oOwner, Table }
                            ),
                            0
                        );
                    else
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 9 ),
                                new Object[] { Table, Table, Table }
                            ),
                            0
                        );

                    if ( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        pathFldUID = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                    }
                    oGisDb.sqlQueryClose( 0 );
                } // if uid==""
            }

            // check for valid column settings
            if ( isValidateSettings )
            {

            // Commands 11/12 return the column name and DATA_TYPE. No row means the name matches
            // no column, which includes an empty pathFldUID, and is raised as an invalid name.
            // Field 1 must be "NUMBER", otherwise the layer is refused.
            if ( oUseSchema )
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 12 ),
                        new Object[] { oOwner, Table, pathFldUID }
                    ),
                    0
                );
            else
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 11 ),
                        new Object[] { Table, pathFldUID }
                    ),
                    0
                );

            if ( oGisDb.sqlQueryEof( 0 ) )
            {
                oGisDb.sqlQueryClose( 0 );
                RaiseExceptionError(
                    LorlaRel.RTL.__Global.Format(
                        "invalid index column name \"%s\".",
                        new Object[] { pathFldUID }
                    )
                );
            }
            else
            {
                if ( LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) != "NUMBER" )
                {
                    oGisDb.sqlQueryClose( 0 );
                    RaiseExceptionError(
                        "index column type must be NUMBER."
                     );
                }

            }
            oGisDb.sqlQueryClose( 0 );
            } // isValidateSettings

            // Errors in the sequence lookup, such as a missing GFIELDMAPPING table, are ignored.
            // oSeq then stays empty, and macroSetDefaults gives it the TABLE_SEQ default later.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( oSeq ) )
            {
                try
                {
                    oGisDb.sqlQueryOpen(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 82 ),
                            new Object[] { oOwner, Table, pathFldUID }
                        ),
                        0
                    );
                    if ( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        oSeq = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                    }
                }
                catch ( Exception )
                {
                    // do nothing
                }
            }
        }

        /// <summary>
        /// Decides bSpatialIdx. With ForceSpatialIndex and no validation an index is simply
        /// assumed. With ForceSpatialIndex and validation a window query that returns no rows is
        /// executed, and the result is whether it ran without error. Without ForceSpatialIndex a
        /// catalogue lookup decides: with validation it looks for a valid RTREE index on the
        /// geometry column (13/14), without it for any valid spatial index on the table (15/16),
        /// whatever the column.
        /// </summary>
        protected internal void macroCheckSpatialIndex()
        {
            if ( oForceIndex )
                if ( !isValidateSettings )
                    // just assume everything is ok
                    bSpatialIdx = true;
                else
                {
                    // Builds a zero rectangle with two ordinates per dimension, commas between
                    // them. Example: nDimension 2 gives "0,0,0,0" and nDimension 3 gives
                    // "0,0,0,0,0,0".
                    String sWorldRect = "";

                    for ( Int32 i = 0; i <= ( ( nDimension * 2 ) - 1 ); i++ )
                    {
                        sWorldRect = sWorldRect + "0";
                        if ( i < ( nDimension * 2 ) - 1 )
                            sWorldRect = sWorldRect + ",";
                    }

                    try
                    {
                        // Command 17 has WHERE 1=0, so it returns nothing. Only whether
                        // sqlQueryOpen throws is used. Its %d003 becomes 2003 for nDimension 2,
                        // and macroGetSRID supplies the SRID or NULL.
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 17 ),
                                new Object[] { Table, pathFld, nDimension, macroGetSRID(), sWorldRect }
                            ),
                            0
                        );
                        bSpatialIdx = true;
                    }
                    catch ( Exception )
                    {
                        bSpatialIdx = false;
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose( 0 );
                    }
                }
            else
            { // ~forceIndex

                if ( isValidateSettings )
                {
                    if ( oUseSchema )
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 14 ),
                                new Object[] { oOwner, Table, pathFld }
                            ),
                            0
                        );
                    else
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 13 ),
                                new Object[] { Table, pathFld }
                            ),
                            0
                        );
                }
                else
                    if ( oUseSchema )
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 16 ),
                                new Object[] { oOwner, Table }
                            ),
                            0
                        );
                    else
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 15 ),
                                new Object[] { Table }
                            ),
                            0
                        );

                // Any row means an index exists. Errors in this branch are not caught.
                if ( !oGisDb.sqlQueryEof( 0 ) )
                    bSpatialIdx = true;
                else
                    bSpatialIdx = false;

                oGisDb.sqlQueryClose( 0 );

            }
        }

        /// <summary>
        /// Loads everything the layer needs before reading its structure. nDimension, Extent and
        /// lSrid are reset first because the geometry column check adds to nDimension and only
        /// overwrites lSrid when metadata has one. The index column and spatial index checks run
        /// last because the spatial index probe uses pathFld, nDimension and the SRID found above.
        /// </summary>
        protected internal void macroGetMetadata()
        {
            Object val;

            nDimension = 0;
            Extent = __Global.GisNoWorld();
            lSrid = -1;

            if ( UseMasterTable )
                macroCheckMasterTable();
            else
                macroCheckGeometryColumn();

            // An extent that is NoWorld or exactly 0,0,0,0, as left by a Build from ImportLayerEx,
            // is normalised to NoWorld.
            if (  __Global.GisIsNoWorld( Extent ) ||
                __Global.GisIsSameExtent( Extent, __Global.GisExtent( 0, 0, 0, 0 ) )
                )
                Extent = __Global.GisNoWorld();

            // Example: nDimension 4 gives XYZM and 3 gives XYZ, which also covers XYM tables since
            // the count alone cannot tell them apart; 0 to 2 give XY.
            if ( nDimension > 3 )
            {
                SupportedDimensions = DRAROVEL_DimensionType.XYZM;
                DefaultDimension = DRAROVEL_DimensionType.XYZM;
            }
            else if ( nDimension > 2 )
            {
                SupportedDimensions = DRAROVEL_DimensionType.XYZ;
                DefaultDimension = DRAROVEL_DimensionType.XYZ;
            }
            else
            {
                SupportedDimensions = DRAROVEL_DimensionType.XY;
                DefaultDimension = DRAROVEL_DimensionType.XY;
            }

            // SetCSByEPSG is tried first. If the coordinate system stays unknown and the SRID is
            // positive, command 42 reads WKTEXT from MDSYS.CS_SRS and SetCSByWKT is tried. A null
            // WKT leaves the coordinate system unknown.
            SetCSByEPSG( lSrid );

            if ( ( CS == __Global.CSUnknownCoordinateSystem() ) && ( lSrid > 0 ) )
            {
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 42 ),
                        new Object[] { lSrid }
                    ),
                    0
                 );
                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    val = oGisDb.sqlQueryGetFieldById( 0, 0 );
                    if (
                        !( LorlaRel.RTL.__Global.VarIsNull( val ) || LorlaRel.RTL.__Global.VarIsEmpty( val ) )
                    )

                        SetCSByWKT( LorlaRel.RTL.__Global.VarToString( val ) );
                }
                oGisDb.sqlQueryClose( 0 );
            }

            macroCheckIndexColumn();
            macroCheckSpatialIndex();
        }


        /// <summary>
        /// Rebuilds Fields from a query that returns column descriptions but no rows: "1=0" for a
        /// plain table, or the join with ViewFeatures in command 20, which also contains 1=0.
        /// sqlQueryStructure calls macroAddField for each column and passes pathFldUID, so the key
        /// column gets its UID flags.
        /// </summary>
        protected internal void macroQueryStructure()
        {
            Fields.Clear();

            if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
            {
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 19 ),
                        new Object[] { Table, "1=0" }
                    ),
                    0
                );
            }
            else
            {
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 20 ),
                        new Object[] { Table, ViewFeatures, pathFldUID, pathFldUID }
                    ),
                    0
                );
            }

            oGisDb.sqlQueryStructure( ViewFeatures, pathFldUID, new DRAROVEL_LayerAddFieldEvent( macroAddField ) );

            oGisDb.sqlQueryClose( 0 );

            // For isClob layers the two label fields are added unsaved, unless a real column
            // already has that name. readShape fills them from the shape's label parameters, and
            // getFieldInternal never reads them from the database.
            if ( isClob )
            {
                if ( FindField( "GM_LABEL" ) < 0 )
                    AddFieldInternal(
                        "GM_LABEL",
                        DRAROVEL_FieldType.String,
                        1, 0  , false, 0
                    );
                if ( FindField( "GM_LABEL_ANGLE" ) < 0 )
                    AddFieldInternal(
                        "GM_LABEL_ANGLE",
                        DRAROVEL_FieldType.Number,
                        18, 6, false, 0
                    );
            }
            // Field rules are read only after the field list is complete.
            ReadFieldRules();
        }

        /// <summary>
        /// Exact comparison with the Int32 limits held as doubles. Example: bounds -2147483648,
        /// -2147483648, 2147483647, 2147483647 give true; any bound that differs even slightly
        /// gives false.
        /// </summary>
        internal static Boolean isRectNoWorld( DRAROVEL_Extent _Ext )
        {
            Boolean ires;
            ires = ( _Ext.XMin == -2147483648.0 ) && (  _Ext.YMin == -2147483648.0 ) &&
              ( _Ext.XMax == 2147483647.0 ) && ( _Ext.YMax == 2147483647.0 );
            return ires;
        }

        /// <summary>
        /// Command 103 takes MIN and MAX of X and Y over all vertices (SDO_UTIL.GETVERTICES),
        /// grouped by SRID and GTYPE, and only the first returned group is read. The SRID is taken
        /// when non-null, and nDimension is the GTYPE divided by 1000 and truncated: 3002 gives
        /// 3.002, so 3; 2003 gives 2. The method is static and reaches the layer through
        /// _chk.layer, writing lSrid and nDimension directly on it.
        /// </summary>
        internal static void determineExtent( ref T_geometryCheck _chk )
        {
            DRAROVEL_LayerSqlGmSdoAbstract lv = _chk.layer;

            lv.oGisDb.sqlQueryOpen(
                LorlaRel.RTL.__Global.Format(
                    lv.getCmd( 103 ),
                    new Object[] { lv.pathFld, lv.pathFld, lv.Table, lv.pathFld, lv.pathFld, lv.pathFld, lv.pathFld }
                ),
                0
            );

            // An empty table or an all-null geometry column returns no group, leaving the extent
            // and nDimension as they were.
            if ( !lv.oGisDb.sqlQueryEof( 0 ) )
            {
                // determine extent
                _chk.ext.XMin = LorlaRel.RTL.__Global.VarToDouble( lv.oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                _chk.ext.XMax = LorlaRel.RTL.__Global.VarToDouble( lv.oGisDb.sqlQueryGetFieldById( 1, 0 ) );
                _chk.ext.YMin = LorlaRel.RTL.__Global.VarToDouble( lv.oGisDb.sqlQueryGetFieldById( 2, 0 ) );
                _chk.ext.YMax = LorlaRel.RTL.__Global.VarToDouble( lv.oGisDb.sqlQueryGetFieldById( 3, 0 ) );

                // determine SRID
                _chk.val = lv.oGisDb.sqlQueryGetFieldById( 4, 0 );
                if (
                    !( LorlaRel.RTL.__Global.VarIsNull( _chk.val ) || LorlaRel.RTL.__Global.VarIsEmpty( _chk.val ) )
                )
                {
                    lv.lSrid = LorlaRel.RTL.__Global.VarToInt32( _chk.val );
                }

                // check gtype code
                lv.nDimension = (Int32)LorlaRel.RTL.__Global.TruncS(
                    LorlaRel.RTL.__Global.VarToInt32( lv.oGisDb.sqlQueryGetFieldById( 5, 0 ) ) / 1000d
                );
            }

            lv.oGisDb.sqlQueryClose( 0 );
        }

        /// <summary>
        /// Formats the SRID for direct use in SQL templates. Example: lSrid 2180 gives "2180",
        /// while 0 or -1 give "NULL", so SDO_GEOMETRY constructors and metadata inserts get an
        /// SRID-less value.
        /// </summary>
        protected internal string macroGetSRID()
        {
            string sres;
            if ( lSrid > 0 )
                sres = LorlaRel.RTL.__Global.IntToStr( lSrid );
            else
                sres = "NULL";

            return sres;
        }

        /// <summary>
        /// Turns a DE-9IM pattern string into an SDO_RELATE mask keyword by exact comparison.
        /// Example: "T*F**F" gives INSIDE, "FF*FF" gives DISJOINT, and "T", "0", "T*T" and
        /// "T********" all give ANYINTERACT. Any other text is returned with asterisks appended, 10
        /// minus StringLast(_de9i) of them, since the loop runs from 0 to l inclusive.
        /// </summary>
        protected internal String macroPrepareDe9i(
            String _de9i
        )
        {
            Int32 i;
            String sres;

            if ( _de9i == "T*F**FFF" ) sres = "EQUAL";
            else if ( _de9i == "FF*FF" ) sres = "DISJOINT";
            else if ( _de9i == new String( 'T', 1 ) ) sres = "ANYINTERACT";
            else if ( _de9i == "*T" ) sres = "OVERLAPBDYINTERSECT";
            else if ( _de9i == "***T" ) sres = "OVERLAPBDYINTERSECT";
            else if ( _de9i == "****T" ) sres = "OVERLAPBDYINTERSECT";
            else if ( _de9i == "T*F**F" ) sres = "INSIDE";
            else if ( _de9i == "T*****FF" ) sres = "CONTAINS";
            else if ( _de9i == "T*T***T" ) sres = "OVERLAPBDYDISJOINT";
            else if ( _de9i == "F**T" ) sres = "OVERLAPBDYDISJOINT";
            else if ( _de9i == "F***T" ) sres = "TOUCH";
            else if ( _de9i == "T*T" ) sres = "ANYINTERACT";
            else if ( _de9i == new String( '0', 1 ) ) sres = "ANYINTERACT";
            else if ( _de9i == "T********" ) sres = "ANYINTERACT";
            else
            {
                sres = _de9i;
                Int32 l = 9 - LorlaRel.RTL.__Global.StringLast( _de9i );
                for ( i = 0; i <= l; i++ )
                    sres += "*";
            }

            return sres;
        }

        /// <summary>
        /// Builds the SDO_RELATE predicate (command 39) with a literal SDO_GEOMETRY for _shp. The
        /// type code plus nDimension * 1000 gives the GTYPE: a polygon in 2D gives 2003 and a point
        /// in 3D gives 3001; types not listed get code 0. Points go into SDO_POINT_TYPE with NULL
        /// element info and ordinates. Other shapes get element info and ordinate arrays carrying X
        /// and Y only.
        /// </summary>
        protected internal String macroPrepareRelate(
            DRAROVEL_Shape _shp,
            String _de9i
        )
        {
            Int32 i, j;
            string el_info, gtype, geom, ret;
            Int32 ftype;

            switch ( _shp.ShapeType )
            {
            case DRAROVEL_ShapeType.Unknown: ftype = 0;
                break;
            case DRAROVEL_ShapeType.Point: ftype = 1;
                break;
            case DRAROVEL_ShapeType.Arc: ftype = 2;
                break;
            case DRAROVEL_ShapeType.Polygon: ftype = 3;
                break;
            case DRAROVEL_ShapeType.MultiPoint: ftype = 5;
                break;
            default: ftype = 0;
                break;
            }

            ftype = ftype + ( nDimension * 1000 );

            if ( _shp.ShapeType == DRAROVEL_ShapeType.Point)
            {
                gtype = "MDSYS.SDO_POINT_TYPE(" +
                        LorlaRel.RTL.__Global.DotFloatToStr( _shp.GetPoint( 0, 0 ).X ) + "," +
                        LorlaRel.RTL.__Global.DotFloatToStr( _shp.GetPoint( 0, 0 ).Y ) + ",NULL)";
                el_info = "NULL";
                geom = "NULL";
            }
            else
            {
                gtype = "NULL";

                el_info = "MDSYS.SDO_ELEM_INFO_ARRAY(";
                j = 0;
                // One element triple per part. The first offset is 1 and each later offset is j,
                // the count of points in the parts before it. Arcs use 2,1, polygons use 1003,1
                // for the first part and 2003,1 for later parts. Example: a polygon with parts of
                // 5 and 4 points gives SDO_ELEM_INFO_ARRAY(1,1003,1,5,2003,1).
                for ( i = 0; i <= _shp.GetNumParts() - 1; i++ )
                {
                    if ( i == 0 ) el_info = el_info + "1,";
                    else el_info = el_info + LorlaRel.RTL.__Global.IntToStr( j ) + ",";

                    if ( _shp.ShapeType == DRAROVEL_ShapeType.Arc )
                        el_info = el_info + "2,1";
                    else
                        if ( i == 0 )
                            el_info = el_info + "1003,1";
                        else
                            el_info = el_info + "2003,1";

                    j = j + _shp.GetPartSize( i );
                    if (i != (_shp.GetNumParts() - 1))
                        el_info = el_info + ",";
                }
                el_info = el_info + ")";

                geom = "";
                // Every point of every part adds "X,Y,". SetLengthStr then cuts the final comma.
                // Example: points (1,2) and (3,4) give "1,2,3,4," and then "1,2,3,4".
                for ( i = 0; i <= _shp.GetNumParts() - 1; i++ )
                {
                    for ( j = 0; j <= _shp.GetPartSize( i ) - 1; j++ )
                    {
                        geom = LorlaRel.RTL.__Global.Format(
                            "%s%s,%s,",
                            new Object[] {
                                geom,
                                LorlaRel.RTL.__Global.DotFloatToStr( _shp.GetPoint( i, j ).X ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _shp.GetPoint( i, j ).Y )
                            }
                        );
                    }
                }

                LorlaRel.RTL.__Global.SetLengthStr(ref geom, geom.Length - 1);
                geom = LorlaRel.RTL.__Global.Format(
                    "MDSYS.SDO_ORDINATE_ARRAY(%S)",
                    new Object[] { geom }
                );
            }

            // Arguments follow the template order: column, GTYPE, SRID, point, element info,
            // ordinates, mask. cursorFirst passes _de9i already translated by macroPrepareDe9i.
            ret = LorlaRel.RTL.__Global.Format(
                   getCmd( 39 ),
                   new Object[] { pathFld, ftype, macroGetSRID(), gtype, el_info, geom, _de9i }
               );

            return ret;
        }

        /// <summary>
        /// Builds the spatial window predicate from an optimized rectangle (element info 1,1003,3)
        /// over _ext. In 2D the ordinates are "xmin,ymin,xmax,ymax"; otherwise six values with Z
        /// set to 0. With _strong in 2D the predicate is SDO_RELATE with ANYINTERACT (command 37).
        /// Every other case uses SDO_FILTER (command 38), whose %d003 becomes 2003 or 3003 from
        /// nDimension.
        /// </summary>
        protected internal String macroPrepareQWindow(
            DRAROVEL_Extent _ext,
            Boolean _strong
        )
        {
            string bbox;
            string _sq;
            double _rs;
            int _ppi;

            if ( nDimension == 2 )
                bbox = LorlaRel.RTL.__Global.Format( "%s,%s,%s,%s",
                                    new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMax )
                                    }
                                     );
            else
                bbox = LorlaRel.RTL.__Global.Format( "%s,%s,%s,%s,%s,%s",
                                    new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMin ), '0',
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMax ), '0'
                                    }
                                     );

            if ( _strong && (nDimension == 2) )
            {
                return LorlaRel.RTL.__Global.Format(
                                getCmd( 37 ),
                                new Object[] { pathFld, nDimension, macroGetSRID(), bbox }
                        );
            }
            else
            {
                // While a viewer paints, a min_resolution option is added to SDO_FILTER. _ppi is
                // the smallest of the line, marker and area smart sizes in pixels, and _rs = _ppi
                // / (findSmartSizeFactor * Zoom). Example: _ppi 3 and factor times zoom 1.5 give
                // _rs 2, so "min_resolution=2, ". Point layers and _rs of 0 or less get no option.
                if (( Viewer != null) && Viewer.Ref.InPaint)
                {
                    _ppi = LorlaRel.RTL.__Global.Min(
                                Viewer.Ref.TwipsToPixels( Params.Line.SmartSize ),
                                Viewer.Ref.TwipsToPixels( Params.Marker.SmartSize )
                                );
                    _ppi = LorlaRel.RTL.__Global.Min( _ppi,
                        Viewer.Ref.TwipsToPixels( Params.Area.SmartSize )
                        );

                    _rs = _ppi / ( findSmartSizeFactor * Viewer.Ref.Zoom );

                    if ( ( _rs > 0 ) &&
                    (DefaultShapeType != DRAROVEL_ShapeType.Point) )
                    {
                        _sq = LorlaRel.RTL.__Global.Format(
                                getCmd( 44 ),
                                new Object[] { LorlaRel.RTL.__Global.DotFloatToStr( _rs ) }
                                );
                    }
                    else
                        _sq = "";
                }
                else
                    _sq = "";

                return LorlaRel.RTL.__Global.Format(
                    getCmd( 38 ),
                    new Object[] { pathFld, nDimension, macroGetSRID(), bbox, _sq }
                    );
            }
        }

        /// <summary>
        /// The shorter overloads fill in _saved = true and _binary = 0 and forward to the full one.
        /// </summary>
        protected internal void macroAddField(
            String _uidname,
            String _name,
            DRAROVEL_FieldType _type,
            Int32 _width,
            Int32 _decimal
        )
        {
            macroAddField(
                _uidname,
                _name,
                _type,
                _width,
                _decimal,
                true,
                0
            );
        }

        protected internal void macroAddField(
            String _uidname,
            String _name,
            DRAROVEL_FieldType _type,
            Int32 _width,
            Int32 _decimal,
            Boolean _saved
        )
        {
            macroAddField(
                _uidname,
                _name,
                _type,
                _width,
                _decimal,
                _saved,
                0
            );
        }

        protected internal void macroAddField(
            String _uidname,
            String _name,
            DRAROVEL_FieldType _type,
            Int32 _width,
            Int32 _decimal,
            Boolean _saved,
            Int32 _binary
        )
        {
            AddFieldInternal(
                _name,
                _type,
                _width,
                _decimal,
                _saved,
                _binary
            );

            // A column whose name equals the UID column name, ignoring case, is the key. The last
            // entry in Fields is taken as the one AddFieldInternal just added, and it is marked
            // file-format, read-only, hidden and UID.
            if ( LorlaRel.RTL.__Global.CompareText( _name, _uidname ) == 0 )
            if ( Fields.Count > 0 )
            {
                DRAROVEL_FieldInfo info = FieldInfo( Fields.Count - 1 );
                info.FileFormat = true;
                info.ReadOnly = true;
                info.Hidden = true;
                info.IsUID = true;
            }
        }

        /// <summary>
        /// Positions _cursor on the row for _uid. When the open query's current row already has
        /// that UID, nothing is done and false is returned. Otherwise the query is closed and
        /// reopened with command 41 (WHERE uid = _uid) and true is returned. Example: current row
        /// 7, request 7 gives false; request 8 reopens and gives true, which tells
        /// getBindedFieldInternal to refresh bound values.
        /// </summary>
        protected internal bool macroFetchRecord(
                Int64 _uid,
                Int32 _cursor
        )
        {
            bool bres = true;
            if (!oGisDb.sqlQueryEof(_cursor))
                if (LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetGEOUID(pathFldUID, _cursor)) == _uid)
                    bres = false;

            if (bres)
            {
                oGisDb.sqlQueryClose(_cursor);
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd(41),
                        new Object[] { Table, pathFldUID, _uid }
                    ),
                    _cursor
                );
            }

            return bres;
        }

        protected internal void macroMasterCreate()
        {
            // Read-only layers never create master tables.
            if ( IsReadOnly) return;

            if ( UseMasterTable )
            {
                oGisDb.sqlTransactRestructStart();
                try
                {
                    // Commands 99/100 look up the master table by name. CreateMasterTable runs
                    // only when it is missing. The commit in finally runs even when creation
                    // throws, and the exception still reaches the caller, which Build ignores.
                    if ( oUseSchema )
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 100 ),
                                new Object[] { oOwner, MasterTable }
                            ),
                            0
                        );
                    else
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 99 ),
                                new Object[] { MasterTable }
                            ),
                            0
                        );

                    if ( oGisDb.sqlQueryEof( 0 ) )
                        CreateMasterTable();

                    oGisDb.sqlQueryClose( 0 );
                }
                finally
                {
                    oGisDb.sqlTransactRestructCommit();
                }
            }
        }

        /// <summary>
        /// Updates the master table entry and rewrites DIMINFO and SRID in the spatial metadata
        /// with the given extent. X and Y use tolerance 0.005, and 3D adds a Z element from -100000
        /// to 100000 with tolerance 0.002. The USER view is tried first; its failure falls back to
        /// the ALL view with the owner, and a failure there propagates after the commit.
        /// </summary>
        protected internal override void macroMasterUpdate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            String _name,
            DRAROVEL_DimensionType _dim
        )
        {
            if ( IsReadOnly) return;

            oGisDb.sqlTransactRestructStart();

            try
            {
                if ( UseMasterTable )
                    UpdateMasterTable( Table, _type, _dim, CS.EPSG, _extent );

                // The branch depends on the layer's nDimension, not on _dim.
                if ( nDimension == 2 )
                {
                    try
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 64 ),
                                new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    macroGetSRID(), Table, pathFld
                                }
                            )
                        );
                    }
                    catch ( Exception )
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 65 ),
                                new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    macroGetSRID(), oOwner, Table, pathFld
                                }
                            )
                        );
                    }
                }
                else
                {
                    try
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 68 ),
                                new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( -100000.0 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 100000.0 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.002 ),
                                    macroGetSRID(), Table, pathFld
                                }
                            )
                        );
                    }
                    catch ( Exception )
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 69 ),
                                new Object[] {
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( -100000.0 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 100000.0 ),
                                    LorlaRel.RTL.__Global.DotFloatToStr( 0.002 ),
                                    macroGetSRID(), oOwner, Table, pathFld
                                }
                            )
                        );
                    }
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Creates the table and registers it everywhere the reader looks: spatial metadata, the
        /// GDOSYS catalogue, a UID sequence and the master table. macroSetDefaults runs first so
        /// that column names, the sequence name and a checked SRID are in place. All DDL runs
        /// inside one restructure transaction, committed in finally even when a step throws.
        /// </summary>
        protected internal void macroTableCreate(
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            DRAROVEL_DimensionType _dim
        )
        {
            if ( IsReadOnly ) return;

            Int32 ci;
            Double az;
            Double ad;

            macroSetDefaults();

            az = -100000.0;
            ad =  100000.0;

            // XYM counts as three ordinates like XYZ, so it also gets the 3D metadata with a Z
            // element. Other values leave nDimension as macroSetDefaults set it.
            switch ( _dim )
            {
                case DRAROVEL_DimensionType.XY :
                    nDimension = 2;
                    break;

                case DRAROVEL_DimensionType.XYZ :
                    nDimension = 3;
                    break;

                case DRAROVEL_DimensionType.XYM :
                    nDimension = 3;
                    break;

                case DRAROVEL_DimensionType.XYZM :
                    nDimension = 4;
                    break;
            }

            // ci is the geometry type code written into GDOSYS by commands 77, 80 and 81.
            // MultiPoint and all unlisted types share the value 2.
            switch ( _type )
            {

                case DRAROVEL_ShapeType.Point :
                    ci = 10;
                    break;

                case DRAROVEL_ShapeType.Arc :
                    ci = 3;
                    break;

                case DRAROVEL_ShapeType.Polygon :
                    ci = 1;
                    break;

                case DRAROVEL_ShapeType.MultiPoint :
                    ci = 2;
                    break;

                default:
                    ci = 2;
                    break;
            }

            oGisDb.sqlTransactRestructStart();

            try
            {

            // create table
            oGisDb.sqlExec(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 55 ),
                    new Object[] { Table, pathFldUID, pathFld }
                )
            );
            // Same fallback pattern as macroMasterUpdate: USER view insert first, ALL view with
            // owner when that throws.
            if ( nDimension == 2 )
            {
                // insert metadata
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 62 ),
                            new Object[] {
                                Table,
                                pathFld,
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                macroGetSRID()
                            }
                        )
                    );
                }
                catch ( Exception )
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 63 ),
                            new Object[] {
                                oOwner,
                                Table,
                                pathFld,
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                macroGetSRID()
                            }
                        )
                    );
                }
            }
            else // 3D data
            {
                  // insert metadata
                  try
                  {
                      oGisDb.sqlExec(
                          LorlaRel.RTL.__Global.Format(
                              getCmd( 66 ),
                              new Object[] {
                                  Table,
                                  pathFld,
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( az ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( ad ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.002 ),
                                  macroGetSRID()
                              }
                          )
                      );
                  }
                  catch ( Exception )
                  {
                      oGisDb.sqlExec(
                          LorlaRel.RTL.__Global.Format(
                              getCmd( 67 ),
                              new Object[] {
                                  oOwner,
                                  Table,
                                  pathFld,
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMax ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMin ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.005 ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( az ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( ad ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( 0.002 ),
                                  macroGetSRID()
                              }
                          )
                      );
                  }
                } // 3D

            // insert data types
            try
            {
                // GDOSYS registration: a FIELDLOOKUP row for the key column, its
                // ATTRIBUTEPROPERTIES and its GFIELDMAPPING entry naming the sequence
                // OWNER.TABLE_SEQ; then a FIELDLOOKUP row for the geometry column,
                // GEOMETRYPROPERTIES, GFEATURESBASE and GFIELDMAPPING. Commands 77 and 78 insert
                // by selecting INDEXID from FIELDLOOKUP, so each FIELDLOOKUP insert must come
                // first. A single try covers all steps, so the first failure silently skips the
                // rest.
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 79 ),
                        new Object[] { oOwner, Table, pathFldUID }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 78 ),
                        new Object[] {
                            -1,
                            "General Number",
                            4, -1, 0,
                            oOwner,
                            Table,
                            pathFldUID
                        }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 81 ),
                        new Object[] {
                            oOwner,
                            Table,
                            pathFldUID,
                            4,
                            "NULL", "NULL",
                            LorlaRel.RTL.__Global.QuotedStr( oOwner ),
                            LorlaRel.RTL.__Global.QuotedStr( Table + "_SEQ" )
                        }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 79 ),
                        new Object[] { oOwner, Table, pathFld }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 77 ),
                        new Object[] {
                            -1, ci, "NULL",
                            oOwner,
                            Table,
                            pathFld
                        }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 80 ),
                        new Object[] { oOwner, Table, ci, pathFld }
                    )
                );
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 81 ),
                        new Object[] {
                            oOwner,
                            Table,
                            pathFld,
                            32,
                            LorlaRel.RTL.__Global.IntToStr( ci ),
                            "NULL", "NULL", "NULL"
                        }
                    )
                );
            }
            catch ( Exception )
            {
                // ignore error
            }

            // create uid sequence
            try
            {
                // The sequence is named OWNER.TABLE_SEQ, matching the default oSeq, and starts at
                // 1. An existing sequence makes this fail, and the failure is ignored.
                // ImportLayerEx and MergeLayerEx later replace it through macroCreateSequence so
                // that it starts after the highest UID.
                oGisDb.sqlExec(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 57 ),
                        new Object[] { oOwner, Table, 1 }
                    )
                );
            }
            catch ( Exception )
            {
                // already exist
            }

            // The master table entry is added last, after the database objects exist.
            AddToMasterTable(
                Table,
                pathFld,
                pathFldUID,
                "OracleSpatial",
                _type,
                _dim,
                CS.EPSG,
                _extent
            );
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Applies the field list of _layer to this table. When _layer is another layer, as in
        /// import or merge, every non-temporary field is created as a new column. When it is this
        /// layer, saved fields only have renames undone and string widths altered, deleted fields
        /// are dropped, and unsaved fields are created.
        /// </summary>
        protected internal override void macroTableAlter(
            DRAROVEL_LayerVector _layer
        )
        {
            if ( IsReadOnly) return;

            Int32 nameLengthMax, nameLength;
            Int32 i, j;
            DRAROVEL_FieldInfo fld;
            String exname;

            // Slot 0's query and table writer are closed before any DDL runs on the table.
            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );

            try
            {
                // Command 88 is a placeholder token. When it does not parse as an integer,
                // StrToInt throws and 16 is used.
                nameLengthMax = LorlaRel.RTL.__Global.StrToInt(getCmd(88));
            }
            catch ( Exception )
            {
                nameLengthMax = 16;
            }

            _layer.PrepareExportFieldNames( nameLengthMax, ( this != _layer ) );

            oGisDb.sqlTransactRestructStart();
            try
            {

            for ( i = 0; i <= _layer.Fields.Count - 1; i++ )
            {
                        fld = _layer.FieldInfo( i );

                        exname = fld.ExportName;

                        // nameLength leaves room for a two-digit suffix but never exceeds the
                        // maximum name length.
                        nameLength = LorlaRel.RTL.__Global.Min( ( exname != null ? exname.Length : 0 ) + 2, nameLengthMax );

                        if ( fld.Temporary ) continue;
                        // A deleted field's column is dropped and its GDOSYS metadata removed. Any
                        // failure is ignored, and the field is skipped either way.
                        if ( fld.Deleted ) // drop field
                        {
                            try
                            {
                                oGisDb.sqlExec(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 89 ),
                                        new Object[] { Table, exname }
                                    )
                                );
                                deleteFieldMetadata( exname );
                            }
                            catch ( Exception )
                            {
                                // do nothing
                            }
                            continue;
                        }

                        // An existing column of this layer is never renamed here: NewName and
                        // ExportName are reset to Name. A string width change is applied with
                        // command 92 unless the current width is 1999, and a failed change
                        // restores NewWidth so the field list matches the table.
                        if ( fld.Saved && ( this == _layer ) )
                        {
                            if ( fld.NewName != fld.Name )
                            {
                                fld.NewName = fld.Name;
                                fld.ExportName = fld.Name;
                            }

                            if ( ( fld.FieldType == DRAROVEL_FieldType.String ) &&
                                 ( fld.Width != 1999 ) &&
                                 ( fld.NewWidth != fld.Width ) )
                            {
                                try
                                {
                                    oGisDb.sqlExec(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 92 ),
                                            new Object[] { Table, safeName( exname ), fld.NewWidth }
                                        )
                                    );
                                }
                                catch ( Exception )
                                {
                                    fld.NewWidth = fld.Width;
                                }
                            }
                            continue;
                        }

                        // The key column already exists in the table, so only the name, width and
                        // decimal values are copied over, without DDL.
                        if ( ( fld.IsUID ) && ( exname == pathFldUID ) ) // just mark as saved
                        {
                            fld.Saved = false;
                            fld.ExportName = exname;
                            fld.Name = fld.ExportName;
                            fld.Width = fld.NewWidth;
                            fld.Decimal = fld.NewDecimal;
                            continue;
                        }

                        // create new field
                        for ( j = 0; j <= 255; j++ )
                        {
                            try
                            {
                                switch ( fld.FieldType )
                                {
                                    case DRAROVEL_FieldType.String:
                                        oGisDb.sqlExec(
                                            LorlaRel.RTL.__Global.Format(
                                                getCmd( 90 ),
                                                new Object[] { Table, safeName( exname ), fld.NewWidth }
                                            )
                                        );
                                        insertFieldMetadata( exname, fld.FieldType );
                                        break;

                                    case DRAROVEL_FieldType.Date:
                                        oGisDb.sqlExec(
                                            LorlaRel.RTL.__Global.Format(
                                                getCmd( 93 ),
                                                new Object[] { Table, safeName( exname ) }
                                            )
                                        );
                                        insertFieldMetadata(
                                            exname,
                                            fld.FieldType
                                        );
                                        break;

                                    case DRAROVEL_FieldType.Boolean:
                                        oGisDb.sqlExec(
                                            LorlaRel.RTL.__Global.Format(
                                                getCmd( 94 ),
                                                new Object[] { Table, safeName( exname ) }
                                            )
                                        );
                                        insertFieldMetadata(
                                            exname,
                                            fld.FieldType
                                        );
                                        break;

                                    case DRAROVEL_FieldType.Number:
                                        if ( fld.NewDecimal == 0 )
                                        {// integer
                                            // Whole numbers become INTEGER up to width 9 and
                                            // BIGINT above that. Numbers with decimals become
                                            // DOUBLE, registered as Float in GDOSYS.
                                            // macroTableAppend and macroTableUpdate use the same
                                            // thresholds for parameter types.
                                            if ( fld.Width <= 9 )
                                                oGisDb.sqlExec(
                                                    LorlaRel.RTL.__Global.Format(
                                                        getCmd( 95 ),
                                                        new Object[] { Table, safeName( exname ) }
                                                    )
                                                );
                                            else
                                                oGisDb.sqlExec(
                                                    LorlaRel.RTL.__Global.Format(
                                                        getCmd( 96 ),
                                                        new Object[] { Table, safeName( exname ) }
                                                    )
                                                );
                                            insertFieldMetadata(
                                                exname,
                                                DRAROVEL_FieldType.Number
                                            );
                                        }
                                        else // float
                                        {
                                            oGisDb.sqlExec(
                                                LorlaRel.RTL.__Global.Format(
                                                    getCmd( 97 ),
                                                    new Object[] { Table, safeName( exname ) }
                                                )
                                            );
                                            insertFieldMetadata(
                                                exname,
                                                DRAROVEL_FieldType.Float
                                            );
                                        }
                                        break;

                                    case DRAROVEL_FieldType.Float:
                                        oGisDb.sqlExec(
                                            LorlaRel.RTL.__Global.Format(
                                                getCmd( 97 ),
                                                new Object[] { Table, safeName( exname ) }
                                            )
                                        );
                                        insertFieldMetadata(
                                            exname,
                                            fld.FieldType
                                        );
                                        break;

                                    // Other field types throw inside the try, so they go through
                                    // the rename-and-retry path as well until the last attempt
                                    // rethrows.
                                    default: throw new EGIS_Exception(
                                                __Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ), "", 0
                                            );
                                }
                                break;
                            }
                            catch ( Exception )
                            {
                                exname = LorlaRel.RTL.__Global.Format(
                                            "%s%.2x",
                                            new Object[] {
                                                LorlaRel.RTL.__Global.Copy( exname, 0, nameLength - 2 ),
                                                j
                                            }
                                            );
                                // reraise error
                                if ( j == 255 )
                                    throw;
                            }
                        } // for j

                        // After a successful add the field counts as saved, and its export name
                        // and New* width and decimal become current.
                        fld.Saved = true;
                        fld.ExportName = exname;
                        fld.Name = fld.ExportName;
                        fld.Width = fld.NewWidth;
                        fld.Decimal = fld.NewDecimal;
                    } // for
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Removes the table with its sequence, master table entry, GDOSYS rows and spatial
        /// metadata. Most steps ignore their own errors, so leftovers from a half-created table can
        /// still be cleared. Build and ImportLayerEx call it before recreating a table.
        /// </summary>
        protected internal override void macroTableDrop()
        {
            if ( IsReadOnly) return;

            oGisDb.sqlTransactRestructStart();
            try
            {
                // exist, delete it
                oGisDb.sqlQueryOpen(
                    LorlaRel.RTL.__Global.Format(
                        getCmd( 99 ),
                        new Object[] { Table }
                    ),
                    0
                );
                // Command 99 checks USER_TABLES. Only an existing table has its sequence and
                // itself dropped. The master table, GDOSYS and metadata cleanup below runs in
                // either case.
                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    // sequence (from index column)
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
                    {
                        // The key column name is needed to find the sequence in GFIELDMAPPING.
                        // Errors here are not caught and end the whole drop after the commit.
                        try
                        {
                            oGisDb.sqlQueryOpen(
                                LorlaRel.RTL.__Global.Format(
                                    getCmd( 83 ),
                                    new Object[] { oOwner, Table, -1 }
                                ),
                                0
                            );
                            pathFldUID = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetField( getCmd( 48 ), 0 ) );
                        }
                        finally
                        {
                            oGisDb.sqlQueryClose( 0 );
                        }

                    }

                    try
                    {
                        oGisDb.sqlQueryOpen(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 82 ),
                                new Object[] { oOwner, Table, pathFldUID }
                            ),
                            0
                        );
                        if ( !oGisDb.sqlQueryEof( 0 ) )
                        {
                            oSeq = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                            if ( !LorlaRel.RTL.__Global.IsStringEmpty( oSeq ) )
                                try
                                {
                                    oGisDb.sqlExec(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 47 ),
                                            new Object[] { oSeq }
                                        )
                                    );
                                }
                                catch ( Exception )
                                {
                                // ignore any exception
                                }
                        }
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose( 0 );
                    }

                    try
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 45 ),
                                new Object[] { Table }
                            )
                        );
                    }
                    catch ( Exception )
                    {
                        // ignore any exception
                    }
                }
                oGisDb.sqlQueryClose( 0 );
                // DeleteFromMasterTable errors are not caught here.
                DeleteFromMasterTable();
                // Commands 71 and 72 run before 73 because their subqueries select INDEXID from
                // the FIELDLOOKUP rows that 73 deletes. 74 then removes the feature row itself.
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 71 ),
                            new Object[] { oOwner, Table }
                        )
                    );
                }
                catch ( Exception )
                {
                    // ignore any exception
                }
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 72 ),
                            new Object[] { oOwner, Table }
                        )
                    );
                }
                catch ( Exception )
                {
                    // ignore any exception
                }
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 73 ),
                            new Object[] { oOwner, Table }
                        )
                    );
                }
                catch ( Exception )
                {
                    // ignore any exception
                }
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 74 ),
                            new Object[] { oOwner, Table }
                        )
                    );
                }
                catch ( Exception )
                {
                    // ignore any exception
                }

                // Metadata removal tries the USER view, then the ALL view with the owner, and
                // ignores a failure of both.
                try
                {
                    try
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 53 ),
                                new Object[] { Table }
                            )
                        );
                    }
                    catch ( Exception )
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 54 ),
                                new Object[] { oOwner, Table }
                            )
                        );
                    }
                }
                catch ( Exception )
                {
                    // ignore any exception
                }

            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }

        }

        /// <summary>
        /// Returns MAX(uid) using command 59, read back through the alias held in command 60. An
        /// empty table yields NULL and so 0, and a failed field read also gives 0. Example: UIDs 1
        /// to 42 give 42. Errors while opening the query are not caught.
        /// </summary>
        protected internal Int64 macroUidLast()
        {
            oGisDb.sqlQueryOpen(
                LorlaRel.RTL.__Global.Format( getCmd( 59 ),
                    new Object[] { pathFldUID, Table }
                ),
                0
            );

            try
            {
                try
                {
                    Object _val = oGisDb.sqlQueryGetField( getCmd( 60 ), 0 );

                    if ( LorlaRel.RTL.__Global.VarIsNull( _val ) )
                        return 0;
                    else
                        return LorlaRel.RTL.__Global.VarToInt64( _val );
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

        /// <summary>
        /// Reserves a UID by inserting a placeholder row with the new UID, rule default values and
        /// an empty geometry, inside a global update transaction. Returns the UID, or -1 for
        /// read-only layers. A failed insert is retried up to 9 times in all, each time with a UID
        /// after the current maximum.
        /// </summary>
        protected internal Int64 macroUidReserve()
        {
            if ( IsReadOnly)
                return -1;

            bool _guaranted = false;
            Int64 res = -1;

            _guaranted = false;
            macroUpdateStart();
            try
            {
                res = -1;
                PrepareExportFieldNames(LorlaRel.RTL.__Global.StrToInt(getCmd(88)));

                // i counts the remaining attempts. macroTableAppend runs only on the first
                // attempt, and retries reuse the prepared insert.
                Int32 i = 9;
                while ( i > 0 )
                {
                    try
                    {
                        // Example: MAX 41 gives 42. If the post fails, the catch sets res to
                        // GetLastUid (say 42, when another writer took it), and the next pass
                        // increments it to 43.
                        if ( res < 0 )
                            res = macroUidNew( ref _guaranted );
                        else
                            ++res;

                        if (i == 9)
                            macroTableAppend( 0, Table );

                        macroTableSetField( 0, pathFldUID, res);

                        for ( int j = 0; j <= Fields.Count - 1; j++ )
                        {
                            DRAROVEL_FieldInfo fld = FieldInfo( j );
                            // Only fields whose Flags include the value 2 are written, the same
                            // filter that builds the column list in macroPrepareAppendCmd.
                            if ( ( fld.Flags & 2 ) == 0 )
                                continue;

                            if ( fld.Rules != null )
                             {
                                Object val = ( fld.Rules as DRAROVEL_FieldRule ).Values.DefaultValue;
                                macroTableSetField( 0, fld.NewName, val);
                            }
                        }

                        DRAROVEL_SdoGeometry geometry;
                        geometry = new DRAROVEL_SdoGeometry();
                        try
                        {
                            // An empty geometry: no elements, no ordinates and no point, only the
                            // SRID.
                            geometry.ElemInfoLen = 0;
                            geometry.CoordsLen = 0;
                            geometry.HasPoint = false;
                            geometry.Srid = lSrid;

                            oGisDb.sqlTableSetGeometry(0 , pathFld,  geometry);

                            oGisDb.sqlTablePost( 0 );
                        }
                        finally
                        {
                            Object obj = geometry;
                            LorlaRel.RTL.__Global.FreeObject( ref obj );
                            geometry = (DRAROVEL_SdoGeometry)obj;
                        }

                        break;
                    }
                    catch ( Exception )
                    {
                        // macroUidNew always sets _guaranted to false, so failures come here: one
                        // attempt is used, the exception is rethrown when none are left, otherwise
                        // the thread sleeps for GetRandom(100) milliseconds and continues from the
                        // current last UID.
                        if ( !_guaranted )
                        {
                            // take care about row update confilicts
                            // in multitasking environment
                            --i;
                            if ( i <= 0 )
                                throw;

                            LorlaRel.RTL.__Global.Sleep( LorlaRel.RTL.__Global.GetRandom( 100 ) );
                            lastFetchedInstance = GetLastUid();
                            res = lastFetchedInstance;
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

        /// <summary>
        /// Next UID is the stored maximum plus one. Example: an empty table gives 1. _guaranted is
        /// always set to false here.
        /// </summary>
        protected internal Int64 macroUidNew(
            ref Boolean _guaranted
        )
        {
            _guaranted = false;
            Int64 res = macroUidLast() + 1;

            return res;
        }

        /// <inheritdoc/>
        protected internal override void macroUpdateStart()
        {
            // -1 makes the first import in this transaction read MAX(uid) from the table.
            lastFetchedInstance = -1;
            oGisDb.sqlTransactGlobalUpdateStart();
        }

        /// <inheritdoc/>
        protected internal override void macroUpdateEnd()
        {
            // Table slot 0 holds the prepared insert or update and is closed before the commit.
            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTransactGlobalUpdateCommit();
        }

        /// <summary>
        /// Builds "INSERT INTO table (names) VALUES (params)". The key column comes first, then
        /// each field whose Flags include 2 under its ExportName, then the geometry column.
        /// Parameter markers from safeParam follow the same order, and macroTableAppend creates
        /// parameters in that same order.
        /// </summary>
        protected internal String macroPrepareAppendCmd(
            String _table
        )
        {
            Int32 i;

            StringBuilder names = new StringBuilder();
            StringBuilder vals = new StringBuilder();
            try
            {

                names.Append( safeName( pathFldUID ) );
                vals.Append( safeParam( pathFldUID ) );

                for ( i = 0; i <= Fields.Count - 1; i++ )
                {
                    if ( ( FieldInfo( i ).Flags & 2 ) == 0 )
                        continue;

                    names.Append( ',' );
                    names.Append( safeName( FieldInfo( i ).ExportName ) );

                    vals.Append( ',' );
                    vals.Append( safeParam( FieldInfo( i ).ExportName ) );
                }

                names.Append( ',' );
                names.Append( safeName( pathFld ) );

                vals.Append( ',' );
                vals.Append( safeParam( pathFld ) );

                return LorlaRel.RTL.__Global.Format(
                    getCmd( 61 ),
                    new Object[] { _table, names.ToString(), vals.ToString() }
                );
            }
            finally
            {
                names = null;
                vals = null;
            }
        }

        /// <summary>
        /// Builds "UPDATE table SET ... WHERE uidcol=uid" with only the savable fields the shape
        /// reports as modified, plus the geometry unless _skipGeom. Example: only NAME modified and
        /// the geometry kept gives "NAME=param,GEOMETRY=param". When both are skipped the SET list
        /// would be empty, and macroShapeUpdate returns before reaching that case.
        /// </summary>
        protected internal String macroPrepareUpdateCmd(
            DRAROVEL_Shape _shp,
            Boolean _skipFields,
            Boolean _skipGeom,
            String _table,
            String _uidCol
        )
        {
            Int32 i;

            StringBuilder vals = new StringBuilder();

            try
            {
            if ( !_skipFields )
                for ( i = 0; i <= Fields.Count - 1; i++ )
                {
                    if ( ( FieldInfo( i ).Flags & 2 ) == 0 )
                        continue;
                    if ( !_shp.IsFieldModifiedEx( i ) )
                        continue;
                    if ( vals.Length > 0 )
                        vals.Append( ',' );

                    vals.Append( safeName( FieldInfo( i ).ExportName ) );
                    vals.Append( '=' );
                    vals.Append( safeParam( FieldInfo( i ).ExportName ) );
                }


            if ( !_skipGeom )
            {
                if ( vals.Length > 0 )
                    vals.Append( ',' );

                vals.Append( safeName( pathFld ) );
                vals.Append( '=' );
                vals.Append( safeParam( pathFld ) );
            }

            return LorlaRel.RTL.__Global.Format(
                getCmd( 98 ),
                new Object[] { _table, vals.ToString(), _uidCol, _shp.Uid }
            );
            }
            finally
            {
                vals = null;
            }
        }

        /// <summary>
        /// The insert is prepared once per slot. When slot _id is already prepared the method
        /// returns, so an import reuses one statement for all shapes until macroUpdateEnd closes
        /// it.
        /// </summary>
        protected internal void macroTableAppend(
            Int32 _id,
            String _table
        )
        {
            if ( oGisDb.sqlTablePrepared( _id ) )
                return;

            // On JDBC connections FullSafeParam is off only while the statement text is handed
            // over, then turned back on.
            if ( oGisDb.IsJDBC )
                oGisDb.FullSafeParam = false;

            oGisDb.sqlTableAppend( _id, macroPrepareAppendCmd( _table ) );

            if ( oGisDb.IsJDBC )
                oGisDb.FullSafeParam = true;

            // for parameter queries
            oGisDb.sqlTableCreateParam(
                _id, safeParam( pathFldUID ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8
            );
            // Parameters are created in the same order as the columns of macroPrepareAppendCmd.
            // The key parameter is created first as an 8-byte integer and the geometry parameter
            // last.
            for ( Int32 i = 0; i <= Fields.Count - 1; i++ )
            {
                if ( ( FieldInfo( i ).Flags & 2 ) == 0 )
                    continue;

                String _name = safeParam( FieldInfo( i ).ExportName );
                Int32 _width = FieldInfo( i ).Width;
                DRAROVEL_DataType _type;

                switch ( FieldInfo( i ).FieldType )
                {
                    case DRAROVEL_FieldType.String:
                        _type = DRAROVEL_DataType.String;
                        break;
                    case DRAROVEL_FieldType.Number:
                        if ( FieldInfo( i ).NewDecimal == 0 )
                        {
                            if ( FieldInfo( i ).Width <= 9 )
                                _type = DRAROVEL_DataType.Integer;
                            else
                                _type = DRAROVEL_DataType.LargeInt;
                        }
                        else
                            _type = DRAROVEL_DataType.Float;
                        break;
                    case DRAROVEL_FieldType.Float:
                        _type = DRAROVEL_DataType.Float;
                        break;
                    case DRAROVEL_FieldType.Boolean:
                        _type = DRAROVEL_DataType.Boolean;
                        break;
                    case DRAROVEL_FieldType.Date:
                        _type = DRAROVEL_DataType.DateTime;
                        break;
                    default:
                        _type = DRAROVEL_DataType.String;
                        break;
                }

                oGisDb.sqlTableCreateParam(
                    _id, _name, _type, DRAROVEL_SubDataType.Unknown, _width
                );
            }

            // for geometry
            oGisDb.sqlTableCreateParam(
                _id, safeParam( pathFld ), DRAROVEL_DataType.Object, DRAROVEL_SubDataType.SdoGeometry, 0
            );
        }

        /// <summary>
        /// Unlike the insert, the update statement is rebuilt on every call because its SET list
        /// depends on which fields changed. Parameters are created with the same filters as
        /// macroPrepareUpdateCmd, so their names line up with the markers in the statement.
        /// </summary>
        protected internal void macroTableUpdate(
            Int32 _id,
            DRAROVEL_Shape _shp,
            Boolean _skipFields,
            Boolean _skipGeom,
            String _table,
            String _uidCol
        )
        {
            if ( oGisDb.IsJDBC )
                oGisDb.FullSafeParam = false;

            oGisDb.sqlTableOpenWrite(
                    _id, macroPrepareUpdateCmd( _shp, _skipFields, _skipGeom, _table, _uidCol )
            );

            if ( oGisDb.IsJDBC )
                oGisDb.FullSafeParam = true;

            if ( !_skipFields )
            {
                for ( Int32 i = 0; i <= Fields.Count - 1; i++ )
                {
                    if ( ( FieldInfo( i ).Flags & 2 ) == 0 )
                        continue;
                    if ( !_shp.IsFieldModifiedEx( i ) )
                        continue;

                    String _name = safeParam( FieldInfo( i ).ExportName );
                    Int32 _width = FieldInfo( i ).Width;
                    DRAROVEL_DataType _type;
                    switch ( FieldInfo( i ).FieldType )
                    {
                        case DRAROVEL_FieldType.String:
                            _type = DRAROVEL_DataType.String;
                            break;
                        case DRAROVEL_FieldType.Number:
                            if ( FieldInfo( i ).NewDecimal == 0 )
                            {
                                if ( FieldInfo( i ).Width <= 9 )
                                    _type = DRAROVEL_DataType.Integer;
                                else
                                    _type = DRAROVEL_DataType.LargeInt;
                            }
                            else
                                _type = DRAROVEL_DataType.Float;
                            break;
                        case DRAROVEL_FieldType.Float:
                            _type = DRAROVEL_DataType.Float;
                            break;
                        case DRAROVEL_FieldType.Boolean:
                            _type = DRAROVEL_DataType.Boolean;
                            break;
                        case DRAROVEL_FieldType.Date:
                            _type = DRAROVEL_DataType.DateTime;
                            break;
                        default:
                            _type = DRAROVEL_DataType.String;
                            break;
                    }

                    oGisDb.sqlTableCreateParam(
                        _id, _name, _type, DRAROVEL_SubDataType.Unknown, _width
                    );
                }
            }
            if ( !_skipGeom )
            {
                // for geometry
                oGisDb.sqlTableCreateParam(
                    _id, safeParam( pathFld ), DRAROVEL_DataType.Object, DRAROVEL_SubDataType.SdoGeometry, 0
                );
            }
        }

        /// <summary>
        /// A known field that is not file-format is set by its ExportName with NewWidth. Any other
        /// name, including the key column that macroAddField marks file-format, is passed as given
        /// with width 1. Failures are ignored, leaving that parameter as it was.
        /// </summary>
        protected internal void macroTableSetField(
            Int32 _id,
            String _name,
            Object _val
        )
        {
            if ( IsReadOnly )
                return;

            Int32 fldidx = FindField( _name );

            try
            {
                if ( ( fldidx >= 0 ) && !FieldInfo( fldidx ).FileFormat )
                    oGisDb.sqlTableSetField( _id, FieldInfo( fldidx ).ExportName, _val, FieldInfo( fldidx ).NewWidth );
                else
                    oGisDb.sqlTableSetField( _id, _name, _val, 1 );
            }
            catch ( Exception )
            {
                // do nothing
            }
        }

        /// <summary>
        /// Creates TABLE_SIDX through command 86 when USER_SDO_INDEX_INFO shows no valid RTREE
        /// index on the geometry column. If the creation fails, an index with that name is dropped,
        /// ignoring errors, and nothing is created in its place.
        /// </summary>
        protected internal void macroCreateSpatialIndex()
        {
            oGisDb.sqlQueryOpen(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 13 ),
                    new Object[] { Table, pathFld }
                ),
                0
            );

            if ( oGisDb.sqlQueryEof( 0 ) )
            {
                try
                {
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 86 ),
                            new Object[] { Table, Table, pathFld }
                        )
                    );
                }
                catch ( Exception )
                {
                    try
                    {
                        oGisDb.sqlExec(
                            LorlaRel.RTL.__Global.Format(
                                getCmd( 46 ),
                                new Object[] {
                                    LorlaRel.RTL.__Global.Format( "%s_SIDX", new Object[] { Table } )
                                }
                            )
                        );
                    }
                    catch ( Exception )
                    {
                        // ignore any exception
                    }
                }
            }
            oGisDb.sqlQueryClose( 0 );
        }

        /// <summary>
        /// Replaces the UID sequence so that it starts after the current maximum. The sequence name
        /// is looked up when unknown, the sequence is dropped, and OWNER.TABLE_SEQ is created
        /// starting at MAX(uid) + 1. Example: MAX 120 gives START WITH 121, and an empty table
        /// gives 1. The new name is always TABLE_SEQ, whatever name was dropped.
        /// </summary>
        protected internal void macroCreateSequence()
        {
                    if (LorlaRel.RTL.__Global.IsStringEmpty(oSeq))
                            try
                            {
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd(82),
                                        new Object[] { oOwner, Table, pathFldUID }
                                    ),
                                    0
                                );

                                if (!oGisDb.sqlQueryEof(0))
                                {
                                    oSeq = LorlaRel.RTL.__Global.VarToString( oGisDb.sqlQueryGetFieldById(0, 0));
                                }
                            }
                            finally
                            {
                                oGisDb.sqlQueryClose(0);
                            }

                        if (!LorlaRel.RTL.__Global.IsStringEmpty(oSeq))
                        {
                            try
                            {
                                oGisDb.sqlExec(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 47 ),
                                        new Object[] { oSeq }
                                    )
                                );
                            }
                            catch (Exception)
                            {
                                // ignore any exception
                            }
                        }

                        try
                        {
                            Int32 lastUid = (Int32)( macroUidLast() + 1 );
                            if ( lastUid > 0 )
                                oGisDb.sqlExec(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 57 ),
                                        new Object[] { oOwner, Table, lastUid }
                                    )
                                );
                        }
                        catch ( Exception )
                        {
                            // ignore any exception
                        }
        }

        /// <summary>
        /// Plain DELETE by UID, without a transaction of its own. SaveData calls it inside its
        /// global update transaction.
        /// </summary>
        protected internal void macroShapeDelete(
            Int64 _uid
        )
        {
            if ( IsReadOnly)return;

            oGisDb.sqlExec(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 87 ),
                    new Object[] { Table, pathFldUID, _uid }
                )
            );
        }

        /// <summary>
        /// Writes one shape, inside a per-shape transaction. With _import a new row is inserted
        /// with a freshly numbered UID; otherwise only changed fields and geometry are updated. A
        /// write failure is retried up to 9 times; on import each retry takes the next UID after
        /// GetLastUid.
        /// </summary>
        protected internal override void macroShapeUpdate(
            DRAROVEL_Shape _shp,
            Boolean _import
        )
        {
            if ( IsReadOnly) return;

            Boolean skipGeom, skipFields;

            Int32 j;
            DRAROVEL_FieldInfo fld;
            Object fldval;
            Int64 _newuid;
            String _newval;
            Boolean _guaranted = false;

            oGisDb.sqlTransactUpdateStart();

            // A fresh SDO object for getSDOFromShape. The finally frees it and commits, and that
            // includes the early return below.
            sdoBuffer = new DRAROVEL_SdoGeometry();

            try
            {

            if ( _import )
            {
                skipGeom = false;
                macroTableAppend( 0, Table );
            }
            else
            {
                // Example: an attribute-only change on a plain table gives skipGeom true and
                // skipFields false, so only fields are written. When ViewFeatures names a table
                // other than Table, fields are skipped because they come from the joined view.
                skipGeom = !_shp.GeometryChanged && !_shp.IsNewShape;
                skipFields = _shp.FieldChanged ? !LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) && ( ViewFeatures != Table ) : true;
                if ( skipGeom && skipFields )
                    return;

                macroTableUpdate( 0, _shp, skipFields, skipGeom, Table, pathFldUID );
            }

            j = 9;
            while ( j > 0 )
            {
                try
                {
                    if ( _import )
                    {
                        // Example: importing into an empty table, the first shape finds
                        // lastFetchedInstance at -1 and gets MAX + 1 = 1. That value is stored, so
                        // the next shapes get 2 and 3 without another MAX query.
                        _newuid = lastFetchedInstance;
                        if ( _newuid < 0 )
                            _newuid = macroUidNew( ref _guaranted );
                        else
                            ++_newuid;

                        if ( !_guaranted )
                            lastFetchedInstance = _newuid;

                        macroTableSetField(
                            0, pathFldUID, _newuid
                        );
                    }

                    // Field values are written only when no ViewFeatures join is set. An import
                    // writes every savable field, an update only the modified ones.
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                        for ( Int32 i = 0; i <= Fields.Count - 1; i++ )
                        {
                            fld = FieldInfo( i );
                            if ( ( fld.Flags & 2 ) == 0 )
                                continue;
                            if ( ( !_import ) && !_shp.IsFieldModifiedEx( i ) )
                                continue;
                            fldval = _shp.GetFieldEx( fld.NewName );

                            switch ( fld.FieldType )
                            {
                                case DRAROVEL_FieldType.String:
                                    // Strings are converted with VarToString unless null, in which
                                    // case the null itself is passed.
                                    if ( LorlaRel.RTL.__Global.VarIsNull( fldval ) )
                                        macroTableSetField(
                                            0, fld.NewName, fldval
                                        );

                                    else
                                    {
                                        _newval = LorlaRel.RTL.__Global.VarToString( fldval );
                                        macroTableSetField(
                                            0, fld.NewName, _newval
                                        );
                                    }
                                    break;
                                case DRAROVEL_FieldType.Date:
                                    macroTableSetField(
                                        0, fld.NewName, fldval
                                    );
                                    break;
                                case DRAROVEL_FieldType.Boolean:
                                    macroTableSetField(
                                        0, fld.NewName, fldval
                                    );
                                    break;
                                case DRAROVEL_FieldType.Number:
                                    macroTableSetField(
                                        0, fld.NewName, fldval
                                    );
                                    break;
                                case DRAROVEL_FieldType.Float:
                                    macroTableSetField(
                                        0, fld.NewName, fldval
                                    );
                                    break;
                                default: throw new EGIS_Exception(
                                            __Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ), "", 0
                                        );
                            } // switch FieldType
                        } // for Fields

                    if ( !skipGeom )
                    {
                        oGisDb.sqlTableSetGeometry(
                            0, pathFld, getSDOFromShape( _shp )
                        );
                    }

                    // An update closes table slot 0 because the next shape needs a different
                    // statement. An import keeps the prepared insert open.
                    oGisDb.sqlTablePost( 0 );

                    if ( !_import )
                        oGisDb.sqlTableClose( 0 );

                    break;
                }
                catch ( Exception )
                {
                    // Retry path: one attempt is used, the exception is rethrown on the last one,
                    // otherwise there is a random pause and lastFetchedInstance is refreshed, so
                    // the next UID comes after the current maximum. With _guaranted set, the
                    // failure is reported with the driver's last error message instead.
                    if ( !_guaranted )
                    {
                        --j;
                        if ( j <= 0 )
                            throw;

                        LorlaRel.RTL.__Global.Sleep( LorlaRel.RTL.__Global.GetRandom( 100 ) );

                        lastFetchedInstance = GetLastUid();
                    }
                    else
                        throw new EGIS_Exception(
                                  __Global._rsrc( __Global.GIS_RS_ERR_SQLQUERY ),
                                  oGisDb.GetLastErrorMessage(), 0
                              );
                }
            } // while j
            }
            finally
            {
                Object obj = sdoBuffer;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                sdoBuffer = obj;
                oGisDb.sqlTransactUpdateCommit();
            }
        }

        /// <summary>
        /// Fills the names and SRID a new table needs. The key column defaults to command 49, the
        /// geometry column to command 50 and the sequence to TABLE_SEQ, each only when empty.
        /// nDimension follows DefaultDimension.
        /// </summary>
        protected internal void macroSetDefaults()
        {
            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFldUID ) )
                pathFldUID = getCmd( 49 ); // default value

            if ( LorlaRel.RTL.__Global.IsStringEmpty( pathFld ) )
                pathFld = getCmd(50); // default value

            if ( LorlaRel.RTL.__Global.IsStringEmpty( oSeq ) )
                oSeq = Table + "_SEQ";

            switch ( DefaultDimension )
            {
                case DRAROVEL_DimensionType.XY :
                    nDimension = 2;
                    break;

                case DRAROVEL_DimensionType.XYZ :
                    nDimension = 3;
                    break;

                case DRAROVEL_DimensionType.XYM :
                    nDimension = 3;
                    break;

                case DRAROVEL_DimensionType.XYZM :
                    nDimension = 4;
                    break;
            }

            // An SRID below 1 is taken from CS.EPSG. With EPSG 0 the method returns early, lSrid
            // stays unset and macroGetSRID later yields NULL. Example: EPSG 2180 and lSrid -1 give
            // 2180, which is then checked.
            if ( lSrid < 1 )
            {
                if ( CS.EPSG != 0 )
                    lSrid = CS.EPSG;
                else
                    return; // default value
            }

            // The SRID must exist in MDSYS.CS_SRS (command 42), otherwise "invalid srid value" is
            // raised.
            oGisDb.sqlQueryOpen(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 42 ),
                    new Object[] { lSrid }
                ),
                0
            );

            if ( oGisDb.sqlQueryEof( 0 ) )
            {
                oGisDb.sqlQueryClose( 0 );
                RaiseExceptionError(
                    LorlaRel.RTL.__Global.Format(
                        "invalid srid value %d.",
                        new Object[] { lSrid }
                    )
                );
            }
            oGisDb.sqlQueryClose( 0 );
        }

        protected internal override void setUp()
        {
            // Connect, metadata and structure run in this order because each step reads names and
            // counts the previous one filled.
            __Global.EnableEnterprise( this );

            FUseRTree = false;

            base.setUp();

            macroConnect();

            macroGetMetadata();

            macroQueryStructure();

            FFileInfo = "LorlaRel GeoMedia Oracle Object Model Coverage (TTKLS)";
        }

        protected internal override Object getFieldInternal(
            Int64 _uid,
            String _name,
            Int32 _cursor
        )
        {
            Object result;
            lockThread();
            try
            {
                // A negative UID has no row, so Unassigned is returned without touching the
                // database.
                if ( _uid < 0 )
                {
                    result = LorlaRel.RTL.__Global.Unassigned();
                }
                else
                {
                    // Moves the cursor onto the UID's row when it is not there already, then reads
                    // from the current row.
                    macroFetchRecord( _uid, _cursor );

                    if ( !oGisDb.sqlQueryEof( _cursor ) )
                    {
                        // The label fields of isClob layers are not table columns, so they are not
                        // read here. readShape sets them on the shape instead.
                        if ( isClob &&
                                ( (_name == "GM_LABEL") ||
                                  (_name == "GM_LABEL_ANGLE") )
                           )
                        {
                            result = LorlaRel.RTL.__Global.Unassigned();
                        }
                        else
                        {
                            // An unknown column or a failed conversion gives Unassigned instead of
                            // an exception.
                            try
                            {
                                result = oGisDb.sqlQueryGetField( _name, _cursor );
                            }
                            catch ( Exception)
                            {
                                result = LorlaRel.RTL.__Global.Unassigned();
                            }
                        }
                    }
                    else
                        result = LorlaRel.RTL.__Global.Unassigned();
                }
            }
            finally
            {
                unlockThread();
            }
            return result;
        }

        protected internal override Int32 bindFieldInternal(
            String _name,
            Int32 _cursor
        )
        {
            lockThread();
            try
            {
                // Returns the driver's binding index for the column, which getBindedFieldInternal
                // later passes back as _field.
                return oGisDb.sqlBindField( _name, _cursor );
            }
            finally
            {
                unlockThread();
            }
        }

        protected internal override Object getBindedFieldInternal(
            Object _shape,
            Int32 _field,
            Int32 _cursor
        )
        {
            Boolean forceQuery;
            DRAROVEL_Shape shp;
            Object result;

            lockThread();
            try
            {
                result = LorlaRel.RTL.__Global.Unassigned();

                shp = _shape as DRAROVEL_Shape;

                if ( ( shp != null ) && ( shp.Uid != -1 ) )
                {
                    // For editable shapes, a fresh fetch by macroFetchRecord is followed by a
                    // sqlGetBindedField call with field -1 and force true, made while the row for
                    // this UID is current.
                    if ( shp.IsEditable )
                        if ( macroFetchRecord( shp.Uid, _cursor ) )
                            oGisDb.sqlGetBindedField(-1, true, _cursor );

                    // When the cursor's cached shape differs from the requested one, GetShape
                    // reloads it, which can reopen the cursor query, and forceQuery makes the
                    // driver re-read bound values.
                    forceQuery = (cursorSql[_cursor].currShape == null) || (cursorSql[_cursor].currShape.Uid != shp.Uid);
                    if (forceQuery)
                        cursorSql[_cursor].currShape = GetShape (shp.Uid, _cursor);

                    result = oGisDb.sqlGetBindedField(_field, forceQuery, _cursor);
                }
            }
            finally
            {
                unlockThread();
            }
            return result;
        }

        protected internal override int cursorOpen()
        {
            int newId;

            lockThread();
            try
            {
                newId = base.cursorOpen();
                // Example: length 2 and newId 3 resize the array to 4. Slot 2 stays default, so
                // curInUse is false.
                var curSize = ( cursorSql != null ) ? cursorSql.Length : 0;
                if ( newId >= curSize )
                {
                    var newSize = newId + 1;
                    Array.Resize(ref cursorSql, newSize);
                }
                // Five reusable shape objects per cursor. sqlQueryGetGeometry recreates the one
                // matching each row's type instead of allocating a new shape.
                cursorSql[newId].curInUse = true;
                cursorSql[newId].currPoint = new DRAROVEL_ShapePoint( null, null, false, -1, null );
                cursorSql[newId].currMultiPoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null );
                cursorSql[newId].currArc = new DRAROVEL_ShapeArc( null, null, false, -1, null );
                cursorSql[newId].currPolygon = new DRAROVEL_ShapePolygon( null, null, false, -1, null );
                cursorSql[newId].currComplex = new DRAROVEL_ShapeComplex( null, null, false, -1, null );
                cursorSql[newId].disableJoinPrimary = false;

                // Ids 0 and 1 are not passed to oGisDb.cursorOpen. macroDisconnect closes slots 0
                // and 1 directly.
                if (newId > 1)
                     oGisDb.cursorOpen( newId );

            }
            finally { unlockThread(); }

            return newId;
        }

        protected internal override void cursorClose(
            Int32 _cursor
        )
        {
            lockThread();
            try
            {
                Object obj;

                // Marks the slot free and releases its shape objects, assigning the result of
                // FreeObject back to each field.
                cursorSql[_cursor].curInUse = false;

                obj = cursorSql[_cursor].currPoint;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currPoint = (DRAROVEL_ShapePoint)obj;

                obj = cursorSql[_cursor].currMultiPoint;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currMultiPoint = (DRAROVEL_ShapeMultiPoint)obj;

                obj = cursorSql[_cursor].currArc;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currArc = (DRAROVEL_ShapeArc)obj;

                obj = cursorSql[_cursor].currPolygon;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currPolygon = (DRAROVEL_ShapePolygon)obj;

                obj = cursorSql[_cursor].currComplex;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                cursorSql[_cursor].currComplex = (DRAROVEL_ShapeComplex)obj;

                // Drops unused entries from the end. Example: length 4 with entries 3 and 2 free
                // and entry 1 in use ends at length 2, and the loop stops at the first entry in
                // use.
                for (var i = cursorSql.Length - 1; i >= 0; --i)
                    if (!cursorSql[i].curInUse)
                    {
                        Array.Resize(ref cursorSql, i);
                        continue;
                    }
                    else
                        break;

                // Slot 0 is never closed on oGisDb here, and nothing is called when oGisDb is
                // already gone.
                if ( 0 < _cursor && oGisDb != null )
                    oGisDb.cursorClose( _cursor );
                base.cursorClose( _cursor );
            }
            finally { unlockThread(); }
        }

        protected internal override void cursorFirst(
            Int32 _cursor,
            Boolean _viewerCS,
            DRAROVEL_Extent _extent,
            String _query,
            DRAROVEL_Shape _shape,
            String _de9im,
            Boolean _skipDeleted
        )
        {
            String q;
            DRAROVEL_Extent ext;
            String wh;
            String qr;

            lockThread();
            try
            {
                // The layer's code pages are copied to oGisDb before any query text is sent.
                iCodePage = CodePage;
                iJoinCodePage = JoinCodePage;
                oGisDb.iCodePage = iCodePage;

                cursorSql[_cursor].currShape = null;

                // A NoWorld extent cannot match anything, so the cursor is marked empty without
                // running a query.
                if ( __Global.GisIsNoWorld( _extent ) )
                {
                    cursorSql[_cursor].isEof = true;
                    return;
                }

                try
                {
                    // When the database evaluates the relation, the base class gets no shape or
                    // relation and the candidate list is cleared. Otherwise the base class keeps
                    // them for client-side testing, and prepareCandidates fills the list.
                    if ( bRelQuery && bSpatialIdx )
                    {
                        base.cursorFirstInternal(
                            _cursor, _viewerCS, _extent,
                            _query, null,  "",
                            _skipDeleted
                        );

                        cursorState[_cursor].curCandidates.Clear();
                    }
                    else
                    {
                        base.cursorFirstInternal(
                            _cursor, _viewerCS, _extent,
                            _query, _shape, _de9im,
                            _skipDeleted
                        );

                        prepareCandidates( _cursor );
                    }

                    // q is the attribute filter with SQL macros expanded and GIS_UID replaced by
                    // the real key column name.
                    q = __Global.ExpandSQLMacros( cursorState[_cursor].curQuery, FSQLDialectList );
                    q = __Global.ReplaceSQLToken( q, "GIS_UID", pathFldUID ); // due to quoted name
                    // fullSearch is set when the filter names any of these pseudo-columns, or
                    // below when it contains "db.". q is then left out of the SQL and cursorNext
                    // tests each shape with isInScope instead.
                    cursorSql[_cursor].fullSearch = __Global.TestSQLTokens( q,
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
                        "GIS_SHAPE_TYPE\r\n"+
                        "GIS_VIEWER_SCALE\r\n"+
                        "GIS_VIEWER_LEVEL"
                    );

                    if ( LorlaRel.RTL.__Global.Pos( "db.", q ) >= 0 )
                        cursorSql[_cursor].fullSearch = true;

                    if ( JoinPrimary == null )
                        JoinPrimary = "";

                    // Ordering: none while painting without JoinPrimary; by the key column when
                    // join ordering is disabled, empty, GIS_UID or the key itself; otherwise by
                    // JoinPrimary. Example: pathFldUID "ID" gives "ORDER BY <#GEO#>.ID".
                    // GetShape's forward scan needs ascending UIDs, which is why it sets
                    // disableJoinPrimary.
                    if ( ( Viewer != null ) && Viewer.Ref.InPaint &&
                            LorlaRel.RTL.__Global.IsStringEmpty( JoinPrimary ) &&
                            !cursorSql[_cursor].disableJoinPrimary
                    )
                        wh = "";
                    else if ( cursorSql[_cursor].disableJoinPrimary ||
                        LorlaRel.RTL.__Global.IsStringEmpty( JoinPrimary ) ||
                        ( LorlaRel.RTL.__Global.CompareText( JoinPrimary, "GIS_UID" ) == 0 ) ||
                        ( LorlaRel.RTL.__Global.CompareText( JoinPrimary, pathFldUID ) == 0 )
                    )
                        wh = LorlaRel.RTL.__Global.Format(
                                "ORDER BY %s.%s",
                             new Object[] { getCmd( 43 ), pathFldUID } );
                    else
                        wh = LorlaRel.RTL.__Global.Format(
                                "ORDER BY %s",
                                new Object[] { JoinPrimary }
                        );

                    qr = "";
                    // The SDO_RELATE clause is built only when the database evaluates relations
                    // and both a shape and a relation are given.
                    if ( bRelQuery && bSpatialIdx && ( _shape != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( _de9im ) )
                    {
                        _de9im = macroPrepareDe9i( _de9im );
                        qr = macroPrepareRelate( _shape, _de9im );
                    }

                    // Commands 21 to 28 have no spatial window; they are used when the raw extent
                    // is the whole world or there is no spatial index. Commands 29 to 36 add a
                    // window from macroPrepareQWindow. Within each group, q is included unless it
                    // is empty or fullSearch is set, ViewFeatures adds a join on the key column,
                    // and qr adds the relation. Example: an index, filter "POP>10", no view and no
                    // relation give command 33: "... WHERE POP>10 AND SDO_FILTER(...) ORDER BY
                    // ...".
                    if ( __Global.GisIsWholeWorld( cursorState[_cursor].curRawExtent ) ||
                        !bSpatialIdx )
                    {
                        if ( LorlaRel.RTL.__Global.IsStringEmpty( q ) || cursorSql[_cursor].fullSearch )
                        {
                            if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                            {
                                if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 21 ),
                                            new Object[] { Table, wh }
                                        ),
                                        _cursor
                                    );
                                else
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 22 ),
                                            new Object[] { Table, qr, wh }
                                        ),
                                        _cursor
                                    );
                            }
                            else if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 23 ),
                                        new Object[] { Table, ViewFeatures, pathFldUID, pathFldUID, wh }
                                    ),
                                    _cursor
                                );
                            else
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 24 ),
                                        new Object[] { Table, ViewFeatures, qr, pathFldUID, pathFldUID, wh }
                                    ),
                                    _cursor
                                );
                        }
                        else if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                        {
                            if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 25 ),
                                        new Object[] { Table, q, wh }
                                    ),
                                    _cursor
                                );
                            else
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 26 ),
                                        new Object[] { Table, q, qr, wh }
                                    ),
                                    _cursor
                                );
                        }
                        else if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                            oGisDb.sqlQueryOpen(
                                LorlaRel.RTL.__Global.Format(
                                    getCmd( 27 ),
                                    new Object[] { Table, ViewFeatures, q, pathFldUID, pathFldUID, wh }
                                ),
                                _cursor
                            );
                        else
                            oGisDb.sqlQueryOpen(
                                LorlaRel.RTL.__Global.Format(
                                    getCmd( 28 ),
                                    new Object[] { Table, ViewFeatures, q, qr, pathFldUID, pathFldUID, wh }
                                ),
                                _cursor
                            );
                    }
                    else
                    {
                        // The extent is clamped to plus or minus 1e37, so huge extents still give
                        // finite numbers in the SQL.
                        ext = __Global.GisCommonExtent( cursorState[_cursor].curExtent,
                                                        __Global.GisExtent( -1e+37, -1e+37, 1e+37, 1e+37 ) );

                        if ( LorlaRel.RTL.__Global.IsStringEmpty( q ) ||
                            cursorSql[_cursor].fullSearch )
                        {
                            if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                            {
                                if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 29 ),
                                            new Object[] { Table, macroPrepareQWindow( ext, false ), wh }
                                        ),
                                        _cursor
                                    );
                                else
                                    oGisDb.sqlQueryOpen(
                                        LorlaRel.RTL.__Global.Format(
                                            getCmd( 30 ),
                                            new Object[] { Table, macroPrepareQWindow( ext, false ), qr, wh }
                                        ),
                                        _cursor
                                    );
                            }
                            else if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 31 ),
                                        new Object[] { Table, ViewFeatures, macroPrepareQWindow( ext, false ), pathFldUID, pathFldUID, wh }
                                    ),
                                    _cursor
                                );
                            else
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 32 ),
                                        new Object[] { Table, ViewFeatures, macroPrepareQWindow( ext, false ), qr, pathFldUID, pathFldUID, wh }
                                    ),
                                    _cursor
                                );
                        }
                        else if ( LorlaRel.RTL.__Global.IsStringEmpty( ViewFeatures ) )
                        {
                            if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 33 ),
                                        new Object[] { Table, q, macroPrepareQWindow( ext, false ), wh }
                                    ),
                                    _cursor
                                );
                            else
                                oGisDb.sqlQueryOpen(
                                    LorlaRel.RTL.__Global.Format(
                                        getCmd( 34 ),
                                        new Object[] { Table, q, macroPrepareQWindow( ext, false ), qr, wh }
                                    ),
                                    _cursor
                                );
                        }
                        else if ( LorlaRel.RTL.__Global.IsStringEmpty( qr ) )
                            oGisDb.sqlQueryOpen(
                                LorlaRel.RTL.__Global.Format(
                                    getCmd( 35 ),
                                    new Object[] { Table, ViewFeatures, q, macroPrepareQWindow( ext, false ), pathFldUID, pathFldUID, wh }
                                ),
                                _cursor
                            );
                        else
                            oGisDb.sqlQueryOpen(
                                LorlaRel.RTL.__Global.Format(
                                    getCmd( 36 ),
                                    new Object[] { Table, ViewFeatures, q, macroPrepareQWindow( ext, false ), qr, pathFldUID, pathFldUID, wh }
                                ),
                                _cursor
                            );
                    }

                    // isFirst makes cursorNext read the current first row without moving.
                    // cursorNext then positions the cursor on the first shape that passes its
                    // tests.
                    cursorSql[_cursor].isEof = false;
                    cursorSql[_cursor].isFirst = true;
                    cursorNext( _cursor );
                }
                catch ( Exception )
                {
                    // Any failure while building or running the query leaves an empty cursor
                    // instead of an exception.
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally
            {
                unlockThread();
            }
        }

        protected internal override void cursorNext(
            Int32 _cursor
        )
        {
            lockThread();
            try
            {
                try
                {
                    while ( !( cursorEof( _cursor ) ) )
                    {
                        // When HourglassShake reports true, the loop stops with no current shape
                        // and isEof unchanged.
                        if ( HourglassShake() )
                        {
                            cursorSql[_cursor].currShape = null;
                            break;
                        }
                        cursorSql[_cursor].currShape = null;
                        // MoveNext is skipped on the first call after cursorFirst, so the first
                        // row is not lost.
                        if (!oGisDb.sqlQueryEof( _cursor ) && !cursorSql[_cursor].isFirst)
                            oGisDb.sqlQueryMoveNext( _cursor );
                        cursorSql[_cursor].isFirst = false;

                        if ( !oGisDb.sqlQueryEof( _cursor ) )
                            readShape( _cursor );

                        // test candidate
                        if ( cursorSql[_cursor].currShape == null )
                        {
                            cursorSql[_cursor].currShape = nextCandidate( _cursor );
                            if ( cursorSql[_cursor].currShape == null )
                            {
                                if ( oGisDb.sqlQueryEof( _cursor ) )
                                {
                                    cursorSql[_cursor].isEof = true;
                                    return;
                                }

                                continue;
                            }
                        }

                        // Every shape about to be returned or tested is passed to removeCandidate.
                        removeCandidate( _cursor, cursorSql[_cursor].currShape );

                        if ( cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted )
                            continue;

                        // isInScope is applied only when the SQL may have returned more than was
                        // asked for: editable shapes, a full search, a relation tested on the
                        // client, painting with smart sizes, or no spatial index while join
                        // ordering is enabled. In every other case the row is accepted as the
                        // database returned it.
                        if ( ( cursorSql[_cursor].currShape.IsEditable ||
                               cursorSql[_cursor].fullSearch ||
                               ( !( bRelQuery && bSpatialIdx ) && ( cursorState[_cursor].curRelShape != null ) ) ||
                               ( ( Viewer != null ) && Viewer.Ref.InPaint &&
                                 ( cursorSql[_cursor].currShape.SmartSize != 0 ) ) ||
                               ( !bSpatialIdx && !cursorSql[_cursor].disableJoinPrimary ) ) &&
                             !isInScope( cursorSql[_cursor].currShape, _cursor ) )
                            continue;

                        return;
                    }
                }
                catch ( Exception )
                {
                    cursorSql[_cursor].isEof = true;
                }
            }
            finally
            {
                unlockThread();
            }
        }

        protected internal override Boolean cursorEof(
            Int32 _cursor
        )
        {
            Boolean result;

            result = cursorSql[_cursor].isEof;

            return result;
        }

        protected internal override DRAROVEL_Shape cursorShape(
            Int32 _cursor
        )
        {
            DRAROVEL_Shape result;

            // Falls back to the base class when this cursor holds no shape.
            if ( cursorSql[_cursor].currShape != null )
                result = cursorSql[_cursor].currShape;
            else
                result = base.cursorShape( _cursor );

            return result;
        }

        protected internal override void doDestroy()
        {
            // The database object is freed before base teardown runs.
            Object obj = oGisDb;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            oGisDb = (DRAROVEL_DbAbstract)obj;

            base.doDestroy();
        }

        protected internal override void prepareCommandList()
        {
            // Slots 1 to 103 are the command numbers that getCmd reads throughout the class. %s
            // and %d are filled by Format, while <#...#> tokens are placeholders, not literal SQL
            // text.
            initializeCommandList( 103 );

            // test command 1
            FSQLCommands[1] = "SELECT TABLE_NAME FROM USER_SDO_GEOM_METADATA";

            // test command 2
            FSQLCommands[2] = "SELECT TABLE_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s'";

            // test command 3
            FSQLCommands[3] = "SELECT COLUMN_NAME FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";

            // test command 4
            FSQLCommands[4] = "SELECT COLUMN_NAME FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";

            // test command 5
            FSQLCommands[5] = "SELECT USGM.SRID, DIM.* FROM USER_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' ";

            // test command 6
            FSQLCommands[6] = "SELECT USGM.SRID, DIM.* FROM ALL_SDO_GEOM_METADATA USGM, TABLE(USGM.DIMINFO) DIM WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' ";

            // test command 7
            FSQLCommands[7] = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM USER_CONS_COLUMNS WHERE TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

            // test command 8
            FSQLCommands[8] = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME=(SELECT COLUMN_NAME FROM ALL_CONS_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_NAME IN (SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER='%s' AND TABLE_NAME='%s' AND CONSTRAINT_TYPE='P' ))";

            // test command 9
            FSQLCommands[9] = "SELECT COLUMN_NAME FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM USER_IND_COLUMNS WHERE TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";

            // test command 10
            FSQLCommands[10] = "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='NUMBER' AND COLUMN_NAME IN(SELECT COLUMN_NAME FROM ALL_IND_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_NAME IN (SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND INDEX_TYPE='NORMAL' AND UNIQUENESS='UNIQUE'))";

            // test command 11
            FSQLCommands[11] = "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // test command 12
            FSQLCommands[12] = "SELECT COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // test command 13
            FSQLCommands[13] = "SELECT INDEX_NAME FROM USER_SDO_INDEX_INFO WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";

            // test command 14
            FSQLCommands[14] = "SELECT INDEX_NAME FROM ALL_SDO_INDEX_INFO WHERE TABLE_OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s' AND SDO_INDEX_TYPE='RTREE' AND SDO_INDEX_STATUS='VALID'";

            // test command 15
            FSQLCommands[15] = "SELECT INDEX_NAME FROM USER_INDEXES WHERE TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";

            // test command 16
            FSQLCommands[16] = "SELECT INDEX_NAME FROM ALL_INDEXES WHERE OWNER='%s' AND TABLE_NAME='%s' AND ITYP_NAME='SPATIAL_INDEX' AND STATUS='VALID'";

            // test command 17
            FSQLCommands[17] = "SELECT 1 FROM %s C WHERE 1=0 AND SDO_FILTER(C.%s, MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'QUERYTYPE=WINDOW')='TRUE' ";

            // test command 18
            FSQLCommands[18] = "SELECT T.%s.SDO_GTYPE FROM %s T WHERE T.%s IS NOT NULL AND ROWNUM=1";

            // test command 19
            FSQLCommands[19] = "SELECT * FROM %s WHERE %s";

            // test command 20
            FSQLCommands[20] = "SELECT * FROM %s C, %s V WHERE 1=0 AND C.%s=V.%s";

            // prepared command 21
            FSQLCommands[21] = "SELECT <#GEO#>.* FROM %s <#GEO#> %s";

            // prepared command 22
            FSQLCommands[22] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";

            // prepared command 23
            FSQLCommands[23] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE <#GEO#>.%s=V.%s %s";

            // prepared command 24
            FSQLCommands[24] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 25
            FSQLCommands[25] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";

            // prepared command 26
            FSQLCommands[26] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";

            // prepared command 27
            FSQLCommands[27] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 28
            FSQLCommands[28] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 29
            FSQLCommands[29] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s %s";

            // prepared command 30
            FSQLCommands[30] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";

            // prepared command 31
            FSQLCommands[31] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 32
            FSQLCommands[32] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 33
            FSQLCommands[33] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s %s";

            // prepared command 34
            FSQLCommands[34] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE %s AND %s AND %s %s";

            // prepared command 35
            FSQLCommands[35] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 36
            FSQLCommands[36] = "SELECT <#GEO#>.*,V.* FROM %s <#GEO#>,%s V WHERE %s AND %s AND %s AND <#GEO#>.%s=V.%s %s";

            // prepared command 37
            FSQLCommands[37] = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'MASK=ANYINTERACT QUERYTYPE=WINDOW')='TRUE'";

            // prepared command 38
            FSQLCommands[38] = "SDO_FILTER(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d003,%s,NULL,MDSYS.SDO_ELEM_INFO_ARRAY(1,1003,3),MDSYS.SDO_ORDINATE_ARRAY(%s)),'%sQUERYTYPE=WINDOW')='TRUE'";
            // Command 39's parameters come in the order macroPrepareRelate supplies them: column,
            // GTYPE, SRID, point, element info, ordinates, mask.
            FSQLCommands[39] = "SDO_RELATE(<#GEO#>.%s,MDSYS.SDO_GEOMETRY(%d,%s,%s,%s,%s),'MASK=%s QUERYTYPE=WINDOW')='TRUE'";

            // prepared command 40
            FSQLCommands[40] = "(%s>=%d) and (%s<=%d)";

            // prepared command 41
            FSQLCommands[41] = "SELECT <#GEO#>.* FROM %s <#GEO#> WHERE <#GEO#>.%s=%d";

            // test command 42
            FSQLCommands[42] = "SELECT WKTEXT FROM MDSYS.CS_SRS WHERE SRID=%d";

            // prepared command 43
            FSQLCommands[43] = "<#GEO#>";

            // prepared command 44
            FSQLCommands[44] = "min_resolution=%s, ";

            // prepared command 45
            FSQLCommands[45] = "DROP TABLE <#IF_EXISTS#> %s";

            // prepared command 46
            FSQLCommands[46] = "DROP INDEX %s";

            // prepared command 47
            FSQLCommands[47] = "DROP SEQUENCE %s";

            // geoMedia default value 48
            FSQLCommands[48] = "FIELDNAME";

            // prepared command 49
            FSQLCommands[49] = "ID";

            // prepared command 50
            FSQLCommands[50] = "<#GEOMETRY#>";

            // geoMedia default value 51
            FSQLCommands[51] = "GCOORDSYSTEMGUID";

            // geoMedia default value 52
            FSQLCommands[52] = "<#GEOMETRYTYPE#>";

            // prepared command 53
            FSQLCommands[53] = "DELETE FROM USER_SDO_GEOM_METADATA WHERE TABLE_NAME='%s'";

            // prepared command 54
            FSQLCommands[54] = "DELETE FROM ALL_SDO_GEOM_METADATA WHERE OWNER='%s' AND TABLE_NAME='%s'";

            // prepared command 55
            FSQLCommands[55] = "CREATE TABLE %s (%s <#INTEGER#> <#NOT NULL PRIMARY KEY#>,%s <#MDSYS.SDO_GEOMETRY#>)";

            // prepared command 56
            FSQLCommands[56] = "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (%s)";

            // prepared command 57
            FSQLCommands[57] = "CREATE SEQUENCE %s.%s_SEQ INCREMENT BY 1 START WITH %d";

            // prepared command 58
            FSQLCommands[58] = "SELECT %s.%s.NEXTVAL FROM DUAL";

            // prepared command 59
            FSQLCommands[59] = "SELECT <#MAX#>(%s) <#AS#> <#MAX_UID#> FROM %s";

            // select alias
            FSQLCommands[60] = "<#MAX_UID#>";

            // prepared command 61
            FSQLCommands[61] = "INSERT INTO %s (%s) VALUES (%s)";

            // prepared command 62
            FSQLCommands[62] = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";

            // prepared command 63
            FSQLCommands[63] = "INSERT INTO ALL_SDO_GEOM_METADATA(OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID)VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)),%s)";

            // prepared command 64
            FSQLCommands[64] = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // prepared command 65
            FSQLCommands[65] = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // prepared command 66
            FSQLCommands[66] = "INSERT INTO USER_SDO_GEOM_METADATA (TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";

            // prepared command 67
            FSQLCommands[67] = "INSERT INTO ALL_SDO_GEOM_METADATA (OWNER,TABLE_NAME,COLUMN_NAME,DIMINFO,SRID) VALUES('%s','%s','%s',MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)),%s)";

            // prepared command 68
            FSQLCommands[68] = "UPDATE USER_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // prepared command 69
            FSQLCommands[69] = "UPDATE ALL_SDO_GEOM_METADATA SET DIMINFO = MDSYS.SDO_DIM_ARRAY( MDSYS.SDO_DIM_ELEMENT('X',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Y',%s,%s,%s),MDSYS.SDO_DIM_ELEMENT('Z',%s,%s,%s)), SRID=%s WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // GeoMedia default value 70
            FSQLCommands[70] = "SELECT FEATURENAME, GEOMETRYTYPE FROM GDOSYS.GFEATURESBASE WHERE GEOMETRYTYPE<>-1";

            // geoMedia default value 71
            FSQLCommands[71] = "DELETE FROM GDOSYS.GEOMETRYPROPERTIES WHERE INDEXID IN (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE FEATURENAME='%s.%s')";

            // geoMedia default value 72
            FSQLCommands[72] = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES WHERE INDEXID IN (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE FEATURENAME='%s.%s')";

            // geoMedia default value 73
            FSQLCommands[73] = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE FEATURENAME='%s.%s'";

            // geoMedia default value 74
            FSQLCommands[74] = "DELETE FROM GDOSYS.GFEATURESBASE WHERE FEATURENAME='%s.%s'";

            // geoMedia default value 75
            FSQLCommands[75] = "DELETE FROM GDOSYS.ATTRIBUTEPROPERTIES WHERE INDEXID in (  SELECT INDEXID FROM GDOSYS.FIELDLOOKUP  WHERE (FEATURENAME='%s.%s')  AND (FIELDNAME='%s') )";

            // geoMedia default value 76
            FSQLCommands[76] = "DELETE FROM GDOSYS.FIELDLOOKUP WHERE (FEATURENAME='%s.%s') AND (FIELDNAME='%s')";

            // 77
            FSQLCommands[77] = "INSERT INTO GDOSYS.GEOMETRYPROPERTIES (INDEXID,PRIMARYGEOMETRYFLAG,GEOMETRYTYPE, GCOORDSYSTEMGUID,FIELDDESCRIPTION) SELECT INDEXID,%d,%d,%s,''  FROM GDOSYS.FIELDLOOKUP FL  WHERE (FL.FEATURENAME='%s.%s')  AND (FL.FIELDNAME='%s')";

            // 78
            FSQLCommands[78] = "INSERT INTO GDOSYS.ATTRIBUTEPROPERTIES (INDEXID,ISKEYFIELD,FIELDDESCRIPTION,FIELDFORMAT, FIELDTYPE,ISFIELDDISPLAYABLE,FIELDPRECISION) SELECT INDEXID,%d,'','%s',%d,%d,%d  FROM GDOSYS.FIELDLOOKUP FL   WHERE (FL.FEATURENAME='%s.%s')  AND (FL.FIELDNAME='%s')";

            // 79
            FSQLCommands[79] = "INSERT INTO GDOSYS.FIELDLOOKUP VALUES(FIELDLOOKUPINDEXID1.NEXTVAL,'%s.%s','%s')";

            // 80
            FSQLCommands[80] = "INSERT INTO GDOSYS.GFEATURESBASE(FEATURENAME,GEOMETRYTYPE, PRIMARYGEOMETRYFIELDNAME,FEATUREDESCRIPTION) VALUES('%s.%s',%d,'%s','')";

            // 81
            FSQLCommands[81] = "INSERT INTO GDOSYS.GFIELDMAPPING(OWNER,TABLE_NAME,COLUMN_NAME,DATA_TYPE, DATA_SUBTYPE,CSGUID,SEQUENCE_OWNER,SEQUENCE_NAME) VALUES('%s','%s','%s',%d,%s,%s,%s,%s)";

            // 82
            FSQLCommands[82] = "SELECT SEQUENCE_NAME FROM GDOSYS.GFIELDMAPPING WHERE OWNER='%s' AND TABLE_NAME='%s' AND COLUMN_NAME='%s'";

            // 83
            FSQLCommands[83] = "SELECT FIELDNAME FROM GDOSYS.ATTRIBUTEPROPERTIES AP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND (AP.ISKEYFIELD=%d OR AP.FIELDDESCRIPTION LIKE 'Primary Key') AND FL.INDEXID=AP.INDEXID";

            // geomedia class default 84
            FSQLCommands[84] = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.INDEXID=GP.INDEXID";

            // geomedia class default 85
            FSQLCommands[85] = "SELECT FIELDNAME, GEOMETRYTYPE, GCOORDSYSTEMGUID FROM GDOSYS.GEOMETRYPROPERTIES GP, GDOSYS.FIELDLOOKUP FL WHERE FL.FEATURENAME='%s.%s' AND FL.FIELDNAME='%s' AND FL.INDEXID=GP.INDEXID";

            // prepared command 86
            FSQLCommands[86] = "CREATE INDEX %s_SIDX ON %s(%s) INDEXTYPE IS MDSYS.SPATIAL_INDEX";

            // prepared command 87
            FSQLCommands[87] = "DELETE FROM %s WHERE %s=%d";

            // prepared command 88
            FSQLCommands[88] = "<#MAX_NAMELENGTH#>";

            // prepared command 89
            FSQLCommands[89] = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

            // prepared command 90
            FSQLCommands[90] = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";

            // prepared command 91
            FSQLCommands[91] = "ALTER TABLE %s ADD %s <#CLOB#>";

            // prepared command 92
            FSQLCommands[92] = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

            // prepared command 93
            FSQLCommands[93] = "ALTER TABLE %s ADD %s <#DATE#>";

            // prepared command 94
            FSQLCommands[94] = "ALTER TABLE %s ADD %s <#LOGICAL#>";

            // prepared command 95
            FSQLCommands[95] = "ALTER TABLE %s ADD %s <#INTEGER#>";

            // prepared command 96
            FSQLCommands[96] = "ALTER TABLE %s ADD %s <#BIGINT#>";

            // prepared command 97
            FSQLCommands[97] = "ALTER TABLE %s ADD %s <#DOUBLE#>";

            // prepared command 98
            FSQLCommands[98] = "UPDATE %s SET %s WHERE %s=%d";

            // test command 99
            FSQLCommands[99] = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='%s'";

            // test command 100
            FSQLCommands[100] = "SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER='%s' AND TABLE_NAME='%s'";

            // test command 101
            FSQLCommands[101] = "SELECT COLUMN_NAME FROM USER_TAB_COLS WHERE TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";

            // test command 102
            FSQLCommands[102] = "SELECT COLUMN_NAME FROM ALL_TAB_COLS WHERE OWNER='%s' AND TABLE_NAME='%s' AND DATA_TYPE='SDO_GEOMETRY'";

            // prepared command 103
            FSQLCommands[103] = "SELECT MIN(B.X) AS X_LB,MAX(B.X) AS X_UB,MIN(B.Y) AS Y_LB,MAX(B.Y) AS Y_UB,T.%s.SDO_SRID AS SRID, T.%s.SDO_GTYPE AS GTYPE FROM %s T,TABLE(MDSYS.SDO_UTIL.GETVERTICES(T.%s)) B WHERE T.%s IS NOT NULL GROUP BY T.%s.SDO_SRID,T.%s.SDO_GTYPE";

            // Called once every slot has been assigned.
            finalizeCommandList();
        }

        protected internal override void prepareParametersExList()
        {
            // Adds the parameters macroParseConfig reads, plus MetadataTable, to the base list.
            base.prepareParametersExList();
                SQLParametersEx.Add("GeometryColumn");
                SQLParametersEx.Add("IndexColumn");
                SQLParametersEx.Add("ValidateSettings");
                SQLParametersEx.Add("GeometryRelationships");
                SQLParametersEx.Add("Srid");
                SQLParametersEx.Add("MetadataTable");
                SQLParametersEx.Add("ForceSpatialIndex");
        }

        /// <summary>
        /// Read shape from database (using precached query).
        /// </summary>
        /// <param name="_cursor">
        /// cursor number to be used for query execution
        /// </param>
        protected internal void readShape(
            Int32 _cursor
        )
        {
            // Builds cursorSql[_cursor].currShape from the current row: geometry first, then label
            // fields for isClob layers, then the edited copy if one exists.
            HourglassShake();

            Int32 uid;

            // The UID is read through sqlQueryGetGEOUID and converted with VarToInt32.
            uid = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlQueryGetGEOUID( pathFldUID, _cursor ) );

            sqlQueryGetGeometry(
                uid,
                _cursor
            );

            // For isClob layers the label text and angle come from the shape's label parameters,
            // unless IgnoreShapeParams is set.
            if (
                ( cursorSql[_cursor].currShape != null ) &&
                isClob &&
                !IgnoreShapeParams
               )
            {
                cursorSql[_cursor].currShape.SetField(
                    "GM_LABEL",
                    cursorSql[_cursor].currShape.Params.Labels.Value
                );
                cursorSql[_cursor].currShape.SetField(
                    "GM_LABEL_ANGLE",
                    cursorSql[_cursor].currShape.Params.Labels.Rotate
                );
            }
            // The shape is replaced by whatever getEdited returns for it.
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape );
        }

        protected internal void sqlQueryGetGeometry(
            Int64 _uid,
            Int32 _cursor
        )
        {
            DRAROVEL_SdoGeometry sdo;

            try
            {
                // The fetched geometry object is kept in sdoBuffer.
                sdoBuffer = oGisDb.sqlQueryGetGeomObj( pathFld, _cursor );

                sdo = (DRAROVEL_SdoGeometry)sdoBuffer;

                // A null geometry returns early and leaves currShape as it was; cursorNext sets it
                // to null before each row.
                if ( sdo == null )
                    return;

                // The shape class comes from the last two GTYPE digits. The cursor's reusable
                // object of that class is recreated for this UID and layer with DefaultDimension,
                // then filled by GisBuildShapeFromSdo.
                switch ( getShapeTypeFromSDO( sdo.GType ) )
                {
                    case DRAROVEL_ShapeType.Point:
                        cursorSql[_cursor].currPoint.Recreate(
                            null, null, false, _uid, this, DefaultDimension
                        );
                        cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                        break;
                    case DRAROVEL_ShapeType.MultiPoint:
                        cursorSql[_cursor].currMultiPoint.Recreate(
                            null, null, false, _uid, this, DefaultDimension
                        );
                        cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPoint;
                        break;
                    case DRAROVEL_ShapeType.Arc:
                        cursorSql[_cursor].currArc.Recreate(
                            null, null, false, _uid, this, DefaultDimension
                        );
                        cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                        break;
                    case DRAROVEL_ShapeType.Polygon:
                        cursorSql[_cursor].currPolygon.Recreate(
                            null, null, false, _uid, this, DefaultDimension
                        );
                        cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                        break;
                    case DRAROVEL_ShapeType.Complex:
                        cursorSql[_cursor].currComplex.Recreate(
                            null, null, false, _uid, this, DefaultDimension
                        );
                        cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
                        break;
                    default:
                        cursorSql[_cursor].currShape = null;
                        break;
                }
                DRAROVEL_GeometryFactoryEnt.GisBuildShapeFromSdo( cursorSql[_cursor].currShape, sdo );
            }
            catch ( Exception )
            {
                // Any failure leaves no shape, so cursorNext moves on to candidates or the next
                // row.
                cursorSql[_cursor].currShape = null;
            }
        }

        /// <summary>
        /// Maps SDO_GTYPE through its last two digits. Example: 2001 gives Point, 3002 gives Arc,
        /// 2003 gives Polygon, 2004 gives Complex, 2005 gives MultiPoint and 2006 gives Arc. 0
        /// gives Arc, 7 to 9 give Polygon, and any other remainder, such as 2010, gives Unknown.
        /// </summary>
        protected internal DRAROVEL_ShapeType getShapeTypeFromSDO(
            Int32 _gtype
        )
        {
            DRAROVEL_ShapeType res;

            switch ( _gtype % 100 )
            {
                case 0: res = DRAROVEL_ShapeType.Arc; break;
                case 1: res = DRAROVEL_ShapeType.Point; break;
                case 2: res = DRAROVEL_ShapeType.Arc; break;
                case 3: res = DRAROVEL_ShapeType.Polygon; break;
                case 4: res = DRAROVEL_ShapeType.Complex; break;
                case 5: res = DRAROVEL_ShapeType.MultiPoint; break;
                case 6: res = DRAROVEL_ShapeType.Arc; break;
                case 7: res = DRAROVEL_ShapeType.Polygon; break;
                case 8: res = DRAROVEL_ShapeType.Polygon; break;
                case 9: res = DRAROVEL_ShapeType.Polygon; break;
                default: res = DRAROVEL_ShapeType.Unknown; break;
            }

            return res;
        }

        /// <summary>
        /// Pairs the SDO object being filled with its layer, so the static encoders can read
        /// nDimension.
        /// </summary>
        internal struct BUF
        {
            public DRAROVEL_SdoGeometry sdo ;
            public DRAROVEL_LayerSqlGmSdoAbstract oq;

        };

        /// <summary>
        /// Shared between macroCheckGeometryColumn and determineExtent: the layer, the extent being
        /// built and the last raw value read.
        /// </summary>
        internal struct T_geometryCheck
        {
            public DRAROVEL_LayerSqlGmSdoAbstract layer;
            public DRAROVEL_Extent ext;
            public Object val;
        };

        /// <summary>
        /// Per cursor state.
        /// </summary>
        public struct T_cursorSqlGmSdoAbstract
        {
            /// <summary>
            /// True while the cursor id is open. cursorClose uses it to trim free entries from the
            /// end of the array.
            /// </summary>
            public bool curInUse;
            /// <summary>
            /// Set by cursorFirst when the filter needs client-side evaluation. It makes cursorNext
            /// call isInScope.
            /// </summary>
            public bool fullSearch;
            /// <summary>
            /// End flag returned by cursorEof. It is set when the query is exhausted, the extent is
            /// NoWorld or an error occurs.
            /// </summary>
            public bool isEof;
            /// <summary>
            /// True right after cursorFirst, so the first cursorNext reads the current row instead
            /// of moving past it.
            /// </summary>
            public bool isFirst;
            /// <summary>
            /// Set by GetShape while it reopens the cursor, to force ordering by the key column.
            /// </summary>
            public bool disableJoinPrimary;
            /// <summary>
            /// Shape returned by cursorShape. It points at one of the reusable objects below or at
            /// an edited or candidate shape.
            /// </summary>
            public DRAROVEL_Shape currShape;
            public DRAROVEL_ShapePoint currPoint;
            public DRAROVEL_ShapeMultiPoint currMultiPoint;
            public DRAROVEL_ShapeArc currArc;
            public DRAROVEL_ShapePolygon currPolygon;
            public DRAROVEL_ShapeComplex currComplex;
        };

        /// <summary>
        /// Encodes _shape into the shared sdoBuffer and returns it, or null for a null shape. The
        /// GTYPE is nDimension * 1000 plus a type code: 2 for a single-part arc and 6 for several
        /// parts, 3 for a single-part polygon or MultiPatch and 7 for several parts, 4 for complex,
        /// 5 for multipoint, and 1 set in SDOFromShapePoint. Example: a 2D polygon with a hole
        /// gives 2007. Other shape types come back with an empty buffer.
        /// </summary>
        protected internal Object getSDOFromShape(
            DRAROVEL_Shape _shape
        )

        {
            BUF buf_ref = default( BUF );
            buf_ref.oq = this;

            Object res = null;

            if ( _shape == null )
                return res;

            buf_ref.sdo = (DRAROVEL_SdoGeometry)sdoBuffer;
            buf_ref.sdo.ElemInfoLen = 0;
            buf_ref.sdo.CoordsLen = 0;
            buf_ref.sdo.HasPoint = false;
            buf_ref.sdo.Srid = lSrid;

            // The shape stays locked for projection while its points are read. The finally unlocks
            // it even when encoding throws.
            _shape.Lock( DRAROVEL_Lock.Projection );
            try
            {
                switch ( _shape.ShapeType )
                {
                    case DRAROVEL_ShapeType.Point :
                        SDOFromShapePoint( ref buf_ref, _shape );
                        break;
                    case DRAROVEL_ShapeType.MultiPoint :
                        buf_ref.sdo.GType = nDimension * 1000 + 5;
                        SDOFromShapeMultiPoint( ref buf_ref, _shape );
                        break;
                    case DRAROVEL_ShapeType.Arc :
                        if ( _shape.GetNumParts() == 1 )
                            buf_ref.sdo.GType = nDimension * 1000 + 2;
                        else
                            buf_ref.sdo.GType = nDimension * 1000 + 6;

                        SDOFromShapeArc( ref buf_ref, _shape );
                        break;
                    case DRAROVEL_ShapeType.Polygon :
                    case DRAROVEL_ShapeType.MultiPatch:
                        if ( _shape.GetNumParts() == 1 )
                            buf_ref.sdo.GType = nDimension * 1000 + 3;
                        else
                            buf_ref.sdo.GType = nDimension * 1000 + 7;

                        SDOFromShapePolygon( ref buf_ref, _shape );
                        break;
                    case DRAROVEL_ShapeType.Complex :
                        buf_ref.sdo.GType = nDimension * 1000 + 4;

                        SDOFromShapeComplex( ref buf_ref, _shape );
                        break;
                }
            }
            finally
            {
                _shape.Unlock();
            }

            res = sdoBuffer;
            return res ;
        }

        /// <summary>
        /// Removes the GDOSYS entries of one field with commands 76 and 75.
        /// </summary>
        internal void deleteFieldMetadata(
            String _name
        )
        {
            oGisDb.sqlExec(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 76 ),
                    new Object[] { oOwner, Table, _name }
                )
            );
            oGisDb.sqlExec(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 75 ),
                    new Object[] { oOwner, Table, _name }
                )
            );
        }

        /// <summary>
        /// The FIELDLOOKUP row is inserted first because command 78 selects its INDEXID. The
        /// attribute properties values for each type are the literals listed below. Types not
        /// listed get only the FIELDLOOKUP row.
        /// </summary>
        internal void insertFieldMetadata(
            String _name,
            DRAROVEL_FieldType _type
        )
        {
            oGisDb.sqlExec(
                LorlaRel.RTL.__Global.Format(
                    getCmd( 79 ),
                    new Object[] { oOwner, Table, _name }
                )
            );

            switch ( _type )
            {
                case DRAROVEL_FieldType.String:
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 78 ),
                            new Object[] { 0, "", 10, -1, 0, oOwner, Table, _name }
                        )
                    );
                    break;
                case DRAROVEL_FieldType.Date:
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 78 ),
                            new Object[] { 0, "Date", 8, -1, 0, oOwner, Table, _name }
                        )
                    );
                    break;
                case DRAROVEL_FieldType.Boolean:
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 78 ),
                            new Object[] { 0, "", 1, -1, 0, oOwner, Table, _name }
                        )
                    );
                    break;
                case DRAROVEL_FieldType.Number:
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 78 ),
                            new Object[] { 0, "General Number", 4, -1, 0, oOwner, Table, _name }
                        )
                    );
                    break;
                case DRAROVEL_FieldType.Float:
                    oGisDb.sqlExec(
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 78 ),
                            new Object[] { 0, "General Number", 7, -1, 6, oOwner, Table, _name }
                        )
                    );
                    break;
            }
        }

        // added info, coord
        internal static void SdoAppendItems(
            ref BUF _buf,
            Int32 _ofs,
            Int32 _gt,
            Int32 _crd
        )
        {
            // Appends one element triple (ordinate offset, element type, interpretation) and grows
            // ElemInfo by 3. Callers pass CoordsLen + 1 as a 1-based ordinate offset. Example:
            // after five 2D points CoordsLen is 10, so the next element starts at 11.
            int lg;
            lg = _buf.sdo.ElemInfoLen + 3;
            Array.Resize(ref _buf.sdo.ElemInfo, lg);
            _buf.sdo.ElemInfo[_buf.sdo.ElemInfoLen] = _ofs;
            _buf.sdo.ElemInfo[_buf.sdo.ElemInfoLen + 1] = _gt;
            _buf.sdo.ElemInfo[_buf.sdo.ElemInfoLen + 2] = _crd;
            _buf.sdo.ElemInfoLen = _buf.sdo.ElemInfoLen + 3;
        }

        internal static void SdoAppendPoint(
            ref BUF _buf,
            DRAROVEL_Point3D _ptg
        )
        {
            // Appends nDimension ordinates: X and Y, then Z when there are 3 or more dimensions,
            // then M when there are 4. Example: nDimension 3 turns point (1,2,5) into ordinates
            // 1,2,5, and CoordsLen grows by 3.
            int lg;
            lg = _buf.sdo.CoordsLen + _buf.oq.nDimension;
            Array.Resize(ref _buf.sdo.Coords, lg);
            _buf.sdo.Coords[_buf.sdo.CoordsLen] = _ptg.X;
            _buf.sdo.Coords[_buf.sdo.CoordsLen + 1] = _ptg.Y;

            if (_buf.oq.nDimension > 2)
            {
                _buf.sdo.Coords[_buf.sdo.CoordsLen + 2] = _ptg.Z;
            }
            if (_buf.oq.nDimension > 3)
            {
                _buf.sdo.Coords[_buf.sdo.CoordsLen + 3] = _ptg.M;
            }
            _buf.sdo.CoordsLen = _buf.sdo.CoordsLen + _buf.oq.nDimension;
        }

        internal static void SDOFromShapePoint(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            // A lone point uses the SDO point slot, with no elements and no ordinates.
            _buf.sdo.HasPoint = true;
            _buf.sdo.GType = _buf.oq.nDimension * 1000 + 1;
            _buf.sdo.Point = _shp.GetPoint3D(0, 0);
        }

        internal static void SDOFromShapeMultiPointOut(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            // A point inside a complex shape becomes one element with type 1 and interpretation 1,
            // followed by its single point.
            SdoAppendItems(ref _buf,
                _buf.sdo.CoordsLen + 1,
                1,
                1
            );
            SdoAppendPoint(ref _buf, _shp.GetPoint3D(0, 0));
        }

        internal static void SDOFromShapeMultiPoint(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            Int32 i;

            // One element of type 1 whose interpretation is the point count, then every point of
            // part 0. Only the first part is read.
            SdoAppendItems(ref _buf,
                _buf.sdo.CoordsLen + 1,
                1,
                _shp.GetPartSize(0)
            );
            for (i = 0; i <= _shp.GetPartSize(0) - 1; i++)
            {
                SdoAppendPoint(ref _buf, _shp.GetPoint3D(0, i));
            }
        }

        internal static void SDOFromShapeArc(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            Int32 i;
            Int32 j;

            // Each part becomes an element of type 2, interpretation 1, followed by its points.
            // Example: 2D parts of 3 and 2 points give elements (1,2,1) and (7,2,1) with 10
            // ordinates.
            if (_shp.GetNumParts() == 1)
            {
                SdoAppendItems(ref _buf,
                    _buf.sdo.CoordsLen + 1,
                    2,
                    1
                );
                for (i = 0; i <= _shp.GetPartSize(0) - 1; i++)
                {
                    SdoAppendPoint(ref _buf,
                        _shp.GetPoint3D(0, i)
                    );
                }
            }
            else
            {
                for (i = 0; i <= _shp.GetNumParts() - 1; i++)
                {
                    SdoAppendItems(ref _buf,
                        _buf.sdo.CoordsLen + 1,
                        2,
                        1
                    );
                    for (j = 0; j <= _shp.GetPartSize(i) - 1; j++)
                    {
                        SdoAppendPoint(ref _buf,
                            _shp.GetPoint3D(i, j)
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Sums y1*x0 - y0*x1 over consecutive points of the part and reports clockwise when the
        /// sum is negative. Points are first shifted by the extent minimum to keep the products
        /// small. Example: square (0,0),(0,1),(1,1),(1,0),(0,0) gives 0 - 1 - 1 + 0 = -2, so
        /// clockwise.
        /// </summary>
        internal static bool isClockwise(
            ref BUF _buf,
            DRAROVEL_Shape _shp,
            int _part
        )
        {
            Int32 i, j, psz;
            Double a;
            DRAROVEL_Point ptg0, ptg1, off;

            bool sdoClockwise = false;

            // check ring direction
            // 1 - clockwise

            a = 0;

            off.X = -_shp.ProjectedExtent.XMin;
            off.Y = -_shp.ProjectedExtent.YMin;

            psz = _shp.GetPartSize(_part);
            for (i = 0; i <= psz - 2; i++)
            {
                j = i + 1;
                ptg0 = _shp.GetPoint(_part, i);
                ptg0.X += off.X;
                ptg0.Y += off.Y;
                ptg1 = _shp.GetPoint(_part, j);
                ptg1.X += off.X;
                ptg1.Y += off.Y;
                a = a + ((ptg1.Y * ptg0.X) - (ptg0.Y * ptg1.X));
            }

            if (a < 0)
            {
                sdoClockwise = true;
            }

            return sdoClockwise;
        }

        internal static void SDOFromShapePolygon(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            Int32 i, j;
            Int32 part;
            Int32 depth = 0;
            DRAROVEL_Topology topo;
            Boolean isCw;

            part = 0;

            // A single ring is written as exterior type 1003 and reversed when clockwise, so it
            // always ends up counter-clockwise.
            if (_shp.GetNumParts() == 1)
            {
                SdoAppendItems(ref _buf,
                    _buf.sdo.CoordsLen + 1,
                    1003,
                    1
                );
                isCw = isClockwise(ref _buf, _shp, 0);
                if (isCw)
                {
                    for (i = (_shp.GetPartSize(0) - 1); i >= 0; i--)
                    {
                        SdoAppendPoint(ref _buf,
                            _shp.GetPoint3D(0, i)
                        );
                    }
                }
                else
                {
                    for (i = 0; i <= _shp.GetPartSize(0) - 1; i++)
                    {
                        SdoAppendPoint(ref _buf,
                            _shp.GetPoint3D(0, i)
                        );
                    }
                }
            }
            else
            {
                topo = new DRAROVEL_Topology();
                try
                {
                    for (i = 0; i <= _shp.GetNumParts() - 1; i++)
                    {
                        // PartStatus classifies each part. A non-negative result makes it an
                        // exterior ring (1003) and a negative one a hole (2003).
                        part = topo.PartStatus(_shp as DRAROVEL_ShapePolygon, i, ref depth);

                        if (part >= 0)
                        {
                            SdoAppendItems(ref _buf,
                                _buf.sdo.CoordsLen + 1,
                                1003,
                                1
                            );
                        }
                        else
                        {
                            SdoAppendItems(ref _buf,
                                _buf.sdo.CoordsLen + 1,
                                2003,
                                1
                            );
                        }

                        isCw = isClockwise(ref _buf, _shp, i);
                        // Exteriors are reversed when clockwise and holes when counter-clockwise,
                        // so exteriors end up counter-clockwise and holes clockwise.
                        if ((part >= 0 && isCw) || (part < 0 && !isCw))
                        {
                            for (j = (_shp.GetPartSize(i) - 1); j >= 0; j--)
                            {
                                SdoAppendPoint(ref _buf,
                                    _shp.GetPoint3D(i, j)
                                );
                            }
                        }
                        else
                        {
                            for (j = 0; j <= _shp.GetPartSize(i) - 1; j++)
                            {
                                SdoAppendPoint(ref _buf,
                                    _shp.GetPoint3D(i, j)
                                );
                            }
                        }
                    }
                }
                finally
                {
                    // The topology helper is freed even when encoding throws.
                    Object obj = topo;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    topo = (DRAROVEL_Topology)obj;
                }

            }
        }

        internal static void SDOFromShapeComplex(
            ref BUF _buf,
            DRAROVEL_Shape _shp
        )
        {
            Int32 i;
            DRAROVEL_Shape shp;

            // Appends each member's elements and ordinates to the same buffer. Null members are
            // skipped and nested complex shapes recurse. The GTYPE is set once by getSDOFromShape.
            for (
                i = 0;
                i <= ( _shp as DRAROVEL_ShapeComplex ).ShapesCount - 1;
                i++
            )
            {
                shp = ( _shp as DRAROVEL_ShapeComplex ).GetShape( i );
                if ( shp == null )
                    continue;

                switch ( shp.ShapeType )
                {
                    case DRAROVEL_ShapeType.Point:
                        SDOFromShapeMultiPointOut(
                            ref _buf, shp
                        );
                        break;
                    case DRAROVEL_ShapeType.MultiPoint:
                        SDOFromShapeMultiPoint(
                            ref _buf, shp
                        );
                        break;
                    case DRAROVEL_ShapeType.Arc:
                        SDOFromShapeArc(
                            ref _buf, shp
                        );
                        break;
                    case DRAROVEL_ShapeType.Polygon:
                        SDOFromShapePolygon(
                            ref _buf, shp
                        );
                        break;
                    case DRAROVEL_ShapeType.Complex:
                        SDOFromShapeComplex(
                            ref _buf, shp
                        );
                        break;
                }
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_LayerSqlGmSdoAbstract()
            : base()
        {
            // Declares 2D and 3D support and sets the defaults that macroParseConfig and the
            // metadata readers later overwrite. bRelQuery starts true but is recomputed on
            // connect.
            FSubType |= (Int32)( DRAROVEL_LayerSubType.Dim2 |
                                    DRAROVEL_LayerSubType.Dim3
                                  );
            lSrid = -1;
            sdoBuffer = null;
            lastFetchedInstance = -1;
            bSpatialIdx = false;
            pathFld = "";
            pathFldUID = "";
            nDimension = 0;

            FUseRTree = false;
            bRelQuery = true;
            isValidateSettings = true;
            oForceIndex = false;
        }

        /// <inheritdoc/>
        public override void Build(
            String _path,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            DRAROVEL_DimensionType _dim
        )
        {
            // The base Build runs first. A read-only layer stops after it.
            base.Build(
                _path,
                _extent,
                _type,
                _dim
            );

            if ( IsReadOnly) return;

            // With a path, the work runs on a new instance of the same concrete type, given this
            // layer's parameters, coordinate system and SQL execute handler, so this layer's own
            // connection is not used. There the master table is created, an existing table is
            // dropped (errors ignored) and the new table is created.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
            {
                DRAROVEL_LayerSqlGmSdoAbstract newLayer
                    = Activator.CreateInstance( GetType() )
                    as DRAROVEL_LayerSqlGmSdoAbstract;
                try
                {
                    newLayer.FSQLParameters.Assign( FSQLParameters );
                    newLayer.Path = _path;
                    newLayer.CS = CS;
                    newLayer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;
                    newLayer.macroConnect();
                    try
                    {
                        try
                        {
                            newLayer.macroMasterCreate();
                        }
                        catch ( Exception ) { /*already exist*/ }
                        try {  newLayer.macroTableDrop(); }
                            catch ( Exception ) { /*already deleted*/ }
                        newLayer.macroTableCreate(
                            _extent,
                            _type,
                            _dim
                        );
                    }
                    finally
                    {
                        newLayer.macroDisconnect();
                    }
                }
                finally
                {
                    // The temporary layer is freed even when creation fails.
                    Object obj = newLayer;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    newLayer = (DRAROVEL_LayerSqlGmSdoAbstract)obj;
                }
            }
            else
            {
                // Without a path this layer connects itself and creates the table without dropping
                // anything first.
                macroConnect();
                try
                {
                    try
                    {
                        macroMasterCreate();
                    }
                    catch ( Exception ) { /*already exist*/ }

                    macroTableCreate(
                        _extent,
                        _type,
                        _dim
                    );
                }
                finally
                {
                    macroDisconnect();
                }
            }
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(
            DRAROVEL_LayerVector _layer,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            String _scope,
            DRAROVEL_Shape _shape,
            String _de9im,
            Boolean _truncated
        )
        {
            // Replaces this table with a copy of _layer's shapes and structure. Any existing table
            // is dropped, the table is rebuilt, columns are created, the shapes are copied in one
            // global update transaction in batch mode, then the sequence, metadata and spatial
            // index are finalised and the layer is reopened.
            if (
                IsReadOnly ||
                (_layer == null)
               )
                return;

            DRAROVEL_Shape shp;
            DRAROVEL_Shape origin;
            Int32 _field_number;
            DRAROVEL_ShapeType lastType;
            Boolean _firstwholeworld;
            UInt32 cnt = 0;
            // The source's last UID only scales the progress reports.
            Int64 uidMax = _layer.GetLastUid();
            bool abort = false;
            String _viewfeatures;
            DRAROVEL_DimensionType _dim;

            Extent = _layer.Extent;
            lastType = _type;
            _firstwholeworld = true;
            _viewfeatures = FViewFeatures;

            RaiseBusyPrepare(
                _layer,
                LorlaRel.RTL.__Global.Format(
                    __Global._rsrc(
                        __Global.GIS_RS_BUSY_SAVE
                    ),
                    new Object[] { Name }
                )
            );
            try
            {
                // The drop has its own connect and disconnect. On the very first save there is
                // nothing to drop, and the error is ignored.
                try
                {
                    macroConnect();
                    macroTableDrop();
                    macroDisconnect();
                }
                catch ( Exception )
                {
                    // first time save goes here
                }

                ViewFeatures = "";
                // Built with a zero extent. macroMasterUpdate writes the real extent of the copied
                // shapes at the end.
                Build(
                    Path,
                    __Global.GisExtent( 0, 0, 0, 0 ),
                    _type,
                    _layer.DefaultDimension
                );

                SupportedDimensions = _layer.SupportedDimensions;
                DefaultDimension = _layer.DefaultDimension;
                _dim = _layer.DefaultDimension;

                macroConnect();
                ViewFeatures = "";
                Fields.Clear();
                // The source structure is copied, export names are sized from command 88 (16 when
                // it does not parse), columns are created by macroTableAlter and defaults are
                // filled before any shape is written.
                ImportStructure( _layer );

                try
                {
                    _field_number = LorlaRel.RTL.__Global.StrToInt(getCmd(88));
                }
                catch (Exception)
                {
                    _field_number = 16;
                }

                PrepareExportFieldNames(_field_number, false, false);

                macroTableAlter( this );
                macroSetDefaults();

                ExportStructureToFLD();

                // copying all shapes
                macroUpdateStart();
                // Batch mode and a single global update transaction cover the whole copy.
                macroBeginBatchMode();
                try
                {
                    DRAROVEL_LayerVectorEnumerator en = _layer.Loop(
                        _extent, _scope, _shape, _de9im ).GetEnumerator();
                    try
                    {
                        while ( en.MoveNext() )
                        {
                            origin = en.GetCurrent();

                            // PrepareExportShape can return null, which skips the shape, or a new
                            // object, which the finally frees when it is not the original.
                            shp = origin.PrepareExportShape(
                                CS,
                                _extent,
                                _truncated,
                                true
                            );

                            if ( shp != null )
                                try
                                {
                                    // Only shapes that are not deleted and match _type are copied,
                                    // with Unknown accepting every type. The first accepted shape
                                    // sets the extent and the dimension written to the metadata,
                                    // and later ones widen the extent.
                                    if ( !shp.IsDeleted && ( shp.ShapeType == _type || _type == DRAROVEL_ShapeType.Unknown ) )
                                    {
                                        if ( _firstwholeworld )
                                        {
                                            Extent = shp.Extent;
                                            _firstwholeworld = false;
                                            _dim = shp.Dimension;
                                        }
                                        else
                                            Extent = __Global.GisMaxExtent( Extent, shp.Extent );

                                        macroShapeUpdate(
                                            shp, true
                                        );
                                    } // if
                                } // try
                                finally
                                {
                                    if ( !Object.ReferenceEquals( origin, shp ))
                                    {
                                        Object disposableShp = shp;
                                        LorlaRel.RTL.__Global.FreeObject( ref disposableShp );
                                        shp = (DRAROVEL_Shape)disposableShp;
                                    }
                                }

                            // cnt is tested before it is incremented, so progress is reported on
                            // the 2nd, 102nd, 202nd and later shapes. An abort stops the loop but
                            // still runs the finalisation below.
                            if ( cnt % 100 == 1 )
                            {
                                abort = RaiseBusyShake( _layer, origin.Uid, uidMax );
                                if ( abort )
                                    break;
                            }
                            ++cnt;
                        } // while
                    }
                    finally
                    {
                        Object enObj = en;
                        LorlaRel.RTL.__Global.FreeObject( ref enObj );
                        en = (DRAROVEL_LayerVectorEnumerator)enObj;
                    }
                }
                finally
                {
                    // Order matters: closing the insert and committing come first, then the
                    // sequence is recreated after the highest UID, batch mode ends, the master
                    // table and metadata get the final extent, and the spatial index is built
                    // last.
                    macroUpdateEnd();
                    macroCreateSequence();
                    macroEndBatchMode();

                    macroMasterUpdate( Extent, lastType, Table, _dim );
                    macroCreateSpatialIndex();

                    FIsModified = false;
                }
            }
            finally
            {
                try
                {
                    // The layer is reopened with its original ViewFeatures. Errors here are
                    // ignored, and the busy state is always released.
                    macroDisconnect();
                    Items.Clear(); Fields.Clear();

                    FIsModified = false;
                    FIsOpened = false;
                    ViewFeatures = _viewfeatures;
                    Open();
                }
                catch ( Exception ) {/*ignore*/}
                RaiseBusyRelease( _layer );
            }
        }

        /// <inheritdoc/>
        public override void MergeLayerEx(
            DRAROVEL_LayerVector _layer,
            DRAROVEL_Extent _extent,
            DRAROVEL_ShapeType _type,
            String _scope,
            DRAROVEL_Shape _shape,
            String _de9im,
            Boolean _truncated,
            Boolean _restrict
        )
        {
            // Appends _layer's shapes to the existing table without dropping it. Missing columns
            // are added through MergeStructure and macroTableAlter, the shapes are inserted with
            // new UIDs, and the sequence and metadata are refreshed at the end.
            if (
                IsReadOnly ||
                (_layer == null)
               )
                return;

            DRAROVEL_Shape shp;
            DRAROVEL_Shape origin;
            Int32 _field_number;
            DRAROVEL_ShapeType lastType;
            Int64 uidMax;
            Boolean isFirst;
            UInt32 cnt;
            bool abort = false;
            String _viewfeatures;

            _viewfeatures = FViewFeatures;

            macroConnect();

            uidMax = _layer.GetLastUid();
            Extent = Extent;
            // A whole-world extent counts as unset, so the first merged shape replaces it instead
            // of widening it.
            if ( __Global.GisIsWholeWorld( Extent ) )
                isFirst = true;
            else
                isFirst = false;

            cnt = 0;
            lastType = _type;

            RaiseBusyPrepare(
                _layer,
                LorlaRel.RTL.__Global.Format(
                    __Global._rsrc(
                        __Global.GIS_RS_BUSY_SAVE
                    ),
                    new Object[] { Name }
                )
            );
            try
            {
                try
                {
                    _field_number = LorlaRel.RTL.__Global.StrToInt(getCmd(88));
                }
                catch (Exception)
                {
                    _field_number = 16;
                }

                ViewFeatures = "";

                PrepareExportFieldNames( _field_number, false, false );

                _layer.PrepareExportFieldNames(
                    _field_number, ( this != _layer ), false
                );

                // MergeStructure combines both field lists, with _restrict passed through, and
                // macroTableAlter creates the columns still missing.
                MergeStructure( _layer, _restrict, true );

                macroTableAlter(
                    this
                );

                macroSetDefaults();

                // copying all shapes
                macroUpdateStart();
                try
                {
                    DRAROVEL_LayerVectorEnumerator en = _layer.Loop(
                        _extent, _scope, _shape, _de9im ).GetEnumerator();
                    try
                    {
                        while ( en.MoveNext() )
                        {
                            origin = en.GetCurrent();

                            shp = origin.PrepareExportShape(
                                CS,
                                _extent,
                                _truncated,
                                true
                            );

                            if ( shp != null )
                                try
                                {
                                    if ( !shp.IsDeleted && ( shp.ShapeType == _type || _type == DRAROVEL_ShapeType.Unknown ) )
                                    {
                                        if ( isFirst )
                                        {
                                            Extent = shp.Extent;
                                            isFirst = false;
                                        }
                                        else
                                            Extent = __Global.GisMaxExtent(
                                                Extent, shp.Extent
                                            );

                                        macroShapeUpdate(
                                            shp, true
                                        );
                                    } // if
                                } // try
                                finally
                                {
                                    if ( !Object.ReferenceEquals( origin, shp ))
                                    {
                                        Object disposableShp = shp;
                                        LorlaRel.RTL.__Global.FreeObject( ref disposableShp );
                                        shp = (DRAROVEL_Shape)disposableShp;
                                    }
                                }

                            cnt += 1;
                            if ( cnt % 100 == 1 )
                            {
                                abort = RaiseBusyShake( _layer, origin.Uid, uidMax );
                                if ( abort )
                                    break;
                            }
                            cnt += 1;
                        } // while
                    }
                    finally
                    {
                        Object enObj = en;
                        LorlaRel.RTL.__Global.FreeObject( ref enObj );
                        en = (DRAROVEL_LayerVectorEnumerator)enObj;
                    }
                }
                finally
                {
                    // Finalisation as in the import, without batch mode and without creating a
                    // spatial index.
                    macroUpdateEnd();
                    macroCreateSequence();
                    macroMasterUpdate( Extent, lastType, Table, DefaultDimension );
                    FIsModified = false;
                } // try
            } // try
            finally
            {
                // ViewFeatures is restored even when the merge fails.
                ViewFeatures = _viewfeatures;
                RaiseBusyRelease( _layer );
            }
        }

        /// <inheritdoc/>
        public override void RevertShapes()
        {
            // Clears the cached shapes of the two fixed cursors, so later bound-field reads and
            // GetShape calls fetch them again.
            base.RevertShapes();

            for ( int i = 0; i <= 1; i++ )
            {
                cursorSql[i].currShape = null;
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape GetShape(
            Int64 _uid,
            Int32 _cursor
        )
        {
            // Lookup order: the base class, then the cursor's current shape, then a forward scan
            // of the open cursor, then a fresh query over a UID range.
            DRAROVEL_Shape result;

            lockThread();
            try
            {
                result = base.GetShape( _uid, _cursor );
                if ( result != null )
                    return result;

                if (
                    ( cursorShape( _cursor ) != null ) &&
                    ( cursorShape( _cursor ).Uid == _uid )
                   )
                {
                    return cursorShape( _cursor );
                }

                // The scan relies on rows arriving in ascending UID order. It stops at the first
                // UID past the requested one or when no shape is produced.
                while ( !cursorEof( _cursor ) )
                {
                    cursorNext( _cursor );

                    if ( cursorShape( _cursor ) != null )
                    {
                        if ( cursorShape( _cursor ).Uid == _uid )
                        {
                            return cursorShape( _cursor );
                        }
                        else
                            if ( cursorShape( _cursor ).Uid > _uid )
                            break;
                    }
                    else
                        break;
                }

                // Reopens the cursor with command 40 over a range of 501 UIDs. Example: UID 1000
                // gives "(GIS_UID>=1000) and (GIS_UID<=1500)", so following sequential requests
                // can be served by the forward scan. Join ordering is disabled only for this call.
                cursorSql[_cursor].disableJoinPrimary = true;
                try
                {
                    this.cursorFirst(
                        _cursor,
                        false,
                        __Global.GisWholeWorld(),
                        LorlaRel.RTL.__Global.Format(
                            getCmd( 40 ),
                            new Object[] {
                                "GIS_UID", _uid,
                                "GIS_UID", _uid + 500
                            }
                        ),
                        null,
                        "",
                        true
                    );
                }
                finally
                {
                    cursorSql[_cursor].disableJoinPrimary = false;
                }

                if (
                    ( this.cursorShape( _cursor ) != null ) &&
                    ( cursorShape( _cursor ).Uid == _uid )
                   )
                {
                    return cursorShape( _cursor );
                }
            }
            finally
            {
                unlockThread();
            }
            // Reached only when nothing matched, with result still holding the base class's null.
            return result;
        }

        /// <inheritdoc/>
        public override Boolean PreRecognize(
            String _path,
            ref String _new_path
        )
        {
            string tmp = null;
            // True when the path's Storage parameter equals the literal below, ignoring case. A
            // missing parameter gives false.
            __Global.GetSQLParamFromPath( _path, "Storage", ref tmp );
            Boolean result = LorlaRel.RTL.__Global.CompareText(
                                 tmp,
                                 "GeomediaOracleSpatial"
                             ) == 0;

            return result;
        }

        /// <inheritdoc/>
        public override Int64 GetLastUid()
        {
            Int64 result;
            Int64 baseUid;

            lockThread();
            try
            {
                // Returns the larger of the table's MAX(uid) and the base class's last UID.
                // Example: table 40 and base 45 give 45.
                result = macroUidLast();
                baseUid = base.GetLastUid();

                if ( result < baseUid )
                    result = baseUid;
            }
            finally
            {
                unlockThread();
            }

            return result;
        }

        /// <inheritdoc/>
        public override Int64 GetNewUid()
        {
            Int64 result;

            lockThread();
            try
            {
                // Each call inserts a placeholder row through macroUidReserve, so the UID is
                // already taken in the table when it is returned.
                result = macroUidReserve();
            }
            finally
            {
                unlockThread();
            }

            return result;
        }

        /// <inheritdoc/>
        public override Int32 DormantGain()
        {
            // Dormant mode frees one unit unless it is switched off.
            if ( DormantMode == DRAROVEL_LayerDormantMode.Off )
                return 0;

            return 1;
        }

        /// <inheritdoc/>
        public override void Dormant()
        {
            if ( DormantMode == DRAROVEL_LayerDormantMode.Off )
                return;

            // Query and table slot 0 are closed after base.Dormant, so the next read or write must
            // open them again.
            base.Dormant();

            // force new connection and prepareQuery in case of Dormant
            oGisDb.sqlQueryClose( 0 );
            oGisDb.sqlTableClose( 0 );
        }

        /// <inheritdoc/>
        public override void SaveData()
        {
            Int32 i;

            DRAROVEL_Shape shp;
            Boolean firstwholeworld;
            UInt32 cnt;
            Int32 itemsCount;
            bool abort = false;

            // Field rules are saved before the read-only check, so they are stored even for
            // read-only layers.
            SaveFieldRules();

            if ( IsReadOnly) return;

            iCodePage = CodePage;
            iJoinCodePage = JoinCodePage;

            cnt = 0;
            itemsCount = Items.Count;

            RaiseBusyPrepare(
                this,
                LorlaRel.RTL.__Global.Format(
                    __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ),
                    new Object[] { Name }
                 )
            );
            try
            {
                macroConnect();

                macroTableAlter( this );

                firstwholeworld = true;
                macroSetDefaults();

                ExportStructureToFLD();

                bool all = false;

                // copying all shapes
                macroUpdateStart();
                try
                {
                    // Only modified items are written. Deleted ones become a DELETE, all others go
                    // through macroShapeUpdate as updates.
                    for ( i = 0; i <= Items.Count - 1; i++ )
                    {
                        shp = (DRAROVEL_Shape)Items[i];

                        if ( !shp.IsModified )
                            continue;

                        if ( shp.IsDeleted )
                        {
                            macroShapeDelete( shp.Uid );
                            continue;
                        }

                        if ( firstwholeworld )
                        {
                            // The first written shape replaces an extent that is NoWorld or the
                            // whole world, and every shape then widens it.
                            if ( __Global.GisIsNoWorld( Extent ) || __Global.GisIsWholeWorld( Extent ) )
                                Extent = shp.Extent;
                            firstwholeworld = false;
                        }

                        Extent = __Global.GisMaxExtent( Extent, shp.Extent );

                        macroShapeUpdate(
                            shp, false
                        );

                        cnt += 1;
                        if ( cnt % 100 == 1 )
                        {
                            abort = RaiseBusyShake( this, i + 1,
                              itemsCount
                            );
                            if ( abort )
                                break;
                        }
                    } // for
                    // all is true only when the loop ran to the end without an abort.
                    all = !abort;
                }
                finally
                {
                    macroUpdateEnd();
                    // The metadata extent is rewritten and Items cleared only after a complete
                    // save. When no shape was written (firstwholeworld still true) the metadata is
                    // left alone.
                    if ( all )
                    {
                        // don't call this function for implicit update
                        if (!firstwholeworld)
                            macroMasterUpdate( Extent,
                                              DefaultShapeType, Table,
                                              DefaultDimension );

                        Items.Clear();
                    }

                    // The spatial index, structure and both fixed cursors are refreshed whether or
                    // not the save completed.
                    macroCreateSpatialIndex();
                    macroQueryStructure();
                    FIsModified = false;

                    for ( i = 0; i <= 1; i++ )
                    {
                        prepareCandidates( i );
                        cursorSql[i].currShape = null;
                    }
                } // try
            } // try
            finally
            {
                RaiseBusyRelease( this );
            }

            base.SaveData();
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            // Lists features registered in GDOSYS (command 70) that have a geometry. Errors while
            // reading are ignored, keeping what was read so far. An EGIS_Exception from connecting
            // is logged, and the list, possibly empty, is returned.
            String LayerName;
            Int32 LayerType;
            DRAROVEL_ShapeType LayerShape;
            Int32 p;

            var result = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>( );

            try
            {
                macroConnect();
                try
                {
                    try
                    {
                        oGisDb.sqlQueryOpen( getCmd( 70 ), 0 );
                        while ( !oGisDb.sqlQueryEof( 0 ) )
                        {
                            LayerName = LorlaRel.RTL.__Global.VarToString(
                                          oGisDb.sqlQueryGetFieldById( 0, 0 )
                                        );
                            // The owner prefix is cut off. Example: "OWNER1.ROADS" gives "ROADS",
                            // and a name without a dot is kept as is.
                            p = LorlaRel.RTL.__Global.Pos( ".", LayerName );
                            if ( p >= 0 )
                                LayerName = LorlaRel.RTL.__Global.Copy(
                                       LayerName, p + 1, 32767
                                    );

                            LayerType = LorlaRel.RTL.__Global.VarToInt32(
                                          oGisDb.sqlQueryGetFieldById( 1, 0 )
                                        );
                            // GEOMETRYTYPE codes map as written here. Unlisted codes give Point.
                            switch ( LayerType )
                            {
                                case 5 :
                                case 10:
                                    LayerShape = DRAROVEL_ShapeType.Point; break;
                                case 3 :
                                    LayerShape = DRAROVEL_ShapeType.MultiPoint; break;
                                case 1 :
                                    LayerShape = DRAROVEL_ShapeType.Arc; break;
                                case 2 :
                                    LayerShape = DRAROVEL_ShapeType.Polygon; break;
                                default:
                                    LayerShape = DRAROVEL_ShapeType.Point; break;
                            }

                            result.Add(
                                new DRAROVEL_LayerInfo(
                                    LayerName,
                                    DRAROVEL_RegisteredLayerType.Vector,
                                    LayerShape
                                )
                            );

                            oGisDb.sqlQueryMoveNext( 0 );
                        }
                    }
                    catch ( Exception )
                    {
                        // ignore
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 );
                    macroDisconnect();
                }
            }
            catch ( EGIS_Exception _ex )
            {
                DRAROVEL_Logger.AsError( __Global.GetClassName( this ), _ex.Message );
            }

            return result;
        }

        /// <summary>
        /// Database user tables name.
        /// </summary>
        public String TableName
        {
            get { return oTableName; }
        }

        /// <summary>
        /// Database schema name.
        /// </summary>
        public String SchemaName
        {
            get { return oSchema; }
        }

        /// <summary>
        /// Database user name.
        /// </summary>
        public String UserName
        {
            get { return oUserName; }
        }

        #region =======================================================
        /// <summary>
        /// Type descriptor for this layer class, reached through GetMetaClass.
        /// </summary>
        public new class MetaClass: DRAROVEL_LayerVectorSqlAbstract.MetaClass
        {
            public static readonly DRAROVEL_LayerSqlGmSdoAbstract.MetaClass Instance
                = new DRAROVEL_LayerSqlGmSdoAbstract.MetaClass();

            protected internal MetaClass()
            {
            }

            public override Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlGmSdoAbstract );
            }

            /// <summary>
            /// The class is abstract, so creating it through the descriptor throws; concrete
            /// subclasses supply their own descriptor.
            /// </summary>
            public override object @new()
            {
                throw new Exception("abstract method");
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass( )
        {
            return DRAROVEL_LayerSqlGmSdoAbstract.MetaClass.Instance;
        }
        #endregion
    } // DRAROVEL_LayerSqlGmSdoAbstract
} // LorlaRel.RENNORIX
