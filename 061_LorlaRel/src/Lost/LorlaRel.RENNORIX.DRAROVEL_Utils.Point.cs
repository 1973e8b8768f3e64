namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Utils
    {
        /// <summary>
        ///   A screen point from its coordinates (for ScreenToMap).
        /// </summary>
        public static System.Drawing.Point Point(int _x, int _y)
        {
            return new System.Drawing.Point(_x, _y);
        }
    }
}
