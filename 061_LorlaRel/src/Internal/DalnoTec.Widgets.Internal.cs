/*
 * Provides two WinForms-backed color widgets: a preview swatch and a hue/saturation wheel picker.
 * Each wrapper creates its native control in doCreate, parents it to the context's native parent,
 * and forwards accessors to it, with explicit interface members delegating to the protected ones.
 * A nested MetaClass singleton constructs instances. The wheel precomputes a 1530-entry hue table,
 * paints it once into a cached bitmap at the scaled control size, and overlays a crosshair at the
 * stored position fX0/fY0 on every paint. Mouse handlers move that position within the circle and
 * raise OnChange, and fget_Color/fset_Color convert between position and color using the drawing's
 * center and radius.
 */
using System;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using System.Windows.Forms;
using LorlaRel.RTL;
namespace Internal {
/// <summary>
/// Thin wrapper around DRAROVEL_PvlColorPreviewInternal. Every accessor casts oControl to that
/// type, so the accessors only work after doCreate has run.
/// </summary>
internal class DRAROVEL_PvlColorPreview : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview {

      /// <summary>
      /// Create control.
      /// </summary>
      /// <param name="_context">parent context</param>
      protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )  {
        // Creates the native control with a border size of 8, then attaches it to the context's
        // native parent. If NativeParent is not a WinForms Control, the as-cast yields null and
        // the control is left without a parent.
        oControl = new DRAROVEL_PvlColorPreviewInternal ();
        ( ( DRAROVEL_PvlColorPreviewInternal )oControl).BorderSize = 8;
        ( ( System.Windows.Forms.Control )oControl).Parent = _context.NativeParent as System.Windows.Forms.Control;
      }

      protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_Color() {
        LorlaRel.RENNORIX.DRAROVEL_Color _result__ = ((DRAROVEL_PvlColorPreviewInternal)oControl).Color;
        return _result__;
    }
 
      /// <summary>
      /// Explicit interface members only forward to the protected accessors, so behavior changes
      /// belong in those.
      /// </summary>
      LorlaRel.RENNORIX.DRAROVEL_Color  LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fget_Color() {
        return this.fget_Color();
      }
 
      /// <summary>
      /// Stores the color and refreshes at once so the swatch repaints immediately. The getter
      /// reads back whatever the native control holds.
      /// </summary>
      protected internal void fset_Color(  LorlaRel.RENNORIX.DRAROVEL_Color _value) {
        ((DRAROVEL_PvlColorPreviewInternal)oControl).Color = _value;
        ((DRAROVEL_PvlColorPreviewInternal)oControl).Refresh();
    }
 
      void  LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fset_Color(   LorlaRel.RENNORIX.DRAROVEL_Color _value) {
        this.fset_Color(
          _value
        );
      }
 
      protected internal bool fget_Border() {
        bool _result__ = ((DRAROVEL_PvlColorPreviewInternal)oControl).Border;
        return _result__;
      }
 
      /// <summary>
      /// This setter issues no Refresh of its own, unlike fset_Color.
      /// </summary>
      protected internal void fset_Border(  bool _value) {
        ((DRAROVEL_PvlColorPreviewInternal)oControl).Border = _value;
      }
 
 
      bool LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fget_Border() {
        return this.fget_Border();
      }
 
      void LorlaRel.RENNORIX.PVL.IGIS_PvlColorPreview.fset_Border(  bool _value) {
        this.fset_Border(
          _value
        );
      }
 
      public
        override
        void SetFocus() {
        ( oControl as DRAROVEL_PvlColorPreviewInternal ).Focus();
      }
 
      public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
        return DRAROVEL_PvlColorPreview.MetaClass.Instance;
      }
 
      public DRAROVEL_PvlColorPreview( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context , LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base ( _context,
     _parent )

      {
    }
 

public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass {
        public static readonly Internal.DRAROVEL_PvlColorPreview.MetaClass Instance;
        protected internal MetaClass() {
    }
   static MetaClass(){
      Instance = new
        Internal.DRAROVEL_PvlColorPreview.MetaClass() ;
   }
  public override Type ActualType() {
    return typeof( Internal.DRAROVEL_PvlColorPreview );
  }
 
  public override object @new(
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,
      LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
    ) {
    return new Internal.DRAROVEL_PvlColorPreview(
      _context ,
      _parent
    );
  }
 
}
}

      /// <summary>
      /// Native class to handle color wheel window on WinForms
      /// </summary>
    internal class DRAROVEL_PvlColorWheel : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms,
    LorlaRel.RENNORIX.PVL.IGIS_PvlColorWheel {

      /// <summary>
      /// True once drawWheel has built the wheel bitmap. doCreate clears it so the first paint
      /// builds the bitmap.
      /// </summary>
      private bool fDrawed;
      /// <summary>
      /// Cached wheel image at scaled size. It is regenerated only when fDrawed is false or the PPI
      /// check in lColorWheelPaint fails.
      /// </summary>
      private System.Drawing.Bitmap fBmpColorWheel;
      /// <summary>
      /// Compositing buffer. The wheel is copied here and the crosshair drawn over it on each
      /// paint, so fBmpColorWheel itself is never drawn on.
      /// </summary>
      private System.Drawing.Bitmap fBmpDraw;
      /// <summary>
      /// Crosshair center in bitmap pixels, together with fY0. This position is the selection that
      /// fget_Color decodes and fset_Color writes.
      /// </summary>
      private int fX0;
      private int fY0;
      /// <summary>
      /// Set by a mouse-down inside the circle and cleared on mouse-up; MouseMove updates the
      /// selection only while it is true.
      /// </summary>
      private bool fIsDrag;
      /// <summary>
      /// PPI recorded at the last wheel rebuild. DoRedraw divides by it to rescale the crosshair,
      /// treating 0 as 96.
      /// </summary>
      private float fLastPPI;
      /// <summary>
      /// Hue lookup of 1530 RGB entries, filled by calculateWheelTable and indexed by LHue.
      /// </summary>
      private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal[] fWheelTab;
      private LorlaRel.RTL.TNotifyEvent fOnChange;

    /// <summary>
    /// Create control.
    /// </summary>
    /// <param name="_context">parent context</param>
    protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )
  {
    DRAROVEL_PvlColorWheel self = this;

    // Painting goes through the internal control's OnPaint callback, while the mouse events are
    // subscribed directly.
    oControl = new DRAROVEL_PvlColorWheelInternal();
    ( (System.Windows.Forms.Control)oControl ).Parent = _context.NativeParent as System.Windows.Forms.Control ;
    ((DRAROVEL_PvlColorWheelInternal)oControl).OnPaint = lColorWheelPaint;
    ((System.Windows.Forms.Control)oControl).MouseDown += new System.Windows.Forms.MouseEventHandler(lColorWheelMouseDown);
    ((System.Windows.Forms.Control)oControl).MouseUp += new System.Windows.Forms.MouseEventHandler(lColorWheelMouseUp);
    ((System.Windows.Forms.Control)oControl).MouseMove += new System.Windows.Forms.MouseEventHandler(lColorWheelMouseMove);

    // Starts the crosshair at the bitmap center, using the same width × PPIFix × GUIScale size
    // that drawWheel gives the bitmap; e.g. width 200, PPIFix 1, GUIScale 1.5 gives fX0 = 150.
    fX0 = LorlaRel.RTL.__Global.RoundS( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale / 2f );
    fY0 = LorlaRel.RTL.__Global.RoundS( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale / 2f );
    // calculate wheel table to speed up drawing
    self.calculateWheelTable();
    // Clearing fDrawed forces the first paint to build the wheel bitmap, which reads the table
    // just filled.
    fDrawed = false;
    fIsDrag = false;
  } // create

    /// <inheritdoc/>
  protected internal override void doDestroy()
  {
    // FreeObject takes an object by ref, so each bitmap goes through a local and the result is
    // written back to the field.
    object o1 = fBmpColorWheel; LorlaRel.RTL.__Global.FreeObject( ref o1 ); fBmpColorWheel = (System.Drawing.Bitmap)o1;
    object o2 = fBmpDraw; LorlaRel.RTL.__Global.FreeObject( ref o2 ); fBmpDraw = (System.Drawing.Bitmap)o2;
    base.doDestroy();
  } // doDestroy

    /// <summary>
    /// Draw wheel.
    /// </summary>
  protected internal void drawWheel()
  {
    DRAROVEL_PvlColorWheel self = this;

    if ( fBmpColorWheel != null )
      fBmpColorWheel.Dispose();
    // The size is the control size in scaled device pixels. With 24bpp RGB each pixel is three
    // bytes in B, G, R order, which the pixel loop below relies on.
    fBmpColorWheel = new System.Drawing.Bitmap( LorlaRel.RTL.__Global.RoundS( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale ), LorlaRel.RTL.__Global.RoundS( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale ), PixelFormat.Format24bppRgb );
    System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage( fBmpColorWheel );
    try
    {
      // Pixels outside the circle keep this background color because the loop skips them.
      gr.Clear( ((System.Windows.Forms.Control)oControl).BackColor );
    }
    finally
    {
      gr.Dispose(); gr = null;
    }

    int x, y;
    double d, a;
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal col;
    int xx0, yy0;

    // xx0 is the wheel radius: half the scaled width after a 7-pixel margin on each side, so the
    // circle center is (xx0 + 7, yy0 + 7). Example: scaled width 214 gives xx0 = 100 and center x
    // 107.
    xx0 = LorlaRel.RTL.__Global.RoundS( ( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 2 * 7 ) / 2f );
    yy0 = LorlaRel.RTL.__Global.RoundS( ( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 2 * 7 ) / 2f );

    var bmp = fBmpColorWheel.LockBits( new System.Drawing.Rectangle( 0, 0,
                                       fBmpColorWheel.Width, fBmpColorWheel.Height ),
                                       ImageLockMode.ReadWrite,
                                       fBmpColorWheel.PixelFormat
                                     );
    try
    {
      // Rows and columns exclude the 7-pixel margin. y is flipped so it grows upward, and d is the
      // distance from the center divided by xx0, so the radius comes from the width alone.
      for ( int j = 7; j <= fBmpColorWheel.Height - 7 - 1; j++ ) {
         // Each row starts at Scan0 plus j × Stride; Stride can include padding, so rows are not
         // addressed as width × 3.
         System.IntPtr pSource = (System.IntPtr)(bmp.Scan0 + j * bmp.Stride);
        y = yy0 - j + 7;
        for ( int i = 7; i <= fBmpColorWheel.Width - 7 - 1; i++ ) {
          x = i - xx0 - 7;
          d = LorlaRel.RTL.__Global.Sqrt( x * x + y * y ) / xx0;
          if ( d > 1.0 )
            continue;

          // atan2 yields -π..π, which LHue maps onto the table. Each channel becomes 255 − d ×
          // table value, so the center (d = 0) is white. Example: angle -π reads entry 0 (255, 0,
          // 0), so the rim pixel there is R 0, G 255, B 255.
          a = LorlaRel.RTL.__Global.ArcTan2( y, x );
          col = self.LHue( a );
          // Offsets 3i, 3i+1 and 3i+2 hold blue, green and red for column i.
          System.Runtime.InteropServices.Marshal.WriteByte( pSource, 3 * i, (byte)( 255 - LorlaRel.RTL.__Global.RoundS(d * (uint)(col.B)) ) );
          System.Runtime.InteropServices.Marshal.WriteByte( pSource, 3 * i + 1, (byte)( 255 - LorlaRel.RTL.__Global.RoundS(d * (uint)(col.G)) ) );
          System.Runtime.InteropServices.Marshal.WriteByte( pSource, 3 * i + 2, (byte)( 255 - LorlaRel.RTL.__Global.RoundS(d * (uint)(col.R)) ) );
        }
      }
    }
    finally
    {
      fBmpColorWheel.UnlockBits( bmp );
    }
    if ( fBmpDraw != null )
      fBmpDraw.Dispose();
    // The compositing buffer is reallocated at the same size so drawCrosshair can copy the wheel
    // one-to-one.
    fBmpDraw = new System.Drawing.Bitmap( LorlaRel.RTL.__Global.RoundS( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale ), LorlaRel.RTL.__Global.RoundS( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale ), PixelFormat.Format24bppRgb );
    fDrawed = true;
  } // drawWheel

    /// <summary>
    /// Draw crosshair.
    /// </summary>
  protected internal void drawCrosshair()
  {
    System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage( fBmpDraw );
    try
    {
      gr.DrawImage( fBmpColorWheel, 0, 0 );
      System.Drawing.Pen black = new System.Drawing.Pen( System.Drawing.Color.Black );
      System.Drawing.Pen white = new System.Drawing.Pen( System.Drawing.Color.White );
      // A position of exactly (0, 0) is treated as unset and moved to half the unscaled width and
      // height.
      if ( ( fX0 == 0 ) && ( fY0 == 0 ) ) {
        fX0 = (int)( LorlaRel.RTL.__Global.RoundS( fget_Width() / 2.0 ) );
        fY0 = (int)( LorlaRel.RTL.__Global.RoundS( fget_Height() / 2.0 ) );
      }

      // Each arm is three parallel lines: black outer lines from 2 to 6 pixels out and a white
      // middle from 3 to 5. The pixels within one of the point are left undrawn. This is the upper
      // arm; the next three groups draw below, left and right.
      gr.DrawLine( black, fX0 - 1, fY0 - 2, fX0 - 1, fY0 - 6 );
      gr.DrawLine( black, fX0    , fY0 - 2, fX0    , fY0 - 6 );
      gr.DrawLine( white, fX0    , fY0 - 3, fX0    , fY0 - 5 );
      gr.DrawLine( black, fX0 + 1, fY0 - 2, fX0 + 1, fY0 - 6 );

      gr.DrawLine( black, fX0 - 1, fY0 + 2, fX0 - 1, fY0 + 6 );
      gr.DrawLine( black, fX0    , fY0 + 2, fX0    , fY0 + 6 );
      gr.DrawLine( white, fX0    , fY0 + 3, fX0    , fY0 + 5 );
      gr.DrawLine( black, fX0 + 1, fY0 + 2, fX0 + 1, fY0 + 6 );

      gr.DrawLine( black, fX0 - 2, fY0 - 1, fX0 - 6, fY0 - 1 );
      gr.DrawLine( black, fX0 - 2, fY0    , fX0 - 6, fY0     );
      gr.DrawLine( white, fX0 - 3, fY0    , fX0 - 5, fY0     );
      gr.DrawLine( black, fX0 - 2, fY0 + 1, fX0 - 6, fY0 + 1 );

      gr.DrawLine( black, fX0 + 2, fY0 - 1, fX0 + 6, fY0 - 1 );
      gr.DrawLine( black, fX0 + 2, fY0    , fX0 + 6, fY0     );
      gr.DrawLine( white, fX0 + 3, fY0    , fX0 + 5, fY0     );
      gr.DrawLine( black, fX0 + 2, fY0 + 1, fX0 + 6, fY0 + 1 );
      black.Dispose();
      white.Dispose();
    }
    finally
    {
      gr.Dispose();
    }
  } // drawCrosshair

    /// <summary>
    /// Calculate wheel table for a speed-up.
    /// </summary>
  protected internal void calculateWheelTable()
  {
    int i, len;
    T_WheelState rgb = new T_WheelState();

    // 1530 = 6 × 255: six ramps, each moving one channel through 255 single steps.
    len = 1530;
    System.Array.Resize<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal>( ref fWheelTab, len );

    rgb.seq = 0;
    rgb.r = 255; // Color.Red
    rgb.g = 0;
    rgb.b = 0;
    // Entry 0 is pure red (255, 0, 0); each later entry is the previous one after one step.
    fWheelTab[0].R = rgb.r;
    fWheelTab[0].G = rgb.g;
    fWheelTab[0].B = rgb.b;
    len = len - 1;
    // seq picks the ramp: green up, red down, blue up, green down, red up, blue down. Trace:
    // entries 1..255 raise green to 255 and entries 256..510 lower red to 0. Entry 1529 is (255,
    // 0, 1), one step short of red, so seq stays within 0..5 and the switch always matches a case.
    for (i = 1; i<= len; i++)
    {
      switch ( rgb.seq ) {
        case 0:
          lColorWheelStep1( ref rgb );
          break;
        case 1:
          lColorWheelStep2( ref rgb );
          break;
        case 2:
          lColorWheelStep3( ref rgb );
          break;
        case 3:
          lColorWheelStep4( ref rgb );
          break;
        case 4:
          lColorWheelStep5( ref rgb );
          break;
        case 5:
          lColorWheelStep6( ref rgb );
          break;
      }
      fWheelTab[i].R = rgb.r;
      fWheelTab[i].G = rgb.g;
      fWheelTab[i].B = rgb.b;
    } // fWheelTab
  } // calculateWheelTable

    /// <summary>
    /// Convert Hue color.
    /// </summary>
    /// <param name="_angle">color angle</param>
    /// <returns>Hue color</returns>
  protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal LHue( double _angle )
  {
    int i;
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal result;

    // Maps -π..π onto 0..1530. Angle -π gives index 0, angle 0 gives 765 (entry (0, 255, 255)),
    // and angle π gives 1530, which the else branch wraps to entry 0.
    i = LorlaRel.RTL.__Global.FloorS( ( System.Math.PI + _angle) / ( 2 * System.Math.PI ) * 1530 );
    if (i < 1530 )
      result = fWheelTab[i];
    else
      result = fWheelTab[0];

    return result;
  } // LHue

    /// <summary>
    /// Check if clicked within the circle.
    /// </summary>
    /// <param name="_x">X coordinate</param>
    /// <param name="_y">Y coordinate</param>
    /// <returns>True if within the circle</returns>
  protected internal bool isInCircle( int _x, int _y )
  {
    int xx0, yy0;
    int x, y;
    double d;

    bool result = true ;
    // Same geometry as drawWheel, except sizes and the mouse point are scaled by
    // oContext.CanvasScale. Example with scale 1 and radius 100, center (107, 107): a click at
    // (207, 107) gives d = 1.0 and is inside; (208, 107) gives 1.01 and is outside.
    xx0 = LorlaRel.RTL.__Global.RoundS( ( fget_Width() * oContext.PPIFix * oContext.CanvasScale - 2* 7 ) / 2f );
    yy0 = LorlaRel.RTL.__Global.RoundS( ( fget_Height() * oContext.PPIFix * oContext.CanvasScale - 2* 7 ) / 2f );
    y = yy0 - LorlaRel.RTL.__Global.RoundS( _y * oContext.CanvasScale) + 7;
    x = LorlaRel.RTL.__Global.RoundS( _x * oContext.CanvasScale ) - xx0 - 7;
    d = LorlaRel.RTL.__Global.Sqrt( x * x + y * y ) / xx0;
    if ( d > 1.0 )
      result = false;

    return result;
  } // isInCircle

    /// <summary>
    /// Send paint event.
    /// </summary>
    /// <param name="_e">paint event arguments</param>
  protected internal void lColorWheelPaint( object _e )
  {
    DRAROVEL_PvlColorWheel self = this;

    // Rebuilds the wheel on the first paint or when PPIFix differs from fLastPPI, which is then
    // set from oContext.PPI. Otherwise only the crosshair is recomposited over the cached bitmap.
    if ( !fDrawed || ( oContext.PPIFix != fLastPPI ) ) {
      fLastPPI = oContext.PPI;
      self.drawWheel();
    }
    // The crosshair is recomposited on every paint, so a position change needs only a Refresh.
    self.drawCrosshair();

    ( _e as System.Windows.Forms.PaintEventArgs ).Graphics.DrawImage( fBmpDraw, 0, 0 );

  } // lColorWheelPaint

    /// <summary>
    /// MouseDown event.
    /// </summary>
    /// <param name="_sender">sender object</param>
    /// <param name="_e">event object</param>
  protected internal void lColorWheelMouseDown( object _sender, System.Windows.Forms.MouseEventArgs _e )
  {
    DRAROVEL_PvlColorWheel self = this;

    // Clicks outside the circle are ignored and do not start a drag.
    if ( ! self.isInCircle( _e.X, _e.Y ) )
       return;

    fX0 = _e.X;
    fY0 = _e.Y;
    ((System.Windows.Forms.Control)oControl).Refresh();
    // OnChange fires after the repaint, and dragging begins only after the handler returns.
    if ( fOnChange != null )
      fOnChange( this );
    fIsDrag = true;
  } // lColorWheelMouseDown

    /// <summary>
    /// MouseMove event.
    /// </summary>
    /// <param name="_sender">sender object</param>
    /// <param name="_e">event object</param>
  protected internal void lColorWheelMouseMove( object _sender, System.Windows.Forms.MouseEventArgs _e )
  {
    DRAROVEL_PvlColorWheel self = this;

    // Moves count only during a drag. Leaving the circle freezes the crosshair but keeps the drag
    // alive, so re-entering resumes tracking.
    if ( ! fIsDrag )
       return;
    if ( ! self.isInCircle( _e.X, _e.Y ) )
       return;
    fX0 = _e.X;
    fY0 = _e.Y;
    // In this handler OnChange fires before the repaint.
    if ( fOnChange != null )
      fOnChange( this );
    ((System.Windows.Forms.Control)oControl).Refresh();
  } // lColorWheelMouseMove

    /// <summary>
    /// MouseUp event.
    /// </summary>
    /// <param name="_sender">sender object</param>
    /// <param name="_e">event object</param>
  protected internal void lColorWheelMouseUp( object _sender, System.Windows.Forms.MouseEventArgs _e )
  {
    DRAROVEL_PvlColorWheel self = this;

    if ( ! fIsDrag )
       return;
    // Releasing outside the circle ends the drag with no final update or OnChange. Inside, the
    // release point becomes the selection.
    if ( ! self.isInCircle( _e.X, _e.Y ) ) {
      fIsDrag = false;
       return;
    }

    fX0 = _e.X;
    fY0 = _e.Y;
    ((System.Windows.Forms.Control)oControl).Refresh();
    fIsDrag = false;
    if ( fOnChange != null )
      fOnChange( this );
  } // lColorWheelMouseUp

    /// <summary>
    /// Get color.
    /// </summary>
    /// <returns>selected color</returns>
    protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_Color()
    {
      DRAROVEL_PvlColorWheel self = this;

      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal rgb;
      // Uses drawWheel's center and radius in doubles, so the color decoded from fX0/fY0 follows
      // the formula that painted the pixel under the crosshair.
      double xx0 = ( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 2 * 7 ) / 2f;
      double yy0 = ( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 2 * 7 ) / 2f;
      double x, y;
      y = yy0 - fY0 + 7;
      x = fX0 - xx0 - 7;
      rgb = self.LHue( LorlaRel.RTL.__Global.ArcTan2( y, x ) );
      double d = LorlaRel.RTL.__Global.Sqrt( x * x + y * y ) / xx0 ;
      // Positions past the rim are clamped to the rim color.
      if  ( d > 1.0 )
        d = 1.0;
      // Same formula as the drawn pixels. At the center d = 0, so all three channels are 255
      // whatever the hue.
      LorlaRel.RENNORIX.DRAROVEL_Color result = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB( (byte)LorlaRel.RTL.__Global.RoundS( 255.0 - d * (uint)(rgb.R) ),
                                                                        (byte)LorlaRel.RTL.__Global.RoundS( 255.0 - d * (uint)(rgb.G) ),
                                                                        (byte)LorlaRel.RTL.__Global.RoundS( 255.0 - d * (uint)(rgb.B) )
                                                                       );
      return result;
    }

    LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlColorWheel.fget_Color()
    {
        return this.fget_Color() ;
    }

    /// <summary>
    /// Set color.
    /// </summary>
    /// <param name="_val">color</param>
    protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color _val )
    {
      double h = 0;
      double s = 0;
      double b = 0;


      // The crosshair is placed at angle 2πh and distance s × radius from the center, with y
      // subtracted because screen y grows downward. Example: radius 100, center 107, h = 0, s =
      // 0.5 gives fX0 = 157, fY0 = 107.
      _val.ToHSV( ref h, ref s, ref b ) ;

      double alpha = 2 * System.Math.PI * h;
      double xx, yy;
      yy = s * LorlaRel.RTL.__Global.Sin( alpha );
      xx = s * LorlaRel.RTL.__Global.Cos( alpha );
      double hvrad2;

      hvrad2 = ( fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale - 2 * 7 ) / 2f;
      fX0 = (int)( LorlaRel.RTL.__Global.RoundS( xx * hvrad2 + fget_Width() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale / 2f  ) );
      fY0 = (int)( LorlaRel.RTL.__Global.RoundS( fget_Height() * oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale / 2f - yy * hvrad2 ) );
      ((System.Windows.Forms.Control)oControl).Refresh();
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorWheel.fset_Color(   LorlaRel.RENNORIX.DRAROVEL_Color _value) {
        this.fset_Color(
          _value
        );
      }

    /// <summary>
    /// Get OnChange event.
    /// </summary>
    /// <returns>DRAROVEL_PvlEvent instance</returns>
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
    {
      DRAROVEL_PvlColorWheel self = this;

      // Returns a new wrapper that reads fOnChange when invoked, so it calls whichever handler is
      // assigned at that time.
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = delegate(object _value) {fOnChange(_value);} ;
      return result;
    }

    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlColorWheel.fget_OnChange() {
        return this.fget_OnChange() ;
    }

    /// <summary>
    /// Set OnChange event.
    /// </summary>
    /// <param name="_val">DRAROVEL_PvlEvent instance</param>
    protected internal void fset_OnChange( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _val )
    {
      // Adapts the PVL event to the TNotifyEvent field that the mouse handlers test and call,
      // forwarding the sender unchanged.
      fOnChange = (_sender )=> _val(
                          _sender
                        );
    }

    void LorlaRel.RENNORIX.PVL.IGIS_PvlColorWheel.fset_OnChange(   LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value) {
        this.fset_OnChange(
          _value
        );
      }

    /// <inheritdoc/>
    protected internal override void DoRedraw()
    {
      oContext.Refresh();

      // The crosshair position is rescaled by current PPI over fLastPPI. From 96 to 144 PPI the
      // factor is 1.5, and (100, 80) becomes (150, 120). fLastPPI is not updated here;
      // lColorWheelPaint sets it.
      if ( fLastPPI == 0 )
        fLastPPI = 96;

      double fact;
      fact = (double)( oContext.PPI ) / (double)( fLastPPI );

      fX0 = (int)( LorlaRel.RTL.__Global.RoundS( fX0 * fact ) );
      fY0 = (int)( LorlaRel.RTL.__Global.RoundS( fY0 * fact ) );
    }

    /// <summary>
    /// Return a color for given angle.
    /// </summary>
    /// <param name="_angle">given angle (0...360)</param>
    /// <returns>Color</returns>
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal HueToRGB( double _angle )
    {
      DRAROVEL_PvlColorWheel self = this;

      double hu;

      // 360 is folded to 0 so both give entry 0. Degrees map to -π..π, so 0 gives index 0 and 180
      // gives index 765 in LHue.
      if (_angle == 360.0)
        hu = 0.0;
      else
        hu = _angle;

      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRGBVal result = self.LHue( 2 * System.Math.PI * (hu) / 360.0 - System.Math.PI );
      return result;
    }

    /// <summary>
    /// Set focus to this control.
    /// </summary>
    public
      override
      void SetFocus()
    {
      ( oControl as DRAROVEL_PvlColorWheelInternal ).Focus();
    }

    /// <inheritdoc/>
    public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
    {
      return DRAROVEL_PvlColorWheel.MetaClass.Instance;
    }

    /// <summary>
    /// Create a new instance of control.
    /// </summary>
    public DRAROVEL_PvlColorWheel( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context , LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base ( _context,
     _parent )

    {
    }


    /// <summary>
    /// Step 1 of the wheel table: green up.
    /// </summary>
    internal static void lColorWheelStep1( ref T_WheelState _rgb )
    {
      // Each step method moves one channel by 1 and advances seq once that channel reaches its
      // bound. Within calculateWheelTable's loop the byte casts do not wrap, because seq changes
      // exactly at 255 or 0.
      _rgb.g = (byte)( _rgb.g + 1 );
      if ( _rgb.g == 255 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    /// Step 2 of the wheel table: red down.
    /// </summary>
    internal static void lColorWheelStep2( ref T_WheelState _rgb )
    {
      _rgb.r = (byte)( _rgb.r - 1 );
      if ( _rgb.r == 0 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    /// Step 3 of the wheel table: blue up.
    /// </summary>
    internal static void lColorWheelStep3( ref T_WheelState _rgb )
    {
      _rgb.b = (byte)( _rgb.b + 1 );
      if ( _rgb.b == 255 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    /// Step 4 of the wheel table: green down.
    /// </summary>
    internal static void lColorWheelStep4( ref T_WheelState _rgb )
    {
      _rgb.g = (byte)( _rgb.g - 1 );
      if ( _rgb.g == 0 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    /// Step 5 of the wheel table: red up.
    /// </summary>
    internal static void lColorWheelStep5( ref T_WheelState _rgb )
    {
      _rgb.r = (byte)( _rgb.r + 1 );
      if ( _rgb.r == 255 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    /// Step 6 of the wheel table: blue down.
    /// </summary>
    internal static void lColorWheelStep6( ref T_WheelState _rgb )
    {
      _rgb.b = (byte)( _rgb.b - 1 );
      if ( _rgb.b == 0 )
        _rgb.seq = _rgb.seq + 1;
    }

    /// <summary>
    ///  Metaclass for control.
    /// </summary>
public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass {

        /// <summary>
        ///  Access to metaclass instance.
        /// </summary>
        public static readonly Internal.DRAROVEL_PvlColorWheel.MetaClass Instance;

        /// <summary>
        ///   Prevents a default instance of the MetaClass class from
        ///   being created.
        /// </summary>
        protected internal MetaClass() {
    }
    /// <summary>
    /// The static constructor builds the single Instance that GetMetaClass returns.
    /// </summary>
    static MetaClass() {
      Instance = new
        Internal.DRAROVEL_PvlColorWheel.MetaClass();
    }

    /// <inheritdoc/>
    public override Type ActualType() {
         return typeof( Internal.DRAROVEL_PvlColorWheel );
    }

    /// <inheritdoc/>
    public override object @new(
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ,
      LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
    ) {
     // Factory used through the metaclass to construct a wheel for a context and parent.
     return new Internal.DRAROVEL_PvlColorWheel( _context ,
         _parent);
    }


    } // MetaClass

    /// <summary>
    ///  Running state while building the wheel table.
    /// </summary>
    internal struct T_WheelState {
      /// <summary>
      /// seq selects which of the six step methods calculateWheelTable calls next, and r, g, b hold
      /// the current table color.
      /// </summary>
      public byte g;
      public int seq;
      public byte r;
      public byte b;
    }

    } // DRAROVEL_PvlColorWheel

}
