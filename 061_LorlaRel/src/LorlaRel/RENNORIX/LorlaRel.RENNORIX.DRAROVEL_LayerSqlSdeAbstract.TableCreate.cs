/*
 * Registers a new vector layer in a set of metadata tables and then creates its storage tables,
 * indexes and views. Every statement is a command text fetched by getCmd, filled in with Format
 * and run on oGisDb. macroTableCreate first resets the dimension, index-grid and false-origin
 * fields. It then finds or registers a coordinate system and spatial reference, and obtains
 * registry, layer, dataset and table-registry ids. Some ids come from reading the current maximum
 * and retrying max+1 up to nine times; others come from inserting a row and reading its id back.
 * The layerId, registryId and srId it stores are used by the statistics rows and the DDL that
 * follow, and the DDL runs between sqlTransactRestructStart and sqlTransactRestructCommit. Most
 * steps swallow their own exceptions, so a failed step leaves its id at 0 and later steps still
 * run.
 */
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Abstract layer for SQL Server Spatial layer.<br />
    ///   During construction the Path parameter may contain additional coma
    ///   separated parameters;<br />
    ///   meaning of parameters subsequent to Path:<br />
    ///   res (dd;m) - max number of points to draw the shape;<br />
    ///   Additional parameters are:<br />
    ///   storage (SdeBinary|SdeSdoGeometry|SdeGeometry) - type of geometry
    ///   storage;<br />
    ///   onlyExtent - calculate only layer extent;<br />
    ///   stats - disable all statistics related queries (inc. calculation of
    ///   extents).<br />
    ///
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract
                                                 : DRAROVEL_LayerVectorSqlAbstract
    {
        /// <summary>
        ///   Macro generator for table creation.
        /// </summary>
        /// <param name="_extent">
        ///   extent of the buffer used for sample record
        /// </param>
        /// <param name="_type">
        ///   shape type of the buffer used for sample record
        /// </param>
        protected internal virtual void macroTableCreate( DRAROVEL_Extent _extent ,
                                                          DRAROVEL_ShapeType _type
                                                          )
        {
            // Candidate id for the registry row and then for the layer row on SQL Server. Each
            // time it is first seeded from a "current maximum" query and then incremented once per
            // attempt.
            int index    ;
            // Serves two purposes. It is the remaining-attempts counter of every retry loop, and
            // it is also a shape-type-derived count passed into the layers_columns and
            // column-metadata inserts.
            int cnt      ;
            int ucnt     ;
            // Becomes true when no dataset is named or when the dataset lookup returns no row.
            // Only then does the method register the spatial reference, registry, layer and column
            // rows itself.
            bool lcs     ;
            // Tolerance used for both axes of the SdeSdoGeometry metadata row. It depends only on
            // whether FDimension is 2.
            double grid  ;
            // Scratch strings that are reused between steps. nm1 holds an organisation name and
            // later the shape column name. nm2 and nm3 hold the extra spatial-reference values and
            // later the geometry table name.
            string nm1   ;
            string nm2   ;
            string nm3   ;

            // Coordinate-system text inserted with the spatial reference. In the SdeSdoGeometry
            // DDL branch it is overwritten with the extra dimension fragment for the metadata
            // insert.
            string wkt       = null ;
            // Candidate id for the spatial-reference, dataset and table-registry inserts. Each use
            // is seeded from its own maximum query, and it falls back to 0 when that query cannot
            // be read.
            int usernum      ;
            // Extra flag passed to the layer insert. It is set only for SdeSdoGeometry storage.
            int sdoFlags     ;
            // Reused for two different numeric type codes: first the registry object type on
            // non-SQL Server databases, then the shape type written to the statistics row.
            int outtype      ;

            // Geometry storage keyword that is written into the registry and layer rows and used
            // by the SQL Server geometry/geography table command. It is chosen from storageName
            // and the database kind.
            string nmgeo     = null ;

            // Returning here leaves every metadata table and all DDL untouched. It also leaves the
            // id fields and table names as they were before the call.
            if ( IsReadOnly )
                return; // case of create dummy layer

            // Ids that are local to this call and start at 0. Each one is set only when its insert
            // succeeds, so a value of 0 means the step failed or was skipped.
            int layersId   = 0 ;
            int registryId = 0 ;
            int datasetId  = 0 ;

            // Any exception escaping the registration steps below is swallowed by the catch at the
            // end of this try. The statistics and DDL sections after it still run with whatever
            // ids were obtained so far.
            try
            {
            // Sets FDimension from DefaultDimension. XYZ and XYM both give 3, and XYZM gives 4. A
            // value outside these four cases leaves FDimension unchanged. The value is read again
            // in the SdeSdoGeometry DDL to choose the tolerance.
            switch ( DefaultDimension )
            {
                case DRAROVEL_DimensionType.XY   : FDimension = 2 ; break ;
                case DRAROVEL_DimensionType.XYZ  : FDimension = 3 ; break ;
                case DRAROVEL_DimensionType.XYM  : FDimension = 3 ; break ;
                case DRAROVEL_DimensionType.XYZM : FDimension = 4 ; break ;
            }

            // storageName is compared against upper-cased literals throughout the method, so it is
            // expected to be held in upper case already. A mixed-case value would match none of
            // the branches and would fall into every default.
            if ( storageName == UpperCase( "SdeSdoGeometry" ) )
                sdoFlags = 0x80 ;
            else
                sdoFlags = 0x00 ;

            // Picks the first index grid size by storage. It is -6 for SdeGeometry and
            // SdeGeography, -2 for SdeSdoGeometry, and 0 for every other storage. This value is
            // the only grid size passed to the layer insert, and the second and third grid sizes
            // are always reset to 0.
            if ( ( storageName == UpperCase( "SdeGeometry"  ) )
                 ||
                 ( storageName == UpperCase( "SdeGeography" ) )
               )
                idxGridSize1 = -6 ;
            else
                if ( storageName == UpperCase( "SdeSdoGeometry" ) )
                    idxGridSize1 = -2 ;
                else
                    idxGridSize1 = 0 ;
            idxGridSize2 = 0 ;
            idxGridSize3 = 0 ;

            // Resets the false origin and scale for XY, Z and M to origin 0 and scale 1 before the
            // layer is registered. These fields are only assigned here, not used elsewhere in this
            // method.
            falseX  = 0.0 ;
            falseY  = 0.0 ;
            scaleXY = 1.0 ;
            falseZ  = 0.0 ;
            scaleZ  = 1.0 ;
            falseM  = 0.0 ;
            scaleM  = 1.0 ;

            // With a dataset name, the dataset row is looked up first. If it exists, its spatial
            // reference is reused and the whole registration block guarded by lcs is skipped.
            if ( !IsStringEmpty( nameDataset ) )
            {
                lcs = true ;
                try
                {
                    // Both branches run command 21 with the schema and dataset name. A non-empty
                    // catalog is first wrapped by command 197, and an empty one is passed through
                    // as is.
                    if ( IsStringEmpty( strCatalog ) )
                        oGisDb.sqlQueryOpen( Format(
                                                getCmd(  21 ) ,
                                                strCatalog ,
                                                strSchema  ,
                                                nameDataset
                                                ) , 0 ) ;
                    else
                        oGisDb.sqlQueryOpen( Format(
                                                getCmd(  21 ) ,
                                                Format(
                                                   getCmd( 197 ) ,
                                                   strCatalog
                                                ) ,
                                                strSchema  ,
                                                nameDataset
                                               ) , 0 ) ;

                    // A returned row means the dataset already exists. srId is then read from its
                    // field named by command 210, and lcs turns false so no new spatial reference,
                    // registry, layer or column rows are written in the block below.
                    if ( !oGisDb.sqlQueryEof( 0 ) )
                    {
                        lcs   = false ;
                        srId = VarToInt32( oGisDb.sqlQueryGetField(
                                                 getCmd( 210 ) ,
                                                 0
                                              )
                                              ) ;
                    }
                }
                finally
                {
                    // Closing cursor 0 in finally is needed because every later lookup reopens the
                    // same cursor slot. This close runs whether or not the query or field read
                    // threw.
                    oGisDb.sqlQueryClose( 0 ) ;
                }
            }
            else
                lcs = true ;

            // The layer's own coordinate system supplies the text when it has a positive EPSG
            // code. A positive csId then overrides it: SetCSByEPSG replaces CS, and its FullWKT is
            // used instead.
            if ( CS.EPSG > 0 )
                wkt = CS.FullWKT ;
            if ( csId > 0 )
            {
                SetCSByEPSG( csId ) ;
                wkt = CS.FullWKT ;
            }

            // The following steps run only when lcs is true. They register a coordinate system, a
            // spatial reference, and the registry, layer and layers_columns rows. They finish just
            // before the isNewVersion section.
            if ( lcs )
            {
                // Only SdeStGeometry storage looks up and inserts a coordinate-system row and
                // reads authSrId. The other storages go straight to the spatial-reference insert
                // with nm2 and nm3 chosen per storage.
                if ( storageName == UpperCase( "SdeStGeometry" ) )
                {
                    try
                    {
                        // Command 52 is filled with command 158 and with a filter built by command
                        // 150 from command 216 and csId. The result row supplies the organisation
                        // name, a second name and the coordinate-system text for csId.
                        oGisDb.sqlQueryOpen( Format(
                                                getCmd(  52 ) ,
                                                 getCmd( 158 ) ,
                                                 Format(
                                                    getCmd( 150 ) ,
                                                     getCmd( 216 ) ,
                                                     csId
                                                 )
                                               ) , 0 ) ;

                        if ( !oGisDb.sqlQueryEof( 0 ) )
                        {
                            // These values replace the wkt taken from CS above. The
                            // coordinate-system row inserted next therefore uses the text stored
                            // in the database for csId.
                            nm1 = VarToString( oGisDb.sqlQueryGetField(
                                                  getCmd( 175 ) ,
                                                  0
                                               )
                                              ) ;
                            nm2 = VarToString( oGisDb.sqlQueryGetField(
                                                  getCmd( 208 ) ,
                                                  0
                                               )
                                             ) ;
                            wkt = VarToString( oGisDb.sqlQueryGetField(
                                                  getCmd( 209 ) ,
                                                  0
                                              )
                                             ) ;
                        }
                        else
                        {
                            // When csId has no matching row, the method falls back to fixed
                            // placeholder names and text. It also overwrites the csId field
                            // itself, so the later insert and nm3 in the spatial-reference loop
                            // use 500000.
                            csId = 500000 ;
                            nm1 = "Unknown_CoordSys" ;
                            nm2 = "UNSPECIFIED" ;
                            wkt = "UNKNOWN" ;
                        }
                    }
                    finally
                    {
                        // The lookup cursor is closed before the insert so that cursor 0 is free
                        // for the next query.
                        oGisDb.sqlQueryClose( 0 ) ;
                    }

                    try
                    {
                        // Inserts the coordinate-system row with command 110. It passes fixed
                        // origin, scale and range values, csId twice-named as organisation and id,
                        // nm2 and wkt. Any exception, including one from a row that is already
                        // present, is swallowed and the method continues.
                        oGisDb.sqlExec(
                            Format( getCmd( 110 ) ,
                                    nm1                 , // organization
                                    getCmd( 191 )       ,
                                    DotFloatToStr( -450359962737.05      ),
                                    DotFloatToStr( -450359962737.05      ),
                                    DotFloatToStr(   10000.0      ),
                                    DotFloatToStr(       0.0      ),
                                    DotFloatToStr(       1.0      ),
                                    DotFloatToStr(       0.0      ),
                                    DotFloatToStr(       1.0      ),
                                    DotFloatToStr(       9.999e+035      ),
                                    DotFloatToStr(      -9.999e+035      ),
                                    DotFloatToStr(       9.999e+035      ),
                                    DotFloatToStr(      -9.999e+035      ),
                                    DotFloatToStr(       0.0      ),
                                    DotFloatToStr(       0.0      ),
                                    DotFloatToStr(       9.999e+035      ),
                                    DotFloatToStr(      -9.999e+035      ),
                                    IntToStr( csId )    , // FEID
                                    nm1                 , // organization
                                    nm2                 ,
                                    wkt
                                   )
                        ) ;
                    }
                    catch (System.Exception)
                    {}

                // This open sits outside the try, so a failure here is not handled by the fallback
                // below. It propagates to the outer catch and skips the rest of the registration
                // block.
                oGisDb.sqlQueryOpen( getCmd( 49 ) , 0 ) ;
                    // The finally closes whichever query is open on cursor 0 at the end: either
                    // command 49 or the fallback command 42.
                    try
                    {
                        try
                        {
                            // Reads the first column of the first row by position rather than by
                            // name. If that read throws, the cursor is reopened on command 42,
                            // read by the field named by command 210, and authSrId falls back to 0
                            // when that fails too.
                            authSrId = VarToInt32( oGisDb.sqlQueryGetFieldById( 0 ,
                                                                             0)) ;
                        }
                        catch (System.Exception)
                        {
                            // for newer ORA, use this instead
                            oGisDb.sqlQueryClose(0);
                            // The failed query has to be closed before command 42 can be opened on
                            // the same cursor slot.
                            oGisDb.sqlQueryOpen( getCmd( 42 ) , 0 ) ;
                            try
                            {
                              authSrId = VarToInt32( oGisDb.sqlQueryGetField(
                                               getCmd( 210 ) ,
                                               0
                                            )
                                           ) ;
                              }
                              catch (System.Exception)
                              {
                                  authSrId = 0 ;
                              }
                        }
                    }
                    finally
                    {
                        oGisDb.sqlQueryClose( 0 ) ;
                    }
                }

                // Command 41 gives the current highest spatial-reference id from the field named
                // by command 210. New ids are computed from it, and it counts as 0 when no value
                // can be read, for example on an empty table.
                oGisDb.sqlQueryOpen( getCmd(  41 ) , 0 ) ;
                try
                {
                    try
                    {
                        usernum = VarToInt32( oGisDb.sqlQueryGetField(
                                                  getCmd( 210 ) ,
                                                  0
                                               )
                                             ) ;
                    }
                    catch (System.Exception)
                    {
                        usernum = 0 ;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 ) ;
                }

                // Spatial-reference id allocation. Each attempt takes the next number after the
                // current maximum and tries to insert it. With a maximum of 41 the first attempt
                // uses 42, and if that insert fails the next uses 43. After nine failed attempts
                // the rethrow is caught below and srId ends as 0.
                try
                {
                    cnt = 9 ;
                    while ( cnt > 0 )
                    {
                        try
                        {
                            // The number is incremented before the insert. A collision with a row
                            // written by another session then moves to a fresh id on the next
                            // attempt instead of retrying the same one.
                            ++usernum ;
                            // The extra two values depend on storage. SQL Server geometry and
                            // geography get a quoted description and csId. SdeStGeometry gets its
                            // description and authSrId. Every other storage passes SQL NULL
                            // literals for both.
                            if ( ( storageName == UpperCase( "SdeGeometry" ) )
                                 ||
                                 ( storageName == UpperCase( "SdeGeography"  ) )
                                 )
                            {
                                // The single quotes are part of the value because it is placed as
                                // a SQL string literal in the command text. The NULL alternatives
                                // below are unquoted keywords.
                                nm2 = "'SQL Server Geometry'" ;
                                nm3 = IntToStr( csId ) ;
                            }
                            else
                                if ( storageName == UpperCase( "SdeStGeometry" ) )
                                {
                                    nm2 = "'ST_GEOMETRY'" ;
                                    nm3 = IntToStr( authSrId ) ;
                                }
                                else
                                {
                                    nm2 = "NULL" ;
                                    nm3 = "NULL" ;
                                }
                            // Command 109 carries three extra 0.001 values after the origin, scale
                            // and range values. If it throws, command 108 is tried with the same
                            // values minus those three. Only when both fail does the attempt count
                            // as failed.
                            try
                            {
                                oGisDb.sqlExec(
                                    Format(
                                         getCmd( 109 ) ,
                                         IntToStr( usernum ) ,
                                         nm2                 ,
                                         nm3                 ,
                                         DotFloatToStr( -450359962737.05  ) ,
                                         DotFloatToStr( -450359962737.05  ) ,
                                         DotFloatToStr(   10000.0       ) ,
                                         DotFloatToStr( -100000.0       ) ,
                                         DotFloatToStr(   10000.0       ) ,
                                         DotFloatToStr( -100000.0       ) ,
                                         DotFloatToStr(   10000.0       ) ,
                                         DotFloatToStr(       0.001     ) ,
                                         DotFloatToStr(       0.001     ) ,
                                         DotFloatToStr(       0.001     ) ,
                                         wkt
                                        )
                                 ) ;
                             }
                             catch (System.Exception)
                             {
                               // Same insert without the three trailing 0.001 values. This branch
                               // is reached only after command 109 has thrown for this usernum.
                               oGisDb.sqlExec(
                                   Format(
                                        getCmd( 108 ) ,
                                        IntToStr( usernum ) ,
                                      nm2                 ,
                                      nm3                 ,
                                      DotFloatToStr( -450359962737.05  ) ,
                                      DotFloatToStr( -450359962737.05  ) ,
                                      DotFloatToStr(   10000.0      ) ,
                                      DotFloatToStr( -100000.0      ) ,
                                      DotFloatToStr(   10000.0      ) ,
                                      DotFloatToStr( -100000.0      ) ,
                                      DotFloatToStr(   10000.0      ) ,
                                      wkt
                                     )
                                 ) ;
                             }
                             // srId is set only after one of the two inserts succeeded. Setting
                             // cnt to 0 then ends the loop after this first successful attempt.
                             srId = usernum ;
                             cnt   = 0      ;
                       }
                      catch (System.Exception)
                      {
                          // The loop allows nine attempts in total. The ninth failure is rethrown
                          // so that the outer catch clears srId.
                          cnt-- ;
                          if ( cnt <= 0 )
                              throw ;
                          // A short random pause before the next attempt, so that concurrent
                          // sessions competing for the same id are less likely to collide again.
                          Sleep( GetRandom( 100 ) ) ;
                          srId = 0 ;
                      }
                  }
              }
              catch (System.Exception)
              {
                  // After nine failures srId is 0. The layer and layers_columns rows below are
                  // still written, but with that 0.
                  srId = 0 ;
              }

            // Maps storageName to the keyword stored in the registry and layer rows. On Oracle,
            // SdeBinary and any unrecognised storage both give SDEBINARY. On other databases only
            // SdeGeometry and SdeGeography have their own keyword, and everything else gives
            // DEFAULTS.
            if ( oGisDb.IsOracle )
            {
                if ( storageName == UpperCase( "SdeBinary" ) )
                    nmgeo = "SDEBINARY" ;
                else
                    if ( storageName == UpperCase( "SdeOgcWkb" ) )
                        nmgeo = "WKB_GEOMETRY" ;
                    else
                        if ( storageName == UpperCase( "SdeLob" ) )
                            nmgeo = "SDELOB" ;
                        else
                            if ( storageName ==
                                 UpperCase( "SdeStGeometry" ) )
                                nmgeo = "ST_GEOMETRY" ;
                            else
                                if ( storageName ==
                                     UpperCase( "SdeSdoGeometry" ) )
                                    nmgeo = "SDO_GEOMETRY" ;
                                else
                                    nmgeo = "SDEBINARY" ;
            }
            else
                if ( storageName == UpperCase( "SdeGeometry" ) )
                    nmgeo = "GEOMETRY" ;
                else
                    if ( storageName == UpperCase( "SdeGeography" ) )
                        nmgeo = "GEOGRAPHY" ;
                    else
                        nmgeo = "DEFAULTS" ;

            // SQL Server allocates the registry and layer ids here by max+1 retries. Other
            // databases insert with the id argument taken from commands 192 and 193 and then read
            // the id back by schema and table name.
            if ( oGisDb.IsMsSql )
            {
                // Command 44 returns the current highest registry id in the field named by command
                // 171. An unreadable value counts as 0, so the first registry row would get id 1.
                oGisDb.sqlQueryOpen( getCmd( 44 ) , 0 ) ;
                try
                {
                    try
                    {
                        index = VarToInt32( oGisDb.sqlQueryGetField(
                                                 getCmd( 171 ) ,
                                                 0
                                              )
                                             ) ;
                    }
                    catch (System.Exception)
                    {
                        index = 0 ;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 ) ;
                }

                // Registry id allocation with the same nine-attempt, max+1 and random-pause
                // pattern as the spatial-reference loop. registryId ends as 0 when every attempt
                // fails.
                try
                {
                    cnt = 9 ;
                    while ( cnt > 0 )
                    {
                        try
                        {
                            ++index ;
                            // Newer metadata layouts pass command 211, a NULL literal and the
                            // object type 16391. The older layout passes an empty string, an empty
                            // quoted string and 4 in those positions.
                            if ( isNewVersion )
                            {
                                // On SQL Server the catalog is passed as a quoted literal that
                                // already carries its trailing comma. Other databases pass
                                // strCatalog unquoted. The current Unix time from
                                // dateTimeToUnixTime(Now()) is stored as the registration time.
                                if ( oGisDb.IsMsSql )
                                    oGisDb.sqlExec(
                                        Format(
                                            getCmd( 111 ) ,
                                            IntToStr( index ) ,
                                            "'" + strCatalog  + "'," ,
                                            strName            ,
                                            strSchema          ,
                                            getCmd( 211 )       ,
                                            "NULL"              ,
                                            16391               ,
                                            dateTimeToUnixTime( Now() )       ,
                                            nmgeo               ,
                                            1                   ,
                                            "NULL"
                                        )
                                    ) ;
                                else
                                    oGisDb.sqlExec(
                                        Format(
                                            getCmd( 111 ) ,
                                            IntToStr( index ) ,
                                            strCatalog        ,
                                            strName           ,
                                            strSchema         ,
                                            getCmd( 211 )       ,
                                            "NULL"              ,
                                            16391               ,
                                            dateTimeToUnixTime( Now() )       ,
                                            nmgeo                 ,
                                            1                   ,
                                            "NULL"
                                        )
                                    ) ;
                            }
                            else
                                if ( oGisDb.IsMsSql )
                                    oGisDb.sqlExec(
                                        Format(
                                            getCmd( 111 ) ,
                                            IntToStr( index ) ,
                                            "'" + strCatalog  + "'," ,
                                            strName           ,
                                            strSchema         ,
                                            ""                ,
                                            "''"              ,
                                            4                 ,
                                            dateTimeToUnixTime( Now() )     ,
                                            nmgeo               ,
                                            1                 ,
                                            "NULL"
                                        )
                                    ) ;
                                else
                                    oGisDb.sqlExec(
                                        Format(
                                            getCmd( 111 ) ,
                                            IntToStr( index ) ,
                                            strCatalog        ,
                                            strName           ,
                                            strSchema         ,
                                            ""                ,
                                            "''"              ,
                                            4                 ,
                                            dateTimeToUnixTime( Now() )     ,
                                            nmgeo                 ,
                                            1                 ,
                                            "NULL"
                                        )
                                    ) ;
                            // registryId is recorded only after the insert succeeded. It is later
                            // used to build the R<registryId>_SDE_ROWID_UK constraint names in the
                            // DDL.
                            registryId = index ;
                            cnt = 0 ;
                        }
                        catch (System.Exception)
                        {
                            // A failed attempt clears registryId and retries with the next index.
                            // The ninth failure is rethrown so that the catch below leaves
                            // registryId at 0.
                            cnt-- ;
                            if ( cnt <= 0 )
                                throw ;
                            Sleep( GetRandom( 100 ) ) ;
                            registryId = 0 ;
                        }
                    }
                }
                catch (System.Exception)
                {
                    registryId = 0 ;
                }

                // Command 43 reads the current highest layer id from the field named by command
                // 172. index is reused and now seeds the layer id instead of the registry id.
                oGisDb.sqlQueryOpen( getCmd( 43 ) , 0 ) ;
                try
                {
                    try
                    {
                        index = VarToInt32( oGisDb.sqlQueryGetField(
                                                 getCmd( 172 ) ,
                                                 0
                                              )
                                             ) ;
                    }
                    catch (System.Exception)
                    {
                        index = 0 ;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 ) ;
                }

                try
                {
                    // eflags is computed from the shape type and DefaultDimension before the retry
                    // loop. It is stored as a field and written into every layer-insert attempt.
                    eflags = prepareEflags( _type ,
                                            ( DefaultDimension )
                                          );
                    // nm1 now holds the shape column name for the layer row. It is command 213 in
                    // the newer layout and command 217 in the older one, and it replaces the
                    // organisation name held earlier.
                    if ( isNewVersion )
                        nm1 = getCmd( 213 ) ; // shape
                    else
                        nm1 = getCmd( 217 ) ; // SPATIAL_INDEX

                    // Layer id allocation with the same nine-attempt, max+1 pattern. The row
                    // carries eflags, sdoFlags, idxGridSize1, an unbounded extent, the current
                    // time, nmgeo and srId. srId may still be 0 if its own allocation failed.
                    cnt = 9 ;
                    while ( cnt > 0 )
                    {
                        try
                        {
                            ++index ;
                            oGisDb.sqlExec(
                                Format(
                                    getCmd( 112 ) ,
                                    IntToStr( index ) ,
                                    strCatalog        ,
                                    strSchema         ,
                                    strName           ,
                                    nm1               , // SHAPE
                                    eflags            ,
                                    sdoFlags          ,
                                    DotFloatToStr( idxGridSize1 )  ,
                                    0 ,
                                    0 ,
                                    DotFloatToStr( 9.999e+35 ) ,
                                    DotFloatToStr( -9.999e+35 ) ,
                                    DotFloatToStr( 9.999e+35 ) ,
                                    DotFloatToStr( -9.999e+35 ) ,
                                    dateTimeToUnixTime( Now() )       ,
                                    nmgeo                 ,
                                    1                                   ,
                                    srId ,
                                    0
                                )
                            ) ;
                            // The geometry and index table names are derived from the layer id.
                            // For example, layerId 12 gives f12 and s12. Later DDL uses these
                            // names for tables, indexes and the geometry table reference in
                            // layers_columns.
                            layerId = index ;
                            nameTableGeometry = Format( "f%d" , new object[]{ layerId } ) ;
                            nameTableIndex    = Format( "s%d" , new object[]{ layerId } ) ;
                            cnt = 0 ;
                        }
                        catch (System.Exception)
                        {
                            // On failure layerId is cleared, but the table names keep whatever
                            // they held before. They change only when an insert succeeds.
                            cnt-- ;
                            if ( cnt <= 0 )
                                throw ;
                            Sleep( GetRandom( 100 ) ) ;
                            layerId = 0 ;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // After nine failed layer inserts layerId is 0. Statistics and DDL still run
                    // and embed that 0 in names such as a0_ix1.
                    layerId = 0 ;
                }
            }
            else
            {
                // Non-SQL Server registry insert. The id argument comes from command 192 instead
                // of a computed number, and any failure is swallowed before the id is read back
                // below.
                try
                {
                    // outtype here is the registry object type. It is 147463 for SdeSdoGeometry
                    // and 16391 otherwise, but only the newer-layout insert uses it; the older
                    // layout always passes 4.
                    if ( storageName == UpperCase( "SdeSdoGeometry" ) )
                        outtype = 147463 ;
                    else
                        outtype = 16391 ;

                    if ( isNewVersion )
                        oGisDb.sqlExec(
                            Format(
                                getCmd( 111 ) ,
                                getCmd( 192 ) ,
                                strCatalog        ,
                                strName           ,
                                strSchema         ,
                                getCmd( 211 )      ,
                                "NULL"            ,
                                outtype           ,
                                dateTimeToUnixTime( Now() )     ,
                                nmgeo               ,
                                1                 ,
                                "NULL"
                            )
                        ) ;
                    else
                        oGisDb.sqlExec(
                            Format(
                                getCmd( 111 ) ,
                                getCmd( 192 ) ,
                                strCatalog        ,
                                strName           ,
                                strSchema         ,
                                ""                ,
                                "''"              ,
                                4                 ,
                                dateTimeToUnixTime( Now() )     ,
                                nmgeo               ,
                                1                 ,
                                "NULL"
                            )
                        ) ;
                }
                catch (System.Exception)
                {}

                // Reads the registry id back by schema and table name with command 39, from the
                // field named by command 171. registryId becomes 0 when the row or field cannot be
                // read.
                try
                {
                    oGisDb.sqlQueryOpen( Format(
                                            getCmd(  39 ) ,
                                            strSchema     ,
                                            strName
                                           ) , 0 ) ;
                    try
                    {
                        registryId = VarToInt32( oGisDb.sqlQueryGetField(
                                                 getCmd( 171 ) ,
                                                 0
                                               )
                                             ) ;
                    }
                    catch (System.Exception)
                    {
                        registryId = 0 ;
                    }
                }
                finally
                {
                    // The finally also closes the cursor when the open itself threw. That keeps
                    // cursor 0 free for the layer lookup that follows.
                    oGisDb.sqlQueryClose( 0 ) ;
                }

                // Same flag computation as in the SQL Server branch. It has to be done before the
                // layer insert that stores eflags.
                eflags = prepareEflags( _type ,
                                        ( DefaultDimension )
                                      );
                try
                {
                    // Layer insert for non-SQL Server databases. The id argument comes from
                    // command 193, the catalog is empty, and the shape column is always command
                    // 213 regardless of isNewVersion. Failures are ignored, and the id is read
                    // back below.
                    oGisDb.sqlExec(
                        Format(
                            getCmd( 112 ) ,
                            getCmd( 193 ) ,
                            "" ,
                            strSchema         ,
                            strName           ,
                            getCmd( 213 ) ,
                            eflags            ,
                            sdoFlags          ,
                            DotFloatToStr( idxGridSize1 ) ,
                            0 ,
                            0 ,
                            DotFloatToStr( 9.999e+35 ) ,
                            DotFloatToStr( -9.999e+35 ) ,
                            DotFloatToStr( 9.999e+35 ) ,
                            DotFloatToStr( -9.999e+35 ) ,
                            dateTimeToUnixTime( Now() )       ,
                            nmgeo                 ,
                            1                                   ,
                            srId ,
                            0
                        )
                    ) ;
                }
                catch (System.Exception)
                {}

                try
                {
                    // Command 40 finds the new layer row by schema and table name. Its field named
                    // by command 172 gives layerId.
                    oGisDb.sqlQueryOpen( Format(
                                            getCmd(  40 ) ,
                                            strSchema     ,
                                            strName
                                           ) , 0 ) ;
                    try
                    {
                        layerId = VarToInt32( oGisDb.sqlQueryGetField(
                                                 getCmd( 172 ) ,
                                                 0
                                               )
                                             ) ;
                        // The f<id> and s<id> table names are set only when layerId was read
                        // successfully. A failed read sets layerId to 0 and leaves the names
                        // unchanged.
                        nameTableGeometry = Format( "f%d" , new object[]{ layerId } ) ;
                        nameTableIndex    = Format( "s%d" , new object[]{ layerId } ) ;
                    }
                    catch (System.Exception)
                    {
                        layerId = 0 ;
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 ) ;
                }
            }
            // layers_columns
            try
            {
                // cnt now holds a count derived from the numeric value of _type, used as a column
                // parameter rather than a retry counter. 0x4 gives 1, 0x8 gives 7, 0x10 gives 9,
                // 0x20 gives 11, and any other type gives 0.
                switch ( (int)_type )
                {
                    case 0x4  : cnt =  1 ; break ;
                    case 0x8  : cnt =  7 ; break ;
                    case 0x10 : cnt =  9 ; break ;
                    case 0x20 : cnt = 11 ; break ;
                    default   : cnt =  0 ; break ;
                }

                ucnt = 2 ;

                // The geometry table written into layers_columns is the feature table itself for
                // Oracle SdeSdoGeometry storage. In every other case it is the f<layerId> table
                // derived above.
                if ( oGisDb.IsOracle )
                {
                    if ( storageName == UpperCase( "SdeSdoGeometry" ) )
                        nm2 = strName ;
                    else
                        nm2 = nameTableGeometry ;
                }
                else
                    nm2 = nameTableGeometry ;

                // Four variants of command 118 differ in three ways: a quoted catalog on SQL
                // Server versus a NULL literal elsewhere, column name 213 versus 217 by layout,
                // and whether nm2 is upper-cased. They share ucnt, cnt, 2, NULL and srId.
                if ( isNewVersion )
                {
                    if ( oGisDb.IsMsSql )
                        oGisDb.sqlExec(
                            Format( getCmd( 118 ) ,
                                    "'" + strCatalog + "'" ,
                                    strSchema              ,
                                    strName                ,
                                    getCmd( 213 )          ,
                                    "'" + strCatalog + "'" ,
                                    strSchema              ,
                                    nm2                   ,
                                    ucnt                 ,
                                    cnt                  ,
                                    2              ,
                                    "NULL"                 ,
                                    srId
                                   )
                        ) ;
                    else
                        oGisDb.sqlExec(
                            Format( getCmd( 118 )       ,
                                    "NULL"              ,
                                    strSchema           ,
                                    strName             ,
                                    getCmd( 213 )       ,
                                    "NULL"              ,
                                    strSchema           ,
                                    UpperCase( nm2 )    ,
                                    ucnt                ,
                                    cnt                 ,
                                    2                   ,
                                    "NULL"              ,
                                    srId
                                   )
                        ) ;
                }
                else
                    if ( oGisDb.IsMsSql )
                        oGisDb.sqlExec(
                            Format( getCmd( 118 )       ,
                                    "'" + strCatalog + "'"               ,
                                    strSchema           ,
                                    strName             ,
                                    getCmd( 217 )       ,
                                    "'" + strCatalog + "'" ,
                                    strSchema           ,
                                    nm2                 ,
                                    ucnt                 ,
                                    cnt                  ,
                                    2                   ,
                                    "NULL"              ,
                                    srId
                                   )
                        ) ;
                    else
                        oGisDb.sqlExec(
                            Format( getCmd( 118 )       ,
                                    "NULL"              ,
                                    strSchema           ,
                                    strName             ,
                                    getCmd( 217 )       ,
                                    "NULL"              ,
                                    strSchema           ,
                                    nm2                 ,
                                    ucnt                ,
                                    cnt                 ,
                                    2                   ,
                                    "NULL"              ,
                                    srId
                                   )
                        ) ;
            }
            catch (System.Exception)
            {}
        }

        // Runs whether or not lcs was true. A layer placed in an existing dataset still gets its
        // table-registry row, column row and views here.
        if ( isNewVersion )
        {
            // spatial_references
            if ( !IsStringEmpty( nameDataset ) )
            {
                // A dataset row is created only when a dataset name was given and the lookup at
                // the top found no row. datasetId otherwise stays 0.
                if ( lcs )
                {
                    // Command 46 gives the current highest dataset id in the field named by
                    // command 216. An unreadable value counts as 0.
                    oGisDb.sqlQueryOpen( getCmd(  46 ) , 0 ) ;

                      try
                      {
                          try
                          {
                              usernum = VarToInt32( oGisDb.sqlQueryGetField(
                                                       getCmd( 216 ) ,
                                                       0
                                                    )
                                                   ) ;
                          }
                          catch (System.Exception)
                          {
                              usernum = 0 ;
                          }
                      }
                      finally
                      {
                          oGisDb.sqlQueryClose( 0 ) ;
                      }

                      // Dataset id allocation with the nine-attempt, max+1 pattern. The row links
                      // the dataset name to srId. The catalog is quoted on SQL Server and given as
                      // a NULL literal elsewhere.
                      try
                      {
                          cnt = 9 ;
                          while ( cnt > 0 )
                          {
                              try
                              {
                                  ++usernum ;
                                  if ( oGisDb.IsMsSql )
                                      oGisDb.sqlExec(
                                          Format(
                                              getCmd( 114 ) ,
                                              usernum           ,
                                              "'" + strCatalog + "'" ,
                                              strSchema         ,
                                              nameDataset       ,
                                              srId
                                          )
                                      ) ;
                                  else
                                      oGisDb.sqlExec(
                                          Format(
                                              getCmd( 114 ) ,
                                              usernum           ,
                                              "NULL"            ,
                                              strSchema         ,
                                              nameDataset       ,
                                              srId
                                          )
                                      ) ;
                                  // datasetId is used below as the dataset reference of the
                                  // table-registry row whenever nameDataset is not empty.
                                  datasetId = usernum ;
                                  cnt = 0 ;
                              }
                              catch (System.Exception)
                              {
                                  cnt-- ;
                                  if ( cnt <= 0 )
                                      throw ;
                                  Sleep( GetRandom( 100 ) ) ;
                                  datasetId = 0 ;
                              }
                          }
                      }
                      catch (System.Exception)
                      {
                          datasetId = 0 ;
                      }
                  }
              }
              //table_registry
              try
              {
                  // Command 45 gives the current highest table-registry id in the field named by
                  // command 216. The open is inside the try, so the finally closes cursor 0 even
                  // if the open failed.
                  oGisDb.sqlQueryOpen( getCmd(  45 ) , 0 ) ;
                  try
                  {
                      usernum = VarToInt32( oGisDb.sqlQueryGetField(
                                               getCmd( 216 ) ,
                                               0
                                            )
                                          ) ;
                  }
                  catch (System.Exception)
                  {
                      usernum = 0 ;
                  }
              }
              finally
              {
                  oGisDb.sqlQueryClose( 0 ) ;
              }

              // Table-registry allocation with the same nine-attempt, max+1 pattern. Every variant
              // passes the same fixed class identifier string. Only the catalog form and the
              // dataset reference differ.
              try
              {
                  cnt = 9 ;
                  while ( cnt > 0 )
                  {
                      try
                      {
                          ++usernum ;
                          // Without a dataset the reference column gets a NULL literal. Otherwise
                          // it gets datasetId as text, which is 0 when no dataset row was created
                          // in this call.
                          if ( IsStringEmpty( nameDataset ) )
                          {
                              if ( oGisDb.IsMsSql )
                                  oGisDb.sqlExec(
                                      Format(
                                          getCmd( 115 ) ,
                                          usernum           ,
                                          "'" + strCatalog + "'" ,
                                          strSchema         ,
                                          strName           ,
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}" ,
                                          "NULL"
                                      )
                                  ) ;
                              else
                                  oGisDb.sqlExec(
                                      Format(
                                          getCmd( 115 ) ,
                                          usernum           ,
                                          "NULL"            ,
                                          strSchema         ,
                                          strName           ,
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}" ,
                                          "NULL"
                                      )
                                  ) ;
                          }
                          else
                              if ( oGisDb.IsMsSql )
                                  oGisDb.sqlExec(
                                      Format(
                                          getCmd( 115 ) ,
                                          usernum           ,
                                          "'" + strCatalog + "'" ,
                                          strSchema         ,
                                          strName           ,
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}" ,
                                           IntToStr( datasetId )
                                      )
                                  ) ;
                              else
                                  oGisDb.sqlExec(
                                      Format(
                                          getCmd( 115 ) ,
                                          usernum           ,
                                          "NULL"            ,
                                          strSchema         ,
                                          strName           ,
                                          "{52353152-891A-11D0-BEC6-00805F7C4268}" ,
                                          IntToStr( datasetId )
                                      )
                                  ) ;

                          // layersId is the table-registry id just inserted. It is the only link
                          // between that row and the column row written next.
                          layersId = usernum ;
                          cnt = 0 ;
                      }
                      catch (System.Exception)
                      {
                          cnt-- ;
                          if ( cnt <= 0 )
                              throw ;
                          Sleep( GetRandom( 100 ) ) ;
                          layersId = 0 ;
                      }
                  }
              }
              catch (System.Exception)
              {
                  layersId = 0 ;
              }

              // A second count derived from the numeric value of _type for the column metadata
              // row. 0x4 and 0x8 both give 1, 0x10 gives 3, 0x20 gives 4, and any other type gives
              // 0.
              switch ( (int)_type )
              {
                  case 0x4  : cnt =  1 ; break ;
                  case 0x8  : cnt =  1 ; break ;
                  case 0x10 : cnt =  3 ; break ;
                  case 0x20 : cnt =  4 ; break ;
                  default   : cnt =  0 ; break ;
              }

              try
              {
                  // Writes the shape column row for layersId with command 116. It also runs when
                  // layersId is 0 after a failed allocation, and any failure is ignored.
                  oGisDb.sqlExec(
                      Format(
                          getCmd( 116 ) ,
                          layersId          ,
                          1                 ,
                          cnt               ,
                          getCmd( 213 )
                      )
                  ) ;
              }
              catch (System.Exception)
              {}

              // Recommended views

              try
              {
                  // Two command 117 rows are written: one for the column named by command 211 with
                  // flags 1,0,0, and one for the shape column with 1,0,1. Both statements share
                  // one try, so if the first throws the second is skipped.
                  if ( IsStringEmpty( strCatalog ) )
                  {
                      oGisDb.sqlExec(
                          Format( getCmd( 117 ) ,
                                  getCmd( 211 ) ,
                                  getCmd( 211 ) ,
                                  getCmd( 211 ) ,
                                  1             ,
                                  0             ,
                                  0             ,
                                  strCatalog    ,
                                  strSchema     ,
                                  strName
                                )
                      ) ;
                      oGisDb.sqlExec(
                          Format( getCmd( 117 ) ,
                                  getCmd( 213 ) ,
                                  getCmd( 213 ) ,
                                  getCmd( 213 ) ,
                                  1             ,
                                  0             ,
                                  1             ,
                                  strCatalog    ,
                                  strSchema     ,
                                  strName
                                )
                      ) ;
                  }
                  else
                  {
                      // A non-empty catalog is wrapped by command 197 before it is used as the
                      // qualifier, as in the dataset lookup at the top.
                      oGisDb.sqlExec(
                          Format( getCmd( 117 ) ,
                                  getCmd( 211 ) ,
                                  getCmd( 211 ) ,
                                  getCmd( 211 ) ,
                                  1             ,
                                  0             ,
                                  0             ,
                                  Format(
                                     getCmd( 197) ,
                                     strCatalog
                                  ) ,
                                  strSchema     ,
                                  strName
                                )
                      ) ;
                      oGisDb.sqlExec(
                          Format( getCmd( 117 ) ,
                                  getCmd( 213 ) ,
                                  getCmd( 213 ) ,
                                  getCmd( 213 ) ,
                                  1             ,
                                  0             ,
                                  1             ,
                                  Format(
                                     getCmd( 197) ,
                                     strCatalog
                                  ) ,
                                  strSchema     ,
                                  strName
                                )
                      ) ;
                  }
              }
              catch (System.Exception)
              {}
            } // if isNewVersion

          } // try
          catch (System.Exception)
          {}

        // layer_statistics
        try
        {
            // Two statistics rows are written with command 113. The first describes the column
            // named by command 211 with fixed values. The second describes the shape column with
            // outtype and layerId. Both share one try, so a failure of the first skips the second.
            if ( oGisDb.IsMsSql )
                oGisDb.sqlExec(
                    Format(
                        getCmd( 113 ) ,
                        "'" + strCatalog + "'," ,
                        strName ,
                        strSchema ,
                        getCmd( 211 ) ,
                        2 ,
                        "10" ,
                        "NULL" ,
                        "NULL" ,
                        3 ,
                        "NULL"
                    )
                ) ;
            else
                oGisDb.sqlExec(
                    Format(
                        getCmd( 113 ) ,
                        strCatalog ,
                        strName ,
                        strSchema ,
                        getCmd( 211 ) ,
                        2 ,
                        "10" ,
                        "NULL" ,
                        "NULL" ,
                        3 ,
                        "NULL"
                    )
                ) ;

            // outtype is reused here as the shape storage type in the statistics row. SdeGeometry,
            // SdeGeography and SdeSdoGeometry share one code, and any unrecognised storage gives
            // 0.
            if ( storageName == UpperCase( "SdeBinary" ) )
                outtype = 0x10004 ;
            else
                if ( storageName == UpperCase( "SdeOgcWkb" ) )
                    outtype = 0x4 ;
                else
                    if ( storageName == UpperCase( "SdeLob" ) )
                        outtype = 0x40004 ;
                    else
                        if ( storageName == UpperCase( "SdeStGeometry" ) )
                            outtype = 0x8004 ;
                        else
                            if ( ( storageName == UpperCase( "SdeGeometry" ) )
                                 ||
                                 ( storageName == UpperCase( "SdeGeography" ) )
                                 ||
                                 ( storageName == UpperCase( "SdeSdoGeometry" ) )
                               )
                                outtype = 0x20004 ;
                            else
                                outtype = 0x0 ;

            // The statistics row ties the shape column to layerId. If layer registration failed
            // earlier, it carries 0 as the layer id.
            if ( oGisDb.IsMsSql )
                oGisDb.sqlExec(
                    Format(
                        getCmd( 113 ) ,
                        "'" + strCatalog + "'," ,       // database
                        strName ,                       // table name
                        strSchema ,                     // schema name
                        getCmd( 213 ) ,                 // SHAPE
                        8 ,                             // num of feature
                        "NULL" ,                        // max fid
                        "NULL" ,                        // min fid
                        "NULL" ,                        // envelope: Oracle only
                        outtype ,                       // type of shape
                        IntToStr( layerId )             // layer id
                    )
                ) ;
            else
                oGisDb.sqlExec(
                    Format(
                        getCmd( 113 ) ,
                        strCatalog  ,                   // database
                        strName     ,                   // table name
                        strSchema   ,                   // schema name
                        getCmd( 213 ) ,                 // SHAPE
                        8 ,                             // num of feature
                        "NULL" ,                        // max fid
                        "NULL" ,                        // min fid
                        "NULL" ,                        // envelope: Oracle only
                        outtype ,                       // type of shape
                        IntToStr( layerId )             // layer id
                    )
                ) ;
        }
        catch (System.Exception)
        {}

        // ddl's
        oGisDb.sqlTransactRestructStart() ;
        // Every DDL statement below has its own catch, so one failed statement does not stop the
        // rest. The finally commits the restructuring transaction opened just above however this
        // block ends.
        try
        {
            // SQL Server has two layouts. Geometry and geography storage create the feature table
            // with a native spatial column plus two statements keyed by layerId. The other
            // storages create separate geometry and index tables named from layerId, plus the
            // feature table, and link them together.
            if ( oGisDb.IsMsSql )
            {
                if ( ( storageName == UpperCase( "SdeGeometry" ) ) ||
                     ( storageName == UpperCase( "SdeGeography" ) )
                     )
                {
                    try
                    {
                        // Creates the feature table with the nmgeo column type. It passes layerId
                        // and csId, and csId may be the placeholder value set when the
                        // coordinate-system lookup found no row.
                        oGisDb.sqlExec( Format( getCmd( 3 ) ,
                                                TableFeatures ,
                                                nmgeo ,
                                                nameTableFeatures ,
                                                layerId ,
                                                csId
                                               )
                        ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // Commands 17 and 18 each receive the schema and layerId twice. They run
                        // in separate try blocks, so either can fail without blocking the other.
                        oGisDb.sqlExec( Format( getCmd( 17 ) ,
                                                strSchema,
                                                layerId ,
                                                layerId
                                               ) );
                    }
                    catch (System.Exception) {}

                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 18 ) ,
                                                strSchema,
                                                layerId ,
                                                layerId
                                               ) );
                    }
                    catch (System.Exception) {}
                }
                else
                {
                    try
                    {
                        // Creates the geometry table. Its two indexes below are named from
                        // nameTableGeometry; for example, layer 12 gives f12_area_ix2 and
                        // f12_len_ix3, on the columns named by commands 223 and 224.
                        oGisDb.sqlExec( Format( getCmd( 2 ) ,
                                                TableGeometry ,
                                                nameTableGeometry
                                               ) ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 245 ) ,
                                                nameTableGeometry  + "_area_ix2",
                                                TableGeometry ,
                                                getCmd( 223 )
                                               ) ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 245 ) ,
                                                nameTableGeometry  + "_len_ix3",
                                                TableGeometry ,
                                                getCmd( 224 )
                                               ) ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // The index table is created by command 15 in the newer layout and command
                        // 14 in the older one. Its secondary index on the columns named by command
                        // 218 follows.
                        if ( isNewVersion )
                            oGisDb.sqlExec( Format( getCmd( 15 ) ,
                                            TableIndex ,
                                            nameTableIndex
                                           )
                                 ) ;
                        else
                            oGisDb.sqlExec( Format( getCmd( 14 ) ,
                                            TableIndex ,
                                            nameTableIndex
                                           )
                                 ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 245 ) ,
                                                nameTableIndex  + "_ix2",
                                                TableIndex ,
                                                getCmd( 218 )
                                               ) ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // Creates the feature table and then a statement that combines the
                        // feature, geometry and index tables around nameColumnFeaIdx for this
                        // layerId. Both commands share one try, so if the table creation throws,
                        // the second statement is not run.
                        if ( isNewVersion )
                        {
                            oGisDb.sqlExec( Format( getCmd( 6 ) ,
                                                    TableFeatures
                                                   )
                                 ) ;

                            oGisDb.sqlExec( Format( getCmd( 12 ) ,
                                                    getSchemaName( 1 ) ,
                                                    layerId ,
                                                    TableFeatures ,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    TableGeometry ,
                                                    TableGeometry ,
                                                    nameColumnFeaIdx,
                                                    TableIndex ,
                                                    TableIndex ,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    TableGeometry ,
                                                    TableGeometry ,
                                                    nameColumnFeaIdx,
                                                    TableIndex ,
                                                    TableIndex ,
                                                    nameColumnFeaIdx
                                                   )
                            		) ;
                        }
                        else
                        {
                            oGisDb.sqlExec( Format( getCmd( 5 ) ,
                                                    TableFeatures
                                                   )
                                 ) ;

                            oGisDb.sqlExec( Format( getCmd( 11 ) ,
                                                    getSchemaName( 1 ) ,
                                                    layerId ,
                                                    TableFeatures ,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    TableFeatures,
                                                    TableFeatures,
                                                    nameColumnFeaIdx,
                                                    TableIndex ,
                                                    TableIndex ,
                                                    nameColumnFeaIdx,
                                                    TableGeometry ,
                                                    TableFeatures,
                                                    nameTableFeatures ,
                                                    TableFeatures,
                                                    TableFeatures,
                                                    TableIndex ,
                                                    TableIndex
                                                   )
                            		) ;
                        }
                    }
                    catch (System.Exception) {}

                    // Command 10 receives the schema, layerId, the feature table name and
                    // nameColumnFeaIdx. It runs in the newer and the older layout alike.
                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 10 ) ,
                                                getSchemaName( 1 ) ,
                                                layerId ,
                                                TableFeatures ,
                                                nameTableFeatures ,
                                                nameTableFeatures ,
                                                nameColumnFeaIdx,
                                                nameColumnFeaIdx
                                               )
                        ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // The newer layout indexes the shape column as a<layerId>_ix1 and adds
                        // R<registryId>_SDE_ROWID_UK on the column named by command 211. The older
                        // layout creates only the a<layerId>_ix1 index, on the column named by
                        // command 217.
                        if ( isNewVersion )
                        {
                            oGisDb.sqlExec( Format( getCmd( 245 ) ,
                                                    "a" + IntToStr( layerId) + "_ix1",
                                                    TableFeatures ,
                                                    getCmd( 213 )
                                                   )
                            ) ;
                            oGisDb.sqlExec( Format( getCmd( 246 ) ,
                                                    "R" + IntToStr( registryId) + "_SDE_ROWID_UK",
                                                    TableFeatures ,
                                                    getCmd( 211 )
                                                   )
                            ) ;
                        }
                        else
                        {
                            oGisDb.sqlExec( Format( getCmd( 245 ) ,
                                                    "a" + IntToStr( layerId) + "_ix1",
                                                    TableFeatures ,
                                                    getCmd( 217 )
                                                   )
                            ) ;
                        }
                    }
                    catch (System.Exception) {}
                }
            }
            else
                if ( storageName == UpperCase( "SdeSdoGeometry" ) )
                {
                    // Oracle SdeSdoGeometry storage keeps geometry in the feature table itself.
                    // Only that table, its metadata row, a spatial index and the row-id constraint
                    // are created.
                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 8 ) ,
                                                TableFeatures
                                               )
                        ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // Two-dimensional layers use tolerance 0.005 and no extra dimension
                        // fragment. Other layers use 0.002 and append a fragment built by command
                        // 122 for the range -100000 to 100000 with that tolerance.
                        if ( FDimension == 2 )
                        {
                            grid = 0.005 ;
                            wkt  = "" ;
                        }
                        else
                        {
                            grid = 0.002 ;
                            wkt  =  Format(
                                    getCmd( 122 ) ,
                                    DotFloatToStr( -100000 ) ,
                                    DotFloatToStr( 100000 )  ,
                                    DotFloatToStr( grid )
                                   ) ;
                        }

                        try
                        {
                            // The metadata row bounds X and Y by the sample extent passed in as
                            // _extent and uses getSRID() as the reference id. If command 120
                            // fails, command 121 repeats the insert with strSchema as an added
                            // first argument.
                            oGisDb.sqlExec(
                                Format(
                                    getCmd( 120 ) ,
                                    nameTableFeatures,
                                    nameColumnGeometry,
                                    DotFloatToStr( _extent.XMin ),
                                    DotFloatToStr( _extent.XMax ),
                                    DotFloatToStr( grid ),
                                    DotFloatToStr( _extent.YMin ),
                                    DotFloatToStr( _extent.YMax ),
                                    DotFloatToStr( grid ),
                                    wkt,
                                    getSRID()
                                )
                            ) ;
                        }
                        catch (System.Exception)
                        {
                            oGisDb.sqlExec(
                                Format(
                                    getCmd( 121 ) ,
                                    strSchema ,
                                    nameTableFeatures,
                                    nameColumnGeometry,
                                    DotFloatToStr( _extent.XMin ),
                                    DotFloatToStr( _extent.XMax ),
                                    DotFloatToStr( grid ),
                                    DotFloatToStr( _extent.YMin ),
                                    DotFloatToStr( _extent.YMax ),
                                    DotFloatToStr( grid ),
                                    wkt,
                                    getSRID()
                                )
                            ) ;
                        }
                    }
                    catch (System.Exception) {}

                    try
                    {
                        // Upper-case names are used on this path. For example, layer 12 and
                        // registry 7 give A12_IX1 on nameColumnGeometry and R7_SDE_ROWID_UK on the
                        // column named by command 211.
                        oGisDb.sqlExec( Format( getCmd( 247 ) ,
                                                "A" + IntToStr( layerId) + "_IX1",
                                                TableFeatures ,
                                                nameColumnGeometry
                                               )
                        ) ;
                    }
                    catch (System.Exception) {}

                    try
                    {
                        oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                "R" + IntToStr( registryId) + "_SDE_ROWID_UK",
                                                TableFeatures ,
                                                getCmd( 211 )
                                               )
                        ) ;
                    }
                    catch (System.Exception) {}
                }
                else
                    if ( storageName == UpperCase( "SdeStGeometry" ) )
                    {
                        // SdeStGeometry storage creates only the feature table and the row-id
                        // constraint. On this path the constraint name is prefixed with strSchema
                        // and a dot.
                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 7 ) ,
                                                    TableFeatures
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                    strSchema + ".R" + IntToStr( registryId) + "_SDE_ROWID_UK",
                                                    TableFeatures ,
                                                    getCmd( 211 )
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}
                    }
                    else
                    {
                        // The default path for other databases creates the geometry table from
                        // command 4 with nameTableGeometry, plus a unique index named <geometry
                        // table>_UK1 on the columns named by command 219.
                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 4 ) ,
                                                    TableGeometry ,
                                                    nameTableGeometry ,
                                                    nameTableGeometry ,
                                                    TableGeometry
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                    nameTableGeometry + "_UK1",
                                                    TableGeometry ,
                                                    getCmd( 219 )
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        // Index table
                        try
                        {
                            // Creates the index table. Its two indexes are named from TableIndex
                            // rather than nameTableIndex: _IX1 covers a fixed column list, and
                            // _IX2 covers the columns named by command 218.
                            oGisDb.sqlExec( Format( getCmd( 16 ) ,
                                                    TableIndex ,
                                                    nameTableIndex
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                    TableIndex + "_IX1",
                                                    TableIndex ,
                                                    "GX, GY, EMAXX, EMAXY, EMINX, EMINY, SP_FID"
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 248 ) ,
                                                    TableIndex + "_IX2",
                                                    TableIndex ,
                                                    getCmd( 218 )
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        // Feature table
                        try
                        {
                            // Creates the feature table linked to layerId and the geometry table,
                            // then runs command 13, which combines the feature, geometry and index
                            // tables. Both share one try, so a failed table creation also skips
                            // command 13.
                            oGisDb.sqlExec( Format( getCmd( 9 ) ,
                                                    TableFeatures ,    // Feature table name
                                                    layerId ,          // Layer register id
                                                    TableGeometry      // Geometry table name
                                                   )
                            ) ;

                            oGisDb.sqlExec( Format( getCmd( 13 ) ,
                                                    getSchemaName( 1 ) ,
                                                    layerId ,
                                                    nameColumnFeaIdx,
                                                    TableFeatures ,
                                                    TableGeometry ,
                                                    TableGeometry ,
                                                    nameColumnFeaIdx,
                                                    TableIndex ,
                                                    TableIndex ,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    TableGeometry ,
                                                    TableGeometry ,
                                                    nameColumnFeaIdx,
                                                    TableIndex ,
                                                    TableIndex ,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx,
                                                    nameColumnFeaIdx
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            // Adds the shape-column index A<layerId>_IX1 and the row-id constraint
                            // R<registryId>_SDE_ROWID_UK. Each is in its own try, so either can
                            // fail on its own.
                            oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                    "A" + IntToStr( layerId) + "_IX1",
                                                    TableFeatures ,
                                                    getCmd( 213 )
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}

                        try
                        {
                            oGisDb.sqlExec( Format( getCmd( 249 ) ,
                                                    "R" + IntToStr( registryId) + "_SDE_ROWID_UK",
                                                    TableFeatures ,
                                                    getCmd( 211 )
                                                   )
                            ) ;
                        }
                        catch (System.Exception) {}
                    }
            } // if ddl's
            finally
            {
                // The commit runs even if a statement escaped the individual catches. Every DDL
                // statement above therefore ends up in one restructuring transaction.
                oGisDb.sqlTransactRestructCommit() ;
            }
        } // macroTableCreate
    }
}
