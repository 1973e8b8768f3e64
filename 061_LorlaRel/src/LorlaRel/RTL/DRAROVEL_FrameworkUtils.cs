namespace LorlaRel.RTL {
    using System;
    using System.Drawing;

    using LorlaRel.RENNORIX;
    /// <summary>
    /// .NET version of critical conversion routines between .NET types
    /// in order to achieve core <c>Internal.LorlaRel.RENNORIX</c> and GUI independence.
    /// </summary>
    public class DRAROVEL_FrameworkUtils
    {
        /// <summary>
        /// Convert GIS color to specific platform color.
        /// </summary>
        /// <param name="_color">DRAROVEL_Color to be converted</param>
        /// <returns>
        /// Converted color
        /// </returns>
        public static System.Drawing.Color ToPlatformColor(
            LorlaRel.RENNORIX.DRAROVEL_Color _color
        )
        {
            // Both directions delegate to the toolkit's shared converters, so a round trip gives
            // back the input only as far as those converters allow.
            System.Drawing.Color result = __Global.WinFormsColor(_color);
            return result;
        }

        /// <summary>
        /// Convert platform color to GIS color.
        /// </summary>
        /// <param name="_color">color to be converted</param>
        /// <returns>Converted color</returns>
        public static DRAROVEL_Color FromPlatformColor(System.Drawing.Color _color)
        {
            // This is the inverse of ToPlatformColor and uses the same converter pair.
            DRAROVEL_Color result = __Global.GISColor(_color);
            return result;
        }

        /// <summary>
        /// Class <c>DRAROVEL_FrameworkUtils</c> constructor.
        /// </summary>
        public DRAROVEL_FrameworkUtils(
          )
        {
            unchecked
            {
            }
        }
    }
}
