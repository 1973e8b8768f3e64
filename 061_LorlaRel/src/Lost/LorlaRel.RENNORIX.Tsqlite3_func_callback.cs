using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// SQLite's scalar function callback (context, argument count, argument array), as
  /// DRAROVEL_SqliteFunction.DbCreateFunction receives it through sqlite3_create_function.
  /// </summary>
  [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
  internal delegate void Tsqlite3_func_callback( IntPtr _ctx, int _nArgs, IntPtr _args ) ;
}
