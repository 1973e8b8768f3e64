using System;
using System.Runtime.InteropServices;

namespace ClassLibGlobal
{
    public static class screen_monitoraufloesung
    {
        const int MDT_EFFECTIVE_DPI = 0;
        const int MDT_RAW_DPI = 2;
        /// <summary>
        /// HRESULT for an invalid argument, kept as a signed int so it compares with the returned
        /// code.
        /// </summary>
        const int E_INVALIDARG = unchecked((int)0x80070057);

        /// <summary>
        /// Ermittelt die aktuelle Monitoraufloesung
        /// </summary>
        /// <param name="screen">Welcher Monitor</param>
        /// <param name="dpiType">Art der DPI-Ermittlung</param>
        /// <param name="dpi">Pixel pro Zoll</param>
        public static void gib_dpi(System.Windows.Forms.Screen screen, DpiType dpiType, out uint dpi)
        {
            int Ewert; //Returncode abfangen
            const int E_S_OK = 0;
            uint dpiX = 0;
            uint dpiY = 0;
            dpi = 0;

            // The HRESULT comes back in an IntPtr, and ToInt32 recovers the 32-bit code on both
            // 32- and 64-bit processes.
            Ewert = GetDpiForMonitor(gib_screen_handle(screen), dpiType, out dpiX, out dpiY).ToInt32();
            if (Ewert == E_S_OK) //irgendwie wird ein Hex-Code zurückgegeben, kann leider auch fehlschlagen
            {
                // Only the horizontal value is returned; Windows reports equal X and Y DPI.
                dpi = dpiX;
                return;
            }
            else if (Ewert == E_INVALIDARG)
                throw new ArgumentException();
            else
                throw new System.Runtime.InteropServices.COMException();
        }
        /// <summary>
        /// Gibt das Handle des zu übergebenen Monitors zurück.
        /// </summary>
        /// <param name="der_screen">Monitornummer</param>
        public static IntPtr gib_screen_handle(System.Windows.Forms.Screen der_screen)
        {
            // A point 9 pixels inside the top-left corner lies on this monitor; flag 2 returns the
            // nearest monitor if the point falls outside every one.
            return MonitorFromPoint(new System.Drawing.Point(der_screen.Bounds.Left + 9, der_screen.Bounds.Top + 9), 0x00000002);
        }

        #region DLL-Einbindung
        /// <summary>
        /// Interne DPI Funktion
        /// </summary>
        /// <returns>HMONITOR handle</returns>
        [DllImport("User32.dll")]
        private static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

        /// <summary>
        /// Interne DPI Funktion
        /// </summary>
        /// <returns>Hex</returns>
        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor, [In] DpiType dpiType, [Out] out uint dpiX, [Out] out uint dpiY);
        #endregion
    }
}
