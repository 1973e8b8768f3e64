using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace C1.Util.Win
{
    /// <summary>
    /// Windows API calls, messages and structures used by the split container (user32, gdi32).
    /// Where the platform has no gdi32 (Mono on Linux), the DPI query answers from GDI+.
    /// </summary>
    internal static class Win32
    {
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_NCMOUSEMOVE = 0x00A0;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_HSCROLL = 0x0114;
        public const int WM_VSCROLL = 0x0115;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_MOUSEWHEEL = 0x020A;
        public const int WM_NCMOUSEHOVER = 0x02A0;
        public const int WM_NCMOUSELEAVE = 0x02A2;

        /// <summary>
        /// Scroll request codes carried in the low word of a WM_HSCROLL or WM_VSCROLL wParam.
        /// </summary>
        public const int SB_LINELEFT = 0;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGERIGHT = 3;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_LEFT = 6;
        public const int SB_RIGHT = 7;

        public const int LWA_ALPHA = 0x00000002;

        /// <summary>
        /// Sequential layout keeps the fields in the native POINT order. WindowFromPoint takes the
        /// struct by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(Point pt)
            {
                x = pt.X;
                y = pt.Y;
            }
        }

        /// <summary>
        /// right and bottom are edge coordinates, not width and height.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The high word of a WM_MOUSEWHEEL wParam: the signed wheel distance.
        /// </summary>
        public static int GET_WHEEL_DELTA_WPARAM(IntPtr wParam)
        {
            // ToInt64 works for both pointer sizes, the mask keeps bits 16 to 31, and the short
            // cast restores the sign. For example, 0x00780000 gives 120 and 0xFF880000 gives -120.
            return (short)((wParam.ToInt64() >> 16) & 0xFFFF);
        }

        [DllImport("gdi32.dll", EntryPoint = "CreateIC", CharSet = CharSet.Auto)]
        private static extern IntPtr CreateICNative(string driver, IntPtr device, IntPtr output, IntPtr initData);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCapsNative(IntPtr hdc, int index);

        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDCNative(IntPtr hdc);

        /// <summary>
        /// An information context on a device; IntPtr.Zero where gdi32 is missing.
        /// </summary>
        public static IntPtr CreateIC(string driver, IntPtr device, IntPtr output, IntPtr initData)
        {
            // Only a missing library or entry point is caught, and other exceptions propagate. A
            // failing native CreateIC also returns zero.
            try { return CreateICNative(driver, device, output, initData); }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) { return IntPtr.Zero; }
        }

        /// <summary>
        /// A device capability; without gdi32 (a zero context) the screen's DPI as GDI+ reports it
        /// answers LOGPIXELSX (88) and LOGPIXELSY (90).
        /// </summary>
        public static int GetDeviceCaps(IntPtr hdc, int index)
        {
            // Any zero context, not only a missing gdi32, takes the GDI+ answer below.
            if (hdc != IntPtr.Zero)
                return GetDeviceCapsNative(hdc, index);
            // The 1 by 1 bitmap exists only to get a Graphics. DPI is rounded to the nearest whole
            // number, so 96.0 gives 96. Other indexes answer 0.
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                switch (index)
                {
                    case 88: return (int)Math.Round(g.DpiX);
                    case 90: return (int)Math.Round(g.DpiY);
                    default: return 0;
                }
            }
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            // A zero handle is never passed to gdi32 and gives false.
            return hdc != IntPtr.Zero && DeleteDCNative(hdc);
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, uint flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(POINT point);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ValidateRect(IntPtr hWnd, IntPtr lpRect);

        /// <summary>
        /// With LWA_ALPHA, alpha is used and crKey ignored. Alpha 0 is fully transparent and 255 is
        /// opaque.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetLayeredWindowAttributes(IntPtr hWnd, int crKey, byte alpha, int flags);
    }
}
