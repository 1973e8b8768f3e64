/*
 * Removes loops and self-crossings from arcs and polygons, runs binary set operations on shapes,
 * unions a whole list of shapes, and builds convex or concave hulls. The Union, Intersection,
 * Difference and SymmetricalDifference overloads all go through Combine. Combine settles null
 * operands, locks both shapes at projection level when they share a layer or EPSG code, and then
 * chooses a combiner from the pair of shape types. UnionOnList merges its list in rounds of pairs:
 * polygons through OverlayPolygons on TopologyShape containers, other types through Combine.
 * During a run it shares FProgressPos, FProgressMax, FProgressPending and FAbort with FBusyEvent
 * handlers. Each hull method builds, uses and frees its own T_hullBuilder.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Resources;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Works through the shape one part at a time, using a working array. It first cuts
        /// point-to-point loops, then cuts self-crossings, then writes the part back without its
        /// tail: tailCnt 2 drops a polygon part's last point, and tailCnt 1 keeps every arc point.
        /// With _returnnewobj true, the input is only read and a new shape with the same type,
        /// layer and dimension is returned. With false, the input is copied, reset and rebuilt, and
        /// the input itself is returned. Other shape types throw, and so does a result with no
        /// parts left.
        /// </summary>
        public DRAROVEL_Shape FindAndDeleteLoops(DRAROVEL_Shape _shp, bool _returnnewobj)
        {
            // Holds the current part's points (ptarray), their count (ptno) and the crossing point
            // that GisGetLinesCrossing fills in. The same value is reused for every part, and
            // CompactPoints edits it through ref.
            DRAROVEL_Topology.DeleteLoopsState loopData = default(DRAROVEL_Topology.DeleteLoopsState);
            int partIdx;
            int ptIdx;
            int addIdx;
            int tailCnt;
            int nextIdx;
            bool hasParts;
            DRAROVEL_Line segA;
            DRAROVEL_Line segB;
            DRAROVEL_Shape srcShp;
            DRAROVEL_Shape dstShp;
            DRAROVEL_Topology.DeleteLoopsState emptyData; emptyData = default(DRAROVEL_Topology.DeleteLoopsState);
            loopData = emptyData;
            DRAROVEL_Shape result = null;


            // The type is checked before anything is created or reset, so a rejected shape is left
            // exactly as it was.
            if ((_shp.ShapeType != DRAROVEL_ShapeType.Arc) && (_shp.ShapeType != DRAROVEL_ShapeType.Polygon))
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_WRONGSHAPE),"",0);
            }
            // tailCnt is set in both branches, to 2 for polygons and 1 for arcs. It is how far
            // from the end of a part the loop scan and the write-back stop.
            if (_returnnewobj)
            {
                if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    result = new DRAROVEL_ShapePolygon(null, null, false, 0, _shp.Layer, _shp.Dimension);
                    tailCnt = 2;
                }
                else
                {
                    result = new DRAROVEL_ShapeArc(null, null, false, 0, _shp.Layer, _shp.Dimension);
                    tailCnt = 1;
                }
                srcShp = _shp;
                dstShp = result;
            }
            else
            {
                result = _shp;
                // The copy has to be taken before Reset, because Reset empties _shp and every
                // point of the rebuilt shape is read from this copy. The copy is freed after the
                // loop.
                srcShp = _shp.CreateCopy() ;
                _shp.Reset();
                dstShp = _shp;
                if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    tailCnt = 2;
                }
                else
                {
                    tailCnt = 1;
                }
            }
            // hasParts becomes true once any part is written out, and after the loop it decides
            // whether the empty-result exception is thrown.
            hasParts = false;

            int LPR0 = (int)(srcShp.GetNumParts() - 1) ;
            for( partIdx = 0 ; partIdx <= LPR0 ; partIdx++ )
            {
                // Each part is copied into loopData.ptarray, so CompactPoints can cut points out without
                // touching the source shape.
                loopData.ptno = srcShp.GetPartSize(partIdx);
                // Resize keeps one array across all parts and only changes its length to this
                // part's size. Every slot up to ptno is then overwritten.
                System.Array.Resize<DRAROVEL_Point>(ref loopData.ptarray, loopData.ptno);
                int LPR1 = (int)(loopData.ptno - 1) ;
                for( ptIdx = 0 ; ptIdx <= LPR1 ; ptIdx++ )
                {
                    loopData.ptarray[ptIdx] = srcShp.GetPoint(partIdx, ptIdx);
                }
                ptIdx = 0;
                // First pass: nextIdx starts at ptIdx + 2, so the direct neighbour is never
                // compared. The bound reads loopData.ptno on every test, so it follows the part as
                // CompactPoints shortens it. Example: a polygon part of 6 points with ptIdx 0
                // compares nextIdx 2 to 4, and tailCnt 2 leaves out the last point.
                do
                {
                    nextIdx = ptIdx + 2;
                    for (; nextIdx <= (loopData.ptno - tailCnt); )
                    {
                        // A later point within FTolerance of the current one closes a loop. CompactPoints cuts
                        // the points between them, and the scan of this point starts over.
                        if (__Global.GisPoint2Point(loopData.ptarray[ptIdx], loopData.ptarray[nextIdx])<=FTolerance)
                        {
                            CompactPoints(ref loopData,ptIdx, nextIdx + 1, false);
                            // Setting ptIdx + 1 here, plus the increment below, brings nextIdx
                            // back to ptIdx + 2, so the shortened part is scanned again from the
                            // start for this point.
                            nextIdx = ptIdx + 1;
                        }
                        nextIdx++;
                    }
                    ptIdx++;
                }while(!(ptIdx > (loopData.ptno - tailCnt)));
                // Second pass: the segment from ptIdx to ptIdx + 1 is tested against each later
                // segment from nextIdx to nextIdx + 1, starting at ptIdx + 2, so the segment
                // sharing its end vertex is skipped. The bound ptno - 2 keeps nextIdx + 1 inside
                // the array and does not use tailCnt, so polygons and arcs are scanned over the
                // same segments.
                ptIdx = 0;
                do
                {
                    nextIdx = ptIdx + 2;
                    segA.A = loopData.ptarray[ptIdx];
                    segA.B = loopData.ptarray[ptIdx + 1];
                    // segB is read from ptarray on every step, so after a cut it picks up the
                    // shifted points.
                    for (; nextIdx <= (loopData.ptno - 2); )
                    {
                        segB.A = loopData.ptarray[nextIdx];
                        segB.B = loopData.ptarray[nextIdx + 1];
                        // This is an exact coordinate test, not one within FTolerance. When a
                        // later segment ends on segA's start, the rest of the scan for this segA
                        // is dropped. In a ring whose last point repeats point 0, segment 0
                        // therefore stops at the closing segment.
                        if ((segA.A.X == segB.B.X) && (segA.A.Y == segB.B.Y))
                        {
                            break;
                        } else if (__Global.GisGetLinesCrossing(segA, segB, ref loopData.crosspt))
                        {
                            // The true flag has CompactPoints use loopData.crosspt for the cut. The current
                            // segment then ends at the crossing, and the scan starts again against
                            // the new segment.
                            CompactPoints(ref loopData,ptIdx, nextIdx + 1, true);
                            nextIdx = ptIdx + 1;
                            // segA.A stays where it was and only the end moves to the crossing, so
                            // the tests that follow use the shortened segment.
                            segA.B = loopData.crosspt;
                        }
                        nextIdx++;
                    }
                    // The segment loop ends once ptIdx passes ptno - 2, with ptno read again after
                    // every cut.
                    ptIdx++;
                }while (!(ptIdx > (loopData.ptno - 2)));
                // A polygon part is kept when ptno - 2 > 1, that is with 4 or more points, and
                // ptno - 1 of them (at least 3) are written. An arc part is kept when ptno - 1 >
                // 0, that is with 2 or more points, and all of them are written. Example: a
                // polygon part cut down to 3 points gives 3 - 2 = 1 and is dropped.
                if ((((_shp.ShapeType == DRAROVEL_ShapeType.Polygon) && (loopData.ptno - tailCnt) > 1)) || ((_shp.ShapeType == DRAROVEL_ShapeType.Arc) && (loopData.ptno - tailCnt) > 0))
                {
                    dstShp.AddPart();

                    int LPR2 = (int)(loopData.ptno - tailCnt) ;
                    // Indices 0 to ptno - tailCnt are written, so a polygon part loses its last
                    // array point and an arc part keeps every point.
                    for( addIdx = 0 ; addIdx <= LPR2 ; addIdx++ )
                    {
                        dstShp.AddPoint(loopData.ptarray[addIdx]);
                    }
                    hasParts = true;
                }
            }
            // The working array is released once all parts are done.
            loopData.ptarray = null;
            object obj;
            if (!_returnnewobj)
            {
                // Only the in-place mode owns a copy. In the other mode srcShp is the caller's
                // shape, and it is not freed.
                obj = srcShp;LorlaRel.RTL.__Global.FreeObject(ref obj);srcShp = (DRAROVEL_Shape)obj;
            }
            // In the in-place mode _shp has already been reset, so when the exception is thrown it
            // holds none of its former parts. In the new-object mode the empty result is freed
            // first, so the caller never receives it.
            if (!hasParts)
            {
                if (_returnnewobj)
                {
                     obj = result;LorlaRel.RTL.__Global.FreeObject(ref obj);result = (DRAROVEL_Shape)obj;
                }
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_TOPOLOGY_EMPTYAFTERFIX),"",0);
            }
            return result;
        }

        /// <summary>
        /// Same as Combine with _fixshape false, so no operand is passed to FixShape.
        /// </summary>
        public DRAROVEL_Shape Combine(
                                   DRAROVEL_Shape _shpA,
                                   DRAROVEL_Shape _shpB,
                                   DRAROVEL_TopologyCombineType _operation
                                 )
         {

             return Combine(_shpA, _shpB, _operation, false);
         }

        /// <summary>
        /// Null operands are handled first. Both null gives null. A null A gives B's CreateCopy,
        /// taken through an as DRAROVEL_ShapePolygon cast, for Union and SymmetricalDifference, and
        /// null otherwise. A null B gives A's copy, through the same cast, for every operation
        /// except Intersection. Otherwise the pair of shape types chooses the combiner, a type with
        /// no case gives null, and _fixshape only ever sends polygon operands to FixShape.
        /// </summary>
        public DRAROVEL_Shape Combine(
                                   DRAROVEL_Shape _shpA,
                                   DRAROVEL_Shape _shpB,
                                   DRAROVEL_TopologyCombineType _operation,
                                   bool _fixshape
                                 )
        {
            // state carries the two operands and this topology. When projection locking happens,
            // it also carries both operands' earlier lock levels for RestoreLocks.
            DRAROVEL_Topology.CombineState state;
            DRAROVEL_Topology.CombineState emptyState;
            emptyState = default(DRAROVEL_Topology.CombineState);
            state = emptyState;
            state._shpA = _shpA;
            state._shpB = _shpB;
            state.topology = this;
            DRAROVEL_Shape result = null;
            if (state._shpA == null)
            {
                if (state._shpB != null)
                {
                    if ((_operation == DRAROVEL_TopologyCombineType.Union) || (_operation == DRAROVEL_TopologyCombineType.SymmetricalDifference))
                    {
                        result = state._shpB.CreateCopy() as DRAROVEL_ShapePolygon;
                    }
                }
                return result;
            }
            if (state._shpB == null)
            {
                if (_operation != DRAROVEL_TopologyCombineType.Intersection)
                {
                    result = state._shpA.CreateCopy() as DRAROVEL_ShapePolygon;
                }
                return result;
            }
            // Shapes on the same layer, or on layers with the same EPSG code, are locked at
            // projection level so both are read in one coordinate system. The earlier lock levels
            // are saved in state, and RestoreLocks restores them on every return path below.
            if ((state._shpA.Layer != null) && (state._shpB.Layer != null ))
            {
                // Both layers are known to be non-null here, and the EPSG test reads the CS of
                // each one. Shapes on different layers with different EPSG codes are not locked
                // and are combined as they are.
                if ((state._shpA.Layer == state._shpB.Layer)
                    || (state._shpA.Layer.CS.EPSG == state._shpB.Layer.CS.EPSG))
                {
                    // FProjectionLocked is an instance field, and every exit of the switch checks
                    // it before calling RestoreLocks. Both LockLevel values are read before Lock
                    // changes them.
                    FProjectionLocked = true;
                    state.llevel_a = state._shpA.LockLevel;
                    state.llevel_b = state._shpB.LockLevel;
                    state._shpA.Lock(DRAROVEL_Lock.Projection);
                    state._shpB.Lock(DRAROVEL_Lock.Projection);
                }
            }
            switch (state._shpA.ShapeType)
            {
                case DRAROVEL_ShapeType.Polygon:
                    {
                        // A polygon A is passed to FixShape before B's type is looked at, so this
                        // happens even when the pair then falls to a default branch.
                        if (_fixshape)
                            FixShape(state._shpA);
                        switch (state._shpB.ShapeType)
                        {
                            case DRAROVEL_ShapeType.Polygon:
                                {
                                    if (_fixshape)
                                        FixShape(state._shpB);
                                    // _operation goes to CombinePolygons unchanged.
                                    result = CombinePolygons(state._shpA as DRAROVEL_ShapePolygon, state._shpB as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Arc:
                                {
                                    // Polygon first with arc second is handled only for
                                    // Intersection, and any other operation leaves result null.
                                    // The reverse order, arc first, passes every operation to
                                    // ClipArcByPolygon.
                                    if (_operation == DRAROVEL_TopologyCombineType.Intersection)
                                    {
                                        result = ClipArcByPolygon(state._shpB as DRAROVEL_ShapeArc, state._shpA as DRAROVEL_ShapePolygon, _operation);
                                    }
                                }
                                break;
                            case DRAROVEL_ShapeType.MultiPoint:
                                {
                                    // Point and multipoint operands are always passed first to
                                    // CombinePointPolygon and CombinePointArc, whichever side of the call they came from.
                                    result = CombinePointPolygon(state._shpB as DRAROVEL_ShapePoint, state._shpA as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Point:
                                {
                                    result = CombinePointPolygon(state._shpB as DRAROVEL_ShapePoint, state._shpA as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            default:
                                {
                                    // A B type with no case here restores the locks and returns
                                    // null. The same holds in each default branch below.
                                    if (FProjectionLocked)
                                        RestoreLocks(ref state);
                                    return result;
                                }
                        }
                    }
                    break;
                case DRAROVEL_ShapeType.Arc:
                    {
                        switch (state._shpB.ShapeType)
                        {
                            case DRAROVEL_ShapeType.Polygon:
                                {
                                    if (_fixshape)
                                        FixShape(state._shpB);
                                    result = ClipArcByPolygon(state._shpA as DRAROVEL_ShapeArc, state._shpB as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Arc:
                                {
                                    // Arc with arc goes to CombineArcs. Both arc/polygon orders
                                    // pass the arc first to ClipArcByPolygon.
                                    result = CombineArcs(state._shpA as DRAROVEL_ShapeArc, state._shpB as DRAROVEL_ShapeArc, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.MultiPoint:
                                {
                                    result = CombinePointArc(state._shpB as DRAROVEL_ShapePoint, state._shpA as DRAROVEL_ShapeArc, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Point:
                                {
                                    result = CombinePointArc(state._shpB as DRAROVEL_ShapePoint, state._shpA as DRAROVEL_ShapeArc, _operation);
                                }
                                break;
                            default:
                                {
                                    if (FProjectionLocked)
                                        RestoreLocks(ref state);
                                    return result;
                                }
                        }
                    }
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    {
                        switch (state._shpB.ShapeType)
                        {
                            case DRAROVEL_ShapeType.Polygon:
                                {
                                    if (_fixshape)
                                        FixShape(state._shpB);
                                    result = CombinePointPolygon(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Arc:
                                {
                                    result = CombinePointArc(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapeArc, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.MultiPoint:
                                {
                                    // Only a multipoint paired with a multipoint reaches
                                    // CombineMultiPoints. A multipoint against a single point
                                    // never does.
                                    result = CombineMultiPoints(state._shpA as DRAROVEL_ShapeMultiPoint, state._shpB as DRAROVEL_ShapeMultiPoint, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Point:
                                {
                                    // A multipoint minus a point uses its own routine. All other
                                    // operations pass the point first to CombinePointMultiPoint, as the
                                    // point/multipoint case does.
                                    if (_operation == DRAROVEL_TopologyCombineType.Difference)
                                    {
                                        result = SubtractPoint(state._shpA as DRAROVEL_ShapeMultiPoint, state._shpB as DRAROVEL_ShapePoint);
                                    }
                                    else
                                    {
                                        result = CombinePointMultiPoint(state._shpB as DRAROVEL_ShapePoint, state._shpA as DRAROVEL_ShapeMultiPoint, _operation);
                                    }
                                }
                                break;
                            default:
                                {
                                    if (FProjectionLocked)
                                        RestoreLocks(ref state);
                                    return result;
                                }
                        }
                    }
                    break;
                case DRAROVEL_ShapeType.Point:
                    {
                        switch (state._shpB.ShapeType)
                        {
                            case DRAROVEL_ShapeType.Polygon:
                                {
                                    if (_fixshape)
                                        FixShape(state._shpB);
                                    result = CombinePointPolygon(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapePolygon, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Arc:
                                {
                                    result = CombinePointArc(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapeArc, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.MultiPoint:
                                {
                                    result = CombinePointMultiPoint(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapeMultiPoint, _operation);
                                }
                                break;
                            case DRAROVEL_ShapeType.Point:
                                {
                                    // Two single points go to CombinePoints with the operation
                                    // unchanged.
                                    result = CombinePoints(state._shpA as DRAROVEL_ShapePoint, state._shpB as DRAROVEL_ShapePoint, _operation);
                                }
                                break;
                            default:
                                {
                                    if (FProjectionLocked)
                                        RestoreLocks(ref state);
                                    return result;
                                }
                        }
                    }
                    break;
                default:
                    {
                        if (FProjectionLocked)
                            RestoreLocks(ref state);
                        return result;
                    }
            }
            // Normal exit after any handled pair. Locks are restored here, not inside the cases.
            if (FProjectionLocked)
                RestoreLocks(ref state);
            return result;
        }

        /// <summary>
        /// Union with _fixshape false.
        /// </summary>
        public DRAROVEL_Shape Union(
                                DRAROVEL_Shape _shpA,
                                DRAROVEL_Shape _shpB
                               )
        {


            return Union(_shpA, _shpB, false);
        }

        /// <summary>
        /// Union through Combine. Both operands null give null. With one null operand, the result
        /// comes from the other one, by Combine's null rules for Union.
        /// </summary>
        public DRAROVEL_Shape Union(
                                DRAROVEL_Shape _shpA,
                                DRAROVEL_Shape _shpB,
                                bool _fixshape
                               )
        {


            return Combine(_shpA, _shpB, DRAROVEL_TopologyCombineType.Union, _fixshape);
        }

        /// <summary>
        /// UnionOnList with _fixshape false, which is passed on to every TopologyShape on the
        /// polygon path.
        /// </summary>
        public DRAROVEL_Shape UnionOnList(
                                     DRAROVEL_ShapeList _shpList
                                    )
        {


            return UnionOnList(_shpList, false);
        }

        /// <summary>
        /// Unions all shapes in the list pairwise, level by level, like a tournament tree,
        /// reporting progress through FBusyEvent. The first shape's type picks the branch: polygons go
        /// through global::Internal.TopologyShape containers, all other types through Combine. Returns null for an
        /// empty list, for all zero-area polygons, or on abort.
        /// </summary>
        public DRAROVEL_Shape UnionOnList(
                             DRAROVEL_ShapeList _shpList,
                             bool _fixshape
                            )
        {
            // state holds this topology, the input list, and the working lists that FreeUnionLists
            // releases when a run is aborted.
            DRAROVEL_Topology.UnionOnListState state;
            int pairCnt;
            int pos;
            int idx;
            global::Internal.TopologyShape cntrA;
            global::Internal.TopologyShape cntrB;
            global::Internal.TopologyShape cntrRes;
            global::Internal.TopologyShape cntrOdd;
            DRAROVEL_Shape shpA;
            DRAROVEL_Shape shpB;
            DRAROVEL_Shape shpOdd;
            LorlaRel.RTL.TList<object> tmpList;
            DRAROVEL_Shape shpCopy;
            bool busy;
            int steps;
            int done;
            int startPos;
            int total;
            int levelPos;
            int pending;
            LorlaRel.RTL.TList<DRAROVEL_Shape> polys;
            DRAROVEL_BusyEventArgs args;
            DRAROVEL_Topology.UnionOnListState emptyState;
            object FreeObj;
            emptyState = default(DRAROVEL_Topology.UnionOnListState);
            state = emptyState;
            state.topology = this;
            state._shpList = _shpList;
            DRAROVEL_Shape result = null;
            // An empty list returns null at once, with no busy event and no change to the progress
            // fields.
            if (state._shpList.Count > 0)
            {
                // busy records that a handler was attached at the start. The non-polygon path
                // reports progress through it.
                busy = false;
                // Progress is counted in about log2(n) units per merge. For 10 shapes steps = 3,
                // so FProgressPos moves up by one every three merges.
                steps = (int)(LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Log2((double)(state._shpList.Count))));
                done = 0;
                // startPos is the progress position on entry, and every later position in this run
                // is an offset from it.
                startPos = FProgressPos;
                // A nonzero FProgressPending is progress left over from an enclosing run. This run then uses
                // that amount as its total and does not reset FProgressMax or FProgressPos.
                pending = FProgressPending;
                if (FProgressPending == 0 )
                {
                    FProgressMax  = state._shpList.Count ;
                    total = FProgressMax;
                    FProgressPos = 0;
                } else {
                    // The inherited amount is cleared here, so it is used only once.
                    FProgressPending = 0;
                    total = pending;
                }
                // Without a handler, busy and FReportBusy stay false, so the abort checks and
                // progress updates below are skipped.
                if (FBusyEvent != null )
                {
                    busy = true;
                    FProgressPending = 0;
                    // The first event passes the current abort flag, and the flag is cleared
                    // afterwards. The lists are set to null so FreeUnionLists has nothing stale to free if
                    // the run is aborted early.
                    FBusyEvent(this, new DRAROVEL_BusyEventArgs(FProgressPos, FProgressMax, FAbort));
                    FAbort = false;
                    state.cntrList = null;
                    state.cntr2List = null;
                    state.rl = null;
                }
                // The first shape decides the path for the whole list. The polygon path casts
                // every entry to DRAROVEL_ShapePolygon.
                if (state._shpList[0].ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    polys = new LorlaRel.RTL.TList<DRAROVEL_Shape>();

                    int LPR3 = (int)(state._shpList.Count - 1) ;
                    for( idx = 0 ; idx <= LPR3 ; idx++ )
                    {
                        // Entries whose Area() is exactly 0 are skipped and never enter any
                        // overlay. If every entry is skipped, polys is freed and the run returns
                        // null.
                        if ((state._shpList[idx] as DRAROVEL_ShapePolygon).Area() != 0)
                        {
                            polys.Add(state._shpList[idx]);
                        }
                    }
                    if (polys.Count == 0)
                    {
                        FreeObj = polys;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);polys = (LorlaRel.RTL.TList<DRAROVEL_Shape>)FreeObj;
                        return result;
                    }
                    // The order given by CompareShapesByAreaDesc (largest area first) decides
                    // which polygons are paired at the first level and which one is polys[0],
                    // whose copy later carries the result's attributes.
                    polys.Sort(new System.Comparison<DRAROVEL_Shape>(__Global.CompareShapesByAreaDesc));
                    // From here on, the polygon path checks FReportBusy rather than busy before
                    // abort checks and progress updates.
                    FReportBusy = busy;
                    FShapeB = null;
                    PickLargestShape(ref state);
                    FreeGraphs();
                    state.cntrList = new LorlaRel.RTL.TList<object>();
                    // With 8 or more polygons, a second list merges first-level results two at a
                    // time as they appear. Example with 10 polygons: there are 5 pair unions.
                    // Results 1 and 2 merge, results 3 and 4 merge, and result 5 waits in
                    // cntrList, leaving 3 containers for the rounds below.
                    if (polys.Count >= 8)
                        state.cntr2List = new LorlaRel.RTL.TList<object>();
                    else
                        state.cntr2List = null;

                    // pairCnt counts whole pairs only. For an odd count, the last polygon, which
                    // is the smallest after the sort, is handled after this loop.
                    pairCnt = polys.Count / 2;
                    int LPR4 = (int)(pairCnt - 1) ;
                    for( idx = 0 ; idx <= LPR4 ; idx++ )
                    {

                        // Each polygon gets its own TopologyShape, with _fixshape passed on. Both
                        // wrappers are freed right after the overlay, so only the union container
                        // outlives the iteration.
                        cntrA = new global::Internal.TopologyShape(false, polys[2 * idx], this, false, _fixshape);
                        cntrB = new global::Internal.TopologyShape(false, polys[2 * idx + 1], this, false, _fixshape);

                        cntrRes = OverlayPolygons(cntrA, cntrB, DRAROVEL_TopologyCombineType.Union) as global::Internal.TopologyShape;
                        FreeObj = cntrB;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrB = (global::Internal.TopologyShape)FreeObj;
                            FreeObj = cntrA;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrA = (global::Internal.TopologyShape)FreeObj;
                        if (FReportBusy)
                        {
                            // FAbort is the abort flag. FreeUnionLists frees the partial state and the run
                            // returns null.
                            if (FAbort)
                            {
                                FreeUnionLists(ref state);
                                return result;
                            }
                            done = done + 1;
                            // Example: startPos 0, steps 3 and done 7 give FProgressPos 2, by
                            // integer division.
                            FProgressPos = startPos + done / steps;
                        }
                        // A null overlay result is dropped, so that pair adds nothing to later
                        // levels.
                        if (cntrRes != null)
                        {
                            state.cntrList.Add(cntrRes);
                            // While cntr2List exists, cntrList works as a two-entry buffer: once
                            // it holds two results, they are merged.
                            if ((state.cntr2List != null) && (state.cntrList.Count == 2))
                            {
                                cntrA = state.cntrList[0] as global::Internal.TopologyShape;
                                cntrB = state.cntrList[1] as global::Internal.TopologyShape;
                                cntrRes = OverlayPolygons(cntrA, cntrB, DRAROVEL_TopologyCombineType.Union) as global::Internal.TopologyShape;
                                 FreeObj = cntrB;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrB = (global::Internal.TopologyShape)FreeObj;
                                    FreeObj = cntrA;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrA = (global::Internal.TopologyShape)FreeObj;
                                // cntrList is emptied after the merge, so the next first-level
                                // result starts a new pair.
                                state.cntrList.Clear();
                                if (FReportBusy)
                                {
                                    if (FAbort)
                                    {
                                        FreeUnionLists(ref state);
                                        return result;
                                    }
                                    done = done + 1;
                                    FProgressPos = startPos + done / steps;
                                }
                                // A null second-level union is dropped as well.
                                if (cntrRes != null)
                                {
                                    state.cntr2List.Add(cntrRes);
                                }
                            }
                        }
                    }

                    // The second-level results become the list for the rounds below, and a
                    // first-level result still waiting in cntrList is moved over first. If no
                    // second-level merge gave a result, cntrList is used as it is.
                    if (state.cntr2List != null)
                    {
                        if (state.cntr2List.Count > 0)
                        {
                            if (state.cntrList.Count == 1)
                            {
                                state.cntr2List.Add(state.cntrList[0]);
                            }
                            state.cntrList.Clear();
                            FreeObj = state.cntrList;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);state.cntrList = (LorlaRel.RTL.TList<object>)FreeObj;
                            state.cntrList = state.cntr2List;
                            state.cntr2List = null;
                        }
                    }
                    // An odd count leaves the last sorted polygon unpaired, so it is wrapped and
                    // appended after the other containers.
                    if ((polys.Count & 1) == 1)
                    {
                        cntrA = new global::Internal.TopologyShape(false, polys[polys.Count - 1], this, false, _fixshape);
                        if (cntrA != null)
                        {
                            state.cntrList.Add(cntrA);
                        }
                    }
                    // Each round unions neighbours 0+1, 2+3 and so on into rl, carries an odd last
                    // container over unchanged, and then swaps the lists. Rounds stop when one
                    // container or none is left. Continuing the 10-polygon case: 3 containers give
                    // one union plus the carried container, and those 2 then give 1.
                    state.rl = new LorlaRel.RTL.TList<object>();
                    do
                    {
                        if ((state.cntrList.Count & 1) == 1)
                        {
                            cntrOdd = state.cntrList[state.cntrList.Count - 1] as global::Internal.TopologyShape;
                        }
                        else
                        {
                            cntrOdd = null;
                        }
                        pairCnt = state.cntrList.Count / 2;
                        pos = 0;
                        if (state.cntrList.Count > 0)
                        {
                            // steps is recomputed from this round's container count. With 3
                            // containers it is 1, so each merge in that round moves progress by a
                            // whole unit.
                            steps = (int)(LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Log2((double)(state.cntrList.Count))));
                        }

                        levelPos = FProgressPos;
                        int LPR5 = (int)(pairCnt - 1) ;
                        for( idx = 0 ; idx <= LPR5 ; idx++ )
                        {
                            // Each slot is set to null as it is taken, so cntrList does not keep
                            // references to the containers freed a few lines below.
                            cntrA = state.cntrList[pos] as global::Internal.TopologyShape; state.cntrList[pos] = null; pos = pos + 1;
                            cntrB = state.cntrList[pos] as global::Internal.TopologyShape; state.cntrList[pos] = null; pos = pos + 1;

                            cntrRes = OverlayPolygons(cntrA, cntrB, DRAROVEL_TopologyCombineType.Union) as global::Internal.TopologyShape;
                             FreeObj = cntrB;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrB = (global::Internal.TopologyShape)FreeObj;
                                FreeObj = cntrA;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrA = (global::Internal.TopologyShape)FreeObj;
                            if (cntrRes != null)
                            {
                                state.rl.Add(cntrRes);
                            }
                            if (FReportBusy)
                            {
                                if (FAbort)
                                {
                                    FreeUnionLists(ref state);
                                    return result;
                                }
                                done = done + 1;
                                // Example: startPos 0, done 9, steps 1 and idx 2 give 0 + 9 + 1 =
                                // 10. A value below levelPos, the position at the start of this
                                // round, is raised to it, so progress never drops below where the
                                // round began.
                                FProgressPos = startPos + done / steps + (idx / 2);
                                if (FProgressPos < levelPos)
                                {
                                    FProgressPos = levelPos;
                                }
                                // At the last level with two merges (pairCnt 2), the remaining
                                // progress is saved in FProgressPending for a nested run to use.
                                if ((pairCnt == 2) && (idx == 1))
                                {
                                    // Example: startPos 0, total 10 and FProgressPos 7 leave
                                    // FProgressPending at 3.
                                    FProgressPending = startPos + total - FProgressPos;
                                }
                            }
                        }
                        // The carried container is appended after the round's unions, so in the
                        // next round it pairs with the last of them or is carried again.
                        if (cntrOdd != null)
                            state.rl.Add(cntrOdd);
                        // Clear only empties the list. Its slots are already null, and the
                        // containers now live in rl.
                        state.cntrList.Clear();
                        if (state.rl.Count <= 1)
                            break;

                        tmpList = state.cntrList;
                        state.cntrList = state.rl;
                        state.rl = tmpList;
                    }while (true);
                    // The list freed here is the one emptied in the last round, and the surviving
                    // container is in rl.
                    FreeObj = state.cntrList;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);state.cntrList = (LorlaRel.RTL.TList<object>)FreeObj;
                    if (FReportBusy)
                    {
                        // Only the outermost run (pending 0) sends the end event (-1, -1). A
                        // nested run moves FProgressPos forward by its share instead.
                        if (pending == 0)
                        {
                            FBusyEvent(this, new DRAROVEL_BusyEventArgs(-1, -1, FAbort));
                            FReportBusy = false;
                        } else
                        {
                            // A nested run ends at startPos + pending, the share its enclosing run
                            // passed down.
                            FProgressPos = startPos + pending;
                        }
                    }
                    // If every overlay gave null, rl is empty and result stays null. Otherwise
                    // result starts as a copy of polys[0], the largest polygon. It is locked at
                    // polys[0]'s level when that is at least Projection, and at Extent otherwise.
                    // The container goes through FixAndOrient before ToShape writes it into
                    // result, and the lock is released before IsFixed is set.
                    if (state.rl.Count == 1)
                    {
                        result = polys[0].CreateCopy() ;
                        cntrA = state.rl[0] as global::Internal.TopologyShape;
                        if (__Global.GisLockGreaterThanEqual(polys[0].LockLevel , DRAROVEL_Lock.Projection))
                        {
                            result.Lock(polys[0].LockLevel);
                        } else
                        {
                            result.Lock(DRAROVEL_Lock.Extent);
                        }
                        cntrA.FixAndOrient(this);
                        cntrA.ToShape(ref result);
                        result.Unlock();
                        result.IsFixed = true;
                        FreeObj = cntrA;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);cntrA = (global::Internal.TopologyShape)FreeObj;
                    }
                    // rl and polys are freed only after the result is built, because polys[0] is
                    // still needed for the copy above.
                    FreeObj = state.rl;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);state.rl = (LorlaRel.RTL.TList<object>)FreeObj;
                    FreeObj = polys;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);polys = (LorlaRel.RTL.TList<DRAROVEL_Shape>)FreeObj;
                }
                else
                {
                    // Every shape is copied first, so the unions below work on copies, not on the
                    // caller's shapes. The three-argument Combine used below passes _fixshape
                    // false, so _fixshape has no effect on this path.
                    state.cntrList = new LorlaRel.RTL.TList<object>();
                    // This path reports progress through busy, not FReportBusy, and sends one event per
                    // merge.
                    FReportBusy = false;
                    int LPR6 = (int)(state._shpList.Count - 1) ;
                    for( idx = 0 ; idx <= LPR6 ; idx++ )
                    {
                        // A null copy is skipped and takes no part in the pairing.
                        shpCopy = state._shpList[idx].CreateCopy();
                        if (shpCopy != null)
                        {
                            state.cntrList.Add(shpCopy);
                        }
                    }
                    // rl collects each round's results and swaps with cntrList after the round, as
                    // on the polygon path.
                    state.rl = new LorlaRel.RTL.TList<object>();
                    do
                    {
                        if ((state.cntrList.Count & 1) == 1)
                        {
                            shpOdd = state.cntrList[state.cntrList.Count - 1] as DRAROVEL_Shape;
                        }
                        else
                        {
                            shpOdd = null;
                        }
                        pairCnt = state.cntrList.Count / 2;
                        pos = 0;

                        int LPR7 = (int)(pairCnt - 1) ;
                        for( idx = 0 ; idx <= LPR7 ; idx++ )
                        {
                            shpA = state.cntrList[pos] as DRAROVEL_Shape; pos = pos + 1;
                            shpB = state.cntrList[pos] as DRAROVEL_Shape; pos = pos + 1;
                            // Combine's result replaces shpA, and a null result is dropped. A pair
                            // of types with no case in Combine therefore vanishes from the union.
                            shpA = Combine(shpA, shpB, DRAROVEL_TopologyCombineType.Union);
                            if (shpA != null)
                            {
                                state.rl.Add(shpA);
                            }
                            if (busy)
                            {
                                // The handler is given the current position and abort flag. The
                                // finally block copies any Abort it set back into FAbort, and
                                // frees args even if the handler throws.
                                args = new DRAROVEL_BusyEventArgs(FProgressPos, FProgressMax, FAbort);
                                try
                                {
                                    FBusyEvent(this, args);
                                }
                                finally { FAbort = args.Abort;FreeObj = args;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);args = (DRAROVEL_BusyEventArgs)FreeObj; }
                                if (FAbort)
                                {
                                    FreeUnionLists(ref state);
                                    return result;
                                }
                                // On this path progress grows by one per merge, starting from the
                                // position set at the start of the run.
                                FProgressPos = FProgressPos + 1;
                            }
                        }
                        if (shpOdd != null)
                        {
                            state.rl.Add(shpOdd);
                        }
                        // npPh is given this round's input list after all of its pairs are merged
                        // and before the lists swap.
                        npPh(ref state,state.cntrList);
                        // The loop stops once one shape or none is left.
                        if (state.rl.Count <= 1)
                            break;

                        tmpList = state.cntrList;
                        state.cntrList = state.rl;
                        state.rl = tmpList;
                    }while(true);
                    FreeObj = state.cntrList;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);state.cntrList = (LorlaRel.RTL.TList<object>)FreeObj;
                    if (busy)
                    {
                        // On this path the end event is sent whenever a handler was attached at
                        // the start, whether or not an inherited amount was in FProgressPending.
                        FBusyEvent(this, new DRAROVEL_BusyEventArgs(-1, -1, FAbort));
                    }
                    if (state.rl.Count == 1)
                    {
                        // The surviving shape is returned as it is, with no further copy. With
                        // nothing left, the result is null.
                        result = state.rl[0] as DRAROVEL_Shape;
                    }
                    FreeObj = state.rl;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);state.rl = (LorlaRel.RTL.TList<object>)FreeObj;
                }
            }
            return result;
        }

        /// <summary>
        /// Intersection with _fixshape false.
        /// </summary>
        public DRAROVEL_Shape Intersection(
                                       DRAROVEL_Shape _shpA,
                                       DRAROVEL_Shape _shpB
                                      )
        {


            return Intersection(_shpA, _shpB, false );
        }

        /// <summary>
        /// Intersection through Combine. A null operand on either side gives null.
        /// </summary>
        public DRAROVEL_Shape Intersection(
                                       DRAROVEL_Shape _shpA,
                                       DRAROVEL_Shape _shpB,
                                       bool _fixshape
                                      )
        {


            return Combine(_shpA, _shpB, DRAROVEL_TopologyCombineType.Intersection, _fixshape);
        }

        /// <summary>
        /// Difference with _fixshape false.
        /// </summary>
        public DRAROVEL_Shape Difference(
                                     DRAROVEL_Shape _shpA,
                                     DRAROVEL_Shape _shpB
                                    )
        {


            return Difference(_shpA, _shpB, false);
        }

        /// <summary>
        /// Difference through Combine. A null A gives null, and a null B gives A's copy as Combine
        /// takes it.
        /// </summary>
        public DRAROVEL_Shape Difference(
                                     DRAROVEL_Shape _shpA,
                                     DRAROVEL_Shape _shpB,
                                     bool _fixshape
                                    )
        {


            return Combine(_shpA, _shpB, DRAROVEL_TopologyCombineType.Difference, _fixshape);
        }

        /// <summary>
        /// Symmetrical difference with _fixshape false.
        /// </summary>
        public DRAROVEL_Shape SymmetricalDifference(
                                               DRAROVEL_Shape _shpA,
                                               DRAROVEL_Shape _shpB
                                              )
        {


            return SymmetricalDifference(_shpA, _shpB, false);
        }

        /// <summary>
        /// Symmetrical difference through Combine. With one operand null, the other's copy is
        /// returned as Combine takes it.
        /// </summary>
        public DRAROVEL_Shape SymmetricalDifference(
                                               DRAROVEL_Shape _shpA,
                                               DRAROVEL_Shape _shpB,
                                               bool _fixshape
                                              )
        {


            return Combine(_shpA, _shpB, DRAROVEL_TopologyCombineType.SymmetricalDifference, _fixshape);
        }

        /// <summary>
        /// Convex hull of a whole layer. Each hull call below uses a new T_hullBuilder that is given
        /// this instance as GIS_Topology and is freed in finally, even when the build throws.
        /// </summary>
        public DRAROVEL_ShapePolygon ConvexHull(
                                            DRAROVEL_LayerVector _layer
                                           )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConvexHull( _layer );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        public DRAROVEL_ShapePolygon ConvexHull(
                                            DRAROVEL_Shape _shape
                                           )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConvexHull( _shape );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        /// <summary>
        /// This two-shape overload calls the builder's two-argument ConvexHull and passes no flag.
        /// The overload below hands _fix on unchanged.
        /// </summary>
        public DRAROVEL_ShapePolygon ConvexHull(
                                            DRAROVEL_Shape _shape1,
                                            DRAROVEL_Shape _shape2
                                           )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConvexHull( _shape1, _shape2 );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        public DRAROVEL_ShapePolygon ConvexHull(
                                            DRAROVEL_Shape _shape1,
                                            DRAROVEL_Shape _shape2,
                                            bool _fix
                                           )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConvexHull( _shape1, _shape2, _fix );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        /// <summary>
        /// _alpha goes to the builder unchanged, and no range is checked here.
        /// </summary>
        public DRAROVEL_ShapePolygon ConcaveHull(
                                             DRAROVEL_LayerVector _layer,
                                             double _alpha
                                            )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConcaveHull( _layer,_alpha );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        public DRAROVEL_ShapePolygon ConcaveHull(
                                             DRAROVEL_Shape _shape,
                                             double _alpha
                                            )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConcaveHull( _shape,_alpha );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        public DRAROVEL_ShapePolygon ConcaveHull(
                                             DRAROVEL_Shape _shape1,
                                             DRAROVEL_Shape _shape2,
                                             double _alpha
                                            )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConcaveHull( _shape1, _shape2,_alpha );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        /// <summary>
        /// Both _alpha and _fix are passed straight to the builder.
        /// </summary>
        public DRAROVEL_ShapePolygon ConcaveHull(
                                             DRAROVEL_Shape _shape1,
                                             DRAROVEL_Shape _shape2,
                                             double _alpha,
                                             bool _fix
                                            )
        {
            T_hullBuilder builder = new T_hullBuilder();
            try {
                 builder.GIS_Topology = this;
                 return builder.ConcaveHull( _shape1, _shape2,_alpha, _fix );
            } finally { Object FreeObj = builder;LorlaRel.RTL.__Global.FreeObject(ref FreeObj);builder = (T_hullBuilder)FreeObj; }
        }

        /// <summary>
        /// Forwards to the four-argument MakeBuffer with the fixed values 9 and false, which
        /// callers of this overload cannot change.
        /// </summary>
        public DRAROVEL_Shape MakeBuffer(
                                     DRAROVEL_Shape _shp,
                                     double _dist
                                    )
        {


            return MakeBuffer(_shp, _dist, 9, false);
        }


    }
}
