/*
 * Wraps one OpenCL device handle. The constructor queries the device once through clGetDeviceInfo
 * and stores each answer in a field: numbers and flags, strings, the space-separated extension
 * list, and the device's type and vendor categories. The getters only return these stored values.
 * The factory methods pass program.QJB, and for contexts also the handle, to the constructors of
 * context, program, buffer and image objects, so they depend on program, which is the last thing
 * the constructor builds. Every query overwrites the shared __Global.oclError, so after
 * construction it holds only the status of the final query. doDestroy empties the extension list
 * and frees program before handing off to the base class.
 */
namespace Internal {
   using System;
   using System.Runtime.InteropServices;

   using LorlaRel.RENNORIX.OpenCL;

   /// <summary>
   /// Holds a snapshot of device properties taken at construction; nothing here re-reads the device
   /// later, so any change on the device side is not reflected in these fields.
   /// </summary>
   internal class OpenCLDevice : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
      /// <summary>
      /// Device pointer given to the constructor and stored as is; every query, CreateContext and
      /// the VON built at the end of the constructor use it.
      /// </summary>
      internal IntPtr handle;
      internal DRAROVEL_OpenCLDeviceInfo deviceInfo;
      internal string name;
      internal string vendor;
      internal string version;
      internal string profile;
      /// <summary>
      /// The four type flags are first cleared and then set from the CL_DEVICE_TYPE bitfield, so
      /// more than one of them can be true for the same device.
      /// </summary>
      internal bool isCPU;
      internal bool isGPU;
      internal bool isAccelerator;
      internal bool isDefault;
      internal UIntPtr maxWorkGroupSize;
      internal uint preferredVectorWidthChar;
      internal uint preferredVectorWidthShort;
      internal uint preferredVectorWidthInt;
      internal uint preferredVectorWidthLong;
      internal uint preferredVectorWidthFloat;
      internal uint preferredVectorWidthDouble;
      internal uint preferredVectorWidthHalf;
      internal uint nativeVectorWidthChar;
      internal uint nativeVectorWidthShort;
      internal uint nativeVectorWidthInt;
      internal uint nativeVectorWidthLong;
      internal uint nativeVectorWidthFloat;
      internal uint nativeVectorWidthDouble;
      internal uint nativeVectorWidthHalf;
      internal uint maxClockFrequency;
      internal uint addressBits;
      internal ulong maxMemAllocSize;
      internal bool imageSupport;
      internal uint maxReadImageArgs;
      internal uint maxWriteImageArgs;
      internal UIntPtr image2DMaxWidth;
      internal UIntPtr image2DMaxHeight;
      internal UIntPtr image3DMaxWidth;
      internal UIntPtr image3DMaxHeight;
      internal UIntPtr image3DMaxDepth;
      internal uint maxSamplers;
      internal UIntPtr maxParameterSize;
      internal uint memBaseAddrAlign;
      internal uint minDataTypeAlignSize;
      internal uint globalMemCachelineSize;
      internal ulong globalMemCacheSize;
      internal ulong globalMemSize;
      internal ulong maxConstantBufferSize;
      internal uint maxConstantArgs;
      internal ulong localMemSize;
      internal bool errorCorrectionSupport;
      internal bool hostUnifiedMemory;
      internal UIntPtr profilingTimerResolution;
      internal bool endianLittle;
      internal bool available;
      internal bool compilerAvailable;
      internal uint vendorId;
      internal uint maxComputeUnits;
      internal uint maxWorkItemDimensions;
      /// <summary>
      /// Always equals the length of extensions after construction, because both come from the same
      /// two passes over the extension string.
      /// </summary>
      internal int extensionsCount;
      internal string[] extensions;
      internal string openCLCVersion;
      internal string driverVersion;
      /// <summary>
      /// Set from the first letter of the upper-cased vendor string, or Unknown when that string is
      /// null or empty.
      /// </summary>
      internal SO0 vendorType;
      /// <summary>
      /// A single category chosen from the type flags with CPU first, then GPU, then Accelerator,
      /// and CPU as the fallback.
      /// </summary>
      internal DRAROVEL_OpenCLDeviceType deviceType;
      /// <summary>
      /// Built last in the constructor from handle; all Create methods read its QJB, and doDestroy
      /// frees it.
      /// </summary>
      internal VON program;

      /// <summary>
      /// Valid indices run from 0 to extensionsCount - 1; any other index makes the array access
      /// throw IndexOutOfRangeException.
      /// </summary>
      internal string getExtension( int a ) {
            string result =  extensions[ a ];

         return result ;
      }

      /// <summary>
      /// Create OpenCL device.
      /// </summary>
      /// <param name="devicePointer">
      /// C pointer to device
      /// </param>
      public OpenCLDevice( IntPtr devicePointer ) {
         // Runs before the handle is stored and before any device query is made.
         UXQ.Whz0();
         this.handle = devicePointer;
         // CL_DEVICE_ADDRESS_BITS
         IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            4 );
         // Receives the byte count that clGetDeviceInfo reports it wrote; the fixed-size queries
         // take their value from ptr, not from this.
         IntPtr @value;
         // Each fixed-size property follows the same steps: allocate exactly the byte width of the
         // OpenCL type (4 for cl_uint and cl_bool, 8 for cl_ulong, UIntPtr.Size for size_t), query
         // into it, read it, and free it. The status goes to oclError, and the buffer is read
         // whatever that status is.
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4109, (IntPtr)4, ptr, out @value );
         addressBits = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_AVAILABLE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4135, (IntPtr)4, ptr, out @value );
            // cl_bool is a 4-byte value; the same local is reused for every boolean property that
            // follows.
            uint cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // Any nonzero value counts as true; otherwise the field keeps its default false, because
         // nothing sets it to false here.
         if ( cl_bool != 0 ) {
            // CL_TRUE
            available = true;
         }
         // CL_DEVICE_COMPILER_AVAILABLE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4136, (IntPtr)4, ptr, out @value );
            // Reuses cl_bool; the flag below depends only on this query's value, because the local
            // is overwritten before each test.
            cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_TRUE
         if ( cl_bool != 0 ) {
            compilerAvailable = true;
         }
         // CL_DEVICE_ENDIAN_LITTLE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4134, (IntPtr)4, ptr, out @value );
            cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_TRUE
         if ( cl_bool != 0 ) {
            endianLittle = true;
         }
         // CL_DEVICE_ERROR_CORRECTION_SUPPORT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4132, (IntPtr)4, ptr, out @value );
            cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_TRUE
         if ( cl_bool != 0 ) {
            errorCorrectionSupport = true;
         }
         // CL_DEVICE_EXTENSIONS
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4144, IntPtr.Zero,
            IntPtr.Zero, out ptr );
            // The preceding call passes size zero and a null buffer, so OpenCL only reports the
            // required size through the out argument. At this point ptr holds a byte count, not an
            // address, and it is copied out before ptr is reused as the buffer.
            IntPtr cl_param_value_size = ptr;
         // The reported size covers the whole string including its terminating null, so the second
         // query can fill the buffer completely.
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4144, cl_param_value_size,
            ptr, out @value );
         // Reads the bytes up to the first null byte and turns them into a managed string; the
         // native buffer is freed right after, so only this copy remains.
         string buffer =
            System.Runtime.InteropServices.Marshal.PtrToStringAnsi( ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // First pass: counts the spaces that follow a non-space character, meaning the ends of
         // words that have a separator after them.
         extensionsCount = 0;
         int i;
         int j, k, cnt;
         // The loop runs i from 0 up to and including the value StringLast returns, and indexes
         // buffer directly with i.
         cnt = LorlaRel.RTL.__Global.StringLast( buffer );
         for ( i = 0 ; i <= cnt ; i++ ) {
            // Index 0 is skipped because the test looks back at buffer[i - 1]; a run of several
            // spaces is counted once, at its first space.
            if ( i > 0 ) {
               if ( ( ( buffer[ i ] == ' ' ) && ( buffer[ i - 1 ] != ' ' ) ) ) {
                  extensionsCount += 1;
               }
            }
         }
         // Adds one for the final word, which has no separator after it. Example: "cl_khr_fp64
         // cl_khr_icd" has one qualifying space at index 11, so the count is 1 + 1 = 2.
         extensionsCount += 1;
         j = 0;
         k = 0;
         // Array.Resize creates the array when extensions is still null, so its length ends up
         // exactly extensionsCount.
         Array.Resize( ref extensions, extensionsCount );
         cnt = LorlaRel.RTL.__Global.StringLast( buffer );
         // Second pass: uses the same test as the counting pass, so it cuts exactly
         // extensionsCount - 1 pieces before the final one.
         for ( i = 0 ; i <= cnt ; i++ ) {
            if ( i > 0 ) {
               if ( ( ( buffer[ i ] == ' ' ) && ( buffer[ i - 1 ] != ' ' ) ) ) {
                  // j is the start of the current word and i - j its length. In the example, the
                  // space at index 11 gives Copy(buffer, 0, 11), then j becomes 12 and k becomes
                  // 1.
                  extensions[ k ] = LorlaRel.RTL.__Global.Copy( buffer, j, i - j ) ;
                  j = i + 1;
                  k += 1;
               }
            }
         }
         // Stores the text from j to the end of the string as the last element, at index k ==
         // extensionsCount - 1. In the example this is Copy(buffer, 12, 22 - 12). If the string
         // ends in a space, j equals the length here and the count passed is 0.
         extensions[ k ] = LorlaRel.RTL.__Global.Copy( buffer, j, ( buffer?.Length ?? 0 ) - j + 0 ) ;

         // CL_DEVICE_GLOBAL_MEM_CACHE_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 8 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4126,
            (IntPtr)8, ptr, out @value );
         globalMemCacheSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_GLOBAL_MEM_CACHELINE_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4125,
            (IntPtr)4, ptr, out @value );
         globalMemCachelineSize = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_GLOBAL_MEM_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 8 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4127,
            (IntPtr)8, ptr, out @value );
         globalMemSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_HOST_UNIFIED_MEMORY
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4149,
            (IntPtr)4, ptr, out @value );
            cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_TRUE
         if ( cl_bool != 0 ) {
            hostUnifiedMemory = true;
         }
         // CL_DEVICE_IMAGE_SUPPORT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         // Like the other boolean queries, imageSupport stays false unless the device reports a
         // nonzero value.
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4118,
            (IntPtr)4, ptr, out @value );
            cl_bool = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ptr);
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_TRUE
         if ( cl_bool != 0 ) {
            imageSupport = true;
         }
         // CL_DEVICE_IMAGE2D_MAX_HEIGHT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         // size_t properties use buffers of UIntPtr.Size bytes, so the allocation and the size
         // passed in match the platform's pointer width.
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4114,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         // The value is read with ReadInt32 from the start of the buffer and widened to UIntPtr
         // through uint.
         image2DMaxHeight = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_IMAGE2D_MAX_WIDTH
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4113,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         image2DMaxWidth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_IMAGE3D_MAX_DEPTH
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4117,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         image3DMaxDepth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_IMAGE3D_MAX_HEIGHT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4116,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         image3DMaxHeight = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_IMAGE3D_MAX_WIDTH
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4115,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         image3DMaxWidth = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_LOCAL_MEM_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            8 );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4131,
            (IntPtr)8, ptr, out @value );
         localMemSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_CLOCK_FREQUENCY
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            4 );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4108,
            (IntPtr)4, ptr, out @value );
         maxClockFrequency = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_COMPUTE_UNITS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            4 );
         __Global.oclError = __Global.clGetDeviceInfo (
            handle, 4098,
            (IntPtr)4, ptr, out @value );
         maxComputeUnits = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_CONSTANT_ARGS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4129,
            (IntPtr)4, ptr, out @value );
         maxConstantArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_CONSTANT_BUFFER_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 8 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4128,
            (IntPtr)8, ptr, out @value );
         maxConstantBufferSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_MEM_ALLOC_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 8 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4112,
            (IntPtr)8, ptr, out @value );
         maxMemAllocSize = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_PARAMETER_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         // Same size_t pattern as the image limits: a buffer of UIntPtr.Size bytes, read with
         // ReadInt32 and widened to UIntPtr.
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4119, (IntPtr)UIntPtr.Size,
             ptr, out @value );
         maxParameterSize = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32( ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_READ_IMAGE_ARGS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4110,
            (IntPtr)4, ptr, out @value );
         maxReadImageArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_SAMPLERS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4120,
            (IntPtr)4, ptr, out @value );
         maxSamplers = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_WORK_GROUP_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         // Same size_t pattern; the result is what GetMaxWorkGroupSize returns.
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4100,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         maxWorkGroupSize = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_WORK_ITEM_DIMENSIONS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4099, (IntPtr)4,
            ptr, out @value );
         maxWorkItemDimensions = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MAX_WRITE_IMAGE_ARGS
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4111,
            (IntPtr)4, ptr, out @value );
         maxWriteImageArgs = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MEM_BASE_ADDR_ALIGN
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4121, (IntPtr)4,
            ptr, out @value );
         memBaseAddrAlign = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_MIN_DATA_TYPE_ALIGN_SIZE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4122,
            (IntPtr)4, ptr, out @value );
         minDataTypeAlignSize = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NAME
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4139,
            IntPtr.Zero, IntPtr.Zero, out ptr );
         // The string properties (name, OpenCL C version, profile, vendor, version, driver
         // version) all repeat the two-call pattern: ask for the size, allocate it, fill it,
         // convert it, free it.
         cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4139,
            cl_param_value_size, ptr, out @value );
         // If the device reports an empty string, the buffer holds only the terminator and name
         // becomes an empty string.
         name = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_CHAR
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4150, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthChar = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_SHORT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4151, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthShort = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_INT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4152, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthInt = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_LONG
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4153, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthLong = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_FLOAT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4154, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthFloat = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_DOUBLE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4155, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthDouble = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_NATIVE_VECTOR_WIDTH_HALF
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4156, (IntPtr)4,
            ptr, out @value );
         nativeVectorWidthHalf = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_OPENCL_C_VERSION
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4157,
            IntPtr.Zero, IntPtr.Zero, out ptr );
         cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4157,
            cl_param_value_size, ptr, out @value );
         openCLCVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_CHAR
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4102, (IntPtr)4,
            ptr, out @value );
         preferredVectorWidthChar = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_SHORT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4103,
            (IntPtr)4, ptr, out @value );
         preferredVectorWidthShort = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_INT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4104,
            (IntPtr)4, ptr, out @value );
         preferredVectorWidthInt = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_LONG
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4105, (IntPtr)4,
             ptr, out @value );
         preferredVectorWidthLong = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_FLOAT
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4106, (IntPtr)4,
             ptr, out @value );
         preferredVectorWidthFloat = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_DOUBLE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4107, (IntPtr)4,
            ptr, out @value );
         preferredVectorWidthDouble = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PREFERRED_VECTOR_WIDTH_HALF
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4148, (IntPtr)4,
             ptr, out @value );
         preferredVectorWidthHalf = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PROFILE
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4142, IntPtr.Zero, IntPtr.Zero, out ptr );
         cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4142, cl_param_value_size,
             ptr, out @value );
         profile = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_PROFILING_TIMER_RESOLUTION
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            UIntPtr.Size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4133,
            (IntPtr)UIntPtr.Size, ptr, out @value );
         profilingTimerResolution = (UIntPtr)(uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_TYPE
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            8 );
         // CL_DEVICE_TYPE is a cl_bitfield, a 64-bit value, so it takes 8 bytes and is read with
         // ReadInt64.
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4096, (IntPtr)8, ptr, out @value );
         ulong cl_bitfield = (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // Clears all four flags before the bit tests, so each flag reflects only this query's
         // bits.
         isCPU = false;
         isGPU = false;
         isAccelerator = false;
         isDefault = false;
         // CL_DEVICE_TYPE_GPU
         if ( ( cl_bitfield & 4) != 0 ) {
            isGPU = true;
         }
         // CL_DEVICE_TYPE_CPU
         if ( ( cl_bitfield & 2) != 0 ) {
            isCPU = true;
         }
         // CL_DEVICE_TYPE_ACCELERATOR
         if ( (cl_bitfield & 8) != 0 ) {
            isAccelerator = true;
         }
         // CL_DEVICE_TYPE_DEFAULT
         if ( ( cl_bitfield & 1) != 0 ) {
            isDefault = true;
         }
         // Chooses one category with CPU first, then GPU, then Accelerator. Example: bitfield 6
         // (GPU | CPU) gives CPU; bitfield 1 (DEFAULT only) sets none of the three and falls
         // through to CPU.
         if ( isCPU ) {
            deviceType = DRAROVEL_OpenCLDeviceType.CPU;
         }
         else {
            if ( isGPU ) {
               deviceType = DRAROVEL_OpenCLDeviceType.GPU;
            }
            else {
               if ( isAccelerator ) {
                  deviceType = DRAROVEL_OpenCLDeviceType.Accelerator;
               }
               else {
                  deviceType = DRAROVEL_OpenCLDeviceType.CPU;
               }
            }
         }
         // CL_DEVICE_VENDOR
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4140, IntPtr.Zero,
             IntPtr.Zero, out ptr );
            cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4140,
            cl_param_value_size, ptr, out @value );
         vendor =
            System.Runtime.InteropServices.Marshal.PtrToStringAnsi( ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // An empty or null vendor string goes straight to Unknown, which also keeps buffer[0]
         // from being read on an empty string.
         if ( ( vendor?.Length ?? 0 ) > 0 ) {
            // buffer is reused here; the extension text it held was already split into extensions.
            buffer = LorlaRel.RTL.__Global.UpperCase( vendor ) ;
            // Only the first character of UpperCase(vendor) decides the type, so any vendor string
            // starting with n, a or i (in either case) maps to Nvidia, Amd or Intel.
            if ( buffer[ 0 ] == 'N' ) {
               vendorType = SO0.Nvidia;
            }
            else {
               if ( buffer[ 0 ] == 'A' ) {
                  vendorType = SO0.Amd;
               }
               else {
                  if ( buffer[ 0 ] == 'I' ) {
                     vendorType = SO0.Intel;
                  }
                  else {
                     vendorType = SO0.Unknown;
                  }
               }
            }
         }
         else {
            vendorType = SO0.Unknown;
         }
         // CL_DEVICE_VENDOR_ID
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal( 4 );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4097, (IntPtr)4, ptr, out @value );
         // vendorId is stored separately and is not used in choosing vendorType.
         vendorId = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DEVICE_VERSION
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4143, IntPtr.Zero, IntPtr.Zero, out ptr );
         cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4143, cl_param_value_size,
            ptr, out @value );
         version = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // CL_DRIVER_VERSION
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4141, IntPtr.Zero, IntPtr.Zero, out ptr );
         cl_param_value_size = ptr;
         ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
            cl_param_value_size );
         __Global.oclError = __Global.clGetDeviceInfo(
            handle, 4141, cl_param_value_size,
             ptr, out @value );
         driverVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(
            ptr );
         System.Runtime.InteropServices.Marshal.FreeHGlobal( ptr );
         // Created after all queries succeed in returning, so program exists for the Create
         // methods as soon as the constructor finishes.
         program = new VON( handle ) ;

      }

      /// <inheritdoc/>
      protected internal override void doDestroy(
      ) {
         // Resizing to 0 leaves an empty array; extensionsCount is not changed here, so
         // GetExtension with an old index would throw after destruction.
         Array.Resize( ref extensions, 0 );
         // FreeObject takes its argument by ref as object, and C# requires a ref argument's type
         // to match exactly, so program goes through an object temporary and is cast back
         // afterward.
         object tmp0_ = program;
         LorlaRel.RTL.__Global.FreeObject( ref tmp0_ );
         program = (VON)tmp0_;
         // Calls the base cleanup last, after this class's own members have been released.
         base.doDestroy();
      }

      /// <summary>
      /// Create OpenCL context based on the device.
      /// </summary>
      /// <param name="useGLContex">
      /// if true then create share GL context
      /// </param>
      /// <param name="glMainHWND">
      /// HWND of main window (Win) or Display in Linux
      /// </param>
      /// <returns>
      /// OpenCL context
      /// </returns>
      public YOi CreateContext(
        bool   useGLContex,
        bool   glMainHWND
      ) {
         YOi retObj1;
         // Passes the device handle together with program.QJB, the two boolean arguments, and the
         // options for sharing a GL context.
         retObj1 = new YOi( handle, program.QJB, useGLContex, glMainHWND );

         return retObj1;
      }

            /// <summary>
      /// Create OpenCL program from source file.
      /// </summary>
      /// <param name="filePath">
      /// path to file
      /// </param>
      /// <param name="includePath">
      /// the include path
      /// </param>
      /// <returns>
      /// OpenCL program
      /// </returns>
      public LOZ CreateProgramFromFile(
         string filePath, string includePath
      ) {
         LOZ retObj1;
         // Like every factory below, it depends on program still being set; a new LOZ is created
         // on each call, and the caller receives it.
         retObj1 = new LOZ( program.QJB, filePath, includePath );

         return retObj1;
      }

            /// <summary>
      /// Create OpenCL program from sources.
      /// </summary>
      /// <param name="sources">
      /// sources as text
      /// </param>
      /// <param name="includePath">
      /// the include path
      /// </param>
      /// <returns>
      /// OpenCL program
      /// </returns>
      public LOZ CreateProgramFromSources(
         LOh sources, string includePath
      ) {
         LOZ retObj1;
         // Same as CreateProgramFromFile, except that the sources object is passed instead of a
         // file path.
         retObj1 = new LOZ( program.QJB, sources, includePath );

         return retObj1;
      }

            /// <summary>
      /// Create map memory.
      /// </summary>
      /// <param name="memFlags">
      /// memory flags
      /// </param>
      /// <param name="bytesCount">
      /// size of memory in Bytes
      /// </param>
      /// <param name="baseAddress">
      /// pointer to base start address of map. Buffer's address is given by baseAddress + offset
      /// </param>
      /// <param name="offset">
      /// offset of memory from baseAddress
      /// </param>
      /// <param name="size">
      /// size of memory in bytes
      /// </param>
      /// <returns>
      /// created memory
      /// </returns>
      public yOX CreateMapMemory(
        DRAROVEL_OpenCLMemoryFlag memFlags,
        UIntPtr              bytesCount,
        IntPtr               baseAddress,
        int                  offset,
        int                  size
      ) {
         yOX retObj1;
         // All five arguments are passed through unchanged; this method does not check offset,
         // size or bytesCount against each other.
         retObj1 = new yOX( program.QJB, memFlags, bytesCount, baseAddress,
            offset, size );

         return retObj1;
      }

            /// <summary>
      /// Create 2D image memory.
      /// </summary>
      /// <param name="memFlags">
      /// memory flags
      /// </param>
      /// <param name="formatPtr">
      /// memory data format
      /// </param>
      /// <param name="desriptionPtr">
      /// memory image description
      /// </param>
      /// <param name="hostPtr">
      /// memory allocate by host
      /// </param>
      /// <returns>
      /// created memory
      /// </returns>
      public zOW CreateImage2D(
        DRAROVEL_OpenCLMemoryFlag memFlags,
        IntPtr               formatPtr,
        IntPtr               desriptionPtr,
        IntPtr               hostPtr
      ) {
         zOW retObj1;
         // formatPtr, desriptionPtr and hostPtr are native pointers handed through untouched, so
         // the caller must keep what they point to valid for the constructor.
         retObj1 = new zOW( program.QJB, memFlags, formatPtr, desriptionPtr,
            hostPtr );

         return retObj1;
      }

            /// <summary>
      /// Create memory buffer.
      /// </summary>
      /// <param name="memFlags">
      /// memory flags
      /// </param>
      /// <param name="buffer">
      /// If NULL a new buffer object will be allocated. Otherwise the buffer object mulst be preallocated in hostptr
      /// </param>
      /// <param name="size">
      /// size in bytes of the buffer to be created
      /// </param>
      /// <param name="unit_size">
      /// the byte size of a data unit
      /// </param>
      /// <param name="min_alignment">
      /// the minimal alignment in byte of a sub-buffer to be created
      /// </param>
      /// <param name="host_ptr">
      /// if not NULL, the address of an external allocated buffer that the OpenCL implementation should use for the buffer object
      /// </param>
      /// <returns>
      /// created buffer
      /// </returns>
      public WOG CreateBuffer(
        DRAROVEL_OpenCLMemoryFlag memFlags,
        IntPtr               buffer,
        UIntPtr              size,
        UIntPtr              unit_size,
        UIntPtr              min_alignment,
        IntPtr               host_ptr
      ) {
         WOG retObj1;
         // Passes every argument through in the order received; the choice between a new
         // allocation and host_ptr is left to WOG.
         retObj1 = new WOG( program.QJB, memFlags, buffer, size, unit_size,
            min_alignment,
            host_ptr );

         return retObj1;
      }

            /// <summary>
      /// Create buffer from OpenGL buffer.
      /// </summary>
      /// <param name="memFlags">
      /// memory flag
      /// </param>
      /// <param name="offset">
      /// offset in OpenGL buffer
      /// </param>
      /// <param name="width">
      /// width of memory
      /// </param>
      /// <param name="height">
      /// height of memory
      /// </param>
      /// <param name="row_pitch">
      /// row pitch of memory
      /// </param>
      /// <param name="slice_pitch">
      /// slice pitch of memory
      /// </param>
      /// <param name="data_ptr">
      /// data pointer
      /// </param>
      /// <returns>
      /// created memory
      /// </returns>
      public xO8 CreateBufferFromGL(
        DRAROVEL_OpenCLMemoryFlag memFlags,
        IntPtr               offset,
        UIntPtr              width,
        UIntPtr              height,
        UIntPtr              row_pitch,
        UIntPtr              slice_pitch,
        UIntPtr              data_ptr,
        IntPtr               memFromGL
      ) {
         xO8 retObj1;
         // Forwards memFromGL along with the layout values; nothing is validated here.
         retObj1 = new xO8( program.QJB, memFlags, offset, width, height,
            row_pitch, slice_pitch, data_ptr,
            memFromGL );

         return retObj1;
      }

      /// <summary>
      /// Context device name.
      /// </summary>
      public string Name {
        get
        {
          // Returns the string read from CL_DEVICE_NAME at construction; it is not re-queried.
          return name ;
        }
      }
      /// <summary>
      /// Like the other getters below, returns the value cached by the constructor without calling
      /// OpenCL again.
      /// </summary>
      public string GetVendor(
      )
       {
         return vendor ;
      }

      /// <summary>
      /// Context device OpenCL version.
      /// </summary>
      public string Version {
        get
        {
          return version ;
        }
      }
      public string GetProfile(
      )
       {
         return profile ;
      }
      public string GetOpenCLCVersion(
      )
       {
         return openCLCVersion ;
      }
      public string GetDriverVersion(
      )
       {
         return driverVersion ;
      }
      /// <summary>
      /// Holds the size_t value from CL_DEVICE_MAX_WORK_GROUP_SIZE, read as described in the
      /// constructor.
      /// </summary>
      public UIntPtr GetMaxWorkGroupSize(
      )
       {
         return maxWorkGroupSize ;
      }
      public uint GetMaxClockFrequency(
      )
       {
         return maxClockFrequency ;
      }
      public ulong GetMaxMemAllocSize(
      )
       {
         return maxMemAllocSize ;
      }
      public uint GetMaxComputeUnits(
      )
       {
         return maxComputeUnits ;
      }

      /// <summary>
      /// Check if device is available.
      /// </summary>
      /// <returns>
      /// true if device is available
      /// </returns>
      public bool IsAvailable(
      )
       {
         // Reflects CL_DEVICE_AVAILABLE as it was at construction; it stays false when the device
         // reported zero.
         return available ;
      }

      /// <summary>
      /// Check if device is GPU type.
      /// </summary>
      /// <returns>
      /// true if device is GPU
      /// </returns>
      public bool IsGPU(
      )
       {
         // Can be true at the same time as IsCPU or IsAccelerator; GetDeviceType gives the single
         // category chosen instead.
         return isGPU ;
      }

      /// <summary>
      /// Check if device is CPU type.
      /// </summary>
      /// <returns>
      /// true if device is CPU
      /// </returns>
      public bool IsCPU(
      )
       {
         return isCPU ;
      }

      /// <summary>
      /// Check if device is Accelerator type.
      /// </summary>
      /// <returns>
      /// true if device is Accelerator
      /// </returns>
      public bool IsAccelerator(
      )
       {
         return isAccelerator ;
      }

      /// <summary>
      /// Device extension count.
      /// </summary>
      public int GetExtensionsCount(
      )
       {
         // Always one more than the number of separating spaces found, so it is at least 1 even
         // when the extension string is empty.
         return extensionsCount ;
      }
      public string GetExtension(
        int index
      ) {
         // Delegates to getExtension, so the same index range and exception behaviour apply.
         return getExtension( index ) ;
      }

      /// <summary>
      /// Return device in-build kernel type.
      /// </summary>
      /// <returns>
      /// type of device in-build kernel
      /// </returns>
      public SO0 GetVendorType(
      )
       {
         // Returns the category taken from the vendor string's first letter, not from vendorId.
         return vendorType ;
      }
      public DRAROVEL_OpenCLDeviceType GetDeviceType(
      )
       {
         // Returns the category chosen with CPU first, which may differ from IsGPU or
         // IsAccelerator when several type bits are set.
         return deviceType ;
      }

      /// <summary>
      /// Return device program.
      /// </summary>
      /// <returns>
      /// Device program object
      /// </returns>
      public VON GetProgram(
      ) {
         // Returns the object built from handle in the constructor; after doDestroy it holds
         // whatever FreeObject left in program.
         return program ;
      }
   }
}
