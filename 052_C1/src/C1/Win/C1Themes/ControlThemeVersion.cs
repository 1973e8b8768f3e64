/*
 * Holds the minimum and current theme version strings as static fields.
 */
using System.Reflection.Emit;

namespace C1.Win.C1Themes
{
    internal class ControlThemeVersion
    {
        public static readonly string Min = "1.1.1 4.5.20141.30";
        public static readonly string Current = "1.1 4.5.20141.30";
    }
}
