/*
 * Draws an axis-aligned rectangle from two opposite corners. A press fixes the first corner, mouse
 * moves keep the second at the cursor, and the release after a second press commits the rectangle
 * through makeRectangle, then resets FPointsCount so the next click starts a new one. Between
 * clicks, DoCanvasPaint previews the diagonal, its FDistance label, the outline and the FAngle
 * label.
 */
namespace LorlaRel.RENNORIX {
  using LorlaRel.RTL ;

  /// <summary>
  ///   Rectangle editor tool class.
  /// </summary>
  public class DRAROVEL_EditorToolRectangle : DRAROVEL_EditorToolAbstract {


    /// <summary>
    /// Centres the FDistance text on the screen position of the diagonal's map midpoint.
    /// </summary>
    internal void paintDistanceText()
    {
      System.Drawing.Point size ;
      string str ;
      str = LorlaRel.RTL.__Global.Format("%f", FDistance) ;
      size = FRenderer.CanvasTextExtent(str) ;

      System.Drawing.Point p ;
      DRAROVEL_Point pt_m ;
      pt_m = global::Internal.EditorGeometry.MiddlePoint(FPoints[0], FPoints[1]) ;
      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( pt_m ) ;

      System.Drawing.Rectangle  rct ;
      rct = global::Internal.EditorGeometry.CenterRect(p, size) ;

      drawCanvasText(str, rct) ;
    }

    /// <summary>
    /// Places the |FAngle| label beside the first corner, offset horizontally by 30 twips in pixels
    /// plus the text width and vertically by 10 twips in pixels.
    /// </summary>
    internal void paintAngleText()
    {
      System.Drawing.Point size ;
      string str ;
      str = LorlaRel.RTL.__Global.Format("%.1f°", LorlaRel.RTL.__Global.Abs( FAngle )) ;
      size = FRenderer.CanvasTextExtent(str) ;
      int gep_x = FRenderer.TwipsToPixels( 30 ) + size.X , gep_y = FRenderer.TwipsToPixels( 10 ) ;

      System.Drawing.Point p, p1, p2 ;
      // The label flips to the left when the first corner lies right of the second, and drops by
      // one text height when the second corner has the larger map Y. If TwipsToPixels(30) is 2 and
      // the text is 40 pixels wide, the centre lands 42 pixels from the corner.
      if (FPoints[0].X > FPoints[1].X) {
        gep_x = -1 * gep_x ;
      }
      if (FPoints[1].Y > FPoints[0].Y) {
        gep_y = gep_y + size.Y ;
      }

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[0] ) ;
      p1 = p ;

      p2 = LorlaRel.RTL.__Global.Point(p1.X + gep_x, p1.Y + gep_y) ;
      p = p2 ;

      System.Drawing.Rectangle  rct ;
      rct = global::Internal.EditorGeometry.CenterRect(p, size) ;

      drawCanvasText(str, rct) ;
    }

    internal void paintDiagonal()
    {
      prepareHelperPen() ;

      System.Drawing.Point p ;

      System.Drawing.Point p1, p2 ;
      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[0] ) ;
      p1 = p ;

      p = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( FPoints[1] ) ;
      p2 = p ;

      FRenderer.CanvasDrawLine(p1.X, p1.Y, p2.X, p2.Y) ;
    }

    /// <summary>
    /// Outlines the rectangle with the main pen; the float rectangle built from both map corners
    /// supplies the two corners that are mapped to screen.
    /// </summary>
    internal void paintRectangle()
    {
      prepareMainPen();

      System.Drawing.RectangleF rctf ;
      rctf = LorlaRel.RTL.__Global.RectF((float)FPoints[0].X, (float)FPoints[0].Y, (float)FPoints[1].X, (float)FPoints[1].Y) ;

      System.Drawing.Point p1, p2 ;
      p1 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( __Global.GisPoint(rctf.Left, rctf.Top) ) ;
      p2 = (FParent as DRAROVEL_EditorHelper).Viewer.MapToScreen( __Global.GisPoint(rctf.Right, rctf.Bottom) ) ;

      FRenderer.CanvasDrawRectangle(LorlaRel.RTL.__Global.Rect(p1.X, p1.Y, p2.X, p2.Y));
    }

    /// <summary>
    /// Adds the corners in order around the shape, ending on the first: for (0,0) and (4,3) they
    /// are (4,0), (4,3), (0,3), (0,0). Only the first goes through AddPointEx, the two derived
    /// corners get Z 0, and LastPoint ends at the second clicked corner.
    /// </summary>
    internal void makeRectangle( System.Drawing.Point _pt ) {
      beginUpdatingEditor() ;

      applyLockedParams();

      DRAROVEL_Point3D pt1, pt3 ;

      pt1 = __Global.GisPoint3DFrom2D(FPoints[0]);
      pt3 = __Global.GisPoint3DFrom2D(FPoints[1]);
      Editor.AddPointEx(__Global.GisPoint3D(pt3.X, pt1.Y, 0));
      Editor.AddPoint(pt3);
      Editor.AddPoint(__Global.GisPoint3D(pt1.X, pt3.Y, 0));
      Editor.AddPoint(pt1);
      LastPoint = FPoints[1];
      endUpdatingEditor();
    }

    internal void
    notifyHint()
    {
      if (FPointsCount == 0)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_FIRST_CORNER)) ;
      else if (FPointsCount == 1)
        notifyAction(__Global._rsrc(__Global.GIS_RS_EDITOR_SPECIFY_NEXT_CORNER)) ;

    }

    #region private methods
      protected internal override void init() {
        FName = "Rectangle tool" ;
        System.Array.Resize( ref FPoints, 2 ) ;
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
        // Only the release after the second press commits; with one point the release changes
        // nothing, so the first corner stays where it was pressed.
        if( FPointsCount == 2 ) {
          FPointsCount-- ;
          FPoints[FPointsCount] = ( FParent as DRAROVEL_EditorHelper ).Viewer.ScreenToMap( _pt ) ;

          makeRectangle( _pt ) ;
          FPointsCount = 0 ;
        }
      }

      /// <inheritdoc/>
      public override void DoCanvasPaint()  {
        if( FPointsCount == 0 )
          return ;

        applyLockedParams() ;

        paintDiagonal();
        paintDistanceText() ;
        paintRectangle() ;
        paintAngleText() ;
      }

      /// <inheritdoc/>
      public override DRAROVEL_EditorToolAbstract.MetaClass GetMetaClass(){ return MetaClass.Instance; }
      /// <summary>
      /// Metaclass for DRAROVEL_EditorToolRectangle class.
      /// </summary>
      public class MetaClass : DRAROVEL_EditorToolAbstract.MetaClass {
        /// <summary>
        /// Metaclass instance for DRAROVEL_EditorToolRectangle class.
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
          return typeof(DRAROVEL_EditorToolRectangle);
        }

        /// <inheritdoc/>
        override public object @new()
        {
          return new DRAROVEL_EditorToolRectangle();
        }
    }
    #endregion
  }
}
