/*
 * Cdecl callback that takes one native pointer and returns an integer result.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(
          System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    internal delegate int PointerFunction(IntPtr _add);
} // namespace
