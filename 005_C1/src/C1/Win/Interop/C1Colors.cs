namespace C1.Win.Interop
{
    using System.Drawing;

    /// <summary>
    /// Colour helpers shared by the C1 assemblies.
    /// </summary>
    internal static class C1Colors
    {
        public static readonly Color Black = Color.FromArgb(255, 0, 0, 0);
        public static readonly Color White = Color.FromArgb(255, 255, 255, 255);
        public static readonly Color Transparent = Color.FromArgb(0, 255, 255, 255);

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return Color.FromArgb(255, r, g, b);
        }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return Color.FromArgb(a, r, g, b);
        }

        public static bool IsOpaque(Color color)
        {
            return color.A == 255;
        }

        public static bool IsTransparent(Color color)
        {
            return color.A == 0;
        }

        /// <summary>
        /// Known colour names, case-insensitive ("Red", "lightgray").
        /// </summary>
        public static bool TryGetColorByName(string name, out Color color)
        {
            color = Color.FromName(name ?? string.Empty);
            if (!color.IsKnownColor)
                return false;
            color = Color.FromArgb(color.ToArgb());
            return true;
        }
    }
}
