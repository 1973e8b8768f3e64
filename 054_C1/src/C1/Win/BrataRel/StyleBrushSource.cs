using System.Drawing;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// Where a theme brush comes from (a plain colour, or a fill built for the size it covers).
    /// </summary>
    public abstract class StyleBrushSource
    {
        /// <summary>Whether the brush depends on the filled bounds (then it is built for each fill and not cached).</summary>
        internal abstract bool IsSizeDependent();

        /// <summary>Builds the brush for the bounds it fills.</summary>
        internal abstract Brush CreateBrush(Rectangle bounds);

        /// <summary>Whether two sources give the same brush (two nulls are equal).</summary>
        internal static bool AreEqual(StyleBrushSource a, StyleBrushSource b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            return a.Equals(b);
        }
    }

    /// <summary>A brush of one colour.</summary>
    public class StyleColorSource : StyleBrushSource
    {
        public StyleColorSource(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }

        internal override bool IsSizeDependent() { return false; }

        internal override Brush CreateBrush(Rectangle bounds) { return new SolidBrush(Color); }

        public override bool Equals(object obj)
        {
            StyleColorSource other = obj as StyleColorSource;
            return other != null && other.Color == Color;
        }

        public override int GetHashCode() { return Color.GetHashCode(); }
    }
}
