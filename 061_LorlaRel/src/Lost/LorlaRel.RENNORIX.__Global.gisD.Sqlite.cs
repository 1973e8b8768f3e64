namespace LorlaRel.RENNORIX
{
  using System ;
  using System.Runtime.InteropServices ;

  public static partial class __Global
  {
    // Entry points of the SQLite library. DRAROVEL_DbSqlite.runtimeSqliteInit resolves each by its
    // exported name; every wrapper below calls through its pointer.
    internal static IntPtr p_sqlite3_open_v2 ;
    internal static IntPtr p_sqlite3_close ;
    internal static IntPtr p_sqlite3_errmsg ;
    internal static IntPtr p_sqlite3_prepare_v2 ;
    internal static IntPtr p_sqlite3_step ;
    internal static IntPtr p_sqlite3_finalize ;
    internal static IntPtr p_sqlite3_reset ;
    internal static IntPtr p_sqlite3_exec ;
    internal static IntPtr p_sqlite3_column_count ;
    internal static IntPtr p_sqlite3_column_name ;
    internal static IntPtr p_sqlite3_column_decltype ;
    internal static IntPtr p_sqlite3_column_type ;
    internal static IntPtr p_sqlite3_column_blob ;
    internal static IntPtr p_sqlite3_column_bytes ;
    internal static IntPtr p_sqlite3_column_double ;
    internal static IntPtr p_sqlite3_column_text ;
    internal static IntPtr p_sqlite3_column_int ;
    internal static IntPtr p_sqlite3_column_int64 ;
    internal static IntPtr p_sqlite3_clear_bindings ;
    internal static IntPtr p_sqlite3_bind_parameter_count ;
    internal static IntPtr p_sqlite3_bind_parameter_index ;
    internal static IntPtr p_sqlite3_bind_parameter_name ;
    internal static IntPtr p_sqlite3_bind_blob ;
    internal static IntPtr p_sqlite3_bind_double ;
    internal static IntPtr p_sqlite3_bind_int ;
    internal static IntPtr p_sqlite3_bind_int64 ;
    internal static IntPtr p_sqlite3_bind_null ;
    internal static IntPtr p_sqlite3_bind_text ;
    internal static IntPtr p_sqlite3_bind_value ;
    internal static IntPtr p_sqlite3_progress_handler ;
    internal static IntPtr p_sqlite3_create_function ;
    internal static IntPtr p_sqlite3_user_data ;
    internal static IntPtr p_sqlite3_result_blob ;
    internal static IntPtr p_sqlite3_result_double ;
    internal static IntPtr p_sqlite3_result_int ;
    internal static IntPtr p_sqlite3_result_int64 ;
    internal static IntPtr p_sqlite3_result_null ;
    internal static IntPtr p_sqlite3_result_text ;
    internal static IntPtr p_sqlite3_result_value ;
    internal static IntPtr p_sqlite3_result_zeroblob ;
    internal static IntPtr p_sqlite3_value_blob ;
    internal static IntPtr p_sqlite3_value_bytes ;
    internal static IntPtr p_sqlite3_value_double ;
    internal static IntPtr p_sqlite3_value_int ;
    internal static IntPtr p_sqlite3_value_int64 ;
    internal static IntPtr p_sqlite3_value_text ;
    internal static IntPtr p_sqlite3_value_type ;
    internal static IntPtr p_sqlite3_value_numeric_type ;
    internal static IntPtr p_sqlite3_last_insert_rowid ;

    /// <summary>
    /// Destructor marker passed to the bind and result calls (minus one: SQLite copies the data).
    /// </summary>
    internal static IntPtr SQLITE_TRANSIENT = new IntPtr( -1 ) ;

    /// <summary>
    /// Row callback kept alive once the library is loaded.
    /// </summary>
    internal static Internal.T_SqliteCallback SqliteCallback ;

    /// <summary>
    /// Row callback of sqlite3_exec: zero lets the statement go on.
    /// </summary>
    internal static int sqliteCallbackProc( IntPtr _arg, int _count, IntPtr _values, IntPtr _names )
    {
      // Every row is ignored. A nonzero result would make sqlite3_exec stop and return
      // SQLITE_ABORT.
      return 0 ;
    }

    /// <summary>
    /// Text of a zero-terminated UTF-8 string returned by SQLite (empty for a null pointer).
    /// </summary>
    internal static String utf8ArrayToStr( IntPtr _ptr )
    {
      int len ;
      byte[] buf ;

      // A null pointer and an empty SQLite string both come back as "", so callers cannot tell SQL
      // NULL from empty text here.
      if ( _ptr == IntPtr.Zero )
        return "" ;
      len = 0 ;
      // Counts bytes up to the terminator, so "abc" followed by a zero gives len 3. A multi-byte
      // character is decoded only after the whole run is copied.
      while ( Marshal.ReadByte( _ptr, len ) != 0 )
        len++ ;
      buf = new byte[ len ] ;
      Marshal.Copy( _ptr, buf, 0, len ) ;
      return System.Text.Encoding.UTF8.GetString( buf ) ;
    }

    /// <summary>
    /// Each delegate must match the C prototype of the entry point it is cast to, including Cdecl.
    /// A mismatch shifts or corrupts arguments without raising an error.
    /// </summary>
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_p    ( IntPtr _p ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate IntPtr T_sqlite3_p_p  ( IntPtr _p ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate long   T_sqlite3_p_l  ( IntPtr _p ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate double T_sqlite3_p_d  ( IntPtr _p ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pi   ( IntPtr _p, int _i ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate IntPtr T_sqlite3_pi_p ( IntPtr _p, int _i ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate long   T_sqlite3_pi_l ( IntPtr _p, int _i ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate double T_sqlite3_pi_d ( IntPtr _p, int _i ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pii  ( IntPtr _p, int _i, int _v ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pil  ( IntPtr _p, int _i, long _v ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pid  ( IntPtr _p, int _i, double _v ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate void   T_sqlite3_v_p  ( IntPtr _p ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate void   T_sqlite3_v_pi ( IntPtr _p, int _v ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate void   T_sqlite3_v_pl ( IntPtr _p, long _v ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate void   T_sqlite3_v_pd ( IntPtr _p, double _v ) ;
    /// <summary>
    /// A byte[] argument is pinned or copied only for the duration of the call. Bind and result
    /// calls therefore need SQLITE_TRANSIENT so SQLite keeps its own copy.
    /// </summary>
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate void   T_sqlite3_v_pbip ( IntPtr _p, byte[] _b, int _n, IntPtr _d ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pb   ( IntPtr _p, byte[] _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_pibip( IntPtr _p, int _i, byte[] _b, int _n, IntPtr _d ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_open_v2   ( byte[] _name, ref IntPtr _db, int _flags, IntPtr _vfs ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_prepare_v2( IntPtr _db, byte[] _sql, int _n, ref IntPtr _stmt, ref IntPtr _tail ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_exec      ( IntPtr _db, byte[] _sql, IntPtr _cb, IntPtr _arg, ref IntPtr _err ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )] private delegate int    T_sqlite3_create_function( IntPtr _db, byte[] _name, int _nArg, int _enc, IntPtr _app,
                                                                                                             IntPtr _func, IntPtr _step, IntPtr _final ) ;

    /// <summary>
    /// Builds a delegate over the stored pointer on every call. A pointer still zero because
    /// runtimeSqliteInit has not resolved it makes GetDelegateForFunctionPointer throw.
    /// </summary>
    private static T call<T>( IntPtr _proc ) where T : class
    {
      return Marshal.GetDelegateForFunctionPointer( _proc, typeof( T ) ) as T ;
    }

    /// <summary>
    /// UTF-8 bytes with the terminating zero that SQLite reads names and SQL up to.
    /// </summary>
    private static byte[] zeroEnded( byte[] _buf )
    {
      // The new array is zero-filled, so the extra last byte is the terminator: 3 bytes in give 4
      // out, ending in 0. A null _buf throws here.
      byte[] res = new byte[ _buf.Length + 1 ] ;
      Array.Copy( _buf, res, _buf.Length ) ;
      return res ;
    }

    private static IntPtr fnPtr( Delegate _fn )
    {
      // A null delegate becomes a null pointer, which sqlite3_create_function needs for the
      // callbacks a function does not use.
      return _fn == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate( _fn ) ;
    }

    internal static int sqlite3_open_v2( byte[] _name, ref IntPtr _db, int _flags, IntPtr _vfs )
    { return call<T_sqlite3_open_v2>( p_sqlite3_open_v2 )( zeroEnded( _name ), ref _db, _flags, _vfs ) ; }

    internal static int sqlite3_close( IntPtr _db )
    { return call<T_sqlite3_p>( p_sqlite3_close )( _db ) ; }

    internal static IntPtr sqlite3_errmsg( IntPtr _db )
    { return call<T_sqlite3_p_p>( p_sqlite3_errmsg )( _db ) ; }

    /// <summary>
    /// A negative _n reads up to the terminator that zeroEnded adds. _tail points into that
    /// temporary copy, so it must not be read after the call.
    /// </summary>
    internal static int sqlite3_prepare_v2( IntPtr _db, byte[] _sql, int _n, ref IntPtr _stmt, ref IntPtr _tail )
    { return call<T_sqlite3_prepare_v2>( p_sqlite3_prepare_v2 )( _db, zeroEnded( _sql ), _n, ref _stmt, ref _tail ) ; }

    internal static int sqlite3_step( IntPtr _stmt )
    { return call<T_sqlite3_p>( p_sqlite3_step )( _stmt ) ; }

    internal static int sqlite3_finalize( IntPtr _stmt )
    { return call<T_sqlite3_p>( p_sqlite3_finalize )( _stmt ) ; }

    internal static int sqlite3_reset( IntPtr _stmt )
    { return call<T_sqlite3_p>( p_sqlite3_reset )( _stmt ) ; }

    internal static int sqlite3_clear_bindings( IntPtr _stmt )
    { return call<T_sqlite3_p>( p_sqlite3_clear_bindings )( _stmt ) ; }

    /// <summary>
    /// _cb may be IntPtr.Zero when no rows are wanted. _err receives a message allocated by SQLite,
    /// or stays zero on success.
    /// </summary>
    internal static int sqlite3_exec( IntPtr _db, byte[] _sql, IntPtr _cb, IntPtr _arg, ref IntPtr _err )
    { return call<T_sqlite3_exec>( p_sqlite3_exec )( _db, zeroEnded( _sql ), _cb, _arg, ref _err ) ; }

    internal static int sqlite3_column_count( IntPtr _stmt )
    { return call<T_sqlite3_p>( p_sqlite3_column_count )( _stmt ) ; }

    /// <summary>
    /// The returned UTF-8 pointer belongs to SQLite and is valid only until the statement is
    /// stepped, reset or finalized. Read it with utf8ArrayToStr before then.
    /// </summary>
    internal static IntPtr sqlite3_column_name( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_p>( p_sqlite3_column_name )( _stmt, _col ) ; }

    internal static IntPtr sqlite3_column_decltype( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_p>( p_sqlite3_column_decltype )( _stmt, _col ) ; }

    internal static int sqlite3_column_type( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi>( p_sqlite3_column_type )( _stmt, _col ) ; }

    /// <summary>
    /// A zero-length blob comes back as a null pointer, so use sqlite3_column_bytes for the size
    /// rather than testing the pointer.
    /// </summary>
    internal static IntPtr sqlite3_column_blob( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_p>( p_sqlite3_column_blob )( _stmt, _col ) ; }

    internal static int sqlite3_column_bytes( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi>( p_sqlite3_column_bytes )( _stmt, _col ) ; }

    internal static double sqlite3_column_double( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_d>( p_sqlite3_column_double )( _stmt, _col ) ; }

    /// <summary>
    /// Same lifetime rule as sqlite3_column_name: copy the text before the next step, reset or
    /// finalize.
    /// </summary>
    internal static IntPtr sqlite3_column_text( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_p>( p_sqlite3_column_text )( _stmt, _col ) ; }

    internal static int sqlite3_column_int( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi>( p_sqlite3_column_int )( _stmt, _col ) ; }

    internal static long sqlite3_column_int64( IntPtr _stmt, int _col )
    { return call<T_sqlite3_pi_l>( p_sqlite3_column_int64 )( _stmt, _col ) ; }

    /// <summary>
    /// Returns 0 when no parameter has this name. The name must include its prefix character as
    /// written in the SQL.
    /// </summary>
    internal static int sqlite3_bind_parameter_index( IntPtr _stmt, byte[] _name )
    { return call<T_sqlite3_pb>( p_sqlite3_bind_parameter_index )( _stmt, zeroEnded( _name ) ) ; }

    /// <summary>
    /// Parameter indexes start at 1. The length is in bytes, not characters: "é" is 2 UTF-8 bytes.
    /// </summary>
    internal static int sqlite3_bind_text( IntPtr _stmt, int _idx, byte[] _text, int _n, IntPtr _destr )
    {
      // A negative length reads up to the terminating zero, which the UTF-8 bytes lack.
      if ( _n < 0 )
        _n = _text.Length ;
      return call<T_sqlite3_pibip>( p_sqlite3_bind_text )( _stmt, _idx, _text, _n, _destr ) ;
    }

    /// <summary>
    /// Unlike bind_text, _n is passed unchanged, so it must be the real byte count and no more than
    /// _data.Length.
    /// </summary>
    internal static int sqlite3_bind_blob( IntPtr _stmt, int _idx, byte[] _data, int _n, IntPtr _destr )
    { return call<T_sqlite3_pibip>( p_sqlite3_bind_blob )( _stmt, _idx, _data, _n, _destr ) ; }

    /// <summary>
    /// Returns SQLITE_OK (0) on success. An index outside 1 to the parameter count gives
    /// SQLITE_RANGE.
    /// </summary>
    internal static int sqlite3_bind_int( IntPtr _stmt, int _idx, int _val )
    { return call<T_sqlite3_pii>( p_sqlite3_bind_int )( _stmt, _idx, _val ) ; }

    internal static int sqlite3_bind_int64( IntPtr _stmt, int _idx, long _val )
    { return call<T_sqlite3_pil>( p_sqlite3_bind_int64 )( _stmt, _idx, _val ) ; }

    internal static int sqlite3_bind_double( IntPtr _stmt, int _idx, double _val )
    { return call<T_sqlite3_pid>( p_sqlite3_bind_double )( _stmt, _idx, _val ) ; }

    internal static int sqlite3_bind_null( IntPtr _stmt, int _idx )
    { return call<T_sqlite3_pi>( p_sqlite3_bind_null )( _stmt, _idx ) ; }

    /// <summary>
    /// Registers a function; the caller keeps the delegates reachable while the database is open.
    /// </summary>
    internal static int sqlite3_create_function( IntPtr _db, byte[] _name, int _nArg, int _enc, IntPtr _app,
                                                 Delegate _func, Delegate _step, Delegate _final )
    {
      // A scalar function passes _func and leaves _step and _final null; an aggregate does the
      // reverse.
      return call<T_sqlite3_create_function>( p_sqlite3_create_function )(
               _db, zeroEnded( _name ), _nArg, _enc, _app, fnPtr( _func ), fnPtr( _step ), fnPtr( _final ) ) ;
    }

    /// <summary>
    /// Reports the rowid of the last successful INSERT on this connection, or 0 if none has
    /// happened.
    /// </summary>
    internal static long sqlite3_last_insert_rowid( IntPtr _db )
    { return call<T_sqlite3_p_l>( p_sqlite3_last_insert_rowid )( _db ) ; }

    internal static int sqlite3_value_type( IntPtr _val )
    { return call<T_sqlite3_p>( p_sqlite3_value_type )( _val ) ; }

    internal static long sqlite3_value_int64( IntPtr _val )
    { return call<T_sqlite3_p_l>( p_sqlite3_value_int64 )( _val ) ; }

    internal static double sqlite3_value_double( IntPtr _val )
    { return call<T_sqlite3_p_d>( p_sqlite3_value_double )( _val ) ; }

    /// <summary>
    /// The pointer is valid only while the user function runs, and until another value call
    /// converts the same value.
    /// </summary>
    internal static IntPtr sqlite3_value_text( IntPtr _val )
    { return call<T_sqlite3_p_p>( p_sqlite3_value_text )( _val ) ; }

    internal static int sqlite3_value_bytes( IntPtr _val )
    { return call<T_sqlite3_p>( p_sqlite3_value_bytes )( _val ) ; }

    internal static IntPtr sqlite3_value_blob( IntPtr _val )
    { return call<T_sqlite3_p_p>( p_sqlite3_value_blob )( _val ) ; }

    internal static void sqlite3_result_null( IntPtr _ctx )
    { call<T_sqlite3_v_p>( p_sqlite3_result_null )( _ctx ) ; }

    /// <summary>
    /// Same length rule as sqlite3_bind_text: a negative _n becomes the byte count, because the
    /// UTF-8 bytes carry no terminator.
    /// </summary>
    internal static void sqlite3_result_text( IntPtr _ctx, byte[] _text, int _n, IntPtr _destr )
    {
      if ( _n < 0 )
        _n = _text.Length ;
      call<T_sqlite3_v_pbip>( p_sqlite3_result_text )( _ctx, _text, _n, _destr ) ;
    }

    internal static void sqlite3_result_int( IntPtr _ctx, int _val )
    { call<T_sqlite3_v_pi>( p_sqlite3_result_int )( _ctx, _val ) ; }

    internal static void sqlite3_result_int64( IntPtr _ctx, long _val )
    { call<T_sqlite3_v_pl>( p_sqlite3_result_int64 )( _ctx, _val ) ; }

    internal static void sqlite3_result_double( IntPtr _ctx, double _val )
    { call<T_sqlite3_v_pd>( p_sqlite3_result_double )( _ctx, _val ) ; }
  }
}

namespace LorlaRel.RENNORIX.Internal
{
  using System ;

  /// <summary>
  /// Row callback of sqlite3_exec.
  /// </summary>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer( System.Runtime.InteropServices.CallingConvention.Cdecl )]
  internal delegate int T_SqliteCallback( IntPtr _arg, int _count, IntPtr _values, IntPtr _names ) ;
}
