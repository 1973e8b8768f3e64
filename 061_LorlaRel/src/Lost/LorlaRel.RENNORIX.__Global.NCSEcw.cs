namespace LorlaRel.RENNORIX
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Entry points of the ECW decoding library (NCSEcw.dll) as DRAROVEL_LayerECW uses them, written
  /// from its callers: loadLibrary loads the library into NCSEcwHandle and keeps the address of
  /// each entry point in its ...Proc field; the functions of the same names call through those
  /// addresses (the library's C interface). Where the library can't be loaded, loadLibrary
  /// raises the kernel's file-read error, as it does without these.
  /// </summary>
  public static partial class __Global
  {
    /// <summary>Handle of the loaded NCSEcw.dll; 0 while it is not loaded.</summary>
    internal static nint NCSEcwHandle ;

    /// <summary>Number of ECW layers that stand.</summary>
    internal static int NCSEcwCount ;

    /// <summary>Layer whose view was set last; NCSReadView reads into its view state.</summary>
    internal static DRAROVEL_LayerECW ViewStateEx ;

    internal static nint NCSOpenFileViewWProc ;
    internal static nint NCSCloseFileViewExProc ;
    internal static nint NCSGetViewFileInfoProc ;
    internal static nint NCSGetViewInfoProc ;
    internal static nint NCSSetFileViewProc ;
    internal static nint NCSReadViewLineBGRProc ;
    internal static nint NCSReadViewLineBGRAProc ;
    internal static nint NCSReadViewLineBILProc ;
    internal static nint NCSReadViewLineBILExProc ;
    internal static nint NCSSetConfigProc ;

    /// <summary>Refresh callback of a view that the library reads in the background.</summary>
    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    internal delegate int NCSRefreshCallback( nint _view ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSOpenFileViewWFn( [MarshalAs( UnmanagedType.LPWStr )] string _path, out nint _view, NCSRefreshCallback _callback ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSCloseFileViewExFn( nint _view, [MarshalAs( UnmanagedType.U1 )] bool _freeCachedFile ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSGetInfoFn( nint _view, out nint _info ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSSetFileViewFn( nint _view, uint _bands, uint[] _bandList, uint _left, uint _top,
                                           uint _right, uint _bottom, uint _sizeX, uint _sizeY ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSReadViewLineFn( nint _view, nint _line ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSReadViewLineBILExFn( nint _view, int _cellType, nint _lines ) ;

    [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
    private delegate int NCSSetConfigFn( int _type, uint _value ) ;

    private static T ncsProc<T>( nint _proc ) where T : class
    {
      if ( _proc == 0 )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FILEREAD ), "NCSEcw.dll", 0 ) ;
      return Marshal.GetDelegateForFunctionPointer( _proc, typeof( T ) ) as T ;
    }

    /// <summary>Opens a view on file _path; 0 on success.</summary>
    internal static int NCSOpenFileViewW( string _path, out nint _view, NCSRefreshCallback _callback )
    {
      return ncsProc<NCSOpenFileViewWFn>( NCSOpenFileViewWProc )( _path, out _view, _callback ) ;
    }

    /// <summary>Closes view _view; with _freeCachedFile the library also drops the file from its cache.</summary>
    internal static int NCSCloseFileViewEx( nint _view, bool _freeCachedFile )
    {
      return ncsProc<NCSCloseFileViewExFn>( NCSCloseFileViewExProc )( _view, _freeCachedFile ) ;
    }

    /// <summary>Address of the file information (DRAROVEL_LayerECW_NCSViewFileInfoEx) of view _view.</summary>
    internal static int NCSGetViewFileInfo( nint _view, out nint _info )
    {
      return ncsProc<NCSGetInfoFn>( NCSGetViewFileInfoProc )( _view, out _info ) ;
    }

    /// <summary>Address of the set-view information (DRAROVEL_LayerECW_NCSFileViewSetInfo) of view _view.</summary>
    internal static int NCSGetViewInfo( nint _view, out nint _info )
    {
      return ncsProc<NCSGetInfoFn>( NCSGetViewInfoProc )( _view, out _info ) ;
    }

    /// <summary>Sets the bands, the file area and the output size that view _view reads.</summary>
    internal static int NCSSetFileView( nint _view, uint _bands, uint[] _bandList, uint _left, uint _top,
                                        uint _right, uint _bottom, uint _sizeX, uint _sizeY )
    {
      return ncsProc<NCSSetFileViewFn>( NCSSetFileViewProc )( _view, _bands, _bandList, _left, _top,
                                                            _right, _bottom, _sizeX, _sizeY ) ;
    }

    /// <summary>Reads the next line of view _view as BGR triplets to _line; the read status.</summary>
    internal static int NCSReadViewLineBGR( nint _view, nint _line )
    {
      return ncsProc<NCSReadViewLineFn>( NCSReadViewLineBGRProc )( _view, _line ) ;
    }

    /// <summary>Reads the next line of view _view as BGRA quadruplets to _line; the read status.</summary>
    internal static int NCSReadViewLineBGRA( nint _view, nint _line )
    {
      return ncsProc<NCSReadViewLineFn>( NCSReadViewLineBGRAProc )( _view, _line ) ;
    }

    /// <summary>Reads the next line of view _view band by band, in cells of _cellType, to the lines that _lines points at; the read status.</summary>
    internal static int NCSReadViewLineBILEx( nint _view, DRAROVEL_LayerECW_NCSCellType _cellType, nint _lines )
    {
      return ncsProc<NCSReadViewLineBILExFn>( NCSReadViewLineBILExProc )( _view, (int)_cellType, _lines ) ;
    }

    /// <summary>Sets configuration value _type of the library (2: the cache memory) to _value; 0 on success.</summary>
    internal static int NCSSetConfig( int _type, uint _value )
    {
      return ncsProc<NCSSetConfigFn>( NCSSetConfigProc )( _type, _value ) ;
    }

    /// <summary>
    /// Reads the view that was set last (the layer in ViewStateEx) into the layer's view buffer:
    /// line after line, each viewState.portion bytes long, as BGR or, for four bytes a pixel,
    /// BGRA; stops when the read is cancelled or the library reports anything but a good read.
    /// </summary>
    internal static void NCSReadView( nint _view )
    {
      DRAROVEL_LayerECW l = ViewStateEx ;
      if ( ( l == null ) || ( l.viewState.workBuffer == null ) )
        return ;

      l.viewState.inReadProcess = true ;
      GCHandle h = GCHandle.Alloc( l.viewState.workBuffer, GCHandleType.Pinned ) ;
      try
      {
        nint start = h.AddrOfPinnedObject() ;
        for ( int y = l.viewState.linesRead ; y < (int)l.viewState.sizeY ; y++ )
        {
          if ( l.viewState.cancelled )
            break ;
          if ( ( y + 1 ) * l.viewState.portion > l.viewState.workBuffer.Length )
            break ;

          int state ;
          if ( l.pixOfBufferWidth == 3 )
            state = NCSReadViewLineBGR( _view, start + y * l.viewState.portion ) ;
          else
            state = NCSReadViewLineBGRA( _view, start + y * l.viewState.portion ) ;
          if ( state != (int)DRAROVEL_LayerECW_NCSEcwReadStatus.NCSECW_READ_OK )
            break ;

          l.viewState.linesRead++ ;
        }
        l.viewState.empty        = false ;
        l.viewState.notRead      = false ;
        l.viewState.notComplette = l.viewState.linesRead < (int)l.viewState.sizeY ;
      }
      finally
      {
        h.Free() ;
        l.viewState.inReadProcess = false ;
      }
    }

    /// <summary>
    /// Kind of developer kernel that this build is (DRAROVEL_DeveloperKernelTypes): the .NET
    /// kernel. The ECW layer is neither registered nor opened on the server kernel.
    /// </summary>
    public static DRAROVEL_DeveloperKernelTypes GisDeveloperKernelType
    {
      get { return DRAROVEL_DeveloperKernelTypes.NET ; }
    }
  }
}
