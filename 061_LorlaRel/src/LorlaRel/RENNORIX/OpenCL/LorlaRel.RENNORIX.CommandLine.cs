/*
 * Declares the P/Invoke entry points into the OpenCL runtime library, plus a small set of
 * process-wide state, in one static class. Most imports return an Int32 OpenCL status. The others
 * return a handle or host pointer as IntPtr and usually report their status through an out
 * errcode. C size_t maps to IntPtr and OpenCL bitfields map to UInt64. GisOpenCLEngine lazily
 * creates one shared engine and returns it on every later call. loadOpenCL records in oclAvailable
 * whether the library file exists in the Windows system directory. The static constructor runs
 * before these, calls DRAROVEL_Utils.GisDllPath and then resets the flags and the error code.
 */
namespace LorlaRel.RENNORIX.OpenCL
{
    using System ;
    using System.Collections.Concurrent ;
    using System.Runtime.InteropServices ;

    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///  Class wrapper around OpenCL library.
    /// </summary>
    public static class __Global
    {
        /// <summary>
        /// OpenCL library name for given platform.
        /// </summary>
        public const String OPENCL_LIB = @"OpenCL.dll";

        /// <summary>
        /// OpenCL status of a call that succeeded (oclError), and the clGetKernelInfo query of a
        /// kernel's argument count.
        /// </summary>
        internal const int  CL_SUCCESS = 0;
        /// <summary>
        /// Passed as _param_name to clGetKernelInfo, which writes a cl_uint, so the value buffer is
        /// 4 bytes and is read as a UInt32. Both constants are const. The compiler copies them into
        /// each use, so reading them does not run the static constructor.
        /// </summary>
        internal const uint CL_KERNEL_NUM_ARGS = 0x1191;

        #region Internal

        /// <summary>
        /// Within this class, only the static constructor and loadOpenCL write this field. It is
        /// true only after loadOpenCL has found the library file. It is false before that check,
        /// after a failed check, or when the check throws.
        /// </summary>
        internal static bool oclAvailable ;
        /// <summary>
        /// Reset to false by the static constructor. Like every static field here, it has one value
        /// shared by all callers in the application domain.
        /// </summary>
        internal static bool oclInitialized ;
        /// <summary>
        /// Reset to false by the static constructor, together with the other flags.
        /// </summary>
        internal static bool oclEnabled ;
        /// <summary>
        /// Holds an OpenCL status code. The static constructor stores 0, which equals CL_SUCCESS,
        /// so the starting value reads as success.
        /// </summary>
        internal static int  oclError ;
        /// <summary>
        /// Stays null until the first GisOpenCLEngine call. That call creates the instance and
        /// stores it here, and later calls reuse it.
        /// </summary>
        internal static DRAROVEL_OpenCLEngine oclEngine;
        /// <summary>
        /// Reference fields start as null, and the static constructor does not set these device
        /// records, so they stay null until other code assigns them.
        /// </summary>
        internal static DRAROVEL_OpenCLDeviceInfo oclDefaultDevice;
        internal static DRAROVEL_OpenCLDeviceInfo oclActiveDevice;
        /// <summary>
        /// Static, so one platform list is shared by all users of this class. It starts as null
        /// because the static constructor leaves it alone.
        /// </summary>
        internal static Internal.oclPlatformList oclPlatforms ;

        /// <summary>
        /// Static and shared like the other state fields. It starts as null because the static
        /// constructor does not assign it.
        /// </summary>
        internal static Internal.oclBinaryCache oclBinaries;
        #endregion

        #region P/Invoke

        /// <summary>
        /// Lists the installed platforms. The usual pattern is two calls. The first passes
        /// _num_entries 0 and a null array, so only the count is written to _num_platforms. The
        /// second passes an array of that length; a count of 2 means a two-element array and
        /// _num_entries 2. [Out] makes the IDs written by the driver visible in the managed array.
        /// SuppressUnmanagedCodeSecurity, present on every import here, skips the security stack
        /// walk that .NET Framework makes on each unmanaged call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity ]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB, 
	                              CharSet = System.Runtime.InteropServices.CharSet.Ansi, 
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetPlatformIDs(
                                            UInt32 _num_entries,
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [Out ]
                                            Internal.DRAROVEL_OpenCLPlatformID [] _platforms,
                                            out UInt32 _num_platforms );

        /// <summary>
        /// Most *Info imports here follow a size-then-value pattern. First pass IntPtr.Zero for
        /// both the size and the value to get the byte count in _param_value_size_ret. Then
        /// allocate that much unmanaged memory and call again. Sizes are IntPtr because the C type
        /// is size_t, whose width follows the process. String results include the terminating zero,
        /// so a 12-character profile string needs 13 bytes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetPlatformInfo(
                                            IntPtr _platform,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// _device_type is the 64-bit cl_device_type bitfield, so several device kinds can be OR-ed
        /// into one query. When no device of the requested kinds exists, OpenCL returns a nonzero
        /// status rather than a zero count. Check the status before using _num_devices. Size the
        /// _devices array with the same two calls as clGetPlatformIDs.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetDeviceIDs(
                                            IntPtr _platform,
                                            UInt64 _device_type,
                                            UInt32 _num_entries,
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [Out]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _devices,
                                            out UInt32 _num_devices);

        /// <summary>
        /// Reads one device property with the size-then-value pattern. The byte count depends on
        /// the property: 4 for a cl_uint, IntPtr.Size for a size_t, 8 for a cl_ulong, and the
        /// string length plus one for text.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetDeviceInfo(
                                            IntPtr _device,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Returns the new context handle, or IntPtr.Zero with the reason in _errcode_ret, so check
        /// both. _properties, when given, is a list of name/value pairs ending in 0. _num_devices
        /// must equal the number of IDs in _devices. If _pfn_notify is not null, keep the delegate
        /// referenced from managed code for the life of the context. The runtime can call it at any
        /// time, and the garbage collector does not track the native copy.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateContext(
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [In]
                                            Internal.DRAROVEL_OpenCLContextProperties[] _properties,
                                            UInt32 _num_devices,
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [In]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _devices, 
                                            Internal.DRAROVEL_OpenCLPFN_notify _pfn_notify,
                                            IntPtr _user_data,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Builds a context over every device of the platform that matches the _device_type
        /// bitfield, instead of an explicit device list. The I4 attribute on _errcode_ret restates
        /// the 4-byte width Int32 already has. On failure the handle is IntPtr.Zero and
        /// _errcode_ret holds the status.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateContextFromType(
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [In]
                                            Internal.DRAROVEL_OpenCLContextProperties[] _properties,
                                            UInt64 _device_type,
                                            Internal.DRAROVEL_OpenCLPFN_notify _pfn_notify,
                                            IntPtr _user_data,
                                            [MarshalAs(UnmanagedType.I4)]out Int32 _errcode_ret);

        /// <summary>
        /// Adds one reference to the context. Creation starts the count at 1, so a created and then
        /// retained context needs two clReleaseContext calls before the runtime frees it.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainContext(
                                            IntPtr _context );

        /// <summary>
        /// Drops one reference. The runtime deletes the context once the count reaches zero and its
        /// attached objects are released. For example: create (1), retain (2), release (1), release
        /// (0). Releasing past zero is an error, so each handle needs one clear owner.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseContext(
                                            IntPtr _context);

        /// <summary>
        /// Uses the size-then-value pattern. The device-list property returns one handle per
        /// device, so three devices in a 64-bit process report 3 × 8 = 24 bytes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetContextInfo(
                                            IntPtr _context,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Creates a command queue for one device of the context. The _properties bitfield selects
        /// options such as out-of-order execution or profiling. clGetEventProfilingInfo returns
        /// timestamps only for commands on a queue created with the profiling bit set. U8 keeps the
        /// 64-bit bitfield width in 32- and 64-bit processes alike. On failure it returns
        /// IntPtr.Zero and sets _errcode_ret.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateCommandQueue(
                                            IntPtr _context,
                                            IntPtr _device,
                                            [MarshalAs(UnmanagedType.U8)]
                                            UInt64 _properties,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Adds one queue reference. Match each retain with a clReleaseCommandQueue.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainCommandQueue(
                                            IntPtr _command_queue );

        /// <summary>
        /// Drops one reference. The release issues any commands still queued, and the queue is
        /// deleted once the count is zero and those commands have finished.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseCommandQueue(
                                            IntPtr _command_queue);

        /// <summary>
        /// Uses the size-then-value pattern. The U4 attribute marshals _param_name as the 4-byte
        /// unsigned value that UInt32 already is.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetCommandQueueInfo(
                                            IntPtr _command_queue,
                                            [MarshalAs(UnmanagedType.U4)]
                                            UInt32          _param_name,
                                            IntPtr          _param_value_size,
                                            IntPtr          _param_value,
                                            out IntPtr      _param_value_size_ret
                                            );

        /// <summary>
        /// Allocates _size bytes, so 1,000,000 floats need _size 4,000,000. _flags combines access
        /// bits with host-pointer bits. If the flags make the runtime use _host_ptr in place, that
        /// memory must stay valid and unmoved for the buffer's whole life; for a managed array this
        /// means pinning it until the buffer is released. A zero size fails, returning IntPtr.Zero
        /// with the status in _errcode_ret.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateBuffer(
                                            IntPtr _context,
                                            UInt64 _flags,
                                            IntPtr _size,
                                            IntPtr _host_ptr,
                                            [MarshalAs(UnmanagedType.I4)]
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Adds one reference to a buffer or image. Balance it with clReleaseMemObject.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainMemObject(
                                            IntPtr _memobj);

        /// <summary>
        /// Drops one reference. At zero, once commands using the object have finished, the
        /// callbacks registered through clSetMemObjectDestructorCallback run, in reverse order of
        /// registration, and then the resources are freed. Host memory handed over with the
        /// use-host-pointer flag can be unpinned only after that.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseMemObject(
                                            IntPtr _memobj);

        /// <summary>
        /// Uses two calls: _num_entries 0 and a null array give the count, then a sized array
        /// receives the formats. _flags matters because the supported formats can differ between
        /// read-only, write-only and read-write images. _image_type selects 2D, 3D or another image
        /// kind.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetSupportedImageFormats(
                                            IntPtr _context,
                                            UInt64 _flags,
                                            UInt32 _image_type,
                                            UInt32 _num_entries,
                                            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I8)]
                                            [Out]
                                            Internal.DRAROVEL_OpenCLImageFormat[] _image_formats,
                                            out UInt32 _num_image_formats);

        /// <summary>
        /// Uses the size-then-value pattern. Size-typed properties such as the allocation size come
        /// back as size_t, which is IntPtr.Size bytes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetMemObjectInfo(
                                            IntPtr _memobj,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Width, height and pitches come back as size_t. For a 640-pixel-wide image with 4-byte
        /// RGBA pixels, the row pitch is at least 640 × 4 = 2560 bytes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetImageInfo(
                                            IntPtr _image,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// _normalized_coords is a cl_bool passed as UInt32. With 1, kernels address the image with
        /// coordinates from 0 to 1; with 0, they use pixel coordinates. On failure the returned
        /// handle is IntPtr.Zero and _errcode_ret holds the status.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateSampler(
                                            IntPtr _context,
                                            UInt32 _normalized_coords,
                                            UInt32 _addressing_mode,
                                            UInt32 _filter_mode,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Adds one sampler reference, balanced by clReleaseSampler. Unlike the other retain
        /// imports, its status comes back typed as DRAROVEL_OpenCLCode.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Internal.DRAROVEL_OpenCLCode clRetainSampler(
                                              IntPtr _sampler);

        /// <summary>
        /// Drops one sampler reference. The sampler is deleted once the count is zero and the
        /// commands using it have finished.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseSampler(
                                            IntPtr _sampler);

        /// <summary>
        /// Uses the size-then-value pattern for sampler properties such as the addressing or filter
        /// mode.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetSamplerInfo(
                                            IntPtr _sampler,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Only stores the OpenCL C text; clBuildProgram does the compiling. The strings are
        /// marshaled as ANSI char pointers with the system code page, so characters outside it do
        /// not reach the compiler unchanged. With _lengths null, each string is read up to its
        /// terminating zero. For example, two source texts give _count 2 and a two-element _strings
        /// array.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateProgramWithSource(
                                            IntPtr _context,
                                            UInt32 _count,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.LPStr,
                                                       SizeParamIndex=1)]
                                            [In ]
                                            String[] _strings,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            IntPtr[] _lengths,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Loads compiled binaries, one per device in _device_list. _binaries is a raw pointer to
        /// an unmanaged array of _num_devices pointers, each pointing to a blob whose byte length
        /// is the matching _lengths entry. The caller builds that array and frees it after the
        /// call. _binary_status, if not IntPtr.Zero, needs room for _num_devices 4-byte per-device
        /// results. clBuildProgram must still run before kernels can be created.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateProgramWithBinary(
                                            IntPtr _context,
                                            UInt32 _num_devices,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _device_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            IntPtr[] _lengths,
		                                    [MarshalAs(UnmanagedType.SysUInt)]
                                            [In ]
                                            IntPtr _binaries,
                                            [MarshalAs(UnmanagedType.SysUInt)]
                                            [Out ]
                                            IntPtr _binary_status,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Adds one program reference. Match it with clReleaseProgram.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainProgram(
                                            IntPtr _program);

        /// <summary>
        /// Drops one reference. The program is deleted only when the count is zero and every kernel
        /// created from it has been released.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseProgram(
                                            IntPtr _program);

        /// <summary>
        /// Compiles and links the program for the listed devices, or for all devices of its context
        /// when the list is null and _num_devices is 0. _options is one ANSI string of compiler
        /// switches; clGetKernelArgInfo needs -cl-kernel-arg-info. If _pfn_notify is null, the call
        /// returns only after the build ends. With a delegate it may return at once, so keep the
        /// delegate referenced until it is called. After a failure, read the log with
        /// clGetProgramBuildInfo.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clBuildProgram(
                                            IntPtr _program,
                                            UInt32 _num_devices,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _device_list,
		                                    [MarshalAs(UnmanagedType.LPStr)]
                                            [In ]
                                            String _options, 
                                            Internal.DRAROVEL_OpenCLPFN_programnotify  _pfn_notify,
                                            IntPtr _user_data );

        /// <summary>
        /// Uses the size-then-value pattern. Reading binaries takes several steps: query the
        /// per-device sizes (num_devices × IntPtr.Size bytes), allocate one blob per device, then
        /// pass an array of pointers to those blobs.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetProgramInfo(
                                            IntPtr _program,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Reads build status, options or the compiler log for one device. The log is a
        /// zero-terminated string of variable size, so the size query comes first.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetProgramBuildInfo(
                                            IntPtr _program,
                                            IntPtr _device,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// The name must exactly match a __kernel function in a program that built successfully.
        /// Otherwise the handle is IntPtr.Zero and _errcode_ret explains why.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateKernel(
                                            IntPtr _program,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            [In ]
                                            String _kernel_name,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Creates a kernel for every __kernel function in the built program. Call it first with
        /// _num_kernels 0 and a null array to get the count in _num_kernels_ret, then with an array
        /// of that size.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clCreateKernelsInProgram(
                                            IntPtr _program,
                                            UInt32 _num_kernels,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [Out ]
                                            Internal.DRAROVEL_OpenCLKernel[] _kernels,
                                            out UInt32 _num_kernels_ret);

        /// <summary>
        /// Adds one kernel reference. Match it with clReleaseKernel.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainKernel(
                                            IntPtr _kernel);

        /// <summary>
        /// Drops one reference. The last release also lets the owning program be deleted, once its
        /// own count is zero.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseKernel(
                                            IntPtr _kernel);

        /// <summary>
        /// Copies _arg_size bytes from _arg_value into argument _arg_index, numbered from 0, so the
        /// source can change right after the call. A buffer argument passes IntPtr.Size and a
        /// pointer to the cl_mem handle. A float passes 4 and a pointer to the float. A __local
        /// argument passes IntPtr.Zero and the byte count to reserve per work-group. Set every
        /// argument before the kernel is enqueued.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clSetKernelArg(
                                            IntPtr _kernel,
                                            UInt32 _arg_index,
                                            IntPtr _arg_size,
                                            IntPtr _arg_value
                                            );

        /// <summary>
        /// Used with CL_KERNEL_NUM_ARGS. A kernel with three parameters writes 3, so valid
        /// clSetKernelArg indices are 0 to 2.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetKernelInfo(
                                            IntPtr _kernel,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Gives per-device limits for this kernel, such as its maximum work-group size. That limit
        /// can be lower than the device-wide limit, so check it before choosing a local work size.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetKernelWorkGroupInfo(
                                            IntPtr _kernel,
                                            IntPtr _device,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Blocks the calling thread until every listed event has completed. _num_events must be
        /// above 0, and all the events must belong to one context.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clWaitForEvents(
                                            UInt32 _num_events,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 0)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_list);

        /// <summary>
        /// Reads event properties such as execution status, where 0 means complete and a negative
        /// value means the command failed.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetEventInfo(
                                            IntPtr _event,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Adds one event reference. Match it with clReleaseEvent.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainEvent(
                                            IntPtr _event);

        /// <summary>
        /// Every event returned through an out _event parameter starts with one reference owned by
        /// the caller. Without this release, each enqueued command leaks one native event.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseEvent(
                                            IntPtr _event);

        /// <summary>
        /// Gives 64-bit nanosecond timestamps for commands on a queue created with profiling
        /// enabled. For example, start 2,000,000 and end 3,500,000 mean 1,500,000 ns, which is 1.5
        /// ms of device time.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetEventProfilingInfo(
                                            IntPtr _event,
                                            UInt32 _param_name,
                                            IntPtr _param_value_size,
                                            IntPtr _param_value,
                                            out IntPtr _param_value_size_ret);

        /// <summary>
        /// Sends all queued commands to the device and returns without waiting for them to finish.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clFlush(
                                            IntPtr _command_queue);

        /// <summary>
        /// Blocks until every command queued so far has finished. It waits for the whole queue, not
        /// one event.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clFinish(
                                            IntPtr _command_queue);

        /// <summary>
        /// Copies _cb bytes from _offset bytes into the buffer to host memory at _ptr; floats 100
        /// to 199 need _offset 400 and _cb 400. With _blocking_read 1 the call returns once the
        /// data is in _ptr. With 0 it may return at once, and _ptr must stay valid (pinned if
        /// managed) until _event completes. Commands in _event_wait_list finish before the copy
        /// starts. The returned _event belongs to the caller.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueReadBuffer(
                                            IntPtr _command_queue,
                                            IntPtr _buffer,
                                            UInt32 _blocking_read,
                                            IntPtr _offset,
                                            IntPtr _cb,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Copies _cb bytes from _ptr into the buffer at _offset. With _blocking_write 0 the
        /// runtime may read _ptr later, so that memory must stay valid and unchanged until _event
        /// completes. With 1 it can be reused as soon as the call returns.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueWriteBuffer(
                                            IntPtr _command_queue,
                                            IntPtr _buffer,
                                            UInt32 _blocking_write,
                                            IntPtr _offset,
                                            IntPtr _cb,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Copies between buffers on the device without passing through host memory. Offsets and
        /// _cb are in bytes. Overlapping source and destination ranges within one buffer make the
        /// call fail.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueCopyBuffer(
                                            IntPtr _command_queue,
                                            IntPtr _src_buffer,
                                            IntPtr _dst_buffer,
                                            IntPtr _src_offset,
                                            IntPtr _dst_offset,
                                            IntPtr _cb,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// _origin and _region each hold three size_t values (x, y, z) in pixels, not bytes. For a
        /// 2D image, _origin[2] is 0 and _region[2] is 1. With _row_pitch 0 the runtime uses width
        /// × bytes per pixel, so a 640-pixel RGBA 8-bit row gives 2560. With _slice_pitch 0 it uses
        /// row pitch × height. The blocking and event rules match clEnqueueReadBuffer.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueReadImage(
                                            IntPtr _command_queue,
                                            IntPtr _image,
                                            UInt32 _blocking_read,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                        SizeParamIndex = 0,
                                                        SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                        SizeParamIndex = 0,
                                                        SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,	
                                            IntPtr _row_pitch,
                                            IntPtr _slice_pitch,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// The input pitches describe how the host data at _ptr is laid out, with 0 meaning tightly
        /// packed as for reads. With _blocking_write 0, _ptr must stay valid and unchanged until
        /// _event completes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueWriteImage(
                                            IntPtr _command_queue,
                                            IntPtr _image,
                                            UInt32 _blocking_write,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            IntPtr _input_row_pitch,
                                            IntPtr _input_slice_pitch,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Copies a region of pixels between two images on the device. Origins and region are in
        /// pixels, so both images need the same pixel format for the copy to be valid.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueCopyImage(
                                            IntPtr _command_queue,
                                            IntPtr _src_image,
                                            IntPtr _dst_image,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _src_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _dst_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                            ArraySubType = UnmanagedType.SysUInt,
                                            SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Writes the pixels of the region contiguously into the buffer, starting _dst_offset bytes
        /// in. A {100, 50, 1} region of 4-byte pixels fills 100 × 50 × 4 = 20,000 bytes.
        /// _dst_offset is UIntPtr, the unsigned pointer-sized match for size_t.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueCopyImageToBuffer(
                                            IntPtr _command_queue,
                                            IntPtr _src_image,
                                            IntPtr _dst_buffer,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _src_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In]
                                            IntPtr[] _region,
                                            UIntPtr _dst_offset,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// The reverse of the image-to-buffer copy. It reads region width × height × depth × pixel
        /// size bytes from _src_offset in the buffer, tightly packed, and places them at
        /// _dst_origin in the image.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                              CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                              CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueCopyBufferToImage(
                                            IntPtr _command_queue,
                                            IntPtr _src_buffer,
                                            IntPtr _dst_image,
                                            UIntPtr _src_offset,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _dst_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
										    Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Returns a host pointer to _cb bytes of the buffer from _offset, or IntPtr.Zero with
        /// _errcode_ret set. With _blocking_map 0 the pointer can arrive before the data is ready,
        /// so do not touch it until _event completes. _map_flags choose read and/or write access.
        /// Unmap with clEnqueueUnmapMemObject, using this exact pointer, before kernels use the
        /// buffer again.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clEnqueueMapBuffer(
                                            IntPtr _command_queue,
                                            IntPtr _buffer,
                                            UInt32 _blocking_map,
                                            UInt64 _map_flags,
                                            IntPtr _offset,
                                            IntPtr _cb,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Besides the pointer, the call writes the row and slice pitch of the mapped region.
        /// Address pixels with them, not with the width. With a row pitch of 2560 and 4-byte
        /// pixels, pixel (10, 3) is at pointer + 3 × 2560 + 10 × 4 = pointer + 7720.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clEnqueueMapImage(
                                            IntPtr _command_queue,
                                            IntPtr _image,
                                            UInt32 _blocking_map,
                                            UInt64 _map_flags,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                        SizeParamIndex = 0,
                                                        SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                        SizeParamIndex = 0,
                                                        SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            out IntPtr _image_row_pitch,
                                            out IntPtr _image_slice_pitch,
		                                    UInt32 _num_events_in_wait_list,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list, 
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// _mapped_ptr must be a pointer returned by a map call on _memobj. After _event completes,
        /// the host must no longer use that pointer.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueUnmapMemObject(
                                            IntPtr _command_queue,
                                            IntPtr _memobj,
                                            IntPtr _mapped_ptr,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// _work_dim is 1 to 3, and each size array has that many entries. With a null offset,
        /// indices start at 0. With null _local_work_size, the runtime picks the group size. For
        /// global {1024, 768} and local {16, 16}, 1024 / 16 = 64 and 768 / 16 = 48 give 3072
        /// work-groups. In OpenCL 1.x each global size must divide evenly by its local size.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueNDRangeKernel(
                                            IntPtr _command_queue,
                                            IntPtr _kernel,
                                            UInt32 _work_dim,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 2)] 
                                            [In ]
                                            IntPtr[] _global_work_offset,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 2)]
                                            [In ]
                                            IntPtr[] _global_work_size,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 2)]
                                            [In ]
                                            IntPtr[] _local_work_size,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Runs the kernel as a single work-item, like clEnqueueNDRangeKernel with one dimension
        /// and both global and local size 1.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueTask(
                                            IntPtr _command_queue,
                                            IntPtr _kernel,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// _buffer_create_info points to unmanaged memory holding two size_t values, origin then
        /// size, in bytes. A region of 4,096 bytes at origin 8,192 covers parent bytes 8,192 to
        /// 12,287. The origin must meet the device's base-address alignment, or creation fails with
        /// IntPtr.Zero.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateSubBuffer(
                                            IntPtr _buffer,
                                            UInt64 _flags,
                                            UInt32 _buffer_create_type,
                                            IntPtr _buffer_create_info,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Registers a delegate that runs when the memory object is deleted. Keep the delegate
        /// referenced from managed code until then; the runtime may call it on one of its own
        /// threads.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clSetMemObjectDestructorCallback(
                                            IntPtr _memobj,
                                            Internal.DRAROVEL_OpenCLPFN_memobjdestructorcallback _pfn_notify,
                                            IntPtr _user_data);

        /// <summary>
        /// Creates an event whose status the host sets. Commands that list it in their wait lists
        /// stay waiting until clSetUserEventStatus is called. On failure it returns IntPtr.Zero
        /// with _errcode_ret set.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateUserEvent(
                                            IntPtr _context,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Can be called once per user event, with 0 (complete) or a negative error code. A
        /// negative value makes the commands waiting on the event end without running normally.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clSetUserEventStatus(
                                            IntPtr _event,
                                            Int32 _execution_status);

        /// <summary>
        /// Calls the delegate when the event reaches the execution status in
        /// _command_exec_callback_type. The delegate can run on a runtime thread and must stay
        /// referenced until it has been called.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clSetEventCallback(
                                            IntPtr _event,
                                            Int32 _command_exec_callback_type,
                                            Internal.DRAROVEL_OpenCLEventCallback _pfn_notify,
                                            IntPtr _user_data);

        /// <summary>
        /// buffer_origin[0] and region[0] count bytes, while the other entries count rows and
        /// slices. The start offset is origin[2] × slice pitch + origin[1] × row pitch + origin[0].
        /// Origin {32, 4, 0} with row pitch 256 starts at 4 × 256 + 32 = 1056. A row pitch of 0
        /// means region[0]; a slice pitch of 0 means region[1] × row pitch. The host side uses its
        /// own origin and pitches the same way.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueReadBufferRect(
                                            IntPtr _command_queue,
                                            IntPtr _buffer,
                                            UInt32 _blocking_read, 
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _buffer_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _host_origin,
                                            [MarshalAs(UnmanagedType.LPArray, 
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            IntPtr _buffer_row_pitch,
                                            IntPtr _buffer_slice_pitch,
                                            IntPtr _host_row_pitch,
                                            IntPtr _host_slice_pitch,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray, 
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Uses the same origin and pitch arithmetic as the rectangular read, with host memory as
        /// the source. With _blocking_write 0, _ptr must stay valid and unchanged until _event
        /// completes.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueWriteBufferRect(
                                            IntPtr _command_queue,
                                            IntPtr _buffer,
                                            UInt32 _blocking_write,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _buffer_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In]
                                            IntPtr[] _host_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            IntPtr _buffer_row_pitch,
                                            IntPtr _buffer_slice_pitch,
                                            IntPtr _host_row_pitch,
                                            IntPtr _host_slice_pitch,
                                            IntPtr _ptr,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Copies a rectangular region between buffers on the device. Source and destination each
        /// use their own origins and pitches, computed as for the rectangular read.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueCopyBufferRect(
                                            IntPtr _command_queue,
                                            IntPtr _src_buffer,
                                            IntPtr _dst_buffer,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _src_origin,
                                            [MarshalAs(UnmanagedType.LPArray, 
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _dst_origin,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       SizeParamIndex = 0,
                                                       SizeConst = 3)]
                                            [In ]
                                            IntPtr[] _region,
                                            IntPtr _src_row_pitch,
                                            IntPtr _src_slice_pitch,
                                            IntPtr _dst_row_pitch,
                                            IntPtr _dst_slice_pitch,
                                            UInt32 _num_events_in_wait_list,
		                                    [MarshalAs(UnmanagedType.LPArray, 
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 6)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// _image_format points to an unmanaged cl_image_format (channel order and channel data
        /// type, two cl_uint values). _image_row_pitch must be 0 when _host_ptr is IntPtr.Zero.
        /// OpenCL 1.2 replaces this call with clCreateImage.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateImage2D(
                                            IntPtr _context,
                                            UInt64 _flags,
                                            IntPtr _image_format,
                                            IntPtr _image_width,
                                            IntPtr _image_height,
                                            IntPtr _image_row_pitch,
                                            IntPtr _host_ptr,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// The 3D form adds depth and slice pitch. As with 2D, the pitches must be 0 when no host
        /// pointer is given, and 0 with host data means tightly packed rows and slices.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateImage3D(
                                            IntPtr _context,
                                            UInt64 _flags,
                                            IntPtr _image_format,
                                            IntPtr _image_width,
                                            IntPtr _image_height,
                                            IntPtr _image_depth,
                                            IntPtr _image_row_pitch,
                                            IntPtr _image_slice_pitch,
                                            IntPtr _host_ptr,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Only a hint that the compiler resources may be released. A later build loads the
        /// compiler again. OpenCL 1.2 replaces it with clUnloadPlatformCompiler.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clUnloadCompiler( );

        /// <summary>
        /// The returned event completes once all commands enqueued before the marker have
        /// completed, which lets the host wait on everything submitted so far.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueMarker(
                                            IntPtr _command_queue,
                                            [MarshalAs(UnmanagedType.Struct)][Out ]
                                            out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Makes later commands in the queue wait for the listed events without blocking the host
        /// thread.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueWaitForEvents(
                                            IntPtr _command_queue,
                                            UInt32 _num_events,
                                            [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In]
                                            Internal.DRAROVEL_OpenCLEvent[] _event_list);

        /// <summary>
        /// Commands enqueued after the barrier do not start until every command before it has
        /// finished. No event is returned.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueBarrier(
                                            IntPtr _command_queue);

        /// <summary>
        /// The name is marshaled as an ANSI string through the class-wide CharSet. The result is
        /// IntPtr.Zero for an unknown name; otherwise Marshal.GetDelegateForFunctionPointer can
        /// turn it into a callable delegate.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clGetExtensionFunctionAddress(
                                            String _func_name);

        /// <summary>
        /// Splits a device by the zero-terminated property list at _properties. Call it first with
        /// _num_devices 0 and a null array to get the count, then with a sized array.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clCreateSubDevices(
                                            IntPtr _in_device,
                                            IntPtr _properties,
                                            UInt32 _num_devices,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [Out ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _out_devices,
                                            out UInt32 _num_devices_ret);

        /// <summary>
        /// Changes the count only for sub-devices made by clCreateSubDevices. For root devices it
        /// succeeds without effect.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clRetainDevice(
                                            IntPtr _device);

        /// <summary>
        /// Releases a sub-device reference. For root devices it has no effect, so releasing IDs
        /// from clGetDeviceIDs frees nothing.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clReleaseDevice(
                                            IntPtr _device);

        /// <summary>
        /// _image_desc points to an unmanaged cl_image_desc that sets the image type and
        /// dimensions, so one call covers 1D, 2D, 3D and array images. _image_format points to the
        /// same two-value format struct as clCreateImage2D.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateImage(
                                            IntPtr _context,
                                            UInt64 _flags,
                                            IntPtr _image_format,
                                            IntPtr _image_desc,
                                            IntPtr _host_ptr,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Creates a program from kernels the device provides built in, rather than from source or
        /// binaries. An unknown kernel name makes it return IntPtr.Zero with the status in
        /// _errcode_ret.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clCreateProgramWithBuiltInKernels(
                                            IntPtr _context,
                                            UInt32 _num_devices,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _device_list,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.LPStr,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            String[] _kernel_names,
                                            out Int32 _errcode_ret);

        /// <summary>
        /// Compiles source into an object program for a later clLinkProgram, without linking. Each
        /// entry of _header_include_names is the name an #include directive uses to reach the
        /// program at the same index of _input_headers. Both lists must line up, and
        /// _num_input_headers gives their length.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clCompileProgram(
                                            IntPtr _program,
                                            UInt32 _num_devices,
		                                    [MarshalAs(UnmanagedType.LPArray, 
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _device_list,
                                            [MarshalAs(UnmanagedType.LPArray, 
                                                       ArraySubType = UnmanagedType.LPStr,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            String[] _options, 
                                            UInt32 _num_input_headers,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                            ArraySubType= UnmanagedType.I8)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLProgram[] _input_headers,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.LPStr,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            String[] _header_include_names,
                                            Internal.DRAROVEL_OpenCLPFN_programnotify _pfn_notify,
                                            IntPtr _user_data);

        /// <summary>
        /// Links compiled programs into a new executable program and returns it, or IntPtr.Zero
        /// with _errcode_ret set. As with the build calls, a non-null _pfn_notify may make the call
        /// return early, so the delegate must stay referenced until it is called.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clLinkProgram(
                                            IntPtr _context,
                                            UInt32 _num_devices,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                                       ArraySubType = UnmanagedType.SysUInt,
                                                       SizeParamIndex = 1)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLDeviceID[] _device_list,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            [In ]
                                            String _options, 
                                            UInt32 _num_input_programs,
		                                    [MarshalAs(UnmanagedType.LPArray,
                                            ArraySubType= UnmanagedType.I8)]
                                            [In ]
                                            Internal.DRAROVEL_OpenCLProgram[] _input_programs,
                                            Internal.DRAROVEL_OpenCLPFN_programnotify _pfn_notify,
                                            IntPtr _user_data,
                                            out Int32 _errcode_ret);  

        /// <summary>
        /// Per-platform form of the compiler unload hint. Later builds on that platform load the
        /// compiler again.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clUnloadPlatformCompiler(
                                            IntPtr _platform);

        /// <summary>
        /// _arg_indx runs from 0 to one below the CL_KERNEL_NUM_ARGS count. Argument names and
        /// qualifiers are available only when the program was built with -cl-kernel-arg-info.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clGetKernelArgInfo(
                                                IntPtr _kernel,
                                                UInt32 _arg_indx,
                                                IntPtr _param_name,
                                                IntPtr _param_value_size,
                                                IntPtr _param_value,
                                                out IntPtr _param_value_size_ret);

        /// <summary>
        /// Repeats the _pattern_size-byte pattern over _size bytes from _offset. Both must be
        /// multiples of the pattern size. A 4-byte zero float over 4096 bytes writes it 1024 times.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueFillBuffer(
                                                IntPtr _command_queue,
                                                IntPtr _buffer,
                                                IntPtr _pattern,
                                                IntPtr _pattern_size,
                                                IntPtr _offset,
                                                IntPtr _size,
                                                UInt32 _num_events_in_wait_list,
                                                [MarshalAs(UnmanagedType.LPArray,
                                                           ArraySubType = UnmanagedType.SysUInt,
                                                           SizeParamIndex = 6)]
                                                [In ]
                                                Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                                [MarshalAs(UnmanagedType.Struct)][Out ]
                                                out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// _fill_color points to four values, floats for normalized or float formats and integers
        /// for integer formats. They are converted to the image's format. Origin and region use the
        /// three-value pixel layout of the image reads.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueFillImage(
                                                IntPtr _command_queue,
                                                IntPtr _image,
                                                IntPtr _fill_color,
                                                [MarshalAs(UnmanagedType.LPArray, 
                                                            SizeParamIndex = 0, 
                                                            SizeConst = 3)]
                                                [In ]
                                                IntPtr[] _origin,
                                                [MarshalAs(UnmanagedType.LPArray, 
                                                            SizeParamIndex = 0, 
                                                            SizeConst = 3)]
                                                [In ]
                                                IntPtr[] _region,
                                                UInt32 _num_events_in_wait_list,
                                                [MarshalAs(UnmanagedType.LPArray,
                                                           ArraySubType = UnmanagedType.SysUInt,
                                                           SizeParamIndex = 6)]
                                                [In ]
                                                Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                                [MarshalAs(UnmanagedType.Struct)][Out ]
                                                out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Moves the listed memory objects toward the queue's device, or toward the host, depending
        /// on the _flags bits. Later commands that use them then avoid the transfer.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueMigrateMemObjects(
                                                IntPtr _command_queue, 
                                                UInt32 _num_mem_objects, 
                                                Internal.DRAROVEL_OpenCLMemoryObject[] _mem_objects,
                                                UInt64 _flags,
                                                UInt32 _num_events_in_wait_list,
                                                [MarshalAs(UnmanagedType.LPArray,
                                                           ArraySubType = UnmanagedType.SysUInt,
                                                           SizeParamIndex = 6)]
                                                [In ]
                                                Internal.DRAROVEL_OpenCLEvent[] _event_wait_list, 
                                                [MarshalAs(UnmanagedType.Struct)][Out ]
                                                out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// With an empty wait list, the marker's event completes when every earlier command in the
        /// queue has completed.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueMarkerWithWaitList(
                                                IntPtr _command_queue, 
                                                UInt32 _num_events_in_wait_list,
                                                [MarshalAs(UnmanagedType.LPArray,
                                                           ArraySubType = UnmanagedType.SysUInt,
                                                           SizeParamIndex = 6)]
                                                [In ]
                                                Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                                [MarshalAs(UnmanagedType.Struct)][Out ]
                                                out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Like the marker with a wait list, but it also holds back every later command in the
        /// queue until the waited-for commands finish.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static Int32 clEnqueueBarrierWithWaitList(
                                                IntPtr _command_queue, 
                                                UInt32 _num_events_in_wait_list,
                                                [MarshalAs(UnmanagedType.LPArray,
                                                           ArraySubType = UnmanagedType.SysUInt,
                                                           SizeParamIndex = 6)]
                                                [In ]
                                                Internal.DRAROVEL_OpenCLEvent[] _event_wait_list,
                                                [MarshalAs(UnmanagedType.Struct)][Out ]
                                                out Internal.DRAROVEL_OpenCLEvent _event);

        /// <summary>
        /// Looks up an extension function for one platform. OpenCL 1.2 prefers this form over
        /// clGetExtensionFunctionAddress because the pointer can differ between platforms. The
        /// result is IntPtr.Zero when the name is unknown.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [System.Runtime.InteropServices.DllImport(OPENCL_LIB,
                                  CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        internal extern static IntPtr clGetExtensionFunctionAddressForPlatform(
                                                IntPtr _platform,
                                                String func_name
                                                );
        #endregion
        #region GisOpenCLEngine function
        /// <summary>
        ///  Get a global instance of DRAROVEL_OpenCLEngine class. Preferred way for DRAROVEL_OpenCLEngine operations.
        /// </summary>
        /// <returns>
        ///  DRAROVEL_OpenCLEngine instance for given platform.
        /// </returns>
        public static DRAROVEL_OpenCLEngine GisOpenCLEngine()
        {
            // The first call creates the engine and stores it in oclEngine. If other code resets
            // oclEngine to null, the next call creates a new one.
            if (oclEngine == null)
                oclEngine = new DRAROVEL_OpenCLEngine();

            // Every call that finds oclEngine set returns that same instance, so state held by the
            // engine is shared by all callers.
            return oclEngine;
        }
        #endregion

        /// <summary>
        ///  Static constructor
        /// </summary>
        static  __Global()
        {
            // The static constructor runs once, and DRAROVEL_Utils.GisDllPath is called
            // before the flags are reset.
            DRAROVEL_Utils.GisDllPath();

            // These assignments store the defaults the fields already had, so the starting state
            // is: not available, not initialized, not enabled and oclError 0. loadOpenCL is what
            // later sets oclAvailable.
            oclAvailable = false;
            oclInitialized = false;
            oclEnabled = false;
            oclError = 0;
        }

        internal static void loadOpenCL()
        {
            // Cleared first, so the flag stays false if the lookup below throws instead of keeping
            // the result of an earlier call.
            oclAvailable = false;

            // Builds a full path in the Windows system directory, for example
            // C:\Windows\system32\OpenCL.dll. Only that folder is checked. The imports above are
            // resolved on their first call by the loader's search order, which also looks in other
            // folders such as the application directory.
            String libStr = Environment.SystemDirectory + @"\" + OPENCL_LIB;
            // oclAvailable takes whatever LorlaRel.RTL.__Global.FileExists returns for that path.
            // Nothing here loads the library or queries a platform, so true only means the file
            // was found.
            oclAvailable = LorlaRel.RTL.__Global.FileExists(libStr);


        }

        internal static void freeOpenCL()
        {
        }

        internal static void initOpenCL(LorlaRel.OpenCL.T_OpenCLVersion _ver, bool _dpr)
        {
        }
    }
}

//==================================== END =====================================
