/*
 * Implements three owner-drawn Windows Forms color pickers and an empty Button subclass. The wheel
 * builds a 1530-entry hue table in its constructor and renders a disc bitmap on first paint. Its
 * color comes from the marker position: the angle picks a table entry, and the distance from the
 * center scales that entry before it is subtracted from white. The slider draws a black-to-color
 * gradient, or a checkerboard blend in alpha mode, and maps the marker's x to a value from 0 to 1.
 * The swatches panel tiles its colors in columns and selects whichever color lies under the
 * released mouse. Each control caches a base bitmap, composes it with its marker into a second
 * buffer on every paint, and raises OnChange after mouse input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
  /// <include file='CommonDocs.xml' path='Codesnippets/Music/DLL_ToolboxItem/*'/>
  [ToolboxItem(false)]
  internal class DRAROVEL_ColorWheel : System.Windows.Forms.Control
  {
    /// <internal>
    /// Table of colors
    /// </internal>
    ColorWheelColor[] FColors;

    /// <internal>
    /// Wheel already drawn
    /// </internal>
    bool FDrawn;

    /// <internal>
    /// Wheel bitmap
    /// </internal>
    System.Drawing.Bitmap FBitmap;

    /// <internal>
    /// Buffer
    /// </internal>
    System.Drawing.Bitmap FBuffer;

    /// <internal>
    /// Marker position
    /// </internal>
    int FPosX;
    /// <summary>
    /// Marker center in client pixels; drawPosition treats (0,0) as unset and moves the marker to
    /// the control center.
    /// </summary>
    int FPosY;

    /// <internal>
    /// Mouse button pressed
    /// </internal>
    bool FMouseDown;

    DRAROVEL_Color FColor;

    /// <internal>
    /// Event handler
    /// </internal>
    System.EventHandler FOnChange;

    /// <summary>
    /// The wheel center is at ((Width-14)/2+7, (Height-14)/2+7), which leaves a 7-pixel margin. h
    /// is the upward offset and dist is the rightward offset. Example: Width=Height=114 gives
    /// rad=50 and center (57,57); a marker at (107,57) gives angle 0, table index 765 = (0,255,255)
    /// and b=1, so the result is (255,0,0).
    /// </summary>
    internal DRAROVEL_Color fget_Color()
    {
      DRAROVEL_ColorWheel self = this;
      ColorWheelColor ya_angl;

      // retrive angle
      double rad = (((double)Width - 14) / 2);
      double dist;
      double h = (((double)Height - 14) / 2) - (double)FPosY + 7;
      dist = (double)FPosX - rad - 7;
      ya_angl = angleToColor(LorlaRel.RTL.__Global.ArcTan2(h, dist));

      // retrive distance
      double b;
      // b is the distance as a fraction of the radius. At the center b=0, so every channel is 255
      // (white) whatever the hue.
      b = LorlaRel.RTL.__Global.Sqrt(dist * dist + h * h) / rad;
      // Clamping keeps 255 - b*entry within 0..255 when the marker lies past the rim.
      if (b > 1)
        b = 1;

      // retrive color
      DRAROVEL_Color oya_ret = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(
                       (byte)LorlaRel.RTL.__Global.RoundS(255 - b * (UInt32)(ya_angl.pg9j)),
                       (byte)LorlaRel.RTL.__Global.RoundS(255 - b * (UInt32)(ya_angl.Yg92)),
                       (byte)LorlaRel.RTL.__Global.RoundS(255 - b * (UInt32)(ya_angl.Og9P))
                       );
      return oya_ret;
    }

    /// <summary>
    /// Only hue and saturation place the marker. h is used as a fraction of a full turn and s as a
    /// fraction of the radius.
    /// </summary>
    internal void fset_Color(DRAROVEL_Color _value)
    {
      DRAROVEL_ColorWheel self = this;
      double h = 0, s = 0, l = 0;

      _value.ToHSV(ref h, ref s, ref l);

      double angl;
      double px, py, rad;

      // Example with Width=Height=114: h=0.25 and s=1 give angl=π/2, py=1 and px≈0, so the marker
      // lands at (57,7) on the top rim.
      angl = 2 * Math.PI * (h);

      py = s * LorlaRel.RTL.__Global.Sin(angl);
      px = s * LorlaRel.RTL.__Global.Cos(angl);

      rad = (((double)Width - 14) / 2);

      FPosX = (int)LorlaRel.RTL.__Global.RoundS((px * rad + (double)Width / 2));
      // Screen y grows downward, so the sine term is subtracted from the center.
      FPosY = (int)LorlaRel.RTL.__Global.RoundS((double)Height / 2 - py * rad);

      self.Invalidate();
    }
    /// <internal>
    /// Preset colors
    /// </internal>
    internal void prepareColors()
    {
      int k, i;
      T_colorStep step = new T_colorStep();

      // Six ramps of 255 steps each: g up, r down, b up, g down, r up, b down.
      int Cnt = 1530;


      // Array.Resize allocates the array when FColors is still null. This must run before any call
      // to angleToColor.
      System.Array.Resize(ref FColors, Cnt);

      // The table starts at pure red (255,0,0).
      step.seq = 0;
      step.r = (byte)255;
      step.g = (byte)0;
      step.b = (byte)0;
      FColors[0].pg9j = step.r;
      FColors[0].Yg92 = step.g;
      FColors[0].Og9P = step.b;


      k = Cnt - 1;
      // Each step moves one channel by 1. The helper bumps seq when that channel reaches its end,
      // so the next step switches channel. Traced: entry 255 is (255,255,0), 510 is (0,255,0), 765
      // is (0,255,255), and 1529 is (255,0,1), which sits next to entry 0 around the circle.
      for (i = 1; i <= k; i++)
      {
        switch (step.seq)
        {
          case 0: { incGreen(ref step); break; }	/* g++ */
          case 1: { decRed(ref step); break; }	/* r-- */
          case 2: { incBlue(ref step); break; }	/* b++ */
          case 3: { decGreen(ref step); break; }	/* g-- */
          case 4: { incRed(ref step); break; }	/* r++ */
          case 5: { decBlue(ref step); break; }	/* b-- */
          default: break;
        }
        FColors[i].pg9j = step.r;
        FColors[i].Yg92 = step.g;
        FColors[i].Og9P = step.b;
      }
    }

    /// <internal>
    /// retrieve color RGB from angle
    /// </internal>
    internal ColorWheelColor angleToColor(double angl)
    {
      // Maps an angle in -π..π onto 0..1530. Examples: -π gives 0, 0 gives 765, and π gives 1530,
      // which the guard below wraps to entry 0.
      int n = LorlaRel.RTL.__Global.FloorS((((double)Math.PI + angl) / (2 * (double)Math.PI)) * (double)1530);

      ColorWheelColor ret;
      if (n < 1530)
        ret = FColors[n];
      else
        ret = FColors[0];

      return ret;
    }

    /// <internal>
    /// point in colors?
    /// </internal>
    internal bool isInWheel(int _x, int _y)
    {
      DRAROVEL_ColorWheel self = this;
      int wid;
      int hei;
      int x;
      int y;
      double d;

      bool ret = true;

      // Uses the same geometry as drawWheel, with a radius rounded to whole pixels. A point is
      // inside when its distance divided by that radius is at most 1.
      wid = (int)LorlaRel.RTL.__Global.RoundS(((double)Width - 14) / 2);
      hei = (int)LorlaRel.RTL.__Global.RoundS(((double)Height - 14) / 2);
      y = hei - _y + 7;
      x = _x - wid - 7;
      d = System.Math.Sqrt(x * x + y * y) / (double)wid;
      if (d > 1) ret = false;

      return ret;
    }
    /// <internal>
    /// Draw color circle
    /// </internal>
    internal void drawWheel()
    {
      DRAROVEL_ColorWheel self = this;
      int x;
      int y;
      int wid;
      int hei;
      double dist;
      ColorWheelColor angl;
      System.Drawing.Imaging.BitmapData bmd;
      IntPtr ptr;

      // The bitmap is cleared to BackColor, so pixels outside the disc keep the control's
      // background.
      FBitmap = new System.Drawing.Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBitmap);
      g.Clear(BackColor);
      g.Dispose();

      wid = (int)LorlaRel.RTL.__Global.RoundS(((double)Width - 14) / 2);
      hei = (int)LorlaRel.RTL.__Global.RoundS(((double)Height - 14) / 2);

      // LockBits gives direct access to the pixel memory. UnlockBits in the finally block releases
      // it even if a write throws.
      bmd = FBitmap.LockBits(new System.Drawing.Rectangle(0, 0, self.Width, self.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, FBitmap.PixelFormat);
      try
      {
        // Rows and columns skip the 7-pixel margin on every side.
        for (int j = 7; j <= (int)FBitmap.Height - 7 - 1; j++)
        {
          // Stride is the byte length of one row, which may include padding, so each row start is
          // computed from it.
          ptr = bmd.Scan0 + j * bmd.Stride;
          y = hei - j + 7;
          for (int i = 7; i <= (int)FBitmap.Width - 7 - 1; i++)
          {
            x = i - wid - 7;
            // Pixels whose normalized distance exceeds 1 lie outside the disc and are left at
            // BackColor.
            dist = System.Math.Sqrt(x * x + y * y) / (double)wid;
            if (dist > 1) continue;
            angl = self.angleToColor(System.Math.Atan2(y, x));
            // Format24bppRgb stores each pixel as blue, green, red, so offset 3*i takes the blue
            // term. The formula matches fget_Color, so the pixel under the marker shows about the
            // returned color.
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * (UInt32)(angl.Og9P))));
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 1, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * (UInt32)(angl.Yg92))));
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 2, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * (UInt32)(angl.pg9j))));
          }
        }
      }
      finally
      {
        FBitmap.UnlockBits(bmd);
      }

      // The buffer has the same size as the wheel bitmap; drawPosition copies the wheel into it
      // and then adds the marker.
      FBuffer = new System.Drawing.Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

      // After this, OnPaint reuses FBitmap instead of rebuilding the disc.
      FDrawn = true;

    }
    /// <internal>
    /// Show position
    /// </internal>
    internal void drawPosition()
    {
      DRAROVEL_ColorWheel self = this;
      // The marker is drawn on a copy in FBuffer, so FBitmap stays clean for the next paint.
      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBuffer);
      try
      {
        g.DrawImage(FBitmap, 0, 0);

        System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
        System.Drawing.Pen whitePen = new System.Drawing.Pen(System.Drawing.Color.White);

        // Guards against an unset position by falling back to the control center.
        if ((FPosX == 0) && (FPosY == 0))
        {
          FPosX = (int)LorlaRel.RTL.__Global.RoundS((double)self.Width / 2);
          FPosY = (int)LorlaRel.RTL.__Global.RoundS((double)self.Height / 2);
        }

        // Four crosshair arms, each running from 2 to 6 pixels off the center. Each arm is three
        // black lines with a shorter white core, so it shows on both light and dark areas.
        g.DrawLine(blackPen, FPosX - 1, FPosY - 2, FPosX - 1, FPosY - 6);
        g.DrawLine(blackPen, FPosX - 0, FPosY - 2, FPosX - 0, FPosY - 6);
        g.DrawLine(whitePen, FPosX - 0, FPosY - 3, FPosX - 0, FPosY - 5);
        g.DrawLine(blackPen, FPosX + 1, FPosY - 2, FPosX + 1, FPosY - 6);

        g.DrawLine(blackPen, FPosX - 1, FPosY + 2, FPosX - 1, FPosY + 6);
        g.DrawLine(blackPen, FPosX - 0, FPosY + 2, FPosX - 0, FPosY + 6);
        g.DrawLine(whitePen, FPosX - 0, FPosY + 3, FPosX - 0, FPosY + 5);
        g.DrawLine(blackPen, FPosX + 1, FPosY + 2, FPosX + 1, FPosY + 6);

        g.DrawLine(blackPen, FPosX - 2, FPosY - 1, FPosX - 6, FPosY - 1);
        g.DrawLine(blackPen, FPosX - 2, FPosY - 0, FPosX - 6, FPosY - 0);
        g.DrawLine(whitePen, FPosX - 3, FPosY - 0, FPosX - 5, FPosY - 0);
        g.DrawLine(blackPen, FPosX - 2, FPosY + 1, FPosX - 6, FPosY + 1);

        g.DrawLine(blackPen, FPosX + 2, FPosY - 1, FPosX + 6, FPosY - 1);
        g.DrawLine(blackPen, FPosX + 2, FPosY - 0, FPosX + 6, FPosY - 0);
        g.DrawLine(whitePen, FPosX + 3, FPosY - 0, FPosX + 5, FPosY - 0);
        g.DrawLine(blackPen, FPosX + 2, FPosY + 1, FPosX + 6, FPosY + 1);

        blackPen.Dispose();
        whitePen.Dispose();
      }
      finally
      {
        g.Dispose();
      }
    }

    /// <internal>
    /// Raise OnChange event
    /// </internal>
    internal void raiseChange()
    {
      // Raised only when at least one handler is attached.
      if (FOnChange != null)
        FOnChange(this, new System.EventArgs());
    }

    /// <inheritdoc/>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      DRAROVEL_ColorWheel self = this;
      // A press outside the disc is ignored and does not start a drag.
      if (!self.isInWheel(e.X, e.Y))
        return;

      FPosX = e.X;
      FPosY = e.Y;
      self.Invalidate();
      self.raiseChange();

      // Setting this flag lets OnMouseMove and OnMouseUp track the drag.
      FMouseDown = true;
    }

    /// <inheritdoc/>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      DRAROVEL_ColorWheel self = this;
      // Moves count only while a button is held down after a press inside the disc.
      if (!FMouseDown)
        return;

      // Points outside the disc are skipped, so the marker stays at the last inside position.
      if (!self.isInWheel(e.X, e.Y))
        return;

      FPosX = e.X;
      FPosY = e.Y;
      self.Invalidate();
      self.raiseChange();
    }

    /// <inheritdoc/>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      DRAROVEL_ColorWheel self = this;
      if (!FMouseDown)
        return;

      // A release outside the disc ends the drag without moving the marker or raising OnChange.
      if (!self.isInWheel(e.X, e.Y))
      {
        FMouseDown = false;
        return;
      }

      FPosX = e.X;
      FPosY = e.Y;
      self.Invalidate();

      FMouseDown = false;

      // The flag is cleared before handlers run, so they see the drag as finished.
      self.raiseChange();
    }

    /// <inheritdoc/>
    protected override void OnPaint(PaintEventArgs e)
    {
      DRAROVEL_ColorWheel self = this;
      // The disc is built lazily on first paint, once Width and Height are known.
      if (!FDrawn)
        self.drawWheel();

      self.drawPosition();
      e.Graphics.DrawImage(FBuffer, 0, 0);
    }

    /// <summary>
    /// Standard constructor
    /// </summary>
    public DRAROVEL_ColorWheel()
    {
      // DoubleBuffered reduces flicker, because every paint redraws the full buffer.
      DoubleBuffered = true;
      FColor = DRAROVEL_Color.White;

      FPosX = (int)LorlaRel.RTL.__Global.RoundS((double)Width / 2);
      FPosY = (int)LorlaRel.RTL.__Global.RoundS((double)Height / 2);
      // The hue table must exist before painting or any color query, because both index FColors.
      prepareColors();
      FDrawn = false;
      FMouseDown = false;
    }

    /// <summary>
    /// Return a color corresponding to an angle
    /// </summary>
    /// <param name="angle">angle in degrees</param>
    /// <returns>color from the table</returns>
    public ColorWheelColor ColorFromAngle(double angle)
    {
      DRAROVEL_ColorWheel self = this;
      double ang;
      // 360 degrees is mapped to 0, which gives the same table entry as 0 degrees.
      if (angle == 360)
        ang = 0;
      else
        ang = angle;
      // Subtracting π turns 0° into -π and so into index 0. The result is table entry
      // floor(angle/360*1530); for example 60° gives index 255 = (255,255,0). The raw entry is
      // returned, without the inversion applied on the disc.
      ColorWheelColor oya_ret = self.angleToColor((2 * Math.PI * (double)(ang) / 360) - (double)Math.PI);
      return oya_ret;
    }

    /// <summary>
    /// Selected color
    /// </summary>
    public DRAROVEL_Color Color { get { DRAROVEL_ColorWheel self = this; return self.fget_Color(); } set { DRAROVEL_ColorWheel self = this; self.fset_Color(value); } }

    /// <summary>
    /// Fires on change event
    /// </summary>
    public event System.EventHandler OnChange
    {
      // Handlers are chained with Delegate.Combine; raiseChange invokes them all in order.
      add { FOnChange = System.Delegate.Combine(FOnChange, value) as System.EventHandler; }
      remove { FOnChange = System.Delegate.Remove(FOnChange, value) as System.EventHandler; }

    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void incGreen(ref T_colorStep _step)
    {
      // seq advances when the channel reaches 255, so each ramp takes exactly 255 steps before
      // prepareColors switches channel.
      _step.g++;
      if (_step.g == 255)
        _step.seq++;
    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void decRed(ref T_colorStep _step)
    {
      // seq advances when the channel reaches 0, which ends the falling ramp after 255 steps.
      _step.r--;
      if (_step.r == 0)
        _step.seq++;
    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void incBlue(ref T_colorStep _step)
    {
      // Same rule as incGreen, applied to blue.
      _step.b++;
      if (_step.b == 255)
        _step.seq++;
    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void decGreen(ref T_colorStep _step)
    {
      // Same rule as decRed, applied to green.
      _step.g--;
      if (_step.g == 0)
        _step.seq++;
    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void incRed(ref T_colorStep _step)
    {
      // Same rule as incGreen, applied to red.
      _step.r++;
      if (_step.r == 255)
        _step.seq++;
    }

    /// <internal>
    /// Take next color
    /// </internal>
    internal static void decBlue(ref T_colorStep _step)
    {
      // Same rule as decRed, applied to blue. In the 1530-entry table this ramp stops at b=1.
      _step.b--;
      if (_step.b == 0)
        _step.seq++;
    }

    /// <summary>
    /// Always returns a zero pointer; _index does not affect the result.
    /// </summary>
    internal static IntPtr emptyPointer(int _index)
    {
      IntPtr oya_ret = new IntPtr();
      return oya_ret;
    }

    /// <summary>
    /// Running state for prepareColors. seq selects the ramp (0..5), and r, g, b hold the current
    /// color.
    /// </summary>
    internal struct T_colorStep
    {
      public byte g;
      public int seq;
      public byte r;
      public byte b;
    } // T_colorStep

  } // DRAROVEL_ColorWheel
  /// <include file='CommonDocs.xml' path='Codesnippets/Music/DLL_ToolboxItem/*'/>
  [ToolboxItem(false)]
  internal class DRAROVEL_ColorSlider : System.Windows.Forms.Control
  {
    /// <summary>
    /// Slider already drawn
    /// </summary>
    protected bool FDrawn;

    /// <summary>
    /// Slider bitmap
    /// </summary>
    protected System.Drawing.Bitmap FBitmap;

    /// <summary>
    /// Buffer
    /// </summary>
    protected System.Drawing.Bitmap FBuffer;

    /// <summary>
    /// Marker position
    /// </summary>
    protected int FPosition;

    /// <summary>
    /// Mouse button pressed
    /// </summary>
    protected bool FMouseDown;

    /// <summary>
    /// Slider value
    /// </summary>
    protected double FValue;

    /// <summary>
    /// Slider color
    /// </summary>
    protected DRAROVEL_Color FColor;

    /// <summary>
    /// Alpha mode
    /// </summary>
    protected bool FAlpha;

    /// <summary>
    /// Event handler
    /// </summary>
    protected System.EventHandler FOnChange;

    protected internal double fget_Value()
    {
      double oya_ret = FValue;
      return oya_ret;
    }

    /// <summary>
    /// Clamps to 0..1, then maps the value to a pixel as value*(Width-9)+4. With Width=108, 0 gives
    /// x=4 and 1 gives x=103, the last x isInSlider accepts. Setting Value this way does not raise
    /// OnChange.
    /// </summary>
    protected internal void fset_Value(double _value)
    {
      DRAROVEL_ColorSlider self = this;
      if (_value > 1)
        FValue = 1;
      else if (_value < 0)
        FValue = 0;
      else
        FValue = _value;

      FPosition = (int)LorlaRel.RTL.__Global.RoundS(FValue * (self.Width - 8 - 1) + 4);
      self.Invalidate();
    }

    protected internal DRAROVEL_Color fget_Color()
    {
      DRAROVEL_Color oya_ret = FColor;
      return oya_ret;
    }

    /// <summary>
    /// Clearing FDrawn makes the next paint rebuild the gradient with the new color.
    /// </summary>
    protected internal void fset_Color(DRAROVEL_Color _value)
    {
      DRAROVEL_ColorSlider self = this;
      FColor = _value;
      FDrawn = false;
      self.Invalidate();
    }

    protected internal bool fget_Alpha()
    {
      bool ret = FAlpha;
      return ret;
    }

    /// <summary>
    /// Alpha is read only in drawSlider, so a change shows at the next rebuild, for example after
    /// Color is set.
    /// </summary>
    protected internal void fset_Alpha(bool _value)
    {
      FAlpha = _value;
    }

    /// <internal>
    /// point in slider?
    /// </internal>
    protected internal bool isInSlider(int _x, int _y)
    {
      DRAROVEL_ColorSlider self = this;
      bool ret = true;
      // Only x is checked, so valid positions are 4..Width-5 at any height. This range keeps the
      // derived value within 0..1.
      if ((_x < 4) || (_x > self.Width - 4 - 1))
        ret = false;

      return ret;
    }
    /// <internal>
    /// Show position
    /// </internal>
    protected internal void drawPosition()
    {
      DRAROVEL_ColorSlider self = this;
      // The handle is drawn on a copy of the slider bitmap, so the gradient itself is never
      // overwritten.
      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBuffer);
      try
      {
        g.DrawImage(FBitmap, 0, 0);

        System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
        System.Drawing.Brush whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
        // Nine points trace a 5-pixel-wide handle with clipped corners over the full control
        // height; the last point closes the outline.
        System.Drawing.Point[] points = new System.Drawing.Point[]{
          LorlaRel.RTL.__Global.Point(FPosition - 1, 0),
          LorlaRel.RTL.__Global.Point(FPosition - 2, 1),
          LorlaRel.RTL.__Global.Point(FPosition - 2, self.Height - 2),
          LorlaRel.RTL.__Global.Point(FPosition - 1, self.Height - 1),
          LorlaRel.RTL.__Global.Point(FPosition + 1, self.Height - 1),
          LorlaRel.RTL.__Global.Point(FPosition + 2, self.Height - 2),
          LorlaRel.RTL.__Global.Point(FPosition + 2, 1),
          LorlaRel.RTL.__Global.Point(FPosition + 1, 0),
          LorlaRel.RTL.__Global.Point(FPosition - 1, 0)
        };

        g.FillPolygon(whiteBrush, points);
        g.DrawPolygon(blackPen, points);

        blackPen.Dispose();
      }
      finally
      {
        g.Dispose();
      }
    }

    /// <internal>
    /// Raise OnChange event
    /// </internal>
    protected internal void raiseChange()
    {
      if (FOnChange != null)
        FOnChange(this, new System.EventArgs());
    }

    /// <internal>
    /// Draw slider
    /// </internal>
    protected internal void drawSlider()
    {
      DRAROVEL_ColorSlider self = this;

      // The old bitmap is passed through an object reference so FreeObject can release it before a
      // new one is allocated.
      object oGis = FBitmap;
      LorlaRel.RTL.__Global.FreeObject(ref oGis);
      FBitmap = (System.Drawing.Bitmap)oGis;

      FBitmap = new System.Drawing.Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBitmap);
      // Filling with ButtonFace leaves the 4-pixel margin in the system button color.
      g.Clear(System.Drawing.SystemColors.ButtonFace);
      g.Dispose();

      // Alpha picks a checkerboard blend; otherwise the plain color gradient is drawn.
      if (self.Alpha)
        self.drawAlphaSlider();
      else
        self.drawColorSlider();

      oGis = FBuffer;
      LorlaRel.RTL.__Global.FreeObject(ref oGis);
      FBuffer = (System.Drawing.Bitmap)oGis;
      // The buffer is recreated at the current size, matching FBitmap for drawPosition.
      FBuffer = new System.Drawing.Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

      FDrawn = true;
    }

    /// <internal>
    /// Draw slider
    /// </internal>
    protected internal void drawColorSlider()
    {
      DRAROVEL_ColorSlider self = this;
      System.Drawing.Imaging.BitmapData bmd = FBitmap.LockBits(new System.Drawing.Rectangle(0, 0, self.Width, self.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, FBitmap.PixelFormat);
      try
      {
        // Pixels inside the 4-pixel margin get the channel value scaled by (i-4)/(Width-8).
        // Example: Width=108 and R=200 give 0 at i=4 and 198 at i=103.
        for (int j = 4; j <= (int)self.Height - 4 - 1; j++)
        {
          IntPtr ptr = bmd.Scan0 + j * bmd.Stride;
          for (int i = 4; i <= (int)self.Width - 4 - 1; i++)
          {
            // Bytes are written in 24bpp order: blue, green, then red.
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i, (byte)(LorlaRel.RTL.__Global.RoundS((double)(i - 4)
     / ((double)(self.Width - 8)) * (UInt32)(FColor.B))));
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 1, (byte)(LorlaRel.RTL.__Global.RoundS((double)(i - 4)
       / ((double)(self.Width - 8)) * (UInt32)(FColor.G))));
            System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 2, (byte)(LorlaRel.RTL.__Global.RoundS((double)(i - 4)
       / ((double)(self.Width - 8)) * (UInt32)(FColor.R))));
          }
        }
      }
      finally
      {
        FBitmap.UnlockBits(bmd);
      }

      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBitmap);
      // The black frame starts at (3,3) with size (Width-6, Height-7), drawn around the gradient
      // area.
      g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 3, 3, self.Width - 4 + 1 - 3, self.Height - 4 + 1 - 3 - 1);
      g.Dispose();
    }

    /// <internal>
    /// Draw slider
    /// </internal>
    protected internal void drawAlphaSlider()
    {
      DRAROVEL_ColorSlider self = this;
      System.Drawing.Imaging.BitmapData bmd;
      System.Drawing.Graphics g;
      IntPtr ptr;
      double c;
      int j;
      int i;
      bool t;
      bool altern;
      byte r = FColor.R;
      byte g0 = FColor.G;
      byte b = FColor.B;
      // altern is flipped at the start of every 8-row band, so neighboring bands start on opposite
      // cell shades.
      altern = false;

      bmd = FBitmap.LockBits(new System.Drawing.Rectangle(0, 0, self.Width, self.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, FBitmap.PixelFormat);
      try
      {
        for (j = 4; j <= (int)self.Height - 4 - 1; j++)
        {
          // At the first row (j=4) this flips altern to true.
          if (((j - 4) % 8) == 0)
            altern = !altern;

          // t restarts from the band's shade at each row and is flipped every 8 columns.
          t = altern;

          ptr = bmd.Scan0 + j * bmd.Stride;
          for (i = 4; i <= (int)self.Width - 4 - 1; i++)
          {
            // At i=4 t flips, so the top-left cell takes the white branch and the next cell the
            // gray one.
            if (((i - 4) % 8) == 0)
              t = !t;

            // c runs from 0 at the left edge toward 1 at the right, blending from the checker
            // shade to the color. Example: c=0.25 and a zero channel give 144 on gray and about
            // 191 on white.
            c = (double)(i - 4) / ((double)(self.Width - 8));

            if (t)
            {
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i, (byte)LorlaRel.RTL.__Global.RoundS(
       c * (UInt32)b + (1 - c) * 192));
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 1, (byte)LorlaRel.RTL.__Global.RoundS(
         c * (UInt32)g0 + (1 - c) * 192));
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 2, (byte)LorlaRel.RTL.__Global.RoundS(
         c * (UInt32)r + (1 - c) * 192));
            }
            else
            {
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i, (byte)LorlaRel.RTL.__Global.RoundS(c * (UInt32)b + (1 - c) * 255));
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 1, (byte)LorlaRel.RTL.__Global.RoundS(c * (UInt32)g0 + (1 - c) * 255));
              System.Runtime.InteropServices.Marshal.WriteByte(ptr, 3 * i + 2, (byte)LorlaRel.RTL.__Global.RoundS(c * (UInt32)r + (1 - c) * 255));
            }
          }
        }
      }
      finally
      {
        FBitmap.UnlockBits(bmd);
      }

      g = System.Drawing.Graphics.FromImage(FBitmap);
      g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 3, 3, self.Width - 4 + 1 - 3, self.Height - 4 + 1 - 3 - 1);
      g.Dispose();
    }

    /// <inheritdoc/>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      DRAROVEL_ColorSlider self = this;
      if (!self.isInSlider(e.X, e.Y))
        return;

      FPosition = e.X;
      // Inverse of fset_Value: x=4 gives 0 and x=Width-5 gives 1. Example: Width=108 and x=53 give
      // 49/99, about 0.495. isInSlider keeps the result in 0..1.
      FValue = (double)(FPosition - 4) / (double)(self.Width - 8 - 1);
      self.Invalidate();
      self.raiseChange();

      FMouseDown = true;
    }

    /// <inheritdoc/>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      DRAROVEL_ColorSlider self = this;
      if (!FMouseDown)
        return;

      if (!self.isInSlider(e.X, e.Y))
        return;

      FPosition = e.X;
      // Same mapping as OnMouseDown, applied only while dragging.
      FValue = (double)(FPosition - 4) / (double)(self.Width - 8 - 1);
      self.Invalidate();
      self.raiseChange();
    }

    /// <inheritdoc/>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      DRAROVEL_ColorSlider self = this;
      if (!FMouseDown)
        return;

      // A release outside the x range ends the drag without changing the value or raising
      // OnChange.
      if (!self.isInSlider(e.X, e.Y))
      {
        FMouseDown = false;
        return;
      }

      FPosition = e.X;
      FValue = (double)(FPosition - 4) / (double)(self.Width - 8 - 1);
      self.Invalidate();
      // Unlike the wheel, the event is raised here before the drag flag is cleared.
      self.raiseChange();

      FMouseDown = false;
    }

    /// <inheritdoc/>
    protected override void OnPaint(PaintEventArgs e)
    {
      DRAROVEL_ColorSlider self = this;
      // The gradient is built lazily and again after a Color change, which clears FDrawn.
      if (!FDrawn)
        self.drawSlider();

      self.drawPosition();
      e.Graphics.DrawImage(FBuffer, 0, 0);
    }

    /// <summary>
    /// Standard constructor
    /// </summary>
    public DRAROVEL_ColorSlider()
    {
      DoubleBuffered = true;
      // Position 4 matches the default value of 0.
      FPosition = 4;
      FColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
      FAlpha = false;
      FDrawn = false;
    }

    /// <summary>
    /// Slider value
    /// </summary>
    public double Value { get { DRAROVEL_ColorSlider self = this; return self.fget_Value(); } set { DRAROVEL_ColorSlider self = this; self.fset_Value(value); } }

    /// <summary>
    /// Slider color
    /// </summary>
    public DRAROVEL_Color Color { get { DRAROVEL_ColorSlider self = this; return self.fget_Color(); } set { DRAROVEL_ColorSlider self = this; self.fset_Color(value); } }

    /// <summary>
    /// Alpha mode
    /// </summary>
    public bool Alpha { get { DRAROVEL_ColorSlider self = this; return self.fget_Alpha(); } set { DRAROVEL_ColorSlider self = this; self.fset_Alpha(value); } }

    /// <summary>
    /// Fires on change event
    /// </summary>
    public event System.EventHandler OnChange
    {
      add { FOnChange = System.Delegate.Combine(FOnChange, value) as System.EventHandler; }
      remove { FOnChange = System.Delegate.Remove(FOnChange, value) as System.EventHandler; }

    }

  } // DRAROVEL_ColorSlider
  /// <include file='CommonDocs.xml' path='Codesnippets/Music/DLL_ToolboxItem/*'/>
  [ToolboxItem(false)]
  internal class DRAROVEL_SwatchesPanel : System.Windows.Forms.Control
  {
    /// <summary>
    /// List of displayed colors
    /// </summary>
    TList<DRAROVEL_Color> FColors;

    /// <internal>
    /// Palette already drawn
    /// </internal>
    private bool FDrawn;
    /// <summary>
    /// Buffer
    /// </summary>
    System.Drawing.Bitmap FBuffer;
    /// <summary>
    /// Tile width
    /// </summary>
    int FTileWidth;
    /// <summary>
    /// Tile height
    /// </summary>
    int FTileHeight;
    /// <summary>
    /// Current selection
    /// </summary>
    DRAROVEL_Color FSelected;

    /// <summary>
    /// Event handler
    /// </summary>
    System.EventHandler FOnChange;

    internal DRAROVEL_Color fget_Color()
    {
      DRAROVEL_Color oya_ret = FSelected;
      return oya_ret;
    }

    /// <internal>
    /// In color spectrum? We ignore BtnFace
    /// </internal>
    internal bool isInSpectrum(int _x, int _y)
    {
      System.Drawing.Color c;
      System.Drawing.Color f;
      bool ret = true;

      // Coordinates outside the buffer, or a buffer not yet drawn, count as outside every tile.
      if ((FBuffer == null) || (_x < 0) || (_y < 0) || (_x >= FBuffer.Width) || (_y >= FBuffer.Height))
        return false;

      c = FBuffer.GetPixel(_x, _y);

      f = System.Drawing.SystemColors.ButtonFace;

      // Background and gaps are ButtonFace, so clicks there select nothing.
      if ((c.A == f.A) && (c.R == f.R) && (c.G == f.G) && (c.B == f.B))
        ret = false;

      return ret;
    }
    /// <internal>
    /// Show palette
    /// </internal>
    internal void drawPalette()
    {
      DRAROVEL_SwatchesPanel self = this;

      // The buffer is created once, at the control's size when it is first drawn.
      if (FBuffer == null)
        FBuffer = new System.Drawing.Bitmap(self.Width, self.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(FBuffer);
      try
      {
        g.Clear(System.Drawing.SystemColors.ButtonFace);
        int col = 0;
        int row = 0;
        // Tiles fill a column from top to bottom with 5-pixel gaps, and a new column starts when
        // the next tile would pass the bottom edge. Example: Height=60 and 16-pixel tiles give
        // tops 0, 21 and 42, then the fourth tile moves to col=21 and top=0.
        for (int i = 0; i <= FColors.Count - 1; i++)
        {
          int top = row * (FTileHeight + 5);
          if (top + FTileHeight > self.Height)
          {
            col = col + FTileWidth + 5;
            row = 0;
            top = 0;
          }

          int left;
          // Parent must be set before the first paint, because its RightToLeft is read here. In
          // right-to-left mode columns are mirrored; for example Width=100, col=0 and tile width
          // 16 give left=83.
          if (self.Parent.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            left = self.Width - col - FTileWidth - 1;
          else
            left = col;

          g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(
                    (int)FColors[i].R,
                    (int)FColors[i].G,
                    (int)FColors[i].B)),
                    new System.Drawing.Rectangle(left, top, FTileWidth, FTileHeight));

          // Each tile gets a black outline on top of its fill.
          g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black),
                    new System.Drawing.Rectangle(left, top, FTileWidth, FTileHeight));
          row = row + 1;
        }
      }
      finally
      {
        g.Dispose();
      }
      FDrawn = true;
    }

    /// <inheritdoc/>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      DRAROVEL_SwatchesPanel self = this;
      // Selection happens on release, and only over a pixel that is not ButtonFace.
      if (!self.isInSpectrum(e.X, e.Y))
        return;

      System.Drawing.Color clr;
      clr = FBuffer.GetPixel(e.X, e.Y);
      // The color is read back from the rendered buffer, so only its RGB channels are kept.
      FSelected = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(
        clr.R,
        clr.G,
        clr.B);
      if (FOnChange != null)
        FOnChange(this, new System.EventArgs());
    }

    /// <inheritdoc/>
    protected override void OnPaint(PaintEventArgs e)
    {
      DRAROVEL_SwatchesPanel self = this;
      // The palette is redrawn only after AddColor has cleared FDrawn.
      if (!FDrawn)
        self.drawPalette();

      e.Graphics.DrawImage(FBuffer, 0, 0);
    }
    /// <summary>
    /// Standard constructor
    /// </summary>
    public DRAROVEL_SwatchesPanel()
    {
      DoubleBuffered = true;
      // The default tiles are 16×16 pixels.
      FTileWidth = 16;
      FTileHeight = 16;
      FColors = new TList<DRAROVEL_Color>();
    }

    /// <summary>
    /// Set tile size
    /// </summary>
    /// <param name="_width">tile width</param>
    /// <param name="_height">tile height</param>
    public void SetTileSize(int _width, int _height)
    {
      // The new size is used the next time drawPalette runs.
      FTileWidth = _width;
      FTileHeight = _height;
    }

    /// <summary>
    /// Add a color to the palette
    /// </summary>
    /// <param name="_color">color to be added</param>
    public void AddColor(LorlaRel.RENNORIX.DRAROVEL_Color _color)
    {
      FColors.Add(_color);
      // Marks the palette for redraw on the next paint; the control does not invalidate itself.
      FDrawn = false;
    }

    /// <summary>
    /// Clear the palette
    /// </summary>
    public void ClearColors()
    {
      // Removes every color from the list that drawPalette lays out.
      FColors.Clear();
    }
    /// <summary>
    /// Selected color
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_Color Color { get { DRAROVEL_SwatchesPanel self = this; return self.fget_Color(); } }

    /// <summary>
    /// Fires on change event
    /// </summary>
    public event System.EventHandler OnChange
    {
      // Handlers are combined into one delegate, which OnMouseUp invokes after a selection.
      add { FOnChange = System.Delegate.Combine(FOnChange, value) as System.EventHandler; }
      remove { FOnChange = System.Delegate.Remove(FOnChange, value) as System.EventHandler; }
    }

  } // DRAROVEL_SwatchesPanel
  /// <include file='CommonDocs.xml' path='Codesnippets/Music/DLL_ToolboxItem/*'/>
  [ToolboxItem(false)]
  internal class DRAROVEL_PushButton : System.Windows.Forms.Button
  {
    /// <summary>
    /// Standard constructor
    /// </summary>
    public DRAROVEL_PushButton()
    {
    }
  } // DRAROVEL_PushButton
}
