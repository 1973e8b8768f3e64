using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// GDAL's progress callback (fraction done, message, caller's data), as T_GDALLib.GDALCreateCopy
  /// takes it; a zero result asks GDAL to stop.
  /// </summary>
  [UnmanagedFunctionPointer( CallingConvention.StdCall )]
  internal delegate int T_GDALProgressFunc( double _complete, IntPtr _message, IntPtr _progressArg ) ;
}
