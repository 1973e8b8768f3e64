/*
 * Cdecl callback with the same signature as NativeFunctionCallback: a context pointer, an argument
 * count and an argument pointer.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(
          System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    internal delegate void   NativeStepCallback (
         IntPtr _ctx,
         int _nargs,
         IntPtr _args
    );
} // namespace
