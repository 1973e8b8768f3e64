/*
 * Builds convex and concave hull polygons from the vertices of a layer or of one or two shapes.
 * Each public entry copies the vertices into a list of T_activePoint nodes with both AU (upper
 * chain) and AD (lower chain) set. doConvexHull then sorts that list, drops adjacent duplicates
 * and clears flags until only hull vertices keep them. The convex path turns the flags straight
 * into a ring with shapeFromNodes. The concave path first runs doConcaveHull, which builds an edge
 * ring from the flags and splits edges longer than alpha, then traces the ring with
 * shapeFromEdges.
 */
using System;
using System.Linq;

using LorlaRel.RTL;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
    internal class T_hullBuilder
    {
        /// <summary>
        /// Optional. When it is set and a _fix overload is called with true, polygon inputs are
        /// passed to its FixShape before their points are read; when it is null that step is
        /// skipped.
        /// </summary>
        public DRAROVEL_Topology GIS_Topology;

        /// <summary>
        /// Orders hull points by X, then by Y, both ascending, so equal points sit side by side.
        /// </summary>
        internal static int ActivePointsCompare(T_activePoint _a, T_activePoint _b)
        {
            if (_a.P.X < _b.P.X) return -1;
            if (_a.P.X > _b.P.X) return 1;
            if (_a.P.Y < _b.P.Y) return -1;
            if (_a.P.Y > _b.P.Y) return 1;
            // Exact double comparisons, so only points with identical coordinates compare as 0.
            return 0;
        }

        /// <summary>
        /// Marks the convex hull in place. Afterwards nodes is sorted and deduplicated, AU is true
        /// only on upper-chain vertices, AD only on lower-chain vertices, and every other node has
        /// both false. The caller's list itself is changed. Callers return before calling this on
        /// an empty list, since the final checks index into it.
        /// </summary>
        internal void doConvexHull(TList<T_activePoint> _nodes)
        {
            TList<T_activePoint> nodes = _nodes;

            // The steps below depend on this order: equal points become neighbours, and points
            // sharing an X sit together in ascending Y.
            nodes.Sort(ActivePointsCompare);

            int i1, i2, il;                                                                                                     // index of upper left, upper right most points, temp
            int ir1;
            int ip, ip1, id, id1;                                                                                               // index of previous, next, lower left, lower right
            int _is;
            DRAROVEL_Point p1, p2, p3;
            int ic;                                                                                                             // index of current point
            double t1, t2;

            #region find the unique points
            // Walks backwards so that RemoveAt does not shift points not yet checked; of each run
            // of same points the first is kept.
            for (ic = nodes.Count - 2; ic >= 0; ic--)
            {
                if (GisIsSamePoint(nodes[ic].P, nodes[ic + 1].P))
                    nodes.RemoveAt(ic + 1);
            }
            #endregion
            
            #region find upper left and right most

            // Scans the leftmost column (points with exactly the first X). ir1 moves with ic, so
            // il = ir1 sets il to the current index. As Y ascends, each higher point takes over il
            // and the previous one loses AU, so i1 ends on the topmost left point. Example:
            // (0,0),(0,2),(0,5),(3,1) clears AU on the first two points and gives i1 = 2.
            il = 0;
            ir1 = 1;
            for (ic = 1; ic <= nodes.Count - 1; ic++)
            {
                if (nodes[ic].P.X == nodes[il].P.X)
                {
                    if (nodes[ic].P.Y > nodes[il].P.Y)
                    {
                        //move up
                        nodes[il].AU = false;
                        il = ir1;
                    }
                    else
                        nodes[ic].AU = false;
                    ir1++;
                }
                else
                    break;
            }

            i1 = il;
            // Same scan from the right end. Walking down the rightmost column meets lower Y
            // values, so the else branch clears AU on those, and i2 stays at the last index, the
            // top of the right column.
            il = nodes.Count-1;
            ir1 = 1;
            for (ic = nodes.Count - 2; ic >= 0; ic--)
            {
                if (nodes[ic].P.X == nodes[il].P.X)
                {
                    if (nodes[ic].P.Y > nodes[il].P.Y)
                    {
                        //move up
                        nodes[il].AU = false;
                        il = nodes.Count - 1 - ir1;
                    }
                    else
                        nodes[ic].AU = false;
                    ir1++;
                }
                else
                    break;
            }

            i2 = il;
            #endregion
            #region find lower left and right most

            // Mirror for the lower chain. In the left column the first, lowest point keeps AD, so
            // id stays 0. In the right column each lower point takes over, so id1 ends on the
            // bottom of that column.
            il = 0;
            ir1 = 1;
            for (ic = 1; ic <= nodes.Count - 1; ic++)
            {
                if (nodes[ic].P.X == nodes[il].P.X)
                {
                    if (nodes[ic].P.Y < nodes[il].P.Y)
                    {
                        nodes[il].AD = false;
                        il = ir1;
                    }
                    else
                        nodes[ic].AD = false;
                    ir1++;
                }
                else
                    break;
            }
            id = il;
            il = nodes.Count-1;
            ir1 = 1;
            for (ic = nodes.Count - 2; ic >= 0; ic--)
            {
                if (nodes[ic].P.X == nodes[il].P.X)
                {
                    if (nodes[ic].P.Y < nodes[il].P.Y)
                    {
                        nodes[il].AD = false;
                        // ir1 counts steps back from the end, so this index equals ic.
                        il = nodes.Count - 1 - ir1;
                    }
                    else
                        nodes[ic].AD = false;
                    ir1++;
                }
                else
                    break;
            }
            id1 = il;
            #endregion
            #region solve upper
            // Repeated passes over the upper chain from i1 to i2, each testing every still-flagged
            // point against its flagged neighbours. Passes repeat until one pass removes nothing
            // and ir1 stays 0.
            ir1 = 1;
            while (ir1 > 0)
            {
                ir1 = 0;
                _is = 0;
                ic = i1;
                // The first flagged point after i1 becomes the middle of the first triple.
                for (ip1 = ic + 1; ip1 <= i2; ip1++)
                {
                    if (nodes[ip1].AU)
                    {
                        _is = ip1;
                        break;
                    }
                }
                // Each step forms the triple ip, ic, _is of consecutive flagged points. The test
                // runs before ic takes _is, so i2 is never tested as a middle point.
                while (_is < i2)
                {
                    ip = ic;
                    ic = _is;

                    for (ip1 = ic + 1; ip1 <= i2; ip1++)
                    {
                        if (nodes[ip1].AU)
                        {
                            _is = ip1;
                            break;
                        }
                    }

                    p1 = nodes[ip].P;
                    p2 = nodes[ic].P;
                    p3 = nodes[_is].P;

                    // The lower of two points in one column leaves the upper chain; unlike the
                    // lower pass, this case does not set ir1.
                    if (p2.X == p1.X)// vertical
                    {
                        if (p2.Y <= p1.Y)
                            nodes[ic].AU = false;
                        else
                            nodes[ip].AU = false;
                    }
                    else
                    {
                        // t1 is the slope from p1 to p2 and t2 the slope from p1 to p3. When t2 >=
                        // t1, p2 lies on or below the chord p1-p3 and cannot be on the upper hull.
                        // Example: p1 (0,0), p2 (1,0), p3 (2,2) give t1 = 0 and t2 = 1, so p2 is
                        // dropped. With p2 (1,1) and p3 (2,0), t1 = 1 and t2 = 0, so p2 stays.
                        t1 = (p2.Y - p1.Y) / (p2.X - p1.X);
                        t2 = (p3.Y - p1.Y) / (p3.X - p1.X);
                        if (t2 >= t1)
                        {
                            nodes[ic].AU = false;
                            ir1++;
                        }
                    }
                }
            }
            #endregion
            #region solve lower
            // Lower chain: the same passes from id to id1 over the AD flags, with the tests turned
            // over.
            ir1 = 1;
            while (ir1 > 0)
            {
                ir1 = 0;
                _is = 0;
                ic = id;
                for (ip1 = ic + 1; ip1 <= id1; ip1++)
                {
                    if (nodes[ip1].AD)
                    {
                        _is = ip1;
                        break;
                    }
                }
                while (_is < id1)
                {
                    ip = ic;
                    ic = _is;

                    for (ip1 = ic + 1; ip1 <= id1; ip1++)
                    {
                        if (nodes[ip1].AD)
                        {
                            _is = ip1;
                            break;
                        }
                    }

                    p1 = nodes[ip].P;
                    p2 = nodes[ic].P;
                    p3 = nodes[_is].P;

                    // When two points share an X, the higher one leaves the lower chain. This case
                    // sets ir1 too, so another pass rechecks the remaining neighbours.
                    if (p2.X == p1.X)// vertical
                    {
                        if (p2.Y >= p1.Y)
                            nodes[ic].AD = false;
                        else
                            nodes[ip].AD = false;
                        ir1++;
                    }
                    else
                    {
                        // A point on or above the chord p1-p3 (t2 <= t1) cannot be on the lower
                        // hull. Example: p1 (0,0), p2 (1,1), p3 (2,0) give t1 = 1 and t2 = 0, so
                        // p2 leaves the lower chain. Collinear points are dropped as well, since
                        // t2 then equals t1.
                        t1 = (p2.Y - p1.Y) / (p2.X - p1.X);
                        t2 = (p3.Y - p1.Y) / (p3.X - p1.X);
                        if (t2 <= t1)
                        {
                            nodes[ic].AD = false;
                            ir1++;
                        }
                    }
                }
            }
            #endregion
            #region check if not intercepting
            // When the top-left and bottom-left points coincide, that one point ends both chains.
            // Clearing AD keeps it from being emitted by the lower walk as well as the upper walk
            // in shapeFromNodes, and from giving doConcaveHull a zero-length edge back to itself.
            // The right end is handled the same way below.
            if ((nodes[i1].P.X == nodes[id].P.X)
                &&
                (nodes[i1].P.Y == nodes[id].P.Y)
                )
                nodes[id].AD = false;
            if ((nodes[i2].P.X == nodes[id1].P.X)
                &&
                (nodes[i2].P.Y == nodes[id1].P.Y)
                )
                nodes[id1].AD = false;
            #endregion
        }

        /// <summary>
        /// Working state shared by doConcaveHull and its helpers, passed by ref. i is the node
        /// being added, ip the previous ring node (the start of the next edge), he the last edge
        /// built, and cnt the number of edges added. doConcaveHull points _nodes and lap at one
        /// list, and _edges and lhe at one edge list.
        /// </summary>
        internal struct T_hullState
        {
            public int i;
            public int ip;
            public T_hullEdge he;
            public int cnt;
            public TList<T_activePoint> _nodes;
            public TList<T_hullEdge> _edges;
            public TList<T_activePoint> lap;
            public TList<T_hullEdge> lhe;
        }

        /// <summary>
        /// Appends an edge from node ip to node i with its length, then makes i the new start.
        /// Calling it for successive flagged nodes therefore chains the edges end to start.
        /// </summary>
        public static void addEdge(ref T_hullBuilder.T_hullState a)
        {
            a.he = new T_hullEdge();
            a.he.SI = a.ip;
            a.he.EI = a.i;
            a.he.L = GisPoint2Point(a.lap[a.ip].P, a.lap[a.i].P);
            a.lhe.Add(a.he);
            a.ip = a.i;
            a.cnt = a.cnt + 1;
        }

        /// <summary>
        /// Returns false when the candidate edge crosses the interior of any edge in a._edges. Both
        /// edges are written as p1 + b1·d and p4 + s·e, where d and e are the edge vectors and a1
        /// is their cross product. b1 and s are where the two lines meet, measured along the
        /// candidate and along the existing edge. Shared endpoints and touches near an end pass.
        /// </summary>
        public static bool isEdgeValid(ref T_hullBuilder.T_hullState a, T_hullEdge _e)
        {
            DRAROVEL_Point p1, p2, p4, p5, p3;
            double a1, b1, s;
            int i;
            bool result = false;

            p1 = a._nodes[_e.SI].P;
            p2 = a._nodes[_e.EI].P;
            p2 = GisPoint(p2.X - p1.X, p2.Y - p1.Y);

            for (i = 0; i <= a._edges.Count - 1; i++ )
            {
                p4 = a._nodes[a._edges[i].SI].P;
                p5 = a._nodes[a._edges[i].EI].P;
                p5 = GisPoint(p5.X - p4.X, p5.Y - p4.Y);
                a1 = p2.X * p5.Y - p5.X * p2.Y;
                // Parallel or nearly parallel edges have no single meeting point, so they are not
                // counted as crossing even when they overlap.
                if (Math.Abs(a1) < 1e-12)
                    continue;
                p3 = GisPoint(p1.X - p4.X, p1.Y - p4.Y);
                b1 = (p3.Y * p5.X - p3.X * p5.Y) / a1;
                s = (p3.Y * p2.X - p3.X * p2.Y) / a1;

                // Example: candidate (0,0)-(2,2) against (0,2)-(2,0) gives a1 = -8 and b1 = s =
                // 0.5, so the edges cross and the candidate is rejected.
                if ((b1 > 0.001) && (b1 < 0.999) && (s > 0.001) && (s < 0.999))
                    return result;
            }

            result = true ;
            return result ;
        }

        /// <summary>
        /// Builds a closed edge ring from the convex flags, then splits long edges inward. It fills
        /// _edges and also sets AU on nodes it pulls into the ring, so afterwards the flags no
        /// longer describe the convex hull.
        /// </summary>
        internal void doConcaveHull(TList<T_activePoint> _nodes, TList<T_hullEdge> _edges, double _alpha)
        {
            T_hullBuilder.T_hullState a = new T_hullBuilder.T_hullState();

            TList<int> l;

            T_hullEdge he1, he2;

            DRAROVEL_Point LNi, Nj, LN_t, Vl;
            double t1, k1, k2, k3, k4, dd, Nl;
            int I, Np;
            int i1;

            a._nodes = _nodes;
            a._edges = _edges;
            Np = 0;
            a.lap = a._nodes;
            a.lhe = a._edges;
            // Np is the first node still on the upper chain and is where the ring starts; if no
            // node has AU, Np stays 0.
            for (i1=0;i1<=a.lap.Count-1;i1++ )
            {
                if(a.lap[i1].AU)
                {
                    Np = i1;
                    break;
                }
            }

            a.ip = Np;
            a.cnt = 0;

            // Upper chain left to right, then lower chain right to left, then a closing edge back
            // to Np, so each edge's EI is the next edge's SI.
            for (a.i=a.ip+1;a.i<=a.lap.Count-1;a.i++ )
            {
                if (a.lap[a.i].AU)
                {
                    addEdge(ref a);
                }
            }

            for (a.i=a.lap.Count-1;a.i>=0;a.i-- )
            {
                if (a.lap[a.i].AD)
                    addEdge(ref a);
            }

            a.i = Np;
            addEdge(ref a);

            l = new TList<int>();
            try
            {
                // a.i advances only when the edge at a.i is kept. After a split the first new edge
                // moves into a.i and is checked next, so an edge keeps splitting until it is no
                // longer than _alpha or no point fits.
                for (a.i = 0; a.i < a.lhe.Count; )
                {
                    l.Clear();
                    if (a.lhe[a.i].L > _alpha)
                    {
                        LNi = a.lap[a.lhe[a.i].SI].P;
                        LN_t = a.lap[a.lhe[a.i].EI].P;

                        // Candidates are nodes on neither chain that lie closer to either end of
                        // the edge than the edge's length.
                        for (int ii = 0; ii <= a.lap.Count - 1; ii++)
                        {
                            if ((!a.lap[ii].AU && !a.lap[ii].AD)
                                &&
                                ((GisPoint2Point(a.lap[ii].P, LNi) < a.lhe[a.i].L)
                                 ||
                                 (GisPoint2Point(a.lap[ii].P, LN_t) < a.lhe[a.i].L))
                                )
                                l.Add(ii);
                        }

                        if (l.Count == 0)
                        {
                            a.i++;
                            continue;
                        }

                        // LN_t becomes the edge vector d from LNi. k1..k4 form the matrix
                        // d·dᵀ/|d|², which projects a vector onto d. Vl is therefore the foot of
                        // Nj on the edge's line, and Nl is the perpendicular distance.
                        LN_t = GisPoint(LN_t.X - LNi.X, LN_t.Y - LNi.Y);
                        t1 = LN_t.X * LN_t.X + LN_t.Y * LN_t.Y;
                        k1 = LN_t.X * LN_t.X / t1;
                        k2 = LN_t.X * LN_t.Y / t1;
                        k3 = k2;
                        k4 = LN_t.Y * LN_t.Y / t1;
                        dd = 1.7E+308;
                        I = -1;

                        for (int ii = 0; ii <= l.Count -1; ii++)
                        {
                            Nj = a.lap[l[ii]].P;
                            Nj = GisPoint(Nj.X - LNi.X, Nj.Y - LNi.Y);
                            Vl = GisPoint(k1 * Nj.X + k2 * Nj.Y,
                                          k3 * Nj.X + k4 * Nj.Y
                                         );
                            Nl = GisPoint2Point(Nj, Vl);
                            // Skips points whose foot falls outside the box spanned by 0 and d,
                            // that is, beyond either end of the edge. Example: edge (0,0)-(4,0)
                            // gives k1 = 1 and k2 = k4 = 0. Point (1,2) then has Vl (1,0), inside,
                            // and Nl 2; point (5,1) has Vl (5,0) and is skipped.
                            if (  (Vl.X < Math.Min(  0, LN_t.X)) // Min, Max of LN_t
                                || (Vl.X > Math.Max(  0, LN_t.X))) // Min, Max of LN_t
                                continue;
                            if (  (Vl.Y < Math.Min(  0, LN_t.Y)) // Min, Max of LN_t
                                || (Vl.Y > Math.Max(  0, LN_t.Y))) // Min, Max of LN_t
                                continue;
                            if (Nl < dd)
                            {
                                I = ii;
                                dd = Nl;
                            }
                        }

                        if (I < 0)
                        {
                            a.i++;
                            continue;
                        }

                        he1 = new T_hullEdge();
                        he1.SI = a.lhe[a.i].SI;
                        he1.EI = l[I];
                        he1.L = GisPoint2Point(a.lap[a.lhe[a.i].SI].P, a.lap[l[I]].P);
                        he2 = new T_hullEdge();
                        he2.SI = l[I];
                        he2.EI = a.lhe[a.i].EI;
                        he2.L = GisPoint2Point(a.lap[l[I]].P, a.lap[a.lhe[a.i].EI].P);

                        // The split is taken only if neither new edge crosses an edge already in
                        // the ring. The list checked still holds the edge being replaced.
                        if (!(isEdgeValid(ref a, he1) && isEdgeValid(ref a, he2)))
                        {
                            he1 = null;
                            he2 = null;
                            a.i++;
                            continue;
                        }

                        // Setting AU removes the chosen node from the candidate test above, so it
                        // is never pulled in twice. Both inserts go in after the current edge
                        // before it is removed, so they end at a.i and a.i + 1 and keep the ring
                        // order SI, chosen node, EI.
                        a.lap[l[I]].AU = true;
                        a.lhe.Insert(a.i + 1, he1);
                        a.lhe.Insert(a.i + 2, he2);
                        a.lhe.RemoveAt(a.i);
                    }
                    else
                        a.i++;
                }
            }
            finally
            {
                l = null;
            }
        }

        /// <summary>
        /// Emits upper-chain nodes left to right, then lower-chain nodes right to left, walking the
        /// hull once around as a single part.
        /// </summary>
        internal DRAROVEL_ShapePolygon shapeFromNodes(TList<T_activePoint> _nodes)
        {
            TList<T_activePoint> nodes = _nodes ;

            DRAROVEL_ShapePolygon result = new DRAROVEL_ShapePolygon();
            result.AddPart();
            int i;

            for (i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].AU)
                    result.AddPoint(nodes[i].P); 
            }
            for (i = nodes.Count - 1; i >= 0; i--)
            {
                if (nodes[i].AD)
                    result.AddPoint(nodes[i].P);
            }

            return result;
        }

        /// <summary>
        /// Takes the start node of each edge in list order. Consecutive edges share an end and a
        /// start, so each ring vertex is listed once.
        /// </summary>
        internal DRAROVEL_ShapePolygon shapeFromEdges(TList<T_activePoint> _nodes, TList<T_hullEdge> _edges)
        {
            TList<T_activePoint> nodes = _nodes;
            TList<T_hullEdge> edges = _edges;
            DRAROVEL_ShapePolygon result = new DRAROVEL_ShapePolygon();

            result.AddPart();

            int i;
            for (i = 0; i < edges.Count; i++ )
            {
                result.AddPoint(nodes[edges[i].SI].P);
            }

            return result;
        }

        /// <summary>
        /// Collects every vertex of every shape in the layer with no duplicate check, since
        /// doConvexHull removes duplicates after sorting. Returns null when the layer yields no
        /// points.
        /// </summary>
        public DRAROVEL_ShapePolygon ConvexHull(DRAROVEL_LayerVector _layer)
        {
            T_hullBuilder _this = this;
            DRAROVEL_ShapePolygon Result = null;
            TList<T_activePoint> nodes ;
            T_activePoint node;

            DRAROVEL_Shape shp ;
            DRAROVEL_Point pt;

            int ip, io;

            nodes = new TList<T_activePoint>() ;
            try
            {
                foreach (DRAROVEL_Shape shp_loopVar in _layer.Loop())
                {
                    shp = shp_loopVar;
                    for(ip=0; ip<=shp.GetNumParts()-1; ip++)
                    {
                        for(io=0; io<=(shp.GetPartSize(ip))-1; io++)
                        {
                            pt = shp.GetPoint(ip, io);
                            node = new T_activePoint();
                            node.P = pt;
                            node.AU = true;
                            node.AD = true;
                            nodes.Add(node);
                        }
                    }
                }

                if (nodes.Count == 0)
                {
                    return Result;
                }

                _this.doConvexHull(nodes);
                Result = _this.shapeFromNodes(nodes);
            }
            finally
            {
                nodes = null;
            }

            return Result;
        }

        /// <summary>
        /// Same as the three-argument overload with no second shape and no repair step.
        /// </summary>
        public DRAROVEL_ShapePolygon ConvexHull(DRAROVEL_Shape _shape)
        {
            T_hullBuilder _this = this;

            return _this.ConvexHull(_shape, null, false);
        }

        public DRAROVEL_ShapePolygon ConvexHull(DRAROVEL_Shape _shape1, DRAROVEL_Shape _shape2)
        {
            T_hullBuilder _this = this;

            return _this.ConvexHull(_shape1, _shape2, false);
        }

        /// <summary>
        /// Points of _shape1 and, when it is not null, _shape2 go into one list, so the hull covers
        /// both shapes. With _fix true and GIS_Topology set, polygon inputs go through FixShape
        /// before their points are read. Returns null when neither shape has points.
        /// </summary>
        public DRAROVEL_ShapePolygon ConvexHull(DRAROVEL_Shape _shape1, DRAROVEL_Shape _shape2,
                                            bool _fix
                                           )
        {
            T_hullBuilder _this = this;
            DRAROVEL_ShapePolygon Result = null;
            TList<T_activePoint> nodes ;
            DRAROVEL_ShapePolygon shp = null;
            T_activePoint node;
            DRAROVEL_Point pt ;

            int ip, io;

            nodes = new TList<T_activePoint>() ;
            try
            {
                if (_shape1.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    if (_fix && (GIS_Topology != null))
                        GIS_Topology.FixShape(_shape1);
                }

                for(ip=0; ip<=_shape1.GetNumParts()-1; ip++)
                {
                    for(io=0; io<=(_shape1.GetPartSize(ip))-1; io++)
                    {
                        pt = _shape1.GetPoint(ip, io);
                        node = new T_activePoint();
                        node.P = pt;
                        node.AU = true;
                        node.AD = true;
                        nodes.Add(node);
                    }
                }

                if (_shape2 != null)
                {
                    if (_shape2.ShapeType == DRAROVEL_ShapeType.Polygon)
                    {
                        if (_fix && (GIS_Topology != null))
                            GIS_Topology.FixShape(_shape2);
                    }
                    for(ip=0; ip<=_shape2.GetNumParts()-1; ip++)
                    {
                        for(io=0; io<=(_shape2.GetPartSize(ip))-1; io++)
                        {
                            pt = _shape2.GetPoint(ip, io);
                            node = new T_activePoint();
                            node.P = pt;
                            node.AU = true;
                            node.AD = true;
                            nodes.Add(node);
                        }
                    }
                }

                if (nodes.Count == 0)
                {
                    return Result;
                }

                _this.doConvexHull(nodes);
                shp = _this.shapeFromNodes(nodes);
            }
            finally
            {
                nodes = null;
            }

           return shp ;
        }

        /// <summary>
        /// Linear scan for a point matching a.pt by GisIsSamePoint. Returns true on the first match
        /// and false for an empty list. ConcaveHull calls it once per vertex, so gathering points
        /// costs time quadratic in the point count.
        /// </summary>
        public static bool containsPoint(ref T_hullBuilder.T_pointSearch a)
        {
            bool result = true;
            int i;

            for (i = 0; i <= a.lap.Count - 1; i++)
            {
                if (GisIsSamePoint(a.pt, a.lap[i].P))
                    return result;
            }
            result = false;
            return result;
        }

        /// <summary>
        /// Bundles the list searched by containsPoint with the point being sought.
        /// </summary>
        internal struct T_pointSearch
        {
            public TList<T_activePoint> lap;
            public DRAROVEL_Point pt;
        }

        /// <summary>
        /// Unlike the layer convex hull, this skips any vertex already gathered, wherever it sits
        /// in the list. doConvexHull must run first, because doConcaveHull starts from the sorted
        /// order and flags it leaves. Edges no longer than _alpha are left unsplit, so an _alpha at
        /// or above every convex edge length gives the convex ring traced through its edges.
        /// </summary>
        public DRAROVEL_ShapePolygon ConcaveHull(DRAROVEL_LayerVector _layer,
                                             double _alpha
                                            )
        {
            T_hullBuilder _this = this;
            T_hullBuilder.T_pointSearch a = new T_hullBuilder.T_pointSearch();
            DRAROVEL_ShapePolygon Result = null;
            DRAROVEL_ShapePolygon shp = null;
            T_activePoint node;
            TList<T_hullEdge> edges ;
            DRAROVEL_Shape shape ;
            int ip, io;

            a.lap = new TList<T_activePoint>() ;
            try
            {
                foreach (DRAROVEL_Shape shape_loopVar in _layer.Loop())
                {
                    shape = shape_loopVar;
                    for (ip = 0; ip <= shape.GetNumParts() - 1; ip++)
                    {
                        for (io = 0; io <= (shape.GetPartSize(ip)) - 1; io++)
                        {
                            a.pt = shape.GetPoint(ip, io);
                            if (containsPoint(ref a))
                                continue;
                            node = new T_activePoint();
                            node.P = a.pt;
                            node.AU = true;
                            node.AD = true;
                            a.lap.Add(node);
                        }
                    }
                }

                if (a.lap.Count == 0)
                {
                    return Result;
                }

                _this.doConvexHull(a.lap);
                edges = new TList<T_hullEdge>();
                try
                {
                    _this.doConcaveHull(a.lap, edges, _alpha);
                    shp = _this.shapeFromEdges(a.lap, edges);
                }
                finally
                {
                    edges = null;
                }
            }
            finally
            {
                a.lap = null;
            }

            return shp ;
        }

        public DRAROVEL_ShapePolygon ConcaveHull(DRAROVEL_Shape _shape, double _alpha)
        {
            T_hullBuilder _this = this;

            return _this.ConcaveHull(_shape, null, _alpha, false);
        }

        public DRAROVEL_ShapePolygon ConcaveHull(DRAROVEL_Shape _shape1, DRAROVEL_Shape _shape2, double _alpha)
        {
            T_hullBuilder _this = this;

            return _this.ConcaveHull(_shape1, _shape2, _alpha, false);
        }

        /// <summary>
        /// Same flow as the layer version, but points come from one or two shapes, with the
        /// optional repair step and no duplicate check before doConvexHull.
        /// </summary>
        public DRAROVEL_ShapePolygon ConcaveHull(DRAROVEL_Shape _shape1, DRAROVEL_Shape _shape2, 
                                             double _alpha,
                                             bool _fix
                                            )
        {
            T_hullBuilder _this = this;
            DRAROVEL_ShapePolygon Result = null;
            DRAROVEL_ShapePolygon shp = null;
            TList<T_activePoint> nodes ;
            T_activePoint node;
            TList<T_hullEdge> edges ;
            DRAROVEL_Point pt ;

            int ip, io;

            nodes = new TList<T_activePoint>() ;
            try
            {
                if (_shape1.ShapeType == DRAROVEL_ShapeType.Polygon)
                {
                    if (_fix && (GIS_Topology != null))
                        GIS_Topology.FixShape(_shape1);
                }

                for (ip = 0; ip <= _shape1.GetNumParts() - 1; ip++)
                {
                    for (io = 0; io <= (_shape1.GetPartSize(ip)) - 1; io++)
                    {
                        pt = _shape1.GetPoint(ip, io);
                        node = new T_activePoint();
                        node.P = pt;
                        node.AU = true;
                        node.AD = true;
                        nodes.Add(node);
                    }
                }

                if (_shape2 != null)
                {
                    if (_shape2.ShapeType == DRAROVEL_ShapeType.Polygon)
                    {
                        if (_fix && (GIS_Topology != null))
                            GIS_Topology.FixShape(_shape2);
                    }
                    for (ip = 0; ip <= _shape2.GetNumParts() - 1; ip++)
                    {
                        for (io = 0; io <= (_shape2.GetPartSize(ip)) - 1; io++)
                        {
                            pt = _shape2.GetPoint(ip, io);
                            node = new T_activePoint();
                            node.P = pt;
                            node.AU = true;
                            node.AD = true;
                            nodes.Add(node);
                        }
                    }
                }

                if (nodes.Count == 0)
                {
                    return Result;
                }

                _this.doConvexHull(nodes);
                edges = new TList<T_hullEdge>();
                try
                {
                    _this.doConcaveHull(nodes, edges, _alpha);
                    shp = _this.shapeFromEdges(nodes, edges);
                }
                finally
                {
                    edges = null;
                }
            }
            finally
            {
                nodes = null;
            }

            return shp;
        }
    }

    internal struct T_connection_point
    {
        public DRAROVEL_Point pt;
        public int cno;
        public double dist;
    }

    /// <summary>
    /// Pairs a source point with a destination point; Uid and Active are stored with the pair.
    /// </summary>
    public class T_pointGCP
    {
        public DRAROVEL_Point Src;
        public DRAROVEL_Point Dst;
        public int Uid;
        public bool Active;        
    }

    public struct T_Contributor
    {
        // how much is this pixel represented in final pixel
        public int weight;

        // no. of original pixel
        public int pixel;
    }

    internal struct T_ContributorEntry
    {
        public int num;
        public T_Contributor[] contributors;
    }
}
