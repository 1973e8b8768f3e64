/*
 * Holds process-wide CUDA state in static fields and declares the CUDA driver API entry points of
 * nvcuda.dll for platform invoke. The static constructor clears the flags, loadNVCUDA sets
 * cudaAvailable only by checking that the library file exists in the system directory, and
 * GisCUDAEngine lazily creates one shared engine object. The .NET runtime loads the library on the
 * first extern call and throws DllNotFoundException if it is missing, so callers test
 * cudaAvailable before calling any import. Every import returns the driver's int status code,
 * where 0 means success and any other value is an error that the error-name and error-string
 * imports can describe.
 */
namespace LorlaRel.CUDA
{
   /// <summary>
   /// A static class, so it is never instantiated and every field below is shared by the whole
   /// process.
   /// </summary>
   public static class __Global
   {
	/// <summary>
	///   Name of shared library.
	/// </summary>
	public const string NVCUDA_LIB = "nvcuda.dll" ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static bool cudaAvailable ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static bool cudaInitialized ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static bool cudaEnabled ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static int cudaError ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static DRAROVEL_CUDAEngine cudaEngine ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static LorlaRel.RTL.TList<T_cuDevice> cudaDevices ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static DRAROVEL_CUDADeviceInfo cudaDefaultDevice ;
	/// <summary>
	///   Internal use.
	/// </summary>
	internal static DRAROVEL_CUDADeviceInfo cudaActiveDevice ;
	

	/// <summary>
	///   Internal use.
	/// </summary>
	public static DRAROVEL_CUDAEngine GisCUDAEngine()
	{
		// The first call creates the engine, and later calls return that same object, because
		// nothing in this class sets cudaEngine back to null.
		if ( cudaEngine == null )
			cudaEngine = new DRAROVEL_CUDAEngine() ;
		// The local copy is read after the null check, so the value returned is never null.
		DRAROVEL_CUDAEngine result = cudaEngine;
		return result;
	}

	/// <summary>
	/// The runtime runs this static constructor once, before any static member of the class is
	/// first used, so the flags start cleared no matter which member is touched first.
	/// </summary>
	static __Global()
	{
		// Availability stays false until loadNVCUDA finds the library file.
		cudaAvailable = false ;
		// Initialization is reported as not done until it is set elsewhere.
		cudaInitialized = false ;
		// CUDA use starts disabled.
		cudaEnabled = false ;
		// Zero is the driver's success code, so no error is recorded at start.
		cudaError = 0 ;
	}

	/// <summary>
	///   Internal use.
	/// </summary>
	internal static void loadNVCUDA()
	{
		// The flag is cleared before the probe, so it reflects only the result of the most recent
		// check.
		cudaAvailable = false ;
		// The library is looked for only in the Windows system directory; with a system directory
		// of C:\Windows\system32 the path becomes C:\Windows\system32\nvcuda.dll.
		string path = System.Environment.SystemDirectory + "\\" + NVCUDA_LIB ;
		// Only the file's presence is tested; the library is neither loaded nor called here, so a
		// true value does not show that the driver or any device works.
		cudaAvailable = LorlaRel.RTL.__Global.FileExists( path ) ;
	}

	/// <summary>
	///   Internal use.
	/// </summary>
	internal static void freeNVCUDA()
	{
	}

	/// <summary>
	///   Internal use.
	/// </summary>
	internal static void initNVCUDA()
	{
	}

	//----------------------------------------------------------------
	// NVidia CUDA Driver API
	//----------------------------------------------------------------
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuGetErrorName",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuGetErrorName( int _error, ref string _pStr ) ;
	/// <summary>
	/// Fills _pStr with a readable description of the status code _error; the returned int is the
	/// status of this lookup itself.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuGetErrorString",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuGetErrorString( int _error, ref string _pStr ) ;

	/// <summary>
	/// In the driver API, initialization has to succeed before device, context, module, memory,
	/// event or launch calls work; the returned status tells whether a usable driver was found.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuInit",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuInit( uint _flags ) ;

	/// <summary>
	/// The driver version comes back as one integer encoded as 1000 times major plus 10 times
	/// minor, so 12020 means 12.2.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDriverGetVersion",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDriverGetVersion( out int _driverVersion ) ;
	/// <summary>
	/// The ordinal counts from 0 up to one less than the count from cuDeviceGetCount; the handle
	/// written to _device is what the other device and context calls take.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceGet",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceGet( out System.IntPtr _device, int _ordinal ) ;
	/// <summary>
	/// Writes the value of one device property, chosen by _attrib, into _pi for the device handle
	/// _dev.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceGetAttribute",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceGetAttribute( out int _pi, CUdevice_attribute _attrib, System.IntPtr _dev ) ;
	/// <summary>
	/// Reports how many CUDA devices the driver sees; a count of zero leaves no valid ordinal for
	/// cuDeviceGet.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceGetCount",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceGetCount( out int _count ) ;
	/// <summary>
	/// The driver writes a null-terminated ANSI name into the unmanaged buffer at _name, holding at
	/// most _len bytes, so the caller allocates that buffer first and reads the string from it
	/// afterward.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceGetName",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceGetName( System.IntPtr _name, int _len, System.IntPtr _dev ) ;
	/// <summary>
	/// Returns the device's identifier through _uuid for the device handle _dev.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceGetUuid",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceGetUuid( out System.UIntPtr _uuid, System.IntPtr _dev ) ;
	/// <summary>
	/// The entry point names the _v2 export, which reports sizes as size_t; UIntPtr matches that
	/// width on both 32-bit and 64-bit processes.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuDeviceTotalMem_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuDeviceTotalMem( out System.UIntPtr _bytes, System.IntPtr _dev ) ;

	/// <summary>
	/// Creates a context on the given device and makes it current on the calling thread; each
	/// context made here is released with cuCtxDestroy.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxCreate_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxCreate( out System.IntPtr _pctx, uint _flags, System.IntPtr _dev ) ;
	/// <summary>
	/// Destroys the context; handles from modules, memory and events created in it are not meant to
	/// be used afterward.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxDestroy_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxDestroy( System.IntPtr _pctx ) ;
	/// <summary>
	/// Reads the API version that the context _pctx was created with.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetApiVersion",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetApiVersion( System.IntPtr _pctx, out uint _version ) ;
	/// <summary>
	/// Reads the current context's preferred split between L1 cache and shared memory.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetCacheConfig",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetCacheConfig( out CUfunc_cache _config ) ;
	/// <summary>
	/// Returns the context bound to the calling thread, or a zero handle if none is bound.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetCurrent",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetCurrent( out System.IntPtr _pctx ) ;
	/// <summary>
	/// Returns the device that the current context belongs to.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetDevice",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetDevice( out System.IntPtr _device ) ;
	/// <summary>
	/// Returns the flags the current context was created with.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetFlags",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetFlags( out uint _flags ) ;
	/// <summary>
	/// Reads one resource limit of the current context, such as stack size, as a pointer-sized
	/// unsigned value.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetLimit",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetLimit( out System.UIntPtr _pvalue, CUlimit _limit ) ;
	/// <summary>
	/// Reads the shared memory bank configuration of the current context.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetSharedMemConfig",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetSharedMemConfig( out CUsharedconfig _pConfig ) ;
	/// <summary>
	/// The driver uses lower numbers for higher priority, so _greatestPriority comes out less than
	/// or equal to _leastPriority.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxGetStreamPriorityRange",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxGetStreamPriorityRange( out int _leastPriority, out int _greatestPriority ) ;
	/// <summary>
	/// Removes the top context from the calling thread's context stack and returns it, so calls
	/// stay balanced with cuCtxPushCurrent.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxPopCurrent",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxPopCurrent( out System.IntPtr _pctx ) ;
	/// <summary>
	/// Pushes the context onto the calling thread's stack and makes it current until it is popped.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxPushCurrent",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxPushCurrent( System.IntPtr _ctx ) ;
	/// <summary>
	/// Sets the cache preference for the current context; the driver may treat it only as a hint.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxSetCacheConfig",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxSetCacheConfig( CUfunc_cache _config ) ;
	/// <summary>
	/// Replaces the top of the calling thread's context stack with _ctx instead of pushing it.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxSetCurrent",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxSetCurrent( System.IntPtr _ctx ) ;
	/// <summary>
	/// Sets one resource limit of the current context to _value.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxSetLimit",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxSetLimit( CUlimit _limit, System.UIntPtr _value ) ;
	/// <summary>
	/// Sets the shared memory bank size for the current context.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxSetSharedMemConfig",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxSetSharedMemConfig( CUsharedconfig _config ) ;
	/// <summary>
	/// Blocks until all prior work in the current context has finished, and returns any error left
	/// by earlier asynchronous launches or copies.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuCtxSynchronize",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuCtxSynchronize() ;
	/// <summary>
	/// The kernel name is marshaled as a null-terminated ANSI string and must match the symbol name
	/// in the loaded module.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuModuleGetFunction",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuModuleGetFunction( out System.IntPtr _hfunc, System.IntPtr _hmod, string _name ) ;
	/// <summary>
	/// Because the image is passed as a string, this declaration suits text images such as PTX,
	/// which are marshaled as null-terminated ANSI text.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuModuleLoadData",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuModuleLoadData( out System.IntPtr _module, string _image ) ;
	/// <summary>
	/// _options and _optionValues are unmanaged arrays of _numOptions entries each, paired by
	/// index, so the option at index i takes its value from slot i.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuModuleLoadDataEx",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static unsafe extern int cuModuleLoadDataEx( out System.IntPtr _module, string _image, uint _numOptions, CUjit_option* _options, void* _optionValues ) ;
	/// <summary>
	/// Unloads the module; function handles taken from it are no longer valid afterward.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuModuleUnload",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuModuleUnload( System.IntPtr _module ) ;
	/// <summary>
	/// Allocates _bytesize bytes of device memory and returns the device address as an unsigned
	/// pointer-sized value; for 1024 floats that is 4096 bytes.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuMemAlloc_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuMemAlloc( out System.UIntPtr _dptr, System.UIntPtr _bytesize ) ;
	/// <summary>
	/// Frees device memory allocated by cuMemAlloc.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuMemFree_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuMemFree( System.UIntPtr _dptr ) ;
	/// <summary>
	/// Copies _byteCount bytes from device to host; the host pointer has to refer to memory that
	/// stays fixed, either pinned or unmanaged, for the whole call.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuMemcpyDtoH_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuMemcpyDtoH( System.IntPtr _dstHost, System.UIntPtr _srcDevice, System.UIntPtr _byteCount ) ;
	/// <summary>
	/// Copies _byteCount bytes from host to device, with the same pinning need for _srcHost.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuMemcpyHtoD_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuMemcpyHtoD( System.UIntPtr _dstDevice, System.IntPtr _srcHost, System.UIntPtr _byteCount ) ;

	/// <summary>
	/// Writes the new event handle through the ref parameter; the flags select event behavior, and
	/// 0 gives the default.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventCreate",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventCreate( ref System.IntPtr _phEvent, uint _flags ) ;
	/// <summary>
	/// Destroys an event created by cuEventCreate.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventDestroy_v2",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventDestroy( System.IntPtr _hEvent ) ;
	/// <summary>
	/// Gives the time in milliseconds between two events that have both been recorded and reached;
	/// timing stops beforehand return an error status.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventElapsedTime",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventElapsedTime( ref float _pMilliseconds, System.IntPtr _hStart, System.IntPtr _hEnd ) ;
	/// <summary>
	/// Checks completion without blocking: 0 means done, while a nonzero not-ready code means work
	/// before the event is still pending.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventQuery",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventQuery( System.IntPtr _hEvent ) ;
	/// <summary>
	/// Marks the event at the current point of the stream; a zero stream handle uses the default
	/// stream.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventRecord",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventRecord( System.IntPtr _hEvent, System.IntPtr _hStream ) ;
	/// <summary>
	/// Blocks the calling thread until the event has been reached.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuEventSynchronize",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuEventSynchronize( System.IntPtr _hEvent ) ;

	/// <summary>
	/// Starts the kernel on a grid of blocks, giving gridDimX times blockDimX threads along x, so 4
	/// by 256 runs 1024 threads. _kernelParams points to an array with one pointer per kernel
	/// argument, and _extra can be zero when it is used. The launch returns before the kernel
	/// finishes, so results are read after cuCtxSynchronize or an event wait.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Runtime.InteropServices.DllImport(NVCUDA_LIB,EntryPoint="cuLaunchKernel",CharSet=System.Runtime.InteropServices.CharSet.Ansi,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	internal static extern int cuLaunchKernel( System.IntPtr _f, uint _gridDimX, uint _gridDimY, uint _gridDimZ, uint _blockDimX, uint _blockDimY, uint _blockDimz, uint _sharedMemBytes, System.IntPtr _hStream, System.IntPtr _kernelParams, System.IntPtr _extra ) ;

   }
}
