/*
 * Supplies named zero values for native handle types, pointer-sized parameter and result types, an
 * all-zero GUID and a zero success code. Interop code can pass or compare against these instead of
 * raw zeros. Each value sits in its own static class, named after the native type it belongs to.
 */
using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RTL
{
     internal static class TGUID
     {
        /// <summary>
        /// Parsed once from its string form, when the class is first accessed.
        /// </summary>
        public static Guid GUID_NULL = new Guid("00000000-0000-0000-0000-000000000000") ;
     }

    internal static class THandle
    {
        /// <summary>
        /// Holds the same zero pointer as IntPtr.Zero, so comparing a returned handle with it tests
        /// for a null handle.
        /// </summary>
        public static IntPtr Empty = new IntPtr(0);
    }

    internal static class HGDIOBJ
    {
        public static IntPtr NULL = new IntPtr(0);
    }

    internal static class HDC
    {
        public static IntPtr NULL = new IntPtr(0);
    }

    internal static class HWND
    {
        public static IntPtr NULL = new IntPtr(0);
    }

    internal static class HRGN
    {
        public static IntPtr NULL = new IntPtr(0);
    }

    internal static class HPEN
    {
        public static IntPtr NULL = new IntPtr(0);
    }


     internal static class HBRUSH
     {
          public static IntPtr NULL = new IntPtr(0);
     }

     internal static class HResult
     {
          /// <summary>
          /// Comparing an int result with this matches only an exact zero, so other nonzero codes
          /// do not match.
          /// </summary>
          public static int S_OK = 0x0;
     }

    internal static class HMODULE
    {
        public static IntPtr NULL = new IntPtr(0);
    }

    internal static class HINST
    {
        public static IntPtr NULL = new IntPtr(0);
    }


    internal static class WPARAM
    {
        public static IntPtr NULL = new IntPtr(0);
    }

   internal static class LRESULT
    {
        public static IntPtr NULL = new IntPtr(0);
    }

   internal static class LPARAM
    {
        public static IntPtr NULL = new IntPtr(0);
   }

    internal static class FARPROC
    {
        public static IntPtr NULL = new IntPtr(0);
    }
}
