/*
 * Holds a pen's stroke settings and applies them to two SkiaSharp paints only after something has
 * changed. Each setter stores its value and raises is_modified. Prepare then runs update, which
 * sets colour, width, path effect, caps and joins on penXor, puts any bitmap or hatch shader on
 * paintPen, and sets the canvas flags skipStroke and isBitmapStroke. Prepare then shifts a bitmap
 * stroke by Origin and clears is_modified. When nothing has changed, update is skipped and the
 * canvas flags keep the values they already had.
 */
using System;
using System.Drawing;

using LorlaRel.RENNORIX;
using SK = LorlaRel.RENNORIX.SkiaSharp;
using SS = SkiaSharp;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    internal class DRAROVEL_PenSkiaSharp : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Lets the static update reach the canvas, this pen and the renderer through a single ref
        /// parameter.
        /// </summary>
        internal struct T_Context { public SK.T_CanvasEncapsulation _canvas; public DRAROVEL_PenSkiaSharp ri; public SK.DRAROVEL_RendererSkiaSharp _rnd;}

        /// <summary>
        /// penXor is the stroke paint and receives colour, width, caps, joins and the path effect.
        /// paintPen is a fill paint and receives only the shader and the offset filter.
        /// </summary>
        public SS.SKPaint penXor;
        public SS.SKPaint paintPen;
        /// <summary>
        /// Owns the SKBitmap converted from a user bitmap. Every run of update disposes it before
        /// checking whether a new one is needed.
        /// </summary>
        public SS.SKBitmap brush;

        DRAROVEL_Color color;
        int width;
        DRAROVEL_PenStyle style;
        DRAROVEL_LineCap lineCap;
        DRAROVEL_LineJoin lineJoin;
        DRAROVEL_BrushStyle brushStyle;
        DRAROVEL_Bitmap bitmap;
        Point origin;
        bool is_modified;

        protected internal void SetColor(DRAROVEL_Color value)
        {
            if (color != value)
            {
                color = value;
                is_modified = true;
            }
        }

        protected internal void SetWidth(int value)
        {
            if (width != value)
            {
                width = value;
                is_modified = true;
            }
        }
        protected internal void SetStyle(DRAROVEL_PenStyle value)
        {
            if (style != value)
            {
                style = value;
                is_modified = true;
            }
        }

        protected internal void SetLineCap(DRAROVEL_LineCap value)
        {
            if (lineCap != value)
            {
                lineCap = value;
                is_modified = true;
            }
        }

        protected internal void SetLineJoin(DRAROVEL_LineJoin value)
        {
            if (lineJoin != value)
            {
                lineJoin = value;
                is_modified = true;
            }
        }

        protected internal void SetBrushStyle(DRAROVEL_BrushStyle value)
        {
            if (brushStyle != value)
            {
                brushStyle = value;
                is_modified = true;
            }
        }

        protected internal void SetBitmap(DRAROVEL_Bitmap value)
        {
            // A different instance always counts as a change, even one that Equals the current
            // bitmap. The same instance counts as a change only if its own Equals reports false.
            if (!ReferenceEquals(bitmap, value) || (bitmap != null && !bitmap.Equals(value)))
            {
                bitmap = value;
                is_modified = true;
            }
        }

        /// <summary>
        /// Frees paintPen and then penXor through an object temporary, because FreeObject takes a
        /// ref object. Whatever FreeObject leaves in the temporary is written back to the field.
        /// </summary>
        protected internal override void doDestroy()
        {
            object tmp;

            tmp = (object)paintPen;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            paintPen = (SS.SKPaint)tmp;

            tmp = (object)penXor;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            penXor = (SS.SKPaint)tmp;

            base.doDestroy();
        }

        /// <summary>
        /// The field defaults match what penXor gets here: black, width 1, round caps and round
        /// joins. So while is_modified is false, Prepare can skip update and penXor still agrees
        /// with the stored settings.
        /// </summary>
        public DRAROVEL_PenSkiaSharp()
        {
            penXor = new SS.SKPaint();
            penXor.IsAntialias = true;
            penXor.Style = SS.SKPaintStyle.Stroke;
            penXor.Color = new SS.SKColor(0, 0, 0);
            penXor.StrokeWidth = 1;
            penXor.StrokeCap = SS.SKStrokeCap.Round;
            penXor.StrokeJoin = SS.SKStrokeJoin.Round;

            paintPen = new SS.SKPaint();
            paintPen.Style = SS.SKPaintStyle.Fill;

            this.color = DRAROVEL_Color.Black;
            this.width = 1;
            this.style = DRAROVEL_PenStyle.Solid;
            this.lineCap = DRAROVEL_LineCap.Round;
            this.lineJoin = DRAROVEL_LineJoin.Round;
            this.brushStyle = DRAROVEL_BrushStyle.Solid;
            this.bitmap = null;
            this.origin = new Point(0, 0);
            this.is_modified = false;
        }

        public void Prepare(SK.DRAROVEL_RendererSkiaSharp renderer, SK.T_CanvasEncapsulation canvas, DRAROVEL_Shape shape)
        {
            var context = new T_Context { _canvas = canvas, ri = this, _rnd = renderer };
            if (is_modified)
            {
                update(ref context);
            }

            // isBitmapStroke is read after update, so a pattern chosen just now is shifted as
            // well. The offset filter goes on paintPen, the paint that holds the shader.
            if (context._canvas.isBitmapStroke)
            {
                paintPen.ImageFilter = SS.SKImageFilter.CreateOffset((float)Origin.X, (float)Origin.Y);
            }
            is_modified = false;
        }

        #region properties

        public DRAROVEL_Color Color
        {
            get
            {
                return color;
            }
            set
            {
                SetColor(value);
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                SetWidth(value);
            }
        }

        public DRAROVEL_PenStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                SetStyle(value);
            }
        }

        public DRAROVEL_LineCap LineCap
        {
            get
            {
                return lineCap;
            }
            set
            {
                SetLineCap(value);
            }
        }

        public DRAROVEL_LineJoin LineJoin
        {
            get
            {
                return lineJoin;
            }
            set
            {
                SetLineJoin(value);
            }
        }

        public DRAROVEL_BrushStyle BrushStyle
        {
            get
            {
                return brushStyle;
            }
            set
            {
                SetBrushStyle(value);
            }
        }

        public DRAROVEL_Bitmap Bitmap
        {
            get
            {
                return bitmap;
            }
            set
            {
                SetBitmap(value);
            }
        }

        public Point Origin
        {
            get
            {
                return origin;
            }
            set
            {
                origin = value;
            }
        }
        #endregion

        /// <summary>
        /// Everything related to patterns is reset first. brush is disposed even when the same
        /// bitmap is about to be converted again, so each update starts with no shader and no owned
        /// bitmap.
        /// </summary>
        internal static void update(ref T_Context context)
        {
            var canvas = context._canvas.Canvas;
            context._canvas.skipStroke = false;
            context._canvas.isBitmapStroke = false;

            context.ri.paintPen.Shader = null;
            context.ri.paintPen.ImageFilter = null;

            if (context.ri.brush != null)
            {
                context.ri.brush.Dispose();
                context.ri.brush = null;
            }

            context.ri.penXor.Color = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(context.ri.color);

            // A non-empty bitmap overrides brushStyle. Solid and Clear brush styles add no shader
            // and leave the plain colour on penXor.
            if (!DRAROVEL_Bitmap.IsNilOrEmpty(context.ri.bitmap))
            {
                context.ri.brush = DRAROVEL_UtilsSkiaSharp.BitmapToSKBitmap(context.ri.bitmap.NativeBitmap as System.Drawing.Bitmap);
                context.ri.paintPen.Shader = context.ri.brush.ToShader(SS.SKShaderTileMode.Repeat, SS.SKShaderTileMode.Repeat);
                context.ri.penXor.Color = SS.SKColors.White;
                context._canvas.isBitmapStroke = true;
            }
            else if ((context.ri.brushStyle != DRAROVEL_BrushStyle.Solid && context.ri.brushStyle != DRAROVEL_BrushStyle.Clear))
            {
                // The hatch bitmap from the renderer is not kept in brush, so this pen does not
                // dispose it.
                var br = context._rnd.GetBrushBitmap(context.ri.brushStyle, context.ri.color);
                context.ri.paintPen.Shader = br.ToShader(SS.SKShaderTileMode.Repeat, SS.SKShaderTileMode.Repeat);
                context.ri.penXor.Color = SS.SKColors.White;
                context._canvas.isBitmapStroke = true;
            }

            // Clear is checked separately from the shader branches, so a bitmap or hatch may be
            // set up and still be skipped through skipStroke.
            if (context.ri.style == DRAROVEL_PenStyle.Clear)
            {
                context.ri.penXor.PathEffect = null;
                context._canvas.skipStroke = true;
            }
            else
            {
                context.ri.penXor.PathEffect = context._rnd.GetPathEffect(context.ri.style, context.ri.width);
            }

            // The width is copied without a range check. A width of 0 reaches Skia unchanged, and
            // Skia draws a zero stroke width as a hairline.
            context.ri.penXor.StrokeWidth = context.ri.width;

            // Only Solid pens use the chosen line cap, and every other style, Clear included, gets
            // Butt. For example, lineCap Square gives Square for a Solid pen but Butt for any
            // other style.
            if (context.ri.style == DRAROVEL_PenStyle.Solid)
            {
                switch (context.ri.lineCap)
                {
                    case DRAROVEL_LineCap.Flat:
                        context.ri.penXor.StrokeCap = SS.SKStrokeCap.Butt;
                        break;
                    case DRAROVEL_LineCap.Square:
                        context.ri.penXor.StrokeCap = SS.SKStrokeCap.Square;
                        break;
                    case DRAROVEL_LineCap.Round:
                        context.ri.penXor.StrokeCap = SS.SKStrokeCap.Round;
                        break;
                    // A lineCap value that matches no case falls back to Round, the same as the
                    // constructor default.
                    default:
                        context.ri.penXor.StrokeCap = SS.SKStrokeCap.Round;
                        break;
                }
            }
            else
            {
                context.ri.penXor.StrokeCap = SS.SKStrokeCap.Butt;
            }

            // Line joins apply to every pen style. A lineJoin value that matches no case falls
            // back to Round.
            switch (context.ri.lineJoin)
            {
                case DRAROVEL_LineJoin.Miter:
                    context.ri.penXor.StrokeJoin = SS.SKStrokeJoin.Miter;
                    break;
                case DRAROVEL_LineJoin.Bevel:
                    context.ri.penXor.StrokeJoin = SS.SKStrokeJoin.Bevel;
                    break;
                case DRAROVEL_LineJoin.Round:
                    context.ri.penXor.StrokeJoin = SS.SKStrokeJoin.Round;
                    break;
                default:
                    context.ri.penXor.StrokeJoin = SS.SKStrokeJoin.Round;
                    break;
            }
        }
    }
}
