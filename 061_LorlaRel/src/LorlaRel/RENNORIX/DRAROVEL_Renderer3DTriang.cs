/*
 * Triangulates a planar polygon made of one or more rings by ear clipping in the X/Y plane, and
 * carries each vertex's Z, M, normal and texture coordinates into the output triangles. Callers
 * run InitVariables, feed vertices in ring order with AddVertex or AddVertexTuv, call Go, then
 * read triangles 0 to count-1 through the GetTriangle accessors. A change of part number closes
 * the previous ring: its signed area is checked, short self-crossings are untangled and the ring
 * is linked into a circular list. Go sorts a copy of the points by X, then Y, so each ear test
 * only scans vertices in the candidate triangle's X range, and starts clipping from the leftmost
 * vertex. A ring with a vertex inside a candidate ear is spliced into the active ring through a
 * bridge of two duplicated nodes; other rings are triangulated in turn.
 */
using System;

using SharpDX;

namespace LorlaRel.RENNORIX
{
    internal class DRAROVEL_Renderer3DTriang : global::LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
    {
        private int CNodes; // first node of the current part
        private int ActiveNodes; // nodes still to be triangulated
        private int PartNodes; // nodes left in the current ring
        /// <summary>
        /// Caller's part number of the previous vertex while vertices are added; during Go it holds
        /// the part label swapped with 0 for the ring being clipped.
        /// </summary>
        private int LastPart;
        private int Nodes; // count of nodes
        private int numParts;
        /// <summary>
        /// Current ear candidate: P is the first corner, Q the corner to clip, R the third corner.
        /// findEar receives P and Q by ref, so its a and b are these same fields, which getRange
        /// and distToEdge read directly.
        /// </summary>
        private int P;
        private int Q;
        private int R;
        private int Trian; // triangles count
        /// <summary>
        /// X of the leftmost vertex so far; it starts at 1e37 so the first vertex replaces it.
        /// </summary>
        private Double minX;
        /// <summary>
        /// Index of the vertex with the smallest X, where clipping of the first ring starts.
        /// </summary>
        private int Xmin;
        /// <summary>
        /// Node count when Go starts; tpnts covers only indices below it, so bridge nodes later
        /// appended by joinPart are scanned separately in findEar.
        /// </summary>
        private int NumPoints;
        /// <summary>
        /// Node store: Prev/Next link each part into a ring, Sel becomes 1 once the node is
        /// clipped, Pos is its rank in the sorted tpnts, and Part 0 marks the ring being
        /// triangulated.
        /// </summary>
        private T_3Dnode[] v;
        /// <summary>
        /// X/Y copies with node Ids, sorted by X then Y in Go.
        /// </summary>
        private T_pnt[] tpnts;
        /// <summary>
        /// Output corner coordinates per triangle, grown by doubling.
        /// </summary>
        private T_pnts[] tpnts3;
        /// <summary>
        /// Per triangle, the M values of its three corners packed into X, Y and Z.
        /// </summary>
        private Vector3[] mvertices;
        /// <summary>
        /// Node indices of each triangle's corners, in the same order as tpnts3.
        /// </summary>
        private T_ids[] tids;
        /// <summary>
        /// Triangle count after the last step that made progress; getTriangle compares it with
        /// Trian to detect a stall.
        /// </summary>
        private int LastTrian;
        /// <summary>
        /// Part records: Fst and Lst bound the nodes, Tp is set from the sign of the signed area,
        /// Spt is the Xmin saved when the part started.
        /// </summary>
        private T_part[] part;
        /// <summary>
        /// Consecutive clipping attempts that added no triangle; Go resets it to 0 before
        /// returning.
        /// </summary>
        public int Emergency_Exit;

        /// <summary>
        /// Writes into each node its rank in the sorted tpnts, which getRange uses to bound ear
        /// scans. The return value counts sorted neighbours with identical X and Y; sorted points
        /// (1,2),(1,2),(3,0) give 1.
        /// </summary>
        private int setPositions()
        {
            int i;
            int cnt = 0;
            double x = tpnts[0].X;
            double y = tpnts[0].Y;
            double tx, ty;

            v[tpnts[0].Id].Pos = 0;

            for (i = 1; i < Nodes; i++)
            {
                v[tpnts[i].Id].Pos = i;
                tx = tpnts[i].X;
                ty = tpnts[i].Y;
                if (x == tx && y == ty)
                    cnt++;
                x = tx;
                y = ty;
            }

            return cnt;
        }

        /// <summary>
        /// Sets _lo and _hi to the smallest and largest sorted rank among P, Q and R, so scanning
        /// tpnts[_lo.._hi-1] visits the vertices sorted between the triangle's corners. Ranks 7, 2
        /// and 5 give 2 and 7.
        /// </summary>
        private void getRange(ref int _lo, ref int _hi)
        {
            int p = v[P].Pos;
            int q = v[Q].Pos;
            int r = v[R].Pos;

            if (p < q)
            {
                if (p < r)
                    _lo = p;
                else
                    _lo = r;

                if (q < r)
                    _hi = r;
                else
                    _hi = q;
            }
            else
            {
                if (p > r)
                    _hi = p;
                else
                    _hi = r;

                if (q < r)
                    _lo = q;
                else
                    _lo = r;
            }
        }

        /// <summary>
        /// Takes the first node still marked with a nonzero part, follows Next links marking each
        /// node of its ring as part 0, and sets PartNodes to the ring size. Returns that node, or
        /// -1 when none remain. For ring 5→6→7→5 found at 5, it marks 5, 6 and 7, sets PartNodes to
        /// 3 and returns 5.
        /// </summary>
        private int findNextPart()
        {
            int i, first;

            for (i = 0; i < Nodes; i++)
            {
                if (v[i].Part != 0)
                    break;
            }

            if (i == Nodes)
                return -1;

            v[i].Part = 0;
            i = v[i].Next;
            PartNodes = 1;
            first = v[i].Id;

            while (true)
            {
                if (v[i].Next == first)
                    break;

                v[i].Part = 0;
                PartNodes++;
                i = v[i].Next;
            }

            return i;
        }

        /// <summary>
        /// Must run before the first AddVertex: it allocates the arrays with 32 slots, doubled on
        /// demand, sets up the first part record and zeroes the triangle count, which nothing else
        /// resets.
        /// </summary>
        public void InitVariables()
        {
            CNodes = 0;
            ActiveNodes = 0;
            PartNodes = 0;
            LastPart = 0;
            Trian = 0;
            Nodes = 0;
            numParts = 0;
            minX = 1e+37;
            Xmin = 0;
            Emergency_Exit = 0;

            // Shrinking v to zero before regrowing it discards all old nodes, so every slot starts
            // at default values; the other arrays are only resized.
            System.Array.Resize(ref v, 0);
            System.Array.Resize(ref v, 32);
            System.Array.Resize(ref tpnts, 32);
            System.Array.Resize(ref tpnts3, 32);
            System.Array.Resize(ref mvertices, 32);
            System.Array.Resize(ref tids, 32);
            System.Array.Resize(ref part, 1);

            // The first part record starts at node 0.
            part[0].Nr = 0;
            part[0].Fst = 0;
        }

        /// <summary>
        /// Appends a vertex to the current ring; a _part different from the previous call's closes
        /// that ring first. X and Y drive the triangulation, while Z and M are only carried to the
        /// output.
        /// </summary>
        public void AddVertex(
            int   _part,
            double _x,
            double _y,
            double _z,
            double _m
        )
        {
            if ( numParts < _part )
              numParts = _part;

            // New part
            if ( LastPart != _part )
            {
              // New polygon with more than one part
              if (  closePart() )
              {
                 // The closed part was accepted: open a new part record, then join the finished
                 // ring's first node (CNodes) and last node into a cycle before CNodes moves on.
                 addPart();
                 v[CNodes].Prev    = Nodes -1;
                 v[Nodes -1].Next  = CNodes;
                 CNodes            = Nodes;
                 LastPart          = _part;
              }
              else
              {
                 // Rejected part: closePart has already rolled Nodes back to the part's first
                 // node, so the new part overwrites it and reuses the same part record.
                 CNodes            = Nodes;
                 LastPart          = _part;
              }
           }

            // Array full: v and tpnts are both indexed by node number, so they double together.
            if ( v.Length-1+1 == Nodes )
            {
                System.Array.Resize( ref v, 2*(v.Length-1+1) );
                System.Array.Resize( ref tpnts, 2*(tpnts.Length-1+1) );
            }

            v[Nodes ].Id   = Nodes;
            // Part holds the index of the part record, not the caller's _part number.
            v[Nodes ].Part = part.Length-1;
            v[Nodes ].X    = _x;
            v[Nodes ].Y    = _y;
            v[Nodes ].Z    = _z;
            v[Nodes ].M    = _m;
            v[Nodes ].Tu   = 0;
            v[Nodes ].Tv   = 0;
            // Provisional links to the neighbouring indices; the ring's ends are joined when the
            // part closes or in Go.
            v[Nodes ].Prev = Nodes - 1;
            v[Nodes ].Next = Nodes + 1;
            v[Nodes ].Sel  = 0;

            // The strict comparison keeps the earlier vertex when X values tie.
            if ( minX > _x )
            {
                minX = _x;
                Xmin = Nodes;
            }

            // PartNodes counts only nodes of the first part record, which is the ring clipped
            // first unless getTriangle relabels.
            if ( part.Length-1 == 0 )
                PartNodes ++;

            // tpnts gets its own copy of X and Y, because sorting reorders this array and not v.
            tpnts[Nodes ].Id = Nodes;
            tpnts[Nodes ].X  = _x;
            tpnts[Nodes ].Y  = _y;

            Nodes++;
        }

        /// <summary>
        /// Same as AddVertex, but also stores a normal and texture coordinates per vertex, which
        /// GetTriangleTuv returns for each triangle corner.
        /// </summary>
        public void AddVertexTuv(
            int   _part,
            double _x,
            double _y,
            double _z,
            double _m,
            float _nx,
            float _ny,
            float _nz,
            float _u,
            float _v
        )
        {
            if ( numParts < _part )
              numParts = _part;

            // New part
            if ( LastPart != _part )
            {
              // New polygon with more than one part
              if (  closePart() )
              {
                 addPart();
                 v[CNodes].Prev    = Nodes -1;
                 v[Nodes -1].Next  = CNodes;
                 CNodes            = Nodes;
                 LastPart          = _part;
              }
              else
              {
                 CNodes            = Nodes;
                 LastPart          = _part;
              }
           }

            if ( v.Length-1+1 == Nodes )
            {
                System.Array.Resize( ref v, 2*(v.Length-1+1) );
                System.Array.Resize( ref tpnts, 2*(tpnts.Length-1+1) );
            }

            v[Nodes ].Id   = Nodes;
            v[Nodes ].Part = part.Length-1;
            v[Nodes ].X    = _x;
            v[Nodes ].Y    = _y;
            v[Nodes ].Z    = _z;
            v[Nodes ].M    = _m;
            v[Nodes ].Nx   = _nx;
            v[Nodes ].Ny   = _ny;
            v[Nodes ].Nz   = _nz;
            v[Nodes ].Tu   = _u;
            v[Nodes ].Tv   = _v;
            v[Nodes ].Prev = Nodes - 1;
            v[Nodes ].Next = Nodes + 1;
            v[Nodes ].Sel  = 0;

            if ( minX > _x )
            {
                minX = _x;
                Xmin = Nodes;
            }

            if ( part.Length-1 == 0 )
                PartNodes ++;

            tpnts[Nodes ].Id = Nodes;
            tpnts[Nodes ].X  = _x;
            tpnts[Nodes ].Y  = _y;

            Nodes++;
        }

        /// <summary>
        /// Triangulates the added vertices and returns the total triangle count, or 0 when fewer
        /// than 3 nodes exist. The last ring is closed here, because closePart runs only when a new
        /// part number arrives.
        /// </summary>
        public int Go()
        {
            if ( Nodes < 3 )
                return 0;

            v[CNodes].Prev = Nodes -1;
            v[Nodes -1].Next = CNodes;

            ActiveNodes = Nodes;
            NumPoints = Nodes;

            // Sort by X, order each run of equal X by Y, then record every node's rank; findEar
            // relies on these ranks.
            doSort( 0, Nodes - 1 );
            doSortEqualX( Nodes );
            setPositions();

            LastTrian = 0;
            getTriangle();
            Emergency_Exit = 0;

            return Trian;
        }

        /// <summary>
        /// _no runs from 0 to the count returned by Go minus 1. Corners come back as floats in clip
        /// order P, Q, R, where Q is the removed vertex.
        /// </summary>
        public void GetTriangle(
            int     _no,
            ref float _x1,
           ref float _y1,
           ref float _z1,
           ref float _x2,
           ref float _y2,
           ref float _z2,
           ref float _x3,
           ref float _y3,
           ref float _z3
        )
        {
            _x1 = (float)tpnts3[_no].X1;
            _y1 = (float)tpnts3[_no].Y1;
            _z1 = (float)tpnts3[_no].Z1;
            _x2 = (float)tpnts3[_no].X2;
            _y2 = (float)tpnts3[_no].Y2;
            _z2 = (float)tpnts3[_no].Z2;
            _x3 = (float)tpnts3[_no].X3;
            _y3 = (float)tpnts3[_no].Y3;
            _z3 = (float)tpnts3[_no].Z3;
        }

        /// <summary>
        /// M values of triangle _no's corners, stored in X, Y and Z of mvertices.
        /// </summary>
        public void GetTriangleM(
            int     _no,
            ref float _m1,
            ref float _m2,
            ref float _m3
        )
        {
            _m1 = mvertices[_no].X;
            _m2 = mvertices[_no].Y;
            _m3 = mvertices[_no].Z;
        }

        /// <summary>
        /// Node indices of the corners; a corner may be a bridge duplicate made by joinPart, with
        /// an index at or above the number of vertices added.
        /// </summary>
        public void GetTriangleIds(
            int     _no,
            ref int _p1,
            ref int _p2,
            ref int _p3
        )
        {
            _p1 = tids[_no].Id1;
            _p2 = tids[_no].Id2;
            _p3 = tids[_no].Id3;
        }

        /// <summary>
        /// Reads normals and texture coordinates from the nodes named in tids, so v must still hold
        /// the nodes from the last Go.
        /// </summary>
        public void GetTriangleTuv(
            int      _no,
            ref Vector3 _n1,
            ref Vector3 _n2,
            ref Vector3 _n3,
            ref float  _t1x,
            ref float  _t1y,
            ref float  _t2x,
            ref float  _t2y,
            ref float  _t3x,
            ref float  _t3y
        )
        {
            _n1.X = v[ tids[_no].Id1 ].Nx;
            _n1.Y = v[ tids[_no].Id1 ].Ny;
            _n1.Z = v[ tids[_no].Id1 ].Nz;

            _n2.X = v[ tids[_no].Id2 ].Nx;
            _n2.Y = v[ tids[_no].Id2 ].Ny;
            _n2.Z = v[ tids[_no].Id2 ].Nz;

            _n3.X = v[ tids[_no].Id3 ].Nx;
            _n3.Y = v[ tids[_no].Id3 ].Ny;
            _n3.Z = v[ tids[_no].Id3 ].Nz;

            _t1x = v[ tids[_no].Id1 ].Tu;
            _t1y = v[ tids[_no].Id1 ].Tv;

            _t2x = v[ tids[_no].Id2 ].Tu;
            _t2y = v[ tids[_no].Id2 ].Tv;

            _t3x = v[ tids[_no].Id3 ].Tu;
            _t3y = v[ tids[_no].Id3 ].Tv;
        }

        /// <summary>
        /// Empties all arrays; InitVariables must run again before this instance is reused.
        /// </summary>
        protected internal override void doDestroy()
        {
            System.Array.Resize(ref v, 0);
            System.Array.Resize(ref tpnts, 0);
            System.Array.Resize(ref tpnts3, 0);
            System.Array.Resize(ref part, 0);
            System.Array.Resize(ref mvertices, 0);
            System.Array.Resize(ref tids, 0);
            base.doDestroy();
        }

        private void doSort(int st, int en)
        {
            quickSort(st, en);
        }

        /// <summary>
        /// After the X sort, finds each run of equal X in tpnts[0..ns-1] and bubble-sorts it by Y,
        /// calling sortTPNT until no swap happens. Y values (2,5),(2,1),(2,3) become
        /// (2,1),(2,5),(2,3) after one swap, then (2,1),(2,3),(2,5).
        /// </summary>
        private void doSortEqualX(int ns)
        {
            int i = 0;
            int k;
            double x = tpnts[0].X;
            while (true)
            {
                i++;
                if (i == ns)
                    return;
                double t = tpnts[i].X;
                if (x == t)
                {
                    // k is the run's first index; l extends to the last index with the same X.
                    k = i - 1;
                    int l = k;
                    while (true)
                    {

                        if (l + 1 < ns)
                            l++;
                        else
                            break;

                        if (x != tpnts[l].X)
                        {
                            l--;
                            break;
                        }
                    }

                    while (true)
                    {
                        if (sortTPNT(k, l) == 0)
                            break;
                    }

                    // Resume scanning after the run.
                    i = l;
                }
                x = t;
            }
        }

        /// <summary>
        /// Makes one swap at the first adjacent pair in st..en whose Y values are out of order and
        /// returns -1, or returns 0 when the range is ordered. Only Y and Id move, because X is
        /// equal across the run.
        /// </summary>
        private int sortTPNT(int st, int en)
        {
            int i;

            for (i = st; i < en; i++)
            {
                double t0 = tpnts[i].Y;
                double t1 = tpnts[i + 1].Y;
                if (t0 > t1)
                {
                    double t = t1;
                    tpnts[i + 1].Y = t0;
                    tpnts[i].Y = t;
                    int j = tpnts[i + 1].Id;
                    tpnts[i + 1].Id = tpnts[i].Id;
                    tpnts[i].Id = j;
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Clips the ring containing Xmin, then recurses for each ring that was never bridged into
        /// it.
        /// </summary>
        private int getTriangle()
        {
            P = Xmin;
            int lp = v[Xmin].Part;
            LastPart = lp;

            // Swap labels so the ring holding Xmin becomes part 0, which the ear tests treat as
            // the active ring, and recount PartNodes for it.
            if ( lp != 0 )
            {
                PartNodes = 0;

                for ( int i = 0; i <= Nodes -1; i++ )
                {
                    if ( v[i].Part == 0 )
                    {
                        v[i].Part = lp;
                    }
                    else if ( v[i].Part == lp )
                    {
                        v[i].Part = 0;
                        PartNodes++;
                    }
                }
            }

            Q = v[Xmin].Next;

            addTriangle();

            // Walk P around the ring, attempting clips. If the attempts that add no triangle
            // exceed the ring's remaining node count, the walk stops, so a ring without clippable
            // ears cannot loop forever.
            while (true)
            {
                P = v[P].Next;
                if (v[P].Sel == 0)
                {
                    // Two nodes left means the ring is fully covered by triangles.
                    if (PartNodes <= 2)
                        break;

                    Q = v[P].Next;
                    addTriangle();

                    if ( Trian != LastTrian )
                    {
                        LastTrian = Trian;
                        Emergency_Exit = 0;
                    }
                    else
                    {
                        if ( Emergency_Exit > PartNodes )
                        {
                            if ( PartNodes <= 3 )
                                Emergency_Exit = 0;
                            break;
                        }
                        Emergency_Exit ++;
                    }
                }
                else
                {
                    // A clipped P is skipped by moving one node further.
                    P = v[P].Next;
                }
            }

            // Nodes outside this ring remain: subtract what is left of this ring and start the
            // next ring found by findNextPart.
            if ( PartNodes != ActiveNodes )
            {
                ActiveNodes -= PartNodes;

                if ( ActiveNodes >= 3 )
                {
                    Xmin = findNextPart();
                    if ( Xmin != -1 )
                        getTriangle();
                }
            }

            return Trian;
        }

        /// <summary>
        /// Clips ears around P repeatedly. It first tries P,Q forward, stepping both back one node
        /// at a time up to twice on failure. After each clip it moves back to P's nearest unclipped
        /// predecessor and tries again, stepping forward up to twice. Returns when no ear is found
        /// within those steps or the ring is down to two nodes.
        /// </summary>
        private void addTriangle()
        {
            while (true)
            {
                R = findEar(ref P, ref Q);
                if (R == -1)
                {
                    Q = P;
                    P = v[P].Prev;

                    R = findEar(ref P, ref Q);
                    if (R == -1)
                    {
                        Q = P;
                        P = v[P].Prev;

                        R = findEar(ref P, ref Q);
                        if (R == -1)
                            return;
                    }
                }

                CreateTrianglePoints(P, Q, R);

                if (PartNodes == 2)
                    return;

                // Move back from P to its first unclipped predecessor, so the next ear shares the
                // edge just created.
                Q = P;
                do
                {
                    P = v[Q].Prev;
                    if (v[P].Sel == 0)
                        break;

                    Q = P;
                }
                while (true);

                R = findEar(ref P, ref Q);
                if (R == -1)
                {
                    P = Q;
                    Q = v[Q].Next;

                    R = findEar(ref P, ref Q);
                    if (R == -1)
                    {
                        P = Q;
                        Q = v[Q].Next;

                        R = findEar(ref P, ref Q);
                        if (R == -1)
                            return;
                    }
                }

                CreateTrianglePoints(P, Q, R);
                // Continue from R, so the next clip fans on along the ring.
                Q = R;

                if (PartNodes == 2)
                    return;
            }
        }

        /// <summary>
        /// Records triangle p,q,r and removes q from the ring by marking it clipped and linking p
        /// straight to r; ActiveNodes and PartNodes each drop by one.
        /// </summary>
        private void CreateTrianglePoints(int p, int q, int r)
        {
            v[q].Sel = 1;
            v[p].Next = v[r].Id;
            v[r].Prev = v[p].Id;

            // The three output arrays grow together by doubling when Trian reaches their length.
            if ( tpnts3.Length-1+1 == Trian )
            {
                System.Array.Resize( ref tpnts3, 2*(tpnts3.Length-1+1) );
                System.Array.Resize( ref mvertices, 2*(mvertices.Length-1+1) );
                System.Array.Resize( ref tids, 2*(tids.Length-1+1) );
            }

            tpnts3[ Trian ].X1 = v[p].X;
            tpnts3[ Trian ].Y1 = v[p].Y;
            tpnts3[ Trian ].Z1 = v[p].Z;
            tpnts3[ Trian ].X2 = v[q].X;
            tpnts3[ Trian ].Y2 = v[q].Y;
            tpnts3[ Trian ].Z2 = v[q].Z;
            tpnts3[ Trian ].X3 = v[r].X;
            tpnts3[ Trian ].Y3 = v[r].Y;
            tpnts3[ Trian ].Z3 = v[r].Z;

            mvertices[ Trian ].X = (float)v[p].M;
            mvertices[ Trian ].Y = (float)v[q].M;
            mvertices[ Trian ].Z = (float)v[r].M;

            tids[ Trian ].Id1 = p;
            tids[ Trian ].Id2 = q;
            tids[ Trian ].Id3 = r;

            Trian++;
            ActiveNodes--;
            PartNodes--;
        }

        /// <summary>
        /// Checks whether a (P), b (Q) and the next unclipped node R form an ear, and returns R or
        /// -1. It fails when the ring has collapsed, when the turn is the rejected way, or when an
        /// unclipped active-ring node lies inside or on the triangle. If a node of a ring whose
        /// record has Tp false lies inside, that ring is bridged in at its inside node nearest line
        /// P–Q, and that node becomes R.
        /// </summary>
        private int findEar(ref int a, ref int b)
        {
            int c;
            int lo = 0;
            int hi = 0;
            int n, g;
            int rl = 0;
            int best = 0;
            double dm = 1e+37;
            double dn = 0;
            double x1, y1, x2, y2, x3, y3, px, py;
            bool ch1;

            // Skip forward over clipped nodes until R is the first unclipped node after b.
            while (true)
            {
                R = this.v[b].Next;
                if (this.v[R].Sel == 0)
                    break;
                b = R;
            }

            // Fewer than three distinct nodes remain.
            if ((a == R) || (a == b))
                return -1;

            x1 = this.v[a].X;
            y1 = this.v[a].Y;
            x2 = this.v[b].X;
            y2 = this.v[b].Y;
            x3 = this.v[R].X;
            y3 = this.v[R].Y;

            getRange(ref lo, ref hi);

            g = orientation(a, b, R);

            // orientation gives -1 for a positive cross product of (b-a) and (R-a); that turn is
            // rejected, while collinear and negative turns pass.
            if (g == -1)
                return -1;

            for ( c = lo; c < hi; c ++ )
            {
                n = tpnts[c].Id;
                px = this.v[n].X;
                py = this.v[n].Y;

                if (this.v[n].Sel == 0)
                {
                    ch1 = false;
                    // A node at the same coordinates as a corner, such as a bridge duplicate, is
                    // not treated as inside.
                    if ( px == this.v[P].X && py == this.v[P].Y )
                        ch1 = true;
                    else if ( px == this.v[Q].X && py == this.v[Q].Y )
                        ch1 = true;
                    else if ( px == this.v[R].X && py == this.v[R].Y )
                        ch1 = true;

                    if ( !ch1 && do_ear(x1,y1,x2,y2,x3,y3,px,py) )
                    {

                       // An active-ring node inside the triangle means this is not an ear.
                       if ( this.v[n].Part == 0 )
                           return -1;

                       if ( this.v[n].Sel == 0 && ! part[ this.v[n].Part ].Tp )
                       {
                          rl = 1;
                          best = n;
                       }
                    }
                }
            }

            // Nodes from index NumPoints on were added by joinPart and are absent from tpnts, so
            // they are scanned directly.
            if ( NumPoints < Nodes )
            {
               lo = NumPoints;
               hi = Nodes;
               for ( c = lo; c < hi; c ++ )
               {
                   px = this.v[c].X;
                   py = this.v[c].Y;

                   if ( this.v[c].Sel == 0 )
                   {
                      ch1 = false;
                      if ( px == this.v[P].X && py == this.v[P].Y )
                          ch1 = true;
                      else if ( px == this.v[Q].X && py == this.v[Q].Y )
                          ch1 = true;
                      else if ( px == this.v[R].X && py == this.v[R].Y )
                          ch1 = true;

                      if ( !ch1 && do_ear(x1,y1,x2,y2,x3,y3,px,py) )
                      {
                          if ( this.v[c].Part == 0 )
                              return -1;

                          n = c;
                          if ( this.v[n].Sel == 0 && ! part[ this.v[n].Part ].Tp )
                          {
                              rl = 1;
                              best = n;
                              break;
                          }
                       }
                   }
               }
            }

            // Among other-ring nodes inside the triangle, keep the one nearest the line through P
            // and Q. With P (0,0) and Q (4,0), candidates (1,3) and (2,1) have distances 3 and 1,
            // so (2,1) is chosen.
            if ( rl == 1 )
            {
                distToEdge(best, ref dm);

                getRange(ref lo, ref hi);

                for ( c = lo; c < hi; c ++ )
                {
                    n = tpnts[c].Id;
                    px = this.v[n].X;
                    py = this.v[n].Y;

                    ch1 = false;
                    if ( px == this.v[P].X && py == this.v[P].Y )
                        ch1 = true;
                    else if ( px == this.v[Q].X && py == this.v[Q].Y )
                        ch1 = true;
                    else if ( px == this.v[R].X && py == this.v[R].Y )
                        ch1 = true;

                    if ( ! ch1 && this.v[n].Sel != 1 && do_ear(x1,y1,x2,y2,x3,y3,px,py) && this.v[n].Part != 0 )
                    {
                        distToEdge( n, ref dn );
                        if ( dn < dm )
                        {
                            dm   = dn;
                            best = n;
                        }
                    }
                }

                // Splice best's ring in after b; R becomes best.
                R = this.joinPart( a, b, best, 0 );
                return R;
            }

            return R;
        }

        /// <summary>
        /// Sets _d to the perpendicular distance from node _i to the line through P and Q, after
        /// moving P to the origin and ordering the ends left to right. Returns 0 when the foot lies
        /// strictly between the ends, otherwise 1, and -1 without setting _d when P and Q coincide.
        /// P (0,0), Q (2,2) and point (0,2) give slope 1, foot (1,1) and distance about 1.414.
        /// </summary>
        private int distToEdge(int _i, ref double _d)
        {
            double x0, y0, x1, y1, x2, y2, cx, cy, ox, oy;

            x0 = this.v[P].X;
            y0 = this.v[P].Y;
            x1 = this.v[Q].X;
            y1 = this.v[Q].Y;
            x2 = this.v[_i].X;
            y2 = this.v[_i].Y;

            ox = x0;
            oy = y0;
            x0 = 0;
            y0 = 0;
            x1 -= ox;
            y1 -= oy;
            x2 -= ox;
            y2 -= oy;

            if (x0 > x1)
            {
                cx = x1;
                x1 = x0;
                x0 = cx;
                cy = y1;
                y1 = y0;
                y0 = cy;
            }

            if (x0 == x1)
            {
                if (y0 == y1)
                    return -1;

                cy = y2;
                _d = Math.Sqrt((x2 - x0) * (x2 - x0));
                if ((cy > y0 && cy < y1) || (cy > y1 && cy < y0))
                    return 0;

                return 1;
            }

            if (y0 == y1)
            {
                cx = x2;
                _d = Math.Sqrt((y2 - y0) * (y2 - y0));
                if (cx > x0 && cx < x1)
                    return 0;

                return 1;
            }

            double d = (y0 - y1) / (x0 - x1);
            double e = -1.0 * d * x0 + y0;
            double f = -1 / d;
            double g = y2 - f * x2;
            double h = (g - e) / (d - f);
            double k = d * h + e;

            cx = h;
            _d = Math.Sqrt((y2 - k) * (y2 - k) + (x2 - h) * (x2 - h));
            if (cx > x0 && cx < x1)
                return 0;

            return 1;
        }

        /// <summary>
        /// Splices the ring containing r into q's ring. The result runs q, r, around r's ring to l
        /// (r's predecessor), then new copies of r and q, then k (q's old successor), so the bridge
        /// q–r is walked both ways. Nodes of r's ring get part nP; with nP 0, PartNodes counts them
        /// and both copies. Returns r, or -1 if PartNodes passes Nodes during the walk.
        /// </summary>
        private int joinPart(int p, int q, int r, int nP)
        {
            int a, h, l;

            int k = v[q].Next;

            l = v[r].Prev;

            a = r;
            h = v[a].Id;

            while (true)
            {
                v[a].Part = nP;

                a = v[a].Next;

                    if ( nP == 0 )
                        PartNodes++;

                if (h == a)
                    break;

                if (PartNodes > Nodes)
                    return -1;
            }

            v[r].Prev = q;
            v[q].Next = r;

            v[l].Next = Nodes;

            // v grows by one slot per duplicate; the new node is assigned from v[r], then gets its
            // own Id, Part and links.
            System.Array.Resize( ref v, Nodes+1 );
            v[Nodes] = v[r];
            v[Nodes ].Id   = Nodes;
            v[Nodes ].Part = nP;
            v[Nodes ].Prev = l;
            v[Nodes ].Next = Nodes+1;
            Nodes++;
            ActiveNodes++;

            if ( nP == 0 )
                PartNodes ++;

            System.Array.Resize( ref v, Nodes+1 );
            v[Nodes] = v[q];
            v[Nodes ].Id   = Nodes;
            v[Nodes ].Part = nP;
            v[Nodes ].Prev = Nodes - 1;
            v[Nodes ].Next = k;
            v[k].Prev = Nodes;
            Nodes++;
            ActiveNodes++;

            if ( nP == 0 )
                PartNodes ++;

            return r;
        }

        /// <summary>
        /// Sign of the cross product of q-p and r-p, mapped to -1 when positive, 0 when collinear
        /// and 1 when negative. p (0,0), q (1,0), r (0,1) give +1, so -1.
        /// </summary>
        private int orientation(int p, int q, int r)
        {
            double d = (v[q].X - v[p].X) * (v[r].Y - v[p].Y) - (v[r].X - v[p].X) * (v[q].Y - v[p].Y);

            if (d > 0)
                return -1;
            else if (d == 0)
                return 0;
            return 1;
        }

        /// <summary>
        /// Intersects segment 1–2 with segment 3–4 using the parameters s and t along each. Returns
        /// 0 with the crossing point when both lie in [0,1]. Otherwise _ix/_iy hold the crossing of
        /// the infinite lines and the result is 1; parallel lines give 1 and (0,0). (0,0)-(2,2)
        /// against (0,2)-(2,0) gives d -8, s and t 0.5, point (1,1).
        /// </summary>
        private int do_edge(double _x1,double _y1,double _x2,double _y2,double _x3,double _y3,double _x4,double _y4,ref double _ix,ref double _iy)
        {
            double d,s,t;
            int result ;

            d = ( _x2 - _x1 ) * ( _y4 - _y3 ) - ( _y2 - _y1 ) * ( _x4 - _x3 );
            if ( d != 0 )
            {
                s = ( ( _y1 - _y3 ) * ( _x4 - _x3 ) - ( _x1 - _x3 ) * ( _y4 - _y3 ) ) / d ;
                t = ( ( _y1 - _y3 ) * ( _x2 - _x1 ) - ( _x1 - _x3 ) * ( _y2 - _y1 ) ) / d ;
                if ( (s >= 0) && (s <= 1) && (t >= 0) && ( t <= 1.0) )
                {
                    _ix = _x1 + s*(_x2-_x1);
                    _iy = _y1 + s*(_y2-_y1);
                    result = 0;
                }
                else
                {
                    _ix = _x1 + s*(_x2-_x1);
                    _iy = _y1 + s*(_y2-_y1);
                    result = 1;
                }
            }
            else
            {
                _ix = 0;
                _iy = 0;
                result = 1 ;
            }

            return result ;
        }

        /// <summary>
        /// Barycentric test of point 4 against triangle 1-2-3, true when it is inside or on an
        /// edge; a zero-area triangle gives false. Triangle (0,0),(1,0),(0,1) with point
        /// (0.25,0.25) gives weights 0.5, 0.25 and 0.25, so true.
        /// </summary>
        private bool do_ear(double _x1, double _y1, double _x2, double _y2, double _x3, double _y3, double _x4, double _y4)
        {
            double beta, alpha, gamma;
            bool result = false;
            beta = ((_y2-_y3)*(_x1-_x3) + (_x3-_x2)*(_y1-_y3));

            if ( beta == 0 )
                return result;

            alpha = ((_y2-_y3)*(_x4-_x3) + (_x3-_x2)*(_y4-_y3)) / beta;
            if ( alpha < 0.0 || alpha > 1.0 )
                return result;

            gamma = ((_y3-_y1)*(_x4-_x3) + (_x1-_x3)*(_y4-_y3)) / beta;
            if (gamma < 0.0 || gamma > 1.0)
                return result;

            alpha = 1.0 - alpha - gamma;
            if (alpha < 0.0 || alpha > 1.0)
                return result;

            return true ;
        }

        /// <summary>
        /// Hoare-style quicksort of tpnts[lo..hi] on X with the middle element as pivot. Whole
        /// entries move, so Ids stay with their coordinates; equal X values end in arbitrary Y
        /// order, which doSortEqualX fixes.
        /// </summary>
        private void quickSort(int lo, int hi)
        {
            int i, j;

            i = lo;
            j = hi;

            double x = this.tpnts[(lo + hi) / 2].X;

            // arrange in order of x-coords.

            do
            {
                while (this.tpnts[i].X < x) i++;
                while (this.tpnts[j].X > x) j--;
                if (i <= j)
                {
                    T_pnt tmp = this.tpnts[i];
                    this.tpnts[i] = this.tpnts[j];
                    this.tpnts[j] = tmp;
                    i++;
                    j--;
                }
            } while (i <= j);

            // recursion
            if (j > lo) this.quickSort(lo, j);
            if (i < hi) this.quickSort(i, hi);
        }

        /// <summary>
        /// Finishes the current part record. A part with fewer than 3 nodes or zero signed area is
        /// discarded through resetnodes and false is returned. Otherwise Tp records whether the
        /// area is negative, rebuild untangles short self-crossings, and true is returned.
        /// </summary>
        private bool closePart()
        {
            int cut;
            bool b = false;

            cut = part.Length-1;
            part[cut].Lst = Nodes - 1;

            // Fst 10 with Nodes 12 means two nodes, which is too few.
            if (Nodes - part[cut].Fst < 3)
            {
                resetnodes();
                return b;
            }

            switch (ordinates(cut))
            {
                case -1:
                    part[cut].Tp = true;
                    break;
                case 1:
                    part[cut].Tp = false;
                    break;
                default:
                    resetnodes();
                    return b;
            }

            rebuild(cut);
            return true;
        }

        /// <summary>
        /// Appends a part record starting at the next node and saves the current Xmin in Spt, so
        /// resetnodes can restore it if this part is rejected.
        /// </summary>
        private void addPart()
        {
            System.Array.Resize(ref part, part.Length-1 + 2); // Add a new part to array
            part[part.Length-1].Nr = part.Length-1;
            part[part.Length-1].Fst = Nodes;
            part[part.Length-1].Spt = Xmin;
        }

        /// <summary>
        /// Drops the current part's nodes by moving Nodes back to its first index, and restores the
        /// Xmin saved when the part began. With only the first record, all nodes and the first-part
        /// count are cleared.
        /// </summary>
        private void resetnodes()
        {
            int i;

            i = part.Length-1;
            if (i > 0)
            {
                CNodes = part[i - 1].Fst;
                Nodes = part[i].Fst;
                Xmin = part[i].Spt;
            }
            else
            {
                CNodes = 0;
                Nodes = 0;
                Xmin = 0;
                PartNodes = 0;
            }
        }

        /// <summary>
        /// Shoelace signed area of part dx over edges Fst..Lst, with coordinates shifted so the
        /// first usable vertex is the origin; when that is the first vertex, the closing edge back
        /// to it adds nothing. Vertices with X or Y above 1e30 are skipped, and the sign is
        /// returned. (0,0),(1,0),(1,1),(0,1) sum to 0 + 0.5 + 0.5 = 1, giving 1.
        /// </summary>
        private int ordinates(int dx)
        {
            int i, j;
            double x, y, d;
            double x0;
            double y0;
            double x1, y1;

            x0 = 0;
            y0 = 0;
            d = 0;

            bool same = true;

            int s = part[dx].Lst - 1;
            for (i = part[dx].Fst; i <= s; i++)
            {
                j = i + 1;

                x = v[i].X;
                y = v[i].Y;

                if ( x > 1e30 || y > 1e30 )
                    continue;

                if (same)
                {
                    x0 = x;
                    y0 = y;
                    same = false;
                }

                x -= x0;
                y -= y0;

                x1 = v[j].X;
                y1 = v[j].Y;

                if ( x1 > 1e30 || y1 > 1e30 )
                    continue;

                x1 -= x0;
                y1 -= y0;

                d += (y1 * x - y * x1) / 2;
            }

            if ( d < 0.0 )
                return -1 ;
            else if ( d > 0.0 )
               return 1;
            else
               return 0 ;
        }

        /// <summary>
        /// Removes small self-crossing loops in part a. For span k starting at 3, wherever edge
        /// i→i+1 crosses edge i+k-1→i+k, the k-1 vertices between are moved onto the crossing
        /// point. With k 3, if edge 0–1 crosses edge 2–3 at X, vertices 1 and 2 become X. A k 3
        /// pass with no crossing ends the work; otherwise spans 4 to 8 follow.
        /// </summary>
        private void rebuild(int a)
        {
            int i, ii, k, cnt;
            double dx = 0, dy = 0;

            k = 3;
            while (true)
            {
                cnt = 0;
                if (part[a].Lst - part[a].Fst > k)
                {
                    i = part[a].Fst;
                    while (true)
                    {
                        // Zero-length first edges are not tested.
                        if (!(v[i].X == v[i + 1].X && v[i].Y == v[i + 1].Y) &&
                            do_edge(v[i].X, v[i].Y, v[i + 1].X, v[i + 1].Y, v[i + k - 1].X, v[i + k - 1].Y, v[i + k].X, v[i + k].Y, ref dx, ref dy) == 0)
                        {
                            for (ii = 1; ii <= k - 1; ii++)
                            {
                                v[i + ii].X = dx;
                                v[i + ii].Y = dy;
                            }
                            cnt++;
                        }

                        i++;
                        if (i >= part[a].Lst - k)
                            break;
                    }
                }

                switch (k)
                {
                    case 3:
                        if (cnt == 0)
                            return;
                        k++;
                        break;
                    case 8:
                        return;
                    default:
                        k++;
                        break;
                }
            }
        }

    }
}
