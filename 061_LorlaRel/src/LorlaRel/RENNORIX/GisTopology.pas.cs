/*
 * Implements topology edits on shape geometry. ArcMakeConnected and ArcSplitOnCross first narrow
 * the passed list to neighbours whose extent box overlaps the processed shape's. The box is taken
 * from Extent when the lock level is at least Projection, otherwise from ProjectedExtent. They
 * then test vertices and segments against two distances: Tolerance, within which points already
 * count as touching, and the wider FTolerance, within which they are snapped or marked. Results
 * are built on working copies or point lists and returned only when something changed, otherwise
 * null; temporary lists and objects are released through FreeObject. ArcSplitOnCross also resets
 * the class state FShapeA, FShapeB and the graphs before it works.
 */
using System.Diagnostics.CodeAnalysis;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX;

/// <summary>
///   Class for operations on shape relations.
/// </summary>
public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
{
#region Topology

    /// <summary>
    ///   Connect ends of the arc to the nearest points or crossings of
    ///   neighbouring arcs.
    /// </summary>
    /// <param name="_arc">
    ///   arc to be processed
    /// </param>
    /// <param name="_shplist">
    ///   list of neighbouring shapes
    /// </param>
    /// <returns>
    ///   connected arc; <c>null</c> if nothing was changed
    /// </returns>
    public DRAROVEL_ShapeArc? ArcMakeConnected( DRAROVEL_ShapeArc _arc,
                                            System.Collections.IList _shplist
                                          )
    {
      DRAROVEL_Point
        ptcross ;
      LorlaRel.RTL.TList<DRAROVEL_ShapeArc>
        lst ;
      DRAROVEL_Point[]
        ptcrs, ptend ;
      double[]
        dcrs ;
      DRAROVEL_Line
        lnext, lnend, lnseg ;
      int
        numparts, partsize, numparts2, partsize2, iter ;
      DRAROVEL_Extent
        ext, extarc ;
      bool
        changed ;
      bool[]
        crossed ;
      DRAROVEL_ShapeArc
        shp, newarc ;
      double
        dist, len, dx, dy ;
      LorlaRel.RTL.TList<global::Internal.TopologySnapPoint>[]
        snaps ;
      global::Internal.TopologySnapPoint
        snap ;
      object
        obj ;
      DRAROVEL_ShapeArc
        result ;

      // Index 0 of ptcrs, ptend, dcrs, crossed and snaps belongs to the first end of the current
      // part, index 1 to its last end.
      ptcross = default( DRAROVEL_Point ) ;
      ptcrs   = new DRAROVEL_Point[ 2 ] ;
      ptend   = new DRAROVEL_Point[ 2 ] ;
      dcrs    = new double[ 2 ] ;
      lnext   = default( DRAROVEL_Line ) ;
      lnend   = default( DRAROVEL_Line ) ;
      lnseg   = default( DRAROVEL_Line ) ;
      crossed = new bool[ 2 ] ;
      snaps   = new LorlaRel.RTL.TList<global::Internal.TopologySnapPoint>[ 2 ] ;
      snap    = default( global::Internal.TopologySnapPoint ) ;

      result = null ;

      if( __Global.GisLockGreaterThanEqual( _arc.LockLevel, DRAROVEL_Lock.Projection ) )
        extarc = _arc.Extent ;
      else
        extarc = _arc.ProjectedExtent ;

      // The copy is emptied with Reset and rebuilt part by part below; _arc itself is only read,
      // never modified.
      newarc = _arc.CreateCopy() as DRAROVEL_ShapeArc ;
      newarc.Reset() ;

      changed = false ;

      numparts = _arc.GetNumParts() ;

      lst = new LorlaRel.RTL.TList<DRAROVEL_ShapeArc>() ;

      snaps[ 0 ] = new LorlaRel.RTL.TList<global::Internal.TopologySnapPoint>() ;
      snaps[ 1 ] = new LorlaRel.RTL.TList<global::Internal.TopologySnapPoint>() ;

      // Skips non-arc entries, deleted shapes, the arc itself (same Uid and Layer) and shapes
      // whose box lies wholly outside the arc's box; boxes that only touch still pass, because the
      // comparisons are strict.
      for( var n = 0 ; n <= _shplist.Count - 1 ; n++ ) {
        shp = _shplist[ n ] as DRAROVEL_ShapeArc ;

        if( shp is null ) continue ;

        if( shp.IsDeleted ) continue ;

        if( ( shp.Uid == _arc.Uid ) && ( shp.Layer == _arc.Layer ) ) continue ;

        if( __Global.GisLockGreaterThanEqual( shp.LockLevel, DRAROVEL_Lock.Projection ) )
          ext = shp.Extent ;
        else
          ext = shp.ProjectedExtent ;

        if( ( ( ( ext.XMax < extarc.XMin ) || ( ext.XMin > extarc.XMax ) ) || ( ext.YMax < extarc.YMin ) ) || ( ext.YMin > extarc.YMax ) ) continue ;

        lst.Add( shp ) ;
      }

      for( var i = 0 ; i <= numparts - 1 ; i++ ) {

        partsize = _arc.GetPartSize( i ) ;

        // Both ends of each part are handled independently; lnend runs from the end vertex (A) to
        // its inner neighbour (B), so moving A away from B lengthens the end segment outward.
        for( var k = 0 ; k <= 1 ; k++ ) {

          // Start above the snap radius so that any crossing within FTolerance can replace it.
          dcrs[ k ]    = FTolerance + 1 ;
          crossed[ k ] = false ;

          if( k == 0 ) {
            lnend.A = _arc.GetPoint( i, 0 ) ;
            lnend.B = _arc.GetPoint( i, 1 ) ;
          }
          else {
            lnend.A = _arc.GetPoint( i, partsize - 1 ) ;
            lnend.B = _arc.GetPoint( i, partsize - 2 ) ;
          }
          // ptend keeps the original end position, because lnend.A is moved temporarily while the
          // end segment is extended.
          ptend[ k ] = lnend.A ;

          for( var n = 0 ; n <= lst.Count - 1 ; n++ ) {
            shp = lst[ n ] ;

            numparts2 = shp.GetNumParts() ;

            for( var j = 0 ; j <= numparts2 - 1 ; j++ ) {

              partsize2 = shp.GetPartSize( j ) ;

              for( var l = 0 ; l <= partsize2 - 2 ; l++ ) {

                // After the first segment, the new start is the previous end, so each neighbour
                // vertex is fetched once and the start-point snap test runs only for vertex 0.
                if( l > 0 ) {
                  lnseg.A = lnseg.B ;
                }
                else {
                  lnseg.A = shp.GetPoint( j, 0 ) ;
                  dist = __Global.GisPoint2Point( lnend.A, lnseg.A ) ;
                  // Start-point snap of this segment: a vertex within FTolerance of the arc end is
                  // recorded once (SpPA skips points already listed); when it lies within
                  // Tolerance the end already touches it, so the crossing tests for this segment
                  // are skipped.
                  if( ( dist <= FTolerance ) && ( !FindAndCountPoint( snaps[ k ], lnseg.A ) ) ) {
                    snap.count = 1 ;
                    snap.point = lnseg.A ;
                    snap.distance = dist ;
                    snaps[ k ].Add( snap ) ;
                    if( dist <= Tolerance ) continue ;
                  }
                }

                // Same snap test for the segment's far vertex; a hit within Tolerance skips the
                // crossing tests for this segment.
                lnseg.B = shp.GetPoint( j, l + 1 ) ;
                dist = __Global.GisPoint2Point( lnseg.B, lnend.A ) ;
                if( ( dist <= FTolerance ) && ( !FindAndCountPoint( snaps[ k ], lnseg.B ) ) ) {
                  snap.count = 1 ;
                  snap.point = lnseg.B ;
                  snap.distance = dist ;
                  snaps[ k ].Add( snap ) ;
                  if( dist <= Tolerance ) continue ;
                }

                // A crossing is searched only when the end lies farther than Tolerance but within
                // FTolerance from the segment and nearer than the best so far; with Tolerance 0.1
                // and FTolerance 1, an end 0.5 away qualifies, 0.05 counts as touching and 1.5 is
                // ignored.
                dist = __Global.GisLine2Point( lnseg.A, lnseg.B, lnend.A ) ;
                if( ( dist <= FTolerance ) && ( dist > Tolerance ) && ( dist < dcrs[ k ] ) ) {

                  // First tries the end segment as it is; the crossing is kept only if it differs
                  // from the end point and is nearer, and one within Tolerance ends this segment's
                  // tests without extending.
                  if( __Global.GisGetLinesCrossing( lnend, lnseg, ref ptcross ) ) {
                    dist = __Global.GisPoint2Point( ptcross, lnend.A ) ;
                    if( dist < dcrs[ k ] ) {
                      if( ( ptcross.X != ptend[ k ].X ) || ( ptcross.Y != ptend[ k ].Y ) ) {
                        if( dist <= Tolerance ) continue ;
                        dcrs[ k ]    = dist ;
                        crossed[ k ] = true ;
                        ptcrs[ k ]   = ptcross ;
                        continue ;
                      }
                    }
                  }

                  // Otherwise A is moved to 2A−B, doubling the end segment beyond the end:
                  // A=(10,0), B=(8,0) gives (12,0).
                  lnend.A.X = lnend.A.X + lnend.A.X - lnend.B.X ;
                  lnend.A.Y = lnend.A.Y + lnend.A.Y - lnend.B.Y ;

                  if( __Global.GisGetLinesCrossing( lnend, lnseg, ref ptcross ) ) {
                    // Distance is measured from the original end, not from the moved A.
                    dist = __Global.GisPoint2Point( ptcross, ptend[ k ] ) ;
                    if( dist < dcrs[ k ] ) {
                      lnext.B = lnend.B ;
                      lnext.A = ptcross ;
                      dcrs[ k ]    = dist ;
                      crossed[ k ] = true ;

                      // lnext runs from the inner vertex to the crossing; len = L/Tolerance*4
                      // makes (dx,dy)/len a step of Tolerance/4 along that direction. With
                      // Tolerance 0.1 the step is 0.025, and at most 10 steps add 0.25. Stepping
                      // happens only when dx or dy is positive.
                      dx = ptcross.X - lnend.B.X ;
                      dy = ptcross.Y - lnend.B.Y ;
                      if( ( dx > 0 ) || ( dy > 0 ) ) {
                        len = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( dx ) + LorlaRel.RTL.__Global.Sqr( dy ) ) ;
                        len = len / Tolerance * 4 ;
                        if( len > 0 ) {
                          dx = dx / len ;
                          dy = dy / len ;
                          iter = 0 ;
                          while( !__Global.GisGetLinesCrossing( lnext, lnseg, ref ptcross ) ) {
                            lnext.A.X = lnext.A.X + dx ;
                            lnext.A.Y = lnext.A.Y + dy ;
                            iter++ ;
                            if( iter == 10 ) break ;
                          }
                        }
                      }
                      // The point the stepping loop stopped at becomes the candidate, whether or
                      // not a crossing was reported by then.
                      ptcrs[ k ] = lnext.A ;
                    }
                  }

                  // Restores the unextended end so the next neighbour segment is tested from the
                  // true end.
                  lnend.A = ptend[ k ] ;
                }
              }
            }
          }
        }

        // Choose how each end moves: a listed vertex chosen by gpPL wins; a crossing replaces it
        // only when the crossing is nearer and lies more than FTolerance from that vertex; with no
        // vertex, the crossing is used.
        for( var k = 0 ; k <= 1 ; k++ ) {
          if( snaps[ k ].Count > 0 ) {
            snap = snaps[ k ][ FindBestPointIndex( snaps[ k ] ) ] ;
            ptend[ k ] = snap.point ;
            if( crossed[ k ] && ( snap.count == 1 ) && ( dcrs[ k ] < snap.distance ) &&
                ( __Global.GisPoint2Point( ptend[ k ], ptcrs[ k ] ) > FTolerance )
              ) {
              ptend[ k ] = ptcrs[ k ] ;
              changed = true ;
            }
            else if( snap.distance > 0 ) {
              changed = true ;
            }
          }
          else if( crossed[ k ] ) {
            ptend[ k ] = ptcrs[ k ] ;
            changed = true ;
          }
          // Cleared so the same lists serve the next part.
          snaps[ k ].Clear() ;
        }

        // The rebuilt part has the possibly moved first end, the unchanged interior vertices and
        // the possibly moved last end, so its vertex count matches the original part.
        newarc.AddPart() ;
        newarc.AddPoint( ptend[ 0 ] ) ;

        for( var k = 1; k <= partsize - 2; k++ ) {
          newarc.AddPoint( _arc.GetPoint( i, k ) ) ;
        }
        newarc.AddPoint( ptend[ 1 ] ) ;
      }

      obj = lst ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

      obj = snaps[ 0 ] ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

      obj = snaps[ 1 ] ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

      // Only when an end of some part moved is the copy passed to ClearShape; newarc is freed in
      // every case, so a null result means no end moved.
      if( changed ) {
        result = ClearShape( newarc ) as DRAROVEL_ShapeArc ;
      }

      obj = newarc ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

      return result ;
    }

    /// <summary>
    ///   Mark points of the arc or polygon where other shapes cross it.
    /// </summary>
    /// <param name="_shp">
    ///   shape to be processed
    /// </param>
    /// <param name="_shplist">
    ///   list of neighbouring shapes
    /// </param>
    /// <returns>
    ///   processed shape; <c>null</c> if nothing was changed
    /// </returns>
    public DRAROVEL_ShapeArc? ArcSplitOnCross( DRAROVEL_ShapeArc _shp,
                                           System.Collections.IList _shplist
                                         )
    {
      ArcSplitState
        work ;
      DRAROVEL_Point
        pthit, ptcross ;
      global::Internal.ArcSplitPoint
        pt ;
      LorlaRel.RTL.TList<DRAROVEL_Shape>
        lst ;
      DRAROVEL_Line
        lnown, lnother ;
      int
        numparts, partsize, numparts2, partsize2 ;
      DRAROVEL_Extent
        ext, extshp ;
      bool
        changed, hit, inserted ;
      DRAROVEL_Shape
        shp ;
      double
        dist ;
      object
        obj ;
      DRAROVEL_ShapeArc
        result ;

      // work carries the shape and its point list into BuildArcFromPoints by ref.
      work = default( ArcSplitState ) ;
      work._shp = _shp ;

      pthit   = default( DRAROVEL_Point ) ;
      ptcross = default( DRAROVEL_Point ) ;
      lnown   = default( DRAROVEL_Line ) ;
      lnother = default( DRAROVEL_Line ) ;

      // Only arcs and polygons are processed; other shape types return null at once.
      if( ( work._shp.ShapeType != DRAROVEL_ShapeType.Arc ) && ( work._shp.ShapeType != DRAROVEL_ShapeType.Polygon ) ) {
        result = null ;
        return result ;
      }

      // Shared class state is reset: this shape becomes FShapeA, FShapeB is cleared and graphs are
      // freed before any work.
      FShapeA = work._shp ;
      FShapeB = null ;
      FreeGraphs() ;

      lst = new LorlaRel.RTL.TList<DRAROVEL_Shape>() ;

      changed = false ;

      result = null ;

      if( __Global.GisLockGreaterThanEqual( work._shp.LockLevel, DRAROVEL_Lock.Projection ) )
        extshp = work._shp.Extent ;
      else
        extshp = work._shp.ProjectedExtent ;

      // Neighbours may be of any shape type; the shape itself is excluded only when Uid, Layer and
      // TagInternal all match, and boxes must overlap as in ArcMakeConnected.
      for( var n = 0 ; n <= _shplist.Count - 1 ; n++ ) {
        shp = _shplist[ n ] as DRAROVEL_Shape ;

        if( shp is null ) continue ;
        if( shp.IsDeleted ) continue ;

        if( ( shp.Uid == work._shp.Uid ) && ( shp.Layer == work._shp.Layer ) && ( shp.TagInternal == work._shp.TagInternal ) ) continue ;

        if( __Global.GisLockGreaterThanEqual( shp.LockLevel, DRAROVEL_Lock.Projection ) )
          ext = shp.Extent ;
        else
          ext = shp.ProjectedExtent ;

        if( ( ( ( ext.XMax < extshp.XMin ) || ( ext.XMin > extshp.XMax ) ) || ( ext.YMax < extshp.YMin ) ) || ( ext.YMin > extshp.YMax ) ) continue ;

        lst.Add( shp ) ;
      }

      numparts = work._shp.GetNumParts() ;

      // Vertices of all parts go into one flat list in order. The first vertex of each part gets
      // IprE and bprW, its last gets bprW, and interior vertices stay unmarked until hit. Parts of
      // 3 and 2 vertices give flags W+E, none, W, W+E, W.
      work.ptlist = new LorlaRel.RTL.TList<global::Internal.ArcSplitPoint>() ;

      for( var j = 0 ; j <= numparts - 1 ; j++ ) {

        partsize = work._shp.GetPartSize( j ) ;

        pt = new global::Internal.ArcSplitPoint() ;
        pt.dprG = work._shp.GetPoint( j, 0 ) ;
        pt.bprW = true ;
        pt.IprE = true ;
        work.ptlist.Add( pt ) ;

        for( var i = 1; i <= partsize - 1; i++ ) {
          pt = new global::Internal.ArcSplitPoint() ;
          pt.dprG = work._shp.GetPoint( j, i ) ;

          if( i == partsize - 1 ) {
            pt.bprW = true ;
          }
          work.ptlist.Add( pt ) ;
        }
      }

      for( var n = 0 ; n <= lst.Count - 1 ; n++ ) {

        shp = lst[ n ] ;

        numparts2 = shp.GetNumParts() ;

        for( var l = 0 ; l <= numparts2 - 1 ; l++ ) {

          partsize2 = shp.GetPartSize( l ) ;

          for( var k = 0 ; k <= partsize2 - 2 ; k++ ) {

            // lnother walks each neighbour segment; zero-length segments are skipped because they
            // cannot cross.
            if( k > 0 )
              lnother.A = lnother.B ;
            else
              lnother.A = shp.GetPoint( l, 0 ) ;

            lnother.B = shp.GetPoint( l, k + 1 ) ;

            if( ( lnother.A.X == lnother.B.X ) && ( lnother.A.Y == lnother.B.Y ) )
              continue ;

            // idx walks own segments; the loop condition rereads Count, so points inserted during
            // the walk are visited too.
            var idx = 0 ;
            do {
              hit      = false ;
              inserted = false ;

              lnown.A = work.ptlist[ idx ].dprG ;
              lnown.B = work.ptlist[ idx + 1 ].dprG ;

              // When idx+1 starts a new part, the pair idx..idx+1 would join two parts, so the
              // window moves to the first segment of the next part.
              if( work.ptlist[ idx + 1 ].IprE ) {
                lnown.A = lnown.B ;
                idx++ ;
                lnown.B = work.ptlist[ idx + 1 ].dprG ;
              }

              if( ( lnown.A.X != lnown.B.X ) || ( lnown.A.Y != lnown.B.Y ) ) {

                // Hits are tried in order: the neighbour's start within FTolerance of the own
                // segment, then its end, then a true crossing.
                dist = __Global.GisLine2Point( lnown.A, lnown.B, lnother.A ) ;
                if( dist < FTolerance ) {
                  pthit = lnother.A ;
                  hit = true ;
                }
                else {
                  dist = __Global.GisLine2Point( lnown.A, lnown.B, lnother.B ) ;
                  if( dist < FTolerance ) {
                    pthit = lnother.B ;
                    hit = true ;
                  }
                }

                if( ( !hit ) && ( __Global.GisGetLinesCrossing( lnown, lnother, ref ptcross ) ) ) {
                  hit = true ;
                  pthit = ptcross ;
                }

                if( hit ) {
                  // A hit near an existing vertex marks that vertex rather than adding a new one,
                  // which keeps points closer than FTolerance from piling up.
                  if( __Global.GisPoint2Point( pthit, lnown.A ) <= FTolerance ) {
                    // Marks A only if it is still unmarked and the hit is not exactly at B.
                    if( !work.ptlist[ idx ].bprW ) {
                      if( ( pthit.X != lnown.B.X ) || ( pthit.Y != lnown.B.Y ) ) {
                        work.ptlist[ idx ].bprW = true ;
                        changed = true ;
                      }
                    }
                  }
                  else if( __Global.GisPoint2Point( pthit, lnown.B ) <= FTolerance ) {
                    if( !work.ptlist[ idx + 1 ].bprW ) {
                      work.ptlist[ idx + 1 ].bprW = true ;
                      changed = true ;
                    }
                  }
                  else {
                    // A new marked point goes between A and B; idx is not advanced, so the next
                    // pass tests the shorter segment from A to the new point.
                    pt = new global::Internal.ArcSplitPoint() ;
                    pt.dprG = pthit ;
                    pt.bprW = true ;
                    changed  = true ;
                    inserted = true ;
                    work.ptlist.Insert( idx + 1, pt ) ;
                  }
                }
              }

              if( !inserted )
                idx++ ;
            } while( idx < work.ptlist.Count - 1 ) ;
          }
        }
      }

      obj = lst ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

      // The split shape is built only when some point was newly marked or inserted.
      if( changed )
        result = BuildArcFromPoints( ref work ) ;

      // Each point object is freed, then the list; work.ptlist takes whatever FreeObject leaves in
      // obj.
      for( var i = work.ptlist.Count - 1 ; i >= 0 ; i-- ) {
        pt = work.ptlist[ i ] ;
        obj = pt ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }

      obj = work.ptlist ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      work.ptlist = (LorlaRel.RTL.TList<global::Internal.ArcSplitPoint>)obj ;

      return result ;
    }

    /// <summary>
    ///   Find identical shapes.
    /// </summary>
    /// <param name="_list">
    ///   list to be searched 
    /// </param>
    /// <param name="_shp">
    ///   shape searched for 
    /// </param>
    /// <returns>
    ///   index of founded shape or -1 if not found; 
    /// </returns>
    public int FindSameOnList( System.Collections.IList _list ,
                               DRAROVEL_Shape _shp
                             )
    {
      LorlaRel.RTL.TList<DRAROVEL_Shape>
        lst ;
      DRAROVEL_Point
        ptsrc,
        ptshp ;
      int
        found,
        numparts,
        numparts2,
        partsize,
        partsize2 ;
      DRAROVEL_Extent
        ext ;
      DRAROVEL_Shape
        shp ;

      // The target's box is chosen by the same lock-level rule as the other methods.
      if( __Global.GisLockGreaterThanEqual( _shp.LockLevel, DRAROVEL_Lock.Projection ) )
        ext = _shp.Extent ;
      else
        ext = _shp.ProjectedExtent ;

      lst = new LorlaRel.RTL.TList<DRAROVEL_Shape>() ;

      // Candidates are non-deleted shapes other than the target (same Uid and Layer) that pass
      // IsInsideExtent with Partial against the target's box.
      for( var i = 0 ; i <= _list.Count - 1 ; i++ ) {
        shp = _list[ i ] as DRAROVEL_Shape ;

        if( shp is null ) continue ;

        if( shp.IsDeleted ) continue ;

        if( ( ( shp.Uid == _shp.Uid ) && ( shp.Layer == _shp.Layer ) ) || !shp.IsInsideExtent( ext, DRAROVEL_InsideType.Partial ) ) continue ;

        lst.Add( shp ) ;
      }

      numparts = _shp.GetNumParts() ;

      found = -1 ;

      // A match needs the same part count, the same part sizes and exactly equal coordinates in
      // the same order, so the same vertices in reversed order do not match; the first match ends
      // the search.
      for( var i = 0 ; i <= lst.Count - 1 ; i++ ) {

        shp = lst[ i ] ;

        numparts2 = shp.GetNumParts() ;

        // found is set to the candidate index up front and reset to -1 on the first mismatch.
        found = i ;

        if( numparts2 != numparts ) {
          found = -1 ;
          continue ;
        }

        for( var j = 0 ; j <= numparts2 - 1 ; j++ ) {
          partsize  = shp.GetPartSize( j ) ;
          partsize2 = _shp.GetPartSize( j ) ;

          if( partsize != partsize2 ) {
            found = -1 ;
            break ;
          }

          for( var k = 0 ; k <= partsize - 1 ; k++ ) {
            ptshp = shp.GetPoint( j, k ) ;
            ptsrc = _shp.GetPoint( j, k ) ;

            if( ( ptshp.X != ptsrc.X ) || ( ptshp.Y != ptsrc.Y ) ) {
              found = -1 ;
              break ;
            }
          }

          if( found == -1 ) break ;
        }

        if( found >= 0 ) break ;
      }

      // found indexes the filtered list, so it is mapped back to the first _list entry with the
      // same Layer and Uid; the returned index refers to _list.
      if( found >= 0 ) {
        DRAROVEL_Shape shpfound ;

        shpfound = lst[ found ] ;

        for( var i = 0 ; i <= _list.Count - 1 ; i++ ) {
          shp = _list[ i ] as DRAROVEL_Shape ;

          if( shp is null ) continue ;

          if( ( shp.Layer == shpfound.Layer ) && ( shpfound.Uid == shp.Uid ) ) {
            found = i ;
            break ;
          }
        }
      }

      // Releases the filtered list; an empty list or no match leaves found at -1.
      object
        obj = lst ;

      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      lst = (LorlaRel.RTL.TList<DRAROVEL_Shape>)obj ;
      return found ;
    }

    /// <summary>
    ///   Split shape by an arc.
    /// </summary>
    /// <param name="_shape">
    ///   shape to be split
    /// </param>
    /// <param name="_arc">
    ///   splitting arc
    /// </param>
    /// <returns>
    ///   list of resulting shapes
    /// </returns>
    public System.Collections.IList SplitByArc( DRAROVEL_Shape _shape ,
                                                DRAROVEL_ShapeArc _arc
                                              )
    {
      System.Collections.IList
        result ;

      // Forwards to the three-argument overload with false as the third argument.
      result = SplitByArc( _shape, _arc, false ) ;

      return result ;
    }
#endregion Topology

}
