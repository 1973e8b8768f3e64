/*
 * Stores one contour line of a single level as growing float coordinate arrays, and stitches
 * segments and other polylines onto it. AddSegment starts the line from a first segment. After
 * that it extends only the end, when one endpoint of the new segment lies within 0.0001 on each
 * axis of the current last point. Join merges another polyline of equal Value at the closest pair
 * of ends, reversing the other's points where needed. LastX holds the x of the last point and is
 * the sort key ContourPolylineList uses.
 */
namespace Internal {
    using System ;
    using System.Windows.Forms ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RTL ;
    
    internal class ContourPolyline : LorlaRel.RTL.DRAROVEL_Object {
        
        /// <summary>
        /// Set to true by every successful AddSegment or Join; nothing in this class resets it.
        /// </summary>
        internal bool Modified;
        
        internal double Value;
        
        /// <summary>
        /// Count is the number of points in use; Capacity is the allocated length of both
        /// coordinate arrays and can exceed Count.
        /// </summary>
        internal int Count;
        
        internal int Capacity;
        
        /// <summary>
        /// X of the last stored point, refreshed by every successful append or join.
        /// </summary>
        internal double LastX;
        
        /// <summary>
        /// Taken from the first segment only; ApplyOrientation reads it.
        /// </summary>
        internal bool Reversed;
        
        internal float[] XCoords;
        
        internal float[] YCoords;
        
        /// <summary>
        /// Grows both arrays together to twice the requirement plus 50, and only when the
        /// requirement exceeds Capacity. This means single-point appends rarely reallocate.
        /// Example: from Capacity 0, a requirement of 1 gives 52; a later requirement of 53 gives
        /// 156. Array.Resize keeps the existing points.
        /// </summary>
        protected internal void EnsureCapacity(
            int required
        ) {
            if ( required > Capacity ) {
                Capacity = required * 2 + 50 ;
                System.Array.Resize( ref XCoords, Capacity ) ;
                System.Array.Resize( ref YCoords, Capacity ) ;
            }
        }
        
        /// <summary>
        /// Squared Euclidean distance, with no square root. FindJoint only compares these values
        /// with each other and with a squared tolerance.
        /// </summary>
        protected internal double SquaredDistance(
            double x1,
            double y1,
            double x2,
            double y2
        ) {
            double dx;
            double dy;
            double result;
            dx = x1 - x2 ;
            dy = y1 - y2 ;
            result = dx * dx + dy * dy ;
            return result;
        }
        
        /// <summary>
        /// Returns 1 for this end to the other's start, 2 for this start to the other's end, 3 for
        /// end to end, 4 for start to start, and 0 when no pair is close enough. Candidates are
        /// tried in that order with strict less-than, so on a tie the lower code wins. The 1e-8
        /// tolerance is a squared distance, so the ends must lie within 0.0001 of each other.
        /// </summary>
        protected internal int FindJoint(
            double startX,
            double startY,
            double endX,
            double endY,
            double otherStartX,
            double otherStartY,
            double otherEndX,
            double otherEndY
        ) {
            ContourPolyline self = this ;
            double tolerance;
            int joint;
            double best;
            double distance;
            tolerance = 0.00000001d ;
            joint = 1 ;
            best = self.SquaredDistance( endX, endY, otherStartX, otherStartY ) ;
            distance = self.SquaredDistance( startX, startY, otherEndX, otherEndY ) ;
            if ( distance < best ) {
                best = distance;
                joint = 2;
            }
            distance = self.SquaredDistance( endX, endY, otherEndX, otherEndY ) ;
            if ( distance < best ) {
                best = distance;
                joint = 3;
            }
            distance = self.SquaredDistance( startX, startY, otherStartX, otherStartY ) ;
            if ( distance < best ) {
                best = distance;
                joint = 4;
            }
            if ( best > tolerance )
              joint = 0 ;
            int result;
            result = joint ;
            return result;
        }
        
        protected internal override void doDestroy(
        )
        {
            XCoords = null;
            YCoords = null;
            base.doDestroy() ;
        }
        
        /// <summary>
        /// Create object instance
        /// </summary>
        public ContourPolyline(
            double _value
        )
        : base()
        {
            Value = _value;
            Modified = false;
            Count = 0;
            Capacity = 0;
            XCoords = null;
            YCoords = null;
            LastX = 0;
            Reversed = false;
        }
        
        /// <summary>
        /// Returns false and adds nothing when neither endpoint matches the last point. The first
        /// point is never extended, so a segment that touches only the start is rejected. Example:
        /// with last point (5,5), segment (5,5)-(6,5) appends (6,5) through the first branch, and
        /// segment (6,5)-(5,5) appends (6,5) through the second.
        /// </summary>
        public bool AddSegment(
            double x1,
            double y1,
            double x2,
            double y2,
            bool reversed
        ) {
            ContourPolyline owner = this ;
            ContourPolyline self = this ;
            bool result;
            double dx1;
            double dy1;
            double dx2;
            double dy2;
            result = false ;
            // One extra slot covers the single point appended below; on an empty polyline Capacity
            // becomes 52, enough for the two points written.
            self.EnsureCapacity(Count + 1);
            if (Count == 0)
            {
                Count = 2;
                XCoords[0] = (float)x1;
                YCoords[0] = (float)y1;
                XCoords[1] = (float)x2;
                YCoords[1] = (float)y2;
                owner.Modified = true;
                owner.LastX = XCoords[1];
                Reversed = reversed;
                result = true;
                return result ;
            }
            dx1 = XCoords[self.Count-1]-x1;
            if ( dx1 < 0 )
              dx1 = - dx1 ;
            dy1 = YCoords[self.Count-1]-y1;
            if ( dy1 < 0 )
              dy1 = - dy1 ;
            dx2 = XCoords[self.Count-1]-x2;
            if ( dx2 < 0 )
              dx2 = - dx2 ;
            dy2 = YCoords[self.Count-1]-y2;
            if ( dy2 < 0 )
              dy2 = - dy2 ;
            if ( ( dx1 < 0.0001 ) &&
                 ( dy1 < 0.0001 ) )
            {
                XCoords[Count] = (float)x2;
                YCoords[Count] = (float)y2;
                owner.Modified = true;
                owner.LastX = x2;
                self.Count = self.Count+1;
                result = true;
            }
            else if ( ( dx2 < 0.0001 ) &&
                      ( dy2 < 0.0001 ) )
            {
                XCoords[Count] = (float)x1;
                YCoords[Count] = (float)y1;
                owner.Modified = true;
                owner.LastX = x1;
                self.Count = self.Count+1;
                result = true;
            }
            return result;
        }
        
        /// <summary>
        /// Returns false without change when the Values differ or FindJoint finds no close pair. On
        /// success the shared point is kept once, so Count grows by other.Count - 1, and other is
        /// only read. Example: joining 3 points with 4 points gives 6.
        /// </summary>
        public bool Join(
            ContourPolyline other
        ) {
            ContourPolyline self = this ;
            int index;
            int joint;
            bool result;
            int length;
            result = false ;
            if (other.Value!=Value)
              return result;
            joint = self.FindJoint( XCoords[0],YCoords[0],XCoords[Count-1],YCoords[Count-1],other.XCoords[0],other.YCoords[0],other.XCoords[other.Count-1],other.YCoords[other.Count-1]);
            if (joint==1)
            {
                // Appends the other's points after its first, because that first point duplicates
                // this line's last point.
                self.EnsureCapacity(Count + other.Count - 1);
                length = other.Count - 1;
                Array.Copy( other.XCoords, 1, XCoords, Count, length );
                length = other.Count - 1;
                Array.Copy( other.YCoords, 1, YCoords, Count, length );
                self.Count = Count + other.Count - 1;
                self.Modified = true;
                self.LastX = XCoords[Count-1];
                result = true;
            }
            else
            if (joint==2)
            {
                // Shifts this line's points right by other.Count - 1; Array.Copy handles an
                // overlapping copy within one array correctly. The front is then filled with the
                // other's points except its last, which coincides with this start.
                self.EnsureCapacity(Count + other.Count - 1);
                length = other.Count - 1;
                Array.Copy( XCoords, 0, XCoords, length, Count );
                length = other.Count - 1;
                Array.Copy( YCoords, 0, YCoords, length, Count );
                length = other.Count - 1;
                Array.Copy( other.XCoords, 0, XCoords, 0, length );
                length = other.Count - 1;
                Array.Copy( other.YCoords, 0, YCoords, 0, length );
                self.Count = Count + other.Count - 1;
                self.Modified = true;
                self.LastX = XCoords[Count-1];
                result = true;
            }
            else
            if (joint==3)
            {
                // Appends the other's points backwards, starting from its second-to-last point,
                // because its last point coincides with this line's end.
                self.EnsureCapacity(Count + other.Count - 1);
                {index=0; int stop_ = other.Count-1-1; while( index <= stop_ ) {
                
                    XCoords[index+Count] = other.XCoords[other.Count-index-2];
                    YCoords[index+Count] = other.YCoords[other.Count-index-2];
                    index++ ;
                }
                }
                self.Count = Count + other.Count - 1;
                self.Modified = true;
                self.LastX = XCoords[Count-1];
                result = true;
            }
            else
            if (joint==4)
            {
                // After shifting this line right, writes the other's points backwards into the
                // front. It stops before the other's first point, which coincides with this start
                // and already sits at index other.Count - 1.
                self.EnsureCapacity(Count + other.Count - 1);
                length = other.Count - 1;
                Array.Copy( XCoords, 0, XCoords, length, Count );
                length = other.Count - 1;
                Array.Copy( YCoords, 0, YCoords, length, Count );
                {index=0; int stop_ = other.Count-1-1; while( index <= stop_ ) {
                
                    XCoords[index] = other.XCoords[other.Count-index-1];
                    YCoords[index] = other.YCoords[other.Count-index-1];
                    index++ ;
                }
                }
                self.Count = Count + other.Count - 1;
                self.Modified = true;
                self.LastX = XCoords[Count-1];
                result = true;
            }
            return result;
        }
        
        /// <summary>
        /// Reverses the points in place by swapping mirrored pairs up to Count / 2; with an odd
        /// Count the middle point stays where it is.
        /// </summary>
        public void ApplyOrientation(
        ) {
            double temp;
            if (Reversed)
            {
                int half = Count / 2;
                int index;
                for (index=0 ; index<half ; index++)
                {
                    temp = XCoords[index];
                    XCoords[index] = XCoords[Count-index-1];
                    XCoords[Count-index-1] = (float)temp;
                    temp = YCoords[index];
                    YCoords[index] = YCoords[Count-index-1];
                    YCoords[Count-index-1] = (float)temp;
                }
            }
        }
    }
}
