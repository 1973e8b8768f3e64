using System;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class to represent site of Voronoi Diagram
    /// </summary>
    public class T_VoroSite
    {
        /// <summary>
        /// Spatial coordinates
        /// </summary>
        public DRAROVEL_Point3D coord;

        /// <summary>
        /// Source Id
        /// </summary>
        public Int64 src_id;

        /// <summary>
        /// Adjancency list
        /// </summary>
        public T_VoroEdge[] neighbors;

        /// <summary>
        /// Constructor
        /// </summary>
        public T_VoroSite()
        {
            // Four slots hold up to two edges on each side: index 1-lr first, then 1-lr+2 when
            // that slot is taken.
            neighbors = new T_VoroEdge[ 4 ];
        }
    }


    /// <summary>
    /// Segment used in Voronoi Diagram
    /// </summary>
    public class T_VoroEdge
    {
        /// <summary>
        /// End point of segment
        /// </summary>
        public DRAROVEL_Point3D[] pts;

        /// <summary>
        /// Flag if Endpoint changed to produce line which fit to clipping area
        /// </summary>
        public Boolean[] endcut;

        /// <summary>
        /// x = a, y=1, if Line is not vertical
        /// </summary>
        public Double a;

        /// <summary>
        /// x = 1, y = b, if slope &lt;=1
        /// </summary>
        public Double b;

        /// <summary>
        /// a*x + b*y = c
        /// </summary>
        public Double c;

        /// <summary>
        /// Endpoint sites
        /// </summary>
        public T_VoroSite[] ep;

        /// <summary>
        /// Sites defining
        /// </summary>
        public T_VoroSite[] reg;

        /// <summary>
        /// Flag used during link sites adjancency list
        /// </summary>
        public Boolean rused;

        public Byte runs;

        /// <summary>
        /// Flag if processed edge is out of extent
        /// </summary>
        public Boolean outofext;

        /// <summary>
        /// Flag if Left and right sites should be redefined during link
        /// </summary>
        public Boolean redefnbr;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_s1">First site defining edge</param>
        /// <param name="_s2">Second site defining edge</param>
        public T_VoroEdge(T_VoroSite _s1, T_VoroSite _s2)
        {
            pts = new DRAROVEL_Point3D[ 2 ];
            endcut = new Boolean[ 2 ];
            ep = new T_VoroSite[ 2 ];
            reg = new T_VoroSite[ 2 ];

            Double dx, dy;

            this.reg[ (Int32)T_Const.le ] = _s1;
            this.reg[(Int32)T_Const.ri] = _s2;
            this.ep[(Int32)T_Const.le] = null;
            this.ep[(Int32)T_Const.ri] = null;
            this.redefnbr = false;

            dx = _s2.coord.X - _s1.coord.X;
            dy = _s2.coord.Y - _s1.coord.Y;
            
            Double adx, ady;

            adx = Math.Abs(dx);
            ady = Math.Abs(dy);
            // The bisector is the set of points equidistant from both sites: dx*x + dy*y = c,
            // where c is that dot product at the midpoint. It is then divided by the larger of dx
            // and dy.
            this.c = _s1.coord.X * dx + _s1.coord.Y * dy + (Sqr(dx) + Sqr(dy)) * 0.5;

            // Dividing by the larger component keeps a or b equal to 1 and the other at or below 1
            // in size. For example, dx = 4 and dy = 2 give a = 1 and b = 0.5.
            if (adx > ady)
            {
                this.a = 1.0;
                this.b = dy / dx;
                this.c = c / dx;
            }
            else
            {
                this.a = dx / dy;
                this.b = 1.0;
                this.c = c / dy;
            }
        }


        /// <summary>
        /// Create HalfEdge
        /// </summary>
        /// <param name="_lr">Which site use to create</param>
        /// <returns>Half Edge</returns>
        public T_VoroHalfEdge HEcreate(Int32 _lr)
        {
            T_VoroHalfEdge result;

            result = new T_VoroHalfEdge();

            result.ELedge  = this;
            result.ELpm    = _lr;
            result.PQnext  = null;
            result.vertex  = null;

            return result;
        }


        /// <summary>
        /// Use by making a half-edge based on an edge made by bisecting two sites.
        /// </summary>
        /// <param name="_lr">_lr should be le or ri. 'le' marks which of the two sites used to create the
        /// half-edge is to the left of the line, 'ri' marks it is to the right of the line.</param>
        /// <param name="_s">Site to define intersection.</param>
        /// <param name="_v">FA instance.</param>
        public void Endpoint(Int32 _lr, T_VoroSite _s, T_Triangulation _v)
        {
            this.ep[_lr] = _s;
 
              // The first edge reaching this site on a side goes in slot 0 or 1. Any later edge
              // overwrites slot 2 or 3.
              if( _s.neighbors[1-_lr] == null )  
              {
                _s.neighbors[1-_lr] = this;
              }else
              if( _s.neighbors[1-_lr] != this )
              {
                _s.neighbors[1-_lr+2] = this;
              }else
              {
                _s.neighbors[1-_lr+2] = this;
              }

            // The edge is clipped and output only once both ends are known.
            if (this.ep[((Int32) T_Const.ri) - _lr] == null)
            {
                return;
            };

            _v.cutEdge(this);
            _v.edgesLst.Add(this);
            this.rused = true;;
        }


        /// <summary>
        /// Detrimines which side of the line (specifiec by its endpoints) a 
        /// tested point falls on. 
        /// </summary>
        /// <param name="_p">Tested point.</param>
        /// <returns>True if point P is left of vertex array created by endpoints of this edge</returns>
        public Boolean IsOnLeft(DRAROVEL_Point3D _p)
        {
            Boolean result;
            // This is the sign of the cross product of pts[0]->pts[1] and pts[0]->P. It is
            // positive for a point to the left when the Y axis points up.
            if (((this.pts[1].X - this.pts[0].X) * (_p.Y - this.pts[0].Y)) - ((_p.X - this.pts[0].X) * (this.pts[1].Y - this.pts[0].Y)) > 0)
            {
                result = true;
                return result;
            }
            result = false;

            return result;
        }
    }
}
