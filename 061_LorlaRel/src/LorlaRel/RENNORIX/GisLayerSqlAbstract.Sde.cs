/*
 * Opens and closes an SDE-backed vector layer on an MS SQL or Oracle database. macroConnect reads
 * the storage, dataset, SRID, geometry-cast and dialect parameters, and rejects dialect and
 * storage pairs it does not support. It may force the layer read-only, connects, and rewrites
 * dialect tokens for the storage in use. It then runs catalog queries to resolve the layer's
 * tables, column names, SRIDs and layer id, and rebuilds the command list. Every catalog query
 * runs through query slot 0 and is opened and closed in turn. macroDisconnect releases query slots
 * 0 and 1 and table slots 0 and 1 before dropping the connection.
 */
using System;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// LorlaRel SDE Data Layer.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract  :
                          DRAROVEL_LayerVectorSqlAbstract
    {
        #region protected methods

        /// <summary>
        /// Connect the database - performs a database specific macro operations
        /// for establishing a database connection.
        /// <br />Called automatically by Open() before Execute() method.
        /// </summary>
        protected override internal void macroConnect()
        {
            initializeConnect( false );

            #region Parameters
            // Upper-cased so that the comparisons below against upper-cased literals ignore case,
            // e.g. "sdeLob" matches "SDELOB".
            storageName = UpperCase( FSQLParameters.get_Values("Storage") );

            nameDataset = UpperCase( FSQLParameters.get_Values("Dataset") );

            // Falls back to -1 when Srid is absent or not an integer; a value of zero or less is
            // later replaced by the authority SRID for SdeGeometry and SdeGeography.
            csId = StrToIntDef(FSQLParameters.get_Values("Srid"), -1);

            geometryFieldCast = UpperCase( FSQLParameters.get_Values("GeometryFieldCast") );

            // Assigned ahead of the validation below, which reads IsMsSql and IsOracle.
            oGisDb.CurrentSQLDialect = UpperCase( FSQLParameters.get_Values("Dialect") );

            #endregion //Parameters

            #region Validation
            // some validation of input data
            if( !( oGisDb.IsMsSql ||
                   oGisDb.IsOracle
                )
              )
                  throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ),
                                            FSQLDialectList.get_Values("ENGINE"),
                                            0 );
            // MS SQL accepts four storage kinds and Oracle five; any other value fails with the
            // dialect and storage named in the message, e.g. "MSSQL: SDELOB" for an unsupported
            // pair.
            if ( oGisDb.IsMsSql &&
                 !(  storageName == ( "SdeBinary").ToUpperInvariant() ||
                     storageName == ( "SdeOgcWkb").ToUpperInvariant() ||
                     storageName == ( "SdeGeometry").ToUpperInvariant() ||
                     storageName == ( "SdeGeography").ToUpperInvariant())
               )
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ), oGisDb.CurrentSQLDialect + ": " + storageName, 0 );

            if ( oGisDb.IsOracle &&
                 !(  storageName == ( "SdeBinary").ToUpperInvariant() ||
                     storageName == ( "SdeLob").ToUpperInvariant() ||
                     storageName == ( "SdeOgcWkb").ToUpperInvariant() ||
                     storageName == ( "SdeStGeometry").ToUpperInvariant() ||
                     storageName == ( "SdeSdoGeometry").ToUpperInvariant() )
               )
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ), oGisDb.CurrentSQLDialect + ": " + storageName, 0 );
            #endregion

            #region Read...
            // Two Oracle cases make the layer read-only. Without the OCI provider, it is ST or SDO
            // geometry storage. With OCI, it is anything outside Lob, OgcWkb, StGeometry and
            // SdoGeometry, which, given the storages Oracle passes above, leaves only SdeBinary.
            if ( ( oGisDb.IsOracle && !enabledOciProvider() &&
                   ( storageName == ( "SdeStGeometry").ToUpperInvariant() ||
                     storageName == ( "SdeSdoGeometry").ToUpperInvariant() )
                 ) ||
                  ( oGisDb.IsOracle && enabledOciProvider()  &&
                   !( storageName == ( "SdeLob").ToUpperInvariant()  ||
                      storageName == ( "SdeOgcWkb").ToUpperInvariant() ||
                      storageName == ( "SdeStGeometry").ToUpperInvariant() ||
                      storageName == ( "SdeSdoGeometry").ToUpperInvariant() )
                 )
               )
            {

                // Clears only the bit with value 2, e.g. a subtype of 7 becomes 5; the other bits
                // are kept.
                FSubType = FSubType & ~2;

                fset_SQLParameter("ReadOnly", "TRUE");
            }

            // Oracle is always treated as the new version; for other dialects only a Version
            // parameter equal to "Old", in any case, selects the old one. The GDB probe further
            // down overwrites this value.
            isNewVersion = oGisDb.IsOracle ? true : (
                ( UpperCase( FSQLParameters.get_Values("Version") ) != ("Old").ToUpperInvariant()  ) );


            // Connection happens only after validation, so unsupported combinations fail without
            // opening the database.
            oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ), FSQLParameters );
            #endregion

            #region SDE syntax

            if ( oGisDb.IsMsSql )
            {
                // Returns a row only when SDE.SDE_GEOMETRY_COLUMNS exists as a user table; an
                // empty result means that SDE schema is not present.
                oGisDb.sqlQueryOpen ( Format ( "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1", new object[]{ "SDE.SDE_GEOMETRY_COLUMNS"}), 0);

                if ( oGisDb.sqlQueryEof( 0 )  )
                {
                    if ( oGisDb.IsMsSql &&
                         !(  storageName == ( "SdeBinary").ToUpperInvariant() ||
                             storageName == ( "SdeOgcWkb").ToUpperInvariant() ||
                             storageName == ( "SdeGeometry").ToUpperInvariant() ||
                             storageName == ( "SdeGeography").ToUpperInvariant())
                       )
                        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ), oGisDb.CurrentSQLDialect + ": " + storageName, 0 );

                    // Without that table, the "SDE." prefix is mapped to "DBO." in the dialect
                    // list.
                    updateDialectList ( "SDE.", "DBO.");
                }

                // Closed in both outcomes so slot 0 is free for the catalog queries that follow.
                oGisDb.sqlQueryClose( 0 );
            }
            else

                if ( oGisDb.IsOracle )
                {
                   // On Oracle the "SDE_" token is mapped to an empty string.
                   updateDialectList ( "SDE_", ""  );
                }
                else
                {
                    if ( !oGisDb.IsMsSql ) updateDialectList ( "SDE.", ""  );
                    if ( !oGisDb.IsMsSql ) updateDialectList ( "SDE_", ""  );
                }

            // Chooses the CAST_GEOMETRY expression in order. Oracle Lob or OgcWkb with a LongRaw
            // cast uses dbms_lob.getlength. StGeometry uses SDE.ST_AsText, and SdoGeometry without
            // OCI uses MDSYS.SDO_UTIL.TO_WKBGEOMETRY. Everything else gets an empty expression,
            // e.g. SdoGeometry with OCI.
            if ( (oGisDb.IsOracle && ( storageName == ( "SdeLob").ToUpperInvariant() ||
                   storageName == ( "SdeOgcWkb").ToUpperInvariant() ) )  && geometryFieldCast == ( "LongRaw").ToUpperInvariant()
               )
                updateDialectList ( "CAST_GEOMETRY", "dbms_lob.getlength" );
            else if (  storageName == ( "SdeStGeometry").ToUpperInvariant() )
                updateDialectList ( "CAST_GEOMETRY", "SDE.ST_AsText" );
            else if (  storageName == ( "SdeSdoGeometry").ToUpperInvariant() && !enabledOciProvider() )
                updateDialectList ( "CAST_GEOMETRY", "MDSYS.SDO_UTIL.TO_WKBGEOMETRY" );
            else if (  storageName == ( "SdeSdoGeometry").ToUpperInvariant() && enabledOciProvider() )
                updateDialectList ( "CAST_GEOMETRY", ""  );
            else
                updateDialectList ( "CAST_GEOMETRY", ""  );

            // Oracle Lob and OgcWkb storage map the LONG RAW type to BLOB.
            if (oGisDb.IsOracle &&
                ( storageName == ( "SdeLob").ToUpperInvariant() ||
                  storageName == ( "SdeOgcWkb").ToUpperInvariant() )
                )
                updateDialectList ( "LONG RAW", "BLOB"  );


            // Built here only when empty; it is rebuilt unconditionally once the catalog lookups
            // have added their column mappings.
            if ( FSQLCommands.Count == 0 )
                prepareCommandList();


            // For SDO geometry, castGeometry holds either nothing (LongRaw cast) or a leading
            // comma followed by the GetCast command, so it can follow another item in a list.
            if ( storageName == ( "SdeSdoGeometry").ToUpperInvariant() )
            {
                if ( geometryFieldCast == ( "LongRaw").ToUpperInvariant() )
                    castGeometry = "";
                else
                    castGeometry =  "," + getCmd( (int)SdeType.GetCast);
            }
            #endregion// SDE syntax


            // caching layers list
            parseConfigLayerName();

            // Any failure from here on is rethrown as a layer SQL error that carries the original
            // message.
            try
            {
                #region GDB identification
                // If the IsGDB query opens, the database counts as the new version; otherwise it
                // is the old one. Slot 0 is closed on both paths, and the result replaces the
                // value derived from the Version parameter.
                try
                {
                  oGisDb.sqlQueryOpen  ( getCmd((int)SdeType.IsGDB), 0 );
                  isNewVersion = true;
                  oGisDb.sqlQueryClose ( 0 );
                }
                catch (System.Exception)
                {
                   isNewVersion = false;
                   oGisDb.sqlQueryClose ( 0 );
                }
                #endregion //GDB identification

                #region Parameters
                // With a catalog, the first argument becomes the SdeCatalog pattern formatted with
                // it; otherwise the empty catalog string is passed through as is.
                if ( IsStringEmpty( strCatalog ) )
                    oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDOne), new object[]{ strCatalog, strSchema, strName } ), 0);
                else
                    oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDOne),
                                          new object[]{ Format( getCmd((int)SdeType.SdeCatalog), new object[]{ strCatalog } ),
                                          strSchema, strName } ),
                                          0);

                #region V2
                // The ST_Geometry storage path resolves names from the layer-id row and from
                // column queries; every other storage takes the path after the else.
                if ( storageName == ( "SdeStGeometry").ToUpperInvariant() )
                {
                    #region SRIDColumn
                    // A row gives the SRIDs and the spatial table name; with no row, the defaults
                    // below apply and both tables take the layer name.
                    if ( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        srId         = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SRID), 0 ) );

                        #region try get AUTH_SRID
                        try
                        {
                          authSrId     = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SRID), 0) );
                        }
                        catch ( System.Exception )
                        {
                          // A failed read leaves the authority SRID at 0 rather than aborting the
                          // connect.
                          authSrId     = 0;
                        }
                        #endregion
                        nameColumnGeoUid  = getCmd((int)SdeType.DEF_GEOUID);

                        nameTableGeometry = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SpTable), 0 ) );
                        nameTableFeatures = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SpTable), 0 ) );

                    }else
                    {
                        nameColumnGeoUid  = getCmd((int)SdeType.DEF_FEAUID);
                        nameColumnFeaUid = getCmd((int)SdeType.DEF_FEAUID);
                        nameColumnFeaIdx = getCmd((int)SdeType.DEF_FEAIDX);
                        nameColumnGeometry = getCmd((int)SdeType.DEF_FEAIDX);
                        nameColumnFeaJoin = nameColumnFeaUid;

                        nameTableGeometry = strName;
                        nameTableFeatures = strName;
                    }
                    oGisDb.sqlQueryClose( 0 );
                    #endregion

                    #region columns
                    // The first field of the result names the feature id column; an empty value or
                    // a failed read falls back to DEF_FEAUID, and slot 0 is closed either way.
                    oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetColumns), new object[]{ strSchema, strName, getCmd((int)SdeType.SdeRowID), 3 } ), 0);
                    try
                    {
                        nameColumnFeaUid = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.Field0), 0 ) );
                        if ( IsStringEmpty( nameColumnFeaUid  ) )
                            nameColumnFeaUid = getCmd((int)SdeType.DEF_FEAUID);

                        oGisDb.sqlQueryClose( 0 );
                    }
                    catch ( System.Exception  )
                    {
                        nameColumnFeaUid = getCmd((int)SdeType.DEF_FEAUID);
                        oGisDb.sqlQueryClose( 0 );
                    }
                    nameColumnFeaJoin = nameColumnFeaUid;

                    // Same lookup for the geometry column, with DEF_FEAIDX as the fallback.
                    oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetColumns), new object[]{ strSchema, strName, getCmd((int)SdeType.SdeRowID), 32772 } ), 0);
                    try
                    {
                        nameColumnGeometry = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.Field0), 0 ) );
                        if ( IsStringEmpty( nameColumnGeometry ) )
                            nameColumnGeometry = getCmd((int)SdeType.DEF_FEAIDX);

                        oGisDb.sqlQueryClose( 0 );
                    }
                    catch ( System.Exception  )
                    {
                        nameColumnGeometry = getCmd((int)SdeType.DEF_FEAIDX);
                        oGisDb.sqlQueryClose( 0 );
                    }
                    #endregion

                    #region LayerID
                    // The layer id comes from GetLayerIDTwo, with the catalog wrapped by
                    // SdeCatalogDB when it is set; with no row, layerId keeps its earlier value.
                    if ( IsStringEmpty( strCatalog ) )
                        oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDTwo), new object[]{ strCatalog, strSchema, strName } ), 0 );
                    else
                        oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDTwo),
                                              new object[]{ Format( getCmd((int)SdeType.SdeCatalogDB), new object[]{ strCatalog } ),
                                              strSchema, strName } ),
                                              0 );

                    if ( !oGisDb.sqlQueryEof( 0 ) )
                        layerId = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.LayerID), 0 ) );
                    #endregion

                    // This storage uses no index table and no feature index column, so both are
                    // cleared.
                    nameTableIndex = "";
                    nameColumnFeaIdx = "";

                    // Maps the SHAPE token to the geometry column just resolved.
                    updateDialectList( "SHAPE", nameColumnGeometry );

                }else
                {
                //V3
                  if ( !oGisDb.sqlQueryEof( 0 ) )
                  {
                    // In this path the SRID comes from the SRID3 field, while the authority SRID
                    // still reads the SRID field and falls back to 0.
                    srId         = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SRID3), 0 ) );

                    #region try get AUTH_SRID
                    try
                    {
                      authSrId     = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SRID), 0) );
                    }
                    catch ( System.Exception )
                    {
                      authSrId     = 0;
                    }
                    #endregion

                    // E.g. SdeGeometry with no Srid parameter: csId is -1, so it takes the
                    // authority SRID read just above.
                    if ( ( storageName == ( "SdeGeometry").ToUpperInvariant() ||
                           storageName == ( "SdeGeography").ToUpperInvariant())
                         &&
                         csId <= 0
                       )
                       csId = authSrId;

                    nameColumnGeoUid  = getCmd((int)SdeType.DEF_GEOUID);
                    // Also serves as the join column until the feature-uid and layer-id lookups
                    // below replace it.
                    nameColumnFeaIdx  = VarToString( oGisDb.sqlQueryGetField( getCmd( 194 ), 0 ) );
                    nameColumnFeaJoin = nameColumnFeaIdx;

                    // SQL Server geometry, geography and SDO storage use the DEF_FEAIDX name for
                    // the geometry column; the rest use DEF_GEOMETRY.
                    if ( storageName == ( "SdeGeometry").ToUpperInvariant() ||
                           storageName == ( "SdeGeography").ToUpperInvariant() ||
                           storageName == ( "SdeSdoGeometry").ToUpperInvariant()
                    )
                    {
                        nameColumnGeometry = getCmd((int)SdeType.DEF_FEAIDX);
                    }
                    else
                    {
                        nameColumnGeometry = getCmd((int)SdeType.DEF_GEOMETRY);
                    }

                    nameTableGeometry = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SpTable3), 0 ) );
                    nameTableFeatures = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.SpTable), 0 ) );
                  }
                  else
                  {
                    // With no row, the feature index column depends on the version: DEF_FEAIDX for
                    // new, SDE_ROWID for old. Only the features table is set, to the layer name.
                    nameColumnGeoUid  = getCmd((int)SdeType.DEF_GEOUID);
                    if( isNewVersion )
                    {
                      nameColumnFeaIdx  = getCmd((int)SdeType.DEF_FEAIDX);
                    }
                    else
                    {
                      nameColumnFeaIdx  = getCmd((int)SdeType.SDE_ROWID);
                    }
                    nameColumnFeaJoin = nameColumnFeaIdx;

                    if ( storageName == ( "SdeSdoGeometry").ToUpperInvariant() )
                    {
                      nameColumnGeometry = getCmd((int)SdeType.DEF_FEAIDX);
                    }
                    else
                    {
                      nameColumnGeometry = getCmd((int)SdeType.DEF_GEOMETRY);
                    }

                    nameTableFeatures = strName;
                  }
                  oGisDb.sqlQueryClose( 0 );

                  // Only the new version looks up the feature id column. An empty result or a
                  // failure gives DEF_FEAUID, and the join column follows it.
                  if( isNewVersion )
                  {
                    #region columns
                    try
                    {
                      oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetColumns), new object[]{ strSchema, strName, getCmd((int)SdeType.SdeRowID), 3 } ), 0);
                      if( !oGisDb.sqlQueryEof( 0 ) )
                      {
                        nameColumnFeaUid = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.Field0), 0 ) );
                      }
                      else
                      {
                        nameColumnFeaUid = getCmd((int)SdeType.DEF_FEAUID);
                      }
                      oGisDb.sqlQueryClose( 0 );
                    }
                    catch ( System.Exception )
                    {
                      nameColumnFeaUid = getCmd((int)SdeType.DEF_FEAUID);
                      oGisDb.sqlQueryClose( 0 );
                    }
                    nameColumnFeaJoin = nameColumnFeaUid;
                    #endregion
                  }

                  #region LayerID
                  // When a row is found, the index table name is built from the layer id, e.g.
                  // layerId 12 gives "s12".
                  if ( IsStringEmpty( strCatalog ) )
                      oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDTwo), new object[]{ strCatalog, strSchema, strName } ), 0 );
                  else
                      oGisDb.sqlQueryOpen ( Format ( getCmd((int)SdeType.GetLayerIDTwo),
                                            new object[]{ Format( getCmd((int)SdeType.SdeCatalogDB), new object[]{ strCatalog } ),
                                            strSchema, strName } ),
                                            0 );


                  if ( !oGisDb.sqlQueryEof( 0 ) )
                  {
                      layerId = VarToInt32( oGisDb.sqlQueryGetField( getCmd((int)SdeType.LayerID), 0 ) );
                      nameTableIndex = Format("s%d", new object[]{ layerId });
                      // The old version takes the feature id column from the TabUID field instead.
                      if ( !isNewVersion )
                      {
                        nameColumnFeaUid = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.TabUID), 0 ) );
                      }

                      // When bit 0x08000000 of eflags is clear, the join column comes from TabUID;
                      // when set, the join uses the feature id column.
                      if ( ( eflags & 0x08000000 ) != 0x08000000 )
                        nameColumnFeaJoin = VarToString( oGisDb.sqlQueryGetField( getCmd((int)SdeType.TabUID), 0 ) );
                      else
                        nameColumnFeaJoin = nameColumnFeaUid;

                  }
                  #endregion

                  oGisDb.sqlQueryClose( 0 );
                }
                #endregion
                #endregion

                // Maps the OBJECTID token to the resolved feature id column.
                updateDialectList( "OBJECTID", nameColumnFeaUid );


                #region modify sql dialect
                // Rebuilt so the command list follows the mappings added during the catalog
                // lookups, which the earlier build came before.
                prepareCommandList();
                #endregion
            }
            catch ( System.Exception exception)
            {
                // The message names the table when Path is empty, otherwise GetSafeSQLPath(Path),
                // followed by "; " and the original error text.
                if (IsStringEmpty(Path))
                    throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERSQLERROR),
                                    Format("%s; %s", new object[]{ Table, exception.Message }), 0);
                else
                    throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERSQLERROR),
                                    Format("%s; %s", new object[]{ GetSafeSQLPath(Path), exception.Message }), 0);
            }

        }

        /// <summary>
        ///  Disconnect the database - performs a database specific macro operations
        ///  for establishing a database disconnection.
        ///  <br />Can be called only before Open().
        /// </summary>
        protected override internal void macroDisconnect()
        {
            int idx;

            // Releases both query slots and both table slots before the connection itself is
            // dropped.
            for ( idx=0 ; idx<= 1 ; idx++ )
                 oGisDb.sqlQueryClose( idx );
            oGisDb.sqlTableClose(0);
            oGisDb.sqlTableClose(1);
            oGisDb.sqlDisconnect();
        }
        #endregion
    }
}
