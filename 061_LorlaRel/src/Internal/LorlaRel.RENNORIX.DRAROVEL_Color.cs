/*
 * Two owner-drawn WinForms controls for picking colors. ColorSlider maps a double in [0,1] to a
 * thumb position over a gradient. The gradient runs from black to the current color or, with Alpha
 * set, from a gray-and-white checkerboard to that color. It is painted once into a cached
 * background bitmap, which each paint copies onto a canvas before drawing the thumb; mouse down,
 * move and up update the value and raise Change. ColorSelector lays added colors out as bordered
 * swatches in columns. On mouse up over a swatch it takes the clicked pixel as the selected color
 * and raises Change; both controls rebuild their bitmap on the next paint only after their ready
 * flag is cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Annotations;


namespace Internal{
  //----------------------------------------------------------------------------
  // slider_winform component
  //----------------------------------------------------------------------------
  [ToolboxItem( false )]
  internal class ColorSlider : System.Windows.Forms.Control {
    #region Private
    /// <summary>
    /// True once prepareBackground has built both bitmaps; setColor clears it so the next OnPaint
    /// rebuilds them.
    /// </summary>
    protected bool          FReady      ;
    /// <summary>
    /// Holds the gradient and frame without the thumb, so the thumb is never stamped into it and
    /// can move freely.
    /// </summary>
    protected System.Drawing.Bitmap FBackground ;
    protected System.Drawing.Bitmap FCanvas     ;
    /// <summary>
    /// Thumb center in pixels; 4 is the left end of the track, as set in the constructor.
    /// </summary>
    protected int           FPosition   ;
    /// <summary>
    /// Set by a mouse down inside the track and cleared on mouse up; mouse movement changes the
    /// value only while it is set.
    /// </summary>
    protected bool          FTracking   ;
    /// <summary>
    /// Slider value, kept in [0,1] by setValue and by the in-range checks on mouse input.
    /// </summary>
    protected double        FValue      ;
    protected LorlaRel.RENNORIX.DRAROVEL_Color
                            FColor      ;
    protected bool          FAlpha      ;
    protected System.EventHandler
                            FOnChange   ;
    #endregion
    #region Protected
    protected internal double getValue(
       ) {
      double Result; Result = FValue;
      return Result;
    }
    protected internal void setValue(
       double _value
    ) {
      // Out-of-range input is clamped rather than rejected, so 1.7 becomes 1 and -0.2 becomes 0.
      if( _value > 1 ) FValue = 1 ; else
      if( _value < 0 ) FValue = 0 ; else
                    FValue = _value ;

      // Maps the value onto the track between x=4 and x=Width-5. Example: Width 109 and value 0.5
      // give 0.5*100+4 = 54.
      FPosition = (int)LorlaRel.RTL.__Global.RoundS((FValue * (Width - 8 -1 )) + 4 ) ;

      Invalidate() ;
    }
    protected internal LorlaRel.RENNORIX.DRAROVEL_Color getColor(
       ) {
      LorlaRel.RENNORIX.DRAROVEL_Color Result; Result = FColor;
      return Result;
    }
    protected internal void setColor(
       LorlaRel.RENNORIX.DRAROVEL_Color _color
    ) {
      // Only marks the bitmaps stale; the gradient is rebuilt at the next paint, not here.
      FColor = _color ;
      FReady = false ;
      Invalidate() ;
    }
    protected internal bool getAlpha(
       ) {
      bool Result; Result = FAlpha;
      return Result;
    }
    protected internal void setAlpha(
       bool _value
    ) {
      // Only stores the flag; prepareBackground reads it through Alpha the next time it builds the
      // background.
      FAlpha = _value ;
    }
    protected internal bool isInRange(
       int _x ,
       int _y
    ) {
      // Only the horizontal coordinate is tested: with a 4-pixel margin on each side, x from 4 to
      // Width-5 counts as inside.
      bool Result; Result = true;
      if ((_x < 4) || (_x > Width - 4 - 1)) Result = false ;
      return Result;
    }
    protected internal void drawSlider(
       ) {
      System.Drawing.Graphics mga   ;
      System.Drawing.Pen msp   ;
      System.Drawing.Brush msb   ;
      System.Drawing.Point[] sa     ;

      // Draws on FCanvas rather than the screen: first the stored background, then the thumb, and
      // OnPaint copies the result out.
      mga = System.Drawing.Graphics.FromImage( FCanvas );
        try {
      mga.DrawImage( FBackground, 0, 0 );
      msp = new System.Drawing.Pen( System.Drawing.Color.Black );
      msb = new System.Drawing.SolidBrush ( System.Drawing.Color.White );

      // Closed outline of the thumb, 5 pixels wide around FPosition and as tall as the control,
      // with each corner cut by one pixel; the last point repeats the first.
      sa = new System.Drawing.Point[] {
                  LorlaRel.RTL.__Global.Point(FPosition - 1, 0),
                  LorlaRel.RTL.__Global.Point(FPosition - 2, 1),
                  LorlaRel.RTL.__Global.Point(FPosition - 2, Height - 2),
                  LorlaRel.RTL.__Global.Point(FPosition - 1, Height - 1),
                  LorlaRel.RTL.__Global.Point(FPosition + 1, Height - 1),
                  LorlaRel.RTL.__Global.Point(FPosition + 2, Height - 2),
                  LorlaRel.RTL.__Global.Point(FPosition + 2, 1),
                  LorlaRel.RTL.__Global.Point(FPosition + 1, 0),
                  LorlaRel.RTL.__Global.Point(FPosition - 1, 0)
      };
      mga.FillPolygon( msb , sa );
      mga.DrawPolygon( msp , sa );
      msp.Dispose() ;
        } finally {
      mga.Dispose() ;
        }
    }
    protected internal void doChange(
       ) {
      // Raised with this control as sender after every mouse-driven change; setValue does not
      // raise it.
      if( FOnChange != null ) FOnChange( this, new System.EventArgs() ) ;
    }
    protected internal void prepareBackground(
       ) {
      System.Drawing.Graphics miw   ;
      object          mobj  ;

      // The old bitmap goes through FreeObject by an object reference before being replaced by one
      // at the current Width and Height.
      mobj = FBackground ;
      LorlaRel.RTL.__Global.FreeObject( ref mobj );
      FBackground = mobj as System.Drawing.Bitmap ;
      FBackground = new System.Drawing.Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
      miw = System.Drawing.Graphics.FromImage( FBackground );
      // ButtonFace fills the 4-pixel margin that the gradient loops never write.
      miw.Clear( System.Drawing.SystemColors.ButtonFace );
      miw.Dispose() ;
      // Runs only after FBackground exists at the current size, because both gradient methods lock
      // and write its pixels using Width and Height.
      if( Alpha )
        drawAlphaGradient() ;
      else
        drawColorGradient() ;

      mobj = FCanvas ;
      LorlaRel.RTL.__Global.FreeObject( ref mobj );
      FCanvas = mobj as System.Drawing.Bitmap ;
      FCanvas = new System.Drawing.Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb );

      FReady = true ;
    }
    /// <summary>
    /// Writes a horizontal ramp, from black at x=4 up to nearly FColor at x=Width-5, straight into
    /// the locked pixel data inside the 4-pixel margin, then frames it.
    /// </summary>
    protected internal void drawColorGradient(
       ) {
      System.Drawing.Imaging.BitmapData mbdd   ;
      nint     my    ;
      int             mix   ;
      int             miy   ;
      System.Drawing.Graphics mmrg  ;

      mbdd = FBackground.LockBits( new System.Drawing.Rectangle( 0, 0, Width, Height ), System.Drawing.Imaging.ImageLockMode.ReadWrite, FBackground.PixelFormat );
        try {

      for( miy = 4 ; miy <= Height - 4 - 1 ; miy++ ) {
        // A row starts at Scan0 plus the row index times Stride, which can be padded beyond
        // 3*Width bytes.
        my = (nint)mbdd.Scan0 + miy * mbdd.Stride;
        for( mix = 4 ; mix <= Width - 4 - 1 ; mix++ ) {
          // Format24bppRgb stores each pixel as three bytes in blue, green, red order, hence
          // offsets 3*x, +1 and +2. Example: Width 108 and R=200 give red 50/100*200 = 100 at
          // x=54.
          System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mix    , (byte)LorlaRel.RTL.__Global.RoundS(((double)(mix - 4) / (Width - 8)) * FColor.B));
          System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mix + 1, (byte)LorlaRel.RTL.__Global.RoundS(((double)(mix - 4) / (Width - 8)) * FColor.G));
          System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mix + 2, (byte)LorlaRel.RTL.__Global.RoundS(((double)(mix - 4) / (Width - 8)) * FColor.R));
        }
      }
        } finally {
      FBackground.UnlockBits( mbdd );
        }
      mmrg = System.Drawing.Graphics.FromImage( FBackground );
      // Black frame starting at (3,3), around the gradient area.
      mmrg.DrawRectangle( new System.Drawing.Pen(System.Drawing.Color.Black), 3, 3, Width - 4 + 1 - 3, Height - 4 + 1 - 3 - 1 );
      mmrg.Dispose() ;
    }
    /// <summary>
    /// Like drawColorGradient, but each pixel blends FColor over a checkerboard of 8-pixel squares
    /// alternating gray 192 and white 255, so the left end shows the checkerboard and the right end
    /// nearly the pure color.
    /// </summary>
    protected internal void drawAlphaGradient(
       ) {
      System.Drawing.Imaging.BitmapData mbdd   ;
      nint     my    ;
      double          msv   ;
      int             mlx   ;
      int             miy   ;
      System.Drawing.Graphics mmrg  ;
      bool            mr    ;
      bool            mfb   ;

      byte            mrc   ;
      byte            mgc   ;
      byte            mbc   ;

      mrc = FColor.R ;
      mgc = FColor.G ;
      mbc = FColor.B ;
      mfb = false ;
      mbdd = FBackground.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, FBackground.PixelFormat);
      try {

      for( miy = 4 ; miy <= Height - 4 - 1 ; miy++ ) {
        // mfb flips every 8 rows and seeds mr at each row start, while mr flips every 8 columns;
        // both flip at the first pixel, so the top-left square is white.
        if( ((miy - 4) % 8) == 0 ) mfb = !mfb ;
        mr = mfb ;
        my = (nint)mbdd.Scan0 + miy * mbdd.Stride;
        for( mlx = 4 ; mlx <= Width - 4 - 1 ; mlx++ ) {
          if( ((mlx - 4) % 8) == 0 ) mr = !mr ;

          // Blend weight is 0 at the left edge and (Width-9)/(Width-8) at the right. Example:
          // weight 0.25 on a white square with a channel of 0 gives 0.75*255 = 191.25 before
          // rounding.
          msv = (double)(mlx - 4) / (Width - 8) ;
          if( mr ) {
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx    , (byte)LorlaRel.RTL.__Global.RoundS(msv * mbc + (1 - msv) * 192));
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx + 1, (byte)LorlaRel.RTL.__Global.RoundS(msv * mgc + (1 - msv) * 192));
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx + 2, (byte)LorlaRel.RTL.__Global.RoundS(msv * mrc + (1 - msv) * 192));
          }
          else {
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx    , (byte)LorlaRel.RTL.__Global.RoundS(msv * mbc + (1 - msv) * 255));
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx + 1, (byte)LorlaRel.RTL.__Global.RoundS(msv * mgc + (1 - msv) * 255));
            System.Runtime.InteropServices.Marshal.WriteByte(my, 3 * mlx + 2, (byte)LorlaRel.RTL.__Global.RoundS(msv * mrc + (1 - msv) * 255));
          }
        }
      }
      } finally {
        FBackground.UnlockBits(mbdd);
      }
      mmrg = System.Drawing.Graphics.FromImage( FBackground );
      mmrg.DrawRectangle( new System.Drawing.Pen(System.Drawing.Color.Black), 3, 3, Width - 4 + 1 - 3, Height - 4 + 1 - 3 - 1 );
      mmrg.Dispose() ;
    }
    #endregion
    #region Public
    public double Value
    {
      get {
        return getValue();
      }
      set {
        setValue( value );
      }
    }
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {
      get {
        return getColor();
      }
      set {
        setColor( value );
      }
    }
    public bool Alpha
    {
      get {
        return getAlpha();
      }
      set {
        setAlpha( value );
      }
    }
    #endregion
    #region Events
    #region Public
    public event System.EventHandler Change {
      add    { FOnChange += value; }
      remove { FOnChange -= value; }
    }
    #endregion
    #endregion
    #region Overrides
    /// <summary>
    /// A click inside the track jumps the thumb to the pointer, raises Change and starts tracking;
    /// clicks in the margin are ignored.
    /// </summary>
    protected override void OnMouseDown(
       System.Windows.Forms.MouseEventArgs _e
    ) {
      if( !isInRange( _e.X, _e.Y ) ) return ;

      FPosition = _e.X;
      // Inverse of the mapping in setValue: x=4 gives 0 and x=Width-5 gives 1, e.g. x=54 with
      // Width 109 gives 50/100 = 0.5.
      FValue = (FPosition - 4) / (double)(Width - 8 - 1);

      Invalidate() ;
      doChange();
      FTracking = true;

    }
    protected override void OnMouseMove(
       System.Windows.Forms.MouseEventArgs _e
    ) {
       if(!FTracking ) return;
       // Moves over the margin are skipped and the last in-range value stays, so the value cannot
       // leave [0,1].
       if(!isInRange( _e.X, _e.Y ) ) return ;

       FPosition = _e.X;
       FValue = (FPosition - 4)/ (double)(Width - 8 - 1);
       Invalidate();
       doChange();
    }
    protected override void OnMouseUp(
       System.Windows.Forms.MouseEventArgs _e
    ) {
      if(!FTracking ) return ;
      // Releasing outside the track ends tracking but keeps the value from the last in-range move.
      if( !isInRange(_e.X, _e.Y ) ) { FTracking = false ; return ; }
      FPosition = _e.X ;
      FValue = (FPosition - 4)/ (double)(Width - 8 - 1) ;
      Invalidate();
      doChange() ;
      FTracking = false ;
    }
    protected override void OnPaint(
       System.Windows.Forms.PaintEventArgs _e
    ) {
      // The cached background is rebuilt only when flagged stale; otherwise only the thumb is
      // redrawn over a fresh copy of it.
      if(!FReady )
        prepareBackground( );
      drawSlider();
      _e.Graphics.DrawImage( FCanvas, 0, 0 );
    }
    #endregion
    public ColorSlider(){
      cc6.VTki();

      DoubleBuffered = true;
      // Starts at the left end of the track, matching value 0.
      FPosition = 4;
      FColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
      FAlpha = false ;

      FReady = false ;
    }
  }

  //----------------------------------------------------------------------------
  // color selector_winform component
  //----------------------------------------------------------------------------
  [ToolboxItem( false )]
  internal class ColorSelector : System.Windows.Forms.Control {
    #region Private
    /// <summary>
    /// Colors in the order added; each becomes one swatch in prepareBitmap.
    /// </summary>
    private LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Color> FColors    ;
    private bool            FReady     ;
    private System.Drawing.Bitmap
                            FBitmap    ;
    /// <summary>
    /// Swatch size in pixels, 16 by default; swatches are separated by 5 pixels.
    /// </summary>
    private int             FBoxWidth  ;
    private int             FBoxHeight ;
    private LorlaRel.RENNORIX.DRAROVEL_Color
                            FColor     ;
    private System.EventHandler FOnChange;
    #endregion
    #region Internal
    internal LorlaRel.RENNORIX.DRAROVEL_Color getColor(
       ) {
      LorlaRel.RENNORIX.DRAROVEL_Color Result; Result = FColor;
      return Result;
    }
    internal bool isOnColor(
       int _x ,
       int _y
    ) {
      System.Drawing.Color mc;
      bool Result; Result = true;
      // A point outside the bitmap, or any point before the first paint has created it, hits
      // nothing.
      if( ( FBitmap == null ) ||
          ( _x < 0 ) || ( _y < 0 ) ||
          ( _x >= FBitmap.Width ) || ( _y >= FBitmap.Height )
        )
        return false ;
      mc = FBitmap.GetPixel( _x, _y );
      // A pixel equal to ButtonFace is the background between swatches, so a swatch of exactly
      // that color also counts as background, while the black outline counts as a color.
      if( (mc.A == System.Drawing.SystemColors.ButtonFace.A) &&
          (mc.R == System.Drawing.SystemColors.ButtonFace.R) &&
          (mc.G == System.Drawing.SystemColors.ButtonFace.G) &&
          (mc.B == System.Drawing.SystemColors.ButtonFace.B)
         )
        Result = false ;
      return Result;
    }
    internal void prepareBitmap(
       ) {
      System.Drawing.Graphics mgr   ;
      int             mx    ;
      int             my    ;
      int             mi    ;
      int             mpy   ;
      int             mpx   ;
      System.Drawing.Brush mcbr  ;
      System.Drawing.Pen msp   ;

      // The bitmap is created once, at the size the control has at that moment.
      if( FBitmap == null )
        FBitmap = new System.Drawing.Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
      
      mpy = 0;
      mpx = 0;
      mgr = System.Drawing.Graphics.FromImage( FBitmap );
        try {
      mgr.Clear( System.Drawing.SystemColors.ButtonFace );
      for( mi = 0; mi <= FColors.Count - 1; mi++ ) {
        // Boxes fill a column top to bottom: mpx counts boxes in the current column and mpy is the
        // column's left offset. Example: 16-pixel boxes and Height 50 put boxes at y=0 and 21; the
        // third would end at 58, so it starts a new column at x=21, y=0.
        my = mpx * (FBoxHeight + 5);
        if( my + FBoxHeight > Height ) {
          mpy = mpy + FBoxWidth + 5;
          mpx = 0;
          my = 0;
        }
        // Reads Parent, so the control must have a parent when it paints; with right-to-left
        // layout the columns start from the right edge.
        if( Parent.RightToLeft == System.Windows.Forms.RightToLeft.Yes )
          mx = Width - mpy - FBoxWidth - 1 ;
        else
          mx = mpy ;

        mcbr = new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( FColors[mi].R, FColors[mi].G, FColors[mi].B ) );
        mgr.FillRectangle( mcbr, new System.Drawing.Rectangle( mx, my, FBoxWidth, FBoxHeight ) ) ;
        msp = new System.Drawing.Pen( System.Drawing.Color.Black ) ;
        mgr.DrawRectangle( msp, new System.Drawing.Rectangle( mx, my, FBoxWidth, FBoxHeight ) ) ;
        mpx++ ;
      }
        } finally {
      mgr.   Dispose() ;
        }
      FReady = true ;
    }
    #endregion
    #region Overrides
    protected override void OnMouseUp(
       System.Windows.Forms.MouseEventArgs _e
    ) {
      System.Drawing.Color mc;
      if( !isOnColor( _e.X, _e.Y ) ) return ;
      // The selected color is read back from the bitmap pixel, so it carries only R, G and B.
      mc = FBitmap.GetPixel( _e.X, _e.Y );
      FColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB( mc.R, mc.G, mc.B );
      if( FOnChange != null ) FOnChange( this, new System.EventArgs() );
    }
    protected override void OnPaint(
       System.Windows.Forms.PaintEventArgs _e
    ) {
      if(!FReady )
        prepareBitmap() ;
      _e.Graphics.DrawImage( FBitmap, 0, 0 ) ;
    }
    #endregion
    #region Public
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {
      get {
        return getColor();
      }
    }
    #endregion
    #region Events
    #region Public
    public event System.EventHandler Change {
      add    { FOnChange += value; }
      remove { FOnChange -= value; }
    }
    #endregion
    #endregion
    public ColorSelector(){
      cc6.VTki();

      DoubleBuffered = true;
      FBoxWidth = 16;
      FBoxHeight = 16;
      FColors = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Color>() ;
    }
    #region public
    public void SetBoxSize(
       int _width ,
       int _height
    ) {
      // Used by the next prepareBitmap for both swatch size and column spacing.
      FBoxWidth = _width;
      FBoxHeight = _height;
    }
    public void AddColor(
       LorlaRel.RENNORIX.DRAROVEL_Color _clr
    ) {
      FColors.Add( _clr );
      // Marks the bitmap stale so the new swatch appears at the next paint.
      FReady = false ;
    }
    public void ClearColors() {
      FColors.Clear() ;
    }
    #endregion
  }
}
