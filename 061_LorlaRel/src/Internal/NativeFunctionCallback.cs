/*
 * Cdecl callback that receives a native context, an argument count and a pointer to the arguments,
 * and returns nothing.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(
          System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    internal delegate void   NativeFunctionCallback (
         IntPtr _ctx,
         int _nargs,
         IntPtr _args
    );
} // namespace
