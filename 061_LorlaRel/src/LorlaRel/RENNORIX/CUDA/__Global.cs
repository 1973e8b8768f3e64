/*
 * Declares P/Invoke bindings to the NVIDIA CUDA driver library and keeps process-wide CUDA state
 * in static fields. The static constructor resets the availability, initialization, enabled and
 * error fields before any member is used. loadNVCUDA sets cudaAvailable by checking whether the
 * driver file exists in the Windows system directory, without loading the library or calling into
 * it. GisCUDAEngine creates one engine object on first use and caches it for later callers. Every
 * extern returns the driver's Int32 status code rather than throwing, so callers must check each
 * result themselves.
 */
namespace LorlaRel.RENNORIX.CUDA
{
  using System;
  using System.Runtime.InteropServices;
  using System.Security;
  using LorlaRel.RTL;

  /// <summary>
  /// unmanaged global functions and procedures.
  /// </summary>
  public static class __Global
  {
    /// <summary>
    /// DllImport resolves this bare file name through the platform's DLL search, while loadNVCUDA
    /// only checks the copy in the system directory.
    /// </summary>
    public const String NVCUDA_LIB = @"nvcuda.dll" ;

    /// <summary>
    /// Reset to false by the static constructor, and set to true by loadNVCUDA when the driver file
    /// is found.
    /// </summary>
    internal static bool cudaAvailable ;
    /// <summary>
    /// Starts false; the static constructor resets it.
    /// </summary>
    internal static bool cudaInitialized ;
    /// <summary>
    /// Starts false; the static constructor resets it.
    /// </summary>
    internal static bool cudaEnabled ;
    /// <summary>
    /// Holds an Int32 driver status code and starts at zero after the static constructor runs.
    /// </summary>
    internal static int cudaError ;
    /// <summary>
    /// Null until the first GisCUDAEngine call, which stores the instance that every later call
    /// returns.
    /// </summary>
    internal static DRAROVEL_CUDAEngine cudaEngine ;
    internal static DRAROVEL_CUDADeviceInfo cudaDefaultDevice ;
    internal static DRAROVEL_CUDADeviceInfo cudaActiveDevice ;
    internal static TList<LorlaRel.CUDA.T_cuDevice> cudaDevices ;

    /// <summary>
    /// Maps a driver status code to its symbolic name, which comes back through the ref string; the
    /// Int32 return is itself a status code and should be checked too.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall,
                EntryPoint = "cuGetErrorName"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuGetErrorName( Int32 _error,
                                                ref String _pStr ) ;

    /// <summary>
    /// Maps a driver status code to its readable description, returned the same way as
    /// cuGetErrorName.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall,
                EntryPoint = "cuGetErrorString"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuGetErrorString( Int32 _error,
                                                  ref String _pStr ) ;

    /// <summary>
    /// The CUDA driver requires this call before most other driver functions, so it must come
    /// before the device and context calls below; the flags are passed through unchanged.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall,
                EntryPoint = "cuInit"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuInit( UInt32 _flags ) ;

    /// <summary>
    /// The version comes back as one integer, 1000 × major + 10 × minor; for example, 12020 decodes
    /// as 12000 / 1000 = 12 and (12020 % 1000) / 10 = 2, giving 12.2.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDriverGetVersion"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuDriverGetVersion( out Int32 _driverVersion) ;

    /// <summary>
    /// Valid ordinals run from 0 to one less than the count from cuDeviceGetCount; the handle it
    /// returns is the _dev argument for the attribute, name and memory queries.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall,
                EntryPoint = "cuDeviceGet"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuDeviceGet( out IntPtr _device,
                                              Int32 _ordinal ) ;

    /// <summary>
    /// The output comes first, then the attribute, then the device, so arguments cannot be passed
    /// in the order of the other query functions.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDeviceGetAttribute"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuDeviceGetAttribute( out Int32 _pi,
                                                       LorlaRel.CUDA.CUdevice_attribute _attrib,
                                                       IntPtr _dev ) ;

    /// <summary>
    /// Success with a count of zero is possible, so a zero status alone does not mean a device
    /// exists.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDeviceGetCount"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuDeviceGetCount( out Int32 _count ) ;

    /// <summary>
    /// _name must point to an unmanaged buffer of at least _len bytes owned by the caller, for
    /// example one from Marshal.AllocHGlobal, and the ANSI text is read back with
    /// Marshal.PtrToStringAnsi.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDeviceGetName"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuDeviceGetName( IntPtr _name,
                                                  Int32 _len,
                                                  IntPtr _dev ) ;
    
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDeviceGetUuid"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuDeviceGetUuid( out UIntPtr _uuid, 
                                                   IntPtr _dev ) ;

    /// <summary>
    /// Binds the _v2 entry point, whose size is a size_t, and UIntPtr matches that width, so totals
    /// above 4 GB fit in a 64-bit process.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuDeviceTotalMem_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuDeviceTotalMem( out UIntPtr _bytes, 
                                                    IntPtr _dev ) ;
    
    /// <summary>
    /// Creates a context on the given device and makes it current on the calling thread; each
    /// created context must later be released with cuCtxDestroy.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxCreate_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxCreate( out IntPtr _pctx, 
                                               UInt32 _flags,
                                               IntPtr _dev ) ;

    /// <summary>
    /// After this call the handle is invalid and must not be pushed, set current or queried again.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxDestroy_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxDestroy( IntPtr _pctx ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetApiVersion"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetApiVersion( IntPtr _pctx,
                                                      out UInt32 _version ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetCacheConfig"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetCacheConfig( out LorlaRel.CUDA.CUfunc_cache _config ) ;

    /// <summary>
    /// The current context is tracked per thread, so the same call can return different handles on
    /// different threads.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetCurrent"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetCurrent( out IntPtr _pctx ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetDevice"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetDevice( out IntPtr _device ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetFlags"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetFlags( out UInt32 _flags ) ;

    /// <summary>
    /// The output comes before the limit here, while cuCtxSetLimit takes the limit first.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetLimit"), SuppressUnmanagedCodeSecurity ]
    internal extern static Int32 cuCtxGetLimit( out UIntPtr _pvalue,
                                                LorlaRel.CUDA.CUlimit _limit ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetSharedMemConfig"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetSharedMemConfig( out LorlaRel.CUDA.CUsharedconfig _pConfig ) ;

    /// <summary>
    /// Lower numbers mean higher priority, so the least priority is numerically larger; for
    /// example, a range of 0 and -5 makes -5 the most urgent.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxGetStreamPriorityRange"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxGetStreamPriorityRange( out  Int32 _leastPriority,
                                                               out Int32 _greatestPriority ) ;
    
    /// <summary>
    /// Removes the top context from the calling thread's stack and returns it, so each push must be
    /// balanced by a pop on the same thread.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxPopCurrent"), SuppressUnmanagedCodeSecurity ]
    internal extern static Int32 cuCtxPopCurrent( out IntPtr _pctx ) ;

    /// <summary>
    /// Makes the given context current by pushing it on the calling thread's context stack.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxPushCurrent"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuCtxPushCurrent( IntPtr _ctx ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxSetCacheConfig"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuCtxSetCacheConfig( LorlaRel.CUDA.CUfunc_cache _config ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxSetCurrent"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuCtxSetCurrent( IntPtr _ctx ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxSetLimit"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuCtxSetLimit( LorlaRel.CUDA.CUlimit _limit,
                                                UIntPtr _value ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxSetSharedMemConfig"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuCtxSetSharedMemConfig( LorlaRel.CUDA.CUsharedconfig _config ) ;

    /// <summary>
    /// Blocks until all earlier work in the current context has finished, so errors from
    /// asynchronous launches or copies may only show up in this status.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuCtxSynchronize"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuCtxSynchronize() ;
    
    /// <summary>
    /// The kernel name is marshaled as an ANSI null-terminated string, and the function handle
    /// stays usable only while its module is loaded.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuModuleGetFunction"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuModuleGetFunction( out IntPtr _hfunc,
                                                      IntPtr _hmod,
                                                      String _name ) ;

    /// <summary>
    /// The image is marshaled as an ANSI null-terminated string, which suits PTX source text.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuModuleLoadData"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuModuleLoadData( out IntPtr _module, 
                                                   String _image ) ;

    /// <summary>
    /// _options and _optionValues are parallel arrays of _numOptions entries each, and the caller
    /// must keep both pinned, for example with fixed, for the whole call.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuModuleLoadDataEx"), SuppressUnmanagedCodeSecurity ]
    unsafe internal static extern Int32 cuModuleLoadDataEx( out IntPtr _module, 
                                                            String _image,
                                                            UInt32 _numOptions,
                                                            LorlaRel.CUDA.CUjit_option* _options,
                                                            void* _optionValues ) ;

    /// <summary>
    /// Unloading invalidates every function handle obtained from this module through
    /// cuModuleGetFunction.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuModuleUnload"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuModuleUnload( IntPtr _module ) ;
    
    /// <summary>
    /// The device address is returned as a UIntPtr and is not a host pointer, so it can only be
    /// passed to other driver calls; pair each allocation with cuMemFree.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuMemAlloc_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuMemAlloc( out  UIntPtr _dptr, 
                                             UIntPtr _bytesize ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuMemFree_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuMemFree( UIntPtr _dptr ) ;

    /// <summary>
    /// Copies _byteCount bytes from device to host memory; the host buffer must hold that many
    /// bytes and stay pinned during the call.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuMemcpyDtoH_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuMemcpyDtoH( IntPtr _dstHost, 
                                               UIntPtr _srcDevice,
                                               UIntPtr _byteCount ) ;

    /// <summary>
    /// Copies _byteCount bytes from host to device memory; the source must stay pinned, for example
    /// with GCHandle or fixed, and the device range must have been allocated with at least that
    /// size.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuMemcpyHtoD_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern  Int32 cuMemcpyHtoD( UIntPtr _dstDevice,
                                                IntPtr _srcHost,
                                                UIntPtr _byteCount ) ;
        
    /// <summary>
    /// The new event handle is written back through the ref argument.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventCreate"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventCreate( ref IntPtr _phEvent, 
                                                UInt32 _flags ) ;

    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventDestroy_v2"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventDestroy( IntPtr _hEvent ) ;

    /// <summary>
    /// Gives milliseconds between two recorded events, and both events must have completed before
    /// the time can be read.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventElapsedTime"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventElapsedTime( ref float _pMilliseconds, 
                                                     IntPtr _hStart,
                                                     IntPtr _hEnd ) ;
    
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventQuery"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventQuery( IntPtr _hEvent ) ;
    
    /// <summary>
    /// Passing IntPtr.Zero as the stream records the event on the default stream.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventRecord"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventRecord( IntPtr _hEvent, 
                                                IntPtr _hStream ) ;
    
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuEventSynchronize"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuEventSynchronize( IntPtr _hEvent ) ;
    
    /// <summary>
    /// The thread count is the grid size times the block size; for example, a 4×1×1 grid of 256×1×1
    /// blocks runs 4 × 256 = 1024 threads. _kernelParams points to an array holding one pointer per
    /// kernel argument, and _extra can be IntPtr.Zero when unused.
    /// </summary>
    [DllImport( NVCUDA_LIB, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.StdCall, 
                EntryPoint = "cuLaunchKernel"), SuppressUnmanagedCodeSecurity ]
    internal static extern Int32 cuLaunchKernel( IntPtr _f,
                                                 UInt32 _gridDimX,
                                                 UInt32 _gridDimY,
                                                 UInt32 _gridDimZ,
                                                 UInt32 _blockDimX,
                                                 UInt32 _blockDimY,
                                                 UInt32 _blockDimz,
                                                 UInt32 _sharedMemBytes,
                                                 IntPtr _hStream, 
                                                 IntPtr _kernelParams,
                                                 IntPtr _extra ) ;

    /// <summary>
    /// Get a current engine interface.
    /// </summary>
    /// <returns>
    /// Interface.
    /// </returns>
    public static DRAROVEL_CUDAEngine GisCUDAEngine()
    {
      // The first call creates the engine; later calls skip this branch and return the cached
      // instance.
      if( cudaEngine == null )
        cudaEngine = new DRAROVEL_CUDAEngine();

      return cudaEngine ;
    }


    /// <summary>
    /// Runs once, before the first access to any member of this class.
    /// </summary>
    static __Global()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi() ;
     global::Internal.cc6.VTki();
      // Starts every status flag and the error code in a known empty state, so later code can rely
      // on these values before any CUDA call is made.
      cudaAvailable = false ;
      cudaInitialized = false ;
      cudaEnabled = false ;
      cudaError = 0 ;
    }

    internal static void loadNVCUDA()
    {
      // Clears the flag first, so a failed lookup leaves it false even after an earlier call had
      // set it.
      cudaAvailable = false ;
      
      // For a system directory of C:\Windows\system32, this builds C:\Windows\system32\nvcuda.dll.
      String NVCUDASysPath = Environment.SystemDirectory + @"\" + NVCUDA_LIB ;

      // Only the file's existence is checked, so a true cudaAvailable does not mean that cuInit or
      // any later driver call will succeed.
      if( LorlaRel.RTL.__Global.FileExists( NVCUDASysPath ) )
        cudaAvailable = true ;
    }

    internal static void freeNVCUDA()
    {
      
    }

    internal static void initNVCUDA()
    {
    }
  }
}
