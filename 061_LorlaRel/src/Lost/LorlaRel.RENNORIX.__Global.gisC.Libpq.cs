namespace LorlaRel.RENNORIX
{
  using System;
  using System.Runtime.InteropServices;
  using System.Text;

  public static partial class __Global
  {
    /// <summary>Entry point PQconnectStart of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint RR0 ;
    /// <summary>Entry point PQconnectPoll of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint MR3 ;
    /// <summary>Entry point PQconnectdb of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint aRm ;
    /// <summary>Entry point PQsetdbLogin of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint gR8 ;
    /// <summary>Entry point PQfinish of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint RRB ;
    /// <summary>Entry point PQconndefaults of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint BRi ;
    /// <summary>Entry point PQconninfoFree of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint LRe ;
    /// <summary>Entry point PQresetStart of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint HRQ ;
    /// <summary>Entry point PQresetPoll of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint hRK ;
    /// <summary>Entry point PQreset of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint XRz ;
    /// <summary>Entry point PQrequestCancel of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint WPb ;
    /// <summary>Entry point PQdb of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint LP5 ;
    /// <summary>Entry point PQuser of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint rPp ;
    /// <summary>Entry point PQpass of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint WPV ;
    /// <summary>Entry point PQhost of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint PPq ;
    /// <summary>Entry point PQport of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint PPN ;
    /// <summary>Entry point PQtty of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint yPT ;
    /// <summary>Entry point PQoptions of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint hPc ;
    /// <summary>Entry point PQstatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint GP1 ;
    /// <summary>Entry point PQparameterStatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint HPS ;
    /// <summary>Entry point PQerrorMessage of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint aPO ;
    /// <summary>Entry point PQsocket of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint cPX ;
    /// <summary>Entry point PQbackendPID of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint vPR ;
    /// <summary>Entry point PQclientEncoding of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint lPP ;
    /// <summary>Entry point PQsetClientEncoding of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint hPt ;
    /// <summary>Entry point PQtrace of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint PPr ;
    /// <summary>Entry point PQuntrace of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint DPH ;
    /// <summary>Entry point PQsetNoticeProcessor of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint MPA ;
    /// <summary>Entry point PQexec of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint JPL ;
    /// <summary>Entry point PQexecParams of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint pP6 ;
    /// <summary>Entry point PQexecPrepared of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint BPJ ;
    /// <summary>Entry point PQnotifies of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint tPd ;
    /// <summary>Entry point PQsendQuery of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint tPy ;
    /// <summary>Entry point PQgetResult of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint bPG ;
    /// <summary>Entry point PQisBusy of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint UPW ;
    /// <summary>Entry point PQconsumeInput of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint iPE ;
    /// <summary>Entry point PQgetline of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint RPY ;
    /// <summary>Entry point PQputline of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint hPI ;
    /// <summary>Entry point PQgetlineAsync of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint jPC ;
    /// <summary>Entry point PQputnbytes of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint nPf ;
    /// <summary>Entry point PQendcopy of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint fPx ;
    /// <summary>Entry point PQsetnonblocking of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint KPl ;
    /// <summary>Entry point PQisnonblocking of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint UPk ;
    /// <summary>Entry point PQflush of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint gPZ ;
    /// <summary>Entry point PQresultStatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint hPh ;
    /// <summary>Entry point PQresStatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint nPw ;
    /// <summary>Entry point PQresultErrorMessage of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint aPn ;
    /// <summary>Entry point PQresultErrorField of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint lP4 ;
    /// <summary>Entry point PQntuples of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint wPj ;
    /// <summary>Entry point PQnfields of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint RPM ;
    /// <summary>Entry point PQbinaryTuples of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint iPa ;
    /// <summary>Entry point PQfname of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint KP7 ;
    /// <summary>Entry point PQfnumber of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint rPD ;
    /// <summary>Entry point PQfformat of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint fP2 ;
    /// <summary>Entry point PQftype of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint aPF ;
    /// <summary>Entry point PQfsize of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint jPv ;
    /// <summary>Entry point PQfmod of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint jPs ;
    /// <summary>Entry point PQcmdStatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint CPg ;
    /// <summary>Entry point PQoidStatus of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint IPU ;
    /// <summary>Entry point PQoidValue of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint SP0 ;
    /// <summary>Entry point PQcmdTuples of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint HP3 ;
    /// <summary>Entry point PQgetvalue of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint JP8 ;
    /// <summary>Entry point PQgetlength of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint kPB ;
    /// <summary>Entry point PQgetisnull of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint dPi ;
    /// <summary>Entry point PQclear of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint PPe ;
    /// <summary>Entry point PQmakeEmptyPGresult of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint uPQ ;
    /// <summary>Entry point PQprint of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint KPK ;
    /// <summary>Entry point lo_open of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint htb ;
    /// <summary>Entry point lo_close of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint Lt5 ;
    /// <summary>Entry point lo_read of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint Gtp ;
    /// <summary>Entry point lo_write of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint ntV ;
    /// <summary>Entry point lo_lseek of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint ctq ;
    /// <summary>Entry point lo_creat of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint ztN ;
    /// <summary>Entry point lo_tell of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint jtT ;
    /// <summary>Entry point lo_unlink of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint Wtc ;
    /// <summary>Entry point lo_import of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint Tt1 ;
    /// <summary>Entry point lo_export of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint etS ;
    /// <summary>Entry point PQmblen of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint ItO ;
    /// <summary>Entry point PQenv2encoding of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint WtX ;
    /// <summary>Entry point pg_encoding_to_char of the loaded libpq, bound by DRAROVEL_DbLibpq.loadLibrary.</summary>
    internal static nint YtR ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqPtrPtr( IntPtr _a ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqPtrPtrPtr( IntPtr _a, IntPtr _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate IntPtr libpqPtrPtrInt( IntPtr _a, int _b ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int libpqIntPtr( IntPtr _a ) ;
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate void libpqVoidPtr( IntPtr _a ) ;

    private static T libpqProc<T>( nint _proc ) where T : class
    {
      return Marshal.GetDelegateForFunctionPointer( (IntPtr)_proc, typeof( T ) ) as T ;
    }

    /// <summary>libpq PQconnectdb: opens a session from a connection string.</summary>
    internal static IntPtr PQconnectdb( IntPtr _conninfo )
    {
      return libpqProc<libpqPtrPtr>( aRm )( _conninfo ) ;
    }

    /// <summary>libpq PQfinish: closes a session.</summary>
    internal static void PQfinish( IntPtr _conn )
    {
      libpqProc<libpqVoidPtr>( RRB )( _conn ) ;
    }

    /// <summary>libpq PQstatus: state of a session; 0 is CONNECTION_OK.</summary>
    internal static int PQstatus( IntPtr _conn )
    {
      return libpqProc<libpqIntPtr>( GP1 )( _conn ) ;
    }

    /// <summary>libpq PQparameterStatus: a server setting by name (null-terminated text).</summary>
    internal static IntPtr PQparameterStatus( IntPtr _conn, IntPtr _name )
    {
      return libpqProc<libpqPtrPtrPtr>( HPS )( _conn, _name ) ;
    }

    /// <summary>libpq PQerrorMessage: last error text of a session.</summary>
    internal static IntPtr PQerrorMessage( IntPtr _conn )
    {
      return libpqProc<libpqPtrPtr>( aPO )( _conn ) ;
    }

    /// <summary>libpq PQexec: runs a command and returns its result.</summary>
    internal static IntPtr PQexec( IntPtr _conn, IntPtr _command )
    {
      return libpqProc<libpqPtrPtrPtr>( JPL )( _conn, _command ) ;
    }

    /// <summary>libpq PQresultStatus: state of a result.</summary>
    internal static global::Internal.ExecStatusType PQresultStatus( IntPtr _res )
    {
      return (global::Internal.ExecStatusType)libpqProc<libpqIntPtr>( hPh )( _res ) ;
    }

    /// <summary>libpq PQresultErrorMessage: error text of a result.</summary>
    internal static IntPtr PQresultErrorMessage( IntPtr _res )
    {
      return libpqProc<libpqPtrPtr>( aPn )( _res ) ;
    }

    /// <summary>libpq PQresultErrorField: one field of a result's error report, by its code.</summary>
    internal static IntPtr PQresultErrorField( IntPtr _res, int _fieldcode )
    {
      return libpqProc<libpqPtrPtrInt>( lP4 )( _res, _fieldcode ) ;
    }

    /// <summary>libpq PQclear: frees a result; a zero result is left alone.</summary>
    internal static void PQclear( IntPtr _res )
    {
      if ( _res == IntPtr.Zero ) return ;
      libpqProc<libpqVoidPtr>( PPe )( _res ) ;
    }

    /// <summary>
    /// Copies _value as null-terminated UTF-8 text into unmanaged memory for libpq; _len gets the
    /// number of bytes without the terminator. Free it with ptr_done.
    /// </summary>
    internal static IntPtr ptr_from_string( string _value, ref int _len )
    {
      var bytes = Encoding.UTF8.GetBytes( _value ?? "" ) ;
      _len = bytes.Length ;
      var result = Marshal.AllocHGlobal( bytes.Length + 1 ) ;
      Marshal.Copy( bytes, 0, result, bytes.Length ) ;
      Marshal.WriteByte( result, bytes.Length, 0 ) ;
      return result ;
    }

    /// <summary>Frees memory from ptr_from_string and clears the pointer.</summary>
    internal static void ptr_done( ref IntPtr _ptr )
    {
      if ( _ptr != IntPtr.Zero )
        Marshal.FreeHGlobal( _ptr ) ;
      _ptr = IntPtr.Zero ;
    }
  }
}
