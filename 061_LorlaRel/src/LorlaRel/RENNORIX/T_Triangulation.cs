using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class used to create mesh of triangles, polygons based on it Voronoi diagram or
    /// triple of points.
    /// </summary>
    public class T_Triangulation
    {
        /// <summary>
        /// Cursor over the sorted sites used by Fortune's algorithm.
        /// </summary>
        public struct SiteCursor
        {
            /// <summary>
            /// Index of the next site to be read.
            /// </summary>
            public int idx;

            /// <summary>
            /// Triangulation which holds the sites.
            /// </summary>
            public T_Triangulation owner;
        }

        /// <summary>
        /// Container for sites for JVT
        /// </summary>
        internal TObjectList<Object> sitesLst;

        /// <summary>
        /// Container for edges for Fortune's algorithm
        /// </summary>
        internal TObjectList<Object> fedgesLst;

        /// <summary>
        /// Container for edges of Voronoi Diagram
        /// </summary>
        internal TObjectList<Object> edgesLst;

        /// <summary>
        /// Container for halfedges for Fortune's algorithm.
        /// </summary>
        internal TObjectList<Object> hedgesLst;

        /// <summary>
        /// Container for triangles
        /// </summary>
        internal TObjectList<Object> triplesLst;

        /// <summary>
        /// Container for sites for FA
        /// </summary>
        internal T_VoroSite[] sitesArray;

        // Fortune's algorithm ////////////////////////////////////////////////////

        /// <summary>
        /// Number of slots of EL hash.
        /// </summary>
        internal Int32 hashSize;

        /// <summary>
        /// Virtual border of ystar.
        /// </summary>
        internal T_VoroHalfEdge leftEnd;

        /// <summary>
        /// Virtual border of ystar.
        /// </summary>
        internal T_VoroHalfEdge rightEnd;

        /// <summary>
        /// Edge List hash table.
        /// </summary>
        internal T_VoroHalfEdge[] hashTable;

        /// <summary>
        /// Used to map the range width to [0,DRAROVEL_Constants.SQRT_NSITES].
        /// </summary>
        internal Double deltax;

        /// <summary>
        /// Used to map the range height to [0,DRAROVEL_Constants.SQRT_NSITES].
        /// </summary>
        internal Double deltay;

        /// <summary>
        /// Used to determine the radius of the point P to the left of the "line", 
        /// Make sure that P is truly on the ln's left.
        /// </summary>
        internal Double prec_factor;

        /// <summary>
        /// Storage for half edges for PQ
        /// </summary>
        internal Int32 pqHashSize;

        /// <summary>
        /// Slots of PQ hash.
        /// </summary>
        internal T_VoroHalfEdge[] pqHash;

        /// <summary>
        /// Number of elements in the PQ.
        /// </summary>
        internal Int32 pqCount;

        /// <summary>
        /// Min.
        /// </summary>
        internal Int32 pqMin;

        /// <summary>
        /// Sqrt of the number of points.
        /// </summary>
        internal Int32 sqrt_nsites;

        /// <summary>
        /// the lowest.
        /// </summary>
        internal T_VoroSite bottomsite;

        // Voronoi Diagram ////////////////////////////////////////////////////

        /// <summary>
        /// Shape layer which provides source geometry.
        /// </summary>
        internal DRAROVEL_LayerVector baseLayer;

        /// <summary>
        /// Number of points imported.
        /// </summary>
        internal Int32 numPoints;

        /// <summary>
        /// Extent of the source data.
        /// </summary>
        internal DRAROVEL_Extent voronoiExtent;

        /// <summary>
        /// sf2DShape or sfThreeDShape
        /// </summary>
        internal DRAROVEL_DimensionType dimension;

        /// <summary>
        /// Flag if triangulation should be performed during Voronoi generation
        /// </summary>
        protected internal bool triangulate;

        #region proticted methods
        /// <summary>
        /// Returns the largest half edge to the left of the given point.
        /// </summary>
        /// <param name="_p">given point.</param>
        /// <returns>The largest half edge to the left of the given point.</returns>
        internal T_VoroHalfEdge elLeftbnd(DRAROVEL_Point3D _p)
        {
            // Hash bucket lookup starts near the point and then walks the doubly linked edge list,
            // so a stale or empty bucket only costs extra steps, never a wrong answer.
            Int32 i;
            Int32 bucket;
            T_VoroHalfEdge he;

            // Use hash table to get close to desired half edge
            if (this.deltax == 0)
                bucket = (Int32)(this.hashSize - 1);
            else
            {
                // Maps X linearly onto the buckets. With XMin 0, deltax 100 and hashSize 20, X =
                // 37 gives bucket 7. Points outside the extent are clamped to the first or last
                // bucket.
                bucket = (Int32)TruncS((_p.X - this.voronoiExtent.XMin) / this.deltax * this.hashSize);
                if (bucket < 0)
                    bucket = 0;
                if (bucket >= this.hashSize)
                    bucket = (Int32) (this.hashSize - 1);
            }

            // The bucket may hold a deleted half edge. elGethash clears such entries and returns
            // null.
            he = this.elGethash(bucket);

            if (he == null)
            { //* if the HE isn't found, search backwards and forwards in the hash table

                // The loop has no bound of its own. It ends because bucket 0 holds leftEnd and the
                // last bucket holds rightEnd, and these two are never marked deleted.
                for (i = 1; ; i += 1)
                {
                    if ((he = this.elGethash(bucket - i)) != null) break;

                    if ((he = this.elGethash(bucket + i)) != null) break;
                };
            };

            // Now search linear list of halfedges
            if (he == this.leftEnd || (he != this.rightEnd && he.RightOf(_p)))
            {
                //* keep going right on the list until either the end is reached, or you find the 1st edge which
                //* falls to the right of _p

                do {
                    // Walking right stops at the first edge the point is not right of, so stepping
                    // back one gives the last edge that is left of the point.
                    he = he.ELright;
                } while ((he != this.rightEnd && he.RightOf(_p)));
                // The walk can stop on rightEnd, so the result may be leftEnd's neighbour but is
                // never past rightEnd.
                he = he.ELleft;
            }
            else
            {
                //* if the point is to the left of the HalfEdge, then search left for the HE just to the left of _p
                do {
                    // Walking left stops on leftEnd or on the first edge the point is right of,
                    // and that edge is the result.
                    he = he.ELleft;
                } while ( (he != this.leftEnd && !he.RightOf(_p)));

            };

            // Update hash table and reference counts

            if( bucket > 0 && bucket < this.hashSize - 1)
                 this.hashTable[bucket] = he;

            // The first and last buckets are left alone above so that leftEnd and rightEnd stay as
            // the anchors the search loop relies on.
            return he;
        }


        /// <summary>
        /// reads HE from hash.
        /// </summary>
        /// <param name="_b">hash bucket.</param>
        /// <returns>
        /// Hash half edge.
        /// </returns>
        internal T_VoroHalfEdge elGethash(Int32 _b)
        {
            T_VoroHalfEdge result;
            // Out-of-range buckets come from the backward and forward probe in elLeftbnd and
            // simply count as empty.
            if ((_b < 0) || (_b >= this.hashSize))
            {
                result = null;
                return result;
            }

            result = this.hashTable[_b];
            if (result == null)
            {
                return result;
            }

            if (!result.edgedeleted)
            {
                return result;
            }

            // Deleted half edges are purged lazily here, the first time their bucket is read.
            this.hashTable[_b] = null;
            result = null;

            return result;
        }


        /// <summary>
        /// deletes a half edge.
        /// </summary>
        /// <param name="_he">half edge.</param>
        internal void elDelete(T_VoroHalfEdge _he)
        {
            // Unlinks the half edge from the edge list. It stays in hedgesLst for freeing, and
            // edgedeleted keeps the hash from handing it out again.
            _he.ELleft.ELright = _he.ELright;
            _he.ELright.ELleft = _he.ELleft;
            _he.edgedeleted = true;
        }


        /// <summary>
        /// Returns the halfedge's left site.
        /// </summary>
        /// <param name="_he">edge's left site.</param>
        /// <returns>returns the halfedge's left site.</returns>
        internal T_VoroSite leftreg(T_VoroHalfEdge _he)
        {
            // A half edge with no edge is leftEnd or rightEnd. Both boundaries count as bordering
            // bottomsite.
            T_VoroSite result;
            if (_he.ELedge == null)
            {
                result = this.bottomsite;
            }
            else
            {
                // ELpm chooses which of the two generating sites lies on this side. For a le half
                // edge, reg[0] is its left site and reg[1] its right.
                if (_he.ELpm == (int) T_Const.le)
                { 
                    result = _he.ELedge.reg[((int) T_Const.le)];
                }
                else
                {
                    result = _he.ELedge.reg[1];
                }
            }

            return result;
        }


        /// <summary>
        /// Returns the halfedge's right site.
        /// </summary>
        /// <param name="_he">read edge.</param>
        /// <returns>
        /// returns the halfedge's right site.
        /// </returns>
        internal T_VoroSite rightreg(T_VoroHalfEdge _he)
        {
            T_VoroSite result;
            if (_he.ELedge == null)
            {
                result = this.bottomsite;
            }
            else
            {
                // This mirrors leftreg, so the right site of a le half edge is reg[1].
                if (_he.ELpm == (int)T_Const.le)
                { 
                    result = _he.ELedge.reg[1];
                }
                else
                {
                    result = _he.ELedge.reg[0];
                }
            }

            return result;
        }


        /// <summary>
        /// Inserts half edge into PQ.
        /// </summary>
        /// <param name="_he">half edge.</param>
        /// <param name="_v">site.</param>
        /// <param name="_offset">offset.</param>
        internal void pqInsert(T_VoroHalfEdge _he, T_VoroSite _v, Double _offset)
        {
            T_VoroHalfEdge last;
            T_VoroHalfEdge next;

            // A half edge sits in the PQ exactly while vertex is non-null. pqDelete relies on this
            // to skip half edges that are not queued.
            _he.vertex = _v;
            // The key is the event Y: the vertex Y plus its distance to the site, which is the top
            // of the circle through the three sites.
            _he.ystar = _v.coord.Y + _offset;
            last = this.pqHash[this.pqHashidx(_he)];
            next = last.PQnext;
            // Each bucket is kept sorted by ystar, and ties are sorted by vertex X, so the head of
            // the lowest non-empty bucket is the global minimum.
            while ((next != null) && ((_he.ystar > next.ystar) || (_he.ystar == next.ystar) && (_v.coord.X > next.vertex.coord.X)))
            {
                last = next;
                next = last.PQnext;
            };
            // Bucket heads are dummy half edges, so inserting at the front needs no special case.
            _he.PQnext = last.PQnext;
            last.PQnext = _he;
            this.pqCount += 1;
        }


        /// <summary>
        /// halfedge in PQ.
        /// </summary>
        /// <param name="_he">half edge.</param>
        /// <returns>halfedge in PQ.</returns>
        internal Int32 pqHashidx(T_VoroHalfEdge _he)
        {
            Int32 bucket;
            Double Op_1;

            // Scales ystar into pqHashSize buckets across the extent height. With YMin 0, deltay
            // 50 and pqHashSize 40, ystar 12.5 gives bucket 10. Event keys above YMax land in the
            // last bucket.
            Op_1 = (_he.ystar - this.voronoiExtent.YMin) / this.deltay * this.pqHashSize;

            if (Op_1 < 0)
                 bucket = 0;
            else
            if (Op_1 >= this.pqHashSize)
                 bucket = (Int32) (this.pqHashSize - 1);
            else
                 bucket = (Int32)TruncS(Op_1);

            // Lowering pqMin here means an event inserted below the current minimum bucket is not
            // skipped by pq_min.
            if (bucket < this.pqMin)
            {
                this.pqMin = bucket;
            }

            return bucket;
        }


        /// <summary>
        /// Removes a half edge from the PQ.
        /// </summary>
        /// <param name="_he">half edge.</param>
        internal void pqDelete(T_VoroHalfEdge _he)
        {
            T_VoroHalfEdge last;
            // Half edges that are not in the queue have a null vertex, so deleting them does
            // nothing.
            if (_he.vertex != null)
            {
                last = this.pqHash[this.pqHashidx(_he)];
                // The half edge must be in the bucket that its current ystar maps to. Otherwise
                // this walk runs off the list end.
                while (last.PQnext != _he)
                {
                    last = last.PQnext;
                };
                last.PQnext = _he.PQnext;
                this.pqCount -= 1;
                // Clearing vertex marks the half edge as no longer queued, and a later pqDelete on
                // it becomes a no-op.
                _he.vertex = null;
            }
        }


        /// <summary>
        /// Cut route edge.
        /// </summary>
        /// <param name="_e">edge.</param>
        internal void cutEdge(T_VoroEdge _e)
        {
            T_VoroSite nb1;
            T_VoroSite nb2;

            Boolean inv;
            Boolean modified1 = false;
            Boolean modified2 = false;

            // For a mostly vertical bisector with b >= 0, the endpoint order is swapped so that
            // the clip runs from low Y to high Y. The swap is undone at the end.
            if (_e.a == 1.0 && _e.b >= 0.0)
            {
                inv = true;
                nb1 = _e.ep[1];
                nb2 = _e.ep[0];
            }
            else
            {
                inv = false;
                nb1 = _e.ep[0];
                nb2 = _e.ep[1];
            };


            // A missing Voronoi vertex means that end runs off to infinity, so it is always marked
            // as cut.
            if (nb1 == null)
                modified1 = true;
            if (nb2 == null)
                modified2 = true;

            // When a is 1 the line is x = c - b*y and is clipped in Y first. Otherwise y = c - a*x
            // and it is clipped in X first.
            if (_e.a == 1.0)
            {
                _e.pts[0].Y = this.voronoiExtent.YMin;
                if (nb1 != null)
                {
                    if (nb1.coord.Y > this.voronoiExtent.YMin)
                    {
                        _e.pts[0].Y = nb1.coord.Y;
                    }
                    else
                        modified1 = true;
                };

                // Both ends are set inside the Y range, so an edge whose lower end is above the
                // top of the extent lies wholly outside it.
                if (_e.pts[0].Y > this.voronoiExtent.YMax)
                {
                    _e.outofext = true;
                    return;
                };

                // Example: c = 10, b = 0.5 and Y = 4 give X = 8.
                _e.pts[0].X = _e.c - _e.b * _e.pts[0].Y;

                _e.pts[1].Y = this.voronoiExtent.YMax;
                if (nb2 != null)
                {
                    if (nb2.coord.Y < this.voronoiExtent.YMax)
                    {
                        _e.pts[1].Y = nb2.coord.Y;
                    }
                    else
                        modified2 = true;
                };

                if (_e.pts[1].Y < this.voronoiExtent.YMin)
                {
                    _e.outofext = true;
                    return;
                };
                _e.pts[1].X = _e.c - _e.b * _e.pts[1].Y;

                // An edge wholly to one side of the extent in X is dropped before any end is
                // moved.
                if (((_e.pts[0].X > this.voronoiExtent.XMax) && (_e.pts[1].X > this.voronoiExtent.XMax))
                    || ((_e.pts[0].X < this.voronoiExtent.XMin) && (_e.pts[1].X < this.voronoiExtent.XMin)))
                {
                    _e.outofext = true;
                    return;
                };

                if (_e.pts[0].X > this.voronoiExtent.XMax)
                {
                    _e.pts[0].X = this.voronoiExtent.XMax;
                    // Solves x = c - b*y for y at the X border. This step is only reached for an
                    // edge whose ends straddle a border, and dividing by b assumes the line is not
                    // exactly vertical.
                    _e.pts[0].Y = (_e.c - _e.pts[0].X) / _e.b;
                    modified1 = true;
                };
                if (_e.pts[0].X < this.voronoiExtent.XMin)
                {
                    _e.pts[0].X = this.voronoiExtent.XMin;
                    _e.pts[0].Y = (_e.c - _e.pts[0].X) / _e.b;
                    modified1 = true;
                };
                if (_e.pts[1].X > this.voronoiExtent.XMax)
                {
                    _e.pts[1].X = this.voronoiExtent.XMax;
                    _e.pts[1].Y = (_e.c - _e.pts[1].X) / _e.b;
                    modified2 = true;
                };
                if (_e.pts[1].X < this.voronoiExtent.XMin)
                {
                    _e.pts[1].X = this.voronoiExtent.XMin;
                    _e.pts[1].Y = (_e.c - _e.pts[1].X) / _e.b;
                    modified2 = true;
                };
            }
            else
            {
                _e.pts[0].X = this.voronoiExtent.XMin;
                if (nb1 != null)
                {
                    if (nb1.coord.X > this.voronoiExtent.XMin)
                    {
                        _e.pts[0].X = nb1.coord.X;
                    }
                    else
                        modified1 = true;
                };

                // The start is clipped in X first, so a start past XMax means the edge lies
                // outside the extent.
                if (_e.pts[0].X > this.voronoiExtent.XMax)
                {
                    _e.outofext = true;
                    return;
                };

                // Example: c = 6, a = 2 and X = 1 give Y = 4.
                _e.pts[0].Y = _e.c - _e.a * _e.pts[0].X;

                _e.pts[1].X = this.voronoiExtent.XMax;
                if (nb2 != null)
                {
                    if (nb2.coord.X < this.voronoiExtent.XMax)
                    {
                        _e.pts[1].X = nb2.coord.X;
                    }
                    else
                        modified2 = true;
                };
                if (_e.pts[1].X < this.voronoiExtent.XMin)
                {
                    _e.outofext = true;
                    return;
                };

                _e.pts[1].Y = _e.c - _e.a * _e.pts[1].X;

                if (((_e.pts[0].Y > (this.voronoiExtent.YMax)) && (_e.pts[1].Y > (this.voronoiExtent.YMax)))
                    || ((_e.pts[0].Y < (this.voronoiExtent.YMin)) && (_e.pts[1].Y < (this.voronoiExtent.YMin))))
                {
                    _e.outofext = true;
                    return;
                };

                if (_e.pts[0].Y > this.voronoiExtent.YMax)
                {
                    _e.pts[0].Y = this.voronoiExtent.YMax;
                    // Solves y = c - a*x for x at the Y border.
                    _e.pts[0].X = (_e.c - _e.pts[0].Y) / _e.a;
                    modified1 = true;
                };
                if (_e.pts[0].Y < this.voronoiExtent.YMin)
                {
                    _e.pts[0].Y = this.voronoiExtent.YMin;
                    _e.pts[0].X = (_e.c - _e.pts[0].Y) / _e.a;
                    modified1 = true;
                };
                if (_e.pts[1].Y > this.voronoiExtent.YMax)
                {
                    _e.pts[1].Y = this.voronoiExtent.YMax;
                    _e.pts[1].X = (_e.c - _e.pts[1].Y) / _e.a;
                    modified2 = true;
                };
                if (_e.pts[1].Y < this.voronoiExtent.YMin)
                {
                    _e.pts[1].Y = this.voronoiExtent.YMin;
                    _e.pts[1].X = (_e.c - _e.pts[1].Y) / _e.a;
                    modified2 = true;
                };
            };

            // Puts back the original endpoint order so that endcut[k] still matches ep[k]. The cut
            // flags follow their ends through the swap.
            if (inv)
            {
                DRAROVEL_Point3D tmppt = _e.pts[0];
                _e.pts[0] = _e.pts[1];
                _e.pts[1] = tmppt;
                if (modified1)
                    _e.endcut[1] = true;
                if (modified2)
                    _e.endcut[0] = true;
            }
            else
            {
                if (modified1)
                    _e.endcut[0] = true;
                if (modified2)
                    _e.endcut[1] = true;
            };
        }


        /// <summary>
        /// Returns the coordinates of the smaller y*.
        /// </summary>
        /// <returns>
        /// Returns the coordinates of the smaller y* with the smaller x coordinate.
        /// </returns>
        internal DRAROVEL_Point3D pq_min()
        {
            DRAROVEL_Point3D result;

            // Assumes pqCount is non-zero. With an empty queue this scan runs past the last
            // bucket.
            while (pqHash[pqMin].PQnext == null)
            {
                pqMin += 1;
            }

            result = new DRAROVEL_Point3D();
            result.X = pqHash[pqMin].PQnext.vertex.coord.X;
            // This is the event X and Y that the sweep compares against the next input site.
            result.Y = pqHash[pqMin].PQnext.ystar;

            return result;
        }


        /// <summary>
        /// Interface to PQ function. Get halfedge.
        /// </summary>
        /// <returns>half edge.</returns>
        internal T_VoroHalfEdge pqExtractmin()
        {
            T_VoroHalfEdge result;

            // Relies on pq_min having just moved pqMin to a non-empty bucket. Nothing resets
            // vertex here, so the caller owns the extracted half edge.
            result = pqHash[pqMin].PQnext;
            pqHash[pqMin].PQnext = result.PQnext;
            pqCount -= 1;

            return result;
        }


        /// <summary>
        /// used by EL.
        /// </summary>
        internal void pqInitialize()
        {
            Int32 i;
            Int32 step_2;

            pqCount = 0;
            pqMin = 0;
            // Uses four buckets per square root of the site count, for example 100 sites give 10
            // and 40 buckets. Each bucket gets a dummy head half edge.
            pqHashSize = 4 * sqrt_nsites;

            Array.Resize<T_VoroHalfEdge>(ref pqHash, (Int32)this.pqHashSize);
            step_2 = this.pqHashSize - 1;
            i = 0;
            if (i <= step_2)
            {
                step_2++;
                do
                {
                    pqHash[i] = new T_VoroHalfEdge();
                    // Dummy heads go into hedgesLst so that freeData releases them with the rest.
                    this.hedgesLst.Add(pqHash[i]);
                    pqHash[i].PQnext = null;
                    i++;
                } while (i != step_2);
            };
        }


        /// <summary>
        /// used by vornoi.
        /// </summary>
        internal void elInitialize()
        {
            // Uses twice the square root of the site count as the hash size, for example 20 for
            // about 100 sites.
            hashSize = 2 * sqrt_nsites;

            Array.Resize<T_VoroHalfEdge>(ref this.hashTable, (Int32)this.hashSize);
            
            this.leftEnd = new T_VoroHalfEdge();
            this.hedgesLst.Add(this.leftEnd);
            this.rightEnd = new T_VoroHalfEdge();
            this.hedgesLst.Add(this.rightEnd);

            this.leftEnd.ELleft = null;
            this.leftEnd.ELright = this.rightEnd;
            this.rightEnd.ELleft = this.leftEnd;
            this.rightEnd.ELright = null;

            // These anchors are what stop the probe loop in elLeftbnd.
            this.hashTable[0] = this.leftEnd;
            this.hashTable[hashSize - 1] = this.rightEnd;
        }


        /// <summary>
        /// main FA algorithm for Voronoi.
        /// </summary>
        internal void mvoronoi()
        {
            T_VoroHalfEdge lbnd;
            T_VoroSite bot;
            T_VoroSite top;
            T_VoroHalfEdge rbnd;

            T_VoroSite pSite;
            T_VoroSite rsite;
            T_VoroSite lsite;
            T_VoroSite rightOfSite;
            T_VoroSite bsite;

            DRAROVEL_Point3D p;
            T_VoroSite t;
            T_VoroSite v;

            Int32 pm;

            T_VoroHalfEdge he_1;
            T_VoroHalfEdge he_2;
            T_VoroHalfEdge bisector;

            T_VoroEdge e;

            Boolean pqEmpty;


            T_Triangulation.SiteCursor cursor = new T_Triangulation.SiteCursor { owner = this };
            cursor.idx = 0;

            // The +4 keeps sqrt_nsites at 2 or more even for one site, so both hash tables have at
            // least two slots.
            sqrt_nsites = (Int32)TruncS(Sqrt(this.numPoints + 4));
            this.deltay = this.voronoiExtent.YMax - voronoiExtent.YMin;
            this.deltax = this.voronoiExtent.XMax - voronoiExtent.XMin;
            // prec_factor only grows with the largest positive coordinate of the extent. This
            // method does not read it again.
            if (this.voronoiExtent.YMax > this.voronoiExtent.XMax)
                this.prec_factor = this.voronoiExtent.YMax * 10;
            else
                this.prec_factor = this.voronoiExtent.XMax * 10;


            pqInitialize();

            //*  Create a priority queue hash, where each cell represents a small intervals of the VD, in which
            //*  the "LINE" is vertical, and on which sites can be
            //*  added. As sites are added to the PQ, they are inserted in
            //*  sorted order to their cell. At any one time, the next minimum
            //*  site can be found at the pqMin ceiling.

            this.bottomsite = nextSite(ref cursor);
            // bottomsite is the first sorted site. It has to be taken before the sweep so that the
            // boundary half edges can report it as their region.
            elInitialize();

            //* Create a sorted list of divergent cells to act as the source for f. voronoi's Line Sweep.
            pSite = nextSite(ref cursor);


            //  init value to be over-writen in the loop
            p = new DRAROVEL_Point3D();

            // Each pass handles the earlier of the next input site and the lowest circle event. A
            // site wins ties on Y when its X is smaller, and the loop ends when both run out.
            for (;;)
            {
                if (this.pqCount != 0)
                    p = pq_min();

                pqEmpty = (this.pqCount == 0);

                //  Main loop ... whichever comes first, break
                //  site, or priority queue top.
                if ((pSite != null) 
                    && (pqEmpty || (pSite.coord.Y < p.Y)
                        || (pSite.coord.Y == p.Y)
                        && (pSite.coord.X < p.X)))
                {
                    // Handle a site from the site list
                    lbnd = elLeftbnd(pSite.coord);
                    // The new site splits the region of the site above it, lbnd's right site, with
                    // a bisector inserted as two half edges.
                    rbnd = lbnd.ELright;
                    bot = rightreg(lbnd);
                    e = new T_VoroEdge(bot, pSite);
                    this.fedgesLst.Add(e);
                    he_1 = e.HEcreate((Int32)T_Const.le);
                    this.hedgesLst.Add(he_1);
                    lbnd.ELinsert(he_1);
                    if (lbnd != null)
                    {
                        // left processing
                        t = lbnd.Intersect(he_1);
                        // A circle event already queued on lbnd is replaced because the new
                        // bisector cuts it off sooner.
                        if (t != null)
                        {
                            this.sitesLst.Add(t);

                            //     deregister site
                            //* delete halfedge from priority queue, as the left site is reaching its end (site's voronoi cell has all it's edges)as we move the focus
                            //* of the solver forward through the site list
                            pqDelete(lbnd);

                            //    reregister site
                            //* insert halfedge into priority queue, with the site as a new end to the line sorted by its intersects with
                            //* the vertical line (site.x) it was created along (pSite).
                            pqInsert(lbnd, t, siteDistance(ref cursor, t, pSite) );
                        }
                    }

                    lbnd = he_1;
                    he_2 = e.HEcreate((Int32)T_Const.ri);
                    this.hedgesLst.Add(he_2);
                    lbnd.ELinsert(he_2);
                    if (he_2 != null)
                    {
                        // right processing
                        t = he_2.Intersect(rbnd);
                        if (t != null)
                        {
                            //     register site
                            //* insert halfedge into priority queue, with the site as a new end to the line sorted by its intersects with
                            //* the vertical line (site.x) it was created along (pSite).
                            pqInsert(he_2, t, siteDistance(ref cursor, t, pSite) );
                        }
                        // t may be null here, in which case a null entry is added to sitesLst.
                        // freeData tolerates it.
                        this.sitesLst.Add(t);
                    }
                    pSite = nextSite(ref cursor);

                }
                else
                    // Handle a site from the priority queue
                    if (!pqEmpty)
                    {
                        //     deregister site
                        lbnd = pqExtractmin();
                        // Captures the neighbours before deletion, because the two half edges that
                        // meet at this vertex are removed below.
                        he_1 = lbnd.ELleft; // two halfedges that bracket bot center
                        he_2 = lbnd.ELright;
                        rbnd = he_2.ELright;
                        bot = leftreg(lbnd);
                        top = rightreg(he_2);

                        // The three sites around this Voronoi vertex form a Delaunay triangle. t,
                        // bsite and v are sorted by Y and then by X before the orientation test.
                        if ( this.triangulate )
                        {
                          T_Triple trp = new T_Triple();
                          rsite = rightreg(lbnd);

                          v = rsite;
                          t = top;
                          bsite = bot;

                          if(t.coord.Y<bsite.coord.Y)
                          {
                            lsite = t;
                            t = bsite;
                            bsite = lsite;
                          }
                          else
                          if((t.coord.Y==bsite.coord.Y) && (t.coord.X>bsite.coord.X))
                          {
                            lsite = t;
                            t = bsite;
                            bsite = lsite;
                          }

                          if(t.coord.Y<v.coord.Y)
                          {
                            rightOfSite = t;
                            t           = v;
                            v           = rightOfSite;
                          }
                          else
                          if((t.coord.Y==v.coord.Y) && ( top.coord.X>rsite.coord.X))
                          {
                            rightOfSite = t;
                            t           = v;
                            v           = rightOfSite;
                          }

                          if(bsite.coord.Y>v.coord.Y)
                          {
                            lsite = bsite;
                            bsite = v;
                            v     = lsite;
                          }
                          else
                          if((bsite.coord.Y==v.coord.Y) && (bsite.coord.X>v.coord.X))
                          {
                            lsite = bsite;
                            bsite = v;
                            v = lsite;
                          };

                          // A positive cross product means b, t and r are counter-clockwise, so b
                          // and r are swapped to give every triangle the same clockwise order.
                          if( ((t.coord.X-bsite.coord.X)*(v.coord.Y-bsite.coord.Y)-(v.coord.X-bsite.coord.X)*(t.coord.Y-bsite.coord.Y))>0 )
                          {
                            lsite = bsite;
                            bsite = v;
                            v     = lsite;
                          };

                          trp.t = t.coord;
                          trp.t_src_id = t.src_id;
                          trp.b = bsite.coord;
                          trp.b_src_id = bsite.src_id;
                          trp.r = v.coord;
                          trp.r_src_id = v.src_id;

                          this.triplesLst.Add(trp);
                        }

                        rsite  = this.rightreg(lbnd);

                        // output the VE record
                        v = lbnd.vertex;
                        // Both edges meeting at the vertex get this end. An edge that now has both
                        // ends is clipped and added to edgesLst inside Endpoint.
                        lbnd.ELedge.Endpoint(lbnd.ELpm, v, this);
                        he_2.ELedge.Endpoint(he_2.ELpm, v, this);
                        this.elDelete(lbnd);
                        // he_2 may still have a queued event. lbnd was already taken out by
                        // pqExtractmin.
                        this.pqDelete(he_2);
                        this.elDelete(he_2);
                        pm = (Int32)T_Const.le;

                        // The new bisector is built from the lower site to the upper one, and pm
                        // records whether they were swapped, so the half edge still faces the
                        // correct side.
                        if (bot.coord.Y > top.coord.Y)
                        {
                            lsite = bot;
                            bot = top;
                            top = lsite;
                            pm = (Int32)T_Const.ri;
                        }

                        e = new T_VoroEdge(bot, top);
                        this.fedgesLst.Add(e);
                        bisector = e.HEcreate(pm);
                        this.hedgesLst.Add(bisector);
                        he_1.ELinsert(bisector);

                        // The vertex is the start of the new edge on the side opposite pm.
                        e.Endpoint(1-pm, v, this);

                        if (he_1 != null)
                        {
                            //     left site processing
                            //     deregister site
                            t = he_1.Intersect(bisector);
                            if (t != null)
                            {
                                // delete halfedge from priority queue
                                this.pqDelete(he_1);

                                //     reregister site
                                pqInsert(he_1, t, siteDistance(ref cursor, t, bot) );

                                this.sitesLst.Add(t);
                            };
                        }

                        if (bisector != null)
                        {
                            //     right site processing
                            t = bisector.Intersect(rbnd);
                            if (t != null)
                            {
                                pqInsert(bisector, t, siteDistance(ref cursor, t, bot) );
                            };

                            this.sitesLst.Add(t);
                        };

                    }
                    else
                        break;
            }; 


            // The hash arrays are dropped once the sweep ends. The half edges stay reachable
            // through hedgesLst until freeData.
            pqHash = null;
            hashTable = null;
        }

        // end of Fortune's algorithm
        #endregion



        #region private methods
        /// <summary>
        /// Clears all internal references.
        /// </summary>
        internal void freeData()
        {
            Int32 _i;
            Object obj;

            // Lists are created as non-owning, so their items are freed one by one before each
            // list itself.
            for (_i = (Int32)hedgesLst.Count - 1 ; _i >= 0 ; _i--)
                FreeObjectNotNil( hedgesLst[_i] as T_VoroHalfEdge );
            obj = hedgesLst;
            FreeObject(ref obj);
            hedgesLst = obj as TObjectList<Object>;
            obj = edgesLst;
            FreeObject(ref obj);
            edgesLst = obj as TObjectList<Object>;
            for (_i = (Int32)fedgesLst.Count - 1; _i >= 0; _i--)
                FreeObjectNotNil(fedgesLst[_i] as T_VoroEdge);
            obj = fedgesLst;
            FreeObject(ref obj);
            fedgesLst = obj as TObjectList<Object>;

            for (_i = (Int32)sitesLst.Count - 1; _i >= 0; _i--)
                FreeObjectNotNil(sitesLst[_i] as T_VoroSite);
            obj = sitesLst;
            FreeObject(ref obj);
            sitesLst = obj as TObjectList<Object>;
            // Only the first numPoints entries are filled with kept sites. Duplicates were freed
            // during import.
            for (_i = 0 ; _i <= (Int32) (this.numPoints-1) ; _i++ )
                FreeObjectNotNil( sitesArray[_i] );
            sitesArray=null;
        }

        /// <summary>
        /// Returns the next site from the sorted sites.
        /// </summary>
        /// <param name="_cursor">cursor over the sites</param>
        /// <returns>next site or null if all sites were read</returns>
        public static T_VoroSite nextSite(ref T_Triangulation.SiteCursor _cursor)
        {
            T_VoroSite result;

            // Returns null once all sites are used, which is how the sweep knows the input is
            // exhausted.
            if (_cursor.idx < _cursor.owner.numPoints)
            {
                result = _cursor.owner.sitesArray[_cursor.idx];
                _cursor.idx = _cursor.idx + 1;
            }
            else
                result = null;

            return result;
        }

        /// <summary>
        /// Returns the distance between two sites.
        /// </summary>
        /// <param name="_cursor">cursor over the sites</param>
        /// <param name="_s">first site</param>
        /// <param name="_t">second site</param>
        /// <returns>distance between sites</returns>
        public static Double siteDistance(ref T_Triangulation.SiteCursor _cursor, T_VoroSite _s, T_VoroSite _t)
        {
            return Sqrt(Sqr(_s.coord.X - _t.coord.X) + Sqr(_s.coord.Y - _t.coord.Y));
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Prepare internal structures.
        /// </summary>
        /// <param name="_layer">
        /// source layer
        /// </param>
        /// <param name="_extent">processing extent</param>
        /// <param name="_type">processing shape type</param>
        /// <param name="_scope">custom search condition</param>
        /// <param name="_shape">vector shape which defines processing extent</param>
        /// <param name="_de9im">DE-9IM defining spatial relationship</param>
        /// <param name="_truncated">if True, data outside viewer extent will be omitted</param>
        internal void prepareDataForImport(
              DRAROVEL_LayerVector _layer,
              DRAROVEL_Extent      _extent,
              DRAROVEL_ShapeType   _type,
              String           _scope,
              DRAROVEL_Shape       _shape,
              String           _de9im,
              Boolean          _truncated
        )
        {
            if ( _layer == null )
                 return ;
            
            baseLayer   = _layer;

            int i, j;
            T_VoroSite pSite;
            TObjectList<Object> olPoints;
            Object obj;
            Double dist;
            DRAROVEL_Extent e;
            Boolean first;
            DRAROVEL_Extent ext = _extent;

            if (FileExists(baseLayer.Path))
                baseLayer.Open();

            // An empty or inverted extent falls back to the whole layer extent.
            if (ext.XMin >= ext.XMax)
                ext = baseLayer.Extent;

            if (!_truncated || (_layer.Viewer == null))
                this.voronoiExtent = ext;
            else
            {
                e = _layer.Viewer.Ref.VisibleExtent;
                voronoiExtent = __Global.GisCommonExtent(e, ext);
            }

            olPoints = new TObjectList<Object>(false);
            first = true;

            // Only shapes selected within the processing extent are read. The first shape fixes
            // the dimension for the whole run.
            foreach (DRAROVEL_Shape shape in baseLayer.Loop(voronoiExtent, _scope, _shape, _de9im))
            {
              if ( first )
              {
                dimension = ( shape as DRAROVEL_Shape ).Dimension;
                first = false;
              }
              

              // Every vertex of a multipoint becomes its own site, and all of them carry the
              // shape's Uid.
              if ((shape as DRAROVEL_Shape).ShapeType == DRAROVEL_ShapeType.MultiPoint)
              {
                for (i = 0 ; i <= (shape as DRAROVEL_Shape).GetNumParts() - 1 ; i++)
                {
                    for (j = 0 ; j <= (shape as DRAROVEL_Shape).GetPartSize(i) - 1 ; j++ )
                    {
                        pSite = new T_VoroSite();
                      
                        pSite.coord = ((shape as DRAROVEL_Shape).GetPoint3D(i, j));
                        pSite.src_id = (shape as DRAROVEL_Shape).Uid;
                        olPoints.Add(pSite);
                    };
                };
              } else
              if ((shape as DRAROVEL_Shape).ShapeType == DRAROVEL_ShapeType.Point)
              {
                pSite = new T_VoroSite();

                pSite.coord = (shape as DRAROVEL_Shape).GetPoint3D(0, 0);
                olPoints.Add(pSite);
                pSite.src_id = (shape as DRAROVEL_Shape).Uid;
              }
              else
              {
                // Any other shape type contributes one site at its centroid.
                pSite = new T_VoroSite();
                pSite.coord = __Global.GisPoint3DFrom2D((shape as DRAROVEL_Shape).Centroid());
                olPoints.Add(pSite);
                pSite.src_id = (shape as DRAROVEL_Shape).Uid;
              }
            }

            // Without points nothing is built, and numPoints and the lists stay as they were.
            if (olPoints.Count == 0)
            {
                obj = olPoints;
                FreeObject(ref obj);
                olPoints = obj as TObjectList<Object>;
                return;
            }

            // The sweep needs the sites in the order that PointsCompare gives. Duplicates also end
            // up next to each other, so the check below only compares neighbours.
            olPoints.Sort(new TListSortCompare(
                LorlaRel.RENNORIX.__Global.PointsCompare));

            pSite = olPoints[0] as T_VoroSite;

            Array.Resize<T_VoroSite>(ref this.sitesArray, olPoints.Count);
            this.sitesArray[0] = pSite;
            this.numPoints = 1;

            for (i = 1; i <= olPoints.Count - 1 ; i++)
            {
                dist = Sqr((olPoints[i] as T_VoroSite).coord.X - pSite.coord.X) + Sqr((olPoints[i] as T_VoroSite).coord.Y - pSite.coord.Y);

                // The threshold is a squared distance of 1e-32, so only points that are
                // practically identical are dropped. Each point is compared with the last kept
                // one.
                if (dist < 1.0E-16*1.0E-16)
                {
                    FreeObjectNotNil(olPoints[i] as T_VoroSite);    
                    continue;
                };

                pSite = olPoints[i] as T_VoroSite;

                sitesArray[this.numPoints] = pSite;

                this.numPoints += 1;
            };


            obj = olPoints;
            FreeObject(ref obj);
            olPoints = obj as TObjectList<Object>;


            sitesLst   = new TObjectList<Object>(false);
            edgesLst   = new TObjectList<Object>(false);
            fedgesLst  = new TObjectList<Object>(false);
            hedgesLst    = new TObjectList<Object>(false);


           // The lists must exist before the sweep, because mvoronoi fills them. triplesLst is not
           // created here, so triangulate needs it to be set beforehand.
           mvoronoi();
        }
        #endregion
    }
}
