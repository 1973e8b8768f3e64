/*
 * Paints a swatch over the whole panel. When params_BitmapColor is None it draws the transparency
 * grid in the panel's own BackColor; otherwise it draws a grid in that colour with a grey
 * one-pixel frame. Callers set the three internal fields and then repaint, and double buffering
 * keeps the redraw from flickering. The nested MetaClass is a shared descriptor that reports the
 * panel type and can create new instances.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
    /// <summary>
    /// Double-buffered panel that paints a colour swatch.
    /// </summary>
    internal class ColorBoxPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Passed unchanged to DrawTransparencyGrid on every paint.
        /// </summary>
        internal int params_BitmapTransparency;
        internal LorlaRel.RENNORIX.DRAROVEL_Color params_BitmapColor;
        /// <summary>
        /// If this is set while params_BitmapColor is None, the next paint draws nothing and clears
        /// it, so the grid only appears on the paint after that.
        /// </summary>
        internal bool hasBitmap;

        #region Constructor, Destructor
        public ColorBoxPanel() : base()
        {
            DoubleBuffered = true;
        }
        #endregion Constructor, Destructor 

        #region Protected

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs args
        )
        {
            if (hasBitmap && (params_BitmapColor == LorlaRel.RENNORIX.DRAROVEL_Color.None))
            {
                hasBitmap = false;
                return;
            }

            if (params_BitmapColor == LorlaRel.RENNORIX.DRAROVEL_Color.None)
            {
                LorlaRel.RENNORIX.PVL.__Global.DrawTransparencyGrid(
                    args.Graphics,
                    LorlaRel.RTL.__Global.GISColor(BackColor),
                    LorlaRel.RTL.__Global.Rect(0, 0, Width, Height),
                    params_BitmapTransparency,
                    this.Enabled
                    );
            }
            else
            {
                LorlaRel.RENNORIX.PVL.__Global.DrawTransparencyGrid(
                   args.Graphics,
                   params_BitmapColor,
                   LorlaRel.RTL.__Global.Rect(0, 0, Width, Height),
                   params_BitmapTransparency,
                   this.Enabled
                   );
                // The frame uses Width - 1 and Height - 1 because GDI+ draws a rectangle one pixel
                // wider and taller than its size. On a 40 × 20 panel it covers pixels 0–39 and
                // 0–19, which keeps it inside the client area.
                System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(100, 100, 100));
                args.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        #endregion Protected

        #region IGIS_PvlBase

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass
        {
            /// <summary>
            /// Created once by the static constructor, so every GetMetaClass call returns the same
            /// object.
            /// </summary>
            public static readonly MetaClass Instance;

            protected internal MetaClass()
                : base()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof(ColorBoxPanel);
            }

            /// <summary>
            /// Lets the descriptor be used wherever a Type is expected, yielding
            /// typeof(ColorBoxPanel).
            /// </summary>
            public static implicit operator Type(MetaClass aInst)
            {
                return aInst.ActualType();
            }

            public virtual Object @new()
            {
                return new ColorBoxPanel();
            }
        }

        #endregion IGIS_PvlBase
    }
}
