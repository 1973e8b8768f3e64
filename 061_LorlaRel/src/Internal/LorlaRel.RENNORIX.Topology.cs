/*
 * Turns a shape's parts into rings or open chains of linked vertices and runs the geometry work
 * done on them. The constructors choose BuildFromPolygon or BuildFromLine. These read the source
 * points, drop points closer than a tolerance, link vertices through prevVertex and nextVertex,
 * and record each part's extent and doubled signed area. When fixing is requested,
 * SplitSelfIntersections calls MarkSelfIntersection and CutOffLoop in pairs. ResolveOverlaps
 * combines overlapping parts through OverlayPolygons on a private topology and sets each ring's
 * orientation from its nesting depth. IsInside, IsOnBoundary and ClassifySegments then read the
 * shared partList, numParts, extent and the optional contour raster, so numParts must be kept
 * equal to partList.Count wherever parts are added or removed.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

using GisRtl = LorlaRel.RTL;
using GisRennorix = LorlaRel.RENNORIX;


namespace Internal
{
#pragma warning disable 1591
    /// <summary>
    /// Topology structure of a shape built as linked rings of vertices.
    /// </summary>
    internal class TopologyShape : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Read and written only through IsCached and SetCached; no other member here sets it.
        /// </summary>
        internal bool isCached;
        /// <summary>
        /// Part count kept by hand next to partList.Count. doDestroy, ToShape, CountSegments,
        /// ClearProcessingData and IsInsidePart loop up to numParts, so every add or remove must
        /// update it.
        /// </summary>
        internal int numParts;
        /// <summary>
        /// Index of activePart, set only by SelectActivePart and the build methods. AddPart changes
        /// activePart without touching this index.
        /// </summary>
        internal int activePartIndex;
        /// <summary>
        /// Union of all part extents, computed at the end of each build method. IsInsidePart and
        /// IsOnBoundaryOfPart reject any point outside it before doing anything else.
        /// </summary>
        internal DRAROVEL_Extent extent;
        /// <summary>
        /// During a build this holds the part being filled by AddPolygonVertex, AddLineVertex and
        /// ClosePolygonRing. Afterwards it is the selected part, and ClearProcessingData and
        /// ClassifySegments leave it on the last part they visit.
        /// </summary>
        internal TopologyPart activePart;
        /// <summary>
        /// Set by ClassifySegments when any segment gets shared code 3 or 4. The two flags below
        /// are set for codes 1 and 2.
        /// </summary>
        internal bool hasShared;
        internal bool hasInside;
        internal bool hasOutside;
        /// <summary>
        /// Filled by ClassifySegments, or by CountSegments when it is still zero. sharedCount,
        /// insideCount and outsideCount below are filled only by ClassifySegments.
        /// </summary>
        internal int segmentCount;
        internal int sharedCount;
        internal int insideCount;
        internal int outsideCount;
        /// <summary>
        /// Top-left corner of the source shape's extent, taken from either unprojected or projected
        /// coordinates. ToRasterCell measures X to the right and Y downward from it.
        /// </summary>
        internal DRAROVEL_Point rasterOrigin;
        /// <summary>
        /// True after BuildFromPolygon and false after BuildFromLine. It enables the collinear test
        /// in IntersectSegments, the area cleanup in SplitSelfIntersections and ring closing in
        /// CutOffLoop.
        /// </summary>
        internal bool isPolygon;
        /// <summary>
        /// Set whenever the structure stops matching the source points: a reversed first part, a
        /// changed orientation, a padded degenerate part, a cut loop or a changed part count.
        /// BuildFromPolygon then builds its contour raster from ToShape output instead of the
        /// source shape.
        /// </summary>
        internal bool wasFixed;
        internal bool hasSharedSame;
        internal bool hasSharedOpposite;
        /// <summary>
        /// Set to FSnapOffset by the build methods. The temporary shapes in ResolveOverlaps get a
        /// value derived from LptX instead. IntersectSegments, MarkSelfIntersection and
        /// DropNearVertices read it.
        /// </summary>
        internal double tolerance;
        /// <summary>
        /// Used as the distance limit in IsOnBoundaryOfPart and as extent padding in the point
        /// tests. ResolveOverlaps also compares area differences against this shape's value.
        /// </summary>
        internal double boundaryTolerance;
        /// <summary>
        /// Owns its parts: doDestroy frees every entry before freeing the list. CombineWith puts
        /// the same part objects into a second shape.
        /// </summary>
        internal TList<TopologyPart> partList;
        /// <summary>
        /// Row-major 512 by 512 array filled by PrepareContourInternal and indexed as Y*512+X. Only
        /// the low 24 bits of each entry are compared.
        /// </summary>
        internal int[] contourPixels;
        /// <summary>
        /// Zero means no raster exists, and IsInsidePart and IsOnBoundaryOfPart then skip the
        /// raster checks and go straight to the exact geometric tests.
        /// </summary>
        internal double contourScale;
        /// <summary>
        /// Added after scaling in ToRasterCell, so the shape's raster can sit at an offset inside
        /// the 512 grid.
        /// </summary>
        internal System.Drawing.Point contourOffset;

        /// <summary>
        /// Remove empty parts and count all vertices.
        /// </summary>
        /// <returns>Number of vertices in all parts</returns>
        internal int CountVertices()
        {
            // The sum includes only parts that keep a vertex list. Parts without one are removed
            // from partList for good.
            var result = 0;

            // Walks backwards so that RemoveAt shifts only entries already visited. Example: parts
            // [A null, B with 5 vertices, C null] with numParts 3: i=2 removes C, i=1 adds 5, i=0
            // removes A. The result is 5 and numParts becomes 1.
            for ( var i = numParts - 1; i >= 0; i-- )
            {
                if ( partList[ i ].vertices == null )
                {
                    partList.RemoveAt( i );
                    numParts = numParts - 1;
                }
                else
                {
                    result += partList[ i ].vertices.Count;
                }
            }

            return result;
        }

        /// <summary>
        /// Set current part
        /// </summary>
        /// <param name="_value">part number</param>
        internal void SelectActivePart( int _value )
        {
            // An index at or above numParts leaves both activePart and activePartIndex unchanged,
            // so callers that loop by index must stay below GetPartCount.
            if ( _value < numParts )
            {
                activePart = partList[ _value ];
                activePartIndex = _value;
            }
        }

        /// Make outer and inner separations
        internal void GroupOuterAndInner()
        {
            // Reorders partList so each negative part is directly followed by the positive parts whose
            // outerPart is that part. Positive parts without such a parent are appended after them,
            // until the list is full.
            int i, j, k, l, copyNum, outerCount;
            // no holds the negative part currently being placed. Children are matched by object
            // identity on outerPart.
            object no;
            object[] first = null, temp0 = null;

            // With zero or one part there is nothing to regroup, and the work arrays are never
            // allocated.
            if ( partList.Count <= 1 )
            {
                return;
            }

            // first collects parts with negative doubledArea and temp0 all others. Both are sized
            // to the full count because either group may hold every part.
            System.Array.Resize(ref first, partList.Count);
            System.Array.Resize(ref temp0, partList.Count);

            j = 0;
            k = 0;
            // A stable partition that keeps list order inside each group. Example: [N1, P1 (outer
            // N2), N2, P2 (outer N1)] gives first = [N1, N2] and temp0 = [P1, P2]. The loop below
            // then writes N1, P2, N2, P1.
            for ( i = 0; i <= partList.Count - 1; i++ )
            {
                if (partList[i].doubledArea < 0)
                {
                    first[j] = partList[i];
                    j = j + 1;
                }
                else
                {
                    temp0[k] = partList[i];
                    k = k + 1;
                }
            }
            // outerCount is the number of negative parts. j is reused from here on to count
            // children already placed.
            outerCount = j;
            copyNum = 0;
            j = 0;
            l = 0;

            // Each pass writes the next negative part into slot l, then scans every non-negative
            // part for ones whose outerPart is that same object and writes them right after it.
            do
            {
                partList[l] = first[copyNum] as TopologyPart;
                l++;
                // Once j reaches k, every non-negative part has been placed and the child scan is
                // skipped for the remaining negative parts.
                if (j < k)
                {
                    no = first[copyNum];
                    for ( i = 0; i <= k - 1; i++ )
                    {
                        if (
                          (temp0[i] != null) &&
                          (no == (object)((TopologyPart) temp0[i]).outerPart)
                        )
                        {
                            partList[l] = temp0[i] as TopologyPart;
                            l = l + 1;
                            j = j + 1;
                        }
                    }
                }

                copyNum = copyNum + 1;
            }
            while (copyNum < outerCount);

            for ( i = 0; i <= k - 1; i++ )
            {
                // Leftover non-negative parts are written in their original order only until every
                // slot of partList has been filled.
                if (l == partList.Count)
                    break;
                if (temp0[ i ] != null) {
                    partList[ l ] = temp0[ i ] as TopologyPart;
                    l = l + 1;
                }
            }

            temp0 = null;
            first = null;
        }

        /// <summary>
        ///   Change shape orientation.
        /// </summary>
        /// <param name="_part">the polygon part</param>
        internal void ReversePart( TopologyPart _part )
        {
            // Reverses a ring in place. It swaps list positions from both ends and swaps each
            // vertex's prevVertex and nextVertex links, so walking forward follows the new order.
            TopologyVertex  current, target, temp;

            if ( _part.segmentExtents != null )
            {
                // segmentExtents caches segment extents by position, so reversing the ring invalidates it.
                _part.segmentExtents = null;
            }
            // The sign of doubledArea records orientation. Negating it keeps the area consistent with the
            // reversed ring.
            _part.doubledArea = - _part.doubledArea;

            // Two indices move toward the middle. Example with five vertices v0..v4: the loop
            // swaps (0,4) and (1,3) and stops with both indices at 2, so the block after the loop
            // flips only v2's links. With four vertices it swaps (0,3) and (1,2) and ends with
            // cur2 above target2, so there is no middle vertex.
            var cur2 = 0;
            var target2 = _part.vertices.Count - 1;
            do
            {
                current = _part.vertices[ cur2 ];
                temp = current.prevVertex;
                current.prevVertex = current.nextVertex;
                current.nextVertex = temp;

                target = _part.vertices[ target2 ];
                temp = target.prevVertex;
                target.prevVertex = target.nextVertex;
                target.nextVertex = temp;

                // Swapping list positions together with link directions keeps
                // vertices[i].nextVertex equal to vertices[i+1], which SnapToSegment and the point
                // tests depend on when they walk from vertices[0].
                _part.vertices[ cur2 ] = target;
                _part.vertices[ target2 ] = current;

                cur2++;
                target2--;
            }
            while ( cur2 < target2 );

            // With an odd count, the middle vertex is never swapped, but its links still have to
            // be flipped.
            if ( cur2 == target2 )
            {
                current = _part.vertices[ cur2 ];
                temp = current.prevVertex;
                current.prevVertex = current.nextVertex;
                current.nextVertex = temp;
            }
        }

        /// <summary>
        /// Calculate intersection between polygon parts.
        /// </summary>
        /// <param name="_layer">topology</param>
        /// <param name="_inner">inner flag</param>
        internal void ResolveOverlaps( DRAROVEL_Topology _layer, bool _inner )
        {
            // Resolves overlaps between parts. Each overlapping pair is replaced by pieces from
            // intersection and difference, then every ring is oriented by its nesting depth. The
            // temporary TopologyShape objects hold parts only while they are being combined.
            TopologyPart b, second2, curOuter, secondOuter;
            // current indexes the later part of a pair and second the earlier one. z remembers the
            // last second tried, and lowest bounds the outer scan.
            int current, second, i, lowest;
            DRAROVEL_Extent ext, ext2;
            int z;
            // One flag per part at entry: true when doubledArea was positive.
            bool[] temp4 = null;
            DRAROVEL_Topology layer;
            TopologyShape w, f, g, h, E3;
            bool processed;
            bool check2;


            // An empty list returns before any sorting or allocation, and wasFixed stays
            // untouched.
            if ( partList.Count == 0 )
            {
                return;
            }
            // Parts are ordered with the Xd comparison before pairing, and again on every restart.
            partList.Sort( new Comparison<TopologyPart>( GisRennorix.__Global.Xd ) );

            // temp4 keeps each part's orientation before processing. At the end, parts whose sign
            // changed get orientationChanged set, but only if the part count is unchanged.
            System.Array.Resize(ref temp4, partList.Count);

            // All outerPart links are cleared, so nesting is rebuilt only from containment found
            // in this pass.
            for ( current = 0; current <= partList.Count - 1; current++ )
            {
                partList[ current ].outerPart = null;
                if ( partList[ current ].doubledArea > 0 )
                {
                    temp4[current] = true;
                }
                else
                {
                    temp4[current] = false;
                }
            }

            // z and check2 drive the restart loop. Any change to partList sets check2, which
            // re-sorts the list, clears links and scans again from the start.
            z = 0;
            check2 = false;
            // A private topology runs the overlays with its Tolerance taken from LptX. It is freed
            // on every return path.
            layer = new DRAROVEL_Topology();
            layer.Tolerance = _layer.LptX;
            do
            {
                if ( check2 )
                {
                    partList.Sort( new Comparison<TopologyPart>( GisRennorix.__Global.Xd ) );

                    for ( current = 0; current <= partList.Count - 1; current++ )
                    {
                      partList[ current ].outerPart = null;
                    }
                    check2 = false;

                    z = 0;
                }

                activePart = partList[ 0 ];
                // The first part is expected to be negative. If it is positive it is reversed, and
                // wasFixed records that the structure now differs from the source shape.
                if ( activePart.doubledArea > 0 )
                {
                    ReversePart(activePart);
                    processed = true;
                    wasFixed = true;
                }
                else
                {
                    processed = false;
                }

                // A single part has nothing to overlap, and the first-part reversal above is the
                // only change made.
                if ( partList.Count <= 1 )
                {
                    freeObject( ref layer );
                    return;
                }

                // Without ForceShapeFixing, _inner or FFixingShape no overlaps are resolved. If
                // the first part was just reversed, every other part is reversed too, so all parts
                // keep their relative orientation.
                if ( !( _layer.ForceShapeFixing || _inner || _layer.FFixingShape ) )
                {
                    if ( processed )
                    {
                        for ( current = 1; current <= partList.Count - 1; current++ )
                        {
                            ReversePart(partList[current]);
                        }
                    }

                    freeObject( ref layer );

                    return;
                }

                lowest = z + 1;
                // The outer loop walks from the last part down to lowest, and the inner loop pairs
                // it with every earlier part. The guards below matter because a pass may shrink
                // partList.
                for ( current = partList.Count - 1; current >= lowest; current-- )
                {
                    if ( current >= partList.Count )
                    {
                        break;
                    }

                    b = partList[current];
                    ext2 = b.extent;

                    for ( second = 0; second <= current - 1; second++ )
                    {
                        if ( second >= partList.Count )
                            break;
                        z = second;

                        second2 = partList[second];
                        ext = second2.extent;

                        // Extents that do not touch on either axis cannot overlap, so no overlay
                        // is run.
                        if ((ext2.XMin > ext.XMax) || (ext2.YMin > ext.YMax) ||
                            (ext2.XMax < ext.XMin) || (ext2.YMax < ext.YMin))
                            continue;

                        // Both outer links are saved and cleared while the parts sit in temporary
                        // shapes. They are restored only when the pair turns out not to intersect.
                        curOuter = b.outerPart;
                        b.outerPart = null;
                        secondOuter = second2.outerPart;
                        second2.outerPart = null;

                        w = new TopologyShape();
                        // Tolerance for the combination is LptX / (2·√2). Example: LptX = 1 gives
                        // tolerance ≈ 0.3536 and boundaryTolerance ≈ 0.0177.
                        w.tolerance = _layer.LptX/2 * 0.7071067811865476;
                        w.boundaryTolerance = w.tolerance * 0.05;

                        f = new TopologyShape();

                        w.isPolygon = true;
                        f.isPolygon = true;
                        f.tolerance = w.tolerance;
                        f.boundaryTolerance = w.boundaryTolerance;

                        // Both inputs get negative orientation before the overlay, whatever sign
                        // they had in this shape.
                        if ( second2.doubledArea > 0 )
                        {
                            ReversePart( second2 );
                        }

                        // SetOwner moves each part temporarily into its own single-part shape so
                        // OverlayPolygons can combine the two.
                        w.AddPart( second2 );
                        second2.SetOwner( w );
                        w.extent = second2.extent;

                        if ( b.doubledArea > 0 )
                        {
                            ReversePart( b );
                        }

                        f.AddPart( b );
                        b.SetOwner( f );
                        f.extent = b.extent;

                        // g is the intersection of the earlier part (in w) and the later part (in
                        // f). A null result means the pair does not overlap.
                        g = layer.OverlayPolygons( w, f, DRAROVEL_TopologyCombineType.Intersection) as TopologyShape;


                        // Overlays leave per-vertex marks, so w and f are cleared before they are
                        // used in the difference overlays below.
                        w.ClearProcessingData();
                        f.ClearProcessingData();

                        // No overlap: both parts return to this shape with their saved outer
                        // links. DeletePart takes each part out of its temporary shape before that
                        // shape is freed, so freeing the temporary shape leaves the part alive.
                        if ( g == null )
                        {
                            b.SetOwner( this );
                            b.outerPart = curOuter;
                            if ( curOuter != null )
                            {
                                b.outerPart.SetOwner( this );
                            }

                            second2.SetOwner( this );
                            second2.outerPart = secondOuter;
                            if ( secondOuter != null )
                            {
                                second2.outerPart.SetOwner( this );
                            }

                            w.DeletePart( 0 );
                            freeObject( ref w );

                            f.DeletePart( 0 );
                            freeObject( ref f );

                            continue;
                        }

                        // A one-piece intersection may mean that one part lies wholly inside the
                        // other, which is tested by comparing areas.
                        if ( g.numParts == 1 )
                        {
                            // b's area and extent are recomputed from its current vertices after
                            // the reversal and overlay.
                            b.UpdateExtentAndArea();

                            // Intersection area equal to b's within boundaryTolerance means b lies
                            // inside second2.
                            if ( GisRtl.__Global.Abs(b.doubledArea - g.activePart.doubledArea) < boundaryTolerance )
                            {
                                // If the intersection also matches second2's area, the two parts
                                // cover the same region. The later one is removed and freed, z
                                // steps back, and the scan restarts.
                                if ( GisRtl.__Global.Abs(second2.doubledArea - g.activePart.doubledArea) < boundaryTolerance )
                                {
                                    partList.RemoveAt( current );

                                    w.partList.RemoveAt( 0 );
                                    freeObject( ref g );
                                    freeObject( ref b );

                                    z--;
                                    this.numParts--;

                                    freeObject( ref w.partList );
                                    freeObject( ref w );

                                    freeObject( ref f.partList );
                                    freeObject( ref f );

                                    check2 = true;

                                    break;
                                }

                                // b inside second2 but smaller: b keeps its ring, returns to this
                                // shape and gets second2 as its outerPart. partList does not
                                // change, so the scan goes on.
                                freeObject( ref g );
                                if ( b != null )
                                {
                                  b.SetOwner( this );
                                  b.outerPart = second2;
                                  b.outerPart.SetOwner( this );
                                }

                                freeObject( ref w.partList );
                                freeObject( ref w );

                                freeObject( ref f.partList );
                                freeObject( ref f );

                                continue;
                            }
                        }

                        // h is the later part minus the intersection. A null h leaves both parts
                        // in place and moves on to the next pair.
                        h = layer.OverlayPolygons( f, g, DRAROVEL_TopologyCombineType.Difference ) as TopologyShape;
                        if ( h == null )
                        {
                            f.ClearProcessingData();
                            b.SetOwner( this );

                            freeObject( ref g );

                            freeObject( ref w.partList );
                            freeObject( ref w );

                            freeObject( ref f.partList );
                            freeObject( ref f );

                            continue;
                        }

                        // E3 is the earlier part minus the intersection. g is cleared before and
                        // after because it takes part in both overlays.
                        g.ClearProcessingData();
                        E3 = layer.OverlayPolygons( w, g,
                                    DRAROVEL_TopologyCombineType.Difference
                                 ) as TopologyShape;
                        g.ClearProcessingData();

                        // The two originals are replaced by the pieces. current is removed before
                        // second, and because current is greater than second, index second still
                        // points at the right part.
                        freeObject( ref b );
                        freeObject( ref second2 );
                        partList.RemoveAt( current );
                        partList.RemoveAt( second );

                        // numParts tracks partList.Count by hand. The two removals and the additions from
                        // h, E3 and g are each counted here.
                        this.numParts--;

                        // Pieces of h move into this shape and are appended. Their final
                        // orientation is set by the nesting pass after the loop.
                        for ( i = 0; i <= h.partList.Count - 1; i++ )
                        {
                            h.partList[ i ].SetOwner( this );
                            partList.Add( h.partList[ i ] );
                        }

                        this.numParts = this.numParts + h.partList.Count;

                        freeObject( ref h.partList );
                        freeObject( ref h );

                        // The second decrement accounts for the second RemoveAt above.
                        this.numParts = this.numParts - 1;
                        if ( E3 != null )
                        {

                            for ( i = 0; i <= E3.partList.Count - 1; i++ )
                            {
                                E3.partList[ i ].SetOwner( this );
                                partList.Add( E3.partList[ i ] );
                            }

                            this.numParts = this.numParts + E3.partList.Count;

                            freeObject( ref E3.partList );
                            freeObject( ref E3 );
                        }

                        // Intersection pieces are reversed relative to the overlay result before
                        // being appended, and outerPart is set from the second2 variable.
                        for ( i = 0; i <= g.partList.Count - 1; i++ )
                        {
                            g.partList[ i ].SetOwner( this );
                            ReversePart( g.partList[ i ] );
                            partList.Add( g.partList[ i ] );
                            g.partList[ i ].outerPart = second2;
                        }

                        this.numParts = this.numParts + g.partList.Count;

                        freeObject( ref g.partList );
                        freeObject( ref g );

                        freeObject( ref w.partList );
                        freeObject( ref w );

                        freeObject( ref f.partList );
                        freeObject( ref f );

                        // The list changed, so both loops end and the outer do-while restarts with
                        // a fresh sort.
                        check2 = true;

                        break;
                    }

                    if ( check2 )
                        break;
                }
            }
            while ( check2 );

            // Only reached once a full pass has made no change. Orientation is then set from the
            // nesting links built above.
            freeObject( ref layer );

            // Final orientation from nesting depth: a part at odd depth, as counted by IsOuterPart, ends
            // positive, and a part at even depth ends negative.
            for ( var k = 0; k <= partList.Count - 1; k++ )
            {
                if ( partList[ k ].doubledArea < 0 )
                {
                    if ( IsOuterPart( partList[ k ] ) )
                    {
                        ReversePart( partList[ k ] );
                    }
                }
                else if ( !IsOuterPart( partList[ k ] ) )
                {
                    ReversePart( partList[ k ] );
                }
            }

            // temp4 is indexed by position, so orientation changes are flagged per part only when
            // the count did not change. Example: three parts in and three out, where part 1 went
            // from positive to negative: part 1 gets orientationChanged.
            if ( ( partList.Count == temp4.Length ) )
            {
                for ( var k = 0; k <= partList.Count - 1; k++ )
                {
                    if( ((partList[ k ].doubledArea > 0) != temp4[ k ]) )
                    {

                        wasFixed=true;
                        partList[ k ].orientationChanged =true;
                    }
                }
            }
            else
            {
                wasFixed=true;
            }

            return;
        }

        /// <summary>
        /// Check if the segment starting at _pt1 and the segment starting at
        /// _pt2 intersect with each other and generate result in a new point
        /// _pt and return true. Otherwise return false.
        /// </summary>
        /// <param name="_pt1">first vertex of the first segment</param>
        /// <param name="_pt2">first vertex of the second segment</param>
        /// <param name="_pt">result point</param>
        /// <returns>True or False</returns>
        internal bool IntersectSegments( TopologyVertex _pt1, TopologyVertex _pt2, ref DRAROVEL_Point _pt)
        {
            // _pt is written only when true is returned. Each segment runs from the given vertex
            // to its nextVertex, using sourcePoint coordinates.
            bool result = false;

            var ptNext = _pt1.nextVertex;
            var secondNext = _pt2.nextVertex;

            var pt1 = _pt1.sourcePoint;
            var pt2 = ptNext.sourcePoint;

            // A segment shorter than tolerance on both axes is treated as a point and never reported as
            // intersecting. This keeps near-duplicate vertices from producing crossings.
            if (
                 GisRtl.__Global.Abs(pt1.X - pt2.X) < tolerance &&
                 GisRtl.__Global.Abs(pt1.Y - pt2.Y) < tolerance
               )
            {
              return result;
            }

            var p3 = _pt2.sourcePoint;
            var p4 = secondNext.sourcePoint;

            if (
                 ( GisRtl.__Global.Abs(p3.X - p4.X) < tolerance ) &&
                 ( GisRtl.__Global.Abs( p3.Y - p4.Y ) < tolerance )
               )
            {
              return result;
            }

            // pointB is the cross product of the two direction vectors. Zero means the segments
            // are parallel, and only the collinear test below can report them.
            var pointB = (pt2.X - pt1.X) * (p4.Y - p3.Y) -
                   (pt2.Y - pt1.Y) * (p4.X - p3.X);

            if ( pointB != 0 )
            {
                // pointA and pointC are the parameters of the crossing along the first and second
                // segment. Both must lie in 0..1 inclusive, so touching endpoints also count.
                // Example: (0,0)-(2,2) against (0,2)-(2,0) gives pointB = -8, pointA = 0.5 and
                // pointC = 0.5, so _pt = (1,1).
                var pointA = ((pt1.Y - p3.Y) * (p4.X - p3.X) -
                           (pt1.X - p3.X) * (p4.Y - p3.Y)) / pointB;
                if ( ( pointA >= 0 ) && ( pointA <= 1d ) )
                {
                    var pointC = ((pt1.Y - p3.Y) * (pt2.X - pt1.X) -
                                (pt1.X - p3.X) * (pt2.Y - pt1.Y)) / pointB;
                    if ( ( pointC >= 0 ) && ( pointC <= 1d ) )
                    {
                        _pt.X = pt1.X + pointA * (pt2.X - pt1.X);
                        _pt.Y = pt1.Y + pointA * (pt2.Y - pt1.Y);

                        result = true;

                        return result;
                    }
                }
            }

            // The collinear test runs only for polygon rings. Both ends of the second segment must
            // lie within a small distance of the first segment's line: twice the triangle area,
            // times 4, must be below tolerance.
            if ( isPolygon )
            {
                double temp1 = GisRtl.__Global.Abs(((pt2.X - pt1.X) * (p3.Y - pt1.Y) -
                          (pt2.Y - pt1.Y) * (p3.X - pt1.X)) ) * 4 ;

                if ( temp1 < tolerance)
                {
                    temp1 = GisRtl.__Global.Abs(((pt2.X - pt1.X) * (p4.Y - pt1.Y) -
                              (pt2.Y - pt1.Y) * (p4.X - pt1.X)) ) * 4  ;
                    if ( temp1 < tolerance)
                    {
                        double xUpper, yLevel, yUpper ;

                        // The second segment's X and Y ranges are shrunk by tolerance at both ends. An
                        // endpoint of the first segment counts only when it lies strictly inside
                        // one shrunk range, so endpoints that merely touch are not treated as
                        // overlaps.
                        if ( p3.X <=  p4.X)
                        {
                          xUpper = p3.X + tolerance;
                          temp1 = p4.X - tolerance;
                        }
                        else
                        {
                          xUpper = p4.X + tolerance;
                          temp1 = p3.X - tolerance;
                        }

                        if ( p3.Y <= p4.Y )
                        {
                          yLevel    = p3.Y + tolerance;
                          yUpper    =   p4.Y - tolerance;
                        }
                        else
                        {
                          yLevel    = p4.Y + tolerance;
                          yUpper    = p3.Y - tolerance;
                        }

                        if ( ( pt1.X > xUpper ) && ( pt1.X < temp1 )
                           )
                        {
                            _pt = pt1;
                            result = true;
                            return result;
                        }

                        if ((pt1.Y > yLevel ) && ( pt1.Y < yUpper )
                           )
                        {
                            _pt = pt1;
                            result = true;
                            return result;
                        }

                        // The endpoints of the first segment are tried in order, and pt2 is
                        // returned only when pt1 lies in neither shrunk range.
                        if ( ( pt2.X > xUpper ) && ( pt2.X < temp1 )
                           )
                        {
                            _pt = pt2;
                            result = true;
                            return result;
                        }

                        if ( ( pt2.Y>yLevel ) && ( pt2.Y<yUpper )
                           )
                        {
                            _pt = pt2;
                            result = true;
                            return result;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Split self-intersecting parts into separate parts.
        /// </summary>
        /// <returns>True if any part was split</returns>
        internal bool SplitSelfIntersections()
        {

            // kq carries the shape and the last vertex created. It is passed by ref so
            // MarkSelfIntersection and CutOffLoop share it.
            PartSplitState kq;
            int currentpart;
            TopologyPart kupa;
            PartSplitState temp0;

            temp0 = new PartSplitState();

            kq = temp0;
            kq.shape = this;

            var result = false;

            // Parts that CutOffLoop appends land at the end of partList. This same loop reaches
            // them later, so loops inside cut loops are split too.
            currentpart = 0;
            do
            {
                // Parts with three or fewer vertices are not scanned, matching the early return in
                // MarkSelfIntersection.
                if ( partList[ currentpart ].vertices.Count > 3 )
                {
                    // Each call marks one crossing and each CutOffLoop call removes it. The inner
                    // loop repeats until the current part has no crossing left.
                    while ( MarkSelfIntersection( ref kq, currentpart ) )
                    {
                        kupa = CutOffLoop( ref kq, currentpart);
                        if ( isPolygon )
                        {
                            // For polygons the shortened ring is cleaned with tolerance and its area
                            // recomputed. If what remains has about zero area it is removed, so
                            // currentpart now indexes the next part.
                            partList[ currentpart ].DropNearVertices( tolerance );
                            partList[ currentpart ].UpdateExtentAndArea();

                            if ( GisRtl.__Global.Abs( partList[ currentpart ].doubledArea ) <= tolerance )
                            {
                                GisRtl.__Global.FreeObjectNotNil( partList[currentpart] );

                                partList.RemoveAt( currentpart );
                                this.numParts--;
                            }
                            else
                            {
                                partList[ currentpart ].BuildSegmentExtents( tolerance );
                            }
                        }

                        if ( isPolygon )
                        {
                            kupa.DropNearVertices( tolerance );
                            kupa.UpdateExtentAndArea();
                        }

                        // For lines the cut piece is always kept. For polygons it is kept only
                        // when its area is above tolerance, otherwise it is freed.
                        if ( !isPolygon || (isPolygon && GisRtl.__Global.Abs( kupa.doubledArea ) > tolerance) )
                        {
                            partList.Add( kupa );
                            this.numParts = this.numParts + 1;
                        }
                        else
                        {
                            freeObject( ref kupa );
                        }

                        // The result reports whether any loop was cut, even when the cut piece was
                        // then dropped.
                        result = true;
                        // After a removal currentpart may equal the part count, so the inner loop
                        // must stop before MarkSelfIntersection indexes past the end.
                        if ( currentpart >= numParts )
                            break;
                    }
                }

                // The loop ends when currentpart passes numParts, which includes parts appended
                // during this call.
                currentpart = currentpart + 1;
                if ( currentpart >= numParts )
                    break;
            }
            while ( true );

            return result;
        }

        /// Destroy an object or a class
        protected internal override void doDestroy()
        {
            if ( partList != null )
            {
                // Frees each part from the end down, then the list, before the base class cleanup.
                for ( var w = numParts - 1; w >= 0; w-- )
                {
                    if ( partList[ w ] != null )
                    {
                        GisRtl.__Global.FreeObjectNotNil( partList[ w ] );
                    }
                }

                freeObject( ref partList );
            }

            base.doDestroy();
        }

        #region .ctor
        /// Create a new instance
        public TopologyShape() : base()
        {
            // Empty structure with no tolerances set. ResolveOverlaps and CombineWith fill such
            // shapes with AddPart.
            partList       = new TList<TopologyPart>();
            activePart       = null;
            numParts       = 0;
            activePartIndex       = 0;
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="_layer">true to build from a line shape</param>
        /// <param name="_shape">outer shape</param>
        /// <param name="_topology">parent topology</param>
        public TopologyShape(
            bool _layer,
            DRAROVEL_Shape _shape,
            DRAROVEL_Topology _topology
        ) : this( _layer, _shape, _topology, false, false)
        {
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="_layer">true to build from a line shape</param>
        /// <param name="_shape">outer shape</param>
        /// <param name="_topology">parent topology</param>
        /// <param name="_inner">prepare contour raster</param>
        public TopologyShape(
            bool _layer,
            DRAROVEL_Shape _shape,
            DRAROVEL_Topology _topology,
            bool _inner
        ) : this( _layer, _shape, _topology, _inner, false)
        {
        }

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="_layer">true to build from a line shape</param>
        /// <param name="_shape">outer shape</param>
        /// <param name="_topology">parent topology</param>
        /// <param name="_inner">prepare contour raster</param>
        /// <param name="_calculateCnt">fix the shape</param>
        public TopologyShape(
            bool _layer,
            DRAROVEL_Shape _shape,
            DRAROVEL_Topology _topology,
            bool _inner,
            bool _calculateCnt
        ) : this()
        {
            // _layer picks the builder: false reads the shape as polygon rings, true as open
            // lines.
            if ( !_layer )
            {
                BuildFromPolygon(_shape, _topology, _inner, _calculateCnt);
            }
            else
            {
                BuildFromLine(_shape, _topology, _inner, _calculateCnt);
            }
        }
        #endregion

        /// <summary>
        /// Build the structure from a polygon shape.
        /// </summary>
        /// <param name="_shape">outer shape</param>
        /// <param name="_topology">parent topology</param>
        /// <param name="_inner">prepare contour raster</param>
        /// <param name="_calculateCnt">fix the shape</param>
        public void BuildFromPolygon(
           DRAROVEL_Shape   _shape,
           DRAROVEL_Topology _topology,
           Boolean     _inner,
           Boolean     _calculateCnt
       )
       {
            // The build state is a struct passed by ref, so AddPolygonVertex and ClosePolygonRing
            // update its fields directly.
            TopologyShape.PolygonBuildState temp0;
            DRAROVEL_Shape shape;

            temp0 = new TopologyShape.PolygonBuildState();

            // esq carries the part under construction, the last kept point and the first vertex.
            // ClosePolygonRing needs the first vertex to close the ring.
            var esq = temp0;
            esq.shape = this;
            esq._topology = _topology;

            // Extents are read from unprojected or projected coordinates depending on the lock
            // level. rasterOrigin is the top-left corner that the contour raster mapping in ToRasterCell and ToRasterCellOnBoundary
            // measures from.
            if ( GisRennorix.__Global.GisLockGreaterThanEqual( _shape.LockLevel, DRAROVEL_Lock.Projection ) )
            {
                rasterOrigin.X = _shape.Extent.XMin;
                rasterOrigin.Y = _shape.Extent.YMax;
            }
            else
            {
                rasterOrigin.X = _shape.ProjectedExtent.XMin;
                rasterOrigin.Y = _shape.ProjectedExtent.YMax;
            }

            // The shared flags are reset so that classification results from earlier calls are not
            // reported for the new parts.
            isPolygon = true;
            hasSharedOpposite = false;
            hasSharedSame = false;
            // boundaryTolerance is 5% of FSnapOffset and serves as the point-on-boundary distance and extent padding.
            // Example: FSnapOffset = 0.01 gives boundaryTolerance = 0.0005.
            boundaryTolerance = esq._topology.FSnapOffset * (5.0/100) ;
            tolerance = esq._topology.FSnapOffset;
            hasInside = false;
            hasOutside = false;
            hasShared = false;
            numParts = 0;

            var parts   = _shape.GetNumParts();
            // Capacity is set to the source part count. Skipped and dropped parts leave it larger
            // than needed.
            partList.Capacity = parts;
            for( var i = 0; i <= parts - 1; i++ )
            {

                var size = _shape.GetPartSize( i );
                // A ring of 3 or fewer stored points (the last repeats the first) has at most two
                // distinct vertices, so it is skipped unless FForceFix asks for small parts to be kept.
                if ( ( size <= 3 ) && ( !esq._topology.FForceFix ) )  continue;

                // A new part only becomes activePart here. It enters partList later, in
                // ClosePolygonRing, and only if it is large enough.
                activePart                 = new TopologyPart();

                activePart.vertices.Capacity   = size;

                esq.vertex               = new TopologyVertex();
                esq.vertex.sourcePoint3D = _shape.GetPoint3D( i, 0 ) ;
                esq.vertex.sourcePoint.X = esq.vertex.sourcePoint3D.X;
                esq.vertex.sourcePoint.Y = esq.vertex.sourcePoint3D.Y;

                esq.vertex.position      = esq.vertex.sourcePoint;
                esq.vertex.position3D   = esq.vertex.sourcePoint3D;
                esq.vertex.owner     = this;

                // lastpoint2 is the last kept point. AddPolygonVertex moves it forward, so the
                // distance filter below always compares with the latest vertex kept.
                esq.lastpoint2 = esq.vertex.position;
                var temp1 = esq.vertex.position;

                esq.firstvertex      = esq.vertex;

                activePart.vertices.Add( esq.vertex );
                esq.prevvertex            = esq.vertex;

                activePart.extent.XMin    = temp1.X;
                activePart.extent.XMax   = temp1.X;
                activePart.extent.YMin    = temp1.Y;
                activePart.extent.YMax   = temp1.Y;

                // Points closer than the topology's Tolerance to the last kept point are skipped
                // rather than added.
                var conc = esq._topology.Tolerance;

                // The loop covers stored indices 1 to size-2, so the last stored point, which
                // repeats the first, is never added. Example: size 5 has points 0..4, and the loop
                // reads k = 1, 2, 3.
                var o41 = size - 1 - 1;
                var k = 1;
                if ( k <= o41 )
                {
                    do
                    {
                        esq.curpoint3 = _shape.GetPoint3D( i, k );

                        esq.curpoint2.X = esq.curpoint3.X;
                        esq.curpoint2.Y = esq.curpoint3.Y;

                        var basei = GisRennorix.__Global.GisPoint2Point( esq.curpoint2, esq.lastpoint2 );
                        if (  basei < conc )
                        {
                            k = k + 1;
                            continue;
                        }

                        AddPolygonVertex( ref esq );
                        k = k + 1;
                    }
                    while ( k != o41 + 1 );
                }

                // Trailing vertices within Tolerance of the first vertex are removed and freed, so
                // the closing segment is not shorter than the tolerance. The loop stops at one
                // vertex, so the first vertex always stays.
                esq.vertex       = activePart.vertices[ activePart.vertices.Count - 1 ];
                esq.curpoint2 = esq.vertex.position;

                var deltaP = GisRennorix.__Global.GisPoint2Point( temp1, esq.curpoint2 );

                while ( ( deltaP < conc ) && ( activePart.vertices.Count > 1 ) )
                {
                    activePart.vertices.RemoveAt( activePart.vertices.Count - 1 );
                    esq.prevvertex = esq.vertex.prevVertex;

                    freeObject( ref esq.vertex );

                    esq.vertex = esq.prevvertex;
                    esq.curpoint2 = activePart.vertices[ activePart.vertices.Count - 1].position;

                    deltaP = GisRennorix.__Global.GisPoint2Point( temp1, esq.curpoint2 );
                }

                // Three or more distinct vertices form a ring. ClosePolygonRing links it, computes
                // its area and may still drop it.
                if ( activePart.vertices.Count >= 3 )
                {
                    ClosePolygonRing( ref esq );
                    continue;
                }

                // FForceFix keeps a degenerate part by adding points offset by Tolerance, which turns
                // it into a tiny triangle. wasFixed marks the structure as changed from the source.
                if ( ( esq._topology.FForceFix ) && ( activePart.vertices.Count >= 1 ) )
                {
                    esq.curpoint3.X = esq.curpoint3.X + esq._topology.Tolerance;
                    esq.curpoint3.Y = esq.curpoint3.Y + esq._topology.Tolerance;
                    esq.curpoint2.X = esq.curpoint3.X;
                    esq.curpoint2.Y = esq.curpoint3.Y;

                    AddPolygonVertex( ref esq );

                    if ( activePart.vertices.Count == 2 )
                    {
                        esq.curpoint3.Y = esq.curpoint3.Y -
                                        esq._topology.Tolerance;
                        esq.curpoint2.Y = esq.curpoint3.Y;

                        AddPolygonVertex( ref esq );
                    }

                    ClosePolygonRing( ref esq );

                    wasFixed=true;
                    continue;
                }

                // A part with too few vertices and no FForceFix is freed and never added.
                freeObject( ref activePart );
            }

            if ( partList.Count > 0 )
            {
                activePart       = partList[ 0 ];
                activePartIndex       = 0;
                extent = partList[ 0 ].extent;

                // Builds the union of part extents, starting from the first kept part.
                for( var i = 1; i <= partList.Count - 1; i++ )
                {

                    if ( extent.XMin > partList[ i ].extent.XMin )
                        extent.XMin = partList[ i ].extent.XMin;
                    if ( extent.XMax  < partList[ i ].extent.XMax )
                        extent.XMax = partList[ i ].extent.XMax;
                    if ( extent.YMin > partList[ i ].extent.YMin )
                        extent.YMin = partList[ i ].extent.YMin;
                    if ( extent.YMax < partList[ i ].extent.YMax )
                        extent.YMax = partList[ i ].extent.YMax;
                }

                // The repair path runs for a shape that was modified but not yet fixed, or when
                // _calculateCnt, ForceShapeFixing or FFixingShape asks for it.
                if (
                     ( !_shape.IsFixed && _shape.IsModified ) ||
                     _calculateCnt || esq._topology.ForceShapeFixing || esq._topology.FFixingShape
                   )
                {
                     // Self-intersections are split only for _calculateCnt or ForceShapeFixing.
                     // FFixingShape alone goes straight to ResolveOverlaps.
                     if ( _calculateCnt || esq._topology.ForceShapeFixing )
                     {
                         SplitSelfIntersections();
                     }
                     ResolveOverlaps( esq._topology, _calculateCnt );
                    // Marks the source shape so that, unless it is modified again, a later build
                    // of it does not enter this repair path just for being modified.
                    if ( _calculateCnt )
                    {
                      _shape.IsFixed = true;
                    }
                }
                else if ( ( activePart.doubledArea > 0 ) && ( partList.Count == 1 ) )
                {
                    ReversePart( activePart );
                }

                if ( _inner )
                {
                    if ( wasFixed )
                    {
                        // A temporary polygon with the source's layer and dimension receives the
                        // rebuilt parts through ToShape, so the raster matches the changed
                        // geometry. It is freed right after.
                        shape     = new DRAROVEL_ShapePolygon( null,
                                                             null,
                                                             false,
                                                             0,
                                                             _shape.Layer,
                                                             _shape.Dimension
                                  );

                        ToShape( ref shape );

                        // The raster is 512 cells square, matching the bounds checked in
                        // IsInsidePart and IsOnBoundaryOfPart.
                        shape.PrepareContourInternal(512, true, ref contourPixels, ref contourScale, ref contourOffset);

                        freeObject( ref shape );
                    }
                    else
                    {
                        _shape.PrepareContourInternal(512, true, ref contourPixels, ref contourScale, ref contourOffset);
                    }
                }
                else
                {
                    // A zero scale disables the raster checks in the point tests.
                    contourScale = 0;
                }

                if ( esq._topology.ForceShapeFixing || _calculateCnt || esq._topology.FFixingShape )
                {
                    // Parts are reordered with the zy comparison before grouping.
                    partList.Sort( new Comparison<TopologyPart>( GisRennorix.__Global.zy ) );
                    // Parent grouping is done only when no part was dropped or added, since GroupOuterAndInner
                    // depends on the part list matching the source parts one to one.
                    if ( parts == numParts )
                    {
                        GroupOuterAndInner();
                    }
                }
            }
        }

        /// <summary>
        /// Build the structure from a line shape.
        /// </summary>
        /// <param name="_shape">outer shape</param>
        /// <param name="_topology">parent topology</param>
        /// <param name="_inner">prepare contour raster</param>
        /// <param name="_calculateCnt">fix the shape</param>
        public void BuildFromLine(
            DRAROVEL_Shape _shape,
            DRAROVEL_Topology _topology,
            bool _inner,
            bool _calculateCnt
        )
        {
            // Same pattern as the polygon build: a struct passed by ref carries the point history
            // through AddLineVertex.
            TopologyShape.LineBuildState eskt;

            TopologyShape.LineBuildState temp0;

            temp0 = new TopologyShape.LineBuildState();
            eskt = temp0;
            eskt.shape = this;
            // The contour raster is prepared from the source shape before any vertex is built,
            // because the line build never rebuilds the shape from its parts.
            contourPixels = null;
            if ( _inner == true )
            {
                _shape.PrepareContourInternal(512, true, ref contourPixels, ref contourScale, ref contourOffset);
            }
            else
            {
                contourScale = 0;
            }

            if ( GisRennorix.__Global.GisLockGreaterThanEqual( _shape.LockLevel, DRAROVEL_Lock.Projection ) )
            {
                rasterOrigin.X = _shape.Extent.XMin;
                rasterOrigin.Y = _shape.Extent.YMax;
            }
            else
            {
                rasterOrigin.X = _shape.ProjectedExtent.XMin;
                rasterOrigin.Y = _shape.ProjectedExtent.YMax;
            }

            isPolygon = false;
            hasSharedOpposite = false;
            hasSharedSame = false;
            // Same 5% rule as the polygon build. tolerance itself is set inside the part loop
            // below.
            boundaryTolerance = _topology.FSnapOffset * (5.0 / 100);
            hasInside = false;
            hasOutside = false;
            hasShared = false;
            numParts = 0;

            var parts = _shape.GetNumParts();
            partList.Capacity = parts;
            for( var i = 0; i <= parts - 1; i++ )
            {

                var size = _shape.GetPartSize(i);

                // Parts with fewer than two stored points cannot form a segment and are skipped.
                if (size <= 1) continue;
                activePart = new TopologyPart();
                activePart.vertices.Capacity = size;
                eskt.vertex = new TopologyVertex();
                eskt.vertex.sourcePoint3D = _shape.GetPoint3D(i, 0);

                eskt.vertex.sourcePoint.X = eskt.vertex.sourcePoint3D.X;
                eskt.vertex.sourcePoint.Y = eskt.vertex.sourcePoint3D.Y;

                eskt.vertex.position = eskt.vertex.sourcePoint;
                eskt.vertex.position3D = eskt.vertex.sourcePoint3D;
                eskt.vertex.owner = this;
                // A line's first vertex points back to itself through prevVertex, and after the loop its
                // last vertex points to itself through nextVertex. Walkers detect the ends of an open
                // part by these self-links.
                eskt.vertex.prevVertex = eskt.vertex;

                eskt.lastpoint2 = eskt.vertex.position;
                var temp1 = eskt.vertex.position;
                eskt.lastpoint3 = eskt.vertex.position3D;

                activePart.vertices.Add(eskt.vertex);
                eskt.prevvertex = eskt.vertex;

                activePart.extent.XMin = temp1.X;
                activePart.extent.XMax = temp1.X;
                activePart.extent.YMin = temp1.Y;
                activePart.extent.YMax = temp1.Y;

                // tolerance and grid09 are set again for each part. grid09 (FSnapDistance) is the
                // smallest spacing AddLineVertex keeps between vertices.
                tolerance = _topology.FSnapOffset;
                eskt.grid09 = _topology.FSnapDistance;

                // Unlike the polygon build, every point after the first is passed on, since a line
                // has no closing point to skip.
                var o41 = size - 1 ;
                var k = 1;
                if ( k <= o41 )
                {
                    do
                    {
                        eskt.ncurpoint3 = _shape.GetPoint3D(i, k);

                        AddLineVertex( ref eskt );
                        k = k + 1;
                    }
                    while ( k != o41 + 1 );
                }

                // eskt.vertex is the last vertex AddLineVertex kept, or the first one if none was
                // kept.
                eskt.vertex.nextVertex = eskt.vertex;

                // Two or more vertices form a usable line part. Line parts get no area or outer
                // link.
                if ( activePart.vertices.Count >= 2 ) {
                  partList.Add( activePart );
                  numParts++ ;
                  continue;
                }

                // A line that collapsed to one vertex is kept as a tiny segment offset by
                // Tolerance only when FForceFix is set.
                if ( ( _topology.FForceFix ) && ( activePart.vertices.Count == 1 ) )
                {
                    eskt.ncurpoint3.X =
                        eskt.ncurpoint3.X + _topology.Tolerance;
                    eskt.ncurpoint3.Y =
                        eskt.ncurpoint3.Y + _topology.Tolerance;
                    // AddLineVertex still applies its grid09 spacing test, so the offset point is
                    // added only if it lies at least grid09 from the single vertex.
                    AddLineVertex(ref eskt);

                    eskt.vertex.nextVertex = eskt.vertex;

                    partList.Add(activePart);
                    this.numParts = this.numParts + 1;

                    wasFixed = true;
                    continue;
                }

                // A collapsed line without FForceFix is freed and not added.
                freeObject( ref activePart );
            }

            if ( partList.Count > 0 )
            {
                activePart = partList[ 0 ];
                activePartIndex = 0;
                extent = partList[ 0 ].extent;

                for ( var i = 1; i <= partList.Count - 1; i++ )
                {

                    if ( extent.XMin > partList[ i ].extent.XMin )
                    {
                        extent.XMin = partList[ i ].extent.XMin;
                    }
                    if( extent.XMax < partList[ i ].extent.XMax )
                    {
                        extent.XMax = partList[ i ].extent.XMax;
                    }
                    if( extent.YMin > partList[ i ].extent.YMin )
                    {
                        extent.YMin = partList[ i ].extent.YMin;
                    }
                    if( extent.YMax < partList[ i ].extent.YMax )
                    {
                        extent.YMax = partList[ i ].extent.YMax;
                    }
                }

                // Lines only go through self-intersection splitting, and only when _calculateCnt
                // is set. Overlap resolution is never run for lines.
                if ( _calculateCnt )
                {
                    SplitSelfIntersections();
                    _shape.IsFixed = true;
                }
            }
        }

        /// <summary>
        /// Make fix and make clockwise
        /// </summary>
        /// <param name="_topology">parent topology</param>
        public void FixAndOrient(
            DRAROVEL_Topology _topology
        )
        {
            // ForceShapeFixing is forced on so ResolveOverlaps does the full overlap work, then restored to
            // the caller's value.
            bool leaveTolerance = _topology.ForceShapeFixing;
            _topology.ForceShapeFixing = true;

            // Overlaps are resolved before grouping because GroupOuterAndInner relies on the
            // outerPart links and orientation signs that ResolveOverlaps sets.
            ResolveOverlaps(_topology, false);
            GroupOuterAndInner();

            _topology.ForceShapeFixing = leaveTolerance ;
        }

        /// <summary>
        /// Clear all contours
        /// </summary>
        public void ClearParts()
        {
            if ( partList != null )
            {
                // The list is emptied with Clear instead of freeing each part as doDestroy does,
                // and numParts is reset to match.
                partList.Clear();
            }
            numParts = 0;
        }

        /// <summary>
        /// Clear internal raster
        /// </summary>
        public void ClearRaster()
        {
            // Runs from the last part down to the first. With no parts the body never runs.
            var i = numParts - 1;
            if ( i >= 0 )
            {
                do
                {
                    // Dropping the cached segment extents forces MarkSelfIntersection to rebuild them on next use.
                    partList[ i ].segmentExtents = null;
                    i--;
                }
                while ( i != -1 );
            }
        }

        /// <summary>
        /// Convert topology node object to shape
        /// </summary>
        /// <param name="_shape">target shape</param>
        public void ToShape(
            ref DRAROVEL_Shape _shape
        )
        {
            int part;
            int k;
            TopologyPart node;

            // Reading Count also drops parts without a vertex list, as CountVertices does.
            if ( ( _shape == null ) || ( this.Count == 0 ) )  return ;

            // Reset removes the target's old content before the parts are written.
            _shape.Reset();

            for ( var j = 0; j <= numParts - 1; j++ )
            {
                node = partList[ j ];
                _shape.AddPart() ;

                // For polygons the first vertex is written again at the end, restoring the closing
                // point that BuildFromPolygon skipped. Example: a ring of 4 vertices writes 5
                // points.
                if ( _shape.ShapeType == DRAROVEL_ShapeType.Polygon )
                {
                    k = node.vertices.Count - 1;
                    // Points come from sourcePoint3D, so snapped positions from SnapToSegment are
                    // not written back.
                    for ( part = 0; part <= k; part++ )
                    {
                        ( _shape as DRAROVEL_ShapePolygon ).AddPoint3D(
                            node.vertices[part].sourcePoint3D
                        );
                    }

                    ( _shape as DRAROVEL_ShapePolygon ).AddPoint3D(
                        node.vertices[ 0 ].sourcePoint3D
                    );
                }
                else
                {
                    k = node.vertices.Count - 1;
                    for ( part = 0; part <= k; part++ )
                    {
                        // Line parts are written as stored, with no closing point.
                        _shape.AddPoint3D( node.vertices[ part ].sourcePoint3D );
                    }
                }
            }
            // The output is marked fixed, so rebuilding from it does not enter the repair path in
            // BuildFromPolygon unless it is modified again.
            _shape.IsFixed = true;
        }

        /// <summary>
        /// Clear all contour processing data
        /// </summary>
        public void ClearProcessingData()
        {
            // Resets per-vertex marks, codes and links left by crossing searches and
            // classification, so the next combination starts clean. The loop also leaves activePart on
            // the last part.
            if ( partList != null )
            {
                // Iterates over numParts and skips null parts or parts without a vertex list.
                for ( var i = 0; i <= numParts - 1; i++ )
                {
                    activePart = partList[ i ];
                    if (( activePart != null ) &&
                        ( activePart.vertices != null ))
                    {
                        for ( var j = 0; j <= activePart.vertices.Count - 1; j++ )
                        {
                            activePart.vertices[ j ].isShared = false;
                            activePart.vertices[ j ].prevSegmentClass = (TopologySegmentClass) 0 ;
                            activePart.vertices[ j ].nextSegmentClass = (TopologySegmentClass) 0 ;
                            activePart.vertices[ j ].nextShared = null;
                            activePart.vertices[ j ].nodeList = null;
                            activePart.vertices[ j ].outgoingNode = null;
                            activePart.vertices[ j ].incomingNode = null;
                            activePart.vertices[ j ].prevEdge = null;
                            activePart.vertices[ j ].nextEdge = null;
                        }
                    }
                }
            }
        }

        /// Add part to the structure
        public void AddPart(
            TopologyPart _part
        )
        {
            // numParts must stay equal to partList.Count. The first added part becomes the active part.
            partList.Add( _part );
            numParts = numParts + 1;
            if ( partList.Count == 1 )
            {
                activePart = _part;
            }
        }

        /// Delete a part
        public void DeletePart(
            int _part
        )
        {
            partList.RemoveAt( _part );
            numParts = numParts - 1;
        }

        /// <summary>
        /// Snap a vertex to the nearest segment within a distance.
        /// </summary>
        /// <param name="_dot">vertex</param>
        /// <param name="_jle">snapping distance</param>
        /// <returns>True if a segment was found within the distance</returns>
        public bool SnapToSegment(
            TopologyVertex _dot,
            double _jle
        )
        {
            // Snaps _dot onto the closest segment within _jle. position and position3D get the snapped
            // position, while the original sourcePoint and sourcePoint3D are left unchanged.
            DRAROVEL_Line  line1;
            DRAROVEL_Line3D line2;

            TopologyVertex  cur, next;

            DRAROVEL_Extent limits ;
            bool    result2;

            double pointC,  wert9,   alfa;

            TopologyPart part;


            result2         = false;
            // Segments are prefiltered against a square box of half-width _jle around the vertex's
            // source point.
            limits.XMin     = _dot.sourcePoint.X - _jle;
            limits.YMin    = _dot.sourcePoint.Y - _jle;
            limits.XMax     = _dot.sourcePoint.X + _jle;
            limits.YMax    = _dot.sourcePoint.Y + _jle;

            var partCount = partList.Count;
            for ( var j = 0; j <= partCount - 1; j++ )
            {
                part = partList[ j ];
                // Each part is walked through nextVertex from vertices[0]. A ring yields as many
                // segments as vertices, including the closing one. A line stops at its self-linked
                // last vertex.
                cur = part.vertices[ 0 ] ;
                next = cur.nextVertex;

                var pointCount = part.vertices.Count;
                for ( var i = 0; i <= pointCount - 1; i++ )
                {
                    if ( i > 0 )
                    {
                        cur = next;
                        next = cur.nextVertex;

                        if ( (object) cur == (object) next )
                        {
                             break;
                        }
                    }

                    line1.A = cur.sourcePoint;
                    line1.B = next.sourcePoint;
                    line2.A = cur.sourcePoint3D ;
                    line2.B = next.sourcePoint3D ;

                    // Each of these tests rejects a segment whose ends both lie beyond one side of
                    // the box.
                    if (
                        ( ( line1.A.X < limits.XMin ) && ( line1.B.X < limits.XMin ) )
                    )
                        continue;

                    if (
                        ( ( line1.A.X > limits.XMax ) && ( line1.B.X > limits.XMax ) )
                    )
                        continue;

                    if (
                        ( ( line1.A.Y < limits.YMin ) && ( line1.B.Y < limits.YMin ) )
                    )
                        continue;

                    if (
                        ( ( line1.A.Y > limits.YMax ) && ( line1.B.Y > limits.YMax ) )
                    )
                        continue;

                    pointC = GisRennorix.__Global.GisPoint2Point(
                        line1.A,
                        _dot.sourcePoint
                    );

                    // A vertex that coincides with a segment end keeps its source position and
                    // returns true at once, ending the search.
                    if ( pointC == 0 )
                    {
                        _dot.position = _dot.sourcePoint;
                        _dot.position3D = _dot.sourcePoint3D;
                        result2 = true;
                        return result2;
                    }

                    wert9 = GisRennorix.__Global.GisPoint2Point(
                      line1.B,
                      _dot.sourcePoint
                    );
                    if ( wert9 == 0 )
                    {
                        _dot.position = _dot.sourcePoint;
                        _dot.position3D = _dot.sourcePoint3D;
                        result2 = true;
                        return result2;
                    }

                    // dist is what GisLine2Point returns for the segment and the source point.
                    // Only segments within _jle can move the snap position.
                    var dist = GisRennorix.__Global.GisLine2Point(
                        line1.A,
                        line1.B,
                        _dot.sourcePoint
                    );

                    if ( dist <= _jle )
                    {
                        result2 = true;
                        alfa = GisRennorix.__Global.GisPoint2Point(_dot.position, _dot.sourcePoint);
                        // A new candidate wins only if it is closer than the snap already stored
                        // in position. When position still equals sourcePoint, alfa is zero and any candidate is
                        // taken.
                        if ( ( alfa == 0 ) || ( dist < alfa ) )
                        {
                            // When dist is smaller than both end distances, x = √(pointC² − dist²)
                            // is the distance from A along AB to the snap point. Example: A=(0,0),
                            // B=(4,0), source point (1,1): pointC=√2 and dist=1 give x=1 and
                            // temp11=4, so position becomes (1,0).
                            if ( ( dist < pointC ) && ( dist < wert9 ) )
                            {
                                var x = GisRtl.__Global.Sqrt(
                                      GisRtl.__Global.Sqr(pointC) -
                                      GisRtl.__Global.Sqr(dist)
                                );

                                var temp11 = GisRennorix.__Global.GisPoint2Point(line1.A, line1.B);
                                _dot.position.X = line1.A.X +
                                        (line1.B.X - line1.A.X) * x/temp11;

                                _dot.position.Y = line1.A.Y +
                                        (line1.B.Y - line1.A.Y) * x/temp11;

                                // Only X and Y change. Z and M are copied from the source point.
                                _dot.position3D = GisRennorix.__Global.GisPoint3DFrom2D( _dot.position );
                                _dot.position3D.Z = _dot.sourcePoint3D.Z;
                                _dot.position3D.M = _dot.sourcePoint3D.M;

                            } else
                            if ( GisRtl.__Global.Abs( dist - pointC ) < GisRtl.__Global.Abs( dist - wert9 ) )
                            {
                                _dot.position = line1.A;
                                _dot.position3D = GisRennorix.__Global.GisPoint3DFrom2D( _dot.position );

                                _dot.position3D.Z = _dot.sourcePoint3D.Z;
                                _dot.position3D.M = _dot.sourcePoint3D.M;

                            }
                            else
                            {
                                _dot.position = line1.B;
                                _dot.position3D = GisRennorix.__Global.GisPoint3DFrom2D( _dot.position );

                                _dot.position3D.Z = _dot.sourcePoint3D.Z;
                                _dot.position3D.M = _dot.sourcePoint3D.M;
                            }
                        }
                    }
                }
            }

             return result2;
        }

        /// <summary>
        /// Create a new object holding the parts of this and another object.
        /// </summary>
        public TopologyShape CombineWith(
            TopologyShape _topology2
        )
        {
            // The new shape holds the same part objects as both inputs, without copying them or
            // changing their owner.
            var result = new TopologyShape();

            var count = numParts;
            for ( var i = 0; i <= count - 1; i++ )
            {
                result.AddPart( partList[ i ] );
            }

            count = _topology2.GetPartCount();
            for ( var i = 0; i <= count - 1; i++ )
            {
                // Uses _topology2's public accessors, which leaves _topology2's active part on its
                // last part.
                _topology2.SetActivePart( i );
                result.AddPart( ( _topology2.GetActivePart() ) );
            }

            return result;
        }

        /// <summary>
        /// Check if target point is inside the structure
        /// </summary>
        /// <param name="_point">point</param>
        /// <returns>True if point is inside</returns>
        public bool IsInside(
            DRAROVEL_Point _point
        )
        {
            bool result;

            // -1 makes IsInsidePart test all parts together, so holes cancel out their outer
            // rings.
            result = IsInsidePart( _point, -1 ) ;

            return result;
        }

        /// <summary>
        /// Check if target point is inside the specified part
        /// </summary>
        /// <param name="_point">point</param>
        /// <param name="_target">part number or -1 for all parts</param>
        /// <returns>true if inside</returns>
        public bool IsInsidePart(
            DRAROVEL_Point _point,
            int _target
        )
        {
            int j1, j2, sz2;
            TopologyVertex current, nextPoint;
            int cont, temp;
            bool result;

            double x1, y1, x2, y2;

            System.Drawing.Point dev;

            result = false;

            // Points outside the whole extent are rejected before the raster or any part is
            // checked.
            if ( ( _point.Y > extent.YMax ) || ( _point.X > extent.XMax ) ||
                   ( _point.Y < extent.YMin ) || ( _point.X < extent.XMin )
               )
            {
                return result;
            }

            // The raster pre-check runs only after a contour raster was prepared (contourScale is
            // non-zero). Cells outside the 512×512 grid return false.
            if ( contourScale != 0 )
            {
                //if point is outside grid
                dev = ToRasterCell ( _point ) ;
                if ( ( dev.Y >= 512 ) || ( dev.X >= 512 ) ||
                     ( dev.Y < 0 ) || ( dev.X < 0 )
                   )
                {
                     return result;
                }

                // Only the low 24 bits of the cell are compared. One value returns false and
                // another returns true at once. Any other value falls through to the exact test.
                temp = contourPixels[ dev.Y*512+dev.X ] & 0x00FFFFFF ;
                if  ( ( temp ) ==  0x00FFFFFF )
                {
                  return result ;
                }

                if ( temp == 0x00D3D3D3 )
                {
                  result = true;
                  return result;
                }
            }

            // -1 selects all parts. Any other value tests only that part index.
            if ( _target == -1 )
            {
                j1 = 0;
                j2 = numParts - 1;
            }
            else
            {
                j1 = _target;
                j2 = _target;
            }

            for ( ; j1 <= j2; j1++ )
            {
                if ( partList[ j1 ].extent.XMin > _point.X + boundaryTolerance ) continue;

                if ( partList[ j1 ].extent.XMax  < _point.X - boundaryTolerance ) continue;

                if ( partList[ j1 ].extent.YMin > _point.Y + boundaryTolerance ) continue;

                // Counts part edges crossing the horizontal ray from the point toward +X. Example:
                // the square (0,0),(2,0),(2,2),(0,2) with point (1,1): only edge (2,0)-(2,2)
                // crosses, at x=2, so cont is 1.
                sz2 = partList[ j1 ].vertices.Count;
                cont     = 0;

                current    = partList[ j1 ].vertices[ 0 ] ;
                nextPoint  = current.nextVertex;

                for ( var j = 0; j <= sz2 - 1; j++ )
                {
                    if ( j > 0 )
                    {
                        current    = nextPoint;
                        nextPoint  = current.nextVertex;
                    }

                    x1 = current.position.X;
                    y1 = current.position.Y;
                    x2 = nextPoint.position.X;
                    y2 = nextPoint.position.Y;

                    try
                    {
                        // The half-open test (y1 ≤ Y < y2) counts a vertex at the ray's height
                        // only once, and a horizontal edge never passes it.
                        if (
                            (
                              ( ( ( y1<=_point.Y) && ( _point.Y<y2 ) ) ||
                                ( ( y2<=_point.Y) && ( _point.Y<y1) )
                              ) &&
                              ( ( _point.X < ( (x2-x1)* ( _point.Y-y1 )/ (y2-y1) + x1 ) ) )
                            )
                           )
                        {
                            cont++;
                        }
                    }
                    catch( Exception )
                    {
                    }
                }

                // Each part with an odd count flips result. A point inside an outer ring and
                // inside one of its holes flips twice and ends false.
                if ( ( ( cont ) % 2 ) == 1 )
                {
                  result = !result;
                }
            }

            return result;
        }

        /// <summary>
        /// Check if target point is on the boundary of the structure
        /// </summary>
        /// <param name="_point">point</param>
        /// <returns>True if point is on the boundary</returns>
        public bool IsOnBoundary(
            DRAROVEL_Point _point
        )
        {
            bool result;

            // -1 checks every part's boundary, and the first match returns true.
            result = IsOnBoundaryOfPart( _point, -1 ) ;

            return result;
        }

        /// <summary>
        /// Check if target point is on the boundary of the specified part
        /// </summary>
        /// <param name="_point">point</param>
        /// <param name="_target">part number or -1 for all parts</param>
        /// <returns>true if on the boundary</returns>
        public bool IsOnBoundaryOfPart(
            DRAROVEL_Point _point,
            int _target
        )
        {
            int j, sz2, k;
            TopologyVertex    current, nextPoint;
            double dist;
            bool result;
            int temp, temp2;
            System.Drawing.Point dev;

            result = false;

            if ( ( _point.Y > extent.YMax ) || ( _point.X > extent.XMax ) ||
                   ( _point.Y < extent.YMin ) || ( _point.X < extent.XMin )
               )
            {
                return result;
            }

            // With a raster, only a cell whose low 24 bits equal 0x00696969 goes on to the exact
            // distance test. Any other cell returns false.
            if ( contourScale != 0 )
            {
                //if point is outside grid
                dev = ToRasterCellOnBoundary ( _point ) ;
                if ( ( dev.Y >= 512 ) || ( dev.X >= 512 ) ||
                     ( dev.Y < 0 ) || ( dev.X < 0 )
                   )
                {
                     return result;
                }

                temp = contourPixels[ dev.Y*512+dev.X ] & 0x00FFFFFF;
                if ( temp != 0x00696969 )  return result ;
            }

            if ( _target == -1 )
            {
                // search all parts
                k  = 0;
                temp = numParts - 1;
            }
            else
            {
                // search only one part
                k  = _target;
                temp = _target;
            }

            temp2 = temp ;
            for ( ; k <= temp2; k++ )
            {
              //point in extent
              if ( partList[ k ].extent.XMin > _point.X + boundaryTolerance ) continue;
              if ( partList[ k ].extent.XMax < _point.X - boundaryTolerance ) continue;
              if ( partList[ k ].extent.YMin > _point.Y + boundaryTolerance ) continue;
              if ( partList[ k ].extent.YMax < _point.Y - boundaryTolerance ) continue;

              // A ring wraps from its last vertex back to the first. A line stops when a vertex
              // links to itself.
              sz2 = partList[ k ].vertices.Count;

              current    = partList[ k ].vertices[ 0 ] ;
              nextPoint  = current.nextVertex;

              for ( j = 0; j <= sz2 - 1; j++ )
              {
                  if ( j > 0 )
                  {
                      current    = nextPoint;
                      nextPoint  = current.nextVertex;

                      if ( (object) current == (object) nextPoint )
                      {
                         break;
                      }
                  }

                  dist = GisRennorix.__Global.GisLine2Point(
                      current.position,
                      nextPoint.position,
                      _point
                  );

                  // A point within boundaryTolerance of any segment counts as on the boundary.
                  if ( dist <= boundaryTolerance )
                  {
                      result = true;
                      return result;
                  }
              }
            }

            return result;
        }

        /// <summary>
        /// Classify all segments against another structure and count them.
        /// </summary>
        /// <param name="_target">other structure or null</param>
        public void ClassifySegments(
            Object _target
        )
        {
            // Classifies every segment against _target. Codes 3 and 4 come from SharedSameDirection and SharedOppositeDirection when
            // both ends are marked vertices. Otherwise the segment gets 1 when a sample point lies
            // inside _target and 2 when it does not. The counters and flags are reset first, so
            // results cover only this pass.
            TopologySegmentClass r;
            TopologyVertex dt;
            TopologyVertex et;
            TopologyVertex node2;
            DRAROVEL_Point blackPoint;
            bool direction;

            segmentCount = 0;
            sharedCount = 0;
            insideCount = 0;
            outsideCount = 0;

            hasSharedOpposite = false;
            hasSharedSame = false;
            hasInside = false;
            hasOutside = false;
            hasShared = false;

            // Parts are visited through SetActivePart, which leaves the active part on the last
            // one.
            var partCount = GetPartCount();
            for ( var index = 0; index <= partCount - 1; index++ )
            {
                SetActivePart( index );

                dt = GetActivePart().vertices[ 0 ];
                et = dt.nextVertex;

                var pointCount = GetActivePart().vertices.Count;
                for ( var next = 0; next <= pointCount - 1; next++ )
                {
                    if ( next > 0 )
                    {
                        dt = et;
                        et = dt.nextVertex;

                        if ( (object) et == (object) dt )
                        {
                            break;
                        }
                    }

                    // A segment already classified, for example from the other side of a shared
                    // pair, is only counted below and never retested.
                    if ( dt.nextSegmentClass == (TopologySegmentClass) 0 )
                    {
                        direction = false;

                        if ( ( dt.isShared ) && ( et.isShared ) )
                        {
                            // When a shared partner runs in the same direction, this segment and
                            // the partner's segment both get code 3, so the partner is not
                            // classified again when its turn comes.
                            node2 = dt.SharedSameDirection();
                            if ( node2 != null )
                            {
                                dt.nextSegmentClass = (TopologySegmentClass) 3;
                                et.prevSegmentClass = (TopologySegmentClass) 3;

                                node2.nextSegmentClass = (TopologySegmentClass) 3 ;
                                node2.nextVertex.prevSegmentClass = (TopologySegmentClass) 3 ;

                                direction = true;
                            }
                            else
                            {
                                // For the opposite direction the partner's segment is the one
                                // ending at node2, so code 4 is written on node2's previous side.
                                node2 = dt.SharedOppositeDirection();
                                if ( node2 != null )
                                {
                                    dt.nextSegmentClass = (TopologySegmentClass) 4 ;
                                    et.prevSegmentClass = (TopologySegmentClass) 4 ;

                                    node2.prevSegmentClass = (TopologySegmentClass) 4 ;
                                    node2.prevVertex.nextSegmentClass = (TopologySegmentClass) 4 ;

                                    direction = true;
                                }
                            }
                        }

                        // With no target nothing is classified, and segments that are still
                        // unclassified are only counted in segmentCount.
                        if ( _target == null )
                        {
                            direction = true;
                        }

                        if ( !direction )
                        {
                            // An unshared start vertex inherits the previous segment's class. Only
                            // segments after shared vertices need a point-in-polygon test.
                            if ( ( !dt.isShared ) && ( ( dt.prevSegmentClass != (TopologySegmentClass) 0 ) ) )
                            {
                                r = dt.prevSegmentClass;
                            }
                            else
                            {
                                // Choice of sample point: the midpoint of the segment when et has
                                // a shared partner; otherwise the vertex after et, or et itself
                                // when that next vertex has a shared partner.
                                if ( et.nextShared == null )
                                {
                                    node2 = et.nextVertex;

                                    if ( node2.nextShared == null )
                                    {
                                        blackPoint.X = node2.position.X ;
                                        blackPoint.Y = node2.position.Y ;
                                    }
                                    else
                                    {
                                        blackPoint.X = et.position.X ;
                                        blackPoint.Y = et.position.Y ;
                                    }
                                }
                                else
                                {
                                    blackPoint.X = ( dt.position.X + et.position.X ) / 2d ;
                                    blackPoint.Y = ( dt.position.Y + et.position.Y ) / 2d ;
                                }

                                // _target must be a TopologyShape here. The sample is tested
                                // against all of its parts.
                                if ( ( _target as TopologyShape ).IsInside ( blackPoint ) )
                                {
                                    r = (TopologySegmentClass) 1 ;
                                }
                                else
                                {
                                    r = (TopologySegmentClass) 2 ;
                                }
                            }

                            dt.nextSegmentClass = r ;
                            et.prevSegmentClass = r ;
                        }
                    }


                    // Codes 1 and 2 count as inside and outside, and 3 and 4 as shared. A segment
                    // still at code 0 is counted only in segmentCount.
                    switch ( (int)dt.nextSegmentClass )
                    {
                        case 1 :
                        {
                            hasInside = true;
                            insideCount++;
                            break;
                        }
                        case 2 :
                        {
                            hasOutside = true;
                            outsideCount++ ;
                            break;
                        }
                        case 4 :
                        {
                            hasSharedOpposite = true;
                            hasShared = true;
                            sharedCount++ ;
                            break;
                        }
                        case 3 :
                        {
                            hasSharedSame = true;
                            hasShared = true;
                            sharedCount++ ;
                            break;
                        }
                    }

                    segmentCount++ ;
                }
            }

        }

        /// Fast compute Count
        public int CountSegments()
        {
            // Counts segments and caches the total in segmentCount. A ring has as many segments as
            // vertices, and a line has one fewer per part. ClassifySegments also sets segmentCount, and the cached
            // value wins while it is above zero.
            int i, temp0;

            // Example: a polygon with rings of 4 and 5 vertices gives 9 segments, and lines with
            // those counts give 7. A cached value above zero is returned without recounting.
            if ( segmentCount > 0 )
            {
                i = segmentCount;
                return i;
            }

            i = 0;
            if ( isPolygon == true )
            {
                temp0 = 0;
            }
            else
            {
                temp0 = 1;
            }

            for ( var next = 0; next <= numParts - 1; next++ )
            {
                i = i + partList[ next ].vertices.Count - temp0;
            }

            segmentCount = i;
            return i;

        }

        #region Properties
        public bool IsCached()
        {
            return isCached;
        }

        public void SetCached( bool a )
        {
            isCached = a;
        }


        /// <summary>
        /// Get number of parts
        /// </summary>
        /// <returns>number of parts</returns>
        public int GetPartCount()
        {
            return numParts;
        }

        /// <summary>
        /// Get number of points in all parts
        /// </summary>
        /// <returns>number of points</returns>
        public int Count
        {
            get
            {
                var esq = this;
                return esq.CountVertices();
            }
        }

        /// <summary>
        /// Get active part
        /// </summary>
        /// <returns>active part</returns>
        public TopologyPart GetActivePart()
        {
            return activePart;
        }

        /// <summary>
        /// Get active part index
        /// </summary>
        /// <returns>active part index</returns>
        public int GetActivePartIndex()
        {
            return activePartIndex;
        }

        /// <summary>
        /// Set active part
        /// </summary>
        /// <param name="_value">part as index</param>
        public void SetActivePart(
            int _value
        )
        {
            var esq = this ;
            esq.SelectActivePart( _value );
        }

        /// <summary>
        /// Get extent of shape
        /// </summary>
        /// <returns>extent</returns>
        public DRAROVEL_Extent Extent
        {
            get{ return extent; }
        }

        public bool HasShared()
        {
            return hasShared ;
        }

        public bool HasInside()
        {
            return hasInside ;
        }

        public bool HasOutside()
        {
            return hasOutside;
        }

        public int GetSegmentCount()
        {
            return segmentCount;
        }

        public int GetSharedCount()
        {
            return sharedCount;
        }

        public int GetInsideCount()
        {
            return insideCount;
        }

        public int GetOutsideCount()
        {
            return outsideCount;
        }
        #endregion

        #region Private

        /// <summary>
        /// Free an object and clear the reference.
        /// </summary>
        private static void freeObject<T>( ref T _obj ) where T : class
        {
            // FreeObject takes a ref object, so the reference is passed through a local object and
            // cast back. The caller's variable then holds whatever FreeObject left in it.
            object obj = _obj;
            GisRtl.__Global.FreeObject( ref obj );
            _obj = (T)obj;
        }

        /// <summary>
        /// Check if a part is an outer one.
        /// </summary>
        /// <param name="_part">part</param>
        /// <returns>
        /// true if it is an outer part.
        /// </returns>
        internal static bool IsOuterPart( TopologyPart _part )
        {
            TopologyPart node;
            bool result;

            result = false;

            // Counts the outerPart parent chain. Odd depth returns true: a part with a parent that has
            // no parent of its own gives one step, so the result is true.
            for ( node = _part; node.outerPart != null; node = node.outerPart )
            {
                // Example: an island inside a hole inside an outer ring has two steps (island to
                // hole, hole to outer), so the result is false.
                result = !result;
            }

            return result;
        }

        /// <summary>
        /// Cut off the loop marked by a self-intersection into a new part.
        /// </summary>
        internal static TopologyPart CutOffLoop( ref TopologyShape.PartSplitState _d, int _currentpart )
        {
            // Cuts the loop between a marked vertex and its nextShared partner out of the part and into
            // a new part. The relinking and the area split below depend on MarkSelfIntersection having just marked
            // exactly one pair.
            TopologyVertex  second, node, startNode, prev, temp;
            TopologyPart kupa, output;
            int cur;
            double area, originX, originY;

            // Any cut means the structure no longer matches the source points.
            _d.shape.wasFixed=true;

            output   = new TopologyPart();
            kupa = _d.shape.partList[ _currentpart ];

            // Walks forward from vertices[0] to the first vertex with a nextShared partner. cur
            // counts the steps, so it is also that vertex's list index, as long as list order
            // follows the links.
            second   = kupa.vertices[ 0 ];
            cur = 0;
            node = second;
            while ( node.nextShared == null )
            {
              node = node.nextVertex;
              cur = cur + 1;
            }
            startNode = node;

            output.extent.XMin = node.position.X;
            output.extent.YMin = node.position.Y;
            output.extent.XMax = node.position.X;
            output.extent.YMax = node.position.Y;

            area = 0.0;
            originX = node.position.X;
            originY = node.position.Y;

            // Each loop vertex is removed at the same index cur, because the next loop vertex
            // slides into that slot. Example: parent [A,B,X,C,D,Y,E] with X and Y paired gives
            // output [X,C,D] and parent [A,B,Y,E].
            do
            {
                output.vertices.Add( node );

                if ( output.extent.XMin > node.position.X )
                {
                    output.extent.XMin = node.position.X;
                }
                else if ( output.extent.XMax < node.position.X )
                {
                    output.extent.XMax = node.position.X;
                }

                if ( output.extent.YMin > node.position.Y )
                {
                    output.extent.YMin = node.position.Y;
                }
                else if ( output.extent.YMax < node.position.Y )
                {
                    output.extent.YMax = node.position.Y;
                }

                kupa.vertices.RemoveAt( cur );

                node = node.nextVertex;

                // Shoelace sum relative to the loop's first vertex, which keeps the products
                // small. It is the doubled signed area of the cut-off loop, matching the
                // convention used in ClosePolygonRing.
                area = area +
                   ( node.prevVertex.position.X - originX ) * ( node.position.Y - originY ) -
                   ( node.prevVertex.position.Y - originY ) * ( node.position.X - originX ) ;
            }
            while ( (object) node != (object) startNode.nextShared );

            // startNode's marks are cleared together with its partner's.
            startNode.nextShared = null;
            startNode.isShared = false;

            // Both ends of the cut are unmarked, so the next MarkSelfIntersection pass does not find this crossing
            // again.
            node.nextShared = null;
            node.isShared = false;

            // prev is the last vertex of the loop, D in the example. The parent skips the loop by
            // linking startNode's predecessor straight to the partner, B to Y.
            prev = node.prevVertex;
            node.prevVertex = startNode.prevVertex;
            startNode.prevVertex.nextVertex = node;

            // For polygons, the start vertex now closes the cut-off loop, and its area is
            // subtracted from the parent so the parent's doubledArea stays equal to the sum of its parts.
            if ( _d.shape.isPolygon )
            {
                output.doubledArea = area;

                kupa.doubledArea = kupa.doubledArea - area;
                // For a polygon, startNode is linked after prev, closing the cut loop as a ring, D
                // to X.
                startNode.prevVertex = prev;
                prev.nextVertex = startNode;
            }
            else
            {
                // For a line, a copy of startNode becomes the open end of the cut piece and links
                // to itself, as line ends do in BuildFromLine.
                temp = new TopologyVertex();

                temp.sourcePoint = startNode.sourcePoint;
                temp.sourcePoint3D = startNode.sourcePoint3D;
                temp.position = startNode.position;
                temp.position3D = startNode.position3D;
                temp.owner = startNode.owner;
                temp.nextVertex = temp;
                temp.prevVertex = prev;

                prev.nextVertex = temp;

                output.vertices.Add( temp );
            }

            // The parent's extent is rebuilt by walking links from vertices[0] for Count-1 steps,
            // since the cut may have removed its extreme vertices.
            second   = kupa.vertices[ 0 ];
            kupa.extent.XMin = second.position.X;
            kupa.extent.YMin = second.position.Y;
            kupa.extent.XMax = second.position.X;
            kupa.extent.YMax = second.position.Y;

            for ( var i = 1; i <= kupa.vertices.Count - 1; i++ )
            {
                second = second.nextVertex;

                if ( kupa.extent.XMin > second.position.X )
                {
                    kupa.extent.XMin = second.position.X;
                }
                else if ( kupa.extent.XMax < second.position.X )
                {
                    kupa.extent.XMax = second.position.X;
                }

                if ( kupa.extent.YMin > second.position.Y )
                {
                    kupa.extent.YMin = second.position.Y;
                }
                else if (kupa.extent.YMax < second.position.Y)
                {
                    kupa.extent.YMax = second.position.Y;
                }
            }

            return output;
        }

        /// <summary>
        /// Find a self-intersection of a part and mark it with linked vertices.
        /// </summary>
        internal static bool MarkSelfIntersection( ref TopologyShape.PartSplitState _d, int _currentpart )
        {
            // Scans segment pairs of one part for the first self-crossing. Both crossing positions
            // are marked with isShared and linked through nextShared, and the method returns at once, so the
            // caller must call it repeatedly until it returns false.
            TopologyVertex current, other, first, second, start, last;
            // cur is the list index just after current, where a vertex inserted on current's
            // segment goes. n is the index just after other, and target is other's slot in
            // segmentExtents.
            TopologyPart kupa;
            int cur, n, target;
            double dist1, dist2;
            DRAROVEL_Point crossPt = new DRAROVEL_Point();
            bool result = false;

            kupa = _d.shape.partList[ _currentpart ];
            if ( kupa.vertices.Count <= 3 )
            {
                return result;
            }

            // current starts at the first vertex. other starts two segments ahead, so adjacent
            // segments, which always share a vertex, are never tested.
            start = kupa.vertices[ 0 ];
            current = start;
            other = start.nextVertex;

            // A start vertex whose prevVertex points to itself is the first vertex of an open line. The
            // scan then stops before the last vertex instead of wrapping around.
            if ((object) start.prevVertex == (object) start)
            {
                last = kupa.vertices[ kupa.vertices.Count - 1 ];
            }
            else
            {
                last = start;
            }

            cur = 1;
            while ( true )
            {
                other = other.nextVertex;
                n = cur +  2 ;
                target = cur + 1 ;
                do
                {
                    // segmentExtents holds per-segment extents, built lazily with tolerance padding. Anything
                    // that reorders or rewrites vertices must set it to null so it is rebuilt.
                    if ( kupa.segmentExtents == null )
                    {
                        kupa.BuildSegmentExtents( _d.shape.tolerance );
                    }

                    // When current's segment lies wholly to one side of other's padded extent, the
                    // inner scan for this current ends.
                    if (
                         ( current.position.X < kupa.segmentExtents[ target ].XMin ) &&
                         ( current.nextVertex.position.X < kupa.segmentExtents[ target ].XMin )
                       )
                    {
                        break;
                    }

                    if (
                         ( current.position.X > kupa.segmentExtents[ target ].XMax ) &&
                         ( current.nextVertex.position.X > kupa.segmentExtents[ target ].XMax )
                       )
                    {
                        break;
                    }

                    if (
                         ( current.position.Y < kupa.segmentExtents[ target ].YMin ) &&
                         ( current.nextVertex.position.Y < kupa.segmentExtents[ target ].YMin )
                       )
                    {
                        break;
                    }

                    if (
                         ( current.position.Y > kupa.segmentExtents[ target ].YMax ) &&
                         ( current.nextVertex.position.Y > kupa.segmentExtents[ target ].YMax )
                       )
                    {
                        break;
                    }

                    // When other ends at current's start, the two segments are neighbours (for
                    // rings, the last and the first), so they are not tested against each other.
                    if (
                         !(
                            ( current.position.X == other.nextVertex.position.X ) &&
                            ( current.position.Y == other.nextVertex.position.Y )
                          )
                       )
                    {
                        if (
                            _d.shape.IntersectSegments( current, other, ref crossPt )
                        )
                        {
                            result = true;

                            dist1 = GisRennorix.__Global.GisPoint2Point( crossPt, current.position );
                            dist2 = GisRennorix.__Global.GisPoint2Point( crossPt, current.nextVertex.position );
                            // A crossing within tolerance of an end of current is snapped onto that
                            // vertex. This avoids inserting a new vertex that would create a
                            // segment shorter than the tolerance.
                            if ( dist1 <= dist2 )
                            {
                                if ( dist1 < _d.shape.tolerance )
                                {
                                    crossPt = current.position;
                                }
                            }
                            else
                            {
                                if ( dist2 < _d.shape.tolerance )
                                {
                                    crossPt = current.nextVertex.position;
                                }
                            }

                            // An existing vertex at exactly crossPt is marked and reused.
                            // Otherwise a new vertex is linked after current and inserted at cur,
                            // and n moves up one because other's index has shifted.
                            if ( ( current.position.X == crossPt.X ) && ( current.position.Y == crossPt.Y ) )
                            {
                                current.isShared = true;
                                first = current;
                            }
                            else
                            {
                                if ( ( current.nextVertex.position.X == crossPt.X ) &&
                                     ( current.nextVertex.position.Y == crossPt.Y )
                                   )
                                {
                                    current.nextVertex.isShared = true;
                                    first = current.nextVertex;

                                }
                                else
                                {
                                    _d.vertex = new TopologyVertex();

                                    _d.vertex.isShared = true ;
                                    first = _d.vertex;

                                    _d.vertex.sourcePoint = crossPt;
                                    _d.vertex.position = crossPt;

                                    _d.vertex.sourcePoint3D =
                                        GisRennorix.__Global.GisPoint3DFrom2D( crossPt );
                                    _d.vertex.position3D = _d.vertex.sourcePoint3D;
                                    _d.vertex.owner  = _d.shape;

                                    _d.vertex.prevVertex = current;
                                    _d.vertex.nextVertex = current.nextVertex;
                                    current.nextVertex.prevVertex = _d.vertex;
                                    current.nextVertex = _d.vertex;

                                    kupa.vertices.Insert( cur, _d.vertex );

                                    n = n + 1;
                                }
                            }

                            // Same rule for other's segment. A new vertex whose next is the start
                            // vertex is appended, since it belongs after the last list entry.
                            if ( ( other.position.X == crossPt.X ) && ( other.position.Y == crossPt.Y ) )
                            {
                                other.isShared = true ;
                                second = other ;
                            }
                            else
                            {
                                if ( ( other.nextVertex.position.X == crossPt.X ) &&
                                     ( other.nextVertex.position.Y == crossPt.Y )
                                   )
                                {
                                    other.nextVertex.isShared = true ;
                                    second = other.nextVertex ;
                                }
                                else
                                {

                                    _d.vertex = new TopologyVertex();

                                    _d.vertex.isShared = true ;
                                    second = _d.vertex;

                                    _d.vertex.sourcePoint = crossPt;
                                    _d.vertex.position = crossPt;
                                    _d.vertex.sourcePoint3D = GisRennorix.__Global.GisPoint3DFrom2D( crossPt );
                                    _d.vertex.position3D = _d.vertex.sourcePoint3D;
                                    _d.vertex.owner  = _d.shape;

                                    _d.vertex.prevVertex = other;
                                    _d.vertex.nextVertex = other.nextVertex;
                                    other.nextVertex.prevVertex = _d.vertex;
                                    other.nextVertex = _d.vertex;

                                    if ( (object) _d.vertex.nextVertex == (object) start )
                                    {
                                        kupa.vertices.Add( _d.vertex );
                                    }
                                    else
                                    {
                                        kupa.vertices.Insert( n, _d.vertex );
                                    }
                                }
                            }

                            // The two marked vertices are linked to each other. CutOffLoop later walks
                            // from one to the other to cut out the loop between them.
                            first.nextShared = second;
                            second.nextShared = first;

                            return result;
                        }

                        // This second test catches current's start vertex touching the other
                        // segment within tolerance without a proper crossing. A partner vertex is
                        // inserted on the other segment at that position.
                        if ( GisRennorix.__Global.GisLine2Point( other.position, other.nextVertex.position, current.position ) <= _d.shape.tolerance )
                        {
                            // The marked pair shares current's position: current itself and a new
                            // vertex linked after other.
                            result = true;

                            _d.vertex = new TopologyVertex();
                            _d.vertex.isShared = true ;
                            _d.vertex.sourcePoint = current.position;
                            _d.vertex.position = current.position;
                            _d.vertex.sourcePoint3D =
                                GisRennorix.__Global.GisPoint3DFrom2D( current.position );
                            _d.vertex.position3D = _d.vertex.sourcePoint3D;
                            _d.vertex.owner  = _d.shape;

                            _d.vertex.prevVertex = other;
                            _d.vertex.nextVertex = other.nextVertex;
                            other.nextVertex.prevVertex = _d.vertex;
                            other.nextVertex = _d.vertex;

                            _d.vertex.nextShared = current;
                            current.nextShared = _d.vertex;

                            kupa.vertices.Insert( n, _d.vertex );

                            return result;
                        }
                    }

                    // Moves other one segment forward. The inner loop runs while n does not exceed
                    // the vertex count.
                    other = other.nextVertex;
                    n = n + 1;
                    target = target + 1;
                }
                while ( n <= kupa.vertices.Count );

                // Moves current forward and restarts other two segments ahead of it.
                cur = cur + 1;
                current = current.nextVertex;
                other = current.nextVertex;

                // The scan ends when other's segment would end at last, which for rings is the
                // start vertex and for lines the final vertex.
                if ( (object) other.nextVertex == (object) last )
                {
                    break;
                }

                if ( cur > kupa.vertices.Count - 1 )
                {
                    break;
                }
            }

            return result;
        }

        internal static void AddPolygonVertex( ref TopologyShape.PolygonBuildState _d )
        {

            // Appends a polygon vertex, links it after the previous one and grows the part's
            // extent. The ring is closed later by ClosePolygonRing.
            _d.vertex               = new TopologyVertex();
            _d.vertex.sourcePoint       = _d.curpoint2;
            _d.vertex.sourcePoint3D    = _d.curpoint3;
            _d.vertex.position       = _d.curpoint2;
            _d.vertex.position3D    = _d.curpoint3;
            _d.vertex.owner      = _d.shape;

            // else-if is enough here because XMin ≤ XMax always holds, so a point below XMin
            // cannot also lie above XMax.
            if ( _d.shape.activePart.extent.XMin > _d.curpoint2.X )
            {
                _d.shape.activePart.extent.XMin = _d.curpoint2.X;
            }
            else
                if ( _d.shape.activePart.extent.XMax < _d.curpoint2.X )
                {
                    _d.shape.activePart.extent.XMax = _d.curpoint2.X;
                }
            if ( _d.shape.activePart.extent.YMin > _d.curpoint2.Y )
            {
                _d.shape.activePart.extent.YMin = _d.curpoint2.Y;
            }
            else
                if ( _d.shape.activePart.extent.YMax < _d.curpoint2.Y )
                {
                    _d.shape.activePart.extent.YMax = _d.curpoint2.Y;
                }

            _d.shape.activePart.vertices.Add( _d.vertex );

            _d.lastpoint2 = _d.curpoint2;

            // Links the new vertex after the previous one. The ring is left open until
            // ClosePolygonRing links the last vertex back to the first.
            _d.prevvertex.nextVertex = _d.vertex;
            _d.vertex.prevVertex = _d.prevvertex;
            _d.prevvertex = _d.vertex;
        }

        /// <summary>
        /// Closes the ring built by AddPolygonVertex and stores it as a part, unless its area is below LptX.
        /// </summary>
        internal static void ClosePolygonRing( ref TopologyShape.PolygonBuildState _d )
        {
            // Links the last vertex to the first in both directions, making the part a closed
            // ring.
            _d.vertex = _d.shape.activePart.vertices[ _d.shape.activePart.vertices.Count - 1 ];
            _d.firstvertex.prevVertex = _d.vertex;
            _d.vertex.nextVertex = _d.firstvertex;

            TopologyVertex first = _d.firstvertex;
            TopologyVertex second ;
            // Shoelace terms are taken relative to the first vertex, and terms that touch it are
            // zero. Example: square (0,0),(2,0),(2,2),(0,2) gives 4 + 4 + 0 = 8, twice the area of
            // 4, positive for counter-clockwise order.
            var originX = first.sourcePoint.X;
            var originY = first.sourcePoint.Y;

            first = first.nextVertex;
            second = first.nextVertex;

            _d.area2 = 0 ;
            for (;;)
            {
                _d.area2 = _d.area2 +
                  (first.sourcePoint.X - originX) * (second.sourcePoint.Y - originY) -
                  (first.sourcePoint.Y - originY) * (second.sourcePoint.X - originX);

                // The loop ends after the pair whose second vertex is the first vertex, so every
                // other edge is counted once.
                if( (object) second == (object) _d.firstvertex) break;

                first  = second;
                second = first.nextVertex;
            }

            // A ring whose absolute doubled area is below LptX is freed and never added to
            // partList.
            if ( GisRtl.__Global.Abs(_d.area2) < _d._topology.LptX )
            {
                freeObject( ref _d.shape.activePart );
                return;
            }

            _d.shape.activePart.doubledArea = _d.area2;
            _d.shape.activePart.outerPart = null;

            _d.shape.partList.Add( _d.shape.activePart );
            // sourceIndex is the part's position among kept parts, and numParts grows with it.
            _d.shape.activePart.sourceIndex = _d.shape.numParts;
            _d.shape.numParts = _d.shape.numParts + 1;
        }

        internal static void AddLineVertex( ref TopologyShape.LineBuildState _d )
        {
            // The new point is copied into curpoint3, and its 2D form into curpoint2.
            _d.curpoint3 = _d.ncurpoint3;

            _d.ncurpoint2.X = _d.ncurpoint3.X ;
            _d.ncurpoint2.Y = _d.ncurpoint3.Y ;

            _d.curpoint2 = _d.ncurpoint2;

            // Once two vertices exist, a point within grid09 of the second-to-last kept point is
            // dropped. blastpoint2 is read only then, after AddLineVertex has set it.
            if ( _d.shape.activePart.vertices.Count > 1 )
            {
                _d.dist = GisRennorix.__Global.GisPoint2Point(
                    _d.curpoint2,
                    _d.blastpoint2
                );

                if ( _d.dist < _d.grid09 )
                {
                    return;
                }
            }

            // A point within grid09 of the last kept point is dropped as well.
            _d.dist = GisRennorix.__Global.GisPoint2Point(
                _d.curpoint2,
                _d.lastpoint2
            );
            if ( _d.dist < _d.grid09 )  return;

            _d.vertex = new TopologyVertex();

            _d.vertex.sourcePoint = _d.ncurpoint2;
            _d.vertex.sourcePoint3D = _d.ncurpoint3;
            _d.vertex.position = _d.curpoint2;
            _d.vertex.position3D = _d.curpoint3;
            _d.vertex.owner = _d.shape;

            if ( _d.shape.activePart.extent.XMin > _d.curpoint2.X )
            {
                _d.shape.activePart.extent.XMin = _d.curpoint2.X;
            }
            else if ( _d.shape.activePart.extent.XMax < _d.curpoint2.X )
            {
                _d.shape.activePart.extent.XMax = _d.curpoint2.X;
            }
            if ( _d.shape.activePart.extent.YMin > _d.curpoint2.Y )
            {
                _d.shape.activePart.extent.YMin = _d.curpoint2.Y;
            }
            else if ( _d.shape.activePart.extent.YMax < _d.curpoint2.Y )
            {
                _d.shape.activePart.extent.YMax = _d.curpoint2.Y;
            }

            _d.shape.activePart.vertices.Add( _d.vertex );

            // The two-point history moves one step so the next call can compare with both of the
            // latest kept points.
            _d.blastpoint2 = _d.lastpoint2;
            _d.lastpoint2 = _d.curpoint2;

            _d.blastpoint3 = _d.lastpoint3;
            _d.lastpoint3 = _d.curpoint3;

            // Links the new vertex after the previous one. BuildFromLine sets the self-links at
            // both ends.
            _d.prevvertex.nextVertex = _d.vertex;
            _d.vertex.prevVertex = _d.prevvertex;
            _d.prevvertex = _d.vertex;
        }

        /// <summary>
        /// Maps a map point to a raster cell. Y is inverted because rasterOrigin is the top edge. Example:
        /// rasterOrigin = (100,200), contourScale = 2, contourOffset = (0,0), point (110,195) gives cell (20,10).
        /// </summary>
        internal System.Drawing.Point ToRasterCell(
            DRAROVEL_Point _point
        )
        {
            var result = new System.Drawing.Point();
            result.X = (int)( GisRtl.__Global.RoundS( ( _point.X - rasterOrigin.X ) * contourScale ) + contourOffset.X );
            result.Y = (int)( GisRtl.__Global.RoundS( ( rasterOrigin.Y - _point.Y ) * contourScale ) + contourOffset.Y );
            return result;
        }

        /// <summary>
        /// Uses the same mapping as ToRasterCell. IsOnBoundaryOfPart calls it before its raster
        /// lookup.
        /// </summary>
        internal System.Drawing.Point ToRasterCellOnBoundary(
            DRAROVEL_Point _point
        )
        {
            var result = new System.Drawing.Point();
            result.X = (int)( GisRtl.__Global.RoundS( ( _point.X - rasterOrigin.X ) * contourScale ) + contourOffset.X );
            result.Y = (int)( GisRtl.__Global.RoundS( ( rasterOrigin.Y - _point.Y ) * contourScale ) + contourOffset.Y );
            return result;
        }
        #endregion

       /// <summary>
       /// Internal structures
       /// </summary>
        internal struct PartSplitState
        {
            /// <summary>
            /// The shape being split and the last vertex MarkSelfIntersection created, shared by
            /// ref between MarkSelfIntersection and CutOffLoop.
            /// </summary>
            public TopologyShape shape;
            public TopologyVertex vertex;
        }

        /// <summary>
        /// Point history for BuildFromLine: n-prefixed fields hold the incoming point, cur- the
        /// accepted copy, and last- and blast- the last and second-to-last kept points.
        /// </summary>
        internal struct LineBuildState
        {
            public DRAROVEL_Point3D curpoint3;
            public DRAROVEL_Point3D ncurpoint3;
            public DRAROVEL_Point ncurpoint2;

            public DRAROVEL_Point curpoint2;

            public TopologyShape shape;

            public double dist;
            public DRAROVEL_Point blastpoint2;

            public double grid09;
            public DRAROVEL_Point lastpoint2;

            public TopologyVertex vertex;
            public DRAROVEL_Point3D blastpoint3;
            public DRAROVEL_Point3D lastpoint3;

            public TopologyVertex prevvertex;
        }

        /// <summary>
        /// State for BuildFromPolygon: the last kept point for the distance filter, the ring's
        /// first and previous vertices for linking, and area2 from ClosePolygonRing.
        /// </summary>
        internal struct PolygonBuildState
        {
            public TopologyVertex vertex;
            public DRAROVEL_Point curpoint2;
            public DRAROVEL_Point3D curpoint3;
            public TopologyShape shape;
            public DRAROVEL_Point lastpoint2;
            public TopologyVertex prevvertex;
            public TopologyVertex firstvertex;
            public double area2;
            public DRAROVEL_Topology _topology;
        }
    }
#pragma warning restore 1591
}
