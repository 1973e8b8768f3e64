/*
 * Builds a circle through three pressed points, previews it once two are fixed, then writes it to
 * the editor as a closed ring of vertices around the computed center. FPoints holds the fixed
 * points in order, plus the cursor point at index FPointsCount, which DoMouseMove writes. The
 * release after the third press makes DoMouseUp call addCircle and reset the count to 0.
 * DoCanvasPaint draws a reference line between the first two points, an FDistance label and, with
 * two points fixed, the preview circle; notifyNextStep prompts for the next point.
 */
using System;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   <see cref="DRAROVEL_EditorToolAbstract">DRAROVEL_EditorToolAbstract</see>
    ///   implementation for circle drawing.
    /// </summary>
    public class DRAROVEL_EditorToolCircle3P : DRAROVEL_EditorToolAbstract
    {
        void drawText(   )
        {// Draw text
           String str;
           Point dim,
                 sc;
           Rectangle rr;

            // The label is centered between the last fixed point and the cursor point: with one
            // point fixed that is FPoints[0] and FPoints[1], with two it is FPoints[1] and
            // FPoints[2].
            str = LorlaRel.RTL.__Global.Format( "%f", new object[] { FDistance } );
            dim = FRenderer.CanvasTextExtent( str );
            sc = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( global::Internal.EditorGeometry.MiddlePoint( FPoints[ FPointsCount - 1 ], FPoints[ FPointsCount ] ) );
            rr = global::Internal.EditorGeometry.CenterRect( sc, dim );
            drawCanvasText( str, rr );
        }

        void drawReferenceLine(   )
        {// Draw reference line
            prepareHelperPen(  );
            Point pt1;
            Point pt2;
            // The line always joins the first two points, even while the cursor is placing the
            // third.
            pt1 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 0 ] );
            pt2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 1 ] );
            FRenderer.CanvasDrawLine(
                          pt1.X, pt1.Y,
                          pt2.X, pt2.Y
                         );
        }

        void drawCircle(   )
        {// Draw final feature
            DRAROVEL_Point ptc = new DRAROVEL_Point();
            // Nothing is drawn unless CircleCenter reports a center for the three points.
            if ( global::Internal.EditorGeometry.CircleCenter(
                                      FPoints[ 0 ],
                                      FPoints[ 1 ],
                                      FPoints[ 2 ], ref ptc
                                     )
               )
            {
                Point p0, p2;
                prepareMainPen(  );

                p0 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 0 ] );
                p2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 2 ] );
                Point pt;
                pt = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( ptc );
                Point ptc_s ;
                ptc_s = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( ptc );

                int r ;
                // The radius is measured in pixels from the screen center to the screen position
                // of FPoints[2], so the preview passes through the cursor point. pt and ptc_s hold
                // the same screen center.
                r = global::Internal.EditorGeometry.IntDistance( ptc_s, (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 2 ] ) ) ;
                FRenderer.CanvasDrawEllipse( pt.X - r, pt.Y - r,
                                             2 * r, 2 * r
                                          );
                // The line from the third point to the center shows the radius.
                FRenderer.CanvasDrawLine( p2.X, p2.Y,
                                          pt.X, pt.Y
                                        );
            }
        }

        void addCircle( Point _pt  )
        {// add done shape point
            beginUpdatingEditor(  );
            applyLockedParams(  );
            int points;
            int ii;
            double min_angle, max_angle, ada, aspan;
            int num;
            DRAROVEL_Point3D ptg;
            DRAROVEL_Point ptc = new DRAROVEL_Point();
            double rad;

            // The center is written into ptc, and the ring is built around it with the radius to
            // FPoints[2], which DoMouseUp has just set to the release point.
            global::Internal.EditorGeometry.CircleCenter( FPoints[ 0 ], FPoints[ 1 ], FPoints[ 2 ], ref ptc );
            min_angle = 0;
            max_angle = 2 * Math.PI;

            aspan = max_angle - min_angle;
            // For the fixed 0 to 2π span this is floatMod(10π, 2π); a remainder of exactly 0 is
            // turned back into a full turn below.
            if ( aspan > 0)
                ada = floatMod( max_angle - min_angle + 4 * ( 2 * Math.PI ), 2 * Math.PI);
            else
                ada = floatMod( max_angle - min_angle - 4 * ( 2 * Math.PI ), 2 * Math.PI);

            if ( ( ada == 0 ) && ( max_angle != min_angle ) )
                ada = 2 * Math.PI ; // force full circle

            // There are 64 segments per full turn, with a floor of 4, so a full circle steps by
            // aspan = 2π / 64 ≈ 0.098 rad.
            points = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( ada ) / ( 2 * Math.PI ) * 64 ) ;
            points = LorlaRel.RTL.__Global.Max( 4, points );

            aspan = ada / points;
            rad = global::Internal.EditorGeometry.Distance( ptc, FPoints[ 2 ] );
            ii = 0 ;
            // One more vertex than segments: 65 for 64 segments, the last one at angle 2π meeting
            // the first.
            num=points + 1;
            do {
                ptg = __Global.GisPoint3DFrom2D( global::Internal.EditorGeometry.PointAtAngle( ptc, min_angle, rad ) ) ;
                // The first vertex uses AddPointEx followed by DeletePoint(1); the rest are
                // appended with AddPoint.
                if ( ii == 0 ) {
                    Editor.AddPointEx( ptg ) ;
                    Editor.DeletePoint( 1 ) ;
                } else
                    Editor.AddPoint( ptg ) ;

                min_angle = min_angle + aspan;
                ++ii;
                 }
            while ( !( ii==num ) ) ;

            // LastPoint keeps the second pressed point; the helper's fset_DrawingTool reads it to
            // press the next tool there.
            LastPoint = FPoints[ 1 ];
            endUpdatingEditor(  );
        }

        void notifyNextStep(   )
        {
            // The third prompt is sent for any count of 2 or more.
            if ( FPointsCount == 0 )
               notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ) ) ;
            else if ( FPointsCount == 1 )
                notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_SECOND_POINT ) ) ;
            else
                notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_THIRD_POINT ) ) ;
        }

        internal static double floatMod( double _value, double _divisor )
        {
            // Truncating toward zero keeps the sign of _value: floatMod(-7, 2π) ≈ -0.717.
            int quotient = (int)LorlaRel.RTL.__Global.TruncS( _value / _divisor );
            return _value - _divisor * quotient;
        }

        //#region STATE

        // <inheritdoc/>
        protected internal override void  init()
        {
            FName = "Circle 3 points tool";
            // Four slots are needed, because after the third press FPointsCount is 3 and
            // DoMouseMove writes FPoints[3] until the release.
            Array.Resize<DRAROVEL_Point>( ref FPoints, 4);

            FPointsCount = 0;
            notifyNextStep(  ) ;
            base.init();
        }

        //#endregion STATE

        //#region MOUSE
        // <inheritdoc/>
        public override  void DoMouseDown( Point _pt )
        {
            DRAROVEL_Point p;
            p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt);
            // Presses are not capped here; the count stops growing only because the release after
            // the third press resets it.
            FPoints[ FPointsCount ] = p;
            FPointsCount++;

            notifyNextStep(  );
        }

        // <inheritdoc/>
        public override  void DoMouseMove( Point _pt )
        {
            DRAROVEL_Point p;
            p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt );
            // Writes the slot just past the fixed points, so the next point follows the cursor.
            FPoints[ FPointsCount ] = p;
        }
        // <inheritdoc/>
        public override  void DoMouseUp( Point _pt )
        {
            // After the third press the count drops to 2, so the release point replaces
            // FPoints[2]. The circle is then added, and the count returns to 0.
            if ( FPointsCount == 3 ) {
                FPointsCount--;

                DRAROVEL_Point p;
                p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt ) ;

                FPoints[ FPointsCount] = p;

                addCircle( _pt );
                FPointsCount = 0;
            }
            else {
                // After the first or second press, the release position replaces the point just
                // pressed, so dragging moves it.
                DRAROVEL_Point p;
                p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt );

                FPoints[ FPointsCount - 1 ] = p;
            }
        }

        // <inheritdoc/>
        public override  void DoCanvasPaint()
        {
            if ( FPointsCount == 0 )
                return ;

            applyLockedParams(  );
            drawReferenceLine(  ) ;

            drawText(  ) ;
            // The preview needs exactly two fixed points, with FPoints[2] holding the cursor
            // point.
            if ( FPointsCount == 2 )
                drawCircle(  ) ;
        }
        //#endregion MOUSE

        //#region ABSTRACT IMPLEMENTATION

        // <inheritdoc/>
        public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_EditorToolCircle3P.MetaClass.Instance ;
        }
        //#endregion ABSTRACT IMPLEMENTATION

        /// <summary>
        ///   Meta class of the three points circle tool.
        /// </summary>
        public new class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass
        {
            /// <summary>
            ///   Meta class instance.
            /// </summary>
            public static readonly DRAROVEL_EditorToolCircle3P.MetaClass Instance = new DRAROVEL_EditorToolCircle3P.MetaClass();

            protected internal MetaClass()
            {
            }

            // <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_EditorToolCircle3P );
            }

            // <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_EditorToolCircle3P();
            }
        }
    }
}
//==================================== END OF FILE ====================================
