namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Utils
    {
        /// <summary>
        ///   Kernel colour of a platform colour; same as DRAROVEL_FrameworkUtils.FromPlatformColor.
        /// </summary>
        /// <param name="_color">
        ///   colour to be converted
        /// </param>
        /// <returns>
        ///   converted colour
        /// </returns>
        public static DRAROVEL_Color GisSafeColor( System.Drawing.Color _color )
        {
            return LorlaRel.RTL.DRAROVEL_FrameworkUtils.FromPlatformColor( _color );
        }
    }
}
