/*
 * Implements two WinForms color pickers on top of PvlPaintPanel: a hue/saturation wheel with a
 * crosshair, and a horizontal bar with a draggable marker. Each control renders its picture once
 * into a cached 24-bit bitmap, built on the first paint. Each later paint copies that bitmap into
 * a buffer bitmap, draws the marker over it, and blits the buffer to the panel. Mouse down inside
 * the control starts a drag, moves update the marker, and mouse up ends the drag. All pixel work
 * uses the logical size multiplied by Context.PPIFix and GUIScale, here called the scaled size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;


namespace Internal
{
    /// <summary>
    /// Wheel picker. The wheel sits inside a 7-pixel margin. Its center is white, and colors grow
    /// more saturated toward the rim. The picked color is read back from the crosshair position
    /// whenever Color is queried.
    /// </summary>
    internal class WinFormsColorWheel : DRAROVEL_PvlColorWheel
    {
        /// <summary>
        /// False until makeColorWheel has built wheelBitmap and bufferBitmap; doPaint checks it to
        /// build them lazily.
        /// </summary>
        private bool wheelReady;
        /// <summary>
        /// Cached wheel image at scaled size; pixels outside the circle keep the panel background
        /// color.
        /// </summary>
        private Bitmap wheelBitmap ;
        /// <summary>
        /// Scratch bitmap that drawCrosshair composes into; it is created by makeColorWheel, so it
        /// is null before the first paint.
        /// </summary>
        private Bitmap bufferBitmap ;
        /// <summary>
        /// Crosshair position in scaled panel pixels; it is the single source of truth for the
        /// selected color.
        /// </summary>
        private int crossX;
        private int crossY;
        /// <summary>
        /// Set by an accepted mouse down and cleared by mouse up; mouse moves are ignored while it
        /// is false.
        /// </summary>
        private bool dragging;
        #region WinFormsColorWheel()

        /// <summary>
        /// Builds the paint panel, parents it to the context's parent control, and wires the paint
        /// and mouse handlers. It then puts the crosshair at the panel center.
        /// </summary>
        public WinFormsColorWheel(PvlControlContext context) : base(context)
        {

            RuntimeBootstrap.Loader.Initialize();
            PvlRuntime.Initialize();
            context.RegisteredControls.Register(this);
            context.RegisteredControls.Register(this);
            // The panel has to exist and be parented before initControl and the handler wiring
            // below, because they all go through oControl.
            oControl = new PvlPaintPanel();
            (oControl as Control).Parent = context.oParent as System.Windows.Forms.Control;
            initControl();
            (oControl as PvlPaintPanel).PaintEvent =new DRAROVEL_PvlEvent(doPaint);
            (oControl as PvlPaintPanel).MouseDown += new System.Windows.Forms.MouseEventHandler(doMouseDown);
            (oControl as PvlPaintPanel).MouseUp += new System.Windows.Forms.MouseEventHandler(doMouseUp);
            (oControl as PvlPaintPanel).MouseMove += new System.Windows.Forms.MouseEventHandler(doMouseMove);
            // Centers the crosshair: with a 100-pixel scaled width, crossX = 50, which is the
            // white center of the wheel.
            crossX = (int)LorlaRel.RTL.__Global.RoundS(Width * Context.PPIFix * __Global.GUIScale / 2f);
            crossY = (int)LorlaRel.RTL.__Global.RoundS(Height * Context.PPIFix * __Global.GUIScale / 2f);
            prepareHue();
            // Defers the bitmap work to the first doPaint, so the control can be sized before the
            // wheel is rendered.
            wheelReady = false;
            dragging = false;

        }
        #endregion

        #region protected & internal
        #region fget_Color()

        /// <summary>
        /// Turns the crosshair position back into a color with the same geometry makeColorWheel
        /// uses, so the result matches the pixel under the crosshair. dy is measured upward,
        /// because screen Y grows downward. The +7/-7 terms remove the margin.
        /// </summary>
        protected internal override DRAROVEL_Color fget_Color()
        {
            WinFormsColorWheel self = this;
            DRAROVEL_PvlRGBVal rgb;
            double radiusX;
            { radiusX = (self.Width * self.Context.PPIFix * __Global.GUIScale - 14f) / 2f; }
            double radiusY;
            { radiusY = (self.Height * self.Context.PPIFix * __Global.GUIScale - 14f) / 2f; }
            double dx;
            double dy;
            { dy = radiusY - crossY + 7; }
            { dx = crossX - radiusX - 7; }
            { rgb = self.angleToRGB(LorlaRel.RTL.__Global.ArcTan2(dy, dx)); }
            // Distance from the center as a fraction of the horizontal radius. Clamping it to 1
            // makes a crosshair outside the circle give the rim color.
            double dist;
            { dist = LorlaRel.RTL.__Global.Sqrt(dx * dx + dy * dy) / radiusX; }
            if (dist > 1)
                dist = 1;
            // Each channel is 255 minus dist times angleToRGB's channel. Worked example at a
            // 100-pixel scaled size: a crosshair at (50, 50) gives dx = dy = 0 and dist = 0, so
            // the result is (255, 255, 255).
            DRAROVEL_Color result;
            { result = DRAROVEL_Color.FromRGB((byte)LorlaRel.RTL.__Global.RoundS(255 - dist * rgb.R), (byte)LorlaRel.RTL.__Global.RoundS(255 - dist * rgb.G), (byte)LorlaRel.RTL.__Global.RoundS(255 - dist * rgb.B)); }
            return result;
        }
        #endregion

        #region fset_Color()

        /// <summary>
        /// Places the crosshair for a given color. The HSV hue becomes an angle and the saturation
        /// becomes the distance from the center. The panel is then invalidated so the crosshair is
        /// redrawn.
        /// </summary>
        protected internal override void fset_Color(DRAROVEL_Color _color)
        {
            WinFormsColorWheel self= this;
            double hue = 0;
            double saturation = 0;
            double brightness = 0;
            // Only hue and saturation feed the position below.
            _color.ToHSV(ref hue, ref saturation, ref brightness);
            double angle;
            {
                // Hue is treated as a fraction of a full turn: 0.25 gives pi/2, which points
                // straight up from the center.
                angle = 2 * Math.PI * hue;
            }
            // The cosine part moves the crosshair horizontally. The sine part is subtracted from
            // the center Y, because screen Y grows downward.
            double radius, cosPart;
            double sinPart;
            { sinPart = saturation * LorlaRel.RTL.__Global.Sin(angle); }
            { cosPart = saturation * LorlaRel.RTL.__Global.Cos(angle); }
            { radius = (self.Width * self.Context.PPIFix * __Global.GUIScale - 14f) / 2f; }
            { crossX = (int)LorlaRel.RTL.__Global.RoundS(cosPart * radius + self.Width * self.Context.PPIFix * __Global.GUIScale / 2f); }
            { crossY = (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale / 2f - sinPart * radius); }
            (oControl as Control).Invalidate();
        }
        #endregion

        #region makeColorWheel()

        /// <summary>
        /// Renders the wheel into wheelBitmap pixel by pixel through LockBits. It then allocates
        /// bufferBitmap at the same size and marks the wheel ready. drawCrosshair depends on both
        /// bitmaps existing.
        /// </summary>
        protected internal override void makeColorWheel()
        {
            WinFormsColorWheel self = this;
            // The 24bpp format fixes each pixel at 3 bytes, which the 3 * col offsets below rely
            // on.
            wheelBitmap = new Bitmap((int)LorlaRel.RTL.__Global.RoundS((double)self.Width*self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS((double)self.Height*self.Context.PPIFix * __Global.GUIScale), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics gr = Graphics.FromImage(wheelBitmap);
            // Pre-fills with the panel background, so the corners outside the circle, which the
            // loop skips, blend with the control.
            gr.Clear((oControl as Control).BackColor);
            gr.Dispose();
            System.Drawing.Imaging.BitmapData data;
            // Radius is half of the scaled size less the two 7-pixel margins: a 100-pixel width
            // gives (100 - 14) / 2 = 43.
            int radiusX =(int) LorlaRel.RTL.__Global.RoundS((double)(self.Width * self.Context.PPIFix * __Global.GUIScale - 14f) / 2f);
            int radiusY =(int) LorlaRel.RTL.__Global.RoundS((double)(self.Height * self.Context.PPIFix * __Global.GUIScale - 14f) / 2f);
            { data = wheelBitmap.LockBits(new System.Drawing.Rectangle(0, 0, wheelBitmap.Width, wheelBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, wheelBitmap.PixelFormat); }
            // The try/finally makes sure UnlockBits runs even if a pixel write throws, so the
            // bitmap does not stay locked.
            try
            {
                int dx, dy;
                double dist, angle;
                DRAROVEL_PvlRGBVal rgb;
                // Rows and columns run from 7 to size - 8, which covers exactly the area inside
                // the margin.
                int row = 7, col=0;
                IntPtr line;
                int lastRow, lastCol;
                { lastRow=wheelBitmap.Height - 7 - 1;
                    row=7;
                    // The inclusive upper bound is bumped by one so that the do/while stops after
                    // the last valid row; the guard skips the loop when the bitmap is too small.
                    if(row<=lastRow) { lastRow++;
                    // Stride is used rather than width * 3, because GDI+ pads each row to a 4-byte
                    // boundary.
                    do{ { line = data.Scan0 + row * data.Stride; }
                    { dy = radiusY - row + 7; }
                    { lastCol=wheelBitmap.Width - 7 - 1;
                       col=7;
                        if(col<=lastCol) { lastCol++;
                        // Same centering as fget_Color: at width 100 and radius 43, col 50 gives
                        // dx = 0, and row 7 gives dy = 43, the top of the circle.
                        do{ { dx = col - radiusX - 7; }
                        { dist=LorlaRel.RTL.__Global.Sqrt((double)(dx*dx + dy*dy)) / radiusX; }
                        // Pixels outside the unit circle keep the background. In a do/while,
                        // continue jumps to the condition, so ++col still runs.
                        if (dist > 1)
                            continue;
                        { angle = LorlaRel.RTL.__Global.ArcTan2((double)dy, (double)dx); }
                        { rgb = self.angleToRGB(angle); }
                        // In memory, a 24bpp pixel is stored as blue, green, red, so B goes at
                        // offset 0 and R at offset 2.
                        System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * rgb.B)));
                        System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 1, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * rgb.G)));
                        System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 2, (byte)(255 - LorlaRel.RTL.__Global.RoundS(dist * rgb.R)));
                        } while( ++col != lastCol); } }
                    } while( ++row != lastRow); } } }
                finally
                {
                    // Unlocking has to happen before the bitmap is drawn anywhere else.
                    wheelBitmap.UnlockBits(data);

                }
            { bufferBitmap = new Bitmap((int)LorlaRel.RTL.__Global.RoundS((double)self.Width * self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS((double)self.Height * self.Context.PPIFix * __Global.GUIScale), System.Drawing.Imaging.PixelFormat.Format24bppRgb); }
            { wheelReady = true; }
        }
        #endregion

        #region drawCrosshair()

        /// <summary>
        /// Copies the cached wheel into bufferBitmap, then draws a crosshair with four arms over
        /// it. Each arm leaves a 2-pixel gap at the center and is three black lines, from 2 to 6
        /// pixels out, with a white line from 3 to 5 in the middle.
        /// </summary>
        protected internal override void drawCrosshair()
        {
            WinFormsColorWheel self = this;
            Graphics gr = Graphics.FromImage(bufferBitmap);
            try
            {
                { gr.DrawImage(wheelBitmap, 0, 0); }
                // Both pens are disposed at the end of the try block.
                Pen blackPen = new Pen(System.Drawing.Color.Black);
                Pen whitePen = new Pen(System.Drawing.Color.White);
                // A crosshair at exactly (0, 0) is moved to the center. This uses the unscaled
                // Width / 2 and Height / 2.
                if ((crossX == 0) && (crossY == 0))
                {
                    crossX = (int)LorlaRel.RTL.__Global.RoundS(self.Width / 2d);
                    crossY = (int)LorlaRel.RTL.__Global.RoundS(self.Height / 2d);
                }
                { gr.DrawLine(blackPen, crossX - 1, crossY - 2, crossX - 1, crossY - 6); }
                { gr.DrawLine(blackPen, crossX, crossY - 2, crossX, crossY - 6); }
                { gr.DrawLine(whitePen, crossX, crossY - 3, crossX, crossY - 5); }
                { gr.DrawLine(blackPen, crossX + 1, crossY - 2, crossX + 1, crossY - 6); }
                { gr.DrawLine(blackPen, crossX - 1, crossY + 2, crossX - 1, crossY + 6); }
                { gr.DrawLine(blackPen, crossX, crossY + 2, crossX, crossY + 6); }
                { gr.DrawLine(whitePen, crossX, crossY + 3, crossX, crossY + 5); }
                { gr.DrawLine(blackPen, crossX + 1, crossY + 2, crossX + 1, crossY + 6); }
                { gr.DrawLine(blackPen, crossX - 2, crossY - 1, crossX - 6, crossY - 1); }
                { gr.DrawLine(blackPen, crossX - 2, crossY, crossX - 6, crossY); }
                { gr.DrawLine(whitePen, crossX - 3, crossY, crossX - 5, crossY); }
                { gr.DrawLine(blackPen, crossX - 2, crossY + 1, crossX - 6, crossY + 1); }
                { gr.DrawLine(blackPen, crossX + 2, crossY - 1, crossX + 6, crossY - 1); }
                { gr.DrawLine(blackPen, crossX + 2, crossY, crossX + 6, crossY); }
                { gr.DrawLine(whitePen, crossX + 3, crossY, crossX + 5, crossY); }
                { gr.DrawLine(blackPen, crossX + 2, crossY + 1, crossX + 6, crossY + 1); }
                { blackPen.Dispose(); }
                { whitePen.Dispose(); }
            }
            finally
            {
                gr.Dispose();
            }
        }
        #endregion
        #endregion

        #region private
        #region doPaint
        /// <summary>
        /// Paint handler. It builds the wheel lazily, redraws the crosshair into the buffer, and
        /// draws the buffer in one call. The order matters, because drawCrosshair needs the bitmaps
        /// that makeColorWheel creates.
        /// </summary>
        protected internal void doPaint(object _args)
        {
            if (!wheelReady)
            {
                makeColorWheel();
            }
            // The crosshair is redrawn on every paint, because it moves independently of the
            // cached wheel.
            drawCrosshair();
            (_args as System.Windows.Forms.PaintEventArgs).Graphics.DrawImage(bufferBitmap, 0, 0);
        }
        #endregion
        #region doMouseDown
        /// <summary>
        /// Starts a drag only when checkMouse accepts the point. Otherwise the press is ignored and
        /// dragging stays false. No change event is raised here.
        /// </summary>
        protected internal void doMouseDown(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorWheel self = this;
            if (!self.checkMouse(_e.X, _e.Y))
                return ;
            { crossX = _e.X; }
            { crossY = _e.Y; }
            { (oControl as Control).Invalidate(); }
            { dragging = true; }
        }
        #endregion
        #region doMouseMove

        /// <summary>
        /// While dragging, each accepted move relocates the crosshair, notifies listeners, and
        /// repaints. Moves that checkMouse rejects leave the crosshair where it was.
        /// </summary>
        protected internal void doMouseMove(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorWheel self = this;
            if (!dragging)
                return;
            if (!self.checkMouse(_e.X, _e.Y))
                return;
            { crossX = _e.X; }
            { crossY = _e.Y; }
            // The change event fires only when a handler is assigned to FOnChange.
            if (FOnChange != null)
            {
                self.raiseChange();
            }
            { (oControl as Control).Invalidate(); }
        }
        #endregion
        #region doMouseUp()

        /// <summary>
        /// Ends a drag. A release that checkMouse rejects just clears dragging and returns, with no
        /// move and no change event. An accepted release moves the crosshair and then notifies.
        /// </summary>
        protected internal void doMouseUp(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorWheel self = this;
            if (!dragging)
                return;
            // Both checks run the same test: the first clears the drag and the second returns, so
            // nothing below runs for a rejected point.
            if (!self.checkMouse(_e.X, _e.Y))
                { dragging = false; }
            if (!self.checkMouse(_e.X, _e.Y))
                return;
            { crossX = _e.X; }
            { crossY = _e.Y; }
            { (oControl as Control).Invalidate(); }
            { dragging = false; }
            if (FOnChange != null)
            {
                self.raiseChange();
            }
        }
        #endregion
        #endregion
		#region Public

        #region SetFocus
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override void SetFocus() 
        {
            (oControl as System.Windows.Forms.Control).Focus();
        }
		#endregion
        #endregion
    }
    #region WinFormsColorBar
    /// <summary>
    /// Color selector chart with bar.
    /// This class is only for internal use.
    /// </summary>
    internal class WinFormsColorBar : DRAROVEL_PvlColorBar
    {
        /// <summary>
        /// False until makeGradient has built gradientBitmap and bufferBitmap. fset_Color clears it
        /// to force a rebuild on the next paint.
        /// </summary>
        protected bool gradientReady;
        /// <summary>
        /// Cached bar image at scaled size, with the gradient inside a 4-pixel border.
        /// </summary>
        protected System.Drawing.Bitmap gradientBitmap;
        /// <summary>
        /// Scratch bitmap that drawArrows composes into before the paint blits it.
        /// </summary>
        protected System.Drawing.Bitmap bufferBitmap;
        /// <summary>
        /// Marker center in scaled pixels. fset_Value maps 0..1 onto the range from 4 to scaled
        /// width - 5.
        /// </summary>
        protected int markerX;
        protected bool dragging;
        #region WinFormsColorBar()

        /// <summary>
        /// Builds and wires the paint panel the same way the wheel does, then starts with a white,
        /// non-alpha bar whose gradient is built on the first paint.
        /// </summary>
        public WinFormsColorBar(PvlControlContext context)
            : base(context)
        {

            RuntimeBootstrap.Loader.Initialize();
            PvlRuntime.Initialize();
            context.RegisteredControls.Register(this);
            context.RegisteredControls.Register(this);
            oControl = new PvlPaintPanel();
            (oControl as Control).Parent = context.oParent as System.Windows.Forms.Control;
            initControl();
            (oControl as PvlPaintPanel).PaintEvent = new DRAROVEL_PvlEvent(doPaint);
            (oControl as PvlPaintPanel).MouseDown += new System.Windows.Forms.MouseEventHandler(doMouseDown);
            (oControl as PvlPaintPanel).MouseUp += new System.Windows.Forms.MouseEventHandler(doMouseUp);
            (oControl as PvlPaintPanel).MouseMove += new System.Windows.Forms.MouseEventHandler(doMouseMove);

            gradientReady = false;
            dragging = false;
            FColor = DRAROVEL_Color.White;
            FAlpha = false;
        }
        #endregion
        #region protected & internal

        #region fget_Color()

        protected internal override LorlaRel.RENNORIX.DRAROVEL_Color fget_Color()
        {
            LorlaRel.RENNORIX.DRAROVEL_Color result;
            { result = FColor; }
            return result;
        }
        #endregion
        #region fset_Color()

        /// <summary>
        /// Stores the color and drops the cached gradient, because both makeColor and makeAlpha
        /// bake FColor into the pixels.
        /// </summary>
        protected internal override void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color _color)
        {
            { FColor = _color; }
            { gradientReady = false; }
            { (oControl as PvlPaintPanel).Invalidate(); }
        }
        #endregion
        #region fget_Value()

        protected internal override double fget_Value()
        {
            double result;
            { result = FValue; }
            return result;
        }
        #endregion
        #region fset_Value()

        /// <summary>
        /// Clamps the value to 0..1 and moves the marker. Example: at a scaled width of 108, 0.5
        /// gives 0.5 * 99 + 4 = 53.5, which rounds through RoundS. The endpoints map to 4 and 103.
        /// </summary>
        protected internal override void fset_Value(double _value)
        {
            WinFormsColorBar self = this;
            if (_value > 1)
            {
                { FValue = 1; }
            }
            else
                if (_value < 0)
                {
                    { FValue = 0; }
                }
                else
                {
                    { FValue = _value; }
                }
            { markerX = (int)LorlaRel.RTL.__Global.RoundS(FValue * (self.Width * self.Context.PPIFix * __Global.GUIScale - 8f - 1) + 4); }
            { (oControl as PvlPaintPanel).Invalidate(); }
        }
        #endregion
        #region fget_Alpha()

        protected internal override bool fget_Alpha()
        {
            bool result;
            { result = FAlpha; }
            return result;
        }
        #endregion
        #region fset_Alpha()

        /// <summary>
        /// Unlike fset_Color, this leaves gradientReady as it is, so the new mode appears only at
        /// the next makeGradient call.
        /// </summary>
        protected internal override void fset_Alpha(bool _alpha)
        {
            { FAlpha = _alpha; }
        }
        #endregion
        #region makeGradient()

        /// <summary>
        /// Rebuilds the bar. It releases the previous bitmaps through FreeObject and creates
        /// gradientBitmap filled with ButtonFace. It fills the inner area with either the
        /// checkerboard blend or the plain ramp, and frames it in gray. Finally it allocates a
        /// fresh buffer and marks the bar ready.
        /// </summary>
        protected internal override void makeGradient()
        {
            WinFormsColorBar self = this;
            Graphics gr;
            object oldBitmap;
            { oldBitmap = gradientBitmap; LorlaRel.RTL.__Global.FreeObject(ref oldBitmap); gradientBitmap = oldBitmap as Bitmap; }
            { gradientBitmap = new Bitmap((int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale), System.Drawing.Imaging.PixelFormat.Format24bppRgb); }
            { gr = Graphics.FromImage(gradientBitmap); }
            { gr.Clear(SystemColors.ButtonFace); }
            { gr.Dispose(); }
            // Alpha mode blends the color over a checkerboard; otherwise the bar ramps from black
            // to the color.
            if (self.Alpha)
            {
                { self.makeAlpha(); }
            }
            else
            {
                { self.makeColor(); }
            }
            { gr = Graphics.FromImage(gradientBitmap); }
            { gr.DrawRectangle(new Pen(Color.FromArgb(100, 100, 100)), 3, 3, (int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 4 + 1 - 3 - 1, (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 4 + 1 - 3 - 1); }
            { gr.Dispose(); }
            { oldBitmap = bufferBitmap; LorlaRel.RTL.__Global.FreeObject(ref oldBitmap); bufferBitmap = oldBitmap as Bitmap; }
            { bufferBitmap = new Bitmap((int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale), System.Drawing.Imaging.PixelFormat.Format24bppRgb); }
            // Set only after both bitmaps exist, because drawArrows draws into bufferBitmap.
            gradientReady = true;
        }
        #endregion
        #region makeColor()

        /// <summary>
        /// Fills rows and columns from 4 to size - 5 with a left-to-right ramp: each channel is
        /// (col - 4) / (scaled width - 8) times FColor's channel. At width 108, col 4 gives 0 and
        /// col 103 gives 0.99 of the color.
        /// </summary>
        protected internal override void makeColor()
        {
            WinFormsColorBar self = this;
            System.Drawing.Imaging.BitmapData data;
            { data = gradientBitmap.LockBits(new System.Drawing.Rectangle(0, 0, (int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale)), System.Drawing.Imaging.ImageLockMode.ReadWrite, gradientBitmap.PixelFormat); }
            try
            {
                IntPtr line;
                int row, col;
                int lastRow;
                { lastRow=(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 4 - 1;
                   row=4;
                    if(row<=lastRow) { lastRow++;
                    // Stride accounts for the 4-byte row padding of 24bpp bitmaps.
                    do{ { line = data.Scan0 + row * data.Stride; }
                    int lastCol;
                    { lastCol=(int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 4 - 1;
                       col=4;
                        if(col<=lastCol) { lastCol++;
                        // Channels are written in blue, green, red order to match the 24bpp memory
                        // layout.
                        do{ { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col, (byte)LorlaRel.RTL.__Global.RoundS(((double)(col - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8)) * FColor.B)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 1, (byte)LorlaRel.RTL.__Global.RoundS(((double)(col - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8)) * FColor.G)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 2, (byte)LorlaRel.RTL.__Global.RoundS(((double)(col - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8)) * FColor.R)); }
                        } while( ++col != lastCol); } }
                    } while( ++row != lastRow); } }
            }
            finally
            {
                gradientBitmap.UnlockBits(data);
            }
        }
        #endregion
        #region makeAlpha()

        /// <summary>
        /// Fills the inner area with the color blended over 8-by-8 squares of gray 192 and white
        /// 255, weighted by ratio = (col - 4) / (scaled width - 8). The left end is pure
        /// checkerboard, and the color takes over toward the right.
        /// </summary>
        protected internal override void makeAlpha()
        {
            WinFormsColorBar self = this;
            System.Drawing.Imaging.BitmapData data;
            IntPtr line;
            double ratio;
            int row, col;
            // rowLight flips every 8 rows, and light starts each row from it and flips every 8
            // columns. Together they alternate the squares in both directions.
            bool light = false, rowLight = false;

            byte red = FColor.R;
            byte green = FColor.G;
            byte blue = FColor.B;
            rowLight = false;
            { data = gradientBitmap.LockBits(new System.Drawing.Rectangle(0, 0, (int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale), (int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale)), System.Drawing.Imaging.ImageLockMode.ReadWrite, gradientBitmap.PixelFormat); }
            try
            {
                int lastRow ;
                { lastRow=(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 4 - 1;
                    row=4;
                    if(row<=lastRow) { lastRow++;
                    // At row 4, rowLight flips from false to true. At column 4, light then flips
                    // to false, so the top-left square is white (255), and the square at column 12
                    // is gray (192).
                    do{ if ((row - 4) % 8 == 0) {rowLight=!rowLight;}
                    light = rowLight;
                    { line = data.Scan0 + row * data.Stride; }
                    int lastCol;
                    { lastCol=(int)LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 4 - 1;
                       col=4;
                        if(col<=lastCol) { lastCol++;
                        // The test for a new square uses the offset from the border, so the
                        // squares line up with the start of the gradient at column 4.
                        do{ if ((col - 4) % 8 == 0)
                                light = !light;
                        { ratio = (double)(col - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8); }
                        // A light square blends toward 192 and any other square toward 255. With
                        // ratio 0 and red 0, the bytes are 192 and 255.
                        if (light)
                        { { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col, (byte)LorlaRel.RTL.__Global.RoundS(ratio * blue + (1 - ratio) * 192)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 1, (byte)LorlaRel.RTL.__Global.RoundS(ratio * green + (1 - ratio) * 192)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 2, (byte)LorlaRel.RTL.__Global.RoundS(ratio * red + (1 - ratio) * 192)); } }
                        else
                        { { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col, (byte)LorlaRel.RTL.__Global.RoundS(ratio * blue + (1 - ratio) * 255)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 1, (byte)LorlaRel.RTL.__Global.RoundS(ratio * green + (1 - ratio) * 255)); }
                        { System.Runtime.InteropServices.Marshal.WriteByte(line, 3 * col + 2, (byte)LorlaRel.RTL.__Global.RoundS(ratio * red + (1 - ratio) * 255)); } }
                        } while( ++col != lastCol); } }
                    } while( ++row != lastRow); } }
            }
            finally
            {
                gradientBitmap.UnlockBits(data);
            }
        }
        #endregion
        #region drawArrows()

        /// <summary>
        /// Copies the cached gradient into the buffer, then draws the marker: a white bar outlined
        /// in black, 5 pixels wide around markerX, running the full scaled height with one-pixel
        /// bevels at the top and bottom.
        /// </summary>
        protected internal override void drawArrows()
        {
            WinFormsColorBar self = this;
            Graphics gr = Graphics.FromImage(bufferBitmap);
            try
            {
                { gr.DrawImage(gradientBitmap, 0, 0); }
                Pen pen = new Pen(Color.Black);
                Brush brush = new SolidBrush(Color.White);
                // The last point repeats the first, closing the outline.
                System.Drawing.Point[] points = new System.Drawing.Point[]{ LorlaRel.RTL.__Global.Point(markerX - 1,0), LorlaRel.RTL.__Global.Point(markerX - 2,1), LorlaRel.RTL.__Global.Point(markerX - 2,(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 2), LorlaRel.RTL.__Global.Point(markerX - 1,(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 1), LorlaRel.RTL.__Global.Point(markerX + 1,(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 1), LorlaRel.RTL.__Global.Point(markerX + 2,(int)LorlaRel.RTL.__Global.RoundS(self.Height * self.Context.PPIFix * __Global.GUIScale) - 2), LorlaRel.RTL.__Global.Point(markerX + 2,1), LorlaRel.RTL.__Global.Point(markerX + 1,0), LorlaRel.RTL.__Global.Point(markerX - 1,0)};
                { gr.FillPolygon(brush, points); }
                { gr.DrawPolygon(pen, points); }
                { pen.Dispose(); }
            }
            finally
            {
                gr.Dispose();
            }
        }
        #endregion
        #endregion
        #region prviate

        #region doPaint()
        /// <summary>
        /// Paint handler. It rebuilds the gradient if it was invalidated, composes the marker into
        /// the buffer, and draws the buffer.
        /// </summary>
        protected internal void doPaint(object _args)
        {
            if (!gradientReady)
            {
                makeGradient();
            }
            drawArrows();
            (_args as System.Windows.Forms.PaintEventArgs).Graphics.DrawImage(bufferBitmap, 0, 0);
        }
        #endregion
        #region doMouseDown()

        /// <summary>
        /// An accepted press moves the marker to the cursor and starts a drag. It also recomputes
        /// the value and notifies listeners.
        /// </summary>
        protected internal void doMouseDown(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorBar self = this;
            if (!self.checkMouse(_e.X, _e.Y))
                return;
            { markerX = _e.X; }
            {FValue = (double)(markerX - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8 - 1); }
            // The value is derived as (markerX - 4) / (scaled width - 9), the inverse of
            // fset_Value. At width 108 and X = 54, that is 50 / 99, about 0.505. Nothing clamps it
            // here, so its range depends on what checkMouse accepts.
            self.raiseChange();
            { dragging = true; }
        }
        #endregion
        #region doMouseMove()

        /// <summary>
        /// While dragging, each accepted move updates the marker and the value, repaints, and
        /// raises a change. Rejected points leave the marker where it was.
        /// </summary>
        protected internal void doMouseMove(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorBar self = this;
            if (!dragging)
                return;
            if (!self.checkMouse(_e.X, _e.Y))
                return;
            { markerX = _e.X; }
            {FValue = (double)(markerX - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8 - 1); }
            { (oControl as PvlPaintPanel).Invalidate(); }
            self.raiseChange();
        }
        #endregion
        #region doMouseUp()

        /// <summary>
        /// Finishes a drag. The last accepted position becomes the value, the bar is repainted, and
        /// listeners are notified.
        /// </summary>
        protected internal void doMouseUp(object _sender, System.Windows.Forms.MouseEventArgs _e)
        {
            WinFormsColorBar self = this;
            if (!dragging)
                return;
            // A release outside what checkMouse accepts ends the drag without moving the marker or
            // raising a change.
            if (!self.checkMouse(_e.X, _e.Y))
                { dragging = false; return; }
            { markerX = _e.X; }
            {FValue = (double)(markerX - 4) / (double)(LorlaRel.RTL.__Global.RoundS(self.Width * self.Context.PPIFix * __Global.GUIScale) - 8 - 1); }
            { (oControl as PvlPaintPanel).Invalidate(); }
            self.raiseChange();
            { dragging = false; }
        }
        #endregion
        #endregion
        #region Public

        #region SetFocus
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override void SetFocus() 
        {
            (oControl as System.Windows.Forms.Control).Focus();
        }
		#endregion
        #endregion

    }
    #endregion
}
