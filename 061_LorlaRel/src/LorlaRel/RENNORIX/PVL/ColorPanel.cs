/*
 * A double-buffered panel that fills its whole area through draw_color, using iPaintMode and its
 * Enabled state. With oColor set to None it paints its own BackColor, converted by GISColor.
 * Otherwise it paints oColor and adds a one-pixel gray border. While oColor is None, bSkipPaint
 * suppresses exactly one paint pass and then clears itself. The nested MetaClass singleton reports
 * the type and builds new instances.
 */
using System;

using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RTL;
using System.Drawing;

namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// Panel that will paint some color
    /// </summary>
    internal class ColorPanel : System.Windows.Forms.Panel {
        /// <summary>
        /// Passed to draw_color unchanged on both paint paths.
        /// </summary>
        internal int      iPaintMode;
        internal DRAROVEL_Color oColor;
        /// <summary>
        /// Checked only when oColor is None; with any other color it stays set and has no effect.
        /// </summary>
        internal bool     bSkipPaint = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorPanel() {
            this.DoubleBuffered = true;
        }

        /// <inheritdoc />
        protected override void OnPaint(
           System.Windows.Forms.PaintEventArgs _evt
         )
        {
            // The flag is consumed here: one skipped paint clears it, so the next paint draws
            // BackColor normally.
            if ( bSkipPaint && oColor == DRAROVEL_Color.None ) {
                bSkipPaint = false;
                return;
            }
            if ( oColor == DRAROVEL_Color.None ) {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(
                    _evt.Graphics, LorlaRel.RTL.__Global.GISColor( BackColor ), LorlaRel.RTL.__Global.Rect( 0, 0, this.Width, this.Height ), iPaintMode, this.Enabled
                ) ;
            }
            else {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(
                    _evt.Graphics, oColor, LorlaRel.RTL.__Global.Rect( 0, 0, this.Width, this.Height ), iPaintMode, this.Enabled
                ) ;
                // Width - 1 and Height - 1 keep the right and bottom edges inside the client area;
                // for a 50x20 panel the border runs from (0,0) to (49,19).
                _evt.Graphics.DrawRectangle(
                                            new Pen( System.Drawing.Color.FromArgb( 100, 100, 100 ) ),
                                            0, 0, this.Width - 1, this.Height - 1
                                             ) ;
            }
        }

        #region nested class - MetaClass
        /// <summary>
        /// Meta implementation.
        /// </summary>
        public new class MetaClass {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly ColorPanel.MetaClass Instance = new ColorPanel.MetaClass();
            /// <summary>
            /// Protected constructor.
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// This class type.
            /// </summary>
            public virtual System.Type ActualType() {
                return typeof( ColorPanel );
            }

            /// <summary>
            /// Static operator implementation.
            /// </summary>
            /// <param name="aInst">meta instance</param>
            /// <returns>class type</returns>
            public static implicit operator System.Type( ColorPanel.MetaClass aInst ) {
                // Allows a MetaClass to be used wherever a System.Type is expected; the call is
                // virtual, so a subclass override decides the type.
                return aInst.ActualType();
            }

            /// <summary>
            /// Create new instance.
            /// </summary>
            public virtual Object @new()
            {
              return new  ColorPanel() ;
            }
        }
        #endregion // nested class - MetaClass

        /// <summary>
        /// GetMetaClass implementation.
        /// </summary>
        public virtual MetaClass GetMetaClass() {
            return ColorPanel.MetaClass.Instance;
        }
    }
}
