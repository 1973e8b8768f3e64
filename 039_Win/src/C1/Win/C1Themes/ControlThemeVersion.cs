/*
 * Holds two fixed version strings, a minimum and a current one, hidden from editor member lists.
 */
namespace C1.Win.C1Themes
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal class ControlThemeVersion
    {
        public static readonly string Min = "1.0 4.5.20133.12";
        public static readonly string Current = "1.1 4.5.20141.20";
    }
}
