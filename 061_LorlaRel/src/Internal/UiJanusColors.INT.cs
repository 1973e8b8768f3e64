/*
 * Three owner-drawn Windows Forms controls for picking colors: a round hue and saturation wheel, a
 * horizontal slider whose gradient follows a given color, and a grid of fixed color cells. Each
 * control renders its picture once into a cached bitmap on first paint (prepareWheel,
 * prepareGradient, preparePalette). The wheel and slider then copy that bitmap into a second
 * buffer bitmap and draw their marker on top before putting it on screen. Mouse handlers move the
 * marker or pick a color, call Invalidate, and raise OnChange through a changeHandler delegate
 * that is combined by hand. The wheel derives its Color from the marker position and a 1530-entry
 * hue table built in its constructor, the slider stores a clamped 0..1 Value, and the palette
 * keeps the color of the last clicked pixel.
 */
namespace Internal
{
  /// <summary>
  /// ColorWheel.
  /// </summary>
  [System.ComponentModel.ToolboxItem( false )]
  internal class ColorWheel : System.Windows.Forms.Control
  {
    /// <summary>
    /// Filled by buildColorMap with 1530 entries; AKsx, WKsN and JKse receive the red, green and
    /// blue bytes of each step, and colorFromAngle indexes it by angle.
    /// </summary>
    internal gUv[] colorMap;
    /// <summary>
    /// Set once prepareWheel has built wheelBitmap and bufferBitmap; OnPaint builds them only while
    /// this is false.
    /// </summary>
    internal bool wheelReady;
    /// <summary>
    /// Holds the rendered wheel without a marker; bufferBitmap is redrawn on each paint as this
    /// image plus the marker.
    /// </summary>
    internal System.Drawing.Bitmap wheelBitmap;
    internal System.Drawing.Bitmap bufferBitmap;
    /// <summary>
    /// Marker centre in client pixels and the only input getColor uses; drawMarker reads (0,0) as
    /// not yet positioned.
    /// </summary>
    internal int markerX;
    internal int markerY;
    /// <summary>
    /// True between a mouse-down inside the wheel and the next mouse-up, so moves only count during
    /// a drag that began on the wheel.
    /// </summary>
    internal bool tracking;
    internal LorlaRel.RENNORIX.DRAROVEL_Color currentColor;
    /// <summary>
    /// Multicast delegate behind OnChange; null while nobody is subscribed.
    /// </summary>
    internal System.EventHandler changeHandler;

    /// <summary>
    /// Converts the marker position back to a color. The offset from the centre gives an angle,
    /// which picks a hue from colorMap, and a distance divided by the radius (Width-14)/2, clamped
    /// to 1, which scales how far each channel falls from 255. Example for 214x214: radius 100,
    /// marker (187,107) gives f=80, e=0, distance 0.8 and angle 0, so map entry 765 = (0,255,255)
    /// and the result is (255,51,51). At the centre every channel is 255.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Color getColor()
    {
      ColorWheel h = this ;
      gUv a ;
      double b = ( ( h.Width - 14 ) / 2.0 ), c = ( ( h.Height - 14 ) / 2.0 );
      // e is the vertical offset with up positive, because screen y grows downward; f is the
      // horizontal offset. The ±7 terms are there because the centre equals radius plus the
      // 7-pixel margin.
      double e = ( ( c ) - ( markerY ) + 7 ), f = ( ( markerX ) - ( b ) - 7 );
      a = h.colorFromAngle( LorlaRel.RTL.__Global.ArcTan2( e, f ) ) ;
      double i = ( LorlaRel.RTL.__Global.Sqrt( f * f + e * e ) / b ) ;
      // The clamp keeps each channel at or above 0 even when the marker lies beyond the rim, so
      // the byte casts stay in range.
      if ( i > 1.0 )
        i = 1.0 ;
      LorlaRel.RENNORIX.DRAROVEL_Color j ;
      j = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB( (byte)( LorlaRel.RTL.__Global.RoundS( ( 255 - i * a.AKsx ) ) ), (byte)( LorlaRel.RTL.__Global.RoundS( ( 255 - i * a.WKsN ) ) ), (byte)( LorlaRel.RTL.__Global.RoundS( ( 255 - i * a.JKse ) ) ) ) ;
      return j ;
    }

    /// <summary>
    /// Places the marker from the color's HSV form. The first ToHSV output is taken as a fraction
    /// of a full turn and the second as a fraction of the radius. The third is not read. Example
    /// for a 214-wide control: outputs (0.25, 1) give angle π/2, so markerX = 107 and markerY = 107
    /// - 100 = 7, the top of the wheel. It repaints but raises no OnChange.
    /// </summary>
    internal void setColor( LorlaRel.RENNORIX.DRAROVEL_Color a )
    {
      ColorWheel h = this ;
      double b = 0.0 ;
      double c = 0.0 ;
      double d = 0.0 ;
      a.ToHSV( ref b,
               ref c,
               ref d ) ;
      double e = ( 2 * LorlaRel.RTL.__Global.Pi * b ) ;
      double g, i ;
      double j = ( c * LorlaRel.RTL.__Global.Sin( e ) ) ;
      i = ( c * LorlaRel.RTL.__Global.Cos( e ) ) ;
      g = ( ( h.Width - 14 ) / 2.0 ) ;
      markerX = (int)( LorlaRel.RTL.__Global.RoundS( ( i * g + h.Width / 2.0 ) ) ) ;
      markerY = (int)( LorlaRel.RTL.__Global.RoundS( ( h.Height / 2.0 - j * g ) ) ) ;
      h.Invalidate() ;
    }

    /// <summary>
    /// Fills colorMap with fully saturated colors along the edges of the RGB cube. Starting at
    /// (255,0,0), six phases each change one channel by 1 per entry: green up, red down, blue up,
    /// green down, red up, blue down. seq advances when that channel reaches its limit, so each
    /// phase spans 255 entries. Entry 255 is (255,255,0), 510 is (0,255,0), 765 is (0,255,255),
    /// 1020 is (0,0,255) and 1275 is (255,0,255).
    /// </summary>
    internal void buildColorMap()
    {
      int i ;
      {
        ColorWheel.ColorStep step ;
        step = new ColorWheel.ColorStep();
        int count;
        count = 1530 ;
        // Array.Resize allocates the array when colorMap is still null.
        System.Array.Resize<gUv> ( ref colorMap, count);
        step.seq = 0 ;
        step.r = 255 ;
        step.g = 0 ;
        step.b = 0 ;
        colorMap[ 0 ].AKsx = step.r ;
        colorMap[ 0 ].WKsN = step.g ;
        colorMap[ 0 ].JKse = step.b ;
        // Only entries 1..1529 are generated, and the last phase ends with blue at 1. One more
        // step would reach (255,0,0), which entry 0 already holds, so the table wraps around
        // without repeating a color.
        count = 1529 ;
        i = 1 ;
        if ( i <= count )
        {
          // Raised to 1530 because the do-while tests after each pass, so the last index written
          // is 1529.
          count++;
          do
          {
            switch ( step.seq )
            {
              case 0 :
                {
                  incGreen( ref step ) ;
                  break ;
                }

              case 1 :
                {
                  decRed( ref step ) ;
                  break ;
                }

              case 2 :
                {
                  incBlue( ref step ) ;
                  break ;
                }

              case 3 :
                {
                  decGreen( ref step ) ;
                  break ;
                }

              case 4 :
                {
                  incRed( ref step ) ;
                  break ;
                }

              case 5 :
                {
                  decBlue( ref step ) ;
                  break ;
                }
            }
            colorMap[ i ].AKsx = step.r ;
            colorMap[ i ].WKsN = step.g ;
            colorMap[ i ].JKse = step.b ;
            i++;
          }while(i!=count);
        }
      }
    }

    /// <summary>
    /// Maps an angle in -π..π linearly onto colorMap: n = floor((p+π)/(2π)·1530), so -π gives entry
    /// 0 and 0 gives entry 765. p = π would give 1530, one past the end, and wraps to entry 0, the
    /// same color as -π.
    /// </summary>
    internal gUv colorFromAngle(
    double p
    )
    {
      ColorWheel h = this ;
      gUv r ;
      int n ;
      n = LorlaRel.RTL.__Global.FloorS((
          ( p + LorlaRel.RTL.__Global.Pi ) / ( 2 * LorlaRel.RTL.__Global.Pi ) * 1530.0 ));
      if ( n < 1530 )
        r = h.colorMap[ n ] ;
      else
        r = h.colorMap[ 0 ] ;
      return r ;
    }

    /// <summary>
    /// Mouse hit test that returns true when the point lies within the wheel circle. It uses the
    /// same centre and radius as prepareWheel, with the radius rounded to an integer. Both offsets
    /// are divided by the width-based radius c. Example for 214x214: (207,107) is at distance
    /// 100/100 = 1 and counts as inside, while (208,107) does not.
    /// </summary>
    internal bool isInsideWheel(
    int a,
    int b
    )
    {
      ColorWheel h = this ;
      int c, d, e, f ;
      double g ;
      bool l = true ;
      c = (int)( LorlaRel.RTL.__Global.RoundS( ( ( ( h.Width - 14 ) / 2.0 ) ) ) ) ;
      d = (int)( LorlaRel.RTL.__Global.RoundS( ( ( ( h.Height - 14 ) / 2.0 ) ) ) ) ;
      f = ( ( d ) - ( b ) + 7 ) ;
      e = ( ( a ) - ( c ) - 7 ) ;
      g = ( LorlaRel.RTL.__Global.Sqrt( e * e + f * f ) / c ) ;
      if ( g > 1.0 )
      {
        l = false ;
      }
      return l ;
    }

    /// <summary>
    /// Renders the wheel into a 24-bit bitmap the size of the control, using the same formula as
    /// getColor, so a pixel's shown color matches what getColor returns at that spot. It runs from
    /// OnPaint, so the bitmaps take the control's size at first paint. It also allocates
    /// bufferBitmap, which drawMarker needs.
    /// </summary>
    internal void prepareWheel()
    {
      ColorWheel h = this ;
      int c, d, e, f ;
      int kx, ky ;
      double g, n ;
      gUv i ;
      System.IntPtr row ;
      h.wheelBitmap = new System.Drawing.Bitmap( h.Width, h.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
      {
        System.Drawing.Graphics gr;
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.wheelBitmap ) ));
        // Pixels outside the circle and inside the 7-pixel margin are never written afterwards, so
        // they keep BackColor.
        gr.Clear( h.BackColor ) ;
        gr.Dispose();
      }
      c = (int)( LorlaRel.RTL.__Global.RoundS( ( ( ( h.Width - 14 ) / 2.0 ) ) ) ) ;
      d = (int)( LorlaRel.RTL.__Global.RoundS( ( ( ( h.Height - 14 ) / 2.0 ) ) ) ) ;
      System.Drawing.Imaging.BitmapData m ;
      // LockBits exposes the raw pixel rows; the finally block unlocks them even if a write
      // throws.
      m = h.wheelBitmap.LockBits( new System.Drawing.Rectangle( 0, 0, h.Width, h.Height ), System.Drawing.Imaging.ImageLockMode.ReadWrite, h.wheelBitmap.PixelFormat ) ;
      try
      {
        int lastY;
        // Rows 7..Height-8 are scanned. lastY is raised by one so the do-while stops after the
        // last row, and a control under 15 pixels tall skips the scan.
        lastY = ( (h.wheelBitmap.Height - 7 ) - 1 );
        f = 7;
        if ( f <= lastY )
        {
          lastY++;
          do
          {
            // Rows are Stride bytes apart, and GDI+ pads rows, so Stride can exceed 3·Width.
            row = m.Scan0 + ( f ) * m.Stride ;
            ky = ( ( d ) - ( f ) + 7 ) ;
            {
              int lastX;
              lastX = ( (h.wheelBitmap.Width - 7 ) - 1 );
              e = 7;
              if ( e <= lastX )
              {
                lastX++;
                do
                {
                  kx = ( ( e ) - ( c ) - 7 ) ;
                  g = ( LorlaRel.RTL.__Global.Sqrt( kx * kx + ky * ky ) / c ) ;
                  // Points beyond the radius are left as background.
                  if ( g > 1.0 )
                  {
                  }
                  else
                  {
                    n = LorlaRel.RTL.__Global.ArcTan2( (double)( ky ), (double)( kx ) ) ;
                    i = h.colorFromAngle( n ) ;
                    // Format24bppRgb stores blue, green and red in that order, so JKse goes to
                    // offset 0 and AKsx to offset 2. Each channel is 255 minus distance times the
                    // map value: white at the centre, 255 minus the map entry at the rim.
                    System.Runtime.InteropServices.Marshal.WriteByte( row, 3 * e, (byte)( 255 - LorlaRel.RTL.__Global.RoundS( ( g * i.JKse ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( row, 3 * e + 1, (byte)( 255 - LorlaRel.RTL.__Global.RoundS( ( g * i.WKsN ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( row, 3 * e + 2, (byte)( 255 - LorlaRel.RTL.__Global.RoundS( ( g * i.AKsx ) ) ) ) ;
                  }
                  e++;
                }while(e!=lastX);
              }
            }
            f++;
          }while(f!=lastY);
        }
      }
      finally { h.wheelBitmap.UnlockBits( m ) ;}
      // Same size as the wheel; drawMarker overwrites it completely on every paint.
      h.bufferBitmap = new System.Drawing.Bitmap( h.Width, h.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
      h.wheelReady = true ;
    }

    /// <summary>
    /// Copies wheelBitmap into bufferBitmap and draws a crosshair at the marker. It has four arms
    /// of three one-pixel lines, black with a white core, running 2 to 6 pixels from the centre so
    /// the selected pixel itself stays uncovered. Both bitmaps come from prepareWheel, which
    /// OnPaint runs first.
    /// </summary>
    internal void drawMarker()
    {
      ColorWheel h = this ;
      {
        System.Drawing.Graphics gr;
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.bufferBitmap ) ));
        try
        {
          gr.DrawImage( (System.Drawing.Image)( h.wheelBitmap ), 0, 0 ) ;
          {
            System.Drawing.Pen blackPen;
            blackPen = (new System.Drawing.Pen( System.Drawing.Color.Black ));
            try
            {
              System.Drawing.Pen whitePen;
              whitePen = (new System.Drawing.Pen( System.Drawing.Color.White ));
              try
              {
                // (0,0) is read as no position yet and replaced by the control centre. Mouse input
                // cannot produce it, because that corner lies outside the wheel.
                if ( ( ( h.markerX == 0 ) )
                  && ( ( h.markerY == 0 ) )
                )
                {
                  h.markerX = (int)( LorlaRel.RTL.__Global.RoundS( ( ( h.Width / 2.0 ) ) ) ) ;
                  h.markerY = (int)( LorlaRel.RTL.__Global.RoundS( ( ( h.Height / 2.0 ) ) ) ) ;
                }
                gr.DrawLine( blackPen, ( ( h.markerX ) - 1 ), ( ( h.markerY ) - 2 ), ( ( h.markerX ) - 1 ), ( ( h.markerY ) - 6 ) ) ;
                gr.DrawLine( blackPen, h.markerX, ( ( h.markerY ) - 2 ), h.markerX, ( ( h.markerY ) - 6 ) ) ;
                gr.DrawLine( whitePen, h.markerX, ( ( h.markerY ) - 3 ), h.markerX, ( ( h.markerY ) - 5 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) + 1 ), ( ( h.markerY ) - 2 ), ( ( h.markerX ) + 1 ), ( ( h.markerY ) - 6 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) - 1 ), ( ( h.markerY ) + 2 ), ( ( h.markerX ) - 1 ), ( ( h.markerY ) + 6 ) ) ;
                gr.DrawLine( blackPen, h.markerX, ( ( h.markerY ) + 2 ), h.markerX, ( ( h.markerY ) + 6 ) ) ;
                gr.DrawLine( whitePen, h.markerX, ( ( h.markerY ) + 3 ), h.markerX, ( ( h.markerY ) + 5 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) + 1 ), ( ( h.markerY ) + 2 ), ( ( h.markerX ) + 1 ), ( ( h.markerY ) + 6 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) - 2 ), ( ( h.markerY ) - 1 ), ( ( h.markerX ) - 6 ), ( ( h.markerY ) - 1 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) - 2 ), h.markerY, ( ( h.markerX ) - 6 ), h.markerY ) ;
                gr.DrawLine( whitePen, ( ( h.markerX ) - 3 ), h.markerY, ( ( h.markerX ) - 5 ), h.markerY ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) - 2 ), ( ( h.markerY ) + 1 ), ( ( h.markerX ) - 6 ), ( ( h.markerY ) + 1 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) + 2 ), ( ( h.markerY ) - 1 ), ( ( h.markerX ) + 6 ), ( ( h.markerY ) - 1 ) ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) + 2 ), h.markerY, ( ( h.markerX ) + 6 ), h.markerY ) ;
                gr.DrawLine( whitePen, ( ( h.markerX ) + 3 ), h.markerY, ( ( h.markerX ) + 5 ), h.markerY ) ;
                gr.DrawLine( blackPen, ( ( h.markerX ) + 2 ), ( ( h.markerY ) + 1 ), ( ( h.markerX ) + 6 ), ( ( h.markerY ) + 1 ) ) ;
              }
              finally { whitePen.Dispose();}
            }
            finally { blackPen.Dispose();}
          }
        }
        finally {gr.Dispose();}
      }
    }

    /// <summary>
    /// Raises OnChange with empty EventArgs; Color already reflects the new marker position when
    /// handlers run.
    /// </summary>
    internal void doChange()
    {
      ColorWheel h = this ;
      if ( h.changeHandler != null )
        h.changeHandler.Invoke( this, new System.EventArgs() ) ;
    }

    /// <summary>
    /// Clicks outside the circle are ignored and start no drag. Inside, the marker jumps to the
    /// pointer, OnChange fires and tracking begins.
    /// </summary>
    protected override void OnMouseDown(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      ColorWheel h = this ;
      if ( !h.isInsideWheel( e.X, e.Y ) )
        return ;
      h.markerX = e.X ;
      h.markerY = e.Y ;
      h.Invalidate() ;
      h.doChange() ;
      h.tracking = true ;
    }

    /// <summary>
    /// Moves only count during a drag. Points outside the circle are skipped, which leaves the
    /// marker at the last inside position instead of pinning it to the rim, and each accepted move
    /// raises OnChange.
    /// </summary>
    protected override void OnMouseMove(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      ColorWheel h = this ;
      if ( !h.tracking )
        return ;
      if ( !h.isInsideWheel( e.X, e.Y ) )
        return ;
      h.markerX = e.X ;
      h.markerY = e.Y ;
      h.Invalidate() ;
      h.doChange() ;
    }

    /// <summary>
    /// A release outside the circle just ends the drag with no final event. Inside, the marker
    /// moves to the release point and OnChange fires after tracking is cleared.
    /// </summary>
    protected override void OnMouseUp(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      ColorWheel h = this ;
      if ( !h.tracking )
        return ;
      if ( !h.isInsideWheel( e.X, e.Y ) )
      {
        h.tracking = false ;
        return ;
      }
      h.markerX = e.X ;
      h.markerY = e.Y ;
      h.Invalidate() ;
      h.tracking = false ;
      h.doChange() ;
    }

    /// <summary>
    /// The first paint builds the wheel bitmaps. Every paint then redraws the marker into
    /// bufferBitmap and copies the finished image in one DrawImage.
    /// </summary>
    protected override void OnPaint(
    System.Windows.Forms.PaintEventArgs e
    )
    {
      ColorWheel h = this ;
      if ( !h.wheelReady )
        h.prepareWheel() ;
      h.drawMarker() ;
      e.Graphics.DrawImage( (System.Drawing.Image)( h.bufferBitmap ), 0, 0 ) ;
    }

    /// <summary>
    /// Standard constructor.
    /// </summary>
    public ColorWheel()
    {
      NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD();
      Lnx.NKhY();
      {

        // buildColorMap must run before any paint or Color read, because colorFromAngle indexes
        // colorMap. The marker starts at the centre of the control's size at construction time.
        DoubleBuffered = true;
        currentColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
        markerX = (int)( LorlaRel.RTL.__Global.RoundS( ( Width / 2.0 ) ) );
        markerY = (int)( LorlaRel.RTL.__Global.RoundS( ( Height / 2.0 ) ) );
        buildColorMap();
        wheelReady = false;
        tracking = false;
      }
    }

    /// <summary>
    /// Looks up a color map entry from the wheel index.
    /// </summary>
    /// <param name="index">
    /// hue (0..360) from the wheel
    /// </param>
    /// <returns>
    /// color
    /// </returns>
    public gUv GetColor(
      double index
      )
{
      ColorWheel d = this ;
      double b;

      // Converts degrees to the -π..π angle colorFromAngle expects, angle = 2π·index/360 - π, so 0
      // maps to entry 0 and 180 to entry 765; 360 is folded to 0. Example: 90 gives -π/2 and n =
      // floor(382.5) = 382, in the red-falling phase, which is (128,255,0). The raw map entry is
      // returned, not the 255-minus value the wheel displays.
      if ( index == 360.0 )
        b = 0.0           ;
      else
        b = index         ;

      gUv c ;
      c = d.colorFromAngle( ( 2 * LorlaRel.RTL.__Global.Pi * ( b ) /
          ( 360 ) - LorlaRel.RTL.__Global.Pi ) ) ;
      return c ;
    }

    /// <summary>
    /// Color.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {

      // Recomputed from the marker on every read; the currentColor field takes no part.
      get {
        ColorWheel h = this ;
        return h.getColor() ;
      }

      set {
        ColorWheel h = this ;
        h.setColor( value ) ;
      }
    }

    /// <summary>
    /// OnChange event.
    /// </summary>
    public event System.EventHandler OnChange
    {
      add
      {
        // Subscriptions accumulate in changeHandler; removing the last handler leaves it null,
        // which doChange checks before invoking.
        changeHandler = System.Delegate.Combine( changeHandler, value ) as System.EventHandler;
      }
      remove
      {
        changeHandler = System.Delegate.Remove( changeHandler, value ) as System.EventHandler;
      }
    }
    /// <summary>
    /// State carried through buildColorMap: the current r, g and b bytes and seq, the phase (0..5)
    /// that decides which channel changes next.
    /// </summary>
    internal struct ColorStep
    {
      public byte g ;
      public int seq ;
      public byte r ;
      public byte b ;
    }

    /// <summary>
    /// Phase 0 raises green to 255. Each step helper changes one channel by 1 and increments seq
    /// when that channel hits its end value, handing over to the next phase, so the byte never
    /// wraps.
    /// </summary>
    internal static void incGreen(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.g = (byte)( ( _res.g + 1 ) ) ;
      if ( _res.g == 255 )
        _res.seq = _res.seq + 1 ;
    }

    /// <summary>
    /// Phase 1: red falls from 255 to 0 while green stays at 255, reaching pure green at entry 510.
    /// </summary>
    internal static void decRed(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.r = (byte)( ( _res.r - 1 ) ) ;
      if ( _res.r == 0 )
        _res.seq = _res.seq + 1 ;
    }

    /// <summary>
    /// Phase 2: blue rises to 255, reaching (0,255,255) at entry 765.
    /// </summary>
    internal static void incBlue(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.b = (byte)( ( _res.b + 1 ) ) ;
      if ( _res.b == 255 )
        _res.seq = _res.seq + 1 ;
    }

    /// <summary>
    /// Phase 3: green falls to 0, reaching (0,0,255) at entry 1020.
    /// </summary>
    internal static void decGreen(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.g = (byte)( ( _res.g - 1 ) ) ;
      if ( _res.g == 0 )
        _res.seq = _res.seq + 1 ;
    }

    /// <summary>
    /// Phase 4: red rises to 255, reaching (255,0,255) at entry 1275.
    /// </summary>
    internal static void incRed(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.r = (byte)( ( _res.r + 1 ) ) ;
      if ( _res.r == 255 )
        _res.seq = _res.seq + 1 ;
    }

    /// <summary>
    /// Phase 5: blue falls, but buildColorMap stops with blue at 1, so this phase never moves seq
    /// on to 6.
    /// </summary>
    internal static void decBlue(
      ref  ColorWheel.ColorStep   _res
    )
{
      _res.b = (byte)( ( _res.b - 1 ) ) ;
      if ( _res.b == 0 )
        _res.seq = _res.seq + 1 ;
    }
  }

  /// <summary>
  /// Slider.
  /// </summary>
  [System.ComponentModel.ToolboxItem( false )]
  internal class ColorSlider : System.Windows.Forms.Control
  {
    /// <summary>
    /// Cleared by setColor so the next paint runs prepareGradient.
    /// </summary>
    protected internal bool prepared;
    /// <summary>
    /// Cached background picture; bufferBitmap is rebuilt from it plus the marker on each paint.
    /// </summary>
    protected internal System.Drawing.Bitmap gradientBitmap;
    protected internal System.Drawing.Bitmap bufferBitmap;
    /// <summary>
    /// Pixel column of the marker, within 4..Width-5 when set by the mouse or setValue.
    /// </summary>
    protected internal int markerX;
    protected internal bool tracking;
    protected internal double currentValue;
    protected internal LorlaRel.RENNORIX.DRAROVEL_Color currentColor;
    /// <summary>
    /// Chooses the checkerboard ramp of drawAlphaGradient instead of the black-to-color ramp.
    /// </summary>
    protected internal bool alphaMode;
    protected internal System.EventHandler changeHandler;

    protected internal double getValue()
    {
      double r = currentValue ;
      return r ;
    }

    /// <summary>
    /// Clamps to 0..1 and moves the marker with markerX = round(v·(Width-9) + 4). Example with
    /// Width 108: 0 gives 4, 1 gives 103 and 0.25 gives 28.75, so 29. It raises no OnChange.
    /// </summary>
    protected internal void setValue(
    double v
    )
    {
      ColorSlider h = this ;
      if ( v > 1.0 )
        currentValue = 1.0 ;
      else
      if ( v < 0.0 )
        currentValue = 0.0 ;
      else
        currentValue = v ;
      markerX = (int)( LorlaRel.RTL.__Global.RoundS( ( currentValue * ( ( h.Width - 8 ) - 1 ) + 4 ) ) ) ;
      h.Invalidate() ;
    }

    protected internal LorlaRel.RENNORIX.DRAROVEL_Color getColor()
    {
      LorlaRel.RENNORIX.DRAROVEL_Color r = currentColor ;
      return r ;
    }

    /// <summary>
    /// Stores the color and clears prepared, because both gradients are drawn from currentColor;
    /// the marker and Value stay put.
    /// </summary>
    protected internal void setColor(
    LorlaRel.RENNORIX.DRAROVEL_Color v
    )
    {
      ColorSlider h = this ;
      currentColor = v ;
      prepared = false ;
      h.Invalidate() ;
    }

    protected internal bool getAlpha()
    {
      bool r = alphaMode ;
      return r ;
    }

    /// <summary>
    /// Only stores the flag and leaves prepared unchanged, so the ramp style switches at the next
    /// rebuild, for example after Color is set.
    /// </summary>
    protected internal void setAlpha(
    bool v
    )
    {
      alphaMode = v;
    }

    /// <summary>
    /// Accepts columns 4..Width-5, the range setValue maps 0..1 onto, so a Value computed from the
    /// mouse stays within 0..1. The y coordinate is not tested.
    /// </summary>
    protected internal bool isInsideSlider(
    int x,
    int y
    )
    {
      ColorSlider h = this ;
      bool r = true ;
      if ( x < 4 )
        r = false ;
      else
      if ( x > ( h.Width - 4 ) - 1 )
        r = false ;
      return r ;
    }

    /// <summary>
    /// Redraws bufferBitmap as the gradient plus a marker. The marker is a nine-point polygon five
    /// pixels wide (markerX-2..markerX+2) spanning the full height with cut corners, filled white
    /// and outlined black; p[0] repeats p[8].
    /// </summary>
    protected internal void drawMarker()
    {
      ColorSlider h = this ;
      {
        System.Drawing.Graphics gr;
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.bufferBitmap ) ));
        try
        {
          gr.DrawImage( (System.Drawing.Image)( h.gradientBitmap ), 0, 0 ) ;
          {
            System.Drawing.Pen blackPen;
            blackPen = (new System.Drawing.Pen( System.Drawing.Color.Black ));
            try
            {
              System.Drawing.Brush whiteBrush;
              whiteBrush = (new System.Drawing.SolidBrush( System.Drawing.Color.White ));
              try
              {
                System.Drawing.Point[] p ;
                p = new System.Drawing.Point[ 9 ] ;
                p[ 1 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) - 2 ), 1 ) ;
                p[ 2 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) - 2 ), ( ( h.Height ) - 2 ) ) ;
                p[ 3 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) - 1 ), ( ( h.Height ) - 1 ) ) ;
                p[ 4 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) + 1 ), ( ( h.Height ) - 1 ) ) ;
                p[ 5 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) + 2 ), ( ( h.Height ) - 2 ) ) ;
                p[ 6 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) + 2 ), 1 ) ;
                p[ 7 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) + 1 ), 0 ) ;
                p[ 8 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) - 1 ), 0 ) ;
                p[ 0 ] = LorlaRel.RTL.__Global.Point( ( ( h.markerX ) - 1 ), 0 ) ;
                gr.FillPolygon( whiteBrush, p ) ;
                gr.DrawPolygon( blackPen, p ) ;
              }
              finally { whiteBrush.Dispose();}
            }
            finally { blackPen.Dispose();}
          }
        }
        finally {gr.Dispose();}
      }
    }

    protected internal void doChange()
    {
      ColorSlider h = this ;
      if ( h.changeHandler != null )
        h.changeHandler.Invoke( this, new System.EventArgs() ) ;
    }

    /// <summary>
    /// Rebuilds both bitmaps at the current control size. The gradient bitmap is cleared to
    /// ButtonFace, which stays visible in the 4-pixel margin, then gets the alpha or color ramp,
    /// and bufferBitmap is recreated to match. Each old bitmap goes through FreeObject first.
    /// </summary>
    protected internal void prepareGradient()
    {
      ColorSlider h = this ;
      {
        System.Drawing.Graphics gr;
        {
          object old;
          old = h.gradientBitmap;
          LorlaRel.RTL.__Global.FreeObject( ref old ) ;
          h.gradientBitmap = (System.Drawing.Bitmap)(old);
        }
        h.gradientBitmap = new System.Drawing.Bitmap( h.Width, h.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.gradientBitmap ) ));
        gr.Clear( System.Drawing.SystemColors.ButtonFace ) ;
        gr.Dispose();
      }
      if ( h.Alpha )
        h.drawAlphaGradient() ;
      else
        h.drawColorGradient() ;
      {
        {
          object old;
          old = h.bufferBitmap;
          LorlaRel.RTL.__Global.FreeObject( ref old ) ;
          h.bufferBitmap = (System.Drawing.Bitmap)(old);
        }
        h.bufferBitmap = new System.Drawing.Bitmap( h.Width, h.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
      }
      h.prepared = true ;
    }

    /// <summary>
    /// Fills rows and columns from 4 to size-5 with a ramp from black to currentColor. Each channel
    /// is (x-4)/(Width-8) times the color's channel, written in blue, green, red order. Example
    /// with Width 108 and R = 200: column 54 gives 50/100·200 = 100, and the last column, 103,
    /// gives 198.
    /// </summary>
    protected internal void drawColorGradient()
    {
      ColorSlider z_this = this ;
      System.Drawing.Imaging.BitmapData data ;
      System.Drawing.Graphics gr;
      data = z_this.gradientBitmap.LockBits( new System.Drawing.Rectangle( 0, 0, z_this.Width, z_this.Height ), System.Drawing.Imaging.ImageLockMode.ReadWrite, z_this.gradientBitmap.PixelFormat ) ;
      try
      {
        System.IntPtr c;
        int x1, y1;
        int g = ( ( z_this.Height - 4 ) - 1 );
        y1 = 4;
        if ( y1 <= g )
        {
          g++;
          do
          {
            c = data.Scan0 + ( y1 ) * data.Stride ;
            int l = ( ( z_this.Width - 4 ) - 1 );
            x1 = 4;
            if ( x1 <= l )
            {
              l++;
              do
              {
                System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * x1, (byte)( LorlaRel.RTL.__Global.RoundS( ( (double)( x1 - 4 ) / ( z_this.Width - 8 ) * this.currentColor.B ) ) ) ) ;
                System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * x1 + 1, (byte)( LorlaRel.RTL.__Global.RoundS( ( (double)( x1 - 4 ) / ( z_this.Width - 8 ) * this.currentColor.G ) ) ) ) ;
                System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * x1 + 2, (byte)( LorlaRel.RTL.__Global.RoundS( ( (double)( x1 - 4 ) / ( z_this.Width - 8 ) * this.currentColor.R ) ) ) ) ;
                x1++;
              }while(x1!=l);
            }
            y1++;
          }while(y1!=g);
        }
      }
      finally { z_this.gradientBitmap.UnlockBits( data ) ;}
      {
        // The black frame starts at (3,3), one pixel outside the filled area.
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( z_this.gradientBitmap ) ));
        try
        {
          {
            System.Drawing.Pen blackPen;
            blackPen = (new System.Drawing.Pen( System.Drawing.Color.Black ));
            try
            {
              gr.DrawRectangle( blackPen, 3, 3, ( (z_this.Width - 4 + 1 )  - 3 ), ( (z_this.Height - 4 + 1 ) - 3 - 1 ) ) ;
            }
            finally { blackPen.Dispose();}
          }
        }
        finally {gr.Dispose();}
      }
    }

    /// <summary>
    /// Draws a ramp from a checkerboard to currentColor. Here x1 walks rows and y1 walks columns.
    /// The squares are 8 pixels, alternating white (255) and light gray (192), and each channel is
    /// d·color + (1-d)·square with d = (column-4)/(Width-8). Example with Width 108: column 29 on
    /// gray with R = 200 gives d = 0.25 and 0.25·200 + 0.75·192 = 194.
    /// </summary>
    protected internal void drawAlphaGradient()
    {
      ColorSlider h = this ;
      System.Drawing.Imaging.BitmapData data ;
      System.Drawing.Graphics gr;
      System.IntPtr c;
      int x1, y1;
      double d;
      bool f, l;
      byte i = h.currentColor.R ;
      byte g = h.currentColor.G ;
      byte k = h.currentColor.B ;
      l = false ;
      data = h.gradientBitmap.LockBits( new System.Drawing.Rectangle( 0, 0, h.Width, h.Height ), System.Drawing.Imaging.ImageLockMode.ReadWrite, h.gradientBitmap.PixelFormat ) ;
      try
      {
        int lastY;
        lastY = ( (h.Height - 4 ) - 1 );
        x1 = 4;
        if ( x1 <= lastY )
        {
          lastY++;
          do
          {
            // l flips every 8 rows starting at row 4, and each row's f starts from l and flips
            // every 8 columns. The top-left square therefore comes out white, and neighbours
            // alternate in both directions.
            if ( ( x1 - 4 ) % 8 == 0 )
              l = !l ;
            f = l ;
            c = data.Scan0 + ( x1 ) * data.Stride ;
            {
              int lastX;
              lastX = ( (h.Width - 4 ) - 1 );
              y1 = 4;
              if ( y1 <= lastX )
              {
                lastX++;
                do
                {
                  if ( ( y1 - 4 ) % 8 == 0 )
                    f = !f ;
                  d = (double)( y1 - 4 ) / ( h.Width - 8 ) ;
                  if ( f )
                  {
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * k + ( 1 - d ) * 192 ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1 + 1, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * g + ( 1 - d ) * 192 ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1 + 2, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * i + ( 1 - d ) * 192 ) ) ) ) ;
                  }
                  else
                  {
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * k + ( 1 - d ) * 255 ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1 + 1, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * g + ( 1 - d ) * 255 ) ) ) ) ;
                    System.Runtime.InteropServices.Marshal.WriteByte( c, 3 * y1 + 2, (byte)( LorlaRel.RTL.__Global.RoundS( ( d * i + ( 1 - d ) * 255 ) ) ) ) ;
                  }
                  y1++;
                }while(y1!=lastX);
              }
            }
            x1++;
          }while(x1!=lastY);
        }
      }
      finally { h.gradientBitmap.UnlockBits( data ) ;}
      {
        gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.gradientBitmap ) ));
        try
        {
          {
            System.Drawing.Pen blackPen;
            blackPen = (new System.Drawing.Pen( System.Drawing.Color.Black ));
            try
            {
              gr.DrawRectangle( blackPen, 3, 3, ( (h.Width - 4 + 1 )  - 3 ), ( (h.Height - 4 + 1 ) - 3 - 1 ) ) ;
            }
            finally { blackPen.Dispose();}
          }
        }
        finally {gr.Dispose();}
      }
    }

    /// <inheritdoc />
    protected override void OnMouseDown(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      // The marker jumps to the pointer, and Value becomes (x-4)/(Width-9), the inverse of
      // setValue, so column 4 gives 0 and Width-5 gives 1. OnChange then fires and tracking
      // begins.
      ColorSlider h = this ;
      if ( !h.isInsideSlider( e.X, e.Y ) )
        return ;
      h.markerX = e.X ;
      h.currentValue = (double)( h.markerX - 4 ) / ( ( h.Width - 8 ) - 1 ) ;
      h.Invalidate() ;
      h.doChange() ;
      h.tracking = true ;
    }

    /// <inheritdoc />
    protected override void OnMouseMove(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      // During a drag, moves outside the allowed columns are ignored, leaving the marker at its
      // last valid column.
      ColorSlider h = this ;
      if ( !h.tracking )
        return ;
      if ( !h.isInsideSlider( e.X, e.Y ) )
        return ;
      h.markerX = e.X ;
      h.currentValue = (double)( h.markerX - 4 ) / ( ( h.Width - 8 ) - 1 ) ;
      h.Invalidate() ;
      h.doChange() ;
    }

    /// <inheritdoc />
    protected override void OnMouseUp(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      // A release outside the columns ends the drag without an event. Otherwise OnChange fires
      // before tracking is cleared, so handlers still see the drag as active.
      ColorSlider h = this ;
      if ( !h.tracking )
        return ;
      if ( !h.isInsideSlider( e.X, e.Y ) )
      {
        h.tracking = false ;
        return ;
      }
      h.markerX = e.X ;
      h.currentValue = (double)( h.markerX - 4 ) / ( ( h.Width - 8 ) - 1 ) ;
      h.Invalidate() ;
      h.doChange() ;
      h.tracking = false ;
    }

    /// <inheritdoc />
    protected override void OnPaint(
    System.Windows.Forms.PaintEventArgs e
    )
    {
      // Rebuilds the gradient when prepared is false, which happens on the first paint or after
      // Color changes, then composites the marker and copies the buffer.
      ColorSlider h = this ;
      if ( !h.prepared )
        h.prepareGradient() ;
      h.drawMarker() ;
      e.Graphics.DrawImage( (System.Drawing.Image)( h.bufferBitmap ), 0, 0 ) ;
    }

    /// <summary>
    /// Standard constructor.
    /// </summary>
    public ColorSlider()
    {
      NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD();
      Lnx.NKhY();
      {

        // Column 4 is the marker position for Value 0, the default of currentValue.
        DoubleBuffered = true;
        markerX = 4;
        currentColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
        alphaMode = false;
        prepared = false;
      }
    }

    /// <summary>
    /// Value.
    /// </summary>
    public double Value
    {

      get {
        ColorSlider h = this ;
        return h.getValue() ;
      }

      set {
        ColorSlider h = this ;
        h.setValue( value ) ;
      }
    }

    /// <summary>
    /// Color.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {

      get {
        ColorSlider h = this ;
        return h.getColor() ;
      }

      set {
        ColorSlider h = this ;
        h.setColor( value ) ;
      }
    }

    /// <summary>
    /// Alpha.
    /// </summary>
    public bool Alpha
    {

      get {
        ColorSlider h = this ;
        return h.getAlpha() ;
      }

      set {
        ColorSlider h = this ;
        h.setAlpha( value ) ;
      }
    }

    /// <summary>
    /// OnChange event.
    /// </summary>
    public event System.EventHandler OnChange
    {
      add
      {
        changeHandler = System.Delegate.Combine( changeHandler, value ) as System.EventHandler;
      }
      remove
      {
        changeHandler = System.Delegate.Remove( changeHandler, value ) as System.EventHandler;
      }
    }
  }

  /// <summary>
  /// Panel with color pallet.
  /// </summary>
  [System.ComponentModel.ToolboxItem( false )]
  internal class ColorPalette : System.Windows.Forms.Control
  {
    /// <summary>
    /// Colors in display order, laid out top to bottom and then column by column.
    /// </summary>
    internal LorlaRel.RTL.TList< LorlaRel.RENNORIX.DRAROVEL_Color >  colors;
    internal bool prepared;
    /// <summary>
    /// Created on the first preparePalette at the size the control had then, and reused for both
    /// drawing and hit testing.
    /// </summary>
    internal System.Drawing.Bitmap paletteBitmap;
    /// <summary>
    /// Default 16x16 from the constructor; SetSize changes these values.
    /// </summary>
    internal int cellWidth;
    internal int cellHeight;
    internal LorlaRel.RENNORIX.DRAROVEL_Color selectedColor;
    internal System.EventHandler changeHandler;

    internal LorlaRel.RENNORIX.DRAROVEL_Color getColor()
    {
      LorlaRel.RENNORIX.DRAROVEL_Color r ;
      r = selectedColor ;
      return r ;
    }

    /// <summary>
    /// Hit test by pixel color. A point counts as on a cell when it lies inside paletteBitmap and
    /// its pixel differs in any channel from SystemColors.ButtonFace, the background color. Outline
    /// pixels count too. paletteBitmap exists only after the first paint.
    /// </summary>
    internal bool isOnCell(
    int aX,
    int aY
    )
    {
      ColorPalette h = this ;
      System.Drawing.Color color;
      bool r = true ;
      if ( ( aX < 0 ) || ( aY < 0 ) || ( aX >= h.paletteBitmap.Width ) || ( aY >= h.paletteBitmap.Height ) )
        return false ;
      color = h.paletteBitmap.GetPixel( aX, aY ) ;
      if ( !( ( ( ( color.A == System.Drawing.SystemColors.ButtonFace.A )
          && ( color.R == System.Drawing.SystemColors.ButtonFace.R ) )
          && ( color.G ==
          System.Drawing.SystemColors.ButtonFace.G ) )
          && ( color.B ==
          System.Drawing.SystemColors.ButtonFace.B )
            )
        )
      {
        return r;
      }
      r = false ;
      return r ;
    }

    /// <summary>
    /// Draws each color as a filled cell with a black outline. Cells stack downward with a 5-pixel
    /// gap, and a new column starts cellWidth+5 further across when a cell's bottom would pass
    /// Height. Example with 16-pixel cells and Height 60: cells go at y = 0, 21 and 42, and the
    /// fourth moves to x = 21, y = 0.
    /// </summary>
    internal void preparePalette()
    {
      int col, row, x, y, l;
      ColorPalette h = this ;
      // Created only when missing, so the bitmap keeps the size of its first build.
      if ( h.paletteBitmap == null )
        h.paletteBitmap = new System.Drawing.Bitmap( h.Width, h.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
      {
        System.Drawing.Graphics gr = (System.Drawing.Graphics.FromImage( (System.Drawing.Image)( h.paletteBitmap ) ));
        try
        {
          gr.Clear( System.Drawing.SystemColors.ButtonFace ) ;
          col = 0 ;
          row = 0 ;
          int last = ( h.colors.Count - (  1 )  );
          l = 0;
          if ( l <= last )
          {
            last++;
            do
            {
              y = row * ( h.cellHeight + 5 ) ;
              if ( y + h.cellHeight > h.Height )
              {
                col = col + h.cellWidth + 5 ;
                row = 0 ;
                y = 0 ;
              }
              // With a right-to-left parent, columns are mirrored from the right edge. The -1
              // keeps the outline inside the bitmap, because DrawRectangle draws it one pixel
              // wider than cellWidth. Parent must be set when this runs.
              if ( h.Parent.RightToLeft == System.Windows.Forms.RightToLeft.Yes )
                x = h.Width - col - h.cellWidth - 1 ;
              else
                x = col ;
              {
                System.Drawing.SolidBrush cellBrush;
                cellBrush = (new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( (int)(h.colors[ l ].R ), (int)(h.colors[ l ].G ), (int)(h.colors[ l ].B ) ) ));
                try
                {
                  gr.FillRectangle( cellBrush, new System.Drawing.Rectangle( x, y, h.cellWidth, h.cellHeight ) ) ;
                }
                finally { cellBrush.Dispose();}
              }
              {
                System.Drawing.Pen blackPen;
                blackPen = (new System.Drawing.Pen( System.Drawing.Color.Black ));
                try
                {
                  gr.DrawRectangle( blackPen, new System.Drawing.Rectangle( x, y, h.cellWidth, h.cellHeight ) ) ;
                }
                finally { blackPen.Dispose();}
              }
              // Incremented after any column switch, so the next cell goes below the one just
              // drawn.
              row++;
              l++;
            }while(l!=last);
          }
        }
        finally {gr.Dispose();}
      }
      h.prepared = true ;
    }

    /// <inheritdoc />
    protected override void OnMouseUp(
    System.Windows.Forms.MouseEventArgs e
    )
    {
      // Fires on release, with no press tracking. The selection is the pixel under the pointer, so
      // clicking a cell's black outline picks black.
      ColorPalette h = this ;
      if ( !h.isOnCell( e.X, e.Y ) )
        return ;
      System.Drawing.Color c ;
      c = h.paletteBitmap.GetPixel( e.X, e.Y ) ;
      h.selectedColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB( c.R, c.G, c.B ) ;
      if ( h.changeHandler != null )
        h.changeHandler.Invoke( this, new System.EventArgs() ) ;
    }

    /// <inheritdoc />
    protected override void OnPaint(
    System.Windows.Forms.PaintEventArgs e
    )
    {
      ColorPalette h = this ;
      if ( !h.prepared )
        h.preparePalette() ;
      e.Graphics.DrawImage( (System.Drawing.Image)( h.paletteBitmap ), 0, 0 ) ;
    }

    /// <summary>
    /// Standard constructor.
    /// </summary>
    public ColorPalette()
    {
      NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD();
      Lnx.NKhY();
      {

        // The list starts empty, so until AddColor is called a paint only shows ButtonFace.
        DoubleBuffered = true;
        cellWidth = 16;
        cellHeight = 16;
        colors = new LorlaRel.RTL.TList< LorlaRel.RENNORIX.DRAROVEL_Color > ();
      }
    }

    /// <summary>
    /// Set size.
    /// </summary>
    /// <param name="width">width of color cell</param>
    /// <param name="height">height of color cell</param>
    public void SetSize(
      int width,
      int height
    )
    {
      // Only stores the size and leaves prepared as is, so the new cell size applies at the next
      // rebuild, for example after AddColor.
      cellWidth = width ;
      cellHeight = height ;
    }

    /// <summary>
    /// Add a color.
    /// </summary>
    /// <param name="color">color</param>
    public void AddColor(
      LorlaRel.RENNORIX.DRAROVEL_Color color
    )
    {
      // Clearing prepared makes the next paint redraw every cell, including the new one.
      colors.Add( color ) ;
      prepared = false ;
    }

    /// <summary>
    /// Clear.
    /// </summary>
    public void Clear()
    {
      // Empties the list but leaves prepared set, so the current image stays until a later
      // AddColor forces a rebuild.
      colors.Clear() ;
    }

    /// <summary>
    /// Color.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color
    {

      // Returns the color picked by the last mouse-up on a cell.
      get {
        ColorPalette h = this ;
        return h.getColor() ;
      }
    }

    /// <summary>
    /// OnChange event.
    /// </summary>
    public event System.EventHandler OnChange
    {
      add
      {
        changeHandler = System.Delegate.Combine( changeHandler, value ) as System.EventHandler;
      }
      remove
      {
        changeHandler = System.Delegate.Remove( changeHandler, value ) as System.EventHandler;
      }
    }
  }

}
