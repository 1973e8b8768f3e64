using System.Drawing;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// Turns the brushes a theme holds into the brush sources the panel's style sets keep.
    /// </summary>
    internal static class ThemeResolver
    {
        /// <summary>
        /// A solid theme brush gives a colour source; any other brush is built for the bounds it fills.
        /// Null when the key holds no readable brush.
        /// </summary>
        internal static StyleBrushSource ResolveBrush(ThemeReader reader, string key)
        {
            ThemeBrush brush = reader.GetBrush(key, null);
            if (brush == null)
                return null;
            ThemeSolidBrush solid = brush as ThemeSolidBrush;
            if (solid != null)
                return new StyleColorSource(solid.Color);
            return new ThemeBrushSource(brush);
        }

        /// <summary>A gradient theme brush, built anew for each filled rectangle.</summary>
        private sealed class ThemeBrushSource : StyleBrushSource
        {
            private readonly ThemeBrush _brush;

            internal ThemeBrushSource(ThemeBrush brush)
            {
                _brush = brush;
            }

            internal override bool IsSizeDependent() { return true; }

            internal override Brush CreateBrush(Rectangle bounds) { return _brush.CreateBrush(bounds); }

            public override bool Equals(object obj)
            {
                ThemeBrushSource other = obj as ThemeBrushSource;
                return other != null && ThemeBrush.AreEqual(other._brush, _brush);
            }

            public override int GetHashCode() { return _brush.GetHashCode(); }
        }
    }
}
