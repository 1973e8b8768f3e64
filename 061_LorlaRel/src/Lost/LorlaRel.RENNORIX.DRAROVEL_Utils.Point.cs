namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Utils
    {
        /// <summary>
        ///   Screen point of given coordinates.
        /// </summary>
        /// <param name="_x">
        ///   x coordinate
        /// </param>
        /// <param name="_y">
        ///   y coordinate
        /// </param>
        /// <returns>
        ///   point
        /// </returns>
        public static System.Drawing.Point Point( int _x, int _y )
        {
            return LorlaRel.RTL.__Global.Point( _x, _y );
        }
    }
}
