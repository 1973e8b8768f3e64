#pragma warning disable 1591
using System;

namespace Internal
{

  /// <summary>
  /// Custom user function.
  /// </summary>
  /// <param name="_ctx">function context, used for setting return value etc</param>
  /// <param name="_nargs">number of arguments passed to the function</param>
  /// <param name="_args">argument values - use sqlite3_value_* family of functions to retrieve the values</param>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer( System.Runtime.InteropServices.CallingConvention.Cdecl )]
  internal delegate void SqliteFunctionCallback(
      IntPtr _ctx,
      int    _nargs,
      IntPtr _args
  );
}
