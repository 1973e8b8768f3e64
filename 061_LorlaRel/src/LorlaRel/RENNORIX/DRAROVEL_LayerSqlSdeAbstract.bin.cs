/*
 * Writes vector features from another layer into SDE database tables and keeps those tables up to
 * date. An import drops and rebuilds the storage before copying. A merge appends to the existing
 * tables, and a save writes only the modified in-memory items. Each write path connects, opens an
 * update session and sends each accepted shape through macroShapeUpdate while widening Extent,
 * then records the extent with macroMasterUpdate (in SaveData only if a shape was written) before
 * closing the session. RebuildSpatialIndex checks up to three grid sizes, assigns each shape to
 * one grid level and stores the sizes in metadata. The other methods look up shapes and uids
 * through the shared cursors under a thread lock, list the layers in the database, and supply
 * scale and column-metadata helpers.
 */
using System;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract : DRAROVEL_LayerVectorSqlAbstract
    {
        #region ImportLayerEx

        /// <inheritdoc/>
        override public void ImportLayerEx(
          DRAROVEL_LayerVector _layer ,
          DRAROVEL_Extent      _extent,
          DRAROVEL_ShapeType   _type  ,
          string           _scope ,
          DRAROVEL_Shape       _shape ,
          string           _de9im,
          Boolean          _truncated
        )
        {
          // A read-only layer or a null source returns before the busy state is raised, so no
          // RaiseBusyRelease is needed on these paths.
          if ( IsReadOnly ) return ;
          if ( _layer == null ) return ;

          int               iCodePage = 0 ;
          DRAROVEL_Shape        sSrc, sDst ;
          DRAROVEL_ShapeType    lT ;
          Boolean           isWholeWorld ;
          UInt32            records_count   = 0 ;
          // Taken before the loop so that progress reports compare each source uid with the
          // source's highest uid.
          Int64             last_uid        = _layer.GetLastUid() ;
          Boolean           abort           = false;
          Boolean           unsupported     = false;

          // The target extent starts as the source's extent and keeps it if no shape passes the
          // filters in the loop below.
          Extent = _layer.Extent ;

          // An Unknown type falls back to the source's default type; if that default is itself
          // Unknown, every shape type passes the type test in the loop.
          lT = _type ;
          isWholeWorld = true ;
          if ( lT == DRAROVEL_ShapeType.Unknown )
            lT      = _layer.DefaultShapeType   ;
          RaiseBusyPrepare( _layer, Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                            new object[] { Name }
                                          )
                          ) ;

          // Saved because the import clears the view twice, and the outer finally block restores
          // it before reopening the layer.
          String save_viewFeatures = FViewFeatures ;

          try 
          {
            // try drop table to speed up processing
            try 
            {
              macroConnect();

              // Only the listed storage formats support import for each database and provider. Any
              // other format raises the error, which the surrounding catch passes on, so the
              // import stops before Build.
              if( ( oGisDb.IsMsSql && storageName != UpperCase("SdeBinary")  &&
                    storageName != UpperCase("SdeOgcWkb") && storageName != UpperCase("SdeGeometry") &&
                    storageName != UpperCase("SdeGeography")) ||
              ( ( oGisDb.IsOracle && !enabledOciProvider() && storageName != UpperCase("SdeBinary")) &&
                storageName != UpperCase("SdeOgcWkb") && storageName != UpperCase("SdeLob") ) ||
              ( ( oGisDb.IsOracle && enabledOciProvider() &&  storageName != UpperCase("SdeLob") &&
                  storageName != UpperCase("SdeOgcWkb") ) &&
                  storageName != UpperCase("SdeStGeometry") && storageName != UpperCase("SdeSdoGeometry"))
                )
              {
                unsupported = true ;
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNIMPLEMENTED ), "" , 0 ) ;
              }

              // Failures of the connect, drop or disconnect steps, other than the format check,
              // are swallowed, so a table that does not exist yet does not stop the import.
              macroTableDrop();

              macroDisconnect();
            }
            catch( Exception)
            {
              if ( unsupported ) throw ;
            }
            ViewFeatures = "";
            // Recreates the storage from the source's extent, the resolved shape type and the
            // source's default dimension, with the view cleared.
            Build( Path, _layer.Extent, lT, _layer.DefaultDimension );

            macroConnect();

            // The source dimension is added to the supported set and made the default, and the
            // flags and coordinate count below derive from it. Example: XYM sets only hasMeasure
            // and gives FDimension 3; XYZM sets both flags and gives 4.
            SupportedDimensions |= _layer.DefaultDimension ;
            DefaultDimension = _layer.DefaultDimension ;
            if (DefaultDimension == DRAROVEL_DimensionType.XYZM)
            {
                hasElevation = true;
                hasMeasure = true;
            }
            else if(DefaultDimension == DRAROVEL_DimensionType.XYZ)
                hasElevation = true;
            else if(DefaultDimension == DRAROVEL_DimensionType.XYM)
                hasMeasure = true;
            else
            {
                hasElevation = false;
                hasMeasure = false;
            }

            // A dimension other than the four listed leaves FDimension as it was.
            switch (DefaultDimension)
            {
                case DRAROVEL_DimensionType.XY:
                    FDimension = 2;
                    break;
                case DRAROVEL_DimensionType.XYZ:
                case DRAROVEL_DimensionType.XYM:
                    FDimension = 3;
                    break;
                case DRAROVEL_DimensionType.XYZM:
                    FDimension = 4;
                    break;
            }

            // Runs before the loop, where every shape is prepared for export against CS.
            prepareInternalCS( _layer , lT );

            ViewFeatures = "";
            Fields.Clear ();
            // Fields are cleared first, so the imported structure comes from the source alone.
            ImportStructure( _layer ) ;
            try
            {
              iCodePage = StrToInt( getCmd( 155 ) ) ;
            }
            catch (Exception)
            { // Optional provider command. If command is not provided constants are used.
              iCodePage = 16;
            }
            PrepareExportFieldNames( iCodePage ) ;

            // remove if exist and create field table
            macroTableAlter( this ) ;

            // Field definitions are exported after the table alteration and before the update
            // session opens.
            ExportStructureToFLD() ;

            // The update session and batch mode cover the whole loop; the finally block below ends
            // both even when the loop throws or is aborted.
            macroUpdateStart() ;
            macroBeginBatchMode();
            try
            {
              foreach ( DRAROVEL_Shape sS in _layer.Loop( _extent, _scope, _shape, _de9im ) )
              {
                sSrc = sS ;
                // PrepareExportShape may return the source shape itself, a separate object or
                // null. Null results are skipped, and only a separate object is freed afterwards.
                sDst = sSrc.PrepareExportShape(CS, _extent, _truncated, true) ;

                if ( sDst != null )
                {
                 try
                 {
                   if ( !sDst.IsDeleted )
                   {
                     // Deleted shapes and shapes of another type are not written, but they still
                     // count toward progress.
                     if ( ( sDst.ShapeType == lT ) || ( lT == DRAROVEL_ShapeType.Unknown ) )
                     {
                       // The first written shape replaces the starting extent and each later one
                       // widens it with GisMaxExtent, so the final extent covers every written
                       // shape.
                       if( isWholeWorld )
                       {
                         Extent = sDst.Extent ;
                         isWholeWorld = false ;
                       }
                       else
                       {
                         Extent = GisMaxExtent( Extent, sDst.Extent ) ;
                       }
                       macroShapeUpdate( sDst, true );
                     }
                   }
                 }
                 finally
                 {
                  // The reference comparison means the source shape itself is never freed here.
                  if ( sSrc != sDst )
                  {
                    object obj = sDst ;
                    FreeObject( ref obj ) ;
                  }
                 }
                }

                // Checked before the increment, so progress is reported at the 2nd, 102nd, 202nd
                // and later shapes. A true result from RaiseBusyShake stops the loop, and the
                // finally block still writes the extent gathered so far.
                if( ( records_count % 100 ) == 1 )
                {
                  abort = RaiseBusyShake( _layer, sS.Uid, last_uid );
                  if (abort) break;
                }
                records_count++ ;
              }
            }
            finally
            {
              // Runs even after an abort or an exception, recording the gathered extent and type
              // before the session and batch mode close.
              macroMasterUpdate( Extent, lT, "", DRAROVEL_DimensionType.XY);
              macroUpdateEnd() ;
              macroEndBatchMode();
              FIsModified = false;
            }
          }
          finally
          {

            // Errors while disconnecting and reopening are ignored, so RaiseBusyRelease below runs
            // in every case.
            try
            {
              macroDisconnect();
              Items.Clear();
              Fields.Clear();

              FIsModified = false;

              // Clearing FIsOpened and restoring the saved view lets Open reopen the layer from
              // its tables with the original view setting.
              FIsOpened = false ;
              ViewFeatures = save_viewFeatures;
              Open() ;
            }
            catch( Exception)
            {
            }

            RaiseBusyRelease( _layer );
          }
        }
        #endregion

        #region MergeLayerEx

        /// <inheritdoc/>
        override public void MergeLayerEx(
          DRAROVEL_LayerVector _layer ,
          DRAROVEL_Extent      _extent,
          DRAROVEL_ShapeType   _type  ,
          string           _scope ,
          DRAROVEL_Shape       _shape ,
          string          _de9im ,
          Boolean          _truncated ,
          Boolean          _restrict
          )
        {
          int               iCodePage = 0 ;
          if ( IsReadOnly ) return ;
          if ( _layer == null ) return ;
          DRAROVEL_Shape        sSrc, sDst ;
          DRAROVEL_ShapeType    lT ;
          Boolean           isWholeWorld ;
          UInt32            records_count   = 0 ;
          Int64             last_uid ;
          Boolean           abort           = false;

          // Appends to the existing tables rather than rebuilding them: there is no drop and no
          // Build. It connects before the format check; on MS SQL only SdeBinary is accepted, and
          // the error is raised before the busy state starts.
          macroConnect();

          if( oGisDb.IsMsSql && storageName != UpperCase("SdeBinary") )
            throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNIMPLEMENTED ), "" , 0 ) ;

          last_uid = _layer.GetLastUid() ;

          Extent = Extent ;

          // If the current extent is the whole world, the first written shape replaces it;
          // otherwise each written shape only widens the existing extent.
          isWholeWorld = GisIsWholeWorld( Extent ) ;

          records_count = 0 ;

          lT = _type ;
          RaiseBusyPrepare( _layer, Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                            new object[] { Name }
                                          )
                          ) ;
          try
          {
            try
            {
              iCodePage = StrToInt( getCmd( 155 ) ) ;
            }
            catch (Exception)
            { // Optional provider command. If command is not provided constants are used.
              iCodePage = 16;
            }
            PrepareExportFieldNames( iCodePage ) ;
            // The source prepares its export names with the same value; the second argument is
            // false only when a layer merges into itself.
            _layer.PrepareExportFieldNames( iCodePage, (this!=_layer) ) ;
            MergeStructure( _layer, _restrict, true ) ;

            macroUpdateStart();
            try
            {
              foreach ( DRAROVEL_Shape sS in _layer.Loop(_extent, _scope, _shape, _de9im) )
              {
                sSrc = sS ;
                // Same handling as in the import: null results are skipped, deleted or mismatched
                // shapes are not written, and a separately prepared object is freed after use.
                sDst = sSrc.PrepareExportShape(CS, _extent, _truncated, true) ;

                if ( sDst != null )
                {
                  try
                  {
                    if ( !sDst.IsDeleted )
                    {
                      if ( ( sDst.ShapeType == lT ) ||
                           ( lT == DRAROVEL_ShapeType.Unknown )
                         )
                      {
                        if( isWholeWorld )
                        {
                          Extent = sDst.Extent ;
                          isWholeWorld = false ;
                        }
                        else
                        {
                          Extent = GisMaxExtent( Extent, sDst.Extent ) ;
                        }
                        macroShapeUpdate( sDst, true ) ;
                      }
                    }
                  }
                  finally
                  {
                    if ( sSrc != sDst )
                    {
                      object obj = sDst ;
                      FreeObject( ref obj ) ;
                    }
                  }
                }


                // Same progress rule as in ImportLayerEx: the check fires when the count before
                // the increment is 1, 101, 201 and so on.
                if( ( records_count % 100 ) == 1 )
                {
                    abort = RaiseBusyShake( _layer, sS.Uid, last_uid );
                    if (abort) break;
                }
                records_count++ ;
              }
            }
            finally
            {
              // Unlike the import, the table name is passed here, and since no batch mode was
              // opened only the update session is closed.
              macroMasterUpdate( Extent, lT, Table, DRAROVEL_DimensionType.XY);
              macroUpdateEnd() ;
              FIsModified = false;
            }
          }
          finally
          {
            RaiseBusyRelease( _layer );
          }
        }
        #endregion

        #region RebuildSpatialIndex

        /// <inheritdoc/>
        public void RebuildSpatialIndex(
          double _gridSize1,
          double _gridSize2,
          double _gridSize3
        )
        {
          if (IsReadOnly) return;

          // The sizes describe up to three grid levels. The first must be positive and the others
          // zero or more, a third level needs a second, and each level in use must be at least
          // three times the one before. Example: 10, 30, 90 passes; 10, 20, 0 returns because 20 /
          // 10 is 2; 10, 0, 50 returns because the second level is missing.
          if (!((_gridSize1 > 0) && (_gridSize2 >= 0) && (_gridSize3 >= 0)) ) return;

          if ((_gridSize1 > 0) && (_gridSize2 == 0) &&
              (_gridSize3 > 0))
            return;
          if (((_gridSize2 > 0) && (_gridSize2 / _gridSize1 < 3)) ||
              ((_gridSize3 > 0) && (_gridSize3 / _gridSize2 < 3)) )
            return;

          // Called before the comparison with the current idxGridSize values, so a request equal
          // to them returns without work.
          macroInitSetUp();

          if( ( _gridSize1 == idxGridSize1 ) &&
              ( _gridSize2 == idxGridSize2 ) && (_gridSize3 == idxGridSize3))

              return;

          // Only the listed storage formats can rebuild the index for each database; any other
          // format raises the error.
          if( ( oGisDb.IsMsSql && storageName != UpperCase("SdeBinary") &&
                storageName != UpperCase("SdeOgcWkb")) ||
              ( oGisDb.IsOracle && storageName != UpperCase("SdeBinary") &&
                storageName != UpperCase("SdeOgcWkb") && storageName != UpperCase("SdeLob") &&
                storageName != UpperCase("SdeStGeometry"))
            )

            throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNIMPLEMENTED ), "" , 0 ) ;
          // For SdeStGeometry, two commands run with an index name built from the schema and
          // layerId, followed by the sizes and authSrId. Errors are ignored, and the method
          // returns without the per-shape walk or the metadata updates below.
          if (storageName == UpperCase("SdeStGeometry"))
          {
              try
              {
                  oGisDb.sqlExec(Format(getCmd(20),
                                   new object[] { strSchema + ".A" + IntToStr(layerId) + "_IX1" }));
                  oGisDb.sqlExec(Format(getCmd(250),
                                 new object[] { strSchema + ".A" + IntToStr(layerId) + "_IX1",
                                 TableFeatures, _gridSize1, _gridSize2, _gridSize3, authSrId }));
              }
              catch (Exception)
              { }
            return;
            }

          Int32 records_count = 0 ;
          Int64 last_uid        = GetLastUid() ;
          Boolean abort         = false;

          macroUpdateStart();
          try
          {
            // Joins are disabled for the walk and re-enabled in the finally block. A command on
            // TableIndex runs before the cursor opens over the whole world.
            cursorSql[0].disableJoin = true;
            //delete non valid records in table
            oGisDb.sqlExec(Format(getCmd(86), new object[] { TableIndex }));
            cursorFirst( 0 , false , GisWholeWorld() , "", null, "" , true ) ;
            while ( !cursorEof(0) )
            {
              try
              {
                // Each shape goes to the first level at which indexRecordsCount gives at most 4
                // records, or to the last level given, and each level passes its own constant.
                // Example with sizes 10 and 30: a shape needing 6 records at size 10 is indexed at
                // 30; with a second size of 0 it always uses 10.
                if (cursorShape(0) != null && !cursorShape(0).IsDeleted)
                {
                  Int64 uidXX = cursorShape(0).Uid;
                  DRAROVEL_Shape shapeXX = cursorShape(0);
                  if (_gridSize1 > 0 && (_gridSize2 == 0 || (_gridSize2 > 0 && indexRecordsCount(shapeXX, _gridSize1) <= 4)))
                  {
                    macroShapeIndexUpdate(uidXX, shapeXX, _gridSize1, 0);
                  }
                  else if (_gridSize2 > 0 && (_gridSize3 == 0 || (_gridSize3 > 0 && indexRecordsCount(shapeXX, _gridSize2) <= 4)))
                  {
                    macroShapeIndexUpdate(uidXX, shapeXX, _gridSize2, 0x1000000);
                  }
                  else if (_gridSize3 > 0)
                  {
                    macroShapeIndexUpdate(uidXX, shapeXX, _gridSize3, 0x2000000);
                  }
                }

                // Counted after each record, null or deleted ones included, so progress is
                // reported at records 1, 101, 201 and so on. cursorNext in the finally block still
                // runs when the loop breaks.
                records_count++ ;
                if( ( records_count % 100 ) == 1 )
                {
                  abort = RaiseBusyShake( this, cursorShape(0).Uid, last_uid );
                  if (abort) break;
                }
              }
              finally
              {
                cursorNext( 0 ) ;
              }
            }
            // The new sizes are recorded only after the walk finishes without an abort or an
            // exception. They are then written to the metadata below.
            if ( !abort )
            {
              idxGridSize1     = _gridSize1 ;
              idxGridSize2     = _gridSize2 ;
              idxGridSize3     = _gridSize3 ;
            }
          }
          finally
          {
            macroUpdateEnd();
            cursorSql[0].disableJoin = false;
          }

          // The sizes are written to metadata after the session ends, aborted or not; after an
          // abort they are the previous values. A catalog that is not empty is first wrapped by
          // another command template, and failures are ignored.
          if (IsStringEmpty(strCatalog))
          {
            try
            {
              oGisDb.sqlExec( Format(getCmd( 101 ), new object[] {
                DotFloatToStr( idxGridSize1 ),
                DotFloatToStr( idxGridSize2 ),
                DotFloatToStr( idxGridSize3 ),
                strCatalog,
                strSchema,
                strName
                }
                ) ) ;
            }
            catch (Exception)
            {}
          }
          else
          {
            try
            {
              oGisDb.sqlExec(Format(getCmd(101), new object[] {
              DotFloatToStr(idxGridSize1),
              DotFloatToStr(idxGridSize2),
              DotFloatToStr(idxGridSize3),
              Format(getCmd(196), new object[] { strCatalog }),
              strSchema,
              strName }));
            }
            catch (Exception)
            {}
            }

          // The follow-up command on TableIndex depends on the database type; other databases skip
          // it, and errors are ignored.
          if( oGisDb.IsMsSql )
          {
            try
            {
              oGisDb.sqlExec( Format(getCmd( 138 ),
              new object[] { TableIndex }
              ) ) ;
            } 
            catch (Exception)
            {}
          } 
          else if ( oGisDb.IsOracle ) 
          {
            try
            {
              oGisDb.sqlExec( Format(getCmd( 139 ),
              new object[] { TableIndex }
              ) ) ;                                                           
            }
            catch (Exception)
            {} 
          }
        }
        #endregion

        #region GetAvailableLayers

        /// <inheritdoc/>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
          String  s      ;
          int     shape_type ;
          DRAROVEL_ShapeType shp_type;
          TList<DRAROVEL_LayerInfo> lst = new TList<DRAROVEL_LayerInfo>() ;
          try {
            macroConnect();
            try
            {
              // Each result row gives one entry whose name joins columns 0, 2 and 1, in that
              // order, with semicolons.
              oGisDb.sqlQueryOpen( getCmd( 31 ), 0 ) ;
              while( !oGisDb.sqlQueryEof( 0 ) )
              {
                s = VarToString( oGisDb.sqlQueryGetFieldById( 0 , 0 ) ) + ";" +
                    VarToString( oGisDb.sqlQueryGetFieldById( 2 , 0 ) ) + ";" +
                    VarToString( oGisDb.sqlQueryGetFieldById( 1 , 0 ) ) ;

                // Bits of column 3 pick the shape type, tested in this order: 2 with 0x40000 gives
                // MultiPoint, 2 alone gives Point, then 4 gives Arc, 16 gives Polygon, and
                // anything else gives Point. Example: 0x40002 gives MultiPoint, 6 gives Point
                // because bit 2 is tested first, and 20 gives Arc.
                shape_type = VarToInt32( oGisDb.sqlQueryGetFieldById( 3 , 0 ) ) ;

                if( (
                         ( shape_type & 2               ) == 2 ) &&
                         ( ( shape_type & 0x40000 )     == 0x40000 ) )
                  shp_type = DRAROVEL_ShapeType.MultiPoint ;
                else if(   ( shape_type & 2          ) == 2 )
                  shp_type = DRAROVEL_ShapeType.Point ;
                else if(   ( shape_type & 4          ) == 4 )
                  shp_type = DRAROVEL_ShapeType.Arc ;
                else if(   ( shape_type & 16         ) == 16 )
                  shp_type = DRAROVEL_ShapeType.Polygon ;
                else {
                  shp_type = DRAROVEL_ShapeType.Point ;
                }


                lst.Add( new DRAROVEL_LayerInfo(s, DRAROVEL_RegisteredLayerType.Vector, shp_type ) );
                oGisDb.sqlQueryMoveNext(0) ;
              }
            }
            catch (Exception)
            {}
            finally
            {
              // An error while reading rows is swallowed, so the list holds the rows read before
              // it; the query and the connection are closed in every case.
              oGisDb.sqlQueryClose(0) ;
              macroDisconnect();
            }
          }
          catch( EGIS_Exception exx )
          {
            // Only an EGIS_Exception raised outside the row loop is logged; the method then
            // returns what was collected, possibly an empty list.
            DRAROVEL_Logger.AsError( GetClassName( this ), exx.Message ) ;
          }

          return lst ;
        }
        #endregion

        #region Cursor / Intitialize

        /// <inheritdoc/>
        public override void RevertShapes(
          )
        {
          int iLayer;
          // After the base revert, the current shape of both cursors, 0 and 1, is dropped, so no
          // reverted shape stays reachable through a cursor.
          base.RevertShapes();
          for( iLayer = 0 ; iLayer <= 1 ; iLayer ++ )
          {
            cursorSql[iLayer].currShape = null;
          }
        }
        #endregion

        #region GetShape / GetLastUid / GetNewUid / SaveData

        /// <inheritdoc/>
        override public DRAROVEL_Shape GetShape(
          long _uid,
          int  _cursor
        )
        {
          // The lookup holds the thread lock, which is released in finally on every return path.
          lockThread();
          try
          {
            // Lookups try, in order: the base class, the cursor's current shape, a forward scan of
            // the open cursor and then a fresh query; null means all of them failed.
            DRAROVEL_Shape result = base.GetShape(_uid, _cursor);
            if (result != null) return result;
            
            if( ( cursorShape(_cursor) != null ) && ( cursorShape(_cursor).Uid == _uid ) )
              return cursorShape(_cursor);

            // The scan stops at the first shape with a higher uid or at a null shape, so it finds
            // the uid only if the cursor is ordered by uid and has not yet passed it.
            while ( !cursorEof( _cursor ) )
            {
              cursorNext( _cursor ) ;
              if ( cursorShape(_cursor) != null )
              {
                if( cursorShape(_cursor).Uid == _uid )
                  return cursorShape(_cursor) ;
                else if( cursorShape(_cursor).Uid > _uid )
                  break ;
              }
              else
                break ;
            }
            // The new query is formatted with GIS_UID, the requested uid and uid + 500; the
            // primary-join flag is set only while it opens.
            cursorSql[_cursor].disableJoinPrimary = true;
            try {
              cursorFirst(_cursor, false, GisWholeWorld(), Format(getCmd(151), new object[] { "GIS_UID", _uid, "GIS_UID", _uid + 500 }), null, "", true);
            }
            finally {
              cursorSql[_cursor].disableJoinPrimary = false;
            }
            if ((cursorShape(_cursor) != null) && (cursorShape(_cursor).Uid == _uid))
              return cursorShape(_cursor);
          }
          finally
          {
            unlockThread();
          }

          return null ;
        }

        /// <inheritdoc/>
        override public Int64 GetLastUid(
        )
        {
          lockThread();
          try
          {
            Int64 uid1, uid2;
            // Returns the larger of the macro's last uid and the base class value. Example: 120
            // from the macro and 125 from the base give 125.
            uid1 = macroUidLast();
            uid2 = base.GetLastUid();
            if (uid1 > uid2)
              uid2 = uid1;
            return uid2;
          }
          finally
          {
            unlockThread();
          }
        }

        /// <inheritdoc/>
        override public Int64 GetNewUid(
        )
        {
          lockThread();
          try
          {
            // Reserves the uid under the same thread lock as the other uid lookups.
            return macroUidReserve();
          }
          finally
          {
            unlockThread();
          }
        }

        /// <inheritdoc/>
        override public void SaveData()
        {
          // Field rules are saved before the read-only test, so they are saved for read-only
          // layers too.
          SaveFieldRules() ;

          if (IsReadOnly) return;
          iCodePage = CodePage ;
          iJoinCodePage = JoinCodePage ;
          Int32 iLayer;

          Int32        i;
          DRAROVEL_Shape   s;
          Boolean      isWholeWorld ;
          UInt32       records_count = 0 ;
          // Progress is reported against the total item count, which includes the unmodified items
          // that are skipped.
          Int32        records_all   = Items.Count ;
          Boolean      abort         = false;

          RaiseBusyPrepare(this, Format(_rsrc(GIS_RS_BUSY_SAVE),
                                        new object[] { Name }
                                       ));
          try
          {
            macroConnect();
            macroTableAlter( this ) ;

            isWholeWorld = true ;

            ExportStructureToFLD() ;

            Boolean doFinally = false ;
            macroUpdateStart() ;
            try
            {
              // Only modified items are written: deleted ones are removed by uid, and the others
              // are updated and widen the extent.
              for ( i = 0 ; i <= Items.Count - 1 ; i++ )
              {
                s = Items[i];
                if ( !s.IsModified )
                  continue; // non-modified

                if( s.IsDeleted )
                  macroShapeDelete( s.Uid ) ;
                else
                {
                  if( isWholeWorld )
                  {
                    // On the first written shape, an empty or whole-world extent is replaced by
                    // that shape's extent; any other extent is kept and widened.
                    if( ( GisIsNoWorld( Extent ) ) ||
                        ( GisIsWholeWorld( Extent ) )
                      )
                      Extent = s.Extent ;
                    isWholeWorld = false;
                  }
                  Extent = GisMaxExtent( Extent, s.Extent ) ;

                  macroShapeUpdate( s, false ) ;

                  records_count ++ ;
                  // Counted after each update, so progress is reported at the 1st, 101st and later
                  // written shapes, with i + 1 as the position out of records_all.
                  if( ( records_count % 100 ) == 1 )
                  {
                    abort = RaiseBusyShake( this , i+1, records_all) ;
                    if ( abort ) break;
                  }
                }
              }
              // Reached after a normal end or an abort break but not after an exception, so after
              // an error the master record is not updated and the items stay in memory.
              doFinally = true ;
            }
            finally
            {
              if( doFinally )
              {
                // The master record is updated only if at least one non-deleted shape was written.
                if( !isWholeWorld )
                  macroMasterUpdate(  Extent, DefaultShapeType , Table, DRAROVEL_DimensionType.XY);
                Items.Clear() ;
              }

              macroUpdateEnd() ;
              FIsModified = false;

              // Both cursors rebuild their candidates and drop their current shape, since the
              // tables have changed.
              for (iLayer = 0; iLayer <= 1; iLayer++)
              {
                prepareCandidates(iLayer);
                cursorSql[iLayer].currShape = null;
              }
            }
          }
          finally
          {
            RaiseBusyRelease( this );
          }
          // The base save runs only after the busy state is released, and only when nothing above
          // threw.
          base.SaveData();
        } //SaveData
        #endregion

        #region Dormant

        /// <inheritdoc/>
        override public int DormantGain(
        )
        {
          // Off reports no gain; every other mode reports 1.
          switch( DormantMode )
          {
            case DRAROVEL_LayerDormantMode.Off    : return  0    ; // not applied
            default                           : return  1    ; // huge dataset
          }
        }

        /// <inheritdoc/>
        override public void Dormant()
        {
          if( DormantMode == DRAROVEL_LayerDormantMode.Off   ) return;
          base.Dormant();
          // After the base step, query slot 0 and table slots 0 to 2 are closed; with DormantMode
          // Off nothing is closed.
          oGisDb.sqlQueryClose( 0 ) ;
          oGisDb.sqlTableClose( 0 ) ;
          oGisDb.sqlTableClose( 1 ) ;
          oGisDb.sqlTableClose( 2 ) ;
        }
        #endregion

        #region properties
        /// <summary>
        /// Metadata table name of open SDE dataset.
        /// </summary>
        public String TableMaster { get { return fget_TableMaster(); } }

        /// <summary>
        /// Geometry table name of open SDE dataset.
        /// </summary>
        public String TableGeometry { get { return fget_TableGeometry(); } }

        /// <summary>
        /// Index table name of open SDE dataset.
        /// </summary>
        public String TableIndex { get { return fget_TableIndex(); } }

        /// <summary>
        /// Features table name of open SDE dataset.
        /// </summary>
        public String TableFeatures { get { return fget_TableFeatures(); } }

        /// <summary>
        /// Database schema of open SDE dataset.
        /// </summary>
        public string DatabaseSchema
        {
            get { return fget_DatabaseSchema(); }
        }

        /// <summary>
        /// Name of SDE database table.
        /// </summary>
        public string Dataset
        {
            // Returns the stored nameDataset field directly, while the other properties call
            // getter methods.
            get { return nameDataset; }
        }
        #endregion

        #region GetMetaClass
        /// <inheritdoc/>
        override public DRAROVEL_Layer.MetaClass GetMetaClass(
        )
        {
          // Returns the shared MetaClass.Instance rather than a new object.
          return MetaClass.Instance ;
        }
        #endregion


        #region  misc functions
        internal String truncateString(String _text, Int32 _length)
        {
            // Returns "" for a null or empty text or for a length of zero or less; otherwise
            // returns the first _length characters, or the whole text when it is not longer.
            // Example: "abcdef" with 3 gives "abc", and with 10 gives "abcdef".
            if(((_text == null)?0:(_text.Length)) != 0 && _length > 0)
            {
              if(_length < ((_text == null)?0:(_text.Length)))
                return Copy(_text, 0, _length);
              else
                return _text;
            }
            else
                return "";
        }
        #endregion

        #region misc functions
        internal String trimTrailingChar(String _text, char _char)
        {
            // p ends at the index of the last kept character and is passed as a length, so the
            // result is one character shorter: "1.500" with '0' gives "1.". The callers subtract
            // the 0-based Pos of '.' from this length, which gives the count of fractional
            // digits, for example 3 for 12.345.
            int  p = ((_text == null)?0:(_text.Length)) - 1;
            // For a text made only of _char, p ends at -1 and truncateString returns "".
            while(p >= 0 && _text[p] == _char)
                p--;
            return truncateString(_text, p);
        }
        internal double computeScaleXY(double _x, double _y)
        {
            double max, d, Result = 0;
            // Uses the larger coordinate and its matching false origin, falseX or falseY; on a
            // tie, y and falseY are used.
            if(_x > _y)
            {
              max = _x;
              d   = falseX;
            }
            else
            {
              max = _y;
              d = falseY;
            }
            // P starts as the count of fractional digits of max, worked out as described in
            // trimTrailingChar.
            int P=((trimTrailingChar(FloatToStr(max), '0')==null)?0:(trimTrailingChar(FloatToStr(max), '0').Length))-Pos((new string('.',1)), DotFloatToStr(max));
            // Lowers P until the rounded offset coordinate fits the limit: Int64.MaxValue when
            // isNewVersion is set, 2147483647 otherwise. Example with the lower limit: max 12.345
            // and falseX 0 give P 3 and 12345, so the result is 1000. With falseX -10000000 the
            // product at P 3 is 10000012345, too large, so P 2 gives 1000001234.5 and a result of
            // 100.
            for (; ; )
            {
               try
               {
                    Result = Power(10, P);
                    if(isNewVersion)
                    {
                        if(RoundS((max - d)*Result) > Int64.MaxValue)
                          P--;
                        else
                          break;
                    }
                    else
                    {
                      if(RoundS((max - d)*Result) > 2147483647)
                        P--;
                      else
                        break;
                      }
                }
                catch( Exception )
                {
                        // If computing or rounding throws, P is lowered, and the loop stops once P
                        // reaches 0, returning 1.
                        P--;
                        Result = Power(10, P);
                        if(P == 0)
                          break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Works like computeScaleXY, but on one value with an explicit offset instead of a false
        /// origin.
        /// </summary>
        internal double computeScale(double _value, double _offset)
        {
            double Result = 0;
            Int32 P=((trimTrailingChar(FloatToStr(_value), '0')==null)?0:(trimTrailingChar(FloatToStr(_value), '0').Length))-Pos((new string('.',1)), DotFloatToStr(_value));
            for (; ;)
            {
               try
               {
                  Result = Power(10, P);
                  if(isNewVersion)
                  {
                      if(RoundS((_value - _offset)*Result) > Int64.MaxValue)
                        P--;
                      else
                        break;
                  }
                  else
                  {
                    if(RoundS((_value - _offset)*Result) > 2147483647)
                      P--;
                    else
                      break;
                    }
               }
               catch( Exception )
               {
                 P--;
                 Result = Power(10, P);
                 if(P == 0)
                   break;
               }
            }
            return Result;
        }

        internal static Int64 dateTimeToUnixTime(DateTime _value)
        {
          TimeSpan _span;
          // Seconds are counted from 1970-01-01 00:00, treated as UTC and converted to local time.
          // Convert.ToInt64 rounds to the nearest whole second with ties to even; for example,
          // 90.5 seconds gives 90.
          _span = _value - new DateTime(1970, 1, 1,0,0,0,0).ToLocalTime();
          {
            Int64 _result;
            _result = Convert.ToInt64(_span.TotalSeconds);
            return _result;
          }
        }


        internal static void alterGeometryColumnWidth(ref PUM _column, String _columnName)
        {
          // Runs only when isNewVersion is set and sde_type is 5. The command gets the new field
          // width, the column name formatted by one template, the catalog (wrapped by another
          // template when not empty), the schema and the table name.
          if (_column.os.isNewVersion && (_column.sde_type == 5))
          {
            if (IsStringEmpty(_column.os.strCatalog))
            {
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(98), new object[] { _column.fld.NewWidth,
              Format(_column.os.getCmd(195), new object[] { _columnName }),
              _column.os.strCatalog,
              _column.os.strSchema,
              _column.os.strName
              }));
            }
            else
            {
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(98), new object[] { _column.fld.NewWidth,
              Format(_column.os.getCmd(195), new object[] { _columnName }),
              Format(_column.os.getCmd(196), new object[] { _column.os.strCatalog }),
              _column.os.strSchema,
              _column.os.strName
              }));
            }
          }
        }

        internal static void alterObjectIdColumn(ref PUM _column, String _columnName)
        {
          // Same pattern as alterGeometryColumnWidth but with no width and no type test, so it
          // runs whenever isNewVersion is set.
          if (_column.os.isNewVersion)
          {
            if (IsStringEmpty(_column.os.strCatalog))
            {
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(91), new object[] {
              Format(_column.os.getCmd(195), new object[] { _columnName }),
              _column.os.strCatalog,
              _column.os.strSchema,
              _column.os.strName
              }));
            }
            else
            {
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(91), new object[] {
              Format(_column.os.getCmd(195), new object[] { _columnName }),
              Format(_column.os.getCmd(196), new object[] { _column.os.strCatalog }),
              _column.os.strSchema,
              _column.os.strName
              }));
            }
          }
        }
        #endregion

        #region insertColumnRecord
        internal static void insertColumnRecord(ref PUM _column, String _columnName, DRAROVEL_FieldType _fieldType)
        {
          // Only for isNewVersion. Size and decimal digits come from sde_type, except for type 4,
          // whose values are left as they are. Type 5 takes the field's new width, 2 gives "10", 1
          // gives "5" and others give "0". Decimal digits are "NULL" for types 1, 2 and 7 and "0"
          // otherwise.
          if (_column.os.isNewVersion)
          {
            if (_column.sde_type != 4)
            {
              if (_column.sde_type == 5)
                _column.col_size = IntToStr(_column.fld.NewWidth);
              else if (_column.sde_type == 2)
                _column.col_size = "10";
              else if (_column.sde_type == 1)
                _column.col_size = new string('5', 1);
              else
                _column.col_size = new string('0', 1);

              if ((_column.sde_type == 1) || (_column.sde_type == 2) || (_column.sde_type == 7))
                _column.dec_digits = "NULL";
              else
                _column.dec_digits = new string('0', 1);
            }

            // obj_flags is always 4; obj_id is "0" for type 5 and "NULL" for every other type.
            _column.obj_flags = 4;

            if (_column.sde_type == 5)
              _column.obj_id = new string('0', 1);
            else
              _column.obj_id = "NULL";

            // On MS SQL the catalog is passed quoted and followed by a comma, so a catalog db
            // becomes 'db',; other databases get the catalog as it is.
            if (_column.os.oGisDb.IsMsSql)
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(113), new object[] {
                 ("'" + _column.os.strCatalog) + "'" + ",",
                 _column.os.strName,
                 _column.os.strSchema,
                 _columnName,
                 _column.sde_type,
                 _column.col_size,
                 _column.dec_digits,
                 "NULL",
                 _column.obj_flags,
                 _column.obj_id
                 }));
            else
              _column.os.oGisDb.sqlExec(Format(_column.os.getCmd(113), new object[] {
                _column.os.strCatalog,
                _column.os.strName,
                _column.os.strSchema,
                _columnName,
                _column.sde_type,
                _column.col_size,
                _column.dec_digits,
                "NULL",
                _column.obj_flags,
                _column.obj_id
                }));
          }
        }

        #endregion

        #region setPartPointZ
        internal static void setPartPointZ(ref  jUB _data, DRAROVEL_Shape _shape, Int32 _part, Int32 _point, double _value)
        {
            // The index is the value Parts holds at 40 + _part * 4, plus _point, and the value is
            // written at eight times that index. Example: if Parts gives 10 for part 1, point 2
            // writes at 96.
            int iii = (int)_shape.Parts.GetValue(40 + _part * 4) + _point;

            _shape.PointsZ.SetValue(_value, iii * 8);
        }
        #endregion

        #region setPartPointM
        internal static void setPartPointM(ref  jUB _data, DRAROVEL_Shape _shape, Int32 _part, Int32 _point, double _value)
        {
            // Uses the same index rule as setPartPointZ but writes into PointsM.
            int iii = (int)_shape.Parts.GetValue(40 + _part * 4) + _point;
            _shape.PointsM.SetValue(_value, iii * 8);
        }
        #endregion
    }
}
