/*
 * Builds a circle whose diameter runs between two clicked points. The first release fixes
 * FPoints[0], mouse moves keep FPoints[1] at the cursor, and the release after a second press
 * commits the circle through makeCircle, which writes it to the editor as points around the
 * midpoint. Between clicks, DoCanvasPaint previews the chord, the FDistance label at its midpoint
 * and the circle outline.
 */
namespace LorlaRel.RENNORIX {
  using LorlaRel.RTL ;

  /// <summary>
  ///   Circle2P editor tool class.
  /// </summary>
  public class DRAROVEL_EditorToolCircle2P : DRAROVEL_EditorToolAbstract {

    /// <summary>
    /// Centres the FDistance text on the mapped midpoint of the two points, the same spot
    /// paintCanvasC1 uses as the circle centre.
    /// </summary>
    internal void paintCanvas2() {
      System.Drawing.Point size ;
      string str       ;
      str = LorlaRel.RTL.__Global.Format( "%f", FDistance ) ;
      size = FRenderer.CanvasTextExtent( str ) ;

      System.Drawing.Point p1 ;
      System.Drawing.Point p ;

      DRAROVEL_Point pt = global::Internal.EditorGeometry.MiddlePoint( FPoints[0], FPoints[1] ) ;
      p1 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( pt ) ;
      p = p1 ;

      System.Drawing.Rectangle  rct ;
      rct = global::Internal.EditorGeometry.CenterRect( p, size ) ;

      drawCanvasText( str, rct ) ;
    }

    internal void paintCanvas1() {
      prepareHelperPen() ;

      System.Drawing.Point p1 ;
      System.Drawing.Point p2 ;

      p1 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[0] ) ;
      p2 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[1] ) ;

      FRenderer.CanvasDrawLine( p1.X, p1.Y, p2.X, p2.Y ) ;
    }

    /// <summary>
    /// Previews the circle in pixels: the diameter is the integer screen distance between the
    /// mapped points, and the box sits around the mapped midpoint. For points at (0,0) and (10,0)
    /// with midpoint (5,0), the radius is 5 and the box starts at (0,-5), 10 by 10.
    /// </summary>
    internal void paintCanvasC1() {
      prepareMainPen() ;

      System.Drawing.Point p1, p2 ;
      int distanceI, diameter ;
      System.Drawing.Point p ;

      p1 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[0] ) ;
      p2 = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( FPoints[1] ) ;

      diameter = global::Internal.EditorGeometry.IntDistance( p1, p2 ) ;
      distanceI = ( int )LorlaRel.RTL.__Global.RoundS( diameter / 2.0 ) ;

      DRAROVEL_Point pt = global::Internal.EditorGeometry.MiddlePoint( FPoints[0], FPoints[1] ) ;
      p = ( FParent as DRAROVEL_EditorHelper ).Viewer.MapToScreen( pt ) ;

      FRenderer.CanvasDrawEllipse(
        p.X - distanceI, p.Y - distanceI, diameter, diameter
      ) ;
    }

    /// <summary>
    /// Runs inside beginUpdatingEditor/endUpdatingEditor, and applyLockedParams runs before FPoints
    /// are read, in the same order DoCanvasPaint uses. The radius is half the map distance between
    /// the points.
    /// </summary>
    internal void makeCircle( System.Drawing.Point _pt ) {
      DRAROVEL_Point firstP, currentP ;
      double angle_handler,  angle_handler_step ;
      double angleStart, angleEnd;
      double angleToDraw;
      int segments    ;
      double  radius ;

      firstP = default( DRAROVEL_Point ) ;

      beginUpdatingEditor() ;
      applyLockedParams() ;

      angleStart = 0 ;
      angleEnd = 2 * System.Math.PI ;

      // Adding or subtracting 4π before floatModulo keeps the remainder's sign with the span. For
      // a span of π/2, 4.5π over 2π is 2.25, truncated to 2, leaving 0.5π.
      double ae = angleEnd - angleStart ;
      if( ae > 0 )
        angleToDraw = floatModulo( angleEnd - angleStart + ( 4 * System.Math.PI ), 2 * System.Math.PI ) ;
      else
        angleToDraw = floatModulo( angleEnd - angleStart - ( 4 * System.Math.PI ),
          2 * System.Math.PI
        ) ;

      // A zero remainder from unequal angles, as from 0 to 2π, means a whole number of turns and
      // is drawn as a full circle instead of nothing.
      if( ( angleToDraw == 0 ) && ( angleEnd != angleStart ) )
        angleToDraw = 2 * System.Math.PI ;

      // 64 segments per full turn, scaled by the fraction of a turn drawn, never fewer than 4.
      segments = ( int )LorlaRel.RTL.__Global.RoundS(
                           LorlaRel.RTL.__Global.Abs( angleToDraw / ( 2 * System.Math.PI ) ) * 64
                         ) ;
      segments = LorlaRel.RTL.__Global.Max( 4, segments ) ;
      angle_handler_step = angleToDraw / segments ;

      angle_handler = angleStart ;
      radius = global::Internal.EditorGeometry.Distance( FPoints[0], FPoints[1] ) / 2 ;

      currentP = global::Internal.EditorGeometry.MiddlePoint( FPoints[0], FPoints[1] ) ;

      // segments+1 points are computed, so the last lands at angleStart+angleToDraw and, on a full
      // turn, closes the ring back on the first.
      for( int i = 0 ; i <= segments ; i++ ) {
        firstP = global::Internal.EditorGeometry.PointAtAngle( currentP, angle_handler, radius ) ;
        // Only the first point goes through AddPointEx followed by two DeletePoint(1) calls; every
        // later point is appended with AddPoint.
        if( i == 0 ) {
          Editor.AddPointEx( __Global.GisPoint3DFrom2D( firstP ) ) ;
          Editor.DeletePoint( 1 ) ;
          Editor.DeletePoint( 1 ) ;
        }
        else {
          Editor.AddPoint( __Global.GisPoint3DFrom2D( firstP ) ) ;
        }
        angle_handler = angle_handler + angle_handler_step ;
      }

      LastPoint = firstP ;

      endUpdatingEditor() ;
    }

    internal void
    notifyHint()
    {
      if (FPointsCount == 0)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT)) ;
      else if (FPointsCount == 1)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_SECOND_POINT)) ;

    }

    /// <summary>
    /// The quotient is truncated, so the result keeps the sign of _value: (7.5, 2) gives 7.5-2*3 =
    /// 1.5, and (-7.5, 2) gives -7.5-2*(-3) = -1.5.
    /// </summary>
    internal static double floatModulo( double _value, double _divisor ) {
      int quotient = ( int )LorlaRel.RTL.__Global.TruncS( _value / _divisor ) ;
      double result = _value - _divisor * quotient ;
      return result ;
    }

    #region private methods
      protected internal override void init() {
        FName = "Circle tool" ;
        System.Array.Resize( ref FPoints, 3 ) ;
        FPointsCount = 0 ;
        notifyHint();

        base.init() ;
      }
    #endregion

    #region public methods
      /// <inheritdoc/>
      public override void DoMouseDown(System.Drawing.Point _pt)  {
        if( FPointsCount > 1 )
          return ;

        FPoints[FPointsCount] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
        FPointsCount++ ;
        notifyHint();
      }

      /// <inheritdoc/>
      public override void DoMouseMove(System.Drawing.Point _pt)  {
        // The second slot tracks the cursor on every move, which is what the preview draws.
        FPoints[1] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
      }

      /// <inheritdoc/>
      public override void DoMouseUp(System.Drawing.Point _pt)  {
        // The second click's release sets the final end, commits the circle and resets the count
        // so the next click starts a new one.
        if( FPointsCount == 2 ) {
          FPointsCount-- ;
          FPoints[FPointsCount] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;

          makeCircle( _pt ) ;
          FPointsCount = 0 ;
        }
        else if( FPointsCount > 0 ) {
          // With one point, the release position replaces the first point, so it is that position
          // that counts, not where the button was pressed.
          FPoints[FPointsCount - 1] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
        }
      }

      /// <inheritdoc/>
      public override void DoCanvasPaint()  {
        if( FPointsCount == 0 )
          return ;

        applyLockedParams() ;

        paintCanvas1();
        paintCanvas2() ;
        paintCanvasC1() ;
      }

      /// <inheritdoc/>
      public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass(){ return MetaClass.Instance; }
      /// <summary>
      /// Metaclass for DRAROVEL_EditorToolCircle2P class.
      /// </summary>
      public class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass {
        /// <summary>
        /// Metaclass instance for DRAROVEL_EditorToolCircle2P class.
        /// </summary>
        public static readonly new MetaClass Instance ;

        static MetaClass()
        {
          Instance = new MetaClass();
        }

        /// <inheritdoc/>
        protected internal MetaClass() { }

        /// <inheritdoc/>
        override public System.Type ActualType()
        {
          return typeof(DRAROVEL_EditorToolCircle2P);
        }

        /// <inheritdoc/>
        override public object @new()
        {
          return new DRAROVEL_EditorToolCircle2P();
        }
    }
    #endregion
  }
}
