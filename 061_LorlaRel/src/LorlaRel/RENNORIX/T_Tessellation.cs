/*
 * Triangulates planar polygon contours, treating inner contours as holes, by clipping convex
 * corners from doubly linked rings of nodes and recording each clipped corner as a triangle with
 * X, Y, Z and per-corner M values. Callers run InitVariables, add vertices grouped by part number
 * through AddVertex or AddVertexTuv, call Execute, then read triangles by index. Each finished
 * part is validated, oriented and closed into a ring as the next part begins. Execute sorts a
 * parallel point array by X then Y so containment tests scan only a triangle's X window, and an
 * inner contour found inside a candidate triangle is spliced into the outer ring through two
 * appended bridge nodes.
 */
using System;

using LorlaRel.RTL;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Overrides doDestroy from DRAROVEL_ObjectDisposable to release its arrays. The static
    /// constructors here and in the nested structs run a token check before the type is first used.
    /// </summary>
    internal class T_Tessellation : DRAROVEL_ObjectDisposable
    {
		/// <summary>
		/// Index of the first node of the part being collected. When the part ends, this node and
		/// the node at nodNum - 1 are linked to each other to close the ring.
		/// </summary>
		internal int firstNode                               ;
		/// <summary>
		/// Number of nodes still waiting to be triangulated. Execute sets it to nodNum, each bridge
		/// raises it by two and each triangle lowers it by one. doTriangulation cuts it to the
		/// nodes off the finished contour before starting another contour.
		/// </summary>
		internal int curNode                                 ;
        /// <summary>
        /// Count of unclipped nodes on the contour being clipped, which are the nodes whose Part is
        /// 0. addTriangle lowers it by one, and a value of 2 means the ring is down to a single
        /// edge.
        /// </summary>
        internal int extNode                                 ;
        /// <summary>
        /// While vertices are added, this is the caller's part number of the group being collected.
        /// doTriangulation reuses it for the Part index of the start node.
        /// </summary>
        internal int curPart                                 ;

        /// <summary>
        /// Number of nodes in use and the next free index in ar3DNodes and arPnts. Bridge nodes
        /// appended during triangulation raise it past baseNum.
        /// </summary>
        internal int nodNum ;
        /// <summary>
        /// Largest _part value passed to AddVertex or AddVertexTuv.
        /// </summary>
        internal int partNum  ;

        /// <summary>
        /// id1, id2 and id3 hold the candidate corner: the edge id1 to id2 and the node that
        /// follows id2 in the ring. search passes id1 and id2 by reference into getNextPoint, so
        /// the parameters there and these fields are the same variables.
        /// </summary>
        internal int id1                                     ;
        internal int id2                                     ;
        internal int id3                                     ;
        /// <summary>
        /// Number of triangles written so far, which is also the next free slot in the three
        /// triangle arrays.
        /// </summary>
        internal int triNum                                  ;

        /// <summary>
        /// Smallest X seen while adding vertices. It starts at 1e37 so the first vertex replaces
        /// it.
        /// </summary>
        internal double minX                                 ;

        /// <summary>
        /// Node index of the first vertex that reached minX. Triangulation begins there, and later
        /// from the node that setNewExternalContour returns.
        /// </summary>
        internal int startPnt                                ;

        /// <summary>
        /// Holds nodNum as it was at the start of Execute. Nodes at or above this index are bridge
        /// nodes with no entry in arPnts, so getNextPoint scans them in a separate pass.
        /// </summary>
        internal int baseNum;

        /// <summary>
        /// Nodes indexed by Id, each one linked into a ring through Prev and Next. Sel becomes 1
        /// once the node is clipped, and Pos is the node's index in the sorted arPnts.
        /// </summary>
        internal T_3DNode [] ar3DNodes ;
        /// <summary>
        /// Holds Id, X and Y for each added vertex and is reordered by X, then Y, before
        /// triangulation. Only these entries move; ar3DNodes keeps its order.
        /// </summary>
        internal T_Pnt[] arPnts ;
        /// <summary>
        /// arTriangles, arTrianglesM and arTrianglesIds are filled together by addTriangle under
        /// the same index and are doubled together when full.
        /// </summary>
        internal T_Triangle [] arTriangles ;
        internal DRAROVEL_SingleVector [] arTrianglesM ;
        internal T_Ids[] arTrianglesIds;
        /// <summary>
        /// Holds triNum as it was after the last pass of doTriangulation that added a triangle.
        /// This lets the loop detect passes that added nothing.
        /// </summary>
        internal int TrianglesCount ;
        /// <summary>
        /// One entry per part. Fst and Lst bound the part's node range, and Spt holds startPnt as
        /// it was before the part began. Tp is true when the part's signed area is negative.
        /// </summary>
        internal T_Part[] arParts ;

        /// <summary>
        /// Counts consecutive passes in doTriangulation that added no triangle; once it exceeds
        /// extNode, the loop stops.
        /// </summary>
        public int EmergencyCode;

        /// <summary>
        /// Writes into each node's Pos the index its point holds in the sorted arPnts, so a node
        /// index can be turned into a place in X order. Returns how many sorted neighbours share
        /// exactly the same X and Y.
        /// </summary>
        internal int setSortedPosition()
        {
            int i;
            int iF = 0;

            double  Xx = arPnts[0].X;
            double  Yx = arPnts[0].Y;

            ar3DNodes[arPnts[0].Id].Pos = 0;
                     
            double X;
            double Y;

            for( i = 1; i < nodNum; i++ )
            {
                ar3DNodes[arPnts[i].Id].Pos = i;

                X = arPnts[i].X;
                Y = arPnts[i].Y;
                // Comparing only adjacent pairs is enough, because sorting by X and then Y puts
                // equal points next to each other. Example: the sorted points (1,2), (1,2), (3,0)
                // give a count of 1.
                if( ( Xx == X ) && ( Yx == Y ) )
                {
                    iF++;
                }
                Xx = X;
                Yx = Y;
            }

            return iF;
        }

        /// <summary>
        /// Returns the lowest Pos of id1, id2 and id3 in _i1 and the highest in _i2, which is the
        /// span of arPnts between the triangle's leftmost and rightmost corners. Example: Pos
        /// values 7, 2 and 5 take the else branch because 7 is not below 2, giving _i2 = max(7,5) =
        /// 7 and _i1 = min(2,5) = 2.
        /// </summary>
        internal void getSortedPosition( ref int _i1, ref int _i2 )
        {
            int i1;
            int i2;
            int i3;


            i1 = ar3DNodes[id1].Pos;
            i2 = ar3DNodes[id2].Pos;
            i3 = ar3DNodes[id3].Pos;

            // When i1 < i2, the minimum is i1 or i3 and the maximum is i2 or i3; the else branch
            // mirrors this with the roles of i1 and i2 exchanged.
            if( i1 < i2 )
            {
                if( i1 < i3 )
                {
                    _i1 = i1;
                }
                else
                {
                    _i1 = i3;
                }

                if( i2 < i3 )
                {
                    _i2 = i3;
                }
                else
                {
                    _i2 = i2;
                }
            }
            else
            {
                if( i1 > i3 )
                {
                    _i2 = i1;
                }
                else
                {
                    _i2 = i3;
                }

                if( i2 < i3 )
                {
                    _i1 = i2;
                }
                else
                {
                    _i1 = i3;
                }
            }
        }

        /// <summary>
        /// Finds the first node whose Part is not 0 and marks its whole ring as the new outer
        /// contour. It sets extNode to the ring's length and returns that first node, or -1 when no
        /// node is found. Example: for ring a, b, c, d found at a, a is marked, the walk marks b, c
        /// and d, stops at a because a's Next is b, and leaves extNode at 4.
        /// </summary>
        internal int setNewExternalContour()
        {
            int i;
            int j;

            for( i = 0; i < nodNum; i++ )
            {
                if( ar3DNodes[i].Part != 0 )
                {
                    break;
                }
            }

            if( i == nodNum )
            {
                return -1;

            }

            ar3DNodes[i].Part = 0;
            i = ar3DNodes[i].Next;

            extNode = 1;

            // j is the second node, so the loop ends on the node whose Next leads back to it; that
            // node is the first node, which is already marked.
            j = ar3DNodes[i].Id;

            while( true )
            {
                if( ar3DNodes[i].Next == j )
                {
                    break;
                }
                else
                {
                    ar3DNodes[i].Part = 0;
                    extNode++;
                    i = ar3DNodes[i].Next;
                }
            }

            return i;
        }

        /// <summary>
        /// Writes into _dis the perpendicular distance from node _id to the line through id1 and
        /// id2. Returns 0 when the foot of the perpendicular falls strictly between the two nodes
        /// in X (in Y for a vertical line) and 1 otherwise. Returns -1, leaving _dis unchanged,
        /// when id1 and id2 coincide.
        /// </summary>
        internal int distance( int _id, ref double _dis )
        {
            double t1;
            double t2;
            double t3;
            double t4;
            double t5;
            double t6;

            double Xx1, Yx1;
            double Xx2, Yx2;
            double Xx3, Yx3;

            double X;
            double Y;
                 
            Xx1 = ar3DNodes[id1].X;
            Yx1 = ar3DNodes[id1].Y;

            Xx2 = ar3DNodes[id2].X;
            Yx2 = ar3DNodes[id2].Y;

            Xx3 = ar3DNodes[_id].X;
            Yx3 = ar3DNodes[_id].Y;

            double l_X;
            double l_Y;
            
            // Shifts all three points so that id1 lies at the origin; distances do not change
            // under this shift.
            l_X = Xx1;
            l_Y = Yx1;

            Xx1 = 0;
            Yx1 = 0;

            Xx2 -= l_X;
            Yx2 -= l_Y;

            Xx3 -= l_X;
            Yx3 -= l_Y;           

            // Orders the two line points by X, so the strict range tests further down can use Xx1
            // < X < Xx2.
            if( Xx1 > Xx2 )
            {                
                t1 = Xx2;
                Xx2 = Xx1;
                Xx1 = t1;

                t1 = Yx2;
                Yx2 = Yx1;
                Yx1 = t1;
            }

            // For a vertical line, the distance is the horizontal gap, computed as the square root
            // of its square, which equals its absolute value.
            if( Xx1 == Xx2 )
            {               
                if( Yx1 == Yx2 )
                {
                    return -1;
                }

                Y = Yx3;

                _dis = (double)Math.Sqrt(( ( ( Xx3 - Xx1 ) * ( Xx3 - Xx1 ) ) ));

                if( ( ( ( Y > Yx1 ) && ( Y < Yx2 ) ) || ( ( Y > Yx2 ) && (Y < Yx1 ) ) ) )
                {
                    return 0;
                }
                else
                {
                    return 1;
                }                               
            }

            // For a horizontal line, the distance is the vertical gap.
            if( Yx1 == Yx2 )
            {
                X = Xx3;
            
                _dis = (double)Math.Sqrt(((Yx3 - Yx1) * (Yx3 - Yx1)));
                
                if( ( ( X > Xx1 ) && ( X < Xx2 ) ) )
                {
                    return 0;
                }
                else
                {
                    return 1;
                }                               
            }

            // In the general case, t1 and t2 are the line's slope and intercept, t3 and t4 are
            // those of the perpendicular through the point, and (t5, t6) is where the two cross,
            // the foot. Example: the line (0,0) to (2,2) and the point (2,0) give t1 = 1, t2 = 0,
            // t3 = -1, t4 = 2, foot (1,1), distance √2, and return 0 because 1 lies between 0 and
            // 2.
            t1 = ( Yx1 - Yx2 ) / ( Xx1 - Xx2 );

            t2 = -1.0 * t1 * Xx1 + Yx1;

            t3 = -1.0 / t1;
         
            t4 = Yx3 - t3 * Xx3;

            t5 = ( t4 - t2 ) / ( t1 - t3 );

            t6 = t1 * t5 + t2;

            X = t5;
            _dis = (double)Math.Sqrt(( ( Yx3 - t6 ) * ( Yx3 - t6 ) ) + ( ( Xx3 - t5 ) * ( Xx3 - t5 ) ));

            if( ( ( X > Xx1 ) && ( X < Xx2 ) ) )
            {
                return 0;
            }
            else
            {                
                return 1;
            }            
        }

        /// <summary>
        /// Splices the ring that holds node _i into the outer ring right after node _id2. Each node
        /// of _i's ring gets Part _lnk_part and, for Part 0, is counted into extNode. Two appended
        /// nodes repeat the points of _i and _id2, so the merged ring runs _id2, _i, around the
        /// inner ring to _i's old predecessor, then the new _i node, the new _id2 node, and on to
        /// _id2's old successor. Returns _i, which getNextPoint makes the pending triangle's third
        /// corner.
        /// </summary>
        internal int linkInternalContour( int _id1, int _id2, int _i, int _lnk_part )
        {
            int i;
            int j;
            int k;

            // k and j are read before any links change, because the splice below overwrites _id2's
            // Next and _i's Prev.
            k = ar3DNodes[_id2].Next;

            int i1;
            j = ar3DNodes[_i].Prev;
         


        i = _i;

        i1 = ar3DNodes[i].Id;

        // Walks the inner ring once, starting at _i and stopping when it returns to _i's Id. The
        // extNode guard returns -1 if more nodes are counted than exist, which ends a walk that
        // never gets back to _i.
        while (true)
            {
                ar3DNodes[i].Part = _lnk_part;
                i = ar3DNodes[i].Next;

                if( _lnk_part == 0 )
                {
                    extNode++;
                }

                if( ( i1 == i ) )
                {
                    break;
                }
                else if( extNode > nodNum )
                {
                    return -1;
                }
            }
            // Points _id2 forward to _i and _i back to _id2, then points _i's old predecessor j at
            // the index the first new node is about to take.
            ar3DNodes[_i].Prev = _id2;
            ar3DNodes[_id2].Next = _i;
            ar3DNodes[j].Next = nodNum;


            unchecked
            {
                // Grows the node array to exactly one slot beyond the nodes in use, so the new
                // node can be written at index nodNum.
                int newSize = 1 + nodNum;
                System.Array.Resize<T_3DNode>(ref ar3DNodes, Convert.ToInt32(newSize));
            }

            // This new node stands for _i where the ring leaves the inner contour: it follows j
            // and leads to the second new node at nodNum + 1.
            ar3DNodes[nodNum] = ar3DNodes[_i];
            ar3DNodes[nodNum].Id = nodNum;
            ar3DNodes[nodNum].Part = _lnk_part;
            ar3DNodes[nodNum].Prev = j;
            ar3DNodes[nodNum].Next = nodNum + 1;

            nodNum++;
            curNode++;

            if( _lnk_part == 0 )
            {
                extNode++;
            }

            unchecked
            {
                int newSize = 1 + nodNum;
                System.Array.Resize<T_3DNode>(ref ar3DNodes, Convert.ToInt32(newSize));
            }
            // This new node stands for _id2: it follows the first new node and leads to k, whose
            // Prev is set back to it, closing the merged ring. Each appended node raises nodNum,
            // curNode and, for Part 0, extNode.
            ar3DNodes[nodNum] = ar3DNodes[_id2];
            ar3DNodes[nodNum].Id = nodNum;
            ar3DNodes[nodNum].Part = _lnk_part;
            ar3DNodes[nodNum].Prev = nodNum - 1;
            ar3DNodes[nodNum].Next = k;
            ar3DNodes[k].Prev = nodNum;

            nodNum++;
            curNode++;

            if( _lnk_part == 0 )
            {
                extNode++;
            }

            return _i;
        }

        /// <summary>
        /// Finds the third corner for the candidate triangle whose first edge runs from _id1 to
        /// _id2 and returns its node index, or -1 when the corner cannot be clipped. The corner is
        /// refused when checkDirection gives -1, when fewer than three distinct nodes remain, or
        /// when a node of the current outer contour lies inside the triangle. When inner-contour
        /// nodes with Tp false lie inside, the one nearest the edge's line is bridged in and
        /// becomes the third corner.
        /// </summary>
        internal int getNextPoint( ref int _id1, ref int _id2 )
        {
            T_Tessellation self = this;
            T_IsPIn triangle;

            int idx = 0;
            int iF = 0;
            int iF2 = 0;
            int nr = 0;

            double pDis = 0;

            int indMax;
            int indMin;
            int id;

            double distMin = 1e37;


            triangle = new T_IsPIn();

            indMax = 0;
            indMin = 0; id = 0;
            // Takes as id3 the first unclipped node after _id2, moving _id2 onto each clipped node
            // it passes on the way.
            while( true )
            {
                id3 = ar3DNodes[_id2].Next;

                if( ar3DNodes[id3].Sel == 0 )
                {
                    break;
                }
                _id2 = id3;
            }

            // If id3 or _id2 equals _id1, the ring has fewer than three distinct nodes and cannot
            // form a triangle.
            if( ( _id1 == id3 ) || ( _id1 == _id2 ) )
            {
                return -1;
            }

            triangle.x1 = ar3DNodes[_id1].X;
            triangle.y1 = ar3DNodes[_id1].Y;
            triangle.x2 = ar3DNodes[_id2].X;
            triangle.y2 = ar3DNodes[_id2].Y;
            triangle.x3 = ar3DNodes[id3].X;
            triangle.y3 = ar3DNodes[id3].Y;

            // Limits the containment scans to the arPnts window between the lowest and highest
            // sorted positions of the three corners; the end position itself is not scanned.
            self.getSortedPosition( ref indMin, ref indMax );

            // Corners with a positive cross product are refused; a zero cross product, meaning a
            // straight run, passes.
            nr = self.checkDirection( _id1, _id2, id3 );

            if( nr == -1 )
            {
                return -1;
            }

            // Only unclipped nodes are tested. Nodes at exactly a corner's coordinates are
            // skipped, because the inside test includes edges and corners, so such nodes would
            // otherwise count as inside.
            for( nr = indMin; nr < indMax; nr++ )
            {
                id = arPnts[nr].Id;
                idx = id;
                triangle._x = ar3DNodes[idx].X;
                triangle._y = ar3DNodes[idx].Y;

                if( ar3DNodes[idx].Sel == 0 )
                {
                    double X;
                    double Y;
                
                    X = 0;
                    Y = 0;
                
                    X = ar3DNodes[idx].X;
                    Y = ar3DNodes[idx].Y;

                    bool xg = false;
                    
                    if( ( X == ar3DNodes[id1].X ) && ( Y == ar3DNodes[id1].Y ) )
                    {
                        xg = true;
                    }
                    else if( ( X == ar3DNodes[id2].X ) && ( Y == ar3DNodes[id2].Y ) )
                    {
                        xg = true;
                    }
                    else if( ( X == ar3DNodes[id3].X ) && ( Y == ar3DNodes[id3].Y ) )
                    {
                        xg = true;
                    }
                    else
                    {
                        xg = false;
                    }
                  
                    if( ( ( !xg ) && ( isPointInTriangle( ref triangle ) ) ) )
                    {
                        // A node of the current outer contour inside the triangle means clipping
                        // this corner would cut across the contour, so the corner is refused.
                        if( ar3DNodes[idx].Part == 0 )
                        {
                            return -1;
                        }

                        // iF2 keeps the sorted position of the last inside node found on an inner
                        // contour whose Tp is false.
                        if( ( ar3DNodes[idx].Sel == 0 ) && ( arParts[ar3DNodes[idx].Part].Tp == false ) )
                        {
                            iF = 1;
                            iF2 = nr;
                        }
                    }
                }
            }

            // Bridge nodes have no arPnts entry, so they are checked here by node index from
            // baseNum to nodNum under the same rules. This scan stops at the first qualifying
            // inner node.
            if( baseNum < nodNum )
            {
                indMin = baseNum;

                indMax = nodNum;

                for( nr = indMin; nr < indMax; nr++ )
                {
                    triangle._x = ar3DNodes[nr].X;
                    triangle._y = ar3DNodes[nr].Y;

                    if( ar3DNodes[nr].Sel == 0 )
                    {
                        double X;
                        double Y;

                        X = 0;
                        Y = 0;

                        X = ar3DNodes[nr].X;
                        Y = ar3DNodes[nr].Y;

                        bool xg = false;

                        if( ( X == ar3DNodes[id1].X ) && ( Y == ar3DNodes[id1].Y ) )
                        {
                            xg = true;
                        }
                        else if( ( X == ar3DNodes[id2].X ) && ( Y == ar3DNodes[id2].Y ) )
                        {
                            xg = true;
                        }
                        else if( ( X == ar3DNodes[id3].X ) && ( Y == ar3DNodes[id3].Y ) )
                        {
                            xg = true;
                        }
                        else
                        {
                            xg = false;
                        }

                        if( ( ( !xg ) && ( isPointInTriangle( ref triangle ) ) ) )
                        {
                            if( ar3DNodes[nr].Part == 0 )
                            {
                                return -1;
                            }
                            id = nr;
                            idx = id;

                            if( ( ar3DNodes[idx].Sel == 0 ) && ( arParts[ar3DNodes[idx].Part].Tp == false ) )
                            {
                                iF = 1;
                                break;
                            }
                        }
                    }
                }
            }

            // Starts the search for the bridge target with the distance of the inner node found by
            // the first scan, then rescans the window for a closer one. Example: inside inner
            // nodes at distances 3 and 1 from the line through id1 and id2 leave iF2 on the node
            // at distance 1.
            if( iF == 1 )
            {
                T_Tessellation selfDistance = this;
                id = arPnts[iF2].Id;
                selfDistance.distance( id, ref distMin );

                self.getSortedPosition( ref indMin, ref indMax );

                for( nr = indMin; nr < indMax; nr++ )
                {
                    id = arPnts[nr].Id;
                    idx = id;
                    triangle._x = ar3DNodes[idx].X;
                    triangle._y = ar3DNodes[idx].Y;

                    double X;
                    double Y;

                    X = 0;
                    Y = 0;

                    X = ar3DNodes[idx].X;
                    Y = ar3DNodes[idx].Y;
                    bool xg = false;

                    if( ( X == ar3DNodes[id1].X ) && ( Y == ar3DNodes[id1].Y ) )
                    {
                        xg = true;
                    }
                    else if( ( X == ar3DNodes[id2].X ) && ( Y == ar3DNodes[id2].Y ) )
                    {
                        xg = true;
                    }
                    else if( ( X == ar3DNodes[id3].X ) && ( Y == ar3DNodes[id3].Y ) )
                    {
                        xg = true;
                    }
                    else
                    {
                        xg = false;
                    }

                    // This rescan skips clipped nodes through Sel != 1 and measures only nodes
                    // that are off the outer contour.
                    if( ( ( !xg ) && ( ar3DNodes[idx].Sel != 1 ) ) && ( isPointInTriangle( ref triangle ) ) )
                    {
                        if( ar3DNodes[idx].Part != 0 )
                        {
                            self.distance( idx, ref pDis );

                            if( pDis < distMin )
                            {
                                distMin = pDis;

                                iF2 = nr;
                            }
                        }
                    }
                }

                T_Tessellation selfLink = this;
                T_Tessellation selfTarget = this;

                unchecked
                {
                    int linkFrom = _id1;
                    int linkTo = _id2;
                    id = arPnts[iF2].Id;
                    // Merges the chosen node's ring into the outer contour after _id2 and takes
                    // the returned node as the triangle's third corner. A -1 from the merge is
                    // passed back to the caller as a refusal.
                    selfTarget.id3 = selfLink.linkInternalContour(linkFrom, linkTo, id, 0);
                }

                return id3;
            }
            else
            {                
                return id3;
            }
        }

        /// <summary>
        /// Returns the sign of the cross product of id1→id2 and id1→id3, inverted: -1 for positive,
        /// 0 for collinear, 1 for negative. Example: (0,0), (1,0), (1,1) give 1·1 − 1·0 = 1, so the
        /// result is -1, which getNextPoint treats as a corner it may not clip.
        /// </summary>
        internal int checkDirection( int _id1, int _id2, int _id3 )
        {
            double valu1 = ( ( ar3DNodes[_id2].X - ar3DNodes[_id1].X ) * ( ar3DNodes[_id3].Y - ar3DNodes[_id1].Y ) ) - ( ( ar3DNodes[_id3].X - ar3DNodes[_id1].X ) * ( ar3DNodes[_id2].Y - ar3DNodes[_id1].Y ) );

            if( valu1 > 0 )
            {
                return -1;
            }
            else if( valu1 == 0 )
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Clips node _id2: it marks the node as done and links _id1 directly to _id3, so walks
        /// around the ring pass over it. Then it appends triangle (_id1, _id2, _id3) with its
        /// coordinates, M values and node indices.
        /// </summary>
        internal void addTriangle( int _id1, int _id2, int _id3 )
        {
            

            int newSize;

            ar3DNodes[_id2].Sel = 1;

            ar3DNodes[_id1].Next = ar3DNodes[_id3].Id;
            ar3DNodes[_id3].Prev = ar3DNodes[_id1].Id;

            // When triNum reaches capacity, all three triangle arrays double together, for example
            // from 32 to 64 slots, so they keep the same length and indexing.
            if( ( unchecked( (int) ( arTriangles.Length - 1 + 1 ) ) == triNum ) )
            {
                unchecked
                {
                    newSize = 2 * ( arTriangles.Length - 1 + 1 );
                    System.Array.Resize<T_Triangle>(ref arTriangles, Convert.ToInt32(newSize));

                    newSize = 2 * ( arTrianglesM.Length - 1 + 1 );
                    System.Array.Resize<DRAROVEL_SingleVector >(ref arTrianglesM, Convert.ToInt32(newSize));

                    newSize = 2 * ( arTrianglesIds.Length - 1 + 1 );
                    System.Array.Resize<T_Ids>(ref arTrianglesIds, Convert.ToInt32(newSize));
                }
            }

            arTriangles[triNum].X1 = ar3DNodes[_id1].X;
            arTriangles[triNum].Y1 = ar3DNodes[_id1].Y;
            arTriangles[triNum].Z1 = ar3DNodes[_id1].Z;
            arTriangles[triNum].X2 = ar3DNodes[_id2].X;
            arTriangles[triNum].Y2 = ar3DNodes[_id2].Y;
            arTriangles[triNum].Z2 = ar3DNodes[_id2].Z;
            arTriangles[triNum].X3 = ar3DNodes[_id3].X;
            arTriangles[triNum].Y3 = ar3DNodes[_id3].Y;
            arTriangles[triNum].Z3 = ar3DNodes[_id3].Z;

            // M values are narrowed to float, one per corner, and stored in the X, Y and Z slots
            // of the vector.
            arTrianglesM[triNum].X = (float)ar3DNodes[_id1].M;
            arTrianglesM[triNum].Y = (float)ar3DNodes[_id2].M;
            arTrianglesM[triNum].Z = (float)ar3DNodes[_id3].M;

            arTrianglesIds[triNum].Id1 = _id1;
            arTrianglesIds[triNum].Id2 = _id2;
            arTrianglesIds[triNum].Id3 = _id3;
            triNum++;

            // One node has left the contour, so curNode and extNode each drop by one.
            curNode--;
            extNode--;
        }

        /// <summary>
        /// Clips corners around the current outer ring. Each round first tries the corner after the
        /// edge id1 to id2, then walks back to the nearest unclipped node before id1 and tries
        /// again from there. After a refusal, the edge shifts one node (backward in the first half,
        /// forward in the second) for at most three tries. Three refusals in a row end the search,
        /// as does a ring reduced to two nodes.
        /// </summary>
        internal void search()
        {
            T_Tessellation self = this;
            for( ; ; )
            {
                id3 = self.getNextPoint( ref id1, ref id2 );

                if( id3 == -1 )
                {
                    id2 = id1;

                    id1 = ar3DNodes[id1].Prev;
                    id3 = self.getNextPoint( ref id1, ref id2 );

                    if( id3 == -1 )
                    {
                        id2 = id1;

                        id1 = ar3DNodes[id1].Prev;
                        id3 = self.getNextPoint( ref id1, ref id2 );

                        if( id3 == -1 )
                        {
                            break;
                        }
                    }
                }

                self.addTriangle( id1, id2, id3 );

                if( extNode == 2 )
                {
                    break;
                }

                // After a clip, the edge from id1 to id3 exists. Walking back from id1 over
                // clipped nodes finds the nearest unclipped node before it, and id2 ends on that
                // node's successor.
                id2 = id1;

                while( true )
                {
                    id1 = ar3DNodes[id2].Prev;

                    if( ar3DNodes[id1].Sel == 0 )
                    {
                        break;
                    }
                    else
                    {
                        id2 = id1;
                    }
                }

                id3 = self.getNextPoint( ref id1, ref id2 );

                if( id3 == -1 )
                {
                    id1 = id2;
                    id2 = ar3DNodes[id2].Next;

                    id3 = self.getNextPoint( ref id1, ref id2 );

                    if( id3 == -1 )
                    {
                        id1 = id2;
                        id2 = ar3DNodes[id2].Next;

                        id3 = self.getNextPoint( ref id1, ref id2 );

                        if( id3 == -1 )
                        {
                            break;
                        }
                    }
                }

                self.addTriangle( id1, id2, id3 );

                // Continues from the newest edge, from id1 to the old third corner, by making that
                // corner the next id2.
                id2 = id3;

                if( extNode == 2 )
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Performs one bubble-sort step on arPnts positions _i1 to _i2, which all share one X. It
        /// swaps the Y and Id of the first adjacent pair that is out of Y order and returns -1, or
        /// returns 0 when the run is already in order. X needs no swap because it is equal across
        /// the run.
        /// </summary>
        internal int swapNode( int _i1, int _i2 )
        {
            int i;
            int t;

            double y1;
            double y2;
            double tmY;

       
            for( i = _i1; i < _i2; i++ )
            {
                y1 = arPnts[i].Y;
                y2 = arPnts[i + 1].Y;

                if( y1 > y2 )
                {
                    tmY = y2;
                    arPnts[i + 1].Y = y1;
                    arPnts[i].Y = tmY;
                 
                    t = arPnts[i + 1].Id;
                    arPnts[i + 1].Id = arPnts[i].Id;
                    arPnts[i].Id = t;

                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sorts each run of equal X in the X-sorted arPnts by Y, calling swapNode until it reports
        /// no swap. Example: X values 1, 2, 2, 2, 5 give a run at positions 1 to 3, which is
        /// sorted, and the walk then continues from position 3.
        /// </summary>
        internal void sortNodeArray( int _num )
        {
            T_Tessellation self = this;
            int index = 0;
            int i1;
            int i2;

            double value1 = arPnts[index].X;

            while( true )
            {
                index++;

                if( index == _num )
                {
                    return;
                }

                double value2 = arPnts[index].X;

                if( value1 == value2 )
                {
                    i1 = index - 1;
                    i2 = i1;

                    // Extends i2 while the next point has the same X; it ends on the run's last
                    // position or on _num - 1.
                    while( true )
                    {
                        if( i2 + 1 < _num )
                        {
                            i2++;
                        }
                        else
                        {
                            break;
                        }
                        if( value1 != arPnts[i2].X )
                        {
                            i2--;

                            break;
                        }
                    }

                    while( true )
                    {
                        if( self.swapNode( i1, i2 ) == 0 )
                        {
                            break;
                        }
                    }

                    index = i2;
                }

                value1 = value2;
            }
        }

        /// <summary>
        /// Sorts arPnts positions _low to _high by X through sortByX.
        /// </summary>
        internal void quickSort( int _low, int _high )
        {
            sortByX( _low, _high );
        }
       
        /// <summary>
        /// Triangulates the contour that holds startPnt, then repeats on any untouched contour that
        /// remains, and returns the running triangle count. When the start node's Part P is not 0,
        /// the values 0 and P are exchanged across all nodes, so the contour holding the start
        /// point becomes the outer one, and extNode is recounted from it.
        /// </summary>
        internal int doTriangulation()
        {
            T_Tessellation self = this;
            id1 = startPnt;
            int P = ar3DNodes[startPnt].Part;
            curPart = P;
           

            if( P != 0 )
            {
                extNode = 0;

                int j1;
                int j2;

                j2 = nodNum - 1;
                j1 = 0;
                if( j1 <= j2 )
                {
                    j2++;
                    do
                    {                   
                        if( ar3DNodes[j1].Part == 0 )
                        {
                            ar3DNodes[j1].Part = P;
                        }
                        else
                        {
                            if( ar3DNodes[j1].Part == P )
                            {
                                ar3DNodes[j1].Part = 0;
                                extNode++;
                            }
                        }
                        j1++;
                    } while( j1 != j2 );            
                }
            }

            id2 = ar3DNodes[startPnt].Next;

            self.search()
                ;

            // Walks the ring from id1 and starts a new search at each unclipped node until the
            // contour is down to two nodes; a clipped id1 is moved one node further first. Each
            // pass that adds no triangle raises EmergencyCode, and the walk stops once the counter
            // exceeds extNode.
            while( true )
            {
                id1 = ar3DNodes[id1].Next;

                if( ar3DNodes[id1].Sel == 0 )
                {
                    if( extNode <= 2 )
                    {
                        break;
                    }
                    id2 = ar3DNodes[id1].Next;

                    self.search()
;

                    if( triNum != TrianglesCount )
                    {
                        TrianglesCount = triNum;
                        EmergencyCode = 0;
                    }
                    else
                    {
                        // With three or fewer outer nodes left, the counter is reset to 0 before
                        // leaving.
                        if( EmergencyCode > extNode )
                        {
                            if( extNode <= 3 )
                            {
                                EmergencyCode = 0;
                            }

                            break;
                        }
                        else
                        {
                            EmergencyCode++;
                        }
                    }
                }
                else
                {
                    id1 = ar3DNodes[id1].Next;
                }
            }

            // If nodes remain off this contour, curNode becomes their count. When at least three
            // are left, the ring of the first such node becomes the new outer contour and is
            // triangulated by a recursive call.
            if( extNode != curNode )
            {

                curNode = curNode - extNode;

                if( curNode >= 3 )
                {
                    startPnt = self.setNewExternalContour();

                    if( startPnt != -1 )
                    {
                        self.doTriangulation();
                    }
                }
            }

            return triNum;
        }

        /// <summary>
        /// Intersects segment (x1,y1)-(x2,y2) with segment (x3,y3)-(x4,y4) using the parametric
        /// form and writes the crossing of the two lines to _xr and _yr. Returns 0 when the
        /// crossing lies on both segments, ends included, and 1 otherwise. Parallel lines return 1
        /// with (0, 0). Example: (0,0)-(2,2) and (0,2)-(2,0) give numerators -4 and -4 over -8, so
        /// both parameters are 0.5, the point is (1,1), and the result is 0.
        /// </summary>
        internal int intersect( double _x1, double _y1, double _x2, double _y2, 
                                double _x3, double _y3, double _x4, double _y4, 
                                ref double _xr, ref double _yr )
        {
            double ta;
            double tb;
            double ua;
            double ub;
            double dnm;

            double t1;

            t1 = ( ( _x4 - _x3 ) * ( _y1 - _y3 ) ) - ( ( _y4 - _y3 ) * ( _x1 - _x3 ) );
            ta = t1;

            t1 = ( ( _x2 - _x1 ) * ( _y1 - _y3 ) ) - ( ( _y2 - _y1 ) * ( _x1 - _x3 ) );
            ua = t1;

            tb = ( ( _y4 - _y3 ) * ( _x2 - _x1 ) ) - ( ( _x4 - _x3 ) * ( _y2 - _y1 ) );
             
            dnm = tb;

            if( dnm != 0 )
            {
                ta = ta / dnm;
                ub = ua / dnm;

                if( ( ( ( ta >= 0 ) && ( ta <= 1 ) ) && ( ( ub >= 0 ) && ( ub <= 1 ) ) ) )
                {
                    _xr = _x1 + ( ta * ( _x2 - _x1 ) );
                    _yr = _y1 + ( ta * ( _y2 - _y1 ) );

                    return 0;
                }
                _xr = _x1 + ( ta * ( _x2 - _x1 ) );
                _yr = _y1 + ( ta * ( _y2 - _y1 ) );

                return 1;
            }
            _xr = 0;
            _yr = 0;
            
            return 1;
        }

        /// <summary>
        /// Sets the end of the last, still open, part to nodNum - 1 and validates it. A part with
        /// fewer than three nodes or a zero signed area is dropped through delPart, and false is
        /// returned. Otherwise Tp records the orientation, removeLowAngle collapses small loops,
        /// and true is returned.
        /// </summary>
        internal bool checkPart()
        {
            T_Tessellation.T_PartContext LocalVars;


            LocalVars = new T_Tessellation.T_PartContext();
            LocalVars.self = this;
            bool ChkPart = false;

            LocalVars.p = (int)( arParts.GetUpperBound( 0 ) );

            arParts[LocalVars.p].Lst = nodNum - 1;

            if( ( nodNum - arParts[LocalVars.p].Fst ) < 3 )
            {
                T_Tessellation.delPart(ref LocalVars);

                return ChkPart;
            }


            switch( T_Tessellation.order(ref LocalVars) )
            {
                case -1:
                    {
                        arParts[LocalVars.p].Tp = true;

                        break;
                    }
                case 1:
                    {
                        arParts[LocalVars.p].Tp = false;
                        break;
                    }
                default:
                    {
                        T_Tessellation.delPart(ref LocalVars);
                        return ChkPart;
                    }
            }

            T_Tessellation.removeLowAngle(ref LocalVars);

            ChkPart = true;

            return ChkPart;
        }

        /// <summary>
        /// Appends a part entry that begins at nodNum and saves the current startPnt in Spt, so
        /// delPart can restore startPnt if this part is later dropped.
        /// </summary>
        internal void addPart()
        {
            unchecked
            {
                int newSize = 1 + arParts.Length - 1 + 1;
                System.Array.Resize<T_Part>(ref arParts, newSize);
            }


            arParts[(int)( arParts.GetUpperBound( 0 ) )].Nr = (int)( arParts.GetUpperBound( 0 ) );
            arParts[(int)( arParts.GetUpperBound( 0 ) )].Fst = nodNum;
            arParts[(int)( arParts.GetUpperBound( 0 ) )].Spt = startPnt;
        }

        protected internal override void doDestroy()
        {
            System.Array.Resize<T_3DNode>(ref ar3DNodes, 0);

            System.Array.Resize<T_Pnt>(ref arPnts, 0);

            System.Array.Resize<T_Triangle>(ref arTriangles, 0);
          
            System.Array.Resize<T_Part>(ref arParts, 0);

            System.Array.Resize<DRAROVEL_SingleVector >(ref arTrianglesM, 0);

            System.Array.Resize<T_Ids>(ref arTrianglesIds, 0);

            base.doDestroy();
        }

        public T_Tessellation()
        {
            LorlaRel.RENNORIX.RuntimeGuard.Initialize();
        }

        /// <summary>
        /// Resets all counters and sets up the buffers: the node, point and triangle arrays start
        /// with 32 slots, and arParts holds one entry beginning at node 0. It must run before
        /// AddVertex or AddVertexTuv, which read these arrays.
        /// </summary>
        public void InitVariables()
        {
            
            firstNode = 0;
            
            curNode = 0;

            extNode = 0;
           
            curPart = 0;
            
            triNum = 0;
            
            nodNum = 0;
            
            partNum = 0;
            
            minX = 1e37;
            
            startPnt = 0;
            
            EmergencyCode = 0;


            // ar3DNodes is cut to zero length before it grows, so all 32 new slots start at
            // default values. The other arrays are resized directly and keep whatever earlier
            // entries still fit.
            unchecked
            {
                int newSize =  0;
                System.Array.Resize<T_3DNode>(ref ar3DNodes, newSize);
            }

            unchecked
            {
                int newSize = 16 * 2;
                System.Array.Resize<T_3DNode>(ref ar3DNodes, Convert.ToInt32(newSize));
            }

            unchecked
            {
                int newSize = 16 * 2;
                System.Array.Resize<T_Pnt>(ref arPnts, newSize);
            }

            unchecked
            {
                int newSize = 16 * 2;
                System.Array.Resize<T_Triangle>(ref arTriangles, Convert.ToInt32(newSize));
            }

            unchecked
            {
                int newSize = 16 * 2;
                System.Array.Resize<DRAROVEL_SingleVector >(ref arTrianglesM, newSize);
            }

            unchecked
            {
                int newSize =  16 * 2;
                System.Array.Resize<T_Ids>(ref arTrianglesIds, newSize);
            }

            unchecked
            {
                int newSize = 0 + 1;
                System.Array.Resize<T_Part>(ref arParts, Convert.ToInt32(newSize));
            }


            arParts[(int)( arParts.GetUpperBound( 0 ) )].Nr = (int)( arParts.GetUpperBound( 0 ) );
            arParts[(int)( arParts.GetUpperBound( 0 ) )].Fst = 0;
        }

        /// <summary>
        /// Appends one vertex to the part given by _part. A change of _part closes the part
        /// collected so far: checkPart validates it, and if it is accepted, a new part entry opens
        /// and the old nodes are joined into a ring; a rejected part's nodes are discarded.
        /// Example: parts 5, 5, 5, 7 give the first three nodes Part 0. At the 7 those three form a
        /// ring (if their area is not zero), and the fourth node gets Part 1.
        /// </summary>
        public void AddVertex(int _part,
                      double _x, double _y, double _z, double _m)
        {
            T_Tessellation self = this;

           
            if( partNum < _part )
            {
                partNum = _part;
            }

            // The first call with a nonzero _part also lands here. checkPart then sees an empty
            // range, and delPart resets the counters to zero.
            if( curPart != _part )
            {
                if( self.checkPart() )
                {
                  
                    self.addPart();

                    // Closes the finished part's ring: its first node points back to its last
                    // node, and the last node points forward to the first.
                    ar3DNodes[firstNode].Prev = nodNum - 1;
                    ar3DNodes[nodNum - 1].Next = firstNode;
                    firstNode = nodNum;

                    curPart = _part;
                }
                else
                {
       
                    // delPart has already moved nodNum back to the start of the rejected part, so
                    // the next vertices overwrite its nodes under the same part entry.
                    firstNode = nodNum;
                    curPart = _part;
                }
            }
 
            int newSize;
            // Doubles ar3DNodes and arPnts together when full, so they stay index-aligned.
            if( ( unchecked( (int) ( ar3DNodes.Length - 1 + 1 ) ) == nodNum ) )
            {
                unchecked
                {
                    newSize = 2 * ( ar3DNodes.Length - 1 + 1 );
                    System.Array.Resize<T_3DNode>(ref ar3DNodes, Convert.ToInt32(newSize));
                    newSize = 2 * ( arPnts.Length - 1 + 1 );
                    System.Array.Resize<T_Pnt>(ref arPnts, Convert.ToInt32(newSize));
                }
            }


            ar3DNodes[nodNum].Id = nodNum;
            // Part holds the index of the open arParts entry, not the caller's _part value.
            ar3DNodes[nodNum].Part = (int)( arParts.GetUpperBound( 0 ) );
            ar3DNodes[nodNum].X = _x;
            ar3DNodes[nodNum].Y = _y;
            ar3DNodes[nodNum].Z = _z;
            ar3DNodes[nodNum].M = _m;

            ar3DNodes[nodNum].Tu = 0;
            ar3DNodes[nodNum].Tv = 0;

            // Prev and Next assume neighbours at nodNum - 1 and nodNum + 1; the two ends are
            // rewritten when the part is closed.
            ar3DNodes[nodNum].Prev = nodNum - 1;
            ar3DNodes[nodNum].Next = nodNum + 1;
            ar3DNodes[nodNum].Sel = 0;
                
            // The strict comparison keeps the earliest vertex among those that share the smallest
            // X.
            if( minX > _x )
            {
                minX = _x;
                startPnt = nodNum;
            }

            // Only vertices of the first part entry are counted into extNode, because that part is
            // the initial outer contour.
            if( ( (int)( arParts.GetUpperBound( 0 ) ) - 1 + 1 ) == 0 )
            {
                extNode++;
            }

            arPnts[nodNum].Id = nodNum;
            arPnts[nodNum].X = _x;
            arPnts[nodNum].Y = _y;

            nodNum++;
        }

        /// <summary>
        /// Works like AddVertex, but also stores a normal and texture coordinates for the vertex,
        /// which GetTriangleTuv returns.
        /// </summary>
        public void AddVertexTuv(int _part,
                      double _x, double _y, double _z, double _m,
                      float _nx, float _ny, float _nz, float _u, float _v)
        {
            T_Tessellation self = this;


            if (partNum < _part)
            {
                partNum = _part;
            }

            if (curPart != _part)
            {
                if (self.checkPart())
                {

                    self.addPart();

                    ar3DNodes[firstNode].Prev = nodNum - 1;
                    ar3DNodes[nodNum - 1].Next = firstNode;
                    firstNode = nodNum;

                    curPart = _part;
                }
                else
                {

                    firstNode = nodNum;
                    curPart = _part;
                }
            }

            int newSize;
            if ((unchecked((int)(ar3DNodes.Length - 1 + 1)) == nodNum))
            {
                unchecked
                {
                    newSize = 2 * (ar3DNodes.Length - 1 + 1);
                    System.Array.Resize<T_3DNode>(ref ar3DNodes, Convert.ToInt32(newSize));
                    newSize = 2 * (arPnts.Length - 1 + 1);
                    System.Array.Resize<T_Pnt>(ref arPnts, Convert.ToInt32(newSize));
                }
            }


            ar3DNodes[nodNum].Id = nodNum;
            ar3DNodes[nodNum].Part = (int)(arParts.GetUpperBound(0));
            ar3DNodes[nodNum].X = _x;
            ar3DNodes[nodNum].Y = _y;
            ar3DNodes[nodNum].Z = _z;
            ar3DNodes[nodNum].M = _m;

            ar3DNodes[nodNum].Nx = _nx;
            ar3DNodes[nodNum].Ny = _ny;
            ar3DNodes[nodNum].Nz = _nz;

            ar3DNodes[nodNum].Tu = _u;
            ar3DNodes[nodNum].Tv = _v;

            ar3DNodes[nodNum].Prev = nodNum - 1;
            ar3DNodes[nodNum].Next = nodNum + 1;
            ar3DNodes[nodNum].Sel = 0;

            if (minX > _x)
            {
                minX = _x;
                startPnt = nodNum;
            }

            if ((unchecked((int)(arParts.GetUpperBound(0))) - 1 + 1) == 0)
            {
                extNode++;
            }

            arPnts[nodNum].Id = nodNum;
            arPnts[nodNum].X = _x;
            arPnts[nodNum].Y = _y;

            nodNum++;
        }

        /// <summary>
        /// Runs the triangulation and returns the triangle count, or 0 when fewer than three
        /// vertices were added. It closes the last part's ring, sorts arPnts by X and then Y, and
        /// records each node's sorted position before doTriangulation, which relies on Pos.
        /// </summary>
        public int Execute()
        {
            T_Tessellation self = this;
            int result;
         
            if( nodNum < 3 )
            {
                return 0;
            }

            ar3DNodes[firstNode].Prev = nodNum - 1;
            ar3DNodes[nodNum - 1].Next = firstNode;

            curNode = nodNum;

            // baseNum marks where bridge nodes will start; arPnts is not extended for them.
            baseNum = nodNum;
      
            self.quickSort( 0, nodNum - 1 );
            self.sortNodeArray( nodNum );
            self.setSortedPosition();
            TrianglesCount = 0;
            self.doTriangulation();

            EmergencyCode = 0;

            result = triNum;

            return result;

        }

        /// <summary>
        /// Returns the corners of triangle _idx narrowed to float; _idx must be below the count
        /// Execute returned.
        /// </summary>
        public void GetTriangle( int _idx,
                          ref float _x1, ref float _y1, ref float _z1,
                          ref float _x2, ref float _y2, ref float _z2,
                          ref float _x3, ref float _y3, ref float _z3 )
        {
            _x1 = (float)arTriangles[_idx].X1;
            _y1 = (float)arTriangles[_idx].Y1;
            _z1 = (float)arTriangles[_idx].Z1;
            _x2 = (float)arTriangles[_idx].X2;
            _y2 = (float)arTriangles[_idx].Y2;
            _z2 = (float)arTriangles[_idx].Z2;
            _x3 = (float)arTriangles[_idx].X3;
            _y3 = (float)arTriangles[_idx].Y3;
            _z3 = (float)arTriangles[_idx].Z3;            
        }

        /// <summary>
        /// Returns the three M values stored for triangle _idx, in corner order.
        /// </summary>
        public void GetTriangleM( int _idx,
                          ref float _m1,
                          ref float _m2,
                          ref float _m3 )
        {            
            _m1 = arTrianglesM[_idx].X;
            _m2 = arTrianglesM[_idx].Y;
            _m3 = arTrianglesM[_idx].Z;
        }

        /// <summary>
        /// Returns the node indices of triangle _idx. Indices at or above baseNum refer to bridge
        /// nodes that repeat the point of an added vertex.
        /// </summary>
        public void GetTriangleIds( int _idx,
                          ref int _p1,
                          ref int _p2,
                          ref int _p3 )
        {
            _p1 = arTrianglesIds[_idx].Id1;
            _p2 = arTrianglesIds[_idx].Id2;
            _p3 = arTrianglesIds[_idx].Id3;
        }

        /// <summary>
        /// Reads normals and texture coordinates from the nodes that arTrianglesIds names for
        /// triangle _idx. Vertices added through AddVertex have Tu and Tv of 0.
        /// </summary>
        public void GetTriangleTuv( int _idx,
                          ref DRAROVEL_SingleVector _n1,
                          ref DRAROVEL_SingleVector _n2,
                          ref DRAROVEL_SingleVector _n3,
                          ref float _t1x,
                          ref float _t1y,
                          ref float _t2x,
                          ref float _t2y,
                          ref float _t3x,
                          ref float _t3y )
        {
            _n1.X = ar3DNodes[arTrianglesIds[_idx].Id1].Nx;
            _n1.Y = ar3DNodes[arTrianglesIds[_idx].Id1].Ny;
            _n1.Z = ar3DNodes[arTrianglesIds[_idx].Id1].Nz;

            _n2.X = ar3DNodes[arTrianglesIds[_idx].Id2].Nx;
            _n2.Y = ar3DNodes[arTrianglesIds[_idx].Id2].Ny;
            _n2.Z = ar3DNodes[arTrianglesIds[_idx].Id2].Nz;

            _n3.X = ar3DNodes[arTrianglesIds[_idx].Id3].Nx;
            _n3.Y = ar3DNodes[arTrianglesIds[_idx].Id3].Ny;
            _n3.Z = ar3DNodes[arTrianglesIds[_idx].Id3].Nz;

            _t1x = ar3DNodes[arTrianglesIds[_idx].Id1].Tu;
            _t1y = ar3DNodes[arTrianglesIds[_idx].Id1].Tv;

            _t2x = ar3DNodes[arTrianglesIds[_idx].Id2].Tu;
            _t2y = ar3DNodes[arTrianglesIds[_idx].Id2].Tv;

            _t3x = ar3DNodes[arTrianglesIds[_idx].Id3].Tu;
            _t3y = ar3DNodes[arTrianglesIds[_idx].Id3].Tv;
        }

        /// <summary>
        /// Tests whether (_x, _y) lies in triangle (x1,y1), (x2,y2), (x3,y3) using barycentric
        /// weights g, h and k = 1 − g − h, each of which must lie in [0, 1], so points on an edge
        /// or corner count as inside. A triangle of zero area (t2 = 0) contains nothing. Example:
        /// corners (0,0), (2,0), (0,2) and point (0.5,0.5) give t2 = 4, g = 0.5, h = 0.25, k =
        /// 0.25, so the result is true.
        /// </summary>
        public static bool isPointInTriangle(ref T_Tessellation.T_IsPIn LocalVars)
        {
            double k;
            double g;
            double h;


            bool IsPIn = false;

            double t2 = ( ( LocalVars.y2 - LocalVars.y3 ) * ( LocalVars.x1 - LocalVars.x3 ) ) + ( ( LocalVars.x3 - LocalVars.x2 ) * ( LocalVars.y1 - LocalVars.y3 ) );


            if( t2 == 0 )
            {
                return IsPIn;
            }

            g = (
             ( ( LocalVars.y2 - LocalVars.y3 ) * ( LocalVars._x - LocalVars.x3 ) ) + ( ( LocalVars.x3 - LocalVars.x2 ) * ( LocalVars._y - LocalVars.y3 ) ) ) / t2;


            if( ( ( g < 0 ) ) || ( ( g > 1 ) ) )
            {
                return IsPIn;
            }

            h = (
             ( ( LocalVars.y3 - LocalVars.y1 ) * ( LocalVars._x - LocalVars.x3 ) ) + ( ( LocalVars.x1 - LocalVars.x3 ) * ( LocalVars._y - LocalVars.y3 ) ) ) / t2;


            if( ( ( h < 0 ) ) || ( ( h > 1 ) ) )
            {
                return IsPIn;
            }
            k = 1 - g - h;


            if( ( ( k < 0 ) ) || ( ( k > 1 ) ) )
            {
                return IsPIn;
            }
            IsPIn = true;
            return IsPIn;
        }

        /// <summary>
        /// Recursive quicksort of arPnts from _ilo to _ihi by X, using the middle element's X as
        /// the pivot. It swaps whole entries, so each Id stays with its coordinates. Points with
        /// equal X end in no set order; sortNodeArray orders them by Y afterwards.
        /// </summary>
        public void sortByX( int _ilo, int _ihi )
        {
        
            int j1;
            int j2;

            double av;
            T_Pnt tmp;

            j1 = _ilo;
            j2 = _ihi;

            av = arPnts[( j1 + j2 ) / 2].X;

            do
            {

                while ( arPnts[ j1 ].X < av )
                    j1++ ;
                while ( arPnts[ j2 ].X > av )
                    j2-- ;


                if( j1 > j2 )
                {
                    break;
                }
                tmp = arPnts[ j1 ];
                arPnts[ j1 ] = arPnts[ j2 ];
                arPnts[ j2 ] = tmp;

            
                j1++ ;
                j2-- ;
            } while( j1 <= j2 );

     
            if( _ilo < j2 )
            {
                sortByX( _ilo, j2 );
            }

        
            if( j1 < _ihi )
            {
                sortByX( j1, _ihi );
            }
        }

        /// <summary>
        /// Drops the last part: nodNum and startPnt go back to their values from when that part
        /// began, and firstNode goes back to the start of the part before it. With only one part
        /// entry, all of these and extNode are reset to zero. The part entry itself stays in place
        /// and is reused by the next part.
        /// </summary>
        public static void delPart(ref T_Tessellation.T_PartContext LocalVars)
        {
            int last = ( LocalVars.self.arParts != null ? LocalVars.self.arParts.Length : 0 ) - 1;

            if( last > 0 )
            {
                LocalVars.self.firstNode = LocalVars.self.arParts[last - 1].Fst;
                LocalVars.self.nodNum = LocalVars.self.arParts[last].Fst;
                LocalVars.self.startPnt = LocalVars.self.arParts[last].Spt;
            }
            else
            {
                LocalVars.self.firstNode = 0;
                LocalVars.self.nodNum = 0;
                LocalVars.self.startPnt = 0;
                LocalVars.self.extNode = 0;
            }
        }

        /// <summary>
        /// Collapses small loops in part p. For each node i it tests segment i to i+1 against
        /// segment i+jj−1 to i+jj, and when they cross, nodes i+1 to i+jj−1 are moved onto the
        /// crossing point. jj runs from 3 to 8, but the passes after 3 happen only if the first
        /// pass moved something. Example: with jj = 3, crossing segments 10–11 and 12–13 move nodes
        /// 11 and 12 onto the crossing.
        /// </summary>
        public static void removeLowAngle(ref T_Tessellation.T_PartContext LocalVars)
        {
            double xn = 0;
            double yn = 0;
            int i;

            int jj = 3;

            while (true)
            {
                int cntr = 0;

                // For a given jj, parts whose range spans no more than jj nodes past Fst are
                // skipped.
                if ((unchecked((int)(LocalVars.self.arParts[LocalVars.p].Lst - LocalVars.self.arParts[LocalVars.p].Fst)) > jj))
                {
                    i = LocalVars.self.arParts[LocalVars.p].Fst;

                    for (; ; )
                    {
                        // A first segment of zero length is not tested.
                        bool samePoint = (LocalVars.self.ar3DNodes[i].X == LocalVars.self.ar3DNodes[i + 1].X)
                           && (LocalVars.self.ar3DNodes[i].Y == LocalVars.self.ar3DNodes[i + 1].Y);

                        if (!samePoint &&
                            LocalVars.self.intersect(LocalVars.self.ar3DNodes[i].X, LocalVars.self.ar3DNodes[i].Y,
                                                      LocalVars.self.ar3DNodes[i + 1].X, LocalVars.self.ar3DNodes[i + 1].Y,
                                                      LocalVars.self.ar3DNodes[i + jj - 1].X, LocalVars.self.ar3DNodes[i + jj - 1].Y,
                                                      LocalVars.self.ar3DNodes[i + jj].X, LocalVars.self.ar3DNodes[i + jj].Y,
                                                      ref xn, ref yn) == 0)
                        {

                            int last = jj - 1;
                            int j = 1;
                            if (j <= last)
                            {
                                last++;
                                do
                                {
                                    LocalVars.self.ar3DNodes[i + j].X = xn;
                                    LocalVars.self.ar3DNodes[i + j].Y = yn;
                                    j++;
                                } while (j != last);
                            }

                            cntr++;
                        }

                        i++;


                        // Stops once i reaches Lst − jj, so the second segment never ends past
                        // node Lst − 1.
                        if ((i >= LocalVars.self.arParts[LocalVars.p].Lst - jj))
                        {
                            break;
                        }
                    }
                }

                switch (jj)
                {
                    case 3:
                        {
                            if (cntr == 0)
                            {
                                return;
                            }
                            jj++;
                            break;
                        }
                    case 8:
                        {
                            return;
                        }
                    default:
                        {
                            jj++;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Returns the sign of part p's signed area from a shoelace sum over consecutive node pairs
        /// from Fst to Lst: -1 for negative, 1 for positive, 0 for zero. Nodes with a coordinate
        /// above 1e30 are skipped.
        /// </summary>
        public static int order(ref T_Tessellation.T_PartContext LocalVars)
        {
            int i, j;
            double x;
            double xp;
            double y;
            double yp;
            double rx = 0;
            double ry = 0;
            double s = 0;

            bool First = true;

            j = LocalVars.self.arParts[LocalVars.p].Lst - 1;
            i = LocalVars.self.arParts[LocalVars.p].Fst;

            if (i <= j)
            {
                j++;
                do
                {

                    xp = LocalVars.self.ar3DNodes[i].X;
                    yp = LocalVars.self.ar3DNodes[i].Y;
                    
                    bool c1 = xp > 1e30 && yp > 1e30;
                    bool c2 = xp > 1e30;
                    bool c3 = yp > 1e30;

                    if (!c1 && !c2 && !c3)
                    {
                        if (First)
                        {
                            // When Fst's node is usable, it becomes the origin. This makes the
                            // term for the closing edge from Lst back to Fst zero, so the open sum
                            // over consecutive pairs gives the full area.
                            rx = xp;
                            ry = yp;
                            First = false;
                        }

                        xp = xp - (double)rx;
                        yp = yp - (double)ry;

                        x = LocalVars.self.ar3DNodes[i + 1].X;
                        y = LocalVars.self.ar3DNodes[i + 1].Y;

                        bool c4 = x > 1e30;
                        bool c5 = y > 1e30;
                        bool c6 = c4 || c5;
                        if (c6)
                        {
                            i++;
                            continue;
                        }

                        x = x - (double)rx;
                        y = y - (double)ry;

                        // Example: the square (0,0), (1,0), (1,1), (0,1) sums to 0 + 0.5 + 0.5 =
                        // 1, so order returns 1 and checkPart sets Tp to false.
                        s += ((y * xp) - (yp * x)) / 2;
                   
                    }
                    i++;

                } while (i != j);

            }


            double result;
            if ((s < 0))
            {
                result = -1;
            }

            else if ((s > 0))
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            return (int)(result);
        }

        /// <summary>
        /// Before the class is first used, compares a token derived from the assembly's public key
        /// token with a stored value, and on a mismatch calls IntegrityGuard.Halt in an endless
        /// loop.
        /// </summary>
        static T_Tessellation()
        {


            var token ="JbrCuxa8eYv1D77jwPNWUsjbpyR8GKGssJRo9Ogg4kk=";



            string pubTok = Convert.ToBase64String(typeof(T_Tessellation).Assembly.GetName().GetPublicKeyToken());
            string actTok = LorlaRel.RENNORIX.IntegrityGuard.ComputeToken(pubTok, "hPA");
            if (actTok != token)
            {
                while (true)
                {
                    LorlaRel.RENNORIX.IntegrityGuard.Halt();
                }
            }
        }

        /// <summary>
        /// Holds the triangle corners and the query point, passed by reference to
        /// isPointInTriangle. getNextPoint sets the corners once per candidate and changes only the
        /// point between tests.
        /// </summary>
        internal struct T_IsPIn
        {
            public double y2;
            public double y3;
            public double x1;
            public double x3;
            public double x2;
            public double y1;
            public double _x;
            public double _y;

            /// <summary>
            /// Runs the same token check as the class's static constructor, with its own stored
            /// value and input string.
            /// </summary>
            static T_IsPIn()
            {


                var token = "BwqvmxXnb/wI3x1Ebrq+lnvoffqAlYWWimEGPfdvOLI=";

                string pubTok = Convert.ToBase64String(typeof(T_IsPIn).Assembly.GetName().GetPublicKeyToken());
                string actTok = LorlaRel.RENNORIX.IntegrityGuard.ComputeToken(pubTok, "nPM");
                if (actTok != token)
                {
                    while (true)
                    {
                        LorlaRel.RENNORIX.IntegrityGuard.Halt();
                    }
                }
            }
        }

        /// <summary>
        /// Carries the instance and the index of the part under check into the static helpers
        /// delPart, removeLowAngle and order.
        /// </summary>
        internal struct T_PartContext
        {
            public T_Tessellation self;
            public int p;

            /// <summary>
            /// Runs the same token check, with its own stored value and input string.
            /// </summary>
            static T_PartContext()
            {


                var token = "WywaKq77Q5A99DzXIjKPHbQxi2U6P8liGDRy31ywMgw=";

                string pubTok = Convert.ToBase64String(typeof(T_PartContext).Assembly.GetName().GetPublicKeyToken());
                string actTok = LorlaRel.RENNORIX.IntegrityGuard.ComputeToken(pubTok, "qPm");
                if (actTok != token)
                {
                    while (true)
                    {
                        LorlaRel.RENNORIX.IntegrityGuard.Halt();
                    }
                }
            }
        }
    }

}
