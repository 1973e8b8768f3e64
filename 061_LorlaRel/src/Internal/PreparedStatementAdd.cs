using System;
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{ 
    /// <summary>
    /// Prepared statement component: add.
    /// </summary>
    /// <param name="_add">
    /// 0: char; 1: blob; 2: int32; 3: int64; 4: double
    /// </param>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal delegate int PreparedStatementAdd(nint _add);
}
