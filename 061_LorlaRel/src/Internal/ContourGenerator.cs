/*
 * Traces contour lines through a raster that arrives one row at a time, and hands finished
 * contours to a ContourWriter callback. FeedLine keeps the previous and current rows, nudges
 * samples that sit exactly on a level, and calls ProcessPixel for every cell between the two rows.
 * ProcessPixel passes a whole cell to ProcessRect, or, at borders and around no-data samples,
 * splits the cell into four quadrants first. ProcessRect finds the levels a cell spans, Intersect
 * locates the crossings on its edges, and AddSegment joins each piece to an open contour in the
 * level list that FindLevel keeps sorted. After each row EjectContours writes out the contours
 * that stopped growing. Set the no-data and level options before the first FeedLine, since every
 * row is adjusted and traced with the settings current at that time.
 */
namespace Internal {

	using System;
	using LorlaRel.RTL;

    internal class ContourGenerator : LorlaRel.RTL.DRAROVEL_Object {
        private int width;
        private int height;
        /// <summary>
        /// Row index of thisLine. It is -1 until the first FeedLine and reaches height only for the
        /// extra closing pass.
        /// </summary>
        private int currentLine;
        /// <summary>
        /// lastLine holds the row above thisLine. FeedLine swaps the two arrays instead of
        /// allocating new ones, so each keeps length width.
        /// </summary>
        private float[] lastLine;
        private float[] thisLine;
        /// <summary>
        /// Highest level FindLevel has created. It starts at -1.7e+308 so that the first level
        /// replaces it.
        /// </summary>
        private double maxLevel;
        /// <summary>
        /// Kept equal to levels.Count by FindLevel; the binary searches use it as their upper
        /// bound.
        /// </summary>
        private int levelCount;
        /// <summary>
        /// Sorted ascending by Level, with no two entries equal; FindLevel inserts at the
        /// binary-search position to keep this order.
        /// </summary>
        private LorlaRel.RTL.TList<ContourLevel> levels;
        private bool noDataActive;
        private double noDataValue;
        /// <summary>
        /// When true, ProcessRect takes its levels from the levels list; when false, levels are
        /// contourBase + k*contourInterval for integer k.
        /// </summary>
        private bool fixedLevels;
        /// <summary>
        /// In fixed mode SetFixedLevels sets this to the smallest gap between levels, and
        /// ProcessRect may overwrite it. FeedLine uses it for the on-level nudge in both modes.
        /// </summary>
        private double contourInterval;
        private double contourBase;
        private ContourWriter writer;
        private ContourInfo writerInfo;

        /// <summary>
        /// Attaches one segment at the given level to an open contour, or starts a new contour. The
        /// lookup uses the endpoint with the smaller y; rows are traced top to bottom, so that end
        /// is the one that can meet a contour built from earlier cells. Both branches return false.
        /// </summary>
        protected internal bool AddSegment(
             double level ,
             double startX ,
             double startY ,
             double endX ,
             double endY ,
             bool   leftHigh
         ) {
            ContourGenerator self = this ;
            int index;
            ContourLevel levelItem;
            ContourSegment contour;
            levelItem = self.FindLevel( level );
            if(startY<endY) {
                index = levelItem.FindContour( startX,startY );
                }
            else {
                index = levelItem.FindContour( endX,endY );
                }
            if(index!=-1) {
                contour = levelItem[index];
                contour.AddSegment( startX,startY,endX,endY,leftHigh );
                levelItem.SortContour( index );
                return false;
                }
            else {
                contour = new ContourSegment( level );
                contour.AddSegment( startX,startY,endX,endY,leftHigh );
                levelItem.AddContour( contour );
                return false;
                }
            }

		/// <summary>
		/// Traces the cell between columns pixel-1 and pixel of lastLine and thisLine. Sample c of
		/// a row sits at x = c + 0.5, and the two rows sit at y = currentLine - 0.5 and currentLine
		/// + 0.5, so the corners fall on half-integer coordinates. FeedLine calls this for pixel
		/// 0..width, so the first and last calls reach past the row; their indices are clamped to
		/// the edge sample.
		/// </summary>
		protected internal bool ProcessPixel(
             int pixel
         ) {
            ContourGenerator self = this ;
            double upLeft,upRight,downLeft,downRight;
            bool   subdivide = false ;
            upLeft = lastLine [__Global.Max( 0,pixel-1)] ;
            upRight = lastLine [__Global.Min( width-1,pixel )] ;
            downLeft = thisLine [__Global.Max( 0,pixel-1 )] ;
            downRight = thisLine [__Global.Min( width-1,pixel )] ;

            // A missing corner forces the split path below, which traces only the quadrants next
            // to valid samples.
            if((noDataActive)&&((upLeft==noDataValue)||(downLeft==noDataValue)||(downRight==noDataValue)||(upRight==noDataValue)
                )) {
                subdivide = true ;
                }

            // Interior cells with four valid corners go to ProcessRect as one rectangle. Border
            // cells (pixel 0 or width, the first row, or the closing row) fall through to the
            // split path even without missing data.
            if((pixel>0)&&(pixel<width)&&(currentLine>0)&&(currentLine<height)&&
                !subdivide) {
                return self.ProcessRect(
                    upLeft,pixel-0.5,currentLine-0.5,
                    downLeft,pixel-0.5,currentLine+0.5,
                    downRight,pixel+0.5,currentLine+0.5,
                    upRight,pixel+0.5,currentLine-0.5
                    ) ;
                }

            int goodCount;
            double sum,center,top,right,left,bottom;
            bool result;

            goodCount = 0 ;

            // The centre value is the mean of the valid corners; for example, corners 10, 20,
            // missing and 30 give 60/3 = 20.
            sum = 0.0 ;
            if(upLeft!=noDataValue) {
                sum += upLeft ;
                goodCount++ ;
                }
            if(downLeft!=noDataValue) {
                sum += downLeft ;
                goodCount++ ;
                }
            if(downRight!=noDataValue) {
                sum += downRight ;
                goodCount++ ;
                }
            if(upRight!=noDataValue) {
                sum += upRight ;
                goodCount++ ;
                }
            // All four corners are missing, so there is nothing to trace.
            if(goodCount==0) return false ;

            center = sum/goodCount ;

            // An edge midpoint is the average of its two ends when both are valid, otherwise the
            // valid end. Each quadrant spans one corner, two of these midpoints and the centre.
            if(upLeft!=noDataValue) {
                if(upRight!=noDataValue) {
                    top = (upLeft+upRight)/2.0;
                    }
                else {
                    top = upLeft ;
                    }
                if(downLeft!=noDataValue) {
                    left = (upLeft+downLeft)/2.0;
                    }
                else {
                    left = upLeft ;
                    }
                }
            else {
                top = upRight;
                left = downLeft ;
                }

            if(downRight!=noDataValue) {
                if(upRight!=noDataValue) {
                    right = (downRight+upRight)/2.0;
                    }
                else {
                    right = downRight ;
                    }
                if(downLeft!=noDataValue) {
                    bottom = (downRight+downLeft)/2.0;
                    }
                else {
                    bottom = downRight ;
                    }
                }
            else {
                bottom = downLeft;
                right = upRight ;
                }
            result = false;

            // Each quadrant is traced only when its own corner is valid and it lies inside the
            // raster. At pixel 0 only the right half is traced, at pixel width only the left half,
            // and on row 0 only the lower half.
            if((upLeft!=noDataValue)&&(pixel>0)&&(currentLine>0)) {
                result = self.ProcessRect(
                    upLeft ,  pixel-0.5,    currentLine-0.5,
                    left,     pixel-0.5,    currentLine ,
                    center,   pixel    ,    currentLine ,
                    top,      pixel    ,    currentLine-0.5
                    ) ;
                }

            if((downLeft!=noDataValue)&&(!result)&&(pixel>0)&&(currentLine<height)) {
                result = self.ProcessRect(
                    left,     pixel-0.5,    currentLine    ,
                    downLeft ,pixel-0.5,    currentLine+0.5,
                    bottom,   pixel    ,    currentLine+0.5,
                    center,   pixel    ,    currentLine
                    ) ;
                }

            if((downRight!=noDataValue)&&(pixel<width)&&(currentLine<height)) {
                result = self.ProcessRect(
                    center,   pixel,currentLine,
                    bottom,   pixel,currentLine+0.5,
                    downRight,pixel+0.5,currentLine+0.5,
                    right,    pixel+0.5,currentLine
                    ) ;
                }

            if((upRight!=noDataValue)&&(pixel<width)&&(currentLine>0)) {
                result = self.ProcessRect(
                    top,      pixel,currentLine-0.5,
                    center,   pixel,currentLine,
                    right,    pixel+0.5,currentLine,
                    upRight,  pixel+0.5,currentLine-0.5
                    ) ;
                }
            return result ;
            }

        /// <summary>
        /// Emits the contour segments that cross one quadrilateral, whose corner values and
        /// positions are given in the order upper left, lower left, lower right, upper right. It
        /// works out the range of levels between the smallest and largest corner value. For each
        /// level it collects the edge crossings and pairs them into at most two segments. Returns
        /// true only if AddSegment does.
        /// </summary>
        protected internal bool ProcessRect(
            double upLeft ,
            double upLeftX ,
            double upLeftY ,
            double lowLeft ,
            double lowLeftX ,
            double lowLeftY ,
            double lowRight ,
            double lowRightX ,
            double lowRightY ,
            double upRight ,
            double upRightX ,
            double upRightY
        ) {

            ContourGenerator self = this ;
            int firstLevel,lastLevel,low,high,middle;
            double minValue,maxValue,middleLevel,levelValue;
            int levelIndex,points,pointsFirst,pointsSecond,pointsThird;
            float[] xs = null ;
            float[] ys = null ;

            minValue  = __Global.Min( __Global.Min( upLeft,upRight ),__Global.Min( lowLeft,lowRight )) ;
            maxValue  = __Global.Max( __Global.Max( upLeft,upRight ),__Global.Max( lowLeft,lowRight )) ;


            // Intersect adds at most one point per edge, so four slots hold every crossing of the
            // four edges.
            Array.Resize( ref xs, 4 ) ;
            Array.Resize( ref ys, 4 ) ;

            if(fixedLevels) {
                low = 0 ;
                high = levelCount - 1 ;
                firstLevel = -1 ;
                // Binary search for minValue in the sorted levels. An exact hit gives its index;
                // otherwise high+1 is the first level above minValue. Example: with levels 100,
                // 200, 300 and minValue 150, the search ends with low 1 and high 0, so firstLevel
                // is 1.
                while(low<=high) {
                    middle = (high+low)/2;
                    middleLevel = levels[middle].Level;
                    if(middleLevel<minValue) {
                        low = middle+1;
                        }
                    else if(middleLevel>minValue) {
                        high=middle-1;
                        }
                    else {
                        firstLevel = middle ;
                        break ;
                        }
                    }

                if(firstLevel==-1) {
                    firstLevel=high+1;
                    }

                lastLevel = firstLevel;
                // Extends the range over the following levels that lie strictly below maxValue; a
                // level equal to maxValue is not added here.
                while((lastLevel<levelCount-1)&&(levels[lastLevel+1].Level<maxValue))
                    lastLevel++;

                // minValue is above every level.
                if(firstLevel>=levelCount) {
                    return false ;
                    }

                // Side effect: contourInterval becomes the gap below the last level in range, and
                // FeedLine then uses that value for its nudge.
                if(lastLevel>0) {
                    contourInterval=levels[lastLevel].Level-levels[lastLevel-1].Level ;
                    }
                }
            else {
                // Free levels are contourBase + k*contourInterval. With base 0, interval 100 and
                // corners from 150 to 310, k runs from Ceil(1.5) = 2 to Floor(3.1) = 3, giving
                // levels 200 and 300.
                firstLevel = __Global.CeilS((minValue-contourBase)/contourInterval);
                lastLevel = __Global.FloorS((maxValue-contourBase)/contourInterval);
                }

            // No level lies within the corner range.
            if(firstLevel>lastLevel) return false ;

            levelIndex = firstLevel ;
            int loopEnd = lastLevel; while(
             levelIndex<=loopEnd ) {
                if(fixedLevels) {
                    levelValue = levels[levelIndex].Level;
                    }
                else {
                    levelValue = levelIndex*contourInterval+contourBase;
                    }
                points = 0 ;
                // The four edges are visited as a closed loop: left, bottom, right, top.
                // pointsFirst, pointsSecond and pointsThird record the running count after each of
                // the first three edges, so each case below knows which edges the first two
                // crossings came from.
                self.Intersect( upLeft,upLeftX,upLeftY,lowLeft,lowLeftX,lowLeftY,lowRight,
                    levelValue,ref points,xs,ys
                    ) ;
                pointsFirst = points ;
                self.Intersect( lowLeft,lowLeftX,lowLeftY,lowRight,lowRightX,lowRightY,upRight,
                    levelValue,ref points,xs,ys
                    ) ;
                pointsSecond = points ;
                self.Intersect( lowRight,lowRightX,lowRightY,upRight,upRightX,upRightY,upLeft,
                    levelValue,ref points,xs,ys
                ) ;
                pointsThird = points ;
                self.Intersect( upRight,upRightX,upRightY,upLeft,upLeftX,upLeftY,lowLeft,
                    levelValue,ref points,xs,ys
                    ) ;
                // The first two crossings form a segment. leftHigh is a comparison between two
                // corners that depends on which pair of edges was crossed; for example, left and
                // bottom crossings compare upRight with lowLeft.
                if(points>=2) {
                    if((pointsFirst==1)&&(pointsSecond==2)) {
                        if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                            xs[ 1 ],ys[ 1 ],(upRight>lowLeft) ) ) {
                            return true
                                ;
                            }
                        }
                    else if((pointsFirst==1)&&(pointsThird==2)) {
                        if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                            xs[ 1 ],ys[ 1 ],(upLeft>lowRight) ) ) {
                            return true
                                ;
                            }
                        }
                    else if((pointsFirst==1)&&(points==2)) {
                        // When the left edge lies on the level, with both of its corners equal to
                        // it, no segment is added for this pairing.
                        if((upLeft!=levelValue)||(lowLeft!=levelValue)) {
                            if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                                xs[ 1 ],ys[ 1 ],(upLeft>lowRight) ) ) {
                                return true
                                    ;
                                }
                            }
                        }
                    else if((pointsSecond==1)&&(pointsThird==2)) {
                        if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                            xs[ 1 ],ys[ 1 ],(upLeft>lowRight) ) ) {
                            return true
                                ;
                            }
                        }
                    else if((pointsSecond==1)&&(points==2)) {
                        if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                            xs[ 1 ],ys[ 1 ],(lowLeft>upRight) ) ) {
                            return true
                                ;
                            }
                        }
                    else if((pointsThird==1)&&(points==2)) {
                        // Same rule for the top edge: if both of its corners equal the level, no
                        // segment is added.
                        if((upRight!=levelValue)||(upLeft!=levelValue)) {
                            if(self.AddSegment(levelValue,xs[ 0 ],ys[ 0 ],
                                xs[ 1 ],ys[ 1 ],(lowLeft>upRight) ) ) {
                                return true
                                    ;
                                }
                            }
                        }
                    }
                // Four crossings mean a saddle cell; crossings 2 and 3 form the second segment,
                // skipped when the top edge lies on the level.
                if(points==4) {
                    if((upRight!=levelValue)||(upLeft!=levelValue)) {
                        if(self.AddSegment(levelValue,xs[ 2 ],ys[ 2 ],
                            xs[ 3 ],ys[ 3 ],(lowRight>upRight) ) ) {
                            return true
                                ;
                            }
                        }
                    }
                levelIndex++ ;
            }
            return false ;

            }

        /// <summary>
        /// Linear interpolation stores the point where the level crosses the edge from (x1, y1) to
        /// (x2, y2) at index pointCount. The tests are strict at the first corner and inclusive at
        /// the second, so a corner equal to the level is counted on the edge that ends at it, not
        /// on both of its edges.
        /// </summary>
        protected internal void Intersect(
            double value1 ,
            double x1 ,
            double y1 ,
            double value2 ,
            double x2 ,
            double y2 ,
            double nextValue ,
            double level ,
            ref int pointCount ,
            float[] xs ,
            float[] ys
            ) {
            double ratio;
             if((value1<level)&&(value2>=level)) {
                // Example: values 150 and 250 with level 200 give ratio 0.5, so the point lies
                // halfway along the edge.
                ratio = (level-value1)/(value2-value1);
                xs [ pointCount ] = (float)(x1*(1f-ratio)+x2*ratio );
                ys [ pointCount ] = (float)(y1*(1f-ratio)+y2*ratio );
                pointCount = pointCount+1;
                }
            else if((value1>level)&&(value2<=level)) {
                ratio = (level-value2)/(value1-value2);
                xs [ pointCount ] = (float)(x2*(1f-ratio)+x1*ratio );
                ys [ pointCount ] = (float)(y2*(1f-ratio)+y1*ratio );
                pointCount = pointCount+1;
                }
            else if((value1==level)&&(value2==level)&&(nextValue!=level)) {
                xs [ pointCount ] = (float)x2;
                ys [ pointCount ] = (float)y2;
                pointCount = pointCount+1;
                }
            }

        /// <summary>
        /// Returns the entry whose level equals the given value, creating it when absent. The
        /// binary search leaves high+1 at the first larger entry, so inserting there keeps levels
        /// sorted. Matching uses exact double equality, so values that differ only by rounding
        /// become separate levels.
        /// </summary>
        protected internal ContourLevel FindLevel(
             double level
            ) {
            int low = 0 ;
            int high = levelCount-1 ;
            int middle ;
            double middleLevel ;
            ContourLevel newLevel ;
            ContourLevel result ;
            while(low<=high) {
                middle = (high+low)/2;
                middleLevel = levels[middle].Level;
                if(middleLevel<level) {
                    low = middle+1;
                    }
                else if(middleLevel>level) {
                    high  = middle-1;
                    }
                else {
                    result = levels[middle];
                    return result ;
                    }
                }
            newLevel = new ContourLevel( level );
            levels.Insert( high+1, newLevel ) ;
            levelCount++;
            if(newLevel.Level>maxLevel) {
                maxLevel = newLevel.Level;
                }
            result = newLevel;
            return result ;
            }

        /// <summary>
        /// Sends finished contours to the writer and frees them. With onlyUnused, contours that
        /// took a segment on this row (IsClosed) are kept open. Stops as soon as the writer returns
        /// true.
        /// </summary>
        protected internal bool EjectContours(
             bool onlyUnused
            ) {
            int levelIndex ;
            bool stop = false ;

            ContourLevel levelItem ;
            int contourIndex,otherIndex;
            ContourSegment contour,other;
            object obj;
            levelIndex = 0;
            while((levelIndex<levelCount)&&(!stop)
                ) {
                levelItem = levels[levelIndex];
                contourIndex = 0;
                // The count is re-read on each pass because DeleteContour shrinks the list. After
                // a delete, contourIndex is not advanced, since the next contour has moved into
                // that slot.
                while((contourIndex<levelItem.GetCount())&&(!stop)) {
                    contour = levelItem[ contourIndex ];
                    if((onlyUnused)&&(contour.IsClosed)
                        ) {
                        contourIndex++;
                        continue ;
                        }
                    else {
                        // The contour is removed before the merge test. It is written only if no
                        // other contour at that level accepts it (AddContour); either way the object is
                        // freed.
                        levelItem.DeleteContour( contourIndex );
                        otherIndex = 0;
                        for(; otherIndex<levelItem.GetCount(); otherIndex++) {
                            other = levelItem[ otherIndex ];
                            if(other.AddContour( contour )
                                ) {
                                break;
                                }
                            }
                        if(otherIndex==levelItem.GetCount()) {
                            if((writer!=null)) {
                                // The writer's return value becomes stop. A true value ends both
                                // loops and leaves the remaining contours in place.
                                contour.ReverseIfAroundPit ();
                                stop = writer(
                                    contour.Height,
                                    contour.NodeCount,
                                    contour.NodesX,
                                    contour.NodesY,
                                    writerInfo);
                                }
                            }
                        obj = contour;
                        __Global.FreeObject( ref obj );
                        contour = (ContourSegment)obj;
                        }
                    }
                levelIndex++;
                }
            return stop;
            }

        /// <summary>
        /// Frees every level, then the list itself; the row buffers are only dropped.
        /// </summary>
        protected internal override void doDestroy(
            )
        {
            int i;
            int last = levelCount - 1;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    __Global.FreeObjectNotNil(levels[ i ]);
                    i++;
                } while(i != last) ;
            }
            object o = levels;
            __Global.FreeObject( ref o );
            levels = (LorlaRel.RTL.TList<ContourLevel>)o;
            lastLine = null;
            thisLine = null;
            base.doDestroy();

        }

        /// <summary>
        /// Highest level created so far by FindLevel, or -1.7e+308 if none exists.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double GetMaxLevel() {
            return maxLevel;
        }

        /// <summary>
        /// The row buffers get length sizeX. sizeY is the number of rows FeedLine counts before it
        /// adds the closing pass. By default, free levels are every 100 from base 0, and no-data is
        /// off with value -9999.0.
        /// </summary>
        public ContourGenerator(
            int sizeX ,
            int sizeY ,
            ContourWriter writerFunc ,
            ContourInfo writerData
            )
        {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///
            width = sizeX;
            height = sizeY;
            Array.Resize(ref lastLine, width); 
            Array.Resize(ref thisLine, width); 
            writer = writerFunc; 
            writerInfo = writerData; 
            // -1 tells FeedLine that no row has arrived yet.
            currentLine = -1; 
            noDataActive = false; 
            noDataValue = -9999.0; 
            contourInterval = 100.0; 
            contourBase = 0.0; 
            maxLevel = -1.7e+308; 
            levelCount = 0; 
            levels = new LorlaRel.RTL.TList<ContourLevel>(); 
            fixedLevels = false; 
            }

        /// <summary>
        /// Samples exactly equal to value are then skipped by the nudge in FeedLine, and they make
        /// ProcessPixel split their cells.
        /// </summary>
        public void SetNoData(
            double value
            ) {
            noDataActive = true;
            noDataValue = value;
            }

        public void SetContourLevels(
            double interval,
            double baseValue
            ) {
            // A non-positive interval is ignored and the previous one is kept; the base is always
            // taken.
            if(interval>0) {
                contourInterval = interval;
                }
            contourBase = baseValue;
            }

        /// <summary>
        /// Switches to fixed levels. Each value is added through FindLevel, so duplicates collapse
        /// and the list stays sorted; then contourInterval is set to the smallest gap. Example:
        /// values 300, 100, 250 give levels 100, 250, 300 and an interval of 50. With fewer than
        /// two levels the interval becomes 1.7e+308. Only the first count entries of values are
        /// read.
        /// </summary>
        public void SetFixedLevels(
            int count,
            double[] values
            ) {
            ContourGenerator self = this ;
            fixedLevels = true;
            int i;
            double minDistance;
            int last = count-1 ;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    self.FindLevel(values[ i ] );
                    i++;
                } while(i != last) ;
                }
            minDistance = 1.7e+308;
            last = levels.Count - 2;
            i = 0;
            if(i <= last) {
                last++;
                do {
                    minDistance = __Global.Min(minDistance,__Global.Abs(levels [ i+1 ].Level-levels [ i ].Level) );
                    i++;
                } while(i != last) ;
                }
            contourInterval = minDistance;
            }

        /// <summary>
        /// Adds one raster row of at least width samples, or null to repeat the previous row. It
        /// traces the cells between this row and the previous one, then writes out the contours
        /// that did not grow. Returns true as soon as a ProcessPixel call or the writer reports
        /// stop. When the row count reaches height, it calls itself once with null, so the last row
        /// gets a closing pass that ejects every contour.
        /// </summary>
        public bool FeedLine(
            float[] scanline
            ) {
            ContourGenerator self = this ;
            float[] swap;
            int pixel;
            double ratio;
            int levelIndex,contourIndex;
            ContourLevel levelItem;
            bool stop;

            // Swapping keeps the row just processed as lastLine and reuses the older array for the
            // new data.
            swap = lastLine;
            lastLine = thisLine;
            thisLine = swap;
            if(scanline==null) {
                Array.Copy(lastLine,0,thisLine,0,width);
                }
            else {
                Array.Copy(scanline,0,thisLine,0,width);
                }
            int last = width - 1;
            pixel = 0;
            if(pixel <= last) {
                last++;
                do {
                    // Samples equal to the no-data value are left untouched.
                    if((noDataActive)&&(thisLine[ pixel ]==noDataValue)) {
                        pixel++;
                        continue ;
                        }
                    // A sample lying exactly on the grid contourBase + k*contourInterval is raised
                    // by a thousandth of the interval, so no corner equals a level. With base 0
                    // and interval 100, 200 becomes 200.1.
                    ratio = (thisLine [ pixel ]-contourBase)/contourInterval;
                    if(ratio-__Global.TruncS( ratio )==0.0) {
                        thisLine[ pixel ] = ( float )(thisLine [ pixel ]+contourInterval*1e-3);
                        }
                    pixel++;
                } while(pixel != last) ;
                }
            // The first row has no row above it, so it is copied to lastLine and row 0 is traced
            // against itself.
            if(currentLine==-1) {
                Array.Copy(thisLine,0,lastLine,0,width);
                currentLine = 0;
                }
            // Every contour's IsClosed flag is cleared, so EjectContours can tell which contours
            // take a segment on this row.
            last = levelCount-1;
            levelIndex = 0;
            int lastContour;
            if(levelIndex <= last) {
                last++;
            do {
                levelItem = levels [ levelIndex ];
                lastContour = levelItem.GetCount()-1;
                contourIndex = 0;
                if(contourIndex <= lastContour) {
                    lastContour++;
                    do {
                        levelItem[ contourIndex ].IsClosed = false;
                        contourIndex++;
                    } while(contourIndex != lastContour) ;
                }
                levelIndex++;
            } while(levelIndex != last) ;
            }
            // Pixels 0..width give width + 1 cells; the first and last are the border cells whose
            // indices ProcessPixel clamps.
            last = width;
            pixel = 0;
            if(pixel <= last) {

                last++;
                do {
                    stop = self.ProcessPixel( pixel );
                    if(stop) {
                        return stop ; 
                        }
                    pixel ++ ;
                    } while(pixel != last) ;
                }
            // Real rows eject only the contours that did not grow; the null closing pass ejects
            // them all.
            stop = self.EjectContours(!(scanline==null));
            currentLine++ ;
            // The recursive call raises currentLine past height, so the closing pass runs only
            // once.
            if((currentLine==height)&&(!stop)) {
                return self.FeedLine(null);
                }
            else {
                return stop;
                }

            }

        }
}
