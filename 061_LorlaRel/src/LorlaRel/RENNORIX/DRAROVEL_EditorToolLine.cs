/*
 * Draws a chain of connected segments into the editor. A press fixes FPoints[0], mouse moves keep
 * FPoints[1] at the cursor, and the release after the second press inserts the end through
 * addLinePoint, then makes it the start of the next segment so FPointsCount stays at one.
 * DoCanvasPaint previews the segment with a horizontal base line, offset dimension lines, a
 * distance label, an angle arc and an angle label. With LockedParams.RelativeAngle set, the end is
 * turned relative to the previous segment using FAngle.
 */
namespace LorlaRel.RENNORIX {
  using LorlaRel.RTL ;
  /// <summary>
  ///   Line editor tool class.
  /// </summary>
  public class DRAROVEL_EditorToolLine : DRAROVEL_EditorToolAbstract {

    /// <summary>
    /// Map midpoint of the offset dimension line, written by paintDimensionLines and read by
    /// paintDistanceText just after it; both skip on the same short-length test, so a drawn label
    /// always uses the value from the same paint.
    /// </summary>
    internal DRAROVEL_Point FLabelPoint ;

    /// <summary>
    /// Start of the previously committed segment, saved by DoMouseUp before LastPoint moves on;
    /// addLinePoint turns the new end relative to it.
    /// </summary>
    internal DRAROVEL_Point FPreviousPoint ;

    /// <summary>
    /// Centres the FDistance label on FLabelPoint, skipped while the segment is shorter on screen
    /// than Editor.MinMove converted from twips to pixels.
    /// </summary>
    internal void
    paintDistanceText()
    {
      System.Drawing.Point drawPos,
          sizarrow ;
      System.Drawing.Rectangle rct ;

      System.Drawing.Point p ;
      System.Drawing.Point p1 ;
      int len;
      int min;
      int minPixel;

      string dist = LorlaRel.RTL.__Global.Format("%f", FDistance) ;

      sizarrow = FRenderer.CanvasTextExtent(dist) ;
      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;
      p1 = p ;

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[1]
        ) ;
      len = global::Internal.EditorGeometry.IntDistance(p1, p) ;

      min = Editor.MinMove ;
      minPixel = FRenderer.TwipsToPixels(min) ;
      if (len < minPixel) return ;

      drawPos = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FLabelPoint);

      rct = global::Internal.EditorGeometry.CenterRect(drawPos, sizarrow) ;
      drawCanvasText(dist, rct) ;

    }

    /// <summary>
    /// Draws |FAngle| with one decimal under the same length test. Without a relative angle the
    /// label sits at the midpoint moved right by FDistance/2 map units (midpoint x 5, FDistance 10
    /// gives x 10); with one, it sits at the centroid of LastPoint and both points and is skipped
    /// when LastPoint.X matches 1.7e+308.
    /// </summary>
    internal void
    paintAngleText()
    {
      System.Drawing.Point drawPos,
          sizarrow ;
      System.Drawing.Rectangle rct ;
      DRAROVEL_Point ptr ;
      System.Drawing.Point p ;
      System.Drawing.Point p1 ;
      int len;
      string angle ;
      int min;
      int minPixel;

      angle = LorlaRel.RTL.__Global.Format("%.1f°", LorlaRel.RTL.__Global.Abs(FAngle));

      sizarrow = FRenderer.CanvasTextExtent(angle) ;
      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;
      p1 = p ;

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[1]
        ) ;
      len = global::Internal.EditorGeometry.IntDistance(p1, p) ;
      min = Editor.MinMove ;
      minPixel = FRenderer.TwipsToPixels(min) ;
      if (len < minPixel) return ;


      if (LockedParams.RelativeAngle==false) {
        ptr = global::Internal.EditorGeometry.MiddlePoint(
          FPoints[0], FPoints[1]
          ) ;
        ptr.X = ptr.X + FDistance / 2.0 ;
      }
      else {
        if(__Global.GisIsSameValue(LastPoint.X, 1.7e+308))
          return ;

        ptr = global::Internal.EditorGeometry.Centroid(LastPoint,FPoints[0], FPoints[1]);
      }

      drawPos = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        ptr
        ) ;

      rct = global::Internal.EditorGeometry.CenterRect(drawPos, sizarrow) ;
      drawCanvasText(angle, rct) ;
    }

    /// <summary>
    /// Helper-pen line from the first point to FDistance map units to its right, e.g. (100,50) to
    /// (120,50) when FDistance is 20.
    /// </summary>
    internal void
    paintBaseLine()
    {
      System.Drawing.Point p1, p0 ;
      DRAROVEL_Point ptr;
      System.Drawing.Point p ;
      int len;
      int min;
      int minPixel;

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;
      p1 = p ;

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[1]
        ) ;
      len = global::Internal.EditorGeometry.IntDistance(p1, p) ;

      min = Editor.MinMove ;
      minPixel = FRenderer.TwipsToPixels(min) ;
      if (len < minPixel) return ;

      prepareHelperPen();

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;
      p0 = p ;

      ptr = __Global.GisPoint(FPoints[0].X + FDistance, FPoints[0].Y);

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        ptr
        ) ;
      p1 = p ;

      FRenderer.CanvasDrawLine(p0.X, p0.Y, p1.X, p1.Y) ;
    }

    /// <summary>
    /// Draws two extension lines perpendicular to the segment and the dimension line between their
    /// ends, then stores its midpoint as FLabelPoint.
    /// </summary>
    internal void paintDimensionLines()    {

      double ang;
      System.Drawing.Point drawPos;
      DRAROVEL_Point p, pt;
      System.Drawing.Point end, end2;
      int len;


      System.Drawing.Point p1;
      System.Drawing.Point p2;

      double dst;
      DRAROVEL_Point ptr;


      p1 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;
      p2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[1]
        ) ;
      len = global::Internal.EditorGeometry.IntDistance(p1, p2) ;

      int min = Editor.MinMove;
      int minPixel = FRenderer.TwipsToPixels(min);
      if (len < minPixel) return;

      prepareHelperPen() ;

      // Whether the first point has the smaller map Y decides if the quarter turn is added or
      // subtracted, which picks the side the lines stand on.
      if (FPoints[0].Y<FPoints[1].Y) {
        ang = global::Internal.EditorGeometry.Angle(FPoints[0],
                     FPoints[1],
                     true) + System.Math.PI/2;
      }
      else {
        ang = global::Internal.EditorGeometry.Angle(FPoints[0],
                     FPoints[1],
                     true) - System.Math.PI/2;
      }

      drawPos = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[0]
        ) ;


      // The offset is 50 screen pixels converted to map units by mapping back the point 50 pixels
      // right of the first point, so it is set in pixels rather than map units.
      ptr = FPoints[0];
      System.Drawing.Point tp = LorlaRel.RTL.__Global.Point(
                                  drawPos.X+50,
                                  drawPos.Y
                                  );

      pt = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(tp);

      dst=global::Internal.EditorGeometry.Distance(ptr,pt);
      p = global::Internal.EditorGeometry.PointAtAngle(FPoints[0],
                      ang,
                      dst);
      pt = global::Internal.EditorGeometry.PointAtAngle(FPoints[1],
                      ang,
                      dst);

      end = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        p
        ) ;
      end2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        pt
        ) ;
      FRenderer.CanvasDrawLine(drawPos.X, drawPos.Y,
                   end.X, end.Y) ;

      drawPos = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
        FPoints[1]
        ) ;
      FRenderer.CanvasDrawLine(drawPos.X, drawPos.Y,
                   end2.X, end2.Y) ;

      FRenderer.CanvasDrawLine(end.X, end.Y,
                   end2.X, end2.Y) ;

      // anchor of the distance label
      FLabelPoint = global::Internal.EditorGeometry.MiddlePoint( p, pt );
    }

    /// <summary>
    /// With no relative angle, or a locked angle of 1.7e+308, joins the two points. Otherwise it
    /// first rewrites FPoints[1] through AnglePoint from LastPoint, the first point and FAngle, and
    /// returns without drawing when LastPoint.X matches 1.7e+308; later paint steps see the
    /// rewritten end.
    /// </summary>
    internal void
    paintMainLine()
    {
      prepareMainPen();

      System.Drawing.Point p1, p2, p;
      bool noArg ;
      noArg = ( LockedParams.RelativeAngle==false ) || __Global.GisIsSameValue(LockedParams.Angle, 1.7e+308);

      if (noArg) {
        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
         p1 = p ;

         p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
         p2 = p ;
           FRenderer.CanvasDrawLine(p1.X, p1.Y, p2.X, p2.Y) ;
      }
      else {
        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
         p1 = p ;

         p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
         p2 = p ;
         if(__Global.GisIsSameValue(LastPoint.X, 1.7e+308))
           return ;

         // The sign of CrossProduct for the cursor, LastPoint and the first point chooses between
         // FAngle and the negated FAngle+180, both in radians.
         if (global::Internal.EditorGeometry.CrossProduct(FPoints[1], LastPoint, FPoints[0]) < 0) {
           FPoints[1] = global::Internal.EditorGeometry.AnglePoint(LastPoint,FPoints[0],
                          FPoints[1],
                          LorlaRel.RTL.__Global.DegToRad(FAngle));
         } else {
           FPoints[1] = global::Internal.EditorGeometry.AnglePoint(LastPoint,FPoints[0],
                          FPoints[1],
                          -LorlaRel.RTL.__Global.DegToRad(FAngle + 180)
                          );
         }
         p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
         p1 = p ;

         p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
         p2 = p ;
         FRenderer.CanvasDrawLine(p1.X, p1.Y, p2.X, p2.Y) ;
      }
    }

    /// <summary>
    /// Draws the angle arc around the first point with radius FDistanceI pixels, in a box of side
    /// 2·FDistanceI centred on it.
    /// </summary>
    internal void
    paintAngleArc()
    {
      prepareHelperPen() ;

      int  diameter = 2 * FDistanceI ;

      System.Drawing.Point p1, p2, p3, p, pa, pb ;
      double angle, anglesub, temp;

      if (LockedParams.RelativeAngle==false) {
          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
        p2 = p ;

        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
        p3 = p ;

        // The limiting points, the one FDistanceI pixels right of the first point and the second
        // point, are passed in opposite order depending on which point has the larger screen Y; no
        // arc is drawn when the diameter is not positive.
        if(p2.Y>p3.Y){
          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
          p1 = p ;

          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
          p2 = p ;

          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
          p3 = p ;
          if (diameter>0)
            FRenderer.CanvasDrawArc(p1.X - FDistanceI, p1.Y - FDistanceI,
                        diameter, diameter,
                        p2.X + FDistanceI, p2.Y, p3.X, p3.Y);
        }
        else{
          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
          p1 = p ;

          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
          p2 = p ;

          p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
          p3 = p ;
          if (diameter > 0)
            FRenderer.CanvasDrawArc(p1.X - FDistanceI, p1.Y - FDistanceI,
                        diameter, diameter,
                        p2.X, p2.Y, p3.X + FDistanceI, p3.Y);
        }
      }
      else {
        // Negated ArcTan2 directions in map units, from the first point to the second and from the
        // first point to LastPoint.
        angle = -LorlaRel.RTL.__Global.ArcTan2(FPoints[1].Y - FPoints[0].Y, FPoints[1].X - FPoints[0].X);
        anglesub = -LorlaRel.RTL.__Global.ArcTan2(LastPoint.Y - FPoints[0].Y, LastPoint.X - FPoints[0].X);


        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
        pa = p ;
        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]);
        pb = p ;

        if (pb.Y <= pa.Y) {
           temp = angle;

           angle = anglesub;
           anglesub = temp;
        }
        // Negatives are moved up by 2π, so -π/2 becomes 3π/2.
        if (angle < 0) angle = angle + 2 * System.Math.PI;

        if (anglesub < 0) anglesub = anglesub + 2 * System.Math.PI;
        p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]);
        p3 = p ;

        // The two angles go in as negated degrees of angle and of anglesub-angle: angle π/2 and
        // anglesub π give -90 and -90.
        FRenderer.CanvasDrawArc(p3.X, p3.Y, FDistanceI, (float)(-LorlaRel.RTL.__Global.RadToDeg(angle)),
                    (float)(-LorlaRel.RTL.__Global.RadToDeg(anglesub - angle)));
      }
    }

    /// <summary>
    /// Commits the segment by inserting its end after the editor's current position, inside
    /// beginUpdatingEditor/endUpdatingEditor and after applyLockedParams.
    /// </summary>
    internal void
    addLinePoint(System.Drawing.Point _pt)
    {
      beginUpdatingEditor() ;

      applyLockedParams();

      // FPointsCount is 1 when DoMouseUp calls this, so the end point FPoints[1] is recomputed
      // from FPreviousPoint, the first point and FAngle.
      if(LockedParams.RelativeAngle==true)
        FPoints[FPointsCount]=global::Internal.EditorGeometry.AnglePoint(FPreviousPoint,FPoints[0],
                         FPoints[1], LorlaRel.RTL.__Global.DegToRad(FAngle));

      DRAROVEL_Point3D p = __Global.GisPoint3DFrom2D(FPoints[0]);
      DRAROVEL_Point3D l = __Global.GisPoint3DFrom2D(FPoints[1]);
      // Comparing the point count before and after InsertPointEx shows whether a point was added;
      // if not, resetToolPoints runs and LastPoint and the slot at FPointsCount are taken from
      // FPoints[0].
      int c = FEditor.PointCount ;
      Editor.InsertPointEx(FEditor.PointPos + 1, l);
      if(c<FEditor.PointCount)
        LastPoint=FPoints[0];
      else {
        resetToolPoints();
        LastPoint=FPoints[0];
        FPoints[FPointsCount]=LastPoint;
      }
      endUpdatingEditor() ;
    }

    internal void
    notifyHint()
    {
      if (FPointsCount == 0)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT)) ;
      else if (FPointsCount == 1)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_NEXT_POINT)) ;
    }

    #region private methods
      protected internal override void init() {
        FName = "Line tool" ;
        System.Array.Resize(ref FPoints, 2) ;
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
        FPoints[1] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
      }

      /// <inheritdoc/>
      public override void DoMouseUp(System.Drawing.Point _pt)  {
        // Only the release after the second press commits: the old LastPoint moves to
        // FPreviousPoint, LastPoint becomes the segment start, and after addLinePoint the
        // committed end becomes the new start. A release with one point does nothing, so the first
        // point stays where it was pressed.
        if( FPointsCount == 2 ) {
          FPreviousPoint=LastPoint;
          LastPoint=FPoints[0];
          FPointsCount-- ;
          FPoints[FPointsCount] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;
          addLinePoint( _pt ) ;
          FPoints[0]=FPoints[FPointsCount];
        }
      }

      /// <inheritdoc/>
      public override void DoCanvasPaint()  {
        if( FPointsCount == 0 )
          return ;

        applyLockedParams() ;


        // Order matters: paintMainLine may rewrite FPoints[1], and paintDimensionLines sets
        // FLabelPoint before paintDistanceText reads it.
        paintMainLine();
        paintBaseLine() ;
        paintDimensionLines() ;
        paintDistanceText() ;
        paintAngleArc();
        paintAngleText() ;
      }

      /// <inheritdoc/>
      public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass(){ return MetaClass.Instance; }
      /// <summary>
      /// Metaclass for DRAROVEL_EditorToolLine class.
      /// </summary>
      public class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass {
        /// <summary>
        /// Metaclass instance for DRAROVEL_EditorToolLine class.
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
          return typeof(DRAROVEL_EditorToolLine);
        }

        /// <inheritdoc/>
        override public object @new()
        {
          return new DRAROVEL_EditorToolLine();
        }
    }
    #endregion
  }
}
