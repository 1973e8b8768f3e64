// Stand-in (C1.Framework element engine): a button that is one of a set of choices among its
// siblings (the ribbon's tab headers derive from it).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Framework
{
    public class RadioButtonElement : CheckButtonElement, IToolTipElement
    {
        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>A click checks the button (a checked one stays checked).</summary>
        protected override void OnClick()
        {
            Checked = true;
            OnClick(EventArgs.Empty);
        }

        /// <summary>A checked button unchecks the other choices beside it.</summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Parent != null)
            {
                foreach (Element sibling in Parent.Children)
                {
                    RadioButtonElement other = sibling as RadioButtonElement;
                    if (other != null && other != this)
                    {
                        other.Checked = false;
                    }
                }
            }
            base.OnCheckedChanged(e);
        }

        /// <summary>The outline the border is drawn along: the bounds inside the border's width.</summary>
        protected virtual GraphicsPath GetBorderPath(Style style, Rectangle bounds, Thickness border)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(border.Deflate(bounds));
            return path;
        }
    }
}
