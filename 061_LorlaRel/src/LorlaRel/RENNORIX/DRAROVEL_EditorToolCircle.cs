/*
 * Builds a circle from a center press and a radius press, previews it while the mouse moves, then
 * writes it to the editor as a closed ring of vertices. FPoints[0] holds the center, FPoints[1]
 * the radius point, and FPointsCount counts the presses fixed so far. DoMouseMove keeps FPoints[1]
 * under the cursor, and the release after the second press makes DoMouseUp call addCircle and
 * reset the count to 0. DoCanvasPaint redraws the reference line, an FDistance label and the
 * preview circle, and notifyNextStep prompts for the next point.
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
    public class DRAROVEL_EditorToolCircle : DRAROVEL_EditorToolAbstract
    {
        //#region RENDER

        void drawText(   )
        {// Draw text
           String str;
           Point dim,
                 sc;
           Rectangle rr;
           // Formats FDistance and centers the measured text on the screen midpoint between the
           // center and the radius point, so the label sits halfway along the reference line.
           str = LorlaRel.RTL.__Global.Format( "%f", new object[] { FDistance } );
           dim = FRenderer.CanvasTextExtent( str );
           sc = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( global::Internal.EditorGeometry.MiddlePoint( FPoints[ 0 ], FPoints[ 1 ] ) );
           rr = global::Internal.EditorGeometry.CenterRect( sc, dim );
           drawCanvasText( str, rr );
        }

        void drawReferenceLine(   )
        {// Draw reference line
            prepareHelperPen(  );
            Point pt1;
            Point pt2;
            pt1 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 0 ] );
            pt2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 1 ] );
            FRenderer.CanvasDrawLine(
                          pt1.X, pt1.Y,
                          pt2.X, pt2.Y
                         );
        }

        void drawCircle(   )
        {// Draw final feature
            prepareMainPen(  );

            Point ptc;
            ptc = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[ 0 ] );
            // FDistanceI is the pixel half-size of the bounding box: the box starts FDistanceI
            // left of and above the screen center and is 2 * FDistanceI wide and high.
            FRenderer.CanvasDrawEllipse(
                                     ptc.X - FDistanceI, ptc.Y - FDistanceI,
                                     2 * FDistanceI, 2 * FDistanceI
                                    );
        }
        //#endregion RENDER

        void addCircle( Point _pt  )
        {// add done shape point
            // Every vertex below is added between beginUpdatingEditor and endUpdatingEditor.
            beginUpdatingEditor();
            applyLockedParams();
            int points, ii;
            double min_angle, max_angle, ada, aspan;
            int num;
            DRAROVEL_Point3D ptg;
            double rad;

            min_angle = 0;
            max_angle = 2 * Math.PI;

            aspan = max_angle - min_angle;
            // Four full turns are added before floatMod is taken. For the fixed 0 to 2π span this
            // is floatMod(10π, 2π), and a remainder of exactly 0 is set back to a full turn by the
            // check below, because the bounds differ.
            if ( aspan > 0 )
                ada = floatMod(max_angle - min_angle + 4 * ( 2 * Math.PI ) , 2 * Math.PI );
            else
                ada = floatMod(max_angle - min_angle - 4 * ( 2 * Math.PI ) , 2 * Math.PI );

            if ( ( ada == 0 ) && ( max_angle != min_angle ) )
                ada = 2 * Math.PI;

            // The circle gets 64 segments per full turn, with a floor of 4. A full circle gives
            // round(2π / 2π * 64) = 64, so aspan = 2π / 64 ≈ 0.098 rad.
            points = (int)LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.Abs( ada ) / ( 2 * Math.PI ) * 64 );
            points = LorlaRel.RTL.__Global.Max( 4, points );

            aspan = ada / points;
            rad = global::Internal.EditorGeometry.Distance( FPoints[ 0 ], FPoints[ 1 ] );
            ii = 0 ;
            // points + 1 vertices are emitted: with 64 segments that is 65, and the last one, at
            // angle 2π, lands on the first.
            num=points + 1;
            do {
                ptg = __Global.GisPoint3DFrom2D( global::Internal.EditorGeometry.PointAtAngle( FPoints[ 0 ], min_angle, rad ) ) ;
                // The first vertex goes in through AddPointEx followed by DeletePoint(1); every
                // later vertex is appended with AddPoint.
                if ( ii == 0 ) {
                    Editor.AddPointEx( ptg ) ;
                    Editor.DeletePoint( 1 ) ;
                } else
                    Editor.AddPoint( ptg ) ;

                min_angle = min_angle + aspan;
                ++ii;
                 }
            while ( !( ii==num ) ) ;

            // LastPoint keeps the radius point; the helper's fset_DrawingTool reads it to press
            // the next tool at this position.
            LastPoint = FPoints[ 1 ];
            endUpdatingEditor(  );
        }

        void notifyNextStep(   )
        {
            // No prompt is sent once both points are fixed.
            if ( FPointsCount == 0 )
                notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_CENTER_POINT ) );
            else if ( FPointsCount == 1 )
                notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_RADIUS ) );
        }

        internal static double floatMod( double _value, double _divisor )
        {
            // The quotient is truncated toward zero, so the remainder keeps the sign of _value:
            // floatMod(7, 2π) ≈ 7 - 6.283 = 0.717, and floatMod(-7, 2π) ≈ -0.717.
            int quotient = (int)LorlaRel.RTL.__Global.TruncS( _value / _divisor );
            return _value - _divisor * quotient;
        }

        //#region STATE

        // <inheritdoc/>
        protected internal override void  init()
        {
            FName = "Circle tool";
            // Two slots are enough, because DoMouseDown stores at most two presses and DoMouseMove
            // only writes index 1.
            Array.Resize<DRAROVEL_Point>( ref FPoints, 2);
            FPointsCount = 0;
            notifyNextStep(  ) ;
            base.init();
        }
        //#endregion STATE

        //#region MOUSE
        // <inheritdoc/>
        public override  void DoMouseDown( Point _pt )
        {
            // Further presses are ignored until DoMouseUp has consumed the second one and reset
            // the count.
            if ( FPointsCount > 1 )
                return;

            DRAROVEL_Point p;
            p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt);
            FPoints[ FPointsCount ] = p;
            FPointsCount++;
            notifyNextStep(  );
        }

        // <inheritdoc/>
        public override  void DoMouseMove( Point _pt )
        {
            DRAROVEL_Point p;
            p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt );
            // Index 1 is always overwritten, so after the center press the radius point follows
            // the cursor. Before that press the value is still written, but DoCanvasPaint draws
            // nothing.
            FPoints[ 1 ] = p;
        }

        // <inheritdoc/>
        public override  void DoMouseUp( Point _pt )
        {
            // After the second press the count drops back to 1, so the release point replaces
            // FPoints[1]. The circle is then added from it, and the count returns to 0 for the
            // next circle.
            if ( FPointsCount == 2 ) {
                FPointsCount--;

                DRAROVEL_Point p;
                p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt ) ;

                FPoints[ FPointsCount ] = p;

                addCircle( _pt );
                FPointsCount = 0;
            }
            else {
                // After the first press the release position replaces the center, so dragging
                // between press and release moves it.
                DRAROVEL_Point p ;
                p = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap( _pt ) ;

                FPoints[ FPointsCount - 1 ] = p;
            }
        }

        // <inheritdoc/>
        public override  void DoCanvasPaint()
        {
            if ( FPointsCount == 0 )
                return;

            applyLockedParams();

            drawReferenceLine(  );
            drawText(  );
            drawCircle(  );
        }

        //#endregion MOUSE

        //#region ABSTRACT IMPLEMENTATION


        // <inheritdoc/>
        public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_EditorToolCircle.MetaClass.Instance ;
        }
        //#endregion ABSTRACT IMPLEMENTATION

        /// <summary>
        ///   Meta class of the circle tool.
        /// </summary>
        public new class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass
        {
            /// <summary>
            ///   Meta class instance.
            /// </summary>
            public static readonly DRAROVEL_EditorToolCircle.MetaClass Instance = new DRAROVEL_EditorToolCircle.MetaClass();

            protected internal MetaClass()
            {
            }

            // <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_EditorToolCircle );
            }

            // <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_EditorToolCircle();
            }
        }
    }
}
//==================================== END OF FILE ====================================
