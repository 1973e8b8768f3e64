namespace LorlaRel.CUDA
{
using System;

using System.Runtime.InteropServices;



using System.IO;

using LorlaRel.RENNORIX;

using LorlaRel.RTL;
/// <summary>
///   Object encapsulating the whole kernel processing.
/// </summary>
public class DRAROVEL_CUDAProgram : LorlaRel.RTL.DRAROVEL_ObjectDisposable


{
  /// <summary>
  ///   Number of loaded kernels.
  /// </summary>
  public int KernelCount { get { return fget_KernelCount(); } }

  /// <summary>
  ///   Index of currently assigned kernel.
  /// </summary>
  public int KernelIndex { get { return fget_KernelIndex(); } set { fset_KernelIndex(value); } }

  /// <summary>
  ///   Name of currently assigned kernel.
  /// </summary>
  public string KernelName { get { return fget_KernelName(); } }

  /// <param name="_idx">
  ///   0=x-axis, 1=y-axis, 2=z-axis
  /// </param>
  [System.Runtime.CompilerServices.IndexerName("GridDimensions")]
  public nuint this[ int _idx ]
  {
    get { 
          return fget_GridDimensions( _idx ); 
    }
    set { 
          fset_GridDimensions( _idx, value ); 
    }
  }

  public nuint get_BlockDimensions(
    int _idx
  ) { 
      return fget_BlockDimensions( _idx);
  }
  
  public void set_BlockDimensions(
    int _idx, nuint value
  ) {
      fset_BlockDimensions(_idx, value);
  }

  /// <summary>
  ///   Last error code returned for the most recent operation (sticky).
  /// </summary>
  public int ErrorCode { get { return fget_ErrorCode(); } }

  /// <summary>
  ///   String representation of the ErrorCode.
  /// </summary>
  public string ErrorName { get { return fget_ErrorName(); } }

  /// <summary>
  ///   Human readable string describing the ErrorCode.
  /// </summary>
  public string ErrorString { get { return fget_ErrorString(); } }

#region private
   internal object oDevice                    ;
   internal object oProgram                   ;
   internal LorlaRel.RTL.TList<object> oKernelList             ;
   internal string sKernel                    ;
   internal int FKernelIndex                 ;

   internal int fget_KernelCount(
    
  ) {
    int Result = default( int );
    Result = oKernelList.Count;
    return Result;
  }

  internal int fget_KernelIndex(
    
  ) {
    int Result = default( int );
    Result = FKernelIndex;
    return Result;
  }

  internal void fset_KernelIndex(
    int              _val
  ) {
    // Out-of-range values are ignored and the selection stays as it was.
    if (
         ( _val >= 0 ) &&
         ( _val < oKernelList.Count )
       ) {
      FKernelIndex = _val;
    }
  }

  internal string fget_KernelName(
    
  ) {
    string Result = default( string );
    T_cuKernel kernel ;
    // Needs a current kernel. Until the first successful load FKernelIndex is -1.
    kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
    Result = kernel.Name;
    return Result;
  }

  internal nuint fget_GridDimensions( 
    int _idx
  ) { 
      nuint result = 0;
      T_cuKernel kernel;
      
      kernel = oKernelList[ FKernelIndex ] as T_cuKernel ;
      // Axes outside 0..2 read as 0, and the setter ignores them.
      if( ( _idx >= 0 ) && ( _idx < 3 ) ) {
        result = kernel.GridDimensions[ _idx ];
      }
      return result;
    }

  internal void fset_GridDimensions(
    int _idx,
    nuint _val
  ) { 
      T_cuKernel kernel ;
      
      kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
      if( ( _idx >= 0 ) && ( _idx < 3 ) ) {
        kernel.GridDimensions[ _idx ] = _val;
      }
    }

  internal nuint fget_BlockDimensions( 
    int _idx
  ) { 
      nuint  result = 0;
      T_cuKernel kernel ;
      
      kernel = oKernelList[ FKernelIndex ] as T_cuKernel ;
      if( ( _idx >= 0 ) && ( _idx < 3 ) ) {
        result = kernel.BlockDimensions[ _idx ];
      }
      return result;
    }

  internal void fset_BlockDimensions(
    int _idx,
    nuint _val
  ) { 
      T_cuKernel kernel ;
      
      kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
      if( ( _idx >= 0 ) && ( _idx < 3 ) ) {
        kernel.BlockDimensions[ _idx ] = _val;
      }
    }

  internal int fget_ErrorCode(
    
  ) {
    int Result = default( int );
    // cudaError is shared by every object in this file and overwritten by each driver call that
    // assigns it. It describes the most recent such call, which need not be one made by this
    // instance.
    Result = LorlaRel.RENNORIX.CUDA.__Global.cudaError;
    return Result;
  }

  internal string fget_ErrorName(
    
  ) {
    string Result = default( string );
    string name ;
    name = null;
    // name stays null if the driver supplies no text for the code.
    LorlaRel.RENNORIX.CUDA.__Global.cuGetErrorName( LorlaRel.RENNORIX.CUDA.__Global.cudaError, ref name );
    Result = name;
    return Result;
  }

  internal string fget_ErrorString(
    
  ) {
    string Result = default( string );
    string name ;
    name = null;
    LorlaRel.RENNORIX.CUDA.__Global.cuGetErrorString( LorlaRel.RENNORIX.CUDA.__Global.cudaError, ref name );
    Result = name;
    return Result;
  }

  internal bool prepare(
    string _source,
    string _kernel
  ) {
    bool Result = default( bool );
    T_cuKernel kernel ;
    object obj ;
    
    Result = false;
    // A T_cuProgram object exists even when the module fails to load, so it is freed here on
    // error.
    oProgram = new T_cuProgram( _source );
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
      LorlaRel.RTL.__Global.FreeObject( ref oProgram ); return Result;
    }
    // CreateKernel returns an object even when the function lookup fails, which is why both the
    // kernel and the program are freed.
    kernel = (oProgram as T_cuProgram).CreateKernel( _kernel );
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
      LorlaRel.RTL.__Global.FreeObject( ref oProgram );
      obj = kernel;
      LorlaRel.RTL.__Global.FreeObject( ref obj ); return Result;
    }
    
    oKernelList.Add( kernel );
    // Selects the first kernel in the list. On a new instance that is the kernel just created.
    FKernelIndex = 0;
    sKernel = _kernel;
    Result = true;
    return Result;
  }

  internal bool enqueue(
    string _kernel
  ) {
    bool Result = default( bool );
    T_cuKernel kernel ;
    object obj ;
    
    Result = false;
    // Enqueued kernels are looked up in the module loaded by LoadFromString or LoadFromFile.
    // Without that module nothing is created and ErrorCode is left as it was.
    if( oProgram == null ) {
      return Result;
    }
    kernel = (oProgram as T_cuProgram ).CreateKernel( _kernel );
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
      obj = kernel;
      LorlaRel.RTL.__Global.FreeObject( ref obj ); return Result;
    }
    
    oKernelList.Add( kernel );
    // The new kernel becomes current, so the following SetArgument, ShareArgument and dimension
    // calls apply to it.
    FKernelIndex = oKernelList.Count - 1;
    
    Result = true; return Result;
  }

#endregion //private

#region public
   public DRAROVEL_CUDAProgram(
    
  ) {
    if( !LorlaRel.RENNORIX.CUDA.__Global.GisCUDAEngine().Available ) {
      throw new LorlaRel.RENNORIX.EGIS_Exception(
LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NVCUDA_NOT_AVAILABLE ) ,
"",
0 );
    }
    oKernelList = new LorlaRel.RTL.TList<object>()             ;
    // -1 means no kernel is selected, so every member that reads the current kernel needs a
    // successful load first.
    FKernelIndex = -1;
  }



  /// <inheritdoc/>
  override
  protected internal void doDestroy(
    
  )
  {
    object obj ;
    // Kernels go before the program because their function handles come from the module held by
    // oProgram.
    obj = oKernelList;
    LorlaRel.RTL.__Global.FreeObject( ref obj );
    oKernelList = (LorlaRel.RTL.TList<object>)obj;
    LorlaRel.RTL.__Global.FreeObject( ref oProgram );
    base.doDestroy();
  }

  /// <summary>
  ///   Load kernel source from string and assign it to the current instance.
  /// </summary>
  /// <param name="_source">
  ///   String containing the code source
  /// </param>
  /// <param name="_kernel">
  ///   Kernel name
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool LoadFromString(
     string _source ,
     string _kernel
   ) {
     bool Result = default( bool );
     DRAROVEL_CUDAProgram self = this;
    
    Result = false;
    Result = self.prepare( _source, _kernel );
    return Result;
  }

  /// <summary>
  ///   Load kernel source from file and assign it to the current instance.
  /// </summary>
  /// <param name="_path">
  ///   File containing the code source full path
  /// </param>
  /// <param name="_kernel">
  ///   Kernel name
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool LoadFromFile(
     string _path ,
     string _kernel
   ) {
     DRAROVEL_CUDAProgram self = this;
     string txt;
     bool Result = default( bool );
    
    Result = false;
    // A missing file returns false without touching ErrorCode.
    if( !LorlaRel.RTL.__Global.FileExists( _path ) ) {
      return Result;
    }
    // ReadAllText detects a byte-order mark and otherwise reads UTF-8.
    txt = File.ReadAllText( _path );
    Result = self.prepare( txt, _kernel );
    return Result;
  }

  /// <summary>
  ///   Imports kernel source from string and assign it to the current instance.
  /// </summary>
  /// <param name="_kernel">
  ///   Kernel name
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool EnqueueKernel(
     string _kernel
   ) {
     DRAROVEL_CUDAProgram self = this;
     bool Result = default( bool );
    
    Result = false;
    Result = self.enqueue( _kernel );
    return Result;
  }

  /// <summary>
  ///   Set kernel argument data. Data is retained until the next SetArgument call or  until the next LoadSource/Import call.
  /// </summary>
  /// <param name="_idx">
  ///   Argument index
  /// </param>
  /// <param name="_size">
  ///   Buffer size
  /// </param>
  /// <param name="_data">
  ///   Buffer containing the data
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool SetArgument(
     int    _idx ,
     int    _size ,
     object _data
   ) {
     T_cuKernel kernel ;
     System.Runtime.InteropServices.GCHandle dptr ;
     bool Result = default( bool );
    
    kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
    // Pinning stops _data from moving while its address is handed to the driver. The buffer
    // constructor copies the bytes to the device, so the pin can end as soon as the call returns.
    // _data must be a blittable object such as a primitive array of at least _size bytes; pinning
    // other objects throws ArgumentException.
    dptr = System.Runtime.InteropServices.GCHandle.Alloc( _data, System.Runtime.InteropServices.GCHandleType.Pinned );
    try {
      Result = kernel.SetArgument( _idx, _size, dptr.AddrOfPinnedObject() );
    }
    finally {
      dptr.Free();
    }
    return Result;
  }

  /// <summary>
  ///   Share kernel argument buffer from another kernel.
  /// </summary>
  /// <param name="_idx">
  ///   Argument index to be (re)set
  /// </param>
  /// <param name="_keridx">
  ///   Index of another kernel
  /// </param>
  /// <param name="_argidx">
  ///   Argument index within another kernel
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool ShareArgument(
     int _idx ,
     int _keridx ,
     int _argidx
   ) {
     T_cuKernel kernel ;
     T_cuKernel tmp ;
     bool Result = default( bool );
    
    kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
    // The current kernel's argument becomes an alias of the other kernel's device buffer. No data
    // is copied, and the alias never frees the memory, so it stays valid only while the source
    // buffer lives.
    tmp = oKernelList[ _keridx] as T_cuKernel;
    kernel.SetArgument( _idx, tmp[_argidx] );
    Result = true;
    return Result;
  }

  /// <summary>
  ///   Check if specified argument is set.
  /// </summary>
  /// <param name="_idx">
  ///   Argument index
  /// </param>
  /// <returns>
  ///   <c>True</c> if set or <c>False</c> otherwise
  /// </returns>
   public bool CheckArgument(
     int _idx
   ) {
     T_cuKernel kernel ;
     bool Result = default( bool );
    
    kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
    // _idx must be 0 to 31.
    Result = kernel.IsArgumentSet[_idx];
    return Result;
  }

  /// <summary>
  ///   Execute the enqueued or loaded kernel(s).
  /// </summary>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool Execute(
    
   ) {
     T_cuKernel kernel ;
     bool Result = default( bool );
    int kli ;
    
    Result = false;
    
    // Runs every kernel in list order, not just the selected one, so a later kernel sees the
    // device memory left by an earlier one, for example through ShareArgument. Stops at the first
    // failure, which leaves later kernels unlaunched and ErrorCode set by the failing one. An
    // empty list returns true.
    for( kli = 0; kli <= oKernelList.Count - 1 ; kli = kli + 1 ) {
      kernel = oKernelList[ kli ] as T_cuKernel;
      if( !kernel.Launch() ) {
        return Result;
      }
    }
    Result = true;
    return Result;
  }

  /// <summary>
  ///   Read back kernel argument data. Data must permit at least _size bytes of information;
  /// </summary>
  /// <param name="_idx">
  ///   Argument index
  /// </param>
  /// <param name="_size">
  ///   Buffer size
  /// </param>
  /// <param name="_data">
  ///   Buffer containing data
  /// </param>
  /// <returns>
  ///   <c>True</c> on success or <c>False</c> otherwise
  /// </returns>
   public bool ReadArgument(
     int    _idx ,
     int    _size ,
     object _data
   ) {
     T_cuKernel kernel ;
     T_cuBuffer buf ;
     System.Runtime.InteropServices.GCHandle dptr ;
     bool Result = default( bool );
    
    kernel = oKernelList[ FKernelIndex ] as T_cuKernel;
    buf = kernel[ _idx ];
    // The device-to-host copy writes _size bytes straight into the pinned object, so _data must be
    // at least that large. The buffer is found by parameter index.
    dptr = System.Runtime.InteropServices.GCHandle.Alloc( _data, System.Runtime.InteropServices.GCHandleType.Pinned );
    try {
      buf.ReadBuffer( (uint)_size, dptr.AddrOfPinnedObject() );
    }
    finally {
      dptr.Free();
    }
    Result = ( LorlaRel.RENNORIX.CUDA.__Global.cudaError == 0 );
    return Result;
  }

#endregion //public
};   // DRAROVEL_CUDAProgram



internal struct CUctx_st {} ;

internal struct CUmod_st {} ;

internal struct CUfunc_st {} ;

internal struct CUarray_st {} ;

internal struct CUtexref_st {} ;

internal struct CUsurfref_st {} ;

internal struct CUevent_st {} ;

internal struct CUstream_st {} ;

internal struct CUgraphicsResource_st {} ;


/// <summary>
/// Constants follow the driver's CUresult numbering, so they compare directly with ErrorCode. The
/// code in this file only tests for zero.
/// </summary>
internal class T_cuResult {
    public T_cuResult(
    
)
{
}


#region consts
    
  public const int CUDA_SUCCESS                              =      0  ;    // The API call returned with no errors. In the case of query calls, this can also mean that the operation being queried is complete (see cuEventQuery() and cuStreamQuery()). 
  public const int CUDA_ERROR_INVALID_VALUE                  =      1  ;    // This indicates that one or more of the parameters passed to the API call is not within an acceptable range of values. 
  public const int CUDA_ERROR_OUT_OF_MEMORY                  =      2  ;    // The API call failed because it was unable to allocate enough memory to perform the requested operation. 
  public const int CUDA_ERROR_NOT_INITIALIZED                =      3  ;    // This indicates that the CUDA driver has not been initialized with cuInit() or that initialization has failed. 
  public const int CUDA_ERROR_DEINITIALIZED                  =      4  ;    // This indicates that the CUDA driver is in the process of shutting down. 

  public const int CUDA_ERROR_PROFILER_DISABLED              =      5  ;    // This indicates profiler is not initialized for this run. This can happen when the application is running with external profiling tools like visual profiler. 
  public const int CUDA_ERROR_PROFILER_NOT_INITIALIZED       =      6  ;    // Deprecated. This error return is deprecated as of CUDA 5.0. It is no longer an error to attempt to enable/disable the profiling via cuProfilerStart or cuProfilerStop without initialization. 
  public const int CUDA_ERROR_PROFILER_ALREADY_STARTED       =      7  ;    // Deprecated. This error return is deprecated as of CUDA 5.0. It is no longer an error to call cuProfilerStart() when profiling is already enabled. 
  public const int CUDA_ERROR_PROFILER_ALREADY_STOPPED       =      8  ;    // Deprecated. This error return is deprecated as of CUDA 5.0. It is no longer an error to call cuProfilerStop() when profiling is already disabled. 

  public const int CUDA_ERROR_NO_DEVICE                      =    100  ;    // This indicates that no CUDA-capable devices were detected by the installed CUDA driver. 
  public const int CUDA_ERROR_INVALID_DEVICE                 =    101  ;    // This indicates that the device ordinal supplied by the user does not correspond to a valid CUDA device or that the action requested is invalid for the specified device. 

  public const int CUDA_ERROR_INVALID_IMAGE                  =    200  ;    // This indicates that the device kernel image is invalid. This can also indicate an invalid CUDA module.
  public const int CUDA_ERROR_INVALID_CONTEXT                =    201  ;    // This most frequently indicates that there is no context bound to the current thread. This can also be returned if the context passed to an API call is not a valid handle (such as a context that has had cuCtxDestroy() invoked on it). This can also be returned if a user mixes different API versions (i.e. 3010 context with 3020 API calls).  See cuCtxGetApiVersion() for more details. 
  public const int CUDA_ERROR_CONTEXT_ALREADY_CURRENT        =    202  ;    // This indicated that the context being supplied as a parameter to the API call was already the active context.  Deprecated This error return is deprecated as of CUDA 3.2. It is no longer an error to attempt to push the active context via cuCtxPushCurrent(). 
  public const int CUDA_ERROR_MAP_FAILED                     =    205  ;    // This indicates that a map or register operation has failed. 
  public const int CUDA_ERROR_UNMAP_FAILED                   =    206  ;    // This indicates that an unmap or unregister operation has failed. 
  public const int CUDA_ERROR_ARRAY_IS_MAPPED                =    207  ;    // This indicates that the specified array is currently mapped and thus cannot be destroyed. 
  public const int CUDA_ERROR_ALREADY_MAPPED                 =    208  ;    // This indicates that the resource is already mapped. 
  public const int CUDA_ERROR_NO_BINARY_FOR_GPU              =    209  ;    // This indicates that there is no kernel image available that is suitable for the device. This can occur when a user specifies code generation options for a particular CUDA source file that do not include the corresponding device configuration. 
  public const int CUDA_ERROR_ALREADY_ACQUIRED               =    210  ;    // This indicates that a resource has already been acquired. 
  public const int CUDA_ERROR_NOT_MAPPED                     =    211  ;    // This indicates that a resource is not mapped. 
  public const int CUDA_ERROR_NOT_MAPPED_AS_ARRAY            =    212  ;    // This indicates that a mapped resource is not available for access as an array. 
  public const int CUDA_ERROR_NOT_MAPPED_AS_POINTER          =    213  ;    // This indicates that a mapped resource is not available for access as a pointer. 
  public const int CUDA_ERROR_ECC_UNCORRECTABLE              =    214  ;    // This indicates that an uncorrectable ECC error was detected during execution. 
  public const int CUDA_ERROR_UNSUPPORTED_LIMIT              =    215  ;    // This indicates that the CUlimit passed to the API call is not supported by the active device. 
  public const int CUDA_ERROR_CONTEXT_ALREADY_IN_USE         =    216  ;    // This indicates that the CUcontext passed to the API call can only be bound to a single CPU thread at a time but is already bound to a CPU thread. 
  public const int CUDA_ERROR_PEER_ACCESS_UNSUPPORTED        =    217  ;    // This indicates that peer access is not supported across the given devices. 
  public const int CUDA_ERROR_INVALID_PTX                    =    218  ;    // This indicates that a PTX JIT compilation failed. 
  public const int CUDA_ERROR_INVALID_GRAPHICS_CONTEXT       =    219  ;    // This indicates an error with OpenGL or DirectX context. 
  public const int CUDA_ERROR_NVLINK_UNCORRECTABLE           =    220  ;    // This indicates that an uncorrectable NVLink error was detected during the execution. 
  public const int CUDA_ERROR_JIT_COMPILER_NOT_FOUND         =    221  ;    // This indicates that the PTX JIT compiler library was not found. 

  public const int CUDA_ERROR_INVALID_SOURCE                 =    300  ;    // This indicates that the device kernel source is invalid. This includes compilation/linker errors encountered in device code or user error. 
  public const int CUDA_ERROR_FILE_NOT_FOUND                 =    301  ;    // This indicates that the file specified was not found. 
  public const int CUDA_ERROR_SHARED_OBJECT_SYMBOL_NOT_FOUND =    302  ;    // This indicates that a link to a shared object failed to resolve. 
  public const int CUDA_ERROR_SHARED_OBJECT_INIT_FAILED      =    303  ;    // This indicates that initialization of a shared object failed. 
  public const int CUDA_ERROR_OPERATING_SYSTEM               =    304  ;    // This indicates that an OS call failed. 

  public const int CUDA_ERROR_INVALID_HANDLE                 =    400  ;    // This indicates that a resource handle passed to the API call was not valid. Resource handles are opaque types like CUstream and CUevent. 
  public const int CUDA_ERROR_NOT_FOUND                      =    500  ;    // This indicates that a named symbol was not found. Examples of symbols are global/constant variable names, texture names, and surface names. 

  public const int CUDA_ERROR_NOT_READY                      =    600  ;    // This indicates that asynchronous operations issued previously have not completed yet. This result is not actually an error, but must be indicated differently than CUDA_SUCCESS (which indicates completion). Calls that may return this value include cuEventQuery() and cuStreamQuery().

  public const int CUDA_ERROR_ILLEGAL_ADDRESS                =    700  ;    // While executing a kernel, the device encountered a load or store instruction on an invalid memory address. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_LAUNCH_OUT_OF_RESOURCES        =    701  ;    // This indicates that a launch did not occur because it did not have appropriate resources. Although this error is similar to CUDA_ERROR_INVALID_VALUE , this error usually indicates that the user has attempted to pass too many arguments to the device kernel, or the kernel launch specifies too many threads for the kernel's register count. Passing arguments of the wrong size (i.e. a 64-bit pointer when a 32-bit int is expected) is equally invalid, but will not be reported here because it is will be indistinguishable from the former. 
  public const int CUDA_ERROR_LAUNCH_TIMEOUT                 =    702  ;    // This indicates that the device kernel took too long to execute. This can only occur if timeouts are enabled - see the device attribute CU_DEVICE_ATTRIBUTE_KERNEL_EXEC_TIMEOUT for more information.  This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_LAUNCH_INCOMPATIBLE_TEXTURING  =    703  ;    // This error indicates a kernel launch that uses an incompatible texturing mode. 
  public const int CUDA_ERROR_PEER_ACCESS_ALREADY_ENABLED    =    704  ;    // This error indicates that a call to cuCtxEnablePeerAccess() is trying to re-enable peer access to a context which has already had peer access to it enabled. 
  public const int CUDA_ERROR_PEER_ACCESS_NOT_ENABLED        =    705  ;    // This error indicates that cuCtxDisablePeerAccess() is trying to disable peer access which has not been enabled yet via cuCtxEnablePeerAccess(). 
  public const int CUDA_ERROR_PRIMARY_CONTEXT_ACTIVE         =    708  ;    // This error indicates that the primary context for the specified device has already been initialized. 
  public const int CUDA_ERROR_CONTEXT_IS_DESTROYED           =    709  ;    // This error indicates that the context current to the calling thread has been destroyed using cuCtxDestroy, or is a primary context which has not yet been initialized. 
  public const int CUDA_ERROR_ASSERT                         =    710  ;    // A device-side assert triggered during kernel execution. The context cannot be used anymore, and must be destroyed. All existing device memory allocations from this context are invalid and must be reconstructed if the program is to continue using CUDA. 
  public const int CUDA_ERROR_TOO_MANY_PEERS                 =    711  ;    // This error indicates that the hardware resources required to enable peer access have been exhausted for one or more of the devices passed to cuCtxEnablePeerAccess(). 
  public const int CUDA_ERROR_HOST_MEMORY_ALREADY_REGISTERED =    712  ;    // This error indicates that the memory range passed to cuMemHostRegister() has already been registered. 
  public const int CUDA_ERROR_HOST_MEMORY_NOT_REGISTERED     =    713  ;    // This error indicates that the pointer passed to cuMemHostUnregister() does not correspond to any currently registered memory region. 
  public const int CUDA_ERROR_HARDWARE_STACK_ERROR           =    714  ;    // While executing a kernel, the device encountered a stack error. This can be due to stack corruption or exceeding the stack size limit. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_ILLEGAL_INSTRUCTION             =    715 ;     // While executing a kernel, the device encountered an illegal instruction. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_MISALIGNED_ADDRESS             =    716  ;    // While executing a kernel, the device encountered a load or store instruction on a memory address which is not aligned. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_INVALID_ADDRESS_SPACE          =    717  ;    // While executing a kernel, the device encountered an instruction which can only operate on memory locations in certain address spaces (global, shared, or local), but was supplied a memory address not belonging to an allowed address space. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_INVALID_PC                     =    718  ;    // While executing a kernel, the device program counter wrapped its address space. This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_LAUNCH_FAILED                  =    719  ;    // An exception occurred on the device while executing a kernel. Common causes include dereferencing an invalid device pointer and accessing out of bounds shared memory. Less common cases include can be a subset of CUDA_ERROR_ILLEGAL_ADDRESS which indicates that the kernel successfully executed but improperly handled an illegal memory access (such as an out-of-bounds read). This leaves the process in an inconsistent state and any further CUDA work will return the same error. To continue using CUDA, the process must be terminated and relaunched. 
  public const int CUDA_ERROR_COOPERATIVE_LAUNCH_TOO_LARGE =    720  ;    // This error indicates that the number of blocks launched per grid for a kernel that was launched via either cuLaunchCooperativeKernel or cuLaunchCooperativeKernelMultiDevice exceeds the maximum number of blocks as allowed by cuOccupancyMaxActiveBlocksPerMultiprocessor or cuOccupancyMaxActiveBlocksPerMultiprocessorWithFlags times the number of multiprocessors as specified by the device attribute CU_DEVICE_ATTRIBUTE_MULTIPROCESSOR_COUNT.  
  public const int CUDA_ERROR_NOT_PERMITTED                  =    800  ;    // This error indicates that the attempted operation is not permitted. 
  public const int CUDA_ERROR_NOT_SUPPORTED                  =    801  ;    // This error indicates that the attempted operation is not supported on the current system or device. 
  public const int CUDA_ERROR_UNKNOWN                        =    999  ;    // This indicates that an unknown internal error has occurred. 
#endregion // consts
};  // T_cuResult



/// <summary>
/// Device memory bound to one kernel parameter index. It owns that memory unless it was built as a
/// clone of another buffer.
/// </summary>
internal class T_cuBuffer : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
#region private
   internal nuint   iBuffer ;
   internal int   __RESERVED__ ;
   internal bool  bClone ;
   internal nuint  FSize ;
   internal int    FIndex ;
#endregion //private

#region public
   public T_cuBuffer(
     nuint  _size ,
     IntPtr _buf ,
     int    _idx
   )
{
    IntPtr ptr;
    GCHandle dptr ;
    byte[] o ;
    
    dptr = new GCHandle() ;
    o = null ;
    __RESERVED__ = 0;
    
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemAlloc(out iBuffer, _size);
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) return;
    
    // A zero source pointer means an output-only buffer. A zero-filled host array is pinned and
    // copied so the device memory starts as zeros rather than as leftover contents.
    if( _buf == IntPtr.Zero ) {
      int SSize = (int)(_size);
      System.Array.Resize( ref o, SSize );
      Array.Clear( o, 0, (int)(_size) );
      dptr = GCHandle.Alloc( o, GCHandleType.Pinned );
      ptr = dptr.AddrOfPinnedObject();
    }
    else {
      ptr = _buf;
    }
    
    // The error code left after construction comes from this copy. SetArgument checks it and
    // disposes the buffer on failure.
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyHtoD(iBuffer, ptr, _size);
    if( _buf == IntPtr.Zero ) {
      dptr.Free();
    }
    
    FSize = _size;
    FIndex = _idx;
    bClone = false;
}

  /// <summary>
  /// Alias constructor: shares the device pointer of _buf under a new parameter index and marks
  /// itself a clone, so doDestroy leaves memory it does not own alone.
  /// </summary>
  public T_cuBuffer(
    int       _idx ,
    T_cuBuffer _buf
  )
{
    
    __RESERVED__ = 0;
    
    iBuffer = _buf.iBuffer;
    FSize = _buf.Size;
    FIndex = _idx;
    bClone = true;
}



  /// <inheritdoc/>
  override
  protected internal void doDestroy(
    
  )
  {
    // Only the owning buffer frees the device memory. Freeing it from a clone as well would
    // release it twice.
    if( !bClone ) {
      LorlaRel.RENNORIX.CUDA.__Global.cuMemFree( iBuffer );
    }
    base.doDestroy();
  }

  public void ReadBuffer(
     nuint _size ,
     IntPtr _buf
   ) {
    
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuMemcpyDtoH( _buf, iBuffer, _size );
  }

#endregion //public

#region property
   public nuint Size {
    get {
     return FSize;
    }
   }
   public int ParamIndex {
    get {
     return FIndex;
    }
   }
#endregion //property
};  // T_cuBuffer



/// <summary>
///   CUDA kernel object
/// </summary>
internal class T_cuKernel : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
#region private
   internal IntPtr pKernel              ;       // Internal handler to CUfunction object
   internal LorlaRel.RTL.TList<T_cuBuffer> oParamList           ;       // Object list for kernel arguments
   internal string FName                ;       // Kernel name

   internal T_cuBuffer fget_Argument(
     int _idx
  ) {
    T_cuBuffer Result = default( T_cuBuffer );
    int i ;
    T_cuBuffer buf = default( T_cuBuffer );


    // The lookup matches ParamIndex, not list position. With no match the last buffer scanned is
    // returned, and an empty list gives null.
    for(i = 0 ; i <= oParamList.Count - 1; i++) {
      buf = oParamList[i];
      if( buf.ParamIndex == _idx ) break;
    }
    Result = buf;
    return Result;
}
#endregion //private

#region public
   public nuint[] GridDimensions ;
   public nuint[] BlockDimensions ;
   public bool[] IsArgumentSet ;

   public T_cuKernel(
    IntPtr _mod,
    string _name
  )
{
    
    
    FName = _name;
    
    // The arrays below are set up even if the lookup fails, so the object can always be disposed.
    // The caller decides from the error code.
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleGetFunction(out pKernel, _mod, _name );
    oParamList = new LorlaRel.RTL.TList<T_cuBuffer>();
    System.Array.Resize(ref GridDimensions, 3);
    System.Array.Resize(ref BlockDimensions, 3);
    for( int i = 0; i <= 3 - 1; i++)
    {
      GridDimensions[i] = 1;
      BlockDimensions[i] = 1;
    }
    // Tracks argument indices 0 to 31 only.
    System.Array.Resize(ref IsArgumentSet, 32);
    for( int i = 0; i <= 32 - 1; i++)
    {
      IsArgumentSet[i] = false;
    }
}



  /// <inheritdoc/>
  override
  protected internal void doDestroy(
    
  )
  {
    object obj ;
    obj = oParamList;
    LorlaRel.RTL.__Global.FreeObject( ref obj );
    oParamList = (LorlaRel.RTL.TList<T_cuBuffer>)obj;
    base.doDestroy();
  }

  /// <summary>
  ///   Setup kernel's argument.
  /// </summary>
  /// <param name="_idx">
  ///   argument index
  /// </param>
  /// <param name="_size">
  ///   argument size
  /// </param>
  /// <param name="_data">
  ///   argument buffer
  /// </param>
  /// <returns>
  ///   True on success or false otherwise
  /// </returns>
   public bool SetArgument(
     int _idx ,
     int _size ,
     IntPtr _data
   ) {
     T_cuBuffer buf ;
     T_cuBuffer tmp ;
     int i ;
     object obj ;
     bool Result = default( bool );
    
    Result = false;
    // The new buffer is allocated before the old one is removed, so a failed allocation leaves the
    // previous argument for this index in place.
    buf = new T_cuBuffer( (uint)_size, _data, _idx );
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
      obj = buf;
      LorlaRel.RTL.__Global.FreeObject( ref obj ); return Result;
    }
    // Keeps at most one buffer per parameter index, which the search in Launch depends on.
    for(i = 0 ; i <= oParamList.Count - 1; i++) {
      tmp = oParamList[i];
      if( tmp.ParamIndex == _idx ) {
        oParamList.RemoveAt( i );
        break;
      }
    }
    oParamList.Add( buf );
    // IsArgumentSet has 32 slots, so _idx must be 0 to 31 or the array access throws.
    IsArgumentSet[ _idx ] = true;
    Result = true;
    return Result;
  }

  /// <summary>
  ///   Adds alias to kernel's argument.
  /// </summary>
  /// <param name="_idx">
  ///   argument index - must be value of parameter index
  /// </param>
  /// <param name="_buf">
  ///   argument buffer
  /// </param>
  /// <returns>
  ///   True on success or false otherwise
  /// </returns>
   public bool SetArgument(
     int _idx ,
     T_cuBuffer _buf
   ) {
     T_cuBuffer buf ;
     T_cuBuffer tmp ;
     int i ;
     bool Result = default( bool );
    
    Result = false;
    buf = new T_cuBuffer( _idx, _buf);
    for(i = 0 ; i <= oParamList.Count - 1; i++) {
      tmp = oParamList[i];
      if( tmp.ParamIndex == _idx ) {
        oParamList.RemoveAt( i );
        break;
      }
    }
    oParamList.Add( buf );
    // The alias is added without a device allocation, so it cannot fail on the driver side; only
    // the index range can throw.
    IsArgumentSet[ _idx ] = true;
    Result = true;
    return Result;
  }

  /// <summary>
  ///   Launch enqueued program.
  /// </summary>
  /// <returns>
  ///   True on success or false otherwise
  /// </returns>
   public bool Launch(
    
   ) {
     GCHandle [] cargs = null ;
     IntPtr [] args = null ;
     GCHandle dptr ;
     int i, k ;
     T_cuBuffer buf ;
     bool Result = default( bool );
    
    buf = null;
    
    System.Array.Resize( ref cargs, oParamList.Count ) ;
    System.Array.Resize( ref args, oParamList.Count ) ;
    // Slot i of args must hold parameter i, so the arguments have to cover indices 0 to Count-1
    // without gaps. The inner search picks the buffer whose ParamIndex equals i, not the one at
    // list position i.
    for(i = 0 ; i <= oParamList.Count - 1; i++) {
      for(k = 0 ; k <= oParamList.Count - 1; k++) {
        buf = oParamList[k];
        if( buf.ParamIndex == i ) break;
      }
      // Each kernel parameter is a device pointer, so the driver needs the address of a host copy
      // of iBuffer. Boxing makes that copy, and pinning keeps its address fixed until the handles
      // are freed below.
      cargs[i] = GCHandle.Alloc( buf.iBuffer, GCHandleType.Pinned );
      args[i] = cargs[i].AddrOfPinnedObject();
    }
    dptr = GCHandle.Alloc( args, GCHandleType.Pinned );
    // The threads launched are the product of both layouts: grid (64,1,1) with block (256,1,1)
    // gives 64 blocks of 256, which is 16384 threads. Unset dimensions stay 1, so a kernel with no
    // layout set runs a single thread. The call uses no dynamic shared memory, the default stream
    // and no extra options.
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuLaunchKernel(pKernel, (uint)GridDimensions[0], (uint)GridDimensions[1],
      (uint)GridDimensions[2], (uint)BlockDimensions[0], (uint)BlockDimensions[1], (uint)BlockDimensions[2],
      0, IntPtr.Zero, dptr.AddrOfPinnedObject(), IntPtr.Zero);
    // The launch is asynchronous. Synchronizing makes the results ready for ReadArgument and turns
    // faults raised during execution into the error code here. It is skipped when the launch
    // itself failed, so that error is kept.
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError == 0 ) {
      LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxSynchronize();
    }
    // The handles are released only after the launch call has returned, whether it succeeded or
    // not.
    dptr.Free();
    for(i = 0 ; i <= oParamList.Count - 1; i++) {
      cargs[i].Free();
    }
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
      return Result;
    }
    Result = true;
    return Result;
  }

#endregion //public

#region property
   public string Name { get
   {
     return FName;
   } }
  /// <param name="_idx">
  ///   Buffer index (not parameter index)
  /// </param>
  [System.Runtime.CompilerServices.IndexerName("Argument")]
  public T_cuBuffer this[ int _idx ]
  {
    get { 
          return fget_Argument( _idx ); 
    }
  }
#endregion //property
};  // T_cuKernel



/// <summary>
/// One loaded module. Kernels are looked up in it by name through CreateKernel.
/// </summary>
internal class T_cuProgram : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
#region private
   internal IntPtr pModule ;
   internal bool bLoaded ;
#endregion //private

#region public
   public T_cuProgram(
    string _img
  )
{
    
    
    bLoaded = false;
    
    // cuModuleLoadData expects a module image such as PTX text or a cubin, not CUDA C source, so
    // the text passed to LoadFromString or LoadFromFile must already be compiled. On failure
    // bLoaded stays false and the object can still be disposed.
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuModuleLoadData( out pModule, _img );
    if( LorlaRel.RENNORIX.CUDA.__Global.cudaError != 0 ) {
     return;
    }
    bLoaded = true;
}



  /// <inheritdoc/>
  override
  protected internal void doDestroy(
    
  )
  {
    base.doDestroy();
  }

  /// <summary>
  ///   Create kernel object.
  /// </summary>
  /// <param name="_name">
  ///   kernel name
  /// </param>
  /// <returns>
  ///   Kernel object
  /// </returns>
   public T_cuKernel CreateKernel(
     string _name
   ) {
     T_cuKernel Result = default( T_cuKernel );
    
    Result = new T_cuKernel( pModule, _name );
    return Result;
  }

#endregion //public
};  // T_cuProgram



internal class T_cuContext : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
#region private
   internal IntPtr pContext ;
   internal uint FAPIVersion ;
#endregion //private

#region public
   public T_cuContext(
    IntPtr _dev
  )
{
    
    // cuCtxCreate also makes the new context current on the calling thread. Driver calls from
    // another thread need it made current there.
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxCreate(out pContext, 0, _dev);
    LorlaRel.RENNORIX.CUDA.__Global.cudaError = LorlaRel.RENNORIX.CUDA.__Global.cuCtxGetApiVersion( pContext, out FAPIVersion );
}



  /// <inheritdoc/>
  override
  protected internal void doDestroy(
    
  )
  {
    // Destroying the context invalidates every module, function and device buffer created in it.
    LorlaRel.RENNORIX.CUDA.__Global.cuCtxDestroy(pContext);
    base.doDestroy();
  }

#endregion //public

#region property
   public uint APIVersion { get
   {
     return FAPIVersion;
   } }
#endregion //property
};  // T_cuContext

}
