/*
 * Collects OpenCL status codes, query identifiers and bit flags as compile-time integer constants,
 * and declares small structs that each wrap one array of a fixed element type and a length of 2,
 * 4, 8 or 16. The constants have no behaviour of their own. Because they are declared const, their
 * values are copied into each calling site at compile time, so callers in other assemblies see a
 * changed value only after they are recompiled. The vector structs hold nothing but a reference to
 * their array, which their parameterless constructors allocate and never check or resize
 * afterwards.
 */
namespace Internal
{
    #region OpenCLConstants (Unit internal6)
    /// <summary>
    /// Every member is const int except CL_DEVICE_TYPE_ALL. Each name is an OpenCL API identifier,
    /// and this class only gives it a C# home.
    /// </summary>
    internal class OpenCLConstants
    {
        /// <summary>
        /// Status codes: zero is success and every listed error is negative. They run from -1 to
        /// -19 and then from -30 to -68, so result &lt; 0 catches any of them, while result ==
        /// CL_SUCCESS tests for success alone.
        /// </summary>
        public const int CL_SUCCESS = 0;
        public const int CL_DEVICE_NOT_FOUND = -1;
        public const int CL_DEVICE_NOT_AVAILABLE = -2;
        public const int CL_COMPILER_NOT_AVAILABLE = -3;
        public const int CL_MEM_OBJECT_ALLOCATION_FAILURE = -4;
        public const int CL_OUT_OF_RESOURCES = -5;
        public const int CL_OUT_OF_HOST_MEMORY = -6;
        public const int CL_PROFILING_INFO_NOT_AVAILABLE = -7;
        public const int CL_MEM_COPY_OVERLAP = -8;
        public const int CL_IMAGE_FORMAT_MISMATCH = -9;
        public const int CL_IMAGE_FORMAT_NOT_SUPPORTED = -10;
        public const int CL_BUILD_PROGRAM_FAILURE = -11;
        public const int CL_MAP_FAILURE = -12;
        public const int CL_MISALIGNED_SUB_BUFFER_OFFSET = -13;
        public const int CL_EXEC_STATUS_ERROR_FOR_EVENTS_IN_WAIT_LIST = -14;
        public const int CL_COMPILE_PROGRAM_FAILURE = -15;
        public const int CL_LINKER_NOT_AVAILABLE = -16;
        public const int CL_LINK_PROGRAM_FAILURE = -17;
        public const int CL_DEVICE_PARTITION_FAILED = -18;
        public const int CL_KERNEL_ARG_INFO_NOT_AVAILABLE = -19;
        /// <summary>
        /// The invalid-argument family starts at -30 and each later name is one lower; e.g.
        /// CL_INVALID_CONTEXT is -30 - 4 = -34.
        /// </summary>
        public const int CL_INVALID_VALUE = -30;
        public const int CL_INVALID_DEVICE_TYPE = -31;
        public const int CL_INVALID_PLATFORM = -32;
        public const int CL_INVALID_DEVICE = -33;
        public const int CL_INVALID_CONTEXT = -34;
        public const int CL_INVALID_QUEUE_PROPERTIES = -35;
        public const int CL_INVALID_COMMAND_QUEUE = -36;
        public const int CL_INVALID_HOST_PTR = -37;
        public const int CL_INVALID_MEM_OBJECT = -38;
        public const int CL_INVALID_IMAGE_FORMAT_DESCRIPTOR = -39;
        public const int CL_INVALID_IMAGE_SIZE = -40;
        public const int CL_INVALID_SAMPLER = -41;
        public const int CL_INVALID_BINARY = -42;
        public const int CL_INVALID_BUILD_OPTIONS = -43;
        public const int CL_INVALID_PROGRAM = -44;
        public const int CL_INVALID_PROGRAM_EXECUTABLE = -45;
        public const int CL_INVALID_KERNEL_NAME = -46;
        public const int CL_INVALID_KERNEL_DEFINITION = -47;
        public const int CL_INVALID_KERNEL = -48;
        public const int CL_INVALID_ARG_INDEX = -49;
        public const int CL_INVALID_ARG_VALUE = -50;
        public const int CL_INVALID_ARG_SIZE = -51;
        public const int CL_INVALID_KERNEL_ARGS = -52;
        public const int CL_INVALID_WORK_DIMENSION = -53;
        public const int CL_INVALID_WORK_GROUP_SIZE = -54;
        public const int CL_INVALID_WORK_ITEM_SIZE = -55;
        public const int CL_INVALID_GLOBAL_OFFSET = -56;
        public const int CL_INVALID_EVENT_WAIT_LIST = -57;
        public const int CL_INVALID_EVENT = -58;
        public const int CL_INVALID_OPERATION = -59;
        public const int CL_INVALID_GL_OBJECT = -60;
        public const int CL_INVALID_BUFFER_SIZE = -61;
        public const int CL_INVALID_MIP_LEVEL = -62;
        public const int CL_INVALID_GLOBAL_WORK_SIZE = -63;
        public const int CL_INVALID_PROPERTY = -64;
        public const int CL_INVALID_IMAGE_DESCRIPTOR = -65;
        public const int CL_INVALID_COMPILER_OPTIONS = -66;
        public const int CL_INVALID_LINKER_OPTIONS = -67;
        public const int CL_INVALID_DEVICE_PARTITION_COUNT = -68;
        /// <summary>
        /// All three version names equal 1, so they work only as present-or-absent markers. For
        /// example, CL_VERSION_1_2 &gt; CL_VERSION_1_0 is false.
        /// </summary>
        public const int CL_VERSION_1_0 = 1;
        public const int CL_VERSION_1_1 = 1;
        public const int CL_VERSION_1_2 = 1;
        /// <summary>
        /// The boolean pair and the blocking pair both use 0 and 1, so CL_BLOCKING and CL_TRUE are
        /// the same integer.
        /// </summary>
        public const int CL_FALSE = 0;
        public const int CL_TRUE = 1;
        public const int CL_BLOCKING = 1;
        public const int CL_NON_BLOCKING = 0;
        /// <summary>
        /// Platform query identifiers run consecutively from 2304, which is 0x0900 in hexadecimal;
        /// CL_PLATFORM_EXTENSIONS is 2304 + 4 = 2308.
        /// </summary>
        public const int CL_PLATFORM_PROFILE = 2304;
        public const int CL_PLATFORM_VERSION = 2305;
        public const int CL_PLATFORM_NAME = 2306;
        public const int CL_PLATFORM_VENDOR = 2307;
        public const int CL_PLATFORM_EXTENSIONS = 2308;
        /// <summary>
        /// Device types are single-bit values 1, 2, 4, 8 and 16, so several can be OR-combined into
        /// one mask; e.g. CL_DEVICE_TYPE_CPU | CL_DEVICE_TYPE_GPU is 6.
        /// </summary>
        public const int CL_DEVICE_TYPE_DEFAULT = 1;
        public const int CL_DEVICE_TYPE_CPU = 2;
        public const int CL_DEVICE_TYPE_GPU = 4;
        public const int CL_DEVICE_TYPE_ACCELERATOR = 8;
        public const int CL_DEVICE_TYPE_CUSTOM = 16;
        /// <summary>
        /// All 32 bits are set. It is declared uint because 4294967295 exceeds int.MaxValue
        /// (2147483647), so OR-ing it with the int device-type flags promotes the expression to
        /// long unless one side is cast.
        /// </summary>
        public const uint CL_DEVICE_TYPE_ALL = 4294967295u;
        /// <summary>
        /// Device query identifiers start at 4096 (0x1000) and rise by one per name; e.g.
        /// CL_DEVICE_MAX_WORK_GROUP_SIZE is 4096 + 4 = 4100.
        /// </summary>
        public const int CL_DEVICE_TYPE = 4096;
        public const int CL_DEVICE_VENDOR_ID = 4097;
        public const int CL_DEVICE_MAX_COMPUTE_UNITS = 4098;
        public const int CL_DEVICE_MAX_WORK_ITEM_DIMENSIONS = 4099;
        public const int CL_DEVICE_MAX_WORK_GROUP_SIZE = 4100;
        public const int CL_DEVICE_MAX_WORK_ITEM_SIZES = 4101;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_CHAR = 4102;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_SHORT = 4103;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_INT = 4104;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_LONG = 4105;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_FLOAT = 4106;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_DOUBLE = 4107;
        public const int CL_DEVICE_MAX_CLOCK_FREQUENCY = 4108;
        public const int CL_DEVICE_ADDRESS_BITS = 4109;
        public const int CL_DEVICE_MAX_READ_IMAGE_ARGS = 4110;
        public const int CL_DEVICE_MAX_WRITE_IMAGE_ARGS = 4111;
        public const int CL_DEVICE_MAX_MEM_ALLOC_SIZE = 4112;
        public const int CL_DEVICE_IMAGE2D_MAX_WIDTH = 4113;
        public const int CL_DEVICE_IMAGE2D_MAX_HEIGHT = 4114;
        public const int CL_DEVICE_IMAGE3D_MAX_WIDTH = 4115;
        public const int CL_DEVICE_IMAGE3D_MAX_HEIGHT = 4116;
        public const int CL_DEVICE_IMAGE3D_MAX_DEPTH = 4117;
        public const int CL_DEVICE_IMAGE_SUPPORT = 4118;
        public const int CL_DEVICE_MAX_PARAMETER_SIZE = 4119;
        public const int CL_DEVICE_MAX_SAMPLERS = 4120;
        public const int CL_DEVICE_MEM_BASE_ADDR_ALIGN = 4121;
        public const int CL_DEVICE_MIN_DATA_TYPE_ALIGN_SIZE = 4122;
        public const int CL_DEVICE_SINGLE_FP_CONFIG = 4123;
        public const int CL_DEVICE_GLOBAL_MEM_CACHE_TYPE = 4124;
        public const int CL_DEVICE_GLOBAL_MEM_CACHELINE_SIZE = 4125;
        public const int CL_DEVICE_GLOBAL_MEM_CACHE_SIZE = 4126;
        public const int CL_DEVICE_GLOBAL_MEM_SIZE = 4127;
        public const int CL_DEVICE_MAX_CONSTANT_BUFFER_SIZE = 4128;
        public const int CL_DEVICE_MAX_CONSTANT_ARGS = 4129;
        public const int CL_DEVICE_LOCAL_MEM_TYPE = 4130;
        public const int CL_DEVICE_LOCAL_MEM_SIZE = 4131;
        public const int CL_DEVICE_ERROR_CORRECTION_SUPPORT = 4132;
        public const int CL_DEVICE_PROFILING_TIMER_RESOLUTION = 4133;
        public const int CL_DEVICE_ENDIAN_LITTLE = 4134;
        public const int CL_DEVICE_AVAILABLE = 4135;
        public const int CL_DEVICE_COMPILER_AVAILABLE = 4136;
        public const int CL_DEVICE_EXECUTION_CAPABILITIES = 4137;
        public const int CL_DEVICE_QUEUE_PROPERTIES = 4138;
        public const int CL_DEVICE_NAME = 4139;
        public const int CL_DEVICE_VENDOR = 4140;
        public const int CL_DRIVER_VERSION = 4141;
        public const int CL_DEVICE_PROFILE = 4142;
        public const int CL_DEVICE_VERSION = 4143;
        public const int CL_DEVICE_EXTENSIONS = 4144;
        public const int CL_DEVICE_PLATFORM = 4145;
        public const int CL_DEVICE_DOUBLE_FP_CONFIG = 4146;
        public const int CL_DEVICE_PREFERRED_VECTOR_WIDTH_HALF = 4148;
        public const int CL_DEVICE_HOST_UNIFIED_MEMORY = 4149;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_CHAR = 4150;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_SHORT = 4151;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_INT = 4152;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_LONG = 4153;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_FLOAT = 4154;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_DOUBLE = 4155;
        public const int CL_DEVICE_NATIVE_VECTOR_WIDTH_HALF = 4156;
        public const int CL_DEVICE_OPENCL_C_VERSION = 4157;
        public const int CL_DEVICE_LINKER_AVAILABLE = 4158;
        public const int CL_DEVICE_BUILT_IN_KERNELS = 4159;
        public const int CL_DEVICE_IMAGE_MAX_BUFFER_SIZE = 4160;
        public const int CL_DEVICE_IMAGE_MAX_ARRAY_SIZE = 4161;
        public const int CL_DEVICE_PARENT_DEVICE = 4162;
        public const int CL_DEVICE_PARTITION_MAX_SUB_DEVICES = 4163;
        public const int CL_DEVICE_PARTITION_PROPERTIES = 4164;
        public const int CL_DEVICE_PARTITION_AFFINITY_DOMAIN = 4165;
        public const int CL_DEVICE_PARTITION_TYPE = 4166;
        public const int CL_DEVICE_REFERENCE_COUNT = 4167;
        public const int CL_DEVICE_PREFERRED_INTEROP_USER_SYNC = 4168;
        public const int CL_DEVICE_PRINTF_BUFFER_SIZE = 4169;
        /// <summary>
        /// Floating-point capability values are one bit each, from 1 to 128, and a combined value
        /// is tested bit by bit. For example, 36 holds CL_FP_ROUND_TO_NEAREST (4) and CL_FP_FMA
        /// (32).
        /// </summary>
        public const int CL_FP_DENORM = 1;
        public const int CL_FP_INF_NAN = 2;
        public const int CL_FP_ROUND_TO_NEAREST = 4;
        public const int CL_FP_ROUND_TO_ZERO = 8;
        public const int CL_FP_ROUND_TO_INF = 16;
        public const int CL_FP_FMA = 32;
        public const int CL_FP_SOFT_FLOAT = 64;
        public const int CL_FP_CORRECTLY_ROUNDED_DIVIDE_SQRT = 128;
        /// <summary>
        /// Small values repeat across groups: CL_READ_ONLY_CACHE, CL_LOCAL and CL_EXEC_KERNEL all
        /// equal 1. A raw integer therefore has a meaning only together with the query that
        /// produced it.
        /// </summary>
        public const int CL_NONE = 0;
        public const int CL_READ_ONLY_CACHE = 1;
        public const int CL_READ_WRITE_CACHE = 2;
        public const int CL_LOCAL = 1;
        public const int CL_GLOBAL = 2;
        public const int CL_EXEC_KERNEL = 1;
        public const int CL_EXEC_NATIVE_KERNEL = 2;
        /// <summary>
        /// Queue property bits combine, so 1 | 2 = 3 enables both out-of-order execution and
        /// profiling.
        /// </summary>
        public const int CL_QUEUE_OUT_OF_ORDER_EXEC_MODE_ENABLE = 1;
        public const int CL_QUEUE_PROFILING_ENABLE = 2;
        /// <summary>
        /// Context query identifiers start at 4224 (0x1080), and the partition names after them
        /// continue the same run from 4230.
        /// </summary>
        public const int CL_CONTEXT_REFERENCE_COUNT = 4224;
        public const int CL_CONTEXT_DEVICES = 4225;
        public const int CL_CONTEXT_PROPERTIES = 4226;
        public const int CL_CONTEXT_NUM_DEVICES = 4227;
        public const int CL_CONTEXT_PLATFORM = 4228;
        public const int CL_CONTEXT_INTEROP_USER_SYNC = 4229;
        public const int CL_DEVICE_PARTITION_EQUALLY = 4230;
        public const int CL_DEVICE_PARTITION_BY_COUNTS = 4231;
        /// <summary>
        /// Zero ends a list of partition counts, so a count of zero cannot appear inside such a
        /// list.
        /// </summary>
        public const int CL_DEVICE_PARTITION_BY_COUNTS_LIST_END = 0;
        public const int CL_DEVICE_PARTITION_BY_AFFINITY_DOMAIN = 4232;
        /// <summary>
        /// Affinity-domain bits run from 1 to 32, one per level, and can be OR-combined.
        /// </summary>
        public const int CL_DEVICE_AFFINITY_DOMAIN_NUMA = 1;
        public const int CL_DEVICE_AFFINITY_DOMAIN_L4_CACHE = 2;
        public const int CL_DEVICE_AFFINITY_DOMAIN_L3_CACHE = 4;
        public const int CL_DEVICE_AFFINITY_DOMAIN_L2_CACHE = 8;
        public const int CL_DEVICE_AFFINITY_DOMAIN_L1_CACHE = 16;
        public const int CL_DEVICE_AFFINITY_DOMAIN_NEXT_PARTITIONABLE = 32;
        public const int CL_QUEUE_CONTEXT = 4240;
        public const int CL_QUEUE_DEVICE = 4241;
        public const int CL_QUEUE_REFERENCE_COUNT = 4242;
        public const int CL_QUEUE_PROPERTIES = 4243;
        /// <summary>
        /// Memory flags are single bits that combine; e.g. CL_MEM_READ_ONLY | CL_MEM_COPY_HOST_PTR
        /// is 4 + 32 = 36. The host-access flags continue at 128, 256 and 512.
        /// </summary>
        public const int CL_MEM_READ_WRITE = 1;
        public const int CL_MEM_WRITE_ONLY = 2;
        public const int CL_MEM_READ_ONLY = 4;
        public const int CL_MEM_USE_HOST_PTR = 8;
        public const int CL_MEM_ALLOC_HOST_PTR = 16;
        public const int CL_MEM_COPY_HOST_PTR = 32;
        public const int CL_MEM_HOST_WRITE_ONLY = 128;
        public const int CL_MEM_HOST_READ_ONLY = 256;
        public const int CL_MEM_HOST_NO_ACCESS = 512;
        public const int CL_MIGRATE_MEM_OBJECT_HOST = 1;
        public const int CL_MIGRATE_MEM_OBJECT_CONTENT_UNDEFINED = 2;
        /// <summary>
        /// Channel-order identifiers run from 4272 to 4284 (0x10B0 to 0x10BC), and channel types
        /// follow from 4304. These are plain enumeration values, not bits, so they are compared
        /// with == rather than masked.
        /// </summary>
        public const int CL_R = 4272;
        public const int CL_A = 4273;
        public const int CL_RG = 4274;
        public const int CL_RA = 4275;
        public const int CL_RGB = 4276;
        public const int CL_RGBA = 4277;
        public const int CL_BGRA = 4278;
        public const int CL_ARGB = 4279;
        public const int CL_INTENSITY = 4280;
        public const int CL_LUMINANCE = 4281;
        public const int CL_Rx = 4282;
        public const int CL_RGx = 4283;
        public const int CL_RGBx = 4284;
        public const int CL_SNORM_INT8 = 4304;
        public const int CL_SNORM_INT16 = 4305;
        public const int CL_UNORM_INT8 = 4306;
        public const int CL_UNORM_INT16 = 4307;
        public const int CL_UNORM_SHORT_565 = 4308;
        public const int CL_UNORM_SHORT_555 = 4309;
        public const int CL_UNORM_INT_101010 = 4310;
        public const int CL_SIGNED_INT8 = 4311;
        public const int CL_SIGNED_INT16 = 4312;
        public const int CL_SIGNED_INT32 = 4313;
        public const int CL_UNSIGNED_INT8 = 4314;
        public const int CL_UNSIGNED_INT16 = 4315;
        public const int CL_UNSIGNED_INT32 = 4316;
        public const int CL_HALF_FLOAT = 4317;
        public const int CL_FLOAT = 4318;
        /// <summary>
        /// Memory-object type values occupy 4336 to 4342, and the info keys after them start at
        /// 4352, so a type value and an info key never coincide.
        /// </summary>
        public const int CL_MEM_OBJECT_BUFFER = 4336;
        public const int CL_MEM_OBJECT_IMAGE2D = 4337;
        public const int CL_MEM_OBJECT_IMAGE3D = 4338;
        public const int CL_MEM_OBJECT_IMAGE2D_ARRAY = 4339;
        public const int CL_MEM_OBJECT_IMAGE1D = 4340;
        public const int CL_MEM_OBJECT_IMAGE1D_ARRAY = 4341;
        public const int CL_MEM_OBJECT_IMAGE1D_BUFFER = 4342;
        public const int CL_MEM_TYPE = 4352;
        public const int CL_MEM_FLAGS = 4353;
        public const int CL_MEM_SIZE = 4354;
        public const int CL_MEM_HOST_PTR = 4355;
        public const int CL_MEM_MAP_COUNT = 4356;
        public const int CL_MEM_REFERENCE_COUNT = 4357;
        public const int CL_MEM_CONTEXT = 4358;
        public const int CL_MEM_ASSOCIATED_MEMOBJECT = 4359;
        public const int CL_MEM_OFFSET = 4360;
        public const int CL_IMAGE_FORMAT = 4368;
        public const int CL_IMAGE_ELEMENT_SIZE = 4369;
        public const int CL_IMAGE_ROW_PITCH = 4370;
        public const int CL_IMAGE_SLICE_PITCH = 4371;
        public const int CL_IMAGE_WIDTH = 4372;
        public const int CL_IMAGE_HEIGHT = 4373;
        public const int CL_IMAGE_DEPTH = 4374;
        public const int CL_IMAGE_ARRAY_SIZE = 4375;
        public const int CL_IMAGE_BUFFER = 4376;
        public const int CL_IMAGE_NUM_MIP_LEVELS = 4377;
        public const int CL_IMAGE_NUM_SAMPLES = 4378;
        /// <summary>
        /// Addressing modes start at 4400 and filter modes at 4416. Both are enumerations compared
        /// by equality.
        /// </summary>
        public const int CL_ADDRESS_NONE = 4400;
        public const int CL_ADDRESS_CLAMP_TO_EDGE = 4401;
        public const int CL_ADDRESS_CLAMP = 4402;
        public const int CL_ADDRESS_REPEAT = 4403;
        public const int CL_ADDRESS_MIRRORED_REPEAT = 4404;
        public const int CL_FILTER_NEAREST = 4416;
        public const int CL_FILTER_LINEAR = 4417;
        public const int CL_SAMPLER_REFERENCE_COUNT = 4432;
        public const int CL_SAMPLER_CONTEXT = 4433;
        public const int CL_SAMPLER_NORMALIZED_COORDS = 4434;
        public const int CL_SAMPLER_ADDRESSING_MODE = 4435;
        public const int CL_SAMPLER_FILTER_MODE = 4436;
        /// <summary>
        /// Map flags are bits, so reading and writing together is 1 | 2 = 3.
        /// </summary>
        public const int CL_MAP_READ = 1;
        public const int CL_MAP_WRITE = 2;
        public const int CL_MAP_WRITE_INVALIDATE_REGION = 4;
        public const int CL_PROGRAM_REFERENCE_COUNT = 4448;
        public const int CL_PROGRAM_CONTEXT = 4449;
        public const int CL_PROGRAM_NUM_DEVICES = 4450;
        public const int CL_PROGRAM_DEVICES = 4451;
        public const int CL_PROGRAM_SOURCE = 4452;
        public const int CL_PROGRAM_BINARY_SIZES = 4453;
        public const int CL_PROGRAM_BINARIES = 4454;
        public const int CL_PROGRAM_NUM_KERNELS = 4455;
        public const int CL_PROGRAM_KERNEL_NAMES = 4456;
        public const int CL_PROGRAM_BUILD_STATUS = 4481;
        public const int CL_PROGRAM_BUILD_OPTIONS = 4482;
        public const int CL_PROGRAM_BUILD_LOG = 4483;
        public const int CL_PROGRAM_BINARY_TYPE = 4484;
        /// <summary>
        /// Binary types are bit values with 0 for none. The build statuses after them reuse 0, -1,
        /// -2 and -3, the same numbers as CL_SUCCESS and the first three error codes, so a build
        /// status must not be read as an error code.
        /// </summary>
        public const int CL_PROGRAM_BINARY_TYPE_NONE = 0;
        public const int CL_PROGRAM_BINARY_TYPE_COMPILED_OBJECT = 1;
        public const int CL_PROGRAM_BINARY_TYPE_LIBRARY = 2;
        public const int CL_PROGRAM_BINARY_TYPE_EXECUTABLE = 4;
        public const int CL_BUILD_SUCCESS = 0;
        public const int CL_BUILD_NONE = -1;
        public const int CL_BUILD_ERROR = -2;
        public const int CL_BUILD_IN_PROGRESS = -3;
        /// <summary>
        /// Kernel and argument query identifiers rise from 4496. The argument type qualifiers
        /// further down are bits with 0 meaning none, so const and volatile together are 1 | 4 = 5.
        /// </summary>
        public const int CL_KERNEL_FUNCTION_NAME = 4496;
        public const int CL_KERNEL_NUM_ARGS = 4497;
        public const int CL_KERNEL_REFERENCE_COUNT = 4498;
        public const int CL_KERNEL_CONTEXT = 4499;
        public const int CL_KERNEL_PROGRAM = 4500;
        public const int CL_KERNEL_ATTRIBUTES = 4501;
        public const int CL_KERNEL_ARG_ADDRESS_QUALIFIER = 4502;
        public const int CL_KERNEL_ARG_ACCESS_QUALIFIER = 4503;
        public const int CL_KERNEL_ARG_TYPE_NAME = 4504;
        public const int CL_KERNEL_ARG_TYPE_QUALIFIER = 4505;
        public const int CL_KERNEL_ARG_NAME = 4506;
        public const int CL_KERNEL_ARG_ADDRESS_GLOBAL = 4507;
        public const int CL_KERNEL_ARG_ADDRESS_LOCAL = 4508;
        public const int CL_KERNEL_ARG_ADDRESS_CONSTANT = 4509;
        public const int CL_KERNEL_ARG_ADDRESS_PRIVATE = 4510;
        public const int CL_KERNEL_ARG_ACCESS_READ_ONLY = 4512;
        public const int CL_KERNEL_ARG_ACCESS_WRITE_ONLY = 4513;
        public const int CL_KERNEL_ARG_ACCESS_READ_WRITE = 4514;
        public const int CL_KERNEL_ARG_ACCESS_NONE = 4515;
        public const int CL_KERNEL_ARG_TYPE_NONE = 0;
        public const int CL_KERNEL_ARG_TYPE_CONST = 1;
        public const int CL_KERNEL_ARG_TYPE_RESTRICT = 2;
        public const int CL_KERNEL_ARG_TYPE_VOLATILE = 4;
        public const int CL_KERNEL_WORK_GROUP_SIZE = 4528;
        public const int CL_KERNEL_COMPILE_WORK_GROUP_SIZE = 4529;
        public const int CL_KERNEL_LOCAL_MEM_SIZE = 4530;
        public const int CL_KERNEL_PREFERRED_WORK_GROUP_SIZE_MULTIPLE = 4531;
        public const int CL_KERNEL_PRIVATE_MEM_SIZE = 4532;
        public const int CL_KERNEL_GLOBAL_WORK_SIZE = 4533;
        /// <summary>
        /// Event queries start at 4560 and command types at 4592, each rising by one;
        /// CL_COMMAND_FILL_IMAGE is 4592 + 24 = 4616.
        /// </summary>
        public const int CL_EVENT_COMMAND_QUEUE = 4560;
        public const int CL_EVENT_COMMAND_TYPE = 4561;
        public const int CL_EVENT_REFERENCE_COUNT = 4562;
        public const int CL_EVENT_COMMAND_EXECUTION_STATUS = 4563;
        public const int CL_EVENT_CONTEXT = 4564;
        public const int CL_COMMAND_NDRANGE_KERNEL = 4592;
        public const int CL_COMMAND_TASK = 4593;
        public const int CL_COMMAND_NATIVE_KERNEL = 4594;
        public const int CL_COMMAND_READ_BUFFER = 4595;
        public const int CL_COMMAND_WRITE_BUFFER = 4596;
        public const int CL_COMMAND_COPY_BUFFER = 4597;
        public const int CL_COMMAND_READ_IMAGE = 4598;
        public const int CL_COMMAND_WRITE_IMAGE = 4599;
        public const int CL_COMMAND_COPY_IMAGE = 4600;
        public const int CL_COMMAND_COPY_IMAGE_TO_BUFFER = 4601;
        public const int CL_COMMAND_COPY_BUFFER_TO_IMAGE = 4602;
        public const int CL_COMMAND_MAP_BUFFER = 4603;
        public const int CL_COMMAND_MAP_IMAGE = 4604;
        public const int CL_COMMAND_UNMAP_MEM_OBJECT = 4605;
        public const int CL_COMMAND_MARKER = 4606;
        public const int CL_COMMAND_ACQUIRE_GL_OBJECTS = 4607;
        public const int CL_COMMAND_RELEASE_GL_OBJECTS = 4608;
        public const int CL_COMMAND_READ_BUFFER_RECT = 4609;
        public const int CL_COMMAND_WRITE_BUFFER_RECT = 4610;
        public const int CL_COMMAND_COPY_BUFFER_RECT = 4611;
        public const int CL_COMMAND_USER = 4612;
        public const int CL_COMMAND_BARRIER = 4613;
        public const int CL_COMMAND_MIGRATE_MEM_OBJECTS = 4614;
        public const int CL_COMMAND_FILL_BUFFER = 4615;
        public const int CL_COMMAND_FILL_IMAGE = 4616;
        /// <summary>
        /// Execution statuses count down as a command advances: queued 3, submitted 2, running 1,
        /// complete 0. A lower number is a later stage.
        /// </summary>
        public const int CL_COMPLETE = 0;
        public const int CL_RUNNING = 1;
        public const int CL_SUBMITTED = 2;
        public const int CL_QUEUED = 3;
        public const int CL_BUFFER_CREATE_TYPE_REGION = 4640;
        /// <summary>
        /// The four profiling keys are consecutive, 4736 to 4739, in the order queued, submit,
        /// start, end.
        /// </summary>
        public const int CL_PROFILING_COMMAND_QUEUED = 4736;
        public const int CL_PROFILING_COMMAND_SUBMIT = 4737;
        public const int CL_PROFILING_COMMAND_START = 4738;
        public const int CL_PROFILING_COMMAND_END = 4739;

        /// <summary>
        /// Every member is const, so an instance holds no data. C# lets const members be read only
        /// through the type name, as in OpenCLConstants.CL_SUCCESS.
        /// </summary>
        public OpenCLConstants()
        {
        }
    }

    #endregion OpenCLConstants (Unit internal6)

    #region CharVector2 (Unit internal7)
    /// <summary>
    /// Holds two ushort components, 2 × 2 = 4 bytes of element data. Only new CharVector2()
    /// allocates the array; default(CharVector2), an unassigned field or an element of a fresh
    /// CharVector2[] has a null Values.
    /// </summary>
    internal struct CharVector2
    {
        /// <summary>
        /// Values is a reference to a heap array. Assigning one CharVector2 to another copies only
        /// that reference, so both copies then read and write the same two elements.
        /// </summary>
        public ushort[] Values;
        /// <summary>
        /// The runtime calls this parameterless constructor only for an explicit new expression,
        /// never when a default value of the struct is produced.
        /// </summary>
        public CharVector2(
        )
        {
            Values = new ushort[2];
        }
    }
    #endregion CharVector2 (Unit internal7)

    #region CharVector4 (Unit internal8)
    /// <summary>
    /// Holds four ushort components, 8 bytes. Valid indexes are 0 to 3, and Values[4] throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal struct CharVector4
    {
        public ushort[] Values;
        public CharVector4(
        )
        {
            Values = new ushort[4];
        }
    }
    #endregion CharVector4 (Unit internal8)

    #region CharVector8 (Unit internal9)
    /// <summary>
    /// Holds eight ushort components, 16 bytes. Each holds 0 to 65535, so a wider value needs a
    /// cast, which in an unchecked context keeps the low 16 bits; e.g. 65536 becomes 0.
    /// </summary>
    internal struct CharVector8
    {
        public ushort[] Values;
        public CharVector8(
        )
        {
            Values = new ushort[8];
        }
    }
    #endregion CharVector8 (Unit internal9)

    #region CharVector16 (Unit internal10)
    /// <summary>
    /// Holds sixteen ushort components, 32 bytes of element data, allocated once by the
    /// constructor.
    /// </summary>
    internal struct CharVector16
    {
        /// <summary>
        /// The field is public and writable, so a caller may replace the array with one of another
        /// length. The count of 16 holds only for the array the constructor made.
        /// </summary>
        public ushort[] Values;
        public CharVector16(
        )
        {
            Values = new ushort[16];
        }
    }
    #endregion CharVector16 (Unit internal10)

    #region SByteVector2 (Unit internal11)
    /// <summary>
    /// Holds two signed bytes, each -128 to 127, 2 bytes of element data.
    /// </summary>
    internal struct SByteVector2
    {
        public sbyte[] Values;
        public SByteVector2(
        )
        {
            Values = new sbyte[2];
        }
    }
    #endregion SByteVector2 (Unit internal11)

    #region SByteVector4 (Unit internal12)
    /// <summary>
    /// Holds four sbyte components. A copy of the struct shares the array, so writing
    /// copy.Values[0] also changes the original's first component.
    /// </summary>
    internal struct SByteVector4
    {
        public sbyte[] Values;
        public SByteVector4(
        )
        {
            Values = new sbyte[4];
        }
    }
    #endregion SByteVector4 (Unit internal12)

    #region SByteVector8 (Unit internal13)
    /// <summary>
    /// Holds eight sbyte components, 8 bytes. With default(SByteVector8), Values is null and
    /// reading Values.Length throws NullReferenceException.
    /// </summary>
    internal struct SByteVector8
    {
        public sbyte[] Values;
        public SByteVector8(
        )
        {
            Values = new sbyte[8];
        }
    }
    #endregion SByteVector8 (Unit internal13)

    #region SByteVector16 (Unit internal14)
    /// <summary>
    /// Holds sixteen sbyte components in one 16-byte array.
    /// </summary>
    internal struct SByteVector16
    {
        public sbyte[] Values;
        public SByteVector16(
        )
        {
            Values = new sbyte[16];
        }
    }
    #endregion SByteVector16 (Unit internal14)

    #region ByteVector2 (Unit internal15)
    /// <summary>
    /// Holds two unsigned bytes, each 0 to 255. Byte and sbyte vectors of equal length hold the
    /// same bytes but read the high bit differently: bit pattern 0xFF is 255 here and -1 in
    /// SByteVector2.
    /// </summary>
    internal struct ByteVector2
    {
        public byte[] Values;
        public ByteVector2(
        )
        {
            Values = new byte[2];
        }
    }
    #endregion ByteVector2 (Unit internal15)

    #region ByteVector4 (Unit internal16)
    /// <summary>
    /// Holds four byte components, 4 bytes. The struct itself holds only the array reference, so
    /// its own size does not grow with the component count.
    /// </summary>
    internal struct ByteVector4
    {
        public byte[] Values;
        public ByteVector4(
        )
        {
            Values = new byte[4];
        }
    }
    #endregion ByteVector4 (Unit internal16)

    #region ByteVector16 (Unit internal17)
    /// <summary>
    /// Holds sixteen byte components, allocated by the constructor as one 16-byte array.
    /// </summary>
    internal struct ByteVector16
    {
        public byte[] Values;
        public ByteVector16(
        )
        {
            Values = new byte[16];
        }
    }
    #endregion ByteVector16 (Unit internal17)

    #region ShortVector2 (Unit internal18)
    /// <summary>
    /// Holds two signed 16-bit components, each -32768 to 32767, 4 bytes of element data.
    /// </summary>
    internal struct ShortVector2
    {
        public short[] Values;
        public ShortVector2(
        )
        {
            Values = new short[2];
        }
    }
    #endregion ShortVector2 (Unit internal18)

    #region ShortVector4 (Unit internal19)
    /// <summary>
    /// Holds four short components, 8 bytes, at indexes 0 to 3.
    /// </summary>
    internal struct ShortVector4
    {
        public short[] Values;
        public ShortVector4(
        )
        {
            Values = new short[4];
        }
    }
    #endregion ShortVector4 (Unit internal19)

    #region ShortVector8 (Unit internal20)
    /// <summary>
    /// Holds eight short components, 16 bytes. As with the other vectors, Values is null unless the
    /// struct was created with new.
    /// </summary>
    internal struct ShortVector8
    {
        public short[] Values;
        public ShortVector8(
        )
        {
            Values = new short[8];
        }
    }
    #endregion ShortVector8 (Unit internal20)

    #region UShortVector2 (Unit internal21)
    /// <summary>
    /// Has the same element type and length as CharVector2, but the two are distinct types with no
    /// conversion between them. Moving data means copying or sharing the Values array.
    /// </summary>
    internal struct UShortVector2
    {
        public ushort[] Values;
        public UShortVector2(
        )
        {
            Values = new ushort[2];
        }
    }
    #endregion UShortVector2 (Unit internal21)

    #region UShortVector4 (Unit internal22)
    /// <summary>
    /// Holds four ushort components, 8 bytes, laid out like CharVector4.
    /// </summary>
    internal struct UShortVector4
    {
        public ushort[] Values;
        public UShortVector4(
        )
        {
            Values = new ushort[4];
        }
    }
    #endregion UShortVector4 (Unit internal22)

    #region UShortVector8 (Unit internal23)
    /// <summary>
    /// Holds eight ushort components, 16 bytes of element data.
    /// </summary>
    internal struct UShortVector8
    {
        public ushort[] Values;
        public UShortVector8(
        )
        {
            Values = new ushort[8];
        }
    }
    #endregion UShortVector8 (Unit internal23)

    #region UShortVector16 (Unit internal24)
    /// <summary>
    /// Holds sixteen ushort components, 32 bytes, laid out like CharVector16.
    /// </summary>
    internal struct UShortVector16
    {
        public ushort[] Values;
        public UShortVector16(
        )
        {
            Values = new ushort[16];
        }
    }
    #endregion UShortVector16 (Unit internal24)

    #region IntVector2 (Unit internal25)
    /// <summary>
    /// Holds two signed 32-bit integers, 8 bytes of element data.
    /// </summary>
    internal struct IntVector2
    {
        public int[] Values;
        public IntVector2(
        )
        {
            Values = new int[2];
        }
    }
    #endregion IntVector2 (Unit internal25)

    #region IntVector4 (Unit internal26)
    /// <summary>
    /// Holds four int components, 16 bytes. After new IntVector4(), Values holds four zeros because
    /// a new int array starts zeroed.
    /// </summary>
    internal struct IntVector4
    {
        public int[] Values;
        public IntVector4(
        )
        {
            Values = new int[4];
        }
    }
    #endregion IntVector4 (Unit internal26)

    #region IntVector8 (Unit internal27)
    /// <summary>
    /// Holds eight int components, 32 bytes.
    /// </summary>
    internal struct IntVector8
    {
        public int[] Values;
        public IntVector8(
        )
        {
            Values = new int[8];
        }
    }
    #endregion IntVector8 (Unit internal27)

    #region IntVector16 (Unit internal28)
    /// <summary>
    /// Holds sixteen int components, 64 bytes, in one heap array.
    /// </summary>
    internal struct IntVector16
    {
        public int[] Values;
        public IntVector16(
        )
        {
            Values = new int[16];
        }
    }
    #endregion IntVector16 (Unit internal28)

    #region UIntVector2 (Unit internal29)
    /// <summary>
    /// Holds two unsigned 32-bit components, each 0 to 4294967295, 8 bytes.
    /// </summary>
    internal struct UIntVector2
    {
        public uint[] Values;
        public UIntVector2(
        )
        {
            Values = new uint[2];
        }
    }
    #endregion UIntVector2 (Unit internal29)

    #region UIntVector4 (Unit internal30)
    /// <summary>
    /// Holds four uint components, 16 bytes. Storing a negative int needs a cast; e.g.
    /// unchecked((uint)-1) is 4294967295.
    /// </summary>
    internal struct UIntVector4
    {
        public uint[] Values;
        public UIntVector4(
        )
        {
            Values = new uint[4];
        }
    }
    #endregion UIntVector4 (Unit internal30)

    #region UIntVector8 (Unit internal31)
    /// <summary>
    /// Holds eight uint components, 32 bytes.
    /// </summary>
    internal struct UIntVector8
    {
        public uint[] Values;
        public UIntVector8(
        )
        {
            Values = new uint[8];
        }
    }
    #endregion UIntVector8 (Unit internal31)

    #region UIntVector16 (Unit internal32)
    /// <summary>
    /// Holds sixteen uint components, 64 bytes.
    /// </summary>
    internal struct UIntVector16
    {
        public uint[] Values;
        public UIntVector16(
        )
        {
            Values = new uint[16];
        }
    }
    #endregion UIntVector16 (Unit internal32)

    #region LongVector2 (Unit internal33)
    /// <summary>
    /// Holds two signed 64-bit components, 16 bytes of element data.
    /// </summary>
    internal struct LongVector2
    {
        public long[] Values;
        public LongVector2(
        )
        {
            Values = new long[2];
        }
    }
    #endregion LongVector2 (Unit internal33)

    #region LongVector4 (Unit internal34)
    /// <summary>
    /// Holds four long components, 32 bytes.
    /// </summary>
    internal struct LongVector4
    {
        public long[] Values;
        public LongVector4(
        )
        {
            Values = new long[4];
        }
    }
    #endregion LongVector4 (Unit internal34)

    #region LongVector8 (Unit internal35)
    /// <summary>
    /// Holds eight long components, 64 bytes.
    /// </summary>
    internal struct LongVector8
    {
        public long[] Values;
        public LongVector8(
        )
        {
            Values = new long[8];
        }
    }
    #endregion LongVector8 (Unit internal35)

    #region LongVector16 (Unit internal36)
    /// <summary>
    /// Holds sixteen long components, 128 bytes.
    /// </summary>
    internal struct LongVector16
    {
        public long[] Values;
        public LongVector16(
        )
        {
            Values = new long[16];
        }
    }
    #endregion LongVector16 (Unit internal36)

    #region ULongVector2 (Unit internal37)
    /// <summary>
    /// Holds two unsigned 64-bit components, 16 bytes. Adding a ulong element to a long does not
    /// compile without a cast, since C# defines no such operator between the two.
    /// </summary>
    internal struct ULongVector2
    {
        public ulong[] Values;
        public ULongVector2(
        )
        {
            Values = new ulong[2];
        }
    }
    #endregion ULongVector2 (Unit internal37)

    #region ULongVector4 (Unit internal38)
    /// <summary>
    /// Holds four ulong components, 32 bytes.
    /// </summary>
    internal struct ULongVector4
    {
        public ulong[] Values;
        public ULongVector4(
        )
        {
            Values = new ulong[4];
        }
    }
    #endregion ULongVector4 (Unit internal38)

    #region ULongVector8 (Unit internal39)
    /// <summary>
    /// Holds eight ulong components, 64 bytes.
    /// </summary>
    internal struct ULongVector8
    {
        public ulong[] Values;
        public ULongVector8(
        )
        {
            Values = new ulong[8];
        }
    }
    #endregion ULongVector8 (Unit internal39)

    #region ULongVector16 (Unit internal40)
    /// <summary>
    /// Holds sixteen ulong components, 128 bytes.
    /// </summary>
    internal struct ULongVector16
    {
        public ulong[] Values;
        public ULongVector16(
        )
        {
            Values = new ulong[16];
        }
    }
    #endregion ULongVector16 (Unit internal40)

    #region FloatVector2 (Unit internal41)
    /// <summary>
    /// Holds two single-precision components, 8 bytes. A new float array starts at 0.0f in each
    /// slot.
    /// </summary>
    internal struct FloatVector2
    {
        public float[] Values;
        public FloatVector2(
        )
        {
            Values = new float[2];
        }
    }
    #endregion FloatVector2 (Unit internal41)

    #region FloatVector4 (Unit internal42)
    /// <summary>
    /// Holds four float components, 16 bytes.
    /// </summary>
    internal struct FloatVector4
    {
        public float[] Values;
        public FloatVector4(
        )
        {
            Values = new float[4];
        }
    }
    #endregion FloatVector4 (Unit internal42)

    #region FloatVector8 (Unit internal43)
    /// <summary>
    /// Holds eight float components, 32 bytes.
    /// </summary>
    internal struct FloatVector8
    {
        public float[] Values;
        public FloatVector8(
        )
        {
            Values = new float[8];
        }
    }
    #endregion FloatVector8 (Unit internal43)

    #region FloatVector16 (Unit internal44)
    /// <summary>
    /// Holds sixteen float components, 64 bytes.
    /// </summary>
    internal struct FloatVector16
    {
        public float[] Values;
        public FloatVector16(
        )
        {
            Values = new float[16];
        }
    }
    #endregion FloatVector16 (Unit internal44)

    #region DoubleVector2 (Unit internal45)
    /// <summary>
    /// Holds two double-precision components, 16 bytes. Moving one into FloatVector2 needs an
    /// explicit narrowing cast that can lose precision.
    /// </summary>
    internal struct DoubleVector2
    {
        public double[] Values;
        public DoubleVector2(
        )
        {
            Values = new double[2];
        }
    }
    #endregion DoubleVector2 (Unit internal45)

    #region DoubleVector4 (Unit internal46)
    /// <summary>
    /// Holds four double components, 32 bytes.
    /// </summary>
    internal struct DoubleVector4
    {
        public double[] Values;
        public DoubleVector4(
        )
        {
            Values = new double[4];
        }
    }
    #endregion DoubleVector4 (Unit internal46)

    #region DoubleVector8 (Unit internal47)
    /// <summary>
    /// Holds eight double components, 64 bytes.
    /// </summary>
    internal struct DoubleVector8
    {
        public double[] Values;
        public DoubleVector8(
        )
        {
            Values = new double[8];
        }
    }
    #endregion DoubleVector8 (Unit internal47)

}
