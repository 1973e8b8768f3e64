/*
 * Captures the virtual desktop, one window, the monitor holding a window, or the primary screen
 * into a new Bitmap through GDI functions declared here by P/Invoke. screenshot_herstellen picks
 * the bitmap size and source device context from its arguments, copies pixels with BitBlt or
 * Graphics.CopyFromScreen, and then releases the device contexts in a finally block. Exceptions
 * inside the try are swallowed, and whatever bitmap exists at that point is returned.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace ClassLibGlobal
{
    public static class screen_screenshot
    {
        private const int SRCCOPY = 0x00CC0020; //"Copy screen to bitmap" BitBlt flag

        [DllImport("gdi32.dll")]
        private static extern int BitBlt(IntPtr hdcDest, int xDest, int yDest, int breite, int hoehe, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(int hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(int hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(int hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();
        
        /// <summary>
        /// Erstellt einen Screenshot aus den DC oder GFXKartenpuffer?
        /// </summary>
        public static Image screenshot_herstellen(bool virtual_screen, IntPtr fensterhandle, System.Drawing.Size fenstergroesse)
        {
            // This 1x1 placeholder is returned if an exception occurs before a branch replaces it.
            // Its width of 1 is also what the Width > 1 check before BitBlt tests against.
            Image herstellung = new Bitmap(1, 1);
            Graphics renderer = System.Drawing.Graphics.FromImage(herstellung);

            IntPtr backbuffer_hwnd = new IntPtr();
            IntPtr backbuffer_dc = new IntPtr();

            try
            {

                // virtual_screen takes priority over fensterhandle. The bitmap spans all monitors,
                // and the pixel source is the desktop window's DC.
                if (virtual_screen)
                {
                    herstellung = new Bitmap(SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height);
                    backbuffer_hwnd = GetDC((int)GetDesktopWindow());
                }
                else
                {
                    if (fensterhandle != IntPtr.Zero)
                    {
                        // A width of 1 or less, for example Size.Empty, means no size was given.
                        // In that case the monitor containing the window is copied with
                        // CopyFromScreen instead of through the window DC.
                        if (fenstergroesse.Width > 1)
                        {
                            herstellung = new Bitmap(fenstergroesse.Width, fenstergroesse.Height);
                            backbuffer_hwnd = GetWindowDC((int)fensterhandle);
                        }
                        else
                        {
                            Screen screenstore = Screen.FromHandle(fensterhandle);
                            herstellung = new Bitmap(screenstore.Bounds.Width, screenstore.Bounds.Height);
                            renderer = System.Drawing.Graphics.FromImage(herstellung);
                            renderer.CopyFromScreen(screenstore.Bounds.X, screenstore.Bounds.Y, 0, 0, herstellung.Size);
                        }
                    }
                    else
                    {
                        // A zero handle without virtual_screen captures the primary screen, and
                        // GetDC(0) supplies the DC for the whole screen.
                        herstellung = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                        backbuffer_hwnd = GetDC(0);
                    }
                }

                // For the virtual screen, BitBlt reads from VirtualScreen.X/Y, which are negative
                // when monitors lie left of or above the primary. Bitmap pixel 0,0 therefore shows
                // the desktop's top-left corner.
                if (herstellung.Width > 1)
                {
                    renderer = System.Drawing.Graphics.FromImage(herstellung);
                    backbuffer_dc =  renderer.GetHdc();
                    //das eigentliche zeichnen
                    int returnvalue = BitBlt(backbuffer_dc, 0, 0, herstellung.Width, herstellung.Height, backbuffer_hwnd, virtual_screen ? SystemInformation.VirtualScreen.X : 0, virtual_screen ? SystemInformation.VirtualScreen.Y : 0, SRCCOPY);
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                try
                {
                    // The window passed here matches the one whose DC was fetched: the desktop
                    // window, or fensterhandle, which is zero for the GetDC(0) case.
                    int release = ReleaseDC(virtual_screen ? (int)GetDesktopWindow() : (int)fensterhandle, backbuffer_hwnd);
                    renderer.ReleaseHdc(backbuffer_dc);
                }
                catch
                {
                }
            }
            return herstellung;
        }
    }
}
