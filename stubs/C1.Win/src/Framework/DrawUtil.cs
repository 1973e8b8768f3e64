// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): drawing helpers for the controls.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Framework
{
    public static partial class DrawUtil
    {
        /// <summary>The outline of a rectangle with rounded corners; <paramref name="forBorder"/> shrinks it by one
        /// pixel on the right and bottom so a pen of width 1 stays inside.</summary>
        public static GraphicsPath CreatePath(Corners corners, bool forBorder, Rectangle r)
        {
            if (forBorder) { r.Width -= 1; r.Height -= 1; }
            if (corners.IsEmpty)
            {
                GraphicsPath p = new GraphicsPath();
                p.AddRectangle(r);
                return p;
            }
            return Element.RoundedPath(r, corners);
        }

        /// <summary>The outline a pen of the given width draws along the inside of the border box.</summary>
        public static GraphicsPath CreateBorderPath(Corners corners, bool forBorder, Rectangle r, Thickness border)
        {
            r = new Rectangle(r.X + border.Left / 2, r.Y + border.Top / 2, r.Width - border.Width / 2, r.Height - border.Height / 2);
            return CreatePath(corners, forBorder, r);
        }

        /// <summary>Paints what the parent shows behind a control (its back colour and background image).</summary>
        public static void DrawParentBackground(Control control, Graphics g)
        {
            Control parent = control.Parent;
            if (parent == null) return;
            using (Brush b = new SolidBrush(parent.BackColor))
                g.FillRectangle(b, control.ClientRectangle);
            if (parent.BackgroundImage != null)
            {
                GraphicsState state = g.Save();
                g.TranslateTransform(-control.Left, -control.Top);
                using (TextureBrush tb = new TextureBrush(parent.BackgroundImage))
                    g.FillRectangle(tb, new Rectangle(control.Location, control.Size));
                g.Restore(state);
            }
        }
    }
}
