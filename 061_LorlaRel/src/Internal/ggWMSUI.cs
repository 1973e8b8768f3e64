/*
 * Two WinForms-backed widgets are defined here: a horizontal color bar that maps a mouse x
 * position to a value from 0 to 1, and an abstract base for combo box widgets. The color bar
 * lazily builds a framed gradient bitmap in scaled device pixels, and on each paint copies it into
 * a second bitmap, draws a marker at FPosition and blits the result. Mouse handlers, fset_Value
 * and DoRedraw all move FPosition, and each mapping between position and value uses the same inset
 * of 4 pixels on each side. Changing the color clears FReady, so the next paint rebuilds the
 * gradient. The combo box base keeps a field list and an OnChange handler, and reads the value as
 * one segment of the selected item's text.
 */
using System ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL;

namespace Internal
{
/// <summary>
/// Control for selecting a value along a color gradient.
/// </summary>
internal class DRAROVEL_PvlColorBarWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms
                     , LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar
{
  #region private

    /// <summary>
    /// False until prepareBitmap has built both bitmaps; doPaint rebuilds them whenever it is
    /// false, and fset_Color clears it.
    /// </summary>
    protected bool    FReady;
    /// <summary>
    /// Background image: cleared to the button face color, filled with the gradient inside a
    /// 4-pixel inset, then framed; its size is the control size times PPIFix times GUIScale.
    /// </summary>
    protected System.Drawing.Bitmap FBarBitmap;
    /// <summary>
    /// Scratch image of the same size: each paint copies FBarBitmap into it and draws the marker on
    /// top before it reaches the screen.
    /// </summary>
    protected System.Drawing.Bitmap FDrawBitmap;
    /// <summary>
    /// Marker x in scaled pixels; x = 4 corresponds to value 0.
    /// </summary>
    protected int     FPosition;
    protected bool    FMouseDown;
    /// <summary>
    /// PPI at which FPosition was last scaled; it stays 0 until the first DoRedraw, which then
    /// treats it as 96.
    /// </summary>
    protected float   FPPI;
    /// <summary>
    /// Selected value, kept between 0 and 1 by fset_Value and by the inRange checks in the mouse
    /// handlers.
    /// </summary>
    protected double  FValue;
    protected LorlaRel.RENNORIX.DRAROVEL_Color FColor;
    protected bool    FAlpha;
    /// <summary>
    /// Stored as a TNotifyEvent; fset_OnChange and fget_OnChange wrap between this type and
    /// DRAROVEL_PvlEvent.
    /// </summary>
    protected LorlaRel.RTL.TNotifyEvent FOnChange;

  #endregion private

  #region PVL

    /// <inheritdoc/>
    protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
                                             )
    {
      // The panel is the native widget; it is parented to the context's native parent, painting
      // goes through its CgZL hook to doPaint, and the three mouse events drive dragging.
      oControl = new ColorBarPanel();
      (oControl as System.Windows.Forms.Control).Parent   = _context.NativeParent   as System.Windows.Forms.Control;

      // Starts unbuilt, not dragging, white, and without the alpha checkerboard; the bitmaps are
      // built on the first paint.
      FReady         =  false;
      FMouseDown     =  false;
      FColor         = LorlaRel.RENNORIX.DRAROVEL_Color.White;
      FAlpha         =  false;

      (oControl as ColorBarPanel).CgZL = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent( doPaint );

      (oControl as ColorBarPanel).MouseDown += new System.Windows.Forms.MouseEventHandler( doMouseDown );
      (oControl as ColorBarPanel).MouseUp += new System.Windows.Forms.MouseEventHandler( doMouseUp );
      (oControl as ColorBarPanel).MouseMove += new System.Windows.Forms.MouseEventHandler( doMouseMove );
    }

    /// <inheritdoc/>
    protected internal override void doDestroy(
    )
    {
      // FreeObject takes a ref object, so each bitmap goes through an object local, and the field
      // receives whatever FreeObject leaves in it.
      object lc_obj = FBarBitmap;
      LorlaRel.RTL.__Global.FreeObject( ref lc_obj ) ;
      FBarBitmap = lc_obj as System.Drawing.Bitmap;

      lc_obj = FDrawBitmap;
      LorlaRel.RTL.__Global.FreeObject( ref lc_obj ) ;
      FDrawBitmap = lc_obj as System.Drawing.Bitmap;

      base.doDestroy() ;
    }

    /// <summary>
    /// Draw colorbar bitmap.
    /// </summary>
    internal void prepareBitmap(
    )
    {
      DRAROVEL_PvlColorBarWinForms _this_ = this;
      System.Drawing.Graphics lc_graph = null;

      // Rebuilds both bitmaps for the current size and scale. The gradient must be drawn after the
      // clear and before the frame, because the frame is drawn over the bar and the gradient
      // writes raw pixels.
      object lc_obj = FBarBitmap;
      LorlaRel.RTL.__Global.FreeObject( ref lc_obj );
      FBarBitmap = lc_obj as System.Drawing.Bitmap;
      // Pixel size is the logical size times PPIFix times GUIScale, rounded; for example, a width
      // of 200 with PPIFix 1.25 and GUIScale 1 gives 250 pixels.
      FBarBitmap = new System.Drawing.Bitmap((int)LorlaRel.RTL.__Global.RoundS(fget_Width()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                       (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                       System.Drawing.Imaging.PixelFormat.Format24bppRgb);

      lc_graph = System.Drawing.Graphics.FromImage(FBarBitmap);
      // Only the 4-pixel margin outside the gradient keeps this color, so the bar sits on the
      // system button face.
      lc_graph.Clear(System.Drawing.SystemColors.ButtonFace);
      lc_graph.Dispose();

      // FAlpha picks the checkerboard blend or the plain black-to-color ramp.
      if (_this_.fget_Alpha())
        _this_.drawAlphaGradient();
      else
        _this_.drawColorGradient();

      lc_graph = System.Drawing.Graphics.FromImage(FBarBitmap);
      // The width and height are 7 less than the bitmap's, and DrawRectangle covers one pixel
      // beyond its width, so with a 250-pixel width the frame spans x 3 to 246 and encloses the
      // gradient's columns 4 to 245.
      lc_graph.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromArgb(100, 100, 100))
                            , 3
                            , 3
                            , (int)LorlaRel.RTL.__Global.RoundS(fget_Width()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 + 1 - 3 - 1
                            , (int)LorlaRel.RTL.__Global.RoundS(fget_Height()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 + 1 - 3 - 1
                            );
      lc_graph.Dispose();

      lc_obj = FDrawBitmap;
      LorlaRel.RTL.__Global.FreeObject( ref lc_obj ) ;
      FDrawBitmap = lc_obj as System.Drawing.Bitmap;

      // Allocated here at the same size, so drawColorBar can copy FBarBitmap at 0,0 without
      // scaling.
      FDrawBitmap = new System.Drawing.Bitmap((int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                        (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                        System.Drawing.Imaging.PixelFormat.Format24bppRgb);

      // Set last, so that a paint only skips the rebuild once both bitmaps exist.
      FReady = true;
    }

    /// <summary>
    /// Draw colorbar bitmap with color gradient.
    /// </summary>
    internal void drawColorGradient(
    )
    {

      // The whole bitmap is locked with a rectangle recomputed from the same expression as the
      // bitmap size, so the two expressions must stay identical or LockBits gets a rectangle that
      // does not match the image.
      System.Drawing.Imaging.BitmapData pixelData =
        FBarBitmap.LockBits(new System.Drawing.Rectangle(0,
                                                    0,
                                                    (int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                                    (int)LorlaRel.RTL.__Global.RoundS(fget_Height()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale)),
                      System.Drawing.Imaging.ImageLockMode.ReadWrite,
                      FBarBitmap.PixelFormat );

      try
      {
        // Rows 4 through height minus 5 are filled, which leaves the 4-pixel margin on the top and
        // bottom.
        for (int y_ = 4;  y_ <= (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 - 1; y_++)
        {
          // Stride is the byte length of one row, padding included, so a row start has to be
          // computed from it and not from 3 times the width.
          System.IntPtr ptrLine = pixelData.Scan0 + (y_) * pixelData.Stride;

          for (int x_ = 4; x_ <= (int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 - 1; x_++)
          {
            // A 24bpp GDI+ pixel is stored as blue, green, red, so the channels go to offsets 0, 1
            // and 2. The factor is (x - 4) / (width - 8): with a width of 250, column 4 is black
            // and column 245 gets 241/242 of each channel of FColor.
            System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_, (byte)LorlaRel.RTL.__Global.RoundS((double)(x_ - 4) / (double)((int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 8) * FColor.B));
            System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 1, (byte)LorlaRel.RTL.__Global.RoundS((double)(x_ - 4) / (double)((int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 8) * FColor.G));
            System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 2, (byte)LorlaRel.RTL.__Global.RoundS((double)(x_ - 4) / (double)((int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 8) * FColor.R));
          }
        }
      }
      finally
      {
        FBarBitmap.UnlockBits(pixelData);
      }
    }


    /// <summary>
    /// Draw colorbar bitmap with chess texture.
    /// </summary>
    internal void drawAlphaGradient(
    )
    {
        // Draws the same ramp over an 8-pixel checkerboard: each pixel blends FColor with a grey
        // of 192 or 255 by the factor t, so the left end shows the checkerboard and the right end
        // shows the color.
        byte lc_r_ = FColor.R;
        byte lc_g_ = FColor.G;
        byte lc_b_ = FColor.B;
        double lc_t_;
        bool lc_break_;
        bool lc_yc_;

        lc_break_ = false;

        System.Drawing.Imaging.BitmapData pixelData =
          FBarBitmap.LockBits(new System.Drawing.Rectangle(0,
                                                     0,
                                                     (int)LorlaRel.RTL.__Global.RoundS(fget_Width()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale),
                                                     (int)LorlaRel.RTL.__Global.RoundS(fget_Height()  * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale)),
                        System.Drawing.Imaging.ImageLockMode.ReadWrite,
                        FBarBitmap.PixelFormat );

        try
        {
          for (int y_ = 4;  y_ <= (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 - 1; y_++)
          {

            // The row band flag flips every 8 rows starting at row 4. It starts false, so the
            // first band is true, and each row restarts its cell flag from the band flag.
            if (((y_ - 4) % 8) == 0) lc_break_ = !lc_break_;
            lc_yc_ = lc_break_ ;
            System.IntPtr ptrLine = pixelData.Scan0 + (y_) * pixelData.Stride;

            for (int x_ = 4; x_ <= (int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 4 - 1; x_++)
            {
              // The cell flag flips every 8 columns, including at column 4. In the first band it
              // therefore becomes false and the first cell is 255; in the next band the first cell
              // is 192, which alternates the squares.
              if (((x_ - 4) % 8) == 0) lc_yc_ = !lc_yc_ ;

              // The same factor as in the plain ramp: 0 at column 4, rising to (width - 9) /
              // (width - 8) at the last filled column.
              lc_t_ = (double)(x_ - 4) / (double)((int)LorlaRel.RTL.__Global.RoundS(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 8) ;

              if (lc_yc_)
              {
                // Dark squares: at t = 0 each channel is 192, and at t = 0.5 a channel with FColor
                // value 0 gets 96.
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_b_ + ((1 - lc_t_) * 192)));
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 1, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_g_ + ((1 - lc_t_) * 192)));
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 2, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_r_ + ((1 - lc_t_) * 192)));
              }
              else
              {
                // Light squares: the grey base is 255 instead of 192, blended the same way.
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_b_ + ((1 - lc_t_) * 255)));
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 1, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_g_ + ((1 - lc_t_) * 255)));
                System.Runtime.InteropServices.Marshal.WriteByte(ptrLine, 3 * x_ + 2, (byte)LorlaRel.RTL.__Global.RoundS(lc_t_ * lc_r_ + ((1 - lc_t_) * 255)));
              }

            }
          }
        }
        finally
        {
          FBarBitmap.UnlockBits(pixelData);
        }
    }

    /// <summary>
    /// DrawColorBar.
    /// </summary>
    internal void drawColorBar(
    )
    {

      // Composes one frame: the bar image is copied first, so the marker from the previous paint
      // is overwritten rather than stacked.
      System.Drawing.Graphics lc_graph =System.Drawing.Graphics.FromImage(FDrawBitmap);

      try
      {
        lc_graph.DrawImage(FBarBitmap, 0, 0);

        System.Drawing.Pen lc_pen = new System.Drawing.Pen(System.Drawing.Color.Black);
        System.Drawing.Brush lc_brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
        // The outline runs from 2 pixels left to 2 pixels right of FPosition and spans the full
        // height, with corners cut by one pixel; the last point repeats the first to close the
        // shape.
        System.Drawing.Point[] lc_points = { LorlaRel.RTL.__Global.Point(FPosition - 1, 0),
                                              LorlaRel.RTL.__Global.Point(FPosition - 2, 1),
                                              LorlaRel.RTL.__Global.Point(FPosition - 2, (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 2),
                                              LorlaRel.RTL.__Global.Point(FPosition - 1, (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 1),
                                              LorlaRel.RTL.__Global.Point(FPosition + 1, (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 1),
                                              LorlaRel.RTL.__Global.Point(FPosition + 2, (int)LorlaRel.RTL.__Global.RoundS(fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale) - 2),
                                              LorlaRel.RTL.__Global.Point(FPosition + 2, 1),
                                              LorlaRel.RTL.__Global.Point(FPosition + 1, 0),
                                              LorlaRel.RTL.__Global.Point(FPosition - 1, 0) };

        // The shape is filled white and then outlined in black, so the outline stays visible over
        // the fill.
        lc_graph.FillPolygon(lc_brush,  lc_points) ;
        lc_graph.DrawPolygon(lc_pen,  lc_points) ;

          lc_pen.Dispose();
      }
      finally
      {
        lc_graph.Dispose();
      }

    }

    /// <summary>
    /// Return true if coordinates are in range.
    /// </summary>
    /// <param name="_x">x value</param>
    /// <param name="_y">y value</param>
    internal bool inRange( int    _x,
                           int    _y
                         )
    {
        // Only the x coordinate is tested, against the unrounded scaled width: with a width of
        // 250, x values 4 through 245 are accepted, which matches the gradient columns.
        bool lc_result_ = true;

        if ((_x < 4)||(_x > fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 4 - 1))
          lc_result_ = false;

        return lc_result_;

    }

    /// <summary>
    /// OnPaint event.
    /// </summary>
    /// <param name="_sender">event sender</param>
    internal void doPaint( object _sender )
    {
    DRAROVEL_PvlColorBarWinForms _this_ = this;

      // The bitmaps are built lazily here, so a size or color set before the first paint costs no
      // drawing.
      if (!FReady)
        _this_.prepareBitmap();

      // The argument is treated as PaintEventArgs, so the CgZL hook must pass those; the composed
      // frame is drawn at the origin.
      _this_.drawColorBar();
      (_sender as System.Windows.Forms.PaintEventArgs).Graphics.DrawImage(FDrawBitmap, 0, 0);
    }

    /// <summary>
    /// On MouseDown event.
    /// </summary>
    /// <param name="_sender">event sender</param>
    internal void doMouseDown( object _sender,  System.Windows.Forms.MouseEventArgs _args )
    {
    DRAROVEL_PvlColorBarWinForms _this_ = this;

      // Presses in the margin are ignored, and they do not start a drag.
      if (!_this_.inRange(_args.X, _args.Y))
         return;

      FPosition = _args.X;
      // Maps the position to the value with denominator width - 9: with a width of 250, x = 4
      // gives 0, x = 245 gives 1, and x = 125 gives 121/241, about 0.502.
      FValue = (double)(FPosition - 4) / (double)(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 8 - 1);
      if (FOnChange != null)
        FOnChange( this );
      // Only an in-range press sets the drag flag that doMouseMove and doMouseUp require.
      FMouseDown = true;
    }

    /// <summary>
    /// On MouseMove event.
    /// </summary>
    /// <param name="_sender">event sender</param>
    internal void doMouseMove( object _sender,  System.Windows.Forms.MouseEventArgs _args )
    {
       DRAROVEL_PvlColorBarWinForms _this_ = this;

      // Moves without a prior in-range press are ignored.
      if (!FMouseDown)
          return;

      // Leaving the range drops the move but keeps the drag active, so moving back into range
      // resumes updates.
      if (!_this_.inRange(_args.X, _args.Y))
        return;

      FPosition = _args.X;
      FValue = (double)(FPosition - 4) / (double)(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 8 - 1);
      (oControl as ColorBarPanel).Invalidate();
            
      if (FOnChange != null)
        FOnChange( this );
    }

    /// <summary>
    /// On MouseUp event.
    /// </summary>
    /// <param name="_sender">event sender</param>
    internal void doMouseUp( object _sender,  System.Windows.Forms.MouseEventArgs _args )
    {
      DRAROVEL_PvlColorBarWinForms _this_ = this;

      if (!FMouseDown)
        return;

      // Releasing outside the range ends the drag and keeps the last in-range position and value.
      if (!_this_.inRange(_args.X, _args.Y))
      {
        FMouseDown = false;
        return;
      }

      FPosition = _args.X;
      FValue = (double)(FPosition - 4) / (double)(fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 8 - 1);
      (oControl as ColorBarPanel).Invalidate();

      if (FOnChange != null)
        FOnChange( this );

      FMouseDown = false;
    }

  #endregion PVL

  #region IGIS_ColorBar

    /// <summary>
    /// Color.
    /// </summary>
    protected internal LorlaRel.RENNORIX.DRAROVEL_Color  fget_Color()
    {
        LorlaRel.RENNORIX.DRAROVEL_Color lc_result_ = FColor;
        return lc_result_;
    }

    LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fget_Color()
    {
       return this.fget_Color() ;
    }

    /// <summary>
    /// Color.
    /// </summary>

    protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color  _value )
    {
        // Clearing FReady makes the following paint rebuild the gradient in the new color.
        FColor = _value;
        FReady = false;
        (oControl as ColorBarPanel).Invalidate();        
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color  value )
    {
       this.fset_Color(value) ;
    }

    /// <summary>
    /// Value.
    /// </summary>
    protected internal double  fget_Value()
    {
        double lc_result_ = FValue;
        return lc_result_;
    }

    double LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fget_Value()
    {
       return this.fget_Value() ;
    }

    /// <summary>
    /// Value.
    /// </summary>
    protected internal void fset_Value( double  _value )
    {
      // Out-of-range input is clamped: 1.7 becomes 1.0 and -0.2 becomes 0.0.
      if (_value > 1.0)
        FValue = 1.0;
      else if (_value < 0.0)
        FValue = 0.0;
      else
        FValue = _value;

      // Inverse of the mouse mapping: with a width of 250, value 0 gives x = 4 and value 1 gives
      // 241 + 4 = 245.
      FPosition = (int)(LorlaRel.RTL.__Global.RoundS(FValue * (fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 8 - 1) + 4)) ;
      (oControl as ColorBarPanel).Invalidate();        
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fset_Value( double  value )
    {
       this.fset_Value(value) ;
    }

    /// <summary>
    /// Show alpha channel.
    /// </summary>
    protected internal bool  fget_Alpha()
    {
        bool lc_result_ = FAlpha;
        return lc_result_;
    }

    bool LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fget_Alpha()
    {
       return this.fget_Alpha() ;
    }

    /// <summary>
    /// Show alpha channel.
    /// </summary>
    protected internal void fset_Alpha( bool  _value )
    {
         // The flag is read by prepareBitmap, which runs from doPaint while FReady is false.
         FAlpha = _value;
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fset_Alpha( bool  value )
    {
       this.fset_Alpha(value) ;
    }

    /// <summary>
    /// OnChange event.
    /// </summary>
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  fget_OnChange()
    {
        // The getter wraps the stored handler, and returns null while no handler is set.
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent lc_result_ = null;
        if (FOnChange != null)
          lc_result_ = (_Sender_) => FOnChange(_Sender_);
        return lc_result_;
    }

    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fget_OnChange()
    {
       return this.fget_OnChange() ;
    }

    /// <summary>
    /// OnChange event.
    /// </summary>
    protected internal void fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  _value )
    {
      // The handler is wrapped into a TNotifyEvent; the mouse handlers call it with this color bar
      // as the sender.
      if (_value == null)
        FOnChange = null;
      else
        FOnChange = (_Sender_) => _value(_Sender_);
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorBar.fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  value )
    {
       this.fset_OnChange(value) ;
    }

  #endregion IGIS_ColorBar

    /// <inheritdoc/>
    protected internal override void DoRedraw(
    )
    {
      // After refreshing the context, FPosition is rescaled from the last PPI to the current one,
      // so the marker stays at the same relative spot.
      oContext.Refresh();

      // Before the first redraw, no PPI has been recorded, and 96 is taken as the base.
      if (FPPI== 0)
          FPPI = 96;
      // Example: a marker at 50 with the base 96 and a current PPI of 144 gives a factor of 1.5,
      // so the marker moves to 75.
      double factor = oContext.PPI / (double)FPPI;
      FPosition = (int)(LorlaRel.RTL.__Global.RoundS((double)FPosition * factor));
      FPPI = (float)oContext.PPI;
    }

    public override void SetFocus(
    )
    {
      (oControl as ColorBarPanel).Focus();
    }
    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
    {
      // Returns the shared singleton, so every color bar reports the same MetaClass object.
      return DRAROVEL_PvlColorBarWinForms.MetaClass.Instance ;
    }

    public DRAROVEL_PvlColorBarWinForms(
              LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
              ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
              ) : base( _context, _parent )
    {
    }

    public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
    {
      /// <summary>
      /// Single shared instance; new hides the base class's Instance, so access through this type
      /// gets the color bar metaclass.
      /// </summary>
      public new static readonly DRAROVEL_PvlColorBarWinForms.MetaClass Instance = new DRAROVEL_PvlColorBarWinForms.MetaClass();

      protected internal MetaClass(
      )
      {
      }

      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_PvlColorBarWinForms) ;
      }
      /// <summary>
      /// Factory used by the metaclass to create a color bar for a given context and parent.
      /// </summary>
      public override object @new(
                                  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
                                  ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
                                  )
      {
        return new DRAROVEL_PvlColorBarWinForms( _context, _parent );
      }
    }
  }

/// <summary>
/// Abstract UI component for LorlaRel WinForms packages with ComboBox real widget.
/// </summary>
internal abstract class DRAROVEL_PvlCustomComboBoxWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox
{
  #region private
    protected System.Windows.Forms.ToolTip FToolTip;
    protected int FItemIndex;
    /// <summary>
    /// Field names list; it is created in the constructor and freed in doDestroy.
    /// </summary>
    protected LorlaRel.RTL.TStringList FFields;
    /// <summary>
    /// The handler is stored as given and raised by doValueChange with oParent as the sender.
    /// </summary>
    protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnChange;
  #endregion private

  #region constructors
    /// <inheritdoc/>
    public DRAROVEL_PvlCustomComboBoxWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
                                         ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
                                         ) : base( _context, _parent )
    {
      // Each instance starts with index 0, an empty field list of its own and its own tooltip.
      FItemIndex = 0;
      FFields = new LorlaRel.RTL.TStringList();
      FToolTip = new System.Windows.Forms.ToolTip();
    }
  #endregion constructors

  #region PVL

    /// <inheritdoc/>
    protected internal override void doDestroy(
    )
    {
      // Frees the field list through an object local, because FreeObject takes a ref object, and
      // then lets the base destroy the widget.
      object lc_obj = FFields;
      LorlaRel.RTL.__Global.FreeObject( ref lc_obj ) ;
      FFields = lc_obj as LorlaRel.RTL.TStringList;

      base.doDestroy() ;
    }

    /// <inheritdoc/>
    protected internal override void fset_Height(int _value )
    {
        // The base height is set first; ItemHeight changes only for positive values, and zero or a
        // negative value leaves it as it was.
        base.fset_Height( _value );
        if ( _value > 0 )
          (oControl as System.Windows.Forms.ComboBox).ItemHeight = _value ;
    }

    /// <summary>
    /// On change current item event.
    /// </summary>
    /// <param name="_sender">event sender</param>
    protected internal virtual void doValueChange( object _sender  )
    {
      // The handler receives oParent, not this widget, so listeners see the owning control as the
      // sender.
      if (FOnChange != null)
        FOnChange(oParent) ;
    }

    /// <summary>
    /// Get current value.
    /// </summary>
    protected internal virtual string  fget_Value()
    {
      string lc_result_ = default(string);
        // Without a selection, SelectedIndex is -1 and the value stays null.
        if ((oControl as System.Windows.Forms.ComboBox).SelectedIndex > -1)
        {
          string[] lc_show_ = (oControl as System.Windows.Forms.ComboBox).Items[(oControl as System.Windows.Forms.ComboBox).SelectedIndex].ToString().Split(new string[]{"$01"}, System.StringSplitOptions.None);
          // The item text is split on the literal "$01" and the third segment is returned:
          // "a$01b$01c" gives "c". Text with fewer than two separators makes the [2] index throw
          // IndexOutOfRangeException.
          lc_result_ = (oControl as System.Windows.Forms.ComboBox).Items[(oControl as System.Windows.Forms.ComboBox).SelectedIndex].ToString().Split(new string[]{"$01"}, System.StringSplitOptions.None)[2];
        }

        return lc_result_;
    }

    string LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fget_Value()
    {
       return this.fget_Value() ;
    }

    /// <summary>
    /// Set current value.
    /// </summary>

    protected internal virtual void fset_Value( string  _value )
    {
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fset_Value( string  value )
    {
       this.fset_Value(value) ;
    }

    /// <summary>
    /// List of attribute fields.
    /// </summary>
    protected internal LorlaRel.RTL.TStringList  fget_Fields()
    {
        // Returns the stored list itself, so changes a caller makes to it show up in this widget.
        LorlaRel.RTL.TStringList lc_result_ = FFields;
        return lc_result_;
    }

    LorlaRel.RTL.TStringList LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fget_Fields()
    {
       return this.fget_Fields() ;
    }

    /// <summary>
    /// List of attribute fields.
    /// </summary>
    protected internal void fset_Fields( LorlaRel.RTL.TStringList  _value )
    {
         // Only the reference is replaced; doDestroy later frees whichever list is stored at that
         // time.
         FFields = _value;
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fset_Fields( LorlaRel.RTL.TStringList  value )
    {
       this.fset_Fields(value) ;
    }

    /// <summary>
    /// Event raised on combobox value change.
    /// </summary>
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  fget_OnChange()
    {
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent lc_result_ = FOnChange;
        return lc_result_;
    }

    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fget_OnChange()
    {
       return this.fget_OnChange() ;
    }

    /// <summary>
    /// Event raised on combobox value change.
    /// </summary>
    protected internal void fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  _value )
    {
         // Stored without wrapping, so fget_OnChange returns the same delegate that was set.
         FOnChange = _value;
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlCustomComboBox.fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent  value )
    {
       this.fset_OnChange(value) ;
    }

  #endregion PVL

  #region meta

    // MetaClass
    public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
    {
      /// <summary>
      /// Single shared instance, reached through GetMetaClass.
      /// </summary>
      public new static readonly DRAROVEL_PvlCustomComboBoxWinForms.MetaClass Instance = new DRAROVEL_PvlCustomComboBoxWinForms.MetaClass();

      // Protected constructor
      protected internal MetaClass(
      )
      {
      }


      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_PvlCustomComboBoxWinForms) ;
      }

      public override object @new(
                                  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
                                  ,LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
                                  )
      {
        // The class is abstract, so creation through this metaclass throws; derived metaclasses
        // provide a working @new.
        throw new System.Exception( "abstract method" );
      }
    }

  #endregion meta

  /// <inheritdoc/>
  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
  {
    // Returns the shared singleton for the abstract combo box base.
    return DRAROVEL_PvlCustomComboBoxWinForms.MetaClass.Instance ;
  }
}
}
