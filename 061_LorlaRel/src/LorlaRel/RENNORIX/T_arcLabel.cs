/*
 * Places one text label along a single part of an arc shape and draws it rotated to follow the
 * line. DrawLabel first calls prepareDrawBuf to project the part's vertices into screen pixels in
 * DrawBuf. It then measures the text and walks the polyline with getStartPoint and getVertices,
 * looking for a nearly straight chord at least as long as the text. The chosen chord is shifted
 * with moveVertices and trimmed to the text width with point4Line. Its four corners are registered
 * with the viewer's label registry before the background box and the text are drawn. DrawBuf,
 * drawBufSize and the LabelState endpoints are shared working state, so prepareDrawBuf must run
 * before any of the polyline helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// T_arcLabel.
    /// </summary>
    internal class T_arcLabel
    {

        /// <summary>
        /// Geometry source: the truncated shape passed to the constructor; the Layer, Viewer and
        /// Renderer fields are all looked up through it.
        /// </summary>
        internal DRAROVEL_ShapeArc FShape;
        internal IGIS_Viewer FViewer;
        internal DRAROVEL_RendererAbstract FRenderer;
        internal DRAROVEL_LayerVector FLayer;
        internal bool FTiled;
        internal bool FSavePoints;
        /// <summary>
        /// Stays empty unless a label is drawn while FSavePoints is set; then it holds the label
        /// box as a closed five-point ring.
        /// </summary>
        internal Point[] FPoints = new Point[0];

        internal int partNum;
        /// <summary>
        /// Number of valid points in DrawBuf; the array can be longer, because prepareDrawBuf only
        /// ever grows it.
        /// </summary>
        internal int drawBufSize;
        internal Point[] DrawBuf;
        internal string labelTxt;
        /// <summary>
        /// Half the on-screen stroke width (line plus both outlines), used as extra clearance when
        /// the label sits beside the line.
        /// </summary>
        internal int lineGap;
        /// <summary>
        /// Style parameters taken from the original shape, not the truncated one.
        /// </summary>
        internal DRAROVEL_ParamsSectionVector shapeParams;

        //calculates distance between 2 points
        internal int point2Point(
            Point _pt1,
            Point _pt2
        )
        {
            double x ;
            double y ;
            double x2;
            double y2 ;
            int res ;

            x = _pt1.X;
            y = _pt1.Y;
            x2 = _pt2.X;
            y2 = _pt2.Y;
            // Identical points short-circuit to 0; otherwise the Euclidean distance is rounded to
            // whole pixels, e.g. (0,0) to (3,4) gives 5.
            if ( ( x == x2 ) && ( y == y2 ) )
              res = 0;
            else
              res = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( x - x2 ) + LorlaRel.RTL.__Global.Sqr( y - y2 ) ) );
            return res;
        }

        //calculates the point that lies on a line, that is at a specified distance from line's beginning
        // _pos : specified distance
        internal Point point4Line(
            Point _lineA,
            Point _lineB,
            int _pos
        )
        {
            double c;
            double a;
            double b;
            Point ptg ;
            Point ptr ;
            double x1 ;
            double y1 ;
            double x2;
            double y2 ;

            ptg = new Point();
            ptr = new Point();
            // A zero-length segment has no direction, so the start point is returned unchanged.
            if ( ( _lineA.X == _lineB.X ) && ( _lineA.Y == _lineB.Y ) ) {
                ptr = _lineA;
                return ptr;
            }

            x1 = _lineA.X;
            y1 = _lineA.Y;
            x2 = _lineB.X;
            y2 = _lineB.Y;
            // Uses absolute direction cosines and restores each sign by comparing coordinates.
            // Example: A(0,0), B(6,8), _pos 5 gives c = 10, a = 0.6, b = 0.8 and the point (3,4).
            // A _pos longer than the segment yields a point beyond _lineB.
            c = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( x1 - x2 ) + LorlaRel.RTL.__Global.Sqr( y1 - y2 ) );
            a = LorlaRel.RTL.__Global.Abs( x1 - x2 ) / c;
            b = LorlaRel.RTL.__Global.Abs( y1 - y2 ) / c;
            ptg.X = (int)LorlaRel.RTL.__Global.RoundS( a * _pos );
            ptg.Y = (int)LorlaRel.RTL.__Global.RoundS( b * _pos );
            if ( _lineB.X < _lineA.X )
              ptr.X = _lineA.X - ptg.X;
            else
              ptr.X = _lineA.X + ptg.X;
            if ( _lineB.Y < _lineA.Y )
              ptr.Y = _lineA.Y - ptg.Y;
            else
              ptr.Y = _lineA.Y + ptg.Y;
            return ptr;
        }

        // returns distance between line and point; positive value for point on left, negative for points on right
        internal int line2Point(
            Point _lineA,
            Point _lineB,
            Point _ptg
        )
        {
            double a;
            double b ;
            double c ;
            double d ;
            double x1 ;
            double y1 ;
            double x2 ;
            double y2 ;
            int res;

            // Degenerate segment: the distance to its single point is used.
            if ( ( _lineA.X == _lineB.X ) && ( _lineA.Y == _lineB.Y ) )
              res = (int)LorlaRel.RTL.__Global.RoundS( point2Point( _lineA, _ptg ) );
            else {
                x1 = _lineA.X;
                y1 = _lineA.Y;
                x2 = _lineB.X;
                y2 = _lineB.Y;
                // b is the projection parameter of _ptg on the segment (0 at _lineA, 1 at _lineB),
                // and a*c is the signed perpendicular distance. Example: A(0,0), B(10,0), P(5,3)
                // gives d = 100, b = 0.5, a = -0.3 and a result of 3.
                d = LorlaRel.RTL.__Global.Sqr( x2 - x1 ) + LorlaRel.RTL.__Global.Sqr( y2 - y1 );
                c = LorlaRel.RTL.__Global.Sqrt( d );
                b = ( ( y1 - _ptg.Y ) * ( y1 - y2 ) -
                  ( x1 - _ptg.X ) * ( x2 - x1 ) ) / d;
                a = ( ( y1 - _ptg.Y ) * ( x2 - x1 ) -
                  ( x1 - _ptg.X ) * ( y2 - y1 ) ) / d;
                // Points whose projection falls outside the segment get the fixed value 16777215
                // instead of a distance.
                if ( ( b >= 0 ) && ( b <= 1 ) )
                  res = (int)( -LorlaRel.RTL.__Global.RoundS( a * c ) );
                else
                  res = 16777215;
            }
            return res;
        }

        //gets length of whole polyline
        internal int getLength()
        {
            int i;
            int res ;
            int max  ;
            Point min_A ;
            Point min_B ;

            res = 0;
            // Sums the rounded lengths of drawBufSize-1 segments; with fewer than two points the
            // loop does not run and 0 is returned.
            max = drawBufSize - 2;
            for ( i = 0; i <= max; i++ ) {
                min_A = DrawBuf[i];
                min_B = DrawBuf[i + 1];
                res += point2Point( min_A, min_B ) ;
            }
            return res;
        }

        //returns the segment position, where is the point at specified position
        //_pos : distance along the polyline
        internal int getStartPoint(
            int _pos
        )
        {
            int res ;
            int i;
            int leng ;
            int current ;
            int max ;
            Point min_A ;
            Point min_B ;

            // Returns the index of the first segment whose end lies beyond _pos, or -1 when _pos
            // reaches or passes the total length. Example: segment lengths 10, 20 and 30 with _pos
            // 25 give 1, because 10 + 20 > 25.
            res = -1;
            current = 0;
            max = drawBufSize - 2;
            for ( i = 0; i <= max; i++ ) {
                min_A = DrawBuf[i];
                min_B = DrawBuf[i + 1];
                leng = point2Point( min_A, min_B ) ;
                if ( current + leng > _pos ) {
                    res = i;
                    return res;
                }
                current = current + leng;
            }
            return res;
        }

        //finds the first vertex that lies at least the specified distance from the starting vertex
        //  and returns the largest deviation of the vertices in between from that chord
        //_idx: first vertex in polyline to check
        //_length:  required length of the chord (in pixels)
        //_limit:  maximum length of the part of the polyline to search (in pixels)
        //_ptA, _ptB :two calculated endpoints of the chord...returned by reference
        internal int getVertices(
            int _idx,
            int _length,
            int _limit,
            ref Point _ptA,
            ref Point _ptB
        )
        {
            int res ;
            int i;
            int sum ;
            int leng ;
            Point min_A ;
            Point min_B ;
            Point ptb;
            Point pte ;
            int tmpres ;
            int max;

            ptb = new Point();
            pte = ptb;
            res = -1;
            sum = 0;
            max = -1;
            min_A = DrawBuf[_idx];
            min_B = min_A;
            // Scans forward until the straight distance from DrawBuf[_idx] reaches _length. sum
            // tracks the path walked so far and aborts with -1 once it passes _limit, so a winding
            // stretch that never opens up to the required span is not followed to the end.
            for ( i = _idx + 1; i <= drawBufSize - 1; i++ ) {
                pte = DrawBuf[i];
                leng = point2Point( min_A, pte );
                if ( leng >= _length ) {
                    max = i;
                    res = 0;
                    break;
                }
                else
                  sum += point2Point( min_B, pte );
                if ( sum > _limit)
                    return res;
                else
                    min_B = pte;
            }
            // -1 also results when the buffer ends before the chord is long enough; _ptA and _ptB
            // are then left unchanged.
            if (res < 0)
                return res;

            // The deviation is the largest absolute perpendicular distance of each vertex from
            // _idx through the chord end; a vertex that projects outside the chord contributes
            // line2Point's 16777215.
            res = 0;
            for ( i = _idx; i <= max; i++ ) {
                min_B = DrawBuf[i];
                tmpres = LorlaRel.RTL.__Global.Abs( line2Point( min_A, pte, min_B ) );
                if ( tmpres > res )
                  res = tmpres;
            }
            _ptA = min_A;
            _ptB = pte;
            return res;
        }

        //moves line to left and to the top
        internal void moveVertices(
            ref Point _lineA,
            ref Point _lineB,
            int _offset
        )
        {
            double a ;
            Point min_B;
            double b ;
            double c ;
            Point ptd ;

            ptd = new Point();
            min_B = ptd;
            b = 0;
            c = 0;
            // Both endpoints get the same offset vector, built from the segment angle and scaled
            // by _offset. The segment therefore keeps its length and direction and only changes
            // position; a negative _offset moves it the opposite way.
            a = LorlaRel.RTL.__Global.ArcTan2( _lineA.X - _lineB.X, _lineA.Y - _lineB.Y );
            LorlaRel.RTL.__Global.SinCos( a, ref b, ref c );
            min_B.X = (int)LorlaRel.RTL.__Global.RoundS( c * _offset );
            min_B.Y = (int)LorlaRel.RTL.__Global.RoundS( -b * _offset );
            _lineA.Y = _lineA.Y - min_B.Y;
            _lineB.Y = _lineB.Y - min_B.Y;
            _lineA.X = _lineA.X - min_B.X;
            _lineB.X = _lineB.X - min_B.X;
        }

        //collects shape's points and put them into array - DrawBuf
        internal void prepareDrawBuf(
        )
        {
            int i ;
            Point min_A ;
            Point min_B  ;
            IGIS_Viewer viewer;
            int sizee;
            viewer = Viewer;
            if ( Shape.GetPartSize( partNum ) > 0 )
            {
                min_A = viewer.MapToScreen( Shape.GetPoint( partNum, 0 ) );
                min_B = min_A;
                drawBufSize = 1;

                // Grows DrawBuf to the part's point count when needed, so every kept vertex fits.
                if ( Shape.GetPartSize( partNum ) > ( ( DrawBuf != null ) ? DrawBuf.Length : 0 ) - 1 ) {
                    sizee = Shape.GetPartSize( partNum );
                    Array.Resize<Point>( ref  DrawBuf, sizee );
                }
                DrawBuf[0] = min_A;
                sizee = Shape.GetPartSize( partNum ) - 1;
                for ( i = 1; i <= sizee; i++ ) {
                    min_B = viewer.MapToScreen( Shape.GetPoint( partNum, i ) );
                    // Vertices closer than 5 pixels to the last kept vertex are dropped, which
                    // removes very short segments from the later chord searches; the first vertex
                    // is always kept.
                    if ( point2Point( min_A, min_B ) < 5 )
                      continue;
                      
                    min_A = min_B;
                    DrawBuf[drawBufSize] = min_A;
                    drawBufSize++;
                }
                if ( point2Point( min_A, min_B ) > 5 )
                  DrawBuf[drawBufSize] = min_B;
            }
        }


        public T_arcLabel( DRAROVEL_ShapeArc _original, DRAROVEL_ShapeArc _truncated, int _part, string _label, bool _tiled, bool _savePoints )
        {
            // FShape is assigned first because the Layer, Viewer and Renderer lookups below go
            // through the Shape property.
            FShape      = _truncated ;
            FLayer      = Shape.Layer as DRAROVEL_LayerVector ;
            FViewer     = FLayer.Viewer.Ref as IGIS_Viewer ;
            FRenderer   = FLayer.Renderer as DRAROVEL_RendererAbstract ;
            FTiled      = _tiled;
            FSavePoints = _savePoints;
            Array.Resize<Point>( ref FPoints , 0 ) ;

            partNum = _part;
            labelTxt = _label;
            shapeParams = _original.Params;
            // Dividing the full stroke width by 2 gives the distance from the line's centre to its
            // outer edge.
            lineGap = _original.Viewer.Ref.TwipsToPixels( shapeParams.Line.Width + 2 * shapeParams.Line.OutlineWidth ) / 2;

        }

        public bool DrawLabel(
        )
        {
            T_arcLabel bn = this;
            // LabelState carries the current chord endpoints and passes them by ref to getVertices
            // and the static helpers.
            LabelState a = new LabelState { Owner = this };
            bool draw;
            int leng;
            int vertLeng;
            bool need;
            int i;
            int j;
            int sum;
            int k;
            Point ptg;
            Point pta ;
            Point pte ;
            Rectangle tx;
            Rectangle ptg_5 ;
            Rectangle txR ;
            double angle;
            DRAROVEL_Point pts;
            DRAROVEL_Point pte_2 ;
            DRAROVEL_Point ptg2 ;
            DRAROVEL_Point ptg_3 ;
            DRAROVEL_ParamsLabel paramsLab;
            Point txSize;
            double del;
            DRAROVEL_HtmlLabel labL;
            int getlimit ;
            int portion ;
            DRAROVEL_LabelPosition max;

            var result = false;
            if ( Shape.IsEmpty )
              return result;

            if ( LorlaRel.RTL.__Global.IsStringEmpty( labelTxt ) )
              return result;

            // Must run before getLength, getStartPoint and getVertices, which all read DrawBuf and
            // drawBufSize.
            prepareDrawBuf(
            );

            paramsLab = shapeParams.Labels;
            // The canvas font is set before the HTML label is built from the renderer, and that
            // label is then used to measure the text.
            FRenderer.CanvasFont.Name = paramsLab.FontName;
            FRenderer.CanvasFont.Size =
              FRenderer.Viewer.TwipsToPoints( paramsLab.FontSize );
            FRenderer.CanvasFont.Style = paramsLab.FontStyle;
            FRenderer.CanvasFont.Color = paramsLab.FontColor;

            labL = new DRAROVEL_HtmlLabel( FRenderer, labelTxt, DRAROVEL_LabelAlignment.Center, 1000, 1000 )  ;
 
            draw = false;

            tx = LorlaRel.RTL.__Global.Rect( 0, 0, 1000, 1000 ) ;
            ptg_5 = labL.BoundingBox ;
            ptg = new System.Drawing.Point( ptg_5.Right , ptg_5.Bottom ) ;
            // The text is measured inside a 1000 by 1000 box; a non-positive width or height means
            // there is nothing to draw.
            if ( ( ptg.X - tx.Left <= 0 ) || ( ptg.Y - tx.Top <= 0 ) ) {
                return draw ;
            }
            tx = LorlaRel.RTL.__Global.Rect( 0, 0, ptg.X, ptg.Y );
            // The bounding box's right and bottom edges are used directly as the text width (leng)
            // and height (txSize.Y).
            leng = tx.Right;
            txSize = new Point( tx.Right, tx.Bottom );
            k = getLength();
            //first looks to middle segments of polyline, after that to all segments
            getlimit = 2 * ( ( k - leng ) / 2 ) / 4;
            if ( getlimit < 0 )  
                getlimit = 0;
            portion = k - getlimit;
            if ( portion > k )
                portion = k;

            // -1 means the line does not reach the start distance, for example when fewer than two
            // screen points were kept.
            i = getStartPoint( getlimit );
            if ( i < 0 )
                return draw;

            vertLeng = leng;
            while ( true ){
                // j is the chord's deviation, or -1 when no chord of vertLeng pixels was found
                // within portion.
                j = getVertices( i, vertLeng, portion, ref a.min_A, ref a.min_B ) ;
                max = Shape.Params.Labels.Position;
                // Bit 1024 of the label position allows retries from the same start vertex with a
                // chord one pixel shorter each time, until the length drops to 1.
                need = ( 1024 & (int)max ) != 0;
                if ( j < 0 ) {
                    if ( !need )
                        return draw;
                    vertLeng--;
                    if ( vertLeng > 1 )
                        continue;
                    return draw;
                }

                // After a chord is found, the next attempt starts one vertex further along,
                // whether this chord is later rejected for curvature or for collision.
                i++;
                // Chords whose vertices stray more than a third of the text height are treated as
                // too curved; text 18 pixels high allows up to 6.
                if ( j > txSize.Y / 3 )
                    continue;

                max = DRAROVEL_LabelPosition.MiddleCenter;
                // need is reused: it is true when the position lacks the MiddleCenter bit.
                // MiddleCenter shifts the chord by half the text height; otherwise the shift is
                // the deviation plus lineGap, clearing both the bend and the stroke.
                need = ((int)max & (int)Shape.Params.Labels.Position) == 0;
                if ( !need )
                  moveVertices( ref a.min_A, ref a.min_B, -txSize.Y / 2 );
                else
                  moveVertices( ref a.min_A, ref a.min_B,
                    j + lineGap );

                // Endpoints are swapped when the sine of the chord angle is non-negative. need now
                // records whether the swap happened and selects the box side, the text origin and
                // the saved corner order below.
                del = LorlaRel.RTL.__Global.ArcTan2( a.min_A.X - a.min_B.X, a.min_A.Y - a.min_B.Y );
                need = LorlaRel.RTL.__Global.Sin( del ) >= 0;
                if ( need ) {
                    ptg = a.min_A;
                    a.min_A = a.min_B;
                    a.min_B = ptg;
                }
                
                // Centres a leng-wide span on the chord: for a 160-pixel chord and leng 100, sum
                // is 30, so min_A moves 30 pixels in and min_B lands 100 pixels beyond it.
                sum = ( point2Point( a.min_A, a.min_B ) - leng ) / 2;
                a.min_A = point4Line( a.min_A, a.min_B, sum );
                a.min_B = point4Line( a.min_A, a.min_B, leng );
                // pta and pte are a copy of the baseline shifted by the text height, forming the
                // opposite long edge of the label box.
                pta = a.min_A;
                pte = a.min_B;
                if ( need ) {
                    moveVertices( ref pta, ref pte, -txSize.Y );
                }
                else
                    moveVertices( ref pta, ref pte, txSize.Y );

                // The four box corners are converted with ScreenToMap before being handed to the
                // label registry.
                pts = bn.Viewer.ScreenToMap( a.min_A ) ;
                pte_2 = bn.Viewer.ScreenToMap( a.min_B ) ;
                ptg2 = bn.Viewer.ScreenToMap( pta );
                ptg_3 = bn.Viewer.ScreenToMap( pte );

                if ( paramsLab.Allocator ) {
                    // In tiled drawing, if no label is registered yet for this shape in this
                    // layer, duplicates are off and the text is already registered, the method
                    // gives up on the whole shape.
                    if ( FTiled && !bn.Viewer.LabelsReg.IsAny( layerId(ref a)
                      , FShape.Uid ) ) {
                        if ( !FShape.Params.Labels.Duplicates &&
                          bn.Viewer.LabelsReg.IsDuplicated( labelTxt ) ) {
                            return draw ;
                        }
                    }
                    // When AllocateEx refuses the box, the loop tries the next start vertex; the
                    // tolerance 1.5 / Zoom gets smaller as Zoom grows.
                    if ( !FRenderer.Viewer.LabelsReg.AllocateEx( pts,
                      pte_2, ptg2, ptg_3, layerId(ref a), FShape.Uid,
                      1.5 / bn.Viewer.Zoom ) ) {
                        continue;
                    }
                }
                // Registering the text here lets IsDuplicated find it when later shapes with the
                // same text are drawn.
                if ( !FShape.Params.Labels.Duplicates )
                  FViewer.LabelsReg.AddDuplicated( labelTxt );

                draw = true;
                // The text origin is the box corner that any rotation pivots on; whether it is pta
                // or min_A depends on the earlier swap.
                if ( !need ) {
                    ptg.X = pta.X;
                    ptg.Y = pta.Y;
                }
                else {
                    ptg.X = a.min_A.X;
                    ptg.Y = a.min_A.Y;
                }
                tx = LorlaRel.RTL.__Global.Rect( ptg.X, ptg.Y, ptg.X + 
                  txSize.X, ptg.Y + 
                  txSize.Y );
                angle = textAngle(ref a);
                // With a non-zero angle the canvas is rotated about the origin, so the text
                // rectangle is re-expressed at 0,0 with the same size; the finally block clears
                // the transformation only in that case.
                if ( angle != 0 ){
                    FRenderer.CanvasSetTransformation( angle, tx.Left, tx.Top);
                }
                try {
                    if ( angle != 0 ){
                        txR = LorlaRel.RTL.__Global.Rect( 0,0, tx.Right - tx.Left , tx.Bottom - tx.Top);
                    }else{
                       txR = tx;
                    }

                    // Background padding around the text: 2 pixels on the left and top, 4 on the
                    // right and 2 at the bottom.
                    ptg_5 = new Rectangle( txR.Left - 2, txR.Top - 2,
                      txR.Width + 6, txR.Height + 4 );
                    FRenderer.CanvasBrush.Style = paramsLab.Pattern;
                    FRenderer.CanvasBrush.Color = paramsLab.Color;
                    FRenderer.CanvasPen.Style = paramsLab.OutlineStyle;
                    FRenderer.CanvasPen.Width =
                      bn.Viewer.TwipsToPixels( paramsLab.OutlineWidth );
                    FRenderer.CanvasPen.Color = paramsLab.OutlineColor;

                   
                    FRenderer.CanvasDrawRectangle( ptg_5 );

                    // Saved points are screen coordinates forming a closed ring whose first and
                    // last entries are equal; the corner order depends on need.
                    if ( FSavePoints ) {
                        Array.Resize<Point>( ref FPoints, 5 );
                        if ( need ) {
                            FPoints[ 0 ] = a.min_A;
                            FPoints[ 1 ] = a.min_B;
                            FPoints[ 2 ] = pte;
                            FPoints[ 3 ] = pta;
                            FPoints[ 4 ] = a.min_A;
                        }
                        else {
                            FPoints[ 0 ] = pta;
                            FPoints[ 1 ] = pte;
                            FPoints[ 2 ] = a.min_B;
                            FPoints[ 3 ] = a.min_A;
                            FPoints[ 4 ] = pta;
                        }
                    }


                    // avoid drawing invisble text
                    if ( ( paramsLab.Pattern == DRAROVEL_BrushStyle.Clear )
                      && DRAROVEL_Bitmap.IsNilOrEmpty( paramsLab.Bitmap ) &&
                      ( paramsLab.FontColor.ARGB != paramsLab.Color.ARGB )
                    ) {
                        labL.Draw( txR, 0, LorlaRel.RTL.__Global.Point( 0, 0 ),
                          LorlaRel.RTL.__Global.Max( 1, FRenderer.PPI / 96 ),
                          paramsLab.Color );
                    }
                    else
                        labL.Draw( txR, 0, LorlaRel.RTL.__Global.Point( 0, 0 ), 0, DRAROVEL_Color.Black );
                    // Only the first accepted placement is drawn; returning here ends the search
                    // loop.
                    return draw;
                }
                finally {
                    if ( angle != 0 ) {
                        FRenderer.CanvasClearTransformation();
                    }
                }
            }
        }

        /// <summary>
        /// Shape hosting a label.
        /// </summary>
        public DRAROVEL_ShapeArc Shape {
            get { return FShape; }
        }

        /// <summary>
        ///   Viewer control.
        /// </summary>
        public IGIS_Viewer Viewer {
            get { return FViewer; }
        }

        /// <summary>
        /// Layer hosting shape.
        /// </summary>
        public DRAROVEL_LayerVector Layer {
            get { return FLayer; }
        }

        /// <summary>
        /// Label points on screen.
        /// </summary>
        public Point[] Points {
            // Empty until DrawLabel succeeds with FSavePoints set.
            get { return FPoints; }
        }

        /// <summary>
        /// Sublayers report their parent layer's hash code, so labels from all sublayers of one
        /// parent share a registry id.
        /// </summary>
        public static int layerId(ref LabelState a) {
            if ( a.Owner.Layer.ParentLayer != null )
              return a.Owner.Layer.ParentLayer.GetHashCode();
            else
              return a.Owner.Layer.GetHashCode();
        }

        /// <summary>
        /// Rotation passed to CanvasSetTransformation, computed from the chord min_A to min_B with
        /// the sign inverted.
        /// </summary>
        public static double textAngle(ref LabelState a) {
            return  -LorlaRel.RTL.__Global.ArcTan2( a.min_A.Y - a.min_B.Y, a.min_B.X - a.min_A.X ) ;
        }

        /// <summary>
        /// Because this is a value type, the chord points change only through the ref parameters
        /// that carry it.
        /// </summary>
        internal struct LabelState {
            public T_arcLabel Owner ;
            public Point min_A ;
            public Point min_B ;
        }
    }
}
