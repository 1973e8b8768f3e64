/*
 * Implements an interactive map-editor tool that builds a four-corner shape from three picks: a
 * first point, a second point that sets one edge, and a third point that PerpendicularPoint
 * adjusts against that edge. Mouse handlers store map coordinates into FPoints and advance
 * FPointsCount, which drives both the prompt sent through notifyAction and what DoCanvasPaint
 * draws. While one point is fixed, the canvas shows the edge with distance and angle helpers;
 * after two, it previews the whole shape. Releasing the third pick calls apply, which writes the
 * four corners to Editor and resets the count to zero.
 */
namespace LorlaRel.RENNORIX
{
  using System ;
  using System.Drawing ;

  using LorlaRel.RTL ;

  /// <summary>
  ///   Rectangle 90 degree editor tool.
  /// </summary>
  [LorlaRel.RTL.DRAROVEL_Managed()]
  [LorlaRel.RTL.DRAROVEL_Reflection()]
  public class DRAROVEL_EditorToolRectangle90
    : DRAROVEL_EditorToolAbstract
  {
    #region Private

    /// <summary>
    /// Screen-space copies of the four corners, sized to four in init and refilled by drawQuad on
    /// every paint before being passed to CanvasDrawPolygon.
    /// </summary>
    private System.Drawing.Point[] ptsR ;

    private void drawHelperDistance(

    )
    {
      string txt ;
      System.Drawing.Point ext, pen ;
      System.Drawing.Rectangle r ;

      // Labels the segment between the last two entries of FPoints (p0–p1 while one point is
      // fixed, p1–p2 after the second click) and centers the text on that segment's screen
      // midpoint.
      txt = LorlaRel.RTL.__Global.Format( @"%f", new object[] { FDistance } ) ;
      ext = FRenderer.CanvasTextExtent( txt );
      pen = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
              global::Internal.EditorGeometry.MiddlePoint(
                FPoints[FPointsCount - 1 ],
                FPoints[FPointsCount]
                )
            ) ;
      r = global::Internal.EditorGeometry.CenterRect( pen, ext ) ;
      drawCanvasText( txt, r ) ;
    }

    private void drawHelperAngle(

    )
    {
      string txt ;
      System.Drawing.Point ext, pen ;
      System.Drawing.Rectangle r ;

      txt = LorlaRel.RTL.__Global.Format( @"%.1f°", new object[] { Math.Abs(FAngle) } ) ;
      ext = FRenderer.CanvasTextExtent( txt );
      pen = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(
              global::Internal.EditorGeometry.MiddlePoint(
                FPoints[0],
                FPoints[1]
                )
            ) ;
      // Shifts the angle label right by half FDistanceI so it sits beside the segment's midpoint
      // instead of on it, where the distance label goes.
      pen.X += FDistanceI / 2 ;
      r = global::Internal.EditorGeometry.CenterRect( pen, ext ) ;
      drawCanvasText( txt, r ) ;
    }

    private void drawHelperLine(

    )
    {
      System.Drawing.Point H, pen ;

      prepareHelperPen() ;

      pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
      H    = pen ;
      pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]) ;
      // Draws a horizontal baseline from p0's screen position, FDistanceI pixels long to the
      // right; its far end is the fixed endpoint used by drawHelperArc.
      FRenderer.CanvasDrawLine(
        H.X,
        H.Y,
        H.X + FDistanceI,
        H.Y
      ) ;
    }

    private void drawTool(

    )
    {
      System.Drawing.Point pen, pen2 ;

      prepareMainPen() ;

      pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
      pen2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]) ;
      FRenderer.CanvasDrawLine(
        pen.X,
        pen.Y,
        pen2.X,
        pen2.Y
      ) ;
    }

    private void drawQuad(

    )
    {
      prepareMainPen() ;

      // Replaces the third point with the result of PerpendicularPoint on p0, p1 and itself, then
      // sets the fourth corner to that point shifted by the p0→p1 offset; for p0=(2,1) and
      // p1=(7,4) the offset is (5,3). The results are stored back into FPoints, so later paints
      // and apply start from the adjusted point.
      FPoints[2] = global::Internal.EditorGeometry.PerpendicularPoint( FPoints[0], FPoints[1], FPoints[2] ) ;
      FPoints[3] = global::Internal.EditorGeometry.MovePoint( FPoints[2],
                            FPoints[1].X - FPoints[0].X,
                            FPoints[1].Y - FPoints[0].Y
                          ) ;
      for( int i = 0 ; i <= 3 ; i++ )
        ptsR[i] = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[i]) ;

      FRenderer.CanvasDrawPolygon( ptsR ) ;

    }

    private void drawHelperArc(

    )
    {
      int diameter ;
      System.Drawing.Point pen, pen2, pen3 ;

      prepareHelperPen() ;

      // The arc's bounding box is a square of side 2·FDistanceI centered on p0's screen point, so
      // its radius equals the baseline length; for example, FDistanceI=40 gives an 80-pixel square
      // starting at (x−40, y−40).
      diameter = 2 * FDistanceI ;
      pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
      pen2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]) ;

      // Screen Y grows downward, so this branch handles p1 lying above p0 on screen; the two
      // branches swap the arc's start and end between the baseline end (p0.X+FDistanceI, p0.Y) and
      // p1's screen point.
      if ( pen.Y > pen2.Y ) {
        pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
        pen2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
        pen3 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1]) ;

        // A zero or negative diameter skips the arc call entirely.
        if ( diameter > 0 )
          FRenderer.CanvasDrawArc(
            pen.X - FDistanceI,
            pen.Y - FDistanceI,
            diameter,
            diameter,
            pen2.X + FDistanceI,
            pen2.Y,
            pen3.X,
            pen3.Y
          ) ;
      }
      else {
        pen  = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0]) ;
        pen2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[1] ) ;
        pen3 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen(FPoints[0] ) ;
        if ( diameter > 0 )
          FRenderer.CanvasDrawArc(
            pen.X - FDistanceI,
            pen.Y - FDistanceI,
            diameter,
            diameter,
            pen2.X,
            pen2.Y,
            pen3.X + FDistanceI,
            pen3.Y
          ) ;
      }
    }

    private void apply(
      System.Drawing.Point _pt
    )
    {
      // Wraps the edits in beginUpdatingEditor/endUpdatingEditor and runs applyLockedParams before
      // recomputing the corners, the same order DoCanvasPaint follows, so the stored shape is
      // built the same way as the previewed one.
      beginUpdatingEditor() ;
      applyLockedParams() ;

      FPoints[2] = global::Internal.EditorGeometry.PerpendicularPoint( FPoints[0], FPoints[1], FPoints[2] ) ;
      FPoints[3] = global::Internal.EditorGeometry.MovePoint( FPoints[2],
                            FPoints[1].X - FPoints[0].X,
                            FPoints[1].Y - FPoints[0].Y
                          ) ;
      var pt0 = __Global.GisPoint3DFrom2D( FPoints[0] );
      var pt1 = __Global.GisPoint3DFrom2D( FPoints[1] );
      var pt2 = __Global.GisPoint3DFrom2D( FPoints[2] );
      var pt3 = __Global.GisPoint3DFrom2D( FPoints[3] );
      // Adds p1 first through AddPointEx, then p2, p3 and p0, so the shape is written starting at
      // the second click; LastPoint then records the fourth corner.
      Editor.AddPointEx( pt1 );
      Editor.AddPoint( pt2 ) ;
      Editor.AddPoint( pt3 ) ;
      Editor.AddPoint( pt0 ) ;
      LastPoint = FPoints[3] ;
      endUpdatingEditor() ;
    }

    private void updateNotifyAction(
    )
    {
      // At a count of 3 no new prompt is sent, so the last prompt stays until the release resets
      // the count.
      if ( FPointsCount == 0 )
        // Specify_first_point
        notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_FIRST_POINT ) ) ;
      else
      if ( FPointsCount == 1 )
        // Specify_second_point
        notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_SECOND_POINT ) ) ;
      else
      if ( FPointsCount == 2 )
        // Specify_distance_point
        notifyAction( __Global._rsrc( __Global.GIS_RS_EDITOR_SPECIFY_DISTANCE_POINT ) ) ;
    }
    #endregion Private

    #region Protected

    /// <inheritdoc/>
    protected internal override void init(
    )
    {
      FName = "Rectangle 90 tool";
      // FPoints needs four slots because drawQuad, apply and DoMouseMove index up to 3; the prompt
      // is set before base.init runs.
      Array.Resize( ref FPoints, 4 ) ;
      Array.Resize( ref ptsR, 4 ) ;
      FPointsCount = 0 ;
      updateNotifyAction() ;

      base.init();
    }
    #endregion Protected

    #region Public

    /// <inheritdoc/>
    public override void DoMouseDown(
      System.Drawing.Point _pt
    )
    {
      // Only the first two presses store a point; the third press only raises the count to 3, and
      // its position is taken on release.
      if ( FPointsCount < 2 ) {
        DRAROVEL_Point pt = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(
                          _pt
                        ) ;
        FPoints[FPointsCount] = pt ;
      }

      FPointsCount++ ;
      updateNotifyAction() ;
    }

    /// <inheritdoc/>
    public override void DoMouseMove(
      System.Drawing.Point _pt
    )
    {
      DRAROVEL_Point pt = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(
                        _pt
                      ) ;
      // Tracks the cursor in the slot after the last fixed point: FPoints[1] as the live second
      // point, FPoints[2] as the live third point, and FPoints[0] at a count of 0.
      FPoints[FPointsCount] = pt ;
    }

    /// <inheritdoc/>
    public override void DoMouseUp(
      System.Drawing.Point _pt
    )
    {
      // At a count of 2 the release overwrites the second point, so dragging after the second
      // press moves it. At 3 the count is stepped back to 2 so the release lands in FPoints[2],
      // the shape is committed, and the tool restarts at 0.
      if ( FPointsCount == 2 ) {
        DRAROVEL_Point pt = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(
                          _pt
                        ) ;
        FPoints[FPointsCount - 1] = pt ;
      }
      else
      if ( FPointsCount == 3 ) {
        FPointsCount -- ;
        DRAROVEL_Point pt = (FParent as DRAROVEL_EditorHelper).Viewer.ScreenToMap(
                          _pt
                        ) ;
        FPoints[FPointsCount] = pt ;
        apply( _pt ) ;
        FPointsCount = 0 ;
      }

    }

    /// <inheritdoc/>
    public override void DoCanvasPaint(
    )
    {
      // Nothing is drawn until a first point exists; one point shows the edge and its helpers,
      // while two or more show the distance label and the shape preview.
      if ( FPointsCount == 0 ) return ;

      applyLockedParams() ;

      if ( FPointsCount == 1 ) {
        drawTool() ;
        drawHelperDistance() ;
        drawHelperLine() ;
        drawHelperArc();
        drawHelperAngle();
      }
      else {
        drawHelperDistance() ;
        drawQuad() ;
      }

    }

    /// <inheritdoc/>
    public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass(
    )
    {
      // Returns the shared singleton built once in the static constructor.
      return DRAROVEL_EditorToolRectangle90.MetaClass.Instance ;
    }

    /// <summary>
    ///   Metaclass for DRAROVEL_EditorToolRectangle90.
    /// </summary>
    [LorlaRel.RTL.DRAROVEL_Reflection()]
    public new class  MetaClass
      : DRAROVEL_EditorToolAbstract.MetaClass
    {
      /// <summary>
      ///   Metaclass used for object cloning.
      /// </summary>
      public new static readonly DRAROVEL_EditorToolRectangle90.MetaClass
                                    Instance ;

      /// <summary>
      ///   Constructor.
      /// </summary>
      protected internal MetaClass(
      ) : base()
      {
      }
      static MetaClass(
      )
      {

        Instance = new DRAROVEL_EditorToolRectangle90.MetaClass() ;
      }

      /// <inheritdoc/>
      public override Type      ActualType(
      )
      {
        return typeof( DRAROVEL_EditorToolRectangle90 ) ;
      }

      /// <inheritdoc/>
      public override  Object @new(
      )
      {
        // Each call returns a new, separate tool instance.
        return new DRAROVEL_EditorToolRectangle90( ) ;
      }
    }
    #endregion Public
  } // end DRAROVEL_EditorToolRectangle90
}
// end unit
