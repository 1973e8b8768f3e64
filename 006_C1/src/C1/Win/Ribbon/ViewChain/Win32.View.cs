using System;

namespace C1.Util.Win
{
    internal static partial class Win32
    {
        /// <summary>The x coordinate packed in the low word of a mouse message's lParam.</summary>
        public static int GET_X_LPARAM(IntPtr lParam)
        {
            return (short)((long)lParam & 0xFFFF);
        }

        /// <summary>The y coordinate packed in the high word of a mouse message's lParam.</summary>
        public static int GET_Y_LPARAM(IntPtr lParam)
        {
            return (short)(((long)lParam >> 16) & 0xFFFF);
        }
    }
}
