/*
 * Holds the polylines of one contour value in a list kept in ascending order of LastX, so a
 * polyline ending at a given position can be found by binary search. Add inserts at the sorted
 * position, Reposition moves one entry back into order after its LastX changes, and Delete removes
 * an entry. After construction, the count field is changed only by Add and Delete. doDestroy frees
 * each polyline still in the list before freeing the list itself.
 */
namespace Internal {
    using System ;
    using System.Windows.Forms ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RTL ;
    
    internal class ContourPolylineList : LorlaRel.RTL.DRAROVEL_Object {
        
        protected double contourValue;
        
        protected int position;
        
        protected int count;
        
        protected LorlaRel.RTL.TList<ContourPolyline> contours;
        
        protected internal ContourPolyline GetContour(
            int index
        ) {
            ContourPolyline contour;
            contour = this.contours[index];
            return contour;
        }
        
        /// <summary>
        /// Frees each polyline still held, then the list; polylines taken out earlier through
        /// Delete are not freed here.
        /// </summary>
        protected internal override void doDestroy(
        ) {
            int index;
            {index=0; int stop_  = count-1; while( index <= stop_ ) {
            
                LorlaRel.RTL.__Global.FreeObjectNotNil( this.contours[index] ) ;
                index++ ;
            }
            }
            
            object obj = this.contours ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            this.contours = obj as LorlaRel.RTL.TList<ContourPolyline> ;
            base.doDestroy() ;
        }
        
        /// <summary>
        /// Create object instance
        /// </summary>
        public ContourPolylineList(
            double _value
        )
        : base()
        {
            contourValue = _value;
            position = 0;
            count = 0;
            this.contours = new LorlaRel.RTL.TList<ContourPolyline>() ;
        }

        
        /// <summary>
        /// Restores order for the entry at index when only its LastX is out of place. It bubbles
        /// the entry left while it is smaller than its predecessor, then right while it is larger
        /// than its successor, and assumes every other entry is already sorted. Example: LastX
        /// values 1, 7, 4, 9 with index 1 move the 7 one place right, giving 1, 4, 7, 9.
        /// </summary>
        public void Reposition(
            int index
        )  {
            ContourPolyline temp;
            /*Saving position*/
            int pos = index ;
            while ( ( pos > 0 ) &&
                    ( this.contours[pos].LastX < this.contours[pos-1].LastX ) ) {
                temp = this.contours[pos];
                this.contours[pos] = this.contours[pos-1];
                this.contours[pos-1] = temp;
                pos = pos - 1 ;
            }
            
            while ( ( pos < count-1 ) &&
                    ( this.contours[pos].LastX > this.contours[pos+1].LastX ) ) {
                temp = this.contours[pos];
                this.contours[pos] = this.contours[pos+1];
                this.contours[pos+1] = temp;
                pos++;
            }
        }
        
        /// <summary>
        /// Removes the entry without freeing the polyline, so the caller keeps ownership of it.
        /// </summary>
        public void Delete(
            int index
        ) {
            this.contours.RemoveAt( index ) ;
            count--;
        }
        
        /// <summary>
        /// Return Contour if it exists or -1;
        /// </summary>
        public int FindContour(
            double x,
            double y
        ) {
            int low;
            int high;
            int mid;
            double midX;
            int result;
            result = -1 ;
            low = 0;
            high = count - 1;
            // The search stops only on an exact LastX match; the 0.0001 tolerance applies only to
            // the neighbours scanned afterwards. After a match it backs up to the first neighbour
            // whose LastX is within 0.0001 of x. It then walks forward and returns the first entry
            // whose last Y is within 0.0001 of y, or -1 if none in that run matches.
            while ( high >= low )
            {
                mid = (high + low) / 2;
                midX = this.contours[mid].LastX;
                if (midX < x)
                {
                    low = mid + 1;
                }
                else if (midX > x)
                {
                    high = mid - 1;
                }
                else
                {
                    while ( ( mid > 0 ) &&
                            ( System.Math.Abs( this.contours[mid-1].LastX - x ) <
                              ( 0.0001 ) ) )
                      mid-- ;
                    while ( ( mid < count ) &&
                            ( System.Math.Abs( this.contours[mid].LastX - x ) <
                              ( 0.0001 ) ) ) {
                        if ( System.Math.Abs( this.contours[mid].YCoords[this.contours[mid].Count - 1] - 
                                              y ) <
                             ( 0.0001 ) ) {
                            result = mid ;
                            return result;
                        }
                        mid++ ;
                    }
                    
                    result=-1;
                    return result;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Binary search for the insertion point. On an equal LastX it inserts before the matched
        /// entry and stops; otherwise it inserts after the last smaller entry. Returns the index
        /// used. Example: with LastX 1, 3, 5, a new 4 ends with high 1 and is inserted at 2; a new
        /// 3 is inserted at 1.
        /// </summary>
        public int Add(
            ContourPolyline contour
        ) {
            int low;
            int high;
            int mid;
            double midX;
            int result;
            low = 0;
            high = count - 1;
            while ( high >= low ) {
                mid = (high + low) / 2;
                midX = this.contours[mid].LastX;
                if (midX < contour.LastX)
                {
                    low = mid + 1;
                }
                else if (midX > contour.LastX)
                {
                    high = mid - 1;
                }
                else
                {
                    high = mid - 1;
                    
                    break;
                    
                }
            }
            this.contours.Insert( high + 1, contour );
            count++;
            result = high + 1;
            return result;
        }
        /// <summary>
        /// Return contour value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double GetValue(
            )
        {
            return contourValue;
        }
        
        /// <summary>
        /// Count Contours.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public int GetCount(
            )
        {
            return count;
        }
        
        /// <summary>
        /// Access to Contour.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Contour")]
        public ContourPolyline this[int index]
        {
            get {
                ContourPolylineList self = this ;
                return self.GetContour(index);
            }
        }
    }
}
