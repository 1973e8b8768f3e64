using System;
using System.Security;
using System.Security.Permissions;
using System.Management;
using System.Windows.Forms;
using System.Windows;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using System.Diagnostics.CodeAnalysis;
using GisHelpers = LorlaRel.RENNORIX.__Global;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// One contour in ContourSegment array.
    /// </summary>
    internal class ContourSegment : DRAROVEL_Object
    {
        /// <summary>
        /// Is closed.
        /// </summary>
        internal bool IsClosed    ;

        /// <summary>
        /// Height.
        /// </summary>
        internal double Height  ;

        /// <summary>
        /// Nnode count.
        /// </summary>
        internal int NodeCount   ;

        /// <summary>
        /// Buffer size.
        /// </summary>
        internal int BufferSize ;

        /// <summary>
        /// X coordinate of the last node.
        /// </summary>
        internal double LastX   ;

        /// <summary>
        /// Is around node.
        /// </summary>
        internal bool   AroundPit    ;

        /// <summary>
        /// Nodes X.
        /// </summary>
        internal float[] NodesX   ;
        /// <summary>
        /// Nodes Y.
        /// </summary>
        internal float[] NodesY   ;


        /// <summary>
        /// Grow buffer size.
        /// </summary>
        /// <param name="_size">
        /// new buffer size
        /// </param>
        protected internal void GrowBuffer( int _size ) {
            // Grows only when needed, to twice the request plus 50, so repeated single-node
            // appends do not resize every time. For example, a request of 3 gives a buffer of 56.
            // Existing nodes are kept.
            if ( _size > BufferSize ) {
                BufferSize = _size * 2 + 50 ;
                Array.Resize<float>( ref NodesX, BufferSize ) ;
                Array.Resize<float>( ref NodesY, BufferSize ) ;
            }
        }

        /// <summary>
        /// Finds squared distance from node to node.
        /// </summary>
        /// <param name="_x1">
        /// 1st node X
        /// </param>
        /// <param name="_y1">
        /// 1st node Y
        /// </param>
        /// <param name="_x2">
        /// 2nd node X
        /// </param>
        /// <param name="_y2">
        /// 2nd node Y
        /// </param>
        /// <returns>
        /// squared distance between
        /// </returns>
        protected internal double SquaredDistance(
      double _x1,
      double _y1,
      double _x2,
      double _y2
    ) {
         double xDist, yDist, result ;

         xDist = _x1 - _x2;
         yDist = _y1 - _y2;
         result = xDist * xDist + yDist * yDist ;

         return result ;
        }

        /// <summary>
        /// Determine point of connection.
        /// </summary>
        /// <param name="_x1">
        /// 1st point of 1st line X
        /// </param>
        /// <param name="_y1">
        /// 1st point of 1st line Y
        /// </param>
        /// <param name="_x2">
        /// 2nd point of 1st line X
        /// </param>
        /// <param name="_y2">
        /// 2nd point of 1st line Y
        /// </param>
        /// <param name="_x3">
        /// 1st point of 2nd line X
        /// </param>
        /// <param name="_y3">
        /// 1st point of 2nd line Y
        /// </param>
        /// <param name="_x4">
        /// 2nd point of 2nd line X
        /// </param>
        /// <param name="_y4">
        /// 2nd point of 2nd line Y
        /// </param>
        protected internal int FindConnection(
      double _x1,
      double _y1,
      double _x2,
      double _y2,
      double _x3,
      double _y3,
      double _x4,
      double _y4
    )
        {
            double dist, mindist;
            int ConFlag;
            // Two ends count as touching only if their squared distance is at most 1e-8, which is
            // a linear gap of about 1e-4.
            double ZERO_DELTA = 1e-8;

            // Returns which ends meet: 1 is this end to other start, 2 is other end to this start,
            // 3 is end to end, 4 is start to start, and 0 is no joint. On a tie the earlier case
            // wins.
            ConFlag = 1;
            mindist = SquaredDistance(_x2, _y2, _x3, _y3);
            dist = SquaredDistance(_x1, _y1, _x4, _y4);
            if (dist < mindist)
            {
                mindist = dist;
                ConFlag = 2;
            }
            dist = SquaredDistance(_x2, _y2, _x4, _y4);
            if (dist < mindist)
            {
                mindist = dist;
                ConFlag = 3;
            }
            dist = SquaredDistance(_x1, _y1, _x3, _y3);
            if (dist < mindist)
            {
                mindist = dist;
                ConFlag = 4;
            }

            if (mindist > ZERO_DELTA)
                ConFlag = 0;
            return ConFlag;
        }

        /// <inheritdoc from="DRAROVEL_Object"/>
        protected internal override void doDestroy()         {
             NodesX = null ;
             NodesY = null ;
            base.doDestroy();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fval">vertical level</param>
        public ContourSegment( double fval )
            : base()
        {
            Height  = fval ;
            IsClosed = false ;

            NodeCount = 0 ;

            BufferSize = 0 ;
            NodesX = null ;
            NodesY = null ;


            LastX = 0 ;

            AroundPit = false ;
        }

        /// <summary>
        /// Add new segment to end of contour.
        /// </summary>
        /// <param name="_x1">
        /// First node X
        /// </param>
        /// <param name="_y1">
        /// First node Y
        /// </param>
        /// <param name="_x2">
        /// Second node X
        /// </param>
        /// <param name="_y2">
        /// Second node Y
        /// </param>
        /// <param name="aroundPit">
        /// First value located in a pit an the other one is not
        /// </param>
        public bool AddSegment(
       double _x1 ,
       double _y1 ,
       double _x2 ,
       double _y2 ,
       bool aroundPit
     ) {
         bool result = false ;

          // This makes room for at least two nodes on the first call (NodeCount 0 gives a buffer
          // of 52), which the first-segment branch below writes.
          GrowBuffer( NodeCount + 1 ) ;

         // first segment
         if ( NodeCount == 0 ) {
             NodeCount = 2 ;
             NodesX[0] = (float)_x1 ;
             NodesY[0] = (float)_y1 ;
             NodesX[1] = (float)_x2 ;
             NodesY[1] = (float)_y2 ;
             // IsClosed is set to true on every successful append, so it does not tell an open
             // line from a ring.
             IsClosed = true ;
             LastX = NodesX[1] ;
             AroundPit = aroundPit ;
             result = true ;
             return result ;
         }

         // A segment is appended only when one of its points matches the current last node within
         // 0.0001 per axis. The matching point is dropped, so nodes are not duplicated. A segment
         // that touches only the first node is rejected, and false is returned.
         if ( ( Abs(  NodesX[NodeCount - 1] - _x1 ) < 0.0001 )
           && ( Abs(  NodesY[NodeCount - 1] - _y1 ) < 0.0001
         ) ) {
             NodesX[NodeCount] = (float)_x2 ;
             NodesY[NodeCount] = (float)_y2 ;
             IsClosed = true ;
             LastX = _x2 ;
             ++NodeCount ;
             result = true ;
         }
         else if ( ( Abs(  NodesX[NodeCount - 1] - _x2 ) < 0.0001 )
                && ( Abs(  NodesY[NodeCount - 1] - _y2 ) < 0.0001
         ) ) {
             NodesX[NodeCount] = (float)_x1 ;
             NodesY[NodeCount] = (float)_y1 ;
             IsClosed = true ;
             LastX = _x1 ;
             ++NodeCount ;
             result = true ;
         }
         return result ;
        }

        /// <summary>
        /// Add new contour to end of current.
        /// </summary>
        /// <param name="_contour">
        /// contour that will be added
        /// </param>
        public bool AddContour(
       ContourSegment _contour
     )        {
            int   i, ConFlag ;
            ContourSegment contour = this ;
            bool result = false ;

            // Only contours at exactly the same height are joined. The comparison is exact, with
            // no tolerance.
            if( _contour.Height != Height )
            return result ;

            ConFlag = FindConnection(
                                contour.NodesX[0],
                                contour.NodesY[0],
                                contour.NodesX[NodeCount - 1],
                                contour.NodesY[NodeCount - 1],
                                _contour.NodesX[0],
                                _contour.NodesY[0],
                                _contour.NodesX[_contour.NodeCount - 1],
                                _contour.NodesY[_contour.NodeCount - 1]
                            );

            if ( ConFlag == 1 ) {
                // All four cases drop the shared joint node, so the merged count is the sum of
                // both counts minus 1. The other contour is left unchanged.
                contour.GrowBuffer( NodeCount + _contour.NodeCount - 1 );
                Array.Copy( _contour.NodesX, 1, contour.NodesX, NodeCount, _contour.NodeCount - 1 ) ;
                Array.Copy( _contour.NodesY, 1, contour.NodesY, NodeCount, _contour.NodeCount - 1 ) ;
                NodeCount += _contour.NodeCount - 1 ;
                IsClosed = true ;
                LastX = contour.NodesX[NodeCount - 1] ;
                result = true ;
            }
            else if ( ConFlag == 2 ) {
                contour.GrowBuffer( NodeCount + _contour.NodeCount - 1 ) ;
                // Array.Copy handles overlapping source and destination within one array, so
                // shifting this contour right in place is correct here.
                Array.Copy( contour.NodesX, 0, contour.NodesX, _contour.NodeCount - 1, NodeCount ) ;
                Array.Copy( contour.NodesY, 0, contour.NodesY, _contour.NodeCount - 1, NodeCount ) ;
                Array.Copy( _contour.NodesX, 0, contour.NodesX, 0, _contour.NodeCount - 1 ) ;
                Array.Copy( _contour.NodesY, 0, contour.NodesY, 0, _contour.NodeCount - 1 ) ;
                NodeCount += _contour.NodeCount - 1;
                IsClosed = true ;
                LastX = contour.NodesX[NodeCount - 1] ;
                result = true ;
            }
            else if ( ConFlag == 3 ) {
                contour.GrowBuffer( NodeCount + _contour.NodeCount - 1 ) ;
                for( i = 0; i < _contour.NodeCount -1 ; i++ ) {
                    // The other contour is appended reversed, skipping its last node because that
                    // node equals this contour's last node. For example, with 4 nodes it copies
                    // indices 2, 1, 0.
                    contour.NodesX[i + NodeCount] = _contour.NodesX[_contour.NodeCount - i - 2];
                    contour.NodesY[i + NodeCount] = _contour.NodesY[_contour.NodeCount - i - 2];
                }
                NodeCount += _contour.NodeCount - 1 ;
                IsClosed = true ;
                LastX = contour.NodesX[NodeCount - 1] ;
                result = true ;
            }
            else if ( ConFlag == 4 ) {
                contour.GrowBuffer( NodeCount + _contour.NodeCount - 1 ) ;
                // This contour shifts right, then the other contour, reversed and without its
                // first node, fills the front. Its first node equals this contour's first node.
                Array.Copy( contour.NodesX, 0, contour.NodesX, _contour.NodeCount - 1, NodeCount  );
                Array.Copy( contour.NodesY, 0, contour.NodesY, _contour.NodeCount - 1, NodeCount  );
                for( i = 0; i < _contour.NodeCount - 1; i++ ) {
                    contour.NodesX[i] = _contour.NodesX[_contour.NodeCount - i - 1];
                    contour.NodesY[i] = _contour.NodesY[_contour.NodeCount - i - 1];
                }
                NodeCount += _contour.NodeCount - 1 ;
                IsClosed = true ;
                LastX = contour.NodesX[NodeCount - 1] ;
                result = true ;
            }
            return result ;
        }

       /// <summary>
       /// If smoothing, then reconfigure segment path if
       /// necessary.
       /// </summary>
       public void ReverseIfAroundPit(
     ) {
             int     i, k ;
             double temp ;

             // Reverses the node order only when the first segment was flagged as around a pit. It
             // runs in place, and a middle node of an odd count stays put.
             if( AroundPit )
             {
             k = NodeCount / 2 ;
             for( i = 0; i < k; i++ )
             {
                temp = NodesX[i];
                NodesX[i] = NodesX[NodeCount - i - 1];
                NodesX[NodeCount - i - 1] = (float)temp ;

                temp = NodesY[i];
                NodesY[i] = NodesY[NodeCount - i - 1] ;
                NodesY[NodeCount - i - 1] = (float)temp ;
             }
             }
        }
    }
}
