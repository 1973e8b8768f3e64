/*
 * Builds and caches GDI+ pens and brushes from the library's own color, style and bitmap settings,
 * and renders six hatch patterns as small ARGB tiles. DRAROVEL_PaintGdiPlusCacheBrushes keeps one
 * tile per hatch style and redraws it only when its color changes. The pen and brush caches call
 * InternalGetBrushFill from their recalculate step when the style is a hatch. Their setters only
 * raise FNeedsUpdate, and the GDI+ object is rebuilt lazily on the next InternalGetDrawPen or
 * InternalGetBrush call. That call also reapplies origin and PPI scaling to texture brushes every
 * time.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using LorlaRel.RENNORIX;


namespace Internal
{
  internal class DRAROVEL_PaintGdiPlusCacheBrushes : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {

      /// <summary>
      /// Scratch state for a tile generator, passed by ref: the generator sets dim, grows arr to
      /// dim*dim*4 bytes and uses i and k as row and column counters, while clr is the color it
      /// paints.
      /// </summary>
      struct MBrushCrc {
        public int dim;
	      public byte[] arr;
        public int i;
        public int k;
        public DRAROVEL_Color clr;
      };

      /// <summary>
      /// One slot per hatch style: the tile plus the color it was drawn with, which the next
      /// request compares against.
      /// </summary>
      struct CachedFill {
        public Bitmap bitmap;
        public DRAROVEL_Color clr;
      };


        /// <summary>
        /// Six slots indexed 0 to 5, in the order of the switch in InternalGetBrushFill.
        /// </summary>
        CachedFill[] CachedFills;


      /// <summary>
      /// Disposes each tile bitmap that has been built; slots never requested still hold null and
      /// are skipped.
      /// </summary>
      protected internal override void doDestroy()
      {
          for (int i = 0; i <= 5; i++)
          {
              if (CachedFills[i].bitmap != null)
              {
                  CachedFills[i].bitmap.Dispose();
              }
          }
      }

      public DRAROVEL_PaintGdiPlusCacheBrushes()
        {
            // Resizing the null array allocates six default slots, each with a null bitmap, so the
            // first request for each style builds its tile.
            System.Array.Resize<CachedFill>(ref CachedFills, 6);

        }


        /// <summary>
        /// Returns the cached tile for a hatch style in the given color. The tile is redrawn when
        /// the slot is empty or its ARGB differs, so repeat calls with the same color return the
        /// same Bitmap instance, which all callers share.
        /// </summary>
        public Bitmap InternalGetBrushFill(DRAROVEL_Color clr, DRAROVEL_BrushStyle brushStyle)
        {
            MBrushCrc b = new MBrushCrc();
            int i;

            switch (brushStyle)
            {
                case DRAROVEL_BrushStyle.BDiagonal: i = 0; break;
                case DRAROVEL_BrushStyle.Cross: i = 1; break;
                case DRAROVEL_BrushStyle.DiagCross: i = 2; break;
                case DRAROVEL_BrushStyle.FDiagonal: i = 3; break;
                case DRAROVEL_BrushStyle.Horizontal: i = 4; break;
                case DRAROVEL_BrushStyle.Vertical: i = 5; break;

                // Any style not listed, including Solid or Clear if passed in, falls back to slot
                // 0 and gets the backward-diagonal tile.
                default:
                    i = 0; break;
            }

            b.clr = clr;

            if ((CachedFills[i].bitmap == null) || (b.clr.ARGB != this.CachedFills[i].clr.ARGB))
            {
                // The color is stored before drawing so that the next call with the same ARGB
                // finds the slot current.
                this.CachedFills[i].clr = b.clr;


                switch (i)
                {
                    case 0: krc_Backwarddiagonal(ref b); break;
                    case 1: krc_Cross(ref b); break;
                    case 2: krc_Diagcross(ref b); break;
                    case 3: krc_Forwarddiagonal(ref b); break;
                    case 4: krc_Horizontal(ref b); break;
                    case 5: krc_Vertical(ref b); break;
                }

                // Bytes are written B, G, R, A, the in-memory order of Format32bppArgb pixels.
                // With 4 bytes per pixel the stride is dim*4, so one copy of dim*dim*4 bytes fills
                // the whole bitmap.
                CachedFills[i].bitmap = (new Bitmap(b.dim, b.dim, System.Drawing.Imaging.PixelFormat.Format32bppArgb));
                System.Drawing.Imaging.BitmapData bitmapData1
                    = CachedFills[i].bitmap.LockBits(new Rectangle(0, 0, b.dim, b.dim)
                    , System.Drawing.Imaging.ImageLockMode.ReadWrite, CachedFills[i].bitmap.PixelFormat);

                try
                {
                    // Copy the RGB values back to the bitmap
                    System.Runtime.InteropServices.Marshal.Copy(b.arr, 0, bitmapData1.Scan0, b.dim * b.dim * 4);
                }
                finally
                {
                    // Unlocking in finally keeps the bitmap from staying locked if the copy
                    // throws.
                    CachedFills[i].bitmap.UnlockBits(bitmapData1);
                }
            }


            return CachedFills[i].bitmap;

        }


        /// <summary>
        /// Draws an 8x8 tile lit where row + column = 7, i.e. (0,7), (1,6) ... (7,0), a line from
        /// top right to bottom left; every other pixel is fully transparent.
        /// </summary>
        static void krc_Backwarddiagonal(ref MBrushCrc b)
        {
            b.dim = 8;

            int lTable_Size = b.dim * b.dim * 4;
            // b.arr starts null, so the resize allocates it: 8*8*4 = 256 bytes.
            System.Array.Resize<byte>(ref b.arr, lTable_Size);

            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {
                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {

                    // The index 4*(row*dim+column) addresses the pixel's first byte, so i is the y
                    // coordinate and k the x coordinate.
                    if (b.i + b.k == b.dim - 1)
                    {
                        
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }

                }

            }
        }


        /// <summary>
        /// Draws a 6x6 tile with row 3 and column 3 lit, 11 pixels in all, so tiling yields a grid
        /// with a 6-pixel pitch.
        /// </summary>
        static void krc_Cross(ref MBrushCrc b)
        {
            b.dim = 6;
            
            int lTable_Size = b.dim * b.dim * 4;
            System.Array.Resize<byte>(ref b.arr, lTable_Size);


            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {
                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {

                    if ((b.i == 3) || (b.k == 3))
                    {

                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }

                }

            }
        }


        /// <summary>
        /// Draws an 8x8 tile lit where row = column or row + column = 8. Row 0 gets only (0,0)
        /// because column 8 lies outside the tile, row 1 gets columns 1 and 7, and row 4 only
        /// column 4, so the second line meets the next tile across its edge.
        /// </summary>
        static void krc_Diagcross(ref MBrushCrc b)
        {

            b.dim = 8;

            int lTable_Size = b.dim * b.dim * 4;
            System.Array.Resize<byte>(ref b.arr, lTable_Size);

            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {
                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {
                    if ((b.i == b.k) || (b.i + b.k == b.dim))
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }
                }

            }
        }


        /// <summary>
        /// Draws an 8x8 tile lit only where row = column, a line from top left to bottom right.
        /// </summary>
        static void krc_Forwarddiagonal(ref MBrushCrc b)
        {

            b.dim = 8;

            int lTable_Size = b.dim * b.dim * 4;
            System.Array.Resize<byte>(ref b.arr, lTable_Size);

            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {

                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {
                    if (b.i == b.k)
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }
                }

            }

        }


        static void krc_Horizontal(ref MBrushCrc b)
        {

            b.dim = 6;

            int lTable_Size = b.dim * b.dim * 4;
            System.Array.Resize<byte>(ref b.arr, lTable_Size);

            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {

                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {
                    if (b.i == 3)
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }
                }

            }

        }


        static void krc_Vertical(ref MBrushCrc b)
        {
            b.dim = 6;

            int lTable_Size = b.dim * b.dim * 4;
            System.Array.Resize<byte>(ref b.arr, lTable_Size);

            for (b.i = 0; b.i <= b.dim - 1; b.i++)
            {

                for (b.k = 0; b.k <= b.dim - 1; b.k++)
                {
                    if (b.k == 3)
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = (byte)(b.clr.B);
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = (byte)(b.clr.G);
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = (byte)(b.clr.R);
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = (byte)(b.clr.A);
                    }
                    else
                    {
                        b.arr[4 * (b.i * b.dim + b.k) + 0] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 1] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 2] = 0;
                        b.arr[4 * (b.i * b.dim + b.k) + 3] = 0;
                    }
                }

            }
        }
    }


  /// <summary>
  /// Holds pen settings and the GDI+ Pen built from them; the Pen is rebuilt only when a setting
  /// changed or none exists yet.
  /// </summary>
  internal class DRAROVEL_PaintGdiPlusCachePen : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {


      /// <summary>
      /// Unknown cap values map to Round, the same as the constructor default.
      /// </summary>
      internal System.Drawing.Drawing2D.LineCap InternalConvertLineCap(DRAROVEL_LineCap lineCap)
        {
            switch (lineCap)
            {
                case DRAROVEL_LineCap.Flat: return System.Drawing.Drawing2D.LineCap.Flat;
                case DRAROVEL_LineCap.Round: return System.Drawing.Drawing2D.LineCap.Round;
                case DRAROVEL_LineCap.Square: return System.Drawing.Drawing2D.LineCap.Square;
                default: return System.Drawing.Drawing2D.LineCap.Round;
            }
        }

        /// <summary>
        /// Unknown join values map to Round, matching the constructor default.
        /// </summary>
        internal System.Drawing.Drawing2D.LineJoin InternalConvertLineJoin(DRAROVEL_LineJoin lineJoin)
        {
            switch (lineJoin)
            {
                case DRAROVEL_LineJoin.Round: return System.Drawing.Drawing2D.LineJoin.Round;
                case DRAROVEL_LineJoin.Bevel: return System.Drawing.Drawing2D.LineJoin.Bevel;
                case DRAROVEL_LineJoin.Miter: return System.Drawing.Drawing2D.LineJoin.Miter;
                default: return System.Drawing.Drawing2D.LineJoin.Round;
            }
        }

        /// <summary>
        /// Reads the penStyle field. Clear has no case because the recalculation returns before
        /// calling this for Clear; any unlisted value gives Solid.
        /// </summary>
        internal DashStyle InternalConvertPenStyle()
        {
            switch (penStyle)
            {
                case DRAROVEL_PenStyle.Solid: return DashStyle.Solid;
                case DRAROVEL_PenStyle.Dash: return DashStyle.Dash;
                case DRAROVEL_PenStyle.Dot: return DashStyle.Dot;
                case DRAROVEL_PenStyle.DashDot: return DashStyle.DashDot;
                case DRAROVEL_PenStyle.DashDotDot: return DashStyle.DashDotDot;
                default: return DashStyle.Solid;
            }
        }


        /// <summary>
        /// The pen goes through FreeObject, and the field takes back whatever that call leaves in
        /// the variable before the base teardown runs.
        /// </summary>
        protected internal override void doDestroy()
      {

            object rtD6lYT1POC = pen;
            LorlaRel.RTL.__Global.FreeObject(ref rtD6lYT1POC);
          pen = (System.Drawing.Pen)(rtD6lYT1POC);
        base.doDestroy();
      }




      /// <summary>
      /// Defaults are black, width 1, solid round-capped lines, an empty pattern, no bitmap and 96
      /// PPI, which makes the texture scale 1. The pen is null, so the first InternalGetDrawPen
      /// call builds it.
      /// </summary>
      public DRAROVEL_PaintGdiPlusCachePen()
        {
            color = DRAROVEL_Color.Black;
            width = 1;
            penStyle = DRAROVEL_PenStyle.Solid;
            brushStyle = DRAROVEL_BrushStyle.Solid;
            lineCap = DRAROVEL_LineCap.Round;
            lineJoin = DRAROVEL_LineJoin.Round;
            pattern = new float[] { };
            bitmap = null;
            origin = LorlaRel.RTL.__Global.Point(0, 0);
            pen = null;
            ppi = 96;
            FNeedsUpdate = false;
        }

        /// <summary>
        /// Returns the current Pen, building it first if needed. A null result means nothing should
        /// be drawn (Clear pen style, width 0 or Clear brush style). Because pen then stays null,
        /// each later call tries to rebuild it.
        /// </summary>
        public Pen InternalGetDrawPen(Internal.DRAROVEL_PaintGdiPlusCacheBrushes brushesCache)
        {
            PenRecalcData m = new PenRecalcData();
            m._this = this;
            m._cache = brushesCache;

            if (pen == null || FNeedsUpdate)
            {
                // The old pen is set aside because the recalculation overwrites the field; it is
                // freed only after the new one exists.
                Pen oldPen = pen;
                PaintGdiPlusCachePenInternalRecalculate(ref m);
                object oldObj = oldPen;
                LorlaRel.RTL.__Global.FreeObject(ref oldObj);
            }

            if ((pen != null) && (pen.Brush != null) && (pen.Brush is TextureBrush))
            {
                // For textured pens the brush is cloned, its transform reset and set from origin
                // and PPI, then assigned back on every call, so Origin and PPI changes apply
                // without FNeedsUpdate. For example, origin (10,5) and ppi 144 translate by (10,5)
                // and then scale by 1.5. Resetting first keeps repeated calls from compounding.
                m.br = pen.Brush.Clone() as TextureBrush;
                (m.br as TextureBrush).ResetTransform();
                (m.br as TextureBrush).TranslateTransform(origin.X, origin.Y);
                (m.br as TextureBrush).ScaleTransform((float)(ppi / 96d), (float)(ppi / 96d));
                pen.Brush = m.br;
            }

            // Cleared last, so every setting changed before this call is folded into the pen just
            // returned.
            FNeedsUpdate = false;
            return pen;
        }

        /// <summary>
        /// Setters route through the Update methods, so assigning an unchanged value does not force
        /// a rebuild.
        /// </summary>
        public DRAROVEL_Color Color { get => color; set { UpdateColor(value); } }

        public int Width { get => width; set { UpdateWidth(value); } }

        public DRAROVEL_PenStyle Style { get => penStyle; set { UpdateStyle(value); } }

        public DRAROVEL_LineCap LineCap { get => lineCap; set { UpdateLineCap(value); } }

        public DRAROVEL_LineJoin LineJoin { get => lineJoin; set { UpdateLineJoin(value); } }

        public float[] Pattern { get => pattern; set { UpdatePattern(value); } }

        public DRAROVEL_BrushStyle BrushStyle { get => brushStyle; set { UpdateBrushStyle(value); } }

        public DRAROVEL_Bitmap Bitmap { get => bitmap; set { UpdateBitmap(value); } }

        /// <summary>
        /// Origin and PPI set their fields directly with no rebuild flag, since they are applied on
        /// every get.
        /// </summary>
        public System.Drawing.Point Origin { get => origin; set => origin = value; }

        public int PPI { get => ppi; set => ppi = value; }

        /// <summary>
        /// Builds a new pen for m._this. A Clear pen style or width 0 gives null. Otherwise a
        /// bitmap gives a texture pen and wins over brush style. Failing that, a Clear brush style
        /// gives null, a hatch style uses the shared tile cache, and Solid gives a plain colored
        /// pen. Dashes, join and caps are set afterwards.
        /// </summary>
        internal static void PaintGdiPlusCachePenInternalRecalculate(ref PenRecalcData m)
        {
            float[] dashValues = null;

            if ((m._this.penStyle == DRAROVEL_PenStyle.Clear) || (m._this.width == 0))
            {
                m._this.pen = null;
                return;
            }


            if (m._this.bitmap != null)
            {
                m.br = new TextureBrush(m._this.bitmap.NativeBitmap as Image);
                try
                {
                    m._this.pen = new Pen(m.br, m._this.width);
                }
                finally
                {
                    // The local texture brush goes to FreeObject in finally, so it is released
                    // even if the Pen constructor throws.
                    object rtr42Yd98fe4YAU = m.br;
                    LorlaRel.RTL.__Global.FreeObject(ref rtr42Yd98fe4YAU);
                    m.br = (System.Drawing.Brush)(rtr42Yd98fe4YAU);
                }
            }
            else if (m._this.brushStyle == DRAROVEL_BrushStyle.Clear)
            {
                m._this.pen = null;
                return;
            }
            else if (m._this.brushStyle != DRAROVEL_BrushStyle.Solid)
            {
                System.Drawing.Bitmap bmp = m._cache.InternalGetBrushFill(m._this.color, m._this.brushStyle);
                m.br = new TextureBrush(bmp as Image);
                try
                {
                    m._this.pen = new Pen(m.br, m._this.width);
                }
                finally
                {
                    object rtr42Yd98fe4YAU = m.br;
                    LorlaRel.RTL.__Global.FreeObject(ref rtr42Yd98fe4YAU);
                    m.br = (System.Drawing.Brush)(rtr42Yd98fe4YAU);
                }
            }
            else
            {
                m._this.pen = new Pen(LorlaRel.RTL.__Global.WinFormsColor(m._this.color), m._this.width);
            }


            // A non-empty custom pattern overrides the pen style entirely.
            if ((m._this.pattern == null ? 0 : m._this.pattern.Length) > 0)
            {
                m._this.pen.DashStyle = DashStyle.Custom;

                int j = 0;
                // Twice the pattern length covers the worst case: a negative first entry expands
                // to two values, and an odd count gets one extra padding value.
                System.Array.Resize<float>(ref dashValues, (2 * (m._this.pattern == null ? 0 : m._this.pattern.Length)));


                for (int i = 0; i <= (m._this.pattern == null ? 0 : m._this.pattern.Length) - 1; i++)
                {
                    // A negative first entry means the pattern starts with a gap. GDI+ patterns
                    // always begin with a dash, so a near-zero 0.01 dash is put in front.
                    if ((i == 0) && (m._this.pattern[i] < 0))
                    {
                        dashValues[j] = 0.01f;
                        j++;
                        // Lengths are divided by width because GDI+ measures dash lengths in
                        // multiples of pen width; 6 at width 2 becomes 3. Negative entries after
                        // the first keep only their magnitude.
                        dashValues[j] = (float)LorlaRel.RTL.__Global.Abs(m._this.pattern[i] / m._this.width);
                        j++;
                    }
                    else
                    {
                        if (m._this.pattern[i] == 0)
                        {
                            // A zero entry becomes a 0.1-width dash instead of zero.
                            dashValues[j] = 0.1f;
                        }
                        else
                        {
                            dashValues[j] = (float)LorlaRel.RTL.__Global.Abs(m._this.pattern[i] / m._this.width);
                        }
                        j++;
                    }
                }

                // An odd count would leave the last dash without a gap, so a 0.01 gap is appended.
                // For example, pattern {-4, 2} at width 2 gives 0.01, 2, 1; j is 3, so the result
                // is {0.01, 2, 1, 0.01}.
                if ((j % 2) == 1)
                {
                    dashValues[j] = 0.01f;
                    j++;
                }

                // Trims the array to the entries actually written.
                System.Array.Resize<float>(ref dashValues, j);
                m._this.pen.DashPattern = dashValues;

            }
            else //ak nie je nastaveny vzor cary
            {
                m._this.pen.DashStyle = m._this.InternalConvertPenStyle();

                //ak je meno hrubka 1 a meno je bodkovana ciara nastavi sa
                //bodkovana ciara s hodnotami 2;3 ,inak by sa slo pocas par
                //pixelov. Bodkoca by vyzerala ako ciarka
                if ((m._this.width <= 1) && (m._this.pen.DashStyle == DashStyle.Dot))
                {
                    m._this.pen.DashStyle = DashStyle.Custom;
                    System.Array.Resize<float>(ref dashValues, 2);
                    dashValues[0] = 2;
                    dashValues[1] = 3;
                    m._this.pen.DashPattern = dashValues;
                }
            }
            // The start cap copies the end cap, so both ends of a line match.
            m._this.pen.LineJoin = m._this.InternalConvertLineJoin(m._this.lineJoin);
            m._this.pen.EndCap = m._this.InternalConvertLineCap(m._this.lineCap);
            m._this.pen.StartCap = m._this.pen.EndCap;

        }

        /// <summary>
        /// Compares by ARGB, so two colors with the same channels count as equal and cause no
        /// rebuild.
        /// </summary>
        void UpdateColor(DRAROVEL_Color value)
        {
            if (color.ARGB != value.ARGB)
            {
                color = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateWidth(int value)
        {
            if (width != value)
            {
                width = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateStyle(DRAROVEL_PenStyle value)
        {
            if (penStyle != value)
            {
                penStyle = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateLineCap(DRAROVEL_LineCap value)
        {
            if (lineCap != value)
            {
                lineCap = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateLineJoin(DRAROVEL_LineJoin value)
        {
            if (lineJoin != value)
            {
                lineJoin = value;
                FNeedsUpdate = true;
            }
        }

        /// <summary>
        /// Compares array references, so editing the same array in place and assigning it again
        /// does not mark the pen for rebuild.
        /// </summary>
        void UpdatePattern(float[] value)
        {
            if (pattern != value)
            {
                pattern = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateBrushStyle(DRAROVEL_BrushStyle value)
        {
            if (brushStyle != value)
            {
                brushStyle = value;
                FNeedsUpdate = true;
            }
        }

        /// <summary>
        /// Flags a rebuild when the references differ, or when the current bitmap's Equals reports
        /// the new value as different.
        /// </summary>
        void UpdateBitmap(DRAROVEL_Bitmap value)
        {
            if (((object)bitmap != (object)value) || (bitmap != null && !bitmap.Equals(value)))
            {
                bitmap = value;
                FNeedsUpdate = true;
            }
        }

        /// <summary>
        /// Set by any Update method that changes a value, and cleared after each
        /// InternalGetDrawPen.
        /// </summary>
        bool FNeedsUpdate;

        DRAROVEL_Color color;
        int width;
        DRAROVEL_PenStyle penStyle;
        DRAROVEL_LineCap lineCap;
        DRAROVEL_LineJoin lineJoin;
        float[] pattern;
        DRAROVEL_Bitmap bitmap;
        System.Drawing.Point origin;
        System.Drawing.Pen pen;
        DRAROVEL_BrushStyle brushStyle;
        int ppi;

        /// <summary>
        /// Bundles the pen being rebuilt, a scratch brush and the shared tile cache, so the static
        /// recalculation takes one ref argument.
        /// </summary>
        internal struct PenRecalcData
        {
            public DRAROVEL_PaintGdiPlusCachePen _this;

            public System.Drawing.Brush br;

            public DRAROVEL_PaintGdiPlusCacheBrushes _cache;
        };

    }


  /// <summary>
  /// Brush counterpart of the pen cache: fill settings plus a GDI+ Brush rebuilt lazily when they
  /// change.
  /// </summary>
  internal class DRAROVEL_PaintGdiPlusCacheBrush : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {

        void UpdateColor(DRAROVEL_Color value)
        {
            if (color.ARGB != value.ARGB)
            {
                color = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateStyle(DRAROVEL_BrushStyle value)
        {
            if (brushStyle != value)
            {
                brushStyle = value;
                FNeedsUpdate = true;
            }
        }

        void UpdateBitmap(DRAROVEL_Bitmap value)
        {
            if (((object)bitmap != (object)value) || (bitmap != null && !bitmap.Equals(value)))
            {
                bitmap = value;
                FNeedsUpdate = true;
            }
        }

        /// <summary>
        /// Frees the brush and drops the bitmap reference before the base teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
            object oldObj = brush;
            LorlaRel.RTL.__Global.FreeObject(ref oldObj);
            brush = (System.Drawing.Brush)(oldObj);
            bitmap = null;
            base.doDestroy();
        }

        /// <summary>
        /// Defaults are a white solid fill, no bitmap and 96 PPI. The brush is null, which forces a
        /// build on first use.
        /// </summary>
        public DRAROVEL_PaintGdiPlusCacheBrush()
        {
            color = DRAROVEL_Color.White;
            brushStyle = DRAROVEL_BrushStyle.Solid;
            bitmap = null;
            origin = new System.Drawing.Point(0, 0);
            brush = null;
            ppi = 96;
            FNeedsUpdate = false;
        }

        /// <summary>
        /// Rebuilds when needed and frees the old brush once the new one exists. Then, on every
        /// call, it resets a texture brush and reapplies origin and PPI to it. Unlike the pen path,
        /// the cached brush itself is transformed rather than a clone.
        /// </summary>
        public Brush InternalGetBrush(Internal.DRAROVEL_PaintGdiPlusCacheBrushes brushesCache)
        {
            BrushRecalcData m = new BrushRecalcData();
            m._this = this;
            m._cache = brushesCache;

            if (brush == null || FNeedsUpdate)
            {
                Brush oldBrush = brush;
                PaintGdiPlusCacheBrushInternalRecalculate(ref m);
                object oldObj = oldBrush;
                LorlaRel.RTL.__Global.FreeObject(ref oldObj);
            }

            if ((brush != null) && (brush is TextureBrush))
            {
                (brush as TextureBrush).ResetTransform();
                (brush as TextureBrush).TranslateTransform(origin.X, origin.Y);
                (brush as TextureBrush).ScaleTransform((float)(ppi / 96d), (float)(ppi / 96d));
            }

            FNeedsUpdate = false;
            return brush;
        }

        public DRAROVEL_Color Color { get => color; set { UpdateColor(value); } }

        public DRAROVEL_BrushStyle Style { get => brushStyle; set { UpdateStyle(value); } }

        public DRAROVEL_Bitmap Bitmap { get => bitmap; set { UpdateBitmap(value); } }

        public System.Drawing.Point Origin { get => origin; set => origin = value; }

        public int PPI { get => ppi; set => ppi = value; }

        /// <summary>
        /// The order differs from the pen: a Clear style gives null even when a bitmap is set. Next
        /// a bitmap gives a texture, and Solid gives a solid color. Every other style gets the
        /// cached hatch tile in the brush color.
        /// </summary>
        internal static void PaintGdiPlusCacheBrushInternalRecalculate(ref BrushRecalcData m)
        {
            if (m._this.brushStyle == DRAROVEL_BrushStyle.Clear)
            {
                m._this.brush = null;
            }
            else if (m._this.bitmap != null)
            {
                m._this.brush = new TextureBrush(m._this.bitmap.NativeBitmap as Image);
            }
            else if (m._this.brushStyle == DRAROVEL_BrushStyle.Solid)
            {
                m._this.brush = new SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(m._this.color));
            }
            else
            {
                System.Drawing.Bitmap bmp = m._cache.InternalGetBrushFill(m._this.color, m._this.brushStyle);
                m._this.brush = new TextureBrush(bmp as Image);
            }
        }

        /// <summary>
        /// Set by setters that change a value, and cleared after each InternalGetBrush.
        /// </summary>
        bool FNeedsUpdate;

        DRAROVEL_Color color;
        DRAROVEL_BrushStyle brushStyle;
        DRAROVEL_Bitmap bitmap;
        System.Drawing.Point origin;
        System.Drawing.Brush brush;
        int ppi;

        /// <summary>
        /// Carries the brush being rebuilt and the tile cache into the static recalculation.
        /// </summary>
        internal struct BrushRecalcData
        {
            public DRAROVEL_PaintGdiPlusCacheBrush _this;

            public DRAROVEL_PaintGdiPlusCacheBrushes _cache;
        };

    }
}
