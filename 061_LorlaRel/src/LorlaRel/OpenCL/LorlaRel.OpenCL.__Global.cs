/*
 * Declares the native entry points of the OpenCL C API, loaded from OpenCL.dll with the StdCall
 * convention, together with the static state shared by the OpenCL layer. OpenCL size_t values are
 * passed as IntPtr, so they match the pointer width of the running process on both 32-bit and
 * 64-bit builds. The runtime resolves a DllImport library only when one of its externs is first
 * called, so a missing library surfaces as a DllNotFoundException at that point. loadOpenCL checks
 * for the file beforehand and records the result in oclAvailable. GisOpenCLEngine hands out one
 * lazily created engine, cached in oclEngine.
 */
using GisArgumentOutOfRangeException = LorlaRel.RTL.ETGIS_ArgumentOutOfRangeException;
using GisTimSort = LorlaRel.RTL.TTimSort;
using GisTimSortComparer = LorlaRel.RTL.TTimSort.TTimSortComparer;
using Ephemeris = LorlaRel.RTL.DRAROVEL_Ephemeris;
using GisTextFileReader = LorlaRel.RTL.DRAROVEL_FileReader;
using GisTextFileWriter = LorlaRel.RTL.DRAROVEL_FileWriter;
using GisBytes = global::LorlaRel.RENNORIX.DRAROVEL_Bytes;
using GisArraySection = LorlaRel.RTL.DRAROVEL_ArraySection;
using NComparer = LorlaRel.RTL.DRAROVEL_BaseComparer;
using GisStringReader = LorlaRel.RTL.DRAROVEL_ArrayStringReader;
using NEnumerable = LorlaRel.RTL.DRAROVEL_BaseEnumerable;
using NStringBuilder = LorlaRel.RTL.DRAROVEL_StringBuilder;
using NMatrix = LorlaRel.RTL.DRAROVEL_Matrix;
using NNotifier = LorlaRel.RTL.DRAROVEL_Notifier;
using NStream = global::LorlaRel.RENNORIX.DRAROVEL_Stream;
using NAnimate = LorlaRel.RTL.DRAROVEL_Animation;
using NVersion = LorlaRel.RTL.DRAROVEL_Version;
using NRectF = LorlaRel.RTL.DRAROVEL_RectF;
using NRect = LorlaRel.RTL.DRAROVEL_Rect;
using NPoint = global::LorlaRel.RENNORIX.DRAROVEL_Point;
using NPointF = LorlaRel.RTL.DRAROVEL_PointF;
using NRuntimeError = LorlaRel.RTL.DRAROVEL_RuntimeError;
using GisXmlElement = LorlaRel.RTL.DRAROVEL_XMLElement;
using GisXmlNode = global::LorlaRel.XML.DRAROVEL_XMLNode;
using GisXmlNamedNodeMap = LorlaRel.RTL.DRAROVEL_XMLNamedNodeMap;
using GisXmlAttr = LorlaRel.RTL.DRAROVEL_XMLAttr;
using GisXmlTextNode = LorlaRel.RTL.DRAROVEL_XMLTextNode;
using GisPath = LorlaRel.RTL.DRAROVEL_Path;
using GisFile = LorlaRel.RTL.DRAROVEL_File;
using GisDirectory = LorlaRel.RTL.DRAROVEL_Directory;
using GisUri = LorlaRel.RTL.DRAROVEL_Uri;
using NCpStreamReader = LorlaRel.RTL.DRAROVEL_CpStreamReader;
using GisColorMatrix = LorlaRel.RTL.DRAROVEL_ColorMatrix;
using GisColor = global::LorlaRel.RENNORIX.DRAROVEL_Color;
using GisColors = LorlaRel.RTL.DRAROVEL_Colors;
using IGisStream = LorlaRel.RTL.DRAROVEL_StreamAbstract;
using NFileStream = global::LorlaRel.RENNORIX.DRAROVEL_FileStream;
using NSynchronized = LorlaRel.RTL.DRAROVEL_Synchronizer;
using GisUtils = global::LorlaRel.RENNORIX.DRAROVEL_Utils;
using NLabelPosition = global::LorlaRel.RENNORIX.DRAROVEL_LabelPosition;
using NArgumentOutOfRangeException = LorlaRel.RTL.ETGIS_ArgumentOutOfRangeException;
using NVariant = LorlaRel.RTL.DRAROVEL_VariantMap;
using NVariantList = global::LorlaRel.RENNORIX.DRAROVEL_VariantList;
using IGisViewer = LorlaRel.RTL.DRAROVEL_ViewerAbstract;
using GisDataSourceAbstract = LorlaRel.RTL.DRAROVEL_DataSourceAbstract;
using GisNarrowStringBuilder = LorlaRel.RTL.DRAROVEL_StringBuilder;
using GisSecurity = LorlaRel.RTL.DRAROVEL_LicenceManageable;
using GisEphemeris = LorlaRel.RTL.DRAROVEL_Ephemeris;
using LorlaRel.RTL;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace LorlaRel.OpenCL
{
	#region __Global

	/// <summary>
	///  Facilitates the use of DRAROVEL_OpenCLEngine and DRAROVEL_GpuEngine.
	/// </summary>
	public static class __Global
	{
		/// <summary>
		/// Bare file name that every DllImport below binds to, so the operating system's library
		/// search order decides which copy is loaded. loadOpenCL joins this name to the system
		/// directory to test whether the library is present.
		/// </summary>
		public const String
			OPENCL_LIB = "OpenCL.dll"
			;

		#region internal memebers

		/// <summary>
		/// Two-call pattern: call once with _num_entries 0 and a null array to receive the platform
		/// count in _num_platforms, then allocate that many entries and call again. Like most
		/// functions here, it returns an OpenCL status code, where 0 means success and negative
		/// values are errors. SuppressUnmanagedCodeSecurity skips the per-call stack walk for
		/// unmanaged code permission on runtimes that perform one.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern Int32 clGetPlatformIDs(UInt32 _num_entries,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		   System.Runtime.InteropServices.Out()]
			TCL_platform_id[] _platforms,
		  out UInt32 _num_platforms);

		/// <summary>
		/// Generic info query: pass _param_value_size 0 and IntPtr.Zero to learn the byte count in
		/// _param_value_size_ret, then allocate unmanaged memory of that size and call again.
		/// String results come back null-terminated, so a 12-character name reports 13 bytes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetPlatformInfo(
		  IntPtr _platform,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// _device_type is a 64-bit bit field, so several device classes can be requested with one
		/// OR-ed mask. The count-then-fill pattern applies here as well: with a null array,
		/// _num_devices receives only the number of matching devices.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetDeviceIDs(
		  IntPtr _platform,
		  UInt64 _device_type,
		  UInt32 _num_entries,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		  System.Runtime.InteropServices.Out()]
			TCL_device_id[] _devices,
		  out UInt32 _num_devices
		);

		/// <summary>
		/// Per-device property query using the same size-first protocol as clGetPlatformInfo. The
		/// layout of the returned bytes depends on _param_name and must be read back with a
		/// matching type.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		 Int32 clGetDeviceInfo(
		  IntPtr _device,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Returns a context handle, or IntPtr.Zero with a negative code in _errcode_ret on
		/// failure. _properties is a zero-terminated list of name/value pairs. The marshaller
		/// passes _pfn_notify as a raw function pointer, so the delegate must stay referenced for
		/// the whole life of the context, or the garbage collector may reclaim it while native code
		/// can still call it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateContext(
		   [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		   System.Runtime.InteropServices.In()]
			TCL_context_properties[] _properties,
		   UInt32 _num_devices,
		   [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		   System.Runtime.InteropServices.In()]
			TCL_device_id[] _devices,
		   [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
			TContextNotify _pfn_notify,
		   IntPtr _user_data,
		   out Int32 _errcode_ret
		);

		/// <summary>
		/// Same as clCreateContext, except that the devices are chosen by the _device_type mask
		/// rather than by an explicit list. The same lifetime rule applies to the notify delegate.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateContextFromType(
		   [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		   System.Runtime.InteropServices.In()]
			TCL_context_properties[] _properties,
		  UInt64 _device_type,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
			TContextNotify _pfn_notify,
		  IntPtr _user_data,
		  [MarshalAs(UnmanagedType.I4)]
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Increments the context's reference count. Each create or retain must be balanced by
		/// exactly one clReleaseContext.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern Int32 clRetainContext(
		  IntPtr _context
		);

		/// <summary>
		/// Decrements the reference count and frees the context once it reaches zero. Any handle
		/// still used after the last release is invalid.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern Int32 clReleaseContext(
		  IntPtr _context
		);

		/// <summary>
		/// Size-first info query on a context, for example to list the devices it was created with.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern Int32 clGetContextInfo(
		  IntPtr _context,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Creates an in-order queue on one device of the context. _properties is marshalled as an
		/// unsigned 64-bit bit field, and 0 requests no optional behaviour such as profiling or
		/// out-of-order execution. Failure yields IntPtr.Zero plus an error code.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateCommandQueue(
		  IntPtr _context,
		  IntPtr _device,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U8)]
		  UInt64 _properties,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Reference-count increment for a command queue, to be paired with clReleaseCommandQueue.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainCommandQueue(
		  IntPtr _command_queue
		);

		/// <summary>
		/// Releases one reference to the queue. The standard performs an implicit flush before the
		/// queue is finally freed.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseCommandQueue(
		  IntPtr _command_queue
		);

		/// <summary>
		/// Size-first info query on a queue. _param_name is explicitly marshalled as a 32-bit
		/// unsigned value.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetCommandQueueInfo(
		  IntPtr _command_queue,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)]
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// _size is the buffer length in bytes, so 1,000 floats need 4,000. _host_ptr is
		/// IntPtr.Zero unless _flags ask to use or copy host memory. When host memory is used
		/// directly, that memory must stay at a fixed address for as long as the buffer exists.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateBuffer(
		  IntPtr _context,
		  UInt64 _flags,
		  IntPtr _size,
		  IntPtr _host_ptr,
		  [MarshalAs(UnmanagedType.I4)]
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Adds a reference to a buffer or image, to be matched by clReleaseMemObject.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainMemObject(
		  IntPtr _memobj
		);

		/// <summary>
		/// Drops one reference to a buffer or image. The device memory is freed once no references
		/// remain and no queued command still uses it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseMemObject(
		  IntPtr _memobj
		);

		/// <summary>
		/// Count-then-fill query of the image formats that a context accepts for the given flags
		/// and image type.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetSupportedImageFormats(
		  IntPtr _context,
		  UInt64 _flags,
		  UInt32 _image_type,
		  UInt32 _num_entries,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8),
		  System.Runtime.InteropServices.Out()]
			TCL_image_format[] _image_formats,
		  out UInt32 _num_image_formats
		);

		/// <summary>
		/// Size-first query of memory object properties, such as its size in bytes or its flags.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetMemObjectInfo(
		  IntPtr _memobj,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Image-specific info query, for example of width, height or row pitch, using the same
		/// two-step sizing.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetImageInfo(
		  IntPtr _image,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Sampler settings are plain 32-bit values: _normalized_coords is a boolean (0 or 1), and
		/// the addressing and filter modes are enumeration codes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateSampler(
		  IntPtr _context,
		  UInt32 _normalized_coords,
		  UInt32 _addressing_mode,
		  UInt32 _filter_mode,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Adds a reference to a sampler, to be balanced by clReleaseSampler.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		TCL_sampler clRetainSampler(
		  IntPtr _sampler
		);

		/// <summary>
		/// Releases one sampler reference and frees the sampler when the count reaches zero.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseSampler(
		  IntPtr _sampler
		);

		/// <summary>
		/// Size-first info query on a sampler.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetSamplerInfo(
		  IntPtr _sampler,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// SizeParamIndex 1 ties both arrays to _count, so three source strings need a _count of 3.
		/// The strings are marshalled as an array of narrow char pointers. Passing a null _lengths
		/// array tells OpenCL that every string is null-terminated.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateProgramWithSource(
		  IntPtr _context,
		  UInt32 _count,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  string[] _strings,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  IntPtr[] _lengths,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Builds a program from precompiled device binaries. _lengths holds one byte count per
		/// device in _device_list, and _binaries is a raw pointer to an array of pointers to each
		/// binary. _binary_status receives a per-device status.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateProgramWithBinary(
		  IntPtr _context,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _device_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  IntPtr[] _lengths,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.SysUInt)]
		  IntPtr _binaries,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.SysUInt)]
		  IntPtr _binary_status,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Adds a reference to a program object, to be matched by clReleaseProgram.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainProgram(
		  IntPtr _program
		);

		/// <summary>
		/// Releases one program reference. Kernels created from the program hold their own
		/// references to it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseProgram(
		  IntPtr _program
		);

		/// <summary>
		/// Compiles and links the program for the listed devices. _options is sent as an ANSI
		/// string, and null means no options. With a null _pfn_notify the call blocks until the
		/// build finishes. On failure, the compiler log is read per device with
		/// clGetProgramBuildInfo.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clBuildProgram(
		  IntPtr _program,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _device_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPStr)]
		  string _options,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
		  TProgramNotify _pfn_notify,
		  IntPtr _user_data
		);

		/// <summary>
		/// Size-first query of program data, such as its source, device list or binary sizes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetProgramInfo(
		  IntPtr _program,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Per-device build query. Its usual use is fetching the build log after clBuildProgram
		/// fails, again by asking for the size first.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetProgramBuildInfo(
		  IntPtr _program,
		  IntPtr _device,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// _kernel_name must match a __kernel function in a program that has already been built.
		/// Otherwise the call returns IntPtr.Zero and an error code.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateKernel(
		  IntPtr _program,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPStr)]
		  string _kernel_name,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Count-then-fill creation of one kernel object for every kernel function in a built
		/// program.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clCreateKernelsInProgram(
		  IntPtr _program,
		  UInt32 _num_kernels,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_kernel[] _kernels,
		  out UInt32 _num_kernels_ret
		);

		/// <summary>
		/// Adds a reference to a kernel, to be paired with clReleaseKernel.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainKernel(
		  IntPtr _kernel
		);

		/// <summary>
		/// Releases one kernel reference and frees the kernel when the count reaches zero.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseKernel(
		  IntPtr _kernel
		);

		/// <summary>
		/// _arg_value points at the argument bytes and _arg_size gives their length: a float needs
		/// 4 bytes, and a buffer argument takes a pointer to its handle with pointer size.
		/// IntPtr.Zero with a nonzero size reserves that many bytes of __local memory. Arguments
		/// persist on the kernel until they are set again.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clSetKernelArg(
		  IntPtr _kernel,
		  UInt32 _arg_index,
		  IntPtr _arg_size,
		  IntPtr _arg_value
		);

		/// <summary>
		/// Size-first info query on a kernel, such as its function name or argument count.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetKernelInfo(
		  IntPtr _kernel,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Per-device limits for a kernel, such as the largest work-group size it can run with.
		/// These limits constrain the local sizes passed to clEnqueueNDRangeKernel.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetKernelWorkGroupInfo(
		  IntPtr _kernel,
		  IntPtr _device,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Blocks the calling thread until every event in the list has completed. SizeParamIndex 0
		/// sizes the array from _num_events.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clWaitForEvents(
		  UInt32 _num_events,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]
		  TCL_event[] _event_list
		);

		/// <summary>
		/// Size-first query of an event's state, for example its command execution status.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetEventInfo(
		  IntPtr _event,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Adds a reference to an event, to be matched by clReleaseEvent.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainEvent(
		  IntPtr _event
		);

		/// <summary>
		/// Every event returned through an enqueue _event out parameter carries a reference that
		/// must be released here, or it leaks.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseEvent(
		  IntPtr _event
		);

		/// <summary>
		/// Start and end timestamps of a command, in nanoseconds. These are available only when the
		/// queue was created with profiling enabled.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetEventProfilingInfo(
		  IntPtr _event,
		  UInt32 _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Submits queued commands to the device without waiting for them, so later waits on their
		/// events can make progress.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clFlush(
		  IntPtr _command_queue
		);

		/// <summary>
		/// Blocks until every command previously queued on the queue has finished. This is the
		/// coarse synchronisation point before host code reads results.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clFinish(
		  IntPtr _command_queue
		);

		/// <summary>
		/// A nonzero _blocking_read returns only after the data sits in _ptr. A nonblocking read
		/// leaves _ptr being written until _event completes, so managed memory behind it must stay
		/// pinned that long. _offset and _cb are bytes: reading 256 floats from the start uses
		/// offset 0 and _cb 1024.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueReadBuffer(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  UInt32 _blocking_read,
		  IntPtr _offset,
		  IntPtr _cb,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Mirror of clEnqueueReadBuffer in the host-to-device direction. With a nonblocking write,
		/// _ptr must stay valid and unchanged until _event completes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueWriteBuffer(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  UInt32 _blocking_write,
		  IntPtr _offset,
		  IntPtr _cb,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Device-side copy of _cb bytes between two buffers. The source and destination regions
		/// may not overlap when both are the same buffer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueCopyBuffer(
		  IntPtr _command_queue,
		  IntPtr _src_buffer,
		  IntPtr _dst_buffer,
		  IntPtr _src_offset,
		  IntPtr _dst_offset,
		  IntPtr _cb,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// _origin and _region always have three entries. For a 2D image the third origin is 0 and
		/// the third region is 1, so a full 640 by 480 read uses region {640, 480, 1}. A row pitch
		/// of 0 lets OpenCL derive it from width times element size.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueReadImage(
		  IntPtr _command_queue,
		  IntPtr _image,
		  UInt32 _blocking_read,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  IntPtr _row_pitch,
		  IntPtr _slice_pitch,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Host-to-image counterpart of clEnqueueReadImage, using the same three-entry origin and
		/// region convention and the same buffer lifetime rules.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueWriteImage(
		  IntPtr _command_queue,
		  IntPtr _image,
		  UInt32 _blocking_write,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  IntPtr _input_row_pitch,
		  IntPtr _input_slice_pitch,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Device-side copy between two images with compatible formats. Each origin and the region
		/// are three-entry arrays in pixels.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueCopyImage(
		  IntPtr _command_queue,
		  IntPtr _src_image,
		  IntPtr _dst_image,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _src_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _dst_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Copies an image region into a linear buffer starting at byte offset _dst_offset. The
		/// bytes are packed row after row with no padding.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueCopyImageToBuffer(
		  IntPtr _command_queue,
		  IntPtr _src_image,
		  IntPtr _dst_buffer,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _src_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  UIntPtr _dst_offset,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Reverse of clEnqueueCopyImageToBuffer: reads packed pixel data from _src_offset and
		/// writes it into the image region.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueCopyBufferToImage(
		  IntPtr _command_queue,
		  IntPtr _src_buffer,
		  IntPtr _dst_image,
		  UIntPtr _src_offset,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _dst_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Returns a host pointer to the mapped range, or IntPtr.Zero with an error code. The range
		/// stays mapped until clEnqueueUnmapMemObject is enqueued with that exact pointer.
		/// _map_flags is a 64-bit bit field selecting read and/or write access.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clEnqueueMapBuffer(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  UInt32 _blocking_map,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U8)]
		  UInt64 _map_flags,
		  IntPtr _offset,
		  IntPtr _cb,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Maps an image region and reports the row and slice pitches the host must use to step
		/// through the mapped bytes. Those pitches can exceed width times pixel size.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clEnqueueMapImage(
		  IntPtr _command_queue,
		  IntPtr _image,
		  UInt32 _blocking_map,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U8)]
		  UInt64 _map_flags,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  out IntPtr _image_row_pitch,
		  out IntPtr _image_slice_pitch,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Ends a mapping created by clEnqueueMapBuffer or clEnqueueMapImage. _mapped_ptr must be
		/// the pointer the map call returned, and it must not be touched once this command
		/// completes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueUnmapMemObject(
		  IntPtr _command_queue,
		  IntPtr _memobj,
		  IntPtr _mapped_ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// _work_dim is 1 to 3, and each size array holds that many entries. A null offset means
		/// zero, and a null local size lets the runtime choose. For example, a 1D launch with
		/// global {1024} and local {64} runs 16 work-groups.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueNDRangeKernel(
		  IntPtr _command_queue,
		  IntPtr _kernel,
		  UInt32 _work_dim,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
		  IntPtr[] _global_work_offset,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
		  IntPtr[] _global_work_size,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
		  IntPtr[] _local_work_size,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Runs the kernel as a single work-item, which is equivalent to an NDRange with one
		/// dimension and global and local size 1.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueTask(
		  IntPtr _command_queue,
		  IntPtr _kernel,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Creates a view into an existing buffer. _buffer_create_info points to an origin-and-size
		/// pair, and the origin must meet the device's alignment requirement.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateSubBuffer(
		  IntPtr _buffer,
		  UInt64 _flags,
		  UInt32 _buffer_create_type,
		  IntPtr _buffer_create_info,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// The callback runs when the memory object is finally freed. As with other delegates
		/// passed here, the delegate must stay referenced until then.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clSetMemObjectDestructorCallback(
		  IntPtr _memobj,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
		  TMemObjectNotify _pfn_notify,
		  IntPtr _user_data
		);

		/// <summary>
		/// Creates an event that host code completes itself, so that queued commands can be made to
		/// wait on a host-side condition.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateUserEvent(
		  IntPtr _context,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Completes a user event: 0 marks it complete, and a negative value marks it failed, which
		/// also fails the commands waiting on it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clSetUserEventStatus(
		  IntPtr _event,
		  Int32 _execution_status
		);

		/// <summary>
		/// Registers a callback for when the event reaches the given execution status. The delegate
		/// must outlive that moment.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clSetEventCallback(
		  IntPtr _event,
		  Int32 _command_exec_callback_type,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
		  TEventNotify _pfn_notify,
		  IntPtr _user_data
		);

		/// <summary>
		/// Reads a 3D sub-rectangle. The first coordinate of each origin and of the region is in
		/// bytes, not elements: a 16 by 16 float tile uses region {64, 16, 1}, and a source row 100
		/// floats wide has a buffer row pitch of 400. Pitches of 0 fall back to the region width.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueReadBufferRect(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  UInt32 _blocking_read,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _buffer_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _host_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  IntPtr _buffer_row_pitch,
		  IntPtr _buffer_slice_pitch,
		  IntPtr _host_row_pitch,
		  IntPtr _host_slice_pitch,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Host-to-buffer counterpart of clEnqueueReadBufferRect, with the same byte-based origins,
		/// region and pitch rules.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueWriteBufferRect(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  UInt32 _blocking_write,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _buffer_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _host_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  IntPtr _buffer_row_pitch,
		  IntPtr _buffer_slice_pitch,
		  IntPtr _host_row_pitch,
		  IntPtr _host_slice_pitch,
		  IntPtr _ptr,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Device-side rectangular copy between buffers, with separate source and destination
		/// pitches so that regions of different layouts can be moved.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueCopyBufferRect(
		  IntPtr _command_queue,
		  IntPtr _src_buffer,
		  IntPtr _dst_buffer,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _src_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _dst_origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  IntPtr _src_row_pitch,
		  IntPtr _src_slice_pitch,
		  IntPtr _dst_row_pitch,
		  IntPtr _dst_slice_pitch,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// _image_format is a pointer to a channel order and data type pair. A row pitch of 0 is
		/// computed as width times pixel size, and a nonzero pitch must be at least that large.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateImage2D(
		  IntPtr _context,
		  UInt64 _flags,
		  IntPtr _image_format,
		  IntPtr _image_width,
		  IntPtr _image_height,
		  IntPtr _image_row_pitch,
		  IntPtr _host_ptr,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// 3D counterpart of clCreateImage2D. The slice pitch, when nonzero, must be at least row
		/// pitch times height.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateImage3D(
		  IntPtr _context,
		  UInt64 _flags,
		  IntPtr _image_format,
		  IntPtr _image_width,
		  IntPtr _image_height,
		  IntPtr _image_depth,
		  IntPtr _image_row_pitch,
		  IntPtr _image_slice_pitch,
		  IntPtr _host_ptr,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Hints that the OpenCL compiler may release its resources. Later builds reload it as
		/// needed.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clUnloadCompiler();

		/// <summary>
		/// Enqueues a marker whose event completes once every command queued before it has
		/// finished.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueMarker(
		  IntPtr _command_queue,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Makes later commands on the queue wait for the listed events without blocking the host
		/// thread.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueWaitForEvents(
		  IntPtr _command_queue,
		  UInt32 _num_events,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_event[] _event_list
		);

		/// <summary>
		/// Makes commands queued after this point wait until all earlier commands on the queue have
		/// finished.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueBarrier(
		  IntPtr _command_queue
		);

		/// <summary>
		/// Returns the address of an extension function by name, or IntPtr.Zero if it is not found.
		/// The address is turned into a callable delegate with
		/// Marshal.GetDelegateForFunctionPointer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clGetExtensionFunctionAddress(
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPStr)]
		  string _func_name
		);

		/// <summary>
		/// Partitions one device into sub-devices. _properties points to a zero-terminated
		/// partition description, and the count-then-fill pattern yields the resulting handles.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		Int32 clCreateSubDevices(
		  IntPtr _in_device,
		  IntPtr _properties,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _out_devices,
		  out UInt32 _num_devices_ret
		);

		/// <summary>
		/// Adds a reference to a sub-device. For root devices returned by clGetDeviceIDs the call
		/// has no effect on lifetime.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clRetainDevice(
		  IntPtr _device
		);

		/// <summary>
		/// Releases one sub-device reference. Root devices are not freed by it.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clReleaseDevice(
		  IntPtr _device
		);

		/// <summary>
		/// General image constructor: _image_desc points to a descriptor holding type, dimensions
		/// and pitches, and _image_format points to the channel layout.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateImage(
		  IntPtr _context,
		  UInt64 _flags,
		  IntPtr _image_format,
		  IntPtr _image_desc,
		  IntPtr _host_ptr,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Creates a program object from kernels that the listed devices provide natively, rather
		/// than from source or binaries.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clCreateProgramWithBuiltInKernels(
		  IntPtr _context,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _device_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  string[] _kernel_names,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// First half of separate compilation: compiles source into an object without linking.
		/// Headers are supplied as program objects and matched by _header_include_names.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clCompileProgram(
		  IntPtr _program,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _device_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  string[] _options,
		  UInt32 _num_input_headers,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I8)]
		  TCL_program[] _input_headers,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  string[] _header_include_names,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
		  TProgramNotify _pfn_notify,
		  IntPtr _user_data
		);

		/// <summary>
		/// Second half of separate compilation: links compiled programs into a new executable
		/// program, whose handle is returned. Failure reports IntPtr.Zero and an error code.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		IntPtr clLinkProgram(
		  IntPtr _context,
		  UInt32 _num_devices,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
		  TCL_device_id[] _device_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPStr)]
		  string _options,
		  UInt32 _num_input_programs,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I8)]
		  TCL_program[] _input_programs,
		  [System.Runtime.InteropServices.MarshalAs(UnmanagedType.FunctionPtr)]
		  TProgramNotify _pfn_notify,
		  IntPtr _user_data,
		  out Int32 _errcode_ret
		);

		/// <summary>
		/// Per-platform version of clUnloadCompiler, hinting that the compiler of that platform may
		/// release its resources.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clUnloadPlatformCompiler(
		  IntPtr _platform
		);

		/// <summary>
		/// Size-first query of per-argument details of a kernel. The driver may report them as
		/// unavailable unless the program was built with the option that keeps argument
		/// information.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clGetKernelArgInfo(
		  IntPtr _kernel,
		  UInt32 _arg_indx,
		  IntPtr _param_name,
		  IntPtr _param_value_size,
		  IntPtr _param_value,
		  out IntPtr _param_value_size_ret
		);

		/// <summary>
		/// Repeats _pattern across the target range. _offset and _size must be multiples of
		/// _pattern_size: filling 4096 bytes with a 4-byte float pattern writes 1024 copies.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueFillBuffer(
		  IntPtr _command_queue,
		  IntPtr _buffer,
		  IntPtr _pattern,
		  IntPtr _pattern_size,
		  IntPtr _offset,
		  IntPtr _size,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// _fill_color points to a four-component colour whose element type follows the image's
		/// channel data type. The region uses the usual three-entry convention.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueFillImage(
		  IntPtr _command_queue,
		  IntPtr _image,
		  IntPtr _fill_color,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _origin,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)]
		  IntPtr[] _region,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Moves the listed memory objects to the device of the queue, or to the host depending on
		/// _flags, before later commands use them.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueMigrateMemObjects(
		  IntPtr _command_queue,
		  UInt32 _num_mem_objects,
		  TCL_mem[] _mem_objects,
		  UInt64 _flags,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Marker that waits on the listed events, or on all earlier commands when the list is
		/// empty, and signals _event when done.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueMarkerWithWaitList(
		  IntPtr _command_queue,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Like clEnqueueMarkerWithWaitList, but it also holds back every command queued after it
		/// until the barrier completes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern
		Int32 clEnqueueBarrierWithWaitList(
		  IntPtr _command_queue,
		  UInt32 _num_events_in_wait_list,
		  [System.Runtime.InteropServices.In(), MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)]
		  TCL_event[] _event_wait_list,
		  [System.Runtime.InteropServices.Out(), MarshalAs(UnmanagedType.Struct)]
		  out TCL_event _event
		);

		/// <summary>
		/// Extension lookup scoped to one platform. func_name uses the default DllImport string
		/// marshalling, which is ANSI.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(__Global.OPENCL_LIB, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity]
		internal static extern
		IntPtr clGetExtensionFunctionAddressForPlatform(
		  IntPtr _platform,
		  string func_name
		);
		#endregion

		#region internal variables

		/// <summary>
		/// Set by loadOpenCL to whether the library file exists in the system directory. It starts
		/// false.
		/// </summary>
		internal static Boolean oclAvailable;
		/// <summary>
		/// Starts false in the static constructor and is not changed in this class.
		/// </summary>
		internal static Boolean oclInitialized;
		/// <summary>
		/// Starts false in the static constructor and is not changed in this class.
		/// </summary>
		internal static Boolean oclEnabled;
		/// <summary>
		/// Holds an Int32 status. It starts at 0, the value OpenCL uses for success.
		/// </summary>
		internal static Int32 oclError;
		/// <summary>
		/// Backing field for GisOpenCLEngine. It stays null until the first call there creates the
		/// engine.
		/// </summary>
		internal static DRAROVEL_OpenCLEngine oclEngine;
		internal static DRAROVEL_OpenCLDeviceInfo oclDefaultDevice;
		internal static DRAROVEL_OpenCLDeviceInfo oclActiveDevice;
		internal static T_clPlatforms oclPlatforms;
		internal static T_clBinariesCache oclBinaries;
		#endregion

		/// <summary>
		/// Get a default instance of DRAROVEL_OpenCLEngine.
		/// </summary>
		/// <returns>
		/// default instance of DRAROVEL_OpenCLEngine.
		/// </returns>
		public static DRAROVEL_OpenCLEngine GisOpenCLEngine()
		{
			// Lazy creation: the first call constructs the engine, and later calls return that
			// same object for as long as the field is not reassigned.
			if ( oclEngine == null )
				oclEngine = new DRAROVEL_OpenCLEngine();

			return oclEngine;
		}

		/// <summary>
		///  Initializes the OpenCL state flags.
		/// </summary>
		static __Global()
		{
			oclAvailable = false;
			oclInitialized = false;
			oclEnabled = false;
			oclError = 0;
		}

		/// <summary>
		///  Check if OpenCL library exists on a current system.
		/// </summary>
		internal static void loadOpenCL()
		{
			// Resets the flag first, so it reads false while the check runs and again on every
			// repeated call.
			oclAvailable = false;

			// Uses the Windows system directory rather than the library search path, so only a
			// copy installed there is detected.
			String sd = System.Environment.SystemDirectory;
			// Joins the system directory and the library name with a backslash separator, so a
			// directory D gives the path D\OpenCL.dll.
			String path = sd + "\\" + __Global.OPENCL_LIB;

			// A true result means only that the file exists. The DllImport bindings are still
			// resolved lazily and can still fail on their first call.
			oclAvailable = RTL.__Global.FileExists(path);
		}

		/// <summary>
		///   OpenCL clean-up.
		/// </summary>
		internal static void freeOpenCL()
	    {
		}

		/// <summary>
		///   OpenCL initialization.
		/// </summary>
		/// <param name="_ver">
		///   required version
		/// </param>
		/// <param name="_dpr">
		///   if True then discrete GPU processing
		/// </param>
		internal static void initOpenCL(
			T_OpenCLVersion _ver,
			Boolean _dpr
		)
	    {
		}
	} // end static class __Global
	#endregion
} // namespace LorlaRel.OpenCL
