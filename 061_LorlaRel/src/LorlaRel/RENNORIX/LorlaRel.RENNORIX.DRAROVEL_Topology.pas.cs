/*
 * Computes Boolean combinations of shapes on a planar graph: polygons with polygons, a polyline
 * with a polygon, and polylines with polylines. Each input becomes a builder held in FGraphA and
 * FGraphB and IntersectGraphs runs. ClassifyEdges then creates edges in the shared list FNewEdges
 * and labels each one as inside, outside or overlapping the other input. For polygons,
 * AddSharedNodes, SetNodeAngles and a sort prepare node groups at shared vertices, and
 * TraceOutline, steered by ChooseNextEdge and KeepsNode, walks unused edges into rings of the
 * result. The line paths instead keep edges by class (ClipArcByPolygon) or pre-mark excluded edges
 * as used and trace the rest (TracePolylineCombination), and all these steps share the fields
 * FGraphA, FGraphB, FNewEdges, FNodeGroups, FNodeGroup, FCombineType and FAbort, so they must run
 * in that order.
 */
using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Creates the node pairs that ChooseNextEdge picks from. It looks at every vertex marked
        /// isShared in every part of builder. For each one it gets the vertex's group from
        /// FindNodeGroup, stores that group in the field FNodeGroup, and adds two nodes: an
        /// outgoing node of kind 0 and an incoming node of kind 1. Vertices that are not shared get
        /// no nodes and their node links are left untouched. OverlayPolygons calls it once per
        /// builder, after both ClassifyEdges passes and before SetNodeAngles and the group sort.
        /// </summary>
        internal void AddSharedNodes(
            object builder
        )
        {

            DRAROVEL_Topology self = this;
            global::Internal.TopologyNode outNode, inNode;
            int vertexIndex, partIndex;
            global::Internal.TopologyVertex vertex;

            // The bound is the part count minus one, and it is raised by one inside the if, so the
            // do-while visits indices 0 up to count-1 and is skipped entirely when there are no
            // parts. With 3 parts, partLast is first 2 and then 3, and the loop runs for 0, 1 and
            // 2. The other index loops below count the same way.
            int partLast = (builder as global::Internal.TopologyShape).GetPartCount(
            ) - 1;
            partIndex = default;
            if (partIndex <= partLast)
            {
                partLast++;
                do
                {
                    (builder as global::Internal.TopologyShape).SetActivePart(
                        partIndex
                    );
                    // GetActivePart returns the part chosen by the SetActivePart call just before
                    // it, so that call must come first. The vertex count and each vertex are read
                    // through the active part.
                    int vertexLast = (builder as global::Internal.TopologyShape).GetActivePart(
                    ).vertices.Count - 1;
                    vertexIndex = default;
                    if (vertexIndex <= vertexLast)
                    {
                        vertexLast++;
                        do
                        {
                            vertex = (builder as global::Internal.TopologyShape).GetActivePart(
                            ).vertices[vertexIndex];
                            // Unshared vertices are skipped, so a node group only ever holds nodes
                            // of shared vertices, two per vertex.
                            if (vertex.isShared)
                            {
                                // FNodeGroup is a field, not a local, and after the loop it still
                                // refers to the last group used. Each pair goes into whatever
                                // group FindNodeGroup returns for the vertex, and ChooseNextEdge
                                // later searches only within that group.
                                FNodeGroup = self.FindNodeGroup(
                                    vertex
                                );
                                // Both nodes point to the same vertex and differ only in kind, so
                                // one shared vertex appears twice in its group, once for each
                                // neighbour direction.
                                outNode = new global::Internal.TopologyNode(
                                );
                                inNode = new global::Internal.TopologyNode(
                                );
                                // The node kind decides which neighbour SetNodeAngles measures: kind 0 uses
                                // prevVertex, kind 1 uses nextVertex. ChooseNextEdge also reads it: kind 1 leaves
                                // forward through nextEdge and kind 0 leaves backward through prevEdge.
                                outNode.kind = (global::Internal.TopologyNodeKind)0;
                                inNode.kind = (global::Internal.TopologyNodeKind)1;
                                outNode.vertex = vertex;
                                inNode.vertex = vertex;
                                // nodeList, outgoingNode and incomingNode are set before the nodes go into the list,
                                // so every listed node already has a vertex that points back to
                                // it.
                                vertex.nodeList = FNodeGroup;
                                vertex.outgoingNode = outNode;
                                vertex.incomingNode = inNode;
                                FNodeGroup.Add(
                                    (object)outNode
                                );
                                FNodeGroup.Add(
                                    (object)inNode
                                );
                            }
                            vertexIndex++;
                        } while (vertexIndex != vertexLast);
                    }
                    partIndex++;
                } while (partIndex != partLast);
            }
        }

        /// <summary>
        /// Walks one outline from startVertex and appends a copy of each visited vertex to contour.
        /// Direction 0 follows nextVertex/nextEdge and any other value follows prevVertex/prevEdge. At each isShared vertex
        /// ChooseNextEdge may switch to another edge and direction. The walk stops at a missing edge, at an
        /// edge already marked visited, or when ChooseNextEdge finds no way on.
        /// </summary>
        internal void TraceOutline(
            object startVertex,
            int direction,
            object contour
        )
        {

            DRAROVEL_Topology self = this;
            // current is the builder vertex being copied. It starts at startVertex and is moved by
            // the neighbour step and by ChooseNextEdge.
            global::Internal.TopologyVertex current = startVertex as global::Internal.TopologyVertex;
            global::Internal.TopologyVertex added;
            global::Internal.TopologyVertex previous = null;
            global::Internal.TopologyVertex first = null;
            object vertexRef;
            bool found;
            global::Internal.TopologyPart ring;
            // dir is a working copy that ChooseNextEdge may rewrite at each shared vertex. The
            // direction argument is a plain value, so the caller's variable is not changed.
            int dir = direction;

            // The box starts as the start vertex's position point and then grows with each later
            // copy's sourcePoint point.
            ring = contour as global::Internal.TopologyPart;
            ring.extent.XMin = (startVertex as global::Internal.TopologyVertex).position.X;
            ring.extent.YMin = (startVertex as global::Internal.TopologyVertex).position.Y;
            ring.extent.XMax = (startVertex as global::Internal.TopologyVertex).position.X;
            ring.extent.YMax = (startVertex as global::Internal.TopologyVertex).position.Y;
            global::Internal.TopologyEdge edge;
            int lastIndex;
            // Cross products are taken relative to the start vertex's position. Over a closed ring
            // the shoelace sum does not depend on the chosen origin, so the total equals the one
            // from absolute coordinates; only the sizes of the single terms differ.
            double originX = (startVertex as global::Internal.TopologyVertex).position.X;
            double originY = (startVertex as global::Internal.TopologyVertex).position.Y;
            // The loop has no condition. It ends only through the three breaks below: no edge, an
            // edge already visited, or ChooseNextEdge finding nothing.
            for(;;)
            {
                // Every step, the first one included, appends a newly made vertex, so the contour
                // holds only these copies and never the builder's own vertex objects.
                added = new global::Internal.TopologyVertex(
                );
                added.position = current.position;
                added.position3D = current.position3D;
                added.sourcePoint = current.sourcePoint;
                added.sourcePoint3D = current.sourcePoint3D;
                // The copy's sourcePoint3D keeps X and Y from the source point but takes Z and M
                // from position3D.
                added.sourcePoint3D.Z = added.position3D.Z;
                added.sourcePoint3D.M = added.position3D.M;
                (contour as global::Internal.TopologyPart).vertices.Add(
                    added
                );

                // first keeps the first copy so the ring can be closed onto it after the loop.
                if (first == null)
                {
                    first = added;
                }

                // Adds the cross product of the previous and new point, both relative to the start
                // point, so doubledArea builds twice the signed area. For the triangle (0,0),(1,0),(0,1)
                // the terms are 0, then 1*1-0*0 = 1, then 0 when the ring closes, so doubledArea = 1,
                // twice the area 0.5.
                if (previous != null)
                {
                    if (ring.extent.XMin > added.sourcePoint.X)
                    {
                        ring.extent.XMin = added.sourcePoint.X;
                    }
                    else if (ring.extent.XMax < added.sourcePoint.X)
                    {
                        ring.extent.XMax = added.sourcePoint.X;
                    }

                    if (ring.extent.YMin > added.sourcePoint.Y)
                    {
                        ring.extent.YMin = added.sourcePoint.Y;
                    }
                    else if (ring.extent.YMax < added.sourcePoint.Y)
                    {
                        ring.extent.YMax = added.sourcePoint.Y;
                    }
                    // Copies are chained through nextVertex and prevVertex as they are appended.
                    // The first copy has no prevVertex until the ring is closed after the loop.
                    previous.nextVertex = added;
                    added.prevVertex = previous;
                    (contour as global::Internal.TopologyPart).doubledArea += (previous.sourcePoint.X - originX) *
                        (added.sourcePoint.Y - originY) - (previous.sourcePoint.Y - originY) * (added.sourcePoint.X - originX);
                }
                previous = added;
                // current moves to its neighbour before the edge checks, so edge is the edge
                // between the vertex just copied and the next one. If the walk breaks below, that
                // next vertex is never copied.
                if (dir == 0)
                {
                    edge = current.nextEdge;
                    current = current.nextVertex;
                }
                else
                {
                    edge = current.prevEdge;
                    current = current.prevVertex;
                }
                if (edge == null)
                {
                    break;
                }

                // visited marks an edge as used. Reaching a used edge means the walk is back at an
                // edge already emitted, so tracing stops there.
                if (edge.visited)
                {
                    break;
                }
                edge.visited = true;
                if (((edge.segmentClass == (global::Internal.TopologySegmentClass)3) ||
                   (edge.segmentClass == (global::Internal.TopologySegmentClass)4)) &&
                    (edge.sharedEdge != null))
                {
                    edge.sharedEdge.visited = true;
                }
                // ChooseNextEdge may replace current and change dir through its ref arguments. When it
                // returns false the walk ends.
                if (current.isShared)
                {
                    vertexRef = current;
                    found = self.ChooseNextEdge(
                        ref vertexRef,
                        ref dir
                    );
                    // On success current becomes the vertex of the chosen node and dir that node's
                    // direction. On failure ChooseNextEdge leaves vertexRef as it was, so current
                    // is unchanged before the break.
                    if ((object)current != (object)(vertexRef as global::Internal.TopologyVertex))
                    {
                        current = vertexRef as global::Internal.TopologyVertex;
                    }
                    if (!found)
                    {
                        break;
                    }
                }
            }
            // After the loop, added is the last copy. If it lies on the same source point as the
            // first copy, the walk came back to its start and the last copy is a duplicate: it is
            // unlinked, removed from the list and freed, and the copy before it is linked to
            // first. Its area term was already added as previous to added, which equals previous
            // to first, so no closing term is needed. For the square (0,0),(1,0),(1,1),(0,1),(0,0)
            // the terms are 0, 1, 1 and 0, so doubledArea is 2.
            if ((added.sourcePoint.X == first.sourcePoint.X) && (added.sourcePoint.Y == first.sourcePoint.Y))
            {
                // With a single copy, added and first are the same object and it has no
                // prevVertex, so nothing is removed and that copy stays unlinked.
                if (added.prevVertex != null)
                {
                    added.prevVertex.nextVertex = first;
                    first.prevVertex = added.prevVertex;
                    lastIndex = (contour as global::Internal.TopologyPart).vertices.Count - 1;
                    (contour as global::Internal.TopologyPart).vertices.RemoveAt(
                        lastIndex
                    );
                    object freed = added;
                    // FreeObject receives the variable by reference, and the local is then
                    // reassigned from whatever FreeObject left in freed. The same pattern is used
                    // at every FreeObject call in these methods.
                    LorlaRel.RTL.__Global.FreeObject(
                        ref freed
                    );
                    added = (global::Internal.TopologyVertex)freed;
                }
            }
            else
            {
                // Otherwise the walk stopped elsewhere, so the ring is closed by linking the last
                // copy back to first and adding the closing cross product from added to first.
                added.nextVertex = first;
                first.prevVertex = added;
                (contour as global::Internal.TopologyPart).doubledArea += (added.sourcePoint.X - originX) *
                    (first.sourcePoint.Y - originY) - (added.sourcePoint.Y - originY) * (first.sourcePoint.X - originX);
            }
        }

        /// <summary>
        /// Picks the next edge at a shared vertex. The search starts one slot before the vertex's
        /// own node in the sorted node list and moves forward through the list, wrapping at both
        /// ends. It accepts the first candidate whose edge is not yet used and that KeepsNode accepts
        /// without changing the direction. On success, vertex and direction are replaced and the
        /// method returns true.
        /// </summary>
        internal bool ChooseNextEdge(
            ref object vertex,
            ref int direction
        )
        {

            DRAROVEL_Topology self = this;
            global::Internal.TopologyNode node, candidate;
            global::Internal.TopologyVertex current = vertex as global::Internal.TopologyVertex;
            global::Internal.TopologyVertex next;
            int dir, startDir, index;
            // The candidates come from the group built by AddSharedNodes and sorted in
            // OverlayPolygons, so the search order is the sort order of that group.
            LorlaRel.RTL.TList<object> nodes = current.nodeList;
            int count = nodes.Count;
            // The starting node is the vertex's own outgoing node when direction is 0 and its
            // incoming node otherwise, and the search begins one slot before it. With 4 nodes and
            // the own node at index 0, index becomes -1 and wraps to 3.
            if (direction == 0)
            {
                node = current.outgoingNode;
                index = nodes.IndexOf(
                    (object)node
                );
                index--;
                if (index < 0)
                {
                    index = count - 1;
                }
                candidate = nodes[index] as global::Internal.TopologyNode;
            }
            else
            {
                node = current.incomingNode;
                index = nodes.IndexOf(
                    (object)node
                );
                index--;
                if (index < 0)
                {
                    index = count - 1;
                }
                candidate = nodes[index] as global::Internal.TopologyNode;
            }
            int steps;
            global::Internal.TopologyEdge edge;
            bool found = false;
            steps = 0;
            do
            {
                // A candidate's kind, not the incoming direction, decides its leaving edge, so an
                // accepted candidate can reverse the walk.
                next = candidate.vertex;
                // A kind 1 node leaves forward through nextEdge with direction 0. A kind 0 node leaves
                // backward through prevEdge with direction 1.
                if (candidate.kind == (global::Internal.TopologyNodeKind)1)
                {
                    dir = 0;
                    edge = next.nextEdge;
                }
                else
                {
                    dir = 1;
                    edge = next.prevEdge;
                }
                startDir = dir;
                // A candidate with no edge on its leaving side, or with an edge already traced, is
                // passed over.
                if (edge != null)
                {
                    if (!edge.visited)
                    {
                        // KeepsNode may rewrite dir. A candidate counts only if the call succeeds and
                        // dir stays as it was.
                        if (self.KeepsNode(
                                   edge,
                                   ref dir
                               ) && (startDir == dir))
                        {
                            direction = dir;
                            vertex = next;
                            found = true;
                            return found;
                        }
                    }
                }

                // The search then moves forward with wrap-around, so after index count-1 it
                // continues at 0.
                index++;
                if (index >= count)
                {
                    index = 0;
                }
                candidate = nodes[index] as global::Internal.TopologyNode;
                // steps bounds the search. It is checked after advancing, so Count+1 candidates
                // are tried before giving up. With 4 nodes the starting candidate is tried first
                // and again fifth, and then false is returned with vertex and direction unchanged.
                steps++;
                if (steps > nodes.Count)
                { break; }
            } while (!found);

            return found;
        }

        /// <summary>
        /// Stores in each node the angle of the direction from its vertex toward one neighbour:
        /// prevVertex for kind 0 nodes and nextVertex for kind 1 nodes. Angles are kept
        /// non-negative. OverlayPolygons calls it on every group just before the groups are sorted.
        /// </summary>
        internal void SetNodeAngles(
            LorlaRel.RTL.TList<object> nodes
        )
        {

            int index;
            global::Internal.TopologyNode node;
            global::Internal.TopologyVertex vertex, neighbour;
            double dx, dy, angle;
            int last = nodes.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    // The neighbour is read without a null check, so every listed node's vertex
                    // must have that neighbour set.
                    node = nodes[index] as global::Internal.TopologyNode;
                    vertex = node.vertex;
                    if (node.kind == (global::Internal.TopologyNodeKind)0)
                    {
                        neighbour = vertex.prevVertex;
                    }
                    else
                    {
                        neighbour = vertex.nextVertex;
                    }
                    // Equal X is handled without ArcTan2. The angle is π/2 when the vertex lies
                    // above its neighbour, 3π/2 when it lies below, and 0 when both points
                    // coincide.
                    if (neighbour.position.X == vertex.position.X)
                    {
                        if (vertex.position.Y > neighbour.position.Y)
                        {
                            angle = 1.5707963267948966;
                        }
                        else if (vertex.position.Y < neighbour.position.Y)
                        {
                            angle = 4.71238898038469;
                        }
                        else
                        {
                            angle = 0;
                        }
                    }
                    else
                    {
                        dx = neighbour.position.X - vertex.position.X;
                        dy = neighbour.position.Y - vertex.position.Y;
                        angle = LorlaRel.RTL.__Global.ArcTan2(
                            dy,
                            dx
                        );
                        // ArcTan2 takes dy first and gives angles from -π to π, and negative
                        // results are raised by 2π. For dx = -1 and dy = -1 the angle -3π/4
                        // becomes 5π/4.
                        if (angle < 0)
                        {
                            angle += 6.283185307179586;
                        }
                    }
                    (nodes[index] as global::Internal.TopologyNode).angle = angle;
                    index++;
                } while (index != last);
            }
        }

        /// <summary>
        /// Builds one edge per consecutive vertex pair of every part of subject and classifies it
        /// against clip. State 3 and state 4 mark an edge that runs along a clip edge; which one is
        /// set depends on which neighbour of the clip vertex the matched pair lines up with.
        /// Otherwise state 1 means the test point is inside clip and state 2 that it is outside.
        /// New edges go into the shared list FNewEdges. That list is allocated once, on the first call
        /// only, with room for both inputs.
        /// </summary>
        internal void ClassifyEdges(
            object subject,
            object clip
        )
        {
            // Both passes in OverlayPolygons append to this one list, and its capacity is taken
            // from the FGraphA and FGraphB counts rather than from the arguments.
            if (FNewEdges == null)
            {
                FNewEdges = new LorlaRel.RTL.TList<object>(
                );
                FNewEdges.Capacity = (FGraphA as global::Internal.TopologyShape).Count + (FGraphB as global::Internal.TopologyShape).Count;
            }

            int vertexIndex, partIndex;
            global::Internal.TopologySegmentClass state;
            global::Internal.TopologyVertex current, next, other, after;
            DRAROVEL_Point probe;
            global::Internal.TopologyEdge edge;
            bool matched;
            DRAROVEL_BusyEventArgs args;
            int partLast = (subject as global::Internal.TopologyShape).GetPartCount(
            ) - 1;
            partIndex = default;
            if (partIndex <= partLast)
            {
                partLast++;
                do
                {
                    (subject as global::Internal.TopologyShape).SetActivePart(
                        partIndex
                    );

                    // Each part starts at its vertex 0, and edge i joins the vertex reached after
                    // i steps to its nextVertex. vertices[0] is read before the count is looked
                    // at, so each part must have at least one vertex.
                    current = (subject as global::Internal.TopologyShape).GetActivePart(
                    ).vertices[0];
                    next = current.nextVertex;
                    state = (global::Internal.TopologySegmentClass)0;
                    int vertexLast = (subject as global::Internal.TopologyShape).GetActivePart(
                    ).vertices.Count - 1;
                    vertexIndex = default;
                    if (vertexIndex <= vertexLast)
                    {
                        vertexLast++;
                        do
                        {
                            // The busy event fires on vertex 0 and every 1000th vertex after it.
                            // FAbort is read from the event arguments in the finally block, so an
                            // abort request is kept even if the handler throws. The break leaves
                            // the vertex loop, and the check after it also leaves the part loop.
                            if (FReportBusy && (vertexIndex % 1000 == 0))
                            {
                                // FProgressPos and FProgressMax are passed on as they are; nothing
                                // in this method changes them.
                                args = new DRAROVEL_BusyEventArgs(
                                    FProgressPos,
                                    FProgressMax,
                                    FAbort
                                );
                                try
                                {
                                    FBusyEvent(
                                        this,
                                        args
                                    );
                                }
                                finally
                                {
                                    FAbort = args.Abort;
                                    object freed = args;
                                    LorlaRel.RTL.__Global.FreeObject(
                                        ref freed
                                    );
                                    args = (DRAROVEL_BusyEventArgs)freed;
                                }
                                if (FAbort)
                                {
                                    break;
                                }
                            }
                            // Vertex 0 is the part's first vertex, set before the loop. Later
                            // steps move to nextVertex. A vertex whose nextVertex is itself ends the part, so
                            // an open line stops at its end.
                            if (vertexIndex > 0)
                            {
                                current = next;
                                next = current.nextVertex;
                                if ((object)next == (object)current)
                                {
                                    break;
                                }
                            }
                            // An edge is created and listed for every step, whatever its class, so
                            // FNewEdges gets one edge per consecutive vertex pair.
                            // current.nextEdge and next.prevEdge are the links TraceOutline
                            // follows.
                            edge = new global::Internal.TopologyEdge(
                            );
                            FNewEdges.Add(
                                (object)edge
                            );
                            edge.startVertex = current;
                            edge.endVertex = next;
                            current.nextEdge = edge;
                            next.prevEdge = edge;
                            // nextSegmentClass may already have been set while an earlier part was handled,
                            // through the partner link below. Then it is kept as it is.
                            if (current.nextSegmentClass == (global::Internal.TopologySegmentClass)0)
                            {
                                // matched records whether an overlap state was set. An inside or
                                // outside state is computed only when it stays false.
                                matched = false;
                                // The overlap test needs both ends to be shared with the other
                                // shape. The nextShared ring is walked until it reaches a vertex whose
                                // owner differs, which gives the matching vertex on the other
                                // input. That vertex's edge is then flagged with the same state,
                                // so both copies of the overlap agree.
                                if (current.isShared && next.isShared)
                                {
                                    // Three arrangements are tested with SharesRing, and the first
                                    // that holds wins. The first gives state 3 and the other two
                                    // give state 4.
                                    if (SharesRing(
                                            next.nextShared.prevVertex,
                                            current
                                        ))
                                    {
                                        current.nextSegmentClass = (global::Internal.TopologySegmentClass)3;
                                        next.prevSegmentClass = (global::Internal.TopologySegmentClass)3;
                                        // other starts one link along current's nextShared ring
                                        // and moves on until its owner differs. The ring must hold
                                        // a vertex with a different owner for this loop to stop.
                                        other = current.nextShared;
                                        for (; (object)other.owner == (object)current.owner; other = other.nextShared)
                                        {
                                        }
                                        // For state 3 the partner's forward side is flagged,
                                        // meaning its nextSegmentClass and the prevSegmentClass of
                                        // its nextVertex, so the partner edge starts at other.
                                        other.nextSegmentClass = (global::Internal.TopologySegmentClass)3;
                                        other.nextVertex.prevSegmentClass = (global::Internal.TopologySegmentClass)3;
                                        matched = true;
                                    }
                                    else if (SharesRing(
                                                 next.nextShared.nextVertex,
                                                 current
                                             ))
                                    {
                                        current.nextSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        next.prevSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        other = current.nextShared;
                                        for (; (object)other.owner == (object)current.owner; other = other.nextShared)
                                        {
                                        }
                                        // For state 4 the partner's backward side is flagged
                                        // instead, meaning its prevSegmentClass and its
                                        // prevVertex's nextSegmentClass, so the partner edge ends
                                        // at other.
                                        other.prevSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        other.prevVertex.nextSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        matched = true;
                                    }
                                    else if (SharesRing(
                                                 next,
                                                 current.nextShared.prevVertex
                                             ))
                                    {
                                        current.nextSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        next.prevSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        other = current.nextShared;
                                        for (; (object)other.owner == (object)current.owner; other = other.nextShared)
                                        {
                                        }
                                        other.prevSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        other.prevVertex.nextSegmentClass = (global::Internal.TopologySegmentClass)4;
                                        matched = true;
                                    }
                                }
                                if (!matched)
                                {
                                    // An unshared current vertex passes on the class of the edge
                                    // before it, so a run of edges between shared vertices shares
                                    // one IsInside result. IsInside runs only when current is
                                    // shared or its previous edge has no class yet.
                                    if ((!current.isShared) &&
                                        (current.prevSegmentClass != (global::Internal.TopologySegmentClass)0))
                                    {
                                        state = current.prevSegmentClass;
                                    }
                                    else
                                    {
                                        // The probe point is picked in this order. When next has
                                        // no nextShared link, the vertex after next is used if it
                                        // also has none, and next otherwise. Failing that, current
                                        // is used if it is unshared, then next if it is unshared,
                                        // and last the midpoint. For shared ends (0,0) and (2,4)
                                        // the probe is (1,2).
                                        if (next.nextShared == null)
                                        {
                                            after = next.nextVertex;
                                            if (after.nextShared == null)
                                            {
                                                probe = after.position;
                                            }
                                            else
                                            {
                                                probe = next.position;
                                            }
                                        }
                                        else if (!current.isShared)
                                        {
                                            probe = current.position;
                                        }
                                        else if (!next.isShared)
                                        {
                                            probe = next.position;
                                        }
                                        else
                                        {
                                            probe.X = (current.position.X + next.position.X
                                                   ) / 2;
                                            probe.Y = (current.position.Y + next.position.Y
                                                   ) / 2;
                                        }

                                        // Besides setting the state, the test records on subject
                                        // whether any edge was found inside (hasInside) or outside
                                        // (hasOutside).
                                        if ((clip as global::Internal.TopologyShape).IsInside(
                                                probe
                                            ))
                                        {
                                            state = (global::Internal.TopologySegmentClass)1;
                                            (subject as global::Internal.TopologyShape).hasInside = true;
                                        }
                                        else
                                        {
                                            state = (global::Internal.TopologySegmentClass)2;
                                            (subject as global::Internal.TopologyShape).hasOutside = true;
                                        }
                                    }

                                    current.nextSegmentClass = state;
                                    next.prevSegmentClass = state;
                                }
                            }

                            // After the block above, current.nextSegmentClass is never 0, so every
                            // edge gets class 1, 2, 3 or 4.
                            edge.segmentClass = current.nextSegmentClass;
                            // Overlap edges are linked to their partner edge through sharedEdge in both
                            // directions. TraceOutline uses that link to mark both edges as used together,
                            // and TracePolylineCombination uses it to tell shared edges apart.
                            if (current.nextShared != null)
                            {
                                if (edge.segmentClass == (global::Internal.TopologySegmentClass)3)
                                {
                                    // Class 3 pairs this edge with the partner's nextEdge and
                                    // class 4 with its prevEdge, matching the forward and backward
                                    // flagging above. When no partner is returned, the edge is
                                    // left without a sharedEdge.
                                    other = FindSharedPolygonPartner(
                                        current
                                    );
                                    if (other != null)
                                    {
                                        other.nextEdge.sharedEdge = edge;
                                        edge.sharedEdge = other.nextEdge;
                                    }
                                }
                                else if (edge.segmentClass == (global::Internal.TopologySegmentClass)4)
                                {
                                    other = FindSharedArcPartner(
                                        current
                                    );
                                    if (other != null)
                                    {
                                        other.prevEdge.sharedEdge = edge;
                                        edge.sharedEdge = other.prevEdge;
                                    }
                                }
                            }
                            vertexIndex++;
                        } while (vertexIndex != vertexLast);
                    }
                    // An abort inside the vertex loop also ends the part loop here, so the
                    // remaining parts get no edges.
                    if (FAbort)
                    {
                        break;
                    }
                    partIndex++;
                } while (partIndex != partLast);
            }
        }

        /// <summary>
        /// Frees every node in the list from last to first, and then the list itself. With 3 nodes
        /// the indices are 2, 1 and 0. stop is lowered to -1 so the do-while ends after index 0,
        /// and an empty list skips the loop. The list must not be used after this call.
        /// </summary>
        internal void FreeNodeList(
            LorlaRel.RTL.TList<object> nodes
        )
        {

            int index;

            int stop = 0;
            index = nodes.Count - 1;
            if (index >= stop)
            {
                stop--;
                do
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(
                        nodes[index] as global::Internal.TopologyNode
                    );
                    index--;
                } while (index != stop);
            }
            LorlaRel.RTL.__Global.FreeObjectNotNil(
                nodes
            );
        }

        /// <summary>
        /// Runs a polygon overlay and turns its output into a new polygon. Degenerate or empty
        /// inputs are answered without an overlay. Otherwise builders for both inputs go into
        /// FGraphA and FGraphB, OverlayPolygons produces a builder shape, and the builders are
        /// freed before that output is fixed, oriented and written into a new polygon. Returns null
        /// when nothing remains.
        /// </summary>
        internal DRAROVEL_Shape CombinePolygons(
            DRAROVEL_ShapePolygon first,
            DRAROVEL_ShapePolygon second,
            DRAROVEL_TopologyCombineType combineType
        )
        {

            DRAROVEL_Topology self = this;
            global::Internal.TopologyShape output;
            DRAROVEL_Shape result = null;
            // Only part 0 is checked, and a first part with fewer than 3 points counts as no
            // polygon. Intersection and difference then give null, and the other types give a copy
            // of second, or null when second's part 0 is degenerate too.
            if (first.GetPartSize(
                    0
                ) < 3)
            {
                if ((combineType == DRAROVEL_TopologyCombineType.Intersection) ||
                    (combineType == DRAROVEL_TopologyCombineType.Difference))
                {
                    return result;
                }
                else
                {
                    if (second.GetPartSize(
                            0
                        ) >= 3)
                    {
                        result = (object)second.CreateCopy(
                        ) as DRAROVEL_ShapePolygon;
                    }

                    return result;
                }
            }

            // With a usable first but a degenerate second, intersection gives null and every other
            // type, difference included, gives a copy of first.
            if (second.GetPartSize(
                    0
                ) < 3)
            {
                if (combineType == DRAROVEL_TopologyCombineType.Intersection)
                {
                    return result;
                }
                else
                {
                    result = (object)first.CreateCopy(
                    ) as DRAROVEL_ShapePolygon;
                    return result;
                }
            }

            // FShapeA and FShapeB keep references to the inputs and are not cleared on any return
            // path.
            FShapeA = first;
            FShapeB = second;
            self.FreeGraphs(
            );
            // The builder's first argument is false for polygon inputs here, and true for the line
            // inputs in ClipArcByPolygon and CombineArcs.
            FGraphA = new global::Internal.TopologyShape(
                false,
                (DRAROVEL_Shape)first,
                this
            );
            object temp;
            // An empty first builder is treated like a degenerate first polygon. It is freed, and
            // then intersection and difference give null and the other types a copy of second;
            // unlike the earlier check, second's size is not looked at here.
            if ((FGraphA as global::Internal.TopologyShape).Count == 0)
            {
                temp = FGraphA;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphA = (object)temp;
                if ((combineType == DRAROVEL_TopologyCombineType.Intersection) ||
                    (combineType == DRAROVEL_TopologyCombineType.Difference))
                {
                    return result;
                }
                else
                {
                    result = (object)second.CreateCopy(
                    ) as DRAROVEL_ShapePolygon;
                    return result;
                }
            }
            FGraphB = new global::Internal.TopologyShape(
                false,
                (DRAROVEL_Shape)second,
                this
            );
            // When second's builder is empty, both builders are freed, intersection gives null and
            // every other type gives a copy of first.
            if ((FGraphB as global::Internal.TopologyShape).Count == 0)
            {
                temp = FGraphA;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphA = (object)temp;
                temp = FGraphB;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphB = (object)temp;
                if (combineType != DRAROVEL_TopologyCombineType.Intersection)
                {
                    result = (object)first.CreateCopy(
                    ) as DRAROVEL_ShapePolygon;
                }
                return result;
            }

            // OverlayPolygons gets FGraphA and FGraphB as subject and clip, so its swap and
            // restore leave the same builders in the fields.
            output = self.OverlayPolygons(
                FGraphA,
                FGraphB,
                combineType
            ) as global::Internal.TopologyShape;
            temp = FGraphB;
            // The builders are freed right after OverlayPolygons, because the output holds only its own new
            // vertex copies.
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphB = (object)temp;
            temp = FGraphA;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphA = (object)temp;
            // OverlayPolygons returns null after an abort or when no ring was kept, and result
            // then stays null.
            if (output != null)
            {
                if (output.Count > 0)
                {
                    // FixAndOrient works on the output builder before the polygon is created and
                    // filled from it.
                    output.FixAndOrient(
                        this
                    );
                    // The new polygon takes the layer and dimension of first only.
                    result = new DRAROVEL_ShapePolygon(
                        null,
                        null,
                        false,
                        0,
                        first.Layer,
                        first.Dimension
                    );
                    // The new shape keeps the first shape's lock level when that level is at least
                    // Projection. Otherwise it uses Extent. Unlock is called only after ToShape has
                    // filled in the parts.
                    if (__Global.GisLockGreaterThanEqual(
                            first.LockLevel,
                            DRAROVEL_Lock.Projection
                        ))
                    {
                        result.Lock(
                            first.LockLevel
                        );
                    }
                    else
                    {
                        result.Lock(
                            DRAROVEL_Lock.Extent
                        );
                    }
                    output.ToShape(
                        ref result
                    );
                    result.IsFixed = true;
                    result.Unlock(
                    );
                }
                // The output builder is freed whether or not it had parts.
                temp = output;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                output = (global::Internal.TopologyShape)temp;
            }
            return result;
        }

        /// <summary>
        /// Core polygon overlay. It classifies the edges of each input against the other, builds
        /// and sorts the node lists at shared vertices, then traces outlines from every unused
        /// edge. FGraphA and FGraphB are swapped to the arguments for the run and restored on every
        /// return path. Returns null when aborted or when no ring survives.
        /// </summary>
        internal object OverlayPolygons(
            object subject,
            object clip,
            DRAROVEL_TopologyCombineType combineType
        )
        {

            DRAROVEL_Topology self = this;
            global::Internal.TopologyPart contour;
            int index, reverseIndex;
            global::Internal.TopologyEdge edge;
            int direction = 0;
            object savedSubject = FGraphA;
            object savedClip = FGraphB;
            FGraphA = subject;
            FGraphB = clip;
            global::Internal.TopologyShape output;
            object result = null;

            // IntersectGraphs takes no arguments and works on FGraphA and FGraphB, which is why
            // the fields are replaced first. An abort here returns without calling FreeNewEdges.
            self.IntersectGraphs(
            );
            if (FAbort)
            {
                FGraphA = savedSubject;
                FGraphB = savedClip;
                return result;
            }


            // Classification runs both ways, subject against clip and then clip against subject.
            // An abort after either pass frees the partial graph through FreeNewEdges.
            self.ClassifyEdges(
                FGraphA,
                FGraphB
            );
            if (FAbort)
            {
                FreeNewEdges(
                );
                FGraphA = savedSubject;
                FGraphB = savedClip;
                return result;
            }


            self.ClassifyEdges(
                FGraphB,
                FGraphA
            );
            if (FAbort)
            {
                FreeNewEdges(
                );
                FGraphA = savedSubject;
                FGraphB = savedClip;
                return result;
            }

            // result is created only after both classification passes, so the abort returns above
            // have nothing of it to free.
            result = new global::Internal.TopologyShape(
            );
            // The combine type goes into FCombineType before tracing, because KeepsNode and
            // ChooseNextEdge receive no combine type argument.
            FCombineType = combineType;
            // FNodeGroups starts empty for each run and is freed below, together with every group
            // in it, after tracing.
            FNodeGroups = new LorlaRel.RTL.TList<object>(
            );
            // Nodes are created only after both classification passes, because AddSharedNodes reads the isShared
            // flags those passes depend on.
            self.AddSharedNodes(
                FGraphA
            );
            self.AddSharedNodes(
                FGraphB
            );
            // Angles are set for every group first, and then each group is sorted with
            // __Global.Iu. ChooseNextEdge depends on the resulting order when it steps through a
            // group.
            int last = FNodeGroups.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    self.SetNodeAngles(
                        FNodeGroups[index] as LorlaRel.RTL.TList<object>
                    );
                    index++;
                } while (index != last);
            }
            last = FNodeGroups.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    (FNodeGroups[index] as LorlaRel.RTL.TList<object>).Sort(
                        new System.Comparison<object>(
                            __Global.Iu
                        )
                    );
                    index++;
                } while (index != last);
            }
            // FCombinedGraph is not read again in this method. Its parts are cleared before it is
            // freed below.
            FCombinedGraph = (FGraphA as global::Internal.TopologyShape).CombineWith(
                FGraphB as global::Internal.TopologyShape
            );

            contour = new global::Internal.TopologyPart(
            );
            last = FNewEdges.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    // Edges are taken in FNewEdges order, so edges appended by the first
                    // ClassifyEdges pass come before those of the second. Edges already marked
                    // visited by an earlier trace are skipped.
                    edge = FNewEdges[index] as global::Internal.TopologyEdge;
                    if (edge.visited)
                    {
                    }
                    else
                    {
                        // KeepsNode decides whether this edge belongs to the result for the current
                        // combine type, and in which direction. The walk starts at the edge's
                        // start vertex for direction 0 and at its end vertex otherwise.
                        if (self.KeepsNode(
                                edge,
                                ref direction
                            ))
                        {
                            // direction persists across iterations and has meaning only after
                            // KeepsNode returns true. When KeepsNode returns false nothing is
                            // traced, and the contour falls into the clearing branches below.
                            if (direction == 0)
                            {
                                self.TraceOutline(
                                    edge.startVertex,
                                    direction,
                                    contour
                                );
                            }
                            else
                            {
                                self.TraceOutline(
                                    edge.endVertex,
                                    direction,
                                    contour
                                );
                            }
                        }

                        // A ring is kept only if it has at least 3 vertices and |doubledArea|, which is
                        // twice its area, is greater than FTolerance. Smaller rings are cleared with
                        // ClearContour and the contour object is reused for the next trace.
                        if (contour.vertices.Count >= 3)
                        {
                            if (LorlaRel.RTL.__Global.Abs(
                                    contour.doubledArea
                                ) > FTolerance)
                            {
                                // The first kept ring sets result's extent, and each later ring
                                // widens it on any side where it reaches further.
                                if ((result as global::Internal.TopologyShape).GetPartCount(
                                    ) == 0)
                                {
                                    (result as global::Internal.TopologyShape).extent = contour.extent;
                                }
                                else
                                {
                                    output = result as global::Internal.TopologyShape;
                                    if (output.extent.XMin > contour.extent.XMin)
                                    {
                                        output.extent.XMin = contour.extent.XMin;
                                    }
                                    if (output.extent.XMax < contour.extent.XMax)
                                    {
                                        output.extent.XMax = contour.extent.XMax;
                                    }
                                    if (output.extent.YMin > contour.extent.YMin)
                                    {
                                        output.extent.YMin = contour.extent.YMin;
                                    }
                                    if (output.extent.YMax < contour.extent.YMax)
                                    {
                                        output.extent.YMax = contour.extent.YMax;
                                    }
                                }

                                // SetOwner ties the contour to result before AddPart. Since result
                                // now holds that contour, a new one is made for the next trace.
                                contour.SetOwner(
                                    result as global::Internal.TopologyShape
                                );
                                (result as global::Internal.TopologyShape).AddPart(
                                    contour
                                );
                                contour = new global::Internal.TopologyPart(
                                );
                            }
                            else
                            {
                                contour.ClearContour(
                                );
                            }
                        }
                        else
                        {
                            contour.ClearContour(
                            );
                        }
                    }
                    index++;
                } while (index != last);
            }
            // Groups are freed from last to first with FreeNodeList, which also frees each group's
            // nodes. FNodeGroup serves as the loop variable.
            last = 0;
            reverseIndex = FNodeGroups.Count - 1;
            if (reverseIndex >= last)
            {
                last--;
                do
                {
                    FNodeGroup = FNodeGroups[reverseIndex] as LorlaRel.RTL.TList<object>;
                    self.FreeNodeList(
                        FNodeGroup
                    );
                    reverseIndex--;
                } while (reverseIndex != last);
            }
            object temp = FNodeGroups;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FNodeGroups = (LorlaRel.RTL.TList<object>)temp;

            (FCombinedGraph as global::Internal.TopologyShape).ClearParts(
            );
            temp = FCombinedGraph;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FCombinedGraph = (object)temp;
            // The spare contour is freed here only when it has no vertices.
            if (contour.vertices.Count == 0)
            {
                temp = contour;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                contour = (global::Internal.TopologyPart)temp;
            }

            // FreeNewEdges runs after the node groups are gone and before the result is checked.
            FreeNewEdges(
            );

            // numParts equal to 0 means no ring was kept, so the result is freed and null is returned.
            if ((result as global::Internal.TopologyShape).numParts == 0)
            {
                temp = result;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                result = (object)temp;
            }
            else
            {
                (result as global::Internal.TopologyShape).isPolygon = true;
                (result as global::Internal.TopologyShape).tolerance = (FGraphA as global::Internal.TopologyShape
                                            ).tolerance;
                (result as global::Internal.TopologyShape).boundaryTolerance = (FGraphA as global::Internal.TopologyShape).
                    boundaryTolerance;
                (result as global::Internal.TopologyShape).partList.Sort(
                    new System.Comparison<global::Internal.TopologyPart>(
                        __Global.Xd
                    )
                );
                // The tolerances above come from FGraphA, which still holds the subject argument
                // here because the saved fields are restored only afterwards. The parts are sorted
                // with __Global.Xd, and SplitSelfIntersections runs only when FFixingShape is set.
                if (FFixingShape)
                {
                    (result as global::Internal.TopologyShape).SplitSelfIntersections(
                    );
                }
            }

            FGraphA = savedSubject;
            FGraphB = savedClip;

            return result;
        }

        /// <summary>
        /// Clips a line by a polygon, and the polygon needs at least 3 points in part 0. After
        /// IntersectGraphs and a single ClassifyEdges pass of the line against the polygon, the
        /// edges in FNewEdges are filtered by class and chained into parts of a new line. Only
        /// Intersection and Difference can keep edges; any other type leaves the result empty, and
        /// an empty result is freed.
        /// </summary>
        internal DRAROVEL_Shape ClipArcByPolygon(
            DRAROVEL_ShapeArc arc,
            DRAROVEL_ShapePolygon polygon,
            DRAROVEL_TopologyCombineType combineType
        )
        {

            DRAROVEL_Topology self = this;
            DRAROVEL_Topology.ArcClipState state;
            int index, reverseIndex;
            global::Internal.TopologyEdge edge;
            bool include;
            int inPart;

            var initial = new DRAROVEL_Topology.ArcClipState();
            state = initial;
            DRAROVEL_Shape result;
            if (polygon.GetPartSize(
                    0
                ) < 3)
            {
                // With a degenerate polygon, difference returns the whole line (CopyAllParts copies it
                // into the new shape) and intersection returns null.
                if (combineType == DRAROVEL_TopologyCombineType.Difference)
                {
                    state.res = new DRAROVEL_ShapeArc(
                        null,
                        null,
                        false,
                        0,
                        null,
                        arc.Dimension
                    );
                    state.res.Lock(
                        DRAROVEL_Lock.Extent
                    );
                    CopyAllParts(
                        ref state,
                        arc
                    );
                    state.res.Unlock(
                    );
                }
                else
                {
                    state.res = null;
                }

                result = state.res;
                return result;
            }

            FShapeA = arc;
            FShapeB = polygon;
            self.FreeGraphs(
            );
            // The line builder is made from FShapeA, which was just set to arc.
            FGraphA = new global::Internal.TopologyShape(
                true,
                FShapeA,
                this
            );
            object temp;
            // An empty line builder gives null for every combine type.
            if ((FGraphA as global::Internal.TopologyShape).Count == 0)
            {
                temp = FGraphA;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphA = (object)temp;
                result = null;
                return result;
            }
            FGraphB = new global::Internal.TopologyShape(
                false,
                (DRAROVEL_Shape)polygon,
                this
            );
            // With an empty polygon builder both builders are freed, difference returns a copy of
            // the line, and every other type returns null.
            if ((FGraphB as global::Internal.TopologyShape).Count == 0)
            {
                temp = FGraphA;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphA = (object)temp;
                temp = FGraphB;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                FGraphB = (object)temp;
                if (combineType == DRAROVEL_TopologyCombineType.Difference)
                {
                    result = (object)arc.CreateCopy(
                    ) as DRAROVEL_ShapeArc;
                }
                else
                {
                    result = null;
                }
                return result;
            }

            // result is created and locked before any edge is examined, and if it ends up empty it
            // is freed instead of unlocked. It takes the line's layer and dimension.
            result = new DRAROVEL_ShapeArc(
                null,
                null,
                false,
                0,
                arc.Layer,
                arc.Dimension
            );
            // The lock rule is the same as in CombinePolygons: the line's own lock level when it
            // is at least Projection, and Extent otherwise.
            if (__Global.GisLockGreaterThanEqual(
                    arc.LockLevel,
                    DRAROVEL_Lock.Projection
                ))
            {
                result.Lock(
                    arc.LockLevel
                );
            }
            else
            {
                result.Lock(
                    DRAROVEL_Lock.Extent
                );
            }
            FCombineType = combineType;

            self.IntersectGraphs(
            );
            // Only the line's edges are classified against the polygon; the polygon's edges are
            // not, so FNewEdges holds the line's edges in part order.
            self.ClassifyEdges(
                FGraphA,
                FGraphB
            );
            inPart = 0;
            int last = FNewEdges.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    edge = FNewEdges[index] as global::Internal.TopologyEdge;
                    DRAROVEL_TopologyCombineType mode = combineType;
                    // Intersection keeps every edge whose class is not 2, which covers inside
                    // edges (1) and edges along the polygon boundary (3 and 4). Difference keeps
                    // only outside edges (2), and any other combine type keeps nothing.
                    switch (mode)
                    {
                        case DRAROVEL_TopologyCombineType.Intersection:
                            include = edge.segmentClass != (global::Internal.TopologySegmentClass)2;
                            break;
                        case DRAROVEL_TopologyCombineType.Difference:
                            include = edge.segmentClass == (global::Internal.TopologySegmentClass)2;
                            break;
                        default:
                            include = false;
                            break;
                    }

                    // A new part starts after any skipped edge. It also starts after an edge whose
                    // end vertex has nextVertex pointing to itself, which marks the end of a source
                    // part, so separate input parts never merge.
                    if (include)
                    {
                        // A part starts with the start point of its first kept edge, and each kept
                        // edge then adds its end point. With e0 and e1 kept, e2 dropped and e3
                        // kept, the result has the parts (e0.start, e0.end, e1.end) and (e3.start,
                        // e3.end).
                        if (inPart == 0)
                        {
                            result.AddPart(
                            );
                            result.AddPoint3D(
                                edge.startVertex.sourcePoint3D
                            );
                            inPart = 1;
                        }
                        result.AddPoint3D(
                            edge.endVertex.sourcePoint3D
                        );
                        if ((object)edge.endVertex.nextVertex == (object)edge.endVertex)
                        {
                            inPart = 0;
                        }
                    }
                    else
                    {
                        inPart = 0;
                    }

                    index++;
                } while (index != last);
            }
            temp = FGraphA;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphA = (object)temp;
            temp = FGraphB;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphB = (object)temp;

            // Edges are freed in reverse order, and then FNewEdges itself.
            last = 0;
            reverseIndex = FNewEdges.Count - 1;
            if (reverseIndex >= last)
            {
                last--;
                do
                {
                    edge = FNewEdges[reverseIndex] as global::Internal.TopologyEdge;
                    LorlaRel.RTL.__Global.FreeObjectNotNil(
                        FNewEdges[reverseIndex] as global::Internal.TopologyEdge
                    );
                    reverseIndex--;
                } while (reverseIndex != last);
            }
            temp = FNewEdges;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FNewEdges = (LorlaRel.RTL.TList<object>)temp;
            // An empty result is freed. Only a non-empty result is unlocked before it is returned.
            if (result.IsEmpty)
            {
                temp = result;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                result = (DRAROVEL_Shape)temp;
            }
            else
            {
                result.Unlock(
                );
            }

            return result;
        }

        /// <summary>
        /// Combines two polylines. If the second line has fewer than 2 points, every type except
        /// intersection returns a copy of the first line made through CopyArcParts. If the first builder is
        /// empty, only union and symmetric difference return the second line.
        /// </summary>
        internal DRAROVEL_Shape CombineArcs(
            DRAROVEL_ShapeArc first,
            DRAROVEL_ShapeArc second,
            DRAROVEL_TopologyCombineType combineType
        )
        {

            DRAROVEL_Topology self = this;
            DRAROVEL_Topology.ArcCombineState state;
            global::Internal.TopologyShape output, firstBuilder, secondBuilder;

            var initial = new DRAROVEL_Topology.ArcCombineState();
            state = initial;
            state.res = null;

            DRAROVEL_Shape result;
            if (second.GetPartSize(
                    0
                ) < 2)
            {
                if (combineType != DRAROVEL_TopologyCombineType.Intersection)
                {
                    // These early copies get no layer. They keep the source line's dimension and
                    // are locked at Extent only while CopyArcParts runs.
                    state.res = new DRAROVEL_ShapeArc(
                        null,
                        null,
                        false,
                        0,
                        null,
                        first.Dimension
                    );
                    state.res.Lock(
                        DRAROVEL_Lock.Extent
                    );
                    CopyArcParts(
                        ref state,
                        first
                    );
                    state.res.Unlock(
                    );
                }

                result = state.res;
                return result;
            }

            FShapeA = first;
            FShapeB = second;
            self.FreeGraphs(
            );
            // The builders are kept in locals, not in FGraphA and FGraphB.
            // TracePolylineCombination stores them in those fields itself.
            firstBuilder = new global::Internal.TopologyShape(
                true,
                (DRAROVEL_Shape)first,
                this
            );
            object temp;
            if (firstBuilder.Count == 0)
            {
                temp = firstBuilder;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                firstBuilder = (global::Internal.TopologyShape)temp;
                if ((combineType ==
                     DRAROVEL_TopologyCombineType.SymmetricalDifference) ||
                    (combineType == DRAROVEL_TopologyCombineType.Union))
                {
                    state.res = new DRAROVEL_ShapeArc(
                        null,
                        null,
                        false,
                        0,
                        null,
                        second.Dimension
                    );
                    state.res.Lock(
                        DRAROVEL_Lock.Extent
                    );
                    CopyArcParts(
                        ref state,
                        second
                    );
                    state.res.Unlock(
                    );
                }

                result = state.res;
                return result;
            }
            secondBuilder = new global::Internal.TopologyShape(
                true,
                (DRAROVEL_Shape)second,
                this
            );
            // With an empty second builder both builders are freed, and every type except
            // intersection returns a copy of first.
            if (secondBuilder.Count == 0)
            {
                temp = firstBuilder;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                firstBuilder = (global::Internal.TopologyShape)temp;
                temp = secondBuilder;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                secondBuilder = (global::Internal.TopologyShape)temp;
                if (combineType != DRAROVEL_TopologyCombineType.Intersection)
                {
                    state.res = new DRAROVEL_ShapeArc(
                        null,
                        null,
                        false,
                        0,
                        null,
                        first.Dimension
                    );
                    state.res.Lock(
                        DRAROVEL_Lock.Extent
                    );
                    CopyArcParts(
                        ref state,
                        first
                    );
                    state.res.Unlock(
                    );
                }

                result = state.res;
                return result;
            }

            // TracePolylineCombination frees both builders on every path. The FGraphA and FGraphB fields it sets are freed
            // again below.
            output = self.TracePolylineCombination(
                firstBuilder,
                secondBuilder,
                combineType
            ) as global::Internal.TopologyShape;
            if (output != null)
            {
                // The result takes first's layer and dimension and the same lock rule as in
                // CombinePolygons. The output builder is freed after ToShape and before Unlock.
                result = new DRAROVEL_ShapeArc(
                    null,
                    null,
                    false,
                    0,
                    first.Layer,
                    first.Dimension
                );
                if (__Global.GisLockGreaterThanEqual(
                        first.LockLevel,
                        DRAROVEL_Lock.Projection
                    ))
                {
                    result.Lock(
                        first.LockLevel
                    );
                }
                else
                {
                    result.Lock(
                        DRAROVEL_Lock.Extent
                    );
                }
                output.ToShape(
                    ref result
                );
                temp = output;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                output = (global::Internal.TopologyShape)temp;
                result.Unlock(
                );
            }
            else
            {
                result = null;
            }

            temp = FGraphA;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphA = (object)temp;
            temp = FGraphB;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphB = (object)temp;

            return result;
        }

        /// <summary>
        /// Combines two line builders by tracing. It stores them in FGraphA and FGraphB without
        /// saving earlier values and runs IntersectGraphs. It then calls MarkSharedPolylineSegments
        /// on the subject and creates edges for both inputs in state.edges_list. Edges that the
        /// combine type excludes are marked visited in advance, and every edge still unused starts
        /// a trace through TracePart. Returns the output builder when it has parts and null
        /// otherwise.
        /// </summary>
        internal object TracePolylineCombination(
            object subject,
            object clip,
            DRAROVEL_TopologyCombineType combineType
        )
        {

            DRAROVEL_Topology self = this;
            DRAROVEL_Topology.PolylineCombineState state;
            int index, reverseIndex;
            global::Internal.TopologyVertex start, link;
            global::Internal.TopologyShape output;
            global::Internal.TopologyPart contour;
            global::Internal.zdJ direction;
            global::Internal.TopologyEdge edge;
            global::Internal.TopologyShape owner;
            int steps;

            var initial = new DRAROVEL_Topology.PolylineCombineState();
            state = initial;
            // state carries this instance, the edge list and the current vertex between the helper
            // calls.
            state.topology = this;

            object result = null;
            FGraphA = subject;
            FGraphB = clip;
            FCombineType = combineType;
            self.IntersectGraphs(
            );
            state.edges_list = new LorlaRel.RTL.TList<global::Internal.TopologyEdge>(
            );
            state.edges_list.Capacity = (FGraphA as global::Internal.TopologyShape).Count + (FGraphB as global::Internal.TopologyShape).Count;
            MarkSharedPolylineSegments(
                ref state,
                FGraphA as global::Internal.TopologyShape
            );
            CreatePolylineEdges(
                ref state,
                FGraphA as global::Internal.TopologyShape
            );
            CreatePolylineEdges(
                ref state,
                FGraphB as global::Internal.TopologyShape
            );

            int last;
            DRAROVEL_TopologyCombineType mode = combineType;
            // The switch excludes edges by marking them visited. Intersection drops all clip edges
            // and every subject edge without a sharedEdge, and difference drops all clip edges and
            // every subject edge with one. Symmetric difference drops every edge that has a
            // sharedEdge, from both inputs. Union has no case, so every edge stays available.
            switch (mode)
            {
                case DRAROVEL_TopologyCombineType.Intersection:
                    last = state.edges_list.Count - 1;
                    index = default;
                    if (index <= last)
                    {
                        last++;
                        do
                        {
                            edge = state.edges_list[index];
                            if ((object)edge.startVertex.owner == FGraphB)
                            {
                                edge.visited = true;
                            }
                            else
                            {
                                if (edge.sharedEdge == null)
                                {
                                    edge.visited = true;
                                }
                            }
                            index++;
                        } while (index != last);
                    }
                    break;
                case DRAROVEL_TopologyCombineType.Difference:
                    last = state.edges_list.Count - 1;
                    index = default;
                    if (index <= last)
                    {
                        last++;
                        do
                        {
                            edge = state.edges_list[index];
                            if ((object)edge.startVertex.owner == FGraphB)
                            {
                                edge.visited = true;
                            }
                            else
                            {
                                if (edge.sharedEdge != null)
                                {
                                    edge.visited = true;
                                }
                            }
                            index++;
                        } while (index != last);
                    }
                    break;
                case DRAROVEL_TopologyCombineType.SymmetricalDifference:
                    last = state.edges_list.Count - 1;
                    index = default;
                    if (index <= last)
                    {
                        last++;
                        do
                        {
                            edge = state.edges_list[index];
                            if (edge.sharedEdge != null)
                            {
                                edge.visited = true;
                            }
                            index++;
                        } while (index != last);
                    }
                    break;
            }

            output = new global::Internal.TopologyShape(
            );
            contour = null;
            last = state.edges_list.Count - 1;
            index = default;
            if (index <= last)
            {
                last++;
                do
                {
                    edge = state.edges_list[index];
                    if (edge.visited)
                    {
                    }
                    else
                    {
                        // Each trace starts with direction 0 at the edge's start vertex and may
                        // move along shared links before TracePart runs.
                        direction = (global::Internal.zdJ)0;

                        state.vertex = edge.startVertex;
                        // owner is the builder of the start vertex, and both walks receive it.
                        owner = state.vertex.owner;
                        if (contour == null)
                        {
                            contour = new global::Internal.TopologyPart(
                            );
                        }

                        // While the vertex is shared, the linked vertex from nextShared is
                        // examined. If it begins an unused, unshared edge and has no edge before
                        // it, WalkForward moves there and direction becomes 1. If it ends an
                        // unshared, unused edge and has no edge after it, WalkBackward moves there
                        // and direction becomes 0. The search stops on any other vertex, on a
                        // return to start, or on reaching the link's own nextShared.
                        start = state.vertex;
                        steps = 0;
                        while (state.vertex.isShared)
                        {
                            link = state.vertex.nextShared;
                            steps++;
                            // steps reaches 3 on the third pass, so at most two walks run.
                            if (steps > 2)
                            {
                                break;
                            }
                            if ((link.nextEdge != null) &&
                                (link.prevEdge == null) &&
                                (link.nextEdge.sharedEdge == null) &&
                                (!link.nextEdge.visited))
                            {
                                state.vertex = WalkForward(
                                    ref state,
                                    link,
                                    owner
                                );
                                if ((object)state.vertex == (object)link.nextShared)
                                {
                                    break;
                                }
                                if ((object)state.vertex == (object)start)
                                {
                                    break;
                                }
                                direction = (global::Internal.zdJ)1;
                            }
                            else if ((link.prevEdge != null) &&
                                     (link.nextEdge == null) &&
                                     (link.prevEdge.sharedEdge == null))
                            {
                                if (link.prevEdge.visited)
                                {
                                    break;
                                }
                                state.vertex = WalkBackward(
                                    ref state,
                                    link,
                                    owner
                                );
                                if ((object)state.vertex == (object)link.nextShared)
                                {
                                    break;
                                }
                                if ((object)state.vertex == (object)start)
                                {
                                    break;
                                }
                                direction = (global::Internal.zdJ)0;
                            }
                            else
                            {
                                break;
                            }
                        }

                        TracePart(
                            ref state,
                            state.vertex,
                            direction,
                            contour
                        );
                        // A contour with more than one vertex goes into output and a new one is
                        // made for the next trace. Otherwise the same contour object is passed to
                        // the next TracePart call.
                        if (contour.vertices.Count > 1)
                        {
                            output.AddPart(
                                contour
                            );
                            contour = null;
                        }
                    }
                    index++;
                } while (index != last);
            }
            object temp;
            // A leftover contour that never went into output is freed.
            if (contour != null)
            {
                temp = contour;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                contour = (global::Internal.TopologyPart)temp;
            }

            last = 0;
            // Edges are freed from last to first, and then the list itself.
            reverseIndex = state.edges_list.Count - 1;
            if (reverseIndex >= last)
            {
                last--;
                do
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(
                        state.edges_list[reverseIndex]
                    );
                    reverseIndex--;
                } while (reverseIndex != last);
            }
            temp = state.edges_list;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            state.edges_list = (LorlaRel.RTL.TList<global::Internal.TopologyEdge>)temp;

            // output is returned only when it has parts. Otherwise it is freed and result stays
            // null.
            if (output.numParts > 0)
            {
                result = output;
            }
            else
            {
                temp = output;
                LorlaRel.RTL.__Global.FreeObject(
                    ref temp
                );
                output = (global::Internal.TopologyShape)temp;
            }

            // The builders held in FGraphA and FGraphB are freed here, after the edges.
            temp = FGraphA;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphA = (object)temp;
            temp = FGraphB;
            LorlaRel.RTL.__Global.FreeObject(
                ref temp
            );
            FGraphB = (object)temp;

            return result;
        }

    } //~class

} // LorlaRel.RENNORIX
