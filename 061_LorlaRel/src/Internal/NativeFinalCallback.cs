/*
 * Cdecl callback that receives only a native context pointer and returns nothing.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(
          System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    internal delegate void NativeFinalCallback (
        IntPtr _ctx
    );
}
