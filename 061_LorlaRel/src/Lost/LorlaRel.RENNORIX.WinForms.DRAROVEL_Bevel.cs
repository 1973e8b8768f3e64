using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Etched frame or separator line (Shape) between groups of controls on a WinForms panel; a
    /// Spacer draws nothing.
    /// </summary>
    public class DRAROVEL_Bevel : Control
    {
        /// <summary>
        /// TopLine is the shape of a newly created bevel.
        /// </summary>
        private TBevelShape FShape = TBevelShape.TopLine;

        public DRAROVEL_Bevel()
        {
            // ResizeRedraw repaints on every resize, so lines at the far edges (r, b) follow the
            // size.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            TabStop = false;
        }

        /// <summary>
        /// Creates the bevel on the given owner control.
        /// </summary>
        public DRAROVEL_Bevel(Control _owner)
            : this()
        {
            Parent = _owner;
        }

        public TBevelShape Shape
        {
            get { return FShape; }
            set { FShape = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs _e)
        {
            base.OnPaint(_e);
            Graphics g = _e.Graphics;
            // r and b are the last pixel column and row: a 100 × 20 control gives r 99 and b 19.
            int r = Width - 1, b = Height - 1;
            // Spacer, and any shape not listed, draws nothing.
            switch (FShape)
            {
                // Box and Frame draw the same etched border.
                case TBevelShape.Box:
                case TBevelShape.Frame:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Etched);
                    break;
                case TBevelShape.TopLine:
                    // Each line is a dark row beside a light one. The bottom and right lines put
                    // the light row on the outer edge.
                    g.DrawLine(SystemPens.ControlDark, 0, 0, r, 0);
                    g.DrawLine(SystemPens.ControlLightLight, 0, 1, r, 1);
                    break;
                case TBevelShape.BottomLine:
                    g.DrawLine(SystemPens.ControlDark, 0, b - 1, r, b - 1);
                    g.DrawLine(SystemPens.ControlLightLight, 0, b, r, b);
                    break;
                case TBevelShape.LeftLine:
                    g.DrawLine(SystemPens.ControlDark, 0, 0, 0, b);
                    g.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, b);
                    break;
                case TBevelShape.RightLine:
                    g.DrawLine(SystemPens.ControlDark, r - 1, 0, r - 1, b);
                    g.DrawLine(SystemPens.ControlLightLight, r, 0, r, b);
                    break;
            }
        }
    }
}
