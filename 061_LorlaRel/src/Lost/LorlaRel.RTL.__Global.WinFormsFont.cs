namespace LorlaRel.RTL
{
    using System.Drawing;

    public static partial class __Global
    {
        /// <summary>WinForms font of a kernel font (name, size in points, style).</summary>
        public static Font WinFormsFont(LorlaRel.RENNORIX.DRAROVEL_Font _font)
        {
            return new Font(_font.Name, (float)_font.Size, WinFormsFontStyle(_font.Style), GraphicsUnit.Point);
        }
    }
}
