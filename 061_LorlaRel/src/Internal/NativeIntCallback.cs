/*
 * Callback that takes one native-sized integer and returns an int.
 */
using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Marshaled pointers use cdecl; keep the delegate referenced while native code holds it.
  /// </summary>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal delegate int NativeIntCallback(nint _add);
} // end of namespace Internal
