#region Related components
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
#endregion

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base abstract class for all vector types.
    /// </summary>
    public partial class DRAROVEL_LayerVector : DRAROVEL_Layer
    {
        /// <summary>
        /// Marker value for size, width, offset and font-size params meaning that the value is
        /// taken from the render settings. lockRender and legendRender replace it with a computed
        /// or default value.
        /// </summary>
        private const int RENDER_SIZE = -268435455 ;

        /// <summary>
        /// Cursor state array.
        /// </summary>
        protected internal T_cursorState[] cursorState ;

        /// <summary>
        /// Cursor state store array.
        /// </summary>
        protected internal T_cursorState[] cursorStateStore ;

        /// <summary>
        /// Multipass rendering flag.
        /// </summary>
        internal bool  FMultipassRendering ;

        /// <summary>
        /// Scope of the query to limit items contributing to the Layer.Extent
        /// property. Empty for no limitation.
        /// </summary>
        internal string  FScope ;

        /// <summary>
        /// Extent of the scope area.
        /// </summary>
        internal DRAROVEL_Extent  FScopeExtent ;

        /// <summary>
        /// List of shapes.
        /// </summary>
        internal DRAROVEL_ShapeList FItems ;

        /// <summary>
        /// List of fields.
        /// </summary>
        internal TObjectList<DRAROVEL_FieldInfo> FFields ;

        /// <summary>
        /// Extended list of fields.
        /// </summary>
        internal TObjectList<DRAROVEL_FieldInfo> FFieldsVirtual ;

        /// <summary>
        /// Default shape type for new shapes.
        /// </summary>
        internal DRAROVEL_ShapeType FDefaultShapeType ;

        /// <summary>
        /// Default dimension for new shapes.
        /// </summary>
        internal DRAROVEL_DimensionType FDefaultDimension ;

        /// <summary>
        /// If True uses selection style as defined in layer
        /// else uses style from draroVel_Viewer.
        /// </summary>
        internal bool  FUseLayerSelectionStyle ;

        /// <summary>
        /// Background colour of selected shapes.
        /// </summary>
        internal DRAROVEL_Color  FSelectionGisColor ;

        /// <summary>
        /// If true then outline only is draw for selected shapes.
        /// </summary>
        internal bool  FSelectionOutlineOnly ;

        /// <summary>
        /// Selection width (if GisZero then viewer's width is used instead).
        /// </summary>
        internal int  FSelectionWidth ;

        /// <summary>
        /// Data source object for JoinNET property.
        /// </summary>
        internal object FJoinNET ;

        /// <summary>
        /// Name of primary identifier field.
        /// </summary>
        internal string  FJoinPrimary ;

        /// <summary>
        /// Name of foreign identifier field.
        /// </summary>
        internal string  FJoinForeign ;

        /// <summary>
        /// CodePage for strings in join table.
        /// </summary>
        internal int  FJoinCodePage ;

        /// <summary>
        /// If True, Params settings are ignored.
        /// </summary>
        internal bool  FIgnoreShapeParams ;

        /// <summary>
        /// Current mode of labeling function.
        /// </summary>
        internal int  FLabelingMode ;

        /// <summary>
        /// Current mode of symboling function.
        /// </summary>
        internal int  FSymbolingMode ;

        /// <summary>
        /// Reference to Aggregator object.
        /// </summary>
        internal DRAROVEL_DynamicAggregatorAbstract FDynamicAggregator ;

        /// <summary>
        /// Flag to check if GIS_Style should be set up.
        /// </summary>
        internal bool  FUseShapeStyleField ;

        /// <summary>
        /// Uids of shapes queued for flashing.
        /// </summary>
        internal long[] FFlashList ;

        /// <summary>
        /// If true shape label event will be processed.
        /// </summary>
        internal bool  FProcessLabels ;

        /// <summary>
        /// If true shape chart event will be processed.
        /// </summary>
        internal bool  FProcessCharts ;

        /// <summary>
        /// Style used when preparing the params cache.
        /// </summary>
        internal string  FStyleName ;

        /// <summary>
        /// Dictionary of fields for name binding.
        /// </summary>
        internal TDictionary<string, int> FFieldNames ;

        /// <summary>
        /// Dictionary of fields for internal name binding.
        /// </summary>
        internal TDictionary<string, int> FFieldNamesInternal ;

        /// <summary>
        /// List of edited shapes.
        /// </summary>
        internal DRAROVEL_ShapeList FEditedItems ;

        internal TObjectList<object> FAuxObjects ;

        /// <summary>
        /// Shapes made by the dynamic aggregator, ordered by Uid, and the attribute objects it
        /// attached to them; aggregatedShapeType is the shape type the aggregator produces.
        /// </summary>
        internal DRAROVEL_ShapeList aggregatedShapes ;
        internal TObjectList<object> aggregatedAttributes ;
        internal DRAROVEL_ShapeType aggregatedShapeType ;

        /// <summary>
        /// Additional shape types supported dynamically.
        /// </summary>
        internal DRAROVEL_ShapeType FSupportedShapesDynamic ;

        /// <summary>
        /// Param section with default (dynamic) values.
        /// </summary>
        internal DRAROVEL_ParamsList FParamsListSaved ;

        /// <summary>
        /// Join support structure.
        /// </summary>
        internal T_rJoin JoinCursor ;

        /// <summary>
        /// LockedRender support structure.
        /// </summary>
        internal T_rLockedRender FLockedRender ;

        /// <summary>
        /// Color ramp position used by color rendering.
        /// </summary>
        internal int FColorRampIndex ;

        protected internal bool FUseRTree ;
        /// <summary>
        /// While set, assignments to UseRTree do nothing.
        /// </summary>
        protected internal bool FBlockRTree ;
        protected internal bool FInMemoryRTree ;
        protected internal DRAROVEL_RTree FRTreeFile ;
        protected internal int FPixelsPerInch ;
        protected internal DRAROVEL_ShapeType FSupportedShapes ;
        protected internal DRAROVEL_DimensionType FSupportedDimensions ;
        protected internal DRAROVEL_SelectedShapeList FSelectedList ;
        protected internal DRAROVEL_ShapeEvent FOnPaintShape ;
        protected internal DRAROVEL_ShapeEvent FOnPaintShapeLabel ;
        protected internal DRAROVEL_ShapeEvent FOnPaintShapeChart ;
        protected internal DRAROVEL_ShapePosEvent FOnLabelPos ;
        protected internal DRAROVEL_CursorEvent FOnCursorOpen ;
        protected internal DRAROVEL_CursorEvent FOnCursorClose ;
        protected internal DRAROVEL_CursorEvent FOnCursorBeforeFetch ;
        protected internal DRAROVEL_CursorEvent FOnCursorAfterFetch ;
        protected internal DRAROVEL_CursorEvent FOnCursorInterrupt ;
        protected internal DRAROVEL_ShapeEvent FOnCursorShapeFetch ;
        protected internal DRAROVEL_ShapeEvent FOnShapeGeometryChange ;
        protected internal DRAROVEL_ShapeFieldChangeEvent FOnShapeFieldChange ;
        /// <summary>
        /// Set by cursorFindFirst and read by isShapeVisible. It is 1 when no coordinate conversion
        /// applies.
        /// </summary>
        protected internal double findSmartSizeFactor ;
        /// <summary>
        /// Position of the last drawn point, used by smart-size suppression. cursorFindFirst resets
        /// it to -1e10.
        /// </summary>
        protected internal DRAROVEL_Point oldMarkerPoint ;
        /// <summary>
        /// Holds FIgnoreShapeParams only while drawing, and false otherwise.
        /// </summary>
        protected internal bool bIgnoreShapeParams ;

        #region properties internal
            protected internal virtual DRAROVEL_ShapeType fget_SupportedShapesAll (
                                                                              )
            {
                DRAROVEL_ShapeType
                    Result ;
                // Types added at run time are merged with the static set. SupportedShapes alone
                // does not include them.
                Result = FSupportedShapes | FSupportedShapesDynamic ;
                return Result ;
            }

            protected internal virtual DRAROVEL_DimensionType fget_DefaultDimension (
                                                                                )
            {
                DRAROVEL_DimensionType
                    Result ;
                // An explicit default wins. Otherwise the first supported dimension is taken in
                // the order XY, XYZ, XYM, XYZM, giving Unknown when none is supported.
                if ( FDefaultDimension != DRAROVEL_DimensionType.Unknown ) {
                   Result = FDefaultDimension ;
                } else if ( ( DRAROVEL_DimensionType.XY & SupportedDimensions ) != 0 ) {
                   Result = DRAROVEL_DimensionType.XY ;
                } else if ( ( DRAROVEL_DimensionType.XYZ & SupportedDimensions ) != 0 ) {
                   Result = DRAROVEL_DimensionType.XYZ ;
                } else if ( ( DRAROVEL_DimensionType.XYM & SupportedDimensions ) != 0 ) {
                   Result = DRAROVEL_DimensionType.XYM ;
                } else if ( ( DRAROVEL_DimensionType.XYZM & SupportedDimensions ) != 0 ) {
                   Result = DRAROVEL_DimensionType.XYZM ;
                } else {
                   Result = DRAROVEL_DimensionType.Unknown ;
                }
                return Result ;
            }

            protected internal virtual void fset_DefaultDimension (
                                                                  DRAROVEL_DimensionType _value
                                                                  )
            {
                // A value that shares no bit with SupportedDimensions is ignored without error,
                // and the previous default stays.
                if ( ( _value & SupportedDimensions ) != 0 ) {
                   FDefaultDimension = _value ;
                }
            }

            protected internal virtual DRAROVEL_ShapeType fget_DefaultShapeType (
                                                                            )
            {
                DRAROVEL_ShapeType
                    Result ;
                // The fallback order is Point, MultiPoint, Arc, Polygon, MultiPatch. Complex is
                // never chosen as a fallback, even when supported.
                if ( FDefaultShapeType != DRAROVEL_ShapeType.Unknown ) {
                   Result = FDefaultShapeType ;
                } else if ( ( DRAROVEL_ShapeType.Point & SupportedShapes ) != 0 ) {
                   Result = DRAROVEL_ShapeType.Point ;
                } else if ( ( DRAROVEL_ShapeType.MultiPoint & SupportedShapes ) != 0 ) {
                   Result = DRAROVEL_ShapeType.MultiPoint ;
                } else if ( ( DRAROVEL_ShapeType.Arc & SupportedShapes ) != 0 ) {
                   Result = DRAROVEL_ShapeType.Arc ;
                } else if ( ( DRAROVEL_ShapeType.Polygon & SupportedShapes ) != 0 ) {
                   Result = DRAROVEL_ShapeType.Polygon ;
                } else if ( ( DRAROVEL_ShapeType.MultiPatch & SupportedShapes ) != 0 ) {
                   Result = DRAROVEL_ShapeType.MultiPatch ;
                } else {
                   Result = DRAROVEL_ShapeType.Unknown ;
                }
                return Result ;
            }

            protected internal virtual void fset_DefaultShapeType (
                                                                  DRAROVEL_ShapeType _value
                                                                  )
            {
                // As with the dimension setter, an unsupported type is ignored without error.
                if ( ( _value & SupportedShapes ) != 0 ) {
                   FDefaultShapeType = _value ;
                }
            }

            protected internal DRAROVEL_ParamsSectionVector fget_ParamsVector (
                                                                          )
            {
                DRAROVEL_ParamsSectionVector
                    Result ;
                // Null when the base params section is not a vector section.
                Result = base.Params as DRAROVEL_ParamsSectionVector ;
                return Result ;
            }

            protected internal void fset_ParamsVector (
                                                      DRAROVEL_ParamsSectionVector _value
                                                      )
            {
                base.Params = _value ;
            }

            protected internal virtual DRAROVEL_SelectedShapeList fget_SelectedList (
                                                                                )
            {
                DRAROVEL_SelectedShapeList
                    Result ;
                Result = FSelectedList ;
                return Result ;
            }

        #endregion properties internal

        #region properties internal

            protected internal void fset_JoinNET (
                                                 object _value
                                                 )
            {
                // Only a DataTable or null is accepted. Any other object is ignored and the join
                // state stays as it was.
                if ( _value != null ) {
                   if( !( _value is System.Data.DataTable ) )
                   return ;
                }
                FJoinNET = _value ;
                // Any change of source marks the join active and not reset, and moves the row
                // pointer back to 0.
                JoinCursor.Active = true ;
                JoinCursor.Reset = false ;
                JoinCursor.RowNET = 0 ;
            }

            protected internal void fset_JoinPrimary (
                                                     string _value
                                                     )
            {
                // Changing a key field re-activates the join the same way but leaves the row
                // pointer where it is.
                FJoinPrimary = _value ;
                JoinCursor.Active = true ;
                JoinCursor.Reset = false ;
            }

            protected internal void fset_JoinForeign (
                                                     string _value
                                                     )
            {
                FJoinForeign = _value ;
                JoinCursor.Active = true ;
                JoinCursor.Reset = false ;
            }

        #endregion properties internal

        #region properties internal
            protected internal override bool fget_SupportsTiledPaint (
                                                                     )
            {
                bool
                    Result ;
                // Tiled painting is turned off while a dynamic aggregator is set.
                Result = base.fget_SupportsTiledPaint() && FDynamicAggregator == null;
                return Result ;
            }

            internal void setDynamicAggregator (
                               DRAROVEL_DynamicAggregatorAbstract _value
                               )
            {
                // The first non-null aggregator snapshots the current params, and every later
                // change restores that snapshot first. Setting null restores it and then drops it.
                if ( FParamsListSaved != null ) {
                   ParamsList.Assign( FParamsListSaved ) ;
                } else if ( _value != null ) {
                   FParamsListSaved = new DRAROVEL_ParamsList(  ) ;
                   FParamsListSaved.Assign( ParamsList ) ;
                }
                if ( _value == null ) {
                   FParamsListSaved.Free();
                   FParamsListSaved =  null;
                }
                // The previous aggregator is freed before the new one is stored. Passing the
                // object already set only restores the params.
                if( FDynamicAggregator != _value ) {
                   FDynamicAggregator.Free();
                   FDynamicAggregator =  null;
                   FDynamicAggregator = _value ;
                   if ( FDynamicAggregator != null ) {
                      FDynamicAggregator.SetUp(  ) ;
                   }
                }
            }

            internal DRAROVEL_Color getSelectionGisColor (
                                     )
            {
                DRAROVEL_Color
                    Result ;
                // The viewer's selection style wins unless there is no viewer or the layer uses
                // its own selection style.
                if ( ( Viewer != null ) && !UseLayerSelectionStyle ) {
                   Result = Viewer.Ref.SelectionGisColor ;
                } else {
                   Result = FSelectionGisColor ;
                }
                return Result ;
            }

            internal bool getSelectionOutlineOnly (
                               )
            {
                bool
                    Result ;
                if ( ( Viewer != null ) && !UseLayerSelectionStyle ) {
                   Result = Viewer.Ref.SelectionOutlineOnly ;
                } else {
                   Result = FSelectionOutlineOnly ;
                }
                return Result ;
            }

            internal int getSelectionWidth (
                              )
            {
                int
                    Result ;
                bool
                    use_viewer ;
                use_viewer = ( Viewer != null ) && !UseLayerSelectionStyle ;
                if ( use_viewer ) {
                   Result = Viewer.Ref.SelectionWidth ;
                } else {
                   Result = FSelectionWidth ;
                }
                return Result ;
            }

        #endregion properties internal

        #region properties protected

            /// <summary>
            /// Spatial index path.
            /// </summary>
            /// <returns>path</returns>
            protected internal virtual string fget_PathRTree (
                                                             )
            {
                string
                    Result ;
                // The base layer has no index path, so fset_UseRTree creates an in-memory index.
                Result = "" ;
                return Result ;
            }

            /// <summary>
            /// Whether to use RTree.
            /// </summary>
            /// <returns>
            /// True if RTree is used
            /// </returns>
            protected internal virtual bool fget_UseRTree (
                                                          )
            {
                bool
                    Result ;
                Result = FUseRTree;
                return Result ;
            }

            /// <summary>
            /// Get RTree
            /// </summary>
            /// <returns>RTree</returns>
            protected internal virtual DRAROVEL_RTree fget_RTree (
                                                             )
            {
                DRAROVEL_RTree
                    Result ;
                Result = FRTreeFile;
                return Result ;
            }

            /// <summary>
            /// Whether to use RTree.
            /// </summary>
            /// <param name="_value">True if RTree is used</param>
            protected internal virtual void fset_UseRTree (
                                                          bool _value
                                                          )
            {
                int
                    i, imax ;
                bool
                    interrupted ;
                uint
                    n ;
                long
                    t ;
                bool
                    is_no_modified ;
                string
                    save_scope;
                bool
                    doclock ;

                // This is a no-op when the layer is not opened, when the index state already
                // matches (an index object exists exactly when _value is true), or while
                // BlockRTree is set.
                if ( !IsOpened )
                   return  ;
                if ( _value == ( RTreeFile != null ) ) return  ;
                if ( FBlockRTree ) return  ;

                // FUseRTree stays false until the index object has been created.
                FUseRTree = false;
                if ( !_value ) {
                   FRTreeFile.Free();
                   FRTreeFile =  null;
                   return  ;
                }

                try {
                   // A file-backed index is used only when a path exists and InMemoryRTree is off.
                   // Otherwise an in-memory index with an empty path is created.
                   if ( !IsStringEmpty( PathRTree ) && !FInMemoryRTree   )
                      RTreeFile = new DRAROVEL_RTree( PathRTree, IsReadOnly );
                   else
                      RTreeFile = new DRAROVEL_RTree( "" );

                   FUseRTree = true;
                   // An index older than the layer data, by Age, is cleared and rebuilt.
                   if( Age > RTreeFile.Age)
                      RTreeFile.Clear();
                   // Scope and the modified flag are saved because the build walks every shape.
                   // Both are put back in the finally block, so indexing does not count as an
                   // edit.
                   save_scope = Scope;
                   is_no_modified = FIsModified;
                   doclock = false;
                   try {
                      if ( RTreeFile.IsEmpty ) {
                         interrupted = false;
                         n = 0;
                         // With a viewer, the progress total is the last Uid, since this scan
                         // reports Uids. Without a viewer it is 1.
                         if( Viewer != null )
                            t = GetLastUid();
                         else
                            t = 1;
                         if( Viewer != null ) {
                            RaiseBusyPrepare( this,
                                              Format( _rsrc( GIS_RS_BUSY_RTREE ),
                                                      new object[]{Name}
                                                    )
                                            );
                            doclock = true;
                         }

                         // An empty index is filled by reading every shape through cursor 0 over
                         // the whole world, which also repositions cursor 0.
                         cursorFirst( 0, false, GisWholeWorld(  ), "", null, "" , true );
                         while( !cursorEof( 0 ) ) {
                             cursorShapeEx( 0 ).AddToIndex(  );
                             n = n + 1;
                             // Progress is reported on the 1st, 1001st, 2001st shape and so on.
                             // Cancelling sets UseRTree to false, which re-enters this setter and
                             // frees the index, so the finally block then skips Commit.
                             if ( ( n % 1000 ) == 1 ) {
                                interrupted = RaiseBusyShake( this,
                                                              cursorShapeEx( 0 ).Uid,
                                                              t
                                                      );
                                if ( interrupted ) {
                                   UseRTree = false ;
                                   break ;
                                }
                             }
                             cursorNext( 0 );
                         }
                      } else {
                         // An index that already holds data only gets the loaded Items refreshed,
                         // and progress counts list positions instead of Uids.
                         interrupted = false;
                         n = 0;
                         if ( Items.Count > 0 ) {
                            RaiseBusyPrepare( this,
                                              Format( _rsrc( GIS_RS_BUSY_RTREE ),
                                                      new object[]{Name}
                                                    )
                                            );
                            doclock = true;
                         }
                         imax = Items.Count - 1 ;
                         for( i = 0; i <= imax; i++ ) {
                            Items[i].UpdateIndex(  );

                            n = n + 1;
                            if ( ( n % 1000 ) == 1 ) {
                               interrupted = RaiseBusyShake( this,
                                                             i,
                                                             Items.Count - 1
                                                     );
                               if ( interrupted ) {
                                  UseRTree = false ;
                                  break ;
                               }
                            }
                         }
                      }
                   }
                   finally {
                      // The index is committed only when it still exists and is in use.
                      if( RTreeFile != null && UseRTree )
                          RTreeFile.Commit(true);
                      Scope = save_scope;
                      FIsModified = is_no_modified;
                      // ClearModified runs only when the layer was unmodified before the build, so
                      // earlier edits keep their flags.
                      if( !FIsModified )
                         ClearModified();
                      if ( doclock ) {
                         RaiseBusyRelease( this );
                      }
                   }
                }
                catch {
                }
            }


            /// <summary>
            /// Source FLD file path.
            /// </summary>
            /// <returns>path</returns>
            protected internal virtual string fget_PathFLD (
                                                           )
            {
                string
                    Result ;
                Result = Path + ".fld" ;
                return Result ;
            }
            /// <summary>
            /// Source FLDX file path.
            /// </summary>
            /// <returns>path</returns>
            protected internal virtual string fget_PathFLDX (
                                                           )
            {
                string
                    Result ;
                Result = Path + ".fldx" ;
                return Result ;
            }

            /// <summary>
            /// Get shapes list.
            /// </summary>
            /// <returns>Shape list
            /// </returns>
            protected internal virtual DRAROVEL_ShapeList fget_Items (
                                                                 )
            {
                DRAROVEL_ShapeList
                    Result ;
                Result = FItems;
                return Result ;
            }

            /// <summary>
            /// Get fields list.
            /// </summary>
            /// <returns>Fields list
            /// </returns>
            protected internal virtual TObjectList<DRAROVEL_FieldInfo> fget_Fields (
                                                                               )
            {
                TObjectList<DRAROVEL_FieldInfo>
                    Result ;
                Result = FFields;
                return Result ;
            }

            /// <summary>
            /// Get virtual fields list.
            /// </summary>
            /// <returns>Virtual fields list
            /// </returns>
            protected internal virtual TObjectList<DRAROVEL_FieldInfo> fget_FieldsVirtual (
                                                                                      )
            {
                TObjectList<DRAROVEL_FieldInfo>
                    Result ;
                Result = FFieldsVirtual;
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <returns>
            /// Index of cursor state.
            /// </returns>
            protected internal virtual int cursorOpen (
                                                      )
            {
                int
                    Result ;
                int
                    pos ;
                int
                    j, jmax ;
                int
                    i ;

                lockThread() ;
                try {
                      // The search for a free slot starts at 1, so slot 0 is only ever created by
                      // the first call in the constructor. A freed slot is reused before the array
                      // grows, which keeps the indexes handed out small.
                      pos = -1 ;
                      jmax = ( cursorState != null ? cursorState.Length : 0 ) - 1 ;
                      for( i = 1; i <= jmax; i++ ) {
                          if ( !( cursorState[i].curInUse ) ) {
                             pos = i ;
                             break ;
                          }
                      }
                      if ( pos < 0 ) {
                         // No slot is free, so the array grows by exactly one. Array.Resize leaves
                         // the new struct zeroed, with null strings, so its strings and references
                         // are set explicitly here.
                         j = ( cursorState != null ? cursorState.Length : 0 ) + 1 ;
                         System.Array.Resize( ref cursorState, j ) ;
                         pos = ( cursorState != null ? cursorState.Length : 0 ) - 1 ;
                         cursorState[pos].curDrawQuery = "";
                         cursorState[pos].curQuery = "";
                         cursorState[pos].curDE9IM = "";
                         cursorState[pos].curTopology = null;
                         cursorState[pos].curCandidates = null;
                         cursorState[pos].curSqlQuery = null;
                         cursorState[pos].curShape = null;
                         cursorState[pos].curRelShape = null;
                      }
                      // The candidate list and the query object are created on every open,
                      // including when a slot is reused, because cursorClose frees and nulls them.
                      cursorState[pos].curInUse = true;
                      cursorState[pos].curCandidates = new DRAROVEL_ShapeList( false );
                      cursorState[pos].curSqlQuery =
                          new DRAROVEL_SqlQuery(  ) ;
                      // Every slot except 0 starts with curAggregatedPos at Int32.MaxValue. Slot 0
                      // keeps whatever value it already had.
                      if ( pos > 0 ) cursorState[pos].curAggregatedPos = Int32.MaxValue;

                      if ( FOnCursorOpen != null ) {
                         FOnCursorOpen( this,
                                        pos
                                );
                      }
                      Result = pos ;
                }
                finally {
                     unlockThread();
                }
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorClose (
                                                        int _cursor
                                                        )
            {
                int
                    i, imax ;
                lockThread() ;
                try {
                      // The slot is marked free first. The topology, candidate list and query it
                      // owned are then freed and nulled, so a later cursorOpen on the same index
                      // starts from a clean state.
                      cursorState[_cursor].curInUse = false;
                      cursorState[_cursor].curTopology.Free(  ) ;
                      cursorState[_cursor].curTopology = null ;
                      cursorState[_cursor].curCandidates.Free(  ) ;
                      cursorState[_cursor].curCandidates = null ;
                      cursorState[_cursor].curSqlQuery.Free(  ) ;
                      cursorState[_cursor].curSqlQuery = null ;

                      // Trailing free slots are cut off, scanning back from the end until a slot
                      // still in use is met. Example: states [used, used, free, free] shrink to
                      // length 2. A free slot that sits between used ones stays in place.
                      imax = ( cursorState != null ? cursorState.Length : 0 ) - 1 ;
                      for( i = imax; i >= 0; i-- ) {
                         if ( !( cursorState[i].curInUse ) ) {
                            System.Array.Resize( ref cursorState, i ) ;
                         } else {
                            break ;
                         }
                      }

                      // Shapes still tagged with the closed cursor are moved back to cursor 0, so
                      // a shape kept after its loop never points at a slot that may be handed out
                      // again.
                      if ( ( _cursor > 0 )
                         && ( Items != null )
                      ) {
                         imax = Items.Count - 1 ;
                         for( i = 0; i <= imax; i++ ) {
                            if ( ( Items[i].FCursor == _cursor ) ) {
                               Items[i].FCursor = 0;
                            }
                         }
                      }

                      if ( FOnCursorClose != null ) {
                         FOnCursorClose( this,
                                         _cursor
                                 );
                      }
                }
                finally {
                     unlockThread();
                }
            }

            /// <summary>
            /// Save cursor state.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorStateSave (
                                                            int _cursor
                                                            )
            {
                int Count ;

                // Only slots from 2 up are ever saved or restored. The store array is resized to
                // the current length of cursorState, so it can also shrink and drop entries saved
                // for higher slots.
                if ( _cursor < 2 ) return ;
                Count = ( cursorState != null ? cursorState.Length : 0 ) ;
                Array.Resize( ref cursorStateStore, Count ) ;

                // curPos, curShape, curBindOffset and curAggregatedPos are not copied. Topology,
                // candidates and query are reference copies, so the saved entry and the live entry
                // share those objects.
                cursorStateStore[_cursor].curInUse = cursorState[_cursor].curInUse;
                cursorStateStore[_cursor].curFindMode = cursorState[_cursor].curFindMode;
                cursorStateStore[_cursor].curDrawQuery = cursorState[_cursor].curDrawQuery;
                cursorStateStore[_cursor].curExtent = cursorState[_cursor].curExtent;
                cursorStateStore[_cursor].curRawExtent = cursorState[_cursor].curRawExtent;
                cursorStateStore[_cursor].curQuery = cursorState[_cursor].curQuery;
                cursorStateStore[_cursor].curRelShape = cursorState[_cursor].curRelShape;
                cursorStateStore[_cursor].curDE9IM = cursorState[_cursor].curDE9IM;
                cursorStateStore[_cursor].curSkipDeleted = cursorState[_cursor].curSkipDeleted;
                cursorStateStore[_cursor].curTopology = cursorState[_cursor].curTopology;
                cursorStateStore[_cursor].curCandidates = cursorState[_cursor].curCandidates;
                cursorStateStore[_cursor].curSqlQuery = cursorState[_cursor].curSqlQuery;
            }

            /// <summary>
            /// Restore cursor state.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorStateRestore (
                                                               int _cursor
                                                               )
            {
                // Restoring reads cursorStateStore at the same index, so a save for this slot has
                // to come first and the store must not have been shrunk below it since.
                if ( _cursor < 2 ) return ;

                cursorState[_cursor].curInUse = cursorStateStore[_cursor].curInUse;
                cursorState[_cursor].curFindMode = cursorStateStore[_cursor].curFindMode;
                cursorState[_cursor].curDrawQuery = cursorStateStore[_cursor].curDrawQuery;
                cursorState[_cursor].curExtent = cursorStateStore[_cursor].curExtent;
                cursorState[_cursor].curRawExtent = cursorStateStore[_cursor].curRawExtent;
                cursorState[_cursor].curQuery = cursorStateStore[_cursor].curQuery;
                cursorState[_cursor].curRelShape = cursorStateStore[_cursor].curRelShape;
                cursorState[_cursor].curDE9IM = cursorStateStore[_cursor].curDE9IM;
                cursorState[_cursor].curSkipDeleted = cursorStateStore[_cursor].curSkipDeleted;
                cursorState[_cursor].curTopology = cursorStateStore[_cursor].curTopology;
                cursorState[_cursor].curCandidates = cursorStateStore[_cursor].curCandidates;
                cursorState[_cursor].curSqlQuery = cursorStateStore[_cursor].curSqlQuery;
            }

            /// <summary>
            /// Records the filter of a walk in the cursor state, as cursorFirst and the layers that
            /// walk their own records read it back (isInScope, curSkipDeleted): the extent as given
            /// (curRawExtent) and in the layer's system (curExtent, unprojected when _viewerCS is
            /// set), the attribute query, prepared, the relation shape with its DE-9IM pattern and a
            /// topology to test it; the walk over Items starts before the first shape.
            /// </summary>
            protected internal void cursorFirstInternal (
                                                        int _cursor,
                                                        bool _viewerCS,
                                                        DRAROVEL_Extent _extent,
                                                        string _query,
                                                        DRAROVEL_Shape _shape,
                                                        string _de9im,
                                                        bool _skipDeleted
                                                        )
            {
                cursorState[_cursor].curRawExtent = _extent ;
                if ( _viewerCS && !GisIsWholeWorld( _extent ) && !GisIsNoWorld( _extent ) )
                   cursorState[_cursor].curExtent = UnprojectExtent( _extent ) ;
                else
                   cursorState[_cursor].curExtent = _extent ;
                cursorState[_cursor].curQuery = _query ;
                if ( !IsStringEmpty( _query ) )
                   cursorState[_cursor].curSqlQuery.Prepare( _query ) ;
                cursorState[_cursor].curRelShape = _shape ;
                cursorState[_cursor].curDE9IM = _de9im ;
                if ( ( _shape != null ) && ( cursorState[_cursor].curTopology == null ) )
                   cursorState[_cursor].curTopology = new DRAROVEL_Topology() ;
                cursorState[_cursor].curSkipDeleted = _skipDeleted ;
                cursorState[_cursor].curShape = null ;
                cursorState[_cursor].curPos = -1 ;
            }

            /// <summary>
            /// Moves the walk over Items one shape on; past the last one the cursor is at its end.
            /// </summary>
            protected internal void cursorNextInternal (
                                                       int _cursor
                                                       )
            {
                cursorState[_cursor].curPos++ ;
                if ( ( Items != null ) && ( cursorState[_cursor].curPos < Items.Count ) )
                   cursorState[_cursor].curShape = Items[ (int)cursorState[_cursor].curPos ] ;
                else
                   cursorState[_cursor].curShape = null ;
            }

            /// <summary>
            /// True when the walk over Items has passed the last shape.
            /// </summary>
            protected internal bool cursorEofInternal (
                                                      int _cursor
                                                      )
            {
                return ( Items == null ) || ( cursorState[_cursor].curPos >= Items.Count ) ;
            }

            /// <summary>
            /// Shape the walk over Items stands on, or null.
            /// </summary>
            protected internal DRAROVEL_Shape cursorShapeInternal (
                                                                  int _cursor
                                                                  )
            {
                return cursorState[_cursor].curShape ;
            }

            /// <summary>
            /// Ends the walk: the cursor stands at its end with no current shape.
            /// </summary>
            protected internal void i5kw (
                                         int _cursor
                                         )
            {
                cursorState[_cursor].curShape = null ;
                cursorState[_cursor].curPos = ( Items != null ) ? Items.Count : 0 ;
            }

            /// <summary>
            /// Whether a shape passes the filter recorded by cursorFirstInternal: visible in the
            /// cursor extent, accepted by the attribute query and, with a relation shape, in the
            /// DE-9IM relation to it. The deleted flag is left to the caller.
            /// </summary>
            protected internal bool isInScope (
                                              DRAROVEL_Shape _shape,
                                              int _cursor
                                              )
            {
                if ( !isShapeVisible( _shape, cursorState[_cursor].curExtent, _cursor ) )
                   return false ;
                if ( !IsStringEmpty( cursorState[_cursor].curQuery )
                     && !cursorState[_cursor].curSqlQuery.ParseAsBoolean( _shape, false, _cursor )
                ) {
                   return false ;
                }
                if ( cursorState[_cursor].curRelShape != null )
                   return ( cursorState[_cursor].curTopology as DRAROVEL_Topology ).Relate(
                              cursorState[_cursor].curRelShape,
                              _shape,
                              cursorState[_cursor].curDE9IM
                          ) ;
                return true ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <param name="_viewerCS">
            /// Flag whether coordinate system should use Viewer reference.
            /// </param>
            /// <param name="_extent">Extent to be processed.</param>
            /// <param name="_query">Query to be processed.</param>
            /// <param name="_shape">Shape used in topological query.</param>
            /// <param name="_de9im">DE-9IM topological string.</param>
            /// <param name="_skipDeleted">
            /// Whether to skip deleted shapes.
            /// </param>
            protected internal virtual void cursorFirst (
                                                        int _cursor,
                                                        bool _viewerCS,
                                                        DRAROVEL_Extent _extent,
                                                        string _query,
                                                        DRAROVEL_Shape _shape,
                                                        string _de9im,
                                                        bool _skipDeleted
                                                        )
            {
                // cursorFirstInternal prepares the provider-specific state, including curExtent,
                // curQuery, curRelShape and curTopology. The loop below applies the shared filters
                // to each record it yields.
                cursorFirstInternal( _cursor,
                                     _viewerCS,
                                     _extent,
                                     _query,
                                     _shape,
                                     _de9im,
                                     _skipDeleted
                               );
                // Position -1 is the before-first state, so the first cursorNextInternal call
                // yields the first record.
                cursorState[_cursor].curPos = -1  ;
                for( ; ; ) {
                    cursorNextInternal( _cursor ) ;
                    if ( cursorEofInternal( _cursor ) ) {
                       return ;
                    }
                    // The filters run in this order: deleted flag, extent and smart-size
                    // visibility, attribute query, then the DE-9IM relation. Each later test only
                    // runs for shapes that passed the earlier ones.
                    if ( ( cursorState[_cursor].curSkipDeleted )
                       && cursorShapeInternal( _cursor ).IsDeleted
                    ) {
                       continue ;
                    }
                    bool
                        nextSearch ;
                    nextSearch = false ;
                    // Visibility is tested against the extent held in the cursor state, not
                    // against the _extent argument.
                    if ( isShapeVisible( cursorShapeInternal( _cursor ), cursorState[_cursor].curExtent, _cursor ) ) {
                       if ( !IsStringEmpty( cursorState[_cursor].curQuery ) ) {
                            // cursorShapeEx tags the shape with this cursor before the query reads
                            // its fields, so field binding inside the query uses this slot's bind
                            // offset.
                            if ( cursorState[_cursor].curSqlQuery.ParseAsBoolean( cursorShapeEx( _cursor ), false, _cursor ) )
                               nextSearch = true ;
                       } else
                          nextSearch = true ;
                    }
                    if ( nextSearch
                       && ( cursorState[_cursor].curRelShape != null )
                    ) {
                       // A relation shape requires curTopology to hold a DRAROVEL_Topology. The shape
                       // passes only if Relate accepts the current shape against curRelShape with
                       // the stored pattern.
                       if ( !( cursorState[_cursor].curTopology as
                            DRAROVEL_Topology ).Relate( cursorState[_cursor].curRelShape,
                                                    cursorState[_cursor].curShape,
                                                    cursorState[_cursor].curDE9IM
                                  )
                       ) {
                          nextSearch = false;
                       }
                    }
                    if ( nextSearch )
                       break ;
                }
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorNext (
                                                       int _cursor
                                                       )
            {
                DRAROVEL_Shape
                    shp ;
                while ( true ) {
                    // When HourglassShake reports an interrupt, the current shape reference is
                    // dropped before the cursor advances.
                    if ( HourglassShake(  ) ) {
                        cursorState[_cursor].curShape = null;
                    }
                    cursorNextInternal( _cursor ) ;

                    if ( cursorEof( _cursor ) ) {
                       return ;
                    }

                    shp = cursorShapeEx( _cursor ) ;
                    // Here only the deleted flag and isInScope are checked. Unlike cursorFirst,
                    // this method does not repeat the visibility, query or relation tests.
                    if ( ( cursorState[_cursor].curSkipDeleted )
                         && shp.IsDeleted
                    ) {
                       continue ;
                    }
                    if ( isInScope( shp, _cursor ) ) {
                       return ;
                    }
                }
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// True if all shapes are processed.
            /// </returns>
            protected internal virtual bool cursorEof (
                                                      int _cursor
                                                      )
            {
                bool
                    Result ;
                Result = cursorEofInternal( _cursor );
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// Shape or null if shape is not available.
            /// </returns>
            protected internal virtual DRAROVEL_Shape cursorShape (
                                                              int _cursor
                                                              )
            {
                DRAROVEL_Shape
                    Result ;
                Result = cursorShapeInternal( _cursor );
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// Shape or null if shape is not available.
            /// </returns>
            protected internal virtual DRAROVEL_Shape cursorShapeEx (
                                                                int _cursor
                                                                )
            {
                // FCursor ties the shape to the slot whose bind offset its field reads use.
                // cursorClose sets it back to 0 when the slot is released.
                DRAROVEL_Shape
                    Result ;
                Result = cursorShape( _cursor );
                if ( Result != null )
                   Result.FCursor = _cursor ;
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <param name="_viewerCS">
            /// Flag whether coordinate system should use Viewer reference.
            /// </param>
            /// <param name="_extent">Extent to be processed.</param>
            /// <param name="_query">Query to be processed.</param>
            /// <param name="_shape">Shape used in topological query.</param>
            /// <param name="_de9im">DE-9IM topological string.</param>
            /// <param name="_skipDeleted">
            /// Whether to skip deleted shapes.
            /// </param>
            /// <returns>
            /// First shape or null if shape is not available.
            /// </returns>
            /// <remarks>
            /// Method can use additional spatial index defined with
            /// DRAROVEL_LayerVector.UseRTree.
            /// </remarks>
            protected internal virtual DRAROVEL_Shape cursorFindFirst (
                                                                  int _cursor,
                                                                  bool _viewerCS,
                                                                  DRAROVEL_Extent _extent,
                                                                  string _query,
                                                                  DRAROVEL_Shape _shape,
                                                                  string _de9im,
                                                                  bool _skipDeleted
                                                                  )
            {
                DRAROVEL_Shape
                    Result=default(DRAROVEL_Shape);
                long
                    rt_uid ;
                double
                    s1 ;
                bool
                    firstone ;
                DRAROVEL_Shape
                    shp ;
                DRAROVEL_Extent
                    e ;

                lockThread() ;
                try {
                    // The cursor state is set up even when the spatial index will be used, because
                    // curExtent, prepared here, drives both the smart-size factor and the index
                    // search.
                    cursorFirstInternal( _cursor,
                                     _viewerCS,
                                     _extent,
                                     _query,
                                     _shape,
                                     _de9im,
                                     _skipDeleted
                                 );

                    // A smart-size correction applies only when the viewer and layer coordinate
                    // systems differ (both EPSG codes non-zero and unequal) or a transform is set.
                    // Otherwise the factor stays 1.
                    if ( _viewerCS
                         && ( Viewer != null )
                         && ( ( ( Viewer.Ref.CS.EPSG != 0 )
                                && ( CS.EPSG != 0 )
                                && ( Viewer.Ref.CS.EPSG != CS.EPSG )
                              )
                              || ( FTransform != null )
                            )
                    ) {
                       if ( GisIsNoWorld( _extent ) ) {
                          findSmartSizeFactor = 1;
                       } else {
                          if ( GisIsWholeWorld( _extent ) )
                             e = ProjectedExtent;
                          else
                             e = _extent ;

                          // The factor is the ratio of the requested extent's diagonal to the
                          // cursor extent's diagonal. isShapeVisible multiplies layer distances by
                          // it. Example: a request of 0..100 by 0..100 (diagonal about 141.4)
                          // against a cursor extent of 0..10 by 0..10 (s1 = 200, diagonal about
                          // 14.14) gives a factor of 10.
                          s1 = Sqr( cursorState[_cursor].curExtent.XMax -
                                    cursorState[_cursor].curExtent.XMin ) +
                               Sqr( cursorState[_cursor].curExtent.YMax -
                                    cursorState[_cursor].curExtent.YMin ) ;
                          // A zero-sized cursor extent would divide by zero. An s1 of 1 keeps the
                          // factor finite.
                          if ( s1 == 0 )
                             s1 = 1 ;
                          findSmartSizeFactor = Sqrt( Sqr( e.XMax - e.XMin ) +
                                                      Sqr( e.YMax - e.YMin ) ) /
                                                Sqrt(   s1 );
                       }
                    } else  {
                       findSmartSizeFactor = 1;
                    }
                    // A far-away starting position means the first point fetched can never fall
                    // within smart-size distance of a previous marker.
                    oldMarkerPoint.X = -1e10;
                    oldMarkerPoint.Y = -1e10;

                    if ( !GisIsWholeWorld( _extent ) && !GisIsNoWorld( _extent ) ) {
                       // The spatial index is used only for a bounded query whose area is below
                       // one eighth of the layer extent's area. Larger queries read sequentially.
                       // Example: a 100 by 100 layer (area 10000) with a 30 by 30 query (900 <
                       // 1250) uses the index, while a 40 by 40 query (1600) does not.
                       cursorState[_cursor].curFindMode = ( RTreeFile != null ) &&
                                                          ( GisExtentArea( _extent ) <
                                                            ( GisExtentArea( Extent ) / 8 )
                                                          );
                    } else {
                      cursorState[_cursor].curFindMode = false;
                    }
                    firstone = true ;
                    shp      = null ;

                    while ( shp == null ) {
                      // An interrupt ends the search with null and raises CursorInterruptEvent.
                      if ( HourglassShake() ) {
                         shp = null;
                         cursorInterrupt( _cursor )  ;
                         break ;
                      }
                      if ( cursorState[_cursor].curFindMode && RTreeFile.Valid() ) {
                         if ( firstone ) {
                            // initialize for fast scanning local styles
                            cursorFirst( _cursor, false, GisNoWorld(), "", null, "", false );
                            oldMarkerPoint.X = -1e10;
                            oldMarkerPoint.Y = -1e10;

                            // The index keeps a separate iteration per cursor number, so searches
                            // on different slots do not disturb each other.
                            rt_uid = RTreeFile.FindFirst( _cursor, cursorState[_cursor].curExtent, -1 );
                            cursorState[_cursor].curAggregatedPos = -1 ;
                         } else {
                            rt_uid = RTreeFile.FindNext( _cursor );
                         }
                         firstone = false;
                         // A negative uid means the index has no more hits. i5kw is called and the
                         // result is whatever curShape then holds.
                         if( rt_uid < 0 )
                         {
                            i5kw(_cursor) ;
                            shp = cursorState[_cursor].curShape ;
                            break ;
                         }
                         shp = GetShape( rt_uid, _cursor );
                         // A uid found in the index for which no shape can be loaded is skipped.
                         // It does not end the search.
                         if ( shp == null ) continue ;
                         // Index hits still go through the deleted and scope checks. Rejected hits
                         // leave shp null, so the loop asks the index for the next one.
                         if ( ( cursorState[_cursor].curSkipDeleted ) && shp.IsDeleted ) {
                            shp = null;
                         }
                         else if ( !isInScope( shp, _cursor )) {
                            shp = null;
                         }
                      } else {
                            // On the sequential path the first round opens the cursor with the
                            // full filter set and later rounds advance it. End of data ends the
                            // search with null.
                            if ( firstone ) cursorFirst( _cursor,
                                                         _viewerCS,
                                                         _extent,
                                                         _query,
                                                         _shape,
                                                         _de9im,
                                                         _skipDeleted
                                                       );
                            else     cursorNext( _cursor ) ;

                            firstone = false;
                            if ( !cursorEof( _cursor ) )
                               shp = cursorShapeEx( _cursor ) ;
                            else {
                               shp = null;
                               break ;
                            }
                      }
                    }

                    // In index mode the shape came from GetShape, not from the cursor, so it is
                    // stored as the cursor's current shape for cursorShape and for field reads.
                    if ( cursorState[_cursor].curFindMode ) {
                       cursorState[_cursor].curShape = shp;
                    }

                    // GIS_STYLE is applied to every fetched shape unless shape params are ignored.
                    // The fetch event fires even when the result is null.
                    if( FUseShapeStyleField && !FIgnoreShapeParams ) applyStyleField(shp);
                    if ( FOnCursorShapeFetch != null ) {
                       FOnCursorShapeFetch( this,
                                            new DRAROVEL_ShapeEventArgs( shp )
                                    );
                    }

                    Result = shp;
                }
                finally {
                    unlockThread();
                }
               return Result ;
            }


            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// Next shape or null if shape is not available.
            /// </returns>
            protected internal virtual DRAROVEL_Shape cursorFindNext (
                                                                 int _cursor
                                                                 )
            {
                DRAROVEL_Shape
                    Result=default(DRAROVEL_Shape);
                long
                    rt_uid ;
                DRAROVEL_Shape
                    shp ;

                lockThread() ;
                try {
                   shp = null ;
                   // During tiled drawing an interrupted viewer ends the iteration at once with
                   // null, before the index or the cursor is touched.
                   if ( TiledDrawMode != DRAROVEL_LayerTiledMode.None ) {
                      if ( Viewer != null ) {
                         if ( Viewer.Ref.Interrupted() )
                            return Result ;
                      }
                   }
                   while ( shp == null ) {
                      if ( HourglassShake() ) {
                         shp = null ;
                         cursorInterrupt( _cursor )  ;
                         break ;
                      }
                      // Same rules as the loop in cursorFindFirst, continuing either the index
                      // iteration or the cursor.
                      if ( cursorState[_cursor].curFindMode && RTreeFile.Valid() ) {
                         rt_uid = RTreeFile.FindNext( _cursor ) ;
                         if ( rt_uid < 0 ) {
                            i5kw( _cursor );
                            shp = cursorState[_cursor].curShape ;
                            break ;
                         }
                         shp = GetShape( rt_uid, _cursor );
                         if ( shp == null )
                            continue ;
                         if ( ( cursorState[_cursor].curSkipDeleted ) && shp.IsDeleted ) {
                            shp = null;
                         } else if ( !isInScope( shp, _cursor ) ) {
                            shp = null;
                         }
                      } else {
                            cursorNext( _cursor ) ;
                            if( !cursorEof( _cursor ) )
                                shp = cursorShapeEx( _cursor ) ;
                            else  {
                                shp = null ;
                                break ;
                            }
                      }
                   }
                   if ( cursorState[_cursor].curFindMode ) {
                      cursorState[_cursor].curShape = shp;
                   }

                    if( FUseShapeStyleField && !FIgnoreShapeParams ) applyStyleField(shp);
                    if ( FOnCursorShapeFetch != null ) {
                       FOnCursorShapeFetch( this,
                                            new DRAROVEL_ShapeEventArgs( shp )
                                    );
                    }

                   Result = shp;
                }
                finally {
                    unlockThread();
                }
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorInterrupt (
                                                            int _cursor
                                                            )
            {
                if ( FOnCursorInterrupt != null )
                    FOnCursorInterrupt( this, _cursor );
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual void cursorFinish (
                                                         int _cursor
                                                         )
            {
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_uid">Shape uid.</param>
            /// <param name="_ipos">Position in a list.</param>
            /// <returns>
            /// Found/NotFound.
            /// </returns>
            protected internal virtual bool getShapePos (
                                                        long _uid,
                                                        ref int _ipos
                                                        )
            {
                bool
                    Result ;
                int
                    L,H ;
                DRAROVEL_Shape
                    s ;

                // Binary search over Items by Uid, so Items must be sorted by ascending Uid. On a
                // miss _ipos ends at the insertion point. Example: for Uids [2, 5, 9] and a search
                // for 6 the result is false with _ipos 2.
                _ipos = 0;
                L = 0;
                H = Items.Count - 1;
                while( L <= H )  {
                    _ipos = ( H + L ) / 2;
                    s     = Items[_ipos] ;
                    if ( s.Uid < _uid ) {
                        _ipos = _ipos + 1;
                        L = _ipos ;
                    } else if ( s.Uid > _uid ) {
                        H = _ipos - 1;
                    } else  {
                        Result = true;
                        s = Items [_ipos];
                        // A reverted entry is removed and freed, and then the search runs again,
                        // so a further entry with the same Uid can still be found.
                        if ( s.IsReverted ) {
                            Items .Delete( _ipos );
                            s.Free(  ) ;
                            Result = getShapePos( _uid, ref _ipos );
                        }
                        return Result ;
                    }
                }
                Result = false;
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal void prepareCandidates (
                                                      int _cursor
                                                      )
            {
                DRAROVEL_Shape
                    shp ;

                // Candidates are every loaded shape plus the edited shapes that are new. Edited
                // copies of existing shapes are not added here; nextCandidate swaps them in when
                // it returns their Uid.
                cursorState[_cursor].curCandidates.Clear(  ) ;
                if ( Items != null ) {
                   foreach( DRAROVEL_Shape v in Items ) {
                      shp = v ;
                      cursorState[_cursor].curCandidates.Add( shp );
                   }
                }

                if ( FEditedItems != null ) {
                   foreach( DRAROVEL_Shape v in FEditedItems ) {
                      shp = v ;
                      if ( shp.FIsNewShape ) {
                         cursorState[_cursor].curCandidates.Add( shp );
                      }
                   }
                }
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <param name="_shp">
            /// Shape reference.
            /// </param>
            protected internal void removeCandidate (
                                                    int _cursor,
                                                    DRAROVEL_Shape _shp
                                                    )
            {
                int
                    i ;

                // Shapes that are not in the list, and null, are ignored, since findCandidate
                // returns -1 for them.
                i = findCandidate( _cursor, _shp ) ;
                if ( i >= 0 ) {
                   cursorState[_cursor].curCandidates.Delete( i ) ;
                }
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// NULL if there is no next shape.
            /// </returns>
            protected internal DRAROVEL_Shape nextCandidate (
                                                        int _cursor
                                                        )
            {
                DRAROVEL_Shape
                    Result ;
                int
                    idx ;

                // Candidates are consumed from the front. If an edited copy exists for the Uid,
                // that copy is returned in place of the stored shape. Null marks the end of the
                // list.
                idx = 0;
                Result = null;
                if ( cursorState[_cursor].curCandidates.Count > 0 ) {
                   Result = cursorState[_cursor].curCandidates[0];
                   if ( getEditedPos( Result.Uid, ref idx ) ) {
                      Result = FEditedItems [ idx ];
                   }
                   cursorState[_cursor].curCandidates.Delete( 0 ) ;
                }
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_uid">
            /// Shape UID.
            /// </param>
            /// <param name="_name">
            /// Field name.
            /// </param>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            protected internal virtual object getFieldInternal (
                                                                      long _uid,
                                                                      string _name,
                                                                      int _cursor
                                                                      )
            {
                object
                    Result ;
                    Result = NullVar() ;
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_name">Field name</param>
            /// <param name="_cursor">Index of cursor state</param>
            /// <returns>
            /// Field index; if returns > 10_000 then its source
            /// from Join
            /// </returns>
            protected internal virtual int bindField (
                string _name,
                int _cursor
                )
            {
                bool
                    done ;
                System.Data.IDataReader
                    rni ;
                System.Data.DataTable
                    rtb ;
                System.Data.DataRow
                    rci ;
                System.Data.DataColumn
                    cci ;
                int
                    i ;
                string
                    s ;
                int
                    Result;

                Result = -1;
                rci = null ;
                cci = null ;
                s = "" ;

                // The bind offset is computed once per cursor from the provider index of the first
                // real field and is never left negative. getBindedField subtracts it when reading
                // mappedFields.
                if ( cursorState[_cursor].curBindOffset < 0 ) {
                   if ( Fields.Count > 0 ) {
                      cursorState[_cursor].curBindOffset = bindFieldInternal( Fields[0].
                                                                              Name,
                                                                              _cursor
                                                                     );
                      if ( cursorState[_cursor].curBindOffset < 0 )
                         cursorState[_cursor].curBindOffset = 0 ;
                   } else
                       cursorState[_cursor].curBindOffset = 0 ;
                }

                // Bound index ranges are: below 10000 for layer fields, from 10000 for join
                // columns, and from 100000 for the virtual GIS_ fields. Virtual names are returned
                // as they are.
                Result = FindField( _name );
                // only virtual ( read from BindField()) should be catched
                if( Result >= 100000 ) {
                    return Result;
                }

                // Provider binding is tried first and FindField second.
                Result = bindFieldInternal( _name, _cursor );
                if( Result < 0 ) {
                   Result = FindField( _name ) ;
                }
                if( Result >= 0 ) return Result;

                // Reached only when the name is not a layer field. JoinNET is then searched for
                // the name as converted by FromJoinFieldName.
                done = false;
                // JoinNET
                if ( !( done ) && ( JoinNET != null ) ) {
                   done = true;
                   s = __Global.FromJoinFieldName( _name );
                   if ( JoinNET is IDataReader ) {
                      rni = (System.Data.IDataReader)JoinNET;
                      for ( i = 0; i <= rni.GetSchemaTable().Rows.Count - 1; i ++ ) {
                         if ( CompareText( rni.GetSchemaTable().Rows[i]["ColumnName"].ToString(),
                                           s ) == 0
                               ) {
                                 Result = i;
                                 break;
                         }
                      }
                      if ( Result > -1 ) rci = rni.GetSchemaTable().Rows[Result];
                      if ( rci != null ) {
                         // The cache array grows to length index + 1 when it is too short, and the
                         // matched schema row is kept so getBindedField can read the column later.
                         if ( ( JoinCursor.FieldsRowsNET != null ? JoinCursor.FieldsRowsNET.Length : 0 ) - 1 < Result + 1 ) {
                                i = Result + 1;
                                System.Array.Resize( ref JoinCursor.FieldsRowsNET, i );
                         }
                            JoinCursor.FieldsRowsNET[Result] = rci;
                            // Example: the fourth reader column (index 3) binds as 10003.
                            Result = Result + 10000;
                      }
                   } else if ( JoinNET is DataTable ) {
                      rtb = ( System.Data.DataTable )( JoinNET );
                      for ( i = 0; i <= rtb.Columns.Count - 1; i ++) {
                         if ( CompareText( rtb.Columns[i].ColumnName, s ) == 0 ) {
                                 Result = i;
                                 break;
                         }
                      }
                      // The column is fetched again by name; the loop above only supplies its
                      // index.
                      if ( Result >= 0 ) cci = rtb.Columns[s];
                      if ( cci != null ) {
                         if ( ( JoinCursor.FieldsColsNET != null ? JoinCursor.FieldsColsNET.Length : 0 ) - 1 < Result + 1 ) {
                             i = Result + 1;
                             System.Array.Resize( ref JoinCursor.FieldsColsNET, i );
                         }
                         JoinCursor.FieldsColsNET[Result] = cci;
                         // DataTable columns use the same encoding, so column 0 binds as 10000.
                         Result = Result + 10000;
                      }
                   }
                }
                // -1 means the name is unknown, which is also the result whenever no join source
                // is set.
                return Result;
             }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_name">Field name</param>
            /// <param name="_cursor">Index of cursor state</param>
            /// <returns>
            /// Field index or negative value if not found.
            /// </returns>
            protected internal virtual int bindFieldInternal (
                                                             string _name,
                                                             int _cursor
                                                             )
            {
                int
                    Result ;
                Result = FindFieldInternal( _name );
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_shape">Shape object</param>
            /// <param name="_field">Field index</param>
            /// <param name="_cursor">Index of cursor state</param>
            /// <returns>Field value</returns>
            protected internal virtual object getBindedField (
                                                                      object _shape,
                                                                      int _field,
                                                                      int _cursor
                                                                      )
            {
                int
                    virt_idx ;
                DRAROVEL_Shape
                    shp ;
                bool
                    cs_epsg,
                    fldjoin ;
                object
                    Result = Unassigned() ;

                shp = _shape as DRAROVEL_Shape;

                // An unbound field or an object that is not a shape yields Unassigned, which is
                // distinct from the Null returned when a value is absent.
                if ( _field < 0 )
                   return Result ;

                // early convert if not valid
                if ( shp == null )
                   return Result ;

                cs_epsg = ( CS.EPSG > 0 )
                   ;

                // Virtual fields are computed by the shape. An empty answer falls through to the
                // other sources rather than being returned.
                if ( _field >= 100000 ) {
                   Result = shp.GetVirtualField(
                             _field,
                             cs_epsg
                       );
                   if ( !VarIsEmpty(
                             Result
                     )
                   ) {
                       return Result ;
                   }
                }

                // mappedFields is indexed relative to the bind offset. An empty mapped value also
                // falls through to the stored field.
                virt_idx = _field - cursorState[_cursor].curBindOffset ;

                // mapped
                if( shp.mappedFields != null ) {
                    if( ( virt_idx >= 0 ) && shp.mappedFields.Exists( virt_idx ) ) {
                        Result = shp.mappedFields[virt_idx] ;
                        if ( !VarIsEmpty( Result ) ) {
                            return Result;
                        }
                    }
                }

                // Provider read errors become Unassigned, and an empty provider value becomes
                // Null.
                if ( _field < 10000 ) {
                   try {
                      Result = getBindedFieldInternal( _shape, _field, _cursor );
                      if ( VarIsEmpty( Result ) ) Result = NullVar();
                   }
                   catch( System.Exception ) {
                        Result = Unassigned();
                   }
                }
                else {
                    // Join columns are read only when locateJoinRecord returns true for the shape. For a
                    // DataTable the value comes from whichever row JoinCursor.RowNET currently names.
                    virt_idx = _field - 10000;
                    if ( shp.locateJoinRecord() ) {
                       fldjoin = false;
                       if ( ( !( fldjoin ) && ( JoinNET != null ) ) ) {
                           fldjoin = true;
                           if ( JoinNET is System.Data.IDataReader ) {
                               Result = __Global.ConvertNETFieldCP(
                                                   JoinNET as System.Data.IDataReader,
                                                   JoinCursor.FieldsRowsNET[virt_idx],
                                                   JoinCodePage
                                                 )
                                                 ;
                           } else if ( JoinNET is System.Data.DataTable ) {
                               Result = __Global.ConvertNETFieldCP(
                                                       ( JoinNET as System.Data.DataTable
                                                       ).Rows[JoinCursor.RowNET],
                                                       JoinCursor.FieldsColsNET[virt_idx],
                                                       JoinCodePage
                                                 );
                        }
                     }
                   }
                }
                return Result ;
            }

            /// <summary>
            /// Java style enumeration support.
            /// </summary>
            /// <param name="_shape">Shape object</param>
            /// <param name="_field">Field index</param>
            /// <param name="_cursor">Index of cursor state</param>
            /// <returns>Field value</returns>
            protected internal virtual object getBindedFieldInternal (
                                                                      object _shape,
                                                                      int _field,
                                                                      int _cursor
                                                                      )
            {
                object
                    Result ;
                    Result = NullVar() ;
                return Result ;
            }

            /// <summary>
            /// Return statistical information about field
            /// </summary>
            /// <param name="_field">
            /// field name
            /// </param>
            /// <param name="_function">
            /// function ('avg', 'count', 'countnull', 'max', 'majority',
            /// 'median', 'min', 'minority', 'range', 'stdev',
            /// 'sum', 'variance', 'variety')
            /// </param>
            /// <returns>
            /// value of function or null
            /// </returns>
            /// <exception cref="T:LorlaRel.RENNORIX.EGIS_SqlException">
            /// wrong name
            /// </exception>
            protected internal object getStatistics (
                               string _field,
                               string _function
                               )
            {
                string
                    fun,
                    fld ;
                DRAROVEL_StatisticsResult
                    entry ;
                object
                    Result ;

                // The first request for a field and function pair registers it and returns Null.
                // Once an entry is requested or calculated, its current Value is returned. Unknown
                // function names return Null and register nothing.
                Result = NullVar();
                // Function names are trimmed and upper-cased, field names are only trimmed.
                fun     = UpperCase( Trim( _function ) ) ;
                fld     = Trim( _field ) ;
                entry   = Statistics.Get( fld );

                if        ( fun == "COUNT"  ) {
                    if ( ( entry != null )  &&
                         ( entry.Count.Calculated || entry.Count.Requested ) ) {
                            Result = entry.Count.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Count );
                } else if ( fun == "AVG") {
                    if ( ( entry != null )  &&
                         ( entry.Average.Calculated || entry.Average.Requested ) ) {
                            Result = entry.Average.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Average );
                } else if ( fun == "COUNTNULL")  {
                    if ( ( entry != null )  &&
                         ( entry.CountMissings.Calculated || entry.CountMissings.Requested ) ) {
                            Result = entry.CountMissings.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.CountMissings );
                } else if ( fun == "MAX") {
                    if ( ( entry != null ) &&
                         ( entry.Max.Calculated || entry.Max.Requested ) ) {
                            Result = entry.Max.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Max );
                } else if ( fun == "MAJORITY") {
                    if ( ( entry != null ) &&
                         ( entry.Majority.Calculated || entry.Majority.Requested ) ) {
                            Result = entry.Majority.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Majority );
                } else if ( fun == "MEDIAN") {
                    if ( ( entry != null ) &&
                         ( entry.Median.Calculated || entry.Median.Requested ) ) {
                            Result = entry.Median.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Median );
                } else if ( fun == "MIN") {
                    if ( ( entry != null ) &&
                         ( entry.Min.Calculated || entry.Min.Requested ) ) {
                            Result = entry.Min.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Min );
                } else if ( fun == "MINORITY") {
                    if ( ( entry != null ) &&
                         ( entry.Minority.Calculated || entry.Minority.Requested ) ) {
                            Result = entry.Minority.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Minority );
                } else if ( fun == "RANGE") {
                    if ( ( entry != null ) &&
                         ( entry.Range.Calculated || entry.Range.Requested ) ) {
                            Result = entry.Range.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Range );
                } else if ( fun == "STDEV") {
                    if ( ( entry != null ) &&
                         ( entry.StandardDeviation.Calculated || entry.StandardDeviation.Requested ) ) {
                            Result = entry.StandardDeviation.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.StandardDeviation );
                } else if ( fun == "SUM") {
                    if ( ( entry != null ) &&
                         ( entry.Sum.Calculated || entry.Sum.Requested ) ) {
                            Result = entry.Sum.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Sum );
                } else if ( fun == "VARIANCE") {
                    if ( ( entry != null ) &&
                         ( entry.Variance.Calculated || entry.Variance.Requested ) ) {
                            Result = entry.Variance.Value ;
                     } else
                         requestStatistics(fld, DRAROVEL_StatisticalFunction.Variance );
                } else if ( fun == "VARIETY") {
                    if ( ( entry != null ) &&
                         ( entry.Variety.Calculated || entry.Variety.Requested ) ) {
                            Result = entry.Variety.Value ;
                     } else
                         requestStatistics( fld, DRAROVEL_StatisticalFunction.Variety );
                }

                return Result ;
            }


            /// <summary>
            /// Check if Shape is in scope
            /// </summary>
            /// <param name="_shape">
            /// Shape object to be checked
            /// </param>
            /// <param name="_extent">Check extent</param>
            /// <param name="_cursor">
            /// Index of cursor state.
            /// </param>
            /// <returns>
            /// True if in scope
            /// </returns>
            protected internal bool isShapeVisible (
                                                   DRAROVEL_Shape _shape,
                                                   DRAROVEL_Extent _extent,
                                                   int _cursor
                                                   )
            {
                DRAROVEL_Extent
                    ext ;
                DRAROVEL_Point
                    pt ;
                int
                    Smart ;
                DRAROVEL_ViewerRef
                    vwr ;
                bool
                    Result ;

                // A null or empty shape is never visible, whatever the extent.
                if ( ( _shape == null ) || _shape.IsEmpty ) {
                   Result = false;
                   return Result ;
                }

                Result = true;
                ext = _shape.Extent;
                vwr = Viewer;

                // An extent whose minimum exceeds its maximum on either axis matches nothing.
                if (  !( ( _extent.XMin <= _extent.XMax ) && ( _extent.YMin <= _extent.YMax ) ) ) {
                   Result = false ;
                   return Result ;
                }

                // Bounding-box overlap with inclusive edges, so a shape that only touches the
                // border of the extent still counts as visible.
                if ( ext.XMax < _extent.XMin ) {
                   Result = false;
                   return Result ;
                }
                if ( ext.XMin > _extent.XMax ) {
                   Result = false;
                   return Result ;
                }
                if ( ext.YMax < _extent.YMin ) {
                   Result = false;
                   return Result ;
                }
                if ( ext.YMin > _extent.YMax ) {
                   Result = false;
                   return Result ;
                }
                // While painting, shapes belonging to an inactive sublayer are hidden.
                if ( vwr != null && vwr.Ref.InPaint && _shape.Layer.ParentLayer != null ) {
                    if ( !_shape.Layer.Active ) {
                       Result = false;
                       return Result ;
                    }
                }
                // While the aggregator prepares, smart-size suppression is skipped and the shape
                // counts as visible.
                if ( ( FDynamicAggregator != null ) && FDynamicAggregator.IsPreparing ) {
                   return Result ;
                }

                // Smart-size suppression applies only to cursor 0 while painting, and never to a
                // selected shape when a selection exists. Points are hidden when they lie within
                // SmartSize, in pixels, of the last drawn marker. Other shapes are hidden when
                // their width plus height, in pixels, is within SmartSize.
                if ( ( _cursor == 0 ) && vwr != null && vwr.Ref.InPaint ) {
                       if ( ( SelectedList.Count == 0 ) || !( _shape.IsSelected ) ) {
                          Smart = _shape.SmartSize;
                          if ( Smart != 0 ) {
                             if( _shape.ShapeType == DRAROVEL_ShapeType.MultiPoint ) {
                                if( GisIsEmptyExtent( _shape.Extent ) ) {
                                    // A multipoint is tested only when its extent is empty.
                                    // Example: a distance of 2 units at zoom 3 pixels per unit
                                    // with factor 1 gives 6 pixels, so a SmartSize converting to 8
                                    // pixels hides the shape.
                                    if( ( GisPoint2Point( oldMarkerPoint,
                                                         _shape.Centroid() ) *
                                          vwr.Ref.Zoom * findSmartSizeFactor ) <=
                                       vwr.Ref.TwipsToPixels( Smart ) ) Result = false;
                                }
                             } else if ( _shape.ShapeType == DRAROVEL_ShapeType.Point ) {
                                pt = GisPoint( ext.XMin, ext.YMin );
                                if ( ( GisPoint2Point( oldMarkerPoint,
                                                       pt
                                                     ) * vwr.Ref.Zoom * findSmartSizeFactor
                                     ) <= vwr.Ref.TwipsToPixels( Smart )
                                )  Result = false;
                            } else {
                                // Example: an extent of 1 by 0.5 units at zoom 4 gives (1 + 0.5) *
                                // 4 = 6 pixels. A SmartSize of 8 pixels hides the shape, while 5
                                // pixels keeps it.
                                if ( ( ( ext.XMax - ext.XMin ) + ( ext.YMax - ext.YMin ) ) *
                                      vwr.Ref.Zoom * findSmartSizeFactor <=
                                      vwr.Ref.TwipsToPixels( Smart ) )
                                   Result = false;
                            }
                         }
                      }
               }
               return Result ;
            }

        #endregion properties protected

        /// <summary>
        /// Apply automatic styling when layer is created.
        /// </summary>
        protected internal override void doApplyAutoStyle(
                                                         )
        {
            DRAROVEL_Color
                point_color,
                line_color,
                area_color
                ;

            point_color = DRAROVEL_Color.None;
            line_color = DRAROVEL_Color.None;
            area_color = DRAROVEL_Color.None;

            // The first pass styles only the default type, using ramp colors.
            switch( DefaultShapeType ) {
                case DRAROVEL_ShapeType.Point:
                case DRAROVEL_ShapeType.MultiPoint:
                        autoStyleMarker( point_color, true );
                        break;
                case DRAROVEL_ShapeType.Arc:
                        autoStyleLine( line_color, true );
                        break;
                case DRAROVEL_ShapeType.Polygon:
                case DRAROVEL_ShapeType.MultiPatch:
                        autoStyleArea( area_color, true );
                        break;
                case DRAROVEL_ShapeType.Complex:
                        autoStyleMarker( point_color , true);
                        autoStyleLine( line_color, true );
                        autoStyleArea( area_color, true );
                        break;
            }

            // When SubType has bit 4 set or is zero, every supported type is restyled with colors
            // of a single hue, and the legend is shown only for the default type.
            if( ( ( 4 & SubType ) != 0 ) || ( SubType == 0 ) ) {
                point_color = __Global.GisColorRampList().ByName( "UniquePastel" )
                        .NextColor(  ) ;
                line_color = ( __Global.GisColorRampList().ByName( "UniqueDeep" )
                        as DRAROVEL_GradientMapUnique
                        ).CreateColorFromHue( point_color.H )
                        ;
                area_color = ( __Global.GisColorRampList().ByName( "UniqueLight" )
                        as DRAROVEL_GradientMapUnique
                        ).CreateColorFromHue( point_color.H ) ;
                if( ( 8 & (int)SupportedShapes ) != 0 )
                    autoStyleMarker( point_color,
                           ( DRAROVEL_ShapeType.MultiPoint == DefaultShapeType ) );
                if( ( 4 & (int)SupportedShapes ) != 0 )
                    autoStyleMarker( point_color,
                           ( DRAROVEL_ShapeType.Point == DefaultShapeType ) );
                if( ( 16 & (int)SupportedShapes ) != 0 )
                    autoStyleLine( line_color,
                           ( DRAROVEL_ShapeType.Arc == DefaultShapeType ) );
                if( ( 128 & (int)SupportedShapes ) != 0 )
                    autoStyleArea( area_color,
                           ( DRAROVEL_ShapeType.MultiPatch == DefaultShapeType ) );
                if( ( 32 & (int)SupportedShapes ) != 0 )
                    autoStyleArea( area_color,
                           ( DRAROVEL_ShapeType.Polygon == DefaultShapeType ) );
            }
        }

        private void autoStyleMarker(
                                     DRAROVEL_Color _color,
                                     bool _showLegend
                                    )
        {
            DRAROVEL_Color
                color ;

            color = _color ;
            if ( color == DRAROVEL_Color.None )
               color = __Global.GisColorRampList().ByName( "UniquePastel" ).NextColor() ;

            // The marker style is picked at random from the first seven styles, so repeated calls
            // give different markers.
            Params.Marker.Style = (DRAROVEL_MarkerStyle)GetRandom( 7 ) ;
            Params.Marker.Size = 160 ;
            Params.Marker.Color = color ;
            Params.Marker.OutlineWidth = 1 ;
            Params.Marker.OutlineColor = DRAROVEL_Color.FromARGB( 0xFF000000 ) ;
            Params.Marker.ShowLegend = _showLegend ;
        }

        private void autoStyleLine(
                                   DRAROVEL_Color _color,
                                   bool _showLegend
                                  )
        {
            DRAROVEL_Color
                color ;

            color = _color ;
            if ( color == DRAROVEL_Color.None )
               color = __Global.GisColorRampList().ByName( "UniqueDeep" ).NextColor() ;

            Params.Line.Color = color ;
            Params.Line.Width = 20 ;
            Params.Line.ShowLegend = _showLegend ;
        }

        private void autoStyleArea(
                                   DRAROVEL_Color _color,
                                   bool _showLegend
                                  )
        {
            DRAROVEL_Color
                color ;

            color = _color ;
            if ( color == DRAROVEL_Color.None )
               color = __Global.GisColorRampList().ByName( "UniqueLight" ).NextColor() ;

            Params.Area.Color = color ;
            Params.Area.OutlineColor = DRAROVEL_Color.FromARGB( 0xFF6E6E6E ) ;
            Params.Area.ShowLegend = _showLegend ;
        }

        /// <summary>
        /// Initialize parameters.
        /// </summary>
        protected internal override void setUp(
                                              )
        {
            base.setUp();

            // A generic vector layer accepts every shape type and every dimension.
            FSupportedShapes = default( DRAROVEL_ShapeType ) ;
            FSupportedShapes |= DRAROVEL_ShapeType.Point ;
            FSupportedShapes |= DRAROVEL_ShapeType.Arc ;
            FSupportedShapes |= DRAROVEL_ShapeType.Polygon ;
            FSupportedShapes |= DRAROVEL_ShapeType.MultiPoint ;
            FSupportedShapes |= DRAROVEL_ShapeType.Complex ;
            FSupportedShapes |= DRAROVEL_ShapeType.MultiPatch ;

            FSupportedDimensions = default( DRAROVEL_DimensionType ) ;
            FSupportedDimensions |= DRAROVEL_DimensionType.XY ;
            FSupportedDimensions |= DRAROVEL_DimensionType.XYZ ;
            FSupportedDimensions |= DRAROVEL_DimensionType.XYM ;
            FSupportedDimensions |= DRAROVEL_DimensionType.XYZM ;

            FFileInfo = "Generic Vector Layer";
        }

        /// <summary>
        /// Initialize parameters.
        /// </summary>
        protected internal override void setUp2(
                                               )
        {

           base.setUp2() ;
           // The index starts off. An existing index file turns it on whatever the viewer says;
           // otherwise the viewer's setting is used. Field definitions are read before field
           // rules.
           UseRTree = false;

           // if RTree exists, read it.
           if(__Global.SafeFileExists(PathRTree)) {
              UseRTree = true;
           } else if( Viewer != null ) {
              UseRTree = Viewer.Ref.UseRTree;
           }

           ReadFieldDefinition();
           ReadFieldRules();
        }

        /// <summary>
        /// Initialize parameters.
        /// </summary>
        protected internal override void setUp3(
                                               )
        {
            bool
                is_modified ;

            base.setUp3() ;
            // The modified state is captured before the 3D defaults are applied. If params were
            // untouched, the serial is reset so these defaults do not count as a change.
            is_modified = ParamsList.IsModified(  ) ;
            // XYZM is checked first, then XYM, then XYZ. Only the XYM case places shapes on the
            // DEM with the lowest basement.
            if ( ( DRAROVEL_DimensionType.XYZM  & SupportedDimensions ) != 0 ) {
               fset_View3DMode( DRAROVEL_3DLayerType.Shapes );
               Params.Ground = DRAROVEL_3DGroundType.AboveZero ;

               Params.Basement = DRAROVEL_3DBasementType.Off;
            } else if ( ( DRAROVEL_DimensionType.XYM & SupportedDimensions ) != 0 ) {
               fset_View3DMode( DRAROVEL_3DLayerType.Shapes );
               Params.Ground = DRAROVEL_3DGroundType.OnDem ;
               Params.Basement = DRAROVEL_3DBasementType.Lowest;
            } else if ( ( DRAROVEL_DimensionType.XYZ & SupportedDimensions ) != 0 ) {
               fset_View3DMode( DRAROVEL_3DLayerType.Shapes );
               Params.Ground = DRAROVEL_3DGroundType.AboveZero ;
            Params.Basement = DRAROVEL_3DBasementType.Off;
            } else {
               fset_View3DMode( DRAROVEL_3DLayerType.Off );
               Params.Ground = DRAROVEL_3DGroundType.OnDem ;
               Params.Basement = DRAROVEL_3DBasementType.Off;
            }
            if ( !is_modified )
               ParamsList.ResetSerial(  ) ;
        }

        /// <summary>
        /// Apply all options from the configuration file.
        /// </summary>
        /// <param name="_cfg">
        /// configuration file object
        /// </param>
        protected internal override void applyConfigOptions(
                                                           DRAROVEL_ConfigAbstract _cfg
                                                           )
        {
            DRAROVEL_Config
                cfg ;
            string
                aggr_name ;
            DRAROVEL_DynamicAggregatorAbstract
                aggr ;
            base.applyConfigOptions(_cfg);

            cfg = _cfg as
                      DRAROVEL_Config ;
            FMultipassRendering = cfg.ReadBoolean( "MultipassRendering",
                                    FMultipassRendering );
            FIgnoreShapeParams = cfg.ReadBoolean( "IgnoreShapeParams",
                                    FIgnoreShapeParams );
            FScope = cfg.ReadString( "Scope",
                                    FScope );
            FScopeExtent.XMin = cfg.ReadFloat( "ScopeExtent.XMin",
                                    FScopeExtent.XMin );
            FScopeExtent.XMax = cfg.ReadFloat( "ScopeExtent.XMax",
                                    FScopeExtent.XMax );
            FScopeExtent.YMin = cfg.ReadFloat( "ScopeExtent.YMin",
                                    FScopeExtent.YMin );
            FScopeExtent.YMax = cfg.ReadFloat( "ScopeExtent.YMax",
                                    FScopeExtent.YMax );
            JoinPrimary = cfg.ReadString( "JoinPrimary",
                                    JoinPrimary );
            JoinForeign = cfg.ReadString( "JoinForeign",
                                    JoinForeign );
            // A non-empty aggregator name in the config creates an aggregator. useConfig is true
            // only while the config is applied, and SetUp runs again after the aggregator's
            // options are read.
            aggr_name = cfg.ReadString(
                                    "Aggregator.Name" ,
                                    ""
                                  );
            if( aggr_name != "" ) {
               aggr = DRAROVEL_DynamicAggregatorFactory.CreateInstance( aggr_name, this ) ;
               aggr.useConfig = true;
               DynamicAggregator = aggr;
               if ( DynamicAggregator != null ) {
                  DynamicAggregator.applyConfigOptions( _cfg );
                  DynamicAggregator.SetUp();
               }
               aggr.useConfig = false;
            }
        }

        /// <summary>
        /// Store all options to the configuration file.
        /// </summary>
        /// <param name="_cfg">
        /// configuration file object
        /// </param>
        protected internal override void storeConfigOptions(
                                                           DRAROVEL_ConfigAbstract _cfg
                                                           )
        {
            DRAROVEL_Config
                cfg ;

            base.storeConfigOptions(_cfg);

            cfg = _cfg as
                      DRAROVEL_Config ;
            cfg.WriteBoolean( "MultipassRendering",
                              FMultipassRendering,
                              false );
            cfg.WriteBoolean( "IgnoreShapeParams",
                              FIgnoreShapeParams,
                              false );

            cfg.WriteString( "Scope",
                               FScope,
                               "");
            cfg.WriteFloat( "ScopeExtent.XMin",
                              FScopeExtent.XMin,
                              __Global.GisNoWorld().XMin );
            cfg.WriteFloat( "ScopeExtent.XMax",
                              FScopeExtent.XMax,
                              __Global.GisNoWorld().XMax );
            cfg.WriteFloat( "ScopeExtent.YMin",
                              FScopeExtent.YMin,
                              __Global.GisNoWorld().YMin );
            cfg.WriteFloat( "ScopeExtent.YMax",
                              FScopeExtent.YMax,
                              __Global.GisNoWorld().YMax );

            cfg.WriteString( "JoinPrimary",
                               JoinPrimary,
                               "");
            cfg.WriteString( "JoinForeign",
                               JoinForeign,
                               "");

            // An empty name is written when there is no aggregator, so reloading the config
            // creates none.
            if ( DynamicAggregator == null ) {
                  cfg.WriteString( "Aggregator.Name",
                                  "",
                                  ""
                          );
            } else {
                  cfg.WriteString( "Aggregator.Name",
                                  DynamicAggregator.Name,
                                  ""
                          );
                  DynamicAggregator.storeConfigOptions( _cfg );
            }
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_shape">Original shape.</param>
        /// <returns>
        /// If shape was edited, returns edited shape.
        /// Otherwise returns original shape.
        /// </returns>
        protected internal DRAROVEL_Shape getEdited(
                                               DRAROVEL_Shape _shape
                                               )
        {
            int
                dummy ;
            DRAROVEL_Shape
                Result;

            // The Uid is looked up in Items first and then in the edited list, so an edited copy
            // is returned when one exists. Null passes through unchanged.
            dummy = 0;
            Result = _shape;
            if ( _shape == null )
               return Result ;
            if ( getShapePos( _shape.Uid, ref dummy ) ) {
                Result = Items[dummy] ;
            }
            if ( getEditedPos( Result.Uid, ref dummy ) ) {
               Result = FEditedItems[dummy];
            }
            return Result ;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_shape">Shape to be opened</param>
        /// <param name="_value">Base value</param>
        /// <param name="_cursor">Index of cursor state</param>
        /// <returns>
        /// True if successful.
        /// </returns>
        protected internal bool lockRender(
                                          DRAROVEL_Shape _shape ,
                                          double _value ,
                                          int _cursor
                                          )
        {
            bool
                Result ;
            bool
                rendered ;
            int
                i ;
            DRAROVEL_Color
                color ;
            int
                size ;
            DRAROVEL_ParamsRender
                param_render ;
            TList<DRAROVEL_SqlQuery>
                lst ;
            DRAROVEL_ParamsLine
                params_line ;
            DRAROVEL_ParamsArea
                params_area ;
            DRAROVEL_ParamsMarker
                params_marker ;
            DRAROVEL_ParamsLabel
                params_label ;
            DRAROVEL_ParamsChart
                params_chart ;

            color       = new DRAROVEL_Color();
            size        = 0;

            // On success the lock stays held and unlockRender releases it. It is released here
            // only on failure.
            LockRenderInternal();

            Result = false ;
            try {
               // prepareRender always fills color and size, using ColorDefault and SizeDefault
               // when no zone applies.
               rendered = prepareRender( _shape, _value, _cursor, Params, ref color, ref size );
               param_render = Params.Render ;

               params_line      = Params.Line ;
               params_area      = Params.Area ;
               params_marker    = Params.Marker ;
               params_label     = Params.Labels ;
               params_chart     = Params.Chart ;

               // Chart values are computed for each shape. A chart entry without an expression
               // gets 1.7e+308 as its value.
               if( !IsStringEmpty( param_render.Chart ) && ( _shape != null ) ) {
                  lst = param_render.ChartObj ;
                  Array.Resize( ref params_chart.ValuesInternal, lst.Count )  ;

                  for ( i = 0; i <= ( params_chart.ValuesInternal != null ? params_chart.ValuesInternal.Length : 0 ) - 1; i++ ) {
                      if ( lst[i] != null )
                         params_chart.ValuesInternal[i] =
                             lst[i].ParseAsFloat( _shape  , 0, _cursor );
                      else
                          params_chart.ValuesInternal[i] = 1.7e+308;
                  }
               }

               // The serial is saved so unlockRender can put it back and the temporary
               // substitutions below do not count as a params change.
               FLockedRender.oldSerial   = Params.Serial;

               // The b* flags record which sections were backed up during this lock. Each section
               // is backed up at most once, before its first change.
               FLockedRender.bLine   = false;
               FLockedRender.bArea   = false;
               FLockedRender.bMarker = false;
               FLockedRender.bLabel  = false;
               FLockedRender.bChart  = false;

               // Each marker value is replaced by the computed size or color. When prepareRender
               // failed, the matching d* value is used instead.
               if( params_line.Width == RENDER_SIZE ) {
                   backupLine( params_line );
                   if( rendered )
                       params_line.Width = size;
                   else
                       params_line.Width  = FLockedRender.dLine.Width;
               }
               if( params_line.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupLine( params_line );
                   if( rendered )
                       params_line.Color = color;
                   else
                       params_line.Color = FLockedRender.dLine.Color;
               }
               if( params_line.OutlineWidth == RENDER_SIZE ) {
                   backupLine( params_line );
                   if( rendered )
                       params_line.OutlineWidth = size;
                   else
                       params_line.OutlineWidth = FLockedRender.dLine.OutlineWidth;
               }
               if( params_line.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupLine( params_line );
                   if( rendered )
                       params_line.OutlineColor = color;
                   else
                       params_line.OutlineColor = FLockedRender.dLine.OutlineColor;
               }
               if( params_line.OffsetX == RENDER_SIZE ) {
                   backupLine( params_line );
                   if( rendered )
                      params_line.OffsetX = size;
                   else
                      params_line.OffsetX = FLockedRender.dLine.OffsetX;
               }
               if( params_line.OffsetY == RENDER_SIZE ) {
                   backupLine( params_line );
                   if( rendered )
                       params_line.OffsetY = size;
                   else
                       params_line.OffsetY = FLockedRender.dLine.OffsetY;
               }

               if( params_area.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupArea( params_area );
                   if( rendered )
                      params_area.Color = color;
                   else
                      params_area.Color = FLockedRender.dArea.Color;
               }
               if( params_area.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupArea( params_area );
                   if( rendered )
                       params_area.OutlineColor = color;
                   else
                       params_area.OutlineColor = FLockedRender.dArea.OutlineColor;
               }
               if( params_area.OutlineWidth == RENDER_SIZE ) {
                   backupArea( params_area );
                   if( rendered )
                       params_area.OutlineWidth = size;
                   else
                       params_area.OutlineWidth = FLockedRender.dArea.OutlineWidth;
               }
               if( params_area.OffsetX == RENDER_SIZE ) {
                   backupArea( params_area );
                   if( rendered )
                        params_area.OffsetX = size;
                   else
                       params_area.OffsetX = FLockedRender.dArea.OffsetX;
               }
               if( params_area.OffsetY == RENDER_SIZE ) {
                   backupArea( params_area );
                   if( rendered )
                       params_area.OffsetY = size;
                   else
                       params_area.OffsetY = FLockedRender.dArea.OffsetY;
               }
               if( params_marker.Size == RENDER_SIZE ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.Size  = size;
                   else
                       params_marker.Size  = FLockedRender.dMarker.Size;
               }
               if( params_marker.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.Color = color;
                   else
                       params_marker.Color = FLockedRender.dMarker.Color;
               }
               if( params_marker.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.OutlineColor = color;
                   else
                       params_marker.OutlineColor = FLockedRender.dMarker.OutlineColor;
               }
               if( params_marker.OutlineWidth == RENDER_SIZE ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.OutlineWidth = size;
                   else
                       params_marker.OutlineWidth = FLockedRender.dMarker.OutlineWidth;
               }
               if( params_marker.OffsetX == RENDER_SIZE ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.OffsetX = size;
                   else
                       params_marker.OffsetX = FLockedRender.dMarker.OffsetX;
               }
               if( params_marker.OffsetY == RENDER_SIZE ) {
                   backupMarker( params_marker );
                   if( rendered )
                       params_marker.OffsetY = size;
                   else
                       params_marker.OffsetY = FLockedRender.dMarker.OffsetY;
               }

               if( params_label.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.Color = color;
                   else
                       params_label.Color = FLockedRender.dLabel.Color;
               }
               if( params_label.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.OutlineColor = color;
                   else
                       params_label.OutlineColor = FLockedRender.dLabel.OutlineColor;
               }
               if( params_label.OutlineWidth == RENDER_SIZE ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.OutlineWidth = size;
                   else
                       params_label.OutlineWidth = FLockedRender.dLabel.OutlineWidth;
               }
               if( params_label.FontSize == RENDER_SIZE ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.FontSize = size;
                   else
                       params_label.FontSize = FLockedRender.dLabel.FontSize;
               }
               if( params_label.FontColor.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.FontColor = color;
                   else
                       params_label.FontColor = FLockedRender.dLabel.FontColor;
               }
               if( params_label.OffsetX == RENDER_SIZE ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.OffsetX = size;
                   else
                       params_label.OffsetX = FLockedRender.dLabel.OffsetX;
               }
               if( params_label.OffsetY == RENDER_SIZE ) {
                   backupLabel( params_label );
                   if( rendered )
                       params_label.OffsetY = size;
                   else
                       params_label.OffsetY = FLockedRender.dLabel.OffsetY;
               }

               if( params_chart.Size == RENDER_SIZE ) {
                   backupChart( params_chart );
                   if( rendered )
                       params_chart.Size = size;
                   else
                       params_chart.Size = FLockedRender.dChart.Size;
               }

                Result = true;
            } finally {
                // Only the failure path releases the lock. On success the caller owns it until
                // unlockRender.
                if (!Result  ) UnlockRenderInternal(  ) ;
            }
            return Result ;
        }

        private void backupLine( DRAROVEL_ParamsLine _params )
        {
            // The backup is taken only once per lock, so the saved copy always holds the values
            // from before any substitution.
            if ( !FLockedRender.bLine ) {
               FLockedRender.bLine = true ;
               FLockedRender.pLine.Assign( _params ) ;
            }
        }

        private void backupArea( DRAROVEL_ParamsArea _params )
        {
            if ( !FLockedRender.bArea ) {
               FLockedRender.bArea = true ;
               FLockedRender.pArea.Assign( _params ) ;
            }
        }

        private void backupMarker( DRAROVEL_ParamsMarker _params )
        {
            if ( !FLockedRender.bMarker ) {
               FLockedRender.bMarker = true ;
               FLockedRender.pMarker.Assign( _params ) ;
            }
        }

        private void backupLabel( DRAROVEL_ParamsLabel _params )
        {
            if ( !FLockedRender.bLabel ) {
               FLockedRender.bLabel = true ;
               FLockedRender.pLabel.Assign( _params ) ;
            }
        }

        private void backupChart( DRAROVEL_ParamsChart _params )
        {
            if ( !FLockedRender.bChart ) {
               FLockedRender.bChart = true ;
               FLockedRender.pChart.Assign( _params ) ;
            }
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        protected internal void unlockRender(
                                            )
        {
            // Must follow a successful lockRender. Only the sections that were backed up are
            // restored, then the serial is put back, and the lock is released last.
            if ( FLockedRender.bLine ) {
               Params.Line.Assign( FLockedRender.pLine );
            }

            if ( FLockedRender.bArea ) {
               Params.Area.Assign( FLockedRender.pArea );
            }

            if ( FLockedRender.bMarker ) {
               Params.Marker.Assign( FLockedRender.pMarker );
            }

            if ( FLockedRender.bLabel ) {
               Params.Labels.Assign( FLockedRender.pLabel );
            }

            if ( FLockedRender.bChart ) {
               Params.Chart.Assign( FLockedRender.pChart );
            }

            Params.Serial = FLockedRender.oldSerial;
            UnlockRenderInternal(  ) ;
           }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_shape">Shape to be opened.</param>
        /// <param name="_value">Base value.</param>
        /// <param name="_cursor">Index of cursor state.</param>
        /// <param name="_paramsVector">VectorParam section pointer.</param>
        /// <param name="_renderColor">RenderColor parameter.</param>
        /// <param name="_renderSize">RenderSize parameter.</param>
        /// <returns>
        /// True on success.
        /// </returns>
        protected internal bool prepareRender(
                                             DRAROVEL_Shape _shape,
                                             double _value,
                                             int _cursor,
                                             DRAROVEL_ParamsSectionVector _paramsVector,
                                             ref DRAROVEL_Color _renderColor,
                                             ref int _renderSize
                                             )
        {
            double
                val,
                v1, v2, v3, v4, ve1, ve2,
                epsi ;
            bool
                zones_on,
                zones_ex_on,
                zones_above,
                gap_on
                ;
            DRAROVEL_ParamsRender
                params_render ;
            T_renderZone
                zone ;

            v1 = 0;
            v2 = 0;
            v3 = 0;
            v4 = 0;
            ve1 = 0;
            ve2 = 0;
            zone = new T_renderZone() ;
            bool
                Result=false;
            zones_above = true ;

            params_render = _paramsVector.Render ;

            // Defaults are returned unless a zone band applies. A true result means drawing goes
            // ahead with these values.
            _renderSize  = params_render.SizeDefault ;
            _renderColor = params_render.ColorDefault ;

            // An absent expression, no zones, or a band whose minimum is not below its maximum all
            // end here with the defaults and true.
            if ( IsStringEmpty( params_render.Expression ) ) {
               return true ;
            }

            //computes epsilon
            epsi = 1e-12 ;
            //values for standard simple rendering
            zones_on = ( params_render.Zones != 0 );
            // The tolerance is at least 1e-12 and grows with the width of the band. Example: a
            // band 0..1000000 gives a tolerance of 1e-6.
            if ( zones_on ) {
                if ( params_render.MinVal < params_render.MaxVal )
                {
                  v1 = params_render.MinVal;
                  v2 = params_render.MaxVal;
                  epsi = Max(epsi, ( v2 - v1 ) * 1e-12 );
                } else {
                 return true ;
                }
            }
           //values for ex rendering
            zones_ex_on = ( params_render.ZonesEx != 0 );
            if ( zones_ex_on ) {
                if ( params_render.MinValEx < params_render.MaxValEx ) {
                  v3 = params_render.MinValEx;
                  v4 = params_render.MaxValEx;
                  epsi = Max(epsi, ( v4 - v3 ) * 1e-12 );
                } else {
                  return true ;
                }
                // zones_above is true when the primary band lies at or above the extra band at
                // both ends. Example: Zones 0..100 with ZonesEx -50..0 counts as above, while
                // ZonesEx 50..150 does not.
                if( zones_on ) {
                    if ( ( v1 < v3 ) || ( v2 < v4 ) ) {
                      zones_above = false;
                    }
                }
            }
            if (  !( zones_on ) && !( zones_ex_on ) ) {
               return true ;
            }

            try {
              // The combined zone spans both bands, so the outer range check below covers either
              // one.
              zone.MinVal = 1.7e+308;
              zone.MaxVal = -1.7e+308;
              if ( zones_on ) {
                 zone.MinVal = Min(zone.MinVal, v1);
                 zone.MaxVal = Max(zone.MaxVal, v2);
              }

              if ( zones_ex_on ) {
                 zone.MinVal = Min(zone.MinVal, v3);
                 zone.MaxVal = Max(zone.MaxVal, v4);
              }
              gap_on = false;
              if ( zones_on && zones_ex_on ) {
                 ve1 = 1.7e+308;
                 ve2 = -1.7e+308;
                 // A gap between the bands exists when their facing ends differ. Example: Zones
                 // 0..100 above ZonesEx -50..-10 leaves a gap from -10 to 0, and a value of -5 in
                 // it gets the defaults.
                 if ( zones_above && !GisIsSameValue( v1, v4, epsi ) ) {
                    gap_on = true;
                    ve1 = v4;
                    ve2 = v1;
                 } else if ( !zones_above && !GisIsSameValue( v2, v3, epsi ) ) {
                    gap_on = true;
                    ve1 = v2;
                    ve2 = v3;
                 }
              }

              if ( _shape != null ) {
                  BindSqlQueryInternal( params_render.ExpressionObj );
                  // A shape without a value parses to MinVal - 10000000, which lies below the zone
                  // and therefore yields the defaults.
                  val = params_render.ExpressionObj.ParseAsFloat( _shape  , zone.MinVal - 10000000, _cursor );
                  if ( val < zone.MinVal ) {
                     Result = true;
                     return Result ;
                  }
              } else
                   val = _value;

              if ( gap_on ) {
                 if ( ( val > ve1 + epsi ) && ( val < ve2 - epsi ) ) {
                    Result = true;
                    return Result ;
                 }
              }

              // Both ends of the zone are inclusive within the tolerance. Values outside every
              // band keep the defaults.
              if ( ( val >= zone.MinVal - epsi ) && ( val < zone.MaxVal + epsi ) ) {
                 // With two bands the value is matched to the band that contains it, and that
                 // band's zone count and colors are used.
                 if ( zones_ex_on ) {
                    if ( zones_above ) {
                       if ( ( val >= v1 - epsi ) && ( val < v2 + epsi ) ) {
                           selectZones( ref zone,
                                        params_render.Zones,
                                        false,
                                        v1,
                                        v2
                                      );
                       } else {
                           selectZones( ref zone,
                                        params_render.ZonesEx,
                                        true,
                                        v3,
                                        v4
                                      );
                       }
                    } else {
                       if ( ( val >= v3 - epsi ) && ( val < v4 + epsi ) ) {
                           selectZones( ref zone,
                                        params_render.ZonesEx,
                                        true,
                                        v3,
                                        v4
                                      );
                       } else {
                           selectZones( ref zone,
                                        params_render.Zones,
                                        false,
                                        v1,
                                        v2
                                      );
                       }
                    }
                 } else {
                    selectZones( ref zone,
                                 params_render.Zones,
                                 false,
                                 v1,
                                 v2
                               );
                 }

                 // Color and size are derived only when the selected band has a non-zero zone
                 // count.
                 if ( zone.CurrZones > 0 ) {
                    _renderColor = zoneColor( zone, params_render, val, zone.UseBandEx );
                    _renderSize  = zoneSize( zone, params_render, val, zone.UseBandEx );
                 }
              }
              Result = true;
            }
            catch {
            }
            // False is reached only through the catch above. lockRender then falls back to the d*
            // values, and legendRender keeps the defaults already set.
            return Result ;
        }

        private void selectZones(
                                 ref T_renderZone _zone,
                                 int _zones,
                                 bool _useBandEx,
                                 double _minVal,
                                 double _maxVal
                                )
        {
            // Only the absolute zone count is stored. The sign matters only in zoneColor and
            // zoneSize, where a negative count selects base 0.2.
            _zone.CurrZones = Abs( _zones ) ;
            _zone.UseBandEx = _useBandEx ;
            if ( _zone.CurrZones < 0 ) {
               _zone.MinVal = 1.7e+308 ;
               _zone.MaxVal = 1.7e+308 ;
            } else {
               _zone.MinVal = _minVal ;
               _zone.MaxVal = _maxVal ;
            }
        }

        private DRAROVEL_Color zoneColor(
                                     T_renderZone _zone,
                                     DRAROVEL_ParamsRender _render,
                                     double _value,
                                     bool _useBandEx
                                    )
        {
            DRAROVEL_Color
                start_color,
                end_color,
                Result ;
            double
                base_val ;

            // A color ramp takes precedence over the start and end colors. A negative zone count
            // forces interpolation base 0.2 whatever InterpolationBase holds. A zone of zero width
            // returns ColorDefault.
            if ( _zone.MaxVal != _zone.MinVal ) {
               if ( _render.ColorRamp != null ) {
                  Result = __Global.ColorFromColorRamp( _render.ColorRamp,
                                                        _zone.MinVal,
                                                        _zone.MaxVal,
                                                        _value,
                                                        ref FColorRampIndex
                                                      ) ;
               } else {
                  base_val = _render.InterpolationBase ;
                  if ( _useBandEx ) {
                     start_color = _render.StartColorEx ;
                     end_color   = _render.EndColorEx ;
                     if ( _render.ZonesEx < 0 )
                        base_val = 0.2 ;
                  } else {
                     start_color = _render.StartColor ;
                     end_color   = _render.EndColor ;
                     if ( _render.Zones < 0 )
                        base_val = 0.2 ;
                  }
                  Result = __Global.GradientColor( start_color,
                                                   end_color,
                                                   _zone.MinVal,
                                                   _zone.MaxVal,
                                                   _value,
                                                   _render.ColorInterpolationMode,
                                                   base_val
                                                 ) ;
               }
            } else {
               Result = _render.ColorDefault ;
            }
            return Result ;
        }

        private int zoneSize(
                             T_renderZone _zone,
                             DRAROVEL_ParamsRender _render,
                             double _value,
                             bool _useBandEx
                            )
        {
            int
                start_size,
                end_size,
                Result ;
            bool
                use_twips ;
            double
                base_val,
                lo, hi,
                val,
                t ;

            // A zone of zero width returns SizeDefault.
            if ( _zone.MaxVal == _zone.MinVal ) {
               Result = _render.SizeDefault ;
               return Result ;
            }

            base_val = _render.InterpolationBase ;
            if ( _useBandEx ) {
               start_size = _render.StartSizeEx ;
               end_size   = _render.EndSizeEx ;
               if ( _render.ZonesEx < 0 )
                  base_val = 0.2 ;
            } else {
               start_size = _render.StartSize ;
               end_size   = _render.EndSize ;
               if ( _render.Zones < 0 )
                  base_val = 0.2 ;
            }

            use_twips = false ;
            // Sizes are interpolated in pixels and converted back to twips when either end has a
            // magnitude of 1000000000 or more, or when the two ends have opposite signs. Without a
            // viewer they are used as given.
            if ( ( ( Abs( start_size ) >= 1000000000 ) ||
                   ( Abs( end_size ) >= 1000000000 ) ||
                   ( ( start_size > 0 ) && ( end_size < 0 ) ) ||
                   ( ( start_size < 0 ) && ( end_size > 0 ) )
                 ) && ( Viewer != null )
            ) {
               use_twips  = true ;
               start_size = Viewer.Ref.TwipsToPixels( start_size ) ;
               end_size   = Viewer.Ref.TwipsToPixels( end_size ) ;
            }

            lo = _zone.MinVal ;
            hi = _zone.MaxVal ;
            // The value is clamped into the zone before interpolation.
            if ( lo > hi ) {
               lo = _zone.MaxVal ;
               hi = _zone.MinVal ;
            }
            if ( _value < lo )
               val = lo ;
            else if ( _value > hi )
               val = hi ;
            else
               val = _value ;

            if ( GisIsSameValue( _zone.MaxVal - _zone.MinVal, 0 ) ) {
               t = 0 ;
            } else {
               // t runs linearly from 0 to 1 and is bent when the base is not 1, using t' =
               // (base^t - 1) / (base - 1). Example: base 0.2 and t 0.5 give (0.447 - 1) / (0.2 -
               // 1) = 0.691, so sizes 10..20 yield 17.
               t = ( val - _zone.MinVal ) / ( _zone.MaxVal - _zone.MinVal ) ;
               if ( !GisIsSameValue( base_val, 1 ) )
                  t = ( Power( base_val, t ) - 1 ) / ( base_val - 1 ) ;
            }

            Result = (int)RoundS( start_size + t * ( end_size - start_size ) ) ;
            if ( use_twips )
               Result = Viewer.Ref.PixelsToTwips( Result ) ;
            return Result ;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_sectionIdx">
        /// Index of the shape param section for returned params
        /// </param>
        /// <param name="_value">Legend value.</param>
        /// <param name="_params">Pointer to the output params.</param>
        /// <returns>True on success.</returns>
        protected internal bool legendRender(
                                            int _sectionIdx ,
                                            double _value,
                                            DRAROVEL_ParamsSectionVector _params
                                            )
        {
            bool
                Result ;
            DRAROVEL_Color
                color ;
            int
                size ;
            DRAROVEL_ParamsLine
                pLine;
            DRAROVEL_ParamsArea
                pArea;
            DRAROVEL_ParamsMarker
                pMarker;
            DRAROVEL_ParamsLabel
                pLabel;
            DRAROVEL_ParamsChart
                pChart ;

            color = new DRAROVEL_Color();
            size   = 0 ;

            Result = false;
            // The section is copied first. For the section currently locked for rendering, the
            // backed-up values replace the ones already substituted for the last shape, so the
            // legend starts again from the marker values.
            _params.Assign( ParamsList[_sectionIdx] as DRAROVEL_ParamsSectionVector );
            if ( Params.InternalIndex == _sectionIdx ) {
               if ( FLockedRender.bLine ) {
                  _params.Line.Assign( FLockedRender.pLine );
               }

               if ( FLockedRender.bArea ) {
                  _params.Area.Assign( FLockedRender.pArea );
               }

               if ( FLockedRender.bMarker ) {
                  _params.Marker.Assign( FLockedRender.pMarker );
               }

               if ( FLockedRender.bLabel ) {
                  _params.Labels.Assign( FLockedRender.pLabel );
               }

               if ( FLockedRender.bChart ) {
                  _params.Chart.Assign( FLockedRender.pChart );
               }
            }

            // Without a shape, prepareRender uses _value directly.
            prepareRender( null, _value, 0, _params, ref color, ref size );
            pLine       = _params.Line  ;
            pArea       = _params.Area  ;
            pMarker     = _params.Marker;
            pLabel      = _params.Labels;
            pChart      = _params.Chart ;


            if( pLine.Width == RENDER_SIZE )
                pLine.Width = size;
            if( pLine.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pLine.Color = color;
            if( pLine.OutlineWidth == RENDER_SIZE )
                pLine.OutlineWidth = size;
            if( pLine.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pLine.OutlineColor = color;
            if( pLine.OffsetX == RENDER_SIZE )
                pLine.OffsetX = size;
            if( pLine.OffsetY == RENDER_SIZE )
                pLine.OffsetY = size;

            if( pArea.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pArea.Color = color;
            if( pArea.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pArea.OutlineColor = color;
            if( pArea.OutlineWidth == RENDER_SIZE )
                pArea.OutlineWidth = size;
            if( pArea.OffsetX == RENDER_SIZE )
                pArea.OffsetX = size;
            if( pArea.OffsetY == RENDER_SIZE )
                pArea.OffsetY = size;

            if( pMarker.Size == RENDER_SIZE )
                pMarker.Size = size;
            if( pMarker.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pMarker.Color = color;
            if( pMarker.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pMarker.OutlineColor = color;
            if( pMarker.OutlineWidth == RENDER_SIZE )
                pMarker.OutlineWidth = size;
            if( pMarker.OffsetX == RENDER_SIZE )
                pMarker.OffsetX = size;
            if( pMarker.OffsetY == RENDER_SIZE )
                pMarker.OffsetY = size;

            if( pLabel.Color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pLabel.Color = color;
            if( pLabel.OutlineColor.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pLabel.OutlineColor = color;
            if( pLabel.OutlineWidth == RENDER_SIZE )
                pLabel.OutlineWidth = size;
            if( pLabel.FontSize == RENDER_SIZE )
                pLabel.FontSize = size;
            if( pLabel.FontColor.ARGB == DRAROVEL_Color.RenderColor.ARGB )
                pLabel.FontColor = color;
            if( pLabel.OffsetX == RENDER_SIZE )
                pLabel.OffsetX = size;
            if( pLabel.OffsetY == RENDER_SIZE )
                pLabel.OffsetY = size;

            if( pChart.Size == RENDER_SIZE )
                pChart.Size = size;

            // Always true. If prepareRender failed, the default size and color it set at its start
            // are used.
            Result = true;
            return Result ;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_shp">Shape object.</param>
        /// <param name="_cursor">Active cursor.</param>
        /// <returns>
        ///      True if opened.
        /// </returns>
        protected internal bool checkParamsCache(
                                                DRAROVEL_Shape _shp,
                                                int _cursor
                                                )
        {
            int
                i ,
                n
                 ;
            DRAROVEL_SqlQuery
                qry ;
            int
                cnt ;
            bool
                Result
                 ;
            Result = false;
            cnt = paramsCache.Count ;
            // With no cached sections every shape is drawable.
            if ( cnt == 0 ) {
                 Result = true;
                 return Result ;
            }

            // Multipass mode: sections are tried in list order, skipping invisible ones and those
            // whose non-empty query rejects the shape. The first section whose selected Params is
            // visible decides.
            if( FMultipassRendering ) {
                n = cnt - 1 ;
                for( i = 0; i <= n; i++ ) {
                    qry = ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                          ).QueryObj;
                    if ( ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                                                      ).Visible )
                    {
                        if ( qry != null
                              && !IsStringEmpty( qry.Query )
                              && !qry.ParseAsBoolean( _shp, false, _cursor ) )
                        {
                             continue ;
                        }

                        ParamsList.Selected = ( paramsCache[i] as
                                                DRAROVEL_ParamsSectionVector
                                              ).InternalIndex ;
                        if ( Params.Visible ) {
                            Result = true;
                            break ;
                        }
                    }
                }
            } else {
                // Single-pass mode: sections are tried from last to first and the first match
                // wins, so later sections override earlier ones. A section without a query matches
                // every shape and ends the search.
                for( i = cnt - 1 ; i >= 0; i-- ) {
                     qry = ( paramsCache[i] as DRAROVEL_ParamsSectionVector).QueryObj;
                    if ( qry != null && !IsStringEmpty( qry.Query ) ) {
                       if ( qry.ParseAsBoolean( _shp, false, _cursor ) ) {
                          optimizeParamsCache( i, true ) ;
                       } else {
                          continue;
                       }
                    } else {
                       optimizeParamsCache( i, false ) ;
                    }
                    Result = Params.Visible;
                    break ;
                }
            }
            return Result ;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_uid">Shape UID.</param>
        protected internal void queueFlash(
                                          long _uid
                                          )
        {
            int
                l ;
            // Duplicates are allowed, and each call adds one entry.
            l = ( FFlashList != null ? FFlashList.Length : 0 );
            Array.Resize( ref FFlashList, l + 1 ) ;
            FFlashList[l] = _uid;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        /// <param name="_uid">Shape UID.</param>
        protected internal void releaseFlash(
                                            long _uid
                                            )
        {
            int
                i, j, l ;

            if ( FFlashList == null )
                return ;

            // Only the first matching entry is removed, and the entries after it shift down by
            // one.
            l = ( FFlashList != null ? FFlashList.Length : 0 );
            for ( i = 0; i <= l - 1; i++ ) {
                if ( FFlashList[i] == _uid ) {
                    if ( i + 1 < l ) {
                        for ( j = i; j <= l - 2; j++ ) {
                              FFlashList[j] = FFlashList[j + 1];
                        }
                    }
                    Array.Resize( ref FFlashList, ( l - 1 ) ) ;
                    break ;
                }
            }
        }

        internal DRAROVEL_Shape addNewShape(
                    DRAROVEL_Shape _new_shp
        )
        {
           bool err ;
           DRAROVEL_Shape shp;

           shp = _new_shp;
           err = false;


           // An Unknown type or dimension takes the layer default, and MultiPatch always becomes
           // XYZM.
           if(shp.FShapeType == DRAROVEL_ShapeType.Unknown)
              shp.FShapeType = DefaultShapeType;

           if(shp.FDimension == DRAROVEL_DimensionType.Unknown)
              shp.FDimension = DefaultDimension;

           if(shp.ShapeType == DRAROVEL_ShapeType.MultiPatch)
              shp.FDimension = DRAROVEL_DimensionType.XYZM;

           if(  ( ( shp.FShapeType & SupportedShapes ) == 0 )
              )
           {
              err = true ;
           }

           if(  ( ( shp.FDimension & SupportedDimensions ) == 0 )
              )
           {
              err = true ;
           }

           // A shape this layer cannot hold is freed and null is returned, so the caller must not
           // use the object it passed in.
           if(err)
           {
              shp.Free();
              shp = null;
              return shp;
           }

           shp.FLayer = this ;
           // The Uid is GetLastUid + 1 and the shape is appended at the end. With the base
           // GetLastUid, Items therefore stays ordered by Uid, which getShapePos relies on.
           shp.FUid = GetNewUid(  ) ;
           shp.FIsNewShape = true ;
           shp.FIsEditable = true ;
           Items.Add( shp ) ;
           shp.AddToIndex(  ) ;
           shp.setModified( false ) ;

           return shp;
        }


        internal DRAROVEL_Shape createShapeOfType(
                   System.Type _shapeType
        )
        {
           DRAROVEL_Shape shp;

           // The shape class must have a constructor taking a dimension, otherwise
           // Activator.CreateInstance throws.
           shp =  ( (DRAROVEL_Shape)( Activator.CreateInstance(
                                          _shapeType ,
                                          DefaultDimension
                                        )
                   ) );

           return shp;
        }


        internal void applyStyleField(
                    DRAROVEL_Shape _shp
        )
        {
            DRAROVEL_ConfigShapeStyle
                style ;

            if( _shp == null ) return;

            style = new DRAROVEL_ConfigShapeStyle();
            try
            {
                // The shape's GIS_STYLE text is loaded into its own params. A non-string value
                // gives null text through the as cast.
                style.Text = _shp.GetField("GIS_STYLE") as String ;

                _shp.Params.LoadFromConfig( style );
            }
            finally
            {
                style.Free();
                style = null;
            }
        }


        internal bool getEditedPos(
                    long _uid ,
                    ref int _pos
        )
        {
            bool
                Result ;
            int
                L,H ;
            DRAROVEL_Shape
                s ;
            // Same search as getShapePos, over FEditedItems, which must also be sorted by Uid.
            // Reverted entries get no special handling here.
            _pos = 0;
            L = 0;
            H = FEditedItems.Count - 1;
            while( L <= H )
            {
                _pos = ( H + L ) / 2;
                s = FEditedItems[_pos];
                if ( s.Uid < _uid )
                {
                    _pos = _pos + 1;
                    L = _pos ;
                }
                else if ( s.Uid > _uid )
                {
                    H = _pos - 1;
                }
                else
                {
                    Result = true;
                    return Result ;
                }
            }
            Result = false;
            return Result ;
        }

        /// <summary>
        /// Same search as getEditedPos, over aggregatedShapes; _pos is the found or insert position.
        /// </summary>
        internal bool findAggregatedShape(
                    long _uid ,
                    ref int _pos
        )
        {
            int L, H ;
            _pos = 0;
            L = 0;
            H = aggregatedShapes.Count - 1;
            while( L <= H )
            {
                _pos = ( H + L ) / 2;
                long u = aggregatedShapes[_pos].Uid;
                if ( u < _uid )
                {
                    _pos = _pos + 1;
                    L = _pos ;
                }
                else if ( u > _uid )
                {
                    H = _pos - 1;
                }
                else
                    return true;
            }
            return false;
        }

        private int findCandidate(
                                  int _cursor,
                                  DRAROVEL_Shape _shp
                                 )
        {
            int
                l, u, i ;
            long
                k ;
            int
                Result ;

            // Binary search by Uid, so curCandidates must be ordered by ascending Uid for a shape
            // to be found. Null gives -1.
            Result = -1 ;
            if ( _shp == null )
               return Result ;

            k = _shp.Uid ;
            l = 0 ;
            u = cursorState[_cursor].curCandidates.Count - 1 ;
            while( l <= u ) {
                i = ( l + u ) / 2;
                if ( cursorState[_cursor].curCandidates[i].Uid < k ) {
                   l = i + 1;
                } else if ( cursorState[_cursor].curCandidates[i].Uid > k ) {
                   u = i - 1;
                } else {
                   Result = i ;
                   return Result ;
                }
            }
            return Result ;
        }

        internal void requestStatistics(
                                        string _field,
                                        DRAROVEL_StatisticalFunction _function
                                       )
        {
            // Registers the function so that later getStatistics calls find it marked as
            // requested.
            Statistics.Add( _field, new DRAROVEL_StatisticalFunctions( _function ) ) ;
        }

        /// <summary>
        /// Java style enumeration support.
        /// </summary>
        protected internal override void doDestroy(
                                                  )
        {
            int
                i ;
            int
                imax ;

            // Every cursor is closed first, freeing its topology, candidate list and query object.
            imax = ( cursorState != null ? cursorState.Length : 0 ) - 1 ;
            for ( i = 0; i <= imax; i ++) {
                cursorClose( i );
            }

            if ( RTreeFile != null ) {
               // The index is committed with the inverse of MustSave and then freed.
               RTreeFile.Commit( !(MustSave()) );
               FRTreeFile.Free();
               FRTreeFile =  null;
            }

            FItems.Free(  ) ;
            FItems = null ;

            FFields.Free();
            FFields =  null;

            FFieldsVirtual.Free();
            FFieldsVirtual =  null;

            FFieldNames.Free();
            FFieldNames =  null;

            FFieldNamesInternal.Free();
            FFieldNamesInternal =  null;

            FDynamicAggregator.Free();
            FDynamicAggregator =  null;

            FParamsListSaved.Free();
            FParamsListSaved =  null;

            FEditedItems.Free();
            FEditedItems =  null;

            aggregatedShapes.Free();
            aggregatedShapes =  null;

            aggregatedAttributes.Free();
            aggregatedAttributes =  null;

            FAuxObjects.Free();
            FAuxObjects =  null;

            // The render-lock objects created in the constructor are released before the base
            // class is torn down.
            FLockedRender.oLock.Free();
            FLockedRender.oLock =  null;
            FLockedRender.pLine.Free();
            FLockedRender.pLine =  null;
            FLockedRender.pArea.Free();
            FLockedRender.pArea =  null;
            FLockedRender.pMarker.Free();
            FLockedRender.pMarker =  null;
            FLockedRender.pLabel.Free();
            FLockedRender.pLabel =  null;
            FLockedRender.pChart.Free();
            FLockedRender.pChart =  null;
            FLockedRender.dLine.Free();
            FLockedRender.dLine =  null;
            FLockedRender.dArea.Free();
            FLockedRender.dArea =  null;
            FLockedRender.dMarker.Free();
            FLockedRender.dMarker =  null;
            FLockedRender.dLabel.Free();
            FLockedRender.dLabel =  null;
            FLockedRender.dChart.Free();
            FLockedRender.dChart =  null;

            FSelectedList.Free();
            FSelectedList =  null;

            base.doDestroy();
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass() {
          return DRAROVEL_LayerVector.MetaClass.Instance ;
        }

        public class MetaClass : DRAROVEL_Layer.MetaClass
        {
           public static readonly DRAROVEL_LayerVector.MetaClass Instance
                                               = new DRAROVEL_LayerVector.MetaClass();

           protected internal MetaClass() {
           }

           public override Type ActualType() { return typeof(DRAROVEL_LayerVector); }
           public override Object @new(
  ) { return new DRAROVEL_LayerVector(); }
        }

        /// <summary>
        /// Create a Shape layer.
        /// </summary>
        public DRAROVEL_LayerVector(
                               )
        {
            // Two cursors are opened before anything else, so slots 0 and 1 always exist. Slot 0
            // serves FindFirst, FindNext, drawing and the GetField shortcut. Slot 1 serves the
            // one-argument GetShape. cursorOpen only searches for free slots from 1 upward, and
            // cursorStateSave ignores slots below 2.
            cursorOpen();
            cursorOpen();

            // A vector section is installed first, because Params casts the base section to
            // DRAROVEL_ParamsSectionVector and would return null otherwise.
            ParamsList.SetUp(new DRAROVEL_ParamsSectionVector()) ;

            FMultipassRendering = false;
            FJoinCodePage = __Global.GisSystemCodePage();

            FProcessLabels = true;
            FProcessCharts = true;
            FScope = "";
            FScopeExtent = __Global.GisNoWorld();

            FItems = new DRAROVEL_ShapeList( true ) ;
            FFields = new TObjectList<DRAROVEL_FieldInfo>() ;
            FFieldsVirtual = new TObjectList<DRAROVEL_FieldInfo>() ;
            // Field-name lookups ignore case.
            FFieldNames = new TDictionary<string, int>( StringComparer.OrdinalIgnoreCase ) ;
            FFieldNamesInternal = new TDictionary<string, int>( StringComparer.OrdinalIgnoreCase ) ;
            FDynamicAggregator = null ;
            FParamsListSaved = null ;
            FEditedItems = new DRAROVEL_ShapeList( true ) ;
            FAuxObjects = new TObjectList<object>( true ) ;
            aggregatedShapes = new DRAROVEL_ShapeList( true ) ;
            aggregatedAttributes = new TObjectList<object>( true ) ;

            #region Default DBAse fields
                DRAROVEL_FieldInfo fld ;

                // The order of the virtual fields fixes their indexes: the first is 100000, so
                // GIS_UID is 100000, GIS_SELECTED 100001 and GIS_AREA 100003. Inserting or moving
                // an entry shifts every later index.
                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_UID";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Number;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_SELECTED";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Boolean;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_HIDDEN";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Boolean;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_AREA";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_LENGTH";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_COORD_Z";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_COORD_M";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_NOW";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Date;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MIN_X";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MIN_Y";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MIN_Z";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MIN_M";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MAX_X";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MAX_Y";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MAX_Z";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_MAX_M";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTER_X";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTER_Y";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTER_Z";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTER_M";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTROID_X";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_CENTROID_Y";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_NUM_PARTS";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Number;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_NUM_POINTS";
                fld.NewName = fld.Name;
                fld.FieldType = DRAROVEL_FieldType.Number;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_AGGREGATED_COUNT";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.Number;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_AGGREGATED_VALUE";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.Number;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_AGGREGATED_UIDS";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.String;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_SHAPE_TYPE";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.String;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_VIEWER_SCALE";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );

                fld = new DRAROVEL_FieldInfo();
                fld.Saved = false;
                fld.Name = "GIS_VIEWER_LEVEL";
                fld.NewName = fld.Name;
                fld.FieldType= DRAROVEL_FieldType.Float;
                FFieldsVirtual.Add( fld );
            #endregion
            RTreeFile =  null;

            // Unknown lets DefaultShapeType and DefaultDimension fall back to the first supported
            // value.
            FDefaultShapeType =  DRAROVEL_ShapeType.Unknown ;
            FDefaultDimension = DRAROVEL_DimensionType.Unknown;
            FUseLayerSelectionStyle = false;
            FSelectionGisColor = DRAROVEL_Color.Red;
            FSelectionOutlineOnly = false;
            FSelectionWidth = 150;

            // The supported sets start empty and are filled by setUp.
            FSupportedShapes = default( DRAROVEL_ShapeType ) ;
            FSupportedDimensions = default( DRAROVEL_DimensionType ) ;

            Path = "";
            Name = "";


            FUseRTree = false;
            FBlockRTree = false;

            FIsModified = false;
            FLockedRender.oLock =  new DRAROVEL_ThreadClass();
            FLockedRender.pLine =  new DRAROVEL_ParamsLine();
            FLockedRender.pArea =  new DRAROVEL_ParamsArea();
            FLockedRender.pMarker =  new DRAROVEL_ParamsMarker();
            FLockedRender.pLabel =  new DRAROVEL_ParamsLabel();
            FLockedRender.pChart =  new DRAROVEL_ParamsChart();

            FLockedRender.dLine =  new DRAROVEL_ParamsLine();
            FLockedRender.dArea =  new DRAROVEL_ParamsArea();
            FLockedRender.dMarker =  new DRAROVEL_ParamsMarker();
            FLockedRender.dLabel =  new DRAROVEL_ParamsLabel();
            FLockedRender.dChart =  new DRAROVEL_ParamsChart();

            FJoinNET = null;
            FJoinPrimary = "";
            FJoinForeign = "";
            FIgnoreShapeParams = false;
            FUseShapeStyleField = false;
            FInMemoryRTree = false;
            // -1 makes DrawEx read the rotation modes from metadata on its first run.
            FLabelingMode = -1 ;
            FSymbolingMode = -1 ;
            FSelectedList = new DRAROVEL_SelectedShapeList();

                DRAROVEL_ParamsRender pr ;
                DRAROVEL_ParamsLabel pl ;
                DRAROVEL_ParamsLine pli ;
                DRAROVEL_ParamsArea par ;
                DRAROVEL_ParamsMarker pma ;
                DRAROVEL_ParamsChart pc ;
        pr = Params.Render;
        pl = Params.Labels;
        pli = Params.Line;
        par = Params.Area;
        pma = Params.Marker;
        pc = Params.Chart;

            FColorRampIndex = -1;
        }

         /// <summary>
        /// Build a new LayerVector.
        /// <para>
        /// Setup default params for Name, DefaultShapeType and Extent.
        /// </para>
        /// </summary>
        /// <param name="_path">path to file</param>
        /// <param name="_extent">Extent</param>
        /// <param name="_type">Type of shapes contains</param>
        public virtual void Build(
                                 string _path,
                                 DRAROVEL_Extent _extent,
                                 DRAROVEL_ShapeType _type
                                 )
        {
             Build(
                    _path,
                    _extent,
                    _type,
                    DRAROVEL_DimensionType.Unknown
                  );
        }

        /// <summary>
        /// Build a new LayerVector.
        /// <para>
        /// Setup default params for Name, DefaultShapeType, DefaultShapeDimension
        /// and Extent.
        /// </para>
        /// </summary>
        /// <param name="_path">path to file</param>
        /// <param name="_extent">Extent</param>
        /// <param name="_type">Type of shapes contains</param>
        /// <param name="_dim">Shape dimension</param>
        public virtual void Build(
                                 string _path,
                                 DRAROVEL_Extent _extent,
                                 DRAROVEL_ShapeType _type,
                                 DRAROVEL_DimensionType _dim
                                 )
        {
            DRAROVEL_LayerVector l_vec;

            l_vec = this;

            l_vec.Extent = _extent;
            l_vec.Path = _path;
            l_vec.DefaultDimension = _dim;
        }

        /// <summary>
        /// Initialize direct write. Creates empty file.
        /// <para>
        /// Setup default params for Name, DefaultShapeType, DefaultShapeDimension
        /// and Extent.
        /// </para>
        /// </summary>
        /// <param name="_path">path to file</param>
        /// <param name="_extent">Extent</param>
        /// <param name="_type">Type of shapes contains</param>
        /// <param name="_dim">Shape dimension</param>
        public virtual void InitializeDirectWrite(
                                                 string _path,
                                                 DRAROVEL_Extent _extent,
                                                 DRAROVEL_ShapeType _type,
                                                 DRAROVEL_DimensionType _dim
                                                 )
        {
            DRAROVEL_LayerVector l_vec;

            l_vec = this;

            l_vec.Extent = _extent;
            l_vec.Path = _path;
            l_vec.DefaultDimension = _dim;
            l_vec.DefaultShapeType = _type;
        }

        /// <summary>
        /// Finalize direct write. Updates all relevant files.
        /// </summary>
        public virtual void FinalizeDirectWrite(
                                               )
        {
        }

        /// <summary>
        /// Finalize direct read. Release all relevant files.
        /// </summary>
        public virtual void FinalizeRead(
                                        )
        {
        }

        /// <summary>
        /// Import structure of another layer.
        /// </summary>
        /// <param name="_layer">Layer of the source</param>
        public virtual void ImportStructure(
                                           DRAROVEL_LayerVector _layer
                                           )
        {
            DRAROVEL_LayerVector l_vec;
            int i ;
            DRAROVEL_FieldInfo l_fld;
            DRAROVEL_FieldInfo l_new;
            string s ;

            var
               keepUid         = __Global.GisMetadataAsBoolean(
                                                                 "DRAROVEL_LayerVector.WriteOriginalUid" ,
                                                                 false
                              );

            l_vec = this;

            //Fields
            for ( i = 0; i <= _layer.Fields.Count - 1; i++) {
                // File-format fields other than the UID, and temporary fields, are skipped. A
                // deleted source field marks the local field with the same new name as deleted.
                l_fld = _layer.FieldInfo(i);
                if( l_fld.FileFormat && !l_fld.IsUID ) continue ;
                if ( l_fld.Temporary ) continue ;
                if ( l_fld.Deleted ) {
                    l_fld = FieldInfo(FindField(l_fld.NewName));
                    if( l_fld != null ) l_fld.Deleted = true;
                }
                else {
                   // With the metadata flag DRAROVEL_LayerVector.WriteOriginalUid, the UID field is
                   // copied under the name ORIG_ID.
                   if( l_fld.IsUID && keepUid ) s = "ORIG_ID" ;
                   else s = l_fld.NewName ;
                   // Fields that already exist keep their definition. Only absent fields are
                   // added, using the source's pending width and decimals.
                   if( FieldInfo(FindField(s)) == null ) {
                       AddField( s,
                                 l_fld.FieldType,
                                 l_fld.NewWidth,
                                 l_fld.NewDecimal
                               );
                       if ( l_vec.Fields.Count > 0 ) {
                          l_new = FieldInfo( l_vec.Fields.Count - 1 );
                          l_new.IsUID = l_fld.IsUID ;
                       }
                   }
                }
            }
            // add style
            if ( l_vec.UseShapeStyleField ) {
                // When shape styles are stored, a string GIS_STYLE field of width 2048 is added if
                // it does not exist yet.
                if ( FieldInfo( FindField("GIS_STYLE")) == null ) {
                    AddField(
                        "GIS_STYLE",
                        DRAROVEL_FieldType.String,
                        2048,
                        0
                    );
                }
            }
        }

         /// <summary>
        /// Merge structure of another layer with the existing structure.
        /// </summary>
        /// <param name="_layer">Layer of the source</param>
        /// <param name="_restrict">
        /// If True then exactly structure matching is required else FieldType matching
        /// is required only
        /// </param>
        public virtual void MergeStructure(
                                           DRAROVEL_LayerVector _layer,
                                           bool _restrict
                                     )
        {
            MergeStructure( _layer, _restrict, false );
        }


        /// <summary>
        /// Merge structure of another layer with the existing structure.
        /// </summary>
        /// <param name="_layer">Layer of the source</param>
        /// <param name="_restrict">
        /// If True then exactly structure matching is required else FieldType matching
        /// is required only
        /// </param>
        /// <param name="_useExportName">
        ///  If True then ExportName instead NewName will be used.
        /// </param>
        public virtual void MergeStructure(
                                           DRAROVEL_LayerVector _layer,
                                           bool _restrict,
                                           bool _useExportName
                                     )
        {
            int i ;
            int idx ;
            string s ;
            DRAROVEL_FieldInfo l_fld1, l_fld2;
            for (  i = 0; i <= _layer.Fields.Count - 1; i++ ) {
               l_fld1 = _layer.FieldInfo(i);
               if( _useExportName )
                  s = l_fld1.ExportName ;
               else
                  s = l_fld1.NewName ;
               // The lookup uses the export name or the new name. Fields without bit 1 in Flags
               // are skipped.
               idx = FindField(s) ; // index in a new layer
               if( ( l_fld1.Flags & 1 ) == 0 ) continue ;
               if ( FieldInfo(idx) == null ) {
                  AddField(
                        s,
                        l_fld1.FieldType,
                        l_fld1.NewWidth,
                        l_fld1.NewDecimal
                        );
               } else {
                  // In loose mode the width grows to the larger of the two. In strict mode any
                  // difference in width throws.
                  if ( FieldInfo(idx).NewWidth != l_fld1.NewWidth ) {
                     if ( !_restrict ) {
                        FieldInfo(idx).NewWidth = Max(FieldInfo(idx).NewWidth, l_fld1.NewWidth);
                     }
                     else {
                        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                     }
                  }
                  // Loose mode rejects only a Boolean source field going into a field that is
                  // neither Boolean nor String. Strict mode requires identical types.
                  if ( !_restrict ) {
                     if ( l_fld1.FieldType == DRAROVEL_FieldType.Boolean
                        && FieldInfo(idx).FieldType != DRAROVEL_FieldType.Boolean
                        && FieldInfo(idx).FieldType != DRAROVEL_FieldType.String
                  )
                     {
                        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                     }
                  } else {
                     if ( FieldInfo(idx).FieldType != l_fld1.FieldType ) {
                        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
                     }
                  }
               }

               if ( l_fld1.Deleted ) {
                  l_fld2 = FieldInfo(idx);
                  if ( l_fld2 != null )
                     l_fld2.Deleted = true;
               }
            }
        }

        /// <summary>
        /// Export structure to FLD file.
        /// </summary>
        public virtual void ExportStructureToFLD(
                                                )
        {
            DRAROVEL_LayerVector l_vec;
            TIniFile i_ini ;
            TStringList sl;
            int i;
            String tf1;
            bool dirty;

            l_vec = this;

            // Nothing is written for embedded SQL paths, for empty paths, or when the metadata
            // flag DRAROVEL_LayerVector.WriteFldFile is false.
            if( IsEmbeddedSQLPath(l_vec.PathFLD) || IsStringEmpty( l_vec.Path ) )
                return;

            if ( !__Global.GisMetadataAsBoolean(
                                                  "DRAROVEL_LayerVector.WriteFldFile" ,
                                                  true
                              )
            ) {
                return;
            }

            // The current file is read and its sorted text kept for comparison with the new
            // content.
            i_ini = new TIniFile( l_vec.PathFLD );
            sl = new TStringList();
            try {
                i_ini.GetStrings( sl );
                sl.Sort();
                tf1 = sl.Text;
            } finally {
                sl.Free(  ) ;
                sl = null;
                i_ini.Free(  ) ;
            }

            i_ini = new TIniFile( __Global.GetTemporaryName( l_vec.PathFLD ) );
            try {
                dirty = false;
                for ( i = 0; i <= l_vec.Fields.Count - 1; i++) {

                    DRAROVEL_FieldInfo l_fld = FieldInfo(i);

                    // Only fields whose export name differs from their new name are written, each
                    // mapping export name to new name.
                    if ( l_fld.ExportName != l_fld.NewName ) {

                       i_ini.WriteString(
                                          "LorlaRel Fields" ,
                                          l_fld.ExportName,
                                          l_fld.NewName
                       );
                       dirty = true;
                    }
                }

                // Even when entries exist, the file is replaced only if its sorted content
                // changed.
                if ( dirty ) {
                    sl = new TStringList();
                    try {
                        i_ini.GetStrings( sl );
                        dirty = ( sl.Text != tf1 );
                    } finally {
                        sl.Free(  ) ;
                        sl = null;
                    }
                }

                // Replacement order: write the temporary file, delete the old backup, move the
                // current file to the backup, then move the temporary file into place. If that
                // last step fails, the backup is moved back.
                if ( dirty ) {
                    i_ini.UpdateFile();
                    RTL.__Global.DeleteFile( __Global.GetBackupName( l_vec.PathFLD ) );
                    RTL.__Global.RenameFile(
                       l_vec.PathFLD,
                       __Global.GetBackupName(l_vec.PathFLD)
                    );
                    try {
                       // copy back, because RenameFile do not work in 'locked' directory
                       if( !RTL.__Global.RenameFile(
                              __Global.GetTemporaryName(l_vec.PathFLD),
                              l_vec.PathFLD
                           )
                       ) {
                            throw new EGIS_Exception(
                                        _rsrc(GIS_RS_ERR_FILEWRITE),
                                        l_vec.PathFLD,
                                        RTL.__Global.GetLastError()
                                      ) ;
                       }
                    } catch(Exception)  {
                      RTL.__Global.RenameFile(
                         __Global.GetBackupName(l_vec.PathFLD),
                         l_vec.PathFLD
                      );
                    }
                }
            } finally {
                i_ini.Free(  ) ;
            }
        }
        /// <summary>
        /// Read shape field rules
        /// </summary>
        public virtual void ReadFieldRules(
                                          )
        {
            DRAROVEL_LayerVector l_vec;
            l_vec = this;
            // Skipped for server paths and when no .fldx file exists.
            if (( ! __Global.IsServerPath( l_vec.Path ) ) && ( __Global.SafeFileExists( l_vec.PathFLDX ) )) {
                DRAROVEL_FieldRulesOperations.ParseFldx(l_vec.PathFLDX, this);
            }
        }
        /// <summary>
        /// Save shape field rules
        /// </summary>
        public virtual void SaveFieldRules(
                                          )
        {
            DRAROVEL_LayerVector l_vec;
            l_vec = this;
            DRAROVEL_FieldRulesOperations.SaveFldx(l_vec.PathFLDX, this);
        }

        /// <summary>
        /// Read export definition which can be reapplied
        /// by layer reinit.
        /// </summary>
        public virtual void ReadFieldDefinition(
                                               )
        {
            DRAROVEL_LayerVector l_vec;
            TIniFile i_ini ;
            int i;
            string s ;

            l_vec = this;

            if( !IsEmbeddedSQLPath(l_vec.Path) && __Global.SafeFileExists( l_vec.PathFLD ) ) {
                i_ini = new TIniFile(l_vec.PathFLD);
                try {
                    for ( i = 0; i <= l_vec.Fields.Count - 1; i++) {

                        DRAROVEL_FieldInfo l_fld = FieldInfo(i);

                        // Each field's new name is read under its stored name, defaulting to the
                        // current new name. Any change clears the name cache so FindField rebuilds
                        // it.
                        s = i_ini.ReadString( "LorlaRel Fields" , l_fld.Name, l_fld.NewName );

                        if ( s != l_fld.NewName ) {
                            l_fld.NewName = s;
                            FFieldNames.Clear();
                        }
                    }
                } finally {
                    i_ini.Free(  ) ;
                }
            }
        }

        public void ImportLayer(
                          DRAROVEL_LayerVector _layer,
                          DRAROVEL_Extent _extent,
                          DRAROVEL_ShapeType _type,
                          string _scope,
                          bool _truncated
        )
        {
            ImportLayerEx(_layer, _extent, _type, _scope, null, "", _truncated);
        }

        public void ImportLayer(
                          DRAROVEL_LayerVector _layer,
                          DRAROVEL_Extent _extent,
                          DRAROVEL_ShapeType _type,
                          string _scope,
                          DRAROVEL_Shape _shape,
                          string _de9im,
                          bool _truncated
        )
        {
            ImportLayerEx(_layer, _extent, _type, _scope, _shape, _de9im, _truncated);
        }

        /// <summary>
        /// Import layer.
        /// </summary>
        /// <param name="_layer">Layer to be imported</param>
        /// <param name="_extent">Extent to be imported</param>
        /// <param name="_type">Shape type to be imported</param>
        /// <param name="_scope">Scope to be imported</param>
        /// <param name="_truncated">
        /// If True then complex shapes may be truncated on export
        /// </param>
        /// <param name="_shape">Common shape object</param>
        /// <param name="_de9im">DE9IM</param>
        public virtual void ImportLayerEx(
                                        DRAROVEL_LayerVector _layer,
                                        DRAROVEL_Extent _extent,
                                        DRAROVEL_ShapeType _type,
                                        string _scope,
                                        DRAROVEL_Shape _shape,
                                        string _de9im,
                                        bool _truncated
                                        )
        {
            DRAROVEL_LayerVector l_vec;
            DRAROVEL_Shape shp, new_shp;
            DRAROVEL_Extent e;
            uint tk_loop ;
            long lastUid ;
            bool interrupted ;
            DRAROVEL_LayerVectorEnumerator enumerator ;

            l_vec = this;

            if ( _layer == null )
                return;

            tk_loop = 0;
            lastUid = _layer.GetLastUid();
            interrupted = false;

            // Pending edits and unsaved fields of this layer are discarded before the import.
            RevertAll();
            ImportStructure( _layer );

            // Only the part of the source extent that lies inside _extent is scanned.
            e = __Global.GisCommonExtent( _layer.Extent, _extent );

            l_vec.RaiseBusyPrepare( _layer,
                                    Format( _rsrc( GIS_RS_BUSY_SAVE ),
                                            new object[]{l_vec.Name}
                                          )
                    );
            interrupted = l_vec.RaiseBusyEvent( this, -1, -1 );
            try {
                  // The source's own Scope is cleared for the loop and restored in the finally
                  // block, while _scope is passed to the loop explicitly.
                  var _old_scope = _layer.Scope;
                  _layer.Scope = "";
                  try {
                      enumerator = _layer.Loop(
                                              e,
                                              _scope,
                                              _shape,
                                              _de9im
                                   ).GetEnumerator() ;
                      try {
                          while ( enumerator.MoveNext() )
                          {
                              shp = enumerator.GetCurrent() ;
                              // PrepareExportShape may return the source shape itself or a new
                              // copy. Only a copy is freed, after AddShape has made its own copy
                              // with fields.
                              new_shp = shp.PrepareExportShape(null, _extent, _truncated, true);

                              try
                              {
                                // A type of Unknown imports every shape type.
                                if (
                                  ( new_shp != null ) && !(new_shp.IsDeleted) &&
                                  ( ( _type == new_shp.ShapeType) || (_type == DRAROVEL_ShapeType.Unknown) )
                                )
                                {
                                    l_vec.AddShape(new_shp, true);
                                }
                              } finally {
                                if ( shp != new_shp ) {
                                   new_shp.Free() ;
                                }
                              }

                              // Progress is reported every 100 shapes, starting with the second.
                              // Cancelling stops the loop and keeps what was already imported.
                              if ( ( tk_loop % 100 ) == 1 ) {
                                    interrupted = l_vec.RaiseBusyEvent( this,
                                                                   shp.Uid,
                                                                   lastUid
                                                         );
                                    if ( interrupted )
                                       break ;
                              }
                              tk_loop = tk_loop + 1;
                          }
                      } finally {
                          enumerator.Free(  ) ;
                      }
                  }
                  finally {
                      _layer.Scope = _old_scope;
                  }
            }
            finally {
                interrupted = l_vec.RaiseBusyEvent(this, -1, -1);
                l_vec.RaiseBusyRelease(_layer);
            }
        }

        public void MergeLayer(
                          DRAROVEL_LayerVector _layer,
                          DRAROVEL_Extent _extent,
                          DRAROVEL_ShapeType _type,
                          string _scope,
                          bool _truncated,
                          bool _restrict
                              )
        {
            MergeLayerEx(_layer, _extent, _type, _scope, null, "", _truncated, _restrict);
        }

        public void MergeLayer(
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
            MergeLayerEx(_layer, _extent, _type, _scope, _shape, _de9im, _truncated, _restrict);
        }

        /// <summary>
        /// Merge layer.
        /// </summary>
        /// <param name="_layer">Layer to be merged</param>
        /// <param name="_extent">Extent to be merged</param>
        /// <param name="_type">Shape type to be merged</param>
        /// <param name="_scope">Scope to be merged</param>
        /// <param name="_truncated">
        /// If True then the Shape may be truncated on import
        /// </param>
        /// <param name="_restrict">
        /// If True then exactly structure matching is required
        /// else FieldType matching is required only
        /// </param>
        /// <param name="_shape">Common shape object</param>
        /// <param name="_de9im">DE9IM</param>
        public virtual void MergeLayerEx(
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
            DRAROVEL_LayerVector l_vec;
            DRAROVEL_Shape shp, new_shp;
            DRAROVEL_Extent e;
            uint tk_loop ;
            long lastUid ;
            bool interrupted ;
            DRAROVEL_LayerVectorEnumerator enumerator ;

            l_vec = this;

            if ( _layer == null )
                return;

            // Unlike ImportLayerEx, this layer's edits are saved rather than discarded, and the
            // structures are merged rather than imported.
            SaveData();

            tk_loop = 0;
            lastUid = _layer.GetLastUid();
            interrupted = false;

            MergeStructure( _layer, _restrict );
            e = __Global.GisCommonExtent( _layer.Extent, _extent );

            l_vec.RaiseBusyPrepare(_layer, Format(_rsrc(GIS_RS_BUSY_SAVE), new Object[] { l_vec.Name } ) );
            interrupted = l_vec.RaiseBusyEvent( this, -1, -1 );
            try {
                  var _old_scope = _layer.Scope;
                  _layer.Scope = "";
                  try {
                      enumerator = _layer.Loop(
                                              e,
                                              _scope,
                                              _shape,
                                              _de9im
                                   ).GetEnumerator() ;
                      try {
                          while ( enumerator.MoveNext() )
                          {
                              shp = enumerator.GetCurrent() ;
                              new_shp = shp.PrepareExportShape(null, _extent, _truncated, true);
                              try
                              {
                                if (
                                  ( new_shp != null ) && !( new_shp.IsDeleted )  &&
                                  ( ( _type == new_shp.ShapeType ) || ( _type == DRAROVEL_ShapeType.Unknown ) )
                                )
                                {
                                    l_vec.AddShape(new_shp, true);
                                }
                              } finally {
                                if ( shp != new_shp ) {
                                   new_shp.Free() ;
                                }
                              }

                              if ( ( tk_loop % 100 ) == 1 ) {
                                    interrupted = l_vec.RaiseBusyEvent( this,
                                                                   shp.Uid,
                                                                   lastUid
                                                         );
                                    if ( interrupted )
                                       break ;
                              }
                              tk_loop = tk_loop + 1;
                          }
                      } finally {
                          enumerator.Free(  ) ;
                      }
                  }
                  finally {
                      _layer.Scope = _old_scope;
                  }
            }
            finally {
                interrupted = l_vec.RaiseBusyEvent(this, -1, -1);
                _layer.RaiseBusyRelease(_layer);
            }
        }

        public void ExportLayer(
                           DRAROVEL_LayerVector _layer,
                           DRAROVEL_Extent _extent,
                           DRAROVEL_ShapeType _type,
                           string _scope,
                           bool _truncated
                )
        {
            // Exporting is importing into the target, so the target's pending edits are reverted
            // first.
            _layer.ImportLayerEx(this, _extent, _type, _scope, null, "", _truncated);
        }

        public void ExportLayer(
                           DRAROVEL_LayerVector _layer,
                           DRAROVEL_Extent _extent,
                           DRAROVEL_ShapeType _type,
                           string _scope,
                           DRAROVEL_Shape _shape,
                           string _de9im,
                           bool _truncated
                )
        {
            _layer.ImportLayerEx(this, _extent, _type, _scope, _shape, _de9im, _truncated);
        }

        /// <summary>
        /// Export Layer.
        /// </summary>
        /// <param name="_layer">Layer to be exported</param>
        /// <param name="_extent">Extent to be exported</param>
        /// <param name="_type">Shape type to be exported</param>
        /// <param name="_scope">Scope to be exported</param>
        /// <param name="_truncated">
        /// If True then complex shapes may be truncated on export
        /// </param>
        /// <param name="_shape">Common shape object</param>
        /// <param name="_de9im">DE9IM</param>
        public virtual void ExportLayerEx(
                                        DRAROVEL_LayerVector _layer,
                                        DRAROVEL_Extent _extent,
                                        DRAROVEL_ShapeType _type,
                                        string _scope,
                                        DRAROVEL_Shape _shape,
                                        string _de9im,
                                        bool _truncated
                                        )
        {
            _layer.ImportLayerEx(this, _extent, _type, _scope, _shape, _de9im, _truncated);
        }

        /// <summary>
        /// Update the entire Shape Layer with a new Shape object.
        /// </summary>
        /// <param name="_shape">Shape object to be added to the layer</param>
        /// <returns>Copy of the Shape object added to the layer</returns>
        public DRAROVEL_Shape AddShape(
                           DRAROVEL_Shape _shape
                )
        {
            DRAROVEL_Shape Result;

            Result = AddShape(_shape, false );

            return Result;
        }

        /// <summary>
        /// Update the entire Shape Layer with a new Shape object.
        /// </summary>
        /// <param name="_shape">Shape object to be added to the layer</param>
        /// <param name="_copyfield">
        /// When true will also copy all attributes from the Shape object
        /// </param>
        /// <return>Copy of the Shape object added to the layer</return>
        public DRAROVEL_Shape AddShape(
                                   DRAROVEL_Shape _shape,
                                   bool _copyfield
                    )
        {
            DRAROVEL_Shape
                Result;
            DRAROVEL_LayerVector
                l_other;

            DRAROVEL_LayerVector stored_this = this ;

            Result = null;
            if ( _shape == null ) {
                return Result ;
            }

            // A copy converted to this layer's coordinate system is made when the source layer can
            // convert or has an active transform. Otherwise a plain copy is made.
            if ( ( _shape.Layer != null ) &&
                 ( _shape.Layer.CS.CanConvert(CS) ||
                   ( ( _shape.Layer.Transform != null ) && _shape.Layer.Transform.Active )
                 )
               ) {
               Result = _shape.CreateCopyCS(CS);
            } else {
               Result = _shape.CreateCopy();
            }

            Result.Layer = this;
            // Same Uid and ordering rule as in addNewShape.
            Result.FUid = GetNewUid() ;
            Result.FIsNewShape = true ;
            Result.FIsEditable = true ;
            stored_this.Items.Add( Result ) ;
            Result.AddToIndex(  ) ;
            Result.setModified( false ) ;
            // The layer extent only ever grows here, and empty shapes leave it unchanged.
            if ( !( Result.IsEmpty )
               && !( __Global.GisIsSameExtent( Result.Extent, stored_this.Extent ) )
             )
               stored_this.Extent =  __Global.GisMaxExtent( Result.Extent, stored_this.Extent ) ;

            l_other = _shape.Layer ;
            // Field mappings belong to the source layer, so they are dropped from a copy taken
            // from another layer.
            if ( ( l_other != null )
                && !( l_other == this ) )
            {
               Result.mappedFields.Free();
               Result.mappedFields =  null;

            }

            if ( !( _copyfield ) )
                return Result ;

            l_other = _shape.Layer ;
            if ( l_other == null ) return Result ;

            // The structure is imported before the fields are copied, so every source field has a
            // target.
            ImportStructure( l_other );

            Result.CopyFields( _shape );

            return Result ;
        }

        /// <summary>
        /// Add shape in direct write mode.
        /// </summary>
        /// <param name="_shape">Shape object to be added to the layer</param>
        public virtual void WriteShapeDirect(
                                            DRAROVEL_Shape _shape
                                            )
        {
            DRAROVEL_LayerVector l_vec;

            l_vec = this;

            l_vec.AddShape(_shape);
        }

        /// <summary>
        /// Create a copy of class DRAROVEL_Shape and assign it as being part of this ShapeLayer.
        /// <para>
        /// The newly created shape will have a proper Uid, which will be unique in the context
        /// of a layer. As well the shape type will match current layer specification.
        /// </para>
        /// <para>
        /// Newly created Shape will be marked as New and will require explicit Update call to
        /// become part of the shape layer.
        /// </para>
        /// </summary>
        /// <param name="_type">Shape type</param>
        /// <returns>Shape object or null if Shape wasn't created</returns>
        public DRAROVEL_Shape CreateShape(
                                      DRAROVEL_ShapeType _type
                               )
        {
            DRAROVEL_LayerVector
                l_vec;
            DRAROVEL_Shape
                Result;

            l_vec = this;

            Result = l_vec.CreateShape(
                                       _type,
                                       DRAROVEL_DimensionType.Unknown
                               );

            return Result;
        }

        public DRAROVEL_Shape CreateShape(
                                      DRAROVEL_Shape.MetaClass _type
                             )
        {
            DRAROVEL_LayerVector
                l_vec ;
            DRAROVEL_Shape
                Result ;

            l_vec = this;

            Result = l_vec.createShapeOfType( _type.ActualType() );
            Result = l_vec.addNewShape( Result );

            return Result ;
        }

        /// <summary>
        /// Create a copy of class DRAROVEL_Shape and assign it as being part of this ShapeLayer.
        /// <para>
        /// The newly created shape will have a proper Uid, which will be unique in the context
        /// of a layer. As well the shape type will match the current layer specification.
        /// </para>
        /// <para>
        /// Newly created Shape will be marked as New and will require explicit Update call to
        /// become part of the shape layer.
        /// </para>
        /// </summary>
        /// <param name="_type">Shape type</param>
        /// <param name="_dim">Shape dimension</param>
        /// <returns>Shape object or null if Shape wasn't created</returns>
        public DRAROVEL_Shape CreateShape(
                                      DRAROVEL_ShapeType _type,
                                      DRAROVEL_DimensionType _dim
                                      )
        {
            DRAROVEL_LayerVector
                l_vec;
            DRAROVEL_Shape
                Result;
            DRAROVEL_ShapeType
                t;
            DRAROVEL_DimensionType
                n;

            l_vec = this;
            Result = null;

            // An Unknown type or dimension falls back to the layer default. Unsupported values
            // return null without creating anything.
            if (DRAROVEL_ShapeType.Unknown == _type)
                t = l_vec.DefaultShapeType;
            else
                t = _type;

            if (DRAROVEL_DimensionType.Unknown == _dim)
                n = l_vec.DefaultDimension;
            else
                n = _dim;

            if ( _type == DRAROVEL_ShapeType.MultiPatch )
                n = DRAROVEL_DimensionType.XYZM;

            if ( ( t & l_vec.SupportedShapes ) == 0 )
                return Result;

            if ( ( n & l_vec.SupportedDimensions ) == 0 )
                return Result;


            switch (t) {
                case DRAROVEL_ShapeType.Point :
                    Result = new DRAROVEL_ShapePoint( null, null, false, 0, this, n );
                    break ;

                case DRAROVEL_ShapeType.MultiPoint :
                    Result = new DRAROVEL_ShapeMultiPoint( null, null, false, 0, this, n );
                    break ;

                case DRAROVEL_ShapeType.Arc :
                    Result = new DRAROVEL_ShapeArc(  null, null, false, 0, this, n );
                    break ;

                case DRAROVEL_ShapeType.Polygon :
                    Result = new DRAROVEL_ShapePolygon( null, null, false, 0, this, n );
                    break ;

                case DRAROVEL_ShapeType.Complex :
                    Result = new DRAROVEL_ShapeComplex(null, null, false, 0, this, n );
                    break ;

                case DRAROVEL_ShapeType.MultiPatch :
                    Result = new DRAROVEL_ShapeMultiPatch(null, null, false, 0, this, n );
                    break ;

                default :
                      return Result ;
            }

            Result = l_vec.addNewShape( Result );

            return Result;
        }

        /// <summary>
        /// Find first shape in the layer.
        /// </summary>
        /// <returns>Shape object or null if no shape</returns>
        public virtual DRAROVEL_Shape FindFirst(
                                    )
        {
            DRAROVEL_Shape Result;

            Result = FindFirst(__Global.GisWholeWorld( ), "", null, "", true );

            return Result;
        }

        /// <summary>
        /// Find first shape in the current layer.
        /// </summary>
        /// <param name="_extent">Extent to be processed</param>
        /// <returns>Shape object or null if no shape</returns>
        public virtual DRAROVEL_Shape FindFirst(
                                            DRAROVEL_Extent _extent
                                     )
        {
            DRAROVEL_Shape
                Result;

            Result = FindFirst( _extent, "", null, "", true );

            return Result;
        }

        /// <summary>
        /// Find first shape in the current layer.
        /// </summary>
        /// <param name="_extent">Extent to be processed</param>
        /// <param name="_query">Query to be processed</param>
        /// <returns>shape object or null if no shape</returns>
        public virtual DRAROVEL_Shape FindFirst(
                                            DRAROVEL_Extent _extent,
                                            string _query
                                     )
        {
            DRAROVEL_Shape
                Result;

            Result = FindFirst(_extent, _query, null, "", true );

            return Result;
        }

        /// <summary>
        /// Find first shape in the current layer.
        /// </summary>
        /// <param name="_extent">Extent to be processed</param>
        /// <param name="_query">Query to be processed</param>
        /// <param name="_shape">Shape used in topological query</param>
        /// <param name="_de9im">DE-9IM string</param>
        /// <returns>shape object or null if no shape</returns>
        public virtual DRAROVEL_Shape FindFirst(
                                      DRAROVEL_Extent _extent,
                                      string _query,
                                      DRAROVEL_Shape _shape,
                                      string _de9im
                    )
        {
            DRAROVEL_Shape Result;

            Result = FindFirst( _extent, _query, _shape, _de9im, true );

            return Result;
        }

        /// <summary>
        /// Find first shape in the current layer.
        /// </summary>
        /// <param name="_extent">Extent to be processed</param>
        /// <param name="_query">Query to be processed</param>
        /// <param name="_shape">Shape used in topological query</param>
        /// <param name="_de9im">DE-9IM string</param>
        /// <param name="_skipDeleted">flag whether
        /// to skip deleted shapes</param>
        /// <returns>Shape object or null if no Shape</returns>
        public virtual DRAROVEL_Shape FindFirst(
                                            DRAROVEL_Extent _extent,
                                            string _query,
                                            DRAROVEL_Shape _shape,
                                            string _de9im,
                                            bool _skipDeleted
                                     )
        {
            DRAROVEL_Shape
                Result;

            // Public searches run on cursor 0, which is shared with drawing and GetField, so a
            // nested search on this layer overwrites the state of an outer one.
            Result = cursorFindFirst( 0,
                                     true,
                                     _extent,
                                     _query,
                                     _shape,
                                     _de9im,
                                     _skipDeleted
                               );

            return Result;
        }


        /// <summary>
        /// Find next shape in the layer.
        /// </summary>
        /// <returns>Shape if another shape was found</returns>
        public virtual DRAROVEL_Shape FindNext(
                                  )
        {
            DRAROVEL_Shape
                Result;

            Result = cursorFindNext( 0 );

            return Result;
        }

        /// <summary>
        /// Loop support for the current layer.
        /// </summary>
        /// <returns>
        /// An DRAROVEL_LayerVectorEnumerator reference
        /// </returns>
        public virtual DRAROVEL_LayerVectorEnumeratorFactory Loop(
                           )
        {
            DRAROVEL_LayerVector l_vec;
            DRAROVEL_LayerVectorEnumeratorFactory Result;
            l_vec = this;
            // Without arguments the loop covers the layer extent and skips deleted shapes.
            Result = Loop(l_vec.Extent, "", null, "", true );

            return Result;
        }

        /// <summary>
        /// Loop support for the current layer.
        /// </summary>
        /// <param name="_extent">
        /// Area to be queried
        /// </param>
        /// <returns>
        /// An DRAROVEL_LayerVectorEnumerator reference
        /// </returns>
        public virtual DRAROVEL_LayerVectorEnumeratorFactory Loop(
                                                    DRAROVEL_Extent _extent
                           )
        {
            DRAROVEL_LayerVectorEnumeratorFactory Result;

            Result = Loop(_extent, "", null, "", true);

            return Result;
        }

        /// <summary>
        /// Loop support for the current layer.
        /// </summary>
        /// <param name="_extent">
        /// Area to be queried
        /// </param>
        /// <param name="_query">
        /// Query to be processed
        /// </param>
        /// <returns>
        /// An DRAROVEL_LayerVectorEnumerator reference
        /// </returns>
        public virtual DRAROVEL_LayerVectorEnumeratorFactory Loop(
                                                    DRAROVEL_Extent _extent,
                                                    string _query
                           )
        {
            DRAROVEL_LayerVectorEnumeratorFactory Result;

            Result = Loop(_extent, _query, null, "", true);

            return Result;
        }

        /// <summary>
        /// Loop support for the current layer.
        /// </summary>
        /// <param name="_extent">
        /// Area to be queried
        /// </param>
        /// <param name="_query">
        /// Query to be processed
        /// </param>
        /// <param name="_shape">
        /// Shape used in topological query
        /// </param>
        /// <param name="_de9im">
        /// DE-9IM string
        /// </param>
        /// <returns>
        /// An DRAROVEL_LayerVectorEnumerator reference
        /// </returns>
        public virtual DRAROVEL_LayerVectorEnumeratorFactory Loop(
                                                    DRAROVEL_Extent _extent,
                                                    string _query,
                                                    DRAROVEL_Shape _shape,
                                                    string _de9im
                           )
        {
            DRAROVEL_LayerVectorEnumeratorFactory Result;

            Result = Loop( _extent, _query, _shape, _de9im, true);

            return Result;
        }

        /// <summary>
        /// Loop support for the current layer.
        /// </summary>
        /// <param name="_extent">
        /// Area to be queried
        /// </param>
        /// <param name="_query">
        /// Query to be processed
        /// </param>
        /// <param name="_shape">
        /// Shape used in topological query
        /// </param>
        /// <param name="_de9im">
        /// DE-9IM string
        /// </param>
        /// <param name="_skipDeleted">
        /// flag whether to skip deleted shapes
        /// </param>
        /// <returns>
        /// An DRAROVEL_LayerVectorEnumerator reference
        /// </returns>
        public virtual DRAROVEL_LayerVectorEnumeratorFactory Loop(
                                                    DRAROVEL_Extent _extent,
                                                    string _query,
                                                    DRAROVEL_Shape _shape,
                                                    string _de9im,
                                                    bool _skipDeleted
                           )
        {
            DRAROVEL_LayerVectorEnumeratorFactory Result;

            Result = new DRAROVEL_LayerVectorEnumeratorFactory();
            Result.SetUp(this,
                _extent,
                _query,
                _shape,
                _de9im,
                _skipDeleted
            );

            return Result;
        }

        public virtual bool ForEach(
                                   DRAROVEL_Extent _extent,
                                   string _query,
                                   DRAROVEL_Shape _shape,
                                   string _de9im,
                                   bool _skipDeleted,
                                   double _scale,
                                   DRAROVEL_ForEachShapeEvent _callback
                                  )
        {
            DRAROVEL_LayerVector
                lv ;
            int
                i ;
            DRAROVEL_Shape
                shp ;
            bool
                lb ;
            int
                pm ;
            bool
                vi ;
            DRAROVEL_ParamsRender
                pr ;
            double
                sf ;
            bool
                if_int ;
            DRAROVEL_LayerVectorEnumerator
                enumerator ;

              bool
                  Result = true;
            lv = this ;

            if_int = false;

            // With a viewer, shapes go through the same section selection and render lock as
            // drawing does. Without one, every matching shape is passed on as it is.
            if ( lv.Viewer != null ) {
                sf = lv.Viewer.Ref.ScaleAsFloat;
                lv.Viewer.Ref.Lock();
                try {
                      lv.Viewer.Ref.ScaleAsFloat = sf;
                      // Nothing is visited at zero zoom or when no section is visible, and the
                      // result stays true.
                      if ( lv.Viewer.Ref.Zoom <= 0 ) {
                         return Result;
                      }

                      try {
                           lv.prepareParamsCache( FStyleName );
                           pm = paramsCache.Count ;
                           if ( pm <= 0 ) {
                              return Result;
                           }

                           vi = false;
                           for ( i = pm - 1; i >= 0; i-- ) {
                               vi = !( vi )
                                 ? ( paramsCache[i] as
                                     DRAROVEL_ParamsSectionVector
                                   ).Visible
                                 : true ;
                           if ( vi )
                               break ;
                           }

                           if ( !( vi ) ) {
                              return Result;
                           }

                           inDraw = true;
                           bIgnoreShapeParams = FIgnoreShapeParams ;
                           try {
                                 enumerator = Loop(
                                                   _extent,
                                                   _query,
                                                   _shape,
                                                   _de9im,
                                                   _skipDeleted
                                                 ).GetEnumerator() ;
                                 try {
                                     while ( enumerator.MoveNext() ) {
                                            shp = enumerator.GetCurrent() ;
                                            shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                                            try {
                                              if ( lv.checkParamsCache( shp, enumerator.Cursor ) ) {
                                                 pr = lv.Params.Render;
                                                 if ( !IsStringEmpty( pr.Expression ) || !IsStringEmpty( pr.Chart ) ) {
                                                    lb =
                                                         lv.lockRender( shp,
                                                                        0,
                                                                        enumerator.Cursor
                                                              );
                                                    if ( lb ) {
                                                       // When the callback sets the interrupt flag, the
                                                       // loop stops and the method returns false, after the
                                                       // render lock has been released.
                                                       _callback.Invoke( shp, ref if_int );
                                                       if ( if_int ) {
                                                          lv.unlockRender(  ) ;
                                                          Result = false;
                                                          return Result;
                                                       }
                                                       lv.unlockRender(  ) ;
                                                    }
                                                 } else {
                                                    _callback.Invoke( shp, ref if_int );
                                                    if ( if_int ) {
                                                       Result = false;
                                                       return Result;
                                                    }
                                                 }
                                              }
                                            } finally {
                                                shp.Layer.bIgnoreShapeParams = false;
                                            }
                                     }
                                 } finally {
                                     enumerator.Free(  ) ;
                                 }
                           } finally {
                             inDraw = false;
                             bIgnoreShapeParams = false;
                           }

                      }
                      catch( Exception e1 ) {
                             // Errors are rethrown as a bad-format exception with code 101, or 102
                             // when there is no viewer.
                             Result = false;
                             throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERBADFORMAT ) + "; " +
                                   e1.Message
                             , lv.Name, 101 ) ;
                      }
                }
               finally {
                    lv.Viewer.Ref.ScaleAsFloat = sf;
                    lv.Viewer.Ref.Unlock( false );
                }
            } else {
                  try {
                      enumerator = Loop(
                                           _extent,
                                           _query,
                                           _shape,
                                           _de9im,
                                           _skipDeleted
                                      ).GetEnumerator() ;
                      try {
                          while ( enumerator.MoveNext() ) {
                                 shp = enumerator.GetCurrent() ;
                                 _callback.Invoke( shp, ref if_int );
                                 if ( if_int ) {
                                    Result = false;
                                    return Result;
                                 }
                          }
                      } finally {
                          enumerator.Free(  ) ;
                      }
                  }
                  catch( Exception e2 ) {
                          throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERBADFORMAT ) + "; " +
                             e2.Message
                          , lv.Name, 102 ) ;
                  }
            }

            return Result ;
        }

        /// <summary>
        /// Shape of given uid that the layer holds itself: its edited copy, else the one in Items;
        /// null if the layer holds none (file layers override this to read it).
        /// </summary>
        public virtual DRAROVEL_Shape GetShape(
                                   long _uid,
                                   int  _cursor
                )
        {
            int idx = 0;

            if ( getEditedPos( _uid, ref idx ) )
               return FEditedItems[idx];
            if ( getShapePos( _uid, ref idx ) )
               return Items[idx];
            return null;
        }

        public virtual DRAROVEL_Shape GetShape(
                                   long _uid
                )
        {
            DRAROVEL_Shape Result;

            Result = GetShape( _uid, 1 );

            return Result;
        }

        /// <summary>
        /// Get the biggest uid in the file.
        /// </summary>
        /// <returns>
        /// last uid
        /// </returns>
        public virtual long GetLastUid(
                                      )
        {
            DRAROVEL_LayerVector
                v;
            long
                Result;

            v = this;

            // Because Items is ordered by Uid, the last entry holds the largest one. An empty
            // layer gives 0, so the first new Uid is 1.
            if ( v.Items.Count == 0 )
                Result = 0;
            else
                Result = v.Items.Last().Uid ;

            return Result;
        }

        /// <summary>
        /// Get a new uid for a shape.
        /// </summary>
        /// <returns>
        /// new Uid for a shape
        /// </returns>
        public virtual long GetNewUid(
                                   )
        {
            long
                Result;

            Result = GetLastUid(  ) + 1 ;

            return Result;
        }

        /// <summary>
        /// Get field value from shape by shape Uid.
        /// </summary>
        /// <param name="_uid">
        /// shape Uid
        /// </param>
        /// <param name="_name">
        /// the name of the field to be returned
        /// </param>
        /// <returns>
        /// value
        /// </returns>
        /// <exception cref="T:LorlaRel.RENNORIX.EGIS_SqlException">
        /// wrong name
        /// </exception>
        /// <exception cref="T:LorlaRel.RENNORIX.EGIS_Exception">
        /// wrong name
        /// </exception>
        public virtual Object GetField(
                                      long _uid,
                                      string _name
                                      )
        {
            DRAROVEL_Shape
                shp ;
            object Result;

            Result = Unassigned() ;

            // The current shape of cursor 0 is reused when its Uid matches, which avoids a lookup
            // inside a FindFirst loop.
            shp = cursorShapeEx( 0 ) ;

            if ( ( shp == null ) || !( shp.Uid == _uid ) ) {
               shp = GetShape( _uid );
            }

            if ( shp != null ) {
               Result = shp.GetField( _name );
            }
            return Result;
        }


        /// <summary>
        /// Get field value from shape by shape Uid.
        /// </summary>
        /// <param name="_uid">
        /// shape Uid
        /// </param>
        /// <param name="_name">
        /// field name to be returned (with optional engine prefixes)
        /// as it internally appears
        /// </param>
        /// <returns>
        /// value
        /// </returns>
        public virtual Object GetFieldEx(
                                        long _uid,
                                        string _name
                                        )
        {
            DRAROVEL_Shape
                shp;
            object Result;

            Result = Unassigned() ;

            shp = cursorShapeEx( 0 ) ;

            if ( ( shp == null ) || !( shp.Uid == _uid ) ) {
               shp = GetShape( _uid );
            }

            if ( shp != null ) {
               Result = shp.GetFieldEx( _name );
            }
            return Result;
        }


        /// <summary>
        /// Join provided query with callback required to parse shape.
        /// </summary>
        /// <param name="_sqlquery">
        /// SqlQuery object
        /// </param>
        public virtual void BindSqlQueryInternal(
                                      DRAROVEL_SqlQuery _sqlquery
                                      )
        {
           // Queries on this layer resolve names through bindField, read values through
           // getBindedField and read statistics through getStatistics.
           _sqlquery.BindSqlQueryCallBack(
               new DRAROVEL_SqlQueryBindFun( bindField ),
               new DRAROVEL_SqlQueryFieldBindFun( getBindedField ),
               new DRAROVEL_SqlQueryStatFun( getStatistics )
              ) ;
        }


        /// <summary>
        /// Draw Layer content. Needed internally.
        /// </summary>
        /// <param name="_extent">Extent to be drawn.</param>
        /// <returns>
        /// True if successful.
        /// </returns>
        public override bool DrawEx(
                                   DRAROVEL_Extent _extent
                                   )
        {
            DRAROVEL_SqlQuery
                qry ;
            bool
                do_drawing ;
            bool
                vi ;
            DRAROVEL_ParamsLabel
                pl ;
            int
                n, i ;
            bool
                lb ;
            DRAROVEL_Shape
                shp ;
            DRAROVEL_ParamsRender
                pr ;
            string
                s;
            string
                s_ ;
            string
                qq ;
            DRAROVEL_Extent
                e ;
            IGIS_Viewer
                anchor;
            IGIS_Editor
                ge;

            DRAROVEL_LayerVector lv = this;

              bool
                  Result;

            Result = base.DrawEx(_extent);
            if (!Result ) return Result ;
            // The rotation modes are read from metadata only on the first draw.
            if ( FSymbolingMode == -1 || FLabelingMode == -1 )  readRotationModes( );

            try {
              if ( lv.Viewer == null ) {
                 return Result;
              }

              if ( lv.Viewer.Ref.Zoom <= 0 ) {
                 return Result;
              }

              // The aggregator is prepared for the viewer's temporary visible extent when one is
              // set, otherwise for the drawn extent, using the cursor 0 draw query.
              if ( FDynamicAggregator != null ) {
                 FDynamicAggregator.startPreparing();
                 if ( ( lv.Viewer != null )
                         && !( __Global.GisIsNoWorld( lv.Viewer.Ref.TemporaryVisibleExtent ) ) ) {
                     e = lv.Viewer.Ref.TemporaryVisibleExtent ;
                 } else {
                     e = _extent ;
                 }
                 FDynamicAggregator.Prepare(
                       e,
                       cursorState[0].curDrawQuery
                    ) ;
                 FDynamicAggregator.endPreparing();
              }

              // Labels and charts are processed when a handler exists. Below, any shape with
              // visible label content or chart values switches them on for the rest of the draw.
              FProcessLabels = ( FOnPaintShapeLabel != null );
              FProcessCharts = ( FOnPaintShapeChart != null );

              if ( FPixelsPerInch != ( FRenderer as
                  DRAROVEL_RendererAbstract
                  ).PPI )
              {
                  FPixelsPerInch = ( FRenderer as
                                      DRAROVEL_RendererAbstract
                                   ).PPI ;
              }

              lv.prepareParamsCache( FStyleName );
              n = paramsCache.Count ;
              if ( n <= 0 ) {
                 return Result;
              }

              // Drawing ends early when no section is visible.
              vi = false;
              for ( i = n - 1; i >= 0; i-- ) {
                  vi = !( vi ) ? ( paramsCache[i] as
                                  DRAROVEL_ParamsSectionVector
                                  ).Visible
                             : true ;
                  if ( vi ) break ;
              }
              if ( !( vi ) ) {
                 return Result;
              }

              anchor = lv.Viewer.Ref.MasterViewer;
              if ( anchor != null ) {
                ge = anchor.Editor;
              } else {
                ge = lv.Viewer.Ref.Editor;
              }

              inDraw = true;
              bIgnoreShapeParams = FIgnoreShapeParams ;
              try {
                  // Multipass mode draws the outline pass for all sections first, then the Line
                  // pass, which also handles labels and charts.
                  if ( FMultipassRendering ) {
                      for( i = 0; i <= n - 1; i++ ) {
                          qry = ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                                ).QueryObj;
                          if ( ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                               ).Visible
                             )
                          {
                              if ( qry != null )  {
                                 qq = qry.Query ;
                              } else {
                                  qq = ""  ;
                              }

                              lv.ParamsList.Selected = ( paramsCache[i] as
                                                         DRAROVEL_ParamsSectionVector
                                                       ).InternalIndex ;
                              // Sections with an outline width of zero are left out of the outline
                              // pass.
                              if( lv.Params.Line.OutlineWidth == 0 ) continue;

                              // The draw query and the section query are combined. Example: "POP >
                              // 100" and "TYPE = 1" become "(POP > 100) and (TYPE = 1)".
                              if ( !( IsStringEmpty( cursorState[0].curDrawQuery ) ) )
                                 s_ = Format( "(%s) and (%s)",
                                              new object[]{ cursorState[0].curDrawQuery, qq}
                                     ) ;
                              else
                                 s_ = qq ;

                              shp = FindFirst(_extent, s_);
                              while ( shp != null )
                              {
                                    shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                                    try {
                                          pr = lv.Params.Render ;
                                          if( !IsStringEmpty( pr.Expression ) || !IsStringEmpty( pr.Chart ) ) {
                                              lb = lv.lockRender(shp, 0, 0);
                                              if (lb) {
                                                 drawShape( shp, DRAROVEL_RendererMultipassMode.Outline ) ;
                                                 Result = true;
                                                 lv.unlockRender(  ) ;
                                              }
                                          } else {
                                              drawShape( shp, DRAROVEL_RendererMultipassMode.Outline ) ;
                                              Result = true;
                                          }
                                    } finally {
                                        shp.Layer.bIgnoreShapeParams = false;
                                    }

                                    shp = FindNext();
                              }
                          }
                      }

                      for( i = 0; i <= n - 1; i++ ) {
                          qry = ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                                ).QueryObj;
                          if ( ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                               ).Visible
                             )
                          {
                              if ( qry != null )  {
                                 qq = qry.Query ;
                              } else {
                                  qq = ""  ;
                              }

                              lv.ParamsList.Selected = ( paramsCache[i] as
                                                         DRAROVEL_ParamsSectionVector
                                                       ).InternalIndex ;

                              if ( !( IsStringEmpty( cursorState[0].curDrawQuery ) ) )
                                 s_ = Format( "(%s) and (%s)",
                                              new object[]{ cursorState[0].curDrawQuery, qq}
                                     ) ;
                              else
                                 s_ = qq ;

                              shp = FindFirst(_extent, s_);
                              while ( shp != null )
                              {
                                    shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                                    try {
                                          pl = shp.Params.Labels;
                                          FProcessLabels = FProcessLabels ||
                                                           ( pl.Visible &&
                                                             ( !IsStringEmpty( pl.Field ) || !IsStringEmpty( pl.Value ) ) ) ;
                                          pr = lv.Params.Render ;
                                          if( !IsStringEmpty( pr.Expression ) || !IsStringEmpty( pr.Chart ) ) {
                                              lb = lv.lockRender(shp, 0, 0);
                                              if (lb) {
                                                 drawShape( shp, DRAROVEL_RendererMultipassMode.Line ) ;
                                                 Result = true;
                                                 lv.unlockRender(  ) ;
                                              }
                                          } else {
                                              drawShape( shp, DRAROVEL_RendererMultipassMode.Line ) ;
                                              Result = true;
                                          }
                                    } finally {
                                        shp.Layer.bIgnoreShapeParams = false;
                                    }

                                    shp = FindNext();
                              }
                          }
                      }

                  }
                  else {
                       // Tracking points are drawn only when this layer is among the editor's snap
                       // layers and tracking is shown. The shape under edit is left out.
                       do_drawing = ( ge.ViewerEnabled || ge.InEdit ) &&
                                    ge.ShowTracking &&
                                    ( ge.SnapLayer != null ) && ge.FindSnapLayer( this );
                       shp = FindFirst(_extent, cursorState[0].curDrawQuery);

                      while (
                            shp != null
                      )
                      {
                            shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                            try {
                               if ( lv.checkParamsCache( shp, 0 ) ) {
                                  // The position of each drawn point, and of a multipoint with an
                                  // empty extent, is recorded so isShapeVisible can hide the next
                                  // marker drawn too close to it.
                                  if ( shp.SmartSize != 0 ) {
                                     if ( shp.ShapeType == DRAROVEL_ShapeType.MultiPoint ) {
                                        if( GisIsEmptyExtent(shp.Extent) ) {
                                           oldMarkerPoint =
                                               shp.Centroid(  ) ;
                                        }
                                     } else if ( shp.ShapeType == DRAROVEL_ShapeType.Point ) {
                                        oldMarkerPoint =
                                               shp.Centroid(  ) ;
                                     }
                                  }

                                  pl = shp.Params.Labels;
                                  FProcessLabels = FProcessLabels ||
                                                   ( pl.Visible &&
                                                     ( !IsStringEmpty( pl.Field ) || !IsStringEmpty( pl.Value ) ) ) ;
                                  pr = lv.Params.Render ;
                                  if( !IsStringEmpty( pr.Expression ) || !IsStringEmpty( pr.Chart ) ) {
                                     lb = lv.lockRender( shp, 0, 0 );
                                     if ( lb ) {
                                            drawShape( shp, DRAROVEL_RendererMultipassMode.Single );
                                            Result = true;
                                            lv.unlockRender(  ) ;
                                     }
                                  } else  {
                                         drawShape( shp, DRAROVEL_RendererMultipassMode.Single );
                                      Result = true;
                                  }
                                  if( do_drawing && (shp != ge.CurrentShape) ) {
                                         shp.DrawTrackingPoints();
                                  }
                               }

                            } finally {
                                shp.Layer.bIgnoreShapeParams = false;
                            }
                            shp = FindNext();
                      }
                  }
              }
              finally {
                  inDraw = false;
                  bIgnoreShapeParams = false;
                  // cursorFinish and the aggregator call also run after an exception, which is
                  // then wrapped with code 103.
                  cursorFinish(0);
                  if ( FDynamicAggregator != null) FDynamicAggregator.startPreparing();
              }
           }
           catch( Exception e1 ) {
                  s = e1.Message;
                  throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERBADFORMAT ) + "; " +
                                             s
                            , lv.Name, 103 ) ;
           }

            return Result ;
        }

        private void drawShape(
                               DRAROVEL_Shape _shp,
                               DRAROVEL_RendererMultipassMode _mode
                              )
        {
            DRAROVEL_ShapeEventArgs
                args ;

            // Exceptions from one shape are swallowed, so drawing continues with the next shape.
            try {
               // Hidden shapes are never drawn.
               if ( _shp.IsHidden )
                  return ;

               FProcessCharts = FProcessCharts || !IsStringEmpty( _shp.Params.Chart.Values ) ;

               // A PaintShape handler replaces the default drawing completely.
               if ( FOnPaintShape != null ) {
                  args = new DRAROVEL_ShapeEventArgs( _shp ) ;
                  try {
                     FOnPaintShape( this, args ) ;
                  } finally {
                     args.Free() ;
                  }
               } else {
                  _shp.Draw( _mode ) ;
               }

               // Charts and labels are drawn only in passes that include the Line bit, and never
               // in tiled mode.
               if ( ( _mode & DRAROVEL_RendererMultipassMode.Line ) == 0 )
                  return ;

               if ( FProcessCharts && ( TiledDrawMode != DRAROVEL_LayerTiledMode.Tiles ) ) {
                  if ( FOnPaintShapeChart != null ) {
                     args = new DRAROVEL_ShapeEventArgs( _shp ) ;
                     try {
                        FOnPaintShapeChart( this, args ) ;
                     } finally {
                        args.Free() ;
                     }
                  } else {
                     _shp.DrawChart() ;
                  }
               }

               if ( FProcessLabels && ( TiledDrawMode != DRAROVEL_LayerTiledMode.Tiles ) ) {
                  if ( FOnPaintShapeLabel != null ) {
                     args = new DRAROVEL_ShapeEventArgs( _shp ) ;
                     try {
                        FOnPaintShapeLabel( this, args ) ;
                     } finally {
                        args.Free() ;
                     }
                  } else {
                     _shp.DrawLabel() ;
                  }
               }
            }
            catch {
            }
        }

        private void readRotationModes(
                                      )
        {
            string
                mode ;

            // Empty or unknown metadata maps to 1, the same as BYFIELD.
            mode = __Global.GisMetadataAsString( "DRAROVEL_Viewer.RotationMode.Symbols", "" ) ;
            if ( mode == "NO" )
               FSymbolingMode = 0 ;
            else if ( mode == "BYFIELD" )
               FSymbolingMode = 1 ;
            else if ( mode == "WITHANGLE" )
               FSymbolingMode = 2 ;
            else if ( mode == "ALL" )
               FSymbolingMode = 3 ;
            else
               FSymbolingMode = 1 ;

            mode = __Global.GisMetadataAsString( "DRAROVEL_Viewer.RotationMode.Labels", "" ) ;
            if ( mode == "NO" )
               FLabelingMode = 0 ;
            else if ( mode == "BYFIELD" )
               FLabelingMode = 1 ;
            else if ( mode == "WITHANGLE" )
               FLabelingMode = 2 ;
            else if ( mode == "ALL" )
               FLabelingMode = 3 ;
            else
               FLabelingMode = 1 ;
        }


        /// <summary>
        /// Draw Layer content using shapes from Dragged List.
        /// </summary>
        /// <param name="_extent">Extent to be drawn.</param>
        /// <returns>
        /// True if successful.
        /// </returns>
        public override bool DrawSelectedEx(
                                           DRAROVEL_Extent _extent
                                           )
        {
            int
                n, i ;
            bool
                vi ;
            DRAROVEL_Shape
                shp ;

             bool
                 Result;

            DRAROVEL_LayerVector lv = this;

            Result = base.DrawEx(_extent);

            if ( !Result ) {
                return Result ;
            }

            lv.prepareParamsCache( FStyleName );
            n = paramsCache.Count ;
            if ( n <= 0 ) {
                return Result ;
            }

            vi = false;
            for ( i = n - 1; i >= 0; i-- ) {
                vi = !( vi ) ? ( paramsCache[i] as
                                DRAROVEL_ParamsSectionVector
                              ).Visible
                           : true ;
                if ( vi ) break ;
            }
            if ( !( vi ) ) {
                return Result ;
            }

            inDraw = true;
            bIgnoreShapeParams = FIgnoreShapeParams ;
            try {
                for( i = 0 ; i <= lv.SelectedList.Count - 1; i++ ) {
                    shp = GetShape( lv.SelectedList[i] );
                    if ( shp != null ) {
                        shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                        try {
                            if ( lv.checkParamsCache( shp, 0 ) ) {
                                (lv.Renderer   as DRAROVEL_RendererAbstract).RenderShape( shp,
                                                                  true,
                                                                  DRAROVEL_RendererMultipassMode.Single
                                                               );
                            }
                        } finally {
                            shp.Layer.bIgnoreShapeParams = false;
                        }
                    }
                }
            } finally {
              inDraw = false;
              bIgnoreShapeParams = false;
            }

            return Result ;
        }


        /// <summary>
        /// Handle flash.
        /// </summary>
        public override void DrawFlash(
                                      )
        {
            int i ;
            DRAROVEL_LayerVector lv = this;

            base.DrawFlash() ;

            if (FFlashList == null) return;
            for ( i = 0; i <= ( FFlashList != null ? FFlashList.Length : 0 ) - 1; i++ ) {
                (lv.Renderer as DRAROVEL_RendererAbstract).RenderShapeFlashed( GetShape( FFlashList[i] ) );
            }
        }

        /// <summary>
        /// Flash a shape.
        /// </summary>
        /// <param name="_uid">Shape UID.</param>
        /// <param name="_times">
        /// Number of flashes.
        /// </param>
        /// <param name="_delay">
        /// Flash delay in ms.
        /// </param>
        public virtual void FlashShape(
                                      long _uid,
                                      int _times,
                                      int _delay
                                      )
        {
            DRAROVEL_LayerVector lv = this;

            lockThread() ;
             try {
                  // Nothing happens without a viewer or while it is busy. The Uid stays queued
                  // during ControlFlash so DrawFlash can render it.
                  if ( lv.Viewer == null ) return ;
                  if ( lv.Viewer.Ref.IsBusy ) return ;
                  try {
                     lv.Viewer.Ref.HourglassPrepare();
                     lv.queueFlash( _uid );

                     lv.Viewer.Ref.ViewerParent.ControlFlash ( _times, _delay ) ;

                     if ( lv.Viewer.Ref.Items.Count == 0 )
                        return;
                     lv.releaseFlash( _uid );
                 } finally {
                    lv.Viewer.Ref.HourglassRelease() ;
                 }
             } finally  {
              unlockThread();
             }
        }

        /// <summary>
        /// Invalidate list of selected shapes and repaint new one.
        /// </summary>
        public  void InvalidateSelection(
                                        )
        {
            DRAROVEL_LayerVector lv = this;

            if ( lv.Viewer != null ) lv.Viewer.Ref.InvalidateSelection() ;
        }

        /// <summary>
        /// Invalidate shapes for query parameters.
        /// </summary>
        /// <param name="_query">
        /// Query used for parameters.
        /// </param>
        /// <param name="_style">
        /// Style used for parameters.
        /// </param>
        public  void InvalidateScope(
                                    string _query,
                                    string _style
                                    )
        {
            DRAROVEL_Shape shp;
            DRAROVEL_LayerVector lv = this;

            // The shape invalidated is cursor 0's current shape, which is the one just returned.
            lv.prepareParamsCache(_style);
            shp =
                FindFirst( lv.drawExtent(  ) ,
                          _query
                      ) ;
            while( shp != null )
            {
                  cursorShapeEx(0).Invalidate() ;
                  shp = FindNext();
            }
        }

        /// <summary>
        /// Return centroid of the first shape matching the query.
        /// </summary>
        /// <param name="_query">
        /// Query used for parameters.
        /// </param>
        /// <param name="_centroid">input/output value </param>
        /// <returns>/output central value.</returns>
        public DRAROVEL_Point CentroidScope(
                                      string _query,
                                      DRAROVEL_Point _centroid
                                      )
        {
            DRAROVEL_Shape shp;
            DRAROVEL_Point Result;

            // _centroid is returned unchanged when no shape matches.
            Result = _centroid;
            shp = FindFirst( __Global.GisWholeWorld() ,
                            _query
                      ) ;

            if( shp != null )
                Result = shp.Centroid() ;

            return Result;
        }


        /// <summary>
        /// Delete a shape by its Uid.
        /// </summary>
        /// <param name="_uid">
        /// Shape uid
        /// </param>
        public virtual void Delete(
                                  long _uid
                                  )
        {
            DRAROVEL_Shape
                shp;

            shp = GetShape(_uid);
            if ( shp != null ) {
               // The shape is made editable first, so the deletion applies to the editable copy.
               shp.MakeEditable(  ) .Delete() ;
            }
        }

        /// <summary>
        /// Revert a shape by its Uid.
        /// Any changes will be lost and removed from further
        /// load operation. To permanently delete a shape use Delete.
        /// </summary>
        /// <param name="_uid">
        /// Shape uid
        /// </param>
        public virtual void Revert(
                                  long _uid
                                  )
        {
            int
                dummy,
                i ;
            DRAROVEL_Shape
                shp;
            DRAROVEL_LayerVector
                lv;

            dummy = 0;
            lv = this;
            if ( getShapePos( _uid, ref dummy ) ) {
              shp = lv.Items[dummy] ;

              // A modified shape is deleted and removed from Items, while an unmodified one is
              // only removed.
              if (shp.IsModified) {
               shp.Delete() ;
               lv.Items.Delete( dummy ) ;
               if ( lv.UseRTree ) { // restore old box
                     shp = GetShape(_uid);
                     if( shp != null ) shp.AddToIndex();
               }
              } else {
                    lv.Items.Delete(dummy);
              }


              lv.lockThread() ;
              try {
                    // The shape is also taken out of every cursor's candidate list, so no open
                    // loop returns it.
                    for ( i = 0; i <= ( cursorState != null ? cursorState.Length : 0 ) - 1; i ++) {
                        cursorState[i].curCandidates.Remove( shp ) ;
                    }
              } finally {
                 lv.unlockThread();
              }
            }
        }

        /// <summary>
        /// Revert shapes.
        /// </summary>
        public virtual void RevertShapes(
                                        )
        {
            int i ;
            DRAROVEL_LayerVector lv = this;
            // The list is walked backwards because Revert removes entries, and it is cleared at
            // the end in any case.
            for ( i = lv.Items.Count - 1; i >= 0; i--) {
                Revert(lv.Items[i].Uid);
            }
            lv.Items.Clear() ;
        }


        /// <summary>
        /// Revert all shapes and fields.
        /// </summary>
        public override void RevertAll(
                    )
        {
            int
                i ;
            DRAROVEL_LayerVector
                lv;

            lv = this;
            RevertShapes() ;
            // Fields added since the last save are removed. Saved fields get their stored name,
            // width and decimals back. Both name caches are cleared because the indexes may have
            // shifted.
            for ( i = lv.FFields.Count - 1; i >= 0; i--) {
                if ( !( FieldInfo(i).Saved ) ) {
                   lv.FFields.Delete(i);
                } else {
                   DRAROVEL_FieldInfo l_fld = FieldInfo(i);
                   l_fld.Deleted = false;
                   l_fld.NewName = l_fld.Name;
                   l_fld.NewWidth = l_fld.Width;
                   l_fld.NewDecimal = l_fld.Decimal;
                }
            }
            lv.FFieldNames.Clear();
            lv.FFieldNamesInternal.Clear();
            lv.FIsModified = false;
        }

        /// <summary>
        /// Deselect a shape by its Uid.
        /// </summary>
        /// <param name="_uid">Shape Uid</param>
        public virtual void Deselect(
                                    long _uid
                                    )
        {
            DRAROVEL_LayerVector lv = this;

            lv.FSelectedList.Remove( _uid );
            lv.InvalidateSelection();
        }

        /// <summary>
        /// Deselect all selected shapes.
        /// </summary>
        public virtual void DeselectAll(
                                       )
        {
            DRAROVEL_LayerVector lv = this;

            if ( lv.FSelectedList.Count > 0 ) {
                lv.FSelectedList.Clear() ;
                lv.InvalidateSelection();
            }
        }

        /// <summary>
        /// Save all edited shapes immediately.
        /// </summary>
        public override void SaveData(
                    )
        {
            DRAROVEL_LayerVector
                lv,
                tmp;
            int
                i ;
            lv = this;

            // The selection is cleared in both branches. The round trip below gives shapes new
            // Uids through AddShape.
            lv.FSelectedList.Clear() ;

            // With SubType bit 1 clear, the layer is rebuilt by importing into a temporary layer
            // and back. Otherwise deleted shapes are purged from Items.
            if ( ( 1 & SubType ) == 0 ) {
               tmp = new DRAROVEL_LayerVector() ;
               try
               {
                   tmp.ImportLayer(this, lv.Extent, DRAROVEL_ShapeType.Unknown, "", false);

                   lv.ImportLayer(tmp, tmp.Extent, DRAROVEL_ShapeType.Unknown, "", false);

                   FIsModified = false;
               }
               finally
               {
                   tmp.Free();
                   tmp = null;
               }
            }
            else {

               for ( i = lv.Items.Count - 1; i >= 0; i--) {
                  if ( lv.Items[i].IsDeleted) {
                     lv.Items.Delete(i);
                  }
               }
            }

            FIsModified = false;
        }

        /// <summary>
        /// Checks whether the layer has to be saved.
        /// </summary>
        /// <returns>
        /// True if layer has to be saved.
        /// </returns>
        public override bool MustSave(
                       )
        {
            DRAROVEL_LayerVector
                lv ;
            int
                i ;
            DRAROVEL_FieldInfo
                fld;

            bool
                Result;

            lv = this;

            // A layer with SubType bit 1 clear, or a read-only layer, never needs saving. Modified
            // field rules also count as a change.
            if( ( 1 & SubType ) == 0 ) {
                Result = false;
                return Result;
            }

            if ( IsReadOnly ) {
                Result = false;
                return Result;
            }

            Result = base.MustSave() ? true : FIsModified;

            for ( i = 0; i <= lv.Fields.Count-1; i++) {
                fld = FieldInfo(i);
                if( fld.Rules != null  ) {
                  Result = !(Result) ? ( fld.Rules as DRAROVEL_FieldRule ).Modified : true;
                }
            }

            return Result;
        }


        /// <summary>
        /// Recalculate extent.
        /// <para>
        /// Whole layer data is scan to get new extent.
        /// </para>
        /// </summary>
        public override void RecalcExtent(
                             )
        {
            DRAROVEL_LayerVector
                lv;

            DRAROVEL_Extent3D extent ;

            lv = this;
            Lock() ;
            try {
                extent = lv.Extent3D ;
                // The extent restarts from the first non-deleted shape, so the old extent does not
                // carry over. With no shapes the old extent is kept.
                cursorFirst( 0, false, __Global.GisWholeWorld(), "", null, "", true  ) ;
                if( !cursorEof( 0)) {
                        extent = cursorShapeEx(0).Extent3D;
                }
                while( !cursorEof(0) ) {
                        if( !cursorShapeEx(0).IsDeleted )
                            extent = __Global.GisMaxExtent3D( extent,
                                                            cursorShapeEx(0).Extent3D
                                         ) ;
                        cursorNext(0);
                }
                lv.Extent3D = extent ;
             } finally {
                 Unlock();
             }
        }

        /// <summary>
        /// Locate a Shape by lookup.
        /// </summary>
        /// <param name="_ptg">Lookup loaction in pixels</param>
        /// <param name="_prec">Precision in pixels</param>
        /// <returns>Shape object or null if no shape found</returns>
        public virtual DRAROVEL_Shape Locate(
                                  DRAROVEL_Point _ptg,
                                  double _prec
                                  )
        {
            DRAROVEL_Shape Result;

            Result = Locate( _ptg, _prec, true );

            return Result;
        }

        /// <summary>
        /// Locate a Shape by lookup.
        /// </summary>
        /// <param name="_ptg">Lookup loaction in pixels</param>
        /// <param name="_prec">Precision in pixels</param>
        /// <param name="_visible">
        /// If False then only Params.Visible = False
        /// shapes are scanned. If True then only
        /// Params.Visible = True shapes are scanned.</param>
        /// <returns>Shape object or null if no shape found</returns>
        public virtual DRAROVEL_Shape Locate(
                                         DRAROVEL_Point _ptg,
                                         double _prec,
                                         bool _visible
                                         )
        {
            DRAROVEL_Shape Result;
            double
                dist  ;
            int
                part ;
            DRAROVEL_Point
                proj ;

            dist = 0;
            part = 0;
            //have to be initialized
            proj = new DRAROVEL_Point();

            // -1 means there is no reference shape.
            Result = LocateEx( _ptg, _prec, -1, ref dist, ref part, ref proj, _visible );

            return Result;
        }

        /// <summary>
        /// Locate a Shape by point (and distance from given shape).
        /// </summary>
        /// <param name="_ptg">Lookup location in pixels</param>
        /// <param name="_prec">Precision in pixels</param>
        /// <param name="_uid">Optional shape uid, if not -1
        /// then distance between point and shape is
        /// returned at _dist.</param>
        /// <param name="_dist">Distance between shape and _ptg</param>
        /// <param name="_part">Part of the shape found, goes from 0 up to shape.GetNumParts()</param>
        /// <param name="_proj">Projection of _ptg onto shape</param>
        /// <returns>Shape or null if not found</returns>
        /// <remarks>
        /// Before calling this function, it's worth to check
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Shape.IntersectWith">Shape.IntersectWith()</see>
        /// and
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Shape.IsPointInside">Shape.IsPointInside()</see>,
        /// for point being inside of shape.
        /// </remarks>
        public virtual DRAROVEL_Shape LocateEx(
                                   DRAROVEL_Point _ptg,
                                   double _prec,
                                   long _uid,
                                   ref double _dist,
                                   ref int _part,
                                   ref DRAROVEL_Point _proj
                                   )
        {
            DRAROVEL_Shape Result;
            Result = LocateEx(_ptg, _prec, _uid, ref _dist, ref _part, ref _proj, true);
            return Result;
        }

        /// <summary>
        /// Locate a Shape by point (and distance from given shape).
        /// </summary>
        /// <param name="_ptg">Lookup location in pixels</param>
        /// <param name="_prec">Precision in pixels</param>
        /// <param name="_uid">Optional shape uid, if not -1
        /// then distance between point and shape is
        /// returned at _dist.</param>
        /// <param name="_dist">Distance between shape and _ptg</param>
        /// <param name="_part">Part of the shape found, goes from 0 up to shape.GetNumParts()</param>
        /// <param name="_proj">Projection of _ptg onto shape</param>
        /// <param name="_visible">
        /// If False then only Params.Visible = False
        /// shapes are scanned. If True then only
        /// Params.Visible = True shapes are scanned.
        /// </param>
        /// <returns>Shape or null if not found</returns>
        /// <remarks>
        /// Before calling this function, it's worth to check
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Shape.IntersectWith">Shape.IntersectWith()</see>
        /// and
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Shape.IsPointInside">Shape.IsPointInside()</see>,
        /// for point being inside of shape.
        /// </remarks>
        public virtual DRAROVEL_Shape LocateEx(
                                          DRAROVEL_Point _ptg,
                                          double _prec,
                                          long _uid,
                                          ref double _dist,
                                          ref int _part,
                                          ref DRAROVEL_Point _proj,
                                          bool _visible
                                          )
        {
            double
                tmp_prec ;

            tmp_prec = 0;
            return LocateEx(_ptg, _prec, _uid, ref _dist, ref _part, ref _proj, ref tmp_prec, _visible);
         }

        public virtual DRAROVEL_Shape LocateEx(
                                   DRAROVEL_Point _ptg,
                                   double _prec,
                                   long _uid,
                                   ref double _dist,
                                   ref int _part,
                                   ref DRAROVEL_Point _proj,
                                   ref double _dist_prefer,
                                   bool _visible
                                   )
        {
            int i;
            long tmp_uid;
            int cnt;
            double tmp_prec;
            double dist, dist_min;
            DRAROVEL_Point proj_pt, tmp_proj;
            DRAROVEL_Shape shp;
            double distance;
            bool qry_ok;
            DRAROVEL_SqlQuery qry;
            double marker_prec;

            dist = 0 ;
            proj_pt = new DRAROVEL_Point();
            DRAROVEL_Shape result = null;

            // Nothing is located while painting. A closed layer is opened on demand.
            if ( ( Viewer != null ) && Viewer.Ref.InPaint ) return result;

            if ( InPaint ) return result;

            if ( !IsOpened ) Open() ;

            // Distances start at the double limit, and tmp_uid at Int32.MinValue means nothing has
            // been found yet.
            _dist = 1.7e+308;
            _dist_prefer = 1.7e+308;
            dist_min = 1.7e+308;
            tmp_uid = Int32.MinValue;
            tmp_proj = _ptg;
            cnt = 0;

            // With _visible, nothing is located unless some section is visible. Without a viewer
            // the search goes ahead anyway.
            if ( _visible ) {
                prepareParamsCache( "" ) ;
                cnt = paramsCache.Count;
                qry_ok = false;
                for ( i = cnt - 1; i >= 0; i-- ) {
                    qry_ok = !( qry_ok )
                        ? ( paramsCache[i] as DRAROVEL_ParamsSectionVector
                          ).Visible
                      : true;
                    if ( qry_ok ) break;
                }
                qry_ok = qry_ok || ( Viewer == null );

                if ( !qry_ok ) {
                    result = null ;
                    _proj = tmp_proj;
                    return result ;
                }
            }

            if( Viewer != null ) {
                // Markers get 3 pixels of slack converted to map units. Example: at zoom 2 the
                // slack is 1.5 units, so a marker 2 units away ranks at 0.5.
                marker_prec = 3/Viewer.Ref.Zoom ;
            } else
                marker_prec = 0; // always returns 1e-100 as distance

            // Candidates come from the square of side 2 * _prec centred on the point.
            for ( shp = FindFirst( GisExtent( _ptg.X - _prec,
                                          _ptg.Y - _prec,
                                          _ptg.X + _prec,
                                          _ptg.Y + _prec
                                        )
                              ); shp != null; shp = FindNext())
            {

                // A complex shape that reports a hit ends the search at once with that shape.
                if ( shp is DRAROVEL_ShapeComplex )
                {
                    if( ( shp as DRAROVEL_ShapeComplex ).Locate( _ptg, _prec, _visible, ref dist ) != null)
                    {
                       _dist = dist;
                       _dist_prefer = _dist;
                       result = shp;
                       return result ;
                    }
                }
                else if ( ( shp.IsHidden ) ? !( _visible ) : true )
                {
                    // Hidden shapes are considered only when _visible is false. A polygon that
                    // does not contain the point is measured with precision 1.7e+308 instead of
                    // _prec.
                    if( ( shp is DRAROVEL_ShapePolygon ) && !( GisIsPointInsidePolygon( _ptg , shp as DRAROVEL_ShapePolygon , -1)) )
                        tmp_prec = 1.7e+308 ;
                    else
                        tmp_prec = _prec ;

                    qry_ok = true;
                    if ( _visible ) {
                       qry_ok = false;
                        if ( FMultipassRendering ) {
                            for ( i = 0; i <= cnt - 1; i++ ) {
                                qry = ( paramsCache[i] as
                                        DRAROVEL_ParamsSectionVector
                                      ).QueryObj;
                                if ( ( paramsCache[i] as
                                       DRAROVEL_ParamsSectionVector
                                     ).Visible
                                   )
                                {
                                    if ( ( qry != null )
                                         && !( IsStringEmpty( qry.Query ) )
                                         && !( qry.ParseAsBoolean( shp, false, 0 ) )
                                       )
                                    {
                                        continue ;
                                    }

                                    ParamsList.Selected = ( paramsCache[i] as
                                                            DRAROVEL_ParamsSectionVector
                                                          ).InternalIndex ;
                                    if ( Params.Visible ) {
                                        qry_ok = true;
                                        break ;
                                    }
                                }
                            }
                        }
                        else  {
                            qry_ok = this.checkParamsCache( shp, 0 );
                        }
                    }

                    if ( qry_ok ) {

                       for ( i = 0; i <= shp.GetNumParts() - 1; i ++ )
                       {
                            dist = shp.Distance2Part(_ptg, tmp_prec, i, ref proj_pt);

                            switch ( shp.ShapeType ) {
                                case DRAROVEL_ShapeType.Point :
                                case DRAROVEL_ShapeType.MultiPoint :
                                    // Without a viewer, marker distances are scaled by 0.9, so a
                                    // marker ranks ahead of a line at the same distance.
                                    if ( marker_prec == 0 )
                                       distance = dist * 0.9 ;
                                    else
                                       distance = Max( 0,
                                                       dist - marker_prec
                                                       ) ;
                                    break ;
                                default :
                                    distance = dist;
                                    break ;
                            }

                           // The shape _uid is skipped. A part replaces the current best only when
                           // neither its ranking distance nor its real distance is worse.
                           if ( !( shp.Uid == _uid ) ) {
                            if ( ( distance <= dist_min ) && ( dist <= _dist ) ) {
                                _dist = dist;
                                dist_min = distance;
                                _dist_prefer = dist_min;
                                _part = i;
                                tmp_proj = proj_pt;
                                tmp_uid = shp.Uid;
                            }
                           }
                       }
                    }
                }
            }

            // A hit counts only within |_prec|. Otherwise, for visible searches, the viewer's
            // label registry is asked whether the point lies on a label of this layer.
            if ( ( _dist <= Abs( _prec ) ) && ( tmp_uid > Int32.MinValue ) ) {
                result = GetShape( tmp_uid );
            }
            else if ( _visible ) {
               result = null;
               if ( ( Viewer != null ) && Viewer.Ref.LabelsReg.FindShape( _ptg,
                                                  GetHashCode(), ref tmp_uid  ) )
               {
                  result = GetShape(tmp_uid);
                  tmp_prec = _prec;
                  if ( result != null ) {
                     for ( i = 0; i <= result.GetNumParts() - 1; i ++ )
                     {
                          dist = result.Distance2Part(_ptg, tmp_prec, i, ref proj_pt);

                          switch ( result.ShapeType ) {
                              case DRAROVEL_ShapeType.Point :
                              case DRAROVEL_ShapeType.MultiPoint :
                                    if ( marker_prec == 0 )
                                       distance = dist * 0.9 ;
                                    else
                                       distance = dist - marker_prec;
                                    break ;
                              default :
                                    distance = dist;
                                    break ;
                          }

                          if ( distance <= dist_min ) {
                             _dist = dist;
                             dist_min = distance;
                             _part = i;
                             tmp_proj = proj_pt;
                          }
                     }
                  }
               }
            }

            _proj = tmp_proj;

            return result ;
        }


        /// <summary>
        /// Find field.
        /// </summary>
        /// <param name="_name">field name</param>
        /// <returns>
        /// index or -1 if not found
        /// </returns>
        public virtual int FindField(
                                    string _name
                                    )
        {
            DRAROVEL_LayerVector
                v;
            int
                val,i;
            int Result;

            val  = 0;

            v = this;

            Result = -1;

            // The name cache is built lazily: first the virtual names with indexes from 100000,
            // then the layer fields by new name. The internal map of stored names is consulted
            // first.
            if ( v.Fields.Count < 1 ) {
                FFieldNames.Clear();
                FFieldNamesInternal.Clear();
            }
            if ( FFieldNames.Count < 1 ) {
                  for ( i = 0; i <= FFieldsVirtual.Count - 1; i ++) {
                      FFieldNames.Add(FieldInfo( i + 100000).NewName, i + 100000) ;
                  }
            }
            // Layer fields are added only when the counts disagree. RenameField and
            // ReadFieldDefinition clear the cache to force a rebuild.
            if ( v.Fields.Count + FFieldsVirtual.Count != FFieldNames.Count ) {
                  for ( i = 0; i <= v.Fields.Count - 1; i++) {
                      FFieldNames.Add(FieldInfo( i).NewName, i ) ;
                  }
            }
            if ( FFieldNamesInternal.TryGetValue( _name, out val ) ) {
                Result = val;
            }
            if ( ( Result < 0 ) && FFieldNames.TryGetValue( _name, out val ) ) {
                Result = val;
            }
            return Result;
        }

        public virtual int FindFieldInternal(
                                            string _name
                                            )
        {
            DRAROVEL_LayerVector
                v;
            int
                val,i;
            int Result;

            val  = 0;

            v = this;

            Result = -1;

            // The cache is rebuilt whenever the field count has changed. It is keyed by stored
            // Name, not NewName, and clearing it also drops the FindField cache.
            if ( v.Fields.Count < 1 || v.Fields.Count != FFieldNamesInternal.Count ) {
                FFieldNames.Clear();
                FFieldNamesInternal.Clear();
            }
            if ( FFieldNamesInternal.Count < 1 ) {
                  for ( i = 0; i <= v.Fields.Count - 1; i++) {
                      FFieldNamesInternal.Add( FieldInfo(i).Name, i);
                  }
            }
            if ( ( Result < 0 ) && FFieldNamesInternal.TryGetValue( _name, out val ) ) {
                Result = val;
            }

            return Result;
        }


        /// <summary>
         /// Return unique fieldname based on first _name.
        /// </summary>
        /// <param name="_name">name of field</param>
        /// <returns>uniq name</returns>
        public virtual string GetUniqueFieldName(
                            string _name
                            )
        {
            int
                i;
            string
                Result;

            i = 0;
            Result = _name;
            // Suffixes _A to _X are tried for the first 24 attempts, then _24, _25 and so on.
            // Example: with NAME and NAME_A taken, NAME_B is returned.
            while( FindField( Result ) >= 0 ) {
                if ( i < 24 ) {
                    Result = string.Concat(
                               _name,
                                "_" ,
                               new String( (char)(65 + i),1)
                              );
                }  else {
                    Result = string.Concat(
                               _name,
                                "_" ,
                                IntToStr( i )
                              );
                }
                i = i + 1;
            }
            return Result;
        }


        /// <summary>
        /// Adds new field to shape's shape layer.
        /// </summary>
        /// <param name="_name">the name of the field</param>
        /// <param name="_type">the type of the field</param>
        /// <param name="_width">the width of field (null for signed data types)</param>
        /// <param name="_decimal">the number of digits after comma</param>
        public virtual void AddField(
                                     string _name,
                                     DRAROVEL_FieldType _type,
                                     int _width,
                                     int _decimal
                                    )
        {
            DRAROVEL_FieldInfo
                fld;

            // Duplicate names throw, compared without regard to case through the cache. The layer
            // is marked modified.
            if ( FindField( _name ) >= 0 ) {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDEXIST ) , _name, 0 ) ;
            }

            fld = new DRAROVEL_FieldInfo(  );
            fld.Deleted = false;
            fld.Saved = false;
            fld.FieldType = _type;
            fld.Name = _name;
            fld.Width = _width;
            fld.Decimal = _decimal;
            fld.NewName = _name;
            fld.NewWidth = _width;
            fld.NewDecimal = _decimal;
            fld.Binary = 0;
            fld.ExportName = "";
            fld.Hidden = false;
            fld.ReadOnly = false;
            fld.FileFormat = false;
            fld.Temporary = false;
            fld.IsUID = false;

            FFields.Add(fld ) ;

            FIsModified = true;

            FFieldNames.Add( _name, FFields.Count - 1 ) ;
            FFieldNamesInternal.Add( _name, FFields.Count - 1 );
        }


        /// <summary>
        /// Adds new internal field to shape's shape layer.
        /// </summary>
        /// <param name="_name">the name of the field</param>
        /// <param name="_type">the type of the field</param>
        /// <param name="_width">the width of field (null for signed data types)</param>
        /// <param name="_decimal">the number of digits after comma</param>
        public virtual void AddFieldInternal(
                                    string _name,
                                    DRAROVEL_FieldType _type,
                                    int _width,
                                    int _decimal
                                    )
        {
              AddFieldInternal(
                  _name,
                   _type,
                   _width,
                   _decimal,
                   true,
                   0
               );
        }

        /// <summary>
        /// Adds new internal field to shape's layer.
        /// </summary>
        /// <param name="_name">the name of the field</param>
        /// <param name="_type">the type of the field</param>
        /// <param name="_width">the width of field (null for signed data types)</param>
        /// <param name="_decimal">the number of digits after comma</param>
        /// <param name="_saved">
        ///         if true then internal attribute indicates
        ///         that field has been saved to the parent layer file
        /// </param>
        /// <param name="_binary">number of bytes written in any file</param>
        public virtual void AddFieldInternal(
                                    string _name,
                                    DRAROVEL_FieldType _type,
                                    int _width,
                                    int _decimal,
                                    bool _saved,
                                    int _binary
                                    )
        {
            if ( FindField(_name) >= 0 ) {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDEXIST ) , _name, 0 ) ;
            }
            // A GIS_STYLE field turns on style handling. Unlike AddField, this does not mark the
            // layer modified.
            if ( _name == "GIS_STYLE" ) {
                FUseShapeStyleField = true;
            }

            DRAROVEL_FieldInfo fld =  new DRAROVEL_FieldInfo();
            fld.Deleted = false;
            fld.Saved = _saved;
            fld.FieldType = _type;
            fld.Name = _name;
            fld.Width = _width;
            fld.Decimal = _decimal;
            fld.NewName = _name;
            fld.NewWidth = _width;
            fld.NewDecimal = _decimal;
            fld.Binary = _binary;
            fld.ExportName = "";
            fld.Hidden = false;
            fld.ReadOnly = false;
            fld.FileFormat = false;
            fld.Temporary = false;
            fld.IsUID = false;
            FFields.Add(fld);
            FFieldNames.Add( _name, FFields.Count - 1);
            FFieldNamesInternal.Add( _name, FFields.Count - 1);
        }

        /// <summary>
        /// Renames the field.
        /// </summary>
        /// <param name="_name">the name of the field</param>
        /// <param name="_newname">the new name of the field</param>
        /// <param name="_width">the new width of the field (null for signed data types)</param>
        /// <param name="_decimal">the new number of digits after the comma</param>
        /// <exception cref="T:LorlaRel.RENNORIX.EGIS_SqlException">
        /// wrong field name or field props
        /// </exception>
        public virtual void RenameField(
                                string _name,
                                string _newname,
                                int _width,
                                int _decimal
                                )
        {
            DRAROVEL_FieldInfo
                fld;

            fld = FieldInfo(FindField(_name));
            if ( fld == null ) {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDNOEXIST ) , _name, 0 ) ;
            }

            // Bit 4 in Flags marks a read-only field, which can be neither renamed nor deleted.
            if ( ( fld.Flags & 4 ) != 0 ) {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDREADONLY ) , _name, 0 ) ;
            }

            if ( ( CompareText( _name, _newname ) != 0 )
                  && ( FindField( _newname ) >= 0 )
               )
            {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDEXIST ) , _newname, 0 ) ;
            }

            if ( CompareText( _name, _newname ) != 0 ) {
                fld.NewName = _newname;

                FIsModified = true;
            }

            if ( fld.NewWidth != _width ) {
                fld.NewWidth = _width;

                FIsModified = true;
            }


            if ( fld.NewDecimal != _decimal ) {
                fld.NewDecimal = _decimal;

                FIsModified = true;
            }
            // The cache is cleared so the new name is found on the next lookup.
            FFieldNames.Clear();
        }

        /// <summary>
        /// Deletes a new field from shape's layer.
        /// </summary>
        /// <param name="_name">the name of the field</param>
        public virtual void DeleteField(
                          string _name
        )
        {
            DRAROVEL_FieldInfo
                fld;
            fld = FieldInfo(FindField(_name));
            if ( fld == null )
            {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDNOEXIST ) , _name, 0 ) ;
            }

            if ( ( fld.Flags & 4 ) != 0 )
            {
                throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDREADONLY ) , _name, 0 ) ;
            }

            // The field is only marked as deleted. It stays in Fields and keeps its index.
            fld.Deleted = true;

            FIsModified = true;

        }

        /// <summary>
        /// Return info about the field.
        /// </summary>
        /// <param name="_id">field id</param>
        /// <returns>info about the field</returns>
        public virtual DRAROVEL_FieldInfo FieldInfo(
                                        int _id
                              )
        {
            int tmp;
            DRAROVEL_FieldInfo Result;

            Result = null;
            // Ids 0 to Count - 1 are layer fields and ids from 100000 are virtual fields. Any
            // other id gives null.
            if(_id >= 0 && _id < FFields.Count){
                Result = FFields[_id];
                return Result;
            }

            tmp = _id - 100000 ;
            if( tmp >= 0 && tmp < FFieldsVirtual.Count)
                Result = FFieldsVirtual[tmp];

            return Result;
        }


        /// <summary>
        /// Prepare export names in compliance with DBMS standard.
        /// </summary>
        /// <param name="_maxwidth">Maximum allowed length</param>
        public virtual void PrepareExportFieldNames(
                      int _maxwidth
                      )
        {
            PrepareExportFieldNames(_maxwidth, false, true, true);
        }

        /// <summary>
        /// Prepare export names in compliance with DBMS standard.
        /// </summary>
        /// <param name="_maxwidth">Maximum allowed length</param>
        /// <param name="_forced">
        ///  If True then ExportName is independent from
        ///  the NewName.
        /// </param>
        public virtual void PrepareExportFieldNames(
                      int _maxwidth,
                      bool _forced
                      )
        {
            PrepareExportFieldNames(_maxwidth, _forced, true, true);
        }


        /// <summary>
        /// Prepare export names in compliance with DBMS standard.
        /// </summary>
        /// <param name="_maxwidth">Maximum allowed length</param>
        /// <param name="_forced">
        ///  If True then ExportName is independent from
        ///  the NewName.
        /// </param>
        /// <param name="_useUpperCase">
        ///  If true then Export field names will be returned in
        /// upper case, else in lower case
        /// </param>
        public virtual void PrepareExportFieldNames(
                      int _maxwidth,
                      bool _forced,
                      bool _useUpperCase
                      )
        {
            PrepareExportFieldNames(_maxwidth, _forced, _useUpperCase, true);
        }

        public virtual void PrepareExportFieldNames(
           int _maxwidth,
           bool _forced,
           bool _useUpperCase,
           bool _useStrictNames
        )
        {
            string[]
                res = new string[] {"UID", "ADD", "ALTER", "AND", "AS", "ASC", "BETWEEN", "BY", "COLUMN",
                                        "CREATE", "DELETE", "DESC", "DROP", "EXISTS", "FOR", "FROM", "IN",
                                        "INSERT", "INTO", "IS", "LIKE", "NOT", "NULL", "OR", "ORDER", "SELECT",
                                        "SET", "TABLE", "UPDATE", "VALUES", "WHERE", "NULL" } ;
            int
                i,j,k ;
            string
                s ;
            StringBuilder o;
            int
                mw ;

            for ( i = 0; i <= FFields.Count - 1; i++) {
                // Saved fields whose name has not changed keep it unless _forced is set.
                if ( !_forced && FieldInfo(i).Saved  && ( FieldInfo(i).Name == FieldInfo(i).NewName ) ) {
                    s = FieldInfo(i).NewName ;
                } else {
                    // The working width is the name length plus 2, capped at _maxwidth, or at 4
                    // when _maxwidth is 4 or less. Example: "Population" (10 characters) with
                    // _maxwidth 8 gives a width of 8 and the name POPULATI.
                    mw = ( FieldInfo(i).NewName != null ? FieldInfo(i).NewName.Length : 0 );
                    if ( _maxwidth > 4 ) {
                       mw = Min(mw + 2, _maxwidth);
                    } else {
                       mw = Min(mw + 2, 4);
                    }

                    if ( _useUpperCase )
                      s = Trim(
                                Copy(
                                     UpperCase( FieldInfo(i).NewName ) ,
                                     0,
                                     mw
                                  )
                        ) ;
                    else
                      s = Trim(
                                Copy(
                                     FieldInfo(i).NewName  ,
                                     0,
                                     mw
                                  )
                        ) ;

                    // An empty name becomes FIELD.
                    if ( ( s != null ? s.Length : 0 ) == 0 )
                       s =  "FIELD" ;

                    o =  new StringBuilder( s ) ;
                    // A name that does not start with a letter or underscore gets F as its first
                    // character. In strict mode every later character outside letters, digits and
                    // underscore becomes an underscore.
                    if ( !( InCharSet( s[0],
                           new string[]{ "_" ,
                                         "az" ,
                                         "AZ" ,
                                         "_" }
                          ) ) ) o[0] = 'F' ;

                    if( _useStrictNames ) {
                       for ( j = 1; j <= StringLast( s ); j++ ) {
                           if ( !( InCharSet( s[j],
                                  new string[]{ "09" ,
                                                "az" ,
                                                "AZ" ,
                                                "_" }
                                ))) {
                                   o[j] = '_' ;
                           }
                       }
                    }
                    s = o.ToString() ;

                    k = 1;
                    // A clash with another field's export name appends a two-digit hex counter to
                    // the name cut to mw - 2. Example: POPULATI taken gives POPULA01, then
                    // POPULA02. After 254 attempts three hex digits are used.
                    while( exportNameExists( i, s ) ) {
                          s = Format( "%s%.2x",
                                      new object[]{ Copy( s,
                                                            0,
                                                            mw - 2
                                                          ),
                                                      k }
                                     ) ;
                          k = k + 1;
                          if ( k >= 255 ) {
                             while( exportNameExists( i, s ) ) {
                                   s = Format( "%s%.3x",
                                               new object[]{ Copy( s,
                                                                     0,
                                                                     mw - 3
                                                                   ),
                                                               k }
                                              ) ;
                                   k = k + 1;
                             }
                             break ;
                          }
                    }
                }

                // A name equal to one of the listed SQL words gets a trailing underscore. Example:
                // ORDER becomes ORDER_.
                if ( res != null ) {
                    for ( j = 0; j <= res.Length - 1; j++ ) {
                        if ( CompareText( s, res[j] ) == 0 ) {
                            s =  s + "_" ;
                        }
                    }
                }
                // The layer is marked modified only when an export name actually changed.
                if ( FieldInfo(i).ExportName != s ) {
                    FieldInfo(i).ExportName = s;
                    FIsModified = true;
                }
            }
        }

        internal bool exportNameExists(
                                       int _skip,
                                       string _name
                                      )
        {
            int
                i ;
            bool
                Result ;

            Result = false ;
            for ( i = 0; i <= FFields.Count - 1; i++ ) {
                if ( i == _skip )
                   continue ;
                if ( CompareText( FieldInfo(i).ExportName, _name ) == 0 ) {
                   Result = true ;
                   return Result ;
                }
            }
            return Result ;
        }


        /// <summary>
        /// Return legend info for given value.
        /// <para>
        /// This method is depended on the current params settings.
        /// The output will be different one for different settings.
        /// </para>
        /// </summary>
        /// <param name="_id">value for looked legend</param>
        /// <param name="_params">output params for this legend value</param>
        [Obsolete]
        public void LegendInfo(
                              int _id,
                              DRAROVEL_ParamsSectionVector _params
                              )
        {
            DRAROVEL_LayerVector lv = this;

            lv.LegendInfo( lv.Params.InternalIndex,_id, _params) ;
        }
        /// <summary>
        /// Return legend info for given value.
        /// <para>
        /// This method is depended on the current params settings.
        /// The output will be different one for different settings.
        /// </para>
        /// </summary>
        /// <param name="_sectionIdx">
        /// Index oh the shape params section in DRAROVEL_ParamsList for
        /// returned params
        /// </param>
        /// <param name="_id">value for looked legend</param>
        /// <param name="_params">output params for this legend value</param>
        public bool LegendInfo(
                               int _sectionIdx,
                              int _id,
                              DRAROVEL_ParamsSectionVector _params
                              )
        {
            DRAROVEL_LayerVector
                lv ;
            string
                out_;
            int
                round ;
            double
                current_value ;
            double
                margin, factor;

            bool doubletype;

            margin  = 0;
            doubletype = false;

            bool
                Result=false;

            lv = this ;

            DRAROVEL_ParamsRender l_rend;

            // Legend entries exist only once the params cache has been prepared, and _id 0 never
            // has one.
            if( !( paramsCacheUpdated ) ) return Result;
            current_value  = 1.7e+308;

            if ( _id == 0)  return Result;

            // A positive _id reads the Zones band and a negative one reads the ZonesEx band.
            l_rend  = (lv.ParamsList[_sectionIdx] as
                                   DRAROVEL_ParamsSectionVector).Render;

            if ( !( legendValue( _id, l_rend, ref current_value,
                                 ref margin ) ) )
            {
                return Result;
            }

            if ( !( lv.legendRender( _sectionIdx, current_value, _params ) ) )
            {
                return Result;
            }

            // A Round of 0 derives the number of decimals from the step between entries: round =
            // -Round(log10(margin) - 1). Example: a margin of 0.05 gives -1.301 - 1 = -2.301,
            // rounded to -2, so 2 decimals; a margin of 25 gives 0 decimals. A negative setting
            // moves one step toward zero.
            round = l_rend.Round ;
            if ( round == 0 ) {
                if ( margin > 0 )
                    round = (int)( -RoundS( Log10( margin ) - 1 ) ) ;
                else round =  8 ;
            } else if ( round < 0 ) {
                round = round + 1;
            }

            doubletype = false;

            int fld;
            // When the render expression is exactly the name of a Date field, the value is shown
            // as a date.
            fld = FindField( l_rend.Expression );

            if( fld > -1 && (FieldInfo( fld ).FieldType == DRAROVEL_FieldType.Date) )
            {
                doubletype = true;
            }

            try {
                // Values above 8.5e+307 abort into the catch and show #ERR.
                if ( current_value > 8.5e+307 )
                        Abort();

                // Example: a Round setting of -2 becomes -1 with factor 10, so 1234 shows as 1230.
                // A round of 2 turns 3.14159 into 3.14.
                factor = Power( 10,  Abs(round) );
                if ( round < 0 ) {
                    current_value =
                        RoundS( current_value / factor ) * factor;
                } else if ( round > 0 ) {
                    current_value =
                        RoundS( current_value * factor ) / factor;
                } else  {
                    current_value = RoundS( current_value );
                }

                if( doubletype ) {
                    // The value is read as an OLE date, and the time is shown only when it is not
                    // midnight.
                    DateTime dd = DateTime.FromOADate(current_value);

                    if( (  dd.Hour == 0 ) &&
                        ( dd.Minute == 0 ) &&
                        ( dd.Second == 0 ) ) {
                         out_ = dd.ToShortDateString();
                    } else {
                        out_ = dd.ToString();
                    }
                    _params.Legend = out_  ;

                } else {

                      if ( round > 9 ) {
                        _params.Legend = Format( "%.*e",
                                                 new object[]{
                                                                Abs(5) ,
                                                                current_value
                                                             }
                                               ) ;

                      } else if ( round > 0 ) {
                         _params.Legend = Format( "%.*f",
                                                  new object[]{
                                                                 Abs(round),
                                                                 current_value
                                                              }
                                                ) ;
                      } else {
                        round = 0 ;
                      }

                    out_ = Format( "%.*f",
                                   new object[]{
                                                  round,
                                                  current_value
                                               }
                                 ) ;
                    _params.Legend = out_ ;
                }
            }
            catch ( Exception ) {
                    _params.Legend = "#ERR";
            }


            Result = true;
            return Result ;
        }

        private bool legendValue(
                                 int _id,
                                 DRAROVEL_ParamsRender _render,
                                 ref double _value,
                                 ref double _margin
                                )
        {
            int
                zones,
                cnt,
                idx ;
            double
                min_val,
                max_val,
                base_val,
                pos,
                t ;
            bool
                Result ;

            // Example: 5 zones from 0 to 100, entry 3: t = (3 - 1) / 4 = 0.5, giving value 50 and
            // margin 20. The last entry is moved just below the maximum by 1e-7 of the range, to
            // about 99.99999 here.
            Result = false ;
            if ( _id > 0 ) {
               zones   = _render.Zones ;
               min_val = _render.MinVal ;
               max_val = _render.MaxVal ;
            } else {
               zones   = _render.ZonesEx ;
               min_val = _render.MinValEx ;
               max_val = _render.MaxValEx ;
            }
            if ( zones == 0 )
               return Result ;

            if ( zones < 0 )
               base_val = 0.2 ;
            else
               base_val = 1 ;

            cnt = Abs( zones ) ;
            idx = Abs( _id ) ;
            _margin = Abs( max_val - min_val ) / cnt ;

            pos = idx ;
            // Entries outside 1 to count are clamped to the nearest end.
            if ( pos < 1 )
               pos = 1 ;
            else if ( pos > cnt )
               pos = cnt ;

            if ( GisIsSameValue( cnt - 1.0, 0 ) ) {
               t = 0 ;
            } else {
               t = ( pos - 1 ) / ( cnt - 1.0 ) ;
               if ( !GisIsSameValue( base_val, 1 ) )
                  t = ( Power( base_val, t ) - 1 ) / ( base_val - 1 ) ;
            }

            _value = min_val + t * ( max_val - min_val ) ;
            if ( idx == cnt )
               _value = _value - ( max_val - min_val ) * 1e-7f ;

            Result = true ;
            return Result ;
        }

        /// <summary>
        /// Return params as could be drawn if _shp is drawn alone.
        /// </summary>
        /// <param name="_shp">shape object</param>
        /// <param name="_params">output params</param>
        public void ParamsAsDrawn(
                                 DRAROVEL_Shape _shp,
                                 DRAROVEL_ParamsSectionVector _params
                                 )
        {
            DRAROVEL_LayerVector l_vec;
           if( _params == null ) return ;

            l_vec = this;
            // Without a viewer the layer params are returned as they are. With one, the section
            // and render values a draw would use for _shp are returned.
            if ( l_vec.Viewer != null ) {
                l_vec.Viewer.Ref.Lock();
                try {
                      if ( l_vec.Viewer.Ref.Zoom <= 0 )
                         return;

                      try {
                           l_vec.prepareParamsCache( FStyleName );
                           int Count;

                           int i;

                           bool qOK;
                           bool rOK;
                           Count = paramsCache.Count ;
                           if ( Count <= 0 )
                              return;

                           qOK = false;
                           for ( i = Count - 1; i >= 0; i-- ) {
                               qOK = !( qOK )
                                  ? ( paramsCache[i] as
                                      DRAROVEL_ParamsSectionVector
                                    ).Visible
                                  : true ;
                               if ( qOK ) break;
                           }
                           if ( !( qOK ) )
                               return;

                           inDraw = true;
                           bIgnoreShapeParams = FIgnoreShapeParams ;
                           try {
                                 DRAROVEL_ParamsRender pr;

                                 DRAROVEL_Shape shp;

                                 shp = _shp;
                                 if ( shp != null ) {
                                    shp.Layer.bIgnoreShapeParams = shp.Layer.IgnoreShapeParams;
                                 }
                                 try {
                                   if ( l_vec.checkParamsCache( shp, 0 ) ) {
                                      pr = l_vec.Params.Render ;
                                      if ( !IsStringEmpty( pr.Expression )
                                                  || !IsStringEmpty( pr.Chart ) ) {
                                         rOK =
                                             l_vec.lockRender( shp,
                                                               0,
                                                               0
                                                   );
                                         if ( rOK ) {
                                            _params.Assign( l_vec.Params) ;

                                            l_vec.unlockRender(  ) ;
                                         }
                                      }
                                       else  {
                                           _params.Assign( l_vec.Params) ;
                                      }

                                   }
                                 } finally {
                                    if ( shp != null ) {
                                       shp.Layer.bIgnoreShapeParams = false;
                                    }
                                 }

                          } finally {
                             inDraw = false;
                             bIgnoreShapeParams = false;
                          }

                      }
                      catch( Exception e1 ) {
                             throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERBADFORMAT ) + "; " +
                             e1.Message
                             , l_vec.Name, 101 ) ;                      }
                }
               finally {
                    l_vec.Viewer.Ref.Unlock( false );
                }
            } else {
                _params.Assign( l_vec.Params) ;
            }
      }


        /// <summary>
        /// Return number of selected shapes.
        /// </summary>
        /// <returns>number of selected shapes</returns>
        public int GetSelectedCount() {
            DRAROVEL_LayerVector l_vec;
            int
                i ;
            int Result;

            l_vec = this;

            Result = 0;
            // Counts loaded Items flagged as selected, not the entries in SelectedList.
            for ( i = 0; i <= l_vec.Items.Count - 1; i++ ) {
               if( l_vec.Items[i].IsSelected )
                 Result = Result + 1;
            }
            return Result;
        }

        /// <summary>
        /// Gets the list of layer that can be opened.
        /// </summary>
        /// <returns>
        /// List of available layers
        /// </returns>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers(
                                          )
        {
            DRAROVEL_LayerVector v;
            TList<DRAROVEL_LayerInfo> Result;

            v = this;

            Result = base.GetAvailableLayers(  );
            Result.Add( new DRAROVEL_LayerInfo( v.Name,
                                                 DRAROVEL_RegisteredLayerType.Vector,
                                                 v.DefaultShapeType
                              )
                    ) ;
            return Result ;
        }

        /// <summary>
        /// Returns True if it's vector layer
        /// </summary>
        /// <returns>
        /// True if it's vector layer.
        /// </returns>
        public override bool IsVector(
                      )
        {
            bool Result;
            Result = true;
            return Result ;
        }

        /// <summary>
        /// Returns True if it's 3d vector layer
        /// </summary>
        /// <returns>
        /// True if it's 3d vector layer.
        /// </returns>
        public override bool IsVector3D(
                       )
        {
            DRAROVEL_LayerVector
                v;
            bool
                Result;

            v = this;

            Result = ( ( 8 & (int)v.SupportedDimensions ) != 0 )
                        || ( ( 16 & (int)v.SupportedDimensions ) != 0 )
                        || ( ( 4 & (int)v.SupportedDimensions ) != 0 ) ;

            return Result;
        }
        public override bool MustCalculateStatistics(
                  )
        {
            DRAROVEL_LayerVector
                v ;
            DRAROVEL_ShapePoint
                shp;
            int
                old_idx,
                param_idx,
                idx ;

            bool
                Result;

            v = this;

            // Every section's query, label, render expression and chart values are evaluated once
            // on a dummy point at the extent centre. The results are discarded; the evaluation
            // only lets the statistics they reference be requested through getStatistics. The
            // selected section is restored afterwards.
            using ( shp = new DRAROVEL_ShapePoint() ) {
            shp.AddPart();
            shp.AddPoint( __Global.GisCenterPoint( v.Extent ) );
            shp.Layer = this;
            old_idx = v.ParamsList.Selected;
            for ( param_idx = 0; param_idx <= v.ParamsList.Count-1; param_idx++ ) {
                v.ParamsList.Selected = param_idx;
                if ( !IsStringEmpty( v.Params.Query ) ) {
                    v.Params.QueryObj.ParseAsBoolean( shp,
                                                        false,
                                                        shp.FCursor);
                }
                shp.GetLabel();
                if ( !IsStringEmpty( v.Params.Render.Expression ) ) {
                    v.Params.Render.ExpressionObj.ParseAsFloat(shp,
                                                                0,
                                                                shp.FCursor);
                }
                if ( !IsStringEmpty( v.Params.Render.Chart ) ) {
                    for ( idx = 0; idx <= v.Params.Render.ChartObj.Count - 1; idx++ ) {
                        if ( v.Params.Render.ChartObj[ idx ] != null ) {
                            v.Params.Render.ChartObj[ idx ].ParseAsFloat(shp,
                                                                          0,
                                                                          shp.FCursor);
                        }
                    }
                }
            }
            v.ParamsList.Selected = old_idx;
            }
            Result = base.MustCalculateStatistics(  );
            return Result;
        }

        /// <summary>
        /// Lock render state.
        /// </summary>
        public  void LockRenderInternal(
                                       )
        {
            FLockedRender.oLock.LockThread(  ) ;
        }

        /// <summary>
        /// Unlock render state.
        /// </summary>
        public  void UnlockRenderInternal(
                                         )
        {
            FLockedRender.oLock.UnlockThread(  ) ;
        }


         /// <summary>
        /// True if subscribed for the event
        /// </summary>
        /// <returns></returns>
        public bool AssignedLabelPosEvent(
                                         )
        {
            bool
                Result;
            Result = FOnLabelPos != null;
            return Result;

          }

        /// <summary>
        /// Event raiser for LabelPosEvent.
        /// </summary>
        /// <param name="_sender">standard param for the event</param>
        /// <param name="_e">standard param for the event</param>
        public void RaiseLabelPosEvent(
                                      Object _sender,
                                      DRAROVEL_ShapePosEventArgs _e
                          )
        {
            DRAROVEL_LayerVector l_vec;
            l_vec = this;
            if ( l_vec.AssignedLabelPosEvent() )
                FOnLabelPos( _sender, _e);

        }

        /// <summary>
        /// Reorder shapes based on ID field. This function is slow process.
        /// </summary>
        public void ReorderShapeUids(
                                  )
        {
            int
                i,
                j ;
            DRAROVEL_LayerVector
                l_this;
            DRAROVEL_Shape
                shp;

            l_this = this ;

            // Uids are renumbered 1 to n in list order. Example: Uids 4, 9, 12 become 1, 2, 3.
            j = 1;
            for ( i = 0; i <= l_this.Items.Count - 1; i ++) {
                shp = l_this.Items[i];
                shp.FUid = j;
                j = j + 1;
            }
        }

        /// <summary>
        /// IMPORTANT: Multi pass rendering for current layer. (default = False).
        /// <para>
        /// Force layer to be draw with multiple pass. In every pass only desired items (lines/areas/labels)
        /// will be drawn. In most cases gives better results. Have to be set before a layer is added to the Viewer.
        /// <code>
        ///           // Set sla to be draw with multiple pass
        ///           GisLayerSA.MultipassRendering := True;
        ///           // Add layer to the Viewer
        ///           GisViewerWnd.Add(GisLayerSA);
        /// </code>
        /// </para>
        /// </summary>
        public bool MultipassRendering {
            get {
                return FMultipassRendering;
            }
            set {
                FMultipassRendering = value;
            }
        }


        /// <summary>
        /// Scope of the query to limit items contributing to the Layer.Extent property.
        /// Empty for no limitation.
        /// <para>
        /// The syntax is identical as for the QueryObj property.
        /// </para>
        /// </summary>
        public string Scope {
            get {
                return FScope;
            }
            set {
                FScope = value;
            }
        }


        /// <summary>
        /// Extent of the scope area.
        /// <para>
        /// Layer will show shapes from scope extent only. This extent is recalculated on
        /// every access to *Extent* property.
        /// </para>
        /// </summary>
        public DRAROVEL_Extent ScopeExtent {
            get {
                return FScopeExtent;
            }
            set {
                FScopeExtent = value;
            }
        }

        /// <summary>
        /// Spatial index path.
        /// </summary>
        /// <returns>path</returns>
        public string PathRTree {
            get {
                return  fget_PathRTree();
            }
        }

        /// <summary>
        /// Source FLD file path.
        /// </summary>
        /// <returns>path</returns>
        public string PathFLD {
            get {
                return  fget_PathFLD();
            }
        }
        /// <summary>
        /// Source FLDX file path.
        /// </summary>
        /// <returns>path</returns>
        public string PathFLDX {
            get {
                return fget_PathFLDX();
            }
        }

         /// <summary>
           /// List of shapes.
           /// </summary>
        public DRAROVEL_ShapeList Items {
            get {
                return fget_Items();
            }
        }

        /// <summary>
        /// List of fields.
        /// </summary>
        public TObjectList<DRAROVEL_FieldInfo> Fields {
            get {
                return fget_Fields();
            }
        }

        /// <summary>
        /// Extended list of fields.
        /// </summary>
        public TObjectList<DRAROVEL_FieldInfo> FieldsVirtual {
            get {
                return fget_FieldsVirtual();
            }
        }

        /// <summary>
        /// IMPORTANT: Whether to use RTree.
        /// </summary>
        public bool UseRTree {
            get {
                return fget_UseRTree();
            }
            set {
                fset_UseRTree(value);
            }
        }

        /// <summary>
        /// Block / unblock operation using RTree.
        /// By default the RTree data are also released. To avoid
        /// this set RTreeFile property nil prior to BlockRTree
        /// and restore RTreeFile afterwards.
        /// </summary>
        public bool BlockRTree {
            get {
                return FBlockRTree;
            }
            set {
                FBlockRTree = value;
            }
        }

        /// <summary>
        /// Get RTree
        /// </summary>
        /// <returns>RTree</returns>
        public DRAROVEL_RTree RTreeFile {
            get {
                return fget_RTree();
            }
            set {
                // Assigning here does not go through fset_UseRTree and leaves FUseRTree unchanged.
                FRTreeFile = value;
            }
        }

        /// <summary>
        /// Setting to use memory version of RTree file.
        /// </summary>
        public bool InMemoryRTree {
            get {
                return FInMemoryRTree;
            }
            set {
                FInMemoryRTree = value;
            }
        }

        /// <summary>
        /// If True uses selection style as defined in layer
        /// else uses style from draroVel_Viewer.
        /// </summary>
        public bool UseLayerSelectionStyle {
            get {
                return FUseLayerSelectionStyle;
            }
            set {
                FUseLayerSelectionStyle = value;
            }
        }

        /// <summary>
        /// Selection background color.
        /// </summary>
        public DRAROVEL_Color SelectionGisColor {
            get {
                return getSelectionGisColor();
            }
            set {
                FSelectionGisColor = value;
            }
        }

        /// <summary>
        /// IMPORTANT: If true then outline only is draw for selected shapes.
        /// </summary>
        public bool SelectionOutlineOnly {
            get {
                return getSelectionOutlineOnly();
            }
            set {
                FSelectionOutlineOnly = value;
            }
        }

        /// <summary>
        /// Selection width (if GisZero then viewer's width is used instead).
        /// </summary>
        public int SelectionWidth {
            get {
                return getSelectionWidth();
            }
            set {
                FSelectionWidth = value;
            }
        }

        /// <summary>
        /// List of shape types supported.
        /// </summary>
        public DRAROVEL_ShapeType SupportedShapes {
            get {
                return FSupportedShapes;
            }
            set {
                FSupportedShapes = value;
            }
        }

        /// <summary>
        /// List of shape types supported with
        /// dynamic ability.
        /// </summary>
        public DRAROVEL_ShapeType SupportedShapesAll {
            get {
                return fget_SupportedShapesAll();
            }
        }

        /// <summary>
        /// List of dimensions types supported.
        /// </summary>
        public DRAROVEL_DimensionType SupportedDimensions {
            get {
                return FSupportedDimensions;
            }
            set {
                FSupportedDimensions = value;
            }
        }

        /// <summary>
        /// Default view of shapes - just a 2D list.
        /// </summary>
        public DRAROVEL_ShapeType DefaultShapeType {
            get {
                return fget_DefaultShapeType();
            }
            set {
                fset_DefaultShapeType(value);
            }
        }

        /// <summary>
        /// Default view of shapes - XY, XYZ.
        /// </summary>
        public DRAROVEL_DimensionType DefaultDimension {
            get {
                return fget_DefaultDimension();
            }
            set {
                fset_DefaultDimension(value);
            }
        }


        /// <summary>
        /// Get a dragged list.
        /// </summary>
        /// <returns>
        /// selected list object or null
        /// </returns>
        public DRAROVEL_SelectedShapeList SelectedList {
            get {
                return  fget_SelectedList();
            }
        }

        /// <summary>
        /// Class for parameters storage.
        /// </summary>
        public new DRAROVEL_ParamsSectionVector Params {
            get {
                DRAROVEL_LayerVector l=this;
                return l.fget_ParamsVector();
            }
            set {
                DRAROVEL_LayerVector l=this;
                l.fset_ParamsVector(value);
            }
        }

        /// <summary>
        /// Data source for join or null.
        /// </summary>
        public Object JoinNET {
            get {
                return FJoinNET;
            }
            set {
                DRAROVEL_LayerVector l=this;
                l.fset_JoinNET(value);
            }
        }

        /// <summary>
        /// Name of unique join identifier field in primary table or empty string.
        /// </summary>
        public string JoinPrimary {
            get {
                return FJoinPrimary;
            }
            set {
                DRAROVEL_LayerVector l=this;
                l.fset_JoinPrimary(value);
            }
        }

        /// <summary>
        /// Name of unique join identifier field in secondary table or empty string.
        /// </summary>
        public string JoinForeign {
            get {
                return FJoinForeign;
            }
            set {
                DRAROVEL_LayerVector l=this;
                l.fset_JoinForeign(value);
            }
        }

        /// <summary>
        /// CodePage for strings in the join table.
        /// Used also with JoinNET.
        /// </summary>
        public int JoinCodePage {
            get {
                return FJoinCodePage;
            }
            set {
                FJoinCodePage = value;
            }
        }


        /// <summary>
        /// Ignore shape params.
        /// </summary>
        public bool IgnoreShapeParams {
            get {
                return FIgnoreShapeParams;
            }
            set {
                FIgnoreShapeParams = value;
            }
        }

        /// <summary>
        /// Current mode of labeling function.
        /// </summary>
        public int LabelingMode {
            get {
                return FLabelingMode;
            }
        }

        /// <summary>
        /// Current mode of symboling function.
        /// </summary>
        public int SymbolingMode {
            get {
                return FSymbolingMode;
            }
        }

        /// <summary>
        /// Dynamic aggregation provider.
        /// </summary>
        public DRAROVEL_DynamicAggregatorAbstract DynamicAggregator {
            get {
                return FDynamicAggregator;
            }
            set {
                DRAROVEL_LayerVector l=this;
                l.setDynamicAggregator(value);
            }
        }

        /// <summary>
        /// When true style of the shape will be added to the shape
        /// DRAROVEL_Layer does not use this information at all. This data
        /// could be used to store style of shape in external applictaion.
        /// </summary>
        public bool UseShapeStyleField {
            get {
                return FUseShapeStyleField;
            }
            set {
                FUseShapeStyleField = value;
            }
        }

        #region Events

        #region PaintShapeEvent

        public event DRAROVEL_ShapeEvent PaintShapeEvent {
            add {
                FOnPaintShape = (DRAROVEL_ShapeEvent)Delegate.Combine(
                                   FOnPaintShape,
                                   value
                        );
            }
            remove {
                FOnPaintShape = (DRAROVEL_ShapeEvent)Delegate.Remove(
                                   FOnPaintShape ,
                                   value
                               );
            }
        }
        #endregion

        #region PaintShapeLabelEvent

        public event DRAROVEL_ShapeEvent PaintShapeLabelEvent {
            add {
                FOnPaintShapeLabel = (DRAROVEL_ShapeEvent)Delegate.Combine(
                                   FOnPaintShapeLabel,
                                   value
                        );
            }
            remove {
                FOnPaintShapeLabel = (DRAROVEL_ShapeEvent)Delegate.Remove(
                                   FOnPaintShapeLabel ,
                                   value
                               );
            }
        }
        #endregion

        #region PaintShapeChartEvent

        public event DRAROVEL_ShapeEvent PaintShapeChartEvent {
            add {
                FOnPaintShapeChart = (DRAROVEL_ShapeEvent)Delegate.Combine(
                                   FOnPaintShapeChart,
                                   value
                        );
            }
            remove {
                FOnPaintShapeChart = (DRAROVEL_ShapeEvent)Delegate.Remove(
                                   FOnPaintShapeChart ,
                                   value
                               );
            }
        }
        #endregion

        #region LabelPosEvent

        public event DRAROVEL_ShapePosEvent LabelPosEvent {
            add {
                FOnLabelPos = (DRAROVEL_ShapePosEvent)Delegate.Combine(
                                   FOnLabelPos,
                                   value
                        );
            }
            remove {
                FOnLabelPos = (DRAROVEL_ShapePosEvent)Delegate.Remove(
                                   FOnLabelPos ,
                                   value
                               );
            }
        }

        #endregion

        /// <summary>
        /// Called for each new cursor allocated.
        /// </summary>
        public DRAROVEL_CursorEvent CursorOpenEvent {
            get {
                return FOnCursorOpen;
            }
            set {
                FOnCursorOpen = value;
            }
        }

        /// <summary>
        /// Called for each new cursor released.
        /// </summary>
        public DRAROVEL_CursorEvent CursorCloseEvent {
            get {
                return FOnCursorClose;
            }
            set {
                FOnCursorClose = value;
            }
        }

        /// <summary>
        /// Called before cursor fetching.
        /// </summary>
        public DRAROVEL_CursorEvent CursorBeforeFetchEvent {
            get {
                return FOnCursorBeforeFetch;
            }
            set {
                FOnCursorBeforeFetch = value;
            }
        }

        /// <summary>
        /// Called after cursor fetching.
        /// </summary>
        public DRAROVEL_CursorEvent CursorAfterFetchEvent {
            get {
                return FOnCursorAfterFetch;
            }
            set {
                FOnCursorAfterFetch = value;
            }
        }

        /// <summary>
        /// Called if cursor loop has been interrupted.
        /// </summary>
        public DRAROVEL_CursorEvent CursorInterruptEvent {
            get {
                return FOnCursorInterrupt;
            }
            set {
                FOnCursorInterrupt = value;
            }
        }

        /// <summary>
        /// Called for every fetched shape.
        /// </summary>
        public DRAROVEL_ShapeEvent CursorShapeFetchEvent {
            get {
                return FOnCursorShapeFetch;
            }
            set {
                FOnCursorShapeFetch = value;
            }
        }

        #region ShapeGeometryChangeEvent

        public event DRAROVEL_ShapeEvent ShapeGeometryChangeEvent {
            add {
                FOnShapeGeometryChange = (DRAROVEL_ShapeEvent)Delegate.Combine(
                                   FOnShapeGeometryChange,
                                   value
                        );
            }
            remove {
                FOnShapeGeometryChange = (DRAROVEL_ShapeEvent)Delegate.Remove(
                                   FOnShapeGeometryChange ,
                                   value
                               );
            }
        }
        #endregion

        #region ShapeFieldChangeEvent

        public event DRAROVEL_ShapeFieldChangeEvent ShapeFieldChangeEvent {
            add {
                FOnShapeFieldChange = (DRAROVEL_ShapeFieldChangeEvent)Delegate.Combine(
                                   FOnShapeFieldChange,
                                   value
                        );
            }
            remove {
                FOnShapeFieldChange = (DRAROVEL_ShapeFieldChangeEvent)Delegate.Remove(
                                   FOnShapeFieldChange ,
                                   value
                               );
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// CurrZones holds the absolute zone count of the chosen band, and UseBandEx tells
        /// zoneColor and zoneSize which band's colors and sizes apply.
        /// </summary>
        private struct T_renderZone {
            public double MinVal ;
            public double MaxVal ;
            public int CurrZones ;
            public bool UseBandEx ;
        }

        /// <summary>
        /// Iteration state for one cursor slot. The slot number is the index into cursorState, and
        /// the same number is passed to the spatial index, to the query parser and to field
        /// binding, so each slot keeps its own position, filters and bind offset.
        /// </summary>
        public struct T_cursorState {
            public bool curInUse;
            public long curPos;
            public bool curFindMode;
            public DRAROVEL_Shape curShape;
            public string curDrawQuery;
            public DRAROVEL_Extent curExtent;
            public DRAROVEL_Extent curRawExtent;
            public string curQuery;
            public DRAROVEL_Shape curRelShape;
            public string curDE9IM;
            public bool curSkipDeleted;
            public object curTopology;
            public DRAROVEL_ShapeList curCandidates;
            public DRAROVEL_SqlQuery curSqlQuery;
            public int curBindOffset;
            public int curAggregatedPos;
        }

        public struct T_helperFindField {
            public TStringList lstNames;
            public int iName;
        }

        public struct T_helperFindFieldInternal {
            public TStringList lstNames;
            public int iName;
        }

        /// <summary>
        /// FieldsRowsNET and FieldsColsNET are indexed by join column, that is the bound index
        /// minus 10000. RowNET names the DataTable row that values are read from.
        /// </summary>
        public struct T_rJoin {
            public bool Active;
            public bool Reset;
            public long LastUid;
            public int Primary;
            public System.Data.DataRow ForeignRowNET;
            public System.Data.DataColumn ForeignColNET;
            public System.Data.DataRow[] FieldsRowsNET;
            public System.Data.DataColumn[] FieldsColsNET;
            public int RowNET;
            public object Prev;
        }

        /// <summary>
        /// The p* entries hold the params as they were before lockRender changed them, and
        /// unlockRender restores them. The d* entries supply values when prepareRender fails. The
        /// b* flags tell which p* entries are valid for the current lock, and oldSerial is the
        /// serial to put back.
        /// </summary>
        public struct T_rLockedRender {
            public int oldSerial;
            public DRAROVEL_ThreadClass oLock;
            public DRAROVEL_ParamsLine pLine;
            public DRAROVEL_ParamsArea pArea;
            public DRAROVEL_ParamsMarker pMarker;
            public DRAROVEL_ParamsLabel pLabel;
            public DRAROVEL_ParamsChart pChart;
            public DRAROVEL_ParamsLine dLine;
            public DRAROVEL_ParamsArea dArea;
            public DRAROVEL_ParamsMarker dMarker;
            public DRAROVEL_ParamsLabel dLabel;
            public DRAROVEL_ParamsChart dChart;
            public bool bLine;
            public bool bArea;
            public bool bMarker;
            public bool bLabel;
            public bool bChart;
        }
    }
}
