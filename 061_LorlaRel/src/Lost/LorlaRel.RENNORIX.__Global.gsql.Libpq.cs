namespace LorlaRel.RENNORIX
{
  using System;
  using System.Runtime.InteropServices;

  public static partial class __Global
  {
    /// <summary>Lowest date DRAROVEL_DbLibpq.readDate gives back.</summary>
    internal static readonly DateTime LRg = DateTime.MinValue ;
    /// <summary>Highest date DRAROVEL_DbLibpq.readDate gives back.</summary>
    internal static readonly DateTime nRU = DateTime.MaxValue ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int libpqIntPtrInt( IntPtr _a, int _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate uint libpqUIntPtrInt( IntPtr _a, int _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int libpqIntPtrPtr( IntPtr _a, IntPtr _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqPtrPtrIntInt( IntPtr _a, int _b, int _c ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int libpqIntPtrIntInt( IntPtr _a, int _b, int _c ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqPtrPtrPtrPtr( IntPtr _a, IntPtr _b, IntPtr _c ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqExecParams( IntPtr _conn, IntPtr _command, int _nParams, uint[] _paramTypes,
                                             IntPtr[] _paramValues, int[] _paramLengths, int[] _paramFormats,
                                             int _resultFormat ) ;

    /// <summary>libpq PQreset: reopens the connection of a session.</summary>
    internal static void tNf( IntPtr _conn )
    {
      libpqProc<libpqVoidPtr>( XRz )( _conn ) ;
    }

    /// <summary>libpq PQntuples: number of rows of a result.</summary>
    internal static int GT1( IntPtr _res )
    {
      return libpqProc<libpqIntPtr>( wPj )( _res ) ;
    }

    /// <summary>libpq PQnfields: number of columns of a result.</summary>
    internal static int KTS( IntPtr _res )
    {
      return libpqProc<libpqIntPtr>( RPM )( _res ) ;
    }

    /// <summary>libpq PQfname: name of a column (null-terminated text).</summary>
    internal static IntPtr rTX( IntPtr _res, int _column )
    {
      return libpqProc<libpqPtrPtrInt>( KP7 )( _res, _column ) ;
    }

    /// <summary>libpq PQfnumber: index of a column by its name; -1 when none matches.</summary>
    internal static int dTR( IntPtr _res, IntPtr _name )
    {
      return libpqProc<libpqIntPtrPtr>( rPD )( _res, _name ) ;
    }

    /// <summary>libpq PQftype: type oid of a column.</summary>
    internal static uint HTt( IntPtr _res, int _column )
    {
      return libpqProc<libpqUIntPtrInt>( aPF )( _res, _column ) ;
    }

    /// <summary>libpq PQfsize: server-side size of a column's type; negative for variable sizes.</summary>
    internal static int STo( IntPtr _res, int _column )
    {
      return libpqProc<libpqIntPtrInt>( jPv )( _res, _column ) ;
    }

    /// <summary>libpq PQfmod: type modifier of a column.</summary>
    internal static int BTr( IntPtr _res, int _column )
    {
      return libpqProc<libpqIntPtrInt>( jPs )( _res, _column ) ;
    }

    /// <summary>libpq PQcmdTuples: number of rows a command touched, as text.</summary>
    internal static IntPtr pT6( IntPtr _res )
    {
      return libpqProc<libpqPtrPtr>( HP3 )( _res ) ;
    }

    /// <summary>libpq PQgetvalue: address of one field value of a result.</summary>
    internal static IntPtr aTu( IntPtr _res, int _row, int _column )
    {
      return libpqProc<libpqPtrPtrIntInt>( JP8 )( _res, _row, _column ) ;
    }

    /// <summary>libpq PQgetlength: length in bytes of one field value.</summary>
    internal static int gTJ( IntPtr _res, int _row, int _column )
    {
      return libpqProc<libpqIntPtrIntInt>( kPB )( _res, _row, _column ) ;
    }

    /// <summary>libpq PQgetisnull: 1 when one field value is null, else 0.</summary>
    internal static int RTd( IntPtr _res, int _row, int _column )
    {
      return libpqProc<libpqIntPtrIntInt>( dPi )( _res, _row, _column ) ;
    }

    /// <summary>libpq PQexecParams: runs a command with parameters given apart from its text.</summary>
    internal static IntPtr MNU( IntPtr _conn, IntPtr _command, int _nParams, uint[] _paramTypes,
                                IntPtr[] _paramValues, int[] _paramLengths, int[] _paramFormats,
                                int _resultFormat )
    {
      return libpqProc<libpqExecParams>( pP6 )( _conn, _command, _nParams, _paramTypes, _paramValues,
                                                 _paramLengths, _paramFormats, _resultFormat ) ;
    }

    /// <summary>libpq PQsetNoticeProcessor: sets the routine that gets the server notices of a session.</summary>
    internal static IntPtr vNs( IntPtr _conn, IntPtr _proc, IntPtr _arg )
    {
      return libpqProc<libpqPtrPtrPtrPtr>( MPA )( _conn, _proc, _arg ) ;
    }

    /// <summary>
    /// Notice processor DRAROVEL_DbLibpq sets on its sessions, in place of libpq's own one that
    /// prints each notice to stderr; notices are informational and are dropped.
    /// </summary>
    internal static unsafe void qNu( void* _arg, IntPtr _msg )
    {
    }

    /// <summary>Unmanaged buffer of _size bytes for a parameter value; freed with ptr_done.</summary>
    internal static IntPtr LNH( int _size )
    {
      return Marshal.AllocHGlobal( _size ) ;
    }

    /// <summary>Unique text for a server-side cursor name (letters and digits only).</summary>
    internal static string BTC()
    {
      return Guid.NewGuid().ToString( "N" ) ;
    }
  }
}
