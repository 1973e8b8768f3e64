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
    /// One contour level.
    /// </summary>
    internal class ContourLevel : DRAROVEL_Object
    {
        /// <summary>
        /// Vertical level.
        /// </summary>
        protected double   FLevel ;

        /// <summary>
        /// Y coordinate.
        /// </summary>
        protected int      FY ;

        /// <summary>
        /// Contour objects count.
        /// </summary>
        protected int      FCount ;

        /// <summary>
        /// Real contour objects.
        /// </summary>
        protected TList<ContourSegment> FContours ;

        /// <summary>
        /// Access property Contour.
        /// </summary>
        protected internal ContourSegment GetContour(
      int ContourIndex
    ) {
        ContourSegment result = FContours[ContourIndex ] ;
        return result ;
        }

        /// <inheritdoc from="DRAROVEL_Object"/>
        protected internal override void doDestroy()         {
             int i;

             // Only the first FCount entries are freed. FCount is kept equal to the list count by
             // AddContour and DeleteContour.
             for( i = 0; i < FCount; i++ )
             FreeObjectNotNil( FContours[i] ) ;
             { object obj = FContours ; FreeObject( ref obj ) ; FContours = (TList<ContourSegment>)obj ; }

            base.doDestroy();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fval">
        /// vertical level
        /// </param>
        public ContourLevel( double fval )
            : base() {
            FLevel = fval ;
            FY = 0 ;
            FCount = 0 ;
            FContours = new TList<ContourSegment>() ;
        }

        /// <summary>
        /// Moves the segment at the given index to keep segments
        /// ordered by the X coordinate of their last node.
        /// </summary>
        /// <param name="_num">
        /// Number of new segment
        /// </param>
        public void SortContour(
       int _num
     ) {
         ContourSegment temp   ;

         int i      =(int)  _num ;
         // Moves the segment left or right like a single insertion-sort step. This restores the
         // LastX ordering after one segment's LastX changed, and relies on all other segments
         // already being sorted.
         while( i > 0 && FContours[i].LastX < FContours[i - 1].LastX )
         {
             temp      = FContours[i];
             FContours[i]     = FContours[i - 1];
             FContours[i - 1] = temp;
             --i;
         }
         while( i < FCount - 1 && FContours[i].LastX > FContours[i + 1].LastX )
         {
             temp        = FContours[i];
             FContours[i]       = FContours[i + 1];
             FContours[i + 1]   = temp;
             ++i;
         }
        }

        /// <summary>
        /// Deletes contour from list of contours, but space in
        /// memory is still allocated.
        /// </summary>
        /// <param name="Place">item index in list</param>
        public void DeleteContour(
       int Place
     )        {
            // The removed segment is not freed here, so the caller keeps ownership of it.
            FContours.RemoveAt(Place);
            FCount -= 1;
        }

        /// <summary>
        /// Checks if contour with _fX and _fY in last node already exists.
        /// </summary>
        /// <param name="_x">
        /// contour X
        /// </param>
        /// <param name="_y">
        /// contour Y
        /// </param>
        /// <returns>
        /// index in array of this contour or -1 if not found
        /// </returns>
        public int FindContour(
       double _x ,
       double _y
     )
        {
            int m1 = 0 ;
            int m2 = FCount - 1 ;
            int k ;
            double temp ;
            int c = -1 ;

            // Binary search on LastX; this requires the list to be sorted by LastX. An exact match
            // then widens to all neighbours within 0.0001 and checks the last Y with the same
            // tolerance.
            while( m2 >= m1 )
            {
            k = ( m2 + m1 ) / 2;
            temp = FContours[k].LastX;
            if( temp < _x )
                m1 = k + 1;
            else if( temp > _x )
                m2 = k - 1;
            else
            {
                // It steps back first because several segments can share nearly the same LastX,
                // and the binary search may land in the middle of them.
                while( k > 0 && Abs( FContours[k - 1].LastX -_x ) < 0.0001 )
                   --k;
                while( k < FCount && Abs( FContours[k].LastX -_x ) < 0.0001 )
                {
                if( Abs( FContours[k].NodesY[FContours[k].NodeCount - 1] -_y ) < 0.0001 )
                {
                    c = k;
                    return c;
                }
                ++k;
                }
                c = -1;
                return c;
            }
            }
            return c;
        }

        /// <summary>
        /// Add new _con contour to list of contours for this level
        /// </summary>
        /// <param name="_contour">
        /// adding contour
        /// </param>
        public int AddContour(
       ContourSegment _contour
     ) {
         int i  ;
         int m1, m2 ;
         m1 = 0;
         m2 = FCount - 1;
         while( m2 >= m1 )
         {
             i = ( m2 + m1 ) / 2;
             double temp = FContours[i].LastX;
             // The insertion point is searched by comparing LastX with the new contour's LastX.
             // On an equal key it inserts before the match. An empty list inserts
             // at index 0.
             if( temp < _contour.LastX )
                 m1 = i + 1 ;
             else if (temp > _contour.LastX)
                 m2 = i - 1 ;
             else
             {
                 m2 = i-1 ;
                 break;
             }
         }
         FContours.Insert( m2 + 1, _contour ) ;
         ++FCount ;
         i = m2 + 1;

         return i;
        }

        /// <summary>
        /// Contour's level.
        /// </summary>
        public double Level {
            get {
                return FLevel;
            }
        }

        /// <summary>
        /// Count of objects.
        /// </summary>
        public int GetCount(
      ) {
            return FCount ;
        }

        /// <summary>
        /// Access property Contour.
        /// </summary>
        /// <param name="ContourIndex">
        /// Index of contour
        /// </param>
        [System.Runtime.CompilerServices.IndexerName("Contour")]
        public ContourSegment this[ int ContourIndex]
        {
            get
            {
                return GetContour( ContourIndex ) ;
            }
        }

    }
}
