// Stand-in (C1.Win.Util): the screen resolution that the ribbon's DPI metrics start from.
using System.Drawing;

namespace C1.Win.Util
{
    /// <summary>
    /// Stand-in for the vendor's DPI helper (C1.Win.Util): the screen's resolution. Only the
    /// members that the parts call.
    /// </summary>
    public static class DpiHelper
    {
        private static int _systemDpi;

        /// <summary>The horizontal resolution of the screen, in dots per inch.</summary>
        public static int SystemDpi
        {
            get
            {
                if (_systemDpi == 0)
                {
                    using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                    {
                        _systemDpi = (int)g.DpiX;
                    }
                }
                return _systemDpi;
            }
        }
    }
}
