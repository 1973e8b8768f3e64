/*
 * Two owner-drawn WinForms controls for picking a colour: a hue/saturation wheel and a horizontal
 * bar that picks a value from 0 to 1 over a gradient of a given colour. Each control paints its
 * background into a cached bitmap on a paint where bInit is false. On every paint it copies that
 * bitmap into a second bitmap, draws a marker at the current position and draws the result onto
 * the screen. A mouse press inside the active area starts a drag, and moves and the release inside
 * it update the position and raise Change, while points outside are ignored. Setting the Color or
 * Value property moves the marker and invalidates, but does not raise Change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using LorlaRel.RTL;

/// <summary>
///   LorlaRel.RENNORIX.WinForms namespace
/// </summary>
namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///   RGB colours.
    /// </summary>
    internal struct T_RGBVal
    {

        /// <summary>
        ///   Red.
        /// </summary>
        public Byte R;

        /// <summary>
        ///   Green.
        /// </summary>
        public Byte G;

        /// <summary>
        ///   Blue.
        /// </summary>
        public Byte B;

    } // T_RGBVal

    /// <summary>
    ///   Control containing a color wheel.
    /// </summary>
    internal class T_colorWheel : System.Windows.Forms.Control
    {

        /// <summary>
        /// Hue lookup table of 1530 entries, filled by prepareHue in the constructor and indexed by
        /// angleToRGB.
        /// </summary>
        internal T_RGBVal[] arrHue = null;

        /// <summary>
        /// True once makeColorWheel has built colorWheel and currState; OnPaint builds them only
        /// while this is false, so they keep the size the control had at that paint.
        /// </summary>
        internal bool bInit;

        /// <summary>
        /// Wheel image with BackColor outside the disc, copied into currState on every paint.
        /// </summary>
        internal Bitmap colorWheel;

        /// <summary>
        /// Scratch bitmap where drawCrosshair composes the wheel and the crosshair before OnPaint
        /// draws it.
        /// </summary>
        internal Bitmap currState;

        /// <summary>
        /// Crosshair centre in client pixels, set by the mouse handlers and fset_Color and read by
        /// fget_Color; drawCrosshair treats the pair (0,0) as no position and moves it to the
        /// control centre.
        /// </summary>
        internal int currX;

        internal int currY;

        /// <summary>
        /// True from a press inside the disc until the next mouse-up; OnMouseMove does nothing
        /// while it is false.
        /// </summary>
        internal bool bMouseDown;

        internal DRAROVEL_Color FColor;

        /// <summary>
        /// Handlers attached through the Change event; null when none are attached.
        /// </summary>
        internal EventHandler FOnChange = null;

        /// <summary>
        /// Turns the crosshair position back into a colour. The disc centre is (Width/2, Height/2)
        /// and its radius is r=(Width-14)/2, leaving a 7-pixel margin, and y is flipped so it grows
        /// upward. The angle picks a hue table entry, and the distance blends from white at the
        /// centre toward the complement of that entry, the same blend makeColorWheel paints.
        /// Example, 114x114 control: r=50; a crosshair at (107,57) gives x=50, y=0, lr=1, phi=0,
        /// entry (0,255,255), result (255,0,0).
        /// </summary>
        internal DRAROVEL_Color fget_Color()
        {
            T_colorWheel self = this;
            double  r ;
            double  c ;
            double  y ;
            double  x ;
            double  lr ;
            double  phi ;
            T_RGBVal rgb ;
            
            /*
            lr    - linear radius
            phi   - polar angle
            rgb   - RGB choroma
            */
            r = ( double )( self.Width - 14 ) / ( double )2 ;
            c = ( double )( self.Height - 14 ) / ( double )2 ;
            y = c - currY + 7 ;
            x = currX -r - 7 ;
            phi  = LorlaRel.RTL.__Global.ArcTan2( y, x );
            rgb  = angleToRGB( phi ); 
            lr   = LorlaRel.RTL.__Global.Sqrt( x * x + y * y ) / r; 
            // Clamping keeps each channel within 0..255 for points past the rim, which then take
            // the rim colour.
            if( lr > 1 ) lr = 1;
            DRAROVEL_Color result = DRAROVEL_Color.FromRGB(
                                                   ( Byte )LorlaRel.RTL.__Global.RoundS( 255 - lr * rgb.R ),
                                                   ( Byte )LorlaRel.RTL.__Global.RoundS( 255 - lr * rgb.G ),
                                                   ( Byte )LorlaRel.RTL.__Global.RoundS( 255 - lr * rgb.B )
                                                  );
            return result;
        }

        /// <summary>
        /// Places the crosshair for a colour: phi=2πh is the angle and s is the distance from the
        /// centre in units of the radius, so s=1 lands on the rim. Screen y is subtracted because
        /// it grows downward. Only the crosshair moves; Change is not raised. Example, 114-pixel
        /// square control, r=50: h=0.25 and s=1 give x≈0 and y=1, so currX=57 and currY=7, the top
        /// of the disc.
        /// </summary>
        internal void fset_Color( DRAROVEL_Color _color )
        {
            T_colorWheel self = this;
            double  r ;
            double  h ;
            double  s ;
            double  v ;
            double phi ;
            double y ;
            double x ;

            // Arguments passed by ref must be assigned before the call.
            h = 0 ;
            s = 0 ;
            v = 0 ;
            _color.ToHSV(ref h, ref s, ref v );
            phi = 2*Math.PI*h;
            y =  s *Math.Sin(phi ) ;
            x = s* Math.Cos(phi ) ;
            r = (double)( self.Width - 14 ) / ( double )2 ;
            currX = ( int )LorlaRel.RTL.__Global.RoundS( x* r + (double)self.Width / (double)2 ) ;
            currY = ( int )LorlaRel.RTL.__Global.RoundS( (double)self.Height / (double)2 - y * r ) ;
            self.Invalidate();
        }

        /// <summary>
        /// Fills arrHue with a hue ramp in six phases of 255 one-step changes each, starting at
        /// (255,0,0): green rises, red falls, blue rises, green falls, red rises, blue falls. So
        /// index 255 is (255,255,0), 510 is (0,255,0), 765 is (0,255,255), 1020 is (0,0,255) and
        /// 1275 is (255,0,255). The loop fills indices 1..1529 and ends at (255,0,1), one step
        /// before the ramp would come back to the red at index 0.
        /// </summary>
        internal void prepareHue()
        {
            T_hueState ha;
            ha = new T_hueState();
            // Resizing a null array reference creates a new array, here of 1530 zeroed entries.
            Array.Resize<T_RGBVal>( ref arrHue, 1530 );
            ha.seq  =  0    ;
            ha.r     =  255  ;
            ha.g     =  0    ;
            ha.b     =  0    ;
            arrHue[ 0 ].R = ha.r ;
            arrHue[ 0 ].G = ha.g ;
            arrHue[ 0 ].B = ha.b ;
            for( int i = 1; i<= 1529; i++ )
            {
                // ha.seq chooses which channel moves; each case moves to the next phase when its
                // channel reaches 0 or 255, so the following step moves another channel.
                switch( ha.seq )
                {
                    case 0:
                        {
                            ha.g ++ ;
                            if( ha.g == 255 )
                              ha.seq ++ ;
                            break;
                        }
                    case 1:
                        {
                            ha.r -- ;
                            if( ha.r == 0 )
                              ha.seq ++ ;
                            break;
                        }
                    case 2:
                        {
                            ha.b ++ ;
                            if( ha.b == 255 )
                              ha.seq ++ ;
                            break;
                        }
                    case 3:
                        {
                            ha.g -- ;
                            if( ha.g == 0 )
                              ha.seq ++ ;
                            break;
                        }
                    case 4:
                        {
                            ha.r ++ ;
                            if( ha.r == 255 )
                              ha.seq ++ ;
                            break;
                        }
                    case 5:
                        {
                            ha.b -- ;
                            if( ha.b == 0 )
                              ha.seq ++ ;
                            break;
                        }
                } // switch
                arrHue[ i ].R = ha.r ;
                arrHue[ i ].G = ha.g ;
                arrHue[ i ].B = ha.b ;
            } // for         
        }

        /// <summary>
        /// Maps an angle in radians, as ArcTan2 returns it in -π..π, onto the hue table: -π is
        /// index 0 and each further 2π/1530 adds one. phi=0 gives 765, the (0,255,255) entry.
        /// Exactly π gives 1530, one past the end, which the check wraps to index 0, the same
        /// colour as -π.
        /// </summary>
        internal T_RGBVal angleToRGB( double _phi )
        {
            Int32 pos ;
            T_RGBVal result ;
            /*
            pos - position in the hue vector
            */

            pos = ( Int32 )LorlaRel.RTL.__Global.FloorS(( Math.PI + _phi ) / (2 * Math.PI ) * 1530 );
            if( pos < 1530 )
              result = arrHue[ pos ];
            else
              result = arrHue[ 0 ];
            return result;
        }

        /// <summary>
        /// Tests whether a client point lies on the disc, using the same rounded centre (rx+7,
        /// ry+7) and radius rx as makeColorWheel so the clickable area matches the painted one.
        /// Vertical offsets are also divided by rx, so the area is a circle sized by the width.
        /// Example, 114 wide: rx=50; (57,7) gives r=1 and is accepted, and (57,6) gives 1.02 and is
        /// rejected.
        /// </summary>
        internal Boolean checkMouse( Int32 _x, Int32 _y )
        {
            T_colorWheel self = this;
            Int32  rx ;
            Int32  ry ;
            Int32  x ;
            Int32  y ;
            double  r ;
            Boolean  result ;
            
            result = true ;

    
            rx = ( Int32)LorlaRel.RTL.__Global.RoundS( ( double)( self.Width - 14 ) / ( double )2 ) ;
            ry = ( Int32)LorlaRel.RTL.__Global.RoundS( ( double)( self.Height - 14 ) / ( double )2 ) ;
            y = ry - _y + 7 ;
            x = _x - rx - 7 ;
            r = LorlaRel.RTL.__Global.Sqrt( x*x + y*y) / rx ;
            if( r > 1 )
              result = false ;
            return result ;
        }

        /// <summary>
        /// Paints the wheel: clears a 24-bit bitmap to BackColor, then, with the bits locked,
        /// visits every pixel inside the 7-pixel margin and paints those within radius rx of the
        /// centre. Each channel is 255 minus distance times the hue entry for the pixel's angle, so
        /// the centre is white and the rim shows the complement of the entry. For example, at angle
        /// 0 the (0,255,255) entry gives red. It then allocates currState at the same size and sets
        /// bInit, both needed before drawCrosshair can run.
        /// </summary>
        internal void makeColorWheel()
        {
            T_colorWheel self = this;
            Double  r ;
            Int32  rx ;
            Int32  ry ;
            Int32  x ;
            Int32  y ;
            Double  phi ;
            T_RGBVal color ;
            System.Drawing.Imaging.BitmapData lockBitmapData ;
            Int32  i;
            Int32  j;
            IntPtr ptr;
            Graphics gr;
            /*
            r - linear radius
            rx  - center x
            ry  - center y
            i,j - pixseq
            */
            
            colorWheel = new Bitmap( self.Width, self.Height,
                                   System.Drawing.Imaging.PixelFormat.Format24bppRgb );
            gr = Graphics.FromImage(colorWheel);
            gr.Clear(BackColor);
            gr.Dispose();
            rx = (Int32)LorlaRel.RTL.__Global.RoundS((double)(self.Width - 14) / (double)2) ;
            ry = (Int32)LorlaRel.RTL.__Global.RoundS((double)(self.Height - 14) / (double)2) ;
            lockBitmapData = colorWheel.LockBits(  new Rectangle( 0, 0, self.Width, self.Height ),
                                                 System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                 colorWheel.PixelFormat ) ;

            // The finally block unlocks the bits even if a write throws, so the bitmap is never
            // left locked.
            try
            {

                    for ( j = 7; j <= colorWheel.Height - 7 - 1; j++ )
                    {
                        // Stride is the byte length of one row and can exceed 3*Width because rows
                        // are padded, so each row starts at Scan0 plus j*Stride.
                        ptr = ( IntPtr ) lockBitmapData.Scan0 + j  * lockBitmapData.Stride ;
                        // y grows upward and is 0 on the row through the centre.
                        y = ry - j + 7 ;
                        for ( i = 7 ; i <= colorWheel.Width - 7 - 1; i++ )
                        {
                            x = i - rx - 7 ;
                            r = LorlaRel.RTL.__Global.Sqrt( x * x + y * y ) / rx ;
                            // Pixels outside the disc keep BackColor.
                            if( r > 1 )
                              continue ;
                            phi   = LorlaRel.RTL.__Global.ArcTan2( y, x );
                            color = angleToRGB( phi ); 
                            // Format24bppRgb keeps each pixel as blue, green, red in memory, so
                            // offset 3*i is blue and 3*i+2 is red.
                            Marshal.WriteByte ( ptr, 3 * i, ( Byte )( 255 - LorlaRel.RTL.__Global.RoundS( r * color.B ) ) );
                            Marshal.WriteByte ( ptr, 3 * i + 1, ( Byte )( 255 - LorlaRel.RTL.__Global.RoundS( r * color.G ) ) );
                            Marshal.WriteByte ( ptr, 3 * i + 2, ( Byte )( 255 - LorlaRel.RTL.__Global.RoundS( r * color.R ) ) );
                        }
                    }
              }
            finally
            {
              colorWheel.UnlockBits( lockBitmapData ) ;
            }

            currState = new Bitmap( self.Width, self.Height,
                                    System.Drawing.Imaging.PixelFormat.Format24bppRgb );
            bInit = true;
        }

        /// <summary>
        /// Rebuilds currState: copies colorWheel, then draws four arms around (currX, currY). Each
        /// arm is three pixels wide, runs from 2 to 6 pixels out and has a white line from 3 to 5
        /// down its middle. The arms stop 2 pixels short of the centre, so the chosen colour stays
        /// visible there.
        /// </summary>
        internal void drawCrosshair()
        {
            T_colorWheel self = this;


            /*
            currX - widget current position x
            currY - widget current position y
            */
            Graphics gr = Graphics.FromImage(currState);
            try
            {
                gr.DrawImage(colorWheel, 0, 0);
                Pen corpen = new Pen(System.Drawing.Color.Black);
                Pen hpen = new Pen(System.Drawing.Color.White);
                // Moving (0,0) to the centre here changes currX and currY for good, so fget_Color
                // then reports the centre colour.
                if (currX == 0 && currY == 0)
                {
                    currX = (int)LorlaRel.RTL.__Global.RoundS((double)self.Width / (double)2);
                    currY = (int)LorlaRel.RTL.__Global.RoundS((double)self.Height / (double)2);
                }

                gr.DrawLine(corpen, currX - 1, currY - 2, currX - 1, currY - 6);
                gr.DrawLine(corpen, currX, currY - 2, currX, currY - 6);
                gr.DrawLine(hpen, currX, currY - 3, currX, currY - 5);
                gr.DrawLine(corpen, currX + 1, currY - 2, currX + 1, currY - 6);
                gr.DrawLine(corpen, currX - 1, currY + 2, currX - 1, currY + 6);
                gr.DrawLine(corpen, currX, currY + 2, currX, currY + 6);
                gr.DrawLine(hpen, currX, currY + 3, currX, currY + 5);
                gr.DrawLine(corpen, currX + 1, currY + 2, currX + 1, currY + 6);
                gr.DrawLine(corpen, currX - 2, currY - 1, currX - 6, currY - 1);
                gr.DrawLine(corpen, currX - 2, currY, currX - 6, currY);
                gr.DrawLine(hpen, currX - 3, currY, currX - 5, currY);
                gr.DrawLine(corpen, currX - 2, currY + 1, currX - 6, currY + 1);
                gr.DrawLine(corpen, currX + 2, currY - 1, currX + 6, currY - 1);
                gr.DrawLine(corpen, currX + 2, currY, currX + 6, currY);
                gr.DrawLine(hpen, currX + 3, currY, currX + 5, currY);
                gr.DrawLine(corpen, currX + 2, currY + 1, currX + 6, currY + 1);
                corpen.Dispose();
                hpen.Dispose();

            }
            finally
            {
                gr.Dispose();
            }
        }

        /// <summary>
        /// Calls every attached handler with this control as sender; does nothing when none are
        /// attached.
        /// </summary>
        internal void raiseChange()
        {
            T_colorWheel self = this;
            if ( FOnChange != null )
                FOnChange( self, new System.EventArgs() );
            
        }

        /// <summary>
        /// Any button is accepted. A press outside the disc is ignored and starts no drag; inside,
        /// the crosshair jumps to the point, Change is raised and bMouseDown enables dragging.
        /// </summary>
        protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs _e )
        {
            T_colorWheel self = this;
            if( !self.checkMouse(_e.X, _e.Y))
               return;
            currX = _e.X ;
            currY = _e.Y ;
            self.Invalidate();
            self.raiseChange();
            bMouseDown = true ;

        }

        /// <summary>
        /// Points outside the disc are skipped, so while the pointer is off the wheel the crosshair
        /// stays at the last point inside.
        /// </summary>
        protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs _e )
        {
            T_colorWheel self = this;

            if ( !bMouseDown )
              return;
            if( !self.checkMouse( _e.X, _e.Y ))
              return;
            currX = _e.X ;
            currY = _e.Y ;
            self.Invalidate();
            self.raiseChange();

        }

        /// <summary>
        /// Releasing outside the disc only ends the drag, keeping the last inside position and
        /// raising no further Change. Inside, the crosshair moves to the release point and Change
        /// is raised after bMouseDown has been cleared.
        /// </summary>
        protected override void OnMouseUp( System.Windows.Forms.MouseEventArgs _e )
        {
            T_colorWheel self = this;


            if ( !bMouseDown )
              return;
            if( !self.checkMouse( _e.X, _e.Y ))
            {
              bMouseDown = false ;
              return;
            }
            currX = _e.X ;
            currY = _e.Y ;
            self.Invalidate();
            bMouseDown = false ;
            self.raiseChange();

        }

        /// <summary>
        /// The wheel is built here rather than in the constructor, so it uses the size the control
        /// has at that paint. Every Invalidate from the mouse handlers or fset_Color leads here.
        /// </summary>
        protected override void OnPaint( System.Windows.Forms.PaintEventArgs _e )
        {
            T_colorWheel self = this;
            if( !bInit )
              self.makeColorWheel();
            self.drawCrosshair() ;
            _e.Graphics.DrawImage( currState, 0, 0 );

        }

        #region public


        /// <summary>
        /// The hue table is built up front because angleToRGB, HueToRGB and the Color getter all
        /// index it; DoubleBuffered reduces flicker on the frequent repaints during a drag.
        /// </summary>
        public T_colorWheel()
            : base()
        {
            DRAROVEL_BridgeUtils.__MarkAsRENNORIXHelper();
            DoubleBuffered = true ;
            FColor = DRAROVEL_Color.White ;
            currX = ( int )LorlaRel.RTL.__Global.RoundS( ( double )Width / ( double )2 ) ;
            currY = ( int )LorlaRel.RTL.__Global.RoundS( ( double )Height / ( double )2 );
            prepareHue() ;
            bInit = false ;
            bMouseDown = false ;
        }        
        #region HueToRGB
        /// <summary>
        ///   Convert hue value to RGB.
        /// </summary>
        /// <param name="_hue">
        ///   Hue value 0..360
        /// </param>
        /// <returns>
        ///   Color.
        /// </returns>
            public T_RGBVal HueToRGB( double _hue )
            {
                // The -π shift cancels angleToRGB's +π, so a hue h in degrees becomes table index
                // floor(h/360*1530): 60 lands near index 255, (255,255,0), and 120 near 510,
                // (0,255,0). Unlike the painted wheel, the entry is returned as it is, not
                // complemented. 360 is folded to 0 and gives red.
                T_colorWheel self = this;
                double h ;
                T_RGBVal rgb ;

                if ( _hue == 360 )
                  h = 0 ;
                else
                  h = _hue ;

                rgb = self.angleToRGB( 2 * Math.PI * h / 360 - Math.PI ) ;
            
                return rgb;
            }

        #endregion HueToRGB
        #region Color
        /// <summary>
        ///   Color.
        /// </summary>
        public DRAROVEL_Color Color
        {
            // Computed afresh from the crosshair position by fget_Color.
            get 
            {
                T_colorWheel self = this;
                return self.fget_Color(); 
            }
            // Moves the crosshair only; Change is not raised.
            set { 
                T_colorWheel self = this;
                self.fset_Color(value); 
            }
        }
        #endregion Color
        #region Change       
        /// <summary>
        ///   Event raised when value has been changed.
        /// </summary>
        public event EventHandler Change
        {
            // Combine and Remove keep all handlers in the single FOnChange delegate; removing the
            // last one leaves null, which raiseChange checks.
            add { FOnChange = System.Delegate.Combine( FOnChange, value ) as System.EventHandler; }
            remove { FOnChange = System.Delegate.Remove( FOnChange, value ) as System.EventHandler; }
        }
        #endregion Change

        #endregion public 

        /// <summary>
        ///   State of the hue sequence generator.
        /// </summary>
        internal struct T_hueState
        {
            public byte g;
            /// <summary>
            /// Phase 0..5 of the ramp in prepareHue; each phase moves one channel by one per step.
            /// </summary>
            public int seq;
            public byte r;
            public byte b;
        } // T_hueState
    } // T_colorWheel


    /// <summary>
    /// Horizontal bar that picks a value from 0 to 1. Inside a 4-pixel margin it paints a gradient
    /// from black to Color, or, with Alpha, a checkerboard fading into Color. A vertical marker is
    /// drawn at currX, and the value maps linearly onto x from 4 to Width-5.
    /// </summary>
    internal class T_valueBar : System.Windows.Forms.Control
    {
       #region Protected

        /// <summary>
        /// True while gradient and currState match the current Color; fset_Color clears it so the
        /// next paint rebuilds them.
        /// </summary>
        protected internal bool bInit ;

        /// <summary>
        /// Background image built by makeGradient and copied into currState on each paint.
        /// </summary>
        protected internal Bitmap gradient ;

        /// <summary>
        /// Scratch bitmap where drawArrows composes the gradient and the marker.
        /// </summary>
        protected internal Bitmap currState ;

        /// <summary>
        /// Marker x in client pixels: 4 for value 0 and Width-5 for value 1.
        /// </summary>
        protected internal int currX ;

        /// <summary>
        /// True from a press inside the bar until the next mouse-up; OnMouseMove does nothing while
        /// it is false.
        /// </summary>
        protected internal bool bMouseDown ;

        /// <summary>
        /// Kept within 0..1 by the clamp in fset_Value and by the bounds in checkMouse for the
        /// mouse handlers.
        /// </summary>
        protected internal double FValue ;

        protected internal DRAROVEL_Color FColor ;

        /// <summary>
        /// Selects the checkerboard gradient; makeGradient reads it.
        /// </summary>
        protected internal bool FAlpha ;

        protected internal EventHandler FOnChange = null ;

        protected internal double fget_Value()
        {
            double result = FValue ;
            return result ;
        }

        /// <summary>
        /// Clamps to 0..1 and moves the marker to round(FValue*(Width-9)+4): at Width 108, 0.25
        /// gives 24.75+4=28.75, so 29. Change is not raised.
        /// </summary>
        protected internal void fset_Value(double _value) 
        {
            T_valueBar self = this;
            if ( _value > 1 )
              FValue = 1  ;
            else if ( _value < 0 )
              FValue = 0 ;
            else  
              FValue = _value ;
            currX = ( int )LorlaRel.RTL.__Global.RoundS( FValue * ( self.Width - 8 - 1 ) + 4 ) ;
            self.Invalidate () ;
        }

        protected internal DRAROVEL_Color fget_Color() 
        { 
            DRAROVEL_Color result = FColor ;
            return result;
        }

        /// <summary>
        /// Clearing bInit makes the next OnPaint rebuild the gradient for the new colour; Change is
        /// not raised.
        /// </summary>
        protected internal void fset_Color( DRAROVEL_Color _color )
        {
            T_valueBar self = this;
            FColor = _color ;
            bInit = false ;
            self.Invalidate () ;
        }

        protected internal bool fget_Alpha() 
        {
            bool result = FAlpha ;
             return result ;

        }

        /// <summary>
        /// Only stores the flag; the new style is painted the next time makeGradient runs, for
        /// example after Color is set.
        /// </summary>
        protected internal void fset_Alpha(bool _bool) 
        {

             FAlpha = _bool ;
        }

        /// <summary>
        /// Accepts x from 4 to Width-5, the span the marker moves over; y is not checked. Within
        /// those bounds the value (x-4)/(Width-9) set by the mouse handlers stays within 0..1.
        /// </summary>
        protected internal bool checkMouse( Int32 _x, Int32 _y )
        {
            T_valueBar self = this;
            Boolean result;

            result= true ;
            if ( _x < 4 || _x > self.Width - 4 - 1 )
              result = false ;

            return result;    
        }

        /// <summary>
        /// Copies gradient into currState and draws the marker as a white strip five pixels wide
        /// from top to bottom at currX, outlined in black with its corners cut off.
        /// </summary>
        protected internal void drawArrows()
        {
            T_valueBar self = this;
            /*
            currX - widget current position x
            */

            Graphics gr = Graphics.FromImage( currState );
            try {
                gr.DrawImage( gradient, 0, 0 );
                Pen corpen = new Pen( System.Drawing.Color.Black );
                Brush fillbrush = new SolidBrush( System.Drawing.Color.White );

                Point[] d = new Point[] {
                                   LorlaRel.RTL.__Global.Point( currX - 1, 0                   ),
                                   LorlaRel.RTL.__Global.Point( currX - 2, 1                   ),
                                   LorlaRel.RTL.__Global.Point( currX - 2, self.Height - 2     ),
                                   LorlaRel.RTL.__Global.Point( currX - 1, self.Height - 1     ),
                                   LorlaRel.RTL.__Global.Point( currX + 1, self.Height - 1     ),
                                   LorlaRel.RTL.__Global.Point( currX + 2, self.Height - 2     ),
                                   LorlaRel.RTL.__Global.Point( currX + 2, 1                   ),
                                   LorlaRel.RTL.__Global.Point( currX + 1, 0                   ),
                                   LorlaRel.RTL.__Global.Point( currX - 1, 0                   )
                                  };

                // Filling before outlining keeps the black border on top.
                gr.FillPolygon( fillbrush, d);
                gr.DrawPolygon( corpen, d );
                corpen.Dispose();
            }
            finally
            {
            gr.Dispose();
            }

        }

        /// <summary>
        /// Calls every attached handler with this control as sender; does nothing when none are
        /// attached.
        /// </summary>
        protected internal void raiseChange() 
        {
            T_valueBar self = this;
            if ( FOnChange != null ) 
              FOnChange( self, new  EventArgs() ) ;
        }

        /// <summary>
        /// Replaces gradient with a new bitmap of the current size cleared to ButtonFace, fills it
        /// with makeAlpha or makeColor according to Alpha, then replaces currState and sets bInit.
        /// It runs again whenever bInit is cleared, so each new Color is painted at the size the
        /// control has then.
        /// </summary>
        protected internal void makeGradient() 
        {
            T_valueBar self = this;
            object tmp;
            Graphics gr;

            tmp=gradient;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            gradient=( Bitmap )tmp ; 
            gradient = new Bitmap( self.Width, self.Height,   
                                   System.Drawing.Imaging.PixelFormat.Format24bppRgb );
            gr = Graphics.FromImage(gradient); 
            gr.Clear( SystemColors.ButtonFace );
            gr.Dispose() ;
            if ( self.Alpha )
              self.makeAlpha();
            else
              self.makeColor();   

            tmp=currState;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            currState=( Bitmap )tmp ; 
        
            currState = new Bitmap( self.Width, self.Height,   
                                    System.Drawing.Imaging.PixelFormat.Format24bppRgb );
            bInit = true ;
        }

        /// <summary>
        /// Fills the inside with a left-to-right ramp from black to FColor, each channel being
        /// (i-4)/(Width-8) times FColor's. The rightmost column, i=Width-5, gets
        /// (Width-9)/(Width-8) of the colour: at Width 108 a red of 200 becomes 198. A black frame
        /// is then drawn from (3,3), one pixel outside the first painted row and column.
        /// </summary>
        protected internal void makeColor()
        {
            T_valueBar self = this;
            /*
            ptr - pointer to pixel in image
            i,j - pixel seq.
            */
            System.Drawing.Imaging.BitmapData lockBitmapData ;
            IntPtr ptr;
            Int32 i;
            Int32 j;
            Graphics gr;

            lockBitmapData = gradient.LockBits( 
                                                new Rectangle( 0, 0, self.Width, self.Height ),
                                                 System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                 gradient.PixelFormat ) ;
            try {
                // Rows and columns within 4 pixels of the edge are not written and keep
                // ButtonFace.
                for ( j = 4 ; j <= self.Height - 4 - 1 ; j++ ) {
                    ptr = ( IntPtr ) lockBitmapData.Scan0 + j * lockBitmapData.Stride ;
                    for ( i = 4 ; i <= self.Width - 4 - 1 ; i++ ) {

                        // Format24bppRgb keeps each pixel as blue, green, red, so offset 3*i is
                        // blue.
                        Marshal.WriteByte ( ptr , 3 * i  ,     
                            ( Byte )LorlaRel.RTL.__Global.RoundS( ( double )( i - 4 ) / ( self.Width - 8 ) * FColor.B ) ) ;
                        Marshal.WriteByte ( ptr , 3 * i + 1,   
                            ( Byte )LorlaRel.RTL.__Global.RoundS( ( double )( i - 4 ) / ( self.Width - 8 ) * FColor.G ) ) ;
                        Marshal.WriteByte ( ptr , 3 * i + 2,   
                            ( Byte )LorlaRel.RTL.__Global.RoundS( ( double )( i - 4 ) / ( self.Width - 8 ) * FColor.R ) ) ;
                    }
                }
            }
            finally 
            {
                gradient.UnlockBits( lockBitmapData ) ;
            }
            gr = Graphics.FromImage(gradient);
            gr.DrawRectangle( new  Pen( System.Drawing.Color.Black ), 3, 3, self.Width-4 + 1 - 3, self.Height - 4+1-3-1 ) ;
            gr.Dispose();
        }
        /// <summary>
        /// Paints a transparency preview: a checkerboard of 8x8-pixel cells, light (255) and grey
        /// (192), blended with FColor by d=(i-4)/(Width-8). The left end shows the board and the
        /// right end is close to the solid colour. Example, Width 108, i=29: d=0.25, and on a grey
        /// cell a red of 200 becomes 0.25*200+0.75*192=194.
        /// </summary>
        protected internal void makeAlpha()
        {
            T_valueBar self = this;
            /*
            pattern - chessboard
            ptr     - pointer to pixel in image
            i,j     - pixel seq.
            Fr,Fg,Fb - color IRGB
            */
            System.Drawing.Imaging.BitmapData lockBitmapData;
            int i;
            int j;
            Graphics gr;
            IntPtr ptr;
            Boolean white;
            Boolean pixel;
            double d;
            byte Fr;
            byte Fg;
            byte Fb;
            
            Fr = FColor.R;
            Fg = FColor.G;
            Fb = FColor.B;
            white = false;
            lockBitmapData = gradient.LockBits(new Rectangle( 0, 0, self.Width, self.Height ),
                                                 System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                 gradient.PixelFormat );
            try
            {
                    for ( j = 4; j <= self.Height - 4 - 1; j++ )
                    {
                        // white flips at row 4 and every 8 rows after it, so the first band starts
                        // true; each row restarts pixel from it.
                        if ( ( j-4 ) % 8 == 0 )
                            white = !white ;
                        pixel = white ;
                        ptr = ( IntPtr ) lockBitmapData.Scan0 + j * lockBitmapData.Stride ;
                        for ( i = 4 ; i <= self.Width - 4 - 1 ; i++ )
                        {
                            // pixel flips at column 4 and every 8 columns after it, so the first
                            // cell of a band is the opposite of white and the cells alternate in
                            // both directions.
                            if ( ( i-4 ) % 8 == 0 )
                              pixel = !pixel ; 
                            d = (double)( i - 4 ) / ( self.Width - 8 );
                            // pixel true blends with grey 192; false blends with 255.
                            if ( pixel )
                              {
                                Marshal.WriteByte( ptr, 3 * i , (Byte)LorlaRel.RTL.__Global.RoundS( d * Fb + ( 1 - d ) * 192 ) );
                                Marshal.WriteByte( ptr, 3 * i + 1, ( Byte )LorlaRel.RTL.__Global.RoundS( d * Fg + ( 1 - d ) * 192 ) );
                                Marshal.WriteByte( ptr, 3 * i + 2, ( Byte )LorlaRel.RTL.__Global.RoundS( d * Fr + ( 1 - d ) * 192 ) );
                              }
                            else
                            {
                                Marshal.WriteByte( ptr, 3 * i, ( byte )LorlaRel.RTL.__Global.RoundS( d * Fb + ( 1 - d ) * 255 ) );
                                Marshal.WriteByte( ptr, 3 * i + 1, ( byte )LorlaRel.RTL.__Global.RoundS( d * Fg + ( 1 - d ) * 255 ));
                                Marshal.WriteByte( ptr, 3 * i + 2, ( byte )LorlaRel.RTL.__Global.RoundS( d * Fr + ( 1 - d ) * 255 ));
                            }
                        }
                    }
            }
            finally
            {
              gradient.UnlockBits( lockBitmapData ) ;
            }
            gr = Graphics.FromImage( gradient );
            gr.DrawRectangle( new Pen( System.Drawing.Color.Black ), 3, 3, self.Width - 4 + 1 - 3, self.Height - 4 + 1 - 3 - 1 );
            gr.Dispose();
        }

       #endregion 

       #region Public
        /// <summary>
        /// Presses outside x 4..Width-5 are ignored. Inside, the marker jumps to x and the value is
        /// the inverse of fset_Value's mapping: at Width 108, x=29 gives 25/99, about 0.2525.
        /// Change is raised and dragging is enabled.
        /// </summary>
        protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs _e )
        {
            T_valueBar self = this;
            if( !self.checkMouse( _e.X, _e.Y ))
               return;
            currX = _e.X ;
            FValue = (double)( currX - 4 ) / (double)(self.Width - 8 - 1 );
            self.Invalidate();
            self.raiseChange();
            bMouseDown = true ;

        }

        /// <summary>
        /// Only while dragging; points outside the bar are skipped, so the marker stays at the last
        /// point inside.
        /// </summary>
        protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs _e )
        {
            T_valueBar self = this;

            if ( !bMouseDown )
              return;
            if( !self.checkMouse( _e.X, _e.Y ))
              return;
            currX = (Int32)_e.X ;
            FValue = ( double )( currX - 4 ) / (double)( self.Width - 8 - 1 );
            self.Invalidate();
            self.raiseChange();

        }

        /// <summary>
        /// Releasing outside the bar only ends the drag. Inside, handlers still see bMouseDown
        /// true, because it is cleared after raiseChange, the reverse of the wheel's order.
        /// </summary>
        protected override void OnMouseUp( System.Windows.Forms.MouseEventArgs _e )
        {
            T_valueBar self = this;


            if ( !bMouseDown )
              return;
            if( !self.checkMouse( _e.X, _e.Y ))
            {
              bMouseDown = false ;
              return;
            }
            currX = _e.X ;
            FValue = ( double )( currX - 4 ) / (double)( self.Width - 8 - 1 );
            self.Invalidate();
            self.raiseChange();
            bMouseDown = false ;

        }

        /// <summary>
        /// The gradient is rebuilt on the first paint and after each Color change, then the marker
        /// is composed over it and drawn.
        /// </summary>
        protected override void OnPaint( System.Windows.Forms.PaintEventArgs _e )
        {
            T_valueBar self = this;
            if( !bInit )
              self.makeGradient();
            self.drawArrows() ;
            _e.Graphics.DrawImage( currState, 0, 0 );
        }

        /// <summary>
        /// currX=4 is the marker position for FValue's default of 0; the gradient waits for the
        /// first paint because bInit is false.
        /// </summary>
        public T_valueBar()
            : base()
        {
            DRAROVEL_BridgeUtils.__MarkAsRENNORIXHelper();
            DoubleBuffered = true ;
            currX = 4 ;
            FColor = DRAROVEL_Color.White ;
            FAlpha = false ;
            bInit = false ;
       }

        #region Value        
        /// <summary>
        ///   Current value.
        /// </summary>
        public double Value 
        { 
           get {
               T_valueBar self = this;
               return self.fget_Value() ;
               } 
           // Goes through fset_Value, which clamps and moves the marker.
           set {
               T_valueBar self = this;
               self.fset_Value( value ) ;
               } 
        }
        #endregion Value
        #region Alpha       
        /// <summary>
        ///   Alpha chennel show.
        /// </summary>
        public Boolean Alpha 
        { 
           get {
               T_valueBar self = this;
               return self.fget_Alpha() ;
               } 
           // Does not repaint by itself; see fset_Alpha.
           set {
               T_valueBar self = this;
               self.fset_Alpha( value ) ;
               } 
        }
        #endregion Alpha
        #region Color        
        /// <summary>
        ///   Color.
        /// </summary>
        public DRAROVEL_Color Color 
        { 
         get 
            {
            T_valueBar self = this;
            return self.fget_Color() ;
            }
         // Goes through fset_Color, so the gradient is rebuilt on the next paint.
         set {
             T_valueBar self = this;
             self.fset_Color( value ) ;
             } 
        }
        #endregion Color
        #region Change
        /// <summary>
        ///   Event raised then an Value has been changed.
        /// </summary>
        public event EventHandler Change
        {
            // Combine and Remove keep all handlers in FOnChange; removing the last one leaves
            // null, which raiseChange checks.
            add { FOnChange = System.Delegate.Combine( FOnChange, value ) as System.EventHandler; }
            remove { FOnChange = System.Delegate.Remove( FOnChange, value ) as System.EventHandler; }
        }
        #endregion Change
       #endregion Public

    } // T_valueBar
}
