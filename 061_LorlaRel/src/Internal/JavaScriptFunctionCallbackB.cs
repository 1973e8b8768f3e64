using System;
using System.Linq;
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Callback from QuickJavaScript.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal delegate void JavaScriptFunctionCallbackB(nint _ctx, int _nargs, nint _args);
}
