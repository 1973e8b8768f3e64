// Stand-in for the vendor's C1.Framework icons (C1.Win assembly): an icon made of other icons, and an icon drawn from a font's glyph.
using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Framework
{
    /// <summary>An icon drawn as its icons one over another, in order.</summary>
    public class C1CompositeIcon : C1Icon
    {
        public Collection<C1Icon> Icons { get; private set; } = new Collection<C1Icon>();

        public override void Render(Graphics g, Rectangle bounds, Color foreColor)
        {
            Rectangle box = Padding.Deflate(bounds);
            foreach (C1Icon icon in Icons)
                icon.Render(g, box, Color.IsEmpty ? foreColor : Color);
        }

        /// <summary>A copy with copies of the icons, so the copy's icons can change alone.</summary>
        public override object Clone()
        {
            C1CompositeIcon copy = (C1CompositeIcon)base.Clone();
            copy.Icons = new Collection<C1Icon>();
            foreach (C1Icon icon in Icons)
                copy.Icons.Add((C1Icon)icon.Clone());
            return copy;
        }
    }

    /// <summary>An icon drawn from a text (a glyph) in a font family.</summary>
    public class C1FontIcon : C1Icon
    {
        public string Text { get; set; } = string.Empty;
        public string FontFamily { get; set; } = "Segoe UI Symbol";

        public override void Render(Graphics g, Rectangle bounds, Color foreColor)
        {
            Rectangle box = Padding.Deflate(bounds);
            if (string.IsNullOrEmpty(Text) || box.Width <= 0 || box.Height <= 0) return;
            using (Font font = new Font(FontFamily, box.Height, FontStyle.Regular, GraphicsUnit.Pixel))
            using (Brush b = new SolidBrush(Color.IsEmpty ? foreColor : Color))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Text, font, b, box, sf);
        }
    }
}
