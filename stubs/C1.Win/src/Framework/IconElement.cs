// Stand-in for the vendor's C1.Framework icon element (C1.Win assembly): an element that draws a C1Icon.
using System.Drawing;

namespace C1.Framework
{
    /// <summary>An element that draws an icon in its content box, in the style's fore colour.</summary>
    public class IconElement : Element
    {
        /// <summary>Gets or sets the icon drawn (null: nothing).</summary>
        public C1Icon Icon { get; set; }

        /// <summary>Makes an element that draws <paramref name="icon"/>.</summary>
        public static IconElement CreateElement(C1Icon icon)
        {
            return new IconElement { Icon = icon };
        }

        protected override Size MeasureContent(Graphics g) => Icon != null ? Icon.Size : Size.Empty;

        public override void RenderContent(Graphics g, Rectangle bounds)
        {
            if (Icon != null && bounds.Width > 0 && bounds.Height > 0)
                Icon.Render(g, bounds, RenderStyle.ForeColor);
        }
    }
}
