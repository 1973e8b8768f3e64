namespace LorlaRel.RTL
{
    using System.Drawing;

    /// <summary>
    /// Run-time functions that take or give the kernel's own types.
    /// </summary>
    public static partial class __Global
    {
        /// <summary>
        /// Factory of timers for the platform (set by the WinForms viewer).
        /// </summary>
        public static DRAROVEL_TimerFactory TimerHelper;

        /// <summary>Complex number of two parts.</summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Complex mT8(double _r, double _i)
        {
            LorlaRel.RENNORIX.DRAROVEL_Complex c;
            c.r = _r;
            c.i = _i;
            return c;
        }

        /// <summary>Kernel colour of a WinForms colour.</summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Color GISColor(Color _color)
        {
            return LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB((uint)_color.ToArgb());
        }

        /// <summary>Kernel colour of a WPF colour.</summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Color GISColor(System.Windows.Media.Color _color)
        {
            return LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(_color.A, _color.R, _color.G, _color.B);
        }

        /// <summary>WinForms colour of a kernel colour.</summary>
        public static Color WinFormsColor(LorlaRel.RENNORIX.DRAROVEL_Color _color)
        {
            return Color.FromArgb(unchecked((int)_color.ARGB));
        }

        /// <summary>WPF colour of a kernel colour.</summary>
        public static System.Windows.Media.Color WPFColor(LorlaRel.RENNORIX.DRAROVEL_Color _color)
        {
            uint argb = _color.ARGB;
            return System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        /// <summary>Kernel font style of a WinForms font style.</summary>
        public static LorlaRel.RENNORIX.DRAROVEL_FontStyle GISFontStyle(FontStyle _style)
        {
            LorlaRel.RENNORIX.DRAROVEL_FontStyle res = 0;
            if ((_style & FontStyle.Bold) != 0) res |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
            if ((_style & FontStyle.Italic) != 0) res |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
            if ((_style & FontStyle.Underline) != 0) res |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
            if ((_style & FontStyle.Strikeout) != 0) res |= LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
            return res;
        }

        /// <summary>WinForms font style of a kernel font style.</summary>
        public static FontStyle WinFormsFont(LorlaRel.RENNORIX.DRAROVEL_FontStyle _style)
        {
            FontStyle res = FontStyle.Regular;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0) res |= FontStyle.Bold;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0) res |= FontStyle.Italic;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) != 0) res |= FontStyle.Underline;
            if ((_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) != 0) res |= FontStyle.Strikeout;
            return res;
        }
    }
}
