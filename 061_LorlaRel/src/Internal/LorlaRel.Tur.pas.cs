/*
 * Holds the numeric codes used to talk to an OpenCL runtime, a set of small vector structs, and
 * three disposable wrappers that create and release OpenCL image memory objects. Each wrapper
 * constructor builds a CL_MEM_* bit mask by testing nine bits of a DRAROVEL_OpenCLMemoryFlag value
 * one at a time. It then copies the image format, and for the generic image also the descriptor,
 * out of unmanaged memory and calls the matching clCreateImage* function through
 * LorlaRel.RENNORIX.OpenCL.__Global. Creation and release both write their status into the shared
 * static __Global.oclError, so that field holds the result of whichever call ran last. The native
 * handle kept in Image is released when the base class runs doDestroy, and it must not be used
 * after that.
 */
namespace Internal {
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.OpenCL;
    using System;
    using System.Drawing;
    using System.Windows;

    using _TTimeSpan = System.TimeSpan;

#region -> Constants

    ///<summary>
    ///  Library related constants.
    ///</summary>
    internal class OpenCLConstants {

        // error codes
        public const Int32 CL_SUCCESS = 0;
        /// <summary>
        /// Error codes are negative and CL_SUCCESS is zero, so every failure listed in this class
        /// is a value below zero. A failed image creation, for example, can leave a code such as
        /// CL_INVALID_IMAGE_SIZE (-40) in __Global.oclError.
        /// </summary>
        public const Int32 CL_DEVICE_NOT_FOUND = -1;
        public const Int32 CL_DEVICE_NOT_AVAILABLE = -2;
        public const Int32 CL_COMPILER_NOT_AVAILABLE = -3;
        public const Int32 CL_MEM_OBJECT_ALLOCATION_FAILURE = -4;
        public const Int32 CL_OUT_OF_RESOURCES = -5;
        public const Int32 CL_OUT_OF_HOST_MEMORY = -6;

        /// <summary>
        /// Codes -1 to -19 are runtime and resource failures. CL_INVALID_EVENT (-58) is declared
        /// out of numeric order just below, so match a returned code by its value, not by where it
        /// sits in this list.
        /// </summary>
        public const Int32 CL_PROFILING_INFO_NOT_AVAILABLE = -7;

        //  An invalid event in the event list was specified
        public const Int32 CL_INVALID_EVENT = -58;

        public const Int32 CL_MEM_COPY_OVERLAP = -8;
        public const Int32 CL_IMAGE_FORMAT_MISMATCH = -9;
        public const Int32 CL_IMAGE_FORMAT_NOT_SUPPORTED = -10;
        public const Int32 CL_BUILD_PROGRAM_FAILURE = -11;
        public const Int32 CL_MAP_FAILURE = -12;
        public const Int32 CL_MISALIGNED_SUB_BUFFER_OFFSET = -13;
        public const Int32 CL_EXEC_STATUS_ERROR_FOR_EVENTS_IN_WAIT_LIST = -14;
        /// <summary>
        ///  Program compilation failure
        /// </summary>
        public const Int32 CL_COMPILE_PROGRAM_FAILURE = -15;
        /// <summary>
        ///  Linker not available
        /// </summary>
        public const Int32 CL_LINKER_NOT_AVAILABLE = -16;

        /// <summary>
        /// Link failure
        /// </summary>
        public const Int32 CL_LINK_PROGRAM_FAILURE = -17;

        public const Int32 CL_DEVICE_PARTITION_FAILED = -18;
        public const Int32 CL_KERNEL_ARG_INFO_NOT_AVAILABLE = -19;

        /// <summary>
        /// The invalid-argument codes run from -30 down to -68, with -58 declared earlier. No
        /// constant in this class uses -20 to -29.
        /// </summary>
        public const Int32 CL_INVALID_VALUE = -30;
        public const Int32 CL_INVALID_DEVICE_TYPE = -31;
        public const Int32 CL_INVALID_PLATFORM = -32;
        public const Int32 CL_INVALID_DEVICE = -33;
        public const Int32 CL_INVALID_CONTEXT = -34;
        public const Int32 CL_INVALID_QUEUE_PROPERTIES = -35;
        public const Int32 CL_INVALID_COMMAND_QUEUE = -36;
        public const Int32 CL_INVALID_HOST_PTR = -37;
        public const Int32 CL_INVALID_MEM_OBJECT = -38;
        public const Int32 CL_INVALID_IMAGE_FORMAT_DESCRIPTOR = -39;
        public const Int32 CL_INVALID_IMAGE_SIZE = -40;
        public const Int32 CL_INVALID_SAMPLER = -41;
        public const Int32 CL_INVALID_BINARY = -42;
        public const Int32 CL_INVALID_BUILD_OPTIONS = -43;
        public const Int32 CL_INVALID_PROGRAM = -44;
        public const Int32 CL_INVALID_PROGRAM_EXECUTABLE = -45;
        public const Int32 CL_INVALID_KERNEL_NAME = -46;
        public const Int32 CL_INVALID_KERNEL_DEFINITION = -47;
        public const Int32 CL_INVALID_KERNEL = -48;
        public const Int32 CL_INVALID_ARG_INDEX = -49;
        public const Int32 CL_INVALID_ARG_VALUE = -50;
        public const Int32 CL_INVALID_ARG_SIZE = -51;
        public const Int32 CL_INVALID_KERNEL_ARGS = -52;
        public const Int32 CL_INVALID_WORK_DIMENSION = -53;
        public const Int32 CL_INVALID_WORK_GROUP_SIZE = -54;
        public const Int32 CL_INVALID_WORK_ITEM_SIZE = -55;
        public const Int32 CL_INVALID_GLOBAL_OFFSET = -56;
        public const Int32 CL_INVALID_EVENT_WAIT_LIST = -57;
        public const Int32 CL_INVALID_OPERATION = -59;
        public const Int32 CL_INVALID_GL_OBJECT = -60;
        public const Int32 CL_INVALID_BUFFER_SIZE = -61;
        public const Int32 CL_INVALID_MIP_LEVEL = -62;
        public const Int32 CL_INVALID_GLOBAL_WORK_SIZE = -63;
        public const Int32 CL_INVALID_PROPERTY = -64;
        public const Int32 CL_INVALID_IMAGE_DESCRIPTOR = -65;
        public const Int32 CL_INVALID_COMPILER_OPTIONS = -66;
        public const Int32 CL_INVALID_LINKER_OPTIONS = -67;
        public const Int32 CL_INVALID_DEVICE_PARTITION_COUNT = -68;

        // versions
        public const Int32 CL_VERSION_1_0 = 1;
        public const Int32 CL_VERSION_1_1 = 1;
        public const Int32 CL_VERSION_1_2 = 1;

        /// <summary>
        /// These are the integer booleans the native API takes for its flag arguments. CL_BLOCKING
        /// and CL_NON_BLOCKING below are aliases of them, so passing CL_BLOCKING (1) to a read or
        /// write call makes the call return only after the transfer has finished.
        /// </summary>
        public const Int32 CL_TRUE = 1;
        public const Int32 CL_FALSE = 0;

        public const Int32 CL_BLOCKING = CL_TRUE;
        public const Int32 CL_NON_BLOCKING = CL_FALSE;

        // cl_platform_info
        public const Int32 CL_PLATFORM_PROFILE = 0x0900;
        /// <summary>
        /// Platform query selectors are consecutive values from 0x0900 to 0x0904. Each one is
        /// passed as the parameter name of a platform info query and picks which string the runtime
        /// returns.
        /// </summary>
        public const Int32 CL_PLATFORM_VERSION = 0x0901;
        public const Int32 CL_PLATFORM_NAME = 0x0902;
        public const Int32 CL_PLATFORM_VENDOR = 0x0903;
        public const Int32 CL_PLATFORM_EXTENSIONS = 0x0904;

        // cl_device_type
        public const Int32 CL_DEVICE_TYPE_DEFAULT = 1 << 0;
        /// <summary>
        /// Device-type values are single bits, so several types combine with OR. For example, CPU |
        /// GPU is 2 | 4 = 6, which selects devices of either kind.
        /// </summary>
        public const Int32 CL_DEVICE_TYPE_CPU = 1 << 1;
        public const Int32 CL_DEVICE_TYPE_GPU = 1 << 2;
        public const Int32 CL_DEVICE_TYPE_ACCELERATOR = 1 << 3;
        public const Int32 CL_DEVICE_TYPE_CUSTOM = 1 << 4;
        /// <summary>
        /// All bits set does not fit in Int32, so this constant is declared UInt32. 0xffffffff
        /// covers every type bit above. OR-ing it with an Int32 member promotes the result to long,
        /// so it cannot be assigned back to an int without a cast.
        /// </summary>
        public const UInt32 CL_DEVICE_TYPE_ALL = 0xffffffff;

        // cl_device_info
        public const Int32 CL_DEVICE_TYPE = 0x1000;
        /// <summary>
        /// Device query selectors count upward from 0x1000, and each asks for one property of a
        /// device. The data returned differs per selector (number, bit mask or string), so the
        /// receiving buffer must match the property asked for.
        /// </summary>
        public const Int32 CL_DEVICE_VENDOR_ID = 0x1001;
        public const Int32 CL_DEVICE_MAX_COMPUTE_UNITS = 0x1002;
        public const Int32 CL_DEVICE_MAX_WORK_ITEM_DIMENSIONS = 0x1003;

        public const Int32 CL_DEVICE_MAX_WORK_GROUP_SIZE = 0x1004;

        public const Int32 CL_DEVICE_MAX_WORK_ITEM_SIZES = 0x1005;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_CHAR = 0x1006;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_SHORT = 0x1007;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_INT = 0x1008;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_LONG = 0x1009;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_FLOAT = 0x100A;
        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_DOUBLE = 0x100B;
        public const Int32 CL_DEVICE_MAX_CLOCK_FREQUENCY = 0x100C;
        public const Int32 CL_DEVICE_ADDRESS_BITS = 0x100D;
        public const Int32 CL_DEVICE_MAX_READ_IMAGE_ARGS = 0x100E;
        public const Int32 CL_DEVICE_MAX_WRITE_IMAGE_ARGS = 0x100F;
        public const Int32 CL_DEVICE_MAX_MEM_ALLOC_SIZE = 0x1010;
        public const Int32 CL_DEVICE_IMAGE2D_MAX_WIDTH = 0x1011;
        public const Int32 CL_DEVICE_IMAGE2D_MAX_HEIGHT = 0x1012;
        public const Int32 CL_DEVICE_IMAGE3D_MAX_WIDTH = 0x1013;
        public const Int32 CL_DEVICE_IMAGE3D_MAX_HEIGHT = 0x1014;
        public const Int32 CL_DEVICE_IMAGE3D_MAX_DEPTH = 0x1015;
        /// <summary>
        /// The image wrappers below depend on this property: a device reporting it as false cannot
        /// back any image object they create.
        /// </summary>
        public const Int32 CL_DEVICE_IMAGE_SUPPORT = 0x1016;
        public const Int32 CL_DEVICE_MAX_PARAMETER_SIZE = 0x1017;
        public const Int32 CL_DEVICE_MAX_SAMPLERS = 0x1018;
        public const Int32 CL_DEVICE_MEM_BASE_ADDR_ALIGN = 0x1019;
        public const Int32 CL_DEVICE_MIN_DATA_TYPE_ALIGN_SIZE = 0x101A;
        public const Int32 CL_DEVICE_SINGLE_FP_CONFIG = 0x101B;
        public const Int32 CL_DEVICE_GLOBAL_MEM_CACHE_TYPE = 0x101C;
        public const Int32 CL_DEVICE_GLOBAL_MEM_CACHELINE_SIZE = 0x101D;
        public const Int32 CL_DEVICE_GLOBAL_MEM_CACHE_SIZE = 0x101E;
        public const Int32 CL_DEVICE_GLOBAL_MEM_SIZE = 0x101F;
        public const Int32 CL_DEVICE_MAX_CONSTANT_BUFFER_SIZE = 0x1020;
        public const Int32 CL_DEVICE_MAX_CONSTANT_ARGS = 0x1021;
        public const Int32 CL_DEVICE_LOCAL_MEM_TYPE = 0x1022;
        public const Int32 CL_DEVICE_LOCAL_MEM_SIZE = 0x1023;
        public const Int32 CL_DEVICE_ERROR_CORRECTION_SUPPORT = 0x1024;
        public const Int32 CL_DEVICE_PROFILING_TIMER_RESOLUTION = 0x1025;
        public const Int32 CL_DEVICE_ENDIAN_LITTLE = 0x1026;
        public const Int32 CL_DEVICE_AVAILABLE = 0x1027;
        public const Int32 CL_DEVICE_COMPILER_AVAILABLE = 0x1028;
        public const Int32 CL_DEVICE_EXECUTION_CAPABILITIES = 0x1029;
        public const Int32 CL_DEVICE_QUEUE_PROPERTIES = 0x102A;
        public const Int32 CL_DEVICE_NAME = 0x102B;
        public const Int32 CL_DEVICE_VENDOR = 0x102C;
        public const Int32 CL_DRIVER_VERSION = 0x102D;
        public const Int32 CL_DEVICE_PROFILE = 0x102E;
        public const Int32 CL_DEVICE_VERSION = 0x102F;
        public const Int32 CL_DEVICE_EXTENSIONS = 0x1030;
        public const Int32 CL_DEVICE_PLATFORM = 0x1031;
        /// <summary>
        /// The mask returned for this selector and for CL_DEVICE_SINGLE_FP_CONFIG is read with the
        /// cl_device_fp_config bits declared below.
        /// </summary>
        public const Int32 CL_DEVICE_DOUBLE_FP_CONFIG = 0x1032;

        public const Int32 CL_DEVICE_PREFERRED_VECTOR_WIDTH_HALF = 0x1034;
        public const Int32 CL_DEVICE_HOST_UNIFIED_MEMORY = 0x1035;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_CHAR = 0x1036;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_SHORT = 0x1037;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_INT = 0x1038;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_LONG = 0x1039;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_FLOAT = 0x103A;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_DOUBLE = 0x103B;
        public const Int32 CL_DEVICE_NATIVE_VECTOR_WIDTH_HALF = 0x103C;
        public const Int32 CL_DEVICE_OPENCL_C_VERSION = 0x103D;
        public const Int32 CL_DEVICE_LINKER_AVAILABLE = 0x103E;
        public const Int32 CL_DEVICE_BUILT_IN_KERNELS = 0x103F;
        public const Int32 CL_DEVICE_IMAGE_MAX_BUFFER_SIZE = 0x1040;
        public const Int32 CL_DEVICE_IMAGE_MAX_ARRAY_SIZE = 0x1041;
        public const Int32 CL_DEVICE_PARENT_DEVICE = 0x1042;
        public const Int32 CL_DEVICE_PARTITION_MAX_SUB_DEVICES = 0x1043;
        public const Int32 CL_DEVICE_PARTITION_PROPERTIES = 0x1044;
        public const Int32 CL_DEVICE_PARTITION_AFFINITY_DOMAIN = 0x1045;
        public const Int32 CL_DEVICE_PARTITION_TYPE = 0x1046;
        public const Int32 CL_DEVICE_REFERENCE_COUNT = 0x1047;
        public const Int32 CL_DEVICE_PREFERRED_INTEROP_USER_SYNC = 0x1048;
        public const Int32 CL_DEVICE_PRINTF_BUFFER_SIZE = 0x1049;

        // cl_device_fp_config
        public const Int32 CL_FP_DENORM = 1 << 0;
        /// <summary>
        /// Floating-point capability flags are bits in an FP config mask; test one with AND. A mask
        /// of 0x3F has bits 0 to 5 set and so reports denormals, INF/NaN, all three rounding modes
        /// and fused multiply-add.
        /// </summary>
        public const Int32 CL_FP_INF_NAN = 1 << 1;
        public const Int32 CL_FP_ROUND_TO_NEAREST = 1 << 2;
        public const Int32 CL_FP_ROUND_TO_ZERO = 1 << 3;
        public const Int32 CL_FP_ROUND_TO_INF = 1 << 4;
        public const Int32 CL_FP_FMA = 1 << 5;
        public const Int32 CL_FP_SOFT_FLOAT = 1 << 6;
        public const Int32 CL_FP_CORRECTLY_ROUNDED_DIVIDE_SQRT = 1 << 7;

        // cl_device_mem_cache_type
        public const Int32 CL_NONE = 0x0;
        public const Int32 CL_READ_ONLY_CACHE = 0x1;
        public const Int32 CL_READ_WRITE_CACHE = 0x2;

        // cl_device_local_mem_type
        public const Int32 CL_LOCAL = 0x1;
        /// <summary>
        /// These are enumerated values, not bits, and they reuse 1 and 2 from the cache-type set
        /// above. Interpret them only as the answer to CL_DEVICE_LOCAL_MEM_TYPE.
        /// </summary>
        public const Int32 CL_GLOBAL = 0x2;

        // cl_device_exec_capabilities
        public const Int32 CL_EXEC_KERNEL = 1 << 0;
        public const Int32 CL_EXEC_NATIVE_KERNEL = 1 << 1;

        // cl_command_queue_properties
        public const Int32 CL_QUEUE_OUT_OF_ORDER_EXEC_MODE_ENABLE = 1 << 0;
        /// <summary>
        /// Queue property bits combine with OR. Enabling both out-of-order execution and profiling
        /// gives 1 | 2 = 3.
        /// </summary>
        public const Int32 CL_QUEUE_PROFILING_ENABLE = 1 << 1;

        // cl_context_info
        public const Int32 CL_CONTEXT_REFERENCE_COUNT = 0x1080;
        /// <summary>
        /// Context query selectors run from 0x1080 to 0x1085, directly before the partition
        /// property values that continue at 0x1086.
        /// </summary>
        public const Int32 CL_CONTEXT_DEVICES = 0x1081;
        public const Int32 CL_CONTEXT_PROPERTIES = 0x1082;
        public const Int32 CL_CONTEXT_NUM_DEVICES = 0x1083;
        public const Int32 CL_CONTEXT_PLATFORM = 0x1084;
        public const Int32 CL_CONTEXT_INTEROP_USER_SYNC = 0x1085;

        // cl_device_partition_property
        public const Int32 CL_DEVICE_PARTITION_EQUALLY = 0x1086;
        public const Int32 CL_DEVICE_PARTITION_BY_COUNTS = 0x1087;
        /// <summary>
        /// A zero ends the counts list of a by-counts partition request. A request for sub-devices
        /// of 4 and 2 compute units reads BY_COUNTS, 4, 2, LIST_END.
        /// </summary>
        public const Int32 CL_DEVICE_PARTITION_BY_COUNTS_LIST_END = 0x0;
        public const Int32 CL_DEVICE_PARTITION_BY_AFFINITY_DOMAIN = 0x1088;

        // cl_device_affinity_domain
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_NUMA = 1 << 0;
        /// <summary>
        /// Affinity domains are single bits. Each names one level at which a device can be split,
        /// with NEXT_PARTITIONABLE standing for the next level the device itself supports.
        /// </summary>
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_L4_CACHE = 1 << 1;
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_L3_CACHE = 1 << 2;
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_L2_CACHE = 1 << 3;
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_L1_CACHE = 1 << 4;
        public const Int32 CL_DEVICE_AFFINITY_DOMAIN_NEXT_PARTITIONABLE = 1 << 5;

        // cl_command_queue_info
        public const Int32 CL_QUEUE_CONTEXT = 0x1090;
        public const Int32 CL_QUEUE_DEVICE = 0x1091;
        public const Int32 CL_QUEUE_REFERENCE_COUNT = 0x1092;
        public const Int32 CL_QUEUE_PROPERTIES = 0x1093;

        // cl_mem_flags
        public const Int32 CL_MEM_READ_WRITE = 1 << 0;
        /// <summary>
        /// Memory flags are bits in one mask, and the image wrappers below build that mask. Enum
        /// bits 1, 2, 4, 8, 16 and 32 copy across unchanged onto these first six flags.
        /// </summary>
        public const Int32 CL_MEM_WRITE_ONLY = 1 << 1;
        public const Int32 CL_MEM_READ_ONLY = 1 << 2;
        public const Int32 CL_MEM_USE_HOST_PTR = 1 << 3;
        public const Int32 CL_MEM_ALLOC_HOST_PTR = 1 << 4;
        public const Int32 CL_MEM_COPY_HOST_PTR = 1 << 5;
        /// <summary>
        /// The host-access flags sit at 128, 256 and 512. The image wrappers reach them from enum
        /// bits 64, 128 and 256, one position lower, so an enum value of 64 ends up as 128 here.
        /// </summary>
        public const Int32 CL_MEM_HOST_WRITE_ONLY = 1 << 7;
        public const Int32 CL_MEM_HOST_READ_ONLY = 1 << 8;
        public const Int32 CL_MEM_HOST_NO_ACCESS = 1 << 9;

        // cl_mem_migration_flags
        public const Int32 CL_MIGRATE_MEM_OBJECT_HOST = 1 << 0;
        public const Int32 CL_MIGRATE_MEM_OBJECT_CONTENT_UNDEFINED = 1 << 1;

        // cl_channel_order
        public const Int32 CL_R = 0x10B0;
        /// <summary>
        /// A channel order and a channel type together make up an image format, the structure the
        /// wrappers receive through imageFormatPtr. For example, CL_RGBA with CL_UNORM_INT8
        /// describes four 8-bit normalized channels, 4 bytes per pixel.
        /// </summary>
        public const Int32 CL_A = 0x10B1;
        public const Int32 CL_RG = 0x10B2;
        public const Int32 CL_RA = 0x10B3;
        public const Int32 CL_RGB = 0x10B4;
        public const Int32 CL_RGBA = 0x10B5;
        public const Int32 CL_BGRA = 0x10B6;
        public const Int32 CL_ARGB = 0x10B7;
        public const Int32 CL_INTENSITY = 0x10B8;
        public const Int32 CL_LUMINANCE = 0x10B9;
        public const Int32 CL_Rx = 0x10BA;
        public const Int32 CL_RGx = 0x10BB;
        public const Int32 CL_RGBx = 0x10BC;

        // cl_channel_type
        public const Int32 CL_SNORM_INT8 = 0x10D0;
        /// <summary>
        /// Channel types set the storage of each channel. The SNORM/UNORM types read back as
        /// normalized floats, while SIGNED/UNSIGNED types read back as raw integers.
        /// </summary>
        public const Int32 CL_SNORM_INT16 = 0x10D1;
        public const Int32 CL_UNORM_INT8 = 0x10D2;
        public const Int32 CL_UNORM_INT16 = 0x10D3;
        public const Int32 CL_UNORM_SHORT_565 = 0x10D4;
        public const Int32 CL_UNORM_SHORT_555 = 0x10D5;
        public const Int32 CL_UNORM_INT_101010 = 0x10D6;
        public const Int32 CL_SIGNED_INT8 = 0x10D7;
        public const Int32 CL_SIGNED_INT16 = 0x10D8;
        public const Int32 CL_SIGNED_INT32 = 0x10D9;
        public const Int32 CL_UNSIGNED_INT8 = 0x10DA;
        public const Int32 CL_UNSIGNED_INT16 = 0x10DB;
        public const Int32 CL_UNSIGNED_INT32 = 0x10DC;
        public const Int32 CL_HALF_FLOAT = 0x10DD;
        public const Int32 CL_FLOAT = 0x10DE;

        // cl_mem_object_type
        public const Int32 CL_MEM_OBJECT_BUFFER = 0x10F0;
        /// <summary>
        /// Object-type values distinguish a plain buffer from the image kinds. OpenCLImage2D and
        /// OpenCLImage3D create the IMAGE2D and IMAGE3D kinds, and OpenCLImage creates whichever
        /// kind its descriptor names.
        /// </summary>
        public const Int32 CL_MEM_OBJECT_IMAGE2D = 0x10F1;
        public const Int32 CL_MEM_OBJECT_IMAGE3D = 0x10F2;
        public const Int32 CL_MEM_OBJECT_IMAGE2D_ARRAY = 0x10F3;
        public const Int32 CL_MEM_OBJECT_IMAGE1D = 0x10F4;
        public const Int32 CL_MEM_OBJECT_IMAGE1D_ARRAY = 0x10F5;
        public const Int32 CL_MEM_OBJECT_IMAGE1D_BUFFER = 0x10F6;

        // cl_mem_info
        public const Int32 CL_MEM_TYPE = 0x1100;
        /// <summary>
        /// Memory object query selectors apply to buffers and images alike, so they work on the
        /// Image handle held by each wrapper.
        /// </summary>
        public const Int32 CL_MEM_FLAGS = 0x1101;
        public const Int32 CL_MEM_SIZE = 0x1102;
        public const Int32 CL_MEM_HOST_PTR = 0x1103;
        public const Int32 CL_MEM_MAP_COUNT = 0x1104;
        public const Int32 CL_MEM_REFERENCE_COUNT = 0x1105;
        public const Int32 CL_MEM_CONTEXT = 0x1106;
        public const Int32 CL_MEM_ASSOCIATED_MEMOBJECT = 0x1107;
        public const Int32 CL_MEM_OFFSET = 0x1108;

        // cl_image_info
        public const Int32 CL_IMAGE_FORMAT = 0x1110;
        public const Int32 CL_IMAGE_ELEMENT_SIZE = 0x1111;
        /// <summary>
        /// Row and slice pitch are measured in bytes. They correspond to the rowPitch and
        /// slicePitch arguments taken by OpenCLImage2D and OpenCLImage3D.
        /// </summary>
        public const Int32 CL_IMAGE_ROW_PITCH = 0x1112;
        public const Int32 CL_IMAGE_SLICE_PITCH = 0x1113;
        public const Int32 CL_IMAGE_WIDTH = 0x1114;
        public const Int32 CL_IMAGE_HEIGHT = 0x1115;
        public const Int32 CL_IMAGE_DEPTH = 0x1116;
        public const Int32 CL_IMAGE_ARRAY_SIZE = 0x1117;
        public const Int32 CL_IMAGE_BUFFER = 0x1118;
        public const Int32 CL_IMAGE_NUM_MIP_LEVELS = 0x1119;
        public const Int32 CL_IMAGE_NUM_SAMPLES = 0x111A;

        // cl_addressing_mode
        public const Int32 CL_ADDRESS_NONE = 0x1130;
        /// <summary>
        /// Addressing modes decide what a sampler returns for coordinates outside the image. They
        /// are enumerated values, so only one can be chosen.
        /// </summary>
        public const Int32 CL_ADDRESS_CLAMP_TO_EDGE = 0x1131;
        public const Int32 CL_ADDRESS_CLAMP = 0x1132;
        public const Int32 CL_ADDRESS_REPEAT = 0x1133;
        public const Int32 CL_ADDRESS_MIRRORED_REPEAT = 0x1134;

        // cl_filter_mode
        public const Int32 CL_FILTER_NEAREST = 0x1140;
        /// <summary>
        /// Filter modes are also enumerated: nearest picks one texel, linear blends neighbouring
        /// texels.
        /// </summary>
        public const Int32 CL_FILTER_LINEAR = 0x1141;

        // cl_sampler_info
        public const Int32 CL_SAMPLER_REFERENCE_COUNT = 0x1150;
        public const Int32 CL_SAMPLER_CONTEXT = 0x1151;
        public const Int32 CL_SAMPLER_NORMALIZED_COORDS = 0x1152;
        public const Int32 CL_SAMPLER_ADDRESSING_MODE = 0x1153;
        public const Int32 CL_SAMPLER_FILTER_MODE = 0x1154;

        // cl_map_flags
        public const Int32 CL_MAP_READ = 1 << 0;
        /// <summary>
        /// Map flags are bits. CL_MAP_READ | CL_MAP_WRITE = 3 maps a region for both directions.
        /// </summary>
        public const Int32 CL_MAP_WRITE = 1 << 1;
        public const Int32 CL_MAP_WRITE_INVALIDATE_REGION = 1 << 2;

        // cl_program_info
        public const Int32 CL_PROGRAM_REFERENCE_COUNT = 0x1160;
        /// <summary>
        /// Program query selectors run from 0x1160 to 0x1168.
        /// </summary>
        public const Int32 CL_PROGRAM_CONTEXT = 0x1161;
        public const Int32 CL_PROGRAM_NUM_DEVICES = 0x1162;
        public const Int32 CL_PROGRAM_DEVICES = 0x1163;
        public const Int32 CL_PROGRAM_SOURCE = 0x1164;
        public const Int32 CL_PROGRAM_BINARY_SIZES = 0x1165;
        public const Int32 CL_PROGRAM_BINARIES = 0x1166;
        public const Int32 CL_PROGRAM_NUM_KERNELS = 0x1167;
        public const Int32 CL_PROGRAM_KERNEL_NAMES = 0x1168;

        // cl_program_build_info
        public const Int32 CL_PROGRAM_BUILD_STATUS = 0x1181;
        /// <summary>
        /// Build query selectors start at 0x1181. The value 0x1180 is not declared in this class.
        /// </summary>
        public const Int32 CL_PROGRAM_BUILD_OPTIONS = 0x1182;
        public const Int32 CL_PROGRAM_BUILD_LOG = 0x1183;
        public const Int32 CL_PROGRAM_BINARY_TYPE = 0x1184;

        // cl_program_binary_type
        public const Int32 CL_PROGRAM_BINARY_TYPE_NONE = 0x0;
        /// <summary>
        /// Binary types are bit values (1, 2, 4), with NONE as 0 for a program that has no binary
        /// yet.
        /// </summary>
        public const Int32 CL_PROGRAM_BINARY_TYPE_COMPILED_OBJECT = 0x1;
        public const Int32 CL_PROGRAM_BINARY_TYPE_LIBRARY = 0x2;
        public const Int32 CL_PROGRAM_BINARY_TYPE_EXECUTABLE = 0x4;

        // cl_build_status
        public const Int32 CL_BUILD_SUCCESS = 0;
        /// <summary>
        /// Build status uses 0 for success and negative values otherwise, like the error codes.
        /// However, -1 to -3 here do not mean CL_DEVICE_NOT_FOUND and its neighbours, so compare
        /// against these only after a build-status query.
        /// </summary>
        public const Int32 CL_BUILD_NONE = -1;
        public const Int32 CL_BUILD_ERROR = -2;
        public const Int32 CL_BUILD_IN_PROGRESS = -3;

        // cl_kernel_info
        public const Int32 CL_KERNEL_FUNCTION_NAME = 0x1190;
        /// <summary>
        /// Kernel query selectors run from 0x1190 to 0x1195. The argument query selectors continue
        /// directly after them at 0x1196.
        /// </summary>
        public const Int32 CL_KERNEL_NUM_ARGS = 0x1191;
        public const Int32 CL_KERNEL_REFERENCE_COUNT = 0x1192;
        public const Int32 CL_KERNEL_CONTEXT = 0x1193;
        public const Int32 CL_KERNEL_PROGRAM = 0x1194;
        public const Int32 CL_KERNEL_ATTRIBUTES = 0x1195;

        // cl_kernel_arg_info
        public const Int32 CL_KERNEL_ARG_ADDRESS_QUALIFIER = 0x1196;
        public const Int32 CL_KERNEL_ARG_ACCESS_QUALIFIER = 0x1197;
        public const Int32 CL_KERNEL_ARG_TYPE_NAME = 0x1198;
        public const Int32 CL_KERNEL_ARG_TYPE_QUALIFIER = 0x1199;
        public const Int32 CL_KERNEL_ARG_NAME = 0x119A;

        // cl_kernel_arg_address_qualifier
        public const Int32 CL_KERNEL_ARG_ADDRESS_GLOBAL = 0x119B;
        /// <summary>
        /// Address qualifiers are enumerated values from 0x119B to 0x119E. A kernel argument has
        /// exactly one of them.
        /// </summary>
        public const Int32 CL_KERNEL_ARG_ADDRESS_LOCAL = 0x119C;
        public const Int32 CL_KERNEL_ARG_ADDRESS_CONSTANT = 0x119D;
        public const Int32 CL_KERNEL_ARG_ADDRESS_PRIVATE = 0x119E;

        // cl_kernel_arg_access_qualifier
        public const Int32 CL_KERNEL_ARG_ACCESS_READ_ONLY = 0x11A0;
        /// <summary>
        /// Access qualifiers are enumerated values. NONE is what a non-image argument reports.
        /// </summary>
        public const Int32 CL_KERNEL_ARG_ACCESS_WRITE_ONLY = 0x11A1;
        public const Int32 CL_KERNEL_ARG_ACCESS_READ_WRITE = 0x11A2;
        public const Int32 CL_KERNEL_ARG_ACCESS_NONE = 0x11A3;

        // cl_kernel_arg_type_qualifier
        public const Int32 CL_KERNEL_ARG_TYPE_NONE = 0;
        /// <summary>
        /// Type qualifiers are bits, so an argument declared const restrict reports 1 | 2 = 3, and
        /// one with no qualifier reports CL_KERNEL_ARG_TYPE_NONE (0).
        /// </summary>
        public const Int32 CL_KERNEL_ARG_TYPE_CONST = 1 << 0;
        public const Int32 CL_KERNEL_ARG_TYPE_RESTRICT = 1 << 1;
        public const Int32 CL_KERNEL_ARG_TYPE_VOLATILE = 1 << 2;

        // cl_kernel_work_group_info
        public const Int32 CL_KERNEL_WORK_GROUP_SIZE = 0x11B0;
        /// <summary>
        /// Work-group query selectors are asked per kernel and per device, since the limits they
        /// report depend on both.
        /// </summary>
        public const Int32 CL_KERNEL_COMPILE_WORK_GROUP_SIZE = 0x11B1;
        public const Int32 CL_KERNEL_LOCAL_MEM_SIZE = 0x11B2;
        public const Int32 CL_KERNEL_PREFERRED_WORK_GROUP_SIZE_MULTIPLE = 0x11B3;
        public const Int32 CL_KERNEL_PRIVATE_MEM_SIZE = 0x11B4;
        public const Int32 CL_KERNEL_GLOBAL_WORK_SIZE = 0x11B5;

        // cl_event_info
        public const Int32 CL_EVENT_COMMAND_QUEUE = 0x11D0;
        /// <summary>
        /// Event query selectors. CL_EVENT_COMMAND_EXECUTION_STATUS answers with one of the
        /// execution status values declared further down.
        /// </summary>
        public const Int32 CL_EVENT_COMMAND_TYPE = 0x11D1;
        public const Int32 CL_EVENT_REFERENCE_COUNT = 0x11D2;
        public const Int32 CL_EVENT_COMMAND_EXECUTION_STATUS = 0x11D3;
        public const Int32 CL_EVENT_CONTEXT = 0x11D4;

        // cl_command_type
        public const Int32 CL_COMMAND_NDRANGE_KERNEL = 0x11F0;
        /// <summary>
        /// Command-type values identify which kind of enqueued operation an event belongs to. They
        /// run consecutively from 0x11F0 to 0x1208.
        /// </summary>
        public const Int32 CL_COMMAND_TASK = 0x11F1;
        public const Int32 CL_COMMAND_NATIVE_KERNEL = 0x11F2;
        public const Int32 CL_COMMAND_READ_BUFFER = 0x11F3;
        public const Int32 CL_COMMAND_WRITE_BUFFER = 0x11F4;
        public const Int32 CL_COMMAND_COPY_BUFFER = 0x11F5;
        public const Int32 CL_COMMAND_READ_IMAGE = 0x11F6;
        public const Int32 CL_COMMAND_WRITE_IMAGE = 0x11F7;
        public const Int32 CL_COMMAND_COPY_IMAGE = 0x11F8;
        public const Int32 CL_COMMAND_COPY_IMAGE_TO_BUFFER = 0x11F9;
        public const Int32 CL_COMMAND_COPY_BUFFER_TO_IMAGE = 0x11FA;
        public const Int32 CL_COMMAND_MAP_BUFFER = 0x11FB;
        public const Int32 CL_COMMAND_MAP_IMAGE = 0x11FC;
        public const Int32 CL_COMMAND_UNMAP_MEM_OBJECT = 0x11FD;
        public const Int32 CL_COMMAND_MARKER = 0x11FE;
        public const Int32 CL_COMMAND_ACQUIRE_GL_OBJECTS = 0x11FF;
        public const Int32 CL_COMMAND_RELEASE_GL_OBJECTS = 0x1200;
        public const Int32 CL_COMMAND_READ_BUFFER_RECT = 0x1201;
        public const Int32 CL_COMMAND_WRITE_BUFFER_RECT = 0x1202;
        public const Int32 CL_COMMAND_COPY_BUFFER_RECT = 0x1203;
        public const Int32 CL_COMMAND_USER = 0x1204;
        public const Int32 CL_COMMAND_BARRIER = 0x1205;
        public const Int32 CL_COMMAND_MIGRATE_MEM_OBJECTS = 0x1206;
        public const Int32 CL_COMMAND_FILL_BUFFER = 0x1207;
        public const Int32 CL_COMMAND_FILL_IMAGE = 0x1208;

        // command execution status
        public const Int32 CL_COMPLETE = 0x0;
        /// <summary>
        /// Execution status counts down as a command advances: queued 3, submitted 2, running 1,
        /// complete 0. A negative status reported for an event is one of the error codes above.
        /// </summary>
        public const Int32 CL_RUNNING = 0x1;
        public const Int32 CL_SUBMITTED = 0x2;
        public const Int32 CL_QUEUED = 0x3;

        // cl_buffer_create_type
        public const Int32 CL_BUFFER_CREATE_TYPE_REGION = 0x1220;

        // cl_profiling_info
        public const Int32 CL_PROFILING_COMMAND_QUEUED = 0x1280;
        /// <summary>
        /// Profiling timestamps are in nanoseconds and follow the order queued, submitted, started,
        /// ended. Run time is END minus START; for example, 1,500,000 - 1,000,000 = 500,000 ns,
        /// which is 0.5 ms. They are only available on a queue created with
        /// CL_QUEUE_PROFILING_ENABLE; otherwise CL_PROFILING_INFO_NOT_AVAILABLE comes back.
        /// </summary>
        public const Int32 CL_PROFILING_COMMAND_SUBMIT = 0x1281;
        public const Int32 CL_PROFILING_COMMAND_START = 0x1282;
        public const Int32 CL_PROFILING_COMMAND_END = 0x1283;

    }
#endregion

#region -> Types
    // ======================================================================
    // Vector value types used for OpenCL kernel arguments.
    // ======================================================================

    internal struct cl_half2 {
        /// <summary>
        /// The elements live in a separate heap array referenced by s, and the struct holds only
        /// that reference. Copying a cl_half2 therefore copies the reference, and both copies see
        /// and change the same two elements.
        /// </summary>
        internal ushort[] s;
        /// <summary>
        /// An explicit parameterless struct constructor runs only for new cl_half2().
        /// default(cl_half2), an unassigned field of this type, or an element of a new cl_half2[]
        /// all leave s null, so code that reads s must be given a constructed value.
        /// </summary>
        public cl_half2() {
            s = new ushort[2];
        }
    }

    /// <summary>
    /// Half-precision elements are held as raw 16-bit patterns in ushort, the same storage as
    /// cl_ushort4. Nothing here converts them to or from float.
    /// </summary>
    internal struct cl_half4 {
        internal ushort[] s;
        public cl_half4() {
            s = new ushort[4];
        }
    }

    internal struct cl_half8 {
        internal ushort[] s;
        public cl_half8() {
            s = new ushort[8];
        }
    }

    /// <summary>
    /// The array length fixes the vector width, here 16 elements indexed 0 to 15. s is an
    /// assignable field, so the width stays 16 only while no code replaces the array.
    /// </summary>
    internal struct cl_half16 {
        internal ushort[] s;
        public cl_half16() {
            s = new ushort[16];
        }
    }

    /// <summary>
    /// OpenCL char is signed 8-bit, so it maps to sbyte with a range of -128 to 127. The cl_uchar
    /// types below use byte for 0 to 255.
    /// </summary>
    internal struct cl_char2 {
        internal sbyte[] s;
        public cl_char2() {
            s = new sbyte[2];
        }
    }

    internal struct cl_char4 {
        internal sbyte[] s;
        public cl_char4() {
            s = new sbyte[4];
        }
    }

    internal struct cl_char8 {
        internal sbyte[] s;
        public cl_char8() {
            s = new sbyte[8];
        }
    }

    internal struct cl_char16 {
        internal sbyte[] s;
        public cl_char16() {
            s = new sbyte[16];
        }
    }

    /// <summary>
    /// Unsigned 8-bit lanes, stored as byte.
    /// </summary>
    internal struct cl_uchar2 {
        internal byte[] s;
        public cl_uchar2() {
            s = new byte[2];
        }
    }

    internal struct cl_uchar4 {
        internal byte[] s;
        public cl_uchar4() {
            s = new byte[4];
        }
    }

    internal struct cl_uchar8 {
        internal byte[] s;
        public cl_uchar8() {
            s = new byte[8];
        }
    }

    internal struct cl_uchar16 {
        internal byte[] s;
        public cl_uchar16() {
            s = new byte[16];
        }
    }

    /// <summary>
    /// Signed 16-bit lanes, stored as short with a range of -32768 to 32767.
    /// </summary>
    internal struct cl_short2 {
        internal short[] s;
        public cl_short2() {
            s = new short[2];
        }
    }

    internal struct cl_short4 {
        internal short[] s;
        public cl_short4() {
            s = new short[4];
        }
    }

    internal struct cl_short8 {
        internal short[] s;
        public cl_short8() {
            s = new short[8];
        }
    }

    internal struct cl_short16 {
        internal short[] s;
        public cl_short16() {
            s = new short[16];
        }
    }

    /// <summary>
    /// These use the same ushort storage as the cl_half types but hold plain unsigned integers from
    /// 0 to 65535.
    /// </summary>
    internal struct cl_ushort2 {
        internal ushort[] s;
        public cl_ushort2() {
            s = new ushort[2];
        }
    }

    internal struct cl_ushort4 {
        internal ushort[] s;
        public cl_ushort4() {
            s = new ushort[4];
        }
    }

    internal struct cl_ushort8 {
        internal ushort[] s;
        public cl_ushort8() {
            s = new ushort[8];
        }
    }

    internal struct cl_ushort16 {
        internal ushort[] s;
        public cl_ushort16() {
            s = new ushort[16];
        }
    }

    /// <summary>
    /// Signed 32-bit lanes, stored as int.
    /// </summary>
    internal struct cl_int2 {
        internal int[] s;
        public cl_int2() {
            s = new int[2];
        }
    }

    internal struct cl_int4 {
        internal int[] s;
        public cl_int4() {
            s = new int[4];
        }
    }

    internal struct cl_int8 {
        internal int[] s;
        public cl_int8() {
            s = new int[8];
        }
    }

    internal struct cl_int16 {
        internal int[] s;
        public cl_int16() {
            s = new int[16];
        }
    }

    /// <summary>
    /// Unsigned 32-bit lanes. this.s and s name the same field here, so the qualifier changes
    /// nothing.
    /// </summary>
    internal struct cl_uint2 {
        internal uint[] s;
        public cl_uint2() {
            this.s = new uint[2];
        }
    }

    internal struct cl_uint4 {
        internal uint[] s;
        public cl_uint4() {
            s = new uint[4];
        }
    }

    internal struct cl_uint8 {
        internal uint[] s;
        public cl_uint8() {
            s = new uint[8];
        }
    }

    internal struct cl_uint16 {
        internal uint[] s;
        public cl_uint16() {
            s = new uint[16];
        }
    }

    /// <summary>
    /// Signed 64-bit lanes, stored as long.
    /// </summary>
    internal struct cl_long2 {
        internal long[] s;
        public cl_long2() {
            s = new long[2];
        }
    }

    internal struct cl_long4 {
        internal long[] s;
        public cl_long4() {
            s = new long[4];
        }
    }

    internal struct cl_long8 {
        internal long[] s;
        public cl_long8() {
            s = new long[8];
        }
    }

    internal struct cl_long16 {
        internal long[] s;
        public cl_long16() {
            s = new long[16];
        }
    }

    /// <summary>
    /// Unsigned 64-bit lanes, stored as ulong.
    /// </summary>
    internal struct cl_ulong2 {
        internal ulong[] s;
        public cl_ulong2() {
            s = new ulong[2];
        }
    }

    internal struct cl_ulong4 {
        internal ulong[] s;
        public cl_ulong4() {
            s = new ulong[4];
        }
    }

    internal struct cl_ulong8 {
        internal ulong[] s;
        public cl_ulong8() {
            s = new ulong[8];
        }
    }

    internal struct cl_ulong16 {
        internal ulong[] s;
        public cl_ulong16() {
            s = new ulong[16];
        }
    }

    /// <summary>
    /// 32-bit IEEE float lanes.
    /// </summary>
    internal struct cl_float2 {
        internal float[] s;
        public cl_float2() {
            s = new float[2];
        }
    }

    internal struct cl_float4 {
        internal float[] s;
        public cl_float4() {
            s = new float[4];
        }
    }

    internal struct cl_float8 {
        internal float[] s;
        public cl_float8() {
            s = new float[8];
        }
    }

    internal struct cl_float16 {
        internal float[] s;
        public cl_float16() {
            s = new float[16];
        }
    }

    /// <summary>
    /// 64-bit double lanes. Whether a device handles doubles, and how, is read through
    /// CL_DEVICE_DOUBLE_FP_CONFIG.
    /// </summary>
    internal struct cl_double2 {
        internal double[] s;
        public cl_double2() {
            s = new double[2];
        }
    }

    internal struct cl_double4 {
        internal double[] s;
        public cl_double4() {
            s = new double[4];
        }
    }

    internal struct cl_double8 {
        internal double[] s;
        public cl_double8() {
            s = new double[8];
        }
    }

    /// <summary>
    /// Like every struct above, a new cl_double16() allocates its 16-element array on construction,
    /// so creating many of them creates as many separate arrays.
    /// </summary>
    internal struct cl_double16 {
        internal double[] s;
        public cl_double16() {
            s = new double[16];
        }
    }
    #region -> Values

    #region -> CL_VALUE_STRUCTs for our OpenCL bindings

    // ===========================================================================
    // Class defintion for our OpenCL image Buffers (Auto release of Buffer added)
    internal class OpenCLImage : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        /// <summary>
        /// Native memory-object handle returned by the create call. The wrapper releases it once in
        /// doDestroy, so other code must not release it separately.
        /// </summary>
        internal IntPtr Image;
        /// <summary>
        /// Managed copy of the format read from imageFormatPtr during construction. The native call
        /// receives the pointer, not this copy, so changing this field later has no effect on the
        /// native image.
        /// </summary>
        private maA imageFormat;
        /// <summary>
        /// Managed copy of the descriptor read from imageDescPtr. As with the format, the runtime
        /// reads the original pointer, not this field.
        /// </summary>
        private Gap imageDesc;
        /// <summary>
        /// Both pointers must reference valid structures when the constructor runs, because they
        /// are read twice here: once into the fields and again by clCreateImage. hostPtr is passed
        /// to the runtime unchanged, and how it is used depends on the host-pointer bits in
        /// memoryFlags. The status is left in the shared oclError, and this constructor does not
        /// test it.
        /// </summary>
        public OpenCLImage(
        IntPtr context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag memoryFlags, IntPtr imageFormatPtr, IntPtr imageDescPtr, IntPtr hostPtr) {
            // ===========================================================================
            // Set flags for OpenCL memory allocation
            ulong flags = 0;
            // Each enum bit is tested separately and OR-ed into the mask; Convert.ToInt32 supplies
            // the enum's numeric value. For example, memoryFlags 4 | 32 = 36 gives
            // CL_MEM_READ_ONLY | CL_MEM_COPY_HOST_PTR = 36, the same number, because the first six
            // bits line up one-to-one.
            if ((Convert.ToInt32(memoryFlags) & 1) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_WRITE;
            }
            if ((Convert.ToInt32(memoryFlags) & 2) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 4) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 8) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_USE_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 16) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_ALLOC_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 32) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_COPY_HOST_PTR;
            }
            // From bit 64 upward the positions shift by one: enum 64 sets CL_MEM_HOST_WRITE_ONLY
            // (128), 128 sets HOST_READ_ONLY (256), and 256 sets HOST_NO_ACCESS (512). So an enum
            // value of 2 | 64 = 66 becomes 2 | 128 = 130. Enum bits above 256 are not tested and
            // are dropped.
            if ((Convert.ToInt32(memoryFlags) & 64) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 128) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 256) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_NO_ACCESS;
            }

            // ===========================================================================
            // Read image_format structure
            this.imageFormat = (maA)System.Runtime.InteropServices.Marshal.PtrToStructure(imageFormatPtr, typeof(maA));

            // ===========================================================================
            // Read image_desc structure
            this.imageDesc = (Gap)System.Runtime.InteropServices.Marshal.PtrToStructure(imageDescPtr, typeof(Gap));

            // ===========================================================================
            // Create image object
            this.Image = LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage(context, ((ulong)(flags)), imageFormatPtr, imageDescPtr, hostPtr, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        // Destroy is called from Dispose method from base class DRAROVEL_ObjectDisposable
        protected internal override void doDestroy() {
            // ===========================================================================
            // Release the image object
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(this.Image);
            // The native object is released first, and its status replaces whatever the create
            // call left in oclError. Only then does the base class finish its own disposal.
            base.doDestroy();
        }
    }


    // ===========================================================================
    // Class defintion for our OpenCL image 2D Buffers (Auto release of Buffer
    // added)
    internal class OpenCLImage2D : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        /// <summary>
        /// Native handle from clCreateImage2D. It is owned and released by this wrapper in the same
        /// way as in OpenCLImage.
        /// </summary>
        internal IntPtr Image;
        private maA imageFormat;
        /// <summary>
        /// Width, height and row pitch are kept as given and cast to nint for the native call. In
        /// the default unchecked context, a value above nint.MaxValue would become negative in that
        /// cast.
        /// </summary>
        private nuint imageWidth;
        private nuint imageHeight;
        /// <summary>
        /// Row pitch is in bytes. A row pitch of 0 lets the runtime compute it as width times pixel
        /// size; for example, 640 pixels of 4-byte RGBA give 2560.
        /// </summary>
        private nuint imageRowPitch;
        /// <summary>
        /// Uses the same flag translation as OpenCLImage, but takes the size from explicit width,
        /// height and row pitch arguments instead of a descriptor, and creates the image through
        /// clCreateImage2D.
        /// </summary>
        public OpenCLImage2D(
        IntPtr context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag memoryFlags, IntPtr imageFormatPtr, nuint width, nuint height, nuint rowPitch, IntPtr hostPtr) {
            // ===========================================================================
            // Set flags for OpenCL memory allocation
            ulong flags = 0;
            // Bits 1 to 32 copy across unchanged, and bits 64, 128 and 256 map to 128, 256 and
            // 512, exactly as in OpenCLImage. Any change to this mapping has to be made in all
            // three constructors to keep them consistent.
            if ((Convert.ToInt32(memoryFlags) & 1) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_WRITE;
            }
            if ((Convert.ToInt32(memoryFlags) & 2) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 4) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 8) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_USE_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 16) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_ALLOC_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 32) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_COPY_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 64) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 128) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 256) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_NO_ACCESS;
            }

            // ===========================================================================
            // Read image_format structure
            this.imageFormat = (maA)System.Runtime.InteropServices.Marshal.PtrToStructure(imageFormatPtr, typeof(maA));
            // The sizes are stored before the create call because that call reads them back from
            // these fields rather than from the arguments.
            this.imageWidth = width;
            this.imageHeight = height;
            this.imageRowPitch = rowPitch;

            // ===========================================================================
            // Create image object
            this.Image = LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage2D(context, ((ulong)(flags)), imageFormatPtr, (nint)this.imageWidth, (nint)this.imageHeight, (nint)this.imageRowPitch, hostPtr, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        // Destroy is called from Dispose method from base class DRAROVEL_ObjectDisposable
        protected internal override void doDestroy() {
            // ===========================================================================
            // Release the image object
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(this.Image);
            // The native image is released before the base cleanup, and the release status
            // overwrites the shared oclError.
            base.doDestroy();
        }
    }


    // ===========================================================================
    // Class defintion for our OpenCL image 3D Buffers (Auto release of Buffer
    // added)
    internal class OpenCLImage3D : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        /// <summary>
        /// Native handle from clCreateImage3D, owned and released by this wrapper.
        /// </summary>
        internal IntPtr Image;
        private maA imageFormat;
        private nuint imageWidth;
        private nuint imageHeight;
        /// <summary>
        /// Depth is the number of 2D slices. It is cast to nint with the same wrap-around behaviour
        /// as width and height.
        /// </summary>
        private nuint imageDepth;
        private nuint imageRowPitch;
        /// <summary>
        /// Slice pitch is the byte size of one 2D slice. A value of 0 lets the runtime use row
        /// pitch times height; for example, 2560 * 480 = 1,228,800 bytes.
        /// </summary>
        private nuint imageSlicePitch;
        /// <summary>
        /// Same pattern as OpenCLImage2D, with depth and slice pitch added, creating the image
        /// through clCreateImage3D.
        /// </summary>
        public OpenCLImage3D(
        IntPtr context, LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag memoryFlags, IntPtr imageFormatPtr, nuint width, nuint height, nuint depth, nuint rowPitch, nuint slicePitch, IntPtr hostPtr) {
            // ===========================================================================
            // Set flags for OpenCL memory allocation
            ulong flags = 0;
            // Uses the same nine-bit translation as the other two constructors: the low six bits
            // copy across, and the top three move up by one position.
            if ((Convert.ToInt32(memoryFlags) & 1) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_WRITE;
            }
            if ((Convert.ToInt32(memoryFlags) & 2) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 4) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 8) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_USE_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 16) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_ALLOC_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 32) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_COPY_HOST_PTR;
            }
            if ((Convert.ToInt32(memoryFlags) & 64) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_WRITE_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 128) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_READ_ONLY;
            }
            if ((Convert.ToInt32(memoryFlags) & 256) != 0) {
              flags = flags | OpenCLConstants.CL_MEM_HOST_NO_ACCESS;
            }

            // ===========================================================================
            // Read image_format structure
            this.imageFormat = (maA)System.Runtime.InteropServices.Marshal.PtrToStructure(imageFormatPtr, typeof(maA));
            // All five size values are stored before the create call, which reads them from these
            // fields.
            this.imageWidth = width;
            this.imageHeight = height;
            this.imageDepth = depth;
            this.imageRowPitch = rowPitch;
            this.imageSlicePitch = slicePitch;

            // ===========================================================================
            // Create image object
            this.Image = LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage3D(context, ((ulong)(flags)), imageFormatPtr, (nint)this.imageWidth, (nint)this.imageHeight, (nint)this.imageDepth, (nint)this.imageRowPitch, (nint)this.imageSlicePitch, hostPtr, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        // Destroy is called from Dispose method from base class DRAROVEL_ObjectDisposable
        protected internal override void doDestroy() {
            // ===========================================================================
            // Release the image object
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(this.Image);
            // The handle is released first and its status replaces the shared oclError. The base
            // class disposal runs afterwards.
            base.doDestroy();
        }
    }

    #endregion

    #endregion
#endregion
}
