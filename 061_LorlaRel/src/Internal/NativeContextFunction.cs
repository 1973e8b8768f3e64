/*
 * Cdecl callback that is given a native context pointer and returns a pointer result.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(
          System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    internal delegate IntPtr  NativeContextFunction (
        IntPtr _ctx
    );
} // namespace
