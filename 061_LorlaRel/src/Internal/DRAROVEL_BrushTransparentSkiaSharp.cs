/*
 * Holds a brush's fill settings and turns them into a SkiaSharp fill paint only after they change.
 * The setters store a value and raise is_modified. Prepare then runs update, which resets
 * paintBrush and picks one of four fills: a converted user bitmap, no fill for Clear, a hatch
 * bitmap from the renderer for other non-Solid styles, or the plain colour. update also sets the
 * canvas flags skipFill and isBitmapFill, and Prepare uses isBitmapFill to shift a pattern by
 * Origin.
 */
using System;
using System.Drawing;

using LorlaRel.RENNORIX;
using SK = LorlaRel.RENNORIX.SkiaSharp;
using SS = SkiaSharp;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    internal class DRAROVEL_BrushTransparentSkiaSharp : DRAROVEL_ObjectDisposable
    {

        /// <summary>
        /// Lets the static update reach the canvas, this brush and the renderer through one ref
        /// parameter.
        /// </summary>
        internal struct T_Context { public SK.T_CanvasEncapsulation _canvas; public DRAROVEL_BrushTransparentSkiaSharp rj; public SK.DRAROVEL_RendererSkiaSharp _rnd;}

        public SS.SKPaint paintBrush;
        /// <summary>
        /// brush owns only the SKBitmap converted from a user bitmap. update disposes the old one
        /// before converting a new one, and doDestroy frees the last one.
        /// </summary>
        public SS.SKBitmap brush;

        DRAROVEL_Color color;
        DRAROVEL_BrushStyle style;
        DRAROVEL_Bitmap bitmap;
        Point origin;
        /// <summary>
        /// The setters and ApplyBitmap set this flag, and Prepare clears it. Changing Origin does
        /// not set it, because Prepare applies the offset again on every call.
        /// </summary>
        bool is_modified;

        protected internal void SetColor(DRAROVEL_Color value)
        {
            if (color != value)
            {
                color = value;
                is_modified = true;
            }
        }

        protected internal void SetStyle(DRAROVEL_BrushStyle value)
        {
            if (style != value)
            {
                style = value;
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

        protected internal override void doDestroy()
        {
            object tmp;

            tmp = paintBrush;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            paintBrush = ((SS.SKPaint)tmp);

            tmp = brush;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            brush = ((SkiaSharp.SKBitmap)tmp);

            base.doDestroy();
        }

        public DRAROVEL_BrushTransparentSkiaSharp()
        {
            paintBrush = new SS.SKPaint();
            paintBrush.IsAntialias = true;
            paintBrush.Style = SS.SKPaintStyle.Fill;
            paintBrush.Color = new SS.SKColor(255, 255, 255);

            color = DRAROVEL_Color.White;
            style = DRAROVEL_BrushStyle.Solid;
            bitmap = null;
            origin = new Point(0, 0);
            // Because the brush starts unmodified, Prepare skips update until a setter changes
            // something. Until then the canvas flags are left as they are, and paintBrush keeps
            // the plain white fill set up here.
            is_modified = false;
        }

        public void Prepare(SK.DRAROVEL_RendererSkiaSharp renderer, SK.T_CanvasEncapsulation canvas, DRAROVEL_Shape shape)
        {
            var context = new T_Context { _canvas = canvas, rj = this, _rnd = renderer };
            if (is_modified)
            {
                update(ref context);
            }

            // This flag is read after update, so a fill chosen just now is shifted as well. When
            // update was skipped, the flag holds whatever value the canvas already had.
            if (context._canvas.isBitmapFill)
            {
                paintBrush.ImageFilter = SS.SKImageFilter.CreateOffset(Origin.X, (float)Origin.Y);
            }
            is_modified = false;
        }

        public void ApplyBitmap(SK.T_CanvasEncapsulation canvas, SS.SKBitmap pattern, Point offset)
        {
            canvas.skipFill = false;
            // The caller's pattern is used directly and is not stored in brush, so this object
            // does not dispose it. Raising is_modified makes the next Prepare rebuild the paint
            // from color, style and bitmap, which drops this pattern.
            paintBrush.Shader = pattern.ToShader(SS.SKShaderTileMode.Repeat, SS.SKShaderTileMode.Repeat);
            paintBrush.ImageFilter = SS.SKImageFilter.CreateOffset((float)offset.X, (float)offset.Y);
            paintBrush.Color = SS.SKColors.White;
            canvas.isBitmapFill = true;
            is_modified = true;
        }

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

        public DRAROVEL_BrushStyle Style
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

        /// <summary>
        /// The shader, path effect and image filter are cleared first, so a pattern from an earlier
        /// update cannot carry over into a plain or Clear fill. A non-empty bitmap overrides every
        /// style, Clear included. Solid matches none of the branches and keeps only the colour set
        /// here.
        /// </summary>
        internal static void update(ref T_Context context)
        {
            var canvas = context._canvas.Canvas;
            context._canvas.skipFill = false;
            context._canvas.isBitmapFill = false;

            context.rj.paintBrush.PathEffect = null;
            context.rj.paintBrush.Shader = null;
            context.rj.paintBrush.ImageFilter = null;
            context.rj.paintBrush.Color = DRAROVEL_UtilsSkiaSharp.ColorToSKColor(context.rj.color);

            if (!DRAROVEL_Bitmap.IsNilOrEmpty(context.rj.bitmap))
            {
                if (context.rj.brush != null)
                {
                    context.rj.brush.Dispose();
                    context.rj.brush = null;
                }

                context.rj.brush = DRAROVEL_UtilsSkiaSharp.BitmapToSKBitmap(context.rj.bitmap.NativeBitmap as System.Drawing.Bitmap);

                context.rj.paintBrush.Shader = context.rj.brush.ToShader(SS.SKShaderTileMode.Repeat, SS.SKShaderTileMode.Repeat);
                // Opaque white keeps the alpha of the paint colour from fading the shader's
                // pixels.
                context.rj.paintBrush.Color = SS.SKColors.White;
                context._canvas.isBitmapFill = true;
            }
            else if (context.rj.style == DRAROVEL_BrushStyle.Clear)
            {
                context._canvas.skipFill = true;
            }
            else if (context.rj.style != DRAROVEL_BrushStyle.Solid)
            {
                // The hatch bitmap comes from the renderer and is not kept in brush, so this
                // object never disposes it.
                var br = context._rnd.GetBrushBitmap(context.rj.style, context.rj.color);
                context.rj.paintBrush.Shader = br.ToShader(SS.SKShaderTileMode.Repeat, SS.SKShaderTileMode.Repeat);
                context.rj.paintBrush.Color = SS.SKColors.White;
                context._canvas.isBitmapFill = true;
            }
        }
    }
}
